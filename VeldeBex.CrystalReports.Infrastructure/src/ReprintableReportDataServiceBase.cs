using VeldeBex.Reporting;

namespace VeldeBex.CrystalReports.Infrastructure
{
    /// <summary>
    /// ReportManager reads this count after loading the layout and numbers new copies after it.
    /// </summary>
    public abstract class ReprintableReportDataServiceBase : ReportDataServiceBase, IReprintTracking
    {
        public int GetPrintedCopiesCount()
        {
            int retVal = Get_PrintedCopiesCount();
            return retVal;
        }

        protected abstract int Get_PrintedCopiesCount();
    }
}
