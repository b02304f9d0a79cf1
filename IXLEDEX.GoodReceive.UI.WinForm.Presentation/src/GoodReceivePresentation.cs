/*
 * Presentation model for a goods receive document: it wraps one IGoodReceive domain object and
 * exposes its fields, packet and item tables, and enable flags to a WinForms view. Two
 * BindingSources feed the view, and choosing a packet filters the item list to that packet. Lookup
 * methods push the user's choice into the domain object, and Save then Post persist the document
 * and post its stock, raising added and updated events through the application event broker. Three
 * modal Form regions are registered in the constructor and removed in OnDispose, and Post and the
 * reconcile methods show views in them. BindToDomainModels and UnbindFromDomainModels attach the
 * current domain object and release it, and Save uses them to swap in a fresh document after a new
 * one is saved.
 */
using System;
using System.Text;
using VeldeBex.Core;
using VeldeBex;
using VeldeBex.Security;
using VeldeBex.Types.Security;
using VeldeBex.Types.Lookup;
using System.ComponentModel;
using Microsoft.Practices.Unity;
using VeldeBex.Lists;
using System.Windows.Forms;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using NPOS.Types;
using NPOS.Types.GoodReceive;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.EventBroker;


namespace IXLEDEX.GoodReceive.UI.WinForm.Presentation
{
    /// <summary>
    /// Everything the view reads or writes goes through _GRC, so any member called after
    /// UnbindFromDomainModels has set _GRC to null will fail until BindToDomainModels runs on a new
    /// instance.
    /// </summary>
    public class GoodReceivePresentation : PresentationModelBase
    {
        #region Events ###############################################

        /// <summary>
        /// The constructor registers this event with the event broker under the topic
        /// "GoodReceiveAdded", so other modules can subscribe without a reference to this class.
        /// </summary>
        public event EventHandler<GlobalEventArgs> GoodReceiveAdded;
        /// <summary>
        /// Raises the event only when there is at least one subscriber, so raising it with no
        /// subscribers does nothing.
        /// </summary>
        private void OnGoodReceiveAdded(object sender, GlobalEventArgs e)
        {
            if (GoodReceiveAdded != null)
                GoodReceiveAdded(sender, e);
        }

        public event EventHandler<GlobalEventArgs> GoodReceiveUpdated;
        private void OnGoodReceiveUpdated(object sender, GlobalEventArgs e)
        {
            if (GoodReceiveUpdated != null)
                GoodReceiveUpdated(sender, e);
        }

        public event EventHandler<GlobalEventArgs> GoodReceiveDeleted;
        private void OnGoodReceiveDeleted(object sender, GlobalEventArgs e)
        {
            if (GoodReceiveDeleted != null)
                GoodReceiveDeleted(sender, e);
        }
        #endregion

        #region Fields ###############################################
        /// <summary>
        /// The domain document being edited. Save replaces it after a new document is saved, so
        /// don't cache it outside this class.
        /// </summary>
        private IGoodReceive _GRC;
        /// <summary>
        /// Bound to the domain object's packet table in BindToDomainModels. Its CurrentChanged
        /// handler drives the item filter and the current packet fields.
        /// </summary>
        private BindingSource _grcPackets;
        /// <summary>
        /// Bound to the domain object's item table. Its Filter is rewritten whenever the current
        /// packet changes, so it shows only the items of that packet.
        /// </summary>
        private BindingSource _grcItems;

        /// <summary>
        /// Records the last value picked in each lookup. They are written by the lookup methods and
        /// not read anywhere in this class.
        /// </summary>
        private string _lastSelectedDocumentScheme;
        private int _lastSelectedReceiveStockPointId;
        private int _lastSelectedDamagedStockPointId;

        /// <summary>
        /// Id and number of the packet selected in _grcPackets, kept by _grcPackets_CurrentChanged.
        /// RemovePacket uses the id, and both are "" when no packet is current.
        /// </summary>
        private string _currentPacketId;
        private string _currentPacketNo;

        /// <summary>
        /// Host forms for the three modal regions. Region names used here must match those used in
        /// OnDispose, Post, ReconcilePackets and ReconcileItems.
        /// </summary>
        private Form _packetReconciliation;
        private Form _itemReconciliation;
        private Form _inventoryPostSummaryView;
        #endregion

        #region  Constructor  ------------------------------------------

        /// <summary>
        /// Order matters here: the CurrentChanged handler is wired before BindToDomainModels sets
        /// the packet DataSource, so the item filter and current packet fields are set from the
        /// first bound row.
        /// </summary>
        public GoodReceivePresentation(IGoodReceive goodReceive)
        {
            // Set the GoodReceive Document
            _GRC = goodReceive;

            DisplayName = "Goods Receive";

            _grcPackets = new BindingSource();
            _grcItems = new BindingSource();

            // Attached once for the life of this object. It stays valid across model swaps in
            // Save, because only the DataSource changes.
            _grcPackets.CurrentChanged += new EventHandler(_grcPackets_CurrentChanged);

            // Register Publishers
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("GoodReceiveAdded", this, "GoodReceiveAdded");
            // The three topics match the three public events. OnDispose unregisters the same
            // names, so keep both lists in step.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("GoodReceiveUpdated", this, "GoodReceiveUpdated");
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("GoodReceiveDeleted", this, "GoodReceiveDeleted");

            // Bind To Domain Model
            BindToDomainModels();

            // ===========================================================
            // various user controls that need to be displayed during transaction
            // ===========================================================

            // packet reconciliation
            _packetReconciliation = new Form();
            // Each region is a plain Form given window-modal behavior, so showing a view in it
            // opens a centered modal dialog.
            _packetReconciliation.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("PacketReconciliation", _packetReconciliation);
            RegionManager.Instance.GetRegion("PacketReconciliation").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            // item reconciliation
            _itemReconciliation = new Form();
            _itemReconciliation.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("ItemReconciliation", _itemReconciliation);
            RegionManager.Instance.GetRegion("ItemReconciliation").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            // post summary
            _inventoryPostSummaryView = new Form();
            _inventoryPostSummaryView.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("InventoryPostSummary", _inventoryPostSummaryView);
            RegionManager.Instance.GetRegion("InventoryPostSummary").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
        }

        /// <summary>
        /// Undoes the constructor: it unregisters the publishers, disposes the domain object
        /// through UnbindFromDomainModels, and removes any view still added to each region before
        /// unregistering that region.
        /// </summary>
        protected override void OnDispose()
        {
            // Unregister publishers
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("GoodReceiveAdded", this, "GoodReceiveAdded");
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("GoodReceiveUpdated", this, "GoodReceiveUpdated");
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("GoodReceiveDeleted", this, "GoodReceiveDeleted");

            // unbind the domain models
            UnbindFromDomainModels();

            // remove views if any and unregister the regions for the various user controls displayed during transactions
            // packet reconciliation
            if (RegionManager.Instance.GetRegion("PacketReconciliation").ContainsView("PacketView"))
                RegionManager.Instance.GetRegion("PacketReconciliation").RemoveView("PacketView");
            // The view names checked here ("PacketView", "ItemReconciliationView",
            // "InventoryPostSummaryView") are the names the show methods use when adding views.
            RegionManager.Instance.UnregisterRegion("PacketReconciliation");

            // item reconciliation
            if (RegionManager.Instance.GetRegion("ItemReconciliation").ContainsView("ItemReconciliationView"))
                RegionManager.Instance.GetRegion("ItemReconciliation").RemoveView("ItemReconciliationView");
            RegionManager.Instance.UnregisterRegion("ItemReconciliation");

            // post summary
            if (RegionManager.Instance.GetRegion("InventoryPostSummary").ContainsView("InventoryPostSummaryView"))
                RegionManager.Instance.GetRegion("InventoryPostSummary").RemoveView("InventoryPostSummaryView");
            RegionManager.Instance.UnregisterRegion("InventoryPostSummary");

            // Called last, after every broker and region registration made by this instance has
            // been removed.
            base.OnDispose();
        }
        #endregion 

        #region  Generic Properties ------------------------------------

        public int GRCId { get { return _GRC.GRCId; } }

        // lookup
        public string DocNo
        {
            // A new document has no number yet, so the chosen numbering scheme is shown in its
            // place. _goodReceive_PropertyChanged raises DocNo when the scheme changes so the view
            // refreshes.
            get
            {
                if (_GRC.IsNew)
                    return _GRC.CurrentDocNumberingScheme;
                else
                    return _GRC.DocNo;
            }
        }

        /// <summary>
        /// Validation for this property is routed to GoodReceiveModel's DocDate rules, so the
        /// view's validation integration reports the domain model's errors for this field.
        /// </summary>
        [VABPropertyValidationRouter(typeof(IXLEDEX.GoodReceive.Business.GoodReceiveModel),"DocDate")]
        public DateTime DocDate { get { return _GRC.DocDate; } set { _GRC.DocDate = value; } }

        // lookup
        public NPOS.Types.GoodReceiveAdvice.GRCAdviceInfo RefAdvice { get { return _GRC.RefAdvice; } }

        public NPOS.Types.GoodReceive.GRCStatus Status { get { return _GRC.Status; } }

        /// <summary>
        /// Only Open and Closed are tested, so every other status value is shown as "Synchronized".
        /// </summary>
        public string StatusDisplay { get { return _GRC.Status == GRCStatus.Open ? "Open" : _GRC.Status == GRCStatus.Closed ? "Closed" : "Synchronized"; } }

        public DateTime? ClosedOn { get { return _GRC.ClosedOn; } }

        public AppUserInfo ClosedBy { get { return _GRC.ClosedBy; } }

        // lookup
        public NPOS.Types.StockPoint.StockPointInfo ReceiveStockPoint { get { return _GRC.ReceiveStockPoint; } }

        // lookup
        public NPOS.Types.StockPoint.StockPointInfo DamageStockPoint { get { return _GRC.DamageStockPoint; } }

        [VABPropertyValidationRouter(typeof(IXLEDEX.GoodReceive.Business.GoodReceiveModel), "Remarks")]
        public string Remarks { get { return _GRC.Remarks; } set { _GRC.Remarks = value; } }

        public decimal ReceiveAmount { get { return _GRC.ReceiveAmount; } }

        public decimal DamageAmount { get { return _GRC.DamageAmount; } }

        public decimal ShortExcessAmount { get { return _GRC.ShortExcessAmount; } }

        #endregion Generic Properties

        #region Bindings -----------------------------------
        /// <summary>
        /// Counts come from the binding sources, not the tables. GRCItemCount therefore reflects
        /// the packet filter, e.g. 3 when only 3 of 10 items belong to the selected packet.
        /// </summary>
        public int GRCPacketCount { get { return _grcPackets.Count; } }

        public int GRCItemCount { get { return _grcItems.Count; } }

        public BindingSource GRCPackets { get { return _grcPackets; } }

        public BindingSource GRCItems { get { return _grcItems; } }

        #endregion Bindings

        /// <summary>
        /// Reads always come from the domain object, so the dirty state follows its edits. A value
        /// set through the setter goes to the base class and is not what this getter returns.
        /// </summary>
        public override bool IsDirty
        {
            get { return _GRC.IsDirty; }
            protected set { base.IsDirty = value; }
        }
        #region Transactions ++++++++++++++++++++++++++++++++++++++++

        // Lookup the Document Numbering Scheme
        public void LookupDocScheme()
        {
            // The lookup reader is resolved by the lookup's registration name, and the "menuName"
            // override passes "Goods Receive" into the reader's constructor.
            ILookupReader lr = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.DocNumberingSchemeLookup,
                            new ParameterOverride("menuName", "Goods Receive"));

            LookupManager manager = new LookupManager();
            manager.Show(lr, LookupSelectionModes.Single);

            // Closing the lookup without choosing a row leaves the document unchanged.
            if (manager.GetSelection().Length == 0)
                return;

            DataRow row = manager.GetSelection()[0];
            // Only the first selected row is used, since the lookup runs in single-selection mode.
            // "" is passed as the fallback for the scheme name column.
            _GRC.AssignDocNumberingScheme(DBValueToCLRConverter.ToString(row["DocSchemeName"], ""));

            // The scheme name is converted again here, rather than reused from the value assigned
            // above.
            _lastSelectedDocumentScheme = DBValueToCLRConverter.ToString(row["DocSchemeName"], "");
        }

        // Lookup Advice
        public void LookupAdvice()
        {
            // The reader receives the document date as "readAdvicesTillAdviceDate", so DocDate
            // should be set before this lookup is opened.
            ILookupReader lr = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.GRAdviceLookup,
                                            new ParameterOverride("readAdvicesTillAdviceDate", _GRC.DocDate));

            LookupManager manager = new LookupManager();
            manager.Show(lr, LookupSelectionModes.Single);

            if (manager.GetSelection().Length == 0)
                return;

            DataRow row = manager.GetSelection()[0];

            // Confirmation is asked only when an advice is already assigned. Choosing the first
            // advice for a document assigns it straight away.
            if (_GRC.RefAdvice.HasValue)
            {
                // Button2 is the default, so pressing Enter answers No and keeps the existing
                // advice.
                if (WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("GRC_ConfirmAdviceAssignment"),
                                                MessageBoxIcon.Question,
                                                MessageBoxButtons.YesNo,
                                                MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }

            // The advice is assigned by its document id taken from the selected row, with "" as
            // the fallback.
            _GRC.AssignAdvice(DBValueToCLRConverter.ToString(row["GRCAdviceDocId"], ""), true);
        }

        // Lookup Stock point
        public void LookupReceiveStockPoint()
        {
            // This lookup is shown by its registered name, with no parameter overrides, unlike the
            // scheme and advice lookups.
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.Single);

            if (manager.GetSelection().Length == 0)
                return;

            DataRow row = manager.GetSelection()[0];
            // The stock point id is converted with 0 as the fallback when the cell cannot be
            // converted.
            _GRC.AssignReceiveStockPoint(DBValueToCLRConverter.ToInt(row["StockPointId"], 0));

            _lastSelectedReceiveStockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);

        }

        // lookup StockPoint
        public void LookupDamageStockPoint()
        {
            // Same flow as LookupReceiveStockPoint, but the chosen id is assigned as the damage
            // stock point.
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.Single);

            if (manager.GetSelection().Length == 0)
                return;

            DataRow row = manager.GetSelection()[0];
            _GRC.AssignDamagedStockPoint(DBValueToCLRConverter.ToInt(row["StockPointId"], 0));

            _lastSelectedDamagedStockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
        }
	    
        /// <summary>
        /// Removes the packet selected in the grid, identified by _currentPacketId. It returns
        /// quietly when the grid is empty, the user answers No, or no packet id is set.
        /// </summary>
        public void RemovePacket()
        {
            // exit if packets not there
            if (GRCPackets.Count == 0)
                return;

            if (WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("GRC_ConfirmPacketDelete"),
                                            MessageBoxIcon.Question,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;

            // An empty id means the current packet row has no advice packet id, or no row is
            // current, so nothing is removed.
            if (!string.IsNullOrEmpty(_currentPacketId))
            {
                ((IGoodReceive)_GRC).RemovePacket(_currentPacketId);
            }
        }

        /// <summary>
        /// Records New as the last action, so the next Save raises GoodReceiveAdded and then
        /// replaces the model with a fresh one.
        /// </summary>
        public void New()
        {
            _lastAction = new UserAction(UserActions.New, null);
            ((IRootBusinessObject)_GRC).New();
            OnDataBindingChanged();
        }

        /// <summary>
        /// Loads a document by criteria and records Get, so the next Save raises GoodReceiveUpdated
        /// and keeps the loaded model.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Get, null);
            ((ISavableBusinessObject)_GRC).Get(criteria);

            // The read-only check runs after loading, because the flag and its reason describe the
            // document just fetched.
            if (((ISavableBusinessObject)_GRC).IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(((ISavableBusinessObject)_GRC).ReadOnlyReason);

            // Tells the view to rebind, since the domain object's contents were replaced in place.
            OnDataBindingChanged();
        }

        /// <summary>
        /// The sequence is: persist, report success, raise the added or updated event, try to post,
        /// then start a fresh document if this was a new one. If Save throws, none of the later
        /// steps run.
        /// </summary>
        public void Save()
        {
            ((ISavableBusinessObject)_GRC).Save();
            WindowsHelper.ShowSaveSuccessful();

            // With no prior New or Get, _lastAction is null: no event is raised and the model is
            // not replaced.
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.New )
                    OnGoodReceiveAdded(this, new GlobalEventArgs(GRCId));
                else
                    OnGoodReceiveUpdated(this, new GlobalEventArgs(GRCId));
            }

            // Posting failures don't undo the save that already succeeded. Post asks for
            // confirmation and can return early without posting.
            try
            {
                Post();
            }
            catch (Exception ex)
            {
                // The exception is rethrown only when the "WinFormUIPolicy" exception-handling
                // policy asks for it; otherwise the save flow continues to the model swap.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }

            //create a new instance of the domain model for the next transaction
            if (_lastAction != null)
            {
                // After a new document is saved, its posting attempt is followed by a fresh empty
                // document for the next entry. A document opened with Get stays loaded.
                if (_lastAction.Action == UserActions.New)
                {
                    // Unbinding detaches the property handler and disposes the old model before
                    // the reference is replaced.
                    UnbindFromDomainModels();
                    // A new instance is resolved from the container rather than reusing the
                    // disposed one.
                    _GRC = Unity.Instance.Resolve<IGoodReceive>();
                    _GRC.New();
                    // Rebinding points both binding sources at the new tables and registers the
                    // new instance as the current model in the container.
                    BindToDomainModels();
                    OnDataBindingChanged();
                }
            }
        }

        /// <summary>
        /// Posts the saved document's stock. It stops with an error message when CanPost fails, and
        /// stops silently when the user declines the confirmation.
        /// </summary>
        public void Post()
        {
            string message = string.Empty;

            // CanPost fills the message text shown to the user when posting is not allowed.
            if (!_GRC.CanPost(out message))
            {
                WindowsHelper.ShowMessage(message + "" + Environment.NewLine + Environment.NewLine + "Cannot post.", MessageBoxIcon.Error);
                return;
            }

            //Ask Confirmation
            if (MessageBox.Show(string.Format(AppContext.ResourceManager.GetString("Generic_AskForStckPosting")),
                                AppContext.WinFormDefaultMessageCaption,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            // No errors
            DataTable items = new DataTable();
            // Both tables are replaced through the out parameters of Post, and their contents feed
            // the summary view.
            DataTable nonInventoryItems = new DataTable();
            // A false result means some items could not be posted. The error and non-inventory
            // item tables and the document number are passed by name into the summary view's
            // constructor and shown modally.
            if (!_GRC.Post(out items, out nonInventoryItems))
            {
                // some errors were found show them
                // show summary page
                ViewPart inventoryReconSummary = Unity.Instance.Resolve<IXLEDEX.Inventory.UI.WinForm.InventoryPostSummaryUI>(
                                                                    new ParameterOverride("errorItems", items),
                                                                    new ParameterOverride("nonInventoryItems", nonInventoryItems),
                                                                    new ParameterOverride("docNumber", this.DocNo));

                // The view is added under "InventoryPostSummaryView", the name OnDispose checks
                // before removing it.
                RegionManager.Instance.GetRegion("InventoryPostSummary").AddView(inventoryReconSummary, "InventoryPostSummaryView");
                RegionManager.Instance.GetRegion("InventoryPostSummary").ShowView("InventoryPostSummaryView");
            }
            else
            {
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("Generic_DocumentPostedSuccessfully"), MessageBoxIcon.Information);
            }
            
            // Raised whether posting succeeded or the summary was shown. A new document saved
            // through Save therefore raises GoodReceiveAdded and then GoodReceiveUpdated.
            if ( _lastAction != null )
            {
                OnGoodReceiveUpdated(this, new GlobalEventArgs(this.GRCId));
            }
        }

        /// <summary>
        /// Resolves a packet reconciliation view from the container and shows it in the modal
        /// "PacketReconciliation" region under "PacketView".
        /// </summary>
        public void ReconcilePackets()
        {
            // The view is built without overrides, so it has to reach the document through the
            // container, e.g. the "CurrentGoodReceiveModelInstance" registration.
            ViewPart packetRecon = Unity.Instance.Resolve<PacketReconcilation>();
            RegionManager.Instance.GetRegion("PacketReconciliation").AddView(packetRecon, "PacketView");
            RegionManager.Instance.GetRegion("PacketReconciliation").ShowView("PacketView");
        }

        /// <summary>
        /// With editPackets false, the item reconciliation view is opened with an empty packet
        /// number. With true, it needs a packet selected in the grid and passes that packet's
        /// number.
        /// </summary>
        public void ReconcileItems(bool editPackets)
        {
            string packetNo = string.Empty;

            // if edit packets than check if a packet is selected
            if (editPackets)
            {
                // Current is null when the packet list is empty, so an error is shown and no view
                // opens.
                if (_grcPackets.Current == null)
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("GRC_NoPacketSelected")), MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    // Current is a DataRowView over the typed packet table, so its Row casts to
                    // the typed packet row.
                    NPOS.Types.GoodReceive.GRCDocumentCollection.GRCPacket selectedPacket = (NPOS.Types.GoodReceive.GRCDocumentCollection.GRCPacket)((System.Data.DataRowView)_grcPackets.Current).Row;
                    packetNo = selectedPacket.PacketNo;
                }
            }
            
            // The packet number reaches the view's constructor through the "packetNo" parameter
            // override.
            ViewPart packetRecon = Unity.Instance.Resolve<ItemReconcilation>(
                                        new ParameterOverride("packetNo", packetNo));

            RegionManager.Instance.GetRegion("ItemReconciliation").AddView(packetRecon, "ItemReconciliationView");
            RegionManager.Instance.GetRegion("ItemReconciliation").ShowView("ItemReconciliationView");
        }

        #endregion ++++++++++++++++++++++++++++++++

        #region UI helpers
        /// <summary>
        /// Saving is allowed whenever the document is not read-only.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (_GRC.IsReadOnly)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Posting needs a document that is already saved, that passes CanPost, and that the user
        /// is authorized to edit as a GoodReceiveModel. The first failing check returns false.
        /// </summary>
        public bool PostEnabled
        {
            get
            {
                string message = string.Empty;

                // A new document is rejected before CanPost runs, so the domain check is never
                // made on unsaved documents.
                if (_GRC.IsNew)
                    return false;

                // check if there are items to post
                if (!_GRC.CanPost(out message))
                    return false;

                //check for authorizations
                if (!AuthorizationRules.CanEditObject(typeof(IXLEDEX.GoodReceive.Business.GoodReceiveModel)))
                return false;

                return true;
            }
        }

        /// <summary>
        /// The numbering scheme can only be chosen before the document is first saved, which
        /// matches DocNo showing the scheme only for new documents.
        /// </summary>
        public bool DocNumberingLookupEnabled
        {
            get
            {
                if (_GRC.IsNew)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// The reference advice can likewise be chosen only while the document is new.
        /// </summary>
        public bool RefAdviceLookupEnabled
        {
            get
            {
                if (_GRC.IsNew)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Item reconciliation follows the same read-only rule as saving.
        /// </summary>
        public bool ItemReconcileEnabled
        {
            get
            {
                if (_GRC.IsReadOnly)
                    return false;
                else
                    return true;
            }
        }

        #endregion UI helpers
        #region Domain Model attachements and Cleanup ------------------------------

        /// <summary>
        /// Prepares both tables for display: read-only list mode, visibility, width, caption,
        /// format and sum per column. It then binds them and registers the model in the container.
        /// Save relies on it to attach each fresh model.
        /// </summary>
        protected override void BindToDomainModels()
        {
            // A null model is skipped, leaving the binding sources on their previous data.
            if (_GRC == null)
                return;

            // bind document property changed event
            _GRC.PropertyChanged += new PropertyChangedEventHandler(_goodReceive_PropertyChanged);

            #region  GRCPackets Setup  -----------------------------------------

            // Column properties are added to the domain tables, so the grid reading these extended
            // properties picks them up on binding.
            _GRC.GRCPackets.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _GRC.GRCPackets.AddTableProperty(ExtendedTableProperties.ListMode, true);

            // Id, advice number and status columns are hidden. Only the packet document number and
            // packet number are shown, at 50% width each.
            _GRC.GRCPackets.GRCAdviceDocIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCPackets.GRCAdviceDocNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCPackets.PacketDocNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);

            _GRC.GRCPackets.GRCAdvicePacketIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCPackets.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);

            _GRC.GRCPackets.StatusColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCPackets.StatusDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _GRC.GRCPackets.PacketDocNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 50);
            _GRC.GRCPackets.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 50);

            _GRC.GRCPackets.GRCAdviceDocIdColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "GR Advice Id");
            _GRC.GRCPackets.PacketDocNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Document No.");
            _GRC.GRCPackets.GRCAdvicePacketIdColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Advice Packet Id");
            _GRC.GRCPackets.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Packet No.");
            _GRC.GRCPackets.StatusColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "StatusCode");
            _GRC.GRCPackets.StatusDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Status");

            // Setting DataSource triggers CurrentChanged, which filters the items and sets the
            // current packet fields.
            _grcPackets.DataSource = _GRC.GRCPackets;

            # endregion

            #region  GRCItems Setup  --------------------------------------------

            // Id, packet, inventory flag and category columns are hidden. Barcode, name,
            // quantities, rate, amounts and remarks are shown.
            _GRC.GRCItems.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _GRC.GRCItems.AddTableProperty(ExtendedTableProperties.ListMode, true);

            _GRC.GRCItems.GRCDocIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.GRCItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.ItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.BarCodeColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.GRCAdvicePacketIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.GRCAdviceItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _GRC.GRCItems.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.SendQtyColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.ReceiveQtyColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.DamageQtyColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.ShortExcessQtyColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.RateColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.ReceiveAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.DamageAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.ShortExcessAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _GRC.GRCItems.LRemarksColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);

            _GRC.GRCItems.IsInventoryItemColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.Cat1Column.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.Cat2Column.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.Cat3Column.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.Cat4Column.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.Cat5Column.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _GRC.GRCItems.Cat6Column.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            
            // Widths are given as percentages per visible column.
            _GRC.GRCItems.BarCodeColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _GRC.GRCItems.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 40);
            _GRC.GRCItems.SendQtyColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRC.GRCItems.ReceiveQtyColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRC.GRCItems.DamageQtyColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRC.GRCItems.ShortExcessQtyColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRC.GRCItems.RateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRC.GRCItems.ReceiveAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRC.GRCItems.DamageAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRC.GRCItems.ShortExcessAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _GRC.GRCItems.LRemarksColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 30);

            _GRC.GRCItems.BarCodeColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Barcode");
            _GRC.GRCItems.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Name");
            _GRC.GRCItems.SendQtyColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Sent Qty.");
            _GRC.GRCItems.ReceiveQtyColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Received Qty.");
            _GRC.GRCItems.DamageQtyColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Damaged Qty.");
            _GRC.GRCItems.ShortExcessQtyColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Short/Excess Qty.");
            _GRC.GRCItems.RateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Rate");
            _GRC.GRCItems.ReceiveAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Received Amt.");
            _GRC.GRCItems.DamageAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Damaged Amt.");
            _GRC.GRCItems.ShortExcessAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Short/Excess Amt.");
            _GRC.GRCItems.LRemarksColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Remarks");

            // Quantity columns use the application quantity format and rate uses the three-decimal
            // rate format. Amount columns get no explicit format here.
            _GRC.GRCItems.SendQtyColumn.AddColumnProperty(ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatQuantity);
            _GRC.GRCItems.ReceiveQtyColumn.AddColumnProperty(ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatQuantity);
            _GRC.GRCItems.DamageQtyColumn.AddColumnProperty(ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatQuantity);
            _GRC.GRCItems.ShortExcessQtyColumn.AddColumnProperty(ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatQuantity);
            _GRC.GRCItems.RateColumn.AddColumnProperty(ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatRate3Decimal);

            // Quantity and amount columns are summed, but the rate column is not.
            _GRC.GRCItems.SendQtyColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRC.GRCItems.ReceiveQtyColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRC.GRCItems.DamageQtyColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRC.GRCItems.ShortExcessQtyColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRC.GRCItems.ReceiveAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRC.GRCItems.DamageAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _GRC.GRCItems.ShortExcessAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);

            // The item DataSource is set after the packet DataSource. The filter set by the packet
            // handler applies to this binding source, so it stays in force when this source is
            // rebound.
            _grcItems.DataSource = _GRC.GRCItems;

            # endregion

            // Registers the current model as a named instance so resolved views can share it.
            // ExternallyControlledLifetimeManager leaves disposal to this class, which
            // UnbindFromDomainModels does.
            Unity.Instance.RegisterInstance<IGoodReceive>("CurrentGoodReceiveModelInstance", _GRC, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// Releases the model: it detaches the property handler, disposes the model and clears the
        /// reference. Any later use of _GRC needs BindToDomainModels on a new instance first.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_GRC == null)
                return;

            // A new delegate over the same method compares equal, so this removes the handler
            // added in BindToDomainModels.
            _GRC.PropertyChanged -= new PropertyChangedEventHandler(_goodReceive_PropertyChanged);
            _GRC.Dispose();
            // Clearing the reference makes a second call, e.g. from OnDispose after Save, return
            // early instead of disposing twice.
            _GRC = null;
        }

        /// <summary>
        /// Forwards each domain property change to the view under the same name and adds the
        /// derived names. For example, "Status" raises both Status and StatusDisplay.
        /// </summary>
        private void _goodReceive_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);

            // Names are upper-cased so the match ignores case, e.g. "CurrentDocNumberingScheme"
            // also refreshes DocNo.
            if (e.PropertyName.ToUpper() == "CURRENTDOCNUMBERINGSCHEME")
                OnPropertyChanged("DocNo");

            if (e.PropertyName.ToUpper() == "STATUS")
                OnPropertyChanged("StatusDisplay");
        }

        /// <summary>
        /// Keeps the item filter and the current packet fields in line with the selected packet
        /// row.
        /// </summary>
        private void _grcPackets_CurrentChanged(object sender, EventArgs e)
        {
            if (_grcPackets.Current != null)
            {
                NPOS.Types.GoodReceive.GRCDocumentCollection.GRCPacket selectedPacket = (NPOS.Types.GoodReceive.GRCDocumentCollection.GRCPacket)((System.Data.DataRowView)_grcPackets.Current).Row;
                // Single quotes are doubled for the DataView filter syntax, e.g. id A'1 gives
                // GRCAdvicePacketId = 'A''1'. A null id filters on '', which matches no rows with
                // a non-empty id.
                _grcItems.Filter = "GRCAdvicePacketId = '" + (selectedPacket.GRCAdvicePacketId ?? string.Empty).Replace("'", "''") + "'";
                _currentPacketId = selectedPacket.GRCAdvicePacketId;
                _currentPacketNo = selectedPacket.PacketNo;
            }
            else
            {
                // With no current packet, the fields are cleared but the previous item filter is
                // left as it was.
                _currentPacketId = "";
                _currentPacketNo = "";
            }
        }
        

        /// <summary>
        /// Set by New and Get and read by Save and Post to choose which event to raise and whether
        /// to swap the model. It stays null until one of them is called.
        /// </summary>
        private UserAction _lastAction = null;
        #endregion --------------------------------------------------------

    }
}
