namespace IXLEDEX.Common
{
    /// <summary>
    /// Reply data of the loyalty partner's customer information call.
    /// </summary>
    public class GetCustomerInfoResponse
    {
        public string PosPanelDisplay { get; set; }
    }

    /// <summary>
    /// Reply data of the loyalty partner's customer profile call.
    /// </summary>
    public class GetCustomerProfileResponse
    {
        public string responseURL { get; set; }
    }

    /// <summary>
    /// Reply data of the loyalty partner's bill void call.
    /// </summary>
    public class SubmitVoidBillResponse
    {
        public string TrxId { get; set; }
    }
}
