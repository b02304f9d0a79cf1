namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The void-reason dialog of a delivery slip, driven by VoidDeliverySlipReasonPresenter with the
    /// same reason, remarks, OK and Cancel as the bill's (IXLEDEX.SharedUI.xctlBillVoidReason).
    /// </summary>
    public class xctlDSVoidReason : IXLEDEX.SharedUI.xctlBillVoidReason
    {
    }
}
