/*
 * Declares one till's master record: identity, name and active flag, nine document scheme ids,
 * integration and popup switches, and print settings kept per report category. Print settings are
 * changed only through SetReportSettings and read back with GetReportSettings. The three DataSet
 * methods supply the lookup lists for choosing a VFD, a CRM and a report layout.
 */
using System;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Terminal;

namespace IXLEDEX.Terminal.Business
{
    /// <summary>
    /// The terminal master: one till's settings, its document schemes and its print settings per
    /// document category. Implemented by TerminalModel.
    /// </summary>
    public interface ITerminalModel : IRootBusinessObject
    {
        /// <summary>
        /// Read-only here; TerminalModel assigns it when it loads a row or saves a new till.
        /// </summary>
        int Id { get; }
        string Name { get; set; }
        string Initial { get; set; }
        bool IsActive { get; set; }
        int? StockPointId { get; set; }

        string POSDocSchemeId { get; set; }
        string GVDocSchemeId { get; set; }
        string DepositBillDocSchemeId { get; set; }
        string RefundBillDocSchemeId { get; set; }
        string PTCBillDocSchemeId { get; set; }
        string DeliverySlipDocSchemeId { get; set; }
        string POSOrderDocSchemeId { get; set; }
        string PayInOutDocSchemeId { get; set; }
        string PayDropDocSchemeId { get; set; }

        bool IsPlutusIntegrated { get; set; }
        string PlutusVersion { get; set; }
        bool IsCRMIntegrated { get; set; }
        string CRMIntegrationShortCode { get; set; }
        bool IsWeighingMachineIntegrated { get; set; }
        string BarcodeSeparator { get; set; }
        int? VFDMasterId { get; set; }
        string POSMode { get; set; }
        bool PopupDocScheme { get; set; }
        bool PopupReportTemplate { get; set; }
        bool PopupPOSOrderDocScheme { get; set; }
        bool PopupPOSOrderReportTemplate { get; set; }
        bool PrintClosingPointInBill { get; set; }
        string CashDrawerIntegration { get; set; }

        TerminalReportInfo GetReportSettings(ReportCategory category);
        /// <summary>
        /// Takes the print entry as separate values rather than a TerminalReportInfo; a null
        /// reportLayoutId means no layout.
        /// </summary>
        void SetReportSettings(ReportCategory category, string printingMode, string printerName,
            string paperSize, string paperOrientation, int? reportLayoutId);

        DataSet GetVFDSettings();
        DataSet GetThirdPartyCRMList();
        DataSet GetReportLayoutList(ReportCategory category);
    }
}
