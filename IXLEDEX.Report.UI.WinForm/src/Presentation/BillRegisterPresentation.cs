using System.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.Report.BackOffice;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Options of the bill register report: date range, terminal, cashier, item detail and destination.
    /// </summary>
    public class BillRegisterPresentation : DateRangeReportPresentation
    {
        /// <summary>
        /// Name under which the terminal lookup reader is registered.
        /// </summary>
        public const string TerminalLookup = "TerminalLookup";

        /// <summary>
        /// Name under which the application user lookup reader is registered.
        /// </summary>
        public const string AppUserLookup = "AppUserLookup";

        private int _terminalId;
        private string _terminalName;
        private int _cashierId;
        private string _cashierName;
        private bool _viewItem;

        public BillRegisterPresentation(IBackOfficeReportModel backofficeReport)
            : base(backofficeReport, "Bill Register Report Options", "BillRegister.rpt")
        {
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

        /// <summary>
        /// Checks the dates and the copy count, then views or prints the bills of the range
        /// (terminal and cashier 0 mean all).
        /// </summary>
        public void FireReport()
        {
            if (FromDate > ToDate)
                throw new BLLException(AppContext.ResourceManager.GetString("GenericReport_InvalidFromDate"), InformationType.Warning);
            if (PrintChecked && NoOfCopies < 1)
                throw new BLLException(AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), InformationType.Warning);

            ShowReport("Bill Register", BackOfficeReportModel.GetBillRegisterData(FromDate, ToDate, _terminalId, _cashierId, _viewItem));
        }

        public void LookupTerminalId()
        {
            DataRow row = LookupRow(TerminalLookup);
            if (row == null)
                return;

            _terminalId = DBValueToCLRConverter.ToInt(row["TerminalId"], 0);
            TerminalName = DBValueToCLRConverter.ToString(row["TerminalName"], "N.A");
        }

        public void LookupCashierId()
        {
            DataRow row = LookupRow(AppUserLookup);
            if (row == null)
                return;

            _cashierId = DBValueToCLRConverter.ToInt(row["UserId"], 0);
            CashierName = DBValueToCLRConverter.ToString(row["UserName"], "N.A");
        }
    }
}
