/*
 * Builds reports from a data service registered in the Unity container, then previews, prints,
 * exports or text-prints them with either Crystal Reports or DevExpress XtraReports. Every public
 * entry point goes through PerformCommonTasks. That method resolves the service by name, checks
 * the parameter type, fetches the DataSet, picks the report file, and loads a Crystal
 * ReportDocument or, for a path containing ".repx", an XtraReport. Print and PrintAsync then apply
 * printer, paper and orientation settings and print one copy per pass, refreshing a PrintCount
 * table each time so the report can show which copy it is. Two static flags are read once from app
 * settings: one turns tracing on and one selects the synchronous print path. Preview hands the
 * shown Crystal document to CustomPrintMethod through a shared static field.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using VeldeBex.Core;
using VeldeBex.Reporting;
using VeldeBex.Windows.Forms.Printing;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PaperSize = System.Drawing.Printing.PaperSize;

namespace VeldeBex.CrystalReports13.Infrastructure
{
    // Note that the current assembly is not using IReportUIHandler pattern because handling of UI
    // aspects is not required because Crystals UI is handled by itself.
    // In case of UI requirements, the IReportUIHandler pattern can be used instead.
    public static class ReportManager
    {
        #region "Private Fields"
        /// <summary>
        /// Only Export takes this lock, so concurrent calls to Export run one at a time. Preview,
        /// Print, PrintAsync and PrintAsText do not use it and can overlap with an export.
        /// </summary>
        private static readonly object thisLock = new object();
        /// <summary>
        /// Set once in the static constructor. When it is false, Trace returns at once and writes
        /// nothing.
        /// </summary>
        private static bool _reportTrace = false;
        /// <summary>
        /// Decides, in the two shorter Print overloads only, whether printing goes through the
        /// synchronous Print path or through PrintAsync. Calling the longest Print overload or
        /// PrintAsync directly bypasses it.
        /// </summary>
        private static bool _withoutAsyncAndAwaitPrint = false;
        /// <summary>
        /// After initialization, its only write is the reset to a new empty dictionary that
        /// PrintAsText does after a database logon failure.
        /// </summary>
        private static Dictionary<string, ReportDocument> _loadedReportDocs = new Dictionary<string, ReportDocument>();
        /// <summary>
        /// Holds the Crystal document most recently opened by Preview, which CustomPrintMethod
        /// prints when the viewer's print action fires. It is a single static slot, so a later
        /// Preview replaces it, and CustomPrintMethod then prints that newer document.
        /// </summary>
        public static ReportDocument _customReportDocument;
        #endregion

        #region "Static Constructors"

        /// <summary>
        /// Runs once, before ReportManager is first used, and reads both flags from the app
        /// settings.
        /// </summary>
        static ReportManager()
        {
            // Each flag depends only on whether the configured key name is present among the app
            // settings keys, not on the key's value. For example, a key that is present with the
            // value "false" or "0" still turns the feature on.
            _reportTrace = ((AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ReportTrace)));

            _withoutAsyncAndAwaitPrint = ((AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.WithoutAsyncAndAwaitPrint)));
            // This line goes to Logger directly rather than through Trace, so the choice of print
            // path is logged even when tracing is off.
            Logger.LogToFile("Without Async and Await Print: " + _withoutAsyncAndAwaitPrint.ToString());
            
        }

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets a value indicating whehther report tracing is on or not
        /// </summary>
        public static bool ReportTrace
        {
            get { return _reportTrace; }
        }

        /// <summary>
        /// Exposes the flag that decides whether the two shorter Print overloads print
        /// synchronously or hand off to PrintAsync.
        /// </summary>
        public static bool WithoutAsyncAndAwaitPrint
        {
            get { return _withoutAsyncAndAwaitPrint; }
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Previews the specified report
        /// </summary>
        /// <param name="reportName">The registered name of IReportDataService which can serve data for the specified report</param>
        /// <param name="reportParam">The parameters to be passed to report service to create dataset</param>
        /// <param name="showAsModal">Whether or not to show the viewer as modal</param>
        public static void Preview(string reportName, IReportParameter reportParam, bool showAsModal)
        {
            // An empty reportFile makes PerformCommonTasks ask the data service for the file path.
            // No context values are given, so contextInfo arrives as an empty array.
            Preview(reportName, "", reportParam, showAsModal);
        }

        /// <summary>
        /// Previews the specified report
        /// </summary>
        /// <param name="reportName">The registered name of IReportDataService which can serve data for the specified report</param>
        /// <param name="reportFile">The file name of report file to be loaded</param>
        /// <param name="reportParam">The parameters to be passed to report service to create dataset</param>
        /// <param name="showAsModal">Whether or not to show the viewer as modal</param>
        /// <param name="contextInfo">Additional context information to be passed to ReportDataService.GetReportFilePath()</param>
        public static void Preview(string reportName, string reportFile, IReportParameter reportParam, bool showAsModal, params object[] contextInfo)
        {
            // Loads the report through PerformCommonTasks and shows it. XtraReports open in the
            // DevExpress print preview. Crystal documents open in CrystalReportViewer, with the
            // viewer's printing routed to CustomPrintMethod.
            Trace(string.Format("Entered Preview mode..."));

            // These locals only receive PerformCommonTasks' out values; their initial values are
            // replaced before any use.
            DataSet reportData = new DataSet();
            string rptFile = "";
            IReportDataService reportService = null;
            ReportDocument reportDoc = null;
            XtraReport xtraReportDoc = null;
            int copiesAlreadyPrinted = 0;

            Trace(string.Format("Going to perform common tasks..."));

            // Throws BLLException when the name is empty, the service is not registered, the
            // parameter type is not supported or the report file is missing. In each of these
            // cases no window is shown.
            PerformCommonTasks(reportName, reportFile, reportParam,
                out reportService, out reportData, out rptFile, out copiesAlreadyPrinted, out reportDoc, out xtraReportDoc, contextInfo);

            Trace(string.Format("Common tasks performed."));

            // PerformCommonTasks sets exactly one of xtraReportDoc and reportDoc, depending on
            // whether the file path contains ".repx".
            if (xtraReportDoc != null)
            {
                ReportPrintTool reportPrintTool = new ReportPrintTool(xtraReportDoc);
                // CreateDocument(false) builds the pages in the foreground, so they exist before
                // the preview opens. This branch calls ShowPreview whatever the value of
                // showAsModal.
                reportPrintTool.Report.CreateDocument(false);
                reportPrintTool.ShowPreview();
            }
            else
            {
                #region preview using crystal reports
                Trace(string.Format("Creating Crystal Report Viewer instance..."));

                CrystalReportViewer viewer = new CrystalReportViewer(reportDoc);

                // Replaces the viewer's own print action with CustomPrintMethod, which shows a
                // printer dialog and prints _customReportDocument.
                PrintDelegate printDelegate = new PrintDelegate(CustomPrintMethod);

                viewer.CustomPrintMethod = printDelegate;

                Trace(string.Format("Setting ReportSource for Creating Crystal Report Viewer."));

                viewer.SetReportSource(reportDoc);

                // Must be set before the viewer is shown, because the viewer's print action runs
                // CustomPrintMethod, which reads this field rather than the viewer's document.
                _customReportDocument = reportDoc;

                if (showAsModal)
                {
                    Trace(string.Format("About to show viewer in modal window."));

                    // ShowDialog blocks until the viewer closes. In the non-modal branch Show
                    // returns immediately, so the "Viewer closed" trace runs while the window may
                    // still be open, and the window disposes itself when it is closed.
                    viewer.ShowDialog();
                }
                else
                {
                    Trace(string.Format("About to show viewer in non-modal window."));

                    viewer.Show();
                }

                Trace(string.Format("Viewer closed."));

                // Only the modal viewer is disposed here, since ShowDialog has returned by this
                // point while a non-modal window is still open.
                if (showAsModal)
                    viewer.Dispose();
                #endregion
            }

        }

        /// <summary>
        /// Shows a Windows print dialog bound to a fresh PrinterSettings object, so the user's
        /// choice of printer, copies and page range is written into that object. It then prints
        /// _customReportDocument with those values. Cancel returns without printing, and any print
        /// error is logged and rethrown to the viewer.
        /// </summary>
        private static void CustomPrintMethod()
        {
            Trace(string.Format("Entered Print mode..."));

            try
            {
                Trace(string.Format("Sending report to printer from custom print method..."));

                #region Show Printer Dialog To Get The Printer Name

                PrinterSettings customPrinterSetting = new PrinterSettings();

                PrintDialog customPrintDialog = new PrintDialog();

                customPrintDialog.PrinterSettings = customPrinterSetting;
                customPrintDialog.AllowPrintToFile = false;
                // AllowSomePages enables the page range fields. If the All option stays selected,
                // FromPage and ToPage keep their default of 0, which PrintToPrinter takes as every
                // page.
                customPrintDialog.AllowSomePages = true;
                customPrintDialog.UseEXDialog = true;

                DialogResult customPrintResult = customPrintDialog.ShowDialog();

                if (customPrintResult == DialogResult.Cancel)
                {
                    return;
                }

                #endregion Getting Printer Name From The Printer Dialog

                // Directs the Crystal job to the printer chosen in the dialog. The copy count and
                // page range come from the same settings object, and collation is passed as false.
                _customReportDocument.PrintOptions.PrinterName = customPrinterSetting.PrinterName;
                _customReportDocument.PrintToPrinter(customPrinterSetting.Copies, false, customPrinterSetting.FromPage, customPrinterSetting.ToPage);

                Trace(string.Format("Report sent to printer..."));
            }
            catch (Exception exp)
            {
                Logger.LogToFile(string.Format("Error occured while printing report."));
                Logger.LogError(exp);

                throw;
            }
        }

        /// <summary>
        /// Prints the specified report
        /// </summary>
        /// <param name="reportName">The registered name of IReportDataService which can serve data for the specified report</param>
        /// <param name="reportParam">The parameters to be passed to report service to create dataset</param>
        public static void Print(string reportName, IReportParameter reportParam)
        {
            // The trailing false after the empty pdfFilePath binds to the params contextInfo, so
            // GetReportFilePath receives a one-element array holding false. The other defaults are
            // one copy, the default printer, the report's own paper size, portrait orientation and
            // no PDF.
            if (_withoutAsyncAndAwaitPrint)
            {
                Trace(string.Format("Start print without Async and Await."));

                Print(reportName, "", reportParam, 1, "", "", "P", false, "", false);

                Trace(string.Format("Finished print without Async and Await."));
            }
            else
            {
                Trace(string.Format("Start print with Async and Await."));

                // PrintAsync prints through an async void lambda. It returns to this method at its first await, so the
                // "Finished" trace below can be written before printing completes. Exceptions
                // raised after that point do not reach this caller.
                PrintAsync(reportName, "", reportParam, 1, "", "", "P", false, "", false);

                Trace(string.Format("Finished print with Async and Await."));
            }
           
        }

        /// <summary>
        /// Prints the specified report
        /// </summary>
        /// <param name="reportName">The registered name of IReportDataService which can serve data for the specified report</param>
        /// <param name="reportParam">The parameters to be passed to report service to create dataset</param>
        /// <param name="noOfCopies">The number of copies to be generated</param>
        /// <param name="printerName">The name of printer to send report to</param>
        /// <param name="paperSize">The size of paper as per printer settings. If blank, the paper size of the report is kept</param>
        /// <param name="paperOrientation">Portrait/Landscape</param>
        /// <param name="generatePDF">Whether to generate PDF or not</param>
        /// <param name="pdfFilePath">Path where export file (PDF) is to be saved</param>
        public static void Print(string reportName, IReportParameter reportParam,
            int noOfCopies, string printerName, string paperSize, string paperOrientation, bool generatePDF, string pdfFilePath)
        {
            // Uses the same dispatch as the two-argument overload and passes the caller's copy,
            // printer, paper, orientation and PDF choices through unchanged. The trailing false
            // again becomes the only element of contextInfo.
            if (_withoutAsyncAndAwaitPrint)
            {
                Trace(string.Format("Start print without Async and Await."));

                Print(reportName, "", reportParam, noOfCopies, printerName, paperSize, paperOrientation, generatePDF, pdfFilePath, false);

                Trace(string.Format("Finished print without Async and Await."));
            }
            else
            {
                Trace(string.Format("Start print with Async and Await."));

                PrintAsync(reportName, "", reportParam, noOfCopies, printerName, paperSize, paperOrientation, generatePDF, pdfFilePath, false);

                Trace(string.Format("Finished print with Async and Await."));
            }
            
        }

        /// <summary>
        /// Prints the specified report
        /// </summary>
        /// <param name="reportName">The registered name of IReportDataService which can serve data for the specified report</param>
        /// <param name="reportParam">The parameters to be passed to report service to create dataset</param>
        /// <param name="reportFile">The file name of report file to be loaded</param>
        /// <param name="noOfCopies">The number of copies to be generated</param>
        /// <param name="printerName">The name of printer to send report to</param>
        /// <param name="paperSize">The size of paper as per printer settings. If blank, the paper size of the report is kept</param>
        /// <param name="paperOrientation">Portrait/Landscape</param>
        /// <param name="generatePDF">Whether to generate PDF or not</param>
        /// <param name="pdfFilePath">Path where export file (PDF) is to be saved</param>
        /// <param name="contextInfo">Additional context information to be passed to ReportDataService.GetReportFilePath()</param>
        public static void Print(string reportName, string reportFile, IReportParameter reportParam,
            int noOfCopies, string printerName, string paperSize, string paperOrientation, bool generatePDF, 
            string pdfFilePath, params object[] contextInfo)
        {
            // Checks the copy count, the printer and the paper size before any report data is
            // fetched, so bad input fails without calling the data service. Only then is the
            // report loaded and configured for the printer. It is printed one copy per pass with a
            // refreshed PrintCount row, optionally exported to PDF, and, for Crystal, closed and
            // disposed at the end.
            Trace(string.Format("Entered Print mode..."));

            // For example, noOfCopies 0 throws here before any printer is examined.
            if (noOfCopies <= 0)
                throw new BLLException(string.Format("Number of copies to print cannot be zero or negative."));
            if (PrinterSettings.InstalledPrinters.Count == 0)
                throw new BLLException("No printers installed. Cannot print.");

            // A new PrinterSettings starts on the system default printer. Its name is then
            // replaced either with the caller's printer or with the installed printer flagged as
            // default.
            PrinterSettings specifiedPrinter = new PrinterSettings();

            if (!string.IsNullOrEmpty(printerName))
            {
                Trace(string.Format("Printer name supplied '{0}'", printerName));

                specifiedPrinter.PrinterName = printerName;
                // IsValid is false when no installed printer has the given name, so a misspelled
                // name fails here rather than when printing starts.
                if (!specifiedPrinter.IsValid)
                    throw new BLLException(string.Format("Invalid printer '{0}' specified.", printerName));
            }
            else
            {
                // Assigns each installed printer name in turn to one PrinterSettings object and
                // asks whether it is the default, stopping at the first match. If no installed
                // printer is flagged as default, printing is refused.
                PrinterSettings defaultPrinter = new PrinterSettings();
                bool defaultPrinterExists = false;

                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    defaultPrinter.PrinterName = printer;
                    if (defaultPrinter.IsDefaultPrinter)
                    {
                        defaultPrinterExists = true;
                        break;
                    }
                }

                if (!defaultPrinterExists)
                    throw new BLLException(string.Format("Default printer not specified."));

                specifiedPrinter.PrinterName = defaultPrinter.PrinterName;

                Trace(string.Format("Printer name supplied '{0}'", defaultPrinter.PrinterName));
            }

            // psToSet stays null when paperSize is null or empty, and the report's own paper size
            // is then left as it is.
            PaperSize psToSet = null;
            if (!string.IsNullOrEmpty(paperSize))
            {
                Trace(string.Format("Paper size is specified. Scanning paper size {0} in printer.", paperSize));

                bool paperSizeExists = false;

                foreach (PaperSize ps in specifiedPrinter.PaperSizes)
                {
                    // Paper names are matched exactly and case-sensitively against the chosen
                    // printer's list. For example, "a4" does not match "A4" and leads to the
                    // BLLException below.
                    if (ps.PaperName == paperSize)
                    {
                        psToSet = ps;
                        paperSizeExists = true;
                        break;
                    }
                }

                if (!paperSizeExists)
                    throw new BLLException(string.Format("Specified paper size {0} is not available in printer {1}, could not print.", paperSize, printerName));
            }
            else
            {
                Trace(string.Format("Paper size is not specified..."));
            }

            DataSet reportData = new DataSet();
            string rptFile = "";
            IReportDataService reportService = null;
            ReportDocument reportDoc = null;
            XtraReport xtraReportDoc = null;
            ReportPrintTool printTool = null;
            int copiesAlreadyPrinted = 0;

            Trace(string.Format("Performing common tasks..."));

            // Uses the same loading path as Preview. copiesAlreadyPrinted stays 0 unless the data
            // service implements IReprintTracking.
            PerformCommonTasks(reportName, reportFile, reportParam,
                out reportService, out reportData, out rptFile, out copiesAlreadyPrinted, out reportDoc, out xtraReportDoc, contextInfo);

            Trace(string.Format("Common tasks performed."));

            Trace(string.Format("Setting printer settings in report document..."));

            if (xtraReportDoc != null)
            {
                Trace(string.Format("Setting printername '{0}' in report document...", specifiedPrinter.PrinterName));

                // Turning off ShowPrintMarginsWarning keeps the margins warning from appearing
                // during printing.
                xtraReportDoc.PrinterName = specifiedPrinter.PrinterName;
                xtraReportDoc.ShowPrintMarginsWarning = false;

                if (psToSet != null)
                {
                    Trace(string.Format("Setting paper kind '{0}' in report document...", psToSet.Kind.ToString()));

                    // XtraReports take the System.Drawing paper Kind directly, with no conversion.
                    xtraReportDoc.PaperKind = psToSet.Kind;
                }
                // The print tool is created after the printer and paper are set. It is reused for
                // every copy and for the PDF export.
                printTool = new ReportPrintTool(xtraReportDoc);

                Trace(string.Format("Setting paper orientation '{0}' in report document...", paperOrientation));


                // Only the exact string "P" gives portrait. Any other value, including "p", an
                // empty string or null, sets landscape; the Crystal branch below follows the same
                // rule.
                xtraReportDoc.Landscape = paperOrientation == "P" ? false : true;
            }
            else
            {
                Trace(string.Format("Setting printername '{0}' in report document...", specifiedPrinter.PrinterName));

                reportDoc.PrintOptions.PrinterName = specifiedPrinter.PrinterName;

                if (psToSet != null)
                {
                    Trace(string.Format("Setting paper size '{0}' in report document...", paperSize));

                    // RawKind is cast straight to the Crystal PaperSize enum, so Crystal uses the
                    // paper size whose enum number equals the Windows raw paper kind.
                    reportDoc.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)psToSet.RawKind;
                }

                Trace(string.Format("Setting paper orientation '{0}' in report document...", paperOrientation));

                reportDoc.PrintOptions.PaperOrientation = paperOrientation == "P" ? CrystalDecisions.Shared.PaperOrientation.Portrait : CrystalDecisions.Shared.PaperOrientation.Landscape;
            }

            // One PrintCount table serves every copy. LoadPrintSettings keeps a single row in it
            // and overwrites that row on each pass.
            PrintSettings.PrintCountDataTable printCountDataTable = new PrintSettings.PrintCountDataTable();

            // Prints exactly one copy per pass so that each copy can carry its own number.
            // Numbering continues after earlier prints: with 2 copies already printed and
            // noOfCopies 3, the passes load 3, 4 and 5, giving Third, Fourth and Fifth, all marked
            // Duplicate.
            for (int currentCopy = 1; currentCopy <= noOfCopies; currentCopy++)
            {
                Trace(string.Format("Loading PrintCount for current cycle Value: {0}", currentCopy + copiesAlreadyPrinted));

                LoadPrintSettings(printCountDataTable, currentCopy + copiesAlreadyPrinted);

                Trace(string.Format("Assiging PrintCount to datasource..."));

                if (xtraReportDoc != null)
                {
                    // The DataSource is the DataSet assigned in GetXtraReportDocument. Its
                    // PrintCount table is cleared and refilled from the one-row table so the
                    // report reads the current copy, which requires the DataSet to contain a table
                    // named PrintCount.
                    DataSet ds = (DataSet)(xtraReportDoc.DataSource);
                    ds.Tables["PrintCount"].Clear();
                    ds.Tables["PrintCount"].Merge(printCountDataTable);
                }
                else
                {
                    // For Crystal, the report's PrintCount table gets the one-row table as its own
                    // data source, in place of the full DataSet bound at load time.
                    reportDoc.Database.Tables["PrintCount"].SetDataSource(printCountDataTable);
                }

                try
                {
                    Trace(string.Format("Sending report to printer..."));
                    if (xtraReportDoc != null)
                    {
                        // CreateDocument rebuilds the pages so they include the new PrintCount row
                        // before Print sends them.
                        xtraReportDoc.CreateDocument();
                        printTool.Print();
                    }
                    else
                    {
                        // Prints one copy, not collated; the 0, 0 page range means every page.
                        reportDoc.PrintToPrinter(1, false, 0, 0);
                    }
                    Trace(string.Format("Report sent to printer..."));
                }
                catch (Exception exp)
                {
                    Logger.LogToFile(string.Format("Error occured while printing report."));
                    Logger.LogToFile(string.Format("Report file: {0}", rptFile));
                    Logger.LogError(exp);

                    // A failure on any copy stops the remaining copies and skips the PDF export.
                    throw;
                }
            }

            // The PDF is made after the copy loop, so it shows the PrintCount of the last copy
            // printed. For example, with no earlier prints and 3 copies, it carries Third and
            // Duplicate. Any existing file at pdfFilePath is deleted first.
            if (generatePDF)
            {
                Trace(string.Format("Export file location: {0}", pdfFilePath));
                Trace(string.Format("Checking if export file already exists: {0}", File.Exists(pdfFilePath)));

                if (File.Exists(pdfFilePath))
                {
                    try
                    {
                        Trace(string.Format("Attempting to delete file at {0}", File.Exists(pdfFilePath)));

                        File.Delete(pdfFilePath);
                    }
                    catch (Exception exp)
                    {
                        string err = string.Format("Error while deleting '{0}'.\n\n Reason: \n\n{1}", pdfFilePath, exp.Message);

                        Logger.LogToFile(err);
                        Logger.LogError(exp);

                        throw;
                    }
                }

                try
                {
                    Trace(string.Format("Attempting export to {0}.", pdfFilePath));

                    if (xtraReportDoc != null)
                    {
                        // For XtraReports, the export reuses the pages that the last
                        // CreateDocument built in the print tool's printing system.
                        printTool.PrintingSystem.ExportToPdf(pdfFilePath);
                    }
                    else
                    {
                        reportDoc.ExportToDisk(ExportFormatType.PortableDocFormat, pdfFilePath);
                    }

                    Trace(string.Format("Report exported."));
                }
                catch (Exception exp)
                {
                    Logger.LogToFile(string.Format("Error occured while exporting report."));
                    Logger.LogToFile(string.Format("Report file: {0}", rptFile));
                    Logger.LogToFile(string.Format("Export file: {0}", pdfFilePath));
                    Logger.LogError(exp);

                    throw;
                }
            }

            // Crystal documents are closed and disposed once printing and export have finished.
            // XtraReport instances are not disposed here.
            if (xtraReportDoc == null)
            {
                reportDoc.Close();
                reportDoc.Dispose();
            }
        }

        /// <summary>
        /// Runs the same validation, loading and printer setup as the full Print overload,
        /// synchronously, so errors up to that point reach the caller as exceptions. The copy loop,
        /// PDF export and cleanup then run inside an async lambda started at the end. In that
        /// lambda, each copy is printed on a thread-pool thread and awaited before the next copy's
        /// PrintCount is loaded.
        /// </summary>
        public static void PrintAsync(string reportName, string reportFile, IReportParameter reportParam,
            int noOfCopies, string printerName, string paperSize, string paperOrientation, bool generatePDF,
            string pdfFilePath, params object[] contextInfo)
        {
            Trace(string.Format("Async&Await: Entered PrintAsync mode..."));

            // These checks mirror those in Print; only the messages differ, by their Async&Await
            // prefix.
            if (noOfCopies <= 0)
                throw new BLLException(string.Format("Async&Await: Number of copies to print cannot be zero or negative."));

            if (PrinterSettings.InstalledPrinters.Count == 0)
                throw new BLLException("Async&Await: No printers installed. Cannot print.");

            PrinterSettings specifiedPrinter = new PrinterSettings();

            if (!string.IsNullOrEmpty(printerName))
            {
                Trace(string.Format("Async&Await: Printer name supplied '{0}'", printerName));

                specifiedPrinter.PrinterName = printerName;
                if (!specifiedPrinter.IsValid)
                    throw new BLLException(string.Format("Async&Await: Invalid printer '{0}' specified.", printerName));
            }
            else
            {
                PrinterSettings defaultPrinter = new PrinterSettings();
                bool defaultPrinterExists = false;

                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    defaultPrinter.PrinterName = printer;
                    if (defaultPrinter.IsDefaultPrinter)
                    {
                        defaultPrinterExists = true;
                        break;
                    }
                }

                if (!defaultPrinterExists)
                    throw new BLLException(string.Format("Async&Await: Default printer not specified."));

                specifiedPrinter.PrinterName = defaultPrinter.PrinterName;

                Trace(string.Format("Async&Await: Printer name supplied '{0}'", defaultPrinter.PrinterName));
            }

            PaperSize psToSet = null;
            if (!string.IsNullOrEmpty(paperSize))
            {
                Trace(string.Format("Async&Await: Paper size is specified. Scanning paper size {0} in printer.", paperSize));

                bool paperSizeExists = false;

                foreach (PaperSize ps in specifiedPrinter.PaperSizes)
                {
                    if (ps.PaperName == paperSize)
                    {
                        psToSet = ps;
                        paperSizeExists = true;
                        break;
                    }
                }

                if (!paperSizeExists)
                    throw new BLLException(string.Format("Async&Await: Specified paper size {0} is not available in printer {1}, could not print.", paperSize, printerName));
            }
            else
            {
                Trace(string.Format("Async&Await: Paper size is not specified..."));
            }

            DataSet reportData = new DataSet();
            string rptFile = "";
            IReportDataService reportService = null;
            ReportDocument reportDoc = null;
            XtraReport xtraReportDoc = null;
            ReportPrintTool printTool = null;
            int copiesAlreadyPrinted = 0;

            Trace(string.Format("Async&Await: Performing common tasks..."));

            PerformCommonTasks(reportName, reportFile, reportParam,
                out reportService, out reportData, out rptFile, out copiesAlreadyPrinted, out reportDoc, out xtraReportDoc, contextInfo);

            Trace(string.Format("Async&Await: Common tasks performed."));

            Trace(string.Format("Async&Await: Setting printer settings in report document..."));

            if (xtraReportDoc != null)
            {
                Trace(string.Format("Setting printername '{0}' in report document...", specifiedPrinter.PrinterName));

                xtraReportDoc.PrinterName = specifiedPrinter.PrinterName;
                xtraReportDoc.ShowPrintMarginsWarning = false;

                if (psToSet != null)
                {
                    Trace(string.Format("Setting paper kind '{0}' in report document...", psToSet.Kind.ToString()));

                    xtraReportDoc.PaperKind = psToSet.Kind;
                }
                printTool = new ReportPrintTool(xtraReportDoc);

                Trace(string.Format("Setting paper orientation '{0}' in report document...", paperOrientation));


                xtraReportDoc.Landscape = paperOrientation == "P" ? false : true;
            }
            else
            {
                Trace(string.Format("Setting printername '{0}' in report document...", specifiedPrinter.PrinterName));

                reportDoc.PrintOptions.PrinterName = specifiedPrinter.PrinterName;

                if (psToSet != null)
                {
                    Trace(string.Format("Setting paper size '{0}' in report document...", paperSize));

                    reportDoc.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)psToSet.RawKind;
                }

                Trace(string.Format("Setting paper orientation '{0}' in report document...", paperOrientation));

                reportDoc.PrintOptions.PaperOrientation = paperOrientation == "P" ? CrystalDecisions.Shared.PaperOrientation.Portrait : CrystalDecisions.Shared.PaperOrientation.Landscape;
            }

            // This lambda is async void and is started by the call at the bottom of the method. It
            // captures reportDoc, xtraReportDoc, printTool and the other locals, so all of them
            // must be fully configured before printAction is invoked.
            Action printAction = async () =>
            {
            PrintSettings.PrintCountDataTable printCountDataTable = new PrintSettings.PrintCountDataTable();

            // Copies are awaited one at a time, so this loop never has two prints of the shared
            // document in flight. Each PrintCount row is loaded only after the previous copy's
            // print task has finished.
            for (int currentCopy = 1; currentCopy <= noOfCopies; currentCopy++)
            {
                Trace(string.Format("Async&Await: Loading PrintCount for current cycle Value: {0}", currentCopy + copiesAlreadyPrinted));

                LoadPrintSettings(printCountDataTable, currentCopy + copiesAlreadyPrinted);

                Trace(string.Format("Async&Await: Assiging PrintCount to datasource..."));

                if (xtraReportDoc != null)
                {
                    DataSet ds = (DataSet)(xtraReportDoc.DataSource);
                    ds.Tables["PrintCount"].Clear();
                    ds.Tables["PrintCount"].Merge(printCountDataTable);
                }
                else
                {
                    reportDoc.Database.Tables["PrintCount"].SetDataSource(printCountDataTable);
                }

                try
                {
                    Trace(string.Format("Async&Await: Sending report to printer..."));
                    if (xtraReportDoc != null)
                    {
                        xtraReportDoc.CreateDocument();
                        // When given an async delegate, Task.Run unwraps it to the inner
                        // Task<int>, so this await waits for the print call itself to return, not
                        // only for it to start.
                        Task<int> printAsyncTask = Task.Run(() => PrintAsync(xtraReportDoc, printTool));
                        await printAsyncTask;
                    }
                    else
                    {
                        Task<int> printAsyncTask = Task.Run(() => PrintAsync(reportDoc));
                        await printAsyncTask;
                    }
                    Trace(string.Format("Async&Await: Report sent to printer..."));
                }
                catch (Exception exp)
                {
                    Logger.LogToFile(string.Format("Async&Await: Error occured while printing report."));
                    Logger.LogToFile(string.Format("Async&Await: Report file: {0}", rptFile));
                    Logger.LogError(exp);

                    throw;
                }
            }

            // As in Print, the export follows the copy loop, so it carries the PrintCount of the
            // last copy.
            if (generatePDF)
            {
                Trace(string.Format("Async&Await: Export file location: {0}", pdfFilePath));
                try
                {
                    //an existing export file is kept as it is.
                    Trace(string.Format("Async&Await: Check whether this file exists or not.", pdfFilePath));

                    if(File.Exists(pdfFilePath) == false)
                    {
                        Trace(string.Format("Async&Await: Attempting export to {0}.", pdfFilePath));

                        if (xtraReportDoc != null)
                        {
                            printTool.PrintingSystem.ExportToPdf(pdfFilePath);
                        }
                        else
                        {
                            reportDoc.ExportToDisk(ExportFormatType.PortableDocFormat, pdfFilePath);
                        }

                        Trace(string.Format("Async&Await: Report exported."));
                    }
                }
                catch (Exception exp)
                {
                    Logger.LogToFile(string.Format("Async&Await: Error occured while exporting report."));
                    Logger.LogToFile(string.Format("Async&Await: Report file: {0}", rptFile));
                    Logger.LogToFile(string.Format("Async&Await: Export file: {0}", pdfFilePath));
                    Logger.LogError(exp);

                    throw;
                }
            }

            // This runs inside the lambda after the last awaited copy, so the Crystal document
            // stays open until every copy has been sent.
            if (xtraReportDoc == null)
            {
                reportDoc.Close();
                reportDoc.Dispose();
            }
            };

            // Invoking the Action starts the copy loop on the calling thread, so the first copy's
            // PrintCount is loaded before control comes back here.
            printAction();
        }

        /// <summary>
        /// Prints one uncollated copy of the Crystal document, with the 0, 0 all-pages range, on a
        /// thread-pool thread. The returned 1 is a fixed value, not a count read back from the
        /// printer.
        /// </summary>
        public static async Task<int> PrintAsync(ReportDocument reportDoc)
        {
            Trace(string.Format("Async&Await: Start Async&Await printing task."));

            await Task.Run(() => reportDoc.PrintToPrinter(1, false, 0, 0));

            return 1;
        }

        /// <summary>
        /// Sends the pages that the caller built with CreateDocument through the print tool on a
        /// thread-pool thread. It returns the fixed value 1 once Print has returned.
        /// </summary>
        public static async Task<int> PrintAsync(XtraReport xtraReportDoc, ReportPrintTool printTool)
        {
            Trace(string.Format("Async&Await: Start Async&Await printing task."));

            await Task.Run(() => printTool.Print());

            return 1;
        }

        /// <summary>
        /// Exports the specified report
        /// </summary>
        /// <param name="exportFormat">The format (file type) into which the report should be exported</param>
        /// <param name="reportName">The registered name of IReportDataService which can serve data for the specified report</param>
        /// <param name="reportParam">he parameters to be passed to report service to create dataset</param>
        /// <param name="exportFile">The path of export file to create</param>
        /// <param name="deleteTargetIfExists">Whether to delete target file if it already exists or not</param>
        public static void Export(ExportFormats exportFormat, string reportName,
            IReportParameter reportParam, string exportFile, bool deleteTargetIfExists)
        {
            // An empty reportFile lets the data service supply the report path, and contextInfo
            // arrives empty.
            Export(exportFormat, reportName, "", reportParam, exportFile, deleteTargetIfExists);
        }

        /// <summary>
        /// Exports the specified report
        /// </summary>
        /// <param name="exportFormat">The format (file type) into which the report should be exported</param>
        /// <param name="reportRegisteredName">The registered name of IReportDataService which can serve data for the specified report</param>
        /// <param name="reportFile">The file name of report file to be loaded</param>
        /// <param name="reportParam">he parameters to be passed to report service to create dataset</param>
        /// <param name="exportFile">The path of export file to create</param>
        /// <param name="deleteTargetIfExists">Whether to delete target file if it already exists or not</param>
        /// <param name="contextInfo">Additional context information to be passed to ReportDataService.GetReportFilePath()</param>
        public static void Export(ExportFormats exportFormat, string reportRegisteredName,
            string reportFile, IReportParameter reportParam, string exportFile, bool deleteTargetIfExists,
            params object[] contextInfo)
        {
            // The whole export runs under the lock: the target check, the delete, the report load
            // and the write. This keeps two calls to Export from interleaving between one call's
            // delete and another's write.
            lock (thisLock)
            {

                Trace(string.Format("Entered Export mode..."));

                // exportFile must not be null, because Trim is called on it. Empty and
                // whitespace-only paths are rejected.
                if (exportFile.Trim().Length == 0)
                    throw new BLLException(string.Format("Export file path was not specified."));

                Trace(string.Format("Export file location: {0}", exportFile));
                Trace(string.Format("Checking if export file already exists: {0}", File.Exists(exportFile)));

                // An existing target is an error unless deleteTargetIfExists is true. In that case
                // the file is deleted before any report work starts, and a failed delete is logged
                // and rethrown.
                if (File.Exists(exportFile))
                {
                    if (!deleteTargetIfExists)
                        throw new BLLException(string.Format("File already exists at {0}. Cannot export.", exportFile));
                    try
                    {
                        Trace(string.Format("Attempting to delete file at {0}", File.Exists(exportFile)));

                        File.Delete(exportFile);
                    }
                    catch (Exception exp)
                    {
                        string err = string.Format("Error while deleting '{0}'.\n\n Reason: \n\n{1}", exportFile, exp.Message);

                        Logger.LogToFile(err);
                        Logger.LogError(exp);

                        throw;
                    }
                }

                DataSet reportData = new DataSet();
                string rptFile = "";
                IReportDataService reportService = null;
                ReportDocument reportDoc = null;
                XtraReport xtraReportDoc = null;
                int copiesAlreadyPrinted = 0;

                Trace(string.Format("Going to perform common tasks..."));

                PerformCommonTasks(reportRegisteredName, reportFile, reportParam,
                    out reportService, out reportData, out rptFile, out copiesAlreadyPrinted, out reportDoc, out xtraReportDoc, contextInfo);

                Trace(string.Format("Common tasks performed."));

                try
                {
                    Trace(string.Format("Attempting export to {0}.", exportFile));

                    // XtraReports support only PDF here. Asking for any other format for a .repx
                    // file throws, and the catch below logs it as an export error.
                    if (xtraReportDoc != null && exportFormat != ExportFormats.PDF)
                        throw new BLLException(string.Format("Export format {0} is not supported for report file {1}.", exportFormat, rptFile));

                    // Excel, PDF, Word and the two text formats map to Crystal export types. A
                    // format that matches none of these branches writes no file, yet still reaches
                    // the success trace and closes the document.
                    if (exportFormat == ExportFormats.Excel)
                        reportDoc.ExportToDisk(ExportFormatType.Excel, exportFile);
                    else if ((exportFormat == ExportFormats.PDF) )
                    {
                        if (xtraReportDoc != null)
                        {
                            ReportPrintTool printTool = new ReportPrintTool(xtraReportDoc);
                            xtraReportDoc.CreateDocument();
                            printTool.PrintingSystem.ExportToPdf(exportFile);
                        }
                        else
                        {
                            reportDoc.ExportToDisk(ExportFormatType.PortableDocFormat, exportFile);
                        }
                    }
                    else if (exportFormat == ExportFormats.Word)
                        reportDoc.ExportToDisk(ExportFormatType.WordForWindows, exportFile);
                    else if (exportFormat == ExportFormats.TextForThermal)
                    {
                        DiskFileDestinationOptions diskFileDestinationOptions = new DiskFileDestinationOptions();
                        diskFileDestinationOptions.DiskFileName = exportFile;

                        TextFormatOptions textFormatOptions = new TextFormatOptions();
                        // Thermal text uses 12 characters per inch and 0 lines per page, the same
                        // values PrintAsText uses for its NoPageBreak output.
                        textFormatOptions.CharactersPerInch = 12;
                        textFormatOptions.LinesPerPage = 0;

                        ExportOptions exportOptions = new CrystalDecisions.Shared.ExportOptions();
                        exportOptions.ExportDestinationOptions = diskFileDestinationOptions;
                        exportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                        exportOptions.ExportFormatOptions = textFormatOptions;
                        exportOptions.ExportFormatType = ExportFormatType.Text;

                        reportDoc.Export(exportOptions);
                    }
                    else if (exportFormat == ExportFormats.TextForDotMatrix)
                    {
                        DiskFileDestinationOptions diskFileDestinationOptions = new DiskFileDestinationOptions();
                        diskFileDestinationOptions.DiskFileName = exportFile;

                        TextFormatOptions textFormatOptions = new TextFormatOptions();
                        textFormatOptions.CharactersPerInch = 12;
                        // Differs from the thermal branch only in LinesPerPage, set to 60 so the
                        // text is split into pages of 60 lines.
                        textFormatOptions.LinesPerPage = 60;

                        ExportOptions exportOptions = new CrystalDecisions.Shared.ExportOptions();
                        exportOptions.ExportDestinationOptions = diskFileDestinationOptions;
                        exportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                        exportOptions.ExportFormatOptions = textFormatOptions;
                        exportOptions.ExportFormatType = ExportFormatType.Text;

                        reportDoc.Export(exportOptions);
                    }

                    Trace(string.Format("Report exported."));

                    // Only Crystal documents are closed, and only after a successful export.
                    if (xtraReportDoc == null)
                    {
                        reportDoc.Close();
                        reportDoc.Dispose();
                    }
                }
                catch (Exception exp)
                {
                    Logger.LogToFile(string.Format("Error occured while exporting report."));
                    Logger.LogToFile(string.Format("Report file: {0}", rptFile));
                    Logger.LogToFile(string.Format("Export file: {0}", exportFile));
                    Logger.LogError(exp);

                    throw;
                }
            }
        }

        /// <summary>
        /// Compares each name in the loaded Crystal ExportFormatType enum with the name produced by
        /// ExportFormatType.Text.ToString(), and returns true on the first match.
        /// </summary>
        public static bool IsCrystal13Installed()
        {
            bool _IsCrystal13Installed = false;

            //pick all values (ex. jpg,xml,rtf etc.) from enumeration "ExportFormatType" and populate them in an array size of ExportFormatType enum.
            string[] _lstExportFormat = Enum.GetNames(typeof(ExportFormatType));

            //check whether installed version of crystal has enum value "ExportFormatType.Text"
            foreach (string oExportFormat in _lstExportFormat)
            {
                if (oExportFormat == ExportFormatType.Text.ToString())
                {
                    _IsCrystal13Installed = true;
                    break;
                }
            }
            //return true, if present
            return _IsCrystal13Installed;
        }

        /// <summary>
        /// Exports the Crystal report as plain text to a temporary file, sends that file to the
        /// default printer once per copy through TextPrinter, and optionally exports a PDF. The
        /// whole load and export is retried up to five times when an error message contains
        /// "logon". The temporary file is deleted in the finally block whether the attempts succeed
        /// or throw.
        /// </summary>
        public static void PrintAsText(TextPrintFormats printFormat, int? pageBreakAt, string reportName, string reportFile,
            int noOfCopy, IReportParameter reportParam, bool generatePDF, string pdfFilePath)
        {
            // WithPageBreak needs pageBreakAt as its LinesPerPage value; NoPageBreak never reads
            // it.
            if (printFormat == TextPrintFormats.WithPageBreak && !pageBreakAt.HasValue)
                throw new Exception("PageBreakAt must be specified when 'WithPageBreak' option is selected.");

            //get the temp file from the windows
            string reportPrintFilePath = Path.GetTempFileName();

            DataSet reportData = new DataSet();
            string rptFile = "";
            IReportDataService reportService = null;
            ReportDocument reportDoc = null;
            XtraReport xtraReportDoc = null;
            int copiesAlreadyPrinted = 0;

            Trace(string.Format("Going to perform common tasks..."));

            // tryCount runs from 1 to maxCount. After a pass, performCleanup true means the pass
            // succeeded and the loop ends; false, set after a logon failure, lets the loop try
            // again.
            int tryCount = 1;
            int maxCount = 5;
            bool performCleanup = true;
            try
            {
            // The for-step increments tryCount and then logs the new number, so this line appears
            // only before the second and later tries. For example, a logon failure on try 1 logs
            // "Attempting Try 2", and PerformCommonTasks then runs again.
            for (; tryCount <= maxCount; tryCount++, Logger.LogToFile(string.Format("Attempting Try {0} to avoid deadlock...", tryCount)))
            {
                performCleanup = true;

                // No contextInfo is passed, so GetReportFilePath receives an empty array. The data
                // and the document are loaded anew on every try.
                PerformCommonTasks(reportName, reportFile, reportParam,
                    out reportService, out reportData, out rptFile, out copiesAlreadyPrinted, out reportDoc, out xtraReportDoc);


                Trace(string.Format("Common tasks performed."));

                try
                {
                    Trace(string.Format("Attempting export to {0}.", reportPrintFilePath));

                    // The two text formats differ only in LinesPerPage: 0 for NoPageBreak, and
                    // pageBreakAt for WithPageBreak. For example, pageBreakAt 66 starts a new page
                    // every 66 lines.
                    if (printFormat == TextPrintFormats.NoPageBreak)
                    {
                        DiskFileDestinationOptions diskFileDestinationOptions = new DiskFileDestinationOptions();
                        diskFileDestinationOptions.DiskFileName = reportPrintFilePath;

                        TextFormatOptions textFormatOptions = new TextFormatOptions();
                        textFormatOptions.CharactersPerInch = 12;
                        textFormatOptions.LinesPerPage = 0;

                        ExportOptions exportOptions = new ExportOptions();
                        exportOptions.ExportDestinationOptions = diskFileDestinationOptions;
                        exportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                        exportOptions.ExportFormatOptions = textFormatOptions;
                        exportOptions.ExportFormatType = ExportFormatType.Text;

                        reportDoc.Export(exportOptions);

                        performCleanup = true;
                    }
                    else if (printFormat == TextPrintFormats.WithPageBreak)
                    {
                        DiskFileDestinationOptions diskFileDestinationOptions = new DiskFileDestinationOptions();
                        diskFileDestinationOptions.DiskFileName = reportPrintFilePath;

                        TextFormatOptions textFormatOptions = new TextFormatOptions();
                        textFormatOptions.CharactersPerInch = 12;
                        textFormatOptions.LinesPerPage = pageBreakAt.Value;

                        ExportOptions exportOptions = new CrystalDecisions.Shared.ExportOptions();
                        exportOptions.ExportDestinationOptions = diskFileDestinationOptions;
                        exportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                        exportOptions.ExportFormatOptions = textFormatOptions;
                        exportOptions.ExportFormatType = ExportFormatType.Text;

                        reportDoc.Export(exportOptions);

                        performCleanup = true;
                    }
                    //sending the report to the printer.
                    PrinterSettings specifiedPrinter = new PrinterSettings();

                    // Sends the same temp file once for each requested copy.
                    for (int copyNo = 0; copyNo < noOfCopy; copyNo++)
                    {
                        TextPrinter.SendFileToPrinter(specifiedPrinter.PrinterName, reportPrintFilePath);
                    }

                    // The PDF comes from the same Crystal document after the text export, and
                    // replaces any file already at pdfFilePath.
                    if (generatePDF)
                    {
                        Trace(string.Format("Export file location: {0}", pdfFilePath));

                        Trace(string.Format("Checking if export file already exists: {0}", File.Exists(pdfFilePath)));

                        if (File.Exists(pdfFilePath))
                        {
                            try
                            {
                                Trace(string.Format("Attempting to delete file at {0}", File.Exists(pdfFilePath)));

                                File.Delete(pdfFilePath);
                            }
                            catch (Exception exp)
                            {
                                string err = string.Format("Error while deleting '{0}'.\n\n Reason: \n\n{1}", pdfFilePath, exp.Message);

                                Logger.LogToFile(err);
                                Logger.LogError(exp);

                                throw;
                            }
                        }

                        try
                        {
                            Trace(string.Format("Attempting export to {0}.", pdfFilePath));

                            reportDoc.ExportToDisk(ExportFormatType.PortableDocFormat, pdfFilePath);

                            Trace(string.Format("Report exported."));
                        }
                        catch (Exception exp)
                        {
                            Logger.LogToFile(string.Format("Error occured while exporting report."));
                            Logger.LogToFile(string.Format("Report file: {0}", rptFile));
                            Logger.LogToFile(string.Format("Export file: {0}", pdfFilePath));
                            Logger.LogError(exp);

                            throw;
                        }
                    }

                    // Reaching this line means the export, the printing and the PDF all succeeded.
                    // Setting maxCount to 0 would also end the loop, but the cleanup block below
                    // breaks out first.
                    maxCount = 0;
                }
                catch (Exception exp)
                {
                    Logger.LogToFile(string.Format("Error occured while exporting report."));

                    // Marks the pass as failed, so the cleanup and break below are skipped and the
                    // loop can run again.
                    performCleanup = false;

                    Logger.LogToFile(string.Format("Report file: {0}", rptFile));
                    Logger.LogToFile(string.Format("Export file: {0}", pdfFilePath));

                    // Only a message containing "logon", matched case-sensitively, leads to a
                    // retry. Every other error, including those rethrown from the nested PDF
                    // blocks, is rethrown at once.
                    if (exp.Message.Contains("logon"))
                    {
                        Logger.LogToFile(
                            string.Format("Database logon failed while Getting...(Try = {0}), (Type = {1})", tryCount,
                                exp.GetType()));

                        Logger.LogError(exp);

                        // tryCount equals maxCount on the fifth try, so five logon failures in a
                        // row end with the last exception rethrown.
                        if (tryCount == maxCount)
                        {
                            Logger.LogToFile(
                                string.Format("Exceeded maximum number of attempts {0}. Could not succeed...", tryCount));

                            throw;
                        }
                        else
                        {
                            // Disposes the failed document and replaces _loadedReportDocs with an
                            // empty dictionary before the next try loads a new document.
                            reportDoc.Dispose();

                            reportDoc = null;

                            _loadedReportDocs = new Dictionary<string, ReportDocument>();
                        }
                    }
                    else
                    {
                        Logger.LogToFile(string.Format("Error occured while exporting report."));
                        Logger.LogToFile(string.Format("Report file: {0}", rptFile));
                        Logger.LogToFile(string.Format("Export file: {0}", pdfFilePath));
                        Logger.LogError(exp);
                        Logger.LogToFile(string.Format("Handling Non Log On exception '{0}'. Exception Message {1}",exp.InnerException, exp.Message));
                        throw;
                    }
                }

                // Runs after a successful pass: it disposes the document and the DataSet, forces a
                // garbage collection and leaves the loop. When the success came on a retry, it
                // also logs which try succeeded.
                if (performCleanup)
                {
                    Logger.LogToFile(string.Format("Performing cleanup of document and dataset on Try {0}.", tryCount));

                    reportDoc.Dispose();

                    reportDoc = null;

                    reportData.Dispose();

                    reportData = null;

                    GC.Collect();

                    Logger.LogToFile(string.Format("Cleanup done on Try {0}.", tryCount));

                    if (tryCount > 1)
                        Logger.LogToFile(string.Format("Get succeeded on Try {0}.", tryCount));

                    break;
                }
            }
            }
            finally
            {
                // Removes the temp file on success and on any rethrown error alike.
                File.Delete(reportPrintFilePath);
            }
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Loads a Crystal report from rptFile, optionally logs a comparison of its tables with the
        /// DataSet, and binds the whole DataSet to the main report and to each subreport. A missing
        /// file throws BLLException, and errors while loading or binding data are logged and
        /// rethrown.
        /// </summary>
        private static ReportDocument GetReportDocument(string reportName, DataSet reportData, string rptFile)
        {

            ReportDocument reportDoc;

            string reportFileName = Path.GetFileName(rptFile);

            Trace(string.Format("Checking if report file exists at {0} : ", File.Exists(rptFile)));

            if (!File.Exists(rptFile))
                throw new BLLException(string.Format("Report file was not found at {0}.", rptFile));
                  
            try
            {
                Trace(string.Format("Loading report document..."));

                reportDoc = new ReportDocument();

                reportDoc.Load(rptFile);

                Trace(string.Format("Report document loaded."));
            }
            catch (Exception exp)
            {
                Logger.LogToFile(string.Format("Error occured while loading report file '{0}'", rptFile));
                Logger.LogError(exp);

                throw;
            }

            // Verification depends on the VerifyReportTables setting. A missing key or the value
            // "0" skips it, "2" logs table names with their fields, and any other value, such as
            // "1", logs table names only.
            if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.VerifyReportTables))
                if(AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.VerifyReportTables].Value != "0")
                    VerifyReportTables(reportName, reportData, reportDoc, AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.VerifyReportTables].Value);

            string action = "";

            try
            {
                Trace(string.Format("Setting data source... {0}", reportData.DataSetName));

                reportDoc.SetDataSource(reportData);

                // Every subreport receives the same full DataSet and looks up its own tables in it
                // by name.
                foreach (ReportDocument rpt in reportDoc.Subreports)
                    rpt.SetDataSource(reportData);
                    

                Trace(string.Format("DataSource set."));
            }
            catch (Exception exp)
            {
                Logger.LogToFile(string.Format("Error occured while setting report data.", rptFile));
                Logger.LogToFile(string.Format("Action: {0}", action));
                Logger.LogError(exp);

                throw;
            }

            return reportDoc;
        }

        /// <summary>
        /// Loads a DevExpress layout from rptFile with LoadLayout and assigns the whole DataSet as
        /// its DataSource. Unlike the Crystal path, it does no table verification and binds no
        /// subreports.
        /// </summary>
        private static XtraReport GetXtraReportDocument(string reportName, DataSet reportData, string rptFile)
        {
            Trace(string.Format("Checking if report file exists at {0} : ", File.Exists(rptFile)));

            if (!File.Exists(rptFile))
                throw new BLLException(string.Format("Report file was not found at {0}.", rptFile));

            XtraReport xReportDoc = new XtraReport();

            try
            {
                Trace(string.Format("Loading report document..."));

                xReportDoc.LoadLayout(rptFile);

                Trace(string.Format("Report document loaded."));
            }
            catch (Exception exp)
            {
                Logger.LogToFile(string.Format("Error occured while loading report file '{0}'", rptFile));
                Logger.LogError(exp);

                throw;
            }

            string action = "";

            try
            {
                Trace(string.Format("Setting data source... {0}", reportData.DataSetName));
                // The print paths later cast this DataSource back to DataSet to refresh its
                // PrintCount table, so it has to stay a DataSet.
                xReportDoc.DataSource = reportData;
                Trace(string.Format("DataSource set."));
            }
            catch (Exception exp)
            {
                Logger.LogToFile(string.Format("Error occured while setting report data.", rptFile));
                Logger.LogToFile(string.Format("Action: {0}", action));
                Logger.LogError(exp);

                throw;
            }

            return xReportDoc;
        }

        /// <summary>
        /// Writes the report's table names and the DataSet's table names to the log, upper-cased,
        /// so the two lists can be compared. At level "2" it also lists each field with its type.
        /// </summary>
        private static void VerifyReportTables(string reportName, DataSet reportData,
            ReportDocument reportDoc, string verifyLevel)
        {
            // Level "2" first runs the whole method at level "1", so the log holds a names-only
            // block followed by a second block that includes the fields.
            if (verifyLevel == "2")
                VerifyReportTables(reportName, reportData, reportDoc, "1");

            Logger.LogSeparator();

            Logger.LogToFile(string.Format("Table verification for report: {0}", reportName));
            Logger.LogToFile(string.Format("Report file: {0}", reportDoc.FileName));

            Logger.LogSeparator();

            try
            {
                // Each indent change is undone in a finally block, so an exception while reading
                // tables leaves Logger.IndentLevel where it started.
                Logger.IndentLevel++;
                {
                    Logger.LogToFile(string.Format("Tables in Report Document:"));

                    foreach (Table repTable in reportDoc.Database.Tables)
                    {
                        Logger.LogToFile("Table Name: " + repTable.Name.ToUpper());

                        if (verifyLevel == "2")
                        {
                            try
                            {
                                Logger.IndentLevel++;

                                foreach (FieldDefinition fd in repTable.Fields)
                                    Logger.LogToFile(string.Format("Field: {0}  {1}", fd.Name.PadRight(25, ' '), fd.ValueType.ToString()));
                            }
                            finally
                            {
                                Logger.IndentLevel--;
                            }
                        }
                    }

                    Logger.LogToFile("");

                    try
                    {
                        // The DataSet tables are indented ten levels deeper than the report
                        // tables, so the two lists appear in visibly separate columns.
                        Logger.IndentLevel += 10;
                        {
                            Logger.LogToFile(string.Format("Tables in Report Data:"));

                            foreach (DataTable dt in reportData.Tables)
                            {
                                Logger.LogToFile("Table Name: " + dt.TableName.ToUpper());

                                if (verifyLevel == "2")
                                {
                                    try
                                    {
                                        Logger.IndentLevel++;

                                        foreach (DataColumn column in dt.Columns)
                                            Logger.LogToFile(string.Format("Field: {0}  {1}", column.ColumnName.PadRight(25, ' '), column.DataType.ToString()));
                                    }
                                    finally
                                    {
                                        Logger.IndentLevel--;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        Logger.IndentLevel -= 10;
                    }
                }
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Writes the copy number, its ordinal word and an Original or Duplicate label into the
        /// table's single row, creating that row on first use. Only copy number 1 is Original. For
        /// example, with copiesAlreadyPrinted 1, the first copy of a new run is number 2 and reads
        /// Second and Duplicate.
        /// </summary>
        private static void LoadPrintSettings(PrintSettings.PrintCountDataTable table, int copyNumber)
        {
            Trace(string.Format("Loading print settings in PrintCount..."));

            PrintSettings.PrintCountRow row;

            if (table.Rows.Count == 0)
            {
                row = table.NewPrintCountRow();
                table.AddPrintCountRow(row);
            }
            else
            {
                row = (PrintSettings.PrintCountRow)table.Rows[0];
            }

            row.CurrentCopy = copyNumber;
            row.CurrentCopyLiteral = GetLiteral(copyNumber);
            if (copyNumber == 1)
                row.CurrentCopyLiteralOrgDup = "Original";
            else
                row.CurrentCopyLiteralOrgDup = "Duplicate";

            // AcceptChanges leaves the row in the Unchanged state before the table is handed to
            // the report.
            table.AcceptChanges();

            Trace(string.Format("Print settings loaded in PrintCount."));
        }

        /// <summary>
        /// Returns an English ordinal word for 1 through 20. Every other number, including 0,
        /// negatives and anything from 21 up, falls to the default; for example, 21 gives "Copy
        /// 21".
        /// </summary>
        private static string GetLiteral(int copyNumber)
        {
            switch (copyNumber)
            {
                case 1:
                    return (string.Format("First"));
                case 2:
                    return (string.Format("Second"));
                case 3:
                    return (string.Format("Third"));
                case 4:
                    return (string.Format("Fourth"));
                case 5:
                    return (string.Format("Fifth"));
                case 6:
                    return (string.Format("Sixth"));
                case 7:
                    return (string.Format("Seventh"));
                case 8:
                    return (string.Format("Eigth"));
                case 9:
                    return (string.Format("Ninth"));
                case 10:
                    return (string.Format("Tenth"));
                case 11:
                    return (string.Format("Eleventh"));
                case 12:
                    return (string.Format("Twelfth"));
                case 13:
                    return (string.Format("Thirteenth"));
                case 14:
                    return (string.Format("Fourteenth"));
                case 15:
                    return (string.Format("Fifteenth"));
                case 16:
                    return (string.Format("Sixteenth"));
                case 17:
                    return (string.Format("Seventeenth"));
                case 18:
                    return (string.Format("Eigteenth"));
                case 19:
                    return (string.Format("Ninetinth"));
                case 20:
                    return (string.Format("Twentieth"));
                default:
                    return (string.Format("Copy " + copyNumber.ToString()));
            }
        }

        /// <summary>
        /// Shared loader used by every public entry point. It validates the name, resolves the data
        /// service from the Unity container under that name, checks the parameter type and fetches
        /// the DataSet. It then settles the report file path, loads the matching engine's document
        /// with the data, and reads how many copies were printed before. On return, exactly one of
        /// reportDoc and xtraReportDoc is non-null.
        /// </summary>
        private static void PerformCommonTasks(string reportName, string reportFile, IReportParameter reportParam,
            out IReportDataService reportService, out DataSet reportData, out string rptFile,
            out int copiesAlreadyPrinted, out ReportDocument reportDoc, out XtraReport xtraReportDoc, params object[] contextInfo)
        {
            if (string.IsNullOrEmpty(reportName))
                throw new BLLException(string.Format("Report name not supplied."));

            // The name is the registration name of IReportDataService in Unity.Instance; an
            // unregistered name throws before any resolve is attempted.
            if (!Unity.Instance.IsRegistered<IReportDataService>(reportName))
                throw new BLLException(string.Format("Report data service not found for '{0}'.", reportName));

            Trace(string.Format("Resolving report data service, RegisteredName = {0}", reportName));

            reportService = Unity.Instance.Resolve<IReportDataService>(reportName);

            Trace(string.Format("ReportDataService resolved."));
            // reportParam must not be null, because GetType is called on it here.
            Trace(string.Format("Checking whether ReportDataService handles parameter type '{0}'.", reportParam.GetType().Name));
            Dictionary<string, Type> dataService = reportService.GetSupportedParameters();

            // Support is checked using the parameter type's short Name as the dictionary key. Two
            // types with the same name in different namespaces therefore pass or fail this check
            // alike.
            if (!dataService.ContainsKey(reportParam.GetType().Name))
                throw new BLLException(string.Format("{0} does not support parameter '{1}'", reportService.GetType().Name, reportParam.GetType().Name));

            Trace(string.Format("Getting report data..."));

            reportData = reportService.GetReportData(reportParam);

            Trace(string.Format("Report data obtained."));

            // A supplied reportFile takes precedence. Only a null or empty one makes the service
            // choose the path, with contextInfo passed through to it.
            if (string.IsNullOrEmpty(reportFile))
            {
                Trace(string.Format("Report file name not supplied. Obtaining report file from ReportDataService..."));

                rptFile = reportService.GetReportFilePath(reportParam, contextInfo);
                Trace(string.Format("Report file obtained. Value: '{0}'", rptFile));
            }
            else
            {
                Trace(string.Format("Report file name supplied. Value: '{0}'", reportFile));

                rptFile = reportFile;
            }

            Trace(string.Format("Getting report document, loaded with report data..."));

            // The engine is chosen by a case-sensitive substring test. Any path containing ".repx"
            // anywhere goes to DevExpress, and everything else, including a path with ".REPX", is
            // loaded as Crystal.
            if(rptFile.Contains(".repx"))
            {
                xtraReportDoc = GetXtraReportDocument(reportName, reportData, rptFile);
                reportDoc = null;
            }
            else
            {
                reportDoc = GetReportDocument(reportName, reportData, rptFile);
                xtraReportDoc = null;
            }

            Trace(string.Format("Report document obtained."));

            Trace(string.Format("Checking if ReportDataService implements IReprintTracking..."));

            // For services that do not implement IReprintTracking, numbering starts at copy 1 on
            // every call, so the first copy is labelled Original each time.
            copiesAlreadyPrinted = 0;

            if (typeof(IReprintTracking).IsAssignableFrom(reportService.GetType()))
            {
                Trace(string.Format("ReportDataService implements IReprintTracking. Getting already printed copies count..."));

                copiesAlreadyPrinted = ((IReprintTracking)reportService).GetPrintedCopiesCount();

                Trace(string.Format("Already printed copies count = {0}", copiesAlreadyPrinted));
            }
            else
            {
                Trace(string.Format("ReportDataService does not implement IReprintTracking."));
            }
        }

        /// <summary>
        /// Writes a line to the log file only when ReportTrace is on, stamped with the current time
        /// in AppContext.ShortDateTimeFormat.
        /// </summary>
        private static void Trace(string text)
        {
            if (!_reportTrace)
                return;

            Logger.LogToFile("REPORT TRACE (ReportManager) " + DateTime.Now.ToString(AppContext.ShortDateTimeFormat) + ": " + text);
        }
        #endregion
        /// <summary>
        /// Parameterless callback type assigned to the viewer's CustomPrintMethod; the private
        /// CustomPrintMethod in this class has the matching signature.
        /// </summary>
        public delegate void PrintDelegate();
    }
}
