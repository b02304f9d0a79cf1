using System;
using System.ComponentModel;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.EnterpriseLibrary.Validation.PropertyProxyValidators;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using IXLEDEX.Currency.Business;
using IXLEDEX.Globalization;
using NPOS.Types.Currency;

namespace IXLEDEX.Currency.UI.WinForm.Presentation
{
    ///****************************************************************
    /// <FileName>CurrencyPresentation.cs</FileName>
    /// <Summary>
    /// The Presentation Layer for the Currency Business Layer.
    /// </Summary>
    ///****************************************************************

    public class CurrencyPresentation : PresentationModelBase
    {

        #region  Events  

        public event EventHandler<GlobalEventArgs> CurrencyUpdated;

        #endregion  

        #region  Business Logic Members

        //domain model instance
        private ICurrencyModel _currency;
        /// <summary>
        /// Stays null until New, Get or Delete is called, and Save checks it before reading Action.
        /// </summary>
        private UserAction _lastAction = null;

        #endregion

        #region  Constructors

        //constructor initializes domainmodel vairable with reference
        //to new domainmodel instance passed in by parent
        public CurrencyPresentation(ICurrencyModel currency)
        {
            _currency = currency;

            //set display name
            this.DisplayName = "Currency";

            //register object to publish events
            ApplicationEventBroker.Instance.RegisterPublisher(
                "CurrencyUpdated",
                this,
                "CurrencyUpdated");

            //subscribe domainmodel events to redbroadcast events
            BindToDomainModels();
        }

        #endregion

        #region  Destructors

        //protected implementation of Dispose pattern.
        protected override void OnDispose()
        {
            //unregister the event publisher
            ApplicationEventBroker.Instance.UnregisterPublisher("CurrencyUpdated", this, "CurrencyUpdated");

            //cleanup and unsubscribe event handlers
            UnbindFromDomainModels();

            //call base class to finish the cleanup
            base.OnDispose();
        }

        #endregion

        #region  Business Presentation Properties

        public int Id
        {
            get { return _currency.Id; }
        }


        public string Name
        {
            get { return _currency.Name; }
        }


        public string ShortCode
        {
            get { return _currency.ShortCode; }
        }


        public bool IsExtinct
        {
            get { return _currency.IsExtinct; }
        }


        public bool IsBase
        {
            get { return _currency.IsBase; }
        }


        public string Symbol
        {
            get { return _currency.Symbol; }
        }


        public string DecimalSymbol
        {
            get { return _currency.DecimalSymbol; }
        }

        /// <summary>
        /// Both bounds are inclusive, so 0 and 99999.99999 pass; the message comes from the
        /// Currency_ExchangeRate_Format resource in Contents.
        /// </summary>
        [RangeValidator(
            typeof(decimal),
            "0",
            RangeBoundaryType.Inclusive,
            "99999.99999",
            RangeBoundaryType.Inclusive,
            MessageTemplateResourceType = typeof(Contents),
            MessageTemplateResourceName = "Currency_ExchangeRate_Format")]
        public decimal ExchangeRate
        {
            get { return _currency.ExchangeRate; }
            set { _currency.ExchangeRate = value; }
        }

        #endregion  

        #region  Business Presentation Methods

        /// <summary>
        /// Dirty state comes from the domain model, so the value stored by the setter in the base
        /// class is never returned here.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _currency.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }


        //create new unsaved (empty) object
        public void New()
        {
            //capture the action that was taken for post processing
            _lastAction = new UserAction(UserActions.New, null);

            _currency.New();
            OnDataBindingChanged();
        }


        //retrieve domain object data
        public void Get(FilterCriteria criteria)
        {
            //capture the action that was taken for post processing
            _lastAction = new UserAction(UserActions.Retrieve, null);
            _currency.Get(criteria);
            OnDataBindingChanged();
        }

        //mark domain object for deletion
        public void Delete(FilterCriteria criteria)
        {
            //capture the action that was taken for post processing
            _lastAction = new UserAction(UserActions.Delete, null);
            // Delete only passes the criteria to the model; it does not reset the screen or raise
            // an event, and _lastAction becomes Delete, so a later Save neither announces nor
            // starts a new record.
            _currency.Delete(criteria);
        }

        //save domain object to data source
        public void Save()
        {
            _currency.Save();

            //was the item saved?
            if (_lastAction != null)
            {
                // Only a save that follows a Retrieve raises CurrencyUpdated; a save after New or
                // Delete, or before any action, announces nothing to other screens.
                if (_lastAction.Action == UserActions.Retrieve)
                    OnCurrencyUpdated(this, new GlobalEventArgs(this.Id));
            }

            if (_lastAction != null)
            {
                // After saving a new record, the presentation swaps in a fresh model from the
                // Unity container and starts another new record, so the screen is ready for the
                // next entry. The saved model is disposed by UnbindFromDomainModels.
                if (_lastAction.Action == UserActions.New)
                {
                    //clean them up in case we want to reintroduce them later
                    UnbindFromDomainModels();

                    //get reference from unity container
                    _currency = VeldeBex.Unity.Instance.Resolve<ICurrencyModel>();

                    //create a new record
                    _currency.New();

                    //re-subscribe to the new domainmodel
                    BindToDomainModels();

                    //notify change in data source
                    OnDataBindingChanged();
                }
            }
        }

        public bool SaveEnabled
        {
            get
            {
                // Either the edit right or the create right allows saving, but only while the
                // model is not read-only.
                if (AuthorizationRules.CanEditObject(typeof(CurrencyModel)))
                {
                    if (!_currency.IsReadOnly)
                        return true;
                    else
                        return false;
                }
                else if (AuthorizationRules.CanCreateObject(typeof(CurrencyModel)))
                {
                    if (!_currency.IsReadOnly)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        public bool ExchangeRateEnabled
        {
            get
            {
                // The exchange rate of the base currency cannot be edited, even by a user with the
                // edit right.
                return AuthorizationRules.CanEditObject(typeof(CurrencyModel)) && (!this.IsBase);
            }
        }


        #endregion  

        #region  Private And Protected Helper Methods

        protected override void BindToDomainModels()
        {
            // This returns early when there is no model, so no handler is attached and nothing is
            // registered.
            if (_currency == null)
                return;

            //subscribe events here
            _currency.PropertyChanged += new PropertyChangedEventHandler(_currency_PropertyChanged);

            //register singleton instance with the unity container.  note: do not manage lifetimes.
            VeldeBex.Unity.Instance.RegisterInstance<ICurrencyModel>(
                "CurrentCurrencyModelInstance",
                _currency,
                new ExternallyControlledLifetimeManager());
        }



        protected override void UnbindFromDomainModels()
        {
            if (_currency == null)
                return;

            //unsubscribe events here
            _currency.PropertyChanged -= new PropertyChangedEventHandler(_currency_PropertyChanged);

            //cleanup
            _currency.Dispose();
            // After this the model is null, and the property getters would throw until
            // BindToDomainModels runs with a new model.
            _currency = null;
        }


        void _currency_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Model property changes are passed on under the same property name, so bindings on
            // this presentation update.
            OnPropertyChanged(e.PropertyName);
        }

        #endregion

        #region  Event Publishers

        private void OnCurrencyUpdated(object sender, GlobalEventArgs e)
        {
            if (CurrencyUpdated != null)
                CurrencyUpdated(sender, e);
        }

        #endregion

    }

}
