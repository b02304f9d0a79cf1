/*
 * Presentation model behind a stock point transfer screen. It wraps an IStockPointTransfer model,
 * exposes its header fields and line-item table for data binding, and turns user commands into
 * lookups, dialogs and calls on the model. Lines are added through item scan, item selection and
 * item search windows, whose results arrive as application event broker notifications handled at
 * the end of the class. Save validates, stores and then offers posting, and after saving a new
 * document it swaps in a fresh model. BindToDomainModels and UnbindFromDomainModels must stay
 * paired around every model swap, because unbinding disposes the model and clears the field.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using VeldeBex.Lists.UI.WinForm;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;
using VeldeBex.Types.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Lookup;
using IXLEDEX.Inventory.UI;
using IXLEDEX.SharedUI;
using IXLEDEX.SharedUI.Presenter;
using IXLEDEX.StockPointTransfer;
using IXLEDEX.StockPointTransfer.Business;
using IXLEDEX.StockPointTransfer.UI;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using NPOS.Types.ItemSelection;
using NPOS.Types.StockPoint;
using NPOS.Types.StockPointTransfer;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockPointTransfer.UI.Presentation
{
    public class StockPointTransferPresentation : PresentationModelBase
    {
        #region Instance Data

        /// <summary>
        /// The wrapped document model. It is replaced after a new document is saved, and
        /// UnbindFromDomainModels disposes it and sets this field to null.
        /// </summary>
        private IStockPointTransfer _stockTransfer;
        /// <summary>
        /// Single binding source for the line-item grid. It is created once in the constructor and
        /// pointed again at the current model's STFItems table on each bind, so grids bound to it
        /// survive model swaps.
        /// </summary>
        private BindingSource _STFItems;
        /// <summary>
        /// Name of the scheme last picked in LookupDocScheme, recorded after the model has been
        /// assigned the same name.
        /// </summary>
        private string _lastSelectedDocumentScheme = null;

        private string _barCode;
        private string _itemName;
        /// <summary>
        /// Stock point ids from the most recent source and destination lookups, recorded after the
        /// model has been assigned the same id.
        /// </summary>
        private int _lastSelectedSTFFromId = 0;
        private int _lastSelectedSTFToId = 0;

        /// <summary>
        /// Host forms for the ItemScan and ItemSelection regions registered in the constructor.
        /// </summary>
        private Form ItemScan;
        private decimal _qty = 0;

        private Form ItemSelection;
        /// <summary>
        /// Item selection settings fixed by ShowItemSelectionUI. HandleSelectedItemPopulating reads
        /// _qtyRequired and _allowQtyAccess again later to pick which column supplies the quantity.
        /// </summary>
        private bool _qtyRequired;
        private bool _rateRequired;
        private bool _allowQtyAccess;
        private bool _allowRateAccess;
        private bool _isAdvanceSearchApplicable;
        private bool _populateAllAtOnce;

        #endregion

        #region Events

        /// <summary>
        /// Raised through OnStockPointTransferAdded from Save when the last action was an add. The
        /// constructor registers this event with the application event broker as the publisher of
        /// the topic of the same name.
        /// </summary>
        public event EventHandler<GlobalEventArgs> StockPointTransferAdded;
        private void OnStockPointTransferAdded(object sender, GlobalEventArgs e)
        {
            if (this.StockPointTransferAdded != null)
                this.StockPointTransferAdded(sender, e);
        }

        /// <summary>
        /// Raised by Save for edits and by Post at its end whenever New or Get has run, so a new
        /// document that is saved and then posted raises Added followed by Updated.
        /// </summary>
        public event EventHandler<GlobalEventArgs> StockPointTransferUpdated;
        private void OnStockPointTransferUpdated(object sender, GlobalEventArgs e)
        {
            if (this.StockPointTransferUpdated != null)
                this.StockPointTransferUpdated(sender, e);
        }

        /// <summary>
        /// Registered with the broker like the two events above; its raiser is
        /// OnGoodReceiveDeleted.
        /// </summary>
        public event EventHandler<GlobalEventArgs> StockPointTransferDeleted;
        private void OnGoodReceiveDeleted(object sender, GlobalEventArgs e)
        {
            if (this.StockPointTransferDeleted != null)
                this.StockPointTransferDeleted(sender, e);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Records whether the current document came from New (add) or Get (edit). Save and Post
        /// use it to choose which event to raise and whether to start a fresh document; while it is
        /// null, neither raises anything.
        /// </summary>
        private UserAction _lastAction = null;
        #endregion

        #region Constructors

        //The Constructor Takes Model To Get BindingDataForm with Entitties
        public StockPointTransferPresentation(IStockPointTransfer stockTransfer)
        {
            // The model is stored before BindToDomainModels runs, because binding reads its
            // STFItems table and subscribes to its changes.
            _stockTransfer = stockTransfer;
            DisplayName = "Stock Point Transfer";
            _STFItems = new BindingSource();

            // Each registration exposes one of this object's events to other screens under a
            // broker topic of the same name; OnDispose removes exactly these registrations.
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointTransferAdded", this, "StockPointTransferAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointTransferUpdated", this, "StockPointTransferUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointTransferDeleted", this, "StockPointTransferDeleted");

            // Item windows opened from this screen report back through these topics. The handlers
            // at the end of the class add lines or move the grid position.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedSearchItemPopulating", HandleSelectedSearchItemPopulating);

            BindToDomainModels();

            // Each region is registered only when no region of that name exists yet, and it gets
            // the window-modal behaviour from the region behaviour factory before views are added
            // to it.
            ItemScan = new Form();
            ItemScan.StartPosition = FormStartPosition.CenterScreen;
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

        protected override void OnDispose()
        {
            // Teardown mirrors the constructor, so a disposed screen no longer receives broker
            // events or keeps its regions. Views are removed before their regions are
            // unregistered.
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointTransferAdded", this, "StockPointTransferAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointTransferUpdated", this, "StockPointTransferUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointTransferDeleted", this, "StockPointTransferDeleted");

            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedSearchItemPopulating", HandleSelectedSearchItemPopulating);

            if (RegionManager.Instance.GetRegion("ItemScan").ContainsView("ItemScan"))
                RegionManager.Instance.GetRegion("ItemScan").RemoveView("ItemScan");

            RegionManager.Instance.UnregisterRegion("ItemScan");

            if (RegionManager.Instance.GetRegion("ItemSelection").ContainsView("ItemSelection"))
                RegionManager.Instance.GetRegion("ItemSelection").RemoveView("ItemSelection");

            RegionManager.Instance.UnregisterRegion("ItemSelection");

            // The model is unbound and disposed last, after the broker and the regions no longer
            // reach this object.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Read by Save and Post to build the event arguments.
        /// </summary>
        public int StockPointTransferId
        {
            get { return _stockTransfer.STFId; }
        }


        public string DocNo
        {
            // A new document has no number until it is saved, so the chosen numbering scheme is
            // shown in its place. The property-changed relay raises DocNo when
            // CurrentDocNumberingScheme changes.
            get
            {
                if (_stockTransfer.IsNew)
                    return _stockTransfer.CurrentDocNumberingScheme;
                else
                    return _stockTransfer.DocNo;
            }
        }

        /// <summary>
        /// The attribute ties validation of this property to the DocDate rules of
        /// StockPointTransferModel.
        /// </summary>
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
            // Any status other than Open is shown as Closed.
            get { return (_stockTransfer.Status == STFStatus.Open) ? "Open" : "Closed"; }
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
        #endregion

        #region Child List UI

        public BindingSource STFItems
        {
            get { return _STFItems; }
        }

        #endregion

        #region IPresentationModel members

        public override bool IsDirty
        {
            get { return _stockTransfer.IsDirty; }
            // Reads come from the model, so setting base.IsDirty does not change the value
            // returned here.
            protected set { base.IsDirty = value; }
        }
        #endregion


        #region Doc Scheme Lookup
        public void LookupDocScheme()
        {
            // The numbering scheme lookup is created through the container with menuName
            // overridden to this screen's menu name.
            ILookupReader reader = GetControl<ILookupReader>(ApplicationLookups.DocNumberingSchemeLookup, new ParameterOverride("menuName", "Stock Point Transfer"));

            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(reader, LookupSelectionModes.SingleItem);

            // Closing a lookup without a selection leaves the model unchanged; the other lookups
            // below follow the same rule.
            if (lookupManager.GetSelection().Length == 0) return;

            DataRow row = lookupManager.GetSelection()[0];
            // The scheme name is converted with an empty string as the converter's fallback value.
            _stockTransfer.AssignDocNumberingScheme(DBValueToCLRConverter.ToString(row["DocSchemeName"], ""));
            _lastSelectedDocumentScheme = DBValueToCLRConverter.ToString(row["DocSchemeName"], "");
        }
        #endregion

        #region Transfer From Stock Point Lookup
        public void LookupTransferFromStockPoint()
        {
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.SingleItem);

            if (lookupManager.GetSelection().Length == 0) return;

            DataRow row = lookupManager.GetSelection()[0];

            // clear STF line items
            if (_stockTransfer.STFFromStockPoint.HasValue && _stockTransfer.STFItems.Count > 0)
            {
                // Changing a source that is already set while lines exist first asks for
                // confirmation, defaulting to No. On No, the method returns without touching the
                // model. With no previous source or no lines, the new source is assigned at once.
                if (WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("STF_StkPointAssignWhenItemExistsWarn"), MessageBoxIcon.Question,
                    MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }
            // The stock point id uses 0 as the converter's fallback, and the model is called with
            // true as its second argument.
            _stockTransfer.AssignSTFFromStockPoint(DBValueToCLRConverter.ToInt(row["StockPointId"], 0),true);
            _lastSelectedSTFFromId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
        }


        #endregion

        #region Transfer To Stock Point Lookup
        public void LookupTransferToPoint()
        {
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.SingleItem);

            if (lookupManager.GetSelection().Length == 0) return;

            DataRow row = lookupManager.GetSelection()[0];

            // Unlike the source, the destination is assigned without a confirmation prompt, and no
            // line-item check is made here.
            _stockTransfer.AssignSTFToStockPoint(DBValueToCLRConverter.ToInt(row["StockPointId"], 0));
            _lastSelectedSTFToId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);

        }

        #endregion

        #region ShowItemScanUI
        public void ShowItemScanUI()
        {
            // Scanning needs a source stock point, so without one an error is shown and no window
            // opens.
            if (!_stockTransfer.STFFromStockPoint.HasValue)
            {
                WindowsHelper.ShowMessage("Source stock point is not specified. Cannot scan an item.", MessageBoxIcon.Error);
                return;
            }

            // The scanner presentation is created with showAvailableQty true and handed to the
            // view as its pmodel. The view is then added to the ItemScan region under that name
            // and shown.
            StockPointTransferItemScannerPresentation pm =
                GetControl<StockPointTransferItemScannerPresentation>(new ParameterOverride("showAvailableQty", true));

            global::Common.ItemScan.UI.ItemScannerUI view =
                GetControl<global::Common.ItemScan.UI.ItemScannerUI>(new ParameterOverride("pmodel", pm));

            RegionManager.Instance.GetRegion("ItemScan").AddView(view, "ItemScan");
            RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScan");

        }
        #endregion
    
        #region ShowItemSelectionUI
        public void ShowItemSelectionUI()
        {
            // These settings are kept in fields rather than locals because
            // HandleSelectedItemPopulating reads _qtyRequired and _allowQtyAccess later. With both
            // set to true, each selected row's quantity comes from EntryQty.
            _qtyRequired = true;
            _rateRequired = false;
            _allowQtyAccess = true;
            _allowRateAccess = false;
            _populateAllAtOnce = false;
            _isAdvanceSearchApplicable = true;

            ItemSelectionUI view = GetControl<ItemSelectionUI>(
                                            new ParameterOverride("populateAllAtOnce", _populateAllAtOnce),
                                            new ParameterOverride("qtyRequired", _qtyRequired),
                                            new ParameterOverride("rateRequired", _rateRequired),
                                            new ParameterOverride("allowQtyAccess", _allowQtyAccess),
                                            new ParameterOverride("allowRateAccess", _allowRateAccess),
									        new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable));

            RegionManager.Instance.GetRegion("ItemSelection").AddView(view, "ItemSelectionView");
            RegionManager.Instance.GetRegion("ItemSelection").ShowView("ItemSelectionView");
        }
        #endregion

        #region New
        public void New()
        {
            // Marking the action as an add makes Save raise StockPointTransferAdded and then start
            // another new document.
            _lastAction = new UserAction(UserActions.Add, null);
            _stockTransfer.New();
            OnDataBindingChanged();
        }
        #endregion

        #region Get
        public void Get(FilterCriteria criteria)
        {
            // For a document opened with Get, saving raises StockPointTransferUpdated and keeps
            // the same model afterwards.
            _lastAction = new UserAction(UserActions.Edit, null);
            _stockTransfer.Get(criteria);
            // A read-only document is still loaded and bound. Only a message with the reason is
            // shown, and SaveEnabled then reports false.
            if (_stockTransfer.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_stockTransfer.ReadOnlyReason);

            OnDataBindingChanged();
        }
        #endregion

        #region Save
        public void Save()
        {
            // The user must acknowledge any validation warnings; when they are not acknowledged,
            // nothing is saved.
            ValidationResults results = _stockTransfer.Validate(true, false);
            if (!WindowsHelper.AcknowledgeWarnings(results))
                return;

            // Save runs in this order: store, confirm with the new document number, announce,
            // offer posting, and for a new document reset the screen. The announcement comes
            // before posting, so listeners learn of the saved document even when posting is
            // declined or fails.
            _stockTransfer.Save(true);
            WindowsHelper.ShowMessage(string.Format("Stock Point Transfer No. '{0}' generated successfully.", _stockTransfer.DocNo),
                MessageBoxIcon.Information, MessageBoxButtons.OK);

            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Add)
                    OnStockPointTransferAdded(this, new GlobalEventArgs(this.StockPointTransferId));
                else
                    OnStockPointTransferUpdated(this, new GlobalEventArgs(this.StockPointTransferId));
            }

            // Post is called with ignoreStock true, so it skips the validation that has just run
            // above. Any failure goes to the WinFormUIPolicy exception policy and is rethrown only
            // when the policy asks for it; the save itself has already completed.
            try
            {
                Post(true);
            }
            catch (Exception e)
            {
                bool rethrow = ExceptionPolicy.HandleException(e, "WinFormUIPolicy");
                if (rethrow) throw;
            }

            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Add)
                {
                    // After an add, the saved model is unbound and disposed, and a new one is
                    // resolved from the container and started as a new document. _lastAction stays
                    // Add, so the next save also counts as an add.
                    UnbindFromDomainModels();
                    _stockTransfer = Unity.Instance.Resolve<IStockPointTransfer>();
                    _stockTransfer.New();
                    BindToDomainModels();
                    OnDataBindingChanged();
                }
            }
        }
        #endregion

        #region Post
        public void Post(bool ignoreStock)
        {
            // Posting stops with the model's reason when CanPost refuses. Otherwise the user must
            // answer Yes to a confirmation whose default button is No.
            string reason = String.Empty;
            if (!_stockTransfer.CanPost(out reason))
            {
                WindowsHelper.ShowMessage(reason, MessageBoxIcon.Error);
                return;
            }
            if (System.Windows.Forms.MessageBox.Show(string.Format(AppContext.ResourceManager.GetString("Generic_AskForStckPosting"))
            , AppContext.WinFormDefaultMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            // Validation runs here only when ignoreStock is false; Save passes true because it has
            // already validated.
            if (!ignoreStock)
            {
                ValidationResults results = _stockTransfer.Validate(true, false);
                if (!WindowsHelper.AcknowledgeWarnings(results))
                    return;
            }

            // The model's Post fills both tables through out parameters, replacing the empty ones
            // created here.
            DataTable errorItems = new DataTable();
            DataTable nonInventoryItems = new DataTable();
            _stockTransfer.Post(true, out errorItems, out nonInventoryItems);

            // When errorItems has rows, they are shown in a summary window together with the
            // non-inventory lines and the document number; otherwise a success message is shown.
            // The summary region and its view are created on first use and reused for later posts.
            if (errorItems.Rows.Count > 0)
            {
                Form ginFrm;
                if (!RegionManager.Instance.ContainsRegion("InventoryPostSummary"))
                {
                    ginFrm = new Form();
                    ginFrm.StartPosition = FormStartPosition.CenterScreen;
                    RegionManager.Instance.RegisterRegion("InventoryPostSummary", ginFrm);
                    RegionManager.Instance.GetRegion("InventoryPostSummary").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
                }
                ViewPart presenter = GetControl<InventoryPostSummaryUI>(new ParameterOverride("errorItems",
                                                                                            errorItems),
                                                                        new ParameterOverride("nonInventoryItems",
                                                                                            nonInventoryItems),
                                                                        new ParameterOverride("docNumber", DocNo));
                if (!RegionManager.Instance.GetRegion("InventoryPostSummary").ContainsView("InventoryPostSummaryView"))
                    RegionManager.Instance.GetRegion("InventoryPostSummary").AddView(presenter, "InventoryPostSummaryView");
                RegionManager.Instance.GetRegion("InventoryPostSummary").ShowView("InventoryPostSummaryView");
            }
            else
            {
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("Generic_DocumentPostedSuccessfully"),
                    MessageBoxIcon.Information);
            }
            // The update is announced whether the summary or the success message was shown, as
            // long as New or Get has set _lastAction.
            if (_lastAction != null)
            {
             
                    OnStockPointTransferUpdated(this, new GlobalEventArgs(this.StockPointTransferId));
            }
        }
        #endregion

        #region RemoveItem
        public void RemoveItem()
        {
            // With no current grid row there is nothing to remove.
            if (STFItems.Current == null) return;

            // The current item of the binding source is a DataRowView over the STFItems table. Its
            // STFItemId, converted to a string with an empty fallback, identifies the line for the
            // model.
            string stfItemId = DBValueToCLRConverter.ToString(((DataRowView)STFItems.Current).Row["STFItemId"], "");
            _stockTransfer.RemoveItem(stfItemId);

        }
        #endregion

        #region RemoveAllItems
        public void RemoveAllItems()
        {
            // The model clears the lines without any confirmation here.
            _stockTransfer.RemoveAllItems();
        }
        #endregion

        #region SearchItem
        public void SearchItem()
        {
            int stockPointId = _stockTransfer.STFFromStockPoint.StockPointId;
            if (!_stockTransfer.STFFromStockPoint.HasValue)
            {
                WindowsHelper.ShowMessage("Source stock point is not specified. Cannot scan an item.", MessageBoxIcon.Error);
                return;
            }

            // The search presenter is created for the source stock point's id and loaded. It is
            // then hosted in a fixed-size dialog with no minimize or maximize button.
            DelayedSearchItemListPresenter presenter = new DelayedSearchItemListPresenter(stockPointId);
            presenter.Load();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "Select Item", true);
            
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;

            DialogResult resultDialog = frm.ShowDialog();
            // After the dialog closes, the control is detached from the form before the form and
            // then the presenter are disposed.
            WindowsHelper.UnloadControlFromForm(frm, presenter.UI);
            frm.Dispose();
            presenter.Dispose();
        }
        #endregion

        #region SaveEnabled
        public bool SaveEnabled
        {
            get
            {
                // Only a read-only document disables saving; new and editable documents can be
                // saved.
                if (_stockTransfer.IsReadOnly)
                    return false;
                else
                    return true;
            }
        }

        public bool PostEnabled
        {
            get
            {
                String reason = String.Empty;
                // The checks run in order: a document never saved cannot be posted, then the
                // model's CanPost must agree, then the user must be allowed to edit
                // StockPointTransferModel objects. The reason from CanPost is discarded here; Post
                // shows it.
                if (_stockTransfer.IsNew) return false;
                else if (!_stockTransfer.CanPost(out reason)) return false;
                else if (!AuthorizationRules.CanEditObject(typeof(StockPointTransferModel))) return false;
                else return true;
            }
        }

        public bool DocNumberingLookupEnabled
        {
            get
            {
                // The numbering scheme can be chosen only before the first save, which matches
                // DocNo showing the scheme until then.
                if (_stockTransfer.IsNew)
                    return true;
                else
                    return false;
            }
        }
        #endregion

        #region Overrides
        protected override void BindToDomainModels()
        {
            // The guard covers the time between unbinding and assigning a new model, because
            // unbinding sets the field to null.
            if (_stockTransfer == null)
                return;
            _stockTransfer.PropertyChanged += new PropertyChangedEventHandler(_StockPointTransfer_PropertyChanged);

            // Grid hints are stored as extended properties on the table and its columns, so they
            // travel with the STFItems table that the binding source exposes.
            Utilities.AddTableProperty(_stockTransfer.STFItems, ExtendedTableProperties.EditOnRequestOff, true);
            Utilities.AddTableProperty(_stockTransfer.STFItems, ExtendedTableProperties.FilterStyle, 'D');

            //Enabled(Editable) and Readonly columns in child grid
            foreach (DataColumn col in _stockTransfer.STFItems.Columns)
            {
                // Each column's read-only flag follows the model's CanEditColumn answer for that
                // column of STFItems.
                if (_stockTransfer.CanEditColumn("STFItems", col.ColumnName))
                    Utilities.AddColumnProperty(col, ExtendedTableProperties.ReadOnly, false);
                else
                    Utilities.AddColumnProperty(col, ExtendedTableProperties.ReadOnly, true);
            }
            // Id, category, inventory flag and sale factor columns are hidden; barcode, item name
            // and quantity are visible.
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
            Utilities.AddColumnProperty(_stockTransfer.STFItems.SaleFactorColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_stockTransfer.STFItems.STFDocIdColumn, ExtendedColumnProperties.Caption, "STF Doc Id");
            Utilities.AddColumnProperty(_stockTransfer.STFItems.ItemNameColumn, ExtendedColumnProperties.Caption, "Item Name");
            Utilities.AddColumnProperty(_stockTransfer.STFItems.QtyColumn, ExtendedColumnProperties.Caption, "Quantity");
            Utilities.AddColumnProperty(_stockTransfer.STFItems.BarcodeColumn, ExtendedColumnProperties.Caption, "Barcode");

            // Visible column widths are percentages that add up to 100: barcode 20, item name 60,
            // quantity 20.
            Utilities.AddColumnProperty(_stockTransfer.STFItems.BarcodeColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.ItemNameColumn, ExtendedColumnProperties.WidthInPercentage, 60);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.QtyColumn, ExtendedColumnProperties.WidthInPercentage, 20);

            // Quantities use the application's quantity number format and show a column total.
            Utilities.AddColumnProperty(_stockTransfer.STFItems.QtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(_stockTransfer.STFItems.QtyColumn, ExtendedColumnProperties.Sum, true);
            // The binding source is pointed at the table only after all column properties are set.
            _STFItems.DataSource = _stockTransfer.STFItems;
            // The current model is registered in the Unity container under a name, so components
            // resolving that name receive it. The externally controlled lifetime keeps the
            // container from owning its disposal, which UnbindFromDomainModels does. Each bind
            // registers the model again, replacing the earlier registration.
            Unity.Instance.RegisterInstance("CurrentSTFModelInstance", _stockTransfer, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_stockTransfer == null)
                return;
            // A new delegate for the same handler removes the existing subscription, because
            // delegates with the same target and method compare equal.
            _stockTransfer.PropertyChanged -= new PropertyChangedEventHandler(_StockPointTransfer_PropertyChanged);
            // The presentation owns the model and disposes it here, so a model passed to the
            // constructor must not be used elsewhere after unbinding.
            _stockTransfer.Dispose();
            _stockTransfer = null;
        }

        private void _StockPointTransfer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every model property change is forwarded under the same name. The two derived
            // properties are raised as well because they are computed from
            // CurrentDocNumberingScheme and Status. Names are compared in upper case, so
            // differences in casing still match.
            OnPropertyChanged(e.PropertyName);
            if (e.PropertyName.ToUpper() == "CURRENTDOCNUMBERINGSCHEME")
                OnPropertyChanged("DocNo");
            if (e.PropertyName.ToUpper() == "STATUS")
                OnPropertyChanged("StatusDisplay");
        }

        #endregion

        #region HandleEvents

        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // EventData is taken as the changed item's barcode, and the matching grid row becomes
            // current. Find returns -1 when no row has that barcode, which leaves the position
            // unchanged.
            string scannedItemCode = e.EventData.ToString();

            int rowNo = _STFItems.Find("Barcode", scannedItemCode);
            if (rowNo >= 0)
            {
                _STFItems.Position = rowNo;
            }
        }

        private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            // Each row chosen in the item selection window arrives here, and the outcome goes back
            // through the event arguments instead of an exception.
            PopulateItemEventArgs args = (PopulateItemEventArgs)e.EventData;

            try
            {
                string barCode = DBValueToCLRConverter.ToString(args.ItemRow["BarCode"], "");
                decimal qty;
                // The quantity comes from EntryQty when quantity is required and editable, and
                // from SaleFactor otherwise. With the settings from ShowItemSelectionUI, a row
                // with EntryQty 5 and SaleFactor 1 adds 5.
                if (_qtyRequired)
                    if (_allowQtyAccess)
                        qty = DBValueToCLRConverter.ToDecimal(args.ItemRow["EntryQty"], 0);
                    else
                        qty = DBValueToCLRConverter.ToDecimal(args.ItemRow["SaleFactor"], 0);
                else
                    qty = DBValueToCLRConverter.ToDecimal(args.ItemRow["SaleFactor"], 0);

                _stockTransfer.AddItem(barCode, qty,true);
                args.IsPopulationSuccessful = true;
            }
            catch (Exception ex)
            {
                // Any failure, including a stock check, marks the row as not populated and passes
                // the exception message back as the error reason.
                args.IsPopulationSuccessful = false;
                args.ErrorReason = ex.Message;
            }
        }


        /// <summary>
        /// Rows picked in the item search arrive here, using SaleFactor as the quantity.
        /// </summary>
        private void HandleSelectedSearchItemPopulating(object sender, GlobalEventArgs e)
        {
            try
            {
                string itemCode;
                decimal entryQty;

                PopulateSearchItemEventArgs args = (PopulateSearchItemEventArgs)e.EventData;
                itemCode = DBValueToCLRConverter.ToString(args.ItemRow["BarCode"], "");
                entryQty = DBValueToCLRConverter.ToDecimal(args.ItemRow["SaleFactor"], 0);
                try
                {
                    // The first attempt passes false as the third argument. An
                    // ItemInsufficientStockException then leads to the item's negative stock
                    // handling below.
                    _stockTransfer.AddItem(itemCode, entryQty,false);
                    args.IsPopulationSuccessful = true;
                }
                catch (ItemInsufficientStockException)
                {
                    // The handling mode is worked out only for inventory items; for other items it
                    // stays empty and nothing further happens. Items set to Policy take the
                    // NegativeStockCheckMode policy setting, and others use their own Warn, Stop
                    // or Ignore value. Any other value leaves the mode empty.
                    ItemInfo selectedItemInfo = ItemInfo.Get(itemCode);
                    string negativeStockCheckMode = string.Empty;
                    if(selectedItemInfo.IsInventoryItem)
                    {
                    if (selectedItemInfo.NegativeStockAlert == "Policy")
                    {
                        negativeStockCheckMode = VeldeBex.Security.Business.PolicySettingReader.Read("NegativeStockCheckMode").ToString();
                    }
                    else
                    {
                        if( selectedItemInfo.NegativeStockAlert == "Warn")
                            negativeStockCheckMode = "Warn";
                        if (selectedItemInfo.NegativeStockAlert == "Stop")
                            negativeStockCheckMode = "Stop";
                        if (selectedItemInfo.NegativeStockAlert == "Ignore")
                            negativeStockCheckMode = "Ignore";
                    }

                    // Warn asks the user, defaulting to No, and on Yes retries with true as the
                    // third argument. Stop only shows a blocking message. Ignore retries with true
                    // without asking.
                    if (negativeStockCheckMode == "Warn")
                    {
                        string warningText = string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"));
                        if (WindowsHelper.ShowMessage(warningText, MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            try
                            {
                                _stockTransfer.AddItem(itemCode, entryQty, true);
                            }
                            catch (Exception exp)
                            {
                                // Errors on the retry go through the WinFormUIPolicy exception
                                // policy and are rethrown only when it says so. A rethrown error
                                // reaches the outer handler, which applies the same policy again.
                                bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
                                if (rethrow) throw;
                            }
                        }
                    }
                    else if (negativeStockCheckMode == "Stop")
                    {
                        string warningText = string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock"));
                        WindowsHelper.ShowMessage(warningText, MessageBoxIcon.Exclamation);
                    }
                    else if (negativeStockCheckMode == "Ignore")
                    {
                        try
                        {
                            _stockTransfer.AddItem(itemCode, entryQty, true);
                        }
                        catch (Exception exp)
                        {
                            bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
                            if (rethrow) throw;
                        }
                    }
                }
    }
               
            }
            catch (Exception ex)
            {
                // Other failures, including a failed cast of EventData, go through the same
                // exception policy.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        #endregion
    }
}
