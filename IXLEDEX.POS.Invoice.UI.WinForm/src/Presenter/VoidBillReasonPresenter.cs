/*
 * Presents the void-bill reason dialog: the user picks a reason from a lookup built for the VOID
 * type, may add remarks, and confirms. The chosen reason's id and name and the remarks are kept in
 * properties with private setters for the caller to read after the dialog closes with
 * DialogResult.OK. OK is refused until a reason id is set, and Cancel closes with
 * DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Types.Lookup;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.WinForm;
using NPOS.Types.Reason;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presenter
{
    public class VoidBillReasonPresenter : VeldeBex.Windows.Forms.CompositeUI.PresenterBase
    {
        #region private variables

        private xctlBillVoidReason _ui;
       
        #endregion

        #region public Methods

        public VoidBillReasonPresenter()
        {
            base.UI = new xctlBillVoidReason();
            _ui = (xctlBillVoidReason)base.UI;

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            // Clicking the reason box's button opens the lookup that sets the selected reason.
            _ui.txtReason.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtReason_ButtonClick);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null until a lookup selection is made; btnOK_Click checks it before allowing the dialog
        /// to close with OK.
        /// </summary>
        public string SelectedReasonId
        {
            get { return this.selectedReasonId; }
            private set { this.selectedReasonId = value; }
        }
        string selectedReasonId;


        /// <summary>
        /// The name of the reason picked from the lookup.
        /// </summary>
        public string SelectedReason
        {
            get { return this.selectedReason; }
            private set { this.selectedReason = value; }
        }
        string selectedReason;

        /// <summary>
        /// Copied from the remarks box on each OK click, including clicks that are rejected for
        /// lack of a reason.
        /// </summary>
        public string Remarks
        {
            get { return this.remarks; }
            private set { this.remarks = value; }
        }
        string remarks;

        #endregion

        #region Private Methods & Event Handlers

        #region lookUp sOKValueButton eventHandler

        private void txtReason_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // Resolves the lookup registered as "ReasonLookup", overriding its constructor
                // parameter named type with "VOID".
                ILookupReader reasonLookup=VeldeBex.Unity.Instance.Resolve<ILookupReader>("ReasonLookup",
                    new ParameterOverride("type", "VOID"));

                VeldeBex.Windows.Forms.Lookup.LookupManager LMan = new VeldeBex.Windows.Forms.Lookup.LookupManager();
                LMan.Show(reasonLookup, VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.Single);

                // Closing the lookup without a choice leaves the previous reason, if any, in
                // place.
                if (LMan.GetSelection().Length == 0)
                    return;

                System.Data.DataRow row = LMan.GetSelection()[0];

                // The selected row supplies only the id; the id and name kept here are then read
                // from the reason record itself.
                ReasonInfo reasonInfo = ReasonInfo.Get(VeldeBex.DBValueToCLRConverter.ToInt(row["ReasonId"]));
                SelectedReasonId = reasonInfo.ReasonId;
                SelectedReason = reasonInfo.ReasonName;
                _ui.txtReason.Text = reasonInfo.ReasonName;

                // Moves focus to the remarks box only when the loaded reason has an id.
                if (!string.IsNullOrEmpty(SelectedReasonId))
                    _ui.txtRemarks.Focus();
            }
            catch (Exception ex)
            {
                // Failures here are shown directly to the user instead of going through the
                // exception policy used by the Cancel handler.
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Reason can not be selected from lookup. Follwing error occured:" + Environment.NewLine + ex.Message,
                    MessageBoxIcon.Error);
            }
        }

        #endregion

        #region btnOK_Click
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                Remarks = _ui.txtRemarks.Text;
                if (string.IsNullOrEmpty(SelectedReasonId))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Reason entry is mandatory to void a bill as per policy. Please enter a reason.",
                     MessageBoxIcon.Warning);
                    return;
                }
                // Setting DialogResult before Close lets a caller that used ShowDialog see OK.
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region btnCancel_Click
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
               
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        #endregion

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form without setting DialogResult in this handler.
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        #endregion
    }
}
