/*
 * Shows a grid bound to a presentation model's List, with buttons that call the model's Edit,
 * AddDepositBill, AddRefundBill, VoidBill and ViewReport operations. The constructor stores the
 * model, makes the edit button the grid's double-click action and subscribes to the model's
 * DataBindingChanged event. Each time that event fires, every binding is cleared and rebuilt from
 * the model's current state. Closing the view unsubscribes, clears the bindings, disposes the
 * model and drops the reference. Every button handler except Cancel routes exceptions through the
 * "WinFormUIPolicy" exception policy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1Input;

using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.EventBroker;


namespace IXLEDEX.DepRefBill.UI.WinForm
{
	#region IXLEDEX.DepRefBillList [partial view]

	/// <summary>
	/// IXLEDEX.DepRefBillList partial view
	/// 預設的Partia View名稱
	/// </summary>
	public partial class DepRefBillList: ViewPart
	{
		#region Private Members

		//
		//IXLEDEX - For single List only, do NOT allow IXLEDEX to bypass this PModel class.
		//
		private Presentation.DepRefBillListPresentation _pmodel = null;
		private BindingSource _list = null;
		//
		// End of Single List

		#endregion

		#region Constructor / Destructor / Dispose

		public DepRefBillList(IXLEDEX.DepRefBill.UI.WinForm.Presentation.DepRefBillListPresentation pmodel)
		{
			InitializeComponent();
			// The model must be stored before BindToPresentationModel runs, because that method
			// returns early when it is null.
			_pmodel = pmodel;

			//Init DoubleClickActionButton with modifyButton
			this.flexList.DoubleClickActionButton = this.btnModify;

			//encapsulate Binding
			this.BindToPresentationModel();
		}

		#region function BindToPresentationModel

		private void BindToPresentationModel()
		{
			// With a null model, the view keeps its designer name and never subscribes, so the
			// grid and buttons are never bound.
			if (_pmodel == null)
				return;

			this.Name = _pmodel.DisplayName;

            // No bindings are made here; they are created only when the model raises
            // DataBindingChanged.
            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
		}

		#endregion

		#region function UnbindFromPresentationModel

		private void UnbindFromPresentationModel()
		{
			if (_pmodel == null)
				return;

            // Removing a newly created delegate still works, because delegates compare equal when
            // their target and method match. Unsubscribing before disposal stops the model from
            // triggering SetDataBinding on a view that is closing.
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            //Clear for avoiding entity is null exception...
            WindowsHelper.ClearDataBinding(this);
            // recursing dispose
            _pmodel.Dispose();
			_pmodel = null;
		}

		#endregion

		#region function SetDataBinding

		private void SetDataBinding()
		{
			// Existing bindings are cleared first because the model may raise DataBindingChanged
			// more than once, and adding a second binding to the same control property throws in
			// WinForms.
			WindowsHelper.ClearDataBinding(this);
			// An empty data member binds the grid directly to the list's items.
			this.flexList.SetDataBinding(_pmodel.List, "");
			WindowsHelper.AddDataBinding(this.btnModify, _pmodel, "Text", "EditButtonText");
			WindowsHelper.AddDataBinding(this.btnTakeDeposit, _pmodel, "Enabled", "TakeDepositButtonEnabled");
			WindowsHelper.AddDataBinding(this.btnGiveRefund, _pmodel, "Enabled", "GiveRefundButtonEnabled");
			WindowsHelper.AddDataBinding(this.btnVoidBill, _pmodel, "Enabled", "VoidButtonEnabled");
            this.btnPrint.DataBindings.Add("Enabled",_pmodel, "ReprintEnabled");

			// This keeps the view's DisplayName in step with the model's DisplayName.
			this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
			
		}
		#endregion


		#endregion

		#region ViewPart Members
		/// <summary>
		/// After this runs, the model is disposed and set to null.
		/// </summary>
		protected override void ViewPart_Closing()
        { 
			UnbindFromPresentationModel();
        }

		protected override void ViewPart_Showing()
        {
			this._list = this._pmodel.List;      }

		protected override void Register_Regions()
        {
		}
		protected override void Unregister_Regions()
        {
		}
		protected override void Register_Actions()
        {
		}

		#endregion

		#region Private Event Handler [IXLEDEX generated code]

		#region Pmodel Event Handler
		private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
		{
			this.SetDataBinding();
		}

		#endregion
				#region Action Event Handler
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Cancel only removes this view from its host region under its registered name. It
			// does not call the model.
			base.HostRegion.RemoveView(this.RegisteredName);
		}
		private void btnEdit_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.Edit();
			}
			catch (Exception exp)
			{
				// The policy decides whether the exception propagates. A bare throw rethrows it
				// with its original stack trace.
				bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnTakeDeposit_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.AddDepositBill();
			}
			catch (Exception exp)
			{
				bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnGiveRefund_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.AddRefundBill();
			}
			catch (Exception exp)
			{
				bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnVoidBill_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.VoidBill();
			}
			catch (Exception exp)
			{
				bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.ViewReport();
			}
			catch (Exception exp)
			{
				bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
				if (rethrow) throw;
			}
        }
		#endregion

		#endregion
	}

	#endregion
}
