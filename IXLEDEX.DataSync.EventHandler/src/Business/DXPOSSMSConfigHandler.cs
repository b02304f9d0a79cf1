/*
 * Copies SMS gateway settings from the PosSmsGateway table of an event into local storage, with
 * one data-access upsert per row. Missing column values become 0 or an empty string through the
 * converter fallbacks passed with each read.
 */
using Common.DataSync;
using VeldeBex;
using VeldeBex.Reporting;
using NPOS.Types.DataSync;
using NPOS.Types.Inventory;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;

using System.Data.SqlClient;


namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXPOSSMSConfigHandler : DXEventHandlerBase
    {
        #region Variables
        private IDataSyncEventHandlerDataAccess _DAL;
        #endregion

        #region Constructor
        public DXPOSSMSConfigHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        #endregion Constructor

        protected override void HandleEvent(Common.Types.DataSync.IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;

                DataSet ds = dxEvent.Data;

                // PosSmsGateway must be in the DataSet, since its row count is read here before
                // the helper runs.
                Logger.Log(LogLevel.Trace, string.Format("DXPOSSMSConfigHandler: Updating POS SMSConfig. Records = {0}...", ds.Tables["PosSmsGateway"].Rows.Count), true);
                UpsertPOSSMSConfig(ds.Tables["PosSmsGateway"]);


            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Reads each row's ID, URL, credentials, port, country prefix and ISD flag and passes them
        /// to the DAL as read. A null table returns without a call, and an empty one makes no
        /// calls.
        /// </summary>
        private void UpsertPOSSMSConfig(DataTable POSSMSConfig)
        {
            if (POSSMSConfig == null)
                return;

            int ID = 0;
            string URL = string.Empty;
            string userName = string.Empty;
            string password = string.Empty;
            string port = string.Empty;
            int countryprefix = 0;
            int IncludeISDCode = 0;
            
            // Upsert POSSMSConfig 
            foreach (DataRow row in POSSMSConfig.Rows)
            {
               ID = DBValueToCLRConverter.ToInt(row["ID"], 0);
               URL = DBValueToCLRConverter.ToString(row["URL"], "");
               userName = DBValueToCLRConverter.ToString(row["userName"], "");
               password = DBValueToCLRConverter.ToString(row["password"], "");
               port = DBValueToCLRConverter.ToString(row["port"], "");
               // Both are read as integers with fallback 0, so a missing value reaches the DAL as
               // 0.
               countryprefix = DBValueToCLRConverter.ToInt(row["countryprefix"], 0);
               IncludeISDCode = DBValueToCLRConverter.ToInt(row["IncludeISDCode"], 0);
               
                _DAL.UpsertPOSSMSConfig(ID, URL, userName, password, port, countryprefix,IncludeISDCode);
            }
        }
    }
}
