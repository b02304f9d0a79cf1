/*
 * Builds a DataSet that holds eight typed tables: v_POSBillHold, v_POSBillItemHold and six related
 * view tables. The constructor creates each table, stores it in a field and adds it to Tables. The
 * read-only properties return those same instances, so rows added through a property or found
 * through Tables land in one place. Each nested table type overrides the DataTable factory hooks
 * so that every row it builds is its own row class, which the typed indexer and the add and remove
 * helpers rely on when they cast. None of the tables in this file declares any columns here.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>
    /// Held POS bill document.
    /// </summary>
    [Serializable]
    public partial class HoldPosBillDocumentData : DataSet
    {
        /// <summary>
        /// Each field holds the single table instance made in the constructor, and Tables refers to
        /// that same object.
        /// </summary>
        private v_POSBillHoldDataTable _tablev_POSBillHold;
        private v_POSBillItemHoldDataTable _tablev_POSBillItemHold;
        private v_Report_ItemDataTable _tablev_Report_Item;
        private v_Report_ItemGroupDataTable _tablev_Report_ItemGroup;
        private v_CustomerDataTable _tablev_Customer;
        private v_LPCardDataTable _tablev_LPCard;
        private v_TerminalDataTable _tablev_Terminal;
        private v_SalesPersonDataTable _tablev_SalesPerson;

        /// <summary>
        /// Creates the tables in a fixed order and adds each to Tables at once, so v_POSBillHold
        /// sits at Tables[0] and v_SalesPerson at Tables[7]. Every table name here is distinct,
        /// which Tables.Add requires; adding a second table with an existing name throws
        /// DuplicateNameException.
        /// </summary>
        public HoldPosBillDocumentData()
        {
            // DataSetName is the name of the root element when the standard DataSet XML methods
            // write or read this set.
            DataSetName = "HoldPosBillDocumentData";
            _tablev_POSBillHold = new v_POSBillHoldDataTable();
            Tables.Add(_tablev_POSBillHold);
            _tablev_POSBillItemHold = new v_POSBillItemHoldDataTable();
            Tables.Add(_tablev_POSBillItemHold);
            _tablev_Report_Item = new v_Report_ItemDataTable();
            Tables.Add(_tablev_Report_Item);
            _tablev_Report_ItemGroup = new v_Report_ItemGroupDataTable();
            Tables.Add(_tablev_Report_ItemGroup);
            _tablev_Customer = new v_CustomerDataTable();
            Tables.Add(_tablev_Customer);
            _tablev_LPCard = new v_LPCardDataTable();
            Tables.Add(_tablev_LPCard);
            _tablev_Terminal = new v_TerminalDataTable();
            Tables.Add(_tablev_Terminal);
            _tablev_SalesPerson = new v_SalesPersonDataTable();
            Tables.Add(_tablev_SalesPerson);
        }

        /// <summary>
        /// Returns the stored field, not a copy, so changes made through it show up through Tables
        /// as well.
        /// </summary>
        public v_POSBillHoldDataTable v_POSBillHold { get { return _tablev_POSBillHold; } }

        public v_POSBillItemHoldDataTable v_POSBillItemHold { get { return _tablev_POSBillItemHold; } }

        public v_Report_ItemDataTable v_Report_Item { get { return _tablev_Report_Item; } }

        public v_Report_ItemGroupDataTable v_Report_ItemGroup { get { return _tablev_Report_ItemGroup; } }

        public v_CustomerDataTable v_Customer { get { return _tablev_Customer; } }

        public v_LPCardDataTable v_LPCard { get { return _tablev_LPCard; } }

        public v_TerminalDataTable v_Terminal { get { return _tablev_Terminal; } }

        public v_SalesPersonDataTable v_SalesPerson { get { return _tablev_SalesPerson; } }

        /// <summary>
        /// Returns a freshly constructed set instead of letting the base copy the current schema.
        /// The result has the eight tables and names the constructor gives them, and no rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new HoldPosBillDocumentData();
        }

        /// <summary>The v_POSBillHold table.</summary>
        [Serializable]
        public partial class v_POSBillHoldDataTable : TypedTableBase<v_POSBillHoldRow>
        {

            /// <summary>
            /// Sets only the name that Tables["v_POSBillHold"] and XML reading and writing use to
            /// find this table; no columns are defined here.
            /// </summary>
            public v_POSBillHoldDataTable()
            {
                TableName = "v_POSBillHold";
            }

            /// <summary>
            /// Used when a table is rebuilt from serialized data: the base constructor restores
            /// schema and rows first, then InitVars runs, the same step Clone takes.
            /// </summary>
            protected v_POSBillHoldDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// The body is empty, so the calls from the serialization constructor and from Clone
            /// currently have no effect.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Equals Rows.Count, so rows marked deleted but not yet accepted are still counted,
            /// because DataRowCollection keeps them until AcceptChanges.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row of this table a
            /// v_POSBillHoldRow. An index outside 0 to Count - 1 throws from Rows.
            /// </summary>
            public v_POSBillHoldRow this[int index] { get { return (v_POSBillHoldRow)Rows[index]; } }

            /// <summary>
            /// NewRow gives a detached row with this table's schema. The row is not in Rows, and
            /// not counted, until it is passed to Addv_POSBillHoldRow.
            /// </summary>
            public v_POSBillHoldRow Newv_POSBillHoldRow() { return (v_POSBillHoldRow)NewRow(); }

            /// <summary>
            /// Rows.Add attaches the row. It throws if the row already belongs to a table,
            /// including a second add to this one.
            /// </summary>
            public void Addv_POSBillHoldRow(v_POSBillHoldRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it deleted, so
            /// RejectChanges cannot bring it back.
            /// </summary>
            public void Removev_POSBillHoldRow(v_POSBillHoldRow row) { Rows.Remove(row); }

            /// <summary>
            /// DataTable.Clone builds the copy through CreateInstance, which is why the cast to the
            /// typed table succeeds. InitVars then runs on the copy. Columns are copied; rows are
            /// not.
            /// </summary>
            public override DataTable Clone()
            {
                v_POSBillHoldDataTable clone = (v_POSBillHoldDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base Clone and copy operations create this typed table instead of a plain
            /// DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_POSBillHoldDataTable(); }

            /// <summary>
            /// The hook behind NewRow and row loading. Each row made for this table comes out as a
            /// v_POSBillHoldRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSBillHoldRow(builder); }

            /// <summary>
            /// Tells the base table which row class to use when it allocates arrays of rows.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_POSBillHoldRow); }
        }

        /// <summary>A row of the v_POSBillHold table.</summary>
        public partial class v_POSBillHoldRow : DataRow
        {
            /// <summary>
            /// Table is set from the builder, which comes from this table type through
            /// NewRowFromBuilder, so the cast in the constructor succeeds.
            /// </summary>
            private readonly v_POSBillHoldDataTable _table;

            /// <summary>
            /// Internal, so code outside the assembly gets rows through Newv_POSBillHoldRow rather
            /// than by constructing them.
            /// </summary>
            internal v_POSBillHoldRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSBillHoldDataTable)Table;
            }
        }

        /// <summary>The v_POSBillItemHold table.</summary>
        [Serializable]
        public partial class v_POSBillItemHoldDataTable : TypedTableBase<v_POSBillItemHoldRow>
        {

            /// <summary>
            /// Only the name is set. Tables["v_POSBillItemHold"] finds this table by it, and no
            /// columns are added here.
            /// </summary>
            public v_POSBillItemHoldDataTable()
            {
                TableName = "v_POSBillItemHold";
            }

            /// <summary>
            /// Deserialization path: the base restores the serialized schema and rows before
            /// InitVars runs.
            /// </summary>
            protected v_POSBillItemHoldDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast is sound for every row here, since NewRowFromBuilder only builds
            /// v_POSBillItemHoldRow. An out-of-range index throws.
            /// </summary>
            public v_POSBillItemHoldRow this[int index] { get { return (v_POSBillItemHoldRow)Rows[index]; } }

            public v_POSBillItemHoldRow Newv_POSBillItemHoldRow() { return (v_POSBillItemHoldRow)NewRow(); }

            public void Addv_POSBillItemHoldRow(v_POSBillItemHoldRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright rather than flagging it Deleted, so the change cannot be
            /// rejected later.
            /// </summary>
            public void Removev_POSBillItemHoldRow(v_POSBillItemHoldRow row) { Rows.Remove(row); }

            /// <summary>
            /// The base Clone calls CreateInstance, so the copy is a v_POSBillItemHoldDataTable
            /// with the same columns and no rows.
            /// </summary>
            public override DataTable Clone()
            {
                v_POSBillItemHoldDataTable clone = (v_POSBillItemHoldDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_POSBillItemHoldDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSBillItemHoldRow(builder); }

            protected override Type GetRowType() { return typeof(v_POSBillItemHoldRow); }
        }

        /// <summary>A row of the v_POSBillItemHold table.</summary>
        public partial class v_POSBillItemHoldRow : DataRow
        {
            private readonly v_POSBillItemHoldDataTable _table;

            /// <summary>
            /// Owner cast succeeds because the builder comes from this table's NewRowFromBuilder.
            /// </summary>
            internal v_POSBillItemHoldRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSBillItemHoldDataTable)Table;
            }
        }

        /// <summary>The v_Report_Item table.</summary>
        [Serializable]
        public partial class v_Report_ItemDataTable : TypedTableBase<v_Report_ItemRow>
        {

            /// <summary>
            /// Name under which Tables and XML find this table. The constructor adds no columns.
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

            public v_Report_ItemRow this[int index] { get { return (v_Report_ItemRow)Rows[index]; } }

            /// <summary>
            /// Detached until passed to Addv_Report_ItemRow; Count does not include it before then.
            /// </summary>
            public v_Report_ItemRow Newv_Report_ItemRow() { return (v_Report_ItemRow)NewRow(); }

            /// <summary>
            /// Throws if the row already belongs to this or another table.
            /// </summary>
            public void Addv_Report_ItemRow(v_Report_ItemRow row) { Rows.Add(row); }

            public void Removev_Report_ItemRow(v_Report_ItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_ItemDataTable clone = (v_Report_ItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_ItemDataTable(); }

            /// <summary>
            /// Makes NewRow and loaded rows come back as v_Report_ItemRow, which the indexer's cast
            /// depends on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_ItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_ItemRow); }
        }

        /// <summary>A row of the v_Report_Item table.</summary>
        public partial class v_Report_ItemRow : DataRow
        {
            private readonly v_Report_ItemDataTable _table;

            /// <summary>
            /// Reached only through a builder handed out by the table, so Table is already this
            /// typed table when the cast runs.
            /// </summary>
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

            /// <summary>
            /// Sets the lookup name "v_Report_ItemGroup". No columns are declared here.
            /// </summary>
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
            /// Casts through Rows[index]; the index must be in range.
            /// </summary>
            public v_Report_ItemGroupRow this[int index] { get { return (v_Report_ItemGroupRow)Rows[index]; } }

            public v_Report_ItemGroupRow Newv_Report_ItemGroupRow() { return (v_Report_ItemGroupRow)NewRow(); }

            /// <summary>
            /// Attaching a row that already has an owner table throws.
            /// </summary>
            public void Addv_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Add(row); }

            public void Removev_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy is built by CreateInstance, which keeps the cast valid; it carries the
            /// columns and no rows.
            /// </summary>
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

            /// <summary>
            /// Table comes from the builder, so the cast matches the owning
            /// v_Report_ItemGroupDataTable.
            /// </summary>
            internal v_Report_ItemGroupRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_ItemGroupDataTable)Table;
            }
        }

        /// <summary>The v_Customer table.</summary>
        [Serializable]
        public partial class v_CustomerDataTable : TypedTableBase<v_CustomerRow>
        {

            /// <summary>
            /// This v_CustomerDataTable is nested in HoldPosBillDocumentData and is a separate type
            /// from the one nested in POSBillDocumentData, even though the two share a name.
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

            /// <summary>
            /// Index must lie within 0 to Count - 1.
            /// </summary>
            public v_CustomerRow this[int index] { get { return (v_CustomerRow)Rows[index]; } }

            public v_CustomerRow Newv_CustomerRow() { return (v_CustomerRow)NewRow(); }

            public void Addv_CustomerRow(v_CustomerRow row) { Rows.Add(row); }

            /// <summary>
            /// Drops the row immediately instead of marking it deleted.
            /// </summary>
            public void Removev_CustomerRow(v_CustomerRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_CustomerDataTable clone = (v_CustomerDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_CustomerDataTable(); }

            /// <summary>
            /// Every row made for this table is a v_CustomerRow, which keeps the indexer's cast
            /// valid.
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
                // Cast succeeds because only this table type hands out the builder through
                // NewRowFromBuilder.
                _table = (v_CustomerDataTable)Table;
            }
        }

        /// <summary>The v_LPCard table.</summary>
        [Serializable]
        public partial class v_LPCardDataTable : TypedTableBase<v_LPCardRow>
        {

            /// <summary>
            /// Name used by Tables["v_LPCard"]. No columns are defined here.
            /// </summary>
            public v_LPCardDataTable()
            {
                TableName = "v_LPCard";
            }

            protected v_LPCardDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_LPCardRow this[int index] { get { return (v_LPCardRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row that is not counted until it is added.
            /// </summary>
            public v_LPCardRow Newv_LPCardRow() { return (v_LPCardRow)NewRow(); }

            /// <summary>
            /// Fails if the row is already attached to any table.
            /// </summary>
            public void Addv_LPCardRow(v_LPCardRow row) { Rows.Add(row); }

            public void Removev_LPCardRow(v_LPCardRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_LPCardDataTable clone = (v_LPCardDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_LPCardDataTable(); }

            /// <summary>
            /// Ties NewRow to v_LPCardRow, so casts in the indexer hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_LPCardRow(builder); }

            protected override Type GetRowType() { return typeof(v_LPCardRow); }
        }

        /// <summary>A row of the v_LPCard table.</summary>
        public partial class v_LPCardRow : DataRow
        {
            private readonly v_LPCardDataTable _table;

            internal v_LPCardRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_LPCardDataTable)Table;
            }
        }

        /// <summary>The v_Terminal table.</summary>
        [Serializable]
        public partial class v_TerminalDataTable : TypedTableBase<v_TerminalRow>
        {

            /// <summary>
            /// Nested in this set and separate from POSBillDocumentData.v_TerminalDataTable; the
            /// constructor sets only the name.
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
            /// Out-of-range indexes throw from Rows.
            /// </summary>
            public v_TerminalRow this[int index] { get { return (v_TerminalRow)Rows[index]; } }

            public v_TerminalRow Newv_TerminalRow() { return (v_TerminalRow)NewRow(); }

            public void Addv_TerminalRow(v_TerminalRow row) { Rows.Add(row); }

            public void Removev_TerminalRow(v_TerminalRow row) { Rows.Remove(row); }

            /// <summary>
            /// Copy comes from CreateInstance, then InitVars runs; rows are not copied.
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

            /// <summary>
            /// Table is the v_TerminalDataTable that built this row, so the cast holds.
            /// </summary>
            internal v_TerminalRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_TerminalDataTable)Table;
            }
        }

        /// <summary>The v_SalesPerson table.</summary>
        [Serializable]
        public partial class v_SalesPersonDataTable : TypedTableBase<v_SalesPersonRow>
        {

            /// <summary>
            /// The last table added by the set constructor, at Tables[7]. It sets only its name.
            /// </summary>
            public v_SalesPersonDataTable()
            {
                TableName = "v_SalesPerson";
            }

            protected v_SalesPersonDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts rows marked deleted until changes are accepted, as Rows.Count does.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_SalesPersonRow this[int index] { get { return (v_SalesPersonRow)Rows[index]; } }

            public v_SalesPersonRow Newv_SalesPersonRow() { return (v_SalesPersonRow)NewRow(); }

            public void Addv_SalesPersonRow(v_SalesPersonRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright, with no Deleted state left to reject.
            /// </summary>
            public void Removev_SalesPersonRow(v_SalesPersonRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_SalesPersonDataTable clone = (v_SalesPersonDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_SalesPersonDataTable(); }

            /// <summary>
            /// Makes every v_SalesPerson row a v_SalesPersonRow for the typed indexer.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_SalesPersonRow(builder); }

            protected override Type GetRowType() { return typeof(v_SalesPersonRow); }
        }

        /// <summary>A row of the v_SalesPerson table.</summary>
        public partial class v_SalesPersonRow : DataRow
        {
            private readonly v_SalesPersonDataTable _table;

            internal v_SalesPersonRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast succeeds because the builder comes from this table's NewRowFromBuilder.
                _table = (v_SalesPersonDataTable)Table;
            }
        }
    }
}
