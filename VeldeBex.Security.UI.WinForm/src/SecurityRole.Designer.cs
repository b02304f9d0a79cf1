namespace VeldeBex.Security.UI.WinForm
{
    partial class SecurityRole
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
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtPolicyName = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkExtinct = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnRemovePolicy = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPolicyLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.flxMenu = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.flxOperations = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnUnmarkAll = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnMarkAll = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxOperations)).BeginInit();
            this.SuspendLayout();
            // 
            // validationProvider1
            // 
            validationProvider1.DXErrorProvider = null;
            validationProvider1.ErrorProvider = this.errorProvider1;
            validationProvider1.RulesetName = "";
            validationProvider1.SourceTypeName = "VeldeBex.Security.UI.WinForm.Presentation.SecurityRolePresentation, VeldeBex.Security.UI.WinForm";
            validationProvider1.SpecificationSource = Microsoft.Practices.EnterpriseLibrary.Validation.ValidationSpecificationSource.Attributes;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.BackColor = System.Drawing.Color.White;
            this.txtDescription.Location = new System.Drawing.Point(113, 70);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            validationProvider1.SetPerformValidation(this.txtDescription, true);
            this.txtDescription.Size = new System.Drawing.Size(634, 95);
            validationProvider1.SetSourcePropertyName(this.txtDescription, "Description");
            this.txtDescription.TabIndex = 2;
            // 
            // txtPolicyName
            // 
            this.txtPolicyName.BackColor = System.Drawing.Color.White;
            this.txtPolicyName.Enabled = false;
            this.txtPolicyName.Location = new System.Drawing.Point(113, 197);
            this.txtPolicyName.Name = "txtPolicyName";
            validationProvider1.SetPerformValidation(this.txtPolicyName, true);
            this.txtPolicyName.Size = new System.Drawing.Size(300, 20);
            validationProvider1.SetSourcePropertyName(this.txtPolicyName, "PolicyName");
            this.txtPolicyName.TabIndex = 3;
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Location = new System.Drawing.Point(113, 44);
            this.txtName.Name = "txtName";
            validationProvider1.SetPerformValidation(this.txtName, true);
            this.txtName.Size = new System.Drawing.Size(300, 20);
            validationProvider1.SetSourcePropertyName(this.txtName, "Name");
            this.txtName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 38;
            this.label3.Text = "Description:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 200);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 36;
            this.label2.Text = "Security policy:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(18, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(21, 13);
            this.label12.TabIndex = 34;
            this.label12.Text = "ID:";
            // 
            // txtID
            // 
            this.txtID.BackColor = System.Drawing.Color.White;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(114, 18);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(150, 20);
            this.txtID.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 32;
            this.label1.Text = "Role name:";
            // 
            // chkExtinct
            // 
            this.chkExtinct.AutoSize = true;
            this.chkExtinct.Location = new System.Drawing.Point(8, 578);
            this.chkExtinct.Name = "chkExtinct";
            this.chkExtinct.Size = new System.Drawing.Size(123, 17);
            this.chkExtinct.TabIndex = 1;
            this.chkExtinct.Text = "This record is extinct";
            this.chkExtinct.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(460, 34);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(81, 13);
            this.label16.TabIndex = 11;
            this.label16.Text = "Assigned users:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(33, 34);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(81, 13);
            this.label15.TabIndex = 10;
            this.label15.Text = "Available users:";
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Location = new System.Drawing.Point(8, 8);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(771, 549);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 0;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Rounded;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2003Silver;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Silver;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage1.Controls.Add(this.btnRemovePolicy);
            this.c1DockingTabPage1.Controls.Add(this.btnPolicyLookup);
            this.c1DockingTabPage1.Controls.Add(this.txtID);
            this.c1DockingTabPage1.Controls.Add(this.txtName);
            this.c1DockingTabPage1.Controls.Add(this.label2);
            this.c1DockingTabPage1.Controls.Add(this.label3);
            this.c1DockingTabPage1.Controls.Add(this.txtDescription);
            this.c1DockingTabPage1.Controls.Add(this.txtPolicyName);
            this.c1DockingTabPage1.Controls.Add(this.label1);
            this.c1DockingTabPage1.Controls.Add(this.label12);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage1.Size = new System.Drawing.Size(765, 520);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Role";
            // 
            // btnRemovePolicy
            // 
            this.btnRemovePolicy.Location = new System.Drawing.Point(448, 195);
            this.btnRemovePolicy.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnRemovePolicy.Name = "btnRemovePolicy";
            this.btnRemovePolicy.Size = new System.Drawing.Size(23, 23);
            this.btnRemovePolicy.TabIndex = 5;
            this.btnRemovePolicy.Text = "x";
            this.btnRemovePolicy.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnRemovePolicy.UseVisualStyleBackColor = true;
            this.btnRemovePolicy.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRemovePolicy.Click += new System.EventHandler(this.btnRemovePolicy_Click);
            // 
            // btnPolicyLookup
            // 
            this.btnPolicyLookup.Location = new System.Drawing.Point(419, 195);
            this.btnPolicyLookup.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnPolicyLookup.Name = "btnPolicyLookup";
            this.btnPolicyLookup.Size = new System.Drawing.Size(23, 23);
            this.btnPolicyLookup.TabIndex = 4;
            this.btnPolicyLookup.Text = "...";
            this.btnPolicyLookup.UseVisualStyleBackColor = true;
            this.btnPolicyLookup.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnPolicyLookup.Click += new System.EventHandler(this.btnPolicyLookup_Click);
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage2.Controls.Add(this.flxMenu);
            this.c1DockingTabPage2.Controls.Add(this.flxOperations);
            this.c1DockingTabPage2.Controls.Add(this.btnUnmarkAll);
            this.c1DockingTabPage2.Controls.Add(this.btnMarkAll);
            this.c1DockingTabPage2.Controls.Add(this.label6);
            this.c1DockingTabPage2.Controls.Add(this.label4);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage2.Size = new System.Drawing.Size(765, 520);
            this.c1DockingTabPage2.TabIndex = 1;
            this.c1DockingTabPage2.Text = "Access Rights";
            // 
            // flxMenu
            // 
            this.flxMenu.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flxMenu.DoubleClickActionButton = null;
            this.flxMenu.Location = new System.Drawing.Point(18, 31);
            this.flxMenu.Name = "flxMenu";
            this.flxMenu.Rows.DefaultSize = 19;
            this.flxMenu.Size = new System.Drawing.Size(459, 442);
            this.flxMenu.TabIndex = 63;
            this.flxMenu.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxMenu_AfterRowColChange);
            this.flxMenu.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxMenu_AfterEdit);
            // 
            // flxOperations
            // 
            this.flxOperations.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flxOperations.DoubleClickActionButton = null;
            this.flxOperations.Location = new System.Drawing.Point(515, 31);
            this.flxOperations.Name = "flxOperations";
            this.flxOperations.Rows.DefaultSize = 19;
            this.flxOperations.Size = new System.Drawing.Size(232, 442);
            this.flxOperations.TabIndex = 62;
            // 
            // btnUnmarkAll
            // 
            this.btnUnmarkAll.Location = new System.Drawing.Point(596, 479);
            this.btnUnmarkAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnUnmarkAll.Name = "btnUnmarkAll";
            this.btnUnmarkAll.Size = new System.Drawing.Size(75, 23);
            this.btnUnmarkAll.TabIndex = 61;
            this.btnUnmarkAll.Text = "&Unmark All";
            this.btnUnmarkAll.UseVisualStyleBackColor = true;
            this.btnUnmarkAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnUnmarkAll.Click += new System.EventHandler(this.btnUnmarkAll_Click);
            // 
            // btnMarkAll
            // 
            this.btnMarkAll.Location = new System.Drawing.Point(515, 479);
            this.btnMarkAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnMarkAll.Name = "btnMarkAll";
            this.btnMarkAll.Size = new System.Drawing.Size(75, 23);
            this.btnMarkAll.TabIndex = 60;
            this.btnMarkAll.Text = "&Mark All";
            this.btnMarkAll.UseVisualStyleBackColor = true;
            this.btnMarkAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnMarkAll.Click += new System.EventHandler(this.btnMarkAll_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(512, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(105, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Available operations:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Module:";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(679, 570);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(573, 570);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 29;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // SecurityRole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.chkExtinct);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.c1DockingTab1);
            this.Name = "SecurityRole";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(797, 615);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            this.c1DockingTabPage2.ResumeLayout(false);
            this.c1DockingTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxOperations)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPolicyName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.CheckBox chkExtinct;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPolicyLookup;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnUnmarkAll;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnMarkAll;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flxOperations;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flxMenu;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemovePolicy;
    }
}
