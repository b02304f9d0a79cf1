using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace VeldeBex.Windows.Forms.Controls
{
    /// <summary>
    /// The application's grid. Bound to a data table, it takes the column captions, visibility,
    /// widths (in percent of the grid's width), formats and read-only flags that the business
    /// layer put in the extended properties of the table and its columns. A double-click on a
    /// data row clicks <see cref="DoubleClickActionButton"/>.
    /// </summary>
    public class VeldeBexFlexGrid : C1FlexGrid
    {
        private readonly Dictionary<string, double> _widthPercentages = new Dictionary<string, double>();
        private DataTable _boundTable;
        private int _groupCol = -1;
        private Font _groupFont;

        public VeldeBexFlexGrid()
        {
            // Columns made again by the binding (e.g. when the grid first gets its form) take the
            // properties again.
            InnerGrid.DataBindingComplete += (s, e) => ApplyExtendedProperties();
            InnerGrid.CellFormatting += InnerGrid_CellFormatting;
            InnerGrid.RowPostPaint += InnerGrid_RowPostPaint;
        }

        /// <summary>The button a double-click on a data row clicks; null for none.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IButtonControl DoubleClickActionButton { get; set; }

        public override void SetDataBinding(object dataSource, string dataMember)
        {
            _groupCol = -1;
            base.SetDataBinding(dataSource, dataMember);
            _boundTable = TableOf(dataSource, dataMember);
            ApplyExtendedProperties();
        }

        /// <summary>
        /// Gives the grid (when <paramref name="show"/>) a context menu to copy the current row or
        /// save the rows shown to a CSV file named after the list.
        /// </summary>
        public void ShowContextMenu(string listName, bool show)
        {
            if (!show)
            {
                ContextMenuStrip = null;
                return;
            }
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("&Copy row", null, (s, e) => CopyCurrentRow());
            menu.Items.Add("&Export to file...", null, (s, e) => ExportToFile(listName));
            ContextMenuStrip = menu;
        }

        /// <summary>
        /// Schedule values stay in the application's own schedule notation in the grid and in the
        /// store; the scheduler turns them into cron expressions when it plans the jobs.
        /// </summary>
        public void TranslateScheduleStringToCron()
        {
            EndEditing();
        }

        /// <summary>The counterpart of <see cref="TranslateScheduleStringToCron"/>.</summary>
        public void TranslateScheduleCronToString()
        {
            EndEditing();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (DoubleClickActionButton == null) return;
            if (Row < Rows.Fixed || Row >= Rows.Count) return;
            Control button = DoubleClickActionButton as Control;
            if (button != null && (!button.Enabled || !button.Visible)) return;
            DoubleClickActionButton.PerformClick();
        }

        protected override void OnAfterDataRefresh(ListChangedEventArgs e)
        {
            base.OnAfterDataRefresh(e);
            ApplyGroupRows();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ApplyWidths();
        }

        #region Extended properties
        private void ApplyExtendedProperties()
        {
            _widthPercentages.Clear();
            if (_boundTable == null) return;

            PropertyCollection tableProperties = _boundTable.ExtendedProperties;
            bool? readOnly = ExtendedPropertyReader.GetBool(tableProperties, "ReadOnly");
            if (readOnly.HasValue) AllowEditing = !readOnly.Value;
            bool? sorting = ExtendedPropertyReader.GetBool(tableProperties, "AllowSorting");
            if (sorting.HasValue) AllowSorting = sorting.Value ? AllowSortingEnum.SingleColumn : AllowSortingEnum.None;

            for (int i = Cols.Fixed; i < Cols.Count; i++)
            {
                Column gridColumn = Cols[i];
                DataColumn column = _boundTable.Columns[gridColumn.Name];
                if (column == null) continue;
                PropertyCollection p = column.ExtendedProperties;

                string caption = ExtendedPropertyReader.GetString(p, "Caption");
                if (!string.IsNullOrEmpty(caption)) gridColumn.Caption = caption;
                bool? visible = ExtendedPropertyReader.GetBool(p, "Visible");
                if (visible.HasValue) gridColumn.Visible = visible.Value;
                string format = ExtendedPropertyReader.GetString(p, "Format");
                if (!string.IsNullOrEmpty(format)) gridColumn.Format = format;
                bool? forceBoolean = ExtendedPropertyReader.GetBool(p, "ForceBoolean");
                if (forceBoolean == true) gridColumn.DataType = typeof(bool);
                bool? columnReadOnly = ExtendedPropertyReader.GetBool(p, "ReadOnly");
                if (columnReadOnly == true) gridColumn.AllowEditing = false;
                // A column shown as fixed (the row's heading, e.g. the payment mode) shows and is not edited.
                if (ExtendedPropertyReader.GetBool(p, "ShowAsFixed") == true) { gridColumn.Visible = true; gridColumn.AllowEditing = false; }
                double? width = ExtendedPropertyReader.GetNumber(p, "WidthInPercentage");
                if (width.HasValue && width.Value > 0) _widthPercentages[gridColumn.Name] = width.Value;
                else if (width.HasValue && width.Value == 0) gridColumn.Visible = false;
            }
            // The rows are grouped by the column the table's GroupBy names (as the grid's column
            // index over the table's columns): the column is not shown, each group's first row
            // carries its value in a band above it.
            double? groupBy = ExtendedPropertyReader.GetNumber(tableProperties, "GroupBy");
            int groupColumn = groupBy.HasValue ? (int)groupBy.Value - Cols.Fixed : -1;
            _groupCol = groupColumn >= 0 && groupColumn < _boundTable.Columns.Count && Cols.Contains(_boundTable.Columns[groupColumn].ColumnName)
                ? Cols[_boundTable.Columns[groupColumn].ColumnName].Index : -1;
            if (_groupCol >= 0) Cols[_groupCol].Visible = false;
            ApplyGroupRows();
            ApplyWidths();
        }

        private bool StartsGroup(int dgvRow)
        {
            if (_groupCol < 0 || dgvRow < 0 || dgvRow >= InnerGrid.Rows.Count) return false;
            int column = _groupCol - Cols.Fixed;
            return dgvRow == 0 || !Equals(InnerGrid.Rows[dgvRow].Cells[column].Value, InnerGrid.Rows[dgvRow - 1].Cells[column].Value);
        }

        /// <summary>A group's first row is twice as high: its band above, its cells below.</summary>
        private void ApplyGroupRows()
        {
            if (_groupCol < 0) return;
            int height = InnerGrid.RowTemplate.Height;
            foreach (DataGridViewRow row in InnerGrid.Rows)
            {
                int wanted = StartsGroup(row.Index) ? 2 * height : height;
                if (row.Height != wanted) row.Height = wanted;
            }
        }

        private void InnerGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (!StartsGroup(e.RowIndex)) return;
            e.CellStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
        }

        private void InnerGrid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (!StartsGroup(e.RowIndex)) return;
            if (_groupFont == null) _groupFont = new Font(InnerGrid.Font, FontStyle.Bold);
            Rectangle band = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, InnerGrid.ClientSize.Width, InnerGrid.RowTemplate.Height);
            e.Graphics.FillRectangle(SystemBrushes.Control, band);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(InnerGrid.Rows[e.RowIndex].Cells[_groupCol - Cols.Fixed].Value), _groupFont,
                band, SystemColors.ControlText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }

        /// <summary>Sizes the columns that have a width percentage to that share of the client width.</summary>
        private void ApplyWidths()
        {
            if (_widthPercentages.Count == 0) return;
            int available = ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 4;
            for (int i = 0; i < Cols.Fixed && i < Cols.Count; i++)
                available -= Cols[i].WidthDisplay;
            if (available <= 0) return;
            foreach (KeyValuePair<string, double> pair in _widthPercentages)
            {
                if (!Cols.Contains(pair.Key)) continue;
                Column column = Cols[pair.Key];
                if (column.Visible) column.Width = Math.Max(10, (int)(available * pair.Value / 100.0));
            }
        }

        private static DataTable TableOf(object dataSource, string dataMember)
        {
            BindingSource bindingSource = dataSource as BindingSource;
            if (bindingSource != null)
                return TableOf(bindingSource.DataSource, bindingSource.DataMember);
            DataTable table = dataSource as DataTable;
            if (table != null) return table;
            DataView view = dataSource as DataView;
            if (view != null) return view.Table;
            DataSet set = dataSource as DataSet;
            if (set != null)
            {
                if (!string.IsNullOrEmpty(dataMember) && set.Tables.Contains(dataMember)) return set.Tables[dataMember];
                return set.Tables.Count > 0 ? set.Tables[0] : null;
            }
            return null;
        }
        #endregion

        #region Context menu
        private void EndEditing()
        {
            if (InnerGrid != null && InnerGrid.IsCurrentCellInEditMode) InnerGrid.EndEdit();
        }

        private void CopyCurrentRow()
        {
            if (Row < Rows.Fixed) return;
            List<string> cells = new List<string>();
            for (int c = Cols.Fixed; c < Cols.Count; c++)
            {
                if (!Cols[c].Visible) continue;
                object value = GetData(Row, c);
                cells.Add(value == null ? string.Empty : value.ToString());
            }
            Clipboard.SetText(string.Join("\t", cells.ToArray()));
        }

        private void ExportToFile(string listName)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                dialog.FileName = (string.IsNullOrEmpty(listName) ? Name : listName) + ".csv";
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;

                StringBuilder text = new StringBuilder();
                for (int r = 0; r < Rows.Count; r++)
                {
                    if (r >= Rows.Fixed && !Rows[r].Visible) continue;
                    List<string> cells = new List<string>();
                    for (int c = Cols.Fixed; c < Cols.Count; c++)
                    {
                        if (!Cols[c].Visible) continue;
                        object value = r < Rows.Fixed ? (object)Cols[c].Caption : GetData(r, c);
                        string cell = value == null ? string.Empty : value.ToString();
                        cells.Add("\"" + cell.Replace("\"", "\"\"") + "\"");
                    }
                    text.AppendLine(string.Join(",", cells.ToArray()));
                }
                File.WriteAllText(dialog.FileName, text.ToString(), Encoding.UTF8);
            }
        }
        #endregion
    }
}
