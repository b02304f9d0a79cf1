/*
 * Takes an auto-transfer event's data set and writes its GRC advice documents, packets, items,
 * values and charges, plus division, section, department, article, item and item price records,
 * through the data access object resolved from the Unity container. HandleEvent first calls
 * DeleteGrcAdviceDocIfExists. That method looks up each incoming document id in the store and
 * strips any document already there, along with its child rows, from the in-memory data set. The
 * remaining tables are then passed one by one to private methods. Each method reads row columns
 * into typed values and makes one DAL call per row, or one bulk call per table. The logger's
 * indent level is raised for the run and lowered again in a finally block.
 */
using System.Collections.Generic;
using Common.DataSync.Business;
using Common.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex;
using System;
using System.Data;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXAutoTransferHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Set once in the constructor and used for the duplicate lookup and for every write; all
        /// database access in this handler goes through it.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXAutoTransferHandler()
        {
            // Resolved from the shared Unity container at construction, so the
            // IDataSyncEventHandlerDataAccess registration must exist before the handler is
            // created; if it is missing, creating the handler fails, not handling an event.
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Removes from dxEvent.Data every GRCAdviceDoc row whose id the store already holds,
        /// together with rows of the same id in GRCAdviceItem, GRCAdviceCharge,
        /// GRCAdviceChargeItem, GRCAdvicePacket and GRCAdviceValue, so the writes that follow only
        /// see documents not yet stored. It works in two passes, collecting ids first and deleting
        /// afterwards, so the GRCAdviceDoc table is not changed while its rows are being
        /// enumerated. All six tables must be present in the data set.
        /// </summary>
        public void DeleteGrcAdviceDocIfExists(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Delete if data with GrcAdviceDocId already exists
                DataTable grcAdviceIds = dxEvent.Data.Tables["GRCAdviceDoc"];
                string grcAdviceDocId = string.Empty;
                List<string> grcAdviceIdsToDelete = new List<string>();
                DataSet data = new DataSet();
                // One DAL lookup per incoming document row; an empty GRCAdviceDoc table leaves the
                // delete list empty and the data set untouched.
                foreach (DataRow row in grcAdviceIds.Rows)
                {
                    grcAdviceDocId = DBValueToCLRConverter.ToString(row["GRCADVICEDOCID"], "");
                    data = _DAL.GetGRCAdviceDoc(grcAdviceDocId);
                    
                    // A non-empty first result table means the id is already stored. An id that
                    // occurs twice in the incoming rows is added twice, and on its second turn the
                    // delete loops simply find no matching rows left.
                    if (data.Tables[0].Rows.Count > 0)
                    {
                        Logger.Log(LOG_SEVERITY.DEBUG, string.Format("GRCAdviceDocId = " + grcAdviceDocId + " is DUPLICATE."), true);
                        grcAdviceIdsToDelete.Add(grcAdviceDocId);
                    }
                }

                foreach (string grcAdviceId in grcAdviceIdsToDelete)
                {
                    //Delete GrcAdviceDoc
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleting from GRCAdviceDoc for GRCAdviceDocId: " + grcAdviceId), true);
                    // Walks backward so that removing or marking a row never shifts the index of a
                    // row not yet visited; rows in the Added state leave the collection at once on
                    // Delete, while other rows are only marked Deleted.
                    for (int i = dxEvent.Data.Tables["GRCAdviceDoc"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow grcAdviceRow = dxEvent.Data.Tables["GRCAdviceDoc"].Rows[i];
                        //Delete
                        if (grcAdviceRow["GRCADVICEDOCID"].ToString() == grcAdviceId)
                            grcAdviceRow.Delete();
                    }
                    // AcceptChanges drops the rows marked Deleted from the collection, so later
                    // loops and the writes in HandleEvent never read fields of a deleted row,
                    // which ADO.NET rejects with an exception; it also resets every remaining row
                    // to Unchanged.
                    dxEvent.Data.Tables["GRCAdviceDoc"].AcceptChanges();
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleted."), true);

                    //Delete GrcAdviceItem
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleting from GRCAdviceItem for GRCAdviceDocId: " + grcAdviceId), true);
                    for (int i = dxEvent.Data.Tables["GRCAdviceItem"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow grcAdviceRow = dxEvent.Data.Tables["GRCAdviceItem"].Rows[i];
                        //Delete
                        if (grcAdviceRow["GRCADVICEDOCID"].ToString() == grcAdviceId)
                            grcAdviceRow.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdviceItem"].AcceptChanges();
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleted."), true);

                    //Delete GrcAdviceCharge
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleting from GRCAdviceCharge for GRCAdviceDocId: " + grcAdviceId), true);
                    for (int i = dxEvent.Data.Tables["GRCAdviceCharge"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow grcAdviceRow = dxEvent.Data.Tables["GRCAdviceCharge"].Rows[i];
                        //Delete
                        if (grcAdviceRow["GRCAdviceDocId"].ToString() == grcAdviceId)
                            grcAdviceRow.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdviceCharge"].AcceptChanges();
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleted."), true);

                    //Delete GrcAdviceChargeItem
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleting from GRCAdviceChargeItem for GRCAdviceDocId: " + grcAdviceId), true);
                    for (int i = dxEvent.Data.Tables["GRCAdviceChargeItem"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow grcAdviceRow = dxEvent.Data.Tables["GRCAdviceChargeItem"].Rows[i];
                        //Delete
                        if (grcAdviceRow["GRCAdviceDocId"].ToString() == grcAdviceId)
                            grcAdviceRow.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdviceChargeItem"].AcceptChanges();
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleted."), true);

                    //Delete GrcAdvicePacket
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleting from GRCAdvicePacket for GRCAdviceDocId: " + grcAdviceId), true);
                    for (int i = dxEvent.Data.Tables["GRCAdvicePacket"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow grcAdviceRow = dxEvent.Data.Tables["GRCAdvicePacket"].Rows[i];
                        //Delete
                        if (grcAdviceRow["GRCAdviceDocId"].ToString() == grcAdviceId)
                            grcAdviceRow.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdvicePacket"].AcceptChanges();
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleted."), true);

                    //Delete GrcAdviceValue
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleting from GRCAdviceValue for GRCAdviceDocId: " + grcAdviceId), true);
                    for (int i = dxEvent.Data.Tables["GRCAdviceValue"].Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow grcAdviceRow = dxEvent.Data.Tables["GRCAdviceValue"].Rows[i];
                        //Delete
                        if (grcAdviceRow["GRCAdviceDocId"].ToString() == grcAdviceId)
                            grcAdviceRow.Delete();
                    }
                    dxEvent.Data.Tables["GRCAdviceValue"].AcceptChanges();
                    Logger.Log(LOG_SEVERITY.DEBUG, string.Format("Deleted."), true);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and passed on, so the handler does not go on to insert
                // whatever is left in the data set, including duplicates not yet removed.
                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("ERROR during deleting existing GrcAdviceDoc, Message: " + ex.Message), true);
                throw;
            }
        }
        
        /// <summary>
        /// Runs once per event: raise the log indent, remove documents the store already holds,
        /// then write the tables in a fixed order. Every table named below must exist in
        /// dxEvent.Data, since each log line reads its Rows.Count before the write. An exception in
        /// any step skips the remaining steps and propagates once the indent is restored; nothing
        /// in this method undoes writes made by earlier steps.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds;
            ILogger savLogger;
            int savIndentLevel;
            try
            {
                // The indent is raised before any work, and the finally block lowers it by one, so
                // log lines from the steps below are nested only for this event.
                savLogger = this.Logger; savIndentLevel = savLogger.IndentLevel; savLogger.IndentLevel = savIndentLevel + 1;
                // Must come before the writes: it edits the same data set that ds refers to,
                // removing stored documents and their child rows.
                DeleteGrcAdviceDocIfExists(dxEvent);
                
                ds = dxEvent.Data;

                // Row counts logged from here on are taken after the duplicate removal, so they
                // can be lower than the counts that arrived with the event.
                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating GRC Advice Doc. Records = {0}...", ds.Tables["GRCAdviceDoc"].Rows.Count), true);
                // Each table is written after the tables whose ids its rows carry: packets carry
                // GRCADVICEDOCID, sections DIVISIONID, departments SECTIONID, advice items
                // GRCADVICEDOCID, GRCADVICEPACKETID and ITEMID, and charge items GRCADVICEITEMID.
                UpdateGRCAdviceDoc(ds.Tables["GRCAdviceDoc"], dxEvent.DXReceiveInfo.DxReceiveId);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating GRC Advice Packet. Records = {0}...", ds.Tables["GRCAdvicePacket"].Rows.Count), true);
                UpdateGRCAdvicePacket(ds.Tables["GRCAdvicePacket"]);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating Division. Records = {0}...", ds.Tables["Division"].Rows.Count), true);
                UpdateDivision(ds.Tables["Division"]);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating Section. Records = {0}...", ds.Tables["Section"].Rows.Count), true);
                UpdateSection(ds.Tables["Section"]);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating Department. Records = {0}...", ds.Tables["Department"].Rows.Count), true);
                UpdateDepartment(ds.Tables["Department"]);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler : Updating Section. Records = {0}...", ds.Tables["Article"].Rows.Count), true);
                // Article, Item and ItemPrice each go to the DAL as a whole table in one call,
                // rather than row by row like the other tables.
                UpsertArticleInBulk(ds.Tables["Article"]);
                
                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating Item. Records = {0}...", ds.Tables["Item"].Rows.Count), true);
                UpdateItemInBulk(ds.Tables["Item"]);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler:Upserting/Extinct ItemPrice in bulk. Records = {0}...", ds.Tables["ItemPrice"].Rows.Count), true);
                UpsertItemPriceInBulk(ds.Tables["ItemPrice"]);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating GRC Advice Item. Records = {0}...", ds.Tables["GRCAdviceItem"].Rows.Count), true);
                UpdateGRCAdviceItem(ds.Tables["GRCAdviceItem"]);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating GRC Advice Value. Records = {0}...", ds.Tables["GRCAdviceValue"].Rows.Count), true);
                UpdateGRCAdviceValue(ds.Tables["GRCAdviceValue"]);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating Advice Charge. Records = {0}...", ds.Tables["GRCAdviceCharge"].Rows.Count), true);
                // Charges go through insert calls, not upserts; rows belonging to documents
                // already in the store were removed from the data set above.
                InsertGRCAdviceCharge(ds.Tables["GRCAdviceCharge"]);

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXAutoTransferHandler: Updating Advice Charge Item. Records = {0}...", ds.Tables["GRCAdviceChargeItem"].Rows.Count), true);
                InsertGRCAdviceChargeItem(ds.Tables["GRCAdviceChargeItem"]);
            }
            finally
            {
                // Reads the logger again and lowers its current level by one, undoing the raise at
                // the top whether or not the steps succeeded.
                savLogger = this.Logger; savIndentLevel = savLogger.IndentLevel; savLogger.IndentLevel = savIndentLevel - 1;
            }
        }
        /// <summary>
        /// Inserts each document row through the DAL. The current application date is read once
        /// before the loop, so all rows in one call share the same created and last-update stamps
        /// and the same fallback for a missing DOCDATE.
        /// </summary>
        private void UpdateGRCAdviceDoc(DataTable grcAdviceDoc, int dxReceiveId)
        {
            if (grcAdviceDoc == null) return;
            string grcAdviceDocId = string.Empty;
            string docNo = string.Empty;
            DateTime docDT = AppContext.CurrentDate;
            DateTime docDate;
            string storeReplNSourceId = string.Empty;
            string remarks = string.Empty;
            string isSent = string.Empty;
            int transitDays = 0;
            DateTime? dueDate = null;            
            decimal netAmt = 0.0M;
            DateTime createdDateTime = docDT;
            DateTime lastUpdateDateTime = docDT;
            // The locals are declared outside the loop, but each one is reassigned for every row,
            // so no value carries over from the previous row.
            foreach (DataRow dr in grcAdviceDoc.Rows)
            {
                grcAdviceDocId = DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                docNo = DBValueToCLRConverter.ToString(dr["DOCNO"], "");
                docDate = DBValueToCLRConverter.ToDateTime(dr["DOCDATE"], docDT); 
                storeReplNSourceId = DBValueToCLRConverter.ToString(dr["STOREREPLNSOURCEID"], "");
                remarks = DBValueToCLRConverter.ToString(dr["REMARKS"], "");
                // Every document is inserted with isSent set to N; no sent flag is read from the
                // incoming row.
                isSent = "N"; 
                transitDays = DBValueToCLRConverter.ToInt(dr["TRANSITDAYS"], 0);
                // Read as a nullable date with no fallback, unlike DOCDATE, which falls back to
                // the current application date.
                dueDate = DBValueToCLRConverter.ToNullableDateTime(dr["DUEDATE"]);
                netAmt = DBValueToCLRConverter.ToDecimal(dr["NETAMT"], 0);

                _DAL.InsertGRCAdviceDoc(grcAdviceDocId, docNo, docDate, storeReplNSourceId, remarks, isSent, transitDays, dueDate, netAmt, createdDateTime, lastUpdateDateTime);

            }
        }
        /// <summary>
        /// Inserts each advice item row; the amounts and rates are read as nullable decimals and
        /// passed on as such, with no zero fallback.
        /// </summary>
        private void UpdateGRCAdviceItem(DataTable grcAdviceItem)
        {
            if (grcAdviceItem == null) return;
            string grcAdviceItemId = string.Empty;
            string grcAdviceDocId = string.Empty;
            string grcAdvicePacketId = string.Empty;
            string itemId = string.Empty;
            decimal? sendQty = 0.0M;
            decimal? receivedQty = 0.0M;
            decimal? receivedDamageQty = 0.0M;
            decimal? adviceRate = 0.0M;
            decimal? adviceAmt = 0.0M;
            decimal? adviceEffAmt = 0.0M;
            decimal? adviceChgAmt = 0.0M;
            decimal? adviceTaxAmt = 0.0M;
            decimal? adviceEffRate = 0.0M;
            string lReMarks = string.Empty;
            foreach (DataRow dr in grcAdviceItem.Rows)
            {
                grcAdviceItemId = DBValueToCLRConverter.ToString(dr["GRCADVICEITEMID"], "");
                grcAdviceDocId = DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                grcAdvicePacketId = DBValueToCLRConverter.ToString(dr["GRCADVICEPACKETID"], "");
                itemId = DBValueToCLRConverter.ToString(dr["ITEMID"], "");
                sendQty = DBValueToCLRConverter.ToNullableDecimal(dr["SENDQTY"]);
                // Received and damaged quantities are always sent as null for each item; the
                // incoming row is not read for them.
                receivedQty = null;
                receivedDamageQty = null; ;
                adviceRate = DBValueToCLRConverter.ToNullableDecimal(dr["ADVICERATE"]);
                adviceAmt = DBValueToCLRConverter.ToNullableDecimal(dr["ADVICEAMT"]);
                adviceEffAmt = DBValueToCLRConverter.ToNullableDecimal(dr["ADVICEEFFAMT"]);
                adviceChgAmt = DBValueToCLRConverter.ToNullableDecimal(dr["ADVICECHGAMT"]);
                adviceTaxAmt = DBValueToCLRConverter.ToNullableDecimal(dr["ADVICETAXAMT"]);
                adviceEffRate = DBValueToCLRConverter.ToNullableDecimal(dr["ADVICEEFFRATE"]);
                lReMarks = DBValueToCLRConverter.ToString(dr["LREMARKS"], "");

                _DAL.InsertGRCAdviceItem(grcAdviceItemId, grcAdviceDocId, grcAdvicePacketId, itemId, sendQty, receivedQty, receivedDamageQty, adviceRate,
                    adviceAmt, adviceEffAmt, adviceChgAmt, adviceTaxAmt, adviceEffRate, lReMarks);
            }
        }
        /// <summary>
        /// Inserts each packet row with one DAL call; packets are written before advice items,
        /// whose rows carry GRCADVICEPACKETID.
        /// </summary>
        private void UpdateGRCAdvicePacket(DataTable grcAdvicePacket)
        {
            string grcAdvicePacketId = string.Empty;
            string grcAdviceDocId = string.Empty;
            string packetNo = string.Empty;
            string packetDocNo = string.Empty;
            string srcdocID = string.Empty;
            foreach (DataRow dr in grcAdvicePacket.Rows)
            {
                grcAdvicePacketId = DBValueToCLRConverter.ToString(dr["GRCADVICEPACKETID"], "");
                grcAdviceDocId = DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                packetNo = DBValueToCLRConverter.ToString(dr["PACKETNO"], "");
                packetDocNo = DBValueToCLRConverter.ToString(dr["PACKETDOCNO"], "");
                // Every packet is inserted with source U; the incoming row is not read for this
                // value.
                srcdocID = "U";

                _DAL.InsertGRCAdvicePacket(grcAdvicePacketId, grcAdviceDocId, packetNo, packetDocNo, srcdocID);
            }
        }
        /// <summary>
        /// Inserts each value row of a document, keyed by GRCADVICEDOCID; DISPLAYORDER, VALUE and
        /// ISTOTAL are read with 0 as the converter default.
        /// </summary>
        private void UpdateGRCAdviceValue(DataTable grcAdviceValue)
        {
            string grcAdviceDocId = string.Empty;
            int displayOrder = 0;
            string particulars = string.Empty;
            decimal value = 0.0M;
            int isTotal = 0;
            foreach (DataRow dr in grcAdviceValue.Rows)
            {
                grcAdviceDocId = DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                particulars = DBValueToCLRConverter.ToString(dr["PARTICULARS"], "");
                value = DBValueToCLRConverter.ToDecimal(dr["VALUE"], 0);
                isTotal = DBValueToCLRConverter.ToInt(dr["ISTOTAL"], 0);

                _DAL.InsertGRCAdviceValue(grcAdviceDocId, displayOrder, particulars, value, isTotal);
            }
        }
        /// <summary>
        /// Hands each division row to UpsertDivision, one call per row; divisions are written
        /// before sections, whose rows carry DIVISIONID.
        /// </summary>
        private void UpdateDivision(DataTable division)
        {
            string divisionId = string.Empty; 
            string name = string.Empty; 
            string alias = string.Empty; 
            int displayorder = 0;
            DateTime createdDateTime = AppContext.CurrentDate; 

            foreach (DataRow dr in division.Rows)
            {
                divisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"], ""); 
                name = DBValueToCLRConverter.ToString(dr["NAME"], ""); 
                alias = DBValueToCLRConverter.ToString(dr["ALIAS"], ""); 
                displayorder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);

                _DAL.UpsertDivision(divisionId, name, alias, displayorder);
            }
        }
        /// <summary>
        /// Hands each section row to UpsertSection, one call per row; sections are written before
        /// departments, whose rows carry SECTIONID.
        /// </summary>
        private void UpdateSection(DataTable section)
        {
            string sectionId = string.Empty;
            string name = string.Empty; 
            string alias = string.Empty; 
            string divisionId = string.Empty; 
            int displayorder = 0;
            DateTime createdDateTime = AppContext.CurrentDate;
            foreach (DataRow dr in section.Rows)
            {
                sectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"], ""); 
                name = DBValueToCLRConverter.ToString(dr["NAME"], ""); 
                alias = DBValueToCLRConverter.ToString(dr["ALIAS"], ""); 
                divisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                displayorder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);

                _DAL.UpsertSection(sectionId, name, alias, divisionId, displayorder);
            }
        }
        /// <summary>
        /// Hands each department row to UpsertDepartment, one call per row; besides the hierarchy
        /// fields it also passes IMG_CONVENTION.
        /// </summary>
        private void UpdateDepartment(DataTable department)
        {
            string departmentId = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            string sectionId = string.Empty; 
            int displayorder = 0;
            string imgConvention = string.Empty;
            DateTime createdDateTime = AppContext.CurrentDate;
            foreach (DataRow dr in department.Rows)
            {
                departmentId = DBValueToCLRConverter.ToString(dr["DEPARTMENTID"], ""); 
                name = DBValueToCLRConverter.ToString(dr["NAME"], ""); 
                alias = DBValueToCLRConverter.ToString(dr["ALIAS"], ""); 
                sectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"], ""); 
                displayorder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                imgConvention = DBValueToCLRConverter.ToString(dr["IMG_CONVENTION"], "");

                _DAL.UpsertDepartment(departmentId, name, alias, sectionId, displayorder, imgConvention);
            }
        }
        /// <summary>
        /// Skips the DAL call when the table has no rows; the table itself must not be null, as
        /// Rows is read first.
        /// </summary>
        private void UpsertArticleInBulk(DataTable article)
        {
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }
        private void UpsertItemPriceInBulk(DataTable itemPrice)
        {
            if (itemPrice.Rows.Count > 0)
                _DAL.UpsertItemPriceInBulk(itemPrice);
        }
        private void UpdateItemInBulk(DataTable item)
        {
            if (item.Rows.Count > 0)
                _DAL.UpsertItemInBulk(item);
        }
        /// <summary>
        /// Inserts each document-level charge row; the columns match those of charge items apart
        /// from GRCADVICEITEMID.
        /// </summary>
        private void InsertGRCAdviceCharge(DataTable GRCAdviceCharge)
        {
            string GRCAdviceDocId = string.Empty;
            int displayOrder = 0;
            string chargeID = string.Empty;
            decimal factor = 0.0M;
            string basis = string.Empty;
            string sign = string.Empty;
            string formula = string.Empty;
            int isTax = 0;
            string source = string.Empty;
            decimal chargeAmt = 0.0M;
            decimal chargeAppAmt = 0.0M;
            string gstComponent = string.Empty;
            foreach (DataRow dr in GRCAdviceCharge.Rows)
            {
                GRCAdviceDocId = DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                chargeID = DBValueToCLRConverter.ToString(dr["CHARGEID"], "");
                factor = DBValueToCLRConverter.ToDecimal(dr["FACTOR"], 0);
                basis = DBValueToCLRConverter.ToString(dr["BASIS"], "");
                sign = DBValueToCLRConverter.ToString(dr["SIGN"], "");
                formula = DBValueToCLRConverter.ToString(dr["FORMULA"], "");
                isTax = DBValueToCLRConverter.ToInt(dr["ISTAX"], 0);
                source = DBValueToCLRConverter.ToString(dr["SOURCE"], "");
                chargeAmt = DBValueToCLRConverter.ToDecimal(dr["CHARGEAMT"], 0);
                chargeAppAmt = DBValueToCLRConverter.ToDecimal(dr["CHARGEAPPAMT"], 0);
                gstComponent = DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"],"");

                _DAL.InsertGRCAdviceCharge(GRCAdviceDocId, displayOrder, chargeID, factor, basis, sign, formula, isTax, source, chargeAmt, chargeAppAmt,gstComponent);
            }
        }
        /// <summary>
        /// Inserts each item-level charge row, keyed by both document and item id; it runs last,
        /// after the advice items it refers to.
        /// </summary>
        private void InsertGRCAdviceChargeItem(DataTable GRCAdviceChargeItem)
        {
            string GRCAdviceDocId = string.Empty;
            string GRCAdviceItemId = string.Empty;
            int displayOrder = 0;
            string chargeID = string.Empty;
            decimal factor = 0.0M;
            string basis = string.Empty;
            string sign = string.Empty;
            string formula = string.Empty;
            int isTax = 0;
            string source = string.Empty;
            decimal chargeAmt = 0.0M;
            decimal chargeAppAmt = 0.0M;
            string gstComponent = string.Empty;
            foreach (DataRow dr in GRCAdviceChargeItem.Rows)
            {
                GRCAdviceDocId = DBValueToCLRConverter.ToString(dr["GRCADVICEDOCID"], "");
                GRCAdviceItemId = DBValueToCLRConverter.ToString(dr["GRCADVICEITEMID"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                chargeID = DBValueToCLRConverter.ToString(dr["CHARGEID"], "");
                factor = DBValueToCLRConverter.ToDecimal(dr["FACTOR"], 0);
                basis = DBValueToCLRConverter.ToString(dr["BASIS"], "");
                sign = DBValueToCLRConverter.ToString(dr["SIGN"], "");
                formula = DBValueToCLRConverter.ToString(dr["FORMULA"], "");
                isTax = DBValueToCLRConverter.ToInt(dr["ISTAX"], 0);
                source = DBValueToCLRConverter.ToString(dr["SOURCE"], "");
                chargeAmt = DBValueToCLRConverter.ToDecimal(dr["CHARGEAMT"], 0);
                chargeAppAmt = DBValueToCLRConverter.ToDecimal(dr["CHARGEAPPAMT"], 0);
                gstComponent = DBValueToCLRConverter.ToString(dr["GSTCOMPONENT"], "");

                _DAL.InsertGRCAdviceChargeItem(GRCAdviceDocId, GRCAdviceItemId, displayOrder, chargeID, factor, basis, sign, formula, isTax, source, chargeAmt, chargeAppAmt,gstComponent);
            }
        }
        
    }
}
