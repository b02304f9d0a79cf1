/*
 * A popup that edits one item's quantity and, where allowed, its price against an
 * AutoQtyPopupPresentation. Both text boxes are bound to the model and write to it on every
 * keystroke. OK closes the view only when the model's Accept returns true, so a rejected entry
 * leaves the popup open. Cancel always calls CancelOperation before closing. Once the view closes,
 * the model is disposed and set to null, and both button handlers then return without acting.
 */
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view part of the item lists' and InvoicePresentation's quantity popup, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it. Laid out plainly: the item, its price (editable where the
    /// presentation allows), its quantity (likewise) and the stock, with OK (the presentation's
    /// Accept) and Cancel (its CancelOperation); Enter is OK, Escape is Cancel.
    /// </summary>
    public class AutoQtyPopUpUI : ViewPart
    {
        private Label lblItem;
        private Label lblPrice;
        private TextBox txtPrice;
        private Label lblQty;
        private TextBox txtQty;
        private Label lblStock;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Set to null when the view closes; every handler below checks for that.
        /// </summary>
        private AutoQtyPopupPresentation _pmodel;

        public AutoQtyPopUpUI(AutoQtyPopupPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            Name = "AutoQtyPopUpUI";
            InitialFocus = txtQty;
            // The item and stock labels are read once here and do not follow later changes in the
            // model.
            lblItem.Text = _pmodel.Barcode + "  " + _pmodel.ItemName;
            lblStock.Text = "Stock: " + _pmodel.StockQty;
            // OnPropertyChanged writes each edit to SelectedPrice or Qty as it is typed. Accept
            // therefore sees the current text even when Enter triggers OK while focus is still in
            // a box.
            txtPrice.DataBindings.Add("Text", _pmodel, "SelectedPrice", true, DataSourceUpdateMode.OnPropertyChanged);
            txtQty.DataBindings.Add("Text", _pmodel, "Qty", true, DataSourceUpdateMode.OnPropertyChanged);
            // The enabled states are also read only once, at construction.
            txtPrice.Enabled = _pmodel.PriceEnabled;
            txtQty.Enabled = _pmodel.QtyEnabled;
        }

        private void InitializeComponent()
        {
            lblItem = new Label();
            lblPrice = new Label();
            txtPrice = new TextBox();
            lblQty = new Label();
            txtQty = new TextBox();
            lblStock = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblItem.Name = "lblItem";
            lblItem.SetBounds(10, 10, 300, 20);
            lblPrice.Name = "lblPrice";
            lblPrice.Text = "Price";
            lblPrice.SetBounds(10, 40, 80, 20);
            txtPrice.Name = "txtPrice";
            txtPrice.SetBounds(100, 38, 120, 22);
            lblQty.Name = "lblQty";
            lblQty.Text = "Quantity";
            lblQty.SetBounds(10, 70, 80, 20);
            txtQty.Name = "txtQty";
            txtQty.SetBounds(100, 68, 120, 22);
            lblStock.Name = "lblStock";
            lblStock.SetBounds(10, 100, 300, 20);
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.SetBounds(100, 130, 90, 30);
            btnOK.Click += new System.EventHandler(btnOK_Click);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(200, 130, 90, 30);
            btnCancel.Click += new System.EventHandler(btnCancel_Click);

            Controls.AddRange(new Control[] { lblItem, lblPrice, txtPrice, lblQty, txtQty, lblStock, btnOK, btnCancel });
            Size = new System.Drawing.Size(320, 175);
            ResumeLayout(false);
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(btnCancel, System.EventArgs.Empty);
            if (e.KeyCode == Keys.Return)
                btnOK_Click(btnOK, System.EventArgs.Empty);
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // A false result from Accept keeps the popup and its entries in place so they can be
            // corrected.
            if (_pmodel != null && _pmodel.Accept())
                HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            if (_pmodel == null)
                return;
            _pmodel.CancelOperation();
            HostRegion.RemoveView(RegisteredName, true);
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            // Disposing here and clearing the field means the model is released only once, however
            // often closing runs.
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
