/*
 * Lists the application's log files in two bindable tables and deletes the ones the user ticks.
 * Regular logs and logs whose names contain "_Error" go to separate tables, both filled in one
 * PrepareList pass, which reading either list property runs once. Each table gets a leading
 * editable Selection column; CleanLogs deletes the checked files from disk and removes their rows.
 * The CurrentChanged handlers of both binding sources write to the same selected id and file name,
 * so OpenLogFile opens whichever row became current most recently in either list.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using AppContext = VeldeBex.AppContext;

namespace Common.LogCleaner.UI.WinForm.Presentation
{
    public class LogCleanerPresentation : PresentationModelBase
    {
        #region Constructors
        /// <summary>
        /// The binding sources exist from construction but get no DataSource until PrepareList
        /// runs, so the CurrentChanged handlers can be wired here before any data is loaded.
        /// </summary>
        public LogCleanerPresentation()
        {
            DisplayName = "Clean Logs";

            _logListBindingSource = new BindingSource();
            _logErrorListBindingSource = new BindingSource();
            _logListBindingSource.CurrentChanged += new EventHandler(_logListBindingSource_CurrentChanged);
            _logErrorListBindingSource.CurrentChanged += new EventHandler(_logErrorListBindingSource_CurrentChanged);

        }

        protected override void OnDispose()
        {
            // Removing with a fresh delegate works because delegates compare equal by target and
            // method, so this detaches the handlers added in the constructor.
            _logListBindingSource.CurrentChanged -= new EventHandler(_logListBindingSource_CurrentChanged);
            _logErrorListBindingSource.CurrentChanged -= new EventHandler(_logErrorListBindingSource_CurrentChanged);
            _logListBindingSource = null;
            _logErrorListBindingSource = null;
            base.OnDispose();
        }
        #endregion

        #region Private Fields
        private DataTable _logList = null;
        private DataTable _logErrorList = null;
        private BindingSource _logListBindingSource;
        private BindingSource _logErrorListBindingSource;
        private int _selectedLogId;
        private string _fileName;
        #endregion

        #region Public Properties
        public BindingSource LogList
        {
            get
            {
                // Lazy load: PrepareList builds both tables, so the first read of either list
                // property fills both, and later reads skip the rebuild.
                if (_logList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _logListBindingSource;
            }
        }

        public BindingSource LogErrorList
        {
            get
            {
                if (_logErrorList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _logErrorListBindingSource;
            }
        }

        public int SelectedLogId
        {
            get
            {
                return _selectedLogId;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Needs PrepareList to have run, through either list property, since both tables are read
        /// without null checks.
        /// </summary>
        public void CleanLogs()
        {
            string fileName = "";
            // Select returns an array snapshot, so deleting rows inside the loops below does not
            // disturb the iteration.
            DataRow[] deleteRowsList = _logList.Select("Selection=true");
            DataRow[] deleteErrorRowsList = _logErrorList.Select("Selection=true");

            foreach (DataRow row in deleteRowsList)
            {
                fileName = DBValueToCLRConverter.ToString(row["Name"], "");
                // The file is deleted before its row, so if File.Delete throws, that row and every
                // later one stay listed.
                File.Delete(fileName);
                // The rows were only ever added and never accepted, so Delete removes them from
                // the table outright instead of leaving them marked as deleted.
                row.Delete();
            }

            foreach (DataRow row in deleteErrorRowsList)
            {
                fileName = DBValueToCLRConverter.ToString(row["Name"], "");
                File.Delete(fileName);
                row.Delete();
            }
        }

        #region Methods
        /// <summary>
        /// Each call builds new tables from the current directory contents and points the binding
        /// sources at them, so it also works as a refresh; called directly, it does not raise
        /// OnDataBindingChanged the way the list getters do.
        /// </summary>
        public void PrepareList()
        {
            string logPath = AppContext.ApplicationLogPath;
            DirectoryInfo dLog = new DirectoryInfo(logPath);

            #region _logList

            DataTable tempTableLog = new DataTable();
            // Added without a type, Id is a string column; the CurrentChanged handlers convert it
            // back to an int.
            tempTableLog.Columns.Add("Id");
            tempTableLog.Columns.Add("Name");
            tempTableLog.Columns.Add("Creation Date", typeof(DateTime));

            int rowIndex = 0;

            if (dLog.GetFiles().Length > 0)
            {
                foreach (FileInfo f in dLog.GetFiles())
                {
                    // Both checks are case-sensitive: "App.log" lands here, "App_Error.log" goes
                    // to the error table, and "App.LOG" or "App.txt" appear in neither.
                    if (f.Extension == ".log" && !f.Name.Contains("_Error"))
                    {
                        DataRow row = tempTableLog.NewRow();
                        // Ids count from 0 separately in each table, so the same Id can name one
                        // file in each list.
                        row["Id"] = rowIndex++;
                        row["Name"] = f.FullName;
                        row["Creation Date"] = f.CreationTime;
                        tempTableLog.Rows.Add(row);
                    }
                }
            }

            _logList = tempTableLog;
            // The selection column is added after the rows exist, so each row is set to false
            // explicitly. CleanLogs filters on Selection=true.
            _logList.Columns.Add("Selection", typeof(bool));
            _logList.Columns["Selection"].SetOrdinal(0);
            foreach (DataRow r in _logList.Rows)
            {
                r["Selection"] = 0;
            }

            foreach (DataColumn col in _logList.Columns)
            {
                if (col.ColumnName != "Selection")
                {
                    // Every column but Selection is read-only, so the checkbox is the only
                    // editable cell.
                    Utilities.AddColumnProperty(col, ExtendedColumnProperties.ReadOnly, true);
                }
            }

            Utilities.AddColumnProperty(_logList, "Id", ExtendedColumnProperties.Visible, false);

            Utilities.AddTableProperty(_logList, ExtendedTableProperties.FilterStyle, 'D');
            // Only the regular log table gets this GroupBy setting; the error table is not
            // grouped.
            Utilities.AddColumnProperty(_logList, "Creation Date", ExtendedTableProperties.GroupBy, 2);
            Utilities.AddColumnProperty(_logList, "Creation Date", ExtendedColumnProperties.Format, AppContext.ShortDateTimeFormat);

            _logListBindingSource.DataSource = _logList;
            // Newest first. The sort is applied to the view, and the table keeps its file order (the
            // table's own view: Mono's BindingSource sorts by no column name with a space).
            _logList.DefaultView.Sort = "[Creation Date] desc";

            #endregion _logList

            #region _logErrorList

            DataTable tempTableLogError = new DataTable();
            tempTableLogError.Columns.Add("Id");
            tempTableLogError.Columns.Add("Name");
            tempTableLogError.Columns.Add("Creation Date", typeof(DateTime));

            // The counter restarts, so error-log Ids overlap those in the regular list.
            rowIndex = 0;
            if (dLog.GetFiles().Length > 0)
            {
                foreach (FileInfo f in dLog.GetFiles())
                {
                    if (f.Extension == ".log" && f.Name.Contains("_Error"))
                    {
                        DataRow row = tempTableLogError.NewRow();
                        row["Id"] = rowIndex++;
                        row["Name"] = f.FullName;
                        row["Creation Date"] = f.CreationTime;
                        tempTableLogError.Rows.Add(row);
                    }
                }
            }
            _logErrorList = tempTableLogError;


            _logErrorList.Columns.Add("Selection", typeof(bool));
            _logErrorList.Columns["Selection"].SetOrdinal(0);
            foreach (DataRow r in _logErrorList.Rows)
            {
                // The 0 is stored in a boolean column as false, so no row starts selected.
                r["Selection"] = 0;
            }
            foreach (DataColumn col in _logErrorList.Columns)
            {
                if (col.ColumnName != "Selection")
                {
                    Utilities.AddColumnProperty(col, ExtendedColumnProperties.ReadOnly, true);
                }
            }

            Utilities.AddColumnProperty(_logErrorList, "Id", ExtendedColumnProperties.Visible, false);

            Utilities.AddTableProperty(_logErrorList, ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddColumnProperty(_logErrorList, "Creation Date", ExtendedColumnProperties.Format, AppContext.ShortDateTimeFormat);

            _logErrorListBindingSource.DataSource = _logErrorList;
            // Newest first, set on the view as for the regular log list.
            _logErrorList.DefaultView.Sort = "[Creation Date] desc";

            #endregion _logErrorList
        }

        #endregion

        public void OpenLogFile()
        {
            // Uses the path stored by whichever list's CurrentChanged handler ran last.
            Process.Start(_fileName);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Nothing to bind: the data comes from the log directory, not from domain models.
        /// </summary>
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
        #endregion

        #region Event Handlers

        private void _logListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty, in which case the earlier selection is kept.
            if (_logListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_logListBindingSource.Current).Row;

                // The Id string converts to an int, falling back to 0 if that fails.
                _selectedLogId = DBValueToCLRConverter.ToInt(row["Id"], 0);
                _fileName = DBValueToCLRConverter.ToString(row["Name"], "");
                OnPropertyChanged("SelectLogId");
            }
        }

        private void _logErrorListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_logErrorListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_logErrorListBindingSource.Current).Row;

                // Overwrites the same fields as the regular-list handler, so the two lists share
                // one selection.
                _selectedLogId = DBValueToCLRConverter.ToInt(row["Id"], 0);
                _fileName = DBValueToCLRConverter.ToString(row["Name"], "");
                OnPropertyChanged("SelectLogId");
            }
        }

        #endregion
    }
}
