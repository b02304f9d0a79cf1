/*
 * Sets up the role-based permissions of the invoice model and resets or reloads the data behind
 * the bill. The type-level rule method resolves a module rights reader from the Unity container.
 * It then registers editable columns and named execute rights, and the current terminal's POS mode
 * decides which action names and role lists apply. New_Data discards held global credit note rows
 * and reloads an empty bill through Get_Data. It also resets the per-bill counters, flags and
 * GUID. Get_Data reads five data sets through _DAL and hands them to Load, while ClearCreditNote
 * and chkUserAuthorization work on the loaded bill and terminal state.
 */
using System;
using System.Data;
using System.Diagnostics;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.SharedBusiness;
using NPOS.Types.MyStore;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex.EventBroker;
using NPOS.Types.Security;
using System.Collections.Generic;
using NPOS.Types.Terminal;
using NPOS.Types.DocNumbering;
using IXLEDEX.DocNumbering.Business;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Web;
using NPOS.Types;
using System.Data.SqlClient;
using Newtonsoft.Json;
using NPOS.Types.Inventory;
using IXLEDEX.Inventory.Business;
using IXLEDEX.Inventory.DataAccess;

namespace IXLEDEX.POS.Invoice.Business
{
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        #region Overridden methods

        /// <summary>
        /// Registers column edit rights and named execute rights for the type, choosing the action
        /// set by the current terminal's POS mode.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            // Every role list below comes from this reader, so the roles allowed for each action
            // are decided by its implementation, not here.
            INPOSModuleRightsReader ixledexModuleRights = VeldeBex.Unity.Instance.Resolve<INPOSModuleRightsReader>();
            List<string> posAllowoedRoles = ixledexModuleRights.GetPOSAllowedRoles();
            // These column edit rights apply in every POS mode and use the general POS role list,
            // the same list that object-level rules use for create, get and edit.
            AuthorizationRules.AllowEditColumn("POSBillItems", POSBillItems.ReturnReasonColumn.ColumnName, posAllowoedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPs", POSBillMOPs.TenderColumn.ColumnName, posAllowoedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPDenos", POSBillMOPDenos.DenominationNoColumn.ColumnName, posAllowoedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPDenos", POSBillMOPDenos.PerUnitValueColumn.ColumnName, posAllowoedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPDenos", POSBillMOPDenos.NoOfUnitsColumn.ColumnName, posAllowoedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPDenos", POSBillMOPDenos.DescriptionColumn.ColumnName, posAllowoedRoles.ToArray());

            // Holds the mode name that is passed to the reader. If the mode is none of the three
            // values it stays empty, but then none of the mode blocks below runs either, because
            // each tests the same mode.
            string strPOSMode = string.Empty;
            if (_currentTerminal.POSMode == POSMode.Standard)
                strPOSMode = POSMode.Standard.ToString();
            if (_currentTerminal.POSMode == POSMode.CollectionCentre)
                strPOSMode = POSMode.CollectionCentre.ToString();
            if (_currentTerminal.POSMode == POSMode.ChairBilling)
                strPOSMode = POSMode.ChairBilling.ToString();

            // Standard mode registers the "POS"-prefixed action names, such as POSItemListSearch,
            // POSBillVoid and POSBillHold. ChairBilling and CollectionCentre use different names
            // for similar actions, so any IsExecuteAllowed check must use the name registered for
            // the terminal's mode.
            if (_currentTerminal.POSMode == POSMode.Standard)
            {
                List<string> itemListSearchAllowedRoles = ixledexModuleRights.GetPOSItemListSearchAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("POSItemListSearch", itemListSearchAllowedRoles.ToArray());

                List<string> posSetPrinterOnOffAllowedRoles = ixledexModuleRights.GetPOSSetPrinterOnOffAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("POSPrinterOnOff", posSetPrinterOnOffAllowedRoles.ToArray());

                List<string> posBillVoidAllowedRoles = ixledexModuleRights.GetPOSBillVoidAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("POSBillVoid", posBillVoidAllowedRoles.ToArray());

                List<string> posBillReprintAllowedRoles = ixledexModuleRights.GetPOSBillReprintAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("POSBillReprint", posBillReprintAllowedRoles.ToArray());

                List<string> posReprintLastBillAllowedRoles = ixledexModuleRights.GetReprintLastBillAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("ReprintLast", posReprintLastBillAllowedRoles.ToArray());

                List<string> posCustomerAssignAllowedRoles = ixledexModuleRights.GetPOSCustomerAssignAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("POSAssignCustomer", posCustomerAssignAllowedRoles.ToArray());

                List<string> posSaleAllowedRoles = ixledexModuleRights.GetPOSSalesAllowedRoles(strPOSMode);
                // chkUserAuthorization checks AllowSale, and only in Standard mode, so this rule
                // guards selling on Standard terminals.
                AuthorizationRules.AllowExecute("AllowSale", posSaleAllowedRoles.ToArray());

                List<string> posReturnAllowedRoles = ixledexModuleRights.GetPOSReturnAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("AllowReturn", posReturnAllowedRoles.ToArray());

                List<string> posBillHoldAllowedRoles = ixledexModuleRights.GetPOSBillHoldAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("POSBillHold", posBillHoldAllowedRoles.ToArray());

                List<string> posBillHoldCancelAllowedRoles = ixledexModuleRights.GetPOSHoldBillCancelAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("POSHoldBillCancel", posBillHoldCancelAllowedRoles.ToArray());

                List<string> posCustomerAdditionAllowedRoles = ixledexModuleRights.GetCustomerAdditionAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("AddCustomer", posCustomerAdditionAllowedRoles.ToArray());

                List<string> posCreditNoteListSearchAllowedRoles = ixledexModuleRights.GetCreditNoteListSearchAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("CNListSearch", posCreditNoteListSearchAllowedRoles.ToArray());

                List<string> posDebitNoteCreateAllowedRoles = ixledexModuleRights.GetDebitNoteCreateAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("CreateDN", posDebitNoteCreateAllowedRoles.ToArray());

                // These four lookups pass ModuleShortCode rather than the mode string, unlike the
                // lookups above them in this block.
                List<string> posOrderCreateAllowedRoles = ixledexModuleRights.GetPOSOrderCreateAllowedRoles(ModuleShortCode);
                AuthorizationRules.AllowExecute("POSOrder", posOrderCreateAllowedRoles.ToArray());

                List<string> posCustomerModificationAllowedRoles = ixledexModuleRights.GetCustomerModificationAllowedRoles(ModuleShortCode);
                AuthorizationRules.AllowExecute("ModifyCustomer", posCustomerModificationAllowedRoles.ToArray());

                List<string> belroZaInOutAllowedRoles = ixledexModuleRights.GetPayInOutCreateAllowedRoles(ModuleShortCode);
                AuthorizationRules.AllowExecute("PayInOut", belroZaInOutAllowedRoles.ToArray());

                List<string> belroZaDropAllowedRoles = ixledexModuleRights.GetPayDropCreateAllowedRoles(ModuleShortCode);
                AuthorizationRules.AllowExecute("PayDrop", belroZaDropAllowedRoles.ToArray());
            }

            // ChairBilling uses unprefixed names such as ItemListSearch, Reprint, Void and Hold.
            // It also registers return, debit note, credit note search, pay in/out and pay drop
            // rights.
            if (_currentTerminal.POSMode == POSMode.ChairBilling)
            {
                List<string> itemListSearchAllowedRoles = ixledexModuleRights.GetItemListSearchAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("ItemListSearch", itemListSearchAllowedRoles.ToArray());

                List<string> printerOnOffAllowedRoles = ixledexModuleRights.GetPrinterOnOffAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("PrinterOnOff", printerOnOffAllowedRoles.ToArray());

                List<string> posReprintAllowedRoles = ixledexModuleRights.GetReprintAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("Reprint", posReprintAllowedRoles.ToArray());

                List<string> posReprintLastBillAllowedRoles = ixledexModuleRights.GetReprintLastBillAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("ReprintLast", posReprintLastBillAllowedRoles.ToArray());
                
                List<string> customerAssignedAllowedRoles = ixledexModuleRights.GetCustomerAssignedAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("AssignCustomer", customerAssignedAllowedRoles.ToArray());

                // This reads the role list with the CollectionCentre mode name rather than
                // strPOSMode, so ChairBilling terminals get the collection centre roles for ad hoc
                // sale.
                List<string> allowAdhocSaleAllowedRoles = ixledexModuleRights.GetAdhocSaleAllowedRoles(POSMode.CollectionCentre.ToString());
                AuthorizationRules.AllowExecute("AllowAdhocSale", allowAdhocSaleAllowedRoles.ToArray());

                List<string> voidAllowedRoles = ixledexModuleRights.GetVoidAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("Void", voidAllowedRoles.ToArray());

                List<string> posReturnAllowedRoles = ixledexModuleRights.GetPOSReturnAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("AllowReturn", posReturnAllowedRoles.ToArray());

                List<string> posCustomerAdditionAllowedRoles = ixledexModuleRights.GetCustomerAdditionAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("AddCustomer", posCustomerAdditionAllowedRoles.ToArray());

                List<string> posCreditNoteListSearchAllowedRoles = ixledexModuleRights.GetCreditNoteListSearchAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("CNListSearch", posCreditNoteListSearchAllowedRoles.ToArray());

                List<string> posDebitNoteCreateAllowedRoles = ixledexModuleRights.GetDebitNoteCreateAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("CreateDN", posDebitNoteCreateAllowedRoles.ToArray());

                List<string> billHoldAllowedRoles = ixledexModuleRights.GetBillHoldAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("Hold", billHoldAllowedRoles.ToArray());

                List<string> billHoldCancelAllowedRoles = ixledexModuleRights.GetHoldBillCancelAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("HoldBillCancel", billHoldCancelAllowedRoles.ToArray());

                // Customer modification, pay in/out and pay drop also read the CollectionCentre
                // role lists while running in ChairBilling mode.
                List<string> customerModificationAllowedRoles = ixledexModuleRights.GetCustomerModificationAllowedRoles(POSMode.CollectionCentre.ToString());
                AuthorizationRules.AllowExecute("ModifyCustomer", customerModificationAllowedRoles.ToArray());

                List<string> belroZaInOutAllowedRoles = ixledexModuleRights.GetPayInOutCreateAllowedRoles(POSMode.CollectionCentre.ToString());
                AuthorizationRules.AllowExecute("PayInOut", belroZaInOutAllowedRoles.ToArray());

                List<string> belroZaDropAllowedRoles = ixledexModuleRights.GetPayDropCreateAllowedRoles(POSMode.CollectionCentre.ToString());
                AuthorizationRules.AllowExecute("PayDrop", belroZaDropAllowedRoles.ToArray());                
            }

            // CollectionCentre adds the delivery slip hold and hold-cancel rights. No AllowSale,
            // AllowReturn, CNListSearch, CreateDN, PayInOut or PayDrop rule is registered in this
            // block.
            if (_currentTerminal.POSMode == POSMode.CollectionCentre)
            {
                List<string> itemListSearchAllowedRoles = ixledexModuleRights.GetItemListSearchAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("ItemListSearch", itemListSearchAllowedRoles.ToArray());

                List<string> printerOnOffAllowedRoles = ixledexModuleRights.GetPrinterOnOffAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("PrinterOnOff", printerOnOffAllowedRoles.ToArray());

                List<string> posReprintAllowedRoles = ixledexModuleRights.GetReprintAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("Reprint", posReprintAllowedRoles.ToArray());

                List<string> posReprintLastBillAllowedRoles = ixledexModuleRights.GetReprintLastBillAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("ReprintLast", posReprintLastBillAllowedRoles.ToArray());

                List<string> voidAllowedRoles = ixledexModuleRights.GetVoidAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("Void", voidAllowedRoles.ToArray());

                List<string> deliverySlipHoldAllowedRoles = ixledexModuleRights.GetDeliverySlipHoldAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("DeliverySlipHold", deliverySlipHoldAllowedRoles.ToArray());

                List<string> deliverySlipHoldCancelAllowedRoles = ixledexModuleRights.GetDeliverySlipHoldCancelAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("DeliverySlipHoldCancel", deliverySlipHoldCancelAllowedRoles.ToArray());

                List<string> customerAssignedAllowedRoles = ixledexModuleRights.GetCustomerAssignedAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("AssignCustomer", customerAssignedAllowedRoles.ToArray());

                List<string> posCustomerAdditionAllowedRoles = ixledexModuleRights.GetCustomerAdditionAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("AddCustomer", posCustomerAdditionAllowedRoles.ToArray());

                List<string> posCustomerModificationAllowedRoles = ixledexModuleRights.GetCustomerModificationAllowedRoles(strPOSMode);
                AuthorizationRules.AllowExecute("ModifyCustomer", posCustomerModificationAllowedRoles.ToArray());
            }
            // The delivery slip discount columns are made editable after the mode blocks, for the
            // general POS roles and regardless of mode.
            AuthorizationRules.AllowEditColumn("POSBillDeliverySlips", POSBillDeliverySlips.DiscountIdColumn.ColumnName, posAllowoedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillDeliverySlips", POSBillDeliverySlips.DiscountNameColumn.ColumnName, posAllowoedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillDeliverySlips", POSBillDeliverySlips.DiscountFactorColumn.ColumnName, posAllowoedRoles.ToArray());
            
        }

        /// <summary>
        /// No per-instance rules are added, so the type-level rules above are the only member
        /// rules.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {            
        }

        /// <summary>
        /// Static object-level rules for the whole InvoiceModel type. The role list is read once
        /// per call from the same reader as the member rules.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            INPOSModuleRightsReader ixledexModuleRights = VeldeBex.Unity.Instance.Resolve<INPOSModuleRightsReader>();
            List<string> posAllowedRoles = ixledexModuleRights.GetPOSAllowedRoles();
            AuthorizationRules.AllowCreate(typeof(InvoiceModel), posAllowedRoles.ToArray());
            AuthorizationRules.AllowGet(typeof(InvoiceModel), posAllowedRoles.ToArray());
            AuthorizationRules.AllowEdit(typeof(InvoiceModel), posAllowedRoles.ToArray());
            // Delete is granted only to DummyRole.RoleName, not to the POS role list used for
            // create, get and edit.
            AuthorizationRules.AllowDelete(typeof(InvoiceModel), DummyRole.RoleName);
        }

        /// <summary>
        /// Starts a fresh bill. It first discards held global credit note rows, then reloads an
        /// empty data set and resets the per-bill state and the GUID.
        /// </summary>
        protected override void New_Data()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin New_Data"));

            // This part runs only when global credit note rows are held from the previous bill.
            if (_globalCreditNotesTable.Rows.Count > 0)
            {
                string globalPOSBillCNNo = string.Empty;

                try
                {
                    string message=string.Empty;
                    // If the web operation check fails, its message becomes an exception. The
                    // catch below logs it, so New_Data still goes on to reset the bill.
                    if(!CanWebOperationBePerformed(out message))
                        throw new Exception(message);

                    // The loop leaves globalPOSBillCNNo set to the last row's number, which the
                    // catch puts in its log message. If the check above throws first, the number
                    // is still empty.
                    using (base.BusinessCodeContext)
                    {
                        foreach (POSBillItemCollection.GlobalPOSBillCNRow globalPOSBillCNRow in _globalCreditNotesTable)
                        {
                            globalPOSBillCNNo = globalPOSBillCNRow.GlobalPOSBillCNNo;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failure is only written to the log file and is not rethrown.
                    Logger.LogToFile(string.Format("InvoiceModel: Unlocking of global credit note (No. '{0}') failed.\nReason:\n{1}", globalPOSBillCNNo, ex.Message));
                }
#pragma warning disable 168
                finally
                {
                    globalPOSBillCNNo = string.Empty;

                    // The finally block clears the table whether or not the check succeeded, so
                    // the next New_Data does not find the same rows again.
                    _globalCreditNotesTable.Clear();
                }
#pragma warning restore 168
            }

            // The filter "1 = 2" never matches, so every table is loaded with its schema and no
            // rows. If IsNew is set, Get_Data then adds a single blank header row.
            Get_Data(new VeldeBex.Core.FilterCriteria("1 = 2"));
            // Item line numbering restarts from zero for the new bill.
            _posBillItemSequence = 0;
            DocNumberGenerator.ResetFlag(_docgenerator);
            base.UnlockModule();
            _mode = OperationModes.Entry;
            // The value joins store id, terminal id and the time to the second in twelve digits
            // (ddMMyyHHmmss). For example, store 12 and terminal 3 give "12-3-" followed by those
            // twelve digits.
            _GUID = _storeInfo.StoreId + "-" + _currentTerminal.TerminalId + "-" + DateTime.Now.ToString("ddMMyyHHmmss");
            // Per-bill promotion state and OTP verification are reset so that nothing carries over
            // from the previous bill.
            _applicablePromosInBill.Clear();	
            _OTPVerified = false;
            BuildVFDDisplayOnIdle();
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End New_Data"));
            
        }

        /// <summary>
        /// Loads the bill header, items, payment modes and delivery slips with the same criteria,
        /// plus the document schemes. It then passes all of them to Load.
        /// </summary>
        protected override void Get_Data(VeldeBex.Core.FilterCriteria criteria)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin Get_Data"));
            // The header, item and MOP reads all use the caller's criteria, so a single filter
            // selects one consistent bill across the three tables.
            DataSet posBillDS = _DAL.GetInvoice(null, criteria, null);
            DataSet posBillItemsDS = _DAL.GetPOSBillItems(null, criteria, null);
            DataSet posBillMOPsDS = _DAL.GetPOSBillMOP(null, criteria, null);
            // Document schemes ignore the criteria. They are always the non-extinct schemes whose
            // menu is Credit Note or Debit Note.
            DataSet docSchemesDS = _DAL.GetDocSchemes(null,
                                                      new VeldeBex.Core.FilterCriteria("IsExtinct = 0 and " +
                                                                                      "(MenuName = 'Credit Note' or MenuName = 'Debit Note')"),
                                                      null);
            // Only three delivery slip columns are read, and NetQty is returned under the name
            // TotalQty.
            DataSet posBillDeliverySlipsDS = _DAL.GetDeliverySlips(new ColumnList(new string[] { "DeliverySlipId",
                                                                    "SlipNo",
                                                                    "NetQty as TotalQty" }),
                                                                    criteria, null);

            // For a new bill a blank row is added to the header table, so Load has a header row
            // even when the criteria matched none, as with "1 = 2" from New_Data.
            if (IsNew)
            {
                DataRow posBillRow = posBillDS.Tables[0].NewRow();
                posBillDS.Tables[0].Rows.Add(posBillRow);
            }
            // Load takes the data sets in this fixed order: header, items, MOPs, schemes, then
            // delivery slips.
            Load(posBillDS, posBillItemsDS, posBillMOPsDS, docSchemesDS, posBillDeliverySlipsDS);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End Get_Data"));
        }

        #endregion

        /// <summary>
        /// Drops held global credit notes and blanks the credit note fields on each MOP row whose
        /// MOPType is "CNR". Other payment rows are left as they are.
        /// </summary>
        public void ClearCreditNote()
        {
            try
            {
                // The null check lets this run before the table has been created.
                if (_globalCreditNotesTable != null && _globalCreditNotesTable.Rows.Count > 0)
                {
                    _globalCreditNotesTable.Clear();
                }

                foreach (POSBillItemCollection.POSBillMOP row in _posBillMOPs.Rows)
                {
                    if (row.MOPType == "CNR")
                    {
                        using (base.BypassAuthorizationChecks)
                        {
                            // Eight credit note fields are nulled together, so the row no longer
                            // refers to any credit note, amount or customer. No edit rule for
                            // these columns is registered in this file; only TenderColumn has one
                            // among the MOP columns.
                            row.SetGlobalPOSBillCNIdNull();
                            row.SetPendingCNAmountNull();
                            row.SetDetailNull();
                            row.SetBaseTenderNull();
                            row.SetBaseAmtNull();
                            row.SetCreditNoteCustomerIdNull();
                            row.SetCreditNoteNumberNull();
                            row.SetPOSBillCNDataVersionNull();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the caller cannot tell whether every CNR
                // row was cleared.
                Logger.LogToFile("POS Bill GLOBALCN Error... : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Throws a BLLException when the terminal may not proceed. Returning normally means the
        /// checks passed.
        /// </summary>
        private void chkUserAuthorization()
        {
            // Every mode except CollectionCentre needs an active session. A CollectionCentre
            // terminal skips this check.
            if (!(_currentTerminal.POSMode == POSMode.CollectionCentre))
            {
                if (!_currentTerminal.CurrentSession.HasValue)
                    throw new VeldeBex.Core.BLLException("Currently no session is active. Please create a new session to proceed.");
            }

            if (_currentTerminal.POSMode == POSMode.Standard)
            {
                // In Standard mode, selling needs the AllowSale rule registered above, but
                // ReturnMode skips the check. ChairBilling has no sale check here.
                if (!this.IsExecuteAllowed("AllowSale") && !ReturnMode)
                    throw new VeldeBex.Core.BLLException("Selling of item is not permitted from this terminal.");
            }
        }
    }
}
