/*
 * Serves the back-office report screens. Each public report method checks the caller's execute
 * right by name with CanExecuteMethod, asks the data-access layer for a typed DataSet, and hands
 * that DataSet to the common report model, which appends the shared GlobalSettings table before it
 * is returned. AddMemberAuthorizationRulesForType supplies the execute rights by mapping report
 * names to role lists read from module rights. AddObjectAuthorizationRules supplies the right to
 * get an instance. The daily summary and GRT document methods also add tables of their own, and
 * two helpers check whether an item exists by barcode or by item id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using NPOS.Types.Report;
using Microsoft.Practices.Unity;
using NPOS.Types.Report.BackOffice;
using NPOS.Types.Report.Common;

using NPOS.Types.MyStore;

namespace IXLEDEX.Report.Business
{
    /// <summary>
    /// Both collaborators are resolved once, in Initialize, from the shared Unity container, so
    /// every method below needs that container to hold registrations for the two interfaces.
    /// </summary>
    [Serializable]
    public class BackOfficeReportModel : BusinessObjectBase, IBackOfficeReportModel
    {
        /// <summary>
        /// Data-access layer that every report query and item lookup goes through; it is assigned
        /// only in Initialize.
        /// </summary>
        private IBackOfficeReportDataAccess _DAL;
        /// <summary>
        /// Appends the GlobalSettings table to each returned DataSet, and runs its own execute
        /// check on every call.
        /// </summary>
        private ICommonReportModel _commonReportModel;
        /// <summary>
        /// Module code whose allowed roles decide who may get an instance of this type, read in
        /// AddObjectAuthorizationRules.
        /// </summary>
        private const string ModuleShortCode = "Report";

        protected override void Initialize()
        {
            _DAL = UnityContainerExtensions.Resolve<IBackOfficeReportDataAccess>(Unity.Instance);
            _commonReportModel = UnityContainerExtensions.Resolve<ICommonReportModel>(Unity.Instance);
        }

        /// <summary>
        /// Each flag is carried twice: in DailySummaryReportParameter, which the data layer
        /// receives, and as a 'Y'/'N' column in the dtDsReportParams row added to the result. Names
        /// differ between the three places, for example viewDayDepRefBill becomes
        /// parameter.viewDepRefBill and paramRow.View_DepRefBill_Summary. A new flag must therefore
        /// be wired into both blocks by hand.
        /// </summary>
        public DailySummaryReportData GetDailySummaryReportData(DateTime date, bool viewDayStatistics,
                                        bool viewTerminalsummary, bool viewCashiersummary, bool viewBillSummary,
                                        bool viewBillCollectionSummary, bool viewVoidBillSummary, bool viewVoidBillCollectionSummary,
                                        bool viewVoidDEPREFBillCollectionSummary,
                                        bool viewHoldBillSummary, bool viewDiscountSummary, bool viewDayDepRefBill,
                                        bool viewDayDepRefBillCollection, bool viewDiscountedBillSummary, bool viewDuplicateBillSummary,
                                        bool viewDuplicateDepRefBillSummary, bool viewTaxSummary, bool viewSettlementSummary, bool viewSaleovertime,
                                        bool viewCreditNoteSummary, bool viewDebitNoteSummary, bool viewUOMWiseSaleSummary, bool viewGVBillSummary,
                                        bool viewGVBill, bool viewGVBillCollection, bool viewDuplicateGVBill,
                                        bool viewPTCBill, bool viewDuplicatePTCBill, bool viewDeliverySlip, bool viewDeliverySlipVoid, bool viewPOSOrderSummary,
                                        bool viewOnlineSale)
        {
            
            // The check runs before any data is read, so an unauthorized call never reaches the
            // data layer.
            if (!CanExecuteMethod("DailySummaryReport"))
                throw new BLLException(string.Format("User is not authorized to run Daily Summary Report."));

            
            

            DailySummaryReportParameter parameter = new DailySummaryReportParameter();
            parameter.viewDayStatistics = viewDayStatistics;
            parameter.viewTerminalsummary = viewTerminalsummary;
            parameter.viewCashiersummary = viewCashiersummary;
            parameter.viewBillSummary = viewBillSummary;
            parameter.viewBillCollectionSummary = viewBillCollectionSummary;
            parameter.viewVoidBillSummary = viewVoidBillSummary;
            parameter.viewVoidBillCollectionSummary = viewVoidBillCollectionSummary;
            parameter.viewVoidDEPREFBillCollectionSummary = viewVoidDEPREFBillCollectionSummary;
            parameter.viewHoldBillSummary = viewHoldBillSummary;
            parameter.viewDiscountSummary = viewDiscountSummary;
            parameter.viewDiscountedBillSummary = viewDiscountedBillSummary;
            parameter.viewDuplicateBillSummary = viewDuplicateBillSummary;
            parameter.viewTaxSummary = viewTaxSummary;
            parameter.viewSettlementSummary = viewSettlementSummary;
            parameter.viewSaleovertime = viewSaleovertime;
            parameter.viewCreditNoteSummary = viewCreditNoteSummary;
            parameter.viewUOMWiseSaleSummary = viewUOMWiseSaleSummary;
            parameter.viewGVBillsummary = viewGVBillSummary;
            parameter.viewGVBill = viewGVBill;
            parameter.viewGVBillCollections = viewGVBillCollection;
            parameter.viewDuplicateGVBills = viewDuplicateGVBill;
            parameter.viewDepRefBill = viewDayDepRefBill;
            parameter.viewDepRefBillCollection = viewDayDepRefBillCollection;
            parameter.viewDebitNoteSummary = viewDebitNoteSummary;
            parameter.viewDuplicateDepRefBill = viewDuplicateDepRefBillSummary;
            parameter.viewPTCBill = viewPTCBill;
            parameter.viewDuplicatePTCBill = viewDuplicatePTCBill;
            parameter.viewDeliverySlip = viewDeliverySlip;
            parameter.viewDeliverySlipVoid = viewDeliverySlipVoid;
            parameter.viewPOSOrderSummary = viewPOSOrderSummary;
            parameter.viewOnlineSale = viewOnlineSale;
            // The data layer fills the DataSet from the date and the parameter object; the params
            // row below is added only to what it returns.
            DailySummaryReportData reportData = _DAL.GetDailySummaryReportData(date, parameter);
            // Rows.Add() with no values creates and appends an empty row, and the cast gives typed
            // access so its columns can be set after it is already in the table.
            DailySummaryReportData.dtDsReportParamsRow paramRow = (DailySummaryReportData.dtDsReportParamsRow)reportData.dtDsReportParams.Rows.Add();
            paramRow.Date = date;
            // Flags are stored as the characters 'Y' or 'N', not booleans; for example,
            // viewTaxSummary = true gives View_Tax_Summary = 'Y'.
            paramRow.View_Day_statistic = viewDayStatistics ? 'Y' : 'N';
            paramRow.View_Terminal_summary = viewTerminalsummary ? 'Y' : 'N';
            paramRow.View_Cashier_summary = viewCashiersummary ? 'Y' : 'N';
            paramRow.View_Bill_Summary = viewBillSummary ? 'Y' : 'N';
            paramRow.View_Bill_Collection_Summary = viewBillCollectionSummary ? 'Y' : 'N';
            paramRow.View_Void_Bill_Summary = viewVoidBillSummary ? 'Y' : 'N';
            paramRow.View_Void_Bill_Collection_Summary = viewVoidBillCollectionSummary ? 'Y' : 'N';
            paramRow.View_Hold_Bill_Summary = viewHoldBillSummary ? 'Y' : 'N';
            paramRow.View_Discount_Summary = viewDiscountSummary ? 'Y' : 'N';
            paramRow.View_Discounted_Bill_Summary = viewDiscountedBillSummary ? 'Y' : 'N';
            paramRow.View_Duplicate_Bill_Summary = viewDuplicateBillSummary ? 'Y' : 'N';
            paramRow.View_Tax_Summary = viewTaxSummary ? 'Y' : 'N';
            paramRow.View_Settlement_Summary = viewSettlementSummary ? 'Y' : 'N';
            paramRow.View_Sale_over_time = viewSaleovertime ? 'Y' : 'N';
            paramRow.viewCreditNoteSummary = viewCreditNoteSummary ? 'Y' : 'N';
            paramRow.ViewUOMWiseSaleSummary = viewUOMWiseSaleSummary ? 'Y' : 'N';
            paramRow.ViewGVBillSummary = viewGVBillSummary ? 'Y' : 'N';
            paramRow.View_DepRefBill_Summary = viewDayDepRefBill ? 'Y' : 'N';
            paramRow.ViewDepRefBillCollections = viewDayDepRefBillCollection ? 'Y' : 'N';
            paramRow.ViewDebitNoteSummary = viewDebitNoteSummary ? 'Y' : 'N';
            paramRow.ViewDuplicateDepRefBill = viewDuplicateDepRefBillSummary ? 'Y' : 'N';
            paramRow.ViewGVBills = viewGVBill ? 'Y' : 'N';
            paramRow.ViewGVBillCollections = viewGVBillCollection ? 'Y' : 'N';
            paramRow.ViewDuplicateGVBills = viewDuplicateGVBill ? 'Y' : 'N';
            paramRow.ViewPTCBill = viewPTCBill ? 'Y' : 'N';
            paramRow.ViewDuplicatePTCBill = viewDuplicatePTCBill ? 'Y' : 'N';
            // This Summary-named column takes the void DEPREF collection flag.
            paramRow.View_Void_DEPREFBill_Summary = viewVoidDEPREFBillCollectionSummary ? 'Y' : 'N';
            paramRow.ViewDeliverySlip = viewDeliverySlip ? 'Y' : 'N';
            paramRow.ViewDeliverySlipVoid = viewDeliverySlipVoid ? 'Y' : 'N';
            paramRow.ViewPOSOrderSummary = viewPOSOrderSummary ? 'Y' : 'N';
            paramRow.ViewOnlineSale = viewOnlineSale ? 'Y' : 'N';

            // AcceptChanges marks the params row Unchanged, so it is not reported as a pending
            // insert if the DataSet's changes are inspected later.
            reportData.dtDsReportParams.AcceptChanges();

            // This has to follow the data-layer call. It adds a second check inside the common
            // model, so a user needs that model's right as well to get any report.
            _commonReportModel.InjectCommonReportData(reportData);
            return reportData;
        }

        /// <summary>
        /// The range and grouping level are forwarded unchanged; neither is validated here.
        /// </summary>
        public SaleTreeReportData GetSaleTreeReportData(DateTime dateFrom, DateTime dateTo, string groupLevel)
        {
            
            if (!CanExecuteMethod("SaleTreeReport"))
                throw new BLLException(string.Format("User is not authorized to run Sale Tree Report."));

            SaleTreeReportData reportData = _DAL.GetSaleTreeReportData(dateFrom, dateTo, groupLevel);
            _commonReportModel.InjectCommonReportData(reportData);
            return reportData;
        }

        /// <summary>
        /// The stock-as-on date and stock point go to the data layer together with the sale range,
        /// and nothing here checks the order of the range.
        /// </summary>
        public SaleStockReportData GetSaleStockReportData(DateTime dateFrom, DateTime dateTo, DateTime dateStockAsOn, int stockPoint, bool viewItemDetails)
        {
            
            if (!CanExecuteMethod("SaleStockReport"))
                throw new BLLException(string.Format("User is not authorized to run Sales Stock Report."));

            SaleStockReportData reportData = _DAL.GetSaleStockReportData(dateFrom,dateTo,dateStockAsOn,stockPoint,viewItemDetails);
            _commonReportModel.InjectCommonReportData(reportData);
            return reportData;
        }

        /// <summary>
        /// Status and ReplenishmentId are forwarded as given, and the right checked is
        /// GRAdviceRegisterReport.
        /// </summary>
        public GoodReceiveAdviceReportData GetGoodReceiveAdviceReportData(DateTime dateFrom, DateTime dateTo, string Status, int ReplenishmentId, bool ViewItemDetails)
        {
            if (!CanExecuteMethod("GRAdviceRegisterReport"))
                throw new BLLException(string.Format("User is not authorized to run Good Receive Advice Report."));

            GoodReceiveAdviceReportData reportData = _DAL.GetGoodReceiveAdviceReportData(dateFrom, dateTo,Status, ReplenishmentId,ViewItemDetails);
            _commonReportModel.InjectCommonReportData(reportData);
            return reportData;
        }

        public StorePerformanceReportData GetStorePerformanceReportData(DateTime dateFrom, DateTime dateTo, string basedOn)
        {
            if (!CanExecuteMethod("StorePerformanceReport"))
                throw new BLLException(string.Format("User is not authorized to run Store Performance Report."));

            StorePerformanceReportData reportData = _DAL.GetStorePerformanceReportData(dateFrom, dateTo, basedOn);
            _commonReportModel.InjectCommonReportData(reportData);
            return reportData;
        }

        public DrawerSummaryReportData GetDrawerSummaryReportData(int sessionId)
        {
            
            if (!CanExecuteMethod("DrawerSummaryReport"))
                throw new BLLException(string.Format("User is not authorized to run Drawer Summary Report."));

            DrawerSummaryReportData dstReport = _DAL.GetDrawerSummaryReportData(sessionId);
            _commonReportModel.InjectCommonReportData(dstReport);
            return dstReport;
        }

        /// <summary>
        /// Returns the same data as GetDrawerSummaryReportData without the DrawerSummaryReport
        /// check, so it succeeds for users lacking that right as long as the common model's check
        /// passes.
        /// </summary>
        public DrawerSummaryReportData GetDrawerSummaryReportDataForCloseSession(int sessionId)
        {
            DrawerSummaryReportData dstReport = _DAL.GetDrawerSummaryReportData(sessionId);
            _commonReportModel.InjectCommonReportData(dstReport);
            return dstReport;
        }

        public SettlementSummaryReportData GetSettlementReportData(DateTime dateFrom, DateTime dateTo)
        {
            
            if (!CanExecuteMethod("SettlementReport"))
                throw new BLLException(string.Format("User is not authorized to run Settlement Summary Report."));

            SettlementSummaryReportData reportData = _DAL.GetSettlementReportData(dateFrom, dateTo);
            _commonReportModel.InjectCommonReportData(reportData);
            return reportData;
        }

        /// <summary>
        /// Shares the SettlementReport right with the range overload above, but asks the data layer
        /// for a single day.
        /// </summary>
        public SettlementSummaryReportData GetSettlementSummaryReportdata(DateTime date)
        {
            

            if (!CanExecuteMethod("SettlementReport"))
                throw new BLLException(string.Format("User is not authorized to run Settlement Report."));

            SettlementSummaryReportData reportData = _DAL.GetSettlementReportData(date);
            _commonReportModel.InjectCommonReportData(reportData);
            return reportData;
        }

        /// <summary>
        /// The terminal and cashier ids are forwarded unchanged to the data layer, together with
        /// the item-detail flag.
        /// </summary>
        public BillRegisterReportData GetBillRegisterData(DateTime dateFrom, DateTime dateTo, int terminalId, int cashierId, bool ViewItemDetails)
        {
            if (!CanExecuteMethod("BillRegisterReport"))
                throw new BLLException(string.Format("User is not authorized to run Bill Register Report."));

            BillRegisterReportData dstReport = _DAL.GetBillRegisterData(dateFrom, dateTo, terminalId, cashierId, ViewItemDetails);
            _commonReportModel.InjectCommonReportData(dstReport);
            return dstReport;
        }

        public BarcodeHistoryReportData GetBarcodeHistoryReportData(string ItemId, int stockPointId)
        {
            if (!CanExecuteMethod("BarcodeHistoryReport"))
                throw new BLLException(string.Format("User is not authorized to run Barcode History Report."));

            BarcodeHistoryReportData dstReport = _DAL.GetBarcodeHistoryData(ItemId, stockPointId);
            _commonReportModel.InjectCommonReportData(dstReport);
            return dstReport;
        }

        /// <summary>
        /// Rebuilds GRTSummary as ordered lines: BASIC, one line per item-level charge at each
        /// rate, GROSS, each document-level charge, then NET. Total lines pass 1 as the last
        /// argument and charge lines pass 0. No CanExecuteMethod call is made here, so only the
        /// common model's check applies.
        /// </summary>
        public GRTDocumentReportData GetGRTDocumentReportData(int grtDocId)
        {
            
            GRTDocumentReportData dstReport = _DAL.GetGRTDocumentReportData(grtDocId);
            // The first v_GRTDoc row supplies the basic, gross and net amounts, so the data layer
            // must return at least one row; on an empty table Rows[0] throws.
            GRTDocumentReportData.v_GRTDocRow mainRow = (GRTDocumentReportData.v_GRTDocRow)dstReport.v_GRTDoc.Rows[0];

            // The context is disposed when the block exits, whether by return or by an exception.
            using (this.BusinessCodeContext)
            {
                // Clearing first means any rows already in GRTSummary are replaced rather than
                // appended to.
                dstReport.GRTSummary.Clear();
                dstReport.GRTSummary.AddGRTSummaryRow("BASIC", mainRow.BasicAmt, 1);

                // ToTable(true, ...) keeps distinct ChargeId, ChargeName and Factor combinations,
                // so one charge at two rates yields two summary lines.
                DataTable dtChargesAndTaxes = dstReport.v_GRTChargeItem.DefaultView.ToTable(true, "ChargeId", "ChargeName", "Factor");

                Decimal applicableAmt = decimal.Zero;
                Decimal chargeAmt = decimal.Zero;
                Decimal chargeFactor = decimal.Zero;
                string chargeId = "";
                string chargeName = "";
                string chargeNameRow = "";
                string filter = "";

                // Example: two item rows for charge C at factor 5, with ChargeAppAmt 100 and 200
                // and ChargeAmt 5 and 10, give one line "C [5% on 300]" with amount 15.
                foreach (DataRow row in dtChargesAndTaxes.Rows)
                {
                    // A null factor or name becomes zero or an empty string for display, while the
                    // filter below still tests Factor IS NULL against the raw value.
                    chargeFactor = DBValueToCLRConverter.ToDecimal(row["Factor"], decimal.Zero);
                    chargeName = DBValueToCLRConverter.ToString(row["ChargeName"], "");
                    chargeId = DBValueToCLRConverter.ToString(row["ChargeId"], "");

                    // Filter for one charge at one rate. Rows with a null applicable amount are
                    // left out of both sums. The factor is written with the invariant culture so
                    // the filter parses whatever the current culture is.
                    filter = "ChargeId = '" + DBValueToCLRConverter.ToString(row["ChargeId"], "") + "'" +
                        (row["Factor"] == DBNull.Value ? " AND Factor IS NULL" : " AND Factor = " + chargeFactor.ToString(System.Globalization.CultureInfo.InvariantCulture)) + " AND ChargeAppAmt IS NOT NULL";

                    // With the filter above, the group always has at least one matching row,
                    // unless every ChargeAppAmt in it is null. In that case Compute returns DBNull,
                    // which is read as zero.
                    applicableAmt = DBValueToCLRConverter.ToDecimal(dstReport.v_GRTChargeItem.Compute("SUM(ChargeAppAmt)", filter), decimal.Zero);
                    chargeAmt = DBValueToCLRConverter.ToDecimal(dstReport.v_GRTChargeItem.Compute("SUM(ChargeAmt)", filter), decimal.Zero);

                    // The factor and the applicable amount are formatted with the current culture
                    // here, unlike in the filter.
                    chargeNameRow = string.Format("{0} [{1}% on {2}]", chargeName, chargeFactor, applicableAmt);
                    dstReport.GRTSummary.AddGRTSummaryRow(chargeNameRow, chargeAmt, 0);
                }

                dstReport.GRTSummary.AddGRTSummaryRow("GROSS", mainRow.GrossAmt, 1);

                // Document-level charges are copied one for one with their stored applicable
                // amount; they are not grouped or summed.
                foreach (GRTDocumentReportData.v_GRTChargeRow chargeRow in dstReport.v_GRTCharge)
                {
                    chargeNameRow = string.Format("{0} [{1}% on {2}]", chargeRow.ChargeName, chargeRow.Factor, chargeRow.ChargeAppAmt);
                    dstReport.GRTSummary.AddGRTSummaryRow(chargeNameRow, chargeRow.ChargeAmt, 0);
                }
                dstReport.GRTSummary.AddGRTSummaryRow("NET", mainRow.NetAmt, 1);

                // Leaves the rebuilt summary rows Unchanged.
                dstReport.GRTSummary.AcceptChanges();

                // Injection runs inside the using block, while the context is still open.
                _commonReportModel.InjectCommonReportData(dstReport);
                return dstReport;
            }
        }

        /// <summary>
        /// Checks the PacketReport right and adds only the common data to what the data layer
        /// returns.
        /// </summary>
        public PacketDocumentReportData GetPacketDocumentReportData(int packetDocId)
        {
            if (!CanExecuteMethod("PacketReport"))
                throw new BLLException(string.Format("User is not authorized to run Packet Report."));

            PacketDocumentReportData dstReport = _DAL.GetPacketDocumentReportData(packetDocId);
            // Reading Rows[0] requires at least one v_PacketDoc row; on an empty table it throws.
            PacketDocumentReportData.v_PacketDocRow mainRow = (PacketDocumentReportData.v_PacketDocRow)dstReport.v_PacketDoc.Rows[0];
            


            using (this.BusinessCodeContext)
            {
                _commonReportModel.InjectCommonReportData(dstReport);
                return dstReport;
            }
        }

        /// <summary>
        /// Returns true when at least one item row matches the barcode exactly. Single quotes are
        /// doubled so the value stays inside the filter literal: AB'C becomes 'AB''C'.
        /// </summary>
        public bool IsBarcodeValid(string barCode)
        {
            Guard.ArgumentNotNullOrEmptyString(barCode, "BarCode");
            DataSet ds;
            // Only the filter narrows the lookup, and only the first table of the returned DataSet
            // is counted.
            ds = this._DAL.GetItem(null, new FilterCriteria("Barcode = '" + barCode.Replace("'", "''") + "'"), null);
            if (ds.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Same lookup as IsBarcodeValid, matched on ItemId; neither helper checks an execute
        /// right.
        /// </summary>
        public bool IsItemIdValid(string itemId)
        {
            Guard.ArgumentNotNullOrEmptyString(itemId, "ItemId");
            DataSet ds;
            ds = this._DAL.GetItem(null, new FilterCriteria("ItemId = '" + itemId.Replace("'", "''") + "'"), null);
            if (ds.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Registers the execute rules that CanExecuteMethod consults. For each of nine report
        /// names, the allowed roles are those the module rights reader returns for the same name. A
        /// report's right is the string it passes to CanExecuteMethod, so a new report name must be
        /// read and registered here.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            
            // The reader is resolved from the container each time rules are built rather than
            // being kept in a field.
            IModuleRightsReader moduleRightReader = UnityContainerExtensions.Resolve<IModuleRightsReader>(Unity.Instance);

            
            List<string> saleTreeReportRoles = moduleRightReader.GetGetAllowedRoles("SaleTreeReport");
            List<string> dailySummaryReportRoles = moduleRightReader.GetGetAllowedRoles("DailySummaryReport");
            List<string> drawerSummaryReportRoles = moduleRightReader.GetGetAllowedRoles("DrawerSummaryReport");
            List<string> saleStockReportRoles = moduleRightReader.GetGetAllowedRoles("SaleStockReport");
            List<string> goodReceiveAdviceReportRoles = moduleRightReader.GetGetAllowedRoles("GRAdviceRegisterReport");
            List<string> settlementReportRoles = moduleRightReader.GetGetAllowedRoles("SettlementReport");
            List<string> storePerformanceReportRoles = moduleRightReader.GetGetAllowedRoles("StorePerformanceReport");
            List<string> billRegisterReportRoles = moduleRightReader.GetGetAllowedRoles("BillRegisterReport");
            List<string> barcodeHistoryReportRoles = moduleRightReader.GetGetAllowedRoles("BarcodeHistoryReport");

            // Each role list becomes an array; a name with no allowed roles passes an empty array.
            this.AuthorizationRules.AllowExecute("SaleTreeReport", saleTreeReportRoles.ToArray());
            this.AuthorizationRules.AllowExecute("DailySummaryReport", dailySummaryReportRoles.ToArray());
            this.AuthorizationRules.AllowExecute("DrawerSummaryReport", drawerSummaryReportRoles.ToArray());
            this.AuthorizationRules.AllowExecute("SaleStockReport", saleStockReportRoles.ToArray());
            this.AuthorizationRules.AllowExecute("GRAdviceRegisterReport", goodReceiveAdviceReportRoles.ToArray());
            this.AuthorizationRules.AllowExecute("SettlementReport", settlementReportRoles.ToArray());
            this.AuthorizationRules.AllowExecute("StorePerformanceReport", storePerformanceReportRoles.ToArray());
            this.AuthorizationRules.AllowExecute("BillRegisterReport", billRegisterReportRoles.ToArray());
            this.AuthorizationRules.AllowExecute("BarcodeHistoryReport", barcodeHistoryReportRoles.ToArray());

            
        }

        /// <summary>
        /// No per-instance rules are added, so execute rights come only from the type-level rules.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            
        }

        /// <summary>
        /// Grants Get on this type to the roles allowed for the Report module code. Because the
        /// method is static, it needs no instance to do this.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            
            IModuleRightsReader moduleRightReader = UnityContainerExtensions.Resolve<IModuleRightsReader>(Unity.Instance);
            
            List<string> backOfficeReportRoles = moduleRightReader.GetGetAllowedRoles(ModuleShortCode);

            AuthorizationRules.AllowGet(typeof(BackOfficeReportModel), backOfficeReportRoles.ToArray());
        }
        
    }
}
