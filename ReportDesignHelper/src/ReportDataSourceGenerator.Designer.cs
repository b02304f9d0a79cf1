namespace ReportDesignHelper
{
    partial class ReportDataSourceGenerator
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

    private void InitializeComponent()
    {
        this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
        this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
        this.cmbParameters = new DevExpress.XtraEditors.ComboBoxEdit();
        this.pgrdParameter = new DevExpress.XtraVerticalGrid.PropertyGridControl();
        this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
        this.cboServices = new DevExpress.XtraEditors.ComboBoxEdit();
        this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
        this.grdSelectedDataSources = new DevExpress.XtraGrid.GridControl();
        this.gridViewSelectedDataSets = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colDatasetName = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
        this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
        this.txtCatalogName = new DevExpress.XtraEditors.TextEdit();
        this.txtVersion = new DevExpress.XtraEditors.TextEdit();
        this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
        this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
        this.txtTargetPath = new DevExpress.XtraEditors.ButtonEdit();
        this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
        this.btnOK = new DevExpress.XtraEditors.SimpleButton();
        this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
        this.txtPassword = new DevExpress.XtraEditors.TextEdit();
        this.txtUsername = new DevExpress.XtraEditors.TextEdit();
        this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
        this.btnFetch = new DevExpress.XtraEditors.SimpleButton();
        this.btnView = new DevExpress.XtraEditors.SimpleButton();
        this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
        this.btnPreviewXtraReport = new DevExpress.XtraEditors.SimpleButton();
        this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
        this.cboOrientation = new DevExpress.XtraEditors.ComboBoxEdit();
        this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
        this.btnViewReport = new DevExpress.XtraEditors.SimpleButton();
        this.cboPaperSize = new DevExpress.XtraEditors.ComboBoxEdit();
        this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
        this.cboPrinter = new DevExpress.XtraEditors.ComboBoxEdit();
        this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
        this.txtReportFile = new DevExpress.XtraEditors.ButtonEdit();
        this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
        this.printDialog1 = new System.Windows.Forms.PrintDialog();
        this.btnExportSchema = new DevExpress.XtraEditors.SimpleButton();
        this.btnCrystal13Runtime = new DevExpress.XtraEditors.SimpleButton();
        this.lblMessageCrystal = new System.Windows.Forms.Label();
        this.lblMessageXtra = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.cmbParameters.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pgrdParameter)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboServices.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSelectedDataSources)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridViewSelectedDataSets)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCatalogName.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtVersion.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
        this.groupControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtTargetPath.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtUsername.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
        this.groupControl2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cboOrientation.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboPaperSize.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboPrinter.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtReportFile.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(656, 436);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(81, 23);
        this.btnCancel.TabIndex = 23;
        this.btnCancel.Text = "&Cancel";
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // labelControl2
        // 
        this.labelControl2.Location = new System.Drawing.Point(407, 69);
        this.labelControl2.Name = "labelControl2";
        this.labelControl2.Size = new System.Drawing.Size(288, 13);
        this.labelControl2.TabIndex = 25;
        this.labelControl2.Text = "Select parameter and fill value (for populating sample data):";
        // 
        // cmbParameters
        // 
        this.cmbParameters.EditValue = "";
        this.cmbParameters.Location = new System.Drawing.Point(407, 88);
        this.cmbParameters.Name = "cmbParameters";
        this.cmbParameters.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cmbParameters.Properties.NullValuePrompt = "Select the data source...";
        this.cmbParameters.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.cmbParameters.Size = new System.Drawing.Size(337, 20);
        this.cmbParameters.TabIndex = 24;
        this.cmbParameters.EditValueChanged += new System.EventHandler(this.cmbParameters_EditValueChanged);
        // 
        // pgrdParameter
        // 
        this.pgrdParameter.Location = new System.Drawing.Point(407, 114);
        this.pgrdParameter.Name = "pgrdParameter";
        this.pgrdParameter.Size = new System.Drawing.Size(336, 52);
        this.pgrdParameter.TabIndex = 26;
        // 
        // labelControl3
        // 
        this.labelControl3.Location = new System.Drawing.Point(12, 12);
        this.labelControl3.Name = "labelControl3";
        this.labelControl3.Size = new System.Drawing.Size(89, 13);
        this.labelControl3.TabIndex = 30;
        this.labelControl3.Text = "Select the service:";
        // 
        // cboServices
        // 
        this.cboServices.EditValue = "";
        this.cboServices.Location = new System.Drawing.Point(12, 31);
        this.cboServices.Name = "cboServices";
        this.cboServices.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cboServices.Properties.NullValuePrompt = "Select the data source...";
        this.cboServices.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.cboServices.Size = new System.Drawing.Size(730, 20);
        this.cboServices.TabIndex = 29;
        this.cboServices.EditValueChanged += new System.EventHandler(this.cboServices_EditValueChanged);
        // 
        // labelControl6
        // 
        this.labelControl6.Location = new System.Drawing.Point(12, 69);
        this.labelControl6.Name = "labelControl6";
        this.labelControl6.Size = new System.Drawing.Size(94, 13);
        this.labelControl6.TabIndex = 32;
        this.labelControl6.Text = "Returned datasets:";
        // 
        // grdSelectedDataSources
        // 
        this.grdSelectedDataSources.Location = new System.Drawing.Point(12, 88);
        this.grdSelectedDataSources.MainView = this.gridViewSelectedDataSets;
        this.grdSelectedDataSources.Name = "grdSelectedDataSources";
        this.grdSelectedDataSources.Size = new System.Drawing.Size(389, 173);
        this.grdSelectedDataSources.TabIndex = 33;
        this.grdSelectedDataSources.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSelectedDataSets});
        // 
        // gridViewSelectedDataSets
        // 
        this.gridViewSelectedDataSets.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDatasetName,
            this.colDescription});
        this.gridViewSelectedDataSets.GridControl = this.grdSelectedDataSources;
        this.gridViewSelectedDataSets.Name = "gridViewSelectedDataSets";
        // 
        // colDatasetName
        // 
        this.colDatasetName.Caption = "Dataset";
        this.colDatasetName.FieldName = "DatasetName";
        this.colDatasetName.Name = "colDatasetName";
        this.colDatasetName.OptionsColumn.AllowEdit = false;
        this.colDatasetName.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
        this.colDatasetName.Visible = true;
        this.colDatasetName.VisibleIndex = 0;
        this.colDatasetName.Width = 282;
        // 
        // colDescription
        // 
        this.colDescription.Caption = "Description";
        this.colDescription.FieldName = "Description";
        this.colDescription.Name = "colDescription";
        this.colDescription.Visible = true;
        this.colDescription.VisibleIndex = 1;
        this.colDescription.Width = 617;
        // 
        // labelControl5
        // 
        this.labelControl5.Location = new System.Drawing.Point(5, 32);
        this.labelControl5.Name = "labelControl5";
        this.labelControl5.Size = new System.Drawing.Size(82, 13);
        this.labelControl5.TabIndex = 37;
        this.labelControl5.Text = "Catalogue name:";
        // 
        // txtCatalogName
        // 
        this.txtCatalogName.EditValue = "";
        this.txtCatalogName.Location = new System.Drawing.Point(5, 51);
        this.txtCatalogName.Name = "txtCatalogName";
        this.txtCatalogName.Properties.NullValuePrompt = "Write the catalogue name here...";
        this.txtCatalogName.Properties.NullValuePromptShowForEmptyValue = true;
        this.txtCatalogName.Size = new System.Drawing.Size(234, 20);
        this.txtCatalogName.TabIndex = 34;
        // 
        // txtVersion
        // 
        this.txtVersion.Location = new System.Drawing.Point(245, 51);
        this.txtVersion.Name = "txtVersion";
        this.txtVersion.Properties.Mask.EditMask = "###.###.###";
        this.txtVersion.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Simple;
        this.txtVersion.Properties.NullValuePrompt = "Enter the catalogue version...";
        this.txtVersion.Properties.NullValuePromptShowForEmptyValue = true;
        this.txtVersion.Size = new System.Drawing.Size(132, 20);
        this.txtVersion.TabIndex = 35;
        // 
        // labelControl4
        // 
        this.labelControl4.Location = new System.Drawing.Point(245, 32);
        this.labelControl4.Name = "labelControl4";
        this.labelControl4.Size = new System.Drawing.Size(91, 13);
        this.labelControl4.TabIndex = 36;
        this.labelControl4.Text = "Catalogue version:";
        // 
        // groupControl1
        // 
        this.groupControl1.Controls.Add(this.txtTargetPath);
        this.groupControl1.Controls.Add(this.labelControl7);
        this.groupControl1.Controls.Add(this.labelControl5);
        this.groupControl1.Controls.Add(this.labelControl4);
        this.groupControl1.Controls.Add(this.txtCatalogName);
        this.groupControl1.Controls.Add(this.txtVersion);
        this.groupControl1.Location = new System.Drawing.Point(12, 283);
        this.groupControl1.Name = "groupControl1";
        this.groupControl1.Size = new System.Drawing.Size(389, 133);
        this.groupControl1.TabIndex = 38;
        this.groupControl1.Text = "Publish";
        // 
        // txtTargetPath
        // 
        this.txtTargetPath.EditValue = "";
        this.txtTargetPath.Location = new System.Drawing.Point(5, 96);
        this.txtTargetPath.Name = "txtTargetPath";
        this.txtTargetPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.txtTargetPath.Properties.NullValuePrompt = "Select the folder where the datasources will be published (folder must not contain" +
    " xml files)...";
        this.txtTargetPath.Properties.NullValuePromptShowForEmptyValue = true;
        this.txtTargetPath.Size = new System.Drawing.Size(372, 20);
        this.txtTargetPath.TabIndex = 38;
        this.txtTargetPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtTargetPath_ButtonClick);
        // 
        // labelControl7
        // 
        this.labelControl7.Location = new System.Drawing.Point(5, 77);
        this.labelControl7.Name = "labelControl7";
        this.labelControl7.Size = new System.Drawing.Size(88, 13);
        this.labelControl7.TabIndex = 39;
        this.labelControl7.Text = "Publish in location:";
        // 
        // btnOK
        // 
        this.btnOK.Location = new System.Drawing.Point(569, 436);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(81, 23);
        this.btnOK.TabIndex = 39;
        this.btnOK.Text = "&Publish";
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // labelControl9
        // 
        this.labelControl9.Location = new System.Drawing.Point(482, 172);
        this.labelControl9.Name = "labelControl9";
        this.labelControl9.Size = new System.Drawing.Size(50, 13);
        this.labelControl9.TabIndex = 53;
        this.labelControl9.Text = "Password:";
        // 
        // txtPassword
        // 
        this.txtPassword.Location = new System.Drawing.Point(482, 188);
        this.txtPassword.Name = "txtPassword";
        this.txtPassword.Properties.PasswordChar = '*';
        this.txtPassword.Size = new System.Drawing.Size(69, 20);
        this.txtPassword.TabIndex = 52;
        // 
        // txtUsername
        // 
        this.txtUsername.Location = new System.Drawing.Point(407, 188);
        this.txtUsername.Name = "txtUsername";
        this.txtUsername.Size = new System.Drawing.Size(69, 20);
        this.txtUsername.TabIndex = 51;
        // 
        // labelControl10
        // 
        this.labelControl10.Location = new System.Drawing.Point(407, 172);
        this.labelControl10.Name = "labelControl10";
        this.labelControl10.Size = new System.Drawing.Size(26, 13);
        this.labelControl10.TabIndex = 50;
        this.labelControl10.Text = "User:";
        // 
        // btnFetch
        // 
        this.btnFetch.Location = new System.Drawing.Point(557, 185);
        this.btnFetch.Name = "btnFetch";
        this.btnFetch.Size = new System.Drawing.Size(90, 23);
        this.btnFetch.TabIndex = 54;
        this.btnFetch.Text = "&Fetch Data";
        this.btnFetch.Click += new System.EventHandler(this.btnFetch_Click);
        // 
        // btnView
        // 
        this.btnView.Location = new System.Drawing.Point(653, 185);
        this.btnView.Name = "btnView";
        this.btnView.Size = new System.Drawing.Size(90, 23);
        this.btnView.TabIndex = 55;
        this.btnView.Text = "&View Data";
        this.btnView.Click += new System.EventHandler(this.btnView_Click);
        // 
        // groupControl2
        // 
        this.groupControl2.Controls.Add(this.btnPreviewXtraReport);
        this.groupControl2.Controls.Add(this.btnPrint);
        this.groupControl2.Controls.Add(this.cboOrientation);
        this.groupControl2.Controls.Add(this.labelControl12);
        this.groupControl2.Controls.Add(this.btnViewReport);
        this.groupControl2.Controls.Add(this.cboPaperSize);
        this.groupControl2.Controls.Add(this.labelControl11);
        this.groupControl2.Controls.Add(this.cboPrinter);
        this.groupControl2.Controls.Add(this.labelControl8);
        this.groupControl2.Controls.Add(this.txtReportFile);
        this.groupControl2.Controls.Add(this.labelControl1);
        this.groupControl2.Location = new System.Drawing.Point(407, 219);
        this.groupControl2.Name = "groupControl2";
        this.groupControl2.Size = new System.Drawing.Size(337, 197);
        this.groupControl2.TabIndex = 56;
        this.groupControl2.Text = "View a report with sample data (if populated above)";
        // 
        // btnPreviewXtraReport
        // 
        this.btnPreviewXtraReport.Location = new System.Drawing.Point(36, 167);
        this.btnPreviewXtraReport.Name = "btnPreviewXtraReport";
        this.btnPreviewXtraReport.Size = new System.Drawing.Size(120, 23);
        this.btnPreviewXtraReport.TabIndex = 67;
        this.btnPreviewXtraReport.Text = "Preview XtraReport";
        this.btnPreviewXtraReport.Visible = false;
        // 
        // btnPrint
        // 
        this.btnPrint.Location = new System.Drawing.Point(162, 167);
        this.btnPrint.Name = "btnPrint";
        this.btnPrint.Size = new System.Drawing.Size(81, 23);
        this.btnPrint.TabIndex = 66;
        this.btnPrint.Text = "Print";
        this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
        // 
        // cboOrientation
        // 
        this.cboOrientation.Location = new System.Drawing.Point(177, 141);
        this.cboOrientation.Name = "cboOrientation";
        this.cboOrientation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cboOrientation.Properties.Items.AddRange(new object[] {
            "Portrait",
            "Landscape"});
        this.cboOrientation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.cboOrientation.Size = new System.Drawing.Size(155, 20);
        this.cboOrientation.TabIndex = 65;
        // 
        // labelControl12
        // 
        this.labelControl12.Location = new System.Drawing.Point(177, 122);
        this.labelControl12.Name = "labelControl12";
        this.labelControl12.Size = new System.Drawing.Size(61, 13);
        this.labelControl12.TabIndex = 64;
        this.labelControl12.Text = "Orientation: ";
        // 
        // btnViewReport
        // 
        this.btnViewReport.Location = new System.Drawing.Point(249, 167);
        this.btnViewReport.Name = "btnViewReport";
        this.btnViewReport.Size = new System.Drawing.Size(81, 23);
        this.btnViewReport.TabIndex = 57;
        this.btnViewReport.Text = "Preview";
        this.btnViewReport.Click += new System.EventHandler(this.btnViewReport_Click);
        // 
        // cboPaperSize
        // 
        this.cboPaperSize.Location = new System.Drawing.Point(5, 141);
        this.cboPaperSize.Name = "cboPaperSize";
        this.cboPaperSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cboPaperSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.cboPaperSize.Size = new System.Drawing.Size(167, 20);
        this.cboPaperSize.TabIndex = 63;
        // 
        // labelControl11
        // 
        this.labelControl11.Location = new System.Drawing.Point(5, 122);
        this.labelControl11.Name = "labelControl11";
        this.labelControl11.Size = new System.Drawing.Size(57, 13);
        this.labelControl11.TabIndex = 62;
        this.labelControl11.Text = "Paper Size: ";
        // 
        // cboPrinter
        // 
        this.cboPrinter.Location = new System.Drawing.Point(5, 96);
        this.cboPrinter.Name = "cboPrinter";
        this.cboPrinter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cboPrinter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.cboPrinter.Size = new System.Drawing.Size(327, 20);
        this.cboPrinter.TabIndex = 61;
        this.cboPrinter.SelectedValueChanged += new System.EventHandler(this.cboPrinter_SelectedValueChanged);
        // 
        // labelControl8
        // 
        this.labelControl8.Location = new System.Drawing.Point(5, 77);
        this.labelControl8.Name = "labelControl8";
        this.labelControl8.Size = new System.Drawing.Size(39, 13);
        this.labelControl8.TabIndex = 60;
        this.labelControl8.Text = "Printer: ";
        // 
        // txtReportFile
        // 
        this.txtReportFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)))
            | System.Windows.Forms.AnchorStyles.Left;
        this.txtReportFile.Location = new System.Drawing.Point(5, 51);
        this.txtReportFile.Name = "txtReportFile";
        this.txtReportFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.txtReportFile.Size = new System.Drawing.Size(327, 20);
        this.txtReportFile.TabIndex = 32;
        this.txtReportFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtReportFile_ButtonClick);
        // 
        // labelControl1
        // 
        this.labelControl1.Location = new System.Drawing.Point(5, 32);
        this.labelControl1.Name = "labelControl1";
        this.labelControl1.Size = new System.Drawing.Size(160, 13);
        this.labelControl1.TabIndex = 31;
        this.labelControl1.Text = "Select the Report file (.repx/.rpt)";
        // 
        // printDialog1
        // 
        this.printDialog1.UseEXDialog = true;
        // 
        // btnExportSchema
        // 
        this.btnExportSchema.Location = new System.Drawing.Point(12, 436);
        this.btnExportSchema.Name = "btnExportSchema";
        this.btnExportSchema.Size = new System.Drawing.Size(119, 23);
        this.btnExportSchema.TabIndex = 57;
        this.btnExportSchema.Text = "&Export Schema";
        this.btnExportSchema.Click += new System.EventHandler(this.btnExportSchema_Click);
        // 
        // btnCrystal13Runtime
        // 
        this.btnCrystal13Runtime.Location = new System.Drawing.Point(137, 436);
        this.btnCrystal13Runtime.Name = "btnCrystal13Runtime";
        this.btnCrystal13Runtime.Size = new System.Drawing.Size(164, 23);
        this.btnCrystal13Runtime.TabIndex = 58;
        this.btnCrystal13Runtime.Text = "Check For Crystal 13 Runtime";
        this.btnCrystal13Runtime.Click += new System.EventHandler(this.btnCrystal13Runtime_Click);
        // 
        // lblMessageCrystal
        // 
        this.lblMessageCrystal.AutoSize = true;
        this.lblMessageCrystal.Location = new System.Drawing.Point(184, 479);
        this.lblMessageCrystal.Name = "lblMessageCrystal";
        this.lblMessageCrystal.Size = new System.Drawing.Size(35, 13);
        this.lblMessageCrystal.TabIndex = 59;
        this.lblMessageCrystal.Text = "label1";
        // 
        // lblMessageXtra
        // 
        this.lblMessageXtra.AutoSize = true;
        this.lblMessageXtra.Location = new System.Drawing.Point(184, 506);
        this.lblMessageXtra.Name = "lblMessageXtra";
        this.lblMessageXtra.Size = new System.Drawing.Size(35, 13);
        this.lblMessageXtra.TabIndex = 60;
        this.lblMessageXtra.Text = "label1";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(12, 479);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(73, 13);
        this.label1.TabIndex = 61;
        this.label1.Text = "Crystal Viewer";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(12, 506);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(92, 13);
        this.label2.TabIndex = 62;
        this.label2.Text = "Devxpress Viewer";
        // 
        // ReportDataSourceGenerator
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(754, 528);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.lblMessageXtra);
        this.Controls.Add(this.lblMessageCrystal);
        this.Controls.Add(this.btnCrystal13Runtime);
        this.Controls.Add(this.btnExportSchema);
        this.Controls.Add(this.groupControl2);
        this.Controls.Add(this.btnView);
        this.Controls.Add(this.btnFetch);
        this.Controls.Add(this.labelControl9);
        this.Controls.Add(this.txtPassword);
        this.Controls.Add(this.txtUsername);
        this.Controls.Add(this.labelControl10);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.groupControl1);
        this.Controls.Add(this.grdSelectedDataSources);
        this.Controls.Add(this.labelControl6);
        this.Controls.Add(this.labelControl3);
        this.Controls.Add(this.cboServices);
        this.Controls.Add(this.pgrdParameter);
        this.Controls.Add(this.labelControl2);
        this.Controls.Add(this.cmbParameters);
        this.Controls.Add(this.btnCancel);
        this.MaximizeBox = false;
        this.Name = "ReportDataSourceGenerator";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Fetch Sample Data From Database";
        this.Load += new System.EventHandler(this.SampleDataFetcher_Load);
        ((System.ComponentModel.ISupportInitialize)(this.cmbParameters.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pgrdParameter)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboServices.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSelectedDataSources)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridViewSelectedDataSets)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCatalogName.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtVersion.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
        this.groupControl1.ResumeLayout(false);
        this.groupControl1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtTargetPath.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtUsername.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
        this.groupControl2.ResumeLayout(false);
        this.groupControl2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cboOrientation.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboPaperSize.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboPrinter.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtReportFile.Properties)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.ComboBoxEdit cmbParameters;
    private DevExpress.XtraVerticalGrid.PropertyGridControl pgrdParameter;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.ComboBoxEdit cboServices;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private DevExpress.XtraGrid.GridControl grdSelectedDataSources;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewSelectedDataSets;
    private DevExpress.XtraGrid.Columns.GridColumn colDatasetName;
    private DevExpress.XtraGrid.Columns.GridColumn colDescription;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.TextEdit txtCatalogName;
    private DevExpress.XtraEditors.TextEdit txtVersion;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.GroupControl groupControl1;
    private DevExpress.XtraEditors.ButtonEdit txtTargetPath;
    private DevExpress.XtraEditors.LabelControl labelControl7;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.LabelControl labelControl9;
    private DevExpress.XtraEditors.TextEdit txtPassword;
    private DevExpress.XtraEditors.TextEdit txtUsername;
    private DevExpress.XtraEditors.LabelControl labelControl10;
    private DevExpress.XtraEditors.SimpleButton btnFetch;
    private DevExpress.XtraEditors.SimpleButton btnView;
    private DevExpress.XtraEditors.GroupControl groupControl2;
    private DevExpress.XtraEditors.SimpleButton btnViewReport;
    private DevExpress.XtraEditors.ButtonEdit txtReportFile;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private System.Windows.Forms.PrintDialog printDialog1;
    private DevExpress.XtraEditors.ComboBoxEdit cboOrientation;
    private DevExpress.XtraEditors.LabelControl labelControl12;
    private DevExpress.XtraEditors.ComboBoxEdit cboPaperSize;
    private DevExpress.XtraEditors.LabelControl labelControl11;
    private DevExpress.XtraEditors.ComboBoxEdit cboPrinter;
    private DevExpress.XtraEditors.LabelControl labelControl8;
    private DevExpress.XtraEditors.SimpleButton btnPrint;
    private DevExpress.XtraEditors.SimpleButton btnExportSchema;
    private DevExpress.XtraEditors.SimpleButton btnCrystal13Runtime;
    private DevExpress.XtraEditors.SimpleButton btnPreviewXtraReport;
    private System.Windows.Forms.Label lblMessageCrystal;
    private System.Windows.Forms.Label lblMessageXtra;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
}
}
