/*
 * Shows and edits the counted items of one stock audit cycle as a view part whose controls are all
 * fed by an AuditCountItemPresentation model. The constructor subscribes to the model's
 * DataBindingChanged event. When the view is shown, Create and Edit actions ask the model to load
 * through Get, and each DataBindingChanged then rebuilds every control binding. Item, OK and
 * cycle-close actions are handed to the model, with failures routed through the "WinFormUIPolicy"
 * exception policy. On closing the view unsubscribes, clears its bindings and disposes the model
 * it was given.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.StockAudit.UI.Presentation;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.Validation;
using VeldeBex.Core;

namespace IXLEDEX.StockAudit.UI
{
    public class AuditCountItemsUI : VeldeBex.Windows.Forms.Composite.ViewPart
    {
        /// <summary>
        /// Owned by this view once passed in: UnbindFromPresentationModel disposes it and sets it
        /// to null.
        /// </summary>
        AuditCountItemPresentation _pmodel;
        /// <summary>
        /// Selects the load call in ViewPart_Showing, and in btnOK_Click decides whether the view
        /// is removed after saving.
        /// </summary>
        VeldeBex.Core.UserAction _action;

        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpCountDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItems;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveItem;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnScanItem;
        private System.Windows.Forms.Label label9;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private CheckBox chkClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtEditCountDate;
        private Label label3;
        private Label label1;
        private TextBox txtCycleId;
        private TextBox txtJournalName;
        private Label label2;
        private TextBox txtStockPointName;
        private Label label4;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectItem;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSearchItem;


        /// <summary>
        /// Only subscribes to the model here; controls are bound later, when the model raises
        /// DataBindingChanged.
        /// </summary>
        public AuditCountItemsUI(AuditCountItemPresentation pmodel, UserAction action)
        {
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;

            this.CancelButton = this.btnCancel;
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            // With no model nothing is subscribed, so SetDataBinding never runs and the controls
            // stay unbound.
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged += 
                new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Unsubscribes before clearing bindings so no rebuild can start mid-teardown, and clears
        /// bindings before disposing so controls no longer read from the model.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged -=
                new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            WindowsHelper.ClearDataBinding(this);

            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Runs on every DataBindingChanged. Clearing first matters: Windows Forms throws when a
        /// control property is bound twice, so a second model reload would otherwise fail.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);

            flexItems.SetDataBinding(_pmodel.AuditCountItems, "");

            WindowsHelper.AddDataBinding(this.txtCycleId, _pmodel, "Text", "Id");

            // Set before the binding so the first value shown already uses the application's short
            // date format.
            this.dtEditCountDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(this.dtEditCountDate, _pmodel, "Value", "CountDate", true);

            WindowsHelper.AddDataBinding(this.txtStockPointName, _pmodel, "Text", "StockPointName");
            // SaveEnabled drives the grid and all four item buttons, so a single model flag locks
            // or unlocks item editing.
            WindowsHelper.AddDataBinding(this.flexItems, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.chkClose, _pmodel, "Checked", "CycleClosed");

            // The dotted path binds to JournalName on the model's AuditJournal object.
            WindowsHelper.AddDataBinding(this.txtJournalName, _pmodel, "Text", "AuditJournal.JournalName");

            WindowsHelper.AddDataBinding(this.chkClose, _pmodel, "Enabled", "CycleCloseEnabled");

            WindowsHelper.AddDataBinding(this.btnScanItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSelectItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnRemoveItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSearchItem, _pmodel, "Enabled", "SaveEnabled");

            // Binds the view's own DisplayName so its caption follows the model.
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #region View Part Methods

        /// <summary>
        /// Read straight from the model; the view keeps no dirty state of its own.
        /// </summary>
        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            this.UnbindFromPresentationModel();
        }

        /// <summary>
        /// Create and Edit load the same way, by passing ActionData cast to FilterCriteria to Get;
        /// a null action or any other action loads nothing, and a non-FilterCriteria ActionData
        /// throws on the cast.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case UserActions.Create:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    case UserActions.Edit:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                }
            }
        }

        protected override void Register_Regions()
        { }

        protected override void Unregister_Regions()
        { }

        protected override void Register_Actions()
        { }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        { }

        #endregion


        #region Event Handlers

        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }

        /// <summary>
        /// Saves through the model; only a Create removes the view afterwards, so an edited cycle
        /// stays open after OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Save();

                if(_action.Action == UserActions.Create)
                    this.HostRegion.RemoveView(this.RegisteredName);
            }
            catch (Exception exc)
            {
                // The policy handles the exception and returns true when it must propagate; throw;
                // then keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Unlike the OK path, this call passes true as an extra argument to RemoveView.
            this.HostRegion.RemoveView(this.RegisteredName, true);
        }

        private void btnScanItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowItemScanUI();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnRemoveItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.RemoveItem();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnSearchItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.SearchItem();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Posts the cycle through the model, with the same exception policy handling as the other
        /// buttons.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Post();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }


        #endregion

        /// <summary>
        /// Also fires when the CycleClosed binding sets Checked, so the model receives
        /// UpdateCycleCountStatus on a load as well as on a user click.
        /// </summary>
        private void chkClose_CheckedChanged(object sender, EventArgs e)
        {
            if (chkClose.CheckState==CheckState.Checked)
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
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Releases the designer container if one exists, then lets the base class dispose the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the layout: header fields, the grid and the item buttons sit on the panel, while
        /// OK, Cancel and the close checkbox sit on the view with tab order 0, 1 and 2.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtpCountDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.veldeBexPanel2 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.btnSearchItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtStockPointName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtJournalName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dtEditCountDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.txtCycleId = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnRemoveItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnScanItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.chkClose = new System.Windows.Forms.CheckBox();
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
            this.dtpCountDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpCountDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpCountDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
            // 
            // veldeBexPanel2
            // 
            this.veldeBexPanel2.AutoSize = true;
            this.veldeBexPanel2.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel2.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel2.Controls.Add(this.btnSearchItem);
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
            this.veldeBexPanel2.Location = new System.Drawing.Point(5, 15);
            this.veldeBexPanel2.Name = "veldeBexPanel2";
            this.veldeBexPanel2.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel2.Size = new System.Drawing.Size(895, 527);
            this.veldeBexPanel2.TabIndex = 3;
            // 
            // btnSearchItem
            // 
            this.btnSearchItem.Location = new System.Drawing.Point(232, 462);
            this.btnSearchItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSearchItem.Name = "btnSearchItem";
            this.btnSearchItem.Size = new System.Drawing.Size(101, 23);
            this.btnSearchItem.TabIndex = 6;
            this.btnSearchItem.Text = "Search by &Name";
            this.btnSearchItem.UseVisualStyleBackColor = true;
            this.btnSearchItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnSearchItem.Click += new System.EventHandler(this.btnSearchItem_Click);
            // 
            // btnSelectItem
            // 
            this.btnSelectItem.Location = new System.Drawing.Point(125, 462);
            this.btnSelectItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSelectItem.Name = "btnSelectItem";
            this.btnSelectItem.Size = new System.Drawing.Size(101, 23);
            this.btnSelectItem.TabIndex = 5;
            this.btnSelectItem.Text = "Se&lect Item";
            this.btnSelectItem.UseVisualStyleBackColor = true;
            this.btnSelectItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnSelectItem.Click += new System.EventHandler(this.btnSelectItem_Click);
            // 
            // txtStockPointName
            // 
            this.txtStockPointName.BackColor = System.Drawing.Color.White;
            this.txtStockPointName.Enabled = false;
            this.txtStockPointName.Location = new System.Drawing.Point(324, 40);
            this.txtStockPointName.Name = "txtStockPointName";
            this.txtStockPointName.Size = new System.Drawing.Size(342, 20);
            this.txtStockPointName.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(218, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 195;
            this.label4.Text = "Stock point name:";
            // 
            // txtJournalName
            // 
            this.txtJournalName.BackColor = System.Drawing.Color.White;
            this.txtJournalName.Enabled = false;
            this.txtJournalName.Location = new System.Drawing.Point(324, 11);
            this.txtJournalName.Name = "txtJournalName";
            this.txtJournalName.Size = new System.Drawing.Size(342, 20);
            this.txtJournalName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(238, 15);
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
            this.dtEditCountDate.TabIndex = 2;
            this.dtEditCountDate.Tag = null;
            this.dtEditCountDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtEditCountDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtEditCountDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // txtCycleId
            // 
            this.txtCycleId.BackColor = System.Drawing.Color.White;
            this.txtCycleId.Enabled = false;
            this.txtCycleId.Location = new System.Drawing.Point(88, 11);
            this.txtCycleId.Name = "txtCycleId";
            this.txtCycleId.Size = new System.Drawing.Size(100, 20);
            this.txtCycleId.TabIndex = 0;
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
            this.btnRemoveItem.Location = new System.Drawing.Point(339, 462);
            this.btnRemoveItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRemoveItem.Name = "btnRemoveItem";
            this.btnRemoveItem.Size = new System.Drawing.Size(101, 23);
            this.btnRemoveItem.TabIndex = 7;
            this.btnRemoveItem.Text = "&Remove Item";
            this.btnRemoveItem.UseVisualStyleBackColor = true;
            this.btnRemoveItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRemoveItem.Click += new System.EventHandler(this.btnRemoveItem_Click);
            // 
            // btnScanItem
            // 
            this.btnScanItem.Location = new System.Drawing.Point(18, 462);
            this.btnScanItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnScanItem.Name = "btnScanItem";
            this.btnScanItem.Size = new System.Drawing.Size(101, 23);
            this.btnScanItem.TabIndex = 4;
            this.btnScanItem.Text = "&Scan Item";
            this.btnScanItem.UseVisualStyleBackColor = true;
            this.btnScanItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnScanItem.Click += new System.EventHandler(this.btnScanItem_Click);
            // 
            // flexItems
            // 
            this.flexItems.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexItems.DoubleClickActionButton = null;
            this.flexItems.Location = new System.Drawing.Point(18, 94);
            this.flexItems.Name = "flexItems";
            this.flexItems.Rows.DefaultSize = 19;
            this.flexItems.Size = new System.Drawing.Size(859, 344);
            this.flexItems.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(692, 554);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(800, 554);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkClose
            // 
            this.chkClose.AutoSize = true;
            this.chkClose.Location = new System.Drawing.Point(18, 561);
            this.chkClose.Name = "chkClose";
            this.chkClose.Size = new System.Drawing.Size(86, 17);
            this.chkClose.TabIndex = 2;
            this.chkClose.Text = "Cycle closed";
            this.chkClose.UseVisualStyleBackColor = true;
            this.chkClose.CheckedChanged += new System.EventHandler(this.chkClose_CheckedChanged);
            // 
            // AuditCountItemsUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.veldeBexPanel2);
            this.Location = new System.Drawing.Point(8, 8);
            this.Name = "AuditCountItemsUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(905, 593);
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
