/*
 * Shows a read-only grid of items in a view part, taking the grid's BindingSource from a delegate
 * rather than from a fixed property. The public constructor supplies a delegate that reads the
 * assortment presentation's ItemList. The protected one lets a derived view pass any presentation
 * together with its own list getter. SetDataBinding runs when the view is shown and again on each
 * DataBindingChanged, invoking the delegate every time so the grid gets whatever source the model
 * holds at that moment. Escape from the parent presses Close, and closing unsubscribes, clears
 * bindings and disposes the model.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Promotion.UI.Presentation;

namespace IXLEDEX.Promotion.UI
{
    /// <summary>
    /// The items of one included or excluded assortment, in a modal window; with another
    /// presentation's item list, the items a promotion applies to (PromoApplicableItemListViewUI).
    /// </summary>
    public class ItemListViewUI : ViewPart
    {
        private PresentationModelBase _pmodel;
        /// <summary>
        /// Invoked at each rebind, not once, so a list the model has replaced is picked up.
        /// </summary>
        private readonly Func<BindingSource> _itemList;

        /// <summary>
        /// The lambda captures pmodel and reads ItemList only when it is invoked, not when the view
        /// is built.
        /// </summary>
        public ItemListViewUI(AssortmentItemListViewPresentation pmodel)
            : this(pmodel, () => pmodel.ItemList)
        {
        }

        protected ItemListViewUI(PresentationModelBase pmodel, Func<BindingSource> itemList)
        {
            InitializeComponent();
            Name = GetType().Name;
            _pmodel = pmodel;
            _itemList = itemList;
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Runs in this order so no rebind fires during teardown. Setting _pmodel to null makes a
        /// second call a no-op.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            flexItems.SetDataBinding(_itemList(), "");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #region Implementation of Composite.ViewPart

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            // The presentation loads its items when it is made, before this view subscribes.
            SetDataBinding();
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
            // Only Escape is handled here; other keys are left alone.
            if (e.KeyCode == Keys.Escape) btnClose.PerformClick();
        }

        #endregion

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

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
            this.flexItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).BeginInit();
            this.SuspendLayout();
            // 
            // flexItems
            // 
            this.flexItems.AllowEditing = false;
            this.flexItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexItems.Name = "flexItems";
            this.flexItems.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(570, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(678, 46);
            this.panel1.TabIndex = 1;
            // 
            // ItemListViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flexItems);
            this.Controls.Add(this.panel1);
            this.Name = "ItemListViewUI";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Size = new System.Drawing.Size(678, 440);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).EndInit();
            this.ResumeLayout(false);
        }

        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItems;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components = null;
    }
}
