/*
 * Drives the log manager window. On load it fills the action list and roots a virtual folder tree
 * at a fixed log folder under the common application data folder. Focusing a tree node lists that
 * folder's *.log files into a data table bound to the grid, rebuilds the filter editor and adds
 * three date filters to the grid without enabling them. The Select column of that table is the
 * shared state: the check column and the mark buttons set it, and each action copies the marked
 * rows' paths or names into a list or table that it hands to a modal dialog. Purge and move reload
 * the list afterwards, and a timer resets the status line and the progress bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace LogManager
{
    public partial class LogFileManager : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Rows for the focused folder's log files. PrepareLogFileLists replaces the table on each
        /// load and binds it to bsLogFile, so ticks in the check column land here, and the actions
        /// query it with Select = 1.
        /// </summary>
        private DTLogFiles.LogFilesStructureDataTable _logFilesStructure;
        /// <summary>
        /// Sequence-numbered copy of the marked or double-clicked files, rebuilt before each view
        /// or find action and passed to that dialog.
        /// </summary>
        private DTLogFiles.SelectedLogFilesDataTable _selectedLogFilesStructure;
        /// <summary>
        /// Menu rows built by LoadActionMenu. Their MenuCode values are the ActionMenu numbers that
        /// ExecuteAction and bsActionMenu_CurrentChanged switch on.
        /// </summary>
        private DTLogFiles.LogManagerActionMenuDataTable _actionMenu;
        /// <summary>
        /// Full paths of the marked files, rebuilt by the mail, zip, purge and move actions before
        /// each one opens its dialog.
        /// </summary>
        private List<string> _filesToZip;
        /// <summary>
        /// Path shown as the tree's single top node, set in the load handler.
        /// </summary>
        private string _tordarixLogRootFolderPath = string.Empty;
        /// <summary>
        /// Folder of the focused tree node. It stays empty until a node has been focused, and while
        /// it is empty btnRefresh_Click returns at once.
        /// </summary>
        private string _tordarixLogFolderPath = string.Empty;
        /// <summary>
        /// Common application data folder, also the base of the mail action's temporary folder.
        /// </summary>
        private string _specialFolderPath = string.Empty;
        /// <summary>
        /// While false, gridView1_ColumnFilterChanged does not copy the grid filter into the filter
        /// editor. The load paths hold it false while SetPredefinedGridFilter rebuilds the grid
        /// filter.
        /// </summary>
        bool isFilterActive = false;
        /// <summary>
        /// False until the tree first asks for children. That first request gets the root path and
        /// sets this flag, and every later request lists subfolders.
        /// </summary>
        bool loadDrives = false;

        public LogFileManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the form's Load event. Any failure is shown in a message box and the form stays
        /// open.
        /// </summary>
        private void LogFileManager_Load(object sender, EventArgs e)
        {
            try
            {
                LoadActionMenu();

                _specialFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // Path.Combine with three parts appends the two fixed folder names to the common
                // data folder, giving the root node's path.
                _tordarixLogRootFolderPath = System.IO.Path.Combine(_specialFolderPath, "TORDARIX", "Logs");


                // Clears the designer's sample captions and disables the filter editor, so the
                // window opens blank until a folder is chosen.
                lblSelectedFolderPath.Text = string.Empty;
                fcCriteria.FilterColumns.Clear();
                fcCriteria.Enabled = false;
                lblCaptionFooter.Text = string.Empty;
                lblmessage.Text = string.Empty;


                // Any non-null data source puts the tree into virtual mode, where nodes come only
                // from VirtualTreeGetChildNodes and VirtualTreeGetCellValue. The child-node
                // handler ignores this object on its first call. ExpandAll asks those handlers for
                // the children of the nodes it opens.
                treeLogManager.DataSource = new object();
                treeLogManager.ExpandAll();


                // Starting values for the progress bar. PrepareLogFileLists later sets Maximum to
                // the file count, and the timer puts it back to 0 to 100.
                progressBarControl.Properties.Step = 1;
                progressBarControl.Properties.PercentView = true;
                progressBarControl.Properties.Maximum = 100;
                progressBarControl.Properties.Minimum = 0;


                // Both date editors get handlers that mark parsing as handled without changing the
                // value.
                repositoryItemDateEditModificationDate.ParseEditValue += repositoryItemDateEditModificationDate_ParseEditValue;
                repositoryItemDateEditCreatedOn.ParseEditValue += repositoryItemDateEditCreatedOn_ParseEditValue;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds six action rows, one per ActionMenu value in menu order, and binds them to the
        /// action grid through bsActionMenu.
        /// </summary>
        private void LoadActionMenu()
        {
            _actionMenu = new DTLogFiles.LogManagerActionMenuDataTable();
            DTLogFiles.LogManagerActionMenuRow menuRow;

            menuRow = (DTLogFiles.LogManagerActionMenuRow)_actionMenu.NewRow();
            menuRow.MenuCode = (int)ActionMenu.ViewLog;
            menuRow.Description = "View log files";
            _actionMenu.Rows.Add(menuRow);

            menuRow = (DTLogFiles.LogManagerActionMenuRow)_actionMenu.NewRow();
            menuRow.MenuCode = (int)ActionMenu.SendMail;
            menuRow.Description = "Mail log files";
            _actionMenu.Rows.Add(menuRow);

            menuRow = (DTLogFiles.LogManagerActionMenuRow)_actionMenu.NewRow();
            menuRow.MenuCode = (int)ActionMenu.Zip;
            menuRow.Description = "Zip log files";
            _actionMenu.Rows.Add(menuRow);

            menuRow = (DTLogFiles.LogManagerActionMenuRow)_actionMenu.NewRow();
            menuRow.MenuCode = (int)ActionMenu.PurgeFile;
            menuRow.Description = "Purge log files";
            _actionMenu.Rows.Add(menuRow);

            menuRow = (DTLogFiles.LogManagerActionMenuRow)_actionMenu.NewRow();
            menuRow.MenuCode = (int)ActionMenu.MoveFile;
            menuRow.Description = "Move log files";
            _actionMenu.Rows.Add(menuRow);

            menuRow = (DTLogFiles.LogManagerActionMenuRow)_actionMenu.NewRow();
            menuRow.MenuCode = (int)ActionMenu.FindInFiles;
            menuRow.Description = "Find in files";
            _actionMenu.Rows.Add(menuRow);

            // Changing the binding source's data source raises CurrentChanged, so the description
            // labels are filled for the first row.
            bsActionMenu.DataSource = _actionMenu;
            // Mono's grid keeps reading the rows through the fields of the designer's source, a
            // type (its rows showed no text): bound again, it reads the table's.
            grdActionMenu.DataSource = null;
            grdActionMenu.DataSource = bsActionMenu;
        }

        /// <summary>
        /// Returns true only when the folder exists and holds a file of that name. A missing folder
        /// gives false without the combined path being checked.
        /// </summary>
        private bool IsFileExists(string directory, string fileName)
        {
            bool isFileExists = false;
            if (Directory.Exists(directory))
            {
                isFileExists = System.IO.File.Exists(System.IO.Path.Combine(directory, fileName));
            }
            return isFileExists;
        }

        /// <summary>
        /// Runs for every cell, not only the file name column, so a path cell holding _Error is
        /// painted red too. The match is case-sensitive, and null cells keep their colour.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            string fileName = string.Empty;
            if (e.CellValue != null)
            {
                fileName = e.CellValue.ToString();
                if (fileName.Contains("_Error"))
                    e.Appearance.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Virtual nodes are plain path strings. The Folder column shows the last part of the path,
        /// and FullPath shows the absolute path that the other handlers read back through
        /// GetValue("FullPath").
        /// </summary>
        private void treeLogManager_VirtualTreeGetCellValue(object sender, DevExpress.XtraTreeList.VirtualTreeGetCellValueInfo e)
        {
            // DirectoryInfo only parses the string here, so a node still shows its name after its
            // folder is removed.
            DirectoryInfo info = new DirectoryInfo((string)e.Node);

            if (e.Column == Folder)
                e.CellData = info.Name;

            if (e.Column == FullPath)
                e.CellData = info.FullName;
        }

        /// <summary>
        /// The root level is one node, the log root path, whether or not that folder exists. Below
        /// it, each node's children are the paths of its immediate subfolders.
        /// </summary>
        private void treeLogManager_VirtualTreeGetChildNodes(object sender, DevExpress.XtraTreeList.VirtualTreeGetChildNodesInfo e)
        {
            if (!loadDrives)
            {
                // This local array has the same name as the field; this.loadDrives below is the
                // field.
                string[] loadDrives = { _tordarixLogRootFolderPath };
                e.Children = loadDrives;
                this.loadDrives = true;
            }
            else
            {
                try
                {
                    //load folders in 
                    string dirPath = (string)e.Node;
                    // A folder that has vanished, or whose listing throws, gets no children, so
                    // expanding it shows nothing instead of raising an error.
                    if (Directory.Exists(dirPath))
                    {
                        string[] directories = Directory.GetDirectories(dirPath);
                        string[] files = new string[directories.Length];
                        directories.CopyTo(files, 0);
                        e.Children = files;
                    }
                    else
                        e.Children = new object[0];
                }
                catch
                {
                    e.Children = new object[0];
                }
            }
        }

        /// <summary>
        /// Loads the newly focused folder. It clears the old list and filters, checks that the
        /// folder exists, and lists its log files behind a wait form. It then rebuilds the filter
        /// editor and the stored filters. A missing folder or an empty list stops it early and
        /// leaves the filter editor disabled.
        /// </summary>
        private void treeLogManager_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // A node with no FullPath value has nothing to load, so the handler stops before it
            // changes any label.
            if (treeLogManager.FocusedNode.GetValue("FullPath") == null) return;
            try
            {
                SetBottomMessage("Expanding: " + treeLogManager.FocusedNode.GetValue("FullPath").ToString(), false);

                _tordarixLogFolderPath = treeLogManager.FocusedNode.GetValue("FullPath").ToString();
                lblSelectedFolderPath.Text = string.Format(@"<b> Selected Path:</b> {0}", _tordarixLogFolderPath);

                // The old rows are unbound and both filters cleared first, so every early return
                // below leaves an empty grid rather than the previous folder's files.
                bsLogFile.DataSource = null;
                fcCriteria.FilterColumns.Clear();
                fcCriteria.FilterString = string.Empty;
                gridView1.ActiveFilterString = string.Empty;

                lblCaptionFooter.Text = string.Empty;
                lblCaptionFooter.Refresh();


                // The folder may have been deleted after the tree listed it.
                if (!Directory.Exists(_tordarixLogFolderPath))
                {
                    MessageBox.Show(@"Tordarix\Log - folder not found.", "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fcCriteria.Enabled = false;
                    return;
                }

                string splashMessage = "Loading... " + treeLogManager.FocusedNode.GetValue("FullPath").ToString() + " - logs files.";
                splashScreenManager.ShowWaitForm();
                // The caption and description are set only when the wait form is actually showing.
                if (splashScreenManager.IsSplashFormVisible)
                {
                    splashScreenManager.SetWaitFormCaption("Please Wait.");
                    splashScreenManager.SetWaitFormDescription(splashMessage);
                }

                PrepareLogFileLists(_tordarixLogFolderPath, "*.log");

                // An empty folder ends the load with a red status message and skips the filter
                // setup.
                if (_logFilesStructure.Rows.Count == 0)
                {
                    if (splashScreenManager.IsSplashFormVisible)
                        splashScreenManager.CloseWaitForm();

                    SetBottomMessage("There is no log files found under  " + treeLogManager.FocusedNode.GetValue("FullPath").ToString(), true);
                    fcCriteria.Enabled = false;
                    return;
                }


                InitCustomFilterControl();
                fcCriteria.Enabled = true;

                // isFilterActive is false while the stored filters are built, so their changes are
                // not copied into the editor. Setting it back to true lets later grid filter edits
                // reach the editor.
                isFilterActive = false;
                SetPredefinedGridFilter();
                isFilterActive = true;
                // DoEvents lets the grid repaint and pending messages run before finally closes
                // the wait form.
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // This runs on every path, including the early returns above, so the wait form
                // never stays open.
                if (splashScreenManager.IsSplashFormVisible)
                    splashScreenManager.CloseWaitForm();
            }
        }

        /// <summary>
        /// Every node, focused or not, gets image index 9 of the shared image list.
        /// </summary>
        private void treeLogManager_GetSelectImage(object sender, DevExpress.XtraTreeList.GetSelectImageEventArgs e)
        {
            try
            {
                e.NodeImageIndex = 9;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces the grid's table with a new one that holds one unmarked row per matching file
        /// directly inside dirPath, and advances the progress bar once per file. Callers read
        /// _logFilesStructure after it returns.
        /// </summary>
        private void PrepareLogFileLists(string dirPath, string searchPattern)
        {
            // The new table is bound while still empty, so each row reaches the grid through
            // bsLogFile as it is added.
            bsLogFile.DataSource = null;
            _logFilesStructure = new DTLogFiles.LogFilesStructureDataTable();
            bsLogFile.DataSource = _logFilesStructure;

            // Counting runs in its own try, so a failure here only leaves the progress bar unset.
            // The listing below runs again, and any error it raises goes to the caller.
            try
            {
                int totFiles = 0;
                progressBarControl.EditValue = 0;
                // Maximum becomes the file count, so each PerformStep moves the bar by one file.
                // With 4 files and PercentView on, each step adds 25%.
                totFiles = Directory.GetFiles(dirPath, searchPattern, SearchOption.TopDirectoryOnly).Length;
                progressBarControl.Properties.Maximum = totFiles;
                progressBarControl.Properties.Minimum = 0;
                progressBarControl.Update();
            }
            catch
            { }

            foreach (string file in Directory.GetFiles(dirPath, searchPattern, SearchOption.TopDirectoryOnly))
            {
                FileInfo info = new FileInfo(file);
                DTLogFiles.LogFilesStructureRow row = (DTLogFiles.LogFilesStructureRow)_logFilesStructure.NewRow();
                // Every file starts unmarked. The check column stores 1 for checked and 0 for
                // unchecked, the same numbers as CheckState.
                row.Select = (int)CheckState.Unchecked;
                row.FileName = info.Name;
                row.FilePath = info.FullName;
                row.CreationDate = info.CreationTime;
                row.ModificationDate = info.LastWriteTime;
                // The size is stored as display text with no decimals, such as 2 KB, so sorting on
                // this column compares text.
                row.FileSize = GetFileSize(info.Length, 0);
                try
                {
                    progressBarControl.PerformStep();
                    progressBarControl.Update();
                }
                catch
                { }
                _logFilesStructure.Rows.Add(row);
            }
        }

        /// <summary>
        /// The unit index i is the whole part of the log to base 1024. For 1536, the log is about
        /// 1.06, so i is 1; 1536 / 1024 is 1.5, and rounding to 0 places gives 2, so the text is 2
        /// KB. For 500, i is 0, giving 500 Bytes. Zero gives a log of negative infinity, which Max
        /// turns into 0, so the text is 0 Bytes. Negative values return null.
        /// </summary>
        String GetFileSize(long value, int decimalPlaces = 0)
        {
            String[] suffixes = { "Bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            if (value < 0) { return null; }
            int i = (int)Math.Max(0, Math.Log(value, 1024d));
            double size = Math.Round(value / Math.Pow(1024d, i), decimalPlaces);
            return string.Format("{0} {1}", size, suffixes[i]);
        }

        /// <summary>
        /// Points the filter editor at the grid's columns, minus those removed by
        /// CustomizationFilterColumnCollection. New conditions start on Last Modified On, and the
        /// grid's current filter is copied into the editor.
        /// </summary>
        private void InitCustomFilterControl()
        {
            DevExpress.XtraGrid.FilterEditor.ViewFilterColumnCollection columnCollection = new DevExpress.XtraGrid.FilterEditor.ViewFilterColumnCollection(this.gridView1);
            this.CustomizationFilterColumnCollection(columnCollection);
            this.fcCriteria.SetFilterColumnsCollection(columnCollection, this.grdLogFiles.MenuManager);
            this.fcCriteria.SetDefaultColumn(DevExpress.XtraGrid.FilterEditor.GridCriteriaHelper.GetFilterColumnByGridColumn(fcCriteria.FilterColumns, colModificationDate));
            this.fcCriteria.FilterString = this.gridView1.ActiveFilterString;
        }

        /// <summary>
        /// Removes the first column, which is the Select check column by the designer's column
        /// order. It then gives both date columns an editor that also edits the time, and drops the
        /// path and size columns. File name and the two dates are left to filter on.
        /// </summary>
        private void CustomizationFilterColumnCollection(DevExpress.XtraGrid.FilterEditor.ViewFilterColumnCollection columnCollection)
        {
            columnCollection.RemoveAt(0);
            DevExpress.XtraGrid.FilterEditor.GridFilterColumn fcCreationDate = columnCollection["CreationDate"] as DevExpress.XtraGrid.FilterEditor.GridFilterColumn;
            DevExpress.XtraEditors.Repository.RepositoryItemDateEdit riCreationDateCustomizeFilterCriteriaEditor = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            riCreationDateCustomizeFilterCriteriaEditor.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            fcCreationDate.SetRepositoryItem(riCreationDateCustomizeFilterCriteriaEditor);

            DevExpress.XtraGrid.FilterEditor.GridFilterColumn fcModificationDate = columnCollection["ModificationDate"] as DevExpress.XtraGrid.FilterEditor.GridFilterColumn;
            DevExpress.XtraEditors.Repository.RepositoryItemDateEdit riModificationDateCustomizeFilterCriteriaEditor = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            riModificationDateCustomizeFilterCriteriaEditor.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            fcModificationDate.SetRepositoryItem(riModificationDateCustomizeFilterCriteriaEditor);

            DevExpress.XtraGrid.FilterEditor.GridFilterColumn fcFilePath = columnCollection["FilePath"] as DevExpress.XtraGrid.FilterEditor.GridFilterColumn;
            columnCollection.Remove(fcFilePath);

            DevExpress.XtraGrid.FilterEditor.GridFilterColumn fcFileSize = columnCollection["FileSize"] as DevExpress.XtraGrid.FilterEditor.GridFilterColumn;
            columnCollection.Remove(fcFileSize);
        }

        /// <summary>
        /// Adds three filters in turn on Last Modified On, each also requiring error in the file
        /// name: the current month, the Sunday-to-Saturday week around today, and today only.
        /// ActiveFilterEnabled is then false, so these filters hide no rows until they are enabled.
        /// </summary>
        private void SetPredefinedGridFilter()
        {
            //thisMonth
            gridView1.ActiveFilter.Clear();

            // The month's last day comes from DaysInMonth, e.g. February in a leap year ends on
            // day 29. In the criteria text the end date carries 23:59:59, so the whole last day is
            // inside the range.
            DateTime monthStartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DateTime monthEndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            DevExpress.XtraGrid.Views.Base.ViewColumnFilterInfo thisMonthfilter1 = new DevExpress.XtraGrid.Views.Base.ViewColumnFilterInfo(gridView1.Columns["ModificationDate"],
                                              new DevExpress.XtraGrid.Columns.ColumnFilterInfo("[ModificationDate] Between(#" + monthStartDate.ToString("yyyy-MM-dd") + "#, #" + monthEndDate.ToString("yyyy-MM-dd") + " 23:59:59#) And Contains([FileName], 'error')", ""));
            gridView1.ActiveFilter.Add(thisMonthfilter1);

            //thisWeek
            int diff = 0 - (int)DateTime.Now.DayOfWeek;
            // DayOfWeek counts Sunday as 0, so diff and diff2 reach back to Sunday and forward to
            // Saturday. On a Wednesday (3), diff is -3 and diff2 is 3. toDate holds the Sunday and
            // is used as the lower bound.
            int diff2 = 6 - (int)DateTime.Now.DayOfWeek;
            DateTime toDate = DateTime.Now.AddDays(diff);
            DateTime fromDate = DateTime.Now.AddDays(diff2);
            DevExpress.XtraGrid.Views.Base.ViewColumnFilterInfo thisWeekfilter1 = new DevExpress.XtraGrid.Views.Base.ViewColumnFilterInfo(
                                             gridView1.Columns["ModificationDate"],
                                             new DevExpress.XtraGrid.Columns.ColumnFilterInfo("[ModificationDate] Between(#" + toDate.ToString("yyyy-MM-dd") + "#, #" + fromDate.ToString("yyyy-MM-dd") + " 23:59:59#) And Contains([FileName], 'error')", ""));
            gridView1.ActiveFilter.Add(thisWeekfilter1);

            //last updated today only
            DevExpress.XtraGrid.Views.Base.ViewColumnFilterInfo todayfilter1 = new DevExpress.XtraGrid.Views.Base.ViewColumnFilterInfo(
                                             gridView1.Columns["ModificationDate"],
                                             new DevExpress.XtraGrid.Columns.ColumnFilterInfo("[ModificationDate] Between(#" + DateTime.Now.ToString("yyyy-MM-dd") + "#, #" + DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59#) And Contains([FileName], 'error')", ""));
            gridView1.ActiveFilter.Add(todayfilter1);
            gridView1.ActiveFilterEnabled = false;
        }

        /// <summary>
        /// Uses the focused row's code and description, not the clicked cell's row handle, and runs
        /// the action under a wait cursor. Codes of 0 or below are ignored.
        /// </summary>
        private void gridView2_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            int menuCode = 0;
            menuCode = Convert.ToInt32(gridView2.GetRowCellValue(gridView2.FocusedRowHandle, "MenuCode").ToString());
            string menuDescription = gridView2.GetRowCellValue(gridView2.FocusedRowHandle, "Description").ToString();

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            if (menuCode > 0)
                ExecuteAction(menuCode, menuDescription);
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs the action for an ActionMenu code. Each case gathers the rows marked Select = 1
        /// from the whole table, so marked rows hidden by a grid filter are included. If none are
        /// marked it shows a red message and an error box; otherwise it opens the matching dialog
        /// modally.
        /// </summary>
        private void ExecuteAction(int Menucode, string Description)
        {
            try
            {
                // An empty grid, including one whose rows are all hidden by a filter, makes every
                // action return silently. This also stops the table from being queried before any
                // folder has been loaded.
                if (gridView1.RowCount == 0) return;

                switch (Menucode)
                {
                    case (int)ActionMenu.ViewLog:
                        // Seq numbers the chosen files from 1, in the order DataTable.Select
                        // returns them.
                        _selectedLogFilesStructure = new DTLogFiles.SelectedLogFilesDataTable();
                        DTLogFiles.LogFilesStructureRow[] selectedLogFiles = (DTLogFiles.LogFilesStructureRow[])_logFilesStructure.Select("Select = 1");
                        int i = 0;
                        foreach (DTLogFiles.LogFilesStructureRow row in selectedLogFiles)
                        {
                            i++;
                            DTLogFiles.SelectedLogFilesRow newrow = (DTLogFiles.SelectedLogFilesRow)_selectedLogFilesStructure.NewRow();
                            newrow.Seq = i;
                            newrow.FileName = row["FileName"].ToString();
                            newrow.FilePath = row["FilePath"].ToString();
                            _selectedLogFilesStructure.Rows.Add(newrow);
                        }
                        if (_selectedLogFilesStructure.Rows.Count == 0)
                        {
                            SetBottomMessage("Please select at least one file to view through ‘Log Viewer’.", true);
                            MessageBox.Show(@"Please select at least one file to view through ‘Log Viewer’.", "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        SetBottomMessage("View all selectd log files.", false);
                        LogFileViewer viewLog = new LogFileViewer(_selectedLogFilesStructure);
                        viewLog.Text = Description;
                        viewLog.ShowDialog();
                        break;
                                            
                    case (int)ActionMenu.SendMail:
                        //create temp folder to hold zip file adn sent as attachment
                        string baseZipDir = Path.Combine(_specialFolderPath, @"TORDARIX\LogManager");
                        if (Directory.Exists(baseZipDir))
                        {
                            var directory = new DirectoryInfo(baseZipDir);
                            DeleteFolderRecursive(directory);
                        }
                        System.IO.Directory.CreateDirectory(baseZipDir);


                        _filesToZip = new List<string>();
                        DTLogFiles.LogFilesStructureRow[] sendMailLogFiles = (DTLogFiles.LogFilesStructureRow[])_logFilesStructure.Select("Select = 1");
                        foreach (DTLogFiles.LogFilesStructureRow row in sendMailLogFiles)
                            _filesToZip.Add(row["FilePath"].ToString());

                        if (_filesToZip.Count == 0)
                        {
                            SetBottomMessage("Please select at least one file.", true);
                            MessageBox.Show("Please select at least one file.", "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }


                        SetBottomMessage("Send mail with zip attachment of all selectd log files.", false);
                        LogFilerMailer mailToSend = new LogFilerMailer(_filesToZip, baseZipDir);
                        mailToSend.Text = Description;
                        mailToSend.ShowDialog();
                        break;

                    case (int)ActionMenu.Zip:
                        _filesToZip = new List<string>();
                        DTLogFiles.LogFilesStructureRow[] zipLogFiles = (DTLogFiles.LogFilesStructureRow[])_logFilesStructure.Select("Select = 1");
                        foreach (DTLogFiles.LogFilesStructureRow row in zipLogFiles)
                            _filesToZip.Add(row["FilePath"].ToString());

                        if (_filesToZip.Count == 0)
                        {
                            SetBottomMessage("Select at least one file to zip.", true);
                            MessageBox.Show("Please select at least one file to zip", "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        SetBottomMessage("Zip of all selectd log files.", false);
                        LogFileZipper zipFile = new LogFileZipper(_filesToZip);
                        zipFile.Text = Description;
                        zipFile.ShowDialog();
                        break;

                    case (int)ActionMenu.PurgeFile:
                        _filesToZip = new List<string>();
                        DTLogFiles.LogFilesStructureRow[] purgeLogFiles = (DTLogFiles.LogFilesStructureRow[])_logFilesStructure.Select("Select = 1");
                        foreach (DTLogFiles.LogFilesStructureRow row in purgeLogFiles)
                            _filesToZip.Add(row["FilePath"].ToString());

                        if (_filesToZip.Count == 0)
                        {
                            SetBottomMessage("Please select at least one file to purge.", true);
                            MessageBox.Show("Please select at least one file to purge", "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        SetBottomMessage("Purging all selectd log files.", false);
                        DialogResult dResultPurge = DialogResult.None;
                        LogFilerPurge purgeTool = new LogFilerPurge(_filesToZip);
                        purgeTool.Text = Description;
                        dResultPurge = purgeTool.ShowDialog();
                        // OK or No from the purge dialog reloads the list from disk, so every row
                        // comes back unmarked. Any other result keeps the current table and its
                        // marks.
                        if (dResultPurge == DialogResult.OK || dResultPurge == DialogResult.No)
                            PrepareLogFileLists(_tordarixLogFolderPath, "*.log");
                        break;

                    case (int)ActionMenu.MoveFile:
                        _filesToZip = new List<string>();
                        DTLogFiles.LogFilesStructureRow[] moveLogFiles = (DTLogFiles.LogFilesStructureRow[])_logFilesStructure.Select("Select = 1");
                        foreach (DTLogFiles.LogFilesStructureRow row in moveLogFiles)
                            _filesToZip.Add(row["FilePath"].ToString());

                        if (_filesToZip.Count == 0)
                        {
                            SetBottomMessage("Please select at least one file to move.", true);
                            MessageBox.Show("Please select at least one file to move", "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        SetBottomMessage("Move all selectd log files.", false);
                        DialogResult dResult = DialogResult.None;
                        LogFileMover zipFileToMove = new LogFileMover(_filesToZip);
                        zipFileToMove.Text = Description;
                        dResult = zipFileToMove.ShowDialog();
                        // Same reload rule as the purge case.
                        if (dResult == DialogResult.OK || dResult == DialogResult.No)
                            PrepareLogFileLists(_tordarixLogFolderPath, "*.log");
                        break;

                    case (int)ActionMenu.FindInFiles:
                        _selectedLogFilesStructure = new DTLogFiles.SelectedLogFilesDataTable();
                        DTLogFiles.LogFilesStructureRow[] selectedFindLogFiles = (DTLogFiles.LogFilesStructureRow[])_logFilesStructure.Select("Select = 1");
                        int idx = 0;
                        foreach (DTLogFiles.LogFilesStructureRow row in selectedFindLogFiles)
                        {
                            idx++;
                            DTLogFiles.SelectedLogFilesRow newrow = (DTLogFiles.SelectedLogFilesRow)_selectedLogFilesStructure.NewRow();
                            newrow.Seq = idx;
                            newrow.FileName = row["FileName"].ToString();
                            newrow.FilePath = row["FilePath"].ToString();
                            _selectedLogFilesStructure.Rows.Add(newrow);
                        }

                        if (_selectedLogFilesStructure.Rows.Count == 0)
                        {
                            SetBottomMessage("Please select at least one file.", true);
                            MessageBox.Show("Please select at least one file.", "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        SetBottomMessage("Find a particular word, text or string in all selected log files.", false);
                        // The find dialog gets the numbered table and the folder path. Its result
                        // is not checked, so the list is not reloaded after it.
                        FindInFiles findInFile = new FindInFiles(_selectedLogFilesStructure, _tordarixLogFolderPath);
                        findInFile.ShowDialog();
                        break;
                              
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The wait cursor is also reset here, before gridView2_RowCellClick resets it
                // after this method returns.
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Clears the read-only flags on the folder and its files so that Delete(true) can remove
        /// them. Each child folder is deleted by its own recursive call before the parent's files
        /// are handled.
        /// </summary>
        private void DeleteFolderRecursive(DirectoryInfo baseDir)
        {
            baseDir.Attributes = FileAttributes.Normal;
            foreach (var childDir in baseDir.GetDirectories())
                DeleteFolderRecursive(childDir);

            foreach (var file in baseDir.GetFiles())
                file.IsReadOnly = false;

            baseDir.Delete(true);
        }

        private void btnApplyFilter_Click(object sender, EventArgs e)
        {
            // Copies the editor's criteria onto the grid, which replaces any filter set from the
            // column headers or stored by SetPredefinedGridFilter.
            gridView1.ActiveFilterString = fcCriteria.FilterString;
            SetBottomMessage("Apply Filter : " + fcCriteria.FilterString, false);
        }

        private void btnResetFilter_Click(object sender, EventArgs e)
        {
            // Clears both the editor and the grid filter, so all loaded rows show again.
            fcCriteria.FilterString = string.Empty;
            gridView1.ActiveFilterString = string.Empty;
            SetBottomMessage("Clearing Filter.", false);
        }

        /// <summary>
        /// Marks only the rows the grid shows: i runs over row handles 0 to RowCount - 1, so rows
        /// hidden by a filter keep their state. GetDataRow reaches the table row that the actions
        /// read.
        /// </summary>
        private void btnMarkAll_Click(object sender, EventArgs e)
        {
            if (gridView1.RowCount == 0) return;
            for (int i = 0; i < gridView1.RowCount; i++)
            {
                gridView1.GetDataRow(i)["Select"] = (int)CheckState.Checked;
            }
            SetBottomMessage("Mark All", false);
        }

        /// <summary>
        /// Same walk as btnMarkAll_Click, but it sets Select to 0.
        /// </summary>
        private void btnUnMarkAll_Click(object sender, EventArgs e)
        {
            if (gridView1.RowCount == 0) return;
            for (int i = 0; i < gridView1.RowCount; i++)
            {
                gridView1.GetDataRow(i)["Select"] = (int)CheckState.Unchecked;
            }
            SetBottomMessage("Unmark All", false);
        }
        /// <summary>
        /// Shows the focused action's title and a longer help text. A code with no case leaves the
        /// help label unchanged.
        /// </summary>
        private void bsActionMenu_CurrentChanged(object sender, EventArgs e)
        {
            if (bsActionMenu.Current != null)
            {
                // Current is a DataRowView because the source is the DataTable bound in
                // LoadActionMenu.
                DataRow currentRow = ((DataRowView)bsActionMenu.Current).Row;
                lblActionMenuDesc.Text = currentRow["Description"].ToString();
                switch (Convert.ToInt32(currentRow["MenuCode"].ToString()))
                {
                    case (int)ActionMenu.ViewLog:
                        lblActionMenuDesc2.Text = "View the physical log file in a text editor for detail viewing of logs recorded from application.";
                        break;
                    case (int)ActionMenu.SendMail:
                        lblActionMenuDesc2.Text = "Send mail to respective mail ids with zipped attachment of all selected log files.";
                        break;
                    case (int)ActionMenu.Zip:
                        lblActionMenuDesc2.Text = "Zip all selected log files to selected location.";
                        break;
                    case (int)ActionMenu.PurgeFile:
                        lblActionMenuDesc2.Text = "Delete all selected log files for cleanup purpose.";
                        break;
                    case (int)ActionMenu.MoveFile:
                        lblActionMenuDesc2.Text = "Move all selected log files to selected location.";
                        break;
                    case (int)ActionMenu.FindInFiles:
                        lblActionMenuDesc2.Text = "Find a particular word, text or string in all selected log files.";
                        break;
                }
            }
        }

        /// <summary>
        /// Runs whenever the visible row count changes, including after filtering. It writes the
        /// count into the footer, e.g. 12 Items., and repeats it with the folder path in the status
        /// line.
        /// </summary>
        private void gridView1_RowCountChanged(object sender, EventArgs e)
        {
            lblCaptionFooter.Text = string.Format("{0} Items.  ", gridView1.RowCount);
            SetBottomMessage(lblCaptionFooter.Text + " found under  " + treeLogManager.FocusedNode.GetValue("FullPath").ToString(), false);
        }
        
        private void repositoryItemDateEditCreatedOn_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // Marks the typed text as parsed without setting a new value.
            e.Handled = true;
        }

        private void repositoryItemDateEditModificationDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // Same handling as the created-on editor.
            e.Handled = true;
        }

        /// <summary>
        /// Keeps the filter editor in step with filters set from the grid itself, such as column
        /// header filters, except while isFilterActive is false.
        /// </summary>
        private void gridView1_ColumnFilterChanged(object sender, EventArgs e)
        {
            if (isFilterActive)
                fcCriteria.FilterString = gridView1.ActiveFilterString;
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            // The position comes from Control.MousePosition, converted to grid coordinates, to
            // find the row that was double-clicked.
            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            DoRowDoubleClick(view, pt);

            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Opens the viewer for the row under the point, found again in the whole table by
        /// FileName. Quotes are doubled for the filter expression, so a'b.log becomes a''b.log. The
        /// files come from a single folder, so one name matches one row. A click outside a row does
        /// nothing.
        /// </summary>
        private void DoRowDoubleClick(DevExpress.XtraGrid.Views.Grid.GridView view, Point pt)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(pt);
            if (info.InRow || info.InRowCell)
            {
                string fileName = view.GetRowCellValue(info.RowHandle, "FileName").ToString();
                if (!string.IsNullOrEmpty(fileName))
                {
                    SetBottomMessage("Showing File: '" + fileName, false);

                    _selectedLogFilesStructure = new DTLogFiles.SelectedLogFilesDataTable();
                    DTLogFiles.LogFilesStructureRow[] selectedLogFiles = (DTLogFiles.LogFilesStructureRow[])_logFilesStructure.Select(string.Format("FileName = '{0}'", fileName.Replace("'", "''")));
                    int i = 0;
                    foreach (DTLogFiles.LogFilesStructureRow row in selectedLogFiles)
                    {
                        i++;
                        DTLogFiles.SelectedLogFilesRow newrow = (DTLogFiles.SelectedLogFilesRow)_selectedLogFilesStructure.NewRow();
                        newrow.Seq = i;
                        newrow.FileName = row["FileName"].ToString();
                        newrow.FilePath = row["FilePath"].ToString();
                        _selectedLogFilesStructure.Rows.Add(newrow);
                    }
                    if (_selectedLogFilesStructure.Rows.Count == 0)
                    {
                        MessageBox.Show(@"Please select at least one file to view through ‘Log Viewer’.", "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    LogFileViewer view2 = new LogFileViewer(_selectedLogFilesStructure);
                    view2.Text = "";
                    view2.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Trims the message, adds two leading spaces, and colours it red for errors and black
        /// otherwise. Refresh repaints the label at once, so the text shows even while a long load
        /// keeps the UI thread busy.
        /// </summary>
        private void SetBottomMessage(string message, bool isError)
        {
            lblmessage.Text = "  " + message.Trim();
            if (isError) lblmessage.ForeColor = System.Drawing.Color.Red;
            else lblmessage.ForeColor = System.Drawing.Color.Black;
            lblmessage.Refresh();
        }

        /// <summary>
        /// On every tick the status line is replaced by a hint when rows exist and is cleared
        /// otherwise, so a message from SetBottomMessage lasts at most one interval. The tick also
        /// rewrites the path label and resets the progress bar to 0 of 100.
        /// </summary>
        private void timerClear_Tick(object sender, EventArgs e)
        {
            if (gridView1.RowCount > 0)
            {
                lblmessage.Text = "Double click on any one row to view ‘Log File’ contain in ‘Log File Viewer’.";
                lblmessage.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                lblmessage.Text = string.Empty;
                lblmessage.ForeColor = System.Drawing.Color.Black;
            }

            // With no focused node, FocusedNode is null and the throw is caught. The progress bar
            // reset is then skipped for that tick.
            try
            {
                if (treeLogManager.FocusedNode.GetValue("FullPath") != null)
                    lblSelectedFolderPath.Text = string.Format(@"<b> Selected Path:</b> {0}", treeLogManager.FocusedNode.GetValue("FullPath").ToString());

                progressBarControl.EditValue = 0;
                progressBarControl.Properties.Maximum = 100;
                progressBarControl.Properties.Minimum = 0;
                progressBarControl.Update();
            }
            catch
            { }
        }

        /// <summary>
        /// Reloads the current folder with the same steps as treeLogManager_AfterFocusNode, using
        /// the stored path instead of reading it from the tree. Nothing happens until a folder has
        /// been focused once.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_tordarixLogFolderPath)) return;
            try
            {
                SetBottomMessage("Refreshing: " + treeLogManager.FocusedNode.GetValue("FullPath").ToString(), false);

                bsLogFile.DataSource = null;
                fcCriteria.FilterColumns.Clear();
                fcCriteria.FilterString = string.Empty;
                gridView1.ActiveFilterString = string.Empty;

                lblCaptionFooter.Text = string.Empty;
                lblCaptionFooter.Refresh();


                if (!Directory.Exists(_tordarixLogFolderPath))
                {
                    MessageBox.Show(@"Tordarix\Log - folder not found.", "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fcCriteria.Enabled = false;
                    return;
                }

                string splashMessage = "Loading... " + treeLogManager.FocusedNode.GetValue("FullPath").ToString() + " - logs files.";
                splashScreenManager.ShowWaitForm();
                if (splashScreenManager.IsSplashFormVisible)
                {
                    splashScreenManager.SetWaitFormCaption("Please Wait.");
                    splashScreenManager.SetWaitFormDescription(splashMessage);
                }

                PrepareLogFileLists(_tordarixLogFolderPath, "*.log");

                if (_logFilesStructure.Rows.Count == 0)
                {
                    if (splashScreenManager.IsSplashFormVisible)
                        splashScreenManager.CloseWaitForm();

                    SetBottomMessage("There is no log files found under  " + treeLogManager.FocusedNode.GetValue("FullPath").ToString(), true);
                    fcCriteria.Enabled = false;
                    return;
                }


                InitCustomFilterControl();
                fcCriteria.Enabled = true;

                isFilterActive = false;
                SetPredefinedGridFilter();
                isFilterActive = true;
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                // The wait form is closed before the error box is shown, so the box does not sit
                // behind it; finally checks again.
                if (splashScreenManager.IsSplashFormVisible)
                    splashScreenManager.CloseWaitForm();

                MessageBox.Show(ex.Message, "Log Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (splashScreenManager.IsSplashFormVisible)
                    splashScreenManager.CloseWaitForm();
            }
        }
    }
}
