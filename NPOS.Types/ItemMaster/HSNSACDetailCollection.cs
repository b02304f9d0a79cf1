/*
 * Typed DataSet that builds two named tables for an item's GST rates by HSN/SAC code and exposes
 * them through typed properties. The tables are created in the constructor and looked up by name
 * afterwards.
 */
using System;
using System.Data;

namespace NPOS.Types.ItemMaster
{
    /// <summary>
    /// An item's GST rates by HSN/SAC code: the rate rows of its code and the slab-wise rows.
    /// </summary>
    [Serializable]
    public class HSNSACDetailCollection : DataSet
    {
        public HSNSACDetailCollection()
        {
            DataSetName = "HSNSACDetailCollection";
            // The properties below find these tables by the TableName each sets for itself. Both
            // tables carry HSNSACMasterId and HSNSACDetailId, but no DataRelation is added, so
            // callers match rows themselves.
            Tables.Add(new HSNSACDetailDataTable());
            Tables.Add(new HSNSACSlabDetailDataTable());
        }

        /// <summary>
        /// Yields null when no table has that name, and throws InvalidCastException when the table
        /// under that name is not an HSNSACDetailDataTable.
        /// </summary>
        public HSNSACDetailDataTable HSNSACDetail { get { return (HSNSACDetailDataTable)Tables["HSNSACDetail"]; } }

        public HSNSACSlabDetailDataTable HSNSACSlabDetail { get { return (HSNSACSlabDetailDataTable)Tables["HSNSACSlabDetail"]; } }

        /// <summary>The rate rows of an HSN/SAC code (v_HSNSACDetail).</summary>
        [Serializable]
        public class HSNSACDetailDataTable : DataTable
        {
            public HSNSACDetailDataTable()
            {
                TableName = "HSNSACDetail";
                Columns.Add("HSNSACDetailId", typeof(string));
                Columns.Add("HSNSACMasterId", typeof(string));
                Columns.Add("EffectiveDate", typeof(DateTime));
                Columns.Add("GSTRateId", typeof(string));
                Columns.Add("Remarks", typeof(string));
                Columns.Add("SlabAppl", typeof(int));
                Columns.Add("SlabBasis", typeof(string));
            }

            /// <summary>
            /// Lets DataTable.Clone and Copy create this typed table, with its columns, instead of
            /// a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new HSNSACDetailDataTable();
            }
        }

        /// <summary>The slab-wise rates of an HSN/SAC code, with the tax rates of each slab.</summary>
        [Serializable]
        public class HSNSACSlabDetailDataTable : DataTable
        {
            public HSNSACSlabDetailDataTable()
            {
                TableName = "HSNSACSlabDetail";
                Columns.Add("HSNSACMasterId", typeof(string));
                Columns.Add("HSNSACDetailId", typeof(string));
                Columns.Add("EffectiveDate", typeof(DateTime));
                Columns.Add("TaxName", typeof(string));
                Columns.Add("IGSTRate", typeof(decimal));
                Columns.Add("CGSTRate", typeof(decimal));
                Columns.Add("SGSTRate", typeof(decimal));
                Columns.Add("CessRate", typeof(decimal));
                Columns.Add("GSTRateId", typeof(string));
                Columns.Add("AmountFrom", typeof(decimal));
                // Spelled Slabappl and Slabbasis here, unlike SlabAppl and SlabBasis in the detail
                // table.
                Columns.Add("Slabappl", typeof(int));
                Columns.Add("Slabbasis", typeof(string));
            }

            protected override DataTable CreateInstance()
            {
                return new HSNSACSlabDetailDataTable();
            }
        }
    }
}
