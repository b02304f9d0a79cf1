/*
 * Reads and writes stock audit data in the POS database: audit plans, journals, their assortments
 * and items, audit counts and count items. Reads mostly go through the inherited GetDataSet
 * overloads, naming a view with column, filter and sort arguments. Writes build stored procedure
 * commands on POSDB, apply the configured timeout and execute them. Saving a journal or a count's
 * items replaces the child rows by deleting all of them and then inserting each row of the
 * supplied DataTable, so the header id drives the child writes. Status changes read the current
 * DataVersion from a view before calling the update procedure, and Close does this inside a
 * transaction scope.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Data;
using VeldeBex.Core;
using VeldeBex;
using NPOS.Types.StockAudit;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Transactions;
using System.Data.SqlClient;
using SortOrder = VeldeBex.Core.SortOrder;

namespace IXLEDEX.StockAudit.DataAccess.SQL
{
    /// <summary>
    /// The POSDB database object and the GetDataSet and GetScalar helpers used throughout come from
    /// DataAccessBaseSQL.
    /// </summary>
    public class StockAuditDataAccess : DataAccessBaseSQL, IStockAuditDataAccess
    {        
        /// <summary>
        /// Seconds assigned to CommandTimeout on most stored procedure commands; the constructor
        /// always replaces the initial 0, and a configured 0 would mean no time limit under ADO.NET
        /// rules.
        /// </summary>
        private int _commandTimeout = 0;

        public StockAuditDataAccess()
        {
            string strValue = VeldeBex.AppContext.AppSettings.Settings[VeldeBex.AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;

            // An empty or null setting gives 300 seconds; otherwise the text is converted with 300
            // passed as the fallback argument, so a setting of "600" gives 600.
            if (!string.IsNullOrEmpty(strValue))
                _commandTimeout = DBValueToCLRConverter.ToInt(strValue, 300);
            else
                _commandTimeout = 300;
        }
        #region Journal and Plan to assortment mapping
        public System.Data.DataSet GetAuditJournals(ColumnList columnsToFetch,
                        FilterCriteria criteria, SortOrder sortOrder)
        {
            // Same view and arguments as GetAuditJournal below, so both return identical results.
            return GetDataSet("v_AuditJournal", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetAuditPlans(bool useCachedData, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {           
            return GetDataSet("v_AuditPlan", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetAuditJournalVerification(int auditJournalId)
        {
            // The integer journal id is written into the SQL text as a quoted literal for the
            // function call, and the single-string overload of GetDataSet runs it without column,
            // filter or sort arguments.
            return GetDataSet("SELECT * FROM sfAuditPlanVerification('" + auditJournalId + "')");                              
        }
        #endregion

        #region Assortment Items
        public System.Data.DataSet GetAuditJournalItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditJournalItem", columnsToFetch, criteria, sortOrder);
        }

        public System.Data.DataSet GetStockAuditJournalAssortments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditJournalAssortment", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetStockAuditJournalAssortmentItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads the AuditJournalAssortmentItem table directly rather than a v_ view, unlike
            // the neighbouring readers.
            return GetDataSet("AuditJournalAssortmentItem", columnsToFetch, criteria, sortOrder);
        }

        public System.Data.DataSet GetAuditPlanAssortments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditPlanAssortment", columnsToFetch, criteria, sortOrder);
        }

        public System.Data.DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }
        #endregion



        /// <summary>
        /// Writes a journal header and then rebuilds its assortment rows. It returns the journal
        /// id: the given id on update, or the procedure's NewId output on insert.
        /// </summary>
        public int Save(int id, string auditPlanName, string schedule, string journalName, 
                        string assortmentType, DateTime? bookStockDate, DateTime auditStartDate, DateTime auditEndDate,                         
                        int? stockPointId, int postStock, string remarks, string status, 
                        DateTime createdOn, int createdById, int modifiedBy, DateTime modifiedOn, 
                        long dataVersion, DataTable journalAssortments, int allowBookStockDateEntry)
        {
            Database database = POSDB;
            string spName;
            DbCommand cmd;
            int auditJournalId = 0;
            
            // Any id of 0 or below takes the insert path, so new journals are marked by a
            // non-positive id.
            if (id > 0)
            {
                spName = "spAuditJournalUpd";

                cmd = POSDB.GetStoredProcCommand(spName);
                database.AddInParameter(cmd, "AuditJournalId", DbType.Int32, id);                
                database.AddInParameter(cmd, "LastModifiedById", DbType.Int32, modifiedBy);
                database.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, modifiedOn);
                // Only updates send the caller's DataVersion and last-modified stamp; inserts send
                // creation data instead.
                database.AddInParameter(cmd, "DataVersion", DbType.Int64, dataVersion);                
            }
            else
            {
                spName = "spAuditJournalIns";

                cmd = POSDB.GetStoredProcCommand(spName);                
                database.AddInParameter(cmd, "CreatedById", DbType.Int32, createdById);
                database.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);                
                // Output parameter filled by the insert procedure and read after execution to get
                // the new journal id.
                database.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            }
            
            #region add common parameter
            database.AddInParameter(cmd, "AuditJournalName", DbType.String, journalName);            
            database.AddInParameter(cmd, "AuditPlanName", DbType.String, auditPlanName);                   
            database.AddInParameter(cmd, "AssortmentType", DbType.String, assortmentType);
            // bookStockDate and stockPointId are nullable and passed unchanged, so a null reaches
            // the procedure as a missing value.
            database.AddInParameter(cmd, "BookStockDate", DbType.DateTime, bookStockDate);
            database.AddInParameter(cmd, "Schedule", DbType.String, schedule);
            database.AddInParameter(cmd, "AuditStartDate", DbType.DateTime, auditStartDate);
            database.AddInParameter(cmd, "AuditEndDate", DbType.DateTime, auditEndDate);            
            database.AddInParameter(cmd, "StockPointId", DbType.Int32, stockPointId);                        
            database.AddInParameter(cmd, "PostStock", DbType.Int32, postStock);            
            database.AddInParameter(cmd, "STATUS", DbType.String, status);
            database.AddInParameter(cmd, "Remarks", DbType.String, remarks);
            database.AddInParameter(cmd, "AllowBookStockDateEntry", DbType.Int32, allowBookStockDateEntry);
            #endregion

            // Set after all parameters so the header command runs under the configured timeout.
            cmd.CommandTimeout = _commandTimeout;
            database.ExecuteNonQuery(cmd);
            
            // With id 12 the result is 12. With id 0 the insert procedure's NewId, say 57, is
            // parsed from its string form; a DBNull output would give an empty string and
            // int.Parse would throw.
            if (id > 0)
                auditJournalId = id;
            else
                auditJournalId = int.Parse(database.GetParameterValue(cmd, "NewId").ToString());
            
            // Removes every existing assortment row for the journal before the inserts below, so
            // the table passed in becomes the complete set; the delete is skipped only if the
            // resolved id is not positive.
            if (auditJournalId > 0)
            {
                spName = "spAuditJournalAssortmentDel";

                cmd = POSDB.GetStoredProcCommand(spName);
                database.AddInParameter(cmd, "AuditJournalId", DbType.Int32, auditJournalId);
                cmd.CommandTimeout = _commandTimeout;
                database.ExecuteNonQuery(cmd);
            }
            
            // One procedure call per row. Every row must have the eleven named columns, otherwise
            // the DataRow indexer throws, and by then the header and delete have already executed.
            // An empty table leaves the journal with no assortments.
            foreach (DataRow auditJournalAssortment in journalAssortments.Rows)
            {
                spName = "spAuditJournalAssortmentIns";

                cmd = POSDB.GetStoredProcCommand(spName);
                database.AddInParameter(cmd, "AuditJournalId", DbType.Int32, auditJournalId);
                database.AddInParameter(cmd, "Division", DbType.String, auditJournalAssortment["Division"]);
                database.AddInParameter(cmd, "Section", DbType.String, auditJournalAssortment["Section"]);
                database.AddInParameter(cmd, "Department", DbType.String, auditJournalAssortment["Department"]);
                database.AddInParameter(cmd, "Article", DbType.String, auditJournalAssortment["Article"]);
                database.AddInParameter(cmd, "CAT1", DbType.String, auditJournalAssortment["CAT1"]);
                database.AddInParameter(cmd, "CAT2", DbType.String, auditJournalAssortment["CAT2"]);
                database.AddInParameter(cmd, "CAT3", DbType.String, auditJournalAssortment["CAT3"]);
                database.AddInParameter(cmd, "CAT4", DbType.String, auditJournalAssortment["CAT4"]);
                database.AddInParameter(cmd, "CAT5", DbType.String, auditJournalAssortment["CAT5"]);
                database.AddInParameter(cmd, "CAT6", DbType.String, auditJournalAssortment["CAT6"]);
                database.AddInParameter(cmd, "ItemId", DbType.String, auditJournalAssortment["ItemId"]);
                // The per-row NewId output is declared but never read back.
                database.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
                cmd.CommandTimeout = _commandTimeout;
                database.ExecuteNonQuery(cmd);
            }

            return auditJournalId;
        }

        #region ------ Audit Count Start-----------       
        public DataSet GetAuditCount(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditCount", columnsToFetch, criteria, sortOrder);            
        }

        public DataSet GetAuditCountItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditCountItem", columnsToFetch, criteria, sortOrder);            
        }

        public DataSet GetAuditJournal(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditJournal", columnsToFetch, criteria, sortOrder);            
        }

        public DataSet GetAuditJournalItem(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditJournalItem", columnList, criteria, sortOrder);            
        }

        public DataSet GetStockPoints(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_StockPoint", columnList, criteria, sortOrder);            
        }

        /// <summary>
        /// Runs spAuditCountIns on every call. The return value is auditCountId when it is
        /// positive, otherwise the NewId output, for example 0 in and 31 out returns 31.
        /// </summary>
        public int SaveAuditCount(int auditCountId, DateTime countDate, int auditJournalId, int stockPointId, string remarks, 
                                  string status, DateTime createdOn, int createdById, int modifiedBy, DateTime modifiedOn, 
                                  long dataVersion)
        {
            string spName;
            DbCommand cmd;
            int returnAuditCountId = 0;

            spName = "spAuditCountIns";

            cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "CreatedById", DbType.Int32, createdById);
            POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);            
            POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);

            // AuditJournalId and StockPointId are integers sent with DbType.String.
            POSDB.AddInParameter(cmd, "AuditJournalId", DbType.String, auditJournalId);
            POSDB.AddInParameter(cmd, "CountDate", DbType.DateTime, countDate);
            POSDB.AddInParameter(cmd, "StockPointId", DbType.String, stockPointId);
            POSDB.AddInParameter(cmd, "STATUS", DbType.String, status);
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, remarks);

            cmd.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(cmd);

            if (auditCountId > 0)
                returnAuditCountId = auditCountId;
            else
                returnAuditCountId = int.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());

            return returnAuditCountId;            
        }

        /// <summary>
        /// Reads one scalar from v_AuditCount using the given column and filter and converts it to
        /// a date, passing the application's current date as the fallback argument for a value that
        /// cannot be converted.
        /// </summary>
        public DateTime GetCountDate(ColumnList columnList, FilterCriteria criteria)
        {
            Object scalar = GetScalar("v_AuditCount", columnList, criteria, null);
            return DBValueToCLRConverter.ToDateTime(scalar, VeldeBex.AppContext.CurrentDate);
        }

        /// <summary>
        /// Replaces all items of an audit count: one delete procedure call clears them, then each
        /// row of auditCountItems is inserted. The rows need Division, Section, Department, ItemId
        /// and PhyQty columns, and an empty table leaves the count with no items.
        /// </summary>
        public void SaveAuditCountItems(int auditCountId, DataTable auditCountItems)
        {
            string spName;
            DbCommand cmd;
            int returnAuditCountId = 0;

            if (auditCountId > 0)
                returnAuditCountId = auditCountId;

            spName = "spAuditCountItemAllDel";

            cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "AuditCountId", DbType.Int32, auditCountId);            

            cmd.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(cmd);

            foreach (DataRow auditCountItem in auditCountItems.Rows)
            {
                spName = "spAuditCountItemIns";

                cmd = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(cmd, "AuditCountId", DbType.Int32, auditCountId);
                POSDB.AddInParameter(cmd, "Division", DbType.String, auditCountItem["Division"]);
                POSDB.AddInParameter(cmd, "Section", DbType.String, auditCountItem["Section"]);
                POSDB.AddInParameter(cmd, "Department", DbType.String, auditCountItem["Department"]);                
                POSDB.AddInParameter(cmd, "ItemId", DbType.String, auditCountItem["ItemId"]);
                // PhyQty is passed as a decimal, so a row value must convert to decimal or be
                // DBNull.
                POSDB.AddInParameter(cmd, "PhyQty", DbType.Decimal, auditCountItem["PhyQty"]);
                POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 11);
                cmd.CommandTimeout = _commandTimeout;
                POSDB.ExecuteNonQuery(cmd);
            }
        }
        #endregion

        #region Audit Count Run 

        /// <summary>
        /// Sets an audit count's status, closing user and time in one transaction scope, sending
        /// the DataVersion stored for that count.
        /// </summary>
        public void Close(int auditCountId, string status, int closedById, DateTime modifiedOn)
        {
            string spName;
            DbCommand cmd;

            // The DataVersion read and the status update both run inside this scope, so the update
            // uses a version read in the same transaction.
            TransactionScope tran = TransactionScopeFactory.CreateTransactionScope();
            try
            {

                spName = "spAuditCountStatusUpd";

                cmd = POSDB.GetStoredProcCommand(spName);

                // Rows[0] below assumes the count exists; with no matching row the
                // DataRowCollection indexer throws IndexOutOfRangeException before anything is
                // written.
                DataSet dsAuditCount = GetAuditCount(new ColumnList("DataVersion"), 
                    new FilterCriteria("AuditCountId = " + auditCountId), null);

                POSDB.AddInParameter(cmd, "AuditCountId", DbType.Int32, auditCountId);
                POSDB.AddInParameter(cmd, "Status", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(status));
                POSDB.AddInParameter(cmd, "ClosedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(cmd, "ClosedById", DbType.Int32, closedById);

                // A DBNull DataVersion is converted with 0 passed as the fallback argument.
                POSDB.AddInParameter(cmd, "DataVersion", DbType.Int64,
                    DBValueToCLRConverter.ToInt64(dsAuditCount.Tables[0].Rows[0]["DataVersion"], 0L));

                cmd.CommandTimeout = _commandTimeout;
                POSDB.ExecuteNonQuery(cmd);
                // Complete is reached only when the update returns normally; disposing without it
                // rolls the scope back.
                tran.Complete();
            }
            finally
            {
                // Disposal runs on both success and exception, ending the scope either way.
                if (tran != null)
                    ((IDisposable)tran).Dispose();
            }
        }

        public void DeleteAuditCount(int auditCountId)
        {
            string spName;
            DbCommand cmd;

            spName = "spAuditCountDel";

            cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "AuditCountId", DbType.Int32, auditCountId);
            cmd.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Removes the audit counts tied to one journal through a single procedure call.
        /// </summary>
        public void DeleteCycleCountsAgainstJournal(int auditJournalId)
        {
            string spName;
            DbCommand cmd;

            spName = "spAuditCountDelAgainstJournal";

            cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "AuditJournalId", DbType.Int32, auditJournalId);
            cmd.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// The timeout is set before the parameter is added; the order does not affect execution.
        /// </summary>
        public void DeleteAuditJournal(int auditJournalId)
        {
            string spName;
            DbCommand cmd;

            spName = "spAuditJournalDel";
            cmd = POSDB.GetStoredProcCommand(spName);
            cmd.CommandTimeout = _commandTimeout;
            POSDB.AddInParameter(cmd, "AuditJournalId", DbType.Int32, auditJournalId);
            POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Updates a journal's status and last-modified data using the journal's current
        /// DataVersion, then writes postStock with a separate statement. As in Close, a journal
        /// with no row in v_AuditJournal makes Rows[0] throw before either write.
        /// </summary>
        public void UpdateAuditJournalStatus(int auditJournalId, string status, int closedById, DateTime modifiedOn, int postStock)
        {
            string spName;
            DbCommand cmd;

            spName = "spAuditJournalStatusUpd";

            cmd = POSDB.GetStoredProcCommand(spName);

            DataSet dsAuditJournal = GetAuditJournal(new ColumnList("DataVersion"),
                new FilterCriteria("AuditJournalId = " + auditJournalId), null);

            POSDB.AddInParameter(cmd, "AuditJournalId", DbType.Int32, auditJournalId);
            POSDB.AddInParameter(cmd, "Status", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(status));
            POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, modifiedOn);
            POSDB.AddInParameter(cmd, "LastModifiedById", DbType.Int32, closedById);
            POSDB.AddInParameter(cmd, "DataVersion", DbType.Int64, 
                DBValueToCLRConverter.ToInt64(dsAuditJournal.Tables[0].Rows[0]["DataVersion"], 0L));
            cmd.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(cmd);

            // Runs after the status procedure and outside any transaction opened here, so if it
            // fails the status change stays.
            UpdatePoststock(auditJournalId, postStock);
        }
                
        public DataSet GetMinAndMaxAuditCountDateAgainstJournal(int journalId)
        {            
            // The column entries are aggregate expressions with aliases, so callers read
            // MinCountDate and MaxCountDate from the result rather than plain view columns.
            return GetDataSet("v_AuditCount", new ColumnList("Min(CountDate) MinCountDate", "Max(CountDate) MaxCountDate"), 
                new FilterCriteria("AuditJournalId = " + journalId), null);            
        }

        public DataSet GetAuditStartDateForJournal(int journalId)
        {            
            // A null column list leaves the column choice to GetDataSet; the result is the
            // journal's row from v_AuditJournal filtered by id.
            return GetDataSet("v_AuditJournal", null, 
                new FilterCriteria("AuditJournalId = " + journalId), null);            
        }

        public DataSet GetAuditCountsAgainstJournal(int journalId)
        {
            return GetDataSet("v_AuditCount", null,
                new FilterCriteria("AuditJournalId = " + journalId), null);
        }

        public DataSet GetTransactions(ColumnList columns, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_Stock", columns, criteria, order);
        }

        /// <summary>
        /// Finds the given item in journals whose status is 'A'. The item id is a bound parameter,
        /// and a null id becomes an empty string, so it matches only items stored with an empty id.
        /// </summary>
        public DataSet GetAuditJournalAssortmentItem(string itemId)
        {
            string query = "select * from AuditJournal aj, AuditJournalAssortmentItem aji where aj.Id = aji.JournalID and aji.itemid = @ItemId and aj.Status = 'A'";
            DbCommand cmd = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(cmd, "ItemId", DbType.String, itemId ?? string.Empty);
            return POSDB.ExecuteDataSet(cmd);
        }

        public DataSet GetAuditJournalAssortmentItem(int journalId, string itemId)
        {
            // Same lookup narrowed to one journal; the integer journal id is concatenated into the
            // text while the item id stays a parameter.
            string query = "select * from AuditJournal aj, AuditJournalAssortmentItem aji where aj.Id = aji.JournalID and aji.JournalId ="+
                 journalId + " and aji.itemid = @ItemId and aj.Status = 'A'";
            DbCommand cmd = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(cmd, "ItemId", DbType.String, itemId ?? string.Empty);
            return POSDB.ExecuteDataSet(cmd);
        }
        /// <summary>
        /// Runs the activation procedure. reason stays empty when the call succeeds.
        /// </summary>
        public void ActivateJournal(int auditJournalId, out string reason)
        {
            string spName;
            DbCommand cmd;

            reason = string.Empty;

            try
            {
                spName = "spActivateAuditJournal";
                cmd = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(cmd, "AuditJournalId", DbType.Int32, auditJournalId);
                cmd.CommandTimeout = _commandTimeout;
                POSDB.ExecuteNonQuery(cmd);
            }
            catch (SqlException sqlEx)
            {
                // Only a SqlException whose ErrorCode equals this value sets reason; other
                // SqlExceptions return with reason empty, and non-SQL exceptions propagate. The
                // "\\n" escapes put the two characters backslash and n into the text, not line
                // breaks.
                if (sqlEx.ErrorCode == -2146232060)
                    reason = "Error Code: " + sqlEx.ErrorCode + "\\nError Message: " + sqlEx.Message + "\\nSuggested Message: Item already present in some active journal";
            }
        }

        /// <summary>
        /// Fills a journal's item rows from its assortments through spPopulateAuditJournal, a
        /// single procedure call with the configured timeout.
        /// </summary>
        public void InsertAuditJournalItems(int auditJournalId)
        {
            string spName;
            DbCommand cmd;

            spName = "spPopulateAuditJournal";
            cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "AuditJournalId", DbType.Int32, auditJournalId);
            cmd.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(cmd);
        }

        #endregion

        #region StockVarianceReportBL

        /// <summary>
        /// Same view as GetAuditCount, under the name used by the variance report.
        /// </summary>
        public DataSet GetAuditCountStatus(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditCount", columnList, criteria, sortOrder);            
        }

        /// <summary>
        /// Same view as GetStockAuditJournalAssortments.
        /// </summary>
        public DataSet GetAuditJournalAssortments(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {            
            return GetDataSet("v_AuditJournalAssortment", columnList, criteria, sortOrder);
        }

        #endregion

        #region AuditJournalRun

        /// <summary>
        /// Only the filter varies; columns and order are left to GetDataSet.
        /// </summary>
        public DataSet GetOpenJournalAssortments(FilterCriteria criteria)
        {            
            return GetDataSet("v_OpenAuditJournalAssortments", null, criteria, null);           
        }

        #endregion

        #region StockCountSheetBL

        public DataSet GetGRCAdvice(ColumnList columns, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_GRCAdviceDoc", columns, criteria, order);            
        }

        #endregion

        /// <summary>
        /// Writes PostStock directly on the AuditJournal table, with both integers concatenated
        /// into the statement. It is called only from UpdateAuditJournalStatus, and this command
        /// gets no CommandTimeout from _commandTimeout.
        /// </summary>
        private void UpdatePoststock(int auditJournalId, int postStock)
        {
            string strUpdateQuery = "";

            strUpdateQuery = "Update AuditJournal set PostStock = " + postStock + " where id = " + auditJournalId;

            DbCommand cmd = POSDB.GetSqlStringCommand(strUpdateQuery);

            POSDB.ExecuteNonQuery(cmd);            
        }

        /// <summary>
        /// Merges a journal's assortment items through one stored procedure call for the given
        /// journal id.
        /// </summary>
        public void RefreshAuditJournalItems(int auditJournalId)
        {            
            string spName;
            DbCommand cmd;

            spName = "spAuditJournalAssortmrntItemMerge";
            cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "AuditJournalId", DbType.Int32, auditJournalId);
            cmd.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(cmd);            
        }

        /// <summary>
        /// Joins v_Item to AuditJournalAssortmentItem for one journal and renames columns such as
        /// ItemName to Name. The command built below is not executed; the string overload of
        /// GetDataSet runs strQuery.
        /// </summary>
        public DataSet GetJournalAssortmentItems(int journalId)
        {
            string strQuery = "";

            strQuery = "Select i.ItemId ItemId, i.Barcode Barcode, i.ItemName Name, i.Division Division, i.Section Section, i.Department Department, i.Article Article, i.Cat1 Cat1, i.Cat2 Cat2, i.Cat3 Cat3, i.Cat4 Cat4, i.Cat5 Cat5, i.Cat6 Cat6, i.Cat7 Cat7, i.Cat8 Cat8, i.MRP, i.RSP, aj.JournalID from v_Item i, AuditJournalAssortmentItem aj where i.ItemId = aj.ItemID AND aj.JournalID = " + journalId;            
            DbCommand cmd = POSDB.GetSqlStringCommand(strQuery);
            return GetDataSet(strQuery);
        }

        /// <summary>
        /// Removes a journal's items through one procedure call, leaving its header and assortments
        /// to the other delete methods.
        /// </summary>
        public void DeleteAuditJournalItems(int auditJournalId)
        {
            string spName;
            DbCommand cmd;

            spName = "spAuditJournalItemDel";

            cmd = POSDB.GetStoredProcCommand(spName);
            cmd.CommandTimeout = _commandTimeout;
            POSDB.AddInParameter(cmd, "AuditJournalId", DbType.Int32, auditJournalId);
            
            POSDB.ExecuteNonQuery(cmd);
        }
    }
}
