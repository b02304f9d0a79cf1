using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Security;
using VeldeBex.Security.UI.WinForm.Presentation;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using C1.Win.C1Command;

namespace VeldeBex.Security.UI.WinForm
{
    public class LocalPolicy : ViewPart
    {
        //========= FIELDS =========
        private LocalPolicyPresentation _pmodel;
        private UserAction _action;
        //========= FIELDS =========

        //========= CONSTRUCTOR =========
        public LocalPolicy(LocalPolicyPresentation pmodel, UserAction action)
        {
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;

            BindToPresentationModel();

            this.Width = _pmodel.ViewWidth;
        }

        private void BindToPresentationModel()
        {
            // Wire up events
            if (_pmodel == null)
                return;

            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Clear all data bindings
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clear all data bindings from target control
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

            // Bind the model fields with controls' data-binding properties
            this.txtID.DataBindings.Add("Text", _pmodel, "Id");
            this.txtName.DataBindings.Add("Text", _pmodel, "Name");            
            this.txtRemarks.DataBindings.Add("Text", _pmodel, "Remarks");
            
            this.flexAvailableUserSettings.SetDataBinding(_pmodel.AvailableUserSettings, "");
            this.flexSelectedUserSettings.SetDataBinding(_pmodel.SelectedUserSettings, "");            
            
            this.flexAvailableSystemSettings.SetDataBinding(_pmodel.AvailableSystemSettings, "");
            this.flexSelectedSystemSettings.SetDataBinding(_pmodel.SelectedSystemSettings, "");

            this.c1DockingTabPage3.DataBindings.Add("TabVisible", _pmodel, "SystemSettingsTabVisible");

            this.btnOK.DataBindings.Add("Enabled", _pmodel, "SaveEnabled");
            
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #region Inherited methods
        public override Boolean IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void Register_Regions() { }
        protected override void Unregister_Regions() { }
        protected override void Register_Actions() { }

        protected override void ViewPart_Showing() 
        {
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case UserActions.New:
                        _pmodel.New();
                        break;

                    case UserActions.View:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;

                    case UserActions.Edit:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;

                }
            }        
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }
        #endregion

        #region Event Handlers
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName, true);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {   
            try
            {
                flexSelectedSystemSettings.TranslateScheduleStringToCron();

                _pmodel.Save();

                if (_action.Action == UserActions.View || _action.Action == UserActions.Modify)
                    this.HostRegion.RemoveView(this.RegisteredName);

                if (_action.Action == UserActions.New)
                {
                    c1DockingTab1.SelectedIndex = 0;
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                flexSelectedSystemSettings.TranslateScheduleCronToString();

                Boolean rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnSelectUserSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // Add the selected policy objects into local datasource...                
                _pmodel.AddUserSetting();

                // then reset the binding for the slave grid...
                flexSelectedUserSettings.DataSource = null;

                flexSelectedUserSettings.SetDataBinding(_pmodel.SelectedUserSettings, "");
            }
            catch (Exception ex)
            {
                Boolean rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
        }

        private void btnRemoveUserSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // Remove the selected policy objects from local datasource...
                _pmodel.RemoveUserSetting();

                // then reset the binding for the slave grid...
                flexSelectedUserSettings.DataSource = null;

                flexSelectedUserSettings.SetDataBinding(_pmodel.SelectedUserSettings, "");
            }
            catch (Exception ex)
            {
                Boolean rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
        }

        private void btnSelectSystemSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // Add the selected system policy objects into local datasource...                
                _pmodel.AddSystemSetting();
            }
            catch (Exception ex)
            {
                Boolean rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }

        }

        private void btnRemoveSystemSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // Remove the selected system policy objects from local datasource...                
                _pmodel.RemoveSystemSetting();
            }
            catch (Exception ex)
            {
                Boolean rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
        }

        private void lnkShowUserSettingDescription_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _pmodel.ShowUserSettingDescription();
        }

        private void lnkShowSystemSettingDescription_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _pmodel.ShowSystemSettingDescription();
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ErrorProvider errorProvider1;
        private ValidationProvider validationProvider1;
        private TextBox txtID;
        private TextBox txtRemarks;
        private Label lblRemarks;
        private TextBox txtName;
        private Label lblName;
        private Label lblID;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private Label lblMasterPolicySelection;
        private VeldeBexC1Button btnSelectUserSettings;
        private VeldeBexFlexGrid flexSelectedUserSettings;
        private VeldeBexFlexGrid flexAvailableUserSettings;
        private VeldeBexC1Button btnRemoveUserSettings;
        private Label label1;
        private VeldeBexC1Button btnCancel;
        private VeldeBexC1Button btnOK;
        private ToolTip toolTip1;
        private LinkLabel lnkShowUserSettingDescription;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        private LinkLabel lnkShowSystemSettingDescription;
        private Label label2;
        private VeldeBexC1Button btnRemoveSystemSettings;
        private Label label3;
        private VeldeBexFlexGrid flexAvailableSystemSettings;
        private VeldeBexC1Button btnSelectSystemSettings;
        private VeldeBexFlexGrid flexSelectedSystemSettings;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.txtID = new System.Windows.Forms.TextBox();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.lblID = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.lnkShowUserSettingDescription = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRemoveUserSettings = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.lblMasterPolicySelection = new System.Windows.Forms.Label();
            this.flexAvailableUserSettings = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnSelectUserSettings = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexSelectedUserSettings = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            this.lnkShowSystemSettingDescription = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRemoveSystemSettings = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label3 = new System.Windows.Forms.Label();
            this.flexAvailableSystemSettings = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnSelectSystemSettings = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexSelectedSystemSettings = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAvailableUserSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexSelectedUserSettings)).BeginInit();
            this.c1DockingTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAvailableSystemSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexSelectedSystemSettings)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // validationProvider1
            // 
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "VeldeBex.Security.UI.WinForm.Presentation.LocalPolicyPresentation, VeldeBex.Securit" +
    "y.UI.WinForm";
            this.validationProvider1.SpecificationSource = Microsoft.Practices.EnterpriseLibrary.Validation.ValidationSpecificationSource.Attributes;
            // 
            // txtID
            // 
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(77, 18);
            this.txtID.Name = "txtID";
            this.validationProvider1.SetPerformValidation(this.txtID, true);
            this.txtID.Size = new System.Drawing.Size(150, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtID, "ID");
            this.txtID.TabIndex = 41;
            // 
            // txtRemarks
            // 
            this.txtRemarks.Location = new System.Drawing.Point(77, 70);
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.validationProvider1.SetPerformValidation(this.txtRemarks, true);
            this.txtRemarks.Size = new System.Drawing.Size(672, 106);
            this.validationProvider1.SetSourcePropertyName(this.txtRemarks, "Remarks");
            this.txtRemarks.TabIndex = 43;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(77, 44);
            this.txtName.Name = "txtName";
            this.validationProvider1.SetPerformValidation(this.txtName, true);
            this.txtName.Size = new System.Drawing.Size(300, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtName, "Name");
            this.txtName.TabIndex = 42;
            // 
            // lblRemarks
            // 
            this.lblRemarks.AutoSize = true;
            this.lblRemarks.Location = new System.Drawing.Point(18, 73);
            this.lblRemarks.Name = "lblRemarks";
            this.lblRemarks.Size = new System.Drawing.Size(52, 13);
            this.lblRemarks.TabIndex = 45;
            this.lblRemarks.Text = "Remarks:";
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(18, 21);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(21, 13);
            this.lblID.TabIndex = 46;
            this.lblID.Text = "ID:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(18, 47);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 44;
            this.lblName.Text = "Name:";
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage3);
            this.c1DockingTab1.Location = new System.Drawing.Point(5, 5);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(845, 569);
            this.c1DockingTab1.TabIndex = 5;
            this.c1DockingTab1.TabsSpacing = 0;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Bordered;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Beige;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Beige;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage1.Controls.Add(this.txtRemarks);
            this.c1DockingTabPage1.Controls.Add(this.lblRemarks);
            this.c1DockingTabPage1.Controls.Add(this.txtID);
            this.c1DockingTabPage1.Controls.Add(this.lblID);
            this.c1DockingTabPage1.Controls.Add(this.lblName);
            this.c1DockingTabPage1.Controls.Add(this.txtName);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage1.Size = new System.Drawing.Size(839, 540);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Policy Detail";
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage2.Controls.Add(this.lnkShowUserSettingDescription);
            this.c1DockingTabPage2.Controls.Add(this.label1);
            this.c1DockingTabPage2.Controls.Add(this.btnRemoveUserSettings);
            this.c1DockingTabPage2.Controls.Add(this.lblMasterPolicySelection);
            this.c1DockingTabPage2.Controls.Add(this.flexAvailableUserSettings);
            this.c1DockingTabPage2.Controls.Add(this.btnSelectUserSettings);
            this.c1DockingTabPage2.Controls.Add(this.flexSelectedUserSettings);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage2.Size = new System.Drawing.Size(839, 540);
            this.c1DockingTabPage2.TabIndex = 1;
            this.c1DockingTabPage2.Text = "Configured User Settings";
            // 
            // lnkShowUserSettingDescription
            // 
            this.lnkShowUserSettingDescription.AutoSize = true;
            this.lnkShowUserSettingDescription.Location = new System.Drawing.Point(18, 510);
            this.lnkShowUserSettingDescription.Name = "lnkShowUserSettingDescription";
            this.lnkShowUserSettingDescription.Size = new System.Drawing.Size(122, 13);
            this.lnkShowUserSettingDescription.TabIndex = 56;
            this.lnkShowUserSettingDescription.TabStop = true;
            this.lnkShowUserSettingDescription.Text = "Show setting description";
            this.lnkShowUserSettingDescription.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShowUserSettingDescription_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(466, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 53;
            this.label1.Text = "Configured settings:";
            // 
            // btnRemoveUserSettings
            // 
            this.btnRemoveUserSettings.Location = new System.Drawing.Point(381, 245);
            this.btnRemoveUserSettings.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnRemoveUserSettings.Name = "btnRemoveUserSettings";
            this.btnRemoveUserSettings.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveUserSettings.TabIndex = 55;
            this.btnRemoveUserSettings.Text = "<--  &Remove";
            this.btnRemoveUserSettings.UseVisualStyleBackColor = true;
            this.btnRemoveUserSettings.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRemoveUserSettings.Click += new System.EventHandler(this.btnRemoveUserSetting_Click);
            // 
            // lblMasterPolicySelection
            // 
            this.lblMasterPolicySelection.AutoSize = true;
            this.lblMasterPolicySelection.Location = new System.Drawing.Point(18, 15);
            this.lblMasterPolicySelection.Name = "lblMasterPolicySelection";
            this.lblMasterPolicySelection.Size = new System.Drawing.Size(92, 13);
            this.lblMasterPolicySelection.TabIndex = 51;
            this.lblMasterPolicySelection.Text = "Available settings:";
            // 
            // flexAvailableUserSettings
            // 
            this.flexAvailableUserSettings.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexAvailableUserSettings.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.flexAvailableUserSettings.DoubleClickActionButton = null;
            this.flexAvailableUserSettings.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.flexAvailableUserSettings.Location = new System.Drawing.Point(18, 31);
            this.flexAvailableUserSettings.Name = "flexAvailableUserSettings";
            this.flexAvailableUserSettings.Rows.DefaultSize = 17;
            this.flexAvailableUserSettings.Size = new System.Drawing.Size(350, 476);
            this.flexAvailableUserSettings.TabIndex = 50;
            // 
            // btnSelectUserSettings
            // 
            this.btnSelectUserSettings.Location = new System.Drawing.Point(381, 216);
            this.btnSelectUserSettings.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnSelectUserSettings.Name = "btnSelectUserSettings";
            this.btnSelectUserSettings.Size = new System.Drawing.Size(75, 23);
            this.btnSelectUserSettings.TabIndex = 54;
            this.btnSelectUserSettings.Text = "&Select  -->";
            this.btnSelectUserSettings.UseVisualStyleBackColor = true;
            this.btnSelectUserSettings.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnSelectUserSettings.Click += new System.EventHandler(this.btnSelectUserSetting_Click);
            // 
            // flexSelectedUserSettings
            // 
            this.flexSelectedUserSettings.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexSelectedUserSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flexSelectedUserSettings.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.flexSelectedUserSettings.DoubleClickActionButton = null;
            this.flexSelectedUserSettings.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.flexSelectedUserSettings.Location = new System.Drawing.Point(469, 31);
            this.flexSelectedUserSettings.Name = "flexSelectedUserSettings";
            this.flexSelectedUserSettings.Rows.DefaultSize = 17;
            this.flexSelectedUserSettings.Size = new System.Drawing.Size(356, 476);
            this.flexSelectedUserSettings.TabIndex = 52;
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage3.Controls.Add(this.lnkShowSystemSettingDescription);
            this.c1DockingTabPage3.Controls.Add(this.label2);
            this.c1DockingTabPage3.Controls.Add(this.btnRemoveSystemSettings);
            this.c1DockingTabPage3.Controls.Add(this.label3);
            this.c1DockingTabPage3.Controls.Add(this.flexAvailableSystemSettings);
            this.c1DockingTabPage3.Controls.Add(this.btnSelectSystemSettings);
            this.c1DockingTabPage3.Controls.Add(this.flexSelectedSystemSettings);
            this.c1DockingTabPage3.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage3.Size = new System.Drawing.Size(839, 540);
            this.c1DockingTabPage3.TabIndex = 2;
            this.c1DockingTabPage3.Text = "Configured System Settings";
            // 
            // lnkShowSystemSettingDescription
            // 
            this.lnkShowSystemSettingDescription.AutoSize = true;
            this.lnkShowSystemSettingDescription.Location = new System.Drawing.Point(18, 510);
            this.lnkShowSystemSettingDescription.Name = "lnkShowSystemSettingDescription";
            this.lnkShowSystemSettingDescription.Size = new System.Drawing.Size(122, 13);
            this.lnkShowSystemSettingDescription.TabIndex = 70;
            this.lnkShowSystemSettingDescription.TabStop = true;
            this.lnkShowSystemSettingDescription.Text = "Show setting description";
            this.lnkShowSystemSettingDescription.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShowSystemSettingDescription_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(466, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 13);
            this.label2.TabIndex = 67;
            this.label2.Text = "Configured settings:";
            // 
            // btnRemoveSystemSettings
            // 
            this.btnRemoveSystemSettings.Location = new System.Drawing.Point(381, 245);
            this.btnRemoveSystemSettings.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnRemoveSystemSettings.Name = "btnRemoveSystemSettings";
            this.btnRemoveSystemSettings.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveSystemSettings.TabIndex = 69;
            this.btnRemoveSystemSettings.Text = "<--  &Remove";
            this.btnRemoveSystemSettings.UseVisualStyleBackColor = true;
            this.btnRemoveSystemSettings.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRemoveSystemSettings.Click += new System.EventHandler(this.btnRemoveSystemSetting_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 13);
            this.label3.TabIndex = 65;
            this.label3.Text = "Available settings:";
            // 
            // flexAvailableSystemSettings
            // 
            this.flexAvailableSystemSettings.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexAvailableSystemSettings.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.flexAvailableSystemSettings.DoubleClickActionButton = null;
            this.flexAvailableSystemSettings.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.flexAvailableSystemSettings.Location = new System.Drawing.Point(18, 31);
            this.flexAvailableSystemSettings.Name = "flexAvailableSystemSettings";
            this.flexAvailableSystemSettings.Rows.DefaultSize = 17;
            this.flexAvailableSystemSettings.Size = new System.Drawing.Size(350, 476);
            this.flexAvailableSystemSettings.TabIndex = 64;
            // 
            // btnSelectSystemSettings
            // 
            this.btnSelectSystemSettings.Location = new System.Drawing.Point(381, 216);
            this.btnSelectSystemSettings.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnSelectSystemSettings.Name = "btnSelectSystemSettings";
            this.btnSelectSystemSettings.Size = new System.Drawing.Size(75, 23);
            this.btnSelectSystemSettings.TabIndex = 68;
            this.btnSelectSystemSettings.Text = "&Select  -->";
            this.btnSelectSystemSettings.UseVisualStyleBackColor = true;
            this.btnSelectSystemSettings.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnSelectSystemSettings.Click += new System.EventHandler(this.btnSelectSystemSetting_Click);
            // 
            // flexSelectedSystemSettings
            // 
            this.flexSelectedSystemSettings.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexSelectedSystemSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flexSelectedSystemSettings.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.flexSelectedSystemSettings.DoubleClickActionButton = null;
            this.flexSelectedSystemSettings.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.flexSelectedSystemSettings.Location = new System.Drawing.Point(469, 31);
            this.flexSelectedSystemSettings.Name = "flexSelectedSystemSettings";
            this.flexSelectedSystemSettings.Rows.DefaultSize = 17;
            this.flexSelectedSystemSettings.Size = new System.Drawing.Size(356, 476);
            this.flexSelectedSystemSettings.TabIndex = 66;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(644, 587);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(750, 587);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // LocalPolicy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.c1DockingTab1);
            this.Name = "LocalPolicy";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(858, 632);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            this.c1DockingTabPage2.ResumeLayout(false);
            this.c1DockingTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAvailableUserSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexSelectedUserSettings)).EndInit();
            this.c1DockingTabPage3.ResumeLayout(false);
            this.c1DockingTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAvailableSystemSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexSelectedSystemSettings)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
