using VeldeBex.Reporting;

namespace IXLEDEX.Report.UI.WinForm
{
    /// <summary>
    /// The report calls of TerminalPrintManager: they go to the Crystal Reports infrastructure's
    /// ReportManager, whose Print takes the PDF arguments as well (no PDF here).
    /// </summary>
    internal static class ReportManager
    {
        public static void Print(string reportName, IReportParameter reportParam, int noOfCopies,
                                 string printerName, string paperSize, string paperOrientation)
        {
            VeldeBex.CrystalReports.Infrastructure.ReportManager.Print(reportName, reportParam, noOfCopies,
                printerName, paperSize, paperOrientation, false, "");
        }

        public static void Preview(string reportName, IReportParameter reportParam, bool showAsModal)
        {
            VeldeBex.CrystalReports.Infrastructure.ReportManager.Preview(reportName, reportParam, showAsModal);
        }

        public static void ExportToPDF(string reportName, IReportParameter reportParam, string pdfFile, bool deleteTargetIfExists)
        {
            VeldeBex.CrystalReports.Infrastructure.ReportManager.ExportToPDF(reportName, reportParam, pdfFile, deleteTargetIfExists);
        }
    }
}
