/*
 * Runs a customer-entry form: it builds the xctlCustomer view, wires its buttons and
 * field-validation events, and binds the ISD dialing-code list to a combo through a BindingSource.
 * Field checks call CustomerModel methods and write any message into the control's ErrorText. On
 * OK, every field value is copied into the model in one LoadData call, then saved, and the form is
 * closed. The GST state is shared between the GSTIN validation handler, the state lookup button
 * and the remove button through the GSTStateCode field and the model's GSTState, GSTStateName and
 * GSTIN, and whatever those leave in GSTStateCode is what OK saves.
 */
using System;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors;

using VeldeBex;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Lookup;

using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.SharedUI.View;
using NPOS.Types;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;


namespace IXLEDEX.SharedUI.Presenter
{
    /// <summary>
    /// Presenter that owns the view and a single CustomerModel for the life of the form; the model
    /// is disposed in OnDispose.
    /// </summary>
    public class CustomerPresenter : PresenterBase
    {
        private xctlCustomer _ui;
        private CustomerModel _customer;
        private Form ItemSelection, ItemScan, Customer;
        private decimal _minDeposit = 0;
        private bool _formInEditMode;
        private string GSTStateCode;

        private BindingSource _ISDBindingSource;
        private DataTable _ISDTable;
        private int? _ISDId = null;
        private string _conISD = "";
        private DataSet _myStore;

        public CustomerPresenter()
        {
            this.UI = new xctlCustomer();
            _ui = (xctlCustomer)this.UI;
            _customer = new CustomerModel();

            _ui.xctlCity.ButtonClick += xctlCity_ButtonClick;
            _ui.xctlCardNo.ButtonClick += xctlCardNo_ButtonClick;

            this._ui.btnCancel.Click += btnCancel_Click;
            this._ui.btnOK.Click += btnOK_Click;
            this._ui.dtpDOB.Validating += dtpDOB_Validating;
            this._ui.dtpDOA.Validating += dtpDOA_Validating;
            this._ui.txtFirstName.Validating += txtFirstName_Validating;
            this._ui.txtLastName.Validating += txtLastName_Validating;
            this._ui.txtMobile.Validating += txtMobile_Validating;
            this._ui.btnGSTStateLookUp.Click += BtnGSTStateLookUp_Click;
            this._ui.btnStateRemove.Click += BtnStateRemove_Click;
            this._ui.txtPAN.Validating += txtPAN_Validating;
            this._ui.txtGSTIN.Validating += txtGSTIN_Validating;
            this._ui.txtEmail.Validating += TxtEmail_Validating;
            _ui.cmbISD.Leave += CmbISD_Leave;

            _ui.cmbGender.SelectedIndex = 0;

            _ui.radgrpIsEmployee.SelectedIndex = 1;

            // The ISD list comes from the model's first table and must have ISDId and ConISD
            // columns, which the combo and filter below rely on.
            _ISDTable = _customer.GetISDList(null).Tables[0];
            _ISDBindingSource = new BindingSource();
            // The handler is attached before DataSource is assigned, so a current-item change
            // raised while the table is bound also reaches it and sets ISDId.
            _ISDBindingSource.CurrentChanged += _ISDBindingSource_CurrentChanged;
            _ISDBindingSource.DataSource = _ISDTable;
            // The combo is bound to the BindingSource, not to the table, so selecting an entry
            // moves Current and fires the CurrentChanged handler.
            _ui.cmbISD.DataSource = this.ISD;
            _ui.cmbISD.DisplayMember = "ConISD";
            _ui.cmbISD.ValueMember = "ISDId";
            _ui.cmbISD.AutoCompleteMode = AutoCompleteMode.Append;
            _ui.cmbISD.AutoCompleteSource = AutoCompleteSource.ListItems;

            // Shows the ISD id already held by the model, if any, as the combo's selection.
            if (this.ISDId != null)
                _ui.cmbISD.SelectedValue = this.ISDId;
        }

        #region Events
        

        /// <summary>
        /// Clears free text typed into the ISD combo unless it matches a ConISD value exactly after
        /// upper-casing.
        /// </summary>
        private void CmbISD_Leave(object sender, EventArgs e)
        {
            try
            {
                DataTable ISDTable = (DataTable)this.ISD.DataSource;
                // Single quotes are doubled to escape them in the DataTable.Select filter; for
                // example, typing o'x builds the filter ConISD = 'O''X'.
                if (ISDTable.Select("ConISD = '" + _ui.cmbISD.Text.ToUpper().Replace("'", "''") + "'").Length == 0)
                {
                    _ui.cmbISD.Text = "";
                }

            }
            catch (Exception _e)
            {
                // HandleException returns true when the policy asks for a rethrow, which is why
                // the exception is rethrown only in that case; the same pattern is used by the
                // other try blocks.
                bool handled = ExceptionPolicy.HandleException(_e, "WinFormUIPolicy");
                if (handled == true)
                    throw;
            }
        }

        /// <summary>
        /// Copies the ISD id of the row now current in the binding source into the model.
        /// </summary>
        private void _ISDBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            DataRow _row = ((DataRowView)(this._ISDBindingSource.Current)).Row;
            // The fallback passed to ToInt is 0, so an ISDId cell without a value is stored as 0
            // rather than null.
            this.ISDId = VeldeBex.DBValueToCLRConverter.ToInt(_row["ISDId"], 0);

            // This tests the _ISDId field, not the ISDId property; when it is null, the store's
            // default from column MDISDId in the first row of GetMyStore overwrites the value just
            // taken from the row.
            if (this._ISDId == null)
            {
                _myStore = _customer.GetMyStore();
                this.ISDId = VeldeBex.DBValueToCLRConverter.ToNullableInt(_myStore.Tables[0].Rows[0]["MDISDId"]);
            }
        }
        protected override void OnDispose()
        {
            if (_customer != null) _customer.Dispose();
        }

        /// <summary>
        /// Returns the model's CustomerId, so it is meant to be read after OK has saved.
        /// </summary>
        public string GetCustomer()
        {
            return _customer.CustomerId;
        }

        public BindingSource ISD
        {
            get { return _ISDBindingSource; }
        }
        public int? ISDId
        {
            get { return this._customer.ISDId; }
            set { this._customer.ISDId = value; }
        }
        /// <summary>
        /// The setter trims its value, so assigning null throws a NullReferenceException.
        /// </summary>
        public string ConISD
        {
            get { return _conISD; }
            set { this._conISD = value.Trim(); }
        }
     
        /// <summary>
        /// Also used by OK after a successful save, so the form always closes with
        /// DialogResult.Cancel, even after saving.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.FindForm().DialogResult = DialogResult.Cancel;
                this._ui.FindForm().Close();
            }
            catch (Exception _e)
            {
                bool handled = ExceptionPolicy.HandleException(_e, "WinFormUIPolicy");
                if (handled == true)
                    throw;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime? dbDOB = null;
                DateTime? dbDOA = null;
                DateTime? dbGSTDate = null;

                // A date editor with no value leaves its date null, and null is what LoadData
                // receives.
                if (this._ui.dtpDOB.EditValue != null) dbDOB = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(_ui.dtpDOB.EditValue);
                if (this._ui.dtpDOA.EditValue != null) dbDOA = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(_ui.dtpDOA.EditValue);
                if (this._ui.dtpGSTDate.EditValue != null) dbGSTDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(_ui.dtpGSTDate.EditValue);

                // Index 0 of radgrpSendMessage means offers are wanted; any other index, including
                // none selected, gives false.
                bool hasOffers = _ui.radgrpSendMessage.SelectedIndex == 0 ? true : false;
                // The raw selected index is passed on as the credit-sale setting.
                int allowCreditSale = _ui.radgrpAllowCreditSale.SelectedIndex;
                string communicationMode = string.Empty;
                // Index 0, 1 and 2 map to "S", "E" and "A"; any other index, such as -1 when
                // nothing is selected, leaves the mode as an empty string.
                if (_ui.radgrpCommunicationMode.SelectedIndex == 0) communicationMode = "S";
                else if (_ui.radgrpCommunicationMode.SelectedIndex == 1) communicationMode = "E";
                else if (_ui.radgrpCommunicationMode.SelectedIndex == 2) communicationMode = "A";

                // LoadData takes its arguments by position, so their order must match its
                // signature; the empty strings fill slots this form does not edit. GSTStateCode is
                // the field last set by the state lookup or remove button.
                _customer.LoadData(string.Empty, _ui.cmbSalutation.Text, _ui.txtFirstName.Text, _ui.txtMiddleName.Text, _ui.txtLastName.Text,
                                    _ui.txtAddress1.Text, _ui.txtAddress2.Text, string.Empty, _ui.xctlCity.Text, _ui.txtState.Text, "", "",
                                    _ui.txtPIN.Text, "", "", _ui.txtMobile.Text, _ui.txtEmail.Text,
                                    dbDOB, dbDOA, _ui.txtSpouse.Text, _ui.cmbGender.Text, "", _ui.cmbProfession.Text, _ui.txtRemarks.Text,
                                    hasOffers, communicationMode, _ui.txtPAN.Text, allowCreditSale, _ui.txtGSTIN.Text, dbGSTDate, GSTStateCode,
                                    VeldeBex.DBValueToCLRConverter.ToNullableInt(this._ui.cmbISD.SelectedValue));



                _customer.Save();
                WindowsHelper.ShowSaveSuccessful();

                // Closing goes through the Cancel button's handler so the form's DialogResult and
                // Close are handled in one place.
                this._ui.btnCancel.PerformClick();

            }
            catch (Exception _e)
            {
                bool handled = ExceptionPolicy.HandleException(_e, "WinFormUIPolicy");
                if (handled == true)
                    throw;
            }
        }

        /// <summary>
        /// Plus opens a single-select city lookup; Delete clears the city held by the model.
        /// </summary>
        private void xctlCity_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
                {
                    LookupManager _lookup = new LookupManager();

                    _lookup.Show(ApplicationLookups.CityLookup, LookupSelectionModes.SingleSelect);
                    // With no row chosen, the handler returns and the current city is left
                    // unchanged.
                    if (_lookup.GetSelection().Length == 0) return;
                    if (_lookup.GetSelection().Length == 0) return;

                    DataRow _row = _lookup.GetSelection()[0];
                    string _city = VeldeBex.DBValueToCLRConverter.ToString(_row["City"], "");
                    // The view is filled from the model's resolved City rather than the raw lookup
                    // text, so it shows whatever AssignCity stored.
                    _customer.AssignCity(_city);
                    _ui.xctlCity.EditValue = _customer.City.CityName;
                    _ui.txtState.Text = _customer.City.State;
                }
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
                {
                    // If no city has been assigned there is nothing to reset and the fields are
                    // left as they are.
                    if (_customer.City == null) return;
                    _customer.City.Reset();
                    _ui.xctlCity.EditValue = string.Empty;
                    _ui.txtState.EditValue = string.Empty;
                }

            }
            catch (Exception _e)
            {

                bool handled = ExceptionPolicy.HandleException(_e, "WinFormUIPolicy");
                if (handled == true)
                    throw;
            }
        }

        /// <summary>
        /// Plus opens a single-select card lookup; only the first chosen row's CardNo is used.
        /// </summary>
        private void xctlCardNo_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
                {
                    LookupManager _lookup = new LookupManager();
                    _lookup.Show(NPOS.Types.ApplicationLookups.CardLookup, LookupSelectionModes.SingleSelect);
                    if (_lookup.GetSelection().Length == 0) return;
                    if (_lookup.GetSelection().Length == 0) return;
                    DataRow _row = _lookup.GetSelection()[0];
                    string _cardNo = VeldeBex.DBValueToCLRConverter.ToString(_row["CardNo"], "");
                    _customer.AssignCard(_cardNo);
                    // The view shows the card number taken from the lookup row, not a value read
                    // back from the model.
                    _ui.xctlCardNo.EditValue = _cardNo;
                }

            }
            catch (Exception _e)
            {

                bool handled = ExceptionPolicy.HandleException(_e, "WinFormUIPolicy");
                if (handled == true)
                    throw;
            }
        }

        /// <summary>
        /// None of the validating handlers set e.Cancel, so the message is shown in ErrorText but
        /// focus can still leave the control.
        /// </summary>
        private void dtpDOB_Validating(object sender, CancelEventArgs e)
        {
            string validationMessage = string.Empty;
            DateTime? dob = null;
            if (this._ui.dtpDOB.EditValue != null) dob = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(_ui.dtpDOB.EditValue);
            if (!this._customer.IsCurrentDateLesserThanDOB(dob, out validationMessage))
            {
                _ui.dtpDOB.ErrorText = validationMessage;
            }
        }
        private void dtpDOA_Validating(object sender, CancelEventArgs e)
        {
            string validationMessage = string.Empty;
            DateTime? doa = null;
            if (this._ui.dtpDOA.EditValue != null) doa = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(_ui.dtpDOA.EditValue);
            if (!this._customer.IsCurrentDateLesserThanDOA(doa, out validationMessage))
            {
                _ui.dtpDOA.ErrorText = validationMessage;
            }
        }

        private void txtMobile_Validating(object sender, CancelEventArgs e)
        {
            string validationMessage = string.Empty;

            if (!this._customer.IsCustomerMobileNoProvided(this._ui.txtMobile.Text, out validationMessage))
            {
                _ui.txtMobile.ErrorText = validationMessage;
            }

            // Both mobile checks run; when both fail, the second message replaces the first.
            if (!this._customer.IsCustomerMobileNoValid(this._ui.txtMobile.Text, out validationMessage))
            {
                _ui.txtMobile.ErrorText = validationMessage;
            }
        }
        private void txtLastName_Validating(object sender, CancelEventArgs e)
        {
            string validationMessage = string.Empty;

            if (!this._customer.IsCustomerLastNameProvided(this._ui.txtLastName.Text, out validationMessage))
            {
                _ui.txtLastName.ErrorText = validationMessage;
            }
        }
        private void txtFirstName_Validating(object sender, CancelEventArgs e)
        {
            string validationMessage = string.Empty;

            if (!this._customer.IsCustomerFirstNameProvided(this._ui.txtFirstName.Text, out validationMessage))
            {
                _ui.txtFirstName.ErrorText = validationMessage;
            }
        }

        private void txtPAN_Validating(object sender, CancelEventArgs e)
        {
            string validationMessage = string.Empty;
            // IsPANNotValid returns true when the PAN fails, the reverse sense of the other
            // checks.
            if (this._customer.IsPANNotValid(this._ui.txtPAN.Text, out validationMessage))
            {
                _ui.txtPAN.ErrorText = validationMessage;
            }
        }
        private void txtGSTIN_Validating(object sender, CancelEventArgs e)
        {
            string message = string.Empty;

            // An empty GSTIN clears the GST state, the GSTIN and the GST date in both the view and
            // the model.
            if (string.IsNullOrEmpty(_ui.txtGSTIN.Text))
            {
                _ui.txtGSTState.Text = string.Empty;
                this._customer.GSTState = null;
                this._customer.GSTIN = string.Empty;
                GSTStateCode = string.Empty;
                _ui.dtpGSTDate.EditValue = null;

            }
            else
            {
                // Both patterns are 15 characters and case-sensitive, so lowercase letters fail.
                // For example, 12ABCDE3456F7G8 matches the first pattern and gives state code 12.
                if (Regex.Match(_ui.txtGSTIN.Text, @"^\d{2}[A-Z]{5}\d{4}[A-Z]{1}[A-Z0-9]{3}$").Success
                        || Regex.Match(_ui.txtGSTIN.Text, @"^\d{4}[A-Z]{3}\d{5}[A-Z0-9]{3}$").Success)
                {
                    if (_ui.txtGSTIN.Text.Length == 15)
                    {
                        string stateCode = _ui.txtGSTIN.Text.Substring(0, 2);
                        // The GSTIN is stored in the model before the state code is checked, so it
                        // stays assigned even when the checks below throw.
                        this._customer.GSTIN = _ui.txtGSTIN.Text;
                        string strMessage = String.Empty;
                        bool isExtinctState = this._customer.IsExtinctState(stateCode);
                        if (isExtinctState)
                        {
                            // These exceptions are thrown out of the Validating handler itself;
                            // this method has no try block.
                            throw new Exception("Unable to determine State as per the input GST Identification Number. State Code is invalid.");
                        }
                        if (_customer.AssignGSTState(stateCode, out strMessage))
                        {
                            // Only the model's state and the view are updated on this path; the
                            // GSTStateCode field that OK passes to LoadData is left as it was.
                            _ui.txtGSTState.Text = _customer.GSTStateName;
                        }
                        else
                        {
                            throw new Exception("Unable to determine State as per the input GST Identification Number. State Code is invalid.");
                        }

                    }
                    else
                        _ui.txtGSTState.Text = "";
                }
                else
                {
                    throw new Exception(String.Format("GST Identification number {0} is invalid as per the Government prescribed format", _ui.txtGSTIN.Text));
                }
            }
        }
        private void TxtEmail_Validating(object sender, CancelEventArgs e)
        {
            string message = String.Empty;
            if (this._customer.IsEmailNotValid(this._ui.txtEmail.Text, out message))
            {
                this._ui.txtEmail.ErrorText = message;
            }
        }
        /// <summary>
        /// Lets the user pick a GST state; this handler has no try block, so exceptions from the
        /// lookup or model leave it unhandled.
        /// </summary>
        private void BtnGSTStateLookUp_Click(object sender, EventArgs e)
        {
            LookupManager _lookup = new LookupManager();
            _lookup.Show(new IXLEDEX.SharedBusiness.Business.StateLookupReader(), LookupSelectionModes.SingleSelect);
            string message = string.Empty;

            if (_lookup.GetSelection().Length == 0) return;

            DataRow _row = _lookup.GetSelection()[0];
            // GSTStateCode is overwritten as soon as a row is chosen, even if AssignGSTState below
            // fails.
            GSTStateCode = VeldeBex.DBValueToCLRConverter.ToString(_row["GSTStateCode"], "");

            string existingStateCode = string.Empty;
            // The first two characters of an entered GSTIN are its state code.
            if (!string.IsNullOrEmpty(_customer.GSTIN))
                existingStateCode = _customer.GSTIN.Substring(0, 2);

            if (_customer.GSTState != null)
            {
                // If a state is already assigned and the chosen code equals the GSTIN's prefix,
                // nothing changes.
                if (GSTStateCode == existingStateCode)
                    return;
            }

            if (this._customer.AssignGSTState(GSTStateCode, out message))
            {
                // A state that differs from the GSTIN's prefix clears the GSTIN in the model and
                // the view, so the two never disagree.
                if (existingStateCode != this._customer.GSTState.GSTStateCode)
                {
                    _customer.GSTIN = string.Empty;
                    _ui.txtGSTIN.EditValue = string.Empty;
                }
                // The display name is built as code, state and abbreviation, for example "12 -
                // State (AB)".
                _customer.GSTStateName = this._customer.GSTState.GSTStateCode + " - " + this._customer.GSTState.State + " (" + this._customer.GSTState.Abbreviation + ")";
                _ui.txtGSTState.EditValue = this._customer.GSTStateName;
            }
        }
        /// <summary>
        /// Clears the GST state and its error text from the view and the model; the GSTIN itself is
        /// kept.
        /// </summary>
        private void BtnStateRemove_Click(object sender, EventArgs e)
        {
            _ui.txtGSTState.EditValue = string.Empty;
            _ui.txtGSTState.ErrorText = string.Empty;
            _customer.GSTState = null;
            GSTStateCode = string.Empty;
            _customer.GSTStateName = null;
        }

        #endregion
    }
}
