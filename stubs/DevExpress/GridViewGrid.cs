// Stand-in for DevExpress WinForms (not served): DevExpress.XtraGrid.Views.Grid.GridView (the table view: options,
// appearances, hit test, cell click, custom draw, row/cell style and per-cell editor events) on the GridControl's
// DataGridView.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>A table view of a grid.</summary>
    public class GridView : ColumnView
    {
        private const int ButtonWidth = 18;

        public GridView()
        {
            OptionsView = new GridOptionsView(this);
            OptionsBehavior = new GridOptionsBehavior(this);
            OptionsSelection = new GridOptionsSelection(this);
            OptionsCustomization = new GridOptionsCustomization();
            OptionsMenu = new GridOptionsMenu();
            OptionsNavigation = new GridOptionsNavigation();
            OptionsPrint = new GridOptionsPrint();
            Appearance = new GridViewAppearances();
            Appearance.Row.Changed += (s, e) => OnOptionsChanged();
            Appearance.HeaderPanel.Changed += (s, e) => OnOptionsChanged();
            Appearance.FocusedRow.Changed += (s, e) => OnOptionsChanged();
            Appearance.SelectedRow.Changed += (s, e) => OnOptionsChanged();
            Appearance.EvenRow.Changed += (s, e) => OnOptionsChanged();
        }

        public GridView(GridControl grid)
            : this()
        {
            GridControl = grid;
        }

        public event RowCellClickEventHandler RowCellClick;

        public event RowClickEventHandler RowClick;

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        public event RowCellStyleEventHandler RowCellStyle;

        public event RowStyleEventHandler RowStyle;

        public event CustomRowCellEditEventHandler CustomRowCellEdit;

        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;

        public GridOptionsView OptionsView { get; private set; }

        public GridOptionsBehavior OptionsBehavior { get; private set; }

        public GridOptionsSelection OptionsSelection { get; private set; }

        public GridOptionsCustomization OptionsCustomization { get; private set; }

        public GridOptionsMenu OptionsMenu { get; private set; }

        public GridOptionsNavigation OptionsNavigation { get; private set; }

        public GridOptionsPrint OptionsPrint { get; private set; }

        public GridViewAppearances Appearance { get; private set; }

        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;

        private int _rowHeight = -1;

        public int RowHeight
        {
            get { return _rowHeight; }
            set { _rowHeight = value; OnOptionsChanged(); }
        }

        public int GroupRowHeight { get; set; } = -1;

        public object Images { get; set; }

        public Rectangle CustomizationFormBounds { get; set; }

        /// <summary>What lies under a point given in the grid's client coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            GridHitInfo info = new GridHitInfo();
            info.HitPoint = pt;
            info.View = this;
            GridControl g = GridControl;
            if (g == null)
            {
                return info;
            }
            DataGridView.HitTestInfo hit = g.HitTest(pt.X, pt.Y);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    info.HitTest = GridHitTest.RowCell;
                    info.RowHandle = hit.RowIndex;
                    info.Column = ColumnAt(hit.ColumnIndex);
                    break;
                case DataGridViewHitTestType.RowHeader:
                    info.HitTest = GridHitTest.RowIndicator;
                    info.RowHandle = hit.RowIndex;
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    info.HitTest = GridHitTest.Column;
                    info.Column = ColumnAt(hit.ColumnIndex);
                    break;
                default:
                    // Any other spot inside the control, scroll bars included, gives EmptyRow in
                    // this stub, whereas DevExpress reports scroll bars and other areas with their
                    // own GridHitTest values.
                    info.HitTest = g.ClientRectangle.Contains(pt) ? GridHitTest.EmptyRow : GridHitTest.None;
                    break;
            }
            return info;
        }

        public GridHitInfo CalcHitInfo(int x, int y)
        {
            return CalcHitInfo(new Point(x, y));
        }

        protected internal override RepositoryItem GetCellEditor(int rowHandle, GridColumn column)
        {
            RepositoryItem item = base.GetCellEditor(rowHandle, column);
            if (CustomRowCellEdit != null && column != null && IsDataRow(rowHandle))
            {
                CustomRowCellEditEventArgs e = new CustomRowCellEditEventArgs(rowHandle, column, item);
                e.CellValue = GetRowCellValue(rowHandle, column);
                CustomRowCellEdit(this, e);
                item = e.RepositoryItem;
            }
            // In this stub this event is raised whenever the focused row's cell editor is looked
            // up, also for painting and clicks, while DevExpress raises
            // CustomRowCellEditForEditing only when an in-place editor is about to open for
            // editing.
            if (CustomRowCellEditForEditing != null && column != null && rowHandle == FocusedRowHandle)
            {
                CustomRowCellEditEventArgs e = new CustomRowCellEditEventArgs(rowHandle, column, item);
                CustomRowCellEditForEditing(this, e);
                item = e.RepositoryItem;
            }
            return item;
        }

        protected override bool IsColumnReadOnly(GridColumn c)
        {
            return base.IsColumnReadOnly(c) || !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
        }

        protected override void ApplyViewOptions(GridControl grid)
        {
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            grid.AutoSizeRowsMode = OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
            grid.MultiSelect = OptionsSelection.MultiSelect;
            grid.StandardTab = OptionsBehavior.FocusLeaveOnTab;
            grid.AllowUserToAddRows = OptionsBehavior.AllowAddRows == DefaultBoolean.True && OptionsView.NewItemRowPosition != NewItemRowPosition.None;
            grid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            grid.ReadOnly = false;
            bool horizontal = OptionsView.ShowHorizontalLines != DefaultBoolean.False;
            bool vertical = OptionsView.ShowVerticalLines != DefaultBoolean.False;
            grid.CellBorderStyle = horizontal && vertical ? DataGridViewCellBorderStyle.Single
                : horizontal ? DataGridViewCellBorderStyle.SingleHorizontal
                : vertical ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            if (_rowHeight > 0)
            {
                grid.RowTemplate.Height = _rowHeight;
                foreach (DataGridViewRow r in grid.Rows)
                {
                    r.Height = _rowHeight;
                }
            }
            Appearance.Row.ApplyTo(grid.DefaultCellStyle);
            Appearance.HeaderPanel.ApplyTo(grid.ColumnHeadersDefaultCellStyle);
            AppearanceObject focused = Appearance.FocusedRow;
            if (!focused.BackColor.IsEmpty)
            {
                grid.DefaultCellStyle.SelectionBackColor = focused.BackColor;
            }
            if (!focused.ForeColor.IsEmpty)
            {
                grid.DefaultCellStyle.SelectionForeColor = focused.ForeColor;
            }
            if (OptionsView.EnableAppearanceEvenRow)
            {
                Appearance.EvenRow.ApplyTo(grid.AlternatingRowsDefaultCellStyle);
            }
        }

        protected override void FormatCell(int rowHandle, GridColumn column, DataGridViewCellStyle style)
        {
            // RowStyle is raised here for each cell of a row, unlike DevExpress, which raises it
            // once per row when the row is painted.
            if (RowStyle != null)
            {
                AppearanceObject row = new AppearanceObject();
                RowStyle(this, new RowStyleEventArgs(rowHandle, row));
                row.ApplyTo(style);
            }
            if (RowCellStyle != null)
            {
                AppearanceObject cell = new AppearanceObject();
                RowCellStyle(this, new RowCellStyleEventArgs(rowHandle, column, cell, GetRowCellValue(rowHandle, column)));
                cell.ApplyTo(style);
            }
            if (rowHandle == FocusedRowHandle && Appearance.FocusedRow.Font != null)
            {
                style.Font = Appearance.FocusedRow.Font;
            }
        }

        protected override void AttachGrid(GridControl grid)
        {
            grid.CellPainting += Grid_CellPainting;
            grid.CellMouseClick += Grid_CellMouseClick;
            grid.CellDoubleClick += Grid_CellDoubleClick;
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= RowCount || e.ColumnIndex < 0)
            {
                return;
            }
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (column == null)
            {
                return;
            }
            RepositoryItemButtonEdit buttons = GetCellEditor(e.RowIndex, column) as RepositoryItemButtonEdit;
            bool drawButtons = buttons != null && !(buttons is RepositoryItemPopupBase) && buttons.Buttons.Count > 0;
            if (CustomDrawCell == null && !drawButtons)
            {
                return;
            }
            object value = GetRowCellValue(e.RowIndex, column);
            string text = Convert.ToString(e.FormattedValue);
            bool handled = false;
            if (CustomDrawCell != null)
            {
                // A first pass on a scratch surface collects the appearance the handler sets; the cell is
                // painted with it; a second pass lets the handler draw over the painted cell.
                AppearanceObject appearance = new AppearanceObject();
                using (Bitmap scratch = new Bitmap(1, 1))
                using (Graphics sg = Graphics.FromImage(scratch))
                {
                    RowCellCustomDrawEventArgs first = new RowCellCustomDrawEventArgs(sg, e.CellBounds, appearance, e.RowIndex, column, value, text);
                    // The handler thus runs twice for each painted cell, unlike DevExpress, which
                    // raises CustomDrawCell once per cell on the real Graphics; anything a handler
                    // draws in this first call goes to a 1x1 bitmap and is lost.
                    CustomDrawCell(this, first);
                    handled = first.Handled;
                }
                appearance.ApplyTo(e.CellStyle);
            }
            if (!handled)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                if (drawButtons)
                {
                    int right = e.CellBounds.Right - 2;
                    foreach (EditorButton b in buttons.Buttons)
                    {
                        if (!b.Visible)
                        {
                            continue;
                        }
                        Rectangle r = new Rectangle(right - ButtonWidth, e.CellBounds.Top + 2, ButtonWidth, e.CellBounds.Height - 5);
                        ControlPaint.DrawButton(e.Graphics, r, b.Enabled ? ButtonState.Normal : ButtonState.Inactive);
                        TextRenderer.DrawText(e.Graphics, b.DisplayText, e.CellStyle.Font, r, b.Enabled ? SystemColors.ControlText : SystemColors.GrayText,
                            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        right -= ButtonWidth;
                    }
                }
            }
            if (CustomDrawCell != null)
            {
                CustomDrawCell(this, new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, new AppearanceObject(), e.RowIndex, column, value, text));
            }
            e.Handled = true;
        }

        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= RowCount)
            {
                return;
            }
            GridControl g = GridControl;
            GridColumn column = e.ColumnIndex >= 0 ? ColumnAt(e.ColumnIndex) : null;
            Rectangle cell = e.ColumnIndex >= 0 ? g.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false) : g.GetRowDisplayRectangle(e.RowIndex, false);
            MouseEventArgs me = new MouseEventArgs(e.Button, e.Clicks, cell.Left + e.X, cell.Top + e.Y, e.Delta);
            if (column != null)
            {
                RowCellClick?.Invoke(this, new RowCellClickEventArgs(me, e.RowIndex, column, GetRowCellValue(e.RowIndex, column)));
                RepositoryItemButtonEdit buttons = GetCellEditor(e.RowIndex, column) as RepositoryItemButtonEdit;
                if (buttons != null && !(buttons is RepositoryItemPopupBase) && e.Button == MouseButtons.Left)
                {
                    int right = cell.Width - 2;
                    foreach (EditorButton b in buttons.Buttons)
                    {
                        if (!b.Visible)
                        {
                            continue;
                        }
                        if (e.X >= right - ButtonWidth && e.X < right)
                        {
                            buttons.PerformClick(InPlaceEditor(buttons), b);
                            break;
                        }
                        right -= ButtonWidth;
                    }
                }
            }
            RowClick?.Invoke(this, new RowClickEventArgs(me, e.RowIndex));
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= RowCount)
            {
                return;
            }
            RepositoryItem item = GetCellEditor(e.RowIndex, ColumnAt(e.ColumnIndex));
            if (item != null)
            {
                item.RaiseDoubleClick(InPlaceEditor(item));
            }
        }

        protected internal override void RaiseKeyDown(KeyEventArgs e)
        {
            base.RaiseKeyDown(e);
            if (!e.Handled && GridControl != null && !GridControl.IsCurrentCellInEditMode)
            {
                RepositoryItem item = FocusedCellEditor();
                if (item != null)
                {
                    item.RaiseKeyDown(InPlaceEditor(item), e);
                }
            }
        }

        protected internal override void RaiseKeyPress(KeyPressEventArgs e)
        {
            base.RaiseKeyPress(e);
            if (!e.Handled && GridControl != null && !GridControl.IsCurrentCellInEditMode)
            {
                RepositoryItem item = FocusedCellEditor();
                if (item != null)
                {
                    item.RaiseKeyPress(InPlaceEditor(item), e);
                }
            }
        }
    }
}
