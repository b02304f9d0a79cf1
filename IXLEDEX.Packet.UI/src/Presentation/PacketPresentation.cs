/*
 * Drives the packet screen by wrapping one IPacket model, exposing its header fields and item
 * table for data binding, and turning screen actions into model calls. The constructor publishes
 * the added, updated and saving events on the application broker, subscribes to item selection and
 * item population events, binds the model, and registers two modal window regions for the item
 * scanner and item selection views; OnDispose undoes each of these. Model property changes are
 * relayed as this object's own PropertyChanged notices. The model is also registered in the Unity
 * container so the scanner can reach the packet being edited. After a new packet is saved, the
 * model is disposed and replaced by a fresh one from the container.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Lookup;
using IXLEDEX.Common;
using IXLEDEX.Packet.Business;
using NPOS.Types;
using NPOS.Types.MyStore;
using NPOS.Types.Packet;
using NPOS.Types.StockPoint;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Packet.UI.Presentation
{
    /// <summary>
    /// Presentation model of the packet screen (PacketUI): the packet's header, its items, the
    /// lookups, item scan and selection, save and post.
    /// </summary>
    public class PacketPresentation : PresentationModelBase
    {
        /// <summary>
        /// The model being edited. It is replaced after a new packet is saved and set to null by
        /// UnbindFromDomainModels, so every member that reads it assumes a bound model.
        /// </summary>
        private IPacket _packet;
        /// <summary>
        /// Wraps the model's item table for the grid. It is created once and repointed at each new
        /// model's table in BindToDomainModels, so a view bound to this source stays attached when
        /// the model is swapped.
        /// </summary>
        private readonly BindingSource _packetItems;
        /// <summary>
        /// Host forms for the ItemScan and ItemSelection regions; each is registered as a region
        /// once, in the constructor, and unregistered in OnDispose.
        /// </summary>
        private readonly Form _itemScan;
        private readonly Form _itemSelection;
        /// <summary>
        /// Records whether New or Get ran last. Save reads it to choose between announcing an added
        /// packet and starting a fresh one, or announcing an update; while it is still null, Save
        /// takes the update branch.
        /// </summary>
        private UserAction _lastAction;
        /// <summary>
        /// The advice document id picked in LookupTransferOrder, or empty for none. The scan and
        /// add paths pass null instead of the empty string.
        /// </summary>
        private string _selectedTransferOrder = string.Empty;

        #region Events

        /// <summary>
        /// These events are published on the broker under the same names. PacketAdded and
        /// PacketUpdated carry PacketDocId; PacketSaving carries null.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PacketAdded;
        public event EventHandler<GlobalEventArgs> PacketUpdated;
        public event EventHandler<GlobalEventArgs> PacketSaving;

        #endregion

        public PacketPresentation(IPacket packet)
        {
            _packet = packet;
            DisplayName = "Packet";
            _packetItems = new BindingSource();

            ApplicationEventBroker.Instance.RegisterPublisher("PacketAdded", this, "PacketAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("PacketUpdated", this, "PacketUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("PacketSaving", this, "PacketSaving");
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            // Binding must run after _packetItems exists, because it points that source at the
            // model's item table.
            BindToDomainModels();

            _itemScan = new Form();
            _itemScan.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("ItemScan", _itemScan);
            RegionManager.Instance.GetRegion("ItemScan").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            _itemSelection = new Form();
            _itemSelection.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("ItemSelection", _itemSelection);
            RegionManager.Instance.GetRegion("ItemSelection").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("PacketAdded", this, "PacketAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("PacketUpdated", this, "PacketUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("PacketSaving", this, "PacketSaving");
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            // Each view is removed only if present, because the scanner or selection may never
            // have been opened.
            if (RegionManager.Instance.GetRegion("ItemScan").ContainsView("ItemScan"))
                RegionManager.Instance.GetRegion("ItemScan").RemoveView("ItemScan");
            RegionManager.Instance.UnregisterRegion("ItemScan");
            if (RegionManager.Instance.GetRegion("ItemSelection").ContainsView("ItemSelectionView"))
                RegionManager.Instance.GetRegion("ItemSelection").RemoveView("ItemSelectionView");
            RegionManager.Instance.UnregisterRegion("ItemSelection");

            // Unbinding also disposes the model, so this object must not be used after OnDispose.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Properties

        public int PacketDocId
        {
            get { return _packet.PacketDocId; }
        }

        /// <summary>The numbering scheme while the packet is new, its number once saved.</summary>
        public string PacketNo
        {
            get { return _packet.IsNew ? _packet.CurrentDocNumberingScheme : _packet.PacketNo; }
        }

        public DateTime PacketDate
        {
            get { return _packet.PacketDate; }
            set { _packet.PacketDate = value; }
        }

        public string Remarks
        {
            get { return _packet.Remarks; }
            set { _packet.Remarks = value; }
        }

        public StockPointInfo OutStockPoint
        {
            get { return _packet.OutStockPoint; }
        }

        public StockPointInfo InStockPoint
        {
            get { return _packet.InStockPoint; }
        }

        public ReplenishmentSourceInfo ReplenishmentSource
        {
            get { return _packet.ReplenishmentSource; }
        }

        public BindingSource PacketItems
        {
            get { return _packetItems; }
        }

        /// <summary>The creation modes the packet screen offers, one row each.</summary>
        public DataTable PacketCreationModeList
        {
            get
            {
                // A new table is built on every read. Its one column holds the enum names in the
                // enum's value order, which the SelectedPKTCreationMode setter parses back.
                DataTable modes = new DataTable("PacketCreationModes");
                modes.Columns.Add("PacketCreationMode", typeof(string));
                foreach (string mode in Enum.GetNames(typeof(PacketCreationMode)))
                    modes.Rows.Add(mode);
                return modes;
            }
        }

        public string SelectedPKTCreationMode
        {
            get { return _packet.PacketCreationMode.ToString(); }
            set
            {
                // Null or empty input leaves the mode unchanged. Any other string that is not an
                // enum name makes Enum.Parse throw ArgumentException.
                if (string.IsNullOrEmpty(value))
                    return;
                _packet.PacketCreationMode = (PacketCreationMode)Enum.Parse(typeof(PacketCreationMode), value);
                // These three properties depend on the mode, so the view is told to re-read them.
                OnPropertyChanged("AgainstGRTCaptionVisible");
                OnPropertyChanged("AdhocCaptionVisible");
                OnPropertyChanged("TransferOrderLookupEnabled");
            }
        }

        public bool SelectedPKTCreationModeEnabled
        {
            // The mode can be switched only while the packet is editable and has no items. For
            // example, once one item is added, the mode stays locked until every item is removed.
            get { return SaveEnabled && _packet.PacketItems.Rows.Count == 0; }
        }

        public string SelectedTransferOrder
        {
            get { return _selectedTransferOrder; }
        }

        public string PacketStatusDisplay
        {
            get { return PacketModel.PacketStatus.ToString(); }
        }

        public string PacketSentStatusDisplay
        {
            get { return _packet.GRTDocId.HasValue ? "Sent" : "Not sent"; }
        }

        public override bool IsDirty
        {
            // Dirtiness comes from the model. The setter only writes the base flag, which this
            // getter never reads.
            get { return _packet.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        public bool SaveEnabled
        {
            get { return !_packet.IsReadOnly; }
        }

        public bool DocNumberingLookupEnabled
        {
            get { return _packet.IsNew; }
        }

        public bool PostEnabled
        {
            get
            {
                string reason;
                // The reason text is dropped here; Post shows it when posting is refused.
                return _packet.CanPost(out reason);
            }
        }

        public bool TransferOrderLookupEnabled
        {
            get { return SaveEnabled && _packet.PacketCreationMode == PacketCreationMode.Against; }
        }

        public bool AgainstGRTCaptionVisible
        {
            get { return _packet.PacketCreationMode == PacketCreationMode.Against; }
        }

        public bool AdhocCaptionVisible
        {
            get { return !AgainstGRTCaptionVisible; }
        }

        public bool PacketDateEnabled
        {
            get { return SaveEnabled; }
        }

        private PacketModel PacketModel
        {
            // Casts the model to its concrete type for the status and Post, which IPacket lacks.
            // An IPacket of any other type makes this throw InvalidCastException.
            get { return (PacketModel)_packet; }
        }

        #endregion

        #region Use cases

        public void New()
        {
            // Remembering New makes the next successful Save publish PacketAdded and then start
            // another blank packet.
            _lastAction = new UserAction(UserActions.New, null);
            _packet.New();
            OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Modify, null);
            _packet.Get(criteria);
            // A packet that opens read only is still shown, together with the model's reason, and
            // SaveEnabled then turns editing off.
            if (_packet.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_packet.ReadOnlyReason);
            OnDataBindingChanged();
        }

        public bool Save()
        {
            // Validation results are shown to the user. If they are not acknowledged, the method
            // returns false and the packet stays unsaved.
            ValidationResults results = _packet.Validate(true, false);
            if (!WindowsHelper.AcknowledgeWarnings(results))
                return false;

            // An exception from Save propagates to the caller after the finally block raises
            // PacketSaving. In that case no success message and no added or updated event follow.
            try
            {
                _packet.Save(true);
            }
            finally
            {
                // The screen marks the item rows that failed; the model names none, so it clears the marks.
                if (PacketSaving != null)
                    PacketSaving(this, new GlobalEventArgs(null));
            }

            WindowsHelper.ShowSaveSuccessful();

            // Only a packet begun with New takes this branch; after Get, or before any action, the
            // update branch runs instead.
            if (_lastAction != null && _lastAction.Action == UserActions.New)
            {
                if (PacketAdded != null)
                    PacketAdded(this, new GlobalEventArgs(PacketDocId));

                // Unbinding disposes the saved model. The replacement is resolved from the
                // container, started as new, then bound and registered in its place, so the screen
                // is ready for the next entry.
                UnbindFromDomainModels();
                _packet = Unity.Instance.Resolve<IPacket>();
                _packet.New();
                BindToDomainModels();
                OnDataBindingChanged();
            }
            else if (PacketUpdated != null)
                PacketUpdated(this, new GlobalEventArgs(PacketDocId));

            return true;
        }

        /// <summary>Shows why the packet cannot be posted, else closes it through the model.</summary>
        public void Post(bool ignoreStock)
        {
            string reason;
            if (!_packet.CanPost(out reason))
            {
                WindowsHelper.ShowMessage(reason, MessageBoxIcon.Error);
                return;
            }
            // Posting goes through the concrete model. Afterwards the view rebinds and listeners
            // receive PacketUpdated with the id.
            PacketModel.Post();
            OnDataBindingChanged();
            if (PacketUpdated != null)
                PacketUpdated(this, new GlobalEventArgs(PacketDocId));
        }

        public void LookupDocScheme()
        {
            // The numbering scheme lookup is resolved by name from the container, with its
            // menuName argument set to Packet.
            ILookupReader reader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.DocNumberingSchemeLookup,
                new ParameterOverride("menuName", "Packet"));
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(reader, LookupSelectionModes.SingleRow);
            // Closing the lookup with nothing chosen leaves the packet unchanged.
            if (lookupManager.GetSelection().Length <= 0)
                return;
            DataRow selected = lookupManager.GetSelection()[0];
            _packet.AssignDocNumberingScheme(DBValueToCLRConverter.ToString(selected["DocSchemeName"], ""));
            OnDataBindingChanged();
        }

        public void LookupOutStockPoint()
        {
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.SingleRow);
            if (lookupManager.GetSelection().Length <= 0)
                return;
            int stockPointId = DBValueToCLRConverter.ToInt(lookupManager.GetSelection()[0]["StockPointId"], 0);
            try
            {
                // The first attempt passes false. If the model throws StockPointExistsException,
                // its message is asked as a yes/no question, and only Yes repeats the call with
                // true; any other exception propagates.
                _packet.AssignOutStockPoint(stockPointId, false);
            }
            catch (StockPointExistsException ex)
            {
                if (WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Asterisk, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    _packet.AssignOutStockPoint(stockPointId, true);
            }
        }

        public void LookupReplenishmentSource()
        {
            // The replenishment source lookup is filtered by the store's mode of operation, passed
            // as its sitetype argument.
            ILookupReader reader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.ReplenishmentSourceLookup,
                new ParameterOverride("sitetype", MyStoreInfo.Get().ModeOfOperation));
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(reader, LookupSelectionModes.SingleRow);
            if (lookupManager.GetSelection().Length <= 0)
                return;
            _packet.AssignReplenishmentSource(DBValueToCLRConverter.ToString(lookupManager.GetSelection()[0]["StoreReplnSourceId"], ""), true);
        }

        /// <summary>
        /// Picks the return advice whose items are packed next: the packet's own advice lookup
        /// (126 TransferOrderLookupReader) lists the source's advices with quantity still to pack.
        /// </summary>
        public void LookupTransferOrder()
        {
            LookupManager lookupManager = new LookupManager();
            // The lookup is filtered by the packet date and by the id of the packet's
            // replenishment source, so that source has to be set before this runs.
            lookupManager.Show(new TransferOrderLookupReader(_packet.PacketDate, _packet.ReplenishmentSource.ReplenishmentSourceId), LookupSelectionModes.SingleRow);
            if (lookupManager.GetSelection().Length <= 0)
                return;
            _selectedTransferOrder = DBValueToCLRConverter.ToString(lookupManager.GetSelection()[0]["GRTAdviceDocId"], "");
            // Only this object's notice is raised; the model is not changed. The advice id takes
            // effect when the scanner or the selection adds items.
            OnPropertyChanged("SelectedTransferOrder");
        }

        public void ResetSelectedGRTAdvice()
        {
            // Clearing the advice makes items added later go in without one.
            _selectedTransferOrder = string.Empty;
            OnPropertyChanged("SelectedTransferOrder");
        }

        public void ShowItemScanUI()
        {
            // A new scanner model is built on each call, with available quantities shown and the
            // chosen advice id, or null when none is chosen. The id is wrapped in
            // InjectionParameter<string> so that a null value keeps its string type.
            PacketItemScannerPresentation scanModel = Unity.Instance.Resolve<PacketItemScannerPresentation>(
                new ParameterOverride("showAvailableQty", true),
                new ParameterOverride("GRTAdviceDocId", new InjectionParameter<string>(string.IsNullOrEmpty(_selectedTransferOrder) ? null : _selectedTransferOrder)));
            ViewPart view = Unity.Instance.Resolve<global::Common.ItemScan.UI.WinForm.ItemScannerUI>(
                new ParameterOverride("pmodel", scanModel));
            RegionManager.Instance.GetRegion("ItemScan").AddView(view, "ItemScan");
            RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScan");
        }

        public void ShowItemSelectionUI()
        {
            // The selection view is set up for quantity entry without rates and with advanced
            // search. Picked items come back through the SelectedItemPopulating broker event,
            // handled by HandleSelectedItemPopulating.
            ViewPart view = Unity.Instance.Resolve<global::Common.ItemSelection.UI.WinForm.ItemSelectionUI>(
                new ParameterOverride("populateAllAtOnce", false),
                new ParameterOverride("qtyRequired", true),
                new ParameterOverride("rateRequired", false),
                new ParameterOverride("allowQtyAccess", true),
                new ParameterOverride("allowRateAccess", false),
                new ParameterOverride("isAdvanceSearchApplicable", true));
            RegionManager.Instance.GetRegion("ItemSelection").AddView(view, "ItemSelectionView");
            RegionManager.Instance.GetRegion("ItemSelection").ShowView("ItemSelectionView");
        }

        /// <summary>Scanning in find mode locates an item of the packet.</summary>
        public void SearchItem()
        {
            ShowItemScanUI();
        }

        public void RemoveItem()
        {
            // Acts on the grid's current row; with no current row nothing is removed. The item is
            // identified by its SerialNo, or 0 when that value is missing.
            DataRowView current = _packetItems.Current as DataRowView;
            if (current == null)
                return;
            _packet.RemoveItem(DBValueToCLRConverter.ToInt(current.Row["SerialNo"], 0));
        }

        public void RemoveAllitems()
        {
            // An empty packet returns before asking the user; otherwise only a Yes answer clears
            // the items.
            if (_packet.PacketItems.Rows.Count == 0)
                return;
            if (WindowsHelper.ShowMessage("Do you want to remove all the items?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            _packet.RemoveAllItems();
        }

        #endregion

        #region Binding

        protected override void BindToDomainModels()
        {
            // Does nothing once UnbindFromDomainModels has set the model to null.
            if (_packet == null)
                return;

            _packet.PropertyChanged += _packet_PropertyChanged;
            Utilities.AddTableProperty(_packet.PacketItems, ExtendedTableProperties.EditOnRequestOff, true);
            // Repointing the existing BindingSource keeps the grid attached when the model
            // changes.
            _packetItems.DataSource = _packet.PacketItems;
            // The item scanner takes the packet being edited by this name.
            Unity.Instance.RegisterInstance<IPacket>("CurrentPacketModelInstance", _packet, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_packet == null)
                return;

            // Detaches the handler before disposing the model. The container registration made at
            // bind time stays in place until the next bind registers a new model under the same
            // name.
            _packet.PropertyChanged -= _packet_PropertyChanged;
            _packet.Dispose();
            _packet = null;
        }

        private void _packet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every model change is relayed under the same property name. A change to
            // CurrentDocNumberingScheme, compared without regard to case, also refreshes PacketNo,
            // which shows that scheme while the packet is new.
            OnPropertyChanged(e.PropertyName);
            if (e.PropertyName.ToUpper() == "CURRENTDOCNUMBERINGSCHEME")
                OnPropertyChanged("PacketNo");
        }

        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // The event data's text is matched against the Barcode column. When no row matches,
            // Find returns -1 and the current position stays where it was.
            int i = _packetItems.Find("Barcode", e.EventData.ToString());
            if (i >= 0)
                _packetItems.Position = i;
        }

        /// <summary>Adds an item picked in the item selection with its entered quantity; a failure goes back to the selection.</summary>
        private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            // Expects the broker to deliver PopulateItemEventArgs; reads BarCode and EntryQty from
            // the picked row, using 0 when the quantity is missing.
            global::Common.Types.ItemSelection.PopulateItemEventArgs args = (global::Common.Types.ItemSelection.PopulateItemEventArgs)e.EventData;
            try
            {
                // Any exception from AddItem is caught and its message returned through
                // ErrorReason, so a rejected item is reported back to the selection instead of
                // stopping it; IsPopulationSuccessful tells the selection which outcome occurred.
                _packet.AddItem(DBValueToCLRConverter.ToString(args.ItemRow["BarCode"], ""), DBValueToCLRConverter.ToDecimal(args.ItemRow["EntryQty"], 0m),
                    true, string.IsNullOrEmpty(_selectedTransferOrder) ? null : _selectedTransferOrder);
                args.IsPopulationSuccessful = true;
            }
            catch (Exception ex)
            {
                args.IsPopulationSuccessful = false;
                args.ErrorReason = ex.Message;
            }
        }

        #endregion
    }
}
