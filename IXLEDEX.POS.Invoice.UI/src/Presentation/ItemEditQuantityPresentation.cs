/*
 * Holds the quantity and barcode of one invoice line while it is being edited. Construction
 * resolves the services, subscribes to "ItemSelectionChanged" and loads the line. The quantity is
 * shown as its magnitude, and a negative stored quantity is recorded as a return. EditQty checks
 * that the line is still in the invoice's items and shows a resource error message if it is not;
 * otherwise it passes the entered quantity and the ignoreStock flag to the invoice. OnDispose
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
    public class ItemEditQuantityPresentation : PresentationModelBase
    {
        #region Fields

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private int _selectedItemSerial;
        private decimal _itemQty;
        private string _barCode;
        /// <summary>
        /// True when the loaded row's Qty is below zero. Only BindToDomainModels sets it; the
        /// selection handler leaves it unchanged.
        /// </summary>
        private bool _isReturn;

        #endregion

        #region Constructor

        public ItemEditQuantityPresentation(int itemSerial)
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            // Paired with UnregisterSubscriber in OnDispose, so the broker stops calling this
            // instance after disposal.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            _selectedItemSerial = itemSerial;
            DisplayName = "Tasks";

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

        /// <summary>
        /// Magnitude that the user edits; for example, a stored Qty of -2 appears here as 2.
        /// </summary>
        public decimal ItemQuantity
        {
            get { return _itemQty; }
            set { _itemQty = value; }
        }

        public string BarCode { get { return _barCode; } }

        #endregion

        #region Methods

        /// <summary>
        /// Looks up the row for the current serial again. If the row is missing, the method shows
        /// the "Invoice_ItemNotAdded" message and returns without calling UpdateItemQuantity.
        /// ignoreStock is passed through unchanged.
        /// </summary>
        public void EditQty(bool ignoreStock)
        {            
            POSBillItemCollection.POSBillItem[] resultrows = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
            if (resultrows.Length == 0)
            {
                string str = string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded"));
                WindowsHelper.ShowMessage(str, MessageBoxIcon.Error);
                return;
            }

            _invoice.UpdateItemQuantity(_selectedItemSerial, _itemQty, ignoreStock);
        }

        protected override void BindToDomainModels()
        {
            POSBillItemCollection.POSBillItem[] resultrows = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
            if (resultrows.Length == 0)
                return;

            // Splits off the sign. For example, Qty -3 gives _isReturn true and _itemQty 3; Qty 0
            // counts as not a return. No binding change is raised here.
            _isReturn = (resultrows[0].Qty < 0);
            _itemQty = System.Math.Abs(resultrows[0].Qty);
            _barCode = resultrows[0].BarCode;
        }

        protected override void UnbindFromDomainModels()
        {
        }

        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // Switches to the newly selected serial, then refreshes the quantity and barcode and
            // signals the view. If no row matches, the old quantity and barcode stay while the
            // serial has already changed.
            _selectedItemSerial = int.Parse(e.EventData.ToString());
            POSBillItemCollection.POSBillItem[] resultrows = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
            if (resultrows.Length == 0)
                return;
            _itemQty = System.Math.Abs(resultrows[0].Qty);
            _barCode = resultrows[0].BarCode;
            OnDataBindingChanged();
        }

        #endregion
    }
}
