/*
 * Runs the tax summary report dialog, built like the customer outstanding dialog but with a
 * BasedOn period choice in place of a customer. The constructor binds one TaxSummaryParam to the
 * view, builds a four-row period table for the lkpBasedOn lookup and selects Daily. Each change of
 * that lookup is copied into the param's BasedOn. OK runs Validate, then previews when the
 * selected mode item's value is "1" and prints otherwise. Close and Escape close the hosting form,
 * and handler exceptions go to the WinFormUIPolicy exception policy.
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
using NPOS.Types.Reporting.BackOffice.TaxSummary;
using VeldeBex;

namespace IXLEDEX.Report.UI.Presenter
{
    public class TaxSummaryPresenter : PresenterBase
    {
        // variables
        private xctlTaxSummary _ui;

        /// <summary>
        /// Used by the binding, the BasedOn handler, Validate and both report calls.
        /// </summary>
        private TaxSummaryParam _taxSummaryParam; 
        /// <summary>
        /// Backing table for the lkpBasedOn lookup; BuildBasedOnDatatable replaces it with a new
        /// instance on each call.
        /// </summary>
        private DataTable _dtBasedOn = null;
        
        //# constructor #
        public TaxSummaryPresenter()
            : base()
        {
           
            //Assigning view to workspace
            this.UI = new xctlTaxSummary();
            this._ui = (xctlTaxSummary)this.UI;

            //##Registering the events
            this._ui.btnClose.Click += new EventHandler(btnClose_Click);
            this._ui.btnOk.Click += new EventHandler(btnOk_Click);
            this._ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            this._ui.rgMode.SelectedIndexChanged += new EventHandler(rgMode_SelectedIndexChanged);
            // This handler is wired before EditValue is set below, so that assignment's change
            // reaches it and fills BasedOn.
            _ui.lkpBasedOn.EditValueChanged += new EventHandler(lkpBasedOn_EditValueChanged);

            _taxSummaryParam = new TaxSummaryParam();
            _taxSummaryParam.DateFrom = DateTime.Now;
            // Both dates start at now; Validate compares only the .Date parts.
            _taxSummaryParam.DateTo = DateTime.Now;

            _ui.bsTaxSummaryParam.DataSource = _taxSummaryParam;
            
            // BasedOn 
            _dtBasedOn = new DataTable();
            // This must run before the DataSource assignment below, because it swaps _dtBasedOn
            // for a new table; binding first would leave the lookup on the empty table created
            // just above.
            BuildBasedOnDatatable();

            // Registering Dropdown on ...
            _ui.lkpBasedOn.Properties.DataSource = _dtBasedOn;
            _ui.lkpBasedOn.Properties.DisplayMember = "BasedOn";
            // The same column serves as both display and value, so EditValue is the period text
            // itself, e.g. "Weekly".
            _ui.lkpBasedOn.Properties.ValueMember = "BasedOn";
            // Makes Daily the default period; BasedOn gets this value through
            // lkpBasedOn_EditValueChanged.
            _ui.lkpBasedOn.EditValue = "Daily";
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

        private void lkpBasedOn_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // A null EditValue makes ToString throw; the exception then goes to the policy,
                // and BasedOn keeps its previous value.
                _taxSummaryParam.BasedOn = _ui.lkpBasedOn.EditValue.ToString();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form without a try/catch, so a failure here does not go through
            // the exception policy.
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
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }
        # endregion

        private void PrintGraphics_v2_0()
        {
            // This tests the value of the currently selected mode item.
            if (_ui.rgMode.Properties.Items[_ui.rgMode.SelectedIndex].Value.ToString() == "1")
            {
                ReportManager.Preview("TaxSummaryReport", this._taxSummaryParam, true);
            }
            else
            {
                // Any mode value other than "1" prints; the copy count is parsed from the spin's
                // text, e.g. 2 becomes "2" and then 2.
                ReportManager.Print("TaxSummaryReport", this._taxSummaryParam, int.Parse(_ui.spinNoOfCopies.Value.ToString()), null, null, null, false, "");
            }
        }

        private bool Validate()
        {
            // Check if zero in case of print mode
            if (_ui.rgMode.Properties.Items[_ui.rgMode.SelectedIndex].Description.ToUpper() != "VIEW")
            {
                // This is reached when a mode other than View is selected. Zero or a negative
                // copy count is then rejected before any date check runs.
                if (!(int.Parse(_ui.spinNoOfCopies.Value.ToString()) > 0))
                {
                    WindowsHelper.ShowMessage("No of copies should be graeter than zero in printing mode.", MessageBoxIcon.Error);
                    return false;
                }
            }

            // BasedOn is empty only if no lookup value has been copied in; the constructor's Daily
            // default normally fills it.
            if (String.IsNullOrEmpty(this._taxSummaryParam.BasedOn))
            {
                WindowsHelper.ShowMessage("BasedOn selection is mandatory.", MessageBoxIcon.Error);
                return false;
            }
            if (String.IsNullOrEmpty(this._taxSummaryParam.DateFrom.ToShortDateString())
                || String.IsNullOrEmpty(this._taxSummaryParam.DateTo.ToShortDateString()))
            {
                WindowsHelper.ShowMessage("Date fields are mandatory.", MessageBoxIcon.Error);
                return false;
            }

            // .Date drops the time, so From and To on the same day pass even if From's time is
            // later.
            if (this._taxSummaryParam.DateFrom.Date > this._taxSummaryParam.DateTo.Date)
            {
                WindowsHelper.ShowMessage("From Date should be earlier than or equal to To Date.",
                    MessageBoxIcon.Error);
                return false;
            }
            // Only From is checked against today, so a future To date is accepted as long as From
            // is not after it.
            if (this._taxSummaryParam.DateFrom.Date > DateTime.Now.Date)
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
                // View mode does not use a copy count, so the spin is disabled; other modes enable
                // it.
                _ui.spinNoOfCopies.Enabled = false;
            }
            else
            {
                _ui.spinNoOfCopies.Enabled = true;
            }
        }

        /// <summary>
        /// Each call builds a new table with one BasedOn column and four rows: Daily, Weekly,
        /// Monthly, Quarterly. The lookup keeps the table it was given, so calling this again after
        /// construction changes _dtBasedOn but not what the lookup shows.
        /// </summary>
        public void BuildBasedOnDatatable()
        {
            _dtBasedOn = new DataTable();
            _dtBasedOn.Columns.Add("BasedOn");
          
            // NewRow only creates rows with the table's schema; they join the table at the
            // Rows.Add calls below, and the list order follows those calls.
            DataRow row1 = _dtBasedOn.NewRow();
            DataRow row2 = _dtBasedOn.NewRow();
            DataRow row3= _dtBasedOn.NewRow();
            DataRow row4 = _dtBasedOn.NewRow();

            row1["BasedOn"] = "Daily";
            row2["BasedOn"] = "Weekly";
            row3["BasedOn"] = "Monthly";
            row4["BasedOn"] = "Quarterly";

            _dtBasedOn.Rows.Add(row1);
            _dtBasedOn.Rows.Add(row2);
            _dtBasedOn.Rows.Add(row3);
            _dtBasedOn.Rows.Add(row4);
        }
    }
}
