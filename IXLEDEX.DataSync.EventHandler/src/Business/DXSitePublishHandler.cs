/*
 * Applies a site-publish data-exchange event to the local store database. HandleEvent walks a
 * fixed sequence of named DataTables in the event's DataSet and hands each one to a private
 * routine. Each routine reads its rows through DBValueToCLRConverter, which puts defaults in place
 * of database nulls, and writes them through the data-access object resolved from the Unity
 * container. The routines follow four patterns: per-row upsert, bulk upsert when a table has rows,
 * delete-then-insert for child rows, and extinct passes that mark local rows missing from the
 * incoming table as extinct. Call order matters in places: price lists record affected ids in
 * _priceListsToBeAffected before their assortments are rebuilt, VAT and other-tax upserts delete
 * ranges before the range tables are inserted, and opening stock is posted only after the store
 * row has been refreshed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using VeldeBex;

using NPOS.Types.DataSync;
using Common.Types.DataSync;
using Common.DataSync.Business;
using VeldeBex.Core;
using NPOS.Types.Inventory;
using IXLEDEX.Inventory.Business;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Step methods pass information to each other through instance fields, not return values. The
    /// data-access object is shared by every step, the entry date is computed in HandleEvent and
    /// used by InsertOpeningStock, and the affected-price-list buffer is filled by the price-list
    /// upsert and read by the assortment step. Because the fields live on the instance, they carry
    /// over from one HandleEvent call to the next on the same handler unless a step resets them.
    /// </summary>
    public class DXSitePublishHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Every database read and write in this class goes through this interface. It is resolved
        /// once in the constructor, so all steps of every event handled by this instance use the
        /// same data-access object.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;
        int _storeStockPointId = 0;
        /// <summary>
        /// Starts at the moment the handler is constructed. HandleEvent replaces it with the
        /// store's operation start date less one day, but only when the local store query returns a
        /// row. Otherwise the construction time is kept and used as the opening-stock posting date.
        /// </summary>
        DateTime _entryDocDate = DateTime.Now;
        /// <summary>
        /// Holds the ids of every price list extincted or upserted by the current event.
        /// InsertPriceListAssortments uses it to decide which assortments to delete. It is filled
        /// only by UpsertPriceLists and ExtinctPriceLists and is cleared when UpsertPriceLists
        /// starts.
        /// </summary>
        List<int> _priceListsToBeAffected = null;

        /// <summary>
        /// Resolves the data-access implementation from the shared Unity container and creates the
        /// affected-price-list buffer. The field initializer leaves the buffer null, so this
        /// assignment is what lets UpsertPriceLists call Clear and Add, and lets
        /// InsertPriceListAssortments read Count, without a null check.
        /// </summary>
        public DXSitePublishHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
            _priceListsToBeAffected = new List<int>();
        }

        /// <summary>
        /// Runs every import step in one fixed order against dxEvent.Data. Only five tables are
        /// checked with Tables.Contains: PromoAssmtExcludeCoupon, LoyaltyConfiguration,
        /// PosSmsGateway, WebDBConfiguration and EMRConfiguration. Every other table is indexed
        /// directly and its Rows property is read for logging, so the DataSet must contain all of
        /// them. There is no catch block: an exception from any step, such as the BLLException in
        /// UpsertPivoteReportLayouts, ends the run, steps that already ran stay written, later
        /// steps are skipped, and the finally block still restores the log indent.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Indents log output for the length of this event. The matching decrement sits in
                // the finally block, so the indent level is restored even when a step throws
                // part-way through.
                Logger.IndentLevel += 1;
                DataSet eventData = dxEvent.Data;

                // User management is replaced as a block only when the event carries at least one
                // AppUser row. When the AppUser table is empty, the existing users, roles, local
                // policies, role menus and menu operations are all left untouched, and
                // LocalPolicy, Role and the other tables in this block are not read.
                if (eventData.Tables["AppUser"].Rows.Count > 0)
                {
                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Deleting User management data...", dxEvent.Sender.PeerCUID), true);
                    // Clears the existing user-management data first, so the plain inserts that
                    // follow do not collide with earlier rows. The inserts run parent first:
                    // policies, then policy details, then roles (which carry LocalPolicyId), then
                    // role menus (which carry RoleId), then menu operations (which carry
                    // RoleMenuId).
                    this.DeleteUserManagementData();

                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: inserting local policies...", dxEvent.Sender.PeerCUID), true);
                    this.InsertPolicy(eventData.Tables["LocalPolicy"]);

                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: inserting policy details...", dxEvent.Sender.PeerCUID), true);
                    this.InsertPolicyDetails(eventData.Tables["LocalPolicyDetail"]);

                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: inserting role...", dxEvent.Sender.PeerCUID), true);
                    this.InsertRole(eventData.Tables["Role"]);

                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: inserting role menu...", dxEvent.Sender.PeerCUID), true);
                    this.InsertRoleMenu(eventData.Tables["RoleMenu"]);

                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: inserting role menu operation...", dxEvent.Sender.PeerCUID), true);
                    this.InsertRoleMenuAppOperation(eventData.Tables["RoleMenuOperation"]);

                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: inserting/updating User...", dxEvent.Sender.PeerCUID), true);
                    // Users are written last in this block. upsertUser also marks every local user
                    // missing from the AppUser table as extinct.
                    this.upsertUser(eventData.Tables["AppUser"]);
                }

                // GST rates are written before the HSN/SAC masters, details and slabs. Detail and
                // slab rows refer to GSTRateId and HSNSACMasterId, so this order writes the
                // referenced rows first within the event.
                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating GSTRate. Records = {0}...", eventData.Tables["GSTRate"].Rows.Count), true);
                this.UpdateGSTRate(eventData.Tables["GSTRate"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating HSNSACMaster. Records = {0}...", eventData.Tables["HSNSACMaster"].Rows.Count), true);
                this.UpdateHSNSACMaster(eventData.Tables["HSNSACMaster"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating HSNSACDetail. Records = {0}...", eventData.Tables["HSNSACDetail"].Rows.Count), true);
                this.UpdateHSNSACDetail(eventData.Tables["HSNSACDetail"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating HSNSACSlab. Records = {0}...", eventData.Tables["HSNSACSLABDetails"].Rows.Count), true);
                // Unlike the upserts around it, this step deletes the stored slabs of every master
                // named in the incoming rows and then reinserts the rows as sent.
                this.DeleteInsertHSNSACSlab(eventData.Tables["HSNSACSLABDetails"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Charge. Records = {0}...", eventData.Tables["GSTCharge"].Rows.Count), true);
                // GSTCharge goes through the same routine as the Charge table below, and
                // UpdateTermCharge uses the same UpsertCharge data-access call. All three tables
                // are therefore written to one charge store with identical column mapping.
                this.UpdateCharge(eventData.Tables["GSTCharge"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Additional CESS. Records = {0}...", eventData.Tables["GSTAddCessRate"].Rows.Count), true);
                this.UpdateGSTAddlCessRate(eventData.Tables["GSTAddCessRate"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Price Lists. Records = {0}...", eventData.Tables["PriceList"].Rows.Count), true);
                // Must run before InsertPriceListAssortments. It clears _priceListsToBeAffected
                // and refills it with the ids of local lists it extincts and of every incoming
                // list. The assortment step then deletes stored assortments for exactly those ids
                // before inserting the incoming rows.
                this.UpsertPriceLists(eventData.Tables["PriceList"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Price List Assortments. Records = {0}...", eventData.Tables["PriceListAssortment"].Rows.Count), true);
                this.InsertPriceListAssortments(eventData.Tables["PriceListAssortment"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Store Replenishment Source. Records = {0}...", eventData.Tables["StoreReplnSource"].Rows.Count), true);
                // Before upserting the incoming replenishment sources, this call marks every local
                // source missing from StoreReplnSource as extinct. The PriceList and
                // PriceListAssortment tables are passed in as well.
                this.UpdateStoreReplnSource(eventData.Tables["StoreReplnSource"], eventData.Tables["PriceList"], eventData.Tables["PriceListAssortment"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Store. Records = {0}...", eventData.Tables["Store"].Rows.Count), true);
                this.UpdateStore(eventData.Tables["Store"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Deleting Replenishment Source Term. Records = {0}...", eventData.Tables["StoreReplnSourceTerm"].Rows.Count), true);
                // All replenishment-source terms are deleted, whatever the table holds. The insert
                // on the next call then makes the incoming table the complete set of terms, and an
                // empty StoreReplnSourceTerm table leaves no terms at all.
                this.DeleteStoreReplnSourceTerm();

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Inserting Replenishment Source Term. Records = {0}...", eventData.Tables["StoreReplnSourceTerm"].Rows.Count), true);
                this.InsertStoreReplnSourceTerm(eventData.Tables["StoreReplnSourceTerm"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Master Policy. Records = {0}...", eventData.Tables["MDMasterPolicy"].Rows.Count), true);
                // Each master-policy row is upserted, and after each row every policy-driven app
                // setting is recalculated from the stored policies.
                this.UpdatePolicy(eventData.Tables["MDMasterPolicy"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating VAT. Records = {0}...", eventData.Tables["VAT"].Rows.Count), true);
                // UpdateVAT deletes the ranges of each incoming VAT before upserting it, and
                // InsertVATRange then re-creates ranges from VATRANGE. If these two calls were
                // swapped, the ranges just inserted would be deleted again.
                this.UpdateVAT(eventData.Tables["VAT"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Inserting VAT Range. Records = {0}...", eventData.Tables["VATRANGE"].Rows.Count), true);
                this.InsertVATRange(eventData.Tables["VATRANGE"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Discount. Records = {0}...", eventData.Tables["Discount"].Rows.Count), true);
                this.UpdateDiscount(eventData.Tables["Discount"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Document Numbering Scheme. Records = {0}...", eventData.Tables["DocScheme"].Rows.Count), true);
                this.UpdateDocScheme(eventData.Tables["DocScheme"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Currency. Records = {0}...", eventData.Tables["Currency"].Rows.Count), true);
                this.UpdateCurrency(eventData.Tables["Currency"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Currency denominations. Records = {0}...", eventData.Tables["CurrencyDeno"].Rows.Count), true);
                this.UpdateCurrencyDeno(eventData.Tables["CurrencyDeno"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating MOP. Records = {0}...", eventData.Tables["MOP"].Rows.Count), true);
                // Payment modes are upserted one row at a time, including wallet settings and
                // plug-in assembly, class and method names.
                this.UpdateMop(eventData.Tables["MOP"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating PTCHeads. Records = {0}...", eventData.Tables["PTCHead"].Rows.Count), true);
                this.UpsertPTCHead(eventData.Tables["PTCHead"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Other Parameters. Records = {0}...", eventData.Tables["DayStlmParamOTH"].Rows.Count), true);
                this.UpdateOthrParameter(eventData.Tables["DayStlmParamOTH"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Reason. Records = {0}...", eventData.Tables["Reason"].Rows.Count), true);
                // Reasons, divisions and the other masters from here to the GRC block are upserted
                // without any delete or extinct pass. Local rows missing from these tables are
                // left as they are.
                this.UpdateReason(eventData.Tables["Reason"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Division. Records = {0}...", eventData.Tables["Division"].Rows.Count), true);
                // The product hierarchy is written parent first: divisions, then sections (rows
                // carry DIVISIONID), then departments (rows carry SECTIONID), then articles, items
                // and item prices in bulk. The same sequence runs twice more below, once with the
                // OPN-prefixed tables and once with the Auto-prefixed ones.
                this.UpdateDivision(eventData.Tables["Division"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Section. Records = {0}...", eventData.Tables["Section"].Rows.Count), true);
                this.UpdateSection(eventData.Tables["Section"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Department. Records = {0}...", eventData.Tables["Department"].Rows.Count), true);
                this.UpdateDepartment(eventData.Tables["Department"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler : Updating Section. Records = {0}...", eventData.Tables["Article"].Rows.Count), true);
                this.UpsertArticleInBulk(eventData.Tables["Article"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Item. Records = {0}...", eventData.Tables["Item"].Rows.Count), true);
                this.UpdateItemInBulk(eventData.Tables["Item"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Upserting/Extinct ItemPrice in bulk. Records = {0}...", eventData.Tables["ItemPrice"].Rows.Count), true);
                // The same ItemPrice table is bulk-upserted after each of the three hierarchy
                // passes, so with a non-empty table it is written three times per event.
                this.UpsertItemPriceInBulk(eventData.Tables["ItemPrice"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Charge. Records = {0}...", eventData.Tables["TermCharge"].Rows.Count), true);
                // Term charges are mapped exactly like charges and go through the same
                // UpsertCharge call.
                this.UpdateTermCharge(eventData.Tables["TermCharge"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Charge. Records = {0}...", eventData.Tables["Charge"].Rows.Count), true);
                this.UpdateCharge(eventData.Tables["Charge"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating GRC Advice. Records = {0}...", eventData.Tables["GRCAdviceDoc"].Rows.Count), true);
                // Advice documents are written first, then packets, items, values, charges and
                // item-level charges. Every child row carries GRCADVICEDOCID, and packets are
                // inserted before items because item rows also name GRCADVICEPACKETID.
                this.UpdateGRCAdviceDoc(eventData.Tables["GRCAdviceDoc"], dxEvent.DXReceiveInfo.DxReceiveId);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating GRC Advice Packet. Records = {0}...", eventData.Tables["GRCAdvicePacket"].Rows.Count), true);
                this.UpdateGRCAdvicePacket(eventData.Tables["GRCAdvicePacket"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Inserting GRC Advice Item in bulk. Records = {0}...", eventData.Tables["GRCAdviceItem"].Rows.Count), true);
                // Advice items from GRCAdviceItem are written in one bulk call. The Auto pass
                // further down writes its items row by row through UpdateGRCAdviceItem instead.
                this.InsertGRCAdviceItemInBulk(eventData.Tables["GRCAdviceItem"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating GRC Advice Value. Records = {0}...", eventData.Tables["GRCAdviceValue"].Rows.Count), true);
                this.UpdateGRCAdviceValue(eventData.Tables["GRCAdviceValue"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Advice Charge. Records = {0}...", eventData.Tables["GRCAdviceCharge"].Rows.Count), true);
                this.InsertGRCAdviceCharge(eventData.Tables["GRCAdviceCharge"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Advice Charge Item. Records = {0}...", eventData.Tables["GRCAdviceChargeItem"].Rows.Count), true);
                this.InsertGRCAdviceChargeItem(eventData.Tables["GRCAdviceChargeItem"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Promotion Assortment (Include). Records = {0}...", eventData.Tables["PromoAssmtInclude"].Rows.Count), true);
                // The promotion block runs in this order: include assortments (bulk), exclude
                // assortments, master, detail lines, slabs, buy assortments, then applicability.
                this.InsertPromoAssmtIncludeInBulk(eventData.Tables["PromoAssmtInclude"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Promotion Assortment Exclude. Records = {0}...", eventData.Tables["PromoAssmtExclude"].Rows.Count), true);
                this.UpdatePromoAssmtExclude(eventData.Tables["PromoAssmtExclude"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Promotion Master. Records = {0}...", eventData.Tables["PromoMaster"].Rows.Count), true);
                this.UpdatePromoMaster(eventData.Tables["PromoMaster"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Promotion Detail. Records = {0}...", eventData.Tables["PromoDetail"].Rows.Count), true);
                this.UpdatePromoDetail(eventData.Tables["PromoDetail"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Promotion Slabs. Records = {0}...", eventData.Tables["PromoSlab"].Rows.Count), true);
                this.UpdatePromoSlab(eventData.Tables["PromoSlab"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Inserting Promo buy. Records = {0}...", eventData.Tables["PromoBuy"].Rows.Count), true);
                this.InsertPromoBuy(eventData.Tables["PromoBuy"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Promotion Applicability. Records = {0}...", eventData.Tables["PromoApplicable"].Rows.Count), true);
                this.UpdatePromoApplicable(eventData.Tables["PromoApplicable"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Report Layout Records = {0}...", eventData.Tables["PivotReportLayout"].Rows.Count), true);
                // Can throw BLLException when an incoming pivot layout has empty LayoutData.
                // Because HandleEvent has no catch, that stops every step after this one for the
                // event.
                this.UpsertPivoteReportLayouts(eventData.Tables["PivotReportLayout"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Division. Records = {0}...", eventData.Tables["Division"].Rows.Count), true);
                // This is the second hierarchy pass and uses the OPN-prefixed tables with the same
                // routines as the base pass.
                this.UpdateDivision(eventData.Tables["OPNDivision"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Section. Records = {0}...", eventData.Tables["Section"].Rows.Count), true);
                this.UpdateSection(eventData.Tables["OPNSection"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Department. Records = {0}...", eventData.Tables["Department"].Rows.Count), true);
                this.UpdateDepartment(eventData.Tables["OPNDepartment"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Article. Records = {0}...", eventData.Tables["Article"].Rows.Count), true);
                this.UpsertArticleInBulk(eventData.Tables["OPNArticle"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Item. Records = {0}...", eventData.Tables["OPNItem"].Rows.Count), true);
                this.UpdateItemInBulk(eventData.Tables["OPNItem"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXAllocateItemHandler: Updating Item. Records = {0}...", eventData.Tables["ItemPrice"].Rows.Count), true);
                this.UpsertItemPriceInBulk(eventData.Tables["ItemPrice"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Getting operation start date of store.", new object[] { }), true);
                // Reads the local store only after UpdateStore has run above. A newly published
                // OperationStartDate is therefore the one used to date the opening stock.
                DataSet dsStoreData = this._DAL.GetStore();
                if (dsStoreData.Tables[0].Rows.Count > 0)
                {
                    // Opening stock is dated one day before operations start: a start date of day
                    // D gives day D minus one. A null OperationStartDate falls back to the current
                    // time, which gives the current time minus one day.
                    _entryDocDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dsStoreData.Tables[0].Rows[0]["OperationStartDate"], DateTime.Now).AddDays(-1);
                }
                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Inserting stock", new object[] { }), true);
                // Each Stock row is posted as an opening inventory entry through
                // InventoryPostModel. The posting date comes from the _entryDocDate field set just
                // above.
                this.InsertOpeningStock(_entryDocDate, eventData.Tables["Stock"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Report Layout Records = {0}...", eventData.Tables["ReportLayout"].Rows.Count), true);
                this.UpsertReportLayouts(eventData.Tables["ReportLayout"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXAllocationChangeHandler: Updating Report header footer Records = {0}...", eventData.Tables["ReportHeaderFooter"].Rows.Count), true);
                this.UpsertReportHeaderFooter(eventData.Tables["ReportHeaderFooter"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: updating audit plan. Records = {0}...", eventData.Tables["AuditPlan"].Rows.Count), true);
                // Audit plans are matched to their assortment rows by AUDITPLANPARENTID. Existing
                // plans have their assortments deleted and reinserted.
                this.UpsertAuditPlan(eventData.Tables["AuditPlan"], eventData.Tables["AuditPlanAssortment"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating discount block list. Records = {0}...", eventData.Tables["DiscountBlockList"].Rows.Count), true);
                // The Discount table drives this step. For every discount in it, the stored block
                // list is rebuilt from the DiscountBlockList rows that carry that DiscountId.
                this.UpsertDiscountBlockList(eventData.Tables["DiscountBlockList"], eventData.Tables["Discount"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Extinct status for Other tax. Records = {0}...", eventData.Tables["OtherTax"].Rows.Count), true);
                // ExtinctOtherTax must run before UpdateOtherTax. It marks local taxes missing
                // from OtherTax as extinct; UpdateOtherTax then deletes each incoming tax's ranges
                // and upserts the tax; InsertOtherTaxRange finally re-creates the ranges.
                this.ExtinctOtherTax(eventData.Tables["OtherTax"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Other Tax. Records = {0}...", eventData.Tables["OtherTax"].Rows.Count), true);
                this.UpdateOtherTax(eventData.Tables["OtherTax"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Other Tax Range. Records = {0}...", eventData.Tables["OtherTaxRange"].Rows.Count), true);
                this.InsertOtherTaxRange(eventData.Tables["OtherTaxRange"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Upserting sales person. Records = {0}...", eventData.Tables["Salesperson"].Rows.Count), true);
                // The Store table is passed in so the salesperson step can read the first store
                // row's ISSALESPERSONMANAGED flag.
                this.UpsertSalesperson(eventData.Tables["Salesperson"], eventData.Tables["Store"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating GRC Advice Doc. Records = {0}...", eventData.Tables["GRCAdviceDoc"].Rows.Count), true);
                // This is the third pass, using the Auto-prefixed advice and hierarchy tables.
                // Here advice items go through the per-row UpdateGRCAdviceItem, which writes
                // authorized and received quantities as null.
                this.UpdateGRCAdviceDoc(eventData.Tables["AutoGRCAdviceDoc"], dxEvent.DXReceiveInfo.DxReceiveId);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating GRC Advice Packet. Records = {0}...", eventData.Tables["GRCAdvicePacket"].Rows.Count), true);
                this.UpdateGRCAdvicePacket(eventData.Tables["AutoGRCAdvicePacket"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Division. Records = {0}...", eventData.Tables["Division"].Rows.Count), true);
                this.UpdateDivision(eventData.Tables["AutoDivision"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Section. Records = {0}...", eventData.Tables["Section"].Rows.Count), true);
                this.UpdateSection(eventData.Tables["AutoSection"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Department. Records = {0}...", eventData.Tables["Department"].Rows.Count), true);
                this.UpdateDepartment(eventData.Tables["AutoDepartment"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler : Updating Section. Records = {0}...", eventData.Tables["Article"].Rows.Count), true);
                this.UpsertArticleInBulk(eventData.Tables["AutoArticle"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Item. Records = {0}...", eventData.Tables["Item"].Rows.Count), true);
                this.UpdateItemInBulk(eventData.Tables["AutoItem"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating Item. Records = {0}...", eventData.Tables["ItemPrice"].Rows.Count), true);
                this.UpsertItemPriceInBulk(eventData.Tables["ItemPrice"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating GRC Advice Item. Records = {0}...", eventData.Tables["GRCAdviceItem"].Rows.Count), true);
                this.UpdateGRCAdviceItem(eventData.Tables["AutoGRCAdviceItem"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating GRC Advice Value. Records = {0}...", eventData.Tables["GRCAdviceValue"].Rows.Count), true);
                this.UpdateGRCAdviceValue(eventData.Tables["AutoGRCAdviceValue"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Upserting Coupon offer. Records = {0}...", eventData.Tables["CouponOffer"].Rows.Count), true);
                // Coupon offers are upserted first. Next, each incoming offer's assortment links
                // are deleted and reinserted. Finally, the promo include and exclude assortments
                // named by those links are rebuilt from the coupon-specific tables.
                this.UpsertCouponOffer(eventData.Tables["CouponOffer"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Deleting/Inserting coupon offer assortment. Records = {0}...", eventData.Tables["CouponAssrt"].Rows.Count), true);
                this.DeleteInsertCouponOfferAssortment(eventData.Tables["CouponOffer"], eventData.Tables["CouponAssrt"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: delete/insert promo assortment include Records = {0}...", eventData.Tables["PromoAssmtInclude"].Rows.Count), true);
                this.DeleteInsertPromoAssmtIncludeInBulk(eventData.Tables["CouponAssrt"], eventData.Tables["PromoAssmtIncludeCoupon"]);

                // PromoAssmtExcludeCoupon and the four configuration tables below are optional.
                // Each of these steps runs only when the DataSet contains its table.
                if (eventData.Tables.Contains("PromoAssmtExcludeCoupon"))
                {
                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Inserting assortment (Exclude). Records = {0}...", eventData.Tables["PromoAssmtExcludeCoupon"].Rows.Count), true);
                    this.DeleteInsertPromoAssmtExclude(eventData.Tables["CouponAssrt"], eventData.Tables["PromoAssmtExcludeCoupon"]);
                }

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Inserting UDF . Records = {0}...", eventData.Tables["UDFConfigDetail"].Rows.Count), true);
                // UDF configuration rows are upserted one by one. Nothing is deleted first.
                this.UpdateUDFAssignChange(eventData.Tables["UDFConfigDetail"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Inserting MailServer . Records = {0}...", eventData.Tables["MailServer"].Rows.Count), true);
                // Mail servers are upserted by MailServerId. Servers not in the table are left as
                // they are.
                this.UpsertMailServer(eventData.Tables["MailServer"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXAllocationChangeHandler: Deleting MailEventConfig Records = {0}...", eventData.Tables["MailEventConfig"].Rows.Count), true);
                // Stored mail event configs are deleted for each EventName in the incoming table
                // and then reinserted from the same table. Events not listed in it keep their
                // local configuration.
                this.DeleteMailEventConfig(eventData.Tables["MailEventConfig"]);

                Logger.Log(LogLevels.logINFO, string.Format("DXAllocationChangeHandler: Updating MailEventConfig Records = {0}...", eventData.Tables["MailEventConfig"].Rows.Count), true);
                this.InsertMailEventConfig(eventData.Tables["MailEventConfig"]);

                if (eventData.Tables.Contains("LoyaltyConfiguration"))
                {
                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Delete & Inserting LoyaltyConfig . Records = {0}...", eventData.Tables["LoyaltyConfiguration"].Rows.Count), true);
                    // Replaces the whole loyalty configuration. A table that is present but has no
                    // rows therefore clears it.
                    this.DeleteInsertLoyaltyConfig(eventData.Tables["LoyaltyConfiguration"]);
                }
                if (eventData.Tables.Contains("PosSmsGateway"))
                {
                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Inserting/Updating POS SMSConfig. Records = {0}...", eventData.Tables["PosSmsGateway"].Rows.Count), true);
                    // SMS gateway settings are upserted by their ID column.
                    this.UpsertPOSSMSConfig(eventData.Tables["PosSmsGateway"]);
                }
                if (eventData.Tables.Contains("WebDBConfiguration"))
                {
                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: WEB DB Config...", dxEvent.Sender.PeerCUID), true);
                    // Replaces the whole web database configuration with the rows of this table.
                    this.InsertWEBDB(eventData.Tables["WEBDBCONFIGURATION"]);
                }

                if (eventData.Tables.Contains("EMRConfiguration"))
                {
                    Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Assigning EMR loyalty configuration. Records = {0}...", eventData.Tables["EMRConfiguration"].Rows.Count), true);
                    // Replaces the whole EMR configuration with the incoming name/value pairs.
                    DeleteInsertEMRConfig(eventData.Tables["EMRConfiguration"]);
                }
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// A null table returns without touching the store. Otherwise all loyalty configuration is
        /// deleted before the loop, so a table with zero rows leaves none stored. Each row then
        /// inserts one configname/configvalue pair, and a null in either column becomes an empty
        /// string.
        /// </summary>
        private void DeleteInsertLoyaltyConfig(DataTable loyaltyConfig)
        {
            if (loyaltyConfig == null)
                return;

            _DAL.DeleteLoyaltyConfiguration();

            string key = string.Empty;
            string value = string.Empty;

            foreach (DataRow dr in loyaltyConfig.Rows)
            {
                key = VeldeBex.DBValueToCLRConverter.ToString(dr["configname"], "");
                value = VeldeBex.DBValueToCLRConverter.ToString(dr["configvalue"], "");
                _DAL.InsertLoyaltyConfiguration(key, value);
            }
        }

        #region Private Methods
        /// <summary>
        /// Upserts one master-policy setting per row, keyed by SYS_POLICYSETTINGCODE and stamped
        /// with the app's current date, read once before the loop. Numeric columns default to 0 and
        /// text columns to an empty string when null. The table is not checked for null, so it must
        /// be present.
        /// </summary>
        private void UpdatePolicy(DataTable policy)
        {
            string group = string.Empty;
            int groupDisplayOrder = 0;
            int displayOrder = 0;
            string settingCode = string.Empty;
            string name = string.Empty;
            string description = string.Empty;
            string dataType = string.Empty;
            string policyType = string.Empty;
            int maxLength = 0;
            decimal maxValue = 0;
            int precision = 0;
            string validList = string.Empty;
            int mandatory = 0;
            string defaultValue = string.Empty;
            int canChange = 0;
            int canDelegate = 0;
            string appValue = string.Empty;
            int isExtinct = 0;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in policy.Rows)
            {
                group = VeldeBex.DBValueToCLRConverter.ToString(dr["SYS_GROUP"], "");
                groupDisplayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["SYS_GROUPDISPLAYORDER"], 0);
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["SYS_DISPLAYORDER"], 0);
                settingCode = VeldeBex.DBValueToCLRConverter.ToString(dr["SYS_POLICYSETTINGCODE"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["SYS_NAME"], "");
                description = VeldeBex.DBValueToCLRConverter.ToString(dr["SYS_DESCRIPTION"], "");
                dataType = VeldeBex.DBValueToCLRConverter.ToString(dr["SYS_DATATYPE"], "");
                policyType = VeldeBex.DBValueToCLRConverter.ToString(dr["SYS_TYPE"], "");
                maxLength = VeldeBex.DBValueToCLRConverter.ToInt(dr["SYS_MAXLENGTH"], 0);
                maxValue = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["SYS_MAXVALUE"], 0);
                precision = VeldeBex.DBValueToCLRConverter.ToInt(dr["SYS_PRECISION"], 0);
                validList = VeldeBex.DBValueToCLRConverter.ToString(dr["SYS_Validlist"], "");
                mandatory = VeldeBex.DBValueToCLRConverter.ToInt(dr["SYS_MANDATORY"], 0);
                defaultValue = VeldeBex.DBValueToCLRConverter.ToString(dr["SYS_DEFAULTVALUE"], "");
                canChange = VeldeBex.DBValueToCLRConverter.ToInt(dr["SYS_CANCHANGE"], 0);
                canDelegate = VeldeBex.DBValueToCLRConverter.ToInt(dr["SYS_CANDELEGATE"], 0);
                appValue = VeldeBex.DBValueToCLRConverter.ToString(dr["Value"], "");
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["SYS_ISExtinct"], 0);

                _DAL.UpsertPolicy(group, groupDisplayOrder, displayOrder, settingCode, name, description, dataType,
                                  policyType, maxLength, maxValue, precision, validList, mandatory, defaultValue,
                                  canChange, canDelegate, appValue, isExtinct, currDate);

                // Runs once per policy row, after that row's upsert, and re-reads every
                // policy-driven app setting each time. With n policy rows and m policy-driven
                // settings this makes n×m policy lookups; for example, 10 rows and 5 settings give
                // 50. After the last row, every setting reflects all policies written by this
                // call.
                UpdatePolicyDrivenAppSettings();
            }
        }

        /// <summary>
        /// For each row, deletes that VAT's stored ranges and then upserts the VAT itself.
        /// EffectiveDate falls back to the app's current date. RangeAppl stays null when the column
        /// is null, whereas UpdateOtherTax turns a null RANGEAPPL into 0. The ranges are written
        /// back by InsertVATRange, which HandleEvent calls next.
        /// </summary>
        private void UpdateVAT(DataTable vat)
        {
            string VATId = string.Empty;
            string code = string.Empty;
            string name = string.Empty;
            string description = string.Empty;
            DateTime effectiveDate = AppContext.CurrentDate;
            decimal rate = 0;
            int IsExtinct = 0;
            DateTime currDate = AppContext.CurrentDate;
            int? RangeAppl = null;
            string basis = null;

            foreach (DataRow dr in vat.Rows)
            {
                VATId = VeldeBex.DBValueToCLRConverter.ToString(dr["VATID"], "");
                code = VeldeBex.DBValueToCLRConverter.ToString(dr["VATCODE"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                description = VeldeBex.DBValueToCLRConverter.ToString(dr["Description"], "");
                effectiveDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["EffectiveDate"], currDate);
                rate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["Rate"], 0);
                IsExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                RangeAppl = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["RangeAppl"]);
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["Basis"], "");
                // Deleting ranges before the upsert means that a VAT sent without matching
                // VATRANGE rows ends up with no ranges at all.
                _DAL.DeleteVATRange(VATId);
                _DAL.UpsertVAT(VATId, code, name, description, effectiveDate, rate, RangeAppl, basis, IsExtinct, currDate);
            }

        }

        /// <summary>
        /// Plain inserts with no delete. It relies on UpdateVAT having just removed the ranges of
        /// every VAT in the VAT table. A range row whose VATID is not in that table is added
        /// alongside the ranges that VAT already has. RangeFrom, RangeTo and Rate stay null when
        /// the source column is null.
        /// </summary>
        private void InsertVATRange(DataTable VATRange)
        {
            string VATId = string.Empty;
            string Description = string.Empty;
            decimal? RangeFrom = null;
            decimal? RangeTo = null;
            decimal? Rate = null;

            foreach (DataRow dr in VATRange.Rows)
            {
                VATId = VeldeBex.DBValueToCLRConverter.ToString(dr["VATID"], "");
                Description = VeldeBex.DBValueToCLRConverter.ToString(dr["RANGEDESC"], "");
                RangeFrom = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["RANGEFROM"]);
                RangeTo = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["RANGETO"]);
                Rate = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["RATE"]);
                _DAL.InsertVATRange(VATId,
                 Description,
                 RangeFrom,
                 RangeTo,
                 Rate);
            }
        }

        /// <summary>
        /// A null table returns without changes. Each discount is upserted by DiscountId.
        /// MaxDiscAmt and DiscApplMinBillValue keep null as null, while Factor and the flag columns
        /// become 0 when null.
        /// </summary>
        private void UpdateDiscount(DataTable discount)
        {
            if (discount == null)
                return;

            string discountId = string.Empty;
            string name = string.Empty;
            decimal factor = 0;
            string basis = string.Empty;
            int IsChangeableAtPos = 0;
            string ApplicableAt = string.Empty;
            int isExtinct = 0;
            string appliesTo = string.Empty;
            decimal? maxDiscAmt;
            decimal? discApplicableMinBillValue;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in discount.Rows)
            {
                discountId = VeldeBex.DBValueToCLRConverter.ToString(dr["DiscountId"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["Name"], "");
                factor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["Factor"], 0);
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["Basis"], "");
                IsChangeableAtPos = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsChangeableAtPos"], 0);
                ApplicableAt = VeldeBex.DBValueToCLRConverter.ToString(dr["ApplicableAt"], "");
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                appliesTo = VeldeBex.DBValueToCLRConverter.ToString(dr["AppliesTo"], "");
                maxDiscAmt = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["MaxDiscAmt"]);
                discApplicableMinBillValue = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["DiscApplMinBillValue"]);

                _DAL.UpsertDiscount(discountId, name, factor, basis, IsChangeableAtPos, ApplicableAt, isExtinct, appliesTo, maxDiscAmt, discApplicableMinBillValue, currDate);
            }
        }

        /// <summary>
        /// A null table returns. Each numbering scheme is upserted by DocSchemeId. The sequence
        /// fields (start, segment length, reset day and reset month) become 0 when null, and the
        /// padding character and reset type become empty strings. All rows are stamped with the
        /// same current app date.
        /// </summary>
        private void UpdateDocScheme(DataTable docScheme)
        {
            if (docScheme == null)
                return;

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
            DateTime currDate = AppContext.CurrentDate;
            int isGlobalUnique = 0;

            foreach (DataRow dr in docScheme.Rows)
            {
                docSchemeId = VeldeBex.DBValueToCLRConverter.ToString(dr["DocSchemeId"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["Name"], "");
                prefixFormat = VeldeBex.DBValueToCLRConverter.ToString(dr["PrefixFormat"], "");
                suffixFormat = VeldeBex.DBValueToCLRConverter.ToString(dr["SuffixFormat"], "");
                seqStartFrom = VeldeBex.DBValueToCLRConverter.ToInt(dr["SeqStartFrom"], 0);
                seqSegmentLength = VeldeBex.DBValueToCLRConverter.ToInt(dr["SeqSegmentLength"], 0);
                seqPaddingChar = VeldeBex.DBValueToCLRConverter.ToString(dr["SeqPaddingChar"], "");
                resetType = VeldeBex.DBValueToCLRConverter.ToString(dr["ResetType"], "");
                resetDay = VeldeBex.DBValueToCLRConverter.ToInt(dr["ResetDay"], 0);
                resetMonth = VeldeBex.DBValueToCLRConverter.ToInt(dr["ResetMonth"], 0);
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                sampleNo = VeldeBex.DBValueToCLRConverter.ToString(dr["SampleNo"], "");
                menuName = VeldeBex.DBValueToCLRConverter.ToString(dr["MenuName"], "");
                isGlobalUnique = VeldeBex.DBValueToCLRConverter.ToInt(dr["isGlobalUnique"], 0);

                _DAL.UpsertDocScheme(docSchemeId, name, prefixFormat, suffixFormat, seqStartFrom, seqSegmentLength,
                                     seqPaddingChar, resetType, resetDay, resetMonth, isExtinct, sampleNo, menuName,  currDate, isGlobalUnique);
            }
        }

        /// <summary>
        /// A null table returns. Each currency is upserted by CurrencyId with its flags, decimal
        /// settings and exchange rate. A null ExchangeRate becomes 0.
        /// </summary>
        private void UpdateCurrency(DataTable currency)
        {
            if (currency == null)
                return;

            string currencyId = string.Empty;
            string name = string.Empty;
            string shortcode = string.Empty;
            string symbol = string.Empty;
            int isBase = 0;
            string decimalSymbol = string.Empty;
            int decimalPlace = 0;
            int showInMillions = 0;
            decimal exchangeRate = 0;
            int isExtinct = 0;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in currency.Rows)
            {
                currencyId = VeldeBex.DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["Name"], "");
                shortcode = VeldeBex.DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                symbol = VeldeBex.DBValueToCLRConverter.ToString(dr["Symbol"], "");
                isBase = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsBase"], 0);
                decimalSymbol = VeldeBex.DBValueToCLRConverter.ToString(dr["DecimalSymbol"], "");
                decimalPlace = VeldeBex.DBValueToCLRConverter.ToInt(dr["DecimalPlace"], 0);
                showInMillions = VeldeBex.DBValueToCLRConverter.ToInt(dr["ShowInMillions"], 0);
                exchangeRate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["ExchangeRate"], 0);
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);

                _DAL.UpsertCurrency(currencyId, name, shortcode, symbol, isBase, decimalSymbol, decimalPlace,
                                    showInMillions, exchangeRate, isExtinct, currDate);
            }
        }

        /// <summary>
        /// A null table returns. Each (CurrencyId, Denomination) row is upserted with its per-unit
        /// value, which becomes 0 when null. This method deletes nothing, so denominations missing
        /// from the table keep their stored rows.
        /// </summary>
        private void UpdateCurrencyDeno(DataTable currencyDeno)
        {
            if (currencyDeno == null)
                return;
            string currencyId = string.Empty;
            string denomination = string.Empty;
            decimal perUnitValue = 0;

            foreach (DataRow dr in currencyDeno.Rows)
            {
                currencyId = VeldeBex.DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                denomination = VeldeBex.DBValueToCLRConverter.ToString(dr["Denomination"], "");
                perUnitValue = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["PerUnitValue"], 0);

                _DAL.UpsertCurrencyDeno(currencyId, denomination, perUnitValue);
            }
        }

        /// <summary>
        /// A null table returns. Each payment mode is upserted by MOPId. Every integer flag,
        /// including RESTRICTBENEFIT, ALLOWNEGATIVETENDER, ALLOWGLOBALISSUERECEIVE and
        /// IsCountApplicable, becomes 0 when null, and text columns become empty strings. The same
        /// current app date is passed for every row.
        /// </summary>
        private void UpdateMop(DataTable mop)
        {
            if (mop == null)
                return;

            string mopId = string.Empty;
            string moPName = string.Empty;
            string shortCode = string.Empty;
            string type = string.Empty;
            string currencyId = string.Empty;
            int allowMultiLine = 0;
            int preventOverTendering = 0;
            int displayOrder = 0;
            int isDenoApplicable = 0;
            int isSettlementApplicable = 0;
            decimal moPCCComPercent = 0;
            string blockPromotionMode = string.Empty;
            int isExtinct = 0;
            DateTime currDate = AppContext.CurrentDate;
            int restrictBenefit = 0;
            int allowNegativeTender = 0;
            int AllowGlobalIssueReceive = 0;
            string moPWalletConfig = string.Empty;
            string siteWalletConfig = string.Empty;
            string PluginAssemblyName = string.Empty;
            string PlugInClassName = string.Empty;
            string PlugInMethodName = string.Empty;

            int isCountApplicable;

            foreach (DataRow dr in mop.Rows)
            {
                mopId = VeldeBex.DBValueToCLRConverter.ToString(dr["MOPId"], "");
                moPName = VeldeBex.DBValueToCLRConverter.ToString(dr["MOPName"], "");
                shortCode = VeldeBex.DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                type = VeldeBex.DBValueToCLRConverter.ToString(dr["Type"], "");
                currencyId = VeldeBex.DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                allowMultiLine = VeldeBex.DBValueToCLRConverter.ToInt(dr["AllowMultiLine"], 0);
                preventOverTendering = VeldeBex.DBValueToCLRConverter.ToInt(dr["PreventOverTendering"], 0);
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DisplayOrder"], 0);
                isDenoApplicable = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsDenoApplicable"], 0);
                isSettlementApplicable = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsSettlementApplicable"], 0);
                moPCCComPercent = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["MOPCCComPercent"], 0);
                blockPromotionMode = VeldeBex.DBValueToCLRConverter.ToString(dr["BlockPromotionMode"], "");
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                restrictBenefit = VeldeBex.DBValueToCLRConverter.ToInt(dr["RESTRICTBENEFIT"], 0);                
                allowNegativeTender = VeldeBex.DBValueToCLRConverter.ToInt(dr["ALLOWNEGATIVETENDER"], 0);
                AllowGlobalIssueReceive = VeldeBex.DBValueToCLRConverter.ToInt(dr["ALLOWGLOBALISSUERECEIVE"], 0);
                moPWalletConfig = VeldeBex.DBValueToCLRConverter.ToString(dr["MOP_WALLET_CONFIG"], "");
                siteWalletConfig = VeldeBex.DBValueToCLRConverter.ToString(dr["SITE_WALLET_CONFIG"], "");
                PluginAssemblyName = VeldeBex.DBValueToCLRConverter.ToString(dr["PluginAssemblyName"], "");
                PlugInClassName = VeldeBex.DBValueToCLRConverter.ToString(dr["PlugInClassName"], "");
                PlugInMethodName = VeldeBex.DBValueToCLRConverter.ToString(dr["PlugInMethodName"], "");

                isCountApplicable = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsCountApplicable"], 0);

                _DAL.UpsertMOP(mopId, moPName, shortCode, type, currencyId, allowMultiLine, preventOverTendering,
                               displayOrder, isDenoApplicable, isSettlementApplicable, moPCCComPercent,
                               blockPromotionMode, isExtinct, currDate,restrictBenefit, allowNegativeTender, AllowGlobalIssueReceive, moPWalletConfig, siteWalletConfig,
                               PluginAssemblyName, PlugInClassName, PlugInMethodName,isCountApplicable);

            }
        }

        /// <summary>
        /// LASTMODIFIEDON falls back to the value used for the previous row, not to a fixed date.
        /// The first row's fallback is the app's current date. If row 1 carries date X and row 2
        /// has a null date, row 2 is written with X. The log line inside the loop repeats the
        /// table's full row count once for each row.
        /// </summary>
        private void UpsertPTCHead(DataTable PTCHead)
        {
            string PTCHeadId = string.Empty;
            string PTCHeadName = string.Empty;
            string PTCHeadMode = string.Empty;
            string Description = string.Empty;
            int isExtinct = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;

            foreach (DataRow dr in PTCHead.Rows)
            {
                PTCHeadId = VeldeBex.DBValueToCLRConverter.ToString(dr["PTCHEADID"], "");
                PTCHeadName = VeldeBex.DBValueToCLRConverter.ToString(dr["PTCHEADNAME"], "");
                PTCHeadMode = VeldeBex.DBValueToCLRConverter.ToString(dr["PTCHEADMODE"], "");
                Description = VeldeBex.DBValueToCLRConverter.ToString(dr["DESCRIPTION"], "");
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);
                lastModifiedOn = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["LASTMODIFIEDON"], lastModifiedOn);


                Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Upserting PTCHeads. Records = {0}...", PTCHead.Rows.Count), true);
                _DAL.UpsertPTCHeads(PTCHeadId,
                                    PTCHeadName,
                                    PTCHeadMode,
                                    Description,
                                    isExtinct,
                                    lastModifiedOn);
            }
        }

        /// <summary>
        /// Upserts day-settlement account parameters keyed by the integer DAYSTLMPARAMACCID, which
        /// becomes 0 when null. Every row is stamped with the same current app date.
        /// </summary>
        private void UpdateACCParameter(DataTable acctParamter)
        {
            int ID = 0;
            string Name = string.Empty;
            string Sign = string.Empty;
            int displayOrder = 0;
            int auto = 0;
            int isMandatory = 0;
            int isExtinct = 0;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in acctParamter.Rows)
            {
                ID = VeldeBex.DBValueToCLRConverter.ToInt(dr["DAYSTLMPARAMACCID"], 0);
                Name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                Sign = VeldeBex.DBValueToCLRConverter.ToString(dr["SIGN"], "");
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                auto = VeldeBex.DBValueToCLRConverter.ToInt(dr["AUTO"], 0);
                isMandatory = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISMANDATORY"], 0);
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);

                _DAL.UpsertAcctParameter(ID, Name, Sign, displayOrder, auto, isMandatory, isExtinct, currDate);
            }
        }

        /// <summary>
        /// Upserts day-settlement "other" parameters keyed by DAYSTLMPARAMOTHID. Each row carries
        /// its type, length, precision, list of allowed values and whether the list is validated;
        /// numbers become 0 when null.
        /// </summary>
        private void UpdateOthrParameter(DataTable othParamter)
        {
            int ID = 0;
            string Name = string.Empty;
            string Type = string.Empty;
            int Length = 0;
            int precision = 0;
            int isMandatory = 0;
            int isExtinct = 0;
            string ListValue = string.Empty;
            int ValidateList = 0;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in othParamter.Rows)
            {
                ID = VeldeBex.DBValueToCLRConverter.ToInt(dr["DAYSTLMPARAMOTHID"], 0);
                Name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                Type = VeldeBex.DBValueToCLRConverter.ToString(dr["TYPE"], "");
                Length = VeldeBex.DBValueToCLRConverter.ToInt(dr["LENGTH"], 0);
                precision = VeldeBex.DBValueToCLRConverter.ToInt(dr["PRECISION"], 0);
                isMandatory = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISMANDATORY"], 0);
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                ListValue = VeldeBex.DBValueToCLRConverter.ToString(dr["ListVALUES"], "");
                ValidateList = VeldeBex.DBValueToCLRConverter.ToInt(dr["VALIDATELIST"], 0);

                _DAL.UpsertOTHRParameter(ID, Name, Type, Length, precision, isMandatory, isExtinct, ListValue, ValidateList, currDate);
            }
        }

        /// <summary>
        /// Upserts reasons by ReasonId together with their text, type and extinct flag. The same
        /// current app date is passed for every row.
        /// </summary>
        private void UpdateReason(DataTable reason)
        {
            string reasonId = string.Empty;
            string reasonText = string.Empty;
            string type = string.Empty;
            int isExtinct = 0;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in reason.Rows)
            {
                reasonId = VeldeBex.DBValueToCLRConverter.ToString(dr["ReasonId"], "");
                reasonText = VeldeBex.DBValueToCLRConverter.ToString(dr["Reason"], "");
                type = VeldeBex.DBValueToCLRConverter.ToString(dr["Type"], "");
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["isExtinct"], 0);

                _DAL.UpsertReason(reasonId, reasonText, type, isExtinct, currDate);
            }
        }

        /// <summary>
        /// Upserts each division by DIVISIONID with its name, alias and display order. HandleEvent
        /// calls it with the Division, OPNDivision and AutoDivision tables, none of which is
        /// checked for null here.
        /// </summary>
        private void UpdateDivision(DataTable division)
        {
            string divisionId = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            int displayOrder = 0;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in division.Rows)
            {
                divisionId = VeldeBex.DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                alias = VeldeBex.DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);

                _DAL.UpsertDivision(divisionId, name, alias, displayOrder);
            }
        }

        /// <summary>
        /// Upserts sections. Each row carries its parent DIVISIONID, which is why HandleEvent calls
        /// this after UpdateDivision in every pass.
        /// </summary>
        private void UpdateSection(DataTable section)
        {
            string sectionId = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            string divisionId = string.Empty;
            int displayOrder = 0;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in section.Rows)
            {
                sectionId = VeldeBex.DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                alias = VeldeBex.DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                divisionId = VeldeBex.DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);

                _DAL.UpsertSection(sectionId, name, alias, divisionId, displayOrder);
            }
        }

        /// <summary>
        /// Upserts departments. Each row carries its parent SECTIONID and an image naming value
        /// read from IMG_CONVENTION.
        /// </summary>
        private void UpdateDepartment(DataTable department)
        {
            string departmentId = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            string sectionId = string.Empty;
            int displayOrder = 0;
            DateTime currDate = AppContext.CurrentDate;
            string image = string.Empty;

            foreach (DataRow dr in department.Rows)
            {
                departmentId = VeldeBex.DBValueToCLRConverter.ToString(dr["DEPARTMENTID"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                alias = VeldeBex.DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                sectionId = VeldeBex.DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                image = VeldeBex.DBValueToCLRConverter.ToString(dr["IMG_CONVENTION"], "");

                _DAL.UpsertDepartment(departmentId, name, alias, sectionId, displayOrder, image);
            }
        }

        /// <summary>
        /// Skips the data-access call for an empty table. A non-empty table is passed whole, so the
        /// bulk call works with the table's own columns. The table itself must not be null.
        /// </summary>
        private void UpsertArticleInBulk(DataTable article)
        {
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }

        /// <summary>
        /// The same empty-table skip as the article bulk upsert, applied to items.
        /// </summary>
        private void UpdateItemInBulk(DataTable item)
        {
            if (item.Rows.Count > 0)
                _DAL.UpsertItemInBulk(item);
        }

        /// <summary>
        /// The same empty-table skip, applied to item prices. HandleEvent calls this three times
        /// with the same ItemPrice table.
        /// </summary>
        private void UpsertItemPriceInBulk(DataTable itemPrice)
        {
            if (itemPrice.Rows.Count > 0)
                _DAL.UpsertItemPriceInBulk(itemPrice);
        }

        /// <summary>
        /// Upserts each charge by ChargeId with its basis, factor, sign, rounding and tax flags,
        /// operation level, source and GST component. Factor becomes 0 when null. Used for both the
        /// GSTCharge and the Charge tables.
        /// </summary>
        private void UpdateCharge(DataTable charge)
        {
            string ChargeId = string.Empty;
            string Name = string.Empty;
            string Basis = string.Empty;
            decimal Factor = 0;
            string Sign = string.Empty;
            string Source = string.Empty;
            int IsRoundOff = 0;
            int IsTax = 0;
            string OperationLevel = string.Empty;
            int IsExtinct = 0;
            DateTime currDate = AppContext.CurrentDate;
            string gstComponent = string.Empty;

            foreach (DataRow dr in charge.Rows)
            {
                ChargeId = VeldeBex.DBValueToCLRConverter.ToString(dr["ChargeId"], "");
                Name = VeldeBex.DBValueToCLRConverter.ToString(dr["Name"], "");
                Basis = VeldeBex.DBValueToCLRConverter.ToString(dr["Basis"], "");
                Factor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["Factor"], 0);
                Sign = VeldeBex.DBValueToCLRConverter.ToString(dr["Sign"], "");
                IsRoundOff = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsRoundOff"], 0);
                IsTax = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsTax"], 0);
                OperationLevel = VeldeBex.DBValueToCLRConverter.ToString(dr["OperationLevel"], "");
                Source = VeldeBex.DBValueToCLRConverter.ToString(dr["Source"], "");
                IsExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                gstComponent = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"], "");

                _DAL.UpsertCharge(ChargeId, Name, Basis, Factor, Sign, IsRoundOff,
                               IsTax, OperationLevel, Source, IsExtinct, currDate,gstComponent);
            }
        }

        /// <summary>
        /// Reads the same columns as UpdateCharge and writes them through the same UpsertCharge
        /// call, so term charges land in the same store as ordinary charges.
        /// </summary>
        private void UpdateTermCharge(DataTable termCharge)
        {
            string ChargeId = string.Empty;
            string Name = string.Empty;
            string Basis = string.Empty;
            decimal Factor = 0;
            string Sign = string.Empty;
            string Source = string.Empty;
            int IsRoundOff = 0;
            int IsTax = 0;
            string OperationLevel = string.Empty;
            int IsExtinct = 0;
            DateTime currDate = AppContext.CurrentDate;
            string gstComponent = string.Empty;

            foreach (DataRow dr in termCharge.Rows)
            {
                ChargeId = VeldeBex.DBValueToCLRConverter.ToString(dr["ChargeId"], "");
                Name = VeldeBex.DBValueToCLRConverter.ToString(dr["Name"], "");
                Basis = VeldeBex.DBValueToCLRConverter.ToString(dr["Basis"], "");
                Factor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["Factor"], 0);
                Sign = VeldeBex.DBValueToCLRConverter.ToString(dr["Sign"], "");
                IsRoundOff = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsRoundOff"], 0);
                IsTax = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsTax"], 0);
                OperationLevel = VeldeBex.DBValueToCLRConverter.ToString(dr["OperationLevel"], "");
                Source = VeldeBex.DBValueToCLRConverter.ToString(dr["Source"], "");
                IsExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                gstComponent = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"], "");

                _DAL.UpsertCharge(ChargeId, Name, Basis, Factor, Sign, IsRoundOff,
                               IsTax, OperationLevel, Source, IsExtinct, currDate, gstComponent);
            }
        }

        /// <summary>
        /// A null table returns. Each advice document is inserted with status 'N', whatever status
        /// the source row holds. lastModifiedOn and rcvDate are both the app's current date taken
        /// once before the loop, so every document in one call shares the same receive date. A null
        /// DOCDATE falls back to that date, and a null DUEDATE stays null.
        /// </summary>
        private void UpdateGRCAdviceDoc(DataTable grcAdviceDoc, int dxReceiveId)
        {
            if (grcAdviceDoc == null)
                return;

            string grcAdviceDocId = string.Empty;
            string docNo = string.Empty;
            DateTime currDate = AppContext.CurrentDate;
            DateTime docDate = currDate;
            string storeReplenishmentSourceId = string.Empty;
            string remarks = string.Empty;
            string authStatus = "N";
            int transitDays = 0;
            DateTime? dueDate;
            decimal netAmt = 0;
            DateTime lastModifiedOn = currDate;
            DateTime rcvDate = currDate;
            
            foreach (DataRow dr in grcAdviceDoc.Rows)
            {
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                docNo = VeldeBex.DBValueToCLRConverter.ToString(dr["DOCNO"], "");
                docDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["DOCDATE"], currDate);
                storeReplenishmentSourceId = VeldeBex.DBValueToCLRConverter.ToString(dr["STOREREPLNSOURCEID"], "");
                remarks = VeldeBex.DBValueToCLRConverter.ToString(dr["REMARKS"], "");
                authStatus = "N"; // Not Authorized
                transitDays = VeldeBex.DBValueToCLRConverter.ToInt(dr["TRANSITDAYS"], 0);
                dueDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["DUEDATE"]);
                netAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["NETAMT"], 0);


                _DAL.InsertGRCAdviceDoc(grcAdviceDocId, docNo, docDate, storeReplenishmentSourceId, remarks,
                                authStatus, transitDays, dueDate, netAmt, lastModifiedOn,rcvDate);
            }
        }

        /// <summary>
        /// Per-row insert used for the Auto advice items. Authorized and received quantities are
        /// written as null on every row. ADVICERATE, ADVICEAMT, ADVICECHGAMT, ADVICEEFFAMT and
        /// ADVICEEFFRATE turn null into 0, while SENDQTY and ADVICETAXAMT keep null.
        /// </summary>
        private void UpdateGRCAdviceItem(DataTable grcAdviceItem)
        {
            if (grcAdviceItem == null)
                return;

            string grcAdviceItemId = string.Empty;
            string grcAdviceDocId = string.Empty;
            string grcAdvicePacketId = string.Empty;
            string itemId = string.Empty;
            decimal? sendQty = 0;
            decimal? authQty = 0;
            decimal? receiveQty = 0;
            decimal? adviceRate = 0;
            decimal? adviceAmt = 0;
            decimal? adviceEffAmt = 0;
            decimal? adviceTaxAmt = null;
            decimal? adviceChgAmt = 0;
            decimal? adviceEffRate = 0;
            string lRemarks = string.Empty;

            foreach (DataRow dr in grcAdviceItem.Rows)
            {
                grcAdviceItemId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEITEMID"], "");
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                grcAdvicePacketId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEPACKETID"], "");
                itemId = VeldeBex.DBValueToCLRConverter.ToString(dr["ITEMID"], "");
                sendQty = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["SENDQTY"]);
                authQty = null;
                receiveQty = null;
                adviceRate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["ADVICERATE"], 0);
                adviceAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["ADVICEAMT"], 0);
                adviceChgAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["ADVICECHGAMT"], 0);
                adviceTaxAmt = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["ADVICETAXAMT"]);
                adviceEffAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["ADVICEEFFAMT"], 0);
                adviceEffRate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["ADVICEEFFRATE"], 0);
                lRemarks = VeldeBex.DBValueToCLRConverter.ToString(dr["LREMARKS"], "");

                _DAL.InsertGRCAdviceItem(grcAdviceItemId, grcAdviceDocId, grcAdvicePacketId, itemId, sendQty, authQty,
                                         receiveQty, adviceRate, adviceAmt, adviceEffAmt, adviceChgAmt,
                                         adviceTaxAmt, adviceEffRate, lRemarks);
            }
        }

        /// <summary>
        /// Skips empty tables and otherwise sends the whole table to the bulk advice-item insert.
        /// </summary>
        private void InsertGRCAdviceItemInBulk(DataTable grcAdviceItem)
        {
            if (grcAdviceItem.Rows.Count > 0)
                _DAL.InsertAdviceItemInBulk(grcAdviceItem);
        }

        /// <summary>
        /// Inserts each packet with status 'U', whatever status the source row holds. The packet
        /// keeps its GRCADVICEDOCID, packet number and packet document number as sent.
        /// </summary>
        private void UpdateGRCAdvicePacket(DataTable grcAdvicePacket)
        {
            string grcAdvicePacketId = string.Empty;
            string grcAdviceDocId = string.Empty;
            string packetNo = string.Empty;
            string packetDocNo = string.Empty;
            string authStatus = string.Empty;

            foreach (DataRow dr in grcAdvicePacket.Rows)
            {
                grcAdvicePacketId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEPACKETID"], "");
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                packetNo = VeldeBex.DBValueToCLRConverter.ToString(dr["PACKETNO"], "");
                packetDocNo = VeldeBex.DBValueToCLRConverter.ToString(dr["PACKETDOCNO"], "");
                authStatus = "U"; // Unauthorized

                _DAL.InsertGRCAdvicePacket(grcAdvicePacketId, grcAdviceDocId, packetNo, packetDocNo, authStatus);
            }
        }

        /// <summary>
        /// Inserts each value line of an advice document with its display order, particulars,
        /// amount (0 when null) and total flag.
        /// </summary>
        private void UpdateGRCAdviceValue(DataTable grcAdviceValue)
        {
            string grcAdviceDocId = string.Empty;
            int displayOrder = 0;
            string particulars = string.Empty;
            decimal value = 0;
            int isTotal = 0;

            foreach (DataRow dr in grcAdviceValue.Rows)
            {
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                particulars = VeldeBex.DBValueToCLRConverter.ToString(dr["PARTICULARS"], "");
                value = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["VALUE"], 0);
                isTotal = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISTOTAL"], 0);

                _DAL.InsertGRCAdviceValue(grcAdviceDocId, displayOrder, particulars, value, isTotal);
            }
        }

        /// <summary>
        /// Inserts each document-level advice charge line as sent, with its factor, basis, sign,
        /// formula, tax flag, source, amounts and GST component. Numbers become 0 when null.
        /// </summary>
        private void InsertGRCAdviceCharge(DataTable GRCAdviceCharge)
        {
            string grcAdviceDocId = string.Empty;
            int displayOrder = 0;
            string chargeId = string.Empty;
            decimal factor = 0;
            string basis = string.Empty;
            string sign = string.Empty;
            string formula = string.Empty;
            int isTax = 0;
            string source = string.Empty;
            decimal chargeAmt = 0;
            decimal chargeAppAmt = 0;
            string gstComponent = string.Empty;

            foreach (DataRow dr in GRCAdviceCharge.Rows)
            {
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                chargeId = VeldeBex.DBValueToCLRConverter.ToString(dr["CHARGEID"], "");
                factor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["FACTOR"], 0);
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["BASIS"], "");
                sign = VeldeBex.DBValueToCLRConverter.ToString(dr["SIGN"], "");
                formula = VeldeBex.DBValueToCLRConverter.ToString(dr["FORMULA"], "");
                isTax = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISTAX"], 0);
                source = VeldeBex.DBValueToCLRConverter.ToString(dr["SOURCE"], "");
                chargeAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CHARGEAMT"], 0);
                chargeAppAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CHARGEAPPAMT"], 0);
                gstComponent = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"], "");

                _DAL.InsertGRCAdviceCharge(grcAdviceDocId, displayOrder, chargeId, factor, basis, sign,
                                      formula, isTax, source, chargeAmt, chargeAppAmt,gstComponent);
            }
        }

        /// <summary>
        /// Same mapping as InsertGRCAdviceCharge plus GRCADVICEITEMID, so each charge line is
        /// attached to one advice item. The parameter name is reused from the document-level
        /// method.
        /// </summary>
        private void InsertGRCAdviceChargeItem(DataTable GRCAdviceCharge)
        {
            string grcAdviceDocId = string.Empty;
            string grcAdviceItemid = string.Empty;
            int displayOrder = 0;
            string chargeId = string.Empty;
            decimal factor = 0;
            string basis = string.Empty;
            string sign = string.Empty;
            string formula = string.Empty;
            int isTax = 0;
            string source = string.Empty;
            decimal chargeAmt = 0;
            decimal chargeAppAmt = 0;
            string gstComponent = string.Empty;

            foreach (DataRow dr in GRCAdviceCharge.Rows)
            {
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                grcAdviceItemid = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEITEMID"], "");
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                chargeId = VeldeBex.DBValueToCLRConverter.ToString(dr["CHARGEID"], "");
                factor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["FACTOR"], 0);
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["BASIS"], "");
                sign = VeldeBex.DBValueToCLRConverter.ToString(dr["SIGN"], "");
                formula = VeldeBex.DBValueToCLRConverter.ToString(dr["FORMULA"], "");
                isTax = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISTAX"], 0);
                source = VeldeBex.DBValueToCLRConverter.ToString(dr["SOURCE"], "");
                chargeAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CHARGEAMT"], 0);
                chargeAppAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CHARGEAPPAMT"], 0);
                gstComponent = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"], "");

                _DAL.InsertGRCAdviceChargeItem(grcAdviceDocId,grcAdviceItemid, displayOrder, chargeId, factor, basis, sign,
                                      formula, isTax, source, chargeAmt, chargeAppAmt, gstComponent);
            }
        }

        /// <summary>
        /// Upserts each promotion's applicability row by PROMOAPPLICABLEID. Priority, the start and
        /// end dates, and the start and end times stay null when absent. Status and closure comment
        /// become empty strings, and every row gets the same current app date.
        /// </summary>
        private void UpdatePromoApplicable(DataTable promoApplicable)
        {
            string PromoApplicableId = string.Empty;
            string PromoMasterId = string.Empty;
            int? Priority = null;
            string ActivationType = string.Empty;
            DateTime? StartDate = null;
            DateTime? EndDate = null;
            DateTime? StartTime = null;
            DateTime? EndTime = null;
            string ClosureComment = string.Empty;
            string status = string.Empty;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in promoApplicable.Rows)
            {
                PromoApplicableId = VeldeBex.DBValueToCLRConverter.ToString(dr["PROMOAPPLICABLEID"], "");
                PromoMasterId = VeldeBex.DBValueToCLRConverter.ToString(dr["PROMOMASTERID"], "");
                Priority = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["PRIORITY"]);
                ActivationType = VeldeBex.DBValueToCLRConverter.ToString(dr["ACTIVATIONTYPE"], "");
                StartDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["STARTDATE"]);
                EndDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["ENDDATE"]);
                StartTime = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["STARTTIME"]);
                EndTime = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["ENDTIME"]);
                status = VeldeBex.DBValueToCLRConverter.ToString(dr["STATUS"], "");
                ClosureComment = VeldeBex.DBValueToCLRConverter.ToString(dr["CLOSURECOMMENT"], "");

                _DAL.UpsertPromoApplicable(PromoApplicableId, PromoMasterId,
                                            Priority, ActivationType, StartDate,
                                            EndDate, StartTime, EndTime, ClosureComment, status, currDate);
            }
        }

        /// <summary>
        /// Upserts each promotion header by PROMOMASTERID. EXTRACHGFACTOR keeps null when absent,
        /// while FORCARDHOLDERS and CHARGETAXEXTRA become 0.
        /// </summary>
        private void UpdatePromoMaster(DataTable promoMaster)
        {
            string PromoMasterId = string.Empty;
            string No = string.Empty;
            string Name = string.Empty;
            string description = string.Empty;
            string type = string.Empty;
            string buyAssortmentId = string.Empty;
            string buyAssortmentName = string.Empty;
            string buyPoolType = string.Empty;
            string basis = string.Empty;
            int ForCardholders = 0;
            string AdvtMedia = string.Empty;
            string Category = string.Empty;
            int chargeTaxExtra = 0;
            string buyFactorType = string.Empty;
            string extraChgBasis = string.Empty;
            decimal? extraChgFactor = 0;
            string discApportion = string.Empty;

            foreach (DataRow dr in promoMaster.Rows)
            {
                PromoMasterId = VeldeBex.DBValueToCLRConverter.ToString(dr["PROMOMASTERID"], "");
                No = VeldeBex.DBValueToCLRConverter.ToString(dr["NO"], "");
                Name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                description = VeldeBex.DBValueToCLRConverter.ToString(dr["DESCRIPTION"], "");
                type = VeldeBex.DBValueToCLRConverter.ToString(dr["TYPE"], "");
                buyAssortmentId = VeldeBex.DBValueToCLRConverter.ToString(dr["BUYASSORTMENTID"], "");
                buyAssortmentName = VeldeBex.DBValueToCLRConverter.ToString(dr["BUYASSORTMENTNAME"], "");
                buyPoolType = VeldeBex.DBValueToCLRConverter.ToString(dr["BUYPOOLTYPE"], "");
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["BASIS"], "");
                ForCardholders = VeldeBex.DBValueToCLRConverter.ToInt(dr["FORCARDHOLDERS"], 0);
                AdvtMedia = VeldeBex.DBValueToCLRConverter.ToString(dr["ADVTMEDIA"], "");
                Category = VeldeBex.DBValueToCLRConverter.ToString(dr["CATEGORY"], "");
                chargeTaxExtra = VeldeBex.DBValueToCLRConverter.ToInt(dr["CHARGETAXEXTRA"], 0);
                buyFactorType = VeldeBex.DBValueToCLRConverter.ToString(dr["BUYFACTORTYPE"], "");
                extraChgBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["EXTRACHGBASIS"], "");
                extraChgFactor = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["EXTRACHGFACTOR"]);
                discApportion = VeldeBex.DBValueToCLRConverter.ToString(dr["DISCAPPORTION"], "");



                _DAL.UpsertPromoMaster(PromoMasterId, No, Name, description, type,
                                       buyAssortmentId, buyAssortmentName, buyPoolType,
                                       basis, ForCardholders, AdvtMedia, Category, chargeTaxExtra,
                                       buyFactorType, extraChgBasis, extraChgFactor, discApportion);
            }
        }

        /// <summary>
        /// Inserts each detail line of a promotion as a sequence number and line-benefit text.
        /// Nothing is deleted first in this method.
        /// </summary>
        private void UpdatePromoDetail(DataTable promoDetail)
        {
            string PromoMasterId = string.Empty;
            int Seq = 0;
            string lineBenefit = string.Empty;

            foreach (DataRow dr in promoDetail.Rows)
            {
                PromoMasterId = VeldeBex.DBValueToCLRConverter.ToString(dr["PROMOMASTERID"], "");
                Seq = VeldeBex.DBValueToCLRConverter.ToInt(dr["SEQ"], 0);
                lineBenefit = VeldeBex.DBValueToCLRConverter.ToString(dr["LINEBENEFIT"], "");

                _DAL.InsertPromoDetail(PromoMasterId,
                                            Seq,
                                            lineBenefit);
            }
        }

        /// <summary>
        /// Inserts each slab of a promotion. Range bounds, benefit code, get factor and discount
        /// factor stay null when absent, and getAutoInclude becomes 0.
        /// </summary>
        private void UpdatePromoSlab(DataTable promoSlab)
        {
            string promoMasterId = string.Empty;
            int? simpleFactor = null;
            decimal? SlabRangeFrom = null;
            decimal? SlabRangeTo = null;
            int? GetBenefitCode = null;
            string getBenefitName = string.Empty;
            string getVoucherName = string.Empty;
            string getVouchershortDesc = string.Empty;
            string getVoucherTextToPrint = string.Empty;
            int? getFactor = null;
            string getMethod = string.Empty;
            string getPoolType = string.Empty;
            string getAssortmentId = string.Empty;
            string getAssortmentName = string.Empty;
            int getAutoInclude = 0;
            string discountType = string.Empty;
            decimal? discountFactor = null;
            string discountPriceBasis = string.Empty;

            foreach (DataRow dr in promoSlab.Rows)
            {
                promoMasterId = VeldeBex.DBValueToCLRConverter.ToString(dr["PROMOMASTERID"], "");
                simpleFactor = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["SIMPLEFACTOR"]);
                SlabRangeFrom = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["slabRangeFrom"]);
                SlabRangeTo = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["slabRangeTo"]);
                GetBenefitCode = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["GETBENEFITCODE"]);
                getBenefitName = VeldeBex.DBValueToCLRConverter.ToString(dr["getBenefitName"], "");
                getVoucherName = VeldeBex.DBValueToCLRConverter.ToString(dr["getVoucherName"], "");
                getVouchershortDesc = VeldeBex.DBValueToCLRConverter.ToString(dr["getVoucherShortDesc"], "");
                getVoucherTextToPrint = VeldeBex.DBValueToCLRConverter.ToString(dr["getVoucherTextToPrint"], "");
                getFactor = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["getFactor"]);
                getMethod = VeldeBex.DBValueToCLRConverter.ToString(dr["getMethod"], "");
                getPoolType = VeldeBex.DBValueToCLRConverter.ToString(dr["getPoolType"], "");
                getAssortmentId = VeldeBex.DBValueToCLRConverter.ToString(dr["getAssortmentId"], "");
                getAssortmentName = VeldeBex.DBValueToCLRConverter.ToString(dr["getAssortmentName"], "");
                getAutoInclude = VeldeBex.DBValueToCLRConverter.ToInt(dr["getAutoInclude"], 0);
                discountType = VeldeBex.DBValueToCLRConverter.ToString(dr["discountType"], "");
                discountFactor = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["discountFactor"]);
                discountPriceBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["discountPriceBasis"], "");

                _DAL.InsertPromoSlab(promoMasterId, simpleFactor, SlabRangeFrom, SlabRangeTo,
                    GetBenefitCode, getBenefitName, getVoucherName, getVouchershortDesc, getVoucherTextToPrint, getFactor,
                    getMethod, getPoolType, getAssortmentId, getAssortmentName, getAutoInclude, discountType,
                    discountFactor, discountPriceBasis);
            }
        }

        /// <summary>
        /// Skips empty tables and otherwise bulk-inserts the include assortments as sent.
        /// </summary>
        private void InsertPromoAssmtIncludeInBulk(DataTable promoAssmtInclude)
        {
            if (promoAssmtInclude.Rows.Count > 0)
                _DAL.InsertPromoAssmtIncludeInBulk(promoAssmtInclude);
        }

        /// <summary>
        /// Inserts each exclude-assortment row as sent. priceRangeFrom and priceRangeTo become 0
        /// when null here, whereas DeleteInsertPromoAssmtExclude keeps them null. A row with no
        /// price range is therefore written by this method as a range of 0 to 0.
        /// </summary>
        private void UpdatePromoAssmtExclude(DataTable promoAssmtExclude)
        {
            string AssortmentId = string.Empty;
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
            string Cat7 = string.Empty;
            string Cat8 = string.Empty;
            string Desc1 = string.Empty;
            string Desc2 = string.Empty;
            string Desc3 = string.Empty;
            string Desc4 = string.Empty;
            string Desc5 = string.Empty;
            string Desc6 = string.Empty;
            string ItemId = string.Empty;
            string PriceBasis = string.Empty;
            decimal? PriceFrom = 0;
            decimal? PriceTo = 0;
            DateTime? createdDateFrom = null;
            DateTime? createdDateTo = null;

            foreach (DataRow dr in promoAssmtExclude.Rows)
            {
                AssortmentId = VeldeBex.DBValueToCLRConverter.ToString(dr["assortmentId"], "");
                Division = VeldeBex.DBValueToCLRConverter.ToString(dr["division"], "");
                Section = VeldeBex.DBValueToCLRConverter.ToString(dr["section"], "");
                Department = VeldeBex.DBValueToCLRConverter.ToString(dr["department"], "");
                Article = VeldeBex.DBValueToCLRConverter.ToString(dr["article"], "");
                Cat1 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat1"], "");
                Cat2 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat2"], "");
                Cat3 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat3"], "");
                Cat4 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat4"], "");
                Cat5 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat5"], "");
                Cat6 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat6"], "");
                Cat7 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat7"], "");
                Cat8 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat8"], "");
                Desc1 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc1"], "");
                Desc2 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc2"], "");
                Desc3 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc3"], "");
                Desc4 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc4"], "");
                Desc5 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc5"], "");
                Desc6 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc6"], "");
                ItemId = VeldeBex.DBValueToCLRConverter.ToString(dr["itemId"], "");
                PriceBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["priceRangeBasis"], "");
                PriceFrom = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["priceRangeFrom"], 0);
                PriceTo = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["priceRangeTo"], 0);
                createdDateFrom = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["CreationDateFrom"]);
                createdDateTo = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["CreationDateTo"]);



                _DAL.InsertPromoAssmtExclude(AssortmentId, Division, Section, Department, Article, Cat1, Cat2,
                                             Cat3, Cat4, Cat5, Cat6, Cat7, Cat8, Desc1, Desc2, Desc3, Desc4, Desc5, Desc6, ItemId,
                                             PriceBasis, PriceFrom, PriceTo, createdDateFrom, createdDateTo);
            }
        }

        /// <summary>
        /// Writes every Store row through UpdateStore, with the app's current date as
        /// lastModifiedOn. The nullable dates start as DateTime.Now but are overwritten on every
        /// row, so a null LSTDATE, CSTDATE, STARTDATE, GSTINDATE or BILLINGGSTINDATE reaches the
        /// data layer as null. MDISDID and PRICEFACTOR also keep null, and IsGlobalPOSReturnAllowed
        /// becomes 0 when absent.
        /// </summary>
        private void UpdateStore(DataTable store)
        {
            string StoreId = string.Empty;
            string name = string.Empty;
            string shortName = string.Empty;
            string CUID = string.Empty;
            string parentCUID = string.Empty;
            string parentName = string.Empty;
            string modeOfOperation = string.Empty;
            string address = string.Empty;
            string city = string.Empty;
            string district = string.Empty;
            string state = string.Empty;
            string country = string.Empty;
            string std = string.Empty;
            string PIN = string.Empty;
            string officePhone1 = string.Empty;
            string officePhone2 = string.Empty;
            string officePhone3 = string.Empty;
            string residencePhone = string.Empty;
            string mobile = string.Empty;
            string fax = string.Empty;
            string email1 = string.Empty;
            string email2 = string.Empty;
            string website = string.Empty;
            string contactPerson = string.Empty;
            string LSTno = string.Empty;
            DateTime? LSTdate = DateTime.Now;
            string CSTno = string.Empty;
            DateTime? CSTdate = DateTime.Now;
            decimal targetSales = 0;
            int SQFTSize = 0;
            DateTime? startDate = DateTime.Now;
            string taxGroup = string.Empty;
            string priceType = string.Empty;
            decimal? priceFactor = 0;
            string timeZone = string.Empty;
            string siteType = string.Empty;
            string taxGroupId = string.Empty;
            int isCentrallyManaged = 0;
            int isSalesPersonManaged = 0;
            string cINNo = string.Empty;
            String GSTStateCode = string.Empty;
            string gsTINNo = string.Empty;
            DateTime? gstinDate = null;
            string siteDoclIn = string.Empty;
            string legalName = string.Empty;
            string billingLegalName = string.Empty;
            string billingCINNo = string.Empty;
            string billingAddress = string.Empty;
            string billingCity = string.Empty;
            string billingDistrict = string.Empty;
            string billingState = string.Empty;
            string billingCountry = string.Empty;
            string billingSTD = string.Empty;
            string billingPin = string.Empty;
            string billingOfficePhone1 = string.Empty;
            string billingOfficePhone2 = string.Empty;
            string billingOfficePhone3 = string.Empty;
            string billingResidencePhone = string.Empty;
            string billingMobile = string.Empty;
            string billingFax = string.Empty;
            string billingEmail1 = string.Empty;
            string billingEmail2 = string.Empty;
            string billingWebsite = string.Empty;
            string billingContactPerson = string.Empty;
            string billingGSTINNo = string.Empty;
            string billingGSTStateCode = string.Empty;
            DateTime? billingGSTInDate = DateTime.Now;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            int isGlobalPOSReturnAllowed = 0;
            int? mdisdId = null;

            foreach (DataRow dr in store.Rows)
            {
                StoreId = VeldeBex.DBValueToCLRConverter.ToString(dr["STOREID"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                shortName = VeldeBex.DBValueToCLRConverter.ToString(dr["SHORTNAME"], "");
                CUID = VeldeBex.DBValueToCLRConverter.ToString(dr["CUID"], "");
                parentCUID = VeldeBex.DBValueToCLRConverter.ToString(dr["PARENTCUID"], "");
                mdisdId = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["MDISDID"]);
                parentName = VeldeBex.DBValueToCLRConverter.ToString(dr["PARENTNAME"], "");
                modeOfOperation = VeldeBex.DBValueToCLRConverter.ToString(dr["MODEOFOPERATION"], "");
                address = VeldeBex.DBValueToCLRConverter.ToString(dr["ADDRESS"], "");
                city = VeldeBex.DBValueToCLRConverter.ToString(dr["CITY"], "");
                district = VeldeBex.DBValueToCLRConverter.ToString(dr["DISTRICT"], "");
                state = VeldeBex.DBValueToCLRConverter.ToString(dr["STATE"], "");
                country = VeldeBex.DBValueToCLRConverter.ToString(dr["COUNTRY"], "");
                std = VeldeBex.DBValueToCLRConverter.ToString(dr["STD"], "");
                PIN = VeldeBex.DBValueToCLRConverter.ToString(dr["PIN"], "");
                officePhone1 = VeldeBex.DBValueToCLRConverter.ToString(dr["OFFICEPHONE1"], "");
                officePhone2 = VeldeBex.DBValueToCLRConverter.ToString(dr["OFFICEPHONE2"], "");
                officePhone3 = VeldeBex.DBValueToCLRConverter.ToString(dr["OFFICEPHONE3"], "");
                residencePhone = VeldeBex.DBValueToCLRConverter.ToString(dr["RESIDENCEPHONE"], "");
                mobile = VeldeBex.DBValueToCLRConverter.ToString(dr["MOBILE"], "");
                fax = VeldeBex.DBValueToCLRConverter.ToString(dr["FAX"], "");
                email1 = VeldeBex.DBValueToCLRConverter.ToString(dr["EMAIL1"], "");
                email2 = VeldeBex.DBValueToCLRConverter.ToString(dr["EMAIL2"], "");
                website = VeldeBex.DBValueToCLRConverter.ToString(dr["WEBSITE"], "");
                contactPerson = VeldeBex.DBValueToCLRConverter.ToString(dr["CONTACTPERSON"], "");
                LSTno = VeldeBex.DBValueToCLRConverter.ToString(dr["LSTNO"], "");
                LSTdate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["LSTDATE"]);
                CSTno = VeldeBex.DBValueToCLRConverter.ToString(dr["CSTNO"], "");
                CSTdate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["CSTDATE"]);
                targetSales = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["TARGETSALES"], 0);
                SQFTSize = VeldeBex.DBValueToCLRConverter.ToInt(dr["SQFTSIZE"], 0);
                startDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["STARTDATE"]);
                taxGroup = VeldeBex.DBValueToCLRConverter.ToString(dr["TAXGROUP"], "");
                priceType = VeldeBex.DBValueToCLRConverter.ToString(dr["PRICETYPE"], "");
                priceFactor = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["PRICEFACTOR"]);
                timeZone = VeldeBex.DBValueToCLRConverter.ToString(dr["TIMEZONE"], "");
                siteType = VeldeBex.DBValueToCLRConverter.ToString(dr["SITETYPE"], "");
                taxGroupId = VeldeBex.DBValueToCLRConverter.ToString(dr["TAXGROUPID"], "");
                isCentrallyManaged = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISCENTRALLYMANAGED"], 0);
                isSalesPersonManaged = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISSALESPERSONMANAGED"], 0);
                cINNo = VeldeBex.DBValueToCLRConverter.ToString(dr["CINNO"], "");
                GSTStateCode = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTSTATECODE"], "");
                gsTINNo = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTINNO"], "");
                gstinDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["GSTINDATE"]);
                siteDoclIn = VeldeBex.DBValueToCLRConverter.ToString(dr["SITEDOCIN"], "");
                legalName = VeldeBex.DBValueToCLRConverter.ToString(dr["LEGALNAME"], "");
                billingLegalName = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGLEGALNAME"], "");
                billingCINNo = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGCINNO"], "");
                billingAddress = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGADDRESS"], "");
                billingCity = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGCITY"], "");
                billingDistrict = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGDISTRICT"], "");
                billingState = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGSTATE"], "");
                billingCountry = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGCOUNTRY"], "");
                billingSTD = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGSTD"], "");
                billingPin = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGPIN"], "");
                billingOfficePhone1 = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGOFFICEPHONE1"], "");
                billingOfficePhone2 = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGOFFICEPHONE2"], "");
                billingOfficePhone3 = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGOFFICEPHONE3"], "");
                billingResidencePhone = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGRESIDENCEPHONE"], "");
                billingMobile = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGMOBILE"], "");
                billingFax = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGFAX"], "");
                billingEmail1 = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGEMAIL1"], "");
                billingEmail2 = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGEMAIL2"], "");
                billingWebsite = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGWEBSITE"], "");
                billingContactPerson = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGCONTACTPERSON"], "");
                billingGSTINNo = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGGSTINNO"], "");
                billingGSTStateCode = VeldeBex.DBValueToCLRConverter.ToString(dr["BILLINGGSTSTATECODE"], "");
                billingGSTInDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["BILLINGGSTINDATE"]);
                isGlobalPOSReturnAllowed = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsGlobalPOSReturnAllowed"], 0);

                _DAL.UpdateStore(StoreId, name, shortName, CUID, parentCUID, parentName, modeOfOperation,
                                 address, city, district, state, country, std, PIN, officePhone1,
                                 officePhone2, officePhone3, residencePhone, mobile, fax, email1,
                                 email2, website, contactPerson, LSTno, LSTdate, CSTno, CSTdate,
                                 targetSales, SQFTSize, startDate, taxGroup, lastModifiedOn, priceType, priceFactor,
                                 timeZone, siteType, taxGroupId, isCentrallyManaged, isSalesPersonManaged,
                                 cINNo, GSTStateCode, gsTINNo, gstinDate, siteDoclIn, legalName,
                                 billingLegalName, billingCINNo, billingAddress, billingCity, billingDistrict,
                                 billingState, billingCountry, billingSTD, billingPin,
                                 billingOfficePhone1, billingOfficePhone2, billingOfficePhone3,
                                 billingResidencePhone, billingMobile, billingFax, billingEmail1,
                                 billingEmail2, billingWebsite, billingContactPerson, billingGSTINNo,
                                 billingGSTStateCode, billingGSTInDate, mdisdId, isGlobalPOSReturnAllowed);
            }

        }

        /// <summary>
        /// First extincts local sources missing from the incoming table, then writes each incoming
        /// source with its own ISEXTINCT value, tax and trade groups, transit route, return
        /// price-list settings and GST fields. INCLUDETAXINCOST and ReturnPriceListCode keep null
        /// when absent.
        /// </summary>
        private void UpdateStoreReplnSource(DataTable storeReplnSource, DataTable priceList, DataTable priceListAssortments)
        {

            string StoreReplnSourceId = string.Empty;
            string Name = string.Empty;
            string Address = string.Empty;
            string city = string.Empty;
            string PIN = string.Empty;
            string OfficePhone1 = string.Empty;
            string OfficePhone2 = string.Empty;
            string OfficePhone3 = string.Empty;
            string ResidencePhone = string.Empty;
            string Mobile = string.Empty;
            string Fax = string.Empty;
            string Email1 = string.Empty;
            string TaxGroup = string.Empty;
            int IsExtinct = 0;
            int? includeTaxInCost = null;
            string CSTno = string.Empty;
            string LSTno = string.Empty;
            DateTime currDate = AppContext.CurrentDate;
            string siteType = string.Empty;
            int formApplicable = 0;
            string TransitViaStoreReplnSourceId = string.Empty;
            int StrictlyFollowTransitRoute = 0;
            string taxGroupId = string.Empty;
            string tradeGroupId = string.Empty;
            string ReturnRateBasis = string.Empty;
            int? ReturnPriceListCode = null;
            string shortName = string.Empty;
            string packetCreationMode = string.Empty;
            string GSTStateCode = string.Empty;
            string gsTINNo = string.Empty;
            DateTime? gstINDate = null;

            // Runs before the loop and affects only ids absent from the incoming table, so the
            // sources about to be updated are not extincted here. If the incoming table is empty,
            // every local source is extincted.
            ExtinctReplenishmentSource(storeReplnSource);

            foreach (DataRow dr in storeReplnSource.Rows)
            {
                StoreReplnSourceId = VeldeBex.DBValueToCLRConverter.ToString(dr["STOREREPLNSOURCEID"], "");
                Name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                Address = VeldeBex.DBValueToCLRConverter.ToString(dr["Address"], "");
                city = VeldeBex.DBValueToCLRConverter.ToString(dr["CITY"], "");
                PIN = VeldeBex.DBValueToCLRConverter.ToString(dr["PIN"], "");
                OfficePhone1 = VeldeBex.DBValueToCLRConverter.ToString(dr["OFFICEPHONE1"], "");
                OfficePhone2 = VeldeBex.DBValueToCLRConverter.ToString(dr["OFFICEPHONE2"], "");
                OfficePhone3 = VeldeBex.DBValueToCLRConverter.ToString(dr["OFFICEPHONE3"], "");
                ResidencePhone = VeldeBex.DBValueToCLRConverter.ToString(dr["RESIDENCEPHONE"], "");
                Mobile = VeldeBex.DBValueToCLRConverter.ToString(dr["MOBILE"], "");
                Fax = VeldeBex.DBValueToCLRConverter.ToString(dr["FAX"], "");
                Email1 = VeldeBex.DBValueToCLRConverter.ToString(dr["EMAIL1"], "");
                TaxGroup = VeldeBex.DBValueToCLRConverter.ToString(dr["TaxGroup"], "");
                IsExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);
                includeTaxInCost = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["INCLUDETAXINCOST"]);
                CSTno = VeldeBex.DBValueToCLRConverter.ToString(dr["CSTNO"], "");
                LSTno = VeldeBex.DBValueToCLRConverter.ToString(dr["LSTNO"], "");
                siteType = VeldeBex.DBValueToCLRConverter.ToString(dr["SITETYPE"], "");
                formApplicable = VeldeBex.DBValueToCLRConverter.ToInt(dr["FORMAPPLICABLE"], 0);
                TransitViaStoreReplnSourceId = VeldeBex.DBValueToCLRConverter.ToString(dr["TransitViaStoreReplnSourceId"], "");
                StrictlyFollowTransitRoute = VeldeBex.DBValueToCLRConverter.ToInt(dr["StrictlyFollowTransitRoute"], 0);
                taxGroupId = VeldeBex.DBValueToCLRConverter.ToString(dr["TAXGROUPID"], "");
                tradeGroupId = VeldeBex.DBValueToCLRConverter.ToString(dr["TRADEGROUPID"], "");
                ReturnRateBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["ReturnRateBasis"], "");
                ReturnPriceListCode = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["ReturnPriceListCode"]);
                shortName = VeldeBex.DBValueToCLRConverter.ToString(dr["ShortName"], "");
                packetCreationMode = VeldeBex.DBValueToCLRConverter.ToString(dr["PACKETCREATIONMODE"], "");
                GSTStateCode = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTSTATECODE"], "");
                gsTINNo = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTINNO"], "");
                gstINDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["GSTINDATE"]);
                _DAL.UpdateReplnSource(StoreReplnSourceId, Name, Address, city, PIN,
                                       OfficePhone1, OfficePhone2, OfficePhone3, ResidencePhone, Mobile, Fax, Email1,
                                       TaxGroup, IsExtinct, currDate, includeTaxInCost, CSTno, LSTno, siteType,
                                       formApplicable, TransitViaStoreReplnSourceId, StrictlyFollowTransitRoute,
                                       taxGroupId, tradeGroupId, ReturnRateBasis, ReturnPriceListCode, 
                                       shortName, packetCreationMode, GSTStateCode, gsTINNo, gstINDate);
            }
        }

        /// <summary>
        /// Copies policy values onto the app settings flagged IsPolicyDriven = 1. For each such
        /// setting it looks up the master policy with the same short code, skips the setting when
        /// no policy exists, and otherwise writes the policy's Value as a string, with
        /// lastModifiedBy 0 and the current app date.
        /// </summary>
        private void UpdatePolicyDrivenAppSettings()
        {
            string AppSettingShortCode = string.Empty;
            object objValue = null;
            DateTime currDate = AppContext.CurrentDate;
            int lastModifiedBy = 0;
            DataSet dsAppSettings = _DAL.GetAppSetting(null, new FilterCriteria("IsPolicyDriven = 1"), null);

            Logger.Log(LogLevels.logINFO, string.Format("DXSitePublishHandler: Updating AppSettings scheduler data...", new object[] { }), true);

            foreach (DataRow drAppSetting in dsAppSettings.Tables[0].Rows)
            {

                AppSettingShortCode = VeldeBex.DBValueToCLRConverter.ToString(drAppSetting["AppSettingShortCode"], "");
                DataSet ds = _DAL.GetMasterPolicy(AppSettingShortCode);
                // A setting whose short code has no matching master policy keeps its current
                // value.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    continue;
                }
                objValue = ds.Tables[0].Rows[0]["Value"];
                _DAL.UpdateAppSettingValue(AppSettingShortCode, DBValueToCLRConverter.ToString(objValue, ""), currDate, lastModifiedBy);
            }
        }

        /// <summary>
        /// Runs in two passes. First, each stored layout that was sent by the parent is removed
        /// when no incoming row has its ParentLayoutId. Then every incoming layout is upserted. An
        /// incoming row with empty LayoutData throws before its own upsert, after this call's
        /// removals and any earlier upserts have already been written.
        /// </summary>
        private void UpsertPivoteReportLayouts(DataTable reportLayouts)
        {
            int parentLayoutId = 0;
            string SubCategory = string.Empty;
            string layoutName = string.Empty;
            string layoutData = string.Empty;
            string pageOrientation = string.Empty;
            string pageSize = string.Empty;
            int showGraph = 0;
            string strchartlayoutdata = string.Empty;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            DataSet dsParentLayouts = _DAL.GetAllReportLayoutsSentByParent();

            foreach (DataRow drParentLayout in dsParentLayouts.Tables[0].Rows)
            {
                // A stored layout with ParentLayoutId 12 survives only if the filter
                // "ParentLayoutId = 12" matches an incoming row. The id is converted to int before
                // it goes into the filter, so a null id becomes 0.
                DataRow[] drs = reportLayouts.Select("ParentLayoutId = " + VeldeBex.DBValueToCLRConverter.ToInt(drParentLayout["ParentLayoutId"], 0));
                if (drs.Length == 0)
                    _DAL.RemoveParentLayout(VeldeBex.DBValueToCLRConverter.ToInt(drParentLayout["ParentLayoutId"], 0));
            }

            foreach (DataRow dr in reportLayouts.Rows)
            {
                parentLayoutId = VeldeBex.DBValueToCLRConverter.ToInt(dr["ParentLayoutId"], 0);
                SubCategory = VeldeBex.DBValueToCLRConverter.ToString(dr["SubCategory"], "");
                layoutName = VeldeBex.DBValueToCLRConverter.ToString(dr["LayoutName"], "");
                layoutData = VeldeBex.DBValueToCLRConverter.ToString(dr["LayoutData"], "");
                pageOrientation = VeldeBex.DBValueToCLRConverter.ToString(dr["PageOrientation"], "");
                pageSize = VeldeBex.DBValueToCLRConverter.ToString(dr["PageSize"], "");
                showGraph = VeldeBex.DBValueToCLRConverter.ToInt(dr["ShowGraph"], 0);
                strchartlayoutdata = VeldeBex.DBValueToCLRConverter.ToString(dr["ChartLayoutData"], "");

                // Provided the Layout data is valid
                if (string.IsNullOrEmpty(layoutData))
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_LayoutDataNotAvailable"), SubCategory, layoutName));

                _DAL.UpsertPivotReportLayout(
                    parentLayoutId,
                    SubCategory,
                    layoutName,
                    layoutData,
                    pageOrientation,
                    pageSize, lastModifiedOn, showGraph, strchartlayoutdata);
            }
        }

        /// <summary>
        /// Posts each stock row as an OPENING entry dated entryDocDate, with a null entry document
        /// id and an empty description. currDate is taken once at the start and shared by all rows.
        /// Quantity, rate and amount become 0 when null, and each Post call covers one item at one
        /// stock point.
        /// </summary>
        private void InsertOpeningStock(DateTime entryDocDate, DataTable stock)
        {
            int? entryDocId = null;
            int detailEntryId = 0;
            string mode = "OPENING";
            string itemId = string.Empty;
            decimal onhandQty = 0;
            decimal amount = 0;
            decimal rate = 0;
            int isInventoryItem = 0;
            int stockPointId = 0;
            string desc = string.Empty;
            DateTime currDate = DateTime.Now;

            foreach (DataRow dr in stock.Rows)
            {
                detailEntryId = VeldeBex.DBValueToCLRConverter.ToInt(dr["DETAILENTRYID"], 0);
                itemId = VeldeBex.DBValueToCLRConverter.ToString(dr["ITEMID"], "");
                stockPointId = VeldeBex.DBValueToCLRConverter.ToInt(dr["STOCKPOINTID"], 0);
                onhandQty = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["QTY"], 0);
                rate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["RATE"], 0);
                amount = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["AMOUNT"], 0);
                // ISINVENTORYITEM is passed on as the item's inventory flag.
                isInventoryItem = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISINVENTORYITEM"], 0);

                InventoryPostModel.Post(StockEntryTypes.OPENING, entryDocId,
                    mode, entryDocDate, detailEntryId, stockPointId,
                    itemId, isInventoryItem, onhandQty, amount, rate, desc, currDate);
            }
        }

        /// <summary>
        /// A null table returns. For each row, the method checks whether LayoutId already exists
        /// locally and then updates or inserts it. LayoutData is binary: it is cast straight to a
        /// byte array when not DBNull and passed as null otherwise. TEXTREPORTPAGEBREAKAT stays
        /// null when absent.
        /// </summary>
        private void UpsertReportLayouts(DataTable ReportLayouts)
        {
            if (ReportLayouts == null)
                return;
            int layoutId = 0;
            string layouttName = string.Empty;
            byte[] printingImage = null;
            string printingMode = string.Empty;
            string layoutOwner = string.Empty;
            string strDLLName = string.Empty;
            string strClassName = string.Empty;
            string category = string.Empty;
            int extinct = 0;
            string strPrintingVersion = string.Empty;
            int resultValue = 0;
            string strReportType = string.Empty;
            int? PageBreakCharacters = null;
            foreach (DataRow dr in ReportLayouts.Rows)
            {
                layoutId = VeldeBex.DBValueToCLRConverter.ToInt(dr["LayoutId"], 0);
                layouttName = VeldeBex.DBValueToCLRConverter.ToString(dr["LayoutName"], "");
                strReportType = VeldeBex.DBValueToCLRConverter.ToString(dr["ReportType"], "");
                // Reset for each row so that a row with null LayoutData does not carry the
                // previous row's image forward.
                printingImage = null;
                if (dr["LayoutData"] != System.DBNull.Value)
                    printingImage = (byte[])dr["LayoutData"];
                printingMode = VeldeBex.DBValueToCLRConverter.ToString(dr["PrintingMode"], "");
                layoutOwner = VeldeBex.DBValueToCLRConverter.ToString(dr["LayoutOwner"], "");
                category = VeldeBex.DBValueToCLRConverter.ToString(dr["Category"], "");
                extinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["Extinct"], 0);
                strDLLName = VeldeBex.DBValueToCLRConverter.ToString(dr["TextReportDLLName"], "");
                strClassName = VeldeBex.DBValueToCLRConverter.ToString(dr["TextReportClassName"], "");
                strPrintingVersion = VeldeBex.DBValueToCLRConverter.ToString(dr["PrintingVersion"], "");
                PageBreakCharacters = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["TEXTREPORTPAGEBREAKAT"]);
                // Any row returned for this LayoutId selects the update branch; no rows selects
                // the insert branch.
                resultValue = _DAL.GetReportLayout(layoutId).Tables[0].Rows.Count;

                if (resultValue > 0)
                    _DAL.UpdateReportLayouts(layoutId, layouttName, strReportType, printingImage, printingMode, layoutOwner, strDLLName, strClassName, category, strPrintingVersion, extinct, PageBreakCharacters);
                else
                    _DAL.InsertReportLayouts(layoutId, layouttName, strReportType, printingImage, printingMode, layoutOwner, strDLLName, strClassName, category, strPrintingVersion, extinct, PageBreakCharacters);
            }
        }

        /// <summary>
        /// Deletes every replenishment-source term. HandleEvent calls it right before
        /// InsertStoreReplnSourceTerm, so the pair replaces the full set of terms.
        /// </summary>
        private void DeleteStoreReplnSourceTerm()
        {
            _DAL.DeleteStoreReplenishmentSourceTerm();
        }

        /// <summary>
        /// Inserts each term as sent, with STOREREPLNSOURCEID as the first argument and its
        /// operation level, display order, charge, factor, basis, sign, formula, tax flag and
        /// source. Numbers become 0 when null.
        /// </summary>
        private void InsertStoreReplnSourceTerm(DataTable StoreReplnSourceTerm)
        {
            string storeReplnSourceTermsId = string.Empty;
            string operationLevel = string.Empty;
            int displayOrder = 0;
            string chargeId = string.Empty;
            decimal factor = 0;
            string basis = string.Empty;
            string sign = string.Empty;
            string formula = string.Empty;
            int isTax = 0;
            string source = string.Empty;


            foreach (DataRow dr in StoreReplnSourceTerm.Rows)
            {
                storeReplnSourceTermsId = VeldeBex.DBValueToCLRConverter.ToString(dr["STOREREPLNSOURCEID"], "");
                operationLevel = VeldeBex.DBValueToCLRConverter.ToString(dr["OPERATIONLEVEL"], "");
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                chargeId = VeldeBex.DBValueToCLRConverter.ToString(dr["CHARGEID"], "");
                factor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["FACTOR"], 0);
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["BASIS"], "");
                sign = VeldeBex.DBValueToCLRConverter.ToString(dr["SIGN"], "");
                formula = VeldeBex.DBValueToCLRConverter.ToString(dr["FORMULA"], "");
                isTax = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISTAX"], 0);
                source = VeldeBex.DBValueToCLRConverter.ToString(dr["SOURCE"], "");

                _DAL.InsertStoreReplenishmentSourceTerm(storeReplnSourceTermsId, operationLevel, displayOrder,
                                chargeId, factor, basis, sign, formula, isTax, source);
            }
        }

        /// <summary>
        /// Reads EnforcedVersion from the first row only. A null table or an empty table returns
        /// without writing, and further rows are ignored.
        /// </summary>
        private void UpdateSysInfo(DataTable sysInfo)
        {
            if (sysInfo == null)
                return;

            if (sysInfo.Rows.Count == 0)
                return;

            string strEnforceVersion = string.Empty;

            strEnforceVersion = VeldeBex.DBValueToCLRConverter.ToString(sysInfo.Rows[0]["EnforcedVersion"], "");
            _DAL.UpdateEnforcedVersionInSysInfo(strEnforceVersion);
        }

        /// <summary>
        /// A null plan table returns. Each plan is looked up by its parent id. A new plan is
        /// inserted, and its generated AUDITPLANID comes back through the out parameter. An
        /// existing plan keeps its stored id, has its assortments deleted and its header updated.
        /// In both cases the assortments for that parent id are then inserted from
        /// auditPlanAssortments, so an existing plan ends with exactly the incoming assortment
        /// rows.
        /// </summary>
        private void UpsertAuditPlan(DataTable auditPlan, DataTable auditPlanAssortments)
        {
            if (auditPlan == null)
                return;

            string auditPlanParentId = string.Empty;
            string auditplanName = string.Empty;
            string assortmentType = string.Empty;
            string auditPlanBasis = string.Empty;
            string auditPlanMode = string.Empty;
            int postStock = 0;
            int isMandatory = 0;
            DateTime CurrDate = AppContext.CurrentDate;

            int auditPlanId = 0;

            foreach (DataRow drAuditPlan in auditPlan.Rows)
            {
                auditPlanParentId = VeldeBex.DBValueToCLRConverter.ToString(drAuditPlan["PARENTID"], "");
                auditplanName = VeldeBex.DBValueToCLRConverter.ToString(drAuditPlan["AUDITPLANNAME"], "");
                assortmentType = VeldeBex.DBValueToCLRConverter.ToString(drAuditPlan["ASSORTMENTTYPE"], "");
                auditPlanBasis = VeldeBex.DBValueToCLRConverter.ToString(drAuditPlan["AUDITPLANBASIS"], "");
                auditPlanMode = VeldeBex.DBValueToCLRConverter.ToString(drAuditPlan["AUDITPLANMODE"], "");
                postStock = VeldeBex.DBValueToCLRConverter.ToInt(drAuditPlan["POSTSTOCK"], 0);
                isMandatory = VeldeBex.DBValueToCLRConverter.ToInt(drAuditPlan["ISMANDATORY"], 0);

                DataSet ds = _DAL.GetAuditPlan(auditPlanParentId);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    _DAL.InsertAuditPlan(auditPlanParentId, auditplanName, assortmentType, auditPlanBasis, auditPlanMode, postStock, isMandatory, CurrDate, out auditPlanId);

                    // The filter quotes the parent id. If no assortment rows match, an empty array
                    // comes back and no assortments are inserted for the new plan.
                    InsertAuditPlanAssortments(auditPlanAssortments.Select("AUDITPLANPARENTID = '" + auditPlanParentId + "'"), auditPlanId);
                }
                else
                {
                    auditPlanId = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["AUDITPLANID"], 0);
                    _DAL.DeleteAuditPlanAssortments(auditPlanParentId);
                    _DAL.UpdateAuditPlan(auditPlanParentId, auditplanName, assortmentType, auditPlanBasis, auditPlanMode, postStock, isMandatory, CurrDate);

                    InsertAuditPlanAssortments(auditPlanAssortments.Select("AUDITPLANPARENTID = '" + auditPlanParentId + "'"), auditPlanId);
                }
            }
        }

        /// <summary>
        /// Writes each selected row under the local auditPlanId, together with the parent id read
        /// from the row itself. A null array returns at once, and an empty array writes nothing.
        /// </summary>
        private void InsertAuditPlanAssortments(DataRow[] dRowAssortments, int auditPlanId)
        {
            if (dRowAssortments == null)
                return;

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

            foreach (DataRow drAssortmentItem in dRowAssortments)
            {
                auditPlanParentId = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["AUDITPLANPARENTID"], "");
                division = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["DIVISION"], "");
                section = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["SECTION"], "");
                department = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["DEPARTMENT"], "");
                article = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["article"], "");
                cat1 = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["CAT1"], "");
                cat2 = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["CAT2"], "");
                cat3 = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["CAT3"], "");
                cat4 = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["CAT4"], "");
                cat5 = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["CAT5"], "");
                cat6 = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["CAT6"], "");
                itemId = VeldeBex.DBValueToCLRConverter.ToString(drAssortmentItem["ITEMID"], "");

                _DAL.InsertAuditPlanAssortments(auditPlanId,
                                                auditPlanParentId,
                                                division,
                                                section,
                                                department,
                                                article,
                                                cat1,
                                                cat2,
                                                cat3,
                                                cat4,
                                                cat5,
                                                cat6,
                                                itemId);
            }
        }

        /// <summary>
        /// Driven by the Discount table, not the block list. For each discount, the stored block
        /// list is deleted and then the block-list rows with that DiscountId are inserted. A
        /// discount sent with no block-list rows ends up with none, and block-list rows whose
        /// DiscountId is not in Discount are not written.
        /// </summary>
        private void UpsertDiscountBlockList(DataTable discountBlocklist, DataTable discount)
        {
            foreach (DataRow dr in discount.Rows)
            {
                string discountId = VeldeBex.DBValueToCLRConverter.ToString(dr["DiscountId"], "");

                DeleteDiscountBlockList(discountId);

                // Selects the block-list rows for this discount by quoted DiscountId. An empty
                // selection leaves the discount with an empty block list after the delete above.
                DataRow[] drAssort = discountBlocklist.Select("DiscountId = '" + discountId + "'");
                foreach (DataRow drList in drAssort)
                {
                    string discountBlockListId = VeldeBex.DBValueToCLRConverter.ToString(drList["DiscountBlockListId"], "");
                    string division = VeldeBex.DBValueToCLRConverter.ToString(drList["Division"], "");
                    string section = VeldeBex.DBValueToCLRConverter.ToString(drList["Section"], "");
                    string department = VeldeBex.DBValueToCLRConverter.ToString(drList["Department"], "");
                    string article = VeldeBex.DBValueToCLRConverter.ToString(drList["Article"], "");
                    string cat1 = VeldeBex.DBValueToCLRConverter.ToString(drList["Cat1"], "");
                    string cat2 = VeldeBex.DBValueToCLRConverter.ToString(drList["Cat2"], "");
                    string cat3 = VeldeBex.DBValueToCLRConverter.ToString(drList["Cat3"], "");
                    string cat4 = VeldeBex.DBValueToCLRConverter.ToString(drList["Cat4"], "");
                    string cat5 = VeldeBex.DBValueToCLRConverter.ToString(drList["Cat5"], "");
                    string cat6 = VeldeBex.DBValueToCLRConverter.ToString(drList["Cat6"], "");
                    string desc1 = VeldeBex.DBValueToCLRConverter.ToString(drList["Desc1"], "");
                    string desc2 = VeldeBex.DBValueToCLRConverter.ToString(drList["Desc2"], "");
                    string desc3 = VeldeBex.DBValueToCLRConverter.ToString(drList["Desc3"], "");
                    string desc4 = VeldeBex.DBValueToCLRConverter.ToString(drList["Desc4"], "");
                    string desc5 = VeldeBex.DBValueToCLRConverter.ToString(drList["Desc5"], "");
                    string desc6 = VeldeBex.DBValueToCLRConverter.ToString(drList["Desc6"], "");
                    string itemId = VeldeBex.DBValueToCLRConverter.ToString(drList["ItemId"], "");

                    _DAL.InsertDiscountBlockList(discountBlockListId,
                                                discountId,
                                                division,
                                                section,
                                                department,
                                                article,
                                                cat1,
                                                cat2,
                                                cat3,
                                                cat4,
                                                cat5,
                                                cat6,
                                                desc1,
                                                desc2,
                                                desc3,
                                                desc4,
                                                desc5,
                                                desc6,
                                                itemId);
                }
            }
        }

        private void DeleteDiscountBlockList(string discountId)
        {
            _DAL.DeleteDiscountBlockList(discountId);
        }

        /// <summary>
        /// Marks every stored tax whose TaxId does not appear in the incoming table as extinct,
        /// with flag 1 and the app's current date. An empty incoming table therefore extincts every
        /// stored other-tax.
        /// </summary>
        private void ExtinctOtherTax(DataTable VATEventData)
        {
            DataSet dsOtherTax = _DAL.GetOtherTax();
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in dsOtherTax.Tables[0].Rows)
            {
                string taxId = VeldeBex.DBValueToCLRConverter.ToString(dr["TaxId"], "");
                // Example: a stored tax T1 stays active only if the filter "TaxId ='T1'" matches
                // at least one incoming row.
                if (VATEventData.Select("TaxId ='" + taxId + "'").Length == 0)
                    _DAL.ExtinctOtherTax(taxId, 1, currDate);
            }
        }

        /// <summary>
        /// Like UpdateVAT, deletes each incoming tax's ranges before upserting the tax. currDate is
        /// re-read from DateTime.Now on every row rather than taken from the app date. A null
        /// EFFECTIVEDATE falls back to the app's current date, and a null RANGEAPPL becomes 0.
        /// </summary>
        private void UpdateOtherTax(DataTable OtherTax)
        {
            string TaxId = string.Empty;
            string code = string.Empty;
            string name = string.Empty;
            string description = string.Empty;
            DateTime effectiveDate;
            decimal rate = 0;
            int IsExtinct = 0;
            DateTime currDate = DateTime.Now;
            int RangeAppl;
            string basis = string.Empty;
            int Formapplicable = 0;
            string taxGroupId = string.Empty;
            string tradeGroupId = string.Empty;

            foreach (DataRow dr in OtherTax.Rows)
            {
                TaxId = VeldeBex.DBValueToCLRConverter.ToString(dr["TAXID"], "");
                code = VeldeBex.DBValueToCLRConverter.ToString(dr["TAXCODE"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                description = VeldeBex.DBValueToCLRConverter.ToString(dr["DESCRIPTION"], "");
                effectiveDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["EFFECTIVEDATE"], AppContext.CurrentDate);
                rate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["RATE"], 0);
                IsExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);
                currDate = DateTime.Now;
                RangeAppl = VeldeBex.DBValueToCLRConverter.ToInt(dr["RANGEAPPL"], 0);
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["BASIS"], "");
                Formapplicable = VeldeBex.DBValueToCLRConverter.ToInt(dr["FORMAPPLICABLE"], 0);
                taxGroupId = VeldeBex.DBValueToCLRConverter.ToString(dr["TAXGROUPID"], "");
                tradeGroupId = VeldeBex.DBValueToCLRConverter.ToString(dr["TRADEGROUPID"], "");
                _DAL.DeleteOtherTaxRange(TaxId);
                _DAL.UpsertOtherTax(TaxId, code, name, description, effectiveDate, rate, IsExtinct,
                                     currDate, RangeAppl, basis, Formapplicable,taxGroupId, tradeGroupId);
            }
        }

        /// <summary>
        /// Plain inserts that rely on UpdateOtherTax having just deleted the ranges of every tax in
        /// OtherTax. Bounds and rate stay null when the source column is null.
        /// </summary>
        private void InsertOtherTaxRange(DataTable OtherTaxRange)
        {

            string TaxId = string.Empty;
            string Description = string.Empty;
            decimal? RangeFrom = null;
            decimal? RangeTo = null;
            decimal? Rate = null;

            foreach (DataRow dr in OtherTaxRange.Rows)
            {
                TaxId = VeldeBex.DBValueToCLRConverter.ToString(dr["TAXID"], "");
                Description = VeldeBex.DBValueToCLRConverter.ToString(dr["RANGEDESC"], "");
                RangeFrom = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["RANGEFROM"]);
                RangeTo = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["RANGETO"]);
                Rate = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["RATE"]);
                _DAL.InsertOtherTaxRange(TaxId,
                                         Description,
                                         RangeFrom,
                                         RangeTo,
                                         Rate);
            }
        }

        /// <summary>
        /// Marks every stored replenishment source whose id is missing from the incoming table as
        /// extinct, with flag 1 and the app's current date. Ids found in the table are left for the
        /// upsert loop.
        /// </summary>
        private void ExtinctReplenishmentSource(DataTable storeReplnSource)
        {
            DataSet dsReplenishmentSource = _DAL.GetReplenishmentSource();
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in dsReplenishmentSource.Tables[0].Rows)
            {
                string storeReplnSourceId = VeldeBex.DBValueToCLRConverter.ToString(dr["StoreReplnSourceId"], "");
                // Matches on the quoted STOREREPLNSOURCEID. No match means the stored source was
                // not sent in this event.
                if (storeReplnSource.Select("STOREREPLNSOURCEID='" + storeReplnSourceId + "'").Length == 0)
                    _DAL.ExtictReplenishmentSource(storeReplnSourceId, 1, currDate);
            }
        }


        /// <summary>
        /// Reads the locally available price lists, then returns without changes when the incoming
        /// table is empty, so an empty PriceList table extincts nothing. ExtinctOtherTax behaves
        /// the other way. Otherwise each stored list whose PriceListId is missing from the incoming
        /// rows is recorded in _priceListsToBeAffected and then extincted.
        /// </summary>
        private void ExtinctPriceLists(DataTable priceLists)
        {
            DataTable dtStorePriceLists = _DAL.GetLocallyAvailablePriceLists(null);
            DateTime currDate = AppContext.CurrentDate;
            if (priceLists.Rows.Count == 0) return;
            foreach (DataRow dr in dtStorePriceLists.Rows)
            {
                int priceListId = VeldeBex.DBValueToCLRConverter.ToInt(dr["PriceListId"], 0);
                // Example: with stored lists 3, 5 and 7 and incoming lists 3 and 7, the filter
                // "PriceListId = 5" matches nothing, so 5 is recorded and extincted.
                if (priceLists.Select("PriceListId = " + priceListId).Length == 0)
                {
                    _priceListsToBeAffected.Add(priceListId);
                    _DAL.ExtinctPriceList(priceListId, 1, currDate);
                }

            }
        }

        /// <summary>
        /// Clears the affected-id buffer, extincts stored lists missing from the incoming table,
        /// then upserts each incoming list and records its id. After the call the buffer holds the
        /// extincted ids followed by the incoming ids, which InsertPriceListAssortments reads next.
        /// DiscountFactor keeps null when absent, and LastModifiedOn is passed through as nullable.
        /// </summary>
        public void UpsertPriceLists(DataTable priceLists)
        {
            // Clearing here stops ids left over from an earlier event on the same handler instance
            // from reaching this event's assortment delete.
            _priceListsToBeAffected.Clear();
            ExtinctPriceLists(priceLists);
           
            foreach (DataRow dr in priceLists.Rows)
            {
                int priceListId = VeldeBex.DBValueToCLRConverter.ToInt(dr["PriceListId"], 0);
                string priceListName = VeldeBex.DBValueToCLRConverter.ToString(dr["PriceListName"], "");
                string remarks = VeldeBex.DBValueToCLRConverter.ToString(dr["Remarks"], "");
                DateTime? lastModifiedOn = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["LastModifiedOn"]);
                string priceType = VeldeBex.DBValueToCLRConverter.ToString(dr["PriceType"], "");
                string discMode = VeldeBex.DBValueToCLRConverter.ToString(dr["DiscountMode"], "");
                string inclTax = VeldeBex.DBValueToCLRConverter.ToString(dr["IncludeTaxInDiscount"], "");
                string discBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["DiscountBasis"], "");
                decimal? discFactor = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["DiscountFactor"]);
                // Read with the non-nullable converter, so a null MultiplesOf becomes 0 even
                // though the variable itself is nullable.
                decimal? multiplesOf = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["MultiplesOf"], 0);
                string roundLimit = VeldeBex.DBValueToCLRConverter.ToString(dr["RoundLimit"], "");
                string taxRateBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["TaxRateBasis"], "");
                int isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                _priceListsToBeAffected.Add(priceListId);

                _DAL.UpsertPriceLists(priceListId, priceListName, remarks, lastModifiedOn, priceType,
                                      discMode, inclTax, discBasis, discFactor, multiplesOf, roundLimit,
                                      taxRateBasis, isExtinct);
            }
        }

        /// <summary>
        /// Deletes every stored assortment of the affected lists with a single filter, then inserts
        /// all incoming assortment rows. When the buffer is empty, because UpsertPriceLists has not
        /// run or had nothing to record, no delete happens and rows are only added.
        /// </summary>
        public void InsertPriceListAssortments(DataTable priceListAssortments)
        {
            string deletePriceListWhere = "PriceListId in ({0})";
            string priceListIds = string.Empty;

            if (_priceListsToBeAffected.Count > 0)
            {
                foreach (int priceListId in _priceListsToBeAffected)
                {
                    // Builds a comma-separated list: ids 3, 5 and 7 give "3,5,7,". Duplicate ids
                    // are not removed; they just repeat inside the IN list.
                    priceListIds += priceListId + ",";
                }
                // Removes the trailing comma, turning "3,5,7," into "3,5,7", so the format below
                // gives "PriceListId in (3,5,7)". The enclosing Count check means at least one
                // comma is always present here.
                priceListIds = priceListIds.Remove(priceListIds.LastIndexOf(","));
                deletePriceListWhere = string.Format(deletePriceListWhere, priceListIds);
                _DAL.DeletePriceListAssortments(deletePriceListWhere);
            }
            foreach (DataRow dr in priceListAssortments.Rows)
            {
                int priceListAssortmentId = VeldeBex.DBValueToCLRConverter.ToInt(dr["PriceListAssortmentId"], 0);
                int priceListId = VeldeBex.DBValueToCLRConverter.ToInt(dr["PriceListId"], 0);
                string division = VeldeBex.DBValueToCLRConverter.ToString(dr["Division"], "");
                string section = VeldeBex.DBValueToCLRConverter.ToString(dr["Section"], "");
                string department = VeldeBex.DBValueToCLRConverter.ToString(dr["Department"], "");
                string article = VeldeBex.DBValueToCLRConverter.ToString(dr["Article"], "");
                string cat1 = VeldeBex.DBValueToCLRConverter.ToString(dr["Cat1"], "");
                string cat2 = VeldeBex.DBValueToCLRConverter.ToString(dr["Cat2"], "");
                string cat3 = VeldeBex.DBValueToCLRConverter.ToString(dr["Cat3"], "");
                string cat4 = VeldeBex.DBValueToCLRConverter.ToString(dr["Cat4"], "");
                string cat5 = VeldeBex.DBValueToCLRConverter.ToString(dr["Cat5"], "");
                string cat6 = VeldeBex.DBValueToCLRConverter.ToString(dr["Cat6"], "");
                DateTime? dateFrom = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["DateFrom"]);
                DateTime? dateTo = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["DateTo"]);
                decimal discountFactor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["DiscountFactor"], 0);
                string itemId = VeldeBex.DBValueToCLRConverter.ToString(dr["ItemId"], "");
                string exceptionBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["ExceptionBasis"], "");
                decimal? priceFrom = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["PriceFrom"]);
                decimal? priceTo = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["PriceTo"]);
                decimal? priority = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["Priority"]);

                _DAL.InsertPriceListAssortment(priceListAssortmentId, priceListId, division, section, department, article, cat1, cat2, cat3, cat4, cat5,
                                    cat6, dateFrom, dateTo, discountFactor,
                                    itemId, exceptionBasis, priceFrom, priceTo, priority);
            }
        }

        /// <summary>
        /// Delegates the removal of the current user-management data to the data layer. HandleEvent
        /// calls this before the policy, role and menu inserts.
        /// </summary>
        private void DeleteUserManagementData()
        {
            _DAL.DeleteUserManagementData();
        }

        /// <summary>
        /// Upserts each incoming user and passes a fixed 1 after roleId. It then extincts every
        /// stored user whose UserName is not in the incoming table. The only call, in HandleEvent,
        /// happens only when AppUser has rows, so this extinct pass does not run against an empty
        /// table. LastPassChangedOn is passed as a string, empty when null.
        /// </summary>
        private void upsertUser(DataTable appuser)
        {
            string username, fname;
            string password;
            int isactive, isextinct;
            string EmpNo;
            string address;
            string address2;
            string address3;
            string City = string.Empty;
            string district = string.Empty;
            string state = string.Empty;
            string country = string.Empty;
            string std;
            string PIN;
            string phone1;
            string phone2;
            string mobile;
            string email;
            string remarks;
            int roleId;
            string lastPasswordChangedOn = string.Empty;

            foreach (DataRow dr in appuser.Rows)
            {
                username = VeldeBex.DBValueToCLRConverter.ToString(dr["UserName"], "");
                fname = VeldeBex.DBValueToCLRConverter.ToString(dr["FullName"], "");
                password = VeldeBex.DBValueToCLRConverter.ToString(dr["Password"], "");
                isactive = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsActive"], 0);
                isextinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                EmpNo = VeldeBex.DBValueToCLRConverter.ToString(dr["EmpNo"], "");
                address = VeldeBex.DBValueToCLRConverter.ToString(dr["Address1"], "");
                address2 = VeldeBex.DBValueToCLRConverter.ToString(dr["Address2"], "");
                address3 = VeldeBex.DBValueToCLRConverter.ToString(dr["Address3"], "");
                City = VeldeBex.DBValueToCLRConverter.ToString(dr["City"], "");
                country = VeldeBex.DBValueToCLRConverter.ToString(dr["Country"], "");
                state = VeldeBex.DBValueToCLRConverter.ToString(dr["State"], "");
                district = VeldeBex.DBValueToCLRConverter.ToString(dr["District"], "");
                std = VeldeBex.DBValueToCLRConverter.ToString(dr["STD"], "");
                PIN = VeldeBex.DBValueToCLRConverter.ToString(dr["PIN"], "");
                phone1 = VeldeBex.DBValueToCLRConverter.ToString(dr["Phone1"], "");
                phone2 = VeldeBex.DBValueToCLRConverter.ToString(dr["Phone2"], "");
                mobile = VeldeBex.DBValueToCLRConverter.ToString(dr["mobile"], "");
                email = VeldeBex.DBValueToCLRConverter.ToString(dr["Email"], "");
                remarks = VeldeBex.DBValueToCLRConverter.ToString(dr["Remarks"], "");
                roleId = VeldeBex.DBValueToCLRConverter.ToInt(dr["RoleId"], 0);
                lastPasswordChangedOn = VeldeBex.DBValueToCLRConverter.ToString(dr["LastPassChangedOn"], "");

                _DAL.UpsertAppUser(username, fname, password, isactive, isextinct, EmpNo, address, address2, address3, City, district, state, country, PIN, std, phone1, phone2, mobile, email, remarks, roleId, 1, lastPasswordChangedOn);
            }

            // Runs after all upserts. Every user just written is found in the incoming table and
            // is not extincted; only stored users absent from it are extincted.
            DataSet dsUsers = _DAL.GetUsers();
            foreach (DataRow drUsers in dsUsers.Tables[0].Rows)
            {
                string userName = VeldeBex.DBValueToCLRConverter.ToString(drUsers["UserName"], "");
                DataRow[] drUser = appuser.Select("UserName = '" + userName + "'");
                if (drUser.Length == 0)
                    _DAL.ExtinctUser(userName, 1, System.DateTime.Now);
            }
        }



        /// <summary>
        /// Inserts roles without removing any first; DeleteUserManagementData has cleared the
        /// earlier set in HandleEvent. LocalPolicyId stays null when absent. The log call inside
        /// the loop writes the table's total count once per row.
        /// </summary>
        private void InsertRole(DataTable dtblRole)
        {
            int roleId;
            string roleName;
            string remarks;
            int? localPolicyId = null;
            int isExtinct = 0;
            DateTime createdOn = DateTime.Now;
            DateTime lastModifiedOn = DateTime.Now;
            DateTime currDate = AppContext.CurrentDate;

            foreach (DataRow dr in dtblRole.Rows)
            {
                roleId = VeldeBex.DBValueToCLRConverter.ToInt(dr["RoleId"], 0);
                roleName = VeldeBex.DBValueToCLRConverter.ToString(dr["RoleName"], "");
                remarks = VeldeBex.DBValueToCLRConverter.ToString(dr["Description"], "");
                localPolicyId = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["LocalPolicyId"]);
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitepublishHandler: Inserting role. Records = {0}...", dtblRole.Rows.Count), true);
                _DAL.InsertRole(roleId, roleName, remarks, localPolicyId, isExtinct);
            }
        }

        /// <summary>
        /// Inserts each role-to-menu link using RoleMenuId, RoleId and MDMenuId, with ids becoming
        /// 0 when null. Like the other inserts in the user-management block, it expects the earlier
        /// delete to have run.
        /// </summary>
        private void InsertRoleMenu(DataTable dtblRoleMenu)
        {
            int roleMenuId, roleId, menuId;
            DateTime createdOn = AppContext.CurrentDate;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            DateTime currDate = AppContext.CurrentDate;
            string permission = string.Empty;

            foreach (DataRow dr in dtblRoleMenu.Rows)
            {
                roleMenuId = VeldeBex.DBValueToCLRConverter.ToInt(dr["RoleMenuId"], 0);
                roleId = VeldeBex.DBValueToCLRConverter.ToInt(dr["RoleId"], 0);
                menuId = VeldeBex.DBValueToCLRConverter.ToInt(dr["MDMenuId"], 0);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitepublishHandler: Inserting role menu. Records = {0}...", dtblRoleMenu.Rows.Count), true);
                _DAL.InsertRoleMenu(roleMenuId, roleId, menuId);
            }
        }

        /// <summary>
        /// Inserts each permitted operation for a role menu as a RoleMenuId and MDAppOperationId
        /// pair. Both become 0 when null.
        /// </summary>
        private void InsertRoleMenuAppOperation(DataTable dtblRoleMenuAppOperation)
        {
            int roleMenuId = 0, mdappOpId = 0;

            foreach (DataRow dr in dtblRoleMenuAppOperation.Rows)
            {
                roleMenuId = VeldeBex.DBValueToCLRConverter.ToInt(dr["RoleMenuId"], 0);
                mdappOpId = VeldeBex.DBValueToCLRConverter.ToInt(dr["MDAppOperationId"], 0);

                Logger.Log(LogLevels.logINFO, string.Format("DXSitepublishHandler: Inserting role menu operation. Records = {0}...", dtblRoleMenuAppOperation.Rows.Count), true);
                _DAL.InsertRoleMenuAppOperation(roleMenuId, mdappOpId);
            }
        }

        /// <summary>
        /// Inserts each local policy by LOCALPOLICYID with its name and remarks. It runs before the
        /// role inserts that reference these ids.
        /// </summary>
        private void InsertPolicy(DataTable policy)
        {
            int localPolicyId;
            string localPolicyName;
            string remarks;
            int isExtinct = 0;
            DateTime createdOn = DateTime.Now;
            int createdBy = 0;
            DateTime lastModifiedOn = DateTime.Now;

            foreach (DataRow dr in policy.Rows)
            {
                localPolicyId = VeldeBex.DBValueToCLRConverter.ToInt(dr["LOCALPOLICYID"], 0);
                localPolicyName = VeldeBex.DBValueToCLRConverter.ToString(dr["LOCALPOLICYNAME"], "");
                remarks = VeldeBex.DBValueToCLRConverter.ToString(dr["REMARKS"], "");

                Logger.Log(LogLevels.logINFO, string.Format("DXSitepublishHandler: Inserting policy. Records = {0}...", policy.Rows.Count), true);
                _DAL.InsertLocalPolicy(localPolicyId, localPolicyName, remarks);
            }
        }

        /// <summary>
        /// Inserts each policy setting value for a local policy, keyed by LOCALPOLICYDETAILID and
        /// linked through LOCALPOLICYID and POLICYSETTINGCODE.
        /// </summary>
        private void InsertPolicyDetails(DataTable policyDetail)
        {
            int localPolicyDetailId = 0;
            int localPolicyId = 0;
            string policySettingCode = string.Empty;
            string policyValue = string.Empty;

            foreach (DataRow dr in policyDetail.Rows)
            {
                localPolicyDetailId = VeldeBex.DBValueToCLRConverter.ToInt(dr["LOCALPOLICYDETAILID"], 0);
                localPolicyId = VeldeBex.DBValueToCLRConverter.ToInt(dr["LOCALPOLICYID"], 0);
                policySettingCode = VeldeBex.DBValueToCLRConverter.ToString(dr["POLICYSETTINGCODE"], "");
                policyValue = VeldeBex.DBValueToCLRConverter.ToString(dr["VALUE"], "");

                Logger.Log(LogLevels.logINFO, string.Format("DXSitepublishHandler: Inserting policy details. Records = {0}...", policyDetail.Rows.Count), true);
                _DAL.InsertLocalPolicyDetails(localPolicyDetailId, localPolicyId, policySettingCode, policyValue);
            }
        }

        /// <summary>
        /// ISSALESPERSONMANAGED comes from the first Store row and is 0 when the Store table is
        /// empty. The method returns early only when that flag is 0 and no salespersons were sent.
        /// Otherwise it upserts every incoming salesperson and then extincts each stored one whose
        /// SPNo is missing. For a salesperson-managed store with an empty Salesperson table, every
        /// stored salesperson is extincted.
        /// </summary>
        private void UpsertSalesperson(DataTable salesperson, DataTable store)
        {
            DateTime LastModifiedOn = AppContext.CurrentDate;

            string spNo = string.Empty;
            string fname = string.Empty;
            string mname = string.Empty;
            string lname = string.Empty;
            string address = string.Empty;
            string address2 = string.Empty;
            string address3 = string.Empty;
            string city = string.Empty;
            string pin = string.Empty;
            string phone1 = string.Empty;
            string phone2 = string.Empty;
            string district = string.Empty;
            string state = string.Empty;
            string country = string.Empty;
            string std = string.Empty;
            string mobile = string.Empty;
            DateTime dob = DateTime.Now;
            string gender = string.Empty;
            string email = string.Empty;
            int isExtinct = 0;
            string isSalesManagerialHierarchy = string.Empty;


            int isSalesPersonManaged = 0;

            if (store.Rows.Count > 0)
                isSalesPersonManaged = VeldeBex.DBValueToCLRConverter.ToInt(store.Rows[0]["ISSALESPERSONMANAGED"], 0);

            // Both conditions must hold to return. A store that is not salesperson-managed but
            // receives salesperson rows still goes through the upsert and extinct passes.
            if (isSalesPersonManaged == 0 && salesperson.Rows.Count == 0)
                return;

            foreach (DataRow dr in salesperson.Rows)
            {
                spNo = VeldeBex.DBValueToCLRConverter.ToString(dr["SPNO"], "");
                fname = VeldeBex.DBValueToCLRConverter.ToString(dr["FNAME"], "");
                mname = VeldeBex.DBValueToCLRConverter.ToString(dr["MNAME"], "");
                lname = VeldeBex.DBValueToCLRConverter.ToString(dr["LNAME"], "");
                address = VeldeBex.DBValueToCLRConverter.ToString(dr["ADDRESS1"], "");
                address2 = VeldeBex.DBValueToCLRConverter.ToString(dr["ADDRESS2"], "");
                address3 = VeldeBex.DBValueToCLRConverter.ToString(dr["ADDRESS3"], "");
                city = VeldeBex.DBValueToCLRConverter.ToString(dr["CITY"], "");
                country = VeldeBex.DBValueToCLRConverter.ToString(dr["Country"], "");
                state = VeldeBex.DBValueToCLRConverter.ToString(dr["State"], "");
                district = VeldeBex.DBValueToCLRConverter.ToString(dr["District"], "");
                std = VeldeBex.DBValueToCLRConverter.ToString(dr["STD"], "");
                pin = VeldeBex.DBValueToCLRConverter.ToString(dr["PIN"], "");
                phone1 = VeldeBex.DBValueToCLRConverter.ToString(dr["PHONE1"], "");
                phone2 = VeldeBex.DBValueToCLRConverter.ToString(dr["PHONE2"], "");
                mobile = VeldeBex.DBValueToCLRConverter.ToString(dr["MOBILE"], "");
                // A null DOB becomes the app's current date, not null.
                dob = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["DOB"], AppContext.CurrentDate);
                gender = VeldeBex.DBValueToCLRConverter.ToString(dr["GENDER"], "");
                email = VeldeBex.DBValueToCLRConverter.ToString(dr["EMAIL"], "");
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);

                _DAL.UpsertSalesperson(spNo, fname, mname, lname,address, address2, address3,

                                          city, pin, phone1, phone2, district, state, country, std, mobile,
                                          email, dob, gender, isExtinct);

            }

            DataSet dsSalesPerson = _DAL.GetSalespersons();
            foreach (DataRow drSpNo in dsSalesPerson.Tables[0].Rows)
            {
                string spNo1 = VeldeBex.DBValueToCLRConverter.ToString(drSpNo["SPNo"], "");
                // Matches stored SPNo values against incoming rows with a quoted filter. Any
                // stored salesperson that does not match is extincted with the current time.
                DataRow[] drsalesperson = salesperson.Select("SpNo = '" + spNo1 + "'");
                if (drsalesperson.Length == 0)
                    _DAL.ExtinctSalesperson(spNo1, 1, System.DateTime.Now);
            }
        }

        /// <summary>
        /// A null table leaves the stored data alone. Otherwise every header and footer is deleted
        /// and one row is inserted per incoming row, so an empty table clears them all.
        /// </summary>
        private void UpsertReportHeaderFooter(DataTable ReportHeaderFooter)
        {
            if (ReportHeaderFooter == null)
                return;
            string layoutCategory = "";
            string header1 = null;
            string header2 = null;
            string footer1 = null;
            string footer2 = null;
            _DAL.DeleteReportHeaderFooter();


            foreach (DataRow dr in ReportHeaderFooter.Rows)
            {
                layoutCategory = VeldeBex.DBValueToCLRConverter.ToString(dr["LayoutCategory"], "");
                header1 = VeldeBex.DBValueToCLRConverter.ToString(dr["Header1"], "");
                header2 = VeldeBex.DBValueToCLRConverter.ToString(dr["Header2"], "");
                footer1 = VeldeBex.DBValueToCLRConverter.ToString(dr["Footer1"], "");
                footer2 = VeldeBex.DBValueToCLRConverter.ToString(dr["Footer2"], "");



                _DAL.InsertCustomReportHeaderFooter(layoutCategory, header1, header2, footer1, footer2);
            }
        }

        /// <summary>
        /// A null table returns. Each coupon offer is upserted by COUPONOFFERID. The
        /// redeem-on-promo flag becomes 0 and the minimum redeem value becomes 0 when null.
        /// </summary>
        private void UpsertCouponOffer(DataTable couponOffer)
        {
            if (couponOffer == null)
                return;
            string couponOfferId = string.Empty;
            string name = string.Empty;
            string shortCode = string.Empty;
            string description = string.Empty;
            string issueType = string.Empty;
            int isExtinct = 0;
            int allowRedeemOnPromoItems = 0;
            decimal minimumRedeemValue = 0;

            foreach (DataRow dr in couponOffer.Rows)
            {
                couponOfferId = VeldeBex.DBValueToCLRConverter.ToString(dr["COUPONOFFERID"], "");
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"], "");
                shortCode = VeldeBex.DBValueToCLRConverter.ToString(dr["SHORTCODE"], "");
                description = VeldeBex.DBValueToCLRConverter.ToString(dr["DESCRIPTION"], "");
                issueType = VeldeBex.DBValueToCLRConverter.ToString(dr["ISSUETYPE"], "");
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                allowRedeemOnPromoItems = VeldeBex.DBValueToCLRConverter.ToInt(dr["ALLOWREDONPROMOITEM"], 0);
                minimumRedeemValue = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["MINIMUMREDVALUE"], 0);

                _DAL.UpsertCouponOffer(couponOfferId, name, shortCode, description, issueType,
                                   isExtinct, allowRedeemOnPromoItems, minimumRedeemValue);
            }
        }

        /// <summary>
        /// Deletes the assortment links of every incoming offer before looking at the link rows, so
        /// an offer sent without links ends up with none. Then, if there are any link rows, each
        /// one is inserted as sent, including links whose offer is not in couponOffer.
        /// </summary>
        private void DeleteInsertCouponOfferAssortment(DataTable couponOffer, DataTable couponAssort)
        {
            string couponOfferAssortId = string.Empty;
            string couponOfferId = string.Empty;
            string assortId = string.Empty;

            foreach (DataRow dr in couponOffer.Rows)
            {
                couponOfferId = VeldeBex.DBValueToCLRConverter.ToString(dr["COUPONOFFERID"], "");
                // Runs once per offer row. An offer listed twice is deleted twice, which gives the
                // same result.
                _DAL.DeleteCouponOfferAssort(couponOfferId);
            }

            if (couponAssort.Rows.Count == 0)
                return;

            foreach (DataRow dr in couponAssort.Rows)
            {
                couponOfferAssortId = VeldeBex.DBValueToCLRConverter.ToString(dr["COUPONASSRTID"], "");
                couponOfferId = VeldeBex.DBValueToCLRConverter.ToString(dr["COUPONOFFERID"], "");
                assortId = VeldeBex.DBValueToCLRConverter.ToString(dr["ASSRTID"], "");

                _DAL.InsertCouponOfferAssort(couponOfferAssortId,
                                            couponOfferId,
                                            assortId);
            }
        }

        /// <summary>
        /// Keyed by the coupon assortment links. Include rows are deleted for each ASSRTID, then
        /// promoAssmtInclude is bulk-inserted. With no coupon links the method returns before
        /// deleting or inserting anything, even if include rows were sent.
        /// </summary>
        private void DeleteInsertPromoAssmtIncludeInBulk(DataTable couponAssort, DataTable promoAssmtInclude)
        {
            string Assortmentid = string.Empty;

            if (couponAssort.Rows.Count == 0)
                return;

            foreach (DataRow dr in couponAssort.Rows)
            {
                Assortmentid = VeldeBex.DBValueToCLRConverter.ToString(dr["ASSRTID"], "");
                _DAL.DeletePromoAssmtInclude(Assortmentid);
            }
            if (promoAssmtInclude.Rows.Count > 0)
                _DAL.InsertPromoAssmtIncludeInBulk(promoAssmtInclude);
        }

        /// <summary>
        /// Same pattern for exclude rows: delete by each coupon link's ASSRTID, then insert every
        /// row of promoAssmtExclude one by one. It returns early when there are no links. Unlike
        /// UpdatePromoAssmtExclude, a null price-range bound stays null here.
        /// </summary>
        private void DeleteInsertPromoAssmtExclude(DataTable couponAssort, DataTable promoAssmtExclude)
        {
            string AssortmentId = string.Empty;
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
            string Cat7 = string.Empty;
            string Cat8 = string.Empty;
            string Desc1 = string.Empty;
            string Desc2 = string.Empty;
            string Desc3 = string.Empty;
            string Desc4 = string.Empty;
            string Desc5 = string.Empty;
            string Desc6 = string.Empty;
            string ItemId = string.Empty;
            string PriceBasis = string.Empty;
            decimal? PriceFrom = 0;
            decimal? PriceTo = 0;
            DateTime? createdDateFrom = null;
            DateTime? createdDateTo = null;


            if (couponAssort.Rows.Count == 0)
                return;

            foreach (DataRow dr in couponAssort.Rows)
            {
                AssortmentId = VeldeBex.DBValueToCLRConverter.ToString(dr["ASSRTID"], "");
                _DAL.DeletePromoAssmtExclude(AssortmentId);
            }

            foreach (DataRow dr in promoAssmtExclude.Rows)
            {
                AssortmentId = VeldeBex.DBValueToCLRConverter.ToString(dr["assortmentId"], "");
                Division = VeldeBex.DBValueToCLRConverter.ToString(dr["division"], "");
                Section = VeldeBex.DBValueToCLRConverter.ToString(dr["section"], "");
                Department = VeldeBex.DBValueToCLRConverter.ToString(dr["department"], "");
                Article = VeldeBex.DBValueToCLRConverter.ToString(dr["article"], "");
                Cat1 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat1"], "");
                Cat2 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat2"], "");
                Cat3 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat3"], "");
                Cat4 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat4"], "");
                Cat5 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat5"], "");
                Cat6 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat6"], "");
                Cat7 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat7"], "");
                Cat8 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat8"], "");
                Desc1 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc1"], "");
                Desc2 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc2"], "");
                Desc3 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc3"], "");
                Desc4 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc4"], "");
                Desc5 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc5"], "");
                Desc6 = VeldeBex.DBValueToCLRConverter.ToString(dr["Desc6"], "");
                ItemId = VeldeBex.DBValueToCLRConverter.ToString(dr["itemId"], "");
                PriceBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["priceRangeBasis"], "");
                PriceFrom = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["priceRangeFrom"]);
                PriceTo = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["priceRangeTo"]);
                createdDateFrom = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["CreationDateFrom"]);
                createdDateTo = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["CreationDateTo"]);



                _DAL.InsertPromoAssmtExclude(AssortmentId, Division, Section, Department, Article, Cat1, Cat2,
                                             Cat3, Cat4, Cat5, Cat6, Cat7, Cat8, Desc1, Desc2, Desc3, Desc4, Desc5, Desc6, ItemId, PriceBasis, PriceFrom, PriceTo,
                                              createdDateFrom, createdDateTo);
            }
        }

        /// <summary>
        /// Inserts each promotion buy row as sent. Factor is read as an int and becomes 0 when
        /// null. No delete is done first.
        /// </summary>
        public void InsertPromoBuy(DataTable promoBuy)
        {
            int promoBuyId = 0;
            string promoMasterId = string.Empty;
            string assortmentId = string.Empty;
            int factor = 0;
            string assortmentName = string.Empty;

            foreach (DataRow dr in promoBuy.Rows)
            {
                promoBuyId = VeldeBex.DBValueToCLRConverter.ToInt(dr["PromoBuyId"], 0);
                promoMasterId = VeldeBex.DBValueToCLRConverter.ToString(dr["PromoMasterId"], "");
                assortmentId = VeldeBex.DBValueToCLRConverter.ToString(dr["AssortmentId"], "");
                factor = VeldeBex.DBValueToCLRConverter.ToInt(dr["Factor"], 0);
                assortmentName = VeldeBex.DBValueToCLRConverter.ToString(dr["AssortmentName"], "");


                _DAL.InsertPromoBuy(promoBuyId, promoMasterId, assortmentId, factor, assortmentName);
            }
        }

        /// <summary>
        /// A null table returns. Each user-defined field configuration is upserted by UDFId with
        /// its target table and column, prompt, flags, default, data type, input mask, list values
        /// and lookup query.
        /// </summary>
        private void UpdateUDFAssignChange(DataTable UDFConfigDetail)
        {
            if (UDFConfigDetail == null)
                return;

            string UDFId = string.Empty;
            string tableName = string.Empty;
            string columnName = string.Empty;
            string prompt = string.Empty;
            int IsUnique = 0;
            int IsEnabled = 0;
            string defaultValue = string.Empty;
            int IsMandatory = 0;
            string DataType = string.Empty;
            string InputMask = string.Empty;
            string Description = string.Empty;
            string ListValue = string.Empty;
            string LookUpQuery = string.Empty;
            DateTime st = AppContext.CurrentDate;

            foreach (DataRow dr in UDFConfigDetail.Rows)
            {
                UDFId = VeldeBex.DBValueToCLRConverter.ToString(dr["UDFId"], "");
                tableName = VeldeBex.DBValueToCLRConverter.ToString(dr["TableName"], "");
                columnName = VeldeBex.DBValueToCLRConverter.ToString(dr["ColumnName"], "");
                prompt = VeldeBex.DBValueToCLRConverter.ToString(dr["Prompt"], "");
                IsUnique = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsUnique"], 0);
                IsMandatory = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsMandatory"], 0);
                ListValue = VeldeBex.DBValueToCLRConverter.ToString(dr["ListValue"], "");
                IsEnabled = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsEnabled"], 0);
                defaultValue = VeldeBex.DBValueToCLRConverter.ToString(dr["DefaultValue"], "");
                DataType = VeldeBex.DBValueToCLRConverter.ToString(dr["DataType"], "");
                Description = VeldeBex.DBValueToCLRConverter.ToString(dr["Description"], "");
                InputMask = VeldeBex.DBValueToCLRConverter.ToString(dr["InputMask"], "");
                LookUpQuery = VeldeBex.DBValueToCLRConverter.ToString(dr["LookUpQuery"], "");

                _DAL.UpsertUDFConfigDetail(UDFId, tableName, columnName, prompt, IsUnique,
                                 IsMandatory, ListValue, IsEnabled, defaultValue, DataType, Description, InputMask, LookUpQuery);
            }

        }

        /// <summary>
        /// A null table returns. Each mail server is upserted by MailServerId. CreatedOn falls back
        /// to the current time, while ModifiedOn, SendTimeOut, RetryCount and Usessl keep null when
        /// absent.
        /// </summary>
        private void UpsertMailServer(DataTable Mailserver)
        {
            if (Mailserver == null)
                return;
            int mailServerId = 0;
            string name = string.Empty;
            string smtpHost = string.Empty;
            string userId = string.Empty;
            string pWD = string.Empty;
            string port = string.Empty;
            string footer = string.Empty;
            DateTime CreatedOn = AppContext.CurrentDate;
            DateTime? ModifiedOn = AppContext.CurrentDate;
            string mailFrom = string.Empty;
            int? SendTimeOut = null;
            int? RetryCount = null;
            int? Usessl = null;


            foreach (DataRow dr in Mailserver.Rows)
            {
                mailServerId = VeldeBex.DBValueToCLRConverter.ToInt(dr["MailServerId"], 0);
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["Name"], "");
                smtpHost = VeldeBex.DBValueToCLRConverter.ToString(dr["SmtpHost"], "");
                userId = VeldeBex.DBValueToCLRConverter.ToString(dr["UserId"], "");
                pWD = VeldeBex.DBValueToCLRConverter.ToString(dr["Pwd"], "");
                port = VeldeBex.DBValueToCLRConverter.ToString(dr["Port"], "");
                footer = VeldeBex.DBValueToCLRConverter.ToString(dr["Footer"], "");
                CreatedOn = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], DateTime.Now);
                ModifiedOn = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["ModifiedOn"]);
                mailFrom = VeldeBex.DBValueToCLRConverter.ToString(dr["MailFrom"], "");
                SendTimeOut = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["SendTimeOut"]);
                RetryCount = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["RetryCount"]);
                Usessl = VeldeBex.DBValueToCLRConverter.ToNullableInt(dr["Usessl"]);
                _DAL.UpsertMailserver(mailServerId, name, smtpHost, userId, pWD, port, footer, CreatedOn, ModifiedOn, mailFrom, SendTimeOut, RetryCount, Usessl);
            }
        }

        /// <summary>
        /// Deletes the stored config for each EventName in the table. HandleEvent then passes the
        /// same table to InsertMailEventConfig, so each listed event is replaced and unlisted
        /// events are kept.
        /// </summary>
        private void DeleteMailEventConfig(DataTable MailEventConfig)
        {
            string eventName = "";

            foreach (DataRow dr in MailEventConfig.Rows)
            {
                eventName = VeldeBex.DBValueToCLRConverter.ToString(dr["EventName"], "");
                _DAL.DeleteMailEventConfig(eventName);
            }

        }

        /// <summary>
        /// A null table returns. Each event's subject, body, CC, BCC and reply-to are inserted,
        /// with empty strings in place of nulls.
        /// </summary>
        private void InsertMailEventConfig(DataTable MailEventConfig)
        {
            if (MailEventConfig == null)
                return;
            string eventName = "";
            string mailSubject = null;
            string mailBody = null;
            string cc = null;
            string bcc = null;
            string replyTo = null;


            foreach (DataRow dr in MailEventConfig.Rows)
            {
                eventName = VeldeBex.DBValueToCLRConverter.ToString(dr["EventName"], "");
                mailSubject = VeldeBex.DBValueToCLRConverter.ToString(dr["MailSubject"], "");
                mailBody = VeldeBex.DBValueToCLRConverter.ToString(dr["MailBody"], "");
                cc = VeldeBex.DBValueToCLRConverter.ToString(dr["CC"], "");
                bcc = VeldeBex.DBValueToCLRConverter.ToString(dr["BCC"], "");
                replyTo = VeldeBex.DBValueToCLRConverter.ToString(dr["ReplyTo"], "");


                _DAL.InsertMailEventConfig(eventName, mailSubject, mailBody, cc, bcc, replyTo);
            }

        }

        #region GST

        /// <summary>
        /// A null table returns. Each GST rate is upserted by GSTRateId with its IGST, CGST, SGST
        /// and cess rates, each 0 when null. CreatedOn falls back to the current time, and
        /// LastModifiedOn stays null when absent.
        /// </summary>
        private void UpdateGSTRate(DataTable GSTRate)
        {
            string gstRateId = string.Empty;
            string taxName = string.Empty;
            string remarks = string.Empty;
            decimal iGSTRate = 0;
            decimal cGSTRate = 0;
            decimal sGSTRate = 0;
            decimal cessRate = 0;
            int isExtinct = 0;
            DateTime createdOn = DateTime.Now;
            DateTime? lastModifiedOn = null;

            if (GSTRate == null)
                return;

            foreach (DataRow dr in GSTRate.Rows)
            {
                gstRateId = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTRateId"], "");
                taxName = VeldeBex.DBValueToCLRConverter.ToString(dr["TaxName"], "");
                remarks = VeldeBex.DBValueToCLRConverter.ToString(dr["Remarks"], "");
                iGSTRate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["IGSTRate"], 0);
                cGSTRate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CGSTRate"], 0);
                sGSTRate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["SGSTRate"], 0);
                cessRate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CessRate"], 0);
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                createdOn = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], DateTime.Now);
                lastModifiedOn = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["LastModifiedOn"]);

                _DAL.UpsertGSTRate(gstRateId, taxName, remarks, iGSTRate, cGSTRate, sGSTRate, cessRate,
                                   isExtinct, createdOn, lastModifiedOn);
            }
        }

        /// <summary>
        /// A null table returns. Each HSN/SAC master is upserted by HSNSACMasterId with its code,
        /// description and extinct flag, and the same date fallbacks as the GST rates.
        /// </summary>
        private void UpdateHSNSACMaster(DataTable HSNSACMaster)
        {
            string HSNSACMasterId = string.Empty;
            string HSNSACCode = string.Empty;
            string description = string.Empty;
            int isExtinct = 0;
            DateTime createdOn = DateTime.Now;
            DateTime? lastModifiedOn = null;

            if (HSNSACMaster == null)
                return;

            foreach (DataRow dr in HSNSACMaster.Rows)
            {
                HSNSACMasterId = VeldeBex.DBValueToCLRConverter.ToString(dr["HSNSACMasterId"], "");
                HSNSACCode = VeldeBex.DBValueToCLRConverter.ToString(dr["HSNSACCode"], "");
                description = VeldeBex.DBValueToCLRConverter.ToString(dr["Description"], "");
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                createdOn = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], DateTime.Now);
                lastModifiedOn = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["LastModifiedOn"]);

                _DAL.UpsertHSNSACMaster(HSNSACMasterId, HSNSACCode, description,
                                   isExtinct, createdOn, lastModifiedOn);
            }
        }

        /// <summary>
        /// A null table returns. Each detail row links a master to a GST rate from an effective
        /// date (the app's current date when null), together with the slab flag and slab basis.
        /// </summary>
        private void UpdateHSNSACDetail(DataTable HSNSACDetail)
        {
            string HSNSACDetailId = string.Empty;
            string HSNSACMasterId = string.Empty;
            DateTime effectiveDate = AppContext.CurrentDate;
            string gstRateId = string.Empty;
            string remarks = string.Empty;
            int slabAppl = 0;
            string slabBasis = string.Empty;

            if (HSNSACDetail == null)
                return;

            foreach (DataRow dr in HSNSACDetail.Rows)
            {
                HSNSACDetailId = VeldeBex.DBValueToCLRConverter.ToString(dr["HSNSACDetailId"], "");
                HSNSACMasterId = VeldeBex.DBValueToCLRConverter.ToString(dr["HSNSACMasterId"], "");
                effectiveDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["EffectiveDate"], AppContext.CurrentDate);
                gstRateId = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTRateId"], "");
                remarks = VeldeBex.DBValueToCLRConverter.ToString(dr["Remarks"], "");
                slabAppl = VeldeBex.DBValueToCLRConverter.ToInt(dr["SlabAppl"], 0);
                slabBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["SlabBasis"], "");


                _DAL.UpsertHSNSACDetail(HSNSACDetailId, HSNSACMasterId, effectiveDate, gstRateId, remarks,
                                       slabAppl, slabBasis);
            }
        }

        /// <summary>
        /// A null table returns. Slabs are first deleted once per distinct HSNSACMasterId in the
        /// incoming rows, then every row is inserted. Masters without incoming slab rows keep their
        /// stored slabs.
        /// </summary>
        private void DeleteInsertHSNSACSlab(DataTable HSNSACSlab)
        {
            string HSNSACSlabId = string.Empty;
            string HSNSACDetailId = string.Empty;
            string HSNSACMasterId = string.Empty;
            decimal amountFrom = 0.00M;
            string gstRateId = string.Empty;
            string remarks = string.Empty;

            if (HSNSACSlab == null)
                return;

            // ToTable with distinct set to true returns one row per master: incoming rows for
            // masters A, A and B give A and B, so two deletes run before three inserts.
            DataTable dtblHSN = HSNSACSlab.DefaultView.ToTable(true, "HSNSACMasterId");

            foreach (DataRow dr in dtblHSN.Rows)
            {
                HSNSACMasterId = VeldeBex.DBValueToCLRConverter.ToString(dr["HSNSACMasterId"], "");
                _DAL.DeleteHSNSACSlab(HSNSACMasterId);
            }

            foreach (DataRow dr in HSNSACSlab.Rows)
            {
                HSNSACSlabId = VeldeBex.DBValueToCLRConverter.ToString(dr["HSNSACSlabId"], "");
                HSNSACDetailId = VeldeBex.DBValueToCLRConverter.ToString(dr["HSNSACDetailId"], "");
                HSNSACMasterId = VeldeBex.DBValueToCLRConverter.ToString(dr["HSNSACMasterId"], "");
                amountFrom = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["AmountFrom"], 0.00M);
                gstRateId = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTRateId"], "");
                remarks = VeldeBex.DBValueToCLRConverter.ToString(dr["Remarks"], "");


                _DAL.InsertHSNSACSlab(HSNSACSlabId, HSNSACDetailId, HSNSACMasterId, amountFrom, gstRateId, remarks);
            }
        }

        /// <summary>
        /// A null table returns. Each additional cess rate is upserted by its id for a GST state
        /// code and rate. EffectiveDate falls back to the current time and the rate to 0.
        /// </summary>
        private void UpdateGSTAddlCessRate(DataTable additionalCessRates)
        {
            if (additionalCessRates == null)
                return;

            foreach (DataRow dr in additionalCessRates.Rows)
            {
                string gstAddlCessRateId = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTAddCessRateID"], "");
                DateTime effectiveDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["EffectiveDate"], DateTime.Now);
                string gstStateCode = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTStateCode"], "");
                string gstRateId = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTRateID"], "");
                decimal addlCessRate = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["AddCessRate"], 0);

                _DAL.UpsertGSTAddlCessRate(gstAddlCessRateId, effectiveDate, gstStateCode, gstRateId, addlCessRate);

            }
        }

        #endregion GST

        #region POS SMS
        /// <summary>
        /// A null table returns. Each SMS gateway row is upserted by ID with its URL, credentials,
        /// port, country prefix and ISD-code flag; integers become 0 when null.
        /// </summary>
        private void UpsertPOSSMSConfig(DataTable POSSMSConfig)
        {
            if (POSSMSConfig == null)
                return;
            int id = 0;

            string URL = string.Empty;
            string userName = string.Empty;
            string password = string.Empty;
            string port = string.Empty;
            int countryPrefix, isISD;

            foreach (DataRow dr in POSSMSConfig.Rows)
            {
                id = VeldeBex.DBValueToCLRConverter.ToInt(dr["ID"], 0);
                URL = VeldeBex.DBValueToCLRConverter.ToString(dr["URL"], "");
                userName = VeldeBex.DBValueToCLRConverter.ToString(dr["userName"], "");
                password = VeldeBex.DBValueToCLRConverter.ToString(dr["password"], "");
                port = VeldeBex.DBValueToCLRConverter.ToString(dr["port"], "");
                countryPrefix = VeldeBex.DBValueToCLRConverter.ToInt(dr["countryprefix"], 0);
                isISD = VeldeBex.DBValueToCLRConverter.ToInt(dr["IncludeISDCode"], 0);
                _DAL.UpsertPOSSMSConfig(id, URL, userName, password, port, countryPrefix, isISD);
            }
        }
        #endregion POS SMS


        /// <summary>
        /// A null table returns. Otherwise all EMR configuration is deleted and one
        /// configname/configvalue pair is inserted per row, so a present but empty table clears it.
        /// </summary>
        private void DeleteInsertEMRConfig(DataTable EMRConfig)
        {
            if (EMRConfig == null)
                return;

            _DAL.DeleteEMRConfiguration();

            string key = string.Empty;
            string value = string.Empty;

            foreach (DataRow dr in EMRConfig.Rows)
            {
                key = VeldeBex.DBValueToCLRConverter.ToString(dr["configname"], "");
                value = VeldeBex.DBValueToCLRConverter.ToString(dr["configvalue"], "");
                _DAL.InsertEMRConfiguration(key, value);
            }
        }

        /// <summary>
        /// A null table returns. Otherwise every stored web database configuration is deleted, then
        /// each row is inserted with PORT 0 when null and EffectiveDate set to the current time
        /// when null.
        /// </summary>
        private void InsertWEBDB(DataTable WEBDBConfig)
        {
            if (WEBDBConfig == null)
                return;

            _DAL.DeleteWEBDBConfig();

            string HostName = string.Empty;
            string UserName = string.Empty;
            string PassWord = string.Empty;
            string Database = string.Empty;
            DateTime EffectiveDate;
            int PORT = 0;

            foreach (DataRow dr in WEBDBConfig.Rows)
            {
                PORT = VeldeBex.DBValueToCLRConverter.ToInt(dr["PORT"], 0);
                HostName = VeldeBex.DBValueToCLRConverter.ToString(dr["HostName"], "");
                UserName = VeldeBex.DBValueToCLRConverter.ToString(dr["UserName"], "");
                PassWord = VeldeBex.DBValueToCLRConverter.ToString(dr["PassWord"], "");
                Database = VeldeBex.DBValueToCLRConverter.ToString(dr["Database"], "");
                EffectiveDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["EffectiveDate"], DateTime.Now);

                _DAL.InsertWEBDBConfiguration(HostName, PORT, UserName, PassWord, Database, EffectiveDate);
            }
        }
        #endregion
    }
}
