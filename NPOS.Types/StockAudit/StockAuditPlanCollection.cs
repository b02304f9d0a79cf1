/*
 * Holds the assortment data of a stock audit plan as an in-memory DataSet with two typed tables,
 * StockAuditPlanAssortment and AssortmentList, which the collection's constructor creates and
 * adds. Each typed table keeps private DataColumn fields and produces typed rows through
 * NewRowFromBuilder, so callers read and write rows through string properties instead of looking
 * columns up by name. The fields must point at the table's current columns. The constructors set
 * them directly, while the serialization constructors and Clone rebind them by column name through
 * InitVars. A row is created with the New...Row method and only becomes part of its table once it
 * is passed to the matching Add...Row method.
 */
using System;
using System.Data;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Assortments of a stock audit plan.
    /// </summary>
    [Serializable]
    public partial class StockAuditPlanCollection : DataSet
    {
        /// <summary>
        /// Created once in the constructor and returned by the StockAuditPlanAssortment property,
        /// so every caller works on the same table instance that sits in Tables.
        /// </summary>
        private StockAuditPlanAssortmentDataTable _tableStockAuditPlanAssortment;
        /// <summary>
        /// Second table, returned by AssortmentList; like the first, it keeps the same instance for
        /// the life of the collection.
        /// </summary>
        private AssortmentListDataTable _tableAssortmentList;

        /// <summary>
        /// Both tables are added here, so a new collection always starts with the two tables and no
        /// rows.
        /// </summary>
        public StockAuditPlanCollection()
        {
            DataSetName = "StockAuditPlanCollection";
            _tableStockAuditPlanAssortment = new StockAuditPlanAssortmentDataTable();
            Tables.Add(_tableStockAuditPlanAssortment);
            _tableAssortmentList = new AssortmentListDataTable();
            Tables.Add(_tableAssortmentList);
        }

        public StockAuditPlanAssortmentDataTable StockAuditPlanAssortment { get { return _tableStockAuditPlanAssortment; } }

        public AssortmentListDataTable AssortmentList { get { return _tableAssortmentList; } }

        /// <summary>
        /// Builds a fresh collection through the constructor instead of copying this one's schema,
        /// so the result has the two standard tables with their constructor-defined columns and no
        /// rows. Columns or tables added to this instance at run time are not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new StockAuditPlanCollection();
        }

        /// <summary>The StockAuditPlanAssortment table.</summary>
        [Serializable]
        public partial class StockAuditPlanAssortmentDataTable : TypedTableBase<StockAuditPlanAssortmentRow>
        {
            /// <summary>
            /// Cached references to the twelve string columns; the row properties index by these
            /// objects instead of by name.
            /// </summary>
            private DataColumn _columnDivision;
            private DataColumn _columnSection;
            private DataColumn _columnDepartment;
            private DataColumn _columnArticle;
            private DataColumn _columnBarCode;
            private DataColumn _columnItemId;
            private DataColumn _columnCAT1;
            private DataColumn _columnCAT2;
            private DataColumn _columnCAT3;
            private DataColumn _columnCAT4;
            private DataColumn _columnCAT5;
            private DataColumn _columnCAT6;

            /// <summary>
            /// Adds the twelve columns in a fixed order, all typed as string, so Division is column
            /// 0 and CAT6 is column 11 for code that reads by position.
            /// </summary>
            public StockAuditPlanAssortmentDataTable()
            {
                TableName = "StockAuditPlanAssortment";
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnArticle = new DataColumn("Article", typeof(string));
                Columns.Add(_columnArticle);
                _columnBarCode = new DataColumn("BarCode", typeof(string));
                Columns.Add(_columnBarCode);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnCAT1 = new DataColumn("CAT1", typeof(string));
                Columns.Add(_columnCAT1);
                _columnCAT2 = new DataColumn("CAT2", typeof(string));
                Columns.Add(_columnCAT2);
                _columnCAT3 = new DataColumn("CAT3", typeof(string));
                Columns.Add(_columnCAT3);
                _columnCAT4 = new DataColumn("CAT4", typeof(string));
                Columns.Add(_columnCAT4);
                _columnCAT5 = new DataColumn("CAT5", typeof(string));
                Columns.Add(_columnCAT5);
                _columnCAT6 = new DataColumn("CAT6", typeof(string));
                Columns.Add(_columnCAT6);
            }

            /// <summary>
            /// Runs when the table is deserialized. The base constructor restores the columns from
            /// the stream, and InitVars then finds them by name, because the field assignments in
            /// the default constructor do not run on this path.
            /// </summary>
            protected StockAuditPlanAssortmentDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks each column up by its name. The DataColumnCollection string indexer returns
            /// null for a missing name, so a restored or cloned schema without, for example, "CAT3"
            /// leaves _columnCAT3 null and the CAT3 row accessors fail.
            /// </summary>
            internal void InitVars()
            {
                _columnDivision = Columns["Division"];
                _columnSection = Columns["Section"];
                _columnDepartment = Columns["Department"];
                _columnArticle = Columns["Article"];
                _columnBarCode = Columns["BarCode"];
                _columnItemId = Columns["ItemId"];
                _columnCAT1 = Columns["CAT1"];
                _columnCAT2 = Columns["CAT2"];
                _columnCAT3 = Columns["CAT3"];
                _columnCAT4 = Columns["CAT4"];
                _columnCAT5 = Columns["CAT5"];
                _columnCAT6 = Columns["CAT6"];
            }

            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn BarCodeColumn { get { return _columnBarCode; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn CAT1Column { get { return _columnCAT1; } }
            public DataColumn CAT2Column { get { return _columnCAT2; } }
            public DataColumn CAT3Column { get { return _columnCAT3; } }
            public DataColumn CAT4Column { get { return _columnCAT4; } }
            public DataColumn CAT5Column { get { return _columnCAT5; } }
            public DataColumn CAT6Column { get { return _columnCAT6; } }

            /// <summary>
            /// Counts every row in Rows, including rows marked Deleted whose changes have not yet
            /// been accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds for rows made by this table because NewRowFromBuilder only creates
            /// StockAuditPlanAssortmentRow; an index outside 0 to Count-1 throws from Rows.
            /// </summary>
            public StockAuditPlanAssortmentRow this[int index] { get { return (StockAuditPlanAssortmentRow)Rows[index]; } }

            /// <summary>
            /// The returned row is detached: it carries the table's schema but is not counted or
            /// serialized until AddStockAuditPlanAssortmentRow is called with it.
            /// </summary>
            public StockAuditPlanAssortmentRow NewStockAuditPlanAssortmentRow() { return (StockAuditPlanAssortmentRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws for a row that already belongs to a table, including this one.
            /// </summary>
            public void AddStockAuditPlanAssortmentRow(StockAuditPlanAssortmentRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row from the collection at once instead of marking it Deleted, so no
            /// pending deletion is left for change tracking.
            /// </summary>
            public void RemoveStockAuditPlanAssortmentRow(StockAuditPlanAssortmentRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The base clone builds the new table through CreateInstance and then copies this
                // table's schema onto it, which can replace the columns that constructor created,
                // so the cached fields are refreshed on the next line.
                StockAuditPlanAssortmentDataTable clone = (StockAuditPlanAssortmentDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new StockAuditPlanAssortmentDataTable(); }

            /// <summary>
            /// DataTable calls this hook whenever it creates a row, so both NewRow and loaded rows
            /// come back as StockAuditPlanAssortmentRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new StockAuditPlanAssortmentRow(builder); }

            protected override Type GetRowType() { return typeof(StockAuditPlanAssortmentRow); }
        }

        /// <summary>A row of the StockAuditPlanAssortment table.</summary>
        public partial class StockAuditPlanAssortmentRow : DataRow
        {
            /// <summary>
            /// Typed owner table captured at construction, used to reach the cached column objects
            /// for every property below.
            /// </summary>
            private readonly StockAuditPlanAssortmentDataTable _table;

            internal StockAuditPlanAssortmentRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast relies on the builder coming from a StockAuditPlanAssortmentDataTable,
                // which holds because only that table's NewRowFromBuilder constructs this row
                // type.
                _table = (StockAuditPlanAssortmentDataTable)Table;
            }

            public string Division
            {
                // A DBNull value makes this cast throw InvalidCastException, so callers check
                // IsDivisionNull first when the column may be empty. The same holds for every
                // string property of this row.
                get { return (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            /// <summary>
            /// Stores DBNull, the value that IsDivisionNull tests for; Convert.DBNull is the same
            /// object as DBNull.Value.
            /// </summary>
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

            public string BarCode
            {
                get { return (string)this[_table.BarCodeColumn]; }
                set { this[_table.BarCodeColumn] = value; }
            }

            public bool IsBarCodeNull() { return IsNull(_table.BarCodeColumn); }

            public void SetBarCodeNull() { this[_table.BarCodeColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string CAT1
            {
                get { return (string)this[_table.CAT1Column]; }
                set { this[_table.CAT1Column] = value; }
            }

            public bool IsCAT1Null() { return IsNull(_table.CAT1Column); }

            public void SetCAT1Null() { this[_table.CAT1Column] = Convert.DBNull; }

            public string CAT2
            {
                get { return (string)this[_table.CAT2Column]; }
                set { this[_table.CAT2Column] = value; }
            }

            public bool IsCAT2Null() { return IsNull(_table.CAT2Column); }

            public void SetCAT2Null() { this[_table.CAT2Column] = Convert.DBNull; }

            public string CAT3
            {
                get { return (string)this[_table.CAT3Column]; }
                set { this[_table.CAT3Column] = value; }
            }

            public bool IsCAT3Null() { return IsNull(_table.CAT3Column); }

            public void SetCAT3Null() { this[_table.CAT3Column] = Convert.DBNull; }

            public string CAT4
            {
                get { return (string)this[_table.CAT4Column]; }
                set { this[_table.CAT4Column] = value; }
            }

            public bool IsCAT4Null() { return IsNull(_table.CAT4Column); }

            public void SetCAT4Null() { this[_table.CAT4Column] = Convert.DBNull; }

            public string CAT5
            {
                get { return (string)this[_table.CAT5Column]; }
                set { this[_table.CAT5Column] = value; }
            }

            public bool IsCAT5Null() { return IsNull(_table.CAT5Column); }

            public void SetCAT5Null() { this[_table.CAT5Column] = Convert.DBNull; }

            public string CAT6
            {
                get { return (string)this[_table.CAT6Column]; }
                set { this[_table.CAT6Column] = value; }
            }

            public bool IsCAT6Null() { return IsNull(_table.CAT6Column); }

            public void SetCAT6Null() { this[_table.CAT6Column] = Convert.DBNull; }
        }

        /// <summary>The AssortmentList table.</summary>
        [Serializable]
        public partial class AssortmentListDataTable : TypedTableBase<AssortmentListRow>
        {

            /// <summary>
            /// Sets only the table name and adds no columns, so a table built only through this
            /// constructor has an empty schema.
            /// </summary>
            public AssortmentListDataTable()
            {
                TableName = "AssortmentList";
            }

            /// <summary>
            /// Restores the table from serialized data; the base constructor rebuilds whatever
            /// columns were saved.
            /// </summary>
            protected AssortmentListDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because this table caches no column fields; the serialization constructor and
            /// Clone still call it.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public AssortmentListRow this[int index] { get { return (AssortmentListRow)Rows[index]; } }

            public AssortmentListRow NewAssortmentListRow() { return (AssortmentListRow)NewRow(); }

            public void AddAssortmentListRow(AssortmentListRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright, as in the assortment table, instead of marking it Deleted.
            /// </summary>
            public void RemoveAssortmentListRow(AssortmentListRow row) { Rows.Remove(row); }

            /// <summary>
            /// Works as in the assortment table: the base clone copies the schema through
            /// CreateInstance, and InitVars runs afterwards even though it has nothing to rebind.
            /// </summary>
            public override DataTable Clone()
            {
                AssortmentListDataTable clone = (AssortmentListDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AssortmentListDataTable(); }

            /// <summary>
            /// Makes every row of this table an AssortmentListRow, whether it comes from
            /// NewAssortmentListRow or from loading data.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssortmentListRow(builder); }

            protected override Type GetRowType() { return typeof(AssortmentListRow); }
        }

        /// <summary>A row of the AssortmentList table.</summary>
        public partial class AssortmentListRow : DataRow
        {
            /// <summary>
            /// The owning table, cast once from Table. This row exposes no typed properties, so its
            /// values are read through the base DataRow indexers.
            /// </summary>
            private readonly AssortmentListDataTable _table;

            internal AssortmentListRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AssortmentListDataTable)Table;
            }
        }
    }
}
