namespace Common.PivotLayout.UI
{
    partial class PivotLayoutList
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnPreview = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnDelete = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnExtractLayout = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPreview.Location = new System.Drawing.Point(3, 350);
            this.btnPreview.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(100, 30);
            this.btnPreview.TabIndex = 24;
            this.btnPreview.Text = "&View";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPreview.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(494, 350);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 23;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(0, 0);
            this.flexList.Margin = new System.Windows.Forms.Padding(0);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(597, 335);
            this.flexList.TabIndex = 27;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(109, 350);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 30);
            this.btnDelete.TabIndex = 28;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDelete.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnExtractLayout
            // 
            this.btnExtractLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExtractLayout.Location = new System.Drawing.Point(215, 350);
            this.btnExtractLayout.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnExtractLayout.Name = "btnExtractLayout";
            this.btnExtractLayout.Size = new System.Drawing.Size(100, 30);
            this.btnExtractLayout.TabIndex = 30;
            this.btnExtractLayout.Text = "&Extract";
            this.btnExtractLayout.UseVisualStyleBackColor = true;
            this.btnExtractLayout.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnExtractLayout.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnExtractLayout.Click += new System.EventHandler(this.btnExtractLayout_Click);
            // 
            // PivotLayoutList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExtractLayout);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.flexList);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnClose);
            this.Name = "PivotLayoutList";
            this.Size = new System.Drawing.Size(597, 398);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPreview;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDelete;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnExtractLayout;
    }
}
