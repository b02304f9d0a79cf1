namespace LogManager
{
    partial class LogFileManager
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogFileManager));
            this.bsLogFile = new System.Windows.Forms.BindingSource(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.splitContainerMain1 = new System.Windows.Forms.SplitContainer();
            this.splitContainerInner = new System.Windows.Forms.SplitContainer();
            this.treeLogManager = new DevExpress.XtraTreeList.TreeList();
            this.Folder = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.FullPath = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblFileType = new DevExpress.XtraEditors.LabelControl();
            this.splitContainerBody = new System.Windows.Forms.SplitContainer();
            this.fcCriteria = new DevExpress.XtraEditors.FilterControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnResetFilter = new DevExpress.XtraEditors.SimpleButton();
            this.btnApplyFilter = new DevExpress.XtraEditors.SimpleButton();
            this.grdLogFiles = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSelect = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreationDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEditCreatedOn = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colModificationDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEditModificationDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colFilePath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFileSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblSelectedFolderPath = new DevExpress.XtraEditors.LabelControl();
            this.lblLogFileType = new DevExpress.XtraEditors.LabelControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.lblCaptionFooter = new System.Windows.Forms.Label();
            this.btnUnMarkAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnMarkAll = new DevExpress.XtraEditors.SimpleButton();
            this.grdActionMenu = new DevExpress.XtraGrid.GridControl();
            this.bsActionMenu = new System.Windows.Forms.BindingSource(this.components);
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMenuCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemMarqueeProgress = new DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblActionMenuDesc2 = new System.Windows.Forms.Label();
            this.lblActionMenuDesc = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblmessage = new System.Windows.Forms.Label();
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.timerClear = new System.Windows.Forms.Timer(this.components);
            this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::LogManager.WaitForm1), true, true);
            ((System.ComponentModel.ISupportInitialize)(this.bsLogFile)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.splitContainerMain1.Panel1.SuspendLayout();
            this.splitContainerMain1.Panel2.SuspendLayout();
            this.splitContainerMain1.SuspendLayout();
            this.splitContainerInner.Panel1.SuspendLayout();
            this.splitContainerInner.Panel2.SuspendLayout();
            this.splitContainerInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeLogManager)).BeginInit();
            this.splitContainerBody.Panel1.SuspendLayout();
            this.splitContainerBody.Panel2.SuspendLayout();
            this.splitContainerBody.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdLogFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditCreatedOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditCreatedOn.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditModificationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditModificationDate.VistaTimeProperties)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdActionMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsActionMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgress)).BeginInit();
            this.pnlInfo.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bsLogFile
            // 
            this.bsLogFile.DataSource = typeof(LogManager.DTLogFiles.LogFilesStructureDataTable);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.labelControl2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(884, 53);
            this.panel2.TabIndex = 12;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.groupBox1.Location = new System.Drawing.Point(-2, 44);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(889, 2);
            this.groupBox1.TabIndex = 362;
            this.groupBox1.TabStop = false;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Segoe UI", 18F);
            this.labelControl2.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(8, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(269, 34);
            this.labelControl2.TabIndex = 361;
            this.labelControl2.Text = "TORDARIX Log Manager";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.splitContainerMain1);
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.pnlBottom);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 53);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(884, 509);
            this.panel3.TabIndex = 13;
            // 
            // splitContainerMain1
            // 
            this.splitContainerMain1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain1.Location = new System.Drawing.Point(0, 5);
            this.splitContainerMain1.Name = "splitContainerMain1";
            // 
            // splitContainerMain1.Panel1
            // 
            this.splitContainerMain1.Panel1.Controls.Add(this.splitContainerInner);
            // 
            // splitContainerMain1.Panel2
            // 
            this.splitContainerMain1.Panel2.Controls.Add(this.grdActionMenu);
            this.splitContainerMain1.Panel2.Controls.Add(this.labelControl3);
            this.splitContainerMain1.Panel2.Controls.Add(this.pnlInfo);
            this.splitContainerMain1.Size = new System.Drawing.Size(884, 472);
            this.splitContainerMain1.SplitterDistance = 742;
            this.splitContainerMain1.TabIndex = 30;
            // 
            // splitContainerInner
            // 
            this.splitContainerInner.BackColor = System.Drawing.Color.White;
            this.splitContainerInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerInner.Location = new System.Drawing.Point(0, 0);
            this.splitContainerInner.Name = "splitContainerInner";
            // 
            // splitContainerInner.Panel1
            // 
            this.splitContainerInner.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainerInner.Panel1.Controls.Add(this.treeLogManager);
            this.splitContainerInner.Panel1.Controls.Add(this.lblFileType);
            // 
            // splitContainerInner.Panel2
            // 
            this.splitContainerInner.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainerInner.Panel2.Controls.Add(this.splitContainerBody);
            this.splitContainerInner.Size = new System.Drawing.Size(742, 472);
            this.splitContainerInner.SplitterDistance = 191;
            this.splitContainerInner.TabIndex = 4;
            this.splitContainerInner.TabStop = false;
            // 
            // treeLogManager
            // 
            this.treeLogManager.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.Folder,
            this.FullPath});
            this.treeLogManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeLogManager.Location = new System.Drawing.Point(0, 25);
            this.treeLogManager.LookAndFeel.SkinName = "Metropolis";
            this.treeLogManager.LookAndFeel.UseDefaultLookAndFeel = false;
            this.treeLogManager.Name = "treeLogManager";
            this.treeLogManager.OptionsBehavior.AllowIncrementalSearch = true;
            this.treeLogManager.OptionsBehavior.AutoChangeParent = false;
            this.treeLogManager.OptionsBehavior.AutoNodeHeight = false;
            this.treeLogManager.OptionsBehavior.AutoSelectAllInEditor = false;
            this.treeLogManager.OptionsBehavior.CloseEditorOnLostFocus = false;
            this.treeLogManager.OptionsBehavior.Editable = false;
            this.treeLogManager.OptionsBehavior.PopulateServiceColumns = true;
            this.treeLogManager.OptionsBehavior.ResizeNodes = false;
            this.treeLogManager.OptionsBehavior.SmartMouseHover = false;
            this.treeLogManager.OptionsMenu.EnableFooterMenu = false;
            this.treeLogManager.OptionsPrint.PrintHorzLines = false;
            this.treeLogManager.OptionsPrint.PrintVertLines = false;
            this.treeLogManager.OptionsPrint.UsePrintStyles = true;
            this.treeLogManager.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeLogManager.OptionsSelection.MultiSelect = true;
            this.treeLogManager.OptionsView.ShowColumns = false;
            this.treeLogManager.OptionsView.ShowFocusedFrame = false;
            this.treeLogManager.OptionsView.ShowHorzLines = false;
            this.treeLogManager.OptionsView.ShowIndicator = false;
            this.treeLogManager.OptionsView.ShowVertLines = false;
            this.treeLogManager.SelectImageList = this.imageList1;
            this.treeLogManager.Size = new System.Drawing.Size(191, 447);
            this.treeLogManager.TabIndex = 1;
            this.treeLogManager.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeLogManager_GetSelectImage);
            this.treeLogManager.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeLogManager_AfterFocusNode);
            this.treeLogManager.VirtualTreeGetChildNodes += new DevExpress.XtraTreeList.VirtualTreeGetChildNodesEventHandler(this.treeLogManager_VirtualTreeGetChildNodes);
            this.treeLogManager.VirtualTreeGetCellValue += new DevExpress.XtraTreeList.VirtualTreeGetCellValueEventHandler(this.treeLogManager_VirtualTreeGetCellValue);
            // 
            // Folder
            // 
            this.Folder.Caption = "Folder";
            this.Folder.FieldName = "Folder";
            this.Folder.MinWidth = 33;
            this.Folder.Name = "Folder";
            this.Folder.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.Folder.Visible = true;
            this.Folder.VisibleIndex = 0;
            this.Folder.Width = 100;
            // 
            // FullPath
            // 
            this.FullPath.Caption = "FullPath";
            this.FullPath.FieldName = "FullPath";
            this.FullPath.Name = "FullPath";
            this.FullPath.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.FullPath.Width = 70;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ViewLog.ico");
            this.imageList1.Images.SetKeyName(1, "Move.ico");
            this.imageList1.Images.SetKeyName(2, "Purge.ico");
            this.imageList1.Images.SetKeyName(3, "SendMail.ico");
            this.imageList1.Images.SetKeyName(4, "Zip.ico");
            this.imageList1.Images.SetKeyName(5, "FindFiles.ico");
            this.imageList1.Images.SetKeyName(6, "Log.ico");
            this.imageList1.Images.SetKeyName(7, "Folder.ico");
            this.imageList1.Images.SetKeyName(8, "SelectedFolder.ico");
            this.imageList1.Images.SetKeyName(9, "Folder2.png");
            this.imageList1.Images.SetKeyName(10, "Text.png");
            this.imageList1.Images.SetKeyName(11, "Folder1.png");
            // 
            // lblFileType
            // 
            this.lblFileType.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.lblFileType.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblFileType.Appearance.ForeColor = System.Drawing.Color.Black;
            this.lblFileType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblFileType.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFileType.Location = new System.Drawing.Point(0, 0);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Size = new System.Drawing.Size(191, 25);
            this.lblFileType.TabIndex = 29;
            this.lblFileType.Text = " File types";
            // 
            // splitContainerBody
            // 
            this.splitContainerBody.BackColor = System.Drawing.Color.White;
            this.splitContainerBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBody.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBody.Name = "splitContainerBody";
            this.splitContainerBody.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerBody.Panel1
            // 
            this.splitContainerBody.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainerBody.Panel1.Controls.Add(this.fcCriteria);
            this.splitContainerBody.Panel1.Controls.Add(this.labelControl1);
            this.splitContainerBody.Panel1.Controls.Add(this.panel4);
            // 
            // splitContainerBody.Panel2
            // 
            this.splitContainerBody.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainerBody.Panel2.Controls.Add(this.grdLogFiles);
            this.splitContainerBody.Panel2.Controls.Add(this.lblSelectedFolderPath);
            this.splitContainerBody.Panel2.Controls.Add(this.lblLogFileType);
            this.splitContainerBody.Panel2.Controls.Add(this.panel5);
            this.splitContainerBody.Size = new System.Drawing.Size(547, 472);
            this.splitContainerBody.SplitterDistance = 94;
            this.splitContainerBody.TabIndex = 21;
            this.splitContainerBody.TabStop = false;
            // 
            // fcCriteria
            // 
            this.fcCriteria.Appearance.BackColor = System.Drawing.Color.White;
            this.fcCriteria.Appearance.BorderColor = System.Drawing.Color.Black;
            this.fcCriteria.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fcCriteria.Appearance.Options.UseBackColor = true;
            this.fcCriteria.Appearance.Options.UseBorderColor = true;
            this.fcCriteria.Appearance.Options.UseFont = true;
            this.fcCriteria.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.fcCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fcCriteria.Enabled = false;
            this.fcCriteria.Location = new System.Drawing.Point(0, 25);
            this.fcCriteria.Name = "fcCriteria";
            this.fcCriteria.Size = new System.Drawing.Size(547, 37);
            this.fcCriteria.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl1.Location = new System.Drawing.Point(0, 0);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(547, 25);
            this.labelControl1.TabIndex = 28;
            this.labelControl1.Text = " Filter Records";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.panel4.Controls.Add(this.btnResetFilter);
            this.panel4.Controls.Add(this.btnApplyFilter);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 62);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(547, 32);
            this.panel4.TabIndex = 19;
            // 
            // btnResetFilter
            // 
            this.btnResetFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnResetFilter.Image")));
            this.btnResetFilter.Location = new System.Drawing.Point(91, 4);
            this.btnResetFilter.LookAndFeel.SkinName = "Metropolis";
            this.btnResetFilter.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnResetFilter.Name = "btnResetFilter";
            this.btnResetFilter.Size = new System.Drawing.Size(84, 25);
            this.btnResetFilter.TabIndex = 3;
            this.btnResetFilter.Text = "Clear Filter";
            this.btnResetFilter.Click += new System.EventHandler(this.btnResetFilter_Click);
            // 
            // btnApplyFilter
            // 
            this.btnApplyFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnApplyFilter.Image")));
            this.btnApplyFilter.Location = new System.Drawing.Point(2, 4);
            this.btnApplyFilter.LookAndFeel.SkinName = "Metropolis";
            this.btnApplyFilter.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnApplyFilter.Name = "btnApplyFilter";
            this.btnApplyFilter.Size = new System.Drawing.Size(84, 25);
            this.btnApplyFilter.TabIndex = 2;
            this.btnApplyFilter.Text = "Apply Filter";
            this.btnApplyFilter.Click += new System.EventHandler(this.btnApplyFilter_Click);
            // 
            // grdLogFiles
            // 
            this.grdLogFiles.DataSource = this.bsLogFile;
            this.grdLogFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdLogFiles.Location = new System.Drawing.Point(0, 46);
            this.grdLogFiles.MainView = this.gridView1;
            this.grdLogFiles.Name = "grdLogFiles";
            this.grdLogFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEditCreatedOn,
            this.repositoryItemDateEditModificationDate,
            this.repositoryItemCheckEdit1});
            this.grdLogFiles.Size = new System.Drawing.Size(547, 291);
            this.grdLogFiles.TabIndex = 4;
            this.grdLogFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSelect,
            this.colFileName,
            this.colCreationDate,
            this.colModificationDate,
            this.colFilePath,
            this.colFileSize});
            this.gridView1.GridControl = this.grdLogFiles;
            this.gridView1.Images = this.imageList1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsFind.AlwaysVisible = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colModificationDate, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
            this.gridView1.ColumnFilterChanged += new System.EventHandler(this.gridView1_ColumnFilterChanged);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            this.gridView1.RowCountChanged += new System.EventHandler(this.gridView1_RowCountChanged);
            // 
            // colSelect
            // 
            this.colSelect.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colSelect.FieldName = "Select";
            this.colSelect.Name = "colSelect";
            this.colSelect.Visible = true;
            this.colSelect.VisibleIndex = 0;
            this.colSelect.Width = 53;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // colFileName
            // 
            this.colFileName.Caption = "File";
            this.colFileName.FieldName = "FileName";
            this.colFileName.ImageIndex = 10;
            this.colFileName.Name = "colFileName";
            this.colFileName.OptionsColumn.AllowEdit = false;
            this.colFileName.OptionsColumn.AllowMove = false;
            this.colFileName.OptionsColumn.ReadOnly = true;
            this.colFileName.Visible = true;
            this.colFileName.VisibleIndex = 1;
            this.colFileName.Width = 216;
            // 
            // colCreationDate
            // 
            this.colCreationDate.AppearanceCell.Options.UseTextOptions = true;
            this.colCreationDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCreationDate.Caption = "Created On";
            this.colCreationDate.ColumnEdit = this.repositoryItemDateEditCreatedOn;
            this.colCreationDate.FieldName = "CreationDate";
            this.colCreationDate.Name = "colCreationDate";
            this.colCreationDate.OptionsColumn.AllowEdit = false;
            this.colCreationDate.OptionsColumn.AllowMove = false;
            this.colCreationDate.OptionsColumn.ReadOnly = true;
            this.colCreationDate.Visible = true;
            this.colCreationDate.VisibleIndex = 2;
            this.colCreationDate.Width = 127;
            // 
            // repositoryItemDateEditCreatedOn
            // 
            this.repositoryItemDateEditCreatedOn.AutoHeight = false;
            this.repositoryItemDateEditCreatedOn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEditCreatedOn.DisplayFormat.FormatString = "dd/MMM/yy hh:mm:ss tt";
            this.repositoryItemDateEditCreatedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEditCreatedOn.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.repositoryItemDateEditCreatedOn.Name = "repositoryItemDateEditCreatedOn";
            this.repositoryItemDateEditCreatedOn.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // colModificationDate
            // 
            this.colModificationDate.AppearanceCell.Options.UseTextOptions = true;
            this.colModificationDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colModificationDate.Caption = "Last Modified On";
            this.colModificationDate.ColumnEdit = this.repositoryItemDateEditModificationDate;
            this.colModificationDate.FieldName = "ModificationDate";
            this.colModificationDate.Name = "colModificationDate";
            this.colModificationDate.OptionsColumn.AllowEdit = false;
            this.colModificationDate.OptionsColumn.AllowMove = false;
            this.colModificationDate.OptionsColumn.ReadOnly = true;
            this.colModificationDate.Visible = true;
            this.colModificationDate.VisibleIndex = 3;
            this.colModificationDate.Width = 126;
            // 
            // repositoryItemDateEditModificationDate
            // 
            this.repositoryItemDateEditModificationDate.AutoHeight = false;
            this.repositoryItemDateEditModificationDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEditModificationDate.DisplayFormat.FormatString = "dd/MMM/yy hh:mm:ss tt";
            this.repositoryItemDateEditModificationDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEditModificationDate.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.repositoryItemDateEditModificationDate.Name = "repositoryItemDateEditModificationDate";
            this.repositoryItemDateEditModificationDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // colFilePath
            // 
            this.colFilePath.Caption = "Path";
            this.colFilePath.FieldName = "FilePath";
            this.colFilePath.ImageIndex = 9;
            this.colFilePath.Name = "colFilePath";
            this.colFilePath.OptionsColumn.AllowEdit = false;
            this.colFilePath.OptionsColumn.AllowMove = false;
            this.colFilePath.OptionsColumn.ReadOnly = true;
            this.colFilePath.Visible = true;
            this.colFilePath.VisibleIndex = 4;
            this.colFilePath.Width = 354;
            // 
            // colFileSize
            // 
            this.colFileSize.AppearanceCell.Options.UseTextOptions = true;
            this.colFileSize.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFileSize.Caption = "Size";
            this.colFileSize.FieldName = "FileSize";
            this.colFileSize.Name = "colFileSize";
            this.colFileSize.OptionsColumn.AllowEdit = false;
            this.colFileSize.OptionsColumn.AllowMove = false;
            this.colFileSize.OptionsColumn.ReadOnly = true;
            this.colFileSize.Visible = true;
            this.colFileSize.VisibleIndex = 5;
            this.colFileSize.Width = 92;
            // 
            // lblSelectedFolderPath
            // 
            this.lblSelectedFolderPath.AllowHtmlString = true;
            this.lblSelectedFolderPath.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblSelectedFolderPath.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedFolderPath.Appearance.ForeColor = System.Drawing.Color.Black;
            this.lblSelectedFolderPath.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSelectedFolderPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSelectedFolderPath.Location = new System.Drawing.Point(0, 23);
            this.lblSelectedFolderPath.Name = "lblSelectedFolderPath";
            this.lblSelectedFolderPath.Size = new System.Drawing.Size(547, 23);
            this.lblSelectedFolderPath.TabIndex = 29;
            this.lblSelectedFolderPath.Text = "<b> Selected Path:</b> C:\\Programdata\\Tordarix\\Logs\\Desktop\\StartUp";
            // 
            // lblLogFileType
            // 
            this.lblLogFileType.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblLogFileType.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblLogFileType.Appearance.ForeColor = System.Drawing.Color.Black;
            this.lblLogFileType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLogFileType.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLogFileType.Location = new System.Drawing.Point(0, 0);
            this.lblLogFileType.Name = "lblLogFileType";
            this.lblLogFileType.Size = new System.Drawing.Size(547, 23);
            this.lblLogFileType.TabIndex = 28;
            this.lblLogFileType.Text = " Log Files With Errors are Marked in RED.";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.panel5.Controls.Add(this.btnRefresh);
            this.panel5.Controls.Add(this.lblCaptionFooter);
            this.panel5.Controls.Add(this.btnUnMarkAll);
            this.panel5.Controls.Add(this.btnMarkAll);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 337);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(547, 37);
            this.panel5.TabIndex = 27;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRefresh.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.Appearance.Options.UseFont = true;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.Location = new System.Drawing.Point(178, 6);
            this.btnRefresh.LookAndFeel.SkinName = "Metropolis";
            this.btnRefresh.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(84, 25);
            this.btnRefresh.TabIndex = 28;
            this.btnRefresh.Text = "&Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblCaptionFooter
            // 
            this.lblCaptionFooter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCaptionFooter.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaptionFooter.ForeColor = System.Drawing.Color.Black;
            this.lblCaptionFooter.Location = new System.Drawing.Point(338, 8);
            this.lblCaptionFooter.Name = "lblCaptionFooter";
            this.lblCaptionFooter.Size = new System.Drawing.Size(206, 22);
            this.lblCaptionFooter.TabIndex = 27;
            this.lblCaptionFooter.Text = "label2";
            this.lblCaptionFooter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnUnMarkAll
            // 
            this.btnUnMarkAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUnMarkAll.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnUnMarkAll.Appearance.Options.UseFont = true;
            this.btnUnMarkAll.Appearance.Options.UseTextOptions = true;
            this.btnUnMarkAll.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnUnMarkAll.Image = ((System.Drawing.Image)(resources.GetObject("btnUnMarkAll.Image")));
            this.btnUnMarkAll.Location = new System.Drawing.Point(90, 6);
            this.btnUnMarkAll.LookAndFeel.SkinName = "Metropolis";
            this.btnUnMarkAll.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnUnMarkAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnUnMarkAll.Name = "btnUnMarkAll";
            this.btnUnMarkAll.Size = new System.Drawing.Size(84, 25);
            this.btnUnMarkAll.TabIndex = 6;
            this.btnUnMarkAll.Text = "&Unmark All";
            this.btnUnMarkAll.Click += new System.EventHandler(this.btnUnMarkAll_Click);
            // 
            // btnMarkAll
            // 
            this.btnMarkAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMarkAll.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnMarkAll.Appearance.Options.UseFont = true;
            this.btnMarkAll.Appearance.Options.UseTextOptions = true;
            this.btnMarkAll.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnMarkAll.Image = ((System.Drawing.Image)(resources.GetObject("btnMarkAll.Image")));
            this.btnMarkAll.Location = new System.Drawing.Point(2, 6);
            this.btnMarkAll.LookAndFeel.SkinName = "Metropolis";
            this.btnMarkAll.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMarkAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnMarkAll.Name = "btnMarkAll";
            this.btnMarkAll.Size = new System.Drawing.Size(84, 25);
            this.btnMarkAll.TabIndex = 5;
            this.btnMarkAll.Text = "&Mark All";
            this.btnMarkAll.Click += new System.EventHandler(this.btnMarkAll_Click);
            // 
            // grdActionMenu
            // 
            this.grdActionMenu.Cursor = System.Windows.Forms.Cursors.Hand;
            this.grdActionMenu.DataSource = this.bsActionMenu;
            this.grdActionMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdActionMenu.Location = new System.Drawing.Point(0, 25);
            this.grdActionMenu.LookAndFeel.SkinName = "Metropolis";
            this.grdActionMenu.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grdActionMenu.MainView = this.gridView2;
            this.grdActionMenu.Name = "grdActionMenu";
            this.grdActionMenu.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1,
            this.repositoryItemMarqueeProgress,
            this.repositoryItemImageComboBox2});
            this.grdActionMenu.Size = new System.Drawing.Size(138, 336);
            this.grdActionMenu.TabIndex = 9;
            this.grdActionMenu.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // bsActionMenu
            // 
            this.bsActionMenu.DataSource = typeof(LogManager.DTLogFiles.LogManagerActionMenuDataTable);
            this.bsActionMenu.CurrentChanged += new System.EventHandler(this.bsActionMenu_CurrentChanged);
            // 
            // gridView2
            // 
            this.gridView2.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridView2.Appearance.FocusedCell.Options.UseFont = true;
            this.gridView2.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridView2.Appearance.FocusedRow.Options.UseFont = true;
            this.gridView2.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridView2.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gridView2.Appearance.Row.Options.UseFont = true;
            this.gridView2.Appearance.Row.Options.UseForeColor = true;
            this.gridView2.Appearance.Row.Options.UseTextOptions = true;
            this.gridView2.Appearance.Row.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridView2.Appearance.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMenuCode,
            this.colDescription});
            this.gridView2.GridControl = this.grdActionMenu;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsView.ShowColumnHeaders = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView2.OptionsView.ShowIndicator = false;
            this.gridView2.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView2.RowHeight = 30;
            this.gridView2.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridView2_RowCellClick);
            // 
            // colMenuCode
            // 
            this.colMenuCode.ColumnEdit = this.repositoryItemImageComboBox2;
            this.colMenuCode.FieldName = "MenuCode";
            this.colMenuCode.Name = "colMenuCode";
            this.colMenuCode.OptionsColumn.AllowEdit = false;
            this.colMenuCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colMenuCode.OptionsColumn.AllowMove = false;
            this.colMenuCode.OptionsColumn.ReadOnly = true;
            this.colMenuCode.Visible = true;
            this.colMenuCode.VisibleIndex = 0;
            this.colMenuCode.Width = 38;
            // 
            // repositoryItemImageComboBox2
            // 
            this.repositoryItemImageComboBox2.AutoHeight = false;
            this.repositoryItemImageComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox2.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 2, 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 3, 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 4, 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 5, 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 6, 5)});
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            this.repositoryItemImageComboBox2.SmallImages = this.imageList1;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colDescription.OptionsColumn.AllowMove = false;
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            this.colDescription.Width = 1126;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("View Log File(s)", 1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Send Mail of Log File(s)", 2, 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Zip Log File(s)", 3, 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Purge Log File(s)", 4, 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Move Log File(s)", 5, 1)});
            this.repositoryItemImageComboBox1.LargeImages = this.imageList1;
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // repositoryItemMarqueeProgress
            // 
            this.repositoryItemMarqueeProgress.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.repositoryItemMarqueeProgress.LookAndFeel.SkinName = "Seven Classic";
            this.repositoryItemMarqueeProgress.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.repositoryItemMarqueeProgress.LookAndFeel.UseDefaultLookAndFeel = false;
            this.repositoryItemMarqueeProgress.LookAndFeel.UseWindowsXPTheme = true;
            this.repositoryItemMarqueeProgress.MarqueeAnimationSpeed = 200;
            this.repositoryItemMarqueeProgress.Name = "repositoryItemMarqueeProgress";
            this.repositoryItemMarqueeProgress.Stopped = true;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.labelControl3.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl3.Location = new System.Drawing.Point(0, 0);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(138, 25);
            this.labelControl3.TabIndex = 30;
            this.labelControl3.Text = " Action";
            // 
            // pnlInfo
            // 
            this.pnlInfo.Controls.Add(this.lblActionMenuDesc2);
            this.pnlInfo.Controls.Add(this.lblActionMenuDesc);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlInfo.Location = new System.Drawing.Point(0, 361);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(138, 111);
            this.pnlInfo.TabIndex = 8;
            // 
            // lblActionMenuDesc2
            // 
            this.lblActionMenuDesc2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.lblActionMenuDesc2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblActionMenuDesc2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActionMenuDesc2.Location = new System.Drawing.Point(0, 29);
            this.lblActionMenuDesc2.Name = "lblActionMenuDesc2";
            this.lblActionMenuDesc2.Size = new System.Drawing.Size(138, 82);
            this.lblActionMenuDesc2.TabIndex = 1;
            this.lblActionMenuDesc2.Text = "label5";
            this.lblActionMenuDesc2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblActionMenuDesc
            // 
            this.lblActionMenuDesc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.lblActionMenuDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblActionMenuDesc.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActionMenuDesc.Location = new System.Drawing.Point(0, 0);
            this.lblActionMenuDesc.Name = "lblActionMenuDesc";
            this.lblActionMenuDesc.Size = new System.Drawing.Size(138, 29);
            this.lblActionMenuDesc.TabIndex = 0;
            this.lblActionMenuDesc.Text = "label4";
            this.lblActionMenuDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(884, 5);
            this.panel6.TabIndex = 14;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lblmessage);
            this.pnlBottom.Controls.Add(this.progressBarControl);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 477);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(884, 32);
            this.pnlBottom.TabIndex = 13;
            // 
            // lblmessage
            // 
            this.lblmessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblmessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblmessage.ForeColor = System.Drawing.Color.Black;
            this.lblmessage.Location = new System.Drawing.Point(0, 12);
            this.lblmessage.Name = "lblmessage";
            this.lblmessage.Size = new System.Drawing.Size(884, 20);
            this.lblmessage.TabIndex = 28;
            this.lblmessage.Text = "label2";
            this.lblmessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // progressBarControl
            // 
            this.progressBarControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBarControl.Location = new System.Drawing.Point(0, 0);
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressBarControl.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.progressBarControl.Properties.EndColor = System.Drawing.Color.SteelBlue;
            this.progressBarControl.Properties.LookAndFeel.SkinName = "Office 2010 Silver";
            this.progressBarControl.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.progressBarControl.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.progressBarControl.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            this.progressBarControl.Properties.StartColor = System.Drawing.Color.SteelBlue;
            this.progressBarControl.Size = new System.Drawing.Size(884, 5);
            this.progressBarControl.TabIndex = 332;
            // 
            // timerClear
            // 
            this.timerClear.Enabled = true;
            this.timerClear.Interval = 10000;
            this.timerClear.Tick += new System.EventHandler(this.timerClear_Tick);
            // 
            // LogFileManager
            // 
            this.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Metropolis";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "LogFileManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Log Manager";
            this.Load += new System.EventHandler(this.LogFileManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bsLogFile)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.splitContainerMain1.Panel1.ResumeLayout(false);
            this.splitContainerMain1.Panel2.ResumeLayout(false);
            this.splitContainerMain1.ResumeLayout(false);
            this.splitContainerInner.Panel1.ResumeLayout(false);
            this.splitContainerInner.Panel2.ResumeLayout(false);
            this.splitContainerInner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeLogManager)).EndInit();
            this.splitContainerBody.Panel1.ResumeLayout(false);
            this.splitContainerBody.Panel2.ResumeLayout(false);
            this.splitContainerBody.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdLogFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditCreatedOn.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditCreatedOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditModificationDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditModificationDate)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdActionMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsActionMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgress)).EndInit();
            this.pnlInfo.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.BindingSource bsLogFile;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.SplitContainer splitContainerInner;
        internal System.Windows.Forms.ImageList imageList1;
        internal System.Windows.Forms.BindingSource bsActionMenu;
        private System.Windows.Forms.SplitContainer splitContainerBody;
        private System.Windows.Forms.Panel panel4;
        private DevExpress.XtraEditors.SimpleButton btnResetFilter;
        private DevExpress.XtraEditors.SimpleButton btnApplyFilter;
        private DevExpress.XtraEditors.FilterControl fcCriteria;
        private DevExpress.XtraGrid.GridControl grdLogFiles;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colFileName;
        private DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colModificationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colFilePath;
        private DevExpress.XtraGrid.Columns.GridColumn colFileSize;
        private System.Windows.Forms.Panel panel5;
        internal DevExpress.XtraEditors.SimpleButton btnUnMarkAll;
        internal DevExpress.XtraEditors.SimpleButton btnMarkAll;
        private System.Windows.Forms.Label lblCaptionFooter;
        internal DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEditCreatedOn;
        internal DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEditModificationDate;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label lblmessage;
        private System.Windows.Forms.Timer timerClear;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lblLogFileType;
        private System.Windows.Forms.Panel panel6;
        internal DevExpress.XtraTreeList.TreeList treeLogManager;
        private DevExpress.XtraEditors.LabelControl lblFileType;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        internal DevExpress.XtraGrid.GridControl grdActionMenu;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colMenuCode;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        internal DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar repositoryItemMarqueeProgress;
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Label lblActionMenuDesc2;
        private System.Windows.Forms.Label lblActionMenuDesc;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private System.Windows.Forms.SplitContainer splitContainerMain1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Folder;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FullPath;
        private DevExpress.XtraEditors.LabelControl lblSelectedFolderPath;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.GroupBox groupBox1;

        private enum ActionMenu : int
        {
            ViewLog = 1,
            SendMail = 2,
            Zip = 3,
            PurgeFile = 4,
            MoveFile = 5,
            FindInFiles = 6
        }
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
    }
}
