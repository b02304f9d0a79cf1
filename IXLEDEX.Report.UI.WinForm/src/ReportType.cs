using System;

namespace IXLEDEX.Report.UI.WinForm
{
    /// <summary>
    /// Identifies the different type of reports
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// POS Invoice Report
        /// </summary>
        POSInvoice,

        /// <summary>
        /// Gift Voucher Report
        /// </summary>
        GVBill,

        /// <summary>
        /// Deposit Bill
        /// </summary>
        DepositBill,

        /// <summary>
        /// Refund (General Refund) Bill
        /// </summary>
        RefundBill,

        /// <summary>
        /// Payment to Customer Bill
        /// </summary>
        PTCBill,

        /// <summary>
        /// Void POS Bill
        /// </summary>
        VoidPOSBill,

        /// <summary>
        /// Goods Return Bill
        /// </summary>
        GRT,

        /// <summary>
        /// Packet Bill
        /// </summary>
        Packet
    }
}
