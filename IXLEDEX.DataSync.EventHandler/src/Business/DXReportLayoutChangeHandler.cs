/*
 * Mirrors report layouts from a data-exchange event into local storage. HandleEvent logs the
 * ReportLayout row count, counting a missing table as 0, and passes the table on;
 * UpdateReportLayouts returns at once when it is null. For each row it checks whether the layout
 * id is already stored, then updates or inserts it. Afterwards it removes the layout from the
 * terminal when the row is marked extinct. The logger indent is raised for the run and restored in
 * a finally block.
 */
using Common.DataSync.Business;
using Common.Types;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXReportLayoutChangeHandler : DXEventHandlerBase
    {
        #region Private Variables

        IDataSyncEventHandlerDataAccess _DAL;

        #endregion

        #region Constructor

        public DXReportLayoutChangeHandler()
        {
            // Resolved once from the Unity container and reused for every layout row and event.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                DataSet ds = dxEvent.Data;

                Logger.Log(LogLevel.Debug, string.Format("DXReportLayoutChangeHandler: Updating Report Layout Records = {0}...", ds.Tables["ReportLayout"] == null ? 0 : ds.Tables["ReportLayout"].Rows.Count), true);
                UpdateReportLayouts(ds.Tables["ReportLayout"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        private void UpdateReportLayouts(DataTable POSInvoiceLayouts)
        {
            // This guard matches the null check in the log line, so an event without a
            // ReportLayout table does nothing.
            if (POSInvoiceLayouts == null) return;
            int layoutId = 0;
            int istableCount = 0;
            string layoutName = string.Empty;
            string reportType = string.Empty;
            byte[] layoutData = null;
            string printingMode = string.Empty;
            string layoutOwner = string.Empty;
            string category = string.Empty;
            string dllName = string.Empty;
            string classname = string.Empty;
            string printingVersion = string.Empty;
            int extinct=0;
            // pageBreakAt is nullable and is filled by ToNullableInt, so a null page-break column
            // reaches the data layer as null.
            int? pageBreakAt = null;
            foreach (DataRow row in POSInvoiceLayouts.Rows)
            {
                layoutId = DBValueToCLRConverter.ToInt(row["LayoutId"], 0);
                layoutName = DBValueToCLRConverter.ToString(row["LayoutName"], "");
                reportType = DBValueToCLRConverter.ToString(row["ReportType"], "");
                // LayoutData is read by a direct cast, so the column must hold a byte array or
                // DBNull; DBNull becomes null rather than an empty array.
                if (row["LayoutData"] != System.DBNull.Value)
                    layoutData = (byte[])(row["LayoutData"]);
                else
                    layoutData = null;
                printingMode = DBValueToCLRConverter.ToString(row["PrintingMode"], "");
                layoutOwner = DBValueToCLRConverter.ToString(row["LayoutOwner"], "");
                category = DBValueToCLRConverter.ToString(row["Category"], "");
                // A null Extinct column becomes 0, which keeps the layout on the terminal.
                extinct = DBValueToCLRConverter.ToInt(row["Extinct"], 0); ;
                dllName = DBValueToCLRConverter.ToString(row["TextReportDLLName"], "");
                classname = DBValueToCLRConverter.ToString(row["TextReportClassName"], "");
                printingVersion = DBValueToCLRConverter.ToString(row["PrintingVersion"], "");
                pageBreakAt = DBValueToCLRConverter.ToNullableInt(row["TEXTREPORTPAGEBREAKAT"]);
               

                // Existence test: the row count of the first table returned for this id picks the
                // branch. For example, one stored row (count 1) updates and none (count 0)
                // inserts.
                istableCount = _DAL.GetReportLayout(layoutId).Tables[0].Rows.Count;
                if (istableCount > 0)
                    _DAL.UpdateReportLayouts(layoutId, layoutName, reportType, layoutData, printingMode, layoutOwner, dllName, classname, category, printingVersion, extinct, pageBreakAt);
                else
                    _DAL.InsertReportLayouts(layoutId, layoutName, reportType, layoutData, printingMode, layoutOwner, dllName, classname, category, printingVersion, extinct,pageBreakAt);
                // Runs after the upsert, so an extinct layout is still stored with extinct set to
                // 1 and is then removed from the terminal. Any value other than 1 leaves the
                // layout on the terminal.
                if (extinct == 1)
                    _DAL.RemoveReportLayoutFromTerminal(layoutId);
            }

        }

        /// <summary>
        /// Display header and footer for custom invoice
        /// </summary>
        /// <param name="ReportHeaderFooter"></param>
        private void UpsertReportHeaderFooter(DataTable ReportHeaderFooter)
        {
            if (ReportHeaderFooter == null) return;
            string layoutCategory = "";
            string header1 = null;
            string header2 = null;
            string footer1 = null;
            string footer2 = null;
            _DAL.DeleteReportHeaderFooter();
            foreach (DataRow row in ReportHeaderFooter.Rows)
            {
                layoutCategory = DBValueToCLRConverter.ToString(row["LayoutCategory"], "");
                header1 = DBValueToCLRConverter.ToString(row["Header1"], "");
                header2 = DBValueToCLRConverter.ToString(row["Header2"], "");
                footer1 = DBValueToCLRConverter.ToString(row["Footer1"], "");
                footer2 = DBValueToCLRConverter.ToString(row["Footer2"], "");
                _DAL.InsertCustomReportHeaderFooter(layoutCategory, header1, header2, footer1, footer2);
            }

        }
    }
}
