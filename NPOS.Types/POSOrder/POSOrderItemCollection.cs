/*
 * Holds one POS order as a typed DataSet with four tables: a POSOrder header, a POSOrderItem table
 * of ordered lines, a CancelledOrderItem table of cancelled lines and an IssuedCreditNoteList
 * table. Each table class creates its columns in its constructor and keeps them in fields. Its row
 * class reads and writes cells through those fields, with a typed property and an IsXNull and
 * SetXNull pair per column. The fields must always refer to the table's live columns, which is why
 * the serialization constructors and Clone call InitVars to look them up again by name. No primary
 * keys or relations are declared, so nothing here ties a line row to its header row.
 */
using System;
using System.Data;

namespace NPOS.Types.POSOrder
{
    /// <summary>
    /// A POS order: header, ordered items, cancelled items and the credit notes issued against it.
    /// </summary>
    [Serializable]
    public partial class POSOrderItemCollection : DataSet
    {
        /// <summary>
        /// Each field is the same table object that sits in Tables. The constructor assigns it once
        /// and the four properties return it, so a collection holds exactly one instance of each
        /// table.
        /// </summary>
        private POSOrderDataTable _tablePOSOrder;
        private POSOrderItemDataTable _tablePOSOrderItem;
        private CancelledOrderItemDataTable _tableCancelledOrderItem;
        private IssuedCreditNoteListDataTable _tableIssuedCreditNoteList;

        public POSOrderItemCollection()
        {
            // DataSetName is the root element name when the collection is written to or read from
            // XML, so changing it changes that format.
            DataSetName = "POSOrderItemCollection";
            // The tables are added in a fixed order: Tables[0] is POSOrder, Tables[1]
            // POSOrderItem, Tables[2] CancelledOrderItem and Tables[3] IssuedCreditNoteList. Code
            // that reaches a table by index depends on this order.
            _tablePOSOrder = new POSOrderDataTable();
            Tables.Add(_tablePOSOrder);
            _tablePOSOrderItem = new POSOrderItemDataTable();
            Tables.Add(_tablePOSOrderItem);
            _tableCancelledOrderItem = new CancelledOrderItemDataTable();
            Tables.Add(_tableCancelledOrderItem);
            _tableIssuedCreditNoteList = new IssuedCreditNoteListDataTable();
            Tables.Add(_tableIssuedCreditNoteList);
        }

        /// <summary>
        /// The property hands out the live table inside this DataSet, so rows added or edited
        /// through it change this collection and show up in GetChanges and XML output.
        /// </summary>
        public POSOrderDataTable POSOrder { get { return _tablePOSOrder; } }

        public POSOrderItemDataTable POSOrderItem { get { return _tablePOSOrderItem; } }

        public CancelledOrderItemDataTable CancelledOrderItem { get { return _tableCancelledOrderItem; } }

        public IssuedCreditNoteListDataTable IssuedCreditNoteList { get { return _tableIssuedCreditNoteList; } }

        public override DataSet Clone()
        {
            // Builds a new collection through the constructor, so the copy has the four tables
            // with their constructor columns and no rows. Columns added at run time to this
            // instance's tables are not carried into the copy.
            return new POSOrderItemCollection();
        }

        /// <summary>The POSOrder table.</summary>
        [Serializable]
        public partial class POSOrderDataTable : TypedTableBase<POSOrderRow>
        {
            /// <summary>
            /// One field per column, assigned in the constructor and reassigned by InitVars.
            /// POSOrderRow reads and writes every cell through these, so each must refer to a
            /// column of this very table.
            /// </summary>
            private DataColumn _columnPosOrderId;
            private DataColumn _columnOrderNo;
            private DataColumn _columnOrderDate;
            private DataColumn _columnRefDocNo;
            private DataColumn _columnRefDocDt;
            private DataColumn _columnCustomerId;
            private DataColumn _columnRemarks;
            private DataColumn _columnHomeDeliveryRequired;
            private DataColumn _columnDueDate;
            private DataColumn _columnStatus;
            private DataColumn _columnUDFSTRING1;
            private DataColumn _columnUDFSTRING2;
            private DataColumn _columnUDFSTRING3;
            private DataColumn _columnUDFSTRING4;
            private DataColumn _columnUDFSTRING5;
            private DataColumn _columnUDFSTRING6;
            private DataColumn _columnUDFSTRING7;
            private DataColumn _columnUDFSTRING8;
            private DataColumn _columnUDFSTRING9;
            private DataColumn _columnUDFSTRING10;
            private DataColumn _columnUDFNUM01;
            private DataColumn _columnUDFNUM02;
            private DataColumn _columnUDFNUM03;
            private DataColumn _columnUDFNUM04;
            private DataColumn _columnUDFNUM05;
            private DataColumn _columnUDFDATE01;
            private DataColumn _columnUDFDATE02;
            private DataColumn _columnUDFDATE03;
            private DataColumn _columnUDFDATE04;
            private DataColumn _columnUDFDATE05;
            private DataColumn _columnCreatedById;
            private DataColumn _columnCreatedBy;
            private DataColumn _columnCreatedOn;
            private DataColumn _columnLastModifiedById;
            private DataColumn _columnLastModifiedBy;
            private DataColumn _columnLastModifiedOn;
            private DataColumn _columnDataVersion;

            public POSOrderDataTable()
            {
                // TableName is the key for Tables["POSOrder"] and the element name for these rows
                // in XML.
                TableName = "POSOrder";
                // The header id column is spelled PosOrderId, while the item and cancelled-item
                // tables spell theirs POSOrderId. InitVars looks each one up by the spelling used
                // in its own constructor.
                _columnPosOrderId = new DataColumn("PosOrderId", typeof(int));
                Columns.Add(_columnPosOrderId);
                _columnOrderNo = new DataColumn("OrderNo", typeof(string));
                Columns.Add(_columnOrderNo);
                // No column sets AllowDBNull to false or a DefaultValue, so every cell may hold
                // DBNull, and a row fresh from NewPOSOrderRow starts with all cells DBNull.
                _columnOrderDate = new DataColumn("OrderDate", typeof(DateTime));
                Columns.Add(_columnOrderDate);
                _columnRefDocNo = new DataColumn("RefDocNo", typeof(string));
                Columns.Add(_columnRefDocNo);
                _columnRefDocDt = new DataColumn("RefDocDt", typeof(DateTime));
                Columns.Add(_columnRefDocDt);
                _columnCustomerId = new DataColumn("CustomerId", typeof(string));
                Columns.Add(_columnCustomerId);
                _columnRemarks = new DataColumn("Remarks", typeof(string));
                Columns.Add(_columnRemarks);
                // HomeDeliveryRequired is the header's only bool column; like the others it starts
                // as DBNull, not false.
                _columnHomeDeliveryRequired = new DataColumn("HomeDeliveryRequired", typeof(bool));
                Columns.Add(_columnHomeDeliveryRequired);
                _columnDueDate = new DataColumn("DueDate", typeof(DateTime));
                Columns.Add(_columnDueDate);
                // Status holds a short code string, not the POSOrderStatus enum. POSOrderInfo maps
                // a code after trimming and upper-casing it, so " c" becomes Processed, "I"
                // Issued, "P" Confirmed and any other value New.
                _columnStatus = new DataColumn("Status", typeof(string));
                Columns.Add(_columnStatus);
                // Ten string, five int and five DateTime user-defined columns follow, in the same
                // order IPOSOrder exposes them as UDF1–UDF10, UDFNUM01–05 and UDFDATE01–05.
                _columnUDFSTRING1 = new DataColumn("UDFSTRING1", typeof(string));
                Columns.Add(_columnUDFSTRING1);
                _columnUDFSTRING2 = new DataColumn("UDFSTRING2", typeof(string));
                Columns.Add(_columnUDFSTRING2);
                _columnUDFSTRING3 = new DataColumn("UDFSTRING3", typeof(string));
                Columns.Add(_columnUDFSTRING3);
                _columnUDFSTRING4 = new DataColumn("UDFSTRING4", typeof(string));
                Columns.Add(_columnUDFSTRING4);
                _columnUDFSTRING5 = new DataColumn("UDFSTRING5", typeof(string));
                Columns.Add(_columnUDFSTRING5);
                _columnUDFSTRING6 = new DataColumn("UDFSTRING6", typeof(string));
                Columns.Add(_columnUDFSTRING6);
                _columnUDFSTRING7 = new DataColumn("UDFSTRING7", typeof(string));
                Columns.Add(_columnUDFSTRING7);
                _columnUDFSTRING8 = new DataColumn("UDFSTRING8", typeof(string));
                Columns.Add(_columnUDFSTRING8);
                _columnUDFSTRING9 = new DataColumn("UDFSTRING9", typeof(string));
                Columns.Add(_columnUDFSTRING9);
                _columnUDFSTRING10 = new DataColumn("UDFSTRING10", typeof(string));
                Columns.Add(_columnUDFSTRING10);
                // The numeric UDF columns are int here, while IPOSOrder exposes them as int?. The
                // null case is carried by the cell's DBNull and read through IsUDFNUM01Null and
                // its siblings, not through the getter.
                _columnUDFNUM01 = new DataColumn("UDFNUM01", typeof(int));
                Columns.Add(_columnUDFNUM01);
                _columnUDFNUM02 = new DataColumn("UDFNUM02", typeof(int));
                Columns.Add(_columnUDFNUM02);
                _columnUDFNUM03 = new DataColumn("UDFNUM03", typeof(int));
                Columns.Add(_columnUDFNUM03);
                _columnUDFNUM04 = new DataColumn("UDFNUM04", typeof(int));
                Columns.Add(_columnUDFNUM04);
                _columnUDFNUM05 = new DataColumn("UDFNUM05", typeof(int));
                Columns.Add(_columnUDFNUM05);
                _columnUDFDATE01 = new DataColumn("UDFDATE01", typeof(DateTime));
                Columns.Add(_columnUDFDATE01);
                _columnUDFDATE02 = new DataColumn("UDFDATE02", typeof(DateTime));
                Columns.Add(_columnUDFDATE02);
                _columnUDFDATE03 = new DataColumn("UDFDATE03", typeof(DateTime));
                Columns.Add(_columnUDFDATE03);
                _columnUDFDATE04 = new DataColumn("UDFDATE04", typeof(DateTime));
                Columns.Add(_columnUDFDATE04);
                _columnUDFDATE05 = new DataColumn("UDFDATE05", typeof(DateTime));
                Columns.Add(_columnUDFDATE05);
                // Each audit value is kept as an id and a name: CreatedById with CreatedBy, and
                // LastModifiedById with LastModifiedBy. IPOSOrderDataAccess.Save takes the ids and
                // dates but has no name parameters.
                _columnCreatedById = new DataColumn("CreatedById", typeof(int));
                Columns.Add(_columnCreatedById);
                _columnCreatedBy = new DataColumn("CreatedBy", typeof(string));
                Columns.Add(_columnCreatedBy);
                _columnCreatedOn = new DataColumn("CreatedOn", typeof(DateTime));
                Columns.Add(_columnCreatedOn);
                _columnLastModifiedById = new DataColumn("LastModifiedById", typeof(int));
                Columns.Add(_columnLastModifiedById);
                _columnLastModifiedBy = new DataColumn("LastModifiedBy", typeof(string));
                Columns.Add(_columnLastModifiedBy);
                _columnLastModifiedOn = new DataColumn("LastModifiedOn", typeof(DateTime));
                Columns.Add(_columnLastModifiedOn);
                // DataVersion is a long, the same type as the dataVersion argument of
                // IPOSOrderDataAccess.Save.
                _columnDataVersion = new DataColumn("DataVersion", typeof(long));
                Columns.Add(_columnDataVersion);
            }

            protected POSOrderDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // base(info, context) restores the columns from the stream without running the
                // public constructor, so every column field is null until InitVars finds it by
                // name.
                InitVars();
            }

            internal void InitVars()
            {
                // DataColumnCollection returns null for a name it doesn't hold instead of
                // throwing. A column name that doesn't match would leave its field null, and the
                // matching row accessor would fail only when first used.
                _columnPosOrderId = Columns["PosOrderId"];
                _columnOrderNo = Columns["OrderNo"];
                _columnOrderDate = Columns["OrderDate"];
                _columnRefDocNo = Columns["RefDocNo"];
                _columnRefDocDt = Columns["RefDocDt"];
                _columnCustomerId = Columns["CustomerId"];
                _columnRemarks = Columns["Remarks"];
                _columnHomeDeliveryRequired = Columns["HomeDeliveryRequired"];
                _columnDueDate = Columns["DueDate"];
                _columnStatus = Columns["Status"];
                _columnUDFSTRING1 = Columns["UDFSTRING1"];
                _columnUDFSTRING2 = Columns["UDFSTRING2"];
                _columnUDFSTRING3 = Columns["UDFSTRING3"];
                _columnUDFSTRING4 = Columns["UDFSTRING4"];
                _columnUDFSTRING5 = Columns["UDFSTRING5"];
                _columnUDFSTRING6 = Columns["UDFSTRING6"];
                _columnUDFSTRING7 = Columns["UDFSTRING7"];
                _columnUDFSTRING8 = Columns["UDFSTRING8"];
                _columnUDFSTRING9 = Columns["UDFSTRING9"];
                _columnUDFSTRING10 = Columns["UDFSTRING10"];
                _columnUDFNUM01 = Columns["UDFNUM01"];
                _columnUDFNUM02 = Columns["UDFNUM02"];
                _columnUDFNUM03 = Columns["UDFNUM03"];
                _columnUDFNUM04 = Columns["UDFNUM04"];
                _columnUDFNUM05 = Columns["UDFNUM05"];
                _columnUDFDATE01 = Columns["UDFDATE01"];
                _columnUDFDATE02 = Columns["UDFDATE02"];
                _columnUDFDATE03 = Columns["UDFDATE03"];
                _columnUDFDATE04 = Columns["UDFDATE04"];
                _columnUDFDATE05 = Columns["UDFDATE05"];
                _columnCreatedById = Columns["CreatedById"];
                _columnCreatedBy = Columns["CreatedBy"];
                _columnCreatedOn = Columns["CreatedOn"];
                _columnLastModifiedById = Columns["LastModifiedById"];
                _columnLastModifiedBy = Columns["LastModifiedBy"];
                _columnLastModifiedOn = Columns["LastModifiedOn"];
                _columnDataVersion = Columns["DataVersion"];
            }

            /// <summary>
            /// These properties expose the column objects, so callers can write
            /// row[table.StatusColumn] or build a DataView sort without repeating column names.
            /// </summary>
            public DataColumn PosOrderIdColumn { get { return _columnPosOrderId; } }
            public DataColumn OrderNoColumn { get { return _columnOrderNo; } }
            public DataColumn OrderDateColumn { get { return _columnOrderDate; } }
            public DataColumn RefDocNoColumn { get { return _columnRefDocNo; } }
            public DataColumn RefDocDtColumn { get { return _columnRefDocDt; } }
            public DataColumn CustomerIdColumn { get { return _columnCustomerId; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }
            public DataColumn HomeDeliveryRequiredColumn { get { return _columnHomeDeliveryRequired; } }
            public DataColumn DueDateColumn { get { return _columnDueDate; } }
            public DataColumn StatusColumn { get { return _columnStatus; } }
            public DataColumn UDFSTRING1Column { get { return _columnUDFSTRING1; } }
            public DataColumn UDFSTRING2Column { get { return _columnUDFSTRING2; } }
            public DataColumn UDFSTRING3Column { get { return _columnUDFSTRING3; } }
            public DataColumn UDFSTRING4Column { get { return _columnUDFSTRING4; } }
            public DataColumn UDFSTRING5Column { get { return _columnUDFSTRING5; } }
            public DataColumn UDFSTRING6Column { get { return _columnUDFSTRING6; } }
            public DataColumn UDFSTRING7Column { get { return _columnUDFSTRING7; } }
            public DataColumn UDFSTRING8Column { get { return _columnUDFSTRING8; } }
            public DataColumn UDFSTRING9Column { get { return _columnUDFSTRING9; } }
            public DataColumn UDFSTRING10Column { get { return _columnUDFSTRING10; } }
            public DataColumn UDFNUM01Column { get { return _columnUDFNUM01; } }
            public DataColumn UDFNUM02Column { get { return _columnUDFNUM02; } }
            public DataColumn UDFNUM03Column { get { return _columnUDFNUM03; } }
            public DataColumn UDFNUM04Column { get { return _columnUDFNUM04; } }
            public DataColumn UDFNUM05Column { get { return _columnUDFNUM05; } }
            public DataColumn UDFDATE01Column { get { return _columnUDFDATE01; } }
            public DataColumn UDFDATE02Column { get { return _columnUDFDATE02; } }
            public DataColumn UDFDATE03Column { get { return _columnUDFDATE03; } }
            public DataColumn UDFDATE04Column { get { return _columnUDFDATE04; } }
            public DataColumn UDFDATE05Column { get { return _columnUDFDATE05; } }
            public DataColumn CreatedByIdColumn { get { return _columnCreatedById; } }
            public DataColumn CreatedByColumn { get { return _columnCreatedBy; } }
            public DataColumn CreatedOnColumn { get { return _columnCreatedOn; } }
            public DataColumn LastModifiedByIdColumn { get { return _columnLastModifiedById; } }
            public DataColumn LastModifiedByColumn { get { return _columnLastModifiedBy; } }
            public DataColumn LastModifiedOnColumn { get { return _columnLastModifiedOn; } }
            public DataColumn DataVersionColumn { get { return _columnDataVersion; } }

            /// <summary>
            /// Equals Rows.Count, which still includes rows marked Deleted until AcceptChanges. A
            /// header that was Delete()d keeps Count at 1.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Valid indexes run from 0 to Count - 1; any other index makes the Rows indexer throw
            /// before the cast runs.
            /// </summary>
            public POSOrderRow this[int index] { get { return (POSOrderRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast always succeeds. The row is
            /// detached and not counted until AddPOSOrderRow puts it in Rows.
            /// </summary>
            public POSOrderRow NewPOSOrderRow() { return (POSOrderRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws ArgumentException for a row that already belongs to this or another
            /// table; an accepted add leaves the row in the Added state.
            /// </summary>
            public void AddPOSOrderRow(POSOrderRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove deletes and accepts in one step. The row leaves the table entirely, and
            /// no Deleted row stays behind for code that compares RowState.
            /// </summary>
            public void RemovePOSOrderRow(POSOrderRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The base Clone creates the copy through CreateInstance and copies the schema.
                // InitVars then rebinds the copy's fields to its own columns, so its rows read the
                // copy's cells rather than columns of this table.
                POSOrderDataTable clone = (POSOrderDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// DataTable calls CreateInstance whenever it needs a new table of this class, as in
            /// base.Clone and Copy, so those copies stay POSOrderDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new POSOrderDataTable(); }

            /// <summary>
            /// Every row this table makes is built here, which is what lets the casts in
            /// NewPOSOrderRow and the indexer succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSOrderRow(builder); }

            /// <summary>
            /// Tells DataTable which row class it holds, so typed row arrays it builds are
            /// POSOrderRow arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(POSOrderRow); }
        }

        /// <summary>A row of the POSOrder table.</summary>
        public partial class POSOrderRow : DataRow
        {
            /// <summary>
            /// Kept so each accessor can reach the typed column fields without casting Table on
            /// every call.
            /// </summary>
            private readonly POSOrderDataTable _table;

            internal POSOrderRow(DataRowBuilder builder)
                : base(builder)
            {
                // The builder has already set Table when this runs, and rows are only made through
                // NewRowFromBuilder, so the cast matches.
                _table = (POSOrderDataTable)Table;
            }

            public int PosOrderId
            {
                // A null cell reads as DBNull, and casting that to int throws
                // InvalidCastException. A new header row read before its id is assigned throws, so
                // call IsPosOrderIdNull first when the id may be absent.
                get { return (int)this[_table.PosOrderIdColumn]; }
                // Setting a cell on an Unchanged row moves it to Modified; an Added or Detached
                // row keeps its state.
                set { this[_table.PosOrderIdColumn] = value; }
            }

            public bool IsPosOrderIdNull() { return IsNull(_table.PosOrderIdColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, so after this call IsPosOrderIdNull returns true and
            /// the getter throws.
            /// </summary>
            public void SetPosOrderIdNull() { this[_table.PosOrderIdColumn] = Convert.DBNull; }

            public string OrderNo
            {
                // Like every string getter here, a DBNull cell throws InvalidCastException on the
                // cast instead of returning null. Test IsOrderNoNull when the number may be
                // absent.
                get { return (string)this[_table.OrderNoColumn]; }
                set { this[_table.OrderNoColumn] = value; }
            }

            public bool IsOrderNoNull() { return IsNull(_table.OrderNoColumn); }

            public void SetOrderNoNull() { this[_table.OrderNoColumn] = Convert.DBNull; }

            public DateTime OrderDate
            {
                // The DateTime comes back exactly as stored; this class does no time-zone
                // conversion or trimming to a date.
                get { return (DateTime)this[_table.OrderDateColumn]; }
                set { this[_table.OrderDateColumn] = value; }
            }

            public bool IsOrderDateNull() { return IsNull(_table.OrderDateColumn); }

            public void SetOrderDateNull() { this[_table.OrderDateColumn] = Convert.DBNull; }

            public string RefDocNo
            {
                get { return (string)this[_table.RefDocNoColumn]; }
                set { this[_table.RefDocNoColumn] = value; }
            }

            public bool IsRefDocNoNull() { return IsNull(_table.RefDocNoColumn); }

            public void SetRefDocNoNull() { this[_table.RefDocNoColumn] = Convert.DBNull; }

            public DateTime RefDocDt
            {
                // RefDocDt is a plain DateTime here, but IPOSOrder exposes RefDocDate as
                // DateTime?. The null case lives in IsRefDocDtNull and SetRefDocDtNull, and Save
                // takes a nullable refDocDate.
                get { return (DateTime)this[_table.RefDocDtColumn]; }
                set { this[_table.RefDocDtColumn] = value; }
            }

            public bool IsRefDocDtNull() { return IsNull(_table.RefDocDtColumn); }

            public void SetRefDocDtNull() { this[_table.RefDocDtColumn] = Convert.DBNull; }

            public string CustomerId
            {
                // CustomerId is a string, the same type IPOSOrder.AssignCustomer and
                // IPOSOrderDataAccess.Save use for it.
                get { return (string)this[_table.CustomerIdColumn]; }
                set { this[_table.CustomerIdColumn] = value; }
            }

            public bool IsCustomerIdNull() { return IsNull(_table.CustomerIdColumn); }

            public void SetCustomerIdNull() { this[_table.CustomerIdColumn] = Convert.DBNull; }

            public string Remarks
            {
                get { return (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }

            public bool HomeDeliveryRequired
            {
                // Reading this on a row where it was never set throws, because a new row holds
                // DBNull here rather than false.
                get { return (bool)this[_table.HomeDeliveryRequiredColumn]; }
                set { this[_table.HomeDeliveryRequiredColumn] = value; }
            }

            public bool IsHomeDeliveryRequiredNull() { return IsNull(_table.HomeDeliveryRequiredColumn); }

            public void SetHomeDeliveryRequiredNull() { this[_table.HomeDeliveryRequiredColumn] = Convert.DBNull; }

            public DateTime DueDate
            {
                // The header DueDate is separate from the DueDate on each POSOrderItem row; Save
                // takes a single nullable dueDate for the header.
                get { return (DateTime)this[_table.DueDateColumn]; }
                set { this[_table.DueDateColumn] = value; }
            }

            public bool IsDueDateNull() { return IsNull(_table.DueDateColumn); }

            public void SetDueDateNull() { this[_table.DueDateColumn] = Convert.DBNull; }

            public string Status
            {
                get { return (string)this[_table.StatusColumn]; }
                set { this[_table.StatusColumn] = value; }
            }

            public bool IsStatusNull() { return IsNull(_table.StatusColumn); }

            public void SetStatusNull() { this[_table.StatusColumn] = Convert.DBNull; }

            public string UDFSTRING1
            {
                // The UDF string columns leave MaxLength at its default of -1, so this setter puts
                // no length limit on the value.
                get { return (string)this[_table.UDFSTRING1Column]; }
                set { this[_table.UDFSTRING1Column] = value; }
            }

            public bool IsUDFSTRING1Null() { return IsNull(_table.UDFSTRING1Column); }

            public void SetUDFSTRING1Null() { this[_table.UDFSTRING1Column] = Convert.DBNull; }

            public string UDFSTRING2
            {
                get { return (string)this[_table.UDFSTRING2Column]; }
                set { this[_table.UDFSTRING2Column] = value; }
            }

            public bool IsUDFSTRING2Null() { return IsNull(_table.UDFSTRING2Column); }

            public void SetUDFSTRING2Null() { this[_table.UDFSTRING2Column] = Convert.DBNull; }

            public string UDFSTRING3
            {
                get { return (string)this[_table.UDFSTRING3Column]; }
                set { this[_table.UDFSTRING3Column] = value; }
            }

            public bool IsUDFSTRING3Null() { return IsNull(_table.UDFSTRING3Column); }

            public void SetUDFSTRING3Null() { this[_table.UDFSTRING3Column] = Convert.DBNull; }

            public string UDFSTRING4
            {
                get { return (string)this[_table.UDFSTRING4Column]; }
                set { this[_table.UDFSTRING4Column] = value; }
            }

            public bool IsUDFSTRING4Null() { return IsNull(_table.UDFSTRING4Column); }

            public void SetUDFSTRING4Null() { this[_table.UDFSTRING4Column] = Convert.DBNull; }

            public string UDFSTRING5
            {
                get { return (string)this[_table.UDFSTRING5Column]; }
                set { this[_table.UDFSTRING5Column] = value; }
            }

            public bool IsUDFSTRING5Null() { return IsNull(_table.UDFSTRING5Column); }

            public void SetUDFSTRING5Null() { this[_table.UDFSTRING5Column] = Convert.DBNull; }

            public string UDFSTRING6
            {
                get { return (string)this[_table.UDFSTRING6Column]; }
                set { this[_table.UDFSTRING6Column] = value; }
            }

            public bool IsUDFSTRING6Null() { return IsNull(_table.UDFSTRING6Column); }

            public void SetUDFSTRING6Null() { this[_table.UDFSTRING6Column] = Convert.DBNull; }

            public string UDFSTRING7
            {
                get { return (string)this[_table.UDFSTRING7Column]; }
                set { this[_table.UDFSTRING7Column] = value; }
            }

            public bool IsUDFSTRING7Null() { return IsNull(_table.UDFSTRING7Column); }

            public void SetUDFSTRING7Null() { this[_table.UDFSTRING7Column] = Convert.DBNull; }

            public string UDFSTRING8
            {
                get { return (string)this[_table.UDFSTRING8Column]; }
                set { this[_table.UDFSTRING8Column] = value; }
            }

            public bool IsUDFSTRING8Null() { return IsNull(_table.UDFSTRING8Column); }

            public void SetUDFSTRING8Null() { this[_table.UDFSTRING8Column] = Convert.DBNull; }

            public string UDFSTRING9
            {
                get { return (string)this[_table.UDFSTRING9Column]; }
                set { this[_table.UDFSTRING9Column] = value; }
            }

            public bool IsUDFSTRING9Null() { return IsNull(_table.UDFSTRING9Column); }

            public void SetUDFSTRING9Null() { this[_table.UDFSTRING9Column] = Convert.DBNull; }

            public string UDFSTRING10
            {
                get { return (string)this[_table.UDFSTRING10Column]; }
                set { this[_table.UDFSTRING10Column] = value; }
            }

            public bool IsUDFSTRING10Null() { return IsNull(_table.UDFSTRING10Column); }

            public void SetUDFSTRING10Null() { this[_table.UDFSTRING10Column] = Convert.DBNull; }

            public int UDFNUM01
            {
                // Reading a UDF number that was never set throws InvalidCastException. To produce
                // an int? such as IPOSOrder.UDFNUM01, test IsUDFNUM01Null and use null when it
                // returns true.
                get { return (int)this[_table.UDFNUM01Column]; }
                set { this[_table.UDFNUM01Column] = value; }
            }

            public bool IsUDFNUM01Null() { return IsNull(_table.UDFNUM01Column); }

            public void SetUDFNUM01Null() { this[_table.UDFNUM01Column] = Convert.DBNull; }

            public int UDFNUM02
            {
                get { return (int)this[_table.UDFNUM02Column]; }
                set { this[_table.UDFNUM02Column] = value; }
            }

            public bool IsUDFNUM02Null() { return IsNull(_table.UDFNUM02Column); }

            public void SetUDFNUM02Null() { this[_table.UDFNUM02Column] = Convert.DBNull; }

            public int UDFNUM03
            {
                get { return (int)this[_table.UDFNUM03Column]; }
                set { this[_table.UDFNUM03Column] = value; }
            }

            public bool IsUDFNUM03Null() { return IsNull(_table.UDFNUM03Column); }

            public void SetUDFNUM03Null() { this[_table.UDFNUM03Column] = Convert.DBNull; }

            public int UDFNUM04
            {
                get { return (int)this[_table.UDFNUM04Column]; }
                set { this[_table.UDFNUM04Column] = value; }
            }

            public bool IsUDFNUM04Null() { return IsNull(_table.UDFNUM04Column); }

            public void SetUDFNUM04Null() { this[_table.UDFNUM04Column] = Convert.DBNull; }

            public int UDFNUM05
            {
                get { return (int)this[_table.UDFNUM05Column]; }
                set { this[_table.UDFNUM05Column] = value; }
            }

            public bool IsUDFNUM05Null() { return IsNull(_table.UDFNUM05Column); }

            public void SetUDFNUM05Null() { this[_table.UDFNUM05Column] = Convert.DBNull; }

            public DateTime UDFDATE01
            {
                // The date UDFs behave like the numeric ones: DBNull throws on read, so
                // IsUDFDATE01Null is the check before producing a DateTime?.
                get { return (DateTime)this[_table.UDFDATE01Column]; }
                set { this[_table.UDFDATE01Column] = value; }
            }

            public bool IsUDFDATE01Null() { return IsNull(_table.UDFDATE01Column); }

            public void SetUDFDATE01Null() { this[_table.UDFDATE01Column] = Convert.DBNull; }

            public DateTime UDFDATE02
            {
                get { return (DateTime)this[_table.UDFDATE02Column]; }
                set { this[_table.UDFDATE02Column] = value; }
            }

            public bool IsUDFDATE02Null() { return IsNull(_table.UDFDATE02Column); }

            public void SetUDFDATE02Null() { this[_table.UDFDATE02Column] = Convert.DBNull; }

            public DateTime UDFDATE03
            {
                get { return (DateTime)this[_table.UDFDATE03Column]; }
                set { this[_table.UDFDATE03Column] = value; }
            }

            public bool IsUDFDATE03Null() { return IsNull(_table.UDFDATE03Column); }

            public void SetUDFDATE03Null() { this[_table.UDFDATE03Column] = Convert.DBNull; }

            public DateTime UDFDATE04
            {
                get { return (DateTime)this[_table.UDFDATE04Column]; }
                set { this[_table.UDFDATE04Column] = value; }
            }

            public bool IsUDFDATE04Null() { return IsNull(_table.UDFDATE04Column); }

            public void SetUDFDATE04Null() { this[_table.UDFDATE04Column] = Convert.DBNull; }

            public DateTime UDFDATE05
            {
                get { return (DateTime)this[_table.UDFDATE05Column]; }
                set { this[_table.UDFDATE05Column] = value; }
            }

            public bool IsUDFDATE05Null() { return IsNull(_table.UDFDATE05Column); }

            public void SetUDFDATE05Null() { this[_table.UDFDATE05Column] = Convert.DBNull; }

            public int CreatedById
            {
                // The getter throws on a null id, so a header row built for a new order needs
                // CreatedById set before anything reads it.
                get { return (int)this[_table.CreatedByIdColumn]; }
                set { this[_table.CreatedByIdColumn] = value; }
            }

            public bool IsCreatedByIdNull() { return IsNull(_table.CreatedByIdColumn); }

            public void SetCreatedByIdNull() { this[_table.CreatedByIdColumn] = Convert.DBNull; }

            public string CreatedBy
            {
                get { return (string)this[_table.CreatedByColumn]; }
                set { this[_table.CreatedByColumn] = value; }
            }

            public bool IsCreatedByNull() { return IsNull(_table.CreatedByColumn); }

            public void SetCreatedByNull() { this[_table.CreatedByColumn] = Convert.DBNull; }

            public DateTime CreatedOn
            {
                get { return (DateTime)this[_table.CreatedOnColumn]; }
                set { this[_table.CreatedOnColumn] = value; }
            }

            public bool IsCreatedOnNull() { return IsNull(_table.CreatedOnColumn); }

            public void SetCreatedOnNull() { this[_table.CreatedOnColumn] = Convert.DBNull; }

            public int LastModifiedById
            {
                get { return (int)this[_table.LastModifiedByIdColumn]; }
                set { this[_table.LastModifiedByIdColumn] = value; }
            }

            public bool IsLastModifiedByIdNull() { return IsNull(_table.LastModifiedByIdColumn); }

            public void SetLastModifiedByIdNull() { this[_table.LastModifiedByIdColumn] = Convert.DBNull; }

            public string LastModifiedBy
            {
                get { return (string)this[_table.LastModifiedByColumn]; }
                set { this[_table.LastModifiedByColumn] = value; }
            }

            public bool IsLastModifiedByNull() { return IsNull(_table.LastModifiedByColumn); }

            public void SetLastModifiedByNull() { this[_table.LastModifiedByColumn] = Convert.DBNull; }

            public DateTime LastModifiedOn
            {
                get { return (DateTime)this[_table.LastModifiedOnColumn]; }
                set { this[_table.LastModifiedOnColumn] = value; }
            }

            public bool IsLastModifiedOnNull() { return IsNull(_table.LastModifiedOnColumn); }

            public void SetLastModifiedOnNull() { this[_table.LastModifiedOnColumn] = Convert.DBNull; }

            public long DataVersion
            {
                // On a new row this cell is DBNull and the getter throws, so check
                // IsDataVersionNull before passing a value to Save's long dataVersion.
                get { return (long)this[_table.DataVersionColumn]; }
                set { this[_table.DataVersionColumn] = value; }
            }

            public bool IsDataVersionNull() { return IsNull(_table.DataVersionColumn); }

            public void SetDataVersionNull() { this[_table.DataVersionColumn] = Convert.DBNull; }
        }

        /// <summary>The POSOrderItem table.</summary>
        [Serializable]
        public partial class POSOrderItemDataTable : TypedTableBase<POSOrderItemRow>
        {
            /// <summary>
            /// The ordered-line table keeps one field per column like the header table.
            /// CancelledOrderItemDataTable repeats the first twenty-three of these columns and has
            /// Reason where this table has NetOrderValue.
            /// </summary>
            private DataColumn _columnPOSOrderId;
            private DataColumn _columnPOSOrderItemId;
            private DataColumn _columnItemId;
            private DataColumn _columnBarcode;
            private DataColumn _columnItemName;
            private DataColumn _columnQty;
            private DataColumn _columnSaleFactor;
            private DataColumn _columnRate;
            private DataColumn _columnAmount;
            private DataColumn _columnDueDate;
            private DataColumn _columnRemarks;
            private DataColumn _columnSalespersonId;
            private DataColumn _columnSalespersonName;
            private DataColumn _columnSaved;
            private DataColumn _columnDeliveredQty;
            private DataColumn _columnCancelledQty;
            private DataColumn _columnPendingQty;
            private DataColumn _columnCancelQty;
            private DataColumn _columnCancelValue;
            private DataColumn _columnPriceChangeLimit;
            private DataColumn _columnMultiPriceActionInPOS;
            private DataColumn _columnCancelledBy;
            private DataColumn _columnCancelledOn;
            private DataColumn _columnNetOrderValue;

            public POSOrderItemDataTable()
            {
                // TableName is the key for Tables["POSOrderItem"]; the IPOSOrder property that
                // exposes this type is called POSOrderItems.
                TableName = "POSOrderItem";
                // POSOrderId ties a line to its header by value only; no foreign key or
                // DataRelation to the POSOrder table is created.
                _columnPOSOrderId = new DataColumn("POSOrderId", typeof(int));
                Columns.Add(_columnPOSOrderId);
                // POSOrderItemId is an int, the same type as the orderItemId that
                // IPOSOrder.AssignSalesperson takes.
                _columnPOSOrderItemId = new DataColumn("POSOrderItemId", typeof(int));
                Columns.Add(_columnPOSOrderItemId);
                // ItemId and Barcode are both strings: IPOSOrder finds and updates lines by
                // barcode and removes them by item id, so both columns are needed to match its
                // calls.
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                // Quantity, factor, rate and amount columns are all decimal, the type of the
                // quantity and rate arguments of IPOSOrder.AddItem, UpdateQuantity and
                // AssignMultiPriceRate.
                _columnQty = new DataColumn("Qty", typeof(decimal));
                Columns.Add(_columnQty);
                _columnSaleFactor = new DataColumn("SaleFactor", typeof(decimal));
                Columns.Add(_columnSaleFactor);
                _columnRate = new DataColumn("Rate", typeof(decimal));
                Columns.Add(_columnRate);
                _columnAmount = new DataColumn("Amount", typeof(decimal));
                Columns.Add(_columnAmount);
                // Each line carries its own DueDate, apart from the header's; IPOSOrderModelItem
                // exposes it as a DateTime.
                _columnDueDate = new DataColumn("DueDate", typeof(DateTime));
                Columns.Add(_columnDueDate);
                _columnRemarks = new DataColumn("Remarks", typeof(string));
                Columns.Add(_columnRemarks);
                // SalespersonId and SalespersonName are stored side by side, matching the id and
                // name pair that AssignSalesperson and AssignSalespersonToAll take.
                _columnSalespersonId = new DataColumn("SalespersonId", typeof(int));
                Columns.Add(_columnSalespersonId);
                _columnSalespersonName = new DataColumn("SalespersonName", typeof(string));
                Columns.Add(_columnSalespersonName);
                // Saved is an int column, not a bool, so any integer can be stored in it; this
                // class gives no meaning to its values.
                _columnSaved = new DataColumn("Saved", typeof(int));
                Columns.Add(_columnSaved);
                // DeliveredQty, CancelledQty and PendingQty are plain stored columns with no
                // Expression set. Nothing in this table derives one from another, so each keeps
                // whatever was loaded or assigned.
                _columnDeliveredQty = new DataColumn("DeliveredQty", typeof(decimal));
                Columns.Add(_columnDeliveredQty);
                _columnCancelledQty = new DataColumn("CancelledQty", typeof(decimal));
                Columns.Add(_columnCancelledQty);
                _columnPendingQty = new DataColumn("PendingQty", typeof(decimal));
                Columns.Add(_columnPendingQty);
                // CancelQty and CancelValue sit beside CancelledQty; IPOSOrderCancelledItem
                // exposes CancelQty as an editable value.
                _columnCancelQty = new DataColumn("CancelQty", typeof(decimal));
                Columns.Add(_columnCancelQty);
                _columnCancelValue = new DataColumn("CancelValue", typeof(decimal));
                Columns.Add(_columnCancelValue);
                // PriceChangeLimit is a decimal per line, the type of the priceChangeLimit
                // argument of IPOSOrder.IsChangedItemRateValid.
                _columnPriceChangeLimit = new DataColumn("PriceChangeLimit", typeof(decimal));
                Columns.Add(_columnPriceChangeLimit);
                // MultiPriceActionInPOS is a free string; the column puts no constraint on which
                // values it holds.
                _columnMultiPriceActionInPOS = new DataColumn("MultiPriceActionInPOS", typeof(string));
                Columns.Add(_columnMultiPriceActionInPOS);
                _columnCancelledBy = new DataColumn("CancelledBy", typeof(string));
                Columns.Add(_columnCancelledBy);
                // CancelledBy is stored as a name string, not an id, next to the CancelledOn date.
                _columnCancelledOn = new DataColumn("CancelledOn", typeof(DateTime));
                Columns.Add(_columnCancelledOn);
                // POSOrderInfo reads a column with this name from the GetPOSOrders result as
                // MaximumDepositAllowed, and uses 0 when that result has no such column.
                _columnNetOrderValue = new DataColumn("NetOrderValue", typeof(decimal));
                Columns.Add(_columnNetOrderValue);
            }

            protected POSOrderItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // As with the header table, the stream supplies the columns and InitVars binds the
                // twenty-four fields to them.
                InitVars();
            }

            internal void InitVars()
            {
                // Each name here must name the same column as the constructor. If one place is
                // renamed and the other isn't, the field is left null after deserialization or
                // Clone.
                _columnPOSOrderId = Columns["POSOrderId"];
                _columnPOSOrderItemId = Columns["POSOrderItemId"];
                _columnItemId = Columns["ItemId"];
                _columnBarcode = Columns["Barcode"];
                _columnItemName = Columns["ItemName"];
                _columnQty = Columns["Qty"];
                _columnSaleFactor = Columns["SaleFactor"];
                _columnRate = Columns["Rate"];
                _columnAmount = Columns["Amount"];
                _columnDueDate = Columns["DueDate"];
                _columnRemarks = Columns["Remarks"];
                _columnSalespersonId = Columns["SalespersonId"];
                _columnSalespersonName = Columns["SalespersonName"];
                _columnSaved = Columns["Saved"];
                _columnDeliveredQty = Columns["DeliveredQty"];
                _columnCancelledQty = Columns["CancelledQty"];
                _columnPendingQty = Columns["PendingQty"];
                _columnCancelQty = Columns["CancelQty"];
                _columnCancelValue = Columns["CancelValue"];
                _columnPriceChangeLimit = Columns["PriceChangeLimit"];
                _columnMultiPriceActionInPOS = Columns["MultiPriceActionInPOS"];
                _columnCancelledBy = Columns["CancelledBy"];
                _columnCancelledOn = Columns["CancelledOn"];
                _columnNetOrderValue = Columns["NetOrderValue"];
            }

            /// <summary>
            /// Column objects for the ordered-line columns, for use with the row indexer or a
            /// DataView instead of names.
            /// </summary>
            public DataColumn POSOrderIdColumn { get { return _columnPOSOrderId; } }
            public DataColumn POSOrderItemIdColumn { get { return _columnPOSOrderItemId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn QtyColumn { get { return _columnQty; } }
            public DataColumn SaleFactorColumn { get { return _columnSaleFactor; } }
            public DataColumn RateColumn { get { return _columnRate; } }
            public DataColumn AmountColumn { get { return _columnAmount; } }
            public DataColumn DueDateColumn { get { return _columnDueDate; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }
            public DataColumn SalespersonIdColumn { get { return _columnSalespersonId; } }
            public DataColumn SalespersonNameColumn { get { return _columnSalespersonName; } }
            public DataColumn SavedColumn { get { return _columnSaved; } }
            public DataColumn DeliveredQtyColumn { get { return _columnDeliveredQty; } }
            public DataColumn CancelledQtyColumn { get { return _columnCancelledQty; } }
            public DataColumn PendingQtyColumn { get { return _columnPendingQty; } }
            public DataColumn CancelQtyColumn { get { return _columnCancelQty; } }
            public DataColumn CancelValueColumn { get { return _columnCancelValue; } }
            public DataColumn PriceChangeLimitColumn { get { return _columnPriceChangeLimit; } }
            public DataColumn MultiPriceActionInPOSColumn { get { return _columnMultiPriceActionInPOS; } }
            public DataColumn CancelledByColumn { get { return _columnCancelledBy; } }
            public DataColumn CancelledOnColumn { get { return _columnCancelledOn; } }
            public DataColumn NetOrderValueColumn { get { return _columnNetOrderValue; } }

            /// <summary>
            /// Counts Deleted rows that are not yet accepted as well. A loop over 0 to Count - 1
            /// that reads Qty must skip rows whose RowState is Deleted, since reading their cells
            /// throws DeletedRowInaccessibleException.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Valid indexes run from 0 to Count - 1, in the order the rows were added or loaded.
            /// </summary>
            public POSOrderItemRow this[int index] { get { return (POSOrderItemRow)Rows[index]; } }

            /// <summary>
            /// The new line is detached and every cell is DBNull until it is filled in and passed
            /// to AddPOSOrderItemRow.
            /// </summary>
            public POSOrderItemRow NewPOSOrderItemRow() { return (POSOrderItemRow)NewRow(); }

            /// <summary>
            /// The row must come from NewPOSOrderItemRow on this same table. A row from another
            /// table, even one of the same class, makes Rows.Add throw ArgumentException.
            /// </summary>
            public void AddPOSOrderItemRow(POSOrderItemRow row) { Rows.Add(row); }

            /// <summary>
            /// As with the header, Rows.Remove drops the line outright instead of leaving a Deleted
            /// row, so code that later collects deletions by RowState will not see it.
            /// </summary>
            public void RemovePOSOrderItemRow(POSOrderItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // InitVars rebinds the copy's twenty-four fields after base.Clone has copied the
                // schema into the instance from CreateInstance.
                POSOrderItemDataTable clone = (POSOrderItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Used by base.Clone and Copy, so copies of the line table stay POSOrderItemDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new POSOrderItemDataTable(); }

            /// <summary>
            /// Every line row is built here, so each row in this table can be cast to
            /// POSOrderItemRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSOrderItemRow(builder); }

            /// <summary>
            /// Reports POSOrderItemRow as the row class, so row arrays DataTable builds for this
            /// table are typed.
            /// </summary>
            protected override Type GetRowType() { return typeof(POSOrderItemRow); }
        }

        /// <summary>A row of the POSOrderItem table.</summary>
        public partial class POSOrderItemRow : DataRow
        {
            /// <summary>
            /// Cached so the accessors can reach the typed column fields without recasting Table.
            /// </summary>
            private readonly POSOrderItemDataTable _table;

            internal POSOrderItemRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is set by the builder before this runs, and NewRowFromBuilder is the only
                // place these rows are made.
                _table = (POSOrderItemDataTable)Table;
            }

            public int POSOrderId
            {
                // Throws InvalidCastException on a DBNull cell, so a line not yet attached to a
                // saved order needs IsPOSOrderIdNull checked before reading.
                get { return (int)this[_table.POSOrderIdColumn]; }
                set { this[_table.POSOrderIdColumn] = value; }
            }

            public bool IsPOSOrderIdNull() { return IsNull(_table.POSOrderIdColumn); }

            /// <summary>
            /// Stores DBNull.Value, after which IsPOSOrderIdNull returns true.
            /// </summary>
            public void SetPOSOrderIdNull() { this[_table.POSOrderIdColumn] = Convert.DBNull; }

            public int POSOrderItemId
            {
                get { return (int)this[_table.POSOrderItemIdColumn]; }
                set { this[_table.POSOrderItemIdColumn] = value; }
            }

            public bool IsPOSOrderItemIdNull() { return IsNull(_table.POSOrderItemIdColumn); }

            public void SetPOSOrderItemIdNull() { this[_table.POSOrderItemIdColumn] = Convert.DBNull; }

            public string ItemId
            {
                // A DBNull ItemId throws on the cast to string rather than returning null.
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string Barcode
            {
                // A DBNull Barcode throws on read, so code that matches lines by barcode should
                // test IsBarcodeNull on each row first.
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

            public decimal Qty
            {
                // A line added without a quantity throws on read. Assigning 2.5m stores 2.5
                // exactly, since decimal holds it without binary rounding.
                get { return (decimal)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }

            public decimal SaleFactor
            {
                get { return (decimal)this[_table.SaleFactorColumn]; }
                set { this[_table.SaleFactorColumn] = value; }
            }

            public bool IsSaleFactorNull() { return IsNull(_table.SaleFactorColumn); }

            public void SetSaleFactorNull() { this[_table.SaleFactorColumn] = Convert.DBNull; }

            public decimal Rate
            {
                // Rate is decimal, so a rate such as 199.99 round-trips without rounding error.
                get { return (decimal)this[_table.RateColumn]; }
                set { this[_table.RateColumn] = value; }
            }

            public bool IsRateNull() { return IsNull(_table.RateColumn); }

            public void SetRateNull() { this[_table.RateColumn] = Convert.DBNull; }

            public decimal Amount
            {
                // Amount is a stored cell and is not recomputed here when Qty or Rate changes.
                get { return (decimal)this[_table.AmountColumn]; }
                set { this[_table.AmountColumn] = value; }
            }

            public bool IsAmountNull() { return IsNull(_table.AmountColumn); }

            public void SetAmountNull() { this[_table.AmountColumn] = Convert.DBNull; }

            public DateTime DueDate
            {
                // Throws on a line with no due date; IsDueDateNull tells the two cases apart.
                get { return (DateTime)this[_table.DueDateColumn]; }
                set { this[_table.DueDateColumn] = value; }
            }

            public bool IsDueDateNull() { return IsNull(_table.DueDateColumn); }

            public void SetDueDateNull() { this[_table.DueDateColumn] = Convert.DBNull; }

            public string Remarks
            {
                get { return (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }

            public int SalespersonId
            {
                // A line with no salesperson holds DBNull here, and reading it throws instead of
                // returning 0.
                get { return (int)this[_table.SalespersonIdColumn]; }
                set { this[_table.SalespersonIdColumn] = value; }
            }

            public bool IsSalespersonIdNull() { return IsNull(_table.SalespersonIdColumn); }

            public void SetSalespersonIdNull() { this[_table.SalespersonIdColumn] = Convert.DBNull; }

            public string SalespersonName
            {
                get { return (string)this[_table.SalespersonNameColumn]; }
                set { this[_table.SalespersonNameColumn] = value; }
            }

            public bool IsSalespersonNameNull() { return IsNull(_table.SalespersonNameColumn); }

            public void SetSalespersonNameNull() { this[_table.SalespersonNameColumn] = Convert.DBNull; }

            public int Saved
            {
                // Throws on DBNull like the other int columns; IsSavedNull is the check.
                get { return (int)this[_table.SavedColumn]; }
                set { this[_table.SavedColumn] = value; }
            }

            public bool IsSavedNull() { return IsNull(_table.SavedColumn); }

            public void SetSavedNull() { this[_table.SavedColumn] = Convert.DBNull; }

            public decimal DeliveredQty
            {
                // The delivered, cancelled and pending quantities each need their own null check,
                // since a DBNull in any of them throws on read.
                get { return (decimal)this[_table.DeliveredQtyColumn]; }
                set { this[_table.DeliveredQtyColumn] = value; }
            }

            public bool IsDeliveredQtyNull() { return IsNull(_table.DeliveredQtyColumn); }

            public void SetDeliveredQtyNull() { this[_table.DeliveredQtyColumn] = Convert.DBNull; }

            public decimal CancelledQty
            {
                get { return (decimal)this[_table.CancelledQtyColumn]; }
                set { this[_table.CancelledQtyColumn] = value; }
            }

            public bool IsCancelledQtyNull() { return IsNull(_table.CancelledQtyColumn); }

            public void SetCancelledQtyNull() { this[_table.CancelledQtyColumn] = Convert.DBNull; }

            public decimal PendingQty
            {
                get { return (decimal)this[_table.PendingQtyColumn]; }
                set { this[_table.PendingQtyColumn] = value; }
            }

            public bool IsPendingQtyNull() { return IsNull(_table.PendingQtyColumn); }

            public void SetPendingQtyNull() { this[_table.PendingQtyColumn] = Convert.DBNull; }

            public decimal CancelQty
            {
                get { return (decimal)this[_table.CancelQtyColumn]; }
                set { this[_table.CancelQtyColumn] = value; }
            }

            public bool IsCancelQtyNull() { return IsNull(_table.CancelQtyColumn); }

            public void SetCancelQtyNull() { this[_table.CancelQtyColumn] = Convert.DBNull; }

            public decimal CancelValue
            {
                get { return (decimal)this[_table.CancelValueColumn]; }
                set { this[_table.CancelValueColumn] = value; }
            }

            public bool IsCancelValueNull() { return IsNull(_table.CancelValueColumn); }

            public void SetCancelValueNull() { this[_table.CancelValueColumn] = Convert.DBNull; }

            public decimal PriceChangeLimit
            {
                // Reading a limit that was never loaded throws, so IsPriceChangeLimitNull should
                // be tested before passing the value to IsChangedItemRateValid.
                get { return (decimal)this[_table.PriceChangeLimitColumn]; }
                set { this[_table.PriceChangeLimitColumn] = value; }
            }

            public bool IsPriceChangeLimitNull() { return IsNull(_table.PriceChangeLimitColumn); }

            public void SetPriceChangeLimitNull() { this[_table.PriceChangeLimitColumn] = Convert.DBNull; }

            public string MultiPriceActionInPOS
            {
                // A DBNull action throws on the cast to string.
                get { return (string)this[_table.MultiPriceActionInPOSColumn]; }
                set { this[_table.MultiPriceActionInPOSColumn] = value; }
            }

            public bool IsMultiPriceActionInPOSNull() { return IsNull(_table.MultiPriceActionInPOSColumn); }

            public void SetMultiPriceActionInPOSNull() { this[_table.MultiPriceActionInPOSColumn] = Convert.DBNull; }

            public string CancelledBy
            {
                get { return (string)this[_table.CancelledByColumn]; }
                set { this[_table.CancelledByColumn] = value; }
            }

            public bool IsCancelledByNull() { return IsNull(_table.CancelledByColumn); }

            public void SetCancelledByNull() { this[_table.CancelledByColumn] = Convert.DBNull; }

            public DateTime CancelledOn
            {
                // A line that was never cancelled would normally hold DBNull here, and reading it
                // throws; test IsCancelledOnNull.
                get { return (DateTime)this[_table.CancelledOnColumn]; }
                set { this[_table.CancelledOnColumn] = value; }
            }

            public bool IsCancelledOnNull() { return IsNull(_table.CancelledOnColumn); }

            public void SetCancelledOnNull() { this[_table.CancelledOnColumn] = Convert.DBNull; }

            public decimal NetOrderValue
            {
                // NetOrderValue is a decimal per line row, read as it was stored.
                get { return (decimal)this[_table.NetOrderValueColumn]; }
                set { this[_table.NetOrderValueColumn] = value; }
            }

            public bool IsNetOrderValueNull() { return IsNull(_table.NetOrderValueColumn); }

            /// <summary>
            /// After this call IsNetOrderValueNull returns true and the getter throws.
            /// </summary>
            public void SetNetOrderValueNull() { this[_table.NetOrderValueColumn] = Convert.DBNull; }
        }

        /// <summary>The CancelledOrderItem table.</summary>
        [Serializable]
        public partial class CancelledOrderItemDataTable : TypedTableBase<CancelledOrderItemRow>
        {
            /// <summary>
            /// The cancelled-line table mirrors the ordered-line table's first twenty-three columns
            /// and adds Reason. The same column names are used, so a value can be copied between
            /// the two tables column by column.
            /// </summary>
            private DataColumn _columnPOSOrderId;
            private DataColumn _columnPOSOrderItemId;
            private DataColumn _columnItemId;
            private DataColumn _columnBarcode;
            private DataColumn _columnItemName;
            private DataColumn _columnQty;
            private DataColumn _columnSaleFactor;
            private DataColumn _columnRate;
            private DataColumn _columnAmount;
            private DataColumn _columnDueDate;
            private DataColumn _columnRemarks;
            private DataColumn _columnSalespersonId;
            private DataColumn _columnSalespersonName;
            private DataColumn _columnSaved;
            private DataColumn _columnDeliveredQty;
            private DataColumn _columnCancelledQty;
            private DataColumn _columnPendingQty;
            private DataColumn _columnCancelQty;
            private DataColumn _columnCancelValue;
            private DataColumn _columnPriceChangeLimit;
            private DataColumn _columnMultiPriceActionInPOS;
            private DataColumn _columnCancelledBy;
            private DataColumn _columnCancelledOn;
            private DataColumn _columnReason;

            public CancelledOrderItemDataTable()
            {
                // TableName is the key for Tables["CancelledOrderItem"]; IPOSOrder exposes this
                // type as CancelledOrderItems.
                TableName = "CancelledOrderItem";
                _columnPOSOrderId = new DataColumn("POSOrderId", typeof(int));
                Columns.Add(_columnPOSOrderId);
                _columnPOSOrderItemId = new DataColumn("POSOrderItemId", typeof(int));
                Columns.Add(_columnPOSOrderItemId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnQty = new DataColumn("Qty", typeof(decimal));
                Columns.Add(_columnQty);
                _columnSaleFactor = new DataColumn("SaleFactor", typeof(decimal));
                Columns.Add(_columnSaleFactor);
                _columnRate = new DataColumn("Rate", typeof(decimal));
                Columns.Add(_columnRate);
                _columnAmount = new DataColumn("Amount", typeof(decimal));
                Columns.Add(_columnAmount);
                _columnDueDate = new DataColumn("DueDate", typeof(DateTime));
                Columns.Add(_columnDueDate);
                _columnRemarks = new DataColumn("Remarks", typeof(string));
                Columns.Add(_columnRemarks);
                _columnSalespersonId = new DataColumn("SalespersonId", typeof(int));
                Columns.Add(_columnSalespersonId);
                _columnSalespersonName = new DataColumn("SalespersonName", typeof(string));
                Columns.Add(_columnSalespersonName);
                _columnSaved = new DataColumn("Saved", typeof(int));
                Columns.Add(_columnSaved);
                _columnDeliveredQty = new DataColumn("DeliveredQty", typeof(decimal));
                Columns.Add(_columnDeliveredQty);
                _columnCancelledQty = new DataColumn("CancelledQty", typeof(decimal));
                Columns.Add(_columnCancelledQty);
                _columnPendingQty = new DataColumn("PendingQty", typeof(decimal));
                Columns.Add(_columnPendingQty);
                _columnCancelQty = new DataColumn("CancelQty", typeof(decimal));
                Columns.Add(_columnCancelQty);
                _columnCancelValue = new DataColumn("CancelValue", typeof(decimal));
                Columns.Add(_columnCancelValue);
                _columnPriceChangeLimit = new DataColumn("PriceChangeLimit", typeof(decimal));
                Columns.Add(_columnPriceChangeLimit);
                _columnMultiPriceActionInPOS = new DataColumn("MultiPriceActionInPOS", typeof(string));
                Columns.Add(_columnMultiPriceActionInPOS);
                _columnCancelledBy = new DataColumn("CancelledBy", typeof(string));
                Columns.Add(_columnCancelledBy);
                _columnCancelledOn = new DataColumn("CancelledOn", typeof(DateTime));
                Columns.Add(_columnCancelledOn);
                // Reason is the only column this table has that POSOrderItem lacks;
                // IPOSOrder.AssignReason takes a DataRow and a reason string.
                _columnReason = new DataColumn("Reason", typeof(string));
                Columns.Add(_columnReason);
            }

            protected CancelledOrderItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream supplies the twenty-four columns, and InitVars binds the fields,
                // Reason included.
                InitVars();
            }

            internal void InitVars()
            {
                // Uses the same spellings as the constructor; a name it cannot find leaves that
                // field null.
                _columnPOSOrderId = Columns["POSOrderId"];
                _columnPOSOrderItemId = Columns["POSOrderItemId"];
                _columnItemId = Columns["ItemId"];
                _columnBarcode = Columns["Barcode"];
                _columnItemName = Columns["ItemName"];
                _columnQty = Columns["Qty"];
                _columnSaleFactor = Columns["SaleFactor"];
                _columnRate = Columns["Rate"];
                _columnAmount = Columns["Amount"];
                _columnDueDate = Columns["DueDate"];
                _columnRemarks = Columns["Remarks"];
                _columnSalespersonId = Columns["SalespersonId"];
                _columnSalespersonName = Columns["SalespersonName"];
                _columnSaved = Columns["Saved"];
                _columnDeliveredQty = Columns["DeliveredQty"];
                _columnCancelledQty = Columns["CancelledQty"];
                _columnPendingQty = Columns["PendingQty"];
                _columnCancelQty = Columns["CancelQty"];
                _columnCancelValue = Columns["CancelValue"];
                _columnPriceChangeLimit = Columns["PriceChangeLimit"];
                _columnMultiPriceActionInPOS = Columns["MultiPriceActionInPOS"];
                _columnCancelledBy = Columns["CancelledBy"];
                _columnCancelledOn = Columns["CancelledOn"];
                _columnReason = Columns["Reason"];
            }

            public DataColumn POSOrderIdColumn { get { return _columnPOSOrderId; } }
            public DataColumn POSOrderItemIdColumn { get { return _columnPOSOrderItemId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn QtyColumn { get { return _columnQty; } }
            public DataColumn SaleFactorColumn { get { return _columnSaleFactor; } }
            public DataColumn RateColumn { get { return _columnRate; } }
            public DataColumn AmountColumn { get { return _columnAmount; } }
            public DataColumn DueDateColumn { get { return _columnDueDate; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }
            public DataColumn SalespersonIdColumn { get { return _columnSalespersonId; } }
            public DataColumn SalespersonNameColumn { get { return _columnSalespersonName; } }
            public DataColumn SavedColumn { get { return _columnSaved; } }
            public DataColumn DeliveredQtyColumn { get { return _columnDeliveredQty; } }
            public DataColumn CancelledQtyColumn { get { return _columnCancelledQty; } }
            public DataColumn PendingQtyColumn { get { return _columnPendingQty; } }
            public DataColumn CancelQtyColumn { get { return _columnCancelQty; } }
            public DataColumn CancelValueColumn { get { return _columnCancelValue; } }
            public DataColumn PriceChangeLimitColumn { get { return _columnPriceChangeLimit; } }
            public DataColumn MultiPriceActionInPOSColumn { get { return _columnMultiPriceActionInPOS; } }
            public DataColumn CancelledByColumn { get { return _columnCancelledBy; } }
            public DataColumn CancelledOnColumn { get { return _columnCancelledOn; } }
            /// <summary>
            /// Exposes the Reason column object alongside the shared line columns.
            /// </summary>
            public DataColumn ReasonColumn { get { return _columnReason; } }

            /// <summary>
            /// Like the other tables, Count includes cancelled lines marked Deleted but not yet
            /// accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public CancelledOrderItemRow this[int index] { get { return (CancelledOrderItemRow)Rows[index]; } }

            /// <summary>
            /// The row starts detached with every cell DBNull, Reason included.
            /// </summary>
            public CancelledOrderItemRow NewCancelledOrderItemRow() { return (CancelledOrderItemRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row that already belongs to a table; the row must
            /// come from NewCancelledOrderItemRow on this table.
            /// </summary>
            public void AddCancelledOrderItemRow(CancelledOrderItemRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright rather than marking it Deleted, so no trace of it stays in
            /// the table's changes.
            /// </summary>
            public void RemoveCancelledOrderItemRow(CancelledOrderItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // Rebinds the copy's fields after base.Clone copies the schema, as in the other
                // tables.
                CancelledOrderItemDataTable clone = (CancelledOrderItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Keeps copies made through base.Clone and Copy of the CancelledOrderItemDataTable
            /// class.
            /// </summary>
            protected override DataTable CreateInstance() { return new CancelledOrderItemDataTable(); }

            /// <summary>
            /// All cancelled-line rows are built here, which is what makes the casts in the indexer
            /// and NewCancelledOrderItemRow succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CancelledOrderItemRow(builder); }

            /// <summary>
            /// Reports CancelledOrderItemRow as the row class to DataTable.
            /// </summary>
            protected override Type GetRowType() { return typeof(CancelledOrderItemRow); }
        }

        /// <summary>A row of the CancelledOrderItem table.</summary>
        public partial class CancelledOrderItemRow : DataRow
        {
            /// <summary>
            /// Cached so accessors can use the typed column fields directly.
            /// </summary>
            private readonly CancelledOrderItemDataTable _table;

            internal CancelledOrderItemRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is already set by the builder, and rows are only made by
                // NewRowFromBuilder.
                _table = (CancelledOrderItemDataTable)Table;
            }

            public int POSOrderId
            {
                get { return (int)this[_table.POSOrderIdColumn]; }
                set { this[_table.POSOrderIdColumn] = value; }
            }

            public bool IsPOSOrderIdNull() { return IsNull(_table.POSOrderIdColumn); }

            public void SetPOSOrderIdNull() { this[_table.POSOrderIdColumn] = Convert.DBNull; }

            public int POSOrderItemId
            {
                // Throws InvalidCastException on DBNull; a cancelled line not tied to a saved line
                // id needs IsPOSOrderItemIdNull checked first.
                get { return (int)this[_table.POSOrderItemIdColumn]; }
                set { this[_table.POSOrderItemIdColumn] = value; }
            }

            public bool IsPOSOrderItemIdNull() { return IsNull(_table.POSOrderItemIdColumn); }

            public void SetPOSOrderItemIdNull() { this[_table.POSOrderItemIdColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string Barcode
            {
                // IPOSOrder.FindCancelItem looks cancelled lines up by barcode, so a DBNull here
                // throws for code that reads Barcode on every row.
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

            public decimal Qty
            {
                get { return (decimal)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }

            public decimal SaleFactor
            {
                get { return (decimal)this[_table.SaleFactorColumn]; }
                set { this[_table.SaleFactorColumn] = value; }
            }

            public bool IsSaleFactorNull() { return IsNull(_table.SaleFactorColumn); }

            public void SetSaleFactorNull() { this[_table.SaleFactorColumn] = Convert.DBNull; }

            public decimal Rate
            {
                get { return (decimal)this[_table.RateColumn]; }
                set { this[_table.RateColumn] = value; }
            }

            public bool IsRateNull() { return IsNull(_table.RateColumn); }

            public void SetRateNull() { this[_table.RateColumn] = Convert.DBNull; }

            public decimal Amount
            {
                get { return (decimal)this[_table.AmountColumn]; }
                set { this[_table.AmountColumn] = value; }
            }

            public bool IsAmountNull() { return IsNull(_table.AmountColumn); }

            public void SetAmountNull() { this[_table.AmountColumn] = Convert.DBNull; }

            public DateTime DueDate
            {
                get { return (DateTime)this[_table.DueDateColumn]; }
                set { this[_table.DueDateColumn] = value; }
            }

            public bool IsDueDateNull() { return IsNull(_table.DueDateColumn); }

            public void SetDueDateNull() { this[_table.DueDateColumn] = Convert.DBNull; }

            public string Remarks
            {
                get { return (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }

            public int SalespersonId
            {
                get { return (int)this[_table.SalespersonIdColumn]; }
                set { this[_table.SalespersonIdColumn] = value; }
            }

            public bool IsSalespersonIdNull() { return IsNull(_table.SalespersonIdColumn); }

            public void SetSalespersonIdNull() { this[_table.SalespersonIdColumn] = Convert.DBNull; }

            public string SalespersonName
            {
                get { return (string)this[_table.SalespersonNameColumn]; }
                set { this[_table.SalespersonNameColumn] = value; }
            }

            public bool IsSalespersonNameNull() { return IsNull(_table.SalespersonNameColumn); }

            public void SetSalespersonNameNull() { this[_table.SalespersonNameColumn] = Convert.DBNull; }

            public int Saved
            {
                get { return (int)this[_table.SavedColumn]; }
                set { this[_table.SavedColumn] = value; }
            }

            public bool IsSavedNull() { return IsNull(_table.SavedColumn); }

            public void SetSavedNull() { this[_table.SavedColumn] = Convert.DBNull; }

            public decimal DeliveredQty
            {
                get { return (decimal)this[_table.DeliveredQtyColumn]; }
                set { this[_table.DeliveredQtyColumn] = value; }
            }

            public bool IsDeliveredQtyNull() { return IsNull(_table.DeliveredQtyColumn); }

            public void SetDeliveredQtyNull() { this[_table.DeliveredQtyColumn] = Convert.DBNull; }

            public decimal CancelledQty
            {
                get { return (decimal)this[_table.CancelledQtyColumn]; }
                set { this[_table.CancelledQtyColumn] = value; }
            }

            public bool IsCancelledQtyNull() { return IsNull(_table.CancelledQtyColumn); }

            public void SetCancelledQtyNull() { this[_table.CancelledQtyColumn] = Convert.DBNull; }

            public decimal PendingQty
            {
                get { return (decimal)this[_table.PendingQtyColumn]; }
                set { this[_table.PendingQtyColumn] = value; }
            }

            public bool IsPendingQtyNull() { return IsNull(_table.PendingQtyColumn); }

            public void SetPendingQtyNull() { this[_table.PendingQtyColumn] = Convert.DBNull; }

            public decimal CancelQty
            {
                // Throws on a DBNull cell; IPOSOrderCancelledItem exposes this value as a
                // non-nullable decimal, so the cell needs a value before it is read through that
                // view.
                get { return (decimal)this[_table.CancelQtyColumn]; }
                set { this[_table.CancelQtyColumn] = value; }
            }

            public bool IsCancelQtyNull() { return IsNull(_table.CancelQtyColumn); }

            public void SetCancelQtyNull() { this[_table.CancelQtyColumn] = Convert.DBNull; }

            public decimal CancelValue
            {
                get { return (decimal)this[_table.CancelValueColumn]; }
                set { this[_table.CancelValueColumn] = value; }
            }

            public bool IsCancelValueNull() { return IsNull(_table.CancelValueColumn); }

            public void SetCancelValueNull() { this[_table.CancelValueColumn] = Convert.DBNull; }

            public decimal PriceChangeLimit
            {
                get { return (decimal)this[_table.PriceChangeLimitColumn]; }
                set { this[_table.PriceChangeLimitColumn] = value; }
            }

            public bool IsPriceChangeLimitNull() { return IsNull(_table.PriceChangeLimitColumn); }

            public void SetPriceChangeLimitNull() { this[_table.PriceChangeLimitColumn] = Convert.DBNull; }

            public string MultiPriceActionInPOS
            {
                get { return (string)this[_table.MultiPriceActionInPOSColumn]; }
                set { this[_table.MultiPriceActionInPOSColumn] = value; }
            }

            public bool IsMultiPriceActionInPOSNull() { return IsNull(_table.MultiPriceActionInPOSColumn); }

            public void SetMultiPriceActionInPOSNull() { this[_table.MultiPriceActionInPOSColumn] = Convert.DBNull; }

            public string CancelledBy
            {
                get { return (string)this[_table.CancelledByColumn]; }
                set { this[_table.CancelledByColumn] = value; }
            }

            public bool IsCancelledByNull() { return IsNull(_table.CancelledByColumn); }

            public void SetCancelledByNull() { this[_table.CancelledByColumn] = Convert.DBNull; }

            public DateTime CancelledOn
            {
                get { return (DateTime)this[_table.CancelledOnColumn]; }
                set { this[_table.CancelledOnColumn] = value; }
            }

            public bool IsCancelledOnNull() { return IsNull(_table.CancelledOnColumn); }

            public void SetCancelledOnNull() { this[_table.CancelledOnColumn] = Convert.DBNull; }

            public string Reason
            {
                // Reading a cancelled line with no reason throws InvalidCastException, so
                // IsReasonNull is the check before showing or saving it.
                get { return (string)this[_table.ReasonColumn]; }
                set { this[_table.ReasonColumn] = value; }
            }

            public bool IsReasonNull() { return IsNull(_table.ReasonColumn); }

            /// <summary>
            /// Stores DBNull.Value, after which IsReasonNull returns true.
            /// </summary>
            public void SetReasonNull() { this[_table.ReasonColumn] = Convert.DBNull; }
        }

        /// <summary>The IssuedCreditNoteList table.</summary>
        [Serializable]
        public partial class IssuedCreditNoteListDataTable : TypedTableBase<IssuedCreditNoteListRow>
        {

            public IssuedCreditNoteListDataTable()
            {
                // TableName is the key for Tables["IssuedCreditNoteList"]; IPOSOrder exposes this
                // type as IssuedCreditNotes.
                TableName = "IssuedCreditNoteList";
            }

            protected IssuedCreditNoteListDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream restores this table's columns and rows through base(info, context).
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts rows the same way as the other tables, with not-yet-accepted Deleted rows
            /// included.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public IssuedCreditNoteListRow this[int index] { get { return (IssuedCreditNoteListRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast to IssuedCreditNoteListRow
            /// succeeds and the row starts detached.
            /// </summary>
            public IssuedCreditNoteListRow NewIssuedCreditNoteListRow() { return (IssuedCreditNoteListRow)NewRow(); }

            public void AddIssuedCreditNoteListRow(IssuedCreditNoteListRow row) { Rows.Add(row); }

            public void RemoveIssuedCreditNoteListRow(IssuedCreditNoteListRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone builds the copy through CreateInstance, so it is an
                // IssuedCreditNoteListDataTable with this table's schema.
                IssuedCreditNoteListDataTable clone = (IssuedCreditNoteListDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Used by base.Clone and Copy, so copies stay IssuedCreditNoteListDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new IssuedCreditNoteListDataTable(); }

            /// <summary>
            /// Every row of this table is built here as an IssuedCreditNoteListRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new IssuedCreditNoteListRow(builder); }

            /// <summary>
            /// Reports IssuedCreditNoteListRow as the row class to DataTable.
            /// </summary>
            protected override Type GetRowType() { return typeof(IssuedCreditNoteListRow); }
        }

        /// <summary>A row of the IssuedCreditNoteList table.</summary>
        public partial class IssuedCreditNoteListRow : DataRow
        {
            /// <summary>
            /// Holds the owning typed table, in the same way as the other row classes.
            /// </summary>
            private readonly IssuedCreditNoteListDataTable _table;

            internal IssuedCreditNoteListRow(DataRowBuilder builder)
                : base(builder)
            {
                // The builder has set Table before this runs, so the cast matches.
                _table = (IssuedCreditNoteListDataTable)Table;
            }
        }
    }
}
