/*
 * Defines a strongly typed DataTable named CustomerWeb with eight fixed columns, and a row type
 * with a typed getter, setter and null check for each column; ICustomer's search methods return
 * it. The table keeps one field per DataColumn so the row accessors index by column object rather
 * than by name. The public constructor fills those fields, and InitVars refills them after
 * deserialization or Clone, when the column objects come from elsewhere. NewRowFromBuilder makes
 * every row the table creates a CustomerWebRow, and the casts in the indexer and in
 * NewCustomerWebRow depend on that.
 */
using System;
using System.Data;

namespace NPOS.Types.Customer.CustomerSearch
{
    /// <summary>The CustomerWeb table.</summary>
    [Serializable]
    public partial class CustomerWebDataTable : TypedTableBase<CustomerWebRow>
    {
        private DataColumn _columnCustomerId;
        private DataColumn _columnLocation;
        private DataColumn _columnCustomerName;
        private DataColumn _columnMobile;
        private DataColumn _columnLoyaltyMembershipNo;
        private DataColumn _columnLPCardNo;
        /// <summary>
        /// The column is named MemberSInce, with that casing, in both the constructor and InitVars;
        /// the two strings must stay identical or InitVars will not find the column.
        /// </summary>
        private DataColumn _columnMemberSInce;
        private DataColumn _columnLPCardValidUpto;

        public CustomerWebDataTable()
        {
            // The table name and the column names and types set here fix the shape that the rows
            // and InitVars expect. MemberSInce and LPCardValidUpto are DateTime; the other six
            // columns are string.
            TableName = "CustomerWeb";
            _columnCustomerId = new DataColumn("CustomerId", typeof(string));
            Columns.Add(_columnCustomerId);
            _columnLocation = new DataColumn("Location", typeof(string));
            Columns.Add(_columnLocation);
            _columnCustomerName = new DataColumn("CustomerName", typeof(string));
            Columns.Add(_columnCustomerName);
            _columnMobile = new DataColumn("Mobile", typeof(string));
            Columns.Add(_columnMobile);
            _columnLoyaltyMembershipNo = new DataColumn("LoyaltyMembershipNo", typeof(string));
            Columns.Add(_columnLoyaltyMembershipNo);
            _columnLPCardNo = new DataColumn("LPCardNo", typeof(string));
            Columns.Add(_columnLPCardNo);
            _columnMemberSInce = new DataColumn("MemberSInce", typeof(DateTime));
            Columns.Add(_columnMemberSInce);
            _columnLPCardValidUpto = new DataColumn("LPCardValidUpto", typeof(DateTime));
            Columns.Add(_columnLPCardValidUpto);
        }

        /// <summary>
        /// The base class rebuilds the columns during deserialization, so the column fields stay
        /// unset until InitVars looks them up by name.
        /// </summary>
        protected CustomerWebDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            InitVars();
        }

        /// <summary>
        /// Each lookup returns null when no column has that name, and the matching row accessors
        /// would then throw when they index by that null column.
        /// </summary>
        internal void InitVars()
        {
            _columnCustomerId = Columns["CustomerId"];
            _columnLocation = Columns["Location"];
            _columnCustomerName = Columns["CustomerName"];
            _columnMobile = Columns["Mobile"];
            _columnLoyaltyMembershipNo = Columns["LoyaltyMembershipNo"];
            _columnLPCardNo = Columns["LPCardNo"];
            _columnMemberSInce = Columns["MemberSInce"];
            _columnLPCardValidUpto = Columns["LPCardValidUpto"];
        }

        public DataColumn CustomerIdColumn { get { return _columnCustomerId; } }
        public DataColumn LocationColumn { get { return _columnLocation; } }
        public DataColumn CustomerNameColumn { get { return _columnCustomerName; } }
        public DataColumn MobileColumn { get { return _columnMobile; } }
        public DataColumn LoyaltyMembershipNoColumn { get { return _columnLoyaltyMembershipNo; } }
        public DataColumn LPCardNoColumn { get { return _columnLPCardNo; } }
        public DataColumn MemberSInceColumn { get { return _columnMemberSInce; } }
        public DataColumn LPCardValidUptoColumn { get { return _columnLPCardValidUpto; } }

        /// <summary>
        /// Number of rows. The indexer's cast to CustomerWebRow holds because NewRowFromBuilder
        /// creates every row.
        /// </summary>
        public int Count { get { return Rows.Count; } }

        public CustomerWebRow this[int index] { get { return (CustomerWebRow)Rows[index]; } }

        public CustomerWebRow NewCustomerWebRow() { return (CustomerWebRow)NewRow(); }

        /// <summary>
        /// Pass a row made by NewCustomerWebRow on this same table; Rows.Add rejects a row that
        /// already belongs to another table.
        /// </summary>
        public void AddCustomerWebRow(CustomerWebRow row) { Rows.Add(row); }

        public void RemoveCustomerWebRow(CustomerWebRow row) { Rows.Remove(row); }

        public override DataTable Clone()
        {
            // InitVars points the clone's fields at the clone's own columns by name, so its rows
            // never index by the source table's column objects.
            CustomerWebDataTable clone = (CustomerWebDataTable)base.Clone();
            clone.InitVars();
            return clone;
        }

        /// <summary>
        /// DataTable calls this when it needs a fresh table of the same type, as Clone does, so the
        /// copy is a CustomerWebDataTable.
        /// </summary>
        protected override DataTable CreateInstance() { return new CustomerWebDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CustomerWebRow(builder); }

        /// <summary>
        /// Reports CustomerWebRow as the row type this table produces.
        /// </summary>
        protected override Type GetRowType() { return typeof(CustomerWebRow); }
    }

    /// <summary>A row of the CustomerWeb table.</summary>
    public partial class CustomerWebRow : DataRow
    {
        /// <summary>
        /// Caches the typed table so each accessor reaches the column fields without casting Table
        /// every time.
        /// </summary>
        private readonly CustomerWebDataTable _table;

        internal CustomerWebRow(DataRowBuilder builder)
            : base(builder)
        {
            _table = (CustomerWebDataTable)Table;
        }

        public string CustomerId
        {
            // The cast throws InvalidCastException when the cell holds DBNull, so call
            // IsCustomerIdNull first. The other getters below behave the same way.
            get { return (string)this[_table.CustomerIdColumn]; }
            set { this[_table.CustomerIdColumn] = value; }
        }

        public bool IsCustomerIdNull() { return IsNull(_table.CustomerIdColumn); }

        /// <summary>
        /// Convert.DBNull is DBNull.Value, the marker that IsCustomerIdNull tests for.
        /// </summary>
        public void SetCustomerIdNull() { this[_table.CustomerIdColumn] = Convert.DBNull; }

        public string Location
        {
            get { return (string)this[_table.LocationColumn]; }
            set { this[_table.LocationColumn] = value; }
        }

        public bool IsLocationNull() { return IsNull(_table.LocationColumn); }

        public void SetLocationNull() { this[_table.LocationColumn] = Convert.DBNull; }

        public string CustomerName
        {
            get { return (string)this[_table.CustomerNameColumn]; }
            set { this[_table.CustomerNameColumn] = value; }
        }

        public bool IsCustomerNameNull() { return IsNull(_table.CustomerNameColumn); }

        public void SetCustomerNameNull() { this[_table.CustomerNameColumn] = Convert.DBNull; }

        public string Mobile
        {
            get { return (string)this[_table.MobileColumn]; }
            set { this[_table.MobileColumn] = value; }
        }

        public bool IsMobileNull() { return IsNull(_table.MobileColumn); }

        public void SetMobileNull() { this[_table.MobileColumn] = Convert.DBNull; }

        public string LoyaltyMembershipNo
        {
            get { return (string)this[_table.LoyaltyMembershipNoColumn]; }
            set { this[_table.LoyaltyMembershipNoColumn] = value; }
        }

        public bool IsLoyaltyMembershipNoNull() { return IsNull(_table.LoyaltyMembershipNoColumn); }

        public void SetLoyaltyMembershipNoNull() { this[_table.LoyaltyMembershipNoColumn] = Convert.DBNull; }

        public string LPCardNo
        {
            get { return (string)this[_table.LPCardNoColumn]; }
            set { this[_table.LPCardNoColumn] = value; }
        }

        public bool IsLPCardNoNull() { return IsNull(_table.LPCardNoColumn); }

        public void SetLPCardNoNull() { this[_table.LPCardNoColumn] = Convert.DBNull; }

        public DateTime MemberSInce
        {
            // Unboxing to DateTime fails on DBNull, so check IsMemberSInceNull before reading a
            // date that may be empty.
            get { return (DateTime)this[_table.MemberSInceColumn]; }
            set { this[_table.MemberSInceColumn] = value; }
        }

        public bool IsMemberSInceNull() { return IsNull(_table.MemberSInceColumn); }

        public void SetMemberSInceNull() { this[_table.MemberSInceColumn] = Convert.DBNull; }

        public DateTime LPCardValidUpto
        {
            // As with MemberSInce, test an unset LPCardValidUpto with IsLPCardValidUptoNull before
            // calling this getter.
            get { return (DateTime)this[_table.LPCardValidUptoColumn]; }
            set { this[_table.LPCardValidUptoColumn] = value; }
        }

        public bool IsLPCardValidUptoNull() { return IsNull(_table.LPCardValidUptoColumn); }

        public void SetLPCardValidUptoNull() { this[_table.LPCardValidUptoColumn] = Convert.DBNull; }
    }
}
