namespace IXLEDEX.POSBillModification.UI
{
    partial class UnsettledPOSBillList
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
            this.btnClose = new C1.Win.C1Input.C1Button();
            this.btnEdit = new C1.Win.C1Input.C1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExportReportData = new C1.Win.C1Input.C1Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(505, 6);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 41;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Location = new System.Drawing.Point(8, 6);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(100, 30);
            this.btnEdit.TabIndex = 42;
            this.btnEdit.Text = "&Modify";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.btnExportReportData);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 475);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(613, 46);
            this.panel1.TabIndex = 43;
            // 
            // btnExportReportData
            // 
            this.btnExportReportData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExportReportData.Location = new System.Drawing.Point(114, 6);
            this.btnExportReportData.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnExportReportData.Name = "btnExportReportData";
            this.btnExportReportData.Size = new System.Drawing.Size(180, 30);
            this.btnExportReportData.TabIndex = 43;
            this.btnExportReportData.Text = "&Export Data for Report Design";
            this.btnExportReportData.UseVisualStyleBackColor = true;
            this.btnExportReportData.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnExportReportData.Click += new System.EventHandler(this.btnExportReportData_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.flexList);
            this.panel2.Controls.Add(this.pnlFilter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8);
            this.panel2.Size = new System.Drawing.Size(613, 475);
            this.panel2.TabIndex = 44;
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(8, 48);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(597, 419);
            this.flexList.TabIndex = 1;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Location = new System.Drawing.Point(8, 8);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(597, 40);
            this.pnlFilter.TabIndex = 43;
            // 
            // UnsettledPOSBillList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "UnsettledPOSBillList";
            this.Size = new System.Drawing.Size(613, 521);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private C1.Win.C1Input.C1Button btnClose;
        private C1.Win.C1Input.C1Button btnEdit;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        internal System.Windows.Forms.Panel pnlFilter;
        private C1.Win.C1Input.C1Button btnExportReportData;
    }
}
