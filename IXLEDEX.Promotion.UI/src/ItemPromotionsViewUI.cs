/*
 * Lets the user enter or look up an item barcode and see that item's promotions in a grid, with
 * the item name and the promotion description, all bound to one presentation model. Show passes
 * the text box's current text to the model, while the lookup button calls the model with no
 * argument. Errors from either go through the "WinFormUIPolicy" exception policy. Bindings are
 * built when the view is shown and rebuilt on every DataBindingChanged. Escape presses Close, and
 * closing unsubscribes, clears bindings and disposes the model.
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
    /// The promotions that apply today to one item (by barcode), with the benefit lines of the
    /// selected promotion, in a modal window.
    /// </summary>
    public class ItemPromotionsViewUI : ViewPart
    {
        private ItemPromotionsViewPresentation _pmodel;

        public ItemPromotionsViewUI(ItemPromotionsViewPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Unsubscribing first keeps teardown from triggering a rebind. _pmodel is then null, so a
        /// repeated close returns at the guard.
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
        /// Everything is cleared first because adding a second binding for the same control
        /// property throws, and this runs on every DataBindingChanged. The grid's AllowEditing
        /// follows the model's PromoListEditingAllowed, so the false set in InitializeComponent
        /// holds only until binding.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            flexPromotions.SetDataBinding(_pmodel.PromoList, "");
            flexPromotions.DataBindings.Add("AllowEditing", _pmodel, "PromoListEditingAllowed");
            txtBarcode.AddDataBinding(_pmodel, "Text", "Barcode");
            txtItemName.AddDataBinding(_pmodel, "Text", "ItemName");
            txtDescription.AddDataBinding(_pmodel, "Text", "PromoDescription");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #region Implementation of Composite.ViewPart

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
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
            if (e.KeyCode == Keys.Escape) btnClose.PerformClick();
        }

        #endregion

        #region Event Handling

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                // The barcode is read straight from the text box rather than from the bound
                // Barcode property.
                _pmodel.ViewItemPromotions(txtBarcode.Text);
            }
            catch (Exception ex)
            {
                // A true result means the policy asks for a rethrow, which the bare throw does
                // with the original stack trace.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnLookupItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupItem();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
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
            this.lblBarcode = new System.Windows.Forms.Label();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.btnLookupItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnShow = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtItemName = new System.Windows.Forms.TextBox();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.flexPromotions = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexPromotions)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBarcode
            // 
            this.lblBarcode.AutoSize = true;
            this.lblBarcode.Location = new System.Drawing.Point(3, 12);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.Text = "Barcode";
            // 
            // txtBarcode
            // 
            this.txtBarcode.Location = new System.Drawing.Point(60, 9);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(150, 20);
            this.txtBarcode.TabIndex = 0;
            // 
            // btnLookupItem
            // 
            this.btnLookupItem.Location = new System.Drawing.Point(214, 8);
            this.btnLookupItem.Name = "btnLookupItem";
            this.btnLookupItem.Size = new System.Drawing.Size(23, 23);
            this.btnLookupItem.TabIndex = 1;
            this.btnLookupItem.Text = "...";
            this.btnLookupItem.Click += new System.EventHandler(this.btnLookupItem_Click);
            // 
            // btnShow
            // 
            this.btnShow.Location = new System.Drawing.Point(243, 5);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(80, 28);
            this.btnShow.TabIndex = 2;
            this.btnShow.Text = "&Show";
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // txtItemName
            // 
            this.txtItemName.Location = new System.Drawing.Point(330, 9);
            this.txtItemName.Name = "txtItemName";
            this.txtItemName.ReadOnly = true;
            this.txtItemName.Size = new System.Drawing.Size(330, 20);
            this.txtItemName.TabIndex = 3;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblBarcode);
            this.pnlTop.Controls.Add(this.txtBarcode);
            this.pnlTop.Controls.Add(this.btnLookupItem);
            this.pnlTop.Controls.Add(this.btnShow);
            this.pnlTop.Controls.Add(this.txtItemName);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(678, 40);
            this.pnlTop.TabIndex = 0;
            // 
            // flexPromotions
            // 
            this.flexPromotions.AllowEditing = false;
            this.flexPromotions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexPromotions.Name = "flexPromotions";
            this.flexPromotions.TabIndex = 1;
            // 
            // txtDescription
            // 
            this.txtDescription.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(678, 80);
            this.txtDescription.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(570, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(678, 46);
            this.pnlBottom.TabIndex = 3;
            // 
            // ItemPromotionsViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flexPromotions);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.Name = "ItemPromotionsViewUI";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Size = new System.Drawing.Size(694, 480);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexPromotions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblBarcode;
        /// <summary>
        /// Its Text is bound to the model's Barcode in SetDataBinding, and Show reads it directly.
        /// </summary>
        private System.Windows.Forms.TextBox txtBarcode;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnLookupItem;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnShow;
        private System.Windows.Forms.TextBox txtItemName;
        private System.Windows.Forms.Panel pnlTop;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexPromotions;
        private System.Windows.Forms.TextBox txtDescription;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private System.Windows.Forms.Panel pnlBottom;
        private System.ComponentModel.IContainer components = null;
    }
}
