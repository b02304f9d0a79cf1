/*
 * Builds an in-memory data set holding one typed table, v_Report_DeliverySlip, which the
 * constructor creates, adds to Tables and exposes through a read-only property. The nested table
 * class makes the DataTable base produce its own types: NewRow goes through NewRowFromBuilder and
 * Clone goes through CreateInstance, so the casts in the typed accessors hold. Each row keeps a
 * reference to the table that built it.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>
    /// Delivery slip document.
    /// </summary>
    [Serializable]
    public partial class DeliverySlipDocumentData : DataSet
    {
        private v_Report_DeliverySlipDataTable _tablev_Report_DeliverySlip;

        public DeliverySlipDocumentData()
        {
            DataSetName = "DeliverySlipDocumentData";
            _tablev_Report_DeliverySlip = new v_Report_DeliverySlipDataTable();
            Tables.Add(_tablev_Report_DeliverySlip);
        }

        public v_Report_DeliverySlipDataTable v_Report_DeliverySlip { get { return _tablev_Report_DeliverySlip; } }

        public override DataSet Clone()
        {
            // Builds a new instance through the constructor instead of base.Clone, so the copy has
            // the one table the constructor adds and no rows.
            return new DeliverySlipDocumentData();
        }

        /// <summary>The v_Report_DeliverySlip table.</summary>
        [Serializable]
        public partial class v_Report_DeliverySlipDataTable : TypedTableBase<v_Report_DeliverySlipRow>
        {

            public v_Report_DeliverySlipDataTable()
            {
                TableName = "v_Report_DeliverySlip";
            }

            /// <summary>
            /// Called when a serialized table is restored; the base rebuilds its contents, then
            /// InitVars runs as it does after Clone.
            /// </summary>
            protected v_Report_DeliverySlipDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_DeliverySlipRow this[int index] { get { return (v_Report_DeliverySlipRow)Rows[index]; } }

            /// <summary>
            /// The row comes back detached; it joins the table only when passed to
            /// Addv_Report_DeliverySlipRow.
            /// </summary>
            public v_Report_DeliverySlipRow Newv_Report_DeliverySlipRow() { return (v_Report_DeliverySlipRow)NewRow(); }

            public void Addv_Report_DeliverySlipRow(v_Report_DeliverySlipRow row) { Rows.Add(row); }

            public void Removev_Report_DeliverySlipRow(v_Report_DeliverySlipRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone obtains the new table from CreateInstance, which is why the cast to
                // the typed table succeeds.
                v_Report_DeliverySlipDataTable clone = (v_Report_DeliverySlipDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_DeliverySlipDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_DeliverySlipRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_DeliverySlipRow); }
        }

        /// <summary>A row of the v_Report_DeliverySlip table.</summary>
        public partial class v_Report_DeliverySlipRow : DataRow
        {
            private readonly v_Report_DeliverySlipDataTable _table;

            internal v_Report_DeliverySlipRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_DeliverySlipDataTable)Table;
            }
        }
    }
}
