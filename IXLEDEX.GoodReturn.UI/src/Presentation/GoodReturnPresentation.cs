/*
 * Backs the goods return screen with one goods return model held in _GRT. It exposes the model's
 * header values as bindable properties and its item, charge, packet and summary tables through
 * BindingSource objects, which it formats in BindToDomainModels. Lookup methods open selection
 * dialogs and write each choice back to the model. Save validates, checks the licence session,
 * saves, raises the added or updated event through the application event broker, offers stock
 * posting, and after saving a new document swaps in a fresh model. The constructor registers
 * events and modal regions, and OnDispose unregisters them, so the presenter must be disposed to
 * release them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using VeldeBex.Lists.UI.WinForm;
using VeldeBex.Security;
using VeldeBex.Types.Security;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;
using System.Data;
using NPOS.Types;
using NPOS.Types.MyStore;
using System.Windows.Forms;
using IXLEDEX.SharedUI.Presenter;
using NPOS.Types.GoodReturn;
using NPOS.Types.ItemSelection;
using NPOS.Types.StockPoint;
using NPOS.Types.Reason;
using IXLEDEX.Inventory.UI;
using ExtendedColumnProperties = VeldeBex.ExtendedColumnProperties;
using ExtendedTableProperties = VeldeBex.ExtendedTableProperties;
using AppContext = VeldeBex.AppContext;
using NPOS.LicenseHelper;

namespace IXLEDEX.GoodReturn.UI.Presentation
{
    /// <summary>
    /// Presenter between the goods return views and the IGoodReturn model. Almost every property
    /// reads or writes through _GRT. Between UnbindFromDomainModels, which sets _GRT to null, and
    /// the next BindToDomainModels, those members throw a NullReferenceException.
    /// </summary>
    public class GoodReturnPresentation : PresentationModelBase
    {
        /// <summary>
        /// The model for the document on screen. Save replaces it after a new document is saved, so
        /// code must not keep a reference to an earlier instance. The container entry registered in
        /// BindToDomainModels follows each replacement.
        /// </summary>
        private IGoodReturn _GRT;
        /// <summary>
        /// The five BindingSource objects are created once in the constructor and are never
        /// replaced. BindToDomainModels points their DataSource at the current model's tables, so
        /// views bound to GRTItems and the other sources keep working after the model is swapped.
        /// </summary>
        private BindingSource _grtItems;
        private BindingSource _grtCharge;
        private BindingSource _grtChargeItem;
        private BindingSource _grtSummary;
        private BindingSource _grtPackets;
        /// <summary>
        /// The _lastSelected fields record the value the user last picked in the matching lookup.
        /// They are set only after the choice has been assigned to the model.
        /// </summary>
        private string _lastSelectedDocumentScheme;
        private int _lastSelectedOutWardStockPointId;
        private string _lastSelectedReplenishmentSourceId;
        private int _lastSelectedReasonId;
        private Form ItemScan;
        private Form ItemSelection;
        /// <summary>
        /// Host forms for the two modal regions registered in the constructor. The post summary and
        /// packet selection views are shown inside them.
        /// </summary>
        private Form _inventoryPostSummaryView;
        private Form PacketSelection;
        /// <summary>
        /// Store settings, loaded once in the constructor. ModeOfOperation filters the
        /// replenishment source lookup and can turn off FormApplicabilityEnabled.
        /// </summary>
        private MyStoreInfo _myStore;
        /// <summary>
        /// These flags are read in HandleSelectedItemPopulating. Only when both _qtyRequired and
        /// _allowQtyAccess are true is the quantity taken from EntryQty instead of SaleFactor.
        /// </summary>
        private bool _qtyRequired;
        private bool _rateRequired;
        private bool _allowQtyAccess;
        private bool _allowRateAccess;
        /// <summary>
        /// Read once from the model in the constructor and returned by IsUDFInfoEnabled. It is not
        /// read again when Save swaps in a new model.
        /// </summary>
        private bool _isUDFConfigured;
        #region Custom Events
        /// <summary>
        /// Save raises this after a new document is saved. The constructor registers it with the
        /// event broker under the same name, so broker subscribers receive it as well as direct
        /// handlers.
        /// </summary>
        public event EventHandler<GlobalEventArgs> GoodReturnAdded;

        private void OnGoodReturnAdded(object sender, GlobalEventArgs e)
        {
            // The null check skips the call when nothing is subscribed, because invoking a null
            // delegate would throw.
            if (GoodReturnAdded != null)
                GoodReturnAdded(sender, e);
        }

        /// <summary>
        /// Raised after an existing document is saved and after every Post that reaches the posting
        /// step. It is registered with the broker under the same name.
        /// </summary>
        public event EventHandler<GlobalEventArgs> GoodReturnUpdated;

        private void OnGoodReturnUpdated(object sender, GlobalEventArgs e)
        {
            if (GoodReturnUpdated != null)
                GoodReturnUpdated(sender, e);
        }

        /// <summary>
        /// Registered with the event broker under the same name, like the other two events.
        /// </summary>
        public event EventHandler<GlobalEventArgs> GoodReturnDeleted;

        private void OnGoodReturnDeleted(object sender, GlobalEventArgs e)
        {
            if (GoodReturnDeleted != null)
                GoodReturnDeleted(sender, e);
        }
        #endregion Custom Events
        /// <summary>
        /// Set by New and Get. Save uses it to choose between the added and updated events, and to
        /// decide whether to start a fresh document. Post raises updated only when it is set. While
        /// it is null, neither Save nor Post raises any event.
        /// </summary>
        private UserAction _lastAction = null;
        /// <summary>
        /// Id of the packet row that is current in the packet grid, kept in step by
        /// _grtPackets_CurrentChanged. A value of 0 means no packet is current, and RemovePacket
        /// then removes nothing.
        /// </summary>
        private int _currentPacketId = 0;

        /// <summary>
        /// The order matters here. _GRT and the BindingSources must exist before BindToDomainModels
        /// assigns data sources. The packet CurrentChanged handler is attached before binding, so
        /// from the first bind on, the item grid follows the current packet.
        /// </summary>
        public GoodReturnPresentation(IGoodReturn goodReturn)
        {
            _GRT = goodReturn;

            // Caption of the screen, exposed through the base class.
            DisplayName = "Goods Return";

            //Create the BindingSource instances
            _grtItems = new BindingSource();
            _grtCharge = new BindingSource();
            _grtChargeItem = new BindingSource();
            _grtSummary = new BindingSource();
            _grtPackets = new BindingSource();

            // Each time the current packet row changes, the item grid is refiltered and
            // _currentPacketId is updated.
            _grtPackets.CurrentChanged += new EventHandler(_grtPackets_CurrentChanged);

            #region Publishing and Subscription to Events
            //Publish BOV Events
            ApplicationEventBroker.Instance.RegisterPublisher("GoodReturnAdded", this, "GoodReturnAdded");
            // The publisher names equal the event names, so the broker raises its own entries
            // whenever these events fire. OnDispose unregisters the same three names.
            ApplicationEventBroker.Instance.RegisterPublisher("GoodReturnUpdated", this, "GoodReturnUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("GoodReturnDeleted", this, "GoodReturnDeleted");

            //Subscibe to the BOV Events
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);
            #endregion Publishing and Subscription to Events

            // Formats the model's tables and attaches them to the BindingSources. It also
            // subscribes to the model's property changes.
            BindToDomainModels();

            // A plain centered form is registered as the host of the InventoryPostSummary region.
            // Post adds its summary view to this region when posting fails.
            _inventoryPostSummaryView = new Form();
            _inventoryPostSummaryView.StartPosition = FormStartPosition.CenterScreen;

            RegionManager.Instance.RegisterRegion("InventoryPostSummary", _inventoryPostSummaryView);

            IRegion inventoryPostSummaryRegion = RegionManager.Instance.GetRegion("InventoryPostSummary");
            // The region gets a window-modal behaviour created by the region behaviour factory.
            // The same is done below for the packet selection region.
            inventoryPostSummaryRegion.AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            PacketSelection = new Form();
            PacketSelection.StartPosition = FormStartPosition.CenterScreen;

            // ShowPacketSelectionUI adds its view to this region by name.
            RegionManager.Instance.RegisterRegion("PacketSelection", PacketSelection);

            IRegion packetSelectionRegion = RegionManager.Instance.GetRegion("PacketSelection");
            packetSelectionRegion.AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            // Loaded once. Changes to the store settings made while the screen is open are not
            // picked up.
            _myStore = MyStoreInfo.Get();

            // Cached for IsUDFInfoEnabled. It decides whether the other-information (user-defined
            // fields) action is offered.
            _isUDFConfigured = _GRT.IsUDFConfigured();
        }

        /// <summary>
        /// Reverses the constructor. It removes the broker registrations, removes any views still
        /// in the two regions before unregistering them, and then disposes the model through
        /// UnbindFromDomainModels before the base class cleans up.
        /// </summary>
        protected override void OnDispose()
        {
            //Unpublish BOV Events
            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReturnAdded", this, "GoodReturnAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReturnUpdated", this, "GoodReturnUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReturnDeleted", this, "GoodReturnDeleted");

            //Unsubscibe from the BOV Events
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            // A view is removed only if the region still holds it, because the post summary view
            // exists only after a failed post.
            if (RegionManager.Instance.GetRegion("InventoryPostSummary").ContainsView("InventoryPostSummaryView"))
                RegionManager.Instance.GetRegion("InventoryPostSummary").RemoveView("InventoryPostSummaryView");

            RegionManager.Instance.UnregisterRegion("InventoryPostSummary");

            if (RegionManager.Instance.GetRegion("PacketSelection").ContainsView("PacketSelection"))
                RegionManager.Instance.GetRegion("PacketSelection").RemoveView("PacketSelection");

            RegionManager.Instance.UnregisterRegion("PacketSelection");

            // Runs before base.OnDispose, so the model's PropertyChanged handler is detached and
            // the model disposed while this presenter is still intact.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Read-Only Properties

        public int GRTId
        {
            // Id of the document on screen, passed as the event data of the added and updated
            // events.
            get { return _GRT.GRTId; }
        }

        /// <summary>
        /// A new document has no number yet, so the selected numbering scheme is shown in its
        /// place. Once saved, the real document number is shown. The model's
        /// CurrentDocNumberingScheme change is forwarded as a DocNo change in
        /// _goodReturn_PropertyChanged.
        /// </summary>
        public string DocNo
        {
            get
            {
                if (_GRT.IsNew)
                    return _GRT.CurrentDocNumberingScheme;
                else
                    return _GRT.DocNo;
            }

        }

        public string GSTDocNo
        {
            get { return _GRT.GSTDocNo; }
        }


        /// <summary>
        /// Validation for this property is routed to the DocDate rules of the business model
        /// through the Enterprise Library validation integration. Remarks and EWayBillNo use the
        /// same routing.
        /// </summary>
        [VABPropertyValidationRouter(typeof(IXLEDEX.GoodReturn.Business.GoodReturnModel),
        "DocDate")]
        public DateTime DocDate
        {
            get { return _GRT.DocDate; }
            set { _GRT.DocDate = value; }
        }

        public GRTStatus Status
        {
            get { return _GRT.Status; }
        }

        /// <summary>
        /// Maps the status to text: Open gives "Open", Closed gives "Closed", and any other value
        /// gives "Synchronized". A Status change on the model is also raised as a StatusDisplay
        /// change.
        /// </summary>
        public string StatusDisplay
        {
            get
            {
                return this.Status == GRTStatus.Open ? "Open" :
                        this.Status == GRTStatus.Closed ? "Closed" : "Synchronized";
            }
        }

        [VABPropertyValidationRouter(typeof(IXLEDEX.GoodReturn.Business.GoodReturnModel),
        "Remarks")]
        public string Remarks
        {
            get { return _GRT.Remarks; }
            set { _GRT.Remarks = value; }
        }

        public string TradeGroup
        {
            get { return _GRT.TradeGroup; }
        }

        public decimal BasicAmount
        {
            get { return _GRT.BasicAmount; }
        }

        public decimal GrossAmount
        {
            get { return _GRT.GrossAmount; }
        }

        public decimal NetAmount
        {
            get { return _GRT.NetAmount; }
        }

        public AppUserInfo ClosedBy
        {
            get { return _GRT.ClosedBy; }
        }

        public DateTime? ClosedOn
        {
            get { return _GRT.ClosedOn; }
        }

        /// <summary>
        /// Bound to the form applicability check box. It is raised again, together with
        /// FormApplicabilityEnabled, after the replenishment source lookup and after packets are
        /// added or removed.
        /// </summary>
        public bool FormApplicabilityChecked
        {
            get { return _GRT.IsFormApplicable; }
            set { _GRT.IsFormApplicable = value; }
        }

        /// <summary>
        /// The replenishment source assigned by LookupReplenishmentSource. Its
        /// ReplenishmentSourceId is null until one is assigned.
        /// </summary>
        public ReplenishmentSourceInfo ReplenishmentSource
        {
            get { return _GRT.ReplenishmentSource; }
        }

        public StockPointInfo OutwardStockPoint
        {
            get { return _GRT.FromStockPoint; }
        }

        public ReasonInfo Reason
        {
            get { return _GRT.ReturnReason; }
        }

        /// <summary>
        /// Grid source for the item table. While a packet is current, it is filtered to that
        /// packet's items.
        /// </summary>
        public BindingSource GRTItems
        {
            get { return _grtItems; }
        }

        public BindingSource GRTCharge
        {
            get { return _grtCharge; }
        }

        public BindingSource GRTChargeItem
        {
            get { return _grtChargeItem; }
        }

        public BindingSource GRTSummary
        {
            get { return _grtSummary; }
        }

        public BindingSource GRTPackets
        {
            get { return _grtPackets; }
        }

        /// <summary>
        /// The getter always answers from the model's dirty flag. A value stored through the
        /// protected setter goes to the base class and does not change what this getter returns.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _GRT.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }

        /// <summary>
        /// A saved document translates its stored rate basis code: "L" gives "As per Last Received
        /// Price", "P" gives "As per Price List", "N" gives "None", and any other code gives an
        /// empty string. A new document shows the text of the replenishment source it is set to.
        /// </summary>
        public string ReturnRateBasisDisplay
        {
            get
            {
                if (!_GRT.IsNew)
                {
                    switch (_GRT.ReturnRateBasis)
                    {
                        case "L":
                            return "As per Last Received Price";

                        case "P":
                            return "As per Price List";

                        case "N":
                            return "None";

                        default:
                            return "";

                    }
                }
                else
                {
                    return _GRT.ReplenishmentSource.ReturnRateBasisDisplay;
                }
            }
        }

        /// <summary>
        /// A saved document shows the price list text stored on it. A new document shows the price
        /// list name only when both the source and its price list have values. For example, a new
        /// document with a source but no price list shows an empty string.
        /// </summary>
        public string PriceListDisplay
        {
            get
            {
                if (!_GRT.IsNew)
                    return _GRT.ReturnPriceListDisplay;
                else
                {
                    if (_GRT.ReplenishmentSource.HasValue)
                        if (_GRT.ReplenishmentSource.PriceList.HasValue)
                            return _GRT.ReplenishmentSource.PriceList.PriceListName;

                    return "";

                }
            }
        }

        /// <summary>
        /// The owner and replenishment source GSTIN and state code values are read straight from
        /// the model and are never set from this presenter.
        /// </summary>
        public string OwnerGSTIN
        {
            get { return _GRT.OwnerGSTIN; }
        }

        public string OwnerGSTStateCode
        {
            get { return _GRT.OwnerStateCode; }
        }

        public string ReplnGSTIN
        {
            get { return _GRT.ReplnGSTIN; }
        }

        public string ReplnGSTStateCode
        {
            get { return _GRT.ReplnStateCode; }
        }

        [VABPropertyValidationRouter(typeof(IXLEDEX.GoodReturn.Business.GoodReturnModel),
        "EWayBillNo")]
        public string EWayBillNo
        {
            get { return _GRT.EWayBillNo; }
            set { _GRT.EWayBillNo = value; }
        }

        /// <summary>
        /// The e-way bill dates are nullable and pass through to the model unchanged, so clearing
        /// the field stores null.
        /// </summary>
        public DateTime? EWayGeneratedOn
        {
            get { return _GRT.EWayGeneratedOn; }
            set { _GRT.EWayGeneratedOn = value; }
        }

        public DateTime? EWayValidUpto
        {
            get { return _GRT.EWayValidUpto; }
            set { _GRT.EWayValidUpto = value; }
        }

        /// <summary>
        /// Decided once at construction from IsUDFConfigured. It controls whether
        /// ShowUDFInformation is offered.
        /// </summary>
        public bool IsUDFInfoEnabled
        {
            get { return _isUDFConfigured; }
        }
        #endregion Read-Only Properties

        #region Lookups
        /// <summary>
        /// It displays a DocNumberingScheme Lookup. After the user has made a selection from the 
        /// lookup dialog, it configures the model object with the new selection.
        /// </summary>
        public void LookupDocScheme()
        {
            // The numbering scheme lookup is resolved by name from the Unity container, with
            // "Goods Return" passed as the menuName constructor argument, so the lookup is built
            // for this menu.
            ILookupReader lookupReaderInstance = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.DocNumberingSchemeLookup,
                    new ParameterOverride("menuName", "Goods Return"));

            //Create an instance of the LookupManager
            LookupManager lookupDisplay = new LookupManager();

            //Display the lookup
            lookupDisplay.Show(lookupReaderInstance, LookupSelectionModes.First);

            //Check if the selecction made is valid
            if (lookupDisplay.GetSelection().Length == 0)
                return;

            // If the user closes the lookup without choosing, the method returns above and the
            // scheme stays unchanged. Otherwise the first selected row's DocSchemeId is assigned
            // to the model.
            DataRow selectedRow = lookupDisplay.GetSelection()[0];

            this._GRT.AssignDocNumberingScheme(selectedRow["DocSchemeId"].ToString());

            // Recorded only after the model has accepted the new scheme.
            _lastSelectedDocumentScheme = selectedRow["DocSchemeId"].ToString();
        }

        /// <summary>
        /// It displays a ReplenishmentSource Lookup. After the user has made a selection from the 
        /// lookup dialog, it configures the model object with the new selection.
        /// </summary>
        public void LookupReplenishmentSource()
        {
            // Reassignment rules. With no current source, the choice is assigned with true.
            // Choosing the current source again does nothing. With no item rows, the choice is
            // assigned with true. With items and a matching tax group, it is assigned with false.
            // With items and a different tax group, the user is asked, and Yes assigns with true.
            // The finally block refreshes form applicability on every exit, including a cancelled
            // lookup.
            try
            {
                // Cleared first, so after a cancel, a repeat of the same source or a No answer the
                // field is empty and not the previous choice.
                _lastSelectedReplenishmentSourceId = string.Empty;

                // The null and HasValue checks below read the source currently on the document.

                ILookupReader lookupReaderInstance = Unity.Instance.Resolve<ILookupReader>(
                   ApplicationLookups.ReplenishmentSourceLookup,
                   new ParameterOverride("sitetype", _myStore.ModeOfOperation));

                //Create an instance of the LookupManager
                LookupManager lookupDisplay = new LookupManager();

                //Display the lookup
                lookupDisplay.Show(lookupReaderInstance, LookupSelectionModes.First);

                // With no selection, the method returns here. The finally block still raises the
                // two property changes.
                if (lookupDisplay.GetSelection().Length == 0)
                    return;

                DataRow selectedRow = lookupDisplay.GetSelection()[0];

                // Nothing is assigned yet, so no tax group comparison or confirmation is needed.
                if (this.ReplenishmentSource.ReplenishmentSourceId == null)
                {
                    _GRT.AssignReplenishmentSource(selectedRow["StoreReplnSourceId"].ToString(), true);
                    _lastSelectedReplenishmentSourceId = selectedRow["StoreReplnSourceId"].ToString();
                    return;
                }
                else
                {
                    // Picking the source already on the document changes nothing.
                    if (this.ReplenishmentSource.ReplenishmentSourceId ==
                        selectedRow["StoreReplnSourceId"].ToString())
                        return;

                    bool taxGroupMatched = false;

                    // The tax group is compared only when the current source has a value.
                    // Otherwise taxGroupMatched stays false, and a document with items goes on to
                    // the confirmation question.
                    if (this.ReplenishmentSource.HasValue)
                        taxGroupMatched = _GRT.IsInSameTaxGroup(this.ReplenishmentSource.ReplenishmentSourceId, selectedRow["StoreReplnSourceId"].ToString());

                    // With no item rows there is nothing to recalculate, so the source is replaced
                    // without comparing tax groups or asking the user.
                    if (_GRT.GRTItems.Rows.Count == 0)
                    {
                        _GRT.AssignReplenishmentSource(selectedRow["StoreReplnSourceId"].ToString(), true);
                        _lastSelectedReplenishmentSourceId = selectedRow["StoreReplnSourceId"].ToString();
                        return;
                    }

                    if (taxGroupMatched)
                    {
                        // Same tax group with existing items: this is the only path that passes
                        // false as the second argument.
                        _GRT.AssignReplenishmentSource(selectedRow["StoreReplnSourceId"].ToString(), false);
                        _lastSelectedReplenishmentSourceId = selectedRow["StoreReplnSourceId"].ToString();
                        return;
                    }

                    // The message text comes from the resource entry
                    // GRT_ReplenishmentSourceIsInDifferentTaxGroup. Answering No keeps the
                    // existing source.
                    if (WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("GRT_ReplenishmentSourceIsInDifferentTaxGroup")), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }

                    _GRT.AssignReplenishmentSource(selectedRow["StoreReplnSourceId"].ToString(), true);
                    _lastSelectedReplenishmentSourceId = selectedRow["StoreReplnSourceId"].ToString();
                }
            }
            finally
            {
                // Source changes can change whether form applicability may be edited, so both
                // dependent properties are raised whatever path the method took.
                OnPropertyChanged("FormApplicabilityEnabled");
                OnPropertyChanged("FormApplicabilityChecked");
            }
        }

        /// <summary>
        /// It displays a Reason Lookup. After the user has made a selection from the 
        /// lookup dialog, it configures the model object with the new selection.
        /// </summary>
        public void LookupReason()
        {
            //Create an instance of the LookupReader
            ILookupReader lookupReaderInstance = Unity.Instance.Resolve<ILookupReader>(
                "ReasonLookup",
                new ParameterOverride("type", "GRT"));

            //Create an instance of the LookupManager
            LookupManager lookupDisplay = new LookupManager();

            //Display the lookup
            lookupDisplay.Show(lookupReaderInstance, LookupSelectionModes.First);

            // Cancelling the reason lookup leaves the model's reason unchanged.
            if (lookupDisplay.GetSelection().Length == 0)
                return;

            DataRow selectedRow = lookupDisplay.GetSelection()[0];


            // ReasonId is converted with 0 as the fallback argument, and the same converted value
            // is recorded in _lastSelectedReasonId.
            _GRT.AssignReason(DBValueToCLRConverter.ToInt(selectedRow["ReasonId"], 0));

            _lastSelectedReasonId = DBValueToCLRConverter.ToInt(selectedRow["ReasonId"], 0);
        }

        public void LookupHeaderLevelCharge()
        {
            // The lookup receives 1 when the model reports an interstate return and 0 otherwise,
            // together with the charge level "H". The charge list therefore depends on the
            // return's state and on header level.
            int chargeApplicabilityFlag;
            string chargelevel = "H";

            //true means interstate supply only else intrastate
            if (_GRT.IsInterStateReturn == true)
                chargeApplicabilityFlag = 1;
            else
                chargeApplicabilityFlag = 0;


            //Create an instance of the LookupReader
            ILookupReader lookupReaderInstance = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.ChargeLookup,
                    new ParameterOverride("interState", chargeApplicabilityFlag),
                    new ParameterOverride("level", chargelevel));

            //Create an instance of LookupManager
            LookupManager lookupDisplay = new LookupManager();

            //Display the lookup
            lookupDisplay.Show(lookupReaderInstance, LookupSelectionModes.First);

            // The selection is read once into selectedRows, and these rows are the ones processed
            // in the loop.
            DataRow[] selectedRows = lookupDisplay.GetSelection();

            if (selectedRows.Length == 0)
                return;

            if (lookupDisplay.GetSelection().Length == 0)
                return;

            string chargeMode = "";

            // Each selected charge gets its own Yes/No question. Yes stores mode "P" and No stores
            // mode "B" before the charge is added to the model. Two selected charges therefore ask
            // twice and may get different modes.
            foreach (DataRow selectedRow in selectedRows)
            {
                string chargeId = selectedRow["ChargeId"].ToString();

                if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("GRT_ChargeMode")), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    chargeMode = "P";
                else
                    chargeMode = "B";

                _GRT.AddCharge(chargeId, chargeMode);

            }
        }

        #endregion Lookups

        #region  Task Initiated
        public void ShowPacketSelectionUI()
        {

            // The packet selection view is resolved from the Unity container, added to the
            // PacketSelection region under the name PacketSelectionView, and shown there.
            PacketSelection _PacketSelectionUI = Unity.Instance.Resolve<PacketSelection>();

            RegionManager.Instance.GetRegion("PacketSelection").AddView(_PacketSelectionUI, "PacketSelectionView");
            RegionManager.Instance.GetRegion("PacketSelection").ShowView("PacketSelectionView");

            // Choosing packets changes the packet table that FormApplicabilityEnabled checks, so
            // both form applicability properties are raised after the view returns.
            OnPropertyChanged("FormApplicabilityEnabled");
            OnPropertyChanged("FormApplicabilityChecked");

        }
        #endregion Task Initiated

        #region CRUD Actions

        /// <summary>
        /// Creates a new object of type NPOS.GRT.Business.GRTModel.
        /// </summary>
        public void New()
        {
            //Create a new NPOS.GRT.Business.GRTModel object.
            _lastAction = new UserAction(UserActions.CreateNew, null);

            // Recording CreateNew before creating the model makes the next Save raise
            // GoodReturnAdded and then start another fresh document.
            _GRT.New();

            // Tells the bound views to re-read every property for the new document.
            OnDataBindingChanged();
        }

        /// <summary>
        /// Gets an existing object of type NPOS.GRT.Business.GRTModel based on the filter criteria. If 
        /// the criteria is null default get mechanism will kick in.
        /// </summary>
        /// <param name="criteria">Filter criteria on which the GRT needs to be retrieved.</param>
        public void Get(FilterCriteria criteria)
        {
            // Get marks the action so that saving a loaded document raises GoodReturnUpdated and
            // keeps the document on screen.
            _lastAction = new UserAction(UserActions.Get, null);

            _GRT.Get(criteria);

            // A read-only document is still loaded and shown. The user only gets the model's
            // reason, and SaveEnabled then returns false.
            if (_GRT.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_GRT.ReadOnlyReason);

            OnDataBindingChanged();
        }

        /// <summary>
        /// Saves the current GRT to persistant store
        /// </summary>
        public bool Save()
        {
            // The licence session call needs six connection values. Each is read only if
            // AppContext has the setting, so a missing setting is passed as an empty string.
            string token = string.Empty;
            string serverMachineName = string.Empty;
            string serverPort = string.Empty;
            string domain = string.Empty;
            string domainUserName = string.Empty;
            string domainPassword = string.Empty;

            if (AppContext.HasSettings<string>("TOKEN"))
                token = AppContext.GetSetting<string>("TOKEN");
            if (AppContext.HasSettings<string>("SERVERMACHINENAME"))
                serverMachineName = AppContext.GetSetting<string>("SERVERMACHINENAME");
            if (AppContext.HasSettings<string>("SERVERPORT"))
                serverPort = AppContext.GetSetting<string>("SERVERPORT");
            if (AppContext.HasSettings<string>("DOMAIN"))
                domain = AppContext.GetSetting<string>("DOMAIN");
            if (AppContext.HasSettings<string>("DOMAINUSERNAME"))
                domainUserName = AppContext.GetSetting<string>("DOMAINUSERNAME");
            if (AppContext.HasSettings<string>("DOMAINPASSWORD"))
                domainPassword = AppContext.GetSetting<string>("DOMAINPASSWORD");

            // The screen's own checks answer first; the save happens only if the user
            // acknowledges every warning in the results and the licence check passes.
            ValidationResults results = _GRT.Validate(true, false);

            // If the user declines to continue past the warnings, nothing is saved and Save
            // returns false.
            if (WindowsHelper.AcknowledgeWarnings(results) == false)
                return false;

            #region License Validation
            // The licence session is checked after validation and before saving. A failed check
            // therefore never leaves a saved document behind.
            string license = POSLicenseHelper.Instance.CheckSession(token, serverMachineName, serverPort, domain, domainUserName, domainPassword);
            // Only the first three characters of the session result are compared, so the string
            // must be at least three characters long or Substring throws. Any prefix other than
            // "100" stops the save.
            if (license.Substring(0, 3) != "100")
            {
                // On prefix "010" the error details are shown and the whole process exits through
                // Environment.Exit(0), without returning to the screen. Any other prefix except
                // "100" shows the details and returns false. Both cases pass the three-character
                // prefix, as a number, to GetErrorDetails.
                if (license.Substring(0, 3) == "010")
                {
                    WindowsHelper.ShowMessage(POSLicenseHelper.Instance.GetErrorDetails(Convert.ToInt32(license.Substring(0, 3))), MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
                else
                {
                    WindowsHelper.ShowMessage(POSLicenseHelper.Instance.GetErrorDetails(Convert.ToInt32(license.Substring(0, 3))), MessageBoxIcon.Error);
                    return false;
                }
            }
            #endregion License Validation

            // The document is persisted here. From this point Save returns true, even if the
            // posting step below is declined or fails.
            _GRT.Save(true);

            // DocNo now returns the saved number, because the model is no longer new.
            WindowsHelper.ShowMessage(String.Format("Goods Return No. '{0}' generated successfully.", _GRT.DocNo), MessageBoxIcon.Information, MessageBoxButtons.OK);

            if (_lastAction != null)
            {
                // A CreateNew action raises GoodReturnAdded, and a Get action raises
                // GoodReturnUpdated. The event carries GRTId.
                if (_lastAction.Action == UserActions.CreateNew)
                    OnGoodReturnAdded(this, new GlobalEventArgs(GRTId));
                else
                    OnGoodReturnUpdated(this, new GlobalEventArgs(GRTId));
            }

            try
            {
                // Passing true skips the second validation in Post, because Save has just
                // validated the same document.
                Post(true);
            }
            catch (Exception exceptionToHandle)
            {
                // Any exception from posting goes to the Enterprise Library "WinFormUIPolicy"
                // policy. Save rethrows only if the policy says so. The document is already saved
                // and its event already raised at that point.
                bool shouldRethrow = ExceptionPolicy.HandleException(exceptionToHandle, "WinFormUIPolicy");
                if (shouldRethrow)
                    throw;
            }

            if (_lastAction != null)
            {
                // After a new document is saved, the old model is unbound and disposed. A fresh
                // model is resolved from the container, started with New, bound and announced to
                // the views. _lastAction stays CreateNew, so the next Save also raises
                // GoodReturnAdded.
                if (_lastAction.Action == UserActions.CreateNew)
                {
                    UnbindFromDomainModels();
                    _GRT = Unity.Instance.Resolve<IGoodReturn>();

                    _GRT.New();

                    BindToDomainModels();

                    OnDataBindingChanged();
                }
            }

            return true;
        }

        /// <summary>
        /// Posts the saved document to stock after the model's CanPost check and a confirmation. A
        /// failed post shows the inventory summary, and a successful one shows a message. Every run
        /// that reaches the posting step raises GoodReturnUpdated when _lastAction is set.
        /// </summary>
        public void Post(bool ignoreStock)
        {
            string msg = string.Empty;

            // CanPost supplies the message to show when posting is not allowed, and the method
            // stops there.
            if (!_GRT.CanPost(out msg))
            {
                WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error);
                return;
            }

            // The second button, No, is the default, so pressing Enter does not post. Any answer
            // other than Yes returns without posting.
            if (MessageBox.Show(string.Format(AppContext.ResourceManager.GetString("Generic_AskForStckPosting")),
                AppContext.WinFormDefaultMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // Called directly with false, the warnings are checked again here. Declining them
            // cancels the post.
            if (!ignoreStock)
            {
                ValidationResults results = _GRT.Validate(true, false);

                if (WindowsHelper.AcknowledgeWarnings(results) == false)
                    return;
            }

            #region Post Document

            DataTable errorItems = new DataTable();
            DataTable nonInventoryItems = new DataTable();

            // When posting fails, the model returns two tables: errorItems and nonInventoryItems.
            // They are passed, with the document number, to the summary view.
            bool result = _GRT.Post(out errorItems, out nonInventoryItems);

            if (!result)
            {
                // Each failure resolves a new summary view from the container, with the two tables
                // and the document number as constructor arguments.
                ViewPart inventoryPostSummary = Unity.Instance.Resolve<InventoryPostSummaryUI>(
                    new ParameterOverride("errorItems", errorItems),
                    new ParameterOverride("nonInventoryItems", nonInventoryItems),
                    new ParameterOverride("docNumber", this.DocNo));

                // A summary view left from an earlier failure is removed, so the newly resolved
                // view is the one that is shown.
                if (RegionManager.Instance.GetRegion("InventoryPostSummary").ContainsView("InventoryPostSummaryView"))
                    RegionManager.Instance.GetRegion("InventoryPostSummary").RemoveView("InventoryPostSummaryView");
                // The view is added under the same name that OnDispose checks before it
                // unregisters the region.
                RegionManager.Instance.GetRegion("InventoryPostSummary").AddView(inventoryPostSummary, "InventoryPostSummaryView");

                RegionManager.Instance.GetRegion("InventoryPostSummary").ShowView("InventoryPostSummaryView");
            }
            else
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("Generic_DocumentPostedSuccessfully"), MessageBoxIcon.Information);


            // Raised after both success and failure, so subscribers refresh even when stock was
            // only partly posted. It is not raised when the user declined or CanPost refused.
            if (_lastAction != null)
            {
                OnGoodReturnUpdated(this, new GlobalEventArgs(GRTId));

            }
            #endregion Post Document

        }

        /// <summary>
        /// Removes the charge row that is current in the charge grid, using its GRTChargeId. With
        /// no current row, nothing happens.
        /// </summary>
        public void RemoveCharge()
        {
            if (GRTCharge.Current == null)
                return;

            string grtChargeId = ((DataRowView)GRTCharge.Current).Row["GRTChargeId"].ToString();

            _GRT.RemoveCharge(grtChargeId);
        }

        /// <summary>
        /// Removes the packet selected in the packet grid after a confirmation whose default answer
        /// is No. An empty grid returns before asking.
        /// </summary>
        public void RemovePacket()
        {
            if (GRTPackets.Count == 0)
                return;

            if (WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("GRT_ConfirmPacketDelete"), MessageBoxIcon.Question,
                        MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;

            // _currentPacketId is 0 when no packet row is current. After a Yes answer, nothing is
            // removed in that case.
            if (_currentPacketId != 0)
            {
                _GRT.RemovePacket(_currentPacketId);
            }

            // Raised even when nothing was removed, so the form applicability controls always
            // match the packet table.
            OnPropertyChanged("FormApplicabilityEnabled");
            OnPropertyChanged("FormApplicabilityChecked");
        }

        /// <summary>
        /// Edits the document's user-defined fields in a modal "Other Information" dialog. Current
        /// values are read from the model into four dictionaries, and OK writes the edited values
        /// back. Cancel leaves the model untouched.
        /// </summary>
        public void ShowUDFInformation()
        {
            UDFInformationPresenter presenter = new UDFInformationPresenter();

            Dictionary<string, string> udfStringValues = new Dictionary<string, string>();
            Dictionary<string, int?> udfIntValues = new Dictionary<string, int?>();
            Dictionary<string, decimal?> udfNumValues = new Dictionary<string, decimal?>();
            Dictionary<string, DateTime?> udfDateValues = new Dictionary<string, DateTime?>();

            // The four dictionaries created above are replaced by the out arguments, so the values
            // edited below are the model's current ones.
            _GRT.GetUDFCurrentValues(out udfStringValues, out udfIntValues, out udfNumValues, out udfDateValues);

            if (_GRT.IsNew)
                presenter.LoadUserDefinedFields("GRTDoc", udfStringValues, udfIntValues, udfNumValues, udfDateValues);
            else
            {
                presenter.LoadUserDefinedFields("GRTDoc", udfStringValues, udfIntValues, udfNumValues, udfDateValues);
            }

            // The presenter's control is hosted in a new form with maximize and minimize turned
            // off and shown modally. After it closes, the control is unloaded from the form and
            // the form disposed, before the result is used.
            Form UDFInfoForm = WindowsHelper.LoadControlInForm(presenter.UI, "Other Information", true);

            UDFInfoForm.MaximizeBox = false;
            UDFInfoForm.MinimizeBox = false;

            DialogResult dr = UDFInfoForm.ShowDialog();

            WindowsHelper.UnloadControlFromForm(UDFInfoForm, presenter.UI);
            UDFInfoForm.Dispose();

            // On OK, ten string keys (UDFString1 to UDFString10), five integer keys (UDFNUM01 to
            // UDFNUM05) and five date keys (UDFDATE01 to UDFDATE05) are set from the dialog. Each
            // block removes an existing key before adding it, which overwrites the value: an
            // existing UDFString3 of "A" edited to "B" ends as "B".
            if (dr == DialogResult.OK)
            {

                if (!udfStringValues.ContainsKey("UDFString1"))
                    udfStringValues.Add("UDFString1", presenter.UDFString1);
                else
                {
                    udfStringValues.Remove("UDFString1");
                    udfStringValues.Add("UDFString1", presenter.UDFString1);
                }

                if (!udfStringValues.ContainsKey("UDFString2"))
                    udfStringValues.Add("UDFString2", presenter.UDFString2);
                else
                {
                    udfStringValues.Remove("UDFString2");
                    udfStringValues.Add("UDFString2", presenter.UDFString2);
                }

                if (!udfStringValues.ContainsKey("UDFString3"))
                    udfStringValues.Add("UDFString3", presenter.UDFString3);
                else
                {
                    udfStringValues.Remove("UDFString3");
                    udfStringValues.Add("UDFString3", presenter.UDFString3);
                }

                if (!udfStringValues.ContainsKey("UDFString4"))
                    udfStringValues.Add("UDFString4", presenter.UDFString4);
                else
                {
                    udfStringValues.Remove("UDFString4");
                    udfStringValues.Add("UDFString4", presenter.UDFString4);
                }

                if (!udfStringValues.ContainsKey("UDFString5"))
                    udfStringValues.Add("UDFString5", presenter.UDFString5);
                else
                {
                    udfStringValues.Remove("UDFString5");
                    udfStringValues.Add("UDFString5", presenter.UDFString5);
                }

                if (!udfStringValues.ContainsKey("UDFString6"))
                    udfStringValues.Add("UDFString6", presenter.UDFString6);
                else
                {
                    udfStringValues.Remove("UDFString6");
                    udfStringValues.Add("UDFString6", presenter.UDFString6);
                }

                if (!udfStringValues.ContainsKey("UDFString7"))
                    udfStringValues.Add("UDFString7", presenter.UDFString7);
                else
                {
                    udfStringValues.Remove("UDFString7");
                    udfStringValues.Add("UDFString7", presenter.UDFString7);
                }

                if (!udfStringValues.ContainsKey("UDFString8"))
                    udfStringValues.Add("UDFString8", presenter.UDFString8);
                else
                {
                    udfStringValues.Remove("UDFString8");
                    udfStringValues.Add("UDFString8", presenter.UDFString8);
                }

                if (!udfStringValues.ContainsKey("UDFString9"))
                    udfStringValues.Add("UDFString9", presenter.UDFString9);
                else
                {
                    udfStringValues.Remove("UDFString9");
                    udfStringValues.Add("UDFString9", presenter.UDFString9);
                }

                if (!udfStringValues.ContainsKey("UDFString10"))
                    udfStringValues.Add("UDFString10", presenter.UDFString10);
                else
                {
                    udfStringValues.Remove("UDFString10");
                    udfStringValues.Add("UDFString10", presenter.UDFString10);
                }


                // The integer keys use the UDFNUM prefix but take the presenter's UDFNum values.
                // The decimal dictionary is passed back unchanged.
                if (!udfIntValues.ContainsKey("UDFNUM01"))
                    udfIntValues.Add("UDFNUM01", presenter.UDFNum01);
                else
                {
                    udfIntValues.Remove("UDFNUM01");
                    udfIntValues.Add("UDFNUM01", presenter.UDFNum01);
                }


                if (!udfIntValues.ContainsKey("UDFNUM02"))
                    udfIntValues.Add("UDFNUM02", presenter.UDFNum02);
                else
                {
                    udfIntValues.Remove("UDFNUM02");
                    udfIntValues.Add("UDFNUM02", presenter.UDFNum02);
                }

                if (!udfIntValues.ContainsKey("UDFNUM03"))
                    udfIntValues.Add("UDFNUM03", presenter.UDFNum03);
                else
                {
                    udfIntValues.Remove("UDFNUM03");
                    udfIntValues.Add("UDFNUM03", presenter.UDFNum03);
                }

                if (!udfIntValues.ContainsKey("UDFNUM04"))
                    udfIntValues.Add("UDFNUM04", presenter.UDFNum04);
                else
                {
                    udfIntValues.Remove("UDFNUM04");
                    udfIntValues.Add("UDFNUM04", presenter.UDFNum04);
                }

                if (!udfIntValues.ContainsKey("UDFNUM05"))
                    udfIntValues.Add("UDFNUM05", presenter.UDFNum05);
                else
                {
                    udfIntValues.Remove("UDFNUM05");
                    udfIntValues.Add("UDFNUM05", presenter.UDFNum05);
                }


                if (!udfDateValues.ContainsKey("UDFDATE01"))
                    udfDateValues.Add("UDFDATE01", presenter.UDFDate01);
                else
                {
                    udfDateValues.Remove("UDFDATE01");
                    udfDateValues.Add("UDFDATE01", presenter.UDFDate01);
                }

                if (!udfDateValues.ContainsKey("UDFDATE02"))
                    udfDateValues.Add("UDFDATE02", presenter.UDFDate02);
                else
                {
                    udfDateValues.Remove("UDFDATE02");
                    udfDateValues.Add("UDFDATE02", presenter.UDFDate02);
                }

                if (!udfDateValues.ContainsKey("UDFDATE03"))
                    udfDateValues.Add("UDFDATE03", presenter.UDFDate03);
                else
                {
                    udfDateValues.Remove("UDFDATE03");
                    udfDateValues.Add("UDFDATE03", presenter.UDFDate03);
                }

                if (!udfDateValues.ContainsKey("UDFDATE04"))
                    udfDateValues.Add("UDFDATE04", presenter.UDFDate04);
                else
                {
                    udfDateValues.Remove("UDFDATE04");
                    udfDateValues.Add("UDFDATE04", presenter.UDFDate04);
                }

                if (!udfDateValues.ContainsKey("UDFDATE05"))
                    udfDateValues.Add("UDFDATE05", presenter.UDFDate05);
                else
                {
                    udfDateValues.Remove("UDFDATE05");
                    udfDateValues.Add("UDFDATE05", presenter.UDFDate05);
                }

                // Keys not set above keep the values read from the model. The whole set is written
                // back in one call.
                _GRT.SetUDFValues(udfStringValues, udfIntValues, udfNumValues, udfDateValues);
            }
            // The UDF presenter is disposed whichever button closed the dialog.
            presenter.Dispose();

        }
        #endregion CRUD Actions

        #region Misc Properties
        /// <summary>
        /// Save is enabled unless the model is read-only, for example a document opened by Get that
        /// the model marks read-only.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (_GRT.IsReadOnly)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// The replenishment source can be chosen only on a new, editable document. Once saved, the
        /// source is fixed.
        /// </summary>
        public bool ReplenishmentSourceSelectionEnabled
        {
            get
            {
                if ((!SaveEnabled) || (!_GRT.IsNew))
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Posting needs three things in turn: a saved document, the model's CanPost check, and
        /// edit rights on the business model type. CanPost runs on every read of this property.
        /// </summary>
        public bool PostEnabled
        {
            get
            {
                string msg = string.Empty;

                if (_GRT.IsNew)
                    return false;

                if (!_GRT.CanPost(out msg))
                    return false;

                if (!AuthorizationRules.CanEditObject(typeof(IXLEDEX.GoodReturn.Business.GoodReturnModel)))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// The numbering scheme can be picked only before the first save, because DocNo then
        /// switches from the scheme to the issued number.
        /// </summary>
        public bool DocNumberingLookupEnabled
        {
            get
            {
                if (_GRT.IsNew)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// The header charge tab and the summary panel follow the model's flags. The same
        /// rate-and-amount flag also hides rate and amount columns in the item grid.
        /// </summary>
        public bool HeaderChargeTabVisible
        {
            get
            {
                return _GRT.CanAddCharges();
            }
        }

        public bool SummaryPanelVisible
        {
            get
            {
                return _GRT.CanReadRateAndAmount;
            }
        }

        /// <summary>
        /// In store mode "C" this is always false. Otherwise it is true only when a source is set,
        /// its trade group is not LOCAL, and no packets are attached. Case and surrounding spaces
        /// are ignored: " local " counts as LOCAL. For example, a non-LOCAL group with 0 packets
        /// gives true, and with 2 packets gives false.
        /// </summary>
        public bool FormApplicabilityEnabled
        {
            get
            {
                if (_myStore.ModeOfOperation == "C")
                    return false;

                if (_GRT.ReplenishmentSource.HasValue)
                    if (_GRT.ReplenishmentSource.TradeGroup.ToUpper().Trim() != "LOCAL")
                    {
                        if (_GRT.GRTPackets.Rows.Count > 0)
                            return false;
                        else
                            return true;
                    }

                return false;
            }
        }
        #endregion

        #region BindingOperations

        /// <summary>
        /// Prepares the model's tables for the grids and connects them to the BindingSources. It
        /// also subscribes to property changes and registers the model in the container. Save calls
        /// it again for each fresh model, so every step must work on a newly created model.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_GRT == null)
                return;

            // The handler forwards the model's property changes to the views.
            // UnbindFromDomainModels detaches it again.
            _GRT.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_goodReturn_PropertyChanged);

            // Each column the model does not allow to be edited in that table is marked read-only.
            // The check is made per table and column, so the same column name can be editable in
            // one table and not another.
            _GRT.GRTCharge.AddTableProperty(VeldeBex.ExtendedTableProperties.EditOnRequestOff, true);

            foreach (DataColumn column in _GRT.GRTCharge.Columns)
            {
                if (!_GRT.CanEditColumn("GRTCharge", column.ColumnName))
                    column.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            }

            foreach (DataColumn column in _GRT.GRTItems.Columns)
            {
                if (!_GRT.CanEditColumn("GRTItems", column.ColumnName))
                    column.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            }

            foreach (DataColumn column in _GRT.GRTPackets.Columns)
            {

                if (!_GRT.CanEditColumn("GRTPackets", column.ColumnName))
                    column.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            }

            #region Format Charge Grid Columns
            // The charge grid shows eight columns, each given 10 percent of the width, in the
            // order set by SetOrdinal from 0 (Sequence) to 7 (Amount). The id, basis, mode,
            // formula and source columns are hidden.
            _GRT.GRTCharge.BasisDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRT.GRTCharge.ChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRT.GRTCharge.ChargeAppAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRT.GRTCharge.ChargeModeDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRT.GRTCharge.ChargeNameColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRT.GRTCharge.DisplayOrderColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRT.GRTCharge.FactorColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRT.GRTCharge.SignColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);

            _GRT.GRTCharge.GRTDocIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTCharge.BasisColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTCharge.ChargeIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTCharge.ChargeModeColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTCharge.FormulaColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTCharge.GRTChargeIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTCharge.SourceColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _GRT.GRTCharge.BasisDisplayColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _GRT.GRTCharge.ChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _GRT.GRTCharge.ChargeAppAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _GRT.GRTCharge.ChargeModeDisplayColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _GRT.GRTCharge.ChargeNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _GRT.GRTCharge.DisplayOrderColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _GRT.GRTCharge.FactorColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _GRT.GRTCharge.SignColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);


            _GRT.GRTCharge.BasisDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Basis");
            _GRT.GRTCharge.ChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Amount");
            _GRT.GRTCharge.ChargeAppAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Applicable On");
            _GRT.GRTCharge.ChargeModeDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Mode");
            _GRT.GRTCharge.ChargeNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Charge");
            _GRT.GRTCharge.DisplayOrderColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Sequence");
            _GRT.GRTCharge.FactorColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Rate");
            _GRT.GRTCharge.SignColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Sign");
            _GRT.GRTCharge.SourceDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Source");

            // Only the charge amount column is totalled in the charge grid.
            _GRT.GRTCharge.ChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);

            _GRT.GRTCharge.DisplayOrderColumn.SetOrdinal(0);
            _GRT.GRTCharge.ChargeNameColumn.SetOrdinal(1);
            _GRT.GRTCharge.ChargeModeDisplayColumn.SetOrdinal(2);
            _GRT.GRTCharge.BasisDisplayColumn.SetOrdinal(3);
            _GRT.GRTCharge.SignColumn.SetOrdinal(4);
            _GRT.GRTCharge.FactorColumn.SetOrdinal(5);
            _GRT.GRTCharge.ChargeAppAmtColumn.SetOrdinal(6);
            _GRT.GRTCharge.ChargeAmtColumn.SetOrdinal(7);

            _GRT.GRTCharge.FactorColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatRate3Decimal);
            _GRT.GRTCharge.ChargeAppAmtColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatAmount);
            _GRT.GRTCharge.ChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatAmount);
            // The IsTax column is forced to display as a boolean.
            _GRT.GRTCharge.IsTaxColumn.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);

            // The columns are configured before the table is assigned to the BindingSource.
            _grtCharge.DataSource = _GRT.GRTCharge;

            #endregion Format Charge Grid Columns


            #region Format Item Grid Columns

            // The item table gets the same edit-on-request table property as the charge table.
            // Internal ids, packet details and tax and discount working columns are hidden.
            _GRT.GRTItems.AddTableProperty(VeldeBex.ExtendedTableProperties.EditOnRequestOff, true);

            _GRT.GRTItems.GRTDocIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.GRTItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.ItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.LRemarksColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.IsInventoryItemColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.PacketDocIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.PacketItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.PacketDateColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.ItemRateSourceColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.RSPColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _GRT.GRTItems.VatIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.VatBasisColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.OtherTaxIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.OtherTaxBasisColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.BasicPriceColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.DiscountFactorColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.DiscountAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.RoundOffColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTItems.IsAdviceChargeApplicableColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            // The rate and the four amount columns are shown only when the model allows reading
            // rates and amounts. The flag is read at bind time.
            _GRT.GRTItems.ReturnRateColumn.AddColumnProperty(ExtendedColumnProperties.Visible, _GRT.CanReadRateAndAmount);
            _GRT.GRTItems.BasicAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, _GRT.CanReadRateAndAmount);
            _GRT.GRTItems.LChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, _GRT.CanReadRateAndAmount);
            _GRT.GRTItems.LTaxAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, _GRT.CanReadRateAndAmount);
            _GRT.GRTItems.GrossAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, _GRT.CanReadRateAndAmount);

            _GRT.GRTItems.BarcodeColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 6);
            _GRT.GRTItems.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _GRT.GRTItems.ReturnQtyColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRT.GRTItems.ReturnRateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRT.GRTItems.ItemRateSourceDisplayColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 18);
            _GRT.GRTItems.BasicAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 18);
            _GRT.GRTItems.GrossAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 14);
            _GRT.GRTItems.LChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRT.GRTItems.LTaxAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRT.GRTItems.DivisionColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _GRT.GRTItems.SectionColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _GRT.GRTItems.DepartmentColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _GRT.GRTItems.ArticleColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);

            _GRT.GRTItems.BarcodeColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Barcode");
            _GRT.GRTItems.BasicAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Basic Amount");
            _GRT.GRTItems.GrossAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Gross Amount");
            _GRT.GRTItems.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Item Name");
            _GRT.GRTItems.LChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Charge Amount");
            _GRT.GRTItems.LTaxAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Tax Amount");
            _GRT.GRTItems.ReturnQtyColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Return Quantity");
            _GRT.GRTItems.ReturnRateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Return Rate");
            _GRT.GRTItems.ItemRateSourceDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Item Rate Source");
            _GRT.GRTItems.DivisionColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Division");
            _GRT.GRTItems.SectionColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Section");
            _GRT.GRTItems.DepartmentColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Department");
            _GRT.GRTItems.ArticleColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Article");

            _GRT.GRTItems.BasicAmtColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatAmount);
            _GRT.GRTItems.GrossAmtColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatAmount);
            _GRT.GRTItems.LChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatAmount);
            _GRT.GRTItems.LTaxAmtColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatAmount);
            _GRT.GRTItems.ReturnQtyColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            _GRT.GRTItems.ReturnRateColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatRate2Decimal);
            _GRT.GRTItems.DiscountAmtColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatRate2Decimal);


            // Quantity and the four amount columns are totalled in the item grid.
            _GRT.GRTItems.BasicAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRT.GRTItems.GrossAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRT.GRTItems.LChargeAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRT.GRTItems.LTaxAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRT.GRTItems.ReturnQtyColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);

            // The packet filter set in _grtPackets_CurrentChanged is applied to this source, not
            // to the table, so it survives rebinding to a new model.
            _grtItems.DataSource = _GRT.GRTItems;

            #endregion Format Item Grid Columns

            #region Format Packet Grid Columns

            // The packet grid shows packet number, date and source name, at 30, 25 and 45 percent
            // of the width, in that order. The selection flag and ids are hidden.
            _GRT.GRTPackets.SelectedColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTPackets.StoreReplnSourceIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRT.GRTPackets.PacketDocIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _GRT.GRTPackets.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 30);
            _GRT.GRTPackets.PacketDateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 25);
            _GRT.GRTPackets.StoreReplnSourceNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 45);

            _GRT.GRTPackets.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Packet No.");
            _GRT.GRTPackets.PacketDateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Date");
            _GRT.GRTPackets.StoreReplnSourceNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Replenishment Source");

            _GRT.GRTPackets.PacketDateColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.ShortDateFormat);

            _GRT.GRTPackets.PacketNoColumn.SetOrdinal(0);
            _GRT.GRTPackets.PacketDateColumn.SetOrdinal(1);
            _GRT.GRTPackets.StoreReplnSourceNameColumn.SetOrdinal(2);

            // Assigning the packet table here lets the packet grid's CurrentChanged drive the item
            // filter from this point on.
            _grtPackets.DataSource = _GRT.GRTPackets;
            #endregion Format Packet Grid Columns

            #region Format Summary Grid Columns

            //Add the table properties...
            _GRT.GRTSummary.AddTableProperty(VeldeBex.ExtendedTableProperties.GridLines, "N");
            // The summary grid is read-only, without grid lines or a current row marker. It shows
            // only Particulars and Value, at 70 and 30 percent, with IsTotal hidden.
            _GRT.GRTSummary.AddTableProperty(VeldeBex.ExtendedTableProperties.CurrentRowPointer, false);
            _GRT.GRTSummary.AddTableProperty(VeldeBex.ExtendedTableProperties.ReadOnly, true);

            //Add the column properties...

            _GRT.GRTSummary.IsTotalColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Visible, false);
            _GRT.GRTSummary.ParticularsColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Visible, true);
            _GRT.GRTSummary.ValueColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Visible, true);

            _GRT.GRTSummary.ParticularsColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Caption, "Particulars");
            _GRT.GRTSummary.ValueColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Caption, "Value");

            _GRT.GRTSummary.ParticularsColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.WidthInPercentage, 70);
            _GRT.GRTSummary.ValueColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.WidthInPercentage, 30);


            _GRT.GRTSummary.ParticularsColumn.SetOrdinal(0);
            _GRT.GRTSummary.ValueColumn.SetOrdinal(1);

            _grtSummary.DataSource = _GRT.GRTSummary;
            #endregion Format Summary Grid Columns

            // The model is registered under a fixed name, so code resolving IGoodReturn with that
            // name gets the model bound here. Save re-registers the replacement. The external
            // lifetime manager leaves disposal to this presenter, which disposes the model in
            // UnbindFromDomainModels.
            Unity.Instance.RegisterInstance<IGoodReturn>("CurrentGoodReturnModelInstance", _GRT,
                new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// The handler is detached before the model is disposed, so a change raised during disposal
        /// is not forwarded. _GRT is then set to null. The BindingSources keep their old data
        /// sources until the next bind.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_GRT == null)
                return;

            _GRT.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_goodReturn_PropertyChanged);

            _GRT.Dispose();

            _GRT = null;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Every model property change is passed on under the same name. Two derived properties are
        /// raised as well: DocNo after CurrentDocNumberingScheme, and StatusDisplay after Status.
        /// The name is compared in upper case, so the match does not depend on case.
        /// </summary>
        private void _goodReturn_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);

            if (e.PropertyName.ToUpper() == "CURRENTDOCNUMBERINGSCHEME")
                OnPropertyChanged("DocNo");

            if (e.PropertyName.ToUpper() == "STATUS")
                OnPropertyChanged("StatusDisplay");
        }

        /// <summary>
        /// The event data is the selected barcode. If it is found in the Barcode column, the item
        /// grid moves to that row. Find returns -1 for no match, and then the position stays. While
        /// a packet filter is active, only that packet's rows are searched.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            string barcodeSelected = e.EventData.ToString();

            int row = _grtItems.Find("Barcode", barcodeSelected);

            if (row >= 0)
            {
                _grtItems.Position = row;
            }
        }

        private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {

            // The cast runs outside the try block, so event data of another type throws to the
            // broker. It is not reported through ErrorReason.
            PopulateItemEventArgs eventArgs = (PopulateItemEventArgs)e.EventData;
            string barCode;
            decimal qty;
            try
            {

                barCode = eventArgs.ItemRow["BarCode"].ToString();

                // The quantity comes from EntryQty only when both _qtyRequired and _allowQtyAccess
                // are true. In all other cases SaleFactor is used. Both are converted with zero as
                // the fallback argument.
                if (_qtyRequired)
                    if (_allowQtyAccess)
                        qty = DBValueToCLRConverter.ToDecimal(eventArgs.ItemRow["EntryQty"], decimal.Zero);
                    else
                        qty = DBValueToCLRConverter.ToDecimal(eventArgs.ItemRow["SaleFactor"], decimal.Zero);
                else
                    qty = DBValueToCLRConverter.ToDecimal(eventArgs.ItemRow["SaleFactor"], decimal.Zero);



                // The sender reads IsPopulationSuccessful after the handler returns. Any exception
                // while reading the row sets it to false, with the exception message as
                // ErrorReason.
                eventArgs.IsPopulationSuccessful = true;
            }
            catch (Exception ex)
            {
                eventArgs.IsPopulationSuccessful = false;
                eventArgs.ErrorReason = ex.Message;
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Keeps the item grid and _currentPacketId in step with the packet grid's current row. It
        /// runs on every current row change, including when the packet table is assigned or
        /// emptied.
        /// </summary>
        void _grtPackets_CurrentChanged(object sender, EventArgs e)
        {
            if (_grtPackets.Current != null)
            {
                // The current item is a DataRowView over the typed packet row, so the cast gives
                // typed access to PacketDocId.
                NPOS.Types.GoodReturn.GRTCollection.GRTPacketsRow packetRow = (NPOS.Types.GoodReturn.GRTCollection.GRTPacketsRow)((DataRowView)_grtPackets.Current).Row;

                // The id is joined into the filter text as a number. The item grid stays filtered
                // to this packet until another packet, or no packet, becomes current.
                _grtItems.Filter = "PacketDocId = " + packetRow.PacketDocId;

                // Stored for RemovePacket, which removes the packet whose items are on show.
                _currentPacketId = packetRow.PacketDocId;

            }
            else
            {
                // When no packet is current, the id and the item filter are cleared.
                _currentPacketId = 0;
                // RemoveFilter shows all item rows again, for example after the last packet has
                // been removed.
                _grtItems.RemoveFilter();
            }
        }
    }
}
