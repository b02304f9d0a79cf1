using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VeldeBex.Windows.Forms.Lookup
{
    /// <summary>The control a lookup shows: search box, grid, OK and Cancel.</summary>
    internal class LookupControl : XtraUserControl
    {
        public LookupControl()
        {
            SearchBox = new TextBox { Dock = DockStyle.Top };
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Window
            };
            OkButton = new Button { Text = "&OK", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            CancelButton = new Button { Text = "&Cancel", Anchor = AnchorStyles.Top | AnchorStyles.Right };

            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            buttons.Controls.Add(OkButton);
            buttons.Controls.Add(CancelButton);
            // On each resize Cancel sits 6 pixels from the right and OK 6 pixels left of it; with
            // a 500-pixel strip and default 75-pixel buttons, Cancel is at x 419 and OK at x 338.
            buttons.Resize += (s, e) =>
            {
                CancelButton.Location = new Point(buttons.Width - CancelButton.Width - 6, 5);
                OkButton.Location = new Point(CancelButton.Left - OkButton.Width - 6, 5);
            };

            Grid.DataBindingComplete += Grid_DataBindingComplete;
            // The grid is added first, so it is frontmost in the z-order; WinForms docks from the
            // back, so the search box and the button strip take their space before the grid fills
            // what remains.
            Controls.Add(Grid);
            Controls.Add(SearchBox);
            Controls.Add(buttons);
            Size = new Size(500, 400);
        }

        public TextBox SearchBox { get; private set; }
        public DataGridView Grid { get; private set; }
        public Button OkButton { get; private set; }
        public Button CancelButton { get; private set; }

        /// <summary>
        /// Shows the table with the captions, visibility, widths and formats set in its columns'
        /// extended properties; only the selection column can be edited.
        /// </summary>
        public void Bind(DataTable table, string selectionColumn)
        {
            _table = table;
            _selectionColumn = selectionColumn;
            // With no selection column the whole grid is read-only, as in single choice; otherwise
            // the per-column flags leave only the selection column editable.
            Grid.ReadOnly = selectionColumn == null;
            Grid.DataSource = table;
            ApplyColumnSettings();
        }

        private DataTable _table;
        private string _selectionColumn;

        private void Grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // A Reset follows a full rebind, after which the columns are generated again, so the
            // settings are applied once more.
            if (e.ListChangedType == System.ComponentModel.ListChangedType.Reset) ApplyColumnSettings();
        }

        /// <summary>Columns exist only once the grid is bound in a form, so this runs again then.</summary>
        private void ApplyColumnSettings()
        {
            if (_table == null) return;
            DataTable table = _table;
            string selectionColumn = _selectionColumn;
            foreach (DataGridViewColumn gridColumn in Grid.Columns)
            {
                DataColumn column = table.Columns[gridColumn.DataPropertyName];
                // Grid columns with no matching table column keep their generated settings.
                if (column == null) continue;
                PropertyCollection p = column.ExtendedProperties;
                string caption = ExtendedPropertyReader.GetString(p, "Caption");
                if (!string.IsNullOrEmpty(caption)) gridColumn.HeaderText = caption;
                bool? visible = ExtendedPropertyReader.GetBool(p, "Visible");
                if (visible.HasValue) gridColumn.Visible = visible.Value;
                double? width = ExtendedPropertyReader.GetNumber(p, "WidthInPercentage");
                // In Fill mode the columns share the width in proportion to FillWeight, so
                // percentages of 30 and 70 give a 3:7 split; zero or negative values are ignored.
                if (width.HasValue && width.Value > 0) gridColumn.FillWeight = (float)width.Value;
                string format = ExtendedPropertyReader.GetString(p, "Format");
                if (!string.IsNullOrEmpty(format)) gridColumn.DefaultCellStyle.Format = format;
                gridColumn.ReadOnly = column.ColumnName != selectionColumn;
                // The selection column overrides its extended settings: no header, a narrow weight
                // of 8, and always shown, even when marked hidden.
                if (column.ColumnName == selectionColumn)
                {
                    gridColumn.HeaderText = string.Empty;
                    gridColumn.FillWeight = 8;
                    gridColumn.Visible = true;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Focus starts in the search box, so the user can type a filter straight away.
            SearchBox.Focus();
        }
    }
}
