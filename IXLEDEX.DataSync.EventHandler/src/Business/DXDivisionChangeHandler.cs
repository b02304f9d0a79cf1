/*
 * Handles a division-change event by upserting each row of the event's Division table, one
 * UpsertDivision call per row. It writes through the data-access object resolved from the Unity
 * container, and the log indent raised at the start is restored in finally.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    internal class DXDivisionChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXDivisionChangeHandler()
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

                // Looks up the Division table by name. If the event lacks that table, Tables
                // returns null and the Rows access throws before anything is written.
                Logger.Log(LogLevel.Debug, string.Format("DXDivisionChangeHandler: Updating Division. Records = {0}...", dxdata.Tables["Division"].Rows.Count), true);
                UpdateDivision(dxdata.Tables["Division"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }
        /// <summary>
        /// Each row supplies DIVISIONID, NAME, ALIAS and DISPLAYORDER. The locals are overwritten
        /// on every pass, so values never leak between rows, and an empty table makes no calls.
        /// </summary>
        private void UpdateDivision(System.Data.DataTable division)
        {
            //reset the object
            var tempdivisionID = string.Empty;
            var tempdivisionName = string.Empty;
            var tempaddressAlias = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            foreach (DataRow rowdivision in division.Rows)
            {
                //populate the object for each row
                tempdivisionID = DBValueToCLRConverter.ToString(rowdivision["DIVISIONID"], "");
                tempdivisionName = DBValueToCLRConverter.ToString(rowdivision["NAME"], "");
                tempaddressAlias = DBValueToCLRConverter.ToString(rowdivision["ALIAS"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowdivision["DISPLAYORDER"], 0);

                _DAL.UpsertDivision(tempdivisionID, tempdivisionName, tempaddressAlias, tempdisplayOrder);
            }
        }

    }
}
