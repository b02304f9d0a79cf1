/*
 * Builds a typed DataSet with exactly one table, BelroZaMOP, which has a fixed set of columns. The
 * constructor creates the table and adds it to Tables, so the BelroZaMOP property and Tables hold
 * the same instance. The Clone and CreateInstance overrides keep copies typed.
 */
using System;
using System.Data;

namespace NPOS.Types.PaymentDrop
{
    /// <summary>
    /// The modes of payment of one payment drop with the amount dropped for each.
    /// </summary>
    [Serializable]
    public class PaymentDropMOPCollection : DataSet
    {
        private BelroZaMOPDataTable _tableBelroZaMOP;

        public PaymentDropMOPCollection()
        {
            DataSetName = "PaymentDropMOPCollection";
            _tableBelroZaMOP = new BelroZaMOPDataTable();
            Tables.Add(_tableBelroZaMOP);
        }

        public BelroZaMOPDataTable BelroZaMOP { get { return _tableBelroZaMOP; } }

        /// <summary>
        /// Returns a fresh instance, so the copy has the constructor's table and no rows. Tables or
        /// columns added to this instance later are not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new PaymentDropMOPCollection();
        }

        /// <summary>The BelroZaMOP table: one row a mode of payment.</summary>
        [Serializable]
        public class BelroZaMOPDataTable : DataTable
        {
            public BelroZaMOPDataTable()
            {
                TableName = "BelroZaMOP";
                Columns.Add("MOPId", typeof(int));
                Columns.Add("MOPName", typeof(string));
                Columns.Add("ShortCode", typeof(string));
                Columns.Add("Type", typeof(string));
                Columns.Add("CurrencyId", typeof(int));
                Columns.Add("DisplayOrder", typeof(int));
                // Stored as an int, not a bool.
                Columns.Add("IsCountApplicable", typeof(int));
                Columns.Add("Amount", typeof(decimal));
                // This is a column separate from MOPId.
                Columns.Add("BelroZaMOPId", typeof(int));
            }

            /// <summary>
            /// Needed so the table can be rebuilt from serialized data.
            /// </summary>
            protected BelroZaMOPDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }

            /// <summary>
            /// DataTable.Clone and Copy call this method, so their results stay BelroZaMOPDataTable
            /// instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new BelroZaMOPDataTable();
            }
        }
    }
}
