/*
 * Builds a fixed-size DevExpress panel with a folder selector, a read-only extract-progress text
 * box and OK/Close buttons; it wires no behavior itself, so callers work through the internal
 * fields.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
namespace Common.ReportLayout.UI
{
	public class xctlExportLayout : XtraUserControl
	{
		/// <summary>
		/// Created disabled, so callers must enable it.
		/// </summary>
		internal SimpleButton btnOk;

		internal SimpleButton btnCancel;

		internal FolderBrowserDialog fbdLayoutPath;

		private Label label4;

		internal RichTextBox rtbExtractInfo;

		private Label label5;

		internal ButtonEdit btnSelect;


		private IContainer components = null;

		public xctlExportLayout()
		{
			InitializeComponent();
		}

		private void label5_Click(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			fbdLayoutPath = new System.Windows.Forms.FolderBrowserDialog();
			btnOk = new DevExpress.XtraEditors.SimpleButton();
			btnCancel = new DevExpress.XtraEditors.SimpleButton();
			label4 = new System.Windows.Forms.Label();
			btnSelect = new DevExpress.XtraEditors.ButtonEdit();
			rtbExtractInfo = new System.Windows.Forms.RichTextBox();
			label5 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)btnSelect.Properties).BeginInit();
			SuspendLayout();
			btnOk.Enabled = false;
			btnOk.Location = new System.Drawing.Point(296, 288);
			btnOk.LookAndFeel.SkinName = "Money Twins";
			btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(75, 30);
			btnOk.TabIndex = 1;
			btnOk.Text = "&OK";
			btnCancel.Location = new System.Drawing.Point(377, 288);
			btnCancel.LookAndFeel.SkinName = "Money Twins";
			btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 30);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "&Close";
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(8, 77);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(91, 13);
			label4.TabIndex = 27;
			label4.Text = "Extract Progress:";
			btnSelect.Location = new System.Drawing.Point(11, 33);
			btnSelect.Name = "btnSelect";
			btnSelect.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
			{
				new DevExpress.XtraEditors.Controls.EditorButton()
			});
			btnSelect.Size = new System.Drawing.Size(441, 20);
			btnSelect.TabIndex = 26;
			rtbExtractInfo.Location = new System.Drawing.Point(11, 93);
			rtbExtractInfo.Name = "rtbExtractInfo";
			rtbExtractInfo.ReadOnly = true;
			rtbExtractInfo.Size = new System.Drawing.Size(441, 181);
			rtbExtractInfo.TabIndex = 24;
			rtbExtractInfo.Text = "";
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(8, 16);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(233, 13);
			label5.TabIndex = 25;
			label5.Text = "Select Folder Where Reports Will Be Extracted:";
			label5.Click += new System.EventHandler(label5_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(label4);
			base.Controls.Add(btnSelect);
			base.Controls.Add(rtbExtractInfo);
			base.Controls.Add(label5);
			base.Controls.Add(btnCancel);
			base.Controls.Add(btnOk);
			base.Name = "xctlExportLayout";
			base.Padding = new System.Windows.Forms.Padding(5);
			base.Size = new System.Drawing.Size(464, 326);
			((System.ComponentModel.ISupportInitialize)btnSelect.Properties).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
