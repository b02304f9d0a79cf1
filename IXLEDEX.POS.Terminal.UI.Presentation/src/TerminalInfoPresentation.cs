/*
 * Shows the current terminal's details as read-only properties. Each getter reads the
 * ICurrentTerminal resolved from the Unity container at construction on every call, so values are
 * current as of the read and never a snapshot. The constructor resolves the services, sets the
 * display name, hooks its own PropertyChanged and binds to domain models. Disposal unbinds before
 * base disposal.
 */
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex;
using VeldeBex.Core;
using static VeldeBex.Unity;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Task.Business;

namespace IXLEDEX.POS.Terminal.UI.Presentation
{
    public class TerminalInfoPresentation : PresentationModelBase
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        /// <summary>
        /// Each service comes from the shared container instance, so IInvoice, ITask and
        /// ICurrentTerminal must be registered before this model is created.
        /// </summary>
        public TerminalInfoPresentation()
        {
            _invoice = Instance.Resolve<IInvoice>();
            _task = Instance.Resolve<ITask>();
            _terminal = Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Terminal Info";
            this.PropertyChanged += this.ItemSearchPresentation_PropertyChanged;
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Unbinding runs before base.OnDispose, matching the bind step at the end of the
            // constructor.
            UnbindFromDomainModels();

            base.OnDispose();

        }


        public int TerminalId
        {
            get
            {
                return _terminal.TerminalId;
            }
        }

        public string TerminalName
        {
            get
            {
                return _terminal.TerminalName;
            }
        }

        public string Initial
        {
            get
            {
                return _terminal.Initial;
            }
        }

        public bool IsActive
        {
            get
            {
                return _terminal.IsActive;
            }
        }

        public System.DateTime LoginDate
        {
            get
            {
                return _terminal.LoginDate;
            }
        }

        /// <summary>
        /// Both session properties pass the terminal's objects straight through, with no copying or
        /// null handling here.
        /// </summary>
        public POSSessionInfo CurrentSession
        {
            get { return _terminal.CurrentSession; }
        }

        public POSSessionInfo LastSession
        {
            get { return _terminal.LastSession; }
        }

        public StockPointInfo StockPoint
        {
            get { return _terminal.StockPoint; }
        }

        public string CashierName
        {
            get { return _terminal.CashierName; }
        }

        protected override void BindToDomainModels()
        {


        }

        protected override void UnbindFromDomainModels()
        {


        }


        private void ItemSearchPresentation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

        }

    }
}
