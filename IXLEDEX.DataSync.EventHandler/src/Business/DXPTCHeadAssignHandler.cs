/*
 * Adds PTC heads from a data-exchange event by upserting each row of its PTCHead table through the
 * data-access layer. HandleEvent raises the logger indent, hands the table to UpsertPTCHead and
 * restores the indent in a finally block, whether or not a row throws. UpsertPTCHead converts each
 * column, falling back to empty strings and 0 for nulls, and makes one upsert call per row. The
 * data-access object comes from the Unity container when the handler is built.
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
/// Add new PTC Head in the POS
/// </summary>
    public class DXPTCHeadAssignHandler : DXEventHandlerBase
    {
        #region Private Variables

        IDataSyncEventHandlerDataAccess _DAL;

        #endregion

        #region Constructor

        public DXPTCHeadAssignHandler()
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

                // If the event's DataSet has no PTCHead table, the indexer yields null and the
                // Rows access inside UpsertPTCHead throws; the indent is still restored.
                UpsertPTCHead(ds.Tables["PTCHead"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Add new PTC Head in the POS
        /// </summary>
        /// <param name="PTCHead">PTC Head table</param>
        private void UpsertPTCHead(DataTable PTCHead)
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
                // Once an earlier row has set the date, a null date falls back to that row's value
                // rather than the current date. For example, a first row with date D and a second
                // row with null are both upserted with D.
                lastModifiedDate = DBValueToCLRConverter.ToDateTime(row["LASTMODIFIEDON"], lastModifiedDate);

                // Logs the table's total row count on every iteration, not the position of the
                // current row.
                Logger.Log(LogLevel.Debug, string.Format("DXPTCHeadAssignHandler: Upserting PTCHeads. Records = {0}...", PTCHead.Rows.Count), true);
                _DAL.UpsertPTCHeads(pTCHeadId,pTCHeadName , pTCHeadMode, description, isExtinct, lastModifiedDate);                
            }
        }
    }
}
