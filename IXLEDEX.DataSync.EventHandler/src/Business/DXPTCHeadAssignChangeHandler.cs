/*
 * Reads the PTCHead table from an incoming data-exchange event and passes each row to the
 * data-access layer's PTC head upsert, one call per row. HandleEvent raises the logger indent for
 * the whole run and lowers it again in a finally block. The indent is therefore restored even when
 * a row fails and the exception propagates. The data-access object is resolved once from the Unity
 * container in the constructor and reused for every event this instance handles.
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
/// Update PTCHead table when PTCMaster head is updated
/// </summary>
    public class DXPTCHeadAssignChangeHandler : DXEventHandlerBase
    {
        #region Private Variables

        IDataSyncEventHandlerDataAccess _DAL;

        #endregion

        #region Constructor

        public DXPTCHeadAssignChangeHandler()
        {
            // Resolved at construction, so a missing container registration for this interface
            // fails when the handler is created, not when the first event arrives.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                DataSet ds = dxEvent.Data;

                // The log line reads the PTCHead table before the upsert does, so an event without
                // that table throws here; the finally block still restores the indent.
                Logger.Log(LogLevel.Debug, string.Format("DXPTCHeadAssignChangeHandler: Updating PTCHead. Records = {0}...", ds.Tables["PTCHead"].Rows.Count), true);
                UpsertPTCHeads(ds.Tables["PTCHead"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Update the PTC Heads when the event is raised from POS Admin 
        /// </summary>
        /// <param name="PTCHead">PTCHead data table</param>
        private void UpsertPTCHeads(DataTable PTCHead)
        {
            string pTCHeadId = string.Empty;
            string pTCHeadName = string.Empty;
            string pTCHeadMode = string.Empty;
            string description = string.Empty;
            int isExtinct = 0;
            // Seeds the LASTMODIFIEDON fallback. The variable carries over between rows, so a row
            // with a null date takes the previous row's date, and only a leading null row gets the
            // current date.
            DateTime lastModifiedDate = AppContext.CurrentDate;

            foreach (DataRow row in PTCHead.Rows)
            {
                pTCHeadId = DBValueToCLRConverter.ToString(row["PTCHEADID"], "");
                pTCHeadName = DBValueToCLRConverter.ToString(row["PTCHEADNAME"], "");
                pTCHeadMode = DBValueToCLRConverter.ToString(row["PTCHEADMODE"], "");
                description = DBValueToCLRConverter.ToString(row["DESCRIPTION"], "");
                isExtinct = DBValueToCLRConverter.ToInt(row["ISEXTINCT"], 0);
                lastModifiedDate = DBValueToCLRConverter.ToDateTime(row["LASTMODIFIEDON"], lastModifiedDate);

                Logger.Log(LogLevel.Debug, string.Format("DXPTCHeadAssignHandler: Upserting PTCHeads. Records = {0}...", PTCHead.Rows.Count), true);
                _DAL.UpsertPTCHeads(pTCHeadId,pTCHeadName , pTCHeadMode, description, isExtinct, lastModifiedDate);                
            }
        }
    }
}
