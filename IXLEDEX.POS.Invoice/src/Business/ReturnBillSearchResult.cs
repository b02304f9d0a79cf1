/*
 * One row of a return-bill search, holding bill header data and one item line, with two computed
 * values: whether the bill belongs to this store and how many units can still be returned.
 */
using System;

namespace IXLEDEX.POS.Invoice.Business
{
    public class ReturnBillSearchResult
    {
        /// <summary>
        /// Each new instance calls MyStoreInfo.Get() while it is being constructed, before any
        /// property is set.
        /// </summary>
        private NPOS.Types.MyStore.MyStoreInfo _myStore = NPOS.Types.MyStore.MyStoreInfo.Get();
        public string BillNo { get; set; }
        public DateTime BillDate { get; set; }
        public string StoreName { get; set; }
        public string cuid { get; set; }

        public decimal BillNetAmt { get; set; }
        public string BillType 
        {
            get 
            {
                // "Local" is returned only when cuid equals the current store's CUID. Any other
                // value, including null, gives "Other store".
                if (cuid == _myStore.CUID)
                    return "Local";
                else
                    return "Other store"; 
            }
        }

        public string Barcode { get; set; }
        public string ItemName { get; set; }
        public decimal Price { get; set; }
        public decimal ItemQty { get; set; }
        public decimal BasicPrice { get; set; }
        public decimal ReturnedQty { get; set; }
        public Decimal AvailableQty
        {
            get
            {
                // Quantity still returnable, for example 5 bought and 2 returned gives 3; no lower
                // bound is applied.
                return this.ItemQty - this.ReturnedQty;
            }
        }

        public string POSBillId { get; set; }
        public string posbillitemid { get; set; }

        public string ItemId { get; set; }

    }
}
