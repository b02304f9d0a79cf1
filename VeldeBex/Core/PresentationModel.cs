using System;
using System.ComponentModel;

namespace VeldeBex
{
    /// <summary>
    /// What happened to the data binding of a presentation model.
    /// </summary>
    public enum BindingChangeAction
    {
        Rebind,
        Reset,
        Taken,
        Unbind
    }

    /// <summary>
    /// Raised when the view has to bind to the presentation model's data again.
    /// </summary>
    public class DataBindingChangedEventArgs : EventArgs
    {
        public DataBindingChangedEventArgs()
            : this(BindingChangeAction.Rebind)
        {
        }

        public DataBindingChangedEventArgs(BindingChangeAction action)
        {
            Action = action;
        }

        public BindingChangeAction Action { get; private set; }
    }

    /// <summary>
    /// What the user is doing with a document or master record. A list asks its edit view for an
    /// action under one name and the view acts on it under another (the terminal list sends
    /// Create and Edit, the terminal view handles New and Update; the VFD list sends
    /// AddNewRecord and EditRecord, its view handles NewItem and EditItem; the role list sends
    /// View, the role view handles ViewDetail; the policy list sends Modify, the stock audit list
    /// AddNew and EditExisting, the cycle count list AddNew and its view handles Add, its Edit opens
    /// the count's items, which load on Load; the lists list sends Get, the list's view handles Open; the goods
    /// receive list sends CreateObject and EditObject, its view handles New and Modify; the invoice and
    /// item lists open the quantity popup with AddNew/NewMode/AddItem and Edit/EditMode/EditQty, the
    /// popup handles AddItem and Void), so those names are one value.
    /// </summary>
    public enum UserActions
    {
        None, New, Edit, View, Open, Delete, Read, Show, NEW,
        CreateNew, Retrieve, NewItem, EditView, Display, DetailEdit, Write, Verify,
        UpdateObject, ShowView, ShowCreateView, SaveAndNew, Save, Refresh, Print, OpenView, Link,
        IdentifierSelected, GET, Find, FetchingByCriteria, Fetch, EditItem,
        DetailAdd, Copy, Approve,
        Create = New, AddNew = New, Add = New, CreateObject = New, AddItem = New, NewMode = New, AddNewRecord = NewItem,
        Update = Edit, Void = Edit, EditQty = Edit, EditMode = Edit, Modify = Edit, EditExisting = Edit, EditObject = Edit, EditRecord = EditItem, Load = Edit,
        ViewDetail = View, Get = Open
    }
}

namespace VeldeBex.Core
{
    /// <summary>
    /// A user action with its data (for example the id of the record to edit).
    /// </summary>
    public class UserAction
    {
        public UserAction(UserActions action)
            : this(action, null)
        {
        }

        public UserAction(UserActions action, object actionData)
        {
            Action = action;
            ActionData = actionData;
        }

        public UserActions Action { get; set; }

        public object ActionData { get; set; }
    }

    /// <summary>
    /// Base of the presentation models behind the views: display name, dirty state, property
    /// change notification, and the binding to the domain models (bound at creation, unbound on
    /// dispose).
    /// </summary>
    public abstract class PresentationModelBase : INotifyPropertyChanged, IDisposable
    {
        private bool _isDirty;
        private bool _disposed;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<DataBindingChangedEventArgs> DataBindingChanged;

        private int _taskpadWidth;

        public virtual string DisplayName { get; set; }

        /// <summary>
        /// Width of the view's task pad (bound to its splitter).
        /// </summary>
        public int TaskpadWidth
        {
            get { return _taskpadWidth; }
            set
            {
                if (_taskpadWidth == value)
                    return;
                _taskpadWidth = value;
                OnPropertyChanged("TaskpadWidth");
            }
        }

        public virtual bool IsDirty
        {
            get { return _isDirty; }
            protected set { _isDirty = value; }
        }

        /// <summary>
        /// The model's own dirty state (without derived classes' additions to IsDirty).
        /// </summary>
        protected bool IsSelfDirty
        {
            get { return _isDirty; }
        }

        public bool IsDisposed
        {
            get { return _disposed; }
        }

        protected void MarkDirty()
        {
            IsDirty = true;
        }

        protected virtual void BindToDomainModels()
        {
        }

        protected virtual void UnbindFromDomainModels()
        {
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnDataBindingChanged()
        {
            OnDataBindingChanged(BindingChangeAction.Rebind);
        }

        protected virtual void OnDataBindingChanged(BindingChangeAction action)
        {
            EventHandler<DataBindingChangedEventArgs> handler = DataBindingChanged;
            if (handler != null)
                handler(this, new DataBindingChangedEventArgs(action));
        }

        /// <summary>
        /// Releases the domain models; derived classes unbind here and call the base.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            OnDispose();
            GC.SuppressFinalize(this);
        }
    }
}
