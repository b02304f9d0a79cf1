/*
 * Holds the options for the store performance report and produces it. The constructor sets
 * defaults: both dates are the application's current date, the grouping is daily, and the
 * destination is on-screen viewing. It then fills a binding source with four grouping choices, and
 * when the current row changes, the chosen code is copied into the grouping field. FireReport
 * first validates the whole object and throws a warning exception if any rule fails. Otherwise it
 * fetches report data for the date range and grouping, then either shows it on screen or prints
 * the requested number of copies.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

using VeldeBex.Core;
using VeldeBex;


using NPOS.Types.Report.BackOffice;
using IXLEDEX.Report.UI.WinForm.Presentation.Validators;
using IXLEDEX.CrystalReports;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Validation.Validate in FireReport applies the validator this attribute creates; the property
    /// setters themselves accept any value.
    /// </summary>
    [StorePerformanceValidator]
    public class StorePerformancePresentation : PresentationModelBase
    {
        #region Constructors
        public StorePerformancePresentation(IBackOfficeReportModel backOffice)
        {
            _backOfficeReport = backOffice;
            DisplayName = "Store Performance Options";
            _crystalPrinter = new CrystalReportManager();
            _basedOn = new BindingSource();
            // The report template is resolved once, from the application's system report folder,
            // when the model is built.
            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "StorePerformance.rpt"); 
            // "V" means view on screen and "P" means print. FireReport tests only for "V", so any
            // other value takes the print branch.
            _destination = "V";
            _fromDate = AppContext.CurrentDate;
            _toDate = AppContext.CurrentDate;
            // "D" matches the code of the Daily row that BuildTypeDatatable puts first.
            _basedOnType = "D";
            // Runs last because it needs _basedOn from above. Setting the data source can make the
            // first row current and raise CurrentChanged, which writes "D" again, consistent with
            // the default.
            BindToDomainModels();
        }
        #endregion

        #region Dispose Methods
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Domain Properties
        public string BasedOnType
        {
            get
            {
                return _basedOnType;
            }
            set
            {
                // Unlike _basedOn_CurrentChanged, this path also marks the model dirty. It does
                // not move the binding source's current row.
                _basedOnType = value;
                MarkDirty();
                OnPropertyChanged("BasedOnType");
            }

        }

        public DateTime FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                _fromDate = value;
                MarkDirty();
                OnPropertyChanged("FromDate");
            }
        }

        public DateTime ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                _toDate = value;
                MarkDirty();
                OnPropertyChanged("ToDate");
            }
        }

        public int NoOfCopies
        {
            get
            {
                return _noOfCopies;
            }
            set
            {
                _noOfCopies = value;
                MarkDirty();
                OnPropertyChanged("NoOfCopies");
            }
        }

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

        #region Data Table Properties
        public BindingSource DisplayBasedOn
        {
            get
            {
                return _basedOn;
            }
        }
        #endregion

        #region Public Methods
        public void FireReport()
        {
            // Every failed rule is gathered here and formatted into one Warning-type BLLException
            // message, so no report data is fetched when any rule fails.
            ValidationResults valResults = Validation.Validate<StorePerformancePresentation>(this);
            if (!valResults.IsValid)
            {
                BLLException ex = new BLLException(Utilities.FormatValidationResults(valResults, false), InformationType.Warning);
                throw ex;
            }
            
            // The comparison is case-sensitive. ViewChecked and PrintChecked only ever store
            // uppercase "V" or "P".
            if (_destination == "V")
            {
                StorePerformanceReportData data = _backOfficeReport.GetStorePerformanceReportData(_fromDate, _toDate, _basedOnType);
                _crystalPrinter.ViewReport("Store Performance", _reportRPTPath, data, false);
            }
            else
            {
                StorePerformanceReportData data = _backOfficeReport.GetStorePerformanceReportData(_fromDate, _toDate, _basedOnType);
                // The copy count is used only on this path; viewing ignores it.
                _crystalPrinter.PrintReport("Store Performance", _reportRPTPath, data, _noOfCopies);
            }
        }

        /// <summary>
        /// DisplayBasedOn is the text shown to the user, and BasedOnType is the one-letter code
        /// read back in _basedOn_CurrentChanged. Row order sets list order, so Daily is first.
        /// </summary>
        public DataTable BuildTypeDatatable()
        {
            DataTable typeTable = new DataTable();
            typeTable.Columns.Add("DisplayBasedOn");
            typeTable.Columns.Add("BasedOnType");
            DataRow drw1 = typeTable.NewRow();
            DataRow drw2 = typeTable.NewRow();
            DataRow drw3 = typeTable.NewRow();
            DataRow drw4 = typeTable.NewRow();
            drw1["DisplayBasedOn"] = "Daily";
            drw2["DisplayBasedOn"] = "Weekly";
            drw3["DisplayBasedOn"] = "Monthly";
            drw4["DisplayBasedOn"] = "Quaterly";
            drw1["BasedOnType"] = "D";
            drw2["BasedOnType"] = "W";
            drw3["BasedOnType"] = "M";
            drw4["BasedOnType"] = "Q";
            typeTable.Rows.Add(drw1);
            typeTable.Rows.Add(drw2);
            typeTable.Rows.Add(drw3);
            typeTable.Rows.Add(drw4);
            return typeTable;
        }


        #endregion
        #region Validation Properties
        public Boolean NoOfCopiesEnabled
        {
            get
            {
                // Mirrors PrintChecked, so copy entry is enabled only when printing is the
                // destination.
                return _destination.ToUpper() == "P";
            }
        }

        public Boolean PrintChecked
        {
            get
            {
                return _destination.ToUpper() == "P";
            }
            set
            {
                // A false value leaves _destination unchanged; only checking the other option
                // switches it. For example, with "V", setting PrintChecked false keeps "V", and
                // setting it true gives "P". Neither setter marks the model dirty or raises a
                // change notification.
                _destination = value ? "P" : _destination;
            }
        }

        public Boolean ViewChecked
        {
            get
            {
                return _destination.ToUpper() == "V";
            }
            set
            {
                _destination = value ? "V" : _destination;
            }
        }
        #endregion

        #region Private Methods
        protected override void BindToDomainModels()
        {
            // The handler is attached before the data source is set, so the row made current by
            // that assignment reaches _basedOnType.
            _basedOn.CurrentChanged += new EventHandler(_basedOn_CurrentChanged);
            _basedOn.DataSource = BuildTypeDatatable();
        }

        protected override void UnbindFromDomainModels()
        {
        }

        private void _basedOn_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list has no current position, such as an empty source.
            if (_basedOn.Current == null)
                return;
            DataRow rdr = ((DataRowView)_basedOn.Current).Row;
            // Writes the field directly, so picking a row raises the notification but does not
            // call MarkDirty the way the BasedOnType setter does.
            _basedOnType = DBValueToCLRConverter.ToString(rdr["BasedOnType"], "");
            OnPropertyChanged("BasedOnType");
        }
        #endregion

        #region Private Variables
        IBackOfficeReportModel _backOfficeReport;
        private CrystalReportManager _crystalPrinter;
        private DateTime _fromDate;
        private DateTime _toDate;
        private BindingSource _basedOn;
        private string _basedOnType;
        private string _reportRPTPath;
        /// <summary>
        /// Holds "V" or "P". The properties compare it after ToUpper, but FireReport compares it as
        /// stored.
        /// </summary>
        private string _destination;
        /// <summary>
        /// Stays 0 until set, and is read only when printing.
        /// </summary>
        private int _noOfCopies;
        #endregion
    }
}
