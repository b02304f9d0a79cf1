/*
 * Rebuilds one promotion's data at the site from the tables carried in a data-exchange event.
 * HandleEvent runs a fixed sequence of steps. It clears and reinserts the assortment include and
 * exclude rows, then upserts the master. It then deletes and reinserts the detail, slab and buy
 * rows, and it upserts the applicability rows last. Each helper walks its DataTable row by row,
 * converts columns with DBValueToCLRConverter and makes one call on the shared _DAL, which the
 * constructor resolves from Unity. An exception in any step propagates and skips every later step,
 * while the finally block still restores the log indent.
 */
using Common.DataSync.Business;
using Common.Types;
using Common.Types.DataSync;
using VeldeBex;
using NPOS.Types.DataSync;
using System;
using System.Data;
using Microsoft.Practices.Unity;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXSiteResetPromoHandler : DXEventHandlerBase
    {
        #region Instance directives
        /// <summary>
        /// Shared by every helper; every database read or write in this handler goes through this
        /// object.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        #endregion Instance directives

        #region Constructors
        /// <summary>
        /// Resolution happens at construction, so the Unity container must already be able to
        /// supply an IDataSyncEventHandlerDataAccess when the handler is created.
        /// </summary>
        public DXSiteResetPromoHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();

        }
        #endregion Constructors

        #region Protected functions directives
        /// <summary>
        /// The event's DataSet must contain the tables PromoMaster, PromoAssmtInclude,
        /// PromoAssmtExclude, PromoDetail, PromoSlab, PromoBuy and PromoApplicable. DataSet.Tables
        /// returns null for a missing name, so an absent table fails with a NullReferenceException
        /// at the step that first uses it.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                DataSet dataSet = dxEvent.Data;
                // Stays empty when PromoMaster has no rows, and that empty id is then passed to
                // DeletePromoDetail and DeletePromoSlab.
                var promoMasterId = string.Empty;
                var assortmentId = string.Empty;
                // Only the first master row supplies the id for the detail and slab deletes, while
                // UpsertPromoMaster and DeletePromobuy handle every master row. With two master
                // rows, only the first row's detail and slab rows are deleted.
                if (dataSet.Tables["PromoMaster"].Rows.Count > 0)
                    promoMasterId = DBValueToCLRConverter.ToString(dataSet.Tables["PromoMaster"].Rows[0]["PromoMasterId"], "");
                //Remove promo assortment Include & Exclude
                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Deleting Promotion assortment (Include). Records = {0}...", dataSet.Tables["PromoAssmtInclude"].Rows.Count), true);
                // ToTable(true, ...) builds a distinct list of AssortmentId values from the
                // include table. An id that appears on five include rows is therefore deleted
                // once. Exclude rows are cleared by these same ids, so an exclude-only assortment
                // id is not deleted here.
                foreach (DataRow row in dataSet.Tables["PromoAssmtInclude"].DefaultView.ToTable(true, new string[] { "AssortmentId" }).Rows)
                {
                    assortmentId = DBValueToCLRConverter.ToString(row["AssortmentId"], "");
                    DeletePromoAssmtInclude(assortmentId);
                    // Both deletes for every assortment finish before any insert, so the inserts
                    // below write into assortments that were just cleared.
                    DeletePromoAssmtExclude(assortmentId);
                }
                //Insert promo assortment Include
                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Inserting Promotion assortment (Include). Records = {0}...", dataSet.Tables["PromoAssmtInclude"].Rows.Count), true);
                // The whole include table goes to the data layer in a single bulk call; the helper
                // skips the call when the table is empty.
                InsertPromoAssmtIncludeInBulk(dataSet.Tables["PromoAssmtInclude"]);
                //Insert promo assortment Exclude
                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Inserting Promotion assortment (Exclude). Records = {0}...", dataSet.Tables["PromoAssmtExclude"].Rows.Count), true);
                // Exclude rows are inserted one call per row, unlike the bulk include insert
                // above.
                InsertPromoAssmtExclude(dataSet.Tables["PromoAssmtExclude"]);

                //Upsert record to Master

                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Updating Promotion master. Records = {0}...", dataSet.Tables["PromoMaster"].Rows.Count), true);
                // The master is written before its detail, slab and buy rows are replaced.
                UpsertPromoMaster(dataSet.Tables["PromoMaster"]);

                //Remove PromoDetails

                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Deleting Promotion detail. Records = {0}...", dataSet.Tables["PromoDetail"].Rows.Count), true);
                // Deletes by the first master id only (see above), then the next step reinserts
                // every PromoDetail row in the table.
                DeletePromoDetail(promoMasterId);
                //Insert PromoDetails

                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Inserting Promotion detail. Records = {0}...", dataSet.Tables["PromoDetail"].Rows.Count), true);
                InsertPromoDetail(dataSet.Tables["PromoDetail"]);

                //Remove PromoSlab

                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: deleting Promotion Slab. Records = {0}...", dataSet.Tables["PromoSlab"].Rows.Count), true);
                // Same delete-then-insert pattern as the detail rows, keyed by the first master
                // id.
                DeletePromoSlab(promoMasterId);

                //InsertPromoSlab

                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Inserting Promotion slab. Records = {0}...", dataSet.Tables["PromoSlab"].Rows.Count), true);
                InsertPromoSlab(dataSet.Tables["PromoSlab"]);

                //Remove Promobuy

                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Deleting Promo Buy. Records = {0}...", dataSet.Tables["PromoBuy"].Rows.Count), true);
                // Buy rows are deleted by the ids in the PromoMaster table rather than by ids in
                // the PromoBuy table, so every master row's buy rows are cleared.
                DeletePromobuy(dataSet.Tables["PromoMaster"]);
                //Insert Promobuy

                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Inserting Promo Buy. Records = {0}...", dataSet.Tables["PromoBuy"].Rows.Count), true);
                InsertPromoBuy(dataSet.Tables["PromoBuy"]);


                //Upsert record to PromoApplicable

                Logger.Log(LoggerLogLevel.Debug, String.Format("DXSiteResetPromoHandler: Updating Promotion applicability. Records = {0}...", dataSet.Tables["PromoApplicable"].Rows.Count), true);
                // Applicability is upserted last, after all the promotion's definition tables have
                // been rewritten.
                UpsertPromoApplicable(dataSet.Tables["PromoApplicable"]);
            }
            finally
            {
                // Pairs with the increment at the top of the try block, so the indent is undone on
                // success and on failure.
                Logger.IndentLevel--;
            }

        }

        #region Internal functions

        /// <summary>
        /// Upserts one applicability record per row. String columns fall back to "" and PRIORITY
        /// falls back to 0. The date and time columns go through the nullable converter, so their
        /// values can reach the data layer as null.
        /// </summary>
        private void UpsertPromoApplicable(DataTable promoApplicable)
        {
            var promoApplicableId = string.Empty;
            var promoMasterId = string.Empty;
            int? priority;
            var activationType = string.Empty;
            DateTime? startDate, endDate, startTime, endTime;
            var clouserComment = string.Empty;
            var status = string.Empty;
            // Read once before the loop, so every row in this batch is stamped with the same
            // modification time.
            var modifiedDatetime = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow row in promoApplicable.Rows)
            {
                promoApplicableId = DBValueToCLRConverter.ToString(row["PROMOAPPLICABLEID"], "");
                promoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                // ToInt yields a plain int, so priority is never null when it reaches the data
                // layer, even though the variable is nullable.
                priority = DBValueToCLRConverter.ToInt(row["PRIORITY"], 0);
                activationType = DBValueToCLRConverter.ToString(row["ACTIVATIONTYPE"], "");
                startDate = DBValueToCLRConverter.ToNullableDateTime(row["STARTDATE"]);
                endDate = DBValueToCLRConverter.ToNullableDateTime(row["ENDDATE"]);
                startTime = DBValueToCLRConverter.ToNullableDateTime(row["STARTTIME"]);
                endTime = DBValueToCLRConverter.ToNullableDateTime(row["ENDTIME"]);
                status = DBValueToCLRConverter.ToString(row["STATUS"], "");
                clouserComment = DBValueToCLRConverter.ToString(row["CLOSURECOMMENT"], "");
                _DAL.UpsertPromoApplicable(promoApplicableId, promoMasterId, priority, activationType, startDate, endDate, startTime, endTime, clouserComment, status, modifiedDatetime);

            }
        }

        /// <summary>
        /// Upserts the master once per row, passing 17 converted values. FORCARDHOLDERS and
        /// CHARGETAXEXTRA fall back to 0, and EXTRACHGFACTOR is read as a nullable decimal. An
        /// empty table makes no calls.
        /// </summary>
        private void UpsertPromoMaster(DataTable promoMaster)
        {
            var promoMasterId = string.Empty;
            var no = string.Empty;
            var name = string.Empty;
            var description = string.Empty;
            var type = string.Empty;
            var buyAssortmentId = string.Empty;
            var buyAssortmentname = string.Empty;
            var buyPooltype = string.Empty;
            var basis = string.Empty;
            var forCardholders = 0;
            var advtMedia = string.Empty;
            var category = string.Empty;
            var chargeTaxExtra = 0;
            var buyFactorType = string.Empty;
            var extraChgBasis = string.Empty;
            decimal? extraChgFactor;
            decimal test = 0;
            extraChgFactor = test;
            var discAppotion = string.Empty;
            foreach (DataRow row in promoMaster.Rows)
            {
                promoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                no = DBValueToCLRConverter.ToString(row["NO"], "");
                name = DBValueToCLRConverter.ToString(row["NAME"], "");
                description = DBValueToCLRConverter.ToString(row["DESCRIPTION"], "");
                type = DBValueToCLRConverter.ToString(row["TYPE"], "");
                buyAssortmentId = DBValueToCLRConverter.ToString(row["BUYASSORTMENTID"], "");
                buyAssortmentname = DBValueToCLRConverter.ToString(row["BUYASSORTMENTNAME"], "");
                buyPooltype = DBValueToCLRConverter.ToString(row["BUYPOOLTYPE"], "");
                basis = DBValueToCLRConverter.ToString(row["BASIS"], "");
                forCardholders = DBValueToCLRConverter.ToInt(row["FORCARDHOLDERS"], 0);
                advtMedia = DBValueToCLRConverter.ToString(row["ADVTMEDIA"], "");
                category = DBValueToCLRConverter.ToString(row["CATEGORY"], "");
                chargeTaxExtra = DBValueToCLRConverter.ToInt(row["CHARGETAXEXTRA"], 0);
                buyFactorType = DBValueToCLRConverter.ToString(row["BUYFACTORTYPE"], "");
                extraChgBasis = DBValueToCLRConverter.ToString(row["EXTRACHGBASIS"], "");
                // Each row overwrites the value set before the loop, so the data layer receives
                // whatever the nullable converter returns, including null.
                extraChgFactor = DBValueToCLRConverter.ToNullableDecimal(row["EXTRACHGFACTOR"]);
                discAppotion = DBValueToCLRConverter.ToString(row["DISCAPPORTION"], "");
                _DAL.UpsertPromoMaster(promoMasterId, no, name, description, type, buyAssortmentId, buyAssortmentname, buyPooltype, basis, forCardholders, advtMedia, category, chargeTaxExtra, buyFactorType, extraChgBasis, extraChgFactor, discAppotion);
            }
        }

        /// <summary>
        /// Inserts one detail record per row from the PROMOMASTERID, SEQ and LINEBENEFIT columns.
        /// The rows may carry any master id, not only the one used for the delete above.
        /// </summary>
        private void InsertPromoDetail(DataTable promoDetail)
        {
            var promoMasterId = string.Empty;
            var sequence = 0;
            var benefitname = string.Empty;
            foreach (DataRow row in promoDetail.Rows)
            {
                promoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                // SEQ falls back to 0, so rows without a sequence all reach the data layer with
                // sequence 0.
                sequence = DBValueToCLRConverter.ToInt(row["SEQ"], 0);
                benefitname = DBValueToCLRConverter.ToString(row["LINEBENEFIT"], "");
                _DAL.InsertPromoDetail(promoMasterId, sequence, benefitname);
            }
        }

        /// <summary>
        /// Inserts one slab record per row. The numeric range, factor and benefit-code columns stay
        /// nullable, while getAutoInclude falls back to 0. Column names are mixed case, for example
        /// SIMPLEFACTOR and slabRangeFrom. DataRow lookup by name ignores case unless two columns
        /// differ only in case, so both spellings resolve.
        /// </summary>
        private void InsertPromoSlab(DataTable promoSlab)
        {
            var promoMasterId = string.Empty;
            int? simpleFactor;
            decimal? slabRangeFrom;
            decimal? slabRangeTo;
            int? getBenefitCode;
            var getBenefitName = string.Empty;
            var getVoucherName = string.Empty;
            var getVoucherShortDesc = string.Empty;
            var getVoucherTextToPrint = string.Empty;
            int? getFactor;
            var getMethod = string.Empty;
            var getPoolType = string.Empty;
            var getAssortmentId = string.Empty;
            var getAssortmentName = string.Empty;
            var getAutoInclude = 0;
            var discountType = string.Empty;
            decimal? discountFactor;
            var discountPriceBasisfactor = string.Empty;
            foreach (DataRow row in promoSlab.Rows)
            {
                promoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                simpleFactor = DBValueToCLRConverter.ToNullableInt(row["SIMPLEFACTOR"]);
                slabRangeFrom = DBValueToCLRConverter.ToNullableDecimal(row["slabRangeFrom"]);
                slabRangeTo = DBValueToCLRConverter.ToNullableDecimal(row["slabRangeTo"]);
                getBenefitCode = DBValueToCLRConverter.ToNullableInt(row["GETBENEFITCODE"]);
                getBenefitName = DBValueToCLRConverter.ToString(row["getBenefitName"], "");
                getVoucherName = DBValueToCLRConverter.ToString(row["getVoucherName"], "");
                getVoucherShortDesc = DBValueToCLRConverter.ToString(row["getVoucherShortDesc"], "");
                getVoucherTextToPrint = DBValueToCLRConverter.ToString(row["getVoucherTextToPrint"], "");
                getFactor = DBValueToCLRConverter.ToNullableInt(row["getFactor"]);
                getMethod = DBValueToCLRConverter.ToString(row["getMethod"], "");
                getPoolType = DBValueToCLRConverter.ToString(row["getPoolType"], "");
                getAssortmentId = DBValueToCLRConverter.ToString(row["getAssortmentId"], "");
                getAssortmentName = DBValueToCLRConverter.ToString(row["getAssortmentName"], "");
                getAutoInclude = DBValueToCLRConverter.ToInt(row["getAutoInclude"], 0);
                discountType = DBValueToCLRConverter.ToString(row["discountType"], "");
                discountFactor = DBValueToCLRConverter.ToNullableDecimal(row["discountFactor"]);
                // The discountPriceBasis column is the source of the value passed as the last
                // argument.
                discountPriceBasisfactor = DBValueToCLRConverter.ToString(row["discountPriceBasis"], "");

                _DAL.InsertPromoSlab(promoMasterId, simpleFactor, slabRangeFrom, slabRangeTo, getBenefitCode, getBenefitName, getVoucherName, getVoucherShortDesc, getVoucherTextToPrint, getFactor, getMethod, getPoolType, getAssortmentId, getAssortmentName, getAutoInclude, discountType, discountFactor, discountPriceBasisfactor);
            }
        }

        private void InsertPromoAssmtIncludeInBulk(DataTable promoAssmtInclude)
        {
            // The guard keeps an empty include table from reaching the bulk insert.
            if (promoAssmtInclude.Rows.Count > 0)
                _DAL.InsertPromoAssmtIncludeInBulk(promoAssmtInclude);
        }

        /// <summary>
        /// Inserts one exclude record per row, passing 25 values: hierarchy levels, cat1–cat8,
        /// Desc1–Desc6, the item id, a price range and a creation-date range. The range bounds are
        /// nullable; every string field falls back to "".
        /// </summary>
        private void InsertPromoAssmtExclude(DataTable promoAssmtExclude)
        {
            var assortmentId = string.Empty;
            var division = string.Empty;
            var section = string.Empty;
            var department = string.Empty;
            var article = string.Empty;
            var cat1 = string.Empty;
            var cat2 = string.Empty;
            var cat3 = string.Empty;
            var cat4 = string.Empty;
            var cat5 = string.Empty;
            var cat6 = string.Empty;
            var cat7 = string.Empty;
            var cat8 = string.Empty;
            var desc1 = string.Empty;
            var desc2 = string.Empty;
            var desc3 = string.Empty;
            var desc4 = string.Empty;
            var desc5 = string.Empty;
            var desc6 = string.Empty;
            var itemId = string.Empty;
            var priceRangeBasis = string.Empty;
            decimal? priceRangeFrom;
            decimal? priceRangeTo;
            DateTime? creationDateFrom;
            DateTime? creationDateTo;
            foreach (DataRow row in promoAssmtExclude.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(row["assortmentId"], "");
                division = DBValueToCLRConverter.ToString(row["division"], "");
                section = DBValueToCLRConverter.ToString(row["section"], "");
                department = DBValueToCLRConverter.ToString(row["department"], "");
                article = DBValueToCLRConverter.ToString(row["article"], "");
                cat1 = DBValueToCLRConverter.ToString(row["cat1"], "");
                cat2 = DBValueToCLRConverter.ToString(row["cat2"], "");
                cat3 = DBValueToCLRConverter.ToString(row["cat3"], "");
                cat4 = DBValueToCLRConverter.ToString(row["cat4"], "");
                cat5 = DBValueToCLRConverter.ToString(row["cat5"], "");
                cat6 = DBValueToCLRConverter.ToString(row["cat6"], "");
                cat7 = DBValueToCLRConverter.ToString(row["cat7"], "");
                cat8 = DBValueToCLRConverter.ToString(row["cat8"], "");
                desc1 = DBValueToCLRConverter.ToString(row["Desc1"], "");
                desc2 = DBValueToCLRConverter.ToString(row["Desc2"], "");
                desc3 = DBValueToCLRConverter.ToString(row["Desc3"], "");
                desc4 = DBValueToCLRConverter.ToString(row["Desc4"], "");
                desc5 = DBValueToCLRConverter.ToString(row["Desc5"], "");
                desc6 = DBValueToCLRConverter.ToString(row["Desc6"], "");
                itemId = DBValueToCLRConverter.ToString(row["itemId"], "");
                priceRangeBasis = DBValueToCLRConverter.ToString(row["priceRangeBasis"], "");
                priceRangeFrom = DBValueToCLRConverter.ToNullableDecimal(row["priceRangeFrom"]);
                priceRangeTo = DBValueToCLRConverter.ToNullableDecimal(row["priceRangeTo"]);
                creationDateFrom = DBValueToCLRConverter.ToNullableDateTime(row["CreationDateFrom"]);
                creationDateTo = DBValueToCLRConverter.ToNullableDateTime(row["CreationDateTo"]);

                _DAL.InsertPromoAssmtExclude(assortmentId, division, section, department, article, cat1, cat2, cat3, cat4, cat5, cat6, cat7, cat8, desc1, desc2, desc3, desc4, desc5, desc6, itemId, priceRangeBasis, priceRangeFrom, priceRangeTo, creationDateFrom, creationDateTo);
            }
        }

        /// <summary>
        /// This wrapper and the delete wrappers below pass one key straight to _DAL. HandleEvent
        /// calls the assortment deletes once per distinct AssortmentId and the detail and slab
        /// deletes once, with the first master id.
        /// </summary>
        private void DeletePromoAssmtInclude(string assortmentId)
        {
            _DAL.DeletePromoAssmtInclude(assortmentId);

        }
        private void DeletePromoAssmtExclude(string assortmentId)
        {
            _DAL.DeletePromoAssmtExclude(assortmentId);
        }
        private void DeletePromoDetail(string promoMasterId)
        {
            _DAL.DeletePromoDetail(promoMasterId);
        }
        private void DeletePromoSlab(string promoMasterId)
        {
            _DAL.DeletePromoSlab(promoMasterId);
        }
        private string GetBuyAssortmentId(string promoMasterId)
        {
            return _DAL.GetBuyAssortmentId(promoMasterId);
        }

        /// <summary>
        /// Deletes buy rows once per master row, using the promomasterid column, which resolves
        /// case-insensitively. An empty master table deletes nothing.
        /// </summary>
        public void DeletePromobuy(DataTable PromoMaster)
        {
            foreach (DataRow row in PromoMaster.Rows)
            {
                var mastId = DBValueToCLRConverter.ToString(row["promomasterid"], "");
                _DAL.DeletePromoBuy(mastId);
            }
        }
        /// <summary>
        /// Inserts one buy record per row, carrying PromoBuyId over from the event data. PromoBuyId
        /// and Factor fall back to 0, so a row missing either value is still inserted with 0.
        /// </summary>
        public void InsertPromoBuy(DataTable promoBuy)
        {
            var promobuyid = 0;
            var promoMasterId = string.Empty;
            var assortmentId = string.Empty;
            var factor = 0;
            var assortmentName = string.Empty;
            foreach (DataRow row in promoBuy.Rows)
            {
                promobuyid = DBValueToCLRConverter.ToInt(row["PromoBuyId"], 0);
                promoMasterId = DBValueToCLRConverter.ToString(row["PromoMasterId"], "");
                assortmentId = DBValueToCLRConverter.ToString(row["AssortmentId"], "");
                factor = DBValueToCLRConverter.ToInt(row["Factor"], 0);
                assortmentName = DBValueToCLRConverter.ToString(row["AssortmentName"], "");
                _DAL.InsertPromoBuy(promobuyid, promoMasterId, assortmentId, factor, assortmentName);
            }
        }
        #endregion Internal functions
        #endregion Protected functions directives
    }
}
