/*
 * Backs the Windows Forms screen for a stock point transfer document by wrapping an
 * IStockPointTransfer model and exposing its fields, item grid and commands to the view. Lookups
 * and pop-up screens change the model through its assign and add methods. The model's
 * PropertyChanged events are relayed to the view, and the broker events announce saves and posts
 * to other screens. Save validates, saves and then offers to post. After a new document is saved,
 * the old model is disposed and a fresh blank one is bound. The model is swapped only through
 * UnbindFromDomainModels followed by BindToDomainModels, which rebind the grid and the shared
 * container entry.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;


using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Types.Lookup;
using VeldeBex.Security;
using VeldeBex.Types.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;

using NPOS.Types;
using NPOS.Types.StockPoint;
using NPOS.Types.StockPointTransfer;
using IXLEDEX.StockPointTransfer.Business;


using Common.Types.ItemSelection;
using Common.ItemScan.UI.WinForm;
using Common.ItemSelection.UI.WinForm;

using IXLEDEX.Inventory.UI.WinForm;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.StockPointTransfer.UI.WinForm.Presentation
{
    public class StockPointTransferPresentation : PresentationModelBase
    {
        #region Event

        /// <summary>
        /// Published through the application event broker under the same name; subscribers receive
        /// the document id in GlobalEventArgs.
        /// </summary>
        public event EventHandler<GlobalEventArgs> StockPointTransferAdded;

        private void OnStockPointTransferAdded(object sender, GlobalEventArgs e)
        {
            if (StockPointTransferAdded != null) StockPointTransferAdded(sender, e);
        }

        public event EventHandler<GlobalEventArgs> StockPointTransferUpdated;

        private void OnStockPointTransferUpdated(object sender, GlobalEventArgs e)
        {
            if (StockPointTransferUpdated != null) StockPointTransferUpdated(sender, e);
        }

        public event EventHandler<GlobalEventArgs> StockPointTransferDeleted;

        private void OnGoodReceiveDeleted(object sender, GlobalEventArgs e)
        {
            if (StockPointTransferDeleted != null) StockPointTransferDeleted(sender, e);
        }

        #endregion

        #region Fields

        /// <summary>
        /// The model currently bound to the screen; it is replaced after a new document is saved
        /// and is null between unbinding and rebinding.
        /// </summary>
        private IStockPointTransfer _stockTransfer;
        /// <summary>
        /// Kept as one long-lived BindingSource so the view's grid binding survives model swaps;
        /// only its DataSource is repointed in BindToDomainModels.
        /// </summary>
        private BindingSource _STFItems;

        private string _lastSelectedDocumentScheme;
        private string _barCode;
        private string _itemName;
        private decimal _qty;
        private int _lastSelectedSTFFromId;
        private int _lastSelectedSTFToId;

        /// <summary>
        /// Host windows for the modal ItemScan and ItemSelection regions; they are only used if
        /// this instance is the one that registers the region.
        /// </summary>
        private Form ItemScan;
        private Form ItemSelection;

        /// <summary>
        /// Set by ShowItemSelectionUI and passed to the selection view;
        /// HandleSelectedItemPopulating reads _qtyRequired and _allowQtyAccess to choose which
        /// quantity column to use, and both are false until that method runs.
        /// </summary>
        private bool _qtyRequired;
        private bool _rateRequired;
        private bool _allowQtyAccess;
        private bool _allowRateAccess;
        private bool _isAdvanceSearchApplicable;
        private bool _populateAllAtOnce;
        /// <summary>
        /// Null until New or Get runs; Save and Post raise events only when it is set, and a NEW
        /// action makes Save start a fresh document afterwards.
        /// </summary>
        private UserAction _lastAction = null;

        #endregion

        #region Constructor
        public StockPointTransferPresentation(IStockPointTransfer stockTransfer)
        {
            _stockTransfer = stockTransfer;

            DisplayName = "Stock Point Transfer";

            _STFItems = new BindingSource();

            // Publishers and subscribers are matched by name through the broker, and OnDispose
            // removes the same five registrations.
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointTransferAdded", this, "StockPointTransferAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointTransferUpdated", this, "StockPointTransferUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointTransferDeleted", this, "StockPointTransferDeleted");

            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            // Binding happens before the regions are set up so the grid and the shared model
            // registration exist as soon as the screen is built.
            BindToDomainModels();

            ItemScan = new Form();
            ItemScan.StartPosition = FormStartPosition.CenterScreen;

            // Another open transfer screen may already own the region, in which case that screen's
            // host form is used and this instance's form stays unused.
            if (!RegionManager.Instance.ContainsRegion("ItemScan"))
            {
                RegionManager.Instance.RegisterRegion("ItemScan", ItemScan);
                RegionManager.Instance.GetRegion("ItemScan").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }

            ItemSelection = new Form();
            ItemSelection.StartPosition = FormStartPosition.CenterScreen;

            if (!RegionManager.Instance.ContainsRegion("ItemSelection"))
            {
                RegionManager.Instance.RegisterRegion("ItemSelection", ItemSelection);
                RegionManager.Instance.GetRegion("ItemSelection").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }
        }
        #endregion

        #region Cleaup
        /// <summary>
        /// Teardown runs in reverse: broker links first, then the pop-up regions, then the model,
        /// which UnbindFromDomainModels disposes.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointTransferAdded", this, "StockPointTransferAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointTransferUpdated", this, "StockPointTransferUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointTransferDeleted", this, "StockPointTransferDeleted");
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            // The ItemScan view is removed before the region is unregistered. A region may already
            // have been unregistered by another screen, in which case it is skipped.
            if (RegionManager.Instance.ContainsRegion("ItemScan"))
            {
                if (RegionManager.Instance.GetRegion("ItemScan").ContainsView("ItemScan")) RegionManager.Instance.GetRegion("ItemScan").RemoveView("ItemScan");
                RegionManager.Instance.UnregisterRegion("ItemScan");
            }

            if (RegionManager.Instance.ContainsRegion("ItemSelection"))
            {
                if (RegionManager.Instance.GetRegion("ItemSelection").ContainsView("ItemSelection")) RegionManager.Instance.GetRegion("ItemSelection").RemoveView("ItemSelection");
                RegionManager.Instance.UnregisterRegion("ItemSelection");
            }

            // After this call _stockTransfer is null, so nothing past this point may touch the
            // model.
            UnbindFromDomainModels();

            base.OnDispose();
        }
        #endregion

        #region Properties
        public int StockPointTransferId
        {
            get { return _stockTransfer.STFId; }
        }

        /// <summary>
        /// A new document has no number yet, so the chosen numbering scheme name is shown in its
        /// place until the first save assigns one.
        /// </summary>
        public string DocNo
        {
            get
            {
                if (_stockTransfer.IsNew)
                    return _stockTransfer.CurrentDocNumberingScheme;
                else
                    return _stockTransfer.DocNo;
            }
        }

        [VABPropertyValidationRouter(typeof(StockPointTransferModel), "DocDate")]
        public DateTime DocDate
        {
            get { return _stockTransfer.DocDate; }
            set { _stockTransfer.DocDate = value; }
        }

        public DateTime? ClosedOn
        {
            get { return _stockTransfer.ClosedOn; }
        }

        public AppUserInfo ClosedBy
        {
            get { return _stockTransfer.ClosedBy; }
        }

        public STFStatus Status
        {
            get { return _stockTransfer.Status; }
        }

        public string StatusDisplay
        {
            // Any status other than OPEN is shown as "Closed".
            get { return (_stockTransfer.Status == STFStatus.OPEN) ? "Open" : "Closed"; }
        }

        public StockPointInfo STFFromStockPoint
        {
            get { return _stockTransfer.STFFromStockPoint; }
        }

        public StockPointInfo STFToStockPoint
        {
            get { return _stockTransfer.STFToStockPoint; }
        }

        public String Remarks
        {
            get { return _stockTransfer.Remarks; }
            set { _stockTransfer.Remarks = value; }
        }

        public BindingSource STFItems
        {
            get { return _STFItems; }
        }

        /// <summary>
        /// The getter reads the model's dirty flag only, so a value written through the setter to
        /// the base class is not returned here.
        /// </summary>
        public override bool IsDirty
        {
            get { return _stockTransfer.IsDirty; }
            protected set
            {
                base.IsDirty = value;
            }
        }

        #endregion

        #region Exposed Method

        /// <summary>
        /// Opens a single-select numbering scheme lookup filtered for the "Stock Point Transfer"
        /// menu; if nothing is picked the scheme is left unchanged, and a null DocSchemeName
        /// becomes "".
        /// </summary>
        public void LookupDocScheme()
        {
            string lookupName = ApplicationLookups.DocNumberingSchemeLookup;
            ILookupReader lookupReader =
                Unity.Instance.Resolve<ILookupReader>(lookupName,
                    new ParameterOverride("menuName", "Stock Point Transfer"));

            LookupManager lookupMgr = new LookupManager();
            lookupMgr.Show(lookupReader, LookupSelectionModes.Single);

            if (lookupMgr.GetSelection().Length == 0)
                return;

            DataRow dr = lookupMgr.GetSelection()[0];
            _stockTransfer.AssignDocNumberingScheme(DBValueToCLRConverter.ToString(dr["DocSchemeName"], ""));
            _lastSelectedDocumentScheme = DBValueToCLRConverter.ToString(dr["DocSchemeName"], "");
        }

        public void LookupTransferFromStockPoint()
        {
            LookupManager lookupMgr = new LookupManager();
            lookupMgr.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.Single);

            if (lookupMgr.GetSelection().Length == 0)
                return;

            DataRow dr = lookupMgr.GetSelection()[0];

            // Changing the source point while items exist asks for confirmation with No as the
            // default button; on No the earlier source stays and nothing is assigned.
            if (_stockTransfer.STFFromStockPoint.HasValue && _stockTransfer.STFItems.Count > 0)
            {
                if (WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("STF_StkPointAssignWhenItemExistsWarn"),
                    MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }

            // A null StockPointId in the chosen row becomes 0 before it is passed to the model.
            _stockTransfer.AssignSTFFromStockPoint(DBValueToCLRConverter.ToInt(dr["StockPointId"], 0), true);
            _lastSelectedSTFFromId = DBValueToCLRConverter.ToInt(dr["StockPointId"], 0);
        }

        /// <summary>
        /// Unlike the source lookup, the destination is assigned without any check on existing
        /// items.
        /// </summary>
        public void LookupTransferToPoint()
        {
            LookupManager lookupMgr = new LookupManager();
            lookupMgr.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.Single);

            if (lookupMgr.GetSelection().Length == 0)
                return;

            DataRow dr = lookupMgr.GetSelection()[0];
            _stockTransfer.AssignSTFToStockPoint(DBValueToCLRConverter.ToInt(dr["StockPointId"], 0));
            _lastSelectedSTFToId = DBValueToCLRConverter.ToInt(dr["StockPointId"], 0);
        }

        /// <summary>
        /// A new scanner presentation and view are resolved on every call, with the view receiving
        /// the presentation through the "pmodel" constructor parameter.
        /// </summary>
        public void ShowItemScanUI()
        {
            StockPointTransferItemScannerPresentation pmodel = Unity.Instance.Resolve<StockPointTransferItemScannerPresentation>();
            ViewPart weModuleView = Unity.Instance.Resolve<ItemScannerUI>(new ParameterOverride("pmodel", pmodel));
            // The region is registered again here because another screen's OnDispose may have
            // unregistered it since this constructor ran.
            if (!RegionManager.Instance.ContainsRegion("ItemScan"))
            {
                RegionManager.Instance.RegisterRegion("ItemScan", ItemScan);
                RegionManager.Instance.GetRegion("ItemScan").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }
            RegionManager.Instance.GetRegion("ItemScan").AddView(weModuleView, "ItemScan");
            RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScan");
        }

        /// <summary>
        /// These flags request quantity entry without rates; the same values later decide, in
        /// HandleSelectedItemPopulating, that EntryQty rather than SaleFactor is added.
        /// </summary>
        public void ShowItemSelectionUI()
        {
            _qtyRequired = true;
            _rateRequired = false;
            _allowQtyAccess = true;
            _allowRateAccess = false;
            _populateAllAtOnce = false;
            _isAdvanceSearchApplicable = true;

            ViewPart SelectionUI = Unity.Instance.Resolve<ItemSelectionUI>(
                new ParameterOverride("populateAllAtOnce", _populateAllAtOnce),
                new ParameterOverride("qtyRequired", _qtyRequired),
                new ParameterOverride("rateRequired", _rateRequired),
                new ParameterOverride("allowQtyAccess", _allowQtyAccess),
                new ParameterOverride("allowRateAccess", _allowRateAccess),
                new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable));

            // Relies on the ItemSelection region registered in the constructor; unlike
            // ShowItemScanUI it does not register the region again if it is missing.
            RegionManager.Instance.GetRegion("ItemSelection").AddView(SelectionUI, "ItemSelectionView");
            RegionManager.Instance.GetRegion("ItemSelection").ShowView("ItemSelectionView");
        }

        /// <summary>
        /// Recording NEW here is what makes the next Save raise StockPointTransferAdded and then
        /// reset the screen to a blank document.
        /// </summary>
        public void New()
        {
            _lastAction = new UserAction(UserActions.NEW, null);
            _stockTransfer.New();
            OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.GET, null);
            _stockTransfer.Get(criteria);

            // The read-only notice is only informational; the document is still bound and shown,
            // and SaveEnabled turns false for it.
            if (_stockTransfer.IsReadOnly) WindowsHelper.ShowReadOnlyInstanceMessage(_stockTransfer.ReadOnlyReason);
            OnDataBindingChanged();
        }

        public void Save()
        {
            // If the user declines the warnings shown by AcknowledgeWarnings, Save stops before
            // anything is written.
            ValidationResults vrslts = _stockTransfer.Validate(true, false);

            if (!WindowsHelper.AcknowledgeWarnings(vrslts)) return;
            _stockTransfer.Save(true);

            WindowsHelper.ShowSaveSuccessful();

            // A NEW action raises Added; any other recorded action raises Updated, and nothing is
            // raised if neither New nor Get has run.
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.NEW)
                    OnStockPointTransferAdded(this, new GlobalEventArgs(StockPointTransferId));
                else
                    OnStockPointTransferUpdated(this, new GlobalEventArgs(StockPointTransferId));
            }

            // Posting follows every save and asks the user first. The save is already committed,
            // so a failing post does not undo it; the exception goes to the "WinFormUIPolicy"
            // policy and is rethrown only if the policy says so.
            try
            {
                Post(true);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }

            // For a new document the saved model is disposed by UnbindFromDomainModels and a fresh
            // container-resolved model is started and bound, so the screen is ready for the next
            // entry. After a Get the same model stays bound.
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.NEW)
                {
                    UnbindFromDomainModels();

                    _stockTransfer = Unity.Instance.Resolve<IStockPointTransfer>();
                    _stockTransfer.New();
                    BindToDomainModels();
                    OnDataBindingChanged();
                }
            }
        }

        /// <summary>
        /// ignoreStock true skips the second validation; Save passes true because it has just
        /// validated the same model.
        /// </summary>
        public void Post(bool ignoreStock)
        {
            string theMessage = string.Empty;
            ValidationResults vrslts;

            if (!_stockTransfer.CanPost(out theMessage))
            {
                WindowsHelper.ShowMessage(theMessage, MessageBoxIcon.Error);
                return;
            }

            // The confirmation defaults to No, and any answer but Yes leaves the document unposted
            // with no event raised.
            if (MessageBox.Show(string.Format(AppContext.ResourceManager.GetString("Generic_AskForStckPosting")),
                                AppContext.WinFormDefaultMessageCaption, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            if (!ignoreStock)
            {
                vrslts = _stockTransfer.Validate(true, false);

                if (!WindowsHelper.AcknowledgeWarnings(vrslts)) return;
            }

            DataTable errorItems = new DataTable();
            DataTable nonInventoryItems = new DataTable();

            // The model fills errorItems and nonInventoryItems; the tables created above are
            // replaced by these out values.
            _stockTransfer.Post(true, out errorItems, out nonInventoryItems);

            // When any item fails to post, a modal summary lists the error and non-inventory items
            // instead of the success message.
            if (errorItems.Rows.Count > 0)
            {
                // The summary region and its host form are created on first use and then stay
                // registered; this class never unregisters them.
                if (!RegionManager.Instance.ContainsRegion("InventoryPostSummary"))
                {
                    Form _InventoryPostSummaryUI = new Form();
                    _InventoryPostSummaryUI.StartPosition = FormStartPosition.CenterScreen;
                    RegionManager.Instance.RegisterRegion("InventoryPostSummary", _InventoryPostSummaryUI);

                    RegionManager.Instance.GetRegion("InventoryPostSummary").AddBehavior(
                        RegionBehaviorFactory.CreateWindowModalBehavior(true));
                }

                ViewPart theView = Unity.Instance.Resolve<InventoryPostSummaryUI>(
                    new ParameterOverride("errorItems", errorItems),
                    new ParameterOverride("nonInventoryItems", nonInventoryItems),
                    new ParameterOverride("docNumber", DocNo));

                // The view is added to the region only once, and later failures show the view
                // already held there.
                if (!RegionManager.Instance.GetRegion("InventoryPostSummary").ContainsView("InventoryPostSummaryView"))
                    RegionManager.Instance.GetRegion("InventoryPostSummary").AddView(theView, "InventoryPostSummaryView");
                
                RegionManager.Instance.GetRegion("InventoryPostSummary").ShowView("InventoryPostSummaryView");

            }
            else
            {
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("Generic_DocumentPostedSuccessfully"), MessageBoxIcon.Information);
            }

            // Updated is raised after any posting attempt that reached the model, including one
            // with error rows, so a save of a new document sends Added and then Updated.
            if (_lastAction != null)
            {
                OnStockPointTransferUpdated(this, new GlobalEventArgs(StockPointTransferId));
            }
        }

        /// <summary>
        /// The current grid row is mapped to its STFItemId, with a null id becoming "", and the
        /// model removes it; with no current row nothing happens.
        /// </summary>
        public void RemoveItem()
        {
            if (STFItems.Current == null)
                return;

            string stfItemId = DBValueToCLRConverter.ToString(((DataRowView)STFItems.Current).Row["STFItemId"], "");

            _stockTransfer.RemoveItem(stfItemId);
        }

        public void RemoveAllItems()
        {
            _stockTransfer.RemoveAllItems();
        }

        #endregion

        #region Dependent Properties

        public bool SaveEnabled
        {
            get
            {
                if (_stockTransfer.IsReadOnly) return false;
                return true;
            }
        }

        /// <summary>
        /// Posting is offered only for a saved document that the model says can be posted and that
        /// the current user may edit.
        /// </summary>
        public bool PostEnabled
        {
            get
            {
                string theMessage = string.Empty;

                if (_stockTransfer.IsNew) return false;
                if (!_stockTransfer.CanPost(out theMessage)) return false;
                if (!AuthorizationRules.CanEditObject(typeof(StockPointTransferModel))) return false;
                return true;
            }
        }

        public bool DocNumberingLookupEnabled
        {
            get
            {
                if (_stockTransfer.IsNew) return true;
                return false;
            }
        }

        #endregion

        #region Model Binding
        /// <summary>
        /// Null guard covers the window after UnbindFromDomainModels. All column settings are
        /// applied to the model's item table itself, so they must be reapplied each time a new
        /// model is bound.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_stockTransfer == null) return;

            _stockTransfer.PropertyChanged
                += new PropertyChangedEventHandler(_StockPointTransfer_PropertyChanged);

            Utilities.AddTableProperty(_stockTransfer.STFItems, ExtendedTableProperties.EditOnRequestOff, true);
            Utilities.AddTableProperty(_stockTransfer.STFItems, ExtendedTableProperties.FilterStyle, 'D');
            // Each column's read-only flag follows the model's CanEditColumn answer for the
            // "STFItems" table.
            foreach (DataColumn dc in _stockTransfer.STFItems.Columns)
            {
                if (_stockTransfer.CanEditColumn("STFItems", dc.ColumnName))
                    Utilities.AddColumnProperty(dc, ExtendedTableProperties.ReadOnly, false);
                else
                    Utilities.AddColumnProperty(dc, ExtendedTableProperties.ReadOnly, true);
            }

            Utilities.AddColumnProperty(_stockTransfer.STFItems.STFDocIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.STFItemIdColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_stockTransfer.STFItems.ItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.ItemNameColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.QtyColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.BarcodeColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.IsInventoryItemColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_stockTransfer.STFItems.Cat1Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.Cat2Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.Cat3Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.Cat4Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.Cat5Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.Cat6Column, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_stockTransfer.STFItems.STFDocIdColumn, ExtendedColumnProperties.Caption, "STF Doc Id");
            Utilities.AddColumnProperty(_stockTransfer.STFItems.ItemNameColumn, ExtendedColumnProperties.Caption, "Item Name");
            Utilities.AddColumnProperty(_stockTransfer.STFItems.QtyColumn, ExtendedColumnProperties.Caption, "Quantity");
            Utilities.AddColumnProperty(_stockTransfer.STFItems.BarcodeColumn, ExtendedColumnProperties.Caption, "Barcode");

            // The three visible columns take 20 + 60 + 20 = 100 percent of the grid width.
            Utilities.AddColumnProperty(_stockTransfer.STFItems.BarcodeColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.ItemNameColumn, ExtendedColumnProperties.WidthInPercentage, 60);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.QtyColumn, ExtendedColumnProperties.WidthInPercentage, 20);

            Utilities.AddColumnProperty(_stockTransfer.STFItems.QtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);

            // The Sum flag asks the grid to total the Quantity column.
            Utilities.AddColumnProperty(_stockTransfer.STFItems.QtyColumn, ExtendedColumnProperties.Sum, true);

            _STFItems.DataSource = _stockTransfer.STFItems;
            // Publishes the bound model in the container under "CurrentSTFModelInstance" so other
            // components can resolve it. The externally controlled lifetime leaves disposal to
            // this class, and registering again after a model swap replaces the entry.
            Unity.Instance.RegisterInstance<IStockPointTransfer>("CurrentSTFModelInstance", _stockTransfer, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// Disposes the model and clears the field, so a new model must be bound before any
        /// property or command is used.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_stockTransfer == null) return;
            _stockTransfer.PropertyChanged -= new PropertyChangedEventHandler(_StockPointTransfer_PropertyChanged);
            
            _stockTransfer.Dispose();

            _stockTransfer = null;
        }

        private void _StockPointTransfer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);

            // DocNo and StatusDisplay are derived values, so their own change notices are raised
            // too. For example, a model notice for "Status" produces notices for "Status" and then
            // "StatusDisplay". The comparison ignores case.
            if (e.PropertyName.ToUpper() == "CURRENTDOCNUMBERINGSCHEME")
                OnPropertyChanged("DocNo");

            if (e.PropertyName.ToUpper() == "STATUS")
                OnPropertyChanged("StatusDisplay");
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The broker's event data is taken as a barcode, and the grid moves to the first row with
        /// that Barcode. When Find returns -1 the current row is left as it is.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            string barCode = e.EventData.ToString();
            int currRow = _STFItems.Find("Barcode", barCode);

            if (currRow >= 0)
            {
                _STFItems.Position = currRow;
            }
        }

        private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            string barCode;
            decimal qty;

            // The cast is outside the try block, so event data of another type throws here instead
            // of being reported back through the event.
            PopulateItemEventArgs eData = (PopulateItemEventArgs)e.EventData;

            try
            {
                barCode = DBValueToCLRConverter.ToString(eData.ItemRow["BarCode"], "");

                // With the flags set by ShowItemSelectionUI, a row with EntryQty 5 adds 5 units;
                // in every other case SaleFactor is used, and a null in either column becomes 0.
                if (_qtyRequired)
                {
                    if (_allowQtyAccess)
                        qty = DBValueToCLRConverter.ToDecimal(eData.ItemRow["EntryQty"], 0m);
                    else
                        qty = DBValueToCLRConverter.ToDecimal(eData.ItemRow["SaleFactor"], 0m);
                }
                else
                    qty = DBValueToCLRConverter.ToDecimal(eData.ItemRow["SaleFactor"], 0m);

                _stockTransfer.AddItem(barCode, qty, true);
                eData.IsPopulationSuccessful = true;
            }
            catch (Exception ex)
            {
                eData.IsPopulationSuccessful = false;
                eData.ErrorReason = ex.Message;
            }
        }
        #endregion
    }
}
