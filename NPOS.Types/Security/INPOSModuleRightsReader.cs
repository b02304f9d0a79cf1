/*
 * Declares the lookups that answer which role names may perform a given operation, each returning
 * a List of strings. Most take a module name, so the answer is per module; the rest, such as
 * admin, back office, POS, settle and the back-office deposit, refund and void checks, take no
 * argument. Several operations appear twice, with and without a POS prefix, as separate members.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Security
{
    /// <summary>
    /// Implemented by NPOSModuleRightsReader.
    /// </summary>
    public interface INPOSModuleRightsReader
    {
        /// <summary>
        /// The four basic rights on a module: read, create, edit and delete.
        /// </summary>
        List<string> GetGetAllowedRoles(string module);
        List<string> GetCreateAllowedRoles(string module);
        List<string> GetEditAllowedRoles(string module);
        List<string> GetDeleteAllowedRoles(string module);
        /// <summary>
        /// Returns every role, with no operation filter.
        /// </summary>
        List<string> GetAllRoles();
        List<string> GetAdminAllowedRoles();
        List<string> GetBackOfficeAllowedRoles();
        List<string> GetPOSAllowedRoles();
        List<string> GetDeliverySlipAllowedRoles();
        List<string> GetCollectionCentreAllowedRoles();
        /// <summary>
        /// Unlike its neighbours this takes a module short code rather than a module name.
        /// </summary>
        List<string> GetPostAllowedRoles(string moduleShortCode);
        List<string> GetSettleAllowedRoles();
        List<string> GetCustomerAdditionAllowedRoles(string module);
        /// <summary>
        /// Void, hold-bill cancel and reprint have both a POS-prefixed and an unprefixed member;
        /// callers must ask the one matching the operation in use, since each is a separate lookup.
        /// </summary>
        List<string> GetPOSBillVoidAllowedRoles(string module);
        List<string> GetVoidAllowedRoles(string module);
        List<string> GetPOSHoldBillCancelAllowedRoles(string module);
        List<string> GetPOSOpeningAmountEntryAllowedRoles(string module);
        List<string> GetPOSClosingAmtEntryAllowedRoles(string module);
        List<string> GetPOSCustomerAssignAllowedRoles(string module);
        List<string> GetPOSBillReprintAllowedRoles(string module);
        List<string> GetPOSBillHoldAllowedRoles(string module);
        List<string> GetPOSSetPrinterOnOffAllowedRoles(string module);
        List<string> GetPrinterOnOffAllowedRoles(string module);
        List<string> GetPOSSalesAllowedRoles(string module);
        List<string> GetPOSReturnAllowedRoles(string module);
        List<string> GetPOSDepositBillCreateAllowedRoles(string module);
        /// <summary>
        /// These four back-office document rights take no module argument.
        /// </summary>
        List<string> GetBackofficeDepositBillCreateAllowedRoles();
        List<string> GetBackofficeRefundBillCreateAllowedRoles();
        List<string> GetDepRefBillVoidBillAllowedRoles();
        List<string> GetPTCBillVoidBillAllowedRoles();
        List<string> GetReprintAllowedRoles(string module);
        List<string> GetPOSItemListSearchAllowedRoles(string module);
        List<string> GetItemListSearchAllowedRoles(string module);
        List<string> GetCreditNoteListSearchAllowedRoles(string module);
        /// <summary>
        /// Debit note creation sits next to credit-note search, but they are distinct rights.
        /// </summary>
        List<string> GetDebitNoteCreateAllowedRoles(string module);
        List<string> GetCashRefundAgainstGVAllowedRoles(string module);
        List<string> GetCashRefundAgainstLoyaltyRedemptionAllowedRoles(string module);
        List<string> GetPostStockChangeAllowedRoles(string module);
        /// <summary>
        /// Journal rights cover activate, lock, verify, complete and revert, each a separate check
        /// for the module.
        /// </summary>
        List<string> GetActvateJournalAllowedRoles(string module);
        List<string> GetLockJournalAllowedRoles(string module);
        List<string> GetVerifyJournalAllowedRoles(string module);
        List<string> GetCompleteJournalAllowedRoles(string module);
        List<string> GetRevertJournalAllowedRoles(string module);
        List<string> GetAdhocSaleAllowedRoles(string module);
        List<string> GetCustomerAssignedAllowedRoles(string module);
        List<string> GetOpeningAmountEntryAllowedRoles(string module);
        List<string> GetClosingAmtEntryAllowedRoles(string module);
        List<string> GetGRCAdviceRevertAllowedRoles(string module);
        List<string> GetPOSOrderCreateAllowedRoles(string module);
        List<string> GetBillHoldAllowedRoles(string module);
        List<string> GetHoldBillCancelAllowedRoles(string module);
        List<string> GetDeliverySlipHoldAllowedRoles(string module);
        List<string> GetDeliverySlipHoldCancelAllowedRoles(string module);
        List<string> GetReprintLastBillAllowedRoles(string module);
        List<string> GetPrintAllowedRoles(string module);
        List<string> GetCustomerModificationAllowedRoles(string module);
        /// <summary>
        /// Transfer-order completion and cancellation are checked separately.
        /// </summary>
        List<string> GetCompleteTransferOrderAllowedRoles(string module);
        List<string> GetCancelTransferOrderAllowedRoles(string module);
        /// <summary>
        /// Pay in/out and pay drop creation each have their own role list.
        /// </summary>
        List<string> GetPayInOutCreateAllowedRoles(string module);
        List<string> GetPayDropCreateAllowedRoles(string module);
    }
}
