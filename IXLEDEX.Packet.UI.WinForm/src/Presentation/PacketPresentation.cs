/*
 * Backs a Windows Forms screen for one packet document by wrapping an IPacket business object for
 * data binding. The constructor registers broker topics and item-selection subscriptions, binds to
 * the packet and creates three modal host windows for the scan, item-selection and
 * inventory-post-summary regions; OnDispose undoes each of these. Lookup methods and the
 * item-selection broker callback write into the wrapped packet, and its PropertyChanged and
 * InventoryPosted events flow back out as property notifications and a summary window. New or Get
 * records the user action that Save later reads to raise PacketAdded or PacketUpdated, and after
 * saving a new packet the model is swapped for a fresh IPacket so another entry can start.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using System.ComponentModel;
using NPOS.Types.Packet;
using System.Data;
using VeldeBex.Windows.Forms.Lookup;
using IXLEDEX.Common;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using VeldeBex.EventBroker;
using global::Common.ItemScan.UI.WinForm;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Types.Lookup;
using NPOS.Types.StockPoint;
using NPOS.Types.MyStore;
using NPOS.Types;
using IXLEDEX.Packet.UI.WinForm.Presentation;
using global::Common.ItemSelection.UI.WinForm;
using global::Common.Types.ItemSelection;
using IXLEDEX.Inventory.UI.WinForm;
using NPOS.Types.Inventory;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace IXLEDEX.Packet.UI.WinForm.Presentation
{
    /// <summary>
    /// Provides a presentation view abstraction for the IPacket type.
    /// </summary>
    public class PacketPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Events
        /// <summary>
        /// This event is issued when a new Packet entry is added.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PacketAdded
        {
            // Handlers are kept in a private delegate field so the class can raise the event
            // itself through OnPacketAdded.
            add { this.PacketAdded_EventHandlers += value; }
            remove { this.PacketAdded_EventHandlers -= value; }
        }
        private void OnPacketAdded(object sender, GlobalEventArgs e)
        {
            // The delegate is null while nobody subscribes, so raising without this check would
            // throw.
            if (PacketAdded_EventHandlers != null)
                PacketAdded_EventHandlers(sender, e);
        }
        private EventHandler<GlobalEventArgs> PacketAdded_EventHandlers;
        /// <summary>
        /// This event is issued when a the current Packet entry is updated.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PacketUpdated
        {
            add { this.PacketUpdated_EventHandlers += value; }
            remove { this.PacketUpdated_EventHandlers -= value; }
        }
        private void OnPacketUpdated(object sender, GlobalEventArgs e)
        {
            if (PacketUpdated_EventHandlers != null)
                PacketUpdated_EventHandlers(sender, e);
        }
        private EventHandler<GlobalEventArgs> PacketUpdated_EventHandlers;
        /// <summary>
        /// This event is issued when the current Packet entry has been deleted.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PacketDeleted
        {
            add { this.PacketDeleted_EventHandlers += value; }
            remove { this.PacketDeleted_EventHandlers -= value; }
        }
        private void OnPacketDeleted(object sender, GlobalEventArgs e)
        {
            if (PacketDeleted_EventHandlers != null)
                PacketDeleted_EventHandlers(sender, e);
        }
        private EventHandler<GlobalEventArgs> PacketDeleted_EventHandlers;
        #endregion

        #region Constructor
        /// <summary>
        /// The wrapped business object. It is replaced after a new packet is saved and set to null
        /// by UnbindFromDomainModels, so members that read it assume a bound packet.
        /// </summary>
        private IPacket _packet;
        /// <summary>
        /// Grid binding source whose DataSource is set to the packet's item table in
        /// BindToDomainModels.
        /// </summary>
        private BindingSource _packetItems;
        string _lastSelectedDocumentScheme;
        int _lastSelectedOutWardStockPointId;
        Form ItemScan;
        Form ItemSelection;
        Form _inventoryPostSummaryView;
        /// <summary>
        /// Set by New or Get and read by Save and _packet_InventoryPosted to choose between
        /// PacketAdded and PacketUpdated; while null neither event is raised.
        /// </summary>
        UserAction _lastAction;
        string _lastSelectedReplenishmentSourceId;
        MyStoreInfo _myStore;
        /// <summary>
        /// These item-selection flags are set by ShowItemSelectionUI and passed to the selection
        /// view, and HandleSelectedItemPopulating reads them again to choose the quantity column;
        /// before that method runs they are all false.
        /// </summary>
        bool _qtyRequired;
        bool _rateRequired;
        bool _allowQtyAccess;
        bool _allowRateAccess;
        bool _populateAllAtOnce;
        bool _isAdvanceSearchApplicable;

        public PacketPresentation(IPacket packet)
            : base()
        {
            this._packet = packet;
            this.DisplayName = "Packet";
            this._packetItems = new BindingSource();

            // Exposes this object's three events on the application event broker under matching
            // topic names, so other components can listen without a direct reference.
            ApplicationEventBroker.Instance.RegisterPublisher("PacketAdded", this, "PacketAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("PacketUpdated", this, "PacketUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("PacketDeleted", this, "PacketDeleted");
            
            // Item-selection views talk back through these two topics rather than through a direct
            // reference to this model.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating); 

            // Binding happens before the host windows are created, so the packet grid and the
            // container registration are ready as soon as the constructor returns.
            this.BindToDomainModels();

            // Each plain Form only hosts a region; views are added to it later by ShowItemScanUI,
            // ShowItemSelectionUI and _packet_InventoryPosted.
            this.ItemScan = new Form();
            this.ItemScan.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("ItemScan", this.ItemScan);
            // The region is given the window-modal behavior created with true, which ShowView
            // relies on when the scanner is opened.
            RegionManager.Instance.GetRegion("ItemScan").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            
            this.ItemSelection = new Form();
            this.ItemSelection.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("ItemSelection", this.ItemSelection);
            RegionManager.Instance.GetRegion("ItemSelection").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            this._inventoryPostSummaryView = new Form();
            this._inventoryPostSummaryView.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("InventoryPostSummary", this._inventoryPostSummaryView);
            RegionManager.Instance.GetRegion("InventoryPostSummary").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            this._myStore = MyStoreInfo.Get();
        }
        #endregion

        #region PresentationModelBase Overrides

        /// <summary>
        /// Reverses the constructor: the broker registrations are dropped, each region's view is
        /// removed if present and the region unregistered, and the packet is unbound and disposed.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("PacketAdded", this, "PacketAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("PacketUpdated", this, "PacketUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("PacketDeleted", this, "PacketDeleted");
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            
            // The view exists only if the matching Show method or a failed post ran, so removal is
            // guarded by ContainsView before the region itself is unregistered.
            if (RegionManager.Instance.GetRegion("ItemScan").ContainsView("ItemScan"))
                RegionManager.Instance.GetRegion("ItemScan").RemoveView("ItemScan");
            RegionManager.Instance.UnregisterRegion("ItemScan");
            if (RegionManager.Instance.GetRegion("ItemSelection").ContainsView("ItemSelectionView"))
                RegionManager.Instance.GetRegion("ItemSelection").RemoveView("ItemSelectionView");
            RegionManager.Instance.UnregisterRegion("ItemSelection");
            if (RegionManager.Instance.GetRegion("InventoryPostSummary").ContainsView("InventoryPostSummaryView"))
                RegionManager.Instance.GetRegion("InventoryPostSummary").RemoveView("InventoryPostSummaryView");
            RegionManager.Instance.UnregisterRegion("InventoryPostSummary"); 

            this.UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion Overrides

        #region IPacket Properties and Methods

        #region Read Only Properties
        /// <summary>
        /// Gets the document id.
        /// </summary>
        public int PacketDocId
        {
            // Reads straight through to the packet, so the value is whatever id the business
            // object holds at that moment.
            get { return _packet.PacketDocId; }
        }

        /// <summary>
        /// Gets the Packet No. (if IPacket.IsNew == true, current numbering scheme is returned)
        /// </summary>
        public string PacketNo
        {
            get
            {
                // A new packet has no number yet, so the current numbering scheme name is shown in
                // its place; _packet_PropertyChanged raises PacketNo when that scheme changes for
                // this reason.
                if (_packet.IsNew)
                    return _packet.CurrentDocNumberingScheme;
                else
                    return _packet.PacketNo;
            }
        }

        /// <summary>
        /// Gets/sets the packet date.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Integration.VABPropertyValidationRouter(typeof(IXLEDEX.Packet.Business.PacketModel), "PacketDate")]
        public DateTime PacketDate
        {
            // The validation router attribute points this property at the PacketDate rules of
            // PacketModel so the form validates against the business rules.
            get { return _packet.PacketDate; }
            set { _packet.PacketDate = value; }
        }

        /// <summary>
        /// Gets/sets the remarks.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Integration.VABPropertyValidationRouter(typeof(IXLEDEX.Packet.Business.PacketModel), "Remarks")]
        public string Remarks
        {
            get { return _packet.Remarks; }
            set { _packet.Remarks = value; }
        }

        /// <summary>
        /// Gets the issuing stock point
        /// </summary>
        public StockPointInfo OutStockPoint
        {
            get { return _packet.OutStockPoint; }
        }

        /// <summary>
        /// Gets the receiving stock point
        /// </summary>
        public StockPointInfo InStockPoint
        {
            get { return _packet.InStockPoint; }
        }

        /// <summary>
        /// Gets the replenishment source
        /// </summary>
        public ReplenishmentSourceInfo ReplenishmentSource
        {
            get { return _packet.ReplenishmentSource; }
        }

        /// <summary>
        /// Provides the binding source for the Packet entry items.
        /// </summary>
        public BindingSource PacketItems
        {
            get { return _packetItems; }
        }
        #endregion Read Only Properties

        #region IsDirty
        /// <summary>
        /// Dirtiness is taken from the wrapped business object, so edits made through the packet
        /// count even when they bypass this model.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return ((IBusinessObject)_packet).IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }
        #endregion
      
        /// <summary>
        /// Shows the lookup for the doc numbering scheme.
        /// </summary>
        public void LookupDocScheme()
        {
            // The lookup reader is resolved from the container under the doc-numbering-scheme key,
            // with "Packet" passed as its menuName constructor argument.
            ILookupReader documentSchemeReader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.DocNumberingSchemeLookup,
                                                                                new ParameterOverride("menuName",
                                                                                "Packet"));
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(documentSchemeReader, LookupSelectionModes.SingleRow);
            // An empty selection (the lookup cancelled or nothing picked) leaves the packet
            // untouched.
            if (lookupManager.GetSelection().Length <= 0)
                return;
            DataRow selectedScheme = lookupManager.GetSelection()[0];
            // DBNull in DocSchemeName becomes "" through the fallback argument before it is
            // assigned to the packet.
            _packet.AssignDocNumberingScheme(DBValueToCLRConverter.ToString(selectedScheme["DocSchemeName"], ""));
            _lastSelectedDocumentScheme = DBValueToCLRConverter.ToString(selectedScheme["DocSchemeName"], "");
            // Rebinds the view so PacketNo, which shows the scheme while the packet is new, picks
            // up the new value.
            base.OnDataBindingChanged();
        }

        /// <summary>
        /// Shows the lookup for the outward stock point.
        /// </summary>
        public void LookupOutStockPoint()
        {
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.SingleRow);
            if (lookupManager.GetSelection().Length <= 0)
                return;
            DataRow selectedstockpoint = lookupManager.GetSelection()[0];
            try
            {
                // The first attempt passes false; when the packet answers with
                // StockPointExistsException the user is asked, and only a Yes repeats the call
                // with true.
                _packet.AssignOutStockPoint(DBValueToCLRConverter.ToInt(selectedstockpoint["StockPointId"], 0), false);
            }
            catch (StockPointExistsException ex)
            {
                if (WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Asterisk, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    _packet.AssignOutStockPoint(DBValueToCLRConverter.ToInt(selectedstockpoint["StockPointId"], 0), true);
            }
            catch (Exception ex)
            {
                // Any other error goes through the Enterprise Library "WinFormUIPolicy" policy,
                // and it is rethrown only when the policy asks for that by returning true.
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            _lastSelectedOutWardStockPointId = DBValueToCLRConverter.ToInt(selectedstockpoint["StockPointId"], 0);
        }

        /// <summary>
        /// Shows the lookup for the Replenishment Source.
        /// </summary>
        public void LookupReplenishmentSource()
        {
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(ApplicationLookups.ReplenishmentSourceLookup, LookupSelectionModes.SingleRow);
            if (lookupManager.GetSelection().Length <= 0)
                return;
            DataRow selectedReplenishmentSource = lookupManager.GetSelection()[0];
            // Unlike the outward stock point, the replenishment source is assigned with true on
            // the first call, without any confirmation prompt.
            _packet.AssignReplenishmentSource(DBValueToCLRConverter.ToString(selectedReplenishmentSource["StoreReplnSourceId"], ""), true);
            _lastSelectedReplenishmentSourceId = DBValueToCLRConverter.ToString(selectedReplenishmentSource["StoreReplnSourceId"], "");
        }

        /// <summary>
        /// Shows the item scan UI
        /// </summary>
        public void ShowItemScanUI()
        {
            // The scanner's presentation model is resolved first and handed to the view through
            // the "pmodel" constructor override, so view and model are paired per call.
            PacketItemScannerPresentation scanModel = Unity.Instance.Resolve<PacketItemScannerPresentation>();
            ViewPart v = Unity.Instance.Resolve<global::Common.ItemScan.UI.WinForm.ItemScannerUI>(
                new ParameterOverride("pmodel", scanModel));
            // The view is added under the name "ItemScan", the same name OnDispose checks for and
            // removes.
            RegionManager.Instance.GetRegion("ItemScan").AddView(v, "ItemScan");
            RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScan");
        }

        public void ShowItemSelectionUI()
        {
            // These values go into the view's constructor and also stay in the fields, because
            // HandleSelectedItemPopulating reads them later when each selected item is added; with
            // quantity required and quantity access allowed, the typed EntryQty is used.
            _qtyRequired = true;
            _rateRequired = true;
            _allowQtyAccess = true;
            _allowRateAccess = false;
            _isAdvanceSearchApplicable = true;
            _populateAllAtOnce = false;
            ViewPart v = Unity.Instance.Resolve<global::Common.ItemSelection.UI.WinForm.ItemSelectionUI>(
                new ParameterOverride("populateAllAtOnce", _populateAllAtOnce),
                new ParameterOverride("qtyRequired", _qtyRequired),
                new ParameterOverride("rateRequired", _rateRequired),
                new ParameterOverride("allowQtyAccess", _allowQtyAccess),
                new ParameterOverride("allowRateAccess", _allowRateAccess),
                new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable));
                 
            // The region was created with modal window behavior in the constructor; the view name
            // must match the one OnDispose removes.
            RegionManager.Instance.GetRegion("ItemSelection").AddView(v, "ItemSelectionView");
            RegionManager.Instance.GetRegion("ItemSelection").ShowView("ItemSelectionView");
        }

        #region IRootBusinessObject
        public void New()
        {
            // Recording New makes the next Save raise PacketAdded and then reset to a fresh
            // packet.
            this._lastAction = new UserAction(UserActions.New, null);
            ((IRootBusinessObject)this._packet).New();
            this.OnDataBindingChanged();
            return;
        }
        public void Get(FilterCriteria criteria)
        {
            // Recording Edit makes Save raise PacketUpdated and keep the same packet instance
            // afterwards.
            this._lastAction = new UserAction(UserActions.Edit, null);
            ((ISavableBusinessObject)this._packet).Get(criteria);
            // A packet that loads read-only is still shown, and the user is told the reason the
            // business object gives; SaveEnabled then returns false.
            if (((ISavableBusinessObject)this._packet).IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(((ISavableBusinessObject)this._packet).ReadOnlyReason);
            this.OnDataBindingChanged();
            return;
        }
        public bool Save()
        {
            // Validation results are shown to the user, and a false from AcknowledgeWarnings stops
            // the save before anything is written.
            ValidationResults result = ((IBusinessObject)this._packet).Validate(true, false);
            if (!WindowsHelper.AcknowledgeWarnings(result))
                return false;
            ((ISavableBusinessObject)this._packet).Save(true);
            WindowsHelper.ShowSaveSuccessful();
            // The events are raised before the re-initialization below, so PacketDocId still
            // belongs to the packet that was just saved.
            if (this._lastAction != null)
            {
                if (_lastAction.Action == UserActions.New)
                    OnPacketAdded(this, new GlobalEventArgs(this.PacketDocId));
                else
                    OnPacketUpdated(this, new GlobalEventArgs(this.PacketDocId));
            }
            // Re-initialize
            if (this._lastAction != null)
            {
                // Only after adding a new packet is the model swapped: the old one is unbound and
                // disposed, a fresh IPacket is resolved and put into New state, and binding is
                // redone so the grid and the container registration follow the new instance.
                if (_lastAction.Action == UserActions.New)
                {
                    UnbindFromDomainModels();
                    this._packet =
                        Unity.Instance.Resolve<IPacket>();
                    ((IRootBusinessObject)this._packet).New();
                    BindToDomainModels();
                    this.OnDataBindingChanged();
                }
            }
            return true;

        }
        #endregion

        public void RemoveItem()
        {
            // Current is null when the grid has no rows, and the method then does nothing.
            if (this.PacketItems.Current == null)
                return;

            // Current is a DataRowView because the binding source's DataSource is the packet's
            // item DataTable; the row's ItemId, or "" for DBNull, identifies the item to remove.
            DataRow drItem = ((DataRowView)this.PacketItems.Current).Row;
            this._packet.RemoveItem(DBValueToCLRConverter.ToString(drItem["ItemId"], ""));
        }

        #endregion IPacket Properties and Methods

        #region Domain specific application use cases
        #region Gated Use Cases

        /// <summary>
        /// Determines whether the save() can be invoked by the user.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                // Saving is blocked only by the packet's read-only state, for example one opened
                // through Get with a ReadOnlyReason.
                if (this._packet.IsReadOnly)
                    return false;
                return true;
            }
        }

        public bool DocNumberingLookupEnabled
        {
            get
            {
                // Returns true only while the packet is new, the same condition under which
                // PacketNo shows the scheme instead of a number.
                if (this._packet.IsNew)
                    return true;
                return false;
            }
        }
        #endregion Gated Use Cases
        #endregion

        #region BindToDomainModel
        protected override void BindToDomainModels()
        {
            // This guard matters during Save, which calls this method again after replacing the
            // packet.
            if (this._packet == null)
                return;

            this._packet.PropertyChanged += new PropertyChangedEventHandler(_packet_PropertyChanged);
            this._packet.InventoryPosted += new EventHandler<InventoryPostedEventArgs>(_packet_InventoryPosted);
            // Each column the business object refuses to let the user edit is marked read-only for
            // the grid, one column at a time.
            foreach (DataColumn currentColumn in this._packet.PacketItems.Columns)
            {
                //Check individual cell level update permission
                if (!((IBusinessObject)this._packet).CanEditColumn("PacketItems", currentColumn.ColumnName))
                    Utilities.AddColumnProperty(currentColumn, ExtendedColumnProperties.ReadOnly, true);
            }

            //Following set the properties that personalizes the grid display.
            Utilities.AddTableProperty(this._packet.PacketItems, ExtendedTableProperties.EditOnRequestOff, true);

            // Key and category columns are hidden; the six visible columns' percentage widths add
            // up to 10 + 35 + 10 + 15 + 15 + 15 = 100.
            Utilities.AddColumnProperty(this._packet.PacketItems.PacketDocIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.PacketItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.ItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.IsInventoryItemColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.Cat1Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.Cat2Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.Cat3Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.Cat4Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.Cat5Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.Cat6Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._packet.PacketItems.BarcodeColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(this._packet.PacketItems.ItemNameColumn, ExtendedColumnProperties.WidthInPercentage, 35);
            Utilities.AddColumnProperty(this._packet.PacketItems.QtyColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(this._packet.PacketItems.DivisionColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(this._packet.PacketItems.SectionColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(this._packet.PacketItems.DepartmentColumn, ExtendedColumnProperties.WidthInPercentage, 15);

            Utilities.AddColumnProperty(this._packet.PacketItems.BarcodeColumn, ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(this._packet.PacketItems.ItemNameColumn, ExtendedColumnProperties.Caption, "Item name");
            Utilities.AddColumnProperty(this._packet.PacketItems.QtyColumn, ExtendedColumnProperties.Caption, "Quantity");
            Utilities.AddColumnProperty(this._packet.PacketItems.DivisionColumn, ExtendedColumnProperties.Caption, "Division");
            Utilities.AddColumnProperty(this._packet.PacketItems.SectionColumn, ExtendedColumnProperties.Caption, "Section");
            Utilities.AddColumnProperty(this._packet.PacketItems.DepartmentColumn, ExtendedColumnProperties.Caption, "Department");
            // Quantity uses the application's quantity number format and is flagged for a column
            // total.
            Utilities.AddColumnProperty(this._packet.PacketItems.QtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(this._packet.PacketItems.QtyColumn, ExtendedColumnProperties.Sum, true);
          

            // Setting DataSource last makes the grid see the item table only after all column
            // properties are in place.
            this._packetItems.DataSource = this._packet.PacketItems;

            // The external lifetime manager keeps the container from owning the packet;
            // registering again on each bind points the name "CurrentPacketModelInstance" at
            // whichever packet is current.
            Unity.Instance.RegisterInstance<IPacket>("CurrentPacketModelInstance", _packet, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// If PacketPresentation was created using an domain model, we need to disconnect from that provider's events
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (this._packet == null)
                return;
            // A new delegate built from the same target and method compares equal, so this removes
            // the handler added in BindToDomainModels.
            this._packet.PropertyChanged -= new PropertyChangedEventHandler(_packet_PropertyChanged);
            this._packet.InventoryPosted -= new EventHandler<InventoryPostedEventArgs>(_packet_InventoryPosted);
            // The packet is disposed here, so anything that still holds it after Save or OnDispose
            // is using a disposed object.
            this._packet.Dispose();
            this._packet = null;

        }
        #endregion BindToDomainModel

        #region Event Handlers

        /// <summary>
        /// Event handler for the IPacket.PropertyChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _packet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every packet property change is forwarded under the same name so bound controls
            // refresh.
            OnPropertyChanged(e.PropertyName);
            // The comparison ignores case by upper-casing the name; PacketNo is derived from the
            // scheme while the packet is new, so it must be raised as well.
            if (e.PropertyName.ToUpper() == "CURRENTDOCNUMBERINGSCHEME")
                OnPropertyChanged("PacketNo");
        }

        void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // The event data is read as a barcode and looked up in the grid's Barcode column; when
            // it is not found, Find returns -1 and the grid position stays where it was.
            string barcode = e.EventData.ToString();
            int i = this._packetItems.Find("Barcode", barcode);
            if (i >= 0)
            {
                this._packetItems.Position = i;
            }
        }

        void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            // The selection view waits on this object, so any failure is written back into it
            // rather than thrown.
            PopulateItemEventArgs poParams = (PopulateItemEventArgs)e.EventData;
            try
            {
                string barcode = DBValueToCLRConverter.ToString(poParams.ItemRow["BarCode"], "");
                decimal _quantity;
                // With the flags set by ShowItemSelectionUI (quantity required and quantity access
                // allowed), an EntryQty of 3 adds the item with quantity 3; when either flag is
                // false, SaleFactor is used, and DBNull in the chosen column gives 0.
                if (_qtyRequired)
                {
                    if (_allowQtyAccess)
                        _quantity = DBValueToCLRConverter.ToDecimal(poParams.ItemRow["EntryQty"], 0m);
                    else
                        _quantity = DBValueToCLRConverter.ToDecimal(poParams.ItemRow["SaleFactor"], 0m);
                }
                else
                    _quantity = DBValueToCLRConverter.ToDecimal(poParams.ItemRow["SaleFactor"], 0m);
                // The barcode comes from the BarCode column, or "" for DBNull; the third argument
                // to AddItem is always true here.
                _packet.AddItem(barcode, _quantity, true);
                poParams.IsPopulationSuccessful = true;
            }
            catch (Exception ex)
            {
                // An exception from the packet, for example on an unknown barcode, marks the
                // population as failed and passes its message back to the selection view.
                poParams.IsPopulationSuccessful = false;
                poParams.ErrorReason = ex.Message;
            }
        }

        private void _packet_InventoryPosted(object sender, InventoryPostedEventArgs e)
        {
            // A summary window is shown only for a failed post, listing the error and
            // non-inventory items under the current PacketNo.
            if (!e.IsPostSuccessful)
            {
                ViewPart v = Unity.Instance.Resolve<InventoryPostSummaryUI>(
                    new ParameterOverride("errorItems", e.ErrorItems),
                    new ParameterOverride("nonInventoryItems", e.NonInventoryItems),
                    new ParameterOverride("docNumber", this.PacketNo));

                // Any earlier view is replaced, so each failure shows its own summary.
                if (RegionManager.Instance.GetRegion("InventoryPostSummary").ContainsView("InventoryPostSummaryView"))
                    RegionManager.Instance.GetRegion("InventoryPostSummary").RemoveView("InventoryPostSummaryView");
                // The view is added under the same name OnDispose checks, so the window is cleaned
                // up with the region.
                RegionManager.Instance.GetRegion("InventoryPostSummary").AddView(v, "InventoryPostSummaryView");
                RegionManager.Instance.GetRegion("InventoryPostSummary").ShowView("InventoryPostSummaryView");
            }

            // PacketUpdated is raised after any post, successful or not, whenever New or Get has
            // been called, so listeners refresh once stock has changed.
            if (this._lastAction != null)
            {
                this.OnPacketUpdated(this, new GlobalEventArgs(this.PacketDocId));
            }
        }
        #endregion

    }
}
