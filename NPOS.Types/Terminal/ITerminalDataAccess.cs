/*
 * Declares the storage calls for tills: queries that return DataSets of terminals, their print
 * settings, VFD settings and report layouts, one Save that takes every terminal setting at once,
 * and calls to delete a till, register the current till and set its server flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Terminal
{
    /// <summary>
    /// Implemented by TerminalDataAccess.
    /// </summary>
    public interface ITerminalDataAccess
    {
        DataSet GetTerminal(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetTerminalReport(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        /// <summary>
        /// Takes only a terminal id, unlike the other queries, which take a column list, filter and
        /// sort order.
        /// </summary>
        DataSet GetPlutusInformationInCurrentTerminal(int terminalId);
        DataSet GetVFDSettings(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetReportLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Takes no filter at all.
        /// </summary>
        DataSet GetThirdPartyCRMList();
        /// <summary>
        /// Takes the whole terminal in one call: scheme ids as strings, one TerminalReportInfo per
        /// document category, flags as ints, the audit fields and dataVersion, and returns an int.
        /// The arguments are positional, so adding a setting changes every implementer and caller
        /// in step.
        /// </summary>
        int Save( int id, string name, string initial, bool IsActive, int StockPointId, string POSDocSchemeId, string GVDocSchemeId, string DepositBillDocSchemeId, string RefundBillDocSchemeId, string ptcBillDocSchemeId, string deliverySlipDocSchemeId, string posOrderDocSchemeId, string payInpayOutDocSchemeId, string paymentDropDocSchemeId, string reportHeaderBasis, TerminalReportInfo POSReportLayoutInfo, TerminalReportInfo GRTReportLayoutInfo, TerminalReportInfo GVReportLayoutInfo, TerminalReportInfo DepositeBillReportLayoutInfo, TerminalReportInfo RefundBillReportLayoutInfo, TerminalReportInfo PTCBillReportLayoutInfo, TerminalReportInfo VoidBillReportLayoutInfo, TerminalReportInfo DeliverySlipReportLayoutInfo, TerminalReportInfo VoidDeliverySlipReportLayoutInfo, TerminalReportInfo POSOrderReportLayoutInfo, TerminalReportInfo HoldPOSBillReportLayoutInfo, TerminalReportInfo PacketReportLayoutInfo, TerminalReportInfo StockPointTransferReportLayoutInfo, TerminalReportInfo GoodsReceiveLayoutInfo, TerminalReportInfo PayInPayOutLayoutInfo, TerminalReportInfo BelroZaDropLayoutInfo, int isPlutusIntegrated, string plutusVersion, string RFIDPort, int isWeighingMachineIntegrated, string barcodeSeparator, int? VFDMasterId, string POSMode, int createdBy, DateTime createdOn, int modifiedBy, DateTime modifiedOn, long dataVersion, int isCRMIntegration, string CRMIntegrationShortCode , int popupDocScheme, int popupReportTemplate, int popupPOSOrderDocScheme, int popupPOSOrderReportTemplate, int printClosingPointInBill, string cashDrawerIntegration);
        void Delete(int terminalId);
        /// <summary>
        /// Registers a till by name; isActive is passed as an int, not a bool.
        /// </summary>
        void InsertCurrentTerminal(string terminalName, int isActive, DateTime createdOn, int createdById);
        /// <summary>
        /// Sets the server flag of the till with the given id.
        /// </summary>
        void UpdateCurrentTerminalServerStatus(int currentTerminalId, bool isServer);
        bool IsServiceInstalledInMultipleTerminal();
        /// <summary>
        /// Takes a terminal id and returns the code as a string.
        /// </summary>
        string GetCRMIntegrationShortCode(int terminalId);
    }
}
