/*
 * Holds the options for the sale stock report and produces that report through Crystal Reports.
 * The constructor sets every date to AppContext.CurrentDate and the destination to view. The form
 * then edits the properties, and each setter marks the model dirty and raises a change notice.
 * LookupStockPoint fills the stock point from a single-selection lookup. FireReport validates the
 * whole object, fetches SaleStockReportData from the back office model using the current fields,
 * and then either shows the report or sends it to the printer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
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
    /// Validation.Validate in FireReport reads this attribute to find the rules it checks against
    /// this object.
    /// </summary>
    [SaleStockValidator]
    public class SaleStockPresentation : PresentationModelBase
    {
        #region Variable Declaration
        private IBackOfficeReportModel _backofficeReport;
        DateTime _fromDate;
        DateTime _toDate;
        /// <summary>
        /// Date the stock is taken as of; exposed as StockOn and passed to the report model after
        /// the date range.
        /// </summary>
        DateTime _stockAsOn;
        CrystalReportManager _crystalPrinter;
        string _reportRPTPath;
        /// <summary>              
        /// "V" for View, "P" for Priniter      
        /// </summary>
        string _destination;
        private string _stockpointName;

        /// <summary>
        /// Stays 0 until set, and is used only on the print path.
        /// </summary>
        private int _noOfCopies;
        bool _viewItem;
        /// <summary>
        /// Is 0 until a stock point is chosen; LookupStockPoint also falls back to 0 when the
        /// selected row gives no usable id.
        /// </summary>
        private int _stockPointId;
        #endregion
         #region Instance Constructor/s

        /// <summary>
        /// BindToDomainModels runs last and is empty here, so construction only sets the defaults.
        /// </summary>
        public SaleStockPresentation(IBackOfficeReportModel backofficeReport)
        {
            this._backofficeReport = backofficeReport;

            this.DisplayName = "Sale Stock Report Options";

            _crystalPrinter = new CrystalReportManager();

            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "SaleStock.rpt");

            this._destination = "V";
            _fromDate = AppContext.CurrentDate;
            _toDate = AppContext.CurrentDate;
            _stockAsOn = AppContext.CurrentDate;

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

        public DateTime StockOn
        {
            get { return _stockAsOn; }
            set
            {
                _stockAsOn = value;
                this.MarkDirty();
                this.OnPropertyChanged("StockOn");
            }
        }

        public bool ViewItem
        {
            get { return _viewItem; }
            set
            {
                _viewItem = value;
                this.MarkDirty();
                this.OnPropertyChanged("ViewItem");
            }
        }

        /// <summary>
        /// Raises its change notice under the name "StockPointId", not under the property name.
        /// </summary>
        public int StockPoint
        {
            get { return _stockPointId; }
            set
            {
                _stockPointId = value;
                this.MarkDirty();
                this.OnPropertyChanged("StockPointId");
            }
        }
        public string StockPointName
        {
            get { return _stockpointName; }
            set
            {
                _stockpointName = value;
                this.MarkDirty();
                this.OnPropertyChanged("StockPointName");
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
        /// When any rule fails, throws a BLLException marked as a warning that holds the formatted
        /// validation messages, so nothing is fetched or printed; otherwise fetches the data with
        /// the current fields and routes it by _destination.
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


            // Only an exact "V" views; any other value, which in this class can only be "P", takes
            // the print branch.
            if (_destination == "V")
            {
                SaleStockReportData data = this._backofficeReport.GetSaleStockReportData(_fromDate, _toDate, _stockAsOn, _stockPointId, _viewItem);               
                // Viewing passes showDialog as false; the `as` cast hands null to the report
                // manager if the returned data is not a DataSet.
                _crystalPrinter.ViewReport(
                    reportName: "Sale Stock",
                    rptFile: _reportRPTPath,
                    data: data as DataSet,
                    showDialog: false
                );
           
            }
            else //P for printing
            {
                SaleStockReportData data = this._backofficeReport.GetSaleStockReportData(_fromDate, _toDate, _stockAsOn, _stockPointId, _viewItem);             
                // The print branch is the only place the copy count is sent to the report manager.
                this._crystalPrinter.PrintReport(
               reportName: "Sale Stock",
               rptFile: this._reportRPTPath,
               data: data as DataSet,
               noOfCopies: _noOfCopies
               );
            }
        }

        /// <summary>
        /// Shows the stock point lookup in single-selection mode and keeps the first selected row;
        /// if nothing was selected, the previous stock point stays.
        /// </summary>
        public void LookupStockPoint()
        {
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.Single);

            if (manager.GetSelection().Length == 0)
                return;

            DataRow drSelection = manager.GetSelection()[0];

            // Writes the fields rather than the properties, so MarkDirty is not called and only
            // StockPointName is announced; a row with no usable values gives id 0 and name "N.A".
            _stockPointId = DBValueToCLRConverter.ToInt(drSelection["StockPointId"], 0);
            _stockpointName = DBValueToCLRConverter.ToString(drSelection["StockPointName"], "N.A");
            OnPropertyChanged("StockPointName");
        }


        #endregion
        #region Instance Properties

        public bool NoOfCopiesEnabled
        {
            // True only while printing, so the copies field can be edited only in that mode.
            get { return this._destination.ToUpper() == "P"; }
        }

        public bool PrintChecked
        {
            get { return this._destination.ToUpper() == "P"; }
            // Setting true selects print; setting false leaves the destination unchanged, so the
            // pair acts like radio buttons where only the checked one takes effect.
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
        /// Empty here, so there is nothing to attach or detach in this model.
        /// </summary>
        protected override void BindToDomainModels()
        {

        }

        protected override void UnbindFromDomainModels()
        {

        }
        #endregion
    }
}
