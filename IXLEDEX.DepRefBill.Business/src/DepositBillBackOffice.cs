/*
 * Sets the access rules and edit lock for a back-office deposit bill. Role lists come from two
 * rights readers resolved from the Unity container, most of them looked up by the module code
 * "DepositRefund". The type-level rules open the tender and denomination columns of the MOP child
 * tables to the create roles and again to the edit roles, and map named operations such as Void
 * and Reprint to roles. The object-level rules cover create, get and edit of the whole type.
 * CanExecuteOperation checks against the execute rules, and Get_LockDetail supplies the signature
 * under which a bill is locked while it is edited.
 */
using System;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using IXLEDEX.DepRefBill.Business.Validators;
using NPOS.Types.DepRefBill;
using NPOS.Types.Security;
using NPOS.Types.Terminal;

namespace IXLEDEX.DepRefBill.Business
{
    /// <summary>
    /// Marked for pessimistic editing; the lock it takes is described by Get_LockDetail below.
    /// </summary>
    [PessimisticEdit]
    [DepRefBillModelValidator]
    public class DepositBillBackOffice : DepRefBillBase, IDepositBillBackOffice
    {
        /// <summary>
        /// Module code passed to the rights readers for the edit, get, reprint, credit note search
        /// and add customer role lookups.
        /// </summary>
        const String ModuleShortCode = "DepositRefund";

        #region Authorization Rules
        /// <summary>
        /// Registers the column and operation rules for this type. Two role sets are read first:
        /// the back-office create roles, which take no module code, and the edit roles for the
        /// module. The same MOP and denomination columns are then registered once with each set, so
        /// a bill can be filled in when it is created and changed later by editors.
        /// </summary>
        protected override  void AddMemberAuthorizationRulesForType()
        {
            // The module rights reader supplies the edit roles; the NPOS reader supplies the
            // create, void, reprint, credit note search and add customer roles.
            IModuleRightsReader nroReader = Unity.Instance.Resolve<IModuleRightsReader>();
            INPOSModuleRightsReader nposPOSReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();

            List<string> allowRoles;

            //Create
            allowRoles = nposPOSReader.GetBackofficeDepositBillCreateAllowedRoles();

            //Edit
            List<string> editAllowedRoles = nroReader.GetEditAllowedRoles(ModuleShortCode);

            //Void
            List<string> voidBillAllowedRoles = nposPOSReader.GetDepRefBillVoidBillAllowedRoles();
            // "Void" is the operation name that CanExecuteOperation must be given to check this
            // rule.
            AuthorizationRules.AllowExecute("Void", voidBillAllowedRoles.ToArray());

            // The tender and detail columns of the MOP rows are granted to the create roles here
            // and to the edit roles just below.
            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.TenderColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.DetailColumn.ColumnName, allowRoles.ToArray());

            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.TenderColumn.ColumnName, editAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.DetailColumn.ColumnName, editAllowedRoles.ToArray());

            #region DenoRow
            // Every denomination column listed, including DataVersion, is granted to the create
            // roles; the block below repeats the same list for the edit roles.
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DenoNoColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DenoAmtColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.PerUnitValueColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.NoOfUnitColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DescriptionColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVBookletNoColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVCategoryNameColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVLeavesIdColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.VCHTypeColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.ValidUptoColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.ExpiresOnColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.IsRedeemedColumn.ColumnName, allowRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DataVersionColumn.ColumnName, allowRoles.ToArray());
            
            #region POS Edit After Posted to BackOffice

            // Same thirteen denomination columns as above, now granted to the edit roles.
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
            #endregion
            #endregion

            //Reprint
            List<string> reprintAllowedRoles = nposPOSReader.GetReprintAllowedRoles(ModuleShortCode);
            // Reprint, CNListSearch and AddCustomer each get their own role list from the NPOS
            // reader, looked up with the module code.
            AuthorizationRules.AllowExecute("Reprint", reprintAllowedRoles.ToArray());

            //CNListSearch
            List<string> cnListSearchAllowedRoles = nposPOSReader.GetCreditNoteListSearchAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("CNListSearch", cnListSearchAllowedRoles.ToArray());
            
            //Add Customer
            List<string> customerAdditionAllowedRoles = nposPOSReader.GetCustomerAdditionAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("AddCustomer", customerAdditionAllowedRoles.ToArray());
        }

        /// <summary>
        /// No per-instance rules; all member rules are set per type above.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Static rules for the whole type: create uses the back-office create roles from the NPOS
        /// reader, while get and edit use the module rights reader with the module code.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader nroReader = Unity.Instance.Resolve<IModuleRightsReader>();
            INPOSModuleRightsReader nposBackOfficeReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();

            List<String> allowedRoles;

            
            //Create
            allowedRoles = nposBackOfficeReader.GetBackofficeDepositBillCreateAllowedRoles();
            // Only callers in these roles may create a new back-office deposit bill.
            AuthorizationRules.AllowCreate(typeof(DepositBillBackOffice), allowedRoles.ToArray());

            //Get
            allowedRoles = nroReader.GetGetAllowedRoles(ModuleShortCode);
            // Read access is looked up separately from create, so a role may read bills it cannot
            // create.
            AuthorizationRules.AllowGet(typeof(DepositBillBackOffice), allowedRoles.ToArray());

            //Edit
            allowedRoles = nroReader.GetEditAllowedRoles(ModuleShortCode);
            // Editing a saved bill uses the same edit roles that the column rules above were
            // given.
            AuthorizationRules.AllowEdit(typeof(DepositBillBackOffice), allowedRoles.ToArray());
        }

        /// <summary>
        /// Checks one named operation against the execute rules, for example "Reprint" is allowed
        /// only for the roles read by GetReprintAllowedRoles.
        /// </summary>
        public bool CanExecuteOperation(string appOperations)
        {
            return AuthorizationRules.IsExecuteAllowed(appOperations);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Fills in the out values that describe the lock taken while this bill is edited.
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            documentType = LockedDocumentTypes.DepositBill;
            // No document number is used here; the bill is told apart by the lock signature.
            documentNo = "NA";
            // The signature joins the document type and the bill number, so bill number "B100"
            // gives "DepositBill_B100" and each bill number gets its own lock.
            lockSignature = LockedDocumentTypes.DepositBill.ToString() + "_" + base.BillNo;
            lockReason = LockReason.ModifiedInSession;
            lockMessage = "";
        }
        #endregion
    }
}
