/*
 * Lets the user add, remove and redeem gift vouchers against one payment line of a deposit or
 * refund bill. The constructor resolves the bill from the container by caller and bill type.
 * BindToDomainModels then attaches grid settings to the bill's denomination table and binds it
 * through a BindingSource filtered to gift-voucher rows. AddGiftVoucher and RemoveGiftVoucher
 * forward the typed number or the selected row's number to the bill, and GvList shows the table as
 * the bill changes it. RedeemGiftVouchers then acts on the whole payment line.
 */
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using NPOS.Types.DepRefBill;

namespace IXLEDEX.DepRefBill.UI.WinForm.Presentation
{
	public class GVRedemptionPresentation : PresentationModelBase
	{
		public GVRedemptionPresentation(int posBillMOPId, string caller, string billType)
		{
			// Created before BindToDomainModels runs, because that method assigns its DataSource
			// and filter.
			_gvListBindingSource = new BindingSource();
			_posBillMOPId = posBillMOPId;
			_caller = caller;
			_billType = billType;
			// Only the pairs B/D, B/R and P/D resolve a bill.
			if (_caller == "B" && _billType == "D")
				_depRefBillBase = Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
			else if (_caller == "B" && _billType == "R")
				_depRefBillBase = Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
			else if (_caller == "P" && _billType == "D")
				_depRefBillBase = Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");
			this.DisplayName = "Redeem GV";
			BindToDomainModels();
		}

		protected override void OnDispose()
		{
			UnbindFromDomainModels();
			base.OnDispose();
		}

		#region Public Members

		public string GVNo
		{
			get { return _gvNo; }
			set { _gvNo = value; OnPropertyChanged("GVNo"); }
		}

		public BindingSource GvList
		{
			get { return _gvListBindingSource; }
		}

		public void AddGiftVoucher()
		{
			// The number is passed as currently bound, with no check here; the bill decides what
			// to do with it.
			_depRefBillBase.AddGiftVoucher(_posBillMOPId, GVNo);
		}

		public void RemoveGiftVoucher()
		{
			// Current is null when the filtered list is empty, so removal is refused with a
			// message.
			if (_gvListBindingSource.Current == null)
			{
				WindowsHelper.ShowMessage("No gift voucher is selected for removal. Please select a gift voucher.", MessageBoxIcon.Error);
				return;
			}
			// Each BindingSource item is a DataRowView over the typed table; its row supplies the
			// voucher number handed to the bill.
			DepRefBillCollection.DepRefBillMOPDenoRow currentMOPDenoRow = (DepRefBillCollection.DepRefBillMOPDenoRow)((DataRowView)_gvListBindingSource.Current).Row;
			_depRefBillBase.RemoveGiftVoucher(currentMOPDenoRow.DenoNo);
		}

		public void RedeemGiftVouchers()
		{
			// Redemption runs only for a new bill with at least one listed voucher; otherwise
			// nothing happens and no message is shown.
			if (_depRefBillBase.IsNew)
				if (GvList.Count > 0)
					_depRefBillBase.RedeemGiftVouchers(_posBillMOPId);
		}
		#endregion

		#region Protected Members

		protected override void BindToDomainModels()
		{
			/* show the grid as continuous with current row pointer to be set explicitly
			 * deactivate edit on request
			 * set the grid-lines to the horizontal 
			 * hide the column sizing button to save screen space
			 */
			Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.CurrentRowPointer, false);
			Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.EditOnRequestOff, true);
			Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.GridLines, "H");
			Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.ColumnSizing, false);
			Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.RowHeight, 25);

			//Show only the gift voucher columns
			foreach (System.Data.DataColumn dc in _depRefBillBase.DepRefBillMOPDenos.Columns)
			{
				// Columns are matched by name, so every other column the table has at this point
				// is set hidden.
				if (dc.ColumnName=="DenoNo" || dc.ColumnName == "GVCategoryName" || dc.ColumnName == "GVBookletNo" || dc.ColumnName == "DenoAmt")
					Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Visible, true);
				else
					Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Visible, false);
			}

			//Set captions of the four visible columns
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.Caption, "GV No.");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn, ExtendedColumnProperties.Caption, "GV Category");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn, ExtendedColumnProperties.Caption, "Booklet No.");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Caption, "Denomination");
			//Set widths of the visible columns, summing up to 100%
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn, ExtendedColumnProperties.WidthInPercentage, 40);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.WidthInPercentage, 20);
			// The "#####" pattern is given for the denomination amount.
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Format, "#####");
			// All four visible columns are read-only, so the list changes only through
			// AddGiftVoucher and RemoveGiftVoucher.
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.ReadOnly, true);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn, ExtendedColumnProperties.ReadOnly, true);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn, ExtendedColumnProperties.ReadOnly, true);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.ReadOnly, true);

			//Set display order of the columns
			_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn.SetOrdinal(0);
			_depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn.SetOrdinal(1);
			_depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn.SetOrdinal(2);
			_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn.SetOrdinal(3);
			Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.FilterStyle, 'D');
			// The DataSource is set after all table and column settings have been applied.
			_gvListBindingSource.DataSource = _depRefBillBase.DepRefBillMOPDenos;
			// The filter tests the voucher type alone, so GvList and its Count in
			// RedeemGiftVouchers cover every row of that type in the table.
			_gvListBindingSource.Filter = "VCHType = 'GVH'";
		}

		protected override void UnbindFromDomainModels()
		{
		}

		#endregion

		#region Private & Protected Members
		/// <summary>
		/// The voucher number typed by the user, read by AddGiftVoucher.
		/// </summary>
		private string _gvNo;
		private IDepRefBillBase _depRefBillBase;
		/// <summary>
		/// The payment line id passed to the bill on add and on redeem.
		/// </summary>
		private int _posBillMOPId;
		private BindingSource _gvListBindingSource;
		private string _caller;
		private string _billType;
		#endregion
	}
}
