/*
 * Runs queries and updates against the website database for data sync, all through the data access
 * layer, which is resolved from the Unity container along with the logger and peer manager. Two
 * methods inspect web site rows: one treats an empty site table as a blank database, and the other
 * reads the RecoveryMode of the site matching the base peer's CUID. The rest delegate directly for
 * restore, restoration mode, published site counts and last sync time.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using Common.Types.DataSync;
using Microsoft.Practices.Unity;
using System.Data.SqlClient;
using System.Data;

namespace Common.DataSync.Business
{
    /// <summary>
    /// <para> Contains methods that are executed against the website database.</para> 
    /// </summary>
    public class WebDBManager : IWebDBManager
    {
        private IDataSyncDataAccess _DAL;
        private ILogger _logger;
        private IPeerManager _peerManager;
        // class members
        private string cuid = string.Empty;
        private string parentCUID = string.Empty;
        private string nposCPVersion = string.Empty;
        private string nposSWVersion = string.Empty;
        private string name = string.Empty;
        private string alias = string.Empty;
        private int isExtinct = 0;
        private string sitekey = string.Empty;
        private int id = 0;
        private DateTime? storeStartdate;

        //constructors

        public WebDBManager()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncDataAccess>();
            _logger = Unity.Instance.Resolve<ILogger>();
            _peerManager = Unity.Instance.Resolve<IPeerManager>();
        }

        //Methods

        public bool IsDatabaseBlank()
        {
            // Any site row means the database is not blank; only the row count is checked.
            DataSet ds = _DAL.GetSiteInfo_Web(null, null, null);


            if (ds.Tables[0].Rows.Count == 0) { return true; } else { return false; }

        }

        public DataSet GetSiteParentInfo()
        {
            return _DAL.GetSiteParentInfo_Web();
           
        }

        public bool IsInChildRestoreMode()
        {
            // The base peer CUID, or an empty string if it is null, has its single quotes doubled
            // so it stays one SQL string literal in the filter.
            DataSet ds = _DAL.GetSiteInfo_Web(null, new FilterCriteria("CUID = '" + (_peerManager.BasePeer.PeerCUID ?? string.Empty).Replace("'", "''") + "'"), null);
            int iRecoveryMode = 0;
            // Only a RecoveryMode of exactly 1 means restore mode; no matching row, a null value
            // or any other number gives false.
            if (ds.Tables[0].Rows.Count > 0)
               iRecoveryMode = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["RecoveryMode"],0);

            if (iRecoveryMode == 1)
                return true;
            else
                return false;
        }

        public void RestoreParent()
        {
            _DAL.RestoreParent();

        }

        public void RestoreChild()
        {
            _DAL.RestoreChild();
        }

        //always called by child
        public int GetPublishedSiteCount_Local()
        {
            return _DAL.GetPublishedSiteCount_Local();
        }

        //called by WebDB
        public int GetPublishedSiteCount_Web()
        {
            return _DAL.GetPublishedSiteCount_Web();
        }

        public void SetParentRestorationMode()
        {
            _DAL.SetParentRestorationMode();
        }

        public void ClearParentRestorationMode() 
        {
            _DAL.ClearParentRestorationMode();
        }

        public void UpdateLastSyncTime_Web()
        {
            _DAL.UpdateLastSyncTime_Web();
        }
    }
}
