// Stand-in for DevExpress WinForms (not served): DevExpress.XtraGrid.Views.Base.ColumnView (columns, rows, focus,
// filter, sort, cell values) and DevExpress.XtraGrid.Views.Grid.GridView (options, appearance, hit test, cell
// events), shown through the GridControl's DataGridView. A row handle is an index into the shown (filtered,
// sorted) list; the DataGridView's rows follow the same list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view with columns over the rows of the grid's data source.</summary>
    public class ColumnView : BaseView
    {
        private IList _rows = new object[0];
        private object _fullList;
        private int _focusedRowHandle = GridControl.InvalidRowHandle;
        private GridColumn _focusedColumn;
        private string _activeFilterString = "";
        private bool _activeFilterEnabled = true;
        private string _findText = "";
        private bool _syncing;
        private readonly Dictionary<object, Dictionary<GridColumn, object>> _unboundValues = new Dictionary<object, Dictionary<GridColumn, object>>();

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            ActiveFilter = new ViewFilter(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            OptionsFind = new ColumnViewOptionsFind();
            OptionsFilter = new ColumnViewOptionsFilter();
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event FocusedColumnChangedEventHandler FocusedColumnChanged;

        public event CellValueChangedEventHandler CellValueChanged;

        public event CellValueChangedEventHandler CellValueChanging;

        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        public event CancelEventHandler ShowingEditor;

        public event EventHandler ShownEditor;

        public event EventHandler HiddenEditor;

        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        public event InvalidValueExceptionEventHandler InvalidValueException;

        public event ValidateRowEventHandler ValidateRow;

        public event InvalidRowExceptionEventHandler InvalidRowException;

        public event EventHandler ColumnFilterChanged;

        public event EventHandler RowCountChanged;

        public event EventHandler SelectionChanged;

        public GridColumnCollection Columns { get; private set; }

        public ViewFilter ActiveFilter { get; private set; }

        public GridColumnSortInfoCollection SortInfo { get; private set; }

        public ColumnViewOptionsFind OptionsFind { get; private set; }

        public ColumnViewOptionsFilter OptionsFilter { get; private set; }

        /// <summary>The data source of the grid.</summary>
        public object DataSource
        {
            get { return GridControl != null ? GridControl.DataSource : null; }
        }

        /// <summary>The shown rows.</summary>
        public int RowCount
        {
            get { return _rows.Count; }
        }

        public int DataRowCount
        {
            get { return _rows.Count; }
        }

        public int FocusedRowHandle
        {
            get
            {
                if (_focusedRowHandle >= _rows.Count)
                {
                    return _rows.Count > 0 ? _rows.Count - 1 : GridControl.InvalidRowHandle;
                }
                return _focusedRowHandle;
            }
            set { SetFocusedRow(value, true); }
        }

        public GridColumn FocusedColumn
        {
            get { return _focusedColumn ?? Columns.Cast<GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault(); }
            set
            {
                GridColumn prev = _focusedColumn;
                _focusedColumn = value;
                MoveCurrentCell();
                if (prev != value)
                {
                    FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(prev, value));
                }
            }
        }

        public string ActiveFilterString
        {
            get { return _activeFilterString.Length > 0 ? _activeFilterString : ActiveFilter.Expression; }
            set
            {
                _activeFilterString = value ?? "";
                OnActiveFilterChanged();
            }
        }

        public bool ActiveFilterEnabled
        {
            get { return _activeFilterEnabled; }
            set
            {
                _activeFilterEnabled = value;
                OnActiveFilterChanged();
            }
        }

        /// <summary>The editor open in the focused cell, or null.</summary>
        public BaseEdit ActiveEditor
        {
            get
            {
                GridControl g = GridControl;
                if (g == null || !g.IsCurrentCellInEditMode || g.CurrentCell == null)
                {
                    return null;
                }
                DataGridViewCell cell = g.CurrentCell;
                return new BaseEdit(_editStartValue,
                    () => g.EditingControl != null ? (object)((IDataGridViewEditingControl)g.EditingControl).EditingControlFormattedValue : cell.Value,
                    v =>
                    {
                        if (g.EditingControl != null)
                        {
                            g.EditingControl.Text = Convert.ToString(v);
                        }
                        else
                        {
                            cell.Value = v;
                        }
                    });
            }
        }

        private object _editStartValue;

        private object _validatedValue;

        private bool _hasValidatedValue;

        // ----- rows -----

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _rows.Count ? _rows[rowHandle] : null;
        }

        public DataRow GetDataRow(int rowHandle)
        {
            DataRowView drv = GetRow(rowHandle) as DataRowView;
            return drv != null ? drv.Row : GetRow(rowHandle) as DataRow;
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        public DataRow GetFocusedDataRow()
        {
            return GetDataRow(FocusedRowHandle);
        }

        public bool IsDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _rows.Count;
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return IsDataRow(rowHandle);
        }

        /// <summary>
        /// This stub has no grouping, so this is false for every handle, negative ones included. In
        /// DevExpress, group rows have negative handles and this returns true for them.
        /// </summary>
        public bool IsGroupRow(int rowHandle)
        {
            return false;
        }

        public bool IsLastVisibleRow
        {
            get { return FocusedRowHandle == _rows.Count - 1; }
        }

        public int GetVisibleIndex(int rowHandle)
        {
            return IsDataRow(rowHandle) ? rowHandle : -1;
        }

        public int GetVisibleRowHandle(int rowVisibleIndex)
        {
            return IsDataRow(rowVisibleIndex) ? rowVisibleIndex : GridControl.InvalidRowHandle;
        }

        /// <summary>The row handle of the row at an index of the data source, or InvalidRowHandle.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            for (int h = 0; h < _rows.Count; h++)
            {
                if (GetDataSourceRowIndex(h) == dataSourceIndex)
                {
                    return h;
                }
            }
            return GridControl.InvalidRowHandle;
        }

        /// <summary>The index in the data source of the row at a handle.</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            object row = GetRow(rowHandle);
            if (row == null)
            {
                return -1;
            }
            DataRowView drv = row as DataRowView;
            if (drv != null)
            {
                return drv.Row.Table.Rows.IndexOf(drv.Row);
            }
            IList full = _fullList as IList;
            return full != null ? full.IndexOf(row) : rowHandle;
        }

        public int[] GetSelectedRows()
        {
            GridControl g = GridControl;
            List<int> result = new List<int>();
            if (g != null && g.MultiSelect && g.Rows.Count == _rows.Count)
            {
                foreach (DataGridViewRow r in g.SelectedRows)
                {
                    result.Add(r.Index);
                }
                result.Sort();
            }
            if (result.Count == 0 && IsDataRow(FocusedRowHandle))
            {
                result.Add(FocusedRowHandle);
            }
            return result.ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            GridControl g = GridControl;
            if (g != null && rowHandle >= 0 && rowHandle < g.Rows.Count)
            {
                g.Rows[rowHandle].Selected = true;
            }
        }

        public void SelectAll()
        {
            if (GridControl != null)
            {
                GridControl.SelectAll();
            }
        }

        public void MoveFirst()
        {
            FocusedRowHandle = 0;
        }

        public void MoveLast()
        {
            FocusedRowHandle = _rows.Count - 1;
        }

        public void MoveNext()
        {
            MoveBy(1);
        }

        public void MoveBy(int delta)
        {
            if (_rows.Count > 0)
            {
                FocusedRowHandle = Math.Max(0, Math.Min(_rows.Count - 1, FocusedRowHandle + delta));
            }
        }

        public int TopRowIndex
        {
            get { return GridControl != null && GridControl.FirstDisplayedScrollingRowIndex >= 0 ? GridControl.FirstDisplayedScrollingRowIndex : 0; }
            set
            {
                if (GridControl != null && value >= 0 && value < GridControl.Rows.Count)
                {
                    GridControl.FirstDisplayedScrollingRowIndex = value;
                }
            }
        }

        public void DeleteRow(int rowHandle)
        {
            object row = GetRow(rowHandle);
            if (row == null)
            {
                return;
            }
            DataRowView drv = row as DataRowView;
            if (drv != null)
            {
                drv.Delete();
            }
            else
            {
                IList full = _fullList as IList;
                if (full != null && !full.IsReadOnly && !full.IsFixedSize)
                {
                    full.Remove(row);
                }
            }
            RefreshData();
        }

        // ----- cell values -----

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            GridColumn c = Columns.ColumnByFieldName(fieldName);
            if (c != null && c.UnboundType != UnboundColumnType.Bound)
            {
                return GetRowCellValue(rowHandle, c);
            }
            return GetMemberValue(GetRow(rowHandle), fieldName);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (column == null)
            {
                return null;
            }
            object row = GetRow(rowHandle);
            if (row == null)
            {
                return null;
            }
            if (column.UnboundType != UnboundColumnType.Bound)
            {
                object key = KeyOf(row);
                Dictionary<GridColumn, object> values;
                object value = null;
                if (_unboundValues.TryGetValue(key, out values))
                {
                    values.TryGetValue(column, out value);
                }
                if (CustomUnboundColumnData != null)
                {
                    CustomColumnDataEventArgs e = new CustomColumnDataEventArgs(column, GetDataSourceRowIndex(rowHandle), row, value, true);
                    CustomUnboundColumnData(this, e);
                    value = e.Value;
                }
                return value;
            }
            return GetMemberValue(row, column.FieldName);
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return GetRowCellValue(FocusedRowHandle, fieldName);
        }

        public object GetFocusedRowCellValue(GridColumn column)
        {
            return GetRowCellValue(FocusedRowHandle, column);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return GetDisplayText(rowHandle, column, GetRowCellValue(rowHandle, column));
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName)
        {
            GridColumn c = Columns.ColumnByFieldName(fieldName);
            return c != null ? GetRowCellDisplayText(rowHandle, c) : Convert.ToString(GetRowCellValue(rowHandle, fieldName));
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            GridColumn c = Columns.ColumnByFieldName(fieldName);
            if (c != null)
            {
                SetRowCellValue(rowHandle, c, value);
                return;
            }
            SetMemberValue(GetRow(rowHandle), fieldName, value);
            RefreshRow(rowHandle);
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            object row = GetRow(rowHandle);
            if (row == null || column == null)
            {
                return;
            }
            if (column.UnboundType != UnboundColumnType.Bound)
            {
                object key = KeyOf(row);
                Dictionary<GridColumn, object> values;
                if (!_unboundValues.TryGetValue(key, out values))
                {
                    values = new Dictionary<GridColumn, object>();
                    _unboundValues[key] = values;
                }
                values[column] = value;
                if (CustomUnboundColumnData != null)
                {
                    CustomUnboundColumnData(this, new CustomColumnDataEventArgs(column, GetDataSourceRowIndex(rowHandle), row, value, false));
                }
            }
            else
            {
                SetMemberValue(row, column.FieldName, value);
            }
            RefreshRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        internal object GetFocusedValue()
        {
            return GetRowCellValue(FocusedRowHandle, FocusedColumn);
        }

        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int h = Math.Max(0, startRowHandle); h < _rows.Count; h++)
            {
                if (string.Equals(GetRowCellDisplayText(h, column), text, StringComparison.CurrentCultureIgnoreCase))
                {
                    return h;
                }
            }
            return GridControl.InvalidRowHandle;
        }

        internal static object GetMemberValue(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member))
            {
                return null;
            }
            DataRowView drv = row as DataRowView;
            if (drv != null)
            {
                return drv.Row.Table.Columns.Contains(member) ? drv[member] : null;
            }
            PropertyDescriptor pd = TypeDescriptor.GetProperties(row).Find(member, true);
            return pd != null ? pd.GetValue(row) : null;
        }

        internal static void SetMemberValue(object row, string member, object value)
        {
            if (row == null || string.IsNullOrEmpty(member))
            {
                return;
            }
            DataRowView drv = row as DataRowView;
            if (drv != null)
            {
                if (drv.Row.Table.Columns.Contains(member))
                {
                    drv.Row[member] = value ?? DBNull.Value;
                }
                return;
            }
            PropertyDescriptor pd = TypeDescriptor.GetProperties(row).Find(member, true);
            if (pd != null && !pd.IsReadOnly)
            {
                Type t = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                object v = value == DBNull.Value ? null : value;
                if (v != null && !t.IsInstanceOfType(v) && v is IConvertible)
                {
                    v = Convert.ChangeType(v, t, CultureInfo.CurrentCulture);
                }
                pd.SetValue(row, v);
            }
        }

        private static object KeyOf(object row)
        {
            DataRowView drv = row as DataRowView;
            return drv != null ? drv.Row : row;
        }

        /// <summary>The text a cell shows for a value.</summary>
        internal string GetDisplayText(int rowHandle, GridColumn column, object value)
        {
            string text;
            RepositoryItem edit = GetCellEditor(rowHandle, column);
            if (edit != null && !(edit is RepositoryItemCheckEdit) && !(edit.GetType() == typeof(RepositoryItemTextEdit) && column.DisplayFormat.FormatType != FormatType.None))
            {
                text = edit.GetDisplayText(value);
            }
            else
            {
                text = column.DisplayFormat.GetDisplayText(value);
            }
            if (CustomColumnDisplayText != null)
            {
                CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs(GetDataSourceRowIndex(rowHandle), column, value, text);
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }

        /// <summary>The editor of a cell: the column's editor, as CustomRowCellEdit may change it.</summary>
        protected internal virtual RepositoryItem GetCellEditor(int rowHandle, GridColumn column)
        {
            return column != null ? column.ColumnEdit : null;
        }

        // ----- refresh, focus, editing -----

        public void RefreshData()
        {
            BindData();
        }

        public void RefreshRow(int rowHandle)
        {
            GridControl g = GridControl;
            if (g != null && rowHandle >= 0 && rowHandle < g.Rows.Count)
            {
                g.InvalidateRow(rowHandle);
            }
        }

        public void RefreshRowCell(int rowHandle, GridColumn column)
        {
            RefreshRow(rowHandle);
        }

        /// <summary>Shows only the rows with the text in a searched column (empty text shows all).</summary>
        public void ApplyFindFilter(string text)
        {
            _findText = text ?? "";
            BindData();
        }

        public void PopulateColumns()
        {
            PopulateColumns(GridControl != null ? GridControl.ResolveSource() : null);
        }

        public void PopulateColumns(object dataSource)
        {
            Columns.Clear();
            if (dataSource == null)
            {
                return;
            }
            _syncing = true;
            try
            {
                int i = 0;
                foreach (PropertyDescriptor pd in ListBindingHelper.GetListItemProperties(dataSource))
                {
                    GridColumn c = new GridColumn();
                    c.FieldName = pd.Name;
                    c.Caption = pd.DisplayName;
                    c.Name = "col" + pd.Name;
                    c.SetVisibleIndexQuiet(i++);
                    Columns.Add(c);
                }
            }
            finally
            {
                _syncing = false;
            }
            SyncColumns();
        }

        internal int NextVisibleIndex()
        {
            int max = -1;
            foreach (GridColumn c in Columns)
            {
                max = Math.Max(max, c.VisibleIndex);
            }
            return max + 1;
        }

        internal void BestFitColumn(GridColumn column)
        {
            DataGridViewColumn dc = FindGridColumn(column);
            if (dc != null && GridControl.AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.Fill)
            {
                dc.Width = dc.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
            }
        }

        public void BestFitColumns()
        {
            foreach (GridColumn c in Columns)
            {
                BestFitColumn(c);
            }
        }

        private void SetFocusedRow(int rowHandle, bool moveCell)
        {
            // Any negative handle other than InvalidRowHandle is ignored here, so a group row or
            // the new item row cannot get focus as it can in DevExpress. A handle past the last
            // row is clamped to the last row, and an empty list keeps the old focus.
            if (rowHandle != GridControl.InvalidRowHandle && (rowHandle < 0 || rowHandle >= _rows.Count))
            {
                if (_rows.Count == 0 || rowHandle < 0)
                {
                    return;
                }
                rowHandle = _rows.Count - 1;
            }
            int prev = _focusedRowHandle;
            _focusedRowHandle = rowHandle;
            if (moveCell)
            {
                MoveCurrentCell();
            }
            if (prev != rowHandle)
            {
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, rowHandle));
            }
        }

        private void MoveCurrentCell()
        {
            GridControl g = GridControl;
            if (g == null || _focusedRowHandle < 0 || _focusedRowHandle >= g.Rows.Count)
            {
                return;
            }
            DataGridViewColumn dc = FindGridColumn(_focusedColumn);
            if (dc == null || !dc.Visible)
            {
                dc = g.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            }
            if (dc == null)
            {
                return;
            }
            _syncing = true;
            try
            {
                g.CurrentCell = g.Rows[_focusedRowHandle].Cells[dc.Index];
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                _syncing = false;
            }
        }

        // ----- binding and columns -----

        internal void OnColumnsChanged()
        {
            if (!_syncing)
            {
                SyncColumns();
            }
        }

        internal void OnColumnChanged(GridColumn column, bool structure)
        {
            if (_syncing || IsInitializing || GridControl == null)
            {
                return;
            }
            if (structure)
            {
                SyncColumns();
            }
            else
            {
                DataGridViewColumn dc = FindGridColumn(column);
                if (dc != null)
                {
                    ApplyColumn(column, dc);
                }
            }
        }

        internal void OnActiveFilterChanged()
        {
            if (GridControl != null && !IsInitializing)
            {
                BindData();
            }
            ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void ApplySort()
        {
            if (GridControl != null && !IsInitializing)
            {
                BindData();
            }
        }

        protected override void OnGridControlChanged()
        {
            GridControl g = GridControl;
            g.CurrentCellChanged += Grid_CurrentCellChanged;
            g.CellFormatting += Grid_CellFormatting;
            g.CellValueChanged += Grid_CellValueChanged;
            g.CellBeginEdit += Grid_CellBeginEdit;
            g.CellEndEdit += (s, e) => HiddenEditor?.Invoke(this, EventArgs.Empty);
            g.CellValidating += Grid_CellValidating;
            g.CellParsing += Grid_CellParsing;
            g.EditingControlShowing += Grid_EditingControlShowing;
            g.RowValidating += Grid_RowValidating;
            g.SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
            g.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (g.CurrentCell is DataGridViewCheckBoxCell && g.IsCurrentCellDirty)
                {
                    g.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
            g.Sorted += (s, e) => RefreshRowList();
            AttachGrid(g);
            if (!IsInitializing)
            {
                BindData();
            }
        }

        /// <summary>Hooks the grid events that only some views use.</summary>
        protected virtual void AttachGrid(GridControl grid)
        {
        }

        protected override void OnEndInit()
        {
            if (GridControl != null)
            {
                BindData();
            }
        }

        protected internal override void OnOptionsChanged()
        {
            if (GridControl != null && !IsInitializing)
            {
                ApplyViewOptions(GridControl);
            }
        }

        /// <summary>Puts the view's options on the DataGridView.</summary>
        protected virtual void ApplyViewOptions(GridControl grid)
        {
        }

        /// <summary>Binds the grid to the data source with the filter and sort applied.</summary>
        internal void BindData()
        {
            GridControl g = GridControl;
            if (g == null || IsInitializing)
            {
                return;
            }
            object source = g.ResolveSource();
            LinqSourceHelper.Materialize(ref source);
            if (Columns.Count == 0 && source != null)
            {
                PopulateColumns(source);
            }
            int oldCount = _rows.Count;
            object bound = source;
            _fullList = source;
            // Only a DataTable or DataView source gets the active filter, the column sort and the
            // find text, as the DataView's RowFilter and Sort. Any other list gets the find text
            // alone and keeps its own order, whereas DevExpress filters and sorts every kind of
            // source.
            DataView dv = source as DataView ?? (source is DataTable ? ((DataTable)source).DefaultView : null);
            if (dv != null)
            {
                try
                {
                    dv.RowFilter = BuildRowFilter(dv.Table);
                }
                catch (Exception)
                {
                    // A filter the DataView cannot parse is dropped here, so every row shows. That
                    // includes any criteria function CriteriaToRowFilter leaves as it is.
                    // DevExpress evaluates its whole criteria language instead.
                    dv.RowFilter = "";
                }
                string sort = BuildSort(dv.Table);
                if (sort.Length > 0)
                {
                    try
                    {
                        dv.Sort = sort;
                    }
                    catch (Exception)
                    {
                    }
                }
                bound = dv;
                _fullList = dv.Table.Rows;
                _rows = dv;
            }
            else
            {
                IList list = source as IList ?? (source is IListSource ? ((IListSource)source).GetList() : null);
                _fullList = list;
                if (list != null && _findText.Trim().Length > 0)
                {
                    Type itemType = ListBindingHelper.GetListItemType(list);
                    IList filtered = (IList)Activator.CreateInstance(typeof(BindingList<>).MakeGenericType(itemType));
                    foreach (object row in list)
                    {
                        if (MatchesFind(row))
                        {
                            filtered.Add(row);
                        }
                    }
                    list = filtered;
                }
                bound = list;
                _rows = list ?? new object[0];
            }
            _syncing = true;
            try
            {
                if (!ReferenceEquals(GetBaseSource(g), bound))
                {
                    g.SetBaseDataSource(bound);
                }
                else
                {
                    CurrencyManager cm = g.BindingContext != null && bound != null ? g.BindingContext[bound] as CurrencyManager : null;
                    if (cm != null)
                    {
                        cm.Refresh();
                    }
                }
            }
            finally
            {
                _syncing = false;
            }
            SyncColumns();
            RaiseDataSourceChanged();
            int focus = _rows.Count == 0 ? GridControl.InvalidRowHandle
                : _focusedRowHandle >= 0 && _focusedRowHandle < _rows.Count ? _focusedRowHandle : 0;
            SetFocusedRow(focus, true);
            if (oldCount != _rows.Count)
            {
                RowCountChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private static object GetBaseSource(DataGridView g)
        {
            return g.DataSource;
        }

        private void RefreshRowList()
        {
            // The DataGridView sorted a bound DataView: the shown list is the same object, now in the new order.
        }

        private bool MatchesFind(object row)
        {
            return FindTerms(_findText).All(term => FindFields().Any(field =>
                Convert.ToString(GetMemberValue(row, field), CultureInfo.CurrentCulture).IndexOf(term, StringComparison.CurrentCultureIgnoreCase) >= 0));
        }

        /// <summary>
        /// The find text's terms as the find panel reads them: words or quoted phrases (a '+' before
        /// one changes nothing), each to be found in a searched column. The callers' "red"+"pen"
        /// asks for both words.
        /// </summary>
        private static List<string> FindTerms(string text)
        {
            List<string> terms = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]) || text[i] == '+')
                {
                    i++;
                    continue;
                }
                bool quoted = text[i] == '"';
                int start = quoted ? ++i : i;
                while (i < text.Length && (quoted ? text[i] != '"' : !char.IsWhiteSpace(text[i]) && text[i] != '"'))
                {
                    i++;
                }
                string word = text.Substring(start, i - start).Trim();
                if (quoted && i < text.Length)
                {
                    i++;
                }
                if (word.Length > 0)
                {
                    terms.Add(word);
                }
            }
            return terms;
        }

        private IEnumerable<string> FindFields()
        {
            string spec = OptionsFind.FindFilterColumns ?? "*";
            if (spec.Trim() == "*" || spec.Trim().Length == 0)
            {
                return Columns.Cast<GridColumn>().Where(c => c.Visible && c.UnboundType == UnboundColumnType.Bound).Select(c => c.FieldName);
            }
            return spec.Split(';').Select(s => s.Trim()).Where(s => s.Length > 0);
        }

        private string BuildRowFilter(DataTable table)
        {
            List<string> parts = new List<string>();
            if (_activeFilterEnabled)
            {
                string criteria = ActiveFilterString;
                if (criteria.Trim().Length > 0)
                {
                    parts.Add("(" + CriteriaToRowFilter(criteria) + ")");
                }
            }
            foreach (string term in FindTerms(_findText))
            {
                string like = EscapeLike(term);
                List<string> any = new List<string>();
                foreach (string field in FindFields())
                {
                    if (table.Columns.Contains(field))
                    {
                        any.Add("CONVERT([" + field + "], 'System.String') LIKE '%" + like + "%'");
                    }
                }
                if (any.Count > 0)
                {
                    parts.Add("(" + string.Join(" OR ", any) + ")");
                }
            }
            return string.Join(" AND ", parts);
        }

        private string BuildSort(DataTable table)
        {
            List<string> parts = new List<string>();
            IEnumerable<GridColumn> sorted = Columns.Cast<GridColumn>().Where(c => c.SortOrder != ColumnSortOrder.None)
                .OrderBy(c => c.SortIndex < 0 ? int.MaxValue : c.SortIndex);
            foreach (GridColumn c in sorted)
            {
                if (table.Columns.Contains(c.FieldName))
                {
                    parts.Add("[" + c.FieldName + "]" + (c.SortOrder == ColumnSortOrder.Descending ? " DESC" : " ASC"));
                }
            }
            return string.Join(", ", parts);
        }

        private static string EscapeLike(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in text)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                {
                    sb.Append('[').Append(ch).Append(']');
                }
                else if (ch == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>Turns a filter in the criteria language ([F] = 'x', Contains([F], 'x'), Between(...)) into a DataView row filter.</summary>
        internal static string CriteriaToRowFilter(string criteria)
        {
            string s = criteria;
            // Only Between, Contains, StartsWith, EndsWith, IsNullOrEmpty, IsNull, #yyyy-MM-dd#
            // dates and the == and != operators are rewritten. The rest of the criteria text must
            // already be valid DataView filter syntax.
            s = Regex.Replace(s, @"(\[[^\]]+\])\s+Between\s*\(\s*([^,]+?)\s*,\s*([^)]+?)\s*\)", "($1 >= $2 AND $1 <= $3)", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"Contains\s*\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", m => "CONVERT(" + m.Groups[1].Value + ", 'System.String') LIKE '%" + EscapeLikeBody(m.Groups[2].Value) + "%'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"StartsWith\s*\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", m => "CONVERT(" + m.Groups[1].Value + ", 'System.String') LIKE '" + EscapeLikeBody(m.Groups[2].Value) + "%'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"EndsWith\s*\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", m => "CONVERT(" + m.Groups[1].Value + ", 'System.String') LIKE '%" + EscapeLikeBody(m.Groups[2].Value) + "'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"IsNullOrEmpty\s*\(\s*(\[[^\]]+\])\s*\)", "($1 IS NULL OR CONVERT($1, 'System.String') = '')", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"IsNull\s*\(\s*(\[[^\]]+\])\s*\)", "$1 IS NULL", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"#(\d{4}-\d{2}-\d{2}(?: \d{2}:\d{2}(?::\d{2})?)?)#", m =>
            {
                DateTime d = DateTime.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                return "#" + d.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
            });
            s = Regex.Replace(s, @"\s==\s", " = ");
            s = Regex.Replace(s, @"\s!=\s", " <> ");
            return s;
        }

        private static string EscapeLikeBody(string quoted)
        {
            return EscapeLike(quoted.Replace("''", "'"));
        }

        internal DataGridViewColumn FindGridColumn(GridColumn column)
        {
            if (column == null || GridControl == null)
            {
                return null;
            }
            foreach (DataGridViewColumn dc in GridControl.Columns)
            {
                if (dc.Tag == column)
                {
                    return dc;
                }
            }
            return null;
        }

        internal GridColumn ColumnAt(int columnIndex)
        {
            if (GridControl == null || columnIndex < 0 || columnIndex >= GridControl.Columns.Count)
            {
                return null;
            }
            return GridControl.Columns[columnIndex].Tag as GridColumn;
        }

        /// <summary>Builds the DataGridView's columns from the view's columns.</summary>
        internal void SyncColumns()
        {
            GridControl g = GridControl;
            if (g == null || IsInitializing || _syncing)
            {
                return;
            }
            _syncing = true;
            try
            {
                g.Columns.Clear();
                // Columns are added in display order (by VisibleIndex, hidden ones last), so a column's
                // index is its display index.
                foreach (GridColumn c in Columns.Cast<GridColumn>().OrderBy(c => c.Visible ? c.VisibleIndex : int.MaxValue))
                {
                    DataGridViewColumn dc = CreateGridColumn(c);
                    dc.Tag = c;
                    g.Columns.Add(dc);
                    ApplyColumn(c, dc);
                }
                foreach (GridColumn c in Columns)
                {
                    if (c.Fixed == FixedStyle.Left && c.Visible)
                    {
                        FindGridColumn(c).Frozen = true;
                    }
                }
                ApplyViewOptions(g);
            }
            finally
            {
                _syncing = false;
            }
            MoveCurrentCell();
        }

        /// <summary>
        /// A check cell whose checked value need not be a bool (e.g. 1): Mono's cell shows only bool
        /// and CheckState values as checked, so a value equal to TrueValue is shown as true.
        /// </summary>
        private class CheckEditCell : DataGridViewCheckBoxCell
        {
            protected override object GetValue(int rowIndex)
            {
                object value = base.GetValue(rowIndex);
                if (value == null || value == DBNull.Value || value is bool || TrueValue == null || TrueValue is bool)
                {
                    return value;
                }
                return ImageComboBoxItemCollection.ValueEquals(value, TrueValue);
            }
        }

        private DataGridViewColumn CreateGridColumn(GridColumn c)
        {
            RepositoryItem edit = c.ColumnEdit;
            DataGridViewColumn dc;
            RepositoryItemCheckEdit check = edit as RepositoryItemCheckEdit;
            RepositoryItemLookUpEditBase lookUp = edit as RepositoryItemLookUpEditBase;
            if (check != null)
            {
                DataGridViewCheckBoxColumn cc = new DataGridViewCheckBoxColumn();
                cc.CellTemplate = new CheckEditCell();
                cc.TrueValue = check.ValueChecked;
                cc.FalseValue = check.ValueUnchecked;
                dc = cc;
            }
            else if (lookUp != null && lookUp.DataSource != null)
            {
                DataGridViewComboBoxColumn cb = new DataGridViewComboBoxColumn();
                cb.DataSource = lookUp.GetRows();
                cb.DisplayMember = lookUp.DisplayMember;
                cb.ValueMember = lookUp.ValueMember;
                cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                dc = cb;
            }
            else
            {
                dc = new DataGridViewTextBoxColumn();
            }
            dc.DataPropertyName = c.UnboundType == UnboundColumnType.Bound ? c.FieldName : "";
            dc.Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name;
            return dc;
        }

        /// <summary>Puts a column's caption, width, visibility and style on its DataGridView column.</summary>
        protected virtual void ApplyColumn(GridColumn c, DataGridViewColumn dc)
        {
            dc.HeaderText = c.GetCaption();
            dc.Visible = c.Visible;
            dc.MinimumWidth = Math.Max(2, Math.Min(c.MinWidth, Math.Max(2, c.Width)));
            dc.Width = Math.Max(dc.MinimumWidth, c.Width);
            dc.FillWeight = Math.Max(1, c.Width);
            dc.ReadOnly = IsColumnReadOnly(c);
            dc.SortMode = c.OptionsColumn.AllowSort != DefaultBoolean.False ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            dc.Resizable = c.OptionsColumn.AllowSize ? DataGridViewTriState.True : DataGridViewTriState.False;
            if (c.OptionsColumn.FixedWidth)
            {
                dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            }
            c.AppearanceCell.ApplyTo(dc.DefaultCellStyle);
            c.AppearanceHeader.ApplyTo(dc.HeaderCell.Style);
            if (!string.IsNullOrEmpty(c.ToolTip))
            {
                dc.ToolTipText = c.ToolTip;
            }
        }

        protected virtual bool IsColumnReadOnly(GridColumn c)
        {
            return !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly || (c.ColumnEdit != null && c.ColumnEdit.ReadOnly);
        }

        // ----- grid events -----

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (_syncing)
            {
                return;
            }
            GridControl g = GridControl;
            if (g.CurrentCell == null)
            {
                return;
            }
            GridColumn column = ColumnAt(g.CurrentCell.ColumnIndex);
            if (column != _focusedColumn)
            {
                GridColumn prevColumn = _focusedColumn;
                _focusedColumn = column;
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(prevColumn, column));
            }
            SetFocusedRow(g.CurrentCell.RowIndex, false);
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _rows.Count)
            {
                return;
            }
            GridColumn c = ColumnAt(e.ColumnIndex);
            if (c == null)
            {
                return;
            }
            DataGridViewColumn dc = GridControl.Columns[e.ColumnIndex];
            if (dc is DataGridViewTextBoxColumn)
            {
                object value = c.UnboundType != UnboundColumnType.Bound ? GetRowCellValue(e.RowIndex, c) : e.Value;
                e.Value = GetDisplayText(e.RowIndex, c, value);
                e.FormattingApplied = true;
            }
            FormatCell(e.RowIndex, c, e.CellStyle);
        }

        /// <summary>Applies row and cell appearances to a cell's style.</summary>
        protected virtual void FormatCell(int rowHandle, GridColumn column, DataGridViewCellStyle style)
        {
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_syncing || e.RowIndex < 0)
            {
                return;
            }
            GridColumn c = ColumnAt(e.ColumnIndex);
            if (c == null)
            {
                return;
            }
            object value = GridControl.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (c.UnboundType != UnboundColumnType.Bound)
            {
                SetRowCellValue(e.RowIndex, c, value);
                return;
            }
            // As the grid posts an edited value: the data source's row holds it at once.
            DataRowView edited = GridControl.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (edited != null && edited.IsEdit)
            {
                edited.EndEdit();
            }
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, c, GetRowCellValue(e.RowIndex, c)));
        }

        private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            _hasValidatedValue = false;
            _editStartValue = GetRowCellValue(e.RowIndex, ColumnAt(e.ColumnIndex));
            if (ShowingEditor != null)
            {
                CancelEventArgs ce = new CancelEventArgs();
                ShowingEditor(this, ce);
                e.Cancel = ce.Cancel;
            }
        }

        private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            Control editor = e.Control;
            editor.TextChanged -= Editor_TextChanged;
            editor.TextChanged += Editor_TextChanged;
            editor.KeyDown -= Editor_KeyDown;
            editor.KeyDown += Editor_KeyDown;
            editor.KeyPress -= Editor_KeyPress;
            editor.KeyPress += Editor_KeyPress;
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            GridControl g = GridControl;
            if (g.CurrentCell != null && g.IsCurrentCellInEditMode)
            {
                CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(g.CurrentCell.RowIndex, ColumnAt(g.CurrentCell.ColumnIndex), ((Control)sender).Text));
            }
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            RepositoryItem item = FocusedCellEditor();
            if (item != null)
            {
                item.RaiseKeyDown(InPlaceEditor(item), e);
            }
        }

        private void Editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            RepositoryItem item = FocusedCellEditor();
            if (item != null)
            {
                item.RaiseKeyPress(InPlaceEditor(item), e);
            }
        }

        internal RepositoryItem FocusedCellEditor()
        {
            return GetCellEditor(FocusedRowHandle, FocusedColumn);
        }

        private readonly Dictionary<RepositoryItem, Control> _inPlaceEditors = new Dictionary<RepositoryItem, Control>();

        /// <summary>The editor object passed as sender for a repository item's events in the grid.</summary>
        internal Control InPlaceEditor(RepositoryItem item)
        {
            Control editor;
            if (!_inPlaceEditors.TryGetValue(item, out editor))
            {
                RepositoryItemButtonEdit be = item as RepositoryItemButtonEdit;
                RepositoryItemTextEdit te = item as RepositoryItemTextEdit;
                editor = be != null ? new ButtonEdit(be) : te != null ? new TextEdit(te) : (Control)GridControl;
                _inPlaceEditors[item] = editor;
            }
            TextEdit edit = editor as TextEdit;
            if (edit != null)
            {
                edit.EditValue = GetFocusedValue();
            }
            return editor;
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            GridControl g = GridControl;
            if (ValidatingEditor == null || !g.IsCurrentCellInEditMode || !g.IsCurrentCellDirty)
            {
                return;
            }
            BaseContainerValidateEditorEventArgs ve = new BaseContainerValidateEditorEventArgs(e.FormattedValue);
            ValidatingEditor(this, ve);
            if (!ve.Valid)
            {
                e.Cancel = true;
                InvalidValueExceptionEventArgs ie = new InvalidValueExceptionEventArgs(ve.ErrorText, ve.Value);
                InvalidValueException?.Invoke(this, ie);
                if (ie.ExceptionMode == ExceptionMode.DisplayError && !string.IsNullOrEmpty(ie.ErrorText))
                {
                    MessageBox.Show(g, ie.ErrorText, ie.WindowCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            if (!ReferenceEquals(ve.Value, e.FormattedValue))
            {
                _validatedValue = ve.Value;
                _hasValidatedValue = true;
            }
        }

        private void Grid_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (_hasValidatedValue)
            {
                _hasValidatedValue = false;
                e.Value = _validatedValue ?? DBNull.Value;
                e.ParsingApplied = true;
            }
        }

        private void Grid_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (ValidateRow == null || _syncing || e.RowIndex < 0 || e.RowIndex >= _rows.Count)
            {
                return;
            }
            ValidateRowEventArgs ve = new ValidateRowEventArgs(e.RowIndex, GetRow(e.RowIndex));
            ValidateRow(this, ve);
            if (!ve.Valid)
            {
                e.Cancel = true;
                InvalidRowExceptionEventArgs ie = new InvalidRowExceptionEventArgs(ve.ErrorText, e.RowIndex, ve.Row);
                InvalidRowException?.Invoke(this, ie);
                if (ie.ExceptionMode == ExceptionMode.DisplayError && !string.IsNullOrEmpty(ie.ErrorText))
                {
                    MessageBox.Show(GridControl, ie.ErrorText, ie.WindowCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (ie.ExceptionMode == ExceptionMode.NoAction || ie.ExceptionMode == ExceptionMode.Ignore)
                {
                    e.Cancel = ie.ExceptionMode == ExceptionMode.NoAction;
                }
            }
        }
    }

    /// <summary>Reads an instant-feedback or server-mode source into a list before binding.</summary>
    internal static class LinqSourceHelper
    {
        /// <summary>
        /// Both kinds of source are read into one full list at once before binding. DevExpress's
        /// server-mode and instant-feedback sources instead load rows on demand as the grid needs
        /// them.
        /// </summary>
        public static void Materialize(ref object source)
        {
            DevExpress.Data.Linq.LinqInstantFeedbackSource feedback = source as DevExpress.Data.Linq.LinqInstantFeedbackSource;
            if (feedback != null)
            {
                source = feedback.GetList();
                return;
            }
            DevExpress.Data.Linq.LinqServerModeSource serverMode = source as DevExpress.Data.Linq.LinqServerModeSource;
            if (serverMode != null)
            {
                source = serverMode.GetList();
            }
        }
    }
}
