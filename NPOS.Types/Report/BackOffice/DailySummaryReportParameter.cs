/*
 * Holds one public bool per report section, used as a set of switches that choose which sections a
 * daily summary report shows; the type has no methods and checks nothing.
 */
namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// The sections chosen for the daily summary report; each flag includes one section.
    /// </summary>
    public class DailySummaryReportParameter
    {
        /// <summary>
        /// Every flag is a plain field that starts as false, so a new instance selects no section
        /// until a caller sets the wanted ones to true.
        /// </summary>
        public bool viewDayStatistics;
        public bool viewTerminalsummary;
        public bool viewCashiersummary;
        public bool viewBillSummary;
        public bool viewBillCollectionSummary;
        public bool viewVoidBillSummary;
        public bool viewVoidBillCollectionSummary;
        public bool viewVoidDEPREFBillCollectionSummary;
        public bool viewHoldBillSummary;
        public bool viewDiscountSummary;
        public bool viewDepRefBill;
        public bool viewDepRefBillCollection;
        public bool viewDiscountedBillSummary;
        public bool viewDuplicateBillSummary;
        public bool viewDuplicateDepRefBill;
        public bool viewTaxSummary;
        public bool viewSettlementSummary;
        public bool viewSaleovertime;
        public bool viewCreditNoteSummary;
        public bool viewDebitNoteSummary;
        public bool viewUOMWiseSaleSummary;
        public bool viewGVBillsummary;
        public bool viewGVBill;
        public bool viewGVBillCollections;
        public bool viewDuplicateGVBills;
        public bool viewPTCBill;
        public bool viewDuplicatePTCBill;
        public bool viewDeliverySlip;
        public bool viewDeliverySlipVoid;
        public bool viewPOSOrderSummary;
        public bool viewOnlineSale;
    }
}
