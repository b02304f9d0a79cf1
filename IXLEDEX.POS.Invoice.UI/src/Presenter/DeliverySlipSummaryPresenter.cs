/*
 * Drives a delivery-slip summary view. It shows the current invoice's totals and lets the user
 * clear or resume promotions. On OK it issues the slip, stores the last bill number on the
 * terminal, prints copies, starts a fresh invoice and removes the view. The invoice and terminal
 * services are resolved once in the constructor and shared by every handler. The host calls
 * LoadValues to fill the labels and set the button states, and the promotion handlers call it
 * again after changing the invoice. Results are announced through events registered with the
 * application event broker.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.UI;
using IXLEDEX.POSOrder.UI;
using VeldeBex.Security.Business;


using Microsoft.Practices.Unity;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class DeliverySlipSummaryPresenter : VeldeBex.Windows.Forms.CompositeUI.PresenterBase
    {
        private xctlDeliverySlipPreviewUI _ui;
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        /// <summary>
        /// True until either promotion button is pressed. While true, LoadValues enables Clear only
        /// from the permission and keeps Resume disabled, without looking at the invoice's
        /// PromotionClearMode.
        /// </summary>
        private bool _firstLoad;
        /// <summary>
        /// Read once from the invoice at construction and reused by every LoadValues call for the
        /// life of this presenter.
        /// </summary>
        private bool _canClearPromotions;

        public DeliverySlipSummaryPresenter()
        {
            base.UI = new xctlDeliverySlipPreviewUI();
            _ui = (xctlDeliverySlipPreviewUI)base.UI;

            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            _firstLoad = true;
            _canClearPromotions = _invoice.CanClearPromotions();

            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            this._ui.btnClearPromotion.Click += new System.EventHandler(this.btnPromotion_Click);
            this._ui.btnResumePromo.Click += new System.EventHandler(this.btnResumePromo_Click);
            this._ui.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this._ui.btnOK.Click += new System.EventHandler(this.btnOK_Click);

            // Each event is registered with the broker under its own name so other components can
            // subscribe by name. OnDispose unregisters the same six name/event pairs, so a new
            // event must be added in both places.
            ApplicationEventBroker.Instance.RegisterPublisher("MOPUIOpen", this, "MOPUIOpen");
            ApplicationEventBroker.Instance.RegisterPublisher("MOPUIClose", this, "MOPUIClose");
            ApplicationEventBroker.Instance.RegisterPublisher("DeliverySlipAdded", this, "DeliverySlipAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("DeliverySlipUICancelled", this, "DeliverySlipUICancelled");
            ApplicationEventBroker.Instance.RegisterPublisher("PromoCleared", this, "PromoCleared");
            ApplicationEventBroker.Instance.RegisterPublisher("PromoResumed", this, "PromoResumed");
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("MOPUIOpen", this, "MOPUIOpen");
            ApplicationEventBroker.Instance.UnregisterPublisher("MOPUIClose", this, "MOPUIClose");
            ApplicationEventBroker.Instance.UnregisterPublisher("DeliverySlipAdded", this, "DeliverySlipAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("DeliverySlipUICancelled", this, "DeliverySlipUICancelled");
            ApplicationEventBroker.Instance.UnregisterPublisher("PromoCleared", this, "PromoCleared");
            ApplicationEventBroker.Instance.UnregisterPublisher("PromoResumed", this, "PromoResumed");
        }

        #region Events
        /// <summary>
        /// Each On... helper raises its event only when something is subscribed, so raising with no
        /// listener does nothing.
        /// </summary>
        public event EventHandler<GlobalEventArgs> MOPUIOpen;
        private void OnMOPUIOpen(object sender, GlobalEventArgs e)
        { if (this.MOPUIOpen != null) this.MOPUIOpen(sender, e); }

        public event EventHandler<GlobalEventArgs> MOPUIClose;
        private void OnMOPUIClose(object sender, GlobalEventArgs e)
        { if (this.MOPUIClose != null) this.MOPUIClose(sender, e); }

        public event EventHandler<GlobalEventArgs> DeliverySlipAdded;
        private void OnDeliverySlipAdded(object sender, GlobalEventArgs e)
        { if (this.DeliverySlipAdded != null) this.DeliverySlipAdded(sender, e); }

        public event EventHandler<GlobalEventArgs> DeliverySlipUICancelled;
        private void OnDeliverySlipUICancelled(object sender, GlobalEventArgs e)
        { if (this.DeliverySlipUICancelled != null) this.DeliverySlipUICancelled(sender, e); }

        public event EventHandler<GlobalEventArgs> PromoCleared;
        private void OnPromoCleared(object sender, GlobalEventArgs e)
        { if (this.PromoCleared != null) this.PromoCleared(sender, e); }

        public event EventHandler<GlobalEventArgs> PromoResumed;
        private void OnPromoResumed(object sender, GlobalEventArgs e)
        { if (this.PromoResumed != null) this.PromoResumed(sender, e); }
        #endregion Events

        public event System.EventHandler<VeldeBex.EventBroker.GlobalEventArgs>
            ItemSearchModeReset;

        /// <summary>
        /// Copies the invoice amounts into the labels and sets the promotion button states. It then
        /// focuses OK and raises MOPUIOpen. Both promotion handlers call it again after changing
        /// the invoice, so MOPUIOpen is raised again each time.
        /// </summary>
        public void LoadValues()
        {
            _ui.lblBasicAmt.Text = _invoice.BasicAmt.ToString(VeldeBex.AppContext.NumberFormatAmount);
            _ui.lblPromoAmt.Text = _invoice.PromoAmt.ToString(VeldeBex.AppContext.NumberFormatAmount);
            _ui.lblGrossAmt.Text = _invoice.GrossAmt.ToString(VeldeBex.AppContext.NumberFormatAmount);
            _ui.lblDiscountAmt.Text = _invoice.IDiscountAmt.ToString(VeldeBex.AppContext.NumberFormatAmount);
            _ui.lblExTaxAmt.Text = _invoice.ExTaxAmt.ToString(VeldeBex.AppContext.NumberFormatAmount);
            _ui.lblNetAmt.Text = _invoice.NetAmt.ToString();
            if (_firstLoad)
            {
                _ui.lblPromotionClearStatus.Visible = false;
                _ui.btnClearPromotion.Enabled = _canClearPromotions;
                _ui.btnResumePromo.Enabled = false;
            }
            else
            {
                // Once a promotion button has been used, Clear and Resume are never enabled
                // together. An empty PromotionClearMode enables only Clear, and any non-empty mode
                // enables only Resume. Both stay disabled without the permission.
                _ui.btnClearPromotion.Enabled = _canClearPromotions && (_invoice.PromotionClearMode == string.Empty);
                _ui.btnResumePromo.Enabled = _canClearPromotions && (_invoice.PromotionClearMode != string.Empty);
            }

            _ui.btnOK.Focus();

            OnMOPUIOpen(this, new GlobalEventArgs(EventArgs.Empty));
        }


        #region Private
        /// <summary>
        /// Called first in OK so none of the three buttons can be pressed again while the slip is
        /// being issued.
        /// </summary>
        private void DisableAllButtons()
        {
            _ui.btnOK.Enabled = false;
            _ui.btnClearPromotion.Enabled = false;
            _ui.btnResumePromo.Enabled = false;
        }

        /// <summary>
        /// Runs four stages in order, each in its own try/catch: issue the slip, print, start a new
        /// invoice, then remove the views and raise events. Only an empty slip or a failed issue
        /// stops the later stages. Print, New or view-removal failures are logged and shown, and
        /// the stages after them still run. Example: if printing throws, the bill number is already
        /// stored on the terminal and a new invoice is still started.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int lastBillNo = 0;
            string lastBillFormat = string.Empty;
            bool result = false;
            try
            {
                DisableAllButtons();

                if (_invoice.POSBillItems.Count == 0)
                {
                    WindowsHelper.ShowMessage("No items found in delivery slip. Nothing to save.",
                        MessageBoxIcon.Exclamation,
                        MessageBoxButtons.OK);
                    return;
                }

                // The mode is set to DeliverySlip just before IssueDeliverySlip. That call returns
                // the new bill number and its format through out parameters, and both feed the
                // terminal update and the print call.
                _invoice.SetOperationMode(OperationModes.DeliverySlip);
                _invoice.IssueDeliverySlip(out lastBillNo, out lastBillFormat);
                result = true;
            }
            catch (Exception ex)
            {
                Logger.LogToFile("DeliverySlipSummaryPresenter.btnOK_Click() - Invoice.Save() failed.");
                Logger.LogError(ex);
                WindowsHelper.ShowMessage("DeliverySlipSummaryPresenter.btnOK_Click() - Invoice.Save() failed."
                                        + Environment.NewLine + Environment.NewLine
                                        + "Reason: " + ex.Message, MessageBoxIcon.Error);
            }

            // result is true only if IssueDeliverySlip returned without throwing. After a failed
            // issue the method stops here, so nothing is stored on the terminal, printed or reset.
            if (!result) return;

            _terminal.UpdateLastBillNoInCurrentTerminal(lastBillNo, lastBillFormat);
            // Print Invoice
            try
            {
               
                // The copy count comes from the NoOfDeliverySlipCopiesToPrint policy setting. A
                // non-numeric value makes Convert.ToInt32 throw into this stage's catch, which
                // skips both printing and the count increment.
                int printCnt = Convert.ToInt32(PolicySettingReader.Read("NoOfDeliverySlipCopiesToPrint"));
                TerminalPrintManager.Print(Report.UI.ReportType.DeliverySlip, lastBillNo, _invoice.OnlinePrintingState, printCnt);
                // The print count is raised by the same number of copies, and only after Print
                // returns without throwing.
                _invoice.IncrementDeliverySlipPrintCount(lastBillNo, printCnt);
            }
            catch (Exception ex)
            {
                Logger.LogToFile("DeliverySlipSummaryPresenter.btnOK_Click() - Print() failed.");
                Logger.LogError(ex);
                string error_msg = "DeliverySlipSummaryPresenter.btnOK_Click() - Print() failed. Reason is specified below. For detailed error information, refer the log file."
                                      + Environment.NewLine + Environment.NewLine + ex.GetType().Name + ": " + ex.Message;
                WindowsHelper.ShowMessage(error_msg, MessageBoxIcon.Error);
            }

            //Call New Invoice
            try
            {
                // Runs even after a print error, so the next slip always starts from a new invoice
                // unless New itself throws.
                _invoice.New();
                _invoice.clearDictionary();
            }
            catch (Exception ex)
            {
                Logger.LogToFile("DeliverySlipSummaryPresenter.btnOK_Click() - Invoice.New() failed.");
                Logger.LogError(ex);
                WindowsHelper.ShowMessage("DeliverySlipSummaryPresenter.btnOK_Click() - Invoice.New() failed."
                    + Environment.NewLine + Environment.NewLine
                    + "Reason: " + ex.Message, MessageBoxIcon.Error);
            }

            try
            {
                // The view is removed from its parent first. If the active region is not TASKPAD,
                // no other views are removed, but MOPUIClose and DeliverySlipAdded are still raised.
                _ui.Parent.Controls.Remove(_ui);
                string activeRegionName = VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetActiveRegionName();
                //if display region name is Taskpad then clear taskpad view except taskpad user control
                if (activeRegionName == "TASKPAD")
                {
                    // All views of the region are listed first and then removed one by one by
                    // registered name.
                    List<VeldeBex.Windows.Forms.Composite.ViewPart> viewParts = VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(activeRegionName).GetAllViews();
                    foreach (VeldeBex.Windows.Forms.Composite.ViewPart v in viewParts)
                    {
                        if (v.RegisteredName != "TaskPad")
                            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(activeRegionName).RemoveView(v.RegisteredName);
                    }
                }
                // Both events are raised only if view removal finished without throwing. A failure
                // there skips them and only shows the error.
                OnMOPUIClose(this, new GlobalEventArgs(EventArgs.Empty));
                OnDeliverySlipAdded(this, new GlobalEventArgs(EventArgs.Empty));
            }
            catch (Exception ex)
            {
                Logger.LogToFile("DeliverySlipPresenter.btnOK_Click() - Remove Regions failed.");
                Logger.LogError(ex);
                WindowsHelper.ShowMessage("DeliverySlipPresenter.btnOK_Click() - Remove Regions failed."
                    + Environment.NewLine + Environment.NewLine
                    + "Reason: " + ex.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the view, then raises MOPUIClose followed by DeliverySlipUICancelled, without
        /// touching the invoice. Exceptions go through the WinFormUIPolicy exception policy and are
        /// rethrown only when the policy says so.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.Parent.Controls.Remove(_ui);
                OnMOPUIClose(this, new GlobalEventArgs(EventArgs.Empty));
                OnDeliverySlipUICancelled(this, new GlobalEventArgs(EventArgs.Empty));
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Escape repeats the Cancel steps, but without the exception-policy wrapper.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                _ui.Parent.Controls.Remove(_ui);
                OnMOPUIClose(this, new GlobalEventArgs(EventArgs.Empty));
                OnDeliverySlipUICancelled(this, new GlobalEventArgs(EventArgs.Empty));
            }
        }

        /// <summary>
        /// Clears promotions only for items that have no manual discount, then reloads the totals
        /// and the button states. _firstLoad must be cleared before LoadValues; otherwise
        /// LoadValues would re-enable Clear and disable Resume whatever the new clear mode is.
        /// PromoCleared is raised with "I" as its argument.
        /// </summary>
        private void btnPromotion_Click(object sender, EventArgs e)
        {
            try
            {
                _firstLoad = false;
                _invoice.ClearPromotions(Business.Promotion.PromotionScopes.PromotionsForItemHavingNoManualDiscount);
                this.LoadValues();
                // The status label is set after LoadValues, because LoadValues only touches this
                // label on the first load.
                _ui.lblPromotionClearStatus.Visible = true;
                _ui.lblPromotionClearStatus.Text = "All promotions cleared.";
                this.OnPromoCleared(this, new GlobalEventArgs("I"));
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }

        }

        /// <summary>
        /// Calls ResolvePromo on the invoice, then reloads with _firstLoad off so the two buttons
        /// follow the invoice's clear mode. It then hides the cleared-status label and raises
        /// PromoResumed.
        /// </summary>
        private void btnResumePromo_Click(object sender, EventArgs e)
        {
            try
            {
                _firstLoad = false;
                _invoice.ResolvePromo();
                this.LoadValues();
                _ui.lblPromotionClearStatus.Visible = false;
                this.OnPromoResumed(this, new GlobalEventArgs(EventArgs.Empty));
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        #endregion Private
    }
}
