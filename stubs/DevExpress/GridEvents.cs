// Stand-in for DevExpress WinForms (not served): the event arguments and option classes of
// DevExpress.XtraGrid.Views.Base and DevExpress.XtraGrid.Views.Grid, and GridHitInfo/GridHitTest of
// DevExpress.XtraGrid.Views.Grid.ViewInfo.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraEditors
{
    /// <summary>The editor open in a grid cell: its value now and when editing began.</summary>
    public class BaseEdit : Control
    {
        private readonly Func<object> _getValue;
        private readonly Action<object> _setValue;

        /// <summary>
        /// EditValue in this stub holds no value of its own: it reads and writes through the two
        /// delegates passed here. In DevExpress the editor stores its EditValue itself.
        /// </summary>
        public BaseEdit(object oldEditValue, Func<object> getValue, Action<object> setValue)
        {
            OldEditValue = oldEditValue;
            _getValue = getValue;
            _setValue = setValue;
        }

        public object OldEditValue { get; private set; }

        public object EditValue
        {
            get { return _getValue(); }
            set { _setValue(value); }
        }

        /// <summary>
        /// In this stub IsModified is computed by comparing OldEditValue with the current
        /// EditValue. So a value that is edited and then changed back counts as unmodified, and the
        /// property cannot be set. In DevExpress, IsModified is a read-write flag that the editor
        /// sets once its value is changed.
        /// </summary>
        public bool IsModified
        {
            get { return !ImageComboBoxItemCollectionHelper.Same(OldEditValue, EditValue); }
        }
    }

    internal static class ImageComboBoxItemCollectionHelper
    {
        public static bool Same(object a, object b)
        {
            return DevExpress.XtraEditors.Controls.ImageComboBoxItemCollection.ValueEquals(a, b);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public enum GridState { Normal, Editing, Selection }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }

        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn)
        {
            PrevFocusedColumn = prevFocusedColumn;
            FocusedColumn = focusedColumn;
        }

        public GridColumn PrevFocusedColumn { get; private set; }

        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
        {
            Graphics = graphics;
            Bounds = bounds;
            Appearance = appearance;
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            DisplayText = displayText;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        /// <summary>The cell's layout (its bounds).</summary>
        public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo Cell
        {
            // Each read builds a new GridCellInfo that carries only the cell's bounds. In
            // DevExpress, Cell gives the cell's full view info object.
            get { return new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo(Bounds); }
        }

        public AppearanceObject Appearance { get; private set; }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public object CellValue { get; private set; }

        public string DisplayText { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int listSourceRowIndex, GridColumn column, object value, string displayText)
        {
            ListSourceRowIndex = listSourceRowIndex;
            Column = column;
            Value = value;
            DisplayText = displayText;
        }

        public int ListSourceRowIndex { get; private set; }

        public GridColumn Column { get; private set; }

        public object Value { get; private set; }

        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class ValidateRowEventArgs : EventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
            Valid = true;
            ErrorText = "";
        }

        public int RowHandle { get; private set; }

        public object Row { get; private set; }

        public bool Valid { get; set; }

        public string ErrorText { get; set; }
    }

    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }

    public class InvalidRowExceptionEventArgs : EventArgs
    {
        public InvalidRowExceptionEventArgs(string errorText, int rowHandle, object row)
        {
            ErrorText = errorText;
            RowHandle = rowHandle;
            Row = row;
            ExceptionMode = ExceptionMode.DisplayError;
            WindowCaption = "Error";
        }

        public string ErrorText { get; set; }

        public int RowHandle { get; private set; }

        public object Row { get; private set; }

        public ExceptionMode ExceptionMode { get; set; }

        public string WindowCaption { get; set; }
    }

    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);

    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public InvalidValueExceptionEventArgs(string errorText, object value)
        {
            ErrorText = errorText;
            Value = value;
            ExceptionMode = ExceptionMode.DisplayError;
            WindowCaption = "Error";
        }

        public string ErrorText { get; set; }

        public object Value { get; private set; }

        public ExceptionMode ExceptionMode { get; set; }

        public string WindowCaption { get; set; }
    }

    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGet)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Row = row;
            Value = value;
            IsGetData = isGet;
        }

        public GridColumn Column { get; private set; }

        public int ListSourceRowIndex { get; private set; }

        public object Row { get; private set; }

        public object Value { get; set; }

        public bool IsGetData { get; private set; }

        public bool IsSetData
        {
            get { return !IsGetData; }
        }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    /// <summary>A filter on a column of a view.</summary>
    public class ViewColumnFilterInfo
    {
        public ViewColumnFilterInfo(GridColumn column, ColumnFilterInfo filter)
        {
            Column = column;
            Filter = filter;
        }

        public GridColumn Column { get; private set; }

        public ColumnFilterInfo Filter { get; private set; }
    }

    /// <summary>The filters of a view.</summary>
    public class ViewFilter : System.Collections.ObjectModel.Collection<ViewColumnFilterInfo>
    {
        private readonly ColumnView _view;

        internal ViewFilter(ColumnView view)
        {
            _view = view;
        }

        /// <summary>The filters joined with And.</summary>
        public string Expression
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (ViewColumnFilterInfo f in this)
                {
                    if (f.Filter == null || string.IsNullOrEmpty(f.Filter.FilterString))
                    {
                        continue;
                    }
                    if (sb.Length > 0)
                    {
                        sb.Append(" And ");
                    }
                    sb.Append("(").Append(f.Filter.FilterString).Append(")");
                }
                return sb.ToString();
            }
        }

        protected override void InsertItem(int index, ViewColumnFilterInfo item)
        {
            base.InsertItem(index, item);
            _view.OnActiveFilterChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _view.OnActiveFilterChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _view.OnActiveFilterChanged();
        }
    }

    public class ColumnViewOptionsBehavior
    {
        private readonly BaseView _view;
        private bool _editable = true;
        private bool _readOnly;

        internal ColumnViewOptionsBehavior(BaseView view)
        {
            _view = view;
        }

        public bool Editable
        {
            get { return _editable; }
            set { _editable = value; _view.OnOptionsChanged(); }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; _view.OnOptionsChanged(); }
        }

        public DefaultBoolean AllowAddRows { get; set; } = DefaultBoolean.Default;

        public bool FocusLeaveOnTab { get; set; }

        public bool AutoSelectAllInEditor { get; set; } = true;

        public DevExpress.Utils.EditorShowMode EditorShowMode { get; set; }

        public bool AllowIncrementalSearch { get; set; }
    }

    public class ColumnViewOptionsSelection
    {
        private readonly BaseView _view;
        private bool _multiSelect;

        internal ColumnViewOptionsSelection(BaseView view)
        {
            _view = view;
        }

        public bool MultiSelect
        {
            get { return _multiSelect; }
            set { _multiSelect = value; _view.OnOptionsChanged(); }
        }

        public bool EnableAppearanceFocusedCell { get; set; } = true;

        public bool UseIndicatorForSelection { get; set; } = true;

        public DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode MultiSelectMode { get; set; }

    }

    public class ColumnViewOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;

        public bool AlwaysVisible { get; set; }

        /// <summary>The fields searched: "*" for all, or names separated by ';'.</summary>
        public string FindFilterColumns { get; set; } = "*";

    }

    /// <summary>
    /// This class has no members in this stub. In DevExpress it carries the view's filter settings.
    /// </summary>
    public class ColumnViewOptionsFilter
    {
    }

    public class ViewPrintOptionsBase
    {
        public bool PrintHorzLines { get; set; } = true;

        public bool PrintVertLines { get; set; } = true;

        public bool UsePrintStyles { get; set; }

        public bool EnableAppearanceEvenRow { get; set; }

    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public enum NewItemRowPosition { None, Top, Bottom }

    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            RepositoryItem = repositoryItem;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public RepositoryItem RepositoryItem { get; set; }

        public object CellValue { get; internal set; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class RowCellClickEventArgs : DXMouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column, object cellValue)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public object CellValue { get; private set; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class RowClickEventArgs : DXMouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance, object cellValue)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
            CellValue = cellValue;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public object CellValue { get; private set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }

        public AppearanceObject Appearance { get; private set; }

    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class GridViewAppearances
    {
        public GridViewAppearances()
        {
            Row = new AppearanceObject();
            FocusedRow = new AppearanceObject();
            FocusedCell = new AppearanceObject();
            SelectedRow = new AppearanceObject();
            HeaderPanel = new AppearanceObject();
            EvenRow = new AppearanceObject();
            Empty = new AppearanceObject();
        }

        public AppearanceObject Row { get; private set; }

        public AppearanceObject FocusedRow { get; private set; }

        public AppearanceObject FocusedCell { get; private set; }

        public AppearanceObject SelectedRow { get; private set; }

        public AppearanceObject HeaderPanel { get; private set; }

        public AppearanceObject EvenRow { get; private set; }

        public AppearanceObject Empty { get; private set; }

    }

    public class GridOptionsView
    {
        private readonly BaseView _view;
        private bool _columnAutoWidth = true;
        private bool _showColumnHeaders = true;
        private bool _showIndicator = true;
        private bool _rowAutoHeight;
        private DefaultBoolean _showHorizontalLines = DefaultBoolean.Default;
        private DefaultBoolean _showVerticalLines = DefaultBoolean.Default;
        private bool _enableAppearanceEvenRow;
        private NewItemRowPosition _newItemRowPosition;

        internal GridOptionsView(BaseView view)
        {
            _view = view;
        }

        public bool ColumnAutoWidth
        {
            get { return _columnAutoWidth; }
            set { _columnAutoWidth = value; _view.OnOptionsChanged(); }
        }

        public bool ShowColumnHeaders
        {
            get { return _showColumnHeaders; }
            set { _showColumnHeaders = value; _view.OnOptionsChanged(); }
        }

        public bool ShowIndicator
        {
            get { return _showIndicator; }
            set { _showIndicator = value; _view.OnOptionsChanged(); }
        }

        public bool RowAutoHeight
        {
            get { return _rowAutoHeight; }
            set { _rowAutoHeight = value; _view.OnOptionsChanged(); }
        }

        public DefaultBoolean ShowHorizontalLines
        {
            get { return _showHorizontalLines; }
            set { _showHorizontalLines = value; _view.OnOptionsChanged(); }
        }

        public DefaultBoolean ShowVerticalLines
        {
            get { return _showVerticalLines; }
            set { _showVerticalLines = value; _view.OnOptionsChanged(); }
        }

        public bool EnableAppearanceEvenRow
        {
            get { return _enableAppearanceEvenRow; }
            set { _enableAppearanceEvenRow = value; _view.OnOptionsChanged(); }
        }

        public NewItemRowPosition NewItemRowPosition
        {
            get { return _newItemRowPosition; }
            set { _newItemRowPosition = value; _view.OnOptionsChanged(); }
        }

        public bool ShowGroupPanel { get; set; } = true;

        public bool ShowFooter { get; set; }

        public bool ShowPreview { get; set; }

        public DevExpress.XtraEditors.WaitAnimationOptions WaitAnimationOptions { get; set; }
    }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        internal GridOptionsBehavior(BaseView view)
            : base(view)
        {
        }

    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        internal GridOptionsSelection(BaseView view)
            : base(view)
        {
        }
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;

        public bool AllowFilter { get; set; } = true;

        public bool AllowGroup { get; set; } = true;

        public bool AllowSort { get; set; } = true;

    }

    public class GridOptionsMenu
    {
        public bool EnableFooterMenu { get; set; } = true;

        public bool EnableGroupPanelMenu { get; set; } = true;

    }

    public class GridOptionsNavigation
    {
        public bool AutoMoveRowFocus { get; set; }

        public bool EnterMoveNextColumn { get; set; }

    }

    public class GridOptionsPrint : ViewPrintOptionsBase
    {
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Row, RowCell, RowCellButton, Column, ColumnButton, RowIndicator, EmptyRow, GroupPanel, Footer }

    /// <summary>The layout of a grid cell.</summary>
    public class GridCellInfo
    {
        public GridCellInfo(Rectangle bounds)
        {
            Bounds = bounds;
        }

        public Rectangle Bounds { get; private set; }
    }

    /// <summary>What lies under a point of a grid.</summary>
    public class GridHitInfo
    {
        public GridHitInfo()
        {
            RowHandle = GridControl.InvalidRowHandle;
        }

        public GridHitTest HitTest { get; internal set; }

        public Point HitPoint { get; internal set; }

        public int RowHandle { get; internal set; }

        public GridColumn Column { get; internal set; }

        public DevExpress.XtraGrid.Views.Base.BaseView View { get; internal set; }

        public bool InRow
        {
            get { return HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator; }
        }

        public bool InRowCell
        {
            get { return HitTest == GridHitTest.RowCell; }
        }

        public bool InColumn
        {
            get { return HitTest == GridHitTest.Column; }
        }

        public bool IsValid
        {
            get { return HitTest != GridHitTest.None; }
        }
    }
}
