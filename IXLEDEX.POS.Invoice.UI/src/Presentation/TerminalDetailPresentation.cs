/*
 * Exposes the current terminal's details to a view as read-only properties, each read directly
 * from the ICurrentTerminal resolved at construction. Binding subscribes to the terminal's
 * PropertyChanged and re-raises each change under the same name. It then asks the terminal to set
 * its last bill for startup and signals a data-binding change. OnDispose unsubscribes.
 */
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using System;

using Microsoft.Practices.Unity;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class TerminalDetailPresentation : PresentationModelBase
    {
        #region Fields

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        #endregion

        #region Constructor

        public TerminalDetailPresentation()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            DisplayName = "Terminal Details";

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Values are read on each access rather than cached, so every read reflects the terminal's
        /// present state.
        /// </summary>
        public int TerminalId { get { return _terminal.TerminalId; } }

        public string TerminalName { get { return _terminal.TerminalName; } }

        public string Initial { get { return _terminal.Initial; } }

        public bool IsActive { get { return _terminal.IsActive; } }

        public DateTime LoginDate { get { return _terminal.LoginDate; } }

        public POSSessionInfo CurrentSession { get { return _terminal.CurrentSession; } }

        public POSSessionInfo LastSession { get { return _terminal.LastSession; } }

        public StockPointInfo TerminalStockPoint { get { return _terminal.StockPoint; } }

        public string CashierName { get { return _terminal.CashierName; } }

        public string LastBillNo { get { return _terminal.LastBillNo; } }

        #endregion

        #region Methods

        protected override void BindToDomainModels()
        {
            // Subscribing before SetLastBillInCurrentTerminalOnStartup means that any
            // PropertyChanged raised during that call is already forwarded to the view.
            _terminal.PropertyChanged += _terminal_PropertyChanged;
            _terminal.SetLastBillInCurrentTerminalOnStartup();
            OnDataBindingChanged();
        }

        protected override void UnbindFromDomainModels()
        {
            // Detaches the handler added in BindToDomainModels. Otherwise the terminal's event
            // would keep a reference to this instance through the delegate.
            _terminal.PropertyChanged -= _terminal_PropertyChanged;
        }

        private void _terminal_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Forwards the name unchanged; for example, a change to "LastBillNo" reaches the view
            // as "LastBillNo", the name of the wrapper property.
            OnPropertyChanged(e.PropertyName);
        }



        #endregion
    }
}
