/*
 * Lets the report screens request daily summary data with only the flags they use. The method
 * forwards each flag unchanged, in order, and appends four false values, so callers never have to
 * spell out the trailing arguments.
 */
using System;
using NPOS.Types.Report;
using NPOS.Types.Report.BackOffice;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// The daily summary call of this screen, which has no delivery slip, POS order or online sale
    /// sections: those are left out of the report.
    /// </summary>
    internal static class BackOfficeReportModelExtensions
    {
        /// <summary>
        /// Takes the same date and flags as the longer call, minus the trailing ones. Each flag is
        /// passed straight through, with no checks or defaults.
        /// </summary>
        public static DailySummaryReportData GetDailySummaryReportData(this IBackOfficeReportModel model, DateTime date,
            bool viewDayStatistics, bool viewTerminalsummary, bool viewCashiersummary, bool viewBillSummary,
            bool viewBillCollectionSummary, bool viewVoidBillSummary, bool viewVoidBillCollectionSummary,
            bool viewVoidDEPREFBillCollectionSummary, bool viewHoldBillSummary, bool viewDiscountSummary,
            bool viewDayDepRefBill, bool viewDayDepRefBillCollection, bool viewDiscountedBillSummary,
            bool viewDuplicateBillSummary, bool viewDuplicateDepRefBillSummary, bool viewTaxSummary,
            bool viewSettlementSummary, bool viewSaleovertime, bool viewCreditNoteSummary, bool viewDebitNoteSummary,
            bool viewUOMWiseSaleSummary, bool viewGVBillSummary, bool viewGVBill, bool viewGVBillCollection,
            bool viewDuplicateGVBill, bool viewPTCBill, bool viewDuplicatePTCBill)
        {
            // This call passes more arguments than the extension takes, so it cannot bind back to
            // it and cannot recurse. The four trailing false values turn those last options off
            // for every caller.
            return model.GetDailySummaryReportData(date, viewDayStatistics, viewTerminalsummary, viewCashiersummary,
                viewBillSummary, viewBillCollectionSummary, viewVoidBillSummary, viewVoidBillCollectionSummary,
                viewVoidDEPREFBillCollectionSummary, viewHoldBillSummary, viewDiscountSummary, viewDayDepRefBill,
                viewDayDepRefBillCollection, viewDiscountedBillSummary, viewDuplicateBillSummary,
                viewDuplicateDepRefBillSummary, viewTaxSummary, viewSettlementSummary, viewSaleovertime,
                viewCreditNoteSummary, viewDebitNoteSummary, viewUOMWiseSaleSummary, viewGVBillSummary, viewGVBill,
                viewGVBillCollection, viewDuplicateGVBill, viewPTCBill, viewDuplicatePTCBill, false, false, false, false);
        }
    }
}
