/*
 * Holds one discount's details for an editing view, either the bill's discount or one invoice
 * item's, and applies it to or clears it from the invoice. The constructor's BindToDomainModels
 * loads the discount already on the invoice (bill level) or on the item with the given serial. A
 * later POSDiscountSelected broker event replaces those details with the discount picked from the
 * list. AddDiscount writes the current id and Factor to the invoice and raises POSDiscountChanged.
 * ClearDiscount removes the discount and raises POSDiscountCleared, and ShowDiscountList opens the
 * DiscountList view in the TaskPad region.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;

using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
using NPOS.Types.Discount;
using VeldeBex.Windows.Forms.Composite;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
	/// <summary>
	/// Summary description for DiscountPresentation.
	/// </summary>
	public class DiscountPresentation : PresentationModelBase
	{
        /// <summary>
        /// "B" for the bill's discount, "I" for an item's; BindToDomainModels, ClearDiscount and
        /// DiscountNoteVisible branch on it.
        /// </summary>
        private string _applyAt;
        /// <summary>
        /// Fixed at construction; BindToDomainModels, ClearDiscount, DiscountClearOptionEnabled and
        /// ShowDiscountList use this serial, not the one from ItemSelectionChanged.
        /// </summary>
        private int _itemSerial;
        private string _discountId;
        private string _discountName;
        private string _basis;
        private string _basisDisplay;
        /// <summary>
        /// Written directly by the bind methods and handlers; only the Factor setter raises a
        /// property change for it.
        /// </summary>
        private decimal _factor;
        private bool _isChangeableAtPOS;

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        
        /// <summary>
        /// Set by ItemSelectionChanged and read only inside that handler to find the line whose
        /// factor to load.
        /// </summary>
        private int _selectedItemSerial;
        /// <summary>
        /// Set only when a POSDiscountSelected event arrives.
        /// </summary>
        private string _selectedDiscountId;

        #region Constructors
        /// <summary>
        /// Constructors
        /// 1. Init field objects
        /// 2. Register as Publisher and Subscriber of discount events
        /// 3. Register as Subscriber of ItemSelection Event, so that this class receives serial number of the selected item from the sales item list
        /// 4. Bind fileds of the current presentation class with the Domain Model
        /// </summary>
        public DiscountPresentation(string applyAt, int itemSerial)
        {
            _applyAt = applyAt;
            _itemSerial = itemSerial;

            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            
            DisplayName = "Discount";

            // Event names must match the public events below; all four registrations are undone in
            // OnDispose.
            ApplicationEventBroker.Instance.RegisterPublisher("POSDiscountChanged", this, "POSDiscountChanged");
            ApplicationEventBroker.Instance.RegisterPublisher("POSDiscountCleared", this, "POSDiscountCleared");

			ApplicationEventBroker.Instance.RegisterSubscriber("POSDiscountSelected", HandlePOSDiscountSelected);
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            
            // Loads the invoice's current discount so the view opens showing it.
            BindToDomainModels();
        }
        #endregion Constructors
        
        #region Publisher Section
        public event System.EventHandler<GlobalEventArgs> POSDiscountChanged;
        private void OnPOSDiscountChanged(object sender, GlobalEventArgs e)
        {
            if (POSDiscountChanged != null)
                POSDiscountChanged(sender, e);
        }

        public event System.EventHandler<GlobalEventArgs> POSDiscountCleared;
        private void OnPOSDiscountCleared(object sender, GlobalEventArgs e)
        {
            if (POSDiscountCleared != null)
                POSDiscountCleared(sender, e);
        }
        #endregion Publisher Section

        #region StandardFunctions

        protected override void OnDispose()
        {
			ApplicationEventBroker.Instance.UnregisterSubscriber("POSDiscountSelected", HandlePOSDiscountSelected);
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);

            ApplicationEventBroker.Instance.UnregisterPublisher("POSDiscountChanged", this, "POSDiscountChanged");
            ApplicationEventBroker.Instance.UnregisterPublisher("POSDiscountCleared", this, "POSDiscountCleared");
            
            UnbindFromDomainModels();

            base.OnDispose();
        }
        #endregion StandardFunctions
        
        public string Id
        {
            get { return _discountId; }
        }

        public string Name
        {
            get { return _discountName; }
        }

        public string Basis
        {
            get { return _basis; }
        }

        public string BasisDisplay
        {
            get { return _basisDisplay; }
        }
        
        /// <summary>
        /// The only settable detail, so a bound editor can change the factor before AddDiscount;
        /// the setter raises PropertyChanged for it.
        /// </summary>
        public decimal Factor
        {
            get { return _factor; }
			set
			{
				this._factor = value;
				this.OnPropertyChanged("Factor");
			}
        }

        /// <summary>
        /// The arguments, not the constructor's fields, choose bill or item and which item; the id
        /// and factor come from the loaded details.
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

            OnPOSDiscountChanged(this, new GlobalEventArgs(_discountId));

        }

        /// <summary>
        /// Unity passes applyAt and itemSerial to DiscountList's constructor by parameter name; the
        /// view is added under the key "DiscountList" only if the region lacks one, then shown.
        /// </summary>
        public void ShowDiscountList()
        {
            ParameterOverride applyAtOverride = new ParameterOverride("applyAt", _applyAt);
            ParameterOverride itemSerialOverride = new ParameterOverride("itemSerial", _itemSerial);
            ViewPart v = Unity.Instance.Resolve<DiscountList>(applyAtOverride, itemSerialOverride);

            if (!VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("DiscountList"))
            {
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(v, "DiscountList");
            }

            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("DiscountList");
 
        }
        
        /// <summary>
        /// Clears at the level given by _applyAt, using the constructor's serial for items; the
        /// cleared event carries EventArgs.Empty as its data.
        /// </summary>
        public void ClearDiscount()
        {
            if (_applyAt == "I") _invoice.ClearItemLevelDiscount(_itemSerial);
            if (_applyAt == "B") _invoice.ClearBillLevelDiscount();

            OnDataBindingChanged();

            OnPOSDiscountCleared(this, new GlobalEventArgs(System.EventArgs.Empty));
        }

        /// <summary>
        /// Mirrors IsChangeableAtPOS of whichever discount was last loaded.
        /// </summary>
        public bool AllowEditingDiscount
        {
            get { return _isChangeableAtPOS; }
        }

        public bool DiscountClearOptionEnabled
        {
            get
            {
                // Uses the item serial from the constructor; with no matching line it returns false.
                POSBillItem[] rows = (POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _itemSerial);
                // True only when a line with that serial exists and carries an item discount id.
                if (rows.Length == 0 || rows[0].IsIDiscountIdNull())
                    return false;
                else
                    return true;
            }
        }

        public bool DiscountNoteVisible
        {
            get
            {
                return ( _terminal.POSMode == NPOS.Types.Terminal.POSMode.TRAINING  &&  _applyAt == "B");
            }
        }
        // Bind public fields of this class with the Domain Models
        protected override void BindToDomainModels()
        {
            // Bill level reads every detail from the invoice's own discount object.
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
                POSBillItem[] rows = (POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _itemSerial);

                // No line with that serial: returns before OnDataBindingChanged, leaving all
                // details at their defaults.
                if (rows.Length == 0) return;

                // An item with no discount leaves the fields untouched.
                if (!rows[0].IsIDiscountIdNull())
                {
                    DiscountInfo info = null;
                    // Id, name, basis and factor come from the bill line; the basis display text
                    // and the changeable flag come from the DiscountInfo lookup.
                    info = DiscountInfo.Get(rows[0].IDiscountId);
                    _discountId = rows[0].IDiscountId;
                    _discountName = rows[0].IDiscountDesc;
                    _basis = rows[0].IDiscountBasis;
                    _basisDisplay = info.BasisDisplay;
                    _isChangeableAtPOS = info.IsChangeableAtPOS;
                    Factor = rows[0].IDiscountFactor;
                }
            }

            OnDataBindingChanged();
        }
        // Clear binding between public fields of this class with the Domain Models
        protected override void UnbindFromDomainModels()
        {
        }

        #region Event Handlers

        /// <summary>
        /// For event data "3", the filter is "SerialNo = 3"; if no line matches, the factor is left
        /// as it was.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            _selectedItemSerial = int.Parse(e.EventData.ToString());

            POSBillItem[] rows = (POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);

            if (rows.Length == 0) return;

            // Loads the item's discount factor into Factor (0 when the item has no discount).
            Factor = rows[0].IDiscountFactor;

            OnDataBindingChanged();
        }

        private void HandlePOSDiscountSelected(object sender, GlobalEventArgs e)
        {
            DiscountInfo info = null;
            _selectedDiscountId = e.EventData.ToString();
            info = DiscountInfo.Get(_selectedDiscountId);
            // If the lookup has no value, the previous discount's details stay, but the binding
            // change is still raised.
            if (info.HasValue)
            {
                _discountId = info.DiscountId;
                _discountName = info.DiscountDesc;
                _basis = info.Basis;
                _basisDisplay = info.BasisDisplay;
                // Written to the field, not through Factor, so only the OnDataBindingChanged that
                // follows refreshes the view.
                _factor = info.Factor;
                _isChangeableAtPOS = info.IsChangeableAtPOS;
            }
            OnDataBindingChanged();
        }


        #endregion EventHanlders

	}

}
