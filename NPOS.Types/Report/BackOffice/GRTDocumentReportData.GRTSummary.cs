/*
 * Defines the GRTSummary table of GRTDocumentReportData, a typed DataTable with a string
 * Particulars, a decimal Value and an int IsTotal column, together with its typed row class. The
 * table caches its three DataColumn objects in fields, and the row class reads and writes every
 * value through those fields. For that reason InitVars must rebind them whenever the columns are
 * rebuilt, such as after deserialization or cloning. The dataset keeps no field for this table and
 * reaches it only by name through the GRTSummary property.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    public partial class GRTDocumentReportData
    {
        /// <summary>
        /// Looks the table up by name on every call and casts it. The dataset constructor adds it
        /// under exactly this name; if no table had this name, the lookup would give null.
        /// </summary>
        public GRTSummaryDataTable GRTSummary { get { return (GRTSummaryDataTable)Tables["GRTSummary"]; } }

        /// <summary>The GRTSummary table: the amount lines printed under a goods return document.</summary>
        [Serializable]
        public partial class GRTSummaryDataTable : TypedTableBase<GRTSummaryRow>
        {
            private DataColumn _columnParticulars;
            private DataColumn _columnValue;
            private DataColumn _columnIsTotal;

            public GRTSummaryDataTable()
            {
                TableName = "GRTSummary";
                _columnParticulars = new DataColumn("Particulars", typeof(string));
                Columns.Add(_columnParticulars);
                _columnValue = new DataColumn("Value", typeof(decimal));
                Columns.Add(_columnValue);
                _columnIsTotal = new DataColumn("IsTotal", typeof(int));
                Columns.Add(_columnIsTotal);
            }

            protected GRTSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The base constructor restores the columns from the serialized data, so the
                // cached fields are rebound here by name; left null, every row accessor would
                // throw.
                InitVars();
            }

            internal void InitVars()
            {
                _columnParticulars = Columns["Particulars"];
                _columnValue = Columns["Value"];
                _columnIsTotal = Columns["IsTotal"];
            }

            public DataColumn ParticularsColumn { get { return _columnParticulars; } }
            public DataColumn ValueColumn { get { return _columnValue; } }
            public DataColumn IsTotalColumn { get { return _columnIsTotal; } }

            public int Count { get { return Rows.Count; } }

            public GRTSummaryRow this[int index] { get { return (GRTSummaryRow)Rows[index]; } }

            public GRTSummaryRow NewGRTSummaryRow() { return (GRTSummaryRow)NewRow(); }

            public void AddGRTSummaryRow(GRTSummaryRow row) { Rows.Add(row); }

            /// <summary>
            /// Sets all three columns before adding the row, so every getter on the returned row
            /// can read a value. A row from NewGRTSummaryRow that is added without them holds
            /// DBNull, and its getters then throw InvalidCastException, because this table offers
            /// no null checks.
            /// </summary>
            public GRTSummaryRow AddGRTSummaryRow(string particulars, decimal value, int isTotal)
            {
                GRTSummaryRow row = NewGRTSummaryRow();
                row.Particulars = particulars;
                row.Value = value;
                row.IsTotal = isTotal;
                Rows.Add(row);
                return row;
            }

            public override DataTable Clone()
            {
                // The clone gets its own columns copied from this table's schema, so InitVars must
                // point the cached fields at those columns.
                GRTSummaryDataTable clone = (GRTSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new GRTSummaryDataTable(); }

            /// <summary>
            /// NewRow builds every row through this method, which is what lets the casts in
            /// NewGRTSummaryRow and the indexer succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRTSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(GRTSummaryRow); }
        }

        /// <summary>A row of the GRTSummary table.</summary>
        public partial class GRTSummaryRow : DataRow
        {
            private readonly GRTSummaryDataTable _table;

            internal GRTSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is already set by the base constructor, so the cast is done once here and
                // each accessor reuses the result.
                _table = (GRTSummaryDataTable)Table;
            }

            public string Particulars
            {
                get { return (string)this[_table.ParticularsColumn]; }
                set { this[_table.ParticularsColumn] = value; }
            }

            public decimal Value
            {
                get { return (decimal)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public int IsTotal
            {
                get { return (int)this[_table.IsTotalColumn]; }
                set { this[_table.IsTotalColumn] = value; }
            }
        }
    }
}
