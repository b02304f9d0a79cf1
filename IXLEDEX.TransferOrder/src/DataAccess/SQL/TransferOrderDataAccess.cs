/*
 * SQL data access for transfer orders. It reads headers and items from views through the base
 * GetDataSet, runs parameterized SQL text for GRT statuses, packets and closing, and calls stored
 * procedures for item updates and event tracking. Save traps exceptions and returns the message,
 * and the business object treats any non-empty result as a failure.
 */
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.TransferOrder;
using System;

namespace IXLEDEX.TransferOrder.DataAccess.SQL
{
	public class TransferOrderDataAccess : DataAccessBaseSQL, ITransferOrderDataAccess
	{
        #region Public Methods

        /// <summary>
        /// Reads from the v_GRTAdviceDoc view, so the columns that Load reads must exist in that
        /// view.
        /// </summary>
        public DataSet GetTransferOrders(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            string viewName = "v_GRTAdviceDoc";

            return GetDataSet(viewName, columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetTransferOrderItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            string viewName = "v_GRTAdviceItem";

            return GetDataSet(viewName, columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Joins advice items to GRT items and GRT documents, returning only each linked GRT's
        /// status, aliased as status.
        /// </summary>
        public DataSet GetAdviceWiseGRT(string GRTAdviceDocId)
        {
            string sqlTemplate = "Select gd.Status status from GRTAdviceItem ga, GRTItem gi, GRTDoc gd " +
                                 " where ga.GRTAdviceItemId = gi.GRTAdviceItemId and gi.GRTDocId = gd.Id and ga.GRTAdviceDocId = @GRTAdviceDocId";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlTemplate);
            // A null id is sent as an empty string rather than as a database null.
            POSDB.AddInParameter(dbCommand, "GRTAdviceDocId", DbType.String, GRTAdviceDocId ?? string.Empty);

            return POSDB.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// The LEFT joins keep packets that have no GRT yet, with null GRT columns. DISTINCT
        /// collapses the duplicates produced when several advice items share one packet.
        /// </summary>
        public DataSet GetTransferOrderPackets(string GRTAdviceDocId)
        {
            string sqlTemplate = "SELECT distinct pd.PacketNo, pd.PacketDate, gd.DocNo GRTDocNo, gd.DocDate DocDate " +
                               "FROM GRTAdviceItem gai " +
                               "INNER JOIN PacketItem pdi ON gai.GRTAdviceItemId = pdi.GRTAdviceItemId " +
                               "INNER JOIN PacketDoc pd ON pdi.PacketDocId = pd.Id " +
                               "LEFT OUTER JOIN GRTItem gi ON gi.PacketDocId = pd.Id " +
                               "LEFT OUTER JOIN GRTDoc gd ON ISNULL(gi.GRTDocId, -10) = gd.Id " +
                               "WHERE gai.GRTAdviceDocId = @GRTAdviceDocId";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlTemplate);
            POSDB.AddInParameter(dbCommand, "GRTAdviceDocId", DbType.String, GRTAdviceDocId ?? string.Empty);

            return POSDB.ExecuteDataSet(dbCommand);
        }

        public void CloseGRTAdvice(string GRTAdviceDocId, int closedBy)
        {
            // Sets the header status to 'C'; this statement does not use the closedBy argument.
            string sqlTemplate = "Update GRTAdviceDoc set " +
                                   " Status = 'C' " +
                                   "where GRTAdviceDocId = @GRTAdviceDocId";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlTemplate);
            POSDB.AddInParameter(dbCommand, "GRTAdviceDocId", DbType.String, GRTAdviceDocId ?? string.Empty);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Only the item id, remarks and cancelled quantity reach the stored procedure. Returns an
        /// empty string on success or the exception text on failure.
        /// </summary>
        public string Save(string GRTAdvicetemId, string remarks, decimal orderQty, decimal packetQty, decimal transferredQty, decimal cancelledQty)
        {
            try
            {
                string sqlCommand = "spGRTAdviceItemUpd";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                POSDB.AddInParameter(dbCommand, "GRTAdviceItemId", DbType.String, GRTAdvicetemId);
                POSDB.AddInParameter(dbCommand, "CancellationRemarks", DbType.String, remarks);
                POSDB.AddInParameter(dbCommand, "CancelledQty", DbType.Decimal, cancelledQty);
                POSDB.ExecuteNonQuery(dbCommand);

                return string.Empty;
                
            }
            catch (Exception exce)
            {
                return exce.Message;
            }
            
        }

        /// <summary>
        /// Inserts an event row stamped with the local current time. The NewId output parameter is
        /// declared but never read back.
        /// </summary>
        public void TrackEvent( string eventType, string refCode)
        {
            //event track
            string sqlCommand = "spEventTrackIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(dbCommand, "EventType", DbType.String, CLRToDBValueConverter.ConvertString(eventType));
            POSDB.AddInParameter(dbCommand, "RefCode", DbType.String, CLRToDBValueConverter.ConvertString(refCode));
            POSDB.AddInParameter(dbCommand, "EventTime", DbType.DateTime, System.DateTime.Now);
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(dbCommand);
        }

		#endregion Public Methods
	}
}
