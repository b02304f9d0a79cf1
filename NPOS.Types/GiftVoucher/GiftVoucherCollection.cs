/*
 * Holds one gift voucher bill in memory as a DataSet of six typed tables: voucher leaves, tender
 * lines, their deno lines, redemption tokens, and two tables whose constructors define no columns.
 * Each table class defines its columns in its constructor, caches them in fields, and hands them
 * to a typed row class whose properties read and write through those cached columns. After
 * deserialization or a table Clone, the constructor body does not decide the final schema, so each
 * table re-binds its fields by column name through InitVars. A row from a table's New...Row is
 * detached until the matching Add...Row puts it in Rows. Typed getters throw on DBNull, so callers
 * test Is...Null first.
 */
using System;
using System.Data;

namespace NPOS.Types.GiftVoucher
{
    /// <summary>
    /// A gift voucher bill: the voucher leaves sold, payments, denominations, credit notes and redemption tokens.
    /// </summary>
    [Serializable]
    public partial class GiftVoucherCollection : DataSet
    {
        /// <summary>
        /// One field per table. Each is assigned once in the constructor to the same object it adds
        /// to Tables, so GVLeaves and Tables["GVLeaves"] return one table. Nothing reassigns these
        /// fields after construction.
        /// </summary>
        private GVLeavesDataTable _tableGVLeaves;
        private GVBillMOPsDataTable _tableGVBillMOPs;
        private GVBillMOPDenoDataTable _tableGVBillMOPDeno;
        private GlobalGVBillCNDataTable _tableGlobalGVBillCN;
        private RedemptionTokensDataTable _tableRedemptionTokens;
        private CreditNotesDataTable _tableCreditNotes;

        /// <summary>
        /// Builds the six tables in a fixed order, each with the columns its own constructor
        /// defines, and adds them to Tables. No DataRelation or constraint is declared between the
        /// tables. A GVBillMOPDeno row and the GVBillMOPs row with the same POSBillMOPId are
        /// therefore linked only by that matching value, and removing one leaves the other in
        /// place.
        /// </summary>
        public GiftVoucherCollection()
        {
            // DataSetName becomes the root element name when the set is written or read as XML, so
            // changing it changes that root.
            DataSetName = "GiftVoucherCollection";
            _tableGVLeaves = new GVLeavesDataTable();
            // Tables.Add throws DuplicateNameException if a table with the same name is already in
            // the set. The six names set by the table constructors are distinct, so the order of
            // these adds only decides each table's index: GVLeaves is Tables[0] and CreditNotes is
            // Tables[5].
            Tables.Add(_tableGVLeaves);
            _tableGVBillMOPs = new GVBillMOPsDataTable();
            Tables.Add(_tableGVBillMOPs);
            _tableGVBillMOPDeno = new GVBillMOPDenoDataTable();
            Tables.Add(_tableGVBillMOPDeno);
            _tableGlobalGVBillCN = new GlobalGVBillCNDataTable();
            Tables.Add(_tableGlobalGVBillCN);
            _tableRedemptionTokens = new RedemptionTokensDataTable();
            Tables.Add(_tableRedemptionTokens);
            _tableCreditNotes = new CreditNotesDataTable();
            Tables.Add(_tableCreditNotes);
        }

        /// <summary>
        /// The typed accessors return the cached fields directly, so for a collection built by this
        /// constructor they are never null.
        /// </summary>
        public GVLeavesDataTable GVLeaves { get { return _tableGVLeaves; } }

        public GVBillMOPsDataTable GVBillMOPs { get { return _tableGVBillMOPs; } }

        public GVBillMOPDenoDataTable GVBillMOPDeno { get { return _tableGVBillMOPDeno; } }

        public GlobalGVBillCNDataTable GlobalGVBillCN { get { return _tableGlobalGVBillCN; } }

        public RedemptionTokensDataTable RedemptionTokens { get { return _tableRedemptionTokens; } }

        public CreditNotesDataTable CreditNotes { get { return _tableCreditNotes; } }

        /// <summary>
        /// Returns a brand-new collection from the constructor instead of calling base.Clone. The
        /// result has the schema the table constructors define, no rows, and DataSetName reset to
        /// the constructor's value. Columns or tables added to this instance after construction are
        /// not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            // Each call allocates six fresh tables, so the returned DataSet shares no table or
            // column object with this one.
            return new GiftVoucherCollection();
        }

        /// <summary>The GVLeaves table.</summary>
        [Serializable]
        public partial class GVLeavesDataTable : TypedTableBase<GVLeavesRow>
        {
            /// <summary>
            /// Cached column references that the row class reads through the ...Column properties.
            /// The constructor sets them, and InitVars re-binds them whenever the table's schema
            /// comes from somewhere other than that constructor.
            /// </summary>
            private DataColumn _columnGVLeavesId;
            private DataColumn _columnSerialNo;
            private DataColumn _columnGVCategoryName;
            private DataColumn _columnGVNo;
            private DataColumn _columnGVNoUDF;
            private DataColumn _columnGVBookletNo;
            /// <summary>
            /// Value is the only decimal column of this table. GVLeavesRow.Value reads it as an
            /// unboxed decimal.
            /// </summary>
            private DataColumn _columnValue;
            /// <summary>
            /// ExpiresOn and ValidUpto are separate DateTime columns. Nothing in this class relates
            /// one to the other, so each needs its own null check.
            /// </summary>
            private DataColumn _columnExpiresOn;
            private DataColumn _columnValidUpto;

            /// <summary>
            /// Sets the table name, then adds each column in field order, with Remarks added last.
            /// The resulting ordinals are GVLeavesId 0, SerialNo 1, Value 6, ValidUpto 8 and
            /// Remarks 9.
            /// </summary>
            public GVLeavesDataTable()
            {
                // Tables["GVLeaves"] and XML reading and writing find the table by this name. The
                // collection's typed property does not use it.
                TableName = "GVLeaves";
                // Columns are created with no default value and allow DBNull. A new row therefore
                // holds DBNull in every column until a value is assigned.
                _columnGVLeavesId = new DataColumn("GVLeavesId", typeof(int));
                Columns.Add(_columnGVLeavesId);
                _columnSerialNo = new DataColumn("SerialNo", typeof(int));
                Columns.Add(_columnSerialNo);
                _columnGVCategoryName = new DataColumn("GVCategoryName", typeof(string));
                Columns.Add(_columnGVCategoryName);
                _columnGVNo = new DataColumn("GVNo", typeof(string));
                Columns.Add(_columnGVNo);
                _columnGVNoUDF = new DataColumn("GVNoUDF", typeof(string));
                Columns.Add(_columnGVNoUDF);
                _columnGVBookletNo = new DataColumn("GVBookletNo", typeof(string));
                Columns.Add(_columnGVBookletNo);
                _columnValue = new DataColumn("Value", typeof(decimal));
                Columns.Add(_columnValue);
                _columnExpiresOn = new DataColumn("ExpiresOn", typeof(DateTime));
                Columns.Add(_columnExpiresOn);
                _columnValidUpto = new DataColumn("ValidUpto", typeof(DateTime));
                Columns.Add(_columnValidUpto);
                // The line remarks the bill's save writes with each voucher.
                Columns.Add(new DataColumn("Remarks", typeof(string)));
            }

            /// <summary>
            /// Serialization constructor. The base rebuilds columns and rows from the serialized
            /// data without running the parameterless constructor, so the cached fields are still
            /// null when this body starts.
            /// </summary>
            protected GVLeavesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Must run before any typed property is used. Without it every ...Column property
                // returns null and every row property fails.
                InitVars();
            }

            /// <summary>
            /// Re-binds each cached field to the column of the same name in Columns. A name that is
            /// not found gives null, so the bound schema must contain every name listed here.
            /// Remarks has no cached field and needs no entry.
            /// </summary>
            internal void InitVars()
            {
                _columnGVLeavesId = Columns["GVLeavesId"];
                _columnSerialNo = Columns["SerialNo"];
                _columnGVCategoryName = Columns["GVCategoryName"];
                _columnGVNo = Columns["GVNo"];
                _columnGVNoUDF = Columns["GVNoUDF"];
                _columnGVBookletNo = Columns["GVBookletNo"];
                _columnValue = Columns["Value"];
                _columnExpiresOn = Columns["ExpiresOn"];
                _columnValidUpto = Columns["ValidUpto"];
            }

            /// <summary>
            /// Expose the cached columns, so callers can index rows, test IsNull or build views
            /// without repeating column-name strings.
            /// </summary>
            public DataColumn GVLeavesIdColumn { get { return _columnGVLeavesId; } }
            public DataColumn SerialNoColumn { get { return _columnSerialNo; } }
            public DataColumn GVCategoryNameColumn { get { return _columnGVCategoryName; } }
            public DataColumn GVNoColumn { get { return _columnGVNo; } }
            public DataColumn GVNoUDFColumn { get { return _columnGVNoUDF; } }
            public DataColumn GVBookletNoColumn { get { return _columnGVBookletNo; } }
            public DataColumn ValueColumn { get { return _columnValue; } }
            public DataColumn ExpiresOnColumn { get { return _columnExpiresOn; } }
            public DataColumn ValidUptoColumn { get { return _columnValidUpto; } }

            /// <summary>
            /// Counts every row in Rows, including rows marked Deleted but not yet accepted. For
            /// example, after AcceptChanges on 3 rows, calling Delete on one still leaves Count at
            /// 3 until AcceptChanges runs again.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts Rows[index] to the typed row. An index outside 0 to Count - 1 throws
            /// IndexOutOfRangeException. The cast holds because NewRowFromBuilder makes every row
            /// of this table a GVLeavesRow.
            /// </summary>
            public GVLeavesRow this[int index] { get { return (GVLeavesRow)Rows[index]; } }

            /// <summary>
            /// NewRow builds the row through NewRowFromBuilder with every column DBNull. The row is
            /// detached and not counted until AddGVLeavesRow adds it.
            /// </summary>
            public GVLeavesRow NewGVLeavesRow() { return (GVLeavesRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws ArgumentException if the row is already in this table or belongs to
            /// another one, so each row from NewGVLeavesRow can be added once.
            /// </summary>
            public void AddGVLeavesRow(GVLeavesRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once rather than marking it Deleted, so no deleted
            /// row is left behind for change tracking. Removing a row that is not in this table
            /// throws.
            /// </summary>
            public void RemoveGVLeavesRow(GVLeavesRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance and then gives it this table's
            /// schema. The fields the copy's constructor cached may therefore not be the columns it
            /// ends up holding. InitVars re-binds them by name, so the copy's typed rows read its
            /// own columns.
            /// </summary>
            public override DataTable Clone()
            {
                GVLeavesDataTable clone = (GVLeavesDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base Clone and Copy produce a GVLeavesDataTable rather than a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new GVLeavesDataTable(); }

            /// <summary>
            /// Every row this table creates, whether through NewRow or while loading data, is built
            /// here as a GVLeavesRow. This is what makes the casts in the indexer and in
            /// NewGVLeavesRow hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GVLeavesRow(builder); }

            /// <summary>
            /// Tells the base table which row class to use when it allocates typed row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(GVLeavesRow); }
        }

        /// <summary>A row of the GVLeaves table.</summary>
        public partial class GVLeavesRow : DataRow
        {
            /// <summary>
            /// The owning table, cached so each property reaches the cached columns without casting
            /// Table on every access.
            /// </summary>
            private readonly GVLeavesDataTable _table;

            /// <summary>
            /// Internal, so code outside this assembly gets rows only from the table, through
            /// NewGVLeavesRow or the table's own loading.
            /// </summary>
            internal GVLeavesRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because GVLeavesDataTable.NewRowFromBuilder is what calls this
                // constructor. The DataRow base constructor has already set Table.
                _table = (GVLeavesDataTable)Table;
            }

            /// <summary>
            /// Reading unboxes the stored object. A row whose GVLeavesId is DBNull, as on every new
            /// row, throws InvalidCastException, so check IsGVLeavesIdNull first.
            /// </summary>
            public int GVLeavesId
            {
                get { return (int)this[_table.GVLeavesIdColumn]; }
                set { this[_table.GVLeavesIdColumn] = value; }
            }

            /// <summary>
            /// True for a new row until GVLeavesId is assigned, and again after SetGVLeavesIdNull.
            /// </summary>
            public bool IsGVLeavesIdNull() { return IsNull(_table.GVLeavesIdColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, so this stores the same null marker that
            /// IsGVLeavesIdNull tests for.
            /// </summary>
            public void SetGVLeavesIdNull() { this[_table.GVLeavesIdColumn] = Convert.DBNull; }

            /// <summary>
            /// An int like GVLeavesId, under the same DBNull rule. A SerialNo of 0 and an unset
            /// SerialNo can be told apart only through IsSerialNoNull.
            /// </summary>
            public int SerialNo
            {
                get { return (int)this[_table.SerialNoColumn]; }
                set { this[_table.SerialNoColumn] = value; }
            }

            public bool IsSerialNoNull() { return IsNull(_table.SerialNoColumn); }

            public void SetSerialNoNull() { this[_table.SerialNoColumn] = Convert.DBNull; }

            /// <summary>
            /// String columns fail the same way: casting DBNull to string throws
            /// InvalidCastException rather than giving null. An unset GVCategoryName must be tested
            /// with IsGVCategoryNameNull.
            /// </summary>
            public string GVCategoryName
            {
                get { return (string)this[_table.GVCategoryNameColumn]; }
                set { this[_table.GVCategoryNameColumn] = value; }
            }

            public bool IsGVCategoryNameNull() { return IsNull(_table.GVCategoryNameColumn); }

            public void SetGVCategoryNameNull() { this[_table.GVCategoryNameColumn] = Convert.DBNull; }

            /// <summary>
            /// GVNo is stored as a string, so leading zeros or letters in the number are kept
            /// exactly as assigned.
            /// </summary>
            public string GVNo
            {
                get { return (string)this[_table.GVNoColumn]; }
                set { this[_table.GVNoColumn] = value; }
            }

            public bool IsGVNoNull() { return IsNull(_table.GVNoColumn); }

            public void SetGVNoNull() { this[_table.GVNoColumn] = Convert.DBNull; }

            /// <summary>
            /// GVNoUDF is its own string column, separate from GVNo; setting one never changes the
            /// other.
            /// </summary>
            public string GVNoUDF
            {
                get { return (string)this[_table.GVNoUDFColumn]; }
                set { this[_table.GVNoUDFColumn] = value; }
            }

            public bool IsGVNoUDFNull() { return IsNull(_table.GVNoUDFColumn); }

            public void SetGVNoUDFNull() { this[_table.GVNoUDFColumn] = Convert.DBNull; }

            /// <summary>
            /// GVBookletNo is a string that stays DBNull until set. Reading it while unset throws
            /// InvalidCastException, like the other text columns.
            /// </summary>
            public string GVBookletNo
            {
                get { return (string)this[_table.GVBookletNoColumn]; }
                set { this[_table.GVBookletNoColumn] = value; }
            }

            public bool IsGVBookletNoNull() { return IsNull(_table.GVBookletNoColumn); }

            public void SetGVBookletNoNull() { this[_table.GVBookletNoColumn] = Convert.DBNull; }

            /// <summary>
            /// On a new row, IsValueNull() is true and reading Value throws. After Value = 500m,
            /// IsValueNull() is false and Value returns 500.
            /// </summary>
            public decimal Value
            {
                get { return (decimal)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public bool IsValueNull() { return IsNull(_table.ValueColumn); }

            public void SetValueNull() { this[_table.ValueColumn] = Convert.DBNull; }

            /// <summary>
            /// The row applies no range or ordering check between ExpiresOn and ValidUpto. An unset
            /// ExpiresOn throws on read.
            /// </summary>
            public DateTime ExpiresOn
            {
                get { return (DateTime)this[_table.ExpiresOnColumn]; }
                set { this[_table.ExpiresOnColumn] = value; }
            }

            public bool IsExpiresOnNull() { return IsNull(_table.ExpiresOnColumn); }

            public void SetExpiresOnNull() { this[_table.ExpiresOnColumn] = Convert.DBNull; }

            /// <summary>
            /// ValidUpto is read and written on its own. Setting it does not change ExpiresOn, and
            /// either one may be DBNull while the other is set.
            /// </summary>
            public DateTime ValidUpto
            {
                get { return (DateTime)this[_table.ValidUptoColumn]; }
                set { this[_table.ValidUptoColumn] = value; }
            }

            public bool IsValidUptoNull() { return IsNull(_table.ValidUptoColumn); }

            public void SetValidUptoNull() { this[_table.ValidUptoColumn] = Convert.DBNull; }
        }

        /// <summary>The GVBillMOPs table.</summary>
        [Serializable]
        public partial class GVBillMOPsDataTable : TypedTableBase<GVBillMOPsRow>
        {
            /// <summary>
            /// Cached references for every column the constructor creates except CNIStoreId and
            /// CNIBillNo, which are reached by name. The constructor sets these fields, and
            /// InitVars re-binds them.
            /// </summary>
            private DataColumn _columnMOPShortCode;
            private DataColumn _columnMOPName;
            private DataColumn _columnPOSBillId;
            private DataColumn _columnPOSBillMOPId;
            private DataColumn _columnPOSSessionId;
            private DataColumn _columnPOSStlmId;
            /// <summary>
            /// The four Base columns (AdjBaseAmt, BaseAmt, BaseBalance, BaseTender) are independent
            /// decimals. The table stores them as given and computes none of them from another.
            /// </summary>
            private DataColumn _columnAdjBaseAmt;
            private DataColumn _columnBaseAmt;
            private DataColumn _columnBaseBalance;
            private DataColumn _columnBaseTender;
            /// <summary>
            /// All four CC columns are strings, CCValidUpto included. Its value is stored as text
            /// and never parsed as a date here.
            /// </summary>
            private DataColumn _columnCCHolderName;
            private DataColumn _columnCCNo;
            private DataColumn _columnCCType;
            private DataColumn _columnCCValidUpto;
            /// <summary>
            /// The Forex amount, balance, rate and tender columns are decimals kept beside the Base
            /// ones. Nothing in this table derives one set from the other through ForexRate.
            /// </summary>
            private DataColumn _columnForexAmt;
            private DataColumn _columnForexBalance;
            private DataColumn _columnForexRate;
            private DataColumn _columnForexTender;
            private DataColumn _columnMOPStlmDesc;
            /// <summary>
            /// LPRedemptionTokenId is an int here, in GVBillMOPDeno and in RedemptionTokens. The
            /// three are matched by value only, since no relation is declared.
            /// </summary>
            private DataColumn _columnLPRedemptionTokenId;
            /// <summary>
            /// POSBillCNId is an int, while GlobalPOSBillCNId and GlobalPOSBillCNNo are strings.
            /// The local and Global identifiers therefore use different typed properties.
            /// </summary>
            private DataColumn _columnPOSBillCNId;
            private DataColumn _columnGlobalPOSBillCNId;
            private DataColumn _columnGlobalPOSBillCNNo;
            /// <summary>
            /// IsDenoApplicable is an int here but a bool in GVBillMOPDeno, so the same name is
            /// read through an int property in one table and a bool property in the other.
            /// </summary>
            private DataColumn _columnIsDenoApplicable;
            private DataColumn _columnMOPType;
            private DataColumn _columnDetail;
            /// <summary>
            /// RefPOSBillId and RefPOSBillMOPId are ints stored next to POSBillId and POSBillMOPId.
            /// Nothing in this table checks that they refer to an existing row.
            /// </summary>
            private DataColumn _columnRefPOSBillId;
            private DataColumn _columnRefPOSBillMOPId;
            private DataColumn _columnTender;
            private DataColumn _columnCreditNoteNumber;
            private DataColumn _columnCNDate;
            /// <summary>
            /// The DataVersion columns are longs, so their values unbox only as long. Reading an
            /// unset one throws, like the other value columns.
            /// </summary>
            private DataColumn _columnPOSBillCNDataVersion;
            private DataColumn _columnLPRedemptionTokenNo;
            private DataColumn _columnRedeemOn;
            private DataColumn _columnRedeemPoint;
            private DataColumn _columnLPRedemptionTokenMemberCardNo;
            private DataColumn _columnPOSBillRedemptionTokenDataVersion;
            /// <summary>
            /// TPEDC is an int, while the Tp columns after it are strings.
            /// </summary>
            private DataColumn _columnTPEDC;
            private DataColumn _columnTpEDCBankName;
            private DataColumn _columnTpEDCCardType;
            private DataColumn _columnTpEDCResponse;
            private DataColumn _columnTpBillRefNumber;
            /// <summary>
            /// WalletRefNumber and the WLT columns are plain strings. The table keeps them as given
            /// and applies no format.
            /// </summary>
            private DataColumn _columnWalletRefNumber;
            private DataColumn _columnWLTMobile;
            private DataColumn _columnWLTOTPCode;
            private DataColumn _columnWLTResponse;
            private DataColumn _columnCCCommAmt;
            /// <summary>
            /// CreditNoteCustomerId is a string here but an int in GVBillMOPDeno. Copying it
            /// between the two tables through their typed properties needs a conversion.
            /// </summary>
            private DataColumn _columnCreditNoteCustomerId;
            private DataColumn _columnRecordType;
            private DataColumn _columnBlockPromotionMode;
            private DataColumn _columnCCCommPercent;
            /// <summary>
            /// DenoAmt, PerUnitValue and NoOfUnit are stored independently, and the table does not
            /// compute DenoAmt from the other two. NoOfUnit is an int here but a decimal in
            /// GVBillMOPDeno.
            /// </summary>
            private DataColumn _columnDenoAmt;
            private DataColumn _columnPerUnitValue;
            private DataColumn _columnNoOfUnit;
            private DataColumn _columnIsBaseCurrency;
            /// <summary>
            /// MOPId is a string, although the POS ids in this table are ints, so comparisons
            /// against it are text comparisons.
            /// </summary>
            private DataColumn _columnMOPId;
            private DataColumn _columnMOPDesc;
            private DataColumn _columnDisplayOrder;
            private DataColumn _columnCurrencyId;
            private DataColumn _columnCurrencyName;
            private DataColumn _columnCurrencySymbol;
            /// <summary>
            /// AllowMultiLine and AllowGlobalIssueReceive are int columns, so their row properties
            /// return numbers rather than bool.
            /// </summary>
            private DataColumn _columnAllowMultiLine;
            private DataColumn _columnAllowGlobalIssueReceive;

            /// <summary>
            /// Adds the two CNI columns first, then the rest in field order, caching each new
            /// column in its field. That gives 65 columns: CNIStoreId 0, CNIBillNo 1, MOPShortCode
            /// 2, MOPName 3, and AllowGlobalIssueReceive last at 64.
            /// </summary>
            public GVBillMOPsDataTable()
            {
                // Tables["GVBillMOPs"] and XML reading and writing find the table by this name.
                TableName = "GVBillMOPs";
                // Runs before any other Columns.Add, which is what puts CNIStoreId and CNIBillNo
                // at ordinals 0 and 1. Moving this call shifts every other ordinal, which changes
                // ItemArray order and any access by position.
                AddCreditNoteIssueColumns();
                _columnMOPShortCode = new DataColumn("MOPShortCode", typeof(string));
                Columns.Add(_columnMOPShortCode);
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                _columnPOSBillMOPId = new DataColumn("POSBillMOPId", typeof(int));
                Columns.Add(_columnPOSBillMOPId);
                _columnPOSSessionId = new DataColumn("POSSessionId", typeof(int));
                Columns.Add(_columnPOSSessionId);
                _columnPOSStlmId = new DataColumn("POSStlmId", typeof(int));
                Columns.Add(_columnPOSStlmId);
                _columnAdjBaseAmt = new DataColumn("AdjBaseAmt", typeof(decimal));
                Columns.Add(_columnAdjBaseAmt);
                _columnBaseAmt = new DataColumn("BaseAmt", typeof(decimal));
                Columns.Add(_columnBaseAmt);
                _columnBaseBalance = new DataColumn("BaseBalance", typeof(decimal));
                Columns.Add(_columnBaseBalance);
                _columnBaseTender = new DataColumn("BaseTender", typeof(decimal));
                Columns.Add(_columnBaseTender);
                _columnCCHolderName = new DataColumn("CCHolderName", typeof(string));
                Columns.Add(_columnCCHolderName);
                _columnCCNo = new DataColumn("CCNo", typeof(string));
                Columns.Add(_columnCCNo);
                _columnCCType = new DataColumn("CCType", typeof(string));
                Columns.Add(_columnCCType);
                _columnCCValidUpto = new DataColumn("CCValidUpto", typeof(string));
                Columns.Add(_columnCCValidUpto);
                _columnForexAmt = new DataColumn("ForexAmt", typeof(decimal));
                Columns.Add(_columnForexAmt);
                _columnForexBalance = new DataColumn("ForexBalance", typeof(decimal));
                Columns.Add(_columnForexBalance);
                _columnForexRate = new DataColumn("ForexRate", typeof(decimal));
                Columns.Add(_columnForexRate);
                _columnForexTender = new DataColumn("ForexTender", typeof(decimal));
                Columns.Add(_columnForexTender);
                _columnMOPStlmDesc = new DataColumn("MOPStlmDesc", typeof(string));
                Columns.Add(_columnMOPStlmDesc);
                _columnLPRedemptionTokenId = new DataColumn("LPRedemptionTokenId", typeof(int));
                Columns.Add(_columnLPRedemptionTokenId);
                _columnPOSBillCNId = new DataColumn("POSBillCNId", typeof(int));
                Columns.Add(_columnPOSBillCNId);
                _columnGlobalPOSBillCNId = new DataColumn("GlobalPOSBillCNId", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNId);
                _columnGlobalPOSBillCNNo = new DataColumn("GlobalPOSBillCNNo", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNNo);
                _columnIsDenoApplicable = new DataColumn("IsDenoApplicable", typeof(int));
                Columns.Add(_columnIsDenoApplicable);
                _columnMOPType = new DataColumn("MOPType", typeof(string));
                Columns.Add(_columnMOPType);
                _columnDetail = new DataColumn("Detail", typeof(string));
                Columns.Add(_columnDetail);
                _columnRefPOSBillId = new DataColumn("RefPOSBillId", typeof(int));
                Columns.Add(_columnRefPOSBillId);
                _columnRefPOSBillMOPId = new DataColumn("RefPOSBillMOPId", typeof(int));
                Columns.Add(_columnRefPOSBillMOPId);
                _columnTender = new DataColumn("Tender", typeof(decimal));
                Columns.Add(_columnTender);
                _columnCreditNoteNumber = new DataColumn("CreditNoteNumber", typeof(string));
                Columns.Add(_columnCreditNoteNumber);
                _columnCNDate = new DataColumn("CNDate", typeof(DateTime));
                Columns.Add(_columnCNDate);
                _columnPOSBillCNDataVersion = new DataColumn("POSBillCNDataVersion", typeof(long));
                Columns.Add(_columnPOSBillCNDataVersion);
                _columnLPRedemptionTokenNo = new DataColumn("LPRedemptionTokenNo", typeof(string));
                Columns.Add(_columnLPRedemptionTokenNo);
                _columnRedeemOn = new DataColumn("RedeemOn", typeof(DateTime));
                Columns.Add(_columnRedeemOn);
                _columnRedeemPoint = new DataColumn("RedeemPoint", typeof(decimal));
                Columns.Add(_columnRedeemPoint);
                _columnLPRedemptionTokenMemberCardNo = new DataColumn("LPRedemptionTokenMemberCardNo", typeof(string));
                Columns.Add(_columnLPRedemptionTokenMemberCardNo);
                _columnPOSBillRedemptionTokenDataVersion = new DataColumn("POSBillRedemptionTokenDataVersion", typeof(long));
                Columns.Add(_columnPOSBillRedemptionTokenDataVersion);
                _columnTPEDC = new DataColumn("TPEDC", typeof(int));
                Columns.Add(_columnTPEDC);
                _columnTpEDCBankName = new DataColumn("TpEDCBankName", typeof(string));
                Columns.Add(_columnTpEDCBankName);
                _columnTpEDCCardType = new DataColumn("TpEDCCardType", typeof(string));
                Columns.Add(_columnTpEDCCardType);
                _columnTpEDCResponse = new DataColumn("TpEDCResponse", typeof(string));
                Columns.Add(_columnTpEDCResponse);
                _columnTpBillRefNumber = new DataColumn("TpBillRefNumber", typeof(string));
                Columns.Add(_columnTpBillRefNumber);
                _columnWalletRefNumber = new DataColumn("WalletRefNumber", typeof(string));
                Columns.Add(_columnWalletRefNumber);
                _columnWLTMobile = new DataColumn("WLTMobile", typeof(string));
                Columns.Add(_columnWLTMobile);
                _columnWLTOTPCode = new DataColumn("WLTOTPCode", typeof(string));
                Columns.Add(_columnWLTOTPCode);
                _columnWLTResponse = new DataColumn("WLTResponse", typeof(string));
                Columns.Add(_columnWLTResponse);
                _columnCCCommAmt = new DataColumn("CCCommAmt", typeof(decimal));
                Columns.Add(_columnCCCommAmt);
                _columnCreditNoteCustomerId = new DataColumn("CreditNoteCustomerId", typeof(string));
                Columns.Add(_columnCreditNoteCustomerId);
                _columnRecordType = new DataColumn("RecordType", typeof(string));
                Columns.Add(_columnRecordType);
                _columnBlockPromotionMode = new DataColumn("BlockPromotionMode", typeof(string));
                Columns.Add(_columnBlockPromotionMode);
                _columnCCCommPercent = new DataColumn("CCCommPercent", typeof(decimal));
                Columns.Add(_columnCCCommPercent);
                _columnDenoAmt = new DataColumn("DenoAmt", typeof(decimal));
                Columns.Add(_columnDenoAmt);
                _columnPerUnitValue = new DataColumn("PerUnitValue", typeof(decimal));
                Columns.Add(_columnPerUnitValue);
                _columnNoOfUnit = new DataColumn("NoOfUnit", typeof(int));
                Columns.Add(_columnNoOfUnit);
                _columnIsBaseCurrency = new DataColumn("IsBaseCurrency", typeof(int));
                Columns.Add(_columnIsBaseCurrency);
                _columnMOPId = new DataColumn("MOPId", typeof(string));
                Columns.Add(_columnMOPId);
                _columnMOPDesc = new DataColumn("MOPDesc", typeof(string));
                Columns.Add(_columnMOPDesc);
                _columnDisplayOrder = new DataColumn("DisplayOrder", typeof(int));
                Columns.Add(_columnDisplayOrder);
                _columnCurrencyId = new DataColumn("CurrencyId", typeof(string));
                Columns.Add(_columnCurrencyId);
                _columnCurrencyName = new DataColumn("CurrencyName", typeof(string));
                Columns.Add(_columnCurrencyName);
                _columnCurrencySymbol = new DataColumn("CurrencySymbol", typeof(string));
                Columns.Add(_columnCurrencySymbol);
                _columnAllowMultiLine = new DataColumn("AllowMultiLine", typeof(int));
                Columns.Add(_columnAllowMultiLine);
                _columnAllowGlobalIssueReceive = new DataColumn("AllowGlobalIssueReceive", typeof(int));
                Columns.Add(_columnAllowGlobalIssueReceive);
            }

            /// <summary>
            /// Serialization constructor. Columns come back from the serialized schema, so the
            /// fields stay null until InitVars runs. The CNI columns need no re-binding because
            /// their properties look them up by name.
            /// </summary>
            protected GVBillMOPsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Binds the 63 cached fields before any row property can be used.
                InitVars();
            }

            /// <summary>
            /// Binds each of the 63 cached fields to the column of the same name. A name absent
            /// from the schema leaves that field null, and the matching row property then fails
            /// when used.
            /// </summary>
            internal void InitVars()
            {
                _columnMOPShortCode = Columns["MOPShortCode"];
                _columnMOPName = Columns["MOPName"];
                _columnPOSBillId = Columns["POSBillId"];
                _columnPOSBillMOPId = Columns["POSBillMOPId"];
                _columnPOSSessionId = Columns["POSSessionId"];
                _columnPOSStlmId = Columns["POSStlmId"];
                _columnAdjBaseAmt = Columns["AdjBaseAmt"];
                _columnBaseAmt = Columns["BaseAmt"];
                _columnBaseBalance = Columns["BaseBalance"];
                _columnBaseTender = Columns["BaseTender"];
                _columnCCHolderName = Columns["CCHolderName"];
                _columnCCNo = Columns["CCNo"];
                _columnCCType = Columns["CCType"];
                _columnCCValidUpto = Columns["CCValidUpto"];
                _columnForexAmt = Columns["ForexAmt"];
                _columnForexBalance = Columns["ForexBalance"];
                _columnForexRate = Columns["ForexRate"];
                _columnForexTender = Columns["ForexTender"];
                _columnMOPStlmDesc = Columns["MOPStlmDesc"];
                _columnLPRedemptionTokenId = Columns["LPRedemptionTokenId"];
                _columnPOSBillCNId = Columns["POSBillCNId"];
                _columnGlobalPOSBillCNId = Columns["GlobalPOSBillCNId"];
                _columnGlobalPOSBillCNNo = Columns["GlobalPOSBillCNNo"];
                _columnIsDenoApplicable = Columns["IsDenoApplicable"];
                _columnMOPType = Columns["MOPType"];
                _columnDetail = Columns["Detail"];
                _columnRefPOSBillId = Columns["RefPOSBillId"];
                _columnRefPOSBillMOPId = Columns["RefPOSBillMOPId"];
                _columnTender = Columns["Tender"];
                _columnCreditNoteNumber = Columns["CreditNoteNumber"];
                _columnCNDate = Columns["CNDate"];
                _columnPOSBillCNDataVersion = Columns["POSBillCNDataVersion"];
                _columnLPRedemptionTokenNo = Columns["LPRedemptionTokenNo"];
                _columnRedeemOn = Columns["RedeemOn"];
                _columnRedeemPoint = Columns["RedeemPoint"];
                _columnLPRedemptionTokenMemberCardNo = Columns["LPRedemptionTokenMemberCardNo"];
                _columnPOSBillRedemptionTokenDataVersion = Columns["POSBillRedemptionTokenDataVersion"];
                _columnTPEDC = Columns["TPEDC"];
                _columnTpEDCBankName = Columns["TpEDCBankName"];
                _columnTpEDCCardType = Columns["TpEDCCardType"];
                _columnTpEDCResponse = Columns["TpEDCResponse"];
                _columnTpBillRefNumber = Columns["TpBillRefNumber"];
                _columnWalletRefNumber = Columns["WalletRefNumber"];
                _columnWLTMobile = Columns["WLTMobile"];
                _columnWLTOTPCode = Columns["WLTOTPCode"];
                _columnWLTResponse = Columns["WLTResponse"];
                _columnCCCommAmt = Columns["CCCommAmt"];
                _columnCreditNoteCustomerId = Columns["CreditNoteCustomerId"];
                _columnRecordType = Columns["RecordType"];
                _columnBlockPromotionMode = Columns["BlockPromotionMode"];
                _columnCCCommPercent = Columns["CCCommPercent"];
                _columnDenoAmt = Columns["DenoAmt"];
                _columnPerUnitValue = Columns["PerUnitValue"];
                _columnNoOfUnit = Columns["NoOfUnit"];
                _columnIsBaseCurrency = Columns["IsBaseCurrency"];
                _columnMOPId = Columns["MOPId"];
                _columnMOPDesc = Columns["MOPDesc"];
                _columnDisplayOrder = Columns["DisplayOrder"];
                _columnCurrencyId = Columns["CurrencyId"];
                _columnCurrencyName = Columns["CurrencyName"];
                _columnCurrencySymbol = Columns["CurrencySymbol"];
                _columnAllowMultiLine = Columns["AllowMultiLine"];
                _columnAllowGlobalIssueReceive = Columns["AllowGlobalIssueReceive"];
            }

            /// <summary>
            /// These return the cached fields, so they reflect the columns bound by the last
            /// constructor or InitVars run.
            /// </summary>
            public DataColumn MOPShortCodeColumn { get { return _columnMOPShortCode; } }
            public DataColumn MOPNameColumn { get { return _columnMOPName; } }
            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn POSBillMOPIdColumn { get { return _columnPOSBillMOPId; } }
            public DataColumn POSSessionIdColumn { get { return _columnPOSSessionId; } }
            public DataColumn POSStlmIdColumn { get { return _columnPOSStlmId; } }
            public DataColumn AdjBaseAmtColumn { get { return _columnAdjBaseAmt; } }
            public DataColumn BaseAmtColumn { get { return _columnBaseAmt; } }
            public DataColumn BaseBalanceColumn { get { return _columnBaseBalance; } }
            public DataColumn BaseTenderColumn { get { return _columnBaseTender; } }
            public DataColumn CCHolderNameColumn { get { return _columnCCHolderName; } }
            public DataColumn CCNoColumn { get { return _columnCCNo; } }
            public DataColumn CCTypeColumn { get { return _columnCCType; } }
            public DataColumn CCValidUptoColumn { get { return _columnCCValidUpto; } }
            public DataColumn ForexAmtColumn { get { return _columnForexAmt; } }
            public DataColumn ForexBalanceColumn { get { return _columnForexBalance; } }
            public DataColumn ForexRateColumn { get { return _columnForexRate; } }
            public DataColumn ForexTenderColumn { get { return _columnForexTender; } }
            public DataColumn MOPStlmDescColumn { get { return _columnMOPStlmDesc; } }
            public DataColumn LPRedemptionTokenIdColumn { get { return _columnLPRedemptionTokenId; } }
            public DataColumn POSBillCNIdColumn { get { return _columnPOSBillCNId; } }
            public DataColumn GlobalPOSBillCNIdColumn { get { return _columnGlobalPOSBillCNId; } }
            public DataColumn GlobalPOSBillCNNoColumn { get { return _columnGlobalPOSBillCNNo; } }
            public DataColumn IsDenoApplicableColumn { get { return _columnIsDenoApplicable; } }
            public DataColumn MOPTypeColumn { get { return _columnMOPType; } }
            public DataColumn DetailColumn { get { return _columnDetail; } }
            public DataColumn RefPOSBillIdColumn { get { return _columnRefPOSBillId; } }
            public DataColumn RefPOSBillMOPIdColumn { get { return _columnRefPOSBillMOPId; } }
            public DataColumn TenderColumn { get { return _columnTender; } }
            public DataColumn CreditNoteNumberColumn { get { return _columnCreditNoteNumber; } }
            public DataColumn CNDateColumn { get { return _columnCNDate; } }
            public DataColumn POSBillCNDataVersionColumn { get { return _columnPOSBillCNDataVersion; } }
            public DataColumn LPRedemptionTokenNoColumn { get { return _columnLPRedemptionTokenNo; } }
            public DataColumn RedeemOnColumn { get { return _columnRedeemOn; } }
            public DataColumn RedeemPointColumn { get { return _columnRedeemPoint; } }
            public DataColumn LPRedemptionTokenMemberCardNoColumn { get { return _columnLPRedemptionTokenMemberCardNo; } }
            public DataColumn POSBillRedemptionTokenDataVersionColumn { get { return _columnPOSBillRedemptionTokenDataVersion; } }
            public DataColumn TPEDCColumn { get { return _columnTPEDC; } }
            public DataColumn TpEDCBankNameColumn { get { return _columnTpEDCBankName; } }
            public DataColumn TpEDCCardTypeColumn { get { return _columnTpEDCCardType; } }
            public DataColumn TpEDCResponseColumn { get { return _columnTpEDCResponse; } }
            public DataColumn TpBillRefNumberColumn { get { return _columnTpBillRefNumber; } }
            public DataColumn WalletRefNumberColumn { get { return _columnWalletRefNumber; } }
            public DataColumn WLTMobileColumn { get { return _columnWLTMobile; } }
            public DataColumn WLTOTPCodeColumn { get { return _columnWLTOTPCode; } }
            public DataColumn WLTResponseColumn { get { return _columnWLTResponse; } }
            public DataColumn CCCommAmtColumn { get { return _columnCCCommAmt; } }
            public DataColumn CreditNoteCustomerIdColumn { get { return _columnCreditNoteCustomerId; } }
            public DataColumn RecordTypeColumn { get { return _columnRecordType; } }
            public DataColumn BlockPromotionModeColumn { get { return _columnBlockPromotionMode; } }
            public DataColumn CCCommPercentColumn { get { return _columnCCCommPercent; } }
            public DataColumn DenoAmtColumn { get { return _columnDenoAmt; } }
            public DataColumn PerUnitValueColumn { get { return _columnPerUnitValue; } }
            public DataColumn NoOfUnitColumn { get { return _columnNoOfUnit; } }
            public DataColumn IsBaseCurrencyColumn { get { return _columnIsBaseCurrency; } }
            public DataColumn MOPIdColumn { get { return _columnMOPId; } }
            public DataColumn MOPDescColumn { get { return _columnMOPDesc; } }
            public DataColumn DisplayOrderColumn { get { return _columnDisplayOrder; } }
            public DataColumn CurrencyIdColumn { get { return _columnCurrencyId; } }
            public DataColumn CurrencyNameColumn { get { return _columnCurrencyName; } }
            public DataColumn CurrencySymbolColumn { get { return _columnCurrencySymbol; } }
            public DataColumn AllowMultiLineColumn { get { return _columnAllowMultiLine; } }
            public DataColumn AllowGlobalIssueReceiveColumn { get { return _columnAllowGlobalIssueReceive; } }

            /// <summary>
            /// Same as Rows.Count, so it includes Deleted rows not yet accepted. Reading a Deleted
            /// row's properties through the indexer throws DeletedRowInaccessibleException.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Typed indexer over Rows. An out-of-range index throws IndexOutOfRangeException.
            /// </summary>
            public GVBillMOPsRow this[int index] { get { return (GVBillMOPsRow)Rows[index]; } }

            /// <summary>
            /// Creates a detached row with every column DBNull, CNIStoreId and CNIBillNo included.
            /// Reading CNIStoreId before assigning it throws.
            /// </summary>
            public GVBillMOPsRow NewGVBillMOPsRow() { return (GVBillMOPsRow)NewRow(); }

            /// <summary>
            /// A row can be added once. Adding it again, or adding a row made by another table,
            /// throws ArgumentException.
            /// </summary>
            public void AddGVBillMOPsRow(GVBillMOPsRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright. GVBillMOPDeno rows with the same POSBillMOPId stay,
            /// because no relation cascades the removal.
            /// </summary>
            public void RemoveGVBillMOPsRow(GVBillMOPsRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars re-binds the 63 cached fields to the clone's columns after base.Clone gives
            /// it this schema. The CNI properties find their columns by name and need no
            /// re-binding.
            /// </summary>
            public override DataTable Clone()
            {
                GVBillMOPsDataTable clone = (GVBillMOPsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base Clone and Copy create a GVBillMOPsDataTable rather than a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new GVBillMOPsDataTable(); }

            /// <summary>
            /// Makes every row of this table a GVBillMOPsRow, which the casts in the indexer and in
            /// NewGVBillMOPsRow rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GVBillMOPsRow(builder); }

            /// <summary>
            /// Row class the base table uses when it allocates typed row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(GVBillMOPsRow); }
        }

        /// <summary>A row of the GVBillMOPs table.</summary>
        public partial class GVBillMOPsRow : DataRow
        {
            /// <summary>
            /// Owning table, cached once so every property reaches its column through the table's
            /// fields.
            /// </summary>
            private readonly GVBillMOPsDataTable _table;

            /// <summary>
            /// Internal, so outside code gets these rows only through the table's NewGVBillMOPsRow
            /// or its own row creation.
            /// </summary>
            internal GVBillMOPsRow(DataRowBuilder builder)
                : base(builder)
            {
                // Holds because GVBillMOPsDataTable.NewRowFromBuilder is what builds these rows.
                _table = (GVBillMOPsDataTable)Table;
            }

            /// <summary>
            /// Every property of this row follows one rule. The getter unboxes or casts the stored
            /// object, so DBNull throws InvalidCastException. The setter stores the value and, on a
            /// row already in the table, raises the column change events and can mark the row
            /// Modified.
            /// </summary>
            public string MOPShortCode
            {
                get { return (string)this[_table.MOPShortCodeColumn]; }
                set { this[_table.MOPShortCodeColumn] = value; }
            }

            public bool IsMOPShortCodeNull() { return IsNull(_table.MOPShortCodeColumn); }

            public void SetMOPShortCodeNull() { this[_table.MOPShortCodeColumn] = Convert.DBNull; }

            public string MOPName
            {
                get { return (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            /// <summary>
            /// An unset POSBillId throws on read rather than returning 0, so test IsPOSBillIdNull
            /// first.
            /// </summary>
            public int POSBillId
            {
                get { return (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }

            /// <summary>
            /// GVBillMOPDeno rows carry this same value in their own POSBillMOPId column. The two
            /// are matched by value only.
            /// </summary>
            public int POSBillMOPId
            {
                get { return (int)this[_table.POSBillMOPIdColumn]; }
                set { this[_table.POSBillMOPIdColumn] = value; }
            }

            public bool IsPOSBillMOPIdNull() { return IsNull(_table.POSBillMOPIdColumn); }

            public void SetPOSBillMOPIdNull() { this[_table.POSBillMOPIdColumn] = Convert.DBNull; }

            public int POSSessionId
            {
                get { return (int)this[_table.POSSessionIdColumn]; }
                set { this[_table.POSSessionIdColumn] = value; }
            }

            public bool IsPOSSessionIdNull() { return IsNull(_table.POSSessionIdColumn); }

            public void SetPOSSessionIdNull() { this[_table.POSSessionIdColumn] = Convert.DBNull; }

            public int POSStlmId
            {
                get { return (int)this[_table.POSStlmIdColumn]; }
                set { this[_table.POSStlmIdColumn] = value; }
            }

            public bool IsPOSStlmIdNull() { return IsNull(_table.POSStlmIdColumn); }

            public void SetPOSStlmIdNull() { this[_table.POSStlmIdColumn] = Convert.DBNull; }

            /// <summary>
            /// AdjBaseAmt is stored as given; no property here derives it from BaseAmt, BaseTender
            /// or BaseBalance.
            /// </summary>
            public decimal AdjBaseAmt
            {
                get { return (decimal)this[_table.AdjBaseAmtColumn]; }
                set { this[_table.AdjBaseAmtColumn] = value; }
            }

            public bool IsAdjBaseAmtNull() { return IsNull(_table.AdjBaseAmtColumn); }

            public void SetAdjBaseAmtNull() { this[_table.AdjBaseAmtColumn] = Convert.DBNull; }

            public decimal BaseAmt
            {
                get { return (decimal)this[_table.BaseAmtColumn]; }
                set { this[_table.BaseAmtColumn] = value; }
            }

            public bool IsBaseAmtNull() { return IsNull(_table.BaseAmtColumn); }

            public void SetBaseAmtNull() { this[_table.BaseAmtColumn] = Convert.DBNull; }

            public decimal BaseBalance
            {
                get { return (decimal)this[_table.BaseBalanceColumn]; }
                set { this[_table.BaseBalanceColumn] = value; }
            }

            public bool IsBaseBalanceNull() { return IsNull(_table.BaseBalanceColumn); }

            public void SetBaseBalanceNull() { this[_table.BaseBalanceColumn] = Convert.DBNull; }

            public decimal BaseTender
            {
                get { return (decimal)this[_table.BaseTenderColumn]; }
                set { this[_table.BaseTenderColumn] = value; }
            }

            public bool IsBaseTenderNull() { return IsNull(_table.BaseTenderColumn); }

            public void SetBaseTenderNull() { this[_table.BaseTenderColumn] = Convert.DBNull; }

            public string CCHolderName
            {
                get { return (string)this[_table.CCHolderNameColumn]; }
                set { this[_table.CCHolderNameColumn] = value; }
            }

            public bool IsCCHolderNameNull() { return IsNull(_table.CCHolderNameColumn); }

            public void SetCCHolderNameNull() { this[_table.CCHolderNameColumn] = Convert.DBNull; }

            public string CCNo
            {
                get { return (string)this[_table.CCNoColumn]; }
                set { this[_table.CCNoColumn] = value; }
            }

            public bool IsCCNoNull() { return IsNull(_table.CCNoColumn); }

            public void SetCCNoNull() { this[_table.CCNoColumn] = Convert.DBNull; }

            public string CCType
            {
                get { return (string)this[_table.CCTypeColumn]; }
                set { this[_table.CCTypeColumn] = value; }
            }

            public bool IsCCTypeNull() { return IsNull(_table.CCTypeColumn); }

            public void SetCCTypeNull() { this[_table.CCTypeColumn] = Convert.DBNull; }

            /// <summary>
            /// CCValidUpto is text, not a DateTime, so the getter returns the string exactly as
            /// stored.
            /// </summary>
            public string CCValidUpto
            {
                get { return (string)this[_table.CCValidUptoColumn]; }
                set { this[_table.CCValidUptoColumn] = value; }
            }

            public bool IsCCValidUptoNull() { return IsNull(_table.CCValidUptoColumn); }

            public void SetCCValidUptoNull() { this[_table.CCValidUptoColumn] = Convert.DBNull; }

            public decimal ForexAmt
            {
                get { return (decimal)this[_table.ForexAmtColumn]; }
                set { this[_table.ForexAmtColumn] = value; }
            }

            public bool IsForexAmtNull() { return IsNull(_table.ForexAmtColumn); }

            public void SetForexAmtNull() { this[_table.ForexAmtColumn] = Convert.DBNull; }

            public decimal ForexBalance
            {
                get { return (decimal)this[_table.ForexBalanceColumn]; }
                set { this[_table.ForexBalanceColumn] = value; }
            }

            public bool IsForexBalanceNull() { return IsNull(_table.ForexBalanceColumn); }

            public void SetForexBalanceNull() { this[_table.ForexBalanceColumn] = Convert.DBNull; }

            /// <summary>
            /// ForexRate is a plain decimal. Assigning it does not recompute ForexAmt, BaseAmt or
            /// any other column.
            /// </summary>
            public decimal ForexRate
            {
                get { return (decimal)this[_table.ForexRateColumn]; }
                set { this[_table.ForexRateColumn] = value; }
            }

            public bool IsForexRateNull() { return IsNull(_table.ForexRateColumn); }

            public void SetForexRateNull() { this[_table.ForexRateColumn] = Convert.DBNull; }

            public decimal ForexTender
            {
                get { return (decimal)this[_table.ForexTenderColumn]; }
                set { this[_table.ForexTenderColumn] = value; }
            }

            public bool IsForexTenderNull() { return IsNull(_table.ForexTenderColumn); }

            public void SetForexTenderNull() { this[_table.ForexTenderColumn] = Convert.DBNull; }

            public string MOPStlmDesc
            {
                get { return (string)this[_table.MOPStlmDescColumn]; }
                set { this[_table.MOPStlmDescColumn] = value; }
            }

            public bool IsMOPStlmDescNull() { return IsNull(_table.MOPStlmDescColumn); }

            public void SetMOPStlmDescNull() { this[_table.MOPStlmDescColumn] = Convert.DBNull; }

            /// <summary>
            /// The same token id also appears as an int in RedemptionTokens.LPRedemptionTokenId and
            /// GVBillMOPDeno.LPRedemptionTokenId.
            /// </summary>
            public int LPRedemptionTokenId
            {
                get { return (int)this[_table.LPRedemptionTokenIdColumn]; }
                set { this[_table.LPRedemptionTokenIdColumn] = value; }
            }

            public bool IsLPRedemptionTokenIdNull() { return IsNull(_table.LPRedemptionTokenIdColumn); }

            public void SetLPRedemptionTokenIdNull() { this[_table.LPRedemptionTokenIdColumn] = Convert.DBNull; }

            /// <summary>
            /// POSBillCNId is an int, unlike GlobalPOSBillCNId below, which is text.
            /// </summary>
            public int POSBillCNId
            {
                get { return (int)this[_table.POSBillCNIdColumn]; }
                set { this[_table.POSBillCNIdColumn] = value; }
            }

            public bool IsPOSBillCNIdNull() { return IsNull(_table.POSBillCNIdColumn); }

            public void SetPOSBillCNIdNull() { this[_table.POSBillCNIdColumn] = Convert.DBNull; }

            /// <summary>
            /// A string-typed id. An unset value still throws on read, like the int ids, because
            /// casting DBNull to string is not null.
            /// </summary>
            public string GlobalPOSBillCNId
            {
                get { return (string)this[_table.GlobalPOSBillCNIdColumn]; }
                set { this[_table.GlobalPOSBillCNIdColumn] = value; }
            }

            public bool IsGlobalPOSBillCNIdNull() { return IsNull(_table.GlobalPOSBillCNIdColumn); }

            public void SetGlobalPOSBillCNIdNull() { this[_table.GlobalPOSBillCNIdColumn] = Convert.DBNull; }

            public string GlobalPOSBillCNNo
            {
                get { return (string)this[_table.GlobalPOSBillCNNoColumn]; }
                set { this[_table.GlobalPOSBillCNNoColumn] = value; }
            }

            public bool IsGlobalPOSBillCNNoNull() { return IsNull(_table.GlobalPOSBillCNNoColumn); }

            public void SetGlobalPOSBillCNNoNull() { this[_table.GlobalPOSBillCNNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Returns int, not bool. GVBillMOPDeno's IsDenoApplicable returns bool under the same
            /// name.
            /// </summary>
            public int IsDenoApplicable
            {
                get { return (int)this[_table.IsDenoApplicableColumn]; }
                set { this[_table.IsDenoApplicableColumn] = value; }
            }

            public bool IsIsDenoApplicableNull() { return IsNull(_table.IsDenoApplicableColumn); }

            public void SetIsDenoApplicableNull() { this[_table.IsDenoApplicableColumn] = Convert.DBNull; }

            public string MOPType
            {
                get { return (string)this[_table.MOPTypeColumn]; }
                set { this[_table.MOPTypeColumn] = value; }
            }

            public bool IsMOPTypeNull() { return IsNull(_table.MOPTypeColumn); }

            public void SetMOPTypeNull() { this[_table.MOPTypeColumn] = Convert.DBNull; }

            public string Detail
            {
                get { return (string)this[_table.DetailColumn]; }
                set { this[_table.DetailColumn] = value; }
            }

            public bool IsDetailNull() { return IsNull(_table.DetailColumn); }

            public void SetDetailNull() { this[_table.DetailColumn] = Convert.DBNull; }

            /// <summary>
            /// RefPOSBillId can be set without RefPOSBillMOPId and the other way round, since each
            /// has its own null state.
            /// </summary>
            public int RefPOSBillId
            {
                get { return (int)this[_table.RefPOSBillIdColumn]; }
                set { this[_table.RefPOSBillIdColumn] = value; }
            }

            public bool IsRefPOSBillIdNull() { return IsNull(_table.RefPOSBillIdColumn); }

            public void SetRefPOSBillIdNull() { this[_table.RefPOSBillIdColumn] = Convert.DBNull; }

            public int RefPOSBillMOPId
            {
                get { return (int)this[_table.RefPOSBillMOPIdColumn]; }
                set { this[_table.RefPOSBillMOPIdColumn] = value; }
            }

            public bool IsRefPOSBillMOPIdNull() { return IsNull(_table.RefPOSBillMOPIdColumn); }

            public void SetRefPOSBillMOPIdNull() { this[_table.RefPOSBillMOPIdColumn] = Convert.DBNull; }

            public decimal Tender
            {
                get { return (decimal)this[_table.TenderColumn]; }
                set { this[_table.TenderColumn] = value; }
            }

            public bool IsTenderNull() { return IsNull(_table.TenderColumn); }

            public void SetTenderNull() { this[_table.TenderColumn] = Convert.DBNull; }

            public string CreditNoteNumber
            {
                get { return (string)this[_table.CreditNoteNumberColumn]; }
                set { this[_table.CreditNoteNumberColumn] = value; }
            }

            public bool IsCreditNoteNumberNull() { return IsNull(_table.CreditNoteNumberColumn); }

            public void SetCreditNoteNumberNull() { this[_table.CreditNoteNumberColumn] = Convert.DBNull; }

            /// <summary>
            /// CNDate is a DateTime that throws on read while unset, so check IsCNDateNull first.
            /// </summary>
            public DateTime CNDate
            {
                get { return (DateTime)this[_table.CNDateColumn]; }
                set { this[_table.CNDateColumn] = value; }
            }

            public bool IsCNDateNull() { return IsNull(_table.CNDateColumn); }

            public void SetCNDateNull() { this[_table.CNDateColumn] = Convert.DBNull; }

            /// <summary>
            /// The getter unboxes to long, which matches the column type the table created, so only
            /// long values read back here.
            /// </summary>
            public long POSBillCNDataVersion
            {
                get { return (long)this[_table.POSBillCNDataVersionColumn]; }
                set { this[_table.POSBillCNDataVersionColumn] = value; }
            }

            public bool IsPOSBillCNDataVersionNull() { return IsNull(_table.POSBillCNDataVersionColumn); }

            public void SetPOSBillCNDataVersionNull() { this[_table.POSBillCNDataVersionColumn] = Convert.DBNull; }

            public string LPRedemptionTokenNo
            {
                get { return (string)this[_table.LPRedemptionTokenNoColumn]; }
                set { this[_table.LPRedemptionTokenNoColumn] = value; }
            }

            public bool IsLPRedemptionTokenNoNull() { return IsNull(_table.LPRedemptionTokenNoColumn); }

            public void SetLPRedemptionTokenNoNull() { this[_table.LPRedemptionTokenNoColumn] = Convert.DBNull; }

            public DateTime RedeemOn
            {
                get { return (DateTime)this[_table.RedeemOnColumn]; }
                set { this[_table.RedeemOnColumn] = value; }
            }

            public bool IsRedeemOnNull() { return IsNull(_table.RedeemOnColumn); }

            public void SetRedeemOnNull() { this[_table.RedeemOnColumn] = Convert.DBNull; }

            public decimal RedeemPoint
            {
                get { return (decimal)this[_table.RedeemPointColumn]; }
                set { this[_table.RedeemPointColumn] = value; }
            }

            public bool IsRedeemPointNull() { return IsNull(_table.RedeemPointColumn); }

            public void SetRedeemPointNull() { this[_table.RedeemPointColumn] = Convert.DBNull; }

            public string LPRedemptionTokenMemberCardNo
            {
                get { return (string)this[_table.LPRedemptionTokenMemberCardNoColumn]; }
                set { this[_table.LPRedemptionTokenMemberCardNoColumn] = value; }
            }

            public bool IsLPRedemptionTokenMemberCardNoNull() { return IsNull(_table.LPRedemptionTokenMemberCardNoColumn); }

            public void SetLPRedemptionTokenMemberCardNoNull() { this[_table.LPRedemptionTokenMemberCardNoColumn] = Convert.DBNull; }

            public long POSBillRedemptionTokenDataVersion
            {
                get { return (long)this[_table.POSBillRedemptionTokenDataVersionColumn]; }
                set { this[_table.POSBillRedemptionTokenDataVersionColumn] = value; }
            }

            public bool IsPOSBillRedemptionTokenDataVersionNull() { return IsNull(_table.POSBillRedemptionTokenDataVersionColumn); }

            public void SetPOSBillRedemptionTokenDataVersionNull() { this[_table.POSBillRedemptionTokenDataVersionColumn] = Convert.DBNull; }

            /// <summary>
            /// TPEDC returns int, while TpEDCBankName, TpEDCCardType and TpEDCResponse return
            /// strings.
            /// </summary>
            public int TPEDC
            {
                get { return (int)this[_table.TPEDCColumn]; }
                set { this[_table.TPEDCColumn] = value; }
            }

            public bool IsTPEDCNull() { return IsNull(_table.TPEDCColumn); }

            public void SetTPEDCNull() { this[_table.TPEDCColumn] = Convert.DBNull; }

            public string TpEDCBankName
            {
                get { return (string)this[_table.TpEDCBankNameColumn]; }
                set { this[_table.TpEDCBankNameColumn] = value; }
            }

            public bool IsTpEDCBankNameNull() { return IsNull(_table.TpEDCBankNameColumn); }

            public void SetTpEDCBankNameNull() { this[_table.TpEDCBankNameColumn] = Convert.DBNull; }

            public string TpEDCCardType
            {
                get { return (string)this[_table.TpEDCCardTypeColumn]; }
                set { this[_table.TpEDCCardTypeColumn] = value; }
            }

            public bool IsTpEDCCardTypeNull() { return IsNull(_table.TpEDCCardTypeColumn); }

            public void SetTpEDCCardTypeNull() { this[_table.TpEDCCardTypeColumn] = Convert.DBNull; }

            public string TpEDCResponse
            {
                get { return (string)this[_table.TpEDCResponseColumn]; }
                set { this[_table.TpEDCResponseColumn] = value; }
            }

            public bool IsTpEDCResponseNull() { return IsNull(_table.TpEDCResponseColumn); }

            public void SetTpEDCResponseNull() { this[_table.TpEDCResponseColumn] = Convert.DBNull; }

            public string TpBillRefNumber
            {
                get { return (string)this[_table.TpBillRefNumberColumn]; }
                set { this[_table.TpBillRefNumberColumn] = value; }
            }

            public bool IsTpBillRefNumberNull() { return IsNull(_table.TpBillRefNumberColumn); }

            public void SetTpBillRefNumberNull() { this[_table.TpBillRefNumberColumn] = Convert.DBNull; }

            public string WalletRefNumber
            {
                get { return (string)this[_table.WalletRefNumberColumn]; }
                set { this[_table.WalletRefNumberColumn] = value; }
            }

            public bool IsWalletRefNumberNull() { return IsNull(_table.WalletRefNumberColumn); }

            public void SetWalletRefNumberNull() { this[_table.WalletRefNumberColumn] = Convert.DBNull; }

            public string WLTMobile
            {
                get { return (string)this[_table.WLTMobileColumn]; }
                set { this[_table.WLTMobileColumn] = value; }
            }

            public bool IsWLTMobileNull() { return IsNull(_table.WLTMobileColumn); }

            public void SetWLTMobileNull() { this[_table.WLTMobileColumn] = Convert.DBNull; }

            public string WLTOTPCode
            {
                get { return (string)this[_table.WLTOTPCodeColumn]; }
                set { this[_table.WLTOTPCodeColumn] = value; }
            }

            public bool IsWLTOTPCodeNull() { return IsNull(_table.WLTOTPCodeColumn); }

            public void SetWLTOTPCodeNull() { this[_table.WLTOTPCodeColumn] = Convert.DBNull; }

            public string WLTResponse
            {
                get { return (string)this[_table.WLTResponseColumn]; }
                set { this[_table.WLTResponseColumn] = value; }
            }

            public bool IsWLTResponseNull() { return IsNull(_table.WLTResponseColumn); }

            public void SetWLTResponseNull() { this[_table.WLTResponseColumn] = Convert.DBNull; }

            public decimal CCCommAmt
            {
                get { return (decimal)this[_table.CCCommAmtColumn]; }
                set { this[_table.CCCommAmtColumn] = value; }
            }

            public bool IsCCCommAmtNull() { return IsNull(_table.CCCommAmtColumn); }

            public void SetCCCommAmtNull() { this[_table.CCCommAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// A string here, while GVBillMOPDeno.CreditNoteCustomerId is an int. Moving the value
            /// between them needs an explicit conversion, and that conversion fails for text that
            /// is not a whole number.
            /// </summary>
            public string CreditNoteCustomerId
            {
                get { return (string)this[_table.CreditNoteCustomerIdColumn]; }
                set { this[_table.CreditNoteCustomerIdColumn] = value; }
            }

            public bool IsCreditNoteCustomerIdNull() { return IsNull(_table.CreditNoteCustomerIdColumn); }

            public void SetCreditNoteCustomerIdNull() { this[_table.CreditNoteCustomerIdColumn] = Convert.DBNull; }

            public string RecordType
            {
                get { return (string)this[_table.RecordTypeColumn]; }
                set { this[_table.RecordTypeColumn] = value; }
            }

            public bool IsRecordTypeNull() { return IsNull(_table.RecordTypeColumn); }

            public void SetRecordTypeNull() { this[_table.RecordTypeColumn] = Convert.DBNull; }

            public string BlockPromotionMode
            {
                get { return (string)this[_table.BlockPromotionModeColumn]; }
                set { this[_table.BlockPromotionModeColumn] = value; }
            }

            public bool IsBlockPromotionModeNull() { return IsNull(_table.BlockPromotionModeColumn); }

            public void SetBlockPromotionModeNull() { this[_table.BlockPromotionModeColumn] = Convert.DBNull; }

            public decimal CCCommPercent
            {
                get { return (decimal)this[_table.CCCommPercentColumn]; }
                set { this[_table.CCCommPercentColumn] = value; }
            }

            public bool IsCCCommPercentNull() { return IsNull(_table.CCCommPercentColumn); }

            public void SetCCCommPercentNull() { this[_table.CCCommPercentColumn] = Convert.DBNull; }

            public decimal DenoAmt
            {
                get { return (decimal)this[_table.DenoAmtColumn]; }
                set { this[_table.DenoAmtColumn] = value; }
            }

            public bool IsDenoAmtNull() { return IsNull(_table.DenoAmtColumn); }

            public void SetDenoAmtNull() { this[_table.DenoAmtColumn] = Convert.DBNull; }

            public decimal PerUnitValue
            {
                get { return (decimal)this[_table.PerUnitValueColumn]; }
                set { this[_table.PerUnitValueColumn] = value; }
            }

            public bool IsPerUnitValueNull() { return IsNull(_table.PerUnitValueColumn); }

            public void SetPerUnitValueNull() { this[_table.PerUnitValueColumn] = Convert.DBNull; }

            /// <summary>
            /// NoOfUnit is an int on this row but a decimal on GVBillMOPDeno rows, so a fractional
            /// count from there cannot be stored here without rounding.
            /// </summary>
            public int NoOfUnit
            {
                get { return (int)this[_table.NoOfUnitColumn]; }
                set { this[_table.NoOfUnitColumn] = value; }
            }

            public bool IsNoOfUnitNull() { return IsNull(_table.NoOfUnitColumn); }

            public void SetNoOfUnitNull() { this[_table.NoOfUnitColumn] = Convert.DBNull; }

            /// <summary>
            /// An int flag column; the getter returns the stored number, not a bool.
            /// </summary>
            public int IsBaseCurrency
            {
                get { return (int)this[_table.IsBaseCurrencyColumn]; }
                set { this[_table.IsBaseCurrencyColumn] = value; }
            }

            public bool IsIsBaseCurrencyNull() { return IsNull(_table.IsBaseCurrencyColumn); }

            public void SetIsBaseCurrencyNull() { this[_table.IsBaseCurrencyColumn] = Convert.DBNull; }

            /// <summary>
            /// MOPId is text, unlike the int POS ids on this row.
            /// </summary>
            public string MOPId
            {
                get { return (string)this[_table.MOPIdColumn]; }
                set { this[_table.MOPIdColumn] = value; }
            }

            public bool IsMOPIdNull() { return IsNull(_table.MOPIdColumn); }

            public void SetMOPIdNull() { this[_table.MOPIdColumn] = Convert.DBNull; }

            public string MOPDesc
            {
                get { return (string)this[_table.MOPDescColumn]; }
                set { this[_table.MOPDescColumn] = value; }
            }

            public bool IsMOPDescNull() { return IsNull(_table.MOPDescColumn); }

            public void SetMOPDescNull() { this[_table.MOPDescColumn] = Convert.DBNull; }

            /// <summary>
            /// DisplayOrder is stored as given. Neither Rows nor the indexer is ordered by it: rows
            /// come back in insertion order unless a view sorts them.
            /// </summary>
            public int DisplayOrder
            {
                get { return (int)this[_table.DisplayOrderColumn]; }
                set { this[_table.DisplayOrderColumn] = value; }
            }

            public bool IsDisplayOrderNull() { return IsNull(_table.DisplayOrderColumn); }

            public void SetDisplayOrderNull() { this[_table.DisplayOrderColumn] = Convert.DBNull; }

            public string CurrencyId
            {
                get { return (string)this[_table.CurrencyIdColumn]; }
                set { this[_table.CurrencyIdColumn] = value; }
            }

            public bool IsCurrencyIdNull() { return IsNull(_table.CurrencyIdColumn); }

            public void SetCurrencyIdNull() { this[_table.CurrencyIdColumn] = Convert.DBNull; }

            public string CurrencyName
            {
                get { return (string)this[_table.CurrencyNameColumn]; }
                set { this[_table.CurrencyNameColumn] = value; }
            }

            public bool IsCurrencyNameNull() { return IsNull(_table.CurrencyNameColumn); }

            public void SetCurrencyNameNull() { this[_table.CurrencyNameColumn] = Convert.DBNull; }

            public string CurrencySymbol
            {
                get { return (string)this[_table.CurrencySymbolColumn]; }
                set { this[_table.CurrencySymbolColumn] = value; }
            }

            public bool IsCurrencySymbolNull() { return IsNull(_table.CurrencySymbolColumn); }

            public void SetCurrencySymbolNull() { this[_table.CurrencySymbolColumn] = Convert.DBNull; }

            /// <summary>
            /// An int like IsBaseCurrency, with no bool conversion.
            /// </summary>
            public int AllowMultiLine
            {
                get { return (int)this[_table.AllowMultiLineColumn]; }
                set { this[_table.AllowMultiLineColumn] = value; }
            }

            public bool IsAllowMultiLineNull() { return IsNull(_table.AllowMultiLineColumn); }

            public void SetAllowMultiLineNull() { this[_table.AllowMultiLineColumn] = Convert.DBNull; }

            /// <summary>
            /// The last column of the table, at ordinal 64 after the two CNI columns.
            /// </summary>
            public int AllowGlobalIssueReceive
            {
                get { return (int)this[_table.AllowGlobalIssueReceiveColumn]; }
                set { this[_table.AllowGlobalIssueReceiveColumn] = value; }
            }

            public bool IsAllowGlobalIssueReceiveNull() { return IsNull(_table.AllowGlobalIssueReceiveColumn); }

            public void SetAllowGlobalIssueReceiveNull() { this[_table.AllowGlobalIssueReceiveColumn] = Convert.DBNull; }
        }

        /// <summary>The GVBillMOPDeno table.</summary>
        [Serializable]
        public partial class GVBillMOPDenoDataTable : TypedTableBase<GVBillMOPDenoRow>
        {
            /// <summary>
            /// Cached references for all 26 columns the constructor creates. Several names repeat
            /// GVBillMOPs columns, but NoOfUnit, IsDenoApplicable and CreditNoteCustomerId have
            /// different types here.
            /// </summary>
            private DataColumn _columnSerialNo;
            private DataColumn _columnDenoNo;
            private DataColumn _columnPerUnitValue;
            private DataColumn _columnNoOfUnit;
            private DataColumn _columnDescription;
            private DataColumn _columnPOSBillMOPId;
            private DataColumn _columnMOPType;
            private DataColumn _columnCCCommAmt;
            private DataColumn _columnTender;
            private DataColumn _columnCCCommPercent;
            private DataColumn _columnCCNo;
            private DataColumn _columnDetail;
            private DataColumn _columnCCValidUpto;
            private DataColumn _columnDenoAmt;
            private DataColumn _columnIsDenoApplicable;
            private DataColumn _columnLPRedemptionTokenId;
            private DataColumn _columnLPRedemptionTokenMemberCardNo;
            private DataColumn _columnLPRedemptionTokenNo;
            private DataColumn _columnPOSBillCNId;
            private DataColumn _columnPOSBillCNDataVersion;
            private DataColumn _columnCreditNoteNumber;
            private DataColumn _columnCreditNoteCustomerId;
            private DataColumn _columnVCHType;
            private DataColumn _columnPOSBillMOPDenoId;
            private DataColumn _columnPOSBillId;
            private DataColumn _columnPOSSettlementId;

            /// <summary>
            /// Adds the columns in field order: SerialNo is ordinal 0, POSBillMOPId 5, and
            /// POSSettlementId last at 25.
            /// </summary>
            public GVBillMOPDenoDataTable()
            {
                // Tables["GVBillMOPDeno"] and XML reading and writing find the table by this name.
                TableName = "GVBillMOPDeno";
                _columnSerialNo = new DataColumn("SerialNo", typeof(int));
                Columns.Add(_columnSerialNo);
                _columnDenoNo = new DataColumn("DenoNo", typeof(string));
                Columns.Add(_columnDenoNo);
                _columnPerUnitValue = new DataColumn("PerUnitValue", typeof(decimal));
                Columns.Add(_columnPerUnitValue);
                // NoOfUnit is a decimal here, so fractional unit counts can be stored. GVBillMOPs
                // keeps the same name as an int.
                _columnNoOfUnit = new DataColumn("NoOfUnit", typeof(decimal));
                Columns.Add(_columnNoOfUnit);
                _columnDescription = new DataColumn("Description", typeof(string));
                Columns.Add(_columnDescription);
                _columnPOSBillMOPId = new DataColumn("POSBillMOPId", typeof(int));
                Columns.Add(_columnPOSBillMOPId);
                _columnMOPType = new DataColumn("MOPType", typeof(string));
                Columns.Add(_columnMOPType);
                _columnCCCommAmt = new DataColumn("CCCommAmt", typeof(decimal));
                Columns.Add(_columnCCCommAmt);
                _columnTender = new DataColumn("Tender", typeof(decimal));
                Columns.Add(_columnTender);
                _columnCCCommPercent = new DataColumn("CCCommPercent", typeof(decimal));
                Columns.Add(_columnCCCommPercent);
                _columnCCNo = new DataColumn("CCNo", typeof(string));
                Columns.Add(_columnCCNo);
                _columnDetail = new DataColumn("Detail", typeof(string));
                Columns.Add(_columnDetail);
                _columnCCValidUpto = new DataColumn("CCValidUpto", typeof(string));
                Columns.Add(_columnCCValidUpto);
                _columnDenoAmt = new DataColumn("DenoAmt", typeof(decimal));
                Columns.Add(_columnDenoAmt);
                // A bool here, unlike the int IsDenoApplicable of GVBillMOPs.
                _columnIsDenoApplicable = new DataColumn("IsDenoApplicable", typeof(bool));
                Columns.Add(_columnIsDenoApplicable);
                _columnLPRedemptionTokenId = new DataColumn("LPRedemptionTokenId", typeof(int));
                Columns.Add(_columnLPRedemptionTokenId);
                _columnLPRedemptionTokenMemberCardNo = new DataColumn("LPRedemptionTokenMemberCardNo", typeof(string));
                Columns.Add(_columnLPRedemptionTokenMemberCardNo);
                _columnLPRedemptionTokenNo = new DataColumn("LPRedemptionTokenNo", typeof(string));
                Columns.Add(_columnLPRedemptionTokenNo);
                _columnPOSBillCNId = new DataColumn("POSBillCNId", typeof(int));
                Columns.Add(_columnPOSBillCNId);
                _columnPOSBillCNDataVersion = new DataColumn("POSBillCNDataVersion", typeof(long));
                Columns.Add(_columnPOSBillCNDataVersion);
                _columnCreditNoteNumber = new DataColumn("CreditNoteNumber", typeof(string));
                Columns.Add(_columnCreditNoteNumber);
                // An int here, while GVBillMOPs stores CreditNoteCustomerId as a string.
                _columnCreditNoteCustomerId = new DataColumn("CreditNoteCustomerId", typeof(int));
                Columns.Add(_columnCreditNoteCustomerId);
                _columnVCHType = new DataColumn("VCHType", typeof(string));
                Columns.Add(_columnVCHType);
                _columnPOSBillMOPDenoId = new DataColumn("POSBillMOPDenoId", typeof(int));
                Columns.Add(_columnPOSBillMOPDenoId);
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                // POSSettlementId is an int column, created and cached like the others and exposed
                // through POSSettlementIdColumn.
                _columnPOSSettlementId = new DataColumn("POSSettlementId", typeof(int));
                Columns.Add(_columnPOSSettlementId);
            }

            /// <summary>
            /// Serialization constructor. The schema comes from the serialized data, so the 26
            /// fields are null until InitVars binds them.
            /// </summary>
            protected GVBillMOPDenoDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Binds all 26 cached fields by name. It must run after any schema change that does
            /// not go through the parameterless constructor.
            /// </summary>
            internal void InitVars()
            {
                _columnSerialNo = Columns["SerialNo"];
                _columnDenoNo = Columns["DenoNo"];
                _columnPerUnitValue = Columns["PerUnitValue"];
                _columnNoOfUnit = Columns["NoOfUnit"];
                _columnDescription = Columns["Description"];
                _columnPOSBillMOPId = Columns["POSBillMOPId"];
                _columnMOPType = Columns["MOPType"];
                _columnCCCommAmt = Columns["CCCommAmt"];
                _columnTender = Columns["Tender"];
                _columnCCCommPercent = Columns["CCCommPercent"];
                _columnCCNo = Columns["CCNo"];
                _columnDetail = Columns["Detail"];
                _columnCCValidUpto = Columns["CCValidUpto"];
                _columnDenoAmt = Columns["DenoAmt"];
                _columnIsDenoApplicable = Columns["IsDenoApplicable"];
                _columnLPRedemptionTokenId = Columns["LPRedemptionTokenId"];
                _columnLPRedemptionTokenMemberCardNo = Columns["LPRedemptionTokenMemberCardNo"];
                _columnLPRedemptionTokenNo = Columns["LPRedemptionTokenNo"];
                _columnPOSBillCNId = Columns["POSBillCNId"];
                _columnPOSBillCNDataVersion = Columns["POSBillCNDataVersion"];
                _columnCreditNoteNumber = Columns["CreditNoteNumber"];
                _columnCreditNoteCustomerId = Columns["CreditNoteCustomerId"];
                _columnVCHType = Columns["VCHType"];
                _columnPOSBillMOPDenoId = Columns["POSBillMOPDenoId"];
                _columnPOSBillId = Columns["POSBillId"];
                _columnPOSSettlementId = Columns["POSSettlementId"];
            }

            /// <summary>
            /// Return the cached fields as last bound by the constructor or InitVars.
            /// </summary>
            public DataColumn SerialNoColumn { get { return _columnSerialNo; } }
            public DataColumn DenoNoColumn { get { return _columnDenoNo; } }
            public DataColumn PerUnitValueColumn { get { return _columnPerUnitValue; } }
            public DataColumn NoOfUnitColumn { get { return _columnNoOfUnit; } }
            public DataColumn DescriptionColumn { get { return _columnDescription; } }
            public DataColumn POSBillMOPIdColumn { get { return _columnPOSBillMOPId; } }
            public DataColumn MOPTypeColumn { get { return _columnMOPType; } }
            public DataColumn CCCommAmtColumn { get { return _columnCCCommAmt; } }
            public DataColumn TenderColumn { get { return _columnTender; } }
            public DataColumn CCCommPercentColumn { get { return _columnCCCommPercent; } }
            public DataColumn CCNoColumn { get { return _columnCCNo; } }
            public DataColumn DetailColumn { get { return _columnDetail; } }
            public DataColumn CCValidUptoColumn { get { return _columnCCValidUpto; } }
            public DataColumn DenoAmtColumn { get { return _columnDenoAmt; } }
            public DataColumn IsDenoApplicableColumn { get { return _columnIsDenoApplicable; } }
            public DataColumn LPRedemptionTokenIdColumn { get { return _columnLPRedemptionTokenId; } }
            public DataColumn LPRedemptionTokenMemberCardNoColumn { get { return _columnLPRedemptionTokenMemberCardNo; } }
            public DataColumn LPRedemptionTokenNoColumn { get { return _columnLPRedemptionTokenNo; } }
            public DataColumn POSBillCNIdColumn { get { return _columnPOSBillCNId; } }
            public DataColumn POSBillCNDataVersionColumn { get { return _columnPOSBillCNDataVersion; } }
            public DataColumn CreditNoteNumberColumn { get { return _columnCreditNoteNumber; } }
            public DataColumn CreditNoteCustomerIdColumn { get { return _columnCreditNoteCustomerId; } }
            public DataColumn VCHTypeColumn { get { return _columnVCHType; } }
            public DataColumn POSBillMOPDenoIdColumn { get { return _columnPOSBillMOPDenoId; } }
            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn POSSettlementIdColumn { get { return _columnPOSSettlementId; } }

            /// <summary>
            /// Includes Deleted rows not yet accepted, like Rows.Count.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Typed indexer; an index outside 0 to Count - 1 throws IndexOutOfRangeException.
            /// </summary>
            public GVBillMOPDenoRow this[int index] { get { return (GVBillMOPDenoRow)Rows[index]; } }

            /// <summary>
            /// A detached row with every column DBNull, not counted until AddGVBillMOPDenoRow adds
            /// it.
            /// </summary>
            public GVBillMOPDenoRow NewGVBillMOPDenoRow() { return (GVBillMOPDenoRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row already in this table or belonging to another.
            /// </summary>
            public void AddGVBillMOPDenoRow(GVBillMOPDenoRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row immediately, with no Deleted state left for change tracking. The
            /// GVBillMOPs row it matched is untouched.
            /// </summary>
            public void RemoveGVBillMOPDenoRow(GVBillMOPDenoRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars re-binds the cached fields to the clone's own columns after base.Clone
            /// gives the copy this schema.
            /// </summary>
            public override DataTable Clone()
            {
                GVBillMOPDenoDataTable clone = (GVBillMOPDenoDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base Clone and Copy create a GVBillMOPDenoDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new GVBillMOPDenoDataTable(); }

            /// <summary>
            /// Makes every row of this table a GVBillMOPDenoRow, which the typed casts rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GVBillMOPDenoRow(builder); }

            /// <summary>
            /// Row class the base table uses for typed row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(GVBillMOPDenoRow); }
        }

        /// <summary>A row of the GVBillMOPDeno table.</summary>
        public partial class GVBillMOPDenoRow : DataRow
        {
            /// <summary>
            /// Owning table, cached so properties reach the cached columns directly.
            /// </summary>
            private readonly GVBillMOPDenoDataTable _table;

            /// <summary>
            /// Internal, so outside code gets these rows only through the table.
            /// </summary>
            internal GVBillMOPDenoRow(DataRowBuilder builder)
                : base(builder)
            {
                // Holds because GVBillMOPDenoDataTable.NewRowFromBuilder builds these rows.
                _table = (GVBillMOPDenoDataTable)Table;
            }

            /// <summary>
            /// SerialNo is an int that stays DBNull on a new row until assigned, and reading it
            /// before then throws.
            /// </summary>
            public int SerialNo
            {
                get { return (int)this[_table.SerialNoColumn]; }
                set { this[_table.SerialNoColumn] = value; }
            }

            public bool IsSerialNoNull() { return IsNull(_table.SerialNoColumn); }

            public void SetSerialNoNull() { this[_table.SerialNoColumn] = Convert.DBNull; }

            /// <summary>
            /// DenoNo is text, kept exactly as assigned.
            /// </summary>
            public string DenoNo
            {
                get { return (string)this[_table.DenoNoColumn]; }
                set { this[_table.DenoNoColumn] = value; }
            }

            public bool IsDenoNoNull() { return IsNull(_table.DenoNoColumn); }

            public void SetDenoNoNull() { this[_table.DenoNoColumn] = Convert.DBNull; }

            /// <summary>
            /// PerUnitValue is a decimal, read by unboxing and throwing while unset.
            /// </summary>
            public decimal PerUnitValue
            {
                get { return (decimal)this[_table.PerUnitValueColumn]; }
                set { this[_table.PerUnitValueColumn] = value; }
            }

            public bool IsPerUnitValueNull() { return IsNull(_table.PerUnitValueColumn); }

            public void SetPerUnitValueNull() { this[_table.PerUnitValueColumn] = Convert.DBNull; }

            /// <summary>
            /// A decimal unit count. A value of 2.5 is kept as 2.5 here, whereas the int NoOfUnit
            /// of GVBillMOPs cannot hold it.
            /// </summary>
            public decimal NoOfUnit
            {
                get { return (decimal)this[_table.NoOfUnitColumn]; }
                set { this[_table.NoOfUnitColumn] = value; }
            }

            public bool IsNoOfUnitNull() { return IsNull(_table.NoOfUnitColumn); }

            public void SetNoOfUnitNull() { this[_table.NoOfUnitColumn] = Convert.DBNull; }

            public string Description
            {
                get { return (string)this[_table.DescriptionColumn]; }
                set { this[_table.DescriptionColumn] = value; }
            }

            public bool IsDescriptionNull() { return IsNull(_table.DescriptionColumn); }

            public void SetDescriptionNull() { this[_table.DescriptionColumn] = Convert.DBNull; }

            /// <summary>
            /// Matches a GVBillMOPs row's POSBillMOPId by value. Nothing enforces that such a row
            /// exists.
            /// </summary>
            public int POSBillMOPId
            {
                get { return (int)this[_table.POSBillMOPIdColumn]; }
                set { this[_table.POSBillMOPIdColumn] = value; }
            }

            public bool IsPOSBillMOPIdNull() { return IsNull(_table.POSBillMOPIdColumn); }

            public void SetPOSBillMOPIdNull() { this[_table.POSBillMOPIdColumn] = Convert.DBNull; }

            public string MOPType
            {
                get { return (string)this[_table.MOPTypeColumn]; }
                set { this[_table.MOPTypeColumn] = value; }
            }

            public bool IsMOPTypeNull() { return IsNull(_table.MOPTypeColumn); }

            public void SetMOPTypeNull() { this[_table.MOPTypeColumn] = Convert.DBNull; }

            public decimal CCCommAmt
            {
                get { return (decimal)this[_table.CCCommAmtColumn]; }
                set { this[_table.CCCommAmtColumn] = value; }
            }

            public bool IsCCCommAmtNull() { return IsNull(_table.CCCommAmtColumn); }

            public void SetCCCommAmtNull() { this[_table.CCCommAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Tender on this row is its own decimal, independent of the Tender on the matching
            /// GVBillMOPs row.
            /// </summary>
            public decimal Tender
            {
                get { return (decimal)this[_table.TenderColumn]; }
                set { this[_table.TenderColumn] = value; }
            }

            public bool IsTenderNull() { return IsNull(_table.TenderColumn); }

            public void SetTenderNull() { this[_table.TenderColumn] = Convert.DBNull; }

            public decimal CCCommPercent
            {
                get { return (decimal)this[_table.CCCommPercentColumn]; }
                set { this[_table.CCCommPercentColumn] = value; }
            }

            public bool IsCCCommPercentNull() { return IsNull(_table.CCCommPercentColumn); }

            public void SetCCCommPercentNull() { this[_table.CCCommPercentColumn] = Convert.DBNull; }

            public string CCNo
            {
                get { return (string)this[_table.CCNoColumn]; }
                set { this[_table.CCNoColumn] = value; }
            }

            public bool IsCCNoNull() { return IsNull(_table.CCNoColumn); }

            public void SetCCNoNull() { this[_table.CCNoColumn] = Convert.DBNull; }

            public string Detail
            {
                get { return (string)this[_table.DetailColumn]; }
                set { this[_table.DetailColumn] = value; }
            }

            public bool IsDetailNull() { return IsNull(_table.DetailColumn); }

            public void SetDetailNull() { this[_table.DetailColumn] = Convert.DBNull; }

            public string CCValidUpto
            {
                get { return (string)this[_table.CCValidUptoColumn]; }
                set { this[_table.CCValidUptoColumn] = value; }
            }

            public bool IsCCValidUptoNull() { return IsNull(_table.CCValidUptoColumn); }

            public void SetCCValidUptoNull() { this[_table.CCValidUptoColumn] = Convert.DBNull; }

            /// <summary>
            /// DenoAmt is stored, not derived. A row with PerUnitValue 100 and NoOfUnit 3 keeps
            /// whatever DenoAmt was assigned, 300 or otherwise.
            /// </summary>
            public decimal DenoAmt
            {
                get { return (decimal)this[_table.DenoAmtColumn]; }
                set { this[_table.DenoAmtColumn] = value; }
            }

            public bool IsDenoAmtNull() { return IsNull(_table.DenoAmtColumn); }

            public void SetDenoAmtNull() { this[_table.DenoAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes to bool, and DBNull throws InvalidCastException. An unset flag is neither
            /// true nor false and must be tested with IsIsDenoApplicableNull.
            /// </summary>
            public bool IsDenoApplicable
            {
                get { return (bool)this[_table.IsDenoApplicableColumn]; }
                set { this[_table.IsDenoApplicableColumn] = value; }
            }

            public bool IsIsDenoApplicableNull() { return IsNull(_table.IsDenoApplicableColumn); }

            public void SetIsDenoApplicableNull() { this[_table.IsDenoApplicableColumn] = Convert.DBNull; }

            public int LPRedemptionTokenId
            {
                get { return (int)this[_table.LPRedemptionTokenIdColumn]; }
                set { this[_table.LPRedemptionTokenIdColumn] = value; }
            }

            public bool IsLPRedemptionTokenIdNull() { return IsNull(_table.LPRedemptionTokenIdColumn); }

            public void SetLPRedemptionTokenIdNull() { this[_table.LPRedemptionTokenIdColumn] = Convert.DBNull; }

            public string LPRedemptionTokenMemberCardNo
            {
                get { return (string)this[_table.LPRedemptionTokenMemberCardNoColumn]; }
                set { this[_table.LPRedemptionTokenMemberCardNoColumn] = value; }
            }

            public bool IsLPRedemptionTokenMemberCardNoNull() { return IsNull(_table.LPRedemptionTokenMemberCardNoColumn); }

            public void SetLPRedemptionTokenMemberCardNoNull() { this[_table.LPRedemptionTokenMemberCardNoColumn] = Convert.DBNull; }

            public string LPRedemptionTokenNo
            {
                get { return (string)this[_table.LPRedemptionTokenNoColumn]; }
                set { this[_table.LPRedemptionTokenNoColumn] = value; }
            }

            public bool IsLPRedemptionTokenNoNull() { return IsNull(_table.LPRedemptionTokenNoColumn); }

            public void SetLPRedemptionTokenNoNull() { this[_table.LPRedemptionTokenNoColumn] = Convert.DBNull; }

            public int POSBillCNId
            {
                get { return (int)this[_table.POSBillCNIdColumn]; }
                set { this[_table.POSBillCNIdColumn] = value; }
            }

            public bool IsPOSBillCNIdNull() { return IsNull(_table.POSBillCNIdColumn); }

            public void SetPOSBillCNIdNull() { this[_table.POSBillCNIdColumn] = Convert.DBNull; }

            public long POSBillCNDataVersion
            {
                get { return (long)this[_table.POSBillCNDataVersionColumn]; }
                set { this[_table.POSBillCNDataVersionColumn] = value; }
            }

            public bool IsPOSBillCNDataVersionNull() { return IsNull(_table.POSBillCNDataVersionColumn); }

            public void SetPOSBillCNDataVersionNull() { this[_table.POSBillCNDataVersionColumn] = Convert.DBNull; }

            public string CreditNoteNumber
            {
                get { return (string)this[_table.CreditNoteNumberColumn]; }
                set { this[_table.CreditNoteNumberColumn] = value; }
            }

            public bool IsCreditNoteNumberNull() { return IsNull(_table.CreditNoteNumberColumn); }

            public void SetCreditNoteNumberNull() { this[_table.CreditNoteNumberColumn] = Convert.DBNull; }

            /// <summary>
            /// An int here. A value taken from the string CreditNoteCustomerId of GVBillMOPs has to
            /// be parsed before it can be assigned.
            /// </summary>
            public int CreditNoteCustomerId
            {
                get { return (int)this[_table.CreditNoteCustomerIdColumn]; }
                set { this[_table.CreditNoteCustomerIdColumn] = value; }
            }

            public bool IsCreditNoteCustomerIdNull() { return IsNull(_table.CreditNoteCustomerIdColumn); }

            public void SetCreditNoteCustomerIdNull() { this[_table.CreditNoteCustomerIdColumn] = Convert.DBNull; }

            /// <summary>
            /// VCHType is plain text, stored as given.
            /// </summary>
            public string VCHType
            {
                get { return (string)this[_table.VCHTypeColumn]; }
                set { this[_table.VCHTypeColumn] = value; }
            }

            public bool IsVCHTypeNull() { return IsNull(_table.VCHTypeColumn); }

            public void SetVCHTypeNull() { this[_table.VCHTypeColumn] = Convert.DBNull; }

            /// <summary>
            /// An int id; unset on a new row, so reading it first throws.
            /// </summary>
            public int POSBillMOPDenoId
            {
                get { return (int)this[_table.POSBillMOPDenoIdColumn]; }
                set { this[_table.POSBillMOPDenoIdColumn] = value; }
            }

            public bool IsPOSBillMOPDenoIdNull() { return IsNull(_table.POSBillMOPDenoIdColumn); }

            public void SetPOSBillMOPDenoIdNull() { this[_table.POSBillMOPDenoIdColumn] = Convert.DBNull; }

            /// <summary>
            /// An int like GVBillMOPs.POSBillId, and the last typed property of this row.
            /// </summary>
            public int POSBillId
            {
                get { return (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }
        }

        /// <summary>The GlobalGVBillCN table.</summary>
        [Serializable]
        public partial class GlobalGVBillCNDataTable : TypedTableBase<GlobalGVBillCNRow>
        {

            /// <summary>
            /// Creates the table with only its name and no columns. A new table has none, and each
            /// row made here starts with an empty ItemArray.
            /// </summary>
            public GlobalGVBillCNDataTable()
            {
                TableName = "GlobalGVBillCN";
            }

            /// <summary>
            /// The base constructor restores whatever columns and rows were serialized. This class
            /// caches none of them.
            /// </summary>
            protected GlobalGVBillCNDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Called so this table follows the same pattern as the others, though InitVars has
                // nothing to bind.
                InitVars();
            }

            /// <summary>
            /// Empty because the class caches no columns. Clone and the serialization constructor
            /// still call it.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows not yet accepted, like Rows.Count.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Typed indexer; an out-of-range index throws IndexOutOfRangeException.
            /// </summary>
            public GlobalGVBillCNRow this[int index] { get { return (GlobalGVBillCNRow)Rows[index]; } }

            /// <summary>
            /// The new row has one field for each column the table holds at that moment, which is
            /// none unless columns were restored or added.
            /// </summary>
            public GlobalGVBillCNRow NewGlobalGVBillCNRow() { return (GlobalGVBillCNRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row already in this table or another.
            /// </summary>
            public void AddGlobalGVBillCNRow(GlobalGVBillCNRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row immediately rather than marking it Deleted.
            /// </summary>
            public void RemoveGlobalGVBillCNRow(GlobalGVBillCNRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars has nothing to re-bind here, so the clone carries only the schema
            /// base.Clone gives it.
            /// </summary>
            public override DataTable Clone()
            {
                GlobalGVBillCNDataTable clone = (GlobalGVBillCNDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base Clone and Copy create a GlobalGVBillCNDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new GlobalGVBillCNDataTable(); }

            /// <summary>
            /// Makes every row of this table a GlobalGVBillCNRow, so the typed casts hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GlobalGVBillCNRow(builder); }

            /// <summary>
            /// Row class the base table uses for typed row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(GlobalGVBillCNRow); }
        }

        /// <summary>A row of the GlobalGVBillCN table.</summary>
        public partial class GlobalGVBillCNRow : DataRow
        {
            /// <summary>
            /// Owning table, cached on construction; any column values on this row are reached by
            /// name or through the DataRow indexer.
            /// </summary>
            private readonly GlobalGVBillCNDataTable _table;

            /// <summary>
            /// Internal, so outside code gets these rows only through the table.
            /// </summary>
            internal GlobalGVBillCNRow(DataRowBuilder builder)
                : base(builder)
            {
                // Holds because GlobalGVBillCNDataTable.NewRowFromBuilder builds these rows.
                _table = (GlobalGVBillCNDataTable)Table;
            }
        }

        /// <summary>The RedemptionTokens table.</summary>
        [Serializable]
        public partial class RedemptionTokensDataTable : TypedTableBase<RedemptionTokensRow>
        {
            /// <summary>
            /// Cached references to the six columns. LPRedemptionTokenId matches the same-named int
            /// columns of GVBillMOPs and GVBillMOPDeno by value.
            /// </summary>
            private DataColumn _columnLPRedemptionTokenId;
            private DataColumn _columnTokenNo;
            private DataColumn _columnCardNo;
            private DataColumn _columnRedeemOn;
            private DataColumn _columnRedeemPoint;
            private DataColumn _columnRewardAmount;

            /// <summary>
            /// Adds the columns in order: LPRedemptionTokenId 0, TokenNo 1, CardNo 2, RedeemOn 3,
            /// RedeemPoint 4, RewardAmount 5.
            /// </summary>
            public RedemptionTokensDataTable()
            {
                // Tables["RedemptionTokens"] and XML reading and writing find the table by this
                // name.
                TableName = "RedemptionTokens";
                _columnLPRedemptionTokenId = new DataColumn("LPRedemptionTokenId", typeof(int));
                Columns.Add(_columnLPRedemptionTokenId);
                _columnTokenNo = new DataColumn("TokenNo", typeof(string));
                Columns.Add(_columnTokenNo);
                _columnCardNo = new DataColumn("CardNo", typeof(string));
                Columns.Add(_columnCardNo);
                _columnRedeemOn = new DataColumn("RedeemOn", typeof(DateTime));
                Columns.Add(_columnRedeemOn);
                // RedeemPoint and RewardAmount are separate decimals. The table computes neither
                // from the other.
                _columnRedeemPoint = new DataColumn("RedeemPoint", typeof(decimal));
                Columns.Add(_columnRedeemPoint);
                _columnRewardAmount = new DataColumn("RewardAmount", typeof(decimal));
                Columns.Add(_columnRewardAmount);
            }

            /// <summary>
            /// Serialization constructor. Columns come from the serialized schema, so the six
            /// fields are null until InitVars binds them.
            /// </summary>
            protected RedemptionTokensDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Binds the six cached fields by name; a name absent from the schema leaves its field
            /// null.
            /// </summary>
            internal void InitVars()
            {
                _columnLPRedemptionTokenId = Columns["LPRedemptionTokenId"];
                _columnTokenNo = Columns["TokenNo"];
                _columnCardNo = Columns["CardNo"];
                _columnRedeemOn = Columns["RedeemOn"];
                _columnRedeemPoint = Columns["RedeemPoint"];
                _columnRewardAmount = Columns["RewardAmount"];
            }

            public DataColumn LPRedemptionTokenIdColumn { get { return _columnLPRedemptionTokenId; } }
            public DataColumn TokenNoColumn { get { return _columnTokenNo; } }
            public DataColumn CardNoColumn { get { return _columnCardNo; } }
            public DataColumn RedeemOnColumn { get { return _columnRedeemOn; } }
            public DataColumn RedeemPointColumn { get { return _columnRedeemPoint; } }
            public DataColumn RewardAmountColumn { get { return _columnRewardAmount; } }

            /// <summary>
            /// Includes Deleted rows not yet accepted, like Rows.Count.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Typed indexer; an out-of-range index throws IndexOutOfRangeException.
            /// </summary>
            public RedemptionTokensRow this[int index] { get { return (RedemptionTokensRow)Rows[index]; } }

            /// <summary>
            /// A detached row with all six columns DBNull, not counted until AddRedemptionTokensRow
            /// adds it.
            /// </summary>
            public RedemptionTokensRow NewRedemptionTokensRow() { return (RedemptionTokensRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row already in this table or another.
            /// </summary>
            public void AddRedemptionTokensRow(RedemptionTokensRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the token row at once; GVBillMOPs rows carrying the same LPRedemptionTokenId
            /// are untouched.
            /// </summary>
            public void RemoveRedemptionTokensRow(RedemptionTokensRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars re-binds the six fields to the clone's own columns after base.Clone gives
            /// the copy this schema.
            /// </summary>
            public override DataTable Clone()
            {
                RedemptionTokensDataTable clone = (RedemptionTokensDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base Clone and Copy create a RedemptionTokensDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new RedemptionTokensDataTable(); }

            /// <summary>
            /// Makes every row of this table a RedemptionTokensRow, so the typed casts hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RedemptionTokensRow(builder); }

            /// <summary>
            /// Row class the base table uses for typed row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(RedemptionTokensRow); }
        }

        /// <summary>A row of the RedemptionTokens table.</summary>
        public partial class RedemptionTokensRow : DataRow
        {
            /// <summary>
            /// Owning table, cached so properties reach the six cached columns directly.
            /// </summary>
            private readonly RedemptionTokensDataTable _table;

            /// <summary>
            /// Internal, so outside code gets these rows only through the table.
            /// </summary>
            internal RedemptionTokensRow(DataRowBuilder builder)
                : base(builder)
            {
                // Holds because RedemptionTokensDataTable.NewRowFromBuilder builds these rows.
                _table = (RedemptionTokensDataTable)Table;
            }

            /// <summary>
            /// An int id that is DBNull on a new row, so reading it before assigning throws.
            /// </summary>
            public int LPRedemptionTokenId
            {
                get { return (int)this[_table.LPRedemptionTokenIdColumn]; }
                set { this[_table.LPRedemptionTokenIdColumn] = value; }
            }

            public bool IsLPRedemptionTokenIdNull() { return IsNull(_table.LPRedemptionTokenIdColumn); }

            public void SetLPRedemptionTokenIdNull() { this[_table.LPRedemptionTokenIdColumn] = Convert.DBNull; }

            /// <summary>
            /// TokenNo is text. GVBillMOPs carries a token number in its own LPRedemptionTokenNo
            /// column, and this table does not link the two.
            /// </summary>
            public string TokenNo
            {
                get { return (string)this[_table.TokenNoColumn]; }
                set { this[_table.TokenNoColumn] = value; }
            }

            public bool IsTokenNoNull() { return IsNull(_table.TokenNoColumn); }

            public void SetTokenNoNull() { this[_table.TokenNoColumn] = Convert.DBNull; }

            /// <summary>
            /// CardNo is text. GVBillMOPs keeps a card number separately in
            /// LPRedemptionTokenMemberCardNo.
            /// </summary>
            public string CardNo
            {
                get { return (string)this[_table.CardNoColumn]; }
                set { this[_table.CardNoColumn] = value; }
            }

            public bool IsCardNoNull() { return IsNull(_table.CardNoColumn); }

            public void SetCardNoNull() { this[_table.CardNoColumn] = Convert.DBNull; }

            /// <summary>
            /// RedeemOn is a DateTime, and an unset value throws on read.
            /// </summary>
            public DateTime RedeemOn
            {
                get { return (DateTime)this[_table.RedeemOnColumn]; }
                set { this[_table.RedeemOnColumn] = value; }
            }

            public bool IsRedeemOnNull() { return IsNull(_table.RedeemOnColumn); }

            public void SetRedeemOnNull() { this[_table.RedeemOnColumn] = Convert.DBNull; }

            /// <summary>
            /// RedeemPoint is a decimal stored as given, with no check against RewardAmount.
            /// </summary>
            public decimal RedeemPoint
            {
                get { return (decimal)this[_table.RedeemPointColumn]; }
                set { this[_table.RedeemPointColumn] = value; }
            }

            public bool IsRedeemPointNull() { return IsNull(_table.RedeemPointColumn); }

            public void SetRedeemPointNull() { this[_table.RedeemPointColumn] = Convert.DBNull; }

            /// <summary>
            /// RewardAmount is a decimal stored as given; it is not derived from RedeemPoint.
            /// </summary>
            public decimal RewardAmount
            {
                get { return (decimal)this[_table.RewardAmountColumn]; }
                set { this[_table.RewardAmountColumn] = value; }
            }

            /// <summary>
            /// True on a new row until RewardAmount is assigned, and again after
            /// SetRewardAmountNull.
            /// </summary>
            public bool IsRewardAmountNull() { return IsNull(_table.RewardAmountColumn); }

            public void SetRewardAmountNull() { this[_table.RewardAmountColumn] = Convert.DBNull; }
        }

        /// <summary>The CreditNotes table.</summary>
        [Serializable]
        public partial class CreditNotesDataTable : TypedTableBase<CreditNotesRow>
        {

            /// <summary>
            /// Creates the table with only its name and no columns, so a new table and each row
            /// made from it start empty.
            /// </summary>
            public CreditNotesDataTable()
            {
                TableName = "CreditNotes";
            }

            /// <summary>
            /// The base constructor restores whatever columns and rows were serialized. This class
            /// caches none of them.
            /// </summary>
            protected CreditNotesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Called for the same pattern as the other tables, though InitVars binds nothing.
                InitVars();
            }

            /// <summary>
            /// Empty because no columns are cached; Clone and the serialization constructor still
            /// call it.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows not yet accepted, like Rows.Count.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Typed indexer; an out-of-range index throws IndexOutOfRangeException.
            /// </summary>
            public CreditNotesRow this[int index] { get { return (CreditNotesRow)Rows[index]; } }

            /// <summary>
            /// The new row has one field for each column the table holds at that moment, which is
            /// none unless columns were restored or added.
            /// </summary>
            public CreditNotesRow NewCreditNotesRow() { return (CreditNotesRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row already in this table or another.
            /// </summary>
            public void AddCreditNotesRow(CreditNotesRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row immediately rather than marking it Deleted.
            /// </summary>
            public void RemoveCreditNotesRow(CreditNotesRow row) { Rows.Remove(row); }

            /// <summary>
            /// The clone carries only the schema base.Clone gives it, since InitVars has nothing to
            /// re-bind.
            /// </summary>
            public override DataTable Clone()
            {
                CreditNotesDataTable clone = (CreditNotesDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base Clone and Copy create a CreditNotesDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new CreditNotesDataTable(); }

            /// <summary>
            /// Makes every row of this table a CreditNotesRow, so the typed casts hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CreditNotesRow(builder); }

            /// <summary>
            /// Row class the base table uses for typed row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(CreditNotesRow); }
        }

        /// <summary>A row of the CreditNotes table.</summary>
        public partial class CreditNotesRow : DataRow
        {
            /// <summary>
            /// Owning table, cached on construction; any column values on this row are reached by
            /// name or through the DataRow indexer.
            /// </summary>
            private readonly CreditNotesDataTable _table;

            /// <summary>
            /// Internal, so outside code gets these rows only through the table.
            /// </summary>
            internal CreditNotesRow(DataRowBuilder builder)
                : base(builder)
            {
                // Holds because CreditNotesDataTable.NewRowFromBuilder builds these rows.
                _table = (CreditNotesDataTable)Table;
            }
        }
    }
}
