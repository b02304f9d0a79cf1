/*
 * Builds a bill-search SQL query from the criteria on the search screen and shows the matching
 * bills in a BillList view in the TaskPad region. ShowBills checks the amount range, turns each
 * criterion into a quoted SQL literal or the word NULL, and builds the date and amount filter
 * fragments. It then asks the numbering-scheme data access for a flag and picks one of twelve
 * query shapes: customer id or customer name, RETURN, VOID or any other operation, and the flag
 * equal to 1 or not. LookUpCustomer fills the customer fields that ShowBills later reads.
 * RestoreView asks the host container to resize through an event that the constructor publishes on
 * the application broker and OnDispose withdraws.
 */
using VeldeBex;
using VeldeBex.EventBroker;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POSBillModification.UI;
using NPOS.Types;
using System;
using System.Linq;
using System.Globalization;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex.Windows.Forms.Composite;
using System.Data;
using System.Drawing;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Core;
using System.Windows.Forms;
using NPOS.Types.DocNumberingScheme;
using VeldeBex.Types;

using RegionNames = NPOS.Types.RegionNames;
using VeldeBex.Windows.Forms;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class BillSearchPresentation : PresentationModelBase
    {
        private IInvoice _invoice;        
        private ITask _task;
        private ICurrentTerminal _terminal;

        /// <summary>
        /// Resolved afresh on every ShowBills call rather than in the constructor.
        /// </summary>
        private IDocNumberingSchemeDataAccess _IDocNumberingSchemeDataAccess;
        private DateTime? _billSearchFrom;
        private DateTime? _billSearchUpto;
        private string _billNo;
        private string _customerId;
        private string _customerName;
        private string _itemBarcode;
        /// <summary>
        /// Compared case-insensitively with "RETURN" and "VOID" in ShowBills; any other value gets
        /// the plain search with no pending-quantity or settlement filter.
        /// </summary>
        private string _billOperation;
        /// <summary>
        /// Raised only through OnViewContainerSizeChangeRequested; other views receive it because
        /// the constructor registers it with the broker under this name.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;

        private void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            if (this.ViewContainerSizeChangeRequested != null)
                this.ViewContainerSizeChangeRequested(sender, e);
        }

        /// <summary>
        /// Both amount bounds are kept as text and converted to numbers only inside ShowBills, so a
        /// non-numeric entry fails at search time rather than when it is typed.
        /// </summary>
        private string _netamtFrom =  null;

        private string _netamtTo = null;
        

        /// <summary>
        /// billOperation picks the query shape and is handed on to the BillList view that shows the
        /// results.
        /// </summary>
        public BillSearchPresentation(string billOperation)
         {
            this._invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            this._task = VeldeBex.Unity.Instance.Resolve<ITask>();
            this._terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            this._billOperation = billOperation;
            this.DisplayName = "Search for Bills";            

            // Must be matched by the UnregisterPublisher call in OnDispose, which uses the same
            // topic, publisher and event name.
            ApplicationEventBroker.Instance.RegisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            this.BindToDomainModels();
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            this.UnbindFromDomainModels();
            base.OnDispose();
        }
   
        #region Public Properties

        public DateTime? BillSearchFrom
        {
            get { return _billSearchFrom; }
            set
            {
                _billSearchFrom = value;
            }
        }

        public DateTime? BillSearchUpto
        {
            get { return _billSearchUpto; }
            set
            {
                _billSearchUpto = value;
            }
        }

        public string BillNo
        {
            get { return _billNo; }
            set
            {
                _billNo = value;
            }
        }

        public string CustomerId
        {
            get { return _customerId; }
            set
            {
                _customerId = value;
            }
        }

        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                _customerName = value;
            }
        }

        public string ItemBarcode
        {
            get { return _itemBarcode; }
            set
            {
                // Leading zeros are dropped, so "000123" is searched as "123".
                _itemBarcode = value.TrimStart('0');
            }
        }

        public string NetamtFrom
        {
            get { return _netamtFrom; }
            set
            {
                _netamtFrom = value;
            }
        }

        public string NetamtTo
        {
            get { return _netamtTo; }
            set
            {
                _netamtTo = value;
            }
        }

        #endregion 
        
        #region Commands        

        /// <summary>
        /// Nothing is filtered in memory; every criterion goes into the SQL text that the BillList
        /// view receives.
        /// </summary>
        public void ShowBills()
        {
            string tempString = String.Empty;
            string queryString = String.Empty;
            _IDocNumberingSchemeDataAccess = VeldeBex.Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            int? docNumberingScheme = null;

            // An empty bill number becomes the bare word NULL so that isnull(NULL, b2.BillNo)
            // compares the column with itself. Otherwise the number is wrapped for a contains
            // match, with quotes doubled: O'B becomes '%O''B%'.
            string billNo = string.IsNullOrEmpty(BillNo) ? "NULL" : "'%" + BillNo.Replace("'", "''") + "%'";
            string billFromDate = !BillSearchFrom.HasValue ? "NULL" : "'" + string.Format("{0:yyyy-MM-dd}", BillSearchFrom) + "'";
            string billToDate = !BillSearchUpto.HasValue ? "NULL" : "'" + string.Format("{0:yyyy-MM-dd}", BillSearchUpto) + "'";
            // Unlike the bill number and customer name, the item code gets no % wildcards, so it
            // must match a barcode or item id exactly.
            string itemNo = string.IsNullOrEmpty(ItemBarcode) ? "NULL" : "'" + ItemBarcode.Replace("'", "''") + "'";
            string custId = string.IsNullOrEmpty(CustomerId) ? "NULL" : "'" + CustomerId.Replace("'", "''") + "'";
            // Used only when no customer id is set; it gets a contains match like the bill number.
            string cusName = string.IsNullOrEmpty(CustomerName) ? "NULL" : "'%" + CustomerName.Replace("'", "''") + "%'";

            // The range is checked only when both bounds are given; From 500 and To 200 shows the
            // error and returns before any query is built, while equal bounds pass.
            if(!string.IsNullOrEmpty(NetamtFrom))
            {
                if(!string.IsNullOrEmpty(NetamtTo))
                {
                    if(Convert.ToDouble(NetamtFrom)> Convert.ToDouble(NetamtTo))
                    {
                        WindowsHelper.ShowMessage("Amount From can not be greater than Amount To", MessageBoxIcon.Error, MessageBoxButtons.OK);                       
                        return;
                    }
                }

            }          
          
            string searchFromDate;
            if (BillSearchFrom.HasValue)
            {
                // Each date fragment begins with " AND" so it can sit directly between the other
                // conditions. It compares convert(date, b2.BillDate), so the time of day is
                // ignored and an Upto date includes that whole day.
                searchFromDate = " AND" + Utilities.CreateSQLDateFilter("convert(date,b2.BillDate)", ">=", BillSearchFrom.Value);
            }
            else
                searchFromDate = "";

            string searchToDate;
            if (BillSearchUpto.HasValue)
            {
                searchToDate = " AND"+Utilities.CreateSQLDateFilter("convert(date,b2.BillDate)","<=",BillSearchUpto.Value);
            }
            else
                searchToDate = "";
            string netamtFrom;
            if (!string.IsNullOrEmpty(NetamtFrom))
                netamtFrom = " AND NetAmt >=" + Convert.ToDouble(NetamtFrom).ToString(CultureInfo.InvariantCulture);
            else
                netamtFrom = "";

            string netAmtTo;
            if (!string.IsNullOrEmpty(NetamtTo))
                netAmtTo = " AND NetAmt <=" + Convert.ToDouble(NetamtTo).ToString(CultureInfo.InvariantCulture);
            else
                netAmtTo = "";

            try
            {
                // A failure is logged and thrown again, so no bill list is shown.
                docNumberingScheme = _IDocNumberingSchemeDataAccess.CheckForWildCardCharacter();
            }
            catch(Exception ex)
            {
                Logger.LogToFile("Problem in fetching Doc Numbering Scheme information. Error message: " + ex.Message);
                throw ex;
            }

            ParameterOverride queryOverride;
            ParameterOverride billOperationParam;
            // Reads the field, not the property. A customer picked through LookUpCustomer sets the
            // id, so the exact CustomerId match below takes over from the name match.
            if (!string.IsNullOrEmpty(_customerId))
            {                

                // RETURN queries add a Selection column of 0, the customer name and loyalty card
                // number, and keep only bills whose items still have PendingQty > 0.
                if (_billOperation.ToUpper() == "RETURN")
                { 
                    // With the flag equal to 1, '[', ']', '_' and '*' are stripped from both the
                    // stored bill number and the pattern before LIKE, so those characters act
                    // neither as pattern syntax nor as mismatches. Pattern '%A_12%' becomes
                    // '%A12%' and matches a stored A_12. The % wildcards stay.
                    if (docNumberingScheme ==1)
                        queryString = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName, b1.CustomerName as Customer, b1.LPCardNo as 'Card No.'" +
                        " FROM v_POSBill b1 WHERE b1.POSBillId in " +
                        "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                              "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + billNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','')" +
                              "AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                              "AND b2.CustomerId = isnull(" + custId + ",b2.CustomerId) AND b2.PendingQty > 0)";
                    else
                        queryString = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName, b1.CustomerName as Customer, b1.LPCardNo as 'Card No.'" +
                        " FROM v_POSBill b1 WHERE b1.POSBillId in " +
                        "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                              "WHERE  b2.BillNo Like isnull(" + billNo + ",BillNo)" +
                              "AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                              "AND b2.CustomerId = isnull(" + custId + ",b2.CustomerId) AND b2.PendingQty > 0)";
                }
                else
                {
                    // VOID queries keep only bills with no POSStlmId, that is, bills not yet tied
                    // to a settlement.
                    if (_billOperation.ToUpper() == "VOID")
                    {
                        // The nested isnull calls return the same value as a single isnull; the
                        // stripping rule is the same as in the RETURN case.
                        if (docNumberingScheme == 1)
                            queryString = "SELECT b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 WHERE b1.POSStlmId is null " +
                        "AND b1.POSBillId in " +
                        "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                              "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(isnull(isnull(" + billNo + ",b2.BillNo),b2.BillNo),b2.BillNo),'[',''),']',''),'_',''),'*','') " +
                              "AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                              "AND b2.CustomerId = isnull(" + custId + ",b2.CustomerId))";
                        else
                            queryString = "SELECT b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 WHERE b1.POSStlmId is null " +
                        "AND b1.POSBillId in " +
                        "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                              "WHERE  b2.BillNo Like isnull(" + billNo + ",BillNo) " +
                              "AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                              "AND b2.CustomerId = isnull(" + custId + ",b2.CustomerId))";
                    }
                    else
                    {
                        // Neither pending quantity nor settlement is filtered here, so any bill
                        // matching the criteria is listed.
                        if (docNumberingScheme == 1)
                            queryString = "SELECT b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 WHERE " +
                        "b1.POSBillId in " +
                        "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                              "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + billNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') " +
                              "AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                              "AND b2.CustomerId = isnull(" + custId + ",b2.CustomerId))";
                        else
                            queryString = "SELECT b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 WHERE " +
                         "b1.POSBillId in " +
                         "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                               "WHERE  b2.BillNo Like isnull(" + billNo + ",BillNo) " +
                               "AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                               "AND b2.CustomerId = isnull(" + custId + ",b2.CustomerId))";
                    }
                }
            }
            else
            {
                // Without a customer id, the customer is matched by name with LIKE, and
                // isnull(NULL, b2.CustomerName) matches every row whose name is not NULL.
                if (_billOperation.ToUpper() == "RETURN")
                { 
                    if(docNumberingScheme == 1)
                        queryString = " SELECT 0 as Selection,b1.POSBillId, b1.BillNo, b1.BillDate BillDate,b1.BillDate BillTime, b1.NetPayable NetAmt,b1.TerminalName,b1.CustomerName as Customer,b1.LPCardNo as 'Card No.' FROM v_POSBill b1 " +
                        " WHERE b1.POSBillId in (" +
                        " select POSBillId from v_POSBillItemSearch b2 where replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + billNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') " +
                        "AND (" + itemNo + " is null or b2.Barcode = " + itemNo + ")" + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                        " AND b2.CustomerName like isnull(" + cusName + ", b2.CustomerName) AND b2.PendingQty > 0 " +
                        " UNION select b2.POSBillId from v_POSBillItemSearch b2 where replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + billNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') " +
                        "AND(" + itemNo + " is null or b2.ItemId = " + itemNo + ") " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                        " AND b2.CustomerName like isnull(" + cusName + ",b2.CustomerName) AND b2.PendingQty > 0" +
                        ")";
                    else
                        queryString = " SELECT 0 as Selection,b1.POSBillId, b1.BillNo, b1.BillDate BillDate,b1.BillDate BillTime, b1.NetPayable NetAmt,b1.TerminalName,b1.CustomerName as Customer,b1.LPCardNo as 'Card No.' FROM v_POSBill b1 " +
                        " WHERE b1.POSBillId in (" +
                        " select POSBillId from v_POSBillItemSearch b2 where b2.BillNo Like isnull(" + billNo + ", b2.BillNo) " +
                        "AND (" + itemNo + " is null or b2.Barcode = " + itemNo + ")" + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                        " AND b2.CustomerName like isnull(" + cusName + ", b2.CustomerName) AND b2.PendingQty > 0 " +
                        " UNION select b2.POSBillId from v_POSBillItemSearch b2 where b2.BillNo Like isnull(" + billNo + ", b2.BillNo) " +
                        "AND(" + itemNo + " is null or b2.ItemId = " + itemNo + ") " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                        " AND b2.CustomerName like isnull(" + cusName + ",b2.CustomerName) AND b2.PendingQty > 0" +
                        ")";
                }
                else
                {
                    // Same settlement filter as the VOID case above, with the customer matched by
                    // name instead of id.
                    if (_billOperation.ToUpper() == "VOID")
                    {
                        if (docNumberingScheme == 1)
                            queryString = "SELECT b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 WHERE b1.POSStlmId is null " +
                        "AND b1.POSBillId in " +
                        "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                              "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + billNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) " +
                              "OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                              "AND b2.CustomerName like isnull(" + cusName + ",b2.CustomerName))";
                        else
                            queryString = "SELECT b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 WHERE b1.POSStlmId is null " +
                        "AND b1.POSBillId in " +
                        "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                              "WHERE  b2.BillNo Like isnull(" + billNo + ",BillNo) AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) " +
                              "OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                              "AND b2.CustomerName like isnull(" + cusName + ",b2.CustomerName))";
                    }
                    else
                    {
                        // Plain search by name, without pending-quantity or settlement conditions.
                        if (docNumberingScheme == 1)
                            queryString = "SELECT b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 WHERE " +
                         "b1.POSBillId in " +
                         "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                               "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + billNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) " +
                               "OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                               "AND b2.CustomerName like isnull(" + cusName + ",b2.CustomerName))";
                        else
                            queryString = "SELECT b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 WHERE " +
                         "b1.POSBillId in " +
                         "(SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                               "WHERE  b2.BillNo Like isnull(" + billNo + ",BillNo) AND (b2.Barcode = isnull(" + itemNo + ",b2.Barcode) " +
                               "OR b2.ItemId = isnull(" + itemNo + ",b2.ItemId)) " + searchFromDate + searchToDate + netamtFrom + netAmtTo +
                               "AND b2.CustomerName like isnull(" + cusName + ",b2.CustomerName))";
                    }
                }
            }            

            #region order by added on refrence of POSBillId
            // Added once after the shape is chosen, so every shape lists the highest POSBillId
            // first.
            queryString = queryString + " order by b1.POSBillId desc"; 
            #endregion

            // The parameter names must match the BillList constructor parameters that Unity fills
            // with these overrides.
            queryOverride = new ParameterOverride("queryString", queryString);
            billOperationParam = new ParameterOverride("billOperation", this._billOperation);
            
            ViewPart part = VeldeBex.Unity.Instance.Resolve<BillList>(queryOverride, billOperationParam);
            // Any earlier result list is removed first so that only one view named BillList stays
            // in the TaskPad; each search replaces the previous results.
            if (RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("BillList"))
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).RemoveView("BillList");
            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(part, "BillList");
            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("BillList");                    
        }

        public void LookUpCustomer()
        {
          LookupManager lookupManager = new LookupManager();           
            // Single selection mode means at most the first selected row is used below.
            lookupManager.Show(ApplicationLookups.CustomerLookup,LookupSelectionModes.Single);  // show lookup window in single selection mode          
            // Closing the lookup without a choice leaves the current customer id and name as they
            // were.
            if (lookupManager.GetSelection().Length == 0)
                return;
            DataRow selectedRow = lookupManager.GetSelection()[0]; // take selected row from lookup
            // Writes the fields directly, so the bound controls see the new values only through
            // the OnDataBindingChanged call at the end.
            _customerId = DBValueToCLRConverter.ToString(selectedRow["CustomerID"]);  // get value from selected row and set to Customer Property

            _customerName = DBValueToCLRConverter.ToString(selectedRow["CustomerName"]);
            OnDataBindingChanged();
        }       

        public void ShowBillDetail()
        {
            FilterCriteria criteria = new FilterCriteria("POSBillId = " + 10);
            UserAction action = new UserAction(UserActions.Open, criteria);

            ViewPart part = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POSBillModification.UI.Views.UnsettledPOSBillUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(part, "POSBillView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("POSBillView");
        }

        public void RestoreView()
        {
            // A fixed 325 by 275 size is sent to whichever container handles the size-change
            // event.
            Size size = new Size(325, 275);

            OnViewContainerSizeChangeRequested(this, new GlobalEventArgs(size));
        }

        #endregion

        #region Data Binding

        protected override void BindToDomainModels()
        {            
            // No domain model events are subscribed; this only refreshes the bound controls, and
            // UnbindFromDomainModels has nothing to undo.
            this.OnDataBindingChanged();
        }

        protected override void UnbindFromDomainModels()
        {           
        }

        #endregion
    }
}
