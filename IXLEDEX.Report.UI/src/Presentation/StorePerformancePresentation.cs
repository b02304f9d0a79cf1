/*
 * Holds the options for the store performance report: a date range and a grouping code "D", "W",
 * "M" or "Q". It then views or prints the report. The grouping choices come from a four-row
 * DataTable that BindToDomainModels places behind a BindingSource for the form's combo box. When
 * the current row of that source changes, _basedOn_CurrentChanged copies its code into the model.
 * FireReport validates the object, asks the back-office model for data with the two dates and the
 * code, and hands the result to the Crystal report manager.
 */
using System;

using VeldeBex;
using System.Data;
using VeldeBex.Core;

using Microsoft.Practices.Unity;
using VeldeBex.Types.Lookup;


using NPOS.Types;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.CrystalReports;

using IXLEDEX.Report.UI.Presentation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using System.IO;
using AppContext = VeldeBex.AppContext;
namespace IXLEDEX.Report.UI.Presentation
{
    [StorePerformanceValidatorAttribute()]
    public class StorePerformancePresentation : PresentationModelBase
    {

        #region Private Variables

        private IBackOfficeReportModel _backOfficeReport = null;

        private CrystalReportManager _crystalPrinter = null;

        private DateTime _fromDate;
        private DateTime _toDate;

        /// <summary>
        /// List source for the grouping combo box; its rows come from BuildTypeDatatable.
        /// </summary>
        private BindingSource _basedOn;
        /// <summary>
        /// Code sent to GetStorePerformanceReportData; it starts as "D", matching the first row of
        /// the list.
        /// </summary>
        private string _basedOnType;
        private string _reportRPTPath;

        private string _destination;
        private int _noOfCopies;


        #endregion

        # region Constructor

        /// <summary>
        /// Instantiates the BackOffice reports with proper BackOffice object
        /// </summary>
        /// <param name="backOffice"></param>
        public StorePerformancePresentation(IBackOfficeReportModel backOffice)
        {
            _backOfficeReport = backOffice;
            DisplayName = "Store Performance Options";

            _crystalPrinter = new CrystalReportManager();

            // Created before BindToDomainModels runs, which needs it to attach the handler and the
            // data.
            _basedOn = new BindingSource();

            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "StorePerformance.rpt");

            _destination = "V";
            _fromDate = AppContext.CurrentDate;
            _toDate = AppContext.CurrentDate;

            // Set on the field, so the model starts without a dirty mark or notification.
            _basedOnType = "D";
            
            BindToDomainModels();
        }

        /// <summary>
        /// Dispose all the used variables properly which implement IDisposeable
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Public Properties


        /// <summary>
        /// Gets / Sets the type of sales to be  daily , weekly, monthly, quaterly
        /// </summary>
        public string BasedOnType
        {
            get { return _basedOnType; }
            set
            {
                // Assigning here does not move the current row of DisplayBasedOn, so the combo box
                // and this code can differ until the list selection changes again.
                _basedOnType = value;
                MarkDirty();
                OnPropertyChanged("BasedOnType");
            }
        }

        /// <summary>
        /// Gets / Sets the From Date
        /// </summary>
        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                MarkDirty();
                OnPropertyChanged("FromDate");
            }
        }
        /// <summary>
        /// Gets / Sets the To Date
        /// </summary>
        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                MarkDirty();
                OnPropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// Gets / Sets the Number of Copies
        /// </summary>
        public int NoOfCopies
        {
            get { return _noOfCopies; }
            set
            {
                _noOfCopies = value;
                MarkDirty();
                OnPropertyChanged("NoOfCopies");
            }
        }

        /// <summary>
        /// Determines whether the object is edited by use and waiting to be save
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
        /// <summary>
        /// Gets the LOV items to be displayed for the based on type
        /// </summary>
        public BindingSource DisplayBasedOn
        {
            get { return _basedOn; }
        }

        #endregion

        #region Public Methods

        public void FireReport()
        {
            ValidationResults result = Validation.Validate(this);
            if (!result.IsValid)
            {
                BLLException ex = new BLLException(Utilities.FormatValidationResults(result, false), InformationType.Validation);
                throw ex;
            }

            // Exact match on "V"; any other destination prints _noOfCopies copies.
            if (_destination == "V")
            {
                StorePerformanceReportData salesdata = _backOfficeReport.GetStorePerformanceReportData(_fromDate, _toDate, _basedOnType);
                _crystalPrinter.ViewReport("Store Performance", _reportRPTPath, salesdata, false);
            }
            else
            {
                StorePerformanceReportData salesdata = _backOfficeReport.GetStorePerformanceReportData(_fromDate, _toDate, _basedOnType);
                _crystalPrinter.PrintReport("Settlement Summary", _reportRPTPath, salesdata, _noOfCopies);
            }
        }

        // This routine is used to create a datatable that is bound to the combo box for based on type selection
        public DataTable BuildTypeDatatable()
        {
            // Two string columns: DisplayBasedOn holds the text shown and BasedOnType the code
            // stored. Example: selecting the third row, "Monthly", sets BasedOnType to "M".
            DataTable dtbl = new DataTable();

            dtbl.Columns.Add("DisplayBasedOn");
            dtbl.Columns.Add("BasedOnType");

            DataRow dtrow1 = dtbl.NewRow();
            DataRow dtrow2 = dtbl.NewRow();
            DataRow dtrow3 = dtbl.NewRow();
            DataRow dtrow4 = dtbl.NewRow();

            dtrow1["DisplayBasedOn"] = "Daily";
            dtrow2["DisplayBasedOn"] = "Weekly";
            dtrow3["DisplayBasedOn"] = "Monthly";
            dtrow4["DisplayBasedOn"] = "Quaterly";

            dtrow1["BasedOnType"] = "D";
            dtrow2["BasedOnType"] = "W";
            dtrow3["BasedOnType"] = "M";
            dtrow4["BasedOnType"] = "Q";

            dtbl.Rows.Add(dtrow1);
            dtbl.Rows.Add(dtrow2);
            dtbl.Rows.Add(dtrow3);
            dtbl.Rows.Add(dtrow4);

            return dtbl;
        }

        /// <summary>
        /// True only while the destination is "P", so the copy count matters only for printing.
        /// </summary>
        public bool NoOfCopiesEnabled
        {
            get
            {
                return _destination.ToUpper() == "P";

            }
        }
        /// <summary>
        /// Gets / Sets the print checked for destination
        /// </summary>
        public bool PrintChecked
        {

            get { return _destination.ToUpper() == "P"; }
            set { _destination = value ? "P" : _destination; }
        }


        /// <summary>
        /// Gets / Sets the View checked for destination
        /// </summary>
        public bool ViewChecked
        {
            get { return _destination.ToUpper() == "V"; }
            set { _destination = value ? "V" : _destination; }
        }

        #endregion

        #region Protected Methods
        protected override void BindToDomainModels()
        {
            // The handler is attached before DataSource is assigned, so any CurrentChanged raised
            // by that assignment already reaches it; the first row's code "D" equals the
            // constructor default either way.
            _basedOn.CurrentChanged += new EventHandler(_basedOn_CurrentChanged);
            _basedOn.DataSource = BuildTypeDatatable();
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the LOV Selections
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _basedOn_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list has no current row; the handler then leaves the code
            // unchanged.
            if (_basedOn.Current == null) return;
            // A BindingSource over a DataTable exposes DataRowView items, hence the cast to reach
            // the row.
            DataRow dr = ((DataRowView)_basedOn.Current).Row;
            // Writes the field directly, so the change raises PropertyChanged for BasedOnType
            // without calling MarkDirty; "" is the fallback value passed to the converter.
            _basedOnType = DBValueToCLRConverter.ToString(dr["BasedOnType"],"");
            OnPropertyChanged("BasedOnType");
        }
        #endregion
    }
}
