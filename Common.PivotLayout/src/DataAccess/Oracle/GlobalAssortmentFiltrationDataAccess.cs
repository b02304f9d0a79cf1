/*
 * Reads the lookup lists used to build assortment filters from Oracle views, tables and stored
 * procedures, and saves, loads, lists, checks and deletes named filter criteria. The simple lists
 * run one fixed SELECT through GetDataSet and hand the first result table, together with a new
 * typed table, to Utilities.BuildTypedDataTable. The division, section, department and article
 * lists cascade: each level's procedure receives the IDs found in the tables passed in for the
 * levels above, packed into PL/SQL associative arrays by ColumnValuesToArray, and returns its rows
 * through a ref cursor. A criteria is stored as one header row in PV_FILTER_CRITERIA plus value
 * rows in PV_FILTER_CRITERIA_VALUE keyed by criteria_code. GetUserDefinedCriteriaSet builds the
 * CriteriaHeader and CriteriaCollection DataSet shape that SaveCriteria reads back.
 */
using System;
using System.Data;
using Common.Types.Analytics;
using VeldeBex.Core;
using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using VeldeBex;
using System.Linq;
using System.Transactions;
namespace Common.PivotLayout.DataAccess.Oracle
{
    /// <summary>
    /// Declares no fields, so calls keep no state between them and the list readers can run in any
    /// order; only the cascade methods depend on the tables the caller passes in.
    /// </summary>
    public class GlobalAssortmentFiltrationDataAccess : DataAccessBaseOracle, IGlobalAssortmentFiltrationDataAccess
    {
        /// <summary>
        /// The aliases give the v_rep_comp result the column names CODE, COMPONENT, DESCRIPTION and
        /// STRING, and those are the names handed to Utilities.BuildTypedDataTable with the typed
        /// table.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.AssortmentComponentsDataTable GetAssortmentComponents()
        {
            GlobalAssortmentFiltrationDataSet.AssortmentComponentsDataTable assortmentComponents = new GlobalAssortmentFiltrationDataSet.AssortmentComponentsDataTable();
            string strSql = string.Empty;
            strSql = "SELECT compid AS CODE,NAME AS COMPONENT,description AS DESCRIPTION,componenet AS STRING FROM v_rep_comp";
            // Only the first table of the returned DataSet is read; a single SELECT produces
            // exactly one.
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(assortmentComponents, dataSetObj);
            return assortmentComponents;
        }
        public GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable GetDSDAssortmentMap()
        {
            GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable dsdAssortmentMap = new GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable();
            string strSql = string.Empty;
            // SELECT is a reserved word in Oracle, so it can only be used as an alias inside
            // double quotes, which also keep its exact case. Every map row comes back with 0 in
            // that column.
            strSql = "SELECT 0 AS \"SELECT\", repmapid AS CODE,mapdisplayname AS DSD_COMPONENT FROM v_rep_map";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(dsdAssortmentMap, dataSetObj);
            return dsdAssortmentMap;
        }
        public GlobalAssortmentFiltrationDataSet.DivisionDataTable GetDivision()
        {
            GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions = new GlobalAssortmentFiltrationDataSet.DivisionDataTable();
            string strSql = string.Empty;
            // The quoted alias keeps SELECTED as written, and every division starts with 0 there.
            // DIVISIONID keeps its own name because GetSection, GetDepartment and GetArticle read
            // that column by name.
            strSql = "SELECT 0 AS \"SELECTED\" ,DIVISIONID , DIVISIONNAME AS DIVISION FROM V_PSITE_DIVISION";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(divisions, dataSetObj);
            return divisions;
        }
        /// <summary>
        /// Sends the DIVISIONID of every row in the given table to
        /// db_pkg_multiselect.p_sectionfetch and returns the sections from its ref cursor. The
        /// table is not filtered on SELECTED or any other flag, so the caller decides which
        /// divisions count by the rows it passes in.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.SectionDataTable GetSection(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions)
        {
            GlobalAssortmentFiltrationDataSet.SectionDataTable sections = new GlobalAssortmentFiltrationDataSet.SectionDataTable();

            OracleCommand dbCommandObject;
            const string procedureName = @"db_pkg_multiselect.p_sectionfetch";
            DataSet dsSelect = null;
            // Rows with a null DIVISIONID are dropped first because Field<int> cannot read DBNull.
            // Example: IDs 2, null and 7 give {2, 7}. If no rows remain, ColumnValuesToArray
            // returns {0}, so the procedure still receives a one-element array and never an empty
            // one.
            var divisionIDArray = ColumnValuesToArray<int>(divisions.Select("DIVISIONID IS NOT NULL"), "DIVISIONID");

            // The cast to OracleCommand is needed to set OracleDbType and CollectionType, which
            // the general DbCommand does not expose.
            dbCommandObject = (OracleCommand)POSDB.GetStoredProcCommand(procedureName);
            dbCommandObject.CommandType = CommandType.StoredProcedure;
            // Parameters are added in the procedure's order. An OracleCommand binds by position
            // unless BindByName is set, so this order must stay in step with the procedure's
            // signature.
            dbCommandObject.Parameters.Add("p_divisionlist", OracleDbType.Int32, divisionIDArray, ParameterDirection.Input);
            // Passes the whole int array as one PL/SQL collection argument, so all division IDs
            // reach the procedure in a single call.
            dbCommandObject.Parameters["p_divisionlist"].CollectionType = OracleCollectionType.PLSQLAssociativeArray;
            // The procedure opens a ref cursor on this output parameter, and GetDataSet reads that
            // cursor into the first table of the DataSet.
            dbCommandObject.Parameters.Add("p_sectionlist", OracleDbType.RefCursor, ParameterDirection.Output);
            
            dsSelect = GetDataSet(dbCommandObject);

            DataTable dataSetObj = dsSelect.Tables[0];
            Utilities.BuildTypedDataTable(sections, dataSetObj);
            return sections;
        }
        /// <summary>
        /// Works like GetSection one level down. The division IDs and the section IDs each go to
        /// p_departmentfetch as a separate associative array, and each list falls back to {0} on
        /// its own when its table has no non-null IDs.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.DepartmentDataTable GetDepartment(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, GlobalAssortmentFiltrationDataSet.SectionDataTable sections)
        {
            GlobalAssortmentFiltrationDataSet.DepartmentDataTable departments = new GlobalAssortmentFiltrationDataSet.DepartmentDataTable();

            OracleCommand dbCommandObject;
            const string procedureName = @"db_pkg_multiselect.p_departmentfetch";
            DataSet dsSelect = null;
            var divisionIDArray = ColumnValuesToArray<int>(divisions.Select("DIVISIONID IS NOT NULL"), "DIVISIONID");
            // Example: with divisions {2} and no sections passed in, the procedure receives
            // p_divisionlist {2} and p_sectionlist {0}.
            var sectionIDArray = ColumnValuesToArray<int>(sections.Select("SECTIONID IS NOT NULL"), "SECTIONID");
            
            dbCommandObject = (OracleCommand)POSDB.GetStoredProcCommand(procedureName);
            dbCommandObject.CommandType = CommandType.StoredProcedure;
            dbCommandObject.Parameters.Add("p_divisionlist", OracleDbType.Int32, divisionIDArray, ParameterDirection.Input);
            dbCommandObject.Parameters["p_divisionlist"].CollectionType = OracleCollectionType.PLSQLAssociativeArray;            
            // The section list must come after the division list to match the procedure's
            // positional order.
            dbCommandObject.Parameters.Add("p_sectionlist", OracleDbType.Int32, sectionIDArray, ParameterDirection.Input);            
            dbCommandObject.Parameters["p_sectionlist"].CollectionType = OracleCollectionType.PLSQLAssociativeArray;
            dbCommandObject.Parameters.Add("p_departmentlist", OracleDbType.RefCursor, ParameterDirection.Output);
            
            dsSelect = GetDataSet(dbCommandObject);

            DataTable dataSetObj = dsSelect.Tables[0];
            Utilities.BuildTypedDataTable(departments, dataSetObj);
            return departments;
        }
        /// <summary>
        /// Third cascade level. It sends the division, section and department IDs as three
        /// associative arrays to p_articlefetch and returns the articles from the ref cursor bound
        /// to p_articlelist.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.ArticleDataTable GetArticle(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, GlobalAssortmentFiltrationDataSet.SectionDataTable sections, GlobalAssortmentFiltrationDataSet.DepartmentDataTable departments)
        {
            GlobalAssortmentFiltrationDataSet.ArticleDataTable articles = new GlobalAssortmentFiltrationDataSet.ArticleDataTable();

            OracleCommand dbCommandObject;
            const string procedureName = @"db_pkg_multiselect.p_articlefetch";
            DataSet dsSelect = null;
            var divisionIDArray = ColumnValuesToArray<int>(divisions.Select("DIVISIONID IS NOT NULL"), "DIVISIONID");
            var sectionIDArray = ColumnValuesToArray<int>(sections.Select("SECTIONID IS NOT NULL"), "SECTIONID");
            // As at the other levels, a department table with no non-null DEPARTMENTID sends {0}.
            var departmentIDArray = ColumnValuesToArray<int>(departments.Select("DEPARTMENTID IS NOT NULL"), "DEPARTMENTID");
            dbCommandObject = (OracleCommand)POSDB.GetStoredProcCommand(procedureName);
            dbCommandObject.CommandType = CommandType.StoredProcedure;
            dbCommandObject.Parameters.Add("p_divisionlist", OracleDbType.Int32, divisionIDArray, ParameterDirection.Input);
            dbCommandObject.Parameters["p_divisionlist"].CollectionType = OracleCollectionType.PLSQLAssociativeArray;    

            dbCommandObject.Parameters.Add("p_sectionlist", OracleDbType.Int32, sectionIDArray, ParameterDirection.Input);            
            dbCommandObject.Parameters["p_sectionlist"].CollectionType = OracleCollectionType.PLSQLAssociativeArray;
            
            dbCommandObject.Parameters.Add("p_departmentlist", OracleDbType.Int32, departmentIDArray, ParameterDirection.Input);            
            dbCommandObject.Parameters["p_departmentlist"].CollectionType = OracleCollectionType.PLSQLAssociativeArray;
            
            // The output cursor is added last, after the three input arrays, matching the position
            // it holds in the procedure's parameter list.
            dbCommandObject.Parameters.Add("p_articlelist", OracleDbType.RefCursor, ParameterDirection.Output);

            dsSelect = GetDataSet(dbCommandObject);

            DataTable dataSetObj = dsSelect.Tables[0];
            Utilities.BuildTypedDataTable(articles, dataSetObj);
            return articles;
        }
        /// <summary>
        /// Each of the six category readers takes no input and reads one V_PSITE_CATn view. It
        /// renames the single column to CATEGORYn and adds SELECTED = 0 to every row.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.Category1DataTable GetCategory1()
        {
            GlobalAssortmentFiltrationDataSet.Category1DataTable category1 = new GlobalAssortmentFiltrationDataSet.Category1DataTable();
            string strSql = string.Empty;
            strSql = "SELECT 0 AS \"SELECTED\",CAT1 AS CATEGORY1 FROM V_PSITE_CAT1";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(category1, dataSetObj);
            return category1;
        }
        public GlobalAssortmentFiltrationDataSet.Category2DataTable GetCategory2()
        {
            GlobalAssortmentFiltrationDataSet.Category2DataTable category2 = new GlobalAssortmentFiltrationDataSet.Category2DataTable();
            string strSql = string.Empty;
            strSql = "SELECT 0 AS \"SELECTED\",CAT2 AS CATEGORY2 FROM V_PSITE_CAT2";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(category2, dataSetObj);
            return category2;
        }
        public GlobalAssortmentFiltrationDataSet.Category3DataTable GetCategory3()
        {
            GlobalAssortmentFiltrationDataSet.Category3DataTable category3 = new GlobalAssortmentFiltrationDataSet.Category3DataTable();
            string strSql = string.Empty;
            strSql = "SELECT 0 AS \"SELECTED\",CAT3 AS CATEGORY3 FROM V_PSITE_CAT3";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(category3, dataSetObj);
            return category3;
        }
        public GlobalAssortmentFiltrationDataSet.Category4DataTable GetCategory4()
        {
            GlobalAssortmentFiltrationDataSet.Category4DataTable category4 = new GlobalAssortmentFiltrationDataSet.Category4DataTable();
            string strSql = string.Empty;
            strSql = "SELECT 0 AS \"SELECTED\",CAT4 AS CATEGORY4 FROM V_PSITE_CAT4";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(category4, dataSetObj);
            return category4;
        }
        public GlobalAssortmentFiltrationDataSet.Category5DataTable GetCategory5()
        {
            GlobalAssortmentFiltrationDataSet.Category5DataTable category5 = new GlobalAssortmentFiltrationDataSet.Category5DataTable();
            string strSql = string.Empty;
            strSql = "SELECT 0 AS \"SELECTED\",CAT5 AS CATEGORY5 FROM V_PSITE_CAT5";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(category5, dataSetObj);
            return category5;
        }
        public GlobalAssortmentFiltrationDataSet.Category6DataTable GetCategory6()
        {
            GlobalAssortmentFiltrationDataSet.Category6DataTable category6 = new GlobalAssortmentFiltrationDataSet.Category6DataTable();
            string strSql = string.Empty;
            strSql = "SELECT 0 AS \"SELECTED\",CAT6 AS CATEGORY6 FROM V_PSITE_CAT6";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(category6, dataSetObj);
            return category6;
        }
        /// <summary>
        /// Builds this list from the DESC1 values of INVITEM itself and not from a view. NVL turns
        /// null into '-' before DISTINCT is applied, so all null descriptions collapse into one '-'
        /// row, which also merges with any stored '-'. Example: DESC1 values null, 'Red', null and
        /// 'Red' give two rows, '-' and 'Red'.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.Description1DataTable GetDescription1()
        {
            GlobalAssortmentFiltrationDataSet.Description1DataTable description1 = new GlobalAssortmentFiltrationDataSet.Description1DataTable();
            string strSql = string.Empty;
            // The constant 0 is the same in every row, so it does not change which rows DISTINCT
            // keeps. ORDER BY can name the alias DESCRIPTION1 because Oracle resolves select-list
            // aliases there.
            strSql = "SELECT DISTINCT 0 AS \"SELECTED\",NVL(DESC1,'-') AS DESCRIPTION1 FROM INVITEM ORDER BY DESCRIPTION1";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(description1, dataSetObj);
            return description1;
        }
        public GlobalAssortmentFiltrationDataSet.Description2DataTable GetDescription2()
        {
            GlobalAssortmentFiltrationDataSet.Description2DataTable description2 = new GlobalAssortmentFiltrationDataSet.Description2DataTable();
            string strSql = string.Empty;
            // Same rules as GetDescription1, applied to DESC2; the readers for DESC3 to DESC6
            // below follow the same pattern.
            strSql = "SELECT DISTINCT 0 AS \"SELECTED\",NVL(DESC2,'-') AS DESCRIPTION2 FROM INVITEM ORDER BY DESCRIPTION2";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(description2, dataSetObj);
            return description2;
        }
        public GlobalAssortmentFiltrationDataSet.Description3DataTable GetDescription3()
        {
            GlobalAssortmentFiltrationDataSet.Description3DataTable description3 = new GlobalAssortmentFiltrationDataSet.Description3DataTable();
            string strSql = string.Empty;
            strSql = "SELECT DISTINCT 0 AS \"SELECTED\",NVL(DESC3,'-') AS DESCRIPTION3 FROM INVITEM ORDER BY DESCRIPTION3";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(description3, dataSetObj);
            return description3;
        }
        public GlobalAssortmentFiltrationDataSet.Description4DataTable GetDescription4()
        {
            GlobalAssortmentFiltrationDataSet.Description4DataTable description4 = new GlobalAssortmentFiltrationDataSet.Description4DataTable();
            string strSql = string.Empty;
            strSql = "SELECT DISTINCT 0 AS \"SELECTED\",NVL(DESC4,'-') AS DESCRIPTION4 FROM INVITEM ORDER BY DESCRIPTION4";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(description4, dataSetObj);
            return description4;
        }
        public GlobalAssortmentFiltrationDataSet.Description5DataTable GetDescription5()
        {
            GlobalAssortmentFiltrationDataSet.Description5DataTable description5 = new GlobalAssortmentFiltrationDataSet.Description5DataTable();
            string strSql = string.Empty;
            strSql = "SELECT DISTINCT 0 AS \"SELECTED\",NVL(DESC5,'-') AS DESCRIPTION5 FROM INVITEM ORDER BY DESCRIPTION5";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(description5, dataSetObj);
            return description5;
        }
        public GlobalAssortmentFiltrationDataSet.Description6DataTable GetDescription6()
        {
            GlobalAssortmentFiltrationDataSet.Description6DataTable description6 = new GlobalAssortmentFiltrationDataSet.Description6DataTable();
            string strSql = string.Empty;
            strSql = "SELECT DISTINCT 0 AS \"SELECTED\",NVL(DESC6,'-') AS DESCRIPTION6 FROM INVITEM ORDER BY DESCRIPTION6";
            DataTable dataSetObj = GetDataSet(strSql).Tables[0];
            Utilities.BuildTypedDataTable(description6, dataSetObj);
            return description6;
        }


        /// <summary>
        /// Inserts or updates one criteria header, replaces all of its value rows, and returns the
        /// criteria code. CriteriaSet must contain a CriteriaHeader table with at least one row, of
        /// which only row 0 is read. It must also contain a CriteriaCollection table with VALUE and
        /// CriteriaType columns, the shape that GetUserDefinedCriteriaSet builds.
        /// </summary>
        public int SaveCriteria(DataSet CriteriaSet, CriteriaType assortmentType)
        {
            try
            {
                // The scope is created with RequiresNew, so these commands run in their own
                // transaction and do not join any transaction the caller already has open.
                using (TransactionScope currentTransactionScope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {

                    DbCommand dbCommandObject;
                    string strTableName = string.Empty;
                    // The connection is opened inside the scope and is disposed by this using
                    // block on every exit path, including exceptions.
                    using (OracleConnection mConn = new OracleConnection(VeldeBex.AppContext.ConnectionString))
                    {

                    if (mConn.State != ConnectionState.Open)
                    {
                        mConn.Open();
                    }
                    // Only row 0 of CriteriaHeader is read. An empty header table throws here,
                    // before any command runs. An Id that converts to the 0 fallback is treated
                    // like a new criteria.
                    int iFilterCode = VeldeBex.DBValueToCLRConverter.ToInt(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["Id"], 0);
                    int iRValue;
                    // Example: Id 7 runs p_pv_filter_criteria_upd with p_code 7 as input, while Id
                    // 0 runs p_pv_filter_criteria_ins, which returns the new code in p_code.
                    if (iFilterCode > 0)
                    {
                        strTableName = "p_pv_filter_criteria_upd";
                        dbCommandObject = POSDB.GetStoredProcCommand(strTableName);
                        POSDB.AddInParameter(dbCommandObject, "p_code", DbType.Int32, iFilterCode);
                        // The update sends no P_NAME and no P_FILTER_TYPE, so CriteriaName and the
                        // assortmentType argument are not used on this path.
                        POSDB.AddInParameter(dbCommandObject, "P_QUERY_STRING", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["CriteriaString"], string.Empty));
                        // AssrtComponent, ItemPriceType, Condition, AmountFrom and AmountTo go
                        // into P_COLUMN1 to P_COLUMN5. GetUserDefinedCriteriaSet reads COLUMN1 to
                        // COLUMN5 back under those same names.
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN1", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["AssrtComponent"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN2", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["ItemPriceType"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN3", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["Condition"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN4", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["AmountFrom"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN5", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["AmountTo"], string.Empty));
                        // P_COLUMN6 to P_COLUMN10 are sent as null on both the update and the
                        // insert path.
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN6", DbType.String, null);
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN7", DbType.String, null);
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN8", DbType.String, null);
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN9", DbType.String, null);
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN10", DbType.String, null);
                    }
                    else
                    {
                        strTableName = "p_pv_filter_criteria_ins";
                        dbCommandObject = POSDB.GetStoredProcCommand(strTableName);
                        // GetUserDefinedCriteria(CriteriaType) and IsCriteriaNameExist look up
                        // filter_type by the enum's name, for example ASSORTMENT.
                        POSDB.AddInParameter(dbCommandObject, "P_FILTER_TYPE", DbType.String, assortmentType);
                        POSDB.AddInParameter(dbCommandObject, "P_NAME", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["CriteriaName"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_QUERY_STRING", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["CriteriaString"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN1", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["AssrtComponent"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN2", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["ItemPriceType"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN3", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["Condition"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN4", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["AmountFrom"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN5", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["AmountTo"], string.Empty));
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN6", DbType.String, null);
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN7", DbType.String, null);
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN8", DbType.String, null);
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN9", DbType.String, null);
                        POSDB.AddInParameter(dbCommandObject, "P_COLUMN10", DbType.String, null);
                        // Here p_code is an output parameter of size 10. The procedure fills it
                        // with the new code, which the rest of the method uses.
                        POSDB.AddOutParameter(dbCommandObject, "p_code", DbType.Int32, 10);
                    }
                    dbCommandObject.Connection = mConn;
                    POSDB.ExecuteNonQuery(dbCommandObject);
                    // p_code is read back on both paths; on update it still holds the input code.
                    // If the procedure leaves it null, ToString returns an empty string and
                    // int.Parse throws, so the scope is never completed.
                    iRValue = int.Parse(POSDB.GetParameterValue(dbCommandObject, "p_code").ToString());
                    try
                    {
                        // On insert, the new code replaces 0 so that the value rows written below
                        // are tied to the new header.
                        if (iFilterCode == 0)
                        {
                            iFilterCode = int.Parse(POSDB.GetParameterValue(dbCommandObject, "p_code").ToString());
                        }
                        string strSql;
                        // All existing value rows for the code are deleted first, so the saved
                        // collection replaces the old one instead of adding to it. iFilterCode is
                        // an int, so the concatenated text adds only digits to the SQL.
                        strSql = @"Delete from PV_FILTER_CRITERIA_VALUE where criteria_code = " + iFilterCode;
                        DbCommand dbCommand = POSDB.GetSqlStringCommand(strSql);
                        POSDB.ExecuteNonQuery(dbCommand);
                        // Runs one INSERT per CriteriaCollection row; an empty collection leaves
                        // the criteria with no value rows. Type and value go in as bind
                        // parameters, and a cell that converts to its fallback is stored as an
                        // empty string.
                        foreach (DataRow oRow in CriteriaSet.Tables["CriteriaCollection"].Rows)
                        {
                            strSql = "";
                            strSql = @"Insert into PV_FILTER_CRITERIA_VALUE (Criteria_code, type, VALUE) Values(" + iFilterCode + ",:p_type,:p_value)";
                            DbCommand dbCommand2 = POSDB.GetSqlStringCommand(strSql);
                            POSDB.AddInParameter(dbCommand2, "p_type", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(oRow["CriteriaType"], ""));
                            POSDB.AddInParameter(dbCommand2, "p_value", DbType.String, VeldeBex.DBValueToCLRConverter.ToString(oRow["VALUE"], string.Empty));
                            POSDB.ExecuteNonQuery(dbCommand2);
                        }
                        // Complete is called only after the header and every value row have been
                        // written. An exception anywhere before this point disposes the scope
                        // without Complete, and the transaction rolls back.
                        currentTransactionScope.Complete();
                        return iFilterCode;

                    }
                    catch (TransactionException ex)
                    {
                        // This handler catches only TransactionException; it rolls back the
                        // ambient transaction and rethrows the exception.
                        Transaction.Current.Rollback();
                        throw ex;
                    }
                    }
                } //end of using TransactionScope

            } //end of try
            catch (TransactionAbortedException ex)
            {
                throw ex;
            }
            catch (TransactionException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists every criteria whose filter type is not 'S', newest first by ID. The aliases are
        /// double-quoted so Oracle returns them in mixed case (Id, Name, QueryString and so on),
        /// since unquoted aliases come back upper-case.
        /// </summary>
        public DataTable GetUserDefinedCriteria()
        {
            DataTable userDefinedCriteria = new DataTable();
            string strSql = string.Empty;
            strSql = "SELECT ID as \"Id\", NAME as \"Name\", QUERYSTRING as \"QueryString\", FILTERTYPE as \"FilterType\", FILTERTYPEDISPLAY as \"FilterTypeDisplay\"  FROM V_FILTER_CRITERIA_INFO WHERE filtertype <> 'S'  ORDER BY ID DESC";
            userDefinedCriteria = GetDataSet(strSql).Tables[0];
            return userDefinedCriteria;
        }

        /// <summary>
        /// Lists the criteria of one filter type, given as the exact text stored in filtertype and
        /// bound as :p_filtertype. SELECT * keeps the view's own column names. Id in ORDER BY
        /// resolves to the view's ID column because Oracle folds unquoted names to upper case.
        /// </summary>
        public DataTable GetUserDefinedCriteria(string assortmentType)
        {
            DataTable userDefinedCriteria = new DataTable();
            string strSql = string.Empty;
            strSql = @"SELECT * FROM V_FILTER_CRITERIA_INFO WHERE filtertype = :p_filtertype  ORDER BY Id DESC";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(strSql);
            POSDB.AddInParameter(dbCommand, "p_filtertype", DbType.String, assortmentType);
            userDefinedCriteria = GetDataSet(dbCommand).Tables[0];
            return userDefinedCriteria;
        }
        /// <summary>
        /// Loads one saved criteria into a DataSet whose table and column names are the ones
        /// SaveCriteria reads, so the set can be edited and saved back. The header columns are the
        /// same for every type; only the first collection column differs by branch.
        /// </summary>
        public DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType)
        {
            DataSet result = new DataSet();
            DataTable dHead = result.Tables.Add("CriteriaHeader");
            DataTable dDetail = result.Tables.Add("CriteriaCollection");
            // ASSORTMENT gets an int SELECTED column, and every other type gets a string Remove
            // column in that place.
            if (assortmentType == CriteriaType.ASSORTMENT)
            {
                dDetail.Columns.Add("SELECTED", typeof(int));
                dDetail.Columns.Add("VALUE", typeof(string));
                dDetail.Columns.Add("CriteriaType", typeof(string));

                dHead.Columns.Add("Id", typeof(int));
                dHead.Columns.Add("CriteriaName", typeof(string));
                dHead.Columns.Add("FilterType", typeof(string));
                dHead.Columns.Add("AssrtComponent", typeof(string));
                dHead.Columns.Add("ItemPriceType", typeof(string));
                dHead.Columns.Add("Condition", typeof(string));
                dHead.Columns.Add("AmountFrom", typeof(string));
                dHead.Columns.Add("AmountTo", typeof(string));
                dHead.Columns.Add("CriteriaString", typeof(string));

                DataTable Header = new DataTable();
                string strSql = string.Empty;
                // criteriaCode is an int, so the concatenated text adds only digits. If no
                // criteria has that code, CriteriaHeader stays empty, and SaveCriteria would then
                // fail on Rows[0] if this set were passed to it.
                strSql = @"SELECT code as Id, NAME AS CriteriaName,Filter_Type as FilterType, COLUMN1 AS AssrtComponent,COLUMN2 AS ItemPriceType,COLUMN3 AS Condition,COLUMN4 AS AmountFrom,COLUMN5 AS AmountTo,QUERY_STRING AS CriteriaString FROM PV_FILTER_CRITERIA WHERE code = " + criteriaCode;
                Header = GetDataSet(strSql).Tables[0];
                // Load copies the fetched rows into the predefined columns, and OverwriteChanges
                // leaves the loaded rows in the Unchanged state.
                dHead.Load(Header.CreateDataReader(), LoadOption.OverwriteChanges);

                DataTable Collection = new DataTable();
                // The constant '1' marks every loaded value as selected.
                strSql = @"SELECT '1' AS ""SELECTED"",VALUE,Type as CriteriaType FROM  PV_FILTER_CRITERIA_VALUE WHERE Criteria_code = " + criteriaCode;
                Collection = GetDataSet(strSql).Tables[0];
                dDetail.Load(Collection.CreateDataReader(), LoadOption.OverwriteChanges);
            }
            else
            {
                dDetail.Columns.Add("Remove", typeof(string));
                dDetail.Columns.Add("VALUE", typeof(string));
                dDetail.Columns.Add("CriteriaType", typeof(string));

                dHead.Columns.Add("Id", typeof(int));
                dHead.Columns.Add("CriteriaName", typeof(string));
                dHead.Columns.Add("FilterType", typeof(string));
                dHead.Columns.Add("AssrtComponent", typeof(string));
                dHead.Columns.Add("ItemPriceType", typeof(string));
                dHead.Columns.Add("Condition", typeof(string));
                dHead.Columns.Add("AmountFrom", typeof(string));
                dHead.Columns.Add("AmountTo", typeof(string));
                dHead.Columns.Add("CriteriaString", typeof(string));

                DataTable Header = new DataTable();
                string strSql = string.Empty;
                strSql = @"SELECT code as Id , NAME AS CriteriaName,Filter_Type as FilterType,COLUMN1 AS AssrtComponent,COLUMN2 AS ItemPriceType,COLUMN3 AS Condition,COLUMN4 AS AmountFrom,COLUMN5 AS AmountTo,QUERY_STRING AS CriteriaString FROM PV_FILTER_CRITERIA WHERE code = " + criteriaCode;
                Header = GetDataSet(strSql).Tables[0];
                dHead.Load(Header.CreateDataReader(), LoadOption.OverwriteChanges);

                DataTable Collection = new DataTable();
                // Every value row carries the text 'Remove' in the Remove column.
                strSql = @"SELECT 'Remove' AS ""Remove"",VALUE,Type as CriteriaType FROM  PV_FILTER_CRITERIA_VALUE WHERE Criteria_code = " + criteriaCode;
                Collection = GetDataSet(strSql).Tables[0];
                dDetail.Load(Collection.CreateDataReader(), LoadOption.OverwriteChanges);
            }
            return result;
        }
        /// <summary>
        /// Checks case-insensitively whether a criteria of the given type already uses this name.
        /// Single quotes are doubled so that the name stays inside the SQL literal; for example,
        /// O'Neil becomes O''Neil. A null name throws at Replace.
        /// </summary>
        public bool IsCriteriaNameExist(string CriteriaName, CriteriaType assortmentType)
        {
            CriteriaName = CriteriaName.Replace("'", "''");
            DataTable result = new DataTable();
            string strSql = string.Empty;
            // Both sides are upper-cased, so 'Summer' matches a stored 'SUMMER'. The enum is
            // written as its name, for example filter_type = 'ASSORTMENT'.
            strSql = "SELECT NAME FROM PV_FILTER_CRITERIA WHERE UPPER(NAME) = '" + CriteriaName.ToUpper() + "' AND filter_type = '" + assortmentType + "'";
            result = GetDataSet(strSql).Tables[0];
            // Any match returns true, including several rows with the same name.
            if (result.Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Works like the string overload but writes the enum's name straight into the SQL literal,
        /// so CriteriaType.ASSORTMENT matches filtertype 'ASSORTMENT'. Rows come back in ascending
        /// CODE order, not newest first.
        /// </summary>
        public DataTable GetUserDefinedCriteria(CriteriaType assortmentType)
        {
            DataTable userDefinedCriteria = new DataTable();
            string strSql = string.Empty;
            strSql = @"SELECT * FROM V_FILTER_CRITERIA_INFO WHERE filtertype = '" + assortmentType + @"' ORDER BY CODE";
            userDefinedCriteria = GetDataSet(strSql).Tables[0];
            return userDefinedCriteria;
        }

        /// <summary>
        /// Finds items whose barcode or item code equals the input and returns the name, barcode
        /// and item id of each match, plus a constant Remove column.
        /// </summary>
        public DataTable GetBarcodeList(string barcode)
        {
            DataTable userDefinedCriteria = new DataTable();
            string strSql = string.Empty;            
            // Each NVL falls back to the other code when one is null. Example: an item with
            // BARCODE null and ICODE 'X1' returns Barcode and ItemId both 'X1'. An item with
            // BARCODE 'B' and ICODE 'I' returns Barcode 'B' and ItemId 'I' and matches an input of
            // either 'B' or 'I'.
            strSql = "SELECT item as ItemName,(NVL(BARCODE,ICODE)) Barcode, (NVL(ICODE, BARCODE)) ItemId, 'Remove' as \"Remove\"  FROM v_item WHERE (NVL(BARCODE,ICODE)) = :p_barcode1 or (NVL(ICODE, BARCODE))= :p_barcode2";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(strSql);
            // Each placeholder gets its own parameter with the same value, so binding works
            // whether parameters are matched by name or by position.
            POSDB.AddInParameter(dbCommand, "p_barcode1", DbType.String, barcode);
            POSDB.AddInParameter(dbCommand, "p_barcode2", DbType.String, barcode);
            userDefinedCriteria = GetDataSet(dbCommand).Tables[0];
            return userDefinedCriteria;
        }

        /// <summary>
        /// Deletes a criteria's value rows and then its header row. A code that does not exist
        /// deletes nothing and does not throw.
        /// </summary>
        public void DeleteCriteria(int criteriaId)
        {
            try
            {
                OracleConnection mConn = new OracleConnection(VeldeBex.AppContext.ConnectionString);
                if (mConn.State != ConnectionState.Open)
                {
                    mConn.Open();
                }
                // Under Suppress the two deletes run outside any ambient transaction, including
                // one the caller has open. They do not roll back together, so if the second delete
                // fails, the first one stays done.
                using (TransactionScope oTransactionScope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.Suppress))
                {
                    // Value rows are removed before the header that they reference through
                    // criteria_code.
                    string strSql = @"Delete from PV_FILTER_CRITERIA_VALUE where criteria_code = " + criteriaId;
                    DbCommand dbCommand = POSDB.GetSqlStringCommand(strSql);
                    POSDB.ExecuteNonQuery(dbCommand);
                    strSql = "";
                    dbCommand = null;
                    strSql = @"Delete from PV_FILTER_CRITERIA where code = " + criteriaId;
                    dbCommand = POSDB.GetSqlStringCommand(strSql);
                    POSDB.ExecuteNonQuery(dbCommand);
                    // Under Suppress there is no transaction to commit, so Complete has no effect
                    // on whether the deletes persist.
                    oTransactionScope.Complete();
                    if (mConn.State == ConnectionState.Open)
                    {
                        mConn.Close();
                    }
                }
            }
            catch (TransactionAbortedException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Turns one column of the given rows into an array for binding. Example: rows with 3, 5
        /// and 9 give {3, 5, 9}. A null or empty row array gives the one-element array
        /// {default(T)}, which for int is {0}.
        /// </summary>
        public T[] ColumnValuesToArray<T>(DataRow[] rows, string columnName)
        {
            T[] result;
            if (rows != null && rows.Length > 0)
            {
                // Only the first row's table is checked. Rows returned by a single
                // DataTable.Select all belong to the same table.
                if (!rows[0].Table.Columns.Contains(columnName))
                {
                    throw new Exception(string.Format("Column '{0}' does not exist in collection.", columnName));
                }
                // For a value type T, Field<T> throws on a DBNull cell, which is why the callers
                // select only rows where the column IS NOT NULL.
                result = (from row in rows.AsEnumerable()
                          select row.Field<T>(columnName)).ToArray<T>();
            }
            else
            {
                result = new T[]
                {
                default(T)
                };
            }
            return result;
        }
        /// <summary>
        /// Works like the generic version for strings. Field&lt;string&gt; returns null for a
        /// DBNull cell, so null values come through as null elements and do not throw.
        /// </summary>
        public string[] ColumnValuesToArray(DataRow[] rows, string columnName)
        {
            string[] result;
            if (rows != null && rows.Length > 0)
            {
                if (!rows[0].Table.Columns.Contains(columnName))
                {
                    throw new Exception(string.Format("Column '{0}' does not exist in collection.", columnName));
                }
                result = (from row in rows.AsEnumerable()
                          select row.Field<string>(columnName)).ToArray<string>();
            }
            else
            {
                // For no rows, the fallback element is the text '0' with the single quotes
                // included, unlike the generic version's default value.
                result = new string[]
                {
                    "'0'"
                };
            }
            return result;
        }

    }
}
