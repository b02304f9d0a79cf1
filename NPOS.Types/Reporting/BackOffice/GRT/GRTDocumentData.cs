/*
 * Holds the tables of one goods return document as a typed ADO.NET data set. It is built the same
 * way as GRCDocumentData but with twelve tables. The constructor creates every table in a fixed
 * order, adds it to Tables and keeps it in a field that a read-only property returns. Each nested
 * table has its own row class, and the overrides of CreateInstance, NewRowFromBuilder and
 * GetRowType make cloned tables and new rows come out as these typed classes. Nested classes
 * sharing a name with those in GRCDocumentData, such as v_StockPointDataTable, are separate types
 * because they are nested in this class.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.GRT
{
    /// <summary>
    /// Goods return document.
    /// </summary>
    [Serializable]
    public partial class GRTDocumentData : DataSet
    {
        /// <summary>
        /// The twelve fields are each set once in the constructor, and each holds the same object
        /// that sits in Tables. The properties below read them directly.
        /// </summary>
        private v_Report_GRTDocDataTable _tablev_Report_GRTDoc;
        private v_Report_GRTItemDataTable _tablev_Report_GRTItem;
        private v_Report_GRTChargeDataTable _tablev_Report_GRTCharge;
        private v_Report_GRTChargeItemDataTable _tablev_Report_GRTChargeItem;
        /// <summary>
        /// These three table types have the same names as tables in GRCDocumentData, but they are
        /// nested here and so are different types. A row or table from one data set does not
        /// type-check as the other's.
        /// </summary>
        private v_StoreReplnSourceDataTable _tablev_StoreReplnSource;
        private v_PakcetDestinationSourceDataTable _tablev_PakcetDestinationSource;
        private v_StockPointDataTable _tablev_StockPoint;
        private v_Report_ItemGroupDataTable _tablev_Report_ItemGroup;
        private v_Report_ItemDataTable _tablev_Report_Item;
        private v_Report_ChargeDataTable _tablev_Report_Charge;
        private v_Report_GrtTaxDataTable _tablev_Report_GrtTax;
        private v_Report_GRTGSTChargeSummaryDataTable _tablev_Report_GRTGSTChargeSummary;

        public GRTDocumentData()
        {
            // Names the data set. WriteXml uses this as the XML root element, and it differs from
            // the "GRCDocumentData" name used by the receive document.
            DataSetName = "GRTDocumentData";
            // Order of the Add calls fixes positions in Tables. Tables[0] is v_Report_GRTDoc,
            // Tables[4] is v_StoreReplnSource, Tables[6] is v_StockPoint and Tables[11] is
            // v_Report_GRTGSTChargeSummary. A repeated name would make Tables.Add throw
            // DuplicateNameException, and all twelve names here differ.
            _tablev_Report_GRTDoc = new v_Report_GRTDocDataTable();
            Tables.Add(_tablev_Report_GRTDoc);
            _tablev_Report_GRTItem = new v_Report_GRTItemDataTable();
            Tables.Add(_tablev_Report_GRTItem);
            _tablev_Report_GRTCharge = new v_Report_GRTChargeDataTable();
            Tables.Add(_tablev_Report_GRTCharge);
            _tablev_Report_GRTChargeItem = new v_Report_GRTChargeItemDataTable();
            Tables.Add(_tablev_Report_GRTChargeItem);
            _tablev_StoreReplnSource = new v_StoreReplnSourceDataTable();
            Tables.Add(_tablev_StoreReplnSource);
            _tablev_PakcetDestinationSource = new v_PakcetDestinationSourceDataTable();
            Tables.Add(_tablev_PakcetDestinationSource);
            _tablev_StockPoint = new v_StockPointDataTable();
            Tables.Add(_tablev_StockPoint);
            _tablev_Report_ItemGroup = new v_Report_ItemGroupDataTable();
            Tables.Add(_tablev_Report_ItemGroup);
            _tablev_Report_Item = new v_Report_ItemDataTable();
            Tables.Add(_tablev_Report_Item);
            _tablev_Report_Charge = new v_Report_ChargeDataTable();
            Tables.Add(_tablev_Report_Charge);
            _tablev_Report_GrtTax = new v_Report_GrtTaxDataTable();
            Tables.Add(_tablev_Report_GrtTax);
            // This is the last Add, so Tables.Count is 12 once the constructor returns.
            _tablev_Report_GRTGSTChargeSummary = new v_Report_GRTGSTChargeSummaryDataTable();
            Tables.Add(_tablev_Report_GRTGSTChargeSummary);
        }

        /// <summary>
        /// Each property returns the constructor's instance, so v_Report_GRTDoc and
        /// Tables["v_Report_GRTDoc"] are one object, and rows added through either appear in both.
        /// </summary>
        public v_Report_GRTDocDataTable v_Report_GRTDoc { get { return _tablev_Report_GRTDoc; } }

        public v_Report_GRTItemDataTable v_Report_GRTItem { get { return _tablev_Report_GRTItem; } }

        public v_Report_GRTChargeDataTable v_Report_GRTCharge { get { return _tablev_Report_GRTCharge; } }

        public v_Report_GRTChargeItemDataTable v_Report_GRTChargeItem { get { return _tablev_Report_GRTChargeItem; } }

        public v_StoreReplnSourceDataTable v_StoreReplnSource { get { return _tablev_StoreReplnSource; } }

        /// <summary>
        /// The name is spelled "Pakcet" in the property, the class and the table name alike.
        /// By-name lookups must use that exact spelling.
        /// </summary>
        public v_PakcetDestinationSourceDataTable v_PakcetDestinationSource { get { return _tablev_PakcetDestinationSource; } }

        public v_StockPointDataTable v_StockPoint { get { return _tablev_StockPoint; } }

        public v_Report_ItemGroupDataTable v_Report_ItemGroup { get { return _tablev_Report_ItemGroup; } }

        public v_Report_ItemDataTable v_Report_Item { get { return _tablev_Report_Item; } }

        public v_Report_ChargeDataTable v_Report_Charge { get { return _tablev_Report_Charge; } }

        public v_Report_GrtTaxDataTable v_Report_GrtTax { get { return _tablev_Report_GrtTax; } }

        /// <summary>
        /// Returns the last table added, the same object as Tables[11].
        /// </summary>
        public v_Report_GRTGSTChargeSummaryDataTable v_Report_GRTGSTChargeSummary { get { return _tablev_Report_GRTGSTChargeSummary; } }

        /// <summary>
        /// Returns a brand-new GRTDocumentData from the constructor rather than copying via
        /// base.Clone. The result has the twelve constructor tables, empty. Tables, relations or
        /// columns added to this instance later are not reproduced.
        /// </summary>
        public override DataSet Clone()
        {
            return new GRTDocumentData();
        }

        /// <summary>The v_Report_GRTDoc table.</summary>
        [Serializable]
        public partial class v_Report_GRTDocDataTable : TypedTableBase<v_Report_GRTDocRow>
        {

            /// <summary>
            /// Sets only TableName. Tables["v_Report_GRTDoc"] finds the table by this string.
            /// </summary>
            public v_Report_GRTDocDataTable()
            {
                TableName = "v_Report_GRTDoc";
            }

            /// <summary>
            /// Deserialization path. The base constructor restores the table from info, and then
            /// InitVars runs, as it does after Clone.
            /// </summary>
            protected v_Report_GRTDocDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Hook shared by the serialization constructor and Clone. It is empty, so there are no
            /// cached members to refresh on either path.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Equals Rows.Count. For example, it is 2 after two Addv_Report_GRTDocRow calls and 1
            /// after one of those rows is removed.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Valid indexes run from 0 to Count-1, and anything else makes DataRowCollection throw
            /// IndexOutOfRangeException. The cast succeeds because this table builds its rows
            /// through NewRowFromBuilder.
            /// </summary>
            public v_Report_GRTDocRow this[int index] { get { return (v_Report_GRTDocRow)Rows[index]; } }

            /// <summary>
            /// Creates a detached v_Report_GRTDocRow with this table's columns. It is not counted
            /// by Count until it goes through Addv_Report_GRTDocRow.
            /// </summary>
            public v_Report_GRTDocRow Newv_Report_GRTDocRow() { return (v_Report_GRTDocRow)NewRow(); }

            /// <summary>
            /// Attaches the row. Rows.Add throws ArgumentException when the row is already in this
            /// table or in another table.
            /// </summary>
            public void Addv_Report_GRTDocRow(v_Report_GRTDocRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove drops the row from the collection at once. Unlike DataRow.Delete, no row
            /// marked Deleted is kept for later change handling.
            /// </summary>
            public void Removev_Report_GRTDocRow(v_Report_GRTDocRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies columns and constraints but no rows into the table from
            /// CreateInstance, which is why the cast holds. InitVars then runs on the copy.
            /// </summary>
            public override DataTable Clone()
            {
                v_Report_GRTDocDataTable clone = (v_Report_GRTDocDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Gives base.Clone an empty table of this class, so the copy keeps the typed members.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_Report_GRTDocDataTable(); }

            /// <summary>
            /// DataTable calls this each time it creates a row for this table, so NewRow returns a
            /// v_Report_GRTDocRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_GRTDocRow(builder); }

            /// <summary>
            /// Names the row class for the base, which uses it to create row arrays of this type.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_Report_GRTDocRow); }
        }

        /// <summary>A row of the v_Report_GRTDoc table.</summary>
        public partial class v_Report_GRTDocRow : DataRow
        {
            /// <summary>
            /// Typed reference to the owning table, fixed when the row is built.
            /// </summary>
            private readonly v_Report_GRTDocDataTable _table;

            internal v_Report_GRTDocRow(DataRowBuilder builder)
                : base(builder)
            {
                // The base constructor has already taken the table from the builder, so this cast
                // returns the v_Report_GRTDocDataTable that created the row.
                _table = (v_Report_GRTDocDataTable)Table;
            }
        }

        /// <summary>The v_Report_GRTItem table.</summary>
        [Serializable]
        public partial class v_Report_GRTItemDataTable : TypedTableBase<v_Report_GRTItemRow>
        {

            public v_Report_GRTItemDataTable()
            {
                // Second table in Tables. Its members match v_Report_GRTDocDataTable, with
                // v_Report_GRTItemRow as the row class.
                TableName = "v_Report_GRTItem";
            }

            protected v_Report_GRTItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast to v_Report_GRTItemRow holds for rows this table creates. An index outside
            /// 0 to Count-1 throws IndexOutOfRangeException.
            /// </summary>
            public v_Report_GRTItemRow this[int index] { get { return (v_Report_GRTItemRow)Rows[index]; } }

            public v_Report_GRTItemRow Newv_Report_GRTItemRow() { return (v_Report_GRTItemRow)NewRow(); }

            public void Addv_Report_GRTItemRow(v_Report_GRTItemRow row) { Rows.Add(row); }

            public void Removev_Report_GRTItemRow(v_Report_GRTItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_GRTItemDataTable clone = (v_Report_GRTItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_GRTItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_GRTItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_GRTItemRow); }
        }

        /// <summary>A row of the v_Report_GRTItem table.</summary>
        public partial class v_Report_GRTItemRow : DataRow
        {
            private readonly v_Report_GRTItemDataTable _table;

            internal v_Report_GRTItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_GRTItemDataTable)Table;
            }
        }

        /// <summary>The v_Report_GRTCharge table.</summary>
        [Serializable]
        public partial class v_Report_GRTChargeDataTable : TypedTableBase<v_Report_GRTChargeRow>
        {

            public v_Report_GRTChargeDataTable()
            {
                // Third table, at Tables[2]. It is distinct from v_Report_GRTChargeItem and
                // v_Report_Charge, which are separate tables.
                TableName = "v_Report_GRTCharge";
            }

            protected v_Report_GRTChargeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_GRTChargeRow this[int index] { get { return (v_Report_GRTChargeRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row. It counts toward Count only after Addv_Report_GRTChargeRow.
            /// </summary>
            public v_Report_GRTChargeRow Newv_Report_GRTChargeRow() { return (v_Report_GRTChargeRow)NewRow(); }

            public void Addv_Report_GRTChargeRow(v_Report_GRTChargeRow row) { Rows.Add(row); }

            public void Removev_Report_GRTChargeRow(v_Report_GRTChargeRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_GRTChargeDataTable clone = (v_Report_GRTChargeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_GRTChargeDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_GRTChargeRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_GRTChargeRow); }
        }

        /// <summary>A row of the v_Report_GRTCharge table.</summary>
        public partial class v_Report_GRTChargeRow : DataRow
        {
            private readonly v_Report_GRTChargeDataTable _table;

            internal v_Report_GRTChargeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_GRTChargeDataTable)Table;
            }
        }

        /// <summary>The v_Report_GRTChargeItem table.</summary>
        [Serializable]
        public partial class v_Report_GRTChargeItemDataTable : TypedTableBase<v_Report_GRTChargeItemRow>
        {

            public v_Report_GRTChargeItemDataTable()
            {
                // Fourth table, at Tables[3], looked up by the name "v_Report_GRTChargeItem".
                TableName = "v_Report_GRTChargeItem";
            }

            protected v_Report_GRTChargeItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_GRTChargeItemRow this[int index] { get { return (v_Report_GRTChargeItemRow)Rows[index]; } }

            public v_Report_GRTChargeItemRow Newv_Report_GRTChargeItemRow() { return (v_Report_GRTChargeItemRow)NewRow(); }

            public void Addv_Report_GRTChargeItemRow(v_Report_GRTChargeItemRow row) { Rows.Add(row); }

            /// <summary>
            /// The row leaves the collection at once, with no Deleted state left behind, as with
            /// DataRowCollection.Remove elsewhere in this file.
            /// </summary>
            public void Removev_Report_GRTChargeItemRow(v_Report_GRTChargeItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_GRTChargeItemDataTable clone = (v_Report_GRTChargeItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_GRTChargeItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_GRTChargeItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_GRTChargeItemRow); }
        }

        /// <summary>A row of the v_Report_GRTChargeItem table.</summary>
        public partial class v_Report_GRTChargeItemRow : DataRow
        {
            private readonly v_Report_GRTChargeItemDataTable _table;

            internal v_Report_GRTChargeItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_GRTChargeItemDataTable)Table;
            }
        }

        /// <summary>The v_StoreReplnSource table.</summary>
        [Serializable]
        public partial class v_StoreReplnSourceDataTable : TypedTableBase<v_StoreReplnSourceRow>
        {

            public v_StoreReplnSourceDataTable()
            {
                // Fifth table, at Tables[4]. This type is nested in GRTDocumentData, so it is
                // separate from GRCDocumentData.v_StoreReplnSourceDataTable despite the shared
                // table name.
                TableName = "v_StoreReplnSource";
            }

            protected v_StoreReplnSourceDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // After the base restores the table from serialized data, InitVars runs. Its body
                // is empty, as in the other tables.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_StoreReplnSourceRow this[int index] { get { return (v_StoreReplnSourceRow)Rows[index]; } }

            public v_StoreReplnSourceRow Newv_StoreReplnSourceRow() { return (v_StoreReplnSourceRow)NewRow(); }

            public void Addv_StoreReplnSourceRow(v_StoreReplnSourceRow row) { Rows.Add(row); }

            public void Removev_StoreReplnSourceRow(v_StoreReplnSourceRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_StoreReplnSourceDataTable clone = (v_StoreReplnSourceDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_StoreReplnSourceDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_StoreReplnSourceRow(builder); }

            protected override Type GetRowType() { return typeof(v_StoreReplnSourceRow); }
        }

        /// <summary>A row of the v_StoreReplnSource table.</summary>
        public partial class v_StoreReplnSourceRow : DataRow
        {
            private readonly v_StoreReplnSourceDataTable _table;

            internal v_StoreReplnSourceRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_StoreReplnSourceDataTable)Table;
            }
        }

        /// <summary>The v_PakcetDestinationSource table.</summary>
        [Serializable]
        public partial class v_PakcetDestinationSourceDataTable : TypedTableBase<v_PakcetDestinationSourceRow>
        {

            public v_PakcetDestinationSourceDataTable()
            {
                // Sixth table, at Tables[5]. The misspelled name must be used as written when
                // looking it up.
                TableName = "v_PakcetDestinationSource";
            }

            protected v_PakcetDestinationSourceDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_PakcetDestinationSourceRow this[int index] { get { return (v_PakcetDestinationSourceRow)Rows[index]; } }

            /// <summary>
            /// The row is created detached, with this table's columns, and typed by
            /// NewRowFromBuilder below.
            /// </summary>
            public v_PakcetDestinationSourceRow Newv_PakcetDestinationSourceRow() { return (v_PakcetDestinationSourceRow)NewRow(); }

            public void Addv_PakcetDestinationSourceRow(v_PakcetDestinationSourceRow row) { Rows.Add(row); }

            public void Removev_PakcetDestinationSourceRow(v_PakcetDestinationSourceRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_PakcetDestinationSourceDataTable clone = (v_PakcetDestinationSourceDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_PakcetDestinationSourceDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_PakcetDestinationSourceRow(builder); }

            protected override Type GetRowType() { return typeof(v_PakcetDestinationSourceRow); }
        }

        /// <summary>A row of the v_PakcetDestinationSource table.</summary>
        public partial class v_PakcetDestinationSourceRow : DataRow
        {
            private readonly v_PakcetDestinationSourceDataTable _table;

            internal v_PakcetDestinationSourceRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_PakcetDestinationSourceDataTable)Table;
            }
        }

        /// <summary>The v_StockPoint table.</summary>
        [Serializable]
        public partial class v_StockPointDataTable : TypedTableBase<v_StockPointRow>
        {

            public v_StockPointDataTable()
            {
                // Seventh table, at Tables[6]. It shares the name "v_StockPoint" with a table in
                // GRCDocumentData, but the two belong to different data sets and types.
                TableName = "v_StockPoint";
            }

            protected v_StockPointDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_StockPointRow this[int index] { get { return (v_StockPointRow)Rows[index]; } }

            public v_StockPointRow Newv_StockPointRow() { return (v_StockPointRow)NewRow(); }

            public void Addv_StockPointRow(v_StockPointRow row) { Rows.Add(row); }

            public void Removev_StockPointRow(v_StockPointRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The cast holds because CreateInstance hands base.Clone a v_StockPointDataTable.
                // The copy has the schema and no rows.
                v_StockPointDataTable clone = (v_StockPointDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_StockPointDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_StockPointRow(builder); }

            protected override Type GetRowType() { return typeof(v_StockPointRow); }
        }

        /// <summary>A row of the v_StockPoint table.</summary>
        public partial class v_StockPointRow : DataRow
        {
            private readonly v_StockPointDataTable _table;

            internal v_StockPointRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_StockPointDataTable)Table;
            }
        }

        /// <summary>The v_Report_ItemGroup table.</summary>
        [Serializable]
        public partial class v_Report_ItemGroupDataTable : TypedTableBase<v_Report_ItemGroupRow>
        {

            public v_Report_ItemGroupDataTable()
            {
                // Eighth table, at Tables[7], named "v_Report_ItemGroup" as in the receive
                // document.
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

        /// <summary>The v_Report_Item table.</summary>
        [Serializable]
        public partial class v_Report_ItemDataTable : TypedTableBase<v_Report_ItemRow>
        {

            public v_Report_ItemDataTable()
            {
                // Ninth table, at Tables[8], named "v_Report_Item".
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

            public void Addv_Report_ItemRow(v_Report_ItemRow row) { Rows.Add(row); }

            /// <summary>
            /// The removal is immediate. The row is gone from Rows and Count drops by one.
            /// </summary>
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

        /// <summary>The v_Report_Charge table.</summary>
        [Serializable]
        public partial class v_Report_ChargeDataTable : TypedTableBase<v_Report_ChargeRow>
        {

            public v_Report_ChargeDataTable()
            {
                // Tenth table, at Tables[9], named "v_Report_Charge", separate from
                // v_Report_GRTCharge.
                TableName = "v_Report_Charge";
            }

            protected v_Report_ChargeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_ChargeRow this[int index] { get { return (v_Report_ChargeRow)Rows[index]; } }

            public v_Report_ChargeRow Newv_Report_ChargeRow() { return (v_Report_ChargeRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException if the row is already attached to this or any other table.
            /// </summary>
            public void Addv_Report_ChargeRow(v_Report_ChargeRow row) { Rows.Add(row); }

            public void Removev_Report_ChargeRow(v_Report_ChargeRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_ChargeDataTable clone = (v_Report_ChargeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_ChargeDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_ChargeRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_ChargeRow); }
        }

        /// <summary>A row of the v_Report_Charge table.</summary>
        public partial class v_Report_ChargeRow : DataRow
        {
            private readonly v_Report_ChargeDataTable _table;

            internal v_Report_ChargeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_ChargeDataTable)Table;
            }
        }

        /// <summary>The v_Report_GrtTax table.</summary>
        [Serializable]
        public partial class v_Report_GrtTaxDataTable : TypedTableBase<v_Report_GrtTaxRow>
        {

            public v_Report_GrtTaxDataTable()
            {
                // Eleventh table, at Tables[10]. The mixed-case name "v_Report_GrtTax" is the
                // exact string for by-name lookups.
                TableName = "v_Report_GrtTax";
            }

            protected v_Report_GrtTaxDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_GrtTaxRow this[int index] { get { return (v_Report_GrtTaxRow)Rows[index]; } }

            public v_Report_GrtTaxRow Newv_Report_GrtTaxRow() { return (v_Report_GrtTaxRow)NewRow(); }

            public void Addv_Report_GrtTaxRow(v_Report_GrtTaxRow row) { Rows.Add(row); }

            public void Removev_Report_GrtTaxRow(v_Report_GrtTaxRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy comes from CreateInstance with the schema only. InitVars then runs,
                // matching the deserialization path.
                v_Report_GrtTaxDataTable clone = (v_Report_GrtTaxDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_GrtTaxDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_GrtTaxRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_GrtTaxRow); }
        }

        /// <summary>A row of the v_Report_GrtTax table.</summary>
        public partial class v_Report_GrtTaxRow : DataRow
        {
            private readonly v_Report_GrtTaxDataTable _table;

            internal v_Report_GrtTaxRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_GrtTaxDataTable)Table;
            }
        }

        /// <summary>The v_Report_GRTGSTChargeSummary table.</summary>
        [Serializable]
        public partial class v_Report_GRTGSTChargeSummaryDataTable : TypedTableBase<v_Report_GRTGSTChargeSummaryRow>
        {

            public v_Report_GRTGSTChargeSummaryDataTable()
            {
                // Twelfth and last table, at Tables[11], the same object the
                // v_Report_GRTGSTChargeSummary property returns.
                TableName = "v_Report_GRTGSTChargeSummary";
            }

            protected v_Report_GRTGSTChargeSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Index 0 is the first row added. Indexes outside 0 to Count-1 make DataRowCollection
            /// throw IndexOutOfRangeException.
            /// </summary>
            public v_Report_GRTGSTChargeSummaryRow this[int index] { get { return (v_Report_GRTGSTChargeSummaryRow)Rows[index]; } }

            public v_Report_GRTGSTChargeSummaryRow Newv_Report_GRTGSTChargeSummaryRow() { return (v_Report_GRTGSTChargeSummaryRow)NewRow(); }

            public void Addv_Report_GRTGSTChargeSummaryRow(v_Report_GRTGSTChargeSummaryRow row) { Rows.Add(row); }

            public void Removev_Report_GRTGSTChargeSummaryRow(v_Report_GRTGSTChargeSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_GRTGSTChargeSummaryDataTable clone = (v_Report_GRTGSTChargeSummaryDataTable)base.Clone();
                clone.InitVars();
                // The clone has this table's columns but no rows, and it is not part of any data
                // set until added to one.
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_GRTGSTChargeSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_GRTGSTChargeSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_GRTGSTChargeSummaryRow); }
        }

        /// <summary>A row of the v_Report_GRTGSTChargeSummary table.</summary>
        public partial class v_Report_GRTGSTChargeSummaryRow : DataRow
        {
            private readonly v_Report_GRTGSTChargeSummaryDataTable _table;

            internal v_Report_GRTGSTChargeSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is set by the base constructor from the builder, so the cast gives the
                // v_Report_GRTGSTChargeSummaryDataTable whose NewRowFromBuilder created this row.
                _table = (v_Report_GRTGSTChargeSummaryDataTable)Table;
            }
        }
    }
}
