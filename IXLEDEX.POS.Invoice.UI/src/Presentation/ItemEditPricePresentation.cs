/*
 * Holds the price of one invoice line while it is being edited. The constructor resolves the
 * invoice, task and terminal services from the Unity container, stores the line's serial number,
 * subscribes to "ItemSelectionChanged" and loads the line's RSP into the working price. The view
 * changes ItemPrice, and EditPrice then writes that value back through the invoice. OnDispose
 * removes the subscription.
 */
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

using Microsoft.Practices.Unity;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class ItemEditPricePresentation : PresentationModelBase
    {
        #region Fields

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        /// <summary>
        /// Serial number of the invoice line being edited. The constructor sets it and each
        /// selection event replaces it; it drives both the row lookup and the update.
        /// </summary>
        private int _selectedItemSerial;
        /// <summary>
        /// Working price, loaded from the row's RSP and changed through ItemPrice before EditPrice
        /// sends it.
        /// </summary>
        private decimal _itemPrice;

        #endregion

        #region Constructor

        public ItemEditPricePresentation(int itemSerial)
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            _selectedItemSerial = itemSerial;
            DisplayName = "Tasks";
            // Paired with UnregisterSubscriber in OnDispose, so the broker stops calling this
            // instance after disposal.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Properties

        public decimal ItemPrice
        {
            get { return _itemPrice; }
            set { _itemPrice = value; }
        }

        #endregion

        #region Methods

     
        /// <summary>
        /// Sends the current _itemPrice for _selectedItemSerial without looking up the row first,
        /// so whether the line exists is left to UpdateItemPrice.
        /// </summary>
        public void EditPrice()
        {
            _invoice.UpdateItemPrice(_selectedItemSerial, _itemPrice);
        }

        protected override void BindToDomainModels()
        {
           
            // The serial is joined into a filter string such as "SerialNo = 3". When no row
            // matches, the method returns early: the previous price stays and no binding change is
            // raised.
            POSBillItemCollection.POSBillItem[] resultrows = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
            if (resultrows.Length == 0)
                return;
            _itemPrice = resultrows[0].RSP;
            OnDataBindingChanged();
        }

        protected override void UnbindFromDomainModels()
        {
        }

        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // int.Parse throws if the event data's text is not an integer. The serial is replaced
            // before the lookup, so when no row matches, EditPrice then targets the new serial
            // with the price already held.
            _selectedItemSerial = int.Parse(e.EventData.ToString());
            POSBillItemCollection.POSBillItem[] resultrows = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
            if (resultrows.Length == 0)
                return;
            _itemPrice = resultrows[0].RSP;
            OnDataBindingChanged();
        }

        #endregion
    }
}
