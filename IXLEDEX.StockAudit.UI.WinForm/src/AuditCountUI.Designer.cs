using VeldeBex.Windows.Forms.Controls;
namespace IXLEDEX.StockAudit.UI.WinForm
{
    partial class AuditCountUI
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
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dtpAuditEndDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.lblAuditEndDate = new System.Windows.Forms.Label();
            this.dtpAuditStrdate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.lblAuditStDate = new System.Windows.Forms.Label();
            this.txtPlanName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnStockPoint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtStockPoint = new System.Windows.Forms.TextBox();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpCountDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.btnSelectAuditJournal = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lblId = new System.Windows.Forms.Label();
            this.lbAuditPlan = new System.Windows.Forms.Label();
            this.txtAuditJournalId = new System.Windows.Forms.TextBox();
            this.btnOk = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditStrdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpCountDate)).BeginInit();
            this.SuspendLayout();
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.label5);
            this.veldeBexPanel1.Controls.Add(this.groupBox2);
            this.veldeBexPanel1.Controls.Add(this.dtpAuditEndDate);
            this.veldeBexPanel1.Controls.Add(this.lblAuditEndDate);
            this.veldeBexPanel1.Controls.Add(this.dtpAuditStrdate);
            this.veldeBexPanel1.Controls.Add(this.lblAuditStDate);
            this.veldeBexPanel1.Controls.Add(this.txtPlanName);
            this.veldeBexPanel1.Controls.Add(this.label4);
            this.veldeBexPanel1.Controls.Add(this.txtStatus);
            this.veldeBexPanel1.Controls.Add(this.label3);
            this.veldeBexPanel1.Controls.Add(this.label15);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.btnStockPoint);
            this.veldeBexPanel1.Controls.Add(this.txtStockPoint);
            this.veldeBexPanel1.Controls.Add(this.txtRemarks);
            this.veldeBexPanel1.Controls.Add(this.lblRemarks);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Controls.Add(this.dtpCountDate);
            this.veldeBexPanel1.Controls.Add(this.btnSelectAuditJournal);
            this.veldeBexPanel1.Controls.Add(this.txtID);
            this.veldeBexPanel1.Controls.Add(this.lblId);
            this.veldeBexPanel1.Controls.Add(this.lbAuditPlan);
            this.veldeBexPanel1.Controls.Add(this.txtAuditJournalId);
            this.veldeBexPanel1.Location = new System.Drawing.Point(6, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(571, 426);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 94);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 127;
            this.label5.Text = "Journal:";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(101, 98);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(374, 4);
            this.groupBox2.TabIndex = 128;
            this.groupBox2.TabStop = false;
            // 
            // dtpAuditEndDate
            // 
            this.dtpAuditEndDate.BackColor = System.Drawing.Color.White;
            this.dtpAuditEndDate.Calendar.DayNameLength = 1;
            this.dtpAuditEndDate.EmptyAsNull = true;
            this.dtpAuditEndDate.Enabled = false;
            this.dtpAuditEndDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpAuditEndDate.FormatType = C1.Win.C1Input.FormatTypeEnum.LongDateShortTime;
            this.dtpAuditEndDate.Location = new System.Drawing.Point(112, 191);
            this.dtpAuditEndDate.Name = "dtpAuditEndDate";
            this.dtpAuditEndDate.ReadOnly = true;
            this.dtpAuditEndDate.Size = new System.Drawing.Size(150, 20);
            this.dtpAuditEndDate.TabIndex = 7;
            this.dtpAuditEndDate.Tag = null;
            this.dtpAuditEndDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpAuditEndDate.Value = new System.DateTime(2011, 5, 19, 0, 0, 0, 0);
            this.dtpAuditEndDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpAuditEndDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditEndDate
            // 
            this.lblAuditEndDate.AutoSize = true;
            this.lblAuditEndDate.Location = new System.Drawing.Point(18, 195);
            this.lblAuditEndDate.Name = "lblAuditEndDate";
            this.lblAuditEndDate.Size = new System.Drawing.Size(79, 13);
            this.lblAuditEndDate.TabIndex = 126;
            this.lblAuditEndDate.Text = "Audit end date:";
            // 
            // dtpAuditStrdate
            // 
            this.dtpAuditStrdate.BackColor = System.Drawing.Color.White;
            this.dtpAuditStrdate.Calendar.DayNameLength = 1;
            this.dtpAuditStrdate.CustomFormat = "dd/MM/yyyy";
            this.dtpAuditStrdate.DisplayFormat.CustomFormat = "dd/MM/yyyy";
            this.dtpAuditStrdate.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(((((C1.Win.C1Input.FormatInfoInheritFlags.FormatType | C1.Win.C1Input.FormatInfoInheritFlags.NullText)
                        | C1.Win.C1Input.FormatInfoInheritFlags.EmptyAsNull)
                        | C1.Win.C1Input.FormatInfoInheritFlags.TrimStart)
                        | C1.Win.C1Input.FormatInfoInheritFlags.TrimEnd)));
            this.dtpAuditStrdate.EditFormat.CustomFormat = "dd/MM/yyyy";
            this.dtpAuditStrdate.EditFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(((((C1.Win.C1Input.FormatInfoInheritFlags.FormatType | C1.Win.C1Input.FormatInfoInheritFlags.NullText)
                        | C1.Win.C1Input.FormatInfoInheritFlags.EmptyAsNull)
                        | C1.Win.C1Input.FormatInfoInheritFlags.TrimStart)
                        | C1.Win.C1Input.FormatInfoInheritFlags.TrimEnd)));
            this.dtpAuditStrdate.EmptyAsNull = true;
            this.dtpAuditStrdate.Enabled = false;
            this.dtpAuditStrdate.ErrorInfo.ShowErrorMessage = false;
            this.dtpAuditStrdate.FormatType = C1.Win.C1Input.FormatTypeEnum.LongDateShortTime;
            this.dtpAuditStrdate.Location = new System.Drawing.Point(112, 165);
            this.dtpAuditStrdate.Name = "dtpAuditStrdate";
            this.dtpAuditStrdate.ReadOnly = true;
            this.dtpAuditStrdate.Size = new System.Drawing.Size(150, 20);
            this.dtpAuditStrdate.TabIndex = 6;
            this.dtpAuditStrdate.Tag = null;
            this.dtpAuditStrdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpAuditStrdate.Value = new System.DateTime(2011, 5, 19, 0, 0, 0, 0);
            this.dtpAuditStrdate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpAuditStrdate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditStDate
            // 
            this.lblAuditStDate.AutoSize = true;
            this.lblAuditStDate.Location = new System.Drawing.Point(18, 169);
            this.lblAuditStDate.Name = "lblAuditStDate";
            this.lblAuditStDate.Size = new System.Drawing.Size(81, 13);
            this.lblAuditStDate.TabIndex = 125;
            this.lblAuditStDate.Text = "Audit start date:";
            // 
            // txtPlanName
            // 
            this.txtPlanName.BackColor = System.Drawing.Color.White;
            this.txtPlanName.Enabled = false;
            this.txtPlanName.Location = new System.Drawing.Point(112, 139);
            this.txtPlanName.Name = "txtPlanName";
            this.txtPlanName.ReadOnly = true;
            this.txtPlanName.Size = new System.Drawing.Size(335, 20);
            this.txtPlanName.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 143);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 13);
            this.label4.TabIndex = 121;
            this.label4.Text = "Plan Name:";
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = System.Drawing.Color.White;
            this.txtStatus.Enabled = false;
            this.txtStatus.Location = new System.Drawing.Point(112, 67);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(150, 20);
            this.txtStatus.TabIndex = 120;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 119;
            this.label3.Text = "Status:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(18, 226);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(64, 13);
            this.label15.TabIndex = 117;
            this.label15.Text = "Stock point:";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(112, 230);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(374, 4);
            this.groupBox1.TabIndex = 118;
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 247);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 116;
            this.label2.Text = "Stock point:";
            // 
            // btnStockPoint
            // 
            this.btnStockPoint.Location = new System.Drawing.Point(453, 242);
            this.btnStockPoint.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnStockPoint.Name = "btnStockPoint";
            this.btnStockPoint.Size = new System.Drawing.Size(100, 23);
            this.btnStockPoint.TabIndex = 9;
            this.btnStockPoint.Text = "&Stock Point";
            this.btnStockPoint.UseVisualStyleBackColor = true;
            this.btnStockPoint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnStockPoint.Click += new System.EventHandler(this.btnStockPoint_Click);
            // 
            // txtStockPoint
            // 
            this.txtStockPoint.BackColor = System.Drawing.Color.White;
            this.txtStockPoint.Enabled = false;
            this.txtStockPoint.Location = new System.Drawing.Point(112, 243);
            this.txtStockPoint.Name = "txtStockPoint";
            this.txtStockPoint.ReadOnly = true;
            this.txtStockPoint.Size = new System.Drawing.Size(335, 20);
            this.txtStockPoint.TabIndex = 8;
            // 
            // txtRemarks
            // 
            this.txtRemarks.Location = new System.Drawing.Point(18, 307);
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Size = new System.Drawing.Size(532, 98);
            this.txtRemarks.TabIndex = 10;
            // 
            // lblRemarks
            // 
            this.lblRemarks.AutoSize = true;
            this.lblRemarks.Location = new System.Drawing.Point(15, 291);
            this.lblRemarks.Name = "lblRemarks";
            this.lblRemarks.Size = new System.Drawing.Size(52, 13);
            this.lblRemarks.TabIndex = 41;
            this.lblRemarks.Text = "Remarks:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 36;
            this.label1.Text = "Count date:";
            // 
            // dtpCountDate
            // 
            this.dtpCountDate.Calendar.DayNameLength = 1;
            this.dtpCountDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpCountDate.FormatType = C1.Win.C1Input.FormatTypeEnum.LongDateShortTime;
            this.dtpCountDate.Location = new System.Drawing.Point(112, 40);
            this.dtpCountDate.Name = "dtpCountDate";
            this.dtpCountDate.Size = new System.Drawing.Size(150, 20);
            this.dtpCountDate.TabIndex = 2;
            this.dtpCountDate.Tag = null;
            this.dtpCountDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpCountDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpCountDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // btnSelectAuditJournal
            // 
            this.btnSelectAuditJournal.Location = new System.Drawing.Point(453, 111);
            this.btnSelectAuditJournal.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectAuditJournal.Name = "btnSelectAuditJournal";
            this.btnSelectAuditJournal.Size = new System.Drawing.Size(100, 23);
            this.btnSelectAuditJournal.TabIndex = 4;
            this.btnSelectAuditJournal.Text = "&Audit Journal";
            this.btnSelectAuditJournal.UseVisualStyleBackColor = true;
            this.btnSelectAuditJournal.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnSelectAuditJournal.Click += new System.EventHandler(this.btnSelectAuditJournal_Click);
            // 
            // txtID
            // 
            this.txtID.BackColor = System.Drawing.Color.White;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(112, 14);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.Size = new System.Drawing.Size(150, 20);
            this.txtID.TabIndex = 1;
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.Location = new System.Drawing.Point(18, 18);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(21, 13);
            this.lblId.TabIndex = 30;
            this.lblId.Text = "ID:";
            // 
            // lbAuditPlan
            // 
            this.lbAuditPlan.AutoSize = true;
            this.lbAuditPlan.Location = new System.Drawing.Point(18, 116);
            this.lbAuditPlan.Name = "lbAuditPlan";
            this.lbAuditPlan.Size = new System.Drawing.Size(71, 13);
            this.lbAuditPlan.TabIndex = 26;
            this.lbAuditPlan.Text = "Audit journal :";
            // 
            // txtAuditJournalId
            // 
            this.txtAuditJournalId.BackColor = System.Drawing.Color.White;
            this.txtAuditJournalId.Enabled = false;
            this.txtAuditJournalId.Location = new System.Drawing.Point(112, 112);
            this.txtAuditJournalId.Name = "txtAuditJournalId";
            this.txtAuditJournalId.ReadOnly = true;
            this.txtAuditJournalId.Size = new System.Drawing.Size(335, 20);
            this.txtAuditJournalId.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(367, 447);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(477, 447);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // AuditCountUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "AuditCountUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(585, 488);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditStrdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpCountDate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.TextBox txtRemarks;
        private System.Windows.Forms.Label lblRemarks;
        private System.Windows.Forms.Label label1;
        private VeldeBexDateTimeEdit dtpCountDate;
        private VeldeBexC1Button btnSelectAuditJournal;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lblId;
        private System.Windows.Forms.Label lbAuditPlan;
        private System.Windows.Forms.TextBox txtAuditJournalId;
        private System.Windows.Forms.Label label2;
        private VeldeBexC1Button btnStockPoint;
        private System.Windows.Forms.TextBox txtStockPoint;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox1;
        private VeldeBexC1Button btnOk;
        private VeldeBexC1Button btnCancel;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPlanName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private VeldeBexDateTimeEdit dtpAuditEndDate;
        private System.Windows.Forms.Label lblAuditEndDate;
        private VeldeBexDateTimeEdit dtpAuditStrdate;
        private System.Windows.Forms.Label lblAuditStDate;
    }
}
