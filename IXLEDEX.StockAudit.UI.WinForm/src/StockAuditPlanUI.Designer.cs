namespace IXLEDEX.StockAudit.UI.WinForm
{
    partial class StockAuditPlanUI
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
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.txtAuditPlanName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAssortmentCriteria = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtCat6 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtCat5 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtCat4 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtCat3 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtCat2 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtCat1 = new System.Windows.Forms.TextBox();
            this.txtArticleName = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.txtDepartment = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.txtSection = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.txtDivision = new System.Windows.Forms.TextBox();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(758, 459);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2003;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Location = new System.Drawing.Point(8, 8);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(854, 438);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 0;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.VisualStudio;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.veldeBexPanel1);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(848, 409);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Main";
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.txtAuditPlanName);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.txtAssortmentCriteria);
            this.veldeBexPanel1.Controls.Add(this.groupBox4);
            this.veldeBexPanel1.Controls.Add(this.label9);
            this.veldeBexPanel1.Controls.Add(this.label10);
            this.veldeBexPanel1.Controls.Add(this.label12);
            this.veldeBexPanel1.Controls.Add(this.txtCat6);
            this.veldeBexPanel1.Controls.Add(this.label18);
            this.veldeBexPanel1.Controls.Add(this.txtCat5);
            this.veldeBexPanel1.Controls.Add(this.label19);
            this.veldeBexPanel1.Controls.Add(this.txtCat4);
            this.veldeBexPanel1.Controls.Add(this.label20);
            this.veldeBexPanel1.Controls.Add(this.txtCat3);
            this.veldeBexPanel1.Controls.Add(this.label21);
            this.veldeBexPanel1.Controls.Add(this.txtCat2);
            this.veldeBexPanel1.Controls.Add(this.label22);
            this.veldeBexPanel1.Controls.Add(this.txtCat1);
            this.veldeBexPanel1.Controls.Add(this.txtArticleName);
            this.veldeBexPanel1.Controls.Add(this.label34);
            this.veldeBexPanel1.Controls.Add(this.txtDepartment);
            this.veldeBexPanel1.Controls.Add(this.label35);
            this.veldeBexPanel1.Controls.Add(this.txtSection);
            this.veldeBexPanel1.Controls.Add(this.label36);
            this.veldeBexPanel1.Controls.Add(this.txtDivision);
            this.veldeBexPanel1.Controls.Add(this.flexList);
            this.veldeBexPanel1.Location = new System.Drawing.Point(-1, 0);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(854, 427);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // txtAuditPlanName
            // 
            this.txtAuditPlanName.BackColor = System.Drawing.Color.White;
            this.txtAuditPlanName.Enabled = false;
            this.txtAuditPlanName.Location = new System.Drawing.Point(92, 21);
            this.txtAuditPlanName.Name = "txtAuditPlanName";
            this.txtAuditPlanName.ReadOnly = true;
            this.txtAuditPlanName.Size = new System.Drawing.Size(389, 20);
            this.txtAuditPlanName.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(18, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 209;
            this.label2.Text = "Plan name:";
            // 
            // txtAssortmentCriteria
            // 
            this.txtAssortmentCriteria.BackColor = System.Drawing.Color.White;
            this.txtAssortmentCriteria.Enabled = false;
            this.txtAssortmentCriteria.Location = new System.Drawing.Point(249, 290);
            this.txtAssortmentCriteria.Multiline = true;
            this.txtAssortmentCriteria.Name = "txtAssortmentCriteria";
            this.txtAssortmentCriteria.Size = new System.Drawing.Size(583, 80);
            this.txtAssortmentCriteria.TabIndex = 187;
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(136, 66);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(81, 5);
            this.groupBox4.TabIndex = 201;
            this.groupBox4.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(18, 60);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(116, 13);
            this.label9.TabIndex = 162;
            this.label9.Text = "Assortment criteria:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(18, 169);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(68, 13);
            this.label10.TabIndex = 200;
            this.label10.Text = "Article name:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(18, 325);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(58, 13);
            this.label12.TabIndex = 199;
            this.label12.Text = "Category6:";
            // 
            // txtCat6
            // 
            this.txtCat6.BackColor = System.Drawing.SystemColors.Window;
            this.txtCat6.Enabled = false;
            this.txtCat6.Location = new System.Drawing.Point(92, 322);
            this.txtCat6.Name = "txtCat6";
            this.txtCat6.Size = new System.Drawing.Size(100, 20);
            this.txtCat6.TabIndex = 20;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(18, 299);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(58, 13);
            this.label18.TabIndex = 198;
            this.label18.Text = "Category5:";
            // 
            // txtCat5
            // 
            this.txtCat5.BackColor = System.Drawing.SystemColors.Window;
            this.txtCat5.Enabled = false;
            this.txtCat5.Location = new System.Drawing.Point(92, 296);
            this.txtCat5.Name = "txtCat5";
            this.txtCat5.Size = new System.Drawing.Size(100, 20);
            this.txtCat5.TabIndex = 18;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(18, 273);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(58, 13);
            this.label19.TabIndex = 197;
            this.label19.Text = "Category4:";
            // 
            // txtCat4
            // 
            this.txtCat4.BackColor = System.Drawing.SystemColors.Window;
            this.txtCat4.Enabled = false;
            this.txtCat4.Location = new System.Drawing.Point(92, 270);
            this.txtCat4.Name = "txtCat4";
            this.txtCat4.Size = new System.Drawing.Size(100, 20);
            this.txtCat4.TabIndex = 16;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(18, 247);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(58, 13);
            this.label20.TabIndex = 196;
            this.label20.Text = "Category3:";
            // 
            // txtCat3
            // 
            this.txtCat3.BackColor = System.Drawing.SystemColors.Window;
            this.txtCat3.Enabled = false;
            this.txtCat3.Location = new System.Drawing.Point(92, 244);
            this.txtCat3.Name = "txtCat3";
            this.txtCat3.Size = new System.Drawing.Size(100, 20);
            this.txtCat3.TabIndex = 14;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(18, 222);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(58, 13);
            this.label21.TabIndex = 195;
            this.label21.Text = "Category2:";
            // 
            // txtCat2
            // 
            this.txtCat2.BackColor = System.Drawing.SystemColors.Window;
            this.txtCat2.Enabled = false;
            this.txtCat2.Location = new System.Drawing.Point(92, 218);
            this.txtCat2.Name = "txtCat2";
            this.txtCat2.Size = new System.Drawing.Size(100, 20);
            this.txtCat2.TabIndex = 12;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(18, 195);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(58, 13);
            this.label22.TabIndex = 194;
            this.label22.Text = "Category1:";
            // 
            // txtCat1
            // 
            this.txtCat1.BackColor = System.Drawing.SystemColors.Window;
            this.txtCat1.Enabled = false;
            this.txtCat1.Location = new System.Drawing.Point(92, 192);
            this.txtCat1.Name = "txtCat1";
            this.txtCat1.Size = new System.Drawing.Size(100, 20);
            this.txtCat1.TabIndex = 10;
            // 
            // txtArticleName
            // 
            this.txtArticleName.BackColor = System.Drawing.Color.White;
            this.txtArticleName.Enabled = false;
            this.txtArticleName.Location = new System.Drawing.Point(92, 166);
            this.txtArticleName.Name = "txtArticleName";
            this.txtArticleName.Size = new System.Drawing.Size(100, 20);
            this.txtArticleName.TabIndex = 8;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(18, 141);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(65, 13);
            this.label34.TabIndex = 191;
            this.label34.Text = "Department:";
            // 
            // txtDepartment
            // 
            this.txtDepartment.BackColor = System.Drawing.Color.White;
            this.txtDepartment.Enabled = false;
            this.txtDepartment.Location = new System.Drawing.Point(92, 138);
            this.txtDepartment.Name = "txtDepartment";
            this.txtDepartment.Size = new System.Drawing.Size(100, 20);
            this.txtDepartment.TabIndex = 5;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(18, 115);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(46, 13);
            this.label35.TabIndex = 190;
            this.label35.Text = "Section:";
            // 
            // txtSection
            // 
            this.txtSection.BackColor = System.Drawing.Color.White;
            this.txtSection.Enabled = false;
            this.txtSection.Location = new System.Drawing.Point(92, 112);
            this.txtSection.Name = "txtSection";
            this.txtSection.Size = new System.Drawing.Size(100, 20);
            this.txtSection.TabIndex = 3;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(18, 89);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(47, 13);
            this.label36.TabIndex = 193;
            this.label36.Text = "Division:";
            // 
            // txtDivision
            // 
            this.txtDivision.BackColor = System.Drawing.Color.White;
            this.txtDivision.Enabled = false;
            this.txtDivision.Location = new System.Drawing.Point(92, 86);
            this.txtDivision.Name = "txtDivision";
            this.txtDivision.ReadOnly = true;
            this.txtDivision.Size = new System.Drawing.Size(100, 20);
            this.txtDivision.TabIndex = 1;
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(249, 86);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(583, 198);
            this.flexList.TabIndex = 24;
            // 
            // StockAuditPlanUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1DockingTab1);
            this.Controls.Add(this.btnCancel);
            this.Name = "StockAuditPlanUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(870, 498);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.TextBox txtAuditPlanName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAssortmentCriteria;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtCat6;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtCat5;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtCat4;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtCat3;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtCat2;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtCat1;
        private System.Windows.Forms.TextBox txtArticleName;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox txtDepartment;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox txtSection;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox txtDivision;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;

    }
}
