/*
 * Lays out the control in code: a top panel with the find box and two radio buttons for the search
 * mode, a grid filling the middle, and a bottom panel with the item label and five buttons.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The item search list driven by DelayedSearchItemListPresenter: the search text, the
    /// search mode, the items found (grdItemWithStock over linqInstantFeedbackSource1, one column
    /// per item field the presenter shows or hides), the current item's name and the buttons.
    /// </summary>
    public class ItemListDelayedSearchDevX : XtraUserControlBase
    {
        /// <summary>
        /// Columns are added to gridView1 in this order, each visible, with its field name used as
        /// both FieldName and caption.
        /// </summary>
        private static readonly string[] ItemFields = new string[] { "ItemId", "Barcode", "ItemName", "MRP", "RSP", "Stock",
            "Division", "Section", "Department", "Article", "Cat1", "Cat2", "Cat3", "Cat4", "Cat5", "Cat6", "Cat7", "Cat8",
            "Desc1", "Desc2", "Desc3", "Desc4", "Desc5", "Desc6", "SaleFactor", "IsInventoryItem", "MultiPriceActionInPOS",
            "AutoQtyPopup", "NegativeStockAlert", "POSReturnBehavior", "SearchString" };

        public TextEdit txtFind;
        public RadioButton rbtnNormalSearch;
        public RadioButton rbtnDynamicSearch;
        public LinqInstantFeedbackSource linqInstantFeedbackSource1;
        public GridControl grdItemWithStock;
        public GridView gridView1;
        public LabelControl lblItem;
        public SimpleButton btnSelect;
        public SimpleButton btnViewStock;
        public SimpleButton btnClear;
        public SimpleButton btnViewImage;
        public SimpleButton btnClose;
        private LabelControl lblFind;
        private Panel panelTop;
        private Panel panelBottom;

        public ItemListDelayedSearchDevX()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every button sits at y 30 with a 90 by 28 size. Callers space x by 96, which leaves 6
        /// pixels between buttons.
        /// </summary>
        private static SimpleButton NewButton(string name, string text, int x, int tabIndex)
        {
            SimpleButton button = new SimpleButton();
            button.Location = new Point(x, 30);
            button.Name = name;
            button.Size = new Size(90, 28);
            button.TabIndex = tabIndex;
            button.Text = text;
            return button;
        }

        /// <summary>
        /// The grid is added to Controls before the two docked panels, so its Fill docking takes
        /// only the space the top and bottom panels leave.
        /// </summary>
        private void InitializeComponent()
        {
            lblFind = new LabelControl();
            txtFind = new TextEdit();
            rbtnNormalSearch = new RadioButton();
            rbtnDynamicSearch = new RadioButton();
            linqInstantFeedbackSource1 = new LinqInstantFeedbackSource();
            grdItemWithStock = new GridControl();
            gridView1 = new GridView();
            lblItem = new LabelControl();
            panelTop = new Panel();
            panelBottom = new Panel();
            SuspendLayout();

            lblFind.AutoSize = true;
            lblFind.Location = new Point(8, 12);
            lblFind.Text = "Find:";

            txtFind.Location = new Point(50, 9);
            txtFind.Name = "txtFind";
            txtFind.Size = new Size(380, 20);
            txtFind.TabIndex = 0;

            rbtnNormalSearch.AutoSize = true;
            rbtnNormalSearch.Checked = true;
            rbtnNormalSearch.Location = new Point(445, 10);
            rbtnNormalSearch.Name = "rbtnNormalSearch";
            rbtnNormalSearch.Text = "Normal";

            rbtnDynamicSearch.AutoSize = true;
            rbtnDynamicSearch.Location = new Point(525, 10);
            rbtnDynamicSearch.Name = "rbtnDynamicSearch";
            rbtnDynamicSearch.Text = "Dynamic";

            panelTop.Controls.AddRange(new Control[] { lblFind, txtFind, rbtnNormalSearch, rbtnDynamicSearch });
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 38;

            foreach (string field in ItemFields)
            {
                GridColumn column = new GridColumn();
                column.FieldName = field;
                column.Name = "col" + field;
                column.Caption = field;
                column.Visible = true;
                gridView1.Columns.Add(column);
            }
            grdItemWithStock.Dock = DockStyle.Fill;
            grdItemWithStock.MainView = gridView1;
            grdItemWithStock.Name = "grdItemWithStock";
            grdItemWithStock.TabIndex = 1;
            gridView1.GridControl = grdItemWithStock;

            lblItem.AutoSize = false;
            lblItem.Location = new Point(8, 6);
            lblItem.Name = "lblItem";
            lblItem.Size = new Size(600, 20);

            btnSelect = NewButton("btnSelect", "&Select", 8, 2);
            btnViewStock = NewButton("btnViewStock", "&View Stock", 104, 3);
            btnClear = NewButton("btnClear", "C&lear", 200, 4);
            btnViewImage = NewButton("btnViewImage", "View &Image", 296, 5);
            btnClose = NewButton("btnClose", "&Close", 520, 6);
            panelBottom.Controls.AddRange(new Control[] { lblItem, btnSelect, btnViewStock, btnClear, btnViewImage, btnClose });
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Height = 64;

            Controls.Add(grdItemWithStock);
            Controls.Add(panelTop);
            Controls.Add(panelBottom);
            Name = "ItemListDelayedSearchDevX";
            Size = new Size(620, 440);
            ResumeLayout(false);
        }
    }
}
