/*
 * Presents the discounts available for the whole bill ("B") or for one item as a bindable list,
 * tracks the highlighted discount, and applies it when the user selects it. The list is built the
 * first time List is read. After that, the binding source's CurrentChanged handler copies the
 * highlighted row's DiscountId into SelectedDiscountId, which Select reads. Select either applies
 * a fixed discount straight to the invoice, or, for a discount changeable at POS, shows the
 * DiscountUI view in the TaskPad region so the factor can be edited. Unless the item check stops
 * it, Select then raises POSDiscountSelected through the application event broker. The item serial
 * starts as the constructor argument and is replaced by each ItemSelectionChanged event.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;

using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
using NPOS.Types.Discount;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
	public class DiscountListPresentation : PresentationModelBase
	{
		private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
		/// <summary>
		/// Stays null until List is first read; that null check is what makes PrepareList run only
		/// once per instance, so later reads reuse the same table.
		/// </summary>
		private DiscountsDataTable _discountList;
        private BindingSource _discountListBindingSource;
        /// <summary>
        /// Null until CurrentChanged fires with a row, so Select must not run before the list has
        /// been bound and a row is current.
        /// </summary>
        private string _selectedDiscountId;
        /// <summary>
        /// Starts as the constructor's itemSerial and is overwritten by every ItemSelectionChanged
        /// event; Select uses whichever value is newest.
        /// </summary>
        private int _selectedItemSerial;
        /// <summary>
        /// "B" picks bill-level discounts; PrepareList treats any other value as item level, while
        /// Select checks for "I" explicitly.
        /// </summary>
        private string _applyAt;

        #region PUBLISHER SECTION
        //The EventHandler that any class can handle to receive 
        //POSDiscountSelected events
        public event System.EventHandler<GlobalEventArgs> POSDiscountSelected;
        #endregion Publisher Section

        #region Constructors
		/// <summary>
        /// Constructors
        /// 1. Init field objects
        /// 2. Register as Publisher of POSDiscountSelected Event
        /// 3. Register for subscribing to ItemSelection Event, so that this class receives serial number of the selected item from the sales item list
        /// 4. Bind fileds of the current presentation class with the Domain Model
		/// </summary>
		public DiscountListPresentation(string applyAt, int itemSerial)
		{
			_invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Discount";
			
            _applyAt =applyAt;
            _selectedItemSerial = itemSerial;
			
            _discountListBindingSource = new BindingSource();
			// Subscribed before any DataSource is set, so the handler is already attached when
			// PrepareList assigns the table and the binding source moves to its first row.
			_discountListBindingSource.CurrentChanged += new EventHandler(_discountListBindingSource_CurrentChanged);
			
            // The broker publishes through the public event of that name, so the string must match
            // the event declared above; both registrations are undone in OnDispose.
            ApplicationEventBroker.Instance.RegisterPublisher("POSDiscountSelected", this, "POSDiscountSelected");
			ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);

			BindToDomainModels();
		}
		#endregion Constructors

		/// <summary>
		/// Undoes the constructor's broker registrations so events are no longer routed to or from
		/// a disposed instance.
		/// </summary>
		protected override void OnDispose()
		{
			ApplicationEventBroker.Instance.UnregisterPublisher("POSDiscountSelected", this, "POSDiscountSelected");
			ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            UnbindFromDomainModels();
			base.OnDispose();
		}

		public BindingSource List
		{
			get
			{
                // Lazy load: only the first read fills the table and raises OnDataBindingChanged
                // so bound controls pick up the new source.
                if (_discountList == null)
                {
                    PrepareList();
                    this.OnDataBindingChanged();
                }

                return _discountListBindingSource;
			}
		}

        public string SelectedDiscountId
        {
            get { return _selectedDiscountId; }
        }

        /// <summary>
        /// This method is executed whenever the user selects a discount from the list, using the "Select" button.
        /// </summary>
        public void Select()
        {
            DiscountInfo info = null;
            info = DiscountInfo.Get(this.SelectedDiscountId);

            // For item-level discounts, checks the discount against the selected line first;
            // rows[0] assumes a bill line with that serial exists.
            if (_applyAt == "I")
            {
                // DataTable filter syntax; with serial 3 the filter is "SerialNo = 3".
                POSBillItem[] rows = (POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);

                bool isApplicable = DiscountInfo.IsDiscountApplicableToItem(rows[0].ItemInfo, info);
                if (!isApplicable)
                {
                    WindowsHelper.ShowMessage("This discount is not applicable for the item selected. Please select some other discount.", System.Windows.Forms.MessageBoxIcon.Stop);
                    return;
                }
            }

            // Changeable discounts are not applied here; the DiscountUI view is shown instead.
            // Unity matches the two overrides to constructor parameters by name, and the view is
            // created only if the TaskPad region does not already hold one under the key
            // "DiscountUI".
            if (info.IsChangeableAtPOS)
            {
                if (!RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("DiscountUI"))
                {
                    ParameterOverride applyAtOverride = new ParameterOverride("applyAt", _applyAt);
                    ParameterOverride itemSerialOverride = new ParameterOverride("itemSerial", _selectedItemSerial);
                    ViewPart v = Unity.Instance.Resolve<DiscountUI>(applyAtOverride, itemSerialOverride);

                    RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(v, "DiscountUI");
                }

                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("DiscountUI");
                
            }
            
            // Fixed discounts are applied at once with the factor from DiscountInfo, at item level
            // with the current serial or at bill level, and only when the lookup has a value.
            if (!info.IsChangeableAtPOS)
            {
                if (_applyAt == "I")
                {
                    info = DiscountInfo.Get(this.SelectedDiscountId);
                    if (info.HasValue)
                        _invoice.DiscountItem(this.SelectedDiscountId, _selectedItemSerial, info.Factor);
                }
                
                if (_applyAt == "B")
                {
                    info = DiscountInfo.Get(this.SelectedDiscountId);
                    if (info.HasValue)
                    {
                        _invoice.DiscountInvoice(this.SelectedDiscountId, info.Factor);
                    }
                }
            }
                       
            // Raised after any invoice change; DiscountPresentation subscribes to this broker
            // event and loads the discount's details from the id passed here.
            OnPOSDiscountSelected(this, new GlobalEventArgs(this.SelectedDiscountId));
        }

        /// <summary>
        /// Always false, so bound list controls stay read-only.
        /// </summary>
        public bool DiscountListEditingAllowed
        {
            get { return false; }
        }

        public bool DiscountNoteVisible
        {
            get 
            {
                // The note shows only for bill-level discounts on a terminal in training mode.
                return (_terminal.POSMode == NPOS.Types.Terminal.POSMode.TRAINING && _applyAt == "B");
            }
        }
        #region Bind To/UnBind From Domain Object Models

        protected override void BindToDomainModels()
        {
            
        }

        protected override void UnbindFromDomainModels()
        {
        }
        #endregion Bind To/UnBind From Domain Object Models

        #region EventHanlders
        private void _discountListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty; there is no row to read then.
            if (_discountListBindingSource.Current == null) return;
            DataRow row = ((DataRowView)_discountListBindingSource.Current).Row;

            // Reads the DiscountId cell of the highlighted row; OnPropertyChanged then tells bound
            // controls that SelectedDiscountId changed.
            _selectedDiscountId = DBValueToCLRConverter.ToString(row["DiscountId"], "");
            
            OnPropertyChanged("SelectedDiscountId");
        }

        #endregion EventHanlders

        #region Helper Methods
        /// <summary>
        /// Sets the Discount DataTable object to the BindingSource object to display the list in a data-bound control
        /// </summary>
        private void PrepareList()
        {
            // The invoice supplies which discounts are offered; this class only chooses bill or
            // item level.
            if (_applyAt == "B") _discountList = _invoice.GetAvailableBillDiscounts();
            else _discountList = _invoice.GetAvailableItemDiscounts();

            // Extended table properties set how the list grid is drawn: no current-row pointer,
            // list mode, 25-pixel rows.
            Utilities.AddTableProperty(_discountList, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(_discountList, ExtendedTableProperties.GridLines, "N");
            Utilities.AddTableProperty(_discountList, ExtendedTableProperties.ListMode, true);
            Utilities.AddTableProperty(_discountList, ExtendedTableProperties.RowHeight, 25);
            
            // The id is kept in the table for CurrentChanged to read but hidden from view; the
            // three visible columns take 50, 30 and 20 percent, adding up to the full width.
            Utilities.AddColumnProperty(_discountList.DiscountIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_discountList.DiscountNameColumn, ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(_discountList.BasisDisplayColumn, ExtendedColumnProperties.Caption, "Basis");
            Utilities.AddColumnProperty(_discountList.FactorColumn, ExtendedColumnProperties.Caption, "Factor");

            Utilities.AddColumnProperty(_discountList.DiscountNameColumn, ExtendedColumnProperties.WidthInPercentage, 50);
            Utilities.AddColumnProperty(_discountList.BasisDisplayColumn, ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(_discountList.FactorColumn, ExtendedColumnProperties.WidthInPercentage, 20);

            Utilities.AddTableProperty(_discountList, ExtendedTableProperties.FilterStyle, 'D');

            // Assigning the table here is what lets the CurrentChanged handler start reporting
            // selections.
            _discountListBindingSource.DataSource = _discountList;
        }

        #endregion Helper Methods
        
        #region Member Functions to mark events published by this class
        
        private void OnPOSDiscountSelected(object sender, GlobalEventArgs e)
        {
            // Raises only when a handler is attached; the null check avoids a
            // NullReferenceException when nobody listens.
            if (POSDiscountSelected != null)
                POSDiscountSelected(sender, e);
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// int.Parse throws FormatException if the event data's text is not an integer.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // Item has been selected
            _selectedItemSerial = int.Parse(e.EventData.ToString());
        }

        #endregion EventHanlders
	}
}
