/*
 * Copies one synced online sale from the incoming data set into the local store and posts stock
 * for its inventory items. HandleEvent reads the key of the first OnlineSaleDoc row and has
 * DeleteOnlinesale remove any stored sale with the same number, date and entity, along with its
 * stock postings. It then calls InsertOnlinesaleDoc and InsertOnlinesaleItem, in that order. The
 * document insert leaves the new document id, number and date in instance fields, and the item
 * insert reads them for every item row and stock posting, so both calls must run in this order on
 * the same instance. A sale that arrives again therefore replaces its stored copy instead of
 * adding a second one.
 */
using System;
using System.Transactions;
using System.Data;
using Microsoft.Practices.Unity;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using NPOS.Types.DataSync;
using IXLEDEX.Inventory.Business;
using NPOS.Types.Inventory;
using NPOS.Types;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXOnlinesaleHandler : DXEventHandlerBase
    {
        #region Variable Declaration ...
        private IDataSyncEventHandlerDataAccess _DAL;
        private Int32 _stockPointId = 0;
        private DateTime _entryDocDate = DateTime.Now;
        /// <summary>
        /// Read once when the handler is constructed, so every stock posting made by this instance
        /// passes the same application date, however long the instance lives.
        /// </summary>
        DateTime currentDate = AppContext.CurrentDate;
        /// <summary>
        /// Set by InsertOnlinesaleDoc and read by InsertOnlinesaleItem as the stock posting's
        /// document number; empty until a document row has been inserted.
        /// </summary>
        string docNumber = string.Empty;
        /// <summary>
        /// Id returned by the data access layer for the inserted document; each item row and each
        /// stock posting is linked to it, so it stays at its previous value if InsertOnlinesaleDoc
        /// found no row.
        /// </summary>
        int documentId = 0;
        /// <summary>
        /// Document date from the first document row, with the clock time as fallback; passed on to
        /// every stock posting of the sale's items.
        /// </summary>
        DateTime docdate = DateTime.Now;
        #endregion Variable Declaration
        #region Constructor ...

        public DXOnlinesaleHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion Contructor

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Raised for the nested log lines and lowered again in the finally block, so the
                // indent is restored even when a data access call throws.
                Logger.IndentLevel++;
                #region Declarations ...
                var dataSet = dxEvent.Data;
                string invNo;
                DateTime invDate;
                string GDSEntityId;
                #endregion Declarations

                #region Data Validations...
                // An empty data set is ignored, and so is one whose OnlineSaleDoc table has no
                // rows.
                if (dataSet.Tables.Count > 0)
                {

                    if (dataSet.Tables["OnlineSaleDoc"].Rows.Count > 0)
                    {
                        // These three values identify a stored sale. DataTable column lookups
                        // ignore case, so "GDSENTITYID" here and "GDSENTITYId" in
                        // InsertOnlinesaleDoc read the same column.
                        invNo = DBValueToCLRConverter.ToString(dataSet.Tables["OnlineSaleDoc"].Rows[0]["DocNo"], "");
                        invDate = DBValueToCLRConverter.ToDateTime(dataSet.Tables["OnlineSaleDoc"].Rows[0]["DOCDATE"], DateTime.Now);
                        GDSEntityId = DBValueToCLRConverter.ToString(dataSet.Tables["OnlineSaleDoc"].Rows[0]["GDSENTITYID"], "");
                        
                        // Runs before the insert, so a sale that arrives again replaces its stored
                        // copy and its earlier stock postings instead of duplicating them.
                        DeleteOnlinesale(invNo, invDate, GDSEntityId);
                        Logger.Log(Common.LogLevel.DEBUG, string.Format("DXOnlinesaleHandler : Inserting online sale document. Records = {0}...", dataSet.Tables["OnlineSaleDoc"].Rows.Count), true);
                        // Must precede the item insert, which reads the documentId, docNumber and
                        // docdate fields that this call sets.
                        InsertOnlinesaleDoc(dataSet.Tables["OnlineSaleDoc"]);
                        Logger.Log(Common.LogLevel.DEBUG, string.Format("DXOnlinesaleHandler: Inserting online sale items. Records = {0}...", dataSet.Tables["OnlineSaleItem"].Rows.Count), true);
                        // Items are inserted only when the item table has rows; the document row
                        // is kept either way.
                        if (dataSet.Tables["OnlineSaleItem"].Rows.Count > 0)
                            InsertOnlinesaleItem(dataSet.Tables["OnlineSaleItem"]);
                    }
                }
                #endregion
                
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        #region Insert Data Methods

        /// <summary>
        /// Uses only the first row. Its values go to the data access layer in one call, and the
        /// returned id becomes documentId for the items that follow. Text columns fall back to
        /// empty strings and ids fall back to 0.
        /// </summary>
        private void InsertOnlinesaleDoc(DataTable onlineSaleDoc)
        {
            // Doc Properties
            string refNo = string.Empty;
            int parentId = 0;
            int tradegroupId = 0;
            string remarks = string.Empty;
            string spRef1 = string.Empty;
            string spRef2 = string.Empty;
            string spRef3 = string.Empty;
            string spRef4 = string.Empty;
            DateTime createdOn = AppContext.CurrentDate;
            string customerId = string.Empty;
            string modeOfPaymentLedgerId = string.Empty;
            string modeOfPaymentLedgerName = string.Empty;

            string gdsEntityDocId = string.Empty;
            string gdsEntity = string.Empty;
            string gdsEntityId = string.Empty;

            // With no rows nothing is inserted, and documentId keeps whatever value it had before.
            if (onlineSaleDoc.Rows.Count > 0)
            {
                docNumber = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["DOCNO"], "");
                docdate = DBValueToCLRConverter.ToDateTime(onlineSaleDoc.Rows[0]["DOCDATE"], DateTime.Now);
                refNo = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["REFNO"], "");
                parentId = DBValueToCLRConverter.ToInt(onlineSaleDoc.Rows[0]["PARENTID"], 0);
                tradegroupId = DBValueToCLRConverter.ToInt(onlineSaleDoc.Rows[0]["TRADEGROUPID"], 0);
                remarks = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["REMARKS"], "");
                spRef1 = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["INTGREF1"], "");
                spRef2 = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["INTGREF2"], "");
                spRef3 = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["INTGREF3"], "");
                spRef4 = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["INTGREF4"], "");
                // Falls back to the clock time, not to the application date that the variable was
                // first given.
                createdOn = DBValueToCLRConverter.ToDateTime(onlineSaleDoc.Rows[0]["CREATEDON"], DateTime.Now);
                customerId = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["CUSTOMERID"], "");
                modeOfPaymentLedgerId = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["MOPCONTROLSLID"], "");
                modeOfPaymentLedgerName = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["MOPCONTROLSLNAME"], "");
                gdsEntity = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["GDSENTITY"], "");
                gdsEntityId = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["GDSENTITYId"], "");
                gdsEntityDocId = DBValueToCLRConverter.ToString(onlineSaleDoc.Rows[0]["GDSENTITYDOCID"], "");
                // The returned id is stored in the field rather than a local, because
                // InsertOnlinesaleItem, which HandleEvent calls next, needs it.
                documentId = _DAL.InsertOnlinesaleDoc(parentId, docNumber, docdate, refNo, tradegroupId, remarks, spRef1, spRef2, spRef3, spRef4, createdOn,
                                                    customerId, modeOfPaymentLedgerId, modeOfPaymentLedgerName, gdsEntity, gdsEntityId, gdsEntityDocId);
            }
        }
        /// <summary>
        /// Inserts each item row under the current documentId. For items that the item master flags
        /// as inventory items, it then posts an outgoing stock movement linked to the new item row.
        /// The variables are declared once and overwritten for every row. The nullable amounts and
        /// codes receive the 0 fallbacks given in the converter calls.
        /// </summary>
        private void InsertOnlinesaleItem(DataTable OnlineSaleItem)
        {
            int onlineSaleItemId = 0;
            int parentId = 0;
            int parentDetailId = 0;
            string storeCUID = string.Empty;
            string itemId = string.Empty;
            decimal itemQty = 0.00M;
            decimal itemRate = 0.00M;
            decimal itemamt = 0.00M;
            string remarks = string.Empty;
            string itemRemarks = string.Empty;
            decimal discount = 0.00M;
            decimal shipmentchg = 0.00M;
            decimal gifwrapchg = 0.00M;
            decimal codchg = 0.00M;
            decimal extrachg = 0.00M;
            decimal netamt = 0.00M;
            decimal taxableamt = 0.00M;
            decimal taxamt = 0.00M;
            string hsncode = string.Empty;
            string taxDesc = string.Empty;
            decimal igstrate = 0.00M;
            decimal cgstrate = 0.00M;
            decimal sgstrate = 0.00M;
            decimal cessrate = 0.00M;
            decimal igstamt = 0.00M;
            decimal cgstamt = 0.00M;
            decimal sgstamt = 0.00M;
            decimal cessamt = 0.00M;
            string intgRef1 = string.Empty;
            string intgRef2 = string.Empty;
            string intgRef3 = string.Empty;
            string intgRef4 = string.Empty;
            string itemPromoCode = string.Empty;
            string itemPromoNo = string.Empty;
            string itemPromoName = string.Empty;
            DateTime? itemPromoStartDate;
            DateTime? itemPromoEndDate;
            decimal? itemPromoAmt;
            decimal? memoDiscountAmt;
            string memoDiscountType = string.Empty;
            string memoPromoCode = string.Empty;
            string memoPromoNo = string.Empty;
            string memoPromoName = string.Empty;
            DateTime? memoPromoStartDate;
            DateTime? memoPromoEndDate;
            decimal? memoPromoSlabFrom;
            decimal? memoPromoSlabTo;
            string memoDiscountDesc = string.Empty;
            string memoCouponCode = string.Empty;
            long? memoCouponOfferCode;
            decimal gross = 0.00M;

            foreach (DataRow rItem in OnlineSaleItem.Rows)
            {
                parentId = DBValueToCLRConverter.ToInt(rItem["PARENTID"], 0);
                parentDetailId = DBValueToCLRConverter.ToInt(rItem["PARENTDETAILID"], 0);
                // The STOCKPOINTID column is read as text here and is converted to an integer only
                // when stock is posted.
                storeCUID = DBValueToCLRConverter.ToString(rItem["STOCKPOINTID"], "");
                itemId = DBValueToCLRConverter.ToString(rItem["ITEMID"], "");
                itemQty = DBValueToCLRConverter.ToDecimal(rItem["QTY"], 0.00M);
                // The MRP value is what the inserted item row stores as its amount; only the stock
                // posting recalculates the amount from quantity and rate.
                itemamt = DBValueToCLRConverter.ToDecimal(rItem["MRP"], 0.00M);
                itemRate = DBValueToCLRConverter.ToDecimal(rItem["RATE"], 0.00M);
                itemRemarks = DBValueToCLRConverter.ToString(rItem["REMARKS"], "");
                discount = DBValueToCLRConverter.ToDecimal(rItem["DISCOUNTAMT"], 0.00M);
                shipmentchg = DBValueToCLRConverter.ToDecimal(rItem["SHIPMENTCHGAMT"], 0.00M);
                gifwrapchg = DBValueToCLRConverter.ToDecimal(rItem["GIFTWRAPCHGAMT"], 0.00M);
                codchg = DBValueToCLRConverter.ToDecimal(rItem["CODCHGAMT"], 0.00M);
                extrachg = DBValueToCLRConverter.ToDecimal(rItem["EXTRATAXCHGAMT"], 0.00M);
                netamt = DBValueToCLRConverter.ToDecimal(rItem["NETAMOUNT"], 0.00M);
                taxableamt = DBValueToCLRConverter.ToDecimal(rItem["TAXABLEAMT"], 0.00M);
                taxamt = DBValueToCLRConverter.ToDecimal(rItem["TAXAMT"], 0.00M);
                hsncode = DBValueToCLRConverter.ToString(rItem["HSNSACCODE"], "");
                taxDesc = DBValueToCLRConverter.ToString(rItem["TAXDESCRIPTION"], "");
                igstrate = DBValueToCLRConverter.ToDecimal(rItem["IGSTRATE"], 0.00M);
                cgstrate = DBValueToCLRConverter.ToDecimal(rItem["CGSTRATE"], 0.00M);
                sgstrate = DBValueToCLRConverter.ToDecimal(rItem["SGSTRATE"], 0.00M);
                cessrate = DBValueToCLRConverter.ToDecimal(rItem["CESSRATE"], 0.00M);
                igstamt = DBValueToCLRConverter.ToDecimal(rItem["IGSTAMT"], 0.00M);
                cgstamt = DBValueToCLRConverter.ToDecimal(rItem["CGSTAMT"], 0.00M);
                sgstamt = DBValueToCLRConverter.ToDecimal(rItem["SGSTAMT"], 0.00M);
                cessamt = DBValueToCLRConverter.ToDecimal(rItem["CESSAMT"], 0.00M);
                intgRef1 = DBValueToCLRConverter.ToString(rItem["INTGREF1"], "");
                intgRef2 = DBValueToCLRConverter.ToString(rItem["INTGREF2"], "");
                intgRef3 = DBValueToCLRConverter.ToString(rItem["INTGREF3"], "");
                intgRef4 = DBValueToCLRConverter.ToString(rItem["INTGREF4"], "");
                itemPromoCode = DBValueToCLRConverter.ToString(rItem["ITEMPROMOCODE"], "");
                itemPromoNo = DBValueToCLRConverter.ToString(rItem["ITEMPROMONO"], "");
                itemPromoName = DBValueToCLRConverter.ToString(rItem["ITEMPROMONAME"], "");
                itemPromoStartDate = DBValueToCLRConverter.ToNullableDateTime(rItem["ITEMPROMOSTARTDATE"]);
                itemPromoEndDate = DBValueToCLRConverter.ToNullableDateTime(rItem["ITEMPROMOENDDATE"]);
                itemPromoAmt = DBValueToCLRConverter.ToDecimal(rItem["ITEMPROMOAMT"], 0.00M);
                memoDiscountAmt = DBValueToCLRConverter.ToDecimal(rItem["MEMODISCOUNTAMT"], 0.00M);
                memoDiscountType = DBValueToCLRConverter.ToString(rItem["MEMODISCOUNTTYPE"], "");
                memoPromoCode = DBValueToCLRConverter.ToString(rItem["MEMOPROMOCODE"], "");
                memoPromoNo = DBValueToCLRConverter.ToString(rItem["MEMOPROMONO"], "");
                memoPromoName = DBValueToCLRConverter.ToString(rItem["MEMOPROMONAME"], "");
                memoPromoStartDate = DBValueToCLRConverter.ToNullableDateTime(rItem["MEMOPROMOSTARTDATE"]);
                memoPromoEndDate = DBValueToCLRConverter.ToNullableDateTime(rItem["MEMOPROMOENDDATE"]);
                memoPromoSlabFrom = DBValueToCLRConverter.ToDecimal(rItem["MEMOPROMOSLABFROM"], 0.00M);
                memoPromoSlabTo = DBValueToCLRConverter.ToDecimal(rItem["MEMOPROMOSLABTO"], 0.00M);
                memoDiscountDesc = DBValueToCLRConverter.ToString(rItem["MEMODISCOUNTDESC"], "");
                memoCouponCode = DBValueToCLRConverter.ToString(rItem["MEMOCOUPONCODE"], "");
                // The int result is widened to the nullable long parameter.
                memoCouponOfferCode = DBValueToCLRConverter.ToInt(rItem["MEMOCOUPONOFFERCODE"], 0);
                gross = DBValueToCLRConverter.ToDecimal(rItem["GROSS"], 0.00M);
                int isInventoryItem = 0;
                Logger.Log(Common.LogLevel.DEBUG, "ItemId : " + itemId, true);
                // When the item is not found in the item master, isInventoryItem stays 0 and the item is
                // saved without any stock posting.
                DataSet dsItem = _DAL.GetItems(itemId);
                // Only the first matching master row is read; any ISINVENTORYITEM value other than
                // 1 counts as non-inventory below.
                if (dsItem.Tables[0].Rows.Count > 0)
                    isInventoryItem = DBValueToCLRConverter.ToInt(dsItem.Tables[0].Rows[0]["ISINVENTORYITEM"], 0);

                Logger.Log(Common.LogLevel.DEBUG, "IsInventory : " + isInventoryItem, true);

                // The returned id links the stock posting to this item row, so the item is always
                // inserted before stock is posted.
                onlineSaleItemId = _DAL.InsertOnlinesaleItem(documentId, parentId, parentDetailId, storeCUID, itemId, itemQty, itemamt, itemRate, itemRemarks, discount,
                                                    shipmentchg, gifwrapchg, codchg, extrachg, netamt, taxableamt, taxamt, hsncode, taxDesc, igstrate,
                                                    cgstrate, sgstrate, cessrate, igstamt, cgstamt, sgstamt, cessamt, intgRef1, intgRef2, intgRef3, intgRef4,
                                                    itemPromoCode, itemPromoNo, itemPromoName, itemPromoAmt, itemPromoStartDate, itemPromoEndDate, memoDiscountAmt,
                                                    memoDiscountType, memoPromoCode, memoPromoNo, memoPromoName, memoPromoStartDate, memoPromoEndDate, memoPromoSlabFrom,
                                                    memoPromoSlabTo, memoDiscountDesc, memoCouponCode, memoCouponOfferCode, gross);

                // Only the value 1 triggers posting; every other value, including the 0 left for
                // items missing from the master, skips it.
                if (isInventoryItem == 1)
                {
                    
                    Logger.Log(Common.LogLevel.DEBUG, "This is an inventory Item.Going to post stock..Values: " + StockEntryTypes.OnlineSale, true);
                    // A sale takes quantity out of stock, so the posted quantity is negative. For
                    // example, a row with QTY 3 and RATE 120 posts quantity -3 and amount -360.
                    itemQty = -1 * itemQty;
                    Logger.Log(Common.LogLevel.DEBUG, "Quantity: " + itemQty, true);
                    // This replaces the MRP-based amount only after the item row has been stored,
                    // so the stored row keeps the MRP value.
                    itemamt = itemQty * itemRate;
                    Logger.Log(Common.LogLevel.DEBUG, "Amount: " + itemamt, true);

                    // storeCUID must hold an integer string here, because Convert.ToInt32 throws
                    // FormatException for an empty or non-numeric string, which ends the event for
                    // this and all later rows.
                    InventoryPostModel.Post(StockEntryTypes.OnlineSale, documentId, docNumber, docdate, onlineSaleItemId, Convert.ToInt32(storeCUID), itemId, 
                                            isInventoryItem, itemQty, itemamt, itemRate, itemRemarks, currentDate);
                    Logger.Log(Common.LogLevel.DEBUG, "Stock posted successfully", true);
                }
                else
                {
                    //This is not inverntory item so no stock update needed
                    Logger.Log(Common.LogLevel.DEBUG, "Stock posting not possible as it is not an inventory item.", true);
                }
            }
        }

        #endregion Update Methods

        #region Delete Methods

        /// <summary>
        /// Looks for a stored sale with the same document number, date and entity id. If one
        /// exists, it removes that sale's stock postings and then the document itself; with no
        /// match, nothing is deleted.
        /// </summary>
        private void DeleteOnlinesale(string invNo, DateTime invDate, string GDSEntityId)
        {
            // This is a local variable; it leaves the documentId field untouched, and
            // InsertOnlinesaleDoc sets that field afterwards.
            int documentId = 0;
            DataSet dsGDSIDs = _DAL.GetOnlineSaleDoc(invNo, invDate, GDSEntityId);
            // Only the first match is removed, and the lookup result must contain at least one
            // table.
            if (dsGDSIDs.Tables[0].Rows.Count > 0)
            {

                documentId = DBValueToCLRConverter.ToInt(dsGDSIDs.Tables[0].Rows[0]["Id"], 0);
                // Stock postings are removed before the document they reference, keyed by the
                // OnlineSale entry type and the stored id.
                InventoryPostModel.DeleteStock(StockEntryTypes.OnlineSale, documentId);
                _DAL.DeleteOnlinesaleDoc(documentId);

            }


        }

        #endregion
    }
}
