/*
 * Data-access side of inventory posting against the POS database, with all calls using a timeout
 * read once in the constructor. It answers the settlement lookup and runs the free-form detail
 * queries built by the business layer. Posting writes one stock row per call through spStockIns.
 * Deletion goes to spStockDel for a fixed set of stock-type codes, to a separate procedure for
 * opening stock, or throws for any other code.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types.Inventory;
using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.Inventory.DataAccess.SQL
{
    public class InventoryPostDataAccess : DataAccessBaseSQL, IInventoryPostDataAccess
    {
        /// <summary>
        /// Applied to every stored-procedure command this class builds.
        /// </summary>
        private int _commandTimeout;

        /// <summary>
        /// A missing setting gives 300. A value that does not convert also falls back to 300
        /// through ToInt.
        /// </summary>
        public InventoryPostDataAccess()
        {
            string _tmpCommandTimeout = VeldeBex.AppContext.AppSettings.Settings[VeldeBex.AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            if (!String.IsNullOrEmpty(_tmpCommandTimeout))
                _commandTimeout = DBValueToCLRConverter.ToInt(_tmpCommandTimeout, 300);
            else
                _commandTimeout = 300;
        } 

		#region IInventoryPostDataAccess Members

        public DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_AuditJournal", columnList, criteria, sortOrder);
        }

        /// <summary>
        /// The business layer passes a filter on StlmFor and Status. Any returned row means that
        /// date is settled.
        /// </summary>
        public DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }
        
        #endregion

        #region	IInventoryPostDataAccess Members

        /// <summary>
        /// Runs the SQL text exactly as received; the business layer builds it with the entry id
        /// formatted in.
        /// </summary>
        public DataSet GetData(string query)
        {
            return GetDataSet(query);
        }
        
        #endregion

        #region IInventoryPostDataAccess Members

        /// <summary>
        /// Sends one signed ledger row. The stock type and sub-type are stored as given, so the
        /// sign of quantity and amount set by the caller goes through unchanged.
        /// </summary>
        public void Post(string entryType, string subEntryType, int? entryId, string entryDocNo, DateTime entryDocDate, int detailEntryId, int stockPointId, string itemId, decimal quantity, decimal amount, decimal rate, string lRemarks, DateTime lastModifiedOn)
        {
            string _storedProcName;
            int _newId = 0;

            _storedProcName = "spStockIns";

            DbCommand command = POSDB.GetStoredProcCommand(_storedProcName);
            command.CommandTimeout = _commandTimeout;

            POSDB.AddInParameter(command, "EntryId", DbType.Int32, entryId);
            POSDB.AddInParameter(command, "DetailEntryId", DbType.Int32, detailEntryId);
            POSDB.AddInParameter(command, "StockType", DbType.String, entryType);
            POSDB.AddInParameter(command, "SYS_StockSubType", DbType.String, CLRToDBValueConverter.ConvertString(subEntryType));
            POSDB.AddInParameter(command, "EntryDocNo", DbType.String, entryDocNo);
            POSDB.AddInParameter(command, "EntryDocDate", DbType.DateTime, entryDocDate);
            POSDB.AddInParameter(command, "StockPointId", DbType.Int32, stockPointId);
            POSDB.AddInParameter(command, "ItemId", DbType.String, itemId);
            POSDB.AddInParameter(command, "Qty", DbType.Decimal, quantity);
            POSDB.AddInParameter(command, "Rate", DbType.Decimal, rate);
            POSDB.AddInParameter(command, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(command, "LRemarks", DbType.String, lRemarks);
            POSDB.AddInParameter(command, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            // Registered as an output parameter, but its value is not read after execution.
            POSDB.AddOutParameter(command, "NewId", DbType.Int32, _newId);

            POSDB.ExecuteNonQuery(command);
        }
        
        #endregion

        #region IInventoryPostDataAccess Members

        /// <summary>
        /// Stock-type codes are compared exactly, including case.
        /// </summary>
        public void DeleteStock(string entryType, int? entryId)
        {
            // Any "OPN" request clears opening stock through its own procedure, and entryId is not
            // used.
            if (entryType == "OPN")
            {
                DeleteOpeningStock();
                Logger.LogToFile("InventoryPostDataAccess: Opening stock deleted.");
                return;
            }

            // Only these codes may be deleted by entry id. GRT, GRC, STI, STO, ADJO and the other
            // codes fall through to the exception below.
            if (entryType == "POS" ||
                    entryType == "PKTI" ||
                    entryType == "PKTO" ||
                    entryType == "DS" ||
                    entryType == "ADJI"  ||
                    entryType == "OSALE"
                )
            {
                string _storedProcName = String.Empty;

                _storedProcName = "spStockDel";

                DbCommand command = POSDB.GetStoredProcCommand(_storedProcName);
                command.CommandTimeout = _commandTimeout;
                POSDB.AddInParameter(command, "StockType", DbType.String, entryType);

                POSDB.AddInParameter(command, "EntryId", DbType.Int32, entryId);
                POSDB.ExecuteNonQuery(command);
            }
            else
            {
                throw new Exception(string.Format("Stock deletion is not possible for this type {0}", entryType));
            }
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Takes no parameters, so it acts on opening stock as a whole rather than on one entry.
        /// </summary>
        private void DeleteOpeningStock()
        {
            Logger.LogToFile("InventoryPostDataAccess: Deleting opening stock...");
            string _storedProcName = String.Empty;

            _storedProcName = "spDxStockDelOpening";

            DbCommand command = POSDB.GetStoredProcCommand(_storedProcName);
            command.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(command);
        }

        #endregion

    }
}
