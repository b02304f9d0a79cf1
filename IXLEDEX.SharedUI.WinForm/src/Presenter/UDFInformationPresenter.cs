/*
 * Runs a dialog in which the user edits up to five user-defined text fields for a table. A model
 * object holds the field configuration and the values. A caller first calls one of the two load
 * methods. That method lets the model fill itself, hides every label and editor, re-shows only the
 * configured string fields with their prompts, and then points the view's binding source at the
 * presenter. On OK the model validates itself: errors are marked next to the matching text boxes
 * and the dialog stays open, otherwise the hosting form closes with OK, while Cancel and Escape
 * close it with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Core;
using IXLEDEX.SharedBusiness;
using DevExpress.XtraEditors;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.SharedUI.WinForm.Presenter
{
    public class UDFInformationPresenter : PresenterBase
    {
        /// <summary>
        /// Typed handle on the same control stored in base.UI, so the view's buttons, labels,
        /// editors, binding source and error provider can be reached without casting.
        /// </summary>
        private xctlUDFInformation _ui;
        /// <summary>
        /// Holds the field values, which fields are configured, their prompts and the validation
        /// state; every property and both load paths go through it.
        /// </summary>
        private UDFInformationModel _UDFModel;
        private DataTable _dtblConfiguredUDFs;

        public UDFInformationPresenter()
            : base()
        {
            // The view is created and given to the base before the cast on the next line, so after
            // construction base.UI and _ui refer to the same instance.
            base.UI = (XtraUserControl)new xctlUDFInformation();
            _ui = (xctlUDFInformation)base.UI;
            _UDFModel = new UDFInformationModel();
            _dtblConfiguredUDFs = new DataTable();
            _ui.btnOk.Click += new EventHandler(btnOK_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.Load += new EventHandler(xctlUDFInformation_Load);
            _ui.KeyDown += _ui_KeyDown;
        }

        /// <summary>
        /// Each UDF property passes straight through to the model with no check or conversion, so
        /// anything bound through the binding source reads and writes the values that Validate
        /// later checks; the int, decimal and date properties follow the same pattern.
        /// </summary>
        public string UDFString1
        {
            get { return _UDFModel.UDFString1; }
            set { _UDFModel.UDFString1 = value; }
        }

        public string UDFString2
        {
            get { return _UDFModel.UDFString2; }
            set { _UDFModel.UDFString2 = value; }
        }

        public string UDFString3
        {
            get { return _UDFModel.UDFString3; }
            set { _UDFModel.UDFString3 = value; }
        }

        public string UDFString4
        {
            get { return _UDFModel.UDFString4; }
            set { _UDFModel.UDFString4 = value; }
        }

        public string UDFString5
        {
            get { return _UDFModel.UDFString5; }
            set { _UDFModel.UDFString5 = value; }
        }

        public int UDFInt1
        {
            get { return _UDFModel.UDFInt1; }
            set { _UDFModel.UDFInt1 = value; }
        }

        public int UDFInt2
        {
            get { return _UDFModel.UDFInt2; }
            set { _UDFModel.UDFInt2 = value; }
        }

        public int UDFInt3
        {
            get { return _UDFModel.UDFInt3; }
            set { _UDFModel.UDFInt3 = value; }
        }

        public int UDFInt4
        {
            get { return _UDFModel.UDFInt4; }
            set { _UDFModel.UDFInt4 = value; }
        }

        public int UDFInt5
        {
            get { return _UDFModel.UDFInt5; }
            set { _UDFModel.UDFInt5 = value; }
        }

        public decimal UDFDecimal1
        {
            get { return _UDFModel.UDFDecimal1; }
            set { _UDFModel.UDFDecimal1 = value; }
        }

        public decimal UDFDecimal2
        {
            get { return _UDFModel.UDFDecimal2; }
            set { _UDFModel.UDFDecimal2 = value; }
        }

        public decimal UDFDecimal3
        {
            get { return _UDFModel.UDFDecimal3; }
            set { _UDFModel.UDFDecimal3 = value; }
        }

        public decimal UDFDecimal4
        {
            get { return _UDFModel.UDFDecimal4; }
            set { _UDFModel.UDFDecimal4 = value; }
        }

        public decimal UDFDecimal5
        {
            get { return _UDFModel.UDFDecimal5; }
            set { _UDFModel.UDFDecimal5 = value; }
        }

        public DateTime UDFDateTime1
        {
            get { return _UDFModel.UDFDateTime1; }
            set { _UDFModel.UDFDateTime1 = value; }
        }

        public DateTime UDFDateTime2
        {
            get { return _UDFModel.UDFDateTime2; }
            set { _UDFModel.UDFDateTime2 = value; }
        }

        public DateTime UDFDateTime3
        {
            get { return _UDFModel.UDFDateTime3; }
            set { _UDFModel.UDFDateTime3 = value; }
        }

        public DateTime UDFDateTime4
        {
            get { return _UDFModel.UDFDateTime4; }
            set { _UDFModel.UDFDateTime4 = value; }
        }

        public DateTime UDFDateTime5
        {
            get { return _UDFModel.UDFDateTime5; }
            set { _UDFModel.UDFDateTime5 = value; }
        }

        /// <summary>
        /// Loads the configuration and the caller's current values, given as one dictionary per
        /// type, into the model, then rebuilds control visibility. DataSource is assigned last, so
        /// the binding source reads the properties only after the model already holds the loaded
        /// values.
        /// </summary>
        public void LoadUserDefinedFields(string tableName, Dictionary<string, string> currentStringValues, Dictionary<string, int> currentIntValues, Dictionary<string, decimal> currentDecimalValues, Dictionary<string, DateTime> currentDateTimeValues)
        {
            _UDFModel.LoadUserDefinedFields(tableName, currentStringValues, currentIntValues, currentDecimalValues, currentDateTimeValues);
            this.ShowConfiguredUDFs(_dtblConfiguredUDFs);

            _ui.bsUDFPresenter.DataSource = this;
        }

        /// <summary>
        /// Same sequence as LoadUserDefinedFields, except the model gets the table name and a
        /// filter identifying the row instead of value dictionaries.
        /// </summary>
        public void LoadUserDefinedFieldsWithValues(string tableName, FilterCriteria UDFDataRowIdentifier)
        {
            _UDFModel.LoadUserDefinedFieldsWithValues(tableName, UDFDataRowIdentifier);
            this.ShowConfiguredUDFs(_dtblConfiguredUDFs);

            _ui.bsUDFPresenter.DataSource = this;
        }

        /// <summary>
        /// Hides the label and editor of all twenty fields across the four types.
        /// ShowConfiguredUDFs calls this first, so a field the model no longer reports as visible
        /// stays hidden even if an earlier load had shown it.
        /// </summary>
        private void HideAllControls()
        {
            _ui.lblUDFString1.Visible = false;
            _ui.lblUDFString2.Visible = false;
            _ui.lblUDFString3.Visible = false;
            _ui.lblUDFString4.Visible = false;
            _ui.lblUDFString5.Visible = false;

            _ui.txtUDFString1.Visible = false;
            _ui.txtUDFString2.Visible = false;
            _ui.txtUDFString3.Visible = false;
            _ui.txtUDFString4.Visible = false;
            _ui.txtUDFString5.Visible = false;

            _ui.lblUDFInt1.Visible = false;
            _ui.lblUDFInt2.Visible = false;
            _ui.lblUDFInt3.Visible = false;
            _ui.lblUDFInt4.Visible = false;
            _ui.lblUDFInt5.Visible = false;

            _ui.txtUDFInt1.Visible = false;
            _ui.txtUDFInt2.Visible = false;
            _ui.txtUDFInt3.Visible = false;
            _ui.txtUDFInt4.Visible = false;
            _ui.txtUDFInt5.Visible = false;

            _ui.lblUDFDecimal1.Visible = false;
            _ui.lblUDFDecimal2.Visible = false;
            _ui.lblUDFDecimal3.Visible = false;
            _ui.lblUDFDecimal4.Visible = false;
            _ui.lblUDFDecimal5.Visible = false;

            _ui.txtUDFDecimal1.Visible = false;
            _ui.txtUDFDecimal2.Visible = false;
            _ui.txtUDFDecimal3.Visible = false;
            _ui.txtUDFDecimal4.Visible = false;
            _ui.txtUDFDecimal5.Visible = false;

            _ui.lblUDFDateTime1.Visible = false;
            _ui.lblUDFDateTime2.Visible = false;
            _ui.lblUDFDateTime3.Visible = false;
            _ui.lblUDFDateTime4.Visible = false;
            _ui.lblUDFDateTime5.Visible = false;

            _ui.txtUDFDateTime1.Visible = false;
            _ui.txtUDFDateTime2.Visible = false;
            _ui.txtUDFDateTime3.Visible = false;
            _ui.txtUDFDateTime4.Visible = false;
            _ui.txtUDFDateTime5.Visible = false;
        }

        private void xctlUDFInformation_Load(object sender, EventArgs e)
        {
            // Queues a Tab and then a Home keystroke to the active window when the view loads,
            // moving focus on by one control and then the caret to the start of that control.
            SendKeys.Send("{TAB}");
            SendKeys.Send("{HOME}");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel Clicked, closing the dialog box
            try
            {
                // Setting DialogResult before Close lets a caller that showed the form modally
                // read Cancel. If the view has no hosting form, FindForm yields null, and the
                // resulting exception goes to the "WinFormUIPolicy" policy.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The exception-handling policy decides whether the exception is swallowed; a true
                // result rethrows the original exception with its stack trace intact.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Validate fills this dictionary through ref, keyed by field identifier with one
            // message per invalid field. IsDataValid is read afterwards, so Validate must run
            // first.
            Dictionary<string, string> dictValidationMessages = new Dictionary<string, string>();
            _UDFModel.Validate(ref dictValidationMessages);

            if (!_UDFModel.IsDataValid)
            {
                // Display validation messages next to their fields
                foreach (string uniqueIdentifier in dictValidationMessages.Keys)
                {
                    // Each key is resolved with GetStringUDFValueControl, so keys are expected to
                    // be the names "UDFString1" to "UDFString5"; for example, a message under
                    // "UDFString2" is attached to txtUDFString2.
                    _ui.errorProvider1.SetError(this.GetStringUDFValueControl(uniqueIdentifier), dictValidationMessages[uniqueIdentifier]);
                }

                // Message to User to check validation messages
                WindowsHelper.ShowMessage("The data is not valid. Please verify the data.", MessageBoxIcon.Error);
            }
            else
            {
                // Valid data, closing the dialog box
                _ui.FindForm().DialogResult = DialogResult.OK;
                // Only this branch closes the form, so on invalid data the dialog stays open for
                // correction.
                _ui.FindForm().Close();
            }

        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is handled; the sender and arguments are passed on to the Cancel
            // handler, which does not use them.
            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(sender, e);
        }

        private void ShowConfiguredUDFs(DataTable dtblUDFs)
        { 
            // Hiding everything first means only the fields the model reports as visible end up
            // shown.
            this.HideAllControls();

            string configuredUDFFieldName;

            // Only the string slots are reconsidered here, so the int, decimal and date controls
            // remain hidden after HideAllControls. For i = 3 the name is "UDFString3", which maps
            // to lblUDFString3 and txtUDFString3; both take their visibility from IsVisible, and
            // the label takes its text from GetPrompt.
            for (int i = 1; i <= 5; i++)
            {
                configuredUDFFieldName = "UDFString" + i.ToString();
                this.GetStringUDFPromptControl(configuredUDFFieldName).Visible = _UDFModel.IsVisible(configuredUDFFieldName);
                this.GetStringUDFValueControl(configuredUDFFieldName).Visible = _UDFModel.IsVisible(configuredUDFFieldName);
                this.GetStringUDFPromptControl(configuredUDFFieldName).Text = _UDFModel.GetPrompt(configuredUDFFieldName);
            }
        }

        /// <summary>
        /// Maps a field name to its editor by exact, case-sensitive comparison; any other name,
        /// including the int, decimal or date names, returns null.
        /// </summary>
        private TextBox GetStringUDFValueControl(string configuredUDFFieldName)
        {
            if (configuredUDFFieldName == "UDFString1") return _ui.txtUDFString1;
            else if (configuredUDFFieldName == "UDFString2") return _ui.txtUDFString2;
            else if (configuredUDFFieldName == "UDFString3") return _ui.txtUDFString3;
            else if (configuredUDFFieldName == "UDFString4") return _ui.txtUDFString4;
            else if (configuredUDFFieldName == "UDFString5") return _ui.txtUDFString5;
            else return null;
        }

        /// <summary>
        /// Label counterpart of GetStringUDFValueControl, with the same matching rule and null for
        /// unknown names. The loop in ShowConfiguredUDFs passes only the five known names, so its
        /// Visible and Text assignments never get null.
        /// </summary>
        private Label GetStringUDFPromptControl(string configuredUDFFieldName)
        {
            if (configuredUDFFieldName == "UDFString1") return _ui.lblUDFString1;
            else if (configuredUDFFieldName == "UDFString2") return _ui.lblUDFString2;
            else if (configuredUDFFieldName == "UDFString3") return _ui.lblUDFString3;
            else if (configuredUDFFieldName == "UDFString4") return _ui.lblUDFString4;
            else if (configuredUDFFieldName == "UDFString5") return _ui.lblUDFString5;
            else return null;
        }
    }
}
