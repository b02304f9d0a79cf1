/*
 * Typed DataSet for the barcode history report that starts with two tables: ApplicationPolicy,
 * with a single bool column CanViewPrice that may hold DBNull, and v_BarcodeHistory, with no
 * predefined columns. Each table class caches its DataColumn objects in fields. InitVars re-reads
 * those fields by name whenever the table is rebuilt by deserialization or Clone, so the typed row
 * accessors keep pointing at the live columns. Rows are made through the tables' NewRowFromBuilder
 * overrides, which is what the typed indexers' casts depend on.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// History of one barcode.
    /// </summary>
    [Serializable]
    public partial class BarcodeHistoryReportData : DataSet
    {
        private ApplicationPolicyDataTable _tableApplicationPolicy;
        private v_BarcodeHistoryDataTable _tablev_BarcodeHistory;

        /// <summary>
        /// Adds ApplicationPolicy first and v_BarcodeHistory second, so they sit at Tables[0] and
        /// Tables[1].
        /// </summary>
        public BarcodeHistoryReportData()
        {
            DataSetName = "BarcodeHistoryReportData";
            _tableApplicationPolicy = new ApplicationPolicyDataTable();
            Tables.Add(_tableApplicationPolicy);
            _tablev_BarcodeHistory = new v_BarcodeHistoryDataTable();
            Tables.Add(_tablev_BarcodeHistory);
        }

        public ApplicationPolicyDataTable ApplicationPolicy { get { return _tableApplicationPolicy; } }

        public v_BarcodeHistoryDataTable v_BarcodeHistory { get { return _tablev_BarcodeHistory; } }

        /// <summary>
        /// Returns a fresh instance built by the constructor, so the copy has both tables and no
        /// rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new BarcodeHistoryReportData();
        }

        /// <summary>The ApplicationPolicy table.</summary>
        [Serializable]
        public partial class ApplicationPolicyDataTable : TypedTableBase<ApplicationPolicyRow>
        {
            private DataColumn _columnCanViewPrice;

            public ApplicationPolicyDataTable()
            {
                TableName = "ApplicationPolicy";
                _columnCanViewPrice = new DataColumn("CanViewPrice", typeof(bool));
                Columns.Add(_columnCanViewPrice);
            }

            /// <summary>
            /// The base restores the columns but not the cached field, so InitVars must run before
            /// CanViewPriceColumn is used.
            /// </summary>
            protected ApplicationPolicyDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Columns[name] yields null when the column is absent, so the cached field then stays
            /// null.
            /// </summary>
            internal void InitVars()
            {
                _columnCanViewPrice = Columns["CanViewPrice"];
            }

            public DataColumn CanViewPriceColumn { get { return _columnCanViewPrice; } }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws if index is outside the rows; the cast relies on rows being created through
            /// NewRowFromBuilder.
            /// </summary>
            public ApplicationPolicyRow this[int index] { get { return (ApplicationPolicyRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached; it joins the table only after AddApplicationPolicyRow.
            /// </summary>
            public ApplicationPolicyRow NewApplicationPolicyRow() { return (ApplicationPolicyRow)NewRow(); }

            public void AddApplicationPolicyRow(ApplicationPolicyRow row) { Rows.Add(row); }

            public void RemoveApplicationPolicyRow(ApplicationPolicyRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone creates the copy through CreateInstance, so the cast holds, and InitVars
            /// then points the cached field at the copy's own column.
            /// </summary>
            public override DataTable Clone()
            {
                ApplicationPolicyDataTable clone = (ApplicationPolicyDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new ApplicationPolicyDataTable(); }

            /// <summary>
            /// Lets NewRow and other DataTable code produce ApplicationPolicyRow instead of a plain
            /// DataRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ApplicationPolicyRow(builder); }

            protected override Type GetRowType() { return typeof(ApplicationPolicyRow); }
        }

        /// <summary>A row of the ApplicationPolicy table.</summary>
        public partial class ApplicationPolicyRow : DataRow
        {
            private readonly ApplicationPolicyDataTable _table;

            internal ApplicationPolicyRow(DataRowBuilder builder)
                : base(builder)
            {
                // Caches the owning table so the accessors can reach CanViewPriceColumn without
                // casting each time.
                _table = (ApplicationPolicyDataTable)Table;
            }

            public bool CanViewPrice
            {
                // Unboxing DBNull throws InvalidCastException, so check IsCanViewPriceNull before
                // reading a row whose value was never set.
                get { return (bool)this[_table.CanViewPriceColumn]; }
                set { this[_table.CanViewPriceColumn] = value; }
            }

            public bool IsCanViewPriceNull() { return IsNull(_table.CanViewPriceColumn); }

            /// <summary>
            /// Stores DBNull, which IsCanViewPriceNull then reports as true.
            /// </summary>
            public void SetCanViewPriceNull() { this[_table.CanViewPriceColumn] = Convert.DBNull; }
        }

        /// <summary>The v_BarcodeHistory table.</summary>
        [Serializable]
        public partial class v_BarcodeHistoryDataTable : TypedTableBase<v_BarcodeHistoryRow>
        {

            /// <summary>
            /// Only the name is set; the table has no columns until something adds them.
            /// </summary>
            public v_BarcodeHistoryDataTable()
            {
                TableName = "v_BarcodeHistory";
            }

            protected v_BarcodeHistoryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because there are no cached columns to rebind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_BarcodeHistoryRow this[int index] { get { return (v_BarcodeHistoryRow)Rows[index]; } }

            public v_BarcodeHistoryRow Newv_BarcodeHistoryRow() { return (v_BarcodeHistoryRow)NewRow(); }

            public void Addv_BarcodeHistoryRow(v_BarcodeHistoryRow row) { Rows.Add(row); }

            public void Removev_BarcodeHistoryRow(v_BarcodeHistoryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_BarcodeHistoryDataTable clone = (v_BarcodeHistoryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_BarcodeHistoryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_BarcodeHistoryRow(builder); }

            protected override Type GetRowType() { return typeof(v_BarcodeHistoryRow); }
        }

        /// <summary>A row of the v_BarcodeHistory table.</summary>
        public partial class v_BarcodeHistoryRow : DataRow
        {
            private readonly v_BarcodeHistoryDataTable _table;

            /// <summary>
            /// The row class exposes no typed properties, so its values are read through the base
            /// DataRow indexer by column name.
            /// </summary>
            internal v_BarcodeHistoryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_BarcodeHistoryDataTable)Table;
            }
        }
    }
}
