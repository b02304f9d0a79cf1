using System;
using System.Data;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.CrystalReports;
using IXLEDEX.Report.UI.Presentation.Validators;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.Presentation
{
    /// <summary>
    /// Options of the barcode history report: one barcode at one stock point, viewed or printed.
    /// </summary>
    [BarcodeHistoryValidatorAttribute]
    public class BarcodeHistoryPresentation : PresentationModelBase
    {
        private IBackOfficeReportModel _backofficeReport;
        private CrystalReportManager _crystalPrinter;
        private string _reportRPTPath;
        /// <summary>"V" for view, "P" for printer.</summary>
        private string _destination;
        private string _barcode;
        private int _stockPointId;
        private string _stockpointName;
        private int _noOfCopies;

        public BarcodeHistoryPresentation(IBackOfficeReportModel backofficeReport)
        {
            _backofficeReport = backofficeReport;
            this.DisplayName = "Barcode History Report Options";
            _crystalPrinter = new CrystalReportManager();
            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "BarcodeHistory.rpt");
            _destination = "V";
        }

        public IBackOfficeReportModel BackOfficeReport
        {
            get { return _backofficeReport; }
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

        public bool NoOfCopiesEnabled
        {
            get { return _destination == "P"; }
        }

        public bool PrintChecked
        {
            get { return _destination == "P"; }
            set
            {
                _destination = value ? "P" : _destination;
                this.OnPropertyChanged("NoOfCopiesEnabled");
            }
        }

        public bool ViewChecked
        {
            get { return _destination == "V"; }
            set
            {
                _destination = value ? "V" : _destination;
                this.OnPropertyChanged("NoOfCopiesEnabled");
            }
        }

        /// <summary>
        /// Validates the options (a BLLException warning on failure), then views or prints the report.
        /// </summary>
        public void FireReport()
        {
            ValidationResults results = Validation.Validate(this);
            if (!results.IsValid)
                throw new BLLException(Utilities.FormatValidationResults(results, false), InformationType.Warning);

            BarcodeHistoryReportData data = _backofficeReport.GetBarcodeHistoryReportData(_barcode, _stockPointId);
            if (_destination == "V")
                _crystalPrinter.ViewReport(reportName: "Barcode History", rptFile: _reportRPTPath, data: data, showDialog: false);
            else
                _crystalPrinter.PrintReport(reportName: "Barcode History", rptFile: _reportRPTPath, data: data, noOfCopies: _noOfCopies);
        }

        /// <summary>
        /// Picks the stock point from its lookup; a cancelled lookup keeps the previous one.
        /// </summary>
        public void LookupStockPoint()
        {
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;

            DataRow row = manager.GetSelection()[0];
            _stockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
            StockPointName = DBValueToCLRConverter.ToString(row["StockPointName"], "N.A");
        }

        /// <summary>
        /// Picks the barcode from the item lookup; a cancelled lookup keeps the previous one.
        /// </summary>
        public void LookupBarCode()
        {
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.ItemLookup, LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;

            Barcode = DBValueToCLRConverter.ToString(manager.GetSelection()[0]["Barcode"], "");
        }

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
    }
}
