/*
 * Applies a coupon offer allocation change event to the local store tables. Rows of CouponOffer
 * are upserted one by one. Each offer's assortment links are then deleted and rebuilt from
 * CouponAssrt. The include rules of every assortment listed in CouponAssrt are deleted and
 * bulk-inserted from PromoAssmtInclude. Last, when the event carries a PromoAssmtExclude table,
 * the exclude rules of those assortments are deleted and re-inserted row by row. All steps read
 * from one event DataSet and write through one data-access object, and the last two take their
 * assortment IDs from CouponAssrt.
 */
using VeldeBex;
using Common.Types.DataSync;
using NPOS.Types.DataSync;
using System.Data;
using Microsoft.Practices.Unity;
using Common.DataSync.Business;
using System;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXCouponOfferAllocChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Resolved once from the Unity container in the constructor; every write in the handler
        /// goes through this instance.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXCouponOfferAllocChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// CouponOffer, CouponAssrt and PromoAssmtInclude are indexed by name and their row counts
        /// logged before use, so each must be present. Only PromoAssmtExclude is optional, and it
        /// is checked with Contains. The indent rises inside try and falls in finally, even when a
        /// step throws.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet data;

            try
            {
                Logger.IndentLevel++;
                data = dxEvent.Data;
                Logger.Log(LogLevel.Verbose, string.Format("DXCouponOfferAllocChange: Upserting Coupon offer. Records = {0}...", data.Tables["CouponOffer"].Rows.Count), true);
                UpsertCouponOffer(data.Tables["CouponOffer"]);

                Logger.Log(LogLevel.Verbose, string.Format("DXCouponOfferAllocChange: Deleting/Inserting coupon offer assortment. Records = {0}...", data.Tables["CouponAssrt"].Rows.Count), true);
                // Offer rows go in as well, so an offer whose links were all removed still has its
                // old links deleted.
                DeleteInsertCouponOfferAssortment(data.Tables["CouponOffer"], data.Tables["CouponAssrt"]);

                Logger.Log(LogLevel.Verbose, string.Format("DXCouponOfferAllocChange: delete/insert promo assortment include Records = {0}...", data.Tables["PromoAssmtInclude"].Rows.Count), true);
                // Assortment IDs to clear come from CouponAssrt, not from the include table, so
                // only assortments linked in this event have their include rules replaced.
                DeleteInsertPromoAssmtIncludeInBulk(data.Tables["CouponAssrt"], data.Tables["PromoAssmtInclude"]);

                // When the event has no exclude table, the stored exclude rules are left as they
                // are rather than cleared.
                if (data.Tables.Contains("PromoAssmtExclude"))
                {
                    Logger.Log(LogLevel.Verbose, string.Format("DXCouponOfferAllocChange: Inserting assortment (Exclude). Records = {0}...", data.Tables["PromoAssmtExclude"].Rows.Count), true);
                    DeleteInsertPromoAssmtExclude(data.Tables["CouponAssrt"], data.Tables["PromoAssmtExclude"]);
                }
            }
            finally { Logger.IndentLevel--; }
        }

        /// <summary>
        /// A null table returns at once. Otherwise each row becomes a separate upsert keyed by
        /// COUPONOFFERID, so three rows mean three calls.
        /// </summary>
        private void UpsertCouponOffer(DataTable couponOffer)
        {
            if (couponOffer == null) return;

            // These locals are declared once and overwritten per row; each upsert receives only
            // the current row's values.
            string CouponOfferId = string.Empty;
            string Name = string.Empty;
            string ShortCode = string.Empty;
            string Description = string.Empty;
            string IssueType = string.Empty;
            int IsExtinct = 0;
            int AllowRedOnpromoItem = 0;
            decimal MinimumRedValue = decimal.Zero;

            foreach (DataRow row in couponOffer.Rows)
            {
                CouponOfferId = DBValueToCLRConverter.ToString(row["COUPONOFFERID"]);
                Name = DBValueToCLRConverter.ToString(row["NAME"]);
                ShortCode = DBValueToCLRConverter.ToString(row["SHORTCODE"]);
                Description = DBValueToCLRConverter.ToString(row["DESCRIPTION"]);
                IssueType = DBValueToCLRConverter.ToString(row["ISSUETYPE"]);
                // Both flags are read as ints and passed to the upsert as ints.
                IsExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"]);
                AllowRedOnpromoItem = DBValueToCLRConverter.ToInt(row["ALLOWREDONPROMOITEM"]);
                MinimumRedValue = DBValueToCLRConverter.ToDecimal(row["MINIMUMREDVALUE"]);

                _DAL.UpsertCouponOffer(CouponOfferId, Name, ShortCode, Description, IssueType, IsExtinct, AllowRedOnpromoItem, MinimumRedValue);
            }
            return;
        }

        /// <summary>
        /// Deletes the links of every offer in the event before inserting new ones. For example,
        /// with offer A in CouponOffer and no CouponAssrt rows, A's links are deleted and the
        /// method returns without inserting anything.
        /// </summary>
        private void DeleteInsertCouponOfferAssortment(DataTable couponOffer, DataTable couponAssort)
        {
            string CouponAssrtId = string.Empty;
            string CouponOfferId = string.Empty;
            string AssrtId = string.Empty;

            foreach (DataRow row in couponOffer.Rows)
            {
                CouponOfferId = DBValueToCLRConverter.ToString(row["COUPONOFFERID"]); ;

                _DAL.DeleteCouponOfferAssort(CouponOfferId);
            }
            // This early return comes only after the delete loop, so links are cleared even when
            // there is nothing to insert.
            if (couponAssort.Rows.Count == 0) return;

            // Each link row supplies its own COUPONOFFERID, which is passed through without being
            // checked against the offers just cleared.
            foreach (DataRow row in couponAssort.Rows)
            {
                CouponAssrtId = DBValueToCLRConverter.ToString(row["COUPONASSRTID"]);
                CouponOfferId = DBValueToCLRConverter.ToString(row["COUPONOFFERID"]);
                AssrtId = DBValueToCLRConverter.ToString(row["ASSRTID"]);

                _DAL.InsertCouponOfferAssort(CouponAssrtId, CouponOfferId, AssrtId);
            }

        }

        /// <summary>
        /// Clears the include rules for each ASSRTID in CouponAssrt, then hands the whole include
        /// table to a single bulk insert. An empty CouponAssrt returns before any deletion, and
        /// then the include rows in the event are not inserted either.
        /// </summary>
        private void DeleteInsertPromoAssmtIncludeInBulk(DataTable couponAssort, DataTable promoAssmtInclude)
        {
            string assortmentId = string.Empty;

            if (couponAssort.Rows.Count == 0) return;

            foreach (DataRow row in couponAssort.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(row["ASSRTID"]);

                _DAL.DeletePromoAssmtInclude(assortmentId);
            }

            // For an empty include table the bulk call is skipped, leaving the listed assortments
            // with no include rules.
            if (promoAssmtInclude.Rows.Count > 0) _DAL.InsertPromoAssmtIncludeInBulk(promoAssmtInclude);

        }

        /// <summary>
        /// Follows the same delete-then-insert pattern as the include step, but makes one insert
        /// call per exclude row, each carrying 25 values.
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
            string desc1 = string.Empty;
            string desc2 = string.Empty;
            string desc3 = string.Empty;
            string desc4 = string.Empty;
            string desc5 = string.Empty;
            string desc6 = string.Empty;
            int conditionNo = 0;
            string itemId = string.Empty;
            string priceRangeBasis = string.Empty;
            decimal? priceRangeFrom;
            decimal? priceRangeTo;
            DateTime? fromDate;
            DateTime? toDate;

            // With no assortment links, nothing is deleted and no exclude rows are inserted.
            if (couponAssort.Rows.Count == 0) return;

            foreach (DataRow row in couponAssort.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(row["ASSRTID"]);

                _DAL.DeletePromoAssmtExclude(assortmentId);
            }

            // The assortment ID for each insert comes from the exclude row's own assortmentId
            // column, not from CouponAssrt.
            foreach (DataRow excludeRow in promoAssmtExclude.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(excludeRow["assortmentId"]);
                division = DBValueToCLRConverter.ToString(excludeRow["division"]);
                section = DBValueToCLRConverter.ToString(excludeRow["section"]);
                department = DBValueToCLRConverter.ToString(excludeRow["department"]);
                article = DBValueToCLRConverter.ToString(excludeRow["article"]);
                cat1 = DBValueToCLRConverter.ToString(excludeRow["cat1"]);
                cat2 = DBValueToCLRConverter.ToString(excludeRow["cat2"]);
                cat3 = DBValueToCLRConverter.ToString(excludeRow["cat3"]);
                cat4 = DBValueToCLRConverter.ToString(excludeRow["cat4"]);
                cat5 = DBValueToCLRConverter.ToString(excludeRow["cat5"]);
                cat6 = DBValueToCLRConverter.ToString(excludeRow["cat6"]);
                cat7 = DBValueToCLRConverter.ToString(excludeRow["cat7"]);
                cat8 = DBValueToCLRConverter.ToString(excludeRow["cat8"]);
                desc1 = DBValueToCLRConverter.ToString(excludeRow["Desc1"]);
                desc2 = DBValueToCLRConverter.ToString(excludeRow["Desc2"]);
                desc3 = DBValueToCLRConverter.ToString(excludeRow["Desc3"]);
                desc4 = DBValueToCLRConverter.ToString(excludeRow["Desc4"]);
                desc5 = DBValueToCLRConverter.ToString(excludeRow["Desc5"]);
                desc6 = DBValueToCLRConverter.ToString(excludeRow["Desc6"]);
                itemId = DBValueToCLRConverter.ToString(excludeRow["itemId"]);
                priceRangeBasis = DBValueToCLRConverter.ToString(excludeRow["priceRangeBasis"]);
                // Price bounds and creation dates go through the nullable converters and are
                // passed on as nullable values, unlike the string fields.
                priceRangeFrom = DBValueToCLRConverter.ToNullableDecimal(excludeRow["priceRangeFrom"]);
                priceRangeTo = DBValueToCLRConverter.ToNullableDecimal(excludeRow["priceRangeTo"]);
                fromDate = DBValueToCLRConverter.ToNullableDateTime(excludeRow["CreationDateFrom"]);
                toDate = DBValueToCLRConverter.ToNullableDateTime(excludeRow["CreationDateTo"]);

                _DAL.InsertPromoAssmtExclude(assortmentId, division, section, department, article, cat1, cat2, cat3, cat4, cat5, cat6
                       , cat7, cat8, desc1, desc2, desc3, desc4, desc5, desc6, itemId, priceRangeBasis, priceRangeFrom, priceRangeTo
                       , fromDate, toDate);
            }
        }
    }
}
