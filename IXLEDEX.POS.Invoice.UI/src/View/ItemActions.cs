/*
 * Shows a panel of item actions for the POS invoice screen whose buttons forward to the Invoice UI
 * object passed in. The constructor wires the panel to an InvoicePresentation and to the invoice
 * resolved from Unity. The bindings that enable three of the buttons are rebuilt when the view is
 * shown, when the model raises DataBindingChanged, and when the invoice reports a user switch.
 * Closing removes those handlers and disposes the presentation model, and Escape and function keys
 * forwarded from the parent are passed on to the Invoice UI.
 */
using System;
using System.Windows.Forms;

using VeldeBex;

using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.UI.Presentation;
using VeldeBex.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using Microsoft.Practices.Unity;

namespace IXLEDEX.POS.Invoice.UI
{
    public partial class ItemActions : ViewPart
    {
        /// <summary>
        /// Owned by this view: UnbindFromPresentationModel disposes it and sets it to null when the
        /// view closes.
        /// </summary>
        private InvoicePresentation _pmodel;
        private Invoice _invoiceUI = null;

        IXLEDEX.POS.Invoice.Business.IInvoice _invoice = null;

        /// <summary>
        /// Binding runs after InitializeComponent and after _invoice is resolved, because it
        /// subscribes to events on both the model and the invoice.
        /// </summary>
        public ItemActions(InvoicePresentation pmodel, Invoice invoiceUI)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _invoiceUI = invoiceUI;
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            BindToPresentationModel();
        }
        #region Bind/Unbind/SetBinding
        /// <summary>
        /// With a null model nothing is subscribed, not even UserSwitched.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null)
                return;

            _invoice.UserSwitched += new UserSwitchedEventHandler(_invoice_UserSwitched);

            _pmodel.DataBindingChanged += this._pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            // A new delegate instance still removes the earlier subscription, because delegates
            // compare equal by target and method.
            _invoice.UserSwitched -= new UserSwitchedEventHandler(_invoice_UserSwitched);

            _pmodel.DataBindingChanged -= this._pmodel_DataBindingChanged;
            // Bindings are cleared before the model is disposed and released.
            this.ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first keeps repeated calls from adding a second binding to the same
            // property, which Windows Forms rejects; only three buttons' Enabled state and the
            // view's DisplayName are bound.
            this.ClearDataBinding();
            this.btnItemSearchByName.DataBindings.Add("Enabled", _pmodel, "ItemListSearchEnabled");
            this.btnAssignSalesPerson.DataBindings.Add("Enabled", _pmodel, "AssignSalesPersonEnabled");
            this.btnDownLoadItem.DataBindings.Add("Enabled", _pmodel, "ItemServiceEnabled");
            
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");            
        }

        #endregion

        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
            }
            catch (Exception ex)
            {
                // The exception is rethrown only when handling under WinFormUIPolicy returns true;
                // otherwise it is swallowed.
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        #region Add/Remove Regions and Actions handler

        protected override void Register_Regions()
        {
            // empty method, no regions need to be registered at this level.
        }

        protected override void Unregister_Regions()
        {
            // empty method, no regions need to be unregistered at this level.
        }

        protected override void Register_Actions()
        {
            //do nothig
        }

        #endregion

        #region KeyboarProessing
        /// <summary>
        /// Escape calls HandleEscapeKeyPress and then also HandleFunctionKeyPress with Escape; F2
        /// to F9 go only to HandleFunctionKeyPress, and other keys are ignored.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Catchs the escape key and calls the clearing of the invoice delegate
            // in the calling class
            if (e.KeyCode == Keys.Escape)
                _invoiceUI.HandleEscapeKeyPress();

            // We respond to feature keys that are visible on the RBA screen
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.F3 || e.KeyCode == Keys.F4 || e.KeyCode == Keys.F5
                || e.KeyCode == Keys.F6 || e.KeyCode == Keys.F7 || e.KeyCode == Keys.F8 || e.KeyCode == Keys.F9
                || e.KeyCode == Keys.Escape)
            {
                _invoiceUI.HandleFunctionKeyPress(e.KeyCode);
            }
        }
        #endregion
        #region Event Subscribers and Handlers
        /// <summary>
        /// Every model refresh rebuilds all the bindings through SetDataBinding.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
        {
            this.SetDataBinding();
        }
        #endregion
        #region Button Handlers
        /// <summary>
        /// Each button handler only forwards to the matching method on the Invoice UI object; the
        /// view keeps no state of its own for these actions.
        /// </summary>
        private void btnItemSalesPerson_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowSalesPersonListForItem();
        }
        private void btnItemAddComment_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowItemComment();
        }
        #endregion

        private void btnItemSearchByName_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowItemList();
        }

        private void btnClearSalesPerson_Click(object sender, EventArgs e)
        {
            _invoiceUI.ClearSalesPersonFromItem();
        }

        /// <summary>
        /// A user switch on the invoice rebuilds the bindings the same way a model refresh does.
        /// </summary>
        void _invoice_UserSwitched(object sender, UserSwitchedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnDownLoadItem_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowItemDownLoad();

        }
    }
}
