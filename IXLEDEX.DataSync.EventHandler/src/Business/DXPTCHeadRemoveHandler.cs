/*
 * Marks a PTC head as extinct when a data-exchange event carries a PTCHeadRemove table.
 * HandleEvent logs the table's row count, passes the table on and restores the logger indent in a
 * finally block. The data-access call gets the head id, a fixed extinct flag of 1 and the current
 * date.
 */
using Common.DataSync.Business;
using Common.Types;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System;
using System.Data;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{/// <summary>
/// Update PTCHead when head is removed
/// </summary>
    public class DXPTCHeadRemoveHandler : DXEventHandlerBase
    {
        #region Private Variables

        IDataSyncEventHandlerDataAccess _DAL;

        #endregion

        #region Constructor

        public DXPTCHeadRemoveHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                DataSet ds = dxEvent.Data;

                Logger.Log(LogLevel.Debug, string.Format("DXPTCHeadRemoveHandler: Removing PTC head. Records = {0}...", ds.Tables["PTCHeadRemove"].Rows.Count), true);
                ExtinctPTCHead(ds.Tables["PTCHeadRemove"]);                
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Remove PTC head when primary acc is changed
        /// </summary>
        /// <param name="mopEventData">table containing detail about PTC head to remove</param>
        private void ExtinctPTCHead(DataTable mopEventData)
        {
            DateTime lastModifiedDate = AppContext.CurrentDate;
            // Only the first row is read, so any further rows are ignored. An empty table makes
            // Rows[0] throw before the data-access call.
            string pTCHeadId = DBValueToCLRConverter.ToString(mopEventData.Rows[0]["PTCHEADID"], "");
            // The extinct flag is the literal 1, and the timestamp is the current date rather than
            // a column of the row.
            _DAL.ExtinctPTCHead(pTCHeadId, 1, lastModifiedDate);                   
        }
    }
}
