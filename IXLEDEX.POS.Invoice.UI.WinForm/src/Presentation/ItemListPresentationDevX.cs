/*
 * Adds a scanned item to the current invoice. AddItem picks the MRP and RSP from the item, from
 * location or party prices, or from a multi-price popup. It then scales or rounds them, optionally
 * shows a quantity/price popup, checks stock against the negative-stock mode and calls the
 * invoice's AddItem. The popups report back through event broker topics, and their handlers write
 * the shared fields that AddItem reads right after showing each popup. Subscriptions made in the
 * constructor are removed in OnDispose. ExpandView and RestoreView ask the host to resize through
 * ViewContainerSizeChangeRequested, which is also registered as a broker publisher.
 */
using System;
using System.Text;
using IXLEDEX.POS.Invoice.Business;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using IXLEDEX.POS.Task.Business;
using System.Windows.Forms;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.UI.WinForm.View;
using IXLEDEX.POS.Invoice.UI.WinForm;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.UI.WinForm.Presentation;
using VeldeBex.EventBroker;
using IXLEDEX.POS.Invoice.UI.WinForm;
using VeldeBex.UI.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Security.Business;
using IXLEDEX.ServiceClient;
using VeldeBex;

using System.Data;


namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    /// <summary>
    /// Represents a presentation model to act as data binding helper
    /// betwen the domain logic and view(s) for bill data entry
    /// </summary>
    public class ItemListPresentationDevX : PresentationModelBase
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private int _selectedItemSerial;
        /// <summary>
        /// Price confirmed in the quantity popup; it is reset to null for each item and passed to
        /// _invoice.AddItem alongside the applicable prices, staying null unless the popup is
        /// accepted.
        /// </summary>
        private decimal? _finalRSP;
        /// <summary>
        /// Quantity sent to the invoice; it starts as the item's SaleFactor and is replaced by the
        /// popup's quantity when the popup is accepted.
        /// </summary>
        private decimal? _finalQty;
        /// <summary>
        /// Prices actually billed; they are seeded from the item, replaced by location, party or
        /// multi-price-list values, then scaled or rounded in AddItem.
        /// </summary>
        private decimal? _applicableRSP;
        private decimal? _applicableMRP;
        /// <summary>
        /// 1 when the last auto-quantity popup closed accepted; only HandleAutoQtyPopClosed sets
        /// it, and AddItem reads it to decide whether to continue.
        /// </summary>
        private int _priceAndQtyChangeAccepted;
        /// <summary>
        /// Non-zero once a price was picked in the multi-price list; only
        /// HandleMultiPriceListClosed sets it, and AddItem does not reset it between items.
        /// </summary>
        private int _priceSelected;

        #region Public Events
        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;
    
        /// <summary>
        /// Raises ViewContainerSizeChangeRequested with the requested Size carried in the event
        /// args; nothing happens when no handler is attached.
        /// </summary>
        private void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            EventHandler<GlobalEventArgs> temp = ViewContainerSizeChangeRequested;
            if (temp != null)
                temp(sender, e);
        }
        #endregion


        #region Constructors

        /// <summary>
        /// Creates a new instance of ItemListPresentation
        /// </summary>
        public ItemListPresentationDevX()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Items";
            // The public event is offered to broker subscribers under the same topic name, and the
            // three subscriptions receive the grid's selected item and the results of the popups
            // this class opens.
            ApplicationEventBroker.Instance.RegisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("AutoQtyPopUpClosed", HandleAutoQtyPopClosed);
            ApplicationEventBroker.Instance.RegisterSubscriber("MultiPriceListClosed", HandleMultiPriceListClosed);


            BindToDomainModels();

        }
        #endregion

        #region Overriden methods
        protected override void OnDispose()
        {
            // Uses the same topic names and handlers as the constructor, so the broker stops
            // calling a disposed model.
            ApplicationEventBroker.Instance.UnregisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.UnregisterSubscriber("AutoQtyPopUpClosed", HandleAutoQtyPopClosed);
            ApplicationEventBroker.Instance.UnregisterSubscriber("MultiPriceListClosed", HandleMultiPriceListClosed);

            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        /// <summary>
        /// Shows only a message when the terminal has no current session or the item is null.
        /// Otherwise the steps run in a fixed order: choose prices, stop if a multi-price choice
        /// was needed but not made, scale or round, run the quantity popup, then add with a stock
        /// check.
        /// </summary>
        public void AddItem(Item item)
        {
            DataSet dsApplicableMultiPriceItems = null;
            if (!_terminal.CurrentSession.HasValue)
            {
                WindowsHelper.ShowMessage("Currently no session is active. Please create a session to proceed further.", MessageBoxIcon.Error);
            }
            else
            {
                decimal? priceLocation, priceParty, priceMRP;
                // All three looked-up prices start null, so a lookup that finds nothing leaves
                // HasValue false and the item's own prices stand.
                priceParty = priceLocation= priceMRP = null;


                if (item == null)
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidBarcode"), string.Empty), MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    // The item's own MRP, RSP and SaleFactor are the defaults for every pricing
                    // mode; _finalRSP is cleared so a popup price from an earlier item does not
                    // carry over.
                    _applicableMRP =item.MRP;
                    _applicableRSP = item.RSP;
                    _finalQty = item.SaleFactor;
                    _finalRSP = null;

                    // MultiPriceActionInPOS selects the price source: N keeps item prices, L uses
                    // location prices and P uses party prices; any other value also keeps the item
                    // prices.
                    if (item.MultiPriceActionInPOS.ToString().ToUpper() == "N")
                    {
                        _applicableRSP = item.RSP;
                        _applicableMRP = item.MRP;
                    }
                    else if (item.MultiPriceActionInPOS.ToString().ToUpper() == "L")
                    {
                        // Each location price replaces the item price only when the lookup
                        // returned a value, so MRP and RSP can come from different sources.
                        _invoice.GetApplicablePrices(item.Barcode, "L", ref priceLocation, ref priceMRP);
                        if (priceLocation.HasValue)
                            _applicableRSP = priceLocation;
                        if (priceMRP.HasValue)
                            _applicableMRP = priceMRP;
                    }
                    else if (item.MultiPriceActionInPOS.ToString().ToUpper() == "P")
                    {
                        //Get the data containing subordinate records where relatedEntityCode == PartyCode
                        dsApplicableMultiPriceItems = _invoice.GetApplicablePrices(item.Barcode, "P", ref priceParty, ref priceMRP);
                        
                        // With no party data set the item prices stay; a single row uses the
                        // returned pair directly; with several rows the user picks one in the
                        // multi-price list, whose close handler writes _applicableRSP and
                        // _applicableMRP.
                        if (dsApplicableMultiPriceItems == null)
                        {
                            _applicableMRP = item.MRP;
                            _applicableRSP = item.RSP;
                        }                            
                        else if (dsApplicableMultiPriceItems.Tables[0].Rows.Count == 1)//exactly one MRP and RSP pair associated with a given PartyCode
                        {
                            _applicableMRP = priceMRP;
                            _applicableRSP = priceParty;
                        }
                        else
                            ShowMultiPriceUI(item);
                    }

                    if (item.MultiPriceActionInPOS.ToString().ToUpper() == "P")
                    {
                        // Stops without adding the item when several party prices existed and
                        // _priceSelected is still 0.
                        if (_priceSelected == 0 && dsApplicableMultiPriceItems != null && dsApplicableMultiPriceItems.Tables[0].Rows.Count > 1)
                            return;
                    }

                    //Moved this line from the end of the function to here as the auto qty popup messed up applicable qty
                    _finalQty = item.SaleFactor;
                    // if volume is > 1, need to pass the new MRP/RSP with volume rather than the original MRP/RSP
                    if (ApplicationConfiguration.Instance.RoundOffSalePriceToDsm && item.SaleFactor > 1)
                    {
                        // Example: SaleFactor 3 with MRP 12.00 and RSP 10.00 gives 36.00 and
                        // 30.00; these products are not rounded.
                        _applicableMRP = item.SaleFactor * _applicableMRP;
                        _applicableRSP = item.SaleFactor * _applicableRSP;
                    }
                    else
                    {
                        if (ApplicationConfiguration.Instance.RoundOffSalePriceToDsm)
                        {
                            // With SaleFactor 1 or less, prices are rounded either by the DSM
                            // rounding helper or to two decimals. Math.Round on decimal rounds
                            // halves to even, so 10.125 becomes 10.12.
                            _applicableMRP = DBValueToCLRConverter.GetRoundedPrice(_applicableMRP);
                            _applicableRSP = DBValueToCLRConverter.GetRoundedPrice(_applicableRSP);
                         
                        }
                        else
                        {
                            _applicableMRP = Math.Round(_applicableMRP.Value, 2);
                            _applicableRSP = Math.Round(_applicableRSP.Value, 2);
                        }
                    }
                    
                    // The popup receives the already scaled or rounded RSP; its close handler may
                    // set _finalQty, _finalRSP and _priceAndQtyChangeAccepted.
                    if (item.AutoQtyPopUp ==1)
                        ShowAutoQtyPopupUI(item, _applicableRSP.Value, item.SaleFactor, false);



                    // After a popup the item is added only if the popup was accepted, as recorded
                    // by the last popup close.
                    if (_priceAndQtyChangeAccepted == 0 && item.AutoQtyPopUp == 1)
                        return;

                    decimal availableStock;

                    // availableStock from this call drives the comparisons below.
                    bool isStockQtyAvailable = _invoice.IsStockQtyAvailable(item.Barcode, out availableStock);
                    string stockPointMappingExists = "";
                    // Stock is checked only for sales of inventory items; in return mode, or for
                    // non-inventory items, the line is added without a check.
                    if (!_invoice.ReturnMode && DBValueToCLRConverter.ToBoolean(item.IsInventoryItem))
                    {
                        // Example: availableStock 2 and _finalQty 5 goes to the negative-stock
                        // mode, while 5 and 5 takes the sufficient-stock branch.
                        if (availableStock < _finalQty.Value && _finalQty.HasValue)
                        {
                            // Warn adds the item only when the user answers Yes; Ignore adds it
                            // silently; Stop shows a warning and adds nothing; any other mode
                            // returns without a message.
                            if (DeriveNegativeStockMode(item) == "Warn")
                            {
                                if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"), availableStock), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    _invoice.AddItem(item.Barcode, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, ref stockPointMappingExists);
                                    // A short 100 ms beep follows each add call; the popups use an
                                    // 800 ms beep instead.
                                    Console.Beep(800, 100);
                                }
                            }
                            else if (DeriveNegativeStockMode(item) == "Ignore")
                            {
                                _invoice.AddItem(item.Barcode, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, ref stockPointMappingExists);
                                Console.Beep(800, 100);
                            }
                            else if (DeriveNegativeStockMode(item) == "Stop")
                            {
                                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock")), MessageBoxIcon.Warning);
                                return;
                            }
                            else
                                return;
                        }
                        else if (availableStock >= _finalQty.Value && _finalQty.HasValue)
                        {
                            _invoice.AddItem(item.Barcode, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, ref stockPointMappingExists);
                            Console.Beep(800, 100);
                        }             
                    }
                    else
                    {
                        _invoice.AddItem(item.Barcode, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, ref stockPointMappingExists);
                        Console.Beep(800, 100);
                    }



                }
            }
        }

        public void ExpandView(Size currentGridSize)
        {
            // Widens the container to 600 pixels while keeping the grid's current height;
            // RestoreView returns it to 325 x 275.
            Size proposedSize = new Size(600, currentGridSize.Height);
            OnViewContainerSizeChangeRequested(this, new GlobalEventArgs(proposedSize));
        }
        /// <summary>
        /// restore the viewcontainer to original size
        /// </summary>
        public void RestoreView()
        {
            Size proposedSize = new Size(325, 275);
            OnViewContainerSizeChangeRequested(this, new GlobalEventArgs(proposedSize));
        }
        #region Public properties
        public bool AllowAddItemEnabled
        {
            get
            {
                // False only when the invoice permits neither AllowSale nor AllowReturn.
                if (!_invoice.IsExecuteAllowed("AllowSale") && !_invoice.IsExecuteAllowed("AllowReturn"))
                    return false;
                return true;
            }
        }

        #endregion
        #region Protected overriden methods
        /// <summary>
        /// Empty, so this model holds no domain subscriptions, though the constructor and OnDispose
        /// still call these methods.
        /// </summary>
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Handles a subscribed event for change in selected item the UI
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // EventData must be the text of an integer; int.Parse throws otherwise.
            _selectedItemSerial = int.Parse(e.EventData.ToString());
        }

        /// <summary>
        /// Builds a borderless, centred form to host the MultiPriceList region. The region and its
        /// MultiPriceListView are created only when missing, so later calls reuse the first form
        /// and view and simply show them again.
        /// </summary>
        private void ShowMultiPriceUI(Item item)
        {
            
            Form multiPriceViewContainer = new Form();
            multiPriceViewContainer.StartPosition = FormStartPosition.CenterScreen;
            multiPriceViewContainer.ControlBox = false;
            multiPriceViewContainer.Text = string.Empty;
            multiPriceViewContainer.WindowState = FormWindowState.Normal;
            multiPriceViewContainer.FormBorderStyle = FormBorderStyle.None;

            if (!RegionManager.Instance.ContainsRegion("MultiPriceList"))
                RegionManager.Instance.RegisterRegion("MultiPriceList", multiPriceViewContainer);
            if (!RegionManager.Instance.GetRegion("MultiPriceList").HasBehavior(RegionBehaviorNames.CaptionUpdater))
                RegionManager.Instance.GetRegion("MultiPriceList").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            if (!RegionManager.Instance.GetRegion("MultiPriceList").ContainsView("MultiPriceListView"))
            {
                // The view is resolved from Unity with the barcode and item name passed as
                // constructor parameters.
                ViewPart multiPriceListView = VeldeBex.Unity.Instance.Resolve<MultiPriceList>(
                                      new ParameterOverride("barCode", item.Barcode),
                                      new ParameterOverride("itemName", item.ItemName));
                RegionManager.Instance.GetRegion("MultiPriceList").AddView(multiPriceListView, "MultiPriceListView");
            }
            Console.Beep(800, 800);

            RegionManager.Instance.GetRegion("MultiPriceList").ShowView("MultiPriceListView");
        }

        /// <summary>
        /// Returns at once when the item has no auto-quantity popup. Otherwise it shows
        /// AutoQtyPopupView, whose action tells the view whether it edits an existing quantity or
        /// adds a new item; itemSerial is passed as 0.
        /// </summary>
        public void ShowAutoQtyPopupUI(Item item, decimal RSP, decimal saleFactor, bool isInEditMode)
        {
            if(item.AutoQtyPopUp == 0)
                return;
            Form autoQtyPopupViewContainer = new Form();             
            autoQtyPopupViewContainer.StartPosition = FormStartPosition.CenterScreen;
            autoQtyPopupViewContainer.ControlBox = false;
            autoQtyPopupViewContainer.Text = string.Empty;
            autoQtyPopupViewContainer.WindowState = FormWindowState.Normal;
            autoQtyPopupViewContainer.FormBorderStyle = FormBorderStyle.None;

            if (!RegionManager.Instance.ContainsRegion("AutoQtyPopUp"))
                RegionManager.Instance.RegisterRegion("AutoQtyPopUp", autoQtyPopupViewContainer);
            if (!RegionManager.Instance.GetRegion("AutoQtyPopUp").HasBehavior(RegionBehaviorNames.CaptionUpdater))
                RegionManager.Instance.GetRegion("AutoQtyPopUp").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            ViewPart addItemView = null;

            UserAction action =null;
            if(isInEditMode)
                action = new UserAction(UserActions.EditQty, null);
            else
                action = new UserAction(UserActions.AddItem, null);
            

            // The parameters apply only when the view is first created; an existing view is shown
            // as it is.
            if (!RegionManager.Instance.GetRegion("AutoQtyPopUp").ContainsView("AutoQtyPopupView"))
            {
                
                addItemView = VeldeBex.Unity.Instance.Resolve<AutoQtyPopUpUI>(
                                                    new ParameterOverride("barCode", item.Barcode),
                                                    new ParameterOverride("itemName", item.ItemName),
                                                    new ParameterOverride("RSP",RSP) ,
                                                    new ParameterOverride("saleFactor", saleFactor),
                                                    new ParameterOverride("itemSerial", 0),
                                                   new ParameterOverride("action", action)
                                                   );
                RegionManager.Instance.GetRegion("AutoQtyPopUp").AddView(addItemView, "AutoQtyPopupView");
            }
            Console.Beep(800, 800);
            RegionManager.Instance.GetRegion("AutoQtyPopUp").ShowView("AutoQtyPopupView");
        }

        private void HandleAutoQtyPopClosed(object sender, GlobalEventArgs e)
        {
            // Parameters passed on close: accepted flag, final quantity, final price
            string[] popUpReturnParams = e.EventData.ToString().Split(',');            
            // EventData is comma separated as accepted flag, quantity, price. For example,
            // "1,2,45.50" gives accepted 1, _finalQty 2 and _finalRSP 45.50; an accepted result
            // needs all three fields for the indexing to succeed.
            _priceAndQtyChangeAccepted = DBValueToCLRConverter.ToInt(popUpReturnParams[0],0);
            if (_priceAndQtyChangeAccepted == 1)
            {
                _finalQty = DBValueToCLRConverter.ToDecimal(popUpReturnParams[1],0);
                _finalRSP = DBValueToCLRConverter.ToDecimal(popUpReturnParams[2], 0.00m);

            }
            else
            {
                // On rejection _finalRSP is cleared, but _finalQty keeps its previous value.
                _finalRSP = null;
            }
            
        }

        private void HandleMultiPriceListClosed(object sender, GlobalEventArgs e)
        {
            // Fields are the selected flag, RSP, then MRP, so "1,95.00,100.00" gives RSP 95.00 and
            // MRP 100.00. The prices are written even when the flag is 0.
            string[] popUpReturnParams = e.EventData.ToString().Split(',');
            _priceSelected = DBValueToCLRConverter.ToInt(popUpReturnParams[0], 0);
            _applicableRSP = DBValueToCLRConverter.ToDecimal(popUpReturnParams[1], 0);
            _applicableMRP = DBValueToCLRConverter.ToDecimal(popUpReturnParams[2], 0);
        }

        private string DeriveNegativeStockMode(Item item)
        {
            // An item marked Policy defers to the NegativeStockCheckMode policy setting; otherwise
            // the item's own value is returned. AddItem may call this up to three times per item.
            if(item.NegativeStockAlert == "Policy")
                return PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            else
                return item.NegativeStockAlert;
        }

        private void AddItemToBill()
        { 
        
        }
        #endregion
    }
}
