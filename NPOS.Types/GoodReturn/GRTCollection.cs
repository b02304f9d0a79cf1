/*
 * Holds one goods return document in memory as a typed DataSet whose constructor creates eight
 * tables and adds them in a fixed order. Table classes create their columns in their constructors,
 * keep fields for them, and rebind those fields by name through InitVars after deserialization or
 * cloning. Row classes reach their cells through those fields, with a typed property and an
 * IsXNull and SetXNull pair for each column that has a field; the getters cast the cell, so a
 * DBNull cell throws. No DataRelation joins the tables, so shared columns such as GRTDocId,
 * GRTItemId and PacketDocId match only by value.
 */
using System;
using System.Data;

namespace NPOS.Types.GoodReturn
{
    /// <summary>
    /// A goods return document: items, packets, charges, item charges and summary.
    /// </summary>
    [Serializable]
    public partial class GRTCollection : DataSet
    {
        /// <summary>
        /// These fields hold the same table objects the constructor puts in Tables, so a change
        /// made through a typed property is also a change to Tables[name].
        /// </summary>
        private GRTItemsDataTable _tableGRTItems;
        private GRTPacketsDataTable _tableGRTPackets;
        private GRTChargeDataTable _tableGRTCharge;
        private GRTChargeItemDataTable _tableGRTChargeItem;
        private GRTSummaryDataTable _tableGRTSummary;
        private ChargeDataTable _tableCharge;
        private ComputeItemDataTable _tableComputeItem;
        private VRTChargeDataTable _tableVRTCharge;

        public GRTCollection()
        {
            // DataSetName is also the root element name when the set is written to XML.
            DataSetName = "GRTCollection";
            // Tables are added in this order, so by position Tables[0] is GRTItems and Tables[7]
            // is VRTCharge; Tables.Add would throw on a second table with the same TableName.
            _tableGRTItems = new GRTItemsDataTable();
            Tables.Add(_tableGRTItems);
            _tableGRTPackets = new GRTPacketsDataTable();
            Tables.Add(_tableGRTPackets);
            _tableGRTCharge = new GRTChargeDataTable();
            Tables.Add(_tableGRTCharge);
            _tableGRTChargeItem = new GRTChargeItemDataTable();
            Tables.Add(_tableGRTChargeItem);
            _tableGRTSummary = new GRTSummaryDataTable();
            Tables.Add(_tableGRTSummary);
            _tableCharge = new ChargeDataTable();
            Tables.Add(_tableCharge);
            _tableComputeItem = new ComputeItemDataTable();
            Tables.Add(_tableComputeItem);
            _tableVRTCharge = new VRTChargeDataTable();
            Tables.Add(_tableVRTCharge);
        }

        /// <summary>
        /// Returns the table created in the constructor; the other typed table properties below
        /// work the same way.
        /// </summary>
        public GRTItemsDataTable GRTItems { get { return _tableGRTItems; } }

        public GRTPacketsDataTable GRTPackets { get { return _tableGRTPackets; } }

        public GRTChargeDataTable GRTCharge { get { return _tableGRTCharge; } }

        public GRTChargeItemDataTable GRTChargeItem { get { return _tableGRTChargeItem; } }

        public GRTSummaryDataTable GRTSummary { get { return _tableGRTSummary; } }

        public ChargeDataTable Charge { get { return _tableCharge; } }

        public ComputeItemDataTable ComputeItem { get { return _tableComputeItem; } }

        public VRTChargeDataTable VRTCharge { get { return _tableVRTCharge; } }

        /// <summary>
        /// Builds a new GRTCollection through its constructor rather than base.Clone, so the copy
        /// holds the eight tables with the columns their constructors define and no rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new GRTCollection();
        }

        /// <summary>The GRTItems table.</summary>
        [Serializable]
        public partial class GRTItemsDataTable : TypedTableBase<GRTItemsRow>
        {
            /// <summary>
            /// Column fields are assigned either by the public constructor as it creates each
            /// column or by InitVars after restore or clone; the row class reaches every cell
            /// through them.
            /// </summary>
            private DataColumn _columnBasicAmt;
            private DataColumn _columnReturnRate;
            private DataColumn _columnReturnQty;
            private DataColumn _columnGRTItemId;
            private DataColumn _columnVatBasis;
            private DataColumn _columnVatId;
            private DataColumn _columnRSP;
            private DataColumn _columnOtherTaxBasis;
            private DataColumn _columnOtherTaxId;
            private DataColumn _columnHSNSACCode;
            private DataColumn _columnIsAdviceChargeApplicable;
            private DataColumn _columnLChargeAmt;
            private DataColumn _columnLTaxAmt;
            private DataColumn _columnGrossAmt;
            private DataColumn _columnGRTDocId;
            private DataColumn _columnItemId;
            private DataColumn _columnItemName;
            private DataColumn _columnBarcode;
            private DataColumn _columnDivision;
            private DataColumn _columnSection;
            private DataColumn _columnDepartment;
            private DataColumn _columnArticle;
            private DataColumn _columnLRemarks;
            private DataColumn _columnIsInventoryItem;
            private DataColumn _columnPacketDocId;
            private DataColumn _columnPacketNo;
            private DataColumn _columnPacketItemId;
            private DataColumn _columnPacketDate;
            private DataColumn _columnGRTAdviceItemId;
            private DataColumn _columnMRP;
            private DataColumn _columnItemRateSource;
            private DataColumn _columnItemRateSourceDisplay;
            private DataColumn _columnBasicPrice;
            private DataColumn _columnDiscountFactor;
            private DataColumn _columnDiscountAmt;
            private DataColumn _columnRoundOff;

            public GRTItemsDataTable()
            {
                // TableName is the name under which the parent DataSet finds this table, as in
                // Tables["GRTItems"], and must stay distinct from the other seven.
                TableName = "GRTItems";
                // No column sets a default or disallows null, so each cell of a new row starts as
                // DBNull until assigned.
                _columnBasicAmt = new DataColumn("BasicAmt", typeof(decimal));
                Columns.Add(_columnBasicAmt);
                _columnReturnRate = new DataColumn("ReturnRate", typeof(decimal));
                Columns.Add(_columnReturnRate);
                _columnReturnQty = new DataColumn("ReturnQty", typeof(decimal));
                Columns.Add(_columnReturnQty);
                // GRTItemId also appears in GRTChargeItem; with no primary key here, two rows may
                // carry the same GRTItemId and nothing rejects it.
                _columnGRTItemId = new DataColumn("GRTItemId", typeof(int));
                Columns.Add(_columnGRTItemId);
                _columnVatBasis = new DataColumn("VatBasis", typeof(string));
                Columns.Add(_columnVatBasis);
                _columnVatId = new DataColumn("VatId", typeof(string));
                Columns.Add(_columnVatId);
                _columnRSP = new DataColumn("RSP", typeof(decimal));
                Columns.Add(_columnRSP);
                _columnOtherTaxBasis = new DataColumn("OtherTaxBasis", typeof(string));
                Columns.Add(_columnOtherTaxBasis);
                _columnOtherTaxId = new DataColumn("OtherTaxId", typeof(string));
                Columns.Add(_columnOtherTaxId);
                _columnHSNSACCode = new DataColumn("HSNSACCode", typeof(string));
                Columns.Add(_columnHSNSACCode);
                // IsAdviceChargeApplicable, like IsInventoryItem below, is typed int rather than
                // bool, so it is read and assigned as an integer.
                _columnIsAdviceChargeApplicable = new DataColumn("IsAdviceChargeApplicable", typeof(int));
                Columns.Add(_columnIsAdviceChargeApplicable);
                _columnLChargeAmt = new DataColumn("LChargeAmt", typeof(decimal));
                Columns.Add(_columnLChargeAmt);
                _columnLTaxAmt = new DataColumn("LTaxAmt", typeof(decimal));
                Columns.Add(_columnLTaxAmt);
                _columnGrossAmt = new DataColumn("GrossAmt", typeof(decimal));
                Columns.Add(_columnGrossAmt);
                // GRTDocId is repeated in GRTCharge and GRTChargeItem; the set keeps no constraint
                // making the three agree.
                _columnGRTDocId = new DataColumn("GRTDocId", typeof(int));
                Columns.Add(_columnGRTDocId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnArticle = new DataColumn("Article", typeof(string));
                Columns.Add(_columnArticle);
                _columnLRemarks = new DataColumn("LRemarks", typeof(string));
                Columns.Add(_columnLRemarks);
                _columnIsInventoryItem = new DataColumn("IsInventoryItem", typeof(int));
                Columns.Add(_columnIsInventoryItem);
                // PacketDocId, PacketNo and PacketDate repeat columns of GRTPackets, where
                // PacketDocId is the key; these copies are stored on each item row independently
                // of that table.
                _columnPacketDocId = new DataColumn("PacketDocId", typeof(int));
                Columns.Add(_columnPacketDocId);
                _columnPacketNo = new DataColumn("PacketNo", typeof(string));
                Columns.Add(_columnPacketNo);
                _columnPacketItemId = new DataColumn("PacketItemId", typeof(int));
                Columns.Add(_columnPacketItemId);
                _columnPacketDate = new DataColumn("PacketDate", typeof(DateTime));
                Columns.Add(_columnPacketDate);
                // GRTAdviceItemId is a plain int column with no link declared to any other table
                // in the set.
                _columnGRTAdviceItemId = new DataColumn("GRTAdviceItemId", typeof(int));
                Columns.Add(_columnGRTAdviceItemId);
                _columnMRP = new DataColumn("MRP", typeof(decimal));
                Columns.Add(_columnMRP);
                _columnItemRateSource = new DataColumn("ItemRateSource", typeof(string));
                Columns.Add(_columnItemRateSource);
                _columnItemRateSourceDisplay = new DataColumn("ItemRateSourceDisplay", typeof(string));
                Columns.Add(_columnItemRateSourceDisplay);
                _columnBasicPrice = new DataColumn("BasicPrice", typeof(decimal));
                Columns.Add(_columnBasicPrice);
                _columnDiscountFactor = new DataColumn("DiscountFactor", typeof(decimal));
                Columns.Add(_columnDiscountFactor);
                _columnDiscountAmt = new DataColumn("DiscountAmt", typeof(decimal));
                Columns.Add(_columnDiscountAmt);
                _columnRoundOff = new DataColumn("RoundOff", typeof(decimal));
                Columns.Add(_columnRoundOff);
            }

            /// <summary>
            /// Runs when a serialized table is restored: the base constructor rebuilds columns and
            /// rows from info, but the public constructor does not run, so the column fields stay
            /// null until InitVars sets them, and every typed accessor would throw before that.
            /// </summary>
            protected GRTItemsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                // Each name must match the one the constructor used; for a name not found, Columns
                // returns null, the field stays null, and the accessors for that column throw
                // ArgumentNullException.
                _columnBasicAmt = Columns["BasicAmt"];
                _columnReturnRate = Columns["ReturnRate"];
                _columnReturnQty = Columns["ReturnQty"];
                _columnGRTItemId = Columns["GRTItemId"];
                _columnVatBasis = Columns["VatBasis"];
                _columnVatId = Columns["VatId"];
                _columnRSP = Columns["RSP"];
                _columnOtherTaxBasis = Columns["OtherTaxBasis"];
                _columnOtherTaxId = Columns["OtherTaxId"];
                _columnHSNSACCode = Columns["HSNSACCode"];
                _columnIsAdviceChargeApplicable = Columns["IsAdviceChargeApplicable"];
                _columnLChargeAmt = Columns["LChargeAmt"];
                _columnLTaxAmt = Columns["LTaxAmt"];
                _columnGrossAmt = Columns["GrossAmt"];
                _columnGRTDocId = Columns["GRTDocId"];
                _columnItemId = Columns["ItemId"];
                _columnItemName = Columns["ItemName"];
                _columnBarcode = Columns["Barcode"];
                _columnDivision = Columns["Division"];
                _columnSection = Columns["Section"];
                _columnDepartment = Columns["Department"];
                _columnArticle = Columns["Article"];
                _columnLRemarks = Columns["LRemarks"];
                _columnIsInventoryItem = Columns["IsInventoryItem"];
                _columnPacketDocId = Columns["PacketDocId"];
                _columnPacketNo = Columns["PacketNo"];
                _columnPacketItemId = Columns["PacketItemId"];
                _columnPacketDate = Columns["PacketDate"];
                _columnGRTAdviceItemId = Columns["GRTAdviceItemId"];
                _columnMRP = Columns["MRP"];
                _columnItemRateSource = Columns["ItemRateSource"];
                _columnItemRateSourceDisplay = Columns["ItemRateSourceDisplay"];
                _columnBasicPrice = Columns["BasicPrice"];
                _columnDiscountFactor = Columns["DiscountFactor"];
                _columnDiscountAmt = Columns["DiscountAmt"];
                _columnRoundOff = Columns["RoundOff"];
            }

            /// <summary>
            /// These let callers and the row class index cells by DataColumn object rather than by
            /// name; each returns the field as last set by the constructor or InitVars.
            /// </summary>
            public DataColumn BasicAmtColumn { get { return _columnBasicAmt; } }
            public DataColumn ReturnRateColumn { get { return _columnReturnRate; } }
            public DataColumn ReturnQtyColumn { get { return _columnReturnQty; } }
            public DataColumn GRTItemIdColumn { get { return _columnGRTItemId; } }
            public DataColumn VatBasisColumn { get { return _columnVatBasis; } }
            public DataColumn VatIdColumn { get { return _columnVatId; } }
            public DataColumn RSPColumn { get { return _columnRSP; } }
            public DataColumn OtherTaxBasisColumn { get { return _columnOtherTaxBasis; } }
            public DataColumn OtherTaxIdColumn { get { return _columnOtherTaxId; } }
            public DataColumn HSNSACCodeColumn { get { return _columnHSNSACCode; } }
            public DataColumn IsAdviceChargeApplicableColumn { get { return _columnIsAdviceChargeApplicable; } }
            public DataColumn LChargeAmtColumn { get { return _columnLChargeAmt; } }
            public DataColumn LTaxAmtColumn { get { return _columnLTaxAmt; } }
            public DataColumn GrossAmtColumn { get { return _columnGrossAmt; } }
            public DataColumn GRTDocIdColumn { get { return _columnGRTDocId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn LRemarksColumn { get { return _columnLRemarks; } }
            public DataColumn IsInventoryItemColumn { get { return _columnIsInventoryItem; } }
            public DataColumn PacketDocIdColumn { get { return _columnPacketDocId; } }
            public DataColumn PacketNoColumn { get { return _columnPacketNo; } }
            public DataColumn PacketItemIdColumn { get { return _columnPacketItemId; } }
            public DataColumn PacketDateColumn { get { return _columnPacketDate; } }
            public DataColumn GRTAdviceItemIdColumn { get { return _columnGRTAdviceItemId; } }
            public DataColumn MRPColumn { get { return _columnMRP; } }
            public DataColumn ItemRateSourceColumn { get { return _columnItemRateSource; } }
            public DataColumn ItemRateSourceDisplayColumn { get { return _columnItemRateSourceDisplay; } }
            public DataColumn BasicPriceColumn { get { return _columnBasicPrice; } }
            public DataColumn DiscountFactorColumn { get { return _columnDiscountFactor; } }
            public DataColumn DiscountAmtColumn { get { return _columnDiscountAmt; } }
            public DataColumn RoundOffColumn { get { return _columnRoundOff; } }

            /// <summary>
            /// Rows.Count includes rows in Deleted state until changes are accepted, and reading a
            /// cell of such a row throws DeletedRowInaccessibleException, so a loop over Count and
            /// the indexer has to check RowState.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder creates every row of this table as a
            /// GRTItemsRow; an index outside 0 to Count - 1 throws IndexOutOfRangeException.
            /// </summary>
            public GRTItemsRow this[int index] { get { return (GRTItemsRow)Rows[index]; } }

            /// <summary>
            /// The row is detached until AddGRTItemsRow; adding it a second time, or to a different
            /// table, throws ArgumentException.
            /// </summary>
            public GRTItemsRow NewGRTItemsRow() { return (GRTItemsRow)NewRow(); }

            /// <summary>
            /// With no key or constraint on this table, any combination of values, including all
            /// DBNull, is accepted, and the row's state becomes Added.
            /// </summary>
            public void AddGRTItemsRow(GRTItemsRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove deletes and accepts in one step, so the row leaves Rows at once instead
            /// of staying in Deleted state, and nothing later sees it as a pending deletion.
            /// </summary>
            public void RemoveGRTItemsRow(GRTItemsRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the schema into a table made by CreateInstance, without rows;
            /// InitVars then points the column fields at the copy's own columns.
            /// </summary>
            public override DataTable Clone()
            {
                GRTItemsDataTable clone = (GRTItemsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes DataTable.Clone and Copy produce a GRTItemsDataTable, which the cast in Clone
            /// relies on.
            /// </summary>
            protected override DataTable CreateInstance() { return new GRTItemsDataTable(); }

            /// <summary>
            /// DataTable calls this whenever it creates a row for this table, which is how each row
            /// becomes a GRTItemsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRTItemsRow(builder); }

            /// <summary>
            /// Must name the same class NewRowFromBuilder creates, since DataTable uses it for
            /// typed row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(GRTItemsRow); }
        }

        /// <summary>A row of the GRTItems table.</summary>
        public partial class GRTItemsRow : DataRow
        {
            /// <summary>
            /// Set once from Table so the accessors can reach the typed column fields; those fields
            /// live on the table, so a rebinding there by InitVars is seen here.
            /// </summary>
            private readonly GRTItemsDataTable _table;

            internal GRTItemsRow(DataRowBuilder builder)
                : base(builder)
            {
                // The builder has already attached the row to its table; the cast holds for rows
                // built by GRTItemsDataTable.NewRowFromBuilder.
                _table = (GRTItemsDataTable)Table;
            }

            /// <summary>
            /// The getter unboxes the cell as decimal, so a DBNull BasicAmt throws
            /// InvalidCastException; test IsBasicAmtNull first on rows that may not have it set.
            /// </summary>
            public decimal BasicAmt
            {
                get { return (decimal)this[_table.BasicAmtColumn]; }
                set { this[_table.BasicAmtColumn] = value; }
            }

            /// <summary>
            /// True when the current value is DBNull, which is the state of every cell on a new
            /// row.
            /// </summary>
            public bool IsBasicAmtNull() { return IsNull(_table.BasicAmtColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value; writing it clears the cell, and an Unchanged row in
            /// a table becomes Modified.
            /// </summary>
            public void SetBasicAmtNull() { this[_table.BasicAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// ReturnRate, like the other decimal amounts here, is stored exactly as assigned;
            /// nothing in the table derives or checks it.
            /// </summary>
            public decimal ReturnRate
            {
                get { return (decimal)this[_table.ReturnRateColumn]; }
                set { this[_table.ReturnRateColumn] = value; }
            }

            public bool IsReturnRateNull() { return IsNull(_table.ReturnRateColumn); }

            public void SetReturnRateNull() { this[_table.ReturnRateColumn] = Convert.DBNull; }

            /// <summary>
            /// ReturnQty is decimal, so fractional quantities are kept, and the table places no
            /// limit on sign or range.
            /// </summary>
            public decimal ReturnQty
            {
                get { return (decimal)this[_table.ReturnQtyColumn]; }
                set { this[_table.ReturnQtyColumn] = value; }
            }

            public bool IsReturnQtyNull() { return IsNull(_table.ReturnQtyColumn); }

            public void SetReturnQtyNull() { this[_table.ReturnQtyColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes as int; this is the value GRTChargeItem rows hold in their own GRTItemId
            /// column to refer to this item.
            /// </summary>
            public int GRTItemId
            {
                get { return (int)this[_table.GRTItemIdColumn]; }
                set { this[_table.GRTItemIdColumn] = value; }
            }

            public bool IsGRTItemIdNull() { return IsNull(_table.GRTItemIdColumn); }

            public void SetGRTItemIdNull() { this[_table.GRTItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// String getters cast as well, so an unset VatBasis throws rather than returning null
            /// or an empty string.
            /// </summary>
            public string VatBasis
            {
                get { return (string)this[_table.VatBasisColumn]; }
                set { this[_table.VatBasisColumn] = value; }
            }

            public bool IsVatBasisNull() { return IsNull(_table.VatBasisColumn); }

            public void SetVatBasisNull() { this[_table.VatBasisColumn] = Convert.DBNull; }

            /// <summary>
            /// VatId and VatBasis are separate cells; setting one leaves the other as it was.
            /// </summary>
            public string VatId
            {
                get { return (string)this[_table.VatIdColumn]; }
                set { this[_table.VatIdColumn] = value; }
            }

            public bool IsVatIdNull() { return IsNull(_table.VatIdColumn); }

            public void SetVatIdNull() { this[_table.VatIdColumn] = Convert.DBNull; }

            /// <summary>
            /// RSP is held alongside MRP and BasicPrice as separate decimal cells; setting one does
            /// not change the others.
            /// </summary>
            public decimal RSP
            {
                get { return (decimal)this[_table.RSPColumn]; }
                set { this[_table.RSPColumn] = value; }
            }

            public bool IsRSPNull() { return IsNull(_table.RSPColumn); }

            public void SetRSPNull() { this[_table.RSPColumn] = Convert.DBNull; }

            /// <summary>
            /// OtherTaxBasis and OtherTaxId are strings kept independently of VatBasis and VatId.
            /// </summary>
            public string OtherTaxBasis
            {
                get { return (string)this[_table.OtherTaxBasisColumn]; }
                set { this[_table.OtherTaxBasisColumn] = value; }
            }

            public bool IsOtherTaxBasisNull() { return IsNull(_table.OtherTaxBasisColumn); }

            public void SetOtherTaxBasisNull() { this[_table.OtherTaxBasisColumn] = Convert.DBNull; }

            public string OtherTaxId
            {
                get { return (string)this[_table.OtherTaxIdColumn]; }
                set { this[_table.OtherTaxIdColumn] = value; }
            }

            public bool IsOtherTaxIdNull() { return IsNull(_table.OtherTaxIdColumn); }

            public void SetOtherTaxIdNull() { this[_table.OtherTaxIdColumn] = Convert.DBNull; }

            /// <summary>
            /// HSNSACCode is a free string; its column sets no MaxLength, so any length is
            /// accepted.
            /// </summary>
            public string HSNSACCode
            {
                get { return (string)this[_table.HSNSACCodeColumn]; }
                set { this[_table.HSNSACCodeColumn] = value; }
            }

            public bool IsHSNSACCodeNull() { return IsNull(_table.HSNSACCodeColumn); }

            public void SetHSNSACCodeNull() { this[_table.HSNSACCodeColumn] = Convert.DBNull; }

            /// <summary>
            /// An int flag cell; reading it on a new row throws until it is assigned, so
            /// IsIsAdviceChargeApplicableNull guards the read.
            /// </summary>
            public int IsAdviceChargeApplicable
            {
                get { return (int)this[_table.IsAdviceChargeApplicableColumn]; }
                set { this[_table.IsAdviceChargeApplicableColumn] = value; }
            }

            public bool IsIsAdviceChargeApplicableNull() { return IsNull(_table.IsAdviceChargeApplicableColumn); }

            public void SetIsAdviceChargeApplicableNull() { this[_table.IsAdviceChargeApplicableColumn] = Convert.DBNull; }

            /// <summary>
            /// LChargeAmt, LTaxAmt and GrossAmt are ordinary stored cells; no column has an
            /// Expression, so GrossAmt is not computed from the other amounts within the table.
            /// </summary>
            public decimal LChargeAmt
            {
                get { return (decimal)this[_table.LChargeAmtColumn]; }
                set { this[_table.LChargeAmtColumn] = value; }
            }

            public bool IsLChargeAmtNull() { return IsNull(_table.LChargeAmtColumn); }

            public void SetLChargeAmtNull() { this[_table.LChargeAmtColumn] = Convert.DBNull; }

            public decimal LTaxAmt
            {
                get { return (decimal)this[_table.LTaxAmtColumn]; }
                set { this[_table.LTaxAmtColumn] = value; }
            }

            public bool IsLTaxAmtNull() { return IsNull(_table.LTaxAmtColumn); }

            public void SetLTaxAmtNull() { this[_table.LTaxAmtColumn] = Convert.DBNull; }

            public decimal GrossAmt
            {
                get { return (decimal)this[_table.GrossAmtColumn]; }
                set { this[_table.GrossAmtColumn] = value; }
            }

            public bool IsGrossAmtNull() { return IsNull(_table.GrossAmtColumn); }

            public void SetGrossAmtNull() { this[_table.GrossAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Matches GRTCharge and GRTChargeItem rows by value only; no relation carries a change
            /// of GRTDocId over to them.
            /// </summary>
            public int GRTDocId
            {
                get { return (int)this[_table.GRTDocIdColumn]; }
                set { this[_table.GRTDocIdColumn] = value; }
            }

            public bool IsGRTDocIdNull() { return IsNull(_table.GRTDocIdColumn); }

            public void SetGRTDocIdNull() { this[_table.GRTDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// ItemId is a string, unlike the int GRTItemId; the two are distinct cells.
            /// </summary>
            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string ItemName
            {
                get { return (string)this[_table.ItemNameColumn]; }
                set { this[_table.ItemNameColumn] = value; }
            }

            public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

            public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Barcode is stored as given; the table does not check it against ItemId.
            /// </summary>
            public string Barcode
            {
                get { return (string)this[_table.BarcodeColumn]; }
                set { this[_table.BarcodeColumn] = value; }
            }

            public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

            public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

            /// <summary>
            /// Division, Section, Department and Article are four independent strings; assigning
            /// one does not fill the others.
            /// </summary>
            public string Division
            {
                get { return (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            public void SetDivisionNull() { this[_table.DivisionColumn] = Convert.DBNull; }

            public string Section
            {
                get { return (string)this[_table.SectionColumn]; }
                set { this[_table.SectionColumn] = value; }
            }

            public bool IsSectionNull() { return IsNull(_table.SectionColumn); }

            public void SetSectionNull() { this[_table.SectionColumn] = Convert.DBNull; }

            public string Department
            {
                get { return (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            public string Article
            {
                get { return (string)this[_table.ArticleColumn]; }
                set { this[_table.ArticleColumn] = value; }
            }

            public bool IsArticleNull() { return IsNull(_table.ArticleColumn); }

            public void SetArticleNull() { this[_table.ArticleColumn] = Convert.DBNull; }

            /// <summary>
            /// LRemarks has no length limit set on its column.
            /// </summary>
            public string LRemarks
            {
                get { return (string)this[_table.LRemarksColumn]; }
                set { this[_table.LRemarksColumn] = value; }
            }

            public bool IsLRemarksNull() { return IsNull(_table.LRemarksColumn); }

            public void SetLRemarksNull() { this[_table.LRemarksColumn] = Convert.DBNull; }

            /// <summary>
            /// IsInventoryItem is typed int; a DBNull cell throws on read, so IsIsInventoryItemNull
            /// is the check for rows that may lack it.
            /// </summary>
            public int IsInventoryItem
            {
                get { return (int)this[_table.IsInventoryItemColumn]; }
                set { this[_table.IsInventoryItemColumn] = value; }
            }

            public bool IsIsInventoryItemNull() { return IsNull(_table.IsInventoryItemColumn); }

            public void SetIsInventoryItemNull() { this[_table.IsInventoryItemColumn] = Convert.DBNull; }

            /// <summary>
            /// This value can be passed to GRTPacketsDataTable.FindByPacketDocId to get the packet
            /// row; nothing keeps the two tables in step.
            /// </summary>
            public int PacketDocId
            {
                get { return (int)this[_table.PacketDocIdColumn]; }
                set { this[_table.PacketDocIdColumn] = value; }
            }

            public bool IsPacketDocIdNull() { return IsNull(_table.PacketDocIdColumn); }

            public void SetPacketDocIdNull() { this[_table.PacketDocIdColumn] = Convert.DBNull; }

            public string PacketNo
            {
                get { return (string)this[_table.PacketNoColumn]; }
                set { this[_table.PacketNoColumn] = value; }
            }

            public bool IsPacketNoNull() { return IsNull(_table.PacketNoColumn); }

            public void SetPacketNoNull() { this[_table.PacketNoColumn] = Convert.DBNull; }

            public int PacketItemId
            {
                get { return (int)this[_table.PacketItemIdColumn]; }
                set { this[_table.PacketItemIdColumn] = value; }
            }

            public bool IsPacketItemIdNull() { return IsNull(_table.PacketItemIdColumn); }

            public void SetPacketItemIdNull() { this[_table.PacketItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// The stored DateTime keeps its time of day; the getter throws on DBNull like the
            /// others.
            /// </summary>
            public DateTime PacketDate
            {
                get { return (DateTime)this[_table.PacketDateColumn]; }
                set { this[_table.PacketDateColumn] = value; }
            }

            public bool IsPacketDateNull() { return IsNull(_table.PacketDateColumn); }

            public void SetPacketDateNull() { this[_table.PacketDateColumn] = Convert.DBNull; }

            /// <summary>
            /// GRTAdviceItemId is an int cell with no declared link, so any int is accepted.
            /// </summary>
            public int GRTAdviceItemId
            {
                get { return (int)this[_table.GRTAdviceItemIdColumn]; }
                set { this[_table.GRTAdviceItemIdColumn] = value; }
            }

            public bool IsGRTAdviceItemIdNull() { return IsNull(_table.GRTAdviceItemIdColumn); }

            public void SetGRTAdviceItemIdNull() { this[_table.GRTAdviceItemIdColumn] = Convert.DBNull; }

            public decimal MRP
            {
                get { return (decimal)this[_table.MRPColumn]; }
                set { this[_table.MRPColumn] = value; }
            }

            public bool IsMRPNull() { return IsNull(_table.MRPColumn); }

            public void SetMRPNull() { this[_table.MRPColumn] = Convert.DBNull; }

            /// <summary>
            /// ItemRateSource and ItemRateSourceDisplay are separate cells; updating the source
            /// does not refresh its display text.
            /// </summary>
            public string ItemRateSource
            {
                get { return (string)this[_table.ItemRateSourceColumn]; }
                set { this[_table.ItemRateSourceColumn] = value; }
            }

            public bool IsItemRateSourceNull() { return IsNull(_table.ItemRateSourceColumn); }

            public void SetItemRateSourceNull() { this[_table.ItemRateSourceColumn] = Convert.DBNull; }

            public string ItemRateSourceDisplay
            {
                get { return (string)this[_table.ItemRateSourceDisplayColumn]; }
                set { this[_table.ItemRateSourceDisplayColumn] = value; }
            }

            public bool IsItemRateSourceDisplayNull() { return IsNull(_table.ItemRateSourceDisplayColumn); }

            public void SetItemRateSourceDisplayNull() { this[_table.ItemRateSourceDisplayColumn] = Convert.DBNull; }

            /// <summary>
            /// BasicPrice is stored separately from BasicAmt; the table does not multiply it by
            /// ReturnQty.
            /// </summary>
            public decimal BasicPrice
            {
                get { return (decimal)this[_table.BasicPriceColumn]; }
                set { this[_table.BasicPriceColumn] = value; }
            }

            public bool IsBasicPriceNull() { return IsNull(_table.BasicPriceColumn); }

            public void SetBasicPriceNull() { this[_table.BasicPriceColumn] = Convert.DBNull; }

            /// <summary>
            /// DiscountFactor and DiscountAmt are both stored; neither is derived from the other
            /// here.
            /// </summary>
            public decimal DiscountFactor
            {
                get { return (decimal)this[_table.DiscountFactorColumn]; }
                set { this[_table.DiscountFactorColumn] = value; }
            }

            public bool IsDiscountFactorNull() { return IsNull(_table.DiscountFactorColumn); }

            public void SetDiscountFactorNull() { this[_table.DiscountFactorColumn] = Convert.DBNull; }

            public decimal DiscountAmt
            {
                get { return (decimal)this[_table.DiscountAmtColumn]; }
                set { this[_table.DiscountAmtColumn] = value; }
            }

            public bool IsDiscountAmtNull() { return IsNull(_table.DiscountAmtColumn); }

            public void SetDiscountAmtNull() { this[_table.DiscountAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// RoundOff is a stored decimal like the other amounts; nothing limits its sign or
            /// range.
            /// </summary>
            public decimal RoundOff
            {
                get { return (decimal)this[_table.RoundOffColumn]; }
                set { this[_table.RoundOffColumn] = value; }
            }

            public bool IsRoundOffNull() { return IsNull(_table.RoundOffColumn); }

            public void SetRoundOffNull() { this[_table.RoundOffColumn] = Convert.DBNull; }
        }

        /// <summary>The GRTPackets table.</summary>
        [Serializable]
        public partial class GRTPacketsDataTable : TypedTableBase<GRTPacketsRow>
        {
            /// <summary>
            /// Six column fields, rebound by InitVars; PacketDocId is also the table's primary key.
            /// </summary>
            private DataColumn _columnPacketDocId;
            private DataColumn _columnPacketNo;
            private DataColumn _columnPacketDate;
            private DataColumn _columnStoreReplnSourceId;
            private DataColumn _columnStoreReplnSourceName;
            private DataColumn _columnSelected;

            public GRTPacketsDataTable()
            {
                // "GRTPackets" is how the parent DataSet and XML output name this table.
                TableName = "GRTPackets";
                _columnPacketDocId = new DataColumn("PacketDocId", typeof(int));
                Columns.Add(_columnPacketDocId);
                _columnPacketNo = new DataColumn("PacketNo", typeof(string));
                Columns.Add(_columnPacketNo);
                _columnPacketDate = new DataColumn("PacketDate", typeof(DateTime));
                Columns.Add(_columnPacketDate);
                // StoreReplnSourceId is a string while PacketDocId is an int; the two are
                // unrelated columns.
                _columnStoreReplnSourceId = new DataColumn("StoreReplnSourceId", typeof(string));
                Columns.Add(_columnStoreReplnSourceId);
                _columnStoreReplnSourceName = new DataColumn("StoreReplnSourceName", typeof(string));
                Columns.Add(_columnStoreReplnSourceName);
                // Selected is an int column rather than bool, read and written as an integer.
                _columnSelected = new DataColumn("Selected", typeof(int));
                Columns.Add(_columnSelected);
                // Making PacketDocId the primary key sets it unique and non-null, so while
                // constraints are enforced a row without PacketDocId throws NoNullAllowedException
                // and a duplicate throws ConstraintException.
                PrimaryKey = new DataColumn[] { _columnPacketDocId };
            }

            /// <summary>
            /// The serialized schema brings back the columns and the primary key; InitVars then
            /// restores the six field references by name.
            /// </summary>
            protected GRTPacketsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnPacketDocId = Columns["PacketDocId"];
                _columnPacketNo = Columns["PacketNo"];
                _columnPacketDate = Columns["PacketDate"];
                _columnStoreReplnSourceId = Columns["StoreReplnSourceId"];
                _columnStoreReplnSourceName = Columns["StoreReplnSourceName"];
                _columnSelected = Columns["Selected"];
            }

            public DataColumn PacketDocIdColumn { get { return _columnPacketDocId; } }
            public DataColumn PacketNoColumn { get { return _columnPacketNo; } }
            public DataColumn PacketDateColumn { get { return _columnPacketDate; } }
            public DataColumn StoreReplnSourceIdColumn { get { return _columnStoreReplnSourceId; } }
            public DataColumn StoreReplnSourceNameColumn { get { return _columnStoreReplnSourceName; } }
            public DataColumn SelectedColumn { get { return _columnSelected; } }

            /// <summary>
            /// Includes Deleted rows until changes are accepted; FindByPacketDocId skips them, the
            /// indexer does not.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public GRTPacketsRow this[int index] { get { return (GRTPacketsRow)Rows[index]; } }

            /// <summary>
            /// A new row has DBNull PacketDocId, so it must be given one before AddGRTPacketsRow or
            /// the key rejects it.
            /// </summary>
            public GRTPacketsRow NewGRTPacketsRow() { return (GRTPacketsRow)NewRow(); }

            /// <summary>
            /// Example: with a row for PacketDocId 10 already in the table, adding another row with
            /// 10 throws ConstraintException and the table keeps only the first.
            /// </summary>
            public void AddGRTPacketsRow(GRTPacketsRow row) { Rows.Add(row); }

            /// <summary>
            /// Because Remove accepts the deletion at once, the PacketDocId becomes free again and
            /// a new row with the same id can be added.
            /// </summary>
            public void RemoveGRTPacketsRow(GRTPacketsRow row) { Rows.Remove(row); }

            /// <summary>The packet row with this packet document id, or null.</summary>
            public GRTPacketsRow FindByPacketDocId(int packetDocId)
            {
                // Scans every row in table order and returns the first live match, so cost grows
                // with the number of rows.
                foreach (GRTPacketsRow row in this)
                {
                    // RowState is tested first so a deleted row is skipped before its cell is
                    // read, since reading a Deleted row throws; the null test keeps the int cast
                    // from throwing. Example: rows 10 and 12 with 12 deleted give null for 12 and
                    // the first row for 10.
                    if (row.RowState != DataRowState.Deleted && !row.IsPacketDocIdNull() && row.PacketDocId == packetDocId)
                        return row;
                }
                // Also reached for an empty table, so callers must handle null.
                return null;
            }

            /// <summary>
            /// base.Clone carries the primary key over with the schema, and InitVars rebinds the
            /// fields, the key column's included, to the copy's columns.
            /// </summary>
            public override DataTable Clone()
            {
                GRTPacketsDataTable clone = (GRTPacketsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base clone create a GRTPacketsDataTable, which the cast in Clone needs.
            /// </summary>
            protected override DataTable CreateInstance() { return new GRTPacketsDataTable(); }

            /// <summary>
            /// Every row DataTable creates for this table comes from here as a GRTPacketsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRTPacketsRow(builder); }

            /// <summary>
            /// Must agree with NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(GRTPacketsRow); }
        }

        /// <summary>A row of the GRTPackets table.</summary>
        public partial class GRTPacketsRow : DataRow
        {
            /// <summary>
            /// The parent table, cast once so the accessors can reach its column fields.
            /// </summary>
            private readonly GRTPacketsDataTable _table;

            internal GRTPacketsRow(DataRowBuilder builder)
                : base(builder)
            {
                // Holds for rows created by GRTPacketsDataTable.NewRowFromBuilder.
                _table = (GRTPacketsDataTable)Table;
            }

            /// <summary>
            /// Changing PacketDocId on a row in the table to a value another row holds throws
            /// ConstraintException, and SetPacketDocIdNull on such a row throws
            /// NoNullAllowedException, because this is the key.
            /// </summary>
            public int PacketDocId
            {
                get { return (int)this[_table.PacketDocIdColumn]; }
                set { this[_table.PacketDocIdColumn] = value; }
            }

            public bool IsPacketDocIdNull() { return IsNull(_table.PacketDocIdColumn); }

            public void SetPacketDocIdNull() { this[_table.PacketDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// PacketNo is a string label with no uniqueness rule; two packets may share it while
            /// their PacketDocId values differ.
            /// </summary>
            public string PacketNo
            {
                get { return (string)this[_table.PacketNoColumn]; }
                set { this[_table.PacketNoColumn] = value; }
            }

            public bool IsPacketNoNull() { return IsNull(_table.PacketNoColumn); }

            public void SetPacketNoNull() { this[_table.PacketNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Throws InvalidCastException when PacketDate is DBNull; IsPacketDateNull tells first.
            /// </summary>
            public DateTime PacketDate
            {
                get { return (DateTime)this[_table.PacketDateColumn]; }
                set { this[_table.PacketDateColumn] = value; }
            }

            public bool IsPacketDateNull() { return IsNull(_table.PacketDateColumn); }

            public void SetPacketDateNull() { this[_table.PacketDateColumn] = Convert.DBNull; }

            /// <summary>
            /// StoreReplnSourceId and StoreReplnSourceName are stored independently; one is not
            /// looked up from the other.
            /// </summary>
            public string StoreReplnSourceId
            {
                get { return (string)this[_table.StoreReplnSourceIdColumn]; }
                set { this[_table.StoreReplnSourceIdColumn] = value; }
            }

            public bool IsStoreReplnSourceIdNull() { return IsNull(_table.StoreReplnSourceIdColumn); }

            public void SetStoreReplnSourceIdNull() { this[_table.StoreReplnSourceIdColumn] = Convert.DBNull; }

            public string StoreReplnSourceName
            {
                get { return (string)this[_table.StoreReplnSourceNameColumn]; }
                set { this[_table.StoreReplnSourceNameColumn] = value; }
            }

            public bool IsStoreReplnSourceNameNull() { return IsNull(_table.StoreReplnSourceNameColumn); }

            public void SetStoreReplnSourceNameNull() { this[_table.StoreReplnSourceNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes an int; a new row's Selected is DBNull and throws until assigned.
            /// </summary>
            public int Selected
            {
                get { return (int)this[_table.SelectedColumn]; }
                set { this[_table.SelectedColumn] = value; }
            }

            public bool IsSelectedNull() { return IsNull(_table.SelectedColumn); }

            /// <summary>
            /// Sets Selected to DBNull, which the column allows since it is not part of the key.
            /// </summary>
            public void SetSelectedNull() { this[_table.SelectedColumn] = Convert.DBNull; }
        }

        /// <summary>The GRTCharge table.</summary>
        [Serializable]
        public partial class GRTChargeDataTable : TypedTableBase<GRTChargeRow>
        {
            /// <summary>
            /// Seventeen column fields; this table has no primary key, so rows are told apart only
            /// by their values.
            /// </summary>
            private DataColumn _columnGRTDocId;
            private DataColumn _columnGRTChargeId;
            private DataColumn _columnBasis;
            private DataColumn _columnBasisDisplay;
            private DataColumn _columnChargeAmt;
            private DataColumn _columnChargeAppAmt;
            private DataColumn _columnChargeId;
            private DataColumn _columnChargeMode;
            private DataColumn _columnChargeModeDisplay;
            private DataColumn _columnChargeName;
            private DataColumn _columnDisplayOrder;
            private DataColumn _columnFactor;
            private DataColumn _columnFormula;
            private DataColumn _columnIsTax;
            private DataColumn _columnSign;
            private DataColumn _columnSource;
            private DataColumn _columnSourceDisplay;

            public GRTChargeDataTable()
            {
                // "GRTCharge" is the name the DataSet holds this table under.
                TableName = "GRTCharge";
                _columnGRTDocId = new DataColumn("GRTDocId", typeof(int));
                Columns.Add(_columnGRTDocId);
                // GRTChargeId is an int cell with no unique constraint, so duplicates are
                // accepted.
                _columnGRTChargeId = new DataColumn("GRTChargeId", typeof(int));
                Columns.Add(_columnGRTChargeId);
                // Basis, ChargeMode and Source each have a matching Display column; both cells are
                // stored and neither is derived from the other.
                _columnBasis = new DataColumn("Basis", typeof(string));
                Columns.Add(_columnBasis);
                _columnBasisDisplay = new DataColumn("BasisDisplay", typeof(string));
                Columns.Add(_columnBasisDisplay);
                // ChargeAmt and ChargeAppAmt are separate decimal cells; the table does not
                // compute either from Factor or Formula.
                _columnChargeAmt = new DataColumn("ChargeAmt", typeof(decimal));
                Columns.Add(_columnChargeAmt);
                _columnChargeAppAmt = new DataColumn("ChargeAppAmt", typeof(decimal));
                Columns.Add(_columnChargeAppAmt);
                _columnChargeId = new DataColumn("ChargeId", typeof(string));
                Columns.Add(_columnChargeId);
                _columnChargeMode = new DataColumn("ChargeMode", typeof(string));
                Columns.Add(_columnChargeMode);
                _columnChargeModeDisplay = new DataColumn("ChargeModeDisplay", typeof(string));
                Columns.Add(_columnChargeModeDisplay);
                _columnChargeName = new DataColumn("ChargeName", typeof(string));
                Columns.Add(_columnChargeName);
                // DisplayOrder is only stored; rows stay in insertion order unless a DataView or
                // Select applies a sort on it.
                _columnDisplayOrder = new DataColumn("DisplayOrder", typeof(int));
                Columns.Add(_columnDisplayOrder);
                _columnFactor = new DataColumn("Factor", typeof(decimal));
                Columns.Add(_columnFactor);
                _columnFormula = new DataColumn("Formula", typeof(string));
                Columns.Add(_columnFormula);
                // IsTax is an int, not bool.
                _columnIsTax = new DataColumn("IsTax", typeof(int));
                Columns.Add(_columnIsTax);
                // Sign is a string cell; the table does not restrict its values.
                _columnSign = new DataColumn("Sign", typeof(string));
                Columns.Add(_columnSign);
                _columnSource = new DataColumn("Source", typeof(string));
                Columns.Add(_columnSource);
                _columnSourceDisplay = new DataColumn("SourceDisplay", typeof(string));
                Columns.Add(_columnSourceDisplay);
            }

            /// <summary>
            /// Restores the seventeen columns from the serialized schema; InitVars then fills the
            /// fields, without which every accessor of GRTChargeRow would throw.
            /// </summary>
            protected GRTChargeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds by the same names the constructor uses; a misspelt name leaves that field
            /// null.
            /// </summary>
            internal void InitVars()
            {
                _columnGRTDocId = Columns["GRTDocId"];
                _columnGRTChargeId = Columns["GRTChargeId"];
                _columnBasis = Columns["Basis"];
                _columnBasisDisplay = Columns["BasisDisplay"];
                _columnChargeAmt = Columns["ChargeAmt"];
                _columnChargeAppAmt = Columns["ChargeAppAmt"];
                _columnChargeId = Columns["ChargeId"];
                _columnChargeMode = Columns["ChargeMode"];
                _columnChargeModeDisplay = Columns["ChargeModeDisplay"];
                _columnChargeName = Columns["ChargeName"];
                _columnDisplayOrder = Columns["DisplayOrder"];
                _columnFactor = Columns["Factor"];
                _columnFormula = Columns["Formula"];
                _columnIsTax = Columns["IsTax"];
                _columnSign = Columns["Sign"];
                _columnSource = Columns["Source"];
                _columnSourceDisplay = Columns["SourceDisplay"];
            }

            public DataColumn GRTDocIdColumn { get { return _columnGRTDocId; } }
            public DataColumn GRTChargeIdColumn { get { return _columnGRTChargeId; } }
            public DataColumn BasisColumn { get { return _columnBasis; } }
            public DataColumn BasisDisplayColumn { get { return _columnBasisDisplay; } }
            public DataColumn ChargeAmtColumn { get { return _columnChargeAmt; } }
            public DataColumn ChargeAppAmtColumn { get { return _columnChargeAppAmt; } }
            public DataColumn ChargeIdColumn { get { return _columnChargeId; } }
            public DataColumn ChargeModeColumn { get { return _columnChargeMode; } }
            public DataColumn ChargeModeDisplayColumn { get { return _columnChargeModeDisplay; } }
            public DataColumn ChargeNameColumn { get { return _columnChargeName; } }
            public DataColumn DisplayOrderColumn { get { return _columnDisplayOrder; } }
            public DataColumn FactorColumn { get { return _columnFactor; } }
            public DataColumn FormulaColumn { get { return _columnFormula; } }
            public DataColumn IsTaxColumn { get { return _columnIsTax; } }
            public DataColumn SignColumn { get { return _columnSign; } }
            public DataColumn SourceColumn { get { return _columnSource; } }
            public DataColumn SourceDisplayColumn { get { return _columnSourceDisplay; } }

            /// <summary>
            /// Rows.Count, so Deleted rows are counted until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public GRTChargeRow this[int index] { get { return (GRTChargeRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row with all seventeen cells DBNull.
            /// </summary>
            public GRTChargeRow NewGRTChargeRow() { return (GRTChargeRow)NewRow(); }

            /// <summary>
            /// No constraint applies, so a row with any values is accepted.
            /// </summary>
            public void AddGRTChargeRow(GRTChargeRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright rather than leaving it as Deleted.
            /// </summary>
            public void RemoveGRTChargeRow(GRTChargeRow row) { Rows.Remove(row); }

            /// <summary>
            /// Copy of the schema only; InitVars rebinds the seventeen fields to the copy's
            /// columns.
            /// </summary>
            public override DataTable Clone()
            {
                GRTChargeDataTable clone = (GRTChargeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new GRTChargeDataTable(); }

            /// <summary>
            /// DataTable gets every GRTChargeRow from here, which the cast in the indexer relies
            /// on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRTChargeRow(builder); }

            protected override Type GetRowType() { return typeof(GRTChargeRow); }
        }

        /// <summary>A row of the GRTCharge table.</summary>
        public partial class GRTChargeRow : DataRow
        {
            /// <summary>
            /// Parent table, cast once in the constructor for access to its column fields.
            /// </summary>
            private readonly GRTChargeDataTable _table;

            internal GRTChargeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GRTChargeDataTable)Table;
            }

            /// <summary>
            /// GRTDocId relates the charge to GRTItems and GRTChargeItem by value only.
            /// </summary>
            public int GRTDocId
            {
                get { return (int)this[_table.GRTDocIdColumn]; }
                set { this[_table.GRTDocIdColumn] = value; }
            }

            public bool IsGRTDocIdNull() { return IsNull(_table.GRTDocIdColumn); }

            public void SetGRTDocIdNull() { this[_table.GRTDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes an int; with no key on GRTChargeId, this value alone does not single out one
            /// row.
            /// </summary>
            public int GRTChargeId
            {
                get { return (int)this[_table.GRTChargeIdColumn]; }
                set { this[_table.GRTChargeIdColumn] = value; }
            }

            public bool IsGRTChargeIdNull() { return IsNull(_table.GRTChargeIdColumn); }

            public void SetGRTChargeIdNull() { this[_table.GRTChargeIdColumn] = Convert.DBNull; }

            public string Basis
            {
                get { return (string)this[_table.BasisColumn]; }
                set { this[_table.BasisColumn] = value; }
            }

            public bool IsBasisNull() { return IsNull(_table.BasisColumn); }

            public void SetBasisNull() { this[_table.BasisColumn] = Convert.DBNull; }

            public string BasisDisplay
            {
                get { return (string)this[_table.BasisDisplayColumn]; }
                set { this[_table.BasisDisplayColumn] = value; }
            }

            public bool IsBasisDisplayNull() { return IsNull(_table.BasisDisplayColumn); }

            public void SetBasisDisplayNull() { this[_table.BasisDisplayColumn] = Convert.DBNull; }

            /// <summary>
            /// ChargeAmt throws on DBNull like every decimal getter; use IsChargeAmtNull on rows
            /// that may lack it.
            /// </summary>
            public decimal ChargeAmt
            {
                get { return (decimal)this[_table.ChargeAmtColumn]; }
                set { this[_table.ChargeAmtColumn] = value; }
            }

            public bool IsChargeAmtNull() { return IsNull(_table.ChargeAmtColumn); }

            public void SetChargeAmtNull() { this[_table.ChargeAmtColumn] = Convert.DBNull; }

            public decimal ChargeAppAmt
            {
                get { return (decimal)this[_table.ChargeAppAmtColumn]; }
                set { this[_table.ChargeAppAmtColumn] = value; }
            }

            public bool IsChargeAppAmtNull() { return IsNull(_table.ChargeAppAmtColumn); }

            public void SetChargeAppAmtNull() { this[_table.ChargeAppAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// ChargeId is a string, matching the ChargeId columns of GRTChargeItem and Charge by
            /// value only.
            /// </summary>
            public string ChargeId
            {
                get { return (string)this[_table.ChargeIdColumn]; }
                set { this[_table.ChargeIdColumn] = value; }
            }

            public bool IsChargeIdNull() { return IsNull(_table.ChargeIdColumn); }

            public void SetChargeIdNull() { this[_table.ChargeIdColumn] = Convert.DBNull; }

            public string ChargeMode
            {
                get { return (string)this[_table.ChargeModeColumn]; }
                set { this[_table.ChargeModeColumn] = value; }
            }

            public bool IsChargeModeNull() { return IsNull(_table.ChargeModeColumn); }

            public void SetChargeModeNull() { this[_table.ChargeModeColumn] = Convert.DBNull; }

            public string ChargeModeDisplay
            {
                get { return (string)this[_table.ChargeModeDisplayColumn]; }
                set { this[_table.ChargeModeDisplayColumn] = value; }
            }

            public bool IsChargeModeDisplayNull() { return IsNull(_table.ChargeModeDisplayColumn); }

            public void SetChargeModeDisplayNull() { this[_table.ChargeModeDisplayColumn] = Convert.DBNull; }

            public string ChargeName
            {
                get { return (string)this[_table.ChargeNameColumn]; }
                set { this[_table.ChargeNameColumn] = value; }
            }

            public bool IsChargeNameNull() { return IsNull(_table.ChargeNameColumn); }

            public void SetChargeNameNull() { this[_table.ChargeNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Setting DisplayOrder does not move the row; order changes only through a sorted
            /// view.
            /// </summary>
            public int DisplayOrder
            {
                get { return (int)this[_table.DisplayOrderColumn]; }
                set { this[_table.DisplayOrderColumn] = value; }
            }

            public bool IsDisplayOrderNull() { return IsNull(_table.DisplayOrderColumn); }

            public void SetDisplayOrderNull() { this[_table.DisplayOrderColumn] = Convert.DBNull; }

            /// <summary>
            /// Factor is kept as a plain decimal; no cell here is recalculated when it changes.
            /// </summary>
            public decimal Factor
            {
                get { return (decimal)this[_table.FactorColumn]; }
                set { this[_table.FactorColumn] = value; }
            }

            public bool IsFactorNull() { return IsNull(_table.FactorColumn); }

            public void SetFactorNull() { this[_table.FactorColumn] = Convert.DBNull; }

            /// <summary>
            /// Formula is stored as text and not evaluated by this table.
            /// </summary>
            public string Formula
            {
                get { return (string)this[_table.FormulaColumn]; }
                set { this[_table.FormulaColumn] = value; }
            }

            public bool IsFormulaNull() { return IsNull(_table.FormulaColumn); }

            public void SetFormulaNull() { this[_table.FormulaColumn] = Convert.DBNull; }

            /// <summary>
            /// IsTax reads as int; DBNull throws.
            /// </summary>
            public int IsTax
            {
                get { return (int)this[_table.IsTaxColumn]; }
                set { this[_table.IsTaxColumn] = value; }
            }

            public bool IsIsTaxNull() { return IsNull(_table.IsTaxColumn); }

            public void SetIsTaxNull() { this[_table.IsTaxColumn] = Convert.DBNull; }

            public string Sign
            {
                get { return (string)this[_table.SignColumn]; }
                set { this[_table.SignColumn] = value; }
            }

            public bool IsSignNull() { return IsNull(_table.SignColumn); }

            public void SetSignNull() { this[_table.SignColumn] = Convert.DBNull; }

            /// <summary>
            /// Source and SourceDisplay are separate cells; setting Source leaves SourceDisplay
            /// unchanged.
            /// </summary>
            public string Source
            {
                get { return (string)this[_table.SourceColumn]; }
                set { this[_table.SourceColumn] = value; }
            }

            public bool IsSourceNull() { return IsNull(_table.SourceColumn); }

            public void SetSourceNull() { this[_table.SourceColumn] = Convert.DBNull; }

            public string SourceDisplay
            {
                get { return (string)this[_table.SourceDisplayColumn]; }
                set { this[_table.SourceDisplayColumn] = value; }
            }

            public bool IsSourceDisplayNull() { return IsNull(_table.SourceDisplayColumn); }

            public void SetSourceDisplayNull() { this[_table.SourceDisplayColumn] = Convert.DBNull; }
        }

        /// <summary>The GRTChargeItem table.</summary>
        [Serializable]
        public partial class GRTChargeItemDataTable : TypedTableBase<GRTChargeItemRow>
        {
            /// <summary>
            /// Sixteen of the twenty columns have fields and typed accessors; the four added by
            /// name at the end of the constructor have neither.
            /// </summary>
            private DataColumn _columnGRTChargeItemId;
            private DataColumn _columnGRTDocId;
            private DataColumn _columnGRTItemId;
            private DataColumn _columnIsTax;
            private DataColumn _columnChargeAppAmt;
            private DataColumn _columnFormula;
            private DataColumn _columnSource;
            private DataColumn _columnFactor;
            private DataColumn _columnChargeName;
            private DataColumn _columnChargeId;
            /// <summary>
            /// GSTComponent exists only in this table, not in GRTCharge or Charge.
            /// </summary>
            private DataColumn _columnGSTComponent;
            private DataColumn _columnBasis;
            private DataColumn _columnChargeAmt;
            /// <summary>
            /// AdviceChargeAmt and AdviceChargeAppAmt are stored next to ChargeAmt and ChargeAppAmt
            /// as separate cells; the table does not compare or copy between them.
            /// </summary>
            private DataColumn _columnAdviceChargeAmt;
            private DataColumn _columnAdviceChargeAppAmt;
            private DataColumn _columnSign;

            public GRTChargeItemDataTable()
            {
                TableName = "GRTChargeItem";
                _columnGRTChargeItemId = new DataColumn("GRTChargeItemId", typeof(int));
                Columns.Add(_columnGRTChargeItemId);
                _columnGRTDocId = new DataColumn("GRTDocId", typeof(int));
                Columns.Add(_columnGRTDocId);
                // GRTItemId ties this charge line to the GRTItems row with the same value; no
                // relation or constraint checks that such a row exists.
                _columnGRTItemId = new DataColumn("GRTItemId", typeof(int));
                Columns.Add(_columnGRTItemId);
                _columnIsTax = new DataColumn("IsTax", typeof(int));
                Columns.Add(_columnIsTax);
                _columnChargeAppAmt = new DataColumn("ChargeAppAmt", typeof(decimal));
                Columns.Add(_columnChargeAppAmt);
                _columnFormula = new DataColumn("Formula", typeof(string));
                Columns.Add(_columnFormula);
                _columnSource = new DataColumn("Source", typeof(string));
                Columns.Add(_columnSource);
                _columnFactor = new DataColumn("Factor", typeof(decimal));
                Columns.Add(_columnFactor);
                _columnChargeName = new DataColumn("ChargeName", typeof(string));
                Columns.Add(_columnChargeName);
                _columnChargeId = new DataColumn("ChargeId", typeof(string));
                Columns.Add(_columnChargeId);
                _columnGSTComponent = new DataColumn("GSTComponent", typeof(string));
                Columns.Add(_columnGSTComponent);
                _columnBasis = new DataColumn("Basis", typeof(string));
                Columns.Add(_columnBasis);
                _columnChargeAmt = new DataColumn("ChargeAmt", typeof(decimal));
                Columns.Add(_columnChargeAmt);
                _columnAdviceChargeAmt = new DataColumn("AdviceChargeAmt", typeof(decimal));
                Columns.Add(_columnAdviceChargeAmt);
                _columnAdviceChargeAppAmt = new DataColumn("AdviceChargeAppAmt", typeof(decimal));
                Columns.Add(_columnAdviceChargeAppAmt);
                _columnSign = new DataColumn("Sign", typeof(string));
                Columns.Add(_columnSign);
                // DisplayOrder, BasisDisplay, SourceDisplay and ChargeMode are created by name
                // only: they get no field, no Column property and no typed row property, and
                // InitVars skips them, so code reaches them as row["DisplayOrder"] and the like,
                // with any DBNull check done by hand.
                Columns.Add("DisplayOrder", typeof(int));
                Columns.Add("BasisDisplay", typeof(string));
                Columns.Add("SourceDisplay", typeof(string));
                Columns.Add("ChargeMode", typeof(string));
            }

            /// <summary>
            /// Restores all twenty columns from the serialized schema, the four unbound ones
            /// included; InitVars rebinds only the sixteen with fields.
            /// </summary>
            protected GRTChargeItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                // Only the sixteen field-backed names are looked up; DisplayOrder, BasisDisplay,
                // SourceDisplay and ChargeMode stay reachable by name through Columns.
                _columnGRTChargeItemId = Columns["GRTChargeItemId"];
                _columnGRTDocId = Columns["GRTDocId"];
                _columnGRTItemId = Columns["GRTItemId"];
                _columnIsTax = Columns["IsTax"];
                _columnChargeAppAmt = Columns["ChargeAppAmt"];
                _columnFormula = Columns["Formula"];
                _columnSource = Columns["Source"];
                _columnFactor = Columns["Factor"];
                _columnChargeName = Columns["ChargeName"];
                _columnChargeId = Columns["ChargeId"];
                _columnGSTComponent = Columns["GSTComponent"];
                _columnBasis = Columns["Basis"];
                _columnChargeAmt = Columns["ChargeAmt"];
                _columnAdviceChargeAmt = Columns["AdviceChargeAmt"];
                _columnAdviceChargeAppAmt = Columns["AdviceChargeAppAmt"];
                _columnSign = Columns["Sign"];
            }

            public DataColumn GRTChargeItemIdColumn { get { return _columnGRTChargeItemId; } }
            public DataColumn GRTDocIdColumn { get { return _columnGRTDocId; } }
            public DataColumn GRTItemIdColumn { get { return _columnGRTItemId; } }
            public DataColumn IsTaxColumn { get { return _columnIsTax; } }
            public DataColumn ChargeAppAmtColumn { get { return _columnChargeAppAmt; } }
            public DataColumn FormulaColumn { get { return _columnFormula; } }
            public DataColumn SourceColumn { get { return _columnSource; } }
            public DataColumn FactorColumn { get { return _columnFactor; } }
            public DataColumn ChargeNameColumn { get { return _columnChargeName; } }
            public DataColumn ChargeIdColumn { get { return _columnChargeId; } }
            public DataColumn GSTComponentColumn { get { return _columnGSTComponent; } }
            public DataColumn BasisColumn { get { return _columnBasis; } }
            public DataColumn ChargeAmtColumn { get { return _columnChargeAmt; } }
            public DataColumn AdviceChargeAmtColumn { get { return _columnAdviceChargeAmt; } }
            public DataColumn AdviceChargeAppAmtColumn { get { return _columnAdviceChargeAppAmt; } }
            public DataColumn SignColumn { get { return _columnSign; } }

            /// <summary>
            /// Counts Deleted rows too until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public GRTChargeItemRow this[int index] { get { return (GRTChargeItemRow)Rows[index]; } }

            /// <summary>
            /// New rows have all twenty cells DBNull, the four name-only columns included.
            /// </summary>
            public GRTChargeItemRow NewGRTChargeItemRow() { return (GRTChargeItemRow)NewRow(); }

            public void AddGRTChargeItemRow(GRTChargeItemRow row) { Rows.Add(row); }

            public void RemoveGRTChargeItemRow(GRTChargeItemRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy keeps all twenty columns, since base.Clone copies the full schema; InitVars
            /// then rebinds the sixteen fields.
            /// </summary>
            public override DataTable Clone()
            {
                GRTChargeItemDataTable clone = (GRTChargeItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new GRTChargeItemDataTable(); }

            /// <summary>
            /// Every row DataTable creates here is a GRTChargeItemRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRTChargeItemRow(builder); }

            protected override Type GetRowType() { return typeof(GRTChargeItemRow); }
        }

        /// <summary>A row of the GRTChargeItem table.</summary>
        public partial class GRTChargeItemRow : DataRow
        {
            /// <summary>
            /// Cached parent table used to reach the sixteen column fields.
            /// </summary>
            private readonly GRTChargeItemDataTable _table;

            internal GRTChargeItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GRTChargeItemDataTable)Table;
            }

            /// <summary>
            /// GRTChargeItemId has no unique constraint, so it identifies a row only if callers
            /// keep it unique.
            /// </summary>
            public int GRTChargeItemId
            {
                get { return (int)this[_table.GRTChargeItemIdColumn]; }
                set { this[_table.GRTChargeItemIdColumn] = value; }
            }

            public bool IsGRTChargeItemIdNull() { return IsNull(_table.GRTChargeItemIdColumn); }

            public void SetGRTChargeItemIdNull() { this[_table.GRTChargeItemIdColumn] = Convert.DBNull; }

            public int GRTDocId
            {
                get { return (int)this[_table.GRTDocIdColumn]; }
                set { this[_table.GRTDocIdColumn] = value; }
            }

            public bool IsGRTDocIdNull() { return IsNull(_table.GRTDocIdColumn); }

            public void SetGRTDocIdNull() { this[_table.GRTDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes an int; matching the value to GRTItems.GRTItemId is left to the caller.
            /// </summary>
            public int GRTItemId
            {
                get { return (int)this[_table.GRTItemIdColumn]; }
                set { this[_table.GRTItemIdColumn] = value; }
            }

            public bool IsGRTItemIdNull() { return IsNull(_table.GRTItemIdColumn); }

            public void SetGRTItemIdNull() { this[_table.GRTItemIdColumn] = Convert.DBNull; }

            public int IsTax
            {
                get { return (int)this[_table.IsTaxColumn]; }
                set { this[_table.IsTaxColumn] = value; }
            }

            public bool IsIsTaxNull() { return IsNull(_table.IsTaxColumn); }

            public void SetIsTaxNull() { this[_table.IsTaxColumn] = Convert.DBNull; }

            /// <summary>
            /// ChargeAppAmt is stored next to AdviceChargeAppAmt; writing one leaves the other
            /// unchanged.
            /// </summary>
            public decimal ChargeAppAmt
            {
                get { return (decimal)this[_table.ChargeAppAmtColumn]; }
                set { this[_table.ChargeAppAmtColumn] = value; }
            }

            public bool IsChargeAppAmtNull() { return IsNull(_table.ChargeAppAmtColumn); }

            public void SetChargeAppAmtNull() { this[_table.ChargeAppAmtColumn] = Convert.DBNull; }

            public string Formula
            {
                get { return (string)this[_table.FormulaColumn]; }
                set { this[_table.FormulaColumn] = value; }
            }

            public bool IsFormulaNull() { return IsNull(_table.FormulaColumn); }

            public void SetFormulaNull() { this[_table.FormulaColumn] = Convert.DBNull; }

            public string Source
            {
                get { return (string)this[_table.SourceColumn]; }
                set { this[_table.SourceColumn] = value; }
            }

            public bool IsSourceNull() { return IsNull(_table.SourceColumn); }

            public void SetSourceNull() { this[_table.SourceColumn] = Convert.DBNull; }

            public decimal Factor
            {
                get { return (decimal)this[_table.FactorColumn]; }
                set { this[_table.FactorColumn] = value; }
            }

            public bool IsFactorNull() { return IsNull(_table.FactorColumn); }

            public void SetFactorNull() { this[_table.FactorColumn] = Convert.DBNull; }

            public string ChargeName
            {
                get { return (string)this[_table.ChargeNameColumn]; }
                set { this[_table.ChargeNameColumn] = value; }
            }

            public bool IsChargeNameNull() { return IsNull(_table.ChargeNameColumn); }

            public void SetChargeNameNull() { this[_table.ChargeNameColumn] = Convert.DBNull; }

            public string ChargeId
            {
                get { return (string)this[_table.ChargeIdColumn]; }
                set { this[_table.ChargeIdColumn] = value; }
            }

            public bool IsChargeIdNull() { return IsNull(_table.ChargeIdColumn); }

            public void SetChargeIdNull() { this[_table.ChargeIdColumn] = Convert.DBNull; }

            /// <summary>
            /// GSTComponent is a string cell; DBNull throws on read.
            /// </summary>
            public string GSTComponent
            {
                get { return (string)this[_table.GSTComponentColumn]; }
                set { this[_table.GSTComponentColumn] = value; }
            }

            public bool IsGSTComponentNull() { return IsNull(_table.GSTComponentColumn); }

            public void SetGSTComponentNull() { this[_table.GSTComponentColumn] = Convert.DBNull; }

            public string Basis
            {
                get { return (string)this[_table.BasisColumn]; }
                set { this[_table.BasisColumn] = value; }
            }

            public bool IsBasisNull() { return IsNull(_table.BasisColumn); }

            public void SetBasisNull() { this[_table.BasisColumn] = Convert.DBNull; }

            public decimal ChargeAmt
            {
                get { return (decimal)this[_table.ChargeAmtColumn]; }
                set { this[_table.ChargeAmtColumn] = value; }
            }

            public bool IsChargeAmtNull() { return IsNull(_table.ChargeAmtColumn); }

            public void SetChargeAmtNull() { this[_table.ChargeAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// AdviceChargeAmt unboxes as decimal and throws when DBNull; IsAdviceChargeAmtNull
            /// tells first.
            /// </summary>
            public decimal AdviceChargeAmt
            {
                get { return (decimal)this[_table.AdviceChargeAmtColumn]; }
                set { this[_table.AdviceChargeAmtColumn] = value; }
            }

            public bool IsAdviceChargeAmtNull() { return IsNull(_table.AdviceChargeAmtColumn); }

            public void SetAdviceChargeAmtNull() { this[_table.AdviceChargeAmtColumn] = Convert.DBNull; }

            public decimal AdviceChargeAppAmt
            {
                get { return (decimal)this[_table.AdviceChargeAppAmtColumn]; }
                set { this[_table.AdviceChargeAppAmtColumn] = value; }
            }

            public bool IsAdviceChargeAppAmtNull() { return IsNull(_table.AdviceChargeAppAmtColumn); }

            public void SetAdviceChargeAppAmtNull() { this[_table.AdviceChargeAppAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Sign is the last typed property; DisplayOrder and the other name-only columns have
            /// none, so read them as this["DisplayOrder"] with a DBNull check.
            /// </summary>
            public string Sign
            {
                get { return (string)this[_table.SignColumn]; }
                set { this[_table.SignColumn] = value; }
            }

            public bool IsSignNull() { return IsNull(_table.SignColumn); }

            public void SetSignNull() { this[_table.SignColumn] = Convert.DBNull; }
        }

        /// <summary>The GRTSummary table.</summary>
        [Serializable]
        public partial class GRTSummaryDataTable : TypedTableBase<GRTSummaryRow>
        {
            /// <summary>
            /// Three column fields; the table has no key, so the same Particulars text can appear
            /// on several rows.
            /// </summary>
            private DataColumn _columnParticulars;
            private DataColumn _columnValue;
            private DataColumn _columnIsTotal;

            public GRTSummaryDataTable()
            {
                // "GRTSummary" is the table's name within the DataSet.
                TableName = "GRTSummary";
                _columnParticulars = new DataColumn("Particulars", typeof(string));
                Columns.Add(_columnParticulars);
                _columnValue = new DataColumn("Value", typeof(decimal));
                Columns.Add(_columnValue);
                // IsTotal is an int cell, passed straight through by the three-argument
                // AddGRTSummaryRow.
                _columnIsTotal = new DataColumn("IsTotal", typeof(int));
                Columns.Add(_columnIsTotal);
            }

            /// <summary>
            /// Restores the three columns; InitVars refills their fields.
            /// </summary>
            protected GRTSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnParticulars = Columns["Particulars"];
                _columnValue = Columns["Value"];
                _columnIsTotal = Columns["IsTotal"];
            }

            public DataColumn ParticularsColumn { get { return _columnParticulars; } }
            public DataColumn ValueColumn { get { return _columnValue; } }
            public DataColumn IsTotalColumn { get { return _columnIsTotal; } }

            /// <summary>
            /// Includes Deleted rows until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public GRTSummaryRow this[int index] { get { return (GRTSummaryRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row with Particulars, Value and IsTotal all DBNull.
            /// </summary>
            public GRTSummaryRow NewGRTSummaryRow() { return (GRTSummaryRow)NewRow(); }

            public void AddGRTSummaryRow(GRTSummaryRow row) { Rows.Add(row); }

            /// <summary>
            /// Creates, fills and adds a row in one call and returns it for further changes.
            /// Example: AddGRTSummaryRow("Net amount", 1250.50m, 0) appends a row with those three
            /// cells after any rows already present, so summary lines appear in call order.
            /// </summary>
            public GRTSummaryRow AddGRTSummaryRow(string particulars, decimal value, int isTotal)
            {
                GRTSummaryRow row = NewGRTSummaryRow();
                row.Particulars = particulars;
                row.Value = value;
                row.IsTotal = isTotal;
                // The row is filled while still detached, so it enters the table complete and
                // raises RowChanged once for the add rather than once per cell.
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Removes the row outright; later rows move up one index.
            /// </summary>
            public void RemoveGRTSummaryRow(GRTSummaryRow row) { Rows.Remove(row); }

            /// <summary>
            /// Schema-only copy with fields rebound by InitVars.
            /// </summary>
            public override DataTable Clone()
            {
                GRTSummaryDataTable clone = (GRTSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new GRTSummaryDataTable(); }

            /// <summary>
            /// Makes every row of this table a GRTSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRTSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(GRTSummaryRow); }
        }

        /// <summary>A row of the GRTSummary table.</summary>
        public partial class GRTSummaryRow : DataRow
        {
            /// <summary>
            /// Cached parent table for the three column fields.
            /// </summary>
            private readonly GRTSummaryDataTable _table;

            internal GRTSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GRTSummaryDataTable)Table;
            }

            /// <summary>
            /// Throws InvalidCastException when Particulars is DBNull rather than returning null.
            /// </summary>
            public string Particulars
            {
                get { return (string)this[_table.ParticularsColumn]; }
                set { this[_table.ParticularsColumn] = value; }
            }

            public bool IsParticularsNull() { return IsNull(_table.ParticularsColumn); }

            public void SetParticularsNull() { this[_table.ParticularsColumn] = Convert.DBNull; }

            /// <summary>
            /// Value unboxes as decimal; a DBNull cell throws.
            /// </summary>
            public decimal Value
            {
                get { return (decimal)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public bool IsValueNull() { return IsNull(_table.ValueColumn); }

            public void SetValueNull() { this[_table.ValueColumn] = Convert.DBNull; }

            /// <summary>
            /// IsTotal unboxes as int; the table does not restrict which ints are stored.
            /// </summary>
            public int IsTotal
            {
                get { return (int)this[_table.IsTotalColumn]; }
                set { this[_table.IsTotalColumn] = value; }
            }

            public bool IsIsTotalNull() { return IsNull(_table.IsTotalColumn); }

            public void SetIsTotalNull() { this[_table.IsTotalColumn] = Convert.DBNull; }
        }

        /// <summary>The Charge table.</summary>
        [Serializable]
        public partial class ChargeDataTable : TypedTableBase<ChargeRow>
        {
            /// <summary>
            /// Eight column fields with names also used in GRTCharge, without its ids, amounts,
            /// ChargeMode, display columns or DisplayOrder.
            /// </summary>
            private DataColumn _columnChargeId;
            private DataColumn _columnChargeName;
            private DataColumn _columnFactor;
            private DataColumn _columnBasis;
            private DataColumn _columnSign;
            private DataColumn _columnFormula;
            private DataColumn _columnIsTax;
            private DataColumn _columnSource;

            public ChargeDataTable()
            {
                // "Charge" is the table's name in the DataSet.
                TableName = "Charge";
                _columnChargeId = new DataColumn("ChargeId", typeof(string));
                Columns.Add(_columnChargeId);
                _columnChargeName = new DataColumn("ChargeName", typeof(string));
                Columns.Add(_columnChargeName);
                _columnFactor = new DataColumn("Factor", typeof(decimal));
                Columns.Add(_columnFactor);
                _columnBasis = new DataColumn("Basis", typeof(string));
                Columns.Add(_columnBasis);
                _columnSign = new DataColumn("Sign", typeof(string));
                Columns.Add(_columnSign);
                _columnFormula = new DataColumn("Formula", typeof(string));
                Columns.Add(_columnFormula);
                _columnIsTax = new DataColumn("IsTax", typeof(int));
                Columns.Add(_columnIsTax);
                _columnSource = new DataColumn("Source", typeof(string));
                // No key is set, so the same ChargeId may be added more than once.
                Columns.Add(_columnSource);
            }

            /// <summary>
            /// Restores the eight columns; InitVars then sets the fields.
            /// </summary>
            protected ChargeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnChargeId = Columns["ChargeId"];
                _columnChargeName = Columns["ChargeName"];
                _columnFactor = Columns["Factor"];
                _columnBasis = Columns["Basis"];
                _columnSign = Columns["Sign"];
                _columnFormula = Columns["Formula"];
                _columnIsTax = Columns["IsTax"];
                _columnSource = Columns["Source"];
            }

            public DataColumn ChargeIdColumn { get { return _columnChargeId; } }
            public DataColumn ChargeNameColumn { get { return _columnChargeName; } }
            public DataColumn FactorColumn { get { return _columnFactor; } }
            public DataColumn BasisColumn { get { return _columnBasis; } }
            public DataColumn SignColumn { get { return _columnSign; } }
            public DataColumn FormulaColumn { get { return _columnFormula; } }
            public DataColumn IsTaxColumn { get { return _columnIsTax; } }
            public DataColumn SourceColumn { get { return _columnSource; } }

            /// <summary>
            /// Includes Deleted rows until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public ChargeRow this[int index] { get { return (ChargeRow)Rows[index]; } }

            /// <summary>
            /// Detached row with all eight cells DBNull.
            /// </summary>
            public ChargeRow NewChargeRow() { return (ChargeRow)NewRow(); }

            /// <summary>
            /// No constraint applies on add.
            /// </summary>
            public void AddChargeRow(ChargeRow row) { Rows.Add(row); }

            public void RemoveChargeRow(ChargeRow row) { Rows.Remove(row); }

            /// <summary>
            /// Schema-only copy; InitVars rebinds the eight fields.
            /// </summary>
            public override DataTable Clone()
            {
                ChargeDataTable clone = (ChargeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new ChargeDataTable(); }

            /// <summary>
            /// Every row of this table is created here as a ChargeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ChargeRow(builder); }

            protected override Type GetRowType() { return typeof(ChargeRow); }
        }

        /// <summary>A row of the Charge table.</summary>
        public partial class ChargeRow : DataRow
        {
            /// <summary>
            /// Cached parent table for the eight column fields.
            /// </summary>
            private readonly ChargeDataTable _table;

            internal ChargeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (ChargeDataTable)Table;
            }

            /// <summary>
            /// ChargeId throws on DBNull like every cast getter; its value matches the ChargeId
            /// cells of GRTCharge and GRTChargeItem only through comparison in calling code.
            /// </summary>
            public string ChargeId
            {
                get { return (string)this[_table.ChargeIdColumn]; }
                set { this[_table.ChargeIdColumn] = value; }
            }

            public bool IsChargeIdNull() { return IsNull(_table.ChargeIdColumn); }

            public void SetChargeIdNull() { this[_table.ChargeIdColumn] = Convert.DBNull; }

            public string ChargeName
            {
                get { return (string)this[_table.ChargeNameColumn]; }
                set { this[_table.ChargeNameColumn] = value; }
            }

            public bool IsChargeNameNull() { return IsNull(_table.ChargeNameColumn); }

            public void SetChargeNameNull() { this[_table.ChargeNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Factor unboxes as decimal; a DBNull Factor throws.
            /// </summary>
            public decimal Factor
            {
                get { return (decimal)this[_table.FactorColumn]; }
                set { this[_table.FactorColumn] = value; }
            }

            public bool IsFactorNull() { return IsNull(_table.FactorColumn); }

            public void SetFactorNull() { this[_table.FactorColumn] = Convert.DBNull; }

            public string Basis
            {
                get { return (string)this[_table.BasisColumn]; }
                set { this[_table.BasisColumn] = value; }
            }

            public bool IsBasisNull() { return IsNull(_table.BasisColumn); }

            public void SetBasisNull() { this[_table.BasisColumn] = Convert.DBNull; }

            /// <summary>
            /// Sign is a string with no restriction on its values.
            /// </summary>
            public string Sign
            {
                get { return (string)this[_table.SignColumn]; }
                set { this[_table.SignColumn] = value; }
            }

            public bool IsSignNull() { return IsNull(_table.SignColumn); }

            public void SetSignNull() { this[_table.SignColumn] = Convert.DBNull; }

            /// <summary>
            /// Formula is held as text; this table does not evaluate it.
            /// </summary>
            public string Formula
            {
                get { return (string)this[_table.FormulaColumn]; }
                set { this[_table.FormulaColumn] = value; }
            }

            public bool IsFormulaNull() { return IsNull(_table.FormulaColumn); }

            public void SetFormulaNull() { this[_table.FormulaColumn] = Convert.DBNull; }

            /// <summary>
            /// IsTax unboxes as int and throws on DBNull.
            /// </summary>
            public int IsTax
            {
                get { return (int)this[_table.IsTaxColumn]; }
                set { this[_table.IsTaxColumn] = value; }
            }

            public bool IsIsTaxNull() { return IsNull(_table.IsTaxColumn); }

            public void SetIsTaxNull() { this[_table.IsTaxColumn] = Convert.DBNull; }

            /// <summary>
            /// Source is the last of the eight cells; each has its own null test and setter.
            /// </summary>
            public string Source
            {
                get { return (string)this[_table.SourceColumn]; }
                set { this[_table.SourceColumn] = value; }
            }

            public bool IsSourceNull() { return IsNull(_table.SourceColumn); }

            public void SetSourceNull() { this[_table.SourceColumn] = Convert.DBNull; }
        }

        /// <summary>The ComputeItem table.</summary>
        [Serializable]
        public partial class ComputeItemDataTable : TypedTableBase<ComputeItemRow>
        {

            /// <summary>
            /// Creates no columns, so a new ComputeItem table can hold data only after columns are
            /// added to Columns at run time.
            /// </summary>
            public ComputeItemDataTable()
            {
                // TableName is the only schema the constructor sets.
                TableName = "ComputeItem";
            }

            /// <summary>
            /// A serialized table restores whatever columns it had when written; InitVars has no
            /// fields to rebind.
            /// </summary>
            protected ComputeItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because the table has no column fields; Clone and the serialization
            /// constructor still call it, as in the other tables.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public ComputeItemRow this[int index] { get { return (ComputeItemRow)Rows[index]; } }

            /// <summary>
            /// Cells exist only for columns already in Columns; a column added later shows up on
            /// existing rows with its default value, DBNull unless one is set.
            /// </summary>
            public ComputeItemRow NewComputeItemRow() { return (ComputeItemRow)NewRow(); }

            public void AddComputeItemRow(ComputeItemRow row) { Rows.Add(row); }

            public void RemoveComputeItemRow(ComputeItemRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies whatever columns the table has at that moment, including ones
            /// added at run time, whereas GRTCollection.Clone rebuilds this table with none.
            /// </summary>
            public override DataTable Clone()
            {
                ComputeItemDataTable clone = (ComputeItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base clone create a ComputeItemDataTable for the cast in Clone.
            /// </summary>
            protected override DataTable CreateInstance() { return new ComputeItemDataTable(); }

            /// <summary>
            /// Every row of this table is created here as a ComputeItemRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ComputeItemRow(builder); }

            protected override Type GetRowType() { return typeof(ComputeItemRow); }
        }

        /// <summary>A row of the ComputeItem table.</summary>
        public partial class ComputeItemRow : DataRow
        {
            /// <summary>
            /// The row has no typed properties, so its cells are read and written with the DataRow
            /// indexers by column name or DataColumn.
            /// </summary>
            private readonly ComputeItemDataTable _table;

            internal ComputeItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (ComputeItemDataTable)Table;
            }
        }

        /// <summary>The VRTCharge table.</summary>
        [Serializable]
        public partial class VRTChargeDataTable : TypedTableBase<VRTChargeRow>
        {

            /// <summary>
            /// Like ComputeItem, the constructor adds no columns; any the table uses are added to
            /// Columns at run time.
            /// </summary>
            public VRTChargeDataTable()
            {
                TableName = "VRTCharge";
            }

            /// <summary>
            /// Restores the serialized columns; InitVars has nothing to rebind.
            /// </summary>
            protected VRTChargeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public VRTChargeRow this[int index] { get { return (VRTChargeRow)Rows[index]; } }

            /// <summary>
            /// A row created before columns exist has no cells.
            /// </summary>
            public VRTChargeRow NewVRTChargeRow() { return (VRTChargeRow)NewRow(); }

            public void AddVRTChargeRow(VRTChargeRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright instead of marking it Deleted.
            /// </summary>
            public void RemoveVRTChargeRow(VRTChargeRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy has the columns present when Clone is called and no rows.
            /// </summary>
            public override DataTable Clone()
            {
                VRTChargeDataTable clone = (VRTChargeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new VRTChargeDataTable(); }

            /// <summary>
            /// Every row of this table is created here as a VRTChargeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VRTChargeRow(builder); }

            protected override Type GetRowType() { return typeof(VRTChargeRow); }
        }

        /// <summary>A row of the VRTCharge table.</summary>
        public partial class VRTChargeRow : DataRow
        {
            /// <summary>
            /// VRTChargeRow offers no typed access; use the DataRow indexers.
            /// </summary>
            private readonly VRTChargeDataTable _table;

            internal VRTChargeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (VRTChargeDataTable)Table;
            }
        }
    }
}
