/*
 * Exposes the current terminal's details as read-only properties for binding, each read straight
 * from the ICurrentTerminal resolved from the Unity container. BindToDomainModels, called from the
 * constructor, subscribes to the terminal's PropertyChanged and forwards each change under the
 * same property name so bound views refresh. It also loads the last bill number at startup.
 * OnDispose removes the subscription.
 */
using System;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.UI.WinForm;
using VeldeBex.Core;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Security.Business;


namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class TerminalDetailPresentation : PresentationModelBase
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        #region Constructors
        /// <summary>
        /// The terminal must be resolved before BindToDomainModels, which dereferences it.
        /// </summary>
        public TerminalDetailPresentation()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Terminal Details";
            BindToDomainModels();
        }

        #endregion
        #region Overriden methods
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Public Properties

        public int TerminalId
        {
            get { return _terminal.TerminalId; }
        }

        public string TerminalName
        {
            get { return _terminal.TerminalName; }
        }

        public string Initial
        {
            get { return _terminal.Initial; }
        }

        public bool IsActive
        {
            get { return _terminal.IsActive; }
        }

        public DateTime LoginDate
        {
            get { return _terminal.LoginDate; }
        }

        public POSSessionInfo CurrentSession
        {
            get { return _terminal.CurrentSession; }
        }

        public POSSessionInfo LastSession
        {
            get { return _terminal.LastSession; }
        }

        public StockPointInfo TerminalStockPoint
        {
            get { return _terminal.StockPoint; }
        }

        public string CashierName
        {
            get { return _terminal.CashierName; }
        }

        public string LastBillNo
        {
            get { return _terminal.LastBillNo; }
        }        
        #endregion

        #region Protected overriden methods
        protected override void BindToDomainModels()
        {
            ((IBusinessObject)_terminal).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_terminal_PropertyChanged);
            // The handler is attached before this call, so any PropertyChanged the call raises is
            // forwarded; it runs each time this model is constructed.
            _terminal.SetLastBillNoInCurrentTerminalOnStartup();
             base.OnDataBindingChanged();
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates are equal when they wrap the
        /// same method on the same target.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            ((IBusinessObject)_terminal).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_terminal_PropertyChanged);
        }
        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Updates presentation model whenver _currentTerminal model is updated
        /// </summary>
        private void _terminal_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The name is forwarded unchanged, so a view refreshes only those properties here
            // whose names match the terminal's.
            OnPropertyChanged(e.PropertyName);
        }		
        #endregion
    }
}
