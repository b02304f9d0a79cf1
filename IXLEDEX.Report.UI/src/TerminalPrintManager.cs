/*
 * Prints, previews and exports POS and back-office documents for the current terminal. Graphics
 * layouts go through ReportManager or CrystalReportManager, and text layouts go through
 * ReportManager.PrintAsText or TextReportManager. A static constructor caches two facts per
 * document category: whether any live layout exists in the layout store, and whether this
 * machine's TerminalInfo has one assigned. When a layout exists but none is assigned, the per-type
 * print methods reload the terminal and unpack the assigned layout's zip into the report folders
 * before printing. The public Print and Preview methods switch on ReportType, build a document
 * parameter from the id, resolve a report file from the terminal settings or a template the user
 * picks, and then print, export a PDF or show a message. All state is static and shared by every
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Common.Types.ReportLayout;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Reporting;
using VeldeBex.Windows.Forms;
using Ionic.Zip;
using Microsoft.Practices.Unity;
using IXLEDEX.CrystalReports;
using IXLEDEX.Report.UI.Presenter;
using IXLEDEX.TextReports;
using NPOS.Types.Report;
using NPOS.Types.Report.BackOffice;
using NPOS.Types.Report.POS;
using NPOS.Types.Reporting.BackOffice;
using NPOS.Types.Reporting.BackOffice.GiftVoucher;
using NPOS.Types.Reporting.BackOffice.GRC;
using NPOS.Types.Reporting.BackOffice.GRT;
using NPOS.Types.Reporting.BackOffice.Packet;
using NPOS.Types.Reporting.BackOffice.StockPointTransfer;
using NPOS.Types.Reporting.POS;
using NPOS.Types.Terminal;
using DataTable = System.Data.DataTable;
using AppContext = VeldeBex.AppContext;
using static VeldeBex.AppContext;
using IXLEDEX.SharedBusiness;
using TextBox = System.Windows.Forms.TextBox;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using VeldeBex.CrystalReports13.Infrastructure;

namespace IXLEDEX.Report.UI
{
    /// <summary>
    /// Defines methods that can be used for printing POS bills.
    /// </summary>
    public static class TerminalPrintManager
    {
        #region Fields

        /// <summary>
        /// Layout data access resolved once from the Unity container in the static constructor.
        /// Every availability check, layout download and template list below reads through it, so
        /// it must be set before any other member runs.
        /// </summary>
        private static IReportLayoutDataAccess reportLayoutDAL;
        /// <summary>
        /// Settings of this machine's terminal, fetched by machine name. Several methods replace it
        /// with a freshly fetched copy before reading it. Later reads anywhere in the class then
        /// see that newer copy.
        /// </summary>
        private static TerminalInfo _currentTerminal;

        /// <summary>
        /// "Available" flags, one per category, are true when the layout store returns at least one
        /// non-extinct layout of that category. They are computed once in the static constructor
        /// and never recomputed, so layouts added after startup are not noticed until the process
        /// restarts.
        /// </summary>
        private static bool _HOAssignedPOSBillLayoutAvailable;
        private static bool _HOAssignedGVLayoutAvailable;
        private static bool _HOAssignedDepositLayoutAvailable;
        private static bool _HOAssignedRefundLayoutAvailable;
        private static bool _HOAssignedPTCBillLayoutAvailable;
        private static bool _HOAssignedVoidBillLayoutAvailable;
        private static bool _HOAssignedDeliverySlipLayoutAvailable;
        private static bool _HOAssignedDSVoidLayoutAvailable;
        private static bool _HOAssignedPOSOrderAvailable;
        private static bool _HOAssignedHoldPOSBillAvailable;
        private static bool _HOAssignedPacketAvailable;
        private static bool _HOAssignedStockPointTransferAvailable;
        private static bool _HOAssignedGRCLayoutAvailable;
        private static bool _HOAssignedBelroZaInOutLayoutAvailable;
        private static bool _HOAssignedBelroZaDropLayoutAvailable;

        /// <summary>
        /// "Assigned" flags, one per category, start as whether the terminal settings held a layout
        /// at startup. TryExtractReportLayoutElseThrow writes them through its out parameter. Once
        /// true, later prints of that category skip the extraction step.
        /// </summary>
        private static bool _HOAssignedPOSBillLayoutAssigned;
        private static bool _HOAssignedGVLayoutAssigned;
        private static bool _HOAssignedDepositLayoutAssigned;
        private static bool _HOAssignedRefundLayoutAssigned;
        private static bool _HOAssignedVoidBillLayoutAssigned;
        private static bool _HOAssignedPTCBillLayoutAssigned;
        private static bool _HOAssignedDeliverySlipLayoutAssigned;
        private static bool _HOAssignedDSVoidLayoutAssigned;
        private static bool _HOAssignedPOSOrderLayoutAssigned;
        private static bool _HOAssignedHoldPOSBillLayoutAssigned;
        private static bool _HOAssignedPacketLayoutAssigned;
        private static bool _HOAssignedStockPointTransferLayoutAssigned;
        private static bool _HOAssignedGRCLayoutAssigned;
        private static bool _HOAssignedBelroZaInOutLayoutAssigned;
        private static bool _HOAssignedBelroZaDropLayoutAssigned;

        /// <summary>
        /// Controls whether the offline graphics paths show the folder dialog after writing a PDF.
        /// It starts true in the static constructor and is switched by SetOfflinePrintingMessageOn
        /// and SetOfflinePrintingMessageOff. Because it is static, a change lasts for every later
        /// print until switched back.
        /// </summary>
        private static bool _showOfflinePrintingMessage;
        /// <summary>
        /// When true, the POS invoice, POS order and hold bill graphics paths call
        /// ReportManager.Print instead of ReportManager.PrintAsync. The static constructor sets it.
        /// </summary>
        private static bool _withoutAsyncAndAwaitPrint = false;
        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the first use of any member. If resolving the data access, querying
        /// layouts or fetching the terminal throws, the runtime wraps the error in a
        /// TypeInitializationException, and every later use of the class fails the same way.
        /// </summary>
        static TerminalPrintManager()
        {
            // Offline prints show the folder message by default until a caller turns it off.
            _showOfflinePrintingMessage = true;

            // Must come before the availability checks, because each of those queries through
            // reportLayoutDAL and would hit a null reference without it.
            reportLayoutDAL = VeldeBex.Unity.Instance.Resolve<IReportLayoutDataAccess>();

            // Each call runs one layout query with a category filter. A category with no live
            // layout leaves its flag false, and its print method then skips extraction.
            _HOAssignedPOSBillLayoutAvailable = IsHOAssignedPOSInvoiceLayoutAvailable();
            _HOAssignedGVLayoutAvailable = IsHOAssignedGVBillLayoutAvailable();
            _HOAssignedDepositLayoutAvailable = IsHOAssignedDepositBillLayoutAvailable();
            _HOAssignedRefundLayoutAvailable = IsHOAssignedRefundBillLayoutAvailable();
            _HOAssignedPTCBillLayoutAvailable = IsHOAssignedPTCBillLayoutAvailable();
            _HOAssignedVoidBillLayoutAvailable = IsHOAssignedVoidBillLayoutAvailable();
            _HOAssignedDeliverySlipLayoutAvailable = IsHOAssignedDeliverySlipLayoutAvailable();
            _HOAssignedDSVoidLayoutAvailable = IsHOAssignedDeliverySlipVoidLayoutAvailable();
            _HOAssignedHoldPOSBillAvailable = IsHOAssignedHoldPOSBillLayoutAvailable();
            _HOAssignedPacketAvailable = IsHOAssignedPacketLayoutAvailable();
            _HOAssignedStockPointTransferAvailable = IsHOAssignedStockPointTransferLayoutAvailable();
            _HOAssignedGRCLayoutAvailable = IsHOAssignedGRCLayoutAvailable();
            _HOAssignedBelroZaInOutLayoutAvailable = IsHOAssignedBelroZaInOutLayoutAvailable();
            _HOAssignedBelroZaDropLayoutAvailable = IsHOAssignedBelroZaDropLayoutAvailable();

            // The terminal must be loaded before the Assigned flags below, which read its
            // per-category report settings.
            _currentTerminal = TerminalInfo.Get(System.Environment.MachineName);

            // A category whose layout is already set here counts as assigned from the start, so no
            // extraction is done for it on first print.
            _HOAssignedPOSBillLayoutAssigned = _currentTerminal.POSReportSettings.ReportLayout.HasValue;
            _HOAssignedGVLayoutAssigned = _currentTerminal.GVReportSettings.ReportLayout.HasValue;
            _HOAssignedDepositLayoutAssigned = _currentTerminal.DepositBillReportSettings.ReportLayout.HasValue;
            _HOAssignedRefundLayoutAssigned = _currentTerminal.RefundBillReportSettings.ReportLayout.HasValue;
            _HOAssignedPTCBillLayoutAssigned = _currentTerminal.PTCBillReportSettings.ReportLayout.HasValue;
            _HOAssignedVoidBillLayoutAssigned = _currentTerminal.VoidBillReportSettings.ReportLayout.HasValue;
            _HOAssignedDeliverySlipLayoutAssigned = _currentTerminal.DeliverySlipReportSettings.ReportLayout.HasValue;
            _HOAssignedDSVoidLayoutAssigned = _currentTerminal.DeliverySlipVoidReportSettings.ReportLayout.HasValue;
            _HOAssignedHoldPOSBillLayoutAssigned = _currentTerminal.HoldPosBillReportSettings.ReportLayout.HasValue;
            _HOAssignedPacketLayoutAssigned = _currentTerminal.PacketReportSettings.ReportLayout.HasValue;

            _HOAssignedStockPointTransferLayoutAssigned = _currentTerminal.StockPointTransferReportSettings.ReportLayout.HasValue;
            _HOAssignedGRCLayoutAssigned = _currentTerminal.GRCReportSettings.ReportLayout.HasValue;
            _HOAssignedBelroZaInOutLayoutAssigned = _currentTerminal.BelroZaInOutReportSettings.ReportLayout.HasValue;
            _HOAssignedBelroZaDropLayoutAssigned = _currentTerminal.BelroZaDropReportSettings.ReportLayout.HasValue;
            _currentTerminal = NPOS.Types.Terminal.TerminalInfo.Get(System.Environment.MachineName);
            // Only the presence of the key in the application settings matters; its value is never
            // read. Any entry with that key, even an empty one, switches to synchronous printing.
            _withoutAsyncAndAwaitPrint = AppContext.AppSettings.Settings.AllKeys.Contains(CustomConfigSettings.CommonSettings.WithoutAsyncAndAwaitPrint);

            // Records the chosen print mode once per process, so logs show which path the graphics
            // prints took.
            Logger.LogToFile($"Without Async and Await Print: {_withoutAsyncAndAwaitPrint.ToString()}");
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Determines whether the POS Bill report layout is available for use.
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedPOSInvoiceLayoutAvailable()
        {
            // Asks the layout store for layouts whose category, upper-cased, is INVOICE and which
            // are not marked extinct. Upper-casing the column makes the match case-insensitive on
            // the stored value.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'INVOICE' AND Extinct = 0"),
                                null
                            );

            // Only the first table of the returned DataSet is read. Any row there, whatever its
            // content, makes the category count as available.
            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether Gift Voucher bill report layout is available for use
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedGVBillLayoutAvailable()
        {
            // Same query pattern as the invoice check, with the category GVINVOICE. The result
            // feeds _HOAssignedGVLayoutAvailable, which PrintGVBill checks before extracting.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'GVINVOICE' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether Deposit bill report layout is available for use
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedDepositBillLayoutAvailable()
        {
            // Category DEPOSITBILL. The result gates layout extraction in PrintDepositBill.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'DEPOSITBILL' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether Refund bill report layout is available for use
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedRefundBillLayoutAvailable()
        {
            // Category REFUNDBILL. The result gates layout extraction in PrintRefundBill.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'REFUNDBILL' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether PTC Bill report layout is available for use.
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedPTCBillLayoutAvailable()
        {
            // Category PTCBILL. The result gates layout extraction in PrintPTCBill.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'PTCBILL' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether Void Bill report layout is available for use.
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedVoidBillLayoutAvailable()
        {
            // The category literal contains a space, VOID BILL. Stored categories must match that
            // exactly after upper-casing, or the void bill never counts as available.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'VOID BILL' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether the Delivery Slip report layout is available for use.
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedDeliverySlipLayoutAvailable()
        {
            // Category DELIVERYSLIP. The result gates layout extraction in PrintDeliverySlip.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'DELIVERYSLIP' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether the Delivery Slip Void report layout is available for use.
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedDeliverySlipVoidLayoutAvailable()
        {
            // Category DELIVERYSLIPVOID. The result gates layout extraction in
            // PrintDeliverySlipVoidBill.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'DELIVERYSLIPVOID' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether any POS Order report layout is assigned
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedPOSOrderLayoutAvailable()
        {
            // Category POSORDER. It uses the same test as the other checks: available means at
            // least one non-extinct row.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'POSORDER' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether the Hold POS Bill report layout is available for use.
        /// </summary>
        /// <returns></returns>
        public static bool IsHOAssignedHoldPOSBillLayoutAvailable()
        {
            // Category HOLDPOSBILL. Together with the assigned flag, the result decides whether
            // PrintHoldPOSBill prints at all.
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'HOLDPOSBILL' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Reports whether any non-extinct layout with category PACKET exists. The result is cached
        /// in _HOAssignedPacketAvailable by the static constructor.
        /// </summary>
        public static bool IsHOAssignedPacketLayoutAvailable()
        {
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'PACKET' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Reports whether any non-extinct layout with category STOCKPOINTTRANSFER exists. The
        /// result is cached by the static constructor.
        /// </summary>
        public static bool IsHOAssignedStockPointTransferLayoutAvailable()
        {
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'STOCKPOINTTRANSFER' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// The GRC flag is backed by the category GOODSRECEIVE, not by the type's own name, so
        /// layouts for goods receive documents must be stored under that category.
        /// </summary>
        public static bool IsHOAssignedGRCLayoutAvailable()
        {
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'GOODSRECEIVE' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// The BelroZa in/out flag is backed by the category POSPAYINOUT. That is the category a
        /// layout must carry for PrintBelroZaInOut to attempt extraction.
        /// </summary>
        public static bool IsHOAssignedBelroZaInOutLayoutAvailable()
        {
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'POSPAYINOUT' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// The BelroZa drop flag is backed by the category PAYDROP. That is the category a layout
        /// must carry for PrintBelroZaDrop to attempt extraction.
        /// </summary>
        public static bool IsHOAssignedBelroZaDropLayoutAvailable()
        {
            DataSet dsLayout = reportLayoutDAL.GetLayout
                            (
                                null,
                                new FilterCriteria("UPPER(Category) = 'PAYDROP' AND Extinct = 0"),
                                null
                            );

            if (dsLayout.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }
        /// <summary>
        /// Prints the relevant bill based on a given bill id.
        /// </summary>
        /// <param name="billType">Type of the print bill.</param>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        public static void Print(ReportType billType, int billId, bool onlinePrinting, int noOfCopies)
        {
            // Delegates with generatePDF false. Only the POS invoice branch of the five-argument
            // overload reads that flag.
            Print(billType, billId, onlinePrinting, noOfCopies, false);
        }

        /// <summary>Prints one copy of the relevant bill.</summary>
        public static void Print(ReportType billType, int billId, bool onlinePrinting)
        {
            // Prints a single copy through the four-argument overload, which in turn passes
            // generatePDF false.
            Print(billType, billId, onlinePrinting, 1);
        }

        public static void Print(ReportType billType, int billId, bool onlinePrinting, int noOfCopies, bool generatePDF)
        {
            // Dispatches on the bill type. Types without a case here, such as GRT, Packet and
            // StockPointTransfer, fall out of the switch, and nothing is printed for them.
            switch (billType)
            {
                // The invoice is the only type that receives generatePDF. That flag lets an online
                // graphics or version 2.0 text print also write a PDF into the temp folder.
                case ReportType.POSInvoice:

                    PrintInvoice(billId, onlinePrinting, noOfCopies, generatePDF);

                    break;

                case ReportType.GVBill:

                    PrintGVBill(billId, onlinePrinting, noOfCopies);

                    break;

                case ReportType.DepositBill:

                    PrintDepositBill(billId, onlinePrinting, noOfCopies);

                    break;

                case ReportType.RefundBill:

                    PrintRefundBill(billId, onlinePrinting, noOfCopies);

                    break;

                case ReportType.PTCBill:

                    PrintPTCBill(billId, onlinePrinting, noOfCopies);

                    break;

                case ReportType.VoidPOSBill:

                    PrintVoidBill(billId, onlinePrinting, noOfCopies);

                    break;

                case ReportType.DeliverySlip:

                    PrintDeliverySlip(billId, onlinePrinting, noOfCopies);

                    break;

                case ReportType.DeliverySlipVoid:

                    PrintDeliverySlipVoidBill(billId, onlinePrinting, noOfCopies);

                    break;

                case ReportType.POSOrder:

                    PrintPOSOrderBill(billId, onlinePrinting, noOfCopies);

                    break;

                case ReportType.HoldPOSBill:

                    // Ordinary prints pass isReprint false. ReprintHoldBill is the entry point
                    // that passes true.
                    PrintHoldPOSBill(billId, onlinePrinting, noOfCopies, false);

                    break;

                case ReportType.GoodsReceive:

                    break;

                case ReportType.BelroZaInOut:

                    PrintBelroZaInOut(billId, onlinePrinting, noOfCopies);

                    break;

                case ReportType.BelroZaDrop:

                    PrintBelroZaDrop(billId, onlinePrinting, noOfCopies);

                    break;
            }
        }

        /// <summary>
        /// Reprint entry for hold bills. It goes through the same PrintHoldPOSBill gate, so it
        /// prints only when a hold bill layout is both available and assigned.
        /// </summary>
        public static void ReprintHoldBill(int billId, bool onlinePrinting, int noOfCopies)
        {
            PrintHoldPOSBill(billId, onlinePrinting, noOfCopies, true);
        }

        /// <summary>
        /// Opens an on-screen preview for the given document id. Types without a case, including
        /// POSInvoice, VoidPOSBill and HoldPOSBill, do nothing.
        /// </summary>
        public static void Preview(ReportType billType, int billId)
        {
            // Several preview targets return early when the id is zero or negative. The GV,
            // deposit, refund, PTC, delivery slip and POS order previews do not check the id.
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

                case ReportType.DeliverySlip:

                    PreviewDeliverySlip(billId);

                    break;

                case ReportType.POSOrder:

                    PreviewPOSOrder(billId);

                    break;

                case ReportType.StockPointTransfer:

                    PreviewStockPointTransfer(billId);

                    break;
                case ReportType.GoodsReceive:

                    PreviewGRCDocument(billId);
                    break;

                case ReportType.BelroZaInOut:

                    PreviewBelroZaInOutDocument(billId);

                    break;

                case ReportType.BelroZaDrop:

                    PreviewBelroZaDropDocument(billId);

                    break;
            }
        }

        /// <summary>
        /// Extracts and loads a report layout with a given name.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="reportType">Type of the report.</param>
        public static void ExtractReportLayout(TerminalReportInfo report, ReportType reportType)
        {
            // All extraction goes through one fixed Temp folder under ApplicationReportPath. This
            // method and the ExtractAll methods therefore share the folder and each wipes it
            // before use.
            string tempExtractDir = Path.Combine(ApplicationReportPath, "Temp");

            // The recursive delete removes anything left from an earlier extraction. Without it,
            // stale .rpt, .repx or .dll files would be copied again under the new layout name by
            // the Move methods.
            if (Directory.Exists(tempExtractDir))
            {
                Logger.LogToFile(string.Format("Cleaning up directory {0}...", tempExtractDir));
                Directory.Delete(tempExtractDir, true);
            }

            Directory.CreateDirectory(tempExtractDir);

            // Takes the layout id from the report settings passed in. A value of zero or less
            // skips the download entirely, but the Temp folder has still been emptied and
            // recreated.
            int layoutId = report.ReportLayout.LayoutId;

            if (layoutId > 0)
            {
                // The layout is stored as a zip package in binary form. It is fetched by id and
                // written to disk before it can be unpacked.
                byte[] layoutData = reportLayoutDAL.GetLayoutData(layoutId);

                string zipFilePath = string.Empty;

                // The package always lands under the same name, SuppliedLayout.zip.
                // MoveGraphicsReports and MoveTextReports delete every top-level .zip afterwards,
                // so the package itself is not copied onward.
                zipFilePath = Path.Combine(tempExtractDir, "SuppliedLayout.zip");

                Logger.LogToFile(string.Format("Writing binary stream of supplied layout to {0}...", zipFilePath));

                // WriteToZipFile creates or truncates the file, so a leftover package of the same
                // name cannot mix with the new bytes.
                WriteToZipFile(layoutData, zipFilePath);
                
                // Any failure while reading or unpacking the zip is rethrown as a new exception
                // whose text starts with "File is Corrupted." and carries only the original
                // message, not the original exception object.
                try
                {
                    ExtractZipFile(zipFilePath, tempExtractDir);
                }
                catch (Exception exception)
                {
                    Exception ex = new Exception("File is Corrupted." + Environment.NewLine + Environment.NewLine + "Reason: " + Environment.NewLine + exception.Message);
                    throw ex;
                }

                int rootFolderNameLength = tempExtractDir.Length + 1;

                // Mode G sends the unpacked files to ReportLayoutPath, and mode T sends them to
                // CustomAssemblyPath. Any other mode leaves them in Temp, where the next
                // extraction wipes them.
                if (report.ReportLayout.PrintingMode == "G")
                {
                    Logger.LogToFile(string.Format("Moving graphics reports..."));
                    MoveGraphicsReports(tempExtractDir, report.ReportLayout.LayoutName, reportType);
                    Logger.LogToFile(string.Format("Graphics reports moved."));
                }
                else if (report.ReportLayout.PrintingMode == "T")
                {
                    Logger.LogToFile(string.Format("Moving text reports..."));
                    MoveTextReports(tempExtractDir, report.ReportLayout.LayoutName, reportType);
                    Logger.LogToFile(string.Format("Text reports moved."));
                }
            }
        }


        /// <summary>
        /// Extracts every non-extinct layout of every category, one after another, into the report
        /// folders. Each layout reuses the same Temp folder, which is cleared first.
        /// </summary>
        public static void ExtractAllPOSReportLayouts()
        {
            string tempExtractDir = Path.Combine(ApplicationReportPath, "Temp");

            if (Directory.Exists(tempExtractDir))
            {
                Logger.LogToFile(string.Format("Cleaning up directory {0}...", tempExtractDir));
                Directory.Delete(tempExtractDir, true);
            }

            Directory.CreateDirectory(tempExtractDir);

            // The filter has no category clause, so invoices, bills, slips and back-office layouts
            // are all processed. ReportType.POSInvoice is passed for each, but neither Move method
            // uses reportType to pick a destination.
            DataSet ds = reportLayoutDAL.GetLayout(null, new FilterCriteria("Extinct = 0"), null);

            int layoutId = 0;
            string printingMode = string.Empty;
            string layoutName = string.Empty;

            // Layouts are processed in the order the query returns them. If two rows share a
            // LayoutName, the later one's files replace the earlier one's under the same
            // destination names.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Clearing Temp per row keeps each package's files apart. Otherwise the Move
                // methods, which scan the whole folder tree, would copy the previous layout's
                // files again under the current name.
                if (Directory.Exists(tempExtractDir))
                {
                    Logger.LogToFile(string.Format("Cleaning up directory {0}...", tempExtractDir));
                    Directory.Delete(tempExtractDir, true);
                }

                Directory.CreateDirectory(tempExtractDir);

                // A null LayoutId becomes zero, and a null PrintingMode or LayoutName becomes an
                // empty string. An empty mode matches neither branch below, so that row's files
                // are not moved.
                layoutId = DBValueToCLRConverter.ToInt(row["LayoutId"], 0);
                printingMode = DBValueToCLRConverter.ToString(row["PrintingMode"], "");
                layoutName = DBValueToCLRConverter.ToString(row["LayoutName"], "");

                byte[] layoutData = reportLayoutDAL.GetLayoutData(layoutId);

                string zipFilePath = string.Empty;

                zipFilePath = Path.Combine(tempExtractDir, "SuppliedLayout.zip");

                Logger.LogToFile(string.Format("Writing binary stream of supplied layout to {0}...", zipFilePath));

                WriteToZipFile(layoutData, zipFilePath);
                
                try
                {
                    ExtractZipFile(zipFilePath, tempExtractDir);
                }
                catch (Exception exception)
                {
                    Exception ex = new Exception("File is Corrupted." + Environment.NewLine + Environment.NewLine + "Reason: " + Environment.NewLine + exception.Message);
                    throw ex;
                }

                if (printingMode == "G")
                {
                    Logger.LogToFile(string.Format("Moving graphics reports..."));
                    // A package that fails to unzip throws out of the loop, so layouts after it in
                    // the result are not extracted.
                    MoveGraphicsReports(tempExtractDir, layoutName, ReportType.POSInvoice);
                    Logger.LogToFile(string.Format("Graphics reports moved."));
                }
                else if (printingMode == "T")
                {
                    Logger.LogToFile(string.Format("Moving text reports..."));
                    MoveTextReports(tempExtractDir, layoutName, ReportType.POSInvoice);
                    Logger.LogToFile(string.Format("Text reports moved."));
                }
            }
        }

        /// <summary>
        /// Same sequence as ExtractAllPOSReportLayouts, limited to POS order layouts and passing
        /// ReportType.POSOrder to the Move methods.
        /// </summary>
        public static void ExtractAllPOSOrderReportLayouts()
        {
            string tempExtractDir = Path.Combine(ApplicationReportPath, "Temp");

            if (Directory.Exists(tempExtractDir))
            {
                Logger.LogToFile(string.Format("Cleaning up directory {0}...", tempExtractDir));
                Directory.Delete(tempExtractDir, true);
            }

            Directory.CreateDirectory(tempExtractDir);

            // This filter compares Category directly with 'POSOrder', without UPPER. Whether it
            // matches other casings depends on the database collation, unlike the upper-cased
            // availability checks.
            DataSet ds = reportLayoutDAL.GetLayout(null, new FilterCriteria("Category = 'POSOrder' and Extinct = 0"), null);

            int layoutId = 0;
            string printingMode = string.Empty;
            string layoutName = string.Empty;

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (Directory.Exists(tempExtractDir))
                {
                    Logger.LogToFile(string.Format("Cleaning up directory {0}...", tempExtractDir));
                    Directory.Delete(tempExtractDir, true);
                }

                Directory.CreateDirectory(tempExtractDir);

                layoutId = DBValueToCLRConverter.ToInt(row["LayoutId"], 0);
                printingMode = DBValueToCLRConverter.ToString(row["PrintingMode"], "");
                layoutName = DBValueToCLRConverter.ToString(row["LayoutName"], "");

                byte[] layoutData = reportLayoutDAL.GetLayoutData(layoutId);

                string zipFilePath = string.Empty;

                zipFilePath = Path.Combine(tempExtractDir, "SuppliedLayout.zip");

                Logger.LogToFile(string.Format("Writing binary stream of supplied layout to {0}...", zipFilePath));

                WriteToZipFile(layoutData, zipFilePath);
                
                try
                {
                    ExtractZipFile(zipFilePath, tempExtractDir);
                }
                catch (Exception exception)
                {
                    Exception ex = new Exception("File is Corrupted." + Environment.NewLine + Environment.NewLine + "Reason: " + Environment.NewLine + exception.Message);
                    throw ex;
                }

                if (printingMode == "G")
                {
                    Logger.LogToFile(string.Format("Moving graphics reports..."));
                    MoveGraphicsReports(tempExtractDir, layoutName, ReportType.POSOrder);
                    Logger.LogToFile(string.Format("Graphics reports moved."));
                }
                else if (printingMode == "T")
                {
                    Logger.LogToFile(string.Format("Moving text reports..."));
                    MoveTextReports(tempExtractDir, layoutName, ReportType.POSOrder);
                    Logger.LogToFile(string.Format("Text reports moved."));
                }
            }
        }


        /// <summary>
        /// Sets the offline printing message on.
        /// </summary>
        public static void SetOfflinePrintingMessageOn()
        {
            // Affects the offline branches of the delivery slip, void bill and version 2.0 invoice
            // graphics prints, which show CustomMessageBox with the offline folder only while this
            // flag is true.
            _showOfflinePrintingMessage = true;
        }

        /// <summary>
        /// Sets the offline printing message off.
        /// </summary>
        public static void SetOfflinePrintingMessageOff()
        {
            // After this call, offline graphics prints still write their PDFs but show no dialog.
            // The version 1.0 invoice path always shows its own message regardless of this flag.
            _showOfflinePrintingMessage = false;
        }


        /// <summary>
        /// Exports the specified bill id.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        public static void Export(int billId, TerminalInfo _currentTerminal, bool generatePDF, out string pdfPath, string moduleName)
        {
            // The _currentTerminal parameter shadows the static field of the same name. Every
            // settings read in this method uses the terminal object the caller passed in.
            string reportPath = "";
            string reportExportFilePath = string.Empty;
            string pdfExportFileName = "";
            IReportParameter invoiceParam = null;
            // Only the module name POSInvoiceReport fills in the parameter, report path and PDF
            // name.
            if (moduleName == "POSInvoiceReport")
            {
                invoiceParam = new POSBillDocumentParamId(billId);
                // Without an assigned layout, the system default invoice POSDefaultInvoice.rpt
                // under SystemReportPath is used.
                if (_currentTerminal.POSReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(SystemReportPath, "POSDefaultInvoice.rpt");
                else
                {
                    // The file extension comes from the layout's ReportType: exactly "RPT" gives
                    // ".rpt", and anything else, including lower-case "rpt", gives ".repx". For
                    // example, LayoutName "Shop" with ReportType "RPT" becomes Shop.rpt under
                    // ReportLayoutPath.
                    string reportFile = _currentTerminal.POSReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(ReportLayoutPath, reportFile);
                }
                // The PDF goes to the user's temp folder, named after the bill. Bill 42 becomes
                // POSInvoice_42.pdf, so exporting the same bill twice reuses the same name.
                pdfExportFileName = Path.Combine(Path.GetTempPath(), "POSInvoice_" + billId + ".pdf");

            }

            // The last argument is true, and the returned pdfPath is just the name built above.
            // Callers get the path whether or not ReportManager produced a file there.
            ReportManager.Export(ExportFormats.PDF, moduleName, reportPath, invoiceParam, pdfExportFileName, true);

            pdfPath = pdfExportFileName;
        }

        /// <summary>
        /// Prints the GV bill.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintGVBill(int billId, bool onlinePrinting, int noOfCopies)
        {
            // Extraction runs only when a GV layout exists in the store and none was assigned yet.
            // Once TryExtractReportLayoutElseThrow sets the flag true, later GV prints skip this
            // block.
            if (_HOAssignedGVLayoutAvailable && _HOAssignedGVLayoutAssigned == false)
            {
                // Throws a BLLException naming "Gift Voucher Bill" if the reloaded terminal still
                // has no GV layout. The print below is then never reached.
                TryExtractReportLayoutElseThrow(_currentTerminal.GVReportSettings, "Gift Voucher Bill", ReportType.GVBill, out _HOAssignedGVLayoutAssigned);
            }

            GVBillDocumentParamBillId reportParam = new GVBillDocumentParamBillId(billId);

            // Goes through the shared private Print. When the GV layout has no assigned text
            // layout, the text path falls back to the V1 engine with the built-in GVBillDefault
            // class.
            Print(
                    _currentTerminal.GVReportSettings,
                    onlinePrinting,
                    "GVInvoiceReport",
                    reportParam,
                    noOfCopies,
                    new TextReportDefaultFormatConfiguration(TextReportDefaultEngine.V1, "NPOS.TextReports.Reports.GVBillDefault, NPOS.TextReports")
                );
        }

        /// <summary>
        /// Prints the deposit bill.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintDepositBill(int billId, bool onlinePrinting, int noOfCopies)
        {
            // Same extraction gate as the GV bill, using the deposit bill flags and settings.
            if (_HOAssignedDepositLayoutAvailable && _HOAssignedDepositLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.DepositBillReportSettings, "Deposit Bill", ReportType.DepositBill, out _HOAssignedDepositLayoutAssigned);
            }

            // Deposit and refund bills share one parameter type. The module name passed to Print,
            // DepositBillReport or RefundBillReport, is what tells them apart.
            POSDepRefBillDocumentParamId reportParam = new POSDepRefBillDocumentParamId(billId);

            Print(
                    _currentTerminal.DepositBillReportSettings,
                    onlinePrinting,
                    "DepositBillReport",
                    reportParam,
                    noOfCopies,
                    new TextReportDefaultFormatConfiguration(TextReportDefaultEngine.V1, "NPOS.TextReports.Reports.DepositAdjustmentBillDefault, NPOS.TextReports")
                );
        }

        /// <summary>
        /// Prints the refund bill.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintRefundBill(int billId, bool onlinePrinting, int noOfCopies)
        {
            // Extraction gate for refund bills. A missing assigned layout throws with the name
            // "Refund Bill".
            if (_HOAssignedRefundLayoutAvailable && _HOAssignedRefundLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.RefundBillReportSettings, "Refund Bill", ReportType.RefundBill, out _HOAssignedRefundLayoutAssigned);
            }

            POSDepRefBillDocumentParamId reportParam = new POSDepRefBillDocumentParamId(billId);

            Print(
                    _currentTerminal.RefundBillReportSettings,
                    onlinePrinting,
                    "RefundBillReport",
                    reportParam,
                    noOfCopies,
                    new TextReportDefaultFormatConfiguration(TextReportDefaultEngine.V1, "NPOS.TextReports.Reports.RefundBillDefault, NPOS.TextReports")
                );
        }

        /// <summary>
        /// Prints the PTC bill.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintPTCBill(int billId, bool onlinePrinting, int noOfCopies)
        {
            // Extraction gate for petty cash bills. The name "Petty Cash Bill" appears in the
            // exception message when no layout is assigned.
            if (_HOAssignedPTCBillLayoutAvailable && _HOAssignedPTCBillLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.PTCBillReportSettings, "Petty Cash Bill", ReportType.PTCBill, out _HOAssignedPTCBillLayoutAssigned);
            }

            PTCBillDocumentParamId reportParam = new PTCBillDocumentParamId(billId);

            Print(
                    _currentTerminal.PTCBillReportSettings,
                    onlinePrinting,
                    "PTCBillReport",
                    reportParam,
                    noOfCopies,
                    new TextReportDefaultFormatConfiguration(TextReportDefaultEngine.V1, "NPOS.TextReports.Reports.PTCBillDefault, NPOS.TextReports")
                );
        }

        /// <summary>
        /// Prints the void bill.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintVoidBill(int billId, bool onlinePrinting, int noOfCopies)
        {
            // The page break count stays null for graphics and is set only in the text branch
            // below.
            int? pagebreakAtCount = null;

            if (_HOAssignedVoidBillLayoutAvailable && _HOAssignedVoidBillLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.VoidBillReportSettings, "Void Bill", ReportType.VoidPOSBill, out _HOAssignedVoidBillLayoutAssigned);
            }

            POSBillVoidDocumentParamBillId reportParam = new POSBillVoidDocumentParamBillId(billId);

            // Any mode other than G, including an empty one, takes the version 2.0 text path.
            // There is no version 1.0 text path for void bills.
            if (_currentTerminal.VoidBillReportSettings.PrintingMode == "G")
            {
                PrintVoidBillGraphics_v2_0(billId, onlinePrinting, noOfCopies, _currentTerminal);
            }
            else
            {
                // The layout's TextReportPagebreakAt decides the text format in PrintText_V2: a
                // positive value selects the NPM format, while null or zero selects the default
                // format.
                pagebreakAtCount = _currentTerminal.VoidBillReportSettings.ReportLayout.TextReportPagebreakAt;
                PrintText_V2("POSVoidBillReport", onlinePrinting, noOfCopies, reportParam, pagebreakAtCount, false);
            }
        }

        /// <summary>
        /// Prints the delivery slip.
        /// </summary>
        /// <param name="deliverySlipId">The delivery slip id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintDeliverySlip(int deliverySlipId, bool onlinePrinting, int noOfCopies)
        {
            int? pagebreakAtCount = null;

            if (_HOAssignedDeliverySlipLayoutAvailable && _HOAssignedDeliverySlipLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.DeliverySlipReportSettings, "Delivery Slip", ReportType.DeliverySlip, out _HOAssignedDeliverySlipLayoutAssigned);
            }

            // Reloads the terminal after any extraction, so the mode and layout read below reflect
            // the current settings rather than those cached at startup.
            _currentTerminal = TerminalInfo.Get(System.Environment.MachineName);

            DeliverySlipDocumentParamId reportParam = new DeliverySlipDocumentParamId(deliverySlipId);

            // Graphics prints or exports a PDF through PrintDeliverySlipGraphics_v2_0. Every other
            // mode goes to PrintText_V2 with DeliverySlipReport, which resolves its file from the
            // delivery slip settings.
            if (_currentTerminal.DeliverySlipReportSettings.PrintingMode == "G")
            {
                PrintDeliverySlipGraphics_v2_0(deliverySlipId, onlinePrinting, noOfCopies, _currentTerminal);
            }
            else
            {
                pagebreakAtCount = _currentTerminal.DeliverySlipReportSettings.ReportLayout.TextReportPagebreakAt;
                PrintText_V2("DeliverySlipReport", onlinePrinting, noOfCopies, reportParam, pagebreakAtCount, false);
            }
        }

        /// <summary>
        /// Prints the delivery slip void bill.
        /// </summary>
        /// <param name="deliverySlipId">The delivery slip id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintDeliverySlipVoidBill(int deliverySlipId, bool onlinePrinting, int noOfCopies)
        {
            if (_HOAssignedDSVoidLayoutAvailable && _HOAssignedDSVoidLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.DeliverySlipVoidReportSettings, "Delivery Slip Void", ReportType.DeliverySlipVoid, out _HOAssignedDSVoidLayoutAssigned);
            }

            DeliverySlipVoidDocumentParamId reportParam = new DeliverySlipVoidDocumentParamId(deliverySlipId);

            // Passes a V2 default configuration with an empty class name. With no assigned text
            // layout, the shared Print routes to PrintText_V2 rather than to a V1 class.
            Print(
                    _currentTerminal.DeliverySlipVoidReportSettings,
                    onlinePrinting,
                    "DeliverySlipVoidReport",
                    reportParam,
                    noOfCopies,
                    new TextReportDefaultFormatConfiguration(TextReportDefaultEngine.V2, "")
                 );
        }

        /// <summary>
        /// Prints the POS order bill.
        /// </summary>
        /// <param name="POSOrderId">The POS order id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintPOSOrderBill(int POSOrderId, bool onlinePrinting, int noOfCopies)
        {
            // Extraction gate for POS orders, keyed on the POS order flags and
            // POSOrderReportSettings.
            if (_HOAssignedPOSOrderAvailable && _HOAssignedPOSOrderLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.POSOrderReportSettings, "POS Order", ReportType.POSOrder, out _HOAssignedPOSOrderLayoutAssigned);
            }

            POSOrderDocumentParamId reportParam = new POSOrderDocumentParamId(POSOrderId);

            // Uses PrintPOSOrder rather than the shared Print, because orders need template
            // selection and a resolved report path for the graphics call.
            PrintPOSOrder(
                            _currentTerminal.POSOrderReportSettings,
                            onlinePrinting,
                            "POSOrder",
                            reportParam,
                            noOfCopies,
                            new TextReportDefaultFormatConfiguration(TextReportDefaultEngine.V2, "")
                         );
        }

        /// <summary>
        /// Prints the POS order.
        /// </summary>
        /// <param name="reportInfo">The report info.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintPOSOrder(TerminalReportInfo reportInfo, bool onlinePrinting, string reportModuleName, IReportParameter reportParam, int noOfCopies, TextReportDefaultFormatConfiguration defaultTextReportConfig)
        {
            int? pagebreakAtCount = null;

            string reportPath = "";

            string reportFile = string.Empty;

            // When the terminal allows several order templates, the user picks one in a dialog.
            // Otherwise the assigned layout, or the system default, is used directly.
            if (_currentTerminal.AllowPOSOrderMultiReportTemplate)
            {
                // Returns "" if the dialog was cancelled, "<Default>" if the default row was
                // chosen, or the chosen row's layout name.
                reportFile = GetSelectedPOSOrderReportLayout();

                // A cancelled dialog is not treated as abort. The print proceeds with the assigned
                // layout, or POSDefaultOrder.rpt when none is assigned.
                if (reportFile == "")
                {
                    if (_currentTerminal.POSOrderReportSettings.ReportLayout.HasValue)
                    {
                        string reportFileFullPath = _currentTerminal.POSOrderReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSOrderReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                        reportPath = Path.Combine(ReportLayoutPath, reportFileFullPath);
                    }
                    else
                        reportPath = Path.Combine(SystemReportPath, "POSDefaultOrder.rpt");
                }
                else
                {
                    // "<Default>" is the placeholder row that GetSelectedPOSOrderReportLayout adds
                    // when no template qualifies. It maps to the system default order report.
                    if (reportFile == "<Default>")
                        reportPath = Path.Combine(SystemReportPath, "POSDefaultOrder.rpt");
                    else
                        reportPath = Path.Combine(ReportLayoutPath, reportFile + ".rpt");
                }
            }
            else
            {
                if (_currentTerminal.POSOrderReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(SystemReportPath, "POSDefaultOrder.rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.POSOrderReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSOrderReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(ReportLayoutPath, reportFileFullPath);
                }
            }

            // The graphics print uses the resolved path and the POS order settings' printer, paper
            // size and orientation. onlinePrinting is not consulted in this branch.
            if (reportInfo.PrintingMode == "G")
            {
                // With the configuration key present, the print is the synchronous Print call.
                // Otherwise PrintAsync is called, and its result is not awaited here.
                if (_withoutAsyncAndAwaitPrint)
                {
                    Logger.LogToFile($"Start calling print without Async and Await.");
                    ReportManager.Print(reportModuleName, reportPath, reportParam, noOfCopies, _currentTerminal.POSOrderReportSettings.PrinterName, _currentTerminal.POSOrderReportSettings.PaperSize, _currentTerminal.POSOrderReportSettings.PaperOrientation, false, "");
                }
                else
                {
                    Logger.LogToFile($"Start calling print with Async and Await.");
                    ReportManager.PrintAsync(reportModuleName, reportPath, reportParam, noOfCopies, _currentTerminal.POSOrderReportSettings.PrinterName, _currentTerminal.POSOrderReportSettings.PaperSize, _currentTerminal.POSOrderReportSettings.PaperOrientation, false, "");
                }
            }
            // Checked independently of the G test above. A mode that is neither G nor T prints
            // nothing.
            if (reportInfo.PrintingMode == "T")
            {
                if (reportInfo.ReportLayout.HasValue)
                {
                    PrintText(reportInfo, reportModuleName, onlinePrinting, reportParam, noOfCopies, reportInfo.ReportLayout.LayoutName);
                }
                else
                {
                    // With no assigned text layout, the configuration passed in decides the
                    // engine. PrintPOSOrderBill passes V2, so that call goes to PrintText_V2 with
                    // the layout's page break count.
                    if (defaultTextReportConfig.DefaultEngine == TextReportDefaultEngine.V1)
                    {
                        PrintText_V1(reportModuleName, "S", onlinePrinting, noOfCopies, reportParam, defaultTextReportConfig.AssemblyQualifiedTextReportClassName);
                    }
                    else
                    {
                        pagebreakAtCount = reportInfo.ReportLayout.TextReportPagebreakAt;
                        PrintText_V2(reportModuleName, onlinePrinting, noOfCopies, reportParam, pagebreakAtCount, false);
                    }
                }
            }
        }

        /// <summary>
        /// Prints the hold POS bill.
        /// </summary>
        /// <param name="holdBillId">The hold bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintHoldPOSBill(int holdBillId, bool onlinePrinting, int noOfCopies, bool isReprint)
        {
            int? pagebreakAtCount = null;

            // Unlike the other print methods, no extraction is attempted here. The hold bill
            // prints only when a hold bill layout exists in the store and the terminal had one
            // assigned; otherwise the call returns without output.
            if (_HOAssignedHoldPOSBillAvailable && _HOAssignedHoldPOSBillLayoutAssigned == true)
            {
                // Reloaded so the mode and page break count below come from the terminal's current
                // settings.
                _currentTerminal = TerminalInfo.Get(System.Environment.MachineName);

                // Mode G goes to the graphics path. Any other value is printed as a version 2.0
                // text report named HoldPosBillReport.
                if (_currentTerminal.HoldPosBillReportSettings.PrintingMode == "G")
                {
                    PrintHoldPOSBillGraphics_v2_0(holdBillId, onlinePrinting, noOfCopies, _currentTerminal);
                }
                else
                {
                    HoldPosBillDocumentParamId reportParam = new HoldPosBillDocumentParamId(holdBillId);
                    pagebreakAtCount = null;
                    // A positive count selects the NPM text format in PrintText_V2. For example,
                    // 40 breaks pages every 40 lines, while null falls back to the default format.
                    pagebreakAtCount = _currentTerminal.HoldPosBillReportSettings.ReportLayout.TextReportPagebreakAt;
                    PrintText_V2("HoldPosBillReport", onlinePrinting, noOfCopies, reportParam, pagebreakAtCount, false);
                }
            }
        }

        /// <summary>
        /// Prints the delivery slip graphics_v2_0.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopy">The no of copy.</param>
        /// <param name="_currentTerminal">The _current terminal.</param>
        private static void PrintDeliverySlipGraphics_v2_0(int billId, bool onlinePrinting, int noOfCopy, TerminalInfo _currentTerminal)
        {
            DeliverySlipDocumentParamId reportParam = new DeliverySlipDocumentParamId(billId);

            // Online sends the report to the delivery slip printer by module name only, without an
            // explicit report path.
            if (onlinePrinting)
            {
                ReportManager.Print("DeliverySlipReport", reportParam, noOfCopy, _currentTerminal.DeliverySlipReportSettings.PrinterName, _currentTerminal.DeliverySlipReportSettings.PaperSize, _currentTerminal.DeliverySlipReportSettings.PaperOrientation, false, "");

            }
            else
            {
                // Offline writes DeliverySlip_{id}.pdf into OfflineReportPath. For example, slip 7
                // becomes DeliverySlip_7.pdf.
                string pdfExportFileName = Path.Combine(OfflineReportPath, "DeliverySlip_" + billId + ".pdf");
                ReportManager.Export(ExportFormats.PDF, "DeliverySlipReport", reportParam, pdfExportFileName, true);

                // The dialog shows the offline folder path so the user can find the PDF. Callers
                // suppress it through SetOfflinePrintingMessageOff.
                if (_showOfflinePrintingMessage == true)
                {
                    string offlinefolderpath = AppContext.OfflineReportPath;
                    CustomMessageBox fOfflinePrintMessage = new CustomMessageBox("", offlinefolderpath);
                    fOfflinePrintMessage.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Prints the void bill graphics_v2_0.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopy">The no of copy.</param>
        /// <param name="_currentTerminal">The _current terminal.</param>
        private static void PrintVoidBillGraphics_v2_0(int billId, bool onlinePrinting, int noOfCopy, TerminalInfo _currentTerminal)
        {
            POSBillVoidDocumentParamBillId reportParam = new POSBillVoidDocumentParamBillId(billId);

            // Same online and offline split as the delivery slip graphics print, using the void
            // bill settings and module POSVoidBillReport.
            if (onlinePrinting)
            {
                ReportManager.Print("POSVoidBillReport", reportParam, noOfCopy, _currentTerminal.VoidBillReportSettings.PrinterName, _currentTerminal.VoidBillReportSettings.PaperSize, _currentTerminal.VoidBillReportSettings.PaperOrientation, false, "");
            }
            else
            {
                // Offline PDFs for void bills are named VoidPOSInvoice_{id}.pdf. That keeps them
                // distinct from the POSInvoice_{id}.pdf files written for normal invoices of the
                // same id.
                string pdfExportFileName = Path.Combine(OfflineReportPath, "VoidPOSInvoice_" + billId + ".pdf");
                ReportManager.Export(ExportFormats.PDF, "POSVoidBillReport", reportParam, pdfExportFileName, true);

                if (_showOfflinePrintingMessage == true)
                {
                    string offlinefolderpath = AppContext.OfflineReportPath;
                    CustomMessageBox fOfflinePrintMessage = new CustomMessageBox("", offlinefolderpath);
                    fOfflinePrintMessage.ShowDialog();
                }
            }
        }



        /// <summary>
        /// Prints the invoice.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfBillCopiesToPrint">The no of bill copies to print.</param>
        private static void PrintInvoice(int billId, bool onlinePrinting, int noOfBillCopiesToPrint, bool generatePDF)
        {
            // Same extraction gate as the other bills. A missing assigned invoice layout throws
            // with the name "POS Bill".
            if (_HOAssignedPOSBillLayoutAvailable && _HOAssignedPOSBillLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.POSReportSettings, "POS Bill", ReportType.POSInvoice, out _HOAssignedPOSBillLayoutAssigned);
            }

            string printingVersion = string.Empty;

            string assemblyQualifiedTextReportClassName = "";

            // With an assigned layout, its PrintingVersion selects the engine. Without one,
            // graphics uses version 2.0 and text uses version 1.0 with the built-in POSBill class.
            if (_currentTerminal.POSReportSettings.ReportLayout.HasValue)
            {
                printingVersion = _currentTerminal.POSReportSettings.ReportLayout.PrintingVersion;

                if (_currentTerminal.POSReportSettings.PrintingMode == "G")
                {
                    // Only the exact string "2.0" takes the ReportManager path. Any other version,
                    // including an empty one, uses the Crystal version 1.0 path.
                    if (printingVersion == "2.0")
                        PrintInvoiceGraphics_v2_0(billId, onlinePrinting, noOfBillCopiesToPrint, _currentTerminal, generatePDF);
                    else
                        PrintInvoiceGraphics_v1_0(billId, onlinePrinting, noOfBillCopiesToPrint, _currentTerminal);
                }
                else
                {
                    POSBillDocumentParamId reportParam = new POSBillDocumentParamId(billId);
                    int? pagebreakAtCount = null;

                    // Text layouts must be version "1.0" or "2.0". Any other version string prints
                    // nothing.
                    if (printingVersion == "1.0")
                    {
                        // A class name that already contains a comma is treated as
                        // assembly-qualified. Otherwise the DLL file name without its extension is
                        // appended: class "Layouts.Bill" with DLL "Custom.dll" becomes
                        // "Layouts.Bill, Custom".
                        if (_currentTerminal.POSReportSettings.ReportLayout.TextReportClassName.Contains(","))
                            assemblyQualifiedTextReportClassName = _currentTerminal.POSReportSettings.ReportLayout.TextReportClassName;
                        else
                            assemblyQualifiedTextReportClassName = _currentTerminal.POSReportSettings.ReportLayout.TextReportClassName + ", " + Path.GetFileNameWithoutExtension(_currentTerminal.POSReportSettings.ReportLayout.TextReportDLLName);

                        PrintText_V1("POSInvoiceReport", "S", onlinePrinting, noOfBillCopiesToPrint, reportParam, assemblyQualifiedTextReportClassName);
                    }
                    else if (printingVersion == "2.0")
                    {
                        pagebreakAtCount = _currentTerminal.POSReportSettings.ReportLayout.TextReportPagebreakAt;
                        // This is the only text call that forwards generatePDF. PrintText_V2 then
                        // also asks for a PDF in the temp folder.
                        PrintText_V2("POSInvoiceReport", onlinePrinting, noOfBillCopiesToPrint, reportParam, pagebreakAtCount, generatePDF);
                    }
                }
            }
            else
            {
                if (_currentTerminal.POSReportSettings.PrintingMode == "G")
                {
                    printingVersion = "2.0";
                    PrintInvoiceGraphics_v2_0(billId, onlinePrinting, noOfBillCopiesToPrint, _currentTerminal, generatePDF);
                }
                else
                {
                    POSBillDocumentParamId reportParam = new POSBillDocumentParamId(billId);
                    // Without an assigned layout, text invoices use this fixed class and assembly,
                    // loaded by TextReportManager.
                    assemblyQualifiedTextReportClassName = "NPOS.TextReports.POSReports.POSInvoiceReport.POSBill, NPOS.TextReports";
                    printingVersion = "1.0";
                    PrintText_V1("POSInvoiceReport", "S", onlinePrinting, noOfBillCopiesToPrint, reportParam, assemblyQualifiedTextReportClassName);
                }

            }
        }

        /// <summary>
        /// Prints the invoice graphics_v2_0.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopy">The no of copy.</param>
        /// <param name="_currentTerminal">The _current terminal.</param>
        private static void PrintInvoiceGraphics_v2_0(int billId, bool onlinePrinting, int noOfCopy, TerminalInfo _currentTerminal, bool generatePDF)
        {
            POSBillDocumentParamId reportParam = new POSBillDocumentParamId(billId);

            string reportPath = "";
            string reportFile = string.Empty;

            // With multi-template enabled, the cashier picks an invoice layout for each print.
            // Otherwise the assigned layout, or POSDefaultInvoice.rpt, is used.
            if (_currentTerminal.AllowMultiReportTemplate)
            {
                // Returns "" if the dialog was cancelled, "<Default>" for the placeholder row, or
                // the chosen layout's name without an extension.
                reportFile = GetSelectedReportLayoutFromList();

                // A cancelled selection still prints, falling back to the assigned layout or the
                // system default invoice.
                if (reportFile == "")
                {
                    if (_currentTerminal.POSReportSettings.ReportLayout.HasValue)
                    {
                        string reportFileFullPath = _currentTerminal.POSReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                        reportPath = Path.Combine(ReportLayoutPath, reportFileFullPath);
                    }
                    else
                        reportPath = Path.Combine(SystemReportPath, "POSDefaultInvoice.rpt");
                }
                else
                {
                    if (reportFile == "<Default>")
                        reportPath = Path.Combine(SystemReportPath, "POSDefaultInvoice.rpt");
                    else
                    {
                        // Looks up the picked name among live invoice layouts to find its real
                        // extension. Name "Shop" with ReportType "RPT" becomes "Shop.rpt".
                        DataSet ds = reportLayoutDAL.GetLayout(null, new FilterCriteria("Category = 'Invoice' and Extinct = 0"), null);
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            if (row["LayoutName"].ToString() == reportFile)
                            {
                                // The first matching row wins. If no row has that name, reportFile
                                // stays the bare name and the path below has no extension.
                                reportFile = reportFile + "." + row["ReportType"].ToString().ToLower();
                                break;
                            }
                        }

                        reportPath = Path.Combine(ReportLayoutPath, reportFile);
                    }
                }
            }
            else
            {

                // The extension rule is the same as elsewhere: exactly "RPT" gives .rpt, and any
                // other ReportType gives .repx.
                if (_currentTerminal.POSReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(SystemReportPath, "POSDefaultInvoice.rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.POSReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(ReportLayoutPath, reportFileFullPath);
                }
            }

            if (onlinePrinting)
            {
                string reportExportFilePath = "";

                // When a PDF is requested during an online print, it goes to the temp folder as
                // POSInvoice_{id}.pdf alongside the printed copy.
                if (generatePDF)
                    reportExportFilePath = Path.Combine(Path.GetTempPath(), "POSInvoice_" + billId + ".pdf");

                // The configuration key present means a synchronous Print. Otherwise PrintAsync is
                // called, and its result is not awaited here.
                if (_withoutAsyncAndAwaitPrint)
                {
                    Logger.LogToFile($"Start calling print without Async and Await.");
                    ReportManager.Print("POSInvoiceReport", reportPath, reportParam, noOfCopy, _currentTerminal.POSReportSettings.PrinterName, _currentTerminal.POSReportSettings.PaperSize, _currentTerminal.POSReportSettings.PaperOrientation, generatePDF, reportExportFilePath);
                }
                else
                {
                    Logger.LogToFile($"Start calling print with Async and Await.");
                    ReportManager.PrintAsync("POSInvoiceReport", reportPath, reportParam, noOfCopy, _currentTerminal.POSReportSettings.PrinterName, _currentTerminal.POSReportSettings.PaperSize, _currentTerminal.POSReportSettings.PaperOrientation, generatePDF, reportExportFilePath);
                }
            }
            else
            {
                // Offline, nothing is printed. The invoice is exported to OfflineReportPath as
                // POSInvoice_{id}.pdf instead.
                string pdfExportFileName = "";

                pdfExportFileName = Path.Combine(OfflineReportPath, "POSInvoice_" + billId + ".pdf");

                ReportManager.Export(ExportFormats.PDF, "POSInvoiceReport", reportPath, reportParam, pdfExportFileName, true);

                // Shows the offline folder path unless SetOfflinePrintingMessageOff has been
                // called.
                if (_showOfflinePrintingMessage == true)
                {
                    string offlinefolderpath = AppContext.OfflineReportPath;
                    CustomMessageBox fOfflinePrintMessage = new CustomMessageBox("", offlinefolderpath);
                    fOfflinePrintMessage.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Prints the invoice graphics_v1_0.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopy">The no of copy.</param>
        /// <param name="_currentTerminal">The _current terminal.</param>
        private static void PrintInvoiceGraphics_v1_0(int billId, bool onlinePrinting, int noOfCopy, TerminalInfo _currentTerminal)
        {
            // The version 1.0 path loads the invoice data itself through IPOSReportModel and hands
            // a DataSet to CrystalReportManager, rather than passing a parameter object.
            IPOSReportModel reportModel = VeldeBex.Unity.Instance.Resolve<IPOSReportModel>();

            DataSet invoiceDoc = reportModel.GetInvoiceReportData(billId);

            CrystalReportManager crystalReportManager = VeldeBex.Unity.Instance.Resolve<CrystalReportManager>();

            string invoiceReportFileName;
            string invoiceReportPath;

            // Assigned layouts are read from ReportLayoutPath, where MoveGraphicsReports puts
            // them. Otherwise the system POSDefaultInvoice.rpt is used.
            if (_currentTerminal.POSReportSettings.ReportLayout.HasValue)
            {
                invoiceReportFileName = _currentTerminal.POSReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                invoiceReportPath = Path.Combine(ReportLayoutPath, invoiceReportFileName);
            }
            else
            {
                invoiceReportFileName = "POSDefaultInvoice.rpt";
                invoiceReportPath = Path.Combine(SystemReportPath, invoiceReportFileName);
            }

            // Sends the report to the POS printer with the configured paper size and orientation.
            // The noOfCopy value is passed through unchanged.
            if (onlinePrinting)
            {
                crystalReportManager.PrintReport(
                                                "Invoice",
                                                invoiceReportPath,
                                                invoiceDoc,
                                                noOfCopy,
                                                _currentTerminal.POSReportSettings.PrinterName,
                                                _currentTerminal.POSReportSettings.PaperSize,
                                                _currentTerminal.POSReportSettings.PaperOrientation
                                                );
            }
            else
            {
                // The offline PDF name matches the version 2.0 path: POSInvoice_{id}.pdf in
                // OfflineReportPath.
                string invoicePdfPath = Path.Combine(OfflineReportPath, "POSInvoice_" + billId + ".pdf");

                crystalReportManager.ExportReportToPDF("Invoice", invoiceReportPath, invoiceDoc, invoicePdfPath, false);

                // This message is shown after every offline export on this path.
                // _showOfflinePrintingMessage does not apply here.
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_PDFSaved")), System.Windows.Forms.MessageBoxIcon.Asterisk);

            }
        }

        /// <summary>
        /// Prints the hold POS bill graphics_v2_0.
        /// </summary>
        /// <param name="billId">The bill id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopy">The no of copy.</param>
        /// <param name="_currentTerminal">The _current terminal.</param>
        private static void PrintHoldPOSBillGraphics_v2_0(int billId, bool onlinePrinting, int noOfCopy, TerminalInfo _currentTerminal)
        {
            HoldPosBillDocumentParamId reportParam = new HoldPosBillDocumentParamId(billId);

            string reportPath = "";
            string reportFile = string.Empty;

            if (onlinePrinting)
            {
                // Same synchronous or asynchronous choice as the invoice and order graphics
                // prints, driven by _withoutAsyncAndAwaitPrint. The hold bill settings supply
                // printer, paper size and orientation.
                if (_withoutAsyncAndAwaitPrint)
                {
                    Logger.LogToFile($"Start calling print without Async and Await.");
                    ReportManager.Print("HoldPosBillReport", reportPath, reportParam, noOfCopy, _currentTerminal.HoldPosBillReportSettings.PrinterName, _currentTerminal.HoldPosBillReportSettings.PaperSize, _currentTerminal.HoldPosBillReportSettings.PaperOrientation, false, "");
                }
                else
                {
                    Logger.LogToFile($"Start calling print with Async and Await.");

                    ReportManager.PrintAsync("HoldPosBillReport", reportPath, reportParam, noOfCopy, _currentTerminal.HoldPosBillReportSettings.PrinterName, _currentTerminal.HoldPosBillReportSettings.PaperSize, _currentTerminal.HoldPosBillReportSettings.PaperOrientation, false, "");
                }
            }
        }

        /// <summary>
        /// Prints the BelroZa in out.
        /// </summary>
        /// <param name="belroZaInOutId">The BelroZa in out id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintBelroZaInOut(int belroZaInOutId, bool onlinePrinting, int noOfCopies)
        {
            // Extraction gate for pay in/out documents. The exception name used when no layout is
            // assigned is "Pay In / Out".
            if (_HOAssignedBelroZaInOutLayoutAvailable && _HOAssignedBelroZaInOutLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.BelroZaInOutReportSettings, "Pay In / Out", ReportType.BelroZaInOut, out _HOAssignedBelroZaInOutLayoutAssigned);
            }

            BelroZaInOutDocumentParamId reportParam = new BelroZaInOutDocumentParamId(belroZaInOutId);

            Print(
                    _currentTerminal.BelroZaInOutReportSettings,
                    onlinePrinting,
                    "BelroZaInOutReport",
                    reportParam,
                    noOfCopies,
                    new TextReportDefaultFormatConfiguration(TextReportDefaultEngine.V2, "")
                );
        }

        /// <summary>
        /// Prints the BelroZa drop.
        /// </summary>
        /// <param name="belroZaDropId">The BelroZa drop id.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopies">The no of copies.</param>
        private static void PrintBelroZaDrop(int belroZaDropId, bool onlinePrinting, int noOfCopies)
        {
            if (_HOAssignedBelroZaDropLayoutAvailable && _HOAssignedBelroZaDropLayoutAssigned == false)
            {
                TryExtractReportLayoutElseThrow(_currentTerminal.BelroZaDropReportSettings, "Payment Drop", ReportType.BelroZaDrop, out _HOAssignedBelroZaDropLayoutAssigned);
            }

            BelroZaDropDocumentParamId reportParam = new BelroZaDropDocumentParamId(belroZaDropId);

            // Uses the shared Print with a V2 default configuration, so an unassigned text layout
            // prints through PrintText_V2 under the name BelroZaDropReport.
            Print(
                    _currentTerminal.BelroZaDropReportSettings,
                    onlinePrinting,
                    "BelroZaDropReport",
                    reportParam,
                    noOfCopies,
                    new TextReportDefaultFormatConfiguration(TextReportDefaultEngine.V2, "")
                );
        }

        /// <summary>
        /// Previews the GV bill.
        /// </summary>
        /// <param name="billId">The GV bill id.</param>
        private static void PreviewGVBill(int billId)
        {
            GVBillDocumentParamBillId reportParam = new GVBillDocumentParamBillId(billId);

            // Preview by module name only. The report file is left to ReportManager, and the last
            // argument is true on every preview here.
            ReportManager.Preview("GVInvoiceReport", reportParam, true);
        }

        /// <summary>
        /// Previews the deposit bill.
        /// </summary>
        /// <param name="billId">The deposit bill id.</param>
        private static void PreviewDepositBill(int billId)
        {
            POSDepRefBillDocumentParamId reportParam = new POSDepRefBillDocumentParamId(billId);

            ReportManager.Preview("DepositBillReport", reportParam, true);
        }

        /// <summary>
        /// Previews the refund bill.
        /// </summary>
        /// <param name="billId">The refund bill id.</param>
        private static void PreviewRefundBill(int billId)
        {
            POSDepRefBillDocumentParamId reportParam = new POSDepRefBillDocumentParamId(billId);

            ReportManager.Preview("RefundBillReport", reportParam, true);
        }
        private static void PreviewGRTDocument(int GRTId)
        {
            // Ids of zero or less are ignored, with no preview and no message.
            if (GRTId <= 0) { return; }

            // Fetches the terminal into a local variable. This preview does not touch
            // _currentTerminal.
            TerminalInfo info = TerminalInfo.Get(System.Environment.MachineName);

            // A layout marked "2.0" previews through ReportManager. Any other version uses the
            // Crystal viewer with GRTDocumentMain.rpt, and with no layout assigned the
            // ReportManager path is used.
            if (info.GRTReportSettings.ReportLayout.HasValue)
            {
                if (info.GRTReportSettings.ReportLayout.PrintingVersion == "2.0")
                    PrintGRTReport_V2(GRTId);
                else
                    PrintGRTReport_V1(GRTId);
            }
            else
            {
                PrintGRTReport_V2(GRTId);
            }
        }
        private static void PreviewPTCBill(int billId)
        {
            PTCBillDocumentParamId reportParam = new PTCBillDocumentParamId(billId);

            ReportManager.Preview("PTCBillReport", reportParam, true);
        }
        private static void PreviewPacketDocument(int packetId)
        {
            // Zero or negative packet ids do nothing. Any positive id previews through
            // PreviewPacketReport_V2.
            if (packetId <= 0) { return; }

            if (_currentTerminal.PacketReportSettings.ReportLayout.HasValue)
            {
                PreviewPacketReport_V2(packetId);
            }
            else
                PreviewPacketReport_V2(packetId);
        }

        /// <summary>
        /// Previews the delivery slip.
        /// </summary>
        /// <param name="deliverySlipId">The delivery slip id.</param>
        private static void PreviewDeliverySlip(int deliverySlipId)
        {
            DeliverySlipDocumentParamId reportParam = new DeliverySlipDocumentParamId(deliverySlipId);

            ReportManager.Preview("DeliverySlipReport", reportParam, true);
        }

        /// <summary>
        /// Previews the POS order.
        /// </summary>
        /// <param name="POSOrderId">The POS order id.</param>
        private static void PreviewPOSOrder(int POSOrderId)
        {
            POSOrderDocumentParamId reportParam = new POSOrderDocumentParamId(POSOrderId);

            int? pagebreakAtCount = null;
            string reportPath = "";
            string reportFile = string.Empty;
            // Read before any branch, so the folder choice below follows the assigned layout's
            // mode, even when a different template is picked.
            string printingMode = _currentTerminal.POSOrderReportSettings.ReportLayout.PrintingMode;

            // Mirrors the path logic of PrintPOSOrder, except that layouts come from
            // ReportLayoutPath for mode G and from CustomAssemblyPath otherwise. Those are the
            // folders MoveGraphicsReports and MoveTextReports fill.
            if (_currentTerminal.AllowPOSOrderMultiReportTemplate)
            {
                reportFile = GetSelectedPOSOrderReportLayout();

                if (reportFile == "")
                {
                    if (_currentTerminal.POSOrderReportSettings.ReportLayout.HasValue)
                    {
                        string reportFileFullPath = _currentTerminal.POSOrderReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSOrderReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                        // For example, an assigned text layout "Order" with ReportType "RPT"
                        // resolves to Order.rpt under CustomAssemblyPath.
                        reportPath = Path.Combine(printingMode == "G" ? ReportLayoutPath : CustomAssemblyPath, reportFileFullPath);
                    }
                    else
                        reportPath = Path.Combine(SystemReportPath, "POSDefaultOrder.rpt");
                }
                else
                {
                    if (reportFile == "<Default>")
                        reportPath = Path.Combine(SystemReportPath, "POSDefaultOrder.rpt");
                    else
                    {
                        // When a specific template is picked, the path is built from the picked
                        // layout's name.
                        string reportFileFullPath = reportFile + ".rpt";
                        reportPath = Path.Combine(printingMode == "G" ? ReportLayoutPath : CustomAssemblyPath, reportFileFullPath);
                    }
                }

            }
            else
            {
                // Without multi-template, an unassigned order layout previews POSDefaultOrder.rpt
                // from SystemReportPath.
                if (_currentTerminal.POSOrderReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(SystemReportPath, "POSDefaultOrder.rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.POSOrderReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSOrderReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(printingMode == "G" ? ReportLayoutPath : CustomAssemblyPath, reportFileFullPath);
                }
            }

            // The resolved path is passed explicitly, unlike the other previews, which pass only a
            // module name.
            ReportManager.Preview("POSOrder", reportPath, reportParam, true);
        }

        /// <summary>
        /// Previews the stock point transfer.
        /// </summary>
        /// <param name="SPTId">The SPT id.</param>
        private static void PreviewStockPointTransfer(int SPTId)
        {
            // Zero or negative transfer ids do nothing.
            if (SPTId <= 0) { return; }

            PreviewSPTReport_V2(SPTId);
        }

        /// <summary>
        /// Prints the GRT report_v2.
        /// </summary>
        /// <param name="GRTId">The GRT id.</param>
        private static void PrintGRTReport_V2(int GRTId)
        {
            // Despite the name, this opens a preview rather than sending to a printer.
            GRTDocumentParamId reportParam = new GRTDocumentParamId(GRTId);

            ReportManager.Preview("GRTReport", reportParam, true);
        }

        /// <summary>
        /// Prints the GRT report_v1.
        /// </summary>
        /// <param name="GRTId">The GRT id.</param>
        private static void PrintGRTReport_V1(int GRTId)
        {
            // The version 1.0 GRT path loads the document data through IBackOfficeReportModel and
            // shows it in the Crystal viewer.
            DataSet grtDocument = new DataSet();

            IBackOfficeReportModel reportModel = VeldeBex.Unity.Instance.Resolve<IBackOfficeReportModel>();
            grtDocument = reportModel.GetGRTDocumentReportData(GRTId);

            CrystalReportManager crystalReportManager = VeldeBex.Unity.Instance.Resolve<CrystalReportManager>();

            string grtDocumentReportFileName = "GRTDocumentMain.rpt";
            // The file name is fixed. A version 1.0 GRT layout must therefore be present as
            // GRTDocumentMain.rpt in ReportLayoutPath, whatever the layout's own name is.
            string grtDocumentReportPath = Path.Combine(ReportLayoutPath, grtDocumentReportFileName);

            try
            {
                crystalReportManager.ViewReport("GRT Document Report", grtDocumentReportPath, grtDocument, true);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }


        /// <summary>
        /// Previews the packet report_v2.
        /// </summary>
        /// <param name="packetid">The packetid.</param>
        private static void PreviewPacketReport_V2(int packetid)
        {
            // Preview by module name PacketReport. The file is left to ReportManager to resolve.
            PacketDocumentParamId reportParam = new PacketDocumentParamId(packetid);

            ReportManager.Preview("PacketReport", reportParam, true);
        }

        /// <summary>
        /// Previews the SPT report_v2.
        /// </summary>
        /// <param name="SPTId">The SPT id.</param>
        private static void PreviewSPTReport_V2(int SPTId)
        {
            SPTDocumentParamId reportParam = new SPTDocumentParamId(SPTId);

            ReportManager.Preview("StockPointTransferReport", reportParam, true);
        }

        /// <summary>
        /// Previews the GRC document.
        /// </summary>
        /// <param name="GRCId">The GRC id.</param>
        private static void PreviewGRCDocument(int GRCId)
        {
            // Zero or negative GRC ids do nothing. Positive ids preview under GoodsReceiveReport.
            if (GRCId <= 0) { return; }

            TerminalInfo info = TerminalInfo.Get(System.Environment.MachineName);

            GRCDocumentParamId reportParam = new GRCDocumentParamId(GRCId);

            ReportManager.Preview("GoodsReceiveReport", reportParam, true);
        }

        /// <summary>
        /// Previews the BelroZa in out document.
        /// </summary>
        /// <param name="BelroZaInOutId">The BelroZa in out id.</param>
        private static void PreviewBelroZaInOutDocument(int BelroZaInOutId)
        {
            // Zero or negative ids do nothing. The drop preview below follows the same rule.
            if (BelroZaInOutId <= 0) { return; }

            BelroZaInOutDocumentParamId reportParam = new BelroZaInOutDocumentParamId(BelroZaInOutId);

            ReportManager.Preview("BelroZaInOutReport", reportParam, true);
        }

        /// <summary>
        /// Previews the BelroZa drop document.
        /// </summary>
        /// <param name="BelroZaDropId">The BelroZa drop id.</param>
        private static void PreviewBelroZaDropDocument(int BelroZaDropId)
        {
            if (BelroZaDropId <= 0) { return; }

            BelroZaDropDocumentParamId reportParam = new BelroZaDropDocumentParamId(BelroZaDropId);

            ReportManager.Preview("BelroZaDropReport", reportParam, true);
        }

        /// <summary>
        /// Tries the extract report layout.
        /// </summary>
        /// <param name="reportInfo">The report info.</param>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="reportType">Type of the report.</param>
        /// <param name="result">if set to <c>true</c> [result].</param>
        private static void TryExtractReportLayoutElseThrow(TerminalReportInfo reportInfo, string reportName, ReportType reportType, out bool result)
        {
            // The caller evaluates its reportInfo argument before this reload. The HasValue check
            // below therefore reads the settings object passed in, and the reload only affects
            // later reads of _currentTerminal.
            _currentTerminal = TerminalInfo.Get(System.Environment.MachineName);

            // Layout present: the package is downloaded and unpacked, and the flag is set so later
            // prints of this category skip extraction. Extraction errors propagate to the print
            // caller.
            if (reportInfo.HasValue)
            {
                ExtractReportLayout(reportInfo, reportType);
                result = true;
            }
            else
            {
                // The out argument is a static flag field, so false is written to it before the
                // throw. The BLLException text comes from the resource
                // NPOSMain_ReportLayoutNotAssignedBlockPrint, with the report name filled in.
                result = false;
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("NPOSMain_ReportLayoutNotAssignedBlockPrint"), reportName));
            }
        }

        /// <summary>
        /// Prints the specified report info.
        /// </summary>
        /// <param name="reportInfo">The report info.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="reportModuleName">Name of the report module.</param>
        /// <param name="reportParam">The report param.</param>
        /// <param name="noOfCopies">The no of copies.</param>
        /// <param name="defaultTextReportConfig">The default text report config.</param>
        private static void Print(TerminalReportInfo reportInfo, bool onlinePrinting, string reportModuleName, IReportParameter reportParam, int noOfCopies, TextReportDefaultFormatConfiguration defaultTextReportConfig)
        {
            int? pagebreakAtCount = null;

            // Graphics prints by module name with the given settings' printer, paper size and
            // orientation. onlinePrinting is not consulted in this branch.
            if (reportInfo.PrintingMode == "G")
            {
                ReportManager.Print(reportModuleName, reportParam, noOfCopies, reportInfo.PrinterName, reportInfo.PaperSize, reportInfo.PaperOrientation, false, "");
            }
            // Checked separately from G. A mode that is neither G nor T prints nothing.
            if (reportInfo.PrintingMode == "T")
            {
                // An assigned text layout is printed according to its own PrintingVersion, through
                // PrintText.
                if (reportInfo.ReportLayout.HasValue)
                {
                    PrintText(reportInfo, reportModuleName, onlinePrinting, reportParam, noOfCopies, reportInfo.ReportLayout.LayoutName);
                }
                else
                {
                    // The per-type callers pick the fallback engine. GV, deposit, refund and PTC
                    // bills pass V1 with a built-in class; delivery slip void and BelroZa
                    // documents pass V2.
                    if (defaultTextReportConfig.DefaultEngine == TextReportDefaultEngine.V1)
                    {
                        PrintText_V1(reportModuleName, "S", onlinePrinting, noOfCopies, reportParam, defaultTextReportConfig.AssemblyQualifiedTextReportClassName);
                    }
                    else
                    {
                        // With no assigned layout, this count usually comes back empty, and
                        // PrintText_V2 then uses the default text format.
                        pagebreakAtCount = reportInfo.ReportLayout.TextReportPagebreakAt;
                        PrintText_V2(reportModuleName, onlinePrinting, noOfCopies, reportParam, pagebreakAtCount, false);
                    }
                }
            }
        }

        /// <summary>
        /// Prints the text.
        /// </summary>
        /// <param name="reportInfo">The report info.</param>
        /// <param name="reportModuleName">Name of the report module.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="reportParam">The report param.</param>
        /// <param name="noOfCopies">The no of copies.</param>
        /// <param name="reportLayoutToPrint">The report layout to print.</param>
        private static void PrintText(TerminalReportInfo reportInfo, string reportModuleName, bool onlinePrinting, IReportParameter reportParam, int noOfCopies, string reportLayoutToPrint)
        {
            string assemblyQualifiedTextReportClassName = string.Empty;

            string printingVersion = string.Empty;

            int? pagebreakAtCount = null;

            // The layout's own version picks the engine. Only "1.0" and "2.0" are handled, and any
            // other value prints nothing.
            printingVersion = reportInfo.ReportLayout.PrintingVersion;

            if (printingVersion == "1.0")
            {
                // Same qualification rule as PrintInvoice: a name with a comma is used as is, and
                // otherwise ", " plus the DLL file name without extension is appended.
                if (reportInfo.ReportLayout.TextReportClassName.Contains(","))
                    assemblyQualifiedTextReportClassName = reportInfo.ReportLayout.TextReportClassName;
                else
                    assemblyQualifiedTextReportClassName = reportInfo.ReportLayout.TextReportClassName + ", " + Path.GetFileNameWithoutExtension(reportInfo.ReportLayout.TextReportDLLName);

                PrintText_V1(reportModuleName, "S", onlinePrinting, noOfCopies, reportParam, assemblyQualifiedTextReportClassName);
            }
            else if (printingVersion == "2.0")
            {
                pagebreakAtCount = reportInfo.ReportLayout.TextReportPagebreakAt;
                PrintText_V2(reportModuleName, onlinePrinting, noOfCopies, reportParam, pagebreakAtCount, false);
            }
        }

        /// <summary>
        /// Prints the text_v2.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopy">The no of copy.</param>
        /// <param name="reportParam">The report param.</param>
        /// <param name="pageBreakAt">The line count at which a page break is made.</param>
        /// <param name="generatePDF">if set to <c>true</c> [generate PDF].</param>
        private static void PrintText_V2(string reportName, bool onlinePrinting, int noOfCopy, IReportParameter reportParam, int? pageBreakAt, bool generatePDF)
        {
            // Stays empty if reportName matches none of the branches below, and an empty path is
            // then passed to PrintAsText.
            string reportPath = "";

            string reportFile = string.Empty;

            //Handle Report Selection List
            if (reportName == "POSInvoiceReport")
            {
                // Only the invoice supports template selection in text mode. All other report
                // names use the assigned layout or a default named after the category.
                if (_currentTerminal.AllowMultiReportTemplate)
                {
                    // Same picker as the graphics invoice. "" means cancelled, "<Default>" means
                    // the placeholder row, and any other value is a layout name.
                    reportFile = GetSelectedReportLayoutFromList();

                    // A cancelled dialog falls back to the assigned layout under
                    // CustomAssemblyPath, or to POSDefaultInvoice.rpt in SystemReportPath.
                    if (reportFile == "")
                    {
                        if (_currentTerminal.POSReportSettings.ReportLayout.HasValue)
                        {
                            string reportFileFullPath = _currentTerminal.POSReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                            reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                        }
                        else
                            reportPath = Path.Combine(SystemReportPath, "POSDefaultInvoice.rpt");
                    }
                    else
                    {
                        // A picked text template is looked up as name plus ".rpt" in
                        // CustomAssemblyPath, where MoveTextReports copies layout files.
                        if (reportFile == "<Default>")
                            reportPath = Path.Combine(SystemReportPath, "POSDefaultInvoice.rpt");
                        else
                            reportPath = Path.Combine(CustomAssemblyPath, reportFile + ".rpt");
                    }
                }
                else
                {
                    if (_currentTerminal.POSReportSettings.ReportLayout.HasValue == false)
                        reportPath = Path.Combine(SystemReportPath, "POSDefaultInvoice.rpt");
                    else
                    {
                        string reportFileFullPath = _currentTerminal.POSReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                        reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                    }
                }
            }
            else if (reportName == "HoldPosBillReport")
            {
                // Without an assigned layout, non-invoice text reports look for a file in
                // CustomAssemblyPath named after the ReportCategory value plus ".rpt", rather than
                // for a system default.
                if (_currentTerminal.HoldPosBillReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.HoldPOSBill + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.HoldPosBillReportSettings.ReportLayout.LayoutName + (_currentTerminal.HoldPosBillReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "DeliverySlipReport")
            {
                // The delivery slip calls ToString explicitly. The neighbouring branches rely on
                // string concatenation to convert the ReportCategory value.
                if (_currentTerminal.DeliverySlipReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.DeliverySlip.ToString() + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.DeliverySlipReportSettings.ReportLayout.LayoutName + (_currentTerminal.DeliverySlipReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "DeliverySlipVoidReport")
            {
                if (_currentTerminal.DeliverySlipVoidReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.DeliverySlipVoid + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.DeliverySlipVoidReportSettings.ReportLayout.LayoutName + (_currentTerminal.DeliverySlipVoidReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "DepositBillReport")
            {
                if (_currentTerminal.DepositBillReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.DepositBill + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.DepositBillReportSettings.ReportLayout.LayoutName + (_currentTerminal.DepositBillReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "GoodsReceiveReport")
            {
                if (_currentTerminal.GRCReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.GRC + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.GRCReportSettings.ReportLayout.LayoutName + (_currentTerminal.GRCReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "GRTReport")
            {
                if (_currentTerminal.GRTReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.GRT + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.GRTReportSettings.ReportLayout.LayoutName + (_currentTerminal.GRTReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "GVInvoiceReport")
            {
                if (_currentTerminal.GVReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.GVBill + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.GVReportSettings.ReportLayout.LayoutName + (_currentTerminal.GVReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "POSOrderReport")
            {
                if (_currentTerminal.POSOrderReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.POSOrder + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.POSOrderReportSettings.ReportLayout.LayoutName + (_currentTerminal.POSOrderReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "BelroZaDropReport")
            {
                if (_currentTerminal.BelroZaDropReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.BelroZaDrop + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.BelroZaDropReportSettings.ReportLayout.LayoutName + (_currentTerminal.BelroZaDropReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "BelroZaInOutReport")
            {
                if (_currentTerminal.BelroZaInOutReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.BelroZaInOut + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.BelroZaInOutReportSettings.ReportLayout.LayoutName + (_currentTerminal.BelroZaInOutReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "POSVoidBillReport")
            {
                if (_currentTerminal.VoidBillReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.VoidBill + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.VoidBillReportSettings.ReportLayout.LayoutName + (_currentTerminal.VoidBillReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "PTCBillReport")
            {
                if (_currentTerminal.PTCBillReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.PTCBill + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.PTCBillReportSettings.ReportLayout.LayoutName + (_currentTerminal.PTCBillReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }
            else if (reportName == "RefundBillReport")
            {
                if (_currentTerminal.RefundBillReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(CustomAssemblyPath, ReportCategory.RefundBill + ".rpt");
                else
                {
                    string reportFileFullPath = _currentTerminal.RefundBillReportSettings.ReportLayout.LayoutName + (_currentTerminal.RefundBillReportSettings.ReportLayout.ReportType == "RPT" ? ".rpt" : ".repx");
                    reportPath = Path.Combine(CustomAssemblyPath, reportFileFullPath);
                }
            }

            // Text output needs a printer. Offline, no file is produced, and only the resource
            // message Invoice_OfflinePrintingInTextMode is shown.
            if (onlinePrinting)
            {
                string reportExportFilePath = "";

                // The text PDF uses one fixed temp file name, POSInvoiceText.pdf, whatever the
                // bill id, so each request reuses the same path.
                if (generatePDF)
                    reportExportFilePath = Path.Combine(Path.GetTempPath(), "POSInvoiceText.pdf");

                // A positive pageBreakAt selects the NPM format, and null or a value of zero or
                // less selects the default format. For example, 40 gives NPMFormat, while null
                // fails the lifted comparison and gives Default.
                ReportManager.PrintAsText((pageBreakAt > 0 ? TextPrintFormats.NPMFormat : TextPrintFormats.Default), pageBreakAt, reportName, reportPath, noOfCopy, reportParam, generatePDF, reportExportFilePath);
            }
            else
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString($"Invoice_OfflinePrintingInTextMode"), System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Prints the text_v1.
        /// </summary>
        /// <param name="onlinePrinting">if set to <c>true</c> [online printing].</param>
        /// <param name="noOfCopy">The no of copy.</param>
        /// <param name="reportParam">The report param.</param>
        /// <param name="assemblyQualifiedReportClassName">Name of the assembly qualified report class.</param>
        private static void PrintText_V1(string reportName, string reportHeaderBasis, bool onlinePrinting, int noOfCopy, IReportParameter reportParam, string assemblyQualifiedReportClassName)
        {
            // Version 1.0 text printing goes through TextReportManager, which is handed an
            // assembly-qualified class name to load.
            TextReportManager printTextReport = new TextReportManager();

            // Offline gives the same message as the version 2.0 text path, and nothing is printed.
            if (onlinePrinting)
            {
                // The invoice is special-cased. Its data is loaded here as a DataSet, while other
                // reports pass their parameter object to TextReportManager.
                if (reportName == "POSInvoiceReport")
                {
                    IPOSReportModel reportModel = VeldeBex.Unity.Instance.Resolve<IPOSReportModel>();

                    // The cast requires the caller to pass a POSBillDocumentParamId. Any other
                    // parameter type with this report name throws InvalidCastException.
                    DataSet invoiceDoc = reportModel.GetInvoiceReportData(((POSBillDocumentParamId)reportParam).POSBillId);

                    printTextReport.PrintReport("Invoice", reportHeaderBasis, assemblyQualifiedReportClassName, invoiceDoc, noOfCopy);
                }
                else
                {
                    // The report header basis is passed through. Every caller in this class uses
                    // "S".
                    printTextReport.PrintReport(reportName, reportHeaderBasis, assemblyQualifiedReportClassName, reportParam, noOfCopy);
                }
            }
            else
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString($"Invoice_OfflinePrintingInTextMode"), System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Writes to zip file.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <param name="zipFileName">Name of the zip file.</param>
        private static void WriteToZipFile(byte[] bytes, string zipFileName)
        {
            // FileMode.Create truncates an existing file of the same name, so the zip holds only
            // the new bytes.
            FileStream writerFileStream = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter binaryWriter = new BinaryWriter(writerFileStream);

            binaryWriter.Write(bytes);

            // Closing the BinaryWriter also closes the FileStream beneath it, which releases the
            // file before ZipFile.Read opens it.
            binaryWriter.Close();
        }

        /// <summary>
        /// Extracts the zip file.
        /// </summary>
        /// <param name="zipFile">The zip file.</param>
        /// <param name="extractLocation">The extract location.</param>
        private static void ExtractZipFile(string zipFile, string extractLocation)
        {
            // Path.Combine returns the second argument when it is rooted, so a full zip path is
            // used as is.
            string executeablePath = extractLocation.Substring(0, extractLocation.LastIndexOf(Path.DirectorySeparatorChar));
            string _zipFileFullPath = Path.Combine(executeablePath, zipFile);

            // Opens the package from the combined path. For a Temp folder under
            // ApplicationReportPath, the parent is ApplicationReportPath, and the rooted zip path
            // passes through unchanged.
            using (ZipFile zip = ZipFile.Read(_zipFileFullPath))
            {
                // Files already present in the target are overwritten without prompting. Entries
                // keep their folder structure inside extractLocation.
                zip.ExtractAll(extractLocation, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Moves the graphics reports.
        /// </summary>
        /// <param name="sourceFolder">The source folder.</param>
        /// <param name="reportlayoutName">Name of the reportlayout.</param>
        /// <param name="reportType">Type of the report.</param>
        private static void MoveGraphicsReports(string sourceFolder, string reportlayoutName, ReportType reportType)
        {
            // Only top-level .xml, .jpg and .zip files are deleted. Copies of those types in
            // subfolders stay, but the rpt and repx scans below ignore them anyway.
            string[] xmlFileNames = Directory.GetFiles(sourceFolder, "*.xml");

            foreach (string fileName in xmlFileNames)
                Utilities.DeleteFile(fileName, true);

            string[] jpgFileNames = Directory.GetFiles(sourceFolder, "*.jpg");

            foreach (string fileName in jpgFileNames)
                Utilities.DeleteFile(fileName, true);

            string[] zipFileNames = Directory.GetFiles(sourceFolder, "*.zip");

            foreach (string fileName in zipFileNames)
                Utilities.DeleteFile(fileName, true);

            // Report files are searched in every subfolder, so a package that nests its .rpt
            // inside a folder is still found.
            string[] rptFileNames = Directory.GetFiles(sourceFolder, "*.rpt", SearchOption.AllDirectories);
            string[] repxFileNames = Directory.GetFiles(sourceFolder, "*.repx", SearchOption.AllDirectories);

            string destinationFilePath = "";

            foreach (string fileName in rptFileNames)
            {
                // Every .rpt found gets the same destination name, LayoutName.rpt in
                // ReportLayoutPath, whatever its own name was. Likewise, every .repx is written to
                // LayoutName.repx.
                destinationFilePath = Path.Combine(ReportLayoutPath, reportlayoutName + ".rpt");
                Utilities.CopyFile(fileName, destinationFilePath, true, true);
            }

            foreach (string fileName in repxFileNames)
            {
                destinationFilePath = Path.Combine(ReportLayoutPath, reportlayoutName + ".repx");
                Utilities.CopyFile(fileName, destinationFilePath, true, true);
            }
        }

        /// <summary>
        /// Moves the text reports.
        /// </summary>
        /// <param name="sourceFolder">The source folder.</param>
        /// <param name="posReportLayoutName">Name of the reportlayout.</param>
        /// <param name="reportType">Type of the report.</param>
        private static void MoveTextReports(string sourceFolder, string posReportLayoutName, ReportType reportType)
        {
            // Same top-level cleanup as MoveGraphicsReports. Only after it has run does every
            // remaining file under sourceFolder, at any depth, get copied.
            string[] xmlFileNames = Directory.GetFiles(sourceFolder, "*.xml");

            foreach (string fileName in xmlFileNames)
                Utilities.DeleteFile(fileName, true);

            string[] jpgFileNames = Directory.GetFiles(sourceFolder, "*.jpg");

            foreach (string fileName in jpgFileNames)
                Utilities.DeleteFile(fileName, true);

            string[] zipFileNames = Directory.GetFiles(sourceFolder, "*.zip");

            foreach (string fileName in zipFileNames)
                Utilities.DeleteFile(fileName, true);


            // Text layouts and their DLLs go to CustomAssemblyPath. PrintText_V2, the template
            // pickers and the POS order preview all look for text files there.
            string destinationFolderPath = AppContext.CustomAssemblyPath;
            // The scan includes every file type left after the cleanup, such as .txt or .config
            // files, and each is renamed by the rule below.
            string[] dllAndRPTFileNames = Directory.GetFiles(sourceFolder, "*.*", SearchOption.AllDirectories);

            string destinationFilePath = "";

            // DLLs are copied under the ".dll" name. Every other file that does not end in ".repx"
            // is copied under the ".rpt" name, so later files overwrite earlier ones.
            foreach (string fileName in dllAndRPTFileNames)
            {
                if (fileName.EndsWith(".repx"))
                {
                    destinationFilePath = Path.Combine(destinationFolderPath, posReportLayoutName + ".repx");
                }
                else if (fileName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                {
                    destinationFilePath = Path.Combine(destinationFolderPath, posReportLayoutName + ".dll");
                }
                else
                {
                    destinationFilePath = Path.Combine(destinationFolderPath, posReportLayoutName + ".rpt");
                }

                if (string.IsNullOrEmpty(destinationFilePath) == false)
                {
                    Utilities.CopyFile(fileName, destinationFilePath, true, true);
                }
                else
                {
                    throw new Exception("No destination path has been specified for text mode printing, report type: " + reportType);
                }
            }
        }

        /// <summary>
        /// Gets the temp report file path with a timestamp.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <returns></returns>
        private static string GetTempReportFile(string reportName)
        {
            // Name format: report name, underscore, then day, month, year, underscore and a
            // 12-hour time with no AM or PM marker. Two calls twelve hours apart at the same clock
            // time therefore produce the same name.
            string reportFileName = reportName + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".txt";
            string reportFilePath = Path.Combine(OfflineReportPath, reportFileName);

            // Any older file with that name in OfflineReportPath is deleted first, so the caller
            // always gets a path with no existing file.
            if (File.Exists(reportFilePath))
                File.Delete(reportFilePath);

            return reportFilePath;
        }


        /// <summary>
        /// Builds the list of invoice layouts that can be used right now, shows it in a modal
        /// picker and returns the chosen name. It returns "" on cancel, and "&lt;Default&gt;" when
        /// the placeholder row was chosen.
        /// </summary>
        private static string GetSelectedReportLayoutFromList()
        {
            string reportPath = string.Empty;

            string reportType = string.Empty;

            DataSet ds = null;

            // The query asks for live invoice layouts in the terminal's printing mode. When a
            // layout is assigned, the row whose LayoutId equals it is requested as well. Quotes in
            // the mode are doubled before being placed inside the filter literal.
            if (_currentTerminal.POSReportSettings.ReportLayout.HasValue == false)
                ds = reportLayoutDAL.GetLayoutList(
                                                   new ColumnList(new string[] { "LayoutId", "LayoutName", "ReportType", "PrintingMode", "PrintingModeDisplay", "PrintingVersion" }),
                                                   new FilterCriteria("Category = 'Invoice' and Extinct = 0 and PrintingMode = '" + (_currentTerminal.POSReportSettings.PrintingMode ?? "").Replace("'", "''") + "'"),
                                                   null
                                                 );
            else
                ds = reportLayoutDAL.GetLayoutList(
                                                   new ColumnList(new string[] { "LayoutId", "LayoutName", "ReportType", "PrintingMode", "PrintingModeDisplay", "PrintingVersion" }),
                                                   new FilterCriteria("Category = 'Invoice' and Extinct = 0 and PrintingMode = '" + (_currentTerminal.POSReportSettings.PrintingMode ?? "").Replace("'", "''") + "' or LayoutId =" + _currentTerminal.POSReportSettings.ReportLayout.LayoutId),
                                                   null
                                                 );

            // Clone copies only the column layout. The rows that pass the checks below are
            // imported into this empty table.
            DataTable validDt = ds.Tables[0].Clone();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string printingMode = string.Empty;
                string layoutName = string.Empty;
                string printingVersion = string.Empty;

                printingMode = DBValueToCLRConverter.ToString(row["PrintingMode"], "");
                layoutName = DBValueToCLRConverter.ToString(row["LayoutName"], "");
                printingVersion = DBValueToCLRConverter.ToString(row["PrintingVersion"], "");
                reportType = DBValueToCLRConverter.ToString(row["ReportType"], "");

                // Text layouts are checked on disk: version 2.0 appends a dot and the lowercased
                // ReportType value to the name, and 1.0 appends ".dll". Other versions check the
                // bare name.
                if (printingMode == "T")
                    if (printingVersion == "2.0")
                        layoutName += "." + reportType.ToLower();
                    else if (printingVersion == "1.0")
                        layoutName += ".dll";

                // Text rows count only if their file exists in CustomAssemblyPath. For example,
                // "Bill" at version 2.0 with ReportType "RPT" needs Bill.rpt, and at version 1.0
                // it needs Bill.dll. Graphics rows are always kept.
                if (printingMode == "T")
                {
                    if (File.Exists(Path.Combine(AppContext.CustomAssemblyPath, layoutName)))
                    {
                        validDt.ImportRow(row);
                    }
                }
                else
                    validDt.ImportRow(row);

            }

            // If nothing qualifies, a single placeholder row named "<Default>" is offered.
            // Choosing it makes the callers use POSDefaultInvoice.rpt.
            if (validDt.Rows.Count == 0)
            {
                DataRow defaultRow = validDt.NewRow();

                defaultRow["LayoutName"] = "<Default>";
                validDt.Rows.Add(defaultRow);
            }

            // The assigned layout, if it survived the checks, is moved to the top of the list so
            // it appears first in the picker.
            if (_currentTerminal.POSReportSettings.ReportLayout.HasValue)
            {
                // Only the first match is moved, which matters only if the query returned the same
                // LayoutId twice.
                DataRow[] rows = validDt.Select("LayoutId =" + _currentTerminal.POSReportSettings.ReportLayout.LayoutId);

                if (rows.Length != 0)
                {
                    // A row cannot be reinserted after removal, so its values are copied into a
                    // new row of the same table. That copy then goes in at index 0.
                    DataRow firstRow = validDt.NewRow();
                    firstRow.ItemArray = rows[0].ItemArray;
                    validDt.Rows.Remove(rows[0]);
                    validDt.Rows.InsertAt(firstRow, 0);
                }
            }

            var presenter = new IXLEDEX.Report.UI.Presenter.ReportSelectionPresenter();

            presenter.Load(validDt);

            // The picker is hosted in a fixed-size modal form with no maximize or minimize.
            // ShowDialog blocks until the user closes it.
            Form fm = WindowsHelper.LoadControlInForm(presenter.UI, "Select Report Template", true);
            fm.MaximizeBox = false;
            fm.MinimizeBox = false;
            fm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult dr = fm.ShowDialog();

            WindowsHelper.UnloadControlFromForm(fm, presenter.UI);

            fm.Dispose();

            // Cancel returns an empty string, which every caller treats as "use the assigned
            // layout or the system default".
            if (dr == DialogResult.Cancel)
                return "";

            // The selection is read before the presenter is disposed, because the name has to come
            // from the live presenter.
            reportPath = presenter.SelectedRPTName;

            presenter.Dispose();


            return reportPath;
        }

        /// <summary>
        /// Order counterpart of GetSelectedReportLayoutFromList. Graphics rows here are also kept
        /// only if their file exists, in ReportLayoutPath.
        /// </summary>
        private static string GetSelectedPOSOrderReportLayout()
        {
            string reportPath = string.Empty;

            string reportType = string.Empty;

            DataSet ds = null;

            // Same query shape as the invoice picker, using POSOrder and the POS order settings'
            // printing mode and assigned layout id.
            if (_currentTerminal.POSOrderReportSettings.ReportLayout.HasValue == false)
                ds = reportLayoutDAL.GetLayoutList(
                                                   new ColumnList(new string[] { "LayoutId", "LayoutName", "PrintingMode", "PrintingModeDisplay", "PrintingVersion", "ReportType" }),
                                                   new FilterCriteria("Category = 'POSOrder' and Extinct = 0 and PrintingMode = '" + (_currentTerminal.POSOrderReportSettings.PrintingMode ?? "").Replace("'", "''") + "'"),
                                                   null
                                                 );
            else
                ds = reportLayoutDAL.GetLayoutList(
                                                   new ColumnList(new string[] { "LayoutId", "LayoutName", "PrintingMode", "PrintingModeDisplay", "PrintingVersion", "ReportType" }),
                                                   new FilterCriteria("Category = 'POSOrder' and Extinct = 0 and PrintingMode = '" + (_currentTerminal.POSOrderReportSettings.PrintingMode ?? "").Replace("'", "''") + "' or LayoutId =" + _currentTerminal.POSOrderReportSettings.ReportLayout.LayoutId),
                                                   null
                                                 );

            DataTable validDt = ds.Tables[0].Clone();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string printingMode = string.Empty;
                string layoutName = string.Empty;
                string printingVersion = string.Empty;

                printingMode = DBValueToCLRConverter.ToString(row["PrintingMode"], "");
                layoutName = DBValueToCLRConverter.ToString(row["LayoutName"], "");
                printingVersion = DBValueToCLRConverter.ToString(row["PrintingVersion"], "");
                reportType = DBValueToCLRConverter.ToString(row["ReportType"], "");

                if (printingMode == "T")
                    if (printingVersion == "2.0")
                        layoutName += "." + reportType.ToLower();
                    else if (printingVersion == "1.0")
                        layoutName += ".dll";

                // Text rows need their file in CustomAssemblyPath, following the same version 2.0
                // and version 1.0 naming rule as the invoice list.
                if (printingMode == "T")
                {
                    if (File.Exists(Path.Combine(AppContext.CustomAssemblyPath, layoutName)))
                    {
                        validDt.ImportRow(row);
                    }
                }

                // For orders, graphics layouts are listed only if the file exists in the report
                // layout folder, named with a dot and the lowercased ReportType value appended.
                if (printingMode == "G")
                {
                    if (File.Exists(Path.Combine(AppContext.ReportLayoutPath, layoutName + "." + reportType.ToLower())))
                    {
                        validDt.ImportRow(row);
                    }
                }
            }

            // An empty list becomes a single "<Default>" row, which maps to POSDefaultOrder.rpt in
            // the callers.
            if (validDt.Rows.Count == 0)
            {
                DataRow defaultRow = validDt.NewRow();

                defaultRow["LayoutName"] = "<Default>";
                validDt.Rows.Add(defaultRow);
            }

            // The assigned order layout, when present in the list, is moved to the top by the same
            // copy, remove and insert steps.
            if (_currentTerminal.POSOrderReportSettings.ReportLayout.HasValue)
            {
                DataRow[] rows = validDt.Select("LayoutId =" + _currentTerminal.POSOrderReportSettings.ReportLayout.LayoutId);

                if (rows.Length != 0)
                {
                    DataRow firstRow = validDt.NewRow();
                    firstRow.ItemArray = rows[0].ItemArray;
                    validDt.Rows.Remove(rows[0]);
                    validDt.Rows.InsertAt(firstRow, 0);
                }
            }

            var presenter = new IXLEDEX.Report.UI.Presenter.ReportSelectionPresenter();

            presenter.Load(validDt);

            Form fm = WindowsHelper.LoadControlInForm(presenter.UI, "Select Report Template", true);
            fm.MaximizeBox = false;
            fm.MinimizeBox = false;
            fm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult dr = fm.ShowDialog();

            WindowsHelper.UnloadControlFromForm(fm, presenter.UI);

            fm.Dispose();

            // Cancel returns "", and PrintPOSOrder and PreviewPOSOrder then fall back to the
            // assigned layout or the default order report.
            if (dr == DialogResult.Cancel)
                return "";

            reportPath = presenter.SelectedRPTName;

            presenter.Dispose();


            return reportPath;
        }

        #endregion
    }
}
