/*
 * Reads this site's version and CP strings and the parent's CP string through the data-sync data
 * access layer. That layer is resolved from the Unity container at construction, together with the
 * peer manager and logger. Each getter delegates directly, with no caching or checks.
 */
using VeldeBex;
using Common.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using System.Data.SqlClient;

namespace Common.DataSync.Business
{    
    public class ALMERELVersionManager:ICPOSVersionManager
    {
        private IDataSyncDataAccess _DAL;
        private IPeerManager _peerManager;
        private ILogger _logger;

        public ALMERELVersionManager()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncDataAccess>();
            _peerManager = Unity.Instance.Resolve<IPeerManager>();
            _logger = Unity.Instance.Resolve<ILogger>();
        }

 
        //Methods
        public string GetSelfVersion_Local()
        {
            return _DAL.GetSiteLocal_Post_SC_UPDATE_Version();
        }

        public string GetSelfCP_Local()
        {
            return _DAL.GetSiteLocal_Post_SC_UPDATE_CP();
        }
        public string GetParentCP_Local()
        {
            return _DAL.GetParentCP_Local();
        }

   
    }
}
