using System;
using System.Text;
using System.Data;
using System.Data.Common;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Common.Types.ReportLayout;
using System.Data.SqlClient;
using System.IO;
using Common.Types;
using VeldeBex.Core;
using SortOrder = VeldeBex.Core.SortOrder;


namespace Common.ReportLayout.DataAccess.SQL
{
    /// <summary>
    /// Concrete Data Access Logic Component for ReportLayout for SQL Server
    /// </summary>
    public partial class ReportLayoutDataAccess : DataAccessBaseSQL, IReportLayoutDataAccess
    {
        /// <summary>
        /// Buffer size
        /// </summary>
        private const int SQLServerBufferLength = 4096;

        /// <summary>
        /// GetLayout
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="criteria"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public DataSet GetLayout(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_ReportLayout", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetLayoutData
        /// </summary>
        /// <param name="layoutId"></param>
        /// <returns></returns>
        public byte[] GetLayoutData(int layoutId)
        {
            byte[] array = null; 
            SqlConnection cnn = null;
            SqlDataReader reader = null;
            try
            {
                // The query reads the view, so the returned bytes are whatever the view exposes
                // for the layout's LayoutData.
                string sqlCommand = "Select LayoutData from v_ReportLayout where LayoutId = @LayoutId";
                cnn = (SqlConnection)POSDB.CreateConnection();
                SqlCommand cmd = new SqlCommand(sqlCommand, cnn);
                cmd.Parameters.AddWithValue("@LayoutId", layoutId);
                cnn.Open();
                reader = cmd.ExecuteReader();
                // With no matching row or a null LayoutData value, null is returned.
                if (!reader.Read() || reader.IsDBNull(0))
                {
                    return null;
                }

                MemoryStream stream = new MemoryStream();
                
                // Reserve the bytes for holding data within a buffer that is not preliminary allocated  
                long offset = 0L;
                // The buffer length sets only the size of each round trip, not a limit on the
                // total content.
                int bufferSize = SQLServerBufferLength;
                long actualRead;

                do
                {
                    // Get the BLOB data bytes from the layout view
                    array = new byte[bufferSize];
                    // GetBytes returns fewer bytes than requested only on the last chunk, which
                    // ends the loop; for example 10000 bytes are read as 4096, 4096 and 1808.
                    actualRead = reader.GetBytes(0, offset, array, 0, bufferSize);
                    stream.Write(array, 0, (int)actualRead);
                    offset += actualRead;
                } while (actualRead == bufferSize);

                byte[] layoutContent = stream.ToArray();
                stream.Dispose();
                return layoutContent;
             }
            finally
            {
                if (reader != null) reader.Dispose();
                if (cnn != null) cnn.Dispose();
            }
        }

        /// <summary>
        /// GetLayoutList
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="criteria"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public System.Data.DataSet GetLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("V_REPORTLAYOUT", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// DeleteLayout
        /// </summary>
        /// <param name="layoutId"></param>
        public void DeleteLayout(int layoutId)
        {
            string cmdText = "DELETE FROM REPORTLAYOUT WHERE LAYOUTID = @LayoutId";
            DbCommand cmd = POSDB.GetSqlStringCommand(cmdText);
            POSDB.AddInParameter(cmd, "@LayoutId", DbType.Int32, layoutId);
            POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Exports the allocated layouts.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="drowAllocatedLayouts">The drow allocated layouts.</param>
        /// <returns>byte[]</returns>
        public byte[] ExportAllocatedLayouts(string path, DataRow drowAllocatedLayouts)
        {
            // RefCode in an allocation row holds the layout Id to export.
            return GetLayoutData(DBValueToCLRConverter.ToInt(drowAllocatedLayouts["RefCode"]));
        }


        /// <summary>
        /// Gets the allocated layouts.
        /// </summary>
        /// <returns> System.Data.DataSet</returns>
        public DataSet GetAllocatedReportLayouts()
        {
            // Only allocation rows whose type is RPL are returned.
            return GetDataSet("psite_allocation_detail", null, new FilterCriteria("Allocation_Type = 'RPL'"), null);
        }
    }
}
