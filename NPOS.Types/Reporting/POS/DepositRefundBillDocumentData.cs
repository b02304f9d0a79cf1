/*
 * Holds the data for a deposit or refund bill document as a typed DataSet of ten named tables,
 * each with its own typed table class and row class. The constructor builds every table and adds
 * it to Tables, and the read-only properties return those same table objects, so rows filled
 * through the properties are part of this DataSet. Five tables have typed columns: bill number and
 * creation time, three summary totals, two note numbers, and name-and-amount lines for collections
 * and for adjustments. The other five are created with a name but no columns. Each typed table
 * caches its column objects in fields that InitVars rebinds by name after deserialization or
 * cloning, and each row reads and writes through those cached columns.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>
    /// Deposit or refund bill document.
    /// </summary>
    [Serializable]
    public partial class DepositRefundBillDocumentData : DataSet
    {
        /// <summary>
        /// Each field is set once in the constructor to the table it adds to Tables, and the
        /// matching property returns it. If a table in Tables is later removed or replaced, these
        /// fields still point at the original.
        /// </summary>
        private v_Report_POSDepRefBillDataTable _tablev_Report_POSDepRefBill;
        private v_CustomerDataTable _tablev_Customer;
        private SummaryDataTable _tableSummary;
        private BalanceDataTable _tableBalance;
        private CollectionDataTable _tableCollection;
        private AdjustmentDataTable _tableAdjustment;
        private v_Report_POSDepRefBillMOPDataTable _tablev_Report_POSDepRefBillMOP;
        private v_LPCardDataTable _tablev_LPCard;
        private v_TerminalDataTable _tablev_Terminal;
        private v_POSOrderDataTable _tablev_POSOrder;

        /// <summary>
        /// Creates all ten tables in a fixed order and adds each to Tables, so Tables[0] is
        /// v_Report_POSDepRefBill and Tables[9] is v_POSOrder. Tables.Add rejects a table whose
        /// name is already in the collection, so the names set in the table constructors must stay
        /// distinct.
        /// </summary>
        public DepositRefundBillDocumentData()
        {
            // DataSetName is the name the DataSet reports for itself, for example as the root
            // element when it is written with WriteXml.
            DataSetName = "DepositRefundBillDocumentData";
            _tablev_Report_POSDepRefBill = new v_Report_POSDepRefBillDataTable();
            // Adding the table to Tables is what makes it part of this DataSet. A table that was
            // constructed but not added would not appear through Tables or be serialized with the
            // DataSet.
            Tables.Add(_tablev_Report_POSDepRefBill);
            _tablev_Customer = new v_CustomerDataTable();
            Tables.Add(_tablev_Customer);
            _tableSummary = new SummaryDataTable();
            Tables.Add(_tableSummary);
            _tableBalance = new BalanceDataTable();
            Tables.Add(_tableBalance);
            _tableCollection = new CollectionDataTable();
            Tables.Add(_tableCollection);
            _tableAdjustment = new AdjustmentDataTable();
            Tables.Add(_tableAdjustment);
            _tablev_Report_POSDepRefBillMOP = new v_Report_POSDepRefBillMOPDataTable();
            Tables.Add(_tablev_Report_POSDepRefBillMOP);
            _tablev_LPCard = new v_LPCardDataTable();
            Tables.Add(_tablev_LPCard);
            _tablev_Terminal = new v_TerminalDataTable();
            Tables.Add(_tablev_Terminal);
            _tablev_POSOrder = new v_POSOrderDataTable();
            Tables.Add(_tablev_POSOrder);
        }

        /// <summary>
        /// Each property returns the table built in the constructor, never a new one, so rows added
        /// through it are visible through Tables as well.
        /// </summary>
        public v_Report_POSDepRefBillDataTable v_Report_POSDepRefBill { get { return _tablev_Report_POSDepRefBill; } }

        public v_CustomerDataTable v_Customer { get { return _tablev_Customer; } }

        public SummaryDataTable Summary { get { return _tableSummary; } }

        public BalanceDataTable Balance { get { return _tableBalance; } }

        public CollectionDataTable Collection { get { return _tableCollection; } }

        public AdjustmentDataTable Adjustment { get { return _tableAdjustment; } }

        public v_Report_POSDepRefBillMOPDataTable v_Report_POSDepRefBillMOP { get { return _tablev_Report_POSDepRefBillMOP; } }

        public v_LPCardDataTable v_LPCard { get { return _tablev_LPCard; } }

        public v_TerminalDataTable v_Terminal { get { return _tablev_Terminal; } }

        public v_POSOrderDataTable v_POSOrder { get { return _tablev_POSOrder; } }

        /// <summary>
        /// Returns a fresh instance whose schema comes only from the constructor: the ten tables
        /// and their columns, with no rows. Unlike the base DataSet.Clone, it copies nothing from
        /// this instance. Any table, column, relation or constraint added here after construction
        /// is therefore absent from the clone.
        /// </summary>
        public override DataSet Clone()
        {
            return new DepositRefundBillDocumentData();
        }

        /// <summary>The v_Report_POSDepRefBill table.</summary>
        [Serializable]
        public partial class v_Report_POSDepRefBillDataTable : TypedTableBase<v_Report_POSDepRefBillRow>
        {
            /// <summary>
            /// Cached references to this table's two columns, used by the column properties and by
            /// every row accessor. They must point at columns inside this table's own Columns,
            /// which is why InitVars resets them.
            /// </summary>
            private DataColumn _columnBillNo;
            private DataColumn _columnCreatedOn;

            /// <summary>
            /// Builds the schema: a string BillNo and then a DateTime CreatedOn, so BillNo is
            /// column 0 and CreatedOn column 1. The names given here must match the lookups in
            /// InitVars, or deserialized and cloned tables end up with null column fields.
            /// </summary>
            public v_Report_POSDepRefBillDataTable()
            {
                TableName = "v_Report_POSDepRefBill";
                _columnBillNo = new DataColumn("BillNo", typeof(string));
                Columns.Add(_columnBillNo);
                _columnCreatedOn = new DataColumn("CreatedOn", typeof(DateTime));
                Columns.Add(_columnCreatedOn);
            }

            /// <summary>
            /// Runs when the table is deserialized. The base constructor restores the columns from
            /// the serialized data, but the column fields of this new object are still unset. The
            /// InitVars call must follow, or the row accessors would work with null columns.
            /// </summary>
            protected v_Report_POSDepRefBillDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks up each column by name in Columns. The name indexer gives null for a name that
            /// is not present, so a missing column leaves its field null, and the typed accessors
            /// for that column fail when used.
            /// </summary>
            internal void InitVars()
            {
                _columnBillNo = Columns["BillNo"];
                _columnCreatedOn = Columns["CreatedOn"];
            }

            public DataColumn BillNoColumn { get { return _columnBillNo; } }
            public DataColumn CreatedOnColumn { get { return _columnCreatedOn; } }

            /// <summary>
            /// Counts every row in Rows, including rows marked Deleted that have not yet been
            /// accepted. It can therefore be larger than the number of live rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the row at the given position to the typed row. The cast holds because
            /// NewRowFromBuilder makes every row of this table a v_Report_POSDepRefBillRow. An
            /// index outside 0 to Count-1 throws.
            /// </summary>
            public v_Report_POSDepRefBillRow this[int index] { get { return (v_Report_POSDepRefBillRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the result is a typed row with this
            /// table's columns. It is detached: it belongs to no row collection until it is passed
            /// to Addv_Report_POSDepRefBillRow. Its values start as DBNull, because no column sets
            /// a default.
            /// </summary>
            public v_Report_POSDepRefBillRow Newv_Report_POSDepRefBillRow() { return (v_Report_POSDepRefBillRow)NewRow(); }

            /// <summary>
            /// Attaches the row to Rows. Rows.Add rejects a row that is already in a table or that
            /// was created by another table.
            /// </summary>
            public void Addv_Report_POSDepRefBillRow(v_Report_POSDepRefBillRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once, the same as Delete followed by AcceptChanges,
            /// so no Deleted row is left behind for change tracking.
            /// </summary>
            public void Removev_Report_POSDepRefBillRow(v_Report_POSDepRefBillRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance and copies the column schema onto
            /// it without rows. The copy's cached column fields are then not guaranteed to be its
            /// own columns, so InitVars rebinds them by name before the clone is returned.
            /// </summary>
            public override DataTable Clone()
            {
                v_Report_POSDepRefBillDataTable clone = (v_Report_POSDepRefBillDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Called by the base DataTable whenever it needs a new table of this type, such as
            /// during Clone. This keeps copies typed as v_Report_POSDepRefBillDataTable instead of
            /// a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_Report_POSDepRefBillDataTable(); }

            /// <summary>
            /// Every row the base table builds, through NewRow or while loading data, comes from
            /// here. That is what makes the casts in the indexer and in
            /// Newv_Report_POSDepRefBillRow valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSDepRefBillRow(builder); }

            /// <summary>
            /// Tells the base table which row type it holds, so arrays of rows it creates are typed
            /// as v_Report_POSDepRefBillRow.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_Report_POSDepRefBillRow); }
        }

        /// <summary>A row of the v_Report_POSDepRefBill table.</summary>
        public partial class v_Report_POSDepRefBillRow : DataRow
        {
            /// <summary>
            /// The owning table, cast once when the row is built so that each accessor reaches its
            /// cached column without a lookup by name.
            /// </summary>
            private readonly v_Report_POSDepRefBillDataTable _table;

            /// <summary>
            /// Rows are built only through the table's NewRowFromBuilder, so Table is already this
            /// table type and the cast holds.
            /// </summary>
            internal v_Report_POSDepRefBillRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_POSDepRefBillDataTable)Table;
            }

            public string BillNo
            {
                // Casts the stored value straight to string. When the column holds DBNull, as a
                // new row does until BillNo is set, the cast throws InvalidCastException, so check
                // IsBillNoNull first.
                get { return (string)this[_table.BillNoColumn]; }
                set { this[_table.BillNoColumn] = value; }
            }

            /// <summary>
            /// True when the column holds DBNull. This is the way to test for an unset BillNo
            /// without triggering the exception in the getter.
            /// </summary>
            public bool IsBillNoNull() { return IsNull(_table.BillNoColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, the same marker IsBillNoNull tests for.
            /// </summary>
            public void SetBillNoNull() { this[_table.BillNoColumn] = Convert.DBNull; }

            public DateTime CreatedOn
            {
                // Unboxes the value to DateTime, which throws when the column is DBNull. A new row
                // has no CreatedOn until one is assigned, so test IsCreatedOnNull before reading.
                get { return (DateTime)this[_table.CreatedOnColumn]; }
                set { this[_table.CreatedOnColumn] = value; }
            }

            public bool IsCreatedOnNull() { return IsNull(_table.CreatedOnColumn); }

            /// <summary>
            /// After this call CreatedOn throws on read until a new DateTime is assigned.
            /// </summary>
            public void SetCreatedOnNull() { this[_table.CreatedOnColumn] = Convert.DBNull; }
        }

        /// <summary>The v_Customer table.</summary>
        [Serializable]
        public partial class v_CustomerDataTable : TypedTableBase<v_CustomerRow>
        {

            /// <summary>
            /// Creates the v_Customer table with a name but no columns. A row built from it holds
            /// no values, and v_CustomerRow offers no typed accessors.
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

            /// <summary>
            /// Has nothing to rebind because this table caches no columns. The deserialization
            /// constructor and Clone still call it, and it returns at once.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_CustomerRow this[int index] { get { return (v_CustomerRow)Rows[index]; } }

            public v_CustomerRow Newv_CustomerRow() { return (v_CustomerRow)NewRow(); }

            public void Addv_CustomerRow(v_CustomerRow row) { Rows.Add(row); }

            public void Removev_CustomerRow(v_CustomerRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_CustomerDataTable clone = (v_CustomerDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_CustomerDataTable(); }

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

        /// <summary>The Summary table.</summary>
        [Serializable]
        public partial class SummaryDataTable : TypedTableBase<SummaryRow>
        {
            /// <summary>
            /// Three decimal totals, stored exactly as given. No column here is computed from
            /// another or from the Collection and Adjustment tables, so whoever fills the row must
            /// set each total.
            /// </summary>
            private DataColumn _columnCollectionTotal;
            private DataColumn _columnChangeRefundTotal;
            private DataColumn _columnAdjustmentTotal;

            public SummaryDataTable()
            {
                TableName = "Summary";
                // CollectionTotal, ChangeRefundTotal and AdjustmentTotal become columns 0, 1 and 2
                // in the order they are added here. Each name must match its lookup in InitVars.
                _columnCollectionTotal = new DataColumn("CollectionTotal", typeof(decimal));
                Columns.Add(_columnCollectionTotal);
                _columnChangeRefundTotal = new DataColumn("ChangeRefundTotal", typeof(decimal));
                Columns.Add(_columnChangeRefundTotal);
                _columnAdjustmentTotal = new DataColumn("AdjustmentTotal", typeof(decimal));
                Columns.Add(_columnAdjustmentTotal);
            }

            /// <summary>
            /// As with the bill table, deserialization restores the three decimal columns, and
            /// InitVars then points the cached fields at them.
            /// </summary>
            protected SummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds all three totals by name. If the deserialized or cloned schema lacks one of
            /// them, that field becomes null and its SummaryRow accessors fail.
            /// </summary>
            internal void InitVars()
            {
                _columnCollectionTotal = Columns["CollectionTotal"];
                _columnChangeRefundTotal = Columns["ChangeRefundTotal"];
                _columnAdjustmentTotal = Columns["AdjustmentTotal"];
            }

            public DataColumn CollectionTotalColumn { get { return _columnCollectionTotal; } }
            public DataColumn ChangeRefundTotalColumn { get { return _columnChangeRefundTotal; } }
            public DataColumn AdjustmentTotalColumn { get { return _columnAdjustmentTotal; } }

            public int Count { get { return Rows.Count; } }

            public SummaryRow this[int index] { get { return (SummaryRow)Rows[index]; } }

            public SummaryRow NewSummaryRow() { return (SummaryRow)NewRow(); }

            public void AddSummaryRow(SummaryRow row) { Rows.Add(row); }

            public void RemoveSummaryRow(SummaryRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy has the schema without rows, and InitVars points the three cached totals at
            /// the copy's own columns.
            /// </summary>
            public override DataTable Clone()
            {
                SummaryDataTable clone = (SummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new SummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SummaryRow(builder); }

            protected override Type GetRowType() { return typeof(SummaryRow); }
        }

        /// <summary>A row of the Summary table.</summary>
        public partial class SummaryRow : DataRow
        {
            private readonly SummaryDataTable _table;

            internal SummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (SummaryDataTable)Table;
            }

            public decimal CollectionTotal
            {
                // Unboxes to decimal, which throws InvalidCastException on DBNull. A total that
                // was never set, or that was cleared with SetCollectionTotalNull, must be tested
                // with IsCollectionTotalNull first. For example, a new row with only
                // AdjustmentTotal set to 12.50 returns 12.50 for that total but throws when the
                // other two are read.
                get { return (decimal)this[_table.CollectionTotalColumn]; }
                set { this[_table.CollectionTotalColumn] = value; }
            }

            public bool IsCollectionTotalNull() { return IsNull(_table.CollectionTotalColumn); }

            public void SetCollectionTotalNull() { this[_table.CollectionTotalColumn] = Convert.DBNull; }

            public decimal ChangeRefundTotal
            {
                // Behaves like CollectionTotal: it throws on DBNull, so check
                // IsChangeRefundTotalNull before reading.
                get { return (decimal)this[_table.ChangeRefundTotalColumn]; }
                set { this[_table.ChangeRefundTotalColumn] = value; }
            }

            public bool IsChangeRefundTotalNull() { return IsNull(_table.ChangeRefundTotalColumn); }

            public void SetChangeRefundTotalNull() { this[_table.ChangeRefundTotalColumn] = Convert.DBNull; }

            public decimal AdjustmentTotal
            {
                get { return (decimal)this[_table.AdjustmentTotalColumn]; }
                set { this[_table.AdjustmentTotalColumn] = value; }
            }

            public bool IsAdjustmentTotalNull() { return IsNull(_table.AdjustmentTotalColumn); }

            public void SetAdjustmentTotalNull() { this[_table.AdjustmentTotalColumn] = Convert.DBNull; }
        }

        /// <summary>The Balance table.</summary>
        [Serializable]
        public partial class BalanceDataTable : TypedTableBase<BalanceRow>
        {
            /// <summary>
            /// Two string columns, CNNo and DNNo, either of which may be DBNull. No relation or key
            /// links Balance rows to the bill table; each row is just a pair of values.
            /// </summary>
            private DataColumn _columnCNNo;
            private DataColumn _columnDNNo;

            public BalanceDataTable()
            {
                TableName = "Balance";
                _columnCNNo = new DataColumn("CNNo", typeof(string));
                Columns.Add(_columnCNNo);
                _columnDNNo = new DataColumn("DNNo", typeof(string));
                Columns.Add(_columnDNNo);
            }

            protected BalanceDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnCNNo = Columns["CNNo"];
                _columnDNNo = Columns["DNNo"];
            }

            public DataColumn CNNoColumn { get { return _columnCNNo; } }
            public DataColumn DNNoColumn { get { return _columnDNNo; } }

            public int Count { get { return Rows.Count; } }

            public BalanceRow this[int index] { get { return (BalanceRow)Rows[index]; } }

            public BalanceRow NewBalanceRow() { return (BalanceRow)NewRow(); }

            public void AddBalanceRow(BalanceRow row) { Rows.Add(row); }

            public void RemoveBalanceRow(BalanceRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                BalanceDataTable clone = (BalanceDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new BalanceDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BalanceRow(builder); }

            protected override Type GetRowType() { return typeof(BalanceRow); }
        }

        /// <summary>A row of the Balance table.</summary>
        public partial class BalanceRow : DataRow
        {
            private readonly BalanceDataTable _table;

            internal BalanceRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (BalanceDataTable)Table;
            }

            public string CNNo
            {
                // A string cast of DBNull throws, so an unset CNNo must be detected with
                // IsCNNoNull rather than by comparing the result with null.
                get { return (string)this[_table.CNNoColumn]; }
                set { this[_table.CNNoColumn] = value; }
            }

            public bool IsCNNoNull() { return IsNull(_table.CNNoColumn); }

            public void SetCNNoNull() { this[_table.CNNoColumn] = Convert.DBNull; }

            public string DNNo
            {
                // Throws the same way as CNNo when the column is DBNull; use IsDNNoNull first.
                get { return (string)this[_table.DNNoColumn]; }
                set { this[_table.DNNoColumn] = value; }
            }

            public bool IsDNNoNull() { return IsNull(_table.DNNoColumn); }

            public void SetDNNoNull() { this[_table.DNNoColumn] = Convert.DBNull; }
        }

        /// <summary>The Collection table.</summary>
        [Serializable]
        public partial class CollectionDataTable : TypedTableBase<CollectionRow>
        {
            /// <summary>
            /// Same two-column layout as the Adjustment table, but with its own DataColumn objects,
            /// since a column can belong to only one table at a time.
            /// </summary>
            private DataColumn _columnMOPName;
            private DataColumn _columnBaseTender;

            public CollectionDataTable()
            {
                TableName = "Collection";
                // MOPName is column 0 and BaseTender column 1. Both names must match the lookups
                // in InitVars.
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                _columnBaseTender = new DataColumn("BaseTender", typeof(decimal));
                Columns.Add(_columnBaseTender);
            }

            protected CollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnMOPName = Columns["MOPName"];
                _columnBaseTender = Columns["BaseTender"];
            }

            public DataColumn MOPNameColumn { get { return _columnMOPName; } }
            public DataColumn BaseTenderColumn { get { return _columnBaseTender; } }

            public int Count { get { return Rows.Count; } }

            public CollectionRow this[int index] { get { return (CollectionRow)Rows[index]; } }

            public CollectionRow NewCollectionRow() { return (CollectionRow)NewRow(); }

            public void AddCollectionRow(CollectionRow row) { Rows.Add(row); }

            public void RemoveCollectionRow(CollectionRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                CollectionDataTable clone = (CollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new CollectionDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CollectionRow(builder); }

            protected override Type GetRowType() { return typeof(CollectionRow); }
        }

        /// <summary>A row of the Collection table.</summary>
        public partial class CollectionRow : DataRow
        {
            private readonly CollectionDataTable _table;

            internal CollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (CollectionDataTable)Table;
            }

            public string MOPName
            {
                get { return (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            public decimal BaseTender
            {
                // Unboxes to decimal and throws on DBNull, so a collection line without an amount
                // must be checked with IsBaseTenderNull. Zero is an ordinary stored value and is
                // distinct from DBNull.
                get { return (decimal)this[_table.BaseTenderColumn]; }
                set { this[_table.BaseTenderColumn] = value; }
            }

            public bool IsBaseTenderNull() { return IsNull(_table.BaseTenderColumn); }

            public void SetBaseTenderNull() { this[_table.BaseTenderColumn] = Convert.DBNull; }
        }

        /// <summary>The Adjustment table.</summary>
        [Serializable]
        public partial class AdjustmentDataTable : TypedTableBase<AdjustmentRow>
        {
            /// <summary>
            /// Same schema as Collection, kept as a separate table so adjustment lines and
            /// collection lines are stored and counted apart. Count on each table sees only that
            /// table's own rows.
            /// </summary>
            private DataColumn _columnMOPName;
            private DataColumn _columnBaseTender;

            public AdjustmentDataTable()
            {
                TableName = "Adjustment";
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                _columnBaseTender = new DataColumn("BaseTender", typeof(decimal));
                Columns.Add(_columnBaseTender);
            }

            protected AdjustmentDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnMOPName = Columns["MOPName"];
                _columnBaseTender = Columns["BaseTender"];
            }

            public DataColumn MOPNameColumn { get { return _columnMOPName; } }
            public DataColumn BaseTenderColumn { get { return _columnBaseTender; } }

            public int Count { get { return Rows.Count; } }

            public AdjustmentRow this[int index] { get { return (AdjustmentRow)Rows[index]; } }

            public AdjustmentRow NewAdjustmentRow() { return (AdjustmentRow)NewRow(); }

            public void AddAdjustmentRow(AdjustmentRow row) { Rows.Add(row); }

            public void RemoveAdjustmentRow(AdjustmentRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                AdjustmentDataTable clone = (AdjustmentDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AdjustmentDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AdjustmentRow(builder); }

            protected override Type GetRowType() { return typeof(AdjustmentRow); }
        }

        /// <summary>A row of the Adjustment table.</summary>
        public partial class AdjustmentRow : DataRow
        {
            private readonly AdjustmentDataTable _table;

            internal AdjustmentRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AdjustmentDataTable)Table;
            }

            public string MOPName
            {
                get { return (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            public decimal BaseTender
            {
                // Like CollectionRow.BaseTender, this throws when the column is DBNull.
                // SetBaseTenderNull stores DBNull, after which IsBaseTenderNull returns true.
                get { return (decimal)this[_table.BaseTenderColumn]; }
                set { this[_table.BaseTenderColumn] = value; }
            }

            public bool IsBaseTenderNull() { return IsNull(_table.BaseTenderColumn); }

            public void SetBaseTenderNull() { this[_table.BaseTenderColumn] = Convert.DBNull; }
        }

        /// <summary>The v_Report_POSDepRefBillMOP table.</summary>
        [Serializable]
        public partial class v_Report_POSDepRefBillMOPDataTable : TypedTableBase<v_Report_POSDepRefBillMOPRow>
        {

            /// <summary>
            /// Creates a named table with no columns, like v_Customer. Its InitVars and Clone work
            /// the same way, and rows built from it hold no values.
            /// </summary>
            public v_Report_POSDepRefBillMOPDataTable()
            {
                TableName = "v_Report_POSDepRefBillMOP";
            }

            protected v_Report_POSDepRefBillMOPDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_POSDepRefBillMOPRow this[int index] { get { return (v_Report_POSDepRefBillMOPRow)Rows[index]; } }

            public v_Report_POSDepRefBillMOPRow Newv_Report_POSDepRefBillMOPRow() { return (v_Report_POSDepRefBillMOPRow)NewRow(); }

            public void Addv_Report_POSDepRefBillMOPRow(v_Report_POSDepRefBillMOPRow row) { Rows.Add(row); }

            public void Removev_Report_POSDepRefBillMOPRow(v_Report_POSDepRefBillMOPRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_POSDepRefBillMOPDataTable clone = (v_Report_POSDepRefBillMOPDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_POSDepRefBillMOPDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSDepRefBillMOPRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_POSDepRefBillMOPRow); }
        }

        /// <summary>A row of the v_Report_POSDepRefBillMOP table.</summary>
        public partial class v_Report_POSDepRefBillMOPRow : DataRow
        {
            private readonly v_Report_POSDepRefBillMOPDataTable _table;

            internal v_Report_POSDepRefBillMOPRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_POSDepRefBillMOPDataTable)Table;
            }
        }

        /// <summary>The v_LPCard table.</summary>
        [Serializable]
        public partial class v_LPCardDataTable : TypedTableBase<v_LPCardRow>
        {

            /// <summary>
            /// Creates a named table with no columns. Rows built from it hold no values, and its
            /// row class has no typed accessors.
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

            public v_LPCardRow Newv_LPCardRow() { return (v_LPCardRow)NewRow(); }

            public void Addv_LPCardRow(v_LPCardRow row) { Rows.Add(row); }

            public void Removev_LPCardRow(v_LPCardRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_LPCardDataTable clone = (v_LPCardDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_LPCardDataTable(); }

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
            /// Creates a named table with no columns, so v_TerminalRow has no typed accessors and
            /// its InitVars has nothing to rebind.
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

            public v_TerminalRow this[int index] { get { return (v_TerminalRow)Rows[index]; } }

            public v_TerminalRow Newv_TerminalRow() { return (v_TerminalRow)NewRow(); }

            public void Addv_TerminalRow(v_TerminalRow row) { Rows.Add(row); }

            public void Removev_TerminalRow(v_TerminalRow row) { Rows.Remove(row); }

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

        /// <summary>The v_POSOrder table.</summary>
        [Serializable]
        public partial class v_POSOrderDataTable : TypedTableBase<v_POSOrderRow>
        {

            /// <summary>
            /// Creates a named table with no columns. As with the other column-less tables, the
            /// count, indexer, add and remove members still work on its rows.
            /// </summary>
            public v_POSOrderDataTable()
            {
                TableName = "v_POSOrder";
            }

            protected v_POSOrderDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_POSOrderRow this[int index] { get { return (v_POSOrderRow)Rows[index]; } }

            public v_POSOrderRow Newv_POSOrderRow() { return (v_POSOrderRow)NewRow(); }

            public void Addv_POSOrderRow(v_POSOrderRow row) { Rows.Add(row); }

            public void Removev_POSOrderRow(v_POSOrderRow row) { Rows.Remove(row); }

            /// <summary>
            /// Because the constructor defines no columns, the copy carries only the table name and
            /// any columns added to this instance at run time. InitVars has nothing to rebind.
            /// </summary>
            public override DataTable Clone()
            {
                v_POSOrderDataTable clone = (v_POSOrderDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_POSOrderDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSOrderRow(builder); }

            protected override Type GetRowType() { return typeof(v_POSOrderRow); }
        }

        /// <summary>A row of the v_POSOrder table.</summary>
        public partial class v_POSOrderRow : DataRow
        {
            private readonly v_POSOrderDataTable _table;

            internal v_POSOrderRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSOrderDataTable)Table;
            }
        }
    }
}
