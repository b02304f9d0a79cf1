/*
 * Lets the cashier pick a discount for the whole bill or for one bill item, and applies it to the
 * current invoice. The discount table is built from the invoice the first time List is read. The
 * binding source's current row sets the selected discount id. Select then either opens DiscountUI
 * in the task pad, for discounts that can be changed at the POS, or applies the discount's factor
 * directly. It ends by raising POSDiscountSelected through the event broker, while
 * ItemSelectionChanged broadcasts keep the target item serial current.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Config;
using VeldeBex.Interface;
using VeldeBex.EventBroker;
using VeldeBex.Data.DataObjects;
using VeldeBex.Data.DataObjectClients;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using IXLEDEX.Common;
using NPOS.Types;
using NPOS.DataFiles;

using IXLEDEX.POS.Invoice.Presentation;
using IXLEDEX.POS.Invoice.Business;

using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Task.Presentation;

using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
	public class DiscountListPresentation : PresentationModelBase
	{
		/// <summary>
		/// Published through the application event broker under the same name, which the
		/// constructor registers, so other parts receive the selected discount id without holding a
		/// reference to this model.
		/// </summary>
		public event EventHandler<GlobalEventArgs> POSDiscountSelected;

		private IInvoice _invoice;
		private ITask _task;
		private ICurrentTerminal _terminal;

		private POSBillItemCollection.DiscountsDataTable _discountList;
		private BindingSource _discountListBindingSource;

		/// <summary>
		/// Set only by _discountListBindingSource_CurrentChanged, and stays null until the bound
		/// list has a current row.
		/// </summary>
		private string _selectedDiscountId;
		/// <summary>
		/// Starts as the constructor's itemSerial and is replaced by each ItemSelectionChanged
		/// broadcast, so item discounts go to the item selected most recently.
		/// </summary>
		private int _selectedItemSerial;

		/// <summary>
		/// "B" loads bill discounts and applies them to the whole invoice. Any other value loads
		/// item discounts, but Select applies a fixed discount only when the value is "I".
		/// </summary>
		private string _applyAt;

		#region Constructor, Dispose, Properties

		public DiscountListPresentation(string applyAt, int itemSerial)
		{
			_invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
			_task = VeldeBex.Unity.Instance.Resolve<ITask>();
			_terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

			DisplayName = "Discount";

			_applyAt = applyAt;
			_selectedItemSerial = itemSerial;

			_discountListBindingSource = new BindingSource();
			// Hooked before any data is bound, so the first current row set by binding also fills
			// _selectedDiscountId.
			_discountListBindingSource.CurrentChanged += new EventHandler(_discountListBindingSource_CurrentChanged);

			ApplicationEventBroker.Instance.RegisterPublisher("POSDiscountSelected", this, "POSDiscountSelected");
			ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));

			BindToDomainModels();
		}

		protected override void OnDispose()
		{
			ApplicationEventBroker.Instance.UnregisterPublisher("POSDiscountSelected", this, "POSDiscountSelected");
			ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));

			UnbindFromDomainModels();

			base.OnDispose();
		}

		/// <summary>
		/// Builds the table on the first read only, because _discountList stays null until
		/// PrepareList runs. OnDataBindingChanged then lets bound views rebind, and later reads
		/// return the same binding source.
		/// </summary>
		public BindingSource List
		{
			get
			{
				if(_discountList == null)
				{
					PrepareList();
					OnDataBindingChanged();
				}

				return _discountListBindingSource;
			}
		}
		public string SelectedDiscountId { get	{ return _selectedDiscountId; }	}


		#endregion

		#region Public Methods

		public void Select()
		{
			DiscountInfo info = null;

			info = DiscountInfo.Get(SelectedDiscountId);
			if(info.IsChangeableAtPOS)
			{
				ParameterOverride applyAt = new ParameterOverride("applyAt", _applyAt);
				ParameterOverride itemSerial = new ParameterOverride("itemSerial", _selectedItemSerial);
				// Unity matches each ParameterOverride by parameter name, so "applyAt" and
				// "itemSerial" must match DiscountUI's constructor parameters.
				ViewPart viewPart = VeldeBex.Unity.Instance.Resolve<DiscountUI>(new ResolverOverride[] {applyAt, itemSerial});
				// The view is added and shown only when no view named "DiscountUI" is already in
				// the task pad, so a repeated Select does not stack a second editor.
				if(RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountUI") == false)
				{
					RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(viewPart, "DiscountUI");
					RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountUI");
				}
			}
			// Example: with _applyAt "I" and serial 3, the item with serial 3 gets
			// DiscountItem(id, 3, factor). With "B", DiscountInvoice(id, factor) is applied to the
			// whole invoice. A discount without a value is applied to neither.
			if(info.IsChangeableAtPOS == false)
			{
				if(_applyAt == "I")
				{
                    info = DiscountInfo.Get(SelectedDiscountId);
					if(info.HasValue) 
						_invoice.DiscountItem(SelectedDiscountId, _selectedItemSerial, info.Factor);
				}
				if( _applyAt == "B")
				{
                    info = DiscountInfo.Get(SelectedDiscountId);
					if(info.HasValue)
						_invoice.DiscountInvoice(SelectedDiscountId, info.Factor);
				}
			}

			// Raised whether the discount was applied, handed to DiscountUI or skipped for having
			// no value.
			OnPOSDiscountSelected(this, new GlobalEventArgs(SelectedDiscountId));
		}

		public bool DiscountListEditingAllowed { get	{ return false; }	}
		#endregion

		#region BindToDomainModels, UnbindFromDomainModels

		protected override void BindToDomainModels()
		{
		}

		protected override void UnbindFromDomainModels()
		{
		}


		#endregion

		#region Private Methods

		private void _discountListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			// Current is not a DataRowView when the list is empty; the previous id is then kept.
			DataRowView current = _discountListBindingSource.Current as DataRowView;
			if(current == null) return;

			DataRow row = current.Row;
			_selectedDiscountId = DBValueToCLRConverter.ToString(row["DiscountId"], "");

			OnPropertyChanged("SelectedDiscountId");
		}



		/// <summary>
		/// Bill or item discounts come from the invoice. The extended properties tell the grid how
		/// to draw them: DiscountId is hidden, and Name, Basis and Factor share the width at 50, 30
		/// and 20 percent.
		/// </summary>
		private void PrepareList()
		{
            if (_applyAt == "B")
                _discountList = _invoice.GetAvailableBillDiscounts();
            else
                _discountList = _invoice.GetAvailableItemDiscounts();
                

			Utilities.AddTableProperty(_discountList, ExtendedTableProperties.CurrentRowPointer, false);
			Utilities.AddTableProperty(_discountList, ExtendedTableProperties.GridLines, "N");
			Utilities.AddTableProperty(_discountList, ExtendedTableProperties.ListMode, true);
			Utilities.AddTableProperty(_discountList, ExtendedTableProperties.RowHeight, 25);

			Utilities.AddColumnProperty(_discountList.DiscountIdColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_discountList.DiscountNameColumn, ExtendedColumnProperties.Caption, "Name");
			Utilities.AddColumnProperty(_discountList.BasisDisplayColumn, ExtendedColumnProperties.Caption, "Basis");
			Utilities.AddColumnProperty(_discountList.FactorColumn, ExtendedColumnProperties.Caption, "Factor");
			Utilities.AddColumnProperty(_discountList.DiscountNameColumn, ExtendedColumnProperties.WidthInPercentage, 50);
			Utilities.AddColumnProperty(_discountList.BasisDisplayColumn, ExtendedColumnProperties.WidthInPercentage, 30);
			Utilities.AddColumnProperty(_discountList.FactorColumn, ExtendedColumnProperties.WidthInPercentage, 20);

			Utilities.AddTableProperty(_discountList, ExtendedTableProperties.FilterStyle, 'D');

			// Assigned after all properties are set, so the grid sees the finished layout; this
			// also moves the current row and fires CurrentChanged.
			_discountListBindingSource.DataSource = _discountList;
		}

		private void OnPOSDiscountSelected(object sender, GlobalEventArgs e)
		{
			if (POSDiscountSelected != null)
				POSDiscountSelected(sender, e);
		}

		private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
		{
			// The event data must be text that Int32.Parse accepts, or the handler throws.
			_selectedItemSerial = Int32.Parse(e.EventData.ToString());
		}

		#endregion
	}
}
