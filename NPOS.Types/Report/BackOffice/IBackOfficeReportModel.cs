/*
 * Declares the back office report operations offered at the model level, as a business object
 * through IBusinessObject. Most methods take the same filters and return the same typed DataSets
 * as the data access interface. The daily summary here takes separate bool flags in place of a
 * parameter object, and this interface adds a drawer summary for closing a session and a barcode
 * check. It has no packet document or GetItem member.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Report;
using NPOS.Types.Report.Common;
using NPOS.Types.MyStore;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// Implemented by BackOfficeReportModel.
    /// </summary>
    public interface IBackOfficeReportModel : IBusinessObject
    {
        /// <summary>
        /// All flags after the date share the type bool, so the compiler cannot catch two passed in
        /// the wrong order; passing them by name keeps each flag tied to its parameter.
        /// </summary>
        DailySummaryReportData GetDailySummaryReportData(DateTime date, bool viewDayStatistics, bool viewTerminalsummary, bool viewCashiersummary, bool viewBillSummary, bool viewBillCollectionSummary, bool viewVoidBillSummary, bool viewVoidBillCollectionSummary, bool viewVoidDEPREFBillCollectionSummary, bool viewHoldBillSummary, bool viewDiscountSummary, bool viewDayDepRefBill, bool viewDayDepRefBillCollection, bool viewDiscountedBillSummary, bool viewDuplicateBillSummary, bool viewDuplicateDepRefBillSummary, bool viewTaxSummary, bool viewSettlementSummary, bool viewSaleovertime, bool viewCreditNoteSummary, bool viewDebitNoteSummary, bool viewUOMWiseSaleSummary, bool viewGVBillSummary, bool viewGVBill, bool viewGVBillCollection, bool viewDuplicateGVBill, bool viewPTCBill, bool viewDuplicatePTCBill, bool viewDeliverySlip, bool viewDeliverySlipVoid, bool viewPOSOrderSummary, bool viewOnlineSale);
        SaleTreeReportData GetSaleTreeReportData(DateTime dateFrom, DateTime dateTo, string groupLevel);
        SaleStockReportData GetSaleStockReportData(DateTime dateFrom, DateTime dateTo, DateTime dateStockAsOn, int stockPoint, bool viewItemDetails);
        GoodReceiveAdviceReportData GetGoodReceiveAdviceReportData(DateTime dateFrom, DateTime dateTo, string Status, int ReplenishmentId, bool ViewItemDetails);
        StorePerformanceReportData GetStorePerformanceReportData(DateTime dateFrom, DateTime dateTo, string basedOn);
        DrawerSummaryReportData GetDrawerSummaryReportData(int sessionId);
        DrawerSummaryReportData GetDrawerSummaryReportDataForCloseSession(int sessionId);
        SettlementSummaryReportData GetSettlementReportData(DateTime dateFrom, DateTime dateTo);
        /// <summary>
        /// The single-date settlement query; unlike the data access overload, it has its own name
        /// rather than overloading GetSettlementReportData.
        /// </summary>
        SettlementSummaryReportData GetSettlementSummaryReportdata(DateTime date);
        GRTDocumentReportData GetGRTDocumentReportData(int grtDocId);
        /// <summary>
        /// Returns only a yes or no for the given barcode text, with no report data.
        /// </summary>
        bool IsBarcodeValid(string barCode);
        BarcodeHistoryReportData GetBarcodeHistoryReportData(string ItemId, int stockPointId);
        BillRegisterReportData GetBillRegisterData(DateTime dateFrom, DateTime dateTo, int terminalId, int cashierId, bool ViewItemDetails);
    }
}
