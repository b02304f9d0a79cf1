/*
 * Defines a typed DataSet with three tables, v_BelroZaDrop, v_BelroZaMOP and v_BelroZaMOPCount.
 * The constructor builds each table, adds it to Tables and caches it in a field that a property
 * returns, so Tables["v_BelroZaMOP"] and the v_BelroZaMOP property reach the same rows. None of
 * the tables defines a column here, and the row classes add no typed accessors. Columns therefore
 * come from whatever loads the data, and values are read through the DataRow indexer by column
 * name.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.BelroZaDrop
{
    /// <summary>
    /// Payment drop document.
    /// </summary>
    [Serializable]
    public partial class BelroZaDropDocumentData : DataSet
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced, so on an instance built by that
        /// constructor the three properties never return null.
        /// </summary>
        private v_BelroZaDropDataTable _tablev_BelroZaDrop;
        private v_BelroZaMOPDataTable _tablev_BelroZaMOP;
        private v_BelroZaMOPCountDataTable _tablev_BelroZaMOPCount;

        /// <summary>
        /// Tables.Add throws DuplicateNameException if a table of the same name is already in the
        /// set; the three names set by the table constructors all differ, so all three adds
        /// succeed.
        /// </summary>
        public BelroZaDropDocumentData()
        {
            DataSetName = "BelroZaDropDocumentData";
            _tablev_BelroZaDrop = new v_BelroZaDropDataTable();
            Tables.Add(_tablev_BelroZaDrop);
            _tablev_BelroZaMOP = new v_BelroZaMOPDataTable();
            Tables.Add(_tablev_BelroZaMOP);
            _tablev_BelroZaMOPCount = new v_BelroZaMOPCountDataTable();
            Tables.Add(_tablev_BelroZaMOPCount);
        }

        public v_BelroZaDropDataTable v_BelroZaDrop { get { return _tablev_BelroZaDrop; } }

        public v_BelroZaMOPDataTable v_BelroZaMOP { get { return _tablev_BelroZaMOP; } }

        public v_BelroZaMOPCountDataTable v_BelroZaMOPCount { get { return _tablev_BelroZaMOPCount; } }

        /// <summary>
        /// Returns a new instance built by the constructor, so the clone has the three tables with
        /// the columns they start with (none) and no rows; nothing is read from this instance's
        /// tables.
        /// </summary>
        public override DataSet Clone()
        {
            return new BelroZaDropDocumentData();
        }

        /// <summary>The v_BelroZaDrop table.</summary>
        [Serializable]
        public partial class v_BelroZaDropDataTable : TypedTableBase<v_BelroZaDropRow>
        {

            public v_BelroZaDropDataTable()
            {
                TableName = "v_BelroZaDrop";
            }

            /// <summary>
            /// Used when the table is deserialized: the parameterless constructor does not run, and
            /// the base constructor restores the name, columns and rows from info before InitVars
            /// is called.
            /// </summary>
            protected v_BelroZaDropDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because this table keeps no column fields to rebind; it is still called after
            /// deserialization and after Clone.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row of this table a
            /// v_BelroZaDropRow; an index outside 0 to Count - 1 throws from the row collection.
            /// </summary>
            public v_BelroZaDropRow this[int index] { get { return (v_BelroZaDropRow)Rows[index]; } }

            /// <summary>
            /// The new row has this table's columns but stays detached, absent from Count and the
            /// indexer, until it is passed to Addv_BelroZaDropRow.
            /// </summary>
            public v_BelroZaDropRow Newv_BelroZaDropRow() { return (v_BelroZaDropRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws if the row was made by another table or is already in this one.
            /// </summary>
            public void Addv_BelroZaDropRow(v_BelroZaDropRow row) { Rows.Add(row); }

            public void Removev_BelroZaDropRow(v_BelroZaDropRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance, so the result is a
            /// v_BelroZaDropDataTable with this table's structure and no rows; InitVars then runs
            /// on it.
            /// </summary>
            public override DataTable Clone()
            {
                v_BelroZaDropDataTable clone = (v_BelroZaDropDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_BelroZaDropDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_BelroZaDropRow(builder); }

            protected override Type GetRowType() { return typeof(v_BelroZaDropRow); }
        }

        /// <summary>A row of the v_BelroZaDrop table.</summary>
        public partial class v_BelroZaDropRow : DataRow
        {
            private readonly v_BelroZaDropDataTable _table;

            /// <summary>
            /// The builder ties the row to the table whose NewRowFromBuilder created it, so the
            /// cast to v_BelroZaDropDataTable holds.
            /// </summary>
            internal v_BelroZaDropRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_BelroZaDropDataTable)Table;
            }
        }

        /// <summary>The v_BelroZaMOP table.</summary>
        [Serializable]
        public partial class v_BelroZaMOPDataTable : TypedTableBase<v_BelroZaMOPRow>
        {

            /// <summary>
            /// Set up like v_BelroZaDrop: no columns, so its schema also comes from the loaded
            /// data.
            /// </summary>
            public v_BelroZaMOPDataTable()
            {
                TableName = "v_BelroZaMOP";
            }

            protected v_BelroZaMOPDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_BelroZaMOPRow this[int index] { get { return (v_BelroZaMOPRow)Rows[index]; } }

            public v_BelroZaMOPRow Newv_BelroZaMOPRow() { return (v_BelroZaMOPRow)NewRow(); }

            public void Addv_BelroZaMOPRow(v_BelroZaMOPRow row) { Rows.Add(row); }

            public void Removev_BelroZaMOPRow(v_BelroZaMOPRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_BelroZaMOPDataTable clone = (v_BelroZaMOPDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_BelroZaMOPDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_BelroZaMOPRow(builder); }

            protected override Type GetRowType() { return typeof(v_BelroZaMOPRow); }
        }

        /// <summary>A row of the v_BelroZaMOP table.</summary>
        public partial class v_BelroZaMOPRow : DataRow
        {
            private readonly v_BelroZaMOPDataTable _table;

            internal v_BelroZaMOPRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_BelroZaMOPDataTable)Table;
            }
        }

        /// <summary>The v_BelroZaMOPCount table.</summary>
        [Serializable]
        public partial class v_BelroZaMOPCountDataTable : TypedTableBase<v_BelroZaMOPCountRow>
        {

            /// <summary>
            /// Third table of the set; like the other two it starts with no columns.
            /// </summary>
            public v_BelroZaMOPCountDataTable()
            {
                TableName = "v_BelroZaMOPCount";
            }

            protected v_BelroZaMOPCountDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_BelroZaMOPCountRow this[int index] { get { return (v_BelroZaMOPCountRow)Rows[index]; } }

            public v_BelroZaMOPCountRow Newv_BelroZaMOPCountRow() { return (v_BelroZaMOPCountRow)NewRow(); }

            public void Addv_BelroZaMOPCountRow(v_BelroZaMOPCountRow row) { Rows.Add(row); }

            public void Removev_BelroZaMOPCountRow(v_BelroZaMOPCountRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_BelroZaMOPCountDataTable clone = (v_BelroZaMOPCountDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_BelroZaMOPCountDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_BelroZaMOPCountRow(builder); }

            protected override Type GetRowType() { return typeof(v_BelroZaMOPCountRow); }
        }

        /// <summary>A row of the v_BelroZaMOPCount table.</summary>
        public partial class v_BelroZaMOPCountRow : DataRow
        {
            private readonly v_BelroZaMOPCountDataTable _table;

            internal v_BelroZaMOPCountRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_BelroZaMOPCountDataTable)Table;
            }
        }
    }
}
