/*
 * Keeps a from and to date for report option presentations, such as the drawer summary options,
 * whose session lookup depends on the range. Each setter marks the model dirty before raising a
 * change notice, so bound date pickers refresh.
 */
using System;
using NPOS.Types.Report.BackOffice;
using ReportOptionsPresentation = IXLEDEX.Report.UI.Presentation.ReportOptionsPresentation;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Base of the report option presentations with a date range, both dates starting at the
    /// current business date.
    /// </summary>
    public abstract class DateRangeReportPresentation : ReportOptionsPresentation
    {
        private DateTime _fromDate;
        private DateTime _toDate;

        protected DateRangeReportPresentation(IBackOfficeReportModel backofficeReport, string displayName, string rptFileName)
            : base(backofficeReport, displayName, rptFileName)
        {
            // Both ends start on the same day, so the default range covers that one day.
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
                // The notice string must equal the property name, or bindings on FromDate miss the
                // change.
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
    }
}
