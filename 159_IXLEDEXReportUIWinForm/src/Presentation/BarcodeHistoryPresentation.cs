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
using IXLEDEX.Report.UI.WinForm.Presentation.Validators;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Options of the barcode history report: barcode, stock point and destination.
    /// </summary>
    [BarcodeHistoryValidator]
    public class BarcodeHistoryPresentation : PresentationModelBase
    {
        private IBackOfficeReportModel _backofficeReport;
        private CrystalReportManager _crystalPrinter;
        private string _reportRPTPath;
        private string _destination;
        private string _barcode;
        private int _stockPointId;
        private string _stockPointName;
        private int _noOfCopies;

        public BarcodeHistoryPresentation(IBackOfficeReportModel backofficeReport)
        {
            _backofficeReport = backofficeReport;
            DisplayName = "Barcode History Report Options";
            _crystalPrinter = new CrystalReportManager();
            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "BarcodeHistory.rpt");
            _destination = "V";
        }

        public string Barcode
        {
            get { return _barcode; }
            set
            {
                _barcode = value;
                MarkDirty();
                OnPropertyChanged("Barcode");
            }
        }

        public string StockPointName
        {
            get { return _stockPointName; }
            set
            {
                _stockPointName = value;
                MarkDirty();
                OnPropertyChanged("StockPointName");
            }
        }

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

        public bool NoOfCopiesEnabled
        {
            get { return _destination == "P"; }
        }

        public bool PrintChecked
        {
            get { return _destination == "P"; }
            set { _destination = value ? "P" : _destination; }
        }

        public bool ViewChecked
        {
            get { return _destination == "V"; }
            set { _destination = value ? "V" : _destination; }
        }

        /// <summary>
        /// Validates the options, then views or prints the history of the barcode at the stock point.
        /// </summary>
        public void FireReport()
        {
            ValidationResults results = Validation.Validate(this);
            if (!results.IsValid)
                throw new BLLException(Utilities.FormatValidationResults(results, false), InformationType.Warning);

            BarcodeHistoryReportData data = _backofficeReport.GetBarcodeHistoryReportData(_barcode, _stockPointId);
            if (_destination == "V")
                _crystalPrinter.ViewReport("Barcode History", _reportRPTPath, data, false);
            else
                _crystalPrinter.PrintReport("Barcode History", _reportRPTPath, data, _noOfCopies);
        }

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
