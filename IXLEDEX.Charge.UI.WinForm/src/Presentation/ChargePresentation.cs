/*
 * Presentation model for a single charge: wraps an ICharge domain object, exposes its fields as
 * read-only bindable properties and derives UI state from them, such as radio-button checks, the
 * split of Factor into an amount or a percentage, and whether Save is enabled. Every
 * PropertyChanged from the domain object is forwarded under the same name, so bound controls
 * refresh as the charge changes. Get loads a charge by filter criteria and raises
 * DataBindingChanged so the view rebinds. The ICharge is registered in the Unity container on
 * construction and disposed along with this model, which owns it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Windows.Forms.Composite;

using NPOS.Types.Charge;

using Microsoft.Practices.Unity;
using IXLEDEX.Charge.UI.WinForm;

using IXLEDEX.Charge.Business;

namespace IXLEDEX.Charge.UI.WinForm.Presentation
{
    //Presentation model for the View. Will be talking to the domain model. I.e the ChargeModel. 
    public class ChargePresentation : PresentationModelBase
    {
        #region Attributes

        private ICharge _charge;
        private decimal _chargeAmount;
        private decimal _chargePercentage;
        private UserAction _lastAction = null;

        #endregion //Attributes

        #region Constructor

        public ChargePresentation(ICharge charge)
        {
            _charge = charge;
            this.DisplayName = "Transfer Charge";
            BindToDomainModels();
        }


        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }


        #endregion //Constructor

        #region Properties

        //data binding---
        public string ChargeId
        {
            get
            {
                return _charge.ChargeId;
            }
        }

        public string Name
        {
            get
            {
                return _charge.Name;
            }
        }

        public string Basis
        {
            get
            {
                return _charge.Basis;
            }
        }

        public decimal? Factor
        {
            get
            {
                return _charge.Factor;
            }
        }

        public string Sign
        {
            get
            {
                return _charge.Sign;
            }
        }

        public bool IsRoundOff
        {
            get
            {
                return _charge.IsRoundOff;
            }
        }

        public bool IsTax
        {
            get
            {
                return _charge.IsTax;
            }
        }

        public string OperationLevel
        {
            get
            {
                return _charge.OperationLevel;
            }
        }

        // This is a read-only property used in binding to drive the Amount Factor collumn display/hidden
        public decimal? ChargeAmount
        {
            get
            {
                // Factor counts as an amount only when Basis is "A"; otherwise this is 0.00. With
                // Basis "P" and Factor 12.5, ChargeAmount is 0.00 and ChargePercentage is 12.5;
                // with Basis "A" and a null Factor the result is null.
                return (Basis == "A" ? Factor : decimal.Parse("0.00"));
            }
        }

        // This is a read-only property used in binding to drive the Percentage Factor collumn display/hidden
        public decimal? ChargePercentage
        {
            get
            {
                // Mirror of ChargeAmount: Factor is returned only when Basis is "P", and 0.00 for
                // any other basis.
                return (Basis == "P" ? Factor : decimal.Parse("0.00"));
            }
        }

        public bool IsExtinct
        {
            get
            {
                return _charge.IsExtinct;
            }
        }


        public override bool IsDirty
        {
            get
            {
                // The getter reads dirtiness from the domain object alone, so a value written
                // through the setter to the base does not change what this property returns.
                return _charge.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }


        #endregion //Properties

        #region Static Methods & Actions

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Edit, null);
            // The domain object loads first, then DataBindingChanged lets views rebind to the
            // newly loaded values.
            _charge.Get(criteria);
            OnDataBindingChanged();
        }

        public bool ExtinctEnabled
        {
            get
            {
                // Enabled exactly when the domain object reports IsNew.
                return _charge.IsNew;
            }
        }

        public bool SaveEnabled
        {
            get
            {
                // Either edit or create permission is enough, and both branches then require that
                // the charge is not read-only, so the result equals (CanEdit or CanCreate) and not
                // IsReadOnly; CanCreate is checked only when CanEdit is false.
                if (AuthorizationRules.CanEditObject(typeof(ChargeModel)))
                {
                    if (!_charge.IsReadOnly)
                        return true;
                    else
                        return false;
                }
                else if (AuthorizationRules.CanCreateObject(typeof(ChargeModel)))
                {
                    if (!_charge.IsReadOnly)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        public bool DocumentLevelChecked
        {
            get
            {
                // "H" checks the document-level option and "L" the line-level one; any other
                // value, including null, leaves both unchecked.
                return _charge.OperationLevel == "H" ? true : false;
            }
        }

        public bool LineLevelChecked
        {
            get
            {
                return _charge.OperationLevel == "L" ? true : false;
            }
        }

        public bool BasisAmountChecked
        {
            get
            {
                // "A" checks the amount basis and "P" the percentage basis; any other Basis leaves
                // both unchecked.
                return _charge.Basis == "A" ? true : false;
            }
        }

        public bool BasisPercentageChecked
        {
            get
            {
                return _charge.Basis == "P" ? true : false;
            }
        }

        #endregion //Static Methods & Action


        #region Override methods

        protected override void BindToDomainModels()
        {
            if (_charge == null) return;

            _charge.PropertyChanged += new PropertyChangedEventHandler(_charge_PropertyChanged);
            // Registered under the name "CurrentAppUserModelInstance"; with an externally
            // controlled lifetime the container holds only a weak reference and never disposes the
            // charge, so its disposal stays with this model.
            Unity.Instance.RegisterInstance<ICharge>("CurrentAppUserModelInstance", _charge, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_charge == null) return;

            // Detached before disposal so the disposed domain object no longer raises events into
            // this model.
            _charge.PropertyChanged -= new PropertyChangedEventHandler(_charge_PropertyChanged);
            _charge.Dispose();
            _charge = null;
        }

        private void _charge_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is forwarded unchanged, so it must match a property of this model for bound
            // controls to refresh.
            OnPropertyChanged(e.PropertyName);
        }

        #endregion //Override Methods
    }
}
