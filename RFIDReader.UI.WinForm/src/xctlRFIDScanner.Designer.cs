namespace RFIDReader.UI.WinForm
{
    partial class xctlRFIDScanner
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
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRFID = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRFID.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(361, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Close";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(356, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Bring the RFID card close to the scanner. The RFID should reflect below.";
            // 
            // txtRFID
            // 
            this.txtRFID.EditValue = "";
            this.txtRFID.Location = new System.Drawing.Point(3, 33);
            this.txtRFID.Name = "txtRFID";
            this.txtRFID.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRFID.Properties.Appearance.Options.UseFont = true;
            this.txtRFID.Properties.NullValuePrompt = "Scan Loyalty Card";
            this.txtRFID.Properties.NullValuePromptShowForEmptyValue = true;
            this.txtRFID.Properties.ReadOnly = true;
            this.txtRFID.Size = new System.Drawing.Size(433, 26);
            this.txtRFID.TabIndex = 7;
            // 
            // xctlRFIDScanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtRFID);
            this.Controls.Add(this.btnCancel);
            this.Name = "xctlRFIDScanner";
            this.Size = new System.Drawing.Size(443, 102);
            ((System.ComponentModel.ISupportInitialize)(this.txtRFID.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        internal System.Windows.Forms.Label label1;
        internal DevExpress.XtraEditors.TextEdit txtRFID;
    }
}
