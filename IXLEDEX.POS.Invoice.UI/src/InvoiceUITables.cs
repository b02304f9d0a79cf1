using System;
using System.Data;
using IXLEDEX.POS.Invoice.Business;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The price rows of a scanned item that has several prices (MultiPriceListPresentation copies
    /// the item's applicable rows of v_ItemPrice into it); the cashier picks one row's RSP and MRP.
    /// </summary>
    [Serializable]
    public class MultiPriceListDataTable : DataTable
    {
        public MultiPriceListDataTable()
        {
            TableName = "MultiPriceList";
            Columns.Add("ItemPriceId", typeof(string));
            Columns.Add("ItemId", typeof(string));
            Columns.Add("EffectiveDate", typeof(DateTime));
            Columns.Add("MRP", typeof(decimal));
            Columns.Add("RSP", typeof(decimal));
            Columns.Add("Applicable", typeof(int));
            Columns.Add("IsExtinct", typeof(int));
        }

        public DataColumn ItemPriceIdColumn { get { return Columns["ItemPriceId"]; } }
        public DataColumn ItemIdColumn { get { return Columns["ItemId"]; } }
        public DataColumn EffectiveDateColumn { get { return Columns["EffectiveDate"]; } }
        public DataColumn MRPColumn { get { return Columns["MRP"]; } }
        public DataColumn RSPColumn { get { return Columns["RSP"]; } }
        public DataColumn ApplicableColumn { get { return Columns["Applicable"]; } }
        public DataColumn IsExtinctColumn { get { return Columns["IsExtinct"]; } }
    }

    /// <summary>
    /// The bill's delivery slips as DeliverySlipRemovePresenter lists them: the invoice's
    /// POSBillDeliverySlips rows with a Select mark per slip.
    /// </summary>
    [Serializable]
    public class POSBillDeliverySlipRemoveDataTable : POSBillItemCollection.POSBillDeliverySlipsDataTable
    {
        public POSBillDeliverySlipRemoveDataTable()
        {
            Columns.Add("Select", typeof(bool)).DefaultValue = false;
        }
    }
}
