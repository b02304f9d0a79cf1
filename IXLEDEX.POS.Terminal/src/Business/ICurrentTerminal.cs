/*
 * Defines the contract for the POS terminal the application runs on, as a business object that
 * must also be disposed. Read-only properties expose its identity, current and previous session,
 * stock point, cashier, last bill, document schemes, and device and integration settings. Methods
 * cover the session lifecycle (create, close, blind close, refresh), opening and closing cash
 * amounts, last-bill tracking, the held-bill count, device configuration and permission checks for
 * operations.
 */
using System;
using VeldeBex.Core;
using NPOS.Types.Terminal;
using NPOS.Types.DocNumberingScheme;
using System.Collections.Generic;

namespace IXLEDEX.POS.Terminal.Business
{
    public interface ICurrentTerminal : IBusinessObject, IDisposable
    {
        #region Public Properties
        int TerminalId { get; }

        string TerminalName { get; }

        string Initial { get; }

        bool IsActive { get; }

        DateTime LoginDate { get; }

        POSSessionInfo CurrentSession { get; }

        POSSessionInfo LastSession { get; }

        StockPointInfo StockPoint { get; }

        string CashierName { get; }

        int? LastBillId { get; }

        string LastBillNo { get; }

        /// <summary>
        /// RFIDPort and VFDPort are the only writable properties, so device ports are the one part
        /// of the terminal's state that callers can assign directly.
        /// </summary>
        string RFIDPort { get; set; }

        string VFDPort { get; set; }

        VFDSettingInfo VFDSetting { get; }

        bool IsPlutusInstalled { get; }

        string PlutusVersion { get; }

        bool IsWeighingMachineIntegrated { get; }

        string WeighingMachineSeparator { get; }

        bool PopupDocScheme { get; }

        bool PopupRptTemplate { get; }

        POSMode POSMode { get; }

        DocSchemeInfo POSDocScheme { get; }

        DocSchemeInfo DeliverySlipDocScheme { get; }

        bool IsCRMIntegrated { get; }
        string CRMIntegrationShortCode { get; }

        string CashDrawerIntegration { get; }
        #endregion


        #region Method Definitions
        void ChangeDate(DateTime date);

        void OpenCashDrawer();

        void SetPOSPrinter(string printerName);

        /// <summary>
        /// Amounts are read back per session id and come as decimal?, so callers must handle a null
        /// result; the matching setters take no session id.
        /// </summary>
        decimal? GetOpeningAmount(int posSessionId);

        decimal? GetClosingAmount(int posSessionId);

        void SetOpeningAmt(decimal? openingAmt);

        void SetClosingAmt(decimal? closingAmt);

        void CreateSession();

        void CloseSession();

        void CloseSessionBlind();

        /// <summary>
        /// Takes both the id and the number of the bill, which correspond to the LastBillId and
        /// LastBillNo pair exposed above.
        /// </summary>
        void UpdateLastBillNoInCurrentTerminal(int billId, string billNo);

        void SetLastBillInCurrentTerminalOnStartup();

        int GetNumberofBillsOnHold();

        bool IsSessionClosed();

        /// <summary>
        /// Device settings arrive as name-value pairs rather than as typed fields.
        /// </summary>
        void UpdateCurrentTerminalDeviceConfig(Dictionary<string, string> terminalDevices);

        bool IsExecuteAllowed(string appOperations);

        void RefreshCurrentTerminal();

        void StartNovaTransaction(string billNo, decimal netPayable);
        void RefreshSession();
        #endregion

    }

}
