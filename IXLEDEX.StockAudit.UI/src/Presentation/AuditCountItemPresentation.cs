/*
 * Presentation model for one stock audit count. It wraps an IStockAuditCount domain object, shows
 * its item rows through a BindingSource and opens the item scan and item selection dialogs. The
 * constructor subscribes to broker events whose handlers either move the grid to a barcode or add
 * an item to the count, and OnDispose removes those subscriptions. Save and Post report the
 * count's Id through the broker-published AuditCountClosed event. UnbindFromDomainModels disposes
 * the domain object and sets it to null, so members that read _stockAuditCount fail until
 * BindToDomainModels runs again.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Types;
using static VeldeBex.Utilities;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using NPOS.Types.StockAudit;
using Common.ItemScan.UI;
using IXLEDEX.SharedUI;
using IXLEDEX.SharedUI.Presenter;
using IXLEDEX.StockAudit.Business;
using NPOS.Types.ItemSelection;

namespace IXLEDEX.StockAudit.UI.Presentation
{
    public class AuditCountItemPresentation:PresentationModelBase
    {
        #region Private Variables
        /// <summary>
        /// Domain object behind every pass-through property. Save replaces it after a Create, and
        /// UnbindFromDomainModels sets it to null.
        /// </summary>
        private IStockAuditCount _stockAuditCount;
        /// <summary>
        /// Grid source. BindToDomainModels points its DataSource at the current count's
        /// AuditCountItems table, so Current is a DataRowView.
        /// </summary>
        private BindingSource _AuditCountItems;
        private string _barCode;
        private string _itemName;
        /// <summary>
        /// Host window offered to the "ItemScan" region. It is used only if no region of that name
        /// exists yet.
        /// </summary>
        private Form ItemScan;
        private decimal _qty;
        private string _mode;
        private bool _isCodeValid;
        /// <summary>
        /// Backing field for Closed. It is separate from CycleClosed, which reads the domain
        /// object's own IsClosed.
        /// </summary>
        private bool _IsClosed;
        #endregion Private Variables

        #region Event
        public event EventHandler<GlobalEventArgs> AuditCountClosed;
        /// <summary>
        /// Raises AuditCountClosed directly. The constructor also registers this event with the
        /// broker under the same name, so broker listeners receive it too. With no handlers
        /// attached, nothing happens.
        /// </summary>
        private void OnAuditCountClosed(object sender, GlobalEventArgs e)
        {
            if (AuditCountClosed != null)
                AuditCountClosed(sender, e);
        }
        #endregion Event

        #region Private Variables

        private Form ItemSelection;
        /// <summary>
        /// These options are passed to ItemSelectionUI and later read by
        /// HandleSelectedItemPopulating to pick the quantity column. Only ShowItemSelectionUI sets
        /// them, so until it runs they are all false.
        /// </summary>
        private bool _qtyRequired;
        private bool _rateRequired;
        private bool _allowQtyAccess;
        private bool _allowRateAccess;
        private bool _populateAllAtOnce;
        private bool _isAdvanceSearchApplicable;
        /// <summary>
        /// These are true only when this instance registered the region itself, so OnDispose
        /// unregisters only regions it created and leaves ones made by another presenter.
        /// </summary>
        private bool _ownsItemScanRegion;
        private bool _ownsItemSelectionRegion;

        #endregion Private Variables

        /// <summary>
        /// Set to Open by Get. Save checks it for Create, and Post raises its event only when it is
        /// not null.
        /// </summary>
        private UserAction _lastAction = null;

        #region Constructor
        /// <summary>
        /// BindToDomainModels needs _stockAuditCount, so the field is assigned first. The region
        /// forms are created after binding.
        /// </summary>
        public AuditCountItemPresentation(IStockAuditCount stockAuditCount)
        {
            _stockAuditCount = stockAuditCount;
            DisplayName = "AuditCount Items";
            _AuditCountItems = new BindingSource();
            _isCodeValid = false;
            _mode = "A";
            // Links this object's AuditCountClosed event to the broker topic of the same name, so
            // Save and Post notifications reach other modules.
            ApplicationEventBroker.Instance.RegisterPublisher("AuditCountClosed", this, "AuditCountClosed");
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", new EventHandler<GlobalEventArgs>(HandleSelectedItemPopulating));
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemScanned", new EventHandler<GlobalEventArgs>(HandleItemScanned));
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedSearchItemPopulating", new EventHandler<GlobalEventArgs>(HandleSelectedSearchItemPopulating));
            BindToDomainModels();
            ItemScan = new Form();
            ItemScan.StartPosition = FormStartPosition.CenterScreen;
            // If another presenter already registered "ItemScan", the form created above is not
            // attached and _ownsItemScanRegion stays false.
            if (!RegionManager.Instance.ContainsRegion("ItemScan"))
            {
                RegionManager.Instance.RegisterRegion("ItemScan", ItemScan);
                _ownsItemScanRegion = true;
                // The region's window behaviour is made modal, so a view shown there blocks input
                // to the rest of the application until it closes.
                RegionManager.Instance.GetRegion("ItemScan").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }

            ItemSelection = new Form();
            ItemSelection.StartPosition = FormStartPosition.CenterScreen;
            if (!RegionManager.Instance.ContainsRegion("ItemSelection"))
            {
                RegionManager.Instance.RegisterRegion("ItemSelection", ItemSelection);
                _ownsItemSelectionRegion = true;
                RegionManager.Instance.GetRegion("ItemSelection").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }                       
        }

        #endregion Constructor

        #region IDisposable

        /// <summary>
        /// Teardown runs in order: broker links are removed, views are removed from their regions,
        /// owned regions are unregistered, and finally the domain object is unbound and disposed.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditCountClosed", this, "AuditCountClosed");
            // All subscriptions made in the constructor are removed here.
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", new EventHandler<GlobalEventArgs>(HandleSelectedItemPopulating));
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemScanned", new EventHandler<GlobalEventArgs>(HandleItemScanned));
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedSearchItemPopulating", new EventHandler<GlobalEventArgs>(HandleSelectedSearchItemPopulating));
            if (RegionManager.Instance.GetRegion("ItemSelection").ContainsView("ItemSelection"))
                RegionManager.Instance.GetRegion("ItemSelection").RemoveView("ItemSelection");
            if (_ownsItemSelectionRegion)
                RegionManager.Instance.UnregisterRegion("ItemSelection");

            // "ItemScan" is the view name ShowItemScanUI adds, so a scanner opened by this
            // instance is removed before the region is released.
            if (RegionManager.Instance.GetRegion("ItemScan").ContainsView("ItemScan"))
                RegionManager.Instance.GetRegion("ItemScan").RemoveView("ItemScan");
            if (_ownsItemScanRegion)
                RegionManager.Instance.UnregisterRegion("ItemScan");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion IDisposable

        #region Public Property

        /// <summary>
        /// This property and the ones below read straight through to the domain object and throw
        /// while it is unbound.
        /// </summary>
        public int Id
        {
            get { return _stockAuditCount.Id; }
        }
        public AuditJournalInfo AuditJournal
        {
            get { return _stockAuditCount.AuditJournal; }
        }
        public DateTime CountDate
        {
            get { return _stockAuditCount.CountDate; }
        }
        public string StockPointName
        {
            get { return _stockAuditCount.StockPoint.StockPointName; }
        }       
        public BindingSource AuditCountItems
        {
            get { return _AuditCountItems; }
        }

        /// <summary>
        /// Setting this marks the model dirty and raises change notification.
        /// UpdateCycleCountStatus writes the field directly and skips both.
        /// </summary>
        public bool Closed
        {
            get { return _IsClosed; }
            set 
            { 
                _IsClosed = value;
                MarkDirty();
                OnPropertyChanged("Closed");
            }
        }

        public bool CycleClosed
        {
            get 
            { 
                return _stockAuditCount.IsClosed;                
            }
        }

        /// <summary>
        /// Dirty state is taken from the domain object. The setter only forwards the value to the
        /// base class.
        /// </summary>
        public override bool IsDirty
        {
            get { return _stockAuditCount.IsDirty; }
            protected set
            {
                base.IsDirty = value;
            }
        }

        #endregion Public Property

        #region Public Methods

        /// <summary>
        /// Opens the scanner in the modal "ItemScan" region. If no stock point is set, it shows an
        /// error and resolves nothing.
        /// </summary>
        public void ShowItemScanUI()
        {
            if (!_stockAuditCount.StockPoint.HasValue)
            {
                WindowsHelper.ShowMessage("Stock point is not specified. Cannot scan an item.", MessageBoxIcon.Error);
                return;
            }

            //create the ItemScan UI while setting showAvailableQty parameter to false            
            StockAuditCountItemScannerPresentation pmodel = Unity.Instance.Resolve<StockAuditCountItemScannerPresentation>
                (new ParameterOverride("showAvailableQty", false));
            // The scanner presentation is injected as the view's "pmodel" constructor argument.
            // showAvailableQty=false hides available stock while counting.
            ViewPart ItemScanUI = Unity.Instance.Resolve<ItemScannerUI>(new ParameterOverride("pmodel", pmodel));

            // The view is added under the name "ItemScan", which is the name OnDispose checks for
            // when removing it.
            RegionManager.Instance.GetRegion("ItemScan").AddView(ItemScanUI, "ItemScan");
            RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScan");
        }

        /// <summary>
        /// The flags set here configure the selection view and also steer
        /// HandleSelectedItemPopulating. With qtyRequired and allowQtyAccess both true, the added
        /// quantity comes from the EntryQty column rather than SaleFactor.
        /// </summary>
        public void ShowItemSelectionUI()
        {
            _qtyRequired = true;
            _rateRequired = false;
            _allowQtyAccess = true;
            _allowRateAccess = false;
            _populateAllAtOnce = false;
            _isAdvanceSearchApplicable = true;

            ViewPart ItemSelectionUI = Unity.Instance.Resolve<ItemSelectionUI>(
                new ParameterOverride("populateAllAtOnce", _populateAllAtOnce),
                    new ParameterOverride("qtyRequired", _qtyRequired),
                        new ParameterOverride("rateRequired", _rateRequired),
                            new ParameterOverride("allowQtyAccess", _allowQtyAccess),
                                new ParameterOverride("allowRateAccess", _allowRateAccess), new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable));

            RegionManager.Instance.GetRegion("ItemSelection").AddView(ItemSelectionUI, "ItemSelectionView");
            RegionManager.Instance.GetRegion("ItemSelection").ShowView("ItemSelectionView");
        }

        /// <summary>
        /// Loads the count matching the criteria and records Open as the last action.
        /// OnDataBindingChanged then lets bound controls refresh against the loaded data.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Open);
            _stockAuditCount.Get(criteria);

            // A read-only count still loads. The user is only told the reason.
            if (_stockAuditCount.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_stockAuditCount.ReadOnlyReason);

            OnDataBindingChanged();
        }

        /// <summary>
        /// Persists the count and shows the success message. After a Create it swaps in a fresh
        /// domain object, then raises AuditCountClosed.
        /// </summary>
        public void Save()
        {
            _stockAuditCount.Save();
            // Id is read here because the Create branch below replaces _stockAuditCount. For
            // example, saving count 42 and then rebinding still reports 42.
            int savedId = Id;
            WindowsHelper.ShowSaveSuccessful();

            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Create)
                {
                    // Unbinding disposes the saved object. A new IStockAuditCount is then resolved
                    // and bound, which also re-registers the named Unity instance and repoints the
                    // grid.
                    UnbindFromDomainModels();
                    _stockAuditCount = Unity.Instance.Resolve<IStockAuditCount>();
                    BindToDomainModels();
                    OnDataBindingChanged();
                }               
            }
            // This is raised after any rebind, but carries the Id of the count that was just saved.
            OnAuditCountClosed(this, new GlobalEventArgs(savedId));
        }

        public void Post()
        {           
            // Button2 (No) is the default button, so pressing Enter does not post the count.
            if (MessageBox.Show(String.Format(VeldeBex.AppContext.ResourceManager.GetString("AuditCountItem_AskForStckPosting")), VeldeBex.AppContext.WinFormDefaultMessageCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {                
                // Status "C" is written on the domain object only; this method does not save it.
                _stockAuditCount.UpdateStatus("C");                
                // Listeners are told the count closed only when the user confirmed the posting
                // and some action has been recorded.
                if (_lastAction != null)
                {
                    OnAuditCountClosed(this, new GlobalEventArgs(Id));
                }
            }
        }

        /// <summary>
        /// Removes the grid's current row from the count by its AuditCountItemId. With no current
        /// row, nothing happens.
        /// </summary>
        public void RemoveItem()
        {
            if (AuditCountItems.Current == null)
                return;

            // A DBNull id becomes an empty string before it is passed to RemoveItem.
            string uniqueId = DBValueToCLRConverter.ToString(((DataRowView)AuditCountItems.Current).Row["AuditCountItemId"], "");
            _stockAuditCount.RemoveItem(uniqueId);
        }

        /// <summary>
        /// Opens the delayed search list for the count's stock point in a fixed-size modal dialog.
        /// The dialog result is not examined.
        /// </summary>
        public void SearchItem()
        {
            int stockpointId = _stockAuditCount.StockPoint.StockPointId;

            if (!_stockAuditCount.StockPoint.HasValue)
            {
                WindowsHelper.ShowMessage("Stock point is not specified. Cannot scan an item.", MessageBoxIcon.Error);
                return;
            }

            DelayedSearchItemListPresenter pmodel = new DelayedSearchItemListPresenter(stockpointId);
            pmodel.Load();

            Form f = WindowsHelper.LoadControlInForm(pmodel.UI, "Select Item", true);
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.FormBorderStyle = FormBorderStyle.FixedSingle;

            DialogResult dr = f.ShowDialog();

            // The control is unloaded from the form before the form and the presenter are
            // disposed, so disposing the form does not also dispose the presenter's UI.
            WindowsHelper.UnloadControlFromForm(f, pmodel.UI);
            f.Dispose();
            pmodel.Dispose();
        }

        /// <summary>
        /// Writes _IsClosed directly and forwards to the domain object. It does not call MarkDirty
        /// or raise a "Closed" change.
        /// </summary>
        public void UpdateCycleCountStatus(bool close)
        {
            _IsClosed = close;
            _stockAuditCount.UpdateCountStatus(close);               
        }

        #endregion Public Methods

        #region Public Properties (For Button Controls)
        /// <summary>
        /// True when the user may edit or create StockAuditCountModel and the count is still open.
        /// For example, create-only rights on an open count give true, and any rights on a closed
        /// count give false.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (AuthorizationRules.CanEditObject(typeof(StockAuditCountModel)))
                    if (!_stockAuditCount.IsClosed)
                        return true;
                    else
                        return false;
                else if (AuthorizationRules.CanCreateObject(typeof(StockAuditCountModel)))
                    if (!_stockAuditCount.IsClosed)
                        return true;
                    else
                        return false;
                else
                    return false;
            }
        }

        public bool PostEnabled
        {
            get 
            {
                return true;
            }
        }

        /// <summary>
        /// With no audit journal this is true. With a journal it is true only when the journal's
        /// status is "A".
        /// </summary>
        public bool CycleCloseEnabled
        {
            get 
            {
                if (AuditJournal.HasValue)
                {
                    if (AuditJournal.Status == "A")
                        return true;
                    else
                        return false;                    
                }
                else
                {
                    return true;
                }
            }
        }

        #endregion

        #region Protected Override Methods

        /// <summary>
        /// Returns early when unbound. Otherwise it hooks property changes, sets grid metadata on
        /// the items table, binds the grid and publishes the instance in Unity.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_stockAuditCount == null)
                return;
            _stockAuditCount.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_stockAuditCountItem_PropertyChanged);
            // The descriptive columns are made read-only. PhyQtyColumn is not given a ReadOnly
            // setting here.
            AddTableProperty(_stockAuditCount.AuditCountItems, ExtendedTableProperties.FilterStyle, 'D');
            AddColumnProperty(_stockAuditCount.AuditCountItems.ItemNameColumn, ExtendedTableProperties.ReadOnly, true);
            AddColumnProperty(_stockAuditCount.AuditCountItems.BarcodeColumn, ExtendedTableProperties.ReadOnly, true);
            AddColumnProperty(_stockAuditCount.AuditCountItems.DivisionColumn, ExtendedTableProperties.ReadOnly, true);
            AddColumnProperty(_stockAuditCount.AuditCountItems.SectionColumn, ExtendedTableProperties.ReadOnly, true);
            AddColumnProperty(_stockAuditCount.AuditCountItems.DepartmentColumn, ExtendedTableProperties.ReadOnly, true);

            AddTableProperty(_stockAuditCount.AuditCountItems, ExtendedTableProperties.ListMode, false);
            // The id columns stay hidden; rows are still found by AuditCountItemId in RemoveItem.
            AddColumnProperty(_stockAuditCount.AuditCountItems.AuditCountIdColumn, ExtendedColumnProperties.Visible, false);
            AddColumnProperty(_stockAuditCount.AuditCountItems.AuditCountItemIdColumn, ExtendedColumnProperties.Visible, false);
            AddColumnProperty(_stockAuditCount.AuditCountItems.BarcodeColumn, ExtendedColumnProperties.Visible, true);
            AddColumnProperty(_stockAuditCount.AuditCountItems.ItemIdColumn, ExtendedColumnProperties.Visible, false);
            AddColumnProperty(_stockAuditCount.AuditCountItems.ItemNameColumn, ExtendedColumnProperties.Visible, true);
            AddColumnProperty(_stockAuditCount.AuditCountItems.PhyQtyColumn, ExtendedColumnProperties.Visible, true);
            AddColumnProperty(_stockAuditCount.AuditCountItems.DivisionColumn, ExtendedColumnProperties.Visible, true);
            AddColumnProperty(_stockAuditCount.AuditCountItems.DepartmentColumn, ExtendedColumnProperties.Visible, true);
            AddColumnProperty(_stockAuditCount.AuditCountItems.SectionColumn, ExtendedColumnProperties.Visible, true);

            // The widths add up to 100 percent: four columns at 20 plus Department and Barcode at
            // 10 each.
            AddColumnProperty(_stockAuditCount.AuditCountItems.PhyQtyColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            AddColumnProperty(_stockAuditCount.AuditCountItems.ItemNameColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            AddColumnProperty(_stockAuditCount.AuditCountItems.DivisionColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            AddColumnProperty(_stockAuditCount.AuditCountItems.SectionColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            AddColumnProperty(_stockAuditCount.AuditCountItems.DepartmentColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            AddColumnProperty(_stockAuditCount.AuditCountItems.BarcodeColumn, ExtendedColumnProperties.WidthInPercentage, 10);

            AddColumnProperty(_stockAuditCount.AuditCountItems.PhyQtyColumn, ExtendedColumnProperties.Caption, "Quantity");
            AddColumnProperty(_stockAuditCount.AuditCountItems.ItemNameColumn, ExtendedColumnProperties.Caption, "Item Name");
            AddColumnProperty(_stockAuditCount.AuditCountItems.DivisionColumn, ExtendedColumnProperties.Caption, "Division");
            AddColumnProperty(_stockAuditCount.AuditCountItems.SectionColumn, ExtendedColumnProperties.Caption, "Section");
            AddColumnProperty(_stockAuditCount.AuditCountItems.DepartmentColumn, ExtendedColumnProperties.Caption, "Department");

            // The Sum flag asks the grid to total the counted quantity.
            AddColumnProperty(_stockAuditCount.AuditCountItems.PhyQtyColumn, ExtendedColumnProperties.Sum, true);
            _AuditCountItems.DataSource = _stockAuditCount.AuditCountItems;
            // The named registration lets other components resolve the current count.
            // ExternallyControlledLifetimeManager leaves disposal to this class, which disposes
            // the object in UnbindFromDomainModels.
            Unity.Instance.RegisterInstance<IStockAuditCount>("CurrentAuditCountItemModelInstance", _stockAuditCount, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// The handler is detached before disposal, and the field is set to null so a second call,
        /// or a later Bind on an unset model, returns early.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_stockAuditCount == null)
                return;

            _stockAuditCount.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_stockAuditCountItem_PropertyChanged);
            _stockAuditCount.Dispose();
            _stockAuditCount = null;
        }

        #endregion Protected Override Methods

        #region Handlers

        /// <summary>
        /// Forwards every domain property change under its own name. When IsClosed changes (in any
        /// letter case), it also asks the UI to re-read SaveEnabled and PostEnabled.
        /// </summary>
        private void _stockAuditCountItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            if (e.PropertyName.ToUpper() == "ISCLOSED")
            {
                OnPropertyChanged("SaveEnabled");
                OnPropertyChanged("PostEnabled");
            }

        }

        /// <summary>
        /// Moves the grid to the row whose BarCode equals the event data. If there is no match,
        /// Find returns -1 and the position stays where it was. Null event data is ignored.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (e.EventData == null)
                return;

            string barcode = e.EventData.ToString();

            int index = _AuditCountItems.Find("BarCode", barcode);
            if (index >= 0)
            {
                _AuditCountItems.Position = index;
            }
        }

        /// <summary>
        /// Uses the same lookup as HandleItemSelectionChanged, triggered by the scanner instead of
        /// the selection list.
        /// </summary>
        private void HandleItemScanned(object sender, GlobalEventArgs e)
        {
            if (e.EventData == null)
                return;

            string barcode = e.EventData.ToString();

            int index = _AuditCountItems.Find("BarCode", barcode);
            if (index >= 0)
            {
                _AuditCountItems.Position = index;
            }
        }

        /// <summary>
        /// Adds a selected item to the count and reports the outcome back through the event
        /// arguments instead of throwing. The cast is outside the try block, so a payload of the
        /// wrong type still throws.
        /// </summary>
        private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            PopulateItemEventArgs items = (PopulateItemEventArgs)e.EventData;
            string barCode;
            decimal qty;

            try
            {
                barCode = DBValueToCLRConverter.ToString(items.ItemRow["BarCode"], "");

                // If only qtyRequired is set, SaleFactor is used. For example, with
                // qtyRequired=true and allowQtyAccess=false, a row with SaleFactor 12 adds 12.
                if (_qtyRequired)
                {
                    if (_allowQtyAccess)
                        qty = DBValueToCLRConverter.ToDecimal(items.ItemRow["EntryQty"], decimal.Zero);
                    else
                        qty = DBValueToCLRConverter.ToDecimal(items.ItemRow["SaleFactor"], decimal.Zero);
                }
                else
                {
                    qty = DBValueToCLRConverter.ToDecimal(items.ItemRow["SaleFactor"], decimal.Zero);
                }                

                _stockAuditCount.AddItem(barCode, qty);
                items.IsPopulationSuccessful = true;
            }
            catch (Exception exp)
            {
                items.IsPopulationSuccessful = false;
                items.ErrorReason = exp.Message;
            }
        }

        /// <summary>
        /// Search results always add the SaleFactor quantity. The column reads happen before the
        /// try block, so only failures from AddItem are reported back through the arguments.
        /// </summary>
        private void HandleSelectedSearchItemPopulating(object sender, GlobalEventArgs e)
        {
            PopulateSearchItemEventArgs items = (PopulateSearchItemEventArgs)e.EventData;
            string barCode;
            decimal qty;

            barCode = DBValueToCLRConverter.ToString(items.ItemRow["BarCode"], "");
            qty = DBValueToCLRConverter.ToDecimal(items.ItemRow["SaleFactor"], decimal.Zero);
            
            try
            {
                _stockAuditCount.AddItem(barCode, qty);
                items.IsPopulationSuccessful = true;
            }
            catch (Exception exp)
            {
                items.IsPopulationSuccessful = false;
                items.ErrorReason = exp.Message;
            }
        }
        #endregion
    }
}
