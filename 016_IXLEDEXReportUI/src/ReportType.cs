namespace IXLEDEX.Report.UI
{
	/// <summary>
	/// Kinds of documents the text report helper can produce.
	/// </summary>
	public enum ReportType
	{
        POSInvoice,
        GVBill,
        DepositBill,
        RefundBill,
        PTCBill,
        VoidPOSBill,
        GRT,
        Packet,
        DeliverySlip,
        DeliverySlipVoid,
        POSOrder,
        HoldPOSBill,
        StockPointTransfer,
        GoodsReceive,
        BelroZaInOut,
        BelroZaDrop
	}
}
