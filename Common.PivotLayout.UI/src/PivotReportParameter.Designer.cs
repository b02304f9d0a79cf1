namespace Common.PivotLayout.UI
{
    partial class PivotReportParameter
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.dtpFromDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtnViewOther = new System.Windows.Forms.RadioButton();
            this.rbtnAnalyze = new System.Windows.Forms.RadioButton();
            this.dtpToDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpFromDate)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(237, 207);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(131, 207);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.dtpFromDate);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Controls.Add(this.dtpToDate);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(329, 186);
            this.veldeBexPanel1.TabIndex = 5;
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpFromDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpFromDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpFromDate.Location = new System.Drawing.Point(89, 18);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(150, 20);
            this.dtpFromDate.TabIndex = 0;
            this.dtpFromDate.Tag = null;
            this.dtpFromDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpFromDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpFromDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpFromDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtnViewOther);
            this.groupBox1.Controls.Add(this.rbtnAnalyze);
            this.groupBox1.Location = new System.Drawing.Point(18, 92);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(293, 76);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Destination";
            // 
            // rbtnViewOther
            // 
            this.rbtnViewOther.AutoSize = true;
            this.rbtnViewOther.Location = new System.Drawing.Point(9, 45);
            this.rbtnViewOther.Name = "rbtnViewOther";
            this.rbtnViewOther.Size = new System.Drawing.Size(48, 17);
            this.rbtnViewOther.TabIndex = 2;
            this.rbtnViewOther.TabStop = true;
            this.rbtnViewOther.Text = "View";
            this.rbtnViewOther.UseVisualStyleBackColor = true;
            this.rbtnViewOther.Click += new System.EventHandler(this.radio_Click);
            // 
            // rbtnAnalyze
            // 
            this.rbtnAnalyze.AutoSize = true;
            this.rbtnAnalyze.Location = new System.Drawing.Point(9, 22);
            this.rbtnAnalyze.Name = "rbtnAnalyze";
            this.rbtnAnalyze.Size = new System.Drawing.Size(62, 17);
            this.rbtnAnalyze.TabIndex = 1;
            this.rbtnAnalyze.TabStop = true;
            this.rbtnAnalyze.Text = "Analyze";
            this.rbtnAnalyze.UseVisualStyleBackColor = true;
            this.rbtnAnalyze.Click += new System.EventHandler(this.radio_Click);
            // 
            // dtpToDate
            // 
            this.dtpToDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpToDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpToDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpToDate.Location = new System.Drawing.Point(89, 44);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(150, 20);
            this.dtpToDate.TabIndex = 1;
            this.dtpToDate.Tag = null;
            this.dtpToDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpToDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpToDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpToDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "To date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "From date:";
            // 
            // PivotReportParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "PivotReportParameter";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(345, 252);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpFromDate)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpFromDate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtnViewOther;
        private System.Windows.Forms.RadioButton rbtnAnalyze;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpToDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
