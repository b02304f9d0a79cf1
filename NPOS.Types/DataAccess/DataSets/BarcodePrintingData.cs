/*
 * Holds the items picked for barcode label printing in two typed tables with nearly the same
 * columns: one for items searched one at a time, and one for items taken from a document, whose
 * rows also carry the document line's PrimaryId. Each table class adds its columns in its
 * constructor and overrides the TypedTableBase row-factory hooks, so NewRow, Clone and Copy
 * produce the matching typed row and table classes. The row classes read and write columns by
 * name. String getters turn a database null into an empty string, while the int, decimal and
 * DateTime getters cast directly and throw on a null. No relation or constraint links the two
 * tables.
 */
using System;
using System.Data;

namespace NPOS.Types.DataAccess.DataSets
{
    /// <summary>
    /// The items chosen for barcode label printing: picked one by one (SearchedItem) or taken
    /// from a document (SearchedItemsByDocument, keyed by the document line's PrimaryId).
    /// </summary>
    [Serializable]
    public class BarcodePrintingData : DataSet
    {
        public BarcodePrintingData()
        {
            DataSetName = "BarcodePrintingData";
            // The tables are added in this order, so Tables[0] is SearchedItem and Tables[1] is
            // SearchedItemsByDocument; both start with no rows.
            Tables.Add(new SearchedItemDataTable());
            Tables.Add(new SearchedItemsByDocumentDataTable());
        }

        /// <summary>
        /// The table is looked up by the name its constructor sets, on every call. If that
        /// TableName changed, the lookup would find no table and this property would return null
        /// rather than throw.
        /// </summary>
        public SearchedItemDataTable SearchedItem { get { return (SearchedItemDataTable)Tables["SearchedItem"]; } }

        /// <summary>
        /// Uses the same name-based lookup, relying on the name set in
        /// SearchedItemsByDocumentDataTable's constructor.
        /// </summary>
        public SearchedItemsByDocumentDataTable SearchedItemsByDocument { get { return (SearchedItemsByDocumentDataTable)Tables["SearchedItemsByDocument"]; } }

        /// <summary>The SearchedItem table.</summary>
        [Serializable]
        public class SearchedItemDataTable : TypedTableBase<SearchedItemRow>
        {
            /// <summary>
            /// Every column is added with the DataColumn defaults: it allows DBNull, has no default
            /// value, and is neither unique nor a key. A freshly made row therefore holds DBNull in
            /// every column until each one is assigned.
            /// </summary>
            public SearchedItemDataTable()
            {
                TableName = "SearchedItem";
                // SERIALNO is not unique or auto-increment, so the table accepts duplicate numbers
                // and leaves the numbering to whoever fills it.
                Columns.Add("SERIALNO", typeof(int));
                Columns.Add("DIVISION", typeof(string));
                Columns.Add("SECTION", typeof(string));
                Columns.Add("DEPARTMENT", typeof(string));
                Columns.Add("ARTICLE", typeof(string));
                Columns.Add("ARTICLECODE", typeof(string));
                Columns.Add("ITEMCODE", typeof(string));
                Columns.Add("BARCODE", typeof(string));
                Columns.Add("ITEMSHORTNAME", typeof(string));
                // Quantity is a decimal and PrintQty an int, and no expression or constraint keeps
                // the two in step.
                Columns.Add("Quantity", typeof(decimal));
                Columns.Add("PrintQty", typeof(int));
                Columns.Add("SALEFACTOR", typeof(decimal));
                Columns.Add("UOM", typeof(string));
                Columns.Add("VENDOR", typeof(string));
                Columns.Add("DOCNO", typeof(string));
                // DOCDATE is a DateTime column, so an unset value stays DBNull rather than a
                // default date.
                Columns.Add("DOCDATE", typeof(DateTime));
                Columns.Add("CAT1", typeof(string));
                Columns.Add("CAT2", typeof(string));
                Columns.Add("CAT3", typeof(string));
                Columns.Add("CAT4", typeof(string));
                Columns.Add("CAT5", typeof(string));
                Columns.Add("CAT6", typeof(string));
                Columns.Add("Item", typeof(string));
                // ErrorString is an ordinary nullable text column; nothing in the table fills it.
                Columns.Add("ErrorString", typeof(string));
                Columns.Add("MultiPriceActionInPOS", typeof(string));
                Columns.Add("DESC1", typeof(string));
                Columns.Add("DESC2", typeof(string));
                Columns.Add("DESC3", typeof(string));
                Columns.Add("DESC4", typeof(string));
                Columns.Add("DESC5", typeof(string));
                Columns.Add("DESC6", typeof(string));
                // NUM1 to NUM3 are decimals, so, like the other numeric columns, they throw on
                // read while still DBNull.
                Columns.Add("NUM1", typeof(decimal));
                Columns.Add("NUM2", typeof(decimal));
                Columns.Add("NUM3", typeof(decimal));
                Columns.Add("DIVISIONALIAS", typeof(string));
                Columns.Add("SECTIONALIAS", typeof(string));
                Columns.Add("DEPARTMENTALIAS", typeof(string));
                // MRP, RSP, RATE, LASTRECEIVEDATE and LASTRECEIVEPRICE are the only columns for
                // which the row class has a method to put DBNull back.
                Columns.Add("MRP", typeof(decimal));
                Columns.Add("RSP", typeof(decimal));
                Columns.Add("RATE", typeof(decimal));
                Columns.Add("LASTRECEIVEDATE", typeof(DateTime));
                Columns.Add("LASTRECEIVEPRICE", typeof(decimal));
                Columns.Add("HSNSACCode", typeof(string));
                // Description is the last column of this table; the by-document table repeats
                // every column in the same order and adds PrimaryId after it.
                Columns.Add("Description", typeof(string));
            }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder below, so this cast succeeds. The row stays
            /// detached, with DBNull in every column, until AddSearchedItemRow puts it in the
            /// table.
            /// </summary>
            public SearchedItemRow NewSearchedItemRow() { return (SearchedItemRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws if the row already belongs to this table or to another one. A row
            /// must come from NewSearchedItemRow and be added only once.
            /// </summary>
            public void AddSearchedItemRow(SearchedItemRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out of the collection outright rather than marking it
            /// Deleted, so the removal does not show up in GetChanges.
            /// </summary>
            public void RemoveSearchedItemRow(SearchedItemRow row) { Rows.Remove(row); }

            /// <summary>
            /// GetRowType and NewRowFromBuilder together make the base DataTable create
            /// SearchedItemRow objects whenever it builds a row. Without them, the cast in
            /// NewSearchedItemRow would fail.
            /// </summary>
            protected override Type GetRowType() { return typeof(SearchedItemRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SearchedItemRow(builder); }

            /// <summary>
            /// DataTable.Clone and Copy call CreateInstance to make the new table, so copies keep
            /// the SearchedItemDataTable type and its typed members.
            /// </summary>
            protected override DataTable CreateInstance() { return new SearchedItemDataTable(); }
        }

        /// <summary>A row of the SearchedItem table.</summary>
        public class SearchedItemRow : DataRow
        {
            /// <summary>
            /// The constructor is internal, so code outside the assembly gets rows only through
            /// NewSearchedItemRow or the table's own row creation.
            /// </summary>
            internal SearchedItemRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// The int, decimal and DateTime getters cast the stored object directly. Reading a
            /// column that still holds DBNull, as every column does in a new row, throws
            /// InvalidCastException, so SERIALNO must be set before it is read.
            /// </summary>
            public int SERIALNO { get { return (int)this["SERIALNO"]; } set { this["SERIALNO"] = value; } }
            /// <summary>
            /// An unset DIVISION reads as an empty string. Setting an empty string stores that
            /// string, not DBNull, so afterwards IsNull("DIVISION") is false although the getter
            /// returns the same text; the getter cannot tell the two apart.
            /// </summary>
            public string DIVISION { get { return IsNull("DIVISION") ? string.Empty : (string)this["DIVISION"]; } set { this["DIVISION"] = value; } }
            public string SECTION { get { return IsNull("SECTION") ? string.Empty : (string)this["SECTION"]; } set { this["SECTION"] = value; } }
            public string DEPARTMENT { get { return IsNull("DEPARTMENT") ? string.Empty : (string)this["DEPARTMENT"]; } set { this["DEPARTMENT"] = value; } }
            public string ARTICLE { get { return IsNull("ARTICLE") ? string.Empty : (string)this["ARTICLE"]; } set { this["ARTICLE"] = value; } }
            public string ARTICLECODE { get { return IsNull("ARTICLECODE") ? string.Empty : (string)this["ARTICLECODE"]; } set { this["ARTICLECODE"] = value; } }
            public string ITEMCODE { get { return IsNull("ITEMCODE") ? string.Empty : (string)this["ITEMCODE"]; } set { this["ITEMCODE"] = value; } }
            public string BARCODE { get { return IsNull("BARCODE") ? string.Empty : (string)this["BARCODE"]; } set { this["BARCODE"] = value; } }
            public string ITEMSHORTNAME { get { return IsNull("ITEMSHORTNAME") ? string.Empty : (string)this["ITEMSHORTNAME"]; } set { this["ITEMSHORTNAME"] = value; } }
            public decimal Quantity { get { return (decimal)this["Quantity"]; } set { this["Quantity"] = value; } }
            /// <summary>
            /// This property is PrintQty here but PRINTQTY in SearchedItemsByDocumentRow, matching
            /// each table's column name. Code that copies between the two row types must use each
            /// spelling. A lookup by string through DataColumnCollection falls back to a
            /// case-insensitive match, so row["PrintQty"] finds either column.
            /// </summary>
            public int PrintQty { get { return (int)this["PrintQty"]; } set { this["PrintQty"] = value; } }
            public decimal SALEFACTOR { get { return (decimal)this["SALEFACTOR"]; } set { this["SALEFACTOR"] = value; } }
            public string UOM { get { return IsNull("UOM") ? string.Empty : (string)this["UOM"]; } set { this["UOM"] = value; } }
            public string VENDOR { get { return IsNull("VENDOR") ? string.Empty : (string)this["VENDOR"]; } set { this["VENDOR"] = value; } }
            public string DOCNO { get { return IsNull("DOCNO") ? string.Empty : (string)this["DOCNO"]; } set { this["DOCNO"] = value; } }
            /// <summary>
            /// DOCDATE follows the value-type rule: while it is DBNull, reading it throws, so test
            /// IsNull("DOCDATE") first.
            /// </summary>
            public DateTime DOCDATE { get { return (DateTime)this["DOCDATE"]; } set { this["DOCDATE"] = value; } }
            public string CAT1 { get { return IsNull("CAT1") ? string.Empty : (string)this["CAT1"]; } set { this["CAT1"] = value; } }
            public string CAT2 { get { return IsNull("CAT2") ? string.Empty : (string)this["CAT2"]; } set { this["CAT2"] = value; } }
            public string CAT3 { get { return IsNull("CAT3") ? string.Empty : (string)this["CAT3"]; } set { this["CAT3"] = value; } }
            public string CAT4 { get { return IsNull("CAT4") ? string.Empty : (string)this["CAT4"]; } set { this["CAT4"] = value; } }
            public string CAT5 { get { return IsNull("CAT5") ? string.Empty : (string)this["CAT5"]; } set { this["CAT5"] = value; } }
            public string CAT6 { get { return IsNull("CAT6") ? string.Empty : (string)this["CAT6"]; } set { this["CAT6"] = value; } }
            /// <summary>
            /// Item, ErrorString and MultiPriceActionInPOS use the string rule, so an unset value
            /// and an empty one both read as an empty string.
            /// </summary>
            public string Item { get { return IsNull("Item") ? string.Empty : (string)this["Item"]; } set { this["Item"] = value; } }
            public string ErrorString { get { return IsNull("ErrorString") ? string.Empty : (string)this["ErrorString"]; } set { this["ErrorString"] = value; } }
            public string MultiPriceActionInPOS { get { return IsNull("MultiPriceActionInPOS") ? string.Empty : (string)this["MultiPriceActionInPOS"]; } set { this["MultiPriceActionInPOS"] = value; } }
            public string DESC1 { get { return IsNull("DESC1") ? string.Empty : (string)this["DESC1"]; } set { this["DESC1"] = value; } }
            public string DESC2 { get { return IsNull("DESC2") ? string.Empty : (string)this["DESC2"]; } set { this["DESC2"] = value; } }
            public string DESC3 { get { return IsNull("DESC3") ? string.Empty : (string)this["DESC3"]; } set { this["DESC3"] = value; } }
            public string DESC4 { get { return IsNull("DESC4") ? string.Empty : (string)this["DESC4"]; } set { this["DESC4"] = value; } }
            public string DESC5 { get { return IsNull("DESC5") ? string.Empty : (string)this["DESC5"]; } set { this["DESC5"] = value; } }
            public string DESC6 { get { return IsNull("DESC6") ? string.Empty : (string)this["DESC6"]; } set { this["DESC6"] = value; } }
            public decimal NUM1 { get { return (decimal)this["NUM1"]; } set { this["NUM1"] = value; } }
            public decimal NUM2 { get { return (decimal)this["NUM2"]; } set { this["NUM2"] = value; } }
            public decimal NUM3 { get { return (decimal)this["NUM3"]; } set { this["NUM3"] = value; } }
            public string DIVISIONALIAS { get { return IsNull("DIVISIONALIAS") ? string.Empty : (string)this["DIVISIONALIAS"]; } set { this["DIVISIONALIAS"] = value; } }
            public string SECTIONALIAS { get { return IsNull("SECTIONALIAS") ? string.Empty : (string)this["SECTIONALIAS"]; } set { this["SECTIONALIAS"] = value; } }
            public string DEPARTMENTALIAS { get { return IsNull("DEPARTMENTALIAS") ? string.Empty : (string)this["DEPARTMENTALIAS"]; } set { this["DEPARTMENTALIAS"] = value; } }
            /// <summary>
            /// The price getters throw on DBNull like the other numeric getters. The row has no
            /// IsMRPNull-style method, so callers test with DataRow.IsNull and the column name.
            /// </summary>
            public decimal MRP { get { return (decimal)this["MRP"]; } set { this["MRP"] = value; } }
            public decimal RSP { get { return (decimal)this["RSP"]; } set { this["RSP"] = value; } }
            public decimal RATE { get { return (decimal)this["RATE"]; } set { this["RATE"] = value; } }
            public DateTime LASTRECEIVEDATE { get { return (DateTime)this["LASTRECEIVEDATE"]; } set { this["LASTRECEIVEDATE"] = value; } }
            public decimal LASTRECEIVEPRICE { get { return (decimal)this["LASTRECEIVEPRICE"]; } set { this["LASTRECEIVEPRICE"] = value; } }
            /// <summary>
            /// HSNSACCode and Description follow the string rule and never return null.
            /// </summary>
            public string HSNSACCode { get { return IsNull("HSNSACCode") ? string.Empty : (string)this["HSNSACCode"]; } set { this["HSNSACCode"] = value; } }
            public string Description { get { return IsNull("Description") ? string.Empty : (string)this["Description"]; } set { this["Description"] = value; } }

            /// <summary>
            /// The typed setters for these decimal and DateTime columns cannot take null, so these
            /// methods are the typed way to clear them. After SetMRPNull, the MRP getter throws
            /// until MRP is set again.
            /// </summary>
            public void SetMRPNull() { this["MRP"] = DBNull.Value; }
            public void SetRSPNull() { this["RSP"] = DBNull.Value; }
            public void SetRATENull() { this["RATE"] = DBNull.Value; }
            public void SetLASTRECEIVEDATENull() { this["LASTRECEIVEDATE"] = DBNull.Value; }
            /// <summary>
            /// Clearing LASTRECEIVEDATE stores DBNull, not DateTime.MinValue, so the DOCDATE-style
            /// guard with IsNull is needed before reading it.
            /// </summary>
            public void SetLASTRECEIVEPRICENull() { this["LASTRECEIVEPRICE"] = DBNull.Value; }
        }

        /// <summary>The SearchedItemsByDocument table.</summary>
        [Serializable]
        public class SearchedItemsByDocumentDataTable : TypedTableBase<SearchedItemsByDocumentRow>
        {
            /// <summary>
            /// The schema and column order match SearchedItemDataTable with two differences: the
            /// print count column is named PRINTQTY, and a PrimaryId string column is appended at
            /// the end.
            /// </summary>
            public SearchedItemsByDocumentDataTable()
            {
                TableName = "SearchedItemsByDocument";
                Columns.Add("SERIALNO", typeof(int));
                Columns.Add("DIVISION", typeof(string));
                Columns.Add("SECTION", typeof(string));
                Columns.Add("DEPARTMENT", typeof(string));
                Columns.Add("ARTICLE", typeof(string));
                Columns.Add("ARTICLECODE", typeof(string));
                Columns.Add("ITEMCODE", typeof(string));
                Columns.Add("BARCODE", typeof(string));
                Columns.Add("ITEMSHORTNAME", typeof(string));
                Columns.Add("Quantity", typeof(decimal));
                // The upper-case spelling differs from the other table's PrintQty; the typed row
                // property follows this spelling.
                Columns.Add("PRINTQTY", typeof(int));
                Columns.Add("SALEFACTOR", typeof(decimal));
                Columns.Add("UOM", typeof(string));
                Columns.Add("VENDOR", typeof(string));
                Columns.Add("DOCNO", typeof(string));
                Columns.Add("DOCDATE", typeof(DateTime));
                Columns.Add("CAT1", typeof(string));
                Columns.Add("CAT2", typeof(string));
                Columns.Add("CAT3", typeof(string));
                Columns.Add("CAT4", typeof(string));
                Columns.Add("CAT5", typeof(string));
                Columns.Add("CAT6", typeof(string));
                Columns.Add("Item", typeof(string));
                Columns.Add("ErrorString", typeof(string));
                Columns.Add("MultiPriceActionInPOS", typeof(string));
                Columns.Add("DESC1", typeof(string));
                Columns.Add("DESC2", typeof(string));
                Columns.Add("DESC3", typeof(string));
                Columns.Add("DESC4", typeof(string));
                Columns.Add("DESC5", typeof(string));
                Columns.Add("DESC6", typeof(string));
                Columns.Add("NUM1", typeof(decimal));
                Columns.Add("NUM2", typeof(decimal));
                Columns.Add("NUM3", typeof(decimal));
                Columns.Add("DIVISIONALIAS", typeof(string));
                Columns.Add("SECTIONALIAS", typeof(string));
                Columns.Add("DEPARTMENTALIAS", typeof(string));
                Columns.Add("MRP", typeof(decimal));
                Columns.Add("RSP", typeof(decimal));
                Columns.Add("RATE", typeof(decimal));
                Columns.Add("LASTRECEIVEDATE", typeof(DateTime));
                Columns.Add("LASTRECEIVEPRICE", typeof(decimal));
                Columns.Add("HSNSACCode", typeof(string));
                Columns.Add("Description", typeof(string));
                // PrimaryId is a plain string column, not a key or unique constraint. Two rows may
                // carry the same PrimaryId, and Rows.Find cannot be used because the table has no
                // primary key.
                Columns.Add("PrimaryId", typeof(string));
            }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder below, so this cast succeeds. The detached row
            /// holds DBNull everywhere until it is filled and added.
            /// </summary>
            public SearchedItemsByDocumentRow NewSearchedItemsByDocumentRow() { return (SearchedItemsByDocumentRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row made by SearchedItemDataTable even though the columns look
            /// alike. To move an item here, copy its values into a row from
            /// NewSearchedItemsByDocumentRow.
            /// </summary>
            public void AddSearchedItemsByDocumentRow(SearchedItemsByDocumentRow row) { Rows.Add(row); }

            /// <summary>
            /// As in the other table, Remove drops the row immediately instead of leaving a Deleted
            /// row behind.
            /// </summary>
            public void RemoveSearchedItemsByDocumentRow(SearchedItemsByDocumentRow row) { Rows.Remove(row); }

            protected override Type GetRowType() { return typeof(SearchedItemsByDocumentRow); }

            /// <summary>
            /// Makes the base class create SearchedItemsByDocumentRow objects, so the cast in
            /// NewSearchedItemsByDocumentRow holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SearchedItemsByDocumentRow(builder); }

            /// <summary>
            /// Lets Clone and Copy return a SearchedItemsByDocumentDataTable with the same schema,
            /// PrimaryId included.
            /// </summary>
            protected override DataTable CreateInstance() { return new SearchedItemsByDocumentDataTable(); }
        }

        /// <summary>A row of the SearchedItemsByDocument table.</summary>
        public class SearchedItemsByDocumentRow : DataRow
        {
            /// <summary>
            /// The constructor is internal, so outside the assembly rows come only from the table.
            /// </summary>
            internal SearchedItemsByDocumentRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// The same getter rules apply here: value-type columns throw InvalidCastException on
            /// DBNull, and string columns map DBNull to an empty string.
            /// </summary>
            public int SERIALNO { get { return (int)this["SERIALNO"]; } set { this["SERIALNO"] = value; } }
            public string DIVISION { get { return IsNull("DIVISION") ? string.Empty : (string)this["DIVISION"]; } set { this["DIVISION"] = value; } }
            public string SECTION { get { return IsNull("SECTION") ? string.Empty : (string)this["SECTION"]; } set { this["SECTION"] = value; } }
            public string DEPARTMENT { get { return IsNull("DEPARTMENT") ? string.Empty : (string)this["DEPARTMENT"]; } set { this["DEPARTMENT"] = value; } }
            public string ARTICLE { get { return IsNull("ARTICLE") ? string.Empty : (string)this["ARTICLE"]; } set { this["ARTICLE"] = value; } }
            public string ARTICLECODE { get { return IsNull("ARTICLECODE") ? string.Empty : (string)this["ARTICLECODE"]; } set { this["ARTICLECODE"] = value; } }
            public string ITEMCODE { get { return IsNull("ITEMCODE") ? string.Empty : (string)this["ITEMCODE"]; } set { this["ITEMCODE"] = value; } }
            public string BARCODE { get { return IsNull("BARCODE") ? string.Empty : (string)this["BARCODE"]; } set { this["BARCODE"] = value; } }
            public string ITEMSHORTNAME { get { return IsNull("ITEMSHORTNAME") ? string.Empty : (string)this["ITEMSHORTNAME"]; } set { this["ITEMSHORTNAME"] = value; } }
            public decimal Quantity { get { return (decimal)this["Quantity"]; } set { this["Quantity"] = value; } }
            /// <summary>
            /// PRINTQTY is upper case to match this table's column; SearchedItemRow calls the same
            /// value PrintQty.
            /// </summary>
            public int PRINTQTY { get { return (int)this["PRINTQTY"]; } set { this["PRINTQTY"] = value; } }
            public decimal SALEFACTOR { get { return (decimal)this["SALEFACTOR"]; } set { this["SALEFACTOR"] = value; } }
            public string UOM { get { return IsNull("UOM") ? string.Empty : (string)this["UOM"]; } set { this["UOM"] = value; } }
            public string VENDOR { get { return IsNull("VENDOR") ? string.Empty : (string)this["VENDOR"]; } set { this["VENDOR"] = value; } }
            public string DOCNO { get { return IsNull("DOCNO") ? string.Empty : (string)this["DOCNO"]; } set { this["DOCNO"] = value; } }
            /// <summary>
            /// Reading DOCDATE while it is unset throws, so check IsNull("DOCDATE") first.
            /// </summary>
            public DateTime DOCDATE { get { return (DateTime)this["DOCDATE"]; } set { this["DOCDATE"] = value; } }
            public string CAT1 { get { return IsNull("CAT1") ? string.Empty : (string)this["CAT1"]; } set { this["CAT1"] = value; } }
            public string CAT2 { get { return IsNull("CAT2") ? string.Empty : (string)this["CAT2"]; } set { this["CAT2"] = value; } }
            public string CAT3 { get { return IsNull("CAT3") ? string.Empty : (string)this["CAT3"]; } set { this["CAT3"] = value; } }
            public string CAT4 { get { return IsNull("CAT4") ? string.Empty : (string)this["CAT4"]; } set { this["CAT4"] = value; } }
            public string CAT5 { get { return IsNull("CAT5") ? string.Empty : (string)this["CAT5"]; } set { this["CAT5"] = value; } }
            public string CAT6 { get { return IsNull("CAT6") ? string.Empty : (string)this["CAT6"]; } set { this["CAT6"] = value; } }
            public string Item { get { return IsNull("Item") ? string.Empty : (string)this["Item"]; } set { this["Item"] = value; } }
            public string ErrorString { get { return IsNull("ErrorString") ? string.Empty : (string)this["ErrorString"]; } set { this["ErrorString"] = value; } }
            public string MultiPriceActionInPOS { get { return IsNull("MultiPriceActionInPOS") ? string.Empty : (string)this["MultiPriceActionInPOS"]; } set { this["MultiPriceActionInPOS"] = value; } }
            public string DESC1 { get { return IsNull("DESC1") ? string.Empty : (string)this["DESC1"]; } set { this["DESC1"] = value; } }
            public string DESC2 { get { return IsNull("DESC2") ? string.Empty : (string)this["DESC2"]; } set { this["DESC2"] = value; } }
            public string DESC3 { get { return IsNull("DESC3") ? string.Empty : (string)this["DESC3"]; } set { this["DESC3"] = value; } }
            public string DESC4 { get { return IsNull("DESC4") ? string.Empty : (string)this["DESC4"]; } set { this["DESC4"] = value; } }
            public string DESC5 { get { return IsNull("DESC5") ? string.Empty : (string)this["DESC5"]; } set { this["DESC5"] = value; } }
            public string DESC6 { get { return IsNull("DESC6") ? string.Empty : (string)this["DESC6"]; } set { this["DESC6"] = value; } }
            public decimal NUM1 { get { return (decimal)this["NUM1"]; } set { this["NUM1"] = value; } }
            public decimal NUM2 { get { return (decimal)this["NUM2"]; } set { this["NUM2"] = value; } }
            public decimal NUM3 { get { return (decimal)this["NUM3"]; } set { this["NUM3"] = value; } }
            public string DIVISIONALIAS { get { return IsNull("DIVISIONALIAS") ? string.Empty : (string)this["DIVISIONALIAS"]; } set { this["DIVISIONALIAS"] = value; } }
            public string SECTIONALIAS { get { return IsNull("SECTIONALIAS") ? string.Empty : (string)this["SECTIONALIAS"]; } set { this["SECTIONALIAS"] = value; } }
            public string DEPARTMENTALIAS { get { return IsNull("DEPARTMENTALIAS") ? string.Empty : (string)this["DEPARTMENTALIAS"]; } set { this["DEPARTMENTALIAS"] = value; } }
            /// <summary>
            /// MRP, RSP and RATE throw on DBNull; test with IsNull before reading rows whose prices
            /// were cleared.
            /// </summary>
            public decimal MRP { get { return (decimal)this["MRP"]; } set { this["MRP"] = value; } }
            public decimal RSP { get { return (decimal)this["RSP"]; } set { this["RSP"] = value; } }
            public decimal RATE { get { return (decimal)this["RATE"]; } set { this["RATE"] = value; } }
            public DateTime LASTRECEIVEDATE { get { return (DateTime)this["LASTRECEIVEDATE"]; } set { this["LASTRECEIVEDATE"] = value; } }
            public decimal LASTRECEIVEPRICE { get { return (decimal)this["LASTRECEIVEPRICE"]; } set { this["LASTRECEIVEPRICE"] = value; } }
            public string HSNSACCode { get { return IsNull("HSNSACCode") ? string.Empty : (string)this["HSNSACCode"]; } set { this["HSNSACCode"] = value; } }
            public string Description { get { return IsNull("Description") ? string.Empty : (string)this["Description"]; } set { this["Description"] = value; } }
            /// <summary>
            /// PrimaryId reads as an empty string when unset, so an empty result may mean either no
            /// value or an empty value; IsNull("PrimaryId") tells them apart.
            /// </summary>
            public string PrimaryId { get { return IsNull("PrimaryId") ? string.Empty : (string)this["PrimaryId"]; } set { this["PrimaryId"] = value; } }

            /// <summary>
            /// These clear the same five columns as in SearchedItemRow; there are no matching
            /// IsNull helpers.
            /// </summary>
            public void SetMRPNull() { this["MRP"] = DBNull.Value; }
            public void SetRSPNull() { this["RSP"] = DBNull.Value; }
            public void SetRATENull() { this["RATE"] = DBNull.Value; }
            public void SetLASTRECEIVEDATENull() { this["LASTRECEIVEDATE"] = DBNull.Value; }
            public void SetLASTRECEIVEPRICENull() { this["LASTRECEIVEPRICE"] = DBNull.Value; }
        }
    }
}
