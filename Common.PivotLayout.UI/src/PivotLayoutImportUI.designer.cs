namespace Common.PivotLayout.UI
{
    partial class PivotLayoutImportUI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flbdLayOut = new System.Windows.Forms.FolderBrowserDialog();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnImport = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLayoutFolder = new System.Windows.Forms.TextBox();
            this.lstLayouts = new System.Windows.Forms.ListBox();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPageOrientation = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtPageSize = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtSourceType = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtReportLayoutName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtReportDisplayName = new System.Windows.Forms.TextBox();
            this.txtSourceName = new System.Windows.Forms.TextBox();
            this.txtSubCategory = new System.Windows.Forms.TextBox();
            this.txtReportCategory = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectFolder = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnImportAll = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flbdLayOut
            // 
            this.flbdLayOut.Description = "Choose directory to import anaytic report layouts:";
            this.flbdLayOut.Tag = "";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(489, 401);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(8, 401);
            this.btnImport.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(100, 30);
            this.btnImport.TabIndex = 11;
            this.btnImport.Text = "&Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnImport.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Select layout folder:";
            // 
            // txtLayoutFolder
            // 
            this.txtLayoutFolder.AcceptsTab = true;
            this.txtLayoutFolder.Location = new System.Drawing.Point(124, 12);
            this.txtLayoutFolder.Name = "txtLayoutFolder";
            this.txtLayoutFolder.Size = new System.Drawing.Size(410, 20);
            this.txtLayoutFolder.TabIndex = 16;
            // 
            // lstLayouts
            // 
            this.lstLayouts.FormattingEnabled = true;
            this.lstLayouts.HorizontalScrollbar = true;
            this.lstLayouts.Location = new System.Drawing.Point(21, 79);
            this.lstLayouts.Name = "lstLayouts";
            this.lstLayouts.ScrollAlwaysVisible = true;
            this.lstLayouts.Size = new System.Drawing.Size(203, 290);
            this.lstLayouts.TabIndex = 17;
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.label11);
            this.veldeBexPanel1.Controls.Add(this.txtPageOrientation);
            this.veldeBexPanel1.Controls.Add(this.label12);
            this.veldeBexPanel1.Controls.Add(this.txtPageSize);
            this.veldeBexPanel1.Controls.Add(this.label10);
            this.veldeBexPanel1.Controls.Add(this.txtSourceType);
            this.veldeBexPanel1.Controls.Add(this.label9);
            this.veldeBexPanel1.Controls.Add(this.txtReportLayoutName);
            this.veldeBexPanel1.Controls.Add(this.label8);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Controls.Add(this.label7);
            this.veldeBexPanel1.Controls.Add(this.label6);
            this.veldeBexPanel1.Controls.Add(this.label5);
            this.veldeBexPanel1.Controls.Add(this.label4);
            this.veldeBexPanel1.Controls.Add(this.label3);
            this.veldeBexPanel1.Controls.Add(this.txtReportDisplayName);
            this.veldeBexPanel1.Controls.Add(this.txtSourceName);
            this.veldeBexPanel1.Controls.Add(this.txtSubCategory);
            this.veldeBexPanel1.Controls.Add(this.txtReportCategory);
            this.veldeBexPanel1.Controls.Add(this.groupBox2);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.btnSelectFolder);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Controls.Add(this.txtLayoutFolder);
            this.veldeBexPanel1.Controls.Add(this.lstLayouts);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(581, 380);
            this.veldeBexPanel1.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(243, 240);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(87, 13);
            this.label11.TabIndex = 43;
            this.label11.Text = "Page orientation:";
            // 
            // txtPageOrientation
            // 
            this.txtPageOrientation.Location = new System.Drawing.Point(363, 237);
            this.txtPageOrientation.Name = "txtPageOrientation";
            this.txtPageOrientation.ReadOnly = true;
            this.txtPageOrientation.Size = new System.Drawing.Size(200, 20);
            this.txtPageOrientation.TabIndex = 42;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(243, 266);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 13);
            this.label12.TabIndex = 41;
            this.label12.Text = "Page size:";
            // 
            // txtPageSize
            // 
            this.txtPageSize.Location = new System.Drawing.Point(363, 263);
            this.txtPageSize.Name = "txtPageSize";
            this.txtPageSize.ReadOnly = true;
            this.txtPageSize.Size = new System.Drawing.Size(200, 20);
            this.txtPageSize.TabIndex = 40;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(243, 188);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 13);
            this.label10.TabIndex = 39;
            this.label10.Text = "Source type:";
            // 
            // txtSourceType
            // 
            this.txtSourceType.Location = new System.Drawing.Point(363, 185);
            this.txtSourceType.Name = "txtSourceType";
            this.txtSourceType.ReadOnly = true;
            this.txtSourceType.Size = new System.Drawing.Size(200, 20);
            this.txtSourceType.TabIndex = 38;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(243, 345);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 13);
            this.label9.TabIndex = 37;
            this.label9.Text = "Layout name:";
            // 
            // txtReportLayoutName
            // 
            this.txtReportLayoutName.Location = new System.Drawing.Point(363, 342);
            this.txtReportLayoutName.Name = "txtReportLayoutName";
            this.txtReportLayoutName.ReadOnly = true;
            this.txtReportLayoutName.Size = new System.Drawing.Size(200, 20);
            this.txtReportLayoutName.TabIndex = 36;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(243, 313);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(96, 13);
            this.label8.TabIndex = 35;
            this.label8.Text = "Layout information:";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(355, 315);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(208, 7);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(243, 214);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(116, 13);
            this.label7.TabIndex = 33;
            this.label7.Text = "Category display name:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(243, 162);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 32;
            this.label6.Text = "Source name:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(243, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 31;
            this.label5.Text = "Sub category:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(243, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 30;
            this.label4.Text = "Category:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(243, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 13);
            this.label3.TabIndex = 29;
            this.label3.Text = "Category information:";
            // 
            // txtReportDisplayName
            // 
            this.txtReportDisplayName.Location = new System.Drawing.Point(363, 211);
            this.txtReportDisplayName.Name = "txtReportDisplayName";
            this.txtReportDisplayName.ReadOnly = true;
            this.txtReportDisplayName.Size = new System.Drawing.Size(200, 20);
            this.txtReportDisplayName.TabIndex = 27;
            // 
            // txtSourceName
            // 
            this.txtSourceName.Location = new System.Drawing.Point(363, 159);
            this.txtSourceName.Name = "txtSourceName";
            this.txtSourceName.ReadOnly = true;
            this.txtSourceName.Size = new System.Drawing.Size(200, 20);
            this.txtSourceName.TabIndex = 26;
            // 
            // txtSubCategory
            // 
            this.txtSubCategory.Location = new System.Drawing.Point(363, 133);
            this.txtSubCategory.Name = "txtSubCategory";
            this.txtSubCategory.ReadOnly = true;
            this.txtSubCategory.Size = new System.Drawing.Size(200, 20);
            this.txtSubCategory.TabIndex = 25;
            // 
            // txtReportCategory
            // 
            this.txtReportCategory.Location = new System.Drawing.Point(363, 107);
            this.txtReportCategory.Name = "txtReportCategory";
            this.txtReportCategory.ReadOnly = true;
            this.txtReportCategory.Size = new System.Drawing.Size(200, 20);
            this.txtReportCategory.TabIndex = 24;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(355, 81);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(208, 7);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Available layouts in folder:";
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.Location = new System.Drawing.Point(540, 10);
            this.btnSelectFolder.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(23, 23);
            this.btnSelectFolder.TabIndex = 21;
            this.btnSelectFolder.Text = "...";
            this.btnSelectFolder.UseVisualStyleBackColor = true;
            this.btnSelectFolder.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
            // 
            // btnImportAll
            // 
            this.btnImportAll.Location = new System.Drawing.Point(114, 401);
            this.btnImportAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnImportAll.Name = "btnImportAll";
            this.btnImportAll.Size = new System.Drawing.Size(100, 30);
            this.btnImportAll.TabIndex = 22;
            this.btnImportAll.Text = "Import &All";
            this.btnImportAll.UseVisualStyleBackColor = true;
            this.btnImportAll.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnImportAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnImportAll.Click += new System.EventHandler(this.btnImportAll_Click);
            // 
            // PivotLayoutImportUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnImportAll);
            this.Controls.Add(this.veldeBexPanel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnImport);
            this.Name = "PivotLayoutImportUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(597, 446);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.FolderBrowserDialog flbdLayOut;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnImport;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtLayoutFolder;
        private System.Windows.Forms.ListBox lstLayouts;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectFolder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtReportDisplayName;
        private System.Windows.Forms.TextBox txtSourceName;
        private System.Windows.Forms.TextBox txtSubCategory;
        private System.Windows.Forms.TextBox txtReportCategory;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtReportLayoutName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtSourceType;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnImportAll;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtPageOrientation;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtPageSize;
    }
}
