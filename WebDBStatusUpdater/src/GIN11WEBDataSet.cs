/*
 * Defines a typed DataSet with one table, v_DataExchange, whose columns and DataExchangeId primary
 * key are fixed in its constructor. The table overrides its row factory so every row it creates is
 * a v_DataExchangeRow, which lets callers read the id through a typed property instead of by
 * column name.
 */
using System;
using System.Data;

namespace WebDBStatusUpdater
{
    /// <summary>
    /// Typed data set of the web database's data exchange rows, with their status read from the
    /// signature.
    /// </summary>
    public class GIN11WEBDataSet : DataSet
    {
        public GIN11WEBDataSet()
        {
            DataSetName = "GIN11WEBDataSet";
            Tables.Add(new v_DataExchangeDataTable());
        }

        public v_DataExchangeDataTable v_DataExchange
        {
            // The cast holds because the constructor adds this table under that name. If the table
            // were removed, the string indexer returns null and so does this property.
            get { return (v_DataExchangeDataTable)Tables["v_DataExchange"]; }
        }

        public class v_DataExchangeDataTable : DataTable
        {
            public v_DataExchangeDataTable()
                : base("v_DataExchange")
            {
                Columns.Add("DataExchangeId", typeof(int));
                Columns.Add("DxsendId", typeof(int));
                Columns.Add("SenderCUID", typeof(string));
                Columns.Add("DxReceiveId", typeof(int));
                Columns.Add("ReceiverCUID", typeof(string));
                Columns.Add("Status", typeof(int));
                Columns.Add("StatusDisplay", typeof(string));
                Columns.Add("FileSize", typeof(long));
                Columns.Add("Error", typeof(string));
                Columns.Add("InternalError", typeof(string));
                Columns.Add("CP", typeof(string));
                Columns.Add("Signature", typeof(byte[]));
                Columns.Add("CreatedOn", typeof(DateTime));
                Columns.Add("LastModifiedOn", typeof(DateTime));
                // With this key, adding a second row with the same DataExchangeId throws a
                // ConstraintException.
                PrimaryKey = new DataColumn[] { Columns["DataExchangeId"] };
            }

            /// <summary>
            /// GetRowType and NewRowFromBuilder must agree, so that NewRow and Fill both produce
            /// v_DataExchangeRow objects.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(v_DataExchangeRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new v_DataExchangeRow(builder);
            }

            /// <summary>
            /// Clone and Copy call this, so their results keep the typed columns and rows.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new v_DataExchangeDataTable();
            }
        }

        public class v_DataExchangeRow : DataRow
        {
            internal v_DataExchangeRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int DataExchangeId
            {
                // The cast throws InvalidCastException when the column holds DBNull.
                get { return (int)this["DataExchangeId"]; }
                set { this["DataExchangeId"] = value; }
            }
        }
    }
}
