// Stand-in for DevExpress WinForms (not served): DevExpress.XtraLayout (LayoutControl on Panel, LayoutControlGroup,
// LayoutControlItem, EmptySpaceItem), DevExpress.XtraVerticalGrid (PropertyGridControl on PropertyGrid),
// DevExpress.XtraGrid.FilterEditor (GridFilterColumn, ViewFilterColumnCollection, GridCriteriaHelper),
// DevExpress.XtraEditors.FilterControl (a filter text box) and the namespaces DevExpress.XtraEditors.ViewInfo,
// DevExpress.XtraGrid.Views.Base.ViewInfo, DevExpress.XtraEditors.DXErrorProvider.ValidationRules.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.DXErrorProvider;

namespace DevExpress.XtraLayout
{
    /// <summary>An item of a layout: a place with a caption.</summary>
    public class BaseLayoutItem : Component
    {
        public string Name { get; set; } = "";

        public string Text { get; set; } = "";

        public string CustomizationFormText { get; set; } = "";

        public Point Location { get; set; }

        public Size Size { get; set; }

        public Size TextSize { get; set; }

        public int TextToControlDistance { get; set; }

    }

    public class LayoutControlItem : BaseLayoutItem, ISupportInitialize
    {
        public Control Control { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutControlGroup()
        {
            Items = new Collection<BaseLayoutItem>();
        }

        public Collection<BaseLayoutItem> Items { get; private set; }

        /// <summary>Whether the group's content is shown (true) or collapsed to its caption.</summary>
        public bool Expanded { get; set; } = true;

        public bool ExpandButtonVisible { get; set; }

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (BaseLayoutItem i in items)
            {
                Items.Add(i);
            }
        }
    }

    /// <summary>A layout container on Panel: its controls stay where the designer put them.</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        /// <summary>
        /// Root and its items only hold what is set, and nothing here positions or sizes the child
        /// controls, whereas the real LayoutControl arranges its controls from its layout items.
        /// </summary>
        public LayoutControl()
        {
            Root = new LayoutControlGroup();
        }

        public LayoutControlGroup Root { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyGridRowCollection : Collection<object>
    {
    }

    /// <summary>A property grid on PropertyGrid.</summary>
    public class PropertyGridControl : PropertyGrid, ISupportInitialize
    {
        /// <summary>
        /// Rows is a plain list that the grid never reads, so rows added to it change nothing on
        /// screen, unlike the real PropertyGridControl, which displays its Rows.
        /// </summary>
        public PropertyGridControl()
        {
            Rows = new PropertyGridRowCollection();
        }

        public PropertyGridRowCollection Rows { get; private set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.FilterEditor
{
    /// <summary>A column offered by a filter editor.</summary>
    public class GridFilterColumn
    {
        public GridFilterColumn(GridColumn column)
        {
            Column = column;
            FieldName = column != null ? column.FieldName : "";
            ColumnCaption = column != null ? column.GetCaption() : "";
            ColumnEditor = column != null ? column.ColumnEdit : null;
        }

        public GridColumn Column { get; private set; }

        public string FieldName { get; private set; }

        public string ColumnCaption { get; private set; }

        public RepositoryItem ColumnEditor { get; private set; }

        public void SetRepositoryItem(RepositoryItem item)
        {
            ColumnEditor = item;
        }

        public override string ToString()
        {
            return ColumnCaption;
        }
    }

    /// <summary>The filter columns of a view: one per column that allows filtering.</summary>
    public class ViewFilterColumnCollection : Collection<GridFilterColumn>
    {
        public ViewFilterColumnCollection()
        {
        }

        public ViewFilterColumnCollection(ColumnView view)
        {
            foreach (GridColumn c in view.Columns.Cast<GridColumn>().OrderBy(c => c.Visible ? c.VisibleIndex : int.MaxValue))
            {
                if (c.OptionsFilter.AllowFilter)
                {
                    Add(new GridFilterColumn(c));
                }
            }
        }

        public GridFilterColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public static class GridCriteriaHelper
    {
        public static GridFilterColumn GetFilterColumnByGridColumn(Collection<GridFilterColumn> columns, GridColumn column)
        {
            return columns.FirstOrDefault(c => c.Column == column);
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraGrid.FilterEditor;

    /// <summary>A filter editor: the filter text in a text box over the offered columns.</summary>
    public class FilterControl : UserControl
    {
        private readonly TextBox _text;
        private GridFilterColumn _defaultColumn;

        public FilterControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(_text);
            FilterColumns = new ViewFilterColumnCollection();
            _text = new TextBox { Dock = DockStyle.Fill, Multiline = true };
            _text.TextChanged += (s, e) => FilterChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(_text);
        }

        public event EventHandler FilterChanged;

        public AppearanceObject Appearance { get; private set; }

        public ViewFilterColumnCollection FilterColumns { get; private set; }

        public object MenuManager { get; set; }

        /// <summary>
        /// The text is kept as typed and never parsed into criteria, whereas the real FilterControl
        /// builds its condition tree from the filter string.
        /// </summary>
        public string FilterString
        {
            get { return _text.Text; }
            set { _text.Text = value ?? ""; }
        }

        public void SetFilterColumnsCollection(ViewFilterColumnCollection columns, object menuManager)
        {
            FilterColumns = columns ?? new ViewFilterColumnCollection();
            MenuManager = menuManager;
        }

        public void SetFilterColumnsCollection(ViewFilterColumnCollection columns)
        {
            SetFilterColumnsCollection(columns, null);
        }

        /// <summary>
        /// The default column is only stored and never read here, whereas the real control uses it
        /// for newly added conditions.
        /// </summary>
        public void SetDefaultColumn(GridFilterColumn column)
        {
            _defaultColumn = column;
        }

    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>The display state of an editor.</summary>
    public class BaseEditViewInfo
    {
        public Rectangle Bounds { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    /// <summary>The display state of a column view.</summary>
    public class BaseViewInfo
    {
        public Rectangle Bounds { get; set; }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider.ValidationRules
{
    public enum ConditionOperator { None, Equals, NotEquals, IsBlank, IsNotBlank }
}
