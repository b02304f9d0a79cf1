// Stand-in for DevExpress WinForms (not served): DevExpress.XtraGrid.GridControl on a DataGridView, and the views
// DevExpress.XtraGrid.Views.Base.BaseView/ColumnView and DevExpress.XtraGrid.Views.Grid.GridView, which keep the
// columns, focus, filter and sort and raise the grid's events. Row handles are the DataGridView's row indexes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>The views of a grid.</summary>
    public class ViewRepositoryCollection : System.Collections.ObjectModel.Collection<BaseView>
    {
        private readonly GridControl _grid;

        internal ViewRepositoryCollection(GridControl grid)
        {
            _grid = grid;
        }

        public void AddRange(BaseView[] views)
        {
            foreach (BaseView v in views)
            {
                Add(v);
            }
        }

        protected override void InsertItem(int index, BaseView item)
        {
            base.InsertItem(index, item);
            if (item.GridControl == null)
            {
                item.GridControl = _grid;
            }
        }
    }

    /// <summary>A data grid on a DataGridView; its MainView (a GridView) holds columns and behaviour.</summary>
    public class GridControl : DataGridView
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        private BaseView _mainView;
        private object _dataSource;
        private string _dataMember = "";

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            RowHeadersWidth = 24;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            ViewCollection = new ViewRepositoryCollection(this);
            RepositoryItems = new RepositoryItemCollection();
            LookAndFeel = new UserLookAndFeel();
        }

        /// <summary>Raised for every key before the grid handles it.</summary>
        public event KeyEventHandler ProcessGridKey;

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null)
                {
                    if (!ViewCollection.Contains(value))
                    {
                        ViewCollection.Add(value);
                    }
                    value.GridControl = this;
                }
            }
        }

        public BaseView FocusedView
        {
            get { return _mainView; }
            // In this stub, setting the focused view makes it the main view. In DevExpress, the
            // focused view can be a detail view while MainView stays the same.
            set { MainView = value; }
        }

        public BaseView DefaultView
        {
            get { return _mainView; }
        }

        public ViewRepositoryCollection ViewCollection { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public object MenuManager { get; set; }

        /// <summary>The data shown: a DataTable, DataView, DataSet (with DataMember), list or list source.</summary>
        public new object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource is BindingSource)
                {
                    ((BindingSource)_dataSource).DataSourceChanged -= BindingSourceDataSourceChanged;
                }
                _dataSource = value;
                if (value is BindingSource)
                {
                    ((BindingSource)value).DataSourceChanged += BindingSourceDataSourceChanged;
                }
                Rebind();
            }
        }

        /// <summary>A binding source given its list later (by a presenter's load) shows it, with its columns.</summary>
        private void BindingSourceDataSourceChanged(object sender, EventArgs e)
        {
            Rebind();
        }

        public new string DataMember
        {
            get { return _dataMember; }
            set
            {
                _dataMember = value ?? "";
                Rebind();
            }
        }

        internal ColumnView View
        {
            get { return _mainView as ColumnView; }
        }

        /// <summary>Reads the data source again.</summary>
        public void RefreshDataSource()
        {
            Rebind();
        }

        public void BeginUpdate()
        {
            // This stub only suspends layout, so the grid still repaints between the calls. In
            // DevExpress, BeginUpdate holds back all visual updates of the grid until EndUpdate.
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
            if (View != null)
            {
                View.SyncColumns();
            }
        }

        /// <summary>The list the grid shows, with DataMember applied and lists made bindable.</summary>
        internal object ResolveSource()
        {
            object source = _dataSource;
            if (source == null)
            {
                return null;
            }
            DataSet ds = source as DataSet;
            if (ds != null)
            {
                if (!string.IsNullOrEmpty(_dataMember) && ds.Tables.Contains(_dataMember))
                {
                    return ds.Tables[_dataMember];
                }
                return ds.Tables.Count > 0 ? ds.Tables[0] : null;
            }
            if (source is IListSource || source is IList)
            {
                return source;
            }
            IEnumerable items = source as IEnumerable;
            if (items != null && !(source is string))
            {
                Type itemType = ListBindingHelper.GetListItemType(source);
                IList list = (IList)Activator.CreateInstance(typeof(BindingList<>).MakeGenericType(itemType));
                foreach (object o in items)
                {
                    list.Add(o);
                }
                return list;
            }
            return new object[] { source };
        }

        internal void Rebind()
        {
            ColumnView view = View;
            if (view != null)
            {
                view.BindData();
            }
            else
            {
                base.DataSource = ResolveSource();
            }
        }

        internal void SetBaseDataSource(object source)
        {
            base.DataSource = source;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (View != null)
            {
                View.SyncColumns();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter and Tab do not reach OnKeyDown in every case, so they are raised here, before the grid moves.
            Keys code = keyData & Keys.KeyCode;
            if ((code == Keys.Enter || code == Keys.Tab) && View != null && !IsCurrentCellInEditMode)
            {
                KeyEventArgs e = new KeyEventArgs(keyData);
                ProcessGridKey?.Invoke(this, e);
                if (!e.Handled)
                {
                    View.RaiseKeyDown(e);
                }
                if (e.Handled)
                {
                    return true;
                }
                if (code == Keys.Enter)
                {
                    // The row does not move on Enter; the form's accept button, if any, takes the key.
                    Form form = FindForm();
                    if (form != null && form.AcceptButton != null)
                    {
                        form.AcceptButton.PerformClick();
                    }
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Tab)
            {
                ProcessGridKey?.Invoke(this, e);
                if (!e.Handled && View != null)
                {
                    View.RaiseKeyDown(e);
                }
            }
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (View != null)
            {
                View.RaiseKeyUp(e);
            }
            if (!e.Handled)
            {
                base.OnKeyUp(e);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (View != null)
            {
                View.RaiseKeyPress(e);
            }
            if (!e.Handled)
            {
                base.OnKeyPress(e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            DXMouseEventArgs dx = DXMouseEventArgs.GetMouseArgs(e);
            if (View != null)
            {
                View.RaiseMouseDown(dx);
            }
            if (!dx.Handled)
            {
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            DXMouseEventArgs dx = DXMouseEventArgs.GetMouseArgs(e);
            if (View != null)
            {
                View.RaiseMouseUp(dx);
            }
            if (!dx.Handled)
            {
                base.OnMouseUp(e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (View != null)
            {
                View.RaiseMouseMove(DXMouseEventArgs.GetMouseArgs(e));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (View != null)
            {
                View.RaiseDoubleClick(DXMouseEventArgs.GetMouseArgs(e));
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (View != null)
            {
                View.RaiseClick(e);
            }
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // A value the cell cannot take is refused quietly, as the editor refuses it.
            e.ThrowException = false;
            e.Cancel = true;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of a grid.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl _grid;
        private int _initCount;

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler KeyUp;

        public event KeyPressEventHandler KeyPress;

        public event EventHandler Click;

        public event EventHandler DoubleClick;

        public event MouseEventHandler MouseDown;

        public event MouseEventHandler MouseUp;

        public event MouseEventHandler MouseMove;

        public event EventHandler DataSourceChanged;

        public event EventHandler GotFocus;

        public event EventHandler LostFocus;

        public string Name { get; set; } = "";

        public object Tag { get; set; }

        public GridControl GridControl
        {
            get { return _grid; }
            set
            {
                if (_grid == value)
                {
                    return;
                }
                _grid = value;
                if (value != null)
                {
                    if (!value.ViewCollection.Contains(this))
                    {
                        value.ViewCollection.Add(this);
                    }
                    if (value.MainView == null)
                    {
                        value.MainView = this;
                    }
                    OnGridControlChanged();
                }
            }
        }

        protected bool IsInitializing
        {
            get { return _initCount > 0; }
        }

        public void BeginInit()
        {
            _initCount++;
        }

        public void EndInit()
        {
            if (_initCount > 0)
            {
                _initCount--;
            }
            if (_initCount == 0)
            {
                OnEndInit();
            }
        }

        /// <summary>
        /// In this stub, BeginUpdate only raises the same count that BeginInit uses and holds back
        /// no painting. In DevExpress, BeginUpdate stops the view from redrawing until EndUpdate.
        /// </summary>
        public virtual void BeginUpdate()
        {
            _initCount++;
        }

        public virtual void EndUpdate()
        {
            EndInit();
        }

        public void Focus()
        {
            if (_grid != null)
            {
                _grid.Focus();
            }
        }

        public void Invalidate()
        {
            if (_grid != null)
            {
                _grid.Invalidate();
            }
        }

        protected virtual void OnGridControlChanged()
        {
        }

        protected virtual void OnEndInit()
        {
        }

        protected internal virtual void OnOptionsChanged()
        {
        }

        protected void RaiseDataSourceChanged()
        {
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        protected internal virtual void RaiseKeyDown(KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        protected internal virtual void RaiseKeyUp(KeyEventArgs e)
        {
            KeyUp?.Invoke(this, e);
        }

        protected internal virtual void RaiseKeyPress(KeyPressEventArgs e)
        {
            KeyPress?.Invoke(this, e);
        }

        protected internal virtual void RaiseClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        protected internal virtual void RaiseDoubleClick(DXMouseEventArgs e)
        {
            DoubleClick?.Invoke(this, e);
        }

        protected internal virtual void RaiseMouseDown(DXMouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
        }

        protected internal virtual void RaiseMouseUp(DXMouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
        }

        protected internal virtual void RaiseMouseMove(DXMouseEventArgs e)
        {
            MouseMove?.Invoke(this, e);
        }
    }
}
