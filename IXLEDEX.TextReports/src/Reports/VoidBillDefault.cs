/*
 * Writes a fixed void-bill slip that uses no report data: a 40-space line, the centred title, a
 * 40-dash rule, a one-space line and an escape sequence. It then flushes and closes the writer.
 */
using System;
using System.IO;
using NPOS.Types.Reporting.POS;

namespace IXLEDEX.TextReports.Reports
{
    public class VoidBillDefault : TextReportRendererBase
    {
        public VoidBillDefault(string reportHeaderBasis)
        {
            this.ReportHeaderBasis = reportHeaderBasis;
        }

        protected override void WriteReport()
        {
            WriteField("".PadRight(40, ' '), true);
            WritePaddedField("Void Bill", 40, TextAlignments.Center, true);
            WriteField("".PadRight(40, '-'), true);
            WriteField(" ", true);
            WriteField("\x1Bm", true);

            StreamWriter.Flush();
            StreamWriter.Close();
        }

    }

}
