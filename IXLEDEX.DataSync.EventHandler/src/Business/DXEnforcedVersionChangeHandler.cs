/*
 * Copies the enforced version carried by a version-change event into the local system info through
 * the data access object; only the first row of the SysInfo table counts.
 */
using System;
using System.Data;
using Common.DataSync;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXEnforcedVersionChangeHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXEnforcedVersionChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try{
                Logger.IndentLevel += 1;
                var dsLayoutChange = dxEvent.Data;

                Logger.Log(5, string.Format("DXEnforcedVersionChangeHandler: Updating SYSINFO Records = {0}...",
                    dsLayoutChange.Tables["SysInfo"].Rows.Count), true);
                UpdateSysInfo(dsLayoutChange.Tables["SysInfo"]);
            }
            finally{
                Logger.IndentLevel-=1;
            }
        }

        /// <summary>
        /// Does nothing when the table is null or empty. With several rows, only the first row's
        /// EnforcedVersion is used, and a null value falls back to an empty string.
        /// </summary>
        private void UpdateSysInfo(DataTable sysInfo)
        {
            if (sysInfo == null) return;
            if (sysInfo.Rows.Count == 0) return;

            var enforcedVersion = string.Empty;

            enforcedVersion = DBValueToCLRConverter.ToString(sysInfo.Rows[0]["EnforcedVersion"], "");

            _DAL.UpdateEnforcedVersionInSysInfo(enforcedVersion);
        }
    }
}
