namespace VeldeBex.Lists.UI.WinForm
{
    partial class ListConfigUI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListConfigUI));
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.txtFilterExpresssion = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRemoveSet = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnEditSet = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flxFliterSet = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAddSet = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxFliterSet)).BeginInit();
            this.SuspendLayout();
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Location = new System.Drawing.Point(8, 8);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(738, 522);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 0;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Rounded;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2003Silver;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Silver;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage1.Controls.Add(this.txtFilterExpresssion);
            this.c1DockingTabPage1.Controls.Add(this.label2);
            this.c1DockingTabPage1.Controls.Add(this.btnRemoveSet);
            this.c1DockingTabPage1.Controls.Add(this.btnEditSet);
            this.c1DockingTabPage1.Controls.Add(this.flxFliterSet);
            this.c1DockingTabPage1.Controls.Add(this.label1);
            this.c1DockingTabPage1.Controls.Add(this.btnAddSet);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage1.Size = new System.Drawing.Size(732, 493);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Filter settings";
            // 
            // txtFilterExpresssion
            // 
            this.txtFilterExpresssion.BackColor = System.Drawing.Color.White;
            this.txtFilterExpresssion.Location = new System.Drawing.Point(18, 263);
            this.txtFilterExpresssion.Multiline = true;
            this.txtFilterExpresssion.Name = "txtFilterExpresssion";
            this.txtFilterExpresssion.ReadOnly = true;
            this.txtFilterExpresssion.Size = new System.Drawing.Size(695, 185);
            this.txtFilterExpresssion.TabIndex = 80;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 247);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 13);
            this.label2.TabIndex = 79;
            this.label2.Text = "Complete filter expression:";
            // 
            // btnRemoveSet
            // 
            this.btnRemoveSet.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnRemoveSet.BackColor = System.Drawing.SystemColors.Control;
            this.btnRemoveSet.Location = new System.Drawing.Point(230, 456);
            this.btnRemoveSet.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRemoveSet.Name = "btnRemoveSet";
            this.btnRemoveSet.Size = new System.Drawing.Size(100, 23);
            this.btnRemoveSet.TabIndex = 78;
            this.btnRemoveSet.TabStop = false;
            this.btnRemoveSet.Text = "&Remove Set";
            this.btnRemoveSet.UseVisualStyleBackColor = false;
            this.btnRemoveSet.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRemoveSet.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRemoveSet.Click += new System.EventHandler(this.btnRemoveSet_Click);
            // 
            // btnEditSet
            // 
            this.btnEditSet.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnEditSet.BackColor = System.Drawing.SystemColors.Control;
            this.btnEditSet.Location = new System.Drawing.Point(124, 456);
            this.btnEditSet.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnEditSet.Name = "btnEditSet";
            this.btnEditSet.Size = new System.Drawing.Size(100, 23);
            this.btnEditSet.TabIndex = 77;
            this.btnEditSet.TabStop = false;
            this.btnEditSet.Text = "&Edit Set";
            this.btnEditSet.UseVisualStyleBackColor = false;
            this.btnEditSet.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnEditSet.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnEditSet.Click += new System.EventHandler(this.btnEditSet_Click);
            // 
            // flxFliterSet
            // 
            this.flxFliterSet.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxFliterSet.ColumnInfo = "3,1,0,0,0,95,Columns:0{Width:23;}\t1{Width:61;}\t2{Width:443;}\t";
            this.flxFliterSet.DoubleClickActionButton = null;
            this.flxFliterSet.Location = new System.Drawing.Point(18, 34);
            this.flxFliterSet.Name = "flxFliterSet";
            this.flxFliterSet.Rows.Count = 1;
            this.flxFliterSet.Rows.DefaultSize = 19;
            this.flxFliterSet.Size = new System.Drawing.Size(695, 210);
            this.flxFliterSet.StyleInfo = resources.GetString("flxFliterSet.StyleInfo");
            this.flxFliterSet.TabIndex = 75;
            this.flxFliterSet.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.flxFliterSet_AfterDataRefresh);
            this.flxFliterSet.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFliterSet_AfterRowColChange);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 13);
            this.label1.TabIndex = 73;
            this.label1.Text = "Filters applied on this list:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnAddSet
            // 
            this.btnAddSet.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnAddSet.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddSet.Location = new System.Drawing.Point(18, 456);
            this.btnAddSet.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnAddSet.Name = "btnAddSet";
            this.btnAddSet.Size = new System.Drawing.Size(100, 23);
            this.btnAddSet.TabIndex = 71;
            this.btnAddSet.TabStop = false;
            this.btnAddSet.Text = "&Add Set";
            this.btnAddSet.UseVisualStyleBackColor = false;
            this.btnAddSet.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAddSet.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAddSet.Click += new System.EventHandler(this.btnAddSet_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(642, 543);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 70;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(536, 543);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 69;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ListConfigUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.c1DockingTab1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "ListConfigUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(754, 584);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxFliterSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flxFliterSet;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnAddSet;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnEditSet;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveSet;
        private System.Windows.Forms.TextBox txtFilterExpresssion;
        private System.Windows.Forms.Label label2;
    }
}
