/*
 * Wraps one currency model for an edit form: most properties pass straight through, and the
 * exchange rate is editable and range-checked. New, Get and Delete record the last action. Save
 * then publishes a CurrencyUpdated broker event with the id after an edit, or replaces the model
 * with a fresh blank one after a new record. Binding forwards the model's property changes and
 * registers the model in the Unity container under a fixed name. Disposal unregisters the
 * publisher and disposes the model.
 */
using System;
using System.ComponentModel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using IXLEDEX.Globalization;
using VeldeBex;
using VeldeBex.Security;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using NPOS.Types.Currency;
using IXLEDEX.Currency.Business;

namespace IXLEDEX.Currency.UI.Presentation
{
    public class CurrencyPresentation : PresentationModelBase
    {
        private ICurrencyModel _currency;
        /// <summary>
        /// Published through the broker under "CurrencyUpdated", the name CurrencyListPresentation
        /// subscribes to.
        /// </summary>
        public event EventHandler<GlobalEventArgs> CurrencyUpdated;
        /// <summary>
        /// Null until a command runs; Save then raises no event and keeps the current model.
        /// </summary>
        private UserAction _lastAction = null;

        public CurrencyPresentation(ICurrencyModel currency)
        {
            _currency = currency;
            DisplayName = "Currency";
            ApplicationEventBroker.Instance.RegisterPublisher("CurrencyUpdated", this, "CurrencyUpdated");
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("CurrencyUpdated", this, "CurrencyUpdated");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public int Id
        {
            get
            {
                return _currency.Id;
            }
        }

        public string Name
        {
            get
            {
                return _currency.Name;
            }
        }

        public string ShortCode
        {
            get
            {
                return _currency.ShortCode;
            }
        }

        public bool IsExtinct
        {
            get
            {
                return _currency.IsExtinct;
            }
        }

        public bool IsBase
        {
            get
            {
                return _currency.IsBase;
            }
        }

        public string Symbol
        {
            get
            {
                return _currency.Symbol;
            }
        }

        public string DecimalSymbol
        {
            get
            {
                return _currency.DecimalSymbol;
            }
        }

        /// <summary>
        /// Accepts 0 through 99999.99999 inclusive, so 100000 or -1 fails with the resource
        /// message.
        /// </summary>
        [RangeValidator(typeof(decimal), "0", RangeBoundaryType.Inclusive,
            "99999.99999", RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Contents), 
            MessageTemplateResourceName = "Currency_ExchangeRate_Format")]
        public decimal ExchangeRate
        {
            get
            {
                return _currency.ExchangeRate;
            }
            set
            {
                _currency.ExchangeRate = value;
            }
        }

        /// <summary>
        /// The getter reads only the model's state, so a value written through the setter is not
        /// what IsDirty returns.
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

        public void New()
        {
            _lastAction = new UserAction(VeldeBex.UserActions.New, null);
            _currency.New();
            base.OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(VeldeBex.UserActions.Edit, null);
            _currency.Get(criteria);
            base.OnDataBindingChanged();
        }

        public void Delete(FilterCriteria criteria)
        {
            _lastAction = new UserAction(VeldeBex.UserActions.Delete, null);
            // Unlike New and Get, Delete raises no data-binding change.
            _currency.Delete(criteria);
        }

        public void Save()
        {
            // If Save throws, neither the update event nor the model swap below happens.
            _currency.Save();

            if (_lastAction != null)
            {
                // Only a saved edit publishes the id, which lets the list merge the changed row; a
                // saved new record publishes nothing.
                if (_lastAction.Action == VeldeBex.UserActions.Edit)
                    OnCurrencyUpdated(this, new GlobalEventArgs(Id));
            }

            if (_lastAction != null)
            {
                if (_lastAction.Action == VeldeBex.UserActions.New)
                {
                    // After a new record is saved, the old model is disposed, and a fresh one is
                    // resolved, started as new and rebound so the form is ready for the next
                    // entry.
                    UnbindFromDomainModels();
                    _currency = VeldeBex.Unity.Instance.Resolve<ICurrencyModel>();
                    _currency.New();
                    BindToDomainModels();
                    OnDataBindingChanged();
                }
            }
        }

        public bool SaveEnabled
        {
            get
            {
                // Both permission branches give the same answer: saving is allowed to users who
                // may edit or create currencies, and only while the model is not read-only.
                if (AuthorizationRules.CanEditObject(typeof(CurrencyModel)))
                    return _currency.IsReadOnly ? false : true;
                else if (AuthorizationRules.CanCreateObject(typeof(CurrencyModel)))
                    return _currency.IsReadOnly ? false : true;
                else
                    return false;
            }
        }

        public bool ExchangeRateEnabled
        {
            get
            {
                // The base currency's rate can never be edited.
                return (AuthorizationRules.CanEditObject(typeof(CurrencyModel)) && !IsBase);
            }
        }

        protected override void BindToDomainModels()
        {
            if (_currency == null)
                return;

            _currency.PropertyChanged += new PropertyChangedEventHandler(_currency_PropertyChanged);
            
            // With this lifetime manager the container neither owns nor disposes the model; a
            // rebind re-registers the same name with the new instance.
            VeldeBex.Unity.Instance.RegisterInstance<ICurrencyModel>("CurrentCurrencyModelInstance", _currency,
                new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_currency == null)
                return;

            // Unsubscribing before disposal keeps notifications from a disposed model from being
            // forwarded.
            _currency.PropertyChanged -= new PropertyChangedEventHandler(_currency_PropertyChanged);
            _currency.Dispose();
            _currency = null;
        }

        private void _currency_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private void OnCurrencyUpdated(object sender, GlobalEventArgs e)
        {
            if (CurrencyUpdated != null)
                CurrencyUpdated(sender, e);
        }
    }
}
