/*
 * Drives the clear-promotions screen for the current invoice. The totals are read live from the
 * invoice and formatted to two decimals. Clearing maps a one-letter mode ("I", "M" or "B") to a
 * promotion scope, after first checking whether an EMR loyalty point or coupon is applied. After
 * clearing or resuming, it raises PromoCleared or PromoResumed, which the constructor registers
 * with the application event broker. A handler on invoice property changes keeps the totals,
 * status and enable flags current until disposal removes it and both publishers.
 */
using System;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.Business.Promotion;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using IXLEDEX.POS.Invoice.UI.Presentation;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms;
using VeldeBex.Types;
using IXLEDEX.Common;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class ClearPromotionPresentation : PresentationModelBase
    {
        #region GlobalEvent
        /// <summary>
        /// The event args carry the mode letter that ClearPromotions was given.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PromoCleared;
        private void OnPromoCleared(object sender, GlobalEventArgs e)
        {
            if (PromoCleared != null)
                this.PromoCleared(sender, e);
        }
        /// <summary>
        /// Its args wrap EventArgs.Empty, so listeners receive no mode.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PromoResumed;
        private void OnPromoResumed(object sender, GlobalEventArgs e)
        {
            if (PromoResumed != null)
                this.PromoResumed(sender, e);
        }

        #endregion
        #region Fields

        private IInvoice _invoice;
        private IXLEDEX.POS.Task.Business.ITask _task;        
        private IXLEDEX.POS.Terminal.Business.ICurrentTerminal _terminal;
        private decimal _itemPromotionTotal;
        private decimal _billPromotionTotal;
        private decimal _allPromotionTotal;
        #endregion

        #region Constructors

        public ClearPromotionPresentation()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Task.Business.ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Terminal.Business.ICurrentTerminal>();
            this.DisplayName = "Clear Promotions";
            
            // These names must match the ones passed to UnregisterPublisher in OnDispose, so the
            // same registrations are removed.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("PromoCleared", this, "PromoCleared");
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("PromoResumed", this, "PromoResumed");
            this.BindToDomainModels();
        }

        protected override void OnDispose()
        {
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("PromoCleared", this, "PromoCleared");
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("PromoResumed", this, "PromoResumed");
            this.UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion
        #region Public Members
        public string ItemPromotionTotalAmt
        { 
            get 
            {
                // For example, a PromoAmt of 12.5 shows as "12.50".
                return string.Format("{0:0.00}", _invoice.PromoAmt);
            }
        }
        public string BillPromotionTotalAmt
        {
            get
            {
                return string.Format("{0:0.00}", _invoice.MDiscountAmt);
            }
        }
        public string AllPromotionTotalAmt
        {
            get
            {
                // With a PromoAmt of 12.5 and an MDiscountAmt of 3, this yields "15.50".
                return string.Format("{0:0.00}", _invoice.PromoAmt + _invoice.MDiscountAmt);
            }
        }
        public string PromotionClearStatus
        {
            get
            {
                // The letters match those passed to ClearPromotions; any other value, including
                // the empty mode that the enable flags treat as nothing cleared, gives an empty
                // message.
                if (_invoice.PromotionClearMode == "I")
                    return "Item level promotions cleared.";
                else if (_invoice.PromotionClearMode == "M")
                    return "Bill level promotions cleared";
                else if (_invoice.PromotionClearMode == "B")
                    return "All promotions cleared";                
                else 
                    return "";
            }
        }

        public void ClearPromotions(string promoClearMode)
        {
            // CanClear may show a message box and refuse; in that case no scope is cleared and no
            // event or property change is raised.
            if (!CanClear()) return;

            // Each letter selects one scope; a letter outside these three clears nothing but still
            // raises PromoCleared with that letter.
            if (promoClearMode == "I")
                _invoice.ClearPromotions(PromotionScopes.Item);

            if (promoClearMode == "M")
                _invoice.ClearPromotions(PromotionScopes.Bill);

            if (promoClearMode == "B")
                _invoice.ClearPromotions(PromotionScopes.Both);

            OnPromoCleared(this, new GlobalEventArgs(promoClearMode));
            // Both enable flags depend on PromotionClearMode, so the view is told to re-read them.
            OnPropertyChanged("IsPromotionClearEnabled");
            OnPropertyChanged("IsPromotionResumeEnabled");
        }
        private bool CanClear()
        {
            bool canClear = true;
            // The EMR checks apply only when the invoice has no third-party loyalty; any other
            // loyalty value allows the clear outright.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.Nil )
            {
                EMRIntegrator integrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                // Settings are loaded before the checks below read the application context.
                integrator.LoadSettings();

                // A stored point response is checked before a coupon, so only one message is
                // shown; either one blocks the clear.
                if (VeldeBex.AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                {
                    WindowsHelper.ShowMessage("Loyalty point is applied. Cannot clear promotion.You can clear your point information and save the bill.", System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
                     canClear = false;
                }
                else if (VeldeBex.AppContext.HasSettings<EMRCoupon>("EMRCoupon")) 
                {
                    WindowsHelper.ShowMessage("Coupon is applied. Cannot clear promotion.You can clear your coupon information and save the bill.", System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
                    canClear = false;
                }
                else
                     canClear = true;
            }
            else
            {
                canClear = true;
            }

                return canClear;
        }
        private void ClearEMRRedemption(out bool canClear)
        {
            if (_invoice.ThirdPartyLoyalty != ThirdPartyLoyalty.Nil)
            {
                canClear = false; return;
            }

            EMRIntegrator integrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
            integrator.LoadSettings();

            if (VeldeBex.AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
            {
                WindowsHelper.ShowMessage("Loyalty point is applied. Cannot clear promotion.You can clear your point information and save the bill.", System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
                canClear = false; return;
            }
            else if (VeldeBex.AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
            {
                WindowsHelper.ShowMessage("Coupon is applied. Cannot clear promotion.You can clear your coupon information and save the bill.", System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
                canClear = false; return;
            }
            else canClear = false;
        
        }
        /// <summary>
        /// Resumes without the EMR checks that guard clearing.
        /// </summary>
        public void ResumePromotions()
        {
            _invoice.ResumePromotions();
            OnPromoResumed(this, new GlobalEventArgs(EventArgs.Empty));
            OnPropertyChanged("IsPromotionClearEnabled");
            OnPropertyChanged("IsPromotionResumeEnabled");
        }

        /// <summary>
        /// Clear and resume exclude each other: an empty PromotionClearMode means nothing is
        /// cleared, so only clear is offered; both also require the invoice to allow clearing.
        /// </summary>
        public bool IsPromotionClearEnabled
        {
            get 
            { 
                return _invoice.PromotionClearMode == string.Empty && _invoice.CanClearPromotions();
            }
        }
        public bool IsPromotionResumeEnabled
        {
            get
            {
                return _invoice.PromotionClearMode != string.Empty && _invoice.CanClearPromotions();
            }
        }
        #endregion
        #region Protected Members

        protected override void BindToDomainModels()
        {
            // Removal in UnbindFromDomainModels works with a new delegate because delegates to the
            // same method on the same object compare equal.
            _invoice.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_invoice_PropertyChanged);
        }

        protected override void UnbindFromDomainModels()
        {
            _invoice.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_invoice_PropertyChanged);

        }
        #endregion
        #region EventHandlers
        /// <summary>
        /// A mode change refreshes every display property, while an amount change refreshes its own
        /// total and the combined total.
        /// </summary>
        private void _invoice_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PromotionClearMode")
            {
                OnPropertyChanged("IsPromotionClearEnabled");
                OnPropertyChanged("IsPromotionResumeEnabled");
                OnPropertyChanged("ItemPromotionTotalAmt");
                OnPropertyChanged("BillPromotionTotalAmt");
                OnPropertyChanged("AllPromotionTotalAmt");
                OnPropertyChanged("PromotionClearStatus");
            }
            if (e.PropertyName == "PromoAmt")
            {
                OnPropertyChanged("ItemPromotionTotalAmt");
                OnPropertyChanged("AllPromotionTotalAmt");
            }
            if (e.PropertyName == "MDiscountAmt")
            {
                OnPropertyChanged("BillPromotionTotalAmt");
                OnPropertyChanged("AllPromotionTotalAmt");
            }
        }
        #endregion
    }
}
