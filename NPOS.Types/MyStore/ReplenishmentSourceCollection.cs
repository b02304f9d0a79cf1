/*
 * Builds a typed DataSet with two typed tables: one of replenishment-source contact and status
 * columns, and one of price-list assortment rules with category, price-range, priority, discount
 * and date-range columns. Each table creates its DataColumns in its constructor and caches them in
 * fields. The matching row class reads and writes only through those cached columns, so the fields
 * must refer to the columns of the table the row belongs to, and InitVars restores that link by
 * name after deserialization and Clone. Rows are created through NewRowFromBuilder, so every row
 * of a table is its typed row class. The getters cast the stored value, so a field that may be
 * DBNull needs its IsXNull check first.
 */
using System;
using System.Data;

namespace NPOS.Types.MyStore
{
    /// <summary>
    /// Replenishment sources of the store and the price list assortments of a source.
    /// </summary>
    [Serializable]
    public partial class ReplenishmentSourceCollection : DataSet
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only; the same objects are the entries in
        /// Tables, so rows added through the properties are also seen through Tables by name.
        /// </summary>
        private ReplenishmentSourceDataTable _tableReplenishmentSource;
        private PriceListAssortmentDataTable _tablePriceListAssortment;

        /// <summary>
        /// The tables are added in this order, so Tables[0] is ReplenishmentSource and Tables[1] is
        /// PriceListAssortment. No relation or constraint links the two tables.
        /// </summary>
        public ReplenishmentSourceCollection()
        {
            DataSetName = "ReplenishmentSourceCollection";
            _tableReplenishmentSource = new ReplenishmentSourceDataTable();
            Tables.Add(_tableReplenishmentSource);
            _tablePriceListAssortment = new PriceListAssortmentDataTable();
            Tables.Add(_tablePriceListAssortment);
        }

        public ReplenishmentSourceDataTable ReplenishmentSource { get { return _tableReplenishmentSource; } }

        public PriceListAssortmentDataTable PriceListAssortment { get { return _tablePriceListAssortment; } }

        /// <summary>
        /// Returns a new collection built by the constructor instead of calling base.Clone, so the
        /// copy has the two tables with no rows. Columns or names changed on this instance at run
        /// time do not carry over.
        /// </summary>
        public override DataSet Clone()
        {
            return new ReplenishmentSourceCollection();
        }

        /// <summary>The ReplenishmentSource table.</summary>
        [Serializable]
        public partial class ReplenishmentSourceDataTable : TypedTableBase<ReplenishmentSourceRow>
        {
            /// <summary>
            /// One cached reference per column, filled by the constructor and filled again by
            /// InitVars; ReplenishmentSourceRow reads every field through these rather than by
            /// column name.
            /// </summary>
            private DataColumn _columnStoreReplnSourceId;
            private DataColumn _columnStoreReplnSourceName;
            private DataColumn _columnAddress;
            private DataColumn _columnCity;
            private DataColumn _columnPin;
            private DataColumn _columnOfficePhone1;
            private DataColumn _columnOfficePhone2;
            private DataColumn _columnOfficePhone3;
            private DataColumn _columnResidencePhone;
            private DataColumn _columnMobile;
            private DataColumn _columnFax;
            private DataColumn _columnEmail1;
            private DataColumn _columnTaxGroup;
            private DataColumn _columnIsExtinct;
            private DataColumn _columnLastModifiedOn;

            /// <summary>
            /// The columns are added in a fixed order, which fixes their ordinals:
            /// StoreReplnSourceId is 0, TaxGroup is 12, IsExtinct is 13 and LastModifiedOn is 14,
            /// for 15 columns. No primary key or unique constraint is set, so two rows with the
            /// same StoreReplnSourceId are both accepted.
            /// </summary>
            public ReplenishmentSourceDataTable()
            {
                TableName = "ReplenishmentSource";
                // Every column keeps the DataColumn defaults of allowing DBNull with a DBNull
                // default value, so a new row starts with DBNull in every field.
                _columnStoreReplnSourceId = new DataColumn("StoreReplnSourceId", typeof(string));
                Columns.Add(_columnStoreReplnSourceId);
                _columnStoreReplnSourceName = new DataColumn("StoreReplnSourceName", typeof(string));
                Columns.Add(_columnStoreReplnSourceName);
                _columnAddress = new DataColumn("Address", typeof(string));
                Columns.Add(_columnAddress);
                _columnCity = new DataColumn("City", typeof(string));
                Columns.Add(_columnCity);
                // Pin and the phone columns are strings, so leading zeros, spaces and separators
                // stay exactly as stored.
                _columnPin = new DataColumn("Pin", typeof(string));
                Columns.Add(_columnPin);
                _columnOfficePhone1 = new DataColumn("OfficePhone1", typeof(string));
                Columns.Add(_columnOfficePhone1);
                _columnOfficePhone2 = new DataColumn("OfficePhone2", typeof(string));
                Columns.Add(_columnOfficePhone2);
                _columnOfficePhone3 = new DataColumn("OfficePhone3", typeof(string));
                Columns.Add(_columnOfficePhone3);
                _columnResidencePhone = new DataColumn("ResidencePhone", typeof(string));
                Columns.Add(_columnResidencePhone);
                _columnMobile = new DataColumn("Mobile", typeof(string));
                Columns.Add(_columnMobile);
                _columnFax = new DataColumn("Fax", typeof(string));
                Columns.Add(_columnFax);
                _columnEmail1 = new DataColumn("Email1", typeof(string));
                Columns.Add(_columnEmail1);
                _columnTaxGroup = new DataColumn("TaxGroup", typeof(string));
                Columns.Add(_columnTaxGroup);
                // IsExtinct is the only bool column and LastModifiedOn the only DateTime column;
                // every other column is a string.
                _columnIsExtinct = new DataColumn("IsExtinct", typeof(bool));
                Columns.Add(_columnIsExtinct);
                _columnLastModifiedOn = new DataColumn("LastModifiedOn", typeof(DateTime));
                Columns.Add(_columnLastModifiedOn);
            }

            /// <summary>
            /// The serialization constructor: the base restores the columns from the stream, and
            /// InitVars then binds the fields to them. Without that call the fields would stay null
            /// and every row accessor would fail.
            /// </summary>
            protected ReplenishmentSourceDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks each column up by name; the string indexer of DataColumnCollection yields null
            /// for a name it lacks, so only that field stays null and only its accessors fail.
            /// </summary>
            internal void InitVars()
            {
                _columnStoreReplnSourceId = Columns["StoreReplnSourceId"];
                _columnStoreReplnSourceName = Columns["StoreReplnSourceName"];
                _columnAddress = Columns["Address"];
                _columnCity = Columns["City"];
                _columnPin = Columns["Pin"];
                _columnOfficePhone1 = Columns["OfficePhone1"];
                _columnOfficePhone2 = Columns["OfficePhone2"];
                _columnOfficePhone3 = Columns["OfficePhone3"];
                _columnResidencePhone = Columns["ResidencePhone"];
                _columnMobile = Columns["Mobile"];
                _columnFax = Columns["Fax"];
                _columnEmail1 = Columns["Email1"];
                _columnTaxGroup = Columns["TaxGroup"];
                _columnIsExtinct = Columns["IsExtinct"];
                _columnLastModifiedOn = Columns["LastModifiedOn"];
            }

            public DataColumn StoreReplnSourceIdColumn { get { return _columnStoreReplnSourceId; } }
            public DataColumn StoreReplnSourceNameColumn { get { return _columnStoreReplnSourceName; } }
            public DataColumn AddressColumn { get { return _columnAddress; } }
            public DataColumn CityColumn { get { return _columnCity; } }
            public DataColumn PinColumn { get { return _columnPin; } }
            public DataColumn OfficePhone1Column { get { return _columnOfficePhone1; } }
            public DataColumn OfficePhone2Column { get { return _columnOfficePhone2; } }
            public DataColumn OfficePhone3Column { get { return _columnOfficePhone3; } }
            public DataColumn ResidencePhoneColumn { get { return _columnResidencePhone; } }
            public DataColumn MobileColumn { get { return _columnMobile; } }
            public DataColumn FaxColumn { get { return _columnFax; } }
            public DataColumn Email1Column { get { return _columnEmail1; } }
            public DataColumn TaxGroupColumn { get { return _columnTaxGroup; } }
            public DataColumn IsExtinctColumn { get { return _columnIsExtinct; } }
            public DataColumn LastModifiedOnColumn { get { return _columnLastModifiedOn; } }

            /// <summary>
            /// Reads Rows.Count, so rows marked Deleted are still counted until AcceptChanges
            /// removes them.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because rows are only built through NewRowFromBuilder; an index
            /// outside 0 to Count - 1 throws IndexOutOfRangeException.
            /// </summary>
            public ReplenishmentSourceRow this[int index] { get { return (ReplenishmentSourceRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row with every field at DBNull; the row is not in the table until
            /// AddReplenishmentSourceRow is called with it.
            /// </summary>
            public ReplenishmentSourceRow NewReplenishmentSourceRow() { return (ReplenishmentSourceRow)NewRow(); }

            /// <summary>
            /// Adding a row that already belongs to a table throws ArgumentException.
            /// </summary>
            public void AddReplenishmentSourceRow(ReplenishmentSourceRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it Deleted, so no change
            /// record of it remains for a later update.
            /// </summary>
            public void RemoveReplenishmentSourceRow(ReplenishmentSourceRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance and copies the schema without the
            /// rows. InitVars then points the copy's fields at the copy's own columns, because its
            /// rows index through those fields.
            /// </summary>
            public override DataTable Clone()
            {
                ReplenishmentSourceDataTable clone = (ReplenishmentSourceDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Used by the base class when it clones, so the copy is a ReplenishmentSourceDataTable
            /// and the cast in Clone holds.
            /// </summary>
            protected override DataTable CreateInstance() { return new ReplenishmentSourceDataTable(); }

            /// <summary>
            /// Row creation by the base class goes through here, so NewRow and rows loaded into the
            /// table are all ReplenishmentSourceRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ReplenishmentSourceRow(builder); }

            protected override Type GetRowType() { return typeof(ReplenishmentSourceRow); }
        }

        /// <summary>A row of the ReplenishmentSource table.</summary>
        public partial class ReplenishmentSourceRow : DataRow
        {
            /// <summary>
            /// The owning typed table, cast once when the row is built, so each accessor reaches
            /// its cached column without a lookup by name.
            /// </summary>
            private readonly ReplenishmentSourceDataTable _table;

            internal ReplenishmentSourceRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is set by the row builder, so this cast only holds for rows made by
                // ReplenishmentSourceDataTable.
                _table = (ReplenishmentSourceDataTable)Table;
            }

            /// <summary>
            /// The getter casts the stored object, so on DBNull it throws InvalidCastException
            /// instead of returning null; call IsStoreReplnSourceIdNull first when the id may be
            /// missing.
            /// </summary>
            public string StoreReplnSourceId
            {
                get { return (string)this[_table.StoreReplnSourceIdColumn]; }
                set { this[_table.StoreReplnSourceIdColumn] = value; }
            }

            public bool IsStoreReplnSourceIdNull() { return IsNull(_table.StoreReplnSourceIdColumn); }

            /// <summary>
            /// Writes Convert.DBNull, the same DBNull.Value that IsNull tests for, so
            /// IsStoreReplnSourceIdNull returns true afterwards.
            /// </summary>
            public void SetStoreReplnSourceIdNull() { this[_table.StoreReplnSourceIdColumn] = Convert.DBNull; }

            public string StoreReplnSourceName
            {
                get { return (string)this[_table.StoreReplnSourceNameColumn]; }
                set { this[_table.StoreReplnSourceNameColumn] = value; }
            }

            public bool IsStoreReplnSourceNameNull() { return IsNull(_table.StoreReplnSourceNameColumn); }

            public void SetStoreReplnSourceNameNull() { this[_table.StoreReplnSourceNameColumn] = Convert.DBNull; }

            public string Address
            {
                get { return (string)this[_table.AddressColumn]; }
                set { this[_table.AddressColumn] = value; }
            }

            public bool IsAddressNull() { return IsNull(_table.AddressColumn); }

            public void SetAddressNull() { this[_table.AddressColumn] = Convert.DBNull; }

            public string City
            {
                get { return (string)this[_table.CityColumn]; }
                set { this[_table.CityColumn] = value; }
            }

            public bool IsCityNull() { return IsNull(_table.CityColumn); }

            public void SetCityNull() { this[_table.CityColumn] = Convert.DBNull; }

            /// <summary>
            /// Pin has the same DBNull rule as the other string fields: the getter throws on DBNull
            /// and does not return an empty string.
            /// </summary>
            public string Pin
            {
                get { return (string)this[_table.PinColumn]; }
                set { this[_table.PinColumn] = value; }
            }

            public bool IsPinNull() { return IsNull(_table.PinColumn); }

            public void SetPinNull() { this[_table.PinColumn] = Convert.DBNull; }

            public string OfficePhone1
            {
                get { return (string)this[_table.OfficePhone1Column]; }
                set { this[_table.OfficePhone1Column] = value; }
            }

            public bool IsOfficePhone1Null() { return IsNull(_table.OfficePhone1Column); }

            public void SetOfficePhone1Null() { this[_table.OfficePhone1Column] = Convert.DBNull; }

            public string OfficePhone2
            {
                get { return (string)this[_table.OfficePhone2Column]; }
                set { this[_table.OfficePhone2Column] = value; }
            }

            public bool IsOfficePhone2Null() { return IsNull(_table.OfficePhone2Column); }

            public void SetOfficePhone2Null() { this[_table.OfficePhone2Column] = Convert.DBNull; }

            public string OfficePhone3
            {
                get { return (string)this[_table.OfficePhone3Column]; }
                set { this[_table.OfficePhone3Column] = value; }
            }

            public bool IsOfficePhone3Null() { return IsNull(_table.OfficePhone3Column); }

            public void SetOfficePhone3Null() { this[_table.OfficePhone3Column] = Convert.DBNull; }

            public string ResidencePhone
            {
                get { return (string)this[_table.ResidencePhoneColumn]; }
                set { this[_table.ResidencePhoneColumn] = value; }
            }

            public bool IsResidencePhoneNull() { return IsNull(_table.ResidencePhoneColumn); }

            public void SetResidencePhoneNull() { this[_table.ResidencePhoneColumn] = Convert.DBNull; }

            public string Mobile
            {
                get { return (string)this[_table.MobileColumn]; }
                set { this[_table.MobileColumn] = value; }
            }

            public bool IsMobileNull() { return IsNull(_table.MobileColumn); }

            public void SetMobileNull() { this[_table.MobileColumn] = Convert.DBNull; }

            public string Fax
            {
                get { return (string)this[_table.FaxColumn]; }
                set { this[_table.FaxColumn] = value; }
            }

            public bool IsFaxNull() { return IsNull(_table.FaxColumn); }

            public void SetFaxNull() { this[_table.FaxColumn] = Convert.DBNull; }

            public string Email1
            {
                get { return (string)this[_table.Email1Column]; }
                set { this[_table.Email1Column] = value; }
            }

            public bool IsEmail1Null() { return IsNull(_table.Email1Column); }

            public void SetEmail1Null() { this[_table.Email1Column] = Convert.DBNull; }

            /// <summary>
            /// TaxGroup is kept as plain text; nothing in this table checks it against any list of
            /// groups.
            /// </summary>
            public string TaxGroup
            {
                get { return (string)this[_table.TaxGroupColumn]; }
                set { this[_table.TaxGroupColumn] = value; }
            }

            public bool IsTaxGroupNull() { return IsNull(_table.TaxGroupColumn); }

            public void SetTaxGroupNull() { this[_table.TaxGroupColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxing DBNull to bool throws InvalidCastException, so a row whose IsExtinct was
            /// never set cannot be read as false; check IsIsExtinctNull first.
            /// </summary>
            public bool IsExtinct
            {
                get { return (bool)this[_table.IsExtinctColumn]; }
                set { this[_table.IsExtinctColumn] = value; }
            }

            public bool IsIsExtinctNull() { return IsNull(_table.IsExtinctColumn); }

            public void SetIsExtinctNull() { this[_table.IsExtinctColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxing DBNull to DateTime throws as well, so a row without a LastModifiedOn value
            /// has to be checked with IsLastModifiedOnNull before this getter is read.
            /// </summary>
            public DateTime LastModifiedOn
            {
                get { return (DateTime)this[_table.LastModifiedOnColumn]; }
                set { this[_table.LastModifiedOnColumn] = value; }
            }

            public bool IsLastModifiedOnNull() { return IsNull(_table.LastModifiedOnColumn); }

            public void SetLastModifiedOnNull() { this[_table.LastModifiedOnColumn] = Convert.DBNull; }
        }

        /// <summary>The PriceListAssortment table.</summary>
        [Serializable]
        public partial class PriceListAssortmentDataTable : TypedTableBase<PriceListAssortmentRow>
        {
            /// <summary>
            /// Cached references to the 19 columns, filled by the constructor and filled again by
            /// InitVars, used by PriceListAssortmentRow for every read and write.
            /// </summary>
            private DataColumn _columnPriceListId;
            private DataColumn _columnDivision;
            private DataColumn _columnSection;
            private DataColumn _columnDepartment;
            private DataColumn _columnArticle;
            private DataColumn _columnCat1;
            private DataColumn _columnCat2;
            private DataColumn _columnCat3;
            private DataColumn _columnCat4;
            private DataColumn _columnCat5;
            private DataColumn _columnCat6;
            private DataColumn _columnItemId;
            private DataColumn _columnPriceFrom;
            private DataColumn _columnPriceTo;
            private DataColumn _columnPriority;
            private DataColumn _columnDiscountFactor;
            private DataColumn _columnExceptionBasis;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            /// <summary>
            /// Ordinals follow the order of Add: PriceListId is 0, Division to Article are 1 to 4,
            /// Cat1 to Cat6 are 5 to 10, ItemId is 11, PriceFrom and PriceTo are 12 and 13,
            /// Priority is 14, DiscountFactor is 15, ExceptionBasis is 16, and DateFrom and DateTo
            /// are 17 and 18. No key is set, so duplicate rows are accepted.
            /// </summary>
            public PriceListAssortmentDataTable()
            {
                TableName = "PriceListAssortment";
                // PriceListId is the only int column besides Priority; the grouping columns
                // Division through ItemId are strings.
                _columnPriceListId = new DataColumn("PriceListId", typeof(int));
                Columns.Add(_columnPriceListId);
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnArticle = new DataColumn("Article", typeof(string));
                Columns.Add(_columnArticle);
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
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                // PriceFrom and PriceTo are decimal columns; nothing here checks that PriceFrom is
                // not above PriceTo, and either may be DBNull.
                _columnPriceFrom = new DataColumn("PriceFrom", typeof(decimal));
                Columns.Add(_columnPriceFrom);
                _columnPriceTo = new DataColumn("PriceTo", typeof(decimal));
                Columns.Add(_columnPriceTo);
                // Priority is stored as given; this table neither sorts rows by it nor requires
                // distinct values.
                _columnPriority = new DataColumn("Priority", typeof(int));
                Columns.Add(_columnPriority);
                _columnDiscountFactor = new DataColumn("DiscountFactor", typeof(decimal));
                Columns.Add(_columnDiscountFactor);
                _columnExceptionBasis = new DataColumn("ExceptionBasis", typeof(string));
                Columns.Add(_columnExceptionBasis);
                // DateFrom and DateTo have no check that one comes before the other and, like
                // every column here, may be DBNull.
                _columnDateFrom = new DataColumn("DateFrom", typeof(DateTime));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(DateTime));
                Columns.Add(_columnDateTo);
            }

            /// <summary>
            /// Restores the columns from the stream and then rebinds the cached fields through
            /// InitVars, as the ReplenishmentSource table does.
            /// </summary>
            protected PriceListAssortmentDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Name lookups: a column missing from Columns leaves its field null, so only that
            /// column's row accessors fail.
            /// </summary>
            internal void InitVars()
            {
                _columnPriceListId = Columns["PriceListId"];
                _columnDivision = Columns["Division"];
                _columnSection = Columns["Section"];
                _columnDepartment = Columns["Department"];
                _columnArticle = Columns["Article"];
                _columnCat1 = Columns["Cat1"];
                _columnCat2 = Columns["Cat2"];
                _columnCat3 = Columns["Cat3"];
                _columnCat4 = Columns["Cat4"];
                _columnCat5 = Columns["Cat5"];
                _columnCat6 = Columns["Cat6"];
                _columnItemId = Columns["ItemId"];
                _columnPriceFrom = Columns["PriceFrom"];
                _columnPriceTo = Columns["PriceTo"];
                _columnPriority = Columns["Priority"];
                _columnDiscountFactor = Columns["DiscountFactor"];
                _columnExceptionBasis = Columns["ExceptionBasis"];
                _columnDateFrom = Columns["DateFrom"];
                _columnDateTo = Columns["DateTo"];
            }

            public DataColumn PriceListIdColumn { get { return _columnPriceListId; } }
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn Cat1Column { get { return _columnCat1; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn Cat3Column { get { return _columnCat3; } }
            public DataColumn Cat4Column { get { return _columnCat4; } }
            public DataColumn Cat5Column { get { return _columnCat5; } }
            public DataColumn Cat6Column { get { return _columnCat6; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn PriceFromColumn { get { return _columnPriceFrom; } }
            public DataColumn PriceToColumn { get { return _columnPriceTo; } }
            public DataColumn PriorityColumn { get { return _columnPriority; } }
            public DataColumn DiscountFactorColumn { get { return _columnDiscountFactor; } }
            public DataColumn ExceptionBasisColumn { get { return _columnExceptionBasis; } }
            public DataColumn DateFromColumn { get { return _columnDateFrom; } }
            public DataColumn DateToColumn { get { return _columnDateTo; } }

            /// <summary>
            /// Counts every entry of Rows, including rows marked Deleted that have not yet been
            /// accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public PriceListAssortmentRow this[int index] { get { return (PriceListAssortmentRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached with all 19 fields at DBNull until it is filled and passed
            /// to AddPriceListAssortmentRow.
            /// </summary>
            public PriceListAssortmentRow NewPriceListAssortmentRow() { return (PriceListAssortmentRow)NewRow(); }

            public void AddPriceListAssortmentRow(PriceListAssortmentRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once rather than marking it Deleted, so it leaves no change
            /// record.
            /// </summary>
            public void RemovePriceListAssortmentRow(PriceListAssortmentRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy gets the columns without rows, and InitVars points its fields at those
            /// columns; PriceListInfo holds a table of this type outside any DataSet.
            /// </summary>
            public override DataTable Clone()
            {
                PriceListAssortmentDataTable clone = (PriceListAssortmentDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base class create a PriceListAssortmentDataTable when cloning, which keeps
            /// the cast in Clone valid.
            /// </summary>
            protected override DataTable CreateInstance() { return new PriceListAssortmentDataTable(); }

            /// <summary>
            /// Row creation by the base class goes through here, so the indexer's cast to
            /// PriceListAssortmentRow holds for every row.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PriceListAssortmentRow(builder); }

            protected override Type GetRowType() { return typeof(PriceListAssortmentRow); }
        }

        /// <summary>A row of the PriceListAssortment table.</summary>
        public partial class PriceListAssortmentRow : DataRow
        {
            /// <summary>
            /// The owning typed table, cast once from Table at construction.
            /// </summary>
            private readonly PriceListAssortmentDataTable _table;

            internal PriceListAssortmentRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds only for rows built by PriceListAssortmentDataTable through its
                // row builder.
                _table = (PriceListAssortmentDataTable)Table;
            }

            /// <summary>
            /// Unboxing DBNull to int throws InvalidCastException, so check IsPriceListIdNull
            /// before reading an id that may be missing.
            /// </summary>
            public int PriceListId
            {
                get { return (int)this[_table.PriceListIdColumn]; }
                set { this[_table.PriceListIdColumn] = value; }
            }

            public bool IsPriceListIdNull() { return IsNull(_table.PriceListIdColumn); }

            public void SetPriceListIdNull() { this[_table.PriceListIdColumn] = Convert.DBNull; }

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

            /// <summary>
            /// Like every string field here, Article throws on DBNull instead of returning null or
            /// an empty string.
            /// </summary>
            public string Article
            {
                get { return (string)this[_table.ArticleColumn]; }
                set { this[_table.ArticleColumn] = value; }
            }

            public bool IsArticleNull() { return IsNull(_table.ArticleColumn); }

            public void SetArticleNull() { this[_table.ArticleColumn] = Convert.DBNull; }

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

            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// The price bounds unbox to decimal and throw on DBNull; an open bound has to be
            /// detected with IsPriceFromNull or IsPriceToNull.
            /// </summary>
            public decimal PriceFrom
            {
                get { return (decimal)this[_table.PriceFromColumn]; }
                set { this[_table.PriceFromColumn] = value; }
            }

            public bool IsPriceFromNull() { return IsNull(_table.PriceFromColumn); }

            public void SetPriceFromNull() { this[_table.PriceFromColumn] = Convert.DBNull; }

            public decimal PriceTo
            {
                get { return (decimal)this[_table.PriceToColumn]; }
                set { this[_table.PriceToColumn] = value; }
            }

            public bool IsPriceToNull() { return IsNull(_table.PriceToColumn); }

            public void SetPriceToNull() { this[_table.PriceToColumn] = Convert.DBNull; }

            /// <summary>
            /// Reading Priority on a row where it is DBNull throws, so rows with no priority need
            /// IsPriorityNull first.
            /// </summary>
            public int Priority
            {
                get { return (int)this[_table.PriorityColumn]; }
                set { this[_table.PriorityColumn] = value; }
            }

            public bool IsPriorityNull() { return IsNull(_table.PriorityColumn); }

            public void SetPriorityNull() { this[_table.PriorityColumn] = Convert.DBNull; }

            /// <summary>
            /// Non-nullable here, unlike the decimal? DiscountFactor of PriceListInfo; DBNull has
            /// to be tested with IsDiscountFactorNull rather than read as null.
            /// </summary>
            public decimal DiscountFactor
            {
                get { return (decimal)this[_table.DiscountFactorColumn]; }
                set { this[_table.DiscountFactorColumn] = value; }
            }

            public bool IsDiscountFactorNull() { return IsNull(_table.DiscountFactorColumn); }

            public void SetDiscountFactorNull() { this[_table.DiscountFactorColumn] = Convert.DBNull; }

            /// <summary>
            /// ExceptionBasis is kept as plain text with no check on its values.
            /// </summary>
            public string ExceptionBasis
            {
                get { return (string)this[_table.ExceptionBasisColumn]; }
                set { this[_table.ExceptionBasisColumn] = value; }
            }

            public bool IsExceptionBasisNull() { return IsNull(_table.ExceptionBasisColumn); }

            public void SetExceptionBasisNull() { this[_table.ExceptionBasisColumn] = Convert.DBNull; }

            /// <summary>
            /// DateFrom and DateTo unbox to DateTime and throw on DBNull, so an open-ended date
            /// range has to be found with IsDateFromNull or IsDateToNull.
            /// </summary>
            public DateTime DateFrom
            {
                get { return (DateTime)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            public DateTime DateTo
            {
                get { return (DateTime)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            /// <summary>
            /// Writes Convert.DBNull, after which IsDateToNull returns true and the DateTo getter
            /// throws.
            /// </summary>
            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }
        }
    }
}
