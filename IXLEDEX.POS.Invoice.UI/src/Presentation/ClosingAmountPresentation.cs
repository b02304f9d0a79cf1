/*
 * Holds the closing cash amount for the terminal's current session so a form can show and edit it.
 * The constructor resolves the invoice, task and terminal services from the Unity container and
 * then binds. Binding copies the session's ClosingAmount into a local field. Edits through
 * ClosingAmt stay local until SetClosingAmt hands the value to the terminal.
 */
using System.Windows.Forms;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;

using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class ClosingAmountPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Private field

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        /// <summary>
        /// Nullable, so an unset closing amount can be shown and passed on as null rather than as
        /// zero.
        /// </summary>
        private decimal? _closingAmt;
        #endregion Private field

        #region Constructor

        public ClosingAmountPresentation()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Closing Amount";

            BindToDomainModels();
        }

        #endregion Constructor

        #region DisposeManaged

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion DisposeManaged

        #region Properties

        public decimal? ClosingAmt
        {
            get { return _closingAmt; }
            set { _closingAmt = value; }
        }

        #endregion Properties

        #region Method
        /// <summary>
        /// Passes the edited amount, null included, to the terminal; until this is called the
        /// session keeps its earlier value.
        /// </summary>
        public void SetClosingAmt()
        {
            _terminal.SetClosingAmt(_closingAmt);
        }

        #endregion

        #region Domain Model Dependent Properties


        #endregion Domain Model Dependent Properties

        #region Methods External Events Handler

        protected override void BindToDomainModels()
        {
            _closingAmt = _terminal.CurrentSession.ClosingAmount;
            // Tells bound controls to re-read once the field has been loaded from the session.
            OnDataBindingChanged();
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion Methods External Events Handler

        #region Utility Methods


        #endregion Utility Methods

    }
}
