/*
 * Shows a promotion's included and excluded assortments on two tabs, each with a grid, a read-only
 * box for the selected assortment, a "..." lookup button and a View Items button. Every action
 * goes to the presentation model passed to the constructor. The constructor only subscribes to the
 * model's DataBindingChanged event. The Showing hook and that event both rebuild all bindings
 * through SetDataBinding. Closing unsubscribes, clears the bindings, disposes the model and sets
 * the field to null. IsDirty and the click handlers use the model without a null check, so they
 * expect it to be present.
 */
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.DXErrorProvider.ValidationRules;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using IXLEDEX.Promotion.UI.Presentation;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows;
using IXLEDEX.Promotion;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;


namespace IXLEDEX.Promotion.UI
{
    public class AssortmentsViewUI : ViewPart
    {
        /// <summary>
        /// Once the view closes, UnbindFromPresentationModel disposes this model, so the view owns
        /// it from then on.
        /// </summary>
        private AssortmentsViewPresentation _pmodel;
        public static int refcount;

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
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnIncludedAssmt;
        private System.Windows.Forms.TextBox txtIncludedAssmt;
        private System.Windows.Forms.Label label20;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnExcludedAssmt;
        private System.Windows.Forms.TextBox txtExcludedAssmt;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        //the view is tied to the modelb
        public AssortmentsViewUI(AssortmentsViewPresentation pmodel, string promoApplicableId)
        {

            InitializeComponent();
            this._pmodel = pmodel;
            this.DisplayName = "Assortments";
            // Only subscribes here; the controls are bound later, when the view is shown or the
            // model raises DataBindingChanged.
            this.BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (this._pmodel == null) return;
            this._pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (this._pmodel == null) return;
            // A new delegate instance still removes the handler, because delegates compare equal
            // by target and method.
            this._pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            // Bindings are cleared before the model is disposed, so no control is left reading
            // from a disposed source.
            this.ClearDataBinding();
            this._pmodel.Dispose();
            this._pmodel = null;
        }

        /// <summary>
        /// Setup the data bindings
        /// </summary>
        private void SetDataBinding()
        {
            // This runs again on every Showing and DataBindingChanged, and
            // Control.DataBindings.Add throws if the same property is bound twice, so existing
            // bindings are cleared first.
            this.ClearDataBinding();
            this.flexAssortmentsIncluded.SetDataBinding(_pmodel.AssortmentIncludedList, "");
            this.flexAssortmentsExcluded.SetDataBinding(_pmodel.AssortmentExcludedList, "");
            // Both grids bind to the same flag, so they turn editable or read-only together.
            this.flexAssortmentsIncluded.DataBindings.Add("AllowEditing", _pmodel, "AssortmentListEditingAllowed");
            this.flexAssortmentsExcluded.DataBindings.Add("AllowEditing", _pmodel, "AssortmentListEditingAllowed");

            // The designer disables these text boxes, so they only show what the lookup buttons
            // select.
            this.txtIncludedAssmt.AddDataBinding(_pmodel, "Text", "SelectedIncludeAssortment");
            this.txtExcludedAssmt.AddDataBinding(_pmodel, "Text", "SelectedExcludeAssortment");

            //Set up the title text
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

        protected override void ViewPart_Closing()
        {
            this.UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            this.SetDataBinding();
        }

        //Regional Navigation
        protected override void Register_Regions()
        {
            //nothing to do
        }
        protected override void Unregister_Regions()
        {
            //nothing to do
        }

        //Actions
        protected override void Register_Actions()
        {
          
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Cancel's Click runs cmdClose_Click, so pressing Escape closes this view.
            if (e.KeyCode == Keys.Escape) this.btnCancel.PerformClick();
        }

        #region Event Handlers

        private void cmdClose_Click(object sender, EventArgs e)
        {
            // Removes this view from its host region by the name it was registered under.
            this.HostRegion.RemoveView(this.RegisteredName, true); 

        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            this.SetDataBinding();
        }

        private void btnViewIncludedAssortedItems_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ViewItems("Include");
			}
			catch (Exception ex) 
			{ 
				// HandleException returns true when the policy asks for a rethrow, and the bare
				// throw keeps the original stack trace.
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) { throw; }	
			}
        }

        private void btnViewExcludedAssortedItems_Click(object sender, EventArgs e)
        {
            try
            {
                // The model tells the two lists apart by the strings "Include" and "Exclude".
                _pmodel.ViewItems("Exclude");
			}
			catch (Exception ex) 
			{ 
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) { throw; }	
			}
        }

        #endregion

        private void btnIncludedAssmt_Click(object sender, EventArgs e)
        {
            try
            {
                // true selects for the included list; the excluded tab's handler passes false.
                _pmodel.LookupAssortments(true);
			}
			catch (Exception ex) 
			{ 
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) { throw; }	
			}
        }

        private void btnExcludedAssmt_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupAssortments(false);
			}
			catch (Exception ex) 
			{ 
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) { throw; }	
			}
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, where disposing is true, not
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the Cancel button sits outside the tab panel, and each tab page holds
        /// its own label, text box, lookup button, grid and View Items button.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnIncludedAssmt = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtIncludedAssmt = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.btnViewIncludedAssortedItems = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexAssortmentsIncluded = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnExcludedAssmt = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtExcludedAssmt = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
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
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(582, 574);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // validationProvider1
            // 
            this.validationProvider1.DXErrorProvider = null;
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "NPOS.MOP.UI.Presentation.MOPPresentation,NPOS.MOP.UI";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.c1DockingTab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTab1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Location = new System.Drawing.Point(15, 15);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(641, 520);
            this.c1DockingTab1.TabIndex = 12;
            this.c1DockingTab1.TabsSpacing = 0;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Rounded;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.WindowsXP;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.WindowsXP;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage1.Controls.Add(this.btnIncludedAssmt);
            this.c1DockingTabPage1.Controls.Add(this.txtIncludedAssmt);
            this.c1DockingTabPage1.Controls.Add(this.label20);
            this.c1DockingTabPage1.Controls.Add(this.btnViewIncludedAssortedItems);
            this.c1DockingTabPage1.Controls.Add(this.flexAssortmentsIncluded);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage1.Size = new System.Drawing.Size(635, 491);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Included Assortments";
            // 
            // btnIncludedAssmt
            // 
            this.btnIncludedAssmt.Location = new System.Drawing.Point(418, 10);
            this.btnIncludedAssmt.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnIncludedAssmt.Name = "btnIncludedAssmt";
            this.btnIncludedAssmt.Size = new System.Drawing.Size(23, 23);
            this.btnIncludedAssmt.TabIndex = 150;
            this.btnIncludedAssmt.Text = "...";
            this.btnIncludedAssmt.UseVisualStyleBackColor = true;
            this.btnIncludedAssmt.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnIncludedAssmt.Click += new System.EventHandler(this.btnIncludedAssmt_Click);
            // 
            // txtIncludedAssmt
            // 
            this.txtIncludedAssmt.BackColor = System.Drawing.Color.White;
            this.txtIncludedAssmt.Enabled = false;
            this.txtIncludedAssmt.Location = new System.Drawing.Point(112, 12);
            this.txtIncludedAssmt.Name = "txtIncludedAssmt";
            this.txtIncludedAssmt.Size = new System.Drawing.Size(300, 20);
            this.txtIncludedAssmt.TabIndex = 151;
            this.txtIncludedAssmt.TabStop = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(15, 15);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(95, 13);
            this.label20.TabIndex = 152;
            this.label20.Text = "Select Assortment:";
            // 
            // btnViewIncludedAssortedItems
            // 
            this.btnViewIncludedAssortedItems.Location = new System.Drawing.Point(19, 448);
            this.btnViewIncludedAssortedItems.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnViewIncludedAssortedItems.Name = "btnViewIncludedAssortedItems";
            this.btnViewIncludedAssortedItems.Size = new System.Drawing.Size(100, 30);
            this.btnViewIncludedAssortedItems.TabIndex = 1;
            this.btnViewIncludedAssortedItems.Text = "&View Items";
            this.btnViewIncludedAssortedItems.UseVisualStyleBackColor = true;
            this.btnViewIncludedAssortedItems.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnViewIncludedAssortedItems.Click += new System.EventHandler(this.btnViewIncludedAssortedItems_Click);
            // 
            // flexAssortmentsIncluded
            // 
            this.flexAssortmentsIncluded.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexAssortmentsIncluded.DoubleClickActionButton = null;
            this.flexAssortmentsIncluded.Location = new System.Drawing.Point(18, 51);
            this.flexAssortmentsIncluded.Name = "flexAssortmentsIncluded";
            this.flexAssortmentsIncluded.Padding = new System.Windows.Forms.Padding(15);
            this.flexAssortmentsIncluded.Rows.DefaultSize = 19;
            this.flexAssortmentsIncluded.Size = new System.Drawing.Size(602, 387);
            this.flexAssortmentsIncluded.TabIndex = 0;
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTabPage2.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage2.Controls.Add(this.btnExcludedAssmt);
            this.c1DockingTabPage2.Controls.Add(this.txtExcludedAssmt);
            this.c1DockingTabPage2.Controls.Add(this.label1);
            this.c1DockingTabPage2.Controls.Add(this.btnViewExcludedAssortedItems);
            this.c1DockingTabPage2.Controls.Add(this.flexAssortmentsExcluded);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage2.Size = new System.Drawing.Size(635, 491);
            this.c1DockingTabPage2.TabIndex = 1;
            this.c1DockingTabPage2.Text = "Excluded Assortments";
            // 
            // btnExcludedAssmt
            // 
            this.btnExcludedAssmt.Location = new System.Drawing.Point(415, 16);
            this.btnExcludedAssmt.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnExcludedAssmt.Name = "btnExcludedAssmt";
            this.btnExcludedAssmt.Size = new System.Drawing.Size(23, 23);
            this.btnExcludedAssmt.TabIndex = 153;
            this.btnExcludedAssmt.Text = "...";
            this.btnExcludedAssmt.UseVisualStyleBackColor = true;
            this.btnExcludedAssmt.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnExcludedAssmt.Click += new System.EventHandler(this.btnExcludedAssmt_Click);
            // 
            // txtExcludedAssmt
            // 
            this.txtExcludedAssmt.BackColor = System.Drawing.Color.White;
            this.txtExcludedAssmt.Enabled = false;
            this.txtExcludedAssmt.Location = new System.Drawing.Point(109, 18);
            this.txtExcludedAssmt.Name = "txtExcludedAssmt";
            this.txtExcludedAssmt.Size = new System.Drawing.Size(300, 20);
            this.txtExcludedAssmt.TabIndex = 154;
            this.txtExcludedAssmt.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 13);
            this.label1.TabIndex = 155;
            this.label1.Text = "Select Assortment:";
            // 
            // btnViewExcludedAssortedItems
            // 
            this.btnViewExcludedAssortedItems.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnViewExcludedAssortedItems.Location = new System.Drawing.Point(20, 443);
            this.btnViewExcludedAssortedItems.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnViewExcludedAssortedItems.Name = "btnViewExcludedAssortedItems";
            this.btnViewExcludedAssortedItems.Size = new System.Drawing.Size(100, 30);
            this.btnViewExcludedAssortedItems.TabIndex = 12;
            this.btnViewExcludedAssortedItems.Text = "View &Items";
            this.btnViewExcludedAssortedItems.UseVisualStyleBackColor = true;
            this.btnViewExcludedAssortedItems.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnViewExcludedAssortedItems.Click += new System.EventHandler(this.btnViewExcludedAssortedItems_Click);
            // 
            // flexAssortmentsExcluded
            // 
            this.flexAssortmentsExcluded.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexAssortmentsExcluded.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexAssortmentsExcluded.DoubleClickActionButton = null;
            this.flexAssortmentsExcluded.Location = new System.Drawing.Point(18, 57);
            this.flexAssortmentsExcluded.Name = "flexAssortmentsExcluded";
            this.flexAssortmentsExcluded.Padding = new System.Windows.Forms.Padding(15);
            this.flexAssortmentsExcluded.Rows.DefaultSize = 19;
            this.flexAssortmentsExcluded.Size = new System.Drawing.Size(602, 374);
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
            this.c1DockingTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAssortmentsIncluded)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            this.c1DockingTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAssortmentsExcluded)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    
    }
}
