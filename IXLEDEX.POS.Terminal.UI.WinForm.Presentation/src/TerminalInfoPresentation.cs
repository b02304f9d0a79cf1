/*
 * Exposes the current terminal's details as read-only properties for a WinForms view. Each getter
 * reads from the ICurrentTerminal service, which is resolved through the Unity container at
 * construction. The constructor resolves its services, sets the display name, hooks its own
 * PropertyChanged event and then calls BindToDomainModels. OnDispose mirrors this by unbinding
 * before the base disposal.
 */
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using Microsoft.Practices.Unity;
using System;
using System.ComponentModel;

namespace IXLEDEX.POS.Terminal.UI.WinForm.Presentation
{
    public partial class TerminalInfoPresentation : PresentationModelBase
    {
        public TerminalInfoPresentation()
        {
            // Services come from the shared Unity container instance, so this model gets whatever
            // registrations are active when it is constructed.
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Terminal Info";

            PropertyChanged += new PropertyChangedEventHandler(ItemSearchPresentation_PropertyChanged);
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Pairs with the BindToDomainModels call made in the constructor.
            UnbindFromDomainModels();

            //must be last
            base.OnDispose();
        }

        public int TerminalId
        {
            // Nothing is cached here, so each read returns the terminal's value at that moment,
            // and this class raises no change notification when it changes.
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

        private void ItemSearchPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
