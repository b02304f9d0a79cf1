/*
 * Defines a typed DataSet of eight tables describing a settlement day, from non-cash collections
 * and the cash book to terminal sessions, held and pending documents, the mode-of-payment list and
 * audit rows. The constructor creates and registers every table, and ISettlementModel hands out
 * three of them through its members. Only OtherThanCashCollection keeps cached column fields and
 * typed row properties. Values in the other seven tables are read and written through the base
 * DataRow indexer, using the column names set in each constructor. Each table creates its rows
 * through NewRowFromBuilder, so the typed casts in its indexer and New...Row method hold.
 */
using System;
using System.Data;

namespace NPOS.Types.Settlement
{
    /// <summary>
    /// Settlement of a business date: sessions, cash book, collections, held and pending documents, audit data.
    /// </summary>
    [Serializable]
    public partial class SettlementCollection : DataSet
    {
        /// <summary>
        /// One field per table; each is the same instance registered in Tables and returned by the
        /// matching property.
        /// </summary>
        private OtherThanCashCollectionDataTable _tableOtherThanCashCollection;
        private CashBookDataTable _tableCashBook;
        private SettlementSessionsDataTable _tableSettlementSessions;
        private HeldPOSBillsDataTable _tableHeldPOSBills;
        private PendingDeliverySlipDataTable _tablePendingDeliverySlip;
        private HeldDeliverySlipsDataTable _tableHeldDeliverySlips;
        private MOPDataTable _tableMOP;
        private AuditdataDataTable _tableAuditdata;

        /// <summary>
        /// Builds all eight tables with their columns, so a new set has the full schema and no
        /// rows.
        /// </summary>
        public SettlementCollection()
        {
            // DataSetName is used as the root element name when the set is written to or read from
            // XML.
            DataSetName = "SettlementCollection";
            _tableOtherThanCashCollection = new OtherThanCashCollectionDataTable();
            Tables.Add(_tableOtherThanCashCollection);
            _tableCashBook = new CashBookDataTable();
            Tables.Add(_tableCashBook);
            _tableSettlementSessions = new SettlementSessionsDataTable();
            Tables.Add(_tableSettlementSessions);
            _tableHeldPOSBills = new HeldPOSBillsDataTable();
            Tables.Add(_tableHeldPOSBills);
            _tablePendingDeliverySlip = new PendingDeliverySlipDataTable();
            Tables.Add(_tablePendingDeliverySlip);
            _tableHeldDeliverySlips = new HeldDeliverySlipsDataTable();
            Tables.Add(_tableHeldDeliverySlips);
            _tableMOP = new MOPDataTable();
            Tables.Add(_tableMOP);
            _tableAuditdata = new AuditdataDataTable();
            Tables.Add(_tableAuditdata);
        }

        public OtherThanCashCollectionDataTable OtherThanCashCollection { get { return _tableOtherThanCashCollection; } }

        public CashBookDataTable CashBook { get { return _tableCashBook; } }

        public SettlementSessionsDataTable SettlementSessions { get { return _tableSettlementSessions; } }

        public HeldPOSBillsDataTable HeldPOSBills { get { return _tableHeldPOSBills; } }

        public PendingDeliverySlipDataTable PendingDeliverySlip { get { return _tablePendingDeliverySlip; } }

        public HeldDeliverySlipsDataTable HeldDeliverySlips { get { return _tableHeldDeliverySlips; } }

        public MOPDataTable MOP { get { return _tableMOP; } }

        public AuditdataDataTable Auditdata { get { return _tableAuditdata; } }

        /// <summary>
        /// Returns a fresh instance from the constructor instead of a copy: it has the eight tables
        /// and their columns but no rows. Anything added to this set after construction is not
        /// carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new SettlementCollection();
        }

        /// <summary>The OtherThanCashCollection table.</summary>
        [Serializable]
        public partial class OtherThanCashCollectionDataTable : TypedTableBase<OtherThanCashCollectionRow>
        {
            /// <summary>
            /// Only three of the six columns are cached here; Particulars, ForExAmt and Amount are
            /// reached by name in the row class.
            /// </summary>
            private DataColumn _columnMOPId;
            private DataColumn _columnMOPType;
            private DataColumn _columnMOPName;

            /// <summary>
            /// MOPId is declared as a string here, while the MOP table declares MOPId as an int, so
            /// matching rows between the two tables needs a conversion.
            /// </summary>
            public OtherThanCashCollectionDataTable()
            {
                TableName = "OtherThanCashCollection";
                _columnMOPId = new DataColumn("MOPId", typeof(string));
                Columns.Add(_columnMOPId);
                _columnMOPType = new DataColumn("MOPType", typeof(string));
                Columns.Add(_columnMOPType);
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                // These three columns are added by name and not kept in fields, so InitVars has
                // nothing to rebind for them.
                Columns.Add("Particulars", typeof(string));
                Columns.Add("ForExAmt", typeof(decimal));
                Columns.Add("Amount", typeof(decimal));
            }

            /// <summary>
            /// The base restores all six columns from the stream; InitVars then rebinds the three
            /// cached fields.
            /// </summary>
            protected OtherThanCashCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds only the three cached columns; the name-based columns are looked up on every
            /// access and need no rebinding.
            /// </summary>
            internal void InitVars()
            {
                _columnMOPId = Columns["MOPId"];
                _columnMOPType = Columns["MOPType"];
                _columnMOPName = Columns["MOPName"];
            }

            public DataColumn MOPIdColumn { get { return _columnMOPId; } }
            public DataColumn MOPTypeColumn { get { return _columnMOPType; } }
            public DataColumn MOPNameColumn { get { return _columnMOPName; } }

            public int Count { get { return Rows.Count; } }

            public OtherThanCashCollectionRow this[int index] { get { return (OtherThanCashCollectionRow)Rows[index]; } }

            public OtherThanCashCollectionRow NewOtherThanCashCollectionRow() { return (OtherThanCashCollectionRow)NewRow(); }

            public void AddOtherThanCashCollectionRow(OtherThanCashCollectionRow row) { Rows.Add(row); }

            public void RemoveOtherThanCashCollectionRow(OtherThanCashCollectionRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars ties the clone's cached fields to the clone's own columns, so its rows do
            /// not read through the original table.
            /// </summary>
            public override DataTable Clone()
            {
                OtherThanCashCollectionDataTable clone = (OtherThanCashCollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new OtherThanCashCollectionDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OtherThanCashCollectionRow(builder); }

            protected override Type GetRowType() { return typeof(OtherThanCashCollectionRow); }
        }

        /// <summary>A row of the OtherThanCashCollection table.</summary>
        public partial class OtherThanCashCollectionRow : DataRow
        {
            /// <summary>
            /// Owning table, cast once so the MOP accessors reach the cached columns.
            /// </summary>
            private readonly OtherThanCashCollectionDataTable _table;

            internal OtherThanCashCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (OtherThanCashCollectionDataTable)Table;
            }

            /// <summary>
            /// Throws InvalidCastException when the value is DBNull; call IsMOPIdNull first if the
            /// column may be empty.
            /// </summary>
            public string MOPId
            {
                get { return (string)this[_table.MOPIdColumn]; }
                set { this[_table.MOPIdColumn] = value; }
            }

            public bool IsMOPIdNull() { return IsNull(_table.MOPIdColumn); }

            public void SetMOPIdNull() { this[_table.MOPIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Same DBNull rule as MOPId; IsMOPTypeNull guards the read.
            /// </summary>
            public string MOPType
            {
                get { return (string)this[_table.MOPTypeColumn]; }
                set { this[_table.MOPTypeColumn] = value; }
            }

            public bool IsMOPTypeNull() { return IsNull(_table.MOPTypeColumn); }

            public void SetMOPTypeNull() { this[_table.MOPTypeColumn] = Convert.DBNull; }

            public string MOPName
            {
                get { return (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            /// <summary>
            /// Stores DBNull.Value, so IsMOPNameNull returns true afterwards.
            /// </summary>
            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Looked up by column name on every access. A DBNull value makes the cast throw, so
            /// test with the base IsNull("Particulars") when the value may be empty.
            /// </summary>
            public string Particulars
            {
                get { return (string)this["Particulars"]; }
                set { this["Particulars"] = value; }
            }

            /// <summary>
            /// Unboxing DBNull to decimal throws; a new row leaves this column DBNull until it is
            /// set, so assign it before reading.
            /// </summary>
            public decimal ForExAmt
            {
                get { return (decimal)this["ForExAmt"]; }
                set { this["ForExAmt"] = value; }
            }

            /// <summary>
            /// Reading this before it is assigned throws, since new rows start with DBNull in every
            /// column.
            /// </summary>
            public decimal Amount
            {
                get { return (decimal)this["Amount"]; }
                set { this["Amount"] = value; }
            }
        }

        /// <summary>The CashBook table.</summary>
        [Serializable]
        public partial class CashBookDataTable : TypedTableBase<CashBookRow>
        {

            /// <summary>
            /// CashBookRow defines only its table link, so these four values are reached by column
            /// name through the base indexer. The names here are the only keys callers can use.
            /// </summary>
            public CashBookDataTable()
            {
                TableName = "CashBook";
                Columns.Add("Receipt", typeof(string));
                Columns.Add("ReceivedAmount", typeof(decimal));
                Columns.Add("Payment", typeof(string));
                Columns.Add("PaidAmount", typeof(decimal));
            }

            /// <summary>
            /// The base restores the four columns; InitVars is still called so deserialization
            /// follows the same steps as the other tables.
            /// </summary>
            protected CashBookDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because this table caches no columns; Clone and the deserialization
            /// constructor call it all the same.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row a CashBookRow.
            /// </summary>
            public CashBookRow this[int index] { get { return (CashBookRow)Rows[index]; } }

            public CashBookRow NewCashBookRow() { return (CashBookRow)NewRow(); }

            public void AddCashBookRow(CashBookRow row) { Rows.Add(row); }

            public void RemoveCashBookRow(CashBookRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the four columns into a new table from CreateInstance; with no
            /// cached fields, InitVars leaves nothing to rebind.
            /// </summary>
            public override DataTable Clone()
            {
                CashBookDataTable clone = (CashBookDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new CashBookDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CashBookRow(builder); }

            protected override Type GetRowType() { return typeof(CashBookRow); }
        }

        /// <summary>A row of the CashBook table.</summary>
        public partial class CashBookRow : DataRow
        {
            /// <summary>
            /// Owning table kept for parity with the other row classes; nothing in this class reads
            /// it.
            /// </summary>
            private readonly CashBookDataTable _table;

            internal CashBookRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (CashBookDataTable)Table;
            }
        }

        /// <summary>The SettlementSessions table.</summary>
        [Serializable]
        public partial class SettlementSessionsDataTable : TypedTableBase<SettlementSessionsRow>
        {

            /// <summary>
            /// POSSessionId and TerminalId are ints and OpenOn and ClosedOn are DateTimes. Status
            /// and StatusDisplay are two separate strings set independently.
            /// </summary>
            public SettlementSessionsDataTable()
            {
                TableName = "SettlementSessions";
                Columns.Add("POSSessionId", typeof(int));
                Columns.Add("TerminalName", typeof(string));
                Columns.Add("TerminalId", typeof(int));
                Columns.Add("OpenOn", typeof(DateTime));
                Columns.Add("ClosedOn", typeof(DateTime));
                Columns.Add("Status", typeof(string));
                Columns.Add("StatusDisplay", typeof(string));
            }

            protected SettlementSessionsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Restores nothing beyond what the base reads from the stream, as this table has
                // no cached columns.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public SettlementSessionsRow this[int index] { get { return (SettlementSessionsRow)Rows[index]; } }

            public SettlementSessionsRow NewSettlementSessionsRow() { return (SettlementSessionsRow)NewRow(); }

            /// <summary>
            /// The row must come from NewSettlementSessionsRow; Rows.Add throws for a row already
            /// in a table.
            /// </summary>
            public void AddSettlementSessionsRow(SettlementSessionsRow row) { Rows.Add(row); }

            public void RemoveSettlementSessionsRow(SettlementSessionsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The clone gets the seven columns and no rows.
                SettlementSessionsDataTable clone = (SettlementSessionsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new SettlementSessionsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SettlementSessionsRow(builder); }

            protected override Type GetRowType() { return typeof(SettlementSessionsRow); }
        }

        /// <summary>A row of the SettlementSessions table.</summary>
        public partial class SettlementSessionsRow : DataRow
        {
            /// <summary>
            /// Owning table cast once at construction; values are still read by column name.
            /// </summary>
            private readonly SettlementSessionsDataTable _table;

            internal SettlementSessionsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (SettlementSessionsDataTable)Table;
            }
        }

        /// <summary>The HeldPOSBills table.</summary>
        [Serializable]
        public partial class HeldPOSBillsDataTable : TypedTableBase<HeldPOSBillsRow>
        {

            /// <summary>
            /// NetPayable and NetQty are decimals, so both amounts and quantities may hold
            /// fractional values.
            /// </summary>
            public HeldPOSBillsDataTable()
            {
                TableName = "HeldPOSBills";
                Columns.Add("POSBillHoldId", typeof(int));
                Columns.Add("HeldBillDate", typeof(DateTime));
                Columns.Add("TerminalId", typeof(int));
                Columns.Add("TerminalName", typeof(string));
                Columns.Add("NetPayable", typeof(decimal));
                Columns.Add("NetQty", typeof(decimal));
            }

            protected HeldPOSBillsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts rows in every state, including Deleted rows not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public HeldPOSBillsRow this[int index] { get { return (HeldPOSBillsRow)Rows[index]; } }

            public HeldPOSBillsRow NewHeldPOSBillsRow() { return (HeldPOSBillsRow)NewRow(); }

            public void AddHeldPOSBillsRow(HeldPOSBillsRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove drops the row outright rather than marking it Deleted.
            /// </summary>
            public void RemoveHeldPOSBillsRow(HeldPOSBillsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                HeldPOSBillsDataTable clone = (HeldPOSBillsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new HeldPOSBillsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new HeldPOSBillsRow(builder); }

            protected override Type GetRowType() { return typeof(HeldPOSBillsRow); }
        }

        /// <summary>A row of the HeldPOSBills table.</summary>
        public partial class HeldPOSBillsRow : DataRow
        {
            /// <summary>
            /// Owning table cast at construction; the row's columns are reached through the base
            /// indexer by name.
            /// </summary>
            private readonly HeldPOSBillsDataTable _table;

            internal HeldPOSBillsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (HeldPOSBillsDataTable)Table;
            }
        }

        /// <summary>The PendingDeliverySlip table.</summary>
        [Serializable]
        public partial class PendingDeliverySlipDataTable : TypedTableBase<PendingDeliverySlipRow>
        {

            /// <summary>
            /// SlipNo is a string key here, while HeldDeliverySlips uses an int DeliverySlipHoldId,
            /// so the two slip tables cannot be matched on a shared id column.
            /// </summary>
            public PendingDeliverySlipDataTable()
            {
                TableName = "PendingDeliverySlip";
                Columns.Add("SlipNo", typeof(string));
                Columns.Add("TerminalId", typeof(int));
                Columns.Add("TerminalName", typeof(string));
                Columns.Add("NetQty", typeof(decimal));
                Columns.Add("DSNetAmt", typeof(decimal));
                Columns.Add("StockPointName", typeof(string));
            }

            protected PendingDeliverySlipDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public PendingDeliverySlipRow this[int index] { get { return (PendingDeliverySlipRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached and every column is DBNull until set and added with
            /// AddPendingDeliverySlipRow.
            /// </summary>
            public PendingDeliverySlipRow NewPendingDeliverySlipRow() { return (PendingDeliverySlipRow)NewRow(); }

            public void AddPendingDeliverySlipRow(PendingDeliverySlipRow row) { Rows.Add(row); }

            public void RemovePendingDeliverySlipRow(PendingDeliverySlipRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone builds the copy through CreateInstance, so it is a
                // PendingDeliverySlipDataTable with the six columns and no rows.
                PendingDeliverySlipDataTable clone = (PendingDeliverySlipDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new PendingDeliverySlipDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PendingDeliverySlipRow(builder); }

            protected override Type GetRowType() { return typeof(PendingDeliverySlipRow); }
        }

        /// <summary>A row of the PendingDeliverySlip table.</summary>
        public partial class PendingDeliverySlipRow : DataRow
        {
            private readonly PendingDeliverySlipDataTable _table;

            internal PendingDeliverySlipRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (PendingDeliverySlipDataTable)Table;
            }
        }

        /// <summary>The HeldDeliverySlips table.</summary>
        [Serializable]
        public partial class HeldDeliverySlipsDataTable : TypedTableBase<HeldDeliverySlipsRow>
        {

            /// <summary>
            /// Carries both StockPointId and StockPointName, while PendingDeliverySlip has only
            /// StockPointName.
            /// </summary>
            public HeldDeliverySlipsDataTable()
            {
                TableName = "HeldDeliverySlips";
                Columns.Add("DeliverySlipHoldId", typeof(int));
                Columns.Add("SlipDate", typeof(DateTime));
                Columns.Add("TerminalId", typeof(int));
                Columns.Add("TerminalName", typeof(string));
                Columns.Add("NetQty", typeof(decimal));
                Columns.Add("DSNetAmt", typeof(decimal));
                Columns.Add("StockPointId", typeof(int));
                Columns.Add("StockPointName", typeof(string));
            }

            protected HeldDeliverySlipsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public HeldDeliverySlipsRow this[int index] { get { return (HeldDeliverySlipsRow)Rows[index]; } }

            public HeldDeliverySlipsRow NewHeldDeliverySlipsRow() { return (HeldDeliverySlipsRow)NewRow(); }

            /// <summary>
            /// Only rows from NewHeldDeliverySlipsRow belong here; a row held by another table
            /// makes Rows.Add throw.
            /// </summary>
            public void AddHeldDeliverySlipsRow(HeldDeliverySlipsRow row) { Rows.Add(row); }

            public void RemoveHeldDeliverySlipsRow(HeldDeliverySlipsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                HeldDeliverySlipsDataTable clone = (HeldDeliverySlipsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new HeldDeliverySlipsDataTable(); }

            /// <summary>
            /// Every row of this table is created here as a HeldDeliverySlipsRow, so the typed
            /// indexer cast holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new HeldDeliverySlipsRow(builder); }

            protected override Type GetRowType() { return typeof(HeldDeliverySlipsRow); }
        }

        /// <summary>A row of the HeldDeliverySlips table.</summary>
        public partial class HeldDeliverySlipsRow : DataRow
        {
            private readonly HeldDeliverySlipsDataTable _table;

            internal HeldDeliverySlipsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (HeldDeliverySlipsDataTable)Table;
            }
        }

        /// <summary>The MOP table.</summary>
        [Serializable]
        public partial class MOPDataTable : TypedTableBase<MOPRow>
        {

            /// <summary>
            /// IsBaseCurrency is declared as an int, not a bool, so a read through the indexer
            /// unboxes to int. DisplayOrder is also an int.
            /// </summary>
            public MOPDataTable()
            {
                TableName = "MOP";
                Columns.Add("MOPId", typeof(int));
                Columns.Add("MOPName", typeof(string));
                Columns.Add("Type", typeof(string));
                Columns.Add("IsBaseCurrency", typeof(int));
                Columns.Add("DisplayOrder", typeof(int));
            }

            protected MOPDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws for an index outside Rows, as the base row collection does.
            /// </summary>
            public MOPRow this[int index] { get { return (MOPRow)Rows[index]; } }

            public MOPRow NewMOPRow() { return (MOPRow)NewRow(); }

            public void AddMOPRow(MOPRow row) { Rows.Add(row); }

            public void RemoveMOPRow(MOPRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The clone keeps the five columns and their types, including the int MOPId, but
                // no rows.
                MOPDataTable clone = (MOPDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new MOPDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MOPRow(builder); }

            protected override Type GetRowType() { return typeof(MOPRow); }
        }

        /// <summary>A row of the MOP table.</summary>
        public partial class MOPRow : DataRow
        {
            private readonly MOPDataTable _table;

            internal MOPRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (MOPDataTable)Table;
            }
        }

        /// <summary>The Auditdata table.</summary>
        [Serializable]
        public partial class AuditdataDataTable : TypedTableBase<AuditdataRow>
        {

            /// <summary>
            /// Value is a string column for every audit entry, so numbers or dates stored in it
            /// arrive as text. POSStlmId is an int, the same type as the settlementId argument of
            /// ViewAuditData.
            /// </summary>
            public AuditdataDataTable()
            {
                TableName = "Auditdata";
                Columns.Add("POSStlmId", typeof(int));
                Columns.Add("AuditType", typeof(string));
                Columns.Add("Description", typeof(string));
                Columns.Add("Value", typeof(string));
            }

            protected AuditdataDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Same as Rows.Count; an empty table returns zero.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public AuditdataRow this[int index] { get { return (AuditdataRow)Rows[index]; } }

            public AuditdataRow NewAuditdataRow() { return (AuditdataRow)NewRow(); }

            public void AddAuditdataRow(AuditdataRow row) { Rows.Add(row); }

            public void RemoveAuditdataRow(AuditdataRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the four columns into a new AuditdataDataTable from
            /// CreateInstance; no rows are copied.
            /// </summary>
            public override DataTable Clone()
            {
                AuditdataDataTable clone = (AuditdataDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AuditdataDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AuditdataRow(builder); }

            protected override Type GetRowType() { return typeof(AuditdataRow); }
        }

        /// <summary>A row of the Auditdata table.</summary>
        public partial class AuditdataRow : DataRow
        {
            /// <summary>
            /// Owning table cast once at construction; audit values are read by column name through
            /// the base indexer.
            /// </summary>
            private readonly AuditdataDataTable _table;

            internal AuditdataRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AuditdataDataTable)Table;
            }
        }
    }
}
