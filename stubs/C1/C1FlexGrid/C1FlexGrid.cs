// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): the C1FlexGrid control, built on a
// DataGridView that it hosts. Grid row 0 is the fixed header row and grid column 0 the fixed
// header column (when Rows.Fixed and Cols.Fixed are 1); grid row r >= Rows.Fixed is row
// r - Rows.Fixed of the DataGridView, grid column c >= Cols.Fixed its column c - Cols.Fixed.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using GridBorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// A grid bound to a data source (SetDataBinding, DataSource) or filled cell by cell, with
    /// fixed header row and column, styles, a simple tree and the usual edit and selection events.
    /// </summary>
    public class C1FlexGrid : Control, ISupportInitialize
    {
        private const int TreeGlyphSize = 9;

        // Mono's grid shows whole columns from the one this field names.
        private static readonly FieldInfo MonoFirstColumn = typeof(DataGridView).GetField("first_col_index", BindingFlags.Instance | BindingFlags.NonPublic);

        private readonly DataGridView _dgv;
        private readonly RowInfo _headerRowInfo = new RowInfo();
        private readonly ColInfo _headerColInfo = new ColInfo();
        private readonly RowCollection _rows;
        private readonly ColumnCollection _cols;
        private readonly CellStyleCollection _styles;
        private readonly GridTree _tree;

        private object _dataSource;
        private string _dataMember = string.Empty;
        private IBindingList _boundList;
        private int _fixedRows = 1;
        private int _fixedCols = 1;
        private int _pendingRows;
        private int _defaultRowSize = 19;
        private string _headerColName = string.Empty;
        private string _columnInfo = string.Empty;
        private string _styleInfo = string.Empty;
        private bool _allowEditing = true;
        private AllowSortingEnum _allowSorting = AllowSortingEnum.SingleColumn;
        private AllowResizingEnum _allowResizing = AllowResizingEnum.Columns;
        private AllowDraggingEnum _allowDragging = AllowDraggingEnum.Columns;
        private SelectionModeEnum _selectionMode = SelectionModeEnum.Default;
        private GridBorderStyle _borderStyle = GridBorderStyle.FixedSingle;
        private bool _extendLastCol;
        private bool _showErrors;
        private int _lastRow = -1;
        private int _lastCol = -1;
        private bool _editing;
        private bool _afterEditRaised;
        private bool _keepingCurrentCell;
        private bool _inCurrentCellChange;

        public C1FlexGrid()
        {
            _rows = new RowCollection(this);
            _cols = new ColumnCollection(this);
            _styles = new CellStyleCollection(this);
            _tree = new GridTree(this);

            _dgv = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                MultiSelect = false,
                AutoGenerateColumns = true,
                EnableHeadersVisualStyles = false,
                BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle,
                BackgroundColor = SystemColors.Window,
                RowHeadersWidth = 20,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2
            };
            _dgv.RowTemplate.Height = _defaultRowSize;
            _dgv.ColumnHeadersHeight = _defaultRowSize + 3;
            Controls.Add(_dgv);
            BackColor = SystemColors.Window;

            _dgv.CurrentCellChanged += Dgv_CurrentCellChanged;
            _dgv.CellBeginEdit += Dgv_CellBeginEdit;
            _dgv.CellEndEdit += Dgv_CellEndEdit;
            _dgv.CurrentCellDirtyStateChanged += Dgv_CurrentCellDirtyStateChanged;
            _dgv.CellValueChanged += Dgv_CellValueChanged;
            _dgv.CellFormatting += Dgv_CellFormatting;
            _dgv.CellPainting += Dgv_CellPainting;
            _dgv.CellMouseClick += Dgv_CellMouseClick;
            _dgv.CellContentClick += Dgv_CellContentClick;
            _dgv.ColumnAdded += Dgv_ColumnAdded;
            _dgv.DataError += (s, e) => e.ThrowException = false;
            _dgv.DataBindingComplete += (s, e) => ApplyTreeVisibility();
            foreach (Control bar in _dgv.Controls)
                if (bar is HScrollBar) ((HScrollBar)bar).Scroll += HorizontalBar_Scroll;

            _dgv.KeyDown += (s, e) => OnKeyDown(e);
            _dgv.KeyUp += (s, e) => OnKeyUp(e);
            _dgv.KeyPress += (s, e) => OnKeyPress(e);
            _dgv.MouseWheel += (s, e) => OnMouseWheel(e);
            _dgv.MouseDown += (s, e) => OnMouseDown(e);
            _dgv.MouseUp += (s, e) => OnMouseUp(e);
            _dgv.MouseMove += (s, e) => OnMouseMove(e);
            _dgv.MouseClick += (s, e) => OnMouseClick(e);
            _dgv.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            _dgv.Click += (s, e) => OnClick(e);
            _dgv.DoubleClick += (s, e) => OnDoubleClick(e);
            ApplyStyles();
        }

        #region Events

        public event RangeEventHandler AfterRowColChange;

        public event EventHandler RowColChange;

        public event RowColEventHandler BeforeEdit;

        public event RowColEventHandler AfterEdit;

        public event ListChangedEventHandler AfterDataRefresh;

        public event OwnerDrawCellEventHandler OwnerDrawCell;

        #endregion

        #region Properties

        /// <summary>The DataGridView that shows the grid.</summary>
        [Browsable(false)]
        public DataGridView InnerGrid
        {
            get { return _dgv; }
        }

        public RowCollection Rows
        {
            get { return _rows; }
        }

        public ColumnCollection Cols
        {
            get { return _cols; }
        }

        public CellStyleCollection Styles
        {
            get { return _styles; }
        }

        public GridTree Tree
        {
            get { return _tree; }
        }

        /// <summary>The bound data source; setting it binds the grid.</summary>
        [AttributeProvider(typeof(IListSource))]
        public virtual object DataSource
        {
            get { return _dataSource; }
            set { SetDataBinding(value, _dataMember); }
        }

        public string DataMember
        {
            get { return _dataMember; }
            set { SetDataBinding(_dataSource, value); }
        }

        /// <summary>The cell at that grid row and column.</summary>
        public object this[int row, int col]
        {
            get { return GetData(row, col); }
            set { SetData(row, col, value); }
        }

        /// <summary>The cell at that grid row, in the column of that name.</summary>
        public object this[int row, string colName]
        {
            get { return GetData(row, colName); }
            set { SetData(row, colName, value); }
        }

        /// <summary>The grid row of the current cell, or -1.</summary>
        [Browsable(false)]
        public int Row
        {
            get
            {
                int dgvRow = _dgv.CurrentCellAddress.Y;
                return dgvRow < 0 ? -1 : dgvRow + _fixedRows;
            }
            set { Select(value, Col < 0 ? FirstVisibleCol() : Col); }
        }

        /// <summary>The grid column of the current cell, or -1.</summary>
        [Browsable(false)]
        public int Col
        {
            get
            {
                int dgvCol = _dgv.CurrentCellAddress.X;
                return dgvCol < 0 ? -1 : dgvCol + _fixedCols;
            }
            set { Select(Row < 0 ? (RowCountTotal > _fixedRows ? _fixedRows : -1) : Row, value); }
        }

        [Browsable(false)]
        public int RowSel
        {
            // RowSel is always the current row here and cannot be set, unlike C1FlexGrid, where it
            // is settable and marks the far end of a selected range that can differ from Row.
            get { return Row; }
        }

        [Browsable(false)]
        public int ColSel
        {
            // ColSel is always the current column here and cannot be set, unlike C1FlexGrid, where
            // it is settable and marks the far end of a selected range that can differ from Col.
            get { return Col; }
        }

        /// <summary>The selected cells.</summary>
        [Browsable(false)]
        public CellRange Selection
        {
            get
            {
                // Only one row or one cell is ever returned. C1FlexGrid returns the whole extended
                // range when range or multi-row selection is in use.
                if (_selectionMode == SelectionModeEnum.Row || _selectionMode == SelectionModeEnum.ListBox)
                    return new CellRange(this, Row, _fixedCols, Row, ColCountTotal - 1);
                return new CellRange(this, Row, Col, Row, Col);
            }
        }

        /// <summary>The first scrolled column shown.</summary>
        [Browsable(false)]
        public int LeftCol
        {
            // LeftCol can only be read in this stub. C1FlexGrid also lets it be set, which scrolls
            // the grid.
            get
            {
                int first = _dgv.FirstDisplayedScrollingColumnIndex;
                return first < 0 ? _fixedCols : first + _fixedCols;
            }
        }

        /// <summary>The control editing the current cell, or null.</summary>
        [Browsable(false)]
        public Control Editor
        {
            // Editor can only be read in this stub. C1FlexGrid also lets a custom editor control
            // be assigned through it.
            get { return _dgv.EditingControl; }
        }

        public bool AllowEditing
        {
            get { return _allowEditing; }
            set { _allowEditing = value; }
        }

        public AllowSortingEnum AllowSorting
        {
            get { return _allowSorting; }
            set
            {
                _allowSorting = value;
                foreach (DataGridViewColumn column in _dgv.Columns) ApplySortMode(column);
            }
        }

        public AllowResizingEnum AllowResizing
        {
            get { return _allowResizing; }
            set
            {
                _allowResizing = value;
                _dgv.AllowUserToResizeColumns = value != AllowResizingEnum.None && value != AllowResizingEnum.Rows && value != AllowResizingEnum.RowsUniform;
                _dgv.AllowUserToResizeRows = value == AllowResizingEnum.Rows || value == AllowResizingEnum.Both ||
                                             value == AllowResizingEnum.RowsUniform || value == AllowResizingEnum.BothUniform;
            }
        }

        public AllowDraggingEnum AllowDragging
        {
            get { return _allowDragging; }
            set
            {
                _allowDragging = value;
                _dgv.AllowUserToOrderColumns = value == AllowDraggingEnum.Columns || value == AllowDraggingEnum.Both;
            }
        }

        /// <summary>
        /// AllowFreezing is only stored and nothing here reads it. C1FlexGrid lets the user freeze
        /// rows or columns with it.
        /// </summary>
        public AllowFreezingEnum AllowFreezing { get; set; }

        /// <summary>
        /// AllowMerging is only stored, so no cells are ever merged here. C1FlexGrid merges cells
        /// with equal content according to this setting.
        /// </summary>
        public AllowMergingEnum AllowMerging { get; set; }

        /// <summary>
        /// AllowFiltering is only stored, so no filter appears in the column headers. C1FlexGrid
        /// adds column filters when this is on.
        /// </summary>
        public bool AllowFiltering { get; set; }

        public SelectionModeEnum SelectionMode
        {
            get { return _selectionMode; }
            set
            {
                _selectionMode = value;
                bool rows = value == SelectionModeEnum.Row || value == SelectionModeEnum.RowRange || value == SelectionModeEnum.ListBox;
                _dgv.SelectionMode = rows ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
                _dgv.MultiSelect = value == SelectionModeEnum.CellRange || value == SelectionModeEnum.RowRange ||
                                   value == SelectionModeEnum.ListBox || value == SelectionModeEnum.MultiRange;
            }
        }

        public GridBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                _dgv.BorderStyle = value == GridBorderStyle.None ? System.Windows.Forms.BorderStyle.None
                    : value == GridBorderStyle.Fixed3D ? System.Windows.Forms.BorderStyle.Fixed3D
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public ScrollBars ScrollBars
        {
            get { return _dgv.ScrollBars; }
            set { _dgv.ScrollBars = value; }
        }

        /// <summary>
        /// ScrollOptions is only stored, so the inner grid's scrolling is never affected. In
        /// C1FlexGrid these flags change how the grid scrolls.
        /// </summary>
        public ScrollFlags ScrollOptions { get; set; }

        public DrawModeEnum DrawMode { get; set; }

        /// <summary>
        /// VisualStyle is only stored, so the grid's colours come from the styles alone. C1FlexGrid
        /// applies the chosen visual theme.
        /// </summary>
        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        /// <summary>Widens the last visible column to fill the grid.</summary>
        public bool ExtendLastCol
        {
            get { return _extendLastCol; }
            set
            {
                _extendLastCol = value;
                ApplyExtendLastCol();
            }
        }

        /// <summary>
        /// ShowCursor is only stored, so no row indicator is drawn. C1FlexGrid shows a cursor glyph
        /// on the current row in the fixed column.
        /// </summary>
        public bool ShowCursor { get; set; }

        /// <summary>Shows the errors of bound items (IDataErrorInfo) in their cells.</summary>
        public bool ShowErrors
        {
            get { return _showErrors; }
            set
            {
                _showErrors = value;
                _dgv.ShowCellErrors = value;
                _dgv.ShowRowErrors = value;
            }
        }

        /// <summary>
        /// The columns as text, "count,fixed,...,Columns:index{Width:w;Caption:"c";Name:"n";Visible:False;}\t...";
        /// setting it sets Cols.Count, Cols.Fixed and each listed column.
        /// </summary>
        public string ColumnInfo
        {
            // The getter gives back the last string that was assigned, or empty. It is not rebuilt
            // from the columns as they stand now, whereas C1FlexGrid's ColumnInfo reflects the
            // current column settings.
            get { return _columnInfo; }
            set
            {
                _columnInfo = value ?? string.Empty;
                ApplyColumnInfo(_columnInfo);
            }
        }

        /// <summary>The styles as text, "Name{Key:Value;...}" separated by tabs.</summary>
        public string StyleInfo
        {
            // The getter gives back the last string that was assigned. It is not written out from
            // the styles as they stand now, unlike C1FlexGrid.
            get { return _styleInfo; }
            set
            {
                _styleInfo = value ?? string.Empty;
                _styles.ParseStyleInfo(_styleInfo);
                ApplyStyles();
            }
        }

        internal int FixedRows
        {
            get { return _fixedRows; }
            set
            {
                // Fixed rows are held to 0 or 1 here, because the DataGridView has just one
                // column-header row. C1FlexGrid allows any number of fixed rows.
                _fixedRows = Math.Max(0, Math.Min(1, value));
                _dgv.ColumnHeadersVisible = _fixedRows > 0;
            }
        }

        internal int FixedCols
        {
            get { return _fixedCols; }
            set
            {
                // Fixed columns are held to 0 or 1 here, because the DataGridView has just one
                // row-header column. C1FlexGrid allows any number of fixed columns.
                _fixedCols = Math.Max(0, Math.Min(1, value));
                _dgv.RowHeadersVisible = _fixedCols > 0;
            }
        }

        internal int DefaultRowSize
        {
            get { return _defaultRowSize; }
            set
            {
                // Mono's grid draws no text in a row lower than the font's line and the cell's edges.
                _defaultRowSize = Math.Max(_dgv.Font.Height + 5, value);
                _dgv.RowTemplate.Height = _defaultRowSize;
                foreach (DataGridViewRow row in _dgv.Rows) row.Height = _defaultRowSize;
                _dgv.ColumnHeadersHeight = Math.Max(4, _defaultRowSize + 3);
            }
        }

        internal int RowCountTotal
        {
            get { return _dgv.Rows.Count + _fixedRows + _pendingRows; }
        }

        internal int ColCountTotal
        {
            get { return _dgv.Columns.Count + _fixedCols; }
        }

        private bool IsBound
        {
            get { return _dataSource != null; }
        }

        #endregion

        #region Binding and data

        /// <summary>Binds the grid to a data source and member; the columns follow the data's fields.</summary>
        public virtual void SetDataBinding(object dataSource, string dataMember)
        {
            if (_boundList != null) _boundList.ListChanged -= BoundList_ListChanged;
            _boundList = null;
            _dataSource = dataSource;
            _dataMember = dataMember ?? string.Empty;
            _pendingRows = 0;
            _lastRow = -1;
            _lastCol = -1;

            // Mono's grid moves its current cell onto the designer's unbound rows when it first gets a
            // binding context: no row or column change of this grid, which is not bound yet.
            _keepingCurrentCell = true;
            try
            {
                if (dataSource != null && BindingContext == null) BindingContext = new BindingContext();
            }
            finally
            {
                _keepingCurrentCell = false;
            }
            _dgv.DataSource = null;
            _dgv.Columns.Clear();
            _dgv.Rows.Clear();
            if (dataSource != null)
            {
                _dgv.AutoGenerateColumns = true;
                _dgv.DataMember = _dataMember;
                _dgv.DataSource = dataSource;
                try
                {
                    _boundList = ListBindingHelper.GetList(dataSource, _dataMember) as IBindingList;
                }
                catch (ArgumentException)
                {
                    _boundList = null;
                }
                if (_boundList != null) _boundList.ListChanged += BoundList_ListChanged;
            }
            foreach (DataGridViewRow row in _dgv.Rows) row.Height = _defaultRowSize;
            ApplyExtendLastCol();
            ApplyTreeVisibility();
            OnAfterDataRefresh(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>The value of a cell; the header row gives captions.</summary>
        public object GetData(int row, int col)
        {
            CheckCell(row, col);
            if (row < _fixedRows)
            {
                if (col < _fixedCols) return _dgv.TopLeftHeaderCell.Value;
                return _dgv.Columns[col - _fixedCols].HeaderText;
            }
            DataGridViewRow dgvRow = _dgv.Rows[row - _fixedRows];
            if (col < _fixedCols) return dgvRow.HeaderCell.Value;
            return dgvRow.Cells[col - _fixedCols].Value;
        }

        public object GetData(int row, string colName)
        {
            return GetData(row, ColIndexOrThrow(colName));
        }

        /// <summary>Sets the value of a cell, converted to the column's type when it has one.</summary>
        public bool SetData(int row, int col, object value)
        {
            CheckCell(row, col);
            if (row < _fixedRows)
            {
                if (col < _fixedCols) _dgv.TopLeftHeaderCell.Value = value;
                else _dgv.Columns[col - _fixedCols].HeaderText = Convert.ToString(value, CultureInfo.CurrentCulture);
                return true;
            }
            DataGridViewRow dgvRow = _dgv.Rows[row - _fixedRows];
            if (col < _fixedCols)
            {
                dgvRow.HeaderCell.Value = value;
                return true;
            }
            DataGridViewCell cell = dgvRow.Cells[col - _fixedCols];
            Type type = cell.OwningColumn.ValueType;
            if (!IsBound && type != null && value != null && !(value is DBNull) && !type.IsInstanceOfType(value))
            {
                try
                {
                    value = Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                {
                    return false;
                }
            }
            cell.Value = value;
            return true;
        }

        public bool SetData(int row, string colName, object value)
        {
            return SetData(row, ColIndexOrThrow(colName), value);
        }

        /// <summary>The first row from rowStart whose cell in col equals the value, or -1.</summary>
        public int FindRow(object objFind, int rowStart, int col, bool wrap)
        {
            string text = objFind as string;
            if (text != null) return FindRow(text, rowStart, col, false, true, wrap);
            return Find(rowStart, wrap, r =>
            {
                object value = GetData(r, col);
                if (Equals(value, objFind)) return true;
                return value != null && objFind != null &&
                       string.Equals(Convert.ToString(value, CultureInfo.InvariantCulture), Convert.ToString(objFind, CultureInfo.InvariantCulture), StringComparison.Ordinal);
            });
        }

        /// <summary>The first row from rowStart whose cell text in col matches, or -1.</summary>
        public int FindRow(string strFind, int rowStart, int col, bool caseSensitive, bool fullMatch, bool wrap)
        {
            StringComparison comparison = caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            return Find(rowStart, wrap, r =>
            {
                string value = Convert.ToString(GetData(r, col), CultureInfo.CurrentCulture) ?? string.Empty;
                return fullMatch ? string.Equals(value, strFind, comparison) : value.StartsWith(strFind ?? string.Empty, comparison);
            });
        }

        /// <summary>Makes that cell current.</summary>
        public void Select(int row, int col)
        {
            if (row < _fixedRows || row >= RowCountTotal || _dgv.Columns.Count == 0)
            {
                _dgv.CurrentCell = null;
                return;
            }
            int dgvCol = Math.Max(0, col - _fixedCols);
            if (dgvCol >= _dgv.Columns.Count || !_dgv.Columns[dgvCol].Visible) dgvCol = FirstVisibleCol() - _fixedCols;
            DataGridViewRow dgvRow = _dgv.Rows[row - _fixedRows];
            if (dgvCol < 0 || !dgvRow.Visible) return;
            _dgv.CurrentCell = dgvRow.Cells[dgvCol];
        }

        public CellRange GetCellRange(int row, int col)
        {
            return new CellRange(this, row, col, row, col);
        }

        public CellRange GetCellRange(int row1, int col1, int row2, int col2)
        {
            return new CellRange(this, row1, col1, row2, col2);
        }

        /// <summary>The cell's rectangle in the grid's client area; with show, scrolls it into view first.</summary>
        public Rectangle GetCellRect(int row, int col, bool show)
        {
            int dgvRow = row < _fixedRows ? -1 : row - _fixedRows;
            int dgvCol = col < _fixedCols ? -1 : col - _fixedCols;
            if (show && dgvRow >= 0 && dgvRow < _dgv.Rows.Count && _dgv.Rows[dgvRow].Visible &&
                !_dgv.Rows[dgvRow].Displayed)
            {
                _dgv.FirstDisplayedScrollingRowIndex = dgvRow;
            }
            if (show && dgvCol >= 0 && dgvCol < _dgv.Columns.Count && _dgv.Columns[dgvCol].Visible &&
                !_dgv.Columns[dgvCol].Displayed && !_dgv.Columns[dgvCol].Frozen)
            {
                _dgv.FirstDisplayedScrollingColumnIndex = dgvCol;
            }
            return _dgv.GetCellDisplayRectangle(dgvCol, dgvRow, false);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        #endregion

        #region Row and column helpers for Row, Column, Node and CellRange

        internal RowInfo GetRowInfo(int row)
        {
            if (row < _fixedRows) return _headerRowInfo;
            DataGridViewRow dgvRow = _dgv.Rows[row - _fixedRows];
            RowInfo info = dgvRow.Tag as RowInfo;
            if (info == null)
            {
                info = new RowInfo();
                dgvRow.Tag = info;
            }
            return info;
        }

        internal ColInfo GetColInfo(int col)
        {
            if (col < _fixedCols) return _headerColInfo;
            DataGridViewColumn column = _dgv.Columns[col - _fixedCols];
            ColInfo info = column.Tag as ColInfo;
            if (info == null)
            {
                info = new ColInfo();
                column.Tag = info;
            }
            return info;
        }

        internal CellStyle GetRowStyle(int row)
        {
            return GetRowInfo(row).Style;
        }

        internal void SetRowStyle(int row, CellStyle style)
        {
            GetRowInfo(row).Style = style;
            if (row < _fixedRows) ApplyStyles();
            else _dgv.InvalidateRow(row - _fixedRows);
        }

        internal CellStyle GetCellStyle(int row, int col)
        {
            RowInfo info = GetRowInfo(row);
            CellStyle style;
            return info.CellStyles != null && info.CellStyles.TryGetValue(col, out style) ? style : null;
        }

        internal void SetCellStyle(int row, int col, CellStyle style)
        {
            RowInfo info = GetRowInfo(row);
            if (info.CellStyles == null) info.CellStyles = new System.Collections.Generic.Dictionary<int, CellStyle>();
            if (style == null) info.CellStyles.Remove(col);
            else info.CellStyles[col] = style;
            if (row >= _fixedRows && col >= _fixedCols)
            {
                UpdateComboCell(row - _fixedRows, col - _fixedCols, style);
                _dgv.InvalidateCell(col - _fixedCols, row - _fixedRows);
            }
        }

        internal int GetRowHeight(int row)
        {
            return row < _fixedRows ? _dgv.ColumnHeadersHeight : _dgv.Rows[row - _fixedRows].Height;
        }

        internal void SetRowHeight(int row, int height)
        {
            height = Math.Max(4, height);
            if (row < _fixedRows) _dgv.ColumnHeadersHeight = height;
            else _dgv.Rows[row - _fixedRows].Height = height;
        }

        internal bool GetRowVisible(int row)
        {
            return row < _fixedRows ? _dgv.ColumnHeadersVisible : _dgv.Rows[row - _fixedRows].Visible;
        }

        internal void SetRowVisible(int row, bool visible)
        {
            if (row < _fixedRows)
            {
                _dgv.ColumnHeadersVisible = visible;
                return;
            }
            GetRowInfo(row).Hidden = !visible;
            ApplyTreeVisibility();
        }

        internal bool GetRowSelected(int row)
        {
            return row >= _fixedRows && _dgv.Rows[row - _fixedRows].Selected;
        }

        internal void SetRowSelected(int row, bool selected)
        {
            if (row < _fixedRows) return;
            DataGridViewRow dgvRow = _dgv.Rows[row - _fixedRows];
            if (_dgv.SelectionMode == DataGridViewSelectionMode.FullRowSelect || _dgv.SelectionMode == DataGridViewSelectionMode.RowHeaderSelect)
                dgvRow.Selected = selected;
            else if (dgvRow.Visible)
                foreach (DataGridViewCell cell in dgvRow.Cells) if (cell.Visible) cell.Selected = selected;
        }

        internal bool GetRowAllowEditing(int row)
        {
            return !GetRowInfo(row).ReadOnly;
        }

        internal void SetRowAllowEditing(int row, bool allow)
        {
            GetRowInfo(row).ReadOnly = !allow;
        }

        internal void SetRowCount(int count)
        {
            if (IsBound) return;
            int data = Math.Max(0, count - _fixedRows);
            if (_dgv.Columns.Count == 0)
            {
                // Rows wait for the first column, as a DataGridView has no rows without columns.
                _pendingRows = data;
                return;
            }
            _pendingRows = 0;
            while (_dgv.Rows.Count > data) _dgv.Rows.RemoveAt(_dgv.Rows.Count - 1);
            if (_dgv.Rows.Count < data)
            {
                int add = data - _dgv.Rows.Count;
                int first = _dgv.Rows.Add(add);
                for (int i = first; i < _dgv.Rows.Count; i++) _dgv.Rows[i].Height = _defaultRowSize;
            }
        }

        internal void InsertRowAt(int row)
        {
            if (IsBound) throw new InvalidOperationException("Rows of a bound grid come from its data source.");
            if (_dgv.Columns.Count == 0) throw new InvalidOperationException("The grid has no columns.");
            int dgvRow = Math.Max(0, Math.Min(row - _fixedRows, _dgv.Rows.Count));
            _dgv.Rows.Insert(dgvRow, 1);
            _dgv.Rows[dgvRow].Height = _defaultRowSize;
        }

        internal string GetColName(int col)
        {
            return col < _fixedCols ? _headerColName : _dgv.Columns[col - _fixedCols].Name;
        }

        internal void SetColName(int col, string name)
        {
            if (col < _fixedCols) _headerColName = name ?? string.Empty;
            else _dgv.Columns[col - _fixedCols].Name = name ?? string.Empty;
        }

        internal void SetHeader(int col, string caption)
        {
            if (col < _fixedCols) _dgv.TopLeftHeaderCell.Value = caption;
            else _dgv.Columns[col - _fixedCols].HeaderText = caption;
        }

        internal int GetColWidth(int col)
        {
            return col < _fixedCols ? _dgv.RowHeadersWidth : _dgv.Columns[col - _fixedCols].Width;
        }

        internal void SetColWidth(int col, int width)
        {
            if (width < 0) width = 80;
            if (col < _fixedCols) _dgv.RowHeadersWidth = Math.Max(4, width);
            else _dgv.Columns[col - _fixedCols].Width = Math.Max(2, width);
        }

        internal bool GetColVisible(int col)
        {
            return col < _fixedCols ? _dgv.RowHeadersVisible : _dgv.Columns[col - _fixedCols].Visible;
        }

        internal void SetColVisible(int col, bool visible)
        {
            if (col < _fixedCols) _dgv.RowHeadersVisible = visible;
            else
            {
                DataGridViewColumn column = _dgv.Columns[col - _fixedCols];
                if (!visible && _dgv.CurrentCell != null && _dgv.CurrentCell.ColumnIndex == column.Index) _dgv.CurrentCell = null;
                column.Visible = visible;
            }
            ApplyExtendLastCol();
        }

        internal bool GetColAllowEditing(int col)
        {
            return col >= _fixedCols && !_dgv.Columns[col - _fixedCols].ReadOnly;
        }

        internal void SetColAllowEditing(int col, bool allow)
        {
            if (col >= _fixedCols) _dgv.Columns[col - _fixedCols].ReadOnly = !allow;
        }

        internal Type GetColDataType(int col)
        {
            return col < _fixedCols ? null : _dgv.Columns[col - _fixedCols].ValueType;
        }

        /// <summary>Sets a column's type; a bool column of an unbound grid becomes a check box column.</summary>
        internal void SetColDataType(int col, Type type)
        {
            if (col < _fixedCols) return;
            int index = col - _fixedCols;
            DataGridViewColumn old = _dgv.Columns[index];
            if (type == typeof(bool) && !(old is DataGridViewCheckBoxColumn) && string.IsNullOrEmpty(old.DataPropertyName))
            {
                KeepCurrentCell(_dgv.CurrentCellAddress.X == index, () =>
                {
                    DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn
                    {
                        Name = old.Name,
                        HeaderText = old.HeaderText,
                        Width = old.Width,
                        Visible = old.Visible,
                        ReadOnly = old.ReadOnly,
                        Tag = old.Tag,
                        ValueType = typeof(bool)
                    };
                    object[] values = new object[_dgv.Rows.Count];
                    for (int r = 0; r < values.Length; r++) values[r] = _dgv.Rows[r].Cells[index].Value;
                    _dgv.Columns.RemoveAt(index);
                    _dgv.Columns.Insert(index, check);
                    for (int r = 0; r < values.Length; r++)
                        _dgv.Rows[r].Cells[index].Value = values[r] == null || values[r] is DBNull ? (object)false : Convert.ToBoolean(values[r], CultureInfo.InvariantCulture);
                });
                return;
            }
            if (type == typeof(bool) && !(old is DataGridViewCheckBoxColumn))
            {
                // A bound column shown as a check box: a number field holds 1 for ticked, 0 for not.
                Type fieldType = old.ValueType;
                bool number = fieldType != null && fieldType != typeof(bool) && fieldType != typeof(string) && fieldType != typeof(object);
                KeepCurrentCell(_dgv.CurrentCellAddress.X == index, () =>
                {
                    DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn
                    {
                        Name = old.Name,
                        DataPropertyName = old.DataPropertyName,
                        HeaderText = old.HeaderText,
                        Width = old.Width,
                        Visible = old.Visible,
                        ReadOnly = old.ReadOnly,
                        Tag = old.Tag
                    };
                    if (number)
                    {
                        check.TrueValue = Convert.ChangeType(1, fieldType, CultureInfo.InvariantCulture);
                        check.FalseValue = Convert.ChangeType(0, fieldType, CultureInfo.InvariantCulture);
                    }
                    _dgv.Columns.RemoveAt(index);
                    _dgv.Columns.Insert(index, check);
                });
                return;
            }
            old.ValueType = type;
        }

        internal void SetColCount(int count)
        {
            int data = Math.Max(0, count - _fixedCols);
            while (_dgv.Columns.Count > data) _dgv.Columns.RemoveAt(_dgv.Columns.Count - 1);
            while (_dgv.Columns.Count < data)
                _dgv.Columns.Add(new DataGridViewTextBoxColumn { Width = 80 });
            if (_pendingRows > 0 && _dgv.Columns.Count > 0) SetRowCount(_pendingRows + _fixedRows);
            ApplyExtendLastCol();
        }

        internal int FindColIndex(string name)
        {
            if (string.IsNullOrEmpty(name)) return -1;
            if (_fixedCols > 0 && string.Equals(_headerColName, name, StringComparison.OrdinalIgnoreCase)) return 0;
            for (int i = 0; i < _dgv.Columns.Count; i++)
                if (string.Equals(_dgv.Columns[i].Name, name, StringComparison.Ordinal)) return i + _fixedCols;
            for (int i = 0; i < _dgv.Columns.Count; i++)
                if (string.Equals(_dgv.Columns[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i + _fixedCols;
            return -1;
        }

        /// <summary>Shows each row unless it is hidden or lies under a collapsed node.</summary>
        internal void ApplyTreeVisibility()
        {
            int collapsedLevel = int.MaxValue;
            for (int i = 0; i < _dgv.Rows.Count; i++)
            {
                DataGridViewRow dgvRow = _dgv.Rows[i];
                RowInfo info = dgvRow.Tag as RowInfo;
                bool underCollapsed = false;
                if (info != null && info.IsNode)
                {
                    if (info.Level <= collapsedLevel) collapsedLevel = int.MaxValue;
                    underCollapsed = collapsedLevel != int.MaxValue;
                    if (!underCollapsed && info.Collapsed) collapsedLevel = info.Level;
                }
                else if (collapsedLevel != int.MaxValue)
                {
                    underCollapsed = true;
                }
                bool visible = !underCollapsed && (info == null || !info.Hidden);
                if (dgvRow.Visible == visible) continue;
                if (!visible && _dgv.CurrentCell != null && _dgv.CurrentCell.RowIndex == i) _dgv.CurrentCell = null;
                try
                {
                    dgvRow.Visible = visible;
                }
                catch (InvalidOperationException)
                {
                    // The bound row at the currency position cannot be hidden; it stays shown.
                }
            }
        }

        internal void InvalidateGrid()
        {
            _dgv.Invalidate();
        }

        internal void OnStyleChanged(CellStyle style)
        {
            ApplyStyles();
            if (style != null && _dgv != null) UpdateComboCells(style);
        }

        #endregion

        #region Overrides

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _dgv.Focus();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Controls placed on the grid show above it.
            if (e.Control != _dgv) e.Control.BringToFront();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (_styles == null) return;
            _styles.Normal.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            if (_styles == null) return;
            _styles.Normal.ForeColor = ForeColor;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (_dgv != null) _dgv.Font = Font;
            ApplyStyles();
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            _dgv.ContextMenuStrip = ContextMenuStrip;
        }

        protected virtual void OnAfterDataRefresh(ListChangedEventArgs e)
        {
            AfterDataRefresh?.Invoke(this, e);
        }

        protected virtual void OnAfterRowColChange(RangeEventArgs e)
        {
            AfterRowColChange?.Invoke(this, e);
        }

        protected virtual void OnAfterEdit(RowColEventArgs e)
        {
            AfterEdit?.Invoke(this, e);
        }

        protected virtual void OnBeforeEdit(RowColEventArgs e)
        {
            BeforeEdit?.Invoke(this, e);
        }

        protected virtual void OnOwnerDrawCell(OwnerDrawCellEventArgs e)
        {
            OwnerDrawCell?.Invoke(this, e);
        }

        #endregion

        #region DataGridView events

        private void BoundList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.Reset)
                foreach (DataGridViewRow row in _dgv.Rows) if (row.Height != _defaultRowSize && row.Tag == null) row.Height = _defaultRowSize;
            // Mono's grid, losing its current row, moves to the next row by that row's index before the
            // removal, keeps that index and hands it to its source (one row past the one it shows):
            // the current cell is set again where it stands, and handed on.
            if (e.ListChangedType == ListChangedType.ItemDeleted && _dgv.CurrentCell != null)
            {
                _dgv.CurrentCell = _dgv.CurrentCell;
                Dgv_CurrentCellChanged(_dgv, EventArgs.Empty);
            }
            OnAfterDataRefresh(e);
        }

        /// <summary>
        /// The horizontal scroll bar moves the columns: Mono's grid takes its first shown column
        /// from the bar's value over all columns, hidden ones too, and its bar reaches only as far
        /// as the columns overhang, so a wide first column never scrolled. The value's share of the
        /// bar picks the first shown of the visible columns, the last so far that the rest fit.
        /// </summary>
        private void HorizontalBar_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollBar bar = (ScrollBar)sender;
            int max = bar.Maximum - bar.LargeChange + 1;
            if (MonoFirstColumn == null || max <= 0) return;
            System.Collections.Generic.List<DataGridViewColumn> shown = new System.Collections.Generic.List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in _dgv.Columns) if (column.Visible) shown.Add(column);
            shown.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            int last = shown.Count - 1, rest = 0;
            while (last > 0 && rest + shown[last].Width <= bar.LargeChange) rest += shown[last--].Width;
            if (rest > 0) last++;
            int lastLeft = 0;
            for (int i = 0; i < last; i++) lastLeft += shown[i].Width;
            long target = (long)Math.Min(e.NewValue, max) * lastLeft / max;
            int first = 0, left = 0;
            while (first < last && left + shown[first].Width <= target) left += shown[first++].Width;
            if (first >= shown.Count) return;
            MonoFirstColumn.SetValue(_dgv, shown[first].DisplayIndex);
            _dgv.Invalidate();
        }

        private void Dgv_CurrentCellChanged(object sender, EventArgs e)
        {
            if (_keepingCurrentCell) return;
            _inCurrentCellChange = true;
            try
            {
                // Bound to a BindingSource, the grid's current row is the source's position.
                BindingSource source = _dataSource as BindingSource;
                int current = _dgv.CurrentCellAddress.Y;
                if (source != null && current >= 0 && current < source.Count && source.Position != current)
                    source.Position = current;
                RaiseRowColChange();
            }
            finally
            {
                _inCurrentCellChange = false;
            }
        }

        private void RaiseRowColChange()
        {
            int row = Row;
            int col = Col;
            if (row == _lastRow && col == _lastCol) return;
            CellRange oldRange = new CellRange(this, _lastRow, _lastCol, _lastRow, _lastCol);
            CellRange newRange = new CellRange(this, row, col, row, col);
            _lastRow = row;
            _lastCol = col;
            RowColChange?.Invoke(this, EventArgs.Empty);
            RangeEventArgs args = new RangeEventArgs(oldRange, newRange);
            OnAfterRowColChange(args);
        }

        private void Dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            int row = e.RowIndex + _fixedRows;
            int col = e.ColumnIndex + _fixedCols;
            if (!_allowEditing || GetRowInfo(row).ReadOnly)
            {
                e.Cancel = true;
                return;
            }
            RowColEventArgs args = new RowColEventArgs(row, col);
            OnBeforeEdit(args);
            e.Cancel = args.Cancel;
            _editing = !e.Cancel;
            _afterEditRaised = false;
        }

        private void Dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box or list choice is committed at once, as the grid's own editors do.
            if (_dgv.IsCurrentCellDirty && (_dgv.CurrentCell is DataGridViewCheckBoxCell || _dgv.CurrentCell is DataGridViewComboBoxCell))
                _dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void Dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            RowColEventArgs args = new RowColEventArgs(e.RowIndex + _fixedRows, e.ColumnIndex + _fixedCols);
            if (_editing && _dgv.CurrentCell is DataGridViewCheckBoxCell)
            {
                _afterEditRaised = true;
                OnAfterEdit(args);
            }
        }

        private void Dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            bool raised = _afterEditRaised;
            _editing = false;
            _afterEditRaised = false;
            if (!raised) OnAfterEdit(new RowColEventArgs(e.RowIndex + _fixedRows, e.ColumnIndex + _fixedCols));
        }

        private void Dgv_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            ApplySortMode(e.Column);
            if (_pendingRows > 0 && !IsBound) SetRowCount(_pendingRows + _fixedRows);
        }

        private void Dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            int row = e.RowIndex + _fixedRows;
            int col = e.ColumnIndex + _fixedCols;
            DataGridViewRow dgvRow = _dgv.Rows[e.RowIndex];
            RowInfo info = dgvRow.Tag as RowInfo;
            ApplyStyle(e.CellStyle, GetColInfo(col).Style);
            if (info != null)
            {
                ApplyStyle(e.CellStyle, info.Style);
                CellStyle cellStyle;
                if (info.CellStyles != null && info.CellStyles.TryGetValue(col, out cellStyle)) ApplyStyle(e.CellStyle, cellStyle);
                if (info.IsNode && col == _tree.Column)
                {
                    Padding padding = e.CellStyle.Padding;
                    e.CellStyle.Padding = new Padding(info.Level * _tree.Indent + TreeGlyphSize + 6, padding.Top, padding.Right, padding.Bottom);
                }
            }
            string format = EffectiveFormat(info, col);
            if (!string.IsNullOrEmpty(format)) e.CellStyle.Format = format;
        }

        private void Dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            int row = e.RowIndex + _fixedRows;
            int col = e.ColumnIndex + _fixedCols;
            if (DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
            {
                DataGridViewCellPaintingEventArgs paint = e;
                OwnerDrawCellEventArgs args = new OwnerDrawCellEventArgs(e.Graphics, row, col, GetCellStyle(row, col) ?? GetRowStyle(row),
                    e.CellBounds, Convert.ToString(e.FormattedValue, CultureInfo.CurrentCulture), null,
                    () => paint.Paint(paint.ClipBounds, DataGridViewPaintParts.All));
                OnOwnerDrawCell(args);
                if (args.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }
            // A check box over a number field (Mono's check box cell ticks only a bool) is ticked for its true value (1).
            DataGridViewCheckBoxColumn check = _dgv.Columns[e.ColumnIndex] as DataGridViewCheckBoxColumn;
            if (check != null && check.TrueValue != null && e.Value is IConvertible && !(e.Value is bool))
            {
                bool ticked = Convert.ToDecimal(e.Value, CultureInfo.InvariantCulture) == Convert.ToDecimal(check.TrueValue, CultureInfo.InvariantCulture);
                e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) != 0);
                Rectangle box = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(e.Graphics, box, ticked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                e.Handled = true;
                return;
            }
            RowInfo info = _dgv.Rows[e.RowIndex].Tag as RowInfo;
            if (info != null && info.IsNode && col == _tree.Column)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                if ((_tree.Style & TreeStyleFlags.Symbols) != 0 && new Node(this, row).GetNode(NodeTypeEnum.FirstChild) != null)
                {
                    Rectangle glyph = GlyphBounds(e.CellBounds, info.Level);
                    e.Graphics.FillRectangle(SystemBrushes.Window, glyph);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, glyph);
                    int middleY = glyph.Top + glyph.Height / 2;
                    int middleX = glyph.Left + glyph.Width / 2;
                    e.Graphics.DrawLine(SystemPens.ControlText, glyph.Left + 2, middleY, glyph.Right - 2, middleY);
                    if (info.Collapsed) e.Graphics.DrawLine(SystemPens.ControlText, middleX, glyph.Top + 2, middleX, glyph.Bottom - 2);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// A click on a check box ends its edit at once, as the grid's own check boxes do (Mono's
        /// check box cell ticks without saying its cell changed until the edit ends). Where the edit
        /// was refused (a row or grid that allows none, BeforeEdit's Cancel), Mono's cell ticked all
        /// the same: it shows its value again.
        /// </summary>
        private void Dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (_dgv.CurrentCell is DataGridViewCheckBoxCell && _dgv.IsCurrentCellInEditMode)
                _dgv.EndEdit();
            else if (_dgv.CurrentCell is DataGridViewCheckBoxCell)
            {
                ((IDataGridViewEditingCell)_dgv.CurrentCell).EditingCellValueChanged = false;
                _dgv.InvalidateCell(_dgv.CurrentCell);
            }
        }

        private void Dgv_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            int row = e.RowIndex + _fixedRows;
            int col = e.ColumnIndex + _fixedCols;
            RowInfo info = _dgv.Rows[e.RowIndex].Tag as RowInfo;
            if (info == null || !info.IsNode || col != _tree.Column) return;
            Rectangle cell = _dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            Rectangle glyph = GlyphBounds(new Rectangle(0, 0, cell.Width, cell.Height), info.Level);
            glyph.Inflate(2, 2);
            if (glyph.Contains(e.Location) && new Node(this, row).GetNode(NodeTypeEnum.FirstChild) != null)
            {
                info.Collapsed = !info.Collapsed;
                ApplyTreeVisibility();
                _dgv.InvalidateRow(e.RowIndex);
            }
        }

        #endregion

        #region Private helpers

        private Rectangle GlyphBounds(Rectangle cell, int level)
        {
            int x = cell.Left + level * _tree.Indent + 3;
            int y = cell.Top + (cell.Height - TreeGlyphSize) / 2;
            return new Rectangle(x, y, TreeGlyphSize - 1, TreeGlyphSize - 1);
        }

        private int Find(int rowStart, bool wrap, Func<int, bool> match)
        {
            int count = RowCountTotal;
            int start = Math.Max(_fixedRows, rowStart);
            for (int r = start; r < count; r++) if (match(r)) return r;
            if (wrap)
                for (int r = _fixedRows; r < Math.Min(start, count); r++) if (match(r)) return r;
            return -1;
        }

        private void CheckCell(int row, int col)
        {
            if (row < 0 || row >= _dgv.Rows.Count + _fixedRows) throw new ArgumentOutOfRangeException("row", row, "No such row in the grid.");
            if (col < 0 || col >= ColCountTotal) throw new ArgumentOutOfRangeException("col", col, "No such column in the grid.");
        }

        private int ColIndexOrThrow(string colName)
        {
            int index = FindColIndex(colName);
            if (index < 0) throw new ArgumentException("No column named '" + colName + "' in the grid.", "colName");
            return index;
        }

        private int FirstVisibleCol()
        {
            for (int i = 0; i < _dgv.Columns.Count; i++)
                if (_dgv.Columns[i].Visible) return i + _fixedCols;
            return -1;
        }

        private void ApplySortMode(DataGridViewColumn column)
        {
            // Every value other than None gives the same automatic single-column sort. C1FlexGrid
            // also supports a multi-column sort mode.
            column.SortMode = _allowSorting == AllowSortingEnum.None ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
        }

        private void ApplyExtendLastCol()
        {
            DataGridViewColumn last = null;
            foreach (DataGridViewColumn column in _dgv.Columns)
            {
                if (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                if (column.Visible && (last == null || column.DisplayIndex > last.DisplayIndex)) last = column;
            }
            if (_extendLastCol && last != null) last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>Gives the cells and columns that use the style a drop-down list when it has a ComboList.</summary>
        private void UpdateComboCells(CellStyle style)
        {
            if (string.IsNullOrEmpty(style.ComboList)) return;
            for (int c = 0; c < _dgv.Columns.Count; c++)
            {
                ColInfo info = _dgv.Columns[c].Tag as ColInfo;
                if (info != null && info.Style == style) UpdateComboColumn(c, style);
            }
            foreach (DataGridViewRow dgvRow in _dgv.Rows)
            {
                RowInfo info = dgvRow.Tag as RowInfo;
                if (info == null || info.CellStyles == null) continue;
                foreach (System.Collections.Generic.KeyValuePair<int, CellStyle> pair in info.CellStyles)
                    if (pair.Value == style && pair.Key >= _fixedCols) UpdateComboCell(dgvRow.Index, pair.Key - _fixedCols, style);
            }
        }

        /// <summary>Makes a column a list column offering its style's ComboList.</summary>
        private void UpdateComboColumn(int index, CellStyle style)
        {
            DataGridViewColumn old = _dgv.Columns[index];
            string[] items = ComboItems(style.ComboList);
            DataGridViewComboBoxColumn combo = old as DataGridViewComboBoxColumn;
            if (combo != null)
            {
                combo.Items.Clear();
                combo.Items.AddRange(items);
                return;
            }
            KeepCurrentCell(_dgv.CurrentCellAddress.X == index, () =>
            {
                combo = new DataGridViewComboBoxColumn
                {
                    Name = old.Name,
                    HeaderText = old.HeaderText,
                    DataPropertyName = old.DataPropertyName,
                    Width = old.Width,
                    Visible = old.Visible,
                    ReadOnly = old.ReadOnly,
                    Tag = old.Tag,
                    ValueType = old.ValueType,
                    SortMode = old.SortMode,
                    FlatStyle = FlatStyle.Flat,
                    DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing
                };
                combo.Items.AddRange(items);
                object[] values = new object[_dgv.Rows.Count];
                for (int r = 0; r < values.Length; r++)
                {
                    values[r] = _dgv.Rows[r].Cells[index].Value;
                    AddItem(combo.Items, values[r]);
                }
                int displayIndex = old.DisplayIndex;
                _dgv.Columns.RemoveAt(index);
                _dgv.Columns.Insert(index, combo);
                combo.DisplayIndex = displayIndex;
                if (string.IsNullOrEmpty(combo.DataPropertyName))
                    for (int r = 0; r < values.Length; r++) _dgv.Rows[r].Cells[index].Value = values[r];
            });
        }

        /// <summary>Makes one cell a list cell offering the style's ComboList.</summary>
        private void UpdateComboCell(int dgvRow, int dgvCol, CellStyle style)
        {
            if (style == null || string.IsNullOrEmpty(style.ComboList)) return;
            DataGridViewRow row = _dgv.Rows[dgvRow];
            string[] items = ComboItems(style.ComboList);
            DataGridViewComboBoxCell existing = row.Cells[dgvCol] as DataGridViewComboBoxCell;
            if (existing != null)
            {
                existing.Items.Clear();
                existing.Items.AddRange(items);
                AddItem(existing.Items, existing.Value);
                return;
            }
            bool current = _dgv.CurrentCellAddress.X == dgvCol && _dgv.CurrentCellAddress.Y == dgvRow;
            KeepCurrentCell(current, () =>
            {
                object value = row.Cells[dgvCol].Value;
                DataGridViewComboBoxCell combo = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat, DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
                combo.Items.AddRange(items);
                AddItem(combo.Items, value);
                row.Cells[dgvCol] = combo;
                if (string.IsNullOrEmpty(row.Cells[dgvCol].OwningColumn.DataPropertyName)) combo.Value = value;
            });
        }

        /// <summary>
        /// Runs a change that replaces the current cell: the current cell is cleared, without
        /// events, and set again afterwards. While the grid is inside its own current-cell change
        /// the change waits until that has ended.
        /// </summary>
        private void KeepCurrentCell(bool needed, Action change)
        {
            if (!needed)
            {
                change();
                return;
            }
            if (_inCurrentCellChange && IsHandleCreated)
            {
                BeginInvoke(new Action(() => KeepCurrentCell(true, change)));
                return;
            }
            Point address = _dgv.CurrentCellAddress;
            _keepingCurrentCell = true;
            try
            {
                if (_dgv.IsCurrentCellInEditMode) _dgv.EndEdit();
                _dgv.CurrentCell = null;
                change();
                if (address.Y >= 0 && address.Y < _dgv.Rows.Count && address.X >= 0 && address.X < _dgv.Columns.Count &&
                    _dgv.Rows[address.Y].Visible && _dgv.Columns[address.X].Visible)
                {
                    _dgv.CurrentCell = _dgv.Rows[address.Y].Cells[address.X];
                }
            }
            finally
            {
                _keepingCurrentCell = false;
            }
        }

        private static string[] ComboItems(string list)
        {
            return list.TrimStart('|').Split('|');
        }

        private static void AddItem(IList items, object value)
        {
            if (value == null || value is DBNull) return;
            if (!items.Contains(value)) items.Add(value);
        }

        private string EffectiveFormat(RowInfo info, int col)
        {
            CellStyle style;
            if (info != null && info.CellStyles != null && info.CellStyles.TryGetValue(col, out style) && style != null && style.Format != null) return style.Format;
            if (info != null && info.Style != null && info.Style.Format != null) return info.Style.Format;
            CellStyle colStyle = GetColInfo(col).Style;
            return colStyle != null ? colStyle.Format : null;
        }

        private static void ApplyStyle(DataGridViewCellStyle target, CellStyle style)
        {
            if (style == null) return;
            if (style.HasBackColor) target.BackColor = style.BackColor;
            if (style.HasForeColor) target.ForeColor = style.ForeColor;
            if (style.HasFont) target.Font = style.Font;
            if (style.HasTextAlign) target.Alignment = ToAlignment(style.TextAlign, false);
            if (style.HasWordWrap) target.WrapMode = style.WordWrap ? DataGridViewTriState.True : DataGridViewTriState.False;
        }

        private static DataGridViewContentAlignment ToAlignment(TextAlignEnum align, bool numeric)
        {
            switch (align)
            {
                case TextAlignEnum.LeftTop: return DataGridViewContentAlignment.TopLeft;
                case TextAlignEnum.LeftCenter: return DataGridViewContentAlignment.MiddleLeft;
                case TextAlignEnum.LeftBottom: return DataGridViewContentAlignment.BottomLeft;
                case TextAlignEnum.CenterTop: return DataGridViewContentAlignment.TopCenter;
                case TextAlignEnum.CenterCenter: return DataGridViewContentAlignment.MiddleCenter;
                case TextAlignEnum.CenterBottom: return DataGridViewContentAlignment.BottomCenter;
                case TextAlignEnum.RightTop: return DataGridViewContentAlignment.TopRight;
                case TextAlignEnum.RightCenter: return DataGridViewContentAlignment.MiddleRight;
                case TextAlignEnum.RightBottom: return DataGridViewContentAlignment.BottomRight;
                case TextAlignEnum.GeneralTop: return numeric ? DataGridViewContentAlignment.TopRight : DataGridViewContentAlignment.TopLeft;
                case TextAlignEnum.GeneralBottom: return numeric ? DataGridViewContentAlignment.BottomRight : DataGridViewContentAlignment.BottomLeft;
                default: return DataGridViewContentAlignment.NotSet;
            }
        }

        /// <summary>Copies the Normal, Fixed and Highlight styles and the header row's style onto the DataGridView.</summary>
        private void ApplyStyles()
        {
            if (_dgv == null || _styles == null) return;
            CellStyle normal = _styles.Normal;
            CellStyle fixedStyle = _styles.Fixed;
            CellStyle highlight = _styles.Highlight;
            _dgv.DefaultCellStyle.BackColor = normal.BackColor;
            _dgv.DefaultCellStyle.ForeColor = normal.ForeColor;
            _dgv.DefaultCellStyle.Font = normal.HasFont ? normal.Font : _dgv.Font;
            _dgv.DefaultCellStyle.WrapMode = normal.WordWrap ? DataGridViewTriState.True : DataGridViewTriState.False;
            if (normal.HasTextAlign) _dgv.DefaultCellStyle.Alignment = ToAlignment(normal.TextAlign, false);
            if (_styles[CellStyleEnum.Alternate].HasBackColor) _dgv.AlternatingRowsDefaultCellStyle.BackColor = _styles[CellStyleEnum.Alternate].BackColor;
            _dgv.BackgroundColor = _styles[CellStyleEnum.EmptyArea].HasBackColor ? _styles[CellStyleEnum.EmptyArea].BackColor : normal.BackColor;
            if (normal.Border.HasColor) _dgv.GridColor = normal.Border.Color;
            _dgv.DefaultCellStyle.SelectionBackColor = highlight.HasBackColor ? highlight.BackColor : SystemColors.Highlight;
            _dgv.DefaultCellStyle.SelectionForeColor = highlight.HasForeColor ? highlight.ForeColor : SystemColors.HighlightText;
            if (highlight.HasFont) _dgv.RowsDefaultCellStyle.SelectionBackColor = _dgv.DefaultCellStyle.SelectionBackColor;

            DataGridViewCellStyle header = _dgv.ColumnHeadersDefaultCellStyle;
            header.BackColor = fixedStyle.HasBackColor ? fixedStyle.BackColor : SystemColors.Control;
            header.ForeColor = fixedStyle.HasForeColor ? fixedStyle.ForeColor : SystemColors.ControlText;
            header.Font = fixedStyle.HasFont ? fixedStyle.Font : _dgv.Font;
            _dgv.RowHeadersDefaultCellStyle.Font = header.Font;
            header.WrapMode = fixedStyle.HasWordWrap && fixedStyle.WordWrap ? DataGridViewTriState.True : DataGridViewTriState.False;
            _dgv.RowHeadersDefaultCellStyle.BackColor = header.BackColor;
            _dgv.RowHeadersDefaultCellStyle.ForeColor = header.ForeColor;
            ApplyStyle(header, _headerRowInfo.Style);
            _dgv.Invalidate();
        }

        private void ApplyColumnInfo(string info)
        {
            if (string.IsNullOrEmpty(info)) return;
            int marker = info.IndexOf("Columns:", StringComparison.Ordinal);
            string head = marker >= 0 ? info.Substring(0, marker) : info;
            string[] numbers = head.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int count, fixedCount;
            if (numbers.Length > 1 && int.TryParse(numbers[0], out count) && int.TryParse(numbers[1], out fixedCount))
            {
                FixedCols = fixedCount;
                if (!IsBound) SetColCount(count);
            }
            if (marker < 0) return;
            foreach (string entry in info.Substring(marker + 8).Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int open = entry.IndexOf('{');
                int close = entry.LastIndexOf('}');
                int index;
                if (open <= 0 || close < open || !int.TryParse(entry.Substring(0, open), out index) || index >= ColCountTotal) continue;
                foreach (string pair in entry.Substring(open + 1, close - open - 1).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int colon = pair.IndexOf(':');
                    if (colon <= 0) continue;
                    string key = pair.Substring(0, colon);
                    string value = pair.Substring(colon + 1).Trim('"');
                    int number;
                    // Only Width, Caption, Name, Visible and AllowEditing are applied, and any
                    // other key in a column entry is skipped. C1FlexGrid applies the other column
                    // settings too, such as data type, format and alignment.
                    switch (key)
                    {
                        case "Width":
                            if (int.TryParse(value, out number)) SetColWidth(index, number);
                            break;
                        case "Caption":
                            SetHeader(index, value);
                            break;
                        case "Name":
                            SetColName(index, value);
                            break;
                        case "Visible":
                            SetColVisible(index, !string.Equals(value, "False", StringComparison.OrdinalIgnoreCase));
                            break;
                        case "AllowEditing":
                            SetColAllowEditing(index, !string.Equals(value, "False", StringComparison.OrdinalIgnoreCase));
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
