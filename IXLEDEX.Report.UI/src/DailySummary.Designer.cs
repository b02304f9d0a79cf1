using System;
using System.Windows.Forms;
using C1.Win.C1Input;
using VeldeBex.Windows.Forms.Controls;

namespace IXLEDEX.Report.UI
{
    public partial class DailySummary:VeldeBex.Windows.Forms.Composite.ViewPart
    {
        private IXLEDEX.Report.UI.Presentation.DailySummaryPresentation _pmodel = null;
		public DailySummary(IXLEDEX.Report.UI.Presentation.DailySummaryPresentation pmodel)
        {
            this.InitializeComponent();
			_pmodel = pmodel;
 			this.BindToPresentationModel();
		}
        
		#region PresentationModel Interactions
		private void BindToPresentationModel()
		{
            if (this._pmodel == null)
				return;
			
			_pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			this.SetDataBinding();
		}

		
		private void UnbindFromPresentationModel()
		{
			if (this._pmodel == null)
				return;
			
			_pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
			_pmodel.Dispose();
			_pmodel = null;
		}
		
        private void SetDataBinding()
		{
			VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

			
            this.dtpBillDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            this.dtpBillDate.DataBindings.Add("Value", this._pmodel, "BillDate", true);
            this.txtNoOfCopies.CustomFormat = VeldeBex.AppContext.NumberFormatQuantity;
            this.txtNoOfCopies.DataBindings.Add("Value", this._pmodel, "NoOfCopies", true);
            this.rbtnView.DataBindings.Add("Checked", this._pmodel, "ViewChecked");
            this.rbtnPrint.DataBindings.Add("Checked", this._pmodel, "PrintChecked");
            this.ChkDaystatistics.DataBindings.Add("Checked", this._pmodel, "viewDayStatistics");
            this.ChkTerminalsummary.DataBindings.Add("Checked", this._pmodel, "viewTerminalsummary");
            this.ChkCashiersummary.DataBindings.Add("Checked", this._pmodel, "viewCashiersummary");
            this.ChkBillSummary.DataBindings.Add("Checked", this._pmodel, "viewBillSummary");
            this.ChkBillCollectionSummary.DataBindings.Add("Checked", this._pmodel, "viewBillCollectionSummary");
            this.ChkVoidBillSummary.DataBindings.Add("Checked", this._pmodel, "viewVoidBillSummary");
            this.ChkVoidBillCollectionSummary.DataBindings.Add("Checked", this._pmodel, "viewVoidBillCollectionSummary");
            this.ChkHoldBillSummary.DataBindings.Add("Checked", this._pmodel, "viewHoldBillSummary");
            this.ChkDiscountSummary.DataBindings.Add("Checked", this._pmodel, "viewDiscountSummary");
            this.ChkDiscountedBillSummary.DataBindings.Add("Checked", this._pmodel, "viewDiscountedBillSummary");
            this.ChkDuplicateBillSummary.DataBindings.Add("Checked", this._pmodel, "viewDuplicateBillSummary");
            this.ChkSettlementSummary.DataBindings.Add("Checked", this._pmodel, "viewSettlementSummary");
            this.ChkSaleOverTime.DataBindings.Add("Checked", this._pmodel, "viewSaleovertime");
            this.chkUOMWiseSaleSummary.DataBindings.Add("Checked", this._pmodel, "viewUOMWiseSaleSummary");
            this.chkCreditNoteSummary.DataBindings.Add("Checked", this._pmodel, "viewCreditNoteSummary");
            this.ChkGVBill.DataBindings.Add("Checked", this._pmodel, "viewGVBill");
            this.chkGVBillCollection.DataBindings.Add("Checked", this._pmodel, "viewGVBillCollections");
            this.chkDuplicateGVBills.DataBindings.Add("Checked", this._pmodel, "viewDuplicateGVBills");
            this.ChkPOSDepRefBill.DataBindings.Add("Checked", this._pmodel, "viewDepRefBill");
            this.chkDeprRefbillCollection.DataBindings.Add("Checked", this._pmodel, "viewDepRefBillCollection");
            this.chkDebitNoteSummary.DataBindings.Add("Checked", this._pmodel, "viewDebitNoteSummary");
            this.ChkduplicateDepRefBill.DataBindings.Add("Checked", this._pmodel, "viewDuplicateDepRefBill");
            this.ChkPTCBill.DataBindings.Add("Checked", this._pmodel, "viewPTCBill");
            this.chkDuplicatePTCBill.DataBindings.Add("Checked", this._pmodel, "viewDuplicatePTCBill");
            this.chkVoidDEPREFBill.DataBindings.Add("Checked", this._pmodel, "viewVoidDEPREFBillCollectionSummary");
            this.chkPOSOrderSummary.DataBindings.Add("Checked", this._pmodel, "viewPOSOrderSummary");
            this.chkDeliverySlipSummary.DataBindings.Add("Checked", this._pmodel, "viewDeliveryslipummary");
            this.chkVoidDeliverySlipSummary.DataBindings.Add("Checked", this._pmodel, "viewVoidDeliverySlipSummary");
            this.ChkOnlineSale.DataBindings.Add("Checked", this._pmodel, "viewOnlineSale");

            this.txtNoOfCopies.DataBindings.Add("Enabled", this._pmodel, "NoOfCopiesEnabled");

            this.DataBindings.Add("DisplayName", this._pmodel, "DisplayName");
		}

		public override bool IsDirty
		{
			get { return  this._pmodel.IsDirty;}
		}
		#endregion

		#region Event Handlers
		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}

		protected override void ViewPart_Showing()
		{
			try
			{
                
			}
			catch (Exception ex)
			{
				if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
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
        #endregion
        #region Tab key on radio button
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }
        #endregion

        #region presentation model Event Handlers
        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
		{
		}
        #endregion

        #region Button Event Handler
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.FireReport();
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void radio_Click(object sender, EventArgs e)
        {
            // The choice is written at once and the copies box reads the model again (Mono's
            // Binding does not follow the model by itself).
            ((RadioButton)sender).DataBindings["Checked"].WriteValue();
            this.txtNoOfCopies.DataBindings["Enabled"].ReadValue();
            SendKeys.Send("+{TAB}");
            SendKeys.Send("{TAB}");
        }
        #endregion

        #region Mark All All,Unmark All - Summary Selection
        /// <summary>
        /// Method will mark all summary selection in form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.MarkSelections(true);
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }


        /// <summary>
        /// Method will unmark all summary selection in form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUnmarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.MarkSelections(false);
            }
            catch (Exception ex)
            {
                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        #endregion
    }
}
