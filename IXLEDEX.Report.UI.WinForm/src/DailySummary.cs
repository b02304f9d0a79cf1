/*
 * A form for choosing a date, which daily summary reports to include, and whether to view or print
 * them with a copy count. Each input is data-bound to a presentation model that holds all of this
 * state. The constructor binds the controls once, and closing the view unbinds them and disposes
 * the model. OK asks the model to run the report, and Mark All or Unmark All ask it to set every
 * selection. Cancel or Escape removes the view from its host region. Exceptions from the model
 * calls go through the exception policy, which decides whether to rethrow.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Report.UI.WinForm.Presentation;

namespace IXLEDEX.Report.UI.WinForm
{
	public partial class DailySummary : ViewPart
	{
		/// <summary>
		/// Set once by the constructor and cleared by UnbindFromPresentationModel, which also
		/// disposes it, so this view owns the model's lifetime.
		/// </summary>
		private DailySummaryPresentation _pmodel;

		public DailySummary(DailySummaryPresentation pmodel)
		{
			InitializeComponent();

			_pmodel = pmodel;
			// This must follow InitializeComponent, because the bindings attach to controls that
			// it creates.
			BindToPresentationModel();
		}

		#region Private Methods


		private void BindToPresentationModel()
		{
			// With a null model the controls stay unbound and no event is subscribed.
			if (null == _pmodel) return;

			_pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			SetDataBinding();
		}

		private void UnbindFromPresentationModel()
		{
			if (null == _pmodel) return;

			// A fresh delegate instance still unsubscribes, because delegates compare equal by
			// target and method.
			_pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			// Bindings are cleared before the model is disposed, so no control reads from a
			// disposed object.
			WindowsHelper.ClearDataBinding(this);

			_pmodel.Dispose();
			_pmodel = null;
		}

		private void SetDataBinding()
		{
			//Clear DataBinding to make sure we clear any prior bindings if any.
			WindowsHelper.ClearDataBinding(this);

            //Header
            this.dtpBillDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
			// Passing true turns on formatting, so the value is converted through the control's
			// CustomFormat instead of being assigned raw.
			this.dtpBillDate.DataBindings.Add("Value", _pmodel, "BillDate", true);
            this.txtNoOfCopies.CustomFormat = VeldeBex.AppContext.NumberFormatQuantity;
			this.txtNoOfCopies.DataBindings.Add("Value", _pmodel, "NoOfCopies", true);

            // Binding by property-name strings is resolved at runtime, so a renamed model property
            // fails only when the view is built.
            this.rbtnView.DataBindings.Add("Checked", _pmodel, "ViewChecked");
            this.rbtnPrint.DataBindings.Add("Checked", _pmodel, "PrintChecked");

			//Daystatistics
			this.ChkDaystatistics.DataBindings.Add("Checked", _pmodel, "viewDayStatistics");

			//Terminal summary
			this.ChkTerminalsummary.DataBindings.Add("Checked", _pmodel, "viewTerminalsummary");

			//Cashier
			this.ChkCashiersummary.DataBindings.Add("Checked", _pmodel, "viewCashiersummary");

			//Bill summary
			this.ChkBillSummary.DataBindings.Add("Checked", _pmodel, "viewBillSummary");

			//Bill Collection summary
			this.ChkBillCollectionSummary.DataBindings.Add("Checked", _pmodel, "viewBillCollectionSummary");

			//Void Bill summary
			this.ChkVoidBillSummary.DataBindings.Add("Checked", _pmodel, "viewVoidBillSummary");

            //Void Bill collection summary
            this.ChkVoidBillCollectionSummary.DataBindings.Add("Checked", _pmodel, "viewVoidBillCollectionSummary");

			//Held Bill summary
			this.ChkHoldBillSummary.DataBindings.Add("Checked", _pmodel, "viewHoldBillSummary");

            //Discount summary
            this.ChkDiscountSummary.DataBindings.Add("Checked", _pmodel, "viewDiscountSummary");

			//Discounted Bills summary
			this.ChkDiscountedBillSummary.DataBindings.Add("Checked", _pmodel, "viewDiscountedBillSummary");

			//Duplicate Bill summary
			this.ChkDuplicateBillSummary.DataBindings.Add("Checked", _pmodel, "viewDuplicateBillSummary");

            //Tax Summary
            this.ChkTaxSummary.DataBindings.Add("Checked", _pmodel, "viewTaxSummary");

			//Settelment summary
			this.ChkSettlementSummary.DataBindings.Add("Checked", _pmodel, "viewSettlementSummary");

			//Sale over time
			this.ChkSaleOverTime.DataBindings.Add("Checked", _pmodel, "viewSaleovertime");

            //UOM Wise sale Summary
            this.chkUOMWiseSaleSummary.DataBindings.Add("Checked", _pmodel, "viewUOMWiseSaleSummary");

			//Credit Note summary
			this.chkCreditNoteSummary.DataBindings.Add("Checked", _pmodel, "viewCreditNoteSummary");
            //POS GV bills 
            this.ChkGVBill.DataBindings.Add("Checked", _pmodel, "viewGVBill");

            //POS GV bill collections 
            this.chkGVBillCollection.DataBindings.Add("Checked", _pmodel, "viewGVBillCollections");

            //Duplicate GV bills 
            this.chkDuplicateGVBills.DataBindings.Add("Checked", _pmodel, "viewDuplicateGVBills");

            //POS Dep Ref bill 
            this.ChkPOSDepRefBill.DataBindings.Add("Checked", _pmodel, "viewDepRefBill");

            //POS Dep Ref bill collections
            this.chkDeprRefbillCollection.DataBindings.Add("Checked", _pmodel, "viewDepRefBillCollection");

            //Debitnote summary
            this.chkDebitNoteSummary.DataBindings.Add("Checked", _pmodel, "viewDebitNoteSummary");

            //Duplicate Dep Ref Bill
            this.ChkduplicateDepRefBill.DataBindings.Add("Checked", _pmodel, "viewDuplicateDepRefBill");
           
            //Petty Cash Bill
            this.ChkPTCBill.DataBindings.Add("Checked", _pmodel, "viewPTCBill");

            //Duplicate Pettty Cash Bill
            this.chkDuplicatePTCBill.DataBindings.Add("Checked", _pmodel, "viewDuplicatePTCBill");

            //Void Dep Ref Bill
            this.chkVoidDEPREFBill.DataBindings.Add("Checked", _pmodel, "viewVoidDEPREFBillCollectionSummary");

			// The copies box is enabled or disabled by the model, so changing the destination can
			// toggle it without code in this view.
			this.txtNoOfCopies.DataBindings.Add("Enabled", _pmodel, "NoOfCopiesEnabled");


			//DisplayName
			this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
		}

		#endregion

		#region VeldeBex Overrides

        public override bool IsDirty
        {
            get
            {
                // The host asks the view whether it is dirty, and the answer comes entirely from
                // the model.
                return _pmodel.IsDirty;
            }
        }

		protected override void ViewPart_Closing()
		{
			// Closing is the teardown point, and after it the model reference is null.
			this.UnbindFromPresentationModel();
		}

		protected override void ViewPart_Showing()
		{
			try
			{
			}
			catch (Exception ex)
			{
				// HandleException returns true when the policy calls for a rethrow, and a bare
				// throw keeps the original stack trace.
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}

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
			// Escape goes through the Cancel button, so both paths close the view the same way.
			if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
		}

		#endregion

		#region Event Handlers

		#region Navigation Buttons

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// The view removes itself from its host region by the name it was registered under.
			base.HostRegion.RemoveView(this.RegisteredName); 
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
                // FireReport reads the choices that the bindings have already written into the
                // model.
                _pmodel.FireReport();
			}
			catch (Exception ex)
			{
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}


		#endregion
		#region DataBinding Change Event

		/// <summary>
		/// The handler is subscribed so that model binding changes reach the view, but it currently
		/// takes no action.
		/// </summary>
		private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
		{

		}

		#endregion
		#region Misc Events
		private void radio_Click(object sender, EventArgs e)
		{
			// Shift+Tab then Tab moves focus off the clicked radio button and back again, and
			// leaving it validates the control, which under the default update mode pushes its
			// Checked value into the model.
			SendKeys.Send("+{TAB}");
			SendKeys.Send("{TAB}");
		}

		private void btnMarkAll_Click(object sender, EventArgs e)
		{
			try
			{
				// Passing true asks the model to select all report choices.
				_pmodel.MarkSelections( true);
			}
			catch (Exception ex)
			{
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}

		private void btnUnmarkAll_Click(object sender, EventArgs e)
		{
			try
			{
				// Passing false asks the model to clear all report choices.
				_pmodel.MarkSelections( false);
			}
			catch (Exception ex)
			{
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}
		#endregion

		#endregion

	}
}
