/*
 * Sets the access rules for a deposit bill created at the point of sale. The terminal record for
 * this machine's name decides whether the role lists are read for "POS" or for "CollectionCentre",
 * and that same choice is made for each lookup. Type-level rules open the tender and denomination
 * columns to the deposit create roles and map CreateDN, CNListSearch and AddCustomer to their
 * roles. Object-level rules let the create roles both create and read the bill.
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
    /// Validated by the same model validator as the back-office bill.
    /// </summary>
    [DepRefBillModelValidator]
    public class DepositBillPOS : DepRefBillBase, IDepositBillPOS
    {
        #region Authorization Rules
        /// <summary>
        /// Builds the column and operation rules for this type from role lists chosen by the
        /// terminal's POS mode.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            INPOSModuleRightsReader nposPOSReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
            // The terminal is looked up by the machine name, so the rules depend on which computer
            // loads the type.
            TerminalInfo terminal = TerminalInfo.Get(System.Environment.MachineName);

            // The list stays null unless the mode is POSTerminal or CollectionCentre; with any
            // other mode the ToArray calls below throw NullReferenceException.
            List<string> depositAllowedRoles = null;
            // POSTerminal reads the roles under "POS" and CollectionCentre reads them under
            // "CollectionCentre".
            if (terminal.POSMode == POSMode.POSTerminal)
                depositAllowedRoles = nposPOSReader.GetPOSDepositBillCreateAllowedRoles("POS");
            else if (terminal.POSMode == POSMode.CollectionCentre)
                depositAllowedRoles = nposPOSReader.GetPOSDepositBillCreateAllowedRoles("CollectionCentre");


            // Only the deposit create roles may edit the MOP tender and detail columns; this type
            // sets no separate edit role set.
            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.TenderColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPs", DepRefBillMOPs.DetailColumn.ColumnName, depositAllowedRoles.ToArray());

            //DenoRow
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DenoNoColumn.ColumnName, depositAllowedRoles.ToArray());
            // All denomination columns use the same deposit create roles.
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DenoAmtColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.PerUnitValueColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.NoOfUnitColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DescriptionColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVBookletNoColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVCategoryNameColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.GVLeavesIdColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.VCHTypeColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.ValidUptoColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.ExpiresOnColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.IsRedeemedColumn.ColumnName, depositAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("DepRefBillMOPDenos", DepRefBillMOPDenos.DataVersionColumn.ColumnName, depositAllowedRoles.ToArray());

            //Create Debit Note
            List<string> allowedRoles = null;
            // Debit note roles are chosen by the same mode test as the deposit roles.
            if (terminal.POSMode == POSMode.POSTerminal)
                allowedRoles = nposPOSReader.GetDebitNoteCreateAllowedRoles("POS");
            else if (terminal.POSMode == POSMode.CollectionCentre)
                allowedRoles = nposPOSReader.GetDebitNoteCreateAllowedRoles("CollectionCentre");

            // "CreateDN" is the operation name a caller checks to see whether a debit note may be
            // created.
            AuthorizationRules.AllowExecute("CreateDN", allowedRoles.ToArray());
            
            //CNListSearch
            List<string> cnListSearchAllowedRoles = null;
            // Credit note search roles, chosen by the same mode test.
            if (terminal.POSMode == POSMode.POSTerminal)
                cnListSearchAllowedRoles = nposPOSReader.GetCreditNoteListSearchAllowedRoles("POS");
            else if (terminal.POSMode == POSMode.CollectionCentre)
                cnListSearchAllowedRoles = nposPOSReader.GetCreditNoteListSearchAllowedRoles("CollectionCentre");

            // Registered under "CNListSearch", the same operation name the back-office type uses.
            AuthorizationRules.AllowExecute("CNListSearch", cnListSearchAllowedRoles.ToArray());

            //Add Customer
            List<string> customerAdditionAllowedRoles = null;
            // Add customer roles, chosen by the same mode test.
            if (terminal.POSMode == POSMode.POSTerminal)
                customerAdditionAllowedRoles = nposPOSReader.GetCustomerAdditionAllowedRoles("POS");
            else if (terminal.POSMode == POSMode.CollectionCentre)
                customerAdditionAllowedRoles = nposPOSReader.GetCustomerAdditionAllowedRoles("CollectionCentre");

            // With any mode other than the two tested, this list is still null here and ToArray
            // throws.
            AuthorizationRules.AllowExecute("AddCustomer", customerAdditionAllowedRoles.ToArray());
        }

        /// <summary>
        /// No per-instance rules; all member rules are set per type above.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }


        /// <summary>
        /// Static rules for the whole type, read again from the terminal record for this machine.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            INPOSModuleRightsReader nposPOSReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
            // The terminal lookup is repeated here because this static method cannot use the
            // instance method above.
            TerminalInfo terminal = TerminalInfo.Get(System.Environment.MachineName);

            // Stays null for any mode other than POSTerminal or CollectionCentre, which makes the
            // ToArray calls below throw.
            List<string> allowedRoles = null;
            if (terminal.POSMode == POSMode.POSTerminal )
                allowedRoles = nposPOSReader.GetPOSDepositBillCreateAllowedRoles("POS");
            else if (terminal.POSMode == POSMode.CollectionCentre)
                allowedRoles = nposPOSReader.GetPOSDepositBillCreateAllowedRoles("CollectionCentre");

            // Create and get share one role list, so any role able to read a POS deposit bill can
            // also create one.
            AuthorizationRules.AllowCreate(typeof(DepositBillPOS), allowedRoles.ToArray());
            // No edit rule is registered for this type here.
            AuthorizationRules.AllowGet(typeof(DepositBillPOS), allowedRoles.ToArray());
        }
        #endregion
    }
}
