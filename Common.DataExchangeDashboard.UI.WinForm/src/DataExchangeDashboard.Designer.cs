namespace Common.DataExchangeDashboard.UI.WinForm
{
	partial class DataExchangeDashboard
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnViewData = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCleanLog = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnRefresh = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSync = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.tabCtrlDataExchange = new C1.Win.C1Command.C1DockingTab();
            this.cdpReceiveDataExchange = new C1.Win.C1Command.C1DockingTabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.radProcessSession = new System.Windows.Forms.RadioButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.flexReceiveDataExchange = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.cntmsDataExchangeReceive = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cntbtnManageReceiveStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.txtReceive = new System.Windows.Forms.TextBox();
            this.radReceiveSession = new System.Windows.Forms.RadioButton();
            this.btnShowReceiveLogs = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.cdpSendDataExchange = new C1.Win.C1Command.C1DockingTabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.btnShowSendLogs = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.flexSendDataExchange = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.cntmsDataExchangeSend = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnSendMangestatus = new System.Windows.Forms.ToolStripMenuItem();
            this.txtSend = new System.Windows.Forms.TextBox();
            this.radCollectionSession = new System.Windows.Forms.RadioButton();
            this.radSendSession = new System.Windows.Forms.RadioButton();
            this.tbpgOpenSessions = new C1.Win.C1Command.C1DockingTabPage();
            this.btnCloseSession = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexOpenSessions = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrlDataExchange)).BeginInit();
            this.tabCtrlDataExchange.SuspendLayout();
            this.cdpReceiveDataExchange.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexReceiveDataExchange)).BeginInit();
            this.cntmsDataExchangeReceive.SuspendLayout();
            this.cdpSendDataExchange.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexSendDataExchange)).BeginInit();
            this.cntmsDataExchangeSend.SuspendLayout();
            this.tbpgOpenSessions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexOpenSessions)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnViewData
            // 
            this.btnViewData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnViewData.Location = new System.Drawing.Point(114, 8);
            this.btnViewData.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnViewData.Name = "btnViewData";
            this.btnViewData.Size = new System.Drawing.Size(100, 30);
            this.btnViewData.TabIndex = 1;
            this.btnViewData.Text = "&View Data";
            this.btnViewData.UseVisualStyleBackColor = true;
            this.btnViewData.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnViewData.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnViewData.Click += new System.EventHandler(this.btnViewData_Click);
            // 
            // btnCleanLog
            // 
            this.btnCleanLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCleanLog.Location = new System.Drawing.Point(8, 8);
            this.btnCleanLog.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCleanLog.Name = "btnCleanLog";
            this.btnCleanLog.Size = new System.Drawing.Size(100, 30);
            this.btnCleanLog.TabIndex = 0;
            this.btnCleanLog.Text = "&Clean Log";
            this.btnCleanLog.UseVisualStyleBackColor = true;
            this.btnCleanLog.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnCleanLog.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnCleanLog.Click += new System.EventHandler(this.btnCleanLog_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(622, 8);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(100, 30);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "&Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnRefresh.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnSync
            // 
            this.btnSync.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnSync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSync.Location = new System.Drawing.Point(728, 8);
            this.btnSync.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(103, 30);
            this.btnSync.TabIndex = 3;
            this.btnSync.Text = "&Synchronize Now";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnSync.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // tabCtrlDataExchange
            // 
            this.tabCtrlDataExchange.Controls.Add(this.cdpReceiveDataExchange);
            this.tabCtrlDataExchange.Controls.Add(this.cdpSendDataExchange);
            this.tabCtrlDataExchange.Controls.Add(this.tbpgOpenSessions);
            this.tabCtrlDataExchange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrlDataExchange.Location = new System.Drawing.Point(8, 8);
            this.tabCtrlDataExchange.Name = "tabCtrlDataExchange";
            this.tabCtrlDataExchange.Size = new System.Drawing.Size(827, 493);
            this.tabCtrlDataExchange.TabIndex = 0;
            this.tabCtrlDataExchange.TabsSpacing = 0;
            this.tabCtrlDataExchange.TabStyle = C1.Win.C1Command.TabStyleEnum.TopLeft;
            this.tabCtrlDataExchange.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.tabCtrlDataExchange.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // cdpReceiveDataExchange
            // 
            this.cdpReceiveDataExchange.BackColor = System.Drawing.Color.Linen;
            this.cdpReceiveDataExchange.Controls.Add(this.label1);
            this.cdpReceiveDataExchange.Controls.Add(this.radProcessSession);
            this.cdpReceiveDataExchange.Controls.Add(this.splitContainer1);
            this.cdpReceiveDataExchange.Controls.Add(this.radReceiveSession);
            this.cdpReceiveDataExchange.Controls.Add(this.btnShowReceiveLogs);
            this.cdpReceiveDataExchange.Location = new System.Drawing.Point(2, 25);
            this.cdpReceiveDataExchange.Name = "cdpReceiveDataExchange";
            this.cdpReceiveDataExchange.Padding = new System.Windows.Forms.Padding(8);
            this.cdpReceiveDataExchange.Size = new System.Drawing.Size(821, 464);
            this.cdpReceiveDataExchange.TabIndex = 0;
            this.cdpReceiveDataExchange.Text = "Receive";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(501, 438);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Session type:";
            this.label1.Visible = false;
            // 
            // radProcessSession
            // 
            this.radProcessSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radProcessSession.AutoSize = true;
            this.radProcessSession.Location = new System.Drawing.Point(691, 436);
            this.radProcessSession.Name = "radProcessSession";
            this.radProcessSession.Size = new System.Drawing.Size(101, 17);
            this.radProcessSession.TabIndex = 2;
            this.radProcessSession.TabStop = true;
            this.radProcessSession.Text = "Process session";
            this.radProcessSession.UseVisualStyleBackColor = true;
            this.radProcessSession.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(8, 8);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.flexReceiveDataExchange);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtReceive);
            this.splitContainer1.Size = new System.Drawing.Size(805, 422);
            this.splitContainer1.SplitterDistance = 307;
            this.splitContainer1.TabIndex = 0;
            // 
            // flexReceiveDataExchange
            // 
            this.flexReceiveDataExchange.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexReceiveDataExchange.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.flexReceiveDataExchange.ContextMenuStrip = this.cntmsDataExchangeReceive;
            this.flexReceiveDataExchange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexReceiveDataExchange.DoubleClickActionButton = null;
            this.flexReceiveDataExchange.Location = new System.Drawing.Point(0, 0);
            this.flexReceiveDataExchange.Margin = new System.Windows.Forms.Padding(0);
            this.flexReceiveDataExchange.Name = "flexReceiveDataExchange";
            this.flexReceiveDataExchange.Rows.DefaultSize = 17;
            this.flexReceiveDataExchange.Size = new System.Drawing.Size(805, 307);
            this.flexReceiveDataExchange.TabIndex = 0;
            // 
            // cntmsDataExchangeReceive
            // 
            this.cntmsDataExchangeReceive.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cntbtnManageReceiveStatus});
            this.cntmsDataExchangeReceive.Name = "cntmsDataExchangeReceive";
            this.cntmsDataExchangeReceive.Size = new System.Drawing.Size(153, 26);
            // 
            // cntbtnManageReceiveStatus
            // 
            this.cntbtnManageReceiveStatus.Name = "cntbtnManageReceiveStatus";
            this.cntbtnManageReceiveStatus.Size = new System.Drawing.Size(152, 22);
            this.cntbtnManageReceiveStatus.Text = "Manage Status";
            this.cntbtnManageReceiveStatus.Click += new System.EventHandler(this.cntbtnManageReceiveStatus_Click);
            // 
            // txtReceive
            // 
            this.txtReceive.BackColor = System.Drawing.Color.White;
            this.txtReceive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtReceive.ForeColor = System.Drawing.Color.Gray;
            this.txtReceive.Location = new System.Drawing.Point(0, 0);
            this.txtReceive.Margin = new System.Windows.Forms.Padding(0);
            this.txtReceive.Multiline = true;
            this.txtReceive.Name = "txtReceive";
            this.txtReceive.ReadOnly = true;
            this.txtReceive.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtReceive.Size = new System.Drawing.Size(805, 111);
            this.txtReceive.TabIndex = 0;
            // 
            // radReceiveSession
            // 
            this.radReceiveSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radReceiveSession.AutoSize = true;
            this.radReceiveSession.Location = new System.Drawing.Point(582, 436);
            this.radReceiveSession.Name = "radReceiveSession";
            this.radReceiveSession.Size = new System.Drawing.Size(103, 17);
            this.radReceiveSession.TabIndex = 1;
            this.radReceiveSession.TabStop = true;
            this.radReceiveSession.Text = "Receive session";
            this.radReceiveSession.UseVisualStyleBackColor = true;
            this.radReceiveSession.Visible = false;
            // 
            // btnShowReceiveLogs
            // 
            this.btnShowReceiveLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowReceiveLogs.Location = new System.Drawing.Point(8, 435);
            this.btnShowReceiveLogs.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnShowReceiveLogs.Name = "btnShowReceiveLogs";
            this.btnShowReceiveLogs.Size = new System.Drawing.Size(101, 23);
            this.btnShowReceiveLogs.TabIndex = 0;
            this.btnShowReceiveLogs.Text = "Show &logs";
            this.btnShowReceiveLogs.UseVisualStyleBackColor = true;
            this.btnShowReceiveLogs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnShowReceiveLogs.Click += new System.EventHandler(this.btnShowLogs_Click);
            // 
            // cdpSendDataExchange
            // 
            this.cdpSendDataExchange.BackColor = System.Drawing.Color.Linen;
            this.cdpSendDataExchange.Controls.Add(this.label2);
            this.cdpSendDataExchange.Controls.Add(this.btnShowSendLogs);
            this.cdpSendDataExchange.Controls.Add(this.splitContainer2);
            this.cdpSendDataExchange.Controls.Add(this.radCollectionSession);
            this.cdpSendDataExchange.Controls.Add(this.radSendSession);
            this.cdpSendDataExchange.Location = new System.Drawing.Point(2, 25);
            this.cdpSendDataExchange.Name = "cdpSendDataExchange";
            this.cdpSendDataExchange.Padding = new System.Windows.Forms.Padding(8);
            this.cdpSendDataExchange.Size = new System.Drawing.Size(821, 464);
            this.cdpSendDataExchange.TabIndex = 1;
            this.cdpSendDataExchange.Text = "Send";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(512, 446);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Session type:";
            this.label2.Visible = false;
            // 
            // btnShowSendLogs
            // 
            this.btnShowSendLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowSendLogs.Location = new System.Drawing.Point(8, 435);
            this.btnShowSendLogs.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnShowSendLogs.Name = "btnShowSendLogs";
            this.btnShowSendLogs.Size = new System.Drawing.Size(101, 23);
            this.btnShowSendLogs.TabIndex = 0;
            this.btnShowSendLogs.Text = "Show logs";
            this.btnShowSendLogs.UseVisualStyleBackColor = true;
            this.btnShowSendLogs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnShowSendLogs.Click += new System.EventHandler(this.btnShowLogs_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(8, 8);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.flexSendDataExchange);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.txtSend);
            this.splitContainer2.Size = new System.Drawing.Size(805, 422);
            this.splitContainer2.SplitterDistance = 306;
            this.splitContainer2.TabIndex = 1;
            // 
            // flexSendDataExchange
            // 
            this.flexSendDataExchange.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexSendDataExchange.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.flexSendDataExchange.ContextMenuStrip = this.cntmsDataExchangeSend;
            this.flexSendDataExchange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexSendDataExchange.DoubleClickActionButton = null;
            this.flexSendDataExchange.Location = new System.Drawing.Point(0, 0);
            this.flexSendDataExchange.Margin = new System.Windows.Forms.Padding(0);
            this.flexSendDataExchange.Name = "flexSendDataExchange";
            this.flexSendDataExchange.Rows.DefaultSize = 17;
            this.flexSendDataExchange.Size = new System.Drawing.Size(805, 306);
            this.flexSendDataExchange.TabIndex = 0;
            // 
            // cntmsDataExchangeSend
            // 
            this.cntmsDataExchangeSend.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSendMangestatus});
            this.cntmsDataExchangeSend.Name = "cntmsDataExchangeReceive";
            this.cntmsDataExchangeSend.Size = new System.Drawing.Size(153, 26);
            // 
            // btnSendMangestatus
            // 
            this.btnSendMangestatus.Name = "btnSendMangestatus";
            this.btnSendMangestatus.Size = new System.Drawing.Size(152, 22);
            this.btnSendMangestatus.Text = "Manage Status";
            this.btnSendMangestatus.Click += new System.EventHandler(this.cntbtnSendMangestatus_Click);
            // 
            // txtSend
            // 
            this.txtSend.BackColor = System.Drawing.Color.White;
            this.txtSend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSend.ForeColor = System.Drawing.Color.Gray;
            this.txtSend.Location = new System.Drawing.Point(0, 0);
            this.txtSend.Margin = new System.Windows.Forms.Padding(0);
            this.txtSend.Multiline = true;
            this.txtSend.Name = "txtSend";
            this.txtSend.ReadOnly = true;
            this.txtSend.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSend.Size = new System.Drawing.Size(805, 112);
            this.txtSend.TabIndex = 0;
            // 
            // radCollectionSession
            // 
            this.radCollectionSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radCollectionSession.AutoSize = true;
            this.radCollectionSession.Location = new System.Drawing.Point(687, 444);
            this.radCollectionSession.Name = "radCollectionSession";
            this.radCollectionSession.Size = new System.Drawing.Size(109, 17);
            this.radCollectionSession.TabIndex = 2;
            this.radCollectionSession.TabStop = true;
            this.radCollectionSession.Text = "Collection session";
            this.radCollectionSession.UseVisualStyleBackColor = true;
            this.radCollectionSession.Visible = false;
            // 
            // radSendSession
            // 
            this.radSendSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radSendSession.AutoSize = true;
            this.radSendSession.Location = new System.Drawing.Point(593, 444);
            this.radSendSession.Name = "radSendSession";
            this.radSendSession.Size = new System.Drawing.Size(88, 17);
            this.radSendSession.TabIndex = 1;
            this.radSendSession.TabStop = true;
            this.radSendSession.Text = "Send session";
            this.radSendSession.UseVisualStyleBackColor = true;
            this.radSendSession.Visible = false;
            // 
            // tbpgOpenSessions
            // 
            this.tbpgOpenSessions.BackColor = System.Drawing.Color.Linen;
            this.tbpgOpenSessions.Controls.Add(this.btnCloseSession);
            this.tbpgOpenSessions.Controls.Add(this.flexOpenSessions);
            this.tbpgOpenSessions.Location = new System.Drawing.Point(2, 25);
            this.tbpgOpenSessions.Name = "tbpgOpenSessions";
            this.tbpgOpenSessions.Padding = new System.Windows.Forms.Padding(8);
            this.tbpgOpenSessions.Size = new System.Drawing.Size(821, 464);
            this.tbpgOpenSessions.TabIndex = 2;
            this.tbpgOpenSessions.Text = "Open Sessions";
            // 
            // btnCloseSession
            // 
            this.btnCloseSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCloseSession.Location = new System.Drawing.Point(8, 441);
            this.btnCloseSession.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnCloseSession.Name = "btnCloseSession";
            this.btnCloseSession.Size = new System.Drawing.Size(101, 23);
            this.btnCloseSession.TabIndex = 0;
            this.btnCloseSession.Text = "C&lose Session";
            this.btnCloseSession.UseVisualStyleBackColor = true;
            this.btnCloseSession.Visible = false;
            this.btnCloseSession.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.btnCloseSession.Click += new System.EventHandler(this.btnCloseSession_Click);
            // 
            // flexOpenSessions
            // 
            this.flexOpenSessions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexOpenSessions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexOpenSessions.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.flexOpenSessions.DoubleClickActionButton = null;
            this.flexOpenSessions.Location = new System.Drawing.Point(8, 8);
            this.flexOpenSessions.Margin = new System.Windows.Forms.Padding(0);
            this.flexOpenSessions.Name = "flexOpenSessions";
            this.flexOpenSessions.Rows.DefaultSize = 17;
            this.flexOpenSessions.Size = new System.Drawing.Size(805, 448);
            this.flexOpenSessions.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.btnViewData);
            this.panel1.Controls.Add(this.btnSync);
            this.panel1.Controls.Add(this.btnCleanLog);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 509);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(843, 46);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabCtrlDataExchange);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8);
            this.panel2.Size = new System.Drawing.Size(843, 509);
            this.panel2.TabIndex = 0;
            // 
            // DataExchangeDashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "DataExchangeDashboard";
            this.Size = new System.Drawing.Size(843, 555);
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrlDataExchange)).EndInit();
            this.tabCtrlDataExchange.ResumeLayout(false);
            this.cdpReceiveDataExchange.ResumeLayout(false);
            this.cdpReceiveDataExchange.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexReceiveDataExchange)).EndInit();
            this.cntmsDataExchangeReceive.ResumeLayout(false);
            this.cdpSendDataExchange.ResumeLayout(false);
            this.cdpSendDataExchange.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexSendDataExchange)).EndInit();
            this.cntmsDataExchangeSend.ResumeLayout(false);
            this.tbpgOpenSessions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexOpenSessions)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnViewData;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCleanLog;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRefresh;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSync;
		private C1.Win.C1Command.C1DockingTab tabCtrlDataExchange;
		private C1.Win.C1Command.C1DockingTabPage cdpReceiveDataExchange;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexReceiveDataExchange;
		private System.Windows.Forms.TextBox txtReceive;
		private C1.Win.C1Command.C1DockingTabPage cdpSendDataExchange;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexSendDataExchange;
		private System.Windows.Forms.TextBox txtSend;
		private C1.Win.C1Command.C1DockingTabPage tbpgOpenSessions;
		public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCloseSession;
		private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexOpenSessions;
		public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnShowReceiveLogs;
		private System.Windows.Forms.RadioButton radProcessSession;
		private System.Windows.Forms.RadioButton radCollectionSession;
		private System.Windows.Forms.RadioButton radSendSession;
		public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnShowSendLogs;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radReceiveSession;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ContextMenuStrip cntmsDataExchangeReceive;
		private System.Windows.Forms.ToolStripMenuItem cntbtnManageReceiveStatus;
		private System.Windows.Forms.ContextMenuStrip cntmsDataExchangeSend;
		private System.Windows.Forms.ToolStripMenuItem btnSendMangestatus;
	}
}
