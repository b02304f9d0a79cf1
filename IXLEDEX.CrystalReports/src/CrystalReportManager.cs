/*
 * Loads a Crystal Reports file, binds a DataSet to it, and then prints it, exports it to PDF, or
 * passes it to the viewer form. Printing and exporting each create their own ReportDocument and
 * close and dispose it in a finally block. Viewing instead receives the loaded document from the
 * viewer through an out parameter and keeps it in a static field. A parameterless callback given
 * to the viewer later prints that stored document through a print dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using VeldeBex;
using VeldeBex.Core;
using PaperSize = System.Drawing.Printing.PaperSize;
namespace IXLEDEX.CrystalReports
{
    /// <summary>
    /// Caches printer settings by printer name and paper sizes by paper name for the lifetime of
    /// this instance, so a printer is validated only the first time it is named or asked for a
    /// paper size not yet cached.
    /// </summary>
    public class CrystalReportManager
    {
        /// <summary>
        /// Static, so it is shared by every manager instance. Each ViewReport call overwrites it,
        /// and CustomPrintMethod always prints whichever report was viewed most recently.
        /// </summary>
        public static ReportDocument _customReportDoc;
        public CrystalReportManager()
        {
            _paperSizes = new Dictionary<string, PaperSize>();
            _printers = new Dictionary<string, PrinterSettings>();
        }
        public void PrintReport(string reportName, string rptFile, DataSet data, int noOfCopies)
        {
            // Empty printer and paper names skip the whole printer block below, so the report
            // prints with the settings stored in the report file. "P" stands for portrait.
            PrintReport(reportName, rptFile, data, noOfCopies, "", "", "P");
        }
        public void PrintReport(string reportName, string rptFile, DataSet data, int noOfCopies, string printerName, 
            string paperSize, string paperOrientation)
        {
            if (string.IsNullOrEmpty(reportName)) throw new BLLException(string.Format("No name has been specified for the report. Please specify a name."));
            if (!File.Exists(rptFile)) throw new BLLException(string.Format("Crystal Report file '{0}' was not found at the specified location.", rptFile));
            // A DataSet with no tables is rejected before any report is loaded.
            if (data.Tables.Count == 0) throw new BLLException(string.Format("The specified dataset does not contain any datatables."));
            if (noOfCopies <= 0) throw new BLLException(string.Format("Number of copies cannot be zero or negative."));
            ReportDocument reportDocument = new ReportDocument();
            try
            {
            reportDocument.Load(rptFile);
            reportDocument.SetDataSource(data);
            // After the whole DataSet is bound, a table named "GlobalSettings" is also bound by
            // name to the report table of the same name.
            if (data.Tables.Contains("GlobalSettings"))
                reportDocument.Database.Tables["GlobalSettings"].SetDataSource(data.Tables["GlobalSettings"]);
            if (!string.IsNullOrEmpty(printerName))
            {
                // Only a printer name or paper size not yet cached is checked and has its paper looked
                // up; later calls with the same name and paper reuse the stored settings.
                if (!_printers.ContainsKey(printerName) || (!string.IsNullOrEmpty(paperSize) && !_paperSizes.ContainsKey(paperSize)))
                {
                    bool foundPrinter = false;
                    bool foundPaper = false;
                    // Printer names are matched exactly against the installed names, including
                    // case.
                    foreach (string printername in PrinterSettings.InstalledPrinters)
                    {
                        if (printername == printerName)
                        {
                            foundPrinter = true;
                            break;
                        }
                    }
                    // Nothing has been cached yet when this throws, so the same unknown name is
                    // checked again on the next call.
                    if (!foundPrinter) throw new BLLException(string.Format("Specified printer {0} is not installed, could not print.", printerName));
                    PrinterSettings printerSettings = new PrinterSettings();
                    printerSettings.PrinterName = printerName;
                    PaperSize paperSettings = null;
                    if (!string.IsNullOrEmpty(paperSize))
                    {
                        foreach (PaperSize paper in printerSettings.PaperSizes)
                        {
                            if (paper.PaperName == paperSize)
                            {
                                paperSettings = paper;
                                foundPaper = true;
                                // Paper sizes are keyed by paper name only. A name cached while
                                // printing to one printer is reused for any other printer without
                                // being checked again.
                                _paperSizes[paperSize] = paperSettings;
                                break;
                            }
                        }
                        // Throws before the printer is stored, so the printer is scanned again
                        // next time.
                        if (!foundPaper) throw new BLLException(string.Format("Specified paper size {0} is not available in printer {1}, could not print.", paperSize, printerName));
                    }
                    // When only the paper was missing from the cache, this replaces the printer's
                    // existing entry with new settings.
                    _printers[printerName] = printerSettings;
                }
                reportDocument.PrintOptions.PrinterName = _printers[printerName].PrinterName;
                if (!string.IsNullOrEmpty(paperSize))
                    reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)_paperSizes[paperSize].RawKind;
                // Only "P" gives portrait. Any other value, including "" or "p", gives landscape.
                reportDocument.PrintOptions.PaperOrientation = paperOrientation == "P" ? PaperOrientation.Portrait : PaperOrientation.Landscape;
            }
            reportDocument.PrintToPrinter(noOfCopies, false, 0, 0);
            }
            finally
            {
                // Runs even when a printer or paper check throws, so a failed call still releases
                // the loaded report.
                reportDocument.Close();
                reportDocument.Dispose();
            }
        }
        public void ViewReport(string reportName, string rptFile, DataSet data, bool showDialog)
        {            
            CrystalReportViewer reportViewer = new CrystalReportViewer();
            // The callback needs no arguments because it reads the document from the static field
            // that ShowReport fills below.
            PrintDelegate printdelegate = new PrintDelegate(CustomPrintMethod);
            reportViewer.CustomPrintMethod = printdelegate;
            // The document stays open after this call because the viewer keeps displaying it and
            // the print callback may use it later.
            reportViewer.ShowReport(reportName, rptFile, data, showDialog , out _customReportDoc); 
        }
        private static void CustomPrintMethod()
        {
            try
            {
                PrinterSettings printerSettings = new PrinterSettings();
                System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
                // The dialog edits this same settings object, so the printer, copies and page
                // range read after it closes are the user's choices.
                printDialog.PrinterSettings = printerSettings;
                printDialog.AllowPrintToFile = false;
                printDialog.AllowSomePages = true;
                printDialog.UseEXDialog = true;
                System.Windows.Forms.DialogResult dialogResult = printDialog.ShowDialog();
                // Only Cancel aborts. Any other dialog result goes on to print.
                if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                // A NullReferenceException here would mean no report has been viewed yet, since
                // the field is set only by ViewReport.
                _customReportDoc.PrintOptions.PrinterName = printerSettings.PrinterName;
                _customReportDoc.PrintToPrinter(printerSettings.Copies, false, printerSettings.FromPage, printerSettings.ToPage);
            }
            catch (Exception ex)
            {
                Logger.LogToFile(string.Format("Error occured while printing report."));
                Logger.LogError(ex);
                // The error is written to the log and then rethrown with its original stack.
                throw;
            }
        }
        public void ExportReportToPDF(string reportName, string rptFile, DataSet data, string PDFFile, bool showDialog)
        {
            if (string.IsNullOrEmpty(reportName)) throw new BLLException(string.Format("No name has been specified for the report. Please specify a name."));
            if (!File.Exists(rptFile)) throw new BLLException(string.Format("Crystal Report file '{0}' was not found at the specified location.", rptFile));
            if (data.Tables.Count == 0) throw new BLLException(string.Format("The specified dataset does not contain any datatables."));
            // A path made only of whitespace is rejected as well as an empty one.
            if (PDFFile.Trim().Length == 0) throw new BLLException(string.Format("PDF file path was not specified."));

            ReportDocument reportDocument = new ReportDocument();
            try
            {
            reportDocument.Load(rptFile);
            reportDocument.SetDataSource(data);
            if (data.Tables.Contains("GlobalSettings"))
                reportDocument.Database.Tables["GlobalSettings"].SetDataSource(data.Tables["GlobalSettings"]);
            reportDocument.ExportToDisk(ExportFormatType.PortableDocFormat, PDFFile);
            }
            finally
            {
                reportDocument.Close();
                reportDocument.Dispose();
            }
        }
        public delegate void PrintDelegate();
        /// <summary>
        /// Maps a paper name to the paper size found the first time that name was requested.
        /// </summary>
        private Dictionary<string, PaperSize> _paperSizes;
        /// <summary>
        /// Maps a printer name to the settings stored after that printer was found among the
        /// installed printers.
        /// </summary>
        private Dictionary<string, PrinterSettings> _printers;
    }
}
