/*
 * Defines four strongly typed DataTables with row classes. AssortmentsIncluded and
 * AssortmentsExcluded share one 27-column layout. AssortedItemList builds its first three columns
 * here and gets the other 25 from AddItemDetailColumns. ItemPromotions has 14 columns. Each table
 * builds its columns in its public constructor and caches them in private fields, and the
 * deserialization constructor and Clone refill those fields by name through InitVars.
 * NewRowFromBuilder makes every row a typed row that caches its table and reads and writes through
 * the cached columns. Getters cast the raw cell, so check a DBNull cell with the matching IsXNull
 * method first.
 */
using System;
using System.Data;

namespace NPOS.Types.Promotion.Assortments
{
    /// <summary>The AssortmentsIncluded table.</summary>
    [Serializable]
    public partial class AssortmentsIncludedDataTable : TypedTableBase<AssortmentsIncludedRow>
    {
        /// <summary>
        /// Each field caches one column made in the constructor, so row accessors skip a name
        /// lookup. All 27 are rebound by InitVars after deserialization or Clone, and a null field
        /// makes every row accessor for that column fail.
        /// </summary>
        private DataColumn _columnAssortmentId;
        private DataColumn _columnDivision;
        private DataColumn _columnSection;
        private DataColumn _columnDepartment;
        private DataColumn _columnArticle;
        private DataColumn _columnItemId;
        private DataColumn _columnBarcode;
        private DataColumn _columnItemName;
        private DataColumn _columnCat1;
        private DataColumn _columnCat2;
        private DataColumn _columnCat3;
        private DataColumn _columnCat4;
        private DataColumn _columnCat5;
        private DataColumn _columnCat6;
        private DataColumn _columnCat7;
        private DataColumn _columnCat8;
        private DataColumn _columnDesc1;
        private DataColumn _columnDesc2;
        private DataColumn _columnDesc3;
        private DataColumn _columnDesc4;
        private DataColumn _columnDesc5;
        private DataColumn _columnDesc6;
        /// <summary>
        /// PriceRangeFrom and PriceRangeTo are decimal and the CreationDate pair is DateTime. Their
        /// row getters therefore unbox value types and throw on a DBNull cell, just as the string
        /// getters do.
        /// </summary>
        private DataColumn _columnPriceRangeBasis;
        private DataColumn _columnPriceRangeFrom;
        private DataColumn _columnPriceRangeTo;
        private DataColumn _columnCreationDateFrom;
        private DataColumn _columnCreationDateTo;

        /// <summary>
        /// Builds the schema in a fixed order, so ordinals are stable: AssortmentId 0, ItemId 5,
        /// Cat1 8, Desc1 16, PriceRangeBasis 22 and CreationDateTo 26, for 27 columns. Every column
        /// keeps the DataColumn defaults, so each allows DBNull and a new row starts with DBNull in
        /// every cell.
        /// </summary>
        public AssortmentsIncludedDataTable()
        {
            // TableName is the only thing that sets this schema apart from AssortmentsExcluded,
            // which adds the same names and types in the same order.
            TableName = "AssortmentsIncluded";
            _columnAssortmentId = new DataColumn("AssortmentId", typeof(string));
            // Adding a name that is already present throws DuplicateNameException. The constructor
            // relies on a fresh instance starting with an empty Columns collection.
            Columns.Add(_columnAssortmentId);
            _columnDivision = new DataColumn("Division", typeof(string));
            Columns.Add(_columnDivision);
            _columnSection = new DataColumn("Section", typeof(string));
            Columns.Add(_columnSection);
            _columnDepartment = new DataColumn("Department", typeof(string));
            Columns.Add(_columnDepartment);
            _columnArticle = new DataColumn("Article", typeof(string));
            Columns.Add(_columnArticle);
            _columnItemId = new DataColumn("ItemId", typeof(string));
            Columns.Add(_columnItemId);
            _columnBarcode = new DataColumn("Barcode", typeof(string));
            Columns.Add(_columnBarcode);
            _columnItemName = new DataColumn("ItemName", typeof(string));
            Columns.Add(_columnItemName);
            _columnCat1 = new DataColumn("Cat1", typeof(string));
            Columns.Add(_columnCat1);
            _columnCat2 = new DataColumn("Cat2", typeof(string));
            Columns.Add(_columnCat2);
            _columnCat3 = new DataColumn("Cat3", typeof(string));
            Columns.Add(_columnCat3);
            _columnCat4 = new DataColumn("Cat4", typeof(string));
            Columns.Add(_columnCat4);
            _columnCat5 = new DataColumn("Cat5", typeof(string));
            Columns.Add(_columnCat5);
            _columnCat6 = new DataColumn("Cat6", typeof(string));
            Columns.Add(_columnCat6);
            _columnCat7 = new DataColumn("Cat7", typeof(string));
            Columns.Add(_columnCat7);
            _columnCat8 = new DataColumn("Cat8", typeof(string));
            Columns.Add(_columnCat8);
            _columnDesc1 = new DataColumn("Desc1", typeof(string));
            Columns.Add(_columnDesc1);
            _columnDesc2 = new DataColumn("Desc2", typeof(string));
            Columns.Add(_columnDesc2);
            _columnDesc3 = new DataColumn("Desc3", typeof(string));
            Columns.Add(_columnDesc3);
            _columnDesc4 = new DataColumn("Desc4", typeof(string));
            Columns.Add(_columnDesc4);
            _columnDesc5 = new DataColumn("Desc5", typeof(string));
            Columns.Add(_columnDesc5);
            _columnDesc6 = new DataColumn("Desc6", typeof(string));
            Columns.Add(_columnDesc6);
            _columnPriceRangeBasis = new DataColumn("PriceRangeBasis", typeof(string));
            Columns.Add(_columnPriceRangeBasis);
            _columnPriceRangeFrom = new DataColumn("PriceRangeFrom", typeof(decimal));
            Columns.Add(_columnPriceRangeFrom);
            _columnPriceRangeTo = new DataColumn("PriceRangeTo", typeof(decimal));
            Columns.Add(_columnPriceRangeTo);
            _columnCreationDateFrom = new DataColumn("CreationDateFrom", typeof(DateTime));
            Columns.Add(_columnCreationDateFrom);
            _columnCreationDateTo = new DataColumn("CreationDateTo", typeof(DateTime));
            Columns.Add(_columnCreationDateTo);
        }

        /// <summary>
        /// Runs when a serialized table is read back. base(info, context) restores the columns, but
        /// it does not fill the private column fields, so InitVars must follow.
        /// </summary>
        protected AssortmentsIncludedDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Without this call, every typed row property on a deserialized table would pass a
            // null column to the row indexer and throw.
            InitVars();
        }

        /// <summary>
        /// Rebinds each cached field to the column of that name in the current Columns collection.
        /// An absent name gives a null field rather than an exception, so a mismatch only shows
        /// when a row property for that column is used. It is internal, so only this assembly can
        /// call it.
        /// </summary>
        internal void InitVars()
        {
            _columnAssortmentId = Columns["AssortmentId"];
            _columnDivision = Columns["Division"];
            _columnSection = Columns["Section"];
            _columnDepartment = Columns["Department"];
            _columnArticle = Columns["Article"];
            _columnItemId = Columns["ItemId"];
            _columnBarcode = Columns["Barcode"];
            _columnItemName = Columns["ItemName"];
            _columnCat1 = Columns["Cat1"];
            _columnCat2 = Columns["Cat2"];
            _columnCat3 = Columns["Cat3"];
            _columnCat4 = Columns["Cat4"];
            _columnCat5 = Columns["Cat5"];
            _columnCat6 = Columns["Cat6"];
            _columnCat7 = Columns["Cat7"];
            _columnCat8 = Columns["Cat8"];
            _columnDesc1 = Columns["Desc1"];
            _columnDesc2 = Columns["Desc2"];
            _columnDesc3 = Columns["Desc3"];
            _columnDesc4 = Columns["Desc4"];
            _columnDesc5 = Columns["Desc5"];
            _columnDesc6 = Columns["Desc6"];
            _columnPriceRangeBasis = Columns["PriceRangeBasis"];
            _columnPriceRangeFrom = Columns["PriceRangeFrom"];
            _columnPriceRangeTo = Columns["PriceRangeTo"];
            _columnCreationDateFrom = Columns["CreationDateFrom"];
            _columnCreationDateTo = Columns["CreationDateTo"];
        }

        /// <summary>
        /// These return the cached field, not a fresh lookup, so they are only current after the
        /// constructor or InitVars. They give null if InitVars found no column of that name.
        /// </summary>
        public DataColumn AssortmentIdColumn { get { return _columnAssortmentId; } }
        public DataColumn DivisionColumn { get { return _columnDivision; } }
        public DataColumn SectionColumn { get { return _columnSection; } }
        public DataColumn DepartmentColumn { get { return _columnDepartment; } }
        public DataColumn ArticleColumn { get { return _columnArticle; } }
        public DataColumn ItemIdColumn { get { return _columnItemId; } }
        public DataColumn BarcodeColumn { get { return _columnBarcode; } }
        public DataColumn ItemNameColumn { get { return _columnItemName; } }
        public DataColumn Cat1Column { get { return _columnCat1; } }
        public DataColumn Cat2Column { get { return _columnCat2; } }
        public DataColumn Cat3Column { get { return _columnCat3; } }
        public DataColumn Cat4Column { get { return _columnCat4; } }
        public DataColumn Cat5Column { get { return _columnCat5; } }
        public DataColumn Cat6Column { get { return _columnCat6; } }
        public DataColumn Cat7Column { get { return _columnCat7; } }
        public DataColumn Cat8Column { get { return _columnCat8; } }
        public DataColumn Desc1Column { get { return _columnDesc1; } }
        public DataColumn Desc2Column { get { return _columnDesc2; } }
        public DataColumn Desc3Column { get { return _columnDesc3; } }
        public DataColumn Desc4Column { get { return _columnDesc4; } }
        public DataColumn Desc5Column { get { return _columnDesc5; } }
        public DataColumn Desc6Column { get { return _columnDesc6; } }
        public DataColumn PriceRangeBasisColumn { get { return _columnPriceRangeBasis; } }
        public DataColumn PriceRangeFromColumn { get { return _columnPriceRangeFrom; } }
        public DataColumn PriceRangeToColumn { get { return _columnPriceRangeTo; } }
        public DataColumn CreationDateFromColumn { get { return _columnCreationDateFrom; } }
        public DataColumn CreationDateToColumn { get { return _columnCreationDateTo; } }

        /// <summary>
        /// Same as Rows.Count, which includes rows whose RowState is Deleted until their changes
        /// are accepted.
        /// </summary>
        public int Count { get { return Rows.Count; } }

        /// <summary>
        /// Casts the row at the index. The cast holds for rows this table made, because
        /// NewRowFromBuilder builds only AssortmentsIncludedRow. An index outside 0..Count-1 throws
        /// IndexOutOfRangeException; with 3 rows, this[2] is the last and this[3] throws.
        /// </summary>
        public AssortmentsIncludedRow this[int index] { get { return (AssortmentsIncludedRow)Rows[index]; } }

        /// <summary>
        /// Returns a detached row shaped to this table, with DBNull in every cell. It is not in
        /// Rows until AddAssortmentsIncludedRow is called, so Count does not change.
        /// </summary>
        public AssortmentsIncludedRow NewAssortmentsIncludedRow() { return (AssortmentsIncludedRow)NewRow(); }

        /// <summary>
        /// Attaches the row. Rows.Add throws ArgumentException if the row already belongs to this
        /// or another table, so a row from NewAssortmentsIncludedRow can be added once.
        /// </summary>
        public void AddAssortmentsIncludedRow(AssortmentsIncludedRow row) { Rows.Add(row); }

        /// <summary>
        /// Takes the row out of Rows entirely rather than marking it Deleted, so Count drops by one
        /// at once and the row becomes detached.
        /// </summary>
        public void RemoveAssortmentsIncludedRow(AssortmentsIncludedRow row) { Rows.Remove(row); }

        /// <summary>
        /// base.Clone copies the schema, not the rows, into a new instance from CreateInstance.
        /// InitVars then points the clone's fields at the clone's own Columns, so the clone's rows
        /// read through its own column objects.
        /// </summary>
        public override DataTable Clone()
        {
            AssortmentsIncludedDataTable clone = (AssortmentsIncludedDataTable)base.Clone();
            clone.InitVars();
            return clone;
        }

        /// <summary>
        /// Lets base operations such as Clone create this typed class instead of a plain DataTable,
        /// which the cast in Clone depends on.
        /// </summary>
        protected override DataTable CreateInstance() { return new AssortmentsIncludedDataTable(); }

        /// <summary>
        /// Every row this table creates is built here as an AssortmentsIncludedRow. This is what
        /// makes the casts in the indexer and NewAssortmentsIncludedRow hold.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssortmentsIncludedRow(builder); }

        /// <summary>
        /// Tells the base class which row type this table makes, for the arrays of rows it builds.
        /// </summary>
        protected override Type GetRowType() { return typeof(AssortmentsIncludedRow); }
    }

    /// <summary>A row of the AssortmentsIncluded table.</summary>
    public partial class AssortmentsIncludedRow : DataRow
    {
        /// <summary>
        /// Set once from Table in the constructor. All typed properties reach the cached column
        /// objects through it, so a row keeps using the columns of the table that built it.
        /// </summary>
        private readonly AssortmentsIncludedDataTable _table;

        /// <summary>
        /// NewRowFromBuilder calls this with the table's builder, so the cast of Table to
        /// AssortmentsIncludedDataTable succeeds.
        /// </summary>
        internal AssortmentsIncludedRow(DataRowBuilder builder)
            : base(builder)
        {
            _table = (AssortmentsIncludedDataTable)Table;
        }

        /// <summary>
        /// The getter casts the raw cell, so it throws InvalidCastException on DBNull; check
        /// IsAssortmentIdNull first. For example, a fresh row from NewAssortmentsIncludedRow
        /// returns true from IsAssortmentIdNull and throws on AssortmentId until a value is set.
        /// </summary>
        public string AssortmentId
        {
            get { return (string)this[_table.AssortmentIdColumn]; }
            set { this[_table.AssortmentIdColumn] = value; }
        }

        /// <summary>
        /// True when the cell holds DBNull. With SetAssortmentIdNull, this is how the typed API
        /// handles a missing value.
        /// </summary>
        public bool IsAssortmentIdNull() { return IsNull(_table.AssortmentIdColumn); }

        /// <summary>
        /// Writes Convert.DBNull, the same object as DBNull.Value. After this call,
        /// IsAssortmentIdNull returns true and the getter throws.
        /// </summary>
        public void SetAssortmentIdNull() { this[_table.AssortmentIdColumn] = Convert.DBNull; }

        /// <summary>
        /// Division, Section, Department and Article follow the same pattern: a string getter that
        /// throws on DBNull, a setter, IsXNull and SetXNull.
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
        /// A string column at ordinal 5. ItemId, Barcode and ItemName also appear, under the same
        /// names, as the first three columns of AssortedItemList.
        /// </summary>
        public string ItemId
        {
            get { return (string)this[_table.ItemIdColumn]; }
            set { this[_table.ItemIdColumn] = value; }
        }

        public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

        public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

        public string Barcode
        {
            get { return (string)this[_table.BarcodeColumn]; }
            set { this[_table.BarcodeColumn] = value; }
        }

        public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

        public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

        public string ItemName
        {
            get { return (string)this[_table.ItemNameColumn]; }
            set { this[_table.ItemNameColumn] = value; }
        }

        public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

        public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

        /// <summary>
        /// Cat1 to Cat8 and Desc1 to Desc6 are fourteen string columns at ordinals 8 to 21, each
        /// with the same getter, setter and null helpers.
        /// </summary>
        public string Cat1
        {
            get { return (string)this[_table.Cat1Column]; }
            set { this[_table.Cat1Column] = value; }
        }

        public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

        public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

        public string Cat2
        {
            get { return (string)this[_table.Cat2Column]; }
            set { this[_table.Cat2Column] = value; }
        }

        public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

        public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

        public string Cat3
        {
            get { return (string)this[_table.Cat3Column]; }
            set { this[_table.Cat3Column] = value; }
        }

        public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

        public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

        public string Cat4
        {
            get { return (string)this[_table.Cat4Column]; }
            set { this[_table.Cat4Column] = value; }
        }

        public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

        public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

        public string Cat5
        {
            get { return (string)this[_table.Cat5Column]; }
            set { this[_table.Cat5Column] = value; }
        }

        public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

        public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

        public string Cat6
        {
            get { return (string)this[_table.Cat6Column]; }
            set { this[_table.Cat6Column] = value; }
        }

        public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

        public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

        public string Cat7
        {
            get { return (string)this[_table.Cat7Column]; }
            set { this[_table.Cat7Column] = value; }
        }

        public bool IsCat7Null() { return IsNull(_table.Cat7Column); }

        public void SetCat7Null() { this[_table.Cat7Column] = Convert.DBNull; }

        public string Cat8
        {
            get { return (string)this[_table.Cat8Column]; }
            set { this[_table.Cat8Column] = value; }
        }

        public bool IsCat8Null() { return IsNull(_table.Cat8Column); }

        public void SetCat8Null() { this[_table.Cat8Column] = Convert.DBNull; }

        /// <summary>
        /// Desc1 starts the six description columns at ordinal 16; reading one still set to DBNull
        /// throws like the others.
        /// </summary>
        public string Desc1
        {
            get { return (string)this[_table.Desc1Column]; }
            set { this[_table.Desc1Column] = value; }
        }

        public bool IsDesc1Null() { return IsNull(_table.Desc1Column); }

        public void SetDesc1Null() { this[_table.Desc1Column] = Convert.DBNull; }

        public string Desc2
        {
            get { return (string)this[_table.Desc2Column]; }
            set { this[_table.Desc2Column] = value; }
        }

        public bool IsDesc2Null() { return IsNull(_table.Desc2Column); }

        public void SetDesc2Null() { this[_table.Desc2Column] = Convert.DBNull; }

        public string Desc3
        {
            get { return (string)this[_table.Desc3Column]; }
            set { this[_table.Desc3Column] = value; }
        }

        public bool IsDesc3Null() { return IsNull(_table.Desc3Column); }

        public void SetDesc3Null() { this[_table.Desc3Column] = Convert.DBNull; }

        public string Desc4
        {
            get { return (string)this[_table.Desc4Column]; }
            set { this[_table.Desc4Column] = value; }
        }

        public bool IsDesc4Null() { return IsNull(_table.Desc4Column); }

        public void SetDesc4Null() { this[_table.Desc4Column] = Convert.DBNull; }

        public string Desc5
        {
            get { return (string)this[_table.Desc5Column]; }
            set { this[_table.Desc5Column] = value; }
        }

        public bool IsDesc5Null() { return IsNull(_table.Desc5Column); }

        public void SetDesc5Null() { this[_table.Desc5Column] = Convert.DBNull; }

        public string Desc6
        {
            get { return (string)this[_table.Desc6Column]; }
            set { this[_table.Desc6Column] = value; }
        }

        public bool IsDesc6Null() { return IsNull(_table.Desc6Column); }

        public void SetDesc6Null() { this[_table.Desc6Column] = Convert.DBNull; }

        /// <summary>
        /// A plain string at ordinal 22. Nothing in this class checks it against the two decimal
        /// columns that follow.
        /// </summary>
        public string PriceRangeBasis
        {
            get { return (string)this[_table.PriceRangeBasisColumn]; }
            set { this[_table.PriceRangeBasisColumn] = value; }
        }

        public bool IsPriceRangeBasisNull() { return IsNull(_table.PriceRangeBasisColumn); }

        public void SetPriceRangeBasisNull() { this[_table.PriceRangeBasisColumn] = Convert.DBNull; }

        /// <summary>
        /// Unboxes a decimal, so a DBNull cell throws InvalidCastException; read
        /// IsPriceRangeFromNull first. Setting 12.5m stores that value as given, with no rounding
        /// and no check against PriceRangeTo.
        /// </summary>
        public decimal PriceRangeFrom
        {
            get { return (decimal)this[_table.PriceRangeFromColumn]; }
            set { this[_table.PriceRangeFromColumn] = value; }
        }

        public bool IsPriceRangeFromNull() { return IsNull(_table.PriceRangeFromColumn); }

        public void SetPriceRangeFromNull() { this[_table.PriceRangeFromColumn] = Convert.DBNull; }

        /// <summary>
        /// Independent of PriceRangeFrom. Nothing here requires From to be no greater than To, so a
        /// row with From 50 and To 10 is accepted.
        /// </summary>
        public decimal PriceRangeTo
        {
            get { return (decimal)this[_table.PriceRangeToColumn]; }
            set { this[_table.PriceRangeToColumn] = value; }
        }

        public bool IsPriceRangeToNull() { return IsNull(_table.PriceRangeToColumn); }

        public void SetPriceRangeToNull() { this[_table.PriceRangeToColumn] = Convert.DBNull; }

        /// <summary>
        /// DateTime is a value type, so the getter unboxes and throws InvalidCastException on
        /// DBNull. IsCreationDateFromNull is what tells an unset date apart from any real DateTime
        /// value.
        /// </summary>
        public DateTime CreationDateFrom
        {
            get { return (DateTime)this[_table.CreationDateFromColumn]; }
            set { this[_table.CreationDateFromColumn] = value; }
        }

        public bool IsCreationDateFromNull() { return IsNull(_table.CreationDateFromColumn); }

        public void SetCreationDateFromNull() { this[_table.CreationDateFromColumn] = Convert.DBNull; }

        /// <summary>
        /// As with the price pair, nothing ties CreationDateTo to CreationDateFrom, and either of
        /// the two may be DBNull on its own.
        /// </summary>
        public DateTime CreationDateTo
        {
            get { return (DateTime)this[_table.CreationDateToColumn]; }
            set { this[_table.CreationDateToColumn] = value; }
        }

        public bool IsCreationDateToNull() { return IsNull(_table.CreationDateToColumn); }

        /// <summary>
        /// The last null helper of this row; after it, all 27 columns have a getter, setter,
        /// IsXNull and SetXNull.
        /// </summary>
        public void SetCreationDateToNull() { this[_table.CreationDateToColumn] = Convert.DBNull; }
    }
    /// <summary>The AssortmentsExcluded table.</summary>
    [Serializable]
    public partial class AssortmentsExcludedDataTable : TypedTableBase<AssortmentsExcludedRow>
    {
        /// <summary>
        /// Mirrors the AssortmentsIncluded fields one for one. The two classes share no code beyond
        /// TypedTableBase, so to keep them alike, a column added to one must be added by hand to
        /// the other in its fields, constructor, InitVars, accessors and row class.
        /// </summary>
        private DataColumn _columnAssortmentId;
        private DataColumn _columnDivision;
        private DataColumn _columnSection;
        private DataColumn _columnDepartment;
        private DataColumn _columnArticle;
        private DataColumn _columnItemId;
        private DataColumn _columnBarcode;
        private DataColumn _columnItemName;
        private DataColumn _columnCat1;
        private DataColumn _columnCat2;
        private DataColumn _columnCat3;
        private DataColumn _columnCat4;
        private DataColumn _columnCat5;
        private DataColumn _columnCat6;
        private DataColumn _columnCat7;
        private DataColumn _columnCat8;
        private DataColumn _columnDesc1;
        private DataColumn _columnDesc2;
        private DataColumn _columnDesc3;
        private DataColumn _columnDesc4;
        private DataColumn _columnDesc5;
        private DataColumn _columnDesc6;
        private DataColumn _columnPriceRangeBasis;
        private DataColumn _columnPriceRangeFrom;
        private DataColumn _columnPriceRangeTo;
        private DataColumn _columnCreationDateFrom;
        private DataColumn _columnCreationDateTo;

        /// <summary>
        /// Uses the same 27 names, types and ordinals as AssortmentsIncluded; only TableName
        /// differs. A row of one table cannot be added straight to the other, since Rows.Add
        /// rejects a row built by another table and the two row classes are unrelated types.
        /// </summary>
        public AssortmentsExcludedDataTable()
        {
            // This name is what distinguishes this table from the included one when both sit in
            // the same DataSet.
            TableName = "AssortmentsExcluded";
            _columnAssortmentId = new DataColumn("AssortmentId", typeof(string));
            Columns.Add(_columnAssortmentId);
            _columnDivision = new DataColumn("Division", typeof(string));
            Columns.Add(_columnDivision);
            _columnSection = new DataColumn("Section", typeof(string));
            Columns.Add(_columnSection);
            _columnDepartment = new DataColumn("Department", typeof(string));
            Columns.Add(_columnDepartment);
            _columnArticle = new DataColumn("Article", typeof(string));
            Columns.Add(_columnArticle);
            _columnItemId = new DataColumn("ItemId", typeof(string));
            Columns.Add(_columnItemId);
            _columnBarcode = new DataColumn("Barcode", typeof(string));
            Columns.Add(_columnBarcode);
            _columnItemName = new DataColumn("ItemName", typeof(string));
            Columns.Add(_columnItemName);
            _columnCat1 = new DataColumn("Cat1", typeof(string));
            Columns.Add(_columnCat1);
            _columnCat2 = new DataColumn("Cat2", typeof(string));
            Columns.Add(_columnCat2);
            _columnCat3 = new DataColumn("Cat3", typeof(string));
            Columns.Add(_columnCat3);
            _columnCat4 = new DataColumn("Cat4", typeof(string));
            Columns.Add(_columnCat4);
            _columnCat5 = new DataColumn("Cat5", typeof(string));
            Columns.Add(_columnCat5);
            _columnCat6 = new DataColumn("Cat6", typeof(string));
            Columns.Add(_columnCat6);
            _columnCat7 = new DataColumn("Cat7", typeof(string));
            Columns.Add(_columnCat7);
            _columnCat8 = new DataColumn("Cat8", typeof(string));
            Columns.Add(_columnCat8);
            _columnDesc1 = new DataColumn("Desc1", typeof(string));
            Columns.Add(_columnDesc1);
            _columnDesc2 = new DataColumn("Desc2", typeof(string));
            Columns.Add(_columnDesc2);
            _columnDesc3 = new DataColumn("Desc3", typeof(string));
            Columns.Add(_columnDesc3);
            _columnDesc4 = new DataColumn("Desc4", typeof(string));
            Columns.Add(_columnDesc4);
            _columnDesc5 = new DataColumn("Desc5", typeof(string));
            Columns.Add(_columnDesc5);
            _columnDesc6 = new DataColumn("Desc6", typeof(string));
            Columns.Add(_columnDesc6);
            _columnPriceRangeBasis = new DataColumn("PriceRangeBasis", typeof(string));
            Columns.Add(_columnPriceRangeBasis);
            _columnPriceRangeFrom = new DataColumn("PriceRangeFrom", typeof(decimal));
            Columns.Add(_columnPriceRangeFrom);
            _columnPriceRangeTo = new DataColumn("PriceRangeTo", typeof(decimal));
            Columns.Add(_columnPriceRangeTo);
            _columnCreationDateFrom = new DataColumn("CreationDateFrom", typeof(DateTime));
            Columns.Add(_columnCreationDateFrom);
            _columnCreationDateTo = new DataColumn("CreationDateTo", typeof(DateTime));
            Columns.Add(_columnCreationDateTo);
        }

        /// <summary>
        /// Deserialization path. As in the included table, the column fields stay null until
        /// InitVars below rebinds them.
        /// </summary>
        protected AssortmentsExcludedDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            InitVars();
        }

        /// <summary>
        /// Looks columns up by name only. If a serialized table lacked, say, PriceRangeTo,
        /// _columnPriceRangeTo would be null and PriceRangeTo would throw on any row, while the
        /// other 26 properties keep working.
        /// </summary>
        internal void InitVars()
        {
            _columnAssortmentId = Columns["AssortmentId"];
            _columnDivision = Columns["Division"];
            _columnSection = Columns["Section"];
            _columnDepartment = Columns["Department"];
            _columnArticle = Columns["Article"];
            _columnItemId = Columns["ItemId"];
            _columnBarcode = Columns["Barcode"];
            _columnItemName = Columns["ItemName"];
            _columnCat1 = Columns["Cat1"];
            _columnCat2 = Columns["Cat2"];
            _columnCat3 = Columns["Cat3"];
            _columnCat4 = Columns["Cat4"];
            _columnCat5 = Columns["Cat5"];
            _columnCat6 = Columns["Cat6"];
            _columnCat7 = Columns["Cat7"];
            _columnCat8 = Columns["Cat8"];
            _columnDesc1 = Columns["Desc1"];
            _columnDesc2 = Columns["Desc2"];
            _columnDesc3 = Columns["Desc3"];
            _columnDesc4 = Columns["Desc4"];
            _columnDesc5 = Columns["Desc5"];
            _columnDesc6 = Columns["Desc6"];
            _columnPriceRangeBasis = Columns["PriceRangeBasis"];
            _columnPriceRangeFrom = Columns["PriceRangeFrom"];
            _columnPriceRangeTo = Columns["PriceRangeTo"];
            _columnCreationDateFrom = Columns["CreationDateFrom"];
            _columnCreationDateTo = Columns["CreationDateTo"];
        }

        /// <summary>
        /// Cached fields, valid only after the constructor or InitVars has run on this instance.
        /// </summary>
        public DataColumn AssortmentIdColumn { get { return _columnAssortmentId; } }
        public DataColumn DivisionColumn { get { return _columnDivision; } }
        public DataColumn SectionColumn { get { return _columnSection; } }
        public DataColumn DepartmentColumn { get { return _columnDepartment; } }
        public DataColumn ArticleColumn { get { return _columnArticle; } }
        public DataColumn ItemIdColumn { get { return _columnItemId; } }
        public DataColumn BarcodeColumn { get { return _columnBarcode; } }
        public DataColumn ItemNameColumn { get { return _columnItemName; } }
        public DataColumn Cat1Column { get { return _columnCat1; } }
        public DataColumn Cat2Column { get { return _columnCat2; } }
        public DataColumn Cat3Column { get { return _columnCat3; } }
        public DataColumn Cat4Column { get { return _columnCat4; } }
        public DataColumn Cat5Column { get { return _columnCat5; } }
        public DataColumn Cat6Column { get { return _columnCat6; } }
        public DataColumn Cat7Column { get { return _columnCat7; } }
        public DataColumn Cat8Column { get { return _columnCat8; } }
        public DataColumn Desc1Column { get { return _columnDesc1; } }
        public DataColumn Desc2Column { get { return _columnDesc2; } }
        public DataColumn Desc3Column { get { return _columnDesc3; } }
        public DataColumn Desc4Column { get { return _columnDesc4; } }
        public DataColumn Desc5Column { get { return _columnDesc5; } }
        public DataColumn Desc6Column { get { return _columnDesc6; } }
        public DataColumn PriceRangeBasisColumn { get { return _columnPriceRangeBasis; } }
        public DataColumn PriceRangeFromColumn { get { return _columnPriceRangeFrom; } }
        public DataColumn PriceRangeToColumn { get { return _columnPriceRangeTo; } }
        public DataColumn CreationDateFromColumn { get { return _columnCreationDateFrom; } }
        public DataColumn CreationDateToColumn { get { return _columnCreationDateTo; } }

        /// <summary>
        /// Equal to Rows.Count; after two adds and one RemoveAssortmentsExcludedRow it is 1.
        /// </summary>
        public int Count { get { return Rows.Count; } }

        /// <summary>
        /// Index 0 is the first row in Rows. The cast holds because NewRowFromBuilder makes only
        /// AssortmentsExcludedRow.
        /// </summary>
        public AssortmentsExcludedRow this[int index] { get { return (AssortmentsExcludedRow)Rows[index]; } }

        /// <summary>
        /// The row stays detached until it is added. Its cells are all DBNull, so every IsXNull on
        /// it returns true.
        /// </summary>
        public AssortmentsExcludedRow NewAssortmentsExcludedRow() { return (AssortmentsExcludedRow)NewRow(); }

        /// <summary>
        /// Throws ArgumentException if the row is already in a table. That includes a row made by
        /// the included table, which belongs to that table's builder.
        /// </summary>
        public void AddAssortmentsExcludedRow(AssortmentsExcludedRow row) { Rows.Add(row); }

        /// <summary>
        /// Detaches the row immediately instead of leaving a Deleted row in Rows.
        /// </summary>
        public void RemoveAssortmentsExcludedRow(AssortmentsExcludedRow row) { Rows.Remove(row); }

        /// <summary>
        /// Schema-only copy with the same shape as the source. InitVars runs before the clone is
        /// returned, so its typed rows work at once.
        /// </summary>
        public override DataTable Clone()
        {
            AssortmentsExcludedDataTable clone = (AssortmentsExcludedDataTable)base.Clone();
            clone.InitVars();
            return clone;
        }

        /// <summary>
        /// Keeps base-created copies of this table typed as AssortmentsExcludedDataTable, so the
        /// cast in Clone succeeds.
        /// </summary>
        protected override DataTable CreateInstance() { return new AssortmentsExcludedDataTable(); }

        /// <summary>
        /// Makes every row of this table an AssortmentsExcludedRow, the type the indexer and
        /// NewAssortmentsExcludedRow cast to.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssortmentsExcludedRow(builder); }

        /// <summary>
        /// Reports AssortmentsExcludedRow as the row type for the arrays of rows the base class
        /// builds.
        /// </summary>
        protected override Type GetRowType() { return typeof(AssortmentsExcludedRow); }
    }

    /// <summary>A row of the AssortmentsExcluded table.</summary>
    public partial class AssortmentsExcludedRow : DataRow
    {
        /// <summary>
        /// Cached from Table when the row is built, so each property reads through this table's
        /// cached columns.
        /// </summary>
        private readonly AssortmentsExcludedDataTable _table;

        /// <summary>
        /// The builder comes from an AssortmentsExcludedDataTable via NewRowFromBuilder, so the
        /// cast below succeeds.
        /// </summary>
        internal AssortmentsExcludedRow(DataRowBuilder builder)
            : base(builder)
        {
            _table = (AssortmentsExcludedDataTable)Table;
        }

        /// <summary>
        /// Same pattern as the included row: the string getter throws InvalidCastException on
        /// DBNull, and IsAssortmentIdNull and SetAssortmentIdNull handle the missing case.
        /// </summary>
        public string AssortmentId
        {
            get { return (string)this[_table.AssortmentIdColumn]; }
            set { this[_table.AssortmentIdColumn] = value; }
        }

        public bool IsAssortmentIdNull() { return IsNull(_table.AssortmentIdColumn); }

        public void SetAssortmentIdNull() { this[_table.AssortmentIdColumn] = Convert.DBNull; }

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
        /// ItemId at ordinal 5, like the included table, so code that reads either table by ordinal
        /// sees the same column there.
        /// </summary>
        public string ItemId
        {
            get { return (string)this[_table.ItemIdColumn]; }
            set { this[_table.ItemIdColumn] = value; }
        }

        public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

        public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

        public string Barcode
        {
            get { return (string)this[_table.BarcodeColumn]; }
            set { this[_table.BarcodeColumn] = value; }
        }

        public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

        public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

        public string ItemName
        {
            get { return (string)this[_table.ItemNameColumn]; }
            set { this[_table.ItemNameColumn] = value; }
        }

        public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

        public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

        /// <summary>
        /// Cat1 to Cat8 sit at ordinals 8 to 15, each a string with the same null helpers.
        /// </summary>
        public string Cat1
        {
            get { return (string)this[_table.Cat1Column]; }
            set { this[_table.Cat1Column] = value; }
        }

        public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

        public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

        public string Cat2
        {
            get { return (string)this[_table.Cat2Column]; }
            set { this[_table.Cat2Column] = value; }
        }

        public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

        public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

        public string Cat3
        {
            get { return (string)this[_table.Cat3Column]; }
            set { this[_table.Cat3Column] = value; }
        }

        public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

        public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

        public string Cat4
        {
            get { return (string)this[_table.Cat4Column]; }
            set { this[_table.Cat4Column] = value; }
        }

        public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

        public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

        public string Cat5
        {
            get { return (string)this[_table.Cat5Column]; }
            set { this[_table.Cat5Column] = value; }
        }

        public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

        public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

        public string Cat6
        {
            get { return (string)this[_table.Cat6Column]; }
            set { this[_table.Cat6Column] = value; }
        }

        public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

        public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

        public string Cat7
        {
            get { return (string)this[_table.Cat7Column]; }
            set { this[_table.Cat7Column] = value; }
        }

        public bool IsCat7Null() { return IsNull(_table.Cat7Column); }

        public void SetCat7Null() { this[_table.Cat7Column] = Convert.DBNull; }

        public string Cat8
        {
            get { return (string)this[_table.Cat8Column]; }
            set { this[_table.Cat8Column] = value; }
        }

        public bool IsCat8Null() { return IsNull(_table.Cat8Column); }

        public void SetCat8Null() { this[_table.Cat8Column] = Convert.DBNull; }

        /// <summary>
        /// Desc1 to Desc6 sit at ordinals 16 to 21.
        /// </summary>
        public string Desc1
        {
            get { return (string)this[_table.Desc1Column]; }
            set { this[_table.Desc1Column] = value; }
        }

        public bool IsDesc1Null() { return IsNull(_table.Desc1Column); }

        public void SetDesc1Null() { this[_table.Desc1Column] = Convert.DBNull; }

        public string Desc2
        {
            get { return (string)this[_table.Desc2Column]; }
            set { this[_table.Desc2Column] = value; }
        }

        public bool IsDesc2Null() { return IsNull(_table.Desc2Column); }

        public void SetDesc2Null() { this[_table.Desc2Column] = Convert.DBNull; }

        public string Desc3
        {
            get { return (string)this[_table.Desc3Column]; }
            set { this[_table.Desc3Column] = value; }
        }

        public bool IsDesc3Null() { return IsNull(_table.Desc3Column); }

        public void SetDesc3Null() { this[_table.Desc3Column] = Convert.DBNull; }

        public string Desc4
        {
            get { return (string)this[_table.Desc4Column]; }
            set { this[_table.Desc4Column] = value; }
        }

        public bool IsDesc4Null() { return IsNull(_table.Desc4Column); }

        public void SetDesc4Null() { this[_table.Desc4Column] = Convert.DBNull; }

        public string Desc5
        {
            get { return (string)this[_table.Desc5Column]; }
            set { this[_table.Desc5Column] = value; }
        }

        public bool IsDesc5Null() { return IsNull(_table.Desc5Column); }

        public void SetDesc5Null() { this[_table.Desc5Column] = Convert.DBNull; }

        public string Desc6
        {
            get { return (string)this[_table.Desc6Column]; }
            set { this[_table.Desc6Column] = value; }
        }

        public bool IsDesc6Null() { return IsNull(_table.Desc6Column); }

        public void SetDesc6Null() { this[_table.Desc6Column] = Convert.DBNull; }

        /// <summary>
        /// PriceRangeBasis at ordinal 22 is stored as text and is not tied to the decimal pair by
        /// this class.
        /// </summary>
        public string PriceRangeBasis
        {
            get { return (string)this[_table.PriceRangeBasisColumn]; }
            set { this[_table.PriceRangeBasisColumn] = value; }
        }

        public bool IsPriceRangeBasisNull() { return IsNull(_table.PriceRangeBasisColumn); }

        public void SetPriceRangeBasisNull() { this[_table.PriceRangeBasisColumn] = Convert.DBNull; }

        /// <summary>
        /// Decimal unbox; a DBNull PriceRangeFrom throws, so check IsPriceRangeFromNull before
        /// reading.
        /// </summary>
        public decimal PriceRangeFrom
        {
            get { return (decimal)this[_table.PriceRangeFromColumn]; }
            set { this[_table.PriceRangeFromColumn] = value; }
        }

        public bool IsPriceRangeFromNull() { return IsNull(_table.PriceRangeFromColumn); }

        public void SetPriceRangeFromNull() { this[_table.PriceRangeFromColumn] = Convert.DBNull; }

        /// <summary>
        /// No ordering with PriceRangeFrom is enforced here, the same as in the included row.
        /// </summary>
        public decimal PriceRangeTo
        {
            get { return (decimal)this[_table.PriceRangeToColumn]; }
            set { this[_table.PriceRangeToColumn] = value; }
        }

        public bool IsPriceRangeToNull() { return IsNull(_table.PriceRangeToColumn); }

        public void SetPriceRangeToNull() { this[_table.PriceRangeToColumn] = Convert.DBNull; }

        /// <summary>
        /// DateTime unbox; a DBNull cell throws InvalidCastException.
        /// </summary>
        public DateTime CreationDateFrom
        {
            get { return (DateTime)this[_table.CreationDateFromColumn]; }
            set { this[_table.CreationDateFromColumn] = value; }
        }

        public bool IsCreationDateFromNull() { return IsNull(_table.CreationDateFromColumn); }

        public void SetCreationDateFromNull() { this[_table.CreationDateFromColumn] = Convert.DBNull; }

        /// <summary>
        /// CreationDateTo at ordinal 26 is the last column of this table.
        /// </summary>
        public DateTime CreationDateTo
        {
            get { return (DateTime)this[_table.CreationDateToColumn]; }
            set { this[_table.CreationDateToColumn] = value; }
        }

        public bool IsCreationDateToNull() { return IsNull(_table.CreationDateToColumn); }

        /// <summary>
        /// After SetCreationDateToNull, IsCreationDateToNull returns true and the getter throws
        /// until a new date is set.
        /// </summary>
        public void SetCreationDateToNull() { this[_table.CreationDateToColumn] = Convert.DBNull; }
    }
    /// <summary>The AssortedItemList table.</summary>
    [Serializable]
    public partial class AssortedItemListDataTable : TypedTableBase<AssortedItemListRow>
    {
        /// <summary>
        /// Only three columns are cached as fields. The other 25, added in the other part of this
        /// partial class, are found by name on each access and need no field.
        /// </summary>
        private DataColumn _columnItemId;
        private DataColumn _columnBarcode;
        private DataColumn _columnItemName;

        /// <summary>
        /// Builds ItemId (0), Barcode (1) and ItemName (2), then lets AddItemDetailColumns append
        /// ShortName at 3 through Desc6 at 27, for 28 columns in all. Every column keeps the
        /// defaults, so a new row starts with DBNull in all 28 cells.
        /// </summary>
        public AssortedItemListDataTable()
        {
            TableName = "AssortedItemList";
            _columnItemId = new DataColumn("ItemId", typeof(string));
            Columns.Add(_columnItemId);
            _columnBarcode = new DataColumn("Barcode", typeof(string));
            Columns.Add(_columnBarcode);
            _columnItemName = new DataColumn("ItemName", typeof(string));
            Columns.Add(_columnItemName);
            // Must run after the three columns above and only once, since adding an existing name
            // throws DuplicateNameException.
            AddItemDetailColumns();
        }

        /// <summary>
        /// The base constructor restores all 28 columns. InitVars then rebinds only the three
        /// cached ones, which is enough because the detail accessors look their columns up by name.
        /// </summary>
        protected AssortedItemListDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            InitVars();
        }

        /// <summary>
        /// Covers just ItemId, Barcode and ItemName. A new detail column needs no change here as
        /// long as its accessors look it up by name.
        /// </summary>
        internal void InitVars()
        {
            _columnItemId = Columns["ItemId"];
            _columnBarcode = Columns["Barcode"];
            _columnItemName = Columns["ItemName"];
        }

        /// <summary>
        /// Cached columns for the first three ordinals; the detail columns' accessors live in the
        /// other part of this class.
        /// </summary>
        public DataColumn ItemIdColumn { get { return _columnItemId; } }
        public DataColumn BarcodeColumn { get { return _columnBarcode; } }
        public DataColumn ItemNameColumn { get { return _columnItemName; } }

        /// <summary>
        /// Rows.Count, which counts Deleted rows until their changes are accepted.
        /// </summary>
        public int Count { get { return Rows.Count; } }

        /// <summary>
        /// The cast holds because NewRowFromBuilder builds only AssortedItemListRow; an index
        /// outside 0..Count-1 throws IndexOutOfRangeException.
        /// </summary>
        public AssortedItemListRow this[int index] { get { return (AssortedItemListRow)Rows[index]; } }

        /// <summary>
        /// New rows have DBNull in all 28 cells. The detail properties have no IsXNull helpers, so
        /// pass the column from the matching XColumn accessor to IsNull before reading them.
        /// </summary>
        public AssortedItemListRow NewAssortedItemListRow() { return (AssortedItemListRow)NewRow(); }

        /// <summary>
        /// A row can be added to only one table, once; a second add throws ArgumentException.
        /// </summary>
        public void AddAssortedItemListRow(AssortedItemListRow row) { Rows.Add(row); }

        /// <summary>
        /// Removes the row outright, so Count falls by one and the row is detached.
        /// </summary>
        public void RemoveAssortedItemListRow(AssortedItemListRow row) { Rows.Remove(row); }

        /// <summary>
        /// The clone gets all 28 columns and no rows. InitVars rebinds the three cached fields, and
        /// the rest are found by name on the clone itself.
        /// </summary>
        public override DataTable Clone()
        {
            AssortedItemListDataTable clone = (AssortedItemListDataTable)base.Clone();
            clone.InitVars();
            return clone;
        }

        /// <summary>
        /// Lets base.Clone produce an AssortedItemListDataTable, which the cast in Clone needs.
        /// </summary>
        protected override DataTable CreateInstance() { return new AssortedItemListDataTable(); }

        /// <summary>
        /// Builds every row of this table as an AssortedItemListRow, including the detail
        /// properties from the other part of the class.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssortedItemListRow(builder); }

        /// <summary>
        /// Reports AssortedItemListRow as the row type for the arrays of rows the base class
        /// builds.
        /// </summary>
        protected override Type GetRowType() { return typeof(AssortedItemListRow); }
    }

    /// <summary>A row of the AssortedItemList table.</summary>
    public partial class AssortedItemListRow : DataRow
    {
        /// <summary>
        /// Used by the three properties below. The detail properties index by name and do not go
        /// through it.
        /// </summary>
        private readonly AssortedItemListDataTable _table;

        /// <summary>
        /// NewRowFromBuilder passes this table's builder, so the cast of Table succeeds.
        /// </summary>
        internal AssortedItemListRow(DataRowBuilder builder)
            : base(builder)
        {
            _table = (AssortedItemListDataTable)Table;
        }

        /// <summary>
        /// ItemId, Barcode and ItemName are the only properties of this row with IsXNull and
        /// SetXNull helpers; the getter throws InvalidCastException on DBNull.
        /// </summary>
        public string ItemId
        {
            get { return (string)this[_table.ItemIdColumn]; }
            set { this[_table.ItemIdColumn] = value; }
        }

        public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

        public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

        public string Barcode
        {
            get { return (string)this[_table.BarcodeColumn]; }
            set { this[_table.BarcodeColumn] = value; }
        }

        public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

        public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

        /// <summary>
        /// ItemName at ordinal 2 is the last column this part of the class creates before the
        /// detail columns.
        /// </summary>
        public string ItemName
        {
            get { return (string)this[_table.ItemNameColumn]; }
            set { this[_table.ItemNameColumn] = value; }
        }

        public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

        public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }
    }
    /// <summary>The ItemPromotions table.</summary>
    [Serializable]
    public partial class ItemPromotionsDataTable : TypedTableBase<ItemPromotionsRow>
    {
        /// <summary>
        /// Fourteen cached columns, rebound by InitVars after deserialization or Clone.
        /// </summary>
        private DataColumn _columnPromoMasterId;
        private DataColumn _columnPromoApplicableId;
        private DataColumn _columnPromoNo;
        private DataColumn _columnPromoName;
        private DataColumn _columnPromoTypeDisplay;
        private DataColumn _columnPromoBasis;
        private DataColumn _columnActionType;
        private DataColumn _columnBuyAssortmentName;
        private DataColumn _columnStartDate;
        private DataColumn _columnEndDate;
        private DataColumn _columnStartTime;
        private DataColumn _columnEndTime;
        private DataColumn _columnStatusDisplay;
        private DataColumn _columnLastModifiedOn;

        /// <summary>
        /// Builds fourteen columns. PromoMasterId (0) and PromoApplicableId (1) are int; StartDate
        /// (8), EndDate (9) and LastModifiedOn (13) are DateTime; the other nine, including
        /// StartTime (10) and EndTime (11), are strings.
        /// </summary>
        public ItemPromotionsDataTable()
        {
            TableName = "ItemPromotions";
            _columnPromoMasterId = new DataColumn("PromoMasterId", typeof(int));
            Columns.Add(_columnPromoMasterId);
            _columnPromoApplicableId = new DataColumn("PromoApplicableId", typeof(int));
            Columns.Add(_columnPromoApplicableId);
            _columnPromoNo = new DataColumn("PromoNo", typeof(string));
            Columns.Add(_columnPromoNo);
            _columnPromoName = new DataColumn("PromoName", typeof(string));
            Columns.Add(_columnPromoName);
            _columnPromoTypeDisplay = new DataColumn("PromoTypeDisplay", typeof(string));
            Columns.Add(_columnPromoTypeDisplay);
            _columnPromoBasis = new DataColumn("PromoBasis", typeof(string));
            Columns.Add(_columnPromoBasis);
            _columnActionType = new DataColumn("ActionType", typeof(string));
            Columns.Add(_columnActionType);
            _columnBuyAssortmentName = new DataColumn("BuyAssortmentName", typeof(string));
            Columns.Add(_columnBuyAssortmentName);
            _columnStartDate = new DataColumn("StartDate", typeof(DateTime));
            Columns.Add(_columnStartDate);
            _columnEndDate = new DataColumn("EndDate", typeof(DateTime));
            Columns.Add(_columnEndDate);
            // The times are kept as text next to the DateTime dates. This class does no parsing or
            // combining of a date with its time.
            _columnStartTime = new DataColumn("StartTime", typeof(string));
            Columns.Add(_columnStartTime);
            _columnEndTime = new DataColumn("EndTime", typeof(string));
            Columns.Add(_columnEndTime);
            _columnStatusDisplay = new DataColumn("StatusDisplay", typeof(string));
            Columns.Add(_columnStatusDisplay);
            _columnLastModifiedOn = new DataColumn("LastModifiedOn", typeof(DateTime));
            Columns.Add(_columnLastModifiedOn);
        }

        /// <summary>
        /// The base constructor restores the 14 columns, and InitVars then fills the fields the row
        /// properties need.
        /// </summary>
        protected ItemPromotionsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            InitVars();
        }

        /// <summary>
        /// Name lookups only; a missing name leaves its field null, and that column's row property
        /// then fails.
        /// </summary>
        internal void InitVars()
        {
            _columnPromoMasterId = Columns["PromoMasterId"];
            _columnPromoApplicableId = Columns["PromoApplicableId"];
            _columnPromoNo = Columns["PromoNo"];
            _columnPromoName = Columns["PromoName"];
            _columnPromoTypeDisplay = Columns["PromoTypeDisplay"];
            _columnPromoBasis = Columns["PromoBasis"];
            _columnActionType = Columns["ActionType"];
            _columnBuyAssortmentName = Columns["BuyAssortmentName"];
            _columnStartDate = Columns["StartDate"];
            _columnEndDate = Columns["EndDate"];
            _columnStartTime = Columns["StartTime"];
            _columnEndTime = Columns["EndTime"];
            _columnStatusDisplay = Columns["StatusDisplay"];
            _columnLastModifiedOn = Columns["LastModifiedOn"];
        }

        public DataColumn PromoMasterIdColumn { get { return _columnPromoMasterId; } }
        public DataColumn PromoApplicableIdColumn { get { return _columnPromoApplicableId; } }
        public DataColumn PromoNoColumn { get { return _columnPromoNo; } }
        public DataColumn PromoNameColumn { get { return _columnPromoName; } }
        public DataColumn PromoTypeDisplayColumn { get { return _columnPromoTypeDisplay; } }
        public DataColumn PromoBasisColumn { get { return _columnPromoBasis; } }
        public DataColumn ActionTypeColumn { get { return _columnActionType; } }
        public DataColumn BuyAssortmentNameColumn { get { return _columnBuyAssortmentName; } }
        public DataColumn StartDateColumn { get { return _columnStartDate; } }
        public DataColumn EndDateColumn { get { return _columnEndDate; } }
        public DataColumn StartTimeColumn { get { return _columnStartTime; } }
        public DataColumn EndTimeColumn { get { return _columnEndTime; } }
        public DataColumn StatusDisplayColumn { get { return _columnStatusDisplay; } }
        public DataColumn LastModifiedOnColumn { get { return _columnLastModifiedOn; } }

        /// <summary>
        /// Rows.Count, Deleted rows included until changes are accepted.
        /// </summary>
        public int Count { get { return Rows.Count; } }

        /// <summary>
        /// The cast holds for rows from NewRowFromBuilder; an index outside 0..Count-1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public ItemPromotionsRow this[int index] { get { return (ItemPromotionsRow)Rows[index]; } }

        /// <summary>
        /// The row stays detached until AddItemPromotionsRow is called, and all 14 cells start as
        /// DBNull.
        /// </summary>
        public ItemPromotionsRow NewItemPromotionsRow() { return (ItemPromotionsRow)NewRow(); }

        /// <summary>
        /// Rows.Add rejects a row that already belongs to a table with ArgumentException.
        /// </summary>
        public void AddItemPromotionsRow(ItemPromotionsRow row) { Rows.Add(row); }

        /// <summary>
        /// Removes the row outright rather than marking it Deleted.
        /// </summary>
        public void RemoveItemPromotionsRow(ItemPromotionsRow row) { Rows.Remove(row); }

        /// <summary>
        /// Schema-only copy; InitVars points the fields at the clone's own columns before it is
        /// returned.
        /// </summary>
        public override DataTable Clone()
        {
            ItemPromotionsDataTable clone = (ItemPromotionsDataTable)base.Clone();
            clone.InitVars();
            return clone;
        }

        /// <summary>
        /// Keeps base-made copies typed as ItemPromotionsDataTable for the cast in Clone.
        /// </summary>
        protected override DataTable CreateInstance() { return new ItemPromotionsDataTable(); }

        /// <summary>
        /// Every row of this table is an ItemPromotionsRow, so the indexer and NewItemPromotionsRow
        /// casts hold.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemPromotionsRow(builder); }

        /// <summary>
        /// Reports ItemPromotionsRow as the row type for arrays of rows the base class builds.
        /// </summary>
        protected override Type GetRowType() { return typeof(ItemPromotionsRow); }
    }

    /// <summary>A row of the ItemPromotions table.</summary>
    public partial class ItemPromotionsRow : DataRow
    {
        /// <summary>
        /// Cached from Table in the constructor and used by every property to reach the cached
        /// columns.
        /// </summary>
        private readonly ItemPromotionsDataTable _table;

        /// <summary>
        /// The builder comes from this table through NewRowFromBuilder, so the cast succeeds.
        /// </summary>
        internal ItemPromotionsRow(DataRowBuilder builder)
            : base(builder)
        {
            _table = (ItemPromotionsDataTable)Table;
        }

        /// <summary>
        /// Unboxes an int. A DBNull cell throws InvalidCastException rather than returning 0, so
        /// IsPromoMasterIdNull is needed to tell an unset id from 0.
        /// </summary>
        public int PromoMasterId
        {
            get { return (int)this[_table.PromoMasterIdColumn]; }
            set { this[_table.PromoMasterIdColumn] = value; }
        }

        public bool IsPromoMasterIdNull() { return IsNull(_table.PromoMasterIdColumn); }

        public void SetPromoMasterIdNull() { this[_table.PromoMasterIdColumn] = Convert.DBNull; }

        /// <summary>
        /// The second int column; it follows the same DBNull rule as PromoMasterId.
        /// </summary>
        public int PromoApplicableId
        {
            get { return (int)this[_table.PromoApplicableIdColumn]; }
            set { this[_table.PromoApplicableIdColumn] = value; }
        }

        public bool IsPromoApplicableIdNull() { return IsNull(_table.PromoApplicableIdColumn); }

        public void SetPromoApplicableIdNull() { this[_table.PromoApplicableIdColumn] = Convert.DBNull; }

        /// <summary>
        /// PromoNo is a string, not a number, so values compare and sort as text: "10" sorts before
        /// "9".
        /// </summary>
        public string PromoNo
        {
            get { return (string)this[_table.PromoNoColumn]; }
            set { this[_table.PromoNoColumn] = value; }
        }

        public bool IsPromoNoNull() { return IsNull(_table.PromoNoColumn); }

        public void SetPromoNoNull() { this[_table.PromoNoColumn] = Convert.DBNull; }

        public string PromoName
        {
            get { return (string)this[_table.PromoNameColumn]; }
            set { this[_table.PromoNameColumn] = value; }
        }

        public bool IsPromoNameNull() { return IsNull(_table.PromoNameColumn); }

        public void SetPromoNameNull() { this[_table.PromoNameColumn] = Convert.DBNull; }

        public string PromoTypeDisplay
        {
            get { return (string)this[_table.PromoTypeDisplayColumn]; }
            set { this[_table.PromoTypeDisplayColumn] = value; }
        }

        public bool IsPromoTypeDisplayNull() { return IsNull(_table.PromoTypeDisplayColumn); }

        public void SetPromoTypeDisplayNull() { this[_table.PromoTypeDisplayColumn] = Convert.DBNull; }

        public string PromoBasis
        {
            get { return (string)this[_table.PromoBasisColumn]; }
            set { this[_table.PromoBasisColumn] = value; }
        }

        public bool IsPromoBasisNull() { return IsNull(_table.PromoBasisColumn); }

        public void SetPromoBasisNull() { this[_table.PromoBasisColumn] = Convert.DBNull; }

        public string ActionType
        {
            get { return (string)this[_table.ActionTypeColumn]; }
            set { this[_table.ActionTypeColumn] = value; }
        }

        public bool IsActionTypeNull() { return IsNull(_table.ActionTypeColumn); }

        public void SetActionTypeNull() { this[_table.ActionTypeColumn] = Convert.DBNull; }

        public string BuyAssortmentName
        {
            get { return (string)this[_table.BuyAssortmentNameColumn]; }
            set { this[_table.BuyAssortmentNameColumn] = value; }
        }

        public bool IsBuyAssortmentNameNull() { return IsNull(_table.BuyAssortmentNameColumn); }

        public void SetBuyAssortmentNameNull() { this[_table.BuyAssortmentNameColumn] = Convert.DBNull; }

        /// <summary>
        /// DateTime unbox; a DBNull StartDate throws, so check IsStartDateNull first.
        /// </summary>
        public DateTime StartDate
        {
            get { return (DateTime)this[_table.StartDateColumn]; }
            set { this[_table.StartDateColumn] = value; }
        }

        public bool IsStartDateNull() { return IsNull(_table.StartDateColumn); }

        public void SetStartDateNull() { this[_table.StartDateColumn] = Convert.DBNull; }

        /// <summary>
        /// Nothing here requires EndDate to be on or after StartDate; each of the two is stored as
        /// given.
        /// </summary>
        public DateTime EndDate
        {
            get { return (DateTime)this[_table.EndDateColumn]; }
            set { this[_table.EndDateColumn] = value; }
        }

        public bool IsEndDateNull() { return IsNull(_table.EndDateColumn); }

        public void SetEndDateNull() { this[_table.EndDateColumn] = Convert.DBNull; }

        /// <summary>
        /// Text column; a DBNull cell throws InvalidCastException like the other getters.
        /// </summary>
        public string StartTime
        {
            get { return (string)this[_table.StartTimeColumn]; }
            set { this[_table.StartTimeColumn] = value; }
        }

        public bool IsStartTimeNull() { return IsNull(_table.StartTimeColumn); }

        public void SetStartTimeNull() { this[_table.StartTimeColumn] = Convert.DBNull; }

        public string EndTime
        {
            get { return (string)this[_table.EndTimeColumn]; }
            set { this[_table.EndTimeColumn] = value; }
        }

        public bool IsEndTimeNull() { return IsNull(_table.EndTimeColumn); }

        public void SetEndTimeNull() { this[_table.EndTimeColumn] = Convert.DBNull; }

        public string StatusDisplay
        {
            get { return (string)this[_table.StatusDisplayColumn]; }
            set { this[_table.StatusDisplayColumn] = value; }
        }

        public bool IsStatusDisplayNull() { return IsNull(_table.StatusDisplayColumn); }

        public void SetStatusDisplayNull() { this[_table.StatusDisplayColumn] = Convert.DBNull; }

        /// <summary>
        /// LastModifiedOn at ordinal 13 is the last column; the class does not update it when other
        /// cells change.
        /// </summary>
        public DateTime LastModifiedOn
        {
            get { return (DateTime)this[_table.LastModifiedOnColumn]; }
            set { this[_table.LastModifiedOnColumn] = value; }
        }

        public bool IsLastModifiedOnNull() { return IsNull(_table.LastModifiedOnColumn); }

        /// <summary>
        /// After this call, IsLastModifiedOnNull returns true and the LastModifiedOn getter throws
        /// until a date is set again.
        /// </summary>
        public void SetLastModifiedOnNull() { this[_table.LastModifiedOnColumn] = Convert.DBNull; }
    }
}
