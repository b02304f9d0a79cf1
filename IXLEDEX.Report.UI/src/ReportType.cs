/*
 * Names report documents as enum members; the names after the blank line are aliases that share
 * the numbers of earlier members.
 */
namespace IXLEDEX.Report.UI
{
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
        BelroZaDrop,

        // The names the invoice screen (104) prints by, for the documents above.
        PosInvoiceReport = POSInvoice,
        ReprintLastBill = POSInvoice,
        Standard = POSInvoice,
        Invoice = HoldPOSBill,
        BillOnHold = HoldPOSBill,
        BillHoldRecall = HoldPOSBill,
        BillVoid = VoidPOSBill,
        VoidPOSInvoice = VoidPOSBill,
        /// <summary>
        /// A new member without an initializer added after this line would get DeliverySlipVoid's
        /// number plus one, the same number as POSOrder.
        /// </summary>
        VoidedDeliverySlip = DeliverySlipVoid
	}
}
