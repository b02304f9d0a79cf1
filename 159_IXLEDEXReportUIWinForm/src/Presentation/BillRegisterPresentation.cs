using System;
using System.Data;
using System.IO;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.CrystalReports;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Options of the bill register report: date range, terminal, cashier, item detail and destination.
    /// </summary>
    public class BillRegisterPresentation : PresentationModelBase
    {
        /// <summary>
        /// Name under which the terminal lookup reader is registered.
        /// </summary>
        public const string TerminalLookup = "TerminalLookup";

        /// <summary>
        /// Name under which the application user lookup reader is registered.
        /// </summary>
        public const string AppUserLookup = "AppUserLookup";

        private IBackOfficeReportModel _backofficeReport;
        private CrystalReportManager _crystalPrinter;
        private string _reportRPTPath;
        private string _destination;
        private DateTime _fromDate;
        private DateTime _toDate;
        private int _terminalId;
        private string _terminalName;
        private int _cashierId;
        private string _cashierName;
        private bool _viewItem;
        private int _noOfCopies;

        public BillRegisterPresentation(IBackOfficeReportModel backofficeReport)
        {
            _backofficeReport = backofficeReport;
            DisplayName = "Bill Register Report Options";
            _crystalPrinter = new CrystalReportManager();
            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "BillRegister.rpt");
            _destination = "V";
            _fromDate = AppContext.CurrentDate;
            _toDate = AppContext.CurrentDate;
        }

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

        public string TerminalName
        {
            get { return _terminalName; }
            set
            {
                _terminalName = value;
                MarkDirty();
                OnPropertyChanged("TerminalName");
            }
        }

        public string CashierName
        {
            get { return _cashierName; }
            set
            {
                _cashierName = value;
                MarkDirty();
                OnPropertyChanged("CashierName");
            }
        }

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
        /// Checks the dates and the copy count, then views or prints the bills of the range
        /// (terminal and cashier 0 mean all).
        /// </summary>
        public void FireReport()
        {
            if (_fromDate > _toDate)
                throw new BLLException(AppContext.ResourceManager.GetString("GenericReport_InvalidFromDate"), InformationType.Warning);
            if (_destination == "P" && _noOfCopies < 1)
                throw new BLLException(AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), InformationType.Warning);

            BillRegisterReportData data = _backofficeReport.GetBillRegisterData(_fromDate, _toDate, _terminalId, _cashierId, _viewItem);
            if (_destination == "V")
                _crystalPrinter.ViewReport("Bill Register", _reportRPTPath, data, false);
            else
                _crystalPrinter.PrintReport("Bill Register", _reportRPTPath, data, _noOfCopies);
        }

        public void LookupTerminalId()
        {
            LookupManager manager = new LookupManager();
            manager.Show(TerminalLookup, LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;

            DataRow row = manager.GetSelection()[0];
            _terminalId = DBValueToCLRConverter.ToInt(row["TerminalId"], 0);
            TerminalName = DBValueToCLRConverter.ToString(row["TerminalName"], "N.A");
        }

        public void LookupCashierId()
        {
            LookupManager manager = new LookupManager();
            manager.Show(AppUserLookup, LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;

            DataRow row = manager.GetSelection()[0];
            _cashierId = DBValueToCLRConverter.ToInt(row["UserId"], 0);
            CashierName = DBValueToCLRConverter.ToString(row["UserName"], "N.A");
        }

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
    }
}
