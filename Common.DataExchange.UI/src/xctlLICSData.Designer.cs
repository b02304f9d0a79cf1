namespace Common.DataExchange.UI
{
    partial class xctlLICSData
    {
        private System.ComponentModel.IContainer components = null;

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
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.xctlGridviewLICSData = new System.Windows.Forms.DataGridView();
            this.lblTILCnt = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xctlGridviewLICSData)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl4
            // 
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.Controls.Add(this.xctlGridviewLICSData);
            this.groupControl4.Controls.Add(this.lblTILCnt);
            this.groupControl4.Controls.Add(this.labelControl1);
            this.groupControl4.Location = new System.Drawing.Point(18, 18);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(541, 311);
            this.groupControl4.TabIndex = 0;
            this.groupControl4.Text = "Manage Data Status";
            // 
            // xctlGridviewLICSData
            // 
            this.xctlGridviewLICSData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.xctlGridviewLICSData.Location = new System.Drawing.Point(10, 53);
            this.xctlGridviewLICSData.Name = "xctlGridviewLICSData";
            this.xctlGridviewLICSData.Size = new System.Drawing.Size(516, 237);
            this.xctlGridviewLICSData.TabIndex = 56;
            // 
            // lblTILCnt
            // 
            this.lblTILCnt.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTILCnt.Location = new System.Drawing.Point(116, 34);
            this.lblTILCnt.Name = "lblTILCnt";
            this.lblTILCnt.Size = new System.Drawing.Size(21, 13);
            this.lblTILCnt.TabIndex = 55;
            this.lblTILCnt.Text = "000";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 34);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(86, 13);
            this.labelControl1.TabIndex = 46;
            this.labelControl1.Text = "Issued TIL Count:";
            // 
            // btnClose
            // 
            this.btnClose.Appearance.Options.UseTextOptions = true;
            this.btnClose.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnClose.Location = new System.Drawing.Point(459, 342);
            this.btnClose.LookAndFeel.UseWindowsXPTheme = true;
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            // 
            // xctlLICSData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 380);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupControl4);
            this.Name = "xctlLICSData";
            this.Padding = new System.Windows.Forms.Padding(15);
            this.Load += new System.EventHandler(this.xctlLICSData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xctlGridviewLICSData)).EndInit();
            this.ResumeLayout(false);
        }

        internal DevExpress.XtraEditors.GroupControl groupControl4;
        internal DevExpress.XtraEditors.LabelControl labelControl1;
        internal DevExpress.XtraEditors.SimpleButton btnClose;
        internal DevExpress.XtraEditors.LabelControl lblTILCnt;
        private System.Windows.Forms.DataGridView xctlGridviewLICSData;
    }
}
