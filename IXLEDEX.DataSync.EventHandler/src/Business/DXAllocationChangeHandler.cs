/*
 * Applies an allocation-change data exchange event to the local database, working through the
 * event's DataSet tables in a fixed sequence: discounts, document numbering schemes, pivot report
 * layouts, report layouts, discount block lists, report header/footers and mail event configs. For
 * discounts, document schemes and report layouts, stored records whose key is absent from the
 * incoming table are first flagged extinct (value 1), and then every incoming row is written.
 * Pivot layouts work the same way, except that absent parent layouts are removed rather than
 * flagged. Every database call goes through one data access object resolved from the Unity
 * container in the constructor, and most column values are read through DBValueToCLRConverter with
 * a fallback of "" or 0. Mail event configs are deleted by event name before they are reinserted,
 * so the two calls must stay in that order.
 */
using System;
using System.Data;
using System.Text;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.DataSync;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.Unity;
using System.Configuration;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXAllocationChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Shared by every private step below; it is resolved once per handler instance, so all
        /// tables of one event are written through the same data access object.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        public DXAllocationChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        override protected void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // The indent is raised for the step logs and lowered in finally, so an exception
                // in any step still restores the logger's indentation.
                this.Logger.IndentLevel++;

                DataSet dxEventData = dxEvent.Data;

                //Step 1: Write the discounts to the DB
                this.Logger.Log(LogLevel.Debug, $"DXAllocationChangeHandler: Updating Discounts. Records = {dxEventData.Tables["Discount"].Rows.Count}...");
                // Extinction must run before the upsert because it compares the stored discounts
                // against the whole incoming table; discounts present in the table are not touched
                // here and are then written by UpdateDiscounts with their own IsExtinct value.
                ExtinctDiscount(dxEventData.Tables["Discount"]);
                UpdateDiscounts(dxEventData.Tables["Discount"]);

                //Step 2: Write the Document numbering Schemes to the DB
                this.Logger.Log(LogLevel.Debug, $"DXAllocationChangeHandler: Updating Document Numbering Scheme. Records = {dxEventData.Tables["DocNumberScheme"].Rows.Count}...");
                // Same order as for discounts: stored schemes missing from the incoming table are
                // flagged extinct and unassigned from terminals, then the incoming schemes are
                // upserted.
                ExtinctDocNumberingScheme(dxEventData.Tables["DocNumberScheme"]);
                UpdateDocNumberingSchemes(dxEventData.Tables["DocNumberScheme"]);

                //Step 3: Write the Pivot Layouts for reports
                this.Logger.Log(LogLevel.Debug, $"DXAllocationChangeHandler: Updating Pivot Report Layout Records = {dxEventData.Tables["PivotReportLayout"].Rows.Count}...");                
                // There is no separate extinction call for pivot layouts, because
                // UpdatePivotReportLayouts removes absent parent layouts itself before writing.
                UpdatePivotReportLayouts(dxEventData.Tables["PivotReportLayout"]);

                //Step 4: Write the Report Layouts for reports
                this.Logger.Log(LogLevel.Debug, $"DXAllocationChangeHandler: Updating Report Layout Records = {dxEventData.Tables["ReportLayout"].Rows.Count}...");
                ExtinctReportLayouts(dxEventData.Tables["ReportLayout"]);
                UpsertReportLayouts(dxEventData.Tables["ReportLayout"]);

                //Step 5:Update the Discount BlockList
                this.Logger.Log(LogLevel.Debug, $"DXAllocationChangeHandler: Updating discount block list. Records = {dxEventData.Tables["DiscountBlockList"].Rows.Count}...");
                // The Discount table drives this step. For each incoming discount, its stored
                // block list is deleted and only block-list rows carrying that DiscountId are
                // inserted, so block-list rows for a discount not in the Discount table are never
                // written.
                UpsertDiscountBlockList(dxEventData.Tables["DiscountBlockList"], dxEventData.Tables["Discount"]);

                //Step 6:Update the Report HeaderFooter Type
                this.Logger.Log(LogLevel.Debug, $"DXAllocationChangeHandler: Updating Report header footer Records = {dxEventData.Tables["ReportHeaderFooter"].Rows.Count}...");
                UpsertReportHeaderFooter(dxEventData.Tables["ReportHeaderFooter"]);

                //Step 7.1:Delete the MailEventConfig
                this.Logger.Log(LogLevel.Debug, $"DXAllocationChangeHandler: Deleting MailEventConfig Records = {dxEventData.Tables["MailEventConfig"].Rows.Count}...");
                // Rows are deleted by each incoming EventName before the insert step, so a config
                // is replaced rather than duplicated; stored configs whose event name is not in
                // the table are left in place.
                DeleteMailEventConfig(dxEventData.Tables["MailEventConfig"]);

                //Step 7.2:Update the MailEventConfig
                this.Logger.Log(LogLevel.Debug, $"DXAllocationChangeHandler: Updating MailEventConfig Records = {dxEventData.Tables["MailEventConfig"].Rows.Count}...");
                InsertMailEventConfig(dxEventData.Tables["MailEventConfig"]);

            }
            finally
            {
                this.Logger.IndentLevel--;
            }
        }

        #region Empty database with adding

        // Discount Data
        private void UpdateDiscounts(DataTable discount)
        {
            // A null table writes nothing and leaves the stored discounts as they are.
            if (discount == null) return;
            string discountId = string.Empty;
            string name = string.Empty;
            decimal factor = 0.0M;
            string basis = string.Empty;
            int isChangeableAtPOS = 0;
            string applicableAtPOS = string.Empty;
            int isExtinct = 0;
            string appliesTo = string.Empty;
            decimal? maxDiscAmt;
            decimal? discApplMinBillValue;
            
            // The timestamp is taken once before the loop, so every discount written in this call
            // carries the same last-exchange time.
            DateTime LastDataExchangeDateTime = AppContext.CurrentDate;

            foreach (DataRow row in discount.Rows)
            {
                discountId = DBValueToCLRConverter.ToString(row["DiscountId"], "");
                name = DBValueToCLRConverter.ToString(row["Name"], "");
                // A DBNull factor falls back to 0 and is written as such, not skipped.
                factor = DBValueToCLRConverter.ToDecimal(row["Factor"], 0);
                basis = DBValueToCLRConverter.ToString(row["Basis"], "");
                isChangeableAtPOS = DBValueToCLRConverter.ToInt(row["IsChangeableAtPos"], 0);
                applicableAtPOS = DBValueToCLRConverter.ToString(row["ApplicableAt"], "");
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);
                appliesTo = DBValueToCLRConverter.ToString(row["AppliesTo"], "");
                // The two limits are read as decimal?, so an absent value can reach UpsertDiscount
                // as null instead of a 0 default.
                maxDiscAmt = DBValueToCLRConverter.ToNullableDecimal(row["MaxDiscAmt"]);
                discApplMinBillValue = DBValueToCLRConverter.ToNullableDecimal(row["DiscApplMinBillValue"]);

                
                // One call per row; whether it inserts or updates is decided inside the data
                // access layer and keyed by discountId.
                _DAL.UpsertDiscount(discountId, name, factor,
                                    basis, isChangeableAtPOS, applicableAtPOS,
                                    isExtinct, appliesTo, maxDiscAmt,
                                    discApplMinBillValue,LastDataExchangeDateTime);
            }
        }

        // Document Numbering Schemes
        private void UpdateDocNumberingSchemes(DataTable docScheme)
        {
            // A null table writes nothing; ExtinctDocNumberingScheme has already run against it by
            // this point.
            if (docScheme == null) return;
            string docSchemeId = string.Empty;
            string name = string.Empty;
            string prefixFormat = string.Empty;
            string suffixFormat = string.Empty;
            int seqStartFrom = 0;
            int seqSegmentLen = 0;
            string seqPaddingChar = string.Empty;
            string resetType = string.Empty;
            int resetDay = 0;
            int resetMonth = 0;
            int isExtinct = 0;
            string sampleNo = string.Empty;
            string menuName = string.Empty;
            // One timestamp for the whole batch, shared by every scheme upserted in this call.
            DateTime LastDataExchangeDateTime = AppContext.CurrentDate;
            int isGlobalUnique = 0;

            // Insert Records
            foreach (DataRow row in docScheme.Rows)
            {
                docSchemeId = DBValueToCLRConverter.ToString(row["DocSchemeId"], "");
                name = DBValueToCLRConverter.ToString(row["Name"], "");
                prefixFormat = DBValueToCLRConverter.ToString(row["PrefixFormat"], "");
                suffixFormat = DBValueToCLRConverter.ToString(row["SuffixFormat"], "");
                // The value read from SeqStartFrom is held in seqStartFrom and passed in that position
                // to the data access call.
                seqStartFrom = DBValueToCLRConverter.ToInt(row["SeqStartFrom"], 0);
                seqSegmentLen = DBValueToCLRConverter.ToInt(row["SeqSegmentLength"], 0);
                seqPaddingChar = DBValueToCLRConverter.ToString(row["SeqPaddingChar"], "");
                resetType = DBValueToCLRConverter.ToString(row["ResetType"], "");
                resetDay = DBValueToCLRConverter.ToInt(row["ResetDay"], 0);
                resetMonth = DBValueToCLRConverter.ToInt(row["ResetMonth"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);
                sampleNo = DBValueToCLRConverter.ToString(row["SampleNo"], "");
                menuName = DBValueToCLRConverter.ToString(row["MenuName"], "");
                // The column is named isGlobalUnique here; ADO.NET column lookup by name falls
                // back to a case-insensitive match, so an IsGlobalUnique column is still found.
                isGlobalUnique = DBValueToCLRConverter.ToInt(row["isGlobalUnique"], 0);

                _DAL.UpsertDocScheme(docSchemeId, name, prefixFormat,
                                        suffixFormat, seqStartFrom, seqSegmentLen,
                                        seqPaddingChar, resetType, resetDay,
                                        resetMonth, isExtinct, sampleNo, menuName, LastDataExchangeDateTime,
                                        isGlobalUnique);
            }
        }

        // Pivot Report Layouts
        void UpdatePivotReportLayouts(DataTable PivotreportLayouts)
        {
            //Legacy Pivot Layouts
            int parentLayoutId;
            string SubCategory;
            string layoutName;
            string layoutData;
            string pageOrientation;
            string pageSize;
            DateTime LastDataExchangeDateTime = AppContext.CurrentDate;
            int showGraph = 0;
            string chartLayoutData = "";
            DataSet reportLayout;
            // Stored parent layouts are read first, and each one whose ParentLayoutId is not in
            // the incoming table is removed. Example: stored 3 and 7 with incoming rows only for 7
            // gives RemoveParentLayout(3).
            reportLayout = this._DAL.GetAllReportLayoutsSentByParent();
            foreach (DataRow rowc in reportLayout.Tables[0].Rows)
            {
                // The filter value is an int from the converter, so no quoting or escaping is
                // needed; a DBNull stored id is matched as 0.
                DataRow[] filteredRows = PivotreportLayouts.Select("ParentLayoutId = " + DBValueToCLRConverter.ToInt(rowc["ParentLayoutId"], 0));
                if (filteredRows.Length == 0)
                    this._DAL.RemoveParentLayout(DBValueToCLRConverter.ToInt(rowc["ParentLayoutId"], 0));
            }

            foreach (DataRow row in PivotreportLayouts.Rows)
            {
                parentLayoutId = DBValueToCLRConverter.ToInt(row["ParentLayoutId"], 0);
                SubCategory = DBValueToCLRConverter.ToString(row["SubCategory"], "");
                layoutName = DBValueToCLRConverter.ToString(row["LayoutName"], "");
                layoutData = DBValueToCLRConverter.ToString(row["LayoutData"], "");
                pageOrientation = DBValueToCLRConverter.ToString(row["PageOrientation"], "");
                pageSize = DBValueToCLRConverter.ToString(row["PageSize"], "");
                showGraph = DBValueToCLRConverter.ToInt(row["ShowGraph"], 0);
                chartLayoutData = DBValueToCLRConverter.ToString(row["ChartLayoutData"], "");
                // A row with empty LayoutData throws a BLLException whose message names the sub
                // category and layout. Rows before it have already been passed to
                // UpsertPivotReportLayout, while later rows and the later steps of HandleEvent do
                // not run.
                if (string.IsNullOrEmpty(layoutData))
                    throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_LayoutDataNotAvailable"), SubCategory, layoutName));
                _DAL.UpsertPivotReportLayout(parentLayoutId, SubCategory,
                                             layoutName, layoutData,
                                             pageOrientation, pageSize,
                                             LastDataExchangeDateTime, showGraph, chartLayoutData);
            }
        }
       
        //Report Layouts
        void UpsertReportLayouts(DataTable ReportLayouts)
        {
            // A null table writes nothing, but ExtinctReportLayouts has already flagged stored
            // layouts by this point.
            if (ReportLayouts == null) return;
            int LayoutId = 0;
            string LayoutName = string.Empty;
            Byte[] LayoutData = null;
            string PrintingMode = string.Empty;
            string LayoutOwner = string.Empty;            
            string Category = string.Empty;
            int Extinct = 0;
            int IsAvailable = 0;
            string TextReportDLLName = string.Empty;
            string TextReportClassName = string.Empty;
            string ReportPrintingType = string.Empty;
            // This value stays nullable, so a missing page break is passed through as null rather
            // than 0.
            int? TEXTREPORTPAGEBREAKAT = null;
            string LayoutMasterCategory = string.Empty;
            foreach (DataRow row in ReportLayouts.Rows)
            {
                LayoutId = DBValueToCLRConverter.ToInt(row["LayoutId"], 0);
                LayoutName = DBValueToCLRConverter.ToString(row["LayoutName"], "");
                // The ReportType column feeds the LayoutMasterCategory argument of both write
                // calls.
                LayoutMasterCategory = DBValueToCLRConverter.ToString(row["ReportType"], "");
                // A row whose layout data is DBNull is written with null layout data.
                if(!(row["LayoutData"] == DBNull.Value))
                    LayoutData = (Byte[])row["LayoutData"];
                else
                    LayoutData = null;
                PrintingMode = DBValueToCLRConverter.ToString(row["PrintingMode"], "");
                LayoutOwner = DBValueToCLRConverter.ToString(row["LayoutOwner"], "");
                Category = DBValueToCLRConverter.ToString(row["Category"], "");
                Extinct = DBValueToCLRConverter.ToInt(row["Extinct"], 0);
                TextReportDLLName = DBValueToCLRConverter.ToString(row["TextReportDLLName"], "");
                TextReportClassName = DBValueToCLRConverter.ToString(row["TextReportClassName"], "");
                // The PrintingVersion column feeds the ReportPrintingType argument.
                ReportPrintingType = DBValueToCLRConverter.ToString(row["PrintingVersion"], "");
                TEXTREPORTPAGEBREAKAT = DBValueToCLRConverter.ToNullableInt(row["TEXTREPORTPAGEBREAKAT"]);
                // Insert or update is chosen by one lookup per row: any returned row means update,
                // none means insert. Example: if LayoutId 12 already has one stored row, the count
                // is 1 and UpdateReportLayouts is called.
                IsAvailable =  _DAL.GetReportLayout(LayoutId).Tables[0].Rows.Count;
                if (IsAvailable > 0)
                {
                    _DAL.UpdateReportLayouts(LayoutId, LayoutName, LayoutMasterCategory, 
                                             LayoutData, PrintingMode, LayoutOwner,TextReportDLLName,TextReportClassName,
                                             Category, ReportPrintingType, Extinct,TEXTREPORTPAGEBREAKAT);
                }
                else
                {
                    _DAL.InsertReportLayouts(LayoutId, LayoutName, LayoutMasterCategory, LayoutData,PrintingMode, 
                                             LayoutOwner, TextReportDLLName, TextReportClassName, 
                                             Category, ReportPrintingType, Extinct, TEXTREPORTPAGEBREAKAT);
                }
            }
        }



        //When there is any change in Discount, need to extinct in POS window
        void ExtinctDiscount(DataTable discountEventData)
        {

           // Every stored discount absent from the incoming table is flagged extinct with 1 and
           // the batch timestamp. Example: stored A and B with incoming only A gives
           // ExtinctDiscount("B", 1, ...).
           DataSet Discount = _DAL.GetDiscount();
           DateTime LastDataExchangeDateTime = AppContext.CurrentDate;
           foreach (DataRow row in Discount.Tables[0].Rows)
            {
                string discountId = DBValueToCLRConverter.ToString(row["DiscountId"], "");

                // Single quotes are doubled so an id containing an apostrophe stays one literal
                // inside the DataTable.Select filter.
                if (discountEventData.Select("discountId='" + discountId.Replace("'", "''") + "'").Length == 0)
                    _DAL.ExtinctDiscount(discountId, 1,LastDataExchangeDateTime);
                
            
            }

        }


        void ExtinctDocNumberingScheme(DataTable docNumberingSchemeEventData)
        {

            DataSet docNumberingScheme = _DAL.GetDOCScheme();
            DateTime LastDataExchangeDateTime = AppContext.CurrentDate;
            foreach (DataRow row in docNumberingScheme.Tables[0].Rows)
            {
                string docNumberingSchemeId = DBValueToCLRConverter.ToString(row["DocSchemeId"], "");
                // MenuName is read from the stored row, not the event, because it is needed to
                // unassign the scheme from terminals.
                string menuName = DBValueToCLRConverter.ToString(row["MenuName"], "");

              if (docNumberingSchemeEventData.Select("DocSchemeId='" + docNumberingSchemeId.Replace("'", "''") + "'").Length == 0)
                    {
                        _DAL.ExtinctDocScheme(docNumberingSchemeId, 1, LastDataExchangeDateTime);
                        // Besides the extinct flag, terminal assignments of the missing scheme are
                        // cleared for its stored menu name.
                        _DAL.UnassignTerminalDocSchemeId(docNumberingSchemeId, menuName);
                    }
            
            }

        }

        void ExtinctReportLayouts(DataTable reportLayoutEventData)
        {

            // Every stored layout is checked, and a layout missing from the incoming table is
            // flagged extinct and removed from terminals.
            DataSet reportLayouts = _DAL.GetReportLayout();
            DateTime LastDataExchangeDateTime = AppContext.CurrentDate;
            foreach (DataRow row in reportLayouts.Tables[0].Rows)
            {
                int reportLayoutId = DBValueToCLRConverter.ToInt(row["LayoutId"], 0);

                // The int id is written inside quotes in the filter expression, and the expression
                // engine compares it with the LayoutId column.
                if (reportLayoutEventData.Select("LayoutId='" + reportLayoutId + "'").Length == 0)
                    {
                        _DAL.ExtictReportLayout(reportLayoutId, 1, LastDataExchangeDateTime);
                        _DAL.RemoveReportLayoutFromTerminal(reportLayoutId);
                    }
            }

        }

        void UpsertDiscountBlockList(DataTable discountBlocklist, DataTable discount)
        {
            // The loop runs over the Discount table, not the block list, so a discount with no
            // matching block-list rows ends with an empty stored block list.
            foreach (DataRow row in discount.Rows)
            {
                string discountId = DBValueToCLRConverter.ToString(row["DiscountId"], "");
                // The delete comes before the inserts so the discount's block list is replaced as
                // a whole rather than merged.
                DeleteDiscountBlockList(discountId);
                // Quotes in the id are doubled for the Select filter, as in ExtinctDiscount.
                foreach (DataRow drDiscount in discountBlocklist.Select("DiscountId = '" + discountId.Replace("'", "''") + "'"))
                {
                    string discountBlockListId = DBValueToCLRConverter.ToString(drDiscount["DiscountBlockListId"], "");
                    string division = DBValueToCLRConverter.ToString(drDiscount["Division"], "");
                    string section = DBValueToCLRConverter.ToString(drDiscount["Section"], "");
                    string department = DBValueToCLRConverter.ToString(drDiscount["Department"], "");
                    string article = DBValueToCLRConverter.ToString(drDiscount["Article"], "");
                    string cat1 = DBValueToCLRConverter.ToString(drDiscount["Cat1"], "");
                    string cat2 = DBValueToCLRConverter.ToString(drDiscount["Cat2"], "");
                    string cat3 = DBValueToCLRConverter.ToString(drDiscount["Cat3"], "");
                    string cat4 = DBValueToCLRConverter.ToString(drDiscount["Cat4"], "");
                    string cat5 = DBValueToCLRConverter.ToString(drDiscount["Cat5"], "");
                    string cat6 = DBValueToCLRConverter.ToString(drDiscount["Cat6"], "");
                    string desc1 = DBValueToCLRConverter.ToString(drDiscount["Desc1"], "");
                    string desc2 = DBValueToCLRConverter.ToString(drDiscount["Desc2"], "");
                    string desc3 = DBValueToCLRConverter.ToString(drDiscount["Desc3"], "");
                    string desc4 = DBValueToCLRConverter.ToString(drDiscount["Desc4"], "");
                    string desc5 = DBValueToCLRConverter.ToString(drDiscount["Desc5"], "");
                    string desc6 = DBValueToCLRConverter.ToString(drDiscount["Desc6"], "");
                    string itemId = DBValueToCLRConverter.ToString(drDiscount["ItemId"], "");

                    _DAL.InsertDiscountBlockList(discountBlockListId, discountId, division, section,
                                                department, article, cat1, cat2, cat3, cat4, cat5, cat6,
                                                desc1,desc2,desc3,desc4,desc5,desc6,itemId);
                }
            }
        }


        //Report Header Footer Type
        void UpsertReportHeaderFooter(DataTable ReportHeaderFooter)
        {
            // A null table keeps the stored header/footers; a non-null table, even an empty one,
            // replaces them.
            if (ReportHeaderFooter == null) return;
            string LayoutCategory = "";
            string Header1 = null;
            string Header2 = null;
            string Footer1 = null;
            string Footer2 = null;
            

            // All stored rows are deleted before the loop, so afterwards the stored set equals the
            // incoming rows; an empty table leaves none.
            _DAL.DeleteReportHeaderFooter();

            foreach (DataRow row in ReportHeaderFooter.Rows)
            {
                LayoutCategory = DBValueToCLRConverter.ToString(row["LayoutCategory"], "");
                Header1 = DBValueToCLRConverter.ToString(row["Header1"], "");
                Header2 = DBValueToCLRConverter.ToString(row["Header2"], "");
                Footer1 = DBValueToCLRConverter.ToString(row["Footer1"], "");
                Footer2 = DBValueToCLRConverter.ToString(row["Footer2"], "");

                _DAL.InsertCustomReportHeaderFooter(LayoutCategory, Header1, Header2, Footer1, Footer2);
            }
        }

        /// <summary>
        /// Thin wrapper that deletes one discount's stored block list; UpsertDiscountBlockList
        /// calls it once per incoming discount.
        /// </summary>
        void DeleteDiscountBlockList(string discountId)
        {
            _DAL.DeleteDiscountBlockList(discountId);
        }


        void DeleteMailEventConfig(DataTable MailEventConfig)
        {
            string EventName = "";
            foreach (DataRow row in MailEventConfig.Rows)
            {
                EventName = DBValueToCLRConverter.ToString(row["EventName"], "");
                // One delete per incoming row; InsertMailEventConfig then writes the same rows
                // back with their new values.
                _DAL.DeleteMailEventConfig(EventName);
            }
        }
        //Mail Event Configuration
        void InsertMailEventConfig(DataTable MailEventConfig)
        {
            // A null table inserts nothing, although DeleteMailEventConfig has already iterated
            // the same table.
            if (MailEventConfig == null) return;
            string EventName = "";
            string MailSubject = null;
            string MailBody = null;
            string CC = null;
            string BCC = null;
            string ReplyTo = null;

            foreach (DataRow row in MailEventConfig.Rows)
            {
                EventName = DBValueToCLRConverter.ToString(row["EventName"], "");
                MailSubject = DBValueToCLRConverter.ToString(row["MailSubject"], "");
                MailBody = DBValueToCLRConverter.ToString(row["MailBody"], "");
                CC = DBValueToCLRConverter.ToString(row["CC"], "");
                BCC = DBValueToCLRConverter.ToString(row["BCC"], "");
                ReplyTo = DBValueToCLRConverter.ToString(row["ReplyTo"], "");

                // Text fields fall back to "" rather than null, so a DBNull subject or address is
                // written as an empty string.
                _DAL.InsertMailEventConfig(EventName, MailSubject, MailBody, CC, BCC, ReplyTo);
            }
        }

        #endregion

    }
}
