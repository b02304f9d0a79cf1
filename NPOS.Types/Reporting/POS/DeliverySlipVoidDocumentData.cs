/*
 * Builds an in-memory data set of five typed tables (v_Report_DeliverySlipVoid,
 * v_Report_DeliverySlipItemVoid, v_Report_Item, v_Report_ItemGroup and v_Terminal), each created
 * by the constructor, added to Tables and reachable both by its property and by its table name.
 * Every nested table class follows one pattern: the DataTable base calls back into CreateInstance
 * when cloning and into NewRowFromBuilder when making a row, so the typed Clone, indexer and
 * New...Row methods can cast the base's results to their own types. Rows are made by a table, stay
 * detached until added, and keep the table that built them.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>
    /// Void delivery slip document.
    /// </summary>
    [Serializable]
    public partial class DeliverySlipVoidDocumentData : DataSet
    {
        /// <summary>
        /// Each field holds the table instance added to Tables in the constructor; the properties
        /// return these same objects, so rows added through a property are visible through Tables
        /// too.
        /// </summary>
        private v_Report_DeliverySlipVoidDataTable _tablev_Report_DeliverySlipVoid;
        private v_Report_DeliverySlipItemVoidDataTable _tablev_Report_DeliverySlipItemVoid;
        private v_Report_ItemDataTable _tablev_Report_Item;
        private v_Report_ItemGroupDataTable _tablev_Report_ItemGroup;
        private v_TerminalDataTable _tablev_Terminal;

        public DeliverySlipVoidDocumentData()
        {
            DataSetName = "DeliverySlipVoidDocumentData";
            // Each table is created and then added at once; the add order fixes each table's index
            // in Tables, so v_Report_DeliverySlipVoid is Tables[0] and v_Terminal is Tables[4].
            _tablev_Report_DeliverySlipVoid = new v_Report_DeliverySlipVoidDataTable();
            Tables.Add(_tablev_Report_DeliverySlipVoid);
            _tablev_Report_DeliverySlipItemVoid = new v_Report_DeliverySlipItemVoidDataTable();
            Tables.Add(_tablev_Report_DeliverySlipItemVoid);
            _tablev_Report_Item = new v_Report_ItemDataTable();
            Tables.Add(_tablev_Report_Item);
            _tablev_Report_ItemGroup = new v_Report_ItemGroupDataTable();
            Tables.Add(_tablev_Report_ItemGroup);
            _tablev_Terminal = new v_TerminalDataTable();
            Tables.Add(_tablev_Terminal);
        }

        public v_Report_DeliverySlipVoidDataTable v_Report_DeliverySlipVoid { get { return _tablev_Report_DeliverySlipVoid; } }

        public v_Report_DeliverySlipItemVoidDataTable v_Report_DeliverySlipItemVoid { get { return _tablev_Report_DeliverySlipItemVoid; } }

        public v_Report_ItemDataTable v_Report_Item { get { return _tablev_Report_Item; } }

        public v_Report_ItemGroupDataTable v_Report_ItemGroup { get { return _tablev_Report_ItemGroup; } }

        public v_TerminalDataTable v_Terminal { get { return _tablev_Terminal; } }

        public override DataSet Clone()
        {
            // Returns a new instance built by the constructor rather than base.Clone: the copy has
            // the same five tables in the same order and no rows, and anything added to this
            // instance after construction is not part of it.
            return new DeliverySlipVoidDocumentData();
        }

        /// <summary>The v_Report_DeliverySlipVoid table.</summary>
        [Serializable]
        public partial class v_Report_DeliverySlipVoidDataTable : TypedTableBase<v_Report_DeliverySlipVoidRow>
        {

            /// <summary>
            /// Setting TableName here is what lets Tables["v_Report_DeliverySlipVoid"] find the
            /// table once the constructor adds it.
            /// </summary>
            public v_Report_DeliverySlipVoidDataTable()
            {
                TableName = "v_Report_DeliverySlipVoid";
            }

            /// <summary>
            /// Deserialization constructor: the base restores the table's schema and rows from the
            /// serialized data, and InitVars then runs on the restored table, the same step Clone
            /// takes on its copy.
            /// </summary>
            protected v_Report_DeliverySlipVoidDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The index is a position in Rows, from 0 to Count - 1; a value outside that range
            /// makes the Rows indexer throw.
            /// </summary>
            public v_Report_DeliverySlipVoidRow this[int index] { get { return (v_Report_DeliverySlipVoidRow)Rows[index]; } }

            /// <summary>
            /// NewRow calls back into NewRowFromBuilder, which returns a
            /// v_Report_DeliverySlipVoidRow, so the cast holds; the row takes the table's schema
            /// but is not yet in Rows.
            /// </summary>
            public v_Report_DeliverySlipVoidRow Newv_Report_DeliverySlipVoidRow() { return (v_Report_DeliverySlipVoidRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws ArgumentException if the row already belongs to this or another
            /// table, so each row can be added only once.
            /// </summary>
            public void Addv_Report_DeliverySlipVoidRow(v_Report_DeliverySlipVoidRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once and leaves it detached, unlike Delete, so the
            /// removal is not kept as a pending change.
            /// </summary>
            public void Removev_Report_DeliverySlipVoidRow(v_Report_DeliverySlipVoidRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone gets the new table from CreateInstance and then copies the schema
                // without rows, so the cast to the typed table holds.
                v_Report_DeliverySlipVoidDataTable clone = (v_Report_DeliverySlipVoidDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Overriding CreateInstance is what makes the base's cloning produce this typed table
            /// instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_Report_DeliverySlipVoidDataTable(); }

            /// <summary>
            /// The base creates this table's rows through this method, so each row in it is a
            /// v_Report_DeliverySlipVoidRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_DeliverySlipVoidRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_DeliverySlipVoidRow); }
        }

        /// <summary>A row of the v_Report_DeliverySlipVoid table.</summary>
        public partial class v_Report_DeliverySlipVoidRow : DataRow
        {
            /// <summary>
            /// Cached at construction from Table, the table whose builder created the row; being
            /// readonly, it keeps that table even after the row is removed.
            /// </summary>
            private readonly v_Report_DeliverySlipVoidDataTable _table;

            /// <summary>
            /// Internal, so outside this assembly a row can only be obtained through the table's
            /// New...Row method, which supplies the builder.
            /// </summary>
            internal v_Report_DeliverySlipVoidRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_DeliverySlipVoidDataTable)Table;
            }
        }

        /// <summary>The v_Report_DeliverySlipItemVoid table.</summary>
        [Serializable]
        public partial class v_Report_DeliverySlipItemVoidDataTable : TypedTableBase<v_Report_DeliverySlipItemVoidRow>
        {

            public v_Report_DeliverySlipItemVoidDataTable()
            {
                TableName = "v_Report_DeliverySlipItemVoid";
            }

            protected v_Report_DeliverySlipItemVoidDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_DeliverySlipItemVoidRow this[int index] { get { return (v_Report_DeliverySlipItemVoidRow)Rows[index]; } }

            /// <summary>
            /// Build, fill, then add: a row from here stays detached until passed to
            /// Addv_Report_DeliverySlipItemVoidRow, and setting its fields does not add it.
            /// </summary>
            public v_Report_DeliverySlipItemVoidRow Newv_Report_DeliverySlipItemVoidRow() { return (v_Report_DeliverySlipItemVoidRow)NewRow(); }

            public void Addv_Report_DeliverySlipItemVoidRow(v_Report_DeliverySlipItemVoidRow row) { Rows.Add(row); }

            public void Removev_Report_DeliverySlipItemVoidRow(v_Report_DeliverySlipItemVoidRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy gets schema only; rows of this table must be copied separately, for
                // example with ImportRow on the copy.
                v_Report_DeliverySlipItemVoidDataTable clone = (v_Report_DeliverySlipItemVoidDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_DeliverySlipItemVoidDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_DeliverySlipItemVoidRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_DeliverySlipItemVoidRow); }
        }

        /// <summary>A row of the v_Report_DeliverySlipItemVoid table.</summary>
        public partial class v_Report_DeliverySlipItemVoidRow : DataRow
        {
            private readonly v_Report_DeliverySlipItemVoidDataTable _table;

            internal v_Report_DeliverySlipItemVoidRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_DeliverySlipItemVoidDataTable)Table;
            }
        }

        /// <summary>The v_Report_Item table.</summary>
        [Serializable]
        public partial class v_Report_ItemDataTable : TypedTableBase<v_Report_ItemRow>
        {

            /// <summary>
            /// Table names must stay distinct across the five tables, since adding a second table
            /// with the same name to the data set throws DuplicateNameException.
            /// </summary>
            public v_Report_ItemDataTable()
            {
                TableName = "v_Report_Item";
            }

            protected v_Report_ItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Any row in this table is a v_Report_ItemRow because NewRowFromBuilder creates only
            /// that type, so the cast from Rows[index] holds.
            /// </summary>
            public v_Report_ItemRow this[int index] { get { return (v_Report_ItemRow)Rows[index]; } }

            public v_Report_ItemRow Newv_Report_ItemRow() { return (v_Report_ItemRow)NewRow(); }

            public void Addv_Report_ItemRow(v_Report_ItemRow row) { Rows.Add(row); }

            public void Removev_Report_ItemRow(v_Report_ItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_ItemDataTable clone = (v_Report_ItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_ItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_ItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_ItemRow); }
        }

        /// <summary>A row of the v_Report_Item table.</summary>
        public partial class v_Report_ItemRow : DataRow
        {
            private readonly v_Report_ItemDataTable _table;

            internal v_Report_ItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_ItemDataTable)Table;
            }
        }

        /// <summary>The v_Report_ItemGroup table.</summary>
        [Serializable]
        public partial class v_Report_ItemGroupDataTable : TypedTableBase<v_Report_ItemGroupRow>
        {

            public v_Report_ItemGroupDataTable()
            {
                TableName = "v_Report_ItemGroup";
            }

            protected v_Report_ItemGroupDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Example: with three rows added, Count is 3 and valid indexes are 0, 1 and 2; this[3]
            /// throws.
            /// </summary>
            public v_Report_ItemGroupRow this[int index] { get { return (v_Report_ItemGroupRow)Rows[index]; } }

            public v_Report_ItemGroupRow Newv_Report_ItemGroupRow() { return (v_Report_ItemGroupRow)NewRow(); }

            public void Addv_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Add(row); }

            public void Removev_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_ItemGroupDataTable clone = (v_Report_ItemGroupDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_ItemGroupDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_ItemGroupRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_ItemGroupRow); }
        }

        /// <summary>A row of the v_Report_ItemGroup table.</summary>
        public partial class v_Report_ItemGroupRow : DataRow
        {
            private readonly v_Report_ItemGroupDataTable _table;

            internal v_Report_ItemGroupRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_ItemGroupDataTable)Table;
            }
        }

        /// <summary>The v_Terminal table.</summary>
        [Serializable]
        public partial class v_TerminalDataTable : TypedTableBase<v_TerminalRow>
        {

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
            /// Positions of later rows shift down by one when a row is removed, so an index held
            /// across a Removev_TerminalRow call may point at a different row.
            /// </summary>
            public v_TerminalRow this[int index] { get { return (v_TerminalRow)Rows[index]; } }

            public v_TerminalRow Newv_TerminalRow() { return (v_TerminalRow)NewRow(); }

            public void Addv_TerminalRow(v_TerminalRow row) { Rows.Add(row); }

            public void Removev_TerminalRow(v_TerminalRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // InitVars runs on the copy here as it does after deserialization, so both paths
                // leave the table in the same state.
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
    }
}
