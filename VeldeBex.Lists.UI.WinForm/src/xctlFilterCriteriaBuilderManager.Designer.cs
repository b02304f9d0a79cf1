namespace VeldeBex.Lists.UI.WinForm
{
    partial class xctlFilterCriteriaBuilderManager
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
            this.lueSelectCriteria = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnApplyFilter = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddFilter = new DevExpress.XtraEditors.SimpleButton();
            this.lblRecordCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.lueSelectCriteria.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lueSelectCriteria
            // 
            this.lueSelectCriteria.Location = new System.Drawing.Point(69, 8);
            this.lueSelectCriteria.Name = "lueSelectCriteria";
            this.lueSelectCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lueSelectCriteria.Properties.NullText = "";
            this.lueSelectCriteria.Properties.PopupFormMinSize = new System.Drawing.Size(500, 150);
            this.lueSelectCriteria.Properties.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.LiveResize;
            this.lueSelectCriteria.Size = new System.Drawing.Size(244, 20);
            this.lueSelectCriteria.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(60, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Select Filter:";
            // 
            // btnApplyFilter
            // 
            this.btnApplyFilter.Location = new System.Drawing.Point(319, 7);
            this.btnApplyFilter.Name = "btnApplyFilter";
            this.btnApplyFilter.Size = new System.Drawing.Size(73, 22);
            this.btnApplyFilter.TabIndex = 2;
            this.btnApplyFilter.Text = "Apply Filter";
            // 
            // btnAddFilter
            // 
            this.btnAddFilter.Location = new System.Drawing.Point(398, 7);
            this.btnAddFilter.Name = "btnAddFilter";
            this.btnAddFilter.Size = new System.Drawing.Size(100, 22);
            this.btnAddFilter.TabIndex = 3;
            this.btnAddFilter.Text = "Add/Change Filter";
            // 
            // lblRecordCount
            // 
            this.lblRecordCount.AutoSize = true;
            this.lblRecordCount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecordCount.Location = new System.Drawing.Point(505, 11);
            this.lblRecordCount.Name = "lblRecordCount";
            this.lblRecordCount.Size = new System.Drawing.Size(67, 13);
            this.lblRecordCount.TabIndex = 4;
            this.lblRecordCount.Text = "99 records";
            this.lblRecordCount.Visible = false;
            // 
            // xctlFilterCriteriaBuilderManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblRecordCount);
            this.Controls.Add(this.btnAddFilter);
            this.Controls.Add(this.btnApplyFilter);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lueSelectCriteria);
            this.Name = "xctlFilterCriteriaBuilderManager";
            this.Size = new System.Drawing.Size(622, 36);
            ((System.ComponentModel.ISupportInitialize)(this.lueSelectCriteria.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal DevExpress.XtraEditors.LookUpEdit lueSelectCriteria;
        internal DevExpress.XtraEditors.LabelControl labelControl1;
        internal DevExpress.XtraEditors.SimpleButton btnApplyFilter;
        internal DevExpress.XtraEditors.SimpleButton btnAddFilter;
        internal System.Windows.Forms.Label lblRecordCount;

    }
}
