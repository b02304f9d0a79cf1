/*
 * Typed ADO.NET DataSet for a POS bill printout, made of eight typed tables from the
 * v_POSBillPrint header through v_BillWiseTaxSummary. The DataSet constructor builds every table
 * and adds it to Tables in declaration order, and each table property returns that same instance.
 * Each table follows one pattern: its public constructor creates typed columns and keeps them in
 * fields, InitVars re-binds those fields by name after deserialization or Clone, and its row class
 * reads and writes cells through those fields with casts. Rows are made with NewXRow, filled, then
 * passed to AddXRow; unset cells stay DBNull, so check IsXNull before calling a getter.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.POS
{
    /// <summary>
    /// Data of one printed POS bill: header, items, payments, customer, card, tax summary and the currency symbol.
    /// </summary>
    [Serializable]
    public partial class POSDefaultInvoiceData : DataSet
    {
        /// <summary>
        /// These eight fields are assigned in the constructor, each to the table it adds to Tables,
        /// so the read-only properties below and a lookup through Tables by table name hand back
        /// the same object.
        /// </summary>
        private v_POSBillPrintDataTable _tablev_POSBillPrint;
        private v_LPCardDataTable _tablev_LPCard;
        private v_LPRedemptionTokenDataTable _tablev_LPRedemptionToken;
        private v_POSBillItemPrintDataTable _tablev_POSBillItemPrint;
        private v_POSBillMOPPrintDataTable _tablev_POSBillMOPPrint;
        private v_CustomerDataTable _tablev_Customer;
        private dtAppSettingDataTable _tabledtAppSetting;
        private v_BillWiseTaxSummaryDataTable _tablev_BillWiseTaxSummary;

        /// <summary>
        /// Builds the whole schema eagerly: after construction Tables.Count is 8, with Tables[0]
        /// being v_POSBillPrint and Tables[7] being v_BillWiseTaxSummary, following the Add order
        /// below. This constructor adds no DataRelation or constraint, so nothing here ties rows of
        /// one table to rows of another; the shared id columns are plain values.
        /// </summary>
        public POSDefaultInvoiceData()
        {
            // WriteXml uses DataSetName as the root element name, so changing this string changes
            // the XML this set produces.
            DataSetName = "POSDefaultInvoiceData";
            _tablev_POSBillPrint = new v_POSBillPrintDataTable();
            // Tables.Add throws on a second table with the same TableName, so each nested table
            // class must keep its own distinct name.
            Tables.Add(_tablev_POSBillPrint);
            _tablev_LPCard = new v_LPCardDataTable();
            Tables.Add(_tablev_LPCard);
            _tablev_LPRedemptionToken = new v_LPRedemptionTokenDataTable();
            Tables.Add(_tablev_LPRedemptionToken);
            _tablev_POSBillItemPrint = new v_POSBillItemPrintDataTable();
            Tables.Add(_tablev_POSBillItemPrint);
            _tablev_POSBillMOPPrint = new v_POSBillMOPPrintDataTable();
            Tables.Add(_tablev_POSBillMOPPrint);
            _tablev_Customer = new v_CustomerDataTable();
            Tables.Add(_tablev_Customer);
            _tabledtAppSetting = new dtAppSettingDataTable();
            Tables.Add(_tabledtAppSetting);
            _tablev_BillWiseTaxSummary = new v_BillWiseTaxSummaryDataTable();
            Tables.Add(_tablev_BillWiseTaxSummary);
        }

        /// <summary>
        /// Returns the cached field rather than searching Tables, so the reference stays the same
        /// object even if the table were later removed from Tables.
        /// </summary>
        public v_POSBillPrintDataTable v_POSBillPrint { get { return _tablev_POSBillPrint; } }

        public v_LPCardDataTable v_LPCard { get { return _tablev_LPCard; } }

        public v_LPRedemptionTokenDataTable v_LPRedemptionToken { get { return _tablev_LPRedemptionToken; } }

        public v_POSBillItemPrintDataTable v_POSBillItemPrint { get { return _tablev_POSBillItemPrint; } }

        public v_POSBillMOPPrintDataTable v_POSBillMOPPrint { get { return _tablev_POSBillMOPPrint; } }

        public v_CustomerDataTable v_Customer { get { return _tablev_Customer; } }

        public dtAppSettingDataTable dtAppSetting { get { return _tabledtAppSetting; } }

        public v_BillWiseTaxSummaryDataTable v_BillWiseTaxSummary { get { return _tablev_BillWiseTaxSummary; } }

        /// <summary>
        /// Returns a new instance built by the constructor, so the copy has the same eight tables
        /// with no rows; columns or tables added to this instance after construction are not part
        /// of the copy.
        /// </summary>
        public override DataSet Clone()
        {
            return new POSDefaultInvoiceData();
        }

        /// <summary>The v_POSBillPrint table.</summary>
        [Serializable]
        public partial class v_POSBillPrintDataTable : TypedTableBase<v_POSBillPrintRow>
        {
            /// <summary>
            /// Column fields used by every row accessor; the public constructor sets them when it
            /// creates the columns, and InitVars sets them on the paths where that constructor does
            /// not run.
            /// </summary>
            private DataColumn _columnPOSBillId;
            private DataColumn _columnBillNo;
            private DataColumn _columnCNNo;
            private DataColumn _columnCreatedBy;
            private DataColumn _columnCreatedOn;
            private DataColumn _columnCustomerId;
            private DataColumn _columnLPCardNo;
            private DataColumn _columnSaleAmt;
            private DataColumn _columnDiscountAmt;
            private DataColumn _columnTaxAmt;
            private DataColumn _columnReturnAmt;
            private DataColumn _columnRoundOff;
            private DataColumn _columnNetAmt;
            private DataColumn _columnNetPayable;

            /// <summary>
            /// Creates the fourteen header columns, and their ordinals 0 to 13 follow this order.
            /// None gets a DefaultValue and DataColumn allows DBNull by default, so a row from
            /// Newv_POSBillPrintRow starts with all fourteen cells DBNull.
            /// </summary>
            public v_POSBillPrintDataTable()
            {
                TableName = "v_POSBillPrint";
                // POSBillId is an int here, the same name and type used by v_POSBillItemPrint and
                // v_POSBillMOPPrint.
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                _columnBillNo = new DataColumn("BillNo", typeof(string));
                Columns.Add(_columnBillNo);
                _columnCNNo = new DataColumn("CNNo", typeof(string));
                Columns.Add(_columnCNNo);
                _columnCreatedBy = new DataColumn("CreatedBy", typeof(string));
                Columns.Add(_columnCreatedBy);
                _columnCreatedOn = new DataColumn("CreatedOn", typeof(DateTime));
                Columns.Add(_columnCreatedOn);
                // CustomerId is stored as a string, matching the string CustomerId column of
                // v_Customer.
                _columnCustomerId = new DataColumn("CustomerId", typeof(string));
                Columns.Add(_columnCustomerId);
                _columnLPCardNo = new DataColumn("LPCardNo", typeof(string));
                Columns.Add(_columnLPCardNo);
                // The amount columns use decimal, so values keep exact base-10 digits: 0.1m plus
                // 0.2m stores exactly 0.3m.
                _columnSaleAmt = new DataColumn("SaleAmt", typeof(decimal));
                Columns.Add(_columnSaleAmt);
                _columnDiscountAmt = new DataColumn("DiscountAmt", typeof(decimal));
                Columns.Add(_columnDiscountAmt);
                _columnTaxAmt = new DataColumn("TaxAmt", typeof(decimal));
                Columns.Add(_columnTaxAmt);
                _columnReturnAmt = new DataColumn("ReturnAmt", typeof(decimal));
                Columns.Add(_columnReturnAmt);
                _columnRoundOff = new DataColumn("RoundOff", typeof(decimal));
                Columns.Add(_columnRoundOff);
                _columnNetAmt = new DataColumn("NetAmt", typeof(decimal));
                Columns.Add(_columnNetAmt);
                _columnNetPayable = new DataColumn("NetPayable", typeof(decimal));
                Columns.Add(_columnNetPayable);
            }

            /// <summary>
            /// Deserialization constructor: the base restores the columns from the serialized data
            /// without running the public constructor, so every column field is null until InitVars
            /// binds it by name.
            /// </summary>
            protected v_POSBillPrintDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Each lookup uses the column name given in the public constructor;
            /// DataColumnCollection returns null for an unknown name instead of throwing, so a
            /// mismatched name here leaves that field null and breaks only the accessors that use
            /// it.
            /// </summary>
            internal void InitVars()
            {
                _columnPOSBillId = Columns["POSBillId"];
                _columnBillNo = Columns["BillNo"];
                _columnCNNo = Columns["CNNo"];
                _columnCreatedBy = Columns["CreatedBy"];
                _columnCreatedOn = Columns["CreatedOn"];
                _columnCustomerId = Columns["CustomerId"];
                _columnLPCardNo = Columns["LPCardNo"];
                _columnSaleAmt = Columns["SaleAmt"];
                _columnDiscountAmt = Columns["DiscountAmt"];
                _columnTaxAmt = Columns["TaxAmt"];
                _columnReturnAmt = Columns["ReturnAmt"];
                _columnRoundOff = Columns["RoundOff"];
                _columnNetAmt = Columns["NetAmt"];
                _columnNetPayable = Columns["NetPayable"];
            }

            /// <summary>
            /// Every v_POSBillPrintRow property goes through these accessors, and callers can use
            /// them wherever a DataColumn is needed, such as Compute expressions or DataView
            /// sorting.
            /// </summary>
            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn BillNoColumn { get { return _columnBillNo; } }
            public DataColumn CNNoColumn { get { return _columnCNNo; } }
            public DataColumn CreatedByColumn { get { return _columnCreatedBy; } }
            public DataColumn CreatedOnColumn { get { return _columnCreatedOn; } }
            public DataColumn CustomerIdColumn { get { return _columnCustomerId; } }
            public DataColumn LPCardNoColumn { get { return _columnLPCardNo; } }
            public DataColumn SaleAmtColumn { get { return _columnSaleAmt; } }
            public DataColumn DiscountAmtColumn { get { return _columnDiscountAmt; } }
            public DataColumn TaxAmtColumn { get { return _columnTaxAmt; } }
            public DataColumn ReturnAmtColumn { get { return _columnReturnAmt; } }
            public DataColumn RoundOffColumn { get { return _columnRoundOff; } }
            public DataColumn NetAmtColumn { get { return _columnNetAmt; } }
            public DataColumn NetPayableColumn { get { return _columnNetPayable; } }

            /// <summary>
            /// Equals Rows.Count, which still counts rows marked Deleted until AcceptChanges: add
            /// three rows, call AcceptChanges, delete one, and Count stays 3 until the next
            /// AcceptChanges.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The index must lie in 0 to Count-1; the cast holds because NewRowFromBuilder makes
            /// every row of this table a v_POSBillPrintRow.
            /// </summary>
            public v_POSBillPrintRow this[int index] { get { return (v_POSBillPrintRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached: it is not in Rows and Count does not change until it is
            /// passed to Addv_POSBillPrintRow.
            /// </summary>
            public v_POSBillPrintRow Newv_POSBillPrintRow() { return (v_POSBillPrintRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws for a row that already belongs to a table, this one included, so
            /// each new row can be added once.
            /// </summary>
            public void Addv_POSBillPrintRow(v_POSBillPrintRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out of the collection at once, unlike row.Delete(), which
            /// leaves it in Rows marked Deleted until AcceptChanges.
            /// </summary>
            public void Removev_POSBillPrintRow(v_POSBillPrintRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone creates the copy through CreateInstance and copies the schema but no
            /// rows; InitVars then points the copy's column fields at its own columns, so its rows
            /// do not read this table's DataColumn objects.
            /// </summary>
            public override DataTable Clone()
            {
                v_POSBillPrintDataTable clone = (v_POSBillPrintDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// The base calls this whenever it needs a new table of this type, as in Clone, which
            /// is why the cast in Clone succeeds.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_POSBillPrintDataTable(); }

            /// <summary>
            /// NewRow and row loading create rows through this hook, so returning the typed row
            /// here is what makes the casts in the indexer and Newv_POSBillPrintRow valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSBillPrintRow(builder); }

            /// <summary>
            /// Tells the base which row class this table holds; it has to agree with the type
            /// NewRowFromBuilder returns.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_POSBillPrintRow); }
        }

        /// <summary>A row of the v_POSBillPrint table.</summary>
        public partial class v_POSBillPrintRow : DataRow
        {
            /// <summary>
            /// Captured once from Table when the row is built; the cast means this row class can
            /// only be created by a v_POSBillPrintDataTable.
            /// </summary>
            private readonly v_POSBillPrintDataTable _table;

            internal v_POSBillPrintRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSBillPrintDataTable)Table;
            }

            /// <summary>
            /// Each typed getter unboxes the cell directly, so reading a DBNull cell throws
            /// InvalidCastException; call IsPOSBillIdNull first when the value may be missing.
            /// </summary>
            public int POSBillId
            {
                get { return (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            /// <summary>
            /// True for a DBNull cell, which is the state of every cell on a row fresh from
            /// Newv_POSBillPrintRow.
            /// </summary>
            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value; the int setter cannot take null, so this method is
            /// how a caller empties the cell.
            /// </summary>
            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }

            /// <summary>
            /// The string getter casts as well, so a DBNull BillNo throws instead of returning
            /// null; IsBillNoNull is how a caller tells the cases apart.
            /// </summary>
            public string BillNo
            {
                get { return (string)this[_table.BillNoColumn]; }
                set { this[_table.BillNoColumn] = value; }
            }

            public bool IsBillNoNull() { return IsNull(_table.BillNoColumn); }

            public void SetBillNoNull() { this[_table.BillNoColumn] = Convert.DBNull; }

            /// <summary>
            /// CNNo has no constraint tying it to BillNo; either may be DBNull on its own.
            /// </summary>
            public string CNNo
            {
                get { return (string)this[_table.CNNoColumn]; }
                set { this[_table.CNNoColumn] = value; }
            }

            public bool IsCNNoNull() { return IsNull(_table.CNNoColumn); }

            public void SetCNNoNull() { this[_table.CNNoColumn] = Convert.DBNull; }

            public string CreatedBy
            {
                get { return (string)this[_table.CreatedByColumn]; }
                set { this[_table.CreatedByColumn] = value; }
            }

            public bool IsCreatedByNull() { return IsNull(_table.CreatedByColumn); }

            public void SetCreatedByNull() { this[_table.CreatedByColumn] = Convert.DBNull; }

            /// <summary>
            /// Reading a DBNull CreatedOn throws like the other getters; no fallback date is
            /// supplied here.
            /// </summary>
            public DateTime CreatedOn
            {
                get { return (DateTime)this[_table.CreatedOnColumn]; }
                set { this[_table.CreatedOnColumn] = value; }
            }

            public bool IsCreatedOnNull() { return IsNull(_table.CreatedOnColumn); }

            public void SetCreatedOnNull() { this[_table.CreatedOnColumn] = Convert.DBNull; }

            public string CustomerId
            {
                get { return (string)this[_table.CustomerIdColumn]; }
                set { this[_table.CustomerIdColumn] = value; }
            }

            public bool IsCustomerIdNull() { return IsNull(_table.CustomerIdColumn); }

            public void SetCustomerIdNull() { this[_table.CustomerIdColumn] = Convert.DBNull; }

            /// <summary>
            /// LPCardNo is a string column of this header, separate from the CardNo column of
            /// v_LPCard.
            /// </summary>
            public string LPCardNo
            {
                get { return (string)this[_table.LPCardNoColumn]; }
                set { this[_table.LPCardNoColumn] = value; }
            }

            public bool IsLPCardNoNull() { return IsNull(_table.LPCardNoColumn); }

            public void SetLPCardNoNull() { this[_table.LPCardNoColumn] = Convert.DBNull; }

            /// <summary>
            /// The decimal getters unbox the cell, so a DBNull amount throws InvalidCastException
            /// rather than reading as 0; test IsSaleAmtNull first.
            /// </summary>
            public decimal SaleAmt
            {
                get { return (decimal)this[_table.SaleAmtColumn]; }
                set { this[_table.SaleAmtColumn] = value; }
            }

            public bool IsSaleAmtNull() { return IsNull(_table.SaleAmtColumn); }

            public void SetSaleAmtNull() { this[_table.SaleAmtColumn] = Convert.DBNull; }

            public decimal DiscountAmt
            {
                get { return (decimal)this[_table.DiscountAmtColumn]; }
                set { this[_table.DiscountAmtColumn] = value; }
            }

            public bool IsDiscountAmtNull() { return IsNull(_table.DiscountAmtColumn); }

            public void SetDiscountAmtNull() { this[_table.DiscountAmtColumn] = Convert.DBNull; }

            public decimal TaxAmt
            {
                get { return (decimal)this[_table.TaxAmtColumn]; }
                set { this[_table.TaxAmtColumn] = value; }
            }

            public bool IsTaxAmtNull() { return IsNull(_table.TaxAmtColumn); }

            public void SetTaxAmtNull() { this[_table.TaxAmtColumn] = Convert.DBNull; }

            public decimal ReturnAmt
            {
                get { return (decimal)this[_table.ReturnAmtColumn]; }
                set { this[_table.ReturnAmtColumn] = value; }
            }

            public bool IsReturnAmtNull() { return IsNull(_table.ReturnAmtColumn); }

            public void SetReturnAmtNull() { this[_table.ReturnAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// RoundOff is a plain decimal cell like the other amounts; this class computes nothing
            /// from the amount columns and does not check that they add up.
            /// </summary>
            public decimal RoundOff
            {
                get { return (decimal)this[_table.RoundOffColumn]; }
                set { this[_table.RoundOffColumn] = value; }
            }

            public bool IsRoundOffNull() { return IsNull(_table.RoundOffColumn); }

            public void SetRoundOffNull() { this[_table.RoundOffColumn] = Convert.DBNull; }

            public decimal NetAmt
            {
                get { return (decimal)this[_table.NetAmtColumn]; }
                set { this[_table.NetAmtColumn] = value; }
            }

            public bool IsNetAmtNull() { return IsNull(_table.NetAmtColumn); }

            public void SetNetAmtNull() { this[_table.NetAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// NetPayable is stored as given; nothing in this row derives it from the other
            /// amounts.
            /// </summary>
            public decimal NetPayable
            {
                get { return (decimal)this[_table.NetPayableColumn]; }
                set { this[_table.NetPayableColumn] = value; }
            }

            public bool IsNetPayableNull() { return IsNull(_table.NetPayableColumn); }

            public void SetNetPayableNull() { this[_table.NetPayableColumn] = Convert.DBNull; }
        }

        /// <summary>The v_LPCard table.</summary>
        [Serializable]
        public partial class v_LPCardDataTable : TypedTableBase<v_LPCardRow>
        {
            /// <summary>
            /// Only column of this table; nothing here limits the table to a single row.
            /// </summary>
            private DataColumn _columnCardNo;

            /// <summary>
            /// Creates the one CardNo string column, so the table's only ordinal, 0, is CardNo.
            /// </summary>
            public v_LPCardDataTable()
            {
                TableName = "v_LPCard";
                _columnCardNo = new DataColumn("CardNo", typeof(string));
                Columns.Add(_columnCardNo);
            }

            /// <summary>
            /// Deserialization path: the base rebuilds the columns from the data, and InitVars is
            /// needed because _columnCardNo was never assigned on this path.
            /// </summary>
            protected v_LPCardDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Binds the field by the name CardNo, which must stay the same as in the public
            /// constructor or the field becomes null.
            /// </summary>
            internal void InitVars()
            {
                _columnCardNo = Columns["CardNo"];
            }

            public DataColumn CardNoColumn { get { return _columnCardNo; } }

            /// <summary>
            /// Includes rows marked Deleted until AcceptChanges, as in the header table.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder returns v_LPCardRow for every row of this
            /// table.
            /// </summary>
            public v_LPCardRow this[int index] { get { return (v_LPCardRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row whose CardNo is DBNull until set.
            /// </summary>
            public v_LPCardRow Newv_LPCardRow() { return (v_LPCardRow)NewRow(); }

            /// <summary>
            /// Throws for a row that is already in this or another table.
            /// </summary>
            public void Addv_LPCardRow(v_LPCardRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright instead of marking it Deleted.
            /// </summary>
            public void Removev_LPCardRow(v_LPCardRow row) { Rows.Remove(row); }

            /// <summary>
            /// Without InitVars the copy's _columnCardNo would not be bound to the copy's own
            /// CardNo column.
            /// </summary>
            public override DataTable Clone()
            {
                v_LPCardDataTable clone = (v_LPCardDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base create a table of this exact type, which the cast in Clone relies on.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_LPCardDataTable(); }

            /// <summary>
            /// Makes every row of this table a v_LPCardRow, so the casts in the indexer and
            /// Newv_LPCardRow hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_LPCardRow(builder); }

            protected override Type GetRowType() { return typeof(v_LPCardRow); }
        }

        /// <summary>A row of the v_LPCard table.</summary>
        public partial class v_LPCardRow : DataRow
        {
            /// <summary>
            /// Captured from Table at construction; only a v_LPCardDataTable can build this row.
            /// </summary>
            private readonly v_LPCardDataTable _table;

            internal v_LPCardRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_LPCardDataTable)Table;
            }

            /// <summary>
            /// Reading a DBNull CardNo throws InvalidCastException; IsCardNoNull guards it.
            /// </summary>
            public string CardNo
            {
                get { return (string)this[_table.CardNoColumn]; }
                set { this[_table.CardNoColumn] = value; }
            }

            public bool IsCardNoNull() { return IsNull(_table.CardNoColumn); }

            /// <summary>
            /// Stores DBNull.Value, putting the row back in the same state as a fresh one.
            /// </summary>
            public void SetCardNoNull() { this[_table.CardNoColumn] = Convert.DBNull; }
        }

        /// <summary>The v_LPRedemptionToken table.</summary>
        [Serializable]
        public partial class v_LPRedemptionTokenDataTable : TypedTableBase<v_LPRedemptionTokenRow>
        {
            /// <summary>
            /// Single column; the redemption token id is held as a string, not an int.
            /// </summary>
            private DataColumn _columnLPRedemptionTokenId;

            /// <summary>
            /// Creates the LPRedemptionTokenId string column at ordinal 0.
            /// </summary>
            public v_LPRedemptionTokenDataTable()
            {
                TableName = "v_LPRedemptionToken";
                _columnLPRedemptionTokenId = new DataColumn("LPRedemptionTokenId", typeof(string));
                Columns.Add(_columnLPRedemptionTokenId);
            }

            /// <summary>
            /// Base restores the serialized columns; InitVars then fills the column field, which
            /// this path leaves null otherwise.
            /// </summary>
            protected v_LPRedemptionTokenDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Name-based lookup that has to match the column name created in the public
            /// constructor.
            /// </summary>
            internal void InitVars()
            {
                _columnLPRedemptionTokenId = Columns["LPRedemptionTokenId"];
            }

            public DataColumn LPRedemptionTokenIdColumn { get { return _columnLPRedemptionTokenId; } }

            /// <summary>
            /// Counts rows in any state, including Deleted ones not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Valid for 0 to Count-1; the cast relies on NewRowFromBuilder.
            /// </summary>
            public v_LPRedemptionTokenRow this[int index] { get { return (v_LPRedemptionTokenRow)Rows[index]; } }

            /// <summary>
            /// New rows start detached with a DBNull id.
            /// </summary>
            public v_LPRedemptionTokenRow Newv_LPRedemptionTokenRow() { return (v_LPRedemptionTokenRow)NewRow(); }

            /// <summary>
            /// A row can join only one table, once.
            /// </summary>
            public void Addv_LPRedemptionTokenRow(v_LPRedemptionTokenRow row) { Rows.Add(row); }

            /// <summary>
            /// Drops the row with no Deleted state left behind.
            /// </summary>
            public void Removev_LPRedemptionTokenRow(v_LPRedemptionTokenRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy gets this schema without rows, and InitVars binds its field to its own
            /// column.
            /// </summary>
            public override DataTable Clone()
            {
                v_LPRedemptionTokenDataTable clone = (v_LPRedemptionTokenDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Supplies the instance the base clones into, so the copy has this exact type.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_LPRedemptionTokenDataTable(); }

            /// <summary>
            /// Builds the typed row the base uses for every row of this table.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_LPRedemptionTokenRow(builder); }

            /// <summary>
            /// Must name the same row type NewRowFromBuilder creates.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_LPRedemptionTokenRow); }
        }

        /// <summary>A row of the v_LPRedemptionToken table.</summary>
        public partial class v_LPRedemptionTokenRow : DataRow
        {
            /// <summary>
            /// Cast from Table at construction, so this row only belongs to a
            /// v_LPRedemptionTokenDataTable.
            /// </summary>
            private readonly v_LPRedemptionTokenDataTable _table;

            internal v_LPRedemptionTokenRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_LPRedemptionTokenDataTable)Table;
            }

            /// <summary>
            /// A DBNull id throws on read, so callers check IsLPRedemptionTokenIdNull first.
            /// </summary>
            public string LPRedemptionTokenId
            {
                get { return (string)this[_table.LPRedemptionTokenIdColumn]; }
                set { this[_table.LPRedemptionTokenIdColumn] = value; }
            }

            public bool IsLPRedemptionTokenIdNull() { return IsNull(_table.LPRedemptionTokenIdColumn); }

            public void SetLPRedemptionTokenIdNull() { this[_table.LPRedemptionTokenIdColumn] = Convert.DBNull; }
        }

        /// <summary>The v_POSBillItemPrint table.</summary>
        [Serializable]
        public partial class v_POSBillItemPrintDataTable : TypedTableBase<v_POSBillItemPrintRow>
        {
            /// <summary>
            /// Fifteen column fields; TaxAmt and NetAmt share names with header columns but are
            /// separate DataColumn objects owned by this table.
            /// </summary>
            private DataColumn _columnPOSBillId;
            private DataColumn _columnBarcode;
            private DataColumn _columnItemName;
            private DataColumn _columnDepartment;
            private DataColumn _columnCat2;
            private DataColumn _columnQty;
            private DataColumn _columnRSP;
            private DataColumn _columnIPP;
            private DataColumn _columnIPA;
            private DataColumn _columnIDiscountFactor;
            private DataColumn _columnIDiscountAmt;
            private DataColumn _columnMDiscountFactor;
            private DataColumn _columnMDiscountAmt;
            private DataColumn _columnTaxAmt;
            private DataColumn _columnNetAmt;

            /// <summary>
            /// Creates fifteen columns at ordinals 0 to 14 in this order; none has a default, so
            /// every cell of a new row is DBNull.
            /// </summary>
            public v_POSBillItemPrintDataTable()
            {
                TableName = "v_POSBillItemPrint";
                // POSBillId matches the header table's column in name and int type; no relation
                // enforces a match.
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnCat2 = new DataColumn("Cat2", typeof(string));
                Columns.Add(_columnCat2);
                // Qty is decimal, so a fractional quantity such as 1.5 is stored exactly.
                _columnQty = new DataColumn("Qty", typeof(decimal));
                Columns.Add(_columnQty);
                _columnRSP = new DataColumn("RSP", typeof(decimal));
                Columns.Add(_columnRSP);
                _columnIPP = new DataColumn("IPP", typeof(decimal));
                Columns.Add(_columnIPP);
                _columnIPA = new DataColumn("IPA", typeof(decimal));
                Columns.Add(_columnIPA);
                _columnIDiscountFactor = new DataColumn("IDiscountFactor", typeof(decimal));
                Columns.Add(_columnIDiscountFactor);
                _columnIDiscountAmt = new DataColumn("IDiscountAmt", typeof(decimal));
                Columns.Add(_columnIDiscountAmt);
                _columnMDiscountFactor = new DataColumn("MDiscountFactor", typeof(decimal));
                Columns.Add(_columnMDiscountFactor);
                _columnMDiscountAmt = new DataColumn("MDiscountAmt", typeof(decimal));
                Columns.Add(_columnMDiscountAmt);
                _columnTaxAmt = new DataColumn("TaxAmt", typeof(decimal));
                Columns.Add(_columnTaxAmt);
                _columnNetAmt = new DataColumn("NetAmt", typeof(decimal));
                Columns.Add(_columnNetAmt);
            }

            /// <summary>
            /// Deserialization leaves all fifteen column fields null until InitVars runs.
            /// </summary>
            protected v_POSBillItemPrintDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds all fifteen fields by name; a name that differs from the constructor's
            /// leaves that field null and breaks only that column's accessors.
            /// </summary>
            internal void InitVars()
            {
                _columnPOSBillId = Columns["POSBillId"];
                _columnBarcode = Columns["Barcode"];
                _columnItemName = Columns["ItemName"];
                _columnDepartment = Columns["Department"];
                _columnCat2 = Columns["Cat2"];
                _columnQty = Columns["Qty"];
                _columnRSP = Columns["RSP"];
                _columnIPP = Columns["IPP"];
                _columnIPA = Columns["IPA"];
                _columnIDiscountFactor = Columns["IDiscountFactor"];
                _columnIDiscountAmt = Columns["IDiscountAmt"];
                _columnMDiscountFactor = Columns["MDiscountFactor"];
                _columnMDiscountAmt = Columns["MDiscountAmt"];
                _columnTaxAmt = Columns["TaxAmt"];
                _columnNetAmt = Columns["NetAmt"];
            }

            /// <summary>
            /// Row properties read and write through these; they point at this table's columns, not
            /// the header table's.
            /// </summary>
            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn QtyColumn { get { return _columnQty; } }
            public DataColumn RSPColumn { get { return _columnRSP; } }
            public DataColumn IPPColumn { get { return _columnIPP; } }
            public DataColumn IPAColumn { get { return _columnIPA; } }
            public DataColumn IDiscountFactorColumn { get { return _columnIDiscountFactor; } }
            public DataColumn IDiscountAmtColumn { get { return _columnIDiscountAmt; } }
            public DataColumn MDiscountFactorColumn { get { return _columnMDiscountFactor; } }
            public DataColumn MDiscountAmtColumn { get { return _columnMDiscountAmt; } }
            public DataColumn TaxAmtColumn { get { return _columnTaxAmt; } }
            public DataColumn NetAmtColumn { get { return _columnNetAmt; } }

            /// <summary>
            /// Rows marked Deleted stay counted until AcceptChanges runs.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws for an index outside 0 to Count-1; a Deleted row can be returned, but reading
            /// its cells throws.
            /// </summary>
            public v_POSBillItemPrintRow this[int index] { get { return (v_POSBillItemPrintRow)Rows[index]; } }

            /// <summary>
            /// Detached row with all fifteen cells DBNull.
            /// </summary>
            public v_POSBillItemPrintRow Newv_POSBillItemPrintRow() { return (v_POSBillItemPrintRow)NewRow(); }

            /// <summary>
            /// Adds the row once; adding it again or to a second table throws.
            /// </summary>
            public void Addv_POSBillItemPrintRow(v_POSBillItemPrintRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out of Rows immediately rather than marking it Deleted.
            /// </summary>
            public void Removev_POSBillItemPrintRow(v_POSBillItemPrintRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy holds the schema and no rows; InitVars points its fifteen fields at the
            /// copy's columns.
            /// </summary>
            public override DataTable Clone()
            {
                v_POSBillItemPrintDataTable clone = (v_POSBillItemPrintDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Ensures base.Clone produces a v_POSBillItemPrintDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_POSBillItemPrintDataTable(); }

            /// <summary>
            /// Every row made for this table is a v_POSBillItemPrintRow because of this override.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSBillItemPrintRow(builder); }

            /// <summary>
            /// Agrees with NewRowFromBuilder about the row class.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_POSBillItemPrintRow); }
        }

        /// <summary>A row of the v_POSBillItemPrint table.</summary>
        public partial class v_POSBillItemPrintRow : DataRow
        {
            /// <summary>
            /// Set once from Table; only a v_POSBillItemPrintDataTable can construct this row.
            /// </summary>
            private readonly v_POSBillItemPrintDataTable _table;

            internal v_POSBillItemPrintRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSBillItemPrintDataTable)Table;
            }

            /// <summary>
            /// Throws InvalidCastException on a DBNull cell; guard with IsPOSBillIdNull.
            /// </summary>
            public int POSBillId
            {
                get { return (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }

            public string Barcode
            {
                get { return (string)this[_table.BarcodeColumn]; }
                set { this[_table.BarcodeColumn] = value; }
            }

            public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

            public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

            /// <summary>
            /// ItemName and the other string getters cast too, so DBNull never comes back as null.
            /// </summary>
            public string ItemName
            {
                get { return (string)this[_table.ItemNameColumn]; }
                set { this[_table.ItemNameColumn] = value; }
            }

            public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

            public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

            public string Department
            {
                get { return (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            public string Cat2
            {
                get { return (string)this[_table.Cat2Column]; }
                set { this[_table.Cat2Column] = value; }
            }

            public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

            public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

            /// <summary>
            /// A DBNull Qty throws on read; it is never read as zero.
            /// </summary>
            public decimal Qty
            {
                get { return (decimal)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }

            public decimal RSP
            {
                get { return (decimal)this[_table.RSPColumn]; }
                set { this[_table.RSPColumn] = value; }
            }

            public bool IsRSPNull() { return IsNull(_table.RSPColumn); }

            public void SetRSPNull() { this[_table.RSPColumn] = Convert.DBNull; }

            public decimal IPP
            {
                get { return (decimal)this[_table.IPPColumn]; }
                set { this[_table.IPPColumn] = value; }
            }

            public bool IsIPPNull() { return IsNull(_table.IPPColumn); }

            public void SetIPPNull() { this[_table.IPPColumn] = Convert.DBNull; }

            public decimal IPA
            {
                get { return (decimal)this[_table.IPAColumn]; }
                set { this[_table.IPAColumn] = value; }
            }

            public bool IsIPANull() { return IsNull(_table.IPAColumn); }

            public void SetIPANull() { this[_table.IPAColumn] = Convert.DBNull; }

            /// <summary>
            /// The factor and amount columns are independent cells; no value here is computed from
            /// another.
            /// </summary>
            public decimal IDiscountFactor
            {
                get { return (decimal)this[_table.IDiscountFactorColumn]; }
                set { this[_table.IDiscountFactorColumn] = value; }
            }

            public bool IsIDiscountFactorNull() { return IsNull(_table.IDiscountFactorColumn); }

            public void SetIDiscountFactorNull() { this[_table.IDiscountFactorColumn] = Convert.DBNull; }

            public decimal IDiscountAmt
            {
                get { return (decimal)this[_table.IDiscountAmtColumn]; }
                set { this[_table.IDiscountAmtColumn] = value; }
            }

            public bool IsIDiscountAmtNull() { return IsNull(_table.IDiscountAmtColumn); }

            public void SetIDiscountAmtNull() { this[_table.IDiscountAmtColumn] = Convert.DBNull; }

            public decimal MDiscountFactor
            {
                get { return (decimal)this[_table.MDiscountFactorColumn]; }
                set { this[_table.MDiscountFactorColumn] = value; }
            }

            public bool IsMDiscountFactorNull() { return IsNull(_table.MDiscountFactorColumn); }

            public void SetMDiscountFactorNull() { this[_table.MDiscountFactorColumn] = Convert.DBNull; }

            public decimal MDiscountAmt
            {
                get { return (decimal)this[_table.MDiscountAmtColumn]; }
                set { this[_table.MDiscountAmtColumn] = value; }
            }

            public bool IsMDiscountAmtNull() { return IsNull(_table.MDiscountAmtColumn); }

            public void SetMDiscountAmtNull() { this[_table.MDiscountAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Row-level TaxAmt, separate from the header row's TaxAmt; setting one does not touch
            /// the other.
            /// </summary>
            public decimal TaxAmt
            {
                get { return (decimal)this[_table.TaxAmtColumn]; }
                set { this[_table.TaxAmtColumn] = value; }
            }

            public bool IsTaxAmtNull() { return IsNull(_table.TaxAmtColumn); }

            public void SetTaxAmtNull() { this[_table.TaxAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Row-level NetAmt, stored as given with no calculation here.
            /// </summary>
            public decimal NetAmt
            {
                get { return (decimal)this[_table.NetAmtColumn]; }
                set { this[_table.NetAmtColumn] = value; }
            }

            public bool IsNetAmtNull() { return IsNull(_table.NetAmtColumn); }

            /// <summary>
            /// Writes DBNull.Value, the only way to empty this decimal cell since the setter takes
            /// a non-nullable decimal.
            /// </summary>
            public void SetNetAmtNull() { this[_table.NetAmtColumn] = Convert.DBNull; }
        }

        /// <summary>The v_POSBillMOPPrint table.</summary>
        [Serializable]
        public partial class v_POSBillMOPPrintDataTable : TypedTableBase<v_POSBillMOPPrintRow>
        {
            /// <summary>
            /// Three column fields, bound by the constructor or by InitVars.
            /// </summary>
            private DataColumn _columnPOSBillId;
            private DataColumn _columnMOPName;
            private DataColumn _columnBaseTender;

            /// <summary>
            /// Creates POSBillId, MOPName and BaseTender at ordinals 0, 1 and 2; new rows start
            /// with all three DBNull.
            /// </summary>
            public v_POSBillMOPPrintDataTable()
            {
                TableName = "v_POSBillMOPPrint";
                // Same name and int type as the header's POSBillId, with no relation between them.
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                _columnBaseTender = new DataColumn("BaseTender", typeof(decimal));
                Columns.Add(_columnBaseTender);
            }

            /// <summary>
            /// After the base restores the columns, InitVars assigns the three fields that this
            /// path leaves null.
            /// </summary>
            protected v_POSBillMOPPrintDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Name lookups must match the constructor's names exactly or a field stays null.
            /// </summary>
            internal void InitVars()
            {
                _columnPOSBillId = Columns["POSBillId"];
                _columnMOPName = Columns["MOPName"];
                _columnBaseTender = Columns["BaseTender"];
            }

            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn MOPNameColumn { get { return _columnMOPName; } }
            public DataColumn BaseTenderColumn { get { return _columnBaseTender; } }

            /// <summary>
            /// Counts rows marked Deleted until AcceptChanges.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast relies on NewRowFromBuilder returning the typed row.
            /// </summary>
            public v_POSBillMOPPrintRow this[int index] { get { return (v_POSBillMOPPrintRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row outside Rows.
            /// </summary>
            public v_POSBillMOPPrintRow Newv_POSBillMOPPrintRow() { return (v_POSBillMOPPrintRow)NewRow(); }

            /// <summary>
            /// Throws if the row is already in a table.
            /// </summary>
            public void Addv_POSBillMOPPrintRow(v_POSBillMOPPrintRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes without leaving a Deleted row.
            /// </summary>
            public void Removev_POSBillMOPPrintRow(v_POSBillMOPPrintRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy has no rows, and InitVars rebinds its three fields to its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                v_POSBillMOPPrintDataTable clone = (v_POSBillMOPPrintDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base create a table of this exact type, so the cast in Clone succeeds.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_POSBillMOPPrintDataTable(); }

            /// <summary>
            /// Makes each row of this table a v_POSBillMOPPrintRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSBillMOPPrintRow(builder); }

            /// <summary>
            /// Must match the row class returned by NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_POSBillMOPPrintRow); }
        }

        /// <summary>A row of the v_POSBillMOPPrint table.</summary>
        public partial class v_POSBillMOPPrintRow : DataRow
        {
            /// <summary>
            /// Cast from Table once at construction.
            /// </summary>
            private readonly v_POSBillMOPPrintDataTable _table;

            internal v_POSBillMOPPrintRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSBillMOPPrintDataTable)Table;
            }

            public int POSBillId
            {
                get { return (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }

            /// <summary>
            /// MOPName is a string; a DBNull value throws on read.
            /// </summary>
            public string MOPName
            {
                get { return (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            /// <summary>
            /// BaseTender is decimal, and reading a DBNull value throws rather than giving 0.
            /// </summary>
            public decimal BaseTender
            {
                get { return (decimal)this[_table.BaseTenderColumn]; }
                set { this[_table.BaseTenderColumn] = value; }
            }

            public bool IsBaseTenderNull() { return IsNull(_table.BaseTenderColumn); }

            public void SetBaseTenderNull() { this[_table.BaseTenderColumn] = Convert.DBNull; }
        }

        /// <summary>The v_Customer table.</summary>
        [Serializable]
        public partial class v_CustomerDataTable : TypedTableBase<v_CustomerRow>
        {
            /// <summary>
            /// Single column holding the customer id as a string, the same type as the header's
            /// CustomerId.
            /// </summary>
            private DataColumn _columnCustomerId;

            /// <summary>
            /// Creates the one CustomerId column at ordinal 0.
            /// </summary>
            public v_CustomerDataTable()
            {
                TableName = "v_Customer";
                _columnCustomerId = new DataColumn("CustomerId", typeof(string));
                Columns.Add(_columnCustomerId);
            }

            /// <summary>
            /// InitVars fills the field that deserialization leaves null.
            /// </summary>
            protected v_CustomerDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// The name has to match the column created by the public constructor.
            /// </summary>
            internal void InitVars()
            {
                _columnCustomerId = Columns["CustomerId"];
            }

            public DataColumn CustomerIdColumn { get { return _columnCustomerId; } }

            /// <summary>
            /// Counts Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Valid for 0 to Count-1.
            /// </summary>
            public v_CustomerRow this[int index] { get { return (v_CustomerRow)Rows[index]; } }

            /// <summary>
            /// Detached row with a DBNull CustomerId.
            /// </summary>
            public v_CustomerRow Newv_CustomerRow() { return (v_CustomerRow)NewRow(); }

            /// <summary>
            /// A row can be added to one table, once.
            /// </summary>
            public void Addv_CustomerRow(v_CustomerRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row immediately.
            /// </summary>
            public void Removev_CustomerRow(v_CustomerRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars binds the copy's field to the copy's own column.
            /// </summary>
            public override DataTable Clone()
            {
                v_CustomerDataTable clone = (v_CustomerDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Gives base.Clone an instance of this type.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_CustomerDataTable(); }

            /// <summary>
            /// Produces the typed row for every row of this table.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_CustomerRow(builder); }

            /// <summary>
            /// Agrees with NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_CustomerRow); }
        }

        /// <summary>A row of the v_Customer table.</summary>
        public partial class v_CustomerRow : DataRow
        {
            /// <summary>
            /// Taken from Table; this row type only lives in a v_CustomerDataTable.
            /// </summary>
            private readonly v_CustomerDataTable _table;

            internal v_CustomerRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_CustomerDataTable)Table;
            }

            /// <summary>
            /// A DBNull CustomerId throws on read instead of returning null.
            /// </summary>
            public string CustomerId
            {
                get { return (string)this[_table.CustomerIdColumn]; }
                set { this[_table.CustomerIdColumn] = value; }
            }

            public bool IsCustomerIdNull() { return IsNull(_table.CustomerIdColumn); }

            public void SetCustomerIdNull() { this[_table.CustomerIdColumn] = Convert.DBNull; }
        }

        /// <summary>The dtAppSetting table.</summary>
        [Serializable]
        public partial class dtAppSettingDataTable : TypedTableBase<dtAppSettingRow>
        {
            /// <summary>
            /// Two string columns; this class stores them and neither validates nor applies their
            /// contents.
            /// </summary>
            private DataColumn _columnSymbol;
            private DataColumn _columnDateFormat;

            /// <summary>
            /// Creates Symbol at ordinal 0 and DateFormat at ordinal 1; nothing limits the table to
            /// one row.
            /// </summary>
            public dtAppSettingDataTable()
            {
                TableName = "dtAppSetting";
                _columnSymbol = new DataColumn("Symbol", typeof(string));
                Columns.Add(_columnSymbol);
                // DateFormat is held as plain text; nothing here checks that it is a valid format
                // string.
                _columnDateFormat = new DataColumn("DateFormat", typeof(string));
                Columns.Add(_columnDateFormat);
            }

            /// <summary>
            /// Deserialization path; InitVars binds both fields, which stay null otherwise.
            /// </summary>
            protected dtAppSettingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Both lookups must use the constructor's names or the field is null.
            /// </summary>
            internal void InitVars()
            {
                _columnSymbol = Columns["Symbol"];
                _columnDateFormat = Columns["DateFormat"];
            }

            public DataColumn SymbolColumn { get { return _columnSymbol; } }
            public DataColumn DateFormatColumn { get { return _columnDateFormat; } }

            /// <summary>
            /// Rows marked Deleted stay counted until AcceptChanges.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast relies on NewRowFromBuilder.
            /// </summary>
            public dtAppSettingRow this[int index] { get { return (dtAppSettingRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row with Symbol and DateFormat both DBNull.
            /// </summary>
            public dtAppSettingRow NewdtAppSettingRow() { return (dtAppSettingRow)NewRow(); }

            /// <summary>
            /// Throws for a row already in a table.
            /// </summary>
            public void AdddtAppSettingRow(dtAppSettingRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright.
            /// </summary>
            public void RemovedtAppSettingRow(dtAppSettingRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy has no rows, and InitVars points both fields at its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                dtAppSettingDataTable clone = (dtAppSettingDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Ensures the clone is a dtAppSettingDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtAppSettingDataTable(); }

            /// <summary>
            /// Every row of this table becomes a dtAppSettingRow through this hook.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtAppSettingRow(builder); }

            /// <summary>
            /// Must name the same row type NewRowFromBuilder creates.
            /// </summary>
            protected override Type GetRowType() { return typeof(dtAppSettingRow); }
        }

        /// <summary>A row of the dtAppSetting table.</summary>
        public partial class dtAppSettingRow : DataRow
        {
            /// <summary>
            /// Cast from Table at construction.
            /// </summary>
            private readonly dtAppSettingDataTable _table;

            internal dtAppSettingRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtAppSettingDataTable)Table;
            }

            /// <summary>
            /// Reading a DBNull Symbol throws InvalidCastException; check IsSymbolNull first.
            /// </summary>
            public string Symbol
            {
                get { return (string)this[_table.SymbolColumn]; }
                set { this[_table.SymbolColumn] = value; }
            }

            public bool IsSymbolNull() { return IsNull(_table.SymbolColumn); }

            public void SetSymbolNull() { this[_table.SymbolColumn] = Convert.DBNull; }

            /// <summary>
            /// Returns the stored text unchanged, so any formatting with it happens in the caller.
            /// </summary>
            public string DateFormat
            {
                get { return (string)this[_table.DateFormatColumn]; }
                set { this[_table.DateFormatColumn] = value; }
            }

            public bool IsDateFormatNull() { return IsNull(_table.DateFormatColumn); }

            public void SetDateFormatNull() { this[_table.DateFormatColumn] = Convert.DBNull; }
        }

        /// <summary>The v_BillWiseTaxSummary table.</summary>
        [Serializable]
        public partial class v_BillWiseTaxSummaryDataTable : TypedTableBase<v_BillWiseTaxSummaryRow>
        {
            /// <summary>
            /// Five column fields; the id here is named BillId, not POSBillId as in the three other
            /// tables that carry an int bill id.
            /// </summary>
            private DataColumn _columnBillId;
            private DataColumn _columnTaxDescription;
            private DataColumn _columnTaxable;
            private DataColumn _columnNonTaxable;
            private DataColumn _columnTaxPayable;

            /// <summary>
            /// Creates five columns at ordinals 0 to 4; every cell of a new row is DBNull.
            /// </summary>
            public v_BillWiseTaxSummaryDataTable()
            {
                TableName = "v_BillWiseTaxSummary";
                // Code that reads this table by column name has to use BillId; nothing links it to
                // another table.
                _columnBillId = new DataColumn("BillId", typeof(int));
                Columns.Add(_columnBillId);
                _columnTaxDescription = new DataColumn("TaxDescription", typeof(string));
                Columns.Add(_columnTaxDescription);
                // Taxable, NonTaxable and TaxPayable are separate decimal cells; nothing here
                // computes one from another.
                _columnTaxable = new DataColumn("Taxable", typeof(decimal));
                Columns.Add(_columnTaxable);
                _columnNonTaxable = new DataColumn("NonTaxable", typeof(decimal));
                Columns.Add(_columnNonTaxable);
                _columnTaxPayable = new DataColumn("TaxPayable", typeof(decimal));
                Columns.Add(_columnTaxPayable);
            }

            /// <summary>
            /// After the base restores the columns, InitVars assigns the five fields this path
            /// leaves null.
            /// </summary>
            protected v_BillWiseTaxSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Each name has to match the public constructor's, or that field stays null.
            /// </summary>
            internal void InitVars()
            {
                _columnBillId = Columns["BillId"];
                _columnTaxDescription = Columns["TaxDescription"];
                _columnTaxable = Columns["Taxable"];
                _columnNonTaxable = Columns["NonTaxable"];
                _columnTaxPayable = Columns["TaxPayable"];
            }

            public DataColumn BillIdColumn { get { return _columnBillId; } }
            public DataColumn TaxDescriptionColumn { get { return _columnTaxDescription; } }
            public DataColumn TaxableColumn { get { return _columnTaxable; } }
            public DataColumn NonTaxableColumn { get { return _columnNonTaxable; } }
            public DataColumn TaxPayableColumn { get { return _columnTaxPayable; } }

            /// <summary>
            /// Counts Deleted rows until AcceptChanges runs.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws for an index outside 0 to Count-1.
            /// </summary>
            public v_BillWiseTaxSummaryRow this[int index] { get { return (v_BillWiseTaxSummaryRow)Rows[index]; } }

            /// <summary>
            /// Detached row with all five cells DBNull.
            /// </summary>
            public v_BillWiseTaxSummaryRow Newv_BillWiseTaxSummaryRow() { return (v_BillWiseTaxSummaryRow)NewRow(); }

            /// <summary>
            /// A row can be added once, to one table.
            /// </summary>
            public void Addv_BillWiseTaxSummaryRow(v_BillWiseTaxSummaryRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row without marking it Deleted.
            /// </summary>
            public void Removev_BillWiseTaxSummaryRow(v_BillWiseTaxSummaryRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy has this schema and no rows, and InitVars rebinds its five fields.
            /// </summary>
            public override DataTable Clone()
            {
                v_BillWiseTaxSummaryDataTable clone = (v_BillWiseTaxSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base.Clone build a v_BillWiseTaxSummaryDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_BillWiseTaxSummaryDataTable(); }

            /// <summary>
            /// Makes every row of this table a v_BillWiseTaxSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_BillWiseTaxSummaryRow(builder); }

            /// <summary>
            /// Agrees with NewRowFromBuilder about the row class.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_BillWiseTaxSummaryRow); }
        }

        /// <summary>A row of the v_BillWiseTaxSummary table.</summary>
        public partial class v_BillWiseTaxSummaryRow : DataRow
        {
            /// <summary>
            /// Set from Table once; only this table type can create the row.
            /// </summary>
            private readonly v_BillWiseTaxSummaryDataTable _table;

            internal v_BillWiseTaxSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_BillWiseTaxSummaryDataTable)Table;
            }

            /// <summary>
            /// A DBNull BillId throws on read; guard with IsBillIdNull.
            /// </summary>
            public int BillId
            {
                get { return (int)this[_table.BillIdColumn]; }
                set { this[_table.BillIdColumn] = value; }
            }

            public bool IsBillIdNull() { return IsNull(_table.BillIdColumn); }

            public void SetBillIdNull() { this[_table.BillIdColumn] = Convert.DBNull; }

            public string TaxDescription
            {
                get { return (string)this[_table.TaxDescriptionColumn]; }
                set { this[_table.TaxDescriptionColumn] = value; }
            }

            public bool IsTaxDescriptionNull() { return IsNull(_table.TaxDescriptionColumn); }

            public void SetTaxDescriptionNull() { this[_table.TaxDescriptionColumn] = Convert.DBNull; }

            /// <summary>
            /// Reading a DBNull Taxable throws rather than returning 0.
            /// </summary>
            public decimal Taxable
            {
                get { return (decimal)this[_table.TaxableColumn]; }
                set { this[_table.TaxableColumn] = value; }
            }

            public bool IsTaxableNull() { return IsNull(_table.TaxableColumn); }

            public void SetTaxableNull() { this[_table.TaxableColumn] = Convert.DBNull; }

            public decimal NonTaxable
            {
                get { return (decimal)this[_table.NonTaxableColumn]; }
                set { this[_table.NonTaxableColumn] = value; }
            }

            public bool IsNonTaxableNull() { return IsNull(_table.NonTaxableColumn); }

            public void SetNonTaxableNull() { this[_table.NonTaxableColumn] = Convert.DBNull; }

            /// <summary>
            /// TaxPayable is stored as given; this row computes nothing from Taxable or NonTaxable.
            /// </summary>
            public decimal TaxPayable
            {
                get { return (decimal)this[_table.TaxPayableColumn]; }
                set { this[_table.TaxPayableColumn] = value; }
            }

            public bool IsTaxPayableNull() { return IsNull(_table.TaxPayableColumn); }

            /// <summary>
            /// Writes DBNull.Value, the only way to empty this decimal cell, since the setter
            /// cannot take null.
            /// </summary>
            public void SetTaxPayableNull() { this[_table.TaxPayableColumn] = Convert.DBNull; }
        }
    }
}
