/*
 * Wraps one ISalesPerson business object so a form can bind to it. Its properties pass straight
 * through to that object, and most string fields send their validation to the matching
 * SalesPersonModel rules. New, Get and Delete record the user's action in _lastAction, and Save
 * reads it to decide whether to raise SalesPersonAdded or SalesPersonUpdated. All three events are
 * registered with the application event broker while the instance lives. BindToDomainModels and
 * UnbindFromDomainModels hook the object's change notifications and publish it in the Unity
 * container under a fixed name.
 */
using System;
using System.Linq;
using System.Data;
using VeldeBex.Core;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types.SalesPerson;
using IXLEDEX.SalesPerson.Business.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;
using IXLEDEX.SalesPerson.Business;

namespace IXLEDEX.SalesPerson.UI.Presentation
{
    /// <summary>
    /// The class-level validator works alongside the per-property routers below, and those routers
    /// point each property at the same-named member of SalesPersonModel.
    /// </summary>
    [SalesPersonValidator]
    public class SalesPersonPresentation : PresentationModelBase
    {
        #region Data members
        /// <summary>
        /// Replaced by a fresh instance after a new record is saved, and set to null by
        /// UnbindFromDomainModels until the next bind.
        /// </summary>
        ISalesPerson _salesPerson;
        #endregion

        #region Construction and Destruction
        
        public SalesPersonPresentation(ISalesPerson salesperson)
        {
            _salesPerson = salesperson;
            this.DisplayName = "Sales Person";

            // Each of the three events is registered with the broker under its own name, and
            // OnDispose unregisters the same three names.
            ApplicationEventBroker.Instance.RegisterPublisher(
                "SalesPersonAdded", this, "SalesPersonAdded");
            ApplicationEventBroker.Instance.RegisterPublisher(
                "SalesPersonUpdated", this, "SalesPersonUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher(
                        "SalesPersonDeleted", this, "SalesPersonDeleted");

            // Binding comes last, so the business object is published in the container only once
            // the publishers exist.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // The names here must match the constructor's registrations exactly, or the broker
            // keeps a reference to this disposed instance.
            ApplicationEventBroker.Instance.UnregisterPublisher(
                                    "SalesPersonAdded", this, "SalesPersonAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher(
                                    "SalesPersonUpdated", this, "SalesPersonUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher(
                        "SalesPersonDeleted", this, "SalesPersonDeleted");
            // Unbinding disposes the wrapped business object, so this presentation owns it.
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Auto Deligators
        /// <summary>
        /// Read-only; it also becomes the payload of all three events.
        /// </summary>
        public int Id
        {
            get { return _salesPerson.SalesPersonId; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "SalesPersonNumber")]
        public string SalesPersonNumber
        {
            get { return _salesPerson.SalesPersonNumber; }
            set { _salesPerson.SalesPersonNumber = value; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "SalesPersonFName")]
        public string SalesPersonFName
        {
            get { return _salesPerson.SalesPersonFName; }
            set { _salesPerson.SalesPersonFName = value; }
        }
        [VABPropertyValidationRouter(typeof(SalesPersonModel), "SalesPersonMName")]
        public string SalesPersonMName
        {
            get { return _salesPerson.SalesPersonMName; }
            set { _salesPerson.SalesPersonMName = value; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "SalesPersonLName")]
        public string SalesPersonLName
        {
            get { return _salesPerson.SalesPersonLName; }
            set { _salesPerson.SalesPersonLName = value; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "Address1")]
        public string Address1
        {
            get { return _salesPerson.Address1; }
            set { _salesPerson.Address1 = value; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "Address2")]
        public string Address2
        {
            get { return _salesPerson.Address2; }
            set { _salesPerson.Address2 = value; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "Address3")]
        public string Address3
        {
            get { return _salesPerson.Address3; }
            set { _salesPerson.Address3 = value; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "PIN")]
        public string PIN
        {
            get { return _salesPerson.PIN; }
            set { _salesPerson.PIN = value; }
        }

        /// <summary>
        /// Read-only here; the city changes only through LookupCity and RemoveCity.
        /// </summary>
        public VeldeBex.Types.CityInfo City
        {
            get { return _salesPerson.City; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "Phone1")]
        public string Phone1
        {
            get { return _salesPerson.Phone1; }
            set { _salesPerson.Phone1 = value; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "Phone2")]
        public string Phone2
        {
            get { return _salesPerson.Phone2; }
            set { _salesPerson.Phone2 = value; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "Mobile")]
        public string Mobile
        {
            get { return _salesPerson.Mobile; }
            set { _salesPerson.Mobile = value; }
        }

        [VABPropertyValidationRouter(typeof(SalesPersonModel), "Email")]
        public string Email
        {
            get { return _salesPerson.Email; }
            set { _salesPerson.Email = value; }
        }

        /// <summary>
        /// DOB, Gender and IsExtinct carry no validation router, unlike the string fields above.
        /// </summary>
        public DateTime? DOB
        {
            get { return _salesPerson.DOB; }
            set { _salesPerson.DOB = value; }
        }

        public string Gender
        {
            get { return _salesPerson.Gender; }
            set { _salesPerson.Gender = value; }
        }

        public bool IsExtinct
        {
            get { return _salesPerson.IsExtinct; }
            set { _salesPerson.IsExtinct = value; }
        }

        public override bool IsDirty
        {
            // The getter reports the business object's dirty state, not the value the setter
            // stores in the base class.
            get { return ((IBusinessObject)_salesPerson).IsDirty; }
            protected set { base.IsDirty = value; }
        }

        #endregion

        #region Lookup Methods
        /// <summary>
        /// Shows the city lookup in single-row mode, then assigns the chosen row's City column as a
        /// string, with an empty string for a database null.
        /// </summary>
        public void LookupCity()
        {
            LookupManager lmanager = new LookupManager();
            lmanager.Show(VeldeBexLookups.CityLookup, VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.SingleRowSelect);

            // Cancelling the lookup leaves an empty selection, and the method returns without
            // touching the record.
            if (lmanager.GetSelection().Length == 0)
                return;

            DataRow row = lmanager.GetSelection()[0];

            if (row == null)
                return;


            _salesPerson.AssignCity(DBValueToCLRConverter.ToString(row["City"], ""));
        }
        public void RemoveCity()
        {
            _salesPerson.RemoveCity();
        }
        #endregion

        #region CRUD Delegators
        public void New()
        {
            // Marking the action New makes the next Save raise SalesPersonAdded and then start a
            // blank record.
            _lastAction = new UserAction(UserActions.New, null);
            _salesPerson.New();
            this.OnDataBindingChanged();
        }
        public void Get(FilterCriteria criteria)
        {
            // Marking the action Edit makes the next Save raise SalesPersonUpdated.
            _lastAction = new UserAction(UserActions.Edit, null);
            _salesPerson.Get(criteria);
            this.OnDataBindingChanged();
        }
        public void Delete(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Delete, null);
            _salesPerson.Delete(criteria);
            // Id is read after the delete, so the event carries whatever id the business object
            // still holds.
            this.OnSalesPersonDeleted(this, new GlobalEventArgs(this.Id));
        }
        #endregion

        #region Events
        public event EventHandler<GlobalEventArgs> SalesPersonAdded;
        private void OnSalesPersonAdded(object sender, GlobalEventArgs e)
        {
            // The event is raised only when someone has subscribed.
            if (SalesPersonAdded != null)
                SalesPersonAdded(sender, e);
        }

        public event EventHandler<GlobalEventArgs> SalesPersonUpdated;
        private void OnSalesPersonUpdated(object sender, GlobalEventArgs e)
        {
            if (SalesPersonUpdated != null)
                SalesPersonUpdated(sender, e);
        }

        public event EventHandler<GlobalEventArgs> SalesPersonDeleted;
        private void OnSalesPersonDeleted(object sender, GlobalEventArgs e)
        {
            if (SalesPersonDeleted != null)
                SalesPersonDeleted(sender, e);
        }

        #endregion

        #region Save
        public bool Save()
        {
            // Validates the record before anything is written; the meaning of the two flags
            // belongs to the business object.
            ValidationResults results = ((IBusinessObject)_salesPerson).Validate(true, false);

            // If the user does not acknowledge the validation warnings, Save returns false and
            // nothing is saved or raised.
            if (!WindowsHelper.AcknowledgeWarnings(results))
                return false;

            _salesPerson.Save(true);

            // _lastAction stays null until New, Get or Delete has run, and in that case Save
            // raises no event.
            if (_lastAction != null)
            {
                // Any action other than New, including Delete, counts as an update here.
                if (_lastAction.Action == UserActions.New)
                    OnSalesPersonAdded(this, new GlobalEventArgs(this.Id));
                else
                    OnSalesPersonUpdated(this, new GlobalEventArgs(this.Id));
            }

            WindowsHelper.ShowSaveSuccessful();

            if (_lastAction != null)
            {
                // After a new record is saved, the saved object is unbound and disposed, and a
                // fresh one is resolved, reset and rebound. For example, New, fill, Save raises
                // SalesPersonAdded with the saved id and leaves the form blank. _lastAction stays
                // New, so the following Save is again treated as an add.
                if ( _lastAction.Action == UserActions.New )
                {
                    UnbindFromDomainModels();
                    _salesPerson = VeldeBex.Unity.Instance.Resolve<ISalesPerson>();
                    _salesPerson.New();
                    BindToDomainModels();
                    this.OnDataBindingChanged();
                }
            }

            return true;

        }
        #endregion

        #region Buttons State
        public bool ExtinctEnabled
        {
            // Enabled only for records that already exist.
            get { return !_salesPerson.IsNew; }
        }

        public bool SaveEnabled
        {
            get 
            {
                    // Save is enabled only when the record is not read-only and the user may edit
                    // or create SalesPersonModel. Edit permission is checked first, and create
                    // permission is the fallback.
                    if (VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(SalesPersonModel)))
                        if (!_salesPerson.IsReadOnly)
                            return true;
                        else
                            return false;
                    else
                        if (VeldeBex.Security.AuthorizationRules.CanCreateObject(typeof(SalesPersonModel)))
                            if (!_salesPerson.IsReadOnly )
                                return true;
                            else
                                return false;
                        else
                            return false;
            }
        }
        #endregion

        #region Gender
        public bool IsMale
        {
            get
            {
                // The comparison ignores case, so "m" also counts as male.
                return _salesPerson.Gender.ToUpper() == "M";
            }
            set
            {
                // Assigning false stores "F", so the two radio-style properties always stay
                // opposite.
                _salesPerson.Gender = value ? "M" : "F";
            }
        }

        public bool IsFemale
        {

            get
            {
                return _salesPerson.Gender.ToUpper() == "F";
            }
            set
            {

                // Mirrors IsMale: assigning false stores "M".
                _salesPerson.Gender = value ? "F" : "M";
            }
        }
        #endregion

        #region UserAction
        /// <summary>
        /// Shared by the CRUD methods and Save, which branches on its Action.
        /// </summary>
        UserAction _lastAction = null;
        #endregion

        #region Data Binding
        protected override void BindToDomainModels()
        {
            // Guards against being called after UnbindFromDomainModels has cleared the field.
            if (_salesPerson == null)
                return;

            ((IBusinessObject)_salesPerson).PropertyChanged += 
                        new System.ComponentModel.PropertyChangedEventHandler(_salesPerson_PropertyChanged);
            // The named registration makes the current record reachable by other resolvers. With
            // an externally controlled lifetime, the container does not dispose it, and
            // UnbindFromDomainModels does.
            VeldeBex.Unity.Instance.RegisterInstance<ISalesPerson>("CurrentSalesPersonModelInstance", 
                        _salesPerson, new Microsoft.Practices.Unity.ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// Save calls this before swapping in a fresh object, and OnDispose calls it on teardown.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_salesPerson == null) 
                return;

            ((IBusinessObject)_salesPerson).PropertyChanged -= 
                        new System.ComponentModel.PropertyChangedEventHandler(_salesPerson_PropertyChanged);
            // The object is disposed after the handler is detached, so no late change notification
            // reaches this presentation.
            _salesPerson.Dispose();
            _salesPerson = null;
        }

        /// <summary>
        /// Re-raises each business-object property change under the same name, so controls bound to
        /// these pass-through properties refresh.
        /// </summary>
        void _salesPerson_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e.PropertyName);
        }
        #endregion

    }
}
