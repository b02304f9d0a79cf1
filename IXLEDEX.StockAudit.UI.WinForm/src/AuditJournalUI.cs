/*
 * Shows and edits one stock audit journal as a hosted view part, binding its controls to a
 * presentation model and passing button clicks on to that model. The constructor only subscribes
 * to the model's DataBindingChanged event. The control bindings are rebuilt each time that event
 * fires, so the model decides when the form shows its data. When the view is shown, the user
 * action decides whether the model creates a new journal or loads one from filter criteria.
 * Closing unhooks the event, clears the bindings and disposes the model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using DevExpress.Utils;

namespace IXLEDEX.StockAudit.UI.WinForm
{
    /// <summary>
    /// Acts as a view that a host region shows and removes by RegisteredName. It reports unsaved
    /// changes through IsDirty and receives the parent's key presses through
    /// ProcessParentKeyDownEvent.
    /// </summary>
    public class AuditJournalUI : ViewPart
    {
        #region Fields

        /// <summary>
        /// Its Action selects New, Edit or View in ViewPart_Showing. For Edit and View, ActionData
        /// is cast to FilterCriteria.
        /// </summary>
        private VeldeBex.Core.UserAction _action;
        /// <summary>
        /// Owned by this view: it is disposed and set to null in UnbindFromPresentationModel.
        /// Members other than the bind and unbind helpers read it without a null check, so they
        /// rely on it staying set until closing.
        /// </summary>
        private IXLEDEX.StockAudit.UI.WinForm.Presentation.AuditJournalPresentation _pmodel;
        private bool _loaded;

        #endregion

        #region Constructor

        public AuditJournalUI(IXLEDEX.StockAudit.UI.WinForm.Presentation.AuditJournalPresentation pmodel, VeldeBex.Core.UserAction action)
        {
            // Must run before binding so that every control exists before a DataBindingChanged
            // callback can reach SetDataBinding.
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;

            SupportsSizing = true;
            // Only subscribes here; the controls stay unbound until the model first raises
            // DataBindingChanged.
            BindToPresentationModel();
        }

        #endregion

        #region Bind PresentationModel

        private void BindToPresentationModel()
        {
            // A null model is tolerated here, and no subscription is made.
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            // A fresh delegate instance still removes the one added in BindToPresentationModel,
            // because delegate equality compares the target and the method.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            // Bindings are cleared before the model is disposed so that no control reads from a
            // disposed source. The field is then nulled.
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }
        /// <summary>
        /// Ignores the sender and the event args; every notification triggers a full rebuild.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }

        private void SetDataBinding()
        {
            // Clearing first makes the rebuild repeatable. Without it, each DataBindingChanged
            // would add a second set of bindings to the same controls.
            WindowsHelper.ClearDataBinding(this);

            WindowsHelper.AddDataBinding(txtID, _pmodel, "Text", "AuditJournalId");
            WindowsHelper.AddDataBinding(txtName, _pmodel, "Text", "PlanName");
            WindowsHelper.AddDataBinding(txtSchedule, _pmodel, "Text", "Schedule");

            // The format is set before the binding so that the first value already shows in the
            // application's short date format.
            dtpBookStkDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtpBookStkDate, _pmodel, "Value", "BookStockDate", true);
            
            dtpAuditStrdate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            // The start and end dates pass DataSourceUpdateMode.OnPropertyChanged, so the model
            // receives each change as it is made rather than on validation. The book stock date
            // keeps the helper's default mode.
            WindowsHelper.AddDataBinding(dtpAuditStrdate, _pmodel, "Value", "AuditStartDate", true,DataSourceUpdateMode.OnPropertyChanged);
            
            dtpAuditEndDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtpAuditEndDate, _pmodel, "Value", "AuditEndDate", true, DataSourceUpdateMode.OnPropertyChanged);

            WindowsHelper.AddDataBinding(txtRemarks, _pmodel, "Text", "Remarks");
            WindowsHelper.AddDataBinding(lblstockPostingStatus, _pmodel, "Text", "StockPostingStatusText");

            WindowsHelper.AddDataBinding(txtJournalName, _pmodel, "Text", "JournalName");
            WindowsHelper.AddDataBinding(chkPostStock, _pmodel, "Checked", "PostStock");
            WindowsHelper.AddDataBinding(txtAssortmentCriteria, _pmodel, "Text", "AssortmentCriteria");
            // The pivot grid gets the model's List directly, which replaces the typed
            // BindingSource assigned during layout. The assortment grid binds with an empty data
            // member.
            pvcAuditJournalItem.DataSource = _pmodel.List;
            flexAssortments.SetDataBinding(_pmodel.JournalAssortments, "");
            
            // SaveEnabled also drives the editable fields below, so a journal that cannot be saved
            // becomes read-only through one model flag.
            WindowsHelper.AddDataBinding(btnOk, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnActivate, _pmodel, "Enabled", "ActivateEnabled");

            WindowsHelper.AddDataBinding(txtJournalName, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(dtpAuditStrdate, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(dtpAuditEndDate, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(lnkConstructJournalName, _pmodel, "Enabled", "SaveEnabled");
            // One flag controls both labels so the posting-status sentence and its value appear
            // and disappear together.
            WindowsHelper.AddDataBinding(lblstockPostingStatus, _pmodel, "Visible", "StockPostingStatusStatementVisible");
            WindowsHelper.AddDataBinding(lblStockPostingStatusStatement, _pmodel, "Visible", "StockPostingStatusStatementVisible");
            WindowsHelper.AddDataBinding(chkPostStock, _pmodel, "Enabled", "PostStockEnabled");

            WindowsHelper.AddDataBinding(btnSelectAuditPlan, _pmodel, "Enabled", "AuditPlanEnabled");


            // Binds the view's own DisplayName, so the title the host shows follows the model.
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #endregion

        #region Override supreclass method

        public override bool IsDirty
        {
            // Delegates entirely to the model, which is the only holder of edit state.
            get { return _pmodel.IsDirty; }
        }
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();

        }

        /// <summary>
        /// A null action or an action other than New, Edit or View loads nothing. Edit and View
        /// both load through Get. They differ only in btnOK_Click, where a saved Edit session
        /// closes the view. A non-FilterCriteria ActionData makes the cast throw.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case VeldeBex.UserActions.New:
                        _pmodel.New();
                        break;
                    case VeldeBex.UserActions.Edit:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    case VeldeBex.UserActions.View:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                }
            }
        }

        protected override void Register_Regions()
        {

        }

        protected override void Unregister_Regions()
        {

        }

        protected override void Register_Actions()
        {

        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Routes Escape through btnClose so that it behaves exactly like clicking Cancel.
            if (e.KeyCode == Keys.Escape) btnClose.PerformClick();
        }


        #endregion

        #region events

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {   
                _pmodel.Save();

                // After saving, only an Edit session removes the view; a New session stays open on
                // the saved journal.
                if (_action.Action == UserActions.Edit) HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow. The bare throw
                // keeps the original stack trace. The same pattern guards every handler that calls
                // the model.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnPostInventory_Click(object sender, EventArgs e)
        {
            try
            {
                // Posting is entirely up to the model; the view only reports failures through the
                // policy.
                _pmodel.Post();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }


        private void btnActivate_Click(object sender, EventArgs e)
        {
            try
            {
                // The journal stays open after its activation, as after a save.
                _pmodel.Activate();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnSelectAuditPlan_Click(object sender, EventArgs e)
        {
            try
            {
                // The model performs the plan lookup; any new values reach the form through
                // bindings or a DataBindingChanged rebuild.
                _pmodel.LookupAuditPlan();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowAuditJournalVerify();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

       

       
        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void lnkConstructJournalName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The rebuilt name reaches txtJournalName through its Text binding to JournalName.
                _pmodel.ReconstructJournalName();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // Hands the pivot grid control itself to the model rather than its data.
                _pmodel.Preview(pvcAuditJournalItem);
            }

            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Disposes only the components container, which holds the binding source and the error
            // provider. The model is disposed separately on the closing path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three tabs: journal details, assortments and journal items. The pivot grid
        /// groups rows by stock point, division, section, department, barcode and item name, and
        /// shows book, physical and difference quantities plus MRP amounts as data fields.
        /// Difference grand totals appear in bold.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            label15 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            txtSchedule = new System.Windows.Forms.TextBox();
            dtpAuditEndDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            lblAuditEndDate = new System.Windows.Forms.Label();
            dtpAuditStrdate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            label1 = new System.Windows.Forms.Label();
            dtpBookStkDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            lblAuditStDate = new System.Windows.Forms.Label();
            btnSelectAuditPlan = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            lblSchedule = new System.Windows.Forms.Label();
            txtID = new System.Windows.Forms.TextBox();
            lblId = new System.Windows.Forms.Label();
            lbAuditPlan = new System.Windows.Forms.Label();
            txtName = new System.Windows.Forms.TextBox();
            btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnVerify = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnOk = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnPostInventory = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnActivate = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnSelectNumberingScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            dtpDocDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            btnTransferTo = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            label17 = new System.Windows.Forms.Label();
            txtTransferTo = new System.Windows.Forms.TextBox();
            btnTransferFrom = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            lblTransferFrom = new System.Windows.Forms.Label();
            txtTranferFrom = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            txtDocNo = new System.Windows.Forms.TextBox();
            txtStatus = new System.Windows.Forms.TextBox();
            label6 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            textBox2 = new System.Windows.Forms.TextBox();
            label11 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            tabctlSTF = new C1.Win.C1Command.C1DockingTab();
            c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            label8 = new System.Windows.Forms.Label();
            chkPostStock = new System.Windows.Forms.CheckBox();
            lblstockPostingStatus = new DevExpress.XtraEditors.LabelControl();
            lblStockPostingStatusStatement = new DevExpress.XtraEditors.LabelControl();
            lnkConstructJournalName = new System.Windows.Forms.LinkLabel();
            label7 = new System.Windows.Forms.Label();
            txtJournalName = new System.Windows.Forms.TextBox();
            txtRemarks = new System.Windows.Forms.TextBox();
            label14 = new System.Windows.Forms.Label();
            c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            txtAssortmentCriteria = new System.Windows.Forms.TextBox();
            flexAssortments = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            pvcAuditJournalItem = new DevExpress.XtraPivotGrid.PivotGridControl();
            auditJournalItemDataTableBindingSource = new System.Windows.Forms.BindingSource(components);
            fieldStockPointName1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldDivision1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldSection1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldDepartment1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldBarCode = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldItemName1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldBookQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldPhyQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldDiffQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldMRP1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldBookMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldPhyMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            fieldDiffMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            veldeBexDateTimeEdit1 = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
            btnPrintPreview = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(dtpAuditEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dtpAuditStrdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dtpBookStkDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dtpDocDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabctlSTF)).BeginInit();
            tabctlSTF.SuspendLayout();
            c1DockingTabPage1.SuspendLayout();
            c1DockingTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(flexAssortments)).BeginInit();
            c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pvcAuditJournalItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(auditJournalItemDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(veldeBexDateTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
            SuspendLayout();
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(18, 178);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(63, 13);
            label15.TabIndex = 112;
            label15.Text = "Audit dates:";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            groupBox1.BackColor = System.Drawing.Color.Linen;
            groupBox1.Location = new System.Drawing.Point(84, 182);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(468, 5);
            groupBox1.TabIndex = 113;
            groupBox1.TabStop = false;
            // 
            // txtSchedule
            // 
            txtSchedule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            txtSchedule.BackColor = System.Drawing.Color.White;
            txtSchedule.Enabled = false;
            txtSchedule.Location = new System.Drawing.Point(99, 116);
            txtSchedule.Name = "txtSchedule";
            txtSchedule.ReadOnly = true;
            txtSchedule.Size = new System.Drawing.Size(150, 20);
            txtSchedule.TabIndex = 4;
            // 
            // dtpAuditEndDate
            // 
            dtpAuditEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            dtpAuditEndDate.Calendar.DayNameLength = 1;
            dtpAuditEndDate.ErrorInfo.ShowErrorMessage = false;
            dtpAuditEndDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            dtpAuditEndDate.Location = new System.Drawing.Point(141, 252);
            dtpAuditEndDate.Name = "dtpAuditEndDate";
            validationProvider1.SetPerformValidation(dtpAuditEndDate, true);
            dtpAuditEndDate.Size = new System.Drawing.Size(150, 20);
            validationProvider1.SetSourcePropertyName(dtpAuditEndDate, "AuditEndDate");
            dtpAuditEndDate.TabIndex = 7;
            dtpAuditEndDate.Tag = null;
            dtpAuditEndDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            validationProvider1.SetValidatedProperty(dtpAuditEndDate, "Value");
            dtpAuditEndDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            dtpAuditEndDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditEndDate
            // 
            lblAuditEndDate.AutoSize = true;
            lblAuditEndDate.Location = new System.Drawing.Point(18, 256);
            lblAuditEndDate.Name = "lblAuditEndDate";
            lblAuditEndDate.Size = new System.Drawing.Size(79, 13);
            lblAuditEndDate.TabIndex = 37;
            lblAuditEndDate.Text = "Audit end date:";
            // 
            // dtpAuditStrdate
            // 
            dtpAuditStrdate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            dtpAuditStrdate.Calendar.DayNameLength = 1;
            dtpAuditStrdate.ErrorInfo.ShowErrorMessage = false;
            dtpAuditStrdate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            dtpAuditStrdate.Location = new System.Drawing.Point(141, 225);
            dtpAuditStrdate.Name = "dtpAuditStrdate";
            validationProvider1.SetPerformValidation(dtpAuditStrdate, true);
            dtpAuditStrdate.Size = new System.Drawing.Size(150, 20);
            validationProvider1.SetSourcePropertyName(dtpAuditStrdate, "AuditStartDate");
            dtpAuditStrdate.TabIndex = 6;
            dtpAuditStrdate.Tag = null;
            dtpAuditStrdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            validationProvider1.SetValidatedProperty(dtpAuditStrdate, "Value");
            dtpAuditStrdate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            dtpAuditStrdate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(18, 202);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(120, 13);
            label1.TabIndex = 36;
            label1.Text = "Stock will be posted on:";
            // 
            // dtpBookStkDate
            // 
            dtpBookStkDate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            dtpBookStkDate.Calendar.DayNameLength = 1;
            dtpBookStkDate.ErrorInfo.ShowErrorMessage = false;
            dtpBookStkDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            dtpBookStkDate.Location = new System.Drawing.Point(141, 198);
            dtpBookStkDate.Name = "dtpBookStkDate";
            dtpBookStkDate.Size = new System.Drawing.Size(150, 20);
            validationProvider1.SetSourcePropertyName(dtpBookStkDate, "");
            dtpBookStkDate.TabIndex = 5;
            dtpBookStkDate.Tag = null;
            dtpBookStkDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            validationProvider1.SetValidatedProperty(dtpBookStkDate, "");
            dtpBookStkDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            dtpBookStkDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditStDate
            // 
            lblAuditStDate.AutoSize = true;
            lblAuditStDate.Location = new System.Drawing.Point(18, 229);
            lblAuditStDate.Name = "lblAuditStDate";
            lblAuditStDate.Size = new System.Drawing.Size(81, 13);
            lblAuditStDate.TabIndex = 34;
            lblAuditStDate.Text = "Audit start date:";
            // 
            // btnSelectAuditPlan
            // 
            btnSelectAuditPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnSelectAuditPlan.Location = new System.Drawing.Point(452, 65);
            btnSelectAuditPlan.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            btnSelectAuditPlan.Name = "btnSelectAuditPlan";
            btnSelectAuditPlan.Size = new System.Drawing.Size(100, 23);
            btnSelectAuditPlan.TabIndex = 3;
            btnSelectAuditPlan.Text = "Select &Plan";
            btnSelectAuditPlan.UseVisualStyleBackColor = true;
            btnSelectAuditPlan.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnSelectAuditPlan.Click += new System.EventHandler(btnSelectAuditPlan_Click);
            // 
            // lblSchedule
            // 
            lblSchedule.AutoSize = true;
            lblSchedule.Location = new System.Drawing.Point(18, 120);
            lblSchedule.Name = "lblSchedule";
            lblSchedule.Size = new System.Drawing.Size(55, 13);
            lblSchedule.TabIndex = 31;
            lblSchedule.Text = "Schedule:";
            // 
            // txtID
            // 
            txtID.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            txtID.BackColor = System.Drawing.Color.White;
            txtID.Enabled = false;
            txtID.Location = new System.Drawing.Point(99, 14);
            txtID.Name = "txtID";
            txtID.ReadOnly = true;
            txtID.Size = new System.Drawing.Size(150, 20);
            txtID.TabIndex = 0;
            // 
            // lblId
            // 
            lblId.AutoSize = true;
            lblId.Location = new System.Drawing.Point(18, 18);
            lblId.Name = "lblId";
            lblId.Size = new System.Drawing.Size(21, 13);
            lblId.TabIndex = 30;
            lblId.Text = "ID:";
            // 
            // lbAuditPlan
            // 
            lbAuditPlan.AutoSize = true;
            lbAuditPlan.Location = new System.Drawing.Point(18, 70);
            lbAuditPlan.Name = "lbAuditPlan";
            lbAuditPlan.Size = new System.Drawing.Size(57, 13);
            lbAuditPlan.TabIndex = 26;
            lbAuditPlan.Text = "Audit plan:";
            // 
            // txtName
            // 
            txtName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            txtName.BackColor = System.Drawing.Color.White;
            txtName.Enabled = false;
            txtName.Location = new System.Drawing.Point(99, 66);
            txtName.Name = "txtName";
            txtName.ReadOnly = true;
            txtName.Size = new System.Drawing.Size(347, 20);
            txtName.TabIndex = 2;
            // 
            // btnClose
            // 
            btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnClose.Location = new System.Drawing.Point(478, 485);
            btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(100, 30);
            btnClose.TabIndex = 2;
            btnClose.Text = "&Cancel";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // btnVerify
            // 
            btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnVerify.Location = new System.Drawing.Point(8, 485);
            btnVerify.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnVerify.Name = "btnVerify";
            btnVerify.Size = new System.Drawing.Size(100, 30);
            btnVerify.TabIndex = 3;
            btnVerify.Text = "&Verify";
            btnVerify.UseVisualStyleBackColor = true;
            btnVerify.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnVerify.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnVerify.Click += new System.EventHandler(btnVerify_Click);
            // 
            // btnOk
            // 
            btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnOk.Location = new System.Drawing.Point(372, 485);
            btnOk.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(100, 30);
            btnOk.TabIndex = 1;
            btnOk.Text = "&OK";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnOk.Click += new System.EventHandler(btnOK_Click);
            // 
            // btnPostInventory
            // 
            btnPostInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnPostInventory.Location = new System.Drawing.Point(114, 485);
            btnPostInventory.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnPostInventory.Name = "btnPostInventory";
            btnPostInventory.Size = new System.Drawing.Size(100, 30);
            btnPostInventory.TabIndex = 4;
            btnPostInventory.Text = "&Post";
            btnPostInventory.UseVisualStyleBackColor = true;
            btnPostInventory.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            btnPostInventory.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnPostInventory.Click += new System.EventHandler(btnPostInventory_Click);
            // 
            // btnActivate
            // 
            btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnActivate.Location = new System.Drawing.Point(452, 113);
            btnActivate.Name = "btnActivate";
            btnActivate.Size = new System.Drawing.Size(100, 23);
            btnActivate.TabIndex = 5;
            btnActivate.Text = "Activate && Save";
            btnActivate.UseVisualStyleBackColor = true;
            btnActivate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnActivate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnActivate.Click += new System.EventHandler(btnActivate_Click);
            // 
            // btnSelectNumberingScheme
            // 
            btnSelectNumberingScheme.Location = new System.Drawing.Point(336, 42);
            btnSelectNumberingScheme.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            btnSelectNumberingScheme.Name = "btnSelectNumberingScheme";
            btnSelectNumberingScheme.Size = new System.Drawing.Size(100, 23);
            btnSelectNumberingScheme.TabIndex = 0;
            btnSelectNumberingScheme.Text = "&Select scheme";
            btnSelectNumberingScheme.UseVisualStyleBackColor = true;
            btnSelectNumberingScheme.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnSelectNumberingScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // dtpDocDate
            // 
            dtpDocDate.Calendar.DayNameLength = 1;
            dtpDocDate.ErrorInfo.ShowErrorMessage = false;
            dtpDocDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            dtpDocDate.Location = new System.Drawing.Point(130, 70);
            dtpDocDate.Name = "dtpDocDate";
            dtpDocDate.Size = new System.Drawing.Size(150, 20);
            dtpDocDate.TabIndex = 1;
            dtpDocDate.Tag = null;
            dtpDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            dtpDocDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            dtpDocDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // btnTransferTo
            // 
            btnTransferTo.Location = new System.Drawing.Point(436, 201);
            btnTransferTo.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            btnTransferTo.Name = "btnTransferTo";
            btnTransferTo.Size = new System.Drawing.Size(23, 23);
            btnTransferTo.TabIndex = 3;
            btnTransferTo.Text = "...";
            btnTransferTo.UseVisualStyleBackColor = true;
            btnTransferTo.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnTransferTo.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(15, 206);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(61, 13);
            label17.TabIndex = 117;
            label17.Text = "Transfer to:";
            // 
            // txtTransferTo
            // 
            txtTransferTo.BackColor = System.Drawing.Color.White;
            txtTransferTo.Enabled = false;
            txtTransferTo.Location = new System.Drawing.Point(130, 203);
            txtTransferTo.Name = "txtTransferTo";
            txtTransferTo.Size = new System.Drawing.Size(300, 20);
            txtTransferTo.TabIndex = 6;
            txtTransferTo.TabStop = false;
            // 
            // btnTransferFrom
            // 
            btnTransferFrom.Location = new System.Drawing.Point(436, 175);
            btnTransferFrom.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            btnTransferFrom.Name = "btnTransferFrom";
            btnTransferFrom.Size = new System.Drawing.Size(23, 23);
            btnTransferFrom.TabIndex = 2;
            btnTransferFrom.Text = "...";
            btnTransferFrom.UseVisualStyleBackColor = true;
            btnTransferFrom.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnTransferFrom.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // lblTransferFrom
            // 
            lblTransferFrom.AutoSize = true;
            lblTransferFrom.Location = new System.Drawing.Point(15, 180);
            lblTransferFrom.Name = "lblTransferFrom";
            lblTransferFrom.Size = new System.Drawing.Size(72, 13);
            lblTransferFrom.TabIndex = 114;
            lblTransferFrom.Text = "Transfer from:";
            // 
            // txtTranferFrom
            // 
            txtTranferFrom.BackColor = System.Drawing.Color.White;
            txtTranferFrom.Enabled = false;
            txtTranferFrom.Location = new System.Drawing.Point(130, 177);
            txtTranferFrom.Name = "txtTranferFrom";
            txtTranferFrom.Size = new System.Drawing.Size(300, 20);
            txtTranferFrom.TabIndex = 5;
            txtTranferFrom.TabStop = false;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(15, 147);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(69, 13);
            label2.TabIndex = 110;
            label2.Text = "Stock points:";
            // 
            // groupBox2
            // 
            groupBox2.Location = new System.Drawing.Point(95, 152);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(374, 4);
            groupBox2.TabIndex = 111;
            groupBox2.TabStop = false;
            // 
            // txtDocNo
            // 
            txtDocNo.BackColor = System.Drawing.Color.White;
            txtDocNo.Enabled = false;
            txtDocNo.Location = new System.Drawing.Point(130, 44);
            txtDocNo.Name = "txtDocNo";
            txtDocNo.Size = new System.Drawing.Size(200, 20);
            txtDocNo.TabIndex = 1;
            txtDocNo.TabStop = false;
            // 
            // txtStatus
            // 
            txtStatus.BackColor = System.Drawing.Color.White;
            txtStatus.Enabled = false;
            txtStatus.Location = new System.Drawing.Point(130, 96);
            txtStatus.Name = "txtStatus";
            txtStatus.Size = new System.Drawing.Size(150, 20);
            txtStatus.TabIndex = 4;
            txtStatus.TabStop = false;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(15, 99);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(40, 13);
            label6.TabIndex = 14;
            label6.Text = "Status:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(15, 47);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(97, 13);
            label3.TabIndex = 12;
            label3.Text = "Document number:";
            // 
            // textBox1
            // 
            textBox1.BackColor = System.Drawing.Color.White;
            textBox1.Enabled = false;
            textBox1.Location = new System.Drawing.Point(130, 18);
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(150, 20);
            textBox1.TabIndex = 0;
            textBox1.TabStop = false;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(15, 21);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(21, 13);
            label4.TabIndex = 0;
            label4.Text = "ID:";
            // 
            // textBox2
            // 
            textBox2.Location = new System.Drawing.Point(18, 306);
            textBox2.Multiline = true;
            textBox2.Name = "textBox2";
            textBox2.Size = new System.Drawing.Size(532, 98);
            textBox2.TabIndex = 4;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(15, 287);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(52, 13);
            label11.TabIndex = 9;
            label11.Text = "Remarks:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(15, 73);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(83, 13);
            label5.TabIndex = 2;
            label5.Text = "Document date:";
            // 
            // tabctlSTF
            // 
            tabctlSTF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            tabctlSTF.Controls.Add(c1DockingTabPage1);
            tabctlSTF.Controls.Add(c1DockingTabPage3);
            tabctlSTF.Controls.Add(c1DockingTabPage2);
            tabctlSTF.Location = new System.Drawing.Point(5, 5);
            tabctlSTF.Name = "tabctlSTF";
            tabctlSTF.Size = new System.Drawing.Size(576, 467);
            tabctlSTF.TabIndex = 0;
            tabctlSTF.TabsCanFocus = false;
            tabctlSTF.TabsSpacing = 0;
            tabctlSTF.TabStyle = (C1.Win.C1Command.TabStyleEnum)1;
            tabctlSTF.VisualStyle = (C1.Win.C1Command.VisualStyle)13;
            tabctlSTF.VisualStyleBase = (C1.Win.C1Command.VisualStyle)13;
            // 
            // c1DockingTabPage1
            // 
            c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            c1DockingTabPage1.Controls.Add(label8);
            c1DockingTabPage1.Controls.Add(chkPostStock);
            c1DockingTabPage1.Controls.Add(btnActivate);
            c1DockingTabPage1.Controls.Add(lblstockPostingStatus);
            c1DockingTabPage1.Controls.Add(lblStockPostingStatusStatement);
            c1DockingTabPage1.Controls.Add(lnkConstructJournalName);
            c1DockingTabPage1.Controls.Add(label7);
            c1DockingTabPage1.Controls.Add(txtJournalName);
            c1DockingTabPage1.Controls.Add(label15);
            c1DockingTabPage1.Controls.Add(txtRemarks);
            c1DockingTabPage1.Controls.Add(groupBox1);
            c1DockingTabPage1.Controls.Add(label14);
            c1DockingTabPage1.Controls.Add(txtSchedule);
            c1DockingTabPage1.Controls.Add(lblId);
            c1DockingTabPage1.Controls.Add(txtName);
            c1DockingTabPage1.Controls.Add(lbAuditPlan);
            c1DockingTabPage1.Controls.Add(txtID);
            c1DockingTabPage1.Controls.Add(dtpAuditEndDate);
            c1DockingTabPage1.Controls.Add(lblSchedule);
            c1DockingTabPage1.Controls.Add(lblAuditEndDate);
            c1DockingTabPage1.Controls.Add(btnSelectAuditPlan);
            c1DockingTabPage1.Controls.Add(dtpAuditStrdate);
            c1DockingTabPage1.Controls.Add(lblAuditStDate);
            c1DockingTabPage1.Controls.Add(label1);
            c1DockingTabPage1.Controls.Add(dtpBookStkDate);
            c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            c1DockingTabPage1.Name = "c1DockingTabPage1";
            c1DockingTabPage1.Padding = new System.Windows.Forms.Padding(15);
            c1DockingTabPage1.Size = new System.Drawing.Size(570, 438);
            c1DockingTabPage1.TabIndex = 0;
            c1DockingTabPage1.Text = "Journal ";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(18, 146);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(60, 13);
            label8.TabIndex = 120;
            label8.Text = "Post stock:";
            // 
            // chkPostStock
            // 
            chkPostStock.AutoSize = true;
            chkPostStock.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            chkPostStock.Location = new System.Drawing.Point(99, 145);
            chkPostStock.Name = "chkPostStock";
            chkPostStock.Size = new System.Drawing.Size(15, 14);
            chkPostStock.TabIndex = 119;
            chkPostStock.UseVisualStyleBackColor = true;
            // 
            // lblstockPostingStatus
            // 
            lblstockPostingStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblstockPostingStatus.Location = new System.Drawing.Point(246, 93);
            lblstockPostingStatus.Name = "lblstockPostingStatus";
            lblstockPostingStatus.Size = new System.Drawing.Size(20, 13);
            lblstockPostingStatus.TabIndex = 118;
            lblstockPostingStatus.Text = "OFF";
            // 
            // lblStockPostingStatusStatement
            // 
            lblStockPostingStatusStatement.Location = new System.Drawing.Point(99, 93);
            lblStockPostingStatusStatement.Name = "lblStockPostingStatusStatement";
            lblStockPostingStatusStatement.Size = new System.Drawing.Size(137, 13);
            lblStockPostingStatusStatement.TabIndex = 117;
            lblStockPostingStatusStatement.Text = "Stock posting  for this plan is";
            // 
            // lnkConstructJournalName
            // 
            lnkConstructJournalName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            lnkConstructJournalName.AutoSize = true;
            lnkConstructJournalName.Location = new System.Drawing.Point(295, 256);
            lnkConstructJournalName.Name = "lnkConstructJournalName";
            lnkConstructJournalName.Size = new System.Drawing.Size(134, 13);
            lnkConstructJournalName.TabIndex = 8;
            lnkConstructJournalName.TabStop = true;
            lnkConstructJournalName.Text = "Re-generate Journal Name";
            lnkConstructJournalName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lnkConstructJournalName_LinkClicked);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(18, 44);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(73, 13);
            label7.TabIndex = 115;
            label7.Text = "Journal name:";
            // 
            // txtJournalName
            // 
            txtJournalName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            txtJournalName.BackColor = System.Drawing.Color.White;
            txtJournalName.Location = new System.Drawing.Point(99, 40);
            txtJournalName.Name = "txtJournalName";
            validationProvider1.SetPerformValidation(txtJournalName, true);
            txtJournalName.Size = new System.Drawing.Size(453, 20);
            validationProvider1.SetSourcePropertyName(txtJournalName, "JournalName");
            txtJournalName.TabIndex = 1;
            // 
            // txtRemarks
            // 
            txtRemarks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            txtRemarks.Location = new System.Drawing.Point(18, 311);
            txtRemarks.Multiline = true;
            txtRemarks.Name = "txtRemarks";
            txtRemarks.Size = new System.Drawing.Size(534, 109);
            txtRemarks.TabIndex = 9;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(18, 292);
            label14.Margin = new System.Windows.Forms.Padding(3);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(52, 13);
            label14.TabIndex = 9;
            label14.Text = "Remarks:";
            // 
            // c1DockingTabPage3
            // 
            c1DockingTabPage3.BackColor = System.Drawing.Color.Linen;
            c1DockingTabPage3.Controls.Add(txtAssortmentCriteria);
            c1DockingTabPage3.Controls.Add(flexAssortments);
            c1DockingTabPage3.Location = new System.Drawing.Point(2, 25);
            c1DockingTabPage3.Name = "c1DockingTabPage3";
            c1DockingTabPage3.Padding = new System.Windows.Forms.Padding(15);
            c1DockingTabPage3.Size = new System.Drawing.Size(570, 438);
            c1DockingTabPage3.TabIndex = 0;
            c1DockingTabPage3.Text = "Assortments";
            // 
            // txtAssortmentCriteria
            // 
            txtAssortmentCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            txtAssortmentCriteria.BackColor = System.Drawing.Color.White;
            txtAssortmentCriteria.Enabled = false;
            txtAssortmentCriteria.Location = new System.Drawing.Point(18, 335);
            txtAssortmentCriteria.Multiline = true;
            txtAssortmentCriteria.Name = "txtAssortmentCriteria";
            txtAssortmentCriteria.Size = new System.Drawing.Size(534, 85);
            txtAssortmentCriteria.TabIndex = 1;
            // 
            // flexAssortments
            // 
            flexAssortments.AllowEditing = false;
            flexAssortments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            flexAssortments.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            flexAssortments.ColumnInfo = "8,1,0,0,0,85,Columns:";
            flexAssortments.DoubleClickActionButton = null;
            flexAssortments.Location = new System.Drawing.Point(18, 18);
            flexAssortments.Name = "flexAssortments";
            flexAssortments.Rows.DefaultSize = 17;
            flexAssortments.Size = new System.Drawing.Size(534, 311);
            flexAssortments.TabIndex = 0;
            // 
            // c1DockingTabPage2
            // 
            c1DockingTabPage2.BackColor = System.Drawing.Color.Linen;
            c1DockingTabPage2.Controls.Add(pvcAuditJournalItem);
            c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            c1DockingTabPage2.Name = "c1DockingTabPage2";
            c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            c1DockingTabPage2.Size = new System.Drawing.Size(570, 438);
            c1DockingTabPage2.TabIndex = 2;
            c1DockingTabPage2.Text = "Journal Items";
            // 
            // pvcAuditJournalItem
            // 
            pvcAuditJournalItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            pvcAuditJournalItem.DataSource = auditJournalItemDataTableBindingSource;
            pvcAuditJournalItem.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
                fieldStockPointName1,
                fieldDivision1,
                fieldSection1,
                fieldDepartment1,
                fieldBarCode,
                fieldItemName1,
                fieldBookQty1,
                fieldPhyQty1,
                fieldDiffQty1,
                fieldMRP1,
                fieldBookMRPAmt1,
                fieldPhyMRPAmt1,
                fieldDiffMRPAmt1});
            pvcAuditJournalItem.Location = new System.Drawing.Point(18, 18);
            pvcAuditJournalItem.Name = "pvcAuditJournalItem";
            pvcAuditJournalItem.OptionsBehavior.HorizontalScrolling = DevExpress.XtraPivotGrid.PivotGridScrolling.Control;
            pvcAuditJournalItem.OptionsCustomization.AllowCustomizationForm = false;
            pvcAuditJournalItem.OptionsCustomization.AllowEdit = false;
            pvcAuditJournalItem.OptionsCustomization.AllowExpandOnDoubleClick = false;
            pvcAuditJournalItem.OptionsCustomization.AllowHideFields = DevExpress.XtraPivotGrid.AllowHideFieldsType.Never;
            pvcAuditJournalItem.OptionsCustomization.AllowPrefilter = false;
            pvcAuditJournalItem.OptionsView.ShowColumnGrandTotalHeader = false;
            pvcAuditJournalItem.OptionsView.ShowColumnGrandTotals = false;
            pvcAuditJournalItem.OptionsView.ShowColumnHeaders = false;
            pvcAuditJournalItem.OptionsView.ShowDataHeaders = false;
            pvcAuditJournalItem.Size = new System.Drawing.Size(534, 402);
            pvcAuditJournalItem.TabIndex = 198;
            // 
            // auditJournalItemDataTableBindingSource
            // 
            auditJournalItemDataTableBindingSource.DataSource = typeof(NPOS.Types.StockAudit.StockAuditCollection.AuditJournalItemDataTable);
            // 
            // fieldStockPointName1
            // 
            fieldStockPointName1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            fieldStockPointName1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            fieldStockPointName1.AreaIndex = 0;
            fieldStockPointName1.Caption = "Stock Point Name";
            fieldStockPointName1.FieldName = "StockPointName";
            fieldStockPointName1.Name = "fieldStockPointName1";
            // 
            // fieldDivision1
            // 
            fieldDivision1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            fieldDivision1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            fieldDivision1.AreaIndex = 1;
            fieldDivision1.Caption = "Division";
            fieldDivision1.FieldName = "Division";
            fieldDivision1.Name = "fieldDivision1";
            // 
            // fieldSection1
            // 
            fieldSection1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            fieldSection1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            fieldSection1.AreaIndex = 2;
            fieldSection1.Caption = "Section";
            fieldSection1.FieldName = "Section";
            fieldSection1.Name = "fieldSection1";
            // 
            // fieldDepartment1
            // 
            fieldDepartment1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            fieldDepartment1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            fieldDepartment1.AreaIndex = 3;
            fieldDepartment1.Caption = "Department";
            fieldDepartment1.FieldName = "Department";
            fieldDepartment1.Name = "fieldDepartment1";
            // 
            // fieldBarCode
            // 
            fieldBarCode.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            fieldBarCode.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            fieldBarCode.AreaIndex = 4;
            fieldBarCode.Caption = "Barcode";
            fieldBarCode.FieldName = "BarCode";
            fieldBarCode.Name = "fieldBarCode";
            // 
            // fieldItemName1
            // 
            fieldItemName1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            fieldItemName1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            fieldItemName1.AreaIndex = 5;
            fieldItemName1.Caption = "Item Name";
            fieldItemName1.FieldName = "ItemName";
            fieldItemName1.Name = "fieldItemName1";
            // 
            // fieldBookQty1
            // 
            fieldBookQty1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            fieldBookQty1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            fieldBookQty1.AreaIndex = 0;
            fieldBookQty1.Caption = "Book Qty.";
            fieldBookQty1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            fieldBookQty1.FieldName = "BookQty";
            fieldBookQty1.Name = "fieldBookQty1";
            // 
            // fieldPhyQty1
            // 
            fieldPhyQty1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            fieldPhyQty1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            fieldPhyQty1.AreaIndex = 1;
            fieldPhyQty1.Caption = "Physical Qty.";
            fieldPhyQty1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            fieldPhyQty1.FieldName = "PhyQty";
            fieldPhyQty1.Name = "fieldPhyQty1";
            // 
            // fieldDiffQty1
            // 
            fieldDiffQty1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            fieldDiffQty1.Appearance.CellGrandTotal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            fieldDiffQty1.Appearance.CellGrandTotal.Options.UseFont = true;
            fieldDiffQty1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            fieldDiffQty1.AreaIndex = 2;
            fieldDiffQty1.Caption = "Difference Qty.";
            fieldDiffQty1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            fieldDiffQty1.FieldName = "DiffQty";
            fieldDiffQty1.Name = "fieldDiffQty1";
            // 
            // fieldMRP1
            // 
            fieldMRP1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            fieldMRP1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            fieldMRP1.AreaIndex = 3;
            fieldMRP1.Caption = "MRP";
            fieldMRP1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            fieldMRP1.FieldName = "MRP";
            fieldMRP1.Name = "fieldMRP1";
            // 
            // fieldBookMRPAmt1
            // 
            fieldBookMRPAmt1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            fieldBookMRPAmt1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            fieldBookMRPAmt1.AreaIndex = 4;
            fieldBookMRPAmt1.Caption = "Book MRP Amt.";
            fieldBookMRPAmt1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            fieldBookMRPAmt1.FieldName = "BookMRPAmt";
            fieldBookMRPAmt1.Name = "fieldBookMRPAmt1";
            // 
            // fieldPhyMRPAmt1
            // 
            fieldPhyMRPAmt1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            fieldPhyMRPAmt1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            fieldPhyMRPAmt1.AreaIndex = 5;
            fieldPhyMRPAmt1.Caption = "Physical MRP Amt.";
            fieldPhyMRPAmt1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            fieldPhyMRPAmt1.FieldName = "PhyMRPAmt";
            fieldPhyMRPAmt1.Name = "fieldPhyMRPAmt1";
            // 
            // fieldDiffMRPAmt1
            // 
            fieldDiffMRPAmt1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            fieldDiffMRPAmt1.Appearance.CellGrandTotal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            fieldDiffMRPAmt1.Appearance.CellGrandTotal.Options.UseFont = true;
            fieldDiffMRPAmt1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            fieldDiffMRPAmt1.AreaIndex = 6;
            fieldDiffMRPAmt1.Caption = "Difference MRP Amt.";
            fieldDiffMRPAmt1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            fieldDiffMRPAmt1.FieldName = "DiffMRPAmt";
            fieldDiffMRPAmt1.Name = "fieldDiffMRPAmt1";
            // 
            // veldeBexDateTimeEdit1
            // 
            veldeBexDateTimeEdit1.Calendar.DayNameLength = 1;
            veldeBexDateTimeEdit1.ErrorInfo.ShowErrorMessage = false;
            veldeBexDateTimeEdit1.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            veldeBexDateTimeEdit1.Location = new System.Drawing.Point(130, 70);
            veldeBexDateTimeEdit1.Name = "veldeBexDateTimeEdit1";
            veldeBexDateTimeEdit1.Size = new System.Drawing.Size(150, 20);
            veldeBexDateTimeEdit1.TabIndex = 1;
            veldeBexDateTimeEdit1.Tag = null;
            veldeBexDateTimeEdit1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            veldeBexDateTimeEdit1.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            veldeBexDateTimeEdit1.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // validationProvider1
            // 
            validationProvider1.ErrorProvider = errorProvider1;
            validationProvider1.RulesetName = "";
            validationProvider1.SourceTypeName = "IXLEDEX.StockAudit.UI.WinForm.Presentation.AuditJournalPresentation, IXLEDEX.StockAudit.UI.WinForm";
            // 
            // errorProvider1
            // 
            errorProvider1.ContainerControl = this;
            // 
            // btnPrintPreview
            // 
            btnPrintPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnPrintPreview.Location = new System.Drawing.Point(220, 485);
            btnPrintPreview.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnPrintPreview.Name = "btnPrintPreview";
            btnPrintPreview.Size = new System.Drawing.Size(100, 30);
            btnPrintPreview.TabIndex = 5;
            btnPrintPreview.Text = "&Print Preview";
            btnPrintPreview.UseVisualStyleBackColor = true;
            btnPrintPreview.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnPrintPreview.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnPrintPreview.Click += new System.EventHandler(btnPrintPreview_Click);
            // 
            // AuditJournalUI
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(btnPrintPreview);
            Controls.Add(tabctlSTF);
            Controls.Add(btnPostInventory);
            Controls.Add(btnOk);
            Controls.Add(btnClose);
            Controls.Add(btnVerify);
            Name = "AuditJournalUI";
            Padding = new System.Windows.Forms.Padding(5);
            Size = new System.Drawing.Size(586, 526);
            ((System.ComponentModel.ISupportInitialize)(dtpAuditEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dtpAuditStrdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dtpBookStkDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dtpDocDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tabctlSTF)).EndInit();
            tabctlSTF.ResumeLayout(false);
            c1DockingTabPage1.ResumeLayout(false);
            c1DockingTabPage1.PerformLayout();
            c1DockingTabPage3.ResumeLayout(false);
            c1DockingTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(flexAssortments)).EndInit();
            c1DockingTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pvcAuditJournalItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(auditJournalItemDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(veldeBexDateTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblSchedule;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lblId;
        private System.Windows.Forms.Label lbAuditPlan;
        private System.Windows.Forms.TextBox txtName;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectAuditPlan;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpBookStkDate;
        private System.Windows.Forms.Label lblAuditStDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpAuditStrdate;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpAuditEndDate;
        private System.Windows.Forms.Label lblAuditEndDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnVerify;
        private System.Windows.Forms.TextBox txtSchedule;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOk;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPostInventory;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnActivate;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectNumberingScheme;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpDocDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTransferTo;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtTransferTo;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTransferFrom;
        private System.Windows.Forms.Label lblTransferFrom;
        private System.Windows.Forms.TextBox txtTranferFrom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtDocNo;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label5;
        private C1.Win.C1Command.C1DockingTab tabctlSTF;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private System.Windows.Forms.TextBox txtRemarks;
        private System.Windows.Forms.Label label14;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit veldeBexDateTimeEdit1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtJournalName;
        /// <summary>
        /// Checks the Value or Text of txtJournalName, dtpAuditStrdate and dtpAuditEndDate against
        /// rules for JournalName, AuditStartDate and AuditEndDate on the presentation model type.
        /// It uses an empty rule set name and shows failures through errorProvider1.
        /// </summary>
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// Its columns are fixed at layout: hiding fields, editing, prefilters and the
        /// customization form are all disabled, and column headers and totals are not shown.
        /// </summary>
        private DevExpress.XtraPivotGrid.PivotGridControl pvcAuditJournalItem;
        private System.Windows.Forms.BindingSource auditJournalItemDataTableBindingSource;
        private DevExpress.XtraPivotGrid.PivotGridField fieldStockPointName1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDivision1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldSection1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDepartment1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemName1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBookQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldPhyQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDiffQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldMRP1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBookMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldPhyMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDiffMRPAmt1;
        private System.Windows.Forms.LinkLabel lnkConstructJournalName;
        private DevExpress.XtraEditors.LabelControl lblstockPostingStatus;
        private DevExpress.XtraEditors.LabelControl lblStockPostingStatusStatement;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBarCode;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPrintPreview;
        private System.Windows.Forms.CheckBox chkPostStock;
        private System.Windows.Forms.Label label8;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        private System.Windows.Forms.TextBox txtAssortmentCriteria;
        /// <summary>
        /// Read-only grid (AllowEditing is false) over the model's JournalAssortments. It sits
        /// above txtAssortmentCriteria, which is disabled and only shows the criteria.
        /// </summary>
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexAssortments;
    }
}
