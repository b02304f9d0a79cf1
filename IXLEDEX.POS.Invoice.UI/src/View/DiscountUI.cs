/*
 * Shows one discount and passes the till's choice to DiscountPresentation. The constructor binds
 * the labels and the factor box to the presentation. Each button calls the presentation with the
 * applyAt and itemSerial given at construction. Apply, Clear and Close then remove the view from
 * its region, while Discounts leaves it open. Closing disposes the presentation once and drops it.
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
    /// The view part of the task pad's and InvoicePresentation's bill and item discount, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor and this one's applyAt and itemSerial) and show it in a region; they
    /// call nothing else of it. Laid out plainly: the discount's name, basis and factor (editable
    /// where the discount may be changed at the till), Apply (the presentation's AddDiscount),
    /// Clear (its ClearDiscount), Discounts (its ShowDiscountList) and Close.
    /// </summary>
    public class DiscountUI : ViewPart
    {
        private Label lblName;
        private Label lblBasis;
        private Label lblFactor;
        private TextBox txtFactor;
        private Button btnApply;
        private Button btnClear;
        private Button btnList;
        private Button btnClose;
        private DiscountPresentation _pmodel;
        /// <summary>
        /// Passed unchanged to AddDiscount; the value "I" also ties the Clear button's Enabled to
        /// the presentation.
        /// </summary>
        private string _applyAt;
        private int _itemSerial;

        public DiscountUI(DiscountPresentation pmodel, string applyAt, int itemSerial)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _applyAt = applyAt;
            _itemSerial = itemSerial;
            Name = "DiscountUI";
            lblName.DataBindings.Add("Text", _pmodel, "Name");
            lblBasis.DataBindings.Add("Text", _pmodel, "BasisDisplay");
            // Formatting is on and the source updates on each property change, so Factor follows
            // every keystroke rather than waiting for the box to lose focus.
            txtFactor.DataBindings.Add("Text", _pmodel, "Factor", true, DataSourceUpdateMode.OnPropertyChanged);
            txtFactor.DataBindings.Add("Enabled", _pmodel, "AllowEditingDiscount");
            // For any other applyAt no binding is added, and Clear keeps its default enabled
            // state.
            if (_applyAt == "I")
                btnClear.DataBindings.Add("Enabled", _pmodel, "DiscountClearOptionEnabled");
        }

        private void InitializeComponent()
        {
            lblName = new Label();
            lblBasis = new Label();
            lblFactor = new Label();
            txtFactor = new TextBox();
            btnApply = new Button();
            btnClear = new Button();
            btnList = new Button();
            btnClose = new Button();
            SuspendLayout();

            lblName.Name = "lblName";
            lblName.SetBounds(10, 10, 300, 20);
            lblBasis.Name = "lblBasis";
            lblBasis.SetBounds(10, 40, 300, 20);
            lblFactor.Name = "lblFactor";
            lblFactor.Text = "Factor";
            lblFactor.SetBounds(10, 70, 80, 20);
            txtFactor.Name = "txtFactor";
            txtFactor.SetBounds(100, 68, 120, 22);
            btnApply.Name = "btnApply";
            btnApply.Text = "Apply";
            btnApply.SetBounds(10, 100, 70, 30);
            btnApply.Click += new System.EventHandler(btnApply_Click);
            btnClear.Name = "btnClear";
            btnClear.Text = "Clear";
            btnClear.SetBounds(85, 100, 70, 30);
            btnClear.Click += new System.EventHandler(btnClear_Click);
            btnList.Name = "btnList";
            btnList.Text = "Discounts";
            btnList.SetBounds(160, 100, 80, 30);
            btnList.Click += new System.EventHandler(btnList_Click);
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            btnClose.SetBounds(245, 100, 70, 30);
            btnClose.Click += new System.EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { lblName, lblBasis, lblFactor, txtFactor, btnApply, btnClear, btnList, btnClose });
            Size = new System.Drawing.Size(330, 145);
            ResumeLayout(false);
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            _pmodel.AddDiscount(_applyAt, _itemSerial);
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            _pmodel.ClearDiscount();
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnList_Click(object sender, System.EventArgs e)
        {
            // Unlike the other buttons, this one leaves the view in its region.
            _pmodel.ShowDiscountList();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

        protected override void ViewPart_Closing()
        {
            // A second closing call does nothing, since the field is null after the first.
            if (_pmodel == null)
                return;
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
