/*
 * Presentation model for one stock audit count. It wraps the count's domain object, configures how
 * its items table shows in a grid, and exposes it through a BindingSource. The constructor
 * registers event-broker topics, binds to the domain object, and creates the modal window regions
 * for the item-scan and item-selection dialogs. Items picked in the selection dialog arrive
 * through SelectedItemPopulating and are added to the count. A barcode from ItemSelectionChanged
 * moves the grid cursor to that row. OnDispose reverses the setup, and unbinding disposes the
 * domain object, so nothing that reads it may run afterwards.
 */
using System;
using System.Text;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.StockAudit;
using IXLEDEX.StockAudit.Business;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;
using Common.Types.ItemScan;
using Common.Types.ItemSelection;
using System.Data;
using Common.ItemScan.UI.WinForm;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    public class AuditCountItemPresentation : PresentationModelBase
    {
        /// <summary>
        /// Raised by Save after every save and by Post after a confirmed close; the constructor
        /// registers it with the event broker under the same topic name.
        /// </summary>
        public event EventHandler<GlobalEventArgs> AuditCountClosed;

        /// <summary>
        /// Replaced by a fresh resolved instance on SaveAndNew and set to null by
        /// UnbindFromDomainModels.
        /// </summary>
        private NPOS.Types.StockAudit.IStockAuditCount _stockAuditCount;
        /// <summary>
        /// Created once and kept for the life of this object; BindToDomainModels repoints its
        /// DataSource at each new items table, so the view's binding survives a domain-object swap.
        /// </summary>
        private System.Windows.Forms.BindingSource _AuditCountItems;
        private string _barCode;
        private string _itemName;
        private Form ItemScan;
        private decimal _qty;
        private string _mode;
        private bool _isCodeValid;
        private bool _IsClosed;
        private Form ItemSelection;
                /// <summary>
                /// These flags are set by ShowItemSelectionUI and read later in
                /// HandleSelectedItemPopulating. Until that method runs they are all false, so
                /// quantities come from SaleFactor.
                /// </summary>
                private bool _qtyRequired;
        private bool _rateRequired;
        private bool _allowQtyAccess;
        private bool _allowRateAccess;
        private bool _populateAllAtOnce;
        private bool _isAdvanceSearchApplicable;
        /// <summary>
        /// True only when this instance registered the region itself, so OnDispose unregisters only
        /// regions it created.
        /// </summary>
        private bool _ownsItemScanRegion;
        private bool _ownsItemSelectionRegion;
        private void OnAuditCountClosed(object sender, GlobalEventArgs e)
        {
            if (AuditCountClosed != null)
                AuditCountClosed(sender, e);
        }

        /// <summary>
        /// Null until Get records a Fetch; Post raises AuditCountClosed only when it is non-null,
        /// and Save swaps instances only when it holds SaveAndNew.
        /// </summary>
        private UserAction _lastAction = null;


        #region Constructors

        /// <summary>
        /// Order matters: broker registration, then binding (which no-ops on a null count), then
        /// the dialog regions.
        /// </summary>
        public AuditCountItemPresentation(NPOS.Types.StockAudit.IStockAuditCount stockAuditCount)
        {
            #region AuditCount

            _stockAuditCount = stockAuditCount;
            this.DisplayName = "AuditCount Items";

            #endregion

            #region Items
            _AuditCountItems = new BindingSource();
            #endregion Items

            #region MODE

            _isCodeValid = false;
            _mode = "A";

            #endregion

            ApplicationEventBroker.Instance.RegisterPublisher("AuditCountClosed", this, "AuditCountClosed");
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", new EventHandler<GlobalEventArgs>(HandleSelectedItemPopulating));

            BindToDomainModels();

            //For ItemScannerUI
            ItemScan = new Form();
            ItemScan.StartPosition = FormStartPosition.CenterScreen;
            // If another presenter already registered this region, the existing one is reused and
            // the Form created here is never registered.
            if (!RegionManager.Instance.ContainsRegion("ItemScan"))
            {
                RegionManager.Instance.RegisterRegion("ItemScan", ItemScan);
                _ownsItemScanRegion = true;
                // The window-modal behaviour makes views shown in this region open as a modal
                // window.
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





        #endregion

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditCountClosed", this, "AuditCountClosed");
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", new EventHandler<GlobalEventArgs>(HandleSelectedItemPopulating));

            //Release Views and Remove Regions
            if (RegionManager.Instance.GetRegion("ItemSelection").ContainsView("ItemSelection"))
                RegionManager.Instance.GetRegion("ItemSelection").RemoveView("ItemSelection");
            // The selection view is removed whenever present, but the region itself is
            // unregistered only if this instance created it.
            if (_ownsItemSelectionRegion)
                RegionManager.Instance.UnregisterRegion("ItemSelection");
            if (_ownsItemScanRegion)
                RegionManager.Instance.UnregisterRegion("ItemScan");



            // This disposes and nulls the domain object, so Id, AuditJournal and similar
            // pass-through properties fail after dispose.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Properties

        /// <summary>
        /// This and the following read-only properties pass straight through to the domain object.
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

        #region Items
        public BindingSource AuditCountItems
        {
            get { return _AuditCountItems; }

        }
        #endregion Items

        /// <summary>
        /// Purely local state, separate from CycleClosed, which reads the domain object. Setting it
        /// marks this model dirty and notifies bindings.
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

        /// <summary>
        /// Get whether cyclecount is closed or nor
        /// </summary>
        public bool CycleClosed
        {
            // Comes from the domain object, unlike Closed.
            get { return _stockAuditCount.IsClosed; }
        }


        #endregion

        #region IsDirty

        /// <summary>
        /// The getter reports only the domain object's dirty state. The setter writes the base
        /// value, which this getter never reads.
        /// </summary>
        public override bool IsDirty
        {
            get { return _stockAuditCount.IsDirty; }
            protected set
            {
                base.IsDirty = value;
            }
        }

        #endregion IsDirty

        #region Methods

        /// <summary>
        /// Resolves a scanner presentation model and hands it to the ItemScannerUI constructor as
        /// "pmodel", then shows that view in the ItemScan region.
        /// </summary>
        public void ShowItemScanUI()
        {

            StockAuditCountItemScannerPresentation pModel;
            pModel = Unity.Instance.Resolve<StockAuditCountItemScannerPresentation>();
            ViewPart bView = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<ItemScannerUI>(Unity.Instance, new ParameterOverride("pmodel", pModel));
            RegionManager.Instance.GetRegion("ItemScan").AddView(bView, "ItemScan");
            RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScan");
        }

        /// <summary>
        /// The flags are kept in fields because HandleSelectedItemPopulating uses _qtyRequired and
        /// _allowQtyAccess to choose the quantity source.
        /// </summary>
        public void ShowItemSelectionUI()
        {
            //For ItemSelectionUI
            _qtyRequired = true;
            _rateRequired = false;
            _allowQtyAccess = true;
            _allowRateAccess = false;
            _populateAllAtOnce = false;
            _isAdvanceSearchApplicable = true;

            ViewPart bView = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<Common.ItemSelection.UI.WinForm.ItemSelectionUI>(Unity.Instance,
                new ParameterOverride("populateAllAtOnce", _populateAllAtOnce),
                new ParameterOverride("qtyRequired", _qtyRequired),
                new ParameterOverride("rateRequired", _rateRequired),
                new ParameterOverride("allowQtyAccess", _allowQtyAccess),
                new ParameterOverride("allowRateAccess", _allowRateAccess),
                new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable));
            RegionManager.Instance.GetRegion("ItemSelection").AddView(bView, "ItemSelectionView");
            RegionManager.Instance.GetRegion("ItemSelection").ShowView("ItemSelectionView");
        }




        /// <summary>
        /// Records a Fetch so Post will later notify subscribers. A read-only count is still
        /// loaded, with the reason shown to the user.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Fetch, null);
            _stockAuditCount.Get(criteria);
            if(_stockAuditCount.IsReadOnly)
                VeldeBex.Windows.Forms.WindowsHelper.ShowReadOnlyInstanceMessage(_stockAuditCount.ReadOnlyReason);
            OnDataBindingChanged();
        }
        public void Save()
        {


            _stockAuditCount.Save();
            // Captured before a SaveAndNew swap, so the event carries the Id of the count actually
            // saved rather than the new instance's.
            int savedId = Id;

            //propup the save success message to the user
            VeldeBex.Windows.Forms.WindowsHelper.ShowSaveSuccessful();


            if (_lastAction != null)
            {
                //prepare for a new instance of the audit count
                if (_lastAction.Action == UserActions.SaveAndNew)
                {
                    // Unbinding disposes the saved count. Rebinding reapplies the grid settings to
                    // the new items table and re-registers the named Unity instance.
                    UnbindFromDomainModels();

                    _stockAuditCount = Unity.Instance.Resolve<NPOS.Types.StockAudit.IStockAuditCount>();
                    BindToDomainModels();
                    OnDataBindingChanged();
                }
            }


            // Raised after every save with the Id of the count that was just saved, also on
            // SaveAndNew.
            OnAuditCountClosed(this, new GlobalEventArgs(savedId));
        }


        /// <summary>
        /// The confirmation defaults to the second button (No), so pressing Enter does not close
        /// the count.
        /// </summary>
        public void Post()
        {

            if (MessageBox.Show(string.Format(AppContext.ResourceManager.GetString("AuditCountItem_AskForStckPosting")),
                AppContext.WinFormDefaultMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Closing happens on Yes even when nothing was fetched; only the notification
                // depends on _lastAction.
                _stockAuditCount.Close();

                // Subscribers are notified only when the count was closed on Yes and a count was
                // loaded.
                if (_lastAction != null)
                {
                    OnAuditCountClosed(this, new GlobalEventArgs(Id));
                }
            }
        }

        /// <summary>
        /// Current is a DataRowView because the BindingSource is bound to the items DataTable. A
        /// null AuditCountItemId becomes an empty string before being passed to RemoveItem.
        /// </summary>
        public void RemoveItem()
        {
            if (AuditCountItems.Current == null)
                return;

            string strid = DBValueToCLRConverter.ToString(((DataRowView)AuditCountItems.Current).Row["AuditCountItemId"], "");
            _stockAuditCount.RemoveItem(strid);
        }

        

        /// <summary>
        /// Unlike the Closed setter, this writes the field directly, so no dirty mark or Closed
        /// change notification is raised.
        /// </summary>
        public void UpdateCycleCountStatus(bool close)
        {
            _IsClosed = close;
            _stockAuditCount.UpdateCountStatus(close);
        }

        #endregion

        #region UI PROPERTIES

        /// <summary>
        /// Either edit or create permission enables saving unless the count is read-only. With
        /// neither permission the result is false.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                //In User are in Edit Mode
                bool returnValue = false;
                if (VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(StockAuditCountModel)))
                {
                    return !_stockAuditCount.IsReadOnly;
                }
                else if (VeldeBex.Security.AuthorizationRules.CanCreateObject(typeof(StockAuditCountModel)))
                {
                    return !_stockAuditCount.IsReadOnly;
                }

                return returnValue;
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
        /// Simply the negation of the local Closed flag.
        /// </summary>
        public bool CycleCloseEnabled
        {
            //operation close/unclose
            get 
            {
                if (Closed)
                    return false;
                else
                    return true;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The extended properties set here drive the grid's look: descriptive columns become
        /// read-only, id columns are hidden, and PhyQty gets a caption and a total.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_stockAuditCount == null)
                return;

            ((IBusinessObject)_stockAuditCount).PropertyChanged +=
                new System.ComponentModel.PropertyChangedEventHandler(
                    _stockAuditCountItem_PropertyChanged);

            #region Set Table & Column Properties

            #region Table Properties

            VeldeBex.Utilities.AddTableProperty(_stockAuditCount.AuditCountItems, VeldeBex.ExtendedTableProperties.FilterStyle, 'D');
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.ItemNameColumn, VeldeBex.ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.BarcodeColumn, VeldeBex.ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.DivisionColumn, VeldeBex.ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.SectionColumn, VeldeBex.ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.DepartmentColumn, VeldeBex.ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddTableProperty(_stockAuditCount.AuditCountItems, VeldeBex.ExtendedTableProperties.ListMode, false);

            #endregion Table Properties

            #region Column Properties

            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.AuditCountIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.AuditCountItemIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.BarcodeColumn, VeldeBex.ExtendedColumnProperties.Visible, true);

            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.ItemIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.ItemNameColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.PhyQtyColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.DivisionColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.DepartmentColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.SectionColumn, VeldeBex.ExtendedColumnProperties.Visible, true);


            //Width
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.PhyQtyColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.ItemNameColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);

            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.DivisionColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.SectionColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.DepartmentColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            // The six width percentages add up to 100: 20 + 20 + 20 + 20 + 10 + 10.
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.BarcodeColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            //Caption
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.PhyQtyColumn, VeldeBex.ExtendedColumnProperties.Caption, "Quantity");
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.ItemNameColumn, VeldeBex.ExtendedColumnProperties.Caption, "Item Name");

            //division, section and deparment
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.DivisionColumn, VeldeBex.ExtendedColumnProperties.Caption, "Division");
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.SectionColumn, VeldeBex.ExtendedColumnProperties.Caption, "Section");
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.DepartmentColumn, VeldeBex.ExtendedColumnProperties.Caption, "Department");

            //ApplicationTotalSummaryType
            VeldeBex.Utilities.AddColumnProperty(_stockAuditCount.AuditCountItems.PhyQtyColumn, VeldeBex.ExtendedColumnProperties.Sum, true);
            #endregion Coumn Properties

            #endregion

            #region  Grid
            //----gridview
            _AuditCountItems.DataSource = _stockAuditCount.AuditCountItems;

            #endregion Grid

            // Other components can resolve the current count by this name. With an externally
            // controlled lifetime the container does not dispose it; UnbindFromDomainModels does.
            Unity.Instance.RegisterInstance<IStockAuditCount>("CurrentAuditCountItemModelInstance",
                _stockAuditCount, new ExternallyControlledLifetimeManager());
        }



        /// <summary>
        /// The handler is detached before disposal. Nulling the field makes repeated unbind calls,
        /// and any later bind, do nothing.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_stockAuditCount == null)
                return;

            ((IBusinessObject)_stockAuditCount).PropertyChanged -=
                new System.ComponentModel.PropertyChangedEventHandler(
                    _stockAuditCountItem_PropertyChanged);

            ((IDisposable)_stockAuditCount).Dispose();
            _stockAuditCount = null;
        }

        /// <summary>
        /// Every domain property change is re-raised under the same name. An IsClosed change,
        /// matched case-insensitively, also makes bindings re-read SaveEnabled and PostEnabled.
        /// </summary>
        void _stockAuditCountItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);

            if (e.PropertyName.ToUpper()=="ISCLOSED")
            {
                OnPropertyChanged("SaveEnabled");
                OnPropertyChanged("PostEnabled");
            }
        }

        /// <summary>
        /// EventData holds a barcode. Find returns -1 when no row has it, and the cursor then stays
        /// where it was; a match at row 3 moves Position to 3.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {

            string code = e.EventData.ToString();



            int pos = _AuditCountItems.Find("BarCode", code);

            if (pos >= 0)
            {
                _AuditCountItems.Position = pos;
            }
        }

        /// <summary>
        /// With the flags from ShowItemSelectionUI (quantity required and editable), the quantity
        /// is EntryQty; otherwise it is SaleFactor. A null value gives 0.
        /// </summary>
        void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            string code;
            // The cast runs outside the try, so wrong event data throws to the broker instead of
            // being reported through arg.
            PopulateItemEventArgs arg = (PopulateItemEventArgs)e.EventData;
            try
            {

                code = DBValueToCLRConverter.ToString(arg.ItemRow["BarCode"], "");
                decimal qty;
                if (_qtyRequired)
                {
                    if(_allowQtyAccess)
                        qty = DBValueToCLRConverter.ToDecimal(arg.ItemRow["EntryQty"], (decimal)0);
                    else
                        qty = DBValueToCLRConverter.ToDecimal(arg.ItemRow["SaleFactor"], (decimal)0);
                }
                else
                    qty = DBValueToCLRConverter.ToDecimal(arg.ItemRow["SaleFactor"], (decimal)0);


                _stockAuditCount.AddItem(code, qty);

                arg.IsPopulationSuccessful = true;
            }
            catch (Exception ex)
            {
                // Failures from reading the row or from AddItem are reported back to the selection
                // dialog rather than thrown.
                arg.IsPopulationSuccessful = false;
                arg.ErrorReason = ex.Message;
            }
        }

        #endregion




    }
}
