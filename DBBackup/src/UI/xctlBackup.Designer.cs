namespace DBBackup.UI {
    using VeldeBex.Windows.Forms.CompositeUI;

    public class xctlBackup : XtraUserControlBase {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public xctlBackup() {
            this.InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.grpBackup = new DevExpress.XtraEditors.GroupControl();
            this.chkbxAutoClose = new System.Windows.Forms.CheckBox();
            this.lblRestoringText = new DevExpress.XtraEditors.LabelControl();
            this.lblRestoringPercent = new DevExpress.XtraEditors.LabelControl();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnService = new DevExpress.XtraEditors.SimpleButton();
            this.textEditSecondaryBackupPath = new DevExpress.XtraEditors.TextEdit();
            this.backupManagerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtRemarks = new DevExpress.XtraEditors.MemoEdit();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lblBackupProgress = new DevExpress.XtraEditors.LabelControl();
            this.progressBarBackup = new DevExpress.XtraEditors.ProgressBarControl();
            this.txtPrimaryBackup = new DevExpress.XtraEditors.TextEdit();
            this.radGrpVerifyBackup = new DevExpress.XtraEditors.RadioGroup();
            this.btnStartBackup = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.txtLastDifferentialBackupDate = new DevExpress.XtraEditors.TextEdit();
            this.txtLastFullBackupDate = new DevExpress.XtraEditors.TextEdit();
            this.textDB = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.lblDaySinceLastFullBackup = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.lblFullBackupThreshHold = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.lblDifferentialBackupPath = new DevExpress.XtraEditors.LabelControl();
            this.lblFullBackupPath = new DevExpress.XtraEditors.LabelControl();
            this.lastDifferentialBackupSize = new DevExpress.XtraEditors.LabelControl();
            this.lblFullBackupSize = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackup)).BeginInit();
            this.grpBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSecondaryBackupPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backupManagerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemarks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrimaryBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGrpVerifyBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastDifferentialBackupDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastFullBackupDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDB.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBackup
            // 
            this.grpBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBackup.Controls.Add(this.chkbxAutoClose);
            this.grpBackup.Controls.Add(this.lblRestoringText);
            this.grpBackup.Controls.Add(this.lblRestoringPercent);
            this.grpBackup.Controls.Add(this.lblStatus);
            this.grpBackup.Controls.Add(this.label1);
            this.grpBackup.Controls.Add(this.btnService);
            this.grpBackup.Controls.Add(this.textEditSecondaryBackupPath);
            this.grpBackup.Controls.Add(this.labelControl3);
            this.grpBackup.Controls.Add(this.txtRemarks);
            this.grpBackup.Controls.Add(this.btnClose);
            this.grpBackup.Controls.Add(this.lblBackupProgress);
            this.grpBackup.Controls.Add(this.progressBarBackup);
            this.grpBackup.Controls.Add(this.txtPrimaryBackup);
            this.grpBackup.Controls.Add(this.radGrpVerifyBackup);
            this.grpBackup.Controls.Add(this.btnStartBackup);
            this.grpBackup.Controls.Add(this.labelControl10);
            this.grpBackup.Controls.Add(this.labelControl4);
            this.grpBackup.Controls.Add(this.labelControl20);
            this.grpBackup.Controls.Add(this.txtLastDifferentialBackupDate);
            this.grpBackup.Controls.Add(this.txtLastFullBackupDate);
            this.grpBackup.Controls.Add(this.textDB);
            this.grpBackup.Controls.Add(this.labelControl13);
            this.grpBackup.Controls.Add(this.lblDaySinceLastFullBackup);
            this.grpBackup.Controls.Add(this.labelControl12);
            this.grpBackup.Controls.Add(this.lblFullBackupThreshHold);
            this.grpBackup.Controls.Add(this.labelControl5);
            this.grpBackup.Controls.Add(this.lblDifferentialBackupPath);
            this.grpBackup.Controls.Add(this.lblFullBackupPath);
            this.grpBackup.Controls.Add(this.lastDifferentialBackupSize);
            this.grpBackup.Controls.Add(this.lblFullBackupSize);
            this.grpBackup.Controls.Add(this.labelControl15);
            this.grpBackup.Controls.Add(this.labelControl16);
            this.grpBackup.Controls.Add(this.labelControl6);
            this.grpBackup.Controls.Add(this.labelControl2);
            this.grpBackup.Controls.Add(this.labelControl1);
            this.grpBackup.Location = new System.Drawing.Point(3, 5);
            this.grpBackup.Name = "grpBackup";
            this.grpBackup.Size = new System.Drawing.Size(614, 641);
            this.grpBackup.TabIndex = 0;
            this.grpBackup.Text = "TORDARIX POS Backup information";
            // 
            // chkbxAutoClose
            // 
            this.chkbxAutoClose.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkbxAutoClose.Font = new System.Drawing.Font("Tahoma", 7F);
            this.chkbxAutoClose.Location = new System.Drawing.Point(335, 337);
            this.chkbxAutoClose.Name = "chkbxAutoClose";
            this.chkbxAutoClose.Size = new System.Drawing.Size(268, 44);
            this.chkbxAutoClose.TabIndex = 91;
            this.chkbxAutoClose.Text = "Auto-start data sync scheduler service upon successful POS DB backup and automati" +
    "cally close the Backup window.";
            this.chkbxAutoClose.UseVisualStyleBackColor = true;
            // 
            // lblRestoringText
            // 
            this.lblRestoringText.Location = new System.Drawing.Point(443, 597);
            this.lblRestoringText.Name = "lblRestoringText";
            this.lblRestoringText.Size = new System.Drawing.Size(113, 13);
            this.lblRestoringText.TabIndex = 90;
            this.lblRestoringText.Text = "Restoring DIFF backup:";
            this.lblRestoringText.Visible = false;
            // 
            // lblRestoringPercent
            // 
            this.lblRestoringPercent.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRestoringPercent.Location = new System.Drawing.Point(560, 593);
            this.lblRestoringPercent.Name = "lblRestoringPercent";
            this.lblRestoringPercent.Size = new System.Drawing.Size(43, 19);
            this.lblRestoringPercent.TabIndex = 89;
            this.lblRestoringPercent.Text = "100%";
            this.lblRestoringPercent.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(209, 307);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(53, 13);
            this.lblStatus.TabIndex = 88;
            this.lblStatus.Text = "Running";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(156, 307);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 87;
            this.label1.Text = "Status:";
            // 
            // btnService
            // 
            this.btnService.Location = new System.Drawing.Point(12, 298);
            this.btnService.Name = "btnService";
            this.btnService.Size = new System.Drawing.Size(138, 32);
            this.btnService.TabIndex = 86;
            this.btnService.Text = "&Stop Scheduler Service";
            // 
            // textEditSecondaryBackupPath
            // 
            this.textEditSecondaryBackupPath.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.backupManagerBindingSource, "SecondaryBackupPath", true));
            this.textEditSecondaryBackupPath.Location = new System.Drawing.Point(212, 92);
            this.textEditSecondaryBackupPath.Name = "textEditSecondaryBackupPath";
            this.textEditSecondaryBackupPath.Properties.ReadOnly = true;
            this.textEditSecondaryBackupPath.Size = new System.Drawing.Size(394, 20);
            this.textEditSecondaryBackupPath.TabIndex = 85;
            this.textEditSecondaryBackupPath.TabStop = false;
            // 
            // backupManagerBindingSource
            // 
            this.backupManagerBindingSource.DataSource = typeof(DBBackup.Business.BackupManager);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 340);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(81, 13);
            this.labelControl3.TabIndex = 84;
            this.labelControl3.Text = "Progress Viewer:";
            // 
            // txtRemarks
            // 
            this.txtRemarks.Location = new System.Drawing.Point(11, 387);
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.txtRemarks.Properties.Appearance.Options.UseBackColor = true;
            this.txtRemarks.Properties.ReadOnly = true;
            this.txtRemarks.Size = new System.Drawing.Size(592, 200);
            this.txtRemarks.TabIndex = 10;
            this.txtRemarks.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(475, 298);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(128, 32);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "&Close";
            // 
            // lblBackupProgress
            // 
            this.lblBackupProgress.Location = new System.Drawing.Point(11, 598);
            this.lblBackupProgress.Name = "lblBackupProgress";
            this.lblBackupProgress.Size = new System.Drawing.Size(91, 13);
            this.lblBackupProgress.TabIndex = 80;
            this.lblBackupProgress.Text = "Backup not started";
            // 
            // progressBarBackup
            // 
            this.progressBarBackup.Location = new System.Drawing.Point(11, 617);
            this.progressBarBackup.Name = "progressBarBackup";
            this.progressBarBackup.Size = new System.Drawing.Size(592, 18);
            this.progressBarBackup.TabIndex = 79;
            // 
            // txtPrimaryBackup
            // 
            this.txtPrimaryBackup.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.backupManagerBindingSource, "PrimaryBackupPath", true));
            this.txtPrimaryBackup.Location = new System.Drawing.Point(212, 65);
            this.txtPrimaryBackup.Name = "txtPrimaryBackup";
            this.txtPrimaryBackup.Properties.ReadOnly = true;
            this.txtPrimaryBackup.Size = new System.Drawing.Size(394, 20);
            this.txtPrimaryBackup.TabIndex = 5;
            this.txtPrimaryBackup.TabStop = false;
            // 
            // radGrpVerifyBackup
            // 
            this.radGrpVerifyBackup.EditValue = 1;
            this.radGrpVerifyBackup.Enabled = false;
            this.radGrpVerifyBackup.Location = new System.Drawing.Point(202, 636);
            this.radGrpVerifyBackup.Name = "radGrpVerifyBackup";
            this.radGrpVerifyBackup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radGrpVerifyBackup.Properties.Appearance.Options.UseBackColor = true;
            this.radGrpVerifyBackup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radGrpVerifyBackup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Not required"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "By checksum"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "By restoring")});
            this.radGrpVerifyBackup.Size = new System.Drawing.Size(307, 23);
            this.radGrpVerifyBackup.TabIndex = 7;
            this.radGrpVerifyBackup.Visible = false;
            // 
            // btnStartBackup
            // 
            this.btnStartBackup.Location = new System.Drawing.Point(335, 298);
            this.btnStartBackup.Name = "btnStartBackup";
            this.btnStartBackup.Size = new System.Drawing.Size(134, 32);
            this.btnStartBackup.TabIndex = 8;
            this.btnStartBackup.Text = "Start &Backup Now";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(12, 641);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(130, 13);
            this.labelControl10.TabIndex = 72;
            this.labelControl10.Text = "Verify backup by restoring:";
            this.labelControl10.Visible = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(12, 96);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(104, 13);
            this.labelControl4.TabIndex = 70;
            this.labelControl4.Text = "Backup copy location:";
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point(11, 69);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(102, 13);
            this.labelControl20.TabIndex = 69;
            this.labelControl20.Text = "Primary backup path:";
            // 
            // txtLastDifferentialBackupDate
            // 
            this.txtLastDifferentialBackupDate.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.backupManagerBindingSource, "LastDifferentialBackupTakenOn", true));
            this.txtLastDifferentialBackupDate.Location = new System.Drawing.Point(212, 174);
            this.txtLastDifferentialBackupDate.Name = "txtLastDifferentialBackupDate";
            this.txtLastDifferentialBackupDate.Properties.ReadOnly = true;
            this.txtLastDifferentialBackupDate.Size = new System.Drawing.Size(158, 20);
            this.txtLastDifferentialBackupDate.TabIndex = 3;
            this.txtLastDifferentialBackupDate.TabStop = false;
            // 
            // txtLastFullBackupDate
            // 
            this.txtLastFullBackupDate.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.backupManagerBindingSource, "LastFullBackupTakenOn", true));
            this.txtLastFullBackupDate.Location = new System.Drawing.Point(212, 126);
            this.txtLastFullBackupDate.Name = "txtLastFullBackupDate";
            this.txtLastFullBackupDate.Properties.ReadOnly = true;
            this.txtLastFullBackupDate.Size = new System.Drawing.Size(158, 20);
            this.txtLastFullBackupDate.TabIndex = 1;
            this.txtLastFullBackupDate.TabStop = false;
            // 
            // textDB
            // 
            this.textDB.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.backupManagerBindingSource, "DataBase", true));
            this.textDB.Location = new System.Drawing.Point(212, 32);
            this.textDB.Name = "textDB";
            this.textDB.Properties.ReadOnly = true;
            this.textDB.Size = new System.Drawing.Size(158, 20);
            this.textDB.TabIndex = 0;
            this.textDB.TabStop = false;
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl13.Location = new System.Drawing.Point(236, 228);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(23, 13);
            this.labelControl13.TabIndex = 62;
            this.labelControl13.Text = "days";
            // 
            // lblDaySinceLastFullBackup
            // 
            this.lblDaySinceLastFullBackup.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDaySinceLastFullBackup.Appearance.ForeColor = System.Drawing.Color.Black;
            this.lblDaySinceLastFullBackup.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.backupManagerBindingSource, "DaySinceLastFullBackup", true));
            this.lblDaySinceLastFullBackup.Location = new System.Drawing.Point(213, 253);
            this.lblDaySinceLastFullBackup.Name = "lblDaySinceLastFullBackup";
            this.lblDaySinceLastFullBackup.Size = new System.Drawing.Size(6, 13);
            this.lblDaySinceLastFullBackup.TabIndex = 61;
            this.lblDaySinceLastFullBackup.Text = "7";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl12.Location = new System.Drawing.Point(11, 253);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(151, 13);
            this.labelControl12.TabIndex = 60;
            this.labelControl12.Text = "Time since last full backup:";
            // 
            // lblFullBackupThreshHold
            // 
            this.lblFullBackupThreshHold.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFullBackupThreshHold.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.backupManagerBindingSource, "FullBackupThreshholdDays", true));
            this.lblFullBackupThreshHold.Location = new System.Drawing.Point(212, 228);
            this.lblFullBackupThreshHold.Name = "lblFullBackupThreshHold";
            this.lblFullBackupThreshHold.Size = new System.Drawing.Size(6, 13);
            this.lblFullBackupThreshHold.TabIndex = 59;
            this.lblFullBackupThreshHold.Text = "5";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl5.Location = new System.Drawing.Point(11, 228);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(123, 13);
            this.labelControl5.TabIndex = 58;
            this.labelControl5.Text = "Full backup threshold:";
            // 
            // lblDifferentialBackupPath
            // 
            this.lblDifferentialBackupPath.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDifferentialBackupPath.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblDifferentialBackupPath.Location = new System.Drawing.Point(212, 200);
            this.lblDifferentialBackupPath.Name = "lblDifferentialBackupPath";
            this.lblDifferentialBackupPath.Size = new System.Drawing.Size(291, 13);
            this.lblDifferentialBackupPath.TabIndex = 53;
            this.lblDifferentialBackupPath.Text = "Differential backup file not found at backup location";
            this.lblDifferentialBackupPath.Visible = false;
            // 
            // lblFullBackupPath
            // 
            this.lblFullBackupPath.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFullBackupPath.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblFullBackupPath.Location = new System.Drawing.Point(212, 152);
            this.lblFullBackupPath.Name = "lblFullBackupPath";
            this.lblFullBackupPath.Size = new System.Drawing.Size(247, 13);
            this.lblFullBackupPath.TabIndex = 52;
            this.lblFullBackupPath.Text = "Full backup file not found at backup location";
            this.lblFullBackupPath.Visible = false;
            // 
            // lastDifferentialBackupSize
            // 
            this.lastDifferentialBackupSize.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.backupManagerBindingSource, "LastDifferentialBackupSize", true));
            this.lastDifferentialBackupSize.Location = new System.Drawing.Point(410, 177);
            this.lastDifferentialBackupSize.Name = "lastDifferentialBackupSize";
            this.lastDifferentialBackupSize.Size = new System.Drawing.Size(33, 13);
            this.lastDifferentialBackupSize.TabIndex = 51;
            this.lastDifferentialBackupSize.Text = "960 KB";
            // 
            // lblFullBackupSize
            // 
            this.lblFullBackupSize.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.backupManagerBindingSource, "LastFullBackupSize", true));
            this.lblFullBackupSize.Location = new System.Drawing.Point(410, 129);
            this.lblFullBackupSize.Name = "lblFullBackupSize";
            this.lblFullBackupSize.Size = new System.Drawing.Size(35, 13);
            this.lblFullBackupSize.TabIndex = 50;
            this.lblFullBackupSize.Text = "150 MB";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(381, 177);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(23, 13);
            this.labelControl15.TabIndex = 49;
            this.labelControl15.Text = "Size:";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(381, 129);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(23, 13);
            this.labelControl16.TabIndex = 48;
            this.labelControl16.Text = "Size:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(11, 177);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(161, 13);
            this.labelControl6.TabIndex = 43;
            this.labelControl6.Text = "Last differential backup taken on:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(11, 130);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(123, 13);
            this.labelControl2.TabIndex = 42;
            this.labelControl2.Text = "Last full backup taken on:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(11, 36);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(50, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Database:";
            // 
            // xctlBackup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.grpBackup);
            this.Name = "xctlBackup";
            this.Size = new System.Drawing.Size(622, 655);
            ((System.ComponentModel.ISupportInitialize)(this.grpBackup)).EndInit();
            this.grpBackup.ResumeLayout(false);
            this.grpBackup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSecondaryBackupPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backupManagerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemarks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrimaryBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGrpVerifyBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastDifferentialBackupDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastFullBackupDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDB.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal DevExpress.XtraEditors.GroupControl grpBackup;
        internal DevExpress.XtraEditors.TextEdit txtPrimaryBackup;
        internal DevExpress.XtraEditors.RadioGroup radGrpVerifyBackup;
        internal DevExpress.XtraEditors.SimpleButton btnStartBackup;
        internal DevExpress.XtraEditors.LabelControl labelControl10;
        internal DevExpress.XtraEditors.LabelControl labelControl4;
        internal DevExpress.XtraEditors.LabelControl labelControl20;
        internal DevExpress.XtraEditors.TextEdit txtLastDifferentialBackupDate;
        internal DevExpress.XtraEditors.TextEdit txtLastFullBackupDate;
        internal DevExpress.XtraEditors.TextEdit textDB;
        internal DevExpress.XtraEditors.LabelControl labelControl13;
        internal DevExpress.XtraEditors.LabelControl lblDaySinceLastFullBackup;
        internal DevExpress.XtraEditors.LabelControl labelControl12;
        internal DevExpress.XtraEditors.LabelControl lblFullBackupThreshHold;
        internal DevExpress.XtraEditors.LabelControl labelControl5;
        internal DevExpress.XtraEditors.LabelControl lblDifferentialBackupPath;
        internal DevExpress.XtraEditors.LabelControl lblFullBackupPath;
        internal DevExpress.XtraEditors.LabelControl lastDifferentialBackupSize;
        internal DevExpress.XtraEditors.LabelControl lblFullBackupSize;
        internal DevExpress.XtraEditors.LabelControl labelControl15;
        internal DevExpress.XtraEditors.LabelControl labelControl16;
        internal DevExpress.XtraEditors.LabelControl labelControl6;
        internal DevExpress.XtraEditors.LabelControl labelControl2;
        internal DevExpress.XtraEditors.LabelControl labelControl1;
        internal DevExpress.XtraEditors.MemoEdit txtRemarks;
        internal DevExpress.XtraEditors.SimpleButton btnClose;
        internal DevExpress.XtraEditors.LabelControl lblBackupProgress;
        internal DevExpress.XtraEditors.ProgressBarControl progressBarBackup;
        internal DevExpress.XtraEditors.LabelControl labelControl3;
        internal System.Windows.Forms.BindingSource backupManagerBindingSource;
        internal DevExpress.XtraEditors.TextEdit textEditSecondaryBackupPath;
        internal DevExpress.XtraEditors.SimpleButton btnService;
        internal System.Windows.Forms.Label lblStatus;
        internal DevExpress.XtraEditors.LabelControl lblRestoringText;
        internal DevExpress.XtraEditors.LabelControl lblRestoringPercent;
        internal System.Windows.Forms.Label label1;
        public System.Windows.Forms.CheckBox chkbxAutoClose;
    }
}
