/*
 * Replaces price lists and their assortments from an event. Each PriceList row is upserted and its
 * id collected; then the assortments for all collected ids are deleted and the PriceListAssortment
 * rows are inserted. The two steps share the priceListIds list and the priceListId field, so
 * UpsertPriceLists must run before InsertPriceListAssortments on the same instance. Both tables
 * must be present, since their row counts are logged before use.
 */
using Common.DataSync;
using VeldeBex;
using VeldeBex.Reporting;
using IXLEDEX.Inventory.Business;
using NPOS.Types;
using NPOS.Types.DataSync;
using NPOS.Types.Inventory;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Data.SqlClient;


namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Applies price list headers and then replaces their assortments. The header ids are kept
    /// in priceListIds for the assortment step.
    /// </summary>
    public class DXPriceListChangeHandler : DXEventHandlerBase
    {
        #region Variables
        private IDataSyncEventHandlerDataAccess _DAL;
        /// <summary>
        /// Id of the last PriceList row upserted. It stays on the instance after the event, so a
        /// later call with no headers falls back to it, or to 0 on a new instance.
        /// </summary>
        private int priceListId;
        /// <summary>
        /// Cleared at the start of each header step, so it holds only ids from the current
        /// PriceList table, duplicates included.
        /// </summary>
        private List<int> priceListIds = new List<int>();
        #endregion

        #region Constructor
        public DXPriceListChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        #endregion Constructor

        protected override void HandleEvent(Common.Types.DataSync.IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;

                DataSet ds = dxEvent.Data;

                Logger.Log(LogLevel.Trace, string.Format("DXPriceListChangeHandler: Updating Price Lists. Records = {0}...", ds.Tables["PriceList"].Rows.Count), true);

                UpsertPriceLists(ds.Tables["PriceList"]);

                Logger.Log(LogLevel.Trace, string.Format("DXPriceListChangeHandler: Updating Price List Assortments. Records = {0}...", 
                    ds.Tables["PriceListAssortment"].Rows.Count), true);
                InsertPriceListAssortments(ds.Tables["PriceListAssortment"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        #region Supporting Methods        

        /// <summary>
        /// Upserts each header row in table order and records its id for the assortment step. An
        /// empty table leaves the list empty and priceListId unchanged.
        /// </summary>
        public void UpsertPriceLists(DataTable priceLists)
        {
            priceListIds.Clear();
            foreach (DataRow dr in priceLists.Rows)
            {
                // Each row overwrites the field; every id is also kept for the assortments.
                priceListId = DBValueToCLRConverter.ToInt(dr["PriceListId"], 0);
                priceListIds.Add(priceListId);
                string priceListName = DBValueToCLRConverter.ToString(dr["PriceListName"], "");
                string remarks = DBValueToCLRConverter.ToString(dr["Remarks"], "");
                DateTime? lastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(dr["LastModifiedOn"]);
                string priceType = DBValueToCLRConverter.ToString(dr["PriceType"], "");
                string discountMode = DBValueToCLRConverter.ToString(dr["DiscountMode"], "");
                string includeTaxdiscount = DBValueToCLRConverter.ToString(dr["IncludeTaxInDiscount"], "");
                string discountBasis = DBValueToCLRConverter.ToString(dr["DiscountBasis"], "");
                decimal? discountFactor = DBValueToCLRConverter.ToNullableDecimal(dr["DiscountFactor"]);
                // Declared nullable but never null here: a missing MultiplesOf becomes 0, unlike
                // DiscountFactor just above, which can stay null.
                decimal? multipleOf = DBValueToCLRConverter.ToDecimal(dr["MultiplesOf"], 0);
                string roundLimit = DBValueToCLRConverter.ToString(dr["RoundLimit"], "");
                string taxRateBasis = DBValueToCLRConverter.ToString(dr["TaxRateBasis"], "");
                int isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"]);
 
                _DAL.UpsertPriceLists(priceListId, priceListName, remarks, lastModifiedOn, priceType,
                                      discountMode, includeTaxdiscount, discountBasis, discountFactor, multipleOf,
                                      roundLimit, taxRateBasis, isExtinct);
            }
        }

        /// <summary>
        /// Replaces assortments, as a delete then insert, for the price list ids kept by the last
        /// header upsert. Each row is stored under its own PriceListId when the row carries one.
        /// </summary>
        public void InsertPriceListAssortments(DataTable priceListAssortments)
        {
            // DefaultIfEmpty means that with no header rows the delete still runs once, for the
            // priceListId field. Example: headers 5, 5 and 7 give deletes for 5 and 7, while no
            // headers on a fresh instance give one delete for 0. All deletes finish before the
            // first insert, so an empty assortment table leaves those lists with no assortments.
            foreach (int id in priceListIds.DefaultIfEmpty(priceListId).Distinct())
                _DAL.DeletePriceListAssortments("PriceListId = " + id);

            foreach (DataRow dr in priceListAssortments.Rows)
            {
                int priceListAssortmentId = DBValueToCLRConverter.ToInt(dr["PriceListAssortmentId"], 0);
                string division = DBValueToCLRConverter.ToString(dr["Division"], "");
                string section = DBValueToCLRConverter.ToString(dr["Section"], "");
                string department = DBValueToCLRConverter.ToString(dr["Department"], "");
                string article = DBValueToCLRConverter.ToString(dr["Article"], "");
                string cat1 = DBValueToCLRConverter.ToString(dr["Cat1"], "");
                string cat2 = DBValueToCLRConverter.ToString(dr["Cat2"], "");
                string cat3 = DBValueToCLRConverter.ToString(dr["Cat3"], "");
                string cat4 = DBValueToCLRConverter.ToString(dr["Cat4"], "");
                string cat5 = DBValueToCLRConverter.ToString(dr["Cat5"], "");
                string cat6 = DBValueToCLRConverter.ToString(dr["Cat6"], "");
                DateTime? dateFrom = DBValueToCLRConverter.ToNullableDateTime(dr["DateFrom"]);
                DateTime? dateTo = DBValueToCLRConverter.ToNullableDateTime(dr["DateTo"]);
                // DiscountFactor here is non-null with fallback 0, while PriceFrom, PriceTo and
                // Priority may stay null.
                decimal discountFactor = DBValueToCLRConverter.ToDecimal(dr["DiscountFactor"], 0);
                string itemId = DBValueToCLRConverter.ToString(dr["ItemId"], "");
                string exceptionBasis = DBValueToCLRConverter.ToString(dr["ExceptionBasis"], "");
                decimal? priceFrom = DBValueToCLRConverter.ToNullableDecimal(dr["PriceFrom"]);
                decimal? priceTo = DBValueToCLRConverter.ToNullableDecimal(dr["PriceTo"]);
                decimal? priority = DBValueToCLRConverter.ToNullableDecimal(dr["Priority"]);

                // The row's PriceListId is used when present, else the id from the header step.
                int rowPriceListId = dr.Table.Columns.Contains("PriceListId") ? DBValueToCLRConverter.ToInt(dr["PriceListId"], priceListId) : priceListId;
                // Inserts follow row order; PriceListAssortmentId is passed as read, with 0 as its
                // fallback.
                _DAL.InsertPriceListAssortment(priceListAssortmentId, rowPriceListId, division, section, department, article, cat1, cat2, cat3, cat4, cat5, cat6, dateFrom, dateTo,
                                               discountFactor, itemId, exceptionBasis, priceFrom, priceTo, priority);
            }

        }

        #endregion Supporting Methods
    }
}
