namespace NPOS.Types.Terminal
{
    /// <summary>
    /// Document category of a till's print setting (TerminalReport.Category). The name also names
    /// the report file of the category.
    /// </summary>
    public enum ReportCategory
    {
        POS,
        GRT,
        GVBill,
        DepositBill,
        RefundBill,
        PTCBill,
        VoidBill,
        DeliverySlip,
        DeliverySlipVoid,
        POSOrder,
        HoldPOSBill,
        Packet,
        StockPointTransfer,
        GRC,
        BelroZaInOut,
        BelroZaDrop,
        Misc,
        Graphics
    }
}
