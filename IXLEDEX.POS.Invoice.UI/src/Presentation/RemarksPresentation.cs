/*
 * Holds one remarks string for either the whole bill (applyAt "B") or a single item identified by
 * serial number (applyAt "I"). The constructor resolves the invoice from the Unity container,
 * loads the current remarks, and subscribes to the event broker so item mode follows the selected
 * item. AddRemarks writes the text back to the invoice and raises ItemRemarksAdded.
 */
using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
	using System;
	using System.Data;

	using Microsoft.Practices.Unity;

	using VeldeBex;
	using VeldeBex.Core;
	using VeldeBex.EventBroker;
	using VeldeBex.Windows.Forms;

	using SharedTypes = NPOS.Types;
	using IXLEDEX.POS.Invoice.Business;
	using IXLEDEX.POS.Task.Business;
	using IXLEDEX.POS.Terminal.Business;
	using BusinessEntities = IXLEDEX.POS.Task.Business;
	
	public class RemarksPresentation : PresentationModelBase
	{
		#region public events
		public event EventHandler<GlobalEventArgs> ItemRemarksAdded;
		#endregion

		#region protected functions 
		private void OnItemRemarksAdded(object sender, GlobalEventArgs e)
		{ 
			if(ItemRemarksAdded != null)
				ItemRemarksAdded(sender, e);
		}
		#endregion

        #region Constructor
		/// <summary>
		/// Services are resolved before BindToDomainModels runs, because it reads _invoice; the
		/// broker registrations made here are undone in OnDispose.
		/// </summary>
		public RemarksPresentation(string applyAt, int itemSerial)
		{
			_applyAt = applyAt;
			_itemSerial = itemSerial;
			_invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
			_task = VeldeBex.Unity.Instance.Resolve<ITask>();
			_terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

			this.DisplayName = "Remarks";

            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.RegisterPublisher("ItemRemarksAdded", this, "ItemRemarksAdded");

			BindToDomainModels();
		}
        #endregion

        protected override void OnDispose()
		{
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemRemarksAdded", this, "ItemRemarksAdded");

			UnbindFromDomainModels();
			base.OnDispose();
		}
	
		#region Properties
		public string Remarks
		{
			get{ return _remarks; }
			set{ _remarks = value; }
		}
		#endregion
	
		#region Public functions
		public void AddRemarks()
		{
			if(_applyAt == "B")
			{
				_invoice.AddInvoiceDetail(_remarks);
			}
			else if(_applyAt == "I")
			{
				_invoice.AddItemComment(_itemSerial, _remarks);
			}

			OnItemRemarksAdded(this, new GlobalEventArgs(EventArgs.Empty));
		}
        #endregion

		#region overridden function
		protected override void BindToDomainModels()
		{
			if(_applyAt == "B")
			{
				_remarks = _invoice.Remarks;  
			}
			else if(_applyAt == "I")
			{
				// Looks up the item row by SerialNo; if no row matches, the remarks stay null.
				POSBillItem[] _items = (POSBillItem[]) _invoice.POSBillItems.Select("SerialNo = " + _itemSerial);

				if(_items.Length == 0)
					return;

				_remarks = _items[0].Remarks;   
			}
		}

		protected override void UnbindFromDomainModels()
		{
		}
		#endregion

        #region Event Broker Event handlers
		void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
		{
			// Event data must be an integer serial, or int.Parse throws. The selected serial is
			// stored even in bill mode, but only item mode switches to it, and only when a
			// matching row exists; otherwise the previous item and remarks are kept.
			_selectedItemSerial = int.Parse(e.EventData.ToString());
			if (_applyAt != "I")
				return;
            POSBillItem[] _items = (POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);

            if (_items.Length == 0)
				return;

            _remarks = _items[0].Remarks;
			_itemSerial = _selectedItemSerial;
			// Tells bound views to refresh with the newly loaded remarks.
			base.OnDataBindingChanged();
		}
        #endregion

		#region Class member Varibles
		private string _applyAt;
		private int _itemSerial;
		private string _remarks;
		private IInvoice _invoice;
		private ITask _task;
		private ICurrentTerminal _terminal;
		private int _selectedItemSerial;
		#endregion
	}
}
