/*
 * Loads a report layout, either Crystal .rpt or DevExpress .repx, from the application report
 * folder. It fills the layout with a DataSet fetched through an Oracle or SQL Server data-access
 * object, chosen from the DatabaseType setting. The filled report is then printed, exported to
 * disk, printed as plain text, or returned as a PDF stream. LoadReportDocument is the shared step:
 * it fills _reportDoc or _xtraReportDoc, which Print, the name-based Export, PrintAsText and
 * GetReportStreamFromReportDocument then read. After a Crystal print or export, the document is
 * closed and replaced with a new empty ReportDocument, so the same instance can load another
 * report. Both Export overloads take the same lock; Print and PrintAsText do not.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using TORDARIX.Report.DataAccess.Oracle;
using TORDARIX.Report.Infrastructure;
using static TORDARIX.Report.PrintSettings;

namespace TORDARIX.Report
{
    public class TORDARIXReportDocument
    {
        /// <summary>
        /// Crystal document that LoadReportDocument loads into. Print and Export close it and swap
        /// in a new empty one when they finish.
        /// </summary>
        private CrystalDecisions.CrystalReports.Engine.ReportDocument _reportDoc;
        /// <summary>
        /// Fixed in the constructor; it decides which of the two data-access fields is created and
        /// used.
        /// </summary>
        private DBTypes _dbType;
        /// <summary>
        /// True when the object was built on a thread serving an ASP.NET request.
        /// </summary>
        private bool _isRunningInWebContext;

        /// <summary>
        /// Set only by LoadReportDocument for file names containing ".repx".
        /// GetReportStreamFromReportDocument uses whether it is null to pick the exporter.
        /// </summary>
        private DevExpress.XtraReports.UI.XtraReport _xtraReportDoc = null;

        /// <summary>
        /// Only one of these two is created, matching _dbType; the other stays null.
        /// </summary>
        private DataAccess.Oracle.ReportDataAccess _DALORA = null;
        private DataAccess.SQL.ReportDataAccess _DALSQL = null;
        /// <summary>
        /// Input values that Print, the name-based Export and PrintAsText pass to the data
        /// procedure.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> _param = null;
        /// <summary>
        /// Trace writes to the log only while this is true.
        /// </summary>
        private bool _reportTrace = false;
        /// <summary>
        /// Held for the whole of either Export overload, so two threads cannot interleave loading
        /// and closing the shared _reportDoc.
        /// </summary>
        private readonly object thisLock = new object();

        public TORDARIXReportDocument()
        {
            // HttpContext.Current is non-null only on a thread handling a web request.
            _isRunningInWebContext = HttpContext.Current != null;
            // Start creating the report
            _reportDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            // Compared in upper case, so "oracle" or "Oracle" also select Oracle. Any other value
            // selects SQL Server.
            if (Infrastructure.AppContext.AppSettings.Settings["DatabaseType"].Value.ToUpper() == "ORACLE")
                _dbType = DBTypes.Oracle;
            else
                _dbType = DBTypes.SQLServer;

            if (_dbType == DBTypes.Oracle)
                _DALORA = new DataAccess.Oracle.ReportDataAccess();
            else
                _DALSQL = new DataAccess.SQL.ReportDataAccess();
            // Starts empty, so a report is run with no inputs unless the caller fills Parameters
            // first.
            _param = new Dictionary<string, object>();
        }

        public CrystalDecisions.CrystalReports.Engine.ReportDocument ReportDoc
        {
            // Get the report document associated with this object.
            get {
                return _reportDoc;
            }
        }
        public DevExpress.XtraReports.UI.XtraReport XtraReportDoc
        {
            get
            {
                return _xtraReportDoc;
            }
        }
        public System.Collections.Generic.Dictionary<string, object> Parameters {
            get { return _param; }
            set { _param = value; }
        }
        /// <summary>
        /// Resolves the printer and the optional paper size first, then loads the report and sets
        /// printer options on whichever document type the file name selects. It then prints one
        /// copy per loop pass, refreshing the PrintCount table before each pass, so that a report
        /// can label each copy. All of the checks run before any data is fetched.
        /// </summary>
        public void Print(int noOfCopies, string printerName, string paperSize, string paperOrientation, string reportDatasourceName, string reportFileName)
        {
            #region "Validations"

            Trace(string.Format("Entered Print mode..."));
            // Zero or negative copy counts are rejected before any printer lookup.
            if (noOfCopies <= 0)
                throw new Exception(string.Format("Number of copies to print cannot be zero or negative."));

            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
                throw new Exception("No printers installed. Cannot print.");

            // A new PrinterSettings starts out pointing at the system default printer; the
            // branches below set its name explicitly either way.
            PrinterSettings printerSettings = new PrinterSettings();
            if (!string.IsNullOrEmpty(printerName))
            {
                Trace(string.Format("Printer name supplied '{0}'", printerName));
                printerSettings.PrinterName = printerName;
                // IsValid is false when the name matches no installed printer.
                if (!printerSettings.IsValid)
                    throw new Exception(string.Format("Invalid printer '{0}' specified.", printerName));
            }
            else
            {
                PrinterSettings defaultPrinterSettings = new PrinterSettings();
                bool defaultPrinterFound = false;
                // Points one settings object at each installed printer in turn and stops at the
                // first that reports itself as the default. If no printer qualifies, the exception
                // below is thrown.
                foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    defaultPrinterSettings.PrinterName = printer;
                    if (defaultPrinterSettings.IsDefaultPrinter)
                    {
                        defaultPrinterFound = true;
                        break;
                    }
                }

                if (!defaultPrinterFound)
                    throw new Exception(string.Format("Default printer not specified."));

                printerSettings.PrinterName = defaultPrinterSettings.PrinterName;
            }

            // Stays null when no size is given. Both document branches then leave the layout's own
            // paper setting unchanged.
            PaperSize paperSizeObj = null;
            if (!string.IsNullOrEmpty(paperSize))
            {
                bool paperFound = false;
                foreach (System.Drawing.Printing.PaperSize sizeObj in printerSettings.PaperSizes)
                {

                    // An exact, case-sensitive match against the names the chosen printer reports.
                    if (sizeObj.PaperName == paperSize)
                    {
                        paperSizeObj = sizeObj;
                        paperFound = true;
                        break;
                    }
                }
                if (!paperFound)
                    throw new Exception(string.Format("Specified paper size {0} is not available in printer {1}, could not print.", paperSize, printerName));
            }
            else
            {
                Trace(string.Format("Paper size is not specified..."));
            }


            #endregion

            # region "Prepare release report"

            DataSet ds = new DataSet();
            string fileFullPath = "";
            CrystalDecisions.CrystalReports.Engine.ReportDocument rep = null;
            XtraReport XtraReportDoc = null;
            ReportPrintTool printTool = null;
            // Stays 0, so each copy number is simply i. For example, noOfCopies = 3 gives copies
            // 1, 2 and 3, labelled "Original", "Duplicate" and "Duplicate".
            int cycleNo = 0;


            Trace(string.Format("Getting report data..."));

            // Layout and data are loaded here only when the database is Oracle. On SQL Server the
            // method works with whatever ReportDoc or XtraReportDoc already hold.
            if (_dbType == DBTypes.Oracle)
            {
                LoadReportDocument(reportDatasourceName, Parameters, reportFileName);
                if (string.IsNullOrEmpty(reportFileName))
                    throw new Exception(string.Format("Report name not supplied."));
            }
            Trace(string.Format("Report data obtained."));

            // The extension is matched anywhere in the name, not only at the end. A name with
            // neither extension leaves both locals null.
            if (reportFileName.Contains(".rpt"))
            {
                Trace(string.Format("Getting report document, loaded with report data..."));
                rep = this.ReportDoc;
                Trace(string.Format("Report document obtained."));
            }
            else if (reportFileName.Contains(".repx"))
            {
                Trace(string.Format("Getting report document, loaded with report data..."));
                XtraReportDoc = this.XtraReportDoc;
                Trace(string.Format("Report document obtained."));
            }
            Trace(string.Format("Setting printer settings in report document..."));

            // This branch keys on the local, which is set only for .repx files.
            if (XtraReportDoc != null)
            {
                Trace(string.Format("Setting printername '{0}' in report document...", paperOrientation));
                XtraReportDoc.PrinterName = printerSettings.PrinterName;
                XtraReportDoc.ShowPrintMarginsWarning = false;
                if (paperSizeObj != null)
                {
                    Trace(string.Format("Setting paper kind '{0}' in report document...", paperSizeObj.Kind.ToString()));
                    // Uses the Kind of the PaperSize found on the chosen printer.
                    XtraReportDoc.PaperKind = paperSizeObj.Kind;
                }

                // The print tool is built once and reused for every copy in the loop below.
                printTool = new ReportPrintTool(XtraReportDoc);

                Trace(string.Format("Setting paper orientation '{0}' in report document...", paperOrientation));
                // Only "P" gives portrait; any other value, including null or empty, gives
                // landscape.
                XtraReportDoc.Landscape = (paperOrientation == "P" ? false : true);
            }
            else
            {
                Trace(string.Format("Setting printername '{0}' in report document...", paperOrientation));

                rep.PrintOptions.PrinterName = printerSettings.PrinterName;

                if (paperSizeObj != null)
                {
                    Trace(string.Format("Setting paper size in report document..."));

                    // The printer's raw paper kind number is cast as-is into Crystal's PaperSize
                    // enum.
                    rep.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)paperSizeObj.RawKind;
                }

                // As in the DevExpress branch, only "P" gives portrait.
                rep.PrintOptions.PaperOrientation = (paperOrientation == "P" ? CrystalDecisions.Shared.PaperOrientation.Portrait : CrystalDecisions.Shared.PaperOrientation.Landscape);
            }
            // One table is reused for all copies; LoadPrintSettings keeps it at a single row.
            PrintSettings.PrintCountDataTable PrintCountDT = new PrintSettings.PrintCountDataTable();

            // Each pass prints exactly one copy, so the PrintCount row can differ from copy to
            // copy.
            for (int i = 1; i <= noOfCopies; i++)
            {
                Trace(string.Format("Loading PrintCount for current cycle Value: {0}", i + cycleNo));
                LoadPrintSettings(PrintCountDT, i + cycleNo);

                Trace(string.Format("Assiging PrintCount to datasource..."));


                if (XtraReportDoc != null)
                {
                    // DataSource is the DataSet that LoadReportDocument assigned. It must contain
                    // a table named "PrintCount", or Tables[...] returns null and the next line
                    // throws.
                    DataSet XtraReportdataSetObj = (DataSet)XtraReportDoc.DataSource;
                    // Clearing before the merge replaces the previous copy's row instead of adding
                    // a second one.
                    XtraReportdataSetObj.Tables["PrintCount"].Clear();
                    XtraReportdataSetObj.Tables["PrintCount"].Merge(PrintCountDT);
                }
                else
                {
                    // The Crystal report takes the table object itself as the data for its
                    // PrintCount table.
                    rep.Database.Tables["PrintCount"].SetDataSource(PrintCountDT);
                }



                try
                {

                    if (XtraReportDoc != null)
                    {
                        Trace(string.Format("Sending report to printer..."));
                        // CreateDocument rebuilds the pages so the merged PrintCount values appear
                        // on this copy.
                        XtraReportDoc.CreateDocument();
                        printTool.Print();
                        Trace(string.Format("Report sent to printer..."));
                    }
                    else
                    {
                        Trace(string.Format("Sending report to printer..."));
                        // Arguments: one copy, not collated, start and end page 0, which Crystal
                        // treats as all pages.
                        rep.PrintToPrinter(1, false, 0, 0);
                        Trace(string.Format("Report sent to printer..."));
                    }
                }
                catch (Exception err)
                {
                    Logger.LogToFile(string.Format("Error occured while printing report."));
                    Logger.LogToFile(string.Format("Report file: {0}", fileFullPath));
                    Logger.LogError(err);
                    // Rethrowing stops the loop, so copies after the failing one are not printed,
                    // and the cleanup below is skipped.
                    throw;
                }

            }

            // For Crystal, a new empty ReportDocument replaces the closed one, so a later
            // LoadReportDocument on this instance has an object to load into.
            if (XtraReportDoc != null)
            {
                XtraReportDoc.Dispose();
            }
            else
            {
                rep.Close();
                rep.Dispose();
                _reportDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            }
            #endregion
        }
        /// <summary>
        /// Exports through the Crystal document only, after loading it by data source name with the
        /// current Parameters. An existing target file is either deleted first or causes an
        /// exception, depending on deleteTargetIfExists.
        /// </summary>
        public void Export(ExportFormats exportFormat, string reportDatasourceName, string reportFile, string exportFile, bool deleteTargetIfExists)
        {
            lock (thisLock)
            {
                string fileFullPath = "";
                Trace(string.Format("Entered Export mode..."));

                #region "Validations"


                // Whitespace-only paths count as empty. A null path throws from Trim before the
                // check.
                if (exportFile.Trim().Length == 0)
                    throw new Exception(string.Format("Export file path was not specified."));

                Trace(string.Format("Export file location: {0}", exportFile));
                Trace(string.Format("Checking if export file already exists: {0}", File.Exists(exportFile)));

                // Deleting runs before any data is fetched, so an export that later fails still
                // leaves the old file removed.
                if (File.Exists(exportFile))
                {
                    if (!deleteTargetIfExists)
                        throw new Exception(string.Format("File already exists at {0}. Cannot export.", exportFile));

                    try
                    {
                        Trace(string.Format("Attempting to delete file at {0}", File.Exists(exportFile)));
                        File.Delete(exportFile);
                    }
                    catch (Exception err)
                    {
                        string errMessage = string.Format("Error while deleting '{0}'.\n\n Reason: \n\n", exportFile, err.Message);
                        Logger.LogToFile(errMessage);
                        Logger.LogError(err);
                        throw;
                    }
                }
                #endregion

                #region "Prepare release report"

                DataSet ds = new DataSet();

                string repFile = "";

                #region "Now validate required inputs"

                // Runs the data procedure and loads the layout into _reportDoc. Exports below read
                // ReportDoc, so only .rpt layouts produce output here.
                LoadReportDocument(reportDatasourceName, Parameters, reportFile);

                #endregion "Now validate required inputs"

                #endregion



                #region "Finally attempt export"

                try
                {
                    Trace(string.Format("Attempting export to {0}.", exportFile));

                    // An ExportFormats value not handled in this chain writes nothing, but the
                    // document is still closed and replaced.
                    if (exportFormat == ExportFormats.Excel)
                        ReportDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.Excel, exportFile);
                    else if (exportFormat == ExportFormats.PDF)
                        ReportDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, exportFile);
                    else if (exportFormat == ExportFormats.Word)
                        ReportDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.WordForWindows, exportFile);
                    else if (exportFormat == ExportFormats.TextForThermal)
                    {
                        CrystalDecisions.Shared.DiskFileDestinationOptions diskOpts = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                        diskOpts.DiskFileName = exportFile;

                        CrystalDecisions.Shared.TextFormatOptions txtOpts = new CrystalDecisions.Shared.TextFormatOptions();
                        // Both text formats use 12 characters per inch. LinesPerPage 0 gives one
                        // continuous page for thermal output, while the dot-matrix branch below
                        // breaks every 60 lines.
                        txtOpts.CharactersPerInch = 12;
                        txtOpts.LinesPerPage = 0;

                        CrystalDecisions.Shared.ExportOptions ExportOpts = new CrystalDecisions.Shared.ExportOptions();
                        ExportOpts.ExportDestinationOptions = diskOpts;
                        ExportOpts.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                        ExportOpts.ExportFormatOptions = txtOpts;
                        ExportOpts.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.Text;

                        ReportDoc.Export(ExportOpts);
                    }
                    else if (exportFormat == ExportFormats.TextForDotMatrix)
                    {
                        CrystalDecisions.Shared.DiskFileDestinationOptions diskOpts = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                        diskOpts.DiskFileName = exportFile;

                        CrystalDecisions.Shared.TextFormatOptions txtOpts = new CrystalDecisions.Shared.TextFormatOptions();
                        txtOpts.CharactersPerInch = 12;
                        txtOpts.LinesPerPage = 60;

                        CrystalDecisions.Shared.ExportOptions ExportOpts = new CrystalDecisions.Shared.ExportOptions();
                        ExportOpts.ExportDestinationOptions = diskOpts;
                        ExportOpts.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                        ExportOpts.ExportFormatOptions = txtOpts;
                        ExportOpts.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.Text;

                        ReportDoc.Export(ExportOpts);
                    }
                    Trace(string.Format("Report exported."));
                    // Closing and replacing the document after a successful export frees the
                    // loaded report and lets this instance be reused.
                    ReportDoc.Close();
                    ReportDoc.Dispose();
                    _reportDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                }
                catch (Exception err)
                {
                    Logger.LogToFile(string.Format("Error occured while exporting report."));
                    Logger.LogToFile(string.Format("Report file: {0}", repFile));
                    Logger.LogToFile(string.Format("Export file: {0}", exportFile));
                    Logger.LogError(err);
                    // On failure the document is left loaded, and the exception goes to the caller
                    // after logging.
                    throw;
                }

                #endregion
            }
        }

        /// <summary>
        /// Takes the DataSet from the caller instead of running a data procedure, so Parameters and
        /// the database type play no part. The file must be a Crystal layout, because it is loaded
        /// straight into _reportDoc.
        /// </summary>
        public void Export(ExportFormats exportFormat, System.Data.DataSet reportDatasource, string reportFile, string exportFile, bool deleteTargetIfExists)
        {
            lock (thisLock)
            {
                Trace(string.Format("Entered Export mode..."));

                #region "Validations"


                if (exportFile.Trim().Length == 0)
                    throw new Exception(string.Format("Export file path was not specified."));

                Trace(string.Format("Export file location: {0}", exportFile));
                Trace(string.Format("Checking if export file already exists: {0}", File.Exists(exportFile)));

                if (File.Exists(exportFile))
                {
                    if (!deleteTargetIfExists)
                        throw new Exception(string.Format("File already exists at {0}. Cannot export.", exportFile));

                    try
                    {
                        Trace(string.Format("Attempting to delete file at {0}", File.Exists(exportFile)));
                        File.Delete(exportFile);
                    }
                    catch (Exception err)
                    {
                        string errMessage = string.Format("Error while deleting '{0}'.\n\n Reason: \n\n", exportFile, err.Message);
                        Logger.LogToFile(errMessage);
                        Logger.LogError(err);
                        throw;
                    }
                }
                #endregion

                #region "Prepare release report"

                DataSet ds = new DataSet();

                // reportFile is resolved relative to the application report folder, as in
                // LoadReportDocument.
                string repFile = System.IO.Path.Combine(Infrastructure.AppContext.ApplicationReportPath, reportFile);


                #region "Now validate required inputs"

                if (!File.Exists(repFile))
                    throw new Exception(string.Format("Report file was not found at {0}.", repFile));

                // Load must come before SetDataSource, because binding applies to the layout just
                // loaded.
                this._reportDoc.Load(repFile);
                this._reportDoc.SetDataSource(reportDatasource);

                // Each subreport gets the same DataSet, so it must hold every table that the main
                // report and its subreports use.
                foreach (CrystalDecisions.CrystalReports.Engine.ReportDocument subReport in _reportDoc.Subreports)
                {
                    subReport.SetDataSource(reportDatasource);
                }

                #endregion "Now validate required inputs"



                #endregion



                #region "Finally attempt export"

                try
                {
                    Trace(string.Format("Attempting export to {0}.", exportFile));

                    if (exportFormat == ExportFormats.Excel)
                        ReportDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.Excel, exportFile);
                    else if (exportFormat == ExportFormats.PDF)
                        ReportDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, exportFile);
                    else if (exportFormat == ExportFormats.Word)
                        ReportDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.WordForWindows, exportFile);
                    else if (exportFormat == ExportFormats.TextForThermal)
                    {
                        CrystalDecisions.Shared.DiskFileDestinationOptions diskOpts = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                        diskOpts.DiskFileName = exportFile;

                        CrystalDecisions.Shared.TextFormatOptions txtOpts = new CrystalDecisions.Shared.TextFormatOptions();
                        txtOpts.CharactersPerInch = 12;
                        txtOpts.LinesPerPage = 0;

                        CrystalDecisions.Shared.ExportOptions ExportOpts = new CrystalDecisions.Shared.ExportOptions();
                        ExportOpts.ExportDestinationOptions = diskOpts;
                        ExportOpts.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                        ExportOpts.ExportFormatOptions = txtOpts;
                        ExportOpts.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.Text;

                        ReportDoc.Export(ExportOpts);
                    }
                    else if (exportFormat == ExportFormats.TextForDotMatrix)
                    {
                        CrystalDecisions.Shared.DiskFileDestinationOptions diskOpts = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                        diskOpts.DiskFileName = exportFile;

                        CrystalDecisions.Shared.TextFormatOptions txtOpts = new CrystalDecisions.Shared.TextFormatOptions();
                        txtOpts.CharactersPerInch = 12;
                        txtOpts.LinesPerPage = 60;

                        CrystalDecisions.Shared.ExportOptions ExportOpts = new CrystalDecisions.Shared.ExportOptions();
                        ExportOpts.ExportDestinationOptions = diskOpts;
                        ExportOpts.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                        ExportOpts.ExportFormatOptions = txtOpts;
                        ExportOpts.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.Text;

                        ReportDoc.Export(ExportOpts);
                    }
                    Trace(string.Format("Report exported."));
                    ReportDoc.Close();
                    ReportDoc.Dispose();
                    _reportDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                }
                catch (Exception err)
                {
                    Logger.LogToFile(string.Format("Error occured while exporting report."));
                    Logger.LogToFile(string.Format("Report file: {0}", repFile));
                    Logger.LogToFile(string.Format("Export file: {0}", exportFile));
                    Logger.LogError(err);
                    throw;
                }

                #endregion
            }
        }


        /// <summary>
        /// Exports the report as plain text to a new temp file, then sends that file to the default
        /// printer once per copy. The page-break choice sets how many lines go on each text page: 0
        /// for none, or pageBreakAt.
        /// </summary>
        public void PrintAsText(TextPrintFormats printFormat, int? pageBreakAt, string reportDatasourceName, int noOfCopies, string reportFileName)
        {
            #region "Argument validations"

            // pageBreakAt is read only for WithPageBreak. For NoPageBreak it is ignored even when
            // given.
            if (printFormat == TextPrintFormats.WithPageBreak && !pageBreakAt.HasValue)
                throw new Exception("PageBreakAt must be specified when 'WithPageBreak' option is selected.");

            #endregion

            // GetTempFileName creates an empty file and returns its path; the export below writes
            // into that file.
            string fileFullPath = Path.GetTempFileName();
            DataSet ds = new DataSet();
            string repFile = "";

            Trace(string.Format("Going to perform common tasks..."));

            #region "Prepare release report"

            LoadReportDocument(reportDatasourceName, Parameters, reportFileName);

            #endregion "Now validate required inputs"

            Trace(string.Format("Common tasks performed."));

            #region "Export report to txt"

            try
            {
                Trace(string.Format("Attempting export to {0}.", fileFullPath));

                if (printFormat == TextPrintFormats.NoPageBreak)
                {
                    CrystalDecisions.Shared.DiskFileDestinationOptions diskOpts = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                    diskOpts.DiskFileName = fileFullPath;

                    CrystalDecisions.Shared.TextFormatOptions txtOpts = new CrystalDecisions.Shared.TextFormatOptions();
                    txtOpts.CharactersPerInch = 12;
                    txtOpts.LinesPerPage = 0;

                    CrystalDecisions.Shared.ExportOptions ExportOpts = new CrystalDecisions.Shared.ExportOptions();
                    ExportOpts.ExportDestinationOptions = diskOpts;
                    ExportOpts.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                    ExportOpts.ExportFormatOptions = txtOpts;
                    ExportOpts.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.Text;

                    ReportDoc.Export(ExportOpts);
                }
                else if (printFormat == TextPrintFormats.WithPageBreak)
                {
                    CrystalDecisions.Shared.DiskFileDestinationOptions diskOpts = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                    diskOpts.DiskFileName = fileFullPath;

                    CrystalDecisions.Shared.TextFormatOptions txtOpts = new CrystalDecisions.Shared.TextFormatOptions();
                    txtOpts.CharactersPerInch = 12;
                    // With, say, pageBreakAt = 66, the text output breaks every 66 lines.
                    txtOpts.LinesPerPage = pageBreakAt.Value;

                    CrystalDecisions.Shared.ExportOptions ExportOpts = new CrystalDecisions.Shared.ExportOptions();
                    ExportOpts.ExportDestinationOptions = diskOpts;
                    ExportOpts.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                    ExportOpts.ExportFormatOptions = txtOpts;
                    ExportOpts.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.Text;

                    ReportDoc.Export(ExportOpts);
                }

                // A new PrinterSettings carries the system default printer's name; there is no
                // printer argument.
                PrinterSettings printerSettings = new PrinterSettings();

                // A noOfCopies of zero or less sends nothing, without any error.
                for (int i = 0; i < noOfCopies; i++)
                {
                    TextPrinter.SendFileToPrinter(printerSettings.PrinterName, fileFullPath);
                }
            }
            catch (Exception err)
            {
                Logger.LogToFile(string.Format("Error occured while exporting report."));
                Logger.LogToFile(string.Format("Report file: {0}", repFile));
                Logger.LogToFile(string.Format("Print temp file: {0}", fileFullPath));
                Logger.LogError(err);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Checks the inputs, runs the data procedure and binds the resulting DataSet to the layout
        /// chosen by file extension: a new XtraReport for ".repx", or _reportDoc for ".rpt". The
        /// file must exist before any data is fetched.
        /// </summary>
        public void LoadReportDocument(string reportDataSourceName, Dictionary<string, object> inputParams, string reportFileName)
        {
            #region "Get report data"
            // Adds "REP" unless the name already starts with it in any case. For example, "Sales"
            // becomes "REPSales", while "repSales" is kept. Names shorter than three characters
            // make Substring throw.
            if (reportDataSourceName.Substring(0, 3).ToUpper() != "REP")
                reportDataSourceName = "REP" + reportDataSourceName;

            string repFile = System.IO.Path.Combine(Infrastructure.AppContext.ApplicationReportPath, reportFileName);

            if (!File.Exists(repFile))
                throw new Exception(string.Format("Report file was not found at {0}.", repFile));

            // The 28-character limit counts the added prefix. For example, a 26-character name
            // becomes 29 characters with "REP" and is rejected.
            if (reportDataSourceName.Length > 28)
                throw new Exception(string.Format("Report data source name '{0}' cannot be more than 28 characters.", reportDataSourceName));


            // Calls whichever data-access object the constructor created for the configured
            // database.
            System.Data.DataSet reportDataSet = _dbType == DBTypes.Oracle ? _DALORA.GetReportData(reportDataSourceName, inputParams) : _DALSQL.GetReportData(reportDataSourceName, inputParams);
            #endregion
            // ".repx" is tested first. A name containing neither extension still fetches the data
            // but loads no layout.
            if (reportFileName.Contains(".repx"))
            {
                _xtraReportDoc = new DevExpress.XtraReports.UI.XtraReport();
                try
                {
                    _xtraReportDoc.LoadLayout(repFile);
                }
                catch (Exception)
                {
                    throw;
                }

                try
                {


                    string reportTempPath = System.IO.Path.GetTempPath();
                    // The whole DataSet becomes the data source. Print later looks up its
                    // "PrintCount" table from here.
                    _xtraReportDoc.DataSource = reportDataSet;
                    Trace(string.Format("DataSource set."));

                }
                catch (Exception)
                {
                    throw;
                }
            }
            else if (reportFileName.Contains(".rpt"))
            {
                // Loads into the existing _reportDoc, which is why Print and Export put a new one
                // in place after closing the old one.
                _reportDoc.Load(repFile);
                _reportDoc.SetDataSource(reportDataSet);

                foreach (CrystalDecisions.CrystalReports.Engine.ReportDocument subReport in _reportDoc.Subreports)
                {
                    subReport.SetDataSource(reportDataSet);
                }
            }
            
        }

        /// <summary>
        /// Applies the same name prefixing, file-existence and length checks as LoadReportDocument,
        /// but only returns the DataSet and loads no layout. The report file must still exist.
        /// </summary>
        public System.Data.DataSet GetReportData(string reportDataSourceName, Dictionary<string, object> inputParams, string reportFileName)
        {
            #region "Get report data"
            if (reportDataSourceName.Substring(0, 3).ToUpper() != "REP")
                reportDataSourceName = "REP" + reportDataSourceName;

            string repFile = System.IO.Path.Combine(Infrastructure.AppContext.ApplicationReportPath, reportFileName);

            if (!File.Exists(repFile))
                throw new Exception(string.Format("Report file was not found at {0}.", repFile));

            if (reportDataSourceName.Length > 28)
                throw new Exception(string.Format("Report data source name '{0}' cannot be more than 28 characters.", reportDataSourceName));


            System.Data.DataSet reportDataSet = _dbType == DBTypes.Oracle ? _DALORA.GetReportData(reportDataSourceName, inputParams) : _DALSQL.GetReportData(reportDataSourceName, inputParams);
            #endregion
            return reportDataSet;
        }

        /// <summary>
        /// Returns the loaded report as PDF: from the DevExpress report when one is held, otherwise
        /// from the Crystal document.
        /// </summary>
        public System.IO.Stream GetReportStreamFromReportDocument()
        {
            System.IO.Stream stream = null;
            if (XtraReportDoc != null)
            {
                stream = new System.IO.MemoryStream();
                XtraReportDoc.ExportToPdf(stream);
                // Rewinding lets the caller read the PDF from its first byte without seeking.
                stream.Position = 0;
            }
            else
            {
                stream = ReportDoc.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);
            }
            return stream;
        }


        /// <summary>
        /// Keeps exactly one row in the PrintCount table describing the copy about to print: its
        /// number, its word form, and whether it is the original.
        /// </summary>
        static void LoadPrintSettings(PrintCountDataTable table, int copyNumber)
        {
            PrintCountRow printSettingsRow;
            // The first call creates the row; later calls overwrite the same row in place.
            if (table.Rows.Count == 0)
                printSettingsRow = table.NewPrintCountRow();
            else
                printSettingsRow = (PrintCountRow)table.Rows[0];

            printSettingsRow.CurrentCopy = copyNumber;
            printSettingsRow.CurrentCopyLiteral = GetLiteral(copyNumber); ;
            // Only copy 1 is "Original"; every later copy is "Duplicate".
            if (copyNumber == 1)
                printSettingsRow.CurrentCopyLiteralOrgDup = "Original";
            else
                printSettingsRow.CurrentCopyLiteralOrgDup = "Duplicate";

            // A new row is Detached until it is added, so it is added only on the first call.
            if (printSettingsRow.RowState == DataRowState.Detached)
                table.AddPrintCountRow(printSettingsRow);
            // AcceptChanges marks the row Unchanged, so the next call finds it already attached
            // and does not add it again.
            table.AcceptChanges();
        }
        /// <summary>
        /// Maps copy numbers 1 to 20 to ordinal words. Any other number, including 0 or negatives,
        /// gives "Copy " plus the number, for example "Copy 21".
        /// </summary>
        static string GetLiteral(int copyNumber)
        {
            switch (copyNumber)
            {
                case 1:
                    return "First";
                case 2:
                    return "Second";
                case 3:
                    return "Third";
                case 4:
                    return "Fourth";
                case 5:
                    return "Fifth";
                case 6:
                    return "Sixth";
                case 7:
                    return "Seventh";
                case 8:
                    return "Eigth";
                case 9:
                    return "Ninth";
                case 10:
                    return "Tenth";
                case 11:
                    return "Eleventh";
                case 12:
                    return "Twelfth";
                case 13:
                    return "Thirteenth";
                case 14:
                    return "Fourteenth";
                case 15:
                    return "Fifteenth";
                case 16:
                    return "Sixteenth";
                case 17:
                    return "Seventeenth";
                case 18:
                    return "Eigteenth";
                case 19:
                    return "Ninetinth";
                case 20:
                    return "Twentieth";
                default:
                    return "Copy " + copyNumber.ToString();
            }
        }
        /// <summary>
        /// Every trace call in this class goes through here, so turning tracing on or off is
        /// decided by _reportTrace alone.
        /// </summary>
        private void Trace(string text)
        {
            if (!_reportTrace)
                return;
            // The timestamp uses a 12-hour clock with an AM/PM marker, in the current culture.
            Logger.LogToFile(string.Format("REPORT TRACE (ReportManager) {0}: {1}", DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt"), text));
        }

    }
}
