/*
 * Shows an audit count cycle's header fields and its item grid, and passes button and checkbox
 * actions to an AuditCountItemPresentation model. The constructor stores the model and the user
 * action and subscribes to the model's DataBindingChanged event. Each time that event fires, every
 * control binding is dropped and rebuilt against the model. When the view is shown, the action's
 * data is passed to the model's Get as filter criteria. On closing, the view unsubscribes, clears
 * bindings and disposes the model. The click handlers that call the model hand any exception to
 * the "WinFormUIPolicy" exception policy.
 */
using System;

using System.Windows.Forms;
using IXLEDEX.StockAudit.UI.WinForm.Presentation;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Types;
using VeldeBex.Windows.Forms.Controls;
using VeldeBex.Lists;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.UI.WinForm
{
    public class AuditCountItemsUI : ViewPart
    {
        private AuditCountItemPresentation _pmodel;
        private UserAction _action;

        private VeldeBexDateTimeEdit dtpCountDate;
        private VeldeBexPanel veldeBexPanel2;
        private VeldeBexFlexGrid flexItems;
        public VeldeBexC1Button btnRemoveItem;
        public VeldeBexC1Button btnScanItem;
        private Label label9;
        private VeldeBexC1Button btnOK;
        private VeldeBexC1Button btnCancel;
        private CheckBox chkClose;
        private Label label3;
        private Label label1;
        private TextBox txtCycleId;
        private VeldeBexDateTimeEdit dtEditCountDate;
        private TextBox txtJournalName;
        private Label label2;
        private TextBox txtStockPointName;
        private Label label4;
        public VeldeBexC1Button btnSelectItem;
        private System.ComponentModel.IContainer components = null;
        
        public AuditCountItemsUI(AuditCountItemPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            this.CancelButton = (Button)btnCancel;
                   
            // This runs after InitializeComponent and after _pmodel is set, because the handler it
            // attaches rebuilds bindings on controls that must already exist.
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            // No bindings are made here, so controls stay unbound until the model first raises
            // DataBindingChanged.
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            // Removing with a new delegate instance still works, because delegates compare equal
            // when their target and method match.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            // After this _pmodel is null, so IsDirty and every handler that reads _pmodel would
            // throw a NullReferenceException if called after closing.
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first is required: WinForms throws an ArgumentException when a second
            // binding is added for the same control property.
            WindowsHelper.ClearDataBinding(this);
            flexItems.SetDataBinding(_pmodel.AuditCountItems,"");
            WindowsHelper.AddDataBinding(txtCycleId, _pmodel, "Text", "Id");

            // The format is set before the Value binding so the first formatted value already uses
            // the short date pattern.
            dtEditCountDate.CustomFormat = AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtEditCountDate, _pmodel, "Value", "CountDate", true);

            WindowsHelper.AddDataBinding(txtStockPointName, _pmodel, "Text", "StockPointName");
            // SaveEnabled drives OK, Scan, Select and Remove together, so all four enable and
            // disable as one.
            WindowsHelper.AddDataBinding(btnOK, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(chkClose, _pmodel, "Checked", "CycleClosed");
            WindowsHelper.AddDataBinding(txtJournalName, _pmodel, "Text", "AuditJournal.JournalName");
            // chkClose has two bindings on different properties: Checked follows CycleClosed and
            // Enabled follows CycleCloseEnabled.
            WindowsHelper.AddDataBinding(chkClose, _pmodel, "Enabled", "CycleCloseEnabled");
            WindowsHelper.AddDataBinding(btnScanItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnSelectItem, _pmodel, "Enabled", "SaveEnabled"); 
            WindowsHelper.AddDataBinding(btnRemoveItem, _pmodel, "Enabled", "SaveEnabled");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #region "IVeldeBexViewPart Implementation"

        public override bool IsDirty
        {
            // Delegates to the model, so this throws once UnbindFromPresentationModel has set
            // _pmodel to null.
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            if (_action != null)
            {
                // AddNew and Load both call Get the same way. ActionData must be a FilterCriteria
                // or the cast throws. Any other action, or a null _action, loads nothing.
                switch (_action.Action)
                {
                    case UserActions.AddNew:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    case UserActions.Load:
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

        #endregion //IVeldeBexViewPart Implementation

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Save();
                // Only an AddNew view removes itself after a successful save; a Load view stays
                // open. If Save throws, the view is not removed.
                if (_action.Action == UserActions.AddNew)
                    HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow; the bare throw
                // keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName,true);
        }

        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }

        private void btnScanItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowItemScanUI();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnRemoveItem_Click(object sender, EventArgs e)
        {
            try
            {
               _pmodel.RemoveItem();            
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Post();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void chkClose_CheckedChanged(object sender, EventArgs e)
        {
            // Checked sends true, while Unchecked and Indeterminate both send false. The handler
            // also runs when the CycleClosed binding changes Checked, so the model is updated then
            // as well.
            if (chkClose.CheckState == CheckState.Checked)
                _pmodel.UpdateCycleCountStatus(true);
            else
                _pmodel.UpdateCycleCountStatus(false);
        }

        private void btnSelectItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowItemSelectionUI();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while controls are created and placed, then resumed once at the end
        /// so positions are computed a single time.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtpCountDate = new VeldeBexDateTimeEdit();
            this.veldeBexPanel2 = new VeldeBexPanel();
            this.btnSelectItem = new VeldeBexC1Button();
            this.txtStockPointName = new TextBox();
            this.label4 = new Label();
            this.txtJournalName = new TextBox();
            this.label2 = new Label();
            this.dtEditCountDate = new VeldeBexDateTimeEdit();
            this.txtCycleId = new TextBox();
            this.label3 = new Label();
            this.label1 = new Label();
            this.label9 = new Label();
            this.btnRemoveItem = new VeldeBexC1Button();
            this.btnScanItem = new VeldeBexC1Button();
            this.flexItems = new VeldeBexFlexGrid();
            this.btnOK = new VeldeBexC1Button();
            this.btnCancel = new VeldeBexC1Button();
            this.chkClose = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dtpCountDate)).BeginInit();
            this.veldeBexPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtEditCountDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).BeginInit();
            this.SuspendLayout();
            // 
            // dtpCountDate
            // 
            this.dtpCountDate.Calendar.DayNameLength = 1;
            this.dtpCountDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpCountDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpCountDate.Location = new System.Drawing.Point(112, 40);
            this.dtpCountDate.Name = "dtpCountDate";
            this.dtpCountDate.Size = new System.Drawing.Size(150, 20);
            this.dtpCountDate.TabIndex = 2;
            this.dtpCountDate.Tag = null;
            this.dtpCountDate.TextAlign = HorizontalAlignment.Right;
            this.dtpCountDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            this.dtpCountDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // veldeBexPanel2
            // 
            this.veldeBexPanel2.AutoSize = true;
            this.veldeBexPanel2.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel2.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel2.Controls.Add(this.btnSelectItem);
            this.veldeBexPanel2.Controls.Add(this.txtStockPointName);
            this.veldeBexPanel2.Controls.Add(this.label4);
            this.veldeBexPanel2.Controls.Add(this.txtJournalName);
            this.veldeBexPanel2.Controls.Add(this.label2);
            this.veldeBexPanel2.Controls.Add(this.dtEditCountDate);
            this.veldeBexPanel2.Controls.Add(this.txtCycleId);
            this.veldeBexPanel2.Controls.Add(this.label3);
            this.veldeBexPanel2.Controls.Add(this.label1);
            this.veldeBexPanel2.Controls.Add(this.label9);
            this.veldeBexPanel2.Controls.Add(this.btnRemoveItem);
            this.veldeBexPanel2.Controls.Add(this.btnScanItem);
            this.veldeBexPanel2.Controls.Add(this.flexItems);
            this.veldeBexPanel2.Location = new System.Drawing.Point(16, 17);
            this.veldeBexPanel2.Name = "veldeBexPanel2";
            this.veldeBexPanel2.Padding = new Padding(15);
            this.veldeBexPanel2.Size = new System.Drawing.Size(657, 504);
            this.veldeBexPanel2.TabIndex = 3;
            // 
            // btnSelectItem
            // 
            this.btnSelectItem.Location = new System.Drawing.Point(125, 451);
            this.btnSelectItem.Margin = new Padding(3, 10, 3, 10);
            this.btnSelectItem.Name = "btnSelectItem";
            this.btnSelectItem.Size = new System.Drawing.Size(101, 23);
            this.btnSelectItem.TabIndex = 197;
            this.btnSelectItem.Text = "Se&lect Item";
            this.btnSelectItem.UseVisualStyleBackColor = true;
            this.btnSelectItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnSelectItem.Click += new EventHandler(this.btnSelectItem_Click);
            // 
            // txtStockPointName
            // 
            this.txtStockPointName.BackColor = System.Drawing.Color.White;
            this.txtStockPointName.Enabled = false;
            this.txtStockPointName.Location = new System.Drawing.Point(297, 40);
            this.txtStockPointName.Name = "txtStockPointName";
            this.txtStockPointName.Size = new System.Drawing.Size(342, 20);
            this.txtStockPointName.TabIndex = 196;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(198, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 195;
            this.label4.Text = "Stock point name:";
            // 
            // txtJournalName
            // 
            this.txtJournalName.BackColor = System.Drawing.Color.White;
            this.txtJournalName.Enabled = false;
            this.txtJournalName.Location = new System.Drawing.Point(297, 11);
            this.txtJournalName.Name = "txtJournalName";
            this.txtJournalName.Size = new System.Drawing.Size(342, 20);
            this.txtJournalName.TabIndex = 194;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(218, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 193;
            this.label2.Text = "Journal name:";
            // 
            // dtEditCountDate
            // 
            this.dtEditCountDate.BackColor = System.Drawing.Color.White;
            this.dtEditCountDate.Calendar.DayNameLength = 1;
            this.dtEditCountDate.Enabled = false;
            this.dtEditCountDate.ErrorInfo.ShowErrorMessage = false;
            this.dtEditCountDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtEditCountDate.Location = new System.Drawing.Point(88, 40);
            this.dtEditCountDate.Name = "dtEditCountDate";
            this.dtEditCountDate.Size = new System.Drawing.Size(100, 20);
            this.dtEditCountDate.TabIndex = 192;
            this.dtEditCountDate.Tag = null;
            this.dtEditCountDate.TextAlign = HorizontalAlignment.Right;
            this.dtEditCountDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            this.dtEditCountDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // txtCycleId
            // 
            this.txtCycleId.BackColor = System.Drawing.Color.White;
            this.txtCycleId.Enabled = false;
            this.txtCycleId.Location = new System.Drawing.Point(88, 11);
            this.txtCycleId.Name = "txtCycleId";
            this.txtCycleId.Size = new System.Drawing.Size(100, 20);
            this.txtCycleId.TabIndex = 191;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 190;
            this.label3.Text = "Count date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 188;
            this.label1.Text = "Cycle ID:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 78);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 13);
            this.label9.TabIndex = 187;
            this.label9.Text = "Audit count items:";
            // 
            // btnRemoveItem
            // 
            this.btnRemoveItem.Location = new System.Drawing.Point(232, 451);
            this.btnRemoveItem.Margin = new Padding(3, 10, 3, 10);
            this.btnRemoveItem.Name = "btnRemoveItem";
            this.btnRemoveItem.Size = new System.Drawing.Size(101, 23);
            this.btnRemoveItem.TabIndex = 186;
            this.btnRemoveItem.Text = "&Remove Item";
            this.btnRemoveItem.UseVisualStyleBackColor = true;
            this.btnRemoveItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRemoveItem.Click += new EventHandler(this.btnRemoveItem_Click);
            // 
            // btnScanItem
            // 
            this.btnScanItem.Location = new System.Drawing.Point(18, 451);
            this.btnScanItem.Margin = new Padding(3, 10, 3, 10);
            this.btnScanItem.Name = "btnScanItem";
            this.btnScanItem.Size = new System.Drawing.Size(101, 23);
            this.btnScanItem.TabIndex = 185;
            this.btnScanItem.Text = "&Scan Item";
            this.btnScanItem.UseVisualStyleBackColor = true;
            this.btnScanItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnScanItem.Click += new EventHandler(this.btnScanItem_Click);
            // 
            // flexItems
            // 
            this.flexItems.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexItems.DoubleClickActionButton = null;
            this.flexItems.Location = new System.Drawing.Point(18, 94);
            this.flexItems.Name = "flexItems";
            this.flexItems.Rows.DefaultSize = 19;
            this.flexItems.Size = new System.Drawing.Size(621, 344);
            this.flexItems.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(467, 533);
            this.btnOK.Margin = new Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(573, 534);
            this.btnCancel.Margin = new Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // chkClose
            // 
            this.chkClose.AutoSize = true;
            this.chkClose.Location = new System.Drawing.Point(16, 541);
            this.chkClose.Name = "chkClose";
            this.chkClose.Size = new System.Drawing.Size(86, 17);
            this.chkClose.TabIndex = 40;
            this.chkClose.Text = "Cycle closed";
            this.chkClose.UseVisualStyleBackColor = true;
            this.chkClose.CheckedChanged += new EventHandler(this.chkClose_CheckedChanged);
            // 
            // AuditCountItemsUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.veldeBexPanel2);
            this.Name = "AuditCountItemsUI";
            this.Padding = new Padding(5);
            this.Size = new System.Drawing.Size(688, 574);
            ((System.ComponentModel.ISupportInitialize)(this.dtpCountDate)).EndInit();
            this.veldeBexPanel2.ResumeLayout(false);
            this.veldeBexPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtEditCountDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
