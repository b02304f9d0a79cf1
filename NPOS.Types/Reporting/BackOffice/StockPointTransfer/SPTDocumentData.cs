/*
 * Defines a serializable DataSet with four tables, v_Report_STFDoc, v_Report_STFItem,
 * v_Report_ItemGroup and v_Report_Item. The constructor creates each one, adds it to Tables in
 * that order, and exposes it through a property backed by a field. None of the four declares
 * columns here, so their rows carry no values until columns are added to a table's schema. Each
 * table class follows one pattern: rows are made through its New...Row method, which reaches
 * NewRowFromBuilder and yields the matching typed row, and are then added with Add...Row; Clone
 * and CreateInstance keep copies of the derived type.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.StockPointTransfer
{
    /// <summary>
    /// Stock point transfer document.
    /// </summary>
    [Serializable]
    public partial class SPTDocumentData : DataSet
    {
        /// <summary>
        /// These fields keep the exact instances placed in Tables, so each property returns the
        /// table that Tables also holds.
        /// </summary>
        private v_Report_STFDocDataTable _tablev_Report_STFDoc;
        private v_Report_STFItemDataTable _tablev_Report_STFItem;
        private v_Report_ItemGroupDataTable _tablev_Report_ItemGroup;
        private v_Report_ItemDataTable _tablev_Report_Item;

        public SPTDocumentData()
        {
            // The set name, together with the TableName that each table constructor sets, is the
            // name carried in Tables and in any XML written from the set.
            DataSetName = "SPTDocumentData";
            _tablev_Report_STFDoc = new v_Report_STFDocDataTable();
            Tables.Add(_tablev_Report_STFDoc);
            _tablev_Report_STFItem = new v_Report_STFItemDataTable();
            Tables.Add(_tablev_Report_STFItem);
            _tablev_Report_ItemGroup = new v_Report_ItemGroupDataTable();
            Tables.Add(_tablev_Report_ItemGroup);
            _tablev_Report_Item = new v_Report_ItemDataTable();
            Tables.Add(_tablev_Report_Item);
        }

        public v_Report_STFDocDataTable v_Report_STFDoc { get { return _tablev_Report_STFDoc; } }

        public v_Report_STFItemDataTable v_Report_STFItem { get { return _tablev_Report_STFItem; } }

        public v_Report_ItemGroupDataTable v_Report_ItemGroup { get { return _tablev_Report_ItemGroup; } }

        public v_Report_ItemDataTable v_Report_Item { get { return _tablev_Report_Item; } }

        /// <summary>
        /// Returns a newly constructed set with the four column-less tables and no rows, rather
        /// than copying this instance's schema.
        /// </summary>
        public override DataSet Clone()
        {
            return new SPTDocumentData();
        }

        /// <summary>The v_Report_STFDoc table.</summary>
        [Serializable]
        public partial class v_Report_STFDocDataTable : TypedTableBase<v_Report_STFDocRow>
        {

            public v_Report_STFDocDataTable()
            {
                TableName = "v_Report_STFDoc";
            }

            /// <summary>
            /// Deserialization constructor: the base restores the table and InitVars runs, which
            /// has no column fields to set for this table.
            /// </summary>
            protected v_Report_STFDocDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Gives the number of rows in Rows, which includes rows marked deleted whose changes
            /// have not yet been accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row of this table a
            /// v_Report_STFDocRow; an index outside the rows throws IndexOutOfRangeException.
            /// </summary>
            public v_Report_STFDocRow this[int index] { get { return (v_Report_STFDocRow)Rows[index]; } }

            public v_Report_STFDocRow Newv_Report_STFDocRow() { return (v_Report_STFDocRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException if the row already belongs to this table or another one, so
            /// build it with Newv_Report_STFDocRow on this table first.
            /// </summary>
            public void Addv_Report_STFDocRow(v_Report_STFDocRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes and detaches the row at once, unlike DataRow.Delete, which only marks it
            /// deleted.
            /// </summary>
            public void Removev_Report_STFDocRow(v_Report_STFDocRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone creates the copy through CreateInstance, so the result can be cast to
            /// this type; InitVars then runs but sets nothing for this table.
            /// </summary>
            public override DataTable Clone()
            {
                v_Report_STFDocDataTable clone = (v_Report_STFDocDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// DataTable's clone and copy logic calls this to get an instance of the derived type
            /// instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_Report_STFDocDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_STFDocRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_STFDocRow); }
        }

        /// <summary>A row of the v_Report_STFDoc table.</summary>
        public partial class v_Report_STFDocRow : DataRow
        {
            /// <summary>
            /// The owning table, captured at construction through the Table property, which the
            /// builder has already set.
            /// </summary>
            private readonly v_Report_STFDocDataTable _table;

            internal v_Report_STFDocRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_STFDocDataTable)Table;
            }
        }

        /// <summary>The v_Report_STFItem table.</summary>
        [Serializable]
        public partial class v_Report_STFItemDataTable : TypedTableBase<v_Report_STFItemRow>
        {

            public v_Report_STFItemDataTable()
            {
                TableName = "v_Report_STFItem";
            }

            /// <summary>
            /// As for v_Report_STFDoc, the base restores the table and the empty InitVars sets
            /// nothing.
            /// </summary>
            protected v_Report_STFItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// NewRowFromBuilder makes every row a v_Report_STFItemRow, so this cast holds for rows
            /// added through Addv_Report_STFItemRow.
            /// </summary>
            public v_Report_STFItemRow this[int index] { get { return (v_Report_STFItemRow)Rows[index]; } }

            public v_Report_STFItemRow Newv_Report_STFItemRow() { return (v_Report_STFItemRow)NewRow(); }

            public void Addv_Report_STFItemRow(v_Report_STFItemRow row) { Rows.Add(row); }

            public void Removev_Report_STFItemRow(v_Report_STFItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_STFItemDataTable clone = (v_Report_STFItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base.Clone return a v_Report_STFItemDataTable, which the cast in Clone relies
            /// on.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_Report_STFItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_STFItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_STFItemRow); }
        }

        /// <summary>A row of the v_Report_STFItem table.</summary>
        public partial class v_Report_STFItemRow : DataRow
        {
            private readonly v_Report_STFItemDataTable _table;

            internal v_Report_STFItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_STFItemDataTable)Table;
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

            /// <summary>
            /// As in the other tables, the base restores the contents and the empty InitVars has
            /// nothing to set.
            /// </summary>
            protected v_Report_ItemGroupDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_ItemGroupRow this[int index] { get { return (v_Report_ItemGroupRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast to v_Report_ItemGroupRow holds;
            /// the row stays detached until Addv_Report_ItemGroupRow is called.
            /// </summary>
            public v_Report_ItemGroupRow Newv_Report_ItemGroupRow() { return (v_Report_ItemGroupRow)NewRow(); }

            public void Addv_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Add(row); }

            public void Removev_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_ItemGroupDataTable clone = (v_Report_ItemGroupDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Plays the same role as in the other tables: it keeps clones of the derived type.
            /// </summary>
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

        /// <summary>The v_Report_Item table.</summary>
        [Serializable]
        public partial class v_Report_ItemDataTable : TypedTableBase<v_Report_ItemRow>
        {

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

            public v_Report_ItemRow this[int index] { get { return (v_Report_ItemRow)Rows[index]; } }

            public v_Report_ItemRow Newv_Report_ItemRow() { return (v_Report_ItemRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row that already belongs to a table.
            /// </summary>
            public void Addv_Report_ItemRow(v_Report_ItemRow row) { Rows.Add(row); }

            public void Removev_Report_ItemRow(v_Report_ItemRow row) { Rows.Remove(row); }

            /// <summary>
            /// The cast holds because CreateInstance returns a v_Report_ItemDataTable; InitVars
            /// sets nothing here.
            /// </summary>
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

            /// <summary>
            /// The builder has already attached the row to its table, so Table is set by the time
            /// this cast runs.
            /// </summary>
            internal v_Report_ItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_ItemDataTable)Table;
            }
        }
    }
}
