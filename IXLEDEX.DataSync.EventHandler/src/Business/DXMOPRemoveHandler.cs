/*
 * Handles a MOP removal event by marking one MOP extinct. The MOPId from the first row of the
 * event's "MOP Remove" table is passed to the data-access layer with flag 1 and the current
 * application date.
 */
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;

using AppContext = VeldeBex.AppContext;
using Common.DataSync.Business;
using DBValueToCLRConverter = VeldeBex.DBValueToCLRConverter;
using VeldeBex;
using NPOS.Types.DataSync;
using IXLEDEX.Inventory.Business;
using NPOS.Types.Inventory;
using Common.Types.DataSync;


namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXMOPRemoveHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXMOPRemoveHandler()
        {
            this._DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                DataSet dsEvent = dxEvent.Data;


                Logger.Log(LogLevel.DataSync, String.Format("DXMOPRemoveHandler: Removing MOP. Records = {0}...", dsEvent.Tables["MOP Remove"].Rows.Count), true);
                ExtinctMOP(dsEvent.Tables["MOP Remove"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
          
        }
        private void ExtinctMOP(DataTable mopEventData)
        {
            DateTime extictionDate = AppContext.CurrentDate;

            // Only the first row is read and any further rows are ignored. The table must hold at
            // least one row, since Rows[0] throws on an empty one.
            string dbMOPId = DBValueToCLRConverter.ToString(mopEventData.Rows[0]["MOPId"], "");
            _DAL.ExtictMOP(dbMOPId, 1, extictionDate);
            
        }

    }
}
