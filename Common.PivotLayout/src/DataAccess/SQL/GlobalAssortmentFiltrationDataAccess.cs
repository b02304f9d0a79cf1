/*
 * Reads the option lists for assortment filtering from database views and stored procedures, and
 * saves, loads, checks and deletes named filter criteria. Division, section, department and
 * article lists are fetched in a chain: the ids a caller keeps from one level are pulled out with
 * ColumnValuesToArray, copied into one-column DataTables and sent as table-valued parameters to
 * the procedure for the next level. Saved criteria live in a FilterCriteria header row plus
 * FilterCriteriaValue rows keyed by its id. GetUserDefinedCriteriaSet builds the
 * CriteriaHeader/CriteriaCollection DataSet that SaveCriteria reads back. The procedure calls open
 * their own SqlConnection, while the text queries go through GetDataSet or the POSDB command
 * helpers.
 */
using Common.Types.Analytics;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;

namespace Common.PivotLayout.DataAccess.SQL
{
    /// <summary>
    /// Declares no fields, so calls share no state; each method builds its own connection or
    /// command and returns a fresh table or DataSet.
    /// </summary>
    public class GlobalAssortmentFiltrationDataAccess : DataAccessBaseSQL, IGlobalAssortmentFiltrationDataAccess
    {
        /// <summary>
        /// Method for retrieving all Assortment Components
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.AssortmentComponentsDataTable GetAssortmentComponents()
        {
            // The aliases CODE, COMPONENT, DESCRIPTION and STRING are the names the typed table is
            // filled from; the source column componenet is used exactly as written in the query.
            GlobalAssortmentFiltrationDataSet.AssortmentComponentsDataTable resultTable = new GlobalAssortmentFiltrationDataSet.AssortmentComponentsDataTable();
            string sQueryGetAssortment = string.Empty;
            sQueryGetAssortment = @"SELECT compid AS CODE,NAME AS COMPONENT,description AS DESCRIPTION,componenet AS STRING FROM v_rep_comp";
            // GetDataSet runs the text query and only its first result table is used; that untyped
            // table and the empty typed table both go to Utilities.BuildTypedDataTable, and the
            // typed table is what is returned.
            DataTable dt = GetDataSet(sQueryGetAssortment).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for retrieving the DSD Assortment Map
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable GetDSDAssortmentMap()
        {
            GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable resultTable = new GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable();
            string sQueryGetAssortment = string.Empty;
            // The constant 0 column starts every map row unselected; its name is quoted because
            // SELECT is a reserved word in SQL.
            sQueryGetAssortment = @"SELECT 0 AS ""SELECT"", repmapid AS CODE,mapdisplayname AS DSD_COMPONENT FROM v_rep_map";
            DataTable dt = GetDataSet(sQueryGetAssortment).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching divisions.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.DivisionDataTable GetDivision()
        {
            GlobalAssortmentFiltrationDataSet.DivisionDataTable resultTable = new GlobalAssortmentFiltrationDataSet.DivisionDataTable();
            string queryGetDivisions = string.Empty;
            // SELECTED is a constant 0 on every row, giving the caller a flag column to tick.
            // GetSection later sends every row with a non-null DivisionId from the table it gets,
            // whatever its SELECTED value.
            queryGetDivisions = @"SELECT 0 AS ""SELECTED"" ,DIVISIONID , DIVISIONNAME AS DIVISION FROM V_DIVISION";

            DataTable dt = GetDataSet(queryGetDivisions).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Sections
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.SectionDataTable GetSection(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions)
        {
            // Copies the division ids into the one-column DivDT, sends it to spSectionFetch as a
            // table-valued parameter, and fills the typed section table from the rows the
            // procedure returns.
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();
            GlobalAssortmentFiltrationDataSet.SectionDataTable resultTable = new GlobalAssortmentFiltrationDataSet.SectionDataTable();
            // DivDT's only column has no DataType, so the DataTable stores the ints as strings.
            // Structured parameters are matched to the table type by column position, so this
            // single column lines up with the first column of [dbo].DivisionTable.
            DataTable DivDT = new DataTable("Division");
            DataColumn Div1DC = new DataColumn("DivisionId");
            DivDT.Columns.Add(Div1DC);
            DataRow Div1Row = null;
            ds.Tables.Add(resultTable.TableName);

            // The using block closes the connection when it ends, also when the procedure call
            // throws; the reader has been read to the end by dt.Load before that.
            using (SqlConnection conn = new SqlConnection(AppContext.ConnectionString))
            {
                conn.Open();
                string sp = string.Empty;
                int[] totalDivIds = null;

                sp = @"spSectionFetch";
                SqlCommand SecCmd = new SqlCommand();
                SecCmd.Connection = conn;
                SecCmd.CommandText = sp;
                SecCmd.CommandType = CommandType.StoredProcedure;

                // Only rows with a non-null id are read, because Field<int> throws on DBNull. With
                // no such rows ColumnValuesToArray returns a one-element array holding 0, so the
                // array is never empty: an empty divisions table sends a single row with
                // DivisionId 0 rather than an empty table.
                totalDivIds = ColumnValuesToArray<int>(divisions.Select("DivisionId IS NOT NULL"), "DIVISIONID");
                if (totalDivIds.Length > 0)
                    for (int i = 0; i < totalDivIds.Length; i++)
                    {
                        // Each id becomes one row in the order it came from the selection;
                        // duplicate ids are copied as duplicate rows.
                        Div1Row = DivDT.NewRow();
                        Div1Row["DivisionId"] = totalDivIds[i];
                        DivDT.Rows.Add(Div1Row);
                    }

                SqlParameter DivParam = new SqlParameter();
                DivParam.ParameterName = "@DivisionTableVar";
                // Structured plus TypeName makes SqlClient send DivDT as a value of that
                // user-defined table type; the name has to match the type declared for
                // @DivisionTableVar in spSectionFetch.
                DivParam.SqlDbType = SqlDbType.Structured;
                DivParam.TypeName = "[dbo].DivisionTable";
                DivParam.Direction = ParameterDirection.Input;
                DivParam.Value = DivDT;
                SecCmd.Parameters.Add(DivParam);

                // ExecuteReader runs the procedure; dt.Load then reads every row and creates dt's
                // columns from the result schema.
                SqlDataReader drdr = SecCmd.ExecuteReader();

                dt.Load(drdr);
                Utilities.BuildTypedDataTable(resultTable, dt);
            }

            return resultTable;
        }

        /// <summary>
        /// Method for fetching Department based on Division Ids & Section Ids.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.DepartmentDataTable GetDepartment(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, 
                                                                                GlobalAssortmentFiltrationDataSet.SectionDataTable sections)
        {
            string sp = string.Empty;
            int[] totalDivIds = null;
            int[] totalSecIds = null;
            // Both id lists are collected before any connection is opened, so a missing-column
            // exception from ColumnValuesToArray is raised without touching the database. Each
            // list falls back to a single 0 when its table has no non-null ids.
            totalDivIds = ColumnValuesToArray<int>(divisions.Select("DivisionId IS NOT NULL"), "DivisionId");
            totalSecIds = ColumnValuesToArray<int>(sections.Select("SectionId IS NOT NULL"), "SectionId");
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();
            GlobalAssortmentFiltrationDataSet.DepartmentDataTable resultTable = new GlobalAssortmentFiltrationDataSet.DepartmentDataTable();
            ds.Tables.Add(resultTable.TableName);
            DataTable DivDT = new DataTable("Division");
            DataColumn Div1DC = new DataColumn("DivisionId");
            DivDT.Columns.Add(Div1DC);
            DataRow Div1Row = null;
            // SecDT mirrors DivDT: one untyped SectionId column, filled in the second loop and
            // sent as dbo.SectionTable.
            DataTable SecDT = new DataTable("Section");
            DataColumn Sec1DC = new DataColumn("SectionId");
            SecDT.Columns.Add(Sec1DC);
            DataRow Sec1Row = null;

            using (SqlConnection conn = new SqlConnection(AppContext.ConnectionString))
            {
                conn.Open();

                sp = @"spDepartmentFetch";
                SqlCommand DeptCmd = new SqlCommand();
                DeptCmd.Connection = conn;
                DeptCmd.CommandText = sp;
                DeptCmd.CommandType = CommandType.StoredProcedure;

                // Both loops copy ids one row per value in array order, with no de-duplication, so
                // repeated ids reach the procedure repeated.
                for (int i = 0; i < totalDivIds.Length; i++)
                {
                    Div1Row = DivDT.NewRow();
                    Div1Row["DivisionId"] = totalDivIds[i];
                    DivDT.Rows.Add(Div1Row);
                }

                for (int i = 0; i < totalSecIds.Length; i++)
                {
                    Sec1Row = SecDT.NewRow();
                    Sec1Row["SectionId"] = totalSecIds[i];
                    SecDT.Rows.Add(Sec1Row);
                }

                // The division and section lists are passed as two independent table parameters;
                // how they are combined is decided inside spDepartmentFetch.
                SqlParameter DivParam = new SqlParameter();
                DivParam.ParameterName = "@DivisionTableVar";
                DivParam.SqlDbType = SqlDbType.Structured;
                DivParam.TypeName = "[dbo].DivisionTable";
                DivParam.Direction = ParameterDirection.Input;
                DivParam.Value = DivDT;
                DeptCmd.Parameters.Add(DivParam);

                SqlParameter SecParam = new SqlParameter();
                SecParam.ParameterName = "@SectionTableVar";
                SecParam.SqlDbType = SqlDbType.Structured;
                SecParam.TypeName = "dbo.SectionTable";
                SecParam.Direction = ParameterDirection.Input;
                SecParam.Value = SecDT;
                DeptCmd.Parameters.Add(SecParam);

                // The reader is consumed while the connection is still open; the connection closes
                // when the using block ends.
                SqlDataReader drdr = DeptCmd.ExecuteReader();                
                dt.Load(drdr);
                Utilities.BuildTypedDataTable(resultTable, dt);
            }

            return resultTable;
        }

        /// <summary>
        /// Method for fetching Article based on Division Ids, Sections Ids & Department Ids.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.ArticleDataTable GetArticle(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, 
                        GlobalAssortmentFiltrationDataSet.SectionDataTable sections,GlobalAssortmentFiltrationDataSet.DepartmentDataTable departments)
        {
            GlobalAssortmentFiltrationDataSet.ArticleDataTable resultTable = new GlobalAssortmentFiltrationDataSet.ArticleDataTable();
            string sp = string.Empty;
            int[] totalDivIds = null;
            int[] totalSecIds = null;
            int[] totalDeptIds = null;
            // All three id lists follow the same rule: only non-null ids are read, and an empty
            // list becomes { 0 }. For example two divisions 3 and 7, no sections and one
            // department 12 give {3, 7}, {0} and {12}.
            totalDivIds = ColumnValuesToArray<int>(divisions.Select("DivisionId IS NOT NULL"), "DivisionId");
            totalSecIds = ColumnValuesToArray<int>(sections.Select("SectionId IS NOT NULL"), "SectionId");
            totalDeptIds = ColumnValuesToArray<int>(departments.Select("DepartmentId IS NOT NULL"), "DepartmentId");
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();
            ds.Tables.Add(resultTable.TableName);
            DataTable DivDT = new DataTable("Division");
            DataColumn Div1DC = new DataColumn("DivisionId");
            DivDT.Columns.Add(Div1DC);
            DataRow Div1Row = null;
            DataTable SecDT = new DataTable("Section");
            DataColumn Sec1DC = new DataColumn("SectionId");
            SecDT.Columns.Add(Sec1DC);
            DataRow Sec1Row = null;
            // DeptDT is the third one-column table, sent as @DepartmentTableVar alongside the
            // division and section tables.
            DataTable DeptDT = new DataTable("Department");
            DataColumn Dept1DC = new DataColumn("DepartmentId");
            DeptDT.Columns.Add(Dept1DC);
            DataRow Dept1Row = null;
            using (SqlConnection conn = new SqlConnection(AppContext.ConnectionString))
            {
                conn.Open();

                sp = @"spArticleFetch";
                SqlCommand ItemCmd = new SqlCommand();
                ItemCmd.Connection = conn;
                ItemCmd.CommandText = sp;
                ItemCmd.CommandType = CommandType.StoredProcedure;

                for (int i = 0; i < totalDivIds.Length; i++)
                {
                    Div1Row = DivDT.NewRow();
                    Div1Row["DivisionId"] = totalDivIds[i];
                    DivDT.Rows.Add(Div1Row);
                }

                for (int i = 0; i < totalSecIds.Length; i++)
                {
                    Sec1Row = SecDT.NewRow();
                    Sec1Row["SectionId"] = totalSecIds[i];
                    SecDT.Rows.Add(Sec1Row);
                }

                // Department rows are filled the same way as the other two tables, one row per id
                // in array order.
                for (int i = 0; i < totalDeptIds.Length; i++)
                {
                    Dept1Row = DeptDT.NewRow();
                    Dept1Row["DepartmentId"] = totalDeptIds[i];
                    DeptDT.Rows.Add(Dept1Row);
                }

                SqlParameter DivParam = new SqlParameter();
                DivParam.ParameterName = "@DivisionTableVar";
                DivParam.SqlDbType = SqlDbType.Structured;
                DivParam.TypeName = "[dbo].DivisionTable";
                DivParam.Direction = ParameterDirection.Input;
                DivParam.Value = DivDT;
                ItemCmd.Parameters.Add(DivParam);

                SqlParameter SecParam = new SqlParameter();
                SecParam.ParameterName = "@SectionTableVar";
                SecParam.SqlDbType = SqlDbType.Structured;
                SecParam.TypeName = "dbo.SectionTable";
                SecParam.Direction = ParameterDirection.Input;
                SecParam.Value = SecDT;
                ItemCmd.Parameters.Add(SecParam);

                SqlParameter DeptParam = new SqlParameter();
                DeptParam.ParameterName = "@DepartmentTableVar";
                DeptParam.SqlDbType = SqlDbType.Structured;
                DeptParam.TypeName = " dbo.DepartmentTable";
                DeptParam.Direction = ParameterDirection.Input;
                DeptParam.Value = DeptDT;
                ItemCmd.Parameters.Add(DeptParam);

                // spArticleFetch gets all three table parameters in one call, and its rows reach
                // the typed ArticleDataTable through dt.
                SqlDataReader drdr = ItemCmd.ExecuteReader();
                
                dt.Load(drdr);
                
                Utilities.BuildTypedDataTable(resultTable, dt);
            }

            return resultTable;
        }

        /// <summary>
        /// Method for fetching Category 1.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Category1DataTable GetCategory1()
        {
            GlobalAssortmentFiltrationDataSet.Category1DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Category1DataTable();
            string sQueryGetCategory1 = string.Empty;
            // DISTINCT together with the IS NOT NULL filter gives one row per distinct non-null
            // cat1 value, each with SELECTED 0. There is no ORDER BY, so the rows come in whatever
            // order the server returns them.
            sQueryGetCategory1 = @"SELECT DISTINCT CAT1 AS CATEGORY1, 0 AS ""SELECTED"" FROM v_Item where cat1 is not null";

            DataTable dt = GetDataSet(sQueryGetCategory1).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Category 2.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Category2DataTable GetCategory2()
        {
            GlobalAssortmentFiltrationDataSet.Category2DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Category2DataTable();
            string sQueryGetCategory2 = string.Empty;
            // Same shape as GetCategory1, for cat2: distinct non-null values, SELECTED 0, no
            // ordering.
            sQueryGetCategory2 = @"SELECT DISTINCT CAT2 AS CATEGORY2, 0 AS ""SELECTED"" FROM v_Item where cat2 is not null";

            DataTable dt = GetDataSet(sQueryGetCategory2).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Category 3.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Category3DataTable GetCategory3()
        {
            GlobalAssortmentFiltrationDataSet.Category3DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Category3DataTable();
            string sQueryGetCategory3 = string.Empty;
            // Same shape as GetCategory1, for cat3.
            sQueryGetCategory3 = @"SELECT DISTINCT CAT3 AS CATEGORY3, 0 AS ""SELECTED"" FROM v_Item where cat3 is not null";

            DataTable dt = GetDataSet(sQueryGetCategory3).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Category 4.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Category4DataTable GetCategory4()
        {
            GlobalAssortmentFiltrationDataSet.Category4DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Category4DataTable();
            string sQueryGetCategory4 = string.Empty;
            // Same shape as GetCategory1, for cat4.
            sQueryGetCategory4 = @"SELECT DISTINCT CAT4 AS CATEGORY4, 0 AS ""SELECTED"" FROM v_Item where cat4 is not null";

            DataTable dt = GetDataSet(sQueryGetCategory4).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Category 5.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Category5DataTable GetCategory5()
        {
            GlobalAssortmentFiltrationDataSet.Category5DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Category5DataTable();
            string sQueryGetCategory5 = string.Empty;
            // Same shape as GetCategory1, for cat5.
            sQueryGetCategory5 = @"SELECT DISTINCT CAT5 AS CATEGORY5,0 AS ""SELECTED"" FROM v_Item where cat5 is not null";

            DataTable dt = GetDataSet(sQueryGetCategory5).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }


        /// <summary>
        /// Method for fetching Category 6.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Category6DataTable GetCategory6()
        {
            GlobalAssortmentFiltrationDataSet.Category6DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Category6DataTable();
            string sQueryGetCategory6 = string.Empty;
            // Same shape as GetCategory1, for cat6.
            sQueryGetCategory6 = @"SELECT DISTINCT CAT6 AS CATEGORY6, 0 AS ""SELECTED"" FROM v_Item where cat6 is not null";

            DataTable dt = GetDataSet(sQueryGetCategory6).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Description 1.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Description1DataTable GetDescription1()
        {
            GlobalAssortmentFiltrationDataSet.Description1DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Description1DataTable();
            string sQueryGetDescription1 = string.Empty;
            // Isnull turns a missing DESC1 into '-' before DISTINCT, so all null descriptions
            // collapse into a single '-' row. Unlike the category lists, null values stay in the
            // list, and ORDER BY on the alias sorts by the value as shown.
            sQueryGetDescription1 = @"SELECT DISTINCT 0 AS ""SELECTED"",Isnull(DESC1,'-') AS DESCRIPTION1 FROM v_Item ORDER BY DESCRIPTION1";

            DataTable dt = GetDataSet(sQueryGetDescription1).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Description 2.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Description2DataTable GetDescription2()
        {
            GlobalAssortmentFiltrationDataSet.Description2DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Description2DataTable();
            string sQueryGetDescription2 = string.Empty;
            // Same rule as GetDescription1 for DESC2: nulls shown as one '-' row and the list
            // sorted by the shown value.
            sQueryGetDescription2 = @"SELECT DISTINCT 0 AS ""SELECTED"",Isnull(DESC2,'-') AS DESCRIPTION2 FROM v_Item ORDER BY DESCRIPTION2";

            DataTable dt = GetDataSet(sQueryGetDescription2).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Description 3.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Description3DataTable GetDescription3()
        {
            GlobalAssortmentFiltrationDataSet.Description3DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Description3DataTable();
            string sQueryGetDescription3 = string.Empty;
            // Same rule as GetDescription1, for DESC3.
            sQueryGetDescription3 = @"SELECT DISTINCT 0 AS ""SELECTED"",Isnull(DESC3,'-') AS DESCRIPTION3 FROM v_Item ORDER BY DESCRIPTION3";

            DataTable dt = GetDataSet(sQueryGetDescription3).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Description 4.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Description4DataTable GetDescription4()
        {
            GlobalAssortmentFiltrationDataSet.Description4DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Description4DataTable();
            string sQueryGetDescription4 = string.Empty;
            // Same rule as GetDescription1, for DESC4.
            sQueryGetDescription4 = @"SELECT DISTINCT 0 AS ""SELECTED"",Isnull(DESC4,'-') AS DESCRIPTION4 FROM v_Item ORDER BY DESCRIPTION4";

            DataTable dt = GetDataSet(sQueryGetDescription4).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Description 5.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Description5DataTable GetDescription5()
        {
            GlobalAssortmentFiltrationDataSet.Description5DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Description5DataTable();
            string sQueryGetDescription5 = string.Empty;
            // Same rule as GetDescription1, for DESC5.
            sQueryGetDescription5 = @"SELECT DISTINCT 0 AS ""SELECTED"",Isnull(DESC5,'-') AS DESCRIPTION5 FROM v_Item ORDER BY DESCRIPTION5";

            DataTable dt = GetDataSet(sQueryGetDescription5).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Method for fetching Description 6.
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.Description6DataTable GetDescription6()
        {
            GlobalAssortmentFiltrationDataSet.Description6DataTable resultTable = new GlobalAssortmentFiltrationDataSet.Description6DataTable();
            string sQueryGetDescription6 = string.Empty;
            // Same rule as GetDescription1, for DESC6.
            sQueryGetDescription6 = @"SELECT DISTINCT 0 AS ""SELECTED"",Isnull(DESC6,'-') AS DESCRIPTION6 FROM v_Item ORDER BY DESCRIPTION6";

            DataTable dt = GetDataSet(sQueryGetDescription6).Tables[0];
            Utilities.BuildTypedDataTable(resultTable, dt);
            return resultTable;
        }

        /// <summary>
        /// Save criteria to FilterCriteria. Total 10 columns beside Criteria Id.
        /// </summary>
        /// <param name="CriteriaSet"></param>
        /// <param name="assortmentType"></param>
        /// <returns></returns>
        public int SaveCriteria(DataSet CriteriaSet, CriteriaType assortmentType)
        {
            // Expects a DataSet shaped like the output of GetUserDefinedCriteriaSet: a
            // CriteriaHeader table whose first row holds Id, CriteriaName, CriteriaString and the
            // basket fields, and a CriteriaCollection table of CriteriaType and VALUE rows.
            // Returns the stored id, which is the existing Id on update or @NewId on insert.
            string sProc;
            DbCommand cmd = null;
            try
            {
                SqlConnection conn;

                // With TransactionScopeOption.Required, the statements here run in one
                // transaction. Nothing commits unless Complete is reached, so a later failure
                // rolls back the earlier steps.
                using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.Required))
                {
                    conn = new SqlConnection(AppContext.ConnectionString);
                    if (conn.State != ConnectionState.Open) conn.Open();

                    // Only a positive Id selects the update procedure; a header whose Id converts
                    // to 0, such as a new row, goes to spFilterCriteriaIns.
                    int criteriaId = DBValueToCLRConverter.ToInt(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["Id"], 0);

                    if (criteriaId > 0)
                    {
                        sProc = "spFilterCriteriaUpd";
                        cmd = POSDB.GetStoredProcCommand(sProc);
                        POSDB.AddInParameter(cmd, "@CriteriaId ", DbType.Int32, criteriaId);
                    }
                    else
                    {
                        sProc = "spFilterCriteriaIns";
                        // Add assortment Type param for new criteria.
                        cmd = POSDB.GetStoredProcCommand(sProc);
                        // Only the insert sends the filter type and the name; the update sends
                        // neither, so an existing criteria cannot be renamed or given another type
                        // through this call.
                        POSDB.AddInParameter(cmd, "@FILTERTYPE", DbType.String, assortmentType);
                        POSDB.AddInParameter(cmd, "@NAME", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["CriteriaName"], string.Empty));
                        // @NewId is an output parameter, read back after execution to learn the id
                        // the insert produced.
                        POSDB.AddOutParameter(cmd, "@NewId", DbType.Int32, 10);
                    }

                    // Tables[0] is the header when the set comes from GetUserDefinedCriteriaSet,
                    // which adds CriteriaHeader first; a set with another table in first place
                    // would supply CriteriaString from that table instead.
                    POSDB.AddInParameter(cmd, "@QUERYSTRING", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables[0].Rows[0]["CriteriaString"], string.Empty));
                    // COLUMN1 is always sent as an empty string; GetUserDefinedCriteriaSet reads
                    // it back as AssrtComponent, so that field is blank after a save and reload.
                    POSDB.AddInParameter(cmd, "@COLUMN1", DbType.String, string.Empty);

                    // Only basket criteria store price type, condition and the amount range, in
                    // COLUMN2 to COLUMN5, the same order GetUserDefinedCriteriaSet uses when it
                    // aliases them back. The amounts are sent as strings whatever their type in
                    // the header.
                    if (assortmentType == CriteriaType.AssortmentBasket)
                    {
                        POSDB.AddInParameter(cmd, "@COLUMN2", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["ItemPriceType"], string.Empty));
                        POSDB.AddInParameter(cmd, "@COLUMN3", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["Condition"], string.Empty));
                        POSDB.AddInParameter(cmd, "@COLUMN4", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["AmountFrom"], string.Empty));
                        POSDB.AddInParameter(cmd, "@COLUMN5", DbType.String, DBValueToCLRConverter.ToString(CriteriaSet.Tables["CriteriaHeader"].Rows[0]["AmountTo"], string.Empty));
                        POSDB.AddInParameter(cmd, "@COLUMN6", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN7", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN8", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN9", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN10", DbType.String, null);
                    }
                    else
                    {
                        // For every other criteria type all nine remaining columns are null, so
                        // only the query string and the value rows carry the filter.
                        POSDB.AddInParameter(cmd, "@COLUMN2", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN3", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN4", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN5", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN6", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN7", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN8", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN9", DbType.String, null);
                        POSDB.AddInParameter(cmd, "@COLUMN10", DbType.String, null);
                    }

                    // The command is tied to the connection opened inside the transaction scope
                    // before it runs.
                    cmd.Connection = conn;
                    POSDB.ExecuteNonQuery(cmd);

                    if (criteriaId == 0)
                    {
                        // On insert the generated id replaces 0 here, and the value rows below are
                        // written against it.
                        criteriaId = int.Parse(POSDB.GetParameterValue(cmd, "@NewId").ToString());
                    }

                    // Value rows for this criteria are removed first and each CriteriaCollection
                    // row is then inserted, so after a successful run the stored values equal the
                    // supplied collection; an empty collection leaves the criteria with no value
                    // rows.
                    string deleteSqlvariable = "Delete from FilterCriteriaValue where criteriaId = " + criteriaId;
                    DbCommand cmd2 = POSDB.GetSqlStringCommand(deleteSqlvariable);
                    POSDB.ExecuteNonQuery(cmd2);
                    foreach (DataRow rowcollection in CriteriaSet.Tables["CriteriaCollection"].Rows)
                    {
                        string insertSQLvariable = "";
                        // Each value row is a parameterised insert of CriteriaId, CriteriaType and
                        // VALUE, with an empty string passed to the converter as the default for
                        // the two text cells.
                        insertSQLvariable = "Insert into FilterCriteriaValue (CriteriaId, CriteriaType, VALUE) Values(@CriteriaId, @CriteriaType, @Value)";
                        DbCommand cmd3 = POSDB.GetSqlStringCommand(insertSQLvariable);
                        POSDB.AddInParameter(cmd3, "@CriteriaId", DbType.Int32, criteriaId);
                        POSDB.AddInParameter(cmd3, "@CriteriaType", DbType.String, DBValueToCLRConverter.ToString(rowcollection["CriteriaType"], ""));
                        POSDB.AddInParameter(cmd3, "@Value", DbType.String, DBValueToCLRConverter.ToString(rowcollection["VALUE"], ""));
                        POSDB.ExecuteNonQuery(cmd3);
                    }

                    // Complete marks the scope for commit; the commit itself happens when the
                    // using block disposes the scope, so returning from inside the block still
                    // commits.
                    transactionScope.Complete();

                    if (conn.State == ConnectionState.Open) conn.Close();
                    return criteriaId;
                }
            }
            catch (TransactionAbortedException tae)
            {
                // Both handlers pass the exception on to the caller; the disposed scope, never
                // completed on that path, is what undoes the work.
                throw tae;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public DataTable GetUserDefinedCriteria()
        {
            DataTable dt = new DataTable();
            string vendorSQLVariable = string.Empty;
            // Lists every stored criteria whose filtertype is not 'S', with all view columns,
            // highest Id first.
            vendorSQLVariable = "SELECT * FROM v_FilterCriteriaInfo WHERE filtertype != 'S' ORDER BY Id DESC";
            dt = GetDataSet(vendorSQLVariable).Tables[0];
            return dt;
        }

        public DataTable GetUserDefinedCriteria(string assortmentType)
        {
            DataTable dt = new DataTable();
            string vendorSQLVariable = string.Empty;
            // Filters on an exact filtertype passed as a parameter. A null argument is sent as an
            // empty string, which then matches only rows whose filtertype is empty.
            vendorSQLVariable = "SELECT * FROM v_FilterCriteriaInfo WHERE filtertype = @FilterType  ORDER BY Id DESC";
            DbCommand cmd = POSDB.GetSqlStringCommand(vendorSQLVariable);
            POSDB.AddInParameter(cmd, "@FilterType", DbType.String, assortmentType ?? string.Empty);
            dt = POSDB.ExecuteDataSet(cmd).Tables[0];
            return dt;
        }

        public DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType)
        {
            // Builds the two-table DataSet that SaveCriteria reads: CriteriaHeader is added first,
            // so it is Tables[0], then CriteriaCollection. The branches differ only in the first
            // collection column: an int SELECTED for basket criteria, a text Remove column for the
            // others.
            DataSet ds = new DataSet();

            DataTable header = ds.Tables.Add("CriteriaHeader");
            DataTable filterCriteria = ds.Tables.Add("CriteriaCollection");

            if (assortmentType == CriteriaType.AssortmentBasket)
            {
                // The columns are declared before Load so their types and order are fixed; Load
                // matches the query columns to them by name, so the '1' text from the value query
                // lands in the int SELECTED column.
                filterCriteria.Columns.Add("SELECTED", typeof(int));
                filterCriteria.Columns.Add("VALUE", typeof(string));
                filterCriteria.Columns.Add("CriteriaType", typeof(string));

                // The header has the same nine columns in both branches, so SaveCriteria can read
                // ItemPriceType, Condition and the amounts whatever the type.
                header.Columns.Add("Id", typeof(int));
                header.Columns.Add("CriteriaName", typeof(string));
                header.Columns.Add("FilterType", typeof(string));
                header.Columns.Add("AssrtComponent", typeof(string));
                header.Columns.Add("ItemPriceType", typeof(string));
                header.Columns.Add("Condition", typeof(string));
                header.Columns.Add("AmountFrom", typeof(string));
                header.Columns.Add("AmountTo", typeof(string));
                header.Columns.Add("CriteriaString", typeof(string));

                DataTable dt = new DataTable();
                string vendorSQLVariable = string.Empty;
                // The header query reads the row with this Id, aliasing COLUMN1 to COLUMN5 back to
                // the names SaveCriteria writes from. If no FilterCriteria row has this Id the
                // header stays empty, and SaveCriteria reads Rows[0] of it.
                vendorSQLVariable = @"SELECT Id, NAME AS CriteriaName,FilterType, COLUMN1 AS AssrtComponent,COLUMN2 AS ItemPriceType,COLUMN3 AS Condition,COLUMN4 AS AmountFrom,COLUMN5 AS AmountTo,QUERYSTRING AS CriteriaString FROM FilterCriteria WHERE Id = " + criteriaCode;
                dt = GetDataSet(vendorSQLVariable).Tables[0];
                // LoadOption.OverwriteChanges leaves every loaded row in the Unchanged state.
                header.Load(dt.CreateDataReader(), LoadOption.OverwriteChanges);

                DataTable dt2 = new DataTable();
                // Every stored value comes back with SELECTED set to '1', so a reloaded basket
                // shows all its saved values as chosen.
                vendorSQLVariable = @"SELECT '1' AS ""SELECTED"",VALUE,CriteriaType FROM  FilterCriteriaValue WHERE CriteriaId = " + criteriaCode;
                dt2 = GetDataSet(vendorSQLVariable).Tables[0];
                filterCriteria.Load(dt2.CreateDataReader(), LoadOption.OverwriteChanges);
            }
            else
            {
                // For non-basket criteria the first collection column is Remove; the header
                // columns below are the same as in the basket branch.
                filterCriteria.Columns.Add("Remove", typeof(string));
                filterCriteria.Columns.Add("VALUE", typeof(string));
                filterCriteria.Columns.Add("CriteriaType", typeof(string));

                header.Columns.Add("Id", typeof(int));
                header.Columns.Add("CriteriaName", typeof(string));
                header.Columns.Add("FilterType", typeof(string));
                header.Columns.Add("AssrtComponent", typeof(string));
                header.Columns.Add("ItemPriceType", typeof(string));
                header.Columns.Add("Condition", typeof(string));
                header.Columns.Add("AmountFrom", typeof(string));
                header.Columns.Add("AmountTo", typeof(string));
                header.Columns.Add("CriteriaString", typeof(string));

                DataTable dt = new DataTable();
                string vendorSQLVariable = string.Empty;
                vendorSQLVariable = @"SELECT Id, NAME AS CriteriaName,FilterType,COLUMN1 AS AssrtComponent,COLUMN2 AS ItemPriceType,COLUMN3 AS Condition,COLUMN4 AS AmountFrom,COLUMN5 AS AmountTo,QUERYSTRING AS CriteriaString FROM FilterCriteria WHERE Id = " + criteriaCode;
                dt = GetDataSet(vendorSQLVariable).Tables[0];
                header.Load(dt.CreateDataReader(), LoadOption.OverwriteChanges);

                DataTable dt2 = new DataTable();
                // Each row gets the constant text 'Remove' in that column, next to VALUE and
                // CriteriaType as stored.
                vendorSQLVariable = @"SELECT 'Remove' AS ""Remove"",VALUE,CriteriaType FROM  FilterCriteriaValue WHERE CriteriaId = " + criteriaCode;
                dt2 = GetDataSet(vendorSQLVariable).Tables[0];
                filterCriteria.Load(dt2.CreateDataReader(), LoadOption.OverwriteChanges);
            }
            return ds;
        }

        public bool IsCriteriaNameExist(string CriteriaName, CriteriaType assortmentType)
        {
            DataTable dt = new DataTable();
            string sQuery = string.Empty;
            // Names are compared case-insensitively by upper-casing both the stored NAME and the
            // argument, and only within one filter type. The enum is joined into the text through
            // its ToString, so filtertype is compared with that text. For example an existing
            // 'Weekly' makes 'weekly' return true for the same type but not for another type.
            sQuery = "SELECT NAME FROM FilterCriteria WHERE UPPER(NAME) = @Name AND filtertype = '" + assortmentType + "'";
            DbCommand cmd = POSDB.GetSqlStringCommand(sQuery);
            // A null CriteriaName throws here at ToUpper, before any query runs.
            POSDB.AddInParameter(cmd, "@Name", DbType.String, CriteriaName.ToUpper());
            dt = POSDB.ExecuteDataSet(cmd).Tables[0];

            // True as soon as at least one stored row matches.
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }

        public DataTable GetUserDefinedCriteria(CriteriaType assortmentType)
        {
            DataTable dt = new DataTable();
            string vendorSQLVariable = string.Empty;
            // Embeds the enum's ToString text as the filter type and orders by Id ascending,
            // unlike the other two overloads, which return the highest Id first.
            vendorSQLVariable = "SELECT * FROM v_FilterCriteriaInfo WHERE filtertype = '" + assortmentType + "' ORDER BY Id";
            dt = GetDataSet(vendorSQLVariable).Tables[0];
            return dt;
        }

        public DataTable GetBarcodeList(string barcode)
        {
            DataTable dt = new DataTable();
            string sqlVariable = string.Empty;
            // Matches a code against either ItemId or BARCODE, each falling back to the other when
            // null, and returns Isnull(ItemId, BARCODE) in both output columns. For example an
            // item with ItemId 'A1' and barcode '123' is found by '123' through the second
            // condition and comes back with Barcode and ItemId both 'A1'.
            sqlVariable = @"SELECT itemName, (Isnull(ItemId,BARCODE)) Barcode,(Isnull(ItemId,BARCODE)) ItemId,  'Remove' as Remove FROM v_item WHERE (Isnull(ItemId,BARCODE)) = @Barcode OR (Isnull(BARCODE,ItemId)) = @Barcode";
            DbCommand cmd = POSDB.GetSqlStringCommand(sqlVariable);
            // A null barcode is sent as an empty string, so it matches only rows whose fallback
            // value is empty.
            POSDB.AddInParameter(cmd, "@Barcode", DbType.String, barcode ?? string.Empty);
            dt = POSDB.ExecuteDataSet(cmd).Tables[0];
            return dt;
        }

        public void DeleteCriteria(int criteriaId)
        {
            try
            {
                SqlConnection conn;

                // Suppress is used here, so the two deletes are not joined into one
                // transaction by this scope.
                using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.Suppress))
                {
                    conn = new SqlConnection(AppContext.ConnectionString);
                    if (conn.State != ConnectionState.Open) conn.Open();

                    // Value rows are deleted before the header row with the same id. An id with no
                    // stored rows deletes nothing and raises no error.
                    string deleteSqlvariable = "Delete from FilterCriteriaValue where criteriaId = " + criteriaId;
                    DbCommand cmd = POSDB.GetSqlStringCommand(deleteSqlvariable);
                    POSDB.ExecuteNonQuery(cmd);

                    deleteSqlvariable = "";
                    // The header row goes second, once its value rows are gone.
                    deleteSqlvariable = "Delete from FilterCriteria where Id = " + criteriaId;
                    DbCommand cmd2 = POSDB.GetSqlStringCommand(deleteSqlvariable);
                    POSDB.ExecuteNonQuery(cmd2);

                    transactionScope.Complete();

                    if (conn.State == ConnectionState.Open) conn.Close();
                }
            }
            catch (TransactionAbortedException tae)
            {
                // Both handlers pass the exception on to the caller unchanged.
                throw tae;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        #region Internal Methods

        /// <summary>
        /// Returns the named column's value from each row, in row order. The column is checked on
        /// the first row's table only, and a missing column throws. Field&lt;T&gt; throws on DBNull
        /// when T is a value type, which is why the callers above filter with IS NOT NULL first.
        /// Null or empty input gives a one-element array holding default(T), for example { 0 } for
        /// int, and never an empty array.
        /// </summary>
        public T[] ColumnValuesToArray<T>(DataRow[] rows, string columnName)
        {
            T[] allValues = null;
            if (rows != null && rows.Length > 0)
            {
                // Ensure the column exists
                if (rows[0].Table.Columns.Contains(columnName) == false)
                    throw new System.Exception(string.Format("Column '{0}' does not exist in collection.", columnName));

                // Iterate values
                allValues = rows.AsEnumerable().Select(row => row.Field<T>(columnName)).ToArray<T>();
            }
            else
            {
                allValues = new T[1];
                allValues[0] = default(T);
            }
            return allValues;
        }

        /// <summary>
        /// Works like the generic version for strings, where Field&lt;string&gt; returns null for
        /// DBNull. Null or empty input gives a single element that is the three-character text '0'
        /// including its quotes.
        /// </summary>
        public string[] ColumnValuesToArray(DataRow[] rows, string columnName)
        {
            string[] allValues = null;
            if (rows != null && rows.Length > 0)
            {
                // Ensure the column exists
                if (rows[0].Table.Columns.Contains(columnName) == false)
                    throw new System.Exception(string.Format("Column '{0}' does not exist in collection.", columnName));

                // Iterate values
                allValues = rows.AsEnumerable().Select(row => row.Field<string>(columnName)).ToArray<string>();
            }
            else
            {
                allValues = new string[1];
                allValues[0] = "'0'";
            }
            return allValues;
        }

        #endregion
    }
}
