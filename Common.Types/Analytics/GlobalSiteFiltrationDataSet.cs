/*
 * Builds a DataSet that holds two typed tables, Site and FilterCriteriaInfo. Each table's
 * constructor adds a fixed list of columns. The data set's properties fetch these tables back by
 * name. Each table builds its own row class in NewRowFromBuilder, so rows taken from NewRow or
 * Rows can be cast to that row type. Only FilterCriteriaInfo has a primary key, which keeps its Id
 * values unique and lets FindById look up a row by Id.
 */
using System;
using System.Data;

namespace Common.Types.Analytics
{
    /// <summary>
    /// Typed data set of the sites and the saved site filter criteria.
    /// </summary>
    public class GlobalSiteFiltrationDataSet : DataSet
    {
        public GlobalSiteFiltrationDataSet()
        {
            DataSetName = "GlobalSiteFiltrationDataSet";
            // The names set in each table constructor must match the strings used by the Site and
            // FilterCriteriaInfo getters; a mismatch makes those getters return null.
            Tables.Add(new SiteDataTable());
            Tables.Add(new FilterCriteriaInfoDataTable());
        }

        public SiteDataTable Site
        {
            get { return (SiteDataTable)Tables["Site"]; }
        }

        public FilterCriteriaInfoDataTable FilterCriteriaInfo
        {
            get { return (FilterCriteriaInfoDataTable)Tables["FilterCriteriaInfo"]; }
        }

        /// <summary>
        /// Rows of Site.
        /// </summary>
        public class SiteDataTable : TypedTableBase<SiteRow>
        {
            public SiteDataTable()
            {
                TableName = "Site";
                // Columns are added with no default value, so every column of a new row holds
                // DBNull until it is assigned.
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("SITECODE", typeof(int));
                Columns.Add("SITENAME", typeof(string));
                Columns.Add("ALIAS", typeof(string));
                Columns.Add("CITY", typeof(string));
                Columns.Add("STATE", typeof(string));
                Columns.Add("ZONE", typeof(string));
                Columns.Add("COUNTRY", typeof(string));
                Columns.Add("SITETYPE", typeof(string));
                Columns.Add("STORESIZE", typeof(string));
            }

            public SiteRow this[int index]
            {
                get { return (SiteRow)Rows[index]; }
            }

            public SiteRow NewSiteRow()
            {
                return (SiteRow)NewRow();
            }

            public void AddSiteRow(SiteRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// GetRowType and NewRowFromBuilder together make NewRow return SiteRow instances; the
            /// casts in NewSiteRow and the indexer rely on both.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(SiteRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SiteRow(builder);
            }

            /// <summary>
            /// DataTable.Clone and Copy get the new table from CreateInstance, so a copy stays a
            /// SiteDataTable with the same columns.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new SiteDataTable();
            }
        }

        /// <summary>
        /// Only SELECTED and SITECODE have typed properties; the other eight columns are reached
        /// through the DataRow indexer by column name.
        /// </summary>
        public class SiteRow : DataRow
        {
            internal SiteRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int SELECTED
            {
                // Casting DBNull to int throws InvalidCastException, so reading SELECTED or
                // SITECODE on a row where they were never set fails.
                get { return (int)this["SELECTED"]; }
                set { this["SELECTED"] = value; }
            }

            public int SITECODE
            {
                get { return (int)this["SITECODE"]; }
                set { this["SITECODE"] = value; }
            }
        }

        /// <summary>
        /// Rows of FilterCriteriaInfo.
        /// </summary>
        public class FilterCriteriaInfoDataTable : TypedTableBase<FilterCriteriaInfoRow>
        {
            public FilterCriteriaInfoDataTable()
            {
                TableName = "FilterCriteriaInfo";
                Columns.Add("Id", typeof(int));
                Columns.Add("Name", typeof(string));
                Columns.Add("QueryString", typeof(string));
                Columns.Add("FilterType", typeof(string));
                Columns.Add("FilterTypeDisplay", typeof(string));
                // The key makes Id unique and non-null: adding a row with a repeated Id throws
                // ConstraintException, and adding one with no Id throws NoNullAllowedException.
                PrimaryKey = new DataColumn[] { Columns["Id"] };
            }

            public FilterCriteriaInfoRow this[int index]
            {
                get { return (FilterCriteriaInfoRow)Rows[index]; }
            }

            public FilterCriteriaInfoRow NewFilterCriteriaInfoRow()
            {
                return (FilterCriteriaInfoRow)NewRow();
            }

            public void AddFilterCriteriaInfoRow(FilterCriteriaInfoRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Rows.Find returns null when no key matches: with rows of Id 3 and 7, FindById(7)
            /// returns the second row and FindById(5) returns null.
            /// </summary>
            public FilterCriteriaInfoRow FindById(int id)
            {
                return (FilterCriteriaInfoRow)Rows.Find(new object[] { id });
            }

            protected override Type GetRowType()
            {
                return typeof(FilterCriteriaInfoRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FilterCriteriaInfoRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new FilterCriteriaInfoDataTable();
            }
        }

        public class FilterCriteriaInfoRow : DataRow
        {
            internal FilterCriteriaInfoRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }
    }
}
