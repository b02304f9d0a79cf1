/*
 * Loads one till's print setting for one report category, or builds one from given values for the
 * terminal screen to save. Get resolves ITerminalDataAccess from the Unity container and filters
 * by till id and by the stored category name that CategoryName returns. It then copies the first
 * matching row into the private fields, while Create fills the same fields from its arguments.
 * Both routes leave a layout object in place, falling back to ReportLayoutInfo.Get(0) when no
 * layout is given.
 */
using System;
using System.Data;
using Common.Types.ReportLayout;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Terminal
{
    /// <summary>
    /// One till's print setting for one document category, read from v_TerminalReport.
    /// </summary>
    public class TerminalReportInfo : InfoObjectBase
    {
        #region Private variables

        int _terminalReportId;
        string _printingMode;
        string _printerName;
        string _paperSize;
        string _paperOrientation;
        /// <summary>
        /// Filled on every path through Get and Create, with ReportLayoutInfo.Get(0) used when no
        /// layout id or object is supplied.
        /// </summary>
        ReportLayoutInfo _reportLayout;

        #endregion

        #region Public properties

        public int TerminalReportId { get { return _terminalReportId; } }

        /// <summary>"T" for text printing, "G" for graphics printing, empty when not set.</summary>
        public string PrintingMode { get { return _printingMode; } }

        public string PrinterName { get { return _printerName; } }

        public string PaperSize { get { return _paperSize; } }

        public string PaperOrientation { get { return _paperOrientation; } }

        /// <summary>The assigned layout; HasValue is false when none is assigned.</summary>
        public ReportLayoutInfo ReportLayout { get { return _reportLayout; } }

        #endregion

        #region Constructor

        /// <summary>
        /// The setting of the category for the till. HasValue is false when the till has no entry
        /// for it.
        /// </summary>
        public static TerminalReportInfo Get(int terminalId, ReportCategory category)
        {
            TerminalReportInfo info = new TerminalReportInfo();
            // Assigned before the query so that the early return for a till without an entry still
            // carries the id-0 layout.
            info._reportLayout = ReportLayoutInfo.Get(0);

            ITerminalDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();
            // For till 3 and ReportCategory.POS the filter reads TerminalId = 3 AND Category =
            // 'Invoice'. The stored category text must match CategoryName exactly, or no row is
            // found.
            FilterCriteria criteria = new FilterCriteria(
                "TerminalId = " + terminalId + " AND Category = '" + CategoryName(category) + "'");
            DataSet ds = dataAccess.GetTerminalReport(null, criteria, null);
            // No table or no row means there is no entry, and the object goes back without
            // HasValue being set here.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            // Only the first matching row is read, and any further rows for the same till and
            // category are ignored.
            DataRow row = ds.Tables[0].Rows[0];
            info._terminalReportId = DBValueToCLRConverter.ToInt(row["TerminalReportId"], 0);
            info._printingMode = DBValueToCLRConverter.ToString(row["PrintingMode"], string.Empty);
            // Printer, paper size and orientation all come from the Graphics columns, with
            // string.Empty passed as the fallback for each.
            info._printerName = DBValueToCLRConverter.ToString(row["GraphicsPrinterName"], string.Empty);
            info._paperSize = DBValueToCLRConverter.ToString(row["GraphicsPaperSize"], string.Empty);
            info._paperOrientation = DBValueToCLRConverter.ToString(row["GraphicsPaperOrientation"], string.Empty);
            // A missing layout id falls back to 0, which gives the same layout as a till with no
            // entry.
            info._reportLayout = ReportLayoutInfo.Get(DBValueToCLRConverter.ToInt(row["ReportLayoutId"], 0));
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// Private, so instances come only from Get and Create.
        /// </summary>
        private TerminalReportInfo()
        { }

        /// <summary>
        /// A setting with the given values, for the terminal screen to save.
        /// </summary>
        public static TerminalReportInfo Create(int terminalReportId, string printingMode, string printerName,
            string paperSize, string paperOrientation, ReportLayoutInfo reportLayout)
        {
            TerminalReportInfo info = new TerminalReportInfo();
            info._terminalReportId = terminalReportId;
            info._printingMode = printingMode;
            info._printerName = printerName;
            info._paperSize = paperSize;
            info._paperOrientation = paperOrientation;
            // A null layout gets the same id-0 default that Get uses.
            info._reportLayout = reportLayout ?? ReportLayoutInfo.Get(0);
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// The Category value the database stores for the category.
        /// </summary>
        public static string CategoryName(ReportCategory category)
        {
            // Six categories are stored under names that differ from their enum names; for
            // example, GRC becomes GoodsReceive. Every other category uses its enum name as
            // ToString gives it.
            switch (category)
            {
                case ReportCategory.POS: return "Invoice";
                case ReportCategory.GVBill: return "GVInvoice";
                case ReportCategory.PTCBill: return "PettyCashBill";
                case ReportCategory.VoidBill: return "VoidPOSBill";
                case ReportCategory.DeliverySlipVoid: return "VoidDeliverySlip";
                case ReportCategory.GRC: return "GoodsReceive";
                default: return category.ToString();
            }
        }

        #endregion

        #region ResetValues

        /// <summary>
        /// Clears the id and text fields to 0 and string.Empty, and leaves _reportLayout holding
        /// whatever it held.
        /// </summary>
        protected override void Reset_Values()
        {
            _terminalReportId = 0;
            _printingMode = string.Empty;
            _printerName = string.Empty;
            _paperSize = string.Empty;
            _paperOrientation = string.Empty;
        }

        #endregion
    }
}
