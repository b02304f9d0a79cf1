/*
 * Defines a typed DataSet holding one table, DSDAssortmentMap, with an int selection flag, an int
 * code and a string component column. The constructor creates the table under that fixed name, and
 * the DSDAssortmentMap property finds it again by the same name, so the two strings must match.
 * The table overrides GetRowType and NewRowFromBuilder so that NewRow yields DSDAssortmentMapRow,
 * whose typed properties cover SELECT and CODE only.
 */
using System;
using System.Data;

namespace Common.Types.Analytics
{
    /// <summary>
    /// Typed data set of the assortment maps to create.
    /// </summary>
    public class AssortmentCreationDataSet : DataSet
    {
        public AssortmentCreationDataSet()
        {
            DataSetName = "AssortmentCreationDataSet";
            Tables.Add(new DSDAssortmentMapDataTable());
        }

        public DSDAssortmentMapDataTable DSDAssortmentMap
        {
            get { return (DSDAssortmentMapDataTable)Tables["DSDAssortmentMap"]; }
        }

        /// <summary>
        /// Rows of DSDAssortmentMap.
        /// </summary>
        public class DSDAssortmentMapDataTable : TypedTableBase<DSDAssortmentMapRow>
        {
            public DSDAssortmentMapDataTable()
            {
                TableName = "DSDAssortmentMap";
                Columns.Add("SELECT", typeof(int));
                Columns.Add("CODE", typeof(int));
                Columns.Add("DSD_COMPONENT", typeof(string));
            }

            public DSDAssortmentMapRow this[int index]
            {
                get { return (DSDAssortmentMapRow)Rows[index]; }
            }

            public DSDAssortmentMapRow NewDSDAssortmentMapRow()
            {
                return (DSDAssortmentMapRow)NewRow();
            }

            public void AddDSDAssortmentMapRow(DSDAssortmentMapRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(DSDAssortmentMapRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DSDAssortmentMapRow(builder);
            }

            /// <summary>
            /// Lets Clone and Copy return this derived type rather than a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new DSDAssortmentMapDataTable();
            }
        }

        public class DSDAssortmentMapRow : DataRow
        {
            internal DSDAssortmentMapRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int SELECT
            {
                // Casts the stored value straight to int, so reading SELECT on a new row before it
                // is set throws InvalidCastException, because the cell still holds DBNull.
                get { return (int)this["SELECT"]; }
                set { this["SELECT"] = value; }
            }

            public int CODE
            {
                get { return (int)this["CODE"]; }
                set { this["CODE"] = value; }
            }
        }
    }
}
