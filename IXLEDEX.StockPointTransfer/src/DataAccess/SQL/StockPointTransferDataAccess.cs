/*
 * Reads and writes stock point transfer documents through SQL views and stored procedures on the
 * POSDB database from the base class. Each read method sends its column list, filter and sort
 * order against one named view. Save writes the document header, then deletes, inserts and updates
 * item rows in that order, and returns the document id. Delete removes all items and then the
 * header inside one transaction scope. CloseDocument first reads the document's current
 * DataVersion and then sends it with the closed status.
 */
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using NPOS.Types.StockPointTransfer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Transactions;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockPointTransfer.DataAccess.SQL
{
    /// <summary>Wraps data access operations on stock point transfer documents.</summary>
    public class StockPointTransferDataAccess : DataAccessBaseSQL, IStockPointTransferDataAccess
    {
        public DateTime GetDXSendData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // AppContext.CurrentDate is passed as the converter's default for the scalar result.
            return DBValueToCLRConverter.ToDateTime(base.GetScalar("V_DXSend", columnsToFetch, criteria, sortOrder), AppContext.CurrentDate);
        }

        public DataSet GetDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_DocScheme", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetSTFItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_STFItem", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetSTFDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_STFDoc", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetStockPoints(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_StockPoint", columnList, criteria, sortOrder);
        }

        public DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_AuditJournal", columnList, criteria, sortOrder);
        }

        public DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// A positive STFDocId updates that document; zero or less inserts a new one. For example,
        /// 0 runs spSTFDocIns and returns the generated NewId, while 42 runs spSTFDocUpd and
        /// returns 42. On update the created, terminal and scheme arguments go unused; on insert
        /// the modified and dataVersion arguments go unused.
        /// </summary>
        public int Save(int STFDocId, string docNo, DateTime docDate, int transferFromStockPointId, int transferToStockPointId, string remarks,
            List<DataRow> addedItemRows, List<DataRow> updatedItemRows, List<DataRow> deletedItemRows,
            DateTime createdOn, int createdById, int modifiedBy, DateTime modifiedOn, long dataVersion, int docSchemeId, int terminalId)
        {
            string storedProc;
            DbCommand cmd;
            int stfDocId = 0;

            #region Create document

            if (STFDocId > 0)
            {
                storedProc = "spSTFDocUpd";
                cmd = POSDB.GetStoredProcCommand(storedProc);

                POSDB.AddInParameter(cmd, "STFDocId", DbType.Int32, STFDocId);
                POSDB.AddInParameter(cmd, "LastModifiedById", DbType.Int32, modifiedBy);
                POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, modifiedOn);
                // Only the update procedure takes a DataVersion.
                POSDB.AddInParameter(cmd, "DataVersion", DbType.Int64, dataVersion);
            }
            else
            {
                storedProc = "spSTFDocIns";
                cmd = POSDB.GetStoredProcCommand(storedProc);

                POSDB.AddInParameter(cmd, "CreatedById", DbType.Int32, createdById);
                POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(cmd, "TerminalId", DbType.Int32, terminalId);
                POSDB.AddInParameter(cmd, "DocSchemeId", DbType.String, docSchemeId);
                // The procedure fills the generated document id, which is read after execution.
                POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            }

            // Both procedures take these shared header fields.
            POSDB.AddInParameter(cmd, "DocNo", DbType.String, CLRToDBValueConverter.ConvertString(docNo));
            POSDB.AddInParameter(cmd, "DocDate", DbType.DateTime, docDate);
            // In is the destination and Out is the source, so the to and from arguments are
            // swapped relative to the parameter names.
            POSDB.AddInParameter(cmd, "InStockPointId", DbType.Int32, transferToStockPointId);
            POSDB.AddInParameter(cmd, "OutStockPointId", DbType.Int32, transferFromStockPointId);
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, remarks);

            // The header must be written first, because the item inserts below need its id.
            POSDB.ExecuteNonQuery(cmd);

            if (STFDocId > 0)
                stfDocId = STFDocId;
            else
                stfDocId = int.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());

            #endregion

            #region Delete Items

            // Deleted rows are removed by their STFItemId before any new rows are inserted.
            foreach (DataRow row in deletedItemRows)
            {
                storedProc = "spSTFItemDel";
                cmd = POSDB.GetStoredProcCommand(storedProc);

                POSDB.AddInParameter(cmd, "STFItemId", DbType.Int32, row["STFItemId"]);
                POSDB.ExecuteNonQuery(cmd);
            }

            #endregion

            #region Create items

            // Each new item is linked to the header id worked out above, whether it came from an
            // insert or an update.
            foreach (DataRow row in addedItemRows)
            {
                storedProc = "spSTFItemIns";
                cmd = POSDB.GetStoredProcCommand(storedProc);

                POSDB.AddInParameter(cmd, "STFDocId", DbType.Int32, stfDocId);
                POSDB.AddInParameter(cmd, "ItemId", DbType.String, row["ItemId"]);
                POSDB.AddInParameter(cmd, "Qty", DbType.Decimal, row["Qty"]);

                POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 11);

                POSDB.ExecuteNonQuery(cmd);
            }

            #endregion

            #region Update items

            // Only the quantity is sent for existing items; the item id of an updated row is not
            // changed.
            foreach (DataRow row in updatedItemRows)
            {
                storedProc = "spSTFItemUpd";
                cmd = POSDB.GetStoredProcCommand(storedProc);

                POSDB.AddInParameter(cmd, "STFItemId", DbType.Int32, row["STFItemId"]);
                POSDB.AddInParameter(cmd, "Qty", DbType.Decimal, row["Qty"]);

                POSDB.ExecuteNonQuery(cmd);
            }

            #endregion

            return stfDocId;
        }

        /// <summary>Deletes the specified stock point transfer document.</summary>
        /// <param name="STFId">The STF doc id.</param>
        public void Delete(int STFId)
        {
            string storedProc;
            DbCommand cmd;

            // If either procedure throws, Complete is never reached and disposing the scope rolls
            // back both deletes. Items are removed before the header they belong to.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                #region Delete Items

                storedProc = "spSTFItemAllDel";
                cmd = POSDB.GetStoredProcCommand(storedProc);

                POSDB.AddInParameter(cmd, "STFDocId ", DbType.Int32, STFId);

                POSDB.ExecuteNonQuery(cmd);

                #endregion

                #region Delete document

                storedProc = "spSTFDocDel";
                cmd = POSDB.GetStoredProcCommand(storedProc);

                POSDB.AddInParameter(cmd, "STFDocId ", DbType.Int32, STFId);

                POSDB.ExecuteNonQuery(cmd);

                #endregion

                scope.Complete();
            }
        }

        /// <summary>
        /// Marks the specified STF doc as closed.
        /// </summary>
        /// <param name="STFDocId">The STF doc id.</param>
        /// <param name="closedOn">The closed on.</param>
        /// <param name="closedBy">The closed by.</param>
        public void CloseDocument(int STFDocId, DateTime closedOn, int closedBy)
        {
            string storedProc = "spSTFDocStatusUpd";
            DbCommand cmd = POSDB.GetStoredProcCommand(storedProc);

            // The current DataVersion is read first, so the status update carries the version now
            // stored. If no document matches the id, Rows[0] throws.
            DataSet ds = GetSTFDocuments(
                    new ColumnList("DataVersion"),
                    new FilterCriteria("STFDocId = " + STFDocId),
                     null);

            POSDB.AddInParameter(cmd, "STFDocId", DbType.Int32, STFDocId);
            // 'C' is the closed status sent to the status procedure.
            POSDB.AddInParameter(cmd, "Status", DbType.String, 'C');
            POSDB.AddInParameter(cmd, "ClosedOn", DbType.DateTime, closedOn);
            POSDB.AddInParameter(cmd, "ClosedById", DbType.Int32, closedBy);
            POSDB.AddInParameter(cmd, "DataVersion", DbType.Int64,
                DBValueToCLRConverter.ToInt64(ds.Tables[0].Rows[0]["DataVersion"], 0));
            POSDB.ExecuteNonQuery(cmd);
        }
    }
}
