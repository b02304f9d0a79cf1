namespace IXLEDEX.GiftVoucher.UI
{
	partial class AfterSaveError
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.memoAfterSaveError = new DevExpress.XtraEditors.MemoEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.memoAfterSaveError.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(312, 296);
			this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 30);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnOK.Click += new System.EventHandler(this.btnAcknowledge_Click);
			// 
			// memoAfterSaveError
			// 
			this.memoAfterSaveError.Location = new System.Drawing.Point(12, 12);
			this.memoAfterSaveError.Name = "memoAfterSaveError";
			this.memoAfterSaveError.Properties.ReadOnly = true;
			this.memoAfterSaveError.Size = new System.Drawing.Size(400, 271);
			this.memoAfterSaveError.TabIndex = 7;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(12, 296);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(250, 26);
			this.labelControl1.TabIndex = 8;
			this.labelControl1.Text = "Please take a screenshot of this screen and mail this \r\nto SUPPORTDESK for further support related work.";
			// 
			// AfterSaveError
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(424, 345);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.memoAfterSaveError);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AfterSaveError";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Error occurred after bill is saved";
			this.Activated += new System.EventHandler(this.PauseDeliverySlipEntry_Activated);
			this.Load += new System.EventHandler(this.PauseDeliverySlipEntry_Load);
			((System.ComponentModel.ISupportInitialize)(this.memoAfterSaveError.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
		private DevExpress.XtraEditors.MemoEdit memoAfterSaveError;
		private DevExpress.XtraEditors.LabelControl labelControl1;
	}
}
