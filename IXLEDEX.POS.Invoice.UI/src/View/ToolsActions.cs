/*
 * Task-pad view with Calculator and on-screen-keyboard buttons. Their Enabled state and the view's
 * DisplayName are bound to an InvoicePresentation. Bindings are rebuilt when the view is showing
 * and on each DataBindingChanged from the model. Key presses are forwarded to the owning Invoice
 * view. Closing unhooks the model, clears bindings, disposes the model and unregisters the
 * KeyBoardShown publisher.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Input;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    public partial class ToolsActions : ViewPart
    {
        /// <summary>
        /// Registered with the broker as publisher "KeyBoardShown" in the constructor and
        /// unregistered on closing.
        /// </summary>
        public event EventHandler<GlobalEventArgs> KeyBoardShown;
        private void OnKeyBoardShown(object sender, GlobalEventArgs e)
        {
            if (KeyBoardShown != null)
                KeyBoardShown(sender, e);
        }

        /// <summary>
        /// Owned by this view: disposed and set to null when the view closes.
        /// </summary>
        InvoicePresentation _pmodel = null;
        Invoice _invoiceUI;

        public ToolsActions(InvoicePresentation pmodel, Invoice invoiceUI)
        {
            InitializeComponent();

            _pmodel = pmodel;
            _invoiceUI = invoiceUI;

            // Only subscribes to model changes here; the control bindings are created later, when
            // the view is showing.
            BindToPresentationModel();

            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("KeyBoardShown", this, "KeyBoardShown");
        }
        #region Binding

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // Removal works with a new delegate because delegates with the same target and method
            // compare equal.
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);

            _pmodel.Dispose();
            _pmodel = null;

            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("KeyBoardShown", this, "KeyBoardShown");
        }

        private void SetDataBinding()
        {
            // Clearing first is needed because adding a second binding for the same control
            // property throws in WinForms.
            WindowsHelper.ClearDataBinding(this);

            btnToolsCalculator.DataBindings.Add("Enabled", _pmodel, "CalculatorEnabled");
            btnOnScreenKeyBoard.DataBindings.Add("Enabled", _pmodel, "OnScreenKeyBoardEnabled");

            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty { get { return _pmodel.IsDirty; } }

        #endregion

        #region Event Handlers

        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
            }
            catch (System.Exception e)
            {
                // The "WinFormUIPolicy" policy decides. When it returns true, the bare throw
                // rethrows the original exception with its stack; otherwise the view stays up
                // without its bindings.
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(e, "WinFormUIPolicy");

                if (rethrow) throw;
            }
        }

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

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape reaches HandleEscapeKeyPress and then, through the list below,
            // HandleFunctionKeyPress. F2 to F9 go only to HandleFunctionKeyPress, and other keys
            // are ignored.
            if (e.KeyCode == Keys.Escape) _invoiceUI.HandleEscapeKeyPress();

            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.F3 || e.KeyCode == Keys.F4 || e.KeyCode == Keys.F5
                || e.KeyCode == Keys.F6 || e.KeyCode == Keys.F7 || e.KeyCode == Keys.F8 || e.KeyCode == Keys.F9
                || e.KeyCode == Keys.Escape)
            {
                _invoiceUI.HandleFunctionKeyPress(e.KeyCode);
            }
        }

        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
        {
            // Rebuilds every binding, because SetDataBinding clears the old ones first.
            SetDataBinding();
        }

        #endregion

        private void btnOnScreenKeyBoard_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowKeyBoardUI();
        }

        private void btnToolsCalculator_Click(object sender, EventArgs e)
        {
        }
    }
}
