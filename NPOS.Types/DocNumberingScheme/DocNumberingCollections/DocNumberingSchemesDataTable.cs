/*
 * Gives the numbering schemes their own DataTable named DocNumberingSchemes, with four fixed
 * columns.
 */
using System;
using System.Data;

namespace NPOS.Types.DocNumberingScheme.DocNumberingCollections
{
    /// <summary>
    /// Document numbering schemes offered for one menu: id, name, menu and sample number.
    /// </summary>
    [Serializable]
    public class DocNumberingSchemesDataTable : DataTable
    {
        /// <summary>
        /// Columns are added in this order: an int DocSchemeId, then the string columns
        /// DocSchemeName, MenuName and SampleNo. A new row starts with every cell set to DBNull.
        /// </summary>
        public DocNumberingSchemesDataTable()
            : base("DocNumberingSchemes")
        {
            Columns.Add("DocSchemeId", typeof(int));
            Columns.Add("DocSchemeName", typeof(string));
            Columns.Add("MenuName", typeof(string));
            Columns.Add("SampleNo", typeof(string));
        }

        /// <summary>
        /// Deserialization constructor, which a Serializable DataTable needs. The base constructor
        /// restores the columns from the stream.
        /// </summary>
        protected DocNumberingSchemesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
