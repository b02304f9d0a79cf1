/*
 * Defines a serializable DataSet with two tables, dtParams and dtTaxSummary, which the constructor
 * creates and exposes through properties. dtParams declares three columns: BasedOn as string, and
 * DateFrom and DateTo as DateTime, matching the names and types of TaxSummaryParam's properties.
 * Its typed row reaches these columns through column fields that InitVars sets again after cloning
 * or deserialization. dtTaxSummary declares no columns here. Rows are made with the table's
 * New...Row method, so that NewRowFromBuilder yields the typed row, and then added with Add...Row.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.TaxSummary
{
    /// <summary>
    /// Tax summary document.
    /// </summary>
    [Serializable]
    public partial class TaxSummaryReportData : DataSet
    {
        private dtParamsDataTable _tabledtParams;
        private dtTaxSummaryDataTable _tabledtTaxSummary;

        public TaxSummaryReportData()
        {
            DataSetName = "TaxSummaryReportData";
            _tabledtParams = new dtParamsDataTable();
            Tables.Add(_tabledtParams);
            _tabledtTaxSummary = new dtTaxSummaryDataTable();
            Tables.Add(_tabledtTaxSummary);
        }

        public dtParamsDataTable dtParams { get { return _tabledtParams; } }

        public dtTaxSummaryDataTable dtTaxSummary { get { return _tabledtTaxSummary; } }

        /// <summary>
        /// Returns a newly constructed set, so the copy has dtParams with its three columns, a
        /// column-less dtTaxSummary, and no rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new TaxSummaryReportData();
        }

        /// <summary>The dtParams table.</summary>
        [Serializable]
        public partial class dtParamsDataTable : TypedTableBase<dtParamsRow>
        {
            /// <summary>
            /// Column fields read by dtParamsRow; each must be a column of this same table
            /// instance.
            /// </summary>
            private DataColumn _columnBasedOn;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            public dtParamsDataTable()
            {
                TableName = "dtParams";
                // The columns are added in the order BasedOn, DateFrom, DateTo, so their ordinals
                // are 0, 1 and 2.
                _columnBasedOn = new DataColumn("BasedOn", typeof(string));
                Columns.Add(_columnBasedOn);
                _columnDateFrom = new DataColumn("DateFrom", typeof(DateTime));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(DateTime));
                Columns.Add(_columnDateTo);
            }

            protected dtParamsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Without this call the column fields would stay null after deserialization,
                // because the constructor that creates them does not run.
                InitVars();
            }

            /// <summary>
            /// Sets each field by name from Columns; a missing name yields null.
            /// </summary>
            internal void InitVars()
            {
                _columnBasedOn = Columns["BasedOn"];
                _columnDateFrom = Columns["DateFrom"];
                _columnDateTo = Columns["DateTo"];
            }

            public DataColumn BasedOnColumn { get { return _columnBasedOn; } }
            public DataColumn DateFromColumn { get { return _columnDateFrom; } }
            public DataColumn DateToColumn { get { return _columnDateTo; } }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// An index outside the rows throws IndexOutOfRangeException; for example, with one
            /// parameter row only index 0 is valid.
            /// </summary>
            public dtParamsRow this[int index] { get { return (dtParamsRow)Rows[index]; } }

            public dtParamsRow NewdtParamsRow() { return (dtParamsRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row already in this table or another one.
            /// </summary>
            public void AdddtParamsRow(dtParamsRow row) { Rows.Add(row); }

            public void RemovedtParamsRow(dtParamsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone makes the copy through CreateInstance and copies the three columns;
                // InitVars then points the fields at the copy's columns rather than the
                // original's.
                dtParamsDataTable clone = (dtParamsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtParamsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtParamsRow(builder); }

            protected override Type GetRowType() { return typeof(dtParamsRow); }
        }

        /// <summary>A row of the dtParams table.</summary>
        public partial class dtParamsRow : DataRow
        {
            private readonly dtParamsDataTable _table;

            internal dtParamsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtParamsDataTable)Table;
            }

            public string BasedOn
            {
                // This is a direct cast, so a DBNull cell throws InvalidCastException; call
                // IsBasedOnNull first when the value may be missing.
                get { return (string)this[_table.BasedOnColumn]; }
                set { this[_table.BasedOnColumn] = value; }
            }

            public bool IsBasedOnNull() { return IsNull(_table.BasedOnColumn); }

            public void SetBasedOnNull() { this[_table.BasedOnColumn] = Convert.DBNull; }

            public DateTime DateFrom
            {
                // Unboxing a DBNull cell to DateTime throws InvalidCastException; the getter never
                // substitutes a default.
                get { return (DateTime)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            /// <summary>
            /// Stores DBNull, after which IsDateFromNull returns true and the DateFrom getter
            /// throws.
            /// </summary>
            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            public DateTime DateTo
            {
                get { return (DateTime)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }
        }

        /// <summary>The dtTaxSummary table.</summary>
        [Serializable]
        public partial class dtTaxSummaryDataTable : TypedTableBase<dtTaxSummaryRow>
        {

            public dtTaxSummaryDataTable()
            {
                TableName = "dtTaxSummary";
            }

            protected dtTaxSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // dtTaxSummary has no column fields, so InitVars sets nothing here.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dtTaxSummaryRow this[int index] { get { return (dtTaxSummaryRow)Rows[index]; } }

            public dtTaxSummaryRow NewdtTaxSummaryRow() { return (dtTaxSummaryRow)NewRow(); }

            public void AdddtTaxSummaryRow(dtTaxSummaryRow row) { Rows.Add(row); }

            public void RemovedtTaxSummaryRow(dtTaxSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dtTaxSummaryDataTable clone = (dtTaxSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtTaxSummaryDataTable(); }

            /// <summary>
            /// DataTable.NewRow calls this, which makes each row of dtTaxSummary a dtTaxSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtTaxSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dtTaxSummaryRow); }
        }

        /// <summary>A row of the dtTaxSummary table.</summary>
        public partial class dtTaxSummaryRow : DataRow
        {
            private readonly dtTaxSummaryDataTable _table;

            internal dtTaxSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                // The builder attaches the row before this constructor body runs, so Table is
                // already the owning table.
                _table = (dtTaxSummaryDataTable)Table;
            }
        }
    }
}
