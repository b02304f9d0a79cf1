/*
 * Reads goods-receive data from database views and writes it through stored procedures on POSDB.
 * Each reader hands a view name plus the caller's column list, filter and sort order to the
 * inherited GetDataSet. Save writes the document header first, then deletes and re-inserts its
 * item lines, item charges and document charges, and finally updates advice packet statuses and
 * advice item quantities. Delete removes the child rows before the header, resets the affected
 * packets and recalculates the advice document status from the packets that remain. None of the
 * methods opens a transaction itself; each ExecuteNonQuery is issued as a separate call in the
 * order written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.GoodReceive;
using IXLEDEX.Globalization;


namespace IXLEDEX.GoodReceive.DataAccess.SQL
{
    /// <summary>
    /// Implements IGoodReceiveDataAccess on top of DataAccessBaseSQL, which supplies the POSDB
    /// database object and the GetDataSet and GetScalar helpers used throughout.
    /// </summary>
    public class GoodReceiveDataAccess : DataAccessBaseSQL, IGoodReceiveDataAccess
    {
        #region IGoodReceiveDataAccess Members

        /// <summary>
        /// Each reader in this region is a one-line pass-through: it fixes the view name and
        /// forwards columnsToFetch, criteria and sortOrder unchanged, so any null or empty handling
        /// is up to GetDataSet.
        /// </summary>
        public DataSet GetGRCDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_GRCDoc", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetGRCItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_GRCItem", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetAdviceList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_GRCAdviceDoc", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetAdvicePackets(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_GRCAdvicePacket", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetAdviceItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_GRCAdviceItem", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetStockPoints(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_StockPoint", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetUsers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_AppUser", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_DocScheme", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditJournal", columnList, criteria, sortOrder);
        }
        public DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Settlement data comes from the v_POSStlm view rather than one of the GRC views,
            // using the same pass-through pattern.
            return this.GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetGRCAdviceCharge(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCAdviceCharge", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetGRCAdviceChargeItem(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCAdviceChargeItem", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetGRCCharge(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCCharge", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetGRCChargeItem(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCChargeItem", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Saves a whole goods-receive document and returns its id. A GRCDocId above zero updates
        /// that header, and zero or below inserts a new one. After the header, the item and charge
        /// tables are fully replaced rather than merged. Packet status updates depend on the items
        /// table, so items must hold every line that should remain on the document.
        /// </summary>
        public int Save(int GRCDocId, string GRCAdviceDocId, string docNo, DateTime docDate, int receiveStockPointId, int damageStockPointId,
            string remarks, decimal ReceiveAmt, decimal damageAmt, decimal shortExcessAmt, decimal chargeAmt, List<DataRow> deletedPackets, DataTable packets, DataTable items, 
                                    DataTable GRCCharge, DataTable GRCChargeItems, DateTime CreatedOn, int CreatedById, int modifiedBy, DateTime modifiedOn, 
                                        long dataVersion, int docSchemeId, int terminalId)
        {
            string sprocName;
            DbCommand storedProcCommand;
            int returnGRCDocId = 0;
            int returnGRCItemId = 0;

            // The update path sends the modifier fields and the caller's DataVersion. The insert
            // path sends the creation fields, terminal and doc scheme, and registers a NewId
            // output of size 10 that is read after execution.
            if (GRCDocId > 0)
            {
                sprocName = "spGRCDocUpd";
                storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

                POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, GRCDocId);
                POSDB.AddInParameter(storedProcCommand, "LastModifiedById", DbType.Int32, modifiedBy);
                POSDB.AddInParameter(storedProcCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(storedProcCommand, "DataVersion", DbType.Int64, dataVersion);
            }
            else
            {
                sprocName = "spGRCDocIns";
                storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
                POSDB.AddInParameter(storedProcCommand, "CreatedById", DbType.Int32, CreatedById);
                POSDB.AddInParameter(storedProcCommand, "CreatedOn", DbType.DateTime, CreatedOn);
                POSDB.AddInParameter(storedProcCommand, "TerminalId", DbType.Int32, terminalId);
                POSDB.AddInParameter(storedProcCommand, "DocSchemeId", DbType.String, docSchemeId);                
                POSDB.AddOutParameter(storedProcCommand, "NewId", DbType.Int32, 10);
            }
            // Only DocNo is passed through CLRToDBValueConverter.ConvertString. Remarks and
            // GRCAdviceDocId are passed exactly as received.
            POSDB.AddInParameter(storedProcCommand, "DocNo", DbType.String, CLRToDBValueConverter.ConvertString(docNo));
            POSDB.AddInParameter(storedProcCommand, "DocDate", DbType.DateTime, docDate);
            POSDB.AddInParameter(storedProcCommand, "GRCAdviceDocId", DbType.String, GRCAdviceDocId);
            POSDB.AddInParameter(storedProcCommand, "ReceiveStockPointId", DbType.Int32, receiveStockPointId);
            POSDB.AddInParameter(storedProcCommand, "DamageStockPointId", DbType.Int32, damageStockPointId);
            POSDB.AddInParameter(storedProcCommand, "Remarks", DbType.String, remarks);
            POSDB.AddInParameter(storedProcCommand, "ReceiveAmt", DbType.Decimal, ReceiveAmt);
            POSDB.AddInParameter(storedProcCommand, "DamageAmt", DbType.Decimal, damageAmt);
            POSDB.AddInParameter(storedProcCommand, "ShortExcessAmt", DbType.Decimal, shortExcessAmt);
            POSDB.AddInParameter(storedProcCommand, "ChargeAmt", DbType.Decimal, chargeAmt);
            // The header is written before anything else because every child insert below needs
            // the document id that this call settles.
            POSDB.ExecuteNonQuery(storedProcCommand);

            // For an insert, the new id is read from the NewId output. If the procedure leaves it
            // DBNull, ToString gives an empty string and int.Parse throws a FormatException after
            // the header call has already run.
            if (GRCDocId > 0) returnGRCDocId = GRCDocId;
            else returnGRCDocId = int.Parse(POSDB.GetParameterValue(storedProcCommand, "NewId").ToString());

            // Item charges are cleared before item lines, matching the order Delete uses. Both are
            // then rebuilt from the tables passed in, so rows left out of items are removed from
            // the database.
            sprocName = "spGRCChargeItemAllDel";
            storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, returnGRCDocId);
            POSDB.ExecuteNonQuery(storedProcCommand);

            sprocName = "spGRCItemAllDel";
            storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, returnGRCDocId);
            POSDB.ExecuteNonQuery(storedProcCommand);

            // Each item row is inserted as a new line under returnGRCDocId, and spGRCItemins
            // returns a new line id through NewId.
            foreach (DataRow drItem in items.Rows)
            {
                {
                    sprocName = "spGRCItemins";
                    storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

                    POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, returnGRCDocId);
                    POSDB.AddInParameter(storedProcCommand, "GRCAdvicePacketId", DbType.String, drItem["GRCAdvicePacketId"]);
                    POSDB.AddInParameter(storedProcCommand, "GRCAdviceItemId", DbType.String, drItem["GRCAdviceItemId"]);
                    POSDB.AddInParameter(storedProcCommand, "ItemId", DbType.String, drItem["ItemId"]);
                    POSDB.AddInParameter(storedProcCommand, "ReceiveQty", DbType.Decimal, drItem["ReceiveQty"]);
                    POSDB.AddInParameter(storedProcCommand, "DamageQty", DbType.Decimal, drItem["DamageQty"]);
                    POSDB.AddInParameter(storedProcCommand, "ShortExcessQty", DbType.Decimal, drItem["ShortExcessQty"]);
                    POSDB.AddInParameter(storedProcCommand, "Rate", DbType.Decimal, drItem["Rate"]);
                    POSDB.AddInParameter(storedProcCommand, "ReceiveAmt", DbType.Decimal, drItem["ReceiveAmt"]);
                    POSDB.AddInParameter(storedProcCommand, "DamageAmt", DbType.Decimal, drItem["DamageAmt"]);
                    POSDB.AddInParameter(storedProcCommand, "ShortExcessAmt", DbType.Decimal, drItem["ShortExcessAmt"]);
                    POSDB.AddInParameter(storedProcCommand, "LRemarks", DbType.String, drItem["LRemarks"]);
                    POSDB.AddOutParameter(storedProcCommand, "NewId", DbType.Int32, 11);
                    POSDB.ExecuteNonQuery(storedProcCommand);

                    returnGRCItemId = int.Parse(POSDB.GetParameterValue(storedProcCommand, "NewId").ToString());

                    // Charge rows are matched by the item row's own GRCItemId value, not by the id
                    // just returned. For example, an item row with GRCItemId 3 selects the charge
                    // rows whose GRCItemId is '3', and those are inserted under the new id, say
                    // 57. A null GRCItemId becomes an empty string and matches only charge rows
                    // whose GRCItemId is also empty.
                    DataRow[] dtRowsChargeItems = GRCChargeItems.Select("GRCItemId = '" + DBValueToCLRConverter.ToString(drItem["GRCItemId"], "") + "'");

                    foreach (DataRow drChargeItem in dtRowsChargeItems)
                    {
                        sprocName = "spGRCChargeItemIns";
                        storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

                        POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, returnGRCDocId);
                        POSDB.AddInParameter(storedProcCommand, "GRCItemId", DbType.String, returnGRCItemId);
                        POSDB.AddInParameter(storedProcCommand, "ChargeId", DbType.String, drChargeItem["ChargeId"]);
                        POSDB.AddInParameter(storedProcCommand, "Factor", DbType.Decimal, drChargeItem["Factor"]);
                        POSDB.AddInParameter(storedProcCommand, "Basis", DbType.String, drChargeItem["Basis"]);
                        POSDB.AddInParameter(storedProcCommand, "Sign", DbType.String, drChargeItem["Sign"]);
                        POSDB.AddInParameter(storedProcCommand, "Formula", DbType.String, drChargeItem["Formula"]);
                        POSDB.AddInParameter(storedProcCommand, "IsTax", DbType.Int32, drChargeItem["IsTax"]);
                        POSDB.AddInParameter(storedProcCommand, "Source", DbType.String, drChargeItem["Source"]);
                        POSDB.AddInParameter(storedProcCommand, "ChargeAmt", DbType.Decimal, drChargeItem["ChargeAmt"]);
                        POSDB.AddInParameter(storedProcCommand, "ChargeAppAmt", DbType.Decimal, drChargeItem["ChargeAppAmt"]);
                        POSDB.AddInParameter(storedProcCommand, "GSTComponent", DbType.String, drChargeItem["GSTComponent"]);
                        POSDB.AddOutParameter(storedProcCommand, "NewId", DbType.Int32, 11);
                        POSDB.ExecuteNonQuery(storedProcCommand);
                    }
                }
            }

            // Document-level charges are deleted and re-inserted after the items. Every row of
            // GRCCharge is written, with no match against items.
            sprocName = "spGRCChargeAllDel";
            storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

            POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, returnGRCDocId);
            POSDB.ExecuteNonQuery(storedProcCommand);

            foreach (DataRow drGRCCharge in GRCCharge.Rows)
            {
                sprocName = "spGRCChargeIns";
                storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

                POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, returnGRCDocId);
                POSDB.AddInParameter(storedProcCommand, "ChargeId", DbType.String, drGRCCharge["ChargeId"]);
                POSDB.AddInParameter(storedProcCommand, "Factor", DbType.Decimal, drGRCCharge["Factor"]);
                POSDB.AddInParameter(storedProcCommand, "Basis", DbType.String, drGRCCharge["Basis"]);
                POSDB.AddInParameter(storedProcCommand, "Sign", DbType.String, drGRCCharge["Sign"]);
                POSDB.AddInParameter(storedProcCommand, "Formula", DbType.String, drGRCCharge["Formula"]);
                POSDB.AddInParameter(storedProcCommand, "IsTax", DbType.Int32, drGRCCharge["IsTax"]);
                POSDB.AddInParameter(storedProcCommand, "Source", DbType.String, drGRCCharge["Source"]);
                POSDB.AddInParameter(storedProcCommand, "ChargeAmt", DbType.Decimal, drGRCCharge["ChargeAmt"]);
                POSDB.AddInParameter(storedProcCommand, "ChargeAppAmt", DbType.Decimal, drGRCCharge["ChargeAppAmt"]);
                POSDB.AddInParameter(storedProcCommand, "GSTComponent", DbType.String, drGRCCharge["GSTComponent"]);
                POSDB.AddOutParameter(storedProcCommand, "NewId", DbType.Int32, 11);
                POSDB.ExecuteNonQuery(storedProcCommand);
            }

            // Releases packets listed in deletedPackets. A packet that still has a line in items
            // is skipped here and marked received again by the packets loop below.
            foreach (DataRow drDelPacket in deletedPackets)
            {
                // Reads the packet's current DataVersion from the view, doubling single quotes so
                // the id fits inside the quoted filter.
                DataSet aPacket = GetDataSet("v_GRCAdvicePacket", new ColumnList("DataVersion"),
                                            new FilterCriteria("GRCAdvicePacketId = '" + DBValueToCLRConverter.ToString(drDelPacket["GRCAdvicePacketId"], "").Replace("'", "''") + "'"), null);

                string adpPacketId = DBValueToCLRConverter.ToString(drDelPacket["GRCAdvicePacketId"], "");

                // The DataTable.Select filter compares against the raw packet id, and any match
                // means the packet is still in use on this document.
                DataRow[] objRows = items.Select("GRCAdvicePacketId = '" + adpPacketId + "'");

                if (objRows.Length != 0) continue;

                // Status 'U' is written for the released packet. The DataVersion comes from
                // Rows[0], so a packet id missing from the view throws IndexOutOfRangeException,
                // and a null DataVersion is sent as 0.
                sprocName = "spGRCAdvicePacketUpd";
                storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

                POSDB.AddInParameter(storedProcCommand, "GRCAdvicePacketId", DbType.String, adpPacketId);
                POSDB.AddInParameter(storedProcCommand, "Status", DbType.String, 'U');
                POSDB.AddInParameter(storedProcCommand, "DataVersion", DbType.Int64, DBValueToCLRConverter.ToInt64(aPacket.Tables[0].Rows[0]["DataVersion"], 0));
                POSDB.ExecuteNonQuery(storedProcCommand);

                // Loads the released packet's advice items from the database. Each one's
                // ReceiveQty and DamageQty are sent back to spGRCAdviceItemUpd as read, converted
                // to strings, with an empty string for null.
                DataSet advicePackectItems = this.GetAdviceItems(null, 
                                                                new FilterCriteria("GRCAdvicePacketId = '" + adpPacketId.Replace("'", "''") + "'"), null);

                foreach (DataRow drAdvItem in advicePackectItems.Tables[0].Rows)
                {
                    sprocName = "spGRCAdviceItemUpd";
                    storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

                    POSDB.AddInParameter(storedProcCommand, "GRCAdviceItemId", DbType.String, DBValueToCLRConverter.ToString(drAdvItem["GRCAdviceItemId"], ""));
                    POSDB.AddInParameter(storedProcCommand, "ReceiveQty", DbType.Decimal, DBValueToCLRConverter.ToString(drAdvItem["ReceiveQty"], ""));
                    POSDB.AddInParameter(storedProcCommand, "DamageQty", DbType.Decimal, DBValueToCLRConverter.ToString(drAdvItem["DamageQty"], ""));
                    POSDB.ExecuteNonQuery(storedProcCommand);
                }
            }

            // Every row in packets is marked 'R' using its freshly read DataVersion, whether or
            // not it was already received. As with released packets, the DataVersion comes from
            // Rows[0], so a packet id missing from the view throws here too.
            foreach (DataRow drPacket in packets.Rows)
            {
                DataSet aPacket = GetDataSet("v_GRCAdvicePacket", new ColumnList("DataVersion"),
                                            new FilterCriteria("GRCAdvicePacketId = '" + DBValueToCLRConverter.ToString(drPacket["GRCAdvicePacketId"], "").Replace("'", "''") + "'"), null);

                string adpPacketId = DBValueToCLRConverter.ToString(drPacket["GRCAdvicePacketId"], "");

                sprocName = "spGRCAdvicePacketUpd";
                storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

                POSDB.AddInParameter(storedProcCommand, "GRCAdvicePacketId", DbType.String, adpPacketId);
                POSDB.AddInParameter(storedProcCommand, "Status", DbType.String, 'R');
                POSDB.AddInParameter(storedProcCommand, "DataVersion", DbType.Int64, DBValueToCLRConverter.ToInt64(aPacket.Tables[0].Rows[0]["DataVersion"], 0));
                POSDB.ExecuteNonQuery(storedProcCommand);

                // Copies ReceiveQty and DamageQty from this document's item rows onto the matching
                // advice items. A packet with two item rows in items gives two spGRCAdviceItemUpd
                // calls, and a packet with none updates no advice items but is still marked 'R'.
                DataRow[] dtRowsItems = items.Select("GRCAdvicePacketId = '" + adpPacketId + "'");

                foreach (DataRow drItem in dtRowsItems)
                {
                    sprocName = "spGRCAdviceItemUpd";
                    storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

                    POSDB.AddInParameter(storedProcCommand, "GRCAdviceItemId", DbType.String, DBValueToCLRConverter.ToString(drItem["GRCAdviceItemId"], ""));
                    POSDB.AddInParameter(storedProcCommand, "ReceiveQty", DbType.Decimal, drItem["ReceiveQty"]);
                    POSDB.AddInParameter(storedProcCommand, "DamageQty", DbType.Decimal, drItem["DamageQty"]);
                    POSDB.ExecuteNonQuery(storedProcCommand);
                }
            }

            // Returns the caller's id on update or the NewId value on insert.
            return returnGRCDocId;
        }
        /// <summary>
        /// Marks a document closed with status 'C', recording who closed it and when.
        /// </summary>
        public void CloseDocument(int GRCDocId, DateTime closedOn, int closedBy)
        {

            string sprocName = "spGRCDocStatusUpd";
            DbCommand storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

            // The current DataVersion is read first and sent with the status change. The filter
            // concatenates the integer id directly, so no quoting is involved, and a document id
            // not found in v_GRCDoc makes Rows[0] throw.
            DataSet aGRCDoc = GetGRCDocuments(new ColumnList("DataVersion"),
                                                new FilterCriteria("GRCDocId = " + GRCDocId), null);

            POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, GRCDocId);
            POSDB.AddInParameter(storedProcCommand, "Status", DbType.String, 'C');
            POSDB.AddInParameter(storedProcCommand, "ClosedOn", DbType.DateTime, closedOn);
            POSDB.AddInParameter(storedProcCommand, "ClosedById", DbType.Int32, closedBy);
            POSDB.AddInParameter(storedProcCommand, "DataVersion", DbType.Int64, DBValueToCLRConverter.ToInt64(aGRCDoc.Tables[0].Rows[0]["DataVersion"], 0));
            POSDB.ExecuteNonQuery(storedProcCommand);

        }
        /// <summary>
        /// Writes the given status and modifiedOn to the advice document. Unlike the packet and
        /// document updates, it sends no DataVersion, and any status string is passed through
        /// unchecked.
        /// </summary>
        public void UpdateGRCAdviceStatus(string GRCAdviceDocId, string adviceStatus, DateTime modifiedOn)
        {
            string sprocName = "spGRCAdviceDocUpd";
            DbCommand storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

            POSDB.AddInParameter(storedProcCommand, "GRCAdviceDocId", DbType.String, GRCAdviceDocId);
            POSDB.AddInParameter(storedProcCommand, "Status", DbType.String, adviceStatus);
            POSDB.AddInParameter(storedProcCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
            POSDB.ExecuteNonQuery(storedProcCommand);
        }
        /// <summary>
        /// Deletes a goods-receive document and restores its advice document's packet and status
        /// state.
        /// </summary>
        public void Delete(int GRCId)
        {
            string sprocName;
            DbCommand storedProcCommand;

            string GRCAdviceDocID = "";
            string updateAdviceStatus = "";

            // The advice document id and packet ids are read before anything is deleted, because
            // the views will no longer return this document's rows afterwards. A null scalar
            // becomes an empty string.
            GRCAdviceDocID = DBValueToCLRConverter.ToString(GetScalar("v_GRCDoc", new ColumnList("GRCAdviceDocId"),
                                            new FilterCriteria("GRCDocId=" + GRCId)), "");

            // Putting DISTINCT into the column list returns each packet once, however many item
            // lines refer to it.
            DataSet dsItems = GetGRCItems(new ColumnList("DISTINCT GRCAdvicePacketId"), new FilterCriteria("GRCDocId = " + GRCId), null);

            // Item charges, item lines, document charges and then the header are deleted in that
            // order, so the header goes last.
            sprocName = "spGRCChargeItemAllDel";
            storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, GRCId);
            POSDB.ExecuteNonQuery(storedProcCommand);


            sprocName = "spGRCItemAllDel";
            storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, GRCId);
            POSDB.ExecuteNonQuery(storedProcCommand);

            sprocName = "spGRCChargeAllDel";
            storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

            POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, GRCId);
            POSDB.ExecuteNonQuery(storedProcCommand);

            sprocName = "spGRCDocDel";
            storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

            POSDB.AddInParameter(storedProcCommand, "GRCDocId", DbType.Int32, GRCId);
            POSDB.ExecuteNonQuery(storedProcCommand);

            // Each packet that had lines on the deleted document is set back to 'U' with its
            // current DataVersion. A packet id missing from the view makes Rows[0] throw.
            foreach (DataRow drItem in dsItems.Tables[0].Rows)
            {
                DataSet aPacket = GetDataSet("v_GRCAdvicePacket", new ColumnList("DataVersion"),
                                             new FilterCriteria("GRCAdvicePacketId = '" + DBValueToCLRConverter.ToString(drItem["GRCAdvicePacketId"], "").Replace("'", "''") + "'"), null);

                sprocName = "spGRCAdvicePacketUpd";
                storedProcCommand = POSDB.GetStoredProcCommand(sprocName);

                POSDB.AddInParameter(storedProcCommand, "GRCAdvicePacketId", DbType.String, drItem["GRCAdvicePacketId"]);
                POSDB.AddInParameter(storedProcCommand, "Status", DbType.String, 'U');
                POSDB.AddInParameter(storedProcCommand, "DataVersion", DbType.Int64, DBValueToCLRConverter.ToInt64(aPacket.Tables[0].Rows[0]["DataVersion"], 0));
                POSDB.ExecuteNonQuery(storedProcCommand);
            }

            // Counts the advice document's packets still received ('R') and still pending ('U') to
            // choose its new status.
            DataSet dsRemaningPackets, dsPendAdvicePackets;

            dsRemaningPackets = GetAdvicePackets(new ColumnList("GRCAdvicePacketId"),
                                    new FilterCriteria("GRCAdviceDocId = '" + GRCAdviceDocID.Replace("'", "''") + "' AND Status = 'R'"), null);
            dsPendAdvicePackets = GetAdvicePackets(new ColumnList("GRCAdvicePacketId"),
                                    new FilterCriteria("GRCAdviceDocId = '" + GRCAdviceDocID.Replace("'", "''") + "' AND Status = 'U'"), null);

            // No 'U' packets gives "T", no 'R' packets gives "N", and a mix gives "P". For
            // example, packets A at 'U' and B at 'R' give "P", while A and B both at 'U' give "N".
            // Because the loop above has just set this document's packets to 'U', "T" arises only
            // when none of them belong to this advice document.
            if (dsPendAdvicePackets.Tables[0].Rows.Count == 0)
                updateAdviceStatus = "T";
            else if (dsRemaningPackets.Tables[0].Rows.Count == 0)
                updateAdviceStatus = "N";
            else
                updateAdviceStatus = "P";

            // The modification time comes from VeldeBex.AppContext.CurrentDate rather than from a
            // parameter.
            this.UpdateGRCAdviceStatus(GRCAdviceDocID, updateAdviceStatus, VeldeBex.AppContext.CurrentDate);
        }
        #endregion

        /// <summary>
        /// Sits outside the IGoodReceiveDataAccess region and runs sfChkAdvPktStatusCheck for one
        /// advice document. Nothing is read back from the call.
        /// </summary>
        public void ChkAdvPktStatusCheck(string GRCAdviceDocId)
        {
            string sprocName = "sfChkAdvPktStatusCheck";
            DbCommand storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "GRCAdviceDocId", DbType.String, GRCAdviceDocId);
            POSDB.ExecuteNonQuery(storedProcCommand);
        }
    }
}
