/*
 * Shows a grid of promotions and a read-only description box, both bound to a presentation model,
 * plus buttons that pass each action to that model. The view subscribes to the model's
 * DataBindingChanged event when it is built. When it is shown, it reads the model's List, and each
 * DataBindingChanged that follows rebuilds every binding through SetDataBinding. Button handlers
 * route exceptions through the "WinFormUIPolicy" exception policy. Closing the view unsubscribes,
 * clears the bindings and disposes the model.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Promotion.UI.Presentation;

namespace IXLEDEX.Promotion.UI
{
    /// <summary>
    /// List of the promotions applicable in the store ("ApplicablePromoListView"), with the
    /// benefit lines of the selected promotion.
    /// </summary>
    public class ApplicablePromoList : ViewPart
    {
        private ApplicablePromoListPresentation _pmodel;
        private BindingSource _list;

        /// <summary>
        /// InitializeComponent has to run first, since flexList, btnEdit and pnlFilter are null
        /// until it creates them. Subscribing before the view is shown lets the first
        /// DataBindingChanged reach this view.
        /// </summary>
        public ApplicablePromoList(ApplicablePromoListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("ApplicablePromoList", true);
            BindToPresentationModel();
            _pmodel.NewFilterCriteria(pnlFilter);
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Unsubscribing comes first so no rebinding runs while bindings are cleared. Bindings are
        /// cleared before the model is disposed so no control still reads from it. _pmodel then
        /// becomes null, so a later call returns at the guard.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Clearing first is needed because DataBindings.Add throws when a control already has a
        /// binding for the same property, and this method runs again on every DataBindingChanged.
        /// Example: on a second event without the clear, adding the Text binding to txtDescription
        /// again would fail.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            flexList.SetDataBinding(_pmodel.List, "");
            txtDescription.DataBindings.Add("Text", _pmodel, "PromoDescription");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #region Implementation of Composite.ViewPart

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            // The first read of List loads the rows and raises DataBindingChanged.
            _list = _pmodel.List;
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

        #endregion

        #region Event Handling

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Edit();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow, and the bare
                // throw keeps the original stack trace. Otherwise the exception ends here, and the
                // other button handlers work the same way.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnItems_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ViewPromoApplicableItems();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnItemPromotions_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ViewItemPromotions();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Refresh();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Removes this view from whichever region hosts it, under the name it was registered
            // with.
            HostRegion.RemoveView(RegisteredName);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnEdit = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnItems = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnItemPromotions = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnRefresh = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Location = new System.Drawing.Point(8, 8);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(100, 30);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "&Assortments";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnItems
            // 
            this.btnItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnItems.Location = new System.Drawing.Point(114, 8);
            this.btnItems.Name = "btnItems";
            this.btnItems.Size = new System.Drawing.Size(100, 30);
            this.btnItems.TabIndex = 2;
            this.btnItems.Text = "&Items";
            this.btnItems.Click += new System.EventHandler(this.btnItems_Click);
            // 
            // btnItemPromotions
            // 
            this.btnItemPromotions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnItemPromotions.Location = new System.Drawing.Point(220, 8);
            this.btnItemPromotions.Name = "btnItemPromotions";
            this.btnItemPromotions.Size = new System.Drawing.Size(110, 30);
            this.btnItemPromotions.TabIndex = 3;
            this.btnItemPromotions.Text = "Item &Promotions";
            this.btnItemPromotions.Click += new System.EventHandler(this.btnItemPromotions_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRefresh.Location = new System.Drawing.Point(336, 8);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(100, 30);
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.Text = "&Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(570, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.btnItemPromotions);
            this.panel1.Controls.Add(this.btnItems);
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(678, 46);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.flexList);
            this.panel2.Controls.Add(this.txtDescription);
            this.panel2.Controls.Add(this.pnlFilter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8);
            this.panel2.TabIndex = 1;
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexList.Name = "flexList";
            this.flexList.TabIndex = 1;
            // 
            // txtDescription
            // 
            this.txtDescription.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(662, 80);
            this.txtDescription.TabIndex = 2;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(662, 47);
            this.pnlFilter.TabIndex = 0;
            // 
            // ApplicablePromoList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ApplicablePromoList";
            this.Size = new System.Drawing.Size(678, 480);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);
        }

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnEdit;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnItems;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnItemPromotions;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRefresh;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Panel pnlFilter;
        private System.ComponentModel.IContainer components = null;
    }
}
