/*
 * Holds the quantity and barcode of one bill line for a quantity-edit view and writes an edited
 * quantity back to the invoice. The constructor resolves the services, subscribes to
 * ItemSelectionChanged and loads the line for the given serial through BindToDomainModels. When a
 * selection-changed event arrives, the line is reloaded for the new serial and a data-binding
 * change is raised. EditQty forwards the held quantity to the invoice.
 */
using System;
using System.Text;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.Business;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
  public class ItemEditQuantityPresentation : PresentationModelBase
  {
    private IInvoice _invoice;
    private ITask _task;
    private ICurrentTerminal _terminal;
    private int _selectedItemSerial;
    private decimal _itemQty;
    private string _barCode;

    //not using
    private bool _isReturn;

    public ItemEditQuantityPresentation(int itemSerial)
    {
      this._invoice = Unity.Instance.Resolve<IInvoice>();
      this._task = Unity.Instance.Resolve<ITask>();
      this._terminal = Unity.Instance.Resolve<ICurrentTerminal>();

      // OnDispose removes this subscription with a new delegate over the same method, which
      // compares equal to the original delegate.
      ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged",
                                                        new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));

      this._selectedItemSerial = itemSerial;
      this.DisplayName = "Tasks";
      this.BindToDomainModels();
    }

    protected override void OnDispose()
    {
      ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged",
                                                          new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));

      this.UnbindFromDomainModels();

      base.OnDispose();
    }

    /// <summary>
    /// The value loaded from the bill is always non-negative, because the absolute quantity is
    /// stored, so a return line shows as positive.
    /// </summary>
    public decimal ItemQuantity
    {
      get { return this._itemQty; }
      set { this._itemQty = value; }
    }

    public string BarCode
    {
      get { return this._barCode; }
    }

    /// <summary>
    /// ignoreStock is passed straight to UpdateItemQuantity. If the line is missing, only a message
    /// is shown.
    /// </summary>
    public void EditQty(bool ignoreStock)
    {
      POSBillItemCollection.POSBillItem[] billItems = (POSBillItemCollection.POSBillItem[])this._invoice.POSBillItems.Select("SerialNo = " + this._selectedItemSerial);
      if (billItems.Length == 0)
      {
        WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), System.Windows.Forms.MessageBoxIcon.Error);
        return;
      }

      this._invoice.UpdateItemQuantity(this._selectedItemSerial, this._itemQty, ignoreStock);
    }

    protected override void BindToDomainModels()
    {
      POSBillItemCollection.POSBillItem[] billItems = (POSBillItemCollection.POSBillItem[])this._invoice.POSBillItems.Select("SerialNo = " + this._selectedItemSerial);
      if (billItems.Length == 0)
        return;

      // A negative quantity marks a return line.
      if (billItems[0].Qty < 0)
        this._isReturn = true;
      else
        this._isReturn = false;

      this._itemQty = Math.Abs(billItems[0].Qty);
      this._barCode = billItems[0].BarCode;

    }

    protected override void UnbindFromDomainModels()
    {
    }


    #region Events

    private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
    {
      // EventData must be the text of an integer serial, or int.Parse throws.
      this._selectedItemSerial = int.Parse(e.EventData.ToString());
      
      POSBillItemCollection.POSBillItem[] billItems = (POSBillItemCollection.POSBillItem[])this._invoice.POSBillItems.Select("SerialNo = " + this._selectedItemSerial);
      // For a serial not in the bill, the new serial is kept but the quantity and barcode keep
      // their old values and no change is raised.
      if (billItems.Length == 0)
        return;

      this._itemQty = Math.Abs(billItems[0].Qty);
      this._barCode = billItems[0].BarCode;
      base.OnDataBindingChanged();
    }
    #endregion
  }
}
