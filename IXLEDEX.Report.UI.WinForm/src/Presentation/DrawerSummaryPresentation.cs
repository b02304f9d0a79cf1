using System.Data;
using VeldeBex;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.Report.UI.WinForm.Presentation.Validators;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Options of the drawer summary report: the date range that the session lookup lists, the
    /// session and the destination.
    /// </summary>
    [DrawerSummaryValidator]
    public class DrawerSummaryPresentation : DateRangeReportPresentation
    {
        private int _sessionId;

        public DrawerSummaryPresentation(IBackOfficeReportModel backofficeReport)
            : base(backofficeReport, "Drawer Summary Report Options", "DrawerSummary.rpt")
        {
        }

        public int SessionId
        {
            get { return _sessionId; }
            set
            {
                _sessionId = value;
                MarkDirty();
                OnPropertyChanged("SessionId");
            }
        }

        public bool SessionEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Validates the options, then views or prints the summary of the chosen session.
        /// </summary>
        public void FireReport()
        {
            ValidateOptions();
            ShowReport("Drawer Summary", BackOfficeReportModel.GetDrawerSummaryReportData(_sessionId));
        }

        /// <summary>
        /// Lets the user pick one of the sessions opened between FromDate and ToDate; the choice
        /// sets SessionId.
        /// </summary>
        public void LookupSession()
        {
            DataRow row = LookupRow(new SessionLookupReader(FromDate, ToDate));
            if (row == null)
                return;

            SessionId = DBValueToCLRConverter.ToInt(row["SessionId"], 0);
        }
    }
}
