/*
 * Applies the tables carried by a data-exchange event to the local store: discounts, document
 * numbering schemes, pivot and ordinary report layouts, discount block lists, report headers and
 * footers, and mail event settings. HandleEvent reads each table by name from the event's DataSet
 * and, for most of them, first runs a pass that flags as extinct, or removes, local records whose
 * keys the incoming table lacks. It then writes every incoming row, choosing update or insert
 * where needed. All reads and writes go through the one data-access object resolved in the
 * constructor, and dated writes use AppContext.CurrentDate, read once per step so a batch shares
 * one timestamp. The order matters: each extinct pass compares the store with the event before the
 * rows are written, and mail settings are deleted by event name before being inserted again.
 */
using System;
using System.Data;

using Microsoft.Practices.Unity;

using Common.Types.DataSync;
using VeldeBex;
using NPOS.Types.DataSync;
using Common.DataSync.Business;
using VeldeBex.Core;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Besides _DAL, the handler keeps no state between calls, so everything a run needs comes from
    /// the event's DataSet.
    /// </summary>
    public class DXAllocationAssignHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Resolved once per handler instance and shared by every step below.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;
        public DXAllocationAssignHandler()
            : base()
        {
            // Taken from the VeldeBex.Unity container, so a mapping for the interface must be
            // registered before a handler is built; if Unity cannot build the type, the
            // constructor fails.
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Each table is fetched by name from the DataSet, and a missing table yields null from the
        /// collection indexer, so the log call's Rows.Count throws before that step runs. An
        /// exception from any step propagates, and nothing in this method undoes the steps already
        /// done.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dsEventData;
            try
            {
                // Raising the indent nests this event's log lines, and the finally block restores
                // it even when a step throws.
                Logger.IndentLevel++;
                dsEventData = dxEvent.Data;
                Logger.Log(LogLevels.logVERBOSE, string.Format("DXAllocationAssignHandler: Updating Discount. Records = {0}...", dsEventData.Tables["Discount"].Rows.Count), true);
                // Runs before UpdateDiscounts so local discounts are compared with the incoming
                // table before its rows are written.
                ExtinctDiscount(dsEventData.Tables["Discount"]);
                UpdateDiscounts(dsEventData.Tables["Discount"]);
                Logger.Log(LogLevels.logVERBOSE, string.Format("DXAllocationAssignHandler: Updating Document Numbering Scheme. Records = {0}...", dsEventData.Tables["DocNumberScheme"].Rows.Count), true);
                // Same order as discounts: local schemes missing from the event are flagged, and
                // their terminal assignment is cleared, before the incoming schemes are upserted.
                ExtinctDocNumberingScheme(dsEventData.Tables["DocNumberScheme"]);
                UpdateDocNumberingSchemes(dsEventData.Tables["DocNumberScheme"]);

                Logger.Log(LogLevels.logVERBOSE, string.Format("DXAllocationAssignHandler: Updating Pivot Report Layout Records = {0}...", dsEventData.Tables["PivotReportLayout"].Rows.Count), true);
                // No separate extinct pass here, because UpdatePivotReportLayouts removes parent
                // layouts that are missing from the event by itself.
                UpdatePivotReportLayouts(dsEventData.Tables["PivotReportLayout"]);
                Logger.Log(LogLevels.logVERBOSE, string.Format("DXAllocationAssignHandler: Updating Report Layout Records = {0}...", dsEventData.Tables["ReportLayout"].Rows.Count), true);
                ExtinctReportLayouts(dsEventData.Tables["ReportLayout"]);
                UpsertReportLayouts(dsEventData.Tables["ReportLayout"]);
                Logger.Log(LogLevels.logVERBOSE, string.Format("DXAllocationAssignHandler: Updating discount block list. Records = {0}...", dsEventData.Tables["DiscountBlockList"].Rows.Count), true);
                // Takes the Discount table as well, because block lists are replaced per discount
                // in that table, not per row of the block-list table.
                UpsertDiscountBlockList(dsEventData.Tables["DiscountBlockList"], dsEventData.Tables["Discount"]);
                Logger.Log(LogLevels.logVERBOSE, string.Format("DXAllocationChangeHandler: Updating Report header footer Records = {0}...", dsEventData.Tables["ReportHeaderFooter"].Rows.Count), true);
                UpsertReportHeaderFooter(dsEventData.Tables["ReportHeaderFooter"]);
                Logger.Log(LogLevels.logVERBOSE, string.Format("DXAllocationChangeHandler: Deleting MailEventConfig Records = {0}...", dsEventData.Tables["MailEventConfig"].Rows.Count), true);
                // Deleting by event name first lets the insert below replace each named event's
                // settings; events not named in the table keep their stored settings.
                DeleteMailEventConfig(dsEventData.Tables["MailEventConfig"]);
                Logger.Log(LogLevels.logVERBOSE, string.Format("DXAllocationChangeHandler: Updating MailEventConfig Records = {0}...", dsEventData.Tables["MailEventConfig"].Rows.Count), true);
                InsertMailEventConfig(dsEventData.Tables["MailEventConfig"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted DataTable.Select literal;
        /// for example AB'C becomes AB''C. A null value is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Converts each row with defaults for DBNull (empty string, zero), keeps MaxDiscAmt and
        /// DiscApplMinBillValue nullable so their absence stays distinct from zero, and upserts one
        /// discount per row.
        /// </summary>
        private void UpdateDiscounts(DataTable discount)
        {
            if (discount == null)
                return;

            //Common parameters
            string discountId = string.Empty;
            string name = string.Empty;
            decimal factor = decimal.Zero;
            string basis = string.Empty;
            int isChangeableAtPos = 0;
            string applicableAt = string.Empty;
            string appliesTo = string.Empty;
            int isExtinct = 0;
            decimal? maxDiscAmt;
            decimal? discApplMinBillValue;
            // Read once before the loop, so every discount in the batch gets the same date.
            DateTime currentDate = AppContext.CurrentDate;

            foreach (DataRow row in discount.Rows)
            {
                discountId = DBValueToCLRConverter.ToString(row["DiscountId"], "");
                name = DBValueToCLRConverter.ToString(row["Name"], "");
                factor = DBValueToCLRConverter.ToDecimal(row["Factor"], decimal.Zero);
                basis = DBValueToCLRConverter.ToString(row["Basis"], "");
                isChangeableAtPos = DBValueToCLRConverter.ToInt(row["IsChangeableAtPos"], 0);
                applicableAt = DBValueToCLRConverter.ToString(row["ApplicableAt"], "");
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);
                appliesTo = DBValueToCLRConverter.ToString(row["AppliesTo"], "");
                maxDiscAmt = DBValueToCLRConverter.ToNullableDecimal(row["MaxDiscAmt"]);
                discApplMinBillValue = DBValueToCLRConverter.ToNullableDecimal(row["DiscApplMinBillValue"]);
                // The row's own IsExtinct is passed, so for discounts present in the event the
                // incoming data decides the flag.
                _DAL.UpsertDiscount(discountId, name, factor, basis, isChangeableAtPos, applicableAt, isExtinct, appliesTo, maxDiscAmt, discApplMinBillValue, currentDate);
            }
        }

        /// <summary>
        /// Upserts one numbering scheme per incoming row, converting DBNull to an empty string or
        /// zero.
        /// </summary>
        private void UpdateDocNumberingSchemes(DataTable docScheme)
        {
            //Common Parameters
            string DOCSchemeID = string.Empty, SampleNOString = string.Empty, menuName = string.Empty;
            string docSchemeName = string.Empty, prefix = string.Empty, suffix = string.Empty;
            int startSeq = 0, maxLength = 0, resetDay = 0, resetMonth = 0;
            string resetType = string.Empty, paddingChar = string.Empty;
            int IsGlobalUnique = 0;

            int isExtinct = 0;
            DateTime currentDate = AppContext.CurrentDate;

            foreach (DataRow row in docScheme.Rows)
            {
                DOCSchemeID = DBValueToCLRConverter.ToString(row["DocSchemeId"], "");
                docSchemeName = DBValueToCLRConverter.ToString(row["Name"], "");
                prefix = DBValueToCLRConverter.ToString(row["PrefixFormat"], "");
                suffix = DBValueToCLRConverter.ToString(row["SuffixFormat"], "");
                startSeq = DBValueToCLRConverter.ToInt(row["SeqStartFrom"], 0);
                // SeqSegmentLength is read into maxLength and passed in that position.
                maxLength = DBValueToCLRConverter.ToInt(row["SeqSegmentLength"], 0);
                paddingChar = DBValueToCLRConverter.ToString(row["SeqPaddingChar"], "");
                resetType = DBValueToCLRConverter.ToString(row["ResetType"], "");
                resetDay = DBValueToCLRConverter.ToInt(row["ResetDay"], 0);
                resetMonth = DBValueToCLRConverter.ToInt(row["ResetMonth"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);
                SampleNOString = DBValueToCLRConverter.ToString(row["SampleNo"], "");
                menuName = DBValueToCLRConverter.ToString(row["MenuName"], "");
                // A DBNull value gives 0, which is what the scheme is stored with.
                IsGlobalUnique = DBValueToCLRConverter.ToInt(row["isGlobalUnique"], 0);
                // The argument order differs from the read order: currentDate comes before
                // IsGlobalUnique in this call.
                _DAL.UpsertDocScheme(DOCSchemeID, docSchemeName, prefix, suffix, startSeq, maxLength, paddingChar, resetType, resetDay, resetMonth, isExtinct, SampleNOString, menuName, currentDate, IsGlobalUnique);
            }
        }

        /// <summary>
        /// Two passes. First, every layout the store lists as sent by the parent is removed when no
        /// incoming row has its ParentLayoutId. Second, each incoming row is upserted. An empty
        /// LayoutData throws BLLException, which stops this loop and every later step of
        /// HandleEvent, while rows already upserted stay written.
        /// </summary>
        private void UpdatePivotReportLayouts(DataTable reportLayouts)
        {
            int ParentLayoutId = 0;
            string SubCategory = string.Empty;
            string ReportName = string.Empty;
            string ReportLayout = string.Empty;
            string PageOrientation = string.Empty;
            string PageSize = string.Empty;
            // One timestamp is shared by all pivot layouts written in this call.
            DateTime ModifiedDate = AppContext.CurrentDate;
            int showGraph = 0;
            string chartLayout = "";           

            DataSet dsCurrentReportLayouts = _DAL.GetAllReportLayoutsSentByParent();
            foreach (DataRow row in dsCurrentReportLayouts.Tables[0].Rows)
            {
                // The filter uses a bare integer, so it needs no quoting; a DBNull ParentLayoutId
                // becomes 0 and matches incoming rows whose ParentLayoutId is 0.
                DataRow[] rows = reportLayouts.Select("ParentLayoutId = " +  DBValueToCLRConverter.ToInt(row["ParentLayoutId"], 0));
                if(rows.Length == 0)
                    _DAL.RemoveParentLayout(DBValueToCLRConverter.ToInt(row["ParentLayoutId"], 0));
            }

            foreach (DataRow row in reportLayouts.Rows)
            {
                ParentLayoutId = DBValueToCLRConverter.ToInt(row["ParentLayoutId"], 0);
                SubCategory = DBValueToCLRConverter.ToString(row["SubCategory"], "");
                ReportName = DBValueToCLRConverter.ToString(row["LayoutName"], "");
                ReportLayout = DBValueToCLRConverter.ToString(row["LayoutData"], "");
                PageOrientation = DBValueToCLRConverter.ToString(row["PageOrientation"], "");
                PageSize = DBValueToCLRConverter.ToString(row["PageSize"], "");
                showGraph = DBValueToCLRConverter.ToInt(row["ShowGraph"], 0);
                chartLayout = DBValueToCLRConverter.ToString(row["ChartLayoutData"], "");
                // Layout data is required. The localized message is formatted with the
                // sub-category and layout name so the log shows which row was rejected.
                if (string.IsNullOrEmpty(ReportLayout))
                {
                    string message = string.Format(AppContext.ResourceManager.GetString("Generic_LayoutDataNotAvailable"), SubCategory, ReportName);
                    throw new BLLException(message);
                }
                _DAL.UpsertPivotReportLayout(ParentLayoutId, SubCategory, ReportName, ReportLayout, PageOrientation, PageSize, ModifiedDate, showGraph, chartLayout);
            }
        }

        /// <summary>
        /// For each incoming layout, queries the store by LayoutId and updates it when any row
        /// comes back, or inserts it otherwise, which costs one lookup per row. A null table writes
        /// nothing.
        /// </summary>
        private void UpsertReportLayouts(DataTable ReportLayouts)
        {
            if (ReportLayouts == null)
                return;
            int layoutId = 0;
            string LayoutName = string.Empty;
            string ReportType = string.Empty;
            byte[] LayoutData = null;
            string PrintingMode = string.Empty;
            string LayoutOwner = string.Empty;
            string Category = string.Empty;
            int Extinct = 0;
            int nRecords = 0;
            string textReportDLL = string.Empty;
            string textReportClass = string.Empty;
            string printingVersion = string.Empty;
            int? textReportPageBreakingAt = null;

            foreach (DataRow row in ReportLayouts.Rows)
            {
                layoutId = DBValueToCLRConverter.ToInt(row["LayoutId"], 0);
                LayoutName = DBValueToCLRConverter.ToString(row["LayoutName"], "");
                ReportType = DBValueToCLRConverter.ToString(row["ReportType"], "");
                // When LayoutData is DBNull the variable is set to null for this row.
                if (row["LayoutData"] != DBNull.Value)
                    LayoutData = (byte[])(row["LayoutData"]);
                else
                    LayoutData = null;
                PrintingMode = DBValueToCLRConverter.ToString(row["PrintingMode"], "");
                LayoutOwner = DBValueToCLRConverter.ToString(row["LayoutOwner"], "");
                Category = DBValueToCLRConverter.ToString(row["Category"], "");
                Extinct = DBValueToCLRConverter.ToInt(row["Extinct"], 0);
                textReportDLL = DBValueToCLRConverter.ToString(row["TextReportDLLName"], "");
                textReportClass = DBValueToCLRConverter.ToString(row["TextReportClassName"], "");
                printingVersion = DBValueToCLRConverter.ToString(row["PrintingVersion"], "");
                // Kept nullable so a DBNull page-break setting is passed on as null, not 0.
                textReportPageBreakingAt = DBValueToCLRConverter.ToNullableInt(row["TEXTREPORTPAGEBREAKAT"]);

                // The count of matching rows decides between the update and the insert call.
                nRecords = _DAL.GetReportLayout(layoutId).Tables[0].Rows.Count;
                if (nRecords > 0)
                    _DAL.UpdateReportLayouts(layoutId, LayoutName, ReportType, LayoutData, PrintingMode, LayoutOwner, textReportDLL, textReportClass, Category, printingVersion, Extinct, textReportPageBreakingAt);
                else
                    _DAL.InsertReportLayouts(layoutId, LayoutName, ReportType, LayoutData, PrintingMode, LayoutOwner, textReportDLL, textReportClass, Category, printingVersion, Extinct, textReportPageBreakingAt);


            }
        }
        /// <summary>
        /// Flags, with value 1 and the current date, every local discount whose DiscountId is
        /// absent from the incoming table. An empty incoming table flags every local discount.
        /// Local discounts are only flagged here; their rows are not deleted.
        /// </summary>
        private void ExtinctDiscount(DataTable discountEventData)
        {
            DataSet dsDiscount = _DAL.GetDiscount();
            DateTime currentDate = AppContext.CurrentDate;

            foreach (DataRow row in dsDiscount.Tables[0].Rows)
            {
                string discountId = DBValueToCLRConverter.ToString(row["DiscountId"], "");
                // The id is escaped because it is placed inside a quoted filter literal.
                if (discountEventData.Select("discountId='" + EscapeFilterValue(discountId) + "'").Length == 0)
                    _DAL.ExtinctDiscount(discountId, 1, currentDate);

            }
        }
        /// <summary>
        /// Flags local numbering schemes that are missing from the event, then clears their
        /// terminal assignment using the MenuName read from the local row, not from the event.
        /// </summary>
        private void ExtinctDocNumberingScheme(DataTable docNumberingSchemeEventData)
        {
            DataSet dsDocNumbering = _DAL.GetDOCScheme();
            DateTime currentDate = AppContext.CurrentDate;
            foreach (DataRow row in dsDocNumbering.Tables[0].Rows)
            {
                string docSchemeId = DBValueToCLRConverter.ToString(row["DocSchemeId"], "");
                string menuName = DBValueToCLRConverter.ToString(row["MenuName"], "");
                if (docNumberingSchemeEventData.Select("DocSchemeId='" + EscapeFilterValue(docSchemeId) + "'").Length == 0)
                {
                    _DAL.ExtinctDocScheme(docSchemeId, 1, currentDate);
                    _DAL.UnassignTerminalDocSchemeId(docSchemeId, menuName);
                }
            }
        }

        /// <summary>
        /// Same pattern for currencies: each local CurrencyId not found in the given table is
        /// flagged extinct with value 1 and the current date.
        /// </summary>
        private void ExtinctCurrency(DataTable currencyEventData)
        {
            DataSet dsCurrency = _DAL.GetCurrency();
            DateTime currentDate = AppContext.CurrentDate;
            foreach (DataRow row in dsCurrency.Tables[0].Rows)
            {
                string currencyId = DBValueToCLRConverter.ToString(row["CurrencyId"], "");
                if (currencyEventData.Select("CurrencyId='" + EscapeFilterValue(currencyId) + "'").Length == 0)
                    _DAL.ExtinctCurrency(currencyId, 1, currentDate);
            }
        }

        /// <summary>
        /// Each local layout missing from the incoming table is flagged through ExtictReportLayout
        /// and then removed from the terminal. The LayoutId is written into the filter as a quoted
        /// literal.
        /// </summary>
        private void ExtinctReportLayouts(DataTable reportLayoutEventData)
        {
            DataSet dsRL = _DAL.GetReportLayout();
            DateTime currentDate = AppContext.CurrentDate;

            foreach (DataRow row in dsRL.Tables[0].Rows)
            {
                int layoutId = DBValueToCLRConverter.ToInt(row["LayoutId"], 0);
                if (reportLayoutEventData.Select("LayoutId='" + layoutId + "'").Length == 0)
                {
                    _DAL.ExtictReportLayout(layoutId, 1, currentDate);
                    _DAL.RemoveReportLayoutFromTerminal(layoutId);
                }
            }
        }

        /// <summary>
        /// For each discount in the incoming Discount table, deletes its stored block list and
        /// inserts the block-list rows whose DiscountId matches. For example, with discounts D1 and
        /// D2 and block rows for D1 (two) and D3 (one), D1 ends with two rows, D2 with none, and
        /// the D3 row is not written.
        /// </summary>
        private void UpsertDiscountBlockList(DataTable discountBlocklist, DataTable discount)
        {
            string DiscountBlockListId = string.Empty;
            string DiscountId = string.Empty;
            string Division = string.Empty;
            string Section = string.Empty;
            string Department = string.Empty;
            string Article = string.Empty;
            string Cat1 = string.Empty;
            string Cat2 = string.Empty;
            string Cat3 = string.Empty;
            string Cat4 = string.Empty;
            string Cat5 = string.Empty;
            string Cat6 = string.Empty;
            string Desc1 = string.Empty;
            string Desc2 = string.Empty;
            string Desc3 = string.Empty;
            string Desc4 = string.Empty;
            string Desc5 = string.Empty;
            string Desc6 = string.Empty;
            string ItemId = string.Empty;

            foreach (DataRow drDiscount in discount.Rows)
            {
                DiscountId = DBValueToCLRConverter.ToString(drDiscount["DiscountId"], "");
                // Deleting first means that rerunning the same event replaces the entries instead
                // of adding them a second time.
                DeleteDiscountBlockList(DiscountId);

                // Select returns an empty array when nothing matches, so a discount with no
                // incoming entries is left with an empty block list.
                foreach (DataRow dblRow in discountBlocklist.Select("DiscountId = '" + EscapeFilterValue(DiscountId) + "'"))
                {
                    DiscountBlockListId = DBValueToCLRConverter.ToString(dblRow["DiscountBlockListId"], "");
                    Division = DBValueToCLRConverter.ToString(dblRow["Division"], "");
                    Section = DBValueToCLRConverter.ToString(dblRow["Section"], "");
                    Department = DBValueToCLRConverter.ToString(dblRow["Department"], "");
                    Article = DBValueToCLRConverter.ToString(dblRow["Article"], "");
                    Cat1 = DBValueToCLRConverter.ToString(dblRow["Cat1"], "");
                    Cat2 = DBValueToCLRConverter.ToString(dblRow["Cat2"], "");
                    Cat3 = DBValueToCLRConverter.ToString(dblRow["Cat3"], "");
                    Cat4 = DBValueToCLRConverter.ToString(dblRow["Cat4"], "");
                    Cat5 = DBValueToCLRConverter.ToString(dblRow["Cat5"], "");
                    Cat6 = DBValueToCLRConverter.ToString(dblRow["Cat6"], "");
                    Desc1 = DBValueToCLRConverter.ToString(dblRow["Desc1"], "");
                    Desc2 = DBValueToCLRConverter.ToString(dblRow["Desc2"], "");
                    Desc3 = DBValueToCLRConverter.ToString(dblRow["Desc3"], "");
                    Desc4 = DBValueToCLRConverter.ToString(dblRow["Desc4"], "");
                    Desc5 = DBValueToCLRConverter.ToString(dblRow["Desc5"], "");
                    Desc6 = DBValueToCLRConverter.ToString(dblRow["Desc6"], "");
                    ItemId = DBValueToCLRConverter.ToString(dblRow["ItemId"], "");
                    _DAL.InsertDiscountBlockList(DiscountBlockListId, DiscountId, Division, Section, Department,
                                                                   Article, Cat1, Cat2, Cat3, Cat4, Cat5, Cat6, Desc1, Desc2,
                                                                   Desc3, Desc4, Desc5, Desc6, ItemId);
                }
            }
        }

        /// <summary>
        /// Removes all stored block-list entries for one discount id.
        /// </summary>
        private void DeleteDiscountBlockList(string discountId)
        {
            _DAL.DeleteDiscountBlockList(discountId);
        }

        /// <summary>
        /// Replaces the whole set: every stored header and footer is deleted, then each incoming
        /// row is inserted, so an empty table clears them all. A null table returns before the
        /// delete and leaves the stored values in place.
        /// </summary>
        private void UpsertReportHeaderFooter(DataTable ReportHeaderFooter)
        {
            if (ReportHeaderFooter == null)
                return;

            string LayoutCategory = "";
            string Header1 = null;
            string Header2 = null;
            string Footer1 = null;
            string Footer2 = null;

            _DAL.DeleteReportHeaderFooter();
            foreach (DataRow row in ReportHeaderFooter.Rows)
            {
                LayoutCategory = DBValueToCLRConverter.ToString(row["LayoutCategory"], "");
                // DBNull becomes an empty string, so the initial null values never reach the
                // insert.
                Header1 = DBValueToCLRConverter.ToString(row["Header1"], "");
                Header2 = DBValueToCLRConverter.ToString(row["Header2"], "");
                Footer1 = DBValueToCLRConverter.ToString(row["Footer1"], "");
                Footer2 = DBValueToCLRConverter.ToString(row["Footer2"], "");
                _DAL.InsertCustomReportHeaderFooter(LayoutCategory, Header1, Header2, Footer1, Footer2);
            }
        }

        /// <summary>
        /// Deletes stored settings for each EventName in the table; an empty table deletes nothing.
        /// </summary>
        private void DeleteMailEventConfig(DataTable MailEventConfig)
        {
            string EventName = "";
            foreach (DataRow row in MailEventConfig.Rows)
            {
                EventName = DBValueToCLRConverter.ToString(row["EventName"], "");
                _DAL.DeleteMailEventConfig(EventName);
            }
        }

        /// <summary>
        /// Inserts one mail setting per row and relies on DeleteMailEventConfig having run first
        /// for the same table. DBNull columns are inserted as empty strings.
        /// </summary>
        private void InsertMailEventConfig(DataTable MailEventConfig)
        {
            if(MailEventConfig == null)
                return;
            string EventName = "";
            string MailSubject = null;
            string MailBody = null;
            string Cc = null;
            string Bcc = null;
            string replyTo = null;

            foreach (DataRow row in MailEventConfig.Rows)
            {
                EventName = DBValueToCLRConverter.ToString(row["EventName"], "");
                MailSubject = DBValueToCLRConverter.ToString(row["MailSubject"], "");
                MailBody = DBValueToCLRConverter.ToString(row["MailBody"], "");
                Cc = DBValueToCLRConverter.ToString(row["CC"], "");
                Bcc = DBValueToCLRConverter.ToString(row["BCC"], "");
                replyTo = DBValueToCLRConverter.ToString(row["ReplyTo"], "");
                _DAL.InsertMailEventConfig(EventName, MailSubject, MailBody, Cc, Bcc, replyTo);
            }
        }
    }
}
