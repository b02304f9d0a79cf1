/*
 * Hosts the editing screen for one stock point transfer document and hands every command to a
 * StockPointTransferPresentation model. The constructor only subscribes to the model's
 * DataBindingChanged event. ViewPart_Showing then asks the model for a new or an existing
 * document, and each DataBindingChanged rebuilds all control bindings through SetDataBinding.
 * Button handlers call one model method each and send any exception through the "WinFormUIPolicy"
 * exception policy. Closing detaches, clears and disposes the model, so the view holds no model
 * after that.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using C1.Win.C1Input;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using IXLEDEX.StockPointTransfer.UI.Presentation;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace IXLEDEX.StockPointTransfer.UI
{
    public partial class StockPointTransferUI : ViewPart
    {
        #region Private Members
        #region Controls

        #endregion
        #region Fields
        /// <summary>
        /// Presentation model this view owns: it supplies all bound data and commands, and
        /// UnbindFromPresentationModel disposes it and sets it to null when the view closes.
        /// </summary>
        StockPointTransferPresentation _pmodel;
        /// <summary>
        /// Requested action: it picks the initial focus, what ViewPart_Showing loads, and whether
        /// OK closes the view after saving.
        /// </summary>
        UserAction _action;
        
        bool _loaded;
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// Controls stay unbound until the model raises DataBindingChanged, which in turn follows
        /// the New or Get call made in ViewPart_Showing.
        /// </summary>
        public StockPointTransferUI(StockPointTransferPresentation pmodel, UserAction action)
        {
            // Must run first, because InitialFocus below refers to controls this call creates.
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;

            BindToPresentationModel();

            // A new document starts at the numbering scheme button; edit and delete start at the
            // document date.
            if (action.Action == VeldeBex.UserActions.AddNew)
                this.InitialFocus = btnSelectNumberingScheme;
            else
                this.InitialFocus = dtpDocDate;
        }
        #endregion


        #region Methods
        
        void BindToPresentationModel()
        {
            // With no model there is nothing to listen to, and the view stays unbound.
            if (_pmodel == null)
                return;

            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            // The handler is detached before the model is disposed, so the view stops reacting to
            // it first.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            // Bindings are cleared so no control keeps reading from the model once it is disposed.
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        void SetDataBinding()
        {
            // This runs on every DataBindingChanged. Clearing first matters because Windows Forms
            // throws when a second binding is added for a property that is already bound.
            WindowsHelper.ClearDataBinding(this);

            WindowsHelper.AddDataBinding(this.txtId, _pmodel, "Text", "StockPointTransferId");
            WindowsHelper.AddDataBinding(this.txtDocNo, _pmodel, "Text", "DocNo");
            // The format is set before the binding so the date shows in the application's short
            // date format, which fits the CustomFormat type set in the designer.
            this.dtpDocDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(this.dtpDocDate, _pmodel, "Value", "DocDate", true);
            WindowsHelper.AddDataBinding(this.txtStatus, _pmodel, "Text", "StatusDisplay");
            WindowsHelper.AddDataBinding(this.txtRemarks, _pmodel, "Text", "Remarks");

            // Dotted member paths read the name through the nested stock point objects on the
            // model.
            WindowsHelper.AddDataBinding(this.txtTranferFrom, _pmodel, "Text", "STFFromStockPoint.StockPointName");
            WindowsHelper.AddDataBinding(this.txtTransferTo, _pmodel, "Text", "STFToStockPoint.StockPointName");

            // The grid binds straight to the item collection, with an empty data member.
            flexItem.SetDataBinding(_pmodel.STFItems, "");

            // SaveEnabled drives OK, the item buttons, both stock point pickers and the date.
            // Remarks, Post and Cancel are not tied to it here.
            WindowsHelper.AddDataBinding(this.btnOK, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnScanItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSelectItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSearchItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnRemoveItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnRemoveAllItems, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnTransferFrom, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnTransferTo, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.dtpDocDate, _pmodel, "Enabled", "SaveEnabled");

            // The scheme picker follows its own flag, separate from SaveEnabled.
            WindowsHelper.AddDataBinding(this.btnSelectNumberingScheme, _pmodel, "Enabled", "DocNumberingLookupEnabled");
            
            
            // The view's own DisplayName follows the model's DisplayName.
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            // Dirty state comes only from the model.
            get { return _pmodel.IsDirty; }
        }
        #endregion

        #region Event Handler
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }
        protected override void ViewPart_Showing()
        {
            // A null action loads nothing, and neither does any action other than the three
            // handled below.
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case VeldeBex.UserActions.AddNew:
                        _pmodel.New();
                        break;
                    case VeldeBex.UserActions.Edit:
                        // Edit and Delete load the same way: ActionData is cast to FilterCriteria,
                        // and the cast throws if it holds another type.
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    case VeldeBex.UserActions.Delete:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                }
            }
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
        /// Escape goes through PerformClick, so it takes the same path as clicking Cancel.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel.PerformClick();
                    break;
                default:
                    break;
            }
        }
        #endregion

        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            // The model has swapped its data, so every binding is rebuilt.
            SetDataBinding();
        }

        private void btnSelectNumberingScheme_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupDocScheme();
            }
            catch (Exception ex)
            {
                // The policy decides whether to rethrow. The bare throw keeps the original stack
                // trace; each handler below uses the same pattern.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnTransferFrom_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupTransferFromStockPoint();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnTransferTo_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupTransferToPoint();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // If Save throws, the tab switch, the focus change and the closing below are all
                // skipped.
                _pmodel.Save();
                // After a save the first tab is selected again and the date gets focus.
                tabctlSTF.SelectedTab = tabctlSTF.TabPages[0];
                dtpDocDate.Focus();

                // Only Edit closes the view after saving; AddNew leaves it open.
                if (_action.Action == UserActions.Edit)
                    HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the view without calling the model; any unsaved changes are left to the host
            // region.
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnPostInventory_Click(object sender, EventArgs e)
        {
            try
            {
                // Posting goes through the model alone; this button has no binding to SaveEnabled.
                _pmodel.Post(false);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnScanItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The model adds the scanned items; the grid follows through its binding to
                // STFItems.
                _pmodel.ShowItemScanUI();

                // If the grid has data rows but no current row (Row is -1), the first data row
                // becomes current. With one fixed header row and two items, Rows.Count is 3 > 1,
                // so Row becomes 1.
                if (flexItem.Rows.Count > flexItem.Rows.Fixed && flexItem.Row == -1)
                    flexItem.Row = flexItem.Rows.Fixed;
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnSelectItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowItemSelectionUI();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnRemoveItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Which item is removed is decided by the model, not by this handler.
                _pmodel.RemoveItem();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnRemoveAllItems_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole item list is cleared through the model; the grid reflects it through
                // its binding.
                _pmodel.RemoveAllItems();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnSearchItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs the model's search by item name, which is what the button caption offers.
                _pmodel.SearchItem();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
    }
}
