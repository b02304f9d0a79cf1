/*
 * Presentation model for the goods receive screen that sits between the views and an IGoodReceive
 * business model, passing header fields through to the model and showing its packet and item
 * tables through two BindingSources. Choosing a packet filters the item list to that packet and
 * records its id for RemovePacket. Save first checks a license session, then saves, raises added
 * or updated events through the application event broker, and goes straight on to Post. Three
 * modal window regions are registered in the constructor and must be torn down in OnDispose. When
 * a newly created document posts, the model is swapped for a fresh one and bound again.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

using NPOS.Types.GoodReceive;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Types.Security;
using VeldeBex.Types.Lookup;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Lookup;

using AppContext = VeldeBex.AppContext;
using GoodReceiveAdvice = NPOS.Types.GoodReceiveAdvice;
using StockPoint = NPOS.Types.StockPoint;

using IXLEDEX.Inventory.UI;
using IXLEDEX.Report.UI;
using NPOS.Types;
using NPOS.LicenseHelper;

using IXLEDEX.GoodReceive.UI.Presenter;
using Microsoft.Practices.Unity;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.GoodReceive.UI.Presentation
{
    /// <summary>
    /// Holds one business model at a time. Views bind to the pass-through properties and to
    /// GRCPackets and GRCItems, and listen for property changes that this class relays from the
    /// model.
    /// </summary>
    public class GoodReceivePresentation : PresentationModelBase
    {
        #region Class Level Variables
        /// <summary>
        /// The current business model. It is replaced in Save after a new document posts, and set
        /// to null by UnbindFromDomainModels, so every member that reads it assumes a bind has
        /// taken place.
        /// </summary>
        private IGoodReceive _GRC;

        /// <summary>
        /// Bound to the model's packet table. Its current row drives the item filter and the packet
        /// id used by RemovePacket.
        /// </summary>
        private BindingSource _grcPackets;
        /// <summary>
        /// Bound to the model's item table and filtered by _grcPackets_CurrentChanged to the items
        /// of the selected packet.
        /// </summary>
        private BindingSource _grcItems;

        /// <summary>
        /// Remembers the scheme name last chosen in LookupDocScheme.
        /// </summary>
        private string _lastSelectedDocumentScheme;
        /// <summary>
        /// Remembers the stock point id last chosen in LookupReceiveStockPoint, or 0 if the row had
        /// no usable value.
        /// </summary>
        private int _lastSelectedReceiveStockPointId;
        /// <summary>
        /// Remembers the stock point id last chosen in LookupDamageStockPoint, or 0 if the row had
        /// no usable value.
        /// </summary>
        private int _lastSelectedDamagedStockPointId;

        /// <summary>
        /// Advice packet id of the selected packet row, or "" when no row is current. RemovePacket
        /// passes it to the model.
        /// </summary>
        private string _currentPacketId;
        /// <summary>
        /// Packet number of the selected packet row, or "" when no row is current.
        /// </summary>
        private string _currentPacketNo;

        //Regions
        private Form _packetReconciliation;
        /// <summary>
        /// Each of these forms hosts a named modal region. The region names given here must match
        /// those used in Post, ReconcilePackets and OnDispose.
        /// </summary>
        private Form _itemReconciliation;
        private Form _inventoryPostSummaryView;
        #endregion

        #region Event Handling
        // From Publisher to Subscription

        public event EventHandler<GlobalEventArgs> GoodReceiveAdded;
        /// <summary>
        /// Raised from Save after a document that began with New has been saved. The broker passes
        /// it on to subscribers registered under "GoodReceiveAdded".
        /// </summary>
        private void OnGoodReceiveAdded(object sender, GlobalEventArgs e)
        {
            // The null check skips raising the event when nobody is subscribed.
            if (GoodReceiveAdded != null)
                GoodReceiveAdded(sender, e);
        }

        /// <summary>
        /// Raised after a save of a loaded document, and again from Post whenever an action has
        /// been recorded.
        /// </summary>
        public event EventHandler<GlobalEventArgs> GoodReceiveUpdated;
        /// <summary>
        /// Raises GoodReceiveUpdated when it has at least one subscriber.
        /// </summary>
        private void OnGoodReceiveUpdated(object sender, GlobalEventArgs e)
        {
            if (GoodReceiveUpdated != null)
                GoodReceiveUpdated(sender, e);
        }

        /// <summary>
        /// Published to the broker, but no shown method raises it.
        /// </summary>
        public event EventHandler<GlobalEventArgs> GoodReceiveDeleted;
        /// <summary>
        /// Raises GoodReceiveDeleted when it has at least one subscriber.
        /// </summary>
        private void OnGoodReceiveDeleted(object sender, GlobalEventArgs e)
        {
            if (GoodReceiveDeleted != null)
                GoodReceiveDeleted(sender, e);
        }
        #endregion

        /// <summary>
        /// Records whether the current document came from New (Create) or Get (Update). Save uses
        /// it to choose between the added and updated events, and it stays null until one of them
        /// runs.
        /// </summary>
        UserAction _lastAction = null;

        #region Constructor
        /// <summary>
        /// The order matters here. The BindingSources and the CurrentChanged handler must exist
        /// before BindToDomainModels sets DataSource, so that the first packet row already filters
        /// the items.
        /// </summary>
        public GoodReceivePresentation(IGoodReceive goodReceive)
        {
            this._GRC = goodReceive;
            this.DisplayName = "Goods Receive";

            this._grcPackets = new BindingSource();
            this._grcItems = new BindingSource();

            this._grcPackets.CurrentChanged += new EventHandler(_grcPackets_CurrentChanged);

            // Each publisher name matches the event name, so the broker can find the event on this
            // instance. OnDispose unregisters the same three names.
            ApplicationEventBroker.Instance.RegisterPublisher("GoodReceiveAdded", this, "GoodReceiveAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("GoodReceiveUpdated", this, "GoodReceiveUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("GoodReceiveDeleted", this, "GoodReceiveDeleted");

            // Attaches the model's property changes, sets up grid column properties, and registers
            // the model in the container.
            this.BindToDomainModels();

            //Registering regions for PacketReconcilation & ItemReconcilation
            this._packetReconciliation = new System.Windows.Forms.Form();
            // These forms are never shown directly. The modal behavior added to each region opens
            // its form when a view is shown in it.
            this._packetReconciliation.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("PacketReconciliation", this._packetReconciliation);
            RegionManager.Instance.GetRegion("PacketReconciliation").AddBehavior(
                RegionBehaviorFactory.CreateWindowModalBehavior(true));


            this._itemReconciliation = new System.Windows.Forms.Form();
            this._itemReconciliation.StartPosition = FormStartPosition.CenterScreen;
            // The region is registered, but the item reconciliation flow in ReconcileItems builds
            // its own dialog instead.
            RegionManager.Instance.RegisterRegion("ItemReconciliation", this._itemReconciliation);
            RegionManager.Instance.GetRegion("ItemReconciliation").AddBehavior(
                RegionBehaviorFactory.CreateWindowModalBehavior(true));

            //Registering regions for PostSummaryView
            this._inventoryPostSummaryView = new System.Windows.Forms.Form();
            this._inventoryPostSummaryView.StartPosition = FormStartPosition.CenterScreen;
            // Post shows its failure summary in this region.
            RegionManager.Instance.RegisterRegion("InventoryPostSummary", this._inventoryPostSummaryView);
            RegionManager.Instance.GetRegion("InventoryPostSummary").AddBehavior(
                RegionBehaviorFactory.CreateWindowModalBehavior(true));
        }
        #endregion

        #region PresentationModelBase Overrides Methods
        /// <summary>
        /// Undoes the constructor in reverse. It unregisters publishers, disposes the model through
        /// UnbindFromDomainModels, and removes any views that were added before unregistering each
        /// region.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReceiveAdded", this, "GoodReceiveAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReceiveUpdated", this, "GoodReceiveUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReceiveDeleted", this, "GoodReceiveDeleted");
            // This disposes the model that was passed in, or the replacement made by Save.
            this.UnbindFromDomainModels();

            //Unregistering regions
            if (RegionManager.Instance.GetRegion("PacketReconciliation").ContainsView("PacketView"))
                RegionManager.Instance.GetRegion("PacketReconciliation").RemoveView("PacketView");
            // A view is removed only if one was added, because the region may never have been used
            // during this screen's lifetime.
            RegionManager.Instance.UnregisterRegion("PacketReconciliation");

            if (RegionManager.Instance.GetRegion("ItemReconciliation").ContainsView("ItemReconciliationView"))
                RegionManager.Instance.GetRegion("ItemReconciliation").RemoveView("ItemReconciliationView");
            RegionManager.Instance.UnregisterRegion("ItemReconciliation");

            if (RegionManager.Instance.GetRegion("InventoryPostSummary").ContainsView("InventoryPostSummaryView"))
                RegionManager.Instance.GetRegion("InventoryPostSummary").RemoveView("InventoryPostSummaryView");
            RegionManager.Instance.UnregisterRegion("InventoryPostSummary");

            base.OnDispose();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Read straight from the model. It is sent as the argument of every event this class
        /// raises.
        /// </summary>
        public Int32 GRCId
        {
            get
            {
                return this._GRC.GRCId;
            }
        }

        /// <summary>
        /// While the model reports IsNew, this shows the chosen numbering scheme name in place of a
        /// document number. After that it shows the real number.
        /// </summary>
        public String DocNo
        {
            get
            {
                // _goodReceive_PropertyChanged raises DocNo when CurrentDocNumberingScheme
                // changes, so the bound field updates while the document is new.
                if (this._GRC.IsNew)
                    return this._GRC.CurrentDocNumberingScheme;
                else
                    return this._GRC.DocNo;
            }
        }

        /// <summary>
        /// Validation for this property is routed to the DocDate rules of GoodReceiveModel. The
        /// value is read and written straight on the model.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Integration.VABPropertyValidationRouter
            (typeof(IXLEDEX.GoodReceive.Business.GoodReceiveModel), "DocDate")]
        public DateTime DocDate
        {
            get
            {
                return this._GRC.DocDate;
            }
            set
            {
                this._GRC.DocDate = value;
            }
        }

        public GoodReceiveAdvice.GRCAdviceInfo RefAdvice
        {
            get
            {
                return this._GRC.RefAdvice;
            }
        }

        public GRCStatus Status
        {
            get
            {
                return this._GRC.Status;
            }
        }

        /// <summary>
        /// Maps Open to "Open" and Closed to "Closed". Any other status value displays as
        /// "Synchronized".
        /// </summary>
        public String StatusDisplay
        {
            get
            {
                return (this._GRC.Status == GRCStatus.Open ? "Open" : this._GRC.Status == GRCStatus.Closed ? "Closed" : "Synchronized");
            }
        }

        public DateTime? ClosedOn
        {
            get
            {
                return this._GRC.ClosedOn;
            }
        }

        public AppUserInfo ClosedBy
        {
            get
            {
                return this._GRC.ClosedBy;
            }
        }

        public StockPoint.StockPointInfo ReceiveStockPoint
        {
            get
            {
                return this._GRC.ReceiveStockPoint;
            }
        }

        public StockPoint.StockPointInfo DamageStockPoint
        {
            get
            {
                return this._GRC.DamageStockPoint;
            }
        }

        /// <summary>
        /// Validation is routed to the Remarks rules of GoodReceiveModel.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Integration.VABPropertyValidationRouter
        (typeof(IXLEDEX.GoodReceive.Business.GoodReceiveModel), "Remarks")]
        public String Remarks
        {
            get
            {
                return this._GRC.Remarks;
            }
            set
            {
                this._GRC.Remarks = value;
            }
        }


        public decimal ReceiveAmount
        {
            get
            {
                return this._GRC.ReceiveAmount;
            }
        }

        public decimal DamageAmount
        {
            get
            {
                return this._GRC.DamageAmount;
            }
        }

        public Decimal ShortExcessAmount
        {
            get
            {
                return this._GRC.ShortExcessAmount;
            }
        }

        public Decimal ReceiveQty
        {
            get
            {
                return this._GRC.ReceiveQty;
            }
        }

        public Decimal DamageQty
        {
            get
            {
                return this._GRC.DamageQty;
            }
        }

        public Decimal ShortExcessQty
        {
            get
            {
                return this._GRC.ShortExcessQty;
            }
        }

        /// <summary>
        /// Counts rows as the BindingSource sees them, so once the list is filtered it counts only
        /// the visible rows.
        /// </summary>
        public int GRCPacketCount
        {
            get { return this._grcPackets.Count; }
        }

        /// <summary>
        /// Because of the packet filter, this is the number of items in the selected packet, not in
        /// the whole document.
        /// </summary>
        public int GRCItemCount
        {
            get { return this._grcItems.Count; }
        }

        public BindingSource GRCPackets
        {
            get
            {
                return this._grcPackets;
            }
        }

        public BindingSource GRCItems
        {
            get
            {
                return this._grcItems;
            }
        }

        /// <summary>
        /// The getter always reports the model's dirty flag. The setter writes only the base flag,
        /// so setting it does not change what the getter returns.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return this._GRC.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }
        #endregion

        #region Public Method

        #region Authorization Methods
        /// <summary>
        /// Mirrors the model's price permission. BindToDomainModels uses the same flag to show or
        /// hide the rate and amount columns.
        /// </summary>
        public bool CanReadPrice()
        {
            return _GRC.CanReadPrice;
        }
        #endregion

        #region Lookup Methods
        /// <summary>
        /// The lookup reader is resolved by name with menuName set to "Goods Receive", and only one
        /// row can be selected. Cancelling or picking nothing leaves the model unchanged.
        /// </summary>
        public void LookupDocScheme()
        {
            ILookupReader reader = Unity.Instance.Resolve<ILookupReader>(
        ApplicationLookups.DocNumberingSchemeLookup, new ParameterOverride("menuName", "Goods Receive"));
            LookupManager manager = new LookupManager();
            manager.Show(reader, LookupSelectionModes.SingleSelection);

            if (manager.GetSelection().Length == 0) return;
            DataRow row = manager.GetSelection()[0];
            // The DocSchemeName column is read with "" as the fallback value. The model assigns
            // the scheme, and its property change then refreshes DocNo.
            _GRC.AssignDocNumberingScheme(DBValueToCLRConverter.ToString(row["DocSchemeName"], ""));
            _lastSelectedDocumentScheme = DBValueToCLRConverter.ToString(row["DocSchemeName"], "");
        }

        /// <summary>
        /// The advice list is limited by the model's current DocDate, so the date should be set
        /// before this lookup is opened.
        /// </summary>
        public void LookupAdvice()
        {
            ILookupReader reader = Unity.Instance.Resolve<ILookupReader>(
                ApplicationLookups.GRAdviceLookup, new ParameterOverride("readAdvicesTillAdviceDate", _GRC.DocDate));
            LookupManager manager = new LookupManager();
            manager.Show(reader, LookupSelectionModes.SingleSelection);

            if (manager.GetSelection().Length == 0) return;
            DataRow row = manager.GetSelection()[0];

            // If an advice is already assigned, the user must confirm the replacement. No is the
            // default button, and answering No leaves the current advice in place.
            if (_GRC.RefAdvice.HasValue)
            {
                if (WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("GRC_ConfirmAdviceAssignment"),
                    MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) ==
                    System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }
            // The GRCAdviceDocId column is read as a string with "" as the fallback.
            _GRC.AssignAdvice(DBValueToCLRConverter.ToString(row["GRCAdviceDocId"], ""), true);
        }

        /// <summary>
        /// Opens the shared stock point lookup. A missing or unusable StockPointId becomes 0 before
        /// it is passed to the model.
        /// </summary>
        public void LookupReceiveStockPoint()
        {
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.SingleSelection);

            if (manager.GetSelection().Length == 0) return;
            DataRow row = manager.GetSelection()[0];

            _GRC.AssignReceiveStockPoint(DBValueToCLRConverter.ToInt(row["StockPointId"], 0));
            _lastSelectedReceiveStockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
        }

        /// <summary>
        /// Uses the same stock point lookup as the receive stock point, but assigns the result as
        /// the damage stock point.
        /// </summary>
        public void LookupDamageStockPoint()
        {
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.SingleSelection);

            if (manager.GetSelection().Length == 0) return;
            DataRow row = manager.GetSelection()[0];

            _GRC.AssignDamagedStockPoint(DBValueToCLRConverter.ToInt(row["StockPointId"], 0));
            _lastSelectedDamagedStockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
        }
        #endregion

        #region Packet Methods
        /// <summary>
        /// Needs at least one packet row and the user's confirmation, with No as the default. It
        /// then removes the packet whose id _grcPackets_CurrentChanged last recorded.
        /// </summary>
        public void RemovePacket()
        {
            if (GRCPackets.Count == 0) return;
            if (WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("GRC_ConfirmPacketDelete"),
                MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2)
                == DialogResult.No) return;

            // The id is "" when no packet row is current, and in that case nothing is removed even
            // after the user confirms.
            if (!String.IsNullOrEmpty(_currentPacketId))
            {
                this._GRC.RemovePacket(_currentPacketId);
            }
        }
        #endregion

        #region Save Post New Methods
        /// <summary>
        /// Marking the action as Create makes the next Save raise GoodReceiveAdded and lets a
        /// successful post reset the screen for another new document.
        /// </summary>
        public void New()
        {
            this._lastAction = new UserAction(UserActions.Create, null);
            this._GRC.New();
            this.OnDataBindingChanged();
        }

        /// <summary>
        /// Loads through the savable interface, then marks packet rows that fail validation and
        /// warns the user if the loaded instance is read-only. Bindings are refreshed last, so the
        /// view shows the row errors.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Update, null);
            ((ISavableBusinessObject)_GRC).Get(criteria);
            // Must run after Get, because it walks the packet table the model has just filled.
            ValidatePackets();
            if (((ISavableBusinessObject)_GRC).IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(((ISavableBusinessObject)_GRC).ReadOnlyReason);
            this.OnDataBindingChanged();
        }

        /// <summary>
        /// isPostSuccessful starts false and stays false whenever the license check stops the save.
        /// Otherwise it takes the value Post writes into it.
        /// </summary>
        public void Save(out bool isPostSuccessful)
        {
            isPostSuccessful = false;

            #region license
            // A setting that is absent leaves its value as an empty string, and the empty string
            // is passed on to the session check.
            string pToken = string.Empty;
            string pMachinename = string.Empty;
            string pServerPort = string.Empty;
            string pDomain = string.Empty;
            string pDomainUserName = string.Empty;
            string pDomainPassword = string.Empty;

            // Checking for License

            if (AppContext.HasSettings<string>("TOKEN"))
                pToken = AppContext.GetSetting<string>("TOKEN");
            if (AppContext.HasSettings<string>("SERVERMACHINENAME"))
                pMachinename = AppContext.GetSetting<string>("SERVERMACHINENAME");
            if (AppContext.HasSettings<string>("SERVERPORT"))
                pServerPort = AppContext.GetSetting<string>("SERVERPORT");
            if (AppContext.HasSettings<string>("DOMAIN"))
                pDomain = AppContext.GetSetting<string>("DOMAIN");
            if (AppContext.HasSettings<string>("DOMAINUSERNAME"))
                pDomainUserName = AppContext.GetSetting<string>("DOMAINUSERNAME");
            if (AppContext.HasSettings<string>("DOMAINPASSWORD"))
                pDomainPassword = AppContext.GetSetting<string>("DOMAINPASSWORD");

            string sResponse = POSLicenseHelper.Instance.CheckSession(pToken, pMachinename, pServerPort,
                pDomain, pDomainUserName, pDomainPassword);

            // Only a response whose first three characters are "100" lets the save go ahead. "010"
            // shows the helper's error text and ends the whole process with Environment.Exit. Any
            // other code shows the error text and returns without saving.
            if (sResponse.Substring(0, 3) != "100")
            {
                if (sResponse.Substring(0, 3) == "010")
                {
                    WindowsHelper.ShowMessage(NPOS.LicenseHelper.POSLicenseHelper.Instance.GetErrorDetails(
                        Convert.ToInt32(sResponse.Substring(0, 3))), MessageBoxIcon.Stop);
                    Environment.Exit(0);
                    return;
                }
                else
                {
                    WindowsHelper.ShowMessage(NPOS.LicenseHelper.POSLicenseHelper.Instance.GetErrorDetails(
                        Convert.ToInt32(sResponse.Substring(0, 3))), MessageBoxIcon.Stop);
                    return;
                }

            }
            #endregion

            ((ISavableBusinessObject)_GRC).Save();
            // The message reads DocNo from the model after the save.
            WindowsHelper.ShowMessage(String.Format("Goods Receive No. '{0}' generated successfully.", _GRC.DocNo),
                MessageBoxIcon.Information, MessageBoxButtons.OK);

            // Create raises the added event. Update raises the updated event. With no recorded
            // action, neither is raised.
            if (this._lastAction != null)
            {
                if (this._lastAction.Action == UserActions.Create)
                    OnGoodReceiveAdded(this, new GlobalEventArgs(this.GRCId));
                else
                    OnGoodReceiveUpdated(this, new GlobalEventArgs(this.GRCId));
            }

            // Any exception thrown while posting goes through the "WinFormUIPolicy" exception
            // policy. It is thrown again only if the policy says so, and otherwise the method
            // carries on to the reset check.
            try
            {
                // canPost is an out parameter, so a true written before an exception stays in
                // isPostSuccessful.
                Post(out isPostSuccessful);
            }
            catch (Exception exception)
            {
                bool rethrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                if (rethrow) throw;
            }

            if (this._lastAction != null)
            {
                // After a created document posts, the old model is disposed by the unbind. A fresh
                // IGoodReceive is resolved and started with New, then bound again, which also
                // registers the new instance in the container. A loaded document keeps its model.
                if (this._lastAction.Action == UserActions.Create & isPostSuccessful)
                {
                    //Rebind to Domain Model
                    this.UnbindFromDomainModels();
                    this._GRC = Unity.Instance.Resolve<IGoodReceive>();
                    this._GRC.New();
                    this.BindToDomainModels();
                    this.OnDataBindingChanged();
                }
            }
        }

        /// <summary>
        /// canPost becomes true as soon as the model's CanPost check passes. It stays true even if
        /// the user then declines or the model's Post returns false, so it tells callers only that
        /// validation passed.
        /// </summary>
        public void Post(out bool canPost)
        {
            Logger.LogToFile("Entered for Posting...");
            string strMessage = string.Empty;

            canPost = false;
            // On failure the model's message is shown with " Cannot post." added, and canPost
            // stays false.
            if (!this._GRC.CanPost(out strMessage))
            {
                canPost = false;
                WindowsHelper.ShowMessage(strMessage + " Cannot post.", MessageBoxIcon.Stop);
                return;

            }
            else
            {
                canPost = true;

                Logger.LogToFile("CanPost validation passed.");

                // No is the default button. Answering No returns before the model is touched and
                // before any event is raised.
                if (MessageBox.Show(String.Format(AppContext.ResourceManager.GetString(
                    "Generic_AskForStckPosting")), AppContext.WinFormDefaultMessageCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.No)
                {
                    return;
                }

                Logger.LogToFile("Entering into Post method of business model.");
                DataTable ErrorItems = new DataTable();
                DataTable NonInventoryItems = new DataTable();

                // When posting fails, the model fills two tables, one of error items and one of
                // non-inventory items. These feed the summary view.
                bool postSuccess = this._GRC.Post(out ErrorItems, out NonInventoryItems);

                Logger.LogToFile("Post Success? " + postSuccess.ToString());

                if (!postSuccess)
                {
                    // The summary view is resolved with both tables and the document number, added
                    // to the modal "InventoryPostSummary" region, and shown. OnDispose removes it.
                    ViewPart part = Unity.Instance.Resolve<InventoryPostSummaryUI>(
                        new ParameterOverride("errorItems", ErrorItems),
                        new ParameterOverride("nonInventoryItems", NonInventoryItems),
                        new ParameterOverride("docNumber", this.DocNo));
                    RegionManager.Instance.GetRegion("InventoryPostSummary").AddView(
                        part, "InventoryPostSummaryView");
                    RegionManager.Instance.GetRegion("InventoryPostSummary").ShowView("InventoryPostSummaryView");
                }
                else
                {
                    WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("Generic_DocumentPostedSuccessfully"),
                       MessageBoxIcon.Information);
                }

                // Raised after every posting attempt that passed validation and was confirmed,
                // whether it succeeded or failed, as long as New or Get has recorded an action.
                if (this._lastAction != null)
                {
                    OnGoodReceiveUpdated(this, new GlobalEventArgs(this.GRCId));
                }
            }
        }
        #endregion

        #region Reconcilation Methods
        /// <summary>
        /// Stops with the model's message if packet reconciliation is not allowed. Otherwise the
        /// reconciliation view is resolved from the container and shown in its modal region as
        /// "PacketView".
        /// </summary>
        public void ReconcilePackets()
        {
            string errorMessage = string.Empty;
            if (!this._GRC.IsPacketReconcillationAllowed(out errorMessage))
            {
                WindowsHelper.ShowMessage(errorMessage, MessageBoxIcon.Stop);
                return;
            }

            //Configuring the Packet Recoconcilation UI as a Region
            ViewPart part = Unity.Instance.Resolve<PacketReconcilation>();
            RegionManager.Instance.GetRegion("PacketReconciliation").AddView(
                part, "PacketView");
            RegionManager.Instance.GetRegion("PacketReconciliation").ShowView("PacketView");
        }

        /// <summary>
        /// With editPackets set, a packet row must be current, and its PacketNo goes to the
        /// presenter. Without it, the presenter receives an empty packet number.
        /// </summary>
        public void ReconcileItems(bool editPackets)
        {
            string packetNo = string.Empty;

            if (editPackets)
            {
                if (this._grcPackets.Current == null)
                {
                    WindowsHelper.ShowMessage(String.Format(AppContext.ResourceManager.GetString("GRC_NoPacketSelected")),
                        MessageBoxIcon.Stop);
                    return;
                }

                // The current item of the BindingSource is a DataRowView. Its Row is the typed
                // packet row of the model's packet table.
                GRCDocumentCollection.GRCPacket grcPacket = (GRCDocumentCollection.GRCPacket)((DataRowView)this._grcPackets.Current).Row;
                packetNo = grcPacket.PacketNo;
            }

            ItemReconcilationPresenter presenter = new ItemReconcilationPresenter(packetNo);

            // The presenter's control is hosted in a fixed-size modal window that cannot be
            // minimized or maximized.
            Form window = WindowsHelper.LoadControlInForm(presenter.UI, "Item Reconciliation", true);
            window.MaximizeBox = false;
            window.MinimizeBox = false;
            window.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult res = window.ShowDialog(); 
            
            // The control is unloaded before the window is disposed. The window is then disposed
            // because ShowDialog does not dispose it on close.
            WindowsHelper.UnloadControlFromForm(window, presenter.UI);
            window.Dispose();
        }
        #endregion
        #endregion

        #region Menu/Button Enable/Disable Methods
        /// <summary>
        /// Save stays available unless the model is read-only.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (this._GRC.IsReadOnly)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// All three must hold for posting: the document has been saved at least once (not IsNew),
        /// the model's CanPost passes, and the user may edit GoodReceiveModel. CanPost runs each
        /// time this is read.
        /// </summary>
        public bool PostEnabled
        {
            get
            {
                string strMessage = string.Empty;

                if (this._GRC.IsNew)
                    return false;

                if (!this._GRC.CanPost(out strMessage))
                    return false;

                if (!VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(IXLEDEX.GoodReceive.Business.GoodReceiveModel)))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// The numbering scheme can only be changed while the document is new.
        /// </summary>
        public bool DocNumberingLookupEnabled
        {
            get
            {
                if (this._GRC.IsNew)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// The reference advice can only be chosen while the document is new.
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
        /// Enabled whenever Save is, because both depend only on IsReadOnly.
        /// </summary>
        public bool ItemReconcileEnabled
        {
            get
            {
                if (this._GRC.IsReadOnly)
                    return false;
                else
                    return true;
            }
        }
        #endregion

        #region Mapping Event Handling
        /// <summary>
        /// Does nothing when no model is set. Otherwise it relays the model's property changes and
        /// sets extended properties on both tables, such as read-only list mode, visibility, width
        /// percentages, captions, formats and column sums, before they reach the BindingSources.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (this._GRC == null)
                return;

            // UnbindFromDomainModels removes this handler before disposing the model, so a
            // replaced model no longer raises events on this screen.
            this._GRC.PropertyChanged += new PropertyChangedEventHandler(_goodReceive_PropertyChanged);

            Utilities.AddTableProperty(
                this._GRC.GRCPackets, ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(
                this._GRC.GRCPackets, ExtendedTableProperties.ListMode, true);

            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.GRCAdviceDocIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.GRCAdviceDocNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.PacketDocNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.GRCAdvicePacketIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.PacketNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.StatusColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.StatusDisplayColumn, ExtendedColumnProperties.Visible, false);

            // The only two visible packet columns split the grid width evenly, at 50 each.
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.PacketDocNoColumn, ExtendedColumnProperties.WidthInPercentage, 50);
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.PacketNoColumn, ExtendedColumnProperties.WidthInPercentage, 50);

            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.GRCAdviceDocIdColumn, ExtendedColumnProperties.Caption, "GR Advice Id");
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.PacketDocNoColumn, ExtendedColumnProperties.Caption, "Document No.");
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.GRCAdvicePacketIdColumn, ExtendedColumnProperties.Caption, "Advice Packet Id");
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.PacketNoColumn, ExtendedColumnProperties.Caption, "Packet No.");
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.StatusColumn, ExtendedColumnProperties.Caption, "StatusCode");
            Utilities.AddColumnProperty(
                this._GRC.GRCPackets.StatusDisplayColumn, ExtendedColumnProperties.Caption, "Status");

            // Setting DataSource raises CurrentChanged, and that sets the item filter for the
            // first packet row.
            this._grcPackets.DataSource = this._GRC.GRCPackets;

            Utilities.AddTableProperty(
                this._GRC.GRCItems, ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(
                this._GRC.GRCItems, ExtendedTableProperties.ListMode, true);

            Utilities.AddColumnProperty(
                this._GRC.GRCItems.GRCDocIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.GRCItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.BarCodeColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ItemNameColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.GRCAdvicePacketIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.GRCAdviceItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.PacketNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.SendQtyColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ReceiveQtyColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.DamageQtyColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ShortExcessQtyColumn, ExtendedColumnProperties.Visible, true);
            // The rate and all three amount columns are shown only when the model allows the user
            // to read prices.
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.RateColumn, ExtendedColumnProperties.Visible, this._GRC.CanReadPrice);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ReceiveAmtColumn, ExtendedColumnProperties.Visible, this._GRC.CanReadPrice);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.DamageAmtColumn, ExtendedColumnProperties.Visible, this._GRC.CanReadPrice);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ShortExcessAmtColumn, ExtendedColumnProperties.Visible, this._GRC.CanReadPrice);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.LRemarksColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.IsInventoryItemColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.Cat1Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.Cat2Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.Cat3Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.Cat4Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.Cat5Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.Cat6Column, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(
                this._GRC.GRCItems.BarCodeColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ItemNameColumn, ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.SendQtyColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ReceiveQtyColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.DamageQtyColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ShortExcessQtyColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.RateColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ReceiveAmtColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.DamageAmtColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ShortExcessAmtColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.LRemarksColumn, ExtendedColumnProperties.WidthInPercentage, 30);

            Utilities.AddColumnProperty(
                this._GRC.GRCItems.BarCodeColumn, ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ItemNameColumn, ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.SendQtyColumn, ExtendedColumnProperties.Caption, "Sent Qty.");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ReceiveQtyColumn, ExtendedColumnProperties.Caption, "Received Qty.");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.DamageQtyColumn, ExtendedColumnProperties.Caption, "Damaged Qty.");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ShortExcessQtyColumn, ExtendedColumnProperties.Caption, "Short/Excess Qty.");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.RateColumn, ExtendedColumnProperties.Caption, "Rate");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ReceiveAmtColumn, ExtendedColumnProperties.Caption, "Received Amt.");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.DamageAmtColumn, ExtendedColumnProperties.Caption, "Damaged Amt.");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ShortExcessAmtColumn, ExtendedColumnProperties.Caption, "Short/Excess Amt.");
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.LRemarksColumn, ExtendedColumnProperties.Caption, "Remarks");

            Utilities.AddColumnProperty(
                this._GRC.GRCItems.SendQtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.RateColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatRate3Decimal);

            // Quantity and amount columns are flagged for sums. The rate column is not flagged.
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.SendQtyColumn, ExtendedColumnProperties.Sum, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ReceiveQtyColumn, ExtendedColumnProperties.Sum, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.DamageQtyColumn, ExtendedColumnProperties.Sum, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ShortExcessQtyColumn, ExtendedColumnProperties.Sum, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ReceiveAmtColumn, ExtendedColumnProperties.Sum, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.DamageAmtColumn, ExtendedColumnProperties.Sum, true);
            Utilities.AddColumnProperty(
                this._GRC.GRCItems.ShortExcessAmtColumn, ExtendedColumnProperties.Sum, true);

            // The items are bound after their column properties are set, so the grid gets them on
            // its first bind.
            this._grcItems.DataSource = this._GRC.GRCItems;


            // Registers the current model under "CurrentGoodReceiveModelInstance", so code that
            // resolves IGoodReceive by that name gets this same instance. The externally
            // controlled lifetime leaves disposal to UnbindFromDomainModels. Each rebind registers
            // the replacement under the same name.
            Unity.Instance.RegisterInstance<IGoodReceive>("CurrentGoodReceiveModelInstance", this._GRC, new ExternallyControlledLifetimeManager());

        }

        /// <summary>
        /// Does nothing when no model is set. Otherwise it detaches the relay handler, disposes the
        /// model and clears the field, so a later BindToDomainModels must be given a new model
        /// first.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (this._GRC == null)
                return;

            // Removing a new delegate works because delegates compare equal by target and method.
            this._GRC.PropertyChanged -= new PropertyChangedEventHandler(_goodReceive_PropertyChanged);
            this._GRC.Dispose();
            this._GRC = null;

        }

        private void ValidatePackets()
        {
            #region packets
            // Reads the table through the packet BindingSource, so it must run after
            // BindToDomainModels has set DataSource.
            GRCDocumentCollection.GRCPacketsDataTable dtPackets = (GRCDocumentCollection.GRCPacketsDataTable)this._grcPackets.DataSource;
            string sMessage = "";
            foreach (DataRow oRow in dtPackets.Rows)
            {
                // Each row that fails gets the validator's message as its RowError, and each row
                // that passes has its errors cleared. A row fixed since the last load therefore
                // loses its old error.
                RowValidationResults res = this._GRC.PacketRowValidator(oRow, out sMessage);
                if (res != RowValidationResults.Success)
                    oRow.RowError = sMessage;
                else
                    oRow.ClearErrors();
            }
            #endregion
        }

        /// <summary>
        /// Passes every model property change on to the view. It also raises the change for derived
        /// properties: DocNo when the scheme changes, and StatusDisplay when the status changes.
        /// Names are matched without regard to case.
        /// </summary>
        private void _goodReceive_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);

            if (e.PropertyName.ToUpper() == "CURRENTDOCNUMBERINGSCHEME")
                OnPropertyChanged("DocNo");

            if (e.PropertyName.ToUpper() == "STATUS")
                OnPropertyChanged("StatusDisplay");
        }

        /// <summary>
        /// Keeps the item list and the current packet fields in step with the selected packet row.
        /// </summary>
        private void _grcPackets_CurrentChanged(object sender, EventArgs e)
        {
            if (this._grcPackets.Current != null)
            {
                GRCDocumentCollection.GRCPacket curPacket = (GRCDocumentCollection.GRCPacket)((DataRowView)this._grcPackets.Current).Row;
                // Builds a DataView filter string. Single quotes are doubled, so an id of A'1
                // becomes GRCAdvicePacketId = 'A''1'. A null id filters on ''.
                this._grcItems.Filter = "GRCAdvicePacketId = '" + (curPacket.GRCAdvicePacketId ?? "").Replace("'", "''") + "'";
                _currentPacketId = curPacket.GRCAdvicePacketId;
                _currentPacketNo = curPacket.PacketNo;
            }
            else
            {
                // The item filter is left as it was. Only the recorded packet id and number are
                // cleared.
                _currentPacketId = "";
                _currentPacketNo = "";
            }
        }
        #endregion
    }
}
