namespace VeldeBex.Lists.UI.WinForm
{
    partial class FilterDefinition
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterDefinition));
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.btnRemoveFilterSet = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnAddFilterSet = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label5 = new System.Windows.Forms.Label();
            this.flxListFilter = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxListFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.btnRemoveFilterSet);
            this.veldeBexPanel1.Controls.Add(this.btnAddFilterSet);
            this.veldeBexPanel1.Controls.Add(this.label5);
            this.veldeBexPanel1.Controls.Add(this.flxListFilter);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(685, 487);
            this.veldeBexPanel1.TabIndex = 71;
            // 
            // btnRemoveFilterSet
            // 
            this.btnRemoveFilterSet.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnRemoveFilterSet.BackColor = System.Drawing.SystemColors.Control;
            this.btnRemoveFilterSet.Location = new System.Drawing.Point(124, 439);
            this.btnRemoveFilterSet.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRemoveFilterSet.Name = "btnRemoveFilterSet";
            this.btnRemoveFilterSet.Size = new System.Drawing.Size(100, 23);
            this.btnRemoveFilterSet.TabIndex = 90;
            this.btnRemoveFilterSet.TabStop = false;
            this.btnRemoveFilterSet.Text = "Remov&e Filter";
            this.btnRemoveFilterSet.UseVisualStyleBackColor = false;
            this.btnRemoveFilterSet.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRemoveFilterSet.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRemoveFilterSet.Click += new System.EventHandler(this.btnRemoveFilterSet_Click);
            // 
            // btnAddFilterSet
            // 
            this.btnAddFilterSet.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnAddFilterSet.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddFilterSet.Location = new System.Drawing.Point(18, 439);
            this.btnAddFilterSet.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnAddFilterSet.Name = "btnAddFilterSet";
            this.btnAddFilterSet.Size = new System.Drawing.Size(100, 23);
            this.btnAddFilterSet.TabIndex = 89;
            this.btnAddFilterSet.TabStop = false;
            this.btnAddFilterSet.Text = "Add &Filter";
            this.btnAddFilterSet.UseVisualStyleBackColor = false;
            this.btnAddFilterSet.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAddFilterSet.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAddFilterSet.Click += new System.EventHandler(this.btnAddFilterSet_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(119, 13);
            this.label5.TabIndex = 88;
            this.label5.Text = "Specify filters in this set:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // flxListFilter
            // 
            this.flxListFilter.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxListFilter.ColumnInfo = "4,1,0,0,0,95,Columns:0{Width:23;}\t1{Width:58;Caption:\"Join As\";}\t2{Width:68;Caption:\"Set Id\";}\t3{Width:274;Caption:\"Expression\";}\t";
            this.flxListFilter.DoubleClickActionButton = null;
            this.flxListFilter.Location = new System.Drawing.Point(18, 31);
            this.flxListFilter.Name = "flxListFilter";
            this.flxListFilter.Rows.Count = 3;
            this.flxListFilter.Rows.DefaultSize = 19;
            this.flxListFilter.Size = new System.Drawing.Size(646, 393);
            this.flxListFilter.StyleInfo = resources.GetString("flxListFilter.StyleInfo");
            this.flxListFilter.TabIndex = 86;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(487, 504);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 72;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(593, 504);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 73;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FilterDefinition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "FilterDefinition";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(701, 546);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxListFilter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.Label label5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flxListFilter;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveFilterSet;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnAddFilterSet;
    }
}
