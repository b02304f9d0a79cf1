/*
 * Acts as the presentation model for one mode of payment's detail view, wrapping an IMOPModel.
 * Most properties read or write straight through to the model. A set of radio-style booleans maps
 * onto the model's Type code, and the "Enabled" properties combine authorization rules with the
 * model's IsNew or IsReadOnly state. Construction hooks the model's PropertyChanged event to
 * re-raise it here and registers the model in the container as "CurrentMOPModelInstance"; disposal
 * unhooks and disposes the model. Get loads one record, and WalletTypeMOPConfig opens a modal grid
 * of stored settings for the current ShortCode.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Core;
using VeldeBex.Security;
using IXLEDEX.MOP.Business;
using Microsoft.Practices.Unity;
using NPOS.Types.MOP;
using NPOS.Types.Currency;

namespace IXLEDEX.MOP.UI.Presentation
{
    public class MOPPresentation : PresentationModelBase
    {
        /// <summary>
        /// Set to null when the presentation is disposed; every property dereferences it.
        /// </summary>
        private IMOPModel _mop;
        /// <summary>
        /// Set to an Edit action by Get.
        /// </summary>
        private UserAction _lastAction = null;

        public MOPPresentation(IMOPModel mop)
        {
            _mop = mop;
            DisplayName = "Mode of Payment";
            // The constructor hooks the model's events and registers it in the container right
            // away, so both are undone by OnDispose.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Properties

        public int Id
        {
            get { return _mop.Id; }
        }

        public string Name
        {
            get { return _mop.Name; }
            set { _mop.Name = value; }
        }

        public string ShortCode
        {
            get { return _mop.ShortCode; }
            set { _mop.ShortCode = value; }
        }

        /// <summary>
        /// Holds the raw type code that the type check properties below compare against.
        /// </summary>
        public string Type
        {
            get { return _mop.Type; }
            set { _mop.Type = value; }
        }

        public Boolean AllowMultiLineChecked
        {
            get { return _mop.AllowMultiLine; }
            set { _mop.AllowMultiLine = value; }
        }

        public Boolean AllowSettlementChecked
        {
            get { return _mop.IsSettlementApplicable; }
            set { _mop.IsSettlementApplicable = value; }
        }

        public Int32 DisplayOrder
        {
            get { return _mop.DisplayOrder; }
            set { _mop.DisplayOrder = value; }
        }

        public Boolean ExtinctChecked
        {
            get { return _mop.IsExtinct; }
            set { _mop.IsExtinct = value; }
        }

        public Boolean IsDenoApplicableChecked
        {
            get { return _mop.IsDenoApplicable; }
            set { _mop.IsDenoApplicable = value; }
        }

        public Boolean IsCountApplicableChecked
        {
            get { return _mop.IsCountApplicable; }
            set { _mop.IsCountApplicable = value; }
        }


        public Boolean PreventOverTenderingChecked
        {
            get { return _mop.PreventOverTendering; }
            set { _mop.PreventOverTendering = value; }
        }

        public CurrencyInfo Currency
        {
            get { return _mop.Currency; }
        }

        public String BlockPromoTypes
        {
            get { return _mop.BlockPromoTypes; }
        }

        public Boolean RestrictLoyaltyBenefit
        {
            get { return _mop.RestrictLoyaltyBenefit; }
        }

        /// <summary>
        /// The getter reports the model's dirty state; the protected setter only forwards to the
        /// base class.
        /// </summary>
        public override bool IsDirty
        {
            get { return _mop.IsDirty; }
            protected set
            {
                base.IsDirty = value;
            }
        }
        public bool IsAllowNegativeValue
        {
            get { return _mop.IsAllowNegativeValue; }
            set { _mop.IsAllowNegativeValue = value; }
        }

        /// <summary>
        /// Uses an exact, case-sensitive compare, unlike Wallet, which upper-cases first: a Type of
        /// "wlt" gives false here but true there.
        /// </summary>
        public Boolean IsPresentWalletTypeMOP
        {
            get { if (Type == "WLT") return true; else return false; }
        }

        #endregion

        /// <summary>
        /// After loading, the change notification makes bound controls re-read every property.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Edit, null);
            _mop.Get(criteria);
            OnDataBindingChanged();
        }

        #region Security Enablers

        public bool SaveEnabled
        {
            get
            {


                // Nets out to (can edit or can create) and not read-only. For example, a user with
                // create rights only, on a record that is not read-only, gets true; any read-only
                // record gives false.
                if (AuthorizationRules.CanEditObject(typeof(MOPModel)))
                    if (!_mop.IsReadOnly)
                        return true;
                    else
                        return false;
                else
                    if (AuthorizationRules.CanCreateObject(typeof(MOPModel)))
                    if (!_mop.IsReadOnly)
                        return true;
                    else
                        return false;
                return false;
            }
        }


        /// <summary>
        /// The getter ignores case, so "csh" counts as checked. Setting true writes the code;
        /// setting false leaves Type unchanged, so unchecking one option never blanks the type. The
        /// next option checked writes its own code. The flags below follow the same pattern, each
        /// with its own code.
        /// </summary>
        public bool CashChecked
        {
            get { return (_mop.Type.ToUpper() == "CSH"); }
            set { _mop.Type = (value) ? "CSH" : _mop.Type; }
        }
        public bool CreditCardChecked
        {
            get { return (_mop.Type.ToUpper() == "EDC"); }
            set { _mop.Type = (value) ? "EDC" : _mop.Type; }
        }

        public bool VoucherChecked
        {
            get { return (_mop.Type.ToUpper() == "VCH"); }
            set { _mop.Type = (value) ? "VCH" : _mop.Type; }
        }
        public bool CreditNoteIssued
        {
            get { return (_mop.Type.ToUpper() == "CNI"); }
            set { _mop.Type = (value) ? "CNI" : _mop.Type; }
        }

        public bool CreditNoteReceived
        {
            get { return (_mop.Type.ToUpper() == "CNR"); }
            set { _mop.Type = (value) ? "CNR" : _mop.Type; }
        }

        public bool Wallet
        {
            get { return (_mop.Type.ToUpper() == "WLT"); }
            set { _mop.Type = (value) ? "WLT" : _mop.Type; }
        }

        public bool GiftVoucherChecked
        {
            get { return (_mop.Type.ToUpper() == "GVH"); }
            set { _mop.Type = (value) ? "GVH" : _mop.Type; }
        }

        public bool RedemtionTokenChecked
        {
            get { return (_mop.Type.ToUpper() == "RED"); }
            set { _mop.Type = (value) ? "RED" : _mop.Type; }
        }

        public bool DNIChecked
        {

            get { return (_mop.Type.ToUpper() == "DNI"); }
            set { _mop.Type = (value) ? "DNI" : _mop.Type; }
        }

        public bool DNAChecked
        {

            get { return (_mop.Type.ToUpper() == "DNA"); }
            set { _mop.Type = (value) ? "DNA" : _mop.Type; }
        }

        /// <summary>
        /// The type can be chosen only while the record is new; after that it is fixed.
        /// </summary>
        public bool TypesEnabled
        {
            get { return _mop.IsNew; }
        }

        public bool ExtinctEnabled
        {
            get { return _mop.IsNew; }
        }

        /// <summary>
        /// Requires both conditions: for example, an existing record of type "CSH" gives false, and
        /// so does a new record of any other type.
        /// </summary>
        public bool CurrencySelectEnabled
        {
            get { return _mop.IsNew && (_mop.Type.ToUpper() == "CSH"); }
        }

        /// <summary>
        /// Always false, so the currency field is display-only.
        /// </summary>
        public bool CurrencyEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// The three block checks compare against the exact codes "I", "M" and "A"; any other value
        /// leaves all three false.
        /// </summary>
        public bool BlockItemLevelPromotions
        {
            get { return _mop.BlockPromoTypes == "I" ? true : false; }
        }

        public bool BlockMemoLevelPromotions
        {
            get { return _mop.BlockPromoTypes == "M" ? true : false; }
        }

        public bool BlockBothTypesOfPromotions
        {
            get { return _mop.BlockPromoTypes == "A" ? true : false; }
        }

        public bool BlockedPromotionChecked
        {
            // True for any non-empty value, including codes other than the three above.
            get { return string.IsNullOrEmpty(_mop.BlockPromoTypes) ? false : true; }
        }

        /// <summary>
        /// These three enablers always return false, so those fields are display-only.
        /// </summary>
        public bool BlockedPromotionEnabled
        {
            get { return false; }
        }

        public bool RestrictLoyaltyBenefitEnabled
        {
            get { return false; }
        }

        public bool AllowNegativeValueEnabled
        {
            get { return false; }

        }

        #endregion Security Enablers

        #region Bind/Unbind

        protected override void BindToDomainModels()
        {
            if (_mop == null)
                return;
            // This hook feeds _mop_PropertyChanged, so model changes reach the view through this
            // object.
            _mop.PropertyChanged += _mop_PropertyChanged;
            // Named registration lets other code resolve the current model. A later registration
            // under the same name replaces this one. The container does not take over disposal,
            // which stays with UnbindFromDomainModels.
            VeldeBex.Unity.Instance.RegisterInstance("CurrentMOPModelInstance", _mop, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_mop == null)
                return;
            // The handler is removed before the model is disposed, so the model can raise no
            // further events through this object.
            _mop.PropertyChanged -= _mop_PropertyChanged;
            ((IDisposable)_mop).Dispose();
            _mop = null;

        }

        private void _mop_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The event is re-raised under the model's property name, not this class's property
            // name.
            this.OnPropertyChanged(e.PropertyName);
        }
      
        #endregion

        public void WalletTypeMOPConfig()
        {
            // Both construction and load receive the current ShortCode; load is what reads the
            // settings and fills the grid.
            xctlWalletTypeMOPConfig xctlWalletTypeMOPConfig = new xctlWalletTypeMOPConfig(this.ShortCode);
            xctlWalletTypeMOPConfig.load(this.ShortCode);
            // The control is hosted in a modal, fixed-size form; ShowDialog blocks until Cancel or
            // Escape closes it.
            Form f = VeldeBex.Windows.Forms.WindowsHelper.LoadControlInForm(xctlWalletTypeMOPConfig, "Wallet Configuration", true);
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult result = f.ShowDialog();
            // The control is unloaded from the form before the form is disposed.
            VeldeBex.Windows.Forms.WindowsHelper.UnloadControlFromForm(f, xctlWalletTypeMOPConfig);
            f.Dispose();
        }
    }
}
