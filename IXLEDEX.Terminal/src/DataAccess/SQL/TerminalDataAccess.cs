/*
 * Reads and writes terminal configuration in a SQL database. The query methods hand a view name,
 * plus an optional column list, filter and sort order, to the inherited GetDataSet helper. Writes
 * go through stored procedures built on POSDB. Save updates the terminal row only for a positive
 * id, then issues one spTerminalReportUpd call for each of its sixteen report-layout arguments.
 * InsertCurrentTerminal creates a terminal, reads the new id back from an output parameter, and
 * adds one report row per category with every layout field null. The other methods set the
 * IsServer flag, count server terminals, read the CRM short code and list live SQL Server
 * sessions.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.Terminal;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace IXLEDEX.Terminal.DataAccess.SQL
{
    /// <summary>
    /// Implements ITerminalDataAccess on top of DataAccessBaseSQL. It declares no fields, so no
    /// state carries between calls: every method builds, fills and runs its own command through
    /// POSDB.
    /// </summary>
    public class TerminalDataAccess : DataAccessBaseSQL, ITerminalDataAccess
    {
        #region Terminal Related Methods
        /// <summary>
        /// Passes all three arguments unchanged to GetDataSet against v_Terminal. A null column
        /// list, filter or order is handled however GetDataSet handles it.
        /// </summary>
        public DataSet GetTerminal(ColumnList columnsToFetch,
            FilterCriteria criteria,
            SortOrder order)
        {
            return GetDataSet("v_Terminal", columnsToFetch, criteria, order);
        }
        /// <summary>
        /// Same pass-through as GetTerminal, but reads the v_TerminalReport view.
        /// </summary>
        public DataSet GetTerminalReport(ColumnList columnsToFetch,
            FilterCriteria criteria,
            SortOrder order)
        {
            return GetDataSet("v_TerminalReport", columnsToFetch, criteria, order);
        }
        /// <summary>
        /// Same pass-through shape, against V_REPORTLAYOUT. The sort argument goes in as the fourth
        /// GetDataSet argument, like the order argument of the methods above.
        /// </summary>
        public DataSet GetReportLayoutList(ColumnList columnsToFetch,
            FilterCriteria criteria,
            SortOrder sortOrder)
        {
            return GetDataSet("V_REPORTLAYOUT", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Fetches every column of the v_Terminal rows for one terminal. The filter text is built
        /// by concatenating the integer, e.g. terminalId 7 gives "TerminalId = 7". Because an int
        /// is formatted, only digits and a leading minus sign can enter the filter text.
        /// </summary>
        public DataSet GetPlutusInformationInCurrentTerminal(int terminalId)
        {
            // A null column list and a null order are passed, so the caller gets whatever
            // GetDataSet returns for "all columns, unsorted".
            return GetDataSet("v_Terminal", null,
                new FilterCriteria("TerminalId = " + terminalId), null);
        }
        /// <summary>
        /// Always selects just VFDMasterId and VFDName from every row of v_VFDMaster, with no
        /// filter and no sort, whatever values the caller passes in.
        /// </summary>
        public DataSet GetVFDSettings(ColumnList columnsToFetch,
            FilterCriteria criteria,
            SortOrder order)
        {
            return GetDataSet("v_VFDMaster", new ColumnList("VFDMasterId", "VFDName"),
               null, null);
        }
        /// <summary>
        /// Returns all columns of every row in V_ThirdPartyCRMIntegration. No filter or order is
        /// applied.
        /// </summary>
        public DataSet GetThirdPartyCRMList()
        {
            return GetDataSet("V_ThirdPartyCRMIntegration", null,
               null, null);
        }
        /// <summary>
        /// Writes one terminal's settings and its sixteen report-layout rows. When id is above
        /// zero, SpTerminalUpd runs first. For an id of zero or below that step is skipped and
        /// nothing is inserted, yet all sixteen report updates still run. Every TerminalReportInfo
        /// argument is dereferenced, so passing null for any of them throws NullReferenceException
        /// at its block. Report writes before that block are already done by then.
        /// </summary>
        public int Save(
            //Terminal Info
            int id,
            string name, string initial, bool IsActive, int StockPointId,
            string POSDocSchemeId,
            string GVDocSchemeId,
            string DepositBillDocSchemeId, string RefundBillDocSchemeId,
            string ptcBillDocSchemeId,
            string deliverySlipDocSchemeId,
            string posOrderDocSchemeId, string payInpayOutDocSchemeId,
            string paymentDropDocSchemeId,
            string reportHeaderBasis,
            // TerminalReport Info
            TerminalReportInfo POSReportLayoutInfo,
            TerminalReportInfo GRTReportLayoutInfo,
            TerminalReportInfo GVReportLayoutInfo,
            TerminalReportInfo DepositeBillReportLayoutInfo,
            TerminalReportInfo RefundBillReportLayoutInfo,
            TerminalReportInfo PTCBillReportLayoutInfo,
            TerminalReportInfo VoidBillReportLayoutInfo,
            TerminalReportInfo DeliverySlipReportLayoutInfo,
            TerminalReportInfo VoidDeliverySlipReportLayoutInfo,
            TerminalReportInfo POSOrderReportLayoutInfo,
            TerminalReportInfo HoldPOSBillReportLayoutInfo,
            TerminalReportInfo PacketReportLayoutInfo,
            TerminalReportInfo StockPointTransferReportLayoutInfo,
            TerminalReportInfo GoodsReceiveLayoutInfo,
            TerminalReportInfo PayInPayOutLayoutInfo,
            TerminalReportInfo BelroZaDropLayoutInfo,
            int isPlutusIntegrated,
            string plutusVersion,
            string RFIDPort,
            int isWeighingMachineIntegrated,
            string barcodeSeparator,
            int? VFDMasterId,
            string POSMode,
            int createdBy, DateTime createdOn,
            int modifiedBy, DateTime modifiedOn, long dataVersion, int isCRMIntegration, string CRMIntegrationShortCode
           , int popupDocScheme, int popupReportTemplate,
            int popupPOSOrderDocScheme, int popupPOSOrderReportTemplate,
            int printClosingPointInBill,
            string cashDrawerIntegration)
        {
            DbCommand dbCommand = null;
            // retVal is never reassigned, so the method returns the id it was given: Save(12, …)
            // returns 12, and Save(0, …) returns 0.
            int retVal = id;
            string spName;
            // Only the update path exists here. There is no else branch, so a non-positive id
            // creates no terminal row.
            if (id > 0)
            {
                spName = "SpTerminalUpd";
                // Parameters are added by name below. Each name must match a parameter of
                // SpTerminalUpd, even where it differs from the C# argument name.
                dbCommand = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, id);
                POSDB.AddInParameter(dbCommand, "TerminalName", DbType.String, name.ConvertString());
                POSDB.AddInParameter(dbCommand, "TerminalInitial", DbType.String, initial.ConvertString());
                // The bool is turned into an Int32 value through ConvertBool, because the
                // procedure parameter is declared Int32.
                POSDB.AddInParameter(dbCommand, "IsActive", DbType.Int32, IsActive.ConvertBool(DbType.Int32));
                // StockPointId is sent under the name POSStockPointId, and POSDocSchemeId on the
                // next line goes to plain DocSchemeId.
                POSDB.AddInParameter(dbCommand, "POSStockPointId", DbType.Int32, StockPointId);
                POSDB.AddInParameter(dbCommand, "DocSchemeId", DbType.String, POSDocSchemeId.ConvertString());
                POSDB.AddInParameter(dbCommand, "GVDocSchemeId", DbType.String, GVDocSchemeId.ConvertString());
                POSDB.AddInParameter(dbCommand, "DepositBillDocSchemeId", DbType.String, DepositBillDocSchemeId.ConvertString());
                POSDB.AddInParameter(dbCommand, "RefundBillDocSchemeId", DbType.String, RefundBillDocSchemeId.ConvertString());
                POSDB.AddInParameter(dbCommand, "PTCBillDocSchemeId", DbType.String, ptcBillDocSchemeId.ConvertString());
                POSDB.AddInParameter(dbCommand, "DeliverySlipDocSchemeId", DbType.String, deliverySlipDocSchemeId.ConvertString());
                POSDB.AddInParameter(dbCommand, "POSOrderDocSchemeId",                DbType.String, posOrderDocSchemeId.ConvertString());
                // payInpayOutDocSchemeId maps to PayInOutDocSchemeId, and paymentDropDocSchemeId
                // on the next line maps to PayDropDocSchemeId.
                POSDB.AddInParameter(dbCommand, "PayInOutDocSchemeId", DbType.String, payInpayOutDocSchemeId.ConvertString());
                POSDB.AddInParameter(dbCommand, "PayDropDocSchemeId", DbType.String, paymentDropDocSchemeId.ConvertString());
                POSDB.AddInParameter(dbCommand, "ReportHeaderBasis", DbType.String, reportHeaderBasis.ConvertString());
                POSDB.AddInParameter(dbCommand, "PlutusIntegrated", DbType.Int32, isPlutusIntegrated);
                // plutusVersion goes in as given, without the ConvertString step that the
                // neighbouring string fields get. CRMIntegrationShortCode below is handled the
                // same way.
                POSDB.AddInParameter(dbCommand, "PlutusVersion", DbType.String, plutusVersion);
                POSDB.AddInParameter(dbCommand, "RFIDPort", DbType.String, RFIDPort.ConvertString());
                POSDB.AddInParameter(dbCommand, "WeighingMachineIntegrated", DbType.Int32, isWeighingMachineIntegrated);
                // The barcodeSeparator argument is stored through the WeighingMachineSeparator
                // parameter.
                POSDB.AddInParameter(dbCommand, "WeighingMachineSeparator", DbType.String, barcodeSeparator.ConvertString());
                // VFDMasterId is int?, so a null here is handed to AddInParameter as null rather
                // than as a number.
                POSDB.AddInParameter(dbCommand, "VFDMasterId", DbType.Int32, VFDMasterId);
                POSDB.AddInParameter(dbCommand, "POSMode", DbType.String, POSMode.ConvertString());
                // Log Info
                POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, createdBy);
                POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, modifiedBy);
                // dataVersion is passed through as an Int64. This method neither compares nor
                // increments it; anything done with it happens in the procedure.
                POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
                POSDB.AddInParameter(dbCommand, "CRMIntegration", DbType.Int32, isCRMIntegration);
                POSDB.AddInParameter(dbCommand, "CRMIntegrationShortCode", DbType.String, CRMIntegrationShortCode);
                // The popup flags are renamed on the way in: popupDocScheme goes to
                // AllowMultiDocScheme and popupReportTemplate to AllowMultiReportTemplate. The POS
                // order pair below goes to AllowOrderMulti…
                POSDB.AddInParameter(dbCommand, "AllowMultiDocScheme", DbType.Int32, popupDocScheme);
                POSDB.AddInParameter(dbCommand, "AllowMultiReportTemplate", DbType.Int32, popupReportTemplate);
                
                POSDB.AddInParameter(dbCommand, "AllowOrderMultiDocScheme", DbType.Int32, popupPOSOrderDocScheme);
                POSDB.AddInParameter(dbCommand, "AllowOrderMultiReportTemplate", DbType.Int32, popupPOSOrderReportTemplate);
                // printClosingPointInBill is sent under the name PrintClosingFromWeb.
                POSDB.AddInParameter(dbCommand, "PrintClosingFromWeb", DbType.Int32, printClosingPointInBill);
                POSDB.AddInParameter(dbCommand, "CashDrawerIntegration", DbType.String, cashDrawerIntegration.ConvertString());
                // The affected-row count is discarded. Because this call comes before every report
                // update, an exception here means none of the sixteen report rows is written.
                POSDB.ExecuteNonQuery(dbCommand);
            }

            // When ReportLayout reports HasValue, its LayoutId is sent; otherwise null is sent.
            // For example, layout 5 sends 5 and no layout sends null. The (int?) cast gives both
            // branches of the conditional the same nullable type.
            int? reportLayoutId = POSReportLayoutInfo.ReportLayout.HasValue ? (int?)POSReportLayoutInfo.ReportLayout.LayoutId : null;

            #region POS Report
            // Each report gets its own fresh command from GetStoredProcCommand, since parameters
            // added to one command cannot be reused by name on another.
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            // The terminal id is not passed here. The row to change is picked only by the
            // TerminalReportId carried inside the info object, so the caller's objects decide
            // which rows are updated.
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, POSReportLayoutInfo.TerminalReportId);
            // PrintingMode is passed raw, while the three printer fields below go through
            // ConvertString.
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, POSReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, reportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, POSReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, POSReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, POSReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region GRT Report
            // Same six parameters as the POS block, taken from GRTReportLayoutInfo. The blocks run
            // in the order of Save's report arguments, one stored-procedure call per block.
            int? goodsReturnReportLayoutId = GRTReportLayoutInfo.ReportLayout.HasValue ? (int?)GRTReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, GRTReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, GRTReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, goodsReturnReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, GRTReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, GRTReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, GRTReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion          

            #region GV Report
            // GV block: identical shape, with the layout id resolved from GVReportLayoutInfo the
            // same way as at the top.
            int? gvReportLayoutId = GVReportLayoutInfo.ReportLayout.HasValue ? (int?)GVReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, GVReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, GVReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, gvReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, GVReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, GVReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, GVReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region Deposite Bill Report
            // Deposit-bill block, reading DepositeBillReportLayoutInfo. Its TerminalReportId
            // selects the row.
            int? depositeBillReportLayoutId = DepositeBillReportLayoutInfo.ReportLayout.HasValue ? (int?)DepositeBillReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, DepositeBillReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, DepositeBillReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, depositeBillReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, DepositeBillReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, DepositeBillReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, DepositeBillReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region Refund Bill Report
            // Refund-bill block; same null-or-LayoutId choice for ReportLayoutId.
            int? refundBillReportLayoutId = RefundBillReportLayoutInfo.ReportLayout.HasValue ? (int?)RefundBillReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, RefundBillReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, RefundBillReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, refundBillReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, RefundBillReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, RefundBillReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, RefundBillReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region PTC Bill Report
            // PTC block; same six parameters, taken from PTCBillReportLayoutInfo.
            int? ptcBillReportLayoutId =PTCBillReportLayoutInfo.ReportLayout.HasValue ? (int?)PTCBillReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, PTCBillReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, PTCBillReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, ptcBillReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, PTCBillReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, PTCBillReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, PTCBillReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region Void Bill Report
            // Void-bill block. Its values go to whichever row
            // VoidBillReportLayoutInfo.TerminalReportId names.
            int? voidBillReportLayoutId = VoidBillReportLayoutInfo.ReportLayout.HasValue ? (int?)VoidBillReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, VoidBillReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, VoidBillReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, voidBillReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, VoidBillReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, VoidBillReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, VoidBillReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region Delivery Slip Report
            // Delivery-slip block, identical in shape to the others.
            int? deliverySlipReportLayoutId = DeliverySlipReportLayoutInfo.ReportLayout.HasValue ? (int?)DeliverySlipReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, DeliverySlipReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, DeliverySlipReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, deliverySlipReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, DeliverySlipReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, DeliverySlipReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, DeliverySlipReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region Void Delivery Slip Report
            // Void-delivery-slip block, identical in shape.
            int? voidDeliverySlipReportLayoutId = VoidDeliverySlipReportLayoutInfo.ReportLayout.HasValue ? (int?)VoidDeliverySlipReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, VoidDeliverySlipReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, VoidDeliverySlipReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, voidDeliverySlipReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, VoidDeliverySlipReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, VoidDeliverySlipReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, VoidDeliverySlipReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region POS Order Report
            // POS order block. Its layout id resolves to null when ReportLayout has no value.
            int? posOrderReportLayoutId = POSOrderReportLayoutInfo.ReportLayout.HasValue ? (int?)POSOrderReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, POSOrderReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, POSOrderReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, posOrderReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, POSOrderReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, POSOrderReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, POSOrderReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region Hold POS Bill Report
            // Hold-bill block, identical in shape.
            int? holdPOSBillReportLayoutId = HoldPOSBillReportLayoutInfo.ReportLayout.HasValue ? (int?)HoldPOSBillReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, HoldPOSBillReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, HoldPOSBillReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, holdPOSBillReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, HoldPOSBillReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, HoldPOSBillReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, HoldPOSBillReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region Packet Report
            // Packet block, identical in shape.
            int? packetReportLayoutId = PacketReportLayoutInfo.ReportLayout.HasValue ? (int?)PacketReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, PacketReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, PacketReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, packetReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, PacketReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, PacketReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, PacketReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region StockPoint Transfer Report
            // Stock point transfer block, identical in shape.
            int? stockPointTransferReportLayoutId = StockPointTransferReportLayoutInfo.ReportLayout.HasValue ? (int?)StockPointTransferReportLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, StockPointTransferReportLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, StockPointTransferReportLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, stockPointTransferReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, StockPointTransferReportLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, StockPointTransferReportLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, StockPointTransferReportLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region GoodsReceive Report
            // Goods-receive block, reading GoodsReceiveLayoutInfo.
            int? goodsReceiveReportLayoutId = GoodsReceiveLayoutInfo.ReportLayout.HasValue ? (int?)GoodsReceiveLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, GoodsReceiveLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, GoodsReceiveLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, goodsReceiveReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, GoodsReceiveLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, GoodsReceiveLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, GoodsReceiveLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion


            #region PayInPayOut Report
            // PayInPayOut block, reading PayInPayOutLayoutInfo.
            int? payInPayOutReportLayoutId = PayInPayOutLayoutInfo.ReportLayout.HasValue ? (int?)PayInPayOutLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, PayInPayOutLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, PayInPayOutLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, payInPayOutReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, PayInPayOutLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, PayInPayOutLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, PayInPayOutLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion

            #region PayDrop Report

            // The PayDrop region reads its values from the BelroZaDropLayoutInfo argument, the
            // last of the sixteen.
            int? payDropReportLayoutId = BelroZaDropLayoutInfo.ReportLayout.HasValue ? (int?)BelroZaDropLayoutInfo.ReportLayout.LayoutId : null;
            spName = "spTerminalReportUpd";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalReportId", DbType.Int32, BelroZaDropLayoutInfo.TerminalReportId);
            POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, BelroZaDropLayoutInfo.PrintingMode);
            POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, payDropReportLayoutId);
            POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, BelroZaDropLayoutInfo.PrinterName.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, BelroZaDropLayoutInfo.PaperSize.ConvertString());
            POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, BelroZaDropLayoutInfo.PaperOrientation.ConvertString());
            POSDB.ExecuteNonQuery(dbCommand);
            #endregion
            // Returns the input id untouched; no new id is produced anywhere in Save.
            return retVal;
        }

        /// <summary>
        /// Runs spTerminalDel for one terminal id. The affected-row count is ignored, so a missing
        /// id does not surface here. Whatever rows the procedure removes, nothing is returned to
        /// the caller.
        /// </summary>
        public void Delete(int terminalId)
        {
            string spName = "spTerminalDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
            POSDB.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Inserts a terminal through spTerminalIns with POSMode fixed to "P". It then adds one
        /// report row for each of sixteen categories under the new id. The calls run one after
        /// another with no rollback in this method. If a later insert throws, the terminal row and
        /// any report rows already added stay as written by then.
        /// </summary>
        public void InsertCurrentTerminal(string terminalName, int isActive,
          DateTime createdOn, int createdById)
        {
            string spName;
            DbCommand dbCommand;
            spName = "spTerminalIns";
            dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "TerminalName", DbType.String, terminalName);
            POSDB.AddInParameter(dbCommand, "IsActive", DbType.Int32, isActive);
            POSDB.AddInParameter(dbCommand, "POSMode", DbType.String, "P");
            POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, createdById);
            POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
            // NewId is declared Int32 with size 10 and is filled by the procedure. Its value can
            // only be read after ExecuteNonQuery returns.
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(dbCommand);
            // The value is turned into an int through ToString and int.Parse. If the procedure
            // leaves NewId as DBNull, ToString gives an empty string and int.Parse throws
            // FormatException, so no report rows get inserted.
            int newId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            // These sixteen category strings are stored as they are. There are as many as Save has
            // report-layout arguments, and they run in the same order as Save's report blocks.
            string[] categories = new string[] {"Invoice","GRT","GVInvoice","DepositBill","RefundBill","PettyCashBill",
                        "VoidPOSBill","DeliverySlip","VoidDeliverySlip","POSOrder","HoldPOSBill","Packet",
                        "StockPointTransfer","GoodsReceive","BelroZaInOut","BelroZaDrop"};
            // Each category gets its own spTerminalReportIns call on a fresh command, all tied to
            // newId.
            foreach (string category in categories)
            {
                spName = "spTerminalReportIns";
                dbCommand = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, newId);
                POSDB.AddInParameter(dbCommand, "Category", DbType.String, category);
                // Every layout field starts null. A later Save fills these fields through each
                // row's TerminalReportId.
                POSDB.AddInParameter(dbCommand, "PrintingMode", DbType.String, null);
                POSDB.AddInParameter(dbCommand, "ReportLayoutId", DbType.Int32, null);
                POSDB.AddInParameter(dbCommand, "GraphicsPrinterName", DbType.String, null);
                POSDB.AddInParameter(dbCommand, "GraphicsPaperSize", DbType.String, null);
                POSDB.AddInParameter(dbCommand, "GraphicsPaperOrientation", DbType.String, null);
                POSDB.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Sets the IsServer column directly with a SQL string rather than a stored procedure. For
        /// example, (4, true) runs "update Terminal set IsServer = 1 where Id = 4". An id with no
        /// matching row changes nothing and raises no error.
        /// </summary>
        public void UpdateCurrentTerminalServerStatus(int currentTerminalId, bool isServer)
        {
            int yesOrNo;
            yesOrNo = isServer ? 1 : 0;
            string SqlStatement = "update Terminal set IsServer = " + yesOrNo + " where Id = " + currentTerminalId;
            DbCommand dbCommand = POSDB.GetSqlStringCommand(SqlStatement);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Counts v_Terminal rows with IsServer = 1. It returns true only for two or more such
        /// rows; a single server terminal, or none, gives false.
        /// </summary>
        public bool IsServiceInstalledInMultipleTerminal()
        {
            DataSet dataSet = GetDataSet("v_Terminal", null, new FilterCriteria("IsServer = 1"), null);
            // Reads Tables[0], so it expects GetDataSet to return at least one table.
            return dataSet.Tables[0].Rows.Count > 1;
        }

        /// <summary>
        /// Reads the CRM short code for one terminal. ISNULL turns a NULL short code into an empty
        /// string in SQL. The CRMIntegration column is selected but not read.
        /// </summary>
        public string GetCRMIntegrationShortCode(int terminalId)
        {
            DataSet ds = new DataSet();
            string strQuery = string.Format("SELECT CRMIntegration,ISNULL(CRMIntegrationShortCode,'') CRMIntegrationShortCode FROM Terminal WHERE Id = {0}", terminalId);

            ds = GetDataSet(strQuery);
            // Rows[0] is read without a count check. If no Terminal row has this id, an
            // IndexOutOfRangeException is thrown instead of an empty string being returned.
            DataTable tbl = ds.Tables[0];
            // The cell goes through DBValueToCLRConverter.ToString with string.Empty as the
            // fallback argument.
            return DBValueToCLRConverter.ToString(tbl.Rows[0]["CRMIntegrationShortCode"], string.Empty);
        }

        /// <summary>
        /// Lists live client connections from SQL Server's sys.dm_exec_sessions and
        /// sys.dm_exec_connections, joined on session_id. It keeps only sessions with login 'sa'
        /// whose program_name contains SqlClient. Results are grouped by client address, program,
        /// host and login, with a per-group connection count. Without the VIEW SERVER STATE
        /// permission, SQL Server exposes only the caller's own session in these views.
        /// </summary>
        public DataSet GetConnectedTerminals()
        {
            string strSQL = @"select ec.client_net_address, es.[program_name], es.[host_name], es.login_name, COUNT(ec.session_id) AS [connection count] FROM sys.dm_exec_sessions AS es INNER JOIN sys.dm_exec_connections AS ec ON es.session_id = ec.session_id WHERE login_name = 'sa' AND program_name like '%SqlClient%' GROUP BY ec.client_net_address, es.program_name, es.host_name, es.login_name ORDER BY ec.client_net_address, es.program_name ";
            // Uses the single-argument GetDataSet overload, which takes raw SQL text instead of a
            // view name and criteria.
            return GetDataSet(strSQL);
        }
        #endregion
    }
}
