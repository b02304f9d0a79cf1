using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex.Security;

namespace VeldeBex.Core
{
    /// <summary>
    /// A business object: property values with change notification and a dirty state.
    /// </summary>
    public interface IBusinessObject : INotifyPropertyChanged, IDisposable
    {
        bool IsDirty { get; }
        bool IsNew { get; }
    }

    /// <summary>
    /// A business object loaded by criteria and listed through the list views.
    /// </summary>
    public interface IRootBusinessObject : IBusinessObject, ISavableBusinessObject, IDisposable
    {
        void New();
        DataSet GetList(ColumnList columns, FilterCriteria criteria);
        DataSet GetList(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder);
        void Reset();
        void Refresh();
        bool CanGetObject();
        bool CanEditObject();
        bool CanDeleteObject();
        bool CanEditCollection(string collectionName);
        bool CanEditColumn(string collectionName, string columnName);
        bool CanWriteProperty(string propertyName);
        bool IsExecuteAllowed(string operation);
    }

    /// <summary>
    /// A business object that is validated, saved and deleted.
    /// </summary>
    public interface ISavableBusinessObject
    {
        void Get(FilterCriteria criteria);
        bool IsReadOnly { get; }
        string ReadOnlyReason { get; }
        ValidationResults Validate(bool throwOnError, bool throwOnWarning);
        void Save();
        void Save(bool validated);
        void Delete();
        void Delete(FilterCriteria criteria);
        void AcceptChanges();
        void MarkDirty();
    }

    /// <summary>
    /// A business object that records who created it and when; set by Save for a new object.
    /// </summary>
    public interface ICreationTrackingTarget
    {
        int CreatorId { get; set; }
        string CreatorName { get; set; }
        DateTime CreatedOn { get; set; }
    }

    /// <summary>
    /// A business object that records who changed it last and when; set by every Save.
    /// </summary>
    public interface IModificationTrackingTarget
    {
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }

    /// <summary>
    /// Arguments of OnAfterSave: EventData is true when Save_Data succeeded, false when it
    /// failed.
    /// </summary>
    public class AfterSaveEventArgs : EventArgs
    {
        public AfterSaveEventArgs(object eventData)
        {
            EventData = eventData;
        }

        public object EventData { get; private set; }
    }

    /// <summary>
    /// Base of the business objects: property get/set with change notification and dirty
    /// tracking, member authorization rules and the tracked collections (DataTables).
    /// </summary>
    [Serializable]
    public abstract class BusinessObjectBase : IBusinessObject, IDisposable
    {
        private static readonly HashSet<Type> _typeRulesAdded = new HashSet<Type>();

        [NonSerialized]
        private AuthorizationRules _authorizationRules = new AuthorizationRules();
        [NonSerialized]
        private HashSet<DataTable> _trackedTables = new HashSet<DataTable>();
        private bool _isDirty;
        private bool _isNew = true;
        private int _loading;
        private int _businessCode;

        public event PropertyChangedEventHandler PropertyChanged;

        protected BusinessObjectBase()
        {
            Initialize();
            EnsureTypeRules();
        }

        /// <summary>
        /// Creates the data access object and the collections; called by the constructor.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Member rules that hold for every object of the type.
        /// </summary>
        protected virtual void AddMemberAuthorizationRulesForType()
        {
        }

        /// <summary>
        /// Member rules that depend on the loaded object; run after New and Get.
        /// </summary>
        protected virtual void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Runs the type's static AddObjectAuthorizationRules once per type, then the member
        /// rules.
        /// </summary>
        private void EnsureTypeRules()
        {
            EnsureObjectRules(GetType());
            AddMemberAuthorizationRulesForType();
        }

        /// <summary>
        /// Runs the type's static AddObjectAuthorizationRules once per type (also for the static
        /// checks, before any object of the type is made).
        /// </summary>
        internal static void EnsureObjectRules(Type type)
        {
            bool first;
            lock (_typeRulesAdded)
                first = _typeRulesAdded.Add(type);
            if (first)
            {
                for (Type current = type; current != null && current != typeof(BusinessObjectBase); current = current.BaseType)
                {
                    MethodInfo method = current.GetMethod("AddObjectAuthorizationRules", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (method != null)
                    {
                        method.Invoke(null, null);
                        break;
                    }
                }
            }
        }

        protected AuthorizationRules AuthorizationRules
        {
            get { return _authorizationRules; }
        }

        /// <summary>
        /// Rebuilds the instance rules (type member rules first).
        /// </summary>
        protected void ResetInstanceRules()
        {
            _authorizationRules.ClearInstanceRules();
            AddMemberAuthorizationRulesForType();
            AddMemberAuthorizationRulesForInstance();
        }

        #region State
        public virtual bool IsDirty
        {
            get { return _isDirty; }
        }

        /// <summary>
        /// The object's own dirty state (without derived classes' additions to IsDirty).
        /// </summary>
        protected bool IsSelfDirty
        {
            get { return _isDirty; }
        }

        public bool IsNew
        {
            get { return _isNew; }
            protected set { _isNew = value; }
        }

        /// <summary>
        /// Set by a caller that has accepted the warnings: the validators then report errors only.
        /// </summary>
        public bool IgnoreWarnings { get; set; }

        /// <summary>
        /// True while data is being loaded into the object (changes are not tracked).
        /// </summary>
        protected bool Loading
        {
            get { return _loading > 0; }
            set { _loading += value ? 1 : (_loading > 0 ? -1 : 0); }
        }

        /// <summary>
        /// A scope (use with using) in which the object's own business code may change
        /// properties and collection columns that the authorization rules make read-only.
        /// </summary>
        protected IDisposable BusinessCodeContext
        {
            get
            {
                _businessCode++;
                return new Scope(delegate { if (_businessCode > 0) _businessCode--; });
            }
        }

        /// <summary>
        /// A scope (use with using) in which the authorization rules are not checked.
        /// </summary>
        protected IDisposable BypassAuthorizationChecks
        {
            get { return BusinessCodeContext; }
        }

        /// <summary>
        /// A scope (use with using) in which changes do not make the object dirty.
        /// </summary>
        protected IDisposable BypassChangeTracking
        {
            get
            {
                Loading = true;
                return new Scope(delegate { Loading = false; });
            }
        }

        private bool InBusinessCode
        {
            get { return _businessCode > 0; }
        }

        private sealed class Scope : IDisposable
        {
            private Action _onDispose;

            public Scope(Action onDispose)
            {
                _onDispose = onDispose;
            }

            public void Dispose()
            {
                Action action = _onDispose;
                _onDispose = null;
                if (action != null)
                    action();
            }
        }

        public void MarkDirty()
        {
            _isDirty = true;
        }

        protected void ClearDirty()
        {
            _isDirty = false;
        }

        /// <summary>
        /// Accepts the changes of every tracked collection and clears the dirty state.
        /// </summary>
        public virtual void AcceptChanges()
        {
            Loading = true;
            try
            {
                foreach (DataTable table in _trackedTables)
                    table.AcceptChanges();
            }
            finally
            {
                Loading = false;
            }
            ClearDirty();
        }
        #endregion

        #region Properties
        protected T GetProperty<T>(string propertyName, T field)
        {
            if (field is DataTable)
                TrackTable(propertyName, field as DataTable);
            return field;
        }

        protected T GetProperty<T>(string propertyName, T field, T defaultValue)
        {
            // A date that was never set (DateTime.MinValue) falls back as a null does.
            if (field == null || (field is DateTime && (DateTime)(object)field == default(DateTime)))
                return defaultValue;
            return GetProperty(propertyName, field);
        }

        /// <summary>
        /// Sets the field; a changed value makes the object dirty and raises PropertyChanged.
        /// Throws BLLException when the property may not be written.
        /// </summary>
        protected void SetProperty<T>(string propertyName, ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            if (!Loading && !InBusinessCode && !_authorizationRules.CanWriteProperty(propertyName))
                throw new BLLException(string.IsNullOrEmpty(_authorizationRules.ReadOnlyReason)
                    ? string.Format("You are not allowed to change '{0}'.", propertyName)
                    : _authorizationRules.ReadOnlyReason);
            field = value;
            if (!Loading)
                MarkDirty();
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Sets the field of the calling property (see the overload that names it).
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            SetProperty(propertyName, ref field, value);
        }

        /// <summary>
        /// Called by a model when its data has been loaded; a derived class may react to it.
        /// </summary>
        protected virtual void OnLoaded(EventArgs e)
        {
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Collections
        private bool _inRowChanged;

        private void TrackTable(string collectionName, DataTable table)
        {
            if (_trackedTables.Contains(table))
                return;
            _trackedTables.Add(table);
            PropertyInfo property = GetType().GetProperty(collectionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            bool track = property != null && property.GetCustomAttributes(typeof(TrackCollectionChangesAttribute), true).Length > 0;

            table.ColumnChanging += delegate(object sender, DataColumnChangeEventArgs e)
            {
                if (Loading || InBusinessCode || e.Row.RowState == DataRowState.Detached)
                    return;
                if (!CanEditColumn(collectionName, e.Column.ColumnName) || !AllowColumnValueChange(e.Row, e.Column.ColumnName)
                    || !AllowColumnValueChangeExtended(e.Row, e.Column.ColumnName, e.ProposedValue))
                    e.ProposedValue = e.Row[e.Column];
            };
            table.RowChanged += delegate(object sender, DataRowChangeEventArgs e)
            {
                if (Loading)
                    return;
                if (track && e.Action != DataRowAction.Commit && e.Action != DataRowAction.Nothing)
                    MarkDirty();
                // The model's own writes inside Collection_RowChanged are not handed back to it.
                if (_inRowChanged)
                    return;
                _inRowChanged = true;
                try
                {
                    Collection_RowChanged(collectionName, sender, e);
                }
                finally
                {
                    _inRowChanged = false;
                }
            };
            table.RowDeleted += delegate(object sender, DataRowChangeEventArgs e)
            {
                if (!Loading && track)
                    MarkDirty();
            };
        }

        /// <summary>
        /// The added and modified rows of the collection property with the given name.
        /// </summary>
        protected List<DataRow> GetChangedRows(string collectionName)
        {
            return GetRows(collectionName, DataRowState.Added | DataRowState.Modified);
        }

        /// <summary>
        /// The added rows of the collection property with the given name.
        /// </summary>
        protected List<DataRow> GetAddedRows(string collectionName)
        {
            return GetRows(collectionName, DataRowState.Added);
        }

        /// <summary>
        /// The deleted rows of the collection property with the given name (read their values
        /// with DataRowVersion.Original).
        /// </summary>
        protected List<DataRow> GetDeletedRows(string collectionName)
        {
            return GetRows(collectionName, DataRowState.Deleted);
        }

        private List<DataRow> GetRows(string collectionName, DataRowState states)
        {
            List<DataRow> rows = new List<DataRow>();
            PropertyInfo property = GetType().GetProperty(collectionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            DataTable table = property == null ? null : property.GetValue(this, null) as DataTable;
            if (table == null)
                return rows;
            foreach (DataRow row in table.Rows)
                if ((row.RowState & states) != 0)
                    rows.Add(row);
            return rows;
        }

        /// <summary>
        /// Called after a row of a collection changed (not while loading).
        /// </summary>
        protected virtual void Collection_RowChanged(string collectionName, object sender, DataRowChangeEventArgs e)
        {
        }

        /// <summary>
        /// Rounds every value set in the column to the given number of decimals.
        /// </summary>
        protected void AddAutoRoundOffToColumn(DataColumn column, int decimals)
        {
            if (column == null || column.Table == null)
                return;
            string columnName = column.ColumnName;
            column.ExtendedProperties[AutoRoundOffDecimalsProperty] = decimals;
            column.Table.ColumnChanging += delegate(object sender, DataColumnChangeEventArgs e)
            {
                if (e.Column.ColumnName != columnName || e.ProposedValue == null || e.ProposedValue == DBNull.Value)
                    return;
                if (e.ProposedValue is decimal)
                    e.ProposedValue = Math.Round((decimal)e.ProposedValue, decimals, MidpointRounding.AwayFromZero);
                else if (e.ProposedValue is double)
                    e.ProposedValue = Math.Round((double)e.ProposedValue, decimals, MidpointRounding.AwayFromZero);
            };
        }

        private const string AutoRoundOffDecimalsProperty = "AutoRoundOffDecimals";

        /// <summary>
        /// Applies the roundings set by AddAutoRoundOffToColumn to the rows already in the table.
        /// </summary>
        protected void PerformAutoRoundOffAll(DataTable table)
        {
            if (table == null)
                return;
            foreach (DataColumn column in table.Columns)
            {
                if (!column.ExtendedProperties.ContainsKey(AutoRoundOffDecimalsProperty))
                    continue;
                int decimals = (int)column.ExtendedProperties[AutoRoundOffDecimalsProperty];
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted || row.IsNull(column))
                        continue;
                    if (row[column] is decimal)
                        row[column] = Math.Round((decimal)row[column], decimals, MidpointRounding.AwayFromZero);
                    else if (row[column] is double)
                        row[column] = Math.Round((double)row[column], decimals, MidpointRounding.AwayFromZero);
                }
            }
        }

        protected virtual bool AllowColumnValueChange(DataRow drow, string columnName)
        {
            return true;
        }

        protected virtual bool AllowColumnValueChangeExtended(DataRow drow, string columnName, object proposedValue)
        {
            return true;
        }
        #endregion

        #region Authorization
        public virtual bool CanGetObject()
        {
            return InBusinessCode || AuthorizationRules.CanGetObject(GetType());
        }

        public virtual bool CanEditObject()
        {
            return InBusinessCode || (!_authorizationRules.IsReadOnly && AuthorizationRules.CanEditObject(GetType()));
        }

        public virtual bool CanDeleteObject()
        {
            return InBusinessCode || (!_authorizationRules.IsReadOnly && AuthorizationRules.CanDeleteObject(GetType()));
        }

        public virtual bool CanCreateObject()
        {
            if (InBusinessCode)
                return true;
            return AuthorizationRules.HasCreateRule(GetType()) ? AuthorizationRules.CanCreateObject(GetType()) : AuthorizationRules.CanEditObject(GetType());
        }

        public bool CanWriteProperty(string propertyName)
        {
            return _authorizationRules.CanWriteProperty(propertyName);
        }

        public bool CanEditCollection(string collectionName)
        {
            return CanEditObject() && _authorizationRules.CanEditCollection(collectionName);
        }

        public bool CanAddToCollection(string collectionName)
        {
            return CanEditObject() && _authorizationRules.CanAddToCollection(collectionName);
        }

        public bool CanDeleteFromCollection(string collectionName)
        {
            return CanEditObject() && _authorizationRules.CanDeleteFromCollection(collectionName);
        }

        /// <summary>
        /// Columns named by AllowEditColumn follow their roles; other columns follow the
        /// collection's DefaultColumnAuthorizationMode (AllowedExcept and None: editable).
        /// </summary>
        public bool CanEditColumn(string collectionName, string columnName)
        {
            CollectionColumnAuthorizationMode mode = CollectionColumnAuthorizationMode.None;
            PropertyInfo property = GetType().GetProperty(collectionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null)
            {
                object[] attributes = property.GetCustomAttributes(typeof(DefaultColumnAuthorizationModeAttribute), true);
                if (attributes.Length > 0)
                    mode = ((DefaultColumnAuthorizationModeAttribute)attributes[0]).Mode;
            }
            // A new object's columns follow the right to create it, as its save does; a
            // collection marked ColumnEditable follows its column rules alone.
            if (mode != CollectionColumnAuthorizationMode.ColumnEditable && (IsNew ? !CanCreateObject() : !CanEditObject()))
                return false;
            bool editableByDefault = mode == CollectionColumnAuthorizationMode.None || mode == CollectionColumnAuthorizationMode.AllowedExcept
                || mode == CollectionColumnAuthorizationMode.ColumnEditable || mode == CollectionColumnAuthorizationMode.InheritTypeAuthorizationRules
                || mode == CollectionColumnAuthorizationMode.RelyOnTableMemberAttribute;
            return _authorizationRules.CanEditColumn(collectionName, columnName, editableByDefault);
        }

        public bool IsExecuteAllowed(string operation)
        {
            return InBusinessCode || _authorizationRules.IsExecuteAllowed(operation);
        }

        /// <summary>
        /// True when the logged-in user may run the named method (AllowExecute rules).
        /// </summary>
        protected bool CanExecuteMethod(string methodName)
        {
            return IsExecuteAllowed(methodName);
        }
        #endregion

        /// <summary>
        /// Releases what the object holds; called once by Dispose.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        public virtual void Dispose()
        {
            OnDispose();
        }

        #region Validation
        /// <summary>
        /// Checks the validator attributes of the object and the row validators of its changed
        /// collection rows. Throws BLLException with the messages when throwOnError is true and
        /// a rule fails.
        /// </summary>
        public virtual ValidationResults Validate(bool throwOnError, bool throwOnWarning)
        {
            ValidationResults results = ValidationFactory.CreateValidator(GetType()).Validate(this);
            ValidateRows(results);
            // Results tagged "WARNING" may be accepted by the user; they throw only with throwOnWarning.
            int warnings = results.FindAll(TagFilter.Include, "WARNING").Count;
            if ((throwOnError && results.Count > warnings) || (throwOnWarning && warnings > 0))
                throw new BLLException(Utilities.FormatValidationResults(results));
            return results;
        }

        public ValidationResults Validate()
        {
            return Validate(false, false);
        }

        public bool IsValid
        {
            get { return Validate(false, false).IsValid; }
        }

        /// <summary>
        /// The row validators' results that refuse the row (besides Invalid; Mark marks the row
        /// invalid with its reason); the others (Valid, Fixed, KeyOrder, SmartControlLevel | RowLevel, ...) let it be saved.
        /// </summary>
        private const RowValidationResults RowFailures = RowValidationResults.Incomplete | RowValidationResults.UnFixable
            | RowValidationResults.Append | RowValidationResults.BlockEntryValidationFailed | RowValidationResults.InvalidColumnValue
            | RowValidationResults.Mark;

        private void ValidateRows(ValidationResults results)
        {
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object[] attributes = property.GetCustomAttributes(typeof(RowValidatorAttribute), true);
                if (attributes.Length == 0 || property.GetIndexParameters().Length > 0)
                    continue;
                DataTable table = property.GetValue(this, null) as DataTable;
                string methodName = ((RowValidatorAttribute)attributes[0]).MethodName;
                MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new Type[] { typeof(DataRow), typeof(string).MakeByRefType() }, null);
                if (table == null || method == null)
                    continue;
                foreach (DataRow row in table.Rows)
                {
                    // A loaded row whose edit is still open (its Proposed value) is saved as edited.
                    if (row.RowState != DataRowState.Added && row.RowState != DataRowState.Modified && !row.HasVersion(DataRowVersion.Proposed))
                        continue;
                    object[] args = new object[] { row, null };
                    RowValidationResults result = (RowValidationResults)method.Invoke(this, args);
                    if (result == RowValidationResults.Invalid || (result & RowFailures) != 0)
                        results.AddResult(new ValidationResult(Convert.ToString(args[1]), this, property.Name, null, null));
                    if ((result & RowValidationResults.AbortAll) != 0)
                        return;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Base of the business objects that are loaded, created, saved and deleted on their own:
    /// New/Get/Save/Delete check the object rules and call New_Data/Get_Data/Save_Data/
    /// Delete_Data of the derived class. With [PessimisticEdit] the document named by
    /// Get_LockDetail is locked while the object is loaded.
    /// </summary>
    [Serializable]
    public abstract class SavableBusinessObjectBase : BusinessObjectBase, ISavableBusinessObject
    {
        private FilterCriteria _criteria;
        private string _lockSignature;
        private readonly List<string> _heldLocks = new List<string>();

        /// <summary>
        /// Raised after a successful save.
        /// </summary>
        public event EventHandler AfterSave;

        /// <summary>
        /// True when the instance rules made the object read-only; ReadOnlyReason says why.
        /// </summary>
        public bool IsReadOnly
        {
            get { return AuthorizationRules.IsReadOnly; }
        }

        public string ReadOnlyReason
        {
            get { return AuthorizationRules.ReadOnlyReason; }
        }

        protected SavableBusinessObjectBase()
        {
        }

        /// <summary>
        /// The criteria of the last Get.
        /// </summary>
        protected FilterCriteria Criteria
        {
            get { return _criteria; }
        }

        #region Operations
        public virtual void New()
        {
            if (!CanCreateObject())
                throw new BLLException(string.Format("You are not allowed to create a new {0}.", GetType().Name));
            ReleaseLock();
            IsNew = true;
            Loading = true;
            try
            {
                New_Data();
            }
            finally
            {
                Loading = false;
            }
            ClearDirty();
            ResetInstanceRules();
        }

        public virtual void Get(FilterCriteria criteria)
        {
            if (!CanGetObject())
                throw new BLLException(string.Format("You are not allowed to view {0}.", GetType().Name));
            ReleaseLock();
            _criteria = criteria;
            // Get_Data sees the object as loaded, not new, so models that add a blank row for
            // a new object do not add one here.
            IsNew = false;
            // The instance rules are cleared before the load, so a read-only mark the load
            // makes (a closed document) stays.
            AuthorizationRules.ClearInstanceRules();
            Loading = true;
            try
            {
                Get_Data(criteria);
            }
            finally
            {
                Loading = false;
            }
            AcceptChanges();
            AddMemberAuthorizationRulesForType();
            AddMemberAuthorizationRulesForInstance();
            AcquireLock();
        }

        /// <summary>
        /// Loads the object again with the criteria of the last Get.
        /// </summary>
        public virtual void Refresh()
        {
            if (_criteria != null && !IsNew)
                Get(_criteria);
        }

        /// <summary>
        /// Drops the loaded data: the derived class's Reset_Values and a clean, new state.
        /// </summary>
        public virtual void Reset()
        {
            ReleaseLock();
            Loading = true;
            try
            {
                Reset_Values();
            }
            finally
            {
                Loading = false;
            }
            _criteria = null;
            IsNew = true;
            ClearDirty();
        }

        public void Save()
        {
            Save(false);
        }

        /// <summary>
        /// Saves the object; it is validated first (errors throw), also when <paramref name="validated"/>
        /// says the caller has shown its warnings (the petty cash screen saves with true and checks
        /// nothing itself). OnAfterSave follows Save_Data, with the outcome.
        /// </summary>
        public virtual void Save(bool validated)
        {
            bool wasNew = IsNew;
            if (wasNew ? !CanCreateObject() : !CanEditObject())
                throw new BLLException(string.Format("You are not allowed to save {0}.", GetType().Name));
            Validate(true, false);
            StampTracking(wasNew);
            Check_Constraints();
            try
            {
                Save_Data();
            }
            catch
            {
                // The derived class undoes what it prepared (locks, web updates) for a failed save.
                OnAfterSave(new AfterSaveEventArgs(false));
                throw;
            }
            IsNew = false;
            AcceptChanges();
            OnAfterSave(new AfterSaveEventArgs(true));
            EventHandler handler = AfterSave;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fills the creation (new objects) and modification fields with the logged-in user and
        /// the server date: the members of ICreationTrackingTarget and IModificationTrackingTarget,
        /// found by name, as the models that hold them without naming the interfaces (roles,
        /// users, role policies, the POS bill) mean them too.
        /// </summary>
        private void StampTracking(bool wasNew)
        {
            BusinessUserBase user = AppContext.User as BusinessUserBase;
            int userId = user == null ? 0 : user.UserId.GetValueOrDefault();
            string userName = user == null ? string.Empty : user.Name;
            DateTime now = AppContext.CurrentDate;
            Loading = true;
            try
            {
                if (wasNew)
                {
                    Stamp("CreatorId", userId);
                    Stamp("CreatorName", userName);
                    Stamp("CreatedOn", now);
                }
                Stamp("ModifierId", userId);
                Stamp("ModifierName", userName);
                Stamp("ModifiedOn", now);
            }
            finally
            {
                Loading = false;
            }
        }

        private void Stamp(string propertyName, object value)
        {
            PropertyInfo property = GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
            if (property != null && property.GetSetMethod() != null && property.PropertyType.IsInstanceOfType(value))
                property.SetValue(this, value, null);
        }

        public void Delete()
        {
            Delete(_criteria);
        }

        public virtual void Delete(FilterCriteria criteria)
        {
            if (!CanDeleteObject())
                throw new BLLException(string.Format("You are not allowed to delete {0}.", GetType().Name));
            Delete_Data(criteria);
            ReleaseLock();
        }
        #endregion

        #region Data access (derived classes)
        protected virtual void New_Data()
        {
        }

        protected virtual void Get_Data(FilterCriteria criteria)
        {
        }

        protected virtual void Save_Data()
        {
        }

        protected virtual void Delete_Data(FilterCriteria criteria)
        {
            throw new BLLException(string.Format("{0} cannot be deleted.", GetType().Name));
        }

        protected virtual void Reset_Values()
        {
        }

        /// <summary>
        /// Checks run before Save_Data; throw to stop the save.
        /// </summary>
        protected virtual void Check_Constraints()
        {
        }

        protected virtual void OnAfterSave(AfterSaveEventArgs e)
        {
        }
        #endregion

        #region Locking
        /// <summary>
        /// The document to lock for a [PessimisticEdit] object.
        /// </summary>
        protected virtual void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            throw new BLLException(string.Format("{0} defines no lock detail.", GetType().Name));
        }

        private void AcquireLock()
        {
            if (GetType().GetCustomAttributes(typeof(PessimisticEditAttribute), true).Length == 0)
                return;
            LockedDocumentTypes documentType;
            string documentNo, lockSignature, lockMessage;
            LockReason lockReason;
            Get_LockDetail(out documentType, out documentNo, out lockSignature, out lockReason, out lockMessage);
            if (string.IsNullOrEmpty(lockSignature))
                lockSignature = Guid.NewGuid().ToString();
            PessimisticLocker.Lock(documentType, documentNo, lockSignature, lockReason, lockMessage);
            _lockSignature = lockSignature;
        }

        private void ReleaseLock()
        {
            if (_lockSignature != null)
            {
                PessimisticLocker.Unlock(_lockSignature);
                _lockSignature = null;
            }
        }

        protected void Lock(LockedDocumentTypes documentType, string documentNo, string lockSignature, LockReason reason)
        {
            Lock(documentType, documentNo, lockSignature, reason, string.Empty);
        }

        protected void Lock(LockedDocumentTypes documentType, string documentNo, string lockSignature, LockReason reason, string message)
        {
            PessimisticLocker.Lock(documentType, documentNo, lockSignature, reason, message);
            if (!_heldLocks.Contains(lockSignature))
                _heldLocks.Add(lockSignature);
        }

        protected void Unlock(string lockSignature)
        {
            PessimisticLocker.Unlock(lockSignature);
            _heldLocks.Remove(lockSignature);
        }

        protected LockInfo GetLockState(string lockSignature)
        {
            return PessimisticLocker.GetLockState(lockSignature);
        }

        protected LockInfo GetLockState(LockedDocumentTypes documentType)
        {
            return PessimisticLocker.GetLockState(documentType);
        }

        /// <summary>
        /// Releases every lock this object holds.
        /// </summary>
        protected void UnlockModule()
        {
            foreach (string signature in _heldLocks.ToArray())
                PessimisticLocker.Unlock(signature);
            _heldLocks.Clear();
            ReleaseLock();
        }

        protected bool IsLocked(string lockSignature, out string message)
        {
            return PessimisticLocker.IsLocked(lockSignature, out message);
        }

        public override void Dispose()
        {
            UnlockModule();
            base.Dispose();
        }
        #endregion
    }

    /// <summary>
    /// Base of the business objects that are also listed: GetList checks the get rule and calls
    /// Get_List of the derived class.
    /// </summary>
    [Serializable]
    public abstract class RootBusinessObjectBase : SavableBusinessObjectBase, IRootBusinessObject
    {
        protected RootBusinessObjectBase()
        {
        }

        public DataSet GetList(ColumnList columns, FilterCriteria criteria)
        {
            return GetList(columns, criteria, null);
        }

        public virtual DataSet GetList(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            if (!CanGetObject())
                throw new BLLException(string.Format("You are not allowed to view {0}.", GetType().Name));
            return Get_List(columns, criteria, sortOrder);
        }

        protected virtual DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            throw new BLLException(string.Format("{0} has no list.", GetType().Name));
        }
    }

    /// <summary>
    /// Base of the read-only info objects: HasValue tells whether a record was found.
    /// </summary>
    [Serializable]
    public abstract class InfoObjectBase
    {
        protected InfoObjectBase()
        {
            Reset_Values();
        }

        public bool HasValue { get; protected internal set; }

        /// <summary>
        /// Clears the values (and HasValue).
        /// </summary>
        public void Reset()
        {
            Reset_Values();
            HasValue = false;
        }

        protected virtual void Reset_Values()
        {
        }
    }
}
