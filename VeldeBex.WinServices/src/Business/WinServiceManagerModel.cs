/*
 * Manages the scheduler Windows service and its jobs. It reads job rows through an
 * IWinServiceDataAccess resolved from Unity, queries WMI for a service's executable folder, and
 * starts, stops and checks services by name through the ServiceController aliased below.
 * Initialize must run before the other members, since it sets the data-access object and the
 * parent flag. GetJobs fills the cached _job table, and ActivateJob and DeactivateJob write a
 * change to the database and then update that cache in memory. Create, get, edit and delete rights
 * are tied to the roles the module rights reader returns for the ServiceConfig module code.
 */
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.WinServices;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;
using System.Management;

namespace VeldeBex.WinServices.Business
{
    public class WinServiceManagerModel : Core.BusinessObjectBase, IWinServiceManager
    {
        #region Variables

        ServiceController _serviceController;
        ServiceInstaller _serviceInstaller;
        IWinServiceDataAccess _DAL;

        WinServiceCollection.ServicesDataTable _service = null;
        /// <summary>
        /// Set by GetJobs and read by ActivateJob and DeactivateJob. It stays null until GetJobs
        /// has run, so those two methods need GetJobs to be called first.
        /// </summary>
        WinServiceCollection.JobsDataTable _job = null;
        /// <summary>
        /// True when the detection service reports running at the parent. It stays false when no
        /// such service is registered, and it picks which fixed service name StartService and
        /// StopService use.
        /// </summary>
        bool _isRunningAtParent;

        #endregion

        #region Constants

        const string ModuleShortCode = "ServiceConfig";

        #endregion

        #region Initialize

        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IWinServiceDataAccess>();
            _serviceController = new ServiceController();
            _serviceInstaller = new ServiceInstaller();
            // The service is resolved only when it is registered, so Initialize does not fail
            // where no detection service exists; the flag then keeps its default of false.
            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService pcServ = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningAtParent = pcServ.IsRunningAtParent();
            }

        }

        #endregion

        #region GetJobs method

        public WinServiceCollection.JobsDataTable GetJobs(ColumnList columns, FilterCriteria criteria,
                                            SortOrder sortOrder)
        {
            DataSet ds = new DataSet();

            ds = _DAL.GetJobs(columns, criteria, sortOrder);

            _job = new WinServiceCollection.JobsDataTable();
            // Copies the first table of the returned set into the typed table, which is also kept
            // in _job as the cache that the activate and deactivate methods edit.
            Utilities.BuildTypedDataTable(_job, ds.Tables[0]);
            return _job;
        }

        #endregion


        #region WinService methods

        /// <summary>
        /// This method returns the path to the executing assembly of the specified service.
        /// </summary>
        public string GetServiceAssemblyPath(string serviceName)
        {
            // Doubles backslashes and escapes double quotes so the name can sit inside the quoted
            // WQL string; a null name becomes an empty one.
            string escapedName = (serviceName ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                "SELECT PathName FROM Win32_Service WHERE Name = \"" + escapedName + "\""))
            {
                // Only the first matching service is used, and Path.GetDirectoryName reduces its
                // PathName to the folder part.
                foreach (ManagementObject service in searcher.Get())
                {
                    return Path.GetDirectoryName(service["PathName"].ToString());
                }
            }

            // Reached only when WMI returns no service with that name.
            throw new FileNotFoundException("Service not found.");
        }

        /// <summary>
        /// The folder the service writes its logs to, as the scheduler service sets it:
        /// CommonApplicationData\TORDARIX\Logs\serviceName.
        /// </summary>
        public string GetServiceLogPath(string serviceName)
        {
            // The folder is only built here, not checked, so it is returned whether or not it
            // exists on disk.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.Combine("TORDARIX", "Logs", serviceName));
        }


        public void StartService(string serviceName)
        {
            // The passed name is replaced: the parent flag picks one of two fixed scheduler
            // service names, so the caller's value has no effect.
            if (_isRunningAtParent)
                serviceName = "TORDARIXSchedulerService";
            else
                serviceName = "TORDARIXPOSScheduler";

            if (IsServiceInstalled(serviceName))
            {
                ServiceController controller = new ServiceController(serviceName);
                controller.Start();
                // Waits up to 30 seconds for the Running state before reading the status.
                TimeSpan span = new TimeSpan(0, 0, 30);
                controller.WaitForStatus(ServiceControllerStatus.Running, span);
                GetServiceStatus(serviceName);
            }
            else
                throw new BLLException(string.Format(AppContext.VeldeBexResourceManager.GetString("Service_NotInstalled")));
        }

        /// <summary>
        /// Stop the Windows Service and wait until it reaches the 'stopped' status.
        /// </summary>
        public void StopService(string serviceName)
        {
            // Makes the same fixed-name choice as StartService.
            if (_isRunningAtParent)
                serviceName = "TORDARIXSchedulerService";
            else
                serviceName = "TORDARIXPOSScheduler";

            if (IsServiceInstalled(serviceName))
            {
                ServiceController controller = new ServiceController(serviceName);
                try
                {
                    controller.Stop();
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                }
                
                // The wait runs after the try block, whether or not Stop succeeded.
                TimeSpan span = new TimeSpan(0, 0, 30);
                controller.WaitForStatus(ServiceControllerStatus.Stopped, span);
                GetServiceStatus(serviceName);
            }
            else
                throw new BLLException(string.Format(AppContext.VeldeBexResourceManager.GetString("Service_NotInstalled")));
        }

        public void ActivateJob(string jobName)
        {
            // The short code comes from a fresh database query, not from _job. An empty code,
            // meaning no job matched, skips the database update.
            string jobShortCode = GetJobShortCodeByName(jobName);
            if (jobShortCode.Length > 0)
                _DAL.ActivateJob(jobShortCode);
            
            // The cached row is updated even when no short code was found. A name such as O'Neil
            // is escaped to O''Neil for the filter, and only the first matching row changes.
            DataRow[] rows = _job.Select("ServiceJobName = '" + EscapeFilterValue(jobName) + "'");
            if (rows.Length != 0)
                rows[0]["IsEnabled"] = 1;
        }

        public void DeactivateJob(string jobName)
        {
            string jobShortCode = GetJobShortCodeByName(jobName);
            if (jobShortCode.Length > 0)
                _DAL.DeactivateJob(jobShortCode);

            // Mirrors ActivateJob, but writes 0 to both the database and the cached row.
            DataRow[] rows = _job.Select("ServiceJobName = '" + EscapeFilterValue(jobName) + "'");
            if (rows.Length != 0)
                rows[0]["IsEnabled"] = 0;
        }

        /// <summary>
        /// Get the status for the specified Service, if found in the registry or a message stating that 
        /// the service is not installed.  Returns the status as a string.
        /// </summary>
        /// <param name="Name">Name of the Service to check for</param>
        public string GetServiceStatus(string Name)
        {
            string serviceName = Name;
            if (IsServiceInstalled(serviceName))
            {
                ServiceController sc = new ServiceController(serviceName);
                ServiceControllerStatus status = sc.Status;

                // Returns the enum name, such as Running or Stopped; a missing service gives the
                // literal Not Installed instead.
                return status.ToString();
            }
            else
            {
                return "Not Installed";
            }
        }

        /// <summary>
        /// Determine if the Service is installed or not.  Returns a bool.
        /// </summary>
        /// <param name="serviceName">Name of the Service to check for.</param>
        public bool IsServiceInstalled(string serviceName)
        {
            bool serviceInstalled = false;
            // Takes a snapshot of all services and compares each ServiceName by exact,
            // case-sensitive string equality. The loop has no break, so it always scans the full
            // list.
            ServiceController[] services = ServiceController.GetServices();

            //Loop through the Services collection, checking 
            //each service's short name for the supplied name.
            foreach (ServiceController service in services)
            {
                if (service.ServiceName == serviceName)
                    serviceInstalled = true;
            }
            return serviceInstalled;
        }


        #endregion

        #region Authorization Rules

        /// <summary>
        /// The module's edit roles may add to the Services and Jobs collections, while editing
        /// those collections is granted only to DummyRole.RoleName.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> roles = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            base.AuthorizationRules.AllowAddToCollection("Services", roles.ToArray());
            base.AuthorizationRules.AllowAddToCollection("Jobs", roles.ToArray());
            base.AuthorizationRules.AllowEditCollection("Services", DummyRole.RoleName);
            base.AuthorizationRules.AllowEditCollection("Jobs", DummyRole.RoleName);
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Each of the four object rights is read separately from the rights reader for the
        /// ServiceConfig code and registered against this type.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

            List<string> roles = moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(WinServiceManagerModel), roles.ToArray());

            roles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(WinServiceManagerModel), roles.ToArray());

            roles = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(WinServiceManagerModel), roles.ToArray());

            roles = moduleRightsReader.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowDelete(typeof(WinServiceManagerModel), roles.ToArray());

        }

        #endregion

        #region Helpers

        string GetJobShortCodeByName(string jobName)
        {
            // Queries by name through the data layer with no column list or sort order; the name
            // is quote-escaped for the filter.
            DataSet ds = _DAL.GetJobs(null, new FilterCriteria("ServiceJobName = '" + EscapeFilterValue(jobName) + "'"), null);
            if (ds.Tables[0].Rows.Count == 0)
                return "";

            // Takes the short code of the first matching row, with an empty fallback passed to the
            // converter.
            return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["ServiceJobShortCode"], "");
        }

        static string EscapeFilterValue(string value)
        {
            // Doubles each single quote so the value stays inside a quoted filter literal, so a'b
            // becomes a''b; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }
        

        #endregion
    }
}
