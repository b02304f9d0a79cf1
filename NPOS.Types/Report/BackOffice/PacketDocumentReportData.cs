/*
 * Holds one packet document for reporting as a typed DataSet of two tables: v_PacketDoc, whose
 * three columns are the decimal amounts BasicAmt, GrossAmt and NetAmt, and v_PacketItem, which is
 * built with a table name but no columns. It is the return type of GetPacketDocumentReportData on
 * the data access interface. Each table caches its DataColumn objects in fields that its row
 * properties read through, and InitVars rebinds those fields by name after deserialization or
 * cloning.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// One packet document.
    /// </summary>
    [Serializable]
    public partial class PacketDocumentReportData : DataSet
    {
        private v_PacketDocDataTable _tablev_PacketDoc;
        private v_PacketItemDataTable _tablev_PacketItem;

        /// <summary>
        /// Tables are added in a fixed order, so Tables[0] is v_PacketDoc and Tables[1] is
        /// v_PacketItem.
        /// </summary>
        public PacketDocumentReportData()
        {
            DataSetName = "PacketDocumentReportData";
            _tablev_PacketDoc = new v_PacketDocDataTable();
            Tables.Add(_tablev_PacketDoc);
            _tablev_PacketItem = new v_PacketItemDataTable();
            Tables.Add(_tablev_PacketItem);
        }

        public v_PacketDocDataTable v_PacketDoc { get { return _tablev_PacketDoc; } }

        public v_PacketItemDataTable v_PacketItem { get { return _tablev_PacketItem; } }

        /// <summary>
        /// Returns a fresh instance from the constructor, so the copy has both tables and their
        /// columns but no rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new PacketDocumentReportData();
        }

        /// <summary>The v_PacketDoc table.</summary>
        [Serializable]
        public partial class v_PacketDocDataTable : TypedTableBase<v_PacketDocRow>
        {
            /// <summary>
            /// Cached column references used by every v_PacketDocRow property; they must refer to
            /// this table's own columns.
            /// </summary>
            private DataColumn _columnBasicAmt;
            private DataColumn _columnGrossAmt;
            private DataColumn _columnNetAmt;

            /// <summary>
            /// Ordinals run from 0 for BasicAmt to 2 for NetAmt; no default is set, so each amount
            /// in a new row starts as DBNull.
            /// </summary>
            public v_PacketDocDataTable()
            {
                TableName = "v_PacketDoc";
                _columnBasicAmt = new DataColumn("BasicAmt", typeof(decimal));
                Columns.Add(_columnBasicAmt);
                _columnGrossAmt = new DataColumn("GrossAmt", typeof(decimal));
                Columns.Add(_columnGrossAmt);
                _columnNetAmt = new DataColumn("NetAmt", typeof(decimal));
                Columns.Add(_columnNetAmt);
            }

            /// <summary>
            /// The base restores the columns from the stream; InitVars then points the cached
            /// fields at them.
            /// </summary>
            protected v_PacketDocDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// A name not found leaves its field null, and the matching row property then fails.
            /// </summary>
            internal void InitVars()
            {
                _columnBasicAmt = Columns["BasicAmt"];
                _columnGrossAmt = Columns["GrossAmt"];
                _columnNetAmt = Columns["NetAmt"];
            }

            public DataColumn BasicAmtColumn { get { return _columnBasicAmt; } }
            public DataColumn GrossAmtColumn { get { return _columnGrossAmt; } }
            public DataColumn NetAmtColumn { get { return _columnNetAmt; } }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder creates every row of this table as a
            /// v_PacketDocRow.
            /// </summary>
            public v_PacketDocRow this[int index] { get { return (v_PacketDocRow)Rows[index]; } }

            /// <summary>
            /// The row is detached until it is passed to Addv_PacketDocRow.
            /// </summary>
            public v_PacketDocRow Newv_PacketDocRow() { return (v_PacketDocRow)NewRow(); }

            public void Addv_PacketDocRow(v_PacketDocRow row) { Rows.Add(row); }

            public void Removev_PacketDocRow(v_PacketDocRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars rebinds the fields to the clone's columns after base.Clone copies the
            /// structure without rows.
            /// </summary>
            public override DataTable Clone()
            {
                v_PacketDocDataTable clone = (v_PacketDocDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_PacketDocDataTable(); }

            /// <summary>
            /// Every row from NewRow is built here, which makes the typed casts in this table
            /// valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_PacketDocRow(builder); }

            protected override Type GetRowType() { return typeof(v_PacketDocRow); }
        }

        /// <summary>A row of the v_PacketDoc table.</summary>
        public partial class v_PacketDocRow : DataRow
        {
            private readonly v_PacketDocDataTable _table;

            internal v_PacketDocRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_PacketDocDataTable)Table;
            }

            /// <summary>
            /// The getter unboxes straight to decimal, so a cell holding DBNull throws
            /// InvalidCastException; check IsBasicAmtNull first, and do the same for GrossAmt and
            /// NetAmt.
            /// </summary>
            public decimal BasicAmt
            {
                get { return (decimal)this[_table.BasicAmtColumn]; }
                set { this[_table.BasicAmtColumn] = value; }
            }

            public bool IsBasicAmtNull() { return IsNull(_table.BasicAmtColumn); }

            /// <summary>
            /// Stores DBNull.Value, which the decimal setter cannot store.
            /// </summary>
            public void SetBasicAmtNull() { this[_table.BasicAmtColumn] = Convert.DBNull; }

            public decimal GrossAmt
            {
                get { return (decimal)this[_table.GrossAmtColumn]; }
                set { this[_table.GrossAmtColumn] = value; }
            }

            public bool IsGrossAmtNull() { return IsNull(_table.GrossAmtColumn); }

            public void SetGrossAmtNull() { this[_table.GrossAmtColumn] = Convert.DBNull; }

            public decimal NetAmt
            {
                get { return (decimal)this[_table.NetAmtColumn]; }
                set { this[_table.NetAmtColumn] = value; }
            }

            public bool IsNetAmtNull() { return IsNull(_table.NetAmtColumn); }

            public void SetNetAmtNull() { this[_table.NetAmtColumn] = Convert.DBNull; }
        }

        /// <summary>The v_PacketItem table.</summary>
        [Serializable]
        public partial class v_PacketItemDataTable : TypedTableBase<v_PacketItemRow>
        {

            /// <summary>
            /// Only the table name is set, so the table has no columns and its rows carry whatever
            /// columns Columns holds when they are made.
            /// </summary>
            public v_PacketItemDataTable()
            {
                TableName = "v_PacketItem";
            }

            protected v_PacketItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Has no body because no column fields are cached; the serialization constructor and
            /// Clone still call it.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_PacketItemRow this[int index] { get { return (v_PacketItemRow)Rows[index]; } }

            public v_PacketItemRow Newv_PacketItemRow() { return (v_PacketItemRow)NewRow(); }

            public void Addv_PacketItemRow(v_PacketItemRow row) { Rows.Add(row); }

            public void Removev_PacketItemRow(v_PacketItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_PacketItemDataTable clone = (v_PacketItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_PacketItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_PacketItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_PacketItemRow); }
        }

        /// <summary>A row of the v_PacketItem table.</summary>
        public partial class v_PacketItemRow : DataRow
        {
            /// <summary>
            /// The row defines no typed properties, so its values are read through the DataRow
            /// indexer.
            /// </summary>
            private readonly v_PacketItemDataTable _table;

            internal v_PacketItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_PacketItemDataTable)Table;
            }
        }
    }
}
