namespace IXLEDEX.Report.UI.WinForm
{
    partial class DrawerSummary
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
            this.btnStockPoint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.dtpFromDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.txtSession = new System.Windows.Forms.TextBox();
            this.lblSessionId = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtNoOfCopies = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.rbtnPrint = new System.Windows.Forms.RadioButton();
            this.rbtnView = new System.Windows.Forms.RadioButton();
            this.dtpToDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpFromDate)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).BeginInit();
            this.SuspendLayout();
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.btnStockPoint);
            this.veldeBexPanel1.Controls.Add(this.dtpFromDate);
            this.veldeBexPanel1.Controls.Add(this.txtSession);
            this.veldeBexPanel1.Controls.Add(this.lblSessionId);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Controls.Add(this.dtpToDate);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(271, 259);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // btnStockPoint
            // 
            this.btnStockPoint.Location = new System.Drawing.Point(192, 68);
            this.btnStockPoint.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnStockPoint.Name = "btnStockPoint";
            this.btnStockPoint.Size = new System.Drawing.Size(26, 23);
            this.btnStockPoint.TabIndex = 2;
            this.btnStockPoint.Text = "...";
            this.btnStockPoint.UseVisualStyleBackColor = true;
            this.btnStockPoint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnStockPoint.Click += new System.EventHandler(this.btnSession_Click);
            // 
            // dtpFromDate
            // 
            // 
            // dtpFromDate.Calendar
            // 
            this.dtpFromDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpFromDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpFromDate.FormatType = C1.Win.C1Input.FormatTypeEnum.UseMaskProperty;
            this.dtpFromDate.Location = new System.Drawing.Point(86, 18);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(150, 20);
            this.dtpFromDate.TabIndex = 0;
            this.dtpFromDate.Tag = null;
            this.dtpFromDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpFromDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpFromDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpFromDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // txtSession
            // 
            this.txtSession.Location = new System.Drawing.Point(86, 70);
            this.txtSession.Name = "txtSession";
            this.txtSession.Size = new System.Drawing.Size(100, 20);
            this.txtSession.TabIndex = 2;
            this.txtSession.TabStop = false;
            // 
            // lblSessionId
            // 
            this.lblSessionId.AutoSize = true;
            this.lblSessionId.Location = new System.Drawing.Point(18, 73);
            this.lblSessionId.Name = "lblSessionId";
            this.lblSessionId.Size = new System.Drawing.Size(62, 13);
            this.lblSessionId.TabIndex = 7;
            this.lblSessionId.Text = "Session Id::";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtNoOfCopies);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rbtnPrint);
            this.groupBox1.Controls.Add(this.rbtnView);
            this.groupBox1.Location = new System.Drawing.Point(18, 119);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(235, 122);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Destination";
            // 
            // txtNoOfCopies
            // 
            this.txtNoOfCopies.DataType = typeof(int);
            this.txtNoOfCopies.ErrorInfo.ShowErrorMessage = false;
            this.txtNoOfCopies.FormatType = C1.Win.C1Input.FormatTypeEnum.UseMaskProperty;
            this.txtNoOfCopies.Location = new System.Drawing.Point(107, 83);
            this.txtNoOfCopies.Name = "txtNoOfCopies";
            this.txtNoOfCopies.NumericInputKeys = C1.Win.C1Input.NumericInputKeyFlags.Decimal;
            this.txtNoOfCopies.Size = new System.Drawing.Size(100, 20);
            this.txtNoOfCopies.TabIndex = 1;
            this.txtNoOfCopies.Tag = null;
            this.txtNoOfCopies.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNoOfCopies.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtNoOfCopies.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "No. of copies:";
            // 
            // rbtnPrint
            // 
            this.rbtnPrint.AutoSize = true;
            this.rbtnPrint.Location = new System.Drawing.Point(9, 53);
            this.rbtnPrint.Name = "rbtnPrint";
            this.rbtnPrint.Size = new System.Drawing.Size(46, 17);
            this.rbtnPrint.TabIndex = 0;
            this.rbtnPrint.TabStop = true;
            this.rbtnPrint.Text = "Print";
            this.rbtnPrint.UseVisualStyleBackColor = true;
            this.rbtnPrint.Click += new System.EventHandler(this.radio_Click);
            // 
            // rbtnView
            // 
            this.rbtnView.AutoSize = true;
            this.rbtnView.Location = new System.Drawing.Point(9, 27);
            this.rbtnView.Name = "rbtnView";
            this.rbtnView.Size = new System.Drawing.Size(48, 17);
            this.rbtnView.TabIndex = 1;
            this.rbtnView.TabStop = true;
            this.rbtnView.Text = "View";
            this.rbtnView.UseVisualStyleBackColor = true;
            this.rbtnView.Click += new System.EventHandler(this.radio_Click);
            // 
            // dtpToDate
            // 
            // 
            // dtpToDate.Calendar
            // 
            this.dtpToDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpToDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpToDate.FormatType = C1.Win.C1Input.FormatTypeEnum.UseMaskProperty;
            this.dtpToDate.Location = new System.Drawing.Point(86, 44);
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
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(179, 280);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(73, 280);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DrawerSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "DrawerSummary";
            this.Size = new System.Drawing.Size(287, 325);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpFromDate)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtNoOfCopies;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbtnPrint;
        private System.Windows.Forms.RadioButton rbtnView;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpToDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private System.Windows.Forms.TextBox txtSession;
        private System.Windows.Forms.Label lblSessionId;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpFromDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnStockPoint;


    }
}
