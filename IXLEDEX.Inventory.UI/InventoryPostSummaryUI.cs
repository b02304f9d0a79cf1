/*
 * Builds a hosted view that lists two item tables under a title carrying the document number. Each
 * table is shown in a read-only grid below its own label. The grids bind straight to the tables
 * passed in, so they show whatever columns those tables have. The Close button removes the view
 * from its host region under its registered name. A subclass in the older namespace only forwards
 * the constructor, so both names build the same view.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

namespace IXLEDEX.Inventory.UI.WinForm
{
    /// <summary>
    /// Summary shown after a document's inventory post failed: the items that could not be
    /// posted and the non-inventory items that were skipped, under the document number.
    /// </summary>
    public class InventoryPostSummaryUI : ViewPart
    {
        private readonly Label lblErrorItems;
        private readonly Label lblNonInventoryItems;
        private readonly DataGridView grdErrorItems;
        private readonly DataGridView grdNonInventoryItems;
        private readonly Button btnClose;

        public InventoryPostSummaryUI(DataTable errorItems, DataTable nonInventoryItems, string docNumber)
        {
            // A null docNumber leaves the title ending after the dash.
            DisplayName = "Inventory Post Summary - " + docNumber;
            SupportsSizing = true;
            Size = new Size(640, 420);

            lblErrorItems = new Label { Text = "Items not posted", Dock = DockStyle.Top, Height = 20 };
            grdErrorItems = CreateGrid(errorItems);
            lblNonInventoryItems = new Label { Text = "Non-inventory items", Dock = DockStyle.Top, Height = 20 };
            grdNonInventoryItems = CreateGrid(nonInventoryItems);
            btnClose = new Button { Text = "&Close", Dock = DockStyle.Bottom, Height = 28 };
            btnClose.Click += new EventHandler(btnClose_Click);

            // Four rows: a fixed 20 pixels for each label, while the two grids split the rest of
            // the height evenly at 50 percent each.
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4 };
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.Controls.Add(lblErrorItems, 0, 0);
            layout.Controls.Add(grdErrorItems, 0, 1);
            layout.Controls.Add(lblNonInventoryItems, 0, 2);
            layout.Controls.Add(grdNonInventoryItems, 0, 3);

            // The Fill layout is added before the bottom-docked button, so docking places the
            // button first and the layout takes only the space above it.
            Controls.Add(layout);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            InitialFocus = btnClose;
        }

        private static DataGridView CreateGrid(DataTable items)
        {
            // Users cannot edit, add or delete rows, and bound rows reflect any later change made
            // to the same table.
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                DataSource = items
            };
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // When the view has no host region the click does nothing, and the view stays where it
            // is.
            if (HostRegion != null)
                HostRegion.RemoveView(RegisteredName);
        }
    }
}

namespace IXLEDEX.Inventory.UI
{
    /// <summary>The same summary under the namespace the older screens use.</summary>
    public class InventoryPostSummaryUI : WinForm.InventoryPostSummaryUI
    {
        /// <summary>
        /// Passes all three arguments to the base constructor unchanged and adds no behaviour of
        /// its own.
        /// </summary>
        public InventoryPostSummaryUI(DataTable errorItems, DataTable nonInventoryItems, string docNumber)
            : base(errorItems, nonInventoryItems, docNumber)
        {
        }
    }
}
