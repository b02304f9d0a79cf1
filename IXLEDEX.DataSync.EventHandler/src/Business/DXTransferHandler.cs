/*
 * Merges one incoming data-exchange event into the local store. The handler gets its data-access
 * object from the Unity container when it is built. HandleEvent first calls
 * DeleteGrcAdviceDocIfExists, which asks the store about each incoming advice document and strips
 * every document it already holds, along with its child rows, from the event's DataSet. The rest
 * of HandleEvent then writes each named table in a fixed order. Some tables go row by row through
 * typed DAL calls, and some go as a whole DataTable through the bulk DAL methods. Every table is
 * read from the same DataSet, so the pruning must run before any write.
 */
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Event handler for transfer events; the base class calls HandleEvent, and every write goes
    /// through the single _DAL instance.
    /// </summary>
    public class DXTransferHandler : Common.DataSync.Business.DXEventHandlerBase
    {
        /// <summary>
        /// Data-access object shared by every method here, set once in the constructor and never
        /// replaced.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        /// <summary>
        /// Resolves the data-access interface from the application's Unity container, so a
        /// registration for IDataSyncEventHandlerDataAccess must exist before this handler is
        /// created; otherwise Resolve throws and no handler is built.
        /// </summary>
        public DXTransferHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        /// <summary>
        /// Removes from the event's DataSet every advice document the store already holds, plus its
        /// rows in the item, charge, charge-item, packet and value tables, so the later save steps
        /// write only new documents. Example: incoming documents A and B, store already holds A; A
        /// and all its child rows are dropped and only B reaches the save steps.
        /// </summary>
        public void DeleteGrcAdviceDocIfExists(IDataExchangeEvent dxEvent)
        {
            try
            {
                // The incoming document table must be present; a missing table gives null here and
                // the first loop throws, which the catch logs and rethrows.
                DataTable grcAdviceDoc = dxEvent.Data.Tables["GRCAdviceDoc"];
                string grcAdviceDocId = string.Empty;
                // Matching IDs are collected first and deleted in a second pass, because the rows
                // of grcAdviceDoc cannot be deleted while the foreach below is still enumerating
                // them.
                List<string> lstGrcAdviceDocId = new List<string>();
                DataSet dsGrcAdviceDoc = new DataSet();
                // First pass: one store lookup per incoming document row, reading only the ID
                // column.
                foreach (DataRow dr in grcAdviceDoc.Rows)
                {
                    grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"]);
                    // Only the first table of the returned DataSet is checked; any row in it means
                    // the document already exists locally.
                    dsGrcAdviceDoc = _DAL.GetGRCAdviceDoc(grcAdviceDocId);
                    if (dsGrcAdviceDoc.Tables[0].Rows.Count > 0)
                    {
                        Logger.Log(LogLevel.EXTENDED, $"GRCAdviceDocId = " + grcAdviceDocId + " is DUPLICATE.");
                        // If the same ID appears twice in the incoming table it is added twice;
                        // the second pass for it then finds no rows left and deletes nothing.
                        lstGrcAdviceDocId.Add(grcAdviceDocId);
                    }
                }
                // Second pass: for each duplicate ID, the same delete pattern runs over the six
                // tables in turn, each followed by AcceptChanges.
                foreach (string docId in lstGrcAdviceDocId)
                {

                    Logger.Log(LogLevel.EXTENDED, $"Deleting from GRCAdviceDoc for GRCAdviceDocId: " + docId);
                    // Walks from the last index down to zero, because Delete can take a row out of
                    // the collection at once (for rows still in the Added state) and a forward
                    // loop would then skip the row that slides into the freed index.
                    for (int i = dxEvent.Data.Tables["GRCAdviceDoc"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow dr = dxEvent.Data.Tables["GRCAdviceDoc"].Rows[i];
                        // Compares the raw value's ToString with the ID; a DBNull value gives an
                        // empty string here, so such a row only matches an empty ID.
                        if (dr["GRCADVICEDOCID"].ToString() == docId)
                            dr.Delete();
                    }
                    // AcceptChanges removes rows marked Deleted from the table; without it the
                    // later foreach loops in the update methods would reach those rows and throw
                    // on reading their fields.
                    dxEvent.Data.Tables["GRCAdviceDoc"].AcceptChanges();
                    Logger.Log(LogLevel.EXTENDED, $"Deleted.");

                    Logger.Log(LogLevel.EXTENDED, $"Deleting from GRCAdviceItem for GRCAdviceDocId: " + docId);
                    // Item rows carry the document ID too, so every line of a duplicate document
                    // is removed along with its header.
                    for (int i = dxEvent.Data.Tables["GRCAdviceItem"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow dr = dxEvent.Data.Tables["GRCAdviceItem"].Rows[i];
                        if (dr["GRCADVICEDOCID"].ToString() == docId)
                            dr.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdviceItem"].AcceptChanges();
                    Logger.Log(LogLevel.EXTENDED, $"Deleted.");

                    Logger.Log(LogLevel.EXTENDED, $"Deleting from GRCAdviceCharge for GRCAdviceDocId: " + docId);
                    for (int i = dxEvent.Data.Tables["GRCAdviceCharge"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow dr = dxEvent.Data.Tables["GRCAdviceCharge"].Rows[i];
                        // This and the following tables use the column name in mixed case; DataRow
                        // lookup by name falls back to a case-insensitive match, so it finds the
                        // same column as the upper-case name when only one such column exists.
                        if (dr["GRCAdviceDocId"].ToString() == docId)
                            dr.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdviceCharge"].AcceptChanges();
                    Logger.Log(LogLevel.EXTENDED, $"Deleted.");

                    Logger.Log(LogLevel.EXTENDED, $"Deleting from GRCAdviceChargeItem for GRCAdviceDocId: " + docId);
                    for (int i = dxEvent.Data.Tables["GRCAdviceChargeItem"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow dr = dxEvent.Data.Tables["GRCAdviceChargeItem"].Rows[i];
                        if (dr["GRCAdviceDocId"].ToString() == docId)
                            dr.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdviceChargeItem"].AcceptChanges();
                    Logger.Log(LogLevel.EXTENDED, $"Deleted.");

                    Logger.Log(LogLevel.EXTENDED, $"Deleting from GRCAdvicePacket for GRCAdviceDocId: " + docId);
                    for (int i = dxEvent.Data.Tables["GRCAdvicePacket"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow dr = dxEvent.Data.Tables["GRCAdvicePacket"].Rows[i];
                        if (dr["GRCAdviceDocId"].ToString() == docId)
                            dr.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdvicePacket"].AcceptChanges();
                    Logger.Log(LogLevel.EXTENDED, $"Deleted.");

                    // Value rows are the last child table pruned; after this the DataSet holds no
                    // rows for the duplicate ID in any of the six tables.
                    Logger.Log(LogLevel.EXTENDED, $"Deleting from GRCAdviceValue for GRCAdviceDocId: " + docId);
                    for (int i = dxEvent.Data.Tables["GRCAdviceValue"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow dr = dxEvent.Data.Tables["GRCAdviceValue"].Rows[i];
                        if (dr["GRCAdviceDocId"].ToString() == docId)
                            dr.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdviceValue"].AcceptChanges();
                    Logger.Log(LogLevel.EXTENDED, $"Deleted.");
                }
            }
            catch(Exception ex)
            {
                // The exception is logged and rethrown, so HandleEvent stops before any save step
                // and no document the store already holds is written again.
                Logger.Log(LogLevel.EXTENDED, $"ERROR during deleting existing GrcAdviceDoc, Message: " + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Runs the pruning and then writes each table in a fixed order: the document header and
        /// packets, then the division, section, department, article, item, item price and charge
        /// tables, then the advice items, values, charges and charge items. Each step logs its row
        /// count first, so every named table must exist in the DataSet, even if empty; a missing
        /// one gives null and the count read throws before the write.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Indents every log line written during this event by one level; the finally block
                // restores it even when a step throws.
                Logger.IndentLevel += 1;
                // Must stay first, since every later step reads the tables this call prunes; its
                // exception stops the whole event before anything is written.
                DeleteGrcAdviceDocIfExists(dxEvent);
                DataSet ds = dxEvent.Data;
                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating GRC Advice Doc. Records = {ds.Tables["GRCAdviceDoc"].Rows.Count}...");
                // The header rows are saved before the packet and item rows that carry the same
                // GRCADVICEDOCID.
                UpdateGRCAdviceDoc(ds.Tables["GRCAdviceDoc"], dxEvent.DXReceiveInfo.DxReceiveId);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating GRC Advice Packet. Records = {ds.Tables["GRCAdvicePacket"].Rows.Count}...");
                // Packet rows are written one by one, each marked with a fixed status.
                UpdateGRCAdvicePacket(ds.Tables["GRCAdvicePacket"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating Division. Records = {ds.Tables["Division"].Rows.Count}...");
                // Division, section and department are written in that order, so each section row,
                // which carries a DIVISIONID, and each department row, which carries a SECTIONID,
                // comes after the level whose ID it holds.
                UpdateDivision(ds.Tables["Division"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating Section. Records = {ds.Tables["Section"].Rows.Count}...");
                UpdateSection(ds.Tables["Section"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating Department. Records = {ds.Tables["Department"].Rows.Count}...");
                UpdateDepartment(ds.Tables["Department"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler : Updating Section. Records = {ds.Tables["Article"].Rows.Count}...");
                // Articles, items and item prices go through the bulk DAL methods, which take the
                // whole DataTable; each wrapper skips the call when the table is empty.
                UpsertArticleInBulk(ds.Tables["Article"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating Item. Records = {ds.Tables["Item"].Rows.Count}...");
                UpdateItemInBulk(ds.Tables["Item"]);               

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Upserting/Extinct ItemPrice in bulk. Records = {ds.Tables["ItemPrice"].Rows.Count}...");
                // Item prices follow the item rows in this sequence.
                UpsertItemPriceInBulk(ds.Tables["ItemPrice"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating Charge. Records = {ds.Tables["Charge"].Rows.Count}...");
                UpdateCharge(ds.Tables["Charge"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating GRC Advice Item. Records = {ds.Tables["GRCAdviceItem"].Rows.Count}...");
                // Advice items go in bulk after the item table, whose rows hold the ITEMID values
                // those item rows name.
                InsertGRCAdviceItemInBulk(ds.Tables["GRCAdviceItem"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating GRC Advice Value. Records = {ds.Tables["GRCAdviceValue"].Rows.Count}...");
                UpdateGRCAdviceValue(ds.Tables["GRCAdviceValue"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating Advice Charge. Records = {ds.Tables["GRCAdviceCharge"].Rows.Count}...");
                InsertGRCAdviceCharge(ds.Tables["GRCAdviceCharge"]);

                Logger.Log(LogLevel.EXTENDED, $"DXTransferHandler: Updating Advice Charge Item. Records = {ds.Tables["GRCAdviceChargeItem"].Rows.Count}...");
                InsertGRCAdviceChargeItem(ds.Tables["GRCAdviceChargeItem"]);
            }
            finally
            {
                // Undoes the increment from the start so the caller's log indentation is
                // unchanged, whether the steps finished or threw.
                Logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Writes each incoming header row through InsertGRCAdviceDoc, always with the local
        /// synchronized flag set to "N" and with the current application date as both created and
        /// updated time.
        /// </summary>
        private void UpdateGRCAdviceDoc(DataTable grcAdviceDoc, int dxReceiveId)
        {
            // A null table writes nothing; HandleEvent, though, reads the row count before
            // calling, so there the table has to exist anyway.
            if (grcAdviceDoc == null) return;

            string grcAdviceDocId = string.Empty, docNo = string.Empty;
            // The current application date is read once and serves both as the fallback document
            // date and as the timestamp for every row in this call.
            DateTime date = VeldeBex.AppContext.CurrentDate, eventDate;
            string storeReplnSourceId = string.Empty, remarks = string.Empty; string isSynchronized = string.Empty;
            int transitDays = 0;
            DateTime? dueDate = null;
            decimal netAmt = 0;
            // Because these are set before the loop, all headers from one event share the same
            // created and updated time.
            DateTime updatedOn = date, createdOn = date;

            foreach (DataRow dr in grcAdviceDoc.Rows)
            {
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"]);
                docNo = VeldeBex.DBValueToCLRConverter.ToString(dr["DOCNO"]);
                // A missing DOCDATE is replaced by the current application date instead of being
                // passed on as empty.
                eventDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["DOCDATE"], date);
                storeReplnSourceId = VeldeBex.DBValueToCLRConverter.ToString(dr["STOREREPLNSOURCEID"]);
                remarks = VeldeBex.DBValueToCLRConverter.ToString(dr["REMARKS"]);
                // Every header is written with "N", whatever the incoming row holds, since no
                // synchronized column is read from it.
                isSynchronized = "N";
                transitDays = VeldeBex.DBValueToCLRConverter.ToInt(dr["TRANSITDAYS"], 0);
                // Read as nullable, so a missing due date reaches the DAL as null and not as a
                // default date.
                dueDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["DUEDATE"]);
                netAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["NETAMT"], 0);
                _DAL.InsertGRCAdviceDoc(grcAdviceDocId, docNo, eventDate, storeReplnSourceId, remarks, isSynchronized,
                transitDays, dueDate, netAmt, updatedOn, createdOn);
            }
        }

        /// <summary>
        /// Row-by-row path for advice items: each row is converted field by field and passed to
        /// InsertGRCAdviceItem; the quantities and amounts are read as nullable decimals, so
        /// missing values stay null.
        /// </summary>
        private void UpdateGRCAdviceItem(DataTable grcAdviceItem)
        {
            if (grcAdviceItem == null) return;

            string grcAdviceItemId = string.Empty, grcAdviceDocId = string.Empty, grcAdvicePacketId = string.Empty, itemId = string.Empty;
            decimal? sendQty = null, recvQty = null, shortQty = null, adviceRate = null, adviceAmt = null, adviceChgAmt = null, adviceTaxAmt = null, adviceEffAmt = null, adviceEffRate = null;
            string lRemarks = string.Empty;

            foreach (DataRow dr in grcAdviceItem.Rows)
            {
                grcAdviceItemId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEITEMID"]);
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"]);
                grcAdvicePacketId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEPACKETID"]);
                itemId = VeldeBex.DBValueToCLRConverter.ToString(dr["ITEMID"]);
                sendQty = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["SENDQTY"]);
                // Received and short quantities are never read from the row; every item is written
                // with both as null.
                recvQty = null;
                shortQty = null;
                adviceRate = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["ADVICERATE"]);
                adviceAmt = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["ADVICEAMT"]);
                adviceChgAmt = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["ADVICECHGAMT"]);
                adviceTaxAmt = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["ADVICETAXAMT"]);
                adviceEffAmt = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["ADVICEEFFAMT"]);
                adviceEffRate = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["ADVICEEFFRATE"]);
                lRemarks = VeldeBex.DBValueToCLRConverter.ToString(dr["LREMARKS"]);
                _DAL.InsertGRCAdviceItem(grcAdviceItemId, grcAdviceDocId, grcAdvicePacketId, itemId, sendQty, recvQty, shortQty,
                adviceRate, adviceAmt, adviceEffAmt, adviceChgAmt, adviceTaxAmt, adviceEffRate, lRemarks);
            }
        }

        /// <summary>
        /// Hands the whole advice item table to the DAL in one call; a null table throws on the
        /// count check.
        /// </summary>
        private void InsertGRCAdviceItemInBulk(DataTable grcAdviceItem)
        {
            // An empty table makes no DAL call at all, which also covers the case where every row
            // was pruned as a duplicate.
            if (grcAdviceItem.Rows.Count > 0)
                _DAL.InsertAdviceItemInBulk(grcAdviceItem);
        }

        /// <summary>
        /// Writes each packet row through InsertGRCAdvicePacket; there is no null check, so a null
        /// table throws at the foreach.
        /// </summary>
        private void UpdateGRCAdvicePacket(DataTable grcAdvicePacket)
        {
           
            string grcAdvicePacketId = string.Empty, grcAdviceDocId = string.Empty, packetNo = string.Empty, packetDocNo;
            string status = string.Empty;
            foreach (DataRow dr in grcAdvicePacket.Rows)
            {
                grcAdvicePacketId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEPACKETID"]);
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"]);
                packetNo = VeldeBex.DBValueToCLRConverter.ToString(dr["PACKETNO"]);
                packetDocNo = VeldeBex.DBValueToCLRConverter.ToString(dr["PACKETDOCNO"]);
                // Every packet is written with status "U", whatever the incoming row holds.
                status = "U";

                _DAL.InsertGRCAdvicePacket(grcAdvicePacketId, grcAdviceDocId, packetNo, packetDocNo, status);
            }

        }

        /// <summary>
        /// Writes each value row with its document ID, order, label, amount and total flag; the
        /// numeric fields are converted with 0 passed as the default.
        /// </summary>
        private void UpdateGRCAdviceValue(DataTable grcAdviceValue)
        {
            string grcAdviceDocId = string.Empty;
            int displayOrder = 0;
            string particulars = string.Empty;
            decimal value = 0;
            int isTotal = 0;
            foreach (DataRow dr in grcAdviceValue.Rows)
            {
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"]);
                // The display order is read from the row and not derived here, so rows keep the
                // order number the sender gave them.
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"],0);
                particulars = VeldeBex.DBValueToCLRConverter.ToString(dr["PARTICULARS"]);
                value = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["VALUE"], 0);
                isTotal = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISTOTAL"], 0);
                _DAL.InsertGRCAdviceValue(grcAdviceDocId, displayOrder, particulars, value, isTotal);
            }
        }
        /// <summary>
        /// Upserts each division row by ID with name, alias and display order, so a division that
        /// already exists is updated rather than added twice.
        /// </summary>
        private void UpdateDivision(DataTable division)
        {
            string divisionId = string.Empty, name = string.Empty, alias = string.Empty;
            int displayOrder = 0;
            DateTime currentDate = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow dr in division.Rows)
            {
                divisionId = VeldeBex.DBValueToCLRConverter.ToString(dr["DIVISIONID"]);
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"]);
                alias = VeldeBex.DBValueToCLRConverter.ToString(dr["ALIAS"]);
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                _DAL.UpsertDivision(divisionId, name, alias, displayOrder);
            }
        }

        /// <summary>
        /// Upserts each section row, including the division ID it belongs to, which is why
        /// divisions are written first.
        /// </summary>
        private void UpdateSection(DataTable section)
        {
            string sectionId = string.Empty, name = string.Empty, alias = string.Empty, divisionId = string.Empty;
            int displayOrder = 0;
            DateTime currentDate = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow dr in section.Rows)
            {
                sectionId = VeldeBex.DBValueToCLRConverter.ToString(dr["SECTIONID"]);
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"]);
                alias = VeldeBex.DBValueToCLRConverter.ToString(dr["ALIAS"]);
                divisionId = VeldeBex.DBValueToCLRConverter.ToString(dr["DIVISIONID"]);
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                _DAL.UpsertSection(sectionId, name, alias, divisionId, displayOrder);
            }
        }

        /// <summary>
        /// Upserts each department row with its section ID and image-convention text; it runs after
        /// the sections.
        /// </summary>
        private void UpdateDepartment(DataTable department)
        {
            string departmentId = string.Empty, name = string.Empty, alias = string.Empty, imgConvention = string.Empty, sectionId = string.Empty;
            int displayOrder = 0;
            DateTime currentDate = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow dr in department.Rows)
            {
                departmentId = VeldeBex.DBValueToCLRConverter.ToString(dr["DEPARTMENTID"]);
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"]);
                alias = VeldeBex.DBValueToCLRConverter.ToString(dr["ALIAS"]);
                sectionId = VeldeBex.DBValueToCLRConverter.ToString(dr["SECTIONID"]);
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                // Read from the column named IMG_CONVENTION, the only name here spelled with an
                // underscore.
                imgConvention = VeldeBex.DBValueToCLRConverter.ToString(dr["IMG_CONVENTION"]);
                _DAL.UpsertDepartment(departmentId, name, alias, sectionId, displayOrder,imgConvention);
            }
        }

        /// <summary>
        /// Sends the whole article table to the DAL's bulk upsert when it has rows; empty tables
        /// skip the call.
        /// </summary>
        private void UpsertArticleInBulk(DataTable article)
        {
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }

        /// <summary>
        /// Same guard as the other bulk wrappers: an empty item price table makes no DAL call.
        /// </summary>
        private void UpsertItemPriceInBulk(DataTable itemPrice)
        {
            if (itemPrice.Rows.Count > 0)
                _DAL.UpsertItemPriceInBulk(itemPrice);
        }

        /// <summary>
        /// Row-by-row path for items: converts each of the many item columns and passes them all to
        /// one UpsertItem call, with a single update timestamp for the batch.
        /// </summary>
        private void UpdateItem(DataTable item)
        {
            string itemId = string.Empty, barCode = null, name = string.Empty, shortName = string.Empty, articleId = string.Empty, cat1 = string.Empty, cat2 = string.Empty, cat3 = string.Empty, cat4 = string.Empty, cat5 = string.Empty, cat6 = string.Empty, cat7 = string.Empty, cat8 = string.Empty, uom = string.Empty, vatCode = string.Empty, blockSale = string.Empty, blockSaleReason = string.Empty, negativeStockAlert = string.Empty, allowMultiPriceAction = string.Empty, priceTerm = string.Empty, priceBasis = string.Empty, metalId = string.Empty, jobCostBasis = string.Empty, certificateNo = string.Empty;
            int isInventoryItem = 0, allowPriceChangeInPOS = 0, inclusiveTaxInd = 0, isCycleCounting = 0, isMetal = 0;
            decimal saleFactor = 0, mrp = 0, rsp = 0, netWeight = 0, grossWeight = 0, jobCostAmt = 0, partQty = 0, dCount = 0, dWeight = 0, dValue = 0, cCount = 0, cWeight = 0, cValue = 0, oCount = 0, oWeight = 0, oValue = 0, otherCharge = 0;
            int autoqtypopup = 0;
            // Read once before the loop, so every item written in one call gets the same update
            // time.
            DateTime updatedOn = VeldeBex.AppContext.CurrentDate;
            DateTime? blockSaleBefore, blockSaleAfter;
            string dSize = string.Empty, dDesc = string.Empty, cDesc = string.Empty, oDesc = string.Empty;
            decimal? priceChngLimit;

            foreach (DataRow dr in item.Rows)
            {
                itemId = VeldeBex.DBValueToCLRConverter.ToString(dr["itemid"]);
                barCode = VeldeBex.DBValueToCLRConverter.ToString(dr["barcode"]);
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"]);
                shortName = VeldeBex.DBValueToCLRConverter.ToString(dr["shortname"]);
                articleId = VeldeBex.DBValueToCLRConverter.ToString(dr["articleid"]);
                cat1 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat1"]);
                cat2 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat2"]);
                cat3 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat3"]);
                cat4 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat4"]);
                cat5 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat5"]);
                cat6 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat6"]);
                cat7 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat7"]);
                cat8 = VeldeBex.DBValueToCLRConverter.ToString(dr["cat8"]);
                isInventoryItem = VeldeBex.DBValueToCLRConverter.ToInt(dr["isinventoryitem"], 0);
                allowPriceChangeInPOS = VeldeBex.DBValueToCLRConverter.ToInt(dr["allowpricechangeinpos"], 0);
                uom = VeldeBex.DBValueToCLRConverter.ToString(dr["uom"]);
                saleFactor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["salefactor"], 0);
                autoqtypopup = VeldeBex.DBValueToCLRConverter.ToInt(dr["AUTOQTYPOPUP"], 0);
                vatCode = VeldeBex.DBValueToCLRConverter.ToString(dr["vatcode"]);
                mrp = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["mrp"], 0);
                rsp = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["rsp"], 0);
                blockSale = VeldeBex.DBValueToCLRConverter.ToString(dr["blocksale"]);
                blockSaleBefore = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["blocksalebefore"]);
                blockSaleAfter = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dr["blocksaleafter"]);
                blockSaleReason = VeldeBex.DBValueToCLRConverter.ToString(dr["blocksalereason"]);
                negativeStockAlert = VeldeBex.DBValueToCLRConverter.ToString(dr["negativestockalert"]);
                inclusiveTaxInd = VeldeBex.DBValueToCLRConverter.ToInt(dr["ispriceincludestax"], 0);
                allowMultiPriceAction = VeldeBex.DBValueToCLRConverter.ToString(dr["multipriceactioninpos"]);
                isCycleCounting = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISCYCLECOUNTINPROGRESS"], 0);
                isMetal = VeldeBex.DBValueToCLRConverter.ToInt(dr["ismetal"], 0);
                priceTerm = VeldeBex.DBValueToCLRConverter.ToString(dr["priceterm"]);
                priceBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["pricebasis"]);
                metalId = VeldeBex.DBValueToCLRConverter.ToString(dr["metalid"]);
                netWeight = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["netweight"], 0);
                grossWeight = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["grossweight"], 0);
                jobCostBasis = VeldeBex.DBValueToCLRConverter.ToString(dr["jobcostbasis"]);
                jobCostAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["jobcostamt"], 0);
                partQty = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["partqty"], 0);
                certificateNo = VeldeBex.DBValueToCLRConverter.ToString(dr["certificateno"]);
                dCount = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["dcount"], 0);
                dSize = VeldeBex.DBValueToCLRConverter.ToString(dr["dsize"]);
                dWeight = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["dweight"], 0);
                dValue = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["dvalue"], 0);
                dDesc = VeldeBex.DBValueToCLRConverter.ToString(dr["ddesc"]);
                cCount = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["ccount"], 0);
                cWeight = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["cweight"], 0);
                cValue = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["cvalue"], 0);
                cDesc = VeldeBex.DBValueToCLRConverter.ToString(dr["cdesc"]);
                oCount = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["ocount"], 0);
                oWeight = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["oweight"], 0);
                oValue = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["ovalue"], 0);
                oDesc = VeldeBex.DBValueToCLRConverter.ToString(dr["odesc"]);
                otherCharge = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["othercharge"], 0);

                // The price change limit is the only nullable decimal here, so a missing limit
                // stays null while the other decimals get 0.
                priceChngLimit = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["PriceChangeLimit"]);
                _DAL.UpsertItem(itemId, barCode, name, shortName, articleId, cat1, cat2, cat3, cat4, cat5, cat6, cat7, cat8, isInventoryItem, allowPriceChangeInPOS, uom, saleFactor, autoqtypopup, vatCode, mrp, rsp, blockSale, blockSaleBefore, blockSaleAfter, blockSaleReason, negativeStockAlert, inclusiveTaxInd, allowMultiPriceAction, isCycleCounting, isMetal, priceTerm, priceBasis, metalId, netWeight, grossWeight, jobCostBasis, jobCostAmt, partQty, certificateNo, dCount, dSize, dWeight, dValue, dDesc, cCount, cWeight, cValue, cDesc, oCount, oWeight, oValue, oDesc, otherCharge, updatedOn, priceChngLimit);
            }
        }
        /// <summary>
        /// The item table goes to the DAL's bulk upsert as a whole DataTable; an empty table skips
        /// the call.
        /// </summary>
        private void UpdateItemInBulk(DataTable item)
        {
            if (item.Rows.Count > 0)
                _DAL.UpsertItemInBulk(item);
        }

        
     /// <summary>
     /// Upserts each charge row by ID, stamping all rows with one update time read before the loop;
     /// the three integer flags are read without a default argument.
     /// </summary>
     private void UpdateCharge(DataTable charge)
        {
            string chargeId = string.Empty, name = string.Empty, basis = string.Empty, sign = string.Empty, operationLevel = string.Empty, source = string.Empty, gstComponent = String.Empty;
            decimal factor = 0;
            int isRoundOff = 0, isTax = 0, isExtinct = 0;
            // One timestamp for the whole batch, as in the other row-by-row writers.
            DateTime updatedOn = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow dr in charge.Rows)
            {
                chargeId = VeldeBex.DBValueToCLRConverter.ToString(dr["CHARGEID"]);
                name = VeldeBex.DBValueToCLRConverter.ToString(dr["NAME"]);
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["BASIS"]);
                factor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["FACTOR"], 0);
                sign = VeldeBex.DBValueToCLRConverter.ToString(dr["SIGN"]);
                isRoundOff = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISROUNDOFF"]);
                isTax = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISTAX"]);
                operationLevel = VeldeBex.DBValueToCLRConverter.ToString(dr["OPERATIONLEVEL"]);
                source = VeldeBex.DBValueToCLRConverter.ToString(dr["Source"]);
                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISEXTINCT"]);
                gstComponent = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"]);
                _DAL.UpsertCharge(chargeId, name, basis, factor, sign, isRoundOff, isTax, operationLevel, source, isExtinct, updatedOn, gstComponent);
            }
        }


        /// <summary>
        /// Writes each advice-level charge row through InsertGRCAdviceCharge; these rows are keyed
        /// by document ID and display order, with the charge ID naming the charge row written
        /// earlier by UpdateCharge.
        /// </summary>
        private void InsertGRCAdviceCharge(DataTable GRCAdviceCharge)
        {
            string grcAdviceDocId = string.Empty; int displayOrder = 0, istax = 0; string chargeId = string.Empty;
            decimal factor = 0;
            string basis = string.Empty, sign = string.Empty, formula = string.Empty, source = string.Empty, gstComponent = string.Empty;
            decimal chargeAmt = 0, chargeAppAmt = 0;


            foreach (DataRow dr in GRCAdviceCharge.Rows)
            {
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"]);
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                chargeId = VeldeBex.DBValueToCLRConverter.ToString(dr["CHARGEID"]);
                factor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["FACTOR"], 0);
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["BASIS"]);
                sign = VeldeBex.DBValueToCLRConverter.ToString(dr["SIGN"]);
                formula = VeldeBex.DBValueToCLRConverter.ToString(dr["FORMULA"]);
                istax = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISTAX"], 0);
                source = VeldeBex.DBValueToCLRConverter.ToString(dr["SOURCE"]);
                chargeAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CHARGEAMT"], 0);
                chargeAppAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CHARGEAPPAMT"], 0);
                gstComponent = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"]);
                _DAL.InsertGRCAdviceCharge(grcAdviceDocId, displayOrder, chargeId, factor, basis, sign, formula, istax, source, chargeAmt, chargeAppAmt, gstComponent);
            }
        }


        /// <summary>
        /// Writes each item-level charge row through InsertGRCAdviceChargeItem; it matches the
        /// document-level writer field for field plus the advice item ID, and runs last, after both
        /// the items and the document charges.
        /// </summary>
        private void InsertGRCAdviceChargeItem(DataTable GRCAdviceChargeItem)
        {
            string grcAdviceDocId = string.Empty, grcAdviceItemId = string.Empty;
            int displayOrder = 0, istax = 0;
            string chargeId = string.Empty;
            decimal factor = 0;
            string basis = string.Empty, sign = string.Empty, formula = string.Empty, source = string.Empty, gstComponent = string.Empty;
            decimal chargeAmt = 0, chargeAppAmt = 0;


            foreach (DataRow dr in GRCAdviceChargeItem.Rows)
            {
                grcAdviceDocId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"]);
                // The item ID ties each charge line to an advice item already written by the bulk
                // insert earlier in HandleEvent.
                grcAdviceItemId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCADVICEITEMID"]);
                displayOrder = VeldeBex.DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                chargeId = VeldeBex.DBValueToCLRConverter.ToString(dr["CHARGEID"]);
                factor = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["FACTOR"], 0);
                basis = VeldeBex.DBValueToCLRConverter.ToString(dr["BASIS"]);
                sign = VeldeBex.DBValueToCLRConverter.ToString(dr["SIGN"]);
                formula = VeldeBex.DBValueToCLRConverter.ToString(dr["FORMULA"]);
                istax = VeldeBex.DBValueToCLRConverter.ToInt(dr["ISTAX"], 0);
                source = VeldeBex.DBValueToCLRConverter.ToString(dr["SOURCE"]);
                chargeAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CHARGEAMT"], 0);
                chargeAppAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(dr["CHARGEAPPAMT"], 0);
                gstComponent = VeldeBex.DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"]);
                _DAL.InsertGRCAdviceChargeItem(grcAdviceDocId,grcAdviceItemId, displayOrder, chargeId, factor, basis, sign, formula, istax, source, chargeAmt, chargeAppAmt, gstComponent);
            }
        }
    }
}
