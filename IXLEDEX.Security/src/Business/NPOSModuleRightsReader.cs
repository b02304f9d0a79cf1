/*
 * Turns permission queries into lists of role names. Every public method asks the injected
 * security data-access object for a DataSet, walks the rows of its first table and copies each
 * row's RoleName column as a string, in row order. Three kinds of query are used: get, create,
 * edit and delete rights per module; get rights for fixed module names such as Admin or
 * BackOffice; and a module paired with an operation code through GetAppOperationAllowedRoles. The
 * only state is the data-access object given to the constructor. Nothing is cached, so each call
 * goes back to the data layer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceProcess;
using VeldeBex.Security;
using NPOS.Types.Security;
using Microsoft.Practices.Unity;

using System.Data.SqlClient;
using System.Threading;
using VeldeBex.Core;

namespace IXLEDEX.Security.Business
{
    /// <summary>
    /// Serves both reader interfaces with one set of methods. Which roles a method returns depends
    /// wholly on the module and operation strings it passes to the data layer, so two methods that
    /// send the same pair return the same roles.
    /// </summary>
    public class NPOSModuleRightsReader : IModuleRightsReader, INPOSModuleRightsReader
    {
        /// <summary>
        /// Set only by the constructor and read by every query method, so it has to be non-null
        /// before any method is called.
        /// </summary>
        private INPOSSecurityDataAccess _DAL;

        /// <summary>
        /// Takes the one dependency. The reader keeps no connection, configuration or cache of its
        /// own.
        /// </summary>
        public NPOSModuleRightsReader(INPOSSecurityDataAccess DAL)
        {
            _DAL = DAL;
        }
        
        /// <summary>
        /// Reads the get right for the given module. Rows are neither sorted nor deduplicated, so
        /// rows Manager, Cashier, Manager give a three-item list in that order. An empty first
        /// table gives an empty list, never null.
        /// </summary>
        public List<string> GetGetAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            // Only the first table of the DataSet is read. Any further tables are ignored, and at
            // least one table has to be present.
            DataSet dtResult= _DAL.GetGetAllowedRoles(module);

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                // The column is looked up by name, so the query has to return a RoleName column.
                // ToString turns a database null into an empty string, and that row is kept rather
                // than skipped.
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Uses the same row-to-list conversion as the get query, but for the create right on the
        /// module string passed in.
        /// </summary>
        public List<string> GetCreateAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetCreateAllowedRoles(module);

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Reads the edit right through the data layer's own edit query rather than through an
        /// operation code.
        /// </summary>
        public List<string> GetEditAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetEditAllowedRoles(module);

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Reads the delete right. Like the other three per-module queries, the module string is
        /// passed through unchanged.
        /// </summary>
        public List<string> GetDeleteAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetDeleteAllowedRoles(module);

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Calls GetRoles with both arguments null. The result therefore depends on no module or
        /// operation from this class, but it still relies on the RoleName column.
        /// </summary>
        public List<string> GetAllRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetRoles(null, null);

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Reuses the per-module get query with the fixed module name Admin. Admin access is
        /// therefore the get right on that module, not a separate operation code.
        /// </summary>
        public List<string> GetAdminAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetGetAllowedRoles("Admin");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Reads the get right on the fixed module name BackOffice, the same way as the admin
        /// check.
        /// </summary>
        public List<string> GetBackOfficeAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetGetAllowedRoles("BackOffice");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Chooses the module name from the POS mode of the terminal registered under this
        /// machine's name, so the same call can return different roles on differently set-up
        /// terminals. Retail maps to POS, DeliverySlip to DeliverySlip and CollectionCentre to
        /// CollectionCentre.
        /// </summary>
        public List<string> GetPOSAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = null;
            // The lookup key is the local machine name, not an argument, so the result depends on
            // where the code runs.
            NPOS.Types.Terminal.TerminalInfo termInfo = NPOS.Types.Terminal.TerminalInfo.Get(System.Environment.MachineName);

            if (termInfo.POSMode == NPOS.Types.Terminal.POSMode.Retail)
                dtResult = _DAL.GetGetAllowedRoles("POS");
            else if (termInfo.POSMode == NPOS.Types.Terminal.POSMode.DeliverySlip)
                dtResult = _DAL.GetGetAllowedRoles("DeliverySlip");
            else if (termInfo.POSMode == NPOS.Types.Terminal.POSMode.CollectionCentre)
                dtResult = _DAL.GetGetAllowedRoles("CollectionCentre");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Gives the roles that GetPOSAllowedRoles gives on a DeliverySlip terminal, without
        /// looking up the terminal.
        /// </summary>
        public List<string> GetDeliverySlipAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetGetAllowedRoles("DeliverySlip");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
        /// <summary>
        /// Gives the roles that GetPOSAllowedRoles gives on a CollectionCentre terminal, with no
        /// terminal lookup.
        /// </summary>
        public List<string> GetCollectionCentreAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetGetAllowedRoles("CollectionCentre");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
        /// <summary>
        /// Pairs the caller's module short code with the operation code Post. The short code must
        /// match the module codes the data layer stores.
        /// </summary>
        public List<string> GetPostAllowedRoles(string moduleShortCode)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(moduleShortCode, "Post");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Both strings are constant, module Settlement and operation Settle, so the method takes
        /// no argument.
        /// </summary>
        public List<string> GetSettleAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles("Settlement", "Settle");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
        /// <summary>
        /// Operation code AddCustomer. It is separate from AssignCustomer, POSAssignCustomer and
        /// ModifyCustomer, so each customer action can grant different roles.
        /// </summary>
        public List<string> GetCustomerAdditionAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "AddCustomer");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
        /// <summary>
        /// Operation code POSBillVoid. It is a different code from the plain Void used by
        /// GetVoidAllowedRoles, even on the same module.
        /// </summary>
        public List<string> GetPOSBillVoidAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSBillVoid");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
        
        /// <summary>
        /// Plain Void on the caller's module. The deposit-refund and petty-cash void checks below
        /// send this same operation code with fixed module names.
        /// </summary>
        public List<string> GetVoidAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Void");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code POSHoldBillCancel. It differs from HoldBillCancel and
        /// DeliverySlipHoldCancel, which are read by their own methods.
        /// </summary>
        public List<string> GetPOSHoldBillCancelAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSHoldBillCancel");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// The stored operation code is POSPromotionClear, worded differently from the method name,
        /// so a search for the code in data must use that string.
        /// </summary>
        public List<string> GetPOSClearPromoAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSPromotionClear");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code POSOpeningAmtEntry. The non-POS variant,
        /// GetOpeningAmountEntryAllowedRoles, sends OpeningAmtEntry instead.
        /// </summary>
        public List<string> GetPOSOpeningAmountEntryAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSOpeningAmtEntry");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code POSClosingAmtEntry, the POS counterpart of ClosingAmtEntry.
        /// </summary>
        public List<string> GetPOSClosingAmtEntryAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSClosingAmtEntry");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code POSAssignCustomer. GetCustomerAssignedAllowedRoles sends AssignCustomer
        /// for the non-POS case.
        /// </summary>
        public List<string> GetPOSCustomerAssignAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSAssignCustomer");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code POSBillReprint. It is kept apart from Reprint and ReprintLast, which
        /// other methods send.
        /// </summary>
        public List<string> GetPOSBillReprintAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSBillReprint");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code POSBillHold, distinct from Hold and DeliverySlipHold.
        /// </summary>
        public List<string> GetPOSBillHoldAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSBillHold");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code POSPrinterOnOff. The next method sends PrinterOnOff, so POS and non-POS
        /// printer switching can grant different roles.
        /// </summary>
        public List<string> GetPOSSetPrinterOnOffAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSPrinterOnOff");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code PrinterOnOff on the caller's module.
        /// </summary>
        public List<string> GetPrinterOnOffAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "PrinterOnOff");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code AllowSale. Ad hoc sales use AllowAdhocSale instead, so rights to sell and
        /// rights to sell ad hoc are configured separately.
        /// </summary>
        public List<string> GetPOSSalesAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "AllowSale");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code AllowReturn on the caller's module.
        /// </summary>
        public List<string> GetPOSReturnAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "AllowReturn");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }


        /// <summary>
        /// Operation code Deposit on the caller's module. The back-office variant below fixes the
        /// module to DepositRefund.
        /// </summary>
        public List<string> GetPOSDepositBillCreateAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Deposit");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
        
        /// <summary>
        /// Fixed pair: module DepositRefund, operation Deposit.
        /// </summary>
        public List<string> GetBackofficeDepositBillCreateAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles("DepositRefund", "Deposit");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Fixed pair: module DepositRefund, operation Refund. It shares the module with the
        /// deposit and void checks, so those three rights sit under one module.
        /// </summary>
        public List<string> GetBackofficeRefundBillCreateAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles("DepositRefund", "Refund");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Fixed pair: module DepositRefund, operation Void.
        /// </summary>
        public List<string> GetDepRefBillVoidBillAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles("DepositRefund", "Void");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
        
        /// <summary>
        /// Fixed pair: module PettyCash, operation Void. It is the same operation code as the
        /// deposit-refund void, told apart only by the module.
        /// </summary>
        public List<string> GetPTCBillVoidBillAllowedRoles()
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles("PettyCash", "Void");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }


        /// <summary>
        /// Operation code Reprint, which is neither POSBillReprint nor ReprintLast.
        /// </summary>
        public List<string> GetReprintAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Reprint");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code POSItemListSearch. The next method sends ItemListSearch for the non-POS
        /// search.
        /// </summary>
        public List<string> GetPOSItemListSearchAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSItemListSearch");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
        
        /// <summary>
        /// Operation code ItemListSearch on the caller's module.
        /// </summary>
        public List<string> GetItemListSearchAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "ItemListSearch");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }



        /// <summary>
        /// Operation code CNListSearch on the caller's module.
        /// </summary>
        public List<string> GetCreditNoteListSearchAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "CNListSearch");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code CreateDN on the caller's module.
        /// </summary>
        public List<string> GetDebitNoteCreateAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "CreateDN");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code CashRefundAgainstGV on the caller's module.
        /// </summary>
        public List<string> GetCashRefundAgainstGVAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "CashRefundAgainstGV");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code CashRefundAgainstLoyaltyRedemption. It is spelled out in full, unlike the
        /// shorter GV code above.
        /// </summary>
        public List<string> GetCashRefundAgainstLoyaltyRedemptionAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "CashRefundAgainstLoyaltyRedemption");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code ChangePostStock on the caller's module.
        /// </summary>
        public List<string> GetPostStockChangeAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "ChangePostStock");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code Activate on the caller's module.
        /// </summary>
        public List<string> GetActvateJournalAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Activate");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code Lock on the caller's module.
        /// </summary>
        public List<string> GetLockJournalAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Lock");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// The verify check sends the operation code UpdateClose, not a code named after verifying.
        /// </summary>
        public List<string> GetVerifyJournalAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "UpdateClose");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code Complete. GetCompleteTransferOrderAllowedRoles sends the same code, so
        /// the two return the same roles for the same module string.
        /// </summary>
        public List<string> GetCompleteJournalAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Complete");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code Revert. GetGRCAdviceRevertAllowedRoles sends the same code, so only the
        /// module string tells the two apart.
        /// </summary>
        public List<string> GetRevertJournalAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Revert");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code AllowAdhocSale on the caller's module.
        /// </summary>
        public List<string> GetAdhocSaleAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "AllowAdhocSale");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code AssignCustomer, the non-POS counterpart of POSAssignCustomer.
        /// </summary>
        public List<string> GetCustomerAssignedAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "AssignCustomer");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
        /// <summary>
        /// Operation code OpeningAmtEntry, the non-POS counterpart of POSOpeningAmtEntry.
        /// </summary>
        public List<string> GetOpeningAmountEntryAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "OpeningAmtEntry");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code ClosingAmtEntry on the caller's module.
        /// </summary>
        public List<string> GetClosingAmtEntryAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "ClosingAmtEntry");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Sends Revert like the journal revert check. Different roles come back only when the
        /// caller passes a different module.
        /// </summary>
        public List<string> GetGRCAdviceRevertAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Revert");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code POSOrder on the caller's module.
        /// </summary>
        public List<string> GetPOSOrderCreateAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "POSOrder");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code Hold, distinct from POSBillHold and DeliverySlipHold.
        /// </summary>
        public List<string> GetBillHoldAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Hold");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code HoldBillCancel on the caller's module.
        /// </summary>
        public List<string> GetHoldBillCancelAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "HoldBillCancel");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code DeliverySlipHold on the caller's module.
        /// </summary>
        public List<string> GetDeliverySlipHoldAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "DeliverySlipHold");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code DeliverySlipHoldCancel on the caller's module.
        /// </summary>
        public List<string> GetDeliverySlipHoldCancelAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "DeliverySlipHoldCancel");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code ReprintLast, kept apart from Reprint so that reprinting only the last
        /// bill can be granted on its own.
        /// </summary>
        public List<string> GetReprintLastBillAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "ReprintLast");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code Print on the caller's module.
        /// </summary>
        public List<string> GetPrintAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Print");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code ModifyCustomer on the caller's module.
        /// </summary>
        public List<string> GetCustomerModificationAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "ModifyCustomer");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Sends Complete, the same code as the journal completion check. Only the module string
        /// separates transfer orders from journals.
        /// </summary>
        public List<string> GetCompleteTransferOrderAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Complete");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code Cancel on the caller's module.
        /// </summary>
        public List<string> GetCancelTransferOrderAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "Cancel");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code PayInOut on the caller's module.
        /// </summary>
        public List<string> GetPayInOutCreateAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "PayInOut");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }

        /// <summary>
        /// Operation code PayDrop on the caller's module. It converts rows exactly as every other
        /// method here does.
        /// </summary>
        public List<string> GetPayDropCreateAllowedRoles(string module)
        {
            List<string> roles = new List<string>();
            DataSet dtResult = _DAL.GetAppOperationAllowedRoles(module, "PayDrop");

            foreach (DataRow dr in dtResult.Tables[0].Rows)
            {
                roles.Add(dr["RoleName"].ToString());
            }

            return roles;
        }
    }
}
