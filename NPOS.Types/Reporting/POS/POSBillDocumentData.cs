/*
 * Defines the DataSet for a POS bill document. Its constructor builds six typed tables, adds each
 * to Tables and keeps it in a field that a read-only property returns. Only CashNonCashMOPCount
 * declares columns in this file: two int counts. That table also has a helper that fills and
 * appends a row in one call. v_Terminal and v_Customer share names with tables in
 * HoldPosBillDocumentData but are separate nested classes, so a table from one set cannot be cast
 * to the other's type. Each table sends NewRow, Clone and its indexer through its own row class.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>
    /// POS bill document.
    /// </summary>
    [Serializable]
    public partial class POSBillDocumentData : DataSet
    {
        /// <summary>
        /// Each field holds the single instance that the constructor also places in Tables.
        /// </summary>
        private v_Report_POSBillDataTable _tablev_Report_POSBill;
        private v_Report_POSBillMOPDataTable _tablev_Report_POSBillMOP;
        private CashNonCashMOPCountDataTable _tableCashNonCashMOPCount;
        private v_TerminalDataTable _tablev_Terminal;
        private v_CustomerDataTable _tablev_Customer;
        private v_LPCardPointDataTable _tablev_LPCardPoint;

        /// <summary>
        /// Fixed creation order: v_Report_POSBill becomes Tables[0] and v_LPCardPoint becomes
        /// Tables[5]. Names are unique, as Tables.Add requires.
        /// </summary>
        public POSBillDocumentData()
        {
            DataSetName = "POSBillDocumentData";
            _tablev_Report_POSBill = new v_Report_POSBillDataTable();
            Tables.Add(_tablev_Report_POSBill);
            _tablev_Report_POSBillMOP = new v_Report_POSBillMOPDataTable();
            Tables.Add(_tablev_Report_POSBillMOP);
            _tableCashNonCashMOPCount = new CashNonCashMOPCountDataTable();
            Tables.Add(_tableCashNonCashMOPCount);
            _tablev_Terminal = new v_TerminalDataTable();
            Tables.Add(_tablev_Terminal);
            _tablev_Customer = new v_CustomerDataTable();
            Tables.Add(_tablev_Customer);
            _tablev_LPCardPoint = new v_LPCardPointDataTable();
            Tables.Add(_tablev_LPCardPoint);
        }

        public v_Report_POSBillDataTable v_Report_POSBill { get { return _tablev_Report_POSBill; } }

        public v_Report_POSBillMOPDataTable v_Report_POSBillMOP { get { return _tablev_Report_POSBillMOP; } }

        /// <summary>
        /// Returns the stored table, the only one here whose columns are set in code, so callers
        /// can use AddCashNonCashMOPCountRow on it directly.
        /// </summary>
        public CashNonCashMOPCountDataTable CashNonCashMOPCount { get { return _tableCashNonCashMOPCount; } }

        public v_TerminalDataTable v_Terminal { get { return _tablev_Terminal; } }

        public v_CustomerDataTable v_Customer { get { return _tablev_Customer; } }

        public v_LPCardPointDataTable v_LPCardPoint { get { return _tablev_LPCardPoint; } }

        /// <summary>
        /// Builds a new set rather than copying this one. The result has the six tables from the
        /// constructor, CashNonCashMOPCount with its two columns, and no rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new POSBillDocumentData();
        }

        /// <summary>The v_Report_POSBill table.</summary>
        [Serializable]
        public partial class v_Report_POSBillDataTable : TypedTableBase<v_Report_POSBillRow>
        {

            /// <summary>
            /// Sets only the name that Tables["v_Report_POSBill"] and XML use; no columns here.
            /// </summary>
            public v_Report_POSBillDataTable()
            {
                TableName = "v_Report_POSBill";
            }

            /// <summary>
            /// The base restores the serialized schema and rows before InitVars runs.
            /// </summary>
            protected v_Report_POSBillDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder only makes v_Report_POSBillRow; the index
            /// must be in range.
            /// </summary>
            public v_Report_POSBillRow this[int index] { get { return (v_Report_POSBillRow)Rows[index]; } }

            public v_Report_POSBillRow Newv_Report_POSBillRow() { return (v_Report_POSBillRow)NewRow(); }

            public void Addv_Report_POSBillRow(v_Report_POSBillRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove deletes and accepts in one step, so the row cannot be restored with
            /// RejectChanges.
            /// </summary>
            public void Removev_Report_POSBillRow(v_Report_POSBillRow row) { Rows.Remove(row); }

            /// <summary>
            /// DataTable.Clone goes through CreateInstance, so the cast succeeds; schema is copied
            /// and rows are not.
            /// </summary>
            public override DataTable Clone()
            {
                v_Report_POSBillDataTable clone = (v_Report_POSBillDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_POSBillDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSBillRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_POSBillRow); }
        }

        /// <summary>A row of the v_Report_POSBill table.</summary>
        public partial class v_Report_POSBillRow : DataRow
        {
            private readonly v_Report_POSBillDataTable _table;

            internal v_Report_POSBillRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_POSBillDataTable)Table;
            }
        }

        /// <summary>The v_Report_POSBillMOP table.</summary>
        [Serializable]
        public partial class v_Report_POSBillMOPDataTable : TypedTableBase<v_Report_POSBillMOPRow>
        {

            public v_Report_POSBillMOPDataTable()
            {
                // Name-only setup; Tables["v_Report_POSBillMOP"] finds the table by it.
                TableName = "v_Report_POSBillMOP";
            }

            protected v_Report_POSBillMOPDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_POSBillMOPRow this[int index] { get { return (v_Report_POSBillMOPRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached until Addv_Report_POSBillMOPRow attaches it.
            /// </summary>
            public v_Report_POSBillMOPRow Newv_Report_POSBillMOPRow() { return (v_Report_POSBillMOPRow)NewRow(); }

            public void Addv_Report_POSBillMOPRow(v_Report_POSBillMOPRow row) { Rows.Add(row); }

            public void Removev_Report_POSBillMOPRow(v_Report_POSBillMOPRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_POSBillMOPDataTable clone = (v_Report_POSBillMOPDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_POSBillMOPDataTable(); }

            /// <summary>
            /// Keeps every row of this table a v_Report_POSBillMOPRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSBillMOPRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_POSBillMOPRow); }
        }

        /// <summary>A row of the v_Report_POSBillMOP table.</summary>
        public partial class v_Report_POSBillMOPRow : DataRow
        {
            private readonly v_Report_POSBillMOPDataTable _table;

            internal v_Report_POSBillMOPRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table comes from the builder, so it is this typed table.
                _table = (v_Report_POSBillMOPDataTable)Table;
            }
        }

        /// <summary>The CashNonCashMOPCount table.</summary>
        [Serializable]
        public partial class CashNonCashMOPCountDataTable : TypedTableBase<CashNonCashMOPCountRow>
        {

            /// <summary>
            /// Columns are added in this order, so CashMOPCount is column 0 and NonCashMOPCount is
            /// column 1. Both are int and allow DBNull by default, so a row from
            /// NewCashNonCashMOPCountRow holds DBNull in each until set.
            /// </summary>
            public CashNonCashMOPCountDataTable()
            {
                TableName = "CashNonCashMOPCount";
                Columns.Add("CashMOPCount", typeof(int));
                Columns.Add("NonCashMOPCount", typeof(int));
            }

            /// <summary>
            /// The two columns come back from the serialized schema through the base constructor;
            /// this path does not add them again.
            /// </summary>
            protected CashNonCashMOPCountDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public CashNonCashMOPCountRow this[int index] { get { return (CashNonCashMOPCountRow)Rows[index]; } }

            public CashNonCashMOPCountRow NewCashNonCashMOPCountRow() { return (CashNonCashMOPCountRow)NewRow(); }

            /// <summary>
            /// Overload for a row the caller built with NewCashNonCashMOPCountRow and filled; it
            /// throws if the row already has an owner table.
            /// </summary>
            public void AddCashNonCashMOPCountRow(CashNonCashMOPCountRow row) { Rows.Add(row); }

            /// <summary>
            /// Builds, fills, appends and returns an attached row. For example,
            /// AddCashNonCashMOPCountRow(3, 1) on an empty table leaves Count at 1, with
            /// CashMOPCount 3 and NonCashMOPCount 1.
            /// </summary>
            public CashNonCashMOPCountRow AddCashNonCashMOPCountRow(int cashMOPCount, int nonCashMOPCount)
            {
                CashNonCashMOPCountRow row = NewCashNonCashMOPCountRow();
                // The string keys must match the column names from the constructor; an unknown
                // name throws ArgumentException.
                row["CashMOPCount"] = cashMOPCount;
                row["NonCashMOPCount"] = nonCashMOPCount;
                // The row is added only after both values are set, so a failed assignment leaves
                // the table unchanged.
                Rows.Add(row);
                return row;
            }

            public void RemoveCashNonCashMOPCountRow(CashNonCashMOPCountRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy keeps both int columns through the base schema copy. Its InitVars call does
            /// nothing.
            /// </summary>
            public override DataTable Clone()
            {
                CashNonCashMOPCountDataTable clone = (CashNonCashMOPCountDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new CashNonCashMOPCountDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CashNonCashMOPCountRow(builder); }

            protected override Type GetRowType() { return typeof(CashNonCashMOPCountRow); }
        }

        /// <summary>A row of the CashNonCashMOPCount table.</summary>
        public partial class CashNonCashMOPCountRow : DataRow
        {
            private readonly CashNonCashMOPCountDataTable _table;

            internal CashNonCashMOPCountRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast holds because the builder comes from a CashNonCashMOPCountDataTable.
                _table = (CashNonCashMOPCountDataTable)Table;
            }
        }

        /// <summary>The v_Terminal table.</summary>
        [Serializable]
        public partial class v_TerminalDataTable : TypedTableBase<v_TerminalRow>
        {

            /// <summary>
            /// A separate type from HoldPosBillDocumentData.v_TerminalDataTable; only the name is
            /// set.
            /// </summary>
            public v_TerminalDataTable()
            {
                TableName = "v_Terminal";
            }

            protected v_TerminalDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// An out-of-range index throws from Rows.
            /// </summary>
            public v_TerminalRow this[int index] { get { return (v_TerminalRow)Rows[index]; } }

            public v_TerminalRow Newv_TerminalRow() { return (v_TerminalRow)NewRow(); }

            public void Addv_TerminalRow(v_TerminalRow row) { Rows.Add(row); }

            public void Removev_TerminalRow(v_TerminalRow row) { Rows.Remove(row); }

            /// <summary>
            /// Copy built through CreateInstance, then InitVars runs; no rows are carried over.
            /// </summary>
            public override DataTable Clone()
            {
                v_TerminalDataTable clone = (v_TerminalDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_TerminalDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_TerminalRow(builder); }

            protected override Type GetRowType() { return typeof(v_TerminalRow); }
        }

        /// <summary>A row of the v_Terminal table.</summary>
        public partial class v_TerminalRow : DataRow
        {
            private readonly v_TerminalDataTable _table;

            internal v_TerminalRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_TerminalDataTable)Table;
            }
        }

        /// <summary>The v_Customer table.</summary>
        [Serializable]
        public partial class v_CustomerDataTable : TypedTableBase<v_CustomerRow>
        {

            /// <summary>
            /// Distinct from the v_CustomerDataTable nested in HoldPosBillDocumentData; the
            /// constructor sets only the name.
            /// </summary>
            public v_CustomerDataTable()
            {
                TableName = "v_Customer";
            }

            protected v_CustomerDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_CustomerRow this[int index] { get { return (v_CustomerRow)Rows[index]; } }

            public v_CustomerRow Newv_CustomerRow() { return (v_CustomerRow)NewRow(); }

            /// <summary>
            /// Throws if the row already belongs to a table.
            /// </summary>
            public void Addv_CustomerRow(v_CustomerRow row) { Rows.Add(row); }

            public void Removev_CustomerRow(v_CustomerRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_CustomerDataTable clone = (v_CustomerDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_CustomerDataTable(); }

            /// <summary>
            /// Makes each row of this table a v_CustomerRow for the typed indexer.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_CustomerRow(builder); }

            protected override Type GetRowType() { return typeof(v_CustomerRow); }
        }

        /// <summary>A row of the v_Customer table.</summary>
        public partial class v_CustomerRow : DataRow
        {
            private readonly v_CustomerDataTable _table;

            internal v_CustomerRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_CustomerDataTable)Table;
            }
        }

        /// <summary>The v_LPCardPoint table.</summary>
        [Serializable]
        public partial class v_LPCardPointDataTable : TypedTableBase<v_LPCardPointRow>
        {

            public v_LPCardPointDataTable()
            {
                // Registered last, at Tables[5]; no columns are defined here.
                TableName = "v_LPCardPoint";
            }

            protected v_LPCardPointDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_LPCardPointRow this[int index] { get { return (v_LPCardPointRow)Rows[index]; } }

            public v_LPCardPointRow Newv_LPCardPointRow() { return (v_LPCardPointRow)NewRow(); }

            /// <summary>
            /// Attaching a row that already has an owner throws.
            /// </summary>
            public void Addv_LPCardPointRow(v_LPCardPointRow row) { Rows.Add(row); }

            public void Removev_LPCardPointRow(v_LPCardPointRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_LPCardPointDataTable clone = (v_LPCardPointDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_LPCardPointDataTable(); }

            /// <summary>
            /// Rows built here are always v_LPCardPointRow, which the indexer's cast relies on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_LPCardPointRow(builder); }

            protected override Type GetRowType() { return typeof(v_LPCardPointRow); }
        }

        /// <summary>A row of the v_LPCardPoint table.</summary>
        public partial class v_LPCardPointRow : DataRow
        {
            private readonly v_LPCardPointDataTable _table;

            internal v_LPCardPointRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is set by the builder from this table type, so the cast succeeds.
                _table = (v_LPCardPointDataTable)Table;
            }
        }
    }
}
