/*
 * Builds one DataSet holding twenty fixed tables: assortment components, a DSD-to-assortment map,
 * four level lists (division, section, department, article), six category lists, six description
 * lists, a barcode list and saved filter criteria. The constructor creates each table under a
 * fixed name, and each accessor property finds its table again by that name and casts it, so
 * renaming or replacing a table breaks the matching property. Every table follows the same
 * pattern: overriding GetRowType and NewRowFromBuilder makes NewRow produce the nested row type,
 * and CreateInstance makes copies keep the derived table type. Only the DSD map rows have typed
 * properties, and only FilterCriteriaInfo has a primary key.
 */
using System;
using System.Data;

namespace Common.Types.Analytics
{
    /// <summary>
    /// Typed data set of the assortment levels and the saved assortment filter criteria.
    /// </summary>
    public class GlobalAssortmentFiltrationDataSet : DataSet
    {
        public GlobalAssortmentFiltrationDataSet()
        {
            // DataSetName becomes the root element name when the set is written out with WriteXml.
            DataSetName = "GlobalAssortmentFiltrationDataSet";
            // Tables are added in this order, so positional access through Tables[i] follows it:
            // index 0 is AssortmentComponents and index 19 is FilterCriteriaInfo. Adding a second
            // table with a name already present would throw DuplicateNameException.
            Tables.Add(new AssortmentComponentsDataTable());
            Tables.Add(new DSDAssortmentMapDataTable());
            Tables.Add(new DivisionDataTable());
            Tables.Add(new SectionDataTable());
            Tables.Add(new DepartmentDataTable());
            Tables.Add(new ArticleDataTable());
            Tables.Add(new Category1DataTable());
            Tables.Add(new Category2DataTable());
            Tables.Add(new Category3DataTable());
            Tables.Add(new Category4DataTable());
            Tables.Add(new Category5DataTable());
            Tables.Add(new Category6DataTable());
            Tables.Add(new Description1DataTable());
            Tables.Add(new Description2DataTable());
            Tables.Add(new Description3DataTable());
            Tables.Add(new Description4DataTable());
            Tables.Add(new Description5DataTable());
            Tables.Add(new Description6DataTable());
            Tables.Add(new BarcodeListDataTable());
            Tables.Add(new FilterCriteriaInfoDataTable());
        }

        /// <summary>
        /// Looks the table up by name on every call rather than caching it. If the table has been
        /// removed, Tables returns null and so does this property; if a plain DataTable of the same
        /// name replaced it, the cast throws InvalidCastException.
        /// </summary>
        public AssortmentComponentsDataTable AssortmentComponents
        {
            get { return (AssortmentComponentsDataTable)Tables["AssortmentComponents"]; }
        }

        /// <summary>
        /// This DSD map table is a different nested class from the one in AssortmentCreationDataSet
        /// even though the columns match, so a table or row from one set cannot be cast to the
        /// other's type.
        /// </summary>
        public DSDAssortmentMapDataTable DSDAssortmentMap
        {
            get { return (DSDAssortmentMapDataTable)Tables["DSDAssortmentMap"]; }
        }

        /// <summary>
        /// Division, Section, Department and Article each hold one assortment level; the accessor,
        /// the table class's TableName and the name used here must all agree, or this lookup
        /// returns null.
        /// </summary>
        public DivisionDataTable Division
        {
            get { return (DivisionDataTable)Tables["Division"]; }
        }

        public SectionDataTable Section
        {
            get { return (SectionDataTable)Tables["Section"]; }
        }

        public DepartmentDataTable Department
        {
            get { return (DepartmentDataTable)Tables["Department"]; }
        }

        public ArticleDataTable Article
        {
            get { return (ArticleDataTable)Tables["Article"]; }
        }

        /// <summary>
        /// Category1 to Category6 are six parallel lists that differ only in the name of their
        /// value column.
        /// </summary>
        public Category1DataTable Category1
        {
            get { return (Category1DataTable)Tables["Category1"]; }
        }

        public Category2DataTable Category2
        {
            get { return (Category2DataTable)Tables["Category2"]; }
        }

        public Category3DataTable Category3
        {
            get { return (Category3DataTable)Tables["Category3"]; }
        }

        public Category4DataTable Category4
        {
            get { return (Category4DataTable)Tables["Category4"]; }
        }

        public Category5DataTable Category5
        {
            get { return (Category5DataTable)Tables["Category5"]; }
        }

        public Category6DataTable Category6
        {
            get { return (Category6DataTable)Tables["Category6"]; }
        }

        /// <summary>
        /// Description1 to Description6 repeat the same pattern, but with the columns in
        /// flag-then-value order.
        /// </summary>
        public Description1DataTable Description1
        {
            get { return (Description1DataTable)Tables["Description1"]; }
        }

        public Description2DataTable Description2
        {
            get { return (Description2DataTable)Tables["Description2"]; }
        }

        public Description3DataTable Description3
        {
            get { return (Description3DataTable)Tables["Description3"]; }
        }

        public Description4DataTable Description4
        {
            get { return (Description4DataTable)Tables["Description4"]; }
        }

        public Description5DataTable Description5
        {
            get { return (Description5DataTable)Tables["Description5"]; }
        }

        public Description6DataTable Description6
        {
            get { return (Description6DataTable)Tables["Description6"]; }
        }

        /// <summary>
        /// Returns null rather than throwing if the BarcodeList table has been removed from Tables.
        /// </summary>
        public BarcodeListDataTable BarcodeList
        {
            get { return (BarcodeListDataTable)Tables["BarcodeList"]; }
        }

        /// <summary>
        /// The only table with a primary key, so it alone supports lookup by key through FindById.
        /// </summary>
        public FilterCriteriaInfoDataTable FilterCriteriaInfo
        {
            get { return (FilterCriteriaInfoDataTable)Tables["FilterCriteriaInfo"]; }
        }

        /// <summary>
        /// Rows of AssortmentComponents.
        /// </summary>
        public class AssortmentComponentsDataTable : TypedTableBase<AssortmentComponentsRow>
        {
            /// <summary>
            /// Four columns with no key and no defaults, so duplicate CODE values are accepted and
            /// a new row starts with DBNull in each column.
            /// </summary>
            public AssortmentComponentsDataTable()
            {
                TableName = "AssortmentComponents";
                Columns.Add("CODE", typeof(int));
                Columns.Add("COMPONENT", typeof(string));
                Columns.Add("DESCRIPTION", typeof(string));
                Columns.Add("STRING", typeof(string));
            }

            /// <summary>
            /// Indexes Rows directly; rows come back in the order they were added, and an index
            /// outside 0 to Rows.Count - 1 throws IndexOutOfRangeException.
            /// </summary>
            public AssortmentComponentsRow this[int index]
            {
                get { return (AssortmentComponentsRow)Rows[index]; }
            }

            /// <summary>
            /// Creates a detached row with this table's schema; it is not counted in Rows until it
            /// is passed to AddAssortmentComponentsRow.
            /// </summary>
            public AssortmentComponentsRow NewAssortmentComponentsRow()
            {
                return (AssortmentComponentsRow)NewRow();
            }

            /// <summary>
            /// Rows.Add throws ArgumentException if the row already belongs to this table or to
            /// another table, so a row made by a different table's New…Row method cannot be added
            /// here.
            /// </summary>
            public void AddAssortmentComponentsRow(AssortmentComponentsRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Reported to the DataTable base as the row type, so this and NewRowFromBuilder must
            /// name the same class, or the cast in NewAssortmentComponentsRow fails.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(AssortmentComponentsRow);
            }

            /// <summary>
            /// Called by the base NewRow; this is what lets NewAssortmentComponentsRow cast the
            /// result without an exception.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AssortmentComponentsRow(builder);
            }

            /// <summary>
            /// Used by Clone and Copy so that a copied table keeps this derived type instead of
            /// becoming a plain DataTable; the cast in the data set's AssortmentComponents property
            /// depends on that.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new AssortmentComponentsDataTable();
            }
        }

        public class AssortmentComponentsRow : DataRow
        {
            /// <summary>
            /// The internal constructor means code outside this assembly gets these rows only
            /// through the table's NewRow path. With no typed accessors, values are read by column
            /// name, for example row["CODE"].
            /// </summary>
            internal AssortmentComponentsRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of DSDAssortmentMap.
        /// </summary>
        public class DSDAssortmentMapDataTable : TypedTableBase<DSDAssortmentMapRow>
        {
            /// <summary>
            /// Columns SELECT, CODE and DSD_COMPONENT in that order; with no key, the same CODE may
            /// appear in several rows.
            /// </summary>
            public DSDAssortmentMapDataTable()
            {
                TableName = "DSDAssortmentMap";
                Columns.Add("SELECT", typeof(int));
                Columns.Add("CODE", typeof(int));
                Columns.Add("DSD_COMPONENT", typeof(string));
            }

            public DSDAssortmentMapRow this[int index]
            {
                get { return (DSDAssortmentMapRow)Rows[index]; }
            }

            /// <summary>
            /// New rows hold DBNull in all three columns until assigned, so SELECT and CODE cannot
            /// be read through the typed properties until they are set.
            /// </summary>
            public DSDAssortmentMapRow NewDSDAssortmentMapRow()
            {
                return (DSDAssortmentMapRow)NewRow();
            }

            public void AddDSDAssortmentMapRow(DSDAssortmentMapRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(DSDAssortmentMapRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DSDAssortmentMapRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new DSDAssortmentMapDataTable();
            }
        }

        public class DSDAssortmentMapRow : DataRow
        {
            /// <summary>
            /// Only SELECT and CODE get typed properties; DSD_COMPONENT has to be read as
            /// row["DSD_COMPONENT"].
            /// </summary>
            internal DSDAssortmentMapRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int SELECT
            {
                // Reading throws InvalidCastException while the cell is DBNull; writing stores the
                // int as given. For example, a freshly created row must have SELECT set, say to 1,
                // before this getter returns 1.
                get { return (int)this["SELECT"]; }
                set { this["SELECT"] = value; }
            }

            public int CODE
            {
                // Same rule as SELECT: the getter fails on DBNull, so check row.IsNull("CODE")
                // first when the value may be unset.
                get { return (int)this["CODE"]; }
                set { this["CODE"] = value; }
            }
        }

        /// <summary>
        /// Rows of Division.
        /// </summary>
        public class DivisionDataTable : TypedTableBase<DivisionRow>
        {
            /// <summary>
            /// Column order is selection flag, id, name, so a division row's ItemArray is {
            /// SELECTED, DIVISIONID, DIVISION }. The flag is an int, not a bool, and no column has
            /// a key or default.
            /// </summary>
            public DivisionDataTable()
            {
                TableName = "Division";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("DIVISIONID", typeof(int));
                Columns.Add("DIVISION", typeof(string));
            }

            public DivisionRow this[int index]
            {
                get { return (DivisionRow)Rows[index]; }
            }

            public DivisionRow NewDivisionRow()
            {
                return (DivisionRow)NewRow();
            }

            public void AddDivisionRow(DivisionRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Must stay in step with NewRowFromBuilder below; if the two name different classes,
            /// the cast in NewDivisionRow throws.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(DivisionRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DivisionRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new DivisionDataTable();
            }
        }

        /// <summary>
        /// No typed accessors: values are read as row["DIVISIONID"] and cast, which fails on DBNull
        /// in the same way as the DSD map getters.
        /// </summary>
        public class DivisionRow : DataRow
        {
            internal DivisionRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Section.
        /// </summary>
        public class SectionDataTable : TypedTableBase<SectionRow>
        {
            /// <summary>
            /// Same three-column layout as Division: { SELECTED, SECTIONID, SECTION }, with no key
            /// or defaults.
            /// </summary>
            public SectionDataTable()
            {
                TableName = "Section";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("SECTIONID", typeof(int));
                Columns.Add("SECTION", typeof(string));
            }

            public SectionRow this[int index]
            {
                get { return (SectionRow)Rows[index]; }
            }

            public SectionRow NewSectionRow()
            {
                return (SectionRow)NewRow();
            }

            public void AddSectionRow(SectionRow row)
            {
                // Rows.Add also raises the table's RowChanged event with action Add, which any
                // view bound to this table sees.
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(SectionRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SectionRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new SectionDataTable();
            }
        }

        public class SectionRow : DataRow
        {
            internal SectionRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Department.
        /// </summary>
        public class DepartmentDataTable : TypedTableBase<DepartmentRow>
        {
            /// <summary>
            /// Layout { SELECTED, DEPARTMENTID, DEPARTMENT }; nothing stops the same DEPARTMENTID
            /// being added twice.
            /// </summary>
            public DepartmentDataTable()
            {
                TableName = "Department";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("DEPARTMENTID", typeof(int));
                Columns.Add("DEPARTMENT", typeof(string));
            }

            public DepartmentRow this[int index]
            {
                get { return (DepartmentRow)Rows[index]; }
            }

            public DepartmentRow NewDepartmentRow()
            {
                return (DepartmentRow)NewRow();
            }

            public void AddDepartmentRow(DepartmentRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(DepartmentRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DepartmentRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Lets Clone return a DepartmentDataTable, which the cast in the data set's
                // Department property requires.
                return new DepartmentDataTable();
            }
        }

        public class DepartmentRow : DataRow
        {
            internal DepartmentRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Article.
        /// </summary>
        public class ArticleDataTable : TypedTableBase<ArticleRow>
        {
            /// <summary>
            /// Layout { SELECTED, ARTICLEID, ARTICLE }, the last of the four level tables that
            /// carry an id column.
            /// </summary>
            public ArticleDataTable()
            {
                TableName = "Article";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("ARTICLEID", typeof(int));
                Columns.Add("ARTICLE", typeof(string));
            }

            /// <summary>
            /// Bounds are 0 to Rows.Count - 1; with three articles, this[3] throws
            /// IndexOutOfRangeException.
            /// </summary>
            public ArticleRow this[int index]
            {
                get { return (ArticleRow)Rows[index]; }
            }

            public ArticleRow NewArticleRow()
            {
                return (ArticleRow)NewRow();
            }

            public void AddArticleRow(ArticleRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(ArticleRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ArticleRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new ArticleDataTable();
            }
        }

        public class ArticleRow : DataRow
        {
            internal ArticleRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Category1.
        /// </summary>
        public class Category1DataTable : TypedTableBase<Category1Row>
        {
            public Category1DataTable()
            {
                // Unlike the level tables, the value column comes first and the flag second, and
                // there is no id column, so a category row's ItemArray is { CATEGORY1, SELECTED }.
                // Code that fills rows by position must use this order, not the level tables'
                // order.
                TableName = "Category1";
                Columns.Add("CATEGORY1", typeof(string));
                Columns.Add("SELECTED", typeof(int));
            }

            public Category1Row this[int index]
            {
                get { return (Category1Row)Rows[index]; }
            }

            public Category1Row NewCategory1Row()
            {
                // The new row starts with DBNull in CATEGORY1 and SELECTED and stays detached
                // until AddCategory1Row.
                return (Category1Row)NewRow();
            }

            public void AddCategory1Row(Category1Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Category1Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Category1Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Category1DataTable();
            }
        }

        public class Category1Row : DataRow
        {
            internal Category1Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Category2.
        /// </summary>
        public class Category2DataTable : TypedTableBase<Category2Row>
        {
            public Category2DataTable()
            {
                // Layout { CATEGORY2, SELECTED }, as in Category1; with no id column, a value is
                // told apart only by its text.
                TableName = "Category2";
                Columns.Add("CATEGORY2", typeof(string));
                Columns.Add("SELECTED", typeof(int));
            }

            public Category2Row this[int index]
            {
                get { return (Category2Row)Rows[index]; }
            }

            public Category2Row NewCategory2Row()
            {
                return (Category2Row)NewRow();
            }

            public void AddCategory2Row(Category2Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Category2Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Category2Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Category2DataTable();
            }
        }

        public class Category2Row : DataRow
        {
            internal Category2Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Category3.
        /// </summary>
        public class Category3DataTable : TypedTableBase<Category3Row>
        {
            public Category3DataTable()
            {
                // Layout { CATEGORY3, SELECTED }; nothing prevents two rows holding the same
                // CATEGORY3 text.
                TableName = "Category3";
                Columns.Add("CATEGORY3", typeof(string));
                Columns.Add("SELECTED", typeof(int));
            }

            public Category3Row this[int index]
            {
                get { return (Category3Row)Rows[index]; }
            }

            public Category3Row NewCategory3Row()
            {
                return (Category3Row)NewRow();
            }

            public void AddCategory3Row(Category3Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Category3Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Category3Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Category3DataTable();
            }
        }

        public class Category3Row : DataRow
        {
            internal Category3Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Category4.
        /// </summary>
        public class Category4DataTable : TypedTableBase<Category4Row>
        {
            public Category4DataTable()
            {
                // Layout { CATEGORY4, SELECTED }. String comparisons in Select and row filters on
                // this table follow its CaseSensitive setting, which is false unless changed.
                TableName = "Category4";
                Columns.Add("CATEGORY4", typeof(string));
                Columns.Add("SELECTED", typeof(int));
            }

            public Category4Row this[int index]
            {
                get { return (Category4Row)Rows[index]; }
            }

            public Category4Row NewCategory4Row()
            {
                return (Category4Row)NewRow();
            }

            public void AddCategory4Row(Category4Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Category4Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Category4Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Category4DataTable();
            }
        }

        public class Category4Row : DataRow
        {
            internal Category4Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Category5.
        /// </summary>
        public class Category5DataTable : TypedTableBase<Category5Row>
        {
            public Category5DataTable()
            {
                // Layout { CATEGORY5, SELECTED }; the int flag has no default value, so each new
                // row needs it set explicitly.
                TableName = "Category5";
                Columns.Add("CATEGORY5", typeof(string));
                Columns.Add("SELECTED", typeof(int));
            }

            public Category5Row this[int index]
            {
                get { return (Category5Row)Rows[index]; }
            }

            public Category5Row NewCategory5Row()
            {
                return (Category5Row)NewRow();
            }

            public void AddCategory5Row(Category5Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Category5Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Category5Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Category5DataTable();
            }
        }

        public class Category5Row : DataRow
        {
            internal Category5Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Category6.
        /// </summary>
        public class Category6DataTable : TypedTableBase<Category6Row>
        {
            public Category6DataTable()
            {
                // Layout { CATEGORY6, SELECTED }, the last of the six category lists.
                TableName = "Category6";
                Columns.Add("CATEGORY6", typeof(string));
                Columns.Add("SELECTED", typeof(int));
            }

            public Category6Row this[int index]
            {
                get { return (Category6Row)Rows[index]; }
            }

            public Category6Row NewCategory6Row()
            {
                return (Category6Row)NewRow();
            }

            public void AddCategory6Row(Category6Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Category6Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Category6Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Category6DataTable();
            }
        }

        public class Category6Row : DataRow
        {
            internal Category6Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Description1.
        /// </summary>
        public class Description1DataTable : TypedTableBase<Description1Row>
        {
            public Description1DataTable()
            {
                // Flag first, then value: the ItemArray is { SELECTED, DESCRIPTION1 }, the reverse
                // of the category tables, so one positional array layout cannot be shared between
                // the two families of lists.
                TableName = "Description1";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("DESCRIPTION1", typeof(string));
            }

            public Description1Row this[int index]
            {
                get { return (Description1Row)Rows[index]; }
            }

            public Description1Row NewDescription1Row()
            {
                return (Description1Row)NewRow();
            }

            public void AddDescription1Row(Description1Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Description1Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Description1Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Lets Clone and Copy keep the Description1DataTable type that the data set's
                // Description1 property casts to.
                return new Description1DataTable();
            }
        }

        public class Description1Row : DataRow
        {
            internal Description1Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Description2.
        /// </summary>
        public class Description2DataTable : TypedTableBase<Description2Row>
        {
            public Description2DataTable()
            {
                // Layout { SELECTED, DESCRIPTION2 }, matching Description1; as with every list
                // here, there is no key, so duplicates are kept.
                TableName = "Description2";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("DESCRIPTION2", typeof(string));
            }

            public Description2Row this[int index]
            {
                get { return (Description2Row)Rows[index]; }
            }

            public Description2Row NewDescription2Row()
            {
                return (Description2Row)NewRow();
            }

            public void AddDescription2Row(Description2Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Description2Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Description2Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Description2DataTable();
            }
        }

        public class Description2Row : DataRow
        {
            internal Description2Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Description3.
        /// </summary>
        public class Description3DataTable : TypedTableBase<Description3Row>
        {
            public Description3DataTable()
            {
                // Layout { SELECTED, DESCRIPTION3 }; the flag column is an int like every SELECTED
                // column in this set.
                TableName = "Description3";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("DESCRIPTION3", typeof(string));
            }

            public Description3Row this[int index]
            {
                get { return (Description3Row)Rows[index]; }
            }

            public Description3Row NewDescription3Row()
            {
                return (Description3Row)NewRow();
            }

            public void AddDescription3Row(Description3Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Description3Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Description3Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Description3DataTable();
            }
        }

        public class Description3Row : DataRow
        {
            internal Description3Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Description4.
        /// </summary>
        public class Description4DataTable : TypedTableBase<Description4Row>
        {
            public Description4DataTable()
            {
                // Layout { SELECTED, DESCRIPTION4 }; new rows hold DBNull in both columns until
                // set.
                TableName = "Description4";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("DESCRIPTION4", typeof(string));
            }

            public Description4Row this[int index]
            {
                get { return (Description4Row)Rows[index]; }
            }

            public Description4Row NewDescription4Row()
            {
                return (Description4Row)NewRow();
            }

            public void AddDescription4Row(Description4Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Description4Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Description4Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Description4DataTable();
            }
        }

        public class Description4Row : DataRow
        {
            internal Description4Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Description5.
        /// </summary>
        public class Description5DataTable : TypedTableBase<Description5Row>
        {
            public Description5DataTable()
            {
                // Layout { SELECTED, DESCRIPTION5 }, in the same order as the other description
                // tables.
                TableName = "Description5";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("DESCRIPTION5", typeof(string));
            }

            public Description5Row this[int index]
            {
                get { return (Description5Row)Rows[index]; }
            }

            public Description5Row NewDescription5Row()
            {
                return (Description5Row)NewRow();
            }

            public void AddDescription5Row(Description5Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Description5Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Description5Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Description5DataTable();
            }
        }

        public class Description5Row : DataRow
        {
            internal Description5Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Description6.
        /// </summary>
        public class Description6DataTable : TypedTableBase<Description6Row>
        {
            public Description6DataTable()
            {
                // Layout { SELECTED, DESCRIPTION6 }, the last of the six description lists.
                TableName = "Description6";
                Columns.Add("SELECTED", typeof(int));
                Columns.Add("DESCRIPTION6", typeof(string));
            }

            public Description6Row this[int index]
            {
                get { return (Description6Row)Rows[index]; }
            }

            public Description6Row NewDescription6Row()
            {
                // Returns a detached row; until AddDescription6Row is called with it, it is not in
                // Rows and is not counted.
                return (Description6Row)NewRow();
            }

            public void AddDescription6Row(Description6Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(Description6Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Description6Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new Description6DataTable();
            }
        }

        public class Description6Row : DataRow
        {
            internal Description6Row(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of BarcodeList.
        /// </summary>
        public class BarcodeListDataTable : TypedTableBase<BarcodeListRow>
        {
            public BarcodeListDataTable()
            {
                // All four columns are strings, including ItemId and Remove, so values read back
                // are text and any sort on them is textual: "10" orders before "9".
                TableName = "BarcodeList";
                Columns.Add("itemName", typeof(string));
                Columns.Add("Barcode", typeof(string));
                Columns.Add("ItemId", typeof(string));
                Columns.Add("Remove", typeof(string));
            }

            public BarcodeListRow this[int index]
            {
                get { return (BarcodeListRow)Rows[index]; }
            }

            /// <summary>
            /// The new row's four columns start as DBNull; nothing here requires any of them to be
            /// filled before the row is added.
            /// </summary>
            public BarcodeListRow NewBarcodeListRow()
            {
                return (BarcodeListRow)NewRow();
            }

            public void AddBarcodeListRow(BarcodeListRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(BarcodeListRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new BarcodeListRow(builder);
            }

            /// <summary>
            /// Keeps Clone returning a BarcodeListDataTable, which the data set's BarcodeList
            /// property casts to.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new BarcodeListDataTable();
            }
        }

        public class BarcodeListRow : DataRow
        {
            internal BarcodeListRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of FilterCriteriaInfo.
        /// </summary>
        public class FilterCriteriaInfoDataTable : TypedTableBase<FilterCriteriaInfoRow>
        {
            public FilterCriteriaInfoDataTable()
            {
                // Five columns: the int Id key and four string columns.
                TableName = "FilterCriteriaInfo";
                Columns.Add("Id", typeof(int));
                Columns.Add("Name", typeof(string));
                Columns.Add("QueryString", typeof(string));
                // FilterType is a plain string column; nothing here restricts it to a fixed set of
                // values.
                Columns.Add("FilterType", typeof(string));
                Columns.Add("FilterTypeDisplay", typeof(string));
                // Setting the primary key makes Id unique and non-null, so adding a row with a
                // duplicate Id throws ConstraintException and a row with no Id throws
                // NoNullAllowedException. It also enables the Rows.Find call in FindById.
                PrimaryKey = new DataColumn[] { Columns["Id"] };
            }

            public FilterCriteriaInfoRow this[int index]
            {
                get { return (FilterCriteriaInfoRow)Rows[index]; }
            }

            public FilterCriteriaInfoRow NewFilterCriteriaInfoRow()
            {
                return (FilterCriteriaInfoRow)NewRow();
            }

            public void AddFilterCriteriaInfoRow(FilterCriteriaInfoRow row)
            {
                // The key is checked here, at add time: a second row with Id 4 fails even if the
                // first row with Id 4 was added much earlier.
                Rows.Add(row);
            }

            public FilterCriteriaInfoRow FindById(int id)
            {
                // Uses the primary key index and returns null when no row has that Id, so callers
                // must check the result before reading from it. Example: with rows Id 3 and 7,
                // FindById(5) returns null and FindById(7) returns the second row.
                return (FilterCriteriaInfoRow)Rows.Find(new object[] { id });
            }

            protected override Type GetRowType()
            {
                return typeof(FilterCriteriaInfoRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FilterCriteriaInfoRow(builder);
            }

            /// <summary>
            /// Clone copies the schema, including the Id primary key, onto this new instance, so
            /// FindById also works on a cloned table.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new FilterCriteriaInfoDataTable();
            }
        }

        public class FilterCriteriaInfoRow : DataRow
        {
            /// <summary>
            /// Values are read as row["Name"] or row["QueryString"]; Id is never DBNull on a row
            /// that has been added, because of the key.
            /// </summary>
            internal FilterCriteriaInfoRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }
    }
}
