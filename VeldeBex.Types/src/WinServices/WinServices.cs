using System.Data;
using VeldeBex.Core;

namespace VeldeBex.Types.WinServices
{
    /// <summary>
    /// Data-access contract for scheduler jobs, which are switched on and off by short code.
    /// </summary>
    public interface IWinServiceDataAccess
    {
        /// <summary>
        /// Get service jobs without and with selection
        /// </summary>
        /// <param name="columnsToFetch">ColumnList of service jobs to fetch</param>
        /// <param name="criteria">FilterCriteria of service jobs for the query</param>
        /// <param name="sortOrder">SortOrder for the query</param>
        DataSet GetJobs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Description => Activate a job (requires execute permission)
        /// </summary>
        /// <param name="jobShortCode">Shortcode of the job to activate</param>
        void ActivateJob(string jobShortCode);

        /// <summary>
        /// Description => Change job to in-active so not executed (requires execute permission)
        /// </summary>
        /// <param name="jobShortCode">Shortcode of the job to make in-active</param>
        void DeactivateJob(string jobShortCode);

    }
    /// <summary>
    /// Controls installed Windows services by service name and scheduler jobs by short code.
    /// </summary>
    public interface IWinServiceManager : Core.IBusinessObject
    {

        /// <summary>
        /// Descriptions => Returns a datatable of the jobs configured in the scheduler service
        /// </summary>        
        /// <param name="columns">Columns to fetch</param>
        /// <param name="criteria">Filter criteria</param>
        /// <param name="sortOrder">Sort ordering</param>
        WinServiceCollection.JobsDataTable GetJobs(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Description => Start a service
        /// </summary>
        /// <param name="name">Name of the service to start</param>
        void StartService(string name);

        /// <summary>
        /// Description => Stop a service
        /// </summary>
        /// <param name="name">Name of the service to stop</param>
        void StopService(string name);

        /// <summary>
        /// Description => Get the installation path of the service
        /// </summary>
        /// <param name="name">Name of the service</param>
        string GetServiceAssemblyPath(string name);

        /// <summary>
        /// Description => Get the service log path
        /// </summary>
        /// <param name="name">Name of the service</param>
        string GetServiceLogPath(string name);

        /// <summary>
        /// Description => Activate a job (requires execute permission)
        /// </summary>
        /// <param name="name">Shortcode of the job to activate</param>
        void ActivateJob(string name);

        /// <summary>
        /// Description => Change job to in-active so not executed (requires execute permission)
        /// </summary>
        /// <param name="name">Shortcode of the job to make in-active</param>
        void DeactivateJob(string name);

        /// <summary>
        /// Description => Get the service status
        /// </summary>
        /// <param name="name">Name of the service</param>
        string GetServiceStatus(string name);

        /// <summary>
        /// Description => If the service is installed on the system;
        /// </summary>
        /// <param name="name">Name of the service</param>
        bool IsServiceInstalled(string name);

    }
}
