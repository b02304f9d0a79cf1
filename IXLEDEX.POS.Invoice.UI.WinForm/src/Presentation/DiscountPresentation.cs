/*
 * Holds the discount shown in a POS discount view, for either the whole bill ("B") or one bill
 * item ("I"), as chosen by the applyAt code given at construction. The constructor resolves the
 * invoice from the Unity container, registers two published and two subscribed events with the
 * application event broker, and fills the discount fields from the invoice through
 * BindToDomainModels. When a discount is selected (POSDiscountSelected) or a different item is
 * selected (ItemSelectionChanged), the fields are updated and DataBindingChanged is raised so
 * bound views refresh. AddDiscount and ClearDiscount write to the invoice and announce the change
 * through POSDiscountChanged or POSDiscountCleared, and OnDispose undoes every broker
 * registration.
 */
#region Using directives
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
#endregion
#region Refactoring Change
using System;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
#endregion
namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class DiscountPresentation : PresentationModelBase
    {

        #region Event and Delegate
        /// <summary>
        /// Raised by AddDiscount with the discount id as event data; the constructor publishes it
        /// through the broker under the same name.
        /// </summary>
        public event EventHandler<GlobalEventArgs> POSDiscountChanged;
        private void OnPOSDiscountChanged(object sender, GlobalEventArgs e)
        {
            if (POSDiscountChanged != null)
                POSDiscountChanged(sender, e);
        }

        /// <summary>
        /// Raised by ClearDiscount with EventArgs.Empty wrapped as event data, after
        /// DataBindingChanged has already been raised.
        /// </summary>
        public event EventHandler<GlobalEventArgs> POSDiscountCleared;
        private void OnPOSDiscountCleared(object sender, GlobalEventArgs e)
        {
            if (POSDiscountCleared != null)
                POSDiscountCleared(sender, e);
        }
        #endregion

        #region Data member

        /// <summary>
        /// Level code set once at construction: "B" makes binding and clearing work on the bill
        /// discount, and "I" makes them work on the item whose serial is in _itemSerial; any other
        /// value makes both touch nothing in the invoice.
        /// </summary>
        private string _applyAt;
        private int _itemSerial;

        private string _discountId;
        private string _discountName;
        private string _basis;
        private string _basisDisplay;
        private decimal _factor;

        private bool _isChangeableAtPOS;

        IXLEDEX.POS.Invoice.Business.IInvoice _invoice = null;
        IXLEDEX.POS.Task.Business.ITask _task = null;
        IXLEDEX.POS.Terminal.Business.ICurrentTerminal _terminal = null;

        private Int32 _selectedItemSerial;
        /// <summary>
        /// Last id received through POSDiscountSelected, kept even when no discount with that id is
        /// found.
        /// </summary>
        private string _selectedDiscountId;
        #endregion

        #region Constructor/Dispose
        /// <summary>
        /// BindToDomainModels runs last because it reads the invoice resolved above and raises
        /// DataBindingChanged for the fields it fills.
        /// </summary>
        public DiscountPresentation(string applyAt, int itemSerial)
        {
            _applyAt = applyAt;
            _itemSerial = itemSerial;
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            this.DisplayName = "Discount";

            //Register and publish events
            ApplicationEventBroker.Instance.RegisterPublisher("POSDiscountChanged", this, "POSDiscountChanged");
            ApplicationEventBroker.Instance.RegisterPublisher("POSDiscountCleared", this, "POSDiscountCleared");

            //Register and subscribe events
            ApplicationEventBroker.Instance.RegisterSubscriber("POSDiscountSelected", this.HandlePOSDiscountSelected);
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", this.HandleItemSelectionChanged);
            BindToDomainModels();
        }

        /// <summary>
        /// Unregisters with the same names, owner and handlers that the constructor used, before
        /// the base disposal runs.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterSubscriber("POSDiscountSelected", this.HandlePOSDiscountSelected);
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", this.HandleItemSelectionChanged);

            ApplicationEventBroker.Instance.UnregisterPublisher("POSDiscountChanged", this, "POSDiscountChanged");
            ApplicationEventBroker.Instance.UnregisterPublisher("POSDiscountCleared", this, "POSDiscountCleared");

            UnbindFromDomainModels();

            base.OnDispose();
        }
        #endregion
        #region Properties
        public string Id
        {
            get
            {
                return _discountId;
            }
        }


        public string Name
        {
            get
            {
                return _discountName;
            }
        }


        public string Basis
        {
            get
            {
                return _basis;
            }
        }


        public string BasisDisplay
        {
            get
            {
                return _basisDisplay;
            }
        }

        /// <summary>
        /// The only writable discount field; AddDiscount sends whatever value it holds at call
        /// time, so an edited factor replaces the one copied from the invoice or from the selected
        /// discount.
        /// </summary>
        public decimal Factor
        {
            get { return _factor; }
            set { _factor = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Uses the applyAt argument, not the level given at construction: "B" discounts the whole
        /// invoice and "I" discounts the item with itemSerial, both with the current _discountId
        /// and _factor. POSDiscountChanged is raised in every case, including an unrecognised code
        /// that changed nothing.
        /// </summary>
        public void AddDiscount(string applyAt, int itemSerial)
        {
            if (applyAt == "B")
            {
                _invoice.DiscountInvoice(_discountId, _factor);
            }
            else if (applyAt == "I")
            {
                _invoice.DiscountItem(_discountId, itemSerial, _factor);
            }

            OnPOSDiscountChanged(this, new GlobalEventArgs(this._discountId));
        }


        /// <summary>
        /// The overrides pass this model's level and item serial to the DiscountList constructor
        /// parameters named applyAt and itemSerial. When the TaskPad region already holds a view
        /// named DiscountList, the newly resolved part is neither added nor shown.
        /// </summary>
        public void ShowDiscountList()
        {
            ParameterOverride applyAt = new ParameterOverride("applyAt", _applyAt);
            ParameterOverride itemSerial = new ParameterOverride("itemSerial", _itemSerial);

            ViewPart discountListPart = VeldeBex.Unity.Instance.Resolve<DiscountList>(applyAt, itemSerial);

            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountList"))
            {
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(discountListPart, "DiscountList");
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountList");
            }
        }

        /// <summary>
        /// Clears by the level and serial fixed at construction; fields such as _discountId and
        /// _factor keep their values, yet DataBindingChanged and then POSDiscountCleared are still
        /// raised.
        /// </summary>
        public void ClearDiscount()
        {

            if (_applyAt == "I")
                _invoice.ClearItemLevelDiscount(_itemSerial);

            if (_applyAt == "B")
                _invoice.ClearBillLevelDiscount();


            OnDataBindingChanged();

            OnPOSDiscountCleared(this, new GlobalEventArgs(EventArgs.Empty));

        }


        /// <summary>
        /// Comes from the invoice discount, the item's DiscountInfo, or the selected DiscountInfo,
        /// whichever set the fields last.
        /// </summary>
        public bool AllowEditingDiscount
        {
            get { return _isChangeableAtPOS; }
        }

        public bool DiscountClearOptionEnabled
        {
            get
            {
                // This returns false when no bill item has this serial.
                POSBillItemCollection.POSBillItem[] items = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _itemSerial);

                if (items.Length == 0)
                    return false;

                // True only when the first item with that serial carries a discount id; for
                // example, with _itemSerial 3 the filter is "SerialNo = 3". The check reads bill
                // items whatever the level code is.
                return !items[0].IsIDiscountIdNull();

            }
        }
        #endregion

        /// <summary>
        /// For "B", every field comes from the invoice's bill discount. For "I", the first bill
        /// item matching _itemSerial supplies the id, name, basis and factor, and DiscountInfo is
        /// looked up by that id only for the changeable flag; BasisDisplay receives the raw basis
        /// text.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_applyAt == "B")
            {

                _discountId = _invoice.InvoiceDiscount.DiscountId;
                _discountName = _invoice.InvoiceDiscount.DiscountDesc;
                _basis = _invoice.InvoiceDiscount.Basis;
                _basisDisplay = _invoice.InvoiceDiscount.BasisDisplay;
                _factor = _invoice.InvoiceDiscount.Factor;
                _isChangeableAtPOS = _invoice.InvoiceDiscount.IsChangeableAtPOS;
            }
            else if (_applyAt == "I")
            {
                POSBillItemCollection.POSBillItem[] items = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _itemSerial);

                // Returning here skips OnDataBindingChanged, so no refresh is raised and the
                // fields keep their earlier values.
                if (items.Length == 0)
                    return;

                // An item without a discount also leaves the fields unchanged, but the refresh at
                // the end still runs.
                if (!items[0].IsIDiscountIdNull())
                {
                    DiscountInfo discountInfo = null;
                    discountInfo = DiscountInfo.Get(items[0].IDiscountId);

                    _discountId = items[0].IDiscountId;
                    _discountName = items[0].IDiscountDesc;
                    _basis = items[0].IDiscountBasis;
                    _basisDisplay = items[0].IDiscountBasis;
                    _isChangeableAtPOS = discountInfo.IsChangeableAtPOS;

                    this.Factor = items[0].IDiscountFactor;
                }
            }
            OnDataBindingChanged();
        }

        protected override void UnbindFromDomainModels()
        {
        }

        /// <summary>
        /// The event data must be the item serial as integer text, because int.Parse throws on
        /// anything else.
        /// </summary>
        void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            this._selectedItemSerial = int.Parse(e.EventData.ToString());

            POSBillItemCollection.POSBillItem[] items = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);

            // An unknown serial returns without raising DataBindingChanged.
            if (items.Length == 0)
                return;

            // On selection change, Factor holds the item's discount factor when it has one. The item's
            // serial is kept in _selectedItemSerial but _itemSerial, used by add and clear, stays
            // unchanged.
            if (!items[0].IsIDiscountIdNull())
                _factor = items[0].IDiscountFactor;
            OnDataBindingChanged();

        }

        /// <summary>
        /// Looks up the selected id; when DiscountInfo reports no value, the fields keep their
        /// earlier contents but DataBindingChanged is still raised.
        /// </summary>
        void HandlePOSDiscountSelected(object sender, GlobalEventArgs e)
        {
            DiscountInfo discountInfo = null;

            this._selectedDiscountId = e.EventData.ToString();

            discountInfo = DiscountInfo.Get(_selectedDiscountId);

            if (discountInfo.HasValue)
            {
                _discountId = discountInfo.DiscountId;
                _discountName = discountInfo.DiscountDesc;
                _basisDisplay = discountInfo.BasisDisplay;
                _factor = discountInfo.Factor;
                _isChangeableAtPOS = discountInfo.IsChangeableAtPOS;

            }

            OnDataBindingChanged();

        }
    }
}
