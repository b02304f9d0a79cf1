/*
 * Declares delegate types for business-layer events, each taking the sender and its own matching
 * event-args type in the standard .NET event shape.
 */
namespace IXLEDEX.POS.Invoice.Business
{
    public delegate void AfterPromoItemSpliitingEventHandler(object sender, AfterPromoItemSpliitingEventArgs e);
    public delegate void BillItemsResequencedEventHandler(object sender, BillItemsResequencedEventArgs e);
    public delegate void CancelHoldBillEventHandler(object sender, CancelHoldBillEventArgs e);
    public delegate void CustomerDownloadedEventHandler(object sender, CustomerDownloadedEventArgs e);
}
