/*
 * Keeps the state of a card type selection screen: a code and a name that the view can both set
 * and read, plus a binding source offered as the list to pick from. The constructor resolves the
 * invoice, task and terminal services from the shared Unity container, sets the caption, then runs
 * the bind hook. Disposal runs the unbind hook before the base cleanup.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Types;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.UI.Presentation;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class CardTypeSelectionPresentation : PresentationModelBase
    {
        #region Fields
        private IInvoice _invoice;
        private IXLEDEX.POS.Task.Business.ITask _task;        
        private IXLEDEX.POS.Terminal.Business.ICurrentTerminal _terminal;
        private int _cardTypeCode;
        private string _cardTypeName;
        private BindingSource _cardTypeBindingSource;
        #endregion
        public CardTypeSelectionPresentation()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Task.Business.ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Terminal.Business.ICurrentTerminal>();
            this.DisplayName = "Select Card Type";
            
            // Called last so the resolved services are in place before any binding work runs.
            this.BindToDomainModels();
        }
        #region DropDown Focus

        protected override void OnDispose()
        {
            this.UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Plain stored values that raise no change notification, so a bound view is not told when
        /// code changes them.
        /// </summary>
        public int CardTypeCode
        {
            get { return _cardTypeCode; }
            set { _cardTypeCode = value; }
        }
        public string CardTypeName
        {
            get { return _cardTypeName; }
            set { _cardTypeName = value; }
        }

        public BindingSource CardTypeList
        {
            get
            {
                return _cardTypeBindingSource;
            }
        }
        #endregion
        protected override void BindToDomainModels()
        {
         
        }

        protected override void UnbindFromDomainModels()
        { 
        }

        #region Private Routines
        #endregion
    }
}
