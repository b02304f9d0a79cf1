/*
 * Edits the remark text of either the whole bill or one bill item of the current invoice. The
 * constructor loads the current text through BindToDomainModels. The view edits the Remarks
 * property, and AddRemarks writes it back as an invoice detail or an item comment. An
 * ItemSelectionChanged subscription keeps the item target and text in step with the cashier's
 * selection.
 */
using System;

using Microsoft.Practices.Unity;

using C1.Win.C1Command;

using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Config;
using VeldeBex.Data.DataObjects;
using VeldeBex.Interface;
using VeldeBex.EventBroker;
using VeldeBex.Core;

using NPOS.Types;
using IXLEDEX.Common;
using NPOS.DataFiles;
using IXLEDEX.Security;

using IXLEDEX.POS.Invoice.Presentation;
using IXLEDEX.POS.Invoice.Business;

using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Task.Presentation;

using IXLEDEX.POS.Terminal.Business;


namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
	public class RemarksPresentation : PresentationModelBase
	{
		/// <summary>
		/// "B" targets the invoice's remarks and "I" one item's remarks. With any other value,
		/// loading and AddRemarks both do nothing.
		/// </summary>
		private string _applyAt;
		/// <summary>
		/// The item whose remarks are loaded and written; it changes only when a selected serial
		/// matches an existing item.
		/// </summary>
		private int _itemSerial;
		private string _remarks;

		private IInvoice _invoice;
		private ITask _task;
		private ICurrentTerminal _terminal;

		/// <summary>
		/// Records every broadcast serial, even in bill mode or when no item matches.
		/// </summary>
		private int _selectedItemSerial;

		#region Constructor, Dispose, Properties

		public RemarksPresentation(string applyAt, int itemSerial)
		{
			_applyAt = applyAt;
			_itemSerial = itemSerial;

			_invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
			_task = VeldeBex.Unity.Instance.Resolve<ITask>();
			_terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

			DisplayName = "Remarks";

			ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));

			BindToDomainModels();
		}

		protected override void OnDispose()
		{
			ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));

			UnbindFromDomainModels();

			base.OnDispose();
		}

		public string Remarks
		{
			get	{ return _remarks; }
			set	{ _remarks = value; }
		}

		#endregion

		#region Public Methods
		
		/// <summary>
		/// Writes the current _remarks as they stand, without comparing them to the text that was
		/// loaded.
		/// </summary>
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
		}

		#endregion

		#region BindToDomainModels, UnbindFromDomainModels

		protected override void BindToDomainModels()
		{
			if(_applyAt == "B")
			{
				_remarks = _invoice.Remarks;
			}
			else if(_applyAt == "I")
			{
				// For serial 5 the filter is "SerialNo = 5", so at most the rows with that serial
				// are returned, cast to the typed item rows.
				POSBillItemCollection.POSBillItem[] items = 
					(POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _itemSerial);

				// With no matching item, _remarks keeps its earlier value.
				if(items.Length == 0) return;

				_remarks = items[0].Remarks;
			}
		}

		protected override void UnbindFromDomainModels()
		{
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// In item mode, follows the cashier's item selection so the text shown is that item's remarks; it
		/// updates _selectedItemSerial and _itemSerial, so AddRemarks writes to the item
		/// whose remarks are shown.
		/// </summary>
		private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
		{
			_selectedItemSerial = Int32.Parse(e.EventData.ToString());
			// The serial is parsed before the mode check, so non-numeric event data throws in bill
			// mode too.
			if(_applyAt != "I") return;

			POSBillItemCollection.POSBillItem[] items = 
				(POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);

			// With an unknown serial, both the earlier item and its text stay in place.
			if(items.Length == 0) return;

			_remarks = items[0].Remarks;
			_itemSerial = _selectedItemSerial;
			
			OnDataBindingChanged();
		}

		
		#endregion
	}
}
