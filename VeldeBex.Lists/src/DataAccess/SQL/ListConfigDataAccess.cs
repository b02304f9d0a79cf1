/*
 * Reads and writes the configuration behind lists: saved criteria per list, header and detail
 * column settings, filter sets and column widths. Reads go through the inherited GetDataSet,
 * passing a view name with optional columns, filter and sort. Writes build SQL text or
 * stored-procedure commands on the inherited POSDB object and run each one with ExecuteNonQuery.
 * Criteria rows are addressed by list id plus criterion id. Save replaces a list's filter set by
 * deleting its old rows through Delete and then inserting the new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
 
namespace VeldeBex.Lists.DataAccess.SQL
{
 
    /// <summary>
    /// Inherits POSDB and GetDataSet from its base class, and every method here works through one
    /// of those two.
    /// </summary>
    public class ListConfigDataAccess : VeldeBex.Core.DataAccessBaseSQL, VeldeBex.Types.Lists.IListConfigDataAccess
    {
        public DataSet ParseQuery(string ViewName, string Columnlist, string Query)
        {
            // The three arguments are joined as they are into one statement. For example, view
            // v_X, columns "A,B" and query "A > 5" give "SELECT  TOP 10 A,B FROM v_X WHERE A > 5".
            // Because of TOP 10, a caller sees at most ten matching rows.
            string strSqlMDListSelectStatement = String.Format("SELECT  TOP 10 " + Columnlist + " FROM " + ViewName + " WHERE " + Query);
            DataSet currentDataSet;
            System.Data.Common.DbCommand IdbCommand = POSDB.GetSqlStringCommand(strSqlMDListSelectStatement);
            currentDataSet = POSDB.ExecuteDataSet(IdbCommand);
            return currentDataSet;
        }

        public bool IsCriteriaNameUnique(int criteriaId, string criteriaName, int listId)
        {
            //to avoid SQL injection
            criteriaName = criteriaName.Replace("'", "''");
            DataSet currentDataSet = null;
            // Upper is applied to both sides, so "Daily" and "DAILY" count as the same name, but
            // only within one list id.
            currentDataSet = GetDataSet("v_MDListCriteria", null,
                new VeldeBex.Core.FilterCriteria("MDListId =" + listId + " AND Upper(" + "CriteriaName" + ")" + " = Upper('" + criteriaName + "')"), null);

            // The row count decides the result. With no row, the name is free. With one row, the
            // name passes only if that row's Id equals criteriaId, so saving a criterion under its
            // own name passes. With two or more rows, the name clashes.
            if (currentDataSet.Tables[0].Rows.Count == 0)
            {
                return true;
            }
            else if (currentDataSet.Tables[0].Rows.Count == 1)
            {
                //Given member name is same as of current
                if (criteriaId == VeldeBex.DBValueToCLRConverter.ToInt(currentDataSet.Tables[0].Rows[0]["Id"], 0))
                    return true;
                else
                    return false;
            }
            else if (currentDataSet.Tables[0].Rows.Count > 1)
                return false;
            else
                return false;
        }

        public bool IsCriteriaExist(int criteriaId , int listId)
        {
            DataSet currentDataSet = null;
            // Returns true only when a row matches both ids, so a criterion id that belongs to
            // another list counts as missing.
            currentDataSet = GetDataSet("v_MDListCriteria", null,
                new VeldeBex.Core.FilterCriteria("MDListId =" + listId + " AND ID = " + criteriaId + ""), null);
            if (currentDataSet.Tables[0].Rows.Count > 0 )
                return true;
            else
                return false;
        }
        /// <summary>
        /// Sends only the list id, name and query; IsCurrentFilter is not set here, and
        /// SetDefaultCriteria is what changes it.
        /// </summary>
        public void AddCriteria(int ListId, string CriteriaName, string Query)
        {
            //to avoid SQL injection
            CriteriaName = CriteriaName.Replace("'", "''");
            // The query is stored as a string literal, so its quotes are doubled too; the stored
            // text reads back with single quotes.
            Query = Query.Replace("'", "''");
            string Sql = "INSERT INTO MDListCriteria (MDListId,CriteriaName,CriteriaQuery) VALUES (" + ListId +",'" + CriteriaName + "','" + Query + "')";
            System.Data.Common.DbCommand IdbCommand = POSDB.GetSqlStringCommand(Sql);
            POSDB.ExecuteNonQuery(IdbCommand);
        }
        
        public void UpdateCriteria( int criteriaId, string criteriaName, string Query, int listId)
        {
            //to avoid SQL injection
            criteriaName = criteriaName.Replace("'", "''");
            Query = Query.Replace("'", "''");
            // Both ids must match. A criterion id from another list updates no row and raises no
            // error, because the affected-row count is not checked.
            string Sql = "UPDATE MDListCriteria SET CriteriaName = '" + criteriaName + "', CriteriaQuery = '" + Query + "' WHERE MDListId =" + listId + " AND Id =" + criteriaId +"";
            System.Data.Common.DbCommand IdbCommand = POSDB.GetSqlStringCommand(Sql);
            POSDB.ExecuteNonQuery(IdbCommand);
        }

        public void SetDefaultCriteria(int listId, int criteriaId)
        {
            //First make all criteria as Non default for a perticular list            
            string Sql = "UPDATE MDListCriteria SET IsCurrentFilter = 0  WHERE MDListId = " + listId;
            // The two statements run in this order: first every criterion of the list is cleared,
            // then the chosen one is set, which leaves at most one current filter per list. If
            // criteriaId is not in the list, the list ends up with no current filter.
            System.Data.Common.DbCommand IdbCommand = POSDB.GetSqlStringCommand(Sql);
            POSDB.ExecuteNonQuery(IdbCommand);
            

            Sql = "UPDATE MDListCriteria SET IsCurrentFilter = 1  WHERE MDListId = " + listId + " and Id = " + criteriaId ;
            IdbCommand = POSDB.GetSqlStringCommand(Sql);
            POSDB.ExecuteNonQuery(IdbCommand);

        }

        public void DeleteCriteria(int listId, int criteriaId)
        {
            // The list id must match as well, so a criterion with this id under another list is
            // not deleted.
            string Sql = "DELETE FROM MDListCriteria WHERE MDListId = " + listId + " and Id = " + criteriaId;
            System.Data.Common.DbCommand IdbCommand = POSDB.GetSqlStringCommand(Sql);
            POSDB.ExecuteNonQuery(IdbCommand);
        }

        /// <summary>
        /// These readers differ only in the view they query; columns, filter and sort go to
        /// GetDataSet unchanged.
        /// </summary>
        public DataSet GetListHeader(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("v_MDList", columnsToFetch, criteria, sortOrder);
        }
       
        public DataSet GetListDetail(int listId, VeldeBex.Core.ColumnList columns)
        {
            // The filter on ListId is built here, and no sort order is passed.
            return GetDataSet("v_MDListDetail", columns, new VeldeBex.Core.FilterCriteria("ListId = " + listId), null);
        }

        public DataSet GetListDetail(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("v_MDListDetail", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetListCriteria(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("v_MDListCriteria", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetListFilter(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
       {
            return GetDataSet("v_ListPrefFilter", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetUserListSortOrder(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("v_UserListPrefSortOrder", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetDistinctSetList(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {            
            // The caller's sortOrder is replaced, so rows come back ordered by SetId from the same
            // view that GetListFilter reads.
            return GetDataSet("v_ListPrefFilter", columnsToFetch, criteria, new VeldeBex.Core.SortOrder("SetId"));
        }

        /// <summary>
        /// Calls spMDListDetailUpd once per row of listDetail, each as its own command, and an
        /// empty table makes no call. The modifiedBy, modifiedOn and dataVersion arguments are not
        /// sent to the procedure.
        /// </summary>
        public void SaveDetail(int listId, DataTable listDetail, int modifiedBy, DateTime modifiedOn, long dataVersion)
        {
            string currentSql;
            System.Data.Common.DbCommand IdbCommand;
            foreach (DataRow currentDataRow in listDetail.Rows)
            {
                currentSql = "spMDListDetailUpd";
                IdbCommand = POSDB.GetStoredProcCommand(currentSql);
                POSDB.AddInParameter(IdbCommand, "@ListId", DbType.Int32, listId);
                // Each row needs all six of these columns. A missing one makes the DataRow indexer
                // throw ArgumentException, and by then the earlier rows have already been saved.
                POSDB.AddInParameter(IdbCommand, "@FieldName", DbType.String, currentDataRow["FieldName"]);
                POSDB.AddInParameter(IdbCommand, "@AllowDisplay", DbType.String, currentDataRow["AllowDisplay"]);
                POSDB.AddInParameter(IdbCommand, "@DisplayOrder", DbType.String, currentDataRow["DisplayOrder"]);
                POSDB.AddInParameter(IdbCommand, "@AllowFilter", DbType.String, currentDataRow["AllowFilter"]);
                POSDB.AddInParameter(IdbCommand, "@SortSequence", DbType.String, currentDataRow["SortSequence"]);
                POSDB.AddInParameter(IdbCommand, "@SortDirection", DbType.String, currentDataRow["SortDirection"]);
                POSDB.ExecuteNonQuery(IdbCommand);
            }
        }
        public void UpdateFieldWidth(List<DataRow> updatedListFilterRows)
        {
            string currentSql;
            System.Data.Common.DbCommand IdbCommand;
            foreach (DataRow currentDataRow in updatedListFilterRows)
            {
                // Both values go through ToInt with a default of 0, so a null width stores 0. For
                // example, width 120 on detail 7 gives "Update MDListDetail set Width = 120 where
                // Id = 7".
                currentSql = "Update MDListDetail set Width = " + VeldeBex.DBValueToCLRConverter.ToInt(currentDataRow["Width"],0) + " where Id = " + VeldeBex.DBValueToCLRConverter.ToInt(currentDataRow["ListDetailId"],0);
                IdbCommand = POSDB.GetSqlStringCommand(currentSql);
                POSDB.ExecuteNonQuery(IdbCommand);
            } 
        }

        public void Save(DataTable filterSetDetail, int listId, int modifiedBy, DateTime modifiedOn)
        {
            string currentSql;
            System.Data.Common.DbCommand IdbCommand;
            int NewSetId = 0;
            //First Delete Rows from table and Insert as a fresh filter for a list
            DataSet dsListFilter = GetListFilter(null, null, null);
            // Fetches the filter rows of every list, then picks this list's rows in memory,
            // ordered by ListPrefFilterId. Each of those rows is deleted before any insert runs.
            DataRow[] sourceRowsSet = dsListFilter.Tables[0].Select("ListId = " + listId, "ListPrefFilterId");        
            foreach (DataRow deletedSet in sourceRowsSet)
            {
                Delete( VeldeBex.DBValueToCLRConverter.ToInt(deletedSet["ListPrefFilterId"],0));
            }

            // Select() with no arguments returns the current rows, leaving out rows marked
            // deleted. Each row's own ListId is sent as @MDListId, not the listId argument.
            foreach (DataRow currentDataRow in filterSetDetail.Select())
            {
                currentSql = "spListPrefFilterIns";
                IdbCommand = POSDB.GetStoredProcCommand(currentSql);
                POSDB.AddInParameter(IdbCommand, "@MDListId", DbType.Int32, currentDataRow["ListId"]);
                POSDB.AddInParameter(IdbCommand, "@FieldName", DbType.String, currentDataRow["FieldName"]);
                POSDB.AddInParameter(IdbCommand, "@Operator", DbType.String, currentDataRow["Operator"]);
                POSDB.AddInParameter(IdbCommand, "@LogicalOperator", DbType.String, currentDataRow["LogicalOperator"]);
                POSDB.AddInParameter(IdbCommand, "@SetJoinOperator", DbType.String, currentDataRow["SetJoinOperator"]);
                POSDB.AddInParameter(IdbCommand, "@Expr1", DbType.String, currentDataRow["Expr1"]);
                POSDB.AddInParameter(IdbCommand, "@Expr2", DbType.String, currentDataRow["Expr2"]);
                POSDB.AddInParameter(IdbCommand, "@SetId", DbType.Int32, currentDataRow["SetId"]);
                // modifiedOn and modifiedBy are stored as the creation values, because the whole
                // set is inserted anew.
                POSDB.AddInParameter(IdbCommand, "@CreatedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(IdbCommand, "@CreatedById ", DbType.Int32, modifiedBy);
                // The fourth argument of AddOutParameter is the parameter size; the NewId value
                // the procedure returns is not read afterwards.
                POSDB.AddOutParameter(IdbCommand, "NewId", DbType.Int32, NewSetId);
                
                POSDB.ExecuteNonQuery(IdbCommand);
            }
        }
        


        public void Delete(int listPrefId)
        {
            // Deletes one ListPrefFilter row by its Id alone, whatever list it belongs to; Save
            // calls this once for each old row of a list.
            string Sql = "DELETE FROM ListPrefFilter WHERE Id =" + listPrefId;
            System.Data.Common.DbCommand IdbCommand = POSDB.GetSqlStringCommand(Sql);
            POSDB.ExecuteNonQuery(IdbCommand);
        }
    }
}
