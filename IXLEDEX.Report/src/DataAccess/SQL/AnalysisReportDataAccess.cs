/*
 * Fetches pivot-report data for a report subcategory by first reading its row from
 * v_PivotReportLayout, whose SourceName and SourceType decide how the data is queried. A source of
 * type "V" is read as a view filtered on ReportDate. Otherwise SourceName is either called as a
 * function in inline SQL text or run through ExecuteTableValueFunction as a stored procedure. That
 * procedure call receives parameters appended to one list in a fixed order: start date, end date,
 * criteria type, then eleven table-valued parameters. The command timeout comes from the
 * CommandTimeout setting, with 300 seconds as the fallback, and GetMinimumDate separately reads
 * the store's operation start date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Transactions;
using VeldeBex;
using VeldeBex.Core;
using AppContext = VeldeBex.AppContext;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Common.Types.Analytics;

namespace IXLEDEX.Report.DataAccess.SQL
{
    /// <summary>
    /// Each public query method opens with the same layout lookup, so a subcategory with no row in
    /// v_PivotReportLayout makes Rows[0] throw before any report query runs.
    /// </summary>
    public class AnalysisReportDataAccess : DataAccessBaseSQL, NPOS.Types.Analytics.IAnalysisReportDataAccess
    { /// <summary>
        /// Get the DataSet for the Requested ReportSet
        /// </summary>
        /// <param name="reportCategory"></param>
        /// <param name="reportSubCategory"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate)
        {

            string selectString;
            string sourceName;
            string sourceType;
            int commandTimeout;
            DbCommand SelectCommand;
            DataSet _reportdataset = new DataSet();
            DataTable _returnTable = new DataTable();

            // The timeout is in seconds: a setting of "600" gives 600, an empty value gives 300,
            // and text the converter cannot parse falls back to the 300 passed to it. Here the key
            // name is read from CustomConfigSettings rather than written as a literal.
            string _commandTimeoutSetting = AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            if (!string.IsNullOrEmpty(_commandTimeoutSetting))
                commandTimeout = DBValueToCLRConverter.ToInt(_commandTimeoutSetting, 300);
            else
                commandTimeout = 300;

            // Filters the layout view by subcategory. EscapeSqlLiteral doubles each single quote,
            // so a subcategory such as Men's ends up as 'Men''s' inside the filter literal.
            DataSet reportLayoutDataSet = GetDataSet("v_PivotReportLayout", null, new FilterCriteria("Subcategory = '" + EscapeSqlLiteral(reportSubCategory) + "'"), null);
            // Only the first matching row is read, and "" is passed as the converter's fallback
            // for both columns.
            sourceName = DBValueToCLRConverter.ToString(reportLayoutDataSet.Tables[0].Rows[0]["SourceName"], "");
            sourceType = DBValueToCLRConverter.ToString(reportLayoutDataSet.Tables[0].Rows[0]["SourceType"], "");
            // Any SourceType other than "V", including an empty one, takes the function branch.
            if (sourceType == "V")
            {
                // The query needs the view to expose a ReportDate column. Both bounds are cut to
                // midnight with .Date, and BETWEEN includes both ends, so 1 to 3 March returns
                // three days of rows when ReportDate holds dates only.
                selectString = "SELECT * FROM " + sourceName + " WHERE ReportDate BETWEEN "
                               + Utilities.CreateSQLDateString(fromDate.Date, false) + " AND " +
                               Utilities.CreateSQLDateString(toDate.Date, false);
                SelectCommand = POSDB.GetSqlStringCommand(selectString);
                SelectCommand.CommandTimeout = commandTimeout;
                return GetDataSet(SelectCommand);
            }
            else
            {
                // If Source Type is Function
                selectString = "Select * From " + sourceName + "(" + Utilities.CreateSQLDateString(fromDate, false) + "," + Utilities.CreateSQLDateString(toDate, false) + ")";
                // Unlike the view branch, the function receives fromDate and toDate with their
                // time of day kept, as whatever CreateSQLDateString renders for them.
                SelectCommand = POSDB.GetSqlStringCommand(selectString);
                SelectCommand.CommandTimeout = commandTimeout;
                return GetDataSet(SelectCommand);
            }

        }

        public DataSet GetStructureData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate)
        {
            string sourceName, selectString, criteriaType;
            int commandTimeout;
            DataTable returnTable = new DataTable();
            DataSet reportdataset = new DataSet();

            // The ?. turns a missing key into null, which then yields the 300-second default.
            string commandtimeoutsetting = AppContext.AppSettings.Settings["CommandTimeout"]?.Value;
            if (!String.IsNullOrEmpty(commandtimeoutsetting))
                commandTimeout = DBValueToCLRConverter.ToInt(commandtimeoutsetting, 300);
            else
                commandTimeout = 300;

            DataSet reportLayoutDataSet = GetDataSet("v_PivotReportLayout", null, new FilterCriteria("Subcategory = '" + EscapeSqlLiteral(reportSubCategory) + "'"), null);
            sourceName = DBValueToCLRConverter.ToString(reportLayoutDataSet.Tables[0].Rows[0]["SourceName"], "");
            // Each _dbo_ field of this new instance supplies the rows for one table-valued
            // parameter. A field that is null is sent as DBNull by ExecuteTableValueFunction.
            DSDBarcodeData criteria = new DSDBarcodeData();
            criteriaType = "N";
            // Create SQL Parameter List
            List<SqlParameter> paramList = new List<SqlParameter>();
            // Adds @STARTDATE, @ENDDATE and @CriteriaType first. The calls below append the eleven
            // table parameters to the same list object, which is why their return values can be
            // dropped.
            paramList = BuildSqlParameter(fromDate, toDate, "A", paramList);
            BuildTableValuedSqlParameter("@ItemIdTableVar", "dbo.ItemIdTable", criteria._dbo_ItemIdTable, paramList);
            BuildTableValuedSqlParameter("@DivisionTableVar", "dbo.DivisionTable", criteria._dbo_DivisionTable, paramList);
            BuildTableValuedSqlParameter("@SectionTableVar", "dbo.SectionTable", criteria._dbo_SectionTable, paramList);
            BuildTableValuedSqlParameter("@DepartmentTableVar", "dbo.DepartmentTable", criteria._dbo_DepartmentTable, paramList);
            BuildTableValuedSqlParameter("@ArticleTableVar", "dbo.ArtTable", criteria._dbo_ArtTable, paramList);
            BuildTableValuedSqlParameter("@Cat1TableVar", "dbo.Cat1Table", criteria._dbo_Cat1Table_, paramList);
            BuildTableValuedSqlParameter("@Cat2TableVar", "dbo.Cat2Table", criteria._dbo_Cat2Table_, paramList);
            BuildTableValuedSqlParameter("@Cat3TableVar", "dbo.Cat3Table", criteria._dbo_Cat3Table_, paramList);
            BuildTableValuedSqlParameter("@Cat4TableVar", "dbo.Cat4Table", criteria._dbo_Cat4Table_, paramList);
            BuildTableValuedSqlParameter("@Cat5TableVar", "dbo.Cat5Table", criteria._dbo_Cat5Table_, paramList);
            BuildTableValuedSqlParameter("@Cat6TableVar", "dbo.Cat6Table", criteria._dbo_Cat6Table_, paramList);


            // The procedure's first result set becomes the only table in a new DataSet.
            returnTable = ExecuteTableValueFunction(paramList, commandTimeout, sourceName);
            reportdataset.Tables.Add(returnTable);
            return reportdataset;
        }

        /// <summary>
        /// This method is to be used for dynamic enquiry 
        /// </summary>
        /// <param name="reportCategory"></param>
        /// <param name="reportSubCategory"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="itemcriteria"></param>
        /// <param name="assortmentType"></param>
        /// <returns></returns>
        public DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate,
            ItemCriteriaParam itemCriteria,string assortmentType)
        {
            // Forwards to the seven-argument overload with a null SiteParam.
            return GetReportData(reportCategory, reportSubCategory, fromDate, toDate, itemCriteria, null, assortmentType);
        }

        /// <summary>
        /// This function is not using now..this was implmented for enqury object before enhancement
        /// </summary>
        /// <param name="reportCategory"></param>
        /// <param name="reportSubCategory"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="sitecriteria"></param>
        /// <param name="assortmentType"></param>
        /// <returns></returns>
        public DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, SiteParam sitecriteria, string assortmentType)
        {
            return null;
        }

        public DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, ItemCriteriaParam itemCriteria,
                                           SiteParam siteparam, string assortmentType)
        {
            string selectString;
            string sourceName;
            string sourceType;
            string criteriaType;
            int commandTimeout;
            DataTable returnTable = new DataTable();
            DataSet reportdataset = new DataSet();
            List<SqlParameter> paramList = new List<SqlParameter>();

            string commandtimeoutsetting = AppContext.AppSettings.Settings["CommandTimeout"]?.Value;
            if (!String.IsNullOrEmpty(commandtimeoutsetting))
                commandTimeout = DBValueToCLRConverter.ToInt(commandtimeoutsetting, 300);
            else
                commandTimeout = 300;
           
            DataSet reportLayoutDataSet = GetDataSet("v_PivotReportLayout", null, new FilterCriteria("Subcategory = '" + EscapeSqlLiteral(reportSubCategory) + "'"), null);
            sourceName = DBValueToCLRConverter.ToString(reportLayoutDataSet.Tables[0].Rows[0]["SourceName"], "");
            criteriaType = assortmentType;
            sourceType = DBValueToCLRConverter.ToString(reportLayoutDataSet.Tables[0].Rows[0]["SourceType"], "");
            // This branch returns before itemCriteria or assortmentType are read, so item filters
            // do not affect view sources. Its dates also keep their time of day, unlike the
            // four-argument overload.
            if (sourceType == "V")
            {
                selectString = "SELECT * FROM " + sourceName + " WHERE ReportDate BETWEEN "
                               + Utilities.CreateSQLDateString(fromDate, false) + " AND " +
                               Utilities.CreateSQLDateString(toDate, false);
                DbCommand selectCommand = POSDB.GetSqlStringCommand(selectString);
                selectCommand.CommandTimeout = commandTimeout;
                return GetDataSet(selectCommand);
            }
            // A null itemCriteria is replaced by a new instance so the property reads below do not
            // throw. Whatever tables that instance holds are sent, and null ones become DBNull
            // parameters.
            if (itemCriteria == null)
            {
                //This means the product hierarchy is not selected and no items are searched
                itemCriteria = new ItemCriteriaParam();
            }

            // parameterList and paramList refer to the same list object, so both hold the three
            // scalar parameters and every table parameter added after them.
            List<SqlParameter> parameterList = BuildSqlParameter(fromDate, toDate, criteriaType, paramList);

            // SQL Server resolves the bracketed [dbo].ItemIdTable to the same type as
            // dbo.ItemIdTable.
            BuildTableValuedSqlParameter("@ItemIdTableVar", "[dbo].ItemIdTable", itemCriteria.Barcodes, parameterList);
            BuildTableValuedSqlParameter("@DivisionTableVar", "dbo.DivisionTable", itemCriteria.Division, parameterList);
            BuildTableValuedSqlParameter("@SectionTableVar", "dbo.SectionTable", itemCriteria.Section, parameterList);
            BuildTableValuedSqlParameter("@DepartmentTableVar", "dbo.DepartmentTable", itemCriteria.Department, parameterList);
            BuildTableValuedSqlParameter("@ArticleTableVar", "dbo.ArtTable", itemCriteria.Article, parameterList);
            BuildTableValuedSqlParameter("@Cat1TableVar", "dbo.Cat1Table", itemCriteria.Cat1, parameterList);
            BuildTableValuedSqlParameter("@Cat2TableVar", "dbo.Cat2Table", itemCriteria.Cat2, parameterList);
            BuildTableValuedSqlParameter("@Cat3TableVar", "dbo.Cat3Table", itemCriteria.Cat3, parameterList);
            BuildTableValuedSqlParameter("@Cat4TableVar", "dbo.Cat4Table", itemCriteria.Cat4, parameterList);
            BuildTableValuedSqlParameter("@Cat5TableVar", "dbo.Cat5Table", itemCriteria.Cat5, parameterList);
            BuildTableValuedSqlParameter("@Cat6TableVar", "dbo.Cat6Table", itemCriteria.Cat6, parameterList);
            returnTable=ExecuteTableValueFunction(parameterList, commandTimeout, sourceName);
            reportdataset.Tables.Add(returnTable);
            return reportdataset;


        }



        public DateTime GetMinimumDate()
        {
            DateTime minDate = DateTime.Now;
            DataSet storeDataSet = GetDataSet("v_store", new ColumnList(new string[] { "OperationStartDate" }), null, null);
            if (storeDataSet.Tables[0].Rows.Count > 0)

                minDate = DBValueToCLRConverter.ToDateTime(storeDataSet.Tables[0].Rows[0]["OperationStartDate"], DateTime.Now);
            else
                throw new Exception("From date is not present in the table ADMYEAR for YCODE 2");
            return minDate;
        }

        /// <summary>
        /// Build Table Valued Parameter from DataTable
        /// </summary>
        /// <param name="parameterName">Name of the parameter</param>
        /// <param name="typeName">Name of the structured datatype in database</param>
        /// <param name="dtTableValuedParam">DataTable</param>
        /// <param name="sqlparamslist">List of sql parameters</param>
        /// <returns>List of sql parameters</returns>
        private List<SqlParameter> BuildTableValuedSqlParameter(string parameterName, string typeName,
                                                                DataTable dtTableValuedParam,
                                                                List<SqlParameter> sqlparamslist)
        {
            // Structured together with a TypeName makes SqlClient stream the DataTable's rows as
            // that user-defined table type. The table's columns must therefore match the type's
            // columns in order and compatible types.
            SqlParameter sqlparam = new SqlParameter();
            sqlparam.ParameterName = parameterName;
            sqlparam.SqlDbType = SqlDbType.Structured;
            sqlparam.Direction = ParameterDirection.Input;
            sqlparam.TypeName = typeName;
            // A null DataTable leaves Value null, and ExecuteTableValueFunction swaps it for a
            // DBNull input.
            sqlparam.Value = dtTableValuedParam;
            sqlparamslist.Add(sqlparam);
            // Returns the same list it was given, already holding the new parameter.
            return sqlparamslist;
        }

        /// <summary>
        /// Build the list of SQL parameter
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="criteriaType">The input parameter for the function, concatinated with the period type and the store category 
        /// and assortment separated by '/'</param>
        /// <returns>THe SQL Parameter List</returns>
        private List<SqlParameter> BuildSqlParameter(DateTime fromDate, DateTime toDate, string criteriaType, List<SqlParameter> sqlParameters)
        {

            // Both dates are sent as SQL date values through .Date, so 31 March 23:59 and 31 March
            // 00:00 give the same @STARTDATE or @ENDDATE.
            SqlParameter sqlparam = new SqlParameter();
            sqlparam.ParameterName = "@STARTDATE";
            sqlparam.SqlDbType = SqlDbType.Date;
            sqlparam.Direction = ParameterDirection.Input;
            sqlparam.Value = fromDate.Date;
            sqlParameters.Add(sqlparam);
            SqlParameter sqlparam2 = new SqlParameter();
            sqlparam2.ParameterName = "@ENDDATE";
            sqlparam2.SqlDbType = SqlDbType.Date;
            sqlparam2.Direction = ParameterDirection.Input;
            sqlparam2.Value = toDate.Date;
            sqlParameters.Add(sqlparam2);
            SqlParameter sqlparam3 = new SqlParameter();
            sqlparam3.ParameterName = "@CriteriaType";
            // Char with no Size set lets SqlClient size the parameter from the string, so "A" goes
            // out as a one-character value.
            sqlparam3.SqlDbType = SqlDbType.Char;
            sqlparam3.Direction = ParameterDirection.Input;
            sqlparam3.Value = criteriaType;
            sqlParameters.Add(sqlparam3);
            return sqlParameters;
        }

        private string BuildQuery(string sourceName,
                                  DateTime fromDate, DateTime toDate, string criteriaType, SqlParameter itemParam,
                                  SqlParameter divisionParam, SqlParameter sectionParam, SqlParameter departmentParam,
                                  SqlParameter articleParam
                                  , SqlParameter cat1aram, SqlParameter cat2Param, SqlParameter cat3param,
                                  SqlParameter cat4Param, SqlParameter cat5, SqlParameter cat6)
        {
            string selectString;
            selectString = "Select * From " + sourceName + "("
                           + Utilities.CreateSQLDateString(fromDate.Date, false) + "," +
                           Utilities.CreateSQLDateString(toDate.Date, false) + ",'" + criteriaType + "'," +
                           itemParam + "," + divisionParam + "," + sectionParam + "," + departmentParam + ","
                           + articleParam + "," + cat1aram + "," + cat2Param + "," + cat3param + "," + cat4Param + "," +
                           cat5 + "," + cat6 + ")";
            return selectString;

        }

        /// <summary>
        /// Runs sourceName as a stored procedure with the given parameters inside a transaction
        /// scope. It returns the first result set, filled into a new DataTable.
        /// </summary>
        public DataTable ExecuteTableValueFunction(List<SqlParameter> parameterList, int commandTimeout, string sourceName)
        {
            DataTable dt = new DataTable();
            DbCommand SelectCommand;

            SelectCommand = POSDB.GetStoredProcCommand(sourceName);
            SelectCommand.CommandType = CommandType.StoredProcedure;
            SelectCommand.CommandTimeout = commandTimeout;

            foreach (SqlParameter param in parameterList)
            {
                // SqlClient sends a parameter whose Value is null as not supplied, so a fresh
                // input with DBNull.Value and the same name is added in its place.
                if (param.Value == null)
                    POSDB.AddInParameter(SelectCommand, param.ParameterName, param.SqlDbType, DBNull.Value);
                else
                {
                    // The SqlParameter object itself is attached. Because a SqlParameter can
                    // belong to only one command's collection at a time, each call needs a freshly
                    // built list, as the query methods above create.
                    SelectCommand.Parameters.Add(param);
                }
            }

            // The connection that Fill opens inside this scope enlists in its transaction.
            // Complete lets the scope commit on disposal, while an exception from Fill skips
            // Complete and the scope rolls back.
            using (TransactionScope tscope = TransactionScopeFactory.CreateTransactionScope())
            {
                // The cast throws InvalidCastException unless POSDB produced a SqlCommand.
                var da = new SqlDataAdapter((SqlCommand)SelectCommand);
                // A new connection from AppContext.ConnectionString is attached to the command.
                // Fill opens it and closes it again because it starts closed, and the using block
                // disposes it before the scope completes.
                using (var cn = new SqlConnection(AppContext.ConnectionString))
                {
                    SelectCommand.Connection = cn;
                    SelectCommand.CommandTimeout = commandTimeout;
                    da.Fill(dt);
                }
                tscope.Complete();
                SelectCommand.Dispose();
                da.Dispose();
            }

            return dt;
        }

        /// <summary>
        /// Doubles each single quote for use inside a quoted SQL literal, so Men's becomes Men''s,
        /// and null becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
