namespace WebDBStatusUpdater
{
    partial class DbUpdate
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
            this.txtDatabase = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtUserName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnGetDataExchangeData = new DevExpress.XtraEditors.SimpleButton();
            this.txtDatasource = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cntmsDataExchange = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cntbtnManageWebStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.vDataExchangeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gIN11WEBDataSet = new WebDBStatusUpdater.GIN11WEBDataSet();
            this.v_DataExchangeTableAdapter = new WebDBStatusUpdater.GIN11WEBDataSetTableAdapters.v_DataExchangeTableAdapter();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridViewWebDb = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDataExchangeId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDxsendId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSenderCUID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDxReceiveId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReceiverCUID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatusDisplay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFileSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInternalError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSignature = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastModifiedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtCriteriaSenderCUID = new DevExpress.XtraEditors.ButtonEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.txtCriteriaWithinDays = new DevExpress.XtraEditors.TextEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.txtCriteriaStatus = new DevExpress.XtraEditors.TextEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.txtCriteriaReceiverCUID = new DevExpress.XtraEditors.ButtonEdit();
            this.txtCriteriaDXReceiveId = new DevExpress.XtraEditors.TextEdit();
            this.txtCriteriaDXSendId = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.txtCriteriaWebDXId = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.btnTestConnection = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatasource.Properties)).BeginInit();
            this.cntmsDataExchange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vDataExchangeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gIN11WEBDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWebDb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaSenderCUID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaWithinDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaReceiverCUID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaDXReceiveId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaDXSendId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaWebDXId.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(70, 83);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Properties.ReadOnly = true;
            this.txtDatabase.Size = new System.Drawing.Size(244, 20);
            this.txtDatabase.TabIndex = 3;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(13, 86);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(50, 13);
            this.labelControl4.TabIndex = 7;
            this.labelControl4.Text = "Database:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(223, 57);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Properties.ReadOnly = true;
            this.txtPassword.Size = new System.Drawing.Size(91, 20);
            this.txtPassword.TabIndex = 2;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(167, 60);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(50, 13);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "Password:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(70, 57);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Properties.ReadOnly = true;
            this.txtUserName.Size = new System.Drawing.Size(91, 20);
            this.txtUserName.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(11, 60);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(52, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Username:";
            // 
            // btnGetDataExchangeData
            // 
            this.btnGetDataExchangeData.Enabled = false;
            this.btnGetDataExchangeData.Location = new System.Drawing.Point(332, 113);
            this.btnGetDataExchangeData.Name = "btnGetDataExchangeData";
            this.btnGetDataExchangeData.Size = new System.Drawing.Size(91, 25);
            this.btnGetDataExchangeData.TabIndex = 5;
            this.btnGetDataExchangeData.Text = "Fetch Data";
            this.btnGetDataExchangeData.Click += new System.EventHandler(this.btnGetDataExchangeData_Click);
            // 
            // txtDatasource
            // 
            this.txtDatasource.Location = new System.Drawing.Point(70, 31);
            this.txtDatasource.Name = "txtDatasource";
            this.txtDatasource.Properties.ReadOnly = true;
            this.txtDatasource.Size = new System.Drawing.Size(244, 20);
            this.txtDatasource.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(37, 34);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(26, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Host:";
            // 
            // cntmsDataExchange
            // 
            this.cntmsDataExchange.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cntbtnManageWebStatus});
            this.cntmsDataExchange.Name = "cntmsDataExchangeReceive";
            this.cntmsDataExchange.Size = new System.Drawing.Size(153, 26);
            // 
            // cntbtnManageWebStatus
            // 
            this.cntbtnManageWebStatus.Name = "cntbtnManageWebStatus";
            this.cntbtnManageWebStatus.Size = new System.Drawing.Size(152, 22);
            this.cntbtnManageWebStatus.Text = "Manage Status";
            this.cntbtnManageWebStatus.Click += new System.EventHandler(this.cntbtnManageWebStatus_Click);
            // 
            // vDataExchangeBindingSource
            // 
            this.vDataExchangeBindingSource.DataMember = "v_DataExchange";
            this.vDataExchangeBindingSource.DataSource = this.gIN11WEBDataSet;
            // 
            // gIN11WEBDataSet
            // 
            this.gIN11WEBDataSet.DataSetName = "GIN11WEBDataSet";
            this.gIN11WEBDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // v_DataExchangeTableAdapter
            // 
            this.v_DataExchangeTableAdapter.ClearBeforeFill = true;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.ContextMenuStrip = this.cntmsDataExchange;
            this.gridControl1.DataSource = this.vDataExchangeBindingSource;
            this.gridControl1.Location = new System.Drawing.Point(12, 177);
            this.gridControl1.MainView = this.gridViewWebDb;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(852, 329);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWebDb});
            // 
            // gridViewWebDb
            // 
            this.gridViewWebDb.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDataExchangeId,
            this.colDxsendId,
            this.colSenderCUID,
            this.colDxReceiveId,
            this.colReceiverCUID,
            this.colStatus,
            this.colStatusDisplay,
            this.colFileSize,
            this.colError,
            this.colInternalError,
            this.colCP,
            this.colSignature,
            this.colCreatedOn,
            this.colLastModifiedOn});
            this.gridViewWebDb.GridControl = this.gridControl1;
            this.gridViewWebDb.Name = "gridViewWebDb";
            // 
            // colDataExchangeId
            // 
            this.colDataExchangeId.Caption = "DataExchangeId";
            this.colDataExchangeId.FieldName = "DataExchangeId";
            this.colDataExchangeId.Name = "colDataExchangeId";
            this.colDataExchangeId.OptionsColumn.AllowEdit = false;
            this.colDataExchangeId.OptionsColumn.ReadOnly = true;
            this.colDataExchangeId.Visible = true;
            this.colDataExchangeId.VisibleIndex = 0;
            this.colDataExchangeId.Width = 109;
            // 
            // colDxsendId
            // 
            this.colDxsendId.Caption = "DXSendId";
            this.colDxsendId.FieldName = "DxsendId";
            this.colDxsendId.Name = "colDxsendId";
            this.colDxsendId.OptionsColumn.AllowEdit = false;
            this.colDxsendId.OptionsColumn.ReadOnly = true;
            this.colDxsendId.Visible = true;
            this.colDxsendId.VisibleIndex = 3;
            this.colDxsendId.Width = 95;
            // 
            // colSenderCUID
            // 
            this.colSenderCUID.Caption = "SenderCUID";
            this.colSenderCUID.FieldName = "SenderCUID";
            this.colSenderCUID.Name = "colSenderCUID";
            this.colSenderCUID.OptionsColumn.AllowEdit = false;
            this.colSenderCUID.OptionsColumn.ReadOnly = true;
            this.colSenderCUID.Visible = true;
            this.colSenderCUID.VisibleIndex = 1;
            this.colSenderCUID.Width = 109;
            // 
            // colDxReceiveId
            // 
            this.colDxReceiveId.Caption = "DXReceiveId";
            this.colDxReceiveId.FieldName = "DxReceiveId";
            this.colDxReceiveId.Name = "colDxReceiveId";
            this.colDxReceiveId.OptionsColumn.AllowEdit = false;
            this.colDxReceiveId.OptionsColumn.ReadOnly = true;
            this.colDxReceiveId.Visible = true;
            this.colDxReceiveId.VisibleIndex = 4;
            this.colDxReceiveId.Width = 98;
            // 
            // colReceiverCUID
            // 
            this.colReceiverCUID.Caption = "ReceiverCUID";
            this.colReceiverCUID.FieldName = "ReceiverCUID";
            this.colReceiverCUID.Name = "colReceiverCUID";
            this.colReceiverCUID.OptionsColumn.AllowEdit = false;
            this.colReceiverCUID.OptionsColumn.ReadOnly = true;
            this.colReceiverCUID.Visible = true;
            this.colReceiverCUID.VisibleIndex = 2;
            this.colReceiverCUID.Width = 99;
            // 
            // colStatus
            // 
            this.colStatus.Caption = "Status";
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.OptionsColumn.AllowEdit = false;
            this.colStatus.OptionsColumn.ReadOnly = true;
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 5;
            // 
            // colStatusDisplay
            // 
            this.colStatusDisplay.Caption = "Status Display";
            this.colStatusDisplay.FieldName = "StatusDisplay";
            this.colStatusDisplay.Name = "colStatusDisplay";
            this.colStatusDisplay.OptionsColumn.AllowEdit = false;
            this.colStatusDisplay.OptionsColumn.ReadOnly = true;
            this.colStatusDisplay.Visible = true;
            this.colStatusDisplay.VisibleIndex = 6;
            this.colStatusDisplay.Width = 102;
            // 
            // colFileSize
            // 
            this.colFileSize.FieldName = "FileSize";
            this.colFileSize.Name = "colFileSize";
            this.colFileSize.OptionsColumn.AllowEdit = false;
            this.colFileSize.OptionsColumn.ReadOnly = true;
            // 
            // colError
            // 
            this.colError.Caption = "Error";
            this.colError.FieldName = "Error";
            this.colError.Name = "colError";
            this.colError.OptionsColumn.AllowEdit = false;
            this.colError.OptionsColumn.ReadOnly = true;
            this.colError.Visible = true;
            this.colError.VisibleIndex = 10;
            this.colError.Width = 197;
            // 
            // colInternalError
            // 
            this.colInternalError.FieldName = "InternalError";
            this.colInternalError.Name = "colInternalError";
            this.colInternalError.OptionsColumn.AllowEdit = false;
            this.colInternalError.OptionsColumn.ReadOnly = true;
            // 
            // colCP
            // 
            this.colCP.FieldName = "CP";
            this.colCP.Name = "colCP";
            this.colCP.OptionsColumn.AllowEdit = false;
            this.colCP.OptionsColumn.ReadOnly = true;
            this.colCP.Visible = true;
            this.colCP.VisibleIndex = 9;
            this.colCP.Width = 96;
            // 
            // colSignature
            // 
            this.colSignature.FieldName = "Signature";
            this.colSignature.Name = "colSignature";
            this.colSignature.OptionsColumn.AllowEdit = false;
            this.colSignature.OptionsColumn.ReadOnly = true;
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            this.colCreatedOn.OptionsColumn.AllowEdit = false;
            this.colCreatedOn.OptionsColumn.ReadOnly = true;
            this.colCreatedOn.Visible = true;
            this.colCreatedOn.VisibleIndex = 7;
            this.colCreatedOn.Width = 98;
            // 
            // colLastModifiedOn
            // 
            this.colLastModifiedOn.FieldName = "LastModifiedOn";
            this.colLastModifiedOn.Name = "colLastModifiedOn";
            this.colLastModifiedOn.OptionsColumn.AllowEdit = false;
            this.colLastModifiedOn.OptionsColumn.ReadOnly = true;
            this.colLastModifiedOn.Visible = true;
            this.colLastModifiedOn.VisibleIndex = 8;
            this.colLastModifiedOn.Width = 102;
            // 
            // txtCriteriaSenderCUID
            // 
            this.txtCriteriaSenderCUID.Location = new System.Drawing.Point(72, 31);
            this.txtCriteriaSenderCUID.Name = "txtCriteriaSenderCUID";
            this.txtCriteriaSenderCUID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtCriteriaSenderCUID.Size = new System.Drawing.Size(122, 20);
            this.txtCriteriaSenderCUID.TabIndex = 9;
            this.txtCriteriaSenderCUID.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtCriteriaSenderCUID_ButtonClick);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.txtDatasource);
            this.groupControl1.Controls.Add(this.btnTestConnection);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.txtDatabase);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.txtUserName);
            this.groupControl1.Controls.Add(this.txtPassword);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Location = new System.Drawing.Point(12, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(336, 150);
            this.groupControl1.TabIndex = 10;
            this.groupControl1.Text = "Connection Information:";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.labelControl12);
            this.groupControl2.Controls.Add(this.txtCriteriaWithinDays);
            this.groupControl2.Controls.Add(this.labelControl11);
            this.groupControl2.Controls.Add(this.txtCriteriaStatus);
            this.groupControl2.Controls.Add(this.labelControl10);
            this.groupControl2.Controls.Add(this.txtCriteriaReceiverCUID);
            this.groupControl2.Controls.Add(this.txtCriteriaDXReceiveId);
            this.groupControl2.Controls.Add(this.txtCriteriaDXSendId);
            this.groupControl2.Controls.Add(this.labelControl9);
            this.groupControl2.Controls.Add(this.txtCriteriaWebDXId);
            this.groupControl2.Controls.Add(this.labelControl8);
            this.groupControl2.Controls.Add(this.labelControl7);
            this.groupControl2.Controls.Add(this.labelControl6);
            this.groupControl2.Controls.Add(this.labelControl5);
            this.groupControl2.Controls.Add(this.btnGetDataExchangeData);
            this.groupControl2.Controls.Add(this.txtCriteriaSenderCUID);
            this.groupControl2.Location = new System.Drawing.Point(358, 12);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(435, 150);
            this.groupControl2.TabIndex = 11;
            this.groupControl2.Text = "Filter";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(200, 113);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(23, 13);
            this.labelControl12.TabIndex = 21;
            this.labelControl12.Text = "days";
            // 
            // txtCriteriaWithinDays
            // 
            this.txtCriteriaWithinDays.Location = new System.Drawing.Point(72, 110);
            this.txtCriteriaWithinDays.Name = "txtCriteriaWithinDays";
            this.txtCriteriaWithinDays.Properties.Appearance.Options.UseTextOptions = true;
            this.txtCriteriaWithinDays.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtCriteriaWithinDays.Properties.EditFormat.FormatString = "###";
            this.txtCriteriaWithinDays.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtCriteriaWithinDays.Size = new System.Drawing.Size(122, 20);
            this.txtCriteriaWithinDays.TabIndex = 20;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(9, 113);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(53, 13);
            this.labelControl11.TabIndex = 19;
            this.labelControl11.Text = "Within Last";
            // 
            // txtCriteriaStatus
            // 
            this.txtCriteriaStatus.Location = new System.Drawing.Point(72, 83);
            this.txtCriteriaStatus.Name = "txtCriteriaStatus";
            this.txtCriteriaStatus.Size = new System.Drawing.Size(122, 20);
            this.txtCriteriaStatus.TabIndex = 17;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(27, 86);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(35, 13);
            this.labelControl10.TabIndex = 18;
            this.labelControl10.Text = "Status:";
            // 
            // txtCriteriaReceiverCUID
            // 
            this.txtCriteriaReceiverCUID.Location = new System.Drawing.Point(72, 57);
            this.txtCriteriaReceiverCUID.Name = "txtCriteriaReceiverCUID";
            this.txtCriteriaReceiverCUID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtCriteriaReceiverCUID.Size = new System.Drawing.Size(122, 20);
            this.txtCriteriaReceiverCUID.TabIndex = 16;
            this.txtCriteriaReceiverCUID.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtCriteriaReceiverCUID_ButtonClick);
            // 
            // txtCriteriaDXReceiveId
            // 
            this.txtCriteriaDXReceiveId.Location = new System.Drawing.Point(332, 83);
            this.txtCriteriaDXReceiveId.Name = "txtCriteriaDXReceiveId";
            this.txtCriteriaDXReceiveId.Size = new System.Drawing.Size(91, 20);
            this.txtCriteriaDXReceiveId.TabIndex = 15;
            // 
            // txtCriteriaDXSendId
            // 
            this.txtCriteriaDXSendId.Location = new System.Drawing.Point(332, 57);
            this.txtCriteriaDXSendId.Name = "txtCriteriaDXSendId";
            this.txtCriteriaDXSendId.Size = new System.Drawing.Size(91, 20);
            this.txtCriteriaDXSendId.TabIndex = 14;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(257, 86);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(68, 13);
            this.labelControl9.TabIndex = 13;
            this.labelControl9.Text = "DXReceive Id:";
            // 
            // txtCriteriaWebDXId
            // 
            this.txtCriteriaWebDXId.Location = new System.Drawing.Point(332, 31);
            this.txtCriteriaWebDXId.Name = "txtCriteriaWebDXId";
            this.txtCriteriaWebDXId.Size = new System.Drawing.Size(91, 20);
            this.txtCriteriaWebDXId.TabIndex = 9;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(271, 60);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(54, 13);
            this.labelControl8.TabIndex = 12;
            this.labelControl8.Text = "DXSend Id:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(238, 34);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(87, 13);
            this.labelControl7.TabIndex = 11;
            this.labelControl7.Text = "DataExchange Id:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(16, 60);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(46, 13);
            this.labelControl6.TabIndex = 10;
            this.labelControl6.Text = "Receiver:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(24, 34);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(38, 13);
            this.labelControl5.TabIndex = 9;
            this.labelControl5.Text = "Sender:";
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(223, 113);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(91, 25);
            this.btnTestConnection.TabIndex = 4;
            this.btnTestConnection.Text = "Test connection";
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // DbUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 518);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.gridControl1);
            this.Name = "DbUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Web Database Update";
            this.Load += new System.EventHandler(this.DbUpdate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatasource.Properties)).EndInit();
            this.cntmsDataExchange.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vDataExchangeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gIN11WEBDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWebDb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaSenderCUID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaWithinDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaReceiverCUID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaDXReceiveId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaDXSendId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaWebDXId.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.SimpleButton btnGetDataExchangeData;
        private DevExpress.XtraEditors.TextEdit txtDatasource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private GIN11WEBDataSet gIN11WEBDataSet;
        private System.Windows.Forms.BindingSource vDataExchangeBindingSource;
        private WebDBStatusUpdater.GIN11WEBDataSetTableAdapters.v_DataExchangeTableAdapter v_DataExchangeTableAdapter;
        private System.Windows.Forms.ContextMenuStrip cntmsDataExchange;
        private System.Windows.Forms.ToolStripMenuItem cntbtnManageWebStatus;
        private DevExpress.XtraEditors.TextEdit txtDatabase;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtUserName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewWebDb;
        private DevExpress.XtraGrid.Columns.GridColumn colDataExchangeId;
        private DevExpress.XtraGrid.Columns.GridColumn colDxsendId;
        private DevExpress.XtraGrid.Columns.GridColumn colSenderCUID;
        private DevExpress.XtraGrid.Columns.GridColumn colDxReceiveId;
        private DevExpress.XtraGrid.Columns.GridColumn colReceiverCUID;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colStatusDisplay;
        private DevExpress.XtraGrid.Columns.GridColumn colFileSize;
        private DevExpress.XtraGrid.Columns.GridColumn colError;
        private DevExpress.XtraGrid.Columns.GridColumn colInternalError;
        private DevExpress.XtraGrid.Columns.GridColumn colCP;
        private DevExpress.XtraGrid.Columns.GridColumn colSignature;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastModifiedOn;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ButtonEdit txtCriteriaSenderCUID;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit txtCriteriaStatus;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.ButtonEdit txtCriteriaReceiverCUID;
        private DevExpress.XtraEditors.TextEdit txtCriteriaDXReceiveId;
        private DevExpress.XtraEditors.TextEdit txtCriteriaDXSendId;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.TextEdit txtCriteriaWebDXId;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit txtCriteriaWithinDays;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.SimpleButton btnTestConnection;
    }
}
