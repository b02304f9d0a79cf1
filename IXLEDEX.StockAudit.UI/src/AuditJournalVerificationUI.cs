/*
 * Shows an audit journal verification as a view part: a plan name, three dates, and a pivot grid
 * of item rows with book, physical and difference quantities and amounts, all in disabled,
 * read-only controls. The constructor keeps the presentation model and subscribes to its
 * DataBindingChanged event. Each time that event fires, every binding is cleared and rebuilt from
 * the model. Closing the view unsubscribes, clears bindings, disposes the model and sets it to
 * null. Buttons close the view or hand the pivot grid to the model for print preview.
 */
using System;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.StockAudit.UI.Presentation;
using C1.Win.C1FlexGrid;
using NPOS.Types.StockAudit;
using DevExpress.XtraPivotGrid;
using System.Windows.Forms;

namespace IXLEDEX.StockAudit.UI
{
    public class AuditJournalVerificationUI : ViewPart
    {
        /// <summary>
        /// Owned by this view: it is disposed and nulled in UnbindFromPresentationModel, so
        /// IsDirty, SetDataBinding and ViewPart_Showing expect to run before the view closes.
        /// </summary>
        private AuditJournalVerificationPresentation _pmodel;

        private UserAction _action;

        /// <summary>
        /// Set to the model's List when the view is shown.
        /// </summary>
        private BindingSource _AuditJournalVerificationList;

        private int _auditJournalId;

        /// <summary>
        /// InitializeComponent must run first so the controls exist. Only the event subscription
        /// happens here; no model bindings exist until the model raises DataBindingChanged.
        /// </summary>
        public AuditJournalVerificationUI(AuditJournalVerificationPresentation pmodel, int auditJournalId)
        {
            InitializeComponent();
            _auditJournalId = auditJournalId;
            _pmodel = pmodel;
            SupportsSizing = true;
            BindToPresentationModel();
        }

        #region "Private Methods"

        private void BindToPresentationModel()
        {
            // With no model the view keeps the designer's empty, type-only binding source.
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        /// <summary>
        /// Unsubscribing first stops further events from reaching SetDataBinding. Bindings are
        /// cleared before disposal so controls stop reading from the model. A second call finds the
        /// field null and returns.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }


        /// <summary>
        /// Clearing first lets the model raise the event many times without adding a second binding
        /// to the same control property, which WinForms rejects. The grid's designer binding source
        /// is replaced by the model's List. Each date's CustomFormat is set before its Value is
        /// bound, so dates show in the application's short date format.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            this.pvcAuditJournalVerification.DataSource = _pmodel.List;
            WindowsHelper.AddDataBinding(txtName, _pmodel, "Text", "PlanName");
            this.dtpBookStkDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtpBookStkDate, _pmodel, "Value", "BookStockDate", true);
            this.dtpAuditStrdate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtpAuditStrdate, _pmodel, "Value", "AuditStartDate", true);
            this.dtpAuditEndDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtpAuditEndDate, _pmodel, "Value", "AuditEndDate", true);
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #endregion

        #region "Properties"
        /// <summary>
        /// Reads the model directly. It is valid only while the model is bound, because
        /// ViewPart_Closing leaves the field null.
        /// </summary>
        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }
        #endregion

        #region "Event Handlers"
        protected override void ViewPart_Showing()
        {
            _AuditJournalVerificationList = _pmodel.List;
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        /// <summary>
        /// This view registers no regions, actions or key handling; these overrides are
        /// intentionally empty.
        /// </summary>
        protected override void Register_Regions()
        {

        }

        protected override void Unregister_Regions()
        {

        }

        protected override void Register_Actions()
        {
        }

        public override void ProcessParentKeyDownEvent(object sender, System.Windows.Forms.KeyEventArgs e)
        {

        }
        #endregion

        #region "Other Event handler"
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        /// <summary>
        /// Removes this view from its host region under its registered name; ViewPart_Closing then
        /// releases the model.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName, true);
        }

        private void AdvancedBindableFlex_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
        }

        /// <summary>
        /// ModifierKeys must equal Shift exactly, so Shift+Ctrl with a right click does nothing.
        /// The raw viewer is modal and is disposed once it closes.
        /// </summary>
        private void veldeBexPanel2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift)
            {
                // Shift + Right Click
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    var vf = new RawDataViewer(pvcAuditJournalVerification.DataSource);
                    vf.ShowDialog();
                    vf.Dispose();
                    vf = null;
                }
             }
        }
        
        /// <summary>
        /// Preview receives the pivot grid itself, so its current layout and expanded state reach
        /// the model.
        /// </summary>
        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Preview(pvcAuditJournalVerification);
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow; the bare throw
                // keeps the original stack trace. Otherwise the exception ends here.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        #endregion

        #region " Windows Form Designer generated code "

        /// <summary>
        /// Only the designer's components container is disposed here; the model is released on
        /// closing, not on disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                {
                    components.Dispose();
                }
            base.Dispose(disposing);
        }

        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lbAuditPlan;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpBookStkDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpAuditEndDate;
        private System.Windows.Forms.Label lblAuditEndDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpAuditStrdate;
        private System.Windows.Forms.Label lblAuditStDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private DevExpress.XtraPivotGrid.PivotGridControl pvcAuditJournalVerification;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPrintPreview;
        private System.Windows.Forms.BindingSource auditVerificationItemDataTableBindingSource;
        /// <summary>
        /// Five fields form nested row groups, from stock point down to item name. Seven numeric
        /// fields fill the data area, and the two difference fields show bold grand totals. All
        /// other fields sit in the column area with Visible false, so they stay out of the grid
        /// until shown.
        /// </summary>
        private DevExpress.XtraPivotGrid.PivotGridField fieldStockPointName1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDivision1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldSection1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDepartment1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemName1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldMRP1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBookQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldPhyQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDiffQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBookMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldPhyMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDiffMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldArticleName;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBarcode;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBookRSPAmt;
        private DevExpress.XtraPivotGrid.PivotGridField fieldCat1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldCat2;
        private DevExpress.XtraPivotGrid.PivotGridField fieldCat3;
        private DevExpress.XtraPivotGrid.PivotGridField fieldCat4;
        private DevExpress.XtraPivotGrid.PivotGridField fieldCat5;
        private DevExpress.XtraPivotGrid.PivotGridField fieldCat6;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDepartmentAlias;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDiffRSPAmt;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDivisionAlias;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemDesc1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemDesc2;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemDesc3;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemDesc4;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemDesc5;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemDesc6;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemId;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemNum1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemNum2;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemNum3;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemShortName;
        private DevExpress.XtraPivotGrid.PivotGridField fieldLRP;
        private DevExpress.XtraPivotGrid.PivotGridField fieldPhyRSPAmt;
        private DevExpress.XtraPivotGrid.PivotGridField fieldRSP;
        private DevExpress.XtraPivotGrid.PivotGridField fieldSectionAlias;
        private DevExpress.XtraPivotGrid.PivotGridField fieldStockPointId;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer layout. The grid starts bound to a binding source typed by
        /// AuditVerificationItemDataTable so its field names resolve before any data exists. Column
        /// headers and column grand totals are hidden, and double-click expand is off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.veldeBexPanel2 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.pvcAuditJournalVerification = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.auditVerificationItemDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.fieldStockPointName1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDivision1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldSection1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDepartment1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemName1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBookQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldPhyQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDiffQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldMRP1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBookMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldPhyMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDiffMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldArticleName = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBarcode = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBookRSPAmt = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldCat1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldCat2 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldCat3 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldCat4 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldCat5 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldCat6 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDepartmentAlias = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDiffRSPAmt = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDivisionAlias = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemDesc1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemDesc2 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemDesc3 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemDesc4 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemDesc5 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemDesc6 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemId = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemNum1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemNum2 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemNum3 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemShortName = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldLRP = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldPhyRSPAmt = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldRSP = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldSectionAlias = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldStockPointId = new DevExpress.XtraPivotGrid.PivotGridField();
            this.dtpAuditEndDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.lblAuditEndDate = new System.Windows.Forms.Label();
            this.dtpAuditStrdate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.lblAuditStDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpBookStkDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lbAuditPlan = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPrintPreview = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pvcAuditJournalVerification)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.auditVerificationItemDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditStrdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBookStkDate)).BeginInit();
            this.SuspendLayout();
            // 
            // veldeBexPanel2
            // 
            this.veldeBexPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.veldeBexPanel2.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel2.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel2.Controls.Add(this.pvcAuditJournalVerification);
            this.veldeBexPanel2.Controls.Add(this.dtpAuditEndDate);
            this.veldeBexPanel2.Controls.Add(this.lblAuditEndDate);
            this.veldeBexPanel2.Controls.Add(this.dtpAuditStrdate);
            this.veldeBexPanel2.Controls.Add(this.lblAuditStDate);
            this.veldeBexPanel2.Controls.Add(this.label1);
            this.veldeBexPanel2.Controls.Add(this.dtpBookStkDate);
            this.veldeBexPanel2.Controls.Add(this.txtName);
            this.veldeBexPanel2.Controls.Add(this.lbAuditPlan);
            this.veldeBexPanel2.Controls.Add(this.label9);
            this.veldeBexPanel2.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel2.Name = "veldeBexPanel2";
            this.veldeBexPanel2.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel2.Size = new System.Drawing.Size(874, 574);
            this.veldeBexPanel2.TabIndex = 4;
            this.veldeBexPanel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.veldeBexPanel2_MouseDown);
            // 
            // pvcAuditJournalVerification
            // 
            this.pvcAuditJournalVerification.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pvcAuditJournalVerification.DataSource = this.auditVerificationItemDataTableBindingSource;
            this.pvcAuditJournalVerification.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
            this.fieldStockPointName1,
            this.fieldDivision1,
            this.fieldSection1,
            this.fieldDepartment1,
            this.fieldItemName1,
            this.fieldBookQty1,
            this.fieldPhyQty1,
            this.fieldDiffQty1,
            this.fieldMRP1,
            this.fieldBookMRPAmt1,
            this.fieldPhyMRPAmt1,
            this.fieldDiffMRPAmt1,
            this.fieldArticleName,
            this.fieldBarcode,
            this.fieldBookRSPAmt,
            this.fieldCat1,
            this.fieldCat2,
            this.fieldCat3,
            this.fieldCat4,
            this.fieldCat5,
            this.fieldCat6,
            this.fieldDepartmentAlias,
            this.fieldDiffRSPAmt,
            this.fieldDivisionAlias,
            this.fieldItemDesc1,
            this.fieldItemDesc2,
            this.fieldItemDesc3,
            this.fieldItemDesc4,
            this.fieldItemDesc5,
            this.fieldItemDesc6,
            this.fieldItemId,
            this.fieldItemNum1,
            this.fieldItemNum2,
            this.fieldItemNum3,
            this.fieldItemShortName,
            this.fieldLRP,
            this.fieldPhyRSPAmt,
            this.fieldRSP,
            this.fieldSectionAlias,
            this.fieldStockPointId});
            this.pvcAuditJournalVerification.Location = new System.Drawing.Point(18, 128);
            this.pvcAuditJournalVerification.Name = "pvcAuditJournalVerification";
            this.pvcAuditJournalVerification.OptionsBehavior.HorizontalScrolling = DevExpress.XtraPivotGrid.PivotGridScrolling.Control;
            this.pvcAuditJournalVerification.OptionsCustomization.AllowExpandOnDoubleClick = false;
            this.pvcAuditJournalVerification.OptionsCustomization.CustomizationFormStyle = DevExpress.XtraPivotGrid.Customization.CustomizationFormStyle.Excel2007;
            this.pvcAuditJournalVerification.OptionsView.ShowColumnGrandTotalHeader = false;
            this.pvcAuditJournalVerification.OptionsView.ShowColumnGrandTotals = false;
            this.pvcAuditJournalVerification.OptionsView.ShowColumnHeaders = false;
            this.pvcAuditJournalVerification.Size = new System.Drawing.Size(838, 428);
            this.pvcAuditJournalVerification.TabIndex = 197;
            this.auditVerificationItemDataTableBindingSource.DataSource = typeof(NPOS.Types.StockAudit.StockAuditCollection.AuditVerificationItemDataTable);
            // 
            // fieldStockPointName1
            // 
            this.fieldStockPointName1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldStockPointName1.AreaIndex = 0;
            this.fieldStockPointName1.Caption = "Stock Point Name";
            this.fieldStockPointName1.FieldName = "StockPointName";
            this.fieldStockPointName1.Name = "fieldStockPointName1";
            this.fieldStockPointName1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldStockPointName1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldDivision1
            // 
            this.fieldDivision1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldDivision1.AreaIndex = 1;
            this.fieldDivision1.Caption = "Division";
            this.fieldDivision1.FieldName = "Division";
            this.fieldDivision1.Name = "fieldDivision1";
            this.fieldDivision1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldDivision1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldSection1
            // 
            this.fieldSection1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldSection1.AreaIndex = 2;
            this.fieldSection1.Caption = "Section";
            this.fieldSection1.FieldName = "Section";
            this.fieldSection1.Name = "fieldSection1";
            this.fieldSection1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldSection1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldDepartment1
            // 
            this.fieldDepartment1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldDepartment1.AreaIndex = 3;
            this.fieldDepartment1.Caption = "Department";
            this.fieldDepartment1.FieldName = "Department";
            this.fieldDepartment1.Name = "fieldDepartment1";
            this.fieldDepartment1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldDepartment1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldItemName1
            // 
            this.fieldItemName1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldItemName1.AreaIndex = 4;
            this.fieldItemName1.Caption = "Item Name";
            this.fieldItemName1.FieldName = "ItemName";
            this.fieldItemName1.Name = "fieldItemName1";
            this.fieldItemName1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldItemName1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldBookQty1
            // 
            this.fieldBookQty1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldBookQty1.AreaIndex = 0;
            this.fieldBookQty1.Caption = "Book Qty.";
            this.fieldBookQty1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldBookQty1.FieldName = "BookQty";
            this.fieldBookQty1.Name = "fieldBookQty1";
            this.fieldBookQty1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldBookQty1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldPhyQty1
            // 
            this.fieldPhyQty1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldPhyQty1.AreaIndex = 1;
            this.fieldPhyQty1.Caption = "Physical Qty.";
            this.fieldPhyQty1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldPhyQty1.FieldName = "PhyQty";
            this.fieldPhyQty1.Name = "fieldPhyQty1";
            this.fieldPhyQty1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldPhyQty1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldDiffQty1
            // 
            this.fieldDiffQty1.Appearance.CellGrandTotal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.fieldDiffQty1.Appearance.CellGrandTotal.Options.UseFont = true;
            this.fieldDiffQty1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldDiffQty1.AreaIndex = 2;
            this.fieldDiffQty1.Caption = "Difference Qty.";
            this.fieldDiffQty1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldDiffQty1.FieldName = "DiffQty";
            this.fieldDiffQty1.Name = "fieldDiffQty1";
            this.fieldDiffQty1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldDiffQty1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldMRP1
            // 
            this.fieldMRP1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldMRP1.AreaIndex = 3;
            this.fieldMRP1.Caption = "MRP";
            this.fieldMRP1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldMRP1.FieldName = "MRP";
            this.fieldMRP1.Name = "fieldMRP1";
            this.fieldMRP1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldMRP1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldBookMRPAmt1
            // 
            this.fieldBookMRPAmt1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldBookMRPAmt1.AreaIndex = 4;
            this.fieldBookMRPAmt1.Caption = "Book MRP Amt.";
            this.fieldBookMRPAmt1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldBookMRPAmt1.FieldName = "BookMRPAmt";
            this.fieldBookMRPAmt1.Name = "fieldBookMRPAmt1";
            this.fieldBookMRPAmt1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldBookMRPAmt1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldPhyMRPAmt1
            // 
            this.fieldPhyMRPAmt1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldPhyMRPAmt1.AreaIndex = 5;
            this.fieldPhyMRPAmt1.Caption = "Physical MRP Amt.";
            this.fieldPhyMRPAmt1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldPhyMRPAmt1.FieldName = "PhyMRPAmt";
            this.fieldPhyMRPAmt1.Name = "fieldPhyMRPAmt1";
            this.fieldPhyMRPAmt1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldPhyMRPAmt1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldDiffMRPAmt1
            // 
            this.fieldDiffMRPAmt1.Appearance.CellGrandTotal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.fieldDiffMRPAmt1.Appearance.CellGrandTotal.Options.UseFont = true;
            this.fieldDiffMRPAmt1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldDiffMRPAmt1.AreaIndex = 6;
            this.fieldDiffMRPAmt1.Caption = "Difference MRP Amt.";
            this.fieldDiffMRPAmt1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldDiffMRPAmt1.FieldName = "DiffMRPAmt";
            this.fieldDiffMRPAmt1.Name = "fieldDiffMRPAmt1";
            this.fieldDiffMRPAmt1.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.fieldDiffMRPAmt1.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            // 
            // fieldArticleName
            // 
            this.fieldArticleName.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldArticleName.AreaIndex = 0;
            this.fieldArticleName.FieldName = "ArticleName";
            this.fieldArticleName.Name = "fieldArticleName";
            this.fieldArticleName.Visible = false;
            // 
            // fieldBarcode
            // 
            this.fieldBarcode.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldBarcode.AreaIndex = 0;
            this.fieldBarcode.FieldName = "Barcode";
            this.fieldBarcode.Name = "fieldBarcode";
            this.fieldBarcode.Visible = false;
            // 
            // fieldBookRSPAmt
            // 
            this.fieldBookRSPAmt.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldBookRSPAmt.AreaIndex = 0;
            this.fieldBookRSPAmt.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldBookRSPAmt.FieldName = "BookRSPAmt";
            this.fieldBookRSPAmt.Name = "fieldBookRSPAmt";
            this.fieldBookRSPAmt.Visible = false;
            // 
            // fieldCat1
            // 
            this.fieldCat1.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldCat1.AreaIndex = 0;
            this.fieldCat1.FieldName = "Cat1";
            this.fieldCat1.Name = "fieldCat1";
            this.fieldCat1.Visible = false;
            // 
            // fieldCat2
            // 
            this.fieldCat2.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldCat2.AreaIndex = 0;
            this.fieldCat2.FieldName = "Cat2";
            this.fieldCat2.Name = "fieldCat2";
            this.fieldCat2.Visible = false;
            // 
            // fieldCat3
            // 
            this.fieldCat3.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldCat3.AreaIndex = 0;
            this.fieldCat3.FieldName = "Cat3";
            this.fieldCat3.Name = "fieldCat3";
            this.fieldCat3.Visible = false;
            // 
            // fieldCat4
            // 
            this.fieldCat4.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldCat4.AreaIndex = 0;
            this.fieldCat4.FieldName = "Cat4";
            this.fieldCat4.Name = "fieldCat4";
            this.fieldCat4.Visible = false;
            // 
            // fieldCat5
            // 
            this.fieldCat5.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldCat5.AreaIndex = 0;
            this.fieldCat5.FieldName = "Cat5";
            this.fieldCat5.Name = "fieldCat5";
            this.fieldCat5.Visible = false;
            // 
            // fieldCat6
            // 
            this.fieldCat6.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldCat6.AreaIndex = 0;
            this.fieldCat6.FieldName = "Cat6";
            this.fieldCat6.Name = "fieldCat6";
            this.fieldCat6.Visible = false;
            // 
            // fieldDepartmentAlias
            // 
            this.fieldDepartmentAlias.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldDepartmentAlias.AreaIndex = 0;
            this.fieldDepartmentAlias.FieldName = "DepartmentAlias";
            this.fieldDepartmentAlias.Name = "fieldDepartmentAlias";
            this.fieldDepartmentAlias.Visible = false;
            // 
            // fieldDiffRSPAmt
            // 
            this.fieldDiffRSPAmt.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldDiffRSPAmt.AreaIndex = 0;
            this.fieldDiffRSPAmt.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldDiffRSPAmt.FieldName = "DiffRSPAmt";
            this.fieldDiffRSPAmt.Name = "fieldDiffRSPAmt";
            this.fieldDiffRSPAmt.Visible = false;
            // 
            // fieldDivisionAlias
            // 
            this.fieldDivisionAlias.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldDivisionAlias.AreaIndex = 0;
            this.fieldDivisionAlias.FieldName = "DivisionAlias";
            this.fieldDivisionAlias.Name = "fieldDivisionAlias";
            this.fieldDivisionAlias.Visible = false;
            // 
            // fieldItemDesc1
            // 
            this.fieldItemDesc1.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemDesc1.AreaIndex = 0;
            this.fieldItemDesc1.FieldName = "ItemDesc1";
            this.fieldItemDesc1.Name = "fieldItemDesc1";
            this.fieldItemDesc1.Visible = false;
            // 
            // fieldItemDesc2
            // 
            this.fieldItemDesc2.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemDesc2.AreaIndex = 0;
            this.fieldItemDesc2.FieldName = "ItemDesc2";
            this.fieldItemDesc2.Name = "fieldItemDesc2";
            this.fieldItemDesc2.Visible = false;
            // 
            // fieldItemDesc3
            // 
            this.fieldItemDesc3.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemDesc3.AreaIndex = 0;
            this.fieldItemDesc3.FieldName = "ItemDesc3";
            this.fieldItemDesc3.Name = "fieldItemDesc3";
            this.fieldItemDesc3.Visible = false;
            // 
            // fieldItemDesc4
            // 
            this.fieldItemDesc4.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemDesc4.AreaIndex = 0;
            this.fieldItemDesc4.FieldName = "ItemDesc4";
            this.fieldItemDesc4.Name = "fieldItemDesc4";
            this.fieldItemDesc4.Visible = false;
            // 
            // fieldItemDesc5
            // 
            this.fieldItemDesc5.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemDesc5.AreaIndex = 0;
            this.fieldItemDesc5.FieldName = "ItemDesc5";
            this.fieldItemDesc5.Name = "fieldItemDesc5";
            this.fieldItemDesc5.Visible = false;
            // 
            // fieldItemDesc6
            // 
            this.fieldItemDesc6.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemDesc6.AreaIndex = 0;
            this.fieldItemDesc6.FieldName = "ItemDesc6";
            this.fieldItemDesc6.Name = "fieldItemDesc6";
            this.fieldItemDesc6.Visible = false;
            // 
            // fieldItemId
            // 
            this.fieldItemId.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemId.AreaIndex = 0;
            this.fieldItemId.FieldName = "ItemId";
            this.fieldItemId.Name = "fieldItemId";
            this.fieldItemId.Visible = false;
            // 
            // fieldItemNum1
            // 
            this.fieldItemNum1.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemNum1.AreaIndex = 0;
            this.fieldItemNum1.FieldName = "ItemNum1";
            this.fieldItemNum1.Name = "fieldItemNum1";
            this.fieldItemNum1.Visible = false;
            // 
            // fieldItemNum2
            // 
            this.fieldItemNum2.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemNum2.AreaIndex = 0;
            this.fieldItemNum2.FieldName = "ItemNum2";
            this.fieldItemNum2.Name = "fieldItemNum2";
            this.fieldItemNum2.Visible = false;
            // 
            // fieldItemNum3
            // 
            this.fieldItemNum3.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemNum3.AreaIndex = 0;
            this.fieldItemNum3.FieldName = "ItemNum3";
            this.fieldItemNum3.Name = "fieldItemNum3";
            this.fieldItemNum3.Visible = false;
            // 
            // fieldItemShortName
            // 
            this.fieldItemShortName.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldItemShortName.AreaIndex = 0;
            this.fieldItemShortName.FieldName = "ItemShortName";
            this.fieldItemShortName.Name = "fieldItemShortName";
            this.fieldItemShortName.Visible = false;
            // 
            // fieldLRP
            // 
            this.fieldLRP.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldLRP.AreaIndex = 0;
            this.fieldLRP.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldLRP.FieldName = "LRP";
            this.fieldLRP.Name = "fieldLRP";
            this.fieldLRP.Visible = false;
            // 
            // fieldPhyRSPAmt
            // 
            this.fieldPhyRSPAmt.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldPhyRSPAmt.AreaIndex = 0;
            this.fieldPhyRSPAmt.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldPhyRSPAmt.FieldName = "PhyRSPAmt";
            this.fieldPhyRSPAmt.Name = "fieldPhyRSPAmt";
            this.fieldPhyRSPAmt.Visible = false;
            // 
            // fieldRSP
            // 
            this.fieldRSP.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldRSP.AreaIndex = 0;
            this.fieldRSP.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldRSP.FieldName = "RSP";
            this.fieldRSP.Name = "fieldRSP";
            this.fieldRSP.Visible = false;
            // 
            // fieldSectionAlias
            // 
            this.fieldSectionAlias.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldSectionAlias.AreaIndex = 0;
            this.fieldSectionAlias.FieldName = "SectionAlias";
            this.fieldSectionAlias.Name = "fieldSectionAlias";
            this.fieldSectionAlias.Visible = false;
            // 
            // fieldStockPointId
            // 
            this.fieldStockPointId.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldStockPointId.AreaIndex = 0;
            this.fieldStockPointId.FieldName = "StockPointId";
            this.fieldStockPointId.Name = "fieldStockPointId";
            this.fieldStockPointId.Visible = false;
            // 
            // dtpAuditEndDate
            // 
            this.dtpAuditEndDate.BackColor = System.Drawing.Color.White;
            this.dtpAuditEndDate.Calendar.DayNameLength = 1;
            this.dtpAuditEndDate.Enabled = false;
            this.dtpAuditEndDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpAuditEndDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpAuditEndDate.Location = new System.Drawing.Point(108, 70);
            this.dtpAuditEndDate.Name = "dtpAuditEndDate";
            this.dtpAuditEndDate.ReadOnly = true;
            this.dtpAuditEndDate.Size = new System.Drawing.Size(146, 20);
            this.dtpAuditEndDate.TabIndex = 194;
            this.dtpAuditEndDate.Tag = null;
            this.dtpAuditEndDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpAuditEndDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpAuditEndDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditEndDate
            // 
            this.lblAuditEndDate.AutoSize = true;
            this.lblAuditEndDate.Location = new System.Drawing.Point(18, 73);
            this.lblAuditEndDate.Name = "lblAuditEndDate";
            this.lblAuditEndDate.Size = new System.Drawing.Size(79, 13);
            this.lblAuditEndDate.TabIndex = 196;
            this.lblAuditEndDate.Text = "Audit end date:";
            // 
            // dtpAuditStrdate
            // 
            this.dtpAuditStrdate.BackColor = System.Drawing.Color.White;
            this.dtpAuditStrdate.Calendar.DayNameLength = 1;
            this.dtpAuditStrdate.Enabled = false;
            this.dtpAuditStrdate.ErrorInfo.ShowErrorMessage = false;
            this.dtpAuditStrdate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpAuditStrdate.Location = new System.Drawing.Point(108, 44);
            this.dtpAuditStrdate.Name = "dtpAuditStrdate";
            this.dtpAuditStrdate.ReadOnly = true;
            this.dtpAuditStrdate.Size = new System.Drawing.Size(146, 20);
            this.dtpAuditStrdate.TabIndex = 193;
            this.dtpAuditStrdate.Tag = null;
            this.dtpAuditStrdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpAuditStrdate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpAuditStrdate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditStDate
            // 
            this.lblAuditStDate.AutoSize = true;
            this.lblAuditStDate.Location = new System.Drawing.Point(18, 47);
            this.lblAuditStDate.Name = "lblAuditStDate";
            this.lblAuditStDate.Size = new System.Drawing.Size(81, 13);
            this.lblAuditStDate.TabIndex = 195;
            this.lblAuditStDate.Text = "Audit start date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(484, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 192;
            this.label1.Text = "Book stock date:";
            // 
            // dtpBookStkDate
            // 
            this.dtpBookStkDate.BackColor = System.Drawing.Color.White;
            this.dtpBookStkDate.Calendar.DayNameLength = 1;
            this.dtpBookStkDate.Enabled = false;
            this.dtpBookStkDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpBookStkDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpBookStkDate.Location = new System.Drawing.Point(578, 18);
            this.dtpBookStkDate.Name = "dtpBookStkDate";
            this.dtpBookStkDate.ReadOnly = true;
            this.dtpBookStkDate.Size = new System.Drawing.Size(150, 20);
            this.dtpBookStkDate.TabIndex = 191;
            this.dtpBookStkDate.Tag = null;
            this.dtpBookStkDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpBookStkDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpBookStkDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Enabled = false;
            this.txtName.Location = new System.Drawing.Point(108, 18);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(353, 20);
            this.txtName.TabIndex = 189;
            // 
            // lbAuditPlan
            // 
            this.lbAuditPlan.AutoSize = true;
            this.lbAuditPlan.Location = new System.Drawing.Point(18, 21);
            this.lbAuditPlan.Name = "lbAuditPlan";
            this.lbAuditPlan.Size = new System.Drawing.Size(57, 13);
            this.lbAuditPlan.TabIndex = 190;
            this.lbAuditPlan.Text = "Audit plan:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(18, 112);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(122, 13);
            this.label9.TabIndex = 187;
            this.label9.Text = "Audit journal verification:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(782, 595);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPrintPreview
            // 
            this.btnPrintPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrintPreview.Location = new System.Drawing.Point(676, 595);
            this.btnPrintPreview.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Size = new System.Drawing.Size(100, 30);
            this.btnPrintPreview.TabIndex = 29;
            this.btnPrintPreview.Text = "&Print Preview";
            this.btnPrintPreview.UseVisualStyleBackColor = true;
            this.btnPrintPreview.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnPrintPreview.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPrintPreview_Click);
            // 
            // AuditJournalVerificationUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnPrintPreview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.veldeBexPanel2);
            this.Name = "AuditJournalVerificationUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(890, 640);
            this.veldeBexPanel2.ResumeLayout(false);
            this.veldeBexPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pvcAuditJournalVerification)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.auditVerificationItemDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditStrdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBookStkDate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
