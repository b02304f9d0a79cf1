namespace IXLEDEX.Reason.UI
{
    partial class ReasonUI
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
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtReason = new System.Windows.Forms.TextBox();
            this.lblPrefix = new System.Windows.Forms.Label();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.txtReasonId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbReasonType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.veldeBexPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(327, 219);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // txtReason
            // 
            this.txtReason.BackColor = System.Drawing.Color.White;
            this.txtReason.Enabled = false;
            this.txtReason.Location = new System.Drawing.Point(80, 59);
            this.txtReason.MaxLength = 500;
            this.txtReason.Multiline = true;
            this.txtReason.Name = "txtReason";
            this.validationProvider1.SetPerformValidation(this.txtReason, true);
            this.txtReason.Size = new System.Drawing.Size(312, 71);
            this.validationProvider1.SetSourcePropertyName(this.txtReason, "Reason");
            this.txtReason.TabIndex = 0;
            // 
            // lblPrefix
            // 
            this.lblPrefix.AutoSize = true;
            this.lblPrefix.Location = new System.Drawing.Point(17, 62);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Size = new System.Drawing.Size(47, 13);
            this.lblPrefix.TabIndex = 61;
            this.lblPrefix.Text = "Reason:";
            // 
            // validationProvider1
            // 
            this.validationProvider1.DXErrorProvider = null;
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "NPOS.Reason.UI.Presentation.ReasonPresentation,NPOS.Reason.UI";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.txtReasonId);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Controls.Add(this.cmbReasonType);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.lblPrefix);
            this.veldeBexPanel1.Controls.Add(this.txtReason);
            this.veldeBexPanel1.Location = new System.Drawing.Point(14, 17);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(410, 190);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // txtReasonId
            // 
            this.txtReasonId.BackColor = System.Drawing.Color.White;
            this.txtReasonId.Enabled = false;
            this.txtReasonId.Location = new System.Drawing.Point(80, 18);
            this.txtReasonId.Name = "txtReasonId";
            this.txtReasonId.Size = new System.Drawing.Size(165, 20);
            this.txtReasonId.TabIndex = 115;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 114;
            this.label1.Text = "ID:";
            // 
            // cmbReasonType
            // 
            this.cmbReasonType.BackColor = System.Drawing.Color.White;
            this.cmbReasonType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReasonType.Enabled = false;
            this.cmbReasonType.FormattingEnabled = true;
            this.cmbReasonType.Location = new System.Drawing.Point(80, 148);
            this.cmbReasonType.Name = "cmbReasonType";
            this.cmbReasonType.Size = new System.Drawing.Size(165, 21);
            this.cmbReasonType.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 151);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 113;
            this.label2.Text = "Type:";
            // 
            // ReasonUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.veldeBexPanel1);
            this.Controls.Add(this.btnCancel);
            this.Name = "ReasonUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(438, 262);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private System.Windows.Forms.Label lblPrefix;
        private System.Windows.Forms.TextBox txtReason;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbReasonType;
        private System.Windows.Forms.TextBox txtReasonId;
        private System.Windows.Forms.Label label1;
    }
}
