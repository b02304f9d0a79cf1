namespace IXLEDEX.StockPoint.UI.WinForm.Presentation
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.EventBroker;
    using VeldeBex.Security;
    using VeldeBex.Windows.Forms; // To access WindowsHelper
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
    using Microsoft.Practices.Unity;
    using IXLEDEX.StockPoint.Business;
    using NPOS.Types.StockPoint;

    /// <summary>
    /// Presentation model for the StockPoint
    /// </summary>
    public class StockPointPresentation : PresentationModelBase
    {
        // Add global events here
        public event EventHandler<GlobalEventArgs> StockPointAdded;
        private void OnStockPointAdded(object sender, GlobalEventArgs e)
        {
            if (StockPointAdded != null)
                StockPointAdded(sender, e);
        }

        public event EventHandler<GlobalEventArgs> StockPointUpdated;
        private void OnStockPointUpdated(object sender, GlobalEventArgs e)
        {
            if (StockPointUpdated != null)
                StockPointUpdated(sender, e);
        }

        public event EventHandler<GlobalEventArgs> StockPointDeleted;
        private void OnStockPointDeleted(object sender, GlobalEventArgs e)
        {
            if (StockPointDeleted != null)
                StockPointDeleted(sender, e);
        }

        // Add instance variables here
        private IStockPointModel _stockPoint;
        private BindingSource _types;
        /// <summary>
        /// Set by New and Get. Save reads it to decide whether to raise StockPointAdded or
        /// StockPointUpdated, and whether to reset the screen.
        /// </summary>
        UserAction _lastAction = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stockPoint">StockPoint Instance object</param>
        public StockPointPresentation(IStockPointModel stockPoint)
        {
            // The constructor registers this model as the current instance through
            // BindToDomainModels, so it must be assigned before that call.
            _stockPoint = stockPoint;
            DisplayName = "Stock Point";
            _types = new BindingSource();
            // Add events to expose
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointAdded", this, "StockPointAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointUpdated", this, "StockPointUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointDeleted", this, "StockPointDeleted");
            // Binding also loads the type rows. That fires _types_CurrentChanged, which writes the
            // first type into the model.
            BindToDomainModels();
        }
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointAdded", this, "StockPointAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointUpdated", this, "StockPointUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointDeleted", this, "StockPointDeleted");
            // Unbinding disposes the model and sets it to null, so nothing may touch _stockPoint
            // after this.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        /// <summary>
        /// Returns the Id of the stockpoint (Add for blank,Non zero Id for actual)
        /// </summary>
        public int Id
        {
            get
            {
                return _stockPoint.Id;
            }
        }

        [VABPropertyValidationRouter(typeof(StockPointModel), "Name")]
        public string Name
        {
            get { return this._stockPoint.Name; }
            set { this._stockPoint.Name = value; }
        }

        public string Type
        {
            get
            {
                // An empty type is reported as "G" (Godown), so a new record shows the first
                // choice in the type list rather than no choice.
                return this._stockPoint.Type == "" ? "G" : this._stockPoint.Type;
            }
        }

        public bool ExtinctChecked
        {
            get { return this._stockPoint.IsExtinct; }
            set
            {
                this._stockPoint.IsExtinct = value;
            }
        }

        public BindingSource DisplayType
        {
            get { return _types; }
        }

        // Note: All Base classes implement 
        // ISavableBusinessObject, IRootBusinessObject,
        // IChildBusinessObject etc. So you can directly access 
        // methods defined there. If no customization, 
        // the default behavior is invoked
        // Add methods to manipulate domain objects here
        // This is again a overriden property, since base class
        // does not have any knowledge about domain object
        public override bool IsDirty
        {
            get
            {
                return _stockPoint.IsDirty;
            }
            protected set
            {
                // Only the base flag is set here. The getter always reads the model's own dirty
                // state.
                base.IsDirty = value; // Cannot directly change the property
            }
        }
        public void New()
        {
            _lastAction = new UserAction(UserActions.Create, null);
            // A new model has no saved Id yet, so Id stays unset until Save.
            _stockPoint.New();
            OnDataBindingChanged(); // Notify all UI elements 
        }

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Edit, null);
            _stockPoint.Get(criteria);
            // A read-only record still loads and binds. The message only warns, and SaveEnabled
            // then turns false.
            if (_stockPoint.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_stockPoint.ReadOnlyReason);
            OnDataBindingChanged(); // Notify all UI elements 
        }
        public void Save()
        {
            // The events are raised only after a successful save. If Save throws, no list is told
            // of a change and no success message is shown.
            _stockPoint.Save();
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Create)
                    OnStockPointAdded(this, new GlobalEventArgs(this.Id));
                else
                    OnStockPointUpdated(this, new GlobalEventArgs(this.Id));
            }
            WindowsHelper.ShowSaveSuccessful();
            // To make the screen "Fit for a new object", 
            // create a new instance of the domain model again
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Create)
                {
                    // This disposes and releases the saved model first, so the Resolve below
                    // returns a fresh instance rather than the one just saved.
                    UnbindFromDomainModels();
                    _stockPoint = VeldeBex.Unity.Instance.Resolve<IStockPointModel>();
                    _stockPoint.New();
                    // Rebinding registers the new instance as the current model and reattaches its
                    // PropertyChanged handler.
                    BindToDomainModels();
                    // Only a create resets the screen. After an edit the saved record stays on
                    // screen for further changes.
                    OnDataBindingChanged(); // Notify all UI elements 
                }
            }
        }


        /// <summary>
        /// Type holds the stored code and DisplayType holds the text shown. G is Godown, S is Shop
        /// Floor, L is Logistic, and G comes first so it matches the default in Type.
        /// </summary>
        public DataTable BuildTypeDatatable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Type");
            table.Columns.Add("DisplayType");
            DataRow r1 = table.NewRow();
            DataRow r2 = table.NewRow();
            DataRow r3 = table.NewRow();
            r1["DisplayType"] = "Godown";
            r2["DisplayType"] = "Shop Floor";
            r3["DisplayType"] = "Logistic";
            r1["Type"] = "G";
            r2["Type"] = "S";
            r3["Type"] = "L";

            table.Rows.Add(r1);
            table.Rows.Add(r2);
            table.Rows.Add(r3);
            return table;
        }

        public bool ExtinctEnabled
        {
            get
            {
                // The extinct flag can only be changed on a record that already exists. New
                // records start not extinct.
                if (_stockPoint.IsNew)
                    return false;
                return true;
            }
        }

        public bool SaveEnabled
        {
            get
            {
                // Either the edit right or the create right allows saving, but never on a
                // read-only record.
                if (AuthorizationRules.CanEditObject(typeof(StockPointModel)))
                {
                    if (!_stockPoint.IsReadOnly)
                        return true;
                    return false;
                }
                if (AuthorizationRules.CanCreateObject(typeof(StockPointModel)))
                {
                    if (!_stockPoint.IsReadOnly)
                        return true;
                    return false;
                }
                return false;
            }
        }

        // Responsible for binding with domain models
        protected override void BindToDomainModels()
        {
            // This guard skips binding when the model has already been released, as happens
            // mid-way through Save.
            if (_stockPoint == null) return;
            _stockPoint.PropertyChanged +=
                new System.ComponentModel.PropertyChangedEventHandler(_stockPoint_PropertyChanged);
            // The handler is attached before DataSource is set, so the first row's code reaches
            // the model during binding.
            _types.CurrentChanged += new EventHandler(_types_CurrentChanged);
            // The table is rebuilt on every bind, so each new model gets its type pushed from the
            // list's current row.
            _types.DataSource = BuildTypeDatatable();

            // Register this instance within the unity container so that we don't create a
            // new instance of the biz-object each time an instance of this class is created
            VeldeBex.Unity.Instance.RegisterInstance<IStockPointModel>(
                "CurrentStockPointModelInstance",
                _stockPoint,
                new ExternallyControlledLifetimeManager());
            // End of registration of instance
        }

        void _types_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null while the list is empty or being rebuilt.
            if (_types.Current == null) return;
            DataRow row = ((DataRowView)_types.Current).Row;
            // A DBNull code becomes an empty string, which Type then shows as "G".
            _stockPoint.Type = DBValueToCLRConverter.ToString(row["Type"], "");
            OnPropertyChanged("Type");
        }

        // Responsible for unbinding with domain models
        protected override void UnbindFromDomainModels()
        {
            // This guard means a second unbind does nothing after the model has been disposed and
            // set to null.
            if (_stockPoint == null) return;
            _stockPoint.PropertyChanged -=
                new System.ComponentModel.PropertyChangedEventHandler(_stockPoint_PropertyChanged);
            // The model is disposed here, so callers must not use it after UnbindFromDomainModels.
            _stockPoint.Dispose();
            _stockPoint = null;
        }

        // Handle the events you are interested
        void _stockPoint_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Informing that a property has changed. Updates all UI elements
            // bound to the Presentation model property of the same name
            OnPropertyChanged(e.PropertyName);
        }
    }
}
