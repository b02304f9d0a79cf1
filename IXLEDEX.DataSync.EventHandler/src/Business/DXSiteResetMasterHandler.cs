/*
 * Applies a full master-data refresh, carried as one DataSet in a data-exchange event, to the
 * site's local database. HandleEvent passes each named table in turn to a private routine. Each
 * routine converts the row's columns to CLR values and calls the data-access layer resolved in the
 * constructor. Most routines upsert row by row. Others first delete dependent rows, or mark
 * extinct the local records whose ids are missing from the incoming table. The price-list steps
 * share state: UpsertPriceLists records affected ids in a field that InsertPriceListAssortments
 * reads next, so they must run in that order.
 */
using System;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using System.Transactions;
using System.Data;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using Common.DataSync.Business;
using Common.Types.DataSync;
using Common.Types;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// This <see cref="DXEventHandlerBase"/> subclass resets all master data
    /// on the site and loads new values.
    /// </summary>
    public class DXSiteResetMasterHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Data-access layer that receives every read, insert, update, delete and extinct call made
        /// by the routines below; none of them touches the database any other way.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;
        /// <summary>
        /// Ids of price lists whose assortments are to be replaced. ExtinctPriceLists and
        /// UpsertPriceLists fill it during UpsertPriceLists, and InsertPriceListAssortments reads
        /// it to build its delete filter. Because it lives on the instance, it carries state from
        /// the first of those calls to the second.
        /// </summary>
        private List<int> _priceListsToBeAffected = null;
        #region Constructors
        /// <summary>
        /// Prepares both fields. The list starts empty, so InsertPriceListAssortments deletes
        /// nothing if it runs before any price-list upsert.
        /// </summary>
        public DXSiteResetMasterHandler()
            : base()
        {
            // The implementation comes from the shared Unity container, so which database code
            // runs depends on what is registered there for this interface.
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
            _priceListsToBeAffected = new List<int>();
        }
        #endregion

        #region Worker Methods
        /// <summary>
        /// Applies the event's tables in a fixed order and logs each table's row count before
        /// passing it to its routine. Every table named here except the exclude-coupon table must
        /// be in the data set. The log line reads the table's Rows before the routine runs, and the
        /// DataSet indexer gives null for an unknown name, so a missing table throws a
        /// NullReferenceException there. Any exception stops the sequence and propagates, so later
        /// tables are not applied.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dsMasterData;

            try
            {
                // Indents this event's log output. The finally block undoes the indent even when a
                // step throws, so later log entries keep their level.
                Logger.IndentLevel++;
                // All tables come from this one DataSet. Discount, Store, OtherTax, CouponOffer,
                // CouponAssrt and MailEventConfig are each read by more than one step below.
                dsMasterData = dxEvent.Data;

                // GST rates come first, then the HSNSAC master, detail and slab tables, then the
                // additional cess rates, which refer to a GST rate id and a state code.
                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating GSTRate. Records = {0}...", dsMasterData.Tables["GSTRate"].Rows.Count), true);
                UpdateGSTRate(dsMasterData.Tables["GSTRate"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating HSNSACMaster. Records = {0}...", dsMasterData.Tables["HSNSACMaster"].Rows.Count), true);
                UpdateHSNSACMaster(dsMasterData.Tables["HSNSACMaster"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating HSNSACDetail. Records = {0}...", dsMasterData.Tables["HSNSACDetail"].Rows.Count), true);
                UpdateHSNSACDetail(dsMasterData.Tables["HSNSACDetail"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating HSNSACSlab. Records = {0}...", dsMasterData.Tables["HSNSACSLABDetails"].Rows.Count), true);
                // Slabs are replaced per HSNSAC master, not upserted: every slab of a master that
                // appears in this table is deleted before the incoming slabs are inserted.
                DeleteInsertHSNSACSlab(dsMasterData.Tables["HSNSACSLABDetails"]);


                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Additional CESS. Records = {0}...", dsMasterData.Tables["GSTAddCessRate"].Rows.Count), true);
                UpdateGSTAddlCessRate(dsMasterData.Tables["GSTAddCessRate"]);

                // Price lists must be upserted before their assortments. UpsertPriceLists fills
                // _priceListsToBeAffected, and the next step uses that list to decide which
                // existing assortments to delete.
                Logger.Log(LogLevel.Information, String.Format("DXSitePublishHandler: Updating Price Lists. Records = {0}...", dsMasterData.Tables["PriceList"].Rows.Count), true);
                UpsertPriceLists(dsMasterData.Tables["PriceList"]);

                Logger.Log(LogLevel.Information, String.Format("DXSitePublishHandler: Updating Price List Assortments. Records = {0}...", dsMasterData.Tables["PriceListAssortment"].Rows.Count), true);
                // Runs straight after UpsertPriceLists so the affected-id list still holds this
                // event's ids when the delete filter is built.
                InsertPriceListAssortments(dsMasterData.Tables["PriceListAssortment"]);


                // Besides updating the incoming replenishment sources, this step first marks
                // extinct every local source whose id is not in this table.
                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Replenishment Source. Records = {0}...", dsMasterData.Tables["StoreReplnSource"].Rows.Count), true);
                UpdateStoreReplnSource(dsMasterData.Tables["StoreReplnSource"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Store. Records = {0}...", dsMasterData.Tables["Store"].Rows.Count), true);
                // The Store table is read again by UpsertSalesperson, which takes
                // ISSALESPERSONMANAGED from its first row.
                UpdateStore(dsMasterData.Tables["Store"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Master Policy. Records = {0}...", dsMasterData.Tables["MDMasterPolicy"].Rows.Count), true);
                // Policy rows are upserted one by one; settings missing from the table are left as
                // they are.
                UpdatePolicy(dsMasterData.Tables["MDMasterPolicy"]);

                // VAT must precede VAT ranges. UpdateVAT deletes the existing ranges of each
                // incoming VAT id, and InsertVATRange then adds the rows of the VATRANGE table.
                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating VAT. Records = {0}...", dsMasterData.Tables["VAT"].Rows.Count), true);
                UpdateVAT(dsMasterData.Tables["VAT"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Inserting VAT Range. Records = {0}...", dsMasterData.Tables["VATRANGE"].Rows.Count), true);
                InsertVATRange(dsMasterData.Tables["VATRANGE"]);

                // The Discount table is used again by UpsertDiscountBlockList further down, which
                // rebuilds block lists only for the discounts listed here.
                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Discount. Records = {0}...", dsMasterData.Tables["Discount"].Rows.Count), true);
                UpdateDiscount(dsMasterData.Tables["Discount"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Document Numbering Scheme. Records = {0}...", dsMasterData.Tables["DocNumberScheme"].Rows.Count), true);
                UpdateDocScheme(dsMasterData.Tables["DocNumberScheme"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Currency. Records = {0}...", dsMasterData.Tables["Currency"].Rows.Count), true);
                // Currencies are upserted before their denominations, which are keyed by currency
                // id.
                UpdateCurrency(dsMasterData.Tables["Currency"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Currency Denominations. Records = {0}...", dsMasterData.Tables["CurrencyDeno"].Rows.Count), true);
                UpdateCurrencyDeno(dsMasterData.Tables["CurrencyDeno"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating MOP. Records = {0}...", dsMasterData.Tables["MOP"].Rows.Count), true);
                UpdateMop(dsMasterData.Tables["MOP"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating PTCHeads. Records = {0}...", dsMasterData.Tables["PTCHead"].Rows.Count), true);
                UpsertPTCHead(dsMasterData.Tables["PTCHead"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Other Parameter. Records = {0}...", dsMasterData.Tables["DayStlmParamOTH"].Rows.Count), true);
                // The DayStlmParamOTH table feeds UpdateOtherParameter, which upserts by the
                // integer parameter id.
                UpdateOtherParameter(dsMasterData.Tables["DayStlmParamOTH"]);


                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Reason. Records = {0}...", dsMasterData.Tables["Reason"].Rows.Count), true);
                UpdateReason(dsMasterData.Tables["Reason"]);
                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Charge. Records = {0}...", dsMasterData.Tables["Charge"].Rows.Count), true);
                UpdateCharge(dsMasterData.Tables["Charge"]);
                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Report Layout Records = {0}...", dsMasterData.Tables["PivotReportLayout"].Rows.Count), true);

                // Pivot layouts are the one step here that can throw on its own: a row with empty
                // LayoutData raises a BLLException, and the remaining tables are then not applied.
                UpdatePivotReportLayouts(dsMasterData.Tables["PivotReportLayout"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: updating audit plan. Records = {0}...", dsMasterData.Tables["AuditPlan"].Rows.Count), true);
                // Audit plan assortments are passed with the plans because each plan's assortments
                // are selected by its parent id and rewritten together with the plan.
                UpsertAuditPlan(dsMasterData.Tables["AuditPlan"], dsMasterData.Tables["AuditPlanAssortment"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating discount block list. Records = {0}...", dsMasterData.Tables["DiscountBlockList"].Rows.Count), true);
                // Block lists are rebuilt per discount from the Discount table, so block-list rows
                // for discounts absent from that table are not written.
                UpsertDiscountBlockList(dsMasterData.Tables["DiscountBlockList"], dsMasterData.Tables["Discount"]);

                // OtherTax is used twice. First, local taxes it no longer contains are marked
                // extinct. Then its rows are upserted and their ranges cleared, and
                // InsertOtherTaxRange refills them.
                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Extinct status for Other tax. Records = {0}...", dsMasterData.Tables["OtherTax"].Rows.Count), true);
                ExtinctOtherTax(dsMasterData.Tables["OtherTax"]);
                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Other Tax. Records = {0}...", dsMasterData.Tables["OtherTax"].Rows.Count), true);
                UpdateOtherTax(dsMasterData.Tables["OtherTax"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Other Tax Range. Records = {0}...", dsMasterData.Tables["OtherTaxRange"].Rows.Count), true);
                InsertOtherTaxRange(dsMasterData.Tables["OtherTaxRange"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Upserting sales person. Records = {0}...", dsMasterData.Tables["Salesperson"].Rows.Count), true);
                // Salespersons also get the Store table. Its first row decides whether an empty
                // salesperson table is skipped or taken as a full replacement that marks every
                // local salesperson extinct.
                UpsertSalesperson(dsMasterData.Tables["Salesperson"], dsMasterData.Tables["Store"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Report Layout Records = {0}...", dsMasterData.Tables["ReportLayout"].Rows.Count), true);
                // Report layouts are inserted or updated per LayoutId, and a layout flagged
                // extinct is also removed from terminals.
                UpsertReportLayout(dsMasterData.Tables["ReportLayout"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Updating Report header footer Records = {0}...", dsMasterData.Tables["ReportHeaderFooter"].Rows.Count), true);
                // Headers and footers are replaced as a whole: the routine deletes all existing
                // rows before inserting the incoming ones.
                UpsertReportHeaderFooter(dsMasterData.Tables["ReportHeaderFooter"]);

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Upserting Coupon offer. Records = {0}...", dsMasterData.Tables["CouponOffer"].Rows.Count), true);
                // Coupon offers are upserted before their assortment links are deleted and
                // reinserted. The promo include and exclude steps then work from the ASSRTID
                // values in the same CouponAssrt table.
                UpsertCouponOffer(dsMasterData.Tables["CouponOffer"]);
                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Deleting/Inserting coupon offer assortment. Records = {0}...", dsMasterData.Tables["CouponAssrt"].Rows.Count), true);
                DeleteInsertCouponOfferAssortment(dsMasterData.Tables["CouponOffer"], dsMasterData.Tables["CouponAssrt"]);


                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: delete/insert promo assortment include Records = {0}...", dsMasterData.Tables["PromoAssmtInclude"].Rows.Count), true);
                // Includes are cleared for every assortment id in CouponAssrt and then
                // bulk-inserted from PromoAssmtInclude. An empty CouponAssrt table skips both the
                // delete and the insert.
                DeleteInsertPromoAssmtIncludeInBulk(dsMasterData.Tables["CouponAssrt"], dsMasterData.Tables["PromoAssmtInclude"]);

                // The exclude-coupon table is the only optional one. When the data set lacks it,
                // existing exclusions stay as they are.
                if (dsMasterData.Tables.Contains(TransferTables.PromoAssmtExcludeCoupon.TableName))
                {
                    Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: delete/insert assortment (Exclude). Records = {0}...", dsMasterData.Tables["PromoAssmtExcludeCoupon"].Rows.Count), true);
                    DeleteInsertPromoAssmtExclude(dsMasterData.Tables[TransferTables.CouponAssrt.TableName], dsMasterData.Tables["PromoAssmtExcludeCoupon"]);
                }

                Logger.Log(LogLevel.Information, String.Format("DXSiteResetMasterHandler: Inserting UDF . Records = {0}...", dsMasterData.Tables["UDFConfigDetail"].Rows.Count), true);
                // UDF configuration rows are upserted by UDFId.
                UpdateUDFAssignChange(dsMasterData.Tables["UDFConfigDetail"]);

                Logger.Log(LogLevel.Information, String.Format("DXSitePublishHandler: Inserting MailServer . Records = {0}...", dsMasterData.Tables["MailServer"].Rows.Count), true);
                // Mail servers are upserted by their integer id.
                UpsertMailServer(dsMasterData.Tables["MailServer"]);

                Logger.Log(LogLevel.Information, String.Format("DXAllocationChangeHandler: Deleting MailEventConfig Records = {0}...", dsMasterData.Tables["MailEventConfig"].Rows.Count), true);
                // Mail event configs are deleted by event name before the same table is inserted,
                // so each incoming event name is cleared before its new row is added.
                DeleteMailEventConfig(dsMasterData.Tables["MailEventConfig"]);

                Logger.Log(LogLevel.Information, String.Format("DXAllocationChangeHandler: Updating MailEventConfig Records = {0}...", dsMasterData.Tables["MailEventConfig"].Rows.Count), true);
                InsertMailEventConfig(dsMasterData.Tables["MailEventConfig"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Upserts every policy setting row, converting each SYS_ column and Value with empty or
        /// zero defaults. All rows in one call are stamped with the same lastModifiedOn, taken once
        /// before the loop.
        /// </summary>
        private void UpdatePolicy(DataTable policy)
        {
            string sysGroup = string.Empty;
            int sysGroupDisplayOrder = 0;
            int sysDisplayOrder = 0;
            string sysPolicySettingCode = string.Empty;
            string sysName = string.Empty;
            string sysDescription = string.Empty;
            string sysDataType = string.Empty;
            string sysType = string.Empty;
            int sysMaxLength = 0;
            decimal sysMaxValue;
            int sysPrecision = 0;
            string sysValidList = string.Empty;
            int sysMandatory = 0;
            string sysDefaultValue = string.Empty;
            int sysCanChange = 0;
            int sysCanDelegate = 0;
            string value = string.Empty;
            int ISExtinct = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow drCurrency in policy.Rows)
            {
                sysGroup = DBValueToCLRConverter.ToString(drCurrency["SYS_GROUP"], "");
                sysGroupDisplayOrder = DBValueToCLRConverter.ToInt(drCurrency["SYS_GROUPDISPLAYORDER"], 0);
                sysDisplayOrder = DBValueToCLRConverter.ToInt(drCurrency["SYS_DISPLAYORDER"], 0);
                sysPolicySettingCode = DBValueToCLRConverter.ToString(drCurrency["SYS_POLICYSETTINGCODE"], "");
                sysName = DBValueToCLRConverter.ToString(drCurrency["SYS_NAME"], "");
                sysDescription = DBValueToCLRConverter.ToString(drCurrency["SYS_DESCRIPTION"], "");
                sysDataType = DBValueToCLRConverter.ToString(drCurrency["SYS_DATATYPE"], "");
                sysType = DBValueToCLRConverter.ToString(drCurrency["SYS_TYPE"], "");
                sysMaxLength = DBValueToCLRConverter.ToInt(drCurrency["SYS_MAXLENGTH"], 0);
                // SYS_MAXVALUE is read as a decimal with a default of 0, while the other numeric
                // policy columns are read as integers.
                sysMaxValue = DBValueToCLRConverter.ToDecimal(drCurrency["SYS_MAXVALUE"], 0);
                sysPrecision = DBValueToCLRConverter.ToInt(drCurrency["SYS_PRECISION"], 0);
                sysValidList = DBValueToCLRConverter.ToString(drCurrency["SYS_Validlist"], "");
                sysMandatory = DBValueToCLRConverter.ToInt(drCurrency["SYS_MANDATORY"], 0);
                sysDefaultValue = DBValueToCLRConverter.ToString(drCurrency["SYS_DEFAULTVALUE"], "");
                sysCanChange = DBValueToCLRConverter.ToInt(drCurrency["SYS_CANCHANGE"], 0);
                sysCanDelegate = DBValueToCLRConverter.ToInt(drCurrency["SYS_CANDELEGATE"], 0);
                value = DBValueToCLRConverter.ToString(drCurrency["Value"], "");
                // The extinct flag is read from SYS_ISExtinct with a default of 0 and passed to
                // UpsertPolicy with the other values.
                ISExtinct = DBValueToCLRConverter.ToInt(drCurrency["SYS_ISExtinct"], 0);
                _DAL.UpsertPolicy(sysGroup, sysGroupDisplayOrder, sysDisplayOrder, sysPolicySettingCode, sysName, sysDescription, sysDataType, sysType, sysMaxLength, sysMaxValue, sysPrecision, sysValidList, sysMandatory, sysDefaultValue, sysCanChange, sysCanDelegate, value, ISExtinct, lastModifiedOn);
            }
        }

        /// <summary>
        /// Upserts each VAT row and deletes that VAT id's range rows first. The replacement ranges
        /// come from the VATRANGE table in InsertVATRange, which HandleEvent runs next.
        /// </summary>
        private void UpdateVAT(DataTable vat)
        {
            string VATID = string.Empty;
            string vatCode = string.Empty;
            string NAME = string.Empty;
            string description = string.Empty;
            DateTime currentDate = AppContext.CurrentDate;
            DateTime effectiveDate;
            decimal rate = 0;
            int IsExtinct = 0;
            Nullable<int> rangeAppl = null;
            string basis = null;
            DateTime lastModifiedOn = currentDate;
            foreach (DataRow dr in vat.Rows)
            {
                VATID = DBValueToCLRConverter.ToString(dr["VATID"], "");
                vatCode = DBValueToCLRConverter.ToString(dr["VATCODE"], "");
                NAME = DBValueToCLRConverter.ToString(dr["NAME"], "");
                description = DBValueToCLRConverter.ToString(dr["Description"], "");
                // A null EffectiveDate falls back to the application's current date, the same
                // value used for lastModifiedOn on every row.
                effectiveDate = DBValueToCLRConverter.ToDateTime(dr["EffectiveDate"], currentDate);
                rate = DBValueToCLRConverter.ToDecimal(dr["Rate"], 0);
                IsExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                // RangeAppl stays a nullable int and Basis defaults to an empty string; both go to
                // UpsertVAT as read.
                rangeAppl = DBValueToCLRConverter.ToNullableInt(dr["RangeAppl"]);
                basis = DBValueToCLRConverter.ToString(dr["Basis"], "");

                // Ranges are deleted per incoming VAT id, before the upsert. For example, if VAT
                // V1 had three ranges and the table contains V1, those three are deleted and
                // InsertVATRange adds whatever VATRANGE rows carry V1. Ranges of VAT ids not in
                // the table are not touched.
                _DAL.DeleteVATRange(VATID);
                _DAL.UpsertVAT(VATID, vatCode, NAME, description, effectiveDate, rate, rangeAppl, basis, IsExtinct, lastModifiedOn);
            }
        }

        /// <summary>
        /// Inserts every VATRANGE row as read. Bounds and rate stay null rather than zero when
        /// absent. The routine relies on UpdateVAT having removed the old ranges of the same VAT
        /// ids.
        /// </summary>
        private void InsertVATRange(DataTable VATRange)
        {
            string VATID = string.Empty;
            string rangeDesc = string.Empty;
            Nullable<decimal> rangeFrom = null;
            Nullable<decimal> rangeTo = null;
            Nullable<decimal> Rate = null;
            foreach (DataRow dr in VATRange.Rows)
            {
                VATID = DBValueToCLRConverter.ToString(dr["VATID"], "");
                rangeDesc = DBValueToCLRConverter.ToString(dr["RANGEDESC"], "");
                rangeFrom = DBValueToCLRConverter.ToNullableDecimal(dr["RANGEFROM"]);
                rangeTo = DBValueToCLRConverter.ToNullableDecimal(dr["RANGETO"]);
                Rate = DBValueToCLRConverter.ToNullableDecimal(dr["RATE"]);
                _DAL.InsertVATRange(VATID, rangeDesc, rangeFrom, rangeTo, Rate);
            }
        }

        /// <summary>
        /// Upserts each discount by its id; a null table returns before any call. MaxDiscAmt and
        /// DiscApplMinBillValue stay nullable, so a missing limit is passed as null rather than 0.
        /// </summary>
        private void UpdateDiscount(DataTable discount)
        {
            if (discount == null) return;
            string discountId = string.Empty;
            string discountName = string.Empty;
            decimal factor = 0;
            string basis = string.Empty;
            int isChangeableAtPOS = 0;
            string applicableAt = string.Empty;
            int isExtinct = 0;
            string appliesTo = string.Empty;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            Nullable<decimal> MaxDiscAmt;
            Nullable<decimal> DiscApplMinBillValue;
            foreach (DataRow dr in discount.Rows)
            {
                // The id column name comes from TransferColumns. UpsertDiscountBlockList uses the
                // same constant to pair each discount with its block-list rows.
                discountId = DBValueToCLRConverter.ToString(dr[TransferColumns.Discount.DiscountId], "");
                discountName = DBValueToCLRConverter.ToString(dr["Name"], "");
                factor = DBValueToCLRConverter.ToDecimal(dr["Factor"], 0);
                basis = DBValueToCLRConverter.ToString(dr["Basis"], "");
                isChangeableAtPOS = DBValueToCLRConverter.ToInt(dr["IsChangeableAtPos"], 0);
                applicableAt = DBValueToCLRConverter.ToString(dr["ApplicableAt"], "");
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                appliesTo = DBValueToCLRConverter.ToString(dr["AppliesTo"], "");
                MaxDiscAmt = DBValueToCLRConverter.ToNullableDecimal(dr["MaxDiscAmt"]);
                DiscApplMinBillValue = DBValueToCLRConverter.ToNullableDecimal(dr["DiscApplMinBillValue"]);
                _DAL.UpsertDiscount(discountId, discountName, factor, basis, isChangeableAtPOS, applicableAt, isExtinct, appliesTo, MaxDiscAmt, DiscApplMinBillValue, lastModifiedOn);
            }
        }

        /// <summary>
        /// Upserts each document numbering scheme. Integer fields default to 0, strings to empty,
        /// and all rows in the call share one lastModifiedOn. A null table returns before any call.
        /// </summary>
        private void UpdateDocScheme(DataTable docScheme)
        {
            if (docScheme == null) return;
            string docSchemeId = string.Empty;
            string name = string.Empty;
            string prefixFormat = string.Empty;
            string suffixFormat = string.Empty;
            int seqStartFrom = 0;
            int seqSegmentLength = 0;
            string seqPaddingChar = string.Empty;
            string resetType = string.Empty;
            int resetDay = 0;
            int resetMonth = 0;
            int isExtinct = 0;
            string sampleNo = string.Empty;
            string menuName = string.Empty;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            int isGlobalUnique = 0;
            foreach (DataRow dr in docScheme.Rows)
            {
                docSchemeId = DBValueToCLRConverter.ToString(dr["DocSchemeId"], "");
                name = DBValueToCLRConverter.ToString(dr["Name"], "");
                prefixFormat = DBValueToCLRConverter.ToString(dr["PrefixFormat"], "");
                suffixFormat = DBValueToCLRConverter.ToString(dr["SuffixFormat"], "");
                seqStartFrom = DBValueToCLRConverter.ToInt(dr["SeqStartFrom"], 0);
                seqSegmentLength = DBValueToCLRConverter.ToInt(dr["SeqSegmentLength"], 0);
                seqPaddingChar = DBValueToCLRConverter.ToString(dr["SeqPaddingChar"], "");
                resetType = DBValueToCLRConverter.ToString(dr["ResetType"], "");
                resetDay = DBValueToCLRConverter.ToInt(dr["ResetDay"], 0);
                resetMonth = DBValueToCLRConverter.ToInt(dr["ResetMonth"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                sampleNo = DBValueToCLRConverter.ToString(dr["SampleNo"], "");
                menuName = DBValueToCLRConverter.ToString(dr["MenuName"], "");
                // The isGlobalUnique column is read with a lower-case leading letter and is passed
                // last, after lastModifiedOn, matching UpsertDocScheme's parameter order.
                isGlobalUnique = DBValueToCLRConverter.ToInt(dr["isGlobalUnique"], 0);
                _DAL.UpsertDocScheme(docSchemeId, name, prefixFormat, suffixFormat, seqStartFrom, seqSegmentLength, seqPaddingChar, resetType, resetDay, resetMonth, isExtinct, sampleNo, menuName, lastModifiedOn, isGlobalUnique);
            }
        }

        /// <summary>
        /// Upserts each currency. ExchangeRate, IsBase, DecimalPlace and ShowInMillions default to
        /// 0 when null, and a null table returns before any call.
        /// </summary>
        private void UpdateCurrency(DataTable currency)
        {
            if (currency == null) return;
            string currencyId = string.Empty;
            string name = string.Empty;
            string shortCode = string.Empty;
            string symbol = string.Empty;
            int isBase = 0;
            string decimalSymbol = string.Empty;
            int decimalPlace = 0;
            int showInMillions = 0;
            decimal exchangeRate = 0;
            int isExtinct = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in currency.Rows)
            {
                currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                name = DBValueToCLRConverter.ToString(dr["Name"], "");
                shortCode = DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                symbol = DBValueToCLRConverter.ToString(dr["Symbol"], "");
                isBase = DBValueToCLRConverter.ToInt(dr["IsBase"], 0);
                decimalSymbol = DBValueToCLRConverter.ToString(dr["DecimalSymbol"], "");
                decimalPlace = DBValueToCLRConverter.ToInt(dr["DecimalPlace"], 0);
                showInMillions = DBValueToCLRConverter.ToInt(dr["ShowInMillions"], 0);
                exchangeRate = DBValueToCLRConverter.ToDecimal(dr["ExchangeRate"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                _DAL.UpsertCurrency(currencyId, name, shortCode, symbol, isBase, decimalSymbol, decimalPlace, showInMillions, exchangeRate, isExtinct, lastModifiedOn);
            }
        }

        /// <summary>
        /// Upserts each denomination keyed by currency id and denomination text. A null
        /// PerUnitValue is passed as 0. Denominations absent from the table are not removed here.
        /// </summary>
        private void UpdateCurrencyDeno(DataTable currencyDeno)
        {
            if (currencyDeno == null) return;
            string currencyId = string.Empty;
            string denomination = string.Empty;
            decimal perUnitValue = 0;
            foreach (DataRow dr in currencyDeno.Rows)
            {
                currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                denomination = DBValueToCLRConverter.ToString(dr["Denomination"], "");
                perUnitValue = DBValueToCLRConverter.ToDecimal(dr["PerUnitValue"], 0);
                _DAL.UpsertCurrencyDeno(currencyId, denomination, perUnitValue);
            }
        }

        /// <summary>
        /// Upserts each mode of payment. The restrict-benefit, negative-tender, global
        /// issue/receive and wallet columns are read through TransferColumns constants, and the
        /// rest by literal names. Integer flags default to 0 and strings to empty.
        /// </summary>
        private void UpdateMop(DataTable mop)
        {
            if (mop == null) return;
            string MOPId = string.Empty;
            string MOPName = string.Empty;
            string shortCode = string.Empty;
            string type = string.Empty;
            string currencyId = string.Empty;
            int allowMultiLine = 0;
            int preventOverTendering = 0;
            int displayOrder = 0;
            int isDenoApplicable = 0;
            int isSettlementApplicable = 0;
            decimal MOPCCComPercent = 0;
            string blockPromo = string.Empty;
            int isExtinct = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            int restrictBenefit = 0;
            int allowNegativeTender = 0;
            int allowGlobalIssueReceive = 0;
            string mopWalletConfig = string.Empty;
            string siteWalletConfig = string.Empty;
            string pluginAssemblyName = string.Empty;
            string plugInClassName = string.Empty;
            string pluginMethodName = string.Empty;
            int isCountApplicable = 0;
            foreach (DataRow dr in mop.Rows)
            {
                MOPId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
                MOPName = DBValueToCLRConverter.ToString(dr["MOPName"], "");
                shortCode = DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                type = DBValueToCLRConverter.ToString(dr["Type"], "");
                currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                allowMultiLine = DBValueToCLRConverter.ToInt(dr["AllowMultiLine"], 0);
                preventOverTendering = DBValueToCLRConverter.ToInt(dr["PreventOverTendering"], 0);
                displayOrder = DBValueToCLRConverter.ToInt(dr["DisplayOrder"], 0);
                isDenoApplicable = DBValueToCLRConverter.ToInt(dr["IsDenoApplicable"], 0);
                isSettlementApplicable = DBValueToCLRConverter.ToInt(dr["IsSettlementApplicable"], 0);
                MOPCCComPercent = DBValueToCLRConverter.ToDecimal(dr["MOPCCComPercent"], 0);
                blockPromo = DBValueToCLRConverter.ToString(dr["BlockPromotionMode"], "");
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                restrictBenefit = DBValueToCLRConverter.ToInt(dr[TransferColumns.MOP.RESTRICTBENEFIT], 0);
                allowNegativeTender = DBValueToCLRConverter.ToInt(dr[TransferColumns.MOP.ALLOWNEGATIVETENDER], 0);
                allowGlobalIssueReceive = DBValueToCLRConverter.ToInt(dr[TransferColumns.MOP.ALLOWGLOBALISSUERECEIVE], 0);
                mopWalletConfig = DBValueToCLRConverter.ToString(dr[TransferColumns.MOP.MOP_WALLET_CONFIG], "");
                siteWalletConfig = DBValueToCLRConverter.ToString(dr[TransferColumns.MOP.SITE_WALLET_CONFIG], "");
                // The three plugin columns are passed as strings, empty when null, along with
                // IsCountApplicable, which comes last in the call.
                pluginAssemblyName = DBValueToCLRConverter.ToString(dr["PluginAssemblyName"], "");
                plugInClassName = DBValueToCLRConverter.ToString(dr["PlugInClassName"], "");
                pluginMethodName = DBValueToCLRConverter.ToString(dr["PlugInMethodName"], "");
                isCountApplicable = DBValueToCLRConverter.ToInt(dr["IsCountApplicable"], 0);

                _DAL.UpsertMOP(MOPId, MOPName, shortCode, type, currencyId,
                    allowMultiLine, preventOverTendering, displayOrder, isDenoApplicable,
                    isSettlementApplicable, MOPCCComPercent, blockPromo, isExtinct,
                    lastModifiedOn, restrictBenefit, allowNegativeTender, allowGlobalIssueReceive, mopWalletConfig, siteWalletConfig,
                    pluginAssemblyName, plugInClassName, pluginMethodName, isCountApplicable);
            }
        }

        /// <summary>
        /// Upserts each PTC head with the LASTMODIFIEDON of its own row instead of one stamp for
        /// the whole call.
        /// </summary>
        private void UpsertPTCHead(DataTable PTCHead)
        {
            string sPTCHeadID = string.Empty;
            string sPTCHeadName = string.Empty;
            string sPTCHeadMode = string.Empty;
            string sDescription = string.Empty;
            int iISEXTINCT = 0;
            DateTime dLastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow drPTCHead in PTCHead.Rows)
            {
                sPTCHeadID = DBValueToCLRConverter.ToString(drPTCHead["PTCHEADID"], "");
                sPTCHeadName = DBValueToCLRConverter.ToString(drPTCHead["PTCHEADNAME"], "");
                sPTCHeadMode = DBValueToCLRConverter.ToString(drPTCHead["PTCHEADMODE"], "");
                sDescription = DBValueToCLRConverter.ToString(drPTCHead["DESCRIPTION"], "");
                iISEXTINCT = DBValueToCLRConverter.ToInt(drPTCHead["ISEXTINCT"], 0);
                // The fallback is whatever the previous row left in dLastModifiedOn. The first row
                // falls back to AppContext.CurrentDate. For example, if row 1 carries D1 and row 2
                // has a null date, row 2 is stored with D1.
                dLastModifiedOn = DBValueToCLRConverter.ToDateTime(drPTCHead["LASTMODIFIEDON"], dLastModifiedOn);
                Logger.Log(LogLevel.Information, String.Format("DXSitePublishHandler: Upserting PTCHeads. Records = {0}...", PTCHead.Rows.Count), true);
                _DAL.UpsertPTCHeads(sPTCHeadID, sPTCHeadName, sPTCHeadMode, sDescription, iISEXTINCT, dLastModifiedOn);
            }
        }
        private void UpdateACCParameter(DataTable acctParamter)
        {
            int acctparamID = 0;
            string name = string.Empty;
            string sign = string.Empty;
            int displayOrder = 0;
            int isAuto = 0;
            int isMandatory = 0;
            int isExtinct = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow drParam in acctParamter.Rows)
            {
                acctparamID = DBValueToCLRConverter.ToInt(drParam["DAYSTLMPARAMACCID"], 0);
                name = DBValueToCLRConverter.ToString(drParam["NAME"], "");
                sign = DBValueToCLRConverter.ToString(drParam["SIGN"], "");
                displayOrder = DBValueToCLRConverter.ToInt(drParam["DISPLAYORDER"], 0);
                isAuto = DBValueToCLRConverter.ToInt(drParam["AUTO"], 0);
                isMandatory = DBValueToCLRConverter.ToInt(drParam["ISMANDATORY"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(drParam["IsExtinct"], 0);
                _DAL.UpsertAcctParameter(acctparamID, name, sign, displayOrder, isAuto, isMandatory, isExtinct, lastModifiedOn);
            }
        }

        /// <summary>
        /// Upserts the day-settlement other parameters from DayStlmParamOTH, keyed by the integer
        /// DAYSTLMPARAMOTHID, which becomes 0 when null. ListVALUES and VALIDATELIST go with the
        /// type, length and precision, and all rows share one lastModifiedOn.
        /// </summary>
        private void UpdateOtherParameter(DataTable currency)
        {
            int othParamID = 0;
            string name = string.Empty;
            string type = string.Empty;
            int length = 0;
            int precision = 0;
            int isMandatory = 0;
            int isExtinct = 0;
            string listValues = string.Empty;
            int validateList = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow drParam in currency.Rows)
            {
                othParamID = DBValueToCLRConverter.ToInt(drParam["DAYSTLMPARAMOTHID"], 0);
                name = DBValueToCLRConverter.ToString(drParam["NAME"], "");
                type = DBValueToCLRConverter.ToString(drParam["TYPE"], "");
                length = DBValueToCLRConverter.ToInt(drParam["LENGTH"], 0);
                precision = DBValueToCLRConverter.ToInt(drParam["PRECISION"], 0);
                isMandatory = DBValueToCLRConverter.ToInt(drParam["ISMANDATORY"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(drParam["IsExtinct"], 0);
                listValues = DBValueToCLRConverter.ToString(drParam["ListVALUES"], "");
                validateList = DBValueToCLRConverter.ToInt(drParam["VALIDATELIST"], 0);
                _DAL.UpsertOTHRParameter(othParamID, name, type, length, precision, isMandatory, isExtinct, listValues, validateList, lastModifiedOn);
            }
        }

        /// <summary>
        /// Upserts each reason. The reason text comes from the Reason column, isExtinct defaults to
        /// 0, and all rows share one lastModifiedOn.
        /// </summary>
        private void UpdateReason(DataTable reason)
        {
            string reasonId = string.Empty;
            string reasonName = string.Empty;
            string type = string.Empty;
            int isExtinct = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in reason.Rows)
            {
                reasonId = DBValueToCLRConverter.ToString(dr["ReasonId"], "");
                reasonName = DBValueToCLRConverter.ToString(dr["Reason"], "");
                type = DBValueToCLRConverter.ToString(dr["Type"], "");
                isExtinct = DBValueToCLRConverter.ToInt(dr["isExtinct"], 0);
                _DAL.UpsertReason(reasonId, reasonName, type, isExtinct, lastModifiedOn);
            }
        }

        /// <summary>
        /// Passes every column of each Store row to the data layer's UpdateStore, including a
        /// separate block of billing address and GST fields. Dates stay nullable, so an absent date
        /// is sent as null. Integer and decimal columns default to 0.
        /// </summary>
        private void UpdateStore(DataTable store)
        {
            string storeId = string.Empty;
            string name = string.Empty;
            string shortName = string.Empty;
            string cuId = string.Empty;
            string parentCUID = string.Empty;
            string parentName = string.Empty;
            string modeOfOperation = string.Empty;
            string address = string.Empty;
            string city = string.Empty;
            string district = string.Empty;
            string state = string.Empty;
            string country = string.Empty;
            string STD = string.Empty;
            string PIN = string.Empty;
            string officePhone1 = string.Empty;
            string officePhone2 = string.Empty;
            string officePhone3 = string.Empty;
            string residencePhone = string.Empty;
            string mobile = string.Empty;
            string fax = string.Empty;
            string email1 = string.Empty;
            string email2 = string.Empty;
            string webSite = string.Empty;
            string contactPerson = string.Empty;
            string LSTNo = string.Empty;
            Nullable<DateTime> LSTDate = null;
            string CSTNo = string.Empty;
            Nullable<DateTime> CSTDate = null;
            decimal targetSales = 0;
            int SQFTSize = 0;
            Nullable<DateTime> startDate = null;
            // currentDate is taken once and passed in the argument slot after taxGroup, so every
            // store row in the call carries the same date.
            DateTime currentDate = AppContext.CurrentDate;
            string taxGroup = string.Empty;
            string priceType = string.Empty;
            Nullable<decimal> priceFactor = null;
            string timeZone = string.Empty;
            string siteType = string.Empty;
            string taxGroupId = string.Empty;
            int isCentrallyManaged = 0;
            int isSalesPersonManaged = 0;
            string cinNo = string.Empty;
            string gstStateCode = string.Empty;
            string gstinNo = string.Empty;
            Nullable<DateTime> gstinDate = null;
            string sitedocin = string.Empty;
            string legalName = string.Empty;
            string BILLINGLEGALNAME = string.Empty;
            string BILLINGCINNO = string.Empty;
            string BILLINGADDRESS = string.Empty;
            string BILLINGCITY = string.Empty;
            string BILLINGDISTRICT = string.Empty;
            string BILLINGSTATE = string.Empty;
            string BILLINGCOUNTRY = string.Empty;
            string BILLINGSTD = string.Empty;
            string BILLINGPIN = string.Empty;
            string BILLINGOFFICEPHONE1 = string.Empty;
            string BILLINGOFFICEPHONE2 = string.Empty;
            string BILLINGOFFICEPHONE3 = string.Empty;
            string BILLINGRESIDENCEPHONE = string.Empty;
            string BILLINGMOBILE = string.Empty;
            string BILLINGFAX = string.Empty;
            string BILLINGEMAIL1 = string.Empty;
            string BILLINGEMAIL2 = string.Empty;
            string BILLINGWEBSITE = string.Empty;
            string BILLINGCONTACTPERSON = string.Empty;
            string BILLINGGSTINNO = string.Empty;
            string BILLINGGSTSTATECODE = string.Empty;
            Nullable<DateTime> BILLINGGSTINDATE = DateTime.Now;
            Nullable<int> mdISDId = null;
            int isGlobalPOSReturnAllowed = 0;

            foreach (DataRow dr in store.Rows)
            {
                storeId = DBValueToCLRConverter.ToString(dr["STOREID"], "");
                name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                shortName = DBValueToCLRConverter.ToString(dr["SHORTNAME"], "");
                cuId = DBValueToCLRConverter.ToString(dr["CUID"], "");
                parentCUID = DBValueToCLRConverter.ToString(dr["PARENTCUID"], "");
                // The MDISDID column feeds the ISD id that is passed to UpdateStore.
                mdISDId = DBValueToCLRConverter.ToNullableInt(dr["MDISDID"]);
                parentName = DBValueToCLRConverter.ToString(dr["PARENTNAME"], "");
                modeOfOperation = DBValueToCLRConverter.ToString(dr["MODEOFOPERATION"], "");
                address = DBValueToCLRConverter.ToString(dr["ADDRESS"], "");
                city = DBValueToCLRConverter.ToString(dr["CITY"], "");
                district = DBValueToCLRConverter.ToString(dr["DISTRICT"], "");
                state = DBValueToCLRConverter.ToString(dr["STATE"], "");
                country = DBValueToCLRConverter.ToString(dr["COUNTRY"], "");
                STD = DBValueToCLRConverter.ToString(dr["STD"], "");
                PIN = DBValueToCLRConverter.ToString(dr["PIN"], "");
                officePhone1 = DBValueToCLRConverter.ToString(dr["OFFICEPHONE1"], "");
                officePhone2 = DBValueToCLRConverter.ToString(dr["OFFICEPHONE2"], "");
                officePhone3 = DBValueToCLRConverter.ToString(dr["OFFICEPHONE3"], "");
                residencePhone = DBValueToCLRConverter.ToString(dr["RESIDENCEPHONE"], "");
                mobile = DBValueToCLRConverter.ToString(dr["MOBILE"], "");
                fax = DBValueToCLRConverter.ToString(dr["FAX"], "");
                email1 = DBValueToCLRConverter.ToString(dr["EMAIL1"], "");
                email2 = DBValueToCLRConverter.ToString(dr["EMAIL2"], "");
                webSite = DBValueToCLRConverter.ToString(dr["WEBSITE"], "");
                contactPerson = DBValueToCLRConverter.ToString(dr["CONTACTPERSON"], "");
                LSTNo = DBValueToCLRConverter.ToString(dr["LSTNO"], "");
                LSTDate = DBValueToCLRConverter.ToNullableDateTime(dr["LSTDATE"]);
                CSTNo = DBValueToCLRConverter.ToString(dr["CSTNO"], "");
                CSTDate = DBValueToCLRConverter.ToNullableDateTime(dr["CSTDATE"]);
                targetSales = DBValueToCLRConverter.ToDecimal(dr["TARGETSALES"], 0);
                SQFTSize = DBValueToCLRConverter.ToInt(dr["SQFTSIZE"], 0); ;
                startDate = DBValueToCLRConverter.ToNullableDateTime(dr["STARTDATE"]);
                taxGroup = DBValueToCLRConverter.ToString(dr["TAXGROUP"], "");
                priceType = DBValueToCLRConverter.ToString(dr["PRICETYPE"], "");
                priceFactor = DBValueToCLRConverter.ToNullableDecimal(dr["PRICEFACTOR"]);
                timeZone = DBValueToCLRConverter.ToString(dr["TIMEZONE"], "");
                siteType = DBValueToCLRConverter.ToString(dr["SITETYPE"], "");
                taxGroupId = DBValueToCLRConverter.ToString(dr["TAXGROUPID"], "");
                isCentrallyManaged = DBValueToCLRConverter.ToInt(dr["ISCENTRALLYMANAGED"], 0);
                isSalesPersonManaged = DBValueToCLRConverter.ToInt(dr["ISSALESPERSONMANAGED"], 0);
                cinNo = DBValueToCLRConverter.ToString(dr["CINNO"], "");
                gstStateCode = DBValueToCLRConverter.ToString(dr["GSTSTATECODE"], "");
                gstinNo = DBValueToCLRConverter.ToString(dr["GSTINNO"], "");
                gstinDate = DBValueToCLRConverter.ToNullableDateTime(dr["GSTINDATE"]);
                sitedocin = DBValueToCLRConverter.ToString(dr["SITEDOCIN"], "");
                legalName = DBValueToCLRConverter.ToString(dr["LEGALNAME"], "");
                BILLINGLEGALNAME = DBValueToCLRConverter.ToString(dr["BILLINGLEGALNAME"], "");
                BILLINGCINNO = DBValueToCLRConverter.ToString(dr["BILLINGCINNO"], "");
                BILLINGADDRESS = DBValueToCLRConverter.ToString(dr["BILLINGADDRESS"], "");
                BILLINGCITY = DBValueToCLRConverter.ToString(dr["BILLINGCITY"], "");
                BILLINGDISTRICT = DBValueToCLRConverter.ToString(dr["BILLINGDISTRICT"], "");
                BILLINGSTATE = DBValueToCLRConverter.ToString(dr["BILLINGSTATE"], "");
                BILLINGCOUNTRY = DBValueToCLRConverter.ToString(dr["BILLINGCOUNTRY"], "");
                BILLINGSTD = DBValueToCLRConverter.ToString(dr["BILLINGSTD"], "");
                BILLINGPIN = DBValueToCLRConverter.ToString(dr["BILLINGPIN"], "");
                BILLINGOFFICEPHONE1 = DBValueToCLRConverter.ToString(dr["BILLINGOFFICEPHONE1"], "");
                BILLINGOFFICEPHONE2 = DBValueToCLRConverter.ToString(dr["BILLINGOFFICEPHONE2"], "");
                BILLINGOFFICEPHONE3 = DBValueToCLRConverter.ToString(dr["BILLINGOFFICEPHONE3"], "");
                BILLINGRESIDENCEPHONE = DBValueToCLRConverter.ToString(dr["BILLINGRESIDENCEPHONE"], "");
                BILLINGMOBILE = DBValueToCLRConverter.ToString(dr["BILLINGMOBILE"], "");
                BILLINGFAX = DBValueToCLRConverter.ToString(dr["BILLINGFAX"], "");
                BILLINGEMAIL1 = DBValueToCLRConverter.ToString(dr["BILLINGEMAIL1"], "");
                BILLINGEMAIL2 = DBValueToCLRConverter.ToString(dr["BILLINGEMAIL2"], "");
                BILLINGWEBSITE = DBValueToCLRConverter.ToString(dr["BILLINGWEBSITE"], "");
                BILLINGCONTACTPERSON = DBValueToCLRConverter.ToString(dr["BILLINGCONTACTPERSON"], "");
                BILLINGGSTINNO = DBValueToCLRConverter.ToString(dr["BILLINGGSTINNO"], "");
                BILLINGGSTSTATECODE = DBValueToCLRConverter.ToString(dr["BILLINGGSTSTATECODE"], "");
                BILLINGGSTINDATE = DBValueToCLRConverter.ToNullableDateTime(dr["BILLINGGSTINDATE"]);
                // IsGlobalPOSReturnAllowed is read through a TransferColumns constant and passed
                // last, after the ISD id.
                isGlobalPOSReturnAllowed = DBValueToCLRConverter.ToInt(dr[TransferColumns.Store.IsGlobalPOSReturnAllowed],0);

                _DAL.UpdateStore(storeId, name, shortName, cuId, parentCUID, parentName, modeOfOperation,
                address, city, district, state, country, STD, PIN, officePhone1,
                officePhone2, officePhone3, residencePhone, mobile,
                fax, email1, email2, webSite, contactPerson, LSTNo, LSTDate, CSTNo,
                CSTDate, targetSales, SQFTSize, startDate, taxGroup, currentDate, priceType,
                priceFactor, timeZone, siteType, taxGroupId, isCentrallyManaged, isSalesPersonManaged, cinNo, gstStateCode,
                gstinNo, gstinDate, sitedocin,
                legalName, BILLINGLEGALNAME, BILLINGCINNO, BILLINGADDRESS, BILLINGCITY, BILLINGDISTRICT, BILLINGSTATE, BILLINGCOUNTRY,
                BILLINGSTD, BILLINGPIN, BILLINGOFFICEPHONE1, BILLINGOFFICEPHONE2, BILLINGOFFICEPHONE3, BILLINGRESIDENCEPHONE, BILLINGMOBILE,
                BILLINGFAX, BILLINGEMAIL1, BILLINGEMAIL2, BILLINGWEBSITE, BILLINGCONTACTPERSON, BILLINGGSTINNO, BILLINGGSTSTATECODE,
                BILLINGGSTINDATE, mdISDId, isGlobalPOSReturnAllowed);
            }
        }

        /// <summary>
        /// Marks extinct the local replenishment sources missing from the incoming table, then
        /// sends each incoming source to UpdateReplnSource with its GST, trade group, transit route
        /// and return-price fields.
        /// </summary>
        private void UpdateStoreReplnSource(DataTable storeReplnSource)
        {
            string storeReplnSourceId = string.Empty;
            string name = string.Empty;
            string address = string.Empty;
            string city = string.Empty;
            string PIN = string.Empty;
            string officePhone1 = string.Empty;
            string officePhone2 = string.Empty;
            string officePhone3 = string.Empty;
            string residencePhone = string.Empty;
            string mobile = string.Empty;
            string fax = string.Empty;
            string email1 = string.Empty;
            string taxGroup = string.Empty;
            int isExtinct = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            Nullable<int> includeTaxInCost = null;
            string CSTNo = string.Empty;
            string LSTNo = string.Empty;
            string siteType = string.Empty;
            int formApplicable = 0;
            string transitViaStoreReplnSourceId = null;
            int strictlyFollowTransitRoute = 0;
            string taxGroupId = string.Empty;
            string tradeGroupId = string.Empty;
            string returnRateBasis = string.Empty;
            Nullable<int> returnPLC = null;
            string shortName = string.Empty;
            string packetCreationMode = string.Empty;
            string gstStateCode = string.Empty;
            string gstinNo = string.Empty;
            Nullable<DateTime> gstinDate = null;
            // Extinction runs before any update and touches only ids absent from this table, so
            // the updates in the loop never undo it.
            ExtinctReplenishmentSource(storeReplnSource);
            foreach (DataRow dr in storeReplnSource.Rows)
            {
                storeReplnSourceId = DBValueToCLRConverter.ToString(dr["STOREREPLNSOURCEID"], "");
                name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                address = DBValueToCLRConverter.ToString(dr["Address"], "");
                city = DBValueToCLRConverter.ToString(dr["CITY"], "");
                PIN = DBValueToCLRConverter.ToString(dr["PIN"], "");
                officePhone1 = DBValueToCLRConverter.ToString(dr["OFFICEPHONE1"], "");
                officePhone2 = DBValueToCLRConverter.ToString(dr["OFFICEPHONE2"], "");
                officePhone3 = DBValueToCLRConverter.ToString(dr["OFFICEPHONE3"], "");
                residencePhone = DBValueToCLRConverter.ToString(dr["RESIDENCEPHONE"], "");
                mobile = DBValueToCLRConverter.ToString(dr["MOBILE"], "");
                fax = DBValueToCLRConverter.ToString(dr["FAX"], "");
                email1 = DBValueToCLRConverter.ToString(dr["EMAIL1"], "");
                taxGroup = DBValueToCLRConverter.ToString(dr["TaxGroup"], "");
                isExtinct = DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);
                includeTaxInCost = DBValueToCLRConverter.ToNullableInt(dr["INCLUDETAXINCOST"]);
                CSTNo = DBValueToCLRConverter.ToString(dr["CSTNO"], "");
                LSTNo = DBValueToCLRConverter.ToString(dr["LSTNO"], "");
                siteType = DBValueToCLRConverter.ToString(dr["SITETYPE"], "");
                formApplicable = DBValueToCLRConverter.ToInt(dr["FORMAPPLICABLE"], 0);
                transitViaStoreReplnSourceId = DBValueToCLRConverter.ToString(dr["TransitViaStoreReplnSourceId"], "");
                strictlyFollowTransitRoute = DBValueToCLRConverter.ToInt(dr["StrictlyFollowTransitRoute"], 0);
                taxGroupId = DBValueToCLRConverter.ToString(dr["TAXGROUPID"], "");
                tradeGroupId = DBValueToCLRConverter.ToString(dr["TRADEGROUPID"], "");
                returnRateBasis = DBValueToCLRConverter.ToString(dr["ReturnRateBasis"], "");
                // The return price list code stays a nullable int, so a source without one is
                // passed as null rather than 0.
                returnPLC = DBValueToCLRConverter.ToNullableInt(dr["ReturnPriceListCode"]);
                shortName = DBValueToCLRConverter.ToString(dr["ShortName"], "");
                packetCreationMode = DBValueToCLRConverter.ToString(dr["PACKETCREATIONMODE"], "");
                gstStateCode = DBValueToCLRConverter.ToString(dr["GSTSTATECODE"], "");
                gstinNo = DBValueToCLRConverter.ToString(dr["GSTINNO"], "");
                gstinDate = DBValueToCLRConverter.ToNullableDateTime(dr["GSTINDATE"]);
                _DAL.UpdateReplnSource(storeReplnSourceId, name, address, city, PIN,
                                            officePhone1, officePhone2, officePhone3, residencePhone,
                                            mobile, fax, email1, taxGroup, isExtinct,
                                            lastModifiedOn, includeTaxInCost, CSTNo, LSTNo, siteType, formApplicable,
                                            transitViaStoreReplnSourceId, strictlyFollowTransitRoute, taxGroupId,
                                            tradeGroupId, returnRateBasis, returnPLC, shortName, packetCreationMode, gstStateCode, gstinNo, gstinDate);
            }
        }

        /// <summary>
        /// Upserts each charge. GSTCOMPONENT is passed last, after lastModifiedOn, matching
        /// UpsertCharge's parameter order. Factor, IsRoundOff, IsTax and IsExtinct default to 0.
        /// </summary>
        private void UpdateCharge(DataTable charge)
        {
            string chargeId = string.Empty;
            string name = string.Empty;
            string basis = string.Empty;
            decimal factor = 0;
            string sign = string.Empty;
            int isRoundOff = 0;
            int isTax = 0;
            string operationLevel = string.Empty;
            string source = string.Empty;
            int isExtinct = 0;
            string gstComponent = string.Empty;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in charge.Rows)
            {
                chargeId = DBValueToCLRConverter.ToString(dr["ChargeId"], "");
                name = DBValueToCLRConverter.ToString(dr["Name"], "");
                basis = DBValueToCLRConverter.ToString(dr["Basis"], "");
                factor = DBValueToCLRConverter.ToDecimal(dr["Factor"], 0);
                sign = DBValueToCLRConverter.ToString(dr["Sign"], "");
                isRoundOff = DBValueToCLRConverter.ToInt(dr["IsRoundOff"], 0);
                isTax = DBValueToCLRConverter.ToInt(dr["IsTax"], 0);
                operationLevel = DBValueToCLRConverter.ToString(dr["OperationLevel"], "");
                source = DBValueToCLRConverter.ToString(dr["Source"], "");
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                gstComponent = DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"], "");

                _DAL.UpsertCharge(chargeId, name, basis, factor, sign, isRoundOff, isTax, operationLevel, source, isExtinct, lastModifiedOn, gstComponent);
            }
        }

        /// <summary>
        /// Syncs pivot report layouts in two passes. First it removes each parent-sent layout whose
        /// ParentLayoutId is not in the incoming table. Then it upserts every incoming row. A row
        /// with empty layout data throws, which ends the handler's sequence.
        /// </summary>
        private void UpdatePivotReportLayouts(DataTable reportLayouts)
        {
            int ParentLayoutId = 0;
            string SubCategory = string.Empty;
            string LayoutName = string.Empty;
            string LayoutData = string.Empty;
            string PageOrientation = string.Empty;
            string PageSize = String.Empty;
            int ShowGraph = 0;
            string ChartLayoutData = "";
            DateTime lastModifiedOn = AppContext.CurrentDate;

            DataSet oDSParentLayouts;
            // The removal pass looks only at the rows this query returns.
            oDSParentLayouts = _DAL.GetAllReportLayoutsSentByParent();

            foreach (DataRow drParentLayout in oDSParentLayouts.Tables[0].Rows)
            {
                // The filter compares numbers. For example, a local layout with ParentLayoutId 42
                // is kept only if some incoming row has ParentLayoutId = 42; otherwise
                // RemoveParentLayout(42) is called.
                DataRow[] filteredRows = reportLayouts.Select("ParentLayoutId = " + DBValueToCLRConverter.ToInt(drParentLayout["ParentLayoutId"], 0));

                if (filteredRows.Length == 0)
                    _DAL.RemoveParentLayout(DBValueToCLRConverter.ToInt(drParentLayout["ParentLayoutId"], 0));
            }
            foreach (DataRow dr in reportLayouts.Rows)
            {
                ParentLayoutId = DBValueToCLRConverter.ToInt(dr["ParentLayoutId"], 0);
                SubCategory = DBValueToCLRConverter.ToString(dr["SubCategory"], "");
                LayoutName = DBValueToCLRConverter.ToString(dr["LayoutName"], "");
                LayoutData = DBValueToCLRConverter.ToString(dr["LayoutData"], "");
                PageOrientation = DBValueToCLRConverter.ToString(dr["PageOrientation"], "");
                PageSize = DBValueToCLRConverter.ToString(dr["PageSize"], "");
                ShowGraph = DBValueToCLRConverter.ToInt(dr["ShowGraph"], 0);
                ChartLayoutData = DBValueToCLRConverter.ToString(dr["ChartLayoutData"], "");

                // Empty LayoutData raises a BLLException. Its message is the resource
                // Generic_LayoutDataNotAvailable, formatted with the sub-category and layout name.
                // Rows earlier in the table have already been upserted when it is thrown.
                if (String.IsNullOrEmpty(LayoutData))
                    throw new BLLException(String.Format(global::VeldeBex.AppContext.ResourceManager.GetString("Generic_LayoutDataNotAvailable"), SubCategory, LayoutName));

                // ShowGraph and ChartLayoutData are passed after lastModifiedOn, matching
                // UpsertPivotReportLayout's parameter order.
                _DAL.UpsertPivotReportLayout(ParentLayoutId, SubCategory, LayoutName, LayoutData, PageOrientation, PageSize, lastModifiedOn, ShowGraph, ChartLayoutData);
            }
        }

        /// <summary>
        /// For each plan, looks up the local plan by parent id. A missing plan is inserted, and its
        /// new id comes back through the out parameter. An existing plan keeps its AUDITPLANID,
        /// loses its assortments and is updated. In both cases the plan's assortments are then
        /// inserted from the rows whose parent id matches.
        /// </summary>
        private void UpsertAuditPlan(DataTable auditPlan, DataTable auditPlanAssortments)
        {
            // A null plan table returns at once; plans already stored are neither updated nor
            // removed.
            if (auditPlan == null) return;
            string parentId = string.Empty;
            string auditPlanName = string.Empty;
            string assortmentType = string.Empty;
            string auditBasis = string.Empty;
            string auditPlanMode = string.Empty;
            int postStock = 0;
            int isMandatory = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            int auditPlanId = 0;
            DataSet dsAuditPlan;
            foreach (DataRow dr in auditPlan.Rows)
            {
                parentId = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlan.PARENTID], "");
                auditPlanName = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlan.AUDITPLANNAME], "");
                assortmentType = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlan.ASSORTMENTTYPE], "");
                auditBasis = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlan.AUDITPLANBASIS], "");
                auditPlanMode = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlan.AUDITPLANMODE], "");
                postStock = DBValueToCLRConverter.ToInt(dr["POSTSTOCK"], 0);
                isMandatory = DBValueToCLRConverter.ToInt(dr["ISMANDATORY"], 0);

                dsAuditPlan = _DAL.GetAuditPlan(parentId);
                // Zero rows means the plan is new. With one or more rows, the first row's
                // AUDITPLANID is used for the assortment inserts.
                if (dsAuditPlan.Tables[0].Rows.Count == 0)
                {
                    //Insert
                    _DAL.InsertAuditPlan(
                    parentId,
                    auditPlanName,
                    assortmentType,
                    auditBasis,
                    auditPlanMode,
                    postStock,
                    isMandatory,
                    lastModifiedOn,
                    out auditPlanId);

                    //insert assortments
                    InsertAuditPlanAssortments(auditPlanAssortments.Select(TransferColumns.AuditPlan.AUDITPLANPARENTID + " = '" + parentId + "'"), auditPlanId);
                }
                else
                {
                    //update
                    auditPlanId = DBValueToCLRConverter.ToInt(dsAuditPlan.Tables[0].Rows[0]["AUDITPLANID"], 0);
                    // Old assortments are deleted by parent id before the update and reinsertion,
                    // so the incoming rows are not added next to the previous set.
                    _DAL.DeleteAuditPlanAssortments(parentId);

                    _DAL.UpdateAuditPlan(parentId, auditPlanName, assortmentType, auditBasis, auditPlanMode, postStock, isMandatory, lastModifiedOn);
                    // The assortment filter matches the string parent id. Assortments of plans
                    // absent from the auditPlan table are never inserted.
                    InsertAuditPlanAssortments(auditPlanAssortments.Select(TransferColumns.AuditPlan.AUDITPLANPARENTID + " = '" + parentId + "'"), auditPlanId);
                }
            }

        }
        /// <summary>
        /// Inserts each selected assortment row under the given auditPlanId. It reads the parent
        /// id, division, section, department, article, six category columns and item id. An empty
        /// array inserts nothing.
        /// </summary>
        private void InsertAuditPlanAssortments(DataRow[] dRowAssortments, int auditPlanId)
        {
            if (dRowAssortments == null) return;
            string auditPlanParentId = string.Empty;
            string division = string.Empty;
            string section = string.Empty;
            string department = string.Empty;
            string article = string.Empty;
            string cat1 = string.Empty;
            string cat2 = string.Empty;
            string cat3 = string.Empty;
            string cat4 = string.Empty;
            string cat5 = string.Empty;
            string cat6 = string.Empty;
            string itemId = string.Empty;


            foreach (DataRow dr in dRowAssortments)
            {
                auditPlanParentId = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlan.AUDITPLANPARENTID], "");
                division = DBValueToCLRConverter.ToString(dr["DIVISION"], "");
                section = DBValueToCLRConverter.ToString(dr["SECTION"], "");
                department = DBValueToCLRConverter.ToString(dr["DEPARTMENT"], "");
                article = DBValueToCLRConverter.ToString(dr["article"], "");
                cat1 = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlanAssortment.CAT1], "");
                cat2 = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlanAssortment.CAT2], "");
                cat3 = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlanAssortment.CAT3], "");
                cat4 = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlanAssortment.CAT4], "");
                cat5 = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlanAssortment.CAT5], "");
                cat6 = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlanAssortment.CAT6], "");
                itemId = DBValueToCLRConverter.ToString(dr[TransferColumns.AuditPlanAssortment.ITEMID], "");

                _DAL.InsertAuditPlanAssortments(auditPlanId, auditPlanParentId, division, section, department, article, cat1, cat2, cat3, cat4, cat5, cat6, itemId);
            }

        }

        /// <summary>
        /// Rebuilds block lists per discount. For each Discount row it deletes that discount's
        /// block list, then inserts the DiscountBlockList rows whose DiscountId matches. Block-list
        /// rows for a discount not in the Discount table are never inserted. A listed discount with
        /// no block-list rows ends with an empty list.
        /// </summary>
        private void UpsertDiscountBlockList(DataTable discountBlocklist, DataTable discount)
        {
            foreach (DataRow drDiscount in discount.Rows)
            {
                // The id is read with the same TransferColumns constant UpdateDiscount uses, so
                // both steps work on the same discount ids.
                string sDiscountId = DBValueToCLRConverter.ToString(drDiscount[TransferColumns.Discount.DiscountId], "");
                //delete discount blocklist
                DeleteDiscountBlockList(sDiscountId);

                //get all the rows for the perticular discountId
                foreach (DataRow dr in discountBlocklist.Select(TransferColumns.DiscountBlockList.DiscountId + " = '" + sDiscountId + "'"))
                {
                    string discountBlockListId = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.DiscountBlockListId], "");
                    string division = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Division], "");
                    string section = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Section], "");
                    string department = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Department], "");
                    string article = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Article], "");
                    string cat1 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Cat1], "");
                    string cat2 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Cat2], "");
                    string cat3 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Cat3], "");
                    string cat4 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Cat4], "");
                    string cat5 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Cat5], "");
                    string cat6 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Cat6], "");
                    string desc1 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Desc1], "");
                    string desc2 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Desc2], "");
                    string desc3 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Desc3], "");
                    string desc4 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Desc4], "");
                    string desc5 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Desc5], "");
                    string desc6 = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.Desc6], "");
                    string itemId = DBValueToCLRConverter.ToString(dr[TransferColumns.DiscountBlockList.ItemId], "");

                    // The discount id passed is the outer discount's id, which equals the row's
                    // own DiscountId because of the filter above.
                    _DAL.InsertDiscountBlockList(discountBlockListId, sDiscountId, division, section, department, article, cat1, cat2, cat3, cat4, cat5, cat6, desc1, desc2, desc3, desc4, desc5, desc6, itemId);
                }
            }
        }

        /// <summary>
        /// Forwards the delete for one discount id to the data layer; UpsertDiscountBlockList calls
        /// it before inserting that discount's rows.
        /// </summary>
        private void DeleteDiscountBlockList(string discountId)
        {
            _DAL.DeleteDiscountBlockList(discountId);
        }

        /// <summary>
        /// Marks extinct, with flag 1 and the current app date, each local other-tax whose TaxId is
        /// not in the incoming OtherTax table. Taxes present in the table are left for
        /// UpdateOtherTax.
        /// </summary>
        private void ExtinctOtherTax(DataTable VATEventData)
        {
            DataSet OtherTax = _DAL.GetOtherTax();
            DateTime lasteModifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in OtherTax.Tables[0].Rows)
            {
                string TaxId = DBValueToCLRConverter.ToString(dr["TaxId"], "");
                // Example: local taxes T1 and T2 with only T2 incoming leads to
                // ExtinctOtherTax(T1, 1, date); T2 is then upserted by UpdateOtherTax.
                if (VATEventData.Select("TaxId ='" + TaxId + "'").Length == 0)
                    _DAL.ExtinctOtherTax(TaxId, 1, lasteModifiedOn);
            }
        }

        /// <summary>
        /// Upserts each other-tax row after deleting that tax's ranges, which InsertOtherTaxRange
        /// refills next. lastModifiedOn is read from the system clock per row, and RANGEAPPL and
        /// FORMAPPLICABLE default to 0.
        /// </summary>
        private void UpdateOtherTax(DataTable OtherTax)
        {
            string TAXID = string.Empty;
            string taxcode = string.Empty;
            string taxName = string.Empty;
            string description = string.Empty;
            DateTime effectiveDate;
            decimal rate = 0;
            int isextinct = 0;
            DateTime lastModifiedOn;
            int rangeApplicable;
            string basis = string.Empty;
            int formApplicable;
            string taxGroupId = string.Empty;
            string tradeGroupId = string.Empty;
            foreach (DataRow dr in OtherTax.Rows)
            {
                TAXID = DBValueToCLRConverter.ToString(dr["TAXID"], "");
                taxcode = DBValueToCLRConverter.ToString(dr["TAXCODE"], "");
                taxName = DBValueToCLRConverter.ToString(dr["NAME"], "");
                description = DBValueToCLRConverter.ToString(dr["DESCRIPTION"], "");
                effectiveDate = DBValueToCLRConverter.ToDateTime(dr["EFFECTIVEDATE"], AppContext.CurrentDate);
                rate = DBValueToCLRConverter.ToDecimal(dr["RATE"], 0);
                isextinct = DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);
                lastModifiedOn = DateTime.Now;
                rangeApplicable = DBValueToCLRConverter.ToInt(dr["RANGEAPPL"], 0);
                basis = DBValueToCLRConverter.ToString(dr["BASIS"], "");
                formApplicable = DBValueToCLRConverter.ToInt(dr["FORMAPPLICABLE"], 0);
                taxGroupId = DBValueToCLRConverter.ToString(dr["TAXGROUPID"], "");
                tradeGroupId = DBValueToCLRConverter.ToString(dr["TRADEGROUPID"], "");
                // Ranges are deleted only for tax ids in this table, so ranges of taxes just
                // marked extinct by ExtinctOtherTax stay in place.
                _DAL.DeleteOtherTaxRange(TAXID);
                _DAL.UpsertOtherTax(TAXID, taxcode, taxName, description, effectiveDate, rate, isextinct, lastModifiedOn, rangeApplicable, basis, formApplicable, taxGroupId, tradeGroupId);
            }
        }


        /// <summary>
        /// Inserts each OtherTaxRange row with nullable bounds and rate. It runs after
        /// UpdateOtherTax has cleared the ranges of the incoming tax ids.
        /// </summary>
        private void InsertOtherTaxRange(DataTable OtherTaxRange)
        {
            string TAXID = string.Empty;
            string rangeDesc = string.Empty;
            Nullable<decimal> rangeFrom = null;
            Nullable<decimal> rangeTo = null;
            Nullable<decimal> Rate = null;
            foreach (DataRow dr in OtherTaxRange.Rows)
            {
                TAXID = DBValueToCLRConverter.ToString(dr["TAXID"], "");
                rangeDesc = DBValueToCLRConverter.ToString(dr["RANGEDESC"], "");
                rangeFrom = DBValueToCLRConverter.ToNullableDecimal(dr["RANGEFROM"]);
                rangeTo = DBValueToCLRConverter.ToNullableDecimal(dr["RANGETO"]);
                Rate = DBValueToCLRConverter.ToNullableDecimal(dr["RATE"]);
                _DAL.InsertOtherTaxRange(TAXID, rangeDesc, rangeFrom, rangeTo, Rate);
            }
        }

        /// <summary>
        /// Marks extinct, with flag 1 and the current app date, each local replenishment source
        /// whose id is not in the incoming table. UpdateStoreReplnSource calls it before updating
        /// the incoming rows.
        /// </summary>
        private void ExtinctReplenishmentSource(DataTable storeReplnSource)
        {
            DataSet oDSReplenishmentSource = _DAL.GetReplenishmentSource();
            DateTime lastModifiedOn = AppContext.CurrentDate;

            foreach (DataRow drReplenishmentSource in oDSReplenishmentSource.Tables[0].Rows)
            {
                string sReplenishmentSourceId = DBValueToCLRConverter.ToString(drReplenishmentSource["StoreReplnSourceId"], "");
                // The comparison is on the string id. For example, local S1 and S2 with only S2
                // incoming marks S1 extinct and leaves S2 for the update loop.
                if (storeReplnSource.Select("STOREREPLNSOURCEID='" + sReplenishmentSourceId + "'").Length == 0)
                    _DAL.ExtictReplenishmentSource(sReplenishmentSourceId, 1, lastModifiedOn);
            }
        }

        /// <summary>
        /// Marks extinct every local price list that is not in the incoming table and records its
        /// id in _priceListsToBeAffected, so its assortments are deleted later. An empty incoming
        /// table returns before any extinction, so local price lists then stay as they are.
        /// </summary>
        private void ExtinctPriceLists(DataTable priceLists)
        {
            DataTable oDSPriceLists = _DAL.GetLocallyAvailablePriceLists(null);
            DateTime lastModifiedOn = AppContext.CurrentDate;

            if (priceLists.Rows.Count == 0)
                return;
            foreach (DataRow drPriceList in oDSPriceLists.Rows)
            {
                int iPriceListId = DBValueToCLRConverter.ToInt(drPriceList[TransferColumns.PriceList.PriceListId], 0);
                // Example: local lists 1, 2 and 5 with incoming 2 and 5 means list 1 is marked
                // extinct and added. UpsertPriceLists later adds 2 and 5, so the list ends as [1,
                // 2, 5].
                if (priceLists.Select(TransferColumns.PriceList.PriceListId + " = " + iPriceListId).Length == 0)
                {
                    _priceListsToBeAffected.Add(iPriceListId);
                    _DAL.ExtinctPriceList(iPriceListId, 1, lastModifiedOn);
                }
            }
        }

        /// <summary>
        /// Public entry for the price-list step. It clears the affected-id list, runs extinction,
        /// then upserts each incoming list and records its id. InsertPriceListAssortments depends
        /// on the list this leaves behind.
        /// </summary>
        public void UpsertPriceLists(DataTable priceLists)
        {
            // Clearing first keeps ids from an earlier call on the same instance out of this run's
            // assortment delete.
            _priceListsToBeAffected.Clear();
            ExtinctPriceLists(priceLists);
            foreach (DataRow drPriceList in priceLists.Rows)
            {
                int priceListId = DBValueToCLRConverter.ToInt(drPriceList["PriceListId"], 0);
                string priceListName = DBValueToCLRConverter.ToString(drPriceList["PriceListName"], "");
                string remarks = DBValueToCLRConverter.ToString(drPriceList["Remarks"], "");
                // LastModifiedOn comes from the row and may be null, unlike most routines here,
                // which stamp the current date.
                Nullable<DateTime> lastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(drPriceList["LastModifiedOn"]);
                string priceType = DBValueToCLRConverter.ToString(drPriceList["PriceType"], "");
                string discountMode = DBValueToCLRConverter.ToString(drPriceList["DiscountMode"], "");
                string includeTaxInDiscount = DBValueToCLRConverter.ToString(drPriceList["IncludeTaxInDiscount"], "");
                string discountBasis = DBValueToCLRConverter.ToString(drPriceList["DiscountBasis"], "");
                Nullable<decimal> discountFactor = DBValueToCLRConverter.ToNullableDecimal(drPriceList["DiscountFactor"]);
                Nullable<decimal> multiplesOf = DBValueToCLRConverter.ToDecimal(drPriceList["MultiplesOf"], 0);
                string roundLimit = DBValueToCLRConverter.ToString(drPriceList["RoundLimit"], "");
                string taxRateBasis = DBValueToCLRConverter.ToString(drPriceList["TaxRateBasis"], "");
                int isExtinct = DBValueToCLRConverter.ToInt(drPriceList["IsExtinct"], 0);
                // Each incoming id is recorded, whether or not the list already existed, so its
                // assortments are replaced in the next step.
                _priceListsToBeAffected.Add(priceListId);
                _DAL.UpsertPriceLists(priceListId, priceListName, remarks, lastModifiedOn, priceType, discountMode, includeTaxInDiscount, discountBasis, discountFactor, multiplesOf, roundLimit, taxRateBasis, isExtinct);
            }
        }

        /// <summary>
        /// Deletes the assortments of every price list recorded in _priceListsToBeAffected, then
        /// inserts all incoming assortment rows. If the list is empty, nothing is deleted and the
        /// rows are inserted alongside what already exists.
        /// </summary>
        public void InsertPriceListAssortments(DataTable priceListAssortments)
        {
            // Template for the filter handed to the data layer; {0} is replaced by the
            // comma-separated ids.
            string strFilterExpression = "PriceListId in ({0})";
            string strPriceListIds = string.Empty;

            if (_priceListsToBeAffected.Count > 0)
            {
                foreach (int pl in _priceListsToBeAffected)
                {
                    // Each id is followed by a comma, so ids 3, 7 and 12 build the text 3,7,12,
                    // with a trailing comma.
                    strPriceListIds += pl + ",";
                }
                // Remove from the last comma's index cuts the trailing comma, leaving 3,7,12, and
                // the filter becomes PriceListId in (3,7,12). The Count check above makes sure at
                // least one comma exists, so LastIndexOf finds one.
                strPriceListIds = strPriceListIds.Remove(strPriceListIds.LastIndexOf(","));
                strFilterExpression = String.Format(strFilterExpression, strPriceListIds);
                _DAL.DeletePriceListAssortments(strFilterExpression);
            }

            // Rows are inserted for every PriceListId in the table, including ids that were not in
            // the affected list.
            foreach (DataRow drPriceListAssortments in priceListAssortments.Rows)
            {
                int priceListAssortmentId = DBValueToCLRConverter.ToInt(drPriceListAssortments["PriceListAssortmentId"], 0);
                int priceListId = DBValueToCLRConverter.ToInt(drPriceListAssortments["PriceListId"], 0);
                string div = DBValueToCLRConverter.ToString(drPriceListAssortments["Division"], "");
                string Sec = DBValueToCLRConverter.ToString(drPriceListAssortments["Section"], "");
                string dept = DBValueToCLRConverter.ToString(drPriceListAssortments["Department"], "");
                string article = DBValueToCLRConverter.ToString(drPriceListAssortments["Article"], "");
                string cat1 = DBValueToCLRConverter.ToString(drPriceListAssortments["Cat1"], "");
                string cat2 = DBValueToCLRConverter.ToString(drPriceListAssortments["Cat2"], "");
                string cat3 = DBValueToCLRConverter.ToString(drPriceListAssortments["Cat3"], "");
                string cat4 = DBValueToCLRConverter.ToString(drPriceListAssortments["Cat4"], "");
                string cat5 = DBValueToCLRConverter.ToString(drPriceListAssortments["Cat5"], "");
                string cat6 = DBValueToCLRConverter.ToString(drPriceListAssortments["Cat6"], "");
                Nullable<DateTime> dateFrom = DBValueToCLRConverter.ToNullableDateTime(drPriceListAssortments["DateFrom"]);
                Nullable<DateTime> dateTo = DBValueToCLRConverter.ToNullableDateTime(drPriceListAssortments["DateTo"]);
                // DiscountFactor is a plain decimal that defaults to 0, while the price bounds and
                // priority stay nullable and are passed as null when absent.
                decimal discountFactor = DBValueToCLRConverter.ToDecimal(drPriceListAssortments["DiscountFactor"], 0);
                string itemId = DBValueToCLRConverter.ToString(drPriceListAssortments["ItemId"], "");
                string exceptionBasis = DBValueToCLRConverter.ToString(drPriceListAssortments["ExceptionBasis"], "");
                Nullable<decimal> priceFrom = DBValueToCLRConverter.ToNullableDecimal(drPriceListAssortments["PriceFrom"]);
                Nullable<decimal> priceTo = DBValueToCLRConverter.ToNullableDecimal(drPriceListAssortments["PriceTo"]);
                Nullable<decimal> priority = DBValueToCLRConverter.ToNullableDecimal(drPriceListAssortments["Priority"]);

                _DAL.InsertPriceListAssortment(priceListAssortmentId, priceListId, div, Sec, dept, article, cat1, cat2, cat3, cat4, cat5, cat6, dateFrom, dateTo, discountFactor, itemId, exceptionBasis, priceFrom, priceTo, priority);
            }
        }

        /// <summary>
        /// Upserts salespersons, then marks extinct every local salesperson missing from the
        /// incoming table, unless the early return below applies.
        /// </summary>
        private void UpsertSalesperson(DataTable salesperson, DataTable store)
        {
            DateTime lastModifiedOn = AppContext.CurrentDate;
            string spno = string.Empty;
            string fName = string.Empty;
            string mName = string.Empty;
            string lName = string.Empty;
            string address1 = string.Empty;
            string address2 = string.Empty;
            string address3 = string.Empty;
            string country = string.Empty;
            int isExtinct = 0;
            string city = string.Empty;
            string district = string.Empty;
            string state = string.Empty;
            string pin = string.Empty;
            string phone1 = string.Empty;
            string phone2 = string.Empty;
            string mobile = string.Empty;
            string email = string.Empty;
            string std = string.Empty;
            int ispayrollmanaged = 0;
            DateTime DOB = AppContext.CurrentDate;
            string gender = string.Empty;

            // Only the first Store row is consulted. With no store rows the flag stays 0.
            if (store.Rows.Count > 0)
                ispayrollmanaged = DBValueToCLRConverter.ToInt(store.Rows[0]["ISSALESPERSONMANAGED"], 0);

            // Worked cases: flag 0 with no salesperson rows returns and changes nothing. Flag 1
            // with no rows skips the upsert loop, and the pass below then marks every local
            // salesperson extinct.
            if (ispayrollmanaged == 0 && salesperson.Rows.Count == 0)//PayRoll Managed in Store Master = 1, The "Salesperson_Refresh_All" event will carry salesperson records
                return;

            // Each incoming row is upserted by SPNO. Its ISEXTINCT value is passed through, so a
            // row can itself mark a salesperson extinct.
            foreach (DataRow dr in salesperson.Rows)
            {
                spno = DBValueToCLRConverter.ToString(dr["SPNO"], "");
                fName = DBValueToCLRConverter.ToString(dr["FNAME"], "");
                mName = DBValueToCLRConverter.ToString(dr["MNAME"], "");
                lName = DBValueToCLRConverter.ToString(dr["LNAME"], "");
                address1 = DBValueToCLRConverter.ToString(dr["ADDRESS1"], "");
                address2 = DBValueToCLRConverter.ToString(dr["ADDRESS2"], "");
                address3 = DBValueToCLRConverter.ToString(dr["ADDRESS3"], "");
                city = DBValueToCLRConverter.ToString(dr["CITY"], "");
                country = DBValueToCLRConverter.ToString(dr["Country"], "");
                state = DBValueToCLRConverter.ToString(dr["State"], "");
                district = DBValueToCLRConverter.ToString(dr["District"], "");
                std = DBValueToCLRConverter.ToString(dr["STD"], "");
                pin = DBValueToCLRConverter.ToString(dr["PIN"], "");
                phone1 = DBValueToCLRConverter.ToString(dr["PHONE1"], "");
                phone2 = DBValueToCLRConverter.ToString(dr["PHONE2"], "");
                mobile = DBValueToCLRConverter.ToString(dr["MOBILE"], "");
                // A null DOB falls back to the current app date.
                DOB = DBValueToCLRConverter.ToDateTime(dr["DOB"], AppContext.CurrentDate);
                gender = DBValueToCLRConverter.ToString(dr["GENDER"], "");
                email = DBValueToCLRConverter.ToString(dr["EMAIL"], "");
                isExtinct = DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);
                _DAL.UpsertSalesperson(spno, fName, mName, lName, address1, address2, address3, city, pin, phone1, phone2, district,
                                        state, country, std, mobile, email, DOB, gender, isExtinct);
            }

            DataSet AllSalesPersons;
            // The full local list is read after the upserts, so it includes the rows just written.
            AllSalesPersons = _DAL.GetSalespersons();


            foreach (DataRow drSalesperson in AllSalesPersons.Tables[0].Rows)
            {
                string sSpNo = DBValueToCLRConverter.ToString(drSalesperson["SPNo"], "");
                // Example: local S1, S2 and S3 with only S2 incoming marks S1 and S3 extinct,
                // stamped with the system clock time.
                DataRow[] dr = salesperson.Select("SpNo = '" + sSpNo + "'");
                if (dr.Length == 0) _DAL.ExtinctSalesperson(sSpNo, 1, DateTime.Now);
            }
        }

        /// <summary>
        /// Inserts or updates each report layout by LayoutId, depending on whether GetReportLayout
        /// returns rows. Layouts flagged extinct are also removed from terminals after they are
        /// written. A null table returns before any call.
        /// </summary>
        private void UpsertReportLayout(DataTable POSInvoiceLayouts)
        {
            if (POSInvoiceLayouts == null) return;
            int LayoutId = 0;
            int cnt = 0;
            string LayoutName = string.Empty;
            string ReportType = string.Empty;
            byte[] LayoutData = null;
            string PrintingMode = string.Empty;
            string LayoutOwner = string.Empty;
            string Category = string.Empty;
            string TextReportDLLName = string.Empty;
            string TextReportClassName = string.Empty;
            string PrintingVersion = string.Empty;
            Nullable<int> TextReportPageBreakAt = null;
            int Extinct = 0;
            foreach (DataRow dr in POSInvoiceLayouts.Rows)
            {
                LayoutId = DBValueToCLRConverter.ToInt(dr["LayoutId"], 0);
                LayoutName = DBValueToCLRConverter.ToString(dr["LayoutName"], "");
                ReportType = DBValueToCLRConverter.ToString(dr["ReportType"], "");
                // When the column is null, no layout data is passed for this row.
                if (dr["LayoutData"] != DBNull.Value)
                    LayoutData = (byte[])dr["LayoutData"];
                else
                    LayoutData = null;
                PrintingMode = DBValueToCLRConverter.ToString(dr["PrintingMode"], "");
                LayoutOwner = DBValueToCLRConverter.ToString(dr["LayoutOwner"], "");
                Category = DBValueToCLRConverter.ToString(dr["Category"], "");
                Extinct = DBValueToCLRConverter.ToInt(dr["Extinct"], 0);
                TextReportDLLName = DBValueToCLRConverter.ToString(dr["TextReportDLLName"], "");
                TextReportClassName = DBValueToCLRConverter.ToString(dr["TextReportClassName"], "");
                PrintingVersion = DBValueToCLRConverter.ToString(dr["PrintingVersion"], "");
                TextReportPageBreakAt = DBValueToCLRConverter.ToNullableInt(dr["TEXTREPORTPAGEBREAKAT"]);

                // Existence is checked per row against the database, so a LayoutId repeated in the
                // table is inserted once and then updated.
                cnt = _DAL.GetReportLayout(LayoutId).Tables[0].Rows.Count;
                if (cnt > 0)
                    _DAL.UpdateReportLayouts(LayoutId, LayoutName, ReportType, LayoutData, PrintingMode,
                                                LayoutOwner, TextReportDLLName, TextReportClassName, Category, PrintingVersion, Extinct, TextReportPageBreakAt);
                else
                    _DAL.InsertReportLayouts(LayoutId, LayoutName, ReportType, LayoutData, PrintingMode,
                                                LayoutOwner, TextReportDLLName, TextReportClassName, Category, PrintingVersion, Extinct, TextReportPageBreakAt);

                // Extinct equal to 1 still writes the layout first and then calls
                // RemoveReportLayoutFromTerminal. Any other value leaves terminal assignments
                // alone.
                if (Extinct == 1)
                    _DAL.RemoveReportLayoutFromTerminal(LayoutId);
            }
        }

        /// <summary>
        /// Replaces all report headers and footers. A null table returns before the delete and
        /// keeps the existing ones; an empty table deletes them all and inserts nothing.
        /// </summary>
        private void UpsertReportHeaderFooter(DataTable ReportHeaderFooter)
        {
            if (ReportHeaderFooter == null) return;
            string LayoutCategory = "";
            string Header1 = null;
            string Header2 = null;
            string Footer1 = null;
            string Footer2 = null;

            // The delete has no key, so it clears every category; each incoming row then inserts
            // one category's two headers and two footers.
            _DAL.DeleteReportHeaderFooter();
            foreach (DataRow dr in ReportHeaderFooter.Rows)
            {
                LayoutCategory = DBValueToCLRConverter.ToString(dr["LayoutCategory"], "");
                Header1 = DBValueToCLRConverter.ToString(dr["Header1"], "");
                Header2 = DBValueToCLRConverter.ToString(dr["Header2"], "");
                Footer1 = DBValueToCLRConverter.ToString(dr["Footer1"], "");
                Footer2 = DBValueToCLRConverter.ToString(dr["Footer2"], "");
                _DAL.InsertCustomReportHeaderFooter(LayoutCategory, Header1, Header2, Footer1, Footer2);
            }
        }

        /// <summary>
        /// Upserts each coupon offer. MINIMUMREDVALUE defaults to 0, and the ALLOWREDONPROMOITEM
        /// flag is read through a TransferColumns constant. A null table returns before any call.
        /// </summary>
        private void UpsertCouponOffer(DataTable couponOffer)
        {
            if (couponOffer == null) return;
            string couponOfferId = string.Empty;
            string name = string.Empty;
            string shortCode = string.Empty;
            string descriptin = string.Empty;
            string issueType = string.Empty;
            int isExtinct = 0;
            int allowRedOnPromo = 0;
            decimal minimumRedVal = 0;
            foreach (DataRow dr in couponOffer.Rows)
            {
                couponOfferId = DBValueToCLRConverter.ToString(dr["COUPONOFFERID"], "");
                name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                shortCode = DBValueToCLRConverter.ToString(dr["SHORTCODE"], "");
                descriptin = DBValueToCLRConverter.ToString(dr["DESCRIPTION"], "");
                issueType = DBValueToCLRConverter.ToString(dr["ISSUETYPE"], "");
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                allowRedOnPromo = DBValueToCLRConverter.ToInt(dr[TransferColumns.CouponOffer.ALLOWREDONPROMOITEM], 0);
                minimumRedVal = DBValueToCLRConverter.ToDecimal(dr["MINIMUMREDVALUE"], 0);
                _DAL.UpsertCouponOffer(couponOfferId, name, shortCode, descriptin, issueType, isExtinct, allowRedOnPromo, minimumRedVal);
            }

        }

        /// <summary>
        /// Deletes the assortment links of every incoming coupon offer, then inserts all
        /// CouponAssrt rows. Offers in the table with no assortment rows end with none. Links of
        /// offers not in the table are not deleted.
        /// </summary>
        private void DeleteInsertCouponOfferAssortment(DataTable couponOffer, DataTable couponAssort)
        {

            string couponOfferAssortId = string.Empty;
            string couponOfferId = string.Empty;
            string assortmentId = string.Empty;

            foreach (DataRow dr in couponOffer.Rows)
            {
                couponOfferId = DBValueToCLRConverter.ToString(dr["COUPONOFFERID"], "");
                _DAL.DeleteCouponOfferAssort(couponOfferId);
            }

            // The deletes above have already run by this point, so an empty assortment table still
            // clears the listed offers' links.
            if (couponAssort.Rows.Count == 0)
                return;
            foreach (DataRow dr in couponAssort.Rows)
            {
                couponOfferAssortId = DBValueToCLRConverter.ToString(dr["COUPONASSRTID"], "");
                couponOfferId = DBValueToCLRConverter.ToString(dr["COUPONOFFERID"], "");
                assortmentId = DBValueToCLRConverter.ToString(dr["ASSRTID"], "");
                // Each link is inserted with its own id, offer id and assortment id, even if that
                // offer was not in the CouponOffer table.
                _DAL.InsertCouponOfferAssort(couponOfferAssortId, couponOfferId, assortmentId);
            }

        }

        /// <summary>
        /// Deletes the include rows of every ASSRTID in the coupon assortment table, then
        /// bulk-inserts the whole PromoAssmtInclude table. An empty coupon assortment table returns
        /// before both steps, so includes are neither deleted nor inserted.
        /// </summary>
        private void DeleteInsertPromoAssmtIncludeInBulk(DataTable couponAssort, DataTable promoAssmtInclude)
        {
            string assortmentId = string.Empty;
            if (couponAssort.Rows.Count == 0) return;
            foreach (DataRow dr in couponAssort.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(dr["ASSRTID"], "");
                _DAL.DeletePromoAssmtInclude(assortmentId);
            }
            // The bulk insert receives the entire table, including rows whose assortment id was
            // not among those deleted above.
            if (promoAssmtInclude.Rows.Count > 0)
                _DAL.InsertPromoAssmtIncludeInBulk(promoAssmtInclude);
        }


        /// <summary>
        /// Follows the include step's pattern of deleting by ASSRTID and then inserting, but
        /// inserts row by row with eight category columns, six descriptions, a price range and a
        /// creation date range. HandleEvent calls it only when the exclude-coupon table exists.
        /// </summary>
        private void DeleteInsertPromoAssmtExclude(DataTable couponAssort, DataTable promoAssmtExclude)
        {
            string assortmentId = string.Empty;
            string division = string.Empty;
            string section = string.Empty;
            string department = string.Empty;
            string article = string.Empty;
            string cat1 = string.Empty;
            string cat2 = string.Empty;
            string cat3 = string.Empty;
            string cat4 = string.Empty;
            string cat5 = string.Empty;
            string cat6 = string.Empty;
            string cat7 = string.Empty;
            string cat8 = string.Empty;
            string displayDesc = string.Empty;
            string displayDesc2 = string.Empty;
            string displayDesc3 = string.Empty;
            string displayDesc4 = string.Empty;
            string displayDesc5 = string.Empty;
            string displayDesc6 = string.Empty;
            string itemId = string.Empty;
            string priceBasis = string.Empty;
            Nullable<decimal> priceFrom = null;
            Nullable<decimal> priceTo = null;
            Nullable<DateTime> creationDateFrom = null;
            Nullable<DateTime> creationDateTo = null;
            // An empty coupon assortment table returns before any delete or insert, leaving
            // existing exclusions untouched.
            if (couponAssort.Rows.Count == 0)
                return;
            foreach (DataRow dr in couponAssort.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(dr["ASSRTID"], "");
                _DAL.DeletePromoAssmtExclude(assortmentId);
            }
            // Every exclude row is inserted, keyed by its own assortmentId column rather than by
            // the ASSRTID values used for the delete.
            foreach (DataRow dr in promoAssmtExclude.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(dr["assortmentId"], "");
                division = DBValueToCLRConverter.ToString(dr["division"], "");
                section = DBValueToCLRConverter.ToString(dr["section"], "");
                department = DBValueToCLRConverter.ToString(dr["department"], "");
                article = DBValueToCLRConverter.ToString(dr["article"], "");
                cat1 = DBValueToCLRConverter.ToString(dr["cat1"], "");
                cat2 = DBValueToCLRConverter.ToString(dr["cat2"], "");
                cat3 = DBValueToCLRConverter.ToString(dr["cat3"], "");
                cat4 = DBValueToCLRConverter.ToString(dr["cat4"], "");
                cat5 = DBValueToCLRConverter.ToString(dr["cat5"], "");
                cat6 = DBValueToCLRConverter.ToString(dr["cat6"], "");
                cat7 = DBValueToCLRConverter.ToString(dr["cat7"], "");
                cat8 = DBValueToCLRConverter.ToString(dr["cat8"], "");
                displayDesc = DBValueToCLRConverter.ToString(dr["Desc1"], "");
                displayDesc2 = DBValueToCLRConverter.ToString(dr["Desc2"], "");
                displayDesc3 = DBValueToCLRConverter.ToString(dr["Desc3"], "");
                displayDesc4 = DBValueToCLRConverter.ToString(dr["Desc4"], "");
                displayDesc5 = DBValueToCLRConverter.ToString(dr["Desc5"], "");
                displayDesc6 = DBValueToCLRConverter.ToString(dr["Desc6"], "");
                itemId = DBValueToCLRConverter.ToString(dr["itemId"], "");
                priceBasis = DBValueToCLRConverter.ToString(dr["priceRangeBasis"], "");
                priceFrom = DBValueToCLRConverter.ToNullableDecimal(dr["priceRangeFrom"]);
                priceTo = DBValueToCLRConverter.ToNullableDecimal(dr["priceRangeTo"]);
                creationDateFrom = DBValueToCLRConverter.ToNullableDateTime(dr["CreationDateFrom"]);
                creationDateTo = DBValueToCLRConverter.ToNullableDateTime(dr["CreationDateTo"]);
                _DAL.InsertPromoAssmtExclude(assortmentId, division, section, department, article, cat1, cat2, cat3, cat4, cat5, cat6, cat7, cat8, itemId, displayDesc, displayDesc2, displayDesc3, displayDesc4, displayDesc5, displayDesc6, priceBasis, priceFrom, priceTo, creationDateFrom, creationDateTo);
            }
        }

        /// <summary>
        /// Upserts each UDF configuration row keyed by UDFId. IsUnique, IsMandatory and IsEnabled
        /// default to 0, and the string fields to empty. A null table returns before any call.
        /// </summary>
        private void UpdateUDFAssignChange(DataTable UDFConfigDetail)
        {
            if (UDFConfigDetail == null) return;
            string UDFId = null;
            string TableName = null;
            string ColumnName = null;
            string Prompt = null;
            int IsUnique = 0;
            int IsEnabled = 0;
            string DefaultValue = null;
            int IsMandatory = 0;
            string ListValue = null;
            string DataType = null;
            string Description = null;
            string InputMask = null;
            string LookUpQuery = null;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in UDFConfigDetail.Rows)
            {
                UDFId = DBValueToCLRConverter.ToString(dr["UDFId"], "");
                TableName = DBValueToCLRConverter.ToString(dr["TableName"], "");
                ColumnName = DBValueToCLRConverter.ToString(dr["ColumnName"], "");
                Prompt = DBValueToCLRConverter.ToString(dr["Prompt"], "");
                IsUnique = DBValueToCLRConverter.ToInt(dr["IsUnique"], 0);
                IsMandatory = DBValueToCLRConverter.ToInt(dr["IsMandatory"], 0);
                ListValue = DBValueToCLRConverter.ToString(dr["ListValue"], "");
                IsEnabled = DBValueToCLRConverter.ToInt(dr["IsEnabled"], 0);
                DefaultValue = DBValueToCLRConverter.ToString(dr["DefaultValue"], "");
                DataType = DBValueToCLRConverter.ToString(dr["DataType"], "");
                Description = DBValueToCLRConverter.ToString(dr["Description"], "");
                InputMask = DBValueToCLRConverter.ToString(dr["InputMask"], "");
                LookUpQuery = DBValueToCLRConverter.ToString(dr["LookUpQuery"], "");
                _DAL.UpsertUDFConfigDetail(UDFId, TableName, ColumnName, Prompt, IsUnique, IsMandatory, ListValue, IsEnabled, DefaultValue, DataType, Description, InputMask, LookUpQuery);
            }
        }

        /// <summary>
        /// Upserts each mail server keyed by MailServerId. A null CreatedOn becomes the system
        /// clock time, while ModifiedOn, SendTimeOut, RetryCount and Usessl stay null when absent.
        /// </summary>
        private void UpsertMailServer(DataTable Mailserver)
        {
            if (Mailserver == null) return;
            int MailServerId = 0;
            string name = String.Empty;
            string smtpHost = string.Empty;
            string userId = String.Empty;
            string pwd = String.Empty;
            string port = String.Empty;
            string footer = String.Empty;
            DateTime createdOn = AppContext.CurrentDate;
            Nullable<DateTime> modifiedOn = AppContext.CurrentDate;
            string mailFrom = String.Empty;
            Nullable<int> sendTimeOut = null;
            Nullable<int> retryCount = null;
            Nullable<int> useSSL = null;
            foreach (DataRow dr in Mailserver.Rows)
            {
                MailServerId = DBValueToCLRConverter.ToInt(dr["MailServerId"], 0);
                name = DBValueToCLRConverter.ToString(dr["Name"], "");
                smtpHost = DBValueToCLRConverter.ToString(dr["SmtpHost"], "");
                userId = DBValueToCLRConverter.ToString(dr["UserId"], "");
                pwd = DBValueToCLRConverter.ToString(dr["Pwd"], "");
                port = DBValueToCLRConverter.ToString(dr["Port"], "");
                footer = DBValueToCLRConverter.ToString(dr["Footer"], "");
                createdOn = DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], DateTime.Now);
                modifiedOn = DBValueToCLRConverter.ToNullableDateTime(dr["ModifiedOn"]);
                mailFrom = DBValueToCLRConverter.ToString(dr["MailFrom"], "");
                sendTimeOut = DBValueToCLRConverter.ToNullableInt(dr["SendTimeOut"]);
                retryCount = DBValueToCLRConverter.ToNullableInt(dr["RetryCount"]);
                useSSL = DBValueToCLRConverter.ToNullableInt(dr["Usessl"]);
                _DAL.UpsertMailserver(MailServerId, name, smtpHost, userId, pwd, port, footer, createdOn, modifiedOn, mailFrom, sendTimeOut, retryCount, useSSL);
            }
        }

        /// <summary>
        /// Deletes the mail event configuration for each event name in the incoming table. Names
        /// not in the table keep their configuration.
        /// </summary>
        private void DeleteMailEventConfig(DataTable MailEventConfig)
        {
            string EventName = "";
            foreach (DataRow drMailEventconfig in MailEventConfig.Rows)
            {
                EventName = DBValueToCLRConverter.ToString(drMailEventconfig["EventName"], "");
                _DAL.DeleteMailEventConfig(EventName);
            }
        }
        /// <summary>
        /// Inserts each incoming mail event configuration; HandleEvent runs DeleteMailEventConfig
        /// on the same table first. A null table returns before any call.
        /// </summary>
        private void InsertMailEventConfig(DataTable MailEventConfig)
        {
            if (MailEventConfig == null) return;
            string EventName = "";
            string MailSubject = null;
            string MailBody = null;
            string CC = null;
            string BCC = null;
            string ReplyTo = null;
            foreach (DataRow dr in MailEventConfig.Rows)
            {
                EventName = DBValueToCLRConverter.ToString(dr["EventName"], "");
                MailSubject = DBValueToCLRConverter.ToString(dr["MailSubject"], "");
                MailBody = DBValueToCLRConverter.ToString(dr["MailBody"], "");
                CC = DBValueToCLRConverter.ToString(dr["CC"], "");
                BCC = DBValueToCLRConverter.ToString(dr["BCC"], "");
                ReplyTo = DBValueToCLRConverter.ToString(dr["ReplyTo"], "");
                _DAL.InsertMailEventConfig(EventName, MailSubject, MailBody, CC, BCC, ReplyTo);
            }
        }

        /// <summary>
        /// Upserts each GST rate with its IGST, CGST, SGST and cess rates, each defaulting to 0.
        /// CreatedOn falls back to the system clock, and LastModifiedOn stays nullable. A null
        /// table returns before any call.
        /// </summary>
        private void UpdateGSTRate(DataTable GSTRate)
        {
            string sGSTRateId = string.Empty;
            string sTaxname = string.Empty;
            string sRemarks = string.Empty;
            decimal dIGSTRate = 0;
            decimal dCGSTRate = 0;
            decimal dSGSTRate = 0;
            decimal dCessRate = 0;
            int IsExtinct = 0;
            DateTime createdOn = DateTime.Now;
            Nullable<DateTime> lastModifiedOn = null;

            if (GSTRate == null) return;
            foreach (DataRow drGSTRate in GSTRate.Rows)
            {
                sGSTRateId = DBValueToCLRConverter.ToString(drGSTRate[TransferColumns.GSTRate.GSTRateId], "");
                sTaxname = DBValueToCLRConverter.ToString(drGSTRate[TransferColumns.GSTRate.TaxName], "");
                sRemarks = DBValueToCLRConverter.ToString(drGSTRate[TransferColumns.GSTRate.Remarks], "");
                dIGSTRate = DBValueToCLRConverter.ToDecimal(drGSTRate[TransferColumns.GSTRate.IGSTRate], 0);
                dCGSTRate = DBValueToCLRConverter.ToDecimal(drGSTRate[TransferColumns.GSTRate.CGSTRate], 0);
                dSGSTRate = DBValueToCLRConverter.ToDecimal(drGSTRate[TransferColumns.GSTRate.SGSTRate], 0);
                dCessRate = DBValueToCLRConverter.ToDecimal(drGSTRate[TransferColumns.GSTRate.CessRate], 0);
                IsExtinct = DBValueToCLRConverter.ToInt(drGSTRate[TransferColumns.GSTRate.IsExtinct], 0);
                createdOn = DBValueToCLRConverter.ToDateTime(drGSTRate[TransferColumns.GSTRate.CreatedOn], DateTime.Now);
                lastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(drGSTRate[TransferColumns.GSTRate.LastModifiedOn]);

                _DAL.UpsertGSTRate(sGSTRateId, sTaxname, sRemarks, dIGSTRate, dCGSTRate, dSGSTRate, dCessRate, IsExtinct, createdOn, lastModifiedOn);

            }
        }
        /// <summary>
        /// Upserts each HSNSAC master row by id, handling CreatedOn and LastModifiedOn the same way
        /// as the GST rates.
        /// </summary>
        private void UpdateHSNSACMaster(DataTable HSNSACMaster)
        {
            string sHSNSACMasterId = string.Empty;
            string sHSNSACCode = string.Empty;
            string sDescription = string.Empty;
            int IsExtinct = 0;
            DateTime createdOn = DateTime.Now;
            Nullable<DateTime> lastModifiedOn = null;

            if (HSNSACMaster == null) return;
            foreach (DataRow drHSNSACMaster in HSNSACMaster.Rows)
            {
                sHSNSACMasterId = DBValueToCLRConverter.ToString(drHSNSACMaster[TransferColumns.HSNSACMaster.HSNSACMasterId], "");
                sHSNSACCode = DBValueToCLRConverter.ToString(drHSNSACMaster[TransferColumns.HSNSACMaster.HSNSACCode], "");
                sDescription = DBValueToCLRConverter.ToString(drHSNSACMaster[TransferColumns.HSNSACMaster.Description], "");
                IsExtinct = DBValueToCLRConverter.ToInt(drHSNSACMaster[TransferColumns.HSNSACMaster.IsExtinct], 0);
                createdOn = DBValueToCLRConverter.ToDateTime(drHSNSACMaster[TransferColumns.HSNSACMaster.CreatedOn], DateTime.Now);
                lastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(drHSNSACMaster[TransferColumns.HSNSACMaster.LastModifiedOn]);

                _DAL.UpsertHSNSACMaster(sHSNSACMasterId, sHSNSACCode, sDescription, IsExtinct, createdOn, lastModifiedOn);

            }
        }

        /// <summary>
        /// Upserts each HSNSAC detail, linking it to a master id and a GST rate id, along with
        /// SlabAppl and SlabBasis.
        /// </summary>
        private void UpdateHSNSACDetail(DataTable HSNSACDetail)
        {
            string sHSNSACDetailId = string.Empty;
            string sHSNSACMasterId = string.Empty;
            DateTime dEffectiveDate = AppContext.CurrentDate;
            string sGSTRateId = string.Empty;
            string sRemarks = string.Empty;
            int SlabAppl = 0;
            string SlabBasis = string.Empty;

            if (HSNSACDetail == null) return;
            foreach (DataRow drHSNSACDetail in HSNSACDetail.Rows)
            {
                sHSNSACDetailId = DBValueToCLRConverter.ToString(drHSNSACDetail[TransferColumns.HSNSACDetail.HSNSACDetailId], "");
                sHSNSACMasterId = DBValueToCLRConverter.ToString(drHSNSACDetail[TransferColumns.HSNSACDetail.HSNSACMasterId], "");
                // A null EffectiveDate falls back to the current app date, read again for each
                // row.
                dEffectiveDate = DBValueToCLRConverter.ToDateTime(drHSNSACDetail[TransferColumns.HSNSACDetail.EffectiveDate], AppContext.CurrentDate);
                sGSTRateId = DBValueToCLRConverter.ToString(drHSNSACDetail[TransferColumns.HSNSACDetail.GSTRateId], "");
                sRemarks = DBValueToCLRConverter.ToString(drHSNSACDetail[TransferColumns.HSNSACDetail.Remarks], "");
                SlabAppl = DBValueToCLRConverter.ToInt(drHSNSACDetail[TransferColumns.HSNSACDetail.SlabAppl], 0);
                SlabBasis = DBValueToCLRConverter.ToString(drHSNSACDetail[TransferColumns.HSNSACDetail.SlabBasis], "");

                _DAL.UpsertHSNSACDetail(sHSNSACDetailId, sHSNSACMasterId, dEffectiveDate, sGSTRateId, sRemarks, SlabAppl, SlabBasis);

            }
        }

        /// <summary>
        /// Replaces slabs per master. It deletes all slabs of each distinct HSNSACMasterId in the
        /// table, then inserts every slab row.
        /// </summary>
        private void DeleteInsertHSNSACSlab(DataTable HSNSACSlab)
        {
            string sHSNSACSlabId = string.Empty;
            string sHSNSACDetailId = string.Empty;
            string sHSNSACMasterId = string.Empty;
            decimal dAmountFrom = 0.00M;
            string sGSTRateId = string.Empty;
            string sRemarks = string.Empty;

            if (HSNSACSlab == null) return;

            // ToTable with true returns distinct master ids. For rows with masters A, A and B it
            // gives A and B, so each master's slabs are deleted once rather than once per row.
            DataTable MasterIds = HSNSACSlab.DefaultView.ToTable(true, new string[] { TransferColumns.HSNSACSlab.HSNSACMasterId });

            foreach (DataRow dr in MasterIds.Rows)
            {
                sHSNSACMasterId = DBValueToCLRConverter.ToString(dr[TransferColumns.HSNSACSlab.HSNSACMasterId], "");
                _DAL.DeleteHSNSACSlab(sHSNSACMasterId);
            }

            // All deletes finish before any insert. Deleting per row inside this loop would remove
            // slabs just inserted for the same master.
            foreach (DataRow drHSNSACSlab in HSNSACSlab.Rows)
            {
                sHSNSACSlabId = DBValueToCLRConverter.ToString(drHSNSACSlab[TransferColumns.HSNSACSlab.HSNSACSlabId], "");
                sHSNSACDetailId = DBValueToCLRConverter.ToString(drHSNSACSlab[TransferColumns.HSNSACSlab.HSNSACDetailId], "");
                sHSNSACMasterId = DBValueToCLRConverter.ToString(drHSNSACSlab[TransferColumns.HSNSACSlab.HSNSACMasterId], "");
                dAmountFrom = DBValueToCLRConverter.ToDecimal(drHSNSACSlab[TransferColumns.HSNSACSlab.AmountFrom], 0.00M);
                sGSTRateId = DBValueToCLRConverter.ToString(drHSNSACSlab[TransferColumns.HSNSACSlab.GSTRateId], "");
                sRemarks = DBValueToCLRConverter.ToString(drHSNSACSlab[TransferColumns.HSNSACSlab.Remarks], "");


                _DAL.InsertHSNSACSlab(sHSNSACSlabId, sHSNSACDetailId, sHSNSACMasterId, dAmountFrom, sGSTRateId, sRemarks);

            }
        }

        /// <summary>
        /// Upserts each additional cess rate keyed by its id, with its state code and GST rate id.
        /// A null rate becomes 0. A null table returns before any call.
        /// </summary>
        private void UpdateGSTAddlCessRate(DataTable additionalCessRates)
        {
            if (additionalCessRates == null) return;
            string sGSTAddCessRateID;
            DateTime EffectiveDate;
            string sGSTStateCode, sGSTRateID;
            decimal decAddCessRate;
            foreach (DataRow dr in additionalCessRates.Rows)
            {
                sGSTAddCessRateID = DBValueToCLRConverter.ToString(dr[TransferColumns.GSTAddlCessRate.GSTAddCessRateID], "");
                // A null EffectiveDate falls back to the system clock rather than the
                // application's current date used by the HSNSAC detail step.
                EffectiveDate = DBValueToCLRConverter.ToDateTime(dr[TransferColumns.GSTAddlCessRate.EffectiveDate], DateTime.Now);
                sGSTStateCode = DBValueToCLRConverter.ToString(dr[TransferColumns.GSTAddlCessRate.GSTStateCode], "");
                sGSTRateID = DBValueToCLRConverter.ToString(dr[TransferColumns.GSTAddlCessRate.GSTRateID], "");
                decAddCessRate = DBValueToCLRConverter.ToDecimal(dr[TransferColumns.GSTAddlCessRate.AddCessRate], 0);

                _DAL.UpsertGSTAddlCessRate(sGSTAddCessRateID, EffectiveDate, sGSTStateCode, sGSTRateID, decAddCessRate);
            }
        }
        #endregion
    }
}
