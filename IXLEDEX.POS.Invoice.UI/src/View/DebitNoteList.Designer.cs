namespace IXLEDEX.POS.Invoice.UI {
	partial class DebitNoteList {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.c1Sizer1 = new C1.Win.C1Sizer.C1Sizer();
			this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnSelect = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).BeginInit();
			this.c1Sizer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
			this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(3, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(118, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Select Debit Note";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
			this.panel2.Controls.Add(this.label1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(250, 27);
			this.panel2.TabIndex = 54;
			// 
			// c1Sizer1
			// 
			this.c1Sizer1.BackColor = System.Drawing.Color.White;
			this.c1Sizer1.Border.Color = System.Drawing.Color.DarkGray;
			this.c1Sizer1.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
			this.c1Sizer1.Border.Thickness = new System.Windows.Forms.Padding(1);
			this.c1Sizer1.Controls.Add(this.btnClose);
			this.c1Sizer1.Controls.Add(this.btnSelect);
			this.c1Sizer1.Controls.Add(this.flexList);
			this.c1Sizer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1Sizer1.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
			blend1.Factors = new float[] {
        0F,
        1F};
			blend1.Positions = new float[] {
        0F,
        1F};
			this.c1Sizer1.Gradient.Blend = blend1;
			this.c1Sizer1.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
			this.c1Sizer1.GridDefinition = "72.8448275862069:False:False;6.46551724137931:False:True;12.9310344827586:False:T" +
				"rue;\t12.8:False:False;40:False:True;40:False:True;";
			this.c1Sizer1.Location = new System.Drawing.Point(0, 27);
			this.c1Sizer1.Name = "c1Sizer1";
			this.c1Sizer1.Size = new System.Drawing.Size(250, 232);
			this.c1Sizer1.TabIndex = 55;
			this.c1Sizer1.TabStop = false;
			this.c1Sizer1.Text = "c1Sizer1";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(145, 197);
			this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(100, 30);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "&Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnSelect
			// 
			this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelect.Location = new System.Drawing.Point(41, 197);
			this.btnSelect.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(100, 30);
			this.btnSelect.TabIndex = 4;
			this.btnSelect.Text = "&Select";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// flexList
			// 
			this.flexList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
			this.flexList.DoubleClickActionButton = null;
			this.flexList.Location = new System.Drawing.Point(5, 5);
			this.flexList.Name = "flexList";
			this.flexList.Padding = new System.Windows.Forms.Padding(4);
            this.flexList.Rows.DefaultSize = 17;
			this.flexList.Size = new System.Drawing.Size(240, 169);
			this.flexList.TabIndex = 3;
			// 
			// DebitNoteList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.c1Sizer1);
			this.Controls.Add(this.panel2);
			this.Name = "DebitNoteList";
			this.Size = new System.Drawing.Size(250, 259);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).EndInit();
			this.c1Sizer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private C1.Win.C1Sizer.C1Sizer c1Sizer1;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelect;
		private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
	}
}
