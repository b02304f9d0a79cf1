namespace IXLEDEX.Report.UI.WinForm
{
    partial class GoodReceiveAdviceRegister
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
            this.rdInTransit = new System.Windows.Forms.RadioButton();
            this.rdReceive = new System.Windows.Forms.RadioButton();
            this.dtpFromDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.chkViewItem = new System.Windows.Forms.CheckBox();
            this.btnReplenishment = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtReplenishment = new System.Windows.Forms.TextBox();
            this.lblReplenishment = new System.Windows.Forms.Label();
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
            this.veldeBexPanel1.Controls.Add(this.rdInTransit);
            this.veldeBexPanel1.Controls.Add(this.rdReceive);
            this.veldeBexPanel1.Controls.Add(this.dtpFromDate);
            this.veldeBexPanel1.Controls.Add(this.chkViewItem);
            this.veldeBexPanel1.Controls.Add(this.btnReplenishment);
            this.veldeBexPanel1.Controls.Add(this.txtReplenishment);
            this.veldeBexPanel1.Controls.Add(this.lblReplenishment);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Controls.Add(this.dtpToDate);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(9, 6);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(302, 300);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // rdInTransit
            // 
            this.rdInTransit.AutoSize = true;
            this.rdInTransit.Location = new System.Drawing.Point(186, 70);
            this.rdInTransit.Name = "rdInTransit";
            this.rdInTransit.Size = new System.Drawing.Size(69, 17);
            this.rdInTransit.TabIndex = 4;
            this.rdInTransit.TabStop = true;
            this.rdInTransit.Text = "In Transit";
            this.rdInTransit.UseVisualStyleBackColor = true;
            // 
            // rdReceive
            // 
            this.rdReceive.AutoSize = true;
            this.rdReceive.Location = new System.Drawing.Point(84, 70);
            this.rdReceive.Name = "rdReceive";
            this.rdReceive.Size = new System.Drawing.Size(65, 17);
            this.rdReceive.TabIndex = 3;
            this.rdReceive.TabStop = true;
            this.rdReceive.Text = "Receive";
            this.rdReceive.UseVisualStyleBackColor = true;
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpFromDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpFromDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpFromDate.Location = new System.Drawing.Point(84, 18);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(171, 20);
            this.dtpFromDate.TabIndex = 1;
            this.dtpFromDate.Tag = null;
            this.dtpFromDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpFromDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            this.dtpFromDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpFromDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // chkViewItem
            // 
            this.chkViewItem.AutoSize = true;
            this.chkViewItem.Location = new System.Drawing.Point(84, 93);
            this.chkViewItem.Name = "chkViewItem";
            this.chkViewItem.Size = new System.Drawing.Size(107, 17);
            this.chkViewItem.TabIndex = 4;
            this.chkViewItem.Text = "View Item Details";
            this.chkViewItem.UseVisualStyleBackColor = true;
            // 
            // btnReplenishment
            // 
            this.btnReplenishment.Location = new System.Drawing.Point(266, 114);
            this.btnReplenishment.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnReplenishment.Name = "btnReplenishment";
            this.btnReplenishment.Size = new System.Drawing.Size(23, 23);
            this.btnReplenishment.TabIndex = 5;
            this.btnReplenishment.Text = "...";
            this.btnReplenishment.UseVisualStyleBackColor = true;
            this.btnReplenishment.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnReplenishment.Click += new System.EventHandler(this.btnReplenishment_Click);
            // 
            // txtReplenishment
            // 
            this.txtReplenishment.BackColor = System.Drawing.Color.White;
            this.txtReplenishment.Enabled = false;
            this.txtReplenishment.Location = new System.Drawing.Point(84, 116);
            this.txtReplenishment.Name = "txtReplenishment";
            this.txtReplenishment.Size = new System.Drawing.Size(178, 20);
            this.txtReplenishment.TabIndex = 0;
            this.txtReplenishment.TabStop = false;
            // 
            // lblReplenishment
            // 
            this.lblReplenishment.AutoSize = true;
            this.lblReplenishment.Location = new System.Drawing.Point(5, 118);
            this.lblReplenishment.Name = "lblReplenishment";
            this.lblReplenishment.Size = new System.Drawing.Size(83, 13);
            this.lblReplenishment.TabIndex = 0;
            this.lblReplenishment.Text = "Replenishment :";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtNoOfCopies);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rbtnPrint);
            this.groupBox1.Controls.Add(this.rbtnView);
            this.groupBox1.Location = new System.Drawing.Point(30, 160);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 122);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Destination";
            // 
            // txtNoOfCopies
            // 
            this.txtNoOfCopies.ErrorInfo.ShowErrorMessage = false;
            this.txtNoOfCopies.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtNoOfCopies.Location = new System.Drawing.Point(107, 83);
            this.txtNoOfCopies.Name = "txtNoOfCopies";
            this.txtNoOfCopies.Size = new System.Drawing.Size(100, 20);
            this.txtNoOfCopies.TabIndex = 1;
            this.txtNoOfCopies.Tag = null;
            this.txtNoOfCopies.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNoOfCopies.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            this.txtNoOfCopies.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 3;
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
            this.dtpToDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpToDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpToDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpToDate.Location = new System.Drawing.Point(84, 44);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(171, 20);
            this.dtpToDate.TabIndex = 2;
            this.dtpToDate.Tag = null;
            this.dtpToDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpToDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            this.dtpToDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpToDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "To date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "From date:";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(211, 319);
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
            this.btnOK.Location = new System.Drawing.Point(102, 319);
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
            // GoodReceiveAdviceRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "GoodReceiveAdviceRegister";
            this.Size = new System.Drawing.Size(320, 366);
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
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpFromDate;
        private System.Windows.Forms.CheckBox chkViewItem;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnReplenishment;
        private System.Windows.Forms.TextBox txtReplenishment;
        private System.Windows.Forms.Label lblReplenishment;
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
        private System.Windows.Forms.RadioButton rdInTransit;
        private System.Windows.Forms.RadioButton rdReceive;
    }
}
