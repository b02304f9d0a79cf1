/*
 * Defines a typed DataSet of six tables: dtParameter for a customer id and a date range, two
 * tables of adjusted and unadjusted entries, and three tables named after user, customer and
 * terminal views. The constructor creates each table, adds it to Tables in that order and caches
 * it in a field that a matching property returns. Only dtParameter keeps its columns in fields and
 * gives its rows typed getters and setters. The two entry tables define columns by name and type,
 * reachable only through the DataRow indexer, and the three view tables start with no columns.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.CustomerOutStanding
{
    /// <summary>
    /// Customer outstanding document.
    /// </summary>
    [Serializable]
    public partial class CustomerOutStandingDocumentData : DataSet
    {
        /// <summary>
        /// Set once in the constructor, so each of the six properties returns the same table object
        /// that Tables holds under that table's name.
        /// </summary>
        private dtParameterDataTable _tabledtParameter;
        private dtAdjustedCustomerOutStandingDataTable _tabledtAdjustedCustomerOutStanding;
        private dtUnAdjustedCustomerOutStandingDataTable _tabledtUnAdjustedCustomerOutStanding;
        private v_AppUserDataTable _tablev_AppUser;
        private v_CustomerDataTable _tablev_Customer;
        private v_TerminalDataTable _tablev_Terminal;

        /// <summary>
        /// Tables.Add would throw DuplicateNameException on a repeated name; the six names differ,
        /// so every add succeeds and Tables holds them at indexes 0 to 5 in this order.
        /// </summary>
        public CustomerOutStandingDocumentData()
        {
            DataSetName = "CustomerOutStandingDocumentData";
            _tabledtParameter = new dtParameterDataTable();
            Tables.Add(_tabledtParameter);
            _tabledtAdjustedCustomerOutStanding = new dtAdjustedCustomerOutStandingDataTable();
            Tables.Add(_tabledtAdjustedCustomerOutStanding);
            _tabledtUnAdjustedCustomerOutStanding = new dtUnAdjustedCustomerOutStandingDataTable();
            Tables.Add(_tabledtUnAdjustedCustomerOutStanding);
            _tablev_AppUser = new v_AppUserDataTable();
            Tables.Add(_tablev_AppUser);
            _tablev_Customer = new v_CustomerDataTable();
            Tables.Add(_tablev_Customer);
            _tablev_Terminal = new v_TerminalDataTable();
            Tables.Add(_tablev_Terminal);
        }

        public dtParameterDataTable dtParameter { get { return _tabledtParameter; } }

        public dtAdjustedCustomerOutStandingDataTable dtAdjustedCustomerOutStanding { get { return _tabledtAdjustedCustomerOutStanding; } }

        public dtUnAdjustedCustomerOutStandingDataTable dtUnAdjustedCustomerOutStanding { get { return _tabledtUnAdjustedCustomerOutStanding; } }

        public v_AppUserDataTable v_AppUser { get { return _tablev_AppUser; } }

        public v_CustomerDataTable v_Customer { get { return _tablev_Customer; } }

        public v_TerminalDataTable v_Terminal { get { return _tablev_Terminal; } }

        /// <summary>
        /// A new instance from the constructor, not a copy of this one: the clone has the six
        /// tables with their constructor-defined columns and no rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new CustomerOutStandingDocumentData();
        }

        /// <summary>The dtParameter table.</summary>
        [Serializable]
        public partial class dtParameterDataTable : TypedTableBase<dtParameterRow>
        {
            /// <summary>
            /// Cached so the typed row accessors reach a column without a name lookup on every
            /// read; InitVars reassigns them whenever the table's columns may be different objects.
            /// </summary>
            private DataColumn _columnCustomerId;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            /// <summary>
            /// CustomerId is a string column, not an int, and the two dates are DateTime; all three
            /// allow DBNull by default, which is why each has an Is...Null and Set...Null pair on
            /// the row.
            /// </summary>
            public dtParameterDataTable()
            {
                TableName = "dtParameter";
                _columnCustomerId = new DataColumn("CustomerId", typeof(string));
                Columns.Add(_columnCustomerId);
                _columnDateFrom = new DataColumn("DateFrom", typeof(DateTime));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(DateTime));
                Columns.Add(_columnDateTo);
            }

            /// <summary>
            /// The parameterless constructor does not run here, so the three column fields stay
            /// null until InitVars looks the restored columns up by name; without it every typed
            /// accessor on dtParameterRow would fail.
            /// </summary>
            protected dtParameterDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Columns[name] returns null for a missing name, so if the restored schema lacks one
            /// of these columns the matching field becomes null and only that column's accessors
            /// fail.
            /// </summary>
            internal void InitVars()
            {
                _columnCustomerId = Columns["CustomerId"];
                _columnDateFrom = Columns["DateFrom"];
                _columnDateTo = Columns["DateTo"];
            }

            public DataColumn CustomerIdColumn { get { return _columnCustomerId; } }
            public DataColumn DateFromColumn { get { return _columnDateFrom; } }
            public DataColumn DateToColumn { get { return _columnDateTo; } }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Cast holds because NewRowFromBuilder only makes dtParameterRow objects; an index at
            /// or beyond Count throws.
            /// </summary>
            public dtParameterRow this[int index] { get { return (dtParameterRow)Rows[index]; } }

            /// <summary>
            /// The new row has all three columns set to DBNull and is detached until
            /// AdddtParameterRow, so Count and the indexer do not see it before then.
            /// </summary>
            public dtParameterRow NewdtParameterRow() { return (dtParameterRow)NewRow(); }

            /// <summary>
            /// Throws if the row came from another table or is already in this one.
            /// </summary>
            public void AdddtParameterRow(dtParameterRow row) { Rows.Add(row); }

            public void RemovedtParameterRow(dtParameterRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy with CreateInstance and this table's schema; InitVars
            /// then points the clone's three column fields at the columns the clone holds, not at
            /// this table's.
            /// </summary>
            public override DataTable Clone()
            {
                dtParameterDataTable clone = (dtParameterDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtParameterDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtParameterRow(builder); }

            protected override Type GetRowType() { return typeof(dtParameterRow); }
        }

        /// <summary>A row of the dtParameter table.</summary>
        public partial class dtParameterRow : DataRow
        {
            /// <summary>
            /// Typed owner table, cached so each accessor reaches the column fields without casting
            /// Table again.
            /// </summary>
            private readonly dtParameterDataTable _table;

            internal dtParameterRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtParameterDataTable)Table;
            }

            /// <summary>
            /// Reading a DBNull value throws InvalidCastException at the string cast, so check
            /// IsCustomerIdNull first; for example a row just made by NewdtParameterRow with no
            /// CustomerId set throws here.
            /// </summary>
            public string CustomerId
            {
                get { return (string)this[_table.CustomerIdColumn]; }
                set { this[_table.CustomerIdColumn] = value; }
            }

            public bool IsCustomerIdNull() { return IsNull(_table.CustomerIdColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, so after this call IsCustomerIdNull returns true and
            /// the getter throws.
            /// </summary>
            public void SetCustomerIdNull() { this[_table.CustomerIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes to DateTime, so a DBNull value throws InvalidCastException; there is no
            /// nullable form, and IsDateFromNull is the only way to tell that no date was set.
            /// </summary>
            public DateTime DateFrom
            {
                get { return (DateTime)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            /// <summary>
            /// Set independently of DateFrom; the row keeps whatever pair of dates it is given.
            /// </summary>
            public DateTime DateTo
            {
                get { return (DateTime)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            /// <summary>
            /// Returns true for a new row until a date is assigned, since the column's default is
            /// DBNull.
            /// </summary>
            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }
        }

        /// <summary>The dtAdjustedCustomerOutStanding table.</summary>
        [Serializable]
        public partial class dtAdjustedCustomerOutStandingDataTable : TypedTableBase<dtAdjustedCustomerOutStandingRow>
        {

            /// <summary>
            /// Columns are added by name and type without fields, so rows reach them as
            /// row["Balance"], and an unknown name throws ArgumentException; values must convert to
            /// the column type: Amount, AdjustedAmount and Balance hold decimal, CashierId and
            /// TerminalId hold int.
            /// </summary>
            public dtAdjustedCustomerOutStandingDataTable()
            {
                TableName = "dtAdjustedCustomerOutStanding";
                Columns.Add("EntryType", typeof(string));
                Columns.Add("CNNo", typeof(string));
                Columns.Add("CNDate", typeof(DateTime));
                Columns.Add("CashierId", typeof(int));
                Columns.Add("TerminalId", typeof(int));
                Columns.Add("Amount", typeof(decimal));
                Columns.Add("AdjustedAmount", typeof(decimal));
                Columns.Add("Balance", typeof(decimal));
                Columns.Add("Remarks", typeof(string));
            }

            /// <summary>
            /// Restores the nine columns from info; with no column fields, InitVars has nothing to
            /// rebind.
            /// </summary>
            protected dtAdjustedCustomerOutStandingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dtAdjustedCustomerOutStandingRow this[int index] { get { return (dtAdjustedCustomerOutStandingRow)Rows[index]; } }

            /// <summary>
            /// Each of the nine columns starts as DBNull until set by name.
            /// </summary>
            public dtAdjustedCustomerOutStandingRow NewdtAdjustedCustomerOutStandingRow() { return (dtAdjustedCustomerOutStandingRow)NewRow(); }

            public void AdddtAdjustedCustomerOutStandingRow(dtAdjustedCustomerOutStandingRow row) { Rows.Add(row); }

            public void RemovedtAdjustedCustomerOutStandingRow(dtAdjustedCustomerOutStandingRow row) { Rows.Remove(row); }

            /// <summary>
            /// The clone gets the same nine columns in the same order and no rows.
            /// </summary>
            public override DataTable Clone()
            {
                dtAdjustedCustomerOutStandingDataTable clone = (dtAdjustedCustomerOutStandingDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtAdjustedCustomerOutStandingDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtAdjustedCustomerOutStandingRow(builder); }

            protected override Type GetRowType() { return typeof(dtAdjustedCustomerOutStandingRow); }
        }

        /// <summary>A row of the dtAdjustedCustomerOutStanding table.</summary>
        public partial class dtAdjustedCustomerOutStandingRow : DataRow
        {
            private readonly dtAdjustedCustomerOutStandingDataTable _table;

            internal dtAdjustedCustomerOutStandingRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtAdjustedCustomerOutStandingDataTable)Table;
            }
        }

        /// <summary>The dtUnAdjustedCustomerOutStanding table.</summary>
        [Serializable]
        public partial class dtUnAdjustedCustomerOutStandingDataTable : TypedTableBase<dtUnAdjustedCustomerOutStandingRow>
        {

            /// <summary>
            /// Seven columns, the adjusted set minus EntryType and CashierId, so positions differ
            /// between the two tables: CNNo is index 1 there and 0 here, Amount is 5 there and 3
            /// here; code copying values across must go by column name.
            /// </summary>
            public dtUnAdjustedCustomerOutStandingDataTable()
            {
                TableName = "dtUnAdjustedCustomerOutStanding";
                Columns.Add("CNNo", typeof(string));
                Columns.Add("CNDate", typeof(DateTime));
                Columns.Add("TerminalId", typeof(int));
                Columns.Add("Amount", typeof(decimal));
                Columns.Add("AdjustedAmount", typeof(decimal));
                Columns.Add("Balance", typeof(decimal));
                Columns.Add("Remarks", typeof(string));
            }

            /// <summary>
            /// Same restoration path as the adjusted table: columns come back from info and
            /// InitVars rebinds nothing.
            /// </summary>
            protected dtUnAdjustedCustomerOutStandingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Cast holds for the same reason as the other tables: NewRowFromBuilder below creates
            /// only this row type.
            /// </summary>
            public dtUnAdjustedCustomerOutStandingRow this[int index] { get { return (dtUnAdjustedCustomerOutStandingRow)Rows[index]; } }

            public dtUnAdjustedCustomerOutStandingRow NewdtUnAdjustedCustomerOutStandingRow() { return (dtUnAdjustedCustomerOutStandingRow)NewRow(); }

            /// <summary>
            /// Throws if the row already belongs to a table, including this one.
            /// </summary>
            public void AdddtUnAdjustedCustomerOutStandingRow(dtUnAdjustedCustomerOutStandingRow row) { Rows.Add(row); }

            public void RemovedtUnAdjustedCustomerOutStandingRow(dtUnAdjustedCustomerOutStandingRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dtUnAdjustedCustomerOutStandingDataTable clone = (dtUnAdjustedCustomerOutStandingDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtUnAdjustedCustomerOutStandingDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtUnAdjustedCustomerOutStandingRow(builder); }

            protected override Type GetRowType() { return typeof(dtUnAdjustedCustomerOutStandingRow); }
        }

        /// <summary>A row of the dtUnAdjustedCustomerOutStanding table.</summary>
        public partial class dtUnAdjustedCustomerOutStandingRow : DataRow
        {
            private readonly dtUnAdjustedCustomerOutStandingDataTable _table;

            internal dtUnAdjustedCustomerOutStandingRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtUnAdjustedCustomerOutStandingDataTable)Table;
            }
        }

        /// <summary>The v_AppUser table.</summary>
        [Serializable]
        public partial class v_AppUserDataTable : TypedTableBase<v_AppUserRow>
        {

            /// <summary>
            /// The view tables start with no columns, so Newv_AppUserRow on an unloaded table gives
            /// a row with nothing to set.
            /// </summary>
            public v_AppUserDataTable()
            {
                TableName = "v_AppUser";
            }

            protected v_AppUserDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Out-of-range index throws; on an unloaded table Count is 0, so any index throws.
            /// </summary>
            public v_AppUserRow this[int index] { get { return (v_AppUserRow)Rows[index]; } }

            public v_AppUserRow Newv_AppUserRow() { return (v_AppUserRow)NewRow(); }

            public void Addv_AppUserRow(v_AppUserRow row) { Rows.Add(row); }

            public void Removev_AppUserRow(v_AppUserRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_AppUserDataTable clone = (v_AppUserDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_AppUserDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_AppUserRow(builder); }

            protected override Type GetRowType() { return typeof(v_AppUserRow); }
        }

        /// <summary>A row of the v_AppUser table.</summary>
        public partial class v_AppUserRow : DataRow
        {
            private readonly v_AppUserDataTable _table;

            internal v_AppUserRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_AppUserDataTable)Table;
            }
        }

        /// <summary>The v_Customer table.</summary>
        [Serializable]
        public partial class v_CustomerDataTable : TypedTableBase<v_CustomerRow>
        {

            /// <summary>
            /// Like v_AppUser, created empty; columns arrive with the data loaded into it.
            /// </summary>
            public v_CustomerDataTable()
            {
                TableName = "v_Customer";
            }

            protected v_CustomerDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_CustomerRow this[int index] { get { return (v_CustomerRow)Rows[index]; } }

            public v_CustomerRow Newv_CustomerRow() { return (v_CustomerRow)NewRow(); }

            public void Addv_CustomerRow(v_CustomerRow row) { Rows.Add(row); }

            public void Removev_CustomerRow(v_CustomerRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The clone keeps whatever columns this table held when cloned, with no rows.
                v_CustomerDataTable clone = (v_CustomerDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_CustomerDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_CustomerRow(builder); }

            protected override Type GetRowType() { return typeof(v_CustomerRow); }
        }

        /// <summary>A row of the v_Customer table.</summary>
        public partial class v_CustomerRow : DataRow
        {
            private readonly v_CustomerDataTable _table;

            internal v_CustomerRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_CustomerDataTable)Table;
            }
        }

        /// <summary>The v_Terminal table.</summary>
        [Serializable]
        public partial class v_TerminalDataTable : TypedTableBase<v_TerminalRow>
        {

            /// <summary>
            /// Last of the six tables; Tables holds it at index 5.
            /// </summary>
            public v_TerminalDataTable()
            {
                TableName = "v_Terminal";
            }

            protected v_TerminalDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_TerminalRow this[int index] { get { return (v_TerminalRow)Rows[index]; } }

            public v_TerminalRow Newv_TerminalRow() { return (v_TerminalRow)NewRow(); }

            public void Addv_TerminalRow(v_TerminalRow row) { Rows.Add(row); }

            public void Removev_TerminalRow(v_TerminalRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_TerminalDataTable clone = (v_TerminalDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_TerminalDataTable(); }

            /// <summary>
            /// Together with GetRowType, makes every row this table creates a v_TerminalRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_TerminalRow(builder); }

            protected override Type GetRowType() { return typeof(v_TerminalRow); }
        }

        /// <summary>A row of the v_Terminal table.</summary>
        public partial class v_TerminalRow : DataRow
        {
            private readonly v_TerminalDataTable _table;

            internal v_TerminalRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_TerminalDataTable)Table;
            }
        }
    }
}
