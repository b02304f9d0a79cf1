/*
 * Decides whether this machine is a server by looking for an installed Windows service named
 * "TORDARIXPOSScheduler". It can also write a terminal's server flag through the SQL data-access
 * class. The lookup result is cached in static fields, so every instance shares it.
 */
using VeldeBex.Core;
using IXLEDEX.Security.Business.DataAccess.SQL;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;

namespace IXLEDEX.Security.Business
{
    public class ServerMachineDetector : IServerMachineDetectionService
    {
        private static bool _isServerMachine = false;
        private static bool _serverMachineResolutionDone = false;

        public ServerMachineDetector()
        {
        }

        /// <summary>
        /// The first call lists the services and caches the answer. Later calls return the cached
        /// value for the life of the process, even if services are added or removed.
        /// </summary>
        public bool IsServerMachine()
        {
            if (!_serverMachineResolutionDone)
            {
                bool bRet = false;
                string serviceName = "TORDARIXPOSScheduler";
                ServiceController[] scServices;
                scServices = ServiceController.GetServices();
                foreach (ServiceController scTemp in scServices)
                {
                    if (scTemp.ServiceName == serviceName)
                        bRet = true;
                }
                _isServerMachine = bRet;
                _serverMachineResolutionDone = true;
            }
            return _isServerMachine;
        }

        /// <summary>
        /// A new SQL data-access object is created on each call, whatever the DatabaseType setting
        /// is.
        /// </summary>
        public void MarkCurrentTerminalAsServer(int? currentTerminalId, bool isServer)
        {
            ServerMachineDetectorDataAccess dataAccessObject = new ServerMachineDetectorDataAccess();
            dataAccessObject.UpdateCurrentTerminalServerStatus(currentTerminalId, isServer);
        }
    }
}
