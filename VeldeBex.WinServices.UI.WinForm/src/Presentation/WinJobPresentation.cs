/*
 * Serves as the presentation model behind the scheduled job manager view. It loads the job table
 * from an IWinServiceManager into a BindingSource, tracks the selected row's job name and
 * description, and exposes start, stop, activate and deactivate commands plus status-derived
 * properties for the view to bind. The constructor picks which Windows service name to control,
 * then calls BindToDomainModels, which fills the list, reads the service status and raises
 * DataBindingChanged so the view rebinds. Property changes from the service manager are re-raised
 * under the same names, and disposing this model unsubscribes from and disposes the manager, so
 * this object owns the manager's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Microsoft.Practices.Unity;

using VeldeBex.Core;
using VeldeBex.Types.WinServices;

namespace VeldeBex.WinServices.UI.WinForm.Presentation
{
	/// <summary>
	/// This class represents the Presentation Model for the Win service Job Manager.
	/// </summary>
	public class WinJobPresentation : PresentationModelBase
	{
		/// <summary>
		/// Owned by this model: it is disposed and set to null in UnbindFromDomainModels.
		/// </summary>
		private VeldeBex.Types.WinServices.IWinServiceManager _winServiceManager;
        /// <summary>
        /// Set from the ServiceJobName column whenever the list's current row changes; ActivateJob
        /// and DeactivateJob act on this name.
        /// </summary>
        private string _currentJobName;
        private string _currentJobDescription;
        /// <summary>
        /// Raw status text from the service manager, which ServiceStatus maps to 1, 0 or -1.
        /// </summary>
        private string _schedulerServiceStatus;
        private bool _isSchedulerServiceInstalled;
        /// <summary>
        /// Readonly, but reassigned in the constructor, which C# allows; the initializer value is
        /// what is used when the application is not detected as running at parent.
        /// </summary>
        private readonly string SCHEDULERSERVICENAME = "TORDARIXPOSScheduler";
        private UserAction _lastAction = null;
        private BindingSource _jobList = new BindingSource();

		#region Public Contructor. -----------------------------------------------

		/// <summary>
		/// Create a new instance of WinJobPresentation.
		/// </summary>
		/// <param name="winservice">IWinServiceManager.</param>
		public WinJobPresentation(IWinServiceManager winservice)
		{
			_winServiceManager = winservice;

			DisplayName = "Scheduled Job Manager";

            _jobList = new BindingSource();
            // Keeps _currentJobName and the description in step with the row selected in the grid.
            _jobList.CurrentChanged += _bsServices_CurrentChanged;

			// Stays false when no detection service is registered, so the POS scheduler name is
			// chosen below.
			bool isrunningatparent = false;

			// if Unity is configured to load ParentChildDetectionService check whether this application is running at parent or child
			if (Unity.Instance.IsRegistered<VeldeBex.Security.IParentChildDetectionService>())
			{
				VeldeBex.Security.IParentChildDetectionService detectionService = Unity.Instance.Resolve<VeldeBex.Security.IParentChildDetectionService>();
				isrunningatparent = detectionService.IsRunningAtParent();  
			}

			if (isrunningatparent)
				SCHEDULERSERVICENAME = "TORDARIXSchedulerService";
			else
                SCHEDULERSERVICENAME = "TORDARIXPOSScheduler";

			// Runs last so the service name is settled before it is used to read the install flag
			// and the status.
			BindToDomainModels();
        }

        #endregion

        #region Protected Methods. -----------------------------------------------

		protected override void OnDispose()
		{
			UnbindFromDomainModels();
		}

		#endregion

		#region Public Properties. ----------------------------------------------

		/// <summary>
        /// Gets Binding source.
        /// </summary>
        public BindingSource List 
        {
            get 
            {
                return _jobList; 
            }
        }

        /// <summary>
        /// Gets or Sets current job description to display.
        /// </summary>
        public string JobDescription
        {
            get 
            {
                return _currentJobDescription;
            }
            private set 
            {
                _currentJobDescription = value;
                OnPropertyChanged("JobDescription");
            }
        }

        /// <summary>
        /// Get or Set Scheduler Engine Service Status
        /// </summary>
        public string SchedulerServiceStatus
        {
            get
            {
                return _schedulerServiceStatus;
            }
            private set
            {
                _schedulerServiceStatus = value;
                OnPropertyChanged("SchedulerServiceStatus");
                // ServiceStatusDisplay is derived from this value, so its bindings are told to
                // refresh too.
                OnPropertyChanged("ServiceStatusDisplay");
            }
        }
             

		#endregion

		#region Public Methods. -------------------------------------------------

		/// <summary>
		/// Activate a selected job
		/// </summary>
		public void ActivateJob()
		{
			// Uses the name recorded by _bsServices_CurrentChanged for the grid's current row; it
			// stays null until a row has become current.
			_winServiceManager.ActivateJob(_currentJobName);
		}

		/// <summary>
		/// Deactivate a selected job
		/// </summary>
		public void DeactivateJob()
		{
			_winServiceManager.DeactivateJob(_currentJobName);
		}

		/// <summary>
		/// View log information for a job.
		/// </summary>
		/// <param name="jobName"></param>
		public void ViewJobLog(string jobName)
		{
			// Resolves the form registered under the name AppSettingsUI, passes jobName to its
			// constructor parameter of that name, and shows it modally.
			Form jobSettingForm = Unity.Instance.Resolve<Form>("AppSettingsUI",
				new ParameterOverride("jobName", jobName));
			jobSettingForm.ShowDialog();
		}

		/// <summary>
		/// Start a Win Service
		/// </summary>
		/// <param name="name">Name of the service</param>
        public void StartService(string name)
        {
            // The name argument is not used; the call always targets the service name chosen in
            // the constructor.
            _winServiceManager.StartService(SCHEDULERSERVICENAME);
            // Assigned through the setter so the status label and derived properties get change
            // notifications.
            SchedulerServiceStatus = _winServiceManager.GetServiceStatus(SCHEDULERSERVICENAME);
        }

		/// <summary>
		/// Stop a Win Service
		/// </summary>
		/// <param name="name">Name of the service</param>
        public void StopService(string name)
        {
            _winServiceManager.StopService(SCHEDULERSERVICENAME);
            SchedulerServiceStatus = _winServiceManager.GetServiceStatus(SCHEDULERSERVICENAME);
        }

        /// <summary>
        /// Start button enable state
        /// </summary>
        public bool ServiceStartEnabled
        {
            get 
            {
				if (ServiceStatus == -1) 
                    return false;
				// Example: status "Stopped" gives 0, so Start is enabled; "Running" gives 1 and
				// disables it; any unknown text gives -1 and disables both Start and Stop.
				return ((ServiceStatus == 1) ? false : true);
            }
        }

        /// <summary>
        /// Stop button enable state
        /// </summary>
        public bool ServiceStopEnabled
        {
            get 
            {
				if (ServiceStatus == -1)
                    return false;
				return ((ServiceStatus == 1) ? true : false);
            }
        }

		/// <summary>
		/// Get Service Status
		/// </summary>
		private int ServiceStatus
		{
			get
			{
				// Compared upper-cased, so "running" and "Running" both map to 1; any other text,
				// such as an empty string, maps to -1.
				if (SchedulerServiceStatus.ToUpper() == "RUNNING")
					return 1;
				else if (SchedulerServiceStatus.ToUpper() == "STOPPED")
					return 0;
				else
					return -1;
			}
		}

        /// <summary>
        /// Get the display status of the Service
        /// </summary>
        public String ServiceStatusDisplay
        {
            get 
            {
                // Normalises the casing of the raw status; every value other than running or
                // stopped is shown as Not Installed.
                if (ServiceStatus == 1)
                    return "Running";
                else if (ServiceStatus == 0)
                    return "Stopped";
				else if (ServiceStatus == -1)
					return "Not Installed";
				else
					return "Not Installed"; ;
            }
        }

		#endregion

		#region Private Methods ----------------------------------------

		/// <summary>
		/// Register to various domain models.
		/// </summary>
		protected override void BindToDomainModels()
		{
			// Returns early once UnbindFromDomainModels has cleared the manager.
			if(_winServiceManager is null)
				return;

            _winServiceManager.PropertyChanged += _winservice_PropertyChanged;

            // Get the scheduler engine service jobs.
            WinServiceCollection.JobsDataTable table = _winServiceManager.GetJobs(null, null, null);
            // The extended properties are set before the table becomes the DataSource, so they are
            // already present when the grid binds. The list is read-only, four columns are hidden,
            // and the name and active columns split the width 80/20 and get their own captions.
            Utilities.AddTableProperty(table, ExtendedTableProperties.ReadOnly, true);
            Utilities.AddColumnProperty(table.ServiceJobShortCodeColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(table.DescriptionColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(table.TypeNameColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(table.AppSettingCategoryColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(table.ServiceJobNameColumn, ExtendedColumnProperties.WidthInPercentage, 80);
			Utilities.AddColumnProperty(table.IsEnabledColumn, ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(table.ServiceJobNameColumn, ExtendedColumnProperties.Caption, "Job Name");
			Utilities.AddColumnProperty(table.IsEnabledColumn, ExtendedColumnProperties.Caption, "Active");
			Utilities.AddColumnProperty(table.IsEnabledColumn, ExtendedColumnProperties.ForceBoolean, true);
			
            _jobList.DataSource = table;

			_isSchedulerServiceInstalled = _winServiceManager.IsServiceInstalled(SCHEDULERSERVICENAME);
			// Assigned to the field directly, so no PropertyChanged fires here;
			// OnDataBindingChanged below makes the view rebind and read the new values.
			_schedulerServiceStatus = _winServiceManager.GetServiceStatus(SCHEDULERSERVICENAME);

			OnDataBindingChanged();
		}

		/// <summary>
		/// Unregister from Domain Models.
		/// </summary>
		protected override void UnbindFromDomainModels()
		{
            if (_winServiceManager is null)
                return;

            // Unsubscribes before Dispose so the manager no longer references this model; clearing
            // the field makes a second call return early.
            _winServiceManager.PropertyChanged -= _winservice_PropertyChanged;
            _winServiceManager.Dispose();
            _winServiceManager = null;
        }
		
        private void _winservice_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Re-raises the manager's property name unchanged, so only bindings to a property with
            // that same name on this model are refreshed.
            OnPropertyChanged(e.PropertyName);
        }

        private void _bsServices_CurrentChanged(object sender, EventArgs e)
        {
            // With no current row, as with an empty list, the previously selected job name and
            // description stay in place.
            if (_jobList.Current is null)
                return;

            DataRow row = ((DataRowView)_jobList.Current).Row;
            // DB nulls become empty strings.
            _currentJobName = DBValueToCLRConverter.ToString(row["ServiceJobName"], "");
            _currentJobDescription = DBValueToCLRConverter.ToString(row["Description"], "");

            // Both fields are set directly, so one notification is raised here; the view binds
            // only the description.
            OnPropertyChanged("JobDescription");
        }

		#endregion
	}
}
