/*
 * Holds an in-memory DataSet with five typed tables describing configured lists and a user's saved
 * filters: list headers, the fields of each list, saved criteria, filter sets and the filters
 * inside each set. The constructor creates and registers every table. The typed properties fetch
 * each table back from Tables using the same name string the table passed to its base constructor.
 * Each table class is paired with a row class: the table adds its columns in its constructor and
 * hands out rows through New/Add/Remove wrappers, while the row reads and writes columns by name
 * and reports database nulls per column. The tables are linked only by shared id columns such as
 * ListId and SetId, with no relations or keys declared here, so matching rows across tables is
 * left to callers.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace VeldeBex.Types.Lists
{
    /// <summary>
    /// Typed data set of the configured lists (views v_MDList, v_MDListDetail, v_MDListCriteria) and the user's filter sets (v_ListPrefFilter).
    /// </summary>
    public class ListsCollections : DataSet
    {
        /// <summary>
        /// Each table takes its name from its own constructor, and DataSet rejects a second table
        /// with the same name by throwing DuplicateNameException, so a table added here later needs
        /// a distinct name. The properties below find tables by name, so the order of these Add
        /// calls only fixes each table's index in Tables.
        /// </summary>
        public ListsCollections()
        {
            // DataSetName is what DataSet uses as the root element name when it writes or reads
            // XML, so changing it changes serialized output.
            DataSetName = "ListsCollections";
            Tables.Add(new ModuleListDataTable());
            Tables.Add(new ListDetailDataTable());
            Tables.Add(new ModuleListCriteria_DataTable());
            Tables.Add(new FilterSetDataTable());
            Tables.Add(new FilterSetDetailDataTable());
        }

        /// <summary>
        /// The DataTableCollection string indexer returns null for an unknown name and casting null
        /// succeeds, so a name that no longer matches the table's constructor makes this property
        /// return null instead of throwing.
        /// </summary>
        public ModuleListDataTable ModuleList
        {
            get { return (ModuleListDataTable)Tables["ModuleList"]; }
        }

        public ListDetailDataTable ListDetail
        {
            get { return (ListDetailDataTable)Tables["ListDetail"]; }
        }

        /// <summary>
        /// The lookup string ends in a space, exactly like the name passed in
        /// ModuleListCriteria_DataTable's constructor; the two must stay identical character for
        /// character, or this property returns null.
        /// </summary>
        public ModuleListCriteria_DataTable ModuleListCriteria_
        {
            get { return (ModuleListCriteria_DataTable)Tables["ModuleListCriteria "]; }
        }

        public FilterSetDataTable FilterSet
        {
            get { return (FilterSetDataTable)Tables["FilterSet"]; }
        }

        public FilterSetDetailDataTable FilterSetDetail
        {
            get { return (FilterSetDetailDataTable)Tables["FilterSetDetail"]; }
        }

        /// <summary>
        /// List headers (v_MDList).
        /// </summary>
        public class ModuleListDataTable : TypedDataTable<ModuleListRow>
        {
            /// <summary>
            /// The order of the AddColumn calls sets each column's ordinal. Unlike
            /// PolicySettingsDataTable, this constructor calls no SetKey, so nothing in this class
            /// stops two rows from sharing a ListId.
            /// </summary>
            public ModuleListDataTable() : base("ModuleList")
            {
                AddColumn("ListId", typeof(int));
                AddColumn("ListShortCode", typeof(string));
                AddColumn("ListName", typeof(string));
                AddColumn("ViewName", typeof(string));
                AddColumn("Description", typeof(string));
            }

            /// <summary>
            /// Each accessor looks its column up by name on every call and gets null for an unknown
            /// name, so renaming a column in the constructor means renaming it here and in
            /// ModuleListRow too.
            /// </summary>
            public DataColumn ListIdColumn { get { return Columns["ListId"]; } }
            public DataColumn ListShortCodeColumn { get { return Columns["ListShortCode"]; } }
            public DataColumn ListNameColumn { get { return Columns["ListName"]; } }
            public DataColumn ViewNameColumn { get { return Columns["ViewName"]; } }
            public DataColumn DescriptionColumn { get { return Columns["Description"]; } }

            /// <summary>
            /// The wrappers forward to the base class's typed row helpers with the row type fixed
            /// to ModuleListRow, so callers never need to cast.
            /// </summary>
            public ModuleListRow NewModuleListRow() { return NewTypedRow(); }
            public void AddModuleListRow(ModuleListRow row) { AddTypedRow(row); }
            public void RemoveModuleListRow(ModuleListRow row) { RemoveTypedRow(row); }
        }

        public class ModuleListRow : TypedDataRow
        {
            /// <summary>
            /// The constructor is internal and takes the DataRowBuilder that DataTable supplies
            /// while building a row, so code outside this assembly gets rows only through
            /// NewModuleListRow.
            /// </summary>
            internal ModuleListRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Every property reads and writes its column through a name string that must match an
            /// AddColumn name in ModuleListDataTable. The ListId property is an int and cannot hold
            /// null, so test IsListIdNull first when the column may be empty.
            /// </summary>
            public int ListId { get { return Get<int>("ListId"); } set { Set("ListId", value); } }
            public string ListShortCode { get { return Get<string>("ListShortCode"); } set { Set("ListShortCode", value); } }
            public string ListName { get { return Get<string>("ListName"); } set { Set("ListName", value); } }
            public string ViewName { get { return Get<string>("ViewName"); } set { Set("ViewName", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }

            /// <summary>
            /// These null checks and setters exist because a column can hold a database null that
            /// the typed properties cannot express.
            /// </summary>
            public bool IsListIdNull() { return IsNull("ListId"); }
            public void SetListIdNull() { SetNull("ListId"); }
            public bool IsListShortCodeNull() { return IsNull("ListShortCode"); }
            public void SetListShortCodeNull() { SetNull("ListShortCode"); }
            public bool IsListNameNull() { return IsNull("ListName"); }
            public void SetListNameNull() { SetNull("ListName"); }
            public bool IsViewNameNull() { return IsNull("ViewName"); }
            public void SetViewNameNull() { SetNull("ViewName"); }
            public bool IsDescriptionNull() { return IsNull("Description"); }
            public void SetDescriptionNull() { SetNull("Description"); }
        }

        /// <summary>
        /// The fields of a list (v_MDListDetail).
        /// </summary>
        public class ListDetailDataTable : TypedDataTable<ListDetailRow>
        {
            /// <summary>
            /// ListId and ListShortCode both repeat identifying columns of ModuleList, so a field
            /// row can be matched to its list by either one. No key is set, so rows are told apart
            /// only by the ListDetailId values the data brings.
            /// </summary>
            public ListDetailDataTable() : base("ListDetail")
            {
                AddColumn("ListDetailId", typeof(int));
                AddColumn("ListId", typeof(int));
                AddColumn("ListShortCode", typeof(string));
                AddColumn("FieldName", typeof(string));
                AddColumn("DisplayName", typeof(string));
                AddColumn("DataType", typeof(string));
                AddColumn("DisplayFormat", typeof(string));
                AddColumn("DisplayOrder", typeof(int));
                // AllowDisplay, AllowFilter, Mandatory and ShowCheckbox are int columns rather
                // than bool, so callers compare them as numbers.
                AddColumn("AllowDisplay", typeof(int));
                AddColumn("AllowFilter", typeof(int));
                AddColumn("Mandatory", typeof(int));
                AddColumn("ShowCheckbox", typeof(int));
                // SortSequence and SortDirection are kept apart from DisplayOrder, so the order in
                // which columns are shown and the order in which rows are sorted can be set
                // independently.
                AddColumn("SortSequence", typeof(int));
                AddColumn("SortDirection", typeof(string));
                AddColumn("Width", typeof(int));
            }

            /// <summary>
            /// These accessors have the same by-name lookup rule as ModuleListDataTable's: each
            /// must match the AddColumn name above exactly.
            /// </summary>
            public DataColumn ListDetailIdColumn { get { return Columns["ListDetailId"]; } }
            public DataColumn ListIdColumn { get { return Columns["ListId"]; } }
            public DataColumn ListShortCodeColumn { get { return Columns["ListShortCode"]; } }
            public DataColumn FieldNameColumn { get { return Columns["FieldName"]; } }
            public DataColumn DisplayNameColumn { get { return Columns["DisplayName"]; } }
            public DataColumn DataTypeColumn { get { return Columns["DataType"]; } }
            public DataColumn DisplayFormatColumn { get { return Columns["DisplayFormat"]; } }
            public DataColumn DisplayOrderColumn { get { return Columns["DisplayOrder"]; } }
            public DataColumn AllowDisplayColumn { get { return Columns["AllowDisplay"]; } }
            public DataColumn AllowFilterColumn { get { return Columns["AllowFilter"]; } }
            public DataColumn MandatoryColumn { get { return Columns["Mandatory"]; } }
            public DataColumn ShowCheckboxColumn { get { return Columns["ShowCheckbox"]; } }
            public DataColumn SortSequenceColumn { get { return Columns["SortSequence"]; } }
            public DataColumn SortDirectionColumn { get { return Columns["SortDirection"]; } }
            public DataColumn WidthColumn { get { return Columns["Width"]; } }

            /// <summary>
            /// NewListDetailRow, AddListDetailRow and RemoveListDetailRow are thin wrappers over
            /// the base helpers, typed to ListDetailRow.
            /// </summary>
            public ListDetailRow NewListDetailRow() { return NewTypedRow(); }
            public void AddListDetailRow(ListDetailRow row) { AddTypedRow(row); }
            public void RemoveListDetailRow(ListDetailRow row) { RemoveTypedRow(row); }
        }

        public class ListDetailRow : TypedDataRow
        {
            /// <summary>
            /// The constructor is internal for the same reason as in ModuleListRow, so rows are
            /// created only through NewListDetailRow.
            /// </summary>
            internal ListDetailRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The property names match the column names one to one, which keeps the Get/Set
            /// strings easy to check against the table's constructor.
            /// </summary>
            public int ListDetailId { get { return Get<int>("ListDetailId"); } set { Set("ListDetailId", value); } }
            public int ListId { get { return Get<int>("ListId"); } set { Set("ListId", value); } }
            public string ListShortCode { get { return Get<string>("ListShortCode"); } set { Set("ListShortCode", value); } }
            public string FieldName { get { return Get<string>("FieldName"); } set { Set("FieldName", value); } }
            public string DisplayName { get { return Get<string>("DisplayName"); } set { Set("DisplayName", value); } }
            public string DataType { get { return Get<string>("DataType"); } set { Set("DataType", value); } }
            public string DisplayFormat { get { return Get<string>("DisplayFormat"); } set { Set("DisplayFormat", value); } }
            /// <summary>
            /// DisplayOrder, SortSequence and Width are int properties with no null value, so check
            /// the matching Is...Null method before reading them from rows filled by a query.
            /// </summary>
            public int DisplayOrder { get { return Get<int>("DisplayOrder"); } set { Set("DisplayOrder", value); } }
            /// <summary>
            /// The flag properties return the raw int stored in the column; no conversion to bool
            /// happens here.
            /// </summary>
            public int AllowDisplay { get { return Get<int>("AllowDisplay"); } set { Set("AllowDisplay", value); } }
            public int AllowFilter { get { return Get<int>("AllowFilter"); } set { Set("AllowFilter", value); } }
            public int Mandatory { get { return Get<int>("Mandatory"); } set { Set("Mandatory", value); } }
            public int ShowCheckbox { get { return Get<int>("ShowCheckbox"); } set { Set("ShowCheckbox", value); } }
            public int SortSequence { get { return Get<int>("SortSequence"); } set { Set("SortSequence", value); } }
            public string SortDirection { get { return Get<string>("SortDirection"); } set { Set("SortDirection", value); } }
            public int Width { get { return Get<int>("Width"); } set { Set("Width", value); } }

            /// <summary>
            /// There is one null check and one null setter per column, fifteen pairs in all,
            /// mirroring the fifteen AddColumn calls in ListDetailDataTable.
            /// </summary>
            public bool IsListDetailIdNull() { return IsNull("ListDetailId"); }
            public void SetListDetailIdNull() { SetNull("ListDetailId"); }
            public bool IsListIdNull() { return IsNull("ListId"); }
            public void SetListIdNull() { SetNull("ListId"); }
            public bool IsListShortCodeNull() { return IsNull("ListShortCode"); }
            public void SetListShortCodeNull() { SetNull("ListShortCode"); }
            public bool IsFieldNameNull() { return IsNull("FieldName"); }
            public void SetFieldNameNull() { SetNull("FieldName"); }
            public bool IsDisplayNameNull() { return IsNull("DisplayName"); }
            public void SetDisplayNameNull() { SetNull("DisplayName"); }
            public bool IsDataTypeNull() { return IsNull("DataType"); }
            public void SetDataTypeNull() { SetNull("DataType"); }
            public bool IsDisplayFormatNull() { return IsNull("DisplayFormat"); }
            public void SetDisplayFormatNull() { SetNull("DisplayFormat"); }
            public bool IsDisplayOrderNull() { return IsNull("DisplayOrder"); }
            public void SetDisplayOrderNull() { SetNull("DisplayOrder"); }
            public bool IsAllowDisplayNull() { return IsNull("AllowDisplay"); }
            public void SetAllowDisplayNull() { SetNull("AllowDisplay"); }
            public bool IsAllowFilterNull() { return IsNull("AllowFilter"); }
            public void SetAllowFilterNull() { SetNull("AllowFilter"); }
            public bool IsMandatoryNull() { return IsNull("Mandatory"); }
            public void SetMandatoryNull() { SetNull("Mandatory"); }
            public bool IsShowCheckboxNull() { return IsNull("ShowCheckbox"); }
            public void SetShowCheckboxNull() { SetNull("ShowCheckbox"); }
            public bool IsSortSequenceNull() { return IsNull("SortSequence"); }
            public void SetSortSequenceNull() { SetNull("SortSequence"); }
            public bool IsSortDirectionNull() { return IsNull("SortDirection"); }
            public void SetSortDirectionNull() { SetNull("SortDirection"); }
            public bool IsWidthNull() { return IsNull("Width"); }
            public void SetWidthNull() { SetNull("Width"); }
        }

        /// <summary>
        /// Saved criteria of a list (v_MDListCriteria).
        /// </summary>
        public class ModuleListCriteria_DataTable : TypedDataTable<ModuleListCriteria_Row>
        {
            /// <summary>
            /// The name string ends in a space and is the one the ModuleListCriteria_ property uses
            /// to find this table, so the two strings must change together. Here the link to a list
            /// is MDListId, not ListId as in the other tables, so joining criteria to ModuleList
            /// matches MDListId against ListId.
            /// </summary>
            public ModuleListCriteria_DataTable() : base("ModuleListCriteria ")
            {
                AddColumn("Id", typeof(int));
                AddColumn("MDListId", typeof(int));
                AddColumn("ListShortCode", typeof(string));
                AddColumn("CriteriaName", typeof(string));
                // CriteriaQuery is stored as plain string text; nothing in this class parses or
                // checks it.
                AddColumn("CriteriaQuery", typeof(string));
                // IsCurrentFilter is an int column; nothing in this table limits how many rows of
                // one list carry a given value.
                AddColumn("IsCurrentFilter", typeof(int));
            }

            /// <summary>
            /// The accessor names follow the column names, including MDListIdColumn, so the naming
            /// difference from ListId shows up in calling code too.
            /// </summary>
            public DataColumn IdColumn { get { return Columns["Id"]; } }
            public DataColumn MDListIdColumn { get { return Columns["MDListId"]; } }
            public DataColumn ListShortCodeColumn { get { return Columns["ListShortCode"]; } }
            public DataColumn CriteriaNameColumn { get { return Columns["CriteriaName"]; } }
            public DataColumn CriteriaQueryColumn { get { return Columns["CriteriaQuery"]; } }
            public DataColumn IsCurrentFilterColumn { get { return Columns["IsCurrentFilter"]; } }

            /// <summary>
            /// Because the table class name ends in an underscore, these wrappers and the row type
            /// carry the underscore as well.
            /// </summary>
            public ModuleListCriteria_Row NewModuleListCriteria_Row() { return NewTypedRow(); }
            public void AddModuleListCriteria_Row(ModuleListCriteria_Row row) { AddTypedRow(row); }
            public void RemoveModuleListCriteria_Row(ModuleListCriteria_Row row) { RemoveTypedRow(row); }
        }

        public class ModuleListCriteria_Row : TypedDataRow
        {
            /// <summary>
            /// As with the other row types, the internal constructor means rows come only from
            /// NewModuleListCriteria_Row.
            /// </summary>
            internal ModuleListCriteria_Row(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Id, MDListId and IsCurrentFilter are int properties; a null column must be checked
            /// with its Is...Null method before it is read.
            /// </summary>
            public int Id { get { return Get<int>("Id"); } set { Set("Id", value); } }
            public int MDListId { get { return Get<int>("MDListId"); } set { Set("MDListId", value); } }
            public string ListShortCode { get { return Get<string>("ListShortCode"); } set { Set("ListShortCode", value); } }
            public string CriteriaName { get { return Get<string>("CriteriaName"); } set { Set("CriteriaName", value); } }
            public string CriteriaQuery { get { return Get<string>("CriteriaQuery"); } set { Set("CriteriaQuery", value); } }
            public int IsCurrentFilter { get { return Get<int>("IsCurrentFilter"); } set { Set("IsCurrentFilter", value); } }

            /// <summary>
            /// The null check for IsCurrentFilter is named IsIsCurrentFilterNull because the
            /// pattern simply puts Is in front of the column name and Null after it.
            /// </summary>
            public bool IsIdNull() { return IsNull("Id"); }
            public void SetIdNull() { SetNull("Id"); }
            public bool IsMDListIdNull() { return IsNull("MDListId"); }
            public void SetMDListIdNull() { SetNull("MDListId"); }
            public bool IsListShortCodeNull() { return IsNull("ListShortCode"); }
            public void SetListShortCodeNull() { SetNull("ListShortCode"); }
            public bool IsCriteriaNameNull() { return IsNull("CriteriaName"); }
            public void SetCriteriaNameNull() { SetNull("CriteriaName"); }
            public bool IsCriteriaQueryNull() { return IsNull("CriteriaQuery"); }
            public void SetCriteriaQueryNull() { SetNull("CriteriaQuery"); }
            public bool IsIsCurrentFilterNull() { return IsNull("IsCurrentFilter"); }
            public void SetIsCurrentFilterNull() { SetNull("IsCurrentFilter"); }
        }

        /// <summary>
        /// One row per filter set of the list, with the set's filter expression.
        /// </summary>
        public class FilterSetDataTable : TypedDataTable<FilterSetRow>
        {
            /// <summary>
            /// SetId and ListId here are the same values FilterSetDetail rows carry, and matching
            /// them is the only link between the two tables. Each row stores one LogicalOperator
            /// and one FilterExpression string for the whole set.
            /// </summary>
            public FilterSetDataTable() : base("FilterSet")
            {
                AddColumn("SetId", typeof(int));
                AddColumn("ListId", typeof(int));
                AddColumn("LogicalOperator", typeof(string));
                AddColumn("FilterExpression", typeof(string));
            }

            /// <summary>
            /// Each accessor uses the same name string as its AddColumn call above; changing one
            /// without the other makes the accessor return null.
            /// </summary>
            public DataColumn SetIdColumn { get { return Columns["SetId"]; } }
            public DataColumn ListIdColumn { get { return Columns["ListId"]; } }
            public DataColumn LogicalOperatorColumn { get { return Columns["LogicalOperator"]; } }
            public DataColumn FilterExpressionColumn { get { return Columns["FilterExpression"]; } }

            /// <summary>
            /// These wrappers forward to the base helpers typed to FilterSetRow.
            /// </summary>
            public FilterSetRow NewFilterSetRow() { return NewTypedRow(); }
            public void AddFilterSetRow(FilterSetRow row) { AddTypedRow(row); }
            public void RemoveFilterSetRow(FilterSetRow row) { RemoveTypedRow(row); }
        }

        public class FilterSetRow : TypedDataRow
        {
            /// <summary>
            /// The internal constructor receives the builder DataTable passes when it creates a row
            /// through NewFilterSetRow.
            /// </summary>
            internal FilterSetRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// SetId and ListId are ints; a row whose id columns are null must be detected with
            /// IsSetIdNull or IsListIdNull before these properties are read.
            /// </summary>
            public int SetId { get { return Get<int>("SetId"); } set { Set("SetId", value); } }
            public int ListId { get { return Get<int>("ListId"); } set { Set("ListId", value); } }
            /// <summary>
            /// LogicalOperator and FilterExpression are free strings; this class neither checks
            /// their values nor builds the expression.
            /// </summary>
            public string LogicalOperator { get { return Get<string>("LogicalOperator"); } set { Set("LogicalOperator", value); } }
            public string FilterExpression { get { return Get<string>("FilterExpression"); } set { Set("FilterExpression", value); } }

            /// <summary>
            /// These null checks are per column, the same as in the other row types.
            /// </summary>
            public bool IsSetIdNull() { return IsNull("SetId"); }
            public void SetSetIdNull() { SetNull("SetId"); }
            public bool IsListIdNull() { return IsNull("ListId"); }
            public void SetListIdNull() { SetNull("ListId"); }
            public bool IsLogicalOperatorNull() { return IsNull("LogicalOperator"); }
            public void SetLogicalOperatorNull() { SetNull("LogicalOperator"); }
            public bool IsFilterExpressionNull() { return IsNull("FilterExpression"); }
            public void SetFilterExpressionNull() { SetNull("FilterExpression"); }
        }

        /// <summary>
        /// The filters of the filter sets (v_ListPrefFilter).
        /// </summary>
        public class FilterSetDetailDataTable : TypedDataTable<FilterSetDetailRow>
        {
            /// <summary>
            /// A filter row points to its set by SetId and to its list by ListId. ListPrefFilterId
            /// gives each filter its own id, though no key is set on it here.
            /// </summary>
            public FilterSetDetailDataTable() : base("FilterSetDetail")
            {
                AddColumn("ListPrefFilterId", typeof(int));
                AddColumn("ListId", typeof(int));
                AddColumn("SetId", typeof(int));
                // SetJoinOperator and LogicalOperator are separate string columns, and FilterSet
                // has a LogicalOperator column of its own, so a filter row can carry an operator
                // value that differs from its set's.
                AddColumn("SetJoinOperator", typeof(string));
                AddColumn("LogicalOperator", typeof(string));
                AddColumn("FieldName", typeof(string));
                AddColumn("Operator", typeof(string));
                // Expr1 and Expr2 are separate string columns, so a filter can keep two operand
                // strings; nothing here requires Expr2 to be filled.
                AddColumn("Expr1", typeof(string));
                AddColumn("Expr2", typeof(string));
                // DataType is a string column, so the operands above stay strings here whatever
                // type it names.
                AddColumn("DataType", typeof(string));
            }

            /// <summary>
            /// All ten accessors look their columns up by the names added above.
            /// </summary>
            public DataColumn ListPrefFilterIdColumn { get { return Columns["ListPrefFilterId"]; } }
            public DataColumn ListIdColumn { get { return Columns["ListId"]; } }
            public DataColumn SetIdColumn { get { return Columns["SetId"]; } }
            public DataColumn SetJoinOperatorColumn { get { return Columns["SetJoinOperator"]; } }
            public DataColumn LogicalOperatorColumn { get { return Columns["LogicalOperator"]; } }
            public DataColumn FieldNameColumn { get { return Columns["FieldName"]; } }
            public DataColumn OperatorColumn { get { return Columns["Operator"]; } }
            public DataColumn Expr1Column { get { return Columns["Expr1"]; } }
            public DataColumn Expr2Column { get { return Columns["Expr2"]; } }
            public DataColumn DataTypeColumn { get { return Columns["DataType"]; } }

            /// <summary>
            /// These wrappers are typed to FilterSetDetailRow and forward to the base helpers.
            /// </summary>
            public FilterSetDetailRow NewFilterSetDetailRow() { return NewTypedRow(); }
            public void AddFilterSetDetailRow(FilterSetDetailRow row) { AddTypedRow(row); }
            public void RemoveFilterSetDetailRow(FilterSetDetailRow row) { RemoveTypedRow(row); }
        }

        public class FilterSetDetailRow : TypedDataRow
        {
            /// <summary>
            /// The constructor is internal, so outside code gets filter rows only through
            /// NewFilterSetDetailRow.
            /// </summary>
            internal FilterSetDetailRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// ListPrefFilterId, ListId and SetId are the only int properties in this row; all the
            /// others are strings that may come back null.
            /// </summary>
            public int ListPrefFilterId { get { return Get<int>("ListPrefFilterId"); } set { Set("ListPrefFilterId", value); } }
            public int ListId { get { return Get<int>("ListId"); } set { Set("ListId", value); } }
            public int SetId { get { return Get<int>("SetId"); } set { Set("SetId", value); } }
            public string SetJoinOperator { get { return Get<string>("SetJoinOperator"); } set { Set("SetJoinOperator", value); } }
            public string LogicalOperator { get { return Get<string>("LogicalOperator"); } set { Set("LogicalOperator", value); } }
            public string FieldName { get { return Get<string>("FieldName"); } set { Set("FieldName", value); } }
            public string Operator { get { return Get<string>("Operator"); } set { Set("Operator", value); } }
            /// <summary>
            /// Expr1 and Expr2 return the stored text as is, with no conversion by DataType.
            /// </summary>
            public string Expr1 { get { return Get<string>("Expr1"); } set { Set("Expr1", value); } }
            public string Expr2 { get { return Get<string>("Expr2"); } set { Set("Expr2", value); } }
            public string DataType { get { return Get<string>("DataType"); } set { Set("DataType", value); } }

            /// <summary>
            /// Each of the ten columns has its own null check and setter.
            /// </summary>
            public bool IsListPrefFilterIdNull() { return IsNull("ListPrefFilterId"); }
            public void SetListPrefFilterIdNull() { SetNull("ListPrefFilterId"); }
            public bool IsListIdNull() { return IsNull("ListId"); }
            public void SetListIdNull() { SetNull("ListId"); }
            public bool IsSetIdNull() { return IsNull("SetId"); }
            public void SetSetIdNull() { SetNull("SetId"); }
            public bool IsSetJoinOperatorNull() { return IsNull("SetJoinOperator"); }
            public void SetSetJoinOperatorNull() { SetNull("SetJoinOperator"); }
            public bool IsLogicalOperatorNull() { return IsNull("LogicalOperator"); }
            public void SetLogicalOperatorNull() { SetNull("LogicalOperator"); }
            public bool IsFieldNameNull() { return IsNull("FieldName"); }
            public void SetFieldNameNull() { SetNull("FieldName"); }
            public bool IsOperatorNull() { return IsNull("Operator"); }
            public void SetOperatorNull() { SetNull("Operator"); }
            public bool IsExpr1Null() { return IsNull("Expr1"); }
            public void SetExpr1Null() { SetNull("Expr1"); }
            public bool IsExpr2Null() { return IsNull("Expr2"); }
            public void SetExpr2Null() { SetNull("Expr2"); }
            public bool IsDataTypeNull() { return IsNull("DataType"); }
            public void SetDataTypeNull() { SetNull("DataType"); }
        }
    }
}
