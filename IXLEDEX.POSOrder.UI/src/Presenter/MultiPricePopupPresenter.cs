using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.POSOrder.UI.Presenter
{
    /// <summary>
    /// The multi-price popup that POSOrderPresenter shows for an item with several effective
    /// prices. The first commit holds it only in the barcode printing part's older copy (116, out
    /// of the build); written from this caller: Barcode, ItemName, LoadMultiPricePopup, UI, OK,
    /// ApplicableMRP and ApplicableRSP of the chosen row.
    /// </summary>
    public class MultiPricePopupPresenter : PresenterBase
    {
        private GridControl _grid;
        private LabelControl _lblItem;
        private BindingSource _prices = new BindingSource();

        public MultiPricePopupPresenter(DataTable dtMultiPrice)
        {
            XtraUserControlBase ui = new XtraUserControlBase();
            _lblItem = new LabelControl { Dock = DockStyle.Top, Height = 24 };
            _grid = new GridControl { Dock = DockStyle.Fill };
            _grid.MainView = new GridView();
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            SimpleButton btnCancel = new SimpleButton { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            SimpleButton btnSelect = new SimpleButton { Text = "&Select", DialogResult = DialogResult.OK };
            btnSelect.Click += new EventHandler(btnSelect_Click);
            buttons.Controls.AddRange(new Control[] { btnCancel, btnSelect });
            ui.Controls.Add(_grid);
            ui.Controls.Add(_lblItem);
            ui.Controls.Add(buttons);
            ui.Size = new System.Drawing.Size(480, 260);
            UI = ui;
            _prices.DataSource = dtMultiPrice;
        }

        public string Barcode { get; set; }

        public string ItemName { get; set; }

        public decimal ApplicableMRP { get; set; }

        public decimal ApplicableRSP { get; set; }

        public void LoadMultiPricePopup()
        {
            _lblItem.Text = Barcode + "  " + ItemName;
            _grid.DataSource = _prices;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            DataRowView current = _prices.Current as DataRowView;
            if (current == null) return;
            ApplicableMRP = DBValueToCLRConverter.ToDecimal(current.Row["MRP"], 0);
            ApplicableRSP = DBValueToCLRConverter.ToDecimal(current.Row["RSP"], 0);
        }
    }
}
