namespace CustomTypeRegistrar
{
    partial class CustomTypeUI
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomTypeUI));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.cmbClassName = new DevExpress.XtraEditors.LookUpEdit();
            this.assemblyConcreteTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtAssemblyPath = new DevExpress.XtraEditors.ButtonEdit();
            this.txtInterfaceAssembly = new DevExpress.XtraEditors.TextEdit();
            this.txtInterfaceType = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbCategory = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.chkIsActive = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.cmbLifeTimeManager = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.txtRegisteredName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.txtCustomerName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.cUSTOMTYPEBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.customDBType = new CustomTypeRegistrar.Data.CustomDBType();
            this.cmbApplication = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbClassName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assemblyConcreteTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAssemblyPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInterfaceAssembly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInterfaceType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLifeTimeManager.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegisteredName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUSTOMTYPEBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customDBType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbApplication.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbClassName
            // 
            this.cmbClassName.EditValue = "<Null>";
            this.cmbClassName.Location = new System.Drawing.Point(130, 170);
            this.cmbClassName.Name = "cmbClassName";
            this.cmbClassName.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.cmbClassName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbClassName.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ConcreteType", "Concrete Type", 190, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ConcreteAssembly", "Concrete Assembly", 102, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("RegisteredName", "Registered Name", 100, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.cmbClassName.Properties.DataSource = this.assemblyConcreteTypeBindingSource;
            this.cmbClassName.Properties.NullText = "";
            this.cmbClassName.Size = new System.Drawing.Size(457, 20);
            this.cmbClassName.TabIndex = 6;
            this.cmbClassName.EditValueChanged += new System.EventHandler(this.cmbClassName_EditValueChanged);
            // 
            // assemblyConcreteTypeBindingSource
            // 
            this.assemblyConcreteTypeBindingSource.DataSource = typeof(CustomTypeRegistrar.AssemblyConcreteType);
            // 
            // txtAssemblyPath
            // 
            this.txtAssemblyPath.EditValue = "";
            this.txtAssemblyPath.Location = new System.Drawing.Point(130, 142);
            this.txtAssemblyPath.Name = "txtAssemblyPath";
            this.txtAssemblyPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("txtAssemblyPath.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.txtAssemblyPath.Size = new System.Drawing.Size(457, 22);
            this.txtAssemblyPath.TabIndex = 5;
            this.txtAssemblyPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtConcreteType_ButtonClick);
            // 
            // txtInterfaceAssembly
            // 
            this.txtInterfaceAssembly.EditValue = "VeldeBex";
            this.txtInterfaceAssembly.Location = new System.Drawing.Point(130, 106);
            this.txtInterfaceAssembly.Name = "txtInterfaceAssembly";
            this.txtInterfaceAssembly.Size = new System.Drawing.Size(457, 20);
            this.txtInterfaceAssembly.TabIndex = 4;
            this.txtInterfaceAssembly.Tag = "0";
            this.txtInterfaceAssembly.EditValueChanged += new System.EventHandler(this.txtInterfaceAssembly_EditValueChanged);
            // 
            // txtInterfaceType
            // 
            this.txtInterfaceType.EditValue = "VeldeBex.Reporting.IReportDataService";
            this.txtInterfaceType.Location = new System.Drawing.Point(130, 80);
            this.txtInterfaceType.Name = "txtInterfaceType";
            this.txtInterfaceType.Size = new System.Drawing.Size(457, 20);
            this.txtInterfaceType.TabIndex = 3;
            this.txtInterfaceType.Tag = "0";
            this.txtInterfaceType.EditValueChanged += new System.EventHandler(this.txtInterfaceType_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.AllowHtmlString = true;
            this.labelControl1.Location = new System.Drawing.Point(12, 38);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(56, 13);
            this.labelControl1.TabIndex = 81;
            this.labelControl1.Text = "Category:<b><color=\"red\">*</color></b>";
            // 
            // cmbCategory
            // 
            this.cmbCategory.EditValue = "RP";
            this.cmbCategory.Location = new System.Drawing.Point(130, 34);
            this.cmbCategory.Name = "cmbCategory";
            this.cmbCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbCategory.Properties.Items.AddRange(new object[] {
            "BL",
            "DA",
            "DX",
            "EX",
            "OT",
            "PR",
            "RP",
            "UI"});
            this.cmbCategory.Size = new System.Drawing.Size(139, 20);
            this.cmbCategory.TabIndex = 1;
            this.cmbCategory.EditValueChanged += new System.EventHandler(this.cmbCategory_EditValueChanged);
            // 
            // labelControl15
            // 
            this.labelControl15.AllowHtmlString = true;
            this.labelControl15.Location = new System.Drawing.Point(302, 241);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(63, 13);
            this.labelControl15.TabIndex = 77;
            this.labelControl15.Text = "Application:<b><color=\"red\">*</color></b>";
            // 
            // chkIsActive
            // 
            this.chkIsActive.Location = new System.Drawing.Point(432, 35);
            this.chkIsActive.Name = "chkIsActive";
            this.chkIsActive.Properties.Caption = "";
            this.chkIsActive.Size = new System.Drawing.Size(25, 19);
            this.chkIsActive.TabIndex = 2;
            // 
            // labelControl16
            // 
            this.labelControl16.AllowHtmlString = true;
            this.labelControl16.Location = new System.Drawing.Point(290, 38);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(132, 13);
            this.labelControl16.TabIndex = 76;
            this.labelControl16.Text = "This Custom Type is Active:";
            // 
            // cmbLifeTimeManager
            // 
            this.cmbLifeTimeManager.EditValue = "TRANSIENT";
            this.cmbLifeTimeManager.Location = new System.Drawing.Point(130, 237);
            this.cmbLifeTimeManager.Name = "cmbLifeTimeManager";
            this.cmbLifeTimeManager.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbLifeTimeManager.Properties.Items.AddRange(new object[] {
            "TRANSIENT",
            "CONTAINERCONTROLLED",
            "HIERARCHICAL",
            "PERRESOLVE",
            "PERTHREAD",
            "EXTERNALLYCONTROLLED"});
            this.cmbLifeTimeManager.Size = new System.Drawing.Size(139, 20);
            this.cmbLifeTimeManager.TabIndex = 8;
            // 
            // labelControl17
            // 
            this.labelControl17.AllowHtmlString = true;
            this.labelControl17.Location = new System.Drawing.Point(12, 241);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(95, 13);
            this.labelControl17.TabIndex = 72;
            this.labelControl17.Text = "LifeTime Manager:<b><color=\"red\">*</color></b>";
            // 
            // labelControl18
            // 
            this.labelControl18.AllowHtmlString = true;
            this.labelControl18.Location = new System.Drawing.Point(12, 215);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(93, 13);
            this.labelControl18.TabIndex = 71;
            this.labelControl18.Text = "Registered Name:<b><color=\"red\">*</color></b>";
            // 
            // txtRegisteredName
            // 
            this.txtRegisteredName.EditValue = "";
            this.txtRegisteredName.Location = new System.Drawing.Point(130, 211);
            this.txtRegisteredName.Name = "txtRegisteredName";
            this.txtRegisteredName.Size = new System.Drawing.Size(457, 20);
            this.txtRegisteredName.TabIndex = 7;
            this.txtRegisteredName.Tag = "0";
            // 
            // labelControl19
            // 
            this.labelControl19.AllowHtmlString = true;
            this.labelControl19.Location = new System.Drawing.Point(12, 147);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(103, 13);
            this.labelControl19.TabIndex = 68;
            this.labelControl19.Text = "Concrete Assembly:<b><color=\"red\">*</color></b>";
            // 
            // labelControl20
            // 
            this.labelControl20.AllowHtmlString = true;
            this.labelControl20.Location = new System.Drawing.Point(12, 174);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(82, 13);
            this.labelControl20.TabIndex = 67;
            this.labelControl20.Text = "Concrete Type:<b><color=\"red\">*</color></b>";
            // 
            // labelControl21
            // 
            this.labelControl21.AllowHtmlString = true;
            this.labelControl21.Location = new System.Drawing.Point(12, 109);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(104, 13);
            this.labelControl21.TabIndex = 64;
            this.labelControl21.Text = "Interface Assembly:<b><color=\"red\">*</color></b>";
            // 
            // labelControl22
            // 
            this.labelControl22.AllowHtmlString = true;
            this.labelControl22.Location = new System.Drawing.Point(12, 83);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(83, 13);
            this.labelControl22.TabIndex = 63;
            this.labelControl22.Text = "Interface Type:<b><color=\"red\">*</color></b>";
            // 
            // txtCustomerName
            // 
            this.txtCustomerName.EditValue = "";
            this.txtCustomerName.Location = new System.Drawing.Point(130, 8);
            this.txtCustomerName.Name = "txtCustomerName";
            this.txtCustomerName.Size = new System.Drawing.Size(457, 20);
            this.txtCustomerName.TabIndex = 0;
            this.txtCustomerName.Tag = "0";
            // 
            // labelControl24
            // 
            this.labelControl24.AllowHtmlString = true;
            this.labelControl24.Location = new System.Drawing.Point(12, 12);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(87, 13);
            this.labelControl24.TabIndex = 57;
            this.labelControl24.Text = "Customer Name:<b><color=\"red\">*</color></b>";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(512, 280);
            this.btnCancel.LookAndFeel.SkinName = "Metropolis";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new System.Drawing.Point(431, 280);
            this.btnSave.LookAndFeel.SkinName = "Metropolis";
            this.btnSave.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // cUSTOMTYPEBindingSource
            // 
            this.cUSTOMTYPEBindingSource.DataMember = "CUSTOMTYPE";
            this.cUSTOMTYPEBindingSource.DataSource = this.customDBType;
            // 
            // customDBType
            // 
            this.customDBType.DataSetName = "CustomDBType";
            this.customDBType.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // cmbApplication
            // 
            this.cmbApplication.EditValue = "SMTPMailer";
            this.cmbApplication.Location = new System.Drawing.Point(373, 237);
            this.cmbApplication.Name = "cmbApplication";
            this.cmbApplication.Size = new System.Drawing.Size(214, 20);
            this.cmbApplication.TabIndex = 9;
            // 
            // CustomTypeUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 330);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cmbClassName);
            this.Controls.Add(this.txtAssemblyPath);
            this.Controls.Add(this.labelControl24);
            this.Controls.Add(this.txtCustomerName);
            this.Controls.Add(this.txtInterfaceAssembly);
            this.Controls.Add(this.labelControl22);
            this.Controls.Add(this.txtInterfaceType);
            this.Controls.Add(this.labelControl21);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.labelControl20);
            this.Controls.Add(this.cmbCategory);
            this.Controls.Add(this.labelControl19);
            this.Controls.Add(this.labelControl15);
            this.Controls.Add(this.txtRegisteredName);
            this.Controls.Add(this.chkIsActive);
            this.Controls.Add(this.labelControl18);
            this.Controls.Add(this.labelControl16);
            this.Controls.Add(this.labelControl17);
            this.Controls.Add(this.cmbLifeTimeManager);
            this.Controls.Add(this.cmbApplication);
            this.MaximizeBox = false;
            this.Name = "CustomTypeUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom Type Registration Tool";
            ((System.ComponentModel.ISupportInitialize)(this.cmbClassName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assemblyConcreteTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAssemblyPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInterfaceAssembly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInterfaceType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLifeTimeManager.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegisteredName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUSTOMTYPEBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customDBType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbApplication.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.CheckEdit chkIsActive;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.ComboBoxEdit cmbLifeTimeManager;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.TextEdit txtRegisteredName;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.TextEdit txtCustomerName;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbCategory;
        private System.Windows.Forms.BindingSource cUSTOMTYPEBindingSource;
        private Data.CustomDBType customDBType;
        private DevExpress.XtraEditors.TextEdit txtInterfaceAssembly;
        private DevExpress.XtraEditors.TextEdit txtInterfaceType;
        private DevExpress.XtraEditors.ButtonEdit txtAssemblyPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraEditors.LookUpEdit cmbClassName;
        private System.Windows.Forms.BindingSource assemblyConcreteTypeBindingSource;
        private DevExpress.XtraEditors.TextEdit cmbApplication;
    }
}
