/*
 * Builds the gift voucher revert screen in code, with fixed positions and sizes. The screen has
 * three radio buttons for the search mode, a sequence range with a search button, a booklet grid
 * above a voucher grid, and revert and close buttons. NewGrid creates both grids, and
 * SelectionColumn and TextColumn supply their columns, each bound by its data property name. No
 * click handling or data loading happens here. The internal fields let other code in the same
 * assembly reach the controls.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace IXLEDEX.GiftVoucher.UI
{
    /// <summary>
    /// Gift voucher revert screen: how to find the vouchers (by booklet, by sequence range, by
    /// user-defined number), the booklets found, the vouchers found with their selection, and the
    /// revert and close buttons.
    /// </summary>
    public class xctlGVRevert : XtraUserControl
    {
        internal RadioButton rdoWithBooklet;
        internal RadioButton rdoWithSequence;
        internal RadioButton rdoWithUDF;
        internal TextBox txtSeqFrom;
        internal TextBox txtSeqTo;
        internal Button btnSearch;
        internal DataGridView grdBooklets;
        internal DataGridView grdLeaves;
        internal Button btnRevert;
        internal Button btnClose;

        public xctlGVRevert()
        {
            // Absolute layout fits this size: each grid is 624 wide with an 8 pixel margin on both
            // sides (8 + 624 + 8 = 640), and the buttons at y 464 sit below the voucher grid,
            // which ends at 220 + 236 = 456.
            Size = new Size(640, 500);

            // The radio buttons share one container, so checking one unchecks the other two. The
            // booklet mode is checked at start.
            rdoWithBooklet = new RadioButton { Name = "rdoWithBooklet", Text = "With booklet", Location = new Point(8, 8), Width = 120, Checked = true };
            rdoWithSequence = new RadioButton { Name = "rdoWithSequence", Text = "Without booklet, by sequence", Location = new Point(136, 8), Width = 200 };
            rdoWithUDF = new RadioButton { Name = "rdoWithUDF", Text = "Without booklet, by user-defined number", Location = new Point(344, 8), Width = 280 };
            Controls.Add(rdoWithBooklet);
            Controls.Add(rdoWithSequence);
            Controls.Add(rdoWithUDF);

            Controls.Add(new Label { Text = "Sequence from:", Location = new Point(8, 43), AutoSize = true });
            txtSeqFrom = new TextBox { Name = "txtSeqFrom", Location = new Point(110, 40), Width = 90 };
            Controls.Add(txtSeqFrom);
            Controls.Add(new Label { Text = "to:", Location = new Point(210, 43), AutoSize = true });
            txtSeqTo = new TextBox { Name = "txtSeqTo", Location = new Point(240, 40), Width = 90 };
            Controls.Add(txtSeqTo);
            // The ampersand makes Alt+S the access key. The revert and close buttons do the same
            // with R and C.
            btnSearch = new Button { Name = "btnSearch", Text = "&Search", Location = new Point(344, 38), Width = 90 };
            Controls.Add(btnSearch);

            // The booklet grid spans y 72 to 212, leaving an 8 pixel gap above the voucher grid.
            grdBooklets = NewGrid(new Point(8, 72), new Size(624, 140));
            grdBooklets.Name = "grdBooklets";
            grdBooklets.Columns.Add(SelectionColumn("BookLetSelection"));
            grdBooklets.Columns.Add(TextColumn("GVCategoryName", "Category Name"));
            grdBooklets.Columns.Add(TextColumn("GVBookletNo", "Booklet No."));
            grdBooklets.Columns.Add(TextColumn("NoOfGV", "No. of GV"));
            grdBooklets.Columns.Add(TextColumn("Value", "Value"));
            Controls.Add(grdBooklets);

            grdLeaves = NewGrid(new Point(8, 220), new Size(624, 236));
            grdLeaves.Name = "grdLeaves";
            grdLeaves.Columns.Add(SelectionColumn("GVSelection"));
            grdLeaves.Columns.Add(TextColumn("GVCategoryName", "Category Name"));
            grdLeaves.Columns.Add(TextColumn("GVNo", "GV Number"));
            grdLeaves.Columns.Add(TextColumn("GVNoUDF", "User-defined No."));
            grdLeaves.Columns.Add(TextColumn("Seq", "Sequence"));
            grdLeaves.Columns.Add(TextColumn("GVBookletNo", "Booklet No."));
            grdLeaves.Columns.Add(TextColumn("Value", "Value"));
            Controls.Add(grdLeaves);

            btnRevert = new Button { Name = "btnRevert", Text = "&Revert", Location = new Point(452, 464), Width = 85 };
            btnClose = new Button { Name = "btnClose", Text = "&Close", Location = new Point(547, 464), Width = 85 };
            Controls.Add(btnRevert);
            Controls.Add(btnClose);
        }

        private static DataGridView NewGrid(Point location, Size size)
        {
            // With AutoGenerateColumns off, only the columns added here are shown, even when the
            // bound data has more fields.
            DataGridView grid = new DataGridView
            {
                Location = location,
                Size = size,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
            // A tick is written to the row at once, so the selection counts without leaving the cell.
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                // Commits only while an edit is pending, so the event that follows the commit does
                // nothing further.
                if (grid.IsCurrentCellDirty)
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            return grid;
        }

        /// <summary>A tick box on an int column: 1 selected, 0 not.</summary>
        private static DataGridViewCheckBoxColumn SelectionColumn(string dataPropertyName)
        {
            // The width of 50 is narrower than the 110 of the text columns.
            return new DataGridViewCheckBoxColumn { Name = dataPropertyName, DataPropertyName = dataPropertyName, HeaderText = "Select", TrueValue = 1, FalseValue = 0, Width = 50 };
        }

        private static DataGridViewTextBoxColumn TextColumn(string dataPropertyName, string caption)
        {
            // Read-only text columns leave the tick box as the only editable cell in a row. Widths
            // add up to 50 + 4 × 110 = 490 in the booklet grid, but 50 + 6 × 110 = 710 in the
            // 624-wide voucher grid, so that grid scrolls sideways.
            return new DataGridViewTextBoxColumn { Name = dataPropertyName, DataPropertyName = dataPropertyName, HeaderText = caption, ReadOnly = true, Width = 110 };
        }
    }
}
