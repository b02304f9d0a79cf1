/*
 * Implements the parts of the invoice model that bring items back from earlier bills as returns,
 * manage payment-mode (MOP) rows, and clear or re-apply promotions, alongside lookups of past
 * bills, delivery slips, credit notes, debit notes and customer sales history. A return starts in
 * ReturnSingleItemFromBill, which loads one source line, then runs the checks in
 * ReturnSingleItemFromBillGlobal before AddReturnItem adds the line. ClearPromotions and
 * ResolvePromo share PromotionClearMode: clearing records which scope was cleared, and resolving
 * uses it to restore each item's promo code and name before resolving again. MOP copy and removal
 * both end with GeneratePseudoPOSBillMOPIds so row ids stay consistent.
 */
using NPOS.Types.Discount;
using NPOS.Types.Customer;
using SortOrder = VeldeBex.Core.SortOrder;
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using IXLEDEX.Common;
using IXLEDEX.Globalization;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.Business.Promotion;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Invoice.Properties;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.SharedBusiness;
using NPOS.Types;
using NPOS.Types.GST;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using IXLEDEX.Wallet;
using System.Linq;
using IXLEDEX.POS.Terminal.DataAccess;

namespace IXLEDEX.POS.Invoice.Business
{
    public partial class InvoiceModel : VeldeBex.Core.RootBusinessObjectBase, IInvoice
    {
        /// <summary>
        /// This method is used to addd the items for return from previous bill.
        /// </summary>
        /// <param name="billId">The POS bill id.</param>
        /// <param name="posBillItemId">The POS bill item id.</param>
        /// <param name="purchasedQty">The purchased qty.</param>
        public int ReturnSingleItemFromBill( int billId, int posBillItemId, out decimal purchasedQty )
        {
            // The search query is a template with placeholders; putting in both the bill id and
            // the bill item id narrows the search to the single source line being returned.
            string POSBillSearchQuery = global::IXLEDEX.POS.Invoice.Properties.Resources.POSBillSearchQueryForOldUI;

            // Setting the Original POSBillId and POSBillItemId to new string - as there cannot be any other filter...
            string selectSingleBillQuery = POSBillSearchQuery.Replace( "<posbillid>", billId.ToString() );
            selectSingleBillQuery = selectSingleBillQuery.Replace( "<posbillitemid>", posBillItemId.ToString() );

            // The first detail row is taken as the source line, so the search is expected to
            // return at least one row.
            POSBillSearch billSearch = _DAL.GetPOSBillSearchBills( selectSingleBillQuery );

            // Items are always returned only at per unit of measure level.

            POSBillSearch.BillDetailRow poSBillItemSearchRow = ( POSBillSearch.BillDetailRow ) billSearch.BillDetail.Rows[0];

            // ImportRow copies the search row's values by column name into a POSBillItem typed
            // table, so the validation and add steps can read it as a bill item row.
            POSBillItemCollection.POSBillItemDataTable poSBillItemData = new POSBillItemCollection.POSBillItemDataTable();
            poSBillItemData.ImportRow( poSBillItemSearchRow );

            POSBillItemCollection.POSBillItem sourceBillItemRow = ( POSBillItemCollection.POSBillItem ) poSBillItemData.Rows[0];

            // Remaining quantity is the sold quantity minus what was already returned; a null in
            // either column counts as 0. For example, QTY 5 and RTQTY 2 leave 3.
            decimal originalUnSoldQty = DBValueToCLRConverter.ToDecimal( poSBillItemSearchRow.QTY, 0.00M ) - DBValueToCLRConverter.ToDecimal( poSBillItemSearchRow.RTQTY, 0.00M );

            // The qty with which the original bill can now be returned...
            decimal returnableQtyForSourceBill = originalUnSoldQty;
            // When IsDecimal accepts the sale factor, the whole remaining quantity is returned at
            // once; otherwise the sale factor itself is passed on as the quantity to return.
            if( IsDecimal( poSBillItemSearchRow.SALEFACTOR ) )
            {
                ReturnSingleItemFromBillGlobal( poSBillItemSearchRow, sourceBillItemRow, returnableQtyForSourceBill, out purchasedQty );
            }
            else
            {
                ReturnSingleItemFromBillGlobal( poSBillItemSearchRow, sourceBillItemRow, poSBillItemSearchRow.SALEFACTOR, out purchasedQty );
            }
            // Finds the line just added to the current bill by its reference to the source bill
            // item and the source store's CUID, so the caller can be given that line's serial
            // number.
            DataRow[] rows = _posBillItems.Select("RefPOSBillItemId = " + posBillItemId + " AND RefStoreCUID = '" + poSBillItemSearchRow.CUID + "'");

            return int.Parse(rows[0]["SerialNo"].ToString());
        }

        /// <summary>
        /// This method adds the items selected for return from bill to the returns collection.
        /// </summary>
        /// <param name="sourceBill">The source bill.</param>
        /// <param name="sourceBillItemRow">The source bill item row.</param>
        /// <param name="qty">The qty.</param>
        /// <param name="purchasedQty">The purchased qty.</param>
        /// <exception cref="BLLException">
        /// Return is not allowed for the item '{0}'.
        /// </exception>
        /// <exception cref="BLLException">
        /// Invalid quantity supplied for return. Please specify a quantity greater than zero.
        /// </exception>
        public void ReturnSingleItemFromBillGlobal( POSBillSearch.BillDetailRow sourceBill, POSBillItemCollection.POSBillItem sourceBillItemRow, decimal qty, out decimal purchasedQty )
        {
            // closedStockReturnedQty holds what the current bill already returns of this source
            // line, and closedStockRemainingQty holds what would still be left after that.
            decimal returnableQty = 0.00M;
            decimal closedStockReturnedQty = 0.00M;            
            decimal closedStockRemainingQty = 0.00M;
            decimal originalRtQty;
            decimal originalQty;            
            string customerCUID = string.Empty;

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin ReturnSingleItemsFromBillGlobal() billid {0} " ), sourceBill.BILLID );

            #region Validation

            // Bill expiry applies only when the policy is defined. The value is a number of days
            // counted against the application's current date, not the system clock. With an expiry
            // of 30, a bill that is 30 days old passes and one that is 31 days old fails.
            if (VeldeBex.Security.Business.PolicySettingReader.IsSettingValueDefined("BillExpiry"))
            {
                int noOfDays = Convert.ToInt32(VeldeBex.Security.Business.PolicySettingReader.Read("BillExpiry"));
                if ((VeldeBex.AppContext.CurrentDate.Date - sourceBill.BILLDATE.Date).Days > noOfDays)
                {
                    throw new Exception(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ExpiredBill")));
                }
            }

            // A source bill that has a customer can only be returned into a bill for that same
            // customer. If no customer is tagged yet, the user may tag the source bill's customer,
            // provided the terminal's policy allows it.
            if (!_customer.HasValue)
            {
                if (!sourceBill.IsCUSTOMERIDNull())
                {
                    string policyName = string.Empty;
                    // The policy that grants customer tagging depends on the terminal mode: client
                    // terminals check POSAssignCustomer and hybrid terminals check AssignCustomer.
                    if (_currentTerminal.POSMode == POSMode.Client) policyName = "POSAssignCustomer";
                    else if (_currentTerminal.POSMode == POSMode.Hybrid) policyName = "AssignCustomer";

                    if (IsExecuteAllowed(policyName))
                    {
                        if (WindowsHelper.ShowMessage("The bill being returned belongs to a customer.\nIn order to proceed with this selection, you need to tag that customer first.\nDo you want to tag that customer automatically to this bill ? ", MessageBoxIcon.Question,
                               MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {                            
                                // Assigning Customer here tags the source bill's customer to the
                                // current bill before any line is added, so the trade group check
                                // below sees that customer.
                                Customer = CustomerInfo.Get(sourceBill.CUSTOMERID);                            
                        }
                        else
                        {
                            throw new Exception(string.Format("Item Cannot be added."));
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("The bill being returned belongs to a customer. \n\nYou don't have the privilege to tag a customer to the bill. So, selecting items from this bill is not allowed."));
                    }
                }
            }
            else
            {
                if (!sourceBill.IsCUSTOMERIDNull())
                {
                    // Once a customer is tagged, the source bill's customer id must match it
                    // exactly. Source bills without a customer are accepted for any customer.
                    if (sourceBill.CUSTOMERID != _customer.CustomerId)
                    {
                        throw new Exception(string.Format("The bill being returned belongs to a customer. \n\n So, selecting items from this bill is not allowed."));
                    }
                }
            }

            // Trade group 1 is the default. It switches to 2 only when both the store and the
            // customer have GST state codes and those codes differ; if either code is missing,
            // group 1 stays.
            TradeGroup = TradeGroupInfo.Get("1");
            if (!string.IsNullOrEmpty(_storeInfo.GSTStateCode) && 
                !string.IsNullOrEmpty(Customer.GSTStateCode))
            {
                if (_storeInfo.GSTStateCode != Customer.GSTStateCode)
                    TradeGroup = TradeGroupInfo.Get("2");
            }

            int sourceBillItemId = DBValueToCLRConverter.ToInt( sourceBillItemRow["POSBillItemId"], 0 );

            // A null return behavior is read as "P"; only "N" stops the return.
            string returnBehavior = DBValueToCLRConverter.ToString( sourceBillItemRow["POSReturnBehavior"], "P" );
            string itemBarcode = DBValueToCLRConverter.ToString( sourceBillItemRow["Barcode"], "" );

            if( returnBehavior =="N" )
                throw new BLLException( string.Format( "Return is not allowed for the item '{0}'.", itemBarcode ) );

            // A negative quantity means the source line is itself a return, and such lines can't
            // be returned again.
            if( DBValueToCLRConverter.ToDecimal( sourceBillItemRow["Qty"], decimal.Zero ) < decimal.Zero)
                throw new BLLException( string.Format( VeldeBex.AppContext.ResourceManager.GetString( "Invoice_ReturnItem_Check" ) ) );

            originalQty = DBValueToCLRConverter.ToDecimal( sourceBillItemRow["Qty"], 0.00M );
            originalRtQty = DBValueToCLRConverter.ToDecimal( sourceBillItemRow["RTQty"], 0.00M );

            // Returnable quantity is the line's quantity minus what has already been returned
            // against it. For example, Qty 4 with RTQty 4 gives 0, which is rejected next.
            returnableQty = originalQty - originalRtQty;

            if( returnableQty <= decimal.Zero )
                throw new BLLException( string.Format( VeldeBex.AppContext.ResourceManager.GetString( "Invoice_ReturnItemQty_Check" ) ) );

            // A source line that appears in a held bill can't be returned, so the same quantity
            // can't be claimed by two open bills.
            if( _DAL.IsItemExistsInHeldBills( sourceBillItemId ) )
                throw new BLLException( string.Format( VeldeBex.AppContext.ResourceManager.GetString( "Invoice_ReturnItemExistsInHeldBills" ) ) );

            // Lines already added to this bill for the same source item count against the limit.
            // With 3 returnable and 3 already in this bill, the check throws; with 2 already in
            // it, 1 remains.
            closedStockReturnedQty = GetReturnedQtyInCurrentBill( sourceBillItemId, sourceBill.CUID );

            if( closedStockReturnedQty >= returnableQty )
                throw new BLLException( string.Format( VeldeBex.AppContext.ResourceManager.GetString( "Invoice_ReturnItemQty_Check" ) ) );


            closedStockRemainingQty = returnableQty - closedStockReturnedQty;

            #endregion

            #region Determine actual qty and cost being returned for each line...

            // The out value is the source line's full original quantity, not the quantity still
            // returnable.
            purchasedQty = originalQty;


            #endregion

            #region Invoice Add Return Item You Can Bill

            int lastadded = 0;
            try
            {
                // AddReturnItem receives the requested qty together with the original quantity.
                // Any exception it raises reaches the caller unchanged.
                lastadded = AddReturnItem(sourceBill, sourceBillItemRow, qty, originalQty);
            }
            catch (Exception)
            { 
                throw;
            }
            #endregion
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
           TraceFormatter.Format( this, "End ReturnSingleItemFromBill" ) );

        }

        /// <summary>
        /// Gives the gross amount that a bill-level discount can act on. It is 0 when no invoice
        /// discount is set.
        /// </summary>
        public decimal GetDiscountableAmtForBillDiscount()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "Begin GetDiscountableAmtForBillDiscount"));

            if (!InvoiceDiscount.HasValue) return 0;

            // Adds IGrossAmt over the lines flagged IsBillDiscountApplicable = 1. With flagged
            // lines of 100 and 50 and an unflagged line of 30, the result is 150. When no line is
            // flagged, the sum is null and becomes 0.
            decimal discountableAmt = DBValueToCLRConverter.ToDecimal(POSBillItems.Compute("Sum(IGrossAmt)", "IsBillDiscountApplicable = 1"), 0);

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "End GetDiscountableAmtForBillDiscount"));

            return discountableAmt;
        }

        /// <summary>
        /// Returns a typed data table containing the current bill's items.
        /// </summary>
        /// <param name="billId">
        /// The bill id of the bill to which the items belong.
        /// </param>
        /// <returns>
        /// A typed data table whose rows have:
        /// ItemId
        /// Barcode
        /// Itemname
        /// Qty
        /// POSBillItemId
        /// Remarks
        /// POSReturnBehaviour
        /// </returns>
        public POSBillItemCollection.ReturnItemsDataTable GetBillItemsForReturn( int billId )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin GetBillItemsForReturn() billId {0}" ), billId );
            
            POSBillItemCollection.ReturnItemsDataTable returnItems = new POSBillItemCollection.ReturnItemsDataTable();

            // Qty is read as Qty - RtQty, so each returned row shows only what can still be
            // returned, not what was sold.
            DataSet data = _DAL.GetPOSBillItems(
                new ColumnList( "ItemId", "Barcode", "Itemname", "(Qty - RtQty) as Qty", "ESP", "POSBillItemId", "Remarks", "POSReturnBehavior" ),
                new FilterCriteria( "POSBillId = " + billId ),
                null );

            using( BusinessCodeContext )
            {
                VeldeBex.Utilities.BuildTypedDataTable( returnItems, data.Tables[0], true );
            }

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End GetBillItemsForReturn" ) );

            return returnItems;
        }

        /// <summary>
        /// Reads the tagged customer's past bills, newest first. Customer must be set before this
        /// is called.
        /// </summary>
        public POSBillItemCollection.SalesHistoryDataTable GetSalesHistoryForCustomer()
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin GetSalesHistoryForCustomer" ) );

            POSBillItemCollection.SalesHistoryDataTable salesHistory = new POSBillItemCollection.SalesHistoryDataTable();

            DataSet data = _DAL.GetSalesHistoryForCustomer(
                new ColumnList( "BillDate", "POSBillId", "BillNo", "NetPayable", "CustomerId" ),
                new FilterCriteria( "CustomerId='" + Convert.ToString( Customer.CustomerId ).Replace( "'", "''" ) + "'" ),
                new SortOrder( "BillDate desc" ) );

            VeldeBex.Utilities.BuildTypedDataTable( salesHistory, data.Tables[0] );

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End GetSalesHistoryForCustomer" ) );

            return salesHistory;
        }

        /// <summary>
        /// This method is to set the printer state
        /// </summary>
        public void SetPrinterState()
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin SetPrinterState" ) );

            // Each call flips online printing between on and off; nothing else is changed.
            if( OnlinePrintingState ) OnlinePrintingState = false;
            else OnlinePrintingState = true;

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End SetPrinterState" ) );
        }

        /// <summary>
        /// Finds the bill id of the last bill generated on a specific terminal.
        /// </summary>
        /// <param name="terminalId">The terminal id.</param>
        /// <param name="billDate">The bill date to be found from the last bill.</param>
        /// <param name="billNo">The bill no to be found from the last bill.</param>
        /// <returns>The bill id</returns>
        public int GetLastBillId( int terminalId, out DateTime billDate, out string billNo )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin GetLastBillId() terminalId {0}" ), terminalId );

            // If the terminal has no bills, the method returns 0 as the bill id, the current time
            // as the date and an empty bill number.
            int billId = 0;
            billDate = DateTime.Now;
            billNo = string.Empty;

            // "Last" means the highest POSBillId on the terminal, found with top 1 and a
            // descending id sort, not the latest bill date.
            DataSet data = _DAL.GetInvoice(
                new ColumnList( "top 1*" ),
                new FilterCriteria( "TerminalId = " + terminalId ),
                new SortOrder( "POSBillId desc" ) );

            if( data.Tables[0].Rows.Count > 0 )
            {
                billId = DBValueToCLRConverter.ToInt( data.Tables[0].Rows[0]["POSBillId"], 0 );
                billDate = DBValueToCLRConverter.ToDateTime( data.Tables[0].Rows[0]["BillDate"], DateTime.Now );
                billNo = DBValueToCLRConverter.ToString( data.Tables[0].Rows[0]["BillNo"], "" );
            }

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End GetLastBillId" ) );

            return billId;
        }

        public int GetLastDeliverySlipId( int terminalId )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin GetLastDeliverySlipId() terminalId {0}" ), terminalId );

            DataSet data = _DAL.GetDeliverySlips(
                new ColumnList( "MAX(DeliverySlipId) AS DeliverySlipId" ),
                new FilterCriteria( "TerminalId = " + terminalId ),
                null );

            // MAX always returns exactly one row. When the terminal has no slips its value is
            // null, which becomes 0.
            int deliverySlipId = DBValueToCLRConverter.ToInt( data.Tables[0].Rows[0]["DeliverySlipId"], 0 );

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End GetLastDeliverySlipId" ) );

            return deliverySlipId;
        }

        /// <summary>
        /// Adds another line of the same payment mode directly below the source line, carrying its
        /// settings but none of its amounts, card data or links. Only modes that allow multiple
        /// lines can be copied.
        /// </summary>
        public POSBillItemCollection.POSBillMOP CopyMOP( int sourcePOSBillMOPId )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin CopyMOP() sourcePOSBillMOPId {0}" ), sourcePOSBillMOPId );

            DataRow[] rows = _posBillMOPs.Select( "POSBillMOPId = " + sourcePOSBillMOPId );
            if( rows.Length == 0 )
                throw new BLLException( string.Format( "Invalid POSBillMopId ({0}) specified. No such rows exist.", sourcePOSBillMOPId ) );

            POSBillItemCollection.POSBillMOP sourceRow = ( POSBillItemCollection.POSBillMOP ) rows[0];

            if( sourceRow.AllowMultiLine == 0 )
                throw new BLLException( string.Format( "This MOP does not support adding additional rows." ) );

            POSBillItemCollection.POSBillMOP copyRow = _posBillMOPs.NewPOSBillMOP();
            // ItemArray copies every column, including POSBillMOPId, so the copy shares the source
            // id until the ids are generated again below.
            copyRow.ItemArray = sourceRow.ItemArray;

            // The suffix is added once. "Card" becomes "Card (Copy)", and copying "Card (Copy)"
            // keeps that name.
            if( !copyRow.MOPName.EndsWith( "(Copy)" ) ) copyRow.MOPName = copyRow.MOPName + " (Copy)";
            // Tender, balance and forex amounts, card details, credit note, order and terminal EDC
            // fields are all reset so the new line starts empty and is not tied to the source
            // line's documents or settlement.
            copyRow.AdjBaseAmt = 0.00M;
            copyRow.BaseAmt = 0.00M;
            copyRow.BaseBalance = 0.00M;
            copyRow.BaseTender = 0.00M;
            copyRow.CCCommAmt = 0.00M;
            copyRow.CCHolderName = string.Empty;
            copyRow.CCNo = string.Empty;
            copyRow.CCType = string.Empty;
            copyRow.CCValidUpto = string.Empty;
            copyRow.ForexAmt = 0.00M;
            copyRow.ForexBalance = 0.00M;
            copyRow.ForexTender = 0.00M;
            copyRow.SetRefPOSBillIdNull();
            copyRow.SetRefPOSBillMOPIdNull();
            copyRow.SetPOSStlmIdNull();
            copyRow.Tender = 0.00M;
            copyRow.SetPOSBillCNIdNull();
            copyRow.SetPOSBillCNDataVersionNull();
            copyRow.SetCreditNoteCustomerIdNull();
            copyRow.SetCreditNoteNumberNull();
            copyRow.SetDetailNull();
            copyRow.SetPOSOrderIdNull();
            copyRow.SetOrderNoNull();
            copyRow.TPEDC = 0;
            copyRow.SetTpEDCResponseNull();
            copyRow.SetTpEDCCardTypeNull();
            copyRow.SetTpEDCBankNameNull();
            copyRow.SetTpBillRefNumberNull();
            copyRow.SetGlobalPOSBillCNIdNull();
            copyRow.SetPendingCNAmountNull();

            // RecordType "C" marks the line as added at the terminal, which RemoveMOP relies on:
            // it refuses "O" lines but allows these.
            copyRow.RecordType = "C";

            int index = _posBillMOPs.Rows.IndexOf( sourceRow );

            using( BusinessCodeContext )
            {
                // Inserting at index + 1 keeps the copy next to its source in display order.
                _posBillMOPs.Rows.InsertAt( copyRow, index + 1 );
            }

            // Ids are generated again so the copy no longer carries the source's POSBillMOPId.
            GeneratePseudoPOSBillMOPIds( false );

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End CopyMOP" ) );
            return copyRow;
        }

        /// <summary>
        /// Removes an extra payment line. Lines of single-line modes and lines of record type "O"
        /// are refused, as are credit-note-redemption lines that were adjusted against a POS order.
        /// </summary>
        public void RemoveMOP( int POSBillMOPId )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
               TraceFormatter.Format( this, "Begin RemoveMOP() POSBillMOPId {0}" ), POSBillMOPId );

            DataRow[] rows = _posBillMOPs.Select( "POSBillMOPId = " + POSBillMOPId );
            if( rows.Length == 0 )
                throw new BLLException( string.Format( "Invalid POSBillMopId ({0}) specified. No such rows exist.", POSBillMOPId ) );

            POSBillItemCollection.POSBillMOP row = ( POSBillItemCollection.POSBillMOP ) rows[0];

            if( row.AllowMultiLine == 0 )
                throw new BLLException( string.Format( "This Payment Mode does not support multiple lines. Cannot remove." ) );

            if( row.RecordType == "O" )
                throw new BLLException( string.Format( "This Payment Mode is supplied by HO. You can only remove a Payment Mode that you have added here." ) );

            // The type check ignores case, so "cnr" and "CNR" are treated alike.
            if( row.MOPType.ToUpper() == "CNR" )
            {
                if( !row.IsPOSOrderIdNull() )
                    throw new BLLException( string.Format( "This Credit Note was automatically adjusted against POS Order No. {0}. Cannot clear.", row.OrderNo ) );
            }

            // The credit note number is saved before the row is removed, because it is needed
            // afterwards to find the matching global credit note row.
            string oldCreditNoteNumber = string.Empty;
            if (!row.IsGlobalPOSBillCNIdNull() && !row.IsCreditNoteNumberNull())
                oldCreditNoteNumber = row.CreditNoteNumber;


            string lockTarget = string.Empty;

            using( BusinessCodeContext )
            {
                // Releases the document locks held for the line's credit note and loyalty
                // redemption token, so other bills can use those documents once the line is gone.
                if( !row.IsPOSBillCNIdNull() )
                {
                    lockTarget = LockedDocumentTypes.AmazingBillCN + "_" + row.POSBillCNId;
                    UnlockOperation( lockTarget );
                }

                if( !row.IsLPRedemptionTokenIdNull() )
                {
                    lockTarget = LockedDocumentTypes.RedemptionToken + "_" + row.LPRedemptionTokenId;
                    UnlockOperation( lockTarget );
                }

                _posBillMOPs.RemovePOSBillMOP( row );
            }

            // Ids are generated again after removal so the remaining lines stay numbered
            // consistently.
            this.GeneratePseudoPOSBillMOPIds( false );

            using( BusinessCodeContext )
            {
                // Removes the global credit note row whose number matches the removed line's
                // credit note, so it is no longer attached to this bill.
                POSBillItemCollection.GlobalPOSBillCNRow[] foundRow = ( POSBillItemCollection.GlobalPOSBillCNRow[] ) _globalCreditNotesTable.Select( "GlobalPOSBillCNNo ='" + oldCreditNoteNumber + "'" );

                if( foundRow.Length != 0 )
                {
                    string documentId = DBValueToCLRConverter.ToString( foundRow[0]["GlobalPOSBillCNId"], "" );

                    _globalCreditNotesTable.RemoveGlobalPOSBillCNRow( foundRow[0] );
                }
            }

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
               TraceFormatter.Format( this, "End RemoveMOP" ) );
        }

        /// <summary>
        /// Clears item-level promotions, the bill-level promotion, or both, then recomputes totals,
        /// coupon and loyalty benefits. It records the cleared scope in PromotionClearMode for
        /// ResolvePromo to act on later.
        /// </summary>
        public void ClearPromotions( PromotionScopes options )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin ClearPromotions()" ), options.ToString() );


            bool promosClearedAtItemLevel = false;
            bool promosClearedAtBillLevel = false;

            // When a bill discount is present and comes from a bill promotion other than a
            // memo-level discount, nothing may be cleared. The message names the get-pool
            // promotion type if one was applied.
            if( MDiscountAmt > 0 )
            {
                if( _billPromotion.Promotion != null && _billPromotion.ApplicableBenefitType != Promotion.BenefitTypes.MemoLevelDiscount )
                {
                    string message = "A certain type of Bill level promotion was applied in this bill which will not allow any promotions to be cleared." +
                        "\n\nIf you at all need to clear the promotion you would have to clear the Bill itself.\n\n";

                    if( _billPromotion.ApplicableBenefitType == Promotion.BenefitTypes.GetXFromGetPool )
                        message = message + "(Bill level GET X items from GET pool promotion was applied)";

                    if( _billPromotion.ApplicableBenefitType == Promotion.BenefitTypes.GetXRewardsFromGetPool )
                        message = message + "(Bill level GET X value promotion was applied)";

                    throw new Exception( message );
                }
            }

            if( options == PromotionScopes.ItemLevel || options == PromotionScopes.Both )
            {
                foreach( POSBillItemCollection.POSBillItem itemRow in POSBillItems.Rows )
                {
                    // Return lines that refer to an earlier bill's item keep their promotion
                    // values. Every other line has its promo information reset and is recomputed.
                    if( itemRow.Qty < 0.00M && !itemRow.IsRefPOSBillItemIdNull() )
                    {
                    }

                    else
                    {
                        using( this.BypassAuthorizationChecks )
                        {
                            ResetPromoInfo( itemRow );
                            ComputeItemRow( itemRow.SerialNo );
                        }
                    }
                }

                // Bill discount and total are recomputed after all lines so they reflect the lines
                // without promotions.
                ComputeBillLevelDiscount();
                ComputeBillLevelTotal();

                // If only item-level promotions were cleared, bill-level promotions are resolved
                // again, because the bill total they depend on has changed.
                if( options == PromotionScopes.ItemLevel )
                    ResolvePromo( IXLEDEX.POS.Invoice.Business.Promotion.PromotionScopes.BillLevel );

                promosClearedAtItemLevel = true;
            }

            if( options == PromotionScopes.BillLevel || options == PromotionScopes.Both )
            {
                // Bill-level clearing happens only when a bill promotion is applied. Otherwise
                // promosClearedAtBillLevel stays false and no clear mode is recorded for that
                // scope.
                if( this._billPromotion.Promotion != null )
                {
                    foreach( POSBillItemCollection.POSBillItem itemRow in POSBillItems.Rows )
                    {
                        using( this.BypassAuthorizationChecks )
                        {
                            // Each line loses its share of the bill-level discount and its
                            // satisfied flag before being recomputed, and then the header promo
                            // fields are emptied.
                            itemRow.MDiscountAmt = 0.00M;
                            itemRow.BillPromoSatisfied = 0;

                            ComputeItemRow( itemRow.SerialNo );
                        }
                    }

                    ComputeBillLevelDiscount();
                    ComputeBillLevelTotal();

                    _billPromotion.Reset();

                    PromoCode = string.Empty;
                    PromoNo = string.Empty;
                    PromoName = string.Empty;
                    PromoStartDate = null;
                    PromoEndDate = null;
                    PromoStartTime = null;
                    PromoEndTime = null;
                    PromoAdvtMedia = string.Empty;
                    SlabRangeFrom = null;
                    SlabRangeTo = null;
                    PromoBenefit = string.Empty;

                    promosClearedAtBillLevel = true;
                }
            }

            string errorMessage = string.Empty;
            // Coupon and loyalty benefits are resolved again whatever was cleared, since both
            // depend on the changed totals.
            ResolveERCouponBenefit( out errorMessage );
            ResolveLoyaltyBenefit();

            // Clear mode "I" records an item-level clear, "M" a bill-level clear and "B" a clear
            // of both. For example, calling with BillLevel on a bill with no bill promotion leaves
            // the mode unchanged.
            if( options == PromotionScopes.ItemLevel && promosClearedAtItemLevel )
                PromotionClearMode = "I";

            if( options == PromotionScopes.BillLevel && promosClearedAtBillLevel )
                PromotionClearMode = "M";

            if( options == PromotionScopes.Both && ( promosClearedAtItemLevel || promosClearedAtBillLevel ) )
                PromotionClearMode = "B";

            OnPromoClearedInCurrentBill( this );

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
               TraceFormatter.Format( this, "End ClearPromotions" ) );
        }

        /// <summary>
        /// Applies the same bill-promotion check as ClearPromotions, then resolves promotions
        /// again. ResolvePromo uses PromotionClearMode to restore the cleared item promo codes.
        /// </summary>
        public void ResumePromotions()
        {
            //****************************************
            //    This method will restore the Promotions which were cleared earlier ie
            //      -   All the item level promotions if they were cleared
            //      -   The bill level promotion if it was cleared
            //
            //**************************************
            if( MDiscountAmt > 0 )
            {
                if( _billPromotion.Promotion != null && _billPromotion.ApplicableBenefitType != Promotion.BenefitTypes.MemoLevelDiscount )
                {
                    string message = "A certain type of Bill level promotion was applied in this bill which will not allow any promotions to be cleared." +
                        "\n\nIf you at all need to clear the promotion you would have to clear the Bill itself.\n\n";

                    if( _billPromotion.ApplicableBenefitType == Promotion.BenefitTypes.GetXFromGetPool )
                        message = message + "(Bill level GET X items from GET pool promotion was applied)";

                    if( _billPromotion.ApplicableBenefitType == Promotion.BenefitTypes.GetXRewardsFromGetPool )
                        message = message + "(Bill level GET X value promotion was applied)";

                    throw new Exception( message );
                }
            }

            this.ResolvePromo();
        }

        /// <summary>
        /// Resolves promotions. Is insideResolvePromo to avoid mutual recursion.
        /// This is the method which actually denotes the decision making process.
        /// Of all the promotions selling have been satisfied, which Promotion to be 
        /// applied and where to apply is decided in this method.
        /// </summary>
        public void ResolvePromo()
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin ResolvePromo" ) );

            try
            {
                // The flag stays set for the whole resolution and is cleared in finally, even when
                // resolution throws.
                _insideResolvePromo = true;

                #region Reapply if existing promo... (resolution happened after cash coupon becomes invalid on total bill change)
                // CASH COUPONS can occur both at item level and bill level...

                using( BypassAuthorizationChecks )
                {
                    // After a clear, each line that still holds its PromotionInfo has its promo
                    // code and name restored from it. The mode is then emptied so the restore runs
                    // only once per clear.
                    if( this.PromotionClearMode != string.Empty )
                    {
                        foreach( POSBillItemCollection.POSBillItem itemRow in POSBillItems )
                        {
                            if( itemRow.PromotionInfo != null && itemRow.PromotionInfo.HasValue )
                            {
                                itemRow.PromoCode = itemRow.PromotionInfo.PromoMasterId;
                                itemRow.PromoName = itemRow.PromotionInfo.PromoName;
                            }
                        }
                        this.PromotionClearMode = string.Empty;
                    }
                }

                // V1.7 - cash coupons are independent of any promotions that have been already applied.
                ResolvePromo( PromotionScopes.Both );

                #endregion

                string errorMessage = string.Empty;
                ResolveERCouponBenefit( out errorMessage );
                ResolveLoyaltyBenefit();
            }
            finally
            {
                _insideResolvePromo = false;
            }

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End ResolvePromo" ) );
        }

        /// <summary>
        /// Looks up the payment line by id and passes it to the row-based overload. An unknown id
        /// throws before any lock check.
        /// </summary>
        public MOPEntryLockedReasons IsMOPLocked( int posBillMOPId )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin IsMOPLocked() posBillMOPId {0}" ), posBillMOPId );

            POSBillItemCollection.POSBillMOP[] rows = (POSBillItemCollection.POSBillMOP[]) POSBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (rows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End IsMOPLocked" ) );

            return IsMOPLocked(rows[0]);
        }

        public void ClearMOPDenomination( int posBillMOPId, int serialNo )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin ClearMOPDenomination() posBillMOPId {0}, serialNo {1}" ), posBillMOPId, serialNo );

            POSBillItemCollection.POSBillMOPDenoRow[] rows =
                ( POSBillItemCollection.POSBillMOPDenoRow[] ) this._posBillMOPDenos.Select( "POSBillMOPId = " + posBillMOPId + " and SerialNo = " + serialNo );

            // Only the first denomination row matching the mode and serial number is cleared; when
            // none match, nothing happens.
            if( rows.Length != 0 ) ClearMOPDenomination( rows[0] );

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End ClearMOPDenomination" ) );
        }

        public void ClearMOPDenomination( int posBillMOPId )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin ClearMOPDenomination() posBillMOPId {0}" ), posBillMOPId );

            POSBillItemCollection.POSBillMOPDenoRow[] rows =
                ( POSBillItemCollection.POSBillMOPDenoRow[] ) this._posBillMOPDenos.Select( "POSBillMOPId = " + posBillMOPId );

            // Clears every denomination row of the given payment line through the row-based
            // overload.
            foreach( POSBillItemCollection.POSBillMOPDenoRow delRow in rows )
            {
                ClearMOPDenomination( delRow );
            }

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End ClearMOPDenomination" ) );
        }

        /// <summary>
        /// Returns all credit note columns that match the caller's criteria, sorted by credit note
        /// number.
        /// </summary>
        public POSBillItemCollection.CreditNotesDataTable GetCreditNotes( FilterCriteria criteria )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin GetCreditNotes() criteria {0}" ), criteria.ToString() );

            POSBillItemCollection.CreditNotesDataTable table = new POSBillItemCollection.CreditNotesDataTable();

            DataSet data = _DAL.GetCreditNotes( null, criteria, new SortOrder( "CNNo" ) );

            using( BusinessCodeContext )
            {
                VeldeBex.Utilities.BuildTypedDataTable( table, data.Tables[0], true );
            }

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End GetCreditNotes" ) );

            return table;
        }

        /// <summary>
        /// Returns all debit note columns that match the caller's criteria, sorted by debit note
        /// number.
        /// </summary>
        public POSBillItemCollection.DebitNotesDataTable GetDebitNotes( FilterCriteria criteria )
        {
            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "Begin GetDebitNotes() criteria {0}" ), criteria.ToString() );

            POSBillItemCollection.DebitNotesDataTable table = new POSBillItemCollection.DebitNotesDataTable();
            
            DataSet data = _DAL.GetDebitNotes( null, criteria, new SortOrder( "DNNo" ) );  

            using( BusinessCodeContext )
            {
                VeldeBex.Utilities.BuildTypedDataTable( table, data.Tables[0], true );
            }

            _performanceTrace.TraceEvent( TraceEventType.Verbose, 0,
                TraceFormatter.Format( this, "End GetDebitNotes" ) );

            return table;
        }


    }
}
