/*
 * Reads and deletes report layout rows through the database object POSDB, which comes from the
 * base class. GetLayout and GetLayoutList both hand off to the base GetDataSet over the report
 * layout view; the only difference is the case of the view name. GetLayoutData opens its own
 * SqlConnection, reads LayoutData from the first returned row in chunks and joins them into one
 * byte array. DeleteLayout runs a DELETE against the REPORTLAYOUT table.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.IO;

using VeldeBex.Core;

using Common.Types.ReportLayout;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Common.ReportLayoutManager.DataAccess.SQL
{
    public partial class ReportLayoutDataAccess : DataAccessBaseSQL, IReportLayoutDataAccess
    {
        #region Private Const Fields

        /// <summary>
        /// The chunk size also ends the read loop, because a read shorter than this stops it.
        /// </summary>
        private const int SQLServerBufferLength = 4096; // Get a chunk 4k each time.

        #endregion

        #region IReportLayoutDataAccess Members

        public DataSet GetLayout(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_ReportLayout", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// To retrieve the binary data for the given report layout key
        /// </summary>
        /// <param name="layoutId">Key of the Report Layout whose data is to be retrieved</param>
        public byte[] GetLayoutData(int layoutId)
        {
            var LayoutData = new Byte[SQLServerBufferLength];
            SqlConnection conn = null;
            try
            {
                string OracleSQLControllerNumberID = "Select LayoutData from v_ReportLayout where LayoutId = ";
                string LayoutDataSelectSql = OracleSQLControllerNumberID + layoutId;
                var cmd = new SqlCommand(LayoutDataSelectSql, (SqlConnection)this.POSDB.CreateConnection());
                // The connection is kept in a variable declared outside the try, so finally can
                // close it if Open, ExecuteReader or the chunk loop throws.
                conn = (SqlConnection)cmd.Connection;
                conn.Open();

                var reader = cmd.ExecuteReader();
                // Only the first row is read, and column 0 is LayoutData.
                reader.Read();


                var stream = new MemoryStream();
                long startIndex = 0, retval;

                // For a 10000-byte value the reads return 4096, 4096 and 1808; the short third
                // read ends the loop. For exactly 8192 bytes a third read returns 0, writes
                // nothing and ends it.
                do // Get the chunks using a do-while loop and write to the stream.
                {
                    LayoutData = new Byte[SQLServerBufferLength];
                    retval = reader.GetBytes(0, startIndex, LayoutData, 0, SQLServerBufferLength);
                    stream.Write(LayoutData, 0, (int)retval);
                    // startIndex is the offset within the field where the next GetBytes call
                    // starts.
                    startIndex += retval;
                } while (retval == SQLServerBufferLength);

                // ToArray copies only the bytes written, so the result is exactly as long as the
                // field.
                var buf = stream.ToArray();
                stream.Dispose();

                return buf;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        public DataSet GetLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Same query as GetLayout, except the view name is written in upper case.
            return base.GetDataSet("V_REPORTLAYOUT", columnsToFetch, criteria, sortOrder);
        }

        public void DeleteLayout(int layoutId)
        {
            // The int key is joined into the text as its decimal form, and rows are deleted from
            // the base table rather than from the view.
            string LayoutDelSql = "DELETE FROM REPORTLAYOUT WHERE LAYOUTID =" + layoutId;
            DbCommand PayToolCmd = base.POSDB.GetSqlStringCommand(LayoutDelSql);
            base.POSDB.ExecuteNonQuery(PayToolCmd);
        }

        #endregion
    }
}
