/*
 * Wraps an IAppSettings object and exposes its three tables through binding sources that grids
 * bind to. Get reads the settings and marks which columns show and which can be edited. It then
 * points each source at its table with one shared group filter and raises the binding change. Save
 * commits pending grid edits before saving and then calls Get again. Disposing detaches the
 * sources and disposes the settings object, leaving _settings null.
 */
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.AppSettings;
using VeldeBex.Windows.Forms;

namespace VeldeBex.AppSettings.UI.WinForm.Presentation
{
    /// <summary>
    /// The application, backup and data sync settings (IAppSettings), each category a list whose
    /// values are edited in place and saved together. A job's name (jobName, empty for all) keeps
    /// the lists to that settings group.
    /// </summary>
    public class AppSettingsPresentation : PresentationModelBase
    {
        /// <summary>
        /// This field is not readonly because UnbindFromDomainModels sets it to null.
        /// </summary>
        private IAppSettings _settings;
        private readonly string _jobName;
        private readonly BindingSource _applicationSettings = new BindingSource();
        private readonly BindingSource _backupSettings = new BindingSource();
        private readonly BindingSource _dataSyncSettings = new BindingSource();

        public AppSettingsPresentation(IAppSettings settings, string jobName)
        {
            _settings = settings;
            _jobName = jobName;
            DisplayName = "Settings";
            BindToDomainModels();
        }

        public BindingSource ApplicationSettings
        {
            get { return _applicationSettings; }
        }

        public BindingSource BackupSettings
        {
            get { return _backupSettings; }
        }

        public BindingSource DataSyncSettings
        {
            get { return _dataSyncSettings; }
        }

        public override bool IsDirty
        {
            // Dirtiness comes from the settings object rather than the base flag, and reads false
            // once that object has been released.
            get { return _settings != null && _settings.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        /// <summary>Reads the settings of every category.</summary>
        public void Get()
        {
            _settings.Get(null);
            Describe(_settings.ApplicationSettings);
            Describe(_settings.BackupSettings);
            Describe(_settings.DataSyncSettings);
            // A null or empty job name gives no filter, so all rows show. "Job's Run" becomes
            // AppSettingGroup = 'Job''s Run'; the doubled quote keeps the name a single literal in
            // the row filter expression.
            string filter = string.IsNullOrEmpty(_jobName) ? null : "AppSettingGroup = '" + _jobName.Replace("'", "''") + "'";
            _applicationSettings.DataSource = _settings.ApplicationSettings;
            _applicationSettings.Filter = filter;
            _backupSettings.DataSource = _settings.BackupSettings;
            _backupSettings.Filter = filter;
            _dataSyncSettings.DataSource = _settings.DataSyncSettings;
            _dataSyncSettings.Filter = filter;
            OnDataBindingChanged();
        }

        /// <summary>A setting shows its name and description; only its value is edited.</summary>
        private static void Describe(System.Data.DataTable settings)
        {
            foreach (System.Data.DataColumn column in settings.Columns)
            {
                // Only these three columns are visible, and every column except Value is marked
                // read-only.
                bool shown = column.ColumnName == "AppSettingName" || column.ColumnName == "Description" || column.ColumnName == "Value";
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Visible, shown);
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.ReadOnly, column.ColumnName != "Value");
            }
            // The widths set below for the visible columns add up to 100 percent (30 + 40 + 30).
            Utilities.AddColumnProperty(settings.Columns["AppSettingName"], ExtendedColumnProperties.Caption, "Setting");
            Utilities.AddColumnProperty(settings.Columns["AppSettingName"], ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(settings.Columns["Description"], ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(settings.Columns["Value"], ExtendedColumnProperties.WidthInPercentage, 30);
        }

        /// <summary>Saves the changed values, says so, and reads them again.</summary>
        public void Save()
        {
            // EndEdit commits a cell still being edited into its table, so Save also stores the
            // value typed last.
            _applicationSettings.EndEdit();
            _backupSettings.EndEdit();
            _dataSyncSettings.EndEdit();
            _settings.Save();
            WindowsHelper.ShowSaveSuccessful();
            // Reading again after the save shows the grids the stored values.
            Get();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
            // After the first call _settings is null, so a second call does nothing.
            if (_settings == null)
                return;
            // The grids' sources are detached before the tables' owner is disposed.
            _applicationSettings.DataSource = null;
            _backupSettings.DataSource = null;
            _dataSyncSettings.DataSource = null;
            _settings.Dispose();
            _settings = null;
        }
    }
}
