/*
 * Shows three customer action buttons; their Enabled states are bound to the invoice presentation
 * model, and their clicks are handed to the owning Invoice view. Bindings are built when the view
 * is shown and rebuilt whenever the model reports a binding change or the invoice reports a user
 * switch. Closing the view detaches these handlers, clears the bindings and disposes the
 * presentation model, so the model's life ends with this view. Function keys and Escape pressed in
 * the parent are forwarded to the Invoice view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Invoice.Business;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI
{
    public partial class CustomerActions : ViewPart
    {
        /// <summary>
        /// Held from construction on; UnbindFromPresentationModel disposes it and sets it to null.
        /// </summary>
        InvoicePresentation _pmodel = null;
        Invoice _invoiceUI = null;
        IInvoice _invoice = null;
        public CustomerActions(InvoicePresentation pmodel, Invoice invoiceUI)
        {
            InitializeComponent();            
            _pmodel = pmodel;
            _invoiceUI = invoiceUI;
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            // With a null model no handlers are attached, and closing the view does nothing.
            if (_pmodel == null)
                return;
            _invoice.UserSwitched += new UserSwitchedEventHandler(_invoice_UserSwitched);
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;
            _invoice.UserSwitched -= new UserSwitchedEventHandler(_invoice_UserSwitched);
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            // The model passed to the constructor is disposed here, so a caller must not use it
            // after this view closes.
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first lets this run on show, on binding change and on user switch without
            // binding the same property twice, which WinForms rejects with an exception.
            WindowsHelper.ClearDataBinding(this);

            WindowsHelper.AddDataBinding(btnCustomerSearchByName, _pmodel, "Enabled", "AssignCustomerEnabled");
            WindowsHelper.AddDataBinding(btnCreateCustomer, _pmodel, "Enabled", "NewCustomerEnabled");
            // Clear Customer shares AssignCustomerEnabled with Search Customer, so the two are
            // enabled and disabled together.
            WindowsHelper.AddDataBinding(btnClearCustomer, _pmodel, "Enabled", "AssignCustomerEnabled");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #region ViewPart overridden members

        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
            }
            catch (Exception ex)
            {
                // The exception policy decides the outcome. A true result rethrows the original
                // exception; false swallows it, and the view may show without its bindings.
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }


        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }
        #endregion


        protected override void Register_Regions()
        {
            //no regions in this view
            return;
        }

        protected override void Unregister_Regions()
        {
            //no regions in this view
            return;
        }

        protected override void Register_Actions()
        {
            //no custom actions in this view
            return;
        }


        /// <summary>
        /// The actionn Buttons are not part of the tab order. Yet they cannot treat "escape" as critical key.
        /// The Invoice UI therefore passes escape key to these controls to perform any escape functionality. Typically
        /// this would be a cancel in the same view. If there is residual UI clean up it can be performed in the cancel
        /// event handler methods in each one of the action button controls
        /// </summary>
        /// <param name="e"></param>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape runs HandleEscapeKeyPress first. Because Escape is also in the list below,
            // HandleFunctionKeyPress then runs for it as well.
            if (e.KeyCode == Keys.Escape)
                _invoiceUI.HandleEscapeKeyPress();

            if ((e.KeyCode == Keys.F2) || (e.KeyCode == Keys.F3) || (e.KeyCode == Keys.F4) || (e.KeyCode == Keys.F5) || (e.KeyCode == Keys.F6) || (e.KeyCode == Keys.F7) || (e.KeyCode == Keys.F8) || (e.KeyCode == Keys.F9) || (e.KeyCode == Keys.Escape))
            {
                _invoiceUI.HandleFunctionKeyPress(e.KeyCode);
            }
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }       


        private void btnCustomerSearchByName_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowCustomerSearchUI();
        }

        private void btnCreateCustomer_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowCustomer();
        }

        private void btnClearCustomer_Click(object sender, EventArgs e)
        {
            _invoiceUI.RemoveCustomerFromInvoice();
        }

        /// <summary>
        /// Rebinding after a user switch makes the buttons re-read the model's enabled properties.
        /// </summary>
        private void _invoice_UserSwitched(object sender, UserSwitchedEventArgs e)
        {
            SetDataBinding();
        }
    }
}
