/*
 * Applies a reason event by upserting each row of the event's Reason table, one UpsertReason call
 * per row. It writes through the data-access object resolved from the Unity container, inside a
 * log-indent increment that finally undoes.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXReasonHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXReasonHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dxdata;
            try
            {
                Logger.IndentLevel = Logger.IndentLevel + 1;
                dxdata = dxEvent.Data;

                // A DataSet without a Reason table makes Tables return null, so this throws before
                // any upsert.
                Logger.Log(LogLevel.Debug, string.Format("DXReasonHandler: Updating Reason. Records = {0}...", dxdata.Tables["Reason"].Rows.Count), true);

                UpdateReason(dxdata.Tables["Reason"]);
                
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// Reads ReasonId, Reason, Type and isExtinct from each row and makes one UpsertReason call
        /// per row. The timestamp is read once before the loop, so all rows of one event share it,
        /// and an empty table makes no calls.
        /// </summary>
        private void UpdateReason(System.Data.DataTable reason)
        {
            var reasonid = string.Empty;
            var reasontxt = string.Empty;
            var type = string.Empty;
            var isextinct = 0;
            var tempServerDateTime = AppContext.CurrentDate;
            foreach (DataRow row in reason.Rows)
            {
                //populate the object for each row
                reasonid = DBValueToCLRConverter.ToString(row["ReasonId"], "");
                reasontxt = DBValueToCLRConverter.ToString(row["Reason"], "");
                type = DBValueToCLRConverter.ToString(row["Type"], "");
                isextinct = DBValueToCLRConverter.ToInt(row["isExtinct"], 0);
                _DAL.UpsertReason(reasonid, reasontxt, type, isextinct, tempServerDateTime);
            }
        }
    }
}
