/*
 * Reads and writes packet documents and their item lines in the POS database. Most read methods
 * pass the caller's column list, filter and sort order to the inherited GetDataSet against a fixed
 * view name, while a few build raw SQL text. Writes go through stored procedures on POSDB: Save
 * creates or updates the header and then rewrites its items, and CloseDocument and VoidDocument
 * first read the document's current DataVersion and pass it back to their procedure. VoidDocument
 * also voids each advice-linked item line after the header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types.Packet;
using NPOS.Types.Inventory;

namespace IXLEDEX.Packet.DataAccess.SQL
{
    /// <summary>
    /// Reads use views named v_*, and writes use stored procedures named sp*, so column names in
    /// filters must match the view being queried.
    /// </summary>
    public class PacketDataAccess : DataAccessBaseSQL, IPacketDataAccess
    {
        public DataSet GetPacketDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PacketDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPacketItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PacketItem", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetItems(bool useCachedData, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet dsItems = null;
            // When cached data is requested, the column list, criteria and sort order are ignored
            // and the whole cached DataSet is returned as stored.
            if (useCachedData)
            {
                // A missing "ItemCache" entry raises a DALException with a localized message
                // instead of falling back to the database, so the cache must be loaded before any
                // cached read.
                if (!CacheManager.Instance.IsInCache("ItemCache"))
                {
                    throw (new DALException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("ItemMaster_ItemNotLoaded"))));
                }
                dsItems = (DataSet)CacheManager.Instance.GetFromCache("ItemCache");
            }
            else
            {
                dsItems = GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
               
            }
            return dsItems;
        }

        /// <summary>
        /// Returns the advice line that the replenishment history records as the last one for this
        /// item and replenishment source, joined through LastGRCAdviceItemId, with its AdviceRate.
        /// Both ids are embedded as quoted literals after escaping.
        /// </summary>
        public DataSet GetItemRateFromLastAdvice(string itemId, string replenishmentSourceId)
        {
            string query = string.Format("SELECT gai.GRCAdviceItemId, gai.AdviceRate " +
                            "FROM v_GRCAdviceItem gai, ItemReplnHistory irh WHERE " +
                            "gai.GRCAdviceItemId = irh.LastGRCAdviceItemId AND irh.StoreReplnSourceId = '{0}' and  irh.ItemId = '{1}'",
                            EscapeSqlLiteral(replenishmentSourceId), EscapeSqlLiteral(itemId));

            return GetDataSet(query);
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one quoted SQL literal, and turns
        /// null into an empty string. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        public DataSet GetGRCAdviceItem(int grcAdviceItemId)
        {
            // The integer id is appended to the filter text directly, so GRCAdviceItemId = 42 is
            // the resulting criteria for id 42.
            return GetDataSet("v_GRCAdviceItem", null, new FilterCriteria("GRCAdviceItemId = " + grcAdviceItemId), null);
        }

        public DataSet GetStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Store", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetStockPoints(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_StockPoint", columnList, criteria, sortOrder);
        }

        public DataSet GetDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_DocScheme", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetUsers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AppUser", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditJournal", columnList, criteria, sortOrder);
        }

        public DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// A positive packetDocId updates that document and reuses its id, while zero or a negative
        /// value inserts a new one. Item rows that fail to insert do not stop the loop or undo the
        /// header: they are reported through failedRows, keyed by the row's SerialNo.
        /// </summary>
        public int Save(int packetDocId, string packetNo, DateTime packetDate, int outStockPointId, int inStockPointId,
                            string ReplSourceId, string packetCreationMode, string remarks, DataTable Items, DateTime CreatedOn, int CreatedById,
                            int modifiedBy, DateTime modifiedOn, long dataVersion, int docSchemeId, int terminalId, out Dictionary<int, string> failedRows)
        {
            string SPName;
            DbCommand dbCmd;
            int packetId = 0;
            int packetItemId = 0;
            failedRows = new Dictionary<int, string>();

            // The update path sends DataVersion for the procedure's version check and always
            // passes null for GRTDocId. Creator, terminal and doc scheme are sent only on insert.
            if (packetDocId > 0)
            {
                SPName = "spPacketDocUpd";
                dbCmd = POSDB.GetStoredProcCommand(SPName);
                POSDB.AddInParameter(dbCmd, "PacketDocId", DbType.Int32, packetDocId);
                POSDB.AddInParameter(dbCmd, "LastModifiedById", DbType.Int32, modifiedBy);
                POSDB.AddInParameter(dbCmd, "LastModifiedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(dbCmd, "DataVersion", DbType.Int64, dataVersion);
                POSDB.AddInParameter(dbCmd, "GRTDocId", DbType.Int32, null);
            }
            else
            {
                SPName = "spPacketDocIns";
                dbCmd = POSDB.GetStoredProcCommand(SPName);
                POSDB.AddInParameter(dbCmd, "CreatedById", DbType.Int32, CreatedById);
                POSDB.AddInParameter(dbCmd, "CreatedOn", DbType.DateTime, CreatedOn);
                POSDB.AddInParameter(dbCmd, "TerminalId", DbType.Int32, terminalId);
                POSDB.AddInParameter(dbCmd, "DocSchemeId", DbType.String, docSchemeId);
               
                // The stored procedure writes the new document id into this output parameter, and
                // it is read back after execution.
                POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);

            }
            POSDB.AddInParameter(dbCmd, "PacketNo", DbType.String, CLRToDBValueConverter.ConvertString(packetNo));
            POSDB.AddInParameter(dbCmd, "PacketDate", DbType.DateTime, packetDate);
            POSDB.AddInParameter(dbCmd, "InStockPointId", DbType.Int32, inStockPointId);
            POSDB.AddInParameter(dbCmd, "OutStockPointId", DbType.Int32, outStockPointId);
            POSDB.AddInParameter(dbCmd, "StoreReplnSourceId", DbType.String, CLRToDBValueConverter.ConvertString(ReplSourceId));
            POSDB.AddInParameter(dbCmd, "PacketCreationMode", DbType.String, CLRToDBValueConverter.ConvertString(packetCreationMode));
            POSDB.AddInParameter(dbCmd, "Remarks", DbType.String, remarks);

            // The header is written first, because the item inserts below need the packet id. For
            // a new document that id only exists after this call.
            POSDB.ExecuteNonQuery(dbCmd);

            if (packetDocId > 0)
                packetId = packetDocId;
            else
                packetId = int.Parse(POSDB.GetParameterValue(dbCmd, "NewId").ToString());


            // On update, every existing item line is bulk-deleted and the full Items table is
            // inserted again, so Items must hold the complete item list, not just the changes.
            if (packetDocId > 0)
            {
                SPName = "spPacketItemBulkDel";
                dbCmd = POSDB.GetStoredProcCommand(SPName);
                POSDB.AddInParameter(dbCmd, "PacketDocId", DbType.Int32, packetDocId);
                POSDB.ExecuteNonQuery(dbCmd);
            }

            #region Insert packet items

            // Each row needs ItemId, Qty, GRTAdviceDocId, GRTAdviceItemId and SerialNo columns. A
            // missing column throws inside the try block, so that row is recorded as failed.
            foreach (DataRow dr in Items.Rows)
            {
                try
                {
                    SPName = "spPacketItemIns";
                    dbCmd = POSDB.GetStoredProcCommand(SPName);
                    POSDB.AddInParameter(dbCmd, "PacketDocId", DbType.Int32, packetId);
                    POSDB.AddInParameter(dbCmd, "ItemId", DbType.String, dr["ItemId"]);
                    POSDB.AddInParameter(dbCmd, "Qty", DbType.Decimal, dr["Qty"]);
                    POSDB.AddInParameter(dbCmd, "GRTAdviceDocId", DbType.String, dr["GRTAdviceDocId"]);
                    POSDB.AddInParameter(dbCmd, "GRTAdviceItemId", DbType.String, dr["GRTAdviceItemId"]);
                    POSDB.ExecuteNonQuery(dbCmd);
                }
                catch (Exception err)
                {
                    // A null SerialNo is stored as 0. Two failing rows with the same serial number
                    // make Dictionary.Add throw from inside the catch block, and that exception
                    // leaves the method.
                    int serialNo = DBValueToCLRConverter.ToInt(dr["SerialNo"], 0);
                    failedRows.Add(serialNo, err.Message);
                }
            }
            #endregion

            // The id is returned even when some items failed, so callers must check failedRows to
            // know whether every line was saved.
            return packetId;
        }
        public void Delete(int packetId)
        {

            string SPName = "spPacketDocDel";
            DbCommand dbCmd = POSDB.GetStoredProcCommand(SPName);
            POSDB.AddInParameter(dbCmd, "PacketDocId", DbType.Int32, packetId);
            POSDB.ExecuteNonQuery(dbCmd);
        }
        public DataSet GetPacket(ColumnList columns, FilterCriteria criteria, SortOrder sortorder)
        {
            return GetDataSet("v_Packet", columns, criteria, sortorder);
        }
        public void VoidPacket(int packetId)
        {

            string SPName = "spPacketVoid";
            DbCommand dbCmd = POSDB.GetStoredProcCommand(SPName);
            POSDB.AddInParameter(dbCmd, "PacketDocId", DbType.Int32, packetId);
            POSDB.ExecuteNonQuery(dbCmd);
        }

        public DataSet GetTransferDocs(string query)
        {
            return GetDataSet(query);
        }

        public DataSet GetPendingPacketQty(ColumnList columns, FilterCriteria criteria, SortOrder sortorder)
        {
            return GetDataSet("v_GRTAdviceItem", columns, criteria, sortorder);
        }

        public void CloseDocument(int packetDocId, DateTime closedOn, int closedBy)
        {
            string SPName = "spPacketDocStatusUpd";
            DbCommand dbCmd = POSDB.GetStoredProcCommand(SPName);

            // The current DataVersion is read just before the update and passed back to the
            // procedure. If the filter matches no row, Rows[0] throws before the procedure runs.
            DataSet tempDS = GetPacketDocuments(new ColumnList("DataVersion"), new FilterCriteria("PacketId = " + packetDocId), null);

            POSDB.AddInParameter(dbCmd, "PacketDocId", DbType.Int32, packetDocId);
            // Status 'C' is passed as a char under DbType.String.
            POSDB.AddInParameter(dbCmd, "Status", DbType.String, 'C');
            POSDB.AddInParameter(dbCmd, "ClosedOn", DbType.DateTime, closedOn);
            POSDB.AddInParameter(dbCmd, "ClosedById", DbType.Int32, closedBy);
            POSDB.AddInParameter(dbCmd, "DataVersion", DbType.Int64, DBValueToCLRConverter.ToInt64(tempDS.Tables[0].Rows[0]["DataVersion"], 0));

            POSDB.ExecuteNonQuery(dbCmd);
        }

        /// <summary>
        /// The header is voided first, then each item line that has a GRTAdviceDocId is voided one
        /// at a time. Lines without an advice document are not passed to spPacketItemVoid.
        /// </summary>
        public void VoidDocument(int packetDocId, int voidBy)
        {
            string SPName = "spPacketDocVoid";
            DbCommand dbCmd = POSDB.GetStoredProcCommand(SPName);

            DataSet tempDS = GetPacketDocuments(new ColumnList("DataVersion"), new FilterCriteria("PacketId = " + packetDocId), null);

            POSDB.AddInParameter(dbCmd, "PacketDocId", DbType.Int32, packetDocId);
            POSDB.AddInParameter(dbCmd, "VoidBy", DbType.Int32, voidBy);
            POSDB.AddInParameter(dbCmd, "DataVersion", DbType.Int64, DBValueToCLRConverter.ToInt64(tempDS.Tables[0].Rows[0]["DataVersion"], 0));

            POSDB.ExecuteNonQuery(dbCmd);

            // This step runs after the header void has succeeded. An exception while voiding an
            // item stops the loop, but the header stays voided.
            tempDS = GetPacketItems(null, new FilterCriteria("PacketDocId = " + packetDocId + " and GRTAdviceDocId is not null"), null);
            foreach (DataRow dr in tempDS.Tables[0].Rows)
                VoidPacketItems(DBValueToCLRConverter.ToInt(dr["PacketItemId"], 0));
        }

        /// <summary>
        /// Private helper used only by VoidDocument, once for each advice-linked item.
        /// </summary>
        private void VoidPacketItems(int packetItemId)
        {
            string SPName = "spPacketItemVoid";
            DbCommand dbCmd = POSDB.GetStoredProcCommand(SPName);

            POSDB.AddInParameter(dbCmd, "PacketItemId", DbType.Int32, packetItemId);

            POSDB.ExecuteNonQuery(dbCmd);
        }
    }
}
