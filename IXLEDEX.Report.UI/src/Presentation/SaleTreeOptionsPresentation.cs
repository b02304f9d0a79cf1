/*
 * Holds the options for the sale tree report and produces that report through Crystal Reports.
 * Construction sets both dates to AppContext.CurrentDate and the destination to view. It also
 * builds a fixed three-row table of group levels, which the form binds through GroupLevelList, and
 * moving that binding source's current row updates the chosen level. FireReport validates the
 * object, fetches SaleTreeReportData for the date range and level, and then shows the report or
 * sends it to the printer. The dates and the copy count mark the model dirty and raise change
 * notices; the level does neither.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types;
using NPOS.Types.Report;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.CrystalReports;
using IXLEDEX.Report.UI.Presentation.Validators;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.Presentation
{
    /// <summary>
    /// Validation.Validate in FireReport reads this attribute to find the rules to check.
    /// </summary>
    [SaleTreeValidator]
    public class SaleTreeOptionsPresentation : PresentationModelBase
    {
        #region Variable Declaration
        private IBackOfficeReportModel _backofficeReport;
        DateTime _fromDate;
        DateTime _toDate;
        CrystalReportManager _crystalPrinter;
        string _reportRPTPath;
        /// <summary>              
        /// "V" for View, "P" for Priniter      
        /// </summary>
        string _destination;

        /// <summary>
        /// Stays 0 until set, and is used only on the print path.
        /// </summary>
        private int _noOfCopies;

        DataTable _groupLevelTable;
        /// <summary>
        /// Wraps _groupLevelTable for the form's level list; its current row, not the GroupLevel
        /// setter, is what normally sets _grpLevel.
        /// </summary>
        BindingSource _groupLevelBindingSource;
        /// <summary>
        /// Set from the binding source's CurrentChanged, which its DataSource raises for the first
        /// row (Division).
        /// </summary>
        private string _grpLevel = "";
        #endregion
         #region Instance Constructor/s

        public SaleTreeOptionsPresentation(IBackOfficeReportModel backofficeReport)
        {
            this._backofficeReport = backofficeReport;

            this.DisplayName = "Sale Tree Report Options";

            _crystalPrinter = new CrystalReportManager();

            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "SaleTree.rpt");

            this._destination = "V";
            _fromDate = AppContext.CurrentDate;
            _toDate = AppContext.CurrentDate;

            // Runs last; once it returns, GroupLevelList is non-null and the level already holds
            // the first row's value.
            BindToDomainModels();
        }

        #endregion
        #region VeldeBex.Core.PresentationModelBase Implementation
        protected override void OnDispose()
        {
            this.UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion

        #region Instance Properties

        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                this.MarkDirty();
                this.OnPropertyChanged("FromDate");
            }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                this.MarkDirty();
                this.OnPropertyChanged("ToDate");
            }
        }

        public int NoOfCopies
        {
            get { return _noOfCopies; }
            set
            {
                _noOfCopies = value;
                this.MarkDirty();
                this.OnPropertyChanged("NoOfCopies");
            }
        }

        public BindingSource GroupLevelList
        {
            get { return _groupLevelBindingSource; }
        }

        /// <summary>
        /// Stores the value without MarkDirty or a change notice, and a later move of the binding
        /// source's current row overwrites it.
        /// </summary>
        public string GroupLevel
        {
            get { return _grpLevel; }
            set
            {
                _grpLevel = value;
            }
        }

        /// <summary>
        ///  Checks whether any state property got modified
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return base.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }

        #endregion
        #region Instance Method/s

        /// <summary>
        /// When validation fails, throws a BLLException marked as a warning with the formatted
        /// messages, before any data is fetched.
        /// </summary>
        public void FireReport()
        {
            ValidationResults results = Validation.Validate(this);

            if (!results.IsValid)
            {
                BLLException ex =
                    new BLLException(Utilities.FormatValidationResults(results, false), InformationType.Warning);
                throw ex;
            }


            // Only an exact "V" views; any other value, which in this class can only be "P",
            // prints.
            if ( _destination == "V")
            {
                // The group level is one of the fixed strings in the level table, such as
                // "Division".
                SaleTreeReportData data = this._backofficeReport.GetSaleTreeReportData(_fromDate ,_toDate , _grpLevel);                
                _crystalPrinter.ViewReport(
                    reportName: "Sale Tree",
                    rptFile: _reportRPTPath,
                    data: data as DataSet,
                    showDialog: false
                );
           
            }
            else //P for printing
            {
                // Makes the same fetch as the view branch; only the output differs, and
                // _noOfCopies is sent to the printer.
                SaleTreeReportData data = this._backofficeReport.GetSaleTreeReportData(_fromDate, _toDate, _grpLevel);               
                this._crystalPrinter.PrintReport(
               reportName: "Sale Tree",
               rptFile: this._reportRPTPath,
               data: data as DataSet,
               noOfCopies: _noOfCopies
               );
            }
        }


        #endregion
        #region Instance Properties

        public bool NoOfCopiesEnabled
        {
            get { return this._destination.ToUpper() == "P"; }
        }

        public bool PrintChecked
        {
            get { return this._destination.ToUpper() == "P"; }
            // Only true changes the destination; false leaves it as it is, so unchecking one
            // option without checking the other keeps the previous choice.
            set { this._destination = value == true ? "P" : this._destination; }
        }

        public bool ViewChecked
        {
            get { return this._destination.ToUpper() == "V"; }
            set { this._destination = value == true ? "V" : this._destination; }
        }

        #endregion
        #region Helper/s

        /// <summary>
        /// The table must exist before it becomes the DataSource, and the handler is attached
        /// before, so the first CurrentChanged sets the default level.
        /// </summary>
        protected override void BindToDomainModels()
        {
            BuildGroupLevelDatatable();
            _groupLevelBindingSource = new BindingSource();
            this._groupLevelBindingSource.CurrentChanged += new EventHandler(_groupLevelBindingSource_CurrentChanged);
            _groupLevelBindingSource.DataSource = _groupLevelTable;
        }

        /// <summary>
        /// Nothing is detached here; the CurrentChanged handler stays attached to the binding
        /// source for its lifetime.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {

        }

        /// <summary>
        /// This is public and can be called again, but the binding source keeps the table it was
        /// given in BindToDomainModels, so a second call creates a table that nothing is bound to.
        /// </summary>
        public void BuildGroupLevelDatatable()
        {
            _groupLevelTable = new DataTable();

            // The handler reads this column by this exact name.
            _groupLevelTable.Columns.Add("GroupLevel");

            DataRow dr1 = _groupLevelTable.NewRow();
            DataRow dr2 = _groupLevelTable.NewRow();
            DataRow dr3 = _groupLevelTable.NewRow();
            dr1["GroupLevel"] = "Division";
            dr2["GroupLevel"] = "Section";
            dr3["GroupLevel"] = "Department";

            // Row order sets list order: position 0 is Division, 1 is Section and 2 is Department.
            _groupLevelTable.Rows.Add(dr1);
            _groupLevelTable.Rows.Add(dr2);
            _groupLevelTable.Rows.Add(dr3);
        }

        /// <summary>
        /// Runs on every change of the current row; for example, picking Section sets _grpLevel to
        /// "Section".
        /// </summary>
        private void _groupLevelBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list has no rows, and the previous level then stays.
            if (_groupLevelBindingSource.Current == null) return;

            // The cast holds because a DataTable is bound through DataRowView items; "Department"
            // is the fallback passed to the converter when the cell has no usable value.
            DataRow selectedRow = ((DataRowView)_groupLevelBindingSource.Current).Row;
            _grpLevel = DBValueToCLRConverter.ToString(selectedRow["GroupLevel"], "Department");
        }
        #endregion
    }
}
