/*
 * Builds a fixed-layout panel entirely in code: three label rows at the top, a barcode box with an
 * Add button, an item grid and three buttons along the bottom. Every child control is a public
 * field, so code outside the class sets the label texts, binds the grid and attaches the button
 * handlers. The class itself holds no data and handles no events. The grid shows values only for a
 * data source whose field names match Barcode, ItemName, Qty, UnitValue and Value.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The get-item selection of a bill-level promotion: the promotion's name and description,
    /// the allowed and selected quantity or value, a barcode box to add items and the grid of the
    /// items picked (MemoLevelGetItemSelectionPresenter fills and drives it).
    /// </summary>
    public class xctlMemoLevelGetItemSelection : XtraUserControl
    {
        public LabelControl lblPromotionName;
        public LabelControl lblPromotionDescription;
        public LabelControl lblAllowedLabel;
        public LabelControl lblAllowedValue;
        public LabelControl lblTakenLabel;
        public LabelControl lblTakenValue;
        public ButtonEdit btnEditSelectItem;
        public SimpleButton btnPopulateItem;
        public SimpleButton btnRemove;
        public SimpleButton btnRemoveAll;
        public SimpleButton btnCancel;
        public GridControl gridBillPromoItems;
        public GridView gridView1;

        public xctlMemoLevelGetItemSelection()
        {
            lblPromotionName = new LabelControl { Location = new Point(8, 8), AutoSize = true };
            lblPromotionDescription = new LabelControl { Location = new Point(8, 30), AutoSize = true };
            // Row y=56 holds two caption/value pairs, with captions at x=8 and 220 and their
            // values 122 pixels to the right of each.
            lblAllowedLabel = new LabelControl { Location = new Point(8, 56), AutoSize = true };
            lblAllowedValue = new LabelControl { Location = new Point(130, 56), AutoSize = true };
            lblTakenLabel = new LabelControl { Location = new Point(220, 56), AutoSize = true };
            lblTakenValue = new LabelControl { Location = new Point(342, 56), AutoSize = true };
            btnEditSelectItem = new ButtonEdit { Location = new Point(8, 82), Width = 240 };
            btnPopulateItem = new SimpleButton { Location = new Point(256, 80), Text = "Add" };
            btnRemove = new SimpleButton { Location = new Point(8, 370), Text = "Remove" };
            btnRemoveAll = new SimpleButton { Location = new Point(96, 370), Text = "Remove All" };
            btnCancel = new SimpleButton { Location = new Point(420, 370), Text = "Close" };

            gridBillPromoItems = new GridControl { Location = new Point(8, 112), Size = new Size(500, 250) };
            gridView1 = new GridView();
            // VisibleIndex 0 to 4 sets the left-to-right order of the columns.
            gridView1.Columns.AddRange(new GridColumn[]
            {
                NewColumn("Barcode", "Barcode", 0),
                NewColumn("ItemName", "Item Name", 1),
                NewColumn("Qty", "Qty", 2),
                NewColumn("UnitValue", "Unit Value", 3),
                NewColumn("Value", "Value", 4)
            });
            // Setting MainView makes gridView1 the view the grid displays.
            gridView1.GridControl = gridBillPromoItems;
            gridBillPromoItems.MainView = gridView1;

            // The grid spans y=112 to 362 (112+250), so the buttons at y=370 sit 8 pixels below
            // it.
            Controls.AddRange(new Control[]
            {
                lblPromotionName, lblPromotionDescription, lblAllowedLabel, lblAllowedValue,
                lblTakenLabel, lblTakenValue, btnEditSelectItem, btnPopulateItem,
                gridBillPromoItems, btnRemove, btnRemoveAll, btnCancel
            });
            // A width of 520 leaves 12 pixels to the right of the grid (8+500=508).
            Size = new Size(520, 404);
        }

        private static GridColumn NewColumn(string fieldName, string caption, int visibleIndex)
        {
            GridColumn column = new GridColumn();
            column.FieldName = fieldName;
            column.Caption = caption;
            // For example, "Qty" gives "colQty"; names stay distinct as long as field names
            // differ.
            column.Name = "col" + fieldName;
            column.Visible = true;
            column.VisibleIndex = visibleIndex;
            return column;
        }
    }
}
