/*
 * Drives Crystal Reports preview, printing and PDF export for reports whose data comes from named
 * IReportDataService registrations in the Unity container. Every public entry point reaches
 * PerformCommonTasks. That method checks the parameter type, fetches the data, works out the .rpt
 * path, binds the data to a cached ReportDocument and reads how many copies were already printed.
 * Print first checks the printer, paper size and paper source, then prints one copy at a time,
 * refilling a one-row PrintCount table before each so the report can show copy numbers. Loaded
 * documents stay in a static dictionary for the life of the process, and tracing is fixed once, at
 * type initialization, from the ReportTrace setting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using Microsoft.Practices.Unity;
using System.Data;
using System.IO;
using System.Linq;
using VeldeBex.Reporting;
using System.Drawing.Printing;
using VeldeBex.Core;

namespace VeldeBex.CrystalReports.Infrastructure
{
    public static class ReportManager
    {
        private static object thisLock = new object();
        /// <summary>
        /// Set only by the static constructor and read by both Trace methods and by every
        /// ReportDataServiceBase constructor.
        /// </summary>
        private static bool _reportTrace = false;
        /// <summary>
        /// Keyed by file name without its directory, so two .rpt files with the same name in
        /// different folders share whichever one was loaded first. Entries are never removed, so
        /// each document stays cached for the rest of the process.
        /// </summary>
        private static Dictionary<string, ReportDocument> _loadedReportDocs = new Dictionary<string, ReportDocument>();

        static ReportManager()
        {
            // Only the key's presence counts, not its value: ReportTrace="0" still turns tracing
            // on.
            _reportTrace = AppContext.AppSettings.Settings.AllKeys.Contains("ReportTrace");

            // Remove this setting from applcation settings
            AppContext.AppSettings.Settings.Remove("ReportTrace");
            // The key is removed and saved, so tracing lasts for this run only. It must be added
            // again to trace the next run. Saved only when it was there: Mono's Save writes an
            // unchanged settings file anew without its sections.
            if (_reportTrace)
                AppContext.CurrentConfiguration.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Read by ReportDataServiceBase when each data service is constructed.
        /// </summary>
        public static bool ReportTrace
        {
            get
            {
                return _reportTrace;
            }
        }

        /// <summary>
        /// Returns true when constructing a ReportDocument does not throw; the instance is not
        /// kept.
        /// </summary>
        public static bool IsCrystal10Installed()
        {
            bool retVal = false;

            try
            {

                ReportDocument reportDoc = new ReportDocument();
                retVal = true;
            }
            catch (Exception)
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// An empty report file makes the data service supply the path, and the context passed on
        /// is a single false.
        /// </summary>
        public static void Preview(string reportName, IReportParameter reportParam, bool showAsModal)
        {
            // Call the alternate overload
            Preview(reportName, "", reportParam, showAsModal, new object[] { false });
        }

        /// <summary>
        /// With showAsModal false the call returns as soon as the viewer window is shown, while the
        /// user may still be viewing the report.
        /// </summary>
        public static void Preview(string reportName, string reportFile, 
            IReportParameter reportParam, bool showAsModal, params object[] contextInfo)
        {

            // Read the data
            Trace("Entered Preview mode...");
            DataSet reportData = new DataSet();
            string rptFile = "";
            IReportDataService service = null;
            ReportDocument reportDoc = null;
            int copiesAlreadyPrinted = 0;
            // PerformCommonTasks expects an array of object
            // So use the contextInfo the way client sent
            // No need to create another object array

            // Perform the common tasks
            Trace("Going to perform common tasks...");
            PerformCommonTasks(reportName, reportFile,
                reportParam, out service, out reportData,
                out rptFile, out copiesAlreadyPrinted, out reportDoc, contextInfo);
            Trace("Common tasks performed.");

            Trace("Creating Crystal Report Viewer instance...");
            CrystalReportViewer viewer = new CrystalReportViewer();

            Trace("Setting ReportSource for Creating Crystal Report Viewer.");
            viewer.SetReportSource(reportDoc);
            if (showAsModal)
            {
                Trace("About to show viewer in modal window.");
                viewer.ShowDialog();
            }
            else
            {
                Trace("About to show viewer in non-modal window.");
                viewer.Show();
            }
            Trace("Viewer closed.");
        }

        /// <summary>
        /// Defaults: one copy, the default printer, the printer's own paper size, portrait
        /// orientation and no PDF.
        /// </summary>
        public static void Print(string reportName, IReportParameter reportParam)
        {
            // Call the alternate override
            Print(reportName, "", reportParam, 1, "", "", "P", false, "", new object[] { false });
        }

        public static void Print(string reportName, IReportParameter reportParam,
                                    int noOfCopies, string printerName, string paperSize,
                                    string paperOrientation, bool generatePDF, string pdfFilePath)
        {
            // Call the alternate overload
            Print(reportName, "", reportParam, noOfCopies, printerName,
                paperSize, paperOrientation, generatePDF, pdfFilePath,
                new object[] {false});
        }

        /// <summary>
        /// All printer, paper size and paper source checks run before the data service is called,
        /// so a bad printer or paper name fails without fetching any report data.
        /// </summary>
        public static void Print(string reportName, string reportFile, 
            IReportParameter reportParam, 
            int noOfCopies, string printerName,
            string paperSize, string paperOrientation,
            bool generatePDF, string pdfFilePath, params object[] contextInfo)
        {

            Trace("Entered Print mode...");
            // Zero or a negative count is rejected, e.g. noOfCopies 0 throws before any printer
            // lookup.
            if (noOfCopies <= 0) throw new BLLException(string.Format("Number of copies to print cannot be zero or negative."));

            if (PrinterSettings.InstalledPrinters.Count == 0) throw new BLLException("No printers installed. Cannot print.");

            PrinterSettings printerSettings = new PrinterSettings();
            // An explicit printer name must pass PrinterSettings.IsValid; no fallback to the
            // default printer is tried.
            if (!String.IsNullOrEmpty(printerName))
            {
                Trace(String.Format("Printer name supplied '{0}'", printerName));
                printerSettings.PrinterName = printerName;
                // Validate the printer name
                if (!printerSettings.IsValid)
                    throw new BLLException(String.Format("Invalid printer '{0}' specified.",printerName));
            }
            else
            {
                // Walks the installed printers to find the default one. After the break, settings
                // still holds that printer's name, which is then copied into printerSettings.
                PrinterSettings settings = new PrinterSettings();
                bool defaultPrinterFound = false;
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    settings.PrinterName = printer;
                    if (settings.IsDefaultPrinter)
                    {
                        defaultPrinterFound = true;
                        break;
                    }
                }
                if (!defaultPrinterFound)
                    throw new BLLException(String.Format("Default printer not specified."));
                printerSettings.PrinterName = settings.PrinterName;
            }

            System.Drawing.Printing.PaperSource paperSource = null;
            // The PrinterpaperSource setting is optional. A name matching none of the printer's
            // sources leaves paperSource null and the printer's own source is used, with no error,
            // unlike an unknown paper size.
            if (AppContext.AppSettings.Settings.AllKeys.Contains("PrinterpaperSource"))
            {
                var paperSourceValue = AppContext.AppSettings.Settings["PrinterpaperSource"].Value;
                if (!String.IsNullOrEmpty(paperSourceValue))
                {
                    foreach (System.Drawing.Printing.PaperSource paperSrc in printerSettings.PaperSources)
                    {
                        if (paperSrc.SourceName == paperSourceValue)
                        {
                            paperSource = paperSrc;
                            break;
                        }
                    }
                }
            }

            System.Drawing.Printing.PaperSize paperSzSpecified = null;

            if (!String.IsNullOrEmpty(paperSize))
            {
                Trace(String.Format("Paper size is specified. Scanning paper size {0} in printer.", paperSize));
                bool found = false;
                // Paper names are compared with ==, so the match is exact and case-sensitive.
                foreach (System.Drawing.Printing.PaperSize ps in printerSettings.PaperSizes)
                {
                    if (ps.PaperName == paperSize)
                    {
                        paperSzSpecified = ps;
                        found = true;
                        break;
                    }
                }
                if (!found)
                    throw new BLLException(String.Format("Specified paper size {0} is not available in printer {1}, could not print.",paperSize, printerName));
            }
            else
            {
                Trace(String.Format("Paper size is not specified..."));
            }

            // Read the data
            DataSet reportData = new DataSet();
            string rptFile = "";
            IReportDataService service = null;
            ReportDocument reportDoc = null;
            int copiesAlreadyPrinted = 0;

            // PerformCommonTasks expects an array of object
            // So use the contextInfo the way client sent
            // No need to create another object array

            // Perform the common tasks
            Trace("Performing common tasks...");
            PerformCommonTasks(reportName, reportFile,
                reportParam, out service, out reportData,
                out rptFile, out copiesAlreadyPrinted, out reportDoc, contextInfo);
            Trace("Common tasks performed.");

            Trace("Setting printer settings in report document...");
            reportDoc.PrintOptions.PrinterName = printerSettings.PrinterName;
            if (paperSzSpecified != null)
            {
                Trace(String.Format("Setting paper size in report document...", paperSize));
                // The printer's RawKind number is cast straight to Crystal's PaperSize enum, so
                // the two must use the same numbering for that size.
                reportDoc.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)paperSzSpecified.RawKind;
            }
            // Any value other than exactly "P" gives landscape: "p" or "" both print landscape.
            reportDoc.PrintOptions.PaperOrientation = (paperOrientation == "P") ?
                                            CrystalDecisions.Shared.PaperOrientation.Portrait
                                            : CrystalDecisions.Shared.PaperOrientation.Landscape;

            if (paperSource != null)
            {
                reportDoc.PrintOptions.PaperSource = (CrystalDecisions.Shared.PaperSource)paperSource.RawKind;
            }


            // One table and its single row are reused for every copy; LoadPrintSettings overwrites
            // the row's values each cycle.
            PrintSettings.PrintCountDataTable tblPrint = new PrintSettings.PrintCountDataTable();

            // Print the required number of copies
            for (int noOfCopy = 1; noOfCopy <= noOfCopies; noOfCopy++)
            {
                // Create PrintCount for current copy
                Trace("Loading PrintCount for current cycle Value: "+(noOfCopy + copiesAlreadyPrinted));
                // Copy numbers continue from earlier prints. With copiesAlreadyPrinted 2 and
                // noOfCopies 3, the rows get 3, 4 and 5, that is "Third", "Fourth" and "Fifth",
                // all marked Duplicate.
                LoadPrintSettings(tblPrint, noOfCopy + copiesAlreadyPrinted);

                // Assign data to the PrintCount table in the report
                Trace("Assiging PrintCount to datasource...");
                // The report must define a table named PrintCount; this rebinds it to the
                // refreshed row before each copy so every printout shows its own number.
                reportDoc.Database.Tables["PrintCount"].SetDataSource(tblPrint);

                try
                {
                    Trace("Sending report to printer...");
                    // Prints one copy, uncollated, with page range 0 to 0, which Crystal treats as
                    // all pages.
                    reportDoc.PrintToPrinter(1, false, 0, 0);
                    Trace("Report sent to printer...");
                }
                catch (Exception ex)
                {
                    // Rethrowing stops the loop: copies already sent stay printed, and later
                    // copies and the PDF export do not happen.
                    Logger.LogToFile("Error occured while printing report.");
                    Logger.LogToFile("Report file: "+rptFile);
                    Logger.LogError(ex);
                    throw;
                }

            }

            // Check if export to PDF is also required
            if (generatePDF)
            {
                // The export runs after the loop, so PrintCount still holds the last printed
                // copy's values and the PDF shows that copy's number. Unlike ExportToPDF, an
                // existing file here is always deleted, with no flag to refuse.
                Trace("Export file location: " + pdfFilePath);

                Trace("Checking if export file already exists: " + File.Exists(pdfFilePath));
                if (File.Exists(pdfFilePath))
                {
                    try
                    {
                        Trace("Attempting to delete file at " + pdfFilePath);
                        File.Delete(pdfFilePath);
                    }
                    catch (Exception ex)
                    {
                        string logMessage = String.Format("Error while deleting '{0}'.\n\n Reason: \n\n{1}", pdfFilePath, ex.Message);
                        Logger.LogToFile(logMessage);
                        Logger.LogError(ex);
                        throw;
                    }
                }

                try
                {
                    Trace(String.Format("Attempting export to {0}.", pdfFilePath));
                    reportDoc.ExportToDisk(ExportFormatType.PortableDocFormat, pdfFilePath);
                    Trace("Report exported.");
                }
                catch (Exception ex1)
                {
                    Logger.LogToFile("Error occured while exporting report.");
                    Logger.LogToFile("Report file: "+rptFile);
                    Logger.LogToFile("Export file: "+pdfFilePath);
                    Logger.LogError(ex1);
                    throw;
                }
            }

            // Let memory garbage collector deal with report document
            // Do not dispose it, as it might be reused later.
        }

        /// <summary>
        /// The target path is passed through; the report file is left empty so the data service
        /// supplies it.
        /// </summary>
        public static void ExportToPDF(string reportName, IReportParameter reportParam, string PDFFile, bool deleteTargetIfExists)
        {
            // Call the alternate overload
            ExportToPDF(reportName, "", reportParam, PDFFile, deleteTargetIfExists, new object[] { false });
        }

        public static void ExportToPDF(string reportName, string reportFile, 
            IReportParameter reportParam,
                                        string PDFFile, bool deleteTargetIfExists, params object[] contextInfo)
        {
            // Read the data
            Trace("Entered Export mode...");

            // A path of only spaces counts as missing, e.g. "  " trims to length 0 and throws.
            if (PDFFile.Trim().Length == 0)
                throw new BLLException(string.Format("PDF file path was not specified."));

            Trace("Export file location: " + PDFFile);
            Trace("Checking if PDF file already exists: " + File.Exists(PDFFile));
            // The old file is checked and removed before any report data is fetched, so if a later
            // step throws, no file remains at that path.
            if (File.Exists(PDFFile))
            {
                if (!deleteTargetIfExists)
                    throw new BLLException(String.Format("File already exists at {0}. Cannot export.",PDFFile));

                try
                {
                    Trace("Attempting to delete file at " + PDFFile);
                    File.Delete(PDFFile);
                }
                catch (Exception ex)
                {
                    string logMessage = String.Format("Error while deleting '{0}'.\n\n Reason: \n\n{1}", PDFFile, ex.Message);
                    Logger.LogToFile(logMessage);
                    Logger.LogError(ex);
                    throw;
                }
            }

            DataSet reportData = new DataSet();
            string rptFile = "";
            IReportDataService service = null;
            ReportDocument reportDoc = null;
            int copiesAlreadyPrinted = 0;
            // PerformCommonTasks expects an array of object
            // So use the contextInfo the way client sent
            // No need to create another object array

            // Perform the common tasks
            Trace("Going to perform common tasks...");
            PerformCommonTasks(reportName, reportFile,
                reportParam, out service, out reportData,
                out rptFile, out copiesAlreadyPrinted, out reportDoc, contextInfo);
            Trace("Common tasks performed.");

            try
            {
                Trace("Attempting export to " + PDFFile + ".");
                // No PrintCount row is loaded on this path, so the report sees the PrintCount
                // table as GetReportData left it: the empty table added there, unless a custom
                // loader filled it.
                reportDoc.ExportToDisk(ExportFormatType.PortableDocFormat, PDFFile);
                Trace("Report exported.");
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Error occured while exporting to PDF file.");
                Logger.LogToFile("Report file: " + rptFile);
                Logger.LogToFile("PDF file: " + PDFFile);
                Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs in a fixed order: check the file exists, take the cached document or load a new
        /// one, optionally log table lists, then bind reportData. The binding happens on every
        /// call, so a cached document always gets the current call's data.
        /// </summary>
        private static ReportDocument GetReportDocument(string reportName, DataSet reportData, string rptFile)
        {
            ReportDocument report;

            // Throw exception if the 
            // Report file is not available
            string rptFileNameOnly = Path.GetFileName(rptFile);

            Trace("Checking if report file exists at " + rptFile + " : "
                                                    + File.Exists(rptFile));
            // The full path is checked on every call, even when a document with the same file name
            // is already cached.
            if (!File.Exists(rptFile))
                throw new BLLException("Report file was not found at " + rptFile + ".");

            try
            {
                // Now load the report file
                if (_loadedReportDocs.ContainsKey(rptFileNameOnly))
                {
                    Trace("Loading report document...");
                    // A cached document keeps the print options that earlier Print calls set on
                    // it.
                    report = _loadedReportDocs[rptFileNameOnly];
                    Trace("Report document loaded.");
                }
                else
                {
                    Trace("Creating and loading report document...");
                    report = new ReportDocument();
                    report.Load(rptFile);
                    // Cached only after Load succeeds, so a file that fails to load is tried again
                    // on the next call.
                    _loadedReportDocs.Add(rptFileNameOnly, report);
                    Trace("Report document loaded.");
                }
            }
            catch (Exception exCrystal)
            {
                Logger.LogToFile("Error occured while loading report file '" + rptFile + "'");
                Logger.LogError(exCrystal);
                throw;
            }

            // Verification only writes lists to the log; it neither compares nor throws. "0" or a
            // missing key turns it off. "2" adds field lists, and any other value, such as "1" or
            // "yes", logs table names only.
            if (AppContext.AppSettings.Settings.AllKeys.Contains("VerifyReportTables"))
                if (AppContext.AppSettings.Settings["VerifyReportTables"].Value != "0")
                    VerifyReportTables(reportName, reportData, report, AppContext.AppSettings.Settings["VerifyReportTables"].Value);
            string actionToBePerformed = "";
            try
            {
                Trace("Setting data source... " + reportData.DataSetName);
                // Passing the whole DataSet binds every table by name, including the PrintCount
                // table added by the data service.
                report.SetDataSource(reportData);
                Trace("DataSource set.");
            }
            catch (Exception exCrystal)
            {
                Logger.LogToFile("Error occured while setting report data.");
                Logger.LogToFile("Action: " + actionToBePerformed);
                Logger.LogError(exCrystal);
                throw;
            }

            return report;
        }

        /// <summary>
        /// Level "2" first recurses with "1", so the log gets one block of table names and then a
        /// second block with the fields of each table.
        /// </summary>
        private static void VerifyReportTables(string reportName, DataSet reportData, 
                                                ReportDocument reportDoc, string verifyLevel)
        {
            // For verification level 2 also compare field and object names
            // Verification level 1 = Only match table names
            // Verification level 2 = Match both table and field names
            if (verifyLevel == "2")
                VerifyReportTables(reportName,reportData, reportDoc, "1");


            Logger.LogSeparator();

            Logger.LogToFile(string.Format("Table verification for report: {0}", reportName));
            Logger.LogToFile(String.Format("Report file: {0}", reportDoc.FileName));
            
            Logger.LogSeparator();
            try
            {
                // Each indent change is undone in a finally block, so an exception from Crystal or
                // the logger does not leave later log lines shifted.
                Logger.IndentLevel++;
                Logger.LogToFile(string.Format("Tables in Report Document:"));
                foreach (Table t in reportDoc.Database.Tables)
                {
                    Logger.LogToFile("Table Name: " + t.Name.ToUpper());
                    if (verifyLevel == "2")
                    {
                        try
                        {
                            Logger.IndentLevel++;
                            foreach (FieldDefinition field in t.Fields)
                                Logger.LogToFile(String.Format("Field: {0}  {1}",
                                                                field.Name.PadRight(25, ' '),
                                                                field.ValueType.ToString()));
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
                    // Data tables are shifted ten levels further than report tables so the two
                    // lists stand apart in the log.
                    Logger.IndentLevel += 10;
                    Logger.LogToFile(string.Format("Tables in Report Data:"));
                    foreach (DataTable t in reportData.Tables)
                    {
                        Logger.LogToFile("Table Name: " + t.TableName.ToUpper());
                        if (verifyLevel == "2")
                        {
                            try
                            {
                                Logger.IndentLevel++;
                                foreach (DataColumn col in t.Columns)
                                    Logger.LogToFile(String.Format("Field: {0}  {1}",
                                                                    col.ColumnName.PadRight(25, ' '),
                                                                    col.DataType.ToString()));
                            }
                            finally
                            {
                                Logger.IndentLevel--;
                            }
                        }
                    }
                }
                finally
                {
                    Logger.IndentLevel -= 10;
                }
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Keeps exactly one row in the table. The first call creates it and accepts it; later
        /// calls only overwrite its fields.
        /// </summary>
        private static void LoadPrintSettings(PrintSettings.PrintCountDataTable table, int copyNumber)
        {
            Trace("Loading print settings in PrintCount...");
            PrintSettings.PrintCountRow row;
            if (table.Rows.Count == 0)
            {
                row = table.NewPrintCountRow();
                table.AddPrintCountRow(row);
                table.AcceptChanges();
            }
            else
            {
                row = (PrintSettings.PrintCountRow)table.Rows[0];
            }

            row.CurrentCopy = copyNumber;
            row.CurrentCopyLiteral = GetLiteral(copyNumber);

            // Only copy number 1 is "Original". When copiesAlreadyPrinted is above zero, every
            // copy of the run is "Duplicate".
            if (copyNumber == 1)
                row.CurrentCopyLiteralOrgDup = "Original";
            else
                row.CurrentCopyLiteralOrgDup = "Duplicate";
            Trace("Print settings loaded in PrintCount.");
        }


        /// <summary>
        /// Words cover 1 through 20; anything else, including 0 or negatives, falls to the default,
        /// e.g. 21 gives "Copy 21" and 0 gives "Copy 0".
        /// </summary>
        private static string GetLiteral(int copyNumber)
        {
            switch (copyNumber)
            {
                case 1:
                    return ("First");
                case 2:
                    return ("Second");
                case 3:
                    return ("Third");
                case 4:
                    return ("Fourth");
                case 5:
                    return ("Fifth");
                case 6:
                    return ("Sixth");
                case 7:
                    return ("Seventh");
                case 8:
                    return ("Eigth");
                case 9:
                    return ("Ninth");
                case 10:
                    return ("Tenth");
                case 11:
                    return ("Eleventh");
                case 12:
                    return ("Twelfth");
                case 13:
                    return ("Thirteenth");
                case 14:
                    return ("Fourteenth");
                case 15:
                    return ("Fifteenth");
                case 16:
                    return ("Sixteenth");
                case 17:
                    return ("Seventeenth");
                case 18:
                    return ("Eigteenth");
                case 19:
                    return ("Ninetinth");
                case 20:
                    return ("Twentieth");
                default:
                    return ("Copy " + copyNumber);
            }
        }

        // This method is called by
        // Both Print and Preview methods
        // We have externalized it here, to
        // Eliminate code duplication
        private static void PerformCommonTasks(string reportName, string reportFile,
            IReportParameter reportParam, out IReportDataService reportService,
            out DataSet reportData, out string rptFile, out int copiesAlreadyPrinted,
            out ReportDocument reportDoc, params object[] contextInfo)
        {
            // Now resolve the report file to call
            if (string.IsNullOrEmpty(reportName))
                throw new BLLException(string.Format("Report name not supplied."));

            // Also used by ExportToPDF. The registration is checked by name first so that a
            // missing service surfaces as a BLLException naming the report rather than a container
            // error.
            if (Unity.Instance.IsRegistered<IReportDataService>(reportName) == false)
                throw new BLLException(String.Format("Report data service not found for '{0}'.",reportName));

            Trace("Resolving report data service, RegisteredName = " + reportName);
            reportService = Unity.Instance.Resolve<IReportDataService>(reportName);

            Trace("ReportDataService resolved.");
            Trace(String.Format("Checking whether ReportDataService handles parameter type '{0}'.",
                            reportParam.GetType().Name));
            // The parameter is matched by its short type name only, so a parameter of class A.B.C
            // is looked up as key "C", and classes with the same name in different namespaces pass
            // alike.
            Dictionary<string, Type> supportedTypes = reportService.GetSupportedParameters();
            if (!supportedTypes.ContainsKey(reportParam.GetType().Name))
                throw new BLLException(String.Format("{0} does not support parameter '{1}'",
                                                reportService.GetType().Name,
                                                reportParam.GetType().Name));

            // ====================================
            // Fetch the report data
            // ===================================
            Trace("Getting report data...");
            // Data is fetched before the file path is resolved, so GetReportFilePath always runs
            // after the data service has loaded its data.
            reportData = reportService.GetReportData(reportParam);
            Trace("Report data obtained.");

            // ==============================================
            // Now find the report file path
            // Before that, check if the file name has been
            // supplied by the client
            // If not, ask the report service to supply a
            // report file path
            // ==============================================
            if (String.IsNullOrEmpty(reportFile))
            {
                Trace("Report file name not supplied. Obtaining report file from ReportDataService...");
                // First load the report file and then set its data source
                rptFile = reportService.GetReportFilePath(reportParam, contextInfo);
                Trace(String.Format("Report file obtained. Value: '{0}'", rptFile));

            }
            else
            {
                Trace(String.Format("Report file name supplied. Value: '{0}'", reportFile));
                // A supplied file is used as given, and the data service's GetReportFilePath is
                // not called.
                rptFile = reportFile;
            }

            Trace("Getting report document, loaded with report data...");
            // Sends the resolved data and path to GetReportDocument, which returns the bound
            // document used by Preview, Print and ExportToPDF.
            reportDoc = GetReportDocument(reportName, reportData, rptFile);
            Trace("Report document obtained.");

            // ==============================================
            // Check if report data service implements
            // IReprintTracking interface
            // If yes, get the number of copies already print
            // so that we can reflect the correct PrintCount
            // ==============================================
            Trace("Checking if ReportDataService implements IReprintTracking...");
            // Read after the document is ready. It stays 0 for services without IReprintTracking,
            // so their first printed copy is always numbered 1.
            copiesAlreadyPrinted = 0;
            if (typeof(IReprintTracking).IsAssignableFrom(reportService.GetType()))
            {
                Trace("ReportDataService implements IReprintTracking. Getting already printed copies count...");
                copiesAlreadyPrinted = ((IReprintTracking)reportService).GetPrintedCopiesCount();
                Trace(String.Format("Already printed copies count = {0}", copiesAlreadyPrinted));
            }
            else
            {
                Trace(String.Format("ReportDataService does not implement IReprintTracking."));
            }
        }

        /// <summary>
        /// Same gate as the data-service trace, but the timestamp uses a fixed format with
        /// milliseconds, e.g. "03/04/2020 02:05:09.123 PM".
        /// </summary>
        private static void Trace(string text)
        {
            if (!_reportTrace) return;

            Logger.LogToFile("REPORT TRACE (ReportManager) " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + ": " + text);
        }
    }
}
