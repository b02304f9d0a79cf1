/*
 * Shows an item's details in a hosted view whose controls are filled from an
 * ItemMasterPresentation model. The constructor only subscribes to the model's DataBindingChanged
 * event. When the view is shown, the model loads the item using the action's filter criteria. Each
 * DataBindingChanged event then rebinds every control through SetDataBinding. Closing
 * unsubscribes, clears the bindings, disposes the model and sets it to null. Escape and the Cancel
 * button both remove the view from its host region.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1Command;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.ItemMaster.UI.WinForm.Presentation;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.ItemMaster.UI.WinForm
{
	public partial class ItemMaster : ViewPart
	{
		#region Declarations
		/// <summary>
		/// Set in the constructor and nulled on close; IsDirty and ViewPart_Showing dereference it
		/// without a null check, so they assume the view is still open.
		/// </summary>
		private ItemMasterPresentation _pmodel;
		/// <summary>
		/// Its ActionData is cast to FilterCriteria when the view is shown, so it must carry that
		/// type or be null.
		/// </summary>
		private UserAction _action;
		#endregion

		public ItemMaster(ItemMasterPresentation pmodel, UserAction action)
			: base()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			_action = action;
			_pmodel = pmodel;
			// Controls are not bound here; binding waits until the model raises
			// DataBindingChanged.
			BindToPresentationModel();
		}

		//binds UI to presentation model
		private void BindToPresentationModel()
		{
			// With no model, the view keeps its designer name and nothing is ever bound.
			if (_pmodel == null)
				return;

			//Bind Presentation Model to this (view)
			Name = _pmodel.DisplayName;

			//update binding
			_pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
		}
		private void UnbindFromPresentationModel()
		{
			if (_pmodel == null)
				return;

			// Unsubscribing first means a later model event cannot rebind controls while they are
			// being cleared.
			_pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

			WindowsHelper.ClearDataBinding(this);

			// The view owns the model and disposes it on close, so the same model cannot be reused
			// by a reopened view.
			_pmodel.Dispose();
			_pmodel = null;
		}
		private void SetDataBinding()
		{
			// Clearing first lets this run on every DataBindingChanged event without stacking a
			// second binding onto the same control property.
			WindowsHelper.ClearDataBinding(this);

			//binding to the our own controls
			WindowsHelper.AddDataBinding(txtItemId, _pmodel, "Text", "ItemId");
			WindowsHelper.AddDataBinding(txtBarCode, _pmodel, "Text", "BarCode");
			WindowsHelper.AddDataBinding(txtName, _pmodel, "Text", "Name");
			WindowsHelper.AddDataBinding(txtDivision, _pmodel, "Text", "DivisionName");
			WindowsHelper.AddDataBinding(txtSection, _pmodel, "Text", "SectionName");
			WindowsHelper.AddDataBinding(txtDepartment, _pmodel, "Text", "DepartmentName");
			WindowsHelper.AddDataBinding(txtArticle, _pmodel, "Text", "ArticleName");
			WindowsHelper.AddDataBinding(txtArticleId, _pmodel, "Text", "ArticleId");
			WindowsHelper.AddDataBinding(txtCategory1, _pmodel, "Text", "Category1");
			WindowsHelper.AddDataBinding(txtCategory2, _pmodel, "Text", "Category2");
			WindowsHelper.AddDataBinding(txtCategory3, _pmodel, "Text", "Category3");
			WindowsHelper.AddDataBinding(txtCategory4, _pmodel, "Text", "Category4");
			WindowsHelper.AddDataBinding(txtCategory5, _pmodel, "Text", "Category5");
			WindowsHelper.AddDataBinding(txtCategory6, _pmodel, "Text", "Category6");
			WindowsHelper.AddDataBinding(txtCategory7, _pmodel, "Text", "Category7");
			WindowsHelper.AddDataBinding(txtCategory8, _pmodel, "Text", "Category8");
			WindowsHelper.AddDataBinding(txtMRP, _pmodel, "Text", "MRP");
			WindowsHelper.AddDataBinding(txtRSP, _pmodel, "Text", "RSP");
			WindowsHelper.AddDataBinding(txtLRP, _pmodel, "Text", "LRP");
			WindowsHelper.AddDataBinding(chkAllowPriceChangeInPOS, _pmodel, "Checked", "AllowPriceChangeInPOS");
			WindowsHelper.AddDataBinding(txtTaxName, _pmodel, "Text", "TaxName");
			WindowsHelper.AddDataBinding(chkIsPriceIncludesTax, _pmodel, "Checked", "IsPriceIncludesTax");
			WindowsHelper.AddDataBinding(txtUOM, _pmodel, "Text", "UOM");
			WindowsHelper.AddDataBinding(txtScanUnit, _pmodel, "Text", "ScanUnit");
			WindowsHelper.AddDataBinding(txtNegativeStockAlert, _pmodel, "Text", "NegativeStockAlert");
			((C1.Win.C1Input.C1TextBox)txtLastReceivedOn).CustomFormat = AppContext.ShortDateTimeFormat;
			// Each date control gets the application's short date-time format just before it is
			// bound to its Value property, so dates display in that format from the first refresh.
			WindowsHelper.AddDataBinding(txtLastReceivedOn, _pmodel, "Value", "LastReceivedOn", true);
			((C1.Win.C1Input.C1TextBox)txtLastReturnedOn).CustomFormat = AppContext.ShortDateTimeFormat;
			WindowsHelper.AddDataBinding(txtLastReturnedOn, _pmodel, "Value", "LastReturnedOn", true);
			((C1.Win.C1Input.C1TextBox)txtLastSaleOn).CustomFormat = AppContext.ShortDateTimeFormat;
			WindowsHelper.AddDataBinding(txtLastSaleOn, _pmodel, "Value", "LastSaleOn", true);
			((C1.Win.C1Input.C1TextBox)txtLastAdjustmentOn).CustomFormat = AppContext.ShortDateTimeFormat;
			WindowsHelper.AddDataBinding(txtLastAdjustmentOn, _pmodel, "Value", "LastAdjustmentOn", true);
			((C1.Win.C1Input.C1TextBox)txtLastModifiedOn).CustomFormat = AppContext.ShortDateTimeFormat;
			WindowsHelper.AddDataBinding(txtLastModifiedOn, _pmodel, "Value", "LastModifiedOn", true);
			// The non-inventory notice is shown or hidden by the model's flag rather than by code
			// in this view.
			WindowsHelper.AddDataBinding(lblnonInventoryItem, _pmodel, "Visible", "NonInventoryItemVisible");

			// Keeps the view's DisplayName in step with the model's after each rebind.
			base.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
		}//eof
		#region Window's sense of dirty and Presentation Model

		public override bool IsDirty
		{
			get { return (_pmodel.IsDirty); }
		}

		#endregion
		#region Load and Close
		protected override void ViewPart_Showing()
		{
			// A non-null ActionData of another type makes this cast throw, and the view then loads
			// nothing.
			_pmodel.Get((FilterCriteria)_action.ActionData);
		}

		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}

		#endregion

		#region Overrides

		protected override void Register_Regions()
		{
		}

		protected override void Unregister_Regions()
		{
		}

		protected override void Register_Actions()
		{
		}

		public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
		{
			// Escape goes through the Cancel button so both paths close the view identically.
			if (e.KeyCode == Keys.Escape)
				btnCancel.PerformClick();
		}


		#endregion

		#region Event Handlers

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			// The view is removed by the name it was registered under in its host region.
			HostRegion.RemoveView(RegisteredName);
		}

		void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
		{
			SetDataBinding();
		}

		private void label23_Click(object sender, EventArgs e)
		{

		}

		#endregion

		private void txtLastModifiedOn_TextChanged(object sender, EventArgs e)
		{

		}
	}
}
