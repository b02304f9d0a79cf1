/*
 * SQL Server data access for goods receive advices. Four list methods read the advice, item,
 * packet and value views through the base GetDataSet helper with an optional column list, filter
 * and sort order. GetGRCAdviceDocStatus runs a parameterized join that returns the advice status,
 * replenishment source site type and site name. RevertGRCAdvice runs a stored procedure with the
 * advice id.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS.Types.GoodReceiveAdvice;

namespace IXLEDEX.GoodReceiveAdvice.DataAccess.SQL
{
    public class GoodReceiveAdviceDataAccess : DataAccessBaseSQL, IGoodReceiveAdviceDataAccess
    {
        #region IGoodReceiveAdviceDataAccess Members

        /// <summary>
        /// Each Get method reads one view named after its entity. Callers may pass null for the
        /// column list or sort order, as the model does.
        /// </summary>
        public DataSet GetAdvices(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCAdviceDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetAdviceItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCAdviceItem", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetAdvicePackets(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCAdvicePacket", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetAdviceValue(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCAdviceValue", columnsToFetch, criteria, sortOrder);
        }

        public DataTable GetGRCAdviceDocStatus(string GRCAdviceDocId)
        {
            // The inner join drops an advice that has no matching replenishment source. ISNULL
            // turns a null Status or SiteType into an empty string, but Name is not wrapped, so
            // SiteName can still be DBNull.
            string sqlCommand = @"SELECT ISNULL(GRCAdviceDoc.Status, '') AS Status, "
                               + "ISNULL(StoreReplnSource.SiteType, '') AS SiteType, "
                               + "StoreReplnSource.Name AS SiteName "
                               + "FROM GRCAdviceDoc INNER JOIN StoreReplnSource ON GRCAdviceDoc.StoreReplnSourceId = StoreReplnSource.StoreReplnSourceId "
                               + "WHERE GRCAdviceDoc.GRCAdviceDocId = @GRCAdviceDocId";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlCommand);
            // The id is bound as a string parameter rather than concatenated into the SQL text.
            POSDB.AddInParameter(dbCommand, "GRCAdviceDocId", DbType.String, GRCAdviceDocId);
            DataSet dataSetAdvice = POSDB.ExecuteDataSet(dbCommand);

            // Only the first table of the result set is returned; it has zero or more rows.
            return dataSetAdvice.Tables[0];
        }

        public void RevertGRCAdvice(String GRCAdviceDocId)
        {
            String spName = "";

            spName = "spGRCAdviceRevert";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);

            // Runs spGRCAdviceRevert with the advice id; any result the procedure returns is not
            // read.
            POSDB.AddInParameter(dbCommand, "GRCAdviceDocId", DbType.String, GRCAdviceDocId);
            POSDB.ExecuteNonQuery(dbCommand);
        }
        #endregion
    }
}
