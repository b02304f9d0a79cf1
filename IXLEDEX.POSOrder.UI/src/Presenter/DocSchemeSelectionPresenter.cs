using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex;
using VeldeBex.Windows.Forms.CompositeUI;
using NPOS.Types.POSOrder;

namespace IXLEDEX.POSOrder.UI.Presenter
{
    /// <summary>
    /// The document scheme picker that POSOrderPresenter shows when a new order is saved on a
    /// terminal allowing several POS order schemes. No part of the first commit holds it for POS
    /// orders (104's picker is the invoice's); written from its caller: Load, UI, OK or Cancel,
    /// SelectedDocSchemeId.
    /// </summary>
    public class DocSchemeSelectionPresenter : PresenterBase
    {
        private IPOSOrder _posOrder;
        private GridControl _grid;
        private GridView _view;
        private BindingSource _schemes = new BindingSource();

        public DocSchemeSelectionPresenter(IPOSOrder posOrder)
        {
            _posOrder = posOrder;
            XtraUserControlBase ui = new XtraUserControlBase();
            _grid = new GridControl { Dock = DockStyle.Fill };
            _view = new GridView();
            _grid.MainView = _view;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            SimpleButton btnCancel = new SimpleButton { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            SimpleButton btnOK = new SimpleButton { Text = "&OK", DialogResult = DialogResult.OK };
            btnOK.Click += new EventHandler(btnOK_Click);
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            ui.Controls.Add(_grid);
            ui.Controls.Add(buttons);
            ui.Size = new System.Drawing.Size(420, 260);
            UI = ui;
        }

        public string SelectedDocSchemeId { get; private set; }

        public void Load()
        {
            _schemes.DataSource = _posOrder.GetAvailableDocSchemes();
            _grid.DataSource = _schemes;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DataRowView current = _schemes.Current as DataRowView;
            if (current != null)
                SelectedDocSchemeId = DBValueToCLRConverter.ToString(current.Row["DocSchemeId"], "");
        }
    }
}
