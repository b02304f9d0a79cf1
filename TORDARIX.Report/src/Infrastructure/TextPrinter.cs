using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace TORDARIX.Report.Infrastructure
{
    /// <summary>
    /// Prints text report files (thermal and dot matrix layouts) line by line.
    /// </summary>
    public static class TextPrinter
    {
        /// <summary>
        /// Prints the text file on the named printer in a fixed-width font.
        /// </summary>
        public static void SendFileToPrinter(string printerName, string fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            int next = 0;
            using (Font font = new Font(FontFamily.GenericMonospace, 9f))
            using (PrintDocument document = new PrintDocument())
            {
                document.PrinterSettings.PrinterName = printerName;
                document.DocumentName = Path.GetFileName(fileName);
                document.PrintPage += delegate(object sender, PrintPageEventArgs e)
                {
                    float lineHeight = font.GetHeight(e.Graphics);
                    float y = e.MarginBounds.Top;
                    while (next < lines.Length && y + lineHeight <= e.MarginBounds.Bottom)
                    {
                        // A form feed in the file starts a new page.
                        if (lines[next].StartsWith("\f") && y > e.MarginBounds.Top)
                        {
                            lines[next] = lines[next].Substring(1);
                            break;
                        }
                        e.Graphics.DrawString(lines[next].TrimStart('\f'), font, Brushes.Black, e.MarginBounds.Left, y);
                        y += lineHeight;
                        next++;
                    }
                    e.HasMorePages = next < lines.Length;
                };
                document.Print();
            }
        }
    }
}
