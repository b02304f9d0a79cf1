namespace IXLEDEX.Promotion.UI.WinForm
{
    partial class AssortmentsViewUI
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
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnViewIncludedAssortedItems = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexAssortmentsIncluded = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnViewExcludedAssortedItems = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexAssortmentsExcluded = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAssortmentsIncluded)).BeginInit();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAssortmentsExcluded)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(582, 574);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnCancel.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // validationProvider1
            // 
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "NPOS.MOP.UI.WinForm.Presentation.MOPPresentation,NPOS.MOP.UI.WinForm";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.c1DockingTab1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(674, 553);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab1.Location = new System.Drawing.Point(15, 15);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(644, 523);
            this.c1DockingTab1.TabIndex = 12;
            this.c1DockingTab1.TabsSpacing = 0;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2010;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage1.Controls.Add(this.btnViewIncludedAssortedItems);
            this.c1DockingTabPage1.Controls.Add(this.flexAssortmentsIncluded);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage1.Size = new System.Drawing.Size(638, 494);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Included Assortments";
            // 
            // btnViewIncludedAssortedItems
            // 
            this.btnViewIncludedAssortedItems.Location = new System.Drawing.Point(18, 454);
            this.btnViewIncludedAssortedItems.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnViewIncludedAssortedItems.Name = "btnViewIncludedAssortedItems";
            this.btnViewIncludedAssortedItems.Size = new System.Drawing.Size(100, 30);
            this.btnViewIncludedAssortedItems.TabIndex = 1;
            this.btnViewIncludedAssortedItems.Text = "&View Items";
            this.btnViewIncludedAssortedItems.UseVisualStyleBackColor = true;
            this.btnViewIncludedAssortedItems.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnViewIncludedAssortedItems.Click += new System.EventHandler(this.btnViewIncludedAssortedItems_Click);
            // 
            // flexAssortmentsIncluded
            // 
            this.flexAssortmentsIncluded.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexAssortmentsIncluded.DoubleClickActionButton = null;
            this.flexAssortmentsIncluded.Location = new System.Drawing.Point(18, 18);
            this.flexAssortmentsIncluded.Name = "flexAssortmentsIncluded";
            this.flexAssortmentsIncluded.Padding = new System.Windows.Forms.Padding(15);
            this.flexAssortmentsIncluded.Rows.DefaultSize = 19;
            this.flexAssortmentsIncluded.Size = new System.Drawing.Size(602, 423);
            this.flexAssortmentsIncluded.TabIndex = 0;
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage2.Controls.Add(this.btnViewExcludedAssortedItems);
            this.c1DockingTabPage2.Controls.Add(this.flexAssortmentsExcluded);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage2.Size = new System.Drawing.Size(638, 494);
            this.c1DockingTabPage2.TabIndex = 1;
            this.c1DockingTabPage2.Text = "Excluded Assortments";
            // 
            // btnViewExcludedAssortedItems
            // 
            this.btnViewExcludedAssortedItems.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnViewExcludedAssortedItems.Location = new System.Drawing.Point(18, 454);
            this.btnViewExcludedAssortedItems.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnViewExcludedAssortedItems.Name = "btnViewExcludedAssortedItems";
            this.btnViewExcludedAssortedItems.Size = new System.Drawing.Size(100, 30);
            this.btnViewExcludedAssortedItems.TabIndex = 12;
            this.btnViewExcludedAssortedItems.Text = "View &Items";
            this.btnViewExcludedAssortedItems.UseVisualStyleBackColor = true;
            this.btnViewExcludedAssortedItems.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnViewExcludedAssortedItems.Click += new System.EventHandler(this.btnViewExcludedAssortedItems_Click);
            // 
            // flexAssortmentsExcluded
            // 
            this.flexAssortmentsExcluded.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexAssortmentsExcluded.DoubleClickActionButton = null;
            this.flexAssortmentsExcluded.Location = new System.Drawing.Point(18, 18);
            this.flexAssortmentsExcluded.Name = "flexAssortmentsExcluded";
            this.flexAssortmentsExcluded.Padding = new System.Windows.Forms.Padding(15);
            this.flexAssortmentsExcluded.Rows.DefaultSize = 19;
            this.flexAssortmentsExcluded.Size = new System.Drawing.Size(602, 423);
            this.flexAssortmentsExcluded.TabIndex = 11;
            // 
            // AssortmentsViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.veldeBexPanel1);
            this.Controls.Add(this.btnCancel);
            this.Name = "AssortmentsViewUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(690, 619);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.veldeBexPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexAssortmentsIncluded)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexAssortmentsExcluded)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexAssortmentsIncluded;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexAssortmentsExcluded;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnViewIncludedAssortedItems;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnViewExcludedAssortedItems;
    }
}
