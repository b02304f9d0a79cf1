/*
 * Holds the options for the sale-stock report and turns them into a view or a print of
 * SaleStock.rpt. The options are a date range, a stock-as-on date, a stock point, an item-view
 * flag, a copy count and a destination. A form binds to the public properties, and each setter
 * stores the value, marks the model dirty and raises a change notification. FireReport first
 * validates the whole object and throws a warning BLLException listing every failure. Only then
 * does it fetch data from the injected report model and pass it to the Crystal Reports manager.
 * LookupStockPoint fills the stock point id and name from a single-selection lookup.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using IXLEDEX.CrystalReports;
using IXLEDEX.Report.UI.WinForm.Presentation.Validators;
using NPOS.Types;
using NPOS.Types.Report.BackOffice;
using System;
using System.Data;
using System.ComponentModel;
using System.IO;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Validation.Validate in FireReport uses the validator that this attribute creates for the
    /// class.
    /// </summary>
    [SaleStockValidatorAttribute]
    public class SaleStockPresentation : PresentationModelBase
    {
        #region Fields
        /// <summary>
        /// The constructor stores this as given with no null check, and FireReport calls it for
        /// every run.
        /// </summary>
        private NPOS.Types.Report.BackOffice.IBackOfficeReportModel _backofficeReport;
        /// <summary>
        /// All three dates start at AppContext.CurrentDate, so by default the report covers a
        /// single day.
        /// </summary>
        private DateTime _fromDate, _toDate, _stockAsOn;

        
        private CrystalReportManager _crystalPrinter;
        private string _reportRPTPath;
        /// <summary>
        /// Selects view ("V") or print ("P"); the shown code only ever assigns these two values.
        /// </summary>
        private string _destination;
        #endregion
        #region Constructor
        public SaleStockPresentation(IBackOfficeReportModel backofficeReport)
        {
            this._backofficeReport = backofficeReport;
            DisplayName = "Sale Stock Report Options";
            _crystalPrinter = new CrystalReportManager();
            _reportRPTPath = (Path.Combine(AppContext.SystemReportPath, "SaleStock.rpt"));
            // Starting with "V" means ViewChecked is true and the copies box is disabled when the
            // form first binds.
            _destination = "V";
            _fromDate = AppContext.CurrentDate;
            _toDate = AppContext.CurrentDate;
            _stockAsOn = AppContext.CurrentDate;
            
            BindToDomainModels();
        }

        /// <summary>
        /// Unbinding runs before base disposal, while the model is still usable.
        /// </summary>
        protected override void OnDispose() { UnbindFromDomainModels(); base.OnDispose(); }
        #endregion

        #region Properties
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

        public DateTime StockOn
        {
            get { return _stockAsOn; }
            set
            {
                _stockAsOn = value;
                MarkDirty();
                OnPropertyChanged("StockOn");
            }
        }

        private bool _viewItem;
        public bool ViewItem
        {
            get { return _viewItem; }
            set
            {
                _viewItem = value;
                MarkDirty();
                OnPropertyChanged("ViewItem");
            }
        }

        private int _stockPointId;

        /// <summary>
        /// LookupStockPoint writes _stockPointId directly, so a stock point picked there does not
        /// pass through this setter or MarkDirty.
        /// </summary>
        public int StockPoint
        {
            get { return _stockPointId; }
            set
            {
                _stockPointId = value;
                MarkDirty();
                OnPropertyChanged("StockPointId");
            }
        }

        private string _stockpointName;
        
        public string StockPointName
        {
            get { return _stockpointName; }
            set
            {
                _stockpointName = value;
                MarkDirty();
                OnPropertyChanged("StockPointName");
            }
        }

        /// <summary>
        /// The count defaults to 0 and is passed to PrintReport only when the destination is print.
        /// </summary>
        private int _noOfCopies;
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

        public override bool IsDirty
        {
            get { return base.IsDirty; }
            protected set { base.IsDirty = value; }
            
        }
        #endregion

        #region Function
        public void FireReport()
        {
            // Validation covers the whole object, so one exception carries every failed rule,
            // formatted by Utilities.FormatValidationResults.
            var validationResults = Validation.Validate(this);
            if (!validationResults.IsValid)
            {
                BLLException exception = new BLLException(Utilities.FormatValidationResults(validationResults, false), InformationType.Warning);
                throw exception;
            }

            // This is an exact, case-sensitive match, so any value other than "V" falls through to
            // printing. Both branches fetch the same data with the same arguments.
            if (_destination == "V")
            {
                var reportData = _backofficeReport.GetSaleStockReportData(_fromDate, _toDate, _stockAsOn, _stockPointId, _viewItem);
                _crystalPrinter.ViewReport("Sale Stock", _reportRPTPath, reportData, false);
            }
            else
            {
                var reportData = _backofficeReport.GetSaleStockReportData(_fromDate, _toDate, _stockAsOn, _stockPointId, _viewItem);
                _crystalPrinter.PrintReport("Sale Stock", _reportRPTPath, reportData, _noOfCopies);
            }
        }

        public void LookupStockPoint()
        {
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.Single);
            // If the lookup is cancelled or nothing is picked, the current stock point is kept
            // unchanged.
            if (lookupManager.GetSelection().Length == 0) return;

            DataRow row = lookupManager.GetSelection()[0];
            // If a column value can't be converted, the id falls back to 0 and the name falls back
            // to "N.A".
            _stockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
            _stockpointName = DBValueToCLRConverter.ToString(row["StockPointName"], "N.A");
            // Only the name is announced, which is enough for bound controls to show the new stock
            // point.
            OnPropertyChanged("StockPointName");
        }

        public bool NoOfCopiesEnabled
        {
            // ToUpper makes the check ignore case, unlike the exact "V" test in FireReport.
            get { return (_destination.ToUpper() == "P"); }
        }

        /// <summary>
        /// Setting either flag to false leaves _destination unchanged; only the radio button that
        /// becomes true switches it. For example, in view mode PrintChecked = true sets "P", after
        /// which PrintChecked and NoOfCopiesEnabled read true and ViewChecked reads false. All
        /// three notifications fire so that both radio buttons and the copies box refresh.
        /// </summary>
        public bool PrintChecked { get { return (_destination.ToUpper() == "P"); } set { _destination = (value) ? "P" : _destination; OnPropertyChanged("PrintChecked"); OnPropertyChanged("ViewChecked"); OnPropertyChanged("NoOfCopiesEnabled"); } }
        public bool ViewChecked { get { return (_destination.ToUpper() == "V"); } set { _destination = (value) ? "V" : _destination; OnPropertyChanged("PrintChecked"); OnPropertyChanged("ViewChecked"); OnPropertyChanged("NoOfCopiesEnabled"); } }

        #region data binding methods
        protected override void BindToDomainModels() { }
        protected override void UnbindFromDomainModels() { }
        #endregion
        #endregion
    }
}
