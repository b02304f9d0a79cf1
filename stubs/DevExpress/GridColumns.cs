// Stand-in for DevExpress WinForms (not served): DevExpress.XtraGrid.Columns (GridColumn, GridColumnCollection,
// OptionsColumn, OptionsColumnFilter, FixedStyle, ColumnFilterInfo, GridColumnSortInfo) and the summary types of
// DevExpress.XtraGrid (GridSummaryItem, GridColumnSummaryItem, ColumnFilterMode) and DevExpress.Data
// (ColumnSortOrder, SummaryItemType, UnboundColumnType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { Value, DisplayText }

    /// <summary>A summary (sum, count, ...) over a column's values.</summary>
    public class GridSummaryItem
    {
        public GridSummaryItem()
        {
            DisplayFormat = "";
            FieldName = "";
        }

        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName ?? "";
            DisplayFormat = displayFormat ?? "";
        }

        public SummaryItemType SummaryType { get; set; }

        public string FieldName { get; set; }

        public string DisplayFormat { get; set; }

        public object Tag { get; set; }

    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem()
        {
        }

        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
            : base(summaryType, fieldName, displayFormat)
        {
        }

        public GridColumnSummaryItem(SummaryItemType summaryType)
            : base(summaryType, "", "")
        {
        }
    }

    public class GridColumnSummaryItemCollection : Collection<GridColumnSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items)
        {
            foreach (GridSummaryItem i in items)
            {
                GridColumnSummaryItem c = i as GridColumnSummaryItem ?? new GridColumnSummaryItem(i.SummaryType, i.FieldName, i.DisplayFormat);
                Add(c);
            }
        }

        public GridColumnSummaryItem Add(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            GridColumnSummaryItem item = new GridColumnSummaryItem(summaryType, fieldName, displayFormat);
            Add(item);
            return item;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }

    public class OptionsColumn
    {
        private readonly GridColumn _owner;
        private bool _allowEdit = true;
        private bool _readOnly;

        internal OptionsColumn(GridColumn owner)
        {
            _owner = owner;
        }

        public bool AllowEdit
        {
            get { return _allowEdit; }
            set { _allowEdit = value; _owner.Changed(false); }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; _owner.Changed(false); }
        }

        public bool AllowFocus { get; set; } = true;

        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;

        public bool AllowMove { get; set; } = true;

        public bool AllowSize { get; set; } = true;

        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;

        public bool FixedWidth { get; set; }

        /// <summary>Whether Tab moves the focus to the column's cells.</summary>
        public bool TabStop { get; set; } = true;

    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;

    }

    /// <summary>A filter of one column: the criteria text and its display text.</summary>
    public class ColumnFilterInfo
    {
        public ColumnFilterInfo()
            : this("", "")
        {
        }

        public ColumnFilterInfo(string filterString, string displayText)
        {
            FilterString = filterString ?? "";
            DisplayText = displayText ?? "";
        }

        public string FilterString { get; private set; }

        public string DisplayText { get; private set; }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }

        public ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>
    /// Items added one at a time through Add or Insert are only stored: unlike AddRange, they
    /// neither set the column's sort order nor call ApplySort. In DevExpress, adding an entry to
    /// SortInfo sorts the view by that column.
    /// </summary>
    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        private readonly ColumnView _view;

        internal GridColumnSortInfoCollection(ColumnView view)
        {
            _view = view;
        }

        public void AddRange(GridColumnSortInfo[] infos)
        {
            foreach (GridColumnSortInfo i in infos)
            {
                Items.Add(i);
                if (i.Column != null)
                {
                    i.Column.SetSortOrder(i.SortOrder);
                }
            }
            _view.ApplySort();
        }

        /// <summary>
        /// Clearing only empties the list and calls ApplySort, so each column keeps the SortOrder
        /// it had. In DevExpress, clearing SortInfo also removes the sorting from those columns.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
            _view.ApplySort();
        }
    }

    /// <summary>A column of a grid view: which field it shows and how.</summary>
    public class GridColumn : Component
    {
        private string _fieldName = "";
        private string _caption = "";
        private bool _visible;
        private int _visibleIndex = -1;
        private int _width = 75;
        private RepositoryItem _columnEdit;
        private FixedStyle _fixed;
        private ColumnSortOrder _sortOrder;
        private UnboundColumnType _unboundType;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn(this);
            OptionsFilter = new OptionsColumnFilter();
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
            DisplayFormat = new FormatInfo();
            Summary = new GridColumnSummaryItemCollection();
            AppearanceCell.Changed += (s, e) => Changed(false);
            AppearanceHeader.Changed += (s, e) => Changed(false);
        }

        /// <summary>The view holding the column.</summary>
        public ColumnView View { get; internal set; }

        public string Name { get; set; } = "";

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value ?? ""; Changed(true); }
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value ?? ""; Changed(false); }
        }

        /// <summary>The caption shown: Caption, or FieldName when it is empty.</summary>
        public string GetCaption()
        {
            return string.IsNullOrEmpty(_caption) ? _fieldName : _caption;
        }

        public string ToolTip { get; set; } = "";

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                {
                    return;
                }
                _visible = value;
                if (value && _visibleIndex < 0)
                {
                    _visibleIndex = View != null ? View.NextVisibleIndex() : 0;
                }
                if (!value)
                {
                    _visibleIndex = -1;
                }
                Changed(true);
            }
        }

        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set
            {
                _visibleIndex = value < 0 ? -1 : value;
                _visible = value >= 0;
                Changed(true);
            }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; Changed(false); }
        }

        public int MinWidth { get; set; } = 20;

        public int ImageIndex { get; set; } = -1;

        public object Tag { get; set; }

        public RepositoryItem ColumnEdit
        {
            get { return _columnEdit; }
            set { _columnEdit = value; Changed(true); }
        }

        public FixedStyle Fixed
        {
            get { return _fixed; }
            set { _fixed = value; Changed(true); }
        }

        public ColumnSortOrder SortOrder
        {
            get { return _sortOrder; }
            set
            {
                _sortOrder = value;
                if (View != null)
                {
                    View.ApplySort();
                }
            }
        }

        public int SortIndex { get; set; } = -1;

        public ColumnFilterMode FilterMode { get; set; }

        public ShowButtonModeEnum ShowButtonMode { get; set; }

        public UnboundColumnType UnboundType
        {
            get { return _unboundType; }
            set { _unboundType = value; Changed(true); }
        }

        public string UnboundExpression { get; set; } = "";

        public OptionsColumn OptionsColumn { get; private set; }

        public OptionsColumnFilter OptionsFilter { get; private set; }

        public AppearanceObject AppearanceCell { get; private set; }

        public AppearanceObject AppearanceHeader { get; private set; }

        public FormatInfo DisplayFormat { get; private set; }

        public GridColumnSummaryItemCollection Summary { get; private set; }

        internal void SetSortOrder(ColumnSortOrder order)
        {
            _sortOrder = order;
        }

        internal void SetVisibleIndexQuiet(int index)
        {
            _visibleIndex = index;
            _visible = index >= 0;
        }

        /// <summary>Tells the view that the column changed (structure: rebuild the grid column).</summary>
        internal void Changed(bool structure)
        {
            if (View != null)
            {
                View.OnColumnChanged(this, structure);
            }
        }

        public override string ToString()
        {
            return GetCaption();
        }
    }

    /// <summary>The columns of a view.</summary>
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView _view;

        public GridColumnCollection(ColumnView view)
        {
            _view = view;
        }

        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); }
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn c in columns)
            {
                c.View = _view;
                Items.Add(c);
            }
            _view.OnColumnsChanged();
        }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn c in this)
            {
                if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                {
                    return c;
                }
            }
            return null;
        }

        public GridColumn ColumnByName(string name)
        {
            foreach (GridColumn c in this)
            {
                if (c.Name == name)
                {
                    return c;
                }
            }
            return null;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = _view;
            base.InsertItem(index, item);
            _view.OnColumnsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            _view.OnColumnsChanged();
        }

        protected override void ClearItems()
        {
            foreach (GridColumn c in this)
            {
                c.View = null;
            }
            base.ClearItems();
            _view.OnColumnsChanged();
        }
    }
}
