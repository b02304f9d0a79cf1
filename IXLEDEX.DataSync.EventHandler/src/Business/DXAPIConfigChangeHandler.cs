/*
 * Applies API configuration rows received in a data-exchange event to the local store. HandleEvent
 * takes the "PosApiConfig" table from the event's DataSet, logs its row count and passes it to
 * DeleteInsertAPIConfig. For each row, that method deletes the record with the row's id and then
 * inserts the row's values under the same id, so the row replaces any earlier record. The
 * data-access object is resolved from the Unity container once in the constructor and shared by
 * all rows. The logger indent is raised for the whole event and restored in finally, even when
 * processing throws.
 */
using System;
using System.Linq;
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;
using System.Data;
using VeldeBex;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXAPIConfigChangeHandler : DXEventHandlerBase
    {
        #region Fields

        private IDataSyncEventHandlerDataAccess _DAL;
        #endregion Fields

        #region Functions

        public DXAPIConfigChangeHandler()
            : base() 
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();        
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                DataSet ds = dxEvent.Data;

                Logger.Log(DXLogType.information, String.Format("DXAPIConfigChangeHandler: Assigning API configuration. Records = {0}...", ds.Tables["PosApiConfig"].Rows.Count));

                DeleteInsertAPIConfig(ds.Tables["PosApiConfig"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        private void DeleteInsertAPIConfig(DataTable APIConfig)
        {
            if (APIConfig == null) return;

            int POSApiConfigId = 0;
            String				HOBaseUrl ;
            DateTime			EffectiveFrom  ;
            String				APIKey;

            foreach (DataRow dr in APIConfig.Rows)
            {
                // The second argument of each conversion is the fallback: 0 for the id, empty text
                // for the URL and key, and the current time for EffectiveFrom.
                POSApiConfigId = DBValueToCLRConverter.ToInt(dr["POSAPICONFIGID"], 0);
                // The delete runs before the insert so that a repeated id replaces the existing
                // record rather than adding a second one.
                _DAL.DeleteAPIConfig(POSApiConfigId);

                HOBaseUrl = DBValueToCLRConverter.ToString(dr["HOBASEURL"], "");
                EffectiveFrom = DBValueToCLRConverter.ToDateTime(dr["EFFECTIVEFROM"], DateTime.Now);
                APIKey = DBValueToCLRConverter.ToString(dr["APIKEY"], "");

                _DAL.InsertAPIConfig(POSApiConfigId, HOBaseUrl, EffectiveFrom, APIKey);
            }
        }
        #endregion Functions
    }
}
