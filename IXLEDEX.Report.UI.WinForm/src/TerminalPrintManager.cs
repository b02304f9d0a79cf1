/*
 * Prints and previews terminal bills and back-office documents, sending each bill type either down
 * a graphics path (ReportManager or Crystal report files) or a text path (TextReportManager),
 * based on the current machine's terminal settings. The static constructor runs once per process.
 * It records which bill categories have any layouts in the layout store, and which of them this
 * terminal already had a layout assigned to at start-up. On the first print of a type whose
 * layouts exist but were not assigned at start-up, the terminal settings are re-read. If a layout
 * is now assigned, its zipped bytes are downloaded and unpacked through ExtractReportLayout into
 * the graphics or text report folder before printing. The print methods read and overwrite the
 * shared static flags and the cached terminal record, so later calls see the state left by earlier
 * ones.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using IXLEDEX.CrystalReports;
using IXLEDEX.TextReports;
using NPOS.Types.Report;
using NPOS.Types.Report.BackOffice;
using NPOS.Types.Report.POS;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.BackOffice;
using NPOS.Types.Reporting.BackOffice.GiftVoucher;
using NPOS.Types.Reporting.BackOffice.GRT;
using NPOS.Types.Reporting.BackOffice.Packet;
using NPOS.Types.Reporting.POS;
using Common.Types.ReportLayout;

using Microsoft.Practices.Unity;
using NPOS.Types.Terminal;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.CrystalReports.Infrastructure;
using VeldeBex.Windows.Forms;
using VeldeBex.Security.Business;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm
{
    public static class TerminalPrintManager
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so this data-access
        /// object is already resolved when the constructor calls the IsHOAssigned...Available
        /// queries below.
        /// </summary>
        static IReportLayoutDataAccess reportLayoutDAL = Unity.Instance.Resolve<IReportLayoutDataAccess>();

        /// <summary>
        /// Terminal record for Environment.MachineName. It is loaded in the static constructor and
        /// replaced whenever a print method re-reads settings before a layout download. Every print
        /// method reads printer name, paper size, orientation, printing mode and layout from it.
        /// </summary>
        private static TerminalInfo _currentTerminal;
        /// <summary>
        /// Available flags are true when the layout store returned at least one row for that bill
        /// category at type initialization. Nothing assigns them again, and they decide whether the
        /// download-on-first-print step is attempted at all.
        /// </summary>
        static bool _HOAssignedPOSBillLayoutAvailable;
        static bool _HOAssignedGVLayoutAvailable;
        static bool _HOAssignedDepositLayoutAvailable;
        static bool _HOAssignedRefundLayoutAvailable;
        static bool _HOAssignedPTCBillLayoutAvailable;
        static bool _HOAssignedVoidBillLayoutAvailable;

        /// <summary>
        /// Assigned flags are true when the terminal already had a layout of that type at start-up.
        /// A print method also sets one to true after it has downloaded and unpacked the layout, so
        /// each download happens at most once per process.
        /// </summary>
        static bool _HOAssignedPOSBillLayoutAssigned;
        static bool _HOAssignedGVLayoutAssigned;
        static bool _HOAssignedDepositLayoutAssigned;
        static bool _HOAssignedRefundLayoutAssigned;
        static bool _HOAssignedVoidBillLayoutAssigned;
        static bool _HOAssignedPTCBillLayoutAssigned;

        /// <summary>
        /// Any exception thrown here, such as a failed query or a missing terminal record, surfaces
        /// as a TypeInitializationException and leaves every member of the class unusable for the
        /// rest of the process. The six layout queries run before the terminal lookup.
        /// </summary>
        static TerminalPrintManager()
        {
            _HOAssignedPOSBillLayoutAvailable = IsHOAssignedPOSInvoiceLayoutAvailable();
            _HOAssignedGVLayoutAvailable = IsHOAssignedGVBillLayoutAvailable();
            _HOAssignedDepositLayoutAvailable = IsHOAssignedDepositBillLayoutAvailable();
            _HOAssignedRefundLayoutAvailable = IsHOAssignedRefundBillLayoutAvailable();
            _HOAssignedPTCBillLayoutAvailable = IsHOAssignedPTCBillLayoutAvailable();
            _HOAssignedVoidBillLayoutAvailable = IsHOAssignedVoidBillLayoutAvailable();

            // The lookup key is the Windows machine name, so each workstation prints with its own
            // terminal settings.
            _currentTerminal = TerminalInfo.Get(Environment.MachineName);
            // HasValue on each settings' ReportLayout tells whether that bill type had a layout
            // assigned to this terminal when the class was first used.
            _HOAssignedPOSBillLayoutAssigned = _currentTerminal.POSReportSettings.ReportLayout.HasValue;
            _HOAssignedGVLayoutAssigned = _currentTerminal.GVReportSettings.ReportLayout.HasValue;
            _HOAssignedDepositLayoutAssigned = _currentTerminal.DepositBillReportSettings.ReportLayout.HasValue;
            _HOAssignedRefundLayoutAssigned = _currentTerminal.RefundBillReportSettings.ReportLayout.HasValue;
            _HOAssignedPTCBillLayoutAssigned = _currentTerminal.PTCBillReportSettings.ReportLayout.HasValue;
            _HOAssignedVoidBillLayoutAssigned = _currentTerminal.VoidBillReportSettings.ReportLayout.HasValue;
        }

        /// <summary>
        /// Runs a layout query filtered on a category string and on Extinct equal to 0, and returns
        /// true when the first result table has at least one row. The following Is...Available
        /// methods do the same, each with its own category string.
        /// </summary>
        public static bool IsHOAssignedPOSInvoiceLayoutAvailable()
        {
            DataSet ds = reportLayoutDAL.GetLayout(null, new FilterCriteria("UPPER(Category) = 'Invoice' AND Extinct = 0"), null);
            return ds.Tables[0].Rows.Count > 0;
        }

        public static bool IsHOAssignedGVBillLayoutAvailable()
        {
            DataSet ds = reportLayoutDAL.GetLayout(null, new FilterCriteria("UPPER(Category) = 'GVInvoice' AND Extinct = 0"), null);
            return ds.Tables[0].Rows.Count > 0;
        }

        public static bool IsHOAssignedDepositBillLayoutAvailable()
        {
            DataSet ds = reportLayoutDAL.GetLayout(null, new FilterCriteria("UPPER(Category) = 'DepositBill' AND Extinct = 0"), null);
            return ds.Tables[0].Rows.Count > 0;
        }

        public static bool IsHOAssignedRefundBillLayoutAvailable()
        {
            DataSet ds = reportLayoutDAL.GetLayout(null, new FilterCriteria("UPPER(Category) = 'RefundBill' AND Extinct = 0"), null);
            return ds.Tables[0].Rows.Count > 0;
        }

        public static bool IsHOAssignedPTCBillLayoutAvailable()
        {
            DataSet ds = reportLayoutDAL.GetLayout(null, new FilterCriteria("UPPER(Category) = 'PTCBill' AND Extinct = 0"), null);
            return ds.Tables[0].Rows.Count > 0;
        }

        public static bool IsHOAssignedVoidBillLayoutAvailable()
        {
            // The category string for void bills contains a space, unlike the other five
            // categories.
            DataSet ds = reportLayoutDAL.GetLayout(null, new FilterCriteria("UPPER(Category) = 'Void Bill' AND Extinct = 0"), null);
            return ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Prints Document
        /// </summary>
        /// <param name="billType"></param>
        /// <param name="billId"></param>
        public static void Print(ReportType billType, int billId, bool onlinePrinting)
        {
            // Dispatches on bill type, with onlinePrinting passed only to the POS invoice path.
            // Any type without a case here, such as GRT or Packet, returns without printing.
            switch (billType)
            {
                case ReportType.POSInvoice:
                    PrintInvoice(billId, onlinePrinting);
                    break;
                case ReportType.GVBill:
                    PrintGVBill(billId);
                    break;
                case ReportType.DepositBill:
                    PrintDepositBill(billId);
                    break;
                case ReportType.RefundBill:
                    PrintRefundBill(billId);
                    break;
                case ReportType.PTCBill:
                    PrintPTCBill(billId);
                    break;

                case ReportType.VoidPOSBill:
                    PrintVoidBill(billId);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Previes Document
        /// </summary>
        /// <param name="billType"></param>
        /// <param name="billId"></param>
        public static void Preview(ReportType billType, int billId)
        {
            // Preview goes straight to the report viewers without the layout check and download
            // used by Print. POSInvoice and VoidPOSBill have no case here, so previewing them does
            // nothing.
            switch (billType)
            {
                case ReportType.GVBill:
                    PreviewGVBill(billId);
                    break;
                case ReportType.DepositBill:
                    PreviewDepositBill(billId);
                    break;
                case ReportType.RefundBill:
                    PreviewRefundBill(billId);
                    break;
                case ReportType.PTCBill:
                    PreviewPTCBill(billId);
                    break;
                case ReportType.GRT:
                    PreviewGRTDocument(billId);
                    break;
                case ReportType.Packet:
                    PreviewPacketDocument(billId);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Extracts zipped report layout and puts it in 
        /// terminal's report layout folder
        /// </summary>
        /// <param name="layoutData">New report layout</param>
        /// <param name="printingMode">New report printing mode</param>
        public static void ExtractReportLayout(Byte[] layoutData, string printingMode)
        {
            // All unpacking happens in a Temp subfolder of the application report path, which is
            // emptied first so files left from an earlier layout are not copied along with the new
            // one.
            string tempFolderPath = Path.Combine(AppContext.ApplicationReportPath, "Temp");
            string layoutDataFolderName = string.Empty;
            String zipFile;
            Exception ex;
            int index;

            if (Directory.Exists(tempFolderPath))
            {
                //Clean directory
                Logger.LogToFile(string.Format("Cleaning up directory {0}...", tempFolderPath));
                // Recursive delete of the whole Temp tree; if a file inside is locked,
                // Directory.Delete throws and no new layout is written.
                Directory.Delete(tempFolderPath, true);
            }
            Directory.CreateDirectory(tempFolderPath);

            zipFile = string.Empty;
            // The incoming bytes are written under a fixed archive name so the zip library can
            // open them from disk.
            zipFile = Path.Combine(tempFolderPath, "SuppliedLayout.zip");

            Logger.LogToFile(string.Format("Writing binary stream of supplied layout to {0}...", zipFile));
            WriteToZipFile(layoutData, zipFile);

            try
            {
                // Extraction writes into the same Temp folder that holds the archive, so the
                // archive itself ends up beside the unpacked files until the Move methods delete
                // it.
                ExtractZipFile(zipFile, tempFolderPath);
            }
            catch (Exception err)
            {
                // Any extraction failure is rethrown as a plain Exception whose message carries
                // only the original message text. The original exception is not attached as an
                // inner exception.
                ex = new Exception(@"File is Corrupted." + Environment.NewLine + Environment.NewLine + @"Reason: " + Environment.NewLine + err.Message);
                throw ex;
            }

            index = tempFolderPath.Length + 1;

            // Mode "G" moves files to the graphics layout folder and "T" to the application
            // folder. For any other mode the unpacked files stay in Temp until the next call
            // clears the folder.
            if (printingMode == "G")
            {
                Logger.LogToFile(string.Format("Moving graphics reports..."));
                MoveGraphicsReports(tempFolderPath);
                Logger.LogToFile(string.Format("Graphics reports moved."));
            }
            else if (printingMode == "T")
            {
                Logger.LogToFile(string.Format("Moving text reports..."));
                MoveTextReports(tempFolderPath);
                Logger.LogToFile(string.Format("Text reports moved."));
            }
        }

        #region Printing

        /// <summary>
        /// Prints one copy of a gift voucher bill. If layouts of this category exist but none was
        /// assigned at start-up, it first ensures the terminal's layout is downloaded, then prints
        /// by the terminal's mode.
        /// </summary>
        static void PrintGVBill(int billId)
        {
            if (_HOAssignedGVLayoutAvailable)
            {
                if (_HOAssignedGVLayoutAssigned)
                {

                }
                else
                {
                    if (!_HOAssignedGVLayoutAssigned)
                    {
                        // Settings are re-read because a layout may have been assigned to this
                        // terminal after start-up. The refreshed record also replaces the cached
                        // one used by the printing code below.
                        _currentTerminal = TerminalInfo.Get(Environment.MachineName);

                        if (_currentTerminal.GVReportSettings.ReportLayout.HasValue)
                        {
                            int? layoutId = _currentTerminal.GVReportSettings.ReportLayout.LayoutId;
                            // HasValue was checked just above, so LayoutId is expected to carry a
                            // value. The fetched bytes are the zipped layout that
                            // ExtractReportLayout unpacks.
                            Byte[] layoutBytes = reportLayoutDAL.GetLayoutData(layoutId.Value);

                            ExtractReportLayout(layoutBytes, _currentTerminal.GVReportSettings.PrintingMode);
                            // The flag is set only after the extract succeeds, so a failed
                            // download or unpack leaves it false and is tried again on the next
                            // print.
                            _HOAssignedGVLayoutAssigned = true;
                        }
                        else
                        {
                            // Printing is blocked when layouts of this category exist but none is
                            // assigned to this terminal. The resource text is a format string that
                            // receives the bill name.
                            throw new BLLException(string.Format(AppContext.ResourceManager.GetString("IXLEDEXMain_ReportLayoutNotAssignedBlockPrint"), "gift voucher bill"));
                        }
                    }
                }
            }


            // When no layouts of this category exist, or the terminal already had one at start-up,
            // no download happens and the terminal record cached at start-up is used.
            if (_currentTerminal.GVReportSettings.PrintingMode == "G")
            {
                GVBillDocumentParamBillId param = new GVBillDocumentParamBillId(billId);
                // Graphics mode prints a single copy to the terminal's configured printer, paper
                // size and orientation.
                ReportManager.Print("GVInvoiceReport", param, 1, _currentTerminal.GVReportSettings.PrinterName,
                                    _currentTerminal.GVReportSettings.PaperSize,
                                    _currentTerminal.GVReportSettings.PaperOrientation);
            }
            else if (_currentTerminal.GVReportSettings.PrintingMode == "T")
            {
                GVBillDocumentParamBillId textParams = new GVBillDocumentParamBillId(billId);
                TextReportManager textReport = new TextReportManager();

                string defaultTemplate;
                // Text mode prints with the assigned layout when there is one, otherwise with a
                // renderer named by an assembly-qualified type string. A mode other than "G" or
                // "T" prints nothing.
                if (_currentTerminal.GVReportSettings.ReportLayout.HasValue)
                    textReport.PrintReport("GVInvoiceReport", "S", _currentTerminal.GVReportSettings.ReportLayout, textParams, 1);
                else
                {
                    defaultTemplate = "IXLEDEX.TextReports.Reports.GVBillDefault, IXLEDEX.TextReports";
                    textReport.PrintReport("GVInvoiceReport", "S", defaultTemplate, textParams, 1);
                }
            }
        }

        /// <summary>
        /// Prints one copy of a deposit bill, using the same layout check and download sequence as
        /// PrintGVBill, but with the deposit bill settings and report name.
        /// </summary>
        static void PrintDepositBill(int billId)
        {
            if (_HOAssignedDepositLayoutAvailable)
            {
                if (_HOAssignedDepositLayoutAssigned)
                {

                }
                else
                {
                    if (!_HOAssignedDepositLayoutAssigned)
                    {
                        // Re-read so a layout assigned after start-up is picked up; this also
                        // refreshes the cached record for the refund, PTC, void and invoice paths.
                        _currentTerminal = TerminalInfo.Get(Environment.MachineName);

                        if (_currentTerminal.DepositBillReportSettings.ReportLayout.HasValue)
                        {
                            int? layoutId = _currentTerminal.DepositBillReportSettings.ReportLayout.LayoutId;
                            Byte[] layoutBytes = reportLayoutDAL.GetLayoutData(layoutId.Value);

                            ExtractReportLayout(layoutBytes, _currentTerminal.DepositBillReportSettings.PrintingMode);
                            _HOAssignedDepositLayoutAssigned = true;
                        }
                        else
                        {
                            // Blocks printing when deposit layouts exist but this terminal still
                            // has none assigned after the refresh.
                            throw new BLLException(string.Format(AppContext.ResourceManager.GetString("IXLEDEXMain_ReportLayoutNotAssignedBlockPrint"), "deposit bill"));
                        }

                    }
                }
            }


            if (_currentTerminal.DepositBillReportSettings.PrintingMode == "G")
            {
                // Deposit and refund bills share this parameter type, keyed by bill id; the report
                // name alone selects the document.
                POSDepRefBillDocumentParamId param = new POSDepRefBillDocumentParamId(billId);
                ReportManager.Print("DepositBillReport", param, 1, _currentTerminal.DepositBillReportSettings.PrinterName,
                                    _currentTerminal.DepositBillReportSettings.PaperSize,
                                    _currentTerminal.DepositBillReportSettings.PaperOrientation);
            }
            else if (_currentTerminal.DepositBillReportSettings.PrintingMode == "T")
            {
                POSDepRefBillDocumentParamId textParams = new POSDepRefBillDocumentParamId(billId);
                TextReportManager textReport = new TextReportManager();

                string defaultTemplate;
                if (_currentTerminal.DepositBillReportSettings.ReportLayout.HasValue)
                    textReport.PrintReport("DepositBillReport", "S", _currentTerminal.DepositBillReportSettings.ReportLayout, textParams, 1);
                else
                {
                    // The text fallback for deposit bills is the deposit adjustment renderer type.
                    defaultTemplate = "IXLEDEX.TextReports.Reports.DepositAdjustmentBillDefault, IXLEDEX.TextReports";
                    textReport.PrintReport("DepositBillReport", "S", defaultTemplate, textParams, 1);
                }
            }
        }

        /// <summary>
        /// Prints one copy of a refund bill, with the same layout check, download and mode
        /// selection as the other bill printers, driven by the refund bill settings.
        /// </summary>
        static void PrintRefundBill(int billId)
        {
            if (_HOAssignedRefundLayoutAvailable)
            {
                if (_HOAssignedRefundLayoutAssigned)
                {

                }
                else
                {
                    if (!_HOAssignedRefundLayoutAssigned)
                    {
                        // The refreshed record replaces the shared cache before the refund layout
                        // bytes are fetched.
                        _currentTerminal = TerminalInfo.Get(Environment.MachineName);

                        if (_currentTerminal.RefundBillReportSettings.ReportLayout.HasValue)
                        {
                            int? layoutId = _currentTerminal.RefundBillReportSettings.ReportLayout.LayoutId;
                            Byte[] layoutBytes = reportLayoutDAL.GetLayoutData(layoutId.Value);

                            ExtractReportLayout(layoutBytes, _currentTerminal.RefundBillReportSettings.PrintingMode);
                            _HOAssignedRefundLayoutAssigned = true;
                        }
                        else
                        {
                            // Thrown when refund layouts exist in the store but none is assigned
                            // to this terminal; nothing is printed.
                            throw new BLLException(string.Format(AppContext.ResourceManager.GetString("IXLEDEXMain_ReportLayoutNotAssignedBlockPrint"), "refund bill"));
                        }

                    }
                }
            }


            if (_currentTerminal.RefundBillReportSettings.PrintingMode == "G")
            {
                // Graphics refund bills reuse the deposit/refund parameter type with the refund
                // report name.
                POSDepRefBillDocumentParamId param = new POSDepRefBillDocumentParamId(billId);
                ReportManager.Print("RefundBillReport", param, 1, _currentTerminal.RefundBillReportSettings.PrinterName,
                                    _currentTerminal.RefundBillReportSettings.PaperSize,
                                    _currentTerminal.RefundBillReportSettings.PaperOrientation);
            }
            else if (_currentTerminal.RefundBillReportSettings.PrintingMode == "T")
            {
                POSDepRefBillDocumentParamId textParams = new POSDepRefBillDocumentParamId(billId);
                TextReportManager textReport = new TextReportManager();

                string defaultTemplate;
                if (_currentTerminal.RefundBillReportSettings.ReportLayout.HasValue)
                    textReport.PrintReport("RefundBillReport", "S", _currentTerminal.RefundBillReportSettings.ReportLayout, textParams, 1);
                else
                {
                    defaultTemplate = "IXLEDEX.TextReports.Reports.RefundBillDefault, IXLEDEX.TextReports";
                    textReport.PrintReport("RefundBillReport", "S", defaultTemplate, textParams, 1);
                }
            }
        }

        /// <summary>
        /// Prints one copy of a petty cash (PTC) bill, following the same layout download and
        /// print-by-mode sequence as the other bill types.
        /// </summary>
        static void PrintPTCBill(int billId)
        {
            if (_HOAssignedPTCBillLayoutAvailable)
            {
                if (_HOAssignedPTCBillLayoutAssigned)
                {

                }
                else
                {
                    if (!_HOAssignedPTCBillLayoutAssigned)
                    {
                        // Settings are re-read only on the first PTC print after start-up where a
                        // layout was missing.
                        _currentTerminal = TerminalInfo.Get(Environment.MachineName);

                        if (_currentTerminal.PTCBillReportSettings.ReportLayout.HasValue)
                        {
                            int? layoutId = _currentTerminal.PTCBillReportSettings.ReportLayout.LayoutId;
                            Byte[] layoutBytes = reportLayoutDAL.GetLayoutData(layoutId.Value);

                            ExtractReportLayout(layoutBytes, _currentTerminal.PTCBillReportSettings.PrintingMode);
                            _HOAssignedPTCBillLayoutAssigned = true;
                        }
                        else
                        {
                            // The message argument names the document as a petty cash bill.
                            throw new BLLException(string.Format(AppContext.ResourceManager.GetString("IXLEDEXMain_ReportLayoutNotAssignedBlockPrint"), "petty cash bill"));
                        }

                    }
                }
            }


            if (_currentTerminal.PTCBillReportSettings.PrintingMode == "G")
            {
                PTCBillDocumentParamId param = new PTCBillDocumentParamId(billId);
                ReportManager.Print("PTCBillReport", param, 1, _currentTerminal.PTCBillReportSettings.PrinterName,
                                    _currentTerminal.PTCBillReportSettings.PaperSize,
                                    _currentTerminal.PTCBillReportSettings.PaperOrientation);
            }
            else if (_currentTerminal.PTCBillReportSettings.PrintingMode == "T")
            {
                PTCBillDocumentParamId textParams = new PTCBillDocumentParamId(billId);
                TextReportManager textReport = new TextReportManager();
                string defaultTemplate;
                // Without an assigned layout, text PTC bills fall back to the built-in PTC
                // renderer type.
                if (_currentTerminal.PTCBillReportSettings.ReportLayout.HasValue)
                    textReport.PrintReport("PTCBillReport", "S", _currentTerminal.PTCBillReportSettings.ReportLayout, textParams, 1);
                else
                {
                    defaultTemplate = "IXLEDEX.TextReports.Reports.PTCBillDefault, IXLEDEX.TextReports";
                    textReport.PrintReport("PTCBillReport", "S", defaultTemplate, textParams, 1);
                }
            }
        }

        /// <summary>
        /// Prints one copy of a voided POS bill, with the same layout check and download as the
        /// other bill printers.
        /// </summary>
        static void PrintVoidBill(int billId)
        {
            if (_HOAssignedVoidBillLayoutAvailable)
            {
                if (_HOAssignedVoidBillLayoutAssigned)
                {

                }
                else
                {
                    if (!_HOAssignedVoidBillLayoutAssigned)
                    {
                        _currentTerminal = TerminalInfo.Get(Environment.MachineName);

                        if (_currentTerminal.VoidBillReportSettings.ReportLayout.HasValue)
                        {
                            int? layoutId = _currentTerminal.VoidBillReportSettings.ReportLayout.LayoutId;
                            Byte[] layoutBytes = reportLayoutDAL.GetLayoutData(layoutId.Value);

                            ExtractReportLayout(layoutBytes, _currentTerminal.VoidBillReportSettings.PrintingMode);
                            _HOAssignedVoidBillLayoutAssigned = true;
                        }
                        else
                        {
                            // This branch formats a different resource key from the other bill
                            // types, with the void bill name as the argument.
                            throw new BLLException(string.Format(AppContext.ResourceManager.GetString("IXLEDEXMain_ReportLayoutNotAssignedBlock"), "void bill"));
                        }

                    }
                }
            }

            if (_currentTerminal.VoidBillReportSettings.PrintingMode == "G")
            {
                // Void bills are printed from the void document parameter and the
                // POSVoidBillReport report name.
                POSBillVoidDocumentParamBillId param = new POSBillVoidDocumentParamBillId(billId);
                ReportManager.Print("POSVoidBillReport", param, 1, _currentTerminal.VoidBillReportSettings.PrinterName,
                                    _currentTerminal.VoidBillReportSettings.PaperSize,
                                    _currentTerminal.VoidBillReportSettings.PaperOrientation);
            }
            else if (_currentTerminal.VoidBillReportSettings.PrintingMode == "T")
            {
                POSBillVoidDocumentParamBillId textParams = new POSBillVoidDocumentParamBillId(billId);
                TextReportManager textReport = new TextReportManager();
                String defaultTemplate;
                if (_currentTerminal.VoidBillReportSettings.ReportLayout.HasValue)
                    textReport.PrintReport("POSVoidBillReport", "S", _currentTerminal.VoidBillReportSettings.ReportLayout, textParams, 1);
                else
                {
                    defaultTemplate = "IXLEDEX.TextReports.Reports.VoidBillDefault, IXLEDEX.TextReports";
                    textReport.PrintReport("POSVoidBillReport", "S", defaultTemplate, textParams, 1);
                }
            }
        }

        /// <summary>
        /// Prints a POS invoice. After the same layout check and download as the other bills, it
        /// picks one of three renderers from the layout's printing version and the terminal's mode,
        /// and it passes the policy copy count and the online flag along.
        /// </summary>
        static void PrintInvoice(int billId, bool onlinePrinting)
        {
            if (_HOAssignedPOSBillLayoutAvailable)
            {
                if (_HOAssignedPOSBillLayoutAssigned)
                {

                }
                else
                {
                    if (!_HOAssignedPOSBillLayoutAssigned)
                    {
                        // A refreshed record here also changes which record the renderer methods
                        // below receive.
                        _currentTerminal = TerminalInfo.Get(Environment.MachineName);

                        if (_currentTerminal.POSReportSettings.ReportLayout.HasValue)
                        {
                            int? layoutId = _currentTerminal.POSReportSettings.ReportLayout.LayoutId;
                            Byte[] layoutBytes = reportLayoutDAL.GetLayoutData(layoutId.Value);

                            ExtractReportLayout(layoutBytes, _currentTerminal.POSReportSettings.PrintingMode);
                            _HOAssignedPOSBillLayoutAssigned = true;
                        }
                        else
                        {
                            // Invoice printing stops here if invoice layouts exist but this
                            // terminal has none assigned.
                            throw new BLLException(string.Format(AppContext.ResourceManager.GetString("IXLEDEXMain_ReportLayoutNotAssignedBlockPrint"), "POS invoice"));
                        }
                    }
                }
            }


            // Copy count comes from the NoOfBillCopiesToPrint policy setting. A non-numeric value
            // makes Convert.ToInt32 throw before anything is printed.
            int noOfCopy = Convert.ToInt32(PolicySettingReader.Read("NoOfBillCopiesToPrint"));
            String layoutVersion;

            if (_currentTerminal.POSReportSettings.ReportLayout.HasValue)
            {
                layoutVersion = _currentTerminal.POSReportSettings.ReportLayout.PrintingVersion;
                if (_currentTerminal.POSReportSettings.PrintingMode == "G")
                {
                    // Example: an assigned layout with mode "G" and version "2.0" goes to the
                    // ReportManager path. Version "1.0" or any other string, including null, goes
                    // to the Crystal path using POSInvoice.rpt. Any mode other than "G" goes to
                    // the text path.
                    if (layoutVersion == "2.0")
                        PrintInvoiceGraphics_v2_0(billId, onlinePrinting, noOfCopy, _currentTerminal);
                    else
                        PrintInvoiceGraphics_v1_0(billId, onlinePrinting, noOfCopy, _currentTerminal);
                }
                else
                {
                    layoutVersion = "1.0";
                    PrintText_v1_0(billId, onlinePrinting, noOfCopy, _currentTerminal);
                }
            }
            else
            {
                // Without an assigned layout, graphics mode always takes the 2.0 path and every
                // other mode the text path.
                if (_currentTerminal.POSReportSettings.PrintingMode == "G")
                {
                    layoutVersion = "2.0";
                    PrintInvoiceGraphics_v2_0(billId, onlinePrinting, noOfCopy, _currentTerminal);
                }
                else
                {
                    layoutVersion = "1.0";
                    PrintText_v1_0(billId, onlinePrinting, noOfCopy, _currentTerminal);
                }
            }
        }

        /// <summary>
        /// The parameter named _currentTerminal hides the static field of the same name, so this
        /// method uses whatever record the caller passes in.
        /// </summary>
        static void PrintInvoiceGraphics_v2_0(int billId, bool onlinePrinting, int noOfCopy, TerminalInfo _currentTerminal)
        {
            POSBillDocumentParamId param = new POSBillDocumentParamId(billId);
            if (onlinePrinting == true)
            {
                ReportManager.Print("POSInvoiceReport", param,
                                    noOfCopy, _currentTerminal.POSReportSettings.PrinterName,
                                    _currentTerminal.POSReportSettings.PaperSize,
                                    _currentTerminal.POSReportSettings.PaperOrientation);
            }
            else
            {

                // Offline, the invoice is exported as a PDF named from the bill id, so bill 42
                // becomes POSInvoice_42.pdf in the offline report folder; noOfCopy is not used on
                // this branch.
                string fileName = Path.Combine(AppContext.OfflineReportPath, "POSInvoice_" + billId + ".pdf");
                ReportManager.ExportToPDF("POSInvoiceReport", param, fileName, true);
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_PDFSaved")), MessageBoxIcon.Information);
            }
        }

        static void PrintInvoiceGraphics_v1_0(int billId, bool onlinePrinting, int noOfCopy, TerminalInfo _currentTerminal)
        {
            // Loads the invoice data set itself and hands it to the Crystal report engine, while
            // the 2.0 path passes only a bill id parameter.
            IPOSReportModel reportModel = Unity.Instance.Resolve<IPOSReportModel>();
            DataSet ds = reportModel.GetInvoiceReportData(billId);

            CrystalReportManager crReportMan = Unity.Instance.Resolve<CrystalReportManager>();
            string reportPath;
            string reportName;

            // POSInvoice.rpt is expected in ReportLayoutPath, where MoveGraphicsReports copies
            // downloaded graphics layout files. Without an assigned layout, the default report
            // file in the same folder is used.
            if (_currentTerminal.POSReportSettings.ReportLayout.HasValue)
                reportName = "POSInvoice.rpt";
            else
                reportName = "POSDefaultInvoice.rpt";

            reportPath = Path.Combine(AppContext.ReportLayoutPath, reportName);

            if (onlinePrinting == true)
            {
                crReportMan.PrintReport("Invoice", reportPath, ds, noOfCopy, _currentTerminal.POSReportSettings.PrinterName,
                                        _currentTerminal.POSReportSettings.PaperSize,
                                        _currentTerminal.POSReportSettings.PaperOrientation);
            }
            else
            {
                // The offline PDF gets the same name pattern as the 2.0 path, so both versions
                // write to the same file for the same bill.
                string centralReportPath = Path.Combine(AppContext.OfflineReportPath, "POSInvoice_" + billId + ".pdf");
                crReportMan.ExportReportToPDF("Invoice", reportPath, ds, centralReportPath, false);
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_PDFSaved")), MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Renders the invoice data set as text. The assigned layout wins; otherwise the renderer
        /// type comes from the POSTextBillRenderer app setting, or the built-in POS bill renderer
        /// when that key is missing.
        /// </summary>
        static void PrintText_v1_0(int billId, bool onlinePrinting, int noOfCopy, TerminalInfo _currentTerminal)
        {
            IPOSReportModel model = Unity.Instance.Resolve<IPOSReportModel>();
            DataSet billDs = model.GetInvoiceReportData(billId);

            TextReportManager textReport = new TextReportManager();
            String defaultTemplate = "";

            // Check the application settings to confirm if the key exists
            bool keyExists = AppContext.AppSettings.Settings.AllKeys.Contains("POSTextBillRenderer");
            // The key check avoids indexing a missing setting, which would return null and fail on
            // .Value.
            if (keyExists == true)
                defaultTemplate = AppContext.AppSettings.Settings["POSTextBillRenderer"].Value;
            else
                defaultTemplate = "IXLEDEX.TextReports.POSReports.POSInvoiceReport.POSBill, IXLEDEX.TextReports";

            if (onlinePrinting == true)
            {
                if (_currentTerminal.POSReportSettings.ReportLayout.HasValue)
                {
                    textReport.PrintReport("Invoice", "S", _currentTerminal.POSReportSettings.ReportLayout, billDs, noOfCopy);
                }
                else
                {
                    textReport.PrintReport("Invoice", "S", defaultTemplate, billDs, noOfCopy);
                }
            }
            else
            {
                // Offline mode has no text output, so the user only sees an information message
                // and nothing is printed or saved.
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString(string.Format("Invoice_OfflinePrintingInTextMode")), MessageBoxIcon.Information);
            }
        }


        #endregion

        #region Preview

        /// <summary>
        /// Preview uses the same report name and parameter type as printing, but skips the layout
        /// download and terminal printer settings.
        /// </summary>
        static void PreviewGVBill(int billId)
        {
            GVBillDocumentParamBillId param = new GVBillDocumentParamBillId(billId);
            ReportManager.Preview("GVInvoiceReport", param, true);
        }

        static void PreviewDepositBill(int billId)
        {
            POSDepRefBillDocumentParamId param = new POSDepRefBillDocumentParamId(billId);
            ReportManager.Preview("DepositBillReport", param, true);
        }

        static void PreviewRefundBill(int billId)
        {
            POSDepRefBillDocumentParamId param = new POSDepRefBillDocumentParamId(billId);
            ReportManager.Preview("RefundBillReport", param, true);
        }

        /// <summary>
        /// GRT ids of zero or below are ignored. The terminal record is fetched fresh here rather
        /// than taken from the cached field, so the GRT layout assignment is read at the time of
        /// each preview.
        /// </summary>
        static void PreviewGRTDocument(int GRTId)
        {
            if (GRTId <= 0)
                return;

            TerminalInfo currentTerminal = TerminalInfo.Get(Environment.MachineName);

            if (currentTerminal.GRTReportSettings.ReportLayout.HasValue)
            {
                // Version "2.0", or no assigned layout, uses the ReportManager viewer. Any other
                // version of an assigned layout uses the Crystal file under the application
                // Reports folder.
                if (currentTerminal.GRTReportSettings.ReportLayout.PrintingVersion == "2.0")
                    PrintGRTReport_V2(GRTId);
                else
                    PrintGRTReport_V1(GRTId);
            }
            else
            {
                PrintGRTReport_V2(GRTId);
            }
        }

        static void PreviewPTCBill(int billId)
        {
            PTCBillDocumentParamId param = new PTCBillDocumentParamId(billId);
            ReportManager.Preview("PTCBillReport", param, true);
        }

        /// <summary>
        /// Packet documents are previewed by id through the PacketReport definition.
        /// </summary>
        static void PreviewPacketDocument(int packetId)
        {
            PacketDocumentParamId param = new PacketDocumentParamId(packetId);
            ReportManager.Preview("PacketReport", param, false);
        }

        #endregion

        #region Reorts

        /// <summary>
        /// Opens the ReportManager viewer for the GRT report rather than sending it to a printer.
        /// </summary>
        static void PrintGRTReport_V2(int GRTId)
        {
            GRTDocumentParamId param = new GRTDocumentParamId(GRTId);
            ReportManager.Preview("GRTReport", param, false);
        }

        /// <summary>
        /// Loads GRT data through the back-office report model and shows it in the Crystal viewer.
        /// The .rpt file is read from the Reports folder under the application path, not from
        /// ReportLayoutPath, so downloaded graphics layouts do not replace it.
        /// </summary>
        static void PrintGRTReport_V1(int GRTId)
        {
            IBackOfficeReportModel reportModel = Unity.Instance.Resolve<IBackOfficeReportModel>();
            DataSet dsGRT = reportModel.GetGRTDocumentReportData(GRTId);

            CrystalReportManager crReportMan = Unity.Instance.Resolve<CrystalReportManager>();
            String reportName = "GRTDocumentMain.rpt";

            String appPath = Path.Combine(AppContext.ApplicationPath, "Reports");
            String reportPath = Path.Combine(appPath, reportName);
            try
            {
                crReportMan.ViewReport("GRT Document Report", reportPath, dsGRT, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// FileMode.Create truncates an existing file of the same name, and closing the
        /// BinaryWriter also closes the underlying FileStream.
        /// </summary>
        private static void WriteToZipFile(Byte[] bytes, String zipFileName)
        {
            FileStream fileStream = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);

            binaryWriter.Write(bytes);
            binaryWriter.Close();
        }
        private static void ExtractZipFile(String zipFile, String extractLocation)
        {
            // The folder part runs up to the last backslash of extractLocation, which must contain
            // one or Substring throws. Because zipFile is already a full path, Path.Combine
            // returns zipFile unchanged.
            String sourceFilePath = extractLocation.Substring(0, extractLocation.LastIndexOf("\\"));
            String sourceFile = Path.Combine(sourceFilePath, zipFile);

            // Entries overwrite same-named files silently. The using block disposes the archive so
            // the zip file is no longer held open when the Move methods delete it.
            using (ZipFile zip = ZipFile.Read(sourceFile))
            {
                zip.ExtractAll(extractLocation, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Deletes the .xml, .jpg and .zip files in the top level of the folder only, which
        /// includes the SuppliedLayout.zip written earlier so it is not copied. Files in subfolders
        /// are not filtered.
        /// </summary>
        static void MoveGraphicsReports(string sourceFolder)
        {
            //remove all xml files
            String[] files = Directory.GetFiles(sourceFolder, "*.xml");
            foreach (string fileName in files)
            {
                Utilities.DeleteFile(fileName, true);
            }
            //remove all jpg files
            files = Directory.GetFiles(sourceFolder, "*.jpg");
            foreach (string fileName in files)
            {
                Utilities.DeleteFile(fileName, true);
            }
            //remove all zip files
            files = Directory.GetFiles(sourceFolder, "*.zip");
            foreach (string fileName in files)
            {
                Utilities.DeleteFile(fileName, true);
            }

            // The copy flattens the tree, placing each file directly in ReportLayoutPath under its
            // own name. Files with the same name in different subfolders therefore target the same
            // destination.
            string[] fileNames = Directory.GetFiles(sourceFolder, "*.*", SearchOption.AllDirectories);
            string destinationFile = "";

            foreach (string sourceFile in fileNames)
            {
                destinationFile = Path.Combine(AppContext.ReportLayoutPath, Path.GetFileName(sourceFile));
                Utilities.CopyFile(sourceFile, destinationFile, true, true);
            }
        }

        /// <summary>
        /// Applies the same top-level filtering as MoveGraphicsReports; only the destination
        /// differs, which here is the application folder itself.
        /// </summary>
        static void MoveTextReports(string sourceFolder)
        {
            //remove all xml files
            String[] files = Directory.GetFiles(sourceFolder, "*.xml");
            foreach (string fileName in files)
            {
                Utilities.DeleteFile(fileName, true);
            }
            //remove all jpg files
            files = Directory.GetFiles(sourceFolder, "*.jpg");
            foreach (string fileName in files)
            {
                Utilities.DeleteFile(fileName, true);
            }
            //remove all zip files
            files = Directory.GetFiles(sourceFolder, "*.zip");
            foreach (string fileName in files)
            {
                Utilities.DeleteFile(fileName, true);
            }

            string defaultPath = AppContext.ApplicationPath;

            // All remaining files, including those in subfolders, are copied by file name alone
            // into the application folder, where same-named files from different subfolders share
            // one destination.
            string[] fileNames = Directory.GetFiles(sourceFolder, "*.*", SearchOption.AllDirectories);
            string destinationFile = "";

            foreach (string sourceFile in fileNames)
            {
                destinationFile = Path.Combine(defaultPath, Path.GetFileName(sourceFile));
                Utilities.CopyFile(sourceFile, destinationFile, true, true);
            }
        }

        #endregion
    }
}
