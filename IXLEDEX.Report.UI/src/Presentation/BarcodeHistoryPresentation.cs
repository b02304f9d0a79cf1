using System.Data;
using VeldeBex;
using NPOS.Types;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.Report.UI.Presentation.Validators;

namespace IXLEDEX.Report.UI.Presentation
{
    /// <summary>
    /// Options of the barcode history report: one barcode at one stock point, viewed or printed.
    /// </summary>
    [BarcodeHistoryValidatorAttribute]
    public class BarcodeHistoryPresentation : ReportOptionsPresentation
    {
        private string _barcode;
        private int _stockPointId;
        private string _stockpointName;

        public BarcodeHistoryPresentation(IBackOfficeReportModel backofficeReport)
            : base(backofficeReport, "Barcode History Report Options", "BarcodeHistory.rpt")
        {
        }

        public IBackOfficeReportModel BackOfficeReport
        {
            get { return BackOfficeReportModel; }
        }

        public string Barcode
        {
            get { return _barcode; }
            set
            {
                _barcode = value;
                this.MarkDirty();
                this.OnPropertyChanged("Barcode");
            }
        }

        public int StockPoint
        {
            get { return _stockPointId; }
            set
            {
                _stockPointId = value;
                this.MarkDirty();
                this.OnPropertyChanged("StockPoint");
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

        /// <summary>
        /// Validates the options (a BLLException warning on failure), then views or prints the report.
        /// </summary>
        public void FireReport()
        {
            ValidateOptions();
            ShowReport("Barcode History", BackOfficeReportModel.GetBarcodeHistoryReportData(_barcode, _stockPointId));
        }

        /// <summary>
        /// Picks the stock point from its lookup; a cancelled lookup keeps the previous one.
        /// </summary>
        public void LookupStockPoint()
        {
            DataRow row = LookupRow(ApplicationLookups.StockPointLookup);
            if (row == null)
                return;

            _stockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
            StockPointName = DBValueToCLRConverter.ToString(row["StockPointName"], "N.A");
        }

        /// <summary>
        /// Picks the barcode from the item lookup; a cancelled lookup keeps the previous one.
        /// </summary>
        public void LookupBarCode()
        {
            DataRow row = LookupRow(ApplicationLookups.ItemLookup);
            if (row == null)
                return;

            Barcode = DBValueToCLRConverter.ToString(row["Barcode"], "");
        }

        /// <summary>
        /// The copies box follows the View/Print choice at once.
        /// </summary>
        protected override void OnDestinationChanged()
        {
            this.OnPropertyChanged("NoOfCopiesEnabled");
        }
    }
}
