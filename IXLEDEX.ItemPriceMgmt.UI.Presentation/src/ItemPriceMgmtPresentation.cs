/*
 * Connects the item price management screen to an IItemPriceMgmtModel: one grid lists loaded
 * items, a second lists the prices of whichever item is current, and the Applicable column is the
 * only editable one. Items reach the model in three ways: through a lookup (LookupItems), a typed
 * barcode (LoadItem), or the "SelectedItemPopulating" broker event raised by the modal item
 * selection view. All three build an ItemInfo from a barcode and call the model's LoadItem. The
 * constructor creates the binding sources, registers the modal selection region, subscribes to the
 * broker and binds column metadata; OnDispose undoes these in reverse. Billing mutators forward to
 * the model, and model property changes are relayed to the view.
 */
using System;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1Input;

using DevExpress.XtraEditors.Controls;

using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Lookup;

using NPOS.Types;
using NPOS.Types.ItemSelection;
using NPOS.Types.ItemPriceMgmt;
using NPOS.Types.ItemMaster;

using IXLEDEX.ItemPriceMgmt.Business;

using IXLEDEX.SharedUI;


namespace IXLEDEX.ItemPriceMgmt.UI.Presentation
{
   /// <summary >
   /// This class represents the displayable part(s) of the Item Price Management module
   /// </summary>
   public class ItemPriceMgmtPresentation : PresentationModelBase
   {
      #region Private Variables

      /// <summary>
      /// Cleared to null by UnbindFromDomainModels, after which the null guards in
      /// BindToDomainModels and UnbindFromDomainModels return early.
      /// </summary>
      IItemPriceMgmtModel _itemPrice = null;

      /// <summary>
      /// Bound to the model's Items table; moving its current row refilters the price list through
      /// _itemsBindingSource_CurrentChanged.
      /// </summary>
      BindingSource _items = null;
      /// <summary>
      /// Bound to the default view of ItemPrices, so the Sort and Filter set here act on that
      /// shared view.
      /// </summary>
      BindingSource _itemPriceList = null;
      /// <summary>
      /// Host window for the "ItemSelectionForItemPrices" region, shown modally and centred on
      /// screen.
      /// </summary>
      System.Windows.Forms.Form _multiPrice;

      /// <summary>
      /// These flags are reset on every ShowItemSelectionUI call and passed to ItemSelectionUI as
      /// named constructor overrides.
      /// </summary>
      bool _qtyRequired = false;
      bool _rateRequired = false;
      bool _allowQtyAccess = false;
      bool _allowRateAccess = false;
      bool _isAdvanceSearchApplicable = false;
      bool _populateAllAtOnce = false;
      string _barcode = null;
      /// <summary>
      /// Null until the view sets it and reset to null after Save; ApplyAvailableNPricesForBilling
      /// refuses both null and 0.
      /// </summary>
      private int? _lastNPrice = null;
      int _itemSerialNo = 0;
      bool _itemLoadingSkipped = false;

      #endregion

      #region Constructor(s)

      public ItemPriceMgmtPresentation(IItemPriceMgmtModel itemprice)
      {
         // Assigned before BindToDomainModels runs, because binding reads the model's tables and
         // events.
         _itemPrice = itemprice;
         DisplayName = "Item Price Management";

         // Initialize Binding Source
         _items = new BindingSource();
         _itemPriceList = new BindingSource();
         _multiPrice = new System.Windows.Forms.Form();

         // The region name used here must match the one used in ShowItemSelectionUI and OnDispose,
         // because the region is looked up by that string.
         _multiPrice.StartPosition = FormStartPosition.CenterScreen;
         RegionManager.Instance.RegisterRegion("ItemSelectionForItemPrices", _multiPrice);
         RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));


         // Register all subscribers to ApplicationEventBroker
         ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
         // The same handler pairs are unregistered in OnDispose; each broker event is subscribed
         // by name.
         ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);
         // Called after both binding sources exist, since binding wires their events and data
         // sources.
         BindToDomainModels();

         // The model is still bound when it is read-only; only the message and SaveEnabled reflect
         // the state.
         if (_itemPrice.IsReadOnly)
            WindowsHelper.ShowReadOnlyInstanceMessage(_itemPrice.ReadOnlyReason);

      }

      #endregion

      #region Overrides

      /// <summary >
      /// Frees all resources held by the presentation model.
      /// </summary>
      protected override void OnDispose()
      {
         // The view exists only if ShowItemSelectionUI has run, so its presence is checked before
         // removal.
         if (RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").ContainsView("ItemSelectionView"))
            RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").RemoveView("ItemSelectionView");

         // The region is unregistered after its view is removed, so a later instance can register
         // the same name again.
         RegionManager.Instance.UnregisterRegion("ItemSelectionForItemPrices");
         // Unregister all subscribers from ApplicationEventBroker
         ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
         ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);
         // Unbind from all domain models
         UnbindFromDomainModels();
         // The base is disposed last, after the region, broker subscriptions and model binding
         // have been released.
         base.OnDispose();
      }

      #endregion

      #region Properties

      /// <summary>
      /// Gets or sets LastNPrice for combo-box value
      /// </summary>
      public Int32? LastNPrice
      {
         get { return _lastNPrice; }
         set { _lastNPrice = value; }
      }


      /// <summary >
      /// Gets or sets the barcode (leading zeros removed)
      /// </summary>
      public string Barcode
      {
         get { return _barcode; }
         // Only leading zeros are stripped: "000123" becomes "123" and "000" becomes an empty
         // string. The value must not be null, because TrimStart is called on it.
         set { _barcode = value.TrimStart(new char[] { '0' }); }
      }

      /// <summary>
      /// Gets the Binding Source for item list
      /// </summary>
      /// 

      public BindingSource ItemList
      {
         get { return _items; }
      }

      /// <summary>
      /// Gets the Binding Source for item price list
      /// </summary>
      /// 

      public BindingSource ItemPriceList
      {
         get { return _itemPriceList; }
      }

      /// <summary>
      /// Is the business object dirty (needs saving)?
      /// </summary>
      public override bool IsDirty
      {
         // The getter reports the model's dirty state, so a value written through the setter goes
         // only to the base and does not change what is read back.
         get { return _itemPrice.IsDirty; }
         protected set
         {
            base.IsDirty = value;
         }
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// Lookup items for the given lookup name
      /// </summary>
      public void LookupItems()
      {
         string errorMessage = String.Empty;
         LookupManager lkpManager = new LookupManager();
         // The lookup is shown first; only after it closes is its selection read.
         lkpManager.Show(ApplicationLookups.MultiPriceItemLookup);

         System.Data.DataRow[] drArr = lkpManager.GetSelection();
         // If nothing was chosen the method returns without touching the model; if several rows
         // were chosen, only the first is used.
         if (drArr.Length == 0)
            return;

         string itemId = DBValueToCLRConverter.ToString(drArr[0]["ItemId"], "");
         // Assigned through the Barcode property, so leading zeros are removed before ItemInfo.Get
         // receives it.
         Barcode = DBValueToCLRConverter.ToString(drArr[0]["Barcode"], "");
         ItemInfo itemInfo = ItemInfo.Get(Barcode, true);
         // Any error text is shown as an information message; the int returned by LoadItem is not
         // checked here.
         _itemPrice.LoadItem(itemInfo, out errorMessage);
         if (String.IsNullOrEmpty(errorMessage) == false)
         {
            WindowsHelper.ShowMessage(errorMessage, MessageBoxIcon.Information);
         }
      }


      /// <summary>
      /// Show Item Selection UI (Multi Price Item Selection UI)
      /// </summary>
      /// 
      public void ShowItemSelectionUI()
      {

         _qtyRequired = false;
         _rateRequired = false;
         _allowQtyAccess = false;
         _allowRateAccess = false;
         // Advanced search is the only option switched on; quantity and rate entry are off for
         // price selection.
         _isAdvanceSearchApplicable = true;
         _populateAllAtOnce = false;


         // Unity ParameterOverride matches constructor parameters by name, so each string must
         // equal a parameter name of the ItemSelectionUI constructor.
         ViewPart viewPart = Unity.Instance.Resolve<ItemSelectionUI>(new ParameterOverride("populateAllAtOnce", _populateAllAtOnce), new ParameterOverride("qtyRequired", _qtyRequired), new ParameterOverride("rateRequired", _rateRequired), new ParameterOverride("allowQtyAccess", _allowQtyAccess), new ParameterOverride("allowRateAccess", _allowRateAccess), new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable));

         // The view is added under "ItemSelectionView", the key that OnDispose checks before
         // removing it.
         RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").AddView(viewPart, "ItemSelectionView");

         RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").ShowView("ItemSelectionView");
      }

      /// <summary>
      /// Load item given barcode
      /// </summary>
      public void LoadItem(string barCode)
      {
         string errorMessage = String.Empty;
         // Only an empty string returns early; null reaches the Barcode setter.
         if (barCode == "")
            return;
         Barcode = barCode;
         ItemInfo itemInfo = ItemInfo.Get(Barcode, true);
         _itemPrice.LoadItem(itemInfo, out errorMessage);
         if (String.IsNullOrEmpty(errorMessage) == false)
         {
            WindowsHelper.ShowMessage(errorMessage, MessageBoxIcon.Information);
         }
      }

      /// <summary>
      /// Save
      /// </summary>
      public void Save()
      {
         _itemPrice.Save();
         WindowsHelper.ShowSaveSuccessful();
         // Clears the N value so the next "last N prices" action needs a fresh entry.
         _lastNPrice = null;
         // Raises a binding refresh so the view rereads its bound data after the save.
         base.OnDataBindingChanged();
      }

      /// <summary>
      /// Save Enabled
      /// </summary>
      public bool SaveEnabled
      {
         // Both conditions must hold: the user is authorized for ItemPriceMgmtModel and the model
         // is not read-only. Views learn of changes through the SaveEnabled notification raised
         // when IsDirty changes.
         get { return AuthorizationRules.CanGetObject(typeof(ItemPriceMgmtModel)) && !_itemPrice.IsReadOnly; }
      }

      /// <summary>
      /// Adding Item not allowed
      /// </summary>
      public bool ItemListEditingAllowed
      {
         // Always false, so the item grid never allows adding or editing rows directly.
         get { return false; }
      }



      #endregion

      #region Binding

      /// <summary>
      /// Binds to domain models
      /// </summary>
      protected override void BindToDomainModels()
      {
         if (ReferenceEquals(_itemPrice, null))
            return;



         // Handlers are attached before the data sources are assigned, so the first current item
         // can already filter the price list.
         _itemPrice.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_itemPrice_PropertyChanged);
         _items.CurrentChanged += new EventHandler(_itemsBindingSource_CurrentChanged);

         _items.DataSource = _itemPrice.Items;
         _itemPriceList.DataSource = _itemPrice.ItemPrices.DefaultView;

         // Marks the price table with EditOnRequestOff for the grid that displays it.
         _itemPrice.ItemPrices.AddTableProperty(ExtendedTableProperties.EditOnRequestOff, true);

         _itemPrice.Items.ItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
         _itemPrice.Items.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Item Name");
         _itemPrice.Items.POSActionColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "POS Action");
         _itemPrice.Items.AvailablePricesColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Available Prices");
         _itemPrice.Items.DivisionColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Division");
         _itemPrice.Items.SectionColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Section");
         _itemPrice.Items.DepartmentColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Department");
         _itemPrice.Items.ArticleColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Article");
         _itemPrice.Items.AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');

         // Items columns are made read-only wherever the model's CanEditColumn rule for "Items"
         // forbids editing.
         foreach (DataColumn dc in _itemPrice.Items.Columns)
         {
            if (_itemPrice.CanEditColumn("Items", dc.ColumnName) == false)
               dc.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
         }

         // Item Name and Available Prices each take 40 percent of the item grid's width.
         _itemPrice.Items.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 40);
         _itemPrice.Items.AvailablePricesColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 40);


         // Identifier and data-version columns are hidden from the price grid.
         _itemPrice.ItemPrices.ItemPriceIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
         _itemPrice.ItemPrices.ItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
         _itemPrice.ItemPrices.DataVersionColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
         _itemPrice.ItemPrices.ItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

         _itemPrice.ItemPrices.ApplicableColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Applicable");
         _itemPrice.ItemPrices.EffectiveDateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Effective From");
         _itemPrice.ItemPrices.RSPColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "RSP");
         _itemPrice.ItemPrices.MRPColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "MRP");


         _itemPrice.ItemPrices.EffectiveDateColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.ShortDateFormat);
         _itemPrice.ItemPrices.RSPColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatRate2Decimal);
         _itemPrice.ItemPrices.MRPColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatRate2Decimal);
         _itemPrice.ItemPrices.ApplicableColumn.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);

         // Widths add up to 100 percent: 15 + 25 + 30 + 30.
         _itemPrice.ItemPrices.ApplicableColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
         _itemPrice.ItemPrices.EffectiveDateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 25);
         _itemPrice.ItemPrices.RSPColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 30);
         _itemPrice.ItemPrices.MRPColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 30);


         // Applicable is the only editable price column; every other price column is set read-only
         // regardless of the model's own rules.
         foreach (DataColumn dc in _itemPrice.ItemPrices.Columns)
         {
            if (dc.ColumnName != _itemPrice.ItemPrices.ApplicableColumn.ColumnName)
            {
               dc.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            }
            else
            {
               dc.AddColumnProperty(ExtendedColumnProperties.ReadOnly, false);
            }
         }

      }

      /// <summary>
      /// Unbinds from domain models
      /// </summary>
      protected override void UnbindFromDomainModels()
      {
         if (ReferenceEquals(_itemPrice, null))
            return;

         // Only the model's PropertyChanged handler is detached here.
         _itemPrice.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_itemPrice_PropertyChanged);

         // The model is disposed and dropped, so no other member may use it after unbinding.
         _itemPrice.Dispose();
         _itemPrice = null;
      }

      /// <summary>
      /// Occurs when a Item is selected
      /// </summary>
      /// <param name="sender">Object raising the event</param>
      /// <param name="e">Parameters passed to the event</param>
      private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
      {
      }


      /// <summary>
      /// Handles "SelectedItemPopulating" event raised from Selection UI to populate the item row based on application logic. 
      /// </summary>
      private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
      {

         String barcode;
         string errorMessage = String.Empty;
         ItemInfo item;

         // The event data must be PopulateItemEventArgs; this cast runs outside the try block.
         PopulateItemEventArgs e1 = (PopulateItemEventArgs)e.EventData;
         int maxLength = e1.MaxLength;

         try
         {
            // The raw row barcode is used directly, without the Barcode property, so leading zeros
            // are kept here.
            barcode = DBValueToCLRConverter.ToString(e1.ItemRow["Barcode"], "");
            item = ItemInfo.Get(barcode, true);

            // A return value of 0 from LoadItem means failure. The result goes back to the
            // selection view through ErrorReason and IsPopulationSuccessful instead of a message
            // box.
            if (_itemPrice.LoadItem(item, out errorMessage) == 0)
            {
               e1.ErrorReason = errorMessage;
               e1.IsPopulationSuccessful = false;
               return;
            }
            else
            {
               e1.ErrorReason = "";
               e1.IsPopulationSuccessful = true;
            }
         }
         catch (Exception ex)
         {
            // Exceptions from the lookup or from loading are turned into a failed population
            // carrying the exception message.
            e1.IsPopulationSuccessful = false;
            e1.ErrorReason = ex.Message;
         }


      }

      private void _itemsBindingSource_CurrentChanged(object sender, EventArgs e)
      {
         if (_items.Current != null)
         {
            DataRow dr = ((DataRowView)_items.Current).Row;
            string itemId = DBValueToCLRConverter.ToString(((DataRowView)_items.Current).Row["ItemId"], "");
            // Newest effective date first.
            _itemPriceList.Sort = "EffectiveDate desc";
            // Single quotes are doubled for the filter expression, so an id of A'1 becomes
            // ItemId='A''1'.
            _itemPriceList.Filter = "ItemId='" + itemId.Replace("'", "''") + "'";
         }
      }

      #endregion

      #region Mutators

      /// <summary>
      /// Applies to every price list currently loaded in the model.
      /// </summary>
      public void AllowAvailablePricesForBilling()
      {
         _itemPrice.ApplyAllPricesForBillingInLoadedPriceLists();
      }

      public void DisAllowAvailablePricesForBilling()
      {
         _itemPrice.RemoveAllPricesForBillingFromLoadedPriceLists();
      }

      /// <summary>
      /// A null or zero N shows the same resource message; any other value, including a negative
      /// one, is passed to the model.
      /// </summary>
      public void ApplyAvailableNPricesForBilling()
      {
         if (!_lastNPrice.HasValue)
         {
            WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("ItemPrice_NumericValue"), MessageBoxIcon.Stop, MessageBoxButtons.OK);
         }
         else if (_lastNPrice.Value == 0)
         {
            WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("ItemPrice_NumericValue"), MessageBoxIcon.Stop, MessageBoxButtons.OK);
         }
         else
            _itemPrice.ApplyLastNPriceForBillingInLoadedPriceLists(_lastNPrice.Value);
      }


      public void CheckAllAvailablePricesForBilling()
      {

         // These per-item actions act only on the current item row and do nothing when the item
         // list is empty.
         if (_items.Current == null)
            return;

         string itemId = DBValueToCLRConverter.ToString(((DataRowView)_items.Current).Row["ItemId"], "");
         _itemPrice.ApplyAllPricesForBillingForItem(itemId);

      }

      public void UncheckAllAvailablePricesForBilling()
      {
         if (_items.Current == null)
            return;

         string itemId = DBValueToCLRConverter.ToString(((DataRowView)_items.Current).Row["ItemId"], "");
         _itemPrice.RemoveAllPricesForBillingForItem(itemId);

      }



      #endregion

      #region Event Handling

      /// <summary>
      /// responding to notification that a property has been set
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public void _itemPrice_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
         // Every model property change is re-raised under the same name.
         OnPropertyChanged(e.PropertyName);

         // SaveEnabled is raised as well, so bound Save controls refresh when the dirty state
         // changes.
         if (e.PropertyName == "IsDirty")
            OnPropertyChanged("SaveEnabled");
      }

      #endregion

      #region Additional Methods

      /// <summary>
      /// Removes the current item from the model by its ItemId; does nothing when no item is
      /// current.
      /// </summary>
      public void RemoveItem()
      {
         if (_items.Current == null)
            return;

         string itemId = DBValueToCLRConverter.ToString(((DataRowView)_items.Current).Row["ItemId"], "");
         _itemPrice.RemoveItem(itemId);
      }

      #endregion
   }
}
