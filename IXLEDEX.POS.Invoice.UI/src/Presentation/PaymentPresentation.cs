/*
 * Exposes the current invoice's totals, discounts and savings as values and formatted text for the
 * payment screen. Nearly every property reads the invoice on each access rather than caching.
 * Binding subscribes to the invoice's PropertyChanged, so any invoice change re-announces the two
 * derived strings, NetPayable and InvoiceDiscountDisplay.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;

using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.Discount;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class PaymentPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Private field

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        #endregion Private field

        #region Constructor

        public PaymentPresentation()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            BindToDomainModels();
        }

        #endregion Constructor

        #region DisposeManaged

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion DisposeManaged

        #region Properties
        public decimal IGrossAmt
        {
            get
            {
                return _invoice.IGrossAmt;
            }
        }

        public decimal MDiscountAmt
        {
            get
            {
                return _invoice.MDiscountAmt;
            }
        }
        
        public DiscountInfo InvoiceDiscount
        {
            get { return _invoice.InvoiceDiscount; }
        }

        public string InvoiceDiscountDisplay
        {
            get { return GetDiscountDisplayFormat(); }
        }

        /// <summary>
        /// Chooses which loyalty discount to show. The EMR_OFF loyalty type, Easy Rewardz in
        /// DISCOUNT redemption mode and the CAPILLARY1 CRM integration each show the invoice's
        /// loyalty discount. Otherwise the discount is shown only when the customer's card carries
        /// a discount benefit.
        /// </summary>
        public string LPDiscountAmt
        {
            get
            {
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR_OFF)
                {
                    // Formatted with the application's amount number format, as are the other
                    // branches.
                    return _invoice.LPDiscountAmt.Value.ToString(VeldeBex.AppContext.NumberFormatAmount); 
                }
                else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EASY_REWARDZ && _invoice.RedemptionMode.ToUpper().Trim() == "DISCOUNT")
                    return _invoice.LPDiscountAmt.Value.ToString(VeldeBex.AppContext.NumberFormatAmount);
                else if (_terminal.IsCRMIntegrated && _terminal.CRMIntegrationShortCode == "CAPILLARY1")
                    return _invoice.LPDiscountAmt.Value.ToString(VeldeBex.AppContext.NumberFormatAmount);
                else
                {
                    if (_invoice.Customer.Card.HasValue)
                        if (_invoice.Customer.Card.DiscountBenefit.HasValue)
                            return _invoice.LPDiscountAmt.Value.ToString(VeldeBex.AppContext.NumberFormatAmount);
                    // Shown unformatted as "0" when there is no card or the card has no discount
                    // benefit.
                    return "0";
                }
            }
        }

        /// <summary>
        /// Picks the label for LPDiscountAmt through the same branch order, falling back to the
        /// card's benefit name or an empty string.
        /// </summary>
        public string LPDiscountName
        {
            get
            {
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR_OFF)
                {
                    return "EMR LPDiscount";
                }
                else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EASY_REWARDZ && _invoice.RedemptionMode.ToUpper().Trim() == "DISCOUNT")
                    return "Easy Rewardz LPDiscount";
                else if (_terminal.IsCRMIntegrated && _terminal.CRMIntegrationShortCode == "CAPILLARY1")
                    return "Capillary LPDiscount";
                else {
                    if (_invoice.Customer.Card.HasValue)
                        if (_invoice.Customer.Card.DiscountBenefit.HasValue)
                            return _invoice.Customer.Card.DiscountBenefit.BenefitName;
                    return "";
                }
            }
        }

        public decimal NetSale
        {
            get
            {
                return _invoice.NetAmt;
            }
        }

        public decimal RoundOff
        {
            get
            {
                return _invoice.RoundOff;
            }
        }

        public string NetPayable
        {
            get
            {
                // Uses the application's amount format, unlike NetSale and RoundOff, which return
                // raw decimals.
                return _invoice.NetPayable.ToString(VeldeBex.AppContext.NumberFormatAmount);
            }
        }
        
        public decimal ExTaxAmt
        {
            get
            {
                return _invoice.ExTaxAmt;
                }
        }

        /// <summary>
        /// Adds the invoice discount and the promotion amount, e.g. 30 and 20 show as 50 in the
        /// amount format.
        /// </summary>
        public string TotalSavingsDisplay
        {
            get 
            {
                return (_invoice.DiscountAmt + _invoice.PromoAmt).ToString(VeldeBex.AppContext.NumberFormatAmount);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds the bill discount text from its basis: a percent discount names the discountable
        /// amount and any cap, an amount discount shows the currency symbol and factor, and any
        /// other basis gives an empty string.
        /// </summary>
        public string GetDiscountDisplayFormat()
        {
            string discount = string.Empty;

            if (_invoice.InvoiceDiscount.Basis == "P")
                if ((_invoice.InvoiceDiscount).HasValue)
                {
                    if (_invoice.InvoiceDiscount.MaxDiscAmt.HasValue)
                        discount = _invoice.InvoiceDiscount.Factor + "% of " + _invoice.GetDiscountableAmtForBillDiscount() + " upto " + _invoice.InvoiceDiscount.MaxDiscAmt;
                    else
                        discount = _invoice.InvoiceDiscount.Factor + "% of " + _invoice.GetDiscountableAmtForBillDiscount();
                }

            if (_invoice.InvoiceDiscount.Basis == "A")
                discount = VeldeBex.AppContext.CurrencySymbol + _invoice.InvoiceDiscount.Factor;

            return discount;
        }
        #endregion Methods

        #region Domain Model Dependent Properties

        #endregion Domain Model Dependent Properties

        #region Methods External Events Handler

        protected override void BindToDomainModels()
        {
            // Removed again in UnbindFromDomainModels, which OnDispose calls.
            _invoice.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_invoice_PropertyChanged);
        }

        protected override void UnbindFromDomainModels()
        {
            _invoice.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_invoice_PropertyChanged);
        }

        /// <summary>
        /// Ignores which invoice property changed and re-announces both display strings each time,
        /// so they are recomputed on every invoice update.
        /// </summary>
        private void _invoice_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("NetPayable");
            OnPropertyChanged("InvoiceDiscountDisplay");
        }

        #endregion Methods External Events Handler

        #region Utility Methods
        #endregion Utility Methods
    }
}
