/*
 * Presentation model for an item price screen. It binds one BindingSource to the model's item
 * table and another to a view of its price table, sets grid captions, formats, widths and
 * read-only flags, and filters the price grid to the currently selected item, newest first. Items
 * arrive through a lookup dialog, a typed barcode, or an item selection view shown modally in the
 * "ItemSelectionForItemPrices" region, whose "SelectedItemPopulating" events are handled here. The
 * constructor registers the region and event subscriptions, and OnDispose removes them. Billing
 * commands forward to the model, and Save persists through it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1Input;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Security;
using VeldeBex.EventBroker;

using Common.Types.ItemSelection;
using Common.ItemSelection.UI.WinForm;
using NPOS.Types.ItemMaster;
using NPOS.Types;
using NPOS.Types.ItemPriceMgmt;
using IXLEDEX.ItemPriceMgmt.Business;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.ItemPriceMgmt.UI.WinForm.Presentation
{
    public class ItemPriceMgmtPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Declarations

        /// <summary>
        /// Owned by this class: UnbindFromDomainModels disposes it and sets the field to null.
        /// </summary>
        private IItemPriceMgmtModel _itemPrice;
        private BindingSource _items;
        /// <summary>
        /// Bound to the DefaultView of the model's price table; its Sort and Filter are reset
        /// whenever the current item row changes.
        /// </summary>
        private BindingSource _itemPriceList;
        /// <summary>
        /// Hidden host form registered as the region in which the item selection view is shown with
        /// window-modal behavior.
        /// </summary>
        private Form _multiPrice;
		
		/// <summary>
		/// Options passed by name to the item selection UI's constructor; ShowItemSelectionUI
		/// resets them before every resolve.
		/// </summary>
		private bool _qtyRequired;
		private bool _rateRequired;
		private bool _allowQtyAccess;
		private bool _allowRateAccess;
		private bool _isAdvanceSearchApplicable;
        private bool _populateAllAtOnce;

        private string _barcode;
        /// <summary>
        /// Number of most recent prices to mark for billing; null means no value entered, and Save
        /// clears it.
        /// </summary>
        private int? _lastNPrice = null;
        private int _itemSerialNo = 0;
        private bool _itemLoadingSkipped = false;

        #endregion
        #region Constructors

        /// <summary>
        /// Order matters: the region is registered before it is fetched to add the modal behavior,
        /// and subscriptions and bindings are in place before the read-only message is shown.
        /// </summary>
        public ItemPriceMgmtPresentation(IItemPriceMgmtModel itemprice)
        {
            _itemPrice = itemprice;
            DisplayName = "Item Price Management";
            _items = new BindingSource();
            _itemPriceList = new BindingSource();
            _multiPrice=new Form();
            _multiPrice.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("ItemSelectionForItemPrices", _multiPrice);
            RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            this.BindToDomainModels();
            // if the model is set as readonly, show readonly instance reason in messagebox
            if (_itemPrice.IsReadOnly) WindowsHelper.ShowReadOnlyInstanceMessage(_itemPrice.ReadOnlyReason);
        }

        /// <summary>
        /// Undoes the constructor: the view is removed before its region is unregistered, and both
        /// event subscriptions are released before the model is unbound.
        /// </summary>
        protected override void OnDispose()
        {
            if (RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").ContainsView("ItemSelectionView"))
                RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").RemoveView("ItemSelectionView");
            RegionManager.Instance.UnregisterRegion("ItemSelectionForItemPrices");
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);
            this.UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion
        #region Properties

        public int? LastNPrice
        {
            get { return _lastNPrice; }
            set { _lastNPrice = value; }
        }

        public string Barcode
        {
            get { return _barcode; }
            // Leading zeros are dropped before the value is stored, so "000123" becomes "123" and
            // an all-zero barcode becomes an empty string.
            set { _barcode = value.TrimStart('0'); }
        }

        public BindingSource ItemList
        {
            get { return this._items; }
        }

        public BindingSource ItemPriceList
        {
            get { return this._itemPriceList; }
        }

        public override bool IsDirty
        {
            // Dirty state comes from the model, not from the base property that the setter writes.
            get { return ((IBusinessObject)_itemPrice).IsDirty; }
            protected set { base.IsDirty = value; }
        }

        #endregion

        /// <summary>
        /// Although the lookup allows checkbox multi-selection, only the first selected row is
        /// loaded. An empty selection returns without changes. The barcode passes through the
        /// Barcode property, so leading zeros are trimmed before ItemInfo.Get.
        /// </summary>
        public void LookupItems()
        {
            string errorReason = String.Empty;
            LookupManager lookUp = new LookupManager();
            lookUp.Show(ApplicationLookups.MultiPriceItemLookup, LookupSelectionModes.CheckBoxSelect);
            System.Data.DataRow[] itemRow = lookUp.GetSelection();
            if (itemRow.Length == 0) return;
            string itemId = DBValueToCLRConverter.ToString(itemRow[0]["ItemId"]);
            this.Barcode = DBValueToCLRConverter.ToString(itemRow[0]["Barcode"]);

            ItemInfo item = ItemInfo.Get(this.Barcode, true);
            _itemPrice.LoadItem(item,out errorReason);
            if (!string.IsNullOrEmpty(errorReason)) WindowsHelper.ShowMessage(errorReason, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Each call resolves a new ItemSelectionUI from the Unity container. The ParameterOverride
        /// names must match that constructor's parameter names. Any view already under
        /// "ItemSelectionView" is removed first, so the region never holds two views with that
        /// name.
        /// </summary>
        public void ShowItemSelectionUI()
        {
            _qtyRequired = false;
			_rateRequired = false;
		    _allowQtyAccess = false;
			_allowRateAccess = false;
		    _isAdvanceSearchApplicable = true;
            _populateAllAtOnce = false;
			
			Microsoft.Practices.Unity.IUnityContainer container = VeldeBex.Unity.Instance;
			

            ViewPart itemselection = container.Resolve<Common.ItemSelection.UI.WinForm.ItemSelectionUI>(
					new ParameterOverride("populateAllAtOnce", _populateAllAtOnce),
					new ParameterOverride("qtyRequired", _qtyRequired),
					new ParameterOverride("rateRequired", _rateRequired),
					new ParameterOverride("allowQtyAccess", _allowQtyAccess),
					new ParameterOverride("allowRateAccess", _allowRateAccess),
					new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable)
				);

            if (RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").ContainsView("ItemSelectionView"))
                RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").RemoveView("ItemSelectionView");
            RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").AddView(itemselection, "ItemSelectionView");
            RegionManager.Instance.GetRegion("ItemSelectionForItemPrices").ShowView("ItemSelectionView");
        }

        /// <summary>
        /// An empty string returns without loading. Otherwise the trimmed barcode is resolved to an
        /// ItemInfo, and any reason returned by the model is shown as an information message.
        /// </summary>
        public void LoadItem(string barCode)
        {
            string errorReason = String.Empty;
            if (barCode == "") return;
            this.Barcode = barCode;
            ItemInfo item = ItemInfo.Get(this.Barcode, true);
            _itemPrice.LoadItem(item, out errorReason);
            if (!string.IsNullOrEmpty(errorReason)) WindowsHelper.ShowMessage(errorReason, MessageBoxIcon.Information);
        }

        /// <summary>
        /// If the model's Save throws, the success message, the reset of the last-N count and the
        /// binding refresh are all skipped.
        /// </summary>
        public void Save()
        {
            this._itemPrice.Save();
            WindowsHelper.ShowSaveSuccessful();
            this._lastNPrice = null;
            OnDataBindingChanged();
        }

        /// <summary>
        /// Needs edit rights on ItemPriceMgmtModel and a model that is not read-only. The view
        /// hears of changes through the IsDirty forwarding in _itemPrice_PropertyChanged.
        /// </summary>
        public bool SaveEnabled
        {
            get { return AuthorizationRules.CanEditObject(typeof(ItemPriceMgmtModel)) && !_itemPrice.IsReadOnly; }
        }

        public bool ItemListEditingAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// Does nothing without a model. CurrentChanged is subscribed before DataSource is
        /// assigned, so any current-row change raised by the assignment already updates the price
        /// filter.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_itemPrice == null) return;
            _itemPrice.PropertyChanged += new PropertyChangedEventHandler(_itemPrice_PropertyChanged);
            _items.CurrentChanged += new EventHandler(_itemsBindingSource_CurrentChanged);
            _items.DataSource = _itemPrice.Items;
            _itemPriceList.DataSource = _itemPrice.ItemPrices.DefaultView;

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

            // Item columns that the model refuses to edit under the "Items" table name are flagged
            // read-only. Other columns keep their default.
            foreach (DataColumn dc in _itemPrice.Items.Columns)
                if (!_itemPrice.CanEditColumn("Items", dc.ColumnName)) dc.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);

            _itemPrice.Items.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 40);
            _itemPrice.Items.AvailablePricesColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 40);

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

            _itemPrice.ItemPrices.ApplicableColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _itemPrice.ItemPrices.EffectiveDateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 25);
            _itemPrice.ItemPrices.RSPColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 30);
            _itemPrice.ItemPrices.MRPColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 30);

            // Every price column except Applicable is read-only, so the Applicable checkbox is the
            // only price cell a user can change.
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
        /// Only PropertyChanged is detached here. The model is then disposed and the field cleared,
        /// so later calls to BindToDomainModels return at once.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_itemPrice == null) return;
            _itemPrice.PropertyChanged -= new PropertyChangedEventHandler(_itemPrice_PropertyChanged);
            _itemPrice.Dispose();
            _itemPrice = null;
        }


        #region Events
        #region Domain Events

        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
        }

        /// <summary>
        /// Results go back to the publisher through the event data, not a return value. A LoadItem
        /// result of 0 counts as failure and carries the model's reason. Any exception becomes a
        /// failure with its message instead of reaching the publisher.
        /// </summary>
        private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            string errorReason=string.Empty;
            PopulateItemEventArgs eventData = (PopulateItemEventArgs)e.EventData;
            int itemMaximumRows = eventData.MaxLength;
            try
            {
                string barCode = DBValueToCLRConverter.ToString(eventData.ItemRow["Barcode"]);
                ItemInfo item = ItemInfo.Get(barCode, true);
                // Zero from LoadItem marks this item as not populated.
                if (_itemPrice.LoadItem(item,out errorReason) == 0)
                {
                    eventData.ErrorReason = errorReason;
                    eventData.IsPopulationSuccessful = false;
                    return;
                }
                // The reason is cleared on success so that a stale message from an earlier failure
                // is not reported.
                eventData.ErrorReason = string.Empty;
                eventData.IsPopulationSuccessful = true;
            }
            catch (System.Exception ex)
            {
                eventData.IsPopulationSuccessful = false;
                eventData.ErrorReason = ex.Message;
            }
        }

        #endregion
       
        /// <summary>
        /// Runs on every change of the current item row and does nothing when there is none.
        /// </summary>
        private void _itemsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if(_items.Current != null)
            {
                DataRow dr = ((DataRowView)_items.Current).Row;
                string itemid = DBValueToCLRConverter.ToString(((DataRowView)_items.Current).Row["ItemId"]);
                this._itemPriceList.Sort = "EffectiveDate desc";
                // Single quotes are doubled for the DataView filter syntax. An id AB'1 yields
                // ItemId='AB''1', and a null id yields ItemId=''.
                this._itemPriceList.Filter = "ItemId='" + (itemid ?? string.Empty).Replace("'", "''") + "'";
            }
        }

        /// <summary>
        /// Acts on every loaded price list, not only the current item.
        /// </summary>
        public void AllowAvailablePricesForBilling()
        {
           this._itemPrice.ApplyAllPricesForBillingInLoadedPriceLists();
        }

        /// <summary>
        /// Reverse of AllowAvailablePricesForBilling, across all loaded price lists.
        /// </summary>
        public void DisAllowAvailablePricesForBilling()
        {
            this._itemPrice.RemoveAllPricesForBillingFromLoadedPriceLists();
        }

        /// <summary>
        /// Null and 0 both show the same resource message and stop. Any other value is passed on,
        /// so 3 asks the model to mark the three latest prices of each loaded list for billing.
        /// </summary>
        public void ApplyAvailableNPricesForBilling()
        {
            if (_lastNPrice == null)
            {
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("ItemPrice_NumericValue"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }

            if (_lastNPrice.Value == 0)
            {
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("ItemPrice_NumericValue"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            this._itemPrice.ApplyLastNPriceForBillingInLoadedPriceLists(_lastNPrice.Value);
        }

        /// <summary>
        /// Acts only on the item at the current grid position. With no current row it is a no-op.
        /// </summary>
        public void CheckAllAvailablePricesForBilling()
        {
            if (_items.Current == null) return;
            string itemid = DBValueToCLRConverter.ToString(((DataRowView)_items.Current).Row["ItemId"]);
            this._itemPrice.ApplyAllPricesForBillingForItem(itemid);
        }

        /// <summary>
        /// Counterpart of CheckAllAvailablePricesForBilling for the current item, with the same
        /// no-op when no row is current.
        /// </summary>
        public void UncheckAllAvailablePricesForBilling()
        {
            if (_items.Current == null) return;
            string itemid = DBValueToCLRConverter.ToString(((DataRowView)_items.Current).Row["ItemId"]);
            this._itemPrice.RemoveAllPricesForBillingForItem(itemid);
        }
        /// <summary>
        /// Forwards every model property name to the view. An IsDirty change also re-raises
        /// SaveEnabled, because that property is derived and has no event of its own.
        /// </summary>
        public void _itemPrice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            OnPropertyChanged(e.PropertyName);
            if (e.PropertyName == "IsDirty") OnPropertyChanged("SaveEnabled");
        }

        /// <summary>
        /// Removes the current item through the model by its ItemId. With no current row it is a
        /// no-op.
        /// </summary>
        public void RemoveItem()
        {
            if (_items.Current == null) return;
            string itemid = DBValueToCLRConverter.ToString(((DataRowView)_items.Current).Row["ItemId"]);
            _itemPrice.RemoveItem(itemid);
        }
        #endregion
    }
}
