namespace IXLEDEX.DepRefBill.UI.WinForm
{
	partial class DepRefBillList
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
			this.btnTakeDeposit = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnPrint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnVoidBill = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnModify = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnGiveRefund = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
			this.SuspendLayout();
			// 
			// btnTakeDeposit
			// 
			this.btnTakeDeposit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnTakeDeposit.Location = new System.Drawing.Point(8, 8);
			this.btnTakeDeposit.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnTakeDeposit.Name = "btnTakeDeposit";
			this.btnTakeDeposit.Size = new System.Drawing.Size(100, 30);
			this.btnTakeDeposit.TabIndex = 1;
			this.btnTakeDeposit.Text = "&Take Deposit";
			this.btnTakeDeposit.UseVisualStyleBackColor = true;
			this.btnTakeDeposit.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnTakeDeposit.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnTakeDeposit.Click += new System.EventHandler(this.btnTakeDeposit_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnPrint.Location = new System.Drawing.Point(432, 8);
			this.btnPrint.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(100, 30);
			this.btnPrint.TabIndex = 2;
			this.btnPrint.Text = "&Print";
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnPrint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnVoidBill);
			this.panel1.Controls.Add(this.btnModify);
			this.panel1.Controls.Add(this.btnGiveRefund);
			this.panel1.Controls.Add(this.btnPrint);
			this.panel1.Controls.Add(this.btnTakeDeposit);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 323);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(5);
			this.panel1.Size = new System.Drawing.Size(665, 46);
			this.panel1.TabIndex = 6;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(557, 8);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 30);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnVoidBill
			// 
			this.btnVoidBill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnVoidBill.Location = new System.Drawing.Point(326, 8);
			this.btnVoidBill.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnVoidBill.Name = "btnVoidBill";
			this.btnVoidBill.Size = new System.Drawing.Size(100, 30);
			this.btnVoidBill.TabIndex = 5;
			this.btnVoidBill.Text = "&Void";
			this.btnVoidBill.UseVisualStyleBackColor = true;
			this.btnVoidBill.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnVoidBill.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnVoidBill.Click += new System.EventHandler(this.btnVoidBill_Click);
			// 
			// btnModify
			// 
			this.btnModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnModify.Location = new System.Drawing.Point(220, 8);
			this.btnModify.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnModify.Name = "btnModify";
			this.btnModify.Size = new System.Drawing.Size(100, 30);
			this.btnModify.TabIndex = 4;
			this.btnModify.Text = "&Edit";
			this.btnModify.UseVisualStyleBackColor = true;
			this.btnModify.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnModify.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnModify.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnGiveRefund
			// 
			this.btnGiveRefund.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnGiveRefund.Location = new System.Drawing.Point(114, 8);
			this.btnGiveRefund.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnGiveRefund.Name = "btnGiveRefund";
			this.btnGiveRefund.Size = new System.Drawing.Size(100, 30);
			this.btnGiveRefund.TabIndex = 3;
			this.btnGiveRefund.Text = "&Give Refund";
			this.btnGiveRefund.UseVisualStyleBackColor = true;
			this.btnGiveRefund.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnGiveRefund.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnGiveRefund.Click += new System.EventHandler(this.btnGiveRefund_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.flexList);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(8);
			this.panel2.Size = new System.Drawing.Size(665, 323);
			this.panel2.TabIndex = 7;
			// 
			// flexList
			// 
			this.flexList.AllowEditing = false;
			this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
			this.flexList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flexList.DoubleClickActionButton = null;
			this.flexList.Location = new System.Drawing.Point(8, 8);
			this.flexList.Name = "flexList";
			this.flexList.Rows.DefaultSize = 17;
			this.flexList.Size = new System.Drawing.Size(649, 307);
			this.flexList.TabIndex = 1;
			// 
			// DepRefBillList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "DepRefBillList";
			this.Size = new System.Drawing.Size(665, 369);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTakeDeposit;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPrint;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnGiveRefund;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnModify;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnVoidBill;

	}
}
