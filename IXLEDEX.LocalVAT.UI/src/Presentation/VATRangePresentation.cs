/*
 * Wraps one local VAT domain model for the slab view, exposing its range table through a
 * BindingSource and relaying its property changes. The constructor sets the range table's display
 * properties, binds the BindingSource to it and registers the domain model in the Unity container
 * under the name CurrentVATModelInstance. Get loads the ranges that match a criteria and then
 * signals views to rebind. OnDispose detaches from the domain model and disposes it.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using NPOS.Types.LocalVAT;

namespace IXLEDEX.LocalVAT.UI.Presentation
{
    public class VATRangePresentation : PresentationModelBase
    {
        private ILocalVAT _localVAT;
        private BindingSource _localVATRanges;
        private UserAction _lastAction = null;

        public VATRangePresentation(NPOS.Types.LocalVAT.ILocalVAT VAT)
        {
            _localVAT = VAT;
            _localVATRanges = new BindingSource();
            DisplayName = "VAT Range Slabs";
            this.BindToDomainModels();
        }

        protected override void OnDispose()
        {
            this.UnbindFromDomainModels();
            base.OnDispose();
        }

        #region public properties and methods

        public BindingSource LocalVATRanges
        {
            get
            {
                return _localVATRanges;
            }
        }
        /// <summary>
        /// Dirtiness is read from the domain model; the setter only stores into the base class,
        /// which this getter does not consult.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _localVAT.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }
        
        /// <summary>
        /// Loads ranges into the domain model's table, which the BindingSource already wraps, then
        /// raises the data-binding change that makes VATRangeUI bind its grid.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Add, null);
            _localVAT.Get(criteria);
            base.OnDataBindingChanged();
        }
        #endregion
        
        #region domain model binding methods

        protected override void BindToDomainModels()
        {
            if (_localVAT == null) return;
            // Subscribed so that the VAT model's property changes are relayed;
            // UnbindFromDomainModels removes the handler again.
            _localVAT.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_discount_PropertyChanged);
            //Table configuration
            Utilities.AddTableProperty(_localVAT.LocalVATRange, ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_localVAT.LocalVATRange, ExtendedTableProperties.ListMode, true);
            // VATId is hidden in the grid, although it still receives a width and a caption below.
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.VATIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RangeDescColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RangeFromColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RangeToColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RateColumn, ExtendedColumnProperties.Visible, true);
            // Widths are percentages: the visible columns add up to 90 (30+20+20+20), and the
            // hidden VATId takes the remaining 10.
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.VATIdColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RangeDescColumn, ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RangeFromColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RangeToColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RateColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.VATIdColumn, ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RangeDescColumn, ExtendedColumnProperties.Caption, "Description");
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RangeFromColumn, ExtendedColumnProperties.Caption, "Range from");
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RangeToColumn, ExtendedColumnProperties.Caption, "Range to");
            Utilities.AddColumnProperty(_localVAT.LocalVATRange.RateColumn, ExtendedColumnProperties.Caption, "Rate");

            // The BindingSource wraps the range table itself, so rows that Get loads later appear
            // through it.
            _localVATRanges.DataSource = _localVAT.LocalVATRange;
            // ExternallyControlledLifetimeManager holds only a weak reference and never disposes
            // the instance, so this model keeps the job of disposing it. A later registration
            // under the same name replaces this one.
            VeldeBex.Unity.Instance.RegisterInstance<NPOS.Types.LocalVAT.ILocalVAT>("CurrentVATModelInstance", _localVAT, new Microsoft.Practices.Unity.ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_localVAT == null) return;
            // Removing with a new delegate works because delegates compare equal by target and
            // method.
            _localVAT.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_discount_PropertyChanged);
            _localVAT.Dispose();
            _localVAT = null;
        }

        #endregion

        #region event handlers

        private void _discount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            // A Basis change, matched without regard to case, also raises FactorFormat, so
            // bindings on that derived property refresh as well.
            if (e.PropertyName.ToUpper() == "BASIS") OnPropertyChanged("FactorFormat");
        }

        #endregion
    }
}
