/*
 * Connects the lookup control's buttons, grid and search box to one table and records which rows
 * the user accepted. Load must run before the window is shown: it fixes the selection column, in
 * multiple mode only, adds that column when missing and binds the table. OK, Enter and a
 * double-click in single mode all go through Accept, which reads either the ticked rows or the
 * current row and closes the hosting form with OK. Cancel and Escape clear the selection and close
 * with Cancel, and typing in the search box becomes a row filter on the table's default view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;

namespace VeldeBex.Windows.Forms.Lookup.Presenter
{
    /// <summary>
    /// Drives the lookup control: a search box, a grid of the rows and OK/Cancel. In multiple
    /// selection the rows are ticked in a boolean selection column.
    /// </summary>
    public class LookupPresenter : PresenterBase
    {
        /// <summary>The selection column a lookup reader adds when asked for data with selection.</summary>
        public const string DefaultSelectionColumn = "Selected";

        private readonly LookupSelectionModes _mode;
        private readonly LookupControl _ui;
        private DataTable _table;
        private string _selectionColumn;
        /// <summary>
        /// Starts empty, so GetSelection returns an empty array rather than null before any choice
        /// and after a cancel.
        /// </summary>
        private DataRow[] _selection = new DataRow[0];

        public LookupPresenter(LookupSelectionModes mode)
        {
            _mode = mode;
            _ui = new LookupControl();
            UI = _ui;
            _ui.OkButton.Click += OkButton_Click;
            _ui.CancelButton.Click += CancelButton_Click;
            _ui.Grid.CellDoubleClick += Grid_CellDoubleClick;
            _ui.Grid.KeyDown += Grid_KeyDown;
            _ui.SearchBox.TextChanged += SearchBox_TextChanged;
            _ui.SearchBox.KeyDown += SearchBox_KeyDown;
        }

        /// <summary>
        /// Shows the table. In multiple selection <paramref name="selectionColumn"/> names the
        /// boolean column the user ticks; it is added when the table lacks it.
        /// </summary>
        public void Load(DataTable table, string selectionColumn)
        {
            _table = table;
            // Single mode never has a selection column, even when one is passed; multiple mode
            // falls back to "Selected" when none is given.
            _selectionColumn = IsMultiple ? (string.IsNullOrEmpty(selectionColumn) ? DefaultSelectionColumn : selectionColumn) : null;
            if (_selectionColumn != null && !_table.Columns.Contains(_selectionColumn))
            {
                DataColumn column = new DataColumn(_selectionColumn, typeof(bool));
                column.DefaultValue = false;
                _table.Columns.Add(column);
                // The added column defaults to false, so existing rows start unticked, and it is
                // moved to the first position so the tick box shows leftmost.
                column.SetOrdinal(0);
            }
            _ui.Bind(_table, _selectionColumn);
        }

        /// <summary>The rows chosen when the user pressed OK; empty otherwise.</summary>
        public DataRow[] GetSelection()
        {
            return _selection;
        }

        private bool IsMultiple
        {
            get { return _mode == LookupSelectionModes.MultipleSelection; }
        }

        private void Accept()
        {
            // EndEdit commits a tick still being edited in a check-box cell, so the tick is in the
            // row before the rows are read.
            _ui.Grid.EndEdit();
            List<DataRow> rows = new List<DataRow>();
            if (_table != null)
            {
                if (IsMultiple)
                {
                    foreach (DataRow row in _table.Rows)
                    {
                        // Deleted rows are skipped because their values cannot be read; a DBNull
                        // tick fails the bool test and counts as unticked.
                        if (row.RowState != DataRowState.Deleted && row[_selectionColumn] is bool && (bool)row[_selectionColumn])
                            rows.Add(row);
                    }
                }
                else if (_ui.Grid.CurrentRow != null)
                {
                    // In single mode the chosen row is the grid's current row, reached through its
                    // DataRowView; with no current row the selection is empty.
                    DataRowView view = _ui.Grid.CurrentRow.DataBoundItem as DataRowView;
                    if (view != null) rows.Add(view.Row);
                }
            }
            _selection = rows.ToArray();
            Close(DialogResult.OK);
        }

        private void Close(DialogResult result)
        {
            Form form = _ui.FindForm();
            // When the control is not in a form, nothing is closed, but the selection is already
            // stored.
            if (form == null) return;
            form.DialogResult = result;
            form.Close();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            Accept();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            _selection = new DataRow[0];
            Close(DialogResult.Cancel);
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the header row; in multiple mode a double-click does nothing
            // here and rows are chosen by ticking.
            if (e.RowIndex >= 0 && !IsMultiple) Accept();
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter accepts in either mode, taking the ticked rows or the current row.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                Accept();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                CancelButton_Click(sender, e);
            }
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                // The Down arrow moves focus from the search box into the grid, so a row can be
                // picked by keyboard.
                _ui.Grid.Focus();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                Accept();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                CancelButton_Click(sender, e);
            }
        }

        /// <summary>Keeps the rows with a visible column whose text contains the search text.</summary>
        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            if (_table == null) return;
            // Quotes are doubled for the string literal, and [, % and * are wrapped in brackets so
            // LIKE matches them literally; "[" is replaced first, so the brackets added for % and
            // * are not escaped again, and "50%" becomes "50[%]".
            string text = _ui.SearchBox.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            List<string> parts = new List<string>();
            if (text.Length > 0)
            {
                foreach (DataGridViewColumn column in _ui.Grid.Columns)
                {
                    if (!column.Visible || string.IsNullOrEmpty(column.DataPropertyName)) continue;
                    // Hidden columns, unbound columns and the tick column are not searched.
                    if (column.DataPropertyName == _selectionColumn) continue;
                    // Each column is converted to text so numbers and dates can match too; text
                    // "ab" over Name and Code gives "CONVERT([Name], 'System.String') LIKE '%ab%'
                    // OR CONVERT([Code], 'System.String') LIKE '%ab%'".
                    parts.Add(string.Format("CONVERT([{0}], 'System.String') LIKE '%{1}%'",
                        column.DataPropertyName.Replace("]", "\\]"), text));
                }
            }
            // An empty search gives an empty filter, which shows all rows again.
            _table.DefaultView.RowFilter = string.Join(" OR ", parts.ToArray());
        }
    }
}
