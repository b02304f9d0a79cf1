/*
 * Reads assortment-creation data from Oracle and starts assortment generation through a package
 * procedure. GetDSDAssortmentMap supplies the selectable map rows, and GenerateAssortment turns
 * their CODE values into an integer associative array with ColumnValuesToArray. It sends that
 * array with an option letter and reads back a row count. The criteria readers query the
 * filter-criteria views and tables and return either the raw table or a DataSet holding a
 * CriteriaHeader table and a CriteriaCollection table. All SQL runs through GetDataSet or POSDB
 * from the Oracle base class.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Oracle;
using Common.Types.Analytics;
using System.Linq;

namespace Common.PivotLayout.DataAccess.Oracle
{
    /// <summary>
    /// Implements IAssortmentCreationDataAccess on top of DataAccessBaseOracle, whose GetDataSet
    /// and POSDB members carry out every query and procedure call in this class.
    /// </summary>
    public class AssortmentCreationDataAccess : DataAccessBaseOracle, IAssortmentCreationDataAccess
    {
        /// <summary>
        /// Gets the DSD assortment map.
        /// </summary>
        /// <returns></returns>
        public AssortmentCreationDataSet.DSDAssortmentMapDataTable GetDSDAssortmentMap()
        {
            // The typed table fixes the column schema, and BuildTypedDataTable copies the untyped
            // query result into it before it is returned.
            AssortmentCreationDataSet.DSDAssortmentMapDataTable dt = new AssortmentCreationDataSet.DSDAssortmentMapDataTable();
            string strSQL = string.Empty;
            // SELECT is quoted because it is a reserved word in Oracle. The constant 0 gives every
            // map row an unticked selection column next to its CODE and display name.
            strSQL = "SELECT 0 AS \"SELECT\", repmapid AS CODE,mapdisplayname AS DSD_COMPONENT FROM v_rep_map";
            System.Data.DataTable dtTemp = GetDataSet(strSQL).Tables[0];
            Utilities.BuildTypedDataTable(dt, dtTemp);
            return dt;
        }

        /// <summary>
        /// Generates the master assortment.
        /// </summary>
        /// <param name="option">The option.</param>
        /// <param name="DSDAssortmentMaps">The DSD assortment maps.</param>
        /// <returns></returns>
        public int GenerateAssortment(string option, AssortmentCreationDataSet.DSDAssortmentMapDataTable DSDAssortmentMaps)
        {
            OracleCommand cmdMasterAssortmentCreation;
            string strStoredProceduresName = string.Empty;
            int iresults;
            int[] iArray = null;
            int[] AddArray = null;
            int[] MapArray = null;
            // Only rows with a non-null CODE are read, because Field<int> cannot convert DBNull.
            // If no row qualifies, the helper yields the single-element array {0} rather than an
            // empty one.
            AddArray = ColumnValuesToArray<int>(DSDAssortmentMaps.Select("CODE IS NOT NULL"), "CODE");
            // iArray and AddArray refer to the same array, so options C and M bind identical
            // lists.
            iArray = AddArray;
            System.Data.DataRow[] dr = null;
            // dr is null, so this always yields {0}, and option A therefore sends just that value
            // whatever maps are selected.
            MapArray = ColumnValuesToArray<int>(dr, "");
            strStoredProceduresName = "db_pkg_adapter.p_rep_assrt_pulling";
            // POSDB builds the command for the named package procedure. The cast to OracleCommand
            // is needed to set the Oracle-specific parameter types and collection type below.
            DbCommand command = POSDB.GetStoredProcCommand(strStoredProceduresName);
            cmdMasterAssortmentCreation = (OracleCommand)command;
            cmdMasterAssortmentCreation.CommandType = CommandType.StoredProcedure;
            // ODP.NET binds parameters by position unless BindByName is set, so the order of these
            // Add calls must match the procedure's parameter order.
            cmdMasterAssortmentCreation.Parameters.Add("p_option_type", OracleDbType.Char, option, ParameterDirection.Input);

            // The option picks which array is bound. An option other than A, C or M adds no list,
            // and the lookup by name on the following statement then finds no p_selectedlist
            // parameter.
            if (option == "A")
                cmdMasterAssortmentCreation.Parameters.Add("p_selectedlist", OracleDbType.Int32, MapArray, System.Data.ParameterDirection.Input);
            else if (option == "C")
                cmdMasterAssortmentCreation.Parameters.Add("p_selectedlist", OracleDbType.Int32, iArray, System.Data.ParameterDirection.Input);
            else if (option == "M")
                cmdMasterAssortmentCreation.Parameters.Add("p_selectedlist", OracleDbType.Int32, AddArray, System.Data.ParameterDirection.Input);

            // Marking the parameter as a PL/SQL associative array lets ODP.NET pass the whole int
            // array in one call instead of a single scalar.
            cmdMasterAssortmentCreation.Parameters["p_selectedlist"].CollectionType = OracleCollectionType.PLSQLAssociativeArray;
            // The output parameter receives the procedure's row count; 10 is only the initial
            // value handed to Add.
            cmdMasterAssortmentCreation.Parameters.Add("p_rowcount", OracleDbType.Int32, 10, System.Data.ParameterDirection.Output);
            POSDB.ExecuteNonQuery(cmdMasterAssortmentCreation);
            // The output value is read back through POSDB after execution and parsed from its
            // string form into the returned int.
            iresults = int.Parse(POSDB.GetParameterValue(cmdMasterAssortmentCreation, "p_rowcount").ToString());
            return iresults;
        }

        /// <summary>
        /// Gets the user defined criteria.
        /// </summary>
        /// <param name="assortmentType">Type of the assortment.</param>
        /// <returns></returns>
        public System.Data.DataTable GetUserDefinedCriteria(CriteriaType assortmentType)
        {
            System.Data.DataTable dtCriteriaLibrary = new System.Data.DataTable();
            string sql = string.Empty;
            // The enum is concatenated by its name, so CriteriaType.Item filters on FilterType =
            // 'Item'. Rows come back ordered by CODE.
            sql = "SELECT ID as Id, NAME as Name, QUERYSTRING as QueryString, FILTERTYPE as FilterType, FILTERTYPEDISPLAY as FilterTypeDisplay " +
                  " FROM V_FILTER_CRITERIA_INFO WHERE FilterType = '" + assortmentType + "' ORDER BY CODE";
            dtCriteriaLibrary = GetDataSet(sql).Tables[0];
            return dtCriteriaLibrary;
        }

        /// <summary>
        /// Gets the user defined criteria set.
        /// </summary>
        /// <param name="criteriaCode">The criteria code.</param>
        /// <returns></returns>
        public DataSet GetUserDefinedCriteriaSet(int criteriaCode,CriteriaType assortmentType)
        {
            // Both tables get explicit columns first, so Load converts reader values into these
            // types. For example, the query's '1' text becomes the int SELECTED, and COLUMN4 and
            // COLUMN5 become decimals.
            DataSet dsCriteriaSet = new DataSet();
            System.Data.DataTable dtCriteriaHeader = dsCriteriaSet.Tables.Add("CriteriaHeader");
            System.Data.DataTable dtCriteriaValueCollection = dsCriteriaSet.Tables.Add("CriteriaCollection");
            dtCriteriaValueCollection.Columns.Add("SELECTED", typeof(int));
            dtCriteriaValueCollection.Columns.Add("VALUE", typeof(string));
            dtCriteriaValueCollection.Columns.Add("TYPE", typeof(string));
            dtCriteriaHeader.Columns.Add("CriteriaName", typeof(string));
            dtCriteriaHeader.Columns.Add("AssrtComponent", typeof(int));
            dtCriteriaHeader.Columns.Add("ItemPriceType", typeof(string));
            dtCriteriaHeader.Columns.Add("Condition", typeof(string));
            dtCriteriaHeader.Columns.Add("AmountFrom", typeof(decimal));
            dtCriteriaHeader.Columns.Add("AmountTo", typeof(decimal));
            dtCriteriaHeader.Columns.Add("CriteriaString", typeof(string));
            System.Data.DataTable dtCriteriaHeaderTemp = new System.Data.DataTable();
            string strSQLQuery = string.Empty;
            // criteriaCode is an int, so the WHERE clause always compares against a numeric
            // literal. The aliases match the header column names so that Load maps them by name.
            strSQLQuery = "SELECT code, NAME AS CriteriaName,Filter_Type as FilterType, COLUMN1 AS AssrtComponent,"
                        + "COLUMN2 AS ItemPriceType,COLUMN3 AS Condition,COLUMN4 AS AmountFrom,COLUMN5 AS AmountTo,"
                        + "QUERY_STRING AS CriteriaString FROM PV_FILTER_CRITERIA "
                        + "WHERE code = " + criteriaCode;
            dtCriteriaHeaderTemp = GetDataSet(strSQLQuery).Tables[0];
            // OverwriteChanges loads the rows into the prepared header table in the Unchanged
            // state.
            dtCriteriaHeader.Load(dtCriteriaHeaderTemp.CreateDataReader(), LoadOption.OverwriteChanges);


            System.Data.DataTable dtCriteriaValueCollectionTemp = new System.Data.DataTable();
            // The constant '1' marks every returned value row as selected.
            strSQLQuery = "SELECT '1' AS \"SELECTED\",VALUE,Type FROM "
                        + " PV_FILTER_CRITERIA_VALUE WHERE Criteria_code = " + criteriaCode;
            dtCriteriaValueCollectionTemp = GetDataSet(strSQLQuery).Tables[0];

            dtCriteriaValueCollection.Load(dtCriteriaValueCollectionTemp.CreateDataReader(), LoadOption.OverwriteChanges);
            // AcceptChanges leaves both tables with no pending changes, so only edits a caller
            // makes afterwards are tracked.
            dsCriteriaSet.AcceptChanges();
            return dsCriteriaSet;
        }

        /// <summary>
        /// Gets the user defined criteria set.
        /// </summary>
        /// <param name="criteriaCode">The criteria code.</param>
        /// <returns></returns>
        public DataSet GetSiteUserDefinedCriteriaSet(int criteriaCode,CriteriaType assortmentType)
        {
            DataSet dsCriteriaSet = new DataSet();
            System.Data.DataTable dtCriteriaHeader = dsCriteriaSet.Tables.Add("CriteriaHeader");
            System.Data.DataTable dtCriteriaValueCollection = dsCriteriaSet.Tables.Add("CriteriaCollection");
            // Only the Item criteria type is filled. For any other type, the returned DataSet
            // holds two empty tables with no columns.
            if (assortmentType == CriteriaType.Item)
            {
                dtCriteriaValueCollection.Columns.Add("SELECTED", typeof(int));
                dtCriteriaValueCollection.Columns.Add("VALUE", typeof(string));
                dtCriteriaValueCollection.Columns.Add("CriteriaType", typeof(string));
                dtCriteriaHeader.Columns.Add("Id", typeof(int));
                dtCriteriaHeader.Columns.Add("CriteriaName", typeof(string));
                dtCriteriaHeader.Columns.Add("FilterType", typeof(string));
                dtCriteriaHeader.Columns.Add("AssrtComponent", typeof(string));
                dtCriteriaHeader.Columns.Add("ItemPriceType", typeof(string));
                dtCriteriaHeader.Columns.Add("Condition", typeof(string));
                // Unlike GetUserDefinedCriteriaSet, this header also carries Id and FilterType and
                // keeps AssrtComponent and both amounts as strings.
                dtCriteriaHeader.Columns.Add("AmountFrom", typeof(string));
                dtCriteriaHeader.Columns.Add("AmountTo", typeof(string));
                dtCriteriaHeader.Columns.Add("CriteriaString", typeof(string));
                System.Data.DataTable dtCriteriaHeaderTemp = new System.Data.DataTable();
                string strSQLQuery = string.Empty;
                strSQLQuery = "SELECT code as Id, NAME AS CriteriaName,Filter_Type as FilterType, COLUMN1 AS AssrtComponent,"
                            + "COLUMN2 AS ItemPriceType,COLUMN3 AS Condition,COLUMN4 AS AmountFrom,COLUMN5 AS AmountTo,"
                            + "QUERY_STRING AS CriteriaString FROM PV_FILTER_CRITERIA "
                            + "WHERE code = " + criteriaCode;
                dtCriteriaHeaderTemp = GetDataSet(strSQLQuery).Tables[0];
                dtCriteriaHeader.Load(dtCriteriaHeaderTemp.CreateDataReader(), LoadOption.OverwriteChanges);
                System.Data.DataTable dtCriteriaValueCollectionTemp = new System.Data.DataTable();
                // TYPE is aliased to CriteriaType to match the collection column declared above.
                strSQLQuery = "SELECT '1' AS \"SELECTED\",VALUE,Type as CriteriaType FROM "
                            + " PV_FILTER_CRITERIA_VALUE WHERE Criteria_code = " + criteriaCode;
                dtCriteriaValueCollectionTemp = GetDataSet(strSQLQuery).Tables[0];
                dtCriteriaValueCollection.Load(dtCriteriaValueCollectionTemp.CreateDataReader(), LoadOption.OverwriteChanges);
            }
          
            return dsCriteriaSet;
        }

        /// <summary>
        /// Gets the user defined criteria set.
        /// </summary>
        /// <param name="criteriaName">Name of the criteria.</param>
        /// <returns></returns>
        public DataSet GetSiteUserDefinedCriteriaSet(string criteriaName, CriteriaType assortmentType)
        {
          // Stays 0 when no header matches the name, in which case the value query below runs with
          // Criteria_code = 0.
          int criteriaCode = 0;
            DataSet dsCriteriaSet = new DataSet();
            System.Data.DataTable dtCriteriaHeader = dsCriteriaSet.Tables.Add("CriteriaHeader");
            System.Data.DataTable dtCriteriaValueCollection = dsCriteriaSet.Tables.Add("CriteriaCollection");
            if (assortmentType == CriteriaType.Item)
            {
                dtCriteriaValueCollection.Columns.Add("SELECTED", typeof(int));
                dtCriteriaValueCollection.Columns.Add("VALUE", typeof(string));
                dtCriteriaValueCollection.Columns.Add("CriteriaType", typeof(string));
                dtCriteriaHeader.Columns.Add("Id", typeof(int));
                dtCriteriaHeader.Columns.Add("CriteriaName", typeof(string));
                dtCriteriaHeader.Columns.Add("FilterType", typeof(string));
                dtCriteriaHeader.Columns.Add("AssrtComponent", typeof(string));
                dtCriteriaHeader.Columns.Add("ItemPriceType", typeof(string));
                dtCriteriaHeader.Columns.Add("Condition", typeof(string));
                dtCriteriaHeader.Columns.Add("AmountFrom", typeof(string));
                dtCriteriaHeader.Columns.Add("AmountTo", typeof(string));
                dtCriteriaHeader.Columns.Add("CriteriaString", typeof(string));
                System.Data.DataTable dtCriteriaHeaderTemp = new System.Data.DataTable();
                string strSQLQuery = string.Empty;
                strSQLQuery = "SELECT code as Id, NAME AS CriteriaName,Filter_Type as FilterType, COLUMN1 AS AssrtComponent,"
                            + "COLUMN2 AS ItemPriceType,COLUMN3 AS Condition,COLUMN4 AS AmountFrom,COLUMN5 AS AmountTo,"
                            + "QUERY_STRING AS CriteriaString FROM PV_FILTER_CRITERIA "
                            + "WHERE NAME = '" + (criteriaName ?? string.Empty).Replace("'", "''") + "'";
                dtCriteriaHeaderTemp = GetDataSet(strSQLQuery).Tables[0];
                dtCriteriaHeader.Load(dtCriteriaHeaderTemp.CreateDataReader(), LoadOption.OverwriteChanges);

                // When several criteria share the name, only the first header row supplies the
                // code used for the value query.
                if (dtCriteriaHeader.Rows.Count > 0)
                {
                   criteriaCode= DBValueToCLRConverter.ToInt(dtCriteriaHeader.Rows[0]["Id"], 0);
                }
                System.Data.DataTable dtCriteriaValueCollectionTemp = new System.Data.DataTable();
                strSQLQuery = "SELECT '1' AS \"SELECTED\",VALUE,Type as CriteriaType FROM "
                            + " PV_FILTER_CRITERIA_VALUE WHERE Criteria_code = " + criteriaCode;
                dtCriteriaValueCollectionTemp = GetDataSet(strSQLQuery).Tables[0];
                dtCriteriaValueCollection.Load(dtCriteriaValueCollectionTemp.CreateDataReader(), LoadOption.OverwriteChanges);
            }

            return dsCriteriaSet;
        }

        /// <summary>
        /// Columns the values to array.
        ///
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rows">The rows.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        public T[] ColumnValuesToArray<T>(System.Data.DataRow[] rows, string columnName)
        {
            T[] datas = null;
            // Values are read through Field<T>, which throws on DBNull when T is a non-nullable
            // value type. The column check looks only at the first row's table.
            if (rows != null && rows.Length > 0)
            {
                if (!rows[0].Table.Columns.Contains(columnName))
                {
                    throw new Exception(string.Format("Column '{0}' does not exist in collection.", columnName));
                }
                datas = (from row in rows.AsEnumerable() select row.Field<T>(columnName)).ToArray<T>();
            }
            else
            {
                // Null or empty input returns one default element rather than an empty array, for
                // example {0} for int, so the result always has at least one element.
                datas = new T[] { default(T) };
            }
            return datas;
        }

    /// <summary>
    /// Columns the values to array.
    /// </summary>
    /// <param name="rows">The rows.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <returns></returns>
    public string[] ColumnValuesToArray(System.Data.DataRow[] rows, string columnName)
    {
        // Same contract as the generic version, but specialised for strings and with a different
        // fallback element.
        string[] datas = null;
        if (rows != null && rows.Length > 0)
        {
            if (!rows[0].Table.Columns.Contains(columnName))
            {
                throw new Exception(string.Format("Column '{0}' does not exist in collection.", columnName));
            }
            datas = (from row in rows.AsEnumerable() select row.Field<string>(columnName)).ToArray<string>();
        }
        else
        {
            // The single fallback element is the three-character text '0', quotes included, not
            // the digit alone.
            datas = new string[] { "'0'" };
        }
        return datas;
    }

  }
}
