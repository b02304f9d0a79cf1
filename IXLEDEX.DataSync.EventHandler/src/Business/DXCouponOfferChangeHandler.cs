/*
 * Applies a coupon offer change event in four ordered steps. First, each CouponOffer row is
 * upserted. Next, the assortment links of those offers are deleted and re-inserted from
 * CouponAssrt. Then the include rules of each assortment in CouponAssrt are deleted and replaced
 * by one bulk insert of PromoAssmtInclude. Finally, if present, PromoAssmtExclude replaces the
 * exclude rules of the same assortments one row at a time. CouponAssrt links the steps together:
 * it supplies the assortment IDs whose include and exclude rules get cleared.
 */
using System;
using VeldeBex;
using Common.Types.DataSync;
using NPOS.Types.DataSync;
using System.Data;
using Microsoft.Practices.Unity;
using Common.DataSync.Business;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXCouponOfferChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Obtained from the Unity container at construction and shared by all four steps.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXCouponOfferChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// The row-count log lines index CouponOffer, CouponAssrt and PromoAssmtInclude directly,
        /// so the event must contain them. Only PromoAssmtExclude is guarded by Contains. Raising
        /// the indent in try and lowering it in finally keeps log nesting correct when a DAL call
        /// throws.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet data;

            try
            {
                Logger.IndentLevel++;
                data = dxEvent.Data;

                Logger.Log(LogLevel.Verbose, string.Format("DXCouponOfferChange: Upserting Coupon offer. Records = {0}...", data.Tables["CouponOffer"].Rows.Count), true);
                UpsertCouponOffer(data.Tables["CouponOffer"]);

                Logger.Log(LogLevel.Verbose, string.Format("DXCouponOfferChange: Deleting/Inserting coupon offer assortment. Records = {0}...", data.Tables["CouponAssrt"].Rows.Count), true);
                // The offer table drives the deletes and the link table drives the inserts, so
                // offers with no remaining links end up with none stored.
                DeleteInsertCouponOfferAssortment(data.Tables["CouponOffer"], data.Tables["CouponAssrt"]);

                Logger.Log(LogLevel.Verbose, string.Format("DXCouponOfferChange: delete and insert promo assortment include Records = {0}...", data.Tables["PromoAssmtInclude"].Rows.Count), true);
                // Uses CouponAssrt rather than the include table for the IDs to clear, so include
                // rules of assortments not linked in this event are untouched.
                DeleteInsertPromoAssmtIncludeInBulk(data.Tables["CouponAssrt"], data.Tables["PromoAssmtInclude"]);

                // When this table is missing, existing exclude rules stay in place.
                if (data.Tables.Contains("PromoAssmtExclude"))
                {
                    Logger.Log(LogLevel.Verbose, string.Format("DXCouponOfferChange: delete and insert assortment (Exclude). Records = {0}...", data.Tables["PromoAssmtExclude"].Rows.Count), true);
                    DeleteInsertPromoAssmtExclude(data.Tables["CouponAssrt"], data.Tables["PromoAssmtExclude"]);
                }
            }
            finally { Logger.IndentLevel--; }
        }

        /// <summary>
        /// Returns on a null table. Otherwise it upserts row by row, so two offers give two DAL
        /// calls keyed by their COUPONOFFERID.
        /// </summary>
        private void UpsertCouponOffer(DataTable couponOffer)
        {
            if (couponOffer == null) return;

            // Reused across iterations; each call gets only the values just read from the current
            // row.
            string CouponOfferId = string.Empty;
            string Name = string.Empty;                   
            string ShortCode = string.Empty;              
            string Description = string.Empty;            
            string IssueType = string.Empty;              
            int IsExtinct = 0;                           
            int AllowRedOnpromoItem  = 0;              
            decimal MinimumRedValue = decimal.Zero;

            foreach (DataRow row in couponOffer.Rows)
            {
                CouponOfferId = DBValueToCLRConverter.ToString(row["COUPONOFFERID"]);
                Name = DBValueToCLRConverter.ToString(row["NAME"]);
                ShortCode = DBValueToCLRConverter.ToString(row["SHORTCODE"]);
                Description = DBValueToCLRConverter.ToString(row["DESCRIPTION"]);
                IssueType = DBValueToCLRConverter.ToString(row["ISSUETYPE"]);
                // Both flag columns are read as ints and passed to the upsert as ints.
                IsExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"]);
                AllowRedOnpromoItem = DBValueToCLRConverter.ToInt(row["ALLOWREDONPROMOITEM"]);
                MinimumRedValue = DBValueToCLRConverter.ToDecimal(row["MINIMUMREDVALUE"]);

                _DAL.UpsertCouponOffer(CouponOfferId, Name, ShortCode, Description, IssueType, IsExtinct, AllowRedOnpromoItem, MinimumRedValue);
            }
            return;
        }

        /// <summary>
        /// Deletes the links for every listed offer first, then inserts the rows of couponAssort.
        /// For example, if offer B appears with one old link and two new rows, it ends with exactly
        /// those two links.
        /// </summary>
        private void DeleteInsertCouponOfferAssortment(DataTable couponOffer, DataTable couponAssort)
        { 
            string CouponAssrtId = string.Empty;
            string CouponOfferId = string.Empty;
            string AssrtId = string.Empty;

            foreach (DataRow row in couponOffer.Rows)
            {             
                CouponOfferId = DBValueToCLRConverter.ToString(row["COUPONOFFERID"]); ;

                _DAL.DeleteCouponOfferAssort (CouponOfferId);
            }
            // The empty check comes after the delete loop, so links are still cleared when no new
            // ones arrive.
            if (couponAssort.Rows.Count == 0)  return;

            // COUPONOFFERID is taken from each link row and not compared with the offers cleared
            // above.
            foreach (DataRow row in couponAssort.Rows)
            {
                CouponAssrtId = DBValueToCLRConverter.ToString(row["COUPONASSRTID"]);
                CouponOfferId = DBValueToCLRConverter.ToString(row["COUPONOFFERID"]);
                AssrtId = DBValueToCLRConverter.ToString(row["ASSRTID"]);

                _DAL.InsertCouponOfferAssort(CouponAssrtId, CouponOfferId, AssrtId);
            }

        }

        /// <summary>
        /// Removes include rules per ASSRTID from CouponAssrt, then sends the whole include table
        /// in one bulk call. With CouponAssrt empty it returns before deleting, and any include
        /// rows are then not inserted.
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

            // An empty include table skips the bulk insert, leaving the cleared assortments with
            // no include rules.
            if (promoAssmtInclude.Rows.Count > 0) _DAL.InsertPromoAssmtIncludeInBulk(promoAssmtInclude);

        }

        /// <summary>
        /// Clears exclude rules per linked assortment, then inserts each exclude row separately
        /// with 25 values.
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

            // No links means no deletes and no inserts, whatever the exclude table holds.
            if (couponAssort.Rows.Count == 0) return;

            foreach (DataRow row in couponAssort.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(row["ASSRTID"]);

                _DAL.DeletePromoAssmtExclude(assortmentId);
            }

            // Each insert uses the exclude row's own assortmentId column, not an ID from
            // CouponAssrt.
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
                // Price bounds use the nullable decimal converter and reach the DAL as decimal?
                // values.
                priceRangeFrom = DBValueToCLRConverter.ToNullableDecimal(excludeRow["priceRangeFrom"]);
                priceRangeTo = DBValueToCLRConverter.ToNullableDecimal(excludeRow["priceRangeTo"]);
                // The CreationDateFrom and CreationDateTo columns become the fromDate and toDate
                // arguments.
                fromDate = DBValueToCLRConverter.ToNullableDateTime(excludeRow["CreationDateFrom"]);
                toDate = DBValueToCLRConverter.ToNullableDateTime(excludeRow["CreationDateTo"]);

                _DAL.InsertPromoAssmtExclude(assortmentId, division, section, department, article, cat1, cat2, cat3, cat4, cat5, cat6
                       , cat7, cat8, desc1, desc2, desc3, desc4, desc5, desc6, itemId, priceRangeBasis, priceRangeFrom, priceRangeTo
                       , fromDate, toDate);
            }
        }
    }
}
