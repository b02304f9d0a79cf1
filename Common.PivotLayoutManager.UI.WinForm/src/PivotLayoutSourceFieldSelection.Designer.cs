namespace Common.PivotLayoutManager.UI.WinForm
{
    partial class PivotLayoutSourceFieldSelection
    {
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
            this.btnOk = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.flexAvailableFields = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.flexAvailableFields)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(105, 339);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 32;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(211, 339);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 31;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(8, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(91, 13);
            this.labelControl1.TabIndex = 41;
            this.labelControl1.Text = "Select source field:";
            // 
            // flexAvailableFields
            // 
            this.flexAvailableFields.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexAvailableFields.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexAvailableFields.DoubleClickActionButton = null;
            this.flexAvailableFields.Location = new System.Drawing.Point(8, 24);
            this.flexAvailableFields.Margin = new System.Windows.Forms.Padding(0);
            this.flexAvailableFields.Name = "flexAvailableFields";
            this.flexAvailableFields.Rows.DefaultSize = 17;
            this.flexAvailableFields.Size = new System.Drawing.Size(303, 305);
            this.flexAvailableFields.TabIndex = 40;
            // 
            // PivotLayoutCalculatedFieldDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.flexAvailableFields);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnClose);
            this.Name = "PivotLayoutCalculatedFieldDetails";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(319, 384);
            ((System.ComponentModel.ISupportInitialize)(this.flexAvailableFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOk;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexAvailableFields;
    }
}
