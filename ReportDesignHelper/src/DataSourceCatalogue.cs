/*
 * Hand-written typed DataSet with two tables, Catalogue and CatalogueInfo, both added by the
 * constructor. Each table class overrides GetRowType and NewRowFromBuilder, so NewRow yields that
 * table's own row class; this is what lets NewCatalogueRow and AddCatalogueInfoRow cast the
 * result. CreateInstance returns the same table type, so tables made by DataTable's Clone and Copy
 * keep typed rows.
 */
using System;
using System.Data;

namespace ReportDesignHelper
{
    /// <summary>
    /// Typed data set of a published data source catalogue: its data sources and its name and version.
    /// </summary>
    public class DataSourceCatalogue : DataSet
    {
        public DataSourceCatalogue()
        {
            DataSetName = "DataSourceCatalogue";
            Tables.Add(new CatalogueDataTable());
            Tables.Add(new CatalogueInfoDataTable());
        }

        public CatalogueDataTable Catalogue
        {
            // The table is looked up by name on each access, and the result is null if no table of
            // that name is in Tables.
            get { return (CatalogueDataTable)Tables["Catalogue"]; }
        }

        public CatalogueInfoDataTable CatalogueInfo
        {
            get { return (CatalogueInfoDataTable)Tables["CatalogueInfo"]; }
        }

        /// <summary>
        /// Rows of Catalogue: one per data source.
        /// </summary>
        public class CatalogueDataTable : TypedTableBase<CatalogueRow>
        {
            public CatalogueDataTable()
            {
                TableName = "Catalogue";
                Columns.Add("Name", typeof(string));
                Columns.Add("DatasetName", typeof(string));
                Columns.Add("Description", typeof(string));
            }

            public CatalogueRow NewCatalogueRow()
            {
                // The cast holds because NewRowFromBuilder below builds a CatalogueRow. The row
                // stays detached until AddCatalogueRow adds it.
                return (CatalogueRow)NewRow();
            }

            public void AddCatalogueRow(CatalogueRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(CatalogueRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CatalogueRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new CatalogueDataTable();
            }
        }

        public class CatalogueRow : DataRow
        {
            internal CatalogueRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Name
            {
                // The cast throws InvalidCastException on DBNull, for example when a column was
                // never set on a new row, because the columns have no default; the other two
                // getters behave the same way.
                get { return (string)this["Name"]; }
                set { this["Name"] = value; }
            }

            public string DatasetName
            {
                get { return (string)this["DatasetName"]; }
                set { this["DatasetName"] = value; }
            }

            public string Description
            {
                get { return (string)this["Description"]; }
                set { this["Description"] = value; }
            }
        }

        /// <summary>
        /// Rows of CatalogueInfo: the catalogue's name and version.
        /// </summary>
        public class CatalogueInfoDataTable : TypedTableBase<CatalogueInfoRow>
        {
            public CatalogueInfoDataTable()
            {
                TableName = "CatalogueInfo";
                Columns.Add("Name", typeof(string));
                Columns.Add("Version", typeof(string));
            }

            /// <summary>
            /// Creates, fills and adds the row in one call, unlike the Catalogue table's separate
            /// NewCatalogueRow and AddCatalogueRow steps.
            /// </summary>
            public CatalogueInfoRow AddCatalogueInfoRow(string name, string version)
            {
                CatalogueInfoRow row = (CatalogueInfoRow)NewRow();
                row["Name"] = name;
                row["Version"] = version;
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType()
            {
                return typeof(CatalogueInfoRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CatalogueInfoRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new CatalogueInfoDataTable();
            }
        }

        /// <summary>
        /// The row has no typed properties, so its values are read through the indexer, as in
        /// row["Version"].
        /// </summary>
        public class CatalogueInfoRow : DataRow
        {
            internal CatalogueInfoRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }
    }
}
