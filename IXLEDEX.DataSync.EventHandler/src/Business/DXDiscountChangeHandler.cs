/*
 * Applies a discount-change event in two ordered steps. First, every row of the Discount table is
 * upserted with one shared timestamp. Then the block list of each of those discounts is rebuilt
 * from the DiscountBlockList table. All writes go through the data access object resolved from
 * Unity in the constructor. Unlike the allocation handler, stored discounts missing from the event
 * are not flagged extinct here; only the discounts present are written.
 */
using System;
using System.Data;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXDiscountChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;

        public DXDiscountChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        override protected void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // The indent is raised for the step logs and restored in finally, even if a write
                // throws.
                this.Logger.IndentLevel++;

                DataSet dxEventData = dxEvent.Data;

                //Step 1: Write the discounts to the DB
                this.Logger.Log(LogLevel.Debug, $"DXDiscountChangeHandler: Updating Discount. Records = {dxEventData.Tables["Discount"].Rows.Count}...");
                UpdateDiscount(dxEventData.Tables["Discount"]);

                //Step 2:Update the Discount BlockList
                this.Logger.Log(LogLevel.Debug, $"DXDiscountChangeHandler: Updating discount block list. Records = {dxEventData.Tables["DiscountBlockList"].Rows.Count}...");
                // The Discount table drives this step. Block-list rows are written only for
                // discounts present in that table, and each such discount's stored block list is
                // deleted first.
                UpsertDiscountBlockList(dxEventData.Tables["DiscountBlockList"], dxEventData.Tables["Discount"]);


            }
            finally
            {
                this.Logger.IndentLevel--;
            }
        }

        #region Empty database with adding

        // Discount Data
        private void UpdateDiscount(DataTable discount)
        {
            // A null table writes nothing.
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

            // The timestamp is read once, so every discount in this event is written with the same
            // last-exchange time.
            DateTime LastDataExchangeDateTime = AppContext.CurrentDate;

            foreach (DataRow row in discount.Rows)
            {
                discountId = DBValueToCLRConverter.ToString(row["DiscountId"], "");
                name = DBValueToCLRConverter.ToString(row["Name"], "");
                factor = DBValueToCLRConverter.ToDecimal(row["Factor"], 0);
                basis = DBValueToCLRConverter.ToString(row["Basis"], "");
                isChangeableAtPOS = DBValueToCLRConverter.ToInt(row["IsChangeableAtPos"], 0);
                applicableAtPOS = DBValueToCLRConverter.ToString(row["ApplicableAt"], "");
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);
                appliesTo = DBValueToCLRConverter.ToString(row["AppliesTo"], "");
                // The two limits are read as decimal?, so an absent value can be passed on as null
                // instead of 0.
                maxDiscAmt = DBValueToCLRConverter.ToNullableDecimal(row["MaxDiscAmt"]);
                discApplMinBillValue = DBValueToCLRConverter.ToNullableDecimal(row["DiscApplMinBillValue"]);


                _DAL.UpsertDiscount(discountId, name, factor,
                                    basis, isChangeableAtPOS, applicableAtPOS,
                                    isExtinct, appliesTo, maxDiscAmt,
                                    discApplMinBillValue, LastDataExchangeDateTime);

            }
        }


        /// <summary>
        /// For each incoming discount, its stored block list is deleted and the matching
        /// DiscountBlockList rows are inserted. Example: discount D1 with two block-list rows ends
        /// with exactly those two stored rows, and a discount with none ends with an empty list.
        /// </summary>
        private void UpsertDiscountBlockList(DataTable discountBlocklist, DataTable discount)
        {
            foreach (DataRow row in discount.Rows)
            {
                string discountId = DBValueToCLRConverter.ToString(row["DiscountId"], "");
                // The delete must precede the inserts; otherwise the new rows would be added to
                // the old ones instead of replacing them.
                DeleteDiscountBlockList(discountId);
                // Single quotes are doubled so an apostrophe in the id stays inside the Select
                // filter literal.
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
                                                desc1, desc2, desc3, desc4, desc5, desc6, itemId);
                }
            }
        }


        /// <summary>
        /// Thin wrapper that clears one discount's stored block list.
        /// </summary>
        void DeleteDiscountBlockList(string discountId)
        {
            _DAL.DeleteDiscountBlockList(discountId);
        }

        #endregion

    }
}
