/*
 * Builds the display configuration of a named list from list metadata read through
 * IListConfigDataAccess, and keeps each result in CacheManager under the list short code. That
 * configuration covers columns, captions, formats, widths, checkbox and visible columns, filter
 * and sort order. GetListConfiguration is the only public entry; on a cache miss it calls each
 * private reader in turn, and each reader issues its own query with the short code escaped by
 * EscapeSqlLiteral and placed in a filter string. GetFilterString turns stored filter rows into
 * SQL condition text grouped in parenthesised sets, which GetViewFilter appends to the list's
 * current saved criterion. The data access object is shared by all calls and is resolved once, in
 * the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using System.Security.Principal;

namespace VeldeBex.Lists.Business
{
    public static class BusinessListConfigReader
    {
        #region Fields

        /// <summary>
        /// Shared by every reader below and set only by the static constructor, so all calls use
        /// the same data access instance for the life of the application domain.
        /// </summary>
        private static IListConfigDataAccess _DAL;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the first use of the class; if Unity cannot resolve
        /// IListConfigDataAccess the failure surfaces as a TypeInitializationException, and every
        /// later use of the class fails the same way.
        /// </summary>
        static BusinessListConfigReader()
        {
            _DAL = Unity.Instance.Resolve<IListConfigDataAccess>();
        }

        #endregion

        /// <summary>
        /// Returns the cached ConfiguredList when one exists for the short code. Otherwise it
        /// builds one with nine or ten data access calls (GetViewFilter makes two, GetViewSortOrder
        /// one or two), stores it and returns it. The key is the short code alone, so later calls
        /// with the same code get the stored object without touching the database.
        /// </summary>
        public static ConfiguredList GetListConfiguration(string listShortCode)
        {
            if (CacheManager.Instance.IsInCache(listShortCode))
                return (ConfiguredList)CacheManager.Instance.GetFromCache(listShortCode);
            else
            {
                // Each reader takes only the short code and queries on its own; none reads what an
                // earlier setter assigned.
                ConfiguredList cl = new ConfiguredList();
                cl.ColumnCaptions = GetViewCaptions(listShortCode);
                cl.ColumnFormats = GetViewFormats(listShortCode);
                cl.Columns = GetViewColumns(listShortCode);
                cl.Criteria = GetViewFilter(listShortCode);
                cl.SortOrder = GetViewSortOrder(listShortCode);
                cl.CheckboxColumns = GetCheckboxColumns(listShortCode);
                cl.ColumnWidths = GetViewWidths(listShortCode);
                cl.VisibleColumns = GetVisibleColumns(listShortCode);
                // Only a fully built object reaches the cache; if any reader throws, nothing is
                // stored and the next call starts over.
                CacheManager.Instance.AddToCache(listShortCode, cl);
                return cl;
            }
        }

        #region Private Methods

        /// <summary>
        /// Lists the field names that are displayable or mandatory, ordered by DisplayOrder. Unlike
        /// the other readers it keeps the stored case, so comparing these names with the
        /// upper-cased keys of the caption, format and width dictionaries needs case normalising.
        /// </summary>
        private static ColumnList GetViewColumns(string listShortCode)
        {
            ColumnList columnList = new ColumnList();

            // Quotes in the short code are doubled by EscapeSqlLiteral before it is placed between
            // the single quotes of the filter text.
            DataSet ds = _DAL.GetListDetail(new ColumnList("FieldName"), new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "' and (AllowDisplay = 1 or Mandatory = 1)"), new SortOrder("DisplayOrder"));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                columnList.Add(DBValueToCLRConverter.ToString(dr["FieldName"], ""));
            }
            return columnList;
        }


        /// <summary>
        /// Maps each upper-cased field name of the list to its caption: the stored DisplayName, or,
        /// when that reads as empty, a caption made from the field name by Utilities.SpacedPascal.
        /// Dictionary.Add throws ArgumentException if two rows share a name after upper-casing, for
        /// example Name and NAME.
        /// </summary>
        private static Dictionary<string, string> GetViewCaptions(string listShortCode)
        {
            Dictionary<string, string> columnList = new Dictionary<string, string>();
            ColumnList tmpcolumnList = new ColumnList();

            DataSet ds = _DAL.GetListDetail(new ColumnList("FieldName, DisplayName"), new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "'"), new SortOrder("DisplayOrder"));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (DBValueToCLRConverter.ToString(dr["DisplayName"], "") == "")
                {
                    columnList.Add(DBValueToCLRConverter.ToString(dr["FieldName"], "").ToUpper(), Utilities.SpacedPascal(DBValueToCLRConverter.ToString(dr["FieldName"], "")));
                }
                else
                {
                    columnList.Add(DBValueToCLRConverter.ToString(dr["FieldName"], "").ToUpper(), DBValueToCLRConverter.ToString(dr["DisplayName"], ""));
                }
            }
            return columnList;
        }

        /// <summary>
        /// Maps each upper-cased field name to its width, passing 10.0m as the converter's default
        /// for the Width value. It covers every row of the list, not only displayable ones, and
        /// throws on duplicate upper-cased names just as the caption reader does.
        /// </summary>
        private static Dictionary<string, decimal> GetViewWidths(string listShortCode)
        {
            Dictionary<string, decimal> columnList = new Dictionary<string, decimal>();
            ColumnList tmpcolumnList = new ColumnList();

            DataSet ds = _DAL.GetListDetail(new ColumnList("FieldName, Width"), new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "'"), new SortOrder("DisplayOrder"));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                columnList.Add(DBValueToCLRConverter.ToString(dr["FieldName"], "").ToUpper(), DBValueToCLRConverter.ToDecimal(dr["Width"], 10.0m));
            }
            return columnList;
        }

        /// <summary>
        /// Maps each upper-cased field name to its DisplayFormat text, with an empty string passed
        /// as the converter's default; every row of the list is included.
        /// </summary>
        private static Dictionary<string, string> GetViewFormats(string listShortCode)
        {
            Dictionary<string, string> columnList = new Dictionary<string, string>();
            ColumnList tmpcolumnList = new ColumnList();

            DataSet ds = _DAL.GetListDetail(new ColumnList("FieldName, DisplayFormat"), new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "'"), new SortOrder("DisplayOrder"));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                columnList.Add(DBValueToCLRConverter.ToString(dr["FieldName"], "").ToUpper(), DBValueToCLRConverter.ToString(dr["DisplayFormat"], ""));
            }
            return columnList;
        }

        /// <summary>
        /// Uses the same row filter as GetViewColumns but keeps only rows whose AllowDisplay is
        /// true, and upper-cases the names. A field that is mandatory but not displayable therefore
        /// appears in Columns and not here. Example: row A (AllowDisplay 1) and row B (Mandatory 1,
        /// AllowDisplay 0) give Columns [A, B] and VisibleColumns [A].
        /// </summary>
        private static List<string> GetVisibleColumns(string listShortCode)
        {
            List<string> columnList = new List<string>();
            ColumnList tmpcolumnList = new ColumnList();

            DataSet ds = _DAL.GetListDetail(new ColumnList("FieldName, ShowCheckbox, AllowDisplay"), new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "' and (AllowDisplay = 1 or Mandatory = 1)"), new SortOrder("DisplayOrder"));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (DBValueToCLRConverter.ToBoolean(dr["AllowDisplay"]))
                    columnList.Add(DBValueToCLRConverter.ToString(dr["FieldName"], "").ToUpper());
            }
            return columnList;
        }

        /// <summary>
        /// Upper-cased names of every field of the list whose ShowCheckbox reads as true, in
        /// DisplayOrder; displayability is not checked here.
        /// </summary>
        private static List<string> GetCheckboxColumns(string listShortCode)
        {
            List<string> columnList = new List<string>();
            ColumnList tmpcolumnList = new ColumnList();

            DataSet ds = _DAL.GetListDetail(new ColumnList("FieldName, ShowCheckbox"), new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "'"), new SortOrder("DisplayOrder"));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (DBValueToCLRConverter.ToBoolean(dr["ShowCheckbox"]))
                    columnList.Add(DBValueToCLRConverter.ToString(dr["FieldName"], "").ToUpper());
            }
            return columnList;
        }

        /// <summary>
        /// Combines two sources into one FilterCriteria. First comes the CriteriaQuery text of the
        /// list's saved criterion marked IsCurrentFilter. Then, when the list has rows in its
        /// filter table, the condition text built by GetFilterString is added.
        /// </summary>
        private static FilterCriteria GetViewFilter(string listShortCode)
        {
            FilterCriteria fc = new FilterCriteria();
            DataSet ds = _DAL.GetListCriteria(null, new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "' AND IsCurrentFilter = 1"), null);
            string Criteria = string.Empty;

            // Only the first matching row is read if several criteria are marked current; with no
            // match Criteria stays string.Empty and is still passed to fc.Add.
            if (ds.Tables.Count > 0)
                if (ds.Tables[0].Rows.Count > 0)
                    Criteria = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CriteriaQuery"], string.Empty);

            fc.Add(Criteria);
            // All filter rows of the list are fetched at once; GetFilterString groups them by
            // SetId.
            DataSet filters = _DAL.GetListFilter(null, new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "'"), null);
            if (filters.Tables[0].Rows.Count > 0)
                fc.Add(GetFilterString(filters));
            return fc;
        }

        /// <summary>
        /// Builds the sort order for the current user: the user's own saved sort rows when any
        /// exist, otherwise the list's default sort columns. In both cases rows come ordered by
        /// SortSequence, and rows with a null SortSequence are left out by the filter.
        /// </summary>
        private static SortOrder GetViewSortOrder(string listShortCode)
        {
            BusinessUserBase user;
            // AppContext.User is cast to BusinessUserBase, so a user object of another type throws
            // InvalidCastException; its UserId goes into the filter text below.
            user = (BusinessUserBase)AppContext.User;
            SortOrder sortOrder = new SortOrder();

            DataSet ds = _DAL.GetUserListSortOrder(new ColumnList("FieldName", "Sort"),
                                                    new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "' AND UserId = " + user.UserId + "  AND SortSequence is not null"),
                                                   new SortOrder("SortSequence"));


            // The fallback applies only when the user has no rows at all; the user's rows are
            // never merged with the list defaults.
            if (ds.Tables[0].Rows.Count == 0)
            {
                // SortDirection is aliased as Sort so both branches read the same column names.
                DataSet listDetails = _DAL.GetListDetail(new ColumnList("FieldName as FieldName", "SortDirection as Sort"),
                    new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "' AND SortSequence is not null") ,
                    new SortOrder("SortSequence"));

                foreach (DataRow dr in listDetails.Tables[0].Rows)
                {
                    // Any Sort value starting with D in any case, such as desc or Descending,
                    // gives descending. Everything else, including DBNull whose ToString is empty,
                    // adds the field with SortOrder's default direction. Field names are trimmed
                    // first.
                    if (dr["Sort"].ToString().ToUpper().StartsWith("D"))
                        sortOrder.Add(dr["FieldName"].ToString().Trim(), SortOrders.DESCENDING);
                    else
                        sortOrder.Add(dr["FieldName"].ToString().Trim());
                }

            }
            else
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["Sort"].ToString().ToUpper().StartsWith("D"))
                        sortOrder.Add(dr["FieldName"].ToString().Trim(), SortOrders.DESCENDING);
                    else
                        sortOrder.Add(dr["FieldName"].ToString().Trim());
                }
            }
            return sortOrder;
        }
        #endregion


        #region Utility Method

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, turning it's
        /// into it''s; a null value comes back as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns the rows of a list's filter table into one condition string. Rows are grouped by
        /// SetId in ascending order, and each group is written as its first row's SetJoinOperator
        /// followed by its conditions in parentheses. Example: set 1 with x = 1 then y = 2
        /// (LogicalOperator AND) and set 2 with z = 3 (SetJoinOperator OR) give roughly ' &lt;set 1
        /// join&gt; (x = 1 AND y = 2) OR (z = 3)'.
        /// </summary>
        private static string GetFilterString(DataSet source)
        {
            string filterString = "";
            string expr1 = "";
            string expr2 = "";
            string colsSchemaTag = "";

            // ToTable(true, "SetId") yields the distinct SetId values, which are then sorted so
            // sets are written in SetId order.
            DataTable dt = source.Tables[0].DefaultView.ToTable(true, "SetId");
            DataView dv = dt.DefaultView;
            dv.Sort = "SetId";
            foreach (DataRowView dr in dv)
            {
                // Reset for each set, so the LogicalOperator test below treats the first row of
                // every set as having nothing before it.
                filterString = "";
                int setId = DBValueToCLRConverter.ToInt(dr["SetId"], 0);
                // The SetId comes from an integer conversion, so the Select expression is a plain
                // number.
                DataRow[] newds = source.Tables[0].Select("SetId = " + setId);
                if (newds.Length != 0)
                    colsSchemaTag = colsSchemaTag + " "
                        + DBValueToCLRConverter.ToString(newds[0]["SetJoinOperator"], "") + " (";
                // loop for rows in view 
                foreach (DataRow drFilter in newds)
                {
                    // The first row's LogicalOperator in each set is ignored; each later row's
                    // operator joins it to the condition before it.
                    if (!string.IsNullOrEmpty(filterString))
                        filterString = filterString + " " + DBValueToCLRConverter.ToString(drFilter["LogicalOperator"], "") + " ";

                    // DataType is matched case-insensitively: string, anything containing char
                    // (such as varchar) or anything containing date is quoted and escaped. For
                    // like and not like the value is also wrapped in % signs, so ab becomes '%ab%'
                    // and matches anywhere in the field.
                    if (drFilter["DataType"].ToString().ToLower().Equals("string") ||
                        drFilter["DataType"].ToString().ToLower().Contains("char") ||
                        drFilter["DataType"].ToString().ToLower().Contains("date"))
                    {
                        if (drFilter["Operator"].ToString().ToLower().Equals("like") ||
                            drFilter["Operator"].ToString().ToLower().Equals("not like"))
                        {
                            expr1 = "'%" + EscapeSqlLiteral(drFilter["Expr1"].ToString()) + "%'";
                            expr2 = "'" + EscapeSqlLiteral(drFilter["Expr2"].ToString()) + "'";
                        }
                        else
                        {
                            expr1 = "'" + EscapeSqlLiteral(drFilter["Expr1"].ToString()) + "'";
                            expr2 = "'" + EscapeSqlLiteral(drFilter["Expr2"].ToString()) + "'";
                        }
                    }
                    else if (drFilter["DataType"].ToString().ToLower().Equals("bool") ||
                         drFilter["DataType"].ToString().ToLower().Equals("bit"))
                    {
                        // Only the text true, in any case, becomes 1; any other value, including
                        // an empty one, becomes 0. expr2 is not assigned in this branch.
                        if (drFilter["Expr1"].ToString().ToLower().Equals("true"))
                            expr1 = "1";
                        else
                            expr1 = "0";
                    }
                    else
                    {
                        // A number is written as the parsed number, never as the text typed.
                        expr1 = drFilter["Expr1"].ToString().Length == 0 ? "" : decimal.Parse(drFilter["Expr1"].ToString()).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        // decimal.Parse reads the text with the current culture and throws
                        // FormatException on non-numeric text, which ends the whole filter build;
                        // the output always uses a dot, so 1,5 read under a comma culture is
                        // written as 1.5.
                        expr2 = drFilter["Expr2"].ToString().Length == 0 ? "" : decimal.Parse(drFilter["Expr2"].ToString()).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    // Operators are compared lower-cased but written into the SQL as stored. For
                    // between on a date field, both bounds go through CONVERT with style 103,
                    // which SQL Server reads as dd/mm/yyyy.
                    if (drFilter["Operator"].ToString().ToLower().Equals("between"))
                    {
                        if (drFilter["DataType"].ToString().ToLower().Contains("date"))
                            filterString = filterString + " " + drFilter["FieldName"].ToString() + " " +
                                drFilter["Operator"].ToString() + " CONVERT(smalldatetime, "
                                 + expr1 + ", 103) and CONVERT(smalldatetime, " + expr2 + ", 103)";
                        else
                            filterString = filterString + " " + drFilter["FieldName"].ToString() + " " +
                                drFilter["Operator"].ToString() + " " + expr1 + " and " + expr2;
                    }
                    else if (drFilter["Operator"].ToString().ToLower().Equals("is empty"))
                    {
                        // Empty is expressed as an SQL null test; Expr1 and Expr2 play no part
                        // here.
                        filterString = filterString + drFilter["FieldName"].ToString() + " is null";
                    }
                    else if (drFilter["Operator"].ToString().ToLower().Equals("is not empty"))
                    {
                        filterString = filterString + drFilter["FieldName"].ToString() + " is not null";
                    }
                    else if (drFilter["Operator"].ToString().ToLower().Equals("like"))
                    {
                        // Only expr1 is used; for text types it already carries the quotes and %
                        // wildcards added above.
                        filterString = filterString + " " + drFilter["FieldName"].ToString() + " " +
                                    drFilter["Operator"].ToString() + " " + expr1;
                    }
                    else if (drFilter["Operator"].ToString().ToLower().Equals("not like"))
                    {
                        filterString = filterString + " " + drFilter["FieldName"].ToString() + " " +
                                    drFilter["Operator"].ToString() + " " + expr1;
                    }
                    else if (drFilter["Operator"].ToString().ToLower().Equals("within last n days"))
                    {
                        // Expr1 must hold a whole number of days, or int.Parse throws. The range
                        // runs from now minus that many days up to now, so 7 covers the last week.
                        int diffDays = int.Parse(drFilter["Expr1"].ToString());
                        DateTime d2 = DateTime.Now;
                        DateTime d1 = d2.AddDays(-diffDays);
                        // SQL Server gets its date text from Utilities.CreateSQLDateString; any
                        // other database type gets TO_DATE calls with yyyy/MM/dd text.
                        if (AppContext.AppDatabaseType == AppContext.DBTypes.SQLServer)
                            filterString = filterString + " " + drFilter["FieldName"].ToString()
                                + " between " + Utilities.CreateSQLDateString(d1, false) +
                                 " and " + Utilities.CreateSQLDateString(d2, false);
                        else
                            filterString = filterString + " " + drFilter["FieldName"].ToString()
                                + " between TO_DATE('" + d1.ToString("yyyy/MM/dd")
                                + "' , 'yyyy/MM/dd') and TO_DATE('" + d2.ToString("yyyy/MM/dd") + "' , 'yyyy/MM/dd')";
                    }
                    else
                    {
                        // Any other operator, such as = or >, on a date field is written through
                        // Utilities.CreateSQLDateFilter for SQL Server or compared with a TO_DATE
                        // value otherwise. Both paths run DateTime.Parse on expr1, which throws on
                        // text it cannot read.
                        if (drFilter["DataType"].ToString().ToLower().Contains("date"))
                        {
                            if (AppContext.AppDatabaseType == AppContext.DBTypes.SQLServer)
                                filterString = filterString + Utilities.CreateSQLDateFilter(
                                    drFilter["FieldName"].ToString(), drFilter["Operator"].ToString(),
                                     DateTime.Parse(expr1), false);
                            else
                                filterString = filterString + " " + drFilter["FieldName"].ToString()
                                   + drFilter["Operator"].ToString() + "TO_DATE('" + DateTime.Parse(expr1).ToString("yyyy/MM/dd") + "' , 'yyyy/MM/dd')";
                        }
                        else
                            filterString = filterString + drFilter["FieldName"].ToString() + " " +
                               drFilter["Operator"].ToString() + " " + expr1;
                    }
                }

                // Closes the set's parenthesis; colsSchemaTag collects all sets and is the
                // method's result.
                colsSchemaTag = colsSchemaTag + filterString + ")";
            }



            return colsSchemaTag;
        }


        /// <summary>
        /// Builds the condition for one filter row whose data type is passed separately, following
        /// the set builder's rules with three differences. Numbers go in as stored text without
        /// parsing, within last n days always uses CONVERT(smalldatetime, ..., 103) with dd/MM/yyyy
        /// text, and other date comparisons wrap both sides in CONVERT(date, ..., 103). The row's
        /// LogicalOperator is put in front, so AND with x = 1 gives ' AND x = 1'.
        /// </summary>
        private static string GetFilterString(DataRow drFilter, string dataType)
        {
           
            string filterString = "";
            string expr1 = "";
            string expr2 = "";
            string logicalOperator = "";

            if (dataType.ToLower().Equals("string") ||
                dataType.ToLower().Contains("char") ||
                dataType.ToLower().Contains("date"))
            {
                if (drFilter["Operator"].ToString().ToLower().Equals("like") ||
                    drFilter["Operator"].ToString().ToLower().Equals("not like"))
                {
                    expr1 = "'%" + EscapeSqlLiteral(drFilter["Expr1"].ToString()) + "%'";
                    expr2 = "'" + EscapeSqlLiteral(drFilter["Expr2"].ToString()) + "'";
                }
                else
                {
                    expr1 = "'" + EscapeSqlLiteral(drFilter["Expr1"].ToString()) + "'";
                    expr2 = "'" + EscapeSqlLiteral(drFilter["Expr2"].ToString()) + "'";
                }
            }
            else if (dataType.ToLower().Equals("bool") ||
                 dataType.ToLower().Equals("bit"))
            {
                if (drFilter["Expr1"].ToString().ToLower().Equals("true"))
                    expr1 = "1";
                else
                    expr1 = "0";
            }
            else
            {
                expr1 = drFilter["Expr1"].ToString();
                expr2 = drFilter["Expr2"].ToString();
            }
            if (drFilter["Operator"].ToString().ToLower().Equals("between"))
            {
                if (dataType.ToLower().Contains("date"))
                    filterString = filterString + " " + drFilter["FieldName"].ToString() + " " +
                        drFilter["Operator"].ToString() + " CONVERT(smalldatetime, "
                         + expr1 + ", 103) and CONVERT(smalldatetime, " + expr2 + ", 103)";
                else
                    filterString = filterString + " " + drFilter["FieldName"].ToString() + " " +
                        drFilter["Operator"].ToString() + " " + expr1 + " and " + expr2;
            }
            else if (drFilter["Operator"].ToString().ToLower().Equals("is empty"))
            {
                filterString = filterString + drFilter["FieldName"].ToString() + " is null";
            }
            else if (drFilter["Operator"].ToString().ToLower().Equals("is not empty"))
            {
                filterString = filterString + drFilter["FieldName"].ToString() + " is not null";
            }
            else if (drFilter["Operator"].ToString().ToLower().Equals("like"))
            {
                filterString = filterString + " " + drFilter["FieldName"].ToString() + " " +
                            drFilter["Operator"].ToString() + " " + expr1;
            }
            else if (drFilter["Operator"].ToString().ToLower().Equals("not like"))
            {
                filterString = filterString + " " + drFilter["FieldName"].ToString() + " " +
                            drFilter["Operator"].ToString() + " " + expr1;
            }
            else if (drFilter["Operator"].ToString().ToLower().Equals("within last n days"))
            {
                int diffDays = int.Parse(drFilter["Expr1"].ToString());
                DateTime d2 = System.DateTime.Now;
                DateTime d1 = d2.AddDays(-diffDays);

                filterString = filterString + " " + drFilter["FieldName"].ToString()
                    + " between  CONVERT(smalldatetime, '" + d1.ToString("dd/MM/yyyy") + "', 103) and CONVERT(smalldatetime, '"
                     + d2.ToString("dd/MM/yyyy") + "', 103)";
            }
            else
            {
                if (dataType.ToLower().Contains("date"))
                    filterString = filterString + "CONVERT(date, " + drFilter["FieldName"].ToString() + ", 103) "
                        + drFilter["Operator"].ToString() + " CONVERT(date, " + expr1 + ", 103)";
                else
                    filterString = filterString + drFilter["FieldName"].ToString() + " " + 
                       drFilter["Operator"].ToString() + " " + expr1;
            }

            if (!string.IsNullOrEmpty(drFilter["LogicalOperator"].ToString()))
            {
                logicalOperator = drFilter["LogicalOperator"].ToString();
            }

            filterString = " " + logicalOperator + " " + filterString;
            return filterString;
        }
        #endregion
    }
}
