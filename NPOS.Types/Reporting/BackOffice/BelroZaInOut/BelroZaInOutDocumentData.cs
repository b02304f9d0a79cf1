/*
 * Defines a typed DataSet with one table, v_BelroZaInOut, which the constructor creates and adds
 * to Tables and the v_BelroZaInOut property returns. The table declares no columns and its rows
 * have no typed accessors, so the loaded data supplies the columns and values are read by column
 * name through the DataRow indexer.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.BelroZaInOut
{
    /// <summary>
    /// Pay in / pay out document.
    /// </summary>
    [Serializable]
    public partial class BelroZaInOutDocumentData : DataSet
    {
        private v_BelroZaInOutDataTable _tablev_BelroZaInOut;

        public BelroZaInOutDocumentData()
        {
            DataSetName = "BelroZaInOutDocumentData";
            _tablev_BelroZaInOut = new v_BelroZaInOutDataTable();
            Tables.Add(_tablev_BelroZaInOut);
        }

        public v_BelroZaInOutDataTable v_BelroZaInOut { get { return _tablev_BelroZaInOut; } }

        /// <summary>
        /// Builds a new instance instead of copying, so the clone holds one empty, column-less
        /// v_BelroZaInOut table regardless of what this instance has loaded.
        /// </summary>
        public override DataSet Clone()
        {
            return new BelroZaInOutDocumentData();
        }

        /// <summary>The v_BelroZaInOut table.</summary>
        [Serializable]
        public partial class v_BelroZaInOutDataTable : TypedTableBase<v_BelroZaInOutRow>
        {

            public v_BelroZaInOutDataTable()
            {
                TableName = "v_BelroZaInOut";
            }

            /// <summary>
            /// Deserialization path: the base constructor restores columns and rows from info, and
            /// the parameterless constructor is skipped.
            /// </summary>
            protected v_BelroZaInOutDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// An index outside 0 to Count - 1 throws from the row collection; the cast holds
            /// because NewRowFromBuilder creates only v_BelroZaInOutRow objects.
            /// </summary>
            public v_BelroZaInOutRow this[int index] { get { return (v_BelroZaInOutRow)Rows[index]; } }

            public v_BelroZaInOutRow Newv_BelroZaInOutRow() { return (v_BelroZaInOutRow)NewRow(); }

            /// <summary>
            /// Throws if the row came from another table's NewRow or is already in this table.
            /// </summary>
            public void Addv_BelroZaInOutRow(v_BelroZaInOutRow row) { Rows.Add(row); }

            public void Removev_BelroZaInOutRow(v_BelroZaInOutRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_BelroZaInOutDataTable clone = (v_BelroZaInOutDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_BelroZaInOutDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_BelroZaInOutRow(builder); }

            protected override Type GetRowType() { return typeof(v_BelroZaInOutRow); }
        }

        /// <summary>A row of the v_BelroZaInOut table.</summary>
        public partial class v_BelroZaInOutRow : DataRow
        {
            private readonly v_BelroZaInOutDataTable _table;

            internal v_BelroZaInOutRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_BelroZaInOutDataTable)Table;
            }
        }
    }
}
