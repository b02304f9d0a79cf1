namespace NPOS.Types.Inventory
{
    /// <summary>
    /// Kinds of document whose lines move stock; the inventory posting maps each to its ledger
    /// type code.
    /// </summary>
    public enum StockEntryTypes
    {
        GOODSRETURN,
        GOODSRECEIPTCHALLAN,
        POS,
        STOCKTRANSFERIN,
        STOCKTRANSFEROUT,
        INADJUSTMENT,
        OUTADJUSTMENT,
        OPNSTOCK,
        PACKINGTOINVENTORYITEM,
        PACKINGFROMINVENTORYITEM,
        PURSTOCK,
        PURRTNSTOCK,
        CONVERSIONISSUE,
        CONVERSIONRECEIPT,
        DELIVERYSLIP,
        MISCISSUE,
        MISCRECEIPT,
        PACKINGTOINVENTORYITEM_VOID,
        PACKINGFROMINVENTORYITEM_VOID,
        ORDERSALE,
        RetailInvoice,
        SalesReturn,
        OPENING,
        OpeningStock,
        ConversionIn,
        ConversionOut,
        MiscellaneousIssue,
        MiscellaneousReceipt,
        LocalPurchase,
        LocalPurchaseRT,
        OnlineSale
    }
}
