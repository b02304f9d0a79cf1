namespace Common.PivotLayout.UI
{
    partial class XtraCriteriaSave
    {
        ///<summary>
        /// Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components = null;

        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        ///</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        ///<summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.txtCriteriaName = new DevExpress.XtraEditors.TextEdit();
            this.txtQueryString = new DevExpress.XtraEditors.MemoEdit();
            this.btnSaveDB = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancelDB = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQueryString.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.CustomizationFormText = "Criteria Name";
            this.layoutControlItem20.Location = new System.Drawing.Point(7, 358);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Size = new System.Drawing.Size(372, 24);
            this.layoutControlItem20.Text = "Criteria Name:";
            this.layoutControlItem20.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem20.TextToControlDistance = 5;
            // 
            // groupControl2
            // 
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.txtCriteriaName);
            this.groupControl2.Controls.Add(this.txtQueryString);
            this.groupControl2.Controls.Add(this.btnSaveDB);
            this.groupControl2.Controls.Add(this.btnCancelDB);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Location = new System.Drawing.Point(13, 15);
            this.groupControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Padding = new System.Windows.Forms.Padding(5);
            this.groupControl2.Size = new System.Drawing.Size(379, 172);
            this.groupControl2.TabIndex = 74;
            this.groupControl2.Text = "Assortment criteria:";
            // 
            // txtCriteriaName
            // 
            this.txtCriteriaName.Location = new System.Drawing.Point(55, 42);
            this.txtCriteriaName.Name = "txtCriteriaName";
            this.txtCriteriaName.Size = new System.Drawing.Size(296, 20);
            this.txtCriteriaName.TabIndex = 75;
            // 
            // txtQueryString
            // 
            this.txtQueryString.Location = new System.Drawing.Point(55, 68);
            this.txtQueryString.Name = "txtQueryString";
            this.txtQueryString.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtQueryString.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtQueryString.Properties.ReadOnly = true;
            this.txtQueryString.Size = new System.Drawing.Size(296, 47);
            this.txtQueryString.TabIndex = 74;
            // 
            // btnSaveDB
            // 
            this.btnSaveDB.Location = new System.Drawing.Point(191, 130);
            this.btnSaveDB.LookAndFeel.SkinName = "Metropolis";
            this.btnSaveDB.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSaveDB.Name = "btnSaveDB";
            this.btnSaveDB.Size = new System.Drawing.Size(80, 22);
            this.btnSaveDB.TabIndex = 73;
            this.btnSaveDB.Text = "&Ok";
            this.btnSaveDB.Click += new System.EventHandler(this.btnSaveDB_Click);
            // 
            // btnCancelDB
            // 
            this.btnCancelDB.Location = new System.Drawing.Point(275, 130);
            this.btnCancelDB.LookAndFeel.SkinName = "Metropolis";
            this.btnCancelDB.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancelDB.Name = "btnCancelDB";
            this.btnCancelDB.Size = new System.Drawing.Size(76, 22);
            this.btnCancelDB.TabIndex = 72;
            this.btnCancelDB.Text = "Cancel";
            this.btnCancelDB.Click += new System.EventHandler(this.btnCancelDB_Click);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(10, 45);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(39, 13);
            this.labelControl4.TabIndex = 71;
            this.labelControl4.Text = "Criteria:";
            // 
            // XtraCriteriaSave
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 201);
            this.Controls.Add(this.groupControl2);
            this.Name = "XtraCriteriaSave";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Criteria";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQueryString.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        internal DevExpress.XtraEditors.GroupControl groupControl2;
        internal DevExpress.XtraEditors.TextEdit txtCriteriaName;
        internal DevExpress.XtraEditors.MemoEdit txtQueryString;
        internal DevExpress.XtraEditors.SimpleButton btnSaveDB;
        internal DevExpress.XtraEditors.SimpleButton btnCancelDB;
        internal DevExpress.XtraEditors.LabelControl labelControl4;
    }
}
