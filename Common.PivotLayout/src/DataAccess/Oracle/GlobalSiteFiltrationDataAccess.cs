/*
 * Reads sites and saved site filter criteria from Oracle and writes the criteria back. Site
 * queries read v_psite and add an integer SELECTED column before the rows are moved into the typed
 * site table. A criteria is a header row in PV_FILTER_CRITERIA, written through stored procedures,
 * plus value rows in PV_FILTER_CRITERIA_VALUE keyed by Criteria_code. Saving writes the header
 * first and then replaces every value row for that code, and deleting removes the value rows
 * before the header. New headers are inserted with filter type 'S', and the list and name-check
 * queries look only at that type.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using Oracle.ManagedDataAccess.Client;
using System.Transactions;
using Common.Types.Analytics;

namespace Common.PivotLayout.DataAccess.Oracle
{
    public class GlobalSiteFiltrationDataAccess : DataAccessBaseOracle, IGlobalSiteFiltrationDataAccess
    {
        /// <summary>
        /// Returns every row of v_psite. Adding a column with a DefaultValue to a filled DataTable
        /// sets that value in the existing rows, so every site comes back with SELECTED = 0.
        /// </summary>
        public GlobalSiteFiltrationDataSet.SiteDataTable GetSites()
        {
            GlobalSiteFiltrationDataSet.SiteDataTable sourceTable = new GlobalSiteFiltrationDataSet.SiteDataTable();
            String sqlStatement = String.Empty;
            sqlStatement = "SELECT SITECODE,SITENAME,ALIAS,CITY,STATE,ZONE,COUNTRY,SITETYPE,STORESIZE FROM v_psite";
            DataTable OrigTable = GetDataSet(sqlStatement).Tables[0];
            DataColumn dataColSelected = new DataColumn("SELECTED", typeof(System.Int32)); 
            dataColSelected.DefaultValue = 0;
            OrigTable.Columns.Add(dataColSelected);
            Utilities.BuildTypedDataTable(sourceTable, OrigTable);
            return sourceTable;
        
        }
        /// <summary>
        /// Expects the header in Tables[0].Rows[0] and the values in Tables[1], each row with
        /// CriteriaType and VALUE columns. This is the layout GetUserDefinedCriteriaSet builds.
        /// Returns the criteria code that was written, either the existing Id or the one the insert
        /// procedure assigns.
        /// </summary>
        public int SaveCriteria(DataSet CriteriaSet, CriteriaType assortmentType)
        {
            try
            {
                String query;
                DbCommand pcmd;

                // The scope is created with RequiresNew, so the header and all its values commit
                // together, or none of them when a statement fails.
                using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    using (OracleConnection myConnection = new OracleConnection(VeldeBex.AppContext.ConnectionString))
                    {
                    if (myConnection.State != ConnectionState.Open)
                    { myConnection.Open(); }
                    
                    int criteriaId;
                    int maxId;

                    // ToInt falls back to 0, so a null or DBNull Id is saved as a new criteria.
                    // For example, Id DBNull gives 0 and takes the insert branch, while Id 12
                    // updates code 12.
                    criteriaId =  DBValueToCLRConverter.ToInt(CriteriaSet.Tables[0].Rows[0]["Id"],0);
                    if (criteriaId > 0)
                    {
                        query = "p_pv_filter_criteria_upd";
                        pcmd = POSDB.GetStoredProcCommand(query);
                        POSDB.AddInParameter(pcmd, "p_code", DbType.Int32, criteriaId);
                        // The update procedure gets no name parameter. Only the query string and
                        // the five header columns are sent for an existing code.
                        POSDB.AddInParameter(pcmd, "P_QUERY_STRING", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["CriteriaString"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN1", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["AssrtComponent"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN2", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["ItemPriceType"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN3", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["Condition"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN4", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["AmountFrom"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN5", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["AmountTo"], string.Empty));
                        // Only COLUMN1 to COLUMN5 carry header fields; COLUMN6 to COLUMN10 are
                        // always passed as null.
                        POSDB.AddInParameter(pcmd, "P_COLUMN6", DbType.String, null);
                        POSDB.AddInParameter(pcmd, "P_COLUMN7", DbType.String, null);
                        POSDB.AddInParameter(pcmd, "P_COLUMN8", DbType.String, null);
                        POSDB.AddInParameter(pcmd, "P_COLUMN9", DbType.String, null);
                        POSDB.AddInParameter(pcmd, "P_COLUMN10", DbType.String, null);
                    }
                    else
                    {
                        query = "p_pv_filter_criteria_ins";
                        pcmd = POSDB.GetStoredProcCommand(query);
                        // Type "S" is the value that IsCriteriaNameExist and
                        // GetUserDefinedCriteria filter on. Without it a saved criteria would not
                        // be listed or name-checked.
                        POSDB.AddInParameter(pcmd, "P_FILTER_TYPE", DbType.String, "S");
                        POSDB.AddInParameter(pcmd, "P_NAME", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["CriteriaName"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_QUERY_STRING", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["CriteriaString"],string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN1", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["AssrtComponent"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN2", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["ItemPriceType"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN3", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["Condition"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN4", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["AmountFrom"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN5", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["AmountTo"], string.Empty));
                        POSDB.AddInParameter(pcmd, "P_COLUMN6", DbType.String, null);
                        POSDB.AddInParameter(pcmd, "P_COLUMN7", DbType.String, null);
                        POSDB.AddInParameter(pcmd, "P_COLUMN8", DbType.String, null);
                        POSDB.AddInParameter(pcmd, "P_COLUMN9", DbType.String, null);
                        POSDB.AddInParameter(pcmd, "P_COLUMN10", DbType.String, null);

                        // On insert, p_code is an output that receives the code the procedure
                        // assigns. On update, the same name is an input that carries the existing
                        // code.
                        POSDB.AddOutParameter(pcmd, "p_code", DbType.Int32, 10);
                    }

                    pcmd.Connection = myConnection;
                    POSDB.ExecuteNonQuery(pcmd);
                    maxId = int.Parse(POSDB.GetParameterValue(pcmd, "p_code").ToString());
                    
                    try
                    {
                        // Only a new criteria takes its code from the procedure's output. An
                        // existing one keeps the Id it came with.
                        if (criteriaId <= 0)
                        {
                            criteriaId = int.Parse(POSDB.GetParameterValue(pcmd, "p_code").ToString());
                        }
                        // All value rows for the code are deleted and then re-inserted from
                        // Tables[1]. The stored set ends up exactly matching the DataSet, and an
                        // empty Tables[1] leaves the criteria with no values.
                        query = "Delete from PV_FILTER_CRITERIA_VALUE where Criteria_code = " + criteriaId;
                        pcmd = POSDB.GetSqlStringCommand(query);
                        POSDB.ExecuteNonQuery(pcmd);
                        foreach (DataRow rw in CriteriaSet.Tables[1].Rows)
                        {
                            query = "";
                            // The criteria code is written into the SQL text, while the type and
                            // the value are bound as parameters for each row.
                            query = "Insert into PV_FILTER_CRITERIA_VALUE (Criteria_code, type, VALUE) Values(" +
                                criteriaId + ", :p_type, :p_value)";
                            pcmd = POSDB.GetSqlStringCommand(query);
                            POSDB.AddInParameter(pcmd, "p_type", DbType.String, DBValueToCLRConverter.ToString(rw["CriteriaType"], ""));
                            POSDB.AddInParameter(pcmd, "p_value", DbType.String, DBValueToCLRConverter.ToString(rw["VALUE"], ""));
                            POSDB.ExecuteNonQuery(pcmd);

                        }
                        // Complete is reached only after every value row is inserted. Any
                        // exception skips it, so disposing the scope rolls back the header and
                        // values together.
                        scope.Complete();
                        return criteriaId;
                    }
                    catch (TransactionException ex)
                    {
                        // Rolls back the ambient transaction explicitly before the exception goes
                        // on to the outer handlers.
                        Transaction.Current.Rollback();
                        throw ex;
                    }
                    }
                }
            }
            catch (TransactionAbortedException taex)
            {
                throw taex;
            }
            catch (TransactionException tex)
            {
                throw tex;
            }

        }

        /// <summary>
        /// Compares case-insensitively by upper-casing the name in .NET and NAME in SQL. Single
        /// quotes are doubled so they stay inside the literal: North's becomes 'NORTH''S'. A null
        /// name throws at Replace.
        /// </summary>
        public bool IsCriteriaNameExist(String CriteriaName)
        {
            CriteriaName = CriteriaName.Replace("'", "''");
            DataTable DataTable = new DataTable();
            String sqlStatement = string.Empty;
            sqlStatement = "SELECT NAME FROM PV_FILTER_CRITERIA WHERE UPPER(NAME) = '" + CriteriaName.ToUpper() + "' AND filter_type = 'S'";
            DataTable = GetDataSet(sqlStatement).Tables[0];
            // Any matching row of type 'S' counts as existing; criteria of other filter types are
            // never checked.
            if (DataTable.Rows.Count > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Lists the site-type criteria from V_FILTER_CRITERIA_INFO with the highest Id first.
        /// </summary>
        public DataTable GetUserDefinedCriteria()
        {
            
            DataTable DataTable = new DataTable();
            String sqlStatement = string.Empty;
            sqlStatement = "SELECT ID as Id, NAME as Name, QUERYSTRING as QueryString, FILTERTYPE as FilterType,FILTERTYPEDISPLAY as FilterTypeDisplay FROM V_FILTER_CRITERIA_INFO "; 
            sqlStatement = sqlStatement + " WHERE filtertype = 'S' ORDER BY Id DESC";
            DataTable = GetDataSet(sqlStatement).Tables[0];
            return DataTable;
        }
        /// <summary>
        /// Builds a CriteriaHeader table and a CriteriaCollection table in the shape SaveCriteria
        /// reads back. Only ItemCriteria fills them; any other type returns the two tables with no
        /// columns or rows.
        /// </summary>
        public DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType)
        {
            DataSet ds = new DataSet();
            DataTable CriteriaHeader = ds.Tables.Add("CriteriaHeader");
            DataTable CriteriaCollection = ds.Tables.Add("CriteriaCollection");
            if (assortmentType == CriteriaType.ItemCriteria)
            {
                CriteriaCollection.Columns.Add("SELECTED", typeof(System.Int32));
                CriteriaCollection.Columns.Add("VALUE", typeof(System.String));
                CriteriaCollection.Columns.Add("CriteriaType", typeof(System.String));

                CriteriaHeader.Columns.Add("Id", typeof(System.Int32));
                CriteriaHeader.Columns.Add("CriteriaName", typeof(System.String));
                CriteriaHeader.Columns.Add("FilterType", typeof(System.String));

                CriteriaHeader.Columns.Add("AssrtComponent", typeof(System.String));
                CriteriaHeader.Columns.Add("ItemPriceType", typeof(System.String));
                CriteriaHeader.Columns.Add("Condition", typeof(System.String));
                CriteriaHeader.Columns.Add("AmountFrom", typeof(System.String));
                CriteriaHeader.Columns.Add("AmountTo", typeof(System.String));
                CriteriaHeader.Columns.Add("CriteriaString", typeof(System.String));


                DataTable CriteriaHeaderData = new DataTable();
                string sqlStatement = String.Empty;
                sqlStatement = "SELECT code as Id, NAME AS CriteriaName,Filter_Type, COLUMN1 AS AssrtComponent,COLUMN2 AS ItemPriceType,COLUMN3 AS Condition,COLUMN4 AS AmountFrom,COLUMN5 AS AmountTo,QUERY_STRING AS CriteriaString ";
                sqlStatement = sqlStatement + "FROM PV_FILTER_CRITERIA WHERE code = " + criteriaCode;
                CriteriaHeaderData = GetDataSet(sqlStatement).Tables[0];
                // Load with OverwriteChanges fills the predefined columns by name from the query
                // result. The header holds one row for an existing code and none for an unknown
                // one.
                CriteriaHeader.Load(CriteriaHeaderData.CreateDataReader(), LoadOption.OverwriteChanges);

                DataTable CriteriaCollectionData = new DataTable();
                // Every stored value is returned with SELECTED '1', which loads as the integer 1
                // into the SELECTED column. Stored values therefore come back selected.
                sqlStatement = "SELECT '1' AS \"SELECTED\",VALUE,Type as CriteriaType FROM  PV_FILTER_CRITERIA_VALUE ";
                sqlStatement = sqlStatement + "WHERE Criteria_code = " + criteriaCode;
                CriteriaCollectionData = GetDataSet(sqlStatement).Tables[0];
                CriteriaCollection.Load(CriteriaCollectionData.CreateDataReader(), LoadOption.OverwriteChanges);
            }
            return ds;
        }

        /// <summary>
        /// Same shape as the parameterless GetSites, but limited to one site code and with SELECTED
        /// defaulting to 1. Returns no rows for an unknown code.
        /// </summary>
        public GlobalSiteFiltrationDataSet.SiteDataTable GetSites(int siteCode)
        {
            GlobalSiteFiltrationDataSet.SiteDataTable sourceTable = new GlobalSiteFiltrationDataSet.SiteDataTable();
            String sqlStatement = String.Empty;
            sqlStatement = "SELECT SITECODE,SITENAME,ALIAS,CITY,STATE,ZONE,COUNTRY,SITETYPE,STORESIZE FROM v_psite WHERE SITECODE =" + siteCode;
            DataTable OrigTable = GetDataSet(sqlStatement).Tables[0];
            DataColumn dataColSelected = new DataColumn("SELECTED", typeof(System.Int32));
            dataColSelected.DefaultValue = 1;
            OrigTable.Columns.Add(dataColSelected);
            Utilities.BuildTypedDataTable(sourceTable, OrigTable);
            return sourceTable;

        }
        /// <summary>
        /// Deletes the value rows before the header, so no value rows are left pointing at a
        /// removed code.
        /// </summary>
        public void DeleteCriteria(int criteriaId)
        {
            try
            {
                OracleConnection myConnection = new OracleConnection(VeldeBex.AppContext.ConnectionString);
                if (myConnection.State != ConnectionState.Open)
                { myConnection.Open(); }

                // Suppress runs both deletes outside any ambient transaction, so a rollback by the
                // caller does not undo them.
                using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.Suppress))
                {
                    String query = "Delete from PV_FILTER_CRITERIA_VALUE where criteria_code = " + criteriaId;
                    DbCommand pcmd = POSDB.GetSqlStringCommand(query);
                    POSDB.ExecuteNonQuery(pcmd);
                    query = "";
                    pcmd = null;
                    query = "Delete from PV_FILTER_CRITERIA where code = " + criteriaId;
                    pcmd = POSDB.GetSqlStringCommand(query);
                    POSDB.ExecuteNonQuery(pcmd);
                    scope.Complete();
                    if (myConnection.State == ConnectionState.Open)
                    { myConnection.Close(); }
                }
            }
            catch (TransactionAbortedException taex)
            {
                throw taex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
