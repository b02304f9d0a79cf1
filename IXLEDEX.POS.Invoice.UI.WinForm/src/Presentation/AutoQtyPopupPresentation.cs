/*
 * Backs a popup where the user confirms the quantity and price of a bill item, either while adding
 * it or while editing an existing line. The constructor resolves the invoice, task and terminal
 * services from the container, starts the selected price at RSP and registers the object with the
 * application event broker as publisher of AutoQtyPopUpClosed; OnDispose undoes that registration.
 * For Add, Accept only publishes the closed event with the chosen values. For Edit, it checks
 * stock and writes the new quantity and price to the invoice line itself. CancelOperation
 * publishes the same event marked as cancelled.
 */
using System;
using System.Text;
using VeldeBex.Core;
using VeldeBex;
using IXLEDEX.POS.Invoice.Business;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex.Windows.Forms;
using System.Windows.Forms;
using VeldeBex.Security.Business;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
  public class AutoQtyPopupPresentation : PresentationModelBase
  {
    /// <summary>
    /// The payload is one comma-separated string: 1 for accept or 0 for cancel, then the quantity,
    /// then a price.
    /// </summary>
    public event EventHandler<GlobalEventArgs> AutoQtyPopUpClosed;

    private void OnAutoQtyPopUpClosed(object sender, GlobalEventArgs e)
    {
      if (AutoQtyPopUpClosed != null)
        AutoQtyPopUpClosed(sender, e);
    }

    private IInvoice _invoice;
    private ITask _task;
    private ICurrentTerminal _terminal;

    private string _barCode;
    private string _itemName;
    private decimal _RSP;
    private decimal _MRP;
    private decimal _saleFactor;
    private decimal _selectedPrice;
    private UserAction _userAction;
    private int _itemSerial;

    public AutoQtyPopupPresentation(string barCode, string itemName, decimal RSP, decimal saleFactor,
      int itemSerial, UserAction action)
    {
      this._invoice = Unity.Instance.Resolve<IInvoice>();
      this._task = Unity.Instance.Resolve<ITask>();
      this._terminal = Unity.Instance.Resolve<ICurrentTerminal>();

      this._barCode = barCode;
      this._itemName = itemName;
      this._RSP = RSP;
      this._saleFactor = saleFactor;
      this._userAction = action;
      this._itemSerial = itemSerial;
      // Accepting without touching the price therefore sends RSP.
      this._selectedPrice = RSP;

      // The event name and event member here must match those passed to UnregisterPublisher in
      // OnDispose.
      ApplicationEventBroker.Instance.RegisterPublisher("AutoQtyPopUpClosed", this, "AutoQtyPopUpClosed");
      this.BindToDomainModels();
    }

    protected override void OnDispose()
    {
      this.UnbindFromDomainModels();
      ApplicationEventBroker.Instance.UnregisterPublisher("AutoQtyPopUpClosed", this, "AutoQtyPopUpClosed");

      base.OnDispose();
    }

    public string Barcode
    {
      get { return _barCode; }
    }

    public string ItemName
    {
      get { return _itemName; }
    }

    public decimal RSP
    {
      get { return _RSP; }
      set { _RSP = value; }
    }

    /// <summary>
    /// Only this setter raises a property change notification; the RSP and Qty setters do not.
    /// </summary>
    public decimal SelectedPrice
    {
      set 
      {
        _selectedPrice = value;
        this.OnPropertyChanged("SelectedPrice");
      }
      get
      {
        return _selectedPrice;
      }
    }

    /// <summary>
    /// Qty reads and writes the sale factor passed in, so the popup opens with that factor as its
    /// quantity.
    /// </summary>
    public decimal Qty
    {
      get { return _saleFactor; }
      set { _saleFactor = value; }
    }

    /// <summary>
    /// Returns false after showing a message when it rejects the input. A zero or negative quantity
    /// is rejected before the action is examined, and an action other than Add or Edit falls
    /// through to true.
    /// </summary>
    public bool Accept()
    {
      if (this.Qty <= 0)
      {
        WindowsHelper.ShowMessage("Quantity entered is invalid. Please enter positive quantity value.", MessageBoxIcon.Error);
        return false;
      }
      if (this._userAction.Action == UserActions.Add)
      {
        string prompt = string.Empty;
        // CanChangeSaleFactor supplies the message text through prompt.
        if (!this._invoice.CanChangeSaleFactor(this._barCode,this.Qty, out prompt))
        {
          WindowsHelper.ShowMessage(prompt, MessageBoxIcon.Error);
          return false;
        }

        this.OnAutoQtyPopUpClosed(this, new GlobalEventArgs("1," + DBValueToCLRConverter.ToString(this.Qty, "") + "," + DBValueToCLRConverter.ToString(this.SelectedPrice, "")));
      }
      else if (this._userAction.Action == UserActions.Edit)
      {
        // Looks up the line through a filter expression on its serial number; an empty result
        // means the line is no longer in the bill.
        POSBillItemCollection.POSBillItem[] billItems = (POSBillItemCollection.POSBillItem[])this._invoice.POSBillItems.Select("SerialNo = " + this._itemSerial);
        if (billItems.Length == 0)
        {
          WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), MessageBoxIcon.Error);
          return false;
        }

        decimal availableStockQty;
        bool rc = this._invoice.IsStockQtyAvailable(billItems[0].BarCode,out availableStockQty);
        // The stock check runs only outside return mode, for inventory items whose current
        // quantity is positive; every other line is updated without it.
        if (!this._invoice.ReturnMode && DBValueToCLRConverter.ToBoolean(billItems[0].IsInventoryItem) && billItems[0].Qty > 0)
        {
          // The ceiling is available stock plus the quantity the line already holds. For example,
          // with 3 available and 2 on the line, a new quantity of 6 exceeds 5 and goes to the
          // negative-stock mode.
          if (availableStockQty + billItems[0].Qty < this.Qty)
          {
            
            // In Warn mode, answering No leaves the line unchanged, yet Accept still returns true.
            if (this.DeriveNegativeStockMode(billItems[0]) == "Warn")
            {
              if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"), this.Qty),   System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
              {
                this._invoice.UpdateItemQtyAndPrice(this._itemSerial, this.Qty, this.SelectedPrice);
              }
            }
            else if (this.DeriveNegativeStockMode(billItems[0]) == "Ignore")
            {
              this._invoice.UpdateItemQtyAndPrice(this._itemSerial, this.Qty, this.SelectedPrice);
            }
            else
            {
              // Any mode other than Warn or Ignore blocks the change.
              WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock")), 
                System.Windows.Forms.MessageBoxIcon.Warning);
              return false;
            }
          }
          else if (availableStockQty + billItems[0].Qty >= this.Qty)
          {
            this._invoice.UpdateItemQtyAndPrice(this._itemSerial, this.Qty, this.SelectedPrice);
          }
        }
        else
        {
          this._invoice.UpdateItemQtyAndPrice(this._itemSerial, this.Qty, this.SelectedPrice);
        }
      }
      return true;
    }
    public void CancelOperation()
    {
      // A cancel reports the current quantity together with RSP, not the selected price.
      this.OnAutoQtyPopUpClosed(this, new GlobalEventArgs("0," + DBValueToCLRConverter.ToString(this.Qty, "") + "," + DBValueToCLRConverter.ToString(this.RSP, "")));
    }

    public bool QtyEnabled
    {
      get { return true; }
    }

    public bool PriceEnabled
    {
       
      // CanEditPrice runs on every read. isReturnItem is passed as true whenever the action is
      // Edit, and the prompt it returns is discarded.
      get 
      {
        string prompt = string.Empty;
        bool isReturnItem = false;
        if (this._userAction.Action == UserActions.Edit)
          isReturnItem = true;
        else
          isReturnItem = false;

        if (!this._invoice.CanEditPrice(this._barCode,this._RSP,isReturnItem,ref prompt))
          return false;

        return true; 
      }
    }

    #region Binding & Events

    protected override void BindToDomainModels()
    {
     
    }
    protected override void UnbindFromDomainModels()
    {
    }

    /// <summary>
    /// The item's own NegativeStockAlert value is used unless it is "Policy", in which case the
    /// NegativeStockCheckMode policy setting decides.
    /// </summary>
    private string DeriveNegativeStockMode(POSBillItemCollection.POSBillItem item)
    {
      if (item.NegativeStockAlert == "Policy")
        return PolicySettingReader.Read("NegativeStockCheckMode").ToString();
      else
        return item.NegativeStockAlert;
    }

    #endregion
  }
}
