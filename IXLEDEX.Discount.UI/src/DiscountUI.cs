/*
 * A Windows Forms view part that shows one discount record and a grid of items the discount does
 * not apply to; most editors are disabled in the designer. The constructor keeps a presentation
 * model and a user action and subscribes to the model's DataBindingChanged event. Each time that
 * event fires, SetDataBinding clears and rebuilds every control binding against the model. When
 * the view is shown, both Add and Modify load the record through Get. Closing unsubscribes, clears
 * bindings and disposes the model, so the view is not usable afterwards.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists.UI.WinForm;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.Discount.UI.Presentation;
using System;
using System.Windows.Forms;


namespace IXLEDEX.Discount.UI
{
    public partial class DiscountUI : ViewPart
    {
        #region Local Variables
        /// <summary>
        /// Supplies every bound value and is owned by this view: UnbindFromPresentationModel
        /// disposes it and sets it to null.
        /// </summary>
        private DiscountPresentation _pmodel;
        /// <summary>
        /// Holds the Action kind and ActionData; ViewPart_Showing casts ActionData to
        /// FilterCriteria.
        /// </summary>
        private UserAction _action;
        #endregion 

        #region Constructor
        public DiscountUI(DiscountPresentation pmodel, UserAction action)
            : base()
        {
            this.InitializeComponent();
            _pmodel = pmodel;
            _action = action;

            this.InitialFocus = txtName;
            // Only subscribes here; controls are bound later, when the model raises
            // DataBindingChanged.
            this.BindToPresentationModel();
        }
        #endregion

        #region Private Methods
        private void BindToPresentationModel()
        {
            // With a null model no subscription is made and the view stays unbound.
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {

            if (_pmodel == null) return;

            // A fresh delegate removes the earlier one because delegate equality compares target
            // and method.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Bindings are cleared before disposal so controls stop reading from the model once it
            // is disposed.
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }
        private void SetDataBinding()
        {
            // This runs again on every DataBindingChanged, and ControlBindingsCollection.Add
            // throws if a property is already bound, so old bindings are cleared first.
            WindowsHelper.ClearDataBinding(this);

            // DataSource, DisplayMember and ValueMember are set before SelectedValue is bound so
            // the model's AppliesToModule can be matched against the list's values.
            cmbAppliesTo.DataSource = _pmodel.AppliesToList;
            cmbAppliesTo.DisplayMember = "AppliesToModuleDisplay";
            cmbAppliesTo.ValueMember = "AppliesToModule";
            cmbAppliesTo.DataBindings.Add("SelectedValue", _pmodel, "AppliesToModule");

          
            this.xtraAssortmentList.DataSource = _pmodel.BlockList;
            WindowsHelper.AddDataBinding(this.txtAssortmentCriteria, _pmodel, "Text", "Criteria", true, DataSourceUpdateMode.OnPropertyChanged);
            WindowsHelper.AddDataBinding(txtID, _pmodel, "Text", "Id");
            WindowsHelper.AddDataBinding(txtName, _pmodel, "Text", "Name");
            // OnPropertyChanged pushes each radio change to the model at once instead of on
            // validation.
            WindowsHelper.AddDataBinding(radPercentage, _pmodel, "Checked", "PercentageChecked",true, DataSourceUpdateMode.OnPropertyChanged);
            WindowsHelper.AddDataBinding(radAmount, _pmodel, "Checked", "AmountChecked",true, DataSourceUpdateMode.OnPropertyChanged);
            // txtValue takes two bindings: its display format from FactorFormat and its number
            // from Factor.
            WindowsHelper.AddDataBinding(txtValue, _pmodel, "CustomFormat", "FactorFormat",true);
            WindowsHelper.AddDataBinding(txtValue, _pmodel, "Value", "Factor",true);
            WindowsHelper.AddDataBinding(chkChangeableAtPOS, _pmodel, "Checked", "ChangeableAtPOSChecked");
            // Each level radio button binds to its own model flag rather than to one shared value.
            WindowsHelper.AddDataBinding(radItemLevel, _pmodel, "Checked", "ApplicableAtItemLevelChecked");
            WindowsHelper.AddDataBinding(radMemoLevel, _pmodel, "Checked", "ApplicableAtMemoLevelChecked");
            WindowsHelper.AddDataBinding(radBoth, _pmodel, "Checked", "ApplicableAtBothChecked");
            WindowsHelper.AddDataBinding(chkExtinct, _pmodel, "Checked", "ExtinctChecked");
            WindowsHelper.AddDataBinding(chkExtinct, _pmodel, "Enabled", "ExtinctEnabled");
            // BlockListVisible shows or hides the whole Not Applicable Items tab.
            WindowsHelper.AddDataBinding(TabDiscount, _pmodel, "TabVisible", "BlockListVisible");
            WindowsHelper.AddDataBinding(chkChangeableAtPOS, _pmodel, "Text", "ChangeableAtPOSCaption");
            WindowsHelper.AddDataBinding(lblFactor, _pmodel, "Text", "FactorCaption");
            WindowsHelper.AddDataBinding(txtMaxDiscAmt, _pmodel, "Text", "MaximumDiscountAmount");
            WindowsHelper.AddDataBinding(txtMinBillValue, _pmodel, "Text", "MinimumBillValue");
            // The single flag ShowMaxDiscountPanel shows or hides both amount boxes and their
            // labels together.
            WindowsHelper.AddDataBinding(txtMaxDiscAmt, _pmodel, "Visible", "ShowMaxDiscountPanel");
            WindowsHelper.AddDataBinding(txtMinBillValue, _pmodel, "Visible", "ShowMaxDiscountPanel");
            WindowsHelper.AddDataBinding(lblMaxDisc, _pmodel, "Visible", "ShowMaxDiscountPanel");
            WindowsHelper.AddDataBinding(lblMinBillValue, _pmodel, "Visible", "ShowMaxDiscountPanel");
            
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
          
        }
        #endregion

        #region Protected methods

        protected override void Register_Actions()
        {

        }

        public override bool IsDirty
        {
            get
            {
                // Dirty state comes straight from the model; the view keeps none of its own.
                return _pmodel.IsDirty;
            }
        }

        protected override void Register_Regions()
        {

        }

        protected override void Unregister_Regions()
        {
        }

        #endregion

        #region ViewPart Host healper handling

        protected override void ViewPart_Showing()
        {
            // With no action nothing is loaded.
            if (_action != null)
            {
                switch (_action.Action)
                {
                    // Add and Modify take the same path: ActionData must be a FilterCriteria or
                    // the cast throws; other actions load nothing.
                    case UserActions.Add:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    case UserActions.Modify:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }
        #endregion

        #region ViewPart Host healper handling

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel button, so it also removes the view from its host
            // region.
            if (e.KeyCode == Keys.Escape)
                this.btnCancel.PerformClick();
        }
        #endregion

        #region Control Event Handler
        /// <summary>
        /// Closes the view.
        /// </summary>
        /// <param name=
        /// "sender"></param>
        /// <param name="e"></param>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an Add removes the view; any other action leaves it open.
                if (_action.Action == UserActions.Add)
                   this.HostRegion.RemoveView(this.RegisteredName);
            }
            catch (Exception ex)
            {
                // The exception goes to the WinFormUIPolicy handling policy and is rethrown only
                // when that policy returns true.
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
        }
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }
        #endregion
    }
}
