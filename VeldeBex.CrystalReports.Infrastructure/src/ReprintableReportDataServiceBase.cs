/*
 * Base for data services that track earlier prints: ReportManager reads GetPrintedCopiesCount so
 * new copy numbers continue after them.
 */
using VeldeBex.Reporting;

namespace VeldeBex.CrystalReports.Infrastructure
{
    public abstract class ReprintableReportDataServiceBase : ReportDataServiceBase, IReprintTracking
    {
        public int GetPrintedCopiesCount()
        {
            return Get_PrintedCopiesCount();
        }

        protected abstract int Get_PrintedCopiesCount();
    }
}
