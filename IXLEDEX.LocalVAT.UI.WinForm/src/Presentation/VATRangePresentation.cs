/*
 * Loads one VAT's slab ranges through an ILocalVAT business object and exposes them to the slab
 * view as a read-only, list-mode BindingSource. The constructor creates the binding source first.
 * BindToDomainModels then sets the range table's column properties, points the binding source at
 * the table and registers the model in the Unity container. Get loads the ranges for a filter and
 * raises DataBindingChanged so the view binds its grid. Property changes on the model are passed
 * on to the view, and disposing unhooks them and disposes the model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.LocalVAT;

namespace IXLEDEX.LocalVAT.UI.WinForm.Presentation
{
    public class VATRangePresentation : PresentationModelBase
    {
        private ILocalVAT _localVAT;
        private BindingSource _localVATRanges;
        private UserAction _lastAction = null;

        public VATRangePresentation(ILocalVAT VAT)
        {
            _localVAT = VAT;
            // Must exist before BindToDomainModels runs, since that method sets its DataSource.
            _localVATRanges = new BindingSource();
            DisplayName = "VAT Range Slabs";
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }


        public BindingSource LocalVATRanges
        {
            get { return _localVATRanges; }
        }

        #region PresentationModelBase methods and properties
        // Identifies if data has been changed
        public override bool IsDirty
        {
            // Dirty state always comes from the business object; the setter writes only the base
            // value, which this getter does not read.
            get { return ((IBusinessObject)_localVAT).IsDirty; }
            protected set { base.IsDirty = value; }
        }

        #endregion

        #region Public methods

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Show, null);
            ((ISavableBusinessObject)_localVAT).Get(criteria);
            // Raised after loading, so the view binds its grid to rows that are already present.
            OnDataBindingChanged();
        }

        #endregion

        #region Private methods
        protected override void BindToDomainModels()
        {
            if (_localVAT == null) return;

            _localVAT.PropertyChanged += new PropertyChangedEventHandler(_discount_PropertyChanged);

            _localVAT.LocalVATRange.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _localVAT.LocalVATRange.AddTableProperty(ExtendedTableProperties.ListMode, true);

            // The VATId column is hidden yet still given a width; the four visible columns take 30
            // + 20 + 20 + 20 = 90 percent.
            _localVAT.LocalVATRange.VATIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _localVAT.LocalVATRange.RangeDescColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _localVAT.LocalVATRange.RangeFromColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _localVAT.LocalVATRange.RangeToColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _localVAT.LocalVATRange.RateColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);

            _localVAT.LocalVATRange.VATIdColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _localVAT.LocalVATRange.RangeDescColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 30);
            _localVAT.LocalVATRange.RangeFromColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _localVAT.LocalVATRange.RangeToColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _localVAT.LocalVATRange.RateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);

            _localVAT.LocalVATRange.VATIdColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Id");
            _localVAT.LocalVATRange.RangeDescColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Description");
            _localVAT.LocalVATRange.RangeFromColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Range from");
            _localVAT.LocalVATRange.RangeToColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Range to");
            _localVAT.LocalVATRange.RateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Rate");

            // Set here, at construction, so the binding source already points at the range table
            // before Get fills it.
            _localVATRanges.DataSource = _localVAT.LocalVATRange;
            // Registered by name with an externally controlled lifetime, so the container keeps
            // only a weak reference and never disposes the model; UnbindFromDomainModels disposes
            // it.
            VeldeBex.Unity.Instance.RegisterInstance<ILocalVAT>("CurrentVATModelInstance",_localVAT, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_localVAT == null) return;

            // Unhooked before Dispose so the disposed model holds no reference back to this
            // presentation.
            _localVAT.PropertyChanged -= new PropertyChangedEventHandler(_discount_PropertyChanged);

            _localVAT.Dispose();
            _localVAT = null;

        }

        private void _discount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            // Matches without regard to case, so "Basis" or "basis" also raises FactorFormat.
            if (e.PropertyName.ToUpper() == "BASIS") OnPropertyChanged("FactorFormat");
        }

        #endregion
    }
}
