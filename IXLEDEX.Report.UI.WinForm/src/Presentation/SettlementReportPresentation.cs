using System;
using NPOS.Types.Report.BackOffice;
using ReportOptionsPresentation = IXLEDEX.Report.UI.Presentation.ReportOptionsPresentation;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Options of the settlement summary: the day (the current business date to begin with) and
    /// the destination; the report is the day's cash book and collections (SettlementMain.rpt, as
    /// the settlement screen shows it after settling).
    /// </summary>
    public class SettlementReportPresentation : ReportOptionsPresentation
    {
        private DateTime _settlementFor;

        public SettlementReportPresentation(IBackOfficeReportModel backofficeReport)
            : base(backofficeReport, "Settlement Summary", "SettlementMain.rpt")
        {
            _settlementFor = AppContext.CurrentDate;
        }

        public DateTime SettlementFor
        {
            get { return _settlementFor; }
            set
            {
                _settlementFor = value;
                MarkDirty();
                OnPropertyChanged("SettlementFor");
            }
        }

        public void FireReport()
        {
            ShowReport("Settlement Summary", BackOfficeReportModel.GetSettlementSummaryReportdata(_settlementFor));
        }
    }
}
