/*
 * A typed DataSet that holds four tables for stock audits: journal assortments, journal items,
 * count items and verification rows. Each table class fixes its columns in its constructor and
 * overrides the row factory, so NewRow and the indexer hand out the matching typed row class.
 * Those row classes read and write fields by column name. The tables are not linked by relations
 * or keys, so rows in different tables are tied only by shared values such as AuditJournalId or
 * ItemId.
 */
using System;
using System.Data;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Audit journals and counts: the journal's assortments and items, the count items and the verification of book against physical stock.
    /// </summary>
    [Serializable]
    public partial class StockAuditCollection : DataSet
    {
        /// <summary>
        /// Kept beside Tables so that the typed properties return the same instances the
        /// constructor adds; replacing an entry in Tables does not update these fields.
        /// </summary>
        private AuditJournalAssortmentDataTable _tableAuditJournalAssortment;
        private AuditJournalItemDataTable _tableAuditJournalItem;
        private AuditCountItemCollectionDataTable _tableAuditCountItemCollection;
        private AuditVerificationItemDataTable _tableAuditVerificationItem;

        public StockAuditCollection()
        {
            DataSetName = "StockAuditCollection";
            // Tables are added in a fixed order, so Tables[0] to Tables[3] are the assortment,
            // journal item, count item and verification tables.
            _tableAuditJournalAssortment = new AuditJournalAssortmentDataTable();
            Tables.Add(_tableAuditJournalAssortment);
            _tableAuditJournalItem = new AuditJournalItemDataTable();
            Tables.Add(_tableAuditJournalItem);
            _tableAuditCountItemCollection = new AuditCountItemCollectionDataTable();
            Tables.Add(_tableAuditCountItemCollection);
            _tableAuditVerificationItem = new AuditVerificationItemDataTable();
            Tables.Add(_tableAuditVerificationItem);
        }

        public AuditJournalAssortmentDataTable AuditJournalAssortment { get { return _tableAuditJournalAssortment; } }

        public AuditJournalItemDataTable AuditJournalItem { get { return _tableAuditJournalItem; } }

        public AuditCountItemCollectionDataTable AuditCountItemCollection { get { return _tableAuditCountItemCollection; } }

        public AuditVerificationItemDataTable AuditVerificationItem { get { return _tableAuditVerificationItem; } }

        /// <summary>
        /// Builds a fresh collection with the four empty tables from the constructor, so the result
        /// has the schema but no rows. Tables or columns added after construction are not carried
        /// over.
        /// </summary>
        public override DataSet Clone()
        {
            return new StockAuditCollection();
        }

        /// <summary>The assortments (hierarchy levels, categories or items) a journal audits; an empty field matches all.</summary>
        [Serializable]
        public partial class AuditJournalAssortmentDataTable : TypedTableBase<AuditJournalAssortmentRow>
        {
            /// <summary>
            /// No primary key or constraint is set, so duplicate rows for the same journal and item
            /// are accepted.
            /// </summary>
            public AuditJournalAssortmentDataTable()
            {
                TableName = "AuditJournalAssortment";
                // AuditJournalId is the only int column and the rest are strings. Every column
                // allows DBNull, since none sets AllowDBNull to false.
                Columns.Add("AuditJournalId", typeof(int));
                Columns.Add("Division", typeof(string));
                Columns.Add("Section", typeof(string));
                Columns.Add("Department", typeof(string));
                Columns.Add("Article", typeof(string));
                Columns.Add("CAT1", typeof(string));
                Columns.Add("CAT2", typeof(string));
                Columns.Add("CAT3", typeof(string));
                Columns.Add("CAT4", typeof(string));
                Columns.Add("CAT5", typeof(string));
                Columns.Add("CAT6", typeof(string));
                Columns.Add("ItemId", typeof(string));
            }

            /// <summary>
            /// Runs when the table is deserialized. The parameterless constructor does not run, so
            /// the name and columns come from the serialized data.
            /// </summary>
            protected AuditJournalAssortmentDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }

            /// <summary>
            /// Equals Rows.Count; together with the indexer it allows a plain for loop from 0 to
            /// Count - 1.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Rows[index] throws IndexOutOfRangeException outside 0 to Count - 1. The cast
            /// succeeds because NewRowFromBuilder makes every row of this table an
            /// AuditJournalAssortmentRow.
            /// </summary>
            public AuditJournalAssortmentRow this[int index] { get { return (AuditJournalAssortmentRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached and every field is DBNull until set; it joins the table only
            /// through AddAuditJournalAssortmentRow.
            /// </summary>
            public AuditJournalAssortmentRow NewAuditJournalAssortmentRow() { return (AuditJournalAssortmentRow)NewRow(); }

            /// <summary>
            /// As with Rows.Add, a row that already belongs to this or another table is rejected
            /// with an exception.
            /// </summary>
            public void AddAuditJournalAssortmentRow(AuditJournalAssortmentRow row) { Rows.Add(row); }

            /// <summary>
            /// Lets DataTable.Clone and Copy create this typed table rather than a plain DataTable,
            /// so copies still hand out typed rows.
            /// </summary>
            protected override DataTable CreateInstance() { return new AuditJournalAssortmentDataTable(); }

            /// <summary>
            /// Every row this table creates comes through here, which is why the casts to
            /// AuditJournalAssortmentRow elsewhere in the class succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AuditJournalAssortmentRow(builder); }

            /// <summary>
            /// Tells the base table which row class to expect; it must match the class built in
            /// NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(AuditJournalAssortmentRow); }
        }

        /// <summary>A row of the AuditJournalAssortment table.</summary>
        public partial class AuditJournalAssortmentRow : DataRow
        {
            /// <summary>
            /// Internal, so callers get rows only through the table's NewAuditJournalAssortmentRow,
            /// never by constructing them.
            /// </summary>
            internal AuditJournalAssortmentRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int AuditJournalId
            {
                // A DBNull field makes this cast throw InvalidCastException, so test
                // IsAuditJournalIdNull first on new or loaded rows.
                get { return (int)this["AuditJournalId"]; }
                set { this["AuditJournalId"] = value; }
            }

            public bool IsAuditJournalIdNull() { return IsNull("AuditJournalId"); }

            /// <summary>
            /// Writes DBNull, after which IsAuditJournalIdNull returns true and the getter throws.
            /// </summary>
            public void SetAuditJournalIdNull() { this["AuditJournalId"] = Convert.DBNull; }

            public string Division
            {
                // Casting DBNull to string throws as well, so a missing division must be tested
                // with IsDivisionNull rather than compared with null.
                get { return (string)this["Division"]; }
                set { this["Division"] = value; }
            }

            /// <summary>
            /// True only for DBNull; an empty string stored through Division counts as not null.
            /// </summary>
            public bool IsDivisionNull() { return IsNull("Division"); }

            public void SetDivisionNull() { this["Division"] = Convert.DBNull; }

            public string Section
            {
                get { return (string)this["Section"]; }
                set { this["Section"] = value; }
            }

            public bool IsSectionNull() { return IsNull("Section"); }

            public void SetSectionNull() { this["Section"] = Convert.DBNull; }

            public string Department
            {
                get { return (string)this["Department"]; }
                set { this["Department"] = value; }
            }

            public bool IsDepartmentNull() { return IsNull("Department"); }

            public void SetDepartmentNull() { this["Department"] = Convert.DBNull; }

            public string Article
            {
                get { return (string)this["Article"]; }
                set { this["Article"] = value; }
            }

            public bool IsArticleNull() { return IsNull("Article"); }

            public void SetArticleNull() { this["Article"] = Convert.DBNull; }

            public string CAT1
            {
                // The six CAT columns work like the hierarchy columns: each is set and tested on
                // its own, with no check across columns.
                get { return (string)this["CAT1"]; }
                set { this["CAT1"] = value; }
            }

            public bool IsCAT1Null() { return IsNull("CAT1"); }

            public void SetCAT1Null() { this["CAT1"] = Convert.DBNull; }

            public string CAT2
            {
                get { return (string)this["CAT2"]; }
                set { this["CAT2"] = value; }
            }

            public bool IsCAT2Null() { return IsNull("CAT2"); }

            public void SetCAT2Null() { this["CAT2"] = Convert.DBNull; }

            public string CAT3
            {
                get { return (string)this["CAT3"]; }
                set { this["CAT3"] = value; }
            }

            public bool IsCAT3Null() { return IsNull("CAT3"); }

            public void SetCAT3Null() { this["CAT3"] = Convert.DBNull; }

            public string CAT4
            {
                get { return (string)this["CAT4"]; }
                set { this["CAT4"] = value; }
            }

            public bool IsCAT4Null() { return IsNull("CAT4"); }

            public void SetCAT4Null() { this["CAT4"] = Convert.DBNull; }

            public string CAT5
            {
                get { return (string)this["CAT5"]; }
                set { this["CAT5"] = value; }
            }

            public bool IsCAT5Null() { return IsNull("CAT5"); }

            public void SetCAT5Null() { this["CAT5"] = Convert.DBNull; }

            public string CAT6
            {
                get { return (string)this["CAT6"]; }
                set { this["CAT6"] = value; }
            }

            public bool IsCAT6Null() { return IsNull("CAT6"); }

            public void SetCAT6Null() { this["CAT6"] = Convert.DBNull; }

            public string ItemId
            {
                // Nothing in the row ties ItemId to the hierarchy or category values; each column
                // is filled independently.
                get { return (string)this["ItemId"]; }
                set { this["ItemId"] = value; }
            }

            public bool IsItemIdNull() { return IsNull("ItemId"); }

            public void SetItemIdNull() { this["ItemId"] = Convert.DBNull; }
        }

        /// <summary>The items of a journal with their book stock.</summary>
        [Serializable]
        public partial class AuditJournalItemDataTable : TypedTableBase<AuditJournalItemRow>
        {
            /// <summary>
            /// MRP and BookQty are decimal, AuditJournalId is int, and the rest are strings. No key
            /// is set, so the same ItemId can appear more than once.
            /// </summary>
            public AuditJournalItemDataTable()
            {
                TableName = "AuditJournalItem";
                Columns.Add("AuditJournalId", typeof(int));
                Columns.Add("ItemId", typeof(string));
                Columns.Add("Barcode", typeof(string));
                Columns.Add("ItemName", typeof(string));
                Columns.Add("Division", typeof(string));
                Columns.Add("Section", typeof(string));
                Columns.Add("Department", typeof(string));
                Columns.Add("Article", typeof(string));
                Columns.Add("MRP", typeof(decimal));
                Columns.Add("BookQty", typeof(decimal));
            }

            /// <summary>
            /// Deserialization path; name and columns come from the stream, not from the
            /// parameterless constructor.
            /// </summary>
            protected AuditJournalItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }

            /// <summary>
            /// Row count of this table only, not of the whole collection.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast succeeds for every row, because all rows come from NewRowFromBuilder.
            /// </summary>
            public AuditJournalItemRow this[int index] { get { return (AuditJournalItemRow)Rows[index]; } }

            /// <summary>
            /// Reading MRP or BookQty on this new row before they are set throws, because both
            /// start as DBNull.
            /// </summary>
            public AuditJournalItemRow NewAuditJournalItemRow() { return (AuditJournalItemRow)NewRow(); }

            /// <summary>
            /// The row must come from this table's NewAuditJournalItemRow; a row from another table
            /// is rejected by Rows.Add.
            /// </summary>
            public void AddAuditJournalItemRow(AuditJournalItemRow row) { Rows.Add(row); }

            /// <summary>
            /// Keeps clones and copies of this table typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new AuditJournalItemDataTable(); }

            /// <summary>
            /// Makes every row of the table an AuditJournalItemRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AuditJournalItemRow(builder); }

            /// <summary>
            /// Must name the same class that NewRowFromBuilder builds.
            /// </summary>
            protected override Type GetRowType() { return typeof(AuditJournalItemRow); }
        }

        /// <summary>A row of the AuditJournalItem table.</summary>
        public partial class AuditJournalItemRow : DataRow
        {
            /// <summary>
            /// Internal; rows are created through the table, never directly.
            /// </summary>
            internal AuditJournalItemRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int AuditJournalId
            {
                // Throws InvalidCastException on DBNull; check IsAuditJournalIdNull first.
                get { return (int)this["AuditJournalId"]; }
                set { this["AuditJournalId"] = value; }
            }

            public bool IsAuditJournalIdNull() { return IsNull("AuditJournalId"); }

            public void SetAuditJournalIdNull() { this["AuditJournalId"] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this["ItemId"]; }
                set { this["ItemId"] = value; }
            }

            public bool IsItemIdNull() { return IsNull("ItemId"); }

            public void SetItemIdNull() { this["ItemId"] = Convert.DBNull; }

            public string Barcode
            {
                // Stored as a string, so a barcode keeps leading zeros and any letters exactly as
                // set.
                get { return (string)this["Barcode"]; }
                set { this["Barcode"] = value; }
            }

            public bool IsBarcodeNull() { return IsNull("Barcode"); }

            public void SetBarcodeNull() { this["Barcode"] = Convert.DBNull; }

            public string ItemName
            {
                get { return (string)this["ItemName"]; }
                set { this["ItemName"] = value; }
            }

            public bool IsItemNameNull() { return IsNull("ItemName"); }

            public void SetItemNameNull() { this["ItemName"] = Convert.DBNull; }

            public string Division
            {
                get { return (string)this["Division"]; }
                set { this["Division"] = value; }
            }

            public bool IsDivisionNull() { return IsNull("Division"); }

            public void SetDivisionNull() { this["Division"] = Convert.DBNull; }

            public string Section
            {
                get { return (string)this["Section"]; }
                set { this["Section"] = value; }
            }

            public bool IsSectionNull() { return IsNull("Section"); }

            public void SetSectionNull() { this["Section"] = Convert.DBNull; }

            public string Department
            {
                get { return (string)this["Department"]; }
                set { this["Department"] = value; }
            }

            public bool IsDepartmentNull() { return IsNull("Department"); }

            public void SetDepartmentNull() { this["Department"] = Convert.DBNull; }

            public string Article
            {
                get { return (string)this["Article"]; }
                set { this["Article"] = value; }
            }

            public bool IsArticleNull() { return IsNull("Article"); }

            public void SetArticleNull() { this["Article"] = Convert.DBNull; }

            public decimal MRP
            {
                // Decimal keeps a price such as 19.99 exact. The cast throws on DBNull, so check
                // IsMRPNull first.
                get { return (decimal)this["MRP"]; }
                set { this["MRP"] = value; }
            }

            public bool IsMRPNull() { return IsNull("MRP"); }

            public void SetMRPNull() { this["MRP"] = Convert.DBNull; }

            public decimal BookQty
            {
                // Decimal, so a fractional quantity such as 2.5 is kept as is.
                get { return (decimal)this["BookQty"]; }
                set { this["BookQty"] = value; }
            }

            public bool IsBookQtyNull() { return IsNull("BookQty"); }

            /// <summary>
            /// After this call, BookQty throws until a value is set again.
            /// </summary>
            public void SetBookQtyNull() { this["BookQty"] = Convert.DBNull; }
        }

        /// <summary>The items counted in one audit count.</summary>
        [Serializable]
        public partial class AuditCountItemCollectionDataTable : TypedTableBase<AuditCountItemCollectionRow>
        {
            /// <summary>
            /// AuditCountId ties a row to its count, and AuditCountItemId is a separate int per
            /// row. Neither is made a key, so repeated values are accepted.
            /// </summary>
            public AuditCountItemCollectionDataTable()
            {
                TableName = "AuditCountItemCollection";
                Columns.Add("AuditCountId", typeof(int));
                Columns.Add("AuditCountItemId", typeof(int));
                Columns.Add("ItemId", typeof(string));
                Columns.Add("ItemName", typeof(string));
                Columns.Add("Barcode", typeof(string));
                Columns.Add("Division", typeof(string));
                Columns.Add("Section", typeof(string));
                Columns.Add("Department", typeof(string));
                Columns.Add("PhyQty", typeof(decimal));
                Columns.Add("SaleFactor", typeof(decimal));
            }

            /// <summary>
            /// Each column property looks the column up by name on every call. The DataColumn it
            /// returns can index a row directly, as row[table.AuditCountIdColumn].
            /// </summary>
            public DataColumn AuditCountIdColumn { get { return Columns["AuditCountId"]; } }

            public DataColumn AuditCountItemIdColumn { get { return Columns["AuditCountItemId"]; } }

            public DataColumn ItemIdColumn { get { return Columns["ItemId"]; } }

            public DataColumn ItemNameColumn { get { return Columns["ItemName"]; } }

            public DataColumn BarcodeColumn { get { return Columns["Barcode"]; } }

            public DataColumn DivisionColumn { get { return Columns["Division"]; } }

            public DataColumn SectionColumn { get { return Columns["Section"]; } }

            public DataColumn DepartmentColumn { get { return Columns["Department"]; } }

            /// <summary>
            /// Returns null only if the PhyQty column has been removed from the table, since
            /// Columns[name] gives null for an unknown name.
            /// </summary>
            public DataColumn PhyQtyColumn { get { return Columns["PhyQty"]; } }

            /// <summary>
            /// Deserialization path; columns come from the serialized data.
            /// </summary>
            protected AuditCountItemCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }

            /// <summary>
            /// Row count of this table only.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException for an index outside 0 to Count - 1.
            /// </summary>
            public AuditCountItemCollectionRow this[int index] { get { return (AuditCountItemCollectionRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached, with all fields DBNull, until it is added through
            /// AddAuditCountItemCollectionRow.
            /// </summary>
            public AuditCountItemCollectionRow NewAuditCountItemCollectionRow() { return (AuditCountItemCollectionRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row that already belongs to a table.
            /// </summary>
            public void AddAuditCountItemCollectionRow(AuditCountItemCollectionRow row) { Rows.Add(row); }

            /// <summary>
            /// Keeps clones and copies of this table typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new AuditCountItemCollectionDataTable(); }

            /// <summary>
            /// Makes every row of the table an AuditCountItemCollectionRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AuditCountItemCollectionRow(builder); }

            /// <summary>
            /// Must match the class built in NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(AuditCountItemCollectionRow); }
        }

        /// <summary>A row of the AuditCountItemCollection table.</summary>
        public partial class AuditCountItemCollectionRow : DataRow
        {
            /// <summary>
            /// Internal; rows are created through the table.
            /// </summary>
            internal AuditCountItemCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int AuditCountId
            {
                // Throws InvalidCastException when the field is DBNull; test IsAuditCountIdNull
                // first.
                get { return (int)this["AuditCountId"]; }
                set { this["AuditCountId"] = value; }
            }

            public bool IsAuditCountIdNull() { return IsNull("AuditCountId"); }

            public void SetAuditCountIdNull() { this["AuditCountId"] = Convert.DBNull; }

            public int AuditCountItemId
            {
                // Same rule as AuditCountId: a DBNull field throws, so use IsAuditCountItemIdNull
                // on rows not yet saved.
                get { return (int)this["AuditCountItemId"]; }
                set { this["AuditCountItemId"] = value; }
            }

            public bool IsAuditCountItemIdNull() { return IsNull("AuditCountItemId"); }

            public void SetAuditCountItemIdNull() { this["AuditCountItemId"] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this["ItemId"]; }
                set { this["ItemId"] = value; }
            }

            public bool IsItemIdNull() { return IsNull("ItemId"); }

            public void SetItemIdNull() { this["ItemId"] = Convert.DBNull; }

            public string ItemName
            {
                get { return (string)this["ItemName"]; }
                set { this["ItemName"] = value; }
            }

            public bool IsItemNameNull() { return IsNull("ItemName"); }

            public void SetItemNameNull() { this["ItemName"] = Convert.DBNull; }

            public string Barcode
            {
                get { return (string)this["Barcode"]; }
                // A string column, so barcodes are compared as text and keep leading zeros.
                set { this["Barcode"] = value; }
            }

            public bool IsBarcodeNull() { return IsNull("Barcode"); }

            public void SetBarcodeNull() { this["Barcode"] = Convert.DBNull; }

            public string Division
            {
                get { return (string)this["Division"]; }
                set { this["Division"] = value; }
            }

            public bool IsDivisionNull() { return IsNull("Division"); }

            public void SetDivisionNull() { this["Division"] = Convert.DBNull; }

            public string Section
            {
                get { return (string)this["Section"]; }
                set { this["Section"] = value; }
            }

            public bool IsSectionNull() { return IsNull("Section"); }

            public void SetSectionNull() { this["Section"] = Convert.DBNull; }

            public string Department
            {
                get { return (string)this["Department"]; }
                set { this["Department"] = value; }
            }

            public bool IsDepartmentNull() { return IsNull("Department"); }

            public void SetDepartmentNull() { this["Department"] = Convert.DBNull; }

            public decimal PhyQty
            {
                // Decimal, so a count such as 0.75 stays exact. A DBNull field throws on read.
                get { return (decimal)this["PhyQty"]; }
                set { this["PhyQty"] = value; }
            }

            public bool IsPhyQtyNull() { return IsNull("PhyQty"); }

            public void SetPhyQtyNull() { this["PhyQty"] = Convert.DBNull; }

            public decimal SaleFactor
            {
                // Decimal like PhyQty; read it only once IsSaleFactorNull is false.
                get { return (decimal)this["SaleFactor"]; }
                set { this["SaleFactor"] = value; }
            }

            public bool IsSaleFactorNull() { return IsNull("SaleFactor"); }

            /// <summary>
            /// Writes DBNull, after which SaleFactor throws until set again.
            /// </summary>
            public void SetSaleFactorNull() { this["SaleFactor"] = Convert.DBNull; }
        }

        /// <summary>Book against physical quantity and MRP value of each item of a journal.</summary>
        [Serializable]
        public partial class AuditVerificationItemDataTable : TypedTableBase<AuditVerificationItemRow>
        {
            /// <summary>
            /// Every column is a plain stored column with no Expression, so DiffQty and the three
            /// MRP amounts are not computed by the table; they hold exactly what the filler writes.
            /// </summary>
            public AuditVerificationItemDataTable()
            {
                TableName = "AuditVerificationItem";
                // The stock point is held by its name as text, not by an id.
                Columns.Add("StockPointName", typeof(string));
                Columns.Add("ItemId", typeof(string));
                // This table spells the column BarCode, and its row property uses the same
                // spelling.
                Columns.Add("BarCode", typeof(string));
                Columns.Add("ItemName", typeof(string));
                Columns.Add("Division", typeof(string));
                Columns.Add("Section", typeof(string));
                Columns.Add("Department", typeof(string));
                Columns.Add("MRP", typeof(decimal));
                Columns.Add("BookQty", typeof(decimal));
                Columns.Add("PhyQty", typeof(decimal));
                Columns.Add("DiffQty", typeof(decimal));
                Columns.Add("BookMRPAmt", typeof(decimal));
                Columns.Add("PhyMRPAmt", typeof(decimal));
                Columns.Add("DiffMRPAmt", typeof(decimal));
            }

            /// <summary>
            /// Deserialization path; name and columns come from the stream.
            /// </summary>
            protected AuditVerificationItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }

            /// <summary>
            /// Row count of this table only.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast succeeds for every row, because all rows come from NewRowFromBuilder.
            /// </summary>
            public AuditVerificationItemRow this[int index] { get { return (AuditVerificationItemRow)Rows[index]; } }

            /// <summary>
            /// All fields start as DBNull, so every decimal getter throws on this row until its
            /// value is set.
            /// </summary>
            public AuditVerificationItemRow NewAuditVerificationItemRow() { return (AuditVerificationItemRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row that already belongs to a table.
            /// </summary>
            public void AddAuditVerificationItemRow(AuditVerificationItemRow row) { Rows.Add(row); }

            /// <summary>
            /// Keeps clones and copies of this table typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new AuditVerificationItemDataTable(); }

            /// <summary>
            /// Makes every row of the table an AuditVerificationItemRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AuditVerificationItemRow(builder); }

            /// <summary>
            /// Must match the class built in NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(AuditVerificationItemRow); }
        }

        /// <summary>A row of the AuditVerificationItem table.</summary>
        public partial class AuditVerificationItemRow : DataRow
        {
            /// <summary>
            /// Internal; rows come only from the table.
            /// </summary>
            internal AuditVerificationItemRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string StockPointName
            {
                // The string cast throws on DBNull; test IsStockPointNameNull first.
                get { return (string)this["StockPointName"]; }
                set { this["StockPointName"] = value; }
            }

            public bool IsStockPointNameNull() { return IsNull("StockPointName"); }

            public void SetStockPointNameNull() { this["StockPointName"] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this["ItemId"]; }
                set { this["ItemId"] = value; }
            }

            public bool IsItemIdNull() { return IsNull("ItemId"); }

            public void SetItemIdNull() { this["ItemId"] = Convert.DBNull; }

            public string BarCode
            {
                get { return (string)this["BarCode"]; }
                set { this["BarCode"] = value; }
            }

            public bool IsBarCodeNull() { return IsNull("BarCode"); }

            public void SetBarCodeNull() { this["BarCode"] = Convert.DBNull; }

            public string ItemName
            {
                get { return (string)this["ItemName"]; }
                set { this["ItemName"] = value; }
            }

            public bool IsItemNameNull() { return IsNull("ItemName"); }

            public void SetItemNameNull() { this["ItemName"] = Convert.DBNull; }

            public string Division
            {
                get { return (string)this["Division"]; }
                set { this["Division"] = value; }
            }

            public bool IsDivisionNull() { return IsNull("Division"); }

            public void SetDivisionNull() { this["Division"] = Convert.DBNull; }

            public string Section
            {
                get { return (string)this["Section"]; }
                set { this["Section"] = value; }
            }

            public bool IsSectionNull() { return IsNull("Section"); }

            public void SetSectionNull() { this["Section"] = Convert.DBNull; }

            public string Department
            {
                get { return (string)this["Department"]; }
                set { this["Department"] = value; }
            }

            public bool IsDepartmentNull() { return IsNull("Department"); }

            public void SetDepartmentNull() { this["Department"] = Convert.DBNull; }

            public decimal MRP
            {
                // Decimal price; throws InvalidCastException on DBNull.
                get { return (decimal)this["MRP"]; }
                set { this["MRP"] = value; }
            }

            public bool IsMRPNull() { return IsNull("MRP"); }

            public void SetMRPNull() { this["MRP"] = Convert.DBNull; }

            public decimal BookQty
            {
                // Book quantity as written by the filler; the table does not check it against the
                // journal item table.
                get { return (decimal)this["BookQty"]; }
                set { this["BookQty"] = value; }
            }

            public bool IsBookQtyNull() { return IsNull("BookQty"); }

            public void SetBookQtyNull() { this["BookQty"] = Convert.DBNull; }

            public decimal PhyQty
            {
                // Physical quantity as written; the table does not sum count rows into it.
                get { return (decimal)this["PhyQty"]; }
                set { this["PhyQty"] = value; }
            }

            public bool IsPhyQtyNull() { return IsNull("PhyQty"); }

            public void SetPhyQtyNull() { this["PhyQty"] = Convert.DBNull; }

            public decimal DiffQty
            {
                // Accepts any decimal, negatives included; nothing here ties it to BookQty or
                // PhyQty.
                get { return (decimal)this["DiffQty"]; }
                set { this["DiffQty"] = value; }
            }

            public bool IsDiffQtyNull() { return IsNull("DiffQty"); }

            public void SetDiffQtyNull() { this["DiffQty"] = Convert.DBNull; }

            public decimal BookMRPAmt
            {
                // Stored as given; the table does not multiply BookQty by MRP to produce it.
                get { return (decimal)this["BookMRPAmt"]; }
                set { this["BookMRPAmt"] = value; }
            }

            public bool IsBookMRPAmtNull() { return IsNull("BookMRPAmt"); }

            public void SetBookMRPAmtNull() { this["BookMRPAmt"] = Convert.DBNull; }

            public decimal PhyMRPAmt
            {
                // Stored as given, like BookMRPAmt, with no link to PhyQty or MRP.
                get { return (decimal)this["PhyMRPAmt"]; }
                set { this["PhyMRPAmt"] = value; }
            }

            public bool IsPhyMRPAmtNull() { return IsNull("PhyMRPAmt"); }

            public void SetPhyMRPAmtNull() { this["PhyMRPAmt"] = Convert.DBNull; }

            public decimal DiffMRPAmt
            {
                // Any decimal, negative included, with no check against the two amounts above.
                get { return (decimal)this["DiffMRPAmt"]; }
                set { this["DiffMRPAmt"] = value; }
            }

            public bool IsDiffMRPAmtNull() { return IsNull("DiffMRPAmt"); }

            /// <summary>
            /// Writes DBNull, after which DiffMRPAmt throws until a value is set again.
            /// </summary>
            public void SetDiffMRPAmtNull() { this["DiffMRPAmt"] = Convert.DBNull; }
        }
    }
}
