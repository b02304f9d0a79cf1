/*
 * Builds the typed DataSet for one goods return document. The constructor creates eight tables in
 * a fixed order and keeps seven of them in fields behind read-only properties. Each nested table
 * class creates its columns, caches them in fields and rebinds those fields in InitVars after
 * deserialization or cloning, and each row class reads and writes values through those cached
 * columns. v_GRTDoc, v_GRTCharge and v_GRTItemPrint carry typed columns with null checks, while
 * v_GRTItem, v_Item, v_GRTChargeItem and v_StoreReplnSource are created with no columns.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// One goods return document.
    /// </summary>
    [Serializable]
    public partial class GRTDocumentReportData : DataSet
    {
        /// <summary>
        /// References to seven of the eight tables, set once by the constructor; the GRTSummary
        /// table has no field and is found by name instead.
        /// </summary>
        private v_GRTDocDataTable _tablev_GRTDoc;
        private v_GRTChargeDataTable _tablev_GRTCharge;
        private v_GRTItemPrintDataTable _tablev_GRTItemPrint;
        private v_GRTItemDataTable _tablev_GRTItem;
        private v_ItemDataTable _tablev_Item;
        private v_GRTChargeItemDataTable _tablev_GRTChargeItem;
        private v_StoreReplnSourceDataTable _tablev_StoreReplnSource;

        public GRTDocumentReportData()
        {
            // Tables are added in this order, so by position v_GRTDoc sits at index 0 and the
            // GRTSummary table last at index 7. Adding two tables with the same name would throw,
            // so each table name must stay unique.
            DataSetName = "GRTDocumentReportData";
            _tablev_GRTDoc = new v_GRTDocDataTable();
            Tables.Add(_tablev_GRTDoc);
            _tablev_GRTCharge = new v_GRTChargeDataTable();
            Tables.Add(_tablev_GRTCharge);
            _tablev_GRTItemPrint = new v_GRTItemPrintDataTable();
            Tables.Add(_tablev_GRTItemPrint);
            _tablev_GRTItem = new v_GRTItemDataTable();
            Tables.Add(_tablev_GRTItem);
            _tablev_Item = new v_ItemDataTable();
            Tables.Add(_tablev_Item);
            _tablev_GRTChargeItem = new v_GRTChargeItemDataTable();
            Tables.Add(_tablev_GRTChargeItem);
            _tablev_StoreReplnSource = new v_StoreReplnSourceDataTable();
            Tables.Add(_tablev_StoreReplnSource);
            // Added without keeping a reference; the GRTSummary property finds it by the table
            // name that its own constructor sets.
            Tables.Add(new GRTSummaryDataTable());
        }

        /// <summary>
        /// Each property returns the field set in the constructor, so it keeps returning that table
        /// object even if Tables is later changed.
        /// </summary>
        public v_GRTDocDataTable v_GRTDoc { get { return _tablev_GRTDoc; } }

        public v_GRTChargeDataTable v_GRTCharge { get { return _tablev_GRTCharge; } }

        public v_GRTItemPrintDataTable v_GRTItemPrint { get { return _tablev_GRTItemPrint; } }

        public v_GRTItemDataTable v_GRTItem { get { return _tablev_GRTItem; } }

        public v_ItemDataTable v_Item { get { return _tablev_Item; } }

        public v_GRTChargeItemDataTable v_GRTChargeItem { get { return _tablev_GRTChargeItem; } }

        public v_StoreReplnSourceDataTable v_StoreReplnSource { get { return _tablev_StoreReplnSource; } }

        /// <summary>
        /// Returns a fresh instance from the constructor instead of copying this one, so the result
        /// has the constructor's eight tables and columns but no rows. Tables or columns added to
        /// this instance after construction are not carried over, and neither is a changed
        /// DataSetName.
        /// </summary>
        public override DataSet Clone()
        {
            return new GRTDocumentReportData();
        }

        /// <summary>The v_GRTDoc table.</summary>
        [Serializable]
        public partial class v_GRTDocDataTable : TypedTableBase<v_GRTDocRow>
        {
            /// <summary>
            /// Cached columns that the row accessors index by; InitVars must keep them equal to the
            /// columns in this table's Columns collection.
            /// </summary>
            private DataColumn _columnBasicAmt;
            private DataColumn _columnGrossAmt;
            private DataColumn _columnNetAmt;

            public v_GRTDocDataTable()
            {
                TableName = "v_GRTDoc";
                // All three amounts are decimal columns that allow DBNull, which is why the row
                // class pairs each one with an Is...Null check and a Set...Null setter.
                _columnBasicAmt = new DataColumn("BasicAmt", typeof(decimal));
                Columns.Add(_columnBasicAmt);
                _columnGrossAmt = new DataColumn("GrossAmt", typeof(decimal));
                Columns.Add(_columnGrossAmt);
                _columnNetAmt = new DataColumn("NetAmt", typeof(decimal));
                Columns.Add(_columnNetAmt);
            }

            protected v_GRTDocDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Runs after the base constructor has restored the columns from serialized data;
                // without it the fields stay null and every row accessor throws
                // NullReferenceException.
                InitVars();
            }

            internal void InitVars()
            {
                // Lookups are by column name, so a column renamed in the constructor but not here
                // leaves its field null, because a name that is not found gives null.
                _columnBasicAmt = Columns["BasicAmt"];
                _columnGrossAmt = Columns["GrossAmt"];
                _columnNetAmt = Columns["NetAmt"];
            }

            public DataColumn BasicAmtColumn { get { return _columnBasicAmt; } }
            public DataColumn GrossAmtColumn { get { return _columnGrossAmt; } }
            public DataColumn NetAmtColumn { get { return _columnNetAmt; } }

            /// <summary>
            /// Counts Rows as stored, which includes rows marked Deleted but not yet accepted;
            /// reading a value from such a row throws.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the stored row; an index outside 0 to Count minus 1 throws.
            /// </summary>
            public v_GRTDocRow this[int index] { get { return (v_GRTDocRow)Rows[index]; } }

            public v_GRTDocRow Newv_GRTDocRow() { return (v_GRTDocRow)NewRow(); }

            /// <summary>
            /// The row must come from Newv_GRTDocRow on this same table; adding a row that is
            /// already in a table, or one made by another table, throws.
            /// </summary>
            public void Addv_GRTDocRow(v_GRTDocRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row from the collection at once instead of marking it Deleted, so no
            /// pending change is left for it to accept or reject.
            /// </summary>
            public void Removev_GRTDocRow(v_GRTDocRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone makes the copy through CreateInstance and gives it this table's
                // schema, so InitVars then rebinds the cached fields by name to the clone's own
                // columns, letting the clone's rows read the clone's columns.
                v_GRTDocDataTable clone = (v_GRTDocDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Gives base.Clone an instance of this typed class, which the cast in Clone relies on.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_GRTDocDataTable(); }

            /// <summary>
            /// NewRow builds rows through this method, so rows this table makes are v_GRTDocRow,
            /// and the casts in the indexer and in Newv_GRTDocRow succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_GRTDocRow(builder); }

            /// <summary>
            /// Tells the base table which row class to expect; this must match what
            /// NewRowFromBuilder returns.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_GRTDocRow); }
        }

        /// <summary>A row of the v_GRTDoc table.</summary>
        public partial class v_GRTDocRow : DataRow
        {
            /// <summary>
            /// The owning table, cast once in the constructor so that each accessor reaches the
            /// cached columns without casting again.
            /// </summary>
            private readonly v_GRTDocDataTable _table;

            internal v_GRTDocRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_GRTDocDataTable)Table;
            }

            /// <summary>
            /// The getter casts the stored value straight to decimal, so reading it while the
            /// column holds DBNull throws InvalidCastException; call IsBasicAmtNull first when the
            /// value may be missing. GrossAmt, NetAmt and every other typed getter in this file
            /// follow the same rule.
            /// </summary>
            public decimal BasicAmt
            {
                get { return (decimal)this[_table.BasicAmtColumn]; }
                set { this[_table.BasicAmtColumn] = value; }
            }

            public bool IsBasicAmtNull() { return IsNull(_table.BasicAmtColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, so after this call IsBasicAmtNull returns true and
            /// the BasicAmt getter throws until a value is set again.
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

        /// <summary>The v_GRTCharge table.</summary>
        [Serializable]
        public partial class v_GRTChargeDataTable : TypedTableBase<v_GRTChargeRow>
        {
            /// <summary>
            /// Holds a charge name and three decimals. Nothing here derives ChargeAmt from Factor
            /// or ChargeAppAmt, so callers must fill in each value themselves.
            /// </summary>
            private DataColumn _columnChargeName;
            private DataColumn _columnFactor;
            private DataColumn _columnChargeAppAmt;
            private DataColumn _columnChargeAmt;

            public v_GRTChargeDataTable()
            {
                TableName = "v_GRTCharge";
                _columnChargeName = new DataColumn("ChargeName", typeof(string));
                Columns.Add(_columnChargeName);
                _columnFactor = new DataColumn("Factor", typeof(decimal));
                Columns.Add(_columnFactor);
                _columnChargeAppAmt = new DataColumn("ChargeAppAmt", typeof(decimal));
                Columns.Add(_columnChargeAppAmt);
                _columnChargeAmt = new DataColumn("ChargeAmt", typeof(decimal));
                Columns.Add(_columnChargeAmt);
            }

            protected v_GRTChargeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Rebinds the four cached columns after the base constructor has restored them
                // from serialized data, as in v_GRTDocDataTable.
                InitVars();
            }

            internal void InitVars()
            {
                // Each field is looked up by the same name its constructor used; a name that
                // differs leaves the field null.
                _columnChargeName = Columns["ChargeName"];
                _columnFactor = Columns["Factor"];
                _columnChargeAppAmt = Columns["ChargeAppAmt"];
                _columnChargeAmt = Columns["ChargeAmt"];
            }

            public DataColumn ChargeNameColumn { get { return _columnChargeName; } }
            public DataColumn FactorColumn { get { return _columnFactor; } }
            public DataColumn ChargeAppAmtColumn { get { return _columnChargeAppAmt; } }
            public DataColumn ChargeAmtColumn { get { return _columnChargeAmt; } }

            public int Count { get { return Rows.Count; } }

            public v_GRTChargeRow this[int index] { get { return (v_GRTChargeRow)Rows[index]; } }

            public v_GRTChargeRow Newv_GRTChargeRow() { return (v_GRTChargeRow)NewRow(); }

            public void Addv_GRTChargeRow(v_GRTChargeRow row) { Rows.Add(row); }

            public void Removev_GRTChargeRow(v_GRTChargeRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The clone's rows must use the clone's columns, so the fields are rebound after
                // base.Clone, in the same way as the other tables.
                v_GRTChargeDataTable clone = (v_GRTChargeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_GRTChargeDataTable(); }

            /// <summary>
            /// Rows this table makes are v_GRTChargeRow, which the cast in Newv_GRTChargeRow relies
            /// on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_GRTChargeRow(builder); }

            protected override Type GetRowType() { return typeof(v_GRTChargeRow); }
        }

        /// <summary>A row of the v_GRTCharge table.</summary>
        public partial class v_GRTChargeRow : DataRow
        {
            private readonly v_GRTChargeDataTable _table;

            internal v_GRTChargeRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast once here; every accessor below reads its column through this reference.
                _table = (v_GRTChargeDataTable)Table;
            }

            /// <summary>
            /// The string getter also casts directly, so a DBNull ChargeName throws instead of
            /// returning null; check IsChargeNameNull first.
            /// </summary>
            public string ChargeName
            {
                get { return (string)this[_table.ChargeNameColumn]; }
                set { this[_table.ChargeNameColumn] = value; }
            }

            public bool IsChargeNameNull() { return IsNull(_table.ChargeNameColumn); }

            public void SetChargeNameNull() { this[_table.ChargeNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Factor is stored exactly as given; no range and no relation to the other amounts is
            /// checked here.
            /// </summary>
            public decimal Factor
            {
                get { return (decimal)this[_table.FactorColumn]; }
                set { this[_table.FactorColumn] = value; }
            }

            public bool IsFactorNull() { return IsNull(_table.FactorColumn); }

            public void SetFactorNull() { this[_table.FactorColumn] = Convert.DBNull; }

            public decimal ChargeAppAmt
            {
                get { return (decimal)this[_table.ChargeAppAmtColumn]; }
                set { this[_table.ChargeAppAmtColumn] = value; }
            }

            public bool IsChargeAppAmtNull() { return IsNull(_table.ChargeAppAmtColumn); }

            public void SetChargeAppAmtNull() { this[_table.ChargeAppAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// ChargeAmt is set on its own like the others; nothing keeps it consistent with
            /// ChargeAppAmt or Factor.
            /// </summary>
            public decimal ChargeAmt
            {
                get { return (decimal)this[_table.ChargeAmtColumn]; }
                set { this[_table.ChargeAmtColumn] = value; }
            }

            public bool IsChargeAmtNull() { return IsNull(_table.ChargeAmtColumn); }

            public void SetChargeAmtNull() { this[_table.ChargeAmtColumn] = Convert.DBNull; }
        }

        /// <summary>The v_GRTItemPrint table.</summary>
        [Serializable]
        public partial class v_GRTItemPrintDataTable : TypedTableBase<v_GRTItemPrintRow>
        {
            /// <summary>
            /// One cached column per field: GRTDocId and the fourteen int columns from S to _150ML,
            /// a string Particulars and a decimal ReturnRate, seventeen in all.
            /// </summary>
            private DataColumn _columnGRTDocId;
            private DataColumn _columnParticulars;
            private DataColumn _columnS;
            private DataColumn _columnM28;
            private DataColumn _columnL30;
            private DataColumn _columnXL32;
            private DataColumn _columnXXL34;
            private DataColumn _column_3XL36;
            private DataColumn _column_4XL38;
            private DataColumn _column_5XL40;
            private DataColumn _column_41;
            private DataColumn _column_42;
            private DataColumn _column_43;
            private DataColumn _column_44;
            private DataColumn _column_46;
            private DataColumn _column_150ML;
            private DataColumn _columnReturnRate;

            public v_GRTItemPrintDataTable()
            {
                TableName = "v_GRTItemPrint";
                _columnGRTDocId = new DataColumn("GRTDocId", typeof(int));
                Columns.Add(_columnGRTDocId);
                _columnParticulars = new DataColumn("Particulars", typeof(string));
                Columns.Add(_columnParticulars);
                _columnS = new DataColumn("S", typeof(int));
                Columns.Add(_columnS);
                _columnM28 = new DataColumn("M28", typeof(int));
                Columns.Add(_columnM28);
                _columnL30 = new DataColumn("L30", typeof(int));
                Columns.Add(_columnL30);
                _columnXL32 = new DataColumn("XL32", typeof(int));
                Columns.Add(_columnXL32);
                _columnXXL34 = new DataColumn("XXL34", typeof(int));
                Columns.Add(_columnXXL34);
                // These column names begin with an underscore before a digit. The same underscored
                // name is used in InitVars and in the row's property and method names, so any
                // lookup by name must include the underscore, as in _3XL36.
                _column_3XL36 = new DataColumn("_3XL36", typeof(int));
                Columns.Add(_column_3XL36);
                _column_4XL38 = new DataColumn("_4XL38", typeof(int));
                Columns.Add(_column_4XL38);
                _column_5XL40 = new DataColumn("_5XL40", typeof(int));
                Columns.Add(_column_5XL40);
                _column_41 = new DataColumn("_41", typeof(int));
                Columns.Add(_column_41);
                _column_42 = new DataColumn("_42", typeof(int));
                Columns.Add(_column_42);
                _column_43 = new DataColumn("_43", typeof(int));
                Columns.Add(_column_43);
                _column_44 = new DataColumn("_44", typeof(int));
                Columns.Add(_column_44);
                _column_46 = new DataColumn("_46", typeof(int));
                Columns.Add(_column_46);
                _column_150ML = new DataColumn("_150ML", typeof(int));
                Columns.Add(_column_150ML);
                // ReturnRate is this table's only decimal column; every other column except
                // Particulars is an int.
                _columnReturnRate = new DataColumn("ReturnRate", typeof(decimal));
                Columns.Add(_columnReturnRate);
            }

            protected v_GRTItemPrintDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Rebinds all seventeen fields after the base constructor has restored the columns
                // from serialized data.
                InitVars();
            }

            internal void InitVars()
            {
                // Every field is re-read by name. A column missing from the restored or cloned
                // schema leaves its field null, and the matching row property then throws.
                _columnGRTDocId = Columns["GRTDocId"];
                _columnParticulars = Columns["Particulars"];
                _columnS = Columns["S"];
                _columnM28 = Columns["M28"];
                _columnL30 = Columns["L30"];
                _columnXL32 = Columns["XL32"];
                _columnXXL34 = Columns["XXL34"];
                _column_3XL36 = Columns["_3XL36"];
                _column_4XL38 = Columns["_4XL38"];
                _column_5XL40 = Columns["_5XL40"];
                _column_41 = Columns["_41"];
                _column_42 = Columns["_42"];
                _column_43 = Columns["_43"];
                _column_44 = Columns["_44"];
                _column_46 = Columns["_46"];
                _column_150ML = Columns["_150ML"];
                _columnReturnRate = Columns["ReturnRate"];
            }

            public DataColumn GRTDocIdColumn { get { return _columnGRTDocId; } }
            public DataColumn ParticularsColumn { get { return _columnParticulars; } }
            public DataColumn SColumn { get { return _columnS; } }
            public DataColumn M28Column { get { return _columnM28; } }
            public DataColumn L30Column { get { return _columnL30; } }
            public DataColumn XL32Column { get { return _columnXL32; } }
            public DataColumn XXL34Column { get { return _columnXXL34; } }
            public DataColumn _3XL36Column { get { return _column_3XL36; } }
            public DataColumn _4XL38Column { get { return _column_4XL38; } }
            public DataColumn _5XL40Column { get { return _column_5XL40; } }
            public DataColumn _41Column { get { return _column_41; } }
            public DataColumn _42Column { get { return _column_42; } }
            public DataColumn _43Column { get { return _column_43; } }
            public DataColumn _44Column { get { return _column_44; } }
            public DataColumn _46Column { get { return _column_46; } }
            public DataColumn _150MLColumn { get { return _column_150ML; } }
            public DataColumn ReturnRateColumn { get { return _columnReturnRate; } }

            public int Count { get { return Rows.Count; } }

            public v_GRTItemPrintRow this[int index] { get { return (v_GRTItemPrintRow)Rows[index]; } }

            public v_GRTItemPrintRow Newv_GRTItemPrintRow() { return (v_GRTItemPrintRow)NewRow(); }

            public void Addv_GRTItemPrintRow(v_GRTItemPrintRow row) { Rows.Add(row); }

            public void Removev_GRTItemPrintRow(v_GRTItemPrintRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // As in the other tables, the fields are rebound so that rows of the clone read
                // the clone's columns.
                v_GRTItemPrintDataTable clone = (v_GRTItemPrintDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_GRTItemPrintDataTable(); }

            /// <summary>
            /// Rows made here are v_GRTItemPrintRow, which the cast in the indexer relies on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_GRTItemPrintRow(builder); }

            protected override Type GetRowType() { return typeof(v_GRTItemPrintRow); }
        }

        /// <summary>A row of the v_GRTItemPrint table.</summary>
        public partial class v_GRTItemPrintRow : DataRow
        {
            private readonly v_GRTItemPrintDataTable _table;

            internal v_GRTItemPrintRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast once; all seventeen accessors below go through this reference to reach
                // their cached columns.
                _table = (v_GRTItemPrintDataTable)Table;
            }

            /// <summary>
            /// GRTDocId is a plain int column; this dataset declares no key or relation on it, so
            /// nothing here checks that it matches a document row.
            /// </summary>
            public int GRTDocId
            {
                get { return (int)this[_table.GRTDocIdColumn]; }
                set { this[_table.GRTDocIdColumn] = value; }
            }

            public bool IsGRTDocIdNull() { return IsNull(_table.GRTDocIdColumn); }

            public void SetGRTDocIdNull() { this[_table.GRTDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// A DBNull Particulars throws on read, like every other getter here; IsParticularsNull
            /// tells the two cases apart.
            /// </summary>
            public string Particulars
            {
                get { return (string)this[_table.ParticularsColumn]; }
                set { this[_table.ParticularsColumn] = value; }
            }

            public bool IsParticularsNull() { return IsNull(_table.ParticularsColumn); }

            public void SetParticularsNull() { this[_table.ParticularsColumn] = Convert.DBNull; }

            /// <summary>
            /// Each of the fourteen int columns from S to _150ML follows the same pattern: a direct
            /// int cast that throws on DBNull, an Is...Null check, and a Set...Null that writes
            /// DBNull.
            /// </summary>
            public int S
            {
                get { return (int)this[_table.SColumn]; }
                set { this[_table.SColumn] = value; }
            }

            public bool IsSNull() { return IsNull(_table.SColumn); }

            public void SetSNull() { this[_table.SColumn] = Convert.DBNull; }

            public int M28
            {
                get { return (int)this[_table.M28Column]; }
                set { this[_table.M28Column] = value; }
            }

            public bool IsM28Null() { return IsNull(_table.M28Column); }

            public void SetM28Null() { this[_table.M28Column] = Convert.DBNull; }

            public int L30
            {
                get { return (int)this[_table.L30Column]; }
                set { this[_table.L30Column] = value; }
            }

            public bool IsL30Null() { return IsNull(_table.L30Column); }

            public void SetL30Null() { this[_table.L30Column] = Convert.DBNull; }

            public int XL32
            {
                get { return (int)this[_table.XL32Column]; }
                set { this[_table.XL32Column] = value; }
            }

            public bool IsXL32Null() { return IsNull(_table.XL32Column); }

            public void SetXL32Null() { this[_table.XL32Column] = Convert.DBNull; }

            public int XXL34
            {
                get { return (int)this[_table.XXL34Column]; }
                set { this[_table.XXL34Column] = value; }
            }

            public bool IsXXL34Null() { return IsNull(_table.XXL34Column); }

            public void SetXXL34Null() { this[_table.XXL34Column] = Convert.DBNull; }

            /// <summary>
            /// The property keeps the column's leading underscore, so its name reads _3XL36 and its
            /// null methods read Is_3XL36Null and Set_3XL36Null.
            /// </summary>
            public int _3XL36
            {
                get { return (int)this[_table._3XL36Column]; }
                set { this[_table._3XL36Column] = value; }
            }

            public bool Is_3XL36Null() { return IsNull(_table._3XL36Column); }

            public void Set_3XL36Null() { this[_table._3XL36Column] = Convert.DBNull; }

            public int _4XL38
            {
                get { return (int)this[_table._4XL38Column]; }
                set { this[_table._4XL38Column] = value; }
            }

            public bool Is_4XL38Null() { return IsNull(_table._4XL38Column); }

            public void Set_4XL38Null() { this[_table._4XL38Column] = Convert.DBNull; }

            public int _5XL40
            {
                get { return (int)this[_table._5XL40Column]; }
                set { this[_table._5XL40Column] = value; }
            }

            public bool Is_5XL40Null() { return IsNull(_table._5XL40Column); }

            public void Set_5XL40Null() { this[_table._5XL40Column] = Convert.DBNull; }

            public int _41
            {
                get { return (int)this[_table._41Column]; }
                set { this[_table._41Column] = value; }
            }

            public bool Is_41Null() { return IsNull(_table._41Column); }

            public void Set_41Null() { this[_table._41Column] = Convert.DBNull; }

            public int _42
            {
                get { return (int)this[_table._42Column]; }
                set { this[_table._42Column] = value; }
            }

            public bool Is_42Null() { return IsNull(_table._42Column); }

            public void Set_42Null() { this[_table._42Column] = Convert.DBNull; }

            public int _43
            {
                get { return (int)this[_table._43Column]; }
                set { this[_table._43Column] = value; }
            }

            public bool Is_43Null() { return IsNull(_table._43Column); }

            public void Set_43Null() { this[_table._43Column] = Convert.DBNull; }

            public int _44
            {
                get { return (int)this[_table._44Column]; }
                set { this[_table._44Column] = value; }
            }

            public bool Is_44Null() { return IsNull(_table._44Column); }

            public void Set_44Null() { this[_table._44Column] = Convert.DBNull; }

            public int _46
            {
                get { return (int)this[_table._46Column]; }
                set { this[_table._46Column] = value; }
            }

            public bool Is_46Null() { return IsNull(_table._46Column); }

            public void Set_46Null() { this[_table._46Column] = Convert.DBNull; }

            /// <summary>
            /// The last of the fourteen int columns; check Is_150MLNull first when the value may be
            /// missing.
            /// </summary>
            public int _150ML
            {
                get { return (int)this[_table._150MLColumn]; }
                set { this[_table._150MLColumn] = value; }
            }

            public bool Is_150MLNull() { return IsNull(_table._150MLColumn); }

            public void Set_150MLNull() { this[_table._150MLColumn] = Convert.DBNull; }

            /// <summary>
            /// A decimal, unlike the int columns above; a DBNull ReturnRate throws on read.
            /// </summary>
            public decimal ReturnRate
            {
                get { return (decimal)this[_table.ReturnRateColumn]; }
                set { this[_table.ReturnRateColumn] = value; }
            }

            public bool IsReturnRateNull() { return IsNull(_table.ReturnRateColumn); }

            public void SetReturnRateNull() { this[_table.ReturnRateColumn] = Convert.DBNull; }
        }

        /// <summary>The v_GRTItem table.</summary>
        [Serializable]
        public partial class v_GRTItemDataTable : TypedTableBase<v_GRTItemRow>
        {

            /// <summary>
            /// Created with only a table name and no columns, so its rows carry no values, only
            /// their row state.
            /// </summary>
            public v_GRTItemDataTable()
            {
                TableName = "v_GRTItem";
            }

            protected v_GRTItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because there are no cached columns to rebind; the serialization constructor
            /// and Clone still call it, so any cached column added to this class would need
            /// rebinding here.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_GRTItemRow this[int index] { get { return (v_GRTItemRow)Rows[index]; } }

            public v_GRTItemRow Newv_GRTItemRow() { return (v_GRTItemRow)NewRow(); }

            public void Addv_GRTItemRow(v_GRTItemRow row) { Rows.Add(row); }

            public void Removev_GRTItemRow(v_GRTItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // Clone still follows the shared pattern, though with no columns InitVars has
                // nothing to do.
                v_GRTItemDataTable clone = (v_GRTItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_GRTItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_GRTItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_GRTItemRow); }
        }

        /// <summary>A row of the v_GRTItem table.</summary>
        public partial class v_GRTItemRow : DataRow
        {
            /// <summary>
            /// Cached like in the other row classes, but no accessor reads it because the table has
            /// no columns.
            /// </summary>
            private readonly v_GRTItemDataTable _table;

            internal v_GRTItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_GRTItemDataTable)Table;
            }
        }

        /// <summary>The v_Item table.</summary>
        [Serializable]
        public partial class v_ItemDataTable : TypedTableBase<v_ItemRow>
        {

            /// <summary>
            /// Same shape as v_GRTItem: a named table with no columns, so a new row holds no
            /// values.
            /// </summary>
            public v_ItemDataTable()
            {
                TableName = "v_Item";
            }

            protected v_ItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to rebind, since this table caches no columns.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_ItemRow this[int index] { get { return (v_ItemRow)Rows[index]; } }

            public v_ItemRow Newv_ItemRow() { return (v_ItemRow)NewRow(); }

            public void Addv_ItemRow(v_ItemRow row) { Rows.Add(row); }

            public void Removev_ItemRow(v_ItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has no columns to rebind; the call keeps Clone the same as in the other
                // tables.
                v_ItemDataTable clone = (v_ItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_ItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_ItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_ItemRow); }
        }

        /// <summary>A row of the v_Item table.</summary>
        public partial class v_ItemRow : DataRow
        {
            private readonly v_ItemDataTable _table;

            internal v_ItemRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast succeeds for rows this table builds through NewRowFromBuilder; the
                // field goes unused because there are no accessors.
                _table = (v_ItemDataTable)Table;
            }
        }

        /// <summary>The v_GRTChargeItem table.</summary>
        [Serializable]
        public partial class v_GRTChargeItemDataTable : TypedTableBase<v_GRTChargeItemRow>
        {

            /// <summary>
            /// Another table created with only its name; until columns are added, its rows hold no
            /// data.
            /// </summary>
            public v_GRTChargeItemDataTable()
            {
                TableName = "v_GRTChargeItem";
            }

            protected v_GRTChargeItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_GRTChargeItemRow this[int index] { get { return (v_GRTChargeItemRow)Rows[index]; } }

            public v_GRTChargeItemRow Newv_GRTChargeItemRow() { return (v_GRTChargeItemRow)NewRow(); }

            public void Addv_GRTChargeItemRow(v_GRTChargeItemRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once, as in the other tables, leaving no pending change.
            /// </summary>
            public void Removev_GRTChargeItemRow(v_GRTChargeItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_GRTChargeItemDataTable clone = (v_GRTChargeItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_GRTChargeItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_GRTChargeItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_GRTChargeItemRow); }
        }

        /// <summary>A row of the v_GRTChargeItem table.</summary>
        public partial class v_GRTChargeItemRow : DataRow
        {
            private readonly v_GRTChargeItemDataTable _table;

            internal v_GRTChargeItemRow(DataRowBuilder builder)
                : base(builder)
            {
                // Kept for the same pattern as the other rows; nothing reads it yet.
                _table = (v_GRTChargeItemDataTable)Table;
            }
        }

        /// <summary>The v_StoreReplnSource table.</summary>
        [Serializable]
        public partial class v_StoreReplnSourceDataTable : TypedTableBase<v_StoreReplnSourceRow>
        {

            /// <summary>
            /// The last table in the dataset, also created with no columns.
            /// </summary>
            public v_StoreReplnSourceDataTable()
            {
                TableName = "v_StoreReplnSource";
            }

            protected v_StoreReplnSourceDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// No cached columns, so there is nothing to rebind after deserialization or cloning.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_StoreReplnSourceRow this[int index] { get { return (v_StoreReplnSourceRow)Rows[index]; } }

            public v_StoreReplnSourceRow Newv_StoreReplnSourceRow() { return (v_StoreReplnSourceRow)NewRow(); }

            public void Addv_StoreReplnSourceRow(v_StoreReplnSourceRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once instead of marking it Deleted, as the other tables do.
            /// </summary>
            public void Removev_StoreReplnSourceRow(v_StoreReplnSourceRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_StoreReplnSourceDataTable clone = (v_StoreReplnSourceDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_StoreReplnSourceDataTable(); }

            /// <summary>
            /// Rows made here are v_StoreReplnSourceRow, which the casts in the indexer and
            /// Newv_StoreReplnSourceRow rely on.
            /// </summary>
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
                // Table is the v_StoreReplnSource table that built this row through
                // NewRowFromBuilder, so the cast succeeds for the rows it makes.
                _table = (v_StoreReplnSourceDataTable)Table;
            }
        }
    }
}
