/*
 * Replaces the locally stored EMR loyalty configuration with the name/value pairs in the event's
 * "EMRConfiguration" table. The existing configuration is deleted through the data-access layer,
 * and then each incoming row is inserted. The data-access object is resolved from the Unity
 * container in the constructor, and the log indent is restored in a finally block.
 */
using System;
using System.Data;
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex;
using Common.Types;
using VeldeBex.Core;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXEMRConfigChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXEMRConfigChangeHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;

                DataSet dsData;

                dsData = dxEvent.Data;

                Logger.Log(5, string.Format("DXEMRConfigChangeHandler: Assigning EMR loyalty configuration. Records = {0}...", dsData.Tables["EMRConfiguration"].Rows.Count), true);
                DeleteInsertEMRConfig(dsData.Tables["EMRConfiguration"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// The delete runs once, before any insert, so after a full run the stored configuration
        /// holds only this event's rows; an empty table leaves it with nothing.
        /// </summary>
        private void DeleteInsertEMRConfig(DataTable EMRConfig)
        {
            // A null table returns before the delete, so the existing configuration stays in
            // place, whereas an empty table clears it.
            if (EMRConfig == null)
                return;

            _DAL.DeleteEMRConfiguration();

            string configName = string.Empty;
            string configValue = string.Empty;
            foreach (DataRow drEMRConfig in EMRConfig.Rows)
            {
                configName = DBValueToCLRConverter.ToString(drEMRConfig["configname"]);
                configValue = DBValueToCLRConverter.ToString(drEMRConfig["configvalue"]);

                _DAL.InsertEMRConfiguration(configName, configValue);
            }
        }
    }
}
