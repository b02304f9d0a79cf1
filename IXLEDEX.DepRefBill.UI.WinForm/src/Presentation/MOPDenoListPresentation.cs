/*
 * Shows and edits the denomination lines of one payment line of a deposit or refund bill in a
 * grid, and lets the user clear one line or all of them. The constructor resolves the bill from
 * the container by caller and bill type, creates a BindingSource filtered to the payment line and
 * hooks its events. BindToDomainModels then subscribes to the bill's PropertyChanged, configures
 * the denomination table and binds it. Selection and list changes copy the current row's price and
 * description into notifying properties, and the bill's property changes are re-raised under the
 * same names. UnbindFromDomainModels, called from OnDispose, drops the bill subscription.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Rules;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using IXLEDEX.Common;
using NPOS.Types.DepRefBill;

namespace IXLEDEX.DepRefBill.UI.WinForm.Presentation
{
	public class MOPDenoListPresentation : PresentationModelBase
	{
		public MOPDenoListPresentation(int posBillMOPId, string caller, string billType)
		{
			_caller = caller;
			_billType = billType;
			// Only the pairs B/D, B/R and P/D resolve a bill.
			if (_caller == "B" && _billType == "D")
				_depRefBillBase = Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
			else if ( _caller == "B" && _billType == "R")
				_depRefBillBase = Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
			else if ( _caller == "P" && _billType == "D")
				_depRefBillBase = Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");
			
			this._mopDenoListBindingSource = new BindingSource();
			// Handlers are attached here so they are already in place when BindToDomainModels
			// assigns the data source.
			this._mopDenoListBindingSource.CurrentChanged += new EventHandler(_mopDenoListBindingSource_CurrentChanged);
			// The filter is stored before any DataSource exists and is applied once the table is
			// assigned. The id is used only here, so 7 lists the rows where POSBillMOPId = 7.
			this._mopDenoListBindingSource.Filter = "POSBillMOPId = " + posBillMOPId;
			this._mopDenoListBindingSource.ListChanged += new ListChangedEventHandler(_mopDenoListBindingSource_ListChanged);
			this.DisplayName = "List of MOP Denominations";
			BindToDomainModels();
		}

		protected override void OnDispose()
		{
			UnbindFromDomainModels();
			base.OnDispose();
		}

		#region Public Members

		public BindingSource MOPDenoList
		{
			get { return _mopDenoListBindingSource; }
		}

		/// <summary>
		/// Price of the current row, or null when its column is DB-null; it is set by the binding
		/// source handlers.
		/// </summary>
		public decimal? CurrentPerUnitValue
		{
			get { return _currentPerUnitValue; }
			set { _currentPerUnitValue = value; OnPropertyChanged("CurrentPerUnitValue"); }
		}

		/// <summary>
		/// Description of the current row, refreshed only when the selection moves.
		/// </summary>
		public string Description
		{
			get { return _description; }
			set { _description = value; OnPropertyChanged("Description"); }
		}

		public void ClearCurrent()
		{
			// Clearing is refused once the bill is no longer new; the message is shown and nothing
			// changes.
			if (!_depRefBillBase.IsNew)
			{
				WindowsHelper.ShowMessage("This operation cannot be performed in edit mode.", MessageBoxIcon.Error);
				return;
			}

			// With no current row, for example an empty filtered list, nothing is cleared.
			if (_mopDenoListBindingSource.Current != null)
			{
				DepRefBillCollection.DepRefBillMOPDenoRow currentMOPDenoRow = 
					(DepRefBillCollection.DepRefBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
				// The bill is told which line to clear by payment line id and serial number.
				_depRefBillBase.ClearMOPDenomination(currentMOPDenoRow.POSBillMOPId, currentMOPDenoRow.SerialNo);
			}
		}

		public void ClearAll()
		{
			if (!_depRefBillBase.IsNew)
			{
				WindowsHelper.ShowMessage("This operation cannot be performed in edit mode.", MessageBoxIcon.Error);
				return;
			}

			// A current row is needed only to read the payment line id, which the filter makes
			// equal to the constructor's id. So an empty list clears nothing.
			if (_mopDenoListBindingSource.Current != null)
			{
				DepRefBillCollection.DepRefBillMOPDenoRow currentMOPDenoRow =
					(DepRefBillCollection.DepRefBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
				// The overload without a serial number is given only the payment line id.
				_depRefBillBase.ClearMOPDenomination(currentMOPDenoRow.POSBillMOPId);
			}
		}

		public bool DenominationEntryPossible
		{
			get
			{
				// Denomination entry follows the same new-bill rule as ClearCurrent and ClearAll.
				return (_depRefBillBase.IsNew);
			}
		}
		#endregion

		#region Protected Members

		/// <summary>
		/// Subscribes to the bill before configuring and binding the table. UnbindFromDomainModels
		/// removes the same handler, so each call here needs one call there.
		/// </summary>
		protected override void BindToDomainModels()
		{
			// watch for business object property changes
			_depRefBillBase.PropertyChanged += new PropertyChangedEventHandler(_gvBill_PropertyChanged);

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

			//Set visibility of the columns
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.Visible, false);
			// Of all the columns set here, only voucher number, price, quantity and amount are
			// made visible.
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DescriptionColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.POSDepRefBillIdColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.POSBillMOPDenoIdColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.POSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.POSSettlementIdColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.VCHTypeColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVLeavesIdColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.IsRedeemedColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DataVersionColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.ValidUptoColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.ExpiresOnColumn, ExtendedColumnProperties.Visible, false);

			//Set captions of the columns
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.Caption, "Serial");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.Caption, "Voucher number");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Caption, "Price");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.Caption, "Quantity");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Caption, "Amount");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DescriptionColumn, ExtendedColumnProperties.Caption, "Description");

			//Set widths of the columns, summing up to 100%
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.WidthInPercentage, 10);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.WidthInPercentage, 40);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.WidthInPercentage, 15);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.WidthInPercentage, 20);

			//Set number formats for quantity, price and amount fields
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.Format, "###");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Format, "#####.##");
			// The amount format comes from the application-wide amount setting rather than a fixed
			// pattern like those for quantity and price.
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatAmount);

			//Limit the length of the voucher number
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.MaxLength, 25);

			//Center the serial and set serial and amount fields as readonly
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.TextAlign, "C");
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.ReadOnly, true);
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.ReadOnly, true);

			//Change display order of the columns
			_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn.SetOrdinal(0);
			_depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn.SetOrdinal(1);
			_depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn.SetOrdinal(2);
			_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn.SetOrdinal(3);
			// SetOrdinal moves columns within the DataTable itself, not just in this grid, so any
			// code reading the table by ordinal sees this order.
			_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn.SetOrdinal(4);
			_depRefBillBase.DepRefBillMOPDenos.DescriptionColumn.SetOrdinal(5);

			//Show the serial column as fixed
			Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.ShowAsFixed, true);
            Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.FilterStyle, 'D');

			// Assigned last, after the subscription and table setup; the filter set in the
			// constructor takes effect at this point.
			_mopDenoListBindingSource.DataSource = _depRefBillBase.DepRefBillMOPDenos;
		}

		/// <summary>
		/// A new delegate for the same instance method compares equal to the one added, so this
		/// removes the handler added in BindToDomainModels.
		/// </summary>
		protected override void UnbindFromDomainModels()
		{
			// stop watching for business object property changes
			_depRefBillBase.PropertyChanged -= new PropertyChangedEventHandler(_gvBill_PropertyChanged);
		}

		#endregion

		#region Private Methods

		private string GetErrorMessages()
		{
			string messages = "";
			return messages;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Re-raises each bill property change under the same name, so views bound to this model
		/// refresh for bill-level values.
		/// </summary>
		private void _gvBill_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.PropertyName); 
		}

		/// <summary>
		/// Selection moves refresh both price and description; a null current row leaves the
		/// previous values in place.
		/// </summary>
		private void _mopDenoListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			if (_mopDenoListBindingSource.Current != null )
			{
				DepRefBillCollection.DepRefBillMOPDenoRow mopDenoRow =
					(DepRefBillCollection.DepRefBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
				this.CurrentPerUnitValue = mopDenoRow.IsPerUnitValueNull() ? null :(decimal?)mopDenoRow.PerUnitValue;
				this.Description = mopDenoRow.IsDescriptionNull() ? null : mopDenoRow.Description;
			}
		}

		/// <summary>
		/// Runs on list edits, such as a changed price in the current row. It refreshes only the
		/// price and leaves Description as last set on selection.
		/// </summary>
		private void _mopDenoListBindingSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (_mopDenoListBindingSource.Current != null)
			{
				DepRefBillCollection.DepRefBillMOPDenoRow mopDenoRow =
					(DepRefBillCollection.DepRefBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
				this.CurrentPerUnitValue = mopDenoRow.IsPerUnitValueNull() ? null : (decimal?)mopDenoRow.PerUnitValue;
			}
		}
		#endregion

		#region Private & Protected Members
		/// <summary>
		/// Starts null, so no price is shown until a row becomes current.
		/// </summary>
		decimal? _currentPerUnitValue = null;
		IDepRefBillBase _depRefBillBase;
		/// <summary>
		/// Created in the constructor, where its filter and event handlers are set; its DataSource
		/// is assigned in BindToDomainModels.
		/// </summary>
		BindingSource _mopDenoListBindingSource;
		private string _description;
		private string _caller;
		private string _billType;
		#endregion
	}
}
