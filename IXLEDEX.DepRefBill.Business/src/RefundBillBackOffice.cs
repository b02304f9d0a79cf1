/*
 * Declares who may do what with a back-office refund bill and how the bill describes itself when
 * it is locked for editing. The type-level method resolves two rights readers from the Unity
 * container and turns their role lists into execute rules for named operations and edit rules for
 * payment-mode and denomination columns. The static object-level method uses the same readers for
 * create, get and edit rights on the whole type. CanExecuteOperation checks an operation name
 * against the execute rules registered earlier. Get_LockDetail builds the lock descriptor from the
 * current BillNo.
 */
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using IXLEDEX.DepRefBill.Business.Validators;
using NPOS.Types.DepRefBill;
using NPOS.Types.Security;
using System;
using System.Collections.Generic;
using System.Linq;


namespace IXLEDEX.DepRefBill.Business
{
    [DepRefBillModelValidator]
    [PessimisticEdit]
    public class RefundBillBackOffice : DepRefBillBase  , IRefundBillBackOffice
    {
        #region Overridden Methods

        /// <summary>
        /// Both readers come from Unity.Instance, so each interface must be registered before this
        /// runs, or Resolve throws and no rules are added. Most role lists are looked up by
        /// ModuleShortCode; the back-office create list and the void list are fetched without it.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {

            var npModuleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            var posModuleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();

            List<string> backofficeRefundBillCreateAllowedRoles = posModuleRightsReader.GetBackofficeRefundBillCreateAllowedRoles();
            List<string> editAllowedRoles = npModuleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            List<string> voidBillAllowedRoles = posModuleRightsReader.GetDepRefBillVoidBillAllowedRoles();

            // "Void" is the one operation whose roles come from the void-bill list rather than a
            // module-keyed lookup.
            AuthorizationRules.AllowExecute("Void", voidBillAllowedRoles.ToArray());       
            // Tender and Detail on DepRefBillMOPs are each registered twice, once with the create
            // roles and once with the edit roles, so both sets of roles are passed for the same
            // column.
            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.TenderColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.TenderColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.DetailColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.DetailColumn.ColumnName, editAllowedRoles.ToArray());
            // This block and the one below list the same thirteen DepRefBillMOPDenos columns,
            // first with the create roles and then with the edit roles. A column added to one
            // block and left out of the other gets only one of the two role sets.
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DenoNoColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DenoAmtColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.PerUnitValueColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.NoOfUnitColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DescriptionColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVBookletNoColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());

            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVCategoryNameColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVLeavesIdColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.VCHTypeColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.ValidUptoColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.ExpiresOnColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.IsRedeemedColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DataVersionColumn.ColumnName, backofficeRefundBillCreateAllowedRoles.ToArray());

            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DenoNoColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DenoAmtColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.PerUnitValueColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.NoOfUnitColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DescriptionColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVBookletNoColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVCategoryNameColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVLeavesIdColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.VCHTypeColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.ValidUptoColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.ExpiresOnColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.IsRedeemedColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DataVersionColumn.ColumnName, editAllowedRoles.ToArray());

            // The operation names registered here ("Reprint", "CNListSearch",
            // "CashRefundAgainstGV", "CashRefundAgainstLoyaltyRedemption", "AddCustomer", plus
            // "Void" above) are the strings callers must pass to CanExecuteOperation. Any other
            // string is checked against rules this class never adds.
            List<string> reprintAllowedRoles = posModuleRightsReader.GetReprintAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Reprint", reprintAllowedRoles.ToArray());

            List<string> creditNoteListSearchAllowedRoles = posModuleRightsReader.GetCreditNoteListSearchAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("CNListSearch", creditNoteListSearchAllowedRoles.ToArray());

            List<string> CashRefundAgainstGVAllowedRoles = posModuleRightsReader.GetCashRefundAgainstGVAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("CashRefundAgainstGV", CashRefundAgainstGVAllowedRoles.ToArray());

            List<string> CashRefundAgainstLoyaltyRedemptionAllowedRoles = posModuleRightsReader.GetCashRefundAgainstLoyaltyRedemptionAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("CashRefundAgainstLoyaltyRedemption", CashRefundAgainstLoyaltyRedemptionAllowedRoles.ToArray());

            List<string> CustomerAdditionAllowedRoles = posModuleRightsReader.GetCustomerAdditionAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("AddCustomer", CustomerAdditionAllowedRoles.ToArray());
        }

        /// <summary>
        /// No per-instance rules are added, so every bill of this type shares the rules set up at
        /// type level.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {

        }

        #endregion

        #region Authorization Methods
        /// <summary>
        /// Passed to every module-keyed rights lookup in this class. Changing it changes which
        /// configured role sets apply to get, edit, reprint, search and the cash-refund operations.
        /// </summary>
        private const string ModuleShortCode = "DepositRefund";
        /// <summary>
        /// Sets object-level rights on the RefundBillBackOffice type. Create uses the same
        /// back-office create list that grants column edits above, while get and edit use the
        /// module-keyed lists from the general rights reader.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            var npModuleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            var posModuleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();

            List<string> createAllowedRoles = posModuleRightsReader.GetBackofficeRefundBillCreateAllowedRoles();
            AuthorizationRules.AllowCreate(typeof(RefundBillBackOffice), createAllowedRoles.ToArray());

            List<string> getAllowedRoles = npModuleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(RefundBillBackOffice), getAllowedRoles.ToArray());

            List<string> editAllowedRoles = npModuleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(RefundBillBackOffice), editAllowedRoles.ToArray());
        }

        /// <summary>
        /// Returns the result of IsExecuteAllowed for the given name. For example, "Reprint" is
        /// checked against the roles from GetReprintAllowedRoles("DepositRefund").
        /// </summary>
        public bool CanExecuteOperation(string appOperations)
        {
            return AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        #endregion

        /// <summary>
        /// All five values are fixed except the signature. documentNo is always "NA" and
        /// lockMessage is always empty, so the bill number appears only in lockSignature.
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            documentType = LockedDocumentTypes.Refund;
            documentNo = "NA";
            // The enum is turned into its name by string concatenation, so a BillNo of "R001"
            // gives the signature "Refund_R001". A null BillNo gives "Refund_".
            lockSignature = LockedDocumentTypes.Refund + "_" + BillNo;
            lockReason = LockReason.PrintCreditNote;
            lockMessage = "";
        }

    }
}
