using System;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;

namespace IXLEDEX.PTCBill.UI
{
    partial class PTCBillUI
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
            this.label1 = new System.Windows.Forms.Label();
            this.Id = new System.Windows.Forms.Label();
            this.txtBillNo = new System.Windows.Forms.TextBox();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.dtpRefDocDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.txtRefDocNo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAmount = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.dtpType = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnAccountLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dtpBillDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRefDocDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBillDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(326, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Date:";
            // 
            // Id
            // 
            this.Id.AutoSize = true;
            this.Id.Location = new System.Drawing.Point(18, 21);
            this.Id.Name = "Id";
            this.Id.Size = new System.Drawing.Size(77, 13);
            this.Id.TabIndex = 0;
            this.Id.Text = "Document no.:";
            // 
            // txtBillNo
            // 
            this.txtBillNo.BackColor = System.Drawing.Color.White;
            this.txtBillNo.Enabled = false;
            this.txtBillNo.Location = new System.Drawing.Point(128, 17);
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.Size = new System.Drawing.Size(156, 20);
            this.txtBillNo.TabIndex = 1;
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.dtpRefDocDate);
            this.veldeBexPanel1.Controls.Add(this.label3);
            this.veldeBexPanel1.Controls.Add(this.txtRefDocNo);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.txtAmount);
            this.veldeBexPanel1.Controls.Add(this.dtpType);
            this.veldeBexPanel1.Controls.Add(this.label7);
            this.veldeBexPanel1.Controls.Add(this.label6);
            this.veldeBexPanel1.Controls.Add(this.btnAccountLookup);
            this.veldeBexPanel1.Controls.Add(this.txtAccount);
            this.veldeBexPanel1.Controls.Add(this.label5);
            this.veldeBexPanel1.Controls.Add(this.txtRemarks);
            this.veldeBexPanel1.Controls.Add(this.label4);
            this.veldeBexPanel1.Controls.Add(this.dtpBillDate);
            this.veldeBexPanel1.Controls.Add(this.txtBillNo);
            this.veldeBexPanel1.Controls.Add(this.Id);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(10, 8);
            this.veldeBexPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(535, 249);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // dtpRefDocDate
            // 
            this.dtpRefDocDate.Calendar.DayNameLength = 1;
            this.dtpRefDocDate.CustomFormat = "dd/MM/yyyy";
            this.dtpRefDocDate.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(214));
            this.dtpRefDocDate.EmptyAsNull = true;
            this.dtpRefDocDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpRefDocDate.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.dtpRefDocDate.Location = new System.Drawing.Point(385, 99);
            this.dtpRefDocDate.Name = "dtpRefDocDate";
            this.dtpRefDocDate.PostValidation.Validation = ((C1.Win.C1Input.PostValidationTypeEnum)(1));
            this.dtpRefDocDate.Size = new System.Drawing.Size(132, 20);
            this.dtpRefDocDate.TabIndex = 6;
            this.dtpRefDocDate.Tag = null;
            this.dtpRefDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpRefDocDate.Value = new System.DateTime(((long)(0)));
            this.dtpRefDocDate.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.dtpRefDocDate.VisibleButtons = ((C1.Win.C1Input.DropDownControlButtonFlags)(2));
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(354, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 176;
            this.label3.Text = "Date:";
            // 
            // txtRefDocNo
            // 
            this.txtRefDocNo.BackColor = System.Drawing.Color.White;
            this.txtRefDocNo.Location = new System.Drawing.Point(128, 99);
            this.txtRefDocNo.Name = "txtRefDocNo";
            this.txtRefDocNo.Size = new System.Drawing.Size(200, 20);
            this.txtRefDocNo.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 103);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 13);
            this.label2.TabIndex = 174;
            this.label2.Text = "Reference Doc. no.:";
            // 
            // txtAmount
            // 
            this.txtAmount.EmptyAsNull = true;
            this.txtAmount.ErrorInfo.ShowErrorMessage = false;
            this.txtAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAmount.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtAmount.Location = new System.Drawing.Point(302, 202);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.NumericInputKeys = ((C1.Win.C1Input.NumericInputKeyFlags)(232));
            this.txtAmount.Size = new System.Drawing.Size(215, 29);
            this.txtAmount.TabIndex = 8;
            this.txtAmount.Tag = null;
            this.txtAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAmount.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtAmount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // dtpType
            // 
            this.dtpType.BackColor = System.Drawing.Color.White;
            this.dtpType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dtpType.FormattingEnabled = true;
            this.dtpType.Location = new System.Drawing.Point(128, 69);
            this.dtpType.Name = "dtpType";
            this.dtpType.Size = new System.Drawing.Size(389, 21);
            this.dtpType.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 13);
            this.label7.TabIndex = 173;
            this.label7.Text = "Type:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(215, 204);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 24);
            this.label6.TabIndex = 172;
            this.label6.Text = "Amount:";
            // 
            // btnAccountLookup
            // 
            this.btnAccountLookup.Location = new System.Drawing.Point(494, 42);
            this.btnAccountLookup.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnAccountLookup.Name = "btnAccountLookup";
            this.btnAccountLookup.Size = new System.Drawing.Size(23, 23);
            this.btnAccountLookup.TabIndex = 3;
            this.btnAccountLookup.Text = "...";
            this.btnAccountLookup.UseVisualStyleBackColor = true;
            this.btnAccountLookup.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnAccountLookup.Click += new System.EventHandler(this.btnAccountLookup_Click);
            // 
            // txtAccount
            // 
            this.txtAccount.BackColor = System.Drawing.Color.White;
            this.txtAccount.Enabled = false;
            this.txtAccount.Location = new System.Drawing.Point(128, 43);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Size = new System.Drawing.Size(360, 20);
            this.txtAccount.TabIndex = 167;
            this.txtAccount.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 168;
            this.label5.Text = "Account:";
            // 
            // txtRemarks
            // 
            this.txtRemarks.BackColor = System.Drawing.Color.White;
            this.txtRemarks.Location = new System.Drawing.Point(128, 126);
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtRemarks.Size = new System.Drawing.Size(389, 68);
            this.txtRemarks.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 166;
            this.label4.Text = "Remarks:";
            // 
            // dtpBillDate
            // 
            this.dtpBillDate.BackColor = System.Drawing.Color.White;
            this.dtpBillDate.Calendar.DayNameLength = 1;
            this.dtpBillDate.CustomFormat = "dd/MM/yyyy";
            this.dtpBillDate.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(214));
            this.dtpBillDate.EmptyAsNull = true;
            this.dtpBillDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpBillDate.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.dtpBillDate.Location = new System.Drawing.Point(360, 17);
            this.dtpBillDate.Name = "dtpBillDate";
            this.validationProvider1.SetPerformValidation(this.dtpBillDate, true);
            this.dtpBillDate.PostValidation.Validation = ((C1.Win.C1Input.PostValidationTypeEnum)(1));
            this.dtpBillDate.Size = new System.Drawing.Size(157, 20);
            this.validationProvider1.SetSourcePropertyName(this.dtpBillDate, "BillDate");
            this.dtpBillDate.TabIndex = 2;
            this.dtpBillDate.Tag = null;
            this.dtpBillDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.validationProvider1.SetValidatedProperty(this.dtpBillDate, "Value");
            this.dtpBillDate.Value = new System.DateTime(2012, 4, 10, 0, 0, 0, 0);
            this.dtpBillDate.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.dtpBillDate.VisibleButtons = ((C1.Win.C1Input.DropDownControlButtonFlags)(2));
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(445, 269);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnCancel.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(339, 269);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnOK.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // validationProvider1
            // 
            this.validationProvider1.DXErrorProvider = null;
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "NPOS.PTCBill.UI.Presentation.PTCBillPresentation, NPOS.PTCBill.UI";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // PTCBillUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.veldeBexPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PTCBillUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(563, 314);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRefDocDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBillDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label Id;
        private System.Windows.Forms.TextBox txtBillNo;
        private VeldeBexPanel veldeBexPanel1;
        private VeldeBexDateTimeEdit dtpBillDate;
        private System.Windows.Forms.TextBox txtRemarks;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private VeldeBexC1Button btnAccountLookup;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox dtpType;
        private VeldeBexC1Button btnCancel;
        private VeldeBexC1Button btnOK;
        private VeldeBexNumericEdit txtAmount;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtRefDocNo;
        private System.Windows.Forms.Label label2;
        private VeldeBexDateTimeEdit dtpRefDocDate;



    }
}
