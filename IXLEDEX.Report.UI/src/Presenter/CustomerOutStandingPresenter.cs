/*
 * Runs the customer outstanding report dialog. The constructor builds the view, wires its button,
 * key and mode events, and binds one CustomerOutStandingParam to the view, so user edits and the
 * customer lookup fill the same object. OK runs Validate, then previews or prints the report with
 * that object, depending on the mode item's description. The lookup button stores the chosen
 * customer's id in the param and shows the customer's name on the button edit. Close and Escape
 * close the hosting form, and handler exceptions go to the WinFormUIPolicy exception policy.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms;
using VeldeBex.Reporting;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using NPOS.Types.Security;
using NPOS.Types.Reporting.BackOffice;
using VeldeBex.CrystalReports13.Infrastructure;
using VeldeBex.Types;
using NPOS.Types;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.BackOffice.CustomerOutStanding;
using VeldeBex;

namespace IXLEDEX.Report.UI.Presenter
{
    public class CustomerOutStandingPresenter : PresenterBase
    {
        // variables
        private xctlCustomerOutStanding _ui;

        /// <summary>
        /// The one parameter object used by the binding, the lookup, Validate and both report
        /// calls.
        /// </summary>
        private CustomerOutStandingParam _customerParam;

        //# constructor #
        public CustomerOutStandingPresenter()
            : base()
        {
            //Assigning view to workspace
            this.UI = new xctlCustomerOutStanding();
            this._ui = (xctlCustomerOutStanding)this.UI;

            //##Registering the events
            this._ui.btnClose.Click += new EventHandler(btnClose_Click);
            this._ui.btnOk.Click += new EventHandler(btnOk_Click);
            this._ui.btnEditLookup.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btnEditLookup_ButtonClick);
            this._ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            // rgMode_SelectedIndexChanged runs only when the selection changes, not here, so the
            // copies spin starts in whatever Enabled state the view gives it.
            this._ui.rgMode.SelectedIndexChanged += new EventHandler(rgMode_SelectedIndexChanged);
           
            // Both dates start at the current date and time; Validate compares only their .Date
            // parts, so the time is ignored.
            _customerParam = new CustomerOutStandingParam();
            _customerParam.DateFrom = DateTime.Now;
            _customerParam.DateTo = DateTime.Now;
            // Binding happens after the dates are set, so bound controls show today from the
            // start, and their edits land in this same object.
            _ui.bsCustomerOutstandingParam.DataSource = _customerParam;
        }

        # region Events

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow; otherwise the
                // handler returns normally.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }

       /// <summary>
       /// Escape closes the form like btnClose but has no try/catch, so a failure here does not go
       /// through the exception policy.
       /// </summary>
       private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // validate parameters
                if (Validate())
                {
                    PrintGraphics_v2_0();
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }

        public void btnEditLookup_ButtonClick(Object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                LookupCustomer();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }
        # endregion

        private void PrintGraphics_v2_0()
        {
            // The mode branch follows the item the user selected, previewing in View mode.
            if (_ui.rgMode.Properties.Items[_ui.rgMode.SelectedIndex].Description.ToUpper() == "VIEW")
            {
                ReportManager.Preview("CustomerOutstandingReport", this._customerParam, true);
            }
            else
            {
                // Print mode: the spin value is turned into text and parsed, e.g. 3 becomes "3"
                // and then 3 copies; Validate has already rejected counts below 1.
                ReportManager.Print("CustomerOutstandingReport", this._customerParam, int.Parse(_ui.spinNoOfCopies.Value.ToString()), null, null, null, false, "");
            }
        }

        private void LookupCustomer()
        {
            // The reader is resolved from the shared Unity container under the
            // ApplicationLookups.CustomerLookup name, so that registration decides which records
            // the lookup lists.
            VeldeBex.Types.Lookup.ILookupReader lookupReader = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<VeldeBex.Types.Lookup.ILookupReader>(VeldeBex.Unity.Instance, ApplicationLookups.CustomerLookup);
            VeldeBex.Windows.Forms.Lookup.LookupManager lookupManager = new VeldeBex.Windows.Forms.Lookup.LookupManager();

            // Open lookup 
            lookupManager.Show(lookupReader, VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.SingleRecord);
            // With no selection, the method returns and any customer chosen earlier stays in the
            // param and on the button.
            if (lookupManager.GetSelection().Length == 0)
                // No selection done
                return;

            DataRow row = lookupManager.GetSelection()[0];

            // Populate the customer details
            _customerParam.CustomerId = DBValueToCLRConverter.ToString(row["CustomerId"], "");
            _ui.btnEditLookup.Text = DBValueToCLRConverter.ToString(row["CustomerName"], "");
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which shows one message and
        /// returns false. For example, From = 10th and To = 8th passes the copies, customer and
        /// date-presence checks but fails the range check, so the future-date check is never
        /// reached.
        /// </summary>
        private bool Validate()
        {
            // Check if zero in case of print mode
            if (_ui.rgMode.Properties.Items[_ui.rgMode.SelectedIndex].Description.ToUpper() != "VIEW")
            {
                if (!(int.Parse(_ui.spinNoOfCopies.Value.ToString()) > 0))
                {
                    WindowsHelper.ShowMessage("No of copies should be graeter than zero in printing mode.", MessageBoxIcon.Error);
                    return false;
                }
            }

            if (String.IsNullOrEmpty(this._customerParam.CustomerId))
            {
                WindowsHelper.ShowMessage("Customer selection is mandatory.", MessageBoxIcon.Error);
                return false;
            }
            if (String.IsNullOrEmpty(this._customerParam.DateFrom.ToShortDateString())
                || String.IsNullOrEmpty(this._customerParam.DateTo.ToShortDateString()))
            {
                WindowsHelper.ShowMessage("Date fields are mandatory.", MessageBoxIcon.Error);
                return false;
            }

            if (this._customerParam.DateFrom.Date > this._customerParam.DateTo.Date)
            {
                WindowsHelper.ShowMessage("From Date should be earlier than or equal to To Date.",
                    MessageBoxIcon.Error);
                return false;
            }
            // Only From is checked against today, so a future To date is accepted as long as From
            // is not after it.
            if (this._customerParam.DateFrom.Date > DateTime.Now.Date)
            {
                WindowsHelper.ShowMessage("From Date should not be future date.",
                    MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public void rgMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If in View mode then no copies
            if (_ui.rgMode.Properties.Items[_ui.rgMode.SelectedIndex].Description.ToUpper() == "VIEW")
            {
                // View mode does not use a copy count, so the spin is disabled; any other
                // description enables it.
                _ui.spinNoOfCopies.Enabled = false;
            }
            else
            {
                _ui.spinNoOfCopies.Enabled = true;
            }
        }
    }
}
