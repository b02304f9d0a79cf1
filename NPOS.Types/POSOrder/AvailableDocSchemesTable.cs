/*
 * Defines the AvailableDocSchemes typed table and its row class, nested in POSOrderItemCollection;
 * each row holds an int DocSchemeId and string DocScheme and SampleNo. The table's constructor
 * builds the three columns and keeps them in fields, and the row class reads and writes every cell
 * through those fields. The accessors therefore work only while the fields point at the table's
 * live columns. The serialization constructor and Clone get their columns another way, so they
 * call InitVars to rebind the fields by name. NewRow goes through NewRowFromBuilder, which is why
 * its result can be cast to AvailableDocSchemesRow. IPOSOrder.GetAvailableDocSchemes returns this
 * table type, but the POSOrderItemCollection constructor does not add it to its Tables.
 */
using System;
using System.Data;

namespace NPOS.Types.POSOrder
{
    public partial class POSOrderItemCollection
    {
        /// <summary>The AvailableDocSchemes table.</summary>
        [Serializable]
        public partial class AvailableDocSchemesDataTable : TypedTableBase<AvailableDocSchemesRow>
        {
            private DataColumn _columnDocSchemeId;
            private DataColumn _columnDocScheme;
            private DataColumn _columnSampleNo;

            public AvailableDocSchemesDataTable()
            {
                TableName = "AvailableDocSchemes";
                _columnDocSchemeId = new DataColumn("DocSchemeId", typeof(int));
                Columns.Add(_columnDocSchemeId);
                _columnDocScheme = new DataColumn("DocScheme", typeof(string));
                Columns.Add(_columnDocScheme);
                _columnSampleNo = new DataColumn("SampleNo", typeof(string));
                Columns.Add(_columnSampleNo);
            }

            protected AvailableDocSchemesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // base(info, context) restores the columns from the stream without running the
                // public constructor, so the three fields stay null until InitVars finds the
                // columns by name.
                InitVars();
            }

            internal void InitVars()
            {
                _columnDocSchemeId = Columns["DocSchemeId"];
                _columnDocScheme = Columns["DocScheme"];
                _columnSampleNo = Columns["SampleNo"];
            }

            public DataColumn DocSchemeIdColumn { get { return _columnDocSchemeId; } }
            public DataColumn DocSchemeColumn { get { return _columnDocScheme; } }
            public DataColumn SampleNoColumn { get { return _columnSampleNo; } }

            /// <summary>
            /// Rows.Count includes rows marked Deleted but not yet accepted: after adding three
            /// rows and calling Delete on one, Count is still 3.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public AvailableDocSchemesRow this[int index] { get { return (AvailableDocSchemesRow)Rows[index]; } }

            public AvailableDocSchemesRow NewAvailableDocSchemesRow() { return (AvailableDocSchemesRow)NewRow(); }

            public void AddAvailableDocSchemesRow(AvailableDocSchemesRow row) { Rows.Add(row); }

            public void RemoveAvailableDocSchemesRow(AvailableDocSchemesRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The base Clone creates the copy through CreateInstance and copies the schema.
                // InitVars then points the copy's fields at its own columns, so its rows don't
                // read this table's columns.
                AvailableDocSchemesDataTable clone = (AvailableDocSchemesDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AvailableDocSchemesDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AvailableDocSchemesRow(builder); }

            protected override Type GetRowType() { return typeof(AvailableDocSchemesRow); }
        }

        /// <summary>A row of the AvailableDocSchemes table.</summary>
        public partial class AvailableDocSchemesRow : DataRow
        {
            private readonly AvailableDocSchemesDataTable _table;

            internal AvailableDocSchemesRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AvailableDocSchemesDataTable)Table;
            }

            public int DocSchemeId
            {
                // A null DocSchemeId reads as DBNull, and the cast to int then throws
                // InvalidCastException, so call IsDocSchemeIdNull first.
                get { return (int)this[_table.DocSchemeIdColumn]; }
                set { this[_table.DocSchemeIdColumn] = value; }
            }

            public bool IsDocSchemeIdNull() { return IsNull(_table.DocSchemeIdColumn); }

            public void SetDocSchemeIdNull() { this[_table.DocSchemeIdColumn] = Convert.DBNull; }

            public string DocScheme
            {
                get { return (string)this[_table.DocSchemeColumn]; }
                set { this[_table.DocSchemeColumn] = value; }
            }

            public bool IsDocSchemeNull() { return IsNull(_table.DocSchemeColumn); }

            public void SetDocSchemeNull() { this[_table.DocSchemeColumn] = Convert.DBNull; }

            public string SampleNo
            {
                get { return (string)this[_table.SampleNoColumn]; }
                set { this[_table.SampleNoColumn] = value; }
            }

            public bool IsSampleNoNull() { return IsNull(_table.SampleNoColumn); }

            public void SetSampleNoNull() { this[_table.SampleNoColumn] = Convert.DBNull; }
        }
    }
}
