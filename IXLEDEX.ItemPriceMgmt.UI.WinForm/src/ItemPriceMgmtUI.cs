/*
 * Hosts the item price screen and passes most user actions to the ItemPriceMgmtPresentation given
 * to the constructor. The constructor only subscribes to the model's DataBindingChanged event.
 * Controls are bound in SetDataBinding when the view is shown, and again whenever the model raises
 * that event: the two grids bind to the model's item and price lists, and the Save button's
 * Enabled follows SaveEnabled. On closing, the view unsubscribes, clears bindings and disposes the
 * model, leaving _pmodel null. Most handlers pass exceptions to the "WinFormUIPolicy" exception
 * policy.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using C1.Win.C1Input;
using NPOS.Types;
using C1.Win.C1FlexGrid;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;
using Common.ItemSelection.UI.WinForm;
using IXLEDEX.ItemPriceMgmt.UI.WinForm.Presentation;


namespace IXLEDEX.ItemPriceMgmt.UI.WinForm
{
    public partial class ItemPriceMgmtUI : ViewPart
    {
        /// <summary>
        /// Set once in the constructor and set to null in UnbindFromPresentationModel; IsDirty and
        /// the click handlers read it without a null check.
        /// </summary>
        private ItemPriceMgmtPresentation _pmodel;

        #region Dispose
        /// <summary>
        /// Only the designer container is disposed here; the presentation model is disposed on
        /// closing, not in this method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Constructor

        /// <summary>
        /// Binding is deferred: only the event subscription happens here, and controls are first
        /// bound in ViewPart_Showing. A null model leaves the view with no subscription.
        /// </summary>
        public ItemPriceMgmtUI(ItemPriceMgmtPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;

            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

      

        /// <summary>
        /// Detaching the handler first stops a late DataBindingChanged from rebinding to a model
        /// about to be disposed; bindings are cleared before Dispose so no control keeps reading
        /// the disposed model.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Clears existing bindings first so that each repeated call, on showing and on every
        /// DataBindingChanged, starts from no bindings.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);

            flxItemList.SetDataBinding(_pmodel.ItemList, "");
            flxItemPrice.SetDataBinding(_pmodel.ItemPriceList, "");
            txtLastN.CustomFormat = "##";
            // Binds the numeric box's Value to LastNPrice; since the designer sets EmptyAsNull, an
            // empty box gives null rather than zero.
            WindowsHelper.AddDataBinding(txtLastN, _pmodel, "Value", "LastNPrice", true);
            WindowsHelper.AddDataBinding(txtItem, _pmodel, "Text", "Barcode");
            WindowsHelper.AddDataBinding(btnSave, _pmodel, "Enabled", "SaveEnabled");
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #endregion Constructor

        #region IsDirty
        /// <summary>
        /// Delegated entirely to the model, so it is only valid while the view is bound.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

        #endregion IsDirty

        #region LifeCycle IViewPart
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        /// <summary>
        /// Bindings are rebuilt each time the view is shown, not once at construction.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            SetDataBinding();
        }

        /// <summary>
        /// Escape goes through btnClose so it takes the same path as clicking Close.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) btnClose.PerformClick();
        }

        #endregion LifeCycle IViewPart

        #region Register Events

        #region ControlLevelEvent

        #region Button Click Event

        /// <summary>
        /// HandleException returns true only when the policy wants the exception rethrown;
        /// otherwise it is handled and swallowed here.
        /// </summary>
        private void btnLastApply_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ApplyAvailableNPricesForBilling();
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex,
                       "WinFormUIPolicy"))
                    throw; 
            }
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            try
            {
                // With no price rows there is nothing to mark, so the model is not called; the
                // unmark handler below uses the same check.
                if (flxItemPrice.Rows.Count == 0) return;
                _pmodel.CheckAllAvailablePricesForBilling();
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex,
                       "WinFormUIPolicy"))
                    throw; 
            }
        }

        private void btnUncheckAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (flxItemPrice.Rows.Count == 0) return;
                _pmodel.UncheckAllAvailablePricesForBilling();
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex,
                       "WinFormUIPolicy"))
                    throw; 
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Save(); ;
                // Focus returns to the lookup button after a successful save; it is skipped if
                // Save throws.
                btnItemLookup.Focus();
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex,
                       "WinFormUIPolicy"))
                    throw;
            }
        }
             
        private void btnSaveClose_Click(object sender, EventArgs e)
        {
            _pmodel.Save();
            HostRegion.RemoveView(RegisteredName);

        }

        /// <summary>
        /// Unlike most handlers here, this call and the next have no exception policy, so model
        /// errors propagate to the caller.
        /// </summary>
        private void btnAllPriceAvailable_Click(object sender, EventArgs e)
        {
            _pmodel.AllowAvailablePricesForBilling();
        }

        private void btnRemoveAllPrice_Click(object sender, EventArgs e)
        {
            _pmodel.DisAllowAvailablePricesForBilling();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        private void btnItemLookup_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupItems();
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex,
                       "WinFormUIPolicy"))
                    throw;
            }
        }
        /// <summary>
        /// Wired to the menu strip's Click rather than to its single item, so a click on the strip
        /// calls RemoveItem; Close then hides the menu.
        /// </summary>
        private void cntxtRemoveItem_Click(object sender, EventArgs e)
        {           
            _pmodel.RemoveItem();
            cntxtRemoveItem.Close();
        }

        #endregion Button Click Event

        #region OtherChangeEvents

       
        /// <summary>
        /// Rebuilds every binding whenever the model reports that its bound data changed.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #endregion OtherChangeEvents

        #endregion ControlLevelEvent
               
        #region ContronUsageLevelEvents
        private void btnSelectItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowItemSelectionUI();
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex,
                       "WinFormUIPolicy"))
                    throw;
            }
        }

        private void txtItem_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Enter loads the typed text; the box is cleared afterwards, but if LoadItem
                // throws the text remains because the assignment is skipped.
                if (e.KeyCode == Keys.Return)
                {
                    _pmodel.LoadItem(txtItem.Text);
                    txtItem.Text = "";
                }
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex,
                       "WinFormUIPolicy"))
                    throw;
            }
        }

        #endregion ContronUsageLevelEvents

        #endregion Register Events
    }
}
