/*
 * Reads assortment and filter-criteria data and starts assortment generation. Queries run through
 * the base class's GetDataSet, and the stored procedure runs through POSDB. GetDSDAssortmentMap
 * fills a typed table of map components. GenerateAssortment takes the CODE values of those rows,
 * sends them as an integer array to a stored procedure and returns the row count that the
 * procedure reports back. GetUserDefinedCriteria and GetUserDefinedCriteriaSet read the
 * FILTERCRITERIA and FILTERCRITERIAVALUE tables. The set method builds a two-table DataSet whose
 * columns depend on the criteria type, and ColumnValuesToArray turns one column of rows into the
 * arrays that get bound.
 */
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Common.Types.Analytics;
using AssortmentCreationDataSet = Common.Types.Analytics.AssortmentCreationDataSet;

namespace Common.PivotLayout.DataAccess.SQL
{
    public class AssortmentCreationDataAccess : DataAccessBaseSQL, IAssortmentCreationDataAccess
    {

        #region "Getting DSD Assort Components"
        /// <summary>
        /// Only the first table of the query result is used; BuildTypedDataTable copies it into the
        /// typed map table.
        /// </summary>
        public AssortmentCreationDataSet.DSDAssortmentMapDataTable GetDSDAssortmentMap()
        {
            AssortmentCreationDataSet.DSDAssortmentMapDataTable dtDSDAssortmentMap = new AssortmentCreationDataSet.DSDAssortmentMapDataTable();

            string LSQL = string.Empty;

            // Every map row comes back with SELECT set to 0, so no component starts out ticked,
            // and the aliases supply the CODE and DSD_COMPONENT column names.
            LSQL = "SELECT 0 AS \"SELECT\", repmapid AS CODE,mapdisplayname AS DSD_COMPONENT FROM v_rep_map";

            DataTable dtResult = GetDataSet(LSQL).Tables[0];
            Utilities.BuildTypedDataTable(dtDSDAssortmentMap, dtResult);

            return dtDSDAssortmentMap;
        }
        #endregion

        /// <summary>
        /// Returns null for any name and type.
        /// </summary>
        public DataSet GetSiteUserDefinedCriteriaSet(string criteriaName, CriteriaType assortmentType)
        {
            return null;
        }

        #region "Generate Assortment"
        /// <summary>
        /// Returns the count that the procedure writes to p_rowcount, not a count taken on the
        /// client side.
        /// </summary>
        public Int32 GenerateAssortment(string option, AssortmentCreationDataSet.DSDAssortmentMapDataTable DSDAssortmentMaps)
        {
            OracleCommand WdCommand;

            string LSQL = string.Empty;

            Int32 updatedRows = 0;
            Int32[] intOptionAll = null;
            Int32[] intOptions = null;
            Int32[] intOptionM = null;

            // Rows with a null CODE are dropped first, because Field<Int32> throws on DBNull. If
            // no row has a code, the result is the one-element array {0}.
            intOptionM = ColumnValuesToArray<Int32>(DSDAssortmentMaps.Select("CODE IS NOT NULL"), "CODE");
            intOptions = intOptionM;


            DataRow[] drSelection = null;
            // drSelection is always null here, so intOptionAll is always {0}.
            intOptionAll = ColumnValuesToArray<Int32>(drSelection, "");

            LSQL = "db_pkg_adapter.p_rep_assrt_pulling";

            // The cast to OracleCommand gives access to the Oracle array-binding properties set
            // below, and it throws InvalidCastException if POSDB hands back any other command
            // type.
            WdCommand = (OracleCommand)POSDB.GetStoredProcCommand(LSQL);
            WdCommand.CommandType = System.Data.CommandType.StoredProcedure;

            WdCommand.Parameters.Add("p_option_type", OracleDbType.Char, option, ParameterDirection.Input);

            // The option letter picks which array is sent. Options C and M send the same codes, and
            // any other letter adds no p_selectedlist, so the line after this would fail when it
            // indexes that parameter.
            if (option == "A")
                WdCommand.Parameters.Add("p_selectedlist", OracleDbType.Int32, intOptionAll, ParameterDirection.Input);
            else if (option == "C")
                WdCommand.Parameters.Add("p_selectedlist", OracleDbType.Int32, intOptions, ParameterDirection.Input);
            else if (option == "M")
                WdCommand.Parameters.Add("p_selectedlist", OracleDbType.Int32, intOptionM, ParameterDirection.Input);

            // An associative-array CollectionType makes the whole Int32 array bind as one PL/SQL
            // table argument instead of a scalar.
            WdCommand.Parameters["p_selectedlist"].CollectionType = OracleCollectionType.PLSQLAssociativeArray;

            WdCommand.Parameters.Add("p_rowcount", OracleDbType.Int32, 10, ParameterDirection.Output);

            POSDB.ExecuteNonQuery(WdCommand);

            // The output parameter is read only after ExecuteNonQuery, and Int32.Parse throws if
            // its text is not numeric.
            updatedRows = Int32.Parse(POSDB.GetParameterValue(WdCommand, "p_rowcount").ToString());
            return updatedRows;
        }
        #endregion

        #region "Getting User Defined Criteria List"
        /// <summary>
        /// Joining the enum into the SQL uses its member name, so CriteriaType.ASSRTUSRDEF becomes
        /// filtertype = 'ASSRTUSRDEF'.
        /// </summary>
        public DataTable GetUserDefinedCriteria(CriteriaType assortmentType)
        {
            DataTable dtUserDefinedCriteria = new DataTable();
            string LSQL = string.Empty;
            LSQL = "SELECT * FROM FILTERCRITERIA WHERE filtertype = '" + assortmentType + "' ORDER BY Id";
            dtUserDefinedCriteria = GetDataSet(LSQL).Tables[0];

            return dtUserDefinedCriteria;
        }
        #endregion

        #region "Getting User Defined Criteria Related Dataset"
        /// <summary>
        /// Returns a DataSet with a CriteriaHeader table and a CriteriaCollection table. Their
        /// columns are declared before loading, and the ASSRTUSRDEF type reads the stored
        /// assortment columns while other types get blank placeholders. An unknown id gives both
        /// tables with no rows.
        /// </summary>
        public DataSet GetUserDefinedCriteriaSet(Int32 criteriaCode, CriteriaType assortmentType)
        {
            DataSet tmpWorkSet = new DataSet();
            DataTable CriteriaHeader = tmpWorkSet.Tables.Add("CriteriaHeader");
            DataTable CriteriaCollection = tmpWorkSet.Tables.Add("CriteriaCollection");

            #region "Fill Collection Columns"
            if (assortmentType == CriteriaType.ASSRTUSRDEF)
            {
                CriteriaCollection.Columns.Add("SELECTED", typeof(Int32));
                CriteriaCollection.Columns.Add("VALUE", typeof(String));
                CriteriaCollection.Columns.Add("CriteriaType", typeof(String));

                #region "Bind Criteria Header"
                CriteriaHeader.Columns.Add("Id", typeof(Int32));
                CriteriaHeader.Columns.Add("CriteriaName", typeof(String));
                CriteriaHeader.Columns.Add("FilterType", typeof(String));
                CriteriaHeader.Columns.Add("AssrtComponent", typeof(String));
                CriteriaHeader.Columns.Add("ItemPriceType", typeof(String));
                CriteriaHeader.Columns.Add("Condition", typeof(String));
                CriteriaHeader.Columns.Add("AmountFrom", typeof(String));
                CriteriaHeader.Columns.Add("AmountTo", typeof(String));
                CriteriaHeader.Columns.Add("CriteriaString", typeof(String));

                DataTable dtHeader = new DataTable();
                string LSQL = string.Empty;
                LSQL = "SELECT Id, NAME AS CriteriaName, FilterType, COLUMN1 AS AssrtComponent, COLUMN2 AS ItemPriceType,COLUMN3 AS Condition,COLUMN4 AS AmountFrom,COLUMN5 AS AmountTo,QUERYSTRING AS CriteriaString FROM FILTERCRITERIA WHERE ID = " + criteriaCode;

                dtHeader = GetDataSet(LSQL).Tables[0];
                // DataTable.Load matches reader columns to the columns declared above by name, so
                // each SQL alias must match a header column name, or Load adds an extra column.
                CriteriaHeader.Load(dtHeader.CreateDataReader(), LoadOption.OverwriteChanges);
                #endregion

                #region "Bind Criteria Collection"
                DataTable dtCollection = new DataTable();

                // Every stored value comes back with SELECTED '1', so each saved value starts out
                // ticked.
                LSQL = "SELECT '1' AS \"SELECTED\", VALUE, CriteriaType FROM FILTERCRITERIAVALUE WHERE CRITERIAID = " + criteriaCode;
                dtCollection = GetDataSet(LSQL).Tables[0];
                CriteriaCollection.Load(dtCollection.CreateDataReader(), LoadOption.OverwriteChanges);
            }
                #endregion

            #endregion

            #region "Fill Collection Columns"
            else
            {
                #region "Fill Collection Columns"
                // Non-assortment types use a text Remove column where the assortment type has the
                // Int32 SELECTED column.
                CriteriaCollection.Columns.Add("Remove", typeof(String));
                CriteriaCollection.Columns.Add("VALUE", typeof(String));
                CriteriaCollection.Columns.Add("CriteriaType", typeof(String));


                CriteriaHeader.Columns.Add("Id", typeof(Int32));
                CriteriaHeader.Columns.Add("CriteriaName", typeof(String));
                CriteriaHeader.Columns.Add("FilterType", typeof(String));
                CriteriaHeader.Columns.Add("AssrtComponent", typeof(String));
                CriteriaHeader.Columns.Add("ItemPriceType", typeof(String));
                CriteriaHeader.Columns.Add("Condition", typeof(String));
                CriteriaHeader.Columns.Add("AmountFrom", typeof(String));
                CriteriaHeader.Columns.Add("AmountTo", typeof(String));
                CriteriaHeader.Columns.Add("CriteriaString", typeof(String));



                DataTable dtHeader = new DataTable();
                string LSQL = string.Empty;
                // Other types leave the assortment fields empty and both amounts at '0'; the
                // expression columns are aliased to match the header schema by name.
                LSQL = "SELECT Id, NAME AS CriteriaName,FilterType,'' AS AssrtComponent, '' AS ItemPriceType, '' AS Condition, '0' AS AmountFrom, '0' AS AmountTo, QUERYSTRING AS CriteriaString FROM FilterCriteria WHERE Id = " + criteriaCode;

                dtHeader = GetDataSet(LSQL).Tables[0];
                CriteriaHeader.Load(dtHeader.CreateDataReader(), LoadOption.OverwriteChanges);
                #endregion

                #region "Bind Criteria Collection"
                DataTable dtCollection = new DataTable();

                // Every row's Remove cell holds the literal text 'Remove'.
                LSQL = "SELECT 'Remove' AS \"Remove\",VALUE,CriteriaType FROM  FilterCriteriaValue WHERE CriteriaId = " + criteriaCode;
                dtCollection = GetDataSet(LSQL).Tables[0];
                CriteriaCollection.Load(dtCollection.CreateDataReader(), LoadOption.OverwriteChanges);
            }
            #endregion

            #endregion

            return tmpWorkSet;
        }
        #endregion

        /// <summary>
        /// Returns null for any code and type.
        /// </summary>
        public DataSet GetSiteUserDefinedCriteriaSet(Int32 criteriaCode, CriteriaType assortmentType)
        {
            return null;
        }


        #region "ColumnValuesToArray"
        /// <summary>
        /// Reads columnName from each row with Field&lt;T&gt;. The column check looks only at the
        /// first row's table, which all rows from a single Select share. Null or empty input never
        /// gives an empty array: for Int32 the result is {0}.
        /// </summary>
        public T[] ColumnValuesToArray<T>(DataRow[] rows, string columnName)
        {
            T[] array = null;
            if (rows != null && rows.Length > 0)
            {
                //is column name exist in rows?
                if (!rows[0].Table.Columns.Contains(columnName))
                {
                    throw new Exception(string.Format("Column '{0}' does not exist in collection.", columnName));
                }

                // Field<T> throws on DBNull when T is a non-nullable value type.
                array = rows.AsEnumerable().Select(row => row.Field<T>(columnName)).ToArray();
            }
            else
            {
                array = new T[1];
                array[0] = default(T);
            }

            return array;
        }

        /// <summary>
        /// A call without a type argument resolves to this overload, because T cannot be inferred.
        /// With no rows it returns one element holding the three-character text '0', quotes
        /// included.
        /// </summary>
        public string[] ColumnValuesToArray(DataRow[] rows, string columnName)
        {
            string[] array = null;
            if (rows != null && rows.Length > 0)
            {
                //is column name exist in rows?
                if (!rows[0].Table.Columns.Contains(columnName))
                {
                    throw new Exception(string.Format("Column '{0}' does not exist in collection.", columnName));
                }

                array = rows.AsEnumerable().Select(row => row.Field<string>(columnName)).ToArray();
            }
            else
            {
                array = new string[1];
                array[0] = "'0'";
            }

            return array;
        }
        #endregion
    }
}
