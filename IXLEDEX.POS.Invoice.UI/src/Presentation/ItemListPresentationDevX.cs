/*
 * Backs the item list of a point-of-sale invoice screen. It adds a scanned item to the current
 * invoice in stages: it resolves the price (from the item, from the item master or from a
 * multi-price popup), optionally asks for quantity and price in a popup, applies the
 * negative-stock rule, and then asks for sales person tagging. The popups report back through
 * broker events whose handlers write into the shared price, quantity and flag fields. AddItem
 * reads those fields right after showing each popup, so it depends on the close events having set
 * them by then. It also publishes view-resize, filter, selection and sales person events, and
 * opens item images through a reader chosen by policy.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using VeldeBex.Security.UI;
using IXLEDEX.CrystalReports;
using IXLEDEX.Customer.Business;
using IXLEDEX.PaymentDrop.UI;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Invoice.UI.Presenter;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

using IXLEDEX.POSOrder.UI;
using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedUI;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using NPOS.Types.ItemImageReader;
using IXLEDEX.Wallet;
using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
using AppContext = VeldeBex.AppContext;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    /// <summary>
    /// Presentation model that other screens reach mostly through the events it publishes on the
    /// application event broker.
    /// </summary>
    public class ItemListPresentationDevX : PresentationModelBase
    {
        #region Attributes

        /// <summary>
        /// Invoice, task and terminal services, resolved from the Unity container once in the
        /// constructor.
        /// </summary>
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        /// <summary>
        /// Invoice row serial last reported by an ItemSelectionChanged event; ShowSalesPersonUI
        /// tags or removes this row.
        /// </summary>
        private int _selectedItemSerial;
        /// <summary>
        /// Price typed in the auto-quantity popup; null unless that popup was accepted, and passed
        /// to the invoice as the final RSP.
        /// </summary>
        private Decimal? _finalRSP;
        /// <summary>
        /// Quantity to add: starts from the item's SaleFactor and is replaced by the auto-quantity
        /// popup when accepted.
        /// </summary>
        private Decimal? _finalQty;
        /// <summary>
        /// Price pair sent to the invoice, filled from the item master, from the scanned item, from
        /// a single applicable price or from the multi-price popup.
        /// </summary>
        private Decimal? _applicableRSP;
        private Decimal? _applicableMRP;

        /// <summary>
        /// First field of the AutoQtyPopUpClosed event data: 1 means the popup was accepted.
        /// AddItem stops when it is 0 after the popup.
        /// </summary>
        private int _priceAndQtyChangeAccepted;
        /// <summary>
        /// First field of the MultiPriceListClosed event data; 0 while no price has been picked
        /// from the list.
        /// </summary>
        private int _priceSelected;

        #endregion
        #region Events 
        //Event published when Item filter changes 
        public event EventHandler<GlobalEventArgs> ItemFilterChanged;
        /// <summary>
        /// The null check means nothing happens when no handler is attached; the same pattern is
        /// used for all four events.
        /// </summary>
        private void OnItemFilterChanged(object sender, GlobalEventArgs e)
        {
            if (ItemFilterChanged != null)
            {
                ItemFilterChanged(sender, e);
            }
        }

        //Event Published when user request to expand/retract the on-screen view container
        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;
        private void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            if (ViewContainerSizeChangeRequested != null)
            {
                ViewContainerSizeChangeRequested(sender, e);
            }
        }

        public event EventHandler<GlobalEventArgs> SalesPersonSelected;
        private void OnSalesPersonSelected(object sender, GlobalEventArgs e)
        {
            if (SalesPersonSelected != null)
            {
                SalesPersonSelected(sender, e);
            }
        }

        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;
        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (this.ItemSelectionChanged != null)
            {
                this.ItemSelectionChanged(sender, e);
            }
        }
        #endregion

        #region "Constructor"

        /// <summary>
        /// ItemImageView policy value: "LOCAL" or "HOAPI" choose a reader, and "NONE" blocks
        /// ViewImage. Any other value leaves _itemImageReader null.
        /// </summary>
        private string _imageReader = "";
        private IItemImageReader _itemImageReader = null;

        /// <summary>
        /// Registers this object as a publisher under broker names matching its event names. It
        /// also subscribes to ItemSelectionChanged, so a row index it publishes itself can come
        /// back to set _selectedItemSerial.
        /// </summary>
        public ItemListPresentationDevX()
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Items";
            ApplicationEventBroker.Instance.RegisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            ApplicationEventBroker.Instance.RegisterPublisher("SalesPersonSelected", this, "SalesPersonSelected");
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            ApplicationEventBroker.Instance.RegisterPublisher("ItemFilterChanged", this, "ItemFilterChanged");
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("AutoQtyPopUpClosed", HandleAutoQtyPopClosed);
            ApplicationEventBroker.Instance.RegisterSubscriber("MultiPriceListClosed", HandleMultiPriceListClosed);
            // The policy value is compared in upper case, so "local" and "Local" also select the
            // local reader.
            _imageReader = (string)PolicySettingReader.Read("ItemImageView");
            if (_imageReader.ToUpper() == "LOCAL")
            {
                _itemImageReader = new IXLEDEX.SharedUI.ItemImageReader.LocalImageReader();
            }
            else if (_imageReader.ToUpper() == "HOAPI")
            {
                _itemImageReader = new IXLEDEX.SharedUI.ItemImageReader.HOAPIImageReader();
            }
            BindToDomainModels();
        }

        /// <summary>
        /// Takes the broker registrations back out before the base disposal runs, so the handlers
        /// no longer fire on a disposed model.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.UnregisterSubscriber("AutoQtyPopUpClosed", HandleAutoQtyPopClosed);
            ApplicationEventBroker.Instance.UnregisterSubscriber("MultiPriceListClosed", HandleMultiPriceListClosed);

            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// Adds one scanned item to the invoice. It needs an open session outside Order mode, a
        /// valid barcode, a resolved price, an accepted auto-quantity popup when that popup is
        /// used, and enough stock or a permissive negative-stock mode. Any failed step shows a
        /// message or returns quietly without adding anything.
        /// </summary>
        public void AddItem(Item item)
        {
            DataTable applicablePrices = null;
            Decimal? multipleMRP = null;
            Decimal? multipleRSP = null;
            if (_terminal.POSMode != NPOS.Types.Terminal.POSMode.Order)
            {
                if (!_terminal.CurrentSession.HasValue)
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                    return;
                }
            }

            // Master details are read by barcode, and their MRP, RSP and SaleFactor are the
            // defaults until a price rule below replaces them. _finalRSP is cleared so a price
            // from an earlier item is not reused.
            ItemInfo itemDetails = ItemInfo.Get(item.Barcode, true);
            _applicableMRP = itemDetails.MRP;
            _applicableRSP = itemDetails.RSP;
            _finalQty = itemDetails.SaleFactor;
            _finalRSP = null;
            if (!itemDetails.HasValue)//Check if item exist in Database must be valid/unblocked Item
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidBarcode"), item.Barcode), MessageBoxIcon.Error);
                return;
            }
            // MultiPriceActionInPOS picks the price source. "N" takes the scanned item's own
            // prices. "L" and "P" ask the invoice for applicable prices, use the single row when
            // only one comes back, and open the multi-price list when several do. Its close
            // handler then sets _applicableRSP, _applicableMRP and _priceSelected.
            if (itemDetails.MultiPriceActionInPOS.ToString().ToUpper() == "N")
            {
                _applicableRSP = item.RSP;
                _applicableMRP = item.MRP;
            }
            else if (itemDetails.MultiPriceActionInPOS.ToUpper() == "L")
            {
                applicablePrices = _invoice.GetApplicablePricesList(itemDetails, out multipleRSP, out multipleMRP);

                // With no price list, "L" falls back to the master prices, while "P" below falls
                // back to the scanned item's prices.
                if (applicablePrices == null)
                {
                    _applicableMRP = itemDetails.MRP;
                    _applicableRSP = itemDetails.RSP;
                }
                else if (applicablePrices.Rows.Count == 1)
                {
                    _applicableMRP = multipleMRP;
                    _applicableRSP = multipleRSP;
                }
                else
                    ShowMultiPriceUI(itemDetails, applicablePrices);
            }
            else if (itemDetails.MultiPriceActionInPOS.ToString().ToUpper() == "P")
            {
                Decimal? multipleMRPP = null;
                Decimal? multipleRSPP = null;
                applicablePrices = _invoice.GetApplicablePrices(itemDetails, out multipleRSPP, out multipleMRPP);

                if (applicablePrices == null)
                {
                    _applicableMRP = item.MRP;
                    _applicableRSP = item.RSP;
                }
                else if (applicablePrices.Rows.Count == 1)
                {
                    _applicableMRP = multipleMRPP;
                    _applicableRSP = multipleRSPP;
                }
                else
                    ShowMultiPriceUI(itemDetails, applicablePrices);
            }
            // For a "P" item with several prices, adding stops while _priceSelected is still 0,
            // meaning no price was picked from the list.
            if (item.MultiPriceActionInPOS.ToString().ToUpper() == "P")
            {
                if (_priceSelected == 0 && applicablePrices != null && applicablePrices.Rows.Count > 1)
                    return;
            }

            // Quantity is reset to the scanned item's SaleFactor, replacing the master value set
            // above; an accepted auto-quantity popup may still change it.
            _finalQty = item.SaleFactor;
            if (item.AutoQtyPopUp == 1)
                ShowAutoQtyPopupUI(itemDetails, _applicableRSP.Value, item.SaleFactor, false);

            // Example: AutoQtyPopUp is 1, the cashier closes the popup with data "0,…", so
            // _priceAndQtyChangeAccepted becomes 0 and the item is not added.
            if (_priceAndQtyChangeAccepted == 0 && item.AutoQtyPopUp == 1) //If final Qty and RSP not changed
                return;

            //Adding item
            Decimal itemQty;
            // itemQty receives the available stock quantity for the item, and the stock rule below
            // compares it with _finalQty.
            Boolean isStockAvailable = _invoice.IsStockQtyAvailable(item.ItemId, out itemQty);
            String msg = "";

            // True when this barcode already has quantity in the current bill; a repeat scan
            // without the auto-quantity popup then skips the sales person prompt.
            Boolean _allowZeroQty = false;
            if (_invoice.GetTotalQtyofScannedItemInCurrentBill(item.Barcode) > 0)
                _allowZeroQty = true;

            bool isItemAdded = false;
            int rowindex = 0;

            // The stock rule applies only to sales (not return mode) of inventory items; every
            // other case is added directly in the else branch.
            if (!_invoice.ReturnMode && DBValueToCLRConverter.ToBoolean(item.IsInventoryItem))
            {
                // Example: 2 in stock and 5 requested. "Warn" asks first and adds on Yes, "Ignore"
                // adds, and "Stop" refuses. Any other mode adds nothing and shows no message. If
                // _finalQty is null, both comparisons are false and nothing is added.
                if (itemQty < _finalQty)
                {
                    if (DeriveNegativeStockMode(item) == "Warn")
                    {
                        if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"), itemQty), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            rowindex = _invoice.AddItem(itemDetails, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out msg);
                            isItemAdded = true;
                            // Each successful add beeps at 800 Hz for 100 ms unless the
                            // ScannerBeepOff key exists in the app settings.
                            if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                                System.Console.Beep(800, 100);
                        }
                    }
                    else if (DeriveNegativeStockMode(item) == "Ignore")
                    {
                        rowindex = _invoice.AddItem(itemDetails, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out msg);
                        isItemAdded = true;
                        if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                            System.Console.Beep(800, 100);
                    }
                    else if (DeriveNegativeStockMode(item) == "Stop")
                    {
                        WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock")), MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (itemQty >= _finalQty)
                {
                    rowindex = _invoice.AddItem(itemDetails, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out msg);
                    isItemAdded = true;
                    if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                        System.Console.Beep(800, 100);
                }
            }
            else {
                rowindex = _invoice.AddItem(itemDetails, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out msg);
                isItemAdded = true;
                if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                    System.Console.Beep(800, 100);
            }

            if (isItemAdded)
            {
                // rowindex is the row returned by the invoice's AddItem, and it is published so
                // the grid selects the new row.
                OnItemSelectionChanged(this, new GlobalEventArgs(rowindex)); //Pass the selected row in Barcode grid

                string salesPersonTagged = string.Empty;
                // In any mode other than Retail, the already tagged sales person number pre-fills
                // the tagging dialog.
                if (_invoice.IsSalesPersonTaggingMandatory()) // POS Mode SalesPerson Logged in or Old Behaviour
                {
                    if (_terminal.POSMode != NPOS.Types.Terminal.POSMode.Retail)
                    {
                        if (_invoice.TaggedSalesPerson.HasValue)
                            salesPersonTagged = _invoice.TaggedSalesPerson.SalesPersonNo;
                    }
                    // Items using the auto-quantity popup are always tagged. Other items are
                    // tagged only on their first scan in the bill, and a repeat scan returns
                    // before SalesPersonSelected is raised.
                    if (item.AutoQtyPopUp == 1)
                        ShowSalesPersonUI(salesPersonTagged);
                    else
                    { if (_allowZeroQty) return;
                      ShowSalesPersonUI(salesPersonTagged);
                    }
                    //Update the grid based on response from tagging UI
                    OnSalesPersonSelected(this, new GlobalEventArgs(EventArgs.Empty));
                }
            }

        }

        /// <summary>
        /// Widens the container to 525 while keeping the grid's height. It records
        /// TaskpadExpandedManually so the expanded state can be checked elsewhere through
        /// AppContext.
        /// </summary>
        public void ExpandView(Size currentGridSize)
        {
            if (!AppContext.HasSettings<bool>("TaskpadExpandedManually"))
                AppContext.AddSetting<bool>("TaskpadExpandedManually", true);
            Size newSize = new Size(525, currentGridSize.Height );
            OnViewContainerSizeChangeRequested(this, new GlobalEventArgs(newSize));
        }

        /// <summary>
        /// Returns the container to the fixed 325 x 275 size and clears the TaskpadExpandedManually
        /// flag set by ExpandView.
        /// </summary>
        public void RestoreView()
        {
            Size newSize = new Size(325, 275);
            if (AppContext.HasSettings<bool>("TaskpadExpandedManually"))
                AppContext.RemoveSetting<bool>("TaskpadExpandedManually");
            OnViewContainerSizeChangeRequested(this, new GlobalEventArgs(newSize));
        }

        /// <summary>
        /// Publishes ItemFilterChanged with empty data so that subscribers reapply the item filter.
        /// </summary>
        public void RaiseEvent()
        {
            OnItemFilterChanged(this, new GlobalEventArgs(EventArgs.Empty));
        }

        /// <summary>
        /// Shows a modal viewer with the item's image and prices. It is refused with a warning when
        /// the policy is "NONE", and it returns silently when the barcode is not found in the item
        /// master. The reader receives the naming convention together with the barcode, article,
        /// category, description and item id values, from which it locates the image.
        /// </summary>
        public void ViewImage(Item item)
        {
            if (_imageReader.ToUpper() == "NONE")
            {
                WindowsHelper.ShowMessage("User is not allowed to view the image as per policy [Display Item Image at POS].", MessageBoxIcon.Warning);
            }
            else {
                ItemInfo itemDetails = ItemInfo.Get(item.Barcode, true);
                if (!itemDetails.HasValue) return;

                string imgConvention = itemDetails.ImageConvention;
                string barcode = itemDetails.Barcode;
                string itemId = itemDetails.ItemId;
                string cat1 = itemDetails.Cat1;
                string cat2 = itemDetails.Cat2;
                string cat3 = itemDetails.Cat3;
                string cat4 = itemDetails.Cat4;
                string cat5 = itemDetails.Cat5;
                string cat6 = itemDetails.Cat6;
                string desc1 = itemDetails.Desc1;
                string desc2 = itemDetails.Desc2;
                string desc3 = itemDetails.Desc3;
                string desc4 = itemDetails.Desc4;
                string desc5 = itemDetails.Desc5;
                string desc6 = itemDetails.Desc6;
                string articleId = itemDetails.ArticleId;

                Image imgItemImage = _itemImageReader.GetItemImage(imgConvention, barcode, articleId, cat1, cat2, cat3, cat4, cat5, cat6, desc1, desc2, desc3, desc4, desc5, desc6, itemId);

                IXLEDEX.SharedUI.xctlImageViewer frmImageViewer = new IXLEDEX.SharedUI.xctlImageViewer(imgItemImage, barcode, itemDetails.RSP, itemDetails.MRP,
                                                                                                 itemDetails.ItemId, itemDetails.Division, itemDetails.Section, 
                                                                                                 itemDetails.Department, itemDetails.Article);
                frmImageViewer.ShowDialog();
            }
        }

        /// <summary>
        /// Only POS mode restricts adding: it is disabled when the user may neither sell nor
        /// return. Order, Retail and other modes always allow it.
        /// </summary>
        public bool AllowAddItemEnabled
        {
            get
            {
                if (_terminal.POSMode == NPOS.Types.Terminal.POSMode.POS)
                {
                    if (_invoice.IsExecuteAllowed("AllowSale") == false && _invoice.IsExecuteAllowed("AllowReturn") == false)
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// The ampersand marks the following letter as the button's keyboard mnemonic, so Alt+A
        /// triggers it in both captions.
        /// </summary>
        public string BtnSelect_Text
        {
            get
            {
                return _terminal.POSMode == NPOS.Types.Terminal.POSMode.Order ? "&Add To Slip" : "&Add To Bill";
            }
        }
        #endregion

        #region "Protected methods"
        /// <summary>
        /// Method to Bind the Presentation model to the Domain Entity.
        /// </summary>
        protected override void BindToDomainModels()
        {
        }
        /// <summary>
        /// Method to Unbind all the data bindings.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
        }
        #endregion

        #region "Event Handlers"

        /// <summary>
        /// The event data is expected to be an integer row serial; int.Parse throws if it is not.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            _selectedItemSerial = int.Parse(e.EventData.ToString());
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Hosts the multi-price list in a borderless, centred window-modal region. The region and
        /// its modal behaviour are added only once, so on later calls the new form created here is
        /// not registered. The list view is built from the barcode, item name and price table only
        /// when the region does not already hold it.
        /// </summary>
        private void ShowMultiPriceUI(ItemInfo item, DataTable applicablePrices)
        {
            Form popUp = new Form();
            popUp.StartPosition = FormStartPosition.CenterScreen;
            popUp.ControlBox = false;
            popUp.Text = "";
            popUp.WindowState = FormWindowState.Normal;
            popUp.FormBorderStyle = FormBorderStyle.None;

            if (!RegionManager.Instance.ContainsRegion("MultiPriceList"))
                RegionManager.Instance.RegisterRegion("MultiPriceList", popUp);
            if (!RegionManager.Instance.GetRegion("MultiPriceList").HasBehavior(RegionBehaviorNames.WindowModal))
                RegionManager.Instance.GetRegion("MultiPriceList").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            ViewPart multiPriceList = null;

            if (!RegionManager.Instance.GetRegion("MultiPriceList").ContainsView("MultiPriceListView"))
                multiPriceList = Unity.Instance.Resolve<MultiPriceList>(
                        new ParameterOverride("barCode", item.Barcode),
                        new ParameterOverride("itemName", item.Name),
                        new ParameterOverride("applicablePrices", applicablePrices)
                        );

            RegionManager.Instance.GetRegion("MultiPriceList").AddView(multiPriceList, "MultiPriceListView");
            if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                System.Console.Beep(800, 100);
            RegionManager.Instance.GetRegion("MultiPriceList").ShowView("MultiPriceListView");
        }

        /// <summary>
        /// Opens the quantity and price popup only for items whose master AutoQtyPopup flag is
        /// true. It is public, so the same popup can be opened in edit mode, although the row
        /// serial passed is always 0. Its result comes back through AutoQtyPopUpClosed.
        /// </summary>
        public void ShowAutoQtyPopupUI(ItemInfo itemDetails, decimal RSP, decimal qtyToShow, bool isInEditMode)
        {
            if (itemDetails.AutoQtyPopup != true)
                return;

            Form popUp = new Form();
            popUp.StartPosition = FormStartPosition.CenterScreen;
            popUp.ControlBox = false;
            popUp.Text = "";
            popUp.WindowState = FormWindowState.Normal;
            popUp.FormBorderStyle = FormBorderStyle.None;
            if (!RegionManager.Instance.ContainsRegion("AutoQtyPopUp"))
                RegionManager.Instance.RegisterRegion("AutoQtyPopUp", popUp);
            if (!RegionManager.Instance.GetRegion("AutoQtyPopUp").HasBehavior(RegionBehaviorNames.WindowModal))
                RegionManager.Instance.GetRegion("AutoQtyPopUp").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            ViewPart autoQtyPopUpUI = null;
            UserAction action = null;
            if (isInEditMode)
                action = new UserAction(UserActions.EditMode, null);
            else
                action = new UserAction(UserActions.NewMode, null);
            // The view is created and added only when the region does not already contain it;
            // otherwise the existing view is shown again.
            if (!RegionManager.Instance.GetRegion("AutoQtyPopUp").ContainsView("AutoQtyPopupView"))
            {
                autoQtyPopUpUI = Unity.Instance.Resolve<AutoQtyPopUpUI>(
                        new ParameterOverride("itemInfo", itemDetails),
                        new ParameterOverride("RSP", RSP),
                        new ParameterOverride("qtyToShow", qtyToShow),
                        new ParameterOverride("itemSerial", 0),
                        new ParameterOverride("action", action)
                        );
                RegionManager.Instance.GetRegion("AutoQtyPopUp").AddView(autoQtyPopUpUI, "AutoQtyPopupView");
            }
            if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                System.Console.Beep(800, 100);
            RegionManager.Instance.GetRegion("AutoQtyPopUp").ShowView("AutoQtyPopupView");
        }

        /// <summary>
        /// Event data is a comma-separated "accepted,quantity,price" string. Example: "1,3,45.50"
        /// sets _finalQty to 3 and _finalRSP to 45.50. Any first field other than 1 leaves
        /// _finalQty unchanged and clears _finalRSP, so the item keeps its applicable price.
        /// </summary>
        private void HandleAutoQtyPopClosed(object sender, GlobalEventArgs e)
        {
            string[] retVal = ((string)e.EventData).Split(',');

            _priceAndQtyChangeAccepted = DBValueToCLRConverter.ToInt(retVal[0], 0);

            if (_priceAndQtyChangeAccepted == 1)
            {
                _finalQty = DBValueToCLRConverter.ToDecimal(retVal[1]);
                _finalRSP = DBValueToCLRConverter.ToDecimal(retVal[2], 0.00m);
            }
            else {
                _finalRSP = null;
            }

        }

        /// <summary>
        /// Event data is "selected,RSP,MRP"; the chosen prices replace _applicableRSP and
        /// _applicableMRP that AddItem sends to the invoice.
        /// </summary>
        private void HandleMultiPriceListClosed(object sender, GlobalEventArgs e)
        {
            string[] retVal = ((string)e.EventData).Split(',');

            _priceSelected = DBValueToCLRConverter.ToInt(retVal[0], 0);
            _applicableRSP = DBValueToCLRConverter.ToDecimal(retVal[1]);
            _applicableMRP = DBValueToCLRConverter.ToDecimal(retVal[2]);
        }

        /// <summary>
        /// "Policy" defers to the NegativeStockCheckMode policy setting; any other value from the
        /// item is used as it stands. AddItem compares the result with "Warn", "Ignore" and "Stop".
        /// </summary>
        private string DeriveNegativeStockMode(Item item)
        {
            if (item.NegativeStockAlert == "Policy")
                return PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            else
                return item.NegativeStockAlert;
        }

        /// <summary>
        /// Opens a modal tagging dialog pre-filled with the given number; the UI is unloaded and
        /// the form disposed before the result is used. On OK, a known sales person is tagged to
        /// row _selectedItemSerial. An unknown number removes that row, because tagging is
        /// mandatory here. Any other result leaves the item untagged.
        /// </summary>
        private void ShowSalesPersonUI(string salesPersonTagged)
        {
            SalespersonTaggingPresenter controller = new SalespersonTaggingPresenter();
            controller.SalesPersonNo = salesPersonTagged;
            controller.Loadvalues();

            Form objform = WindowsHelper.LoadControlInForm(controller.UI, "Sales Person Tagging", true);
            objform.MaximizeBox = false;
            objform.MinimizeBox = false;
            objform.ControlBox = false;
            objform.StartPosition = FormStartPosition.CenterParent;
            objform.FormBorderStyle = FormBorderStyle.FixedSingle;

            DialogResult dResult = objform.ShowDialog();
            WindowsHelper.UnloadControlFromForm(objform, controller.UI);
            objform.Dispose();

            if (dResult == DialogResult.OK)
            {
                SalesPersonInfo salesPerson = SalesPersonInfo.Get(controller.SalesPersonNo);
                if (salesPerson.HasValue)
                    _invoice.AddItemSalesPerson(_selectedItemSerial, salesPerson.SalesPersonId);
                else
                {
                    WindowsHelper.ShowMessage("No sales person is available, but as per policy sales person tagging is mandatory." + Environment.NewLine + "Removing scanned item.", MessageBoxIcon.Error);
                    _invoice.RemoveItem(_selectedItemSerial);
                }
            }
        }
        #endregion
    }
}
