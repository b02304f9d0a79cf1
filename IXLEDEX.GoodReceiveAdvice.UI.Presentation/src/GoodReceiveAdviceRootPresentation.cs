/*
 * Drives a read-only screen for a good receive advice and the action that turns the whole advice
 * into a saved, and optionally posted, goods receipt. The constructor builds three binding sources
 * over the model's packet, value and item tables, formats their columns and registers this
 * instance as publisher of an update event. It also registers a private modal region for the
 * posting summary. Moving to another packet filters the item list to that packet's items.
 * ReceiveInFull runs checks, confirmation and a scheme/stock-point dialog before saving, then
 * offers posting. Disposal unbinds and disposes the model and removes the region.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using NPOS.Types.GoodReceiveAdvice;
using IXLEDEX.Inventory.UI;
using VeldeBex.Windows.Forms;
using IXLEDEX.GoodReceiveAdvice.UI.Presenter;
using NPOS.Types.GoodReceive;
using IXLEDEX.GoodReceiveAdvice.UI.WindowsUI;

namespace IXLEDEX.GoodReceiveAdvice.UI.Presentation
{
    public class GoodReceiveAdviceRootPresentation : PresentationModelBase
    {
        #region Member Variables

        /// <summary>
        /// Owned by this object: UnbindFromDomainModels disposes it and sets it to null, so the
        /// read-through properties below must not be used after disposal.
        /// </summary>
        IGoodReceiveAdviceBusinessModel _adviceModel = null;

        BindingSource _advicePacket;
        BindingSource _adviceValue;
        BindingSource _adviceItem;
        /// <summary>
        /// Updated only when the packet source has a current row; when Current becomes null it
        /// keeps the last packet's id.
        /// </summary>
        string _selectedPacketId;
        Form _inventoryPostSummaryView = null;
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so every instance gets a distinct
        /// region name, as the constructor requires.
        /// </summary>
        string _inventoryPostSummaryRegion = "InventoryPostSummary" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Kept across ReceiveInFull calls together with _docScheme and _stockPoint, so the
        /// selection dialog opens with the previous choice.
        /// </summary>
        int _stockPointId = 0;

        #endregion

        #region Events

        public event EventHandler<GlobalEventArgs> GoodReceiveAdviceUpdated;
        /// <summary>
        /// Raises the public event that the broker registration in the constructor exposes under
        /// the same name; with no subscribers nothing happens.
        /// </summary>
        private void OnGoodReceiveAdviceUpdated(object sender, GlobalEventArgs e)
        {
            if (GoodReceiveAdviceUpdated != null)
                GoodReceiveAdviceUpdated(sender, e);
        }


        #endregion

        #region Constructor

        public GoodReceiveAdviceRootPresentation(IGoodReceiveAdviceBusinessModel adviceModel)
        {
            _adviceModel = adviceModel;
            DisplayName = "Good Receive Advice";

            _advicePacket = new BindingSource();
            _adviceValue = new BindingSource();
            _adviceItem = new BindingSource();
            // All three sources exist before this hook and before binding, because the handler
            // writes _adviceItem.Filter as soon as the packet source gets data.
            _advicePacket.CurrentChanged += new EventHandler(_advicePacket_CurrentChanged);

            // Calls the override below from the constructor, so the model tables are already bound
            // and formatted when the view first reads these sources.
            BindToDomainModels();

            // OnDispose unregisters with exactly the same name, object and event, so both calls
            // must change together.
            ApplicationEventBroker.Instance.RegisterPublisher("GoodReceiveAdviceUpdated", this, "GoodReceiveAdviceUpdated");

            // A hidden host form for the posting summary region; the modal behavior added next
            // makes a view shown there block the screen until closed.
            _inventoryPostSummaryView = new Form();
            _inventoryPostSummaryView.StartPosition = FormStartPosition.CenterScreen;
            // The region name is global to RegionManager, so each instance of this screen
            // registers its own name.
            RegionManager.Instance.RegisterRegion(_inventoryPostSummaryRegion, _inventoryPostSummaryView);
            RegionManager.Instance.GetRegion(_inventoryPostSummaryRegion).AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
        }

        #endregion

        #region PresentationModelBase Members

        /// <summary>
        /// Order matters: the model is unbound and disposed first, then the publisher registration,
        /// the summary view and its region are removed before the base cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();

            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReceiveAdviceUpdated", this, "GoodReceiveAdviceUpdated");

            // The summary view is only added after a failed posting, so it is removed only when
            // present.
            if (RegionManager.Instance.GetRegion(_inventoryPostSummaryRegion).ContainsView("InventoryPostSummaryView"))
                RegionManager.Instance.GetRegion(_inventoryPostSummaryRegion).RemoveView("InventoryPostSummaryView");
            RegionManager.Instance.UnregisterRegion(_inventoryPostSummaryRegion);

            base.OnDispose();
        }

        #endregion

        #region Public Methods & Properties

        /// <summary>
        /// Header values read straight from the model with no caching, so they follow whatever New
        /// or Get last loaded.
        /// </summary>
        public string Id
        {
            get { return _adviceModel.ID; }
        }

        public string DocNumber
        {
            get { return _adviceModel.DocNumber; }
        }

        public DateTime DocDate
        {
            get { return _adviceModel.DocDate; }
        }

        public string SenderName
        {
            get { return _adviceModel.SenderName; }
        }

        public string Status
        {
            get { return _adviceModel.Status; }
        }

        public int TransitDays
        {
            get { return _adviceModel.TransitDays; }
        }

        public DateTime DueDate
        {
            get { return _adviceModel.DueDate; }
        }

        public decimal NetAmount
        {
            get { return _adviceModel.NetAmount; }
        }

        /// <summary>
        /// Exposed under a different name from the model's PacketCount.
        /// </summary>
        public int NoOfPackets
        {
            get { return _adviceModel.PacketCount; }
        }

        public string Remarks
        {
            get { return _adviceModel.Remarks; }
        }

        /// <summary>
        /// The view binds to these sources; the item source is filtered by the packet source's
        /// current row.
        /// </summary>
        public BindingSource PacketStructure
        {
            get { return _advicePacket; }
        }

        public BindingSource ValueStructure
        {
            get { return _adviceValue; }
        }

        public BindingSource ItemStructure
        {
            get { return _adviceItem; }
        }

        public string SelectedPacketId
        {
            get { return _selectedPacketId; }
        }

        #endregion

        #region ISavableEditableComponent Members

        /// <summary>
        /// Set by New and Get; ReceiveInFull only checks it for null before raising the update
        /// event.
        /// </summary>
        UserAction _lastAction = null;

        /// <summary>
        /// Reads come from the model, while the setter writes only the base value, so setting it
        /// does not change what the getter returns.
        /// </summary>
        public override bool IsDirty
        {
            get { return _adviceModel.IsDirty; }
            protected set
            {
                base.IsDirty = value;
            }
        }

        /// <summary>
        /// OnDataBindingChanged runs after the model reloads so listeners rebind to the new data.
        /// </summary>
        public void New()
        {
            _lastAction = new UserAction(UserActions.New, null);

            _adviceModel.New();
            OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Get, null);

            _adviceModel.Get(criteria);
            OnDataBindingChanged();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Remembered between calls and passed back into the selection dialog as its starting
        /// values.
        /// </summary>
        string _docScheme = string.Empty;
        string _stockPoint = string.Empty;

        /// <summary>
        /// The steps run in a fixed order: check that full receipt is allowed, ask for
        /// confirmation, pick scheme and stock point, save the goods receipt, then optionally post
        /// it. Any early exit skips the update event.
        /// </summary>
        public void ReceiveInFull()
        {
            string msg = string.Empty;
            // The model supplies the reason text through msg when full reconciliation is refused.
            if (!_adviceModel.IsFullReconcillationAllowed(out msg))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error);
                return;
            }

            // Button2 makes "No" the default, so pressing Enter declines.
            if (MessageBox.Show(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_AskForReceivingAllPendingPackets")),
                VeldeBex.AppContext.WinFormDefaultMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                == DialogResult.No)
                return;

            // Seeded with the last scheme and stock point so a repeated receive can reuse them.
            GRCParameterSelectionPresenter presenter = new GRCParameterSelectionPresenter(_docScheme, _stockPointId, _stockPoint);
            Form _parameters = VeldeBex.Windows.Forms.WindowsHelper.LoadControlInForm(presenter.UI, "GRC Document Scheme & Stockpoint selection", true);
            _parameters.MaximizeBox = false;
            _parameters.MinimizeBox = false;
            _parameters.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult rslt = _parameters.ShowDialog();

            // Read back whatever the dialog result, so a cancelled dialog still replaces the
            // stored values with what the presenter holds.
            _docScheme = presenter.DocScheme;
            _stockPointId = presenter.StockPointId;
            _stockPoint = presenter.StockPoint;

            // The control is taken off the form before the form is disposed, because disposing a
            // form also disposes the controls it still contains.
            VeldeBex.Windows.Forms.WindowsHelper.UnloadControlFromForm(_parameters, presenter.UI);
            _parameters.Dispose();

            // A cancelled dialog or an empty scheme or stock point stops the receive here, before
            // anything is saved.
            if (rslt == DialogResult.Cancel || string.IsNullOrEmpty(_docScheme) || string.IsNullOrEmpty(_stockPoint))
                return;

            // These empty tables are replaced by PostGRC's out parameters; they matter only when
            // posting is attempted.
            DataTable _errorItems = new DataTable();
            DataTable _nonInventoryItems = new DataTable();

            IGoodReceive _goodReceive;
            bool saved = false;
            bool posted = false;

            // Both a null receipt and a false save end the method before any posting prompt or
            // update event.
            saved = _adviceModel.ReceiveInFull(_stockPointId, _docScheme, out _goodReceive);
            if (_goodReceive == null) return;
            if (!saved) return;

            // Document number and date, with the date in its default string form, are inserted
            // into the resource message that asks whether to post.
            string docInfoForAskingPost = _goodReceive.DocNo + ", " + _goodReceive.DocDate;

            if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(
                string.Format(VeldeBex.AppContext.ResourceManager.GetString("GRCAdvice_GRCSavedAndAskForStockPosting"), docInfoForAskingPost),
                MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // On failure the model returns the items that could not be posted and the
                // non-inventory items, and these feed the summary view.
                posted = _adviceModel.PostGRC(_goodReceive, out _errorItems, out _nonInventoryItems);
                if (!posted)
                {
                    // The summary view is resolved from the Unity container, with its
                    // constructor's errorItems, nonInventoryItems and docNumber parameters
                    // supplied by name.
                    ViewPart v1 = VeldeBex.Unity.Instance.Resolve<InventoryPostSummaryUI>(new ParameterOverride("errorItems", _errorItems),
                       new ParameterOverride("nonInventoryItems", _nonInventoryItems), new ParameterOverride("docNumber", _goodReceive.DocNo));

                    // Added under the name that OnDispose looks for, then shown in the modal
                    // region registered in the constructor.
                    RegionManager.Instance.GetRegion(_inventoryPostSummaryRegion).AddView(v1, "InventoryPostSummaryView");
                    RegionManager.Instance.GetRegion(_inventoryPostSummaryRegion).ShowView("InventoryPostSummaryView");
                }
                else
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(
                        VeldeBex.AppContext.ResourceManager.GetString("Generic_DocumentPostedSuccessfully"), MessageBoxIcon.Information);
                }
            }
            else
            {
                // Declining to post only disposes the in-memory receipt object; the save above has
                // already happened.
                _goodReceive.Dispose();
                _goodReceive = null;
            }

            // Raised only if New or Get has run on this instance, and carries the advice id so
            // listeners can tell which advice changed.
            if (_lastAction != null)
            {
                //To notify modules who where interested in GoodReceiveAdvice, that Advice has been changed
                OnGoodReceiveAdviceUpdated(this, new GlobalEventArgs(Id));
            }
        }

        public bool CanReadPrice()
        {
            return _adviceModel.CanReadPrice;
        }

        //Always false, as we are not doing anything with PacketList Section
        public bool AdvicePacketListEditingAllowed
        {
            get { return false; }
        }

        //Always false, as we are not doing anything with AdviceValue section
        public bool AdviceValueListEditingAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// An exact, case-sensitive match on the model's status text; any other value, including
        /// null, keeps Receive enabled.
        /// </summary>
        public bool ReceiveEnabled
        {
            get
            {
                if (_adviceModel.Status == "Total Received")
                    return false;
                else
                    return true;
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Marks all three tables read-only and sets quick-search filtering on items and packets,
        /// then attaches the sources and sets each column's visibility, caption, width and totals.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_adviceModel == null) return;

            _adviceModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_adviceModel_PropertyChanged);

            VeldeBex.Utilities.AddTableProperty(_adviceModel.AdviceValue, VeldeBex.ExtendedTableProperties.ReadOnly, true);    //In advice no need to edit values
            VeldeBex.Utilities.AddTableProperty(_adviceModel.AdvicePackets, VeldeBex.ExtendedTableProperties.ReadOnly, true);    //In advice no need to edit packets
            VeldeBex.Utilities.AddTableProperty(_adviceModel.AdviceItems, VeldeBex.ExtendedTableProperties.ReadOnly, true);    //In advice no need to edit Items
            
            //Help the user with quick search
            VeldeBex.Utilities.AddTableProperty(_adviceModel.AdviceItems, VeldeBex.ExtendedTableProperties.FilterStyle, 'D');
            VeldeBex.Utilities.AddTableProperty(_adviceModel.AdvicePackets, VeldeBex.ExtendedTableProperties.FilterStyle, 'D');

            // Setting the packet source's data here is what first fires
            // _advicePacket_CurrentChanged and filters the items.
            _advicePacket.DataSource = _adviceModel.AdvicePackets;
            _adviceItem.DataSource = _adviceModel.AdviceItems;
            _adviceValue.DataSource = _adviceModel.AdviceValue;
            
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceValue.GRCAdviceIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceValue.IsTotalColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceValue.DisplayOrderColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceValue.ParticularsColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 70);

            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdvicePackets.GRCAdviceIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdvicePackets.GRCAdvicePacketIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);

            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.GRCAdviceIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.GRCAdviceItemIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.GRCAdvicePacketIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            // The remarks column is hidden here, yet it still receives a caption and width below.
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.LRemarksColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            // Price columns are shown only to users allowed to read prices
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceRateColumn, VeldeBex.ExtendedColumnProperties.Visible, _adviceModel.CanReadPrice);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceAmtColumn, VeldeBex.ExtendedColumnProperties.Visible, _adviceModel.CanReadPrice);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceChgAmtColumn, VeldeBex.ExtendedColumnProperties.Visible, _adviceModel.CanReadPrice);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceTaxAmtColumn, VeldeBex.ExtendedColumnProperties.Visible, _adviceModel.CanReadPrice);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceEffAmtColumn, VeldeBex.ExtendedColumnProperties.Visible, _adviceModel.CanReadPrice);

            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.BarCodeColumn, VeldeBex.ExtendedColumnProperties.Caption, "Barcode");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.ItemNameColumn, VeldeBex.ExtendedColumnProperties.Caption, "Name");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.ReceiveQtyColumn, VeldeBex.ExtendedColumnProperties.Caption, "Receive");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.SendQtyColumn, VeldeBex.ExtendedColumnProperties.Caption, "Send");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.LRemarksColumn, VeldeBex.ExtendedColumnProperties.Caption, "Remarks");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.DamageQtyColumn, VeldeBex.ExtendedColumnProperties.Caption, "Damage");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceRateColumn, VeldeBex.ExtendedColumnProperties.Caption, "Rate");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceAmtColumn, VeldeBex.ExtendedColumnProperties.Caption, "Amt.");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceChgAmtColumn, VeldeBex.ExtendedColumnProperties.Caption, "Charge Amt.");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceTaxAmtColumn, VeldeBex.ExtendedColumnProperties.Caption, "Tax Amt.");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceEffAmtColumn, VeldeBex.ExtendedColumnProperties.Caption, "Effective Amt."); 
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.DivisionColumn, VeldeBex.ExtendedColumnProperties.Caption, "Division");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.SectionColumn, VeldeBex.ExtendedColumnProperties.Caption, "Section");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.DepartmentColumn, VeldeBex.ExtendedColumnProperties.Caption, "Department");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.ArticleColumn, VeldeBex.ExtendedColumnProperties.Caption, "Article");

            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.BarCodeColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.ItemNameColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.ReceiveQtyColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.SendQtyColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.LRemarksColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.DamageQtyColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceRateColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceAmtColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceChgAmtColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceTaxAmtColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceEffAmtColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 15);
            
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.DivisionColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 15);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.SectionColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 15);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.DepartmentColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 15);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.ArticleColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 15);

            // Totals are turned on for the quantity and amount columns but not for the rate
            // column.
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.SendQtyColumn, VeldeBex.ExtendedColumnProperties.Sum, true);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.ReceiveQtyColumn, VeldeBex.ExtendedColumnProperties.Sum, true);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.DamageQtyColumn, VeldeBex.ExtendedColumnProperties.Sum, true);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceAmtColumn, VeldeBex.ExtendedColumnProperties.Sum, true);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceChgAmtColumn, VeldeBex.ExtendedColumnProperties.Sum, true);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceEffAmtColumn, VeldeBex.ExtendedColumnProperties.Sum, true);
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdviceItems.AdviceTaxAmtColumn, VeldeBex.ExtendedColumnProperties.Sum, true);

            // Captions for the visible packet columns; the packet id columns were hidden above.
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdvicePackets.PacketNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Packet Number");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdvicePackets.PacketDocNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Document No.");
            VeldeBex.Utilities.AddColumnProperty(_adviceModel.AdvicePackets.StatusDisplayColumn, VeldeBex.ExtendedColumnProperties.Caption, "Status");
        }

        /// <summary>
        /// After this the model is null, so further calls to this method or BindToDomainModels
        /// return at once.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_adviceModel == null) return;
            // Removing a newly created delegate works because delegate equality compares target
            // and method.
            _adviceModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_adviceModel_PropertyChanged);
            _adviceModel.Dispose();
            _adviceModel = null;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Forwards the model's property name unchanged to this object's listeners.
        /// </summary>
        void _adviceModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Restricts the item list to the selected packet; for example a packet id of P1 gives the
        /// filter GRCAdvicePacketId='P1'.
        /// </summary>
        void _advicePacket_CurrentChanged(object sender, EventArgs e)
        {

            // With no current row, both the filter and the stored packet id keep their previous
            // values.
            if (_advicePacket.Current != null)
            {
                DataRow dr = ((DataRowView)_advicePacket.Current).Row;
                // A database null converts to an empty string, which gives the filter
                // GRCAdvicePacketId='' and so matches only items with an empty packet id.
                _selectedPacketId = VeldeBex.DBValueToCLRConverter.ToString(dr["GRCAdvicePacketId"], "");
                _adviceItem.Filter = "GRCAdvicePacketId='" + _selectedPacketId  + "'";
            }
        }

        #endregion
    }
}
