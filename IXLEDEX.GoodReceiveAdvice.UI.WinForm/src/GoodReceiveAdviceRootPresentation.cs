/*
 * Shows one good receive advice. Header values are read straight from the business model, while
 * its packet, value and item tables are exposed through three BindingSources whose columns are
 * tagged read-only with captions, widths, visibility and sum flags. Selecting a packet filters the
 * item source down to that packet's rows. New and Get load the model and raise a binding change.
 * ReceiveInFull confirms with the user, creates a goods receipt through the model, optionally
 * posts it to stock, and then publishes the advice id on the "GoodReceiveAdviceUpdated" topic. A
 * modal "InventoryPostSummary" region is registered at construction to show posting errors, and it
 * is torn down on disposal.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using NPOS.Types.GoodReceiveAdvice;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Inventory.UI.WinForm;
using NPOS.Types.GoodReceive;
using Microsoft.Practices.Unity;

namespace IXLEDEX.GoodReceiveAdvice.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation-model for displaying and editing details of a
    /// good receive advice.
    /// </summary>
    public class GoodReceiveAdviceRootPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Fields

        /// <summary>
        /// Registered with the broker as the publisher of the topic of the same name. It is raised
        /// through OnGoodReceiveAdviceUpdated with the advice Id as event data.
        /// </summary>
        public event EventHandler<GlobalEventArgs> GoodReceiveAdviceUpdated;

        /// <summary>
        /// Source of the header values and of the three tables. It is disposed and set to null on
        /// unbind, and the header getters dereference it, so they must not be read after disposal.
        /// </summary>
        private IGoodReceiveAdviceBusinessModel _adviceModel;
        private BindingSource _advicePacket;
        private BindingSource _adviceValue;
        private BindingSource _adviceItem;
        /// <summary>
        /// Key of the current packet row, with 0 passed to the converter as the default. It drives
        /// the item filter.
        /// </summary>
        private int _selectedPacketId;
        /// <summary>
        /// Host form for the modal summary region, centred on screen.
        /// </summary>
        private System.Windows.Forms.Form _inventoryPostSummaryView;

        /// <summary>
        /// Set by New and Get. ReceiveInFull publishes an update only when this is non-null, that
        /// is, after one of them has run.
        /// </summary>
        private UserAction _lastAction = null;

        #endregion

        #region Public Constructors

        public GoodReceiveAdviceRootPresentation(IGoodReceiveAdviceBusinessModel adviceModel)
            : base()
        {
            _adviceModel = adviceModel;
            DisplayName = "Good Receive Advice";

            _advicePacket = new BindingSource();
            _adviceValue = new BindingSource();
            _adviceItem = new BindingSource();

            _advicePacket.CurrentChanged += _advicePacket_CurrentChanged;

            // Runs after the three binding sources exist, because it assigns their data sources.
            BindToDomainModels();

            // Exposes this instance's GoodReceiveAdviceUpdated event to the broker under the
            // matching topic name.
            ApplicationEventBroker.Instance.RegisterPublisher("GoodReceiveAdviceUpdated",this, "GoodReceiveAdviceUpdated");

            _inventoryPostSummaryView = new Form();
            _inventoryPostSummaryView.StartPosition = FormStartPosition.CenterScreen;

            // The region is given a modal-window behaviour, so a view shown in it blocks until
            // closed.
            RegionManager.Instance.RegisterRegion("InventoryPostSummary", _inventoryPostSummaryView);
            RegionManager.Instance.GetRegion("InventoryPostSummary")
                .AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();

            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReceiveAdviceUpdated", this, "GoodReceiveAdviceUpdated");

            // The summary view exists only if a failed post added it, so removal is guarded before
            // the region is unregistered.
            if (RegionManager.Instance.GetRegion("InventoryPostSummary")
                           .ContainsView("InventoryPostSummaryView"))
                RegionManager.Instance.GetRegion("InventoryPostSummary")
                        .RemoveView("InventoryPostSummaryView");

            RegionManager.Instance.UnregisterRegion("InventoryPostSummary");

            base.OnDispose();
        }

        #endregion

        #region Public Properties

        public string Id
        {
            get
            {
                return _adviceModel.ID;
            }
        }

        public string DocNumber
        {
            get
            {
                return _adviceModel.DocNumber;
            }
        }

        public DateTime DocDate
        {
            get
            {
                return _adviceModel.DocDate;
            }
        }

        public string SenderName
        {
            get
            {
                return _adviceModel.SenderName;
            }
        }

        public string Status
        {
            get
            {
                return _adviceModel.Status;
            }
        }

        public int TransitDays
        {
            get
            {
                return _adviceModel.TransitDays;
            }
        }

        public DateTime DueDate
        {
            get
            {
                return _adviceModel.DueDate;
            }
        }

        public Decimal NetAmount
        {
            get
            {
                return _adviceModel.NetAmount;
            }
        }

        public int NoOfPackets
        {
            get
            {
                return _adviceModel.PacketCount;
            }
        }

        public String Remarks
        {
            get
            {
                return _adviceModel.Remarks;
            }
        }

        public BindingSource PacketStructure
        {
            get
            {
                return _advicePacket;
            }
        }

        public BindingSource ValueStructure
        {
            get
            {
                return _adviceValue;
            }
        }

        public BindingSource ItemStructure
        {
            get
            {
                return _adviceItem;
            }
        }

        public int SelectedPacketId
        {
            get
            {
                return _selectedPacketId;
            }
        }

        /// <summary>
        /// The getter reports the model's dirty flag. The setter writes to the base state instead.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _adviceModel.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }

        #endregion

        #region Public Methods

        public void New()
        {
            // New records a New action so that a later ReceiveInFull publishes its update.
            _lastAction = new UserAction(UserActions.New, null);

            _adviceModel.New();

            // Tells bound views to refresh after the model has loaded or reset its data.
            OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            //Get the action for mounrting view
            _lastAction = new UserAction(UserActions.EditView, null);

            _adviceModel.Get(criteria);

            OnDataBindingChanged();
        }

        public void ReceiveInFull()
        {
            DataTable errorItems, nonInventoryItems;

            // The No button is the default, so pressing Enter cancels receiving.
            if (MessageBox.Show(string.Format(AppContext.ResourceManager.GetString("Generic_AskForReceivingAllPendingPackets")),
                            AppContext.WinFormDefaultMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;

            errorItems = new DataTable();
            nonInventoryItems = new DataTable();

            IGoodReceive newGRC;
            bool saveSuccess = false;
            bool postSuccess = false;

            // The model reports success and hands back the created receipt through the out
            // parameter.
            saveSuccess = _adviceModel.ReceiveInFull(out newGRC);

            // A missing receipt or a failed save stops the method here, without posting and
            // without publishing an update.
            if (newGRC == null)
                return;

            if (!saveSuccess)
                return;

            // Document number and date are shown in the prompt that asks whether to post stock.
            string docDetails = newGRC.DocNo + ", " + newGRC.DocDate;

            if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("GRCAdvice_GRCSavedAndAskForStockPosting"),
                                    docDetails),
                                    MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // If posting fails, the out tables hold the error rows and non-inventory rows that
                // the summary view lists.
                postSuccess = _adviceModel.PostGRC(newGRC, out errorItems, out nonInventoryItems);

                if (!postSuccess)
                {
                    // The container builds the summary view, passing the two tables and the
                    // document number as named constructor arguments.
                    var page = Unity.Instance.Resolve<InventoryPostSummaryUI>(new Microsoft.Practices.Unity.ParameterOverride("errorItems", errorItems),
                                                                                new Microsoft.Practices.Unity.ParameterOverride("nonInventoryItems", nonInventoryItems),
                                                                                new Microsoft.Practices.Unity.ParameterOverride("docNumber", newGRC.DocNo));

                    RegionManager.Instance.GetRegion("InventoryPostSummary")
                    .AddView(page, "InventoryPostSummaryView");

                    RegionManager.Instance.GetRegion("InventoryPostSummary")
                        .ShowView("InventoryPostSummaryView");
                }
                else
                {
                    WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("Generic_DocumentPostedSuccessfully"), MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                // When the user declines posting, the receipt object is released here.
                newGRC.Dispose();
                newGRC = null;
            }

            // Reached only after a successful save, whether posting was declined, failed or
            // succeeded. The list presentation reacts by re-fetching this advice's row.
            if (_lastAction != null)
            {
                OnGoodReceiveAdviceUpdated(this, new GlobalEventArgs(Id));
            }
        }
        #endregion

        #region Public Properties

        public bool AdvicePacketListEditingAllowed
        {
            get
            {
                return false;
            }
        }

        public bool AdviceValueListEditingAllowed
        {
            get
            {
                return false;
            }
        }

        public bool ReceiveEnabled
        {
            get
            {
                // Uses an exact string comparison. Any other status, including null, leaves
                // receiving enabled.
                if (_adviceModel.Status == "Total Received")
                    return false;
                else
                    return true;
            }
        }

        #endregion

        #region Protected Methods

        protected override void BindToDomainModels()
        {
            // The model supplies the tables decorated below, so there is nothing to bind when it
            // is null.
            if (_adviceModel == null) return;

            // Forwarding model changes lets the header properties refresh under the same names.
            _adviceModel.PropertyChanged += _adviceModel_PropertyChanged;

            // All three tables are marked read-only, and only the item and packet tables get the
            // 'D' filter style.
            _adviceModel.AdviceValue.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _adviceModel.AdvicePackets.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _adviceModel.AdviceItems.AddTableProperty(ExtendedTableProperties.ReadOnly, true);

            _adviceModel.AdviceItems.AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
            _adviceModel.AdvicePackets.AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');

            // Each binding source wraps the matching model table. The item source's Filter is
            // later narrowed by packet selection.
            _advicePacket.DataSource = _adviceModel.AdvicePackets;
            _adviceValue.DataSource = _adviceModel.AdviceValue;
            _adviceItem.DataSource = _adviceModel.AdviceItems;

            // Hides the key, total flag and ordering columns from the value grid and gives
            // particulars 70 percent of the width.
            _adviceModel.AdviceValue.GRCAdviceIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _adviceModel.AdviceValue.IsTotalColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _adviceModel.AdviceValue.DisplayOrderColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _adviceModel.AdviceValue.ParticularsColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 70);

            // Hides the key columns of the packets and items. The item remarks column is hidden
            // too, even though it is also given a caption and width below.
            _adviceModel.AdvicePackets.GRCAdviceIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _adviceModel.AdvicePackets.GRCAdvicePacketIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _adviceModel.AdviceItems.GRCAdviceIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _adviceModel.AdviceItems.GRCAdviceItemIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _adviceModel.AdviceItems.GRCAdvicePacketIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _adviceModel.AdviceItems.LRemarksColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _adviceModel.AdviceItems.BarCodeColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Barcode");
            _adviceModel.AdviceItems.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Name");
            _adviceModel.AdviceItems.ReceiveQtyColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Receive");
            _adviceModel.AdviceItems.SendQtyColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Send");
            _adviceModel.AdviceItems.LRemarksColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Remarks");
            _adviceModel.AdviceItems.DamageQtyColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Damage");
            _adviceModel.AdviceItems.AdviceRateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Rate");
            _adviceModel.AdviceItems.AdviceAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Amt.");
            _adviceModel.AdviceItems.AdviceChgAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Charge Amt.");
            _adviceModel.AdviceItems.AdviceTaxAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Tax Amt.");
            _adviceModel.AdviceItems.AdviceEffAmtColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Effective Amt.");
            _adviceModel.AdviceItems.DivisionColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Division");
            _adviceModel.AdviceItems.SectionColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Section");
            _adviceModel.AdviceItems.DepartmentColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Department");
            _adviceModel.AdviceItems.ArticleColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Article");

            // Item column widths add up to 185 percent, or 175 percent across the visible columns
            // once the hidden remarks column is excluded.
            _adviceModel.AdviceItems.BarCodeColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _adviceModel.AdviceItems.ItemNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _adviceModel.AdviceItems.ReceiveQtyColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _adviceModel.AdviceItems.SendQtyColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _adviceModel.AdviceItems.LRemarksColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _adviceModel.AdviceItems.DamageQtyColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _adviceModel.AdviceItems.AdviceRateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _adviceModel.AdviceItems.AdviceAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _adviceModel.AdviceItems.AdviceChgAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _adviceModel.AdviceItems.AdviceTaxAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _adviceModel.AdviceItems.AdviceEffAmtColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _adviceModel.AdviceItems.DivisionColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _adviceModel.AdviceItems.SectionColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _adviceModel.AdviceItems.DepartmentColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _adviceModel.AdviceItems.ArticleColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);

            // Quantity and amount columns get totals. The rate column is deliberately not summed.
            _adviceModel.AdviceItems.SendQtyColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _adviceModel.AdviceItems.ReceiveQtyColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _adviceModel.AdviceItems.DamageQtyColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _adviceModel.AdviceItems.AdviceAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _adviceModel.AdviceItems.AdviceChgAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _adviceModel.AdviceItems.AdviceEffAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);
            _adviceModel.AdviceItems.AdviceTaxAmtColumn.AddColumnProperty(ExtendedColumnProperties.Sum, true);

            _adviceModel.AdvicePackets.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Packet Number");
            _adviceModel.AdvicePackets.PacketDocNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Document No.");
            _adviceModel.AdvicePackets.StatusDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Status");
            
        }

        protected override void UnbindFromDomainModels()
        {
            if (_adviceModel == null) return;

            // Detach the handler before disposing the model so that no change event reaches this
            // presentation afterwards.
            _adviceModel.PropertyChanged -= _adviceModel_PropertyChanged;

            _adviceModel.Dispose();
            _adviceModel = null;
        }

        void _adviceModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        void _advicePacket_CurrentChanged(object sender, EventArgs e)
        {
            if (_advicePacket.Current != null)
            {
                DataRow row = ((DataRowView)_advicePacket.Current).Row;
                _selectedPacketId = DBValueToCLRConverter.ToInt(row["GRCAdvicePacketId"], 0);
                // The numeric key needs no quotes in the filter. For example, packet id 7 gives
                // "GRCAdvicePacketId=7", which shows only that packet's items.
                _adviceItem.Filter = "GRCAdvicePacketId=" + _selectedPacketId;
            }
        }

        private void OnGoodReceiveAdviceUpdated(object sender, GlobalEventArgs e)
        {
            // The event is raised only when a handler is attached, such as the broker's
            // registration made in the constructor.
            if(GoodReceiveAdviceUpdated!=null)
                GoodReceiveAdviceUpdated(sender, e);
        }
        #endregion
    }
}
