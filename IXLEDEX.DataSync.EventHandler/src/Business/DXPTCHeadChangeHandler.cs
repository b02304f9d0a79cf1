/*
 * Applies PTC head changes from a data-exchange event by sending each row of its PTCHead table to
 * the data-access layer's update routine. HandleEvent raises the logger indent, passes the table
 * to UpdatePTCHead and restores the indent in a finally block. Each row's columns are converted
 * with empty-string and 0 defaults for nulls before one update call is made per row. The
 * data-access object is resolved from the Unity container in the constructor.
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
    public class DXPTCHeadChangeHandler : DXEventHandlerBase
    {
        #region Private Variables

        IDataSyncEventHandlerDataAccess _DAL;

        #endregion

        #region Constructor

        public DXPTCHeadChangeHandler()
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

                // A missing PTCHead table makes this indexer return null, and the Rows access
                // inside UpdatePTCHead then throws.
                UpdatePTCHead(ds.Tables["PTCHead"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Update the PTC Head when the event is raised from POS Admin 
        /// </summary>
        /// <param name="PTCHead">PTCHead data table</param>
        private void UpdatePTCHead(DataTable PTCHead)
        {
            string pTCHeadId = string.Empty;
            string pTCHeadName = string.Empty;
            string pTCHeadMode = string.Empty;
            string description = string.Empty;
            int isExtinct = 0;
            DateTime lastModifiedDate = AppContext.CurrentDate;

            foreach (DataRow row in PTCHead.Rows)
            {
                pTCHeadId = DBValueToCLRConverter.ToString(row["PTCHEADID"], "");
                pTCHeadName = DBValueToCLRConverter.ToString(row["PTCHEADNAME"], "");
                pTCHeadMode = DBValueToCLRConverter.ToString(row["PTCHEADMODE"], "");
                description = DBValueToCLRConverter.ToString(row["DESCRIPTION"], "");
                isExtinct = DBValueToCLRConverter.ToInt(row["ISEXTINCT"], 0);
                // A null date falls back to the previous row's value, and to the current date only
                // for a first row or a run of leading nulls.
                lastModifiedDate = DBValueToCLRConverter.ToDateTime(row["LASTMODIFIEDON"], lastModifiedDate);

                Logger.Log(LogLevel.Debug, string.Format("DXPTCHeadChangeHandler: Updating PTCHeads. Records = {0}...", PTCHead.Rows.Count), true);
                // Unlike the assign handlers, this calls UpdatePTCHeads, with the same six
                // arguments in the same order.
                _DAL.UpdatePTCHeads(pTCHeadId,pTCHeadName , pTCHeadMode, description, isExtinct, lastModifiedDate);                
            }
        }
    }
}
