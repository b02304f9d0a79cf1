/*
 * Exposes the current invoice's payment totals and discounts to a payment view as read-through
 * properties, some formatted as strings. The constructor resolves the invoice, task and terminal
 * objects from the Unity container and then subscribes to the invoice's PropertyChanged event.
 * OnDispose removes that subscription. Whatever invoice property changes, this class re-announces
 * only NetPayable and InvoiceDiscountDisplay, so a view bound to the other properties gets no
 * change notification from here.
 */
using System.ComponentModel;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using Microsoft.Practices.Unity;
using System;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class PaymentPresentation : PresentationModelBase
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        /// <summary>
        /// _invoice must be resolved before BindToDomainModels runs, because binding attaches a
        /// handler to it.
        /// </summary>
        public PaymentPresentation()
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            BindToDomainModels();
        }

        /// <summary>
        /// Detaches from the invoice before base disposal, the reverse of the constructor's
        /// binding.
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public decimal IGrossAmt { get { return _invoice.IGrossAmt; } }
        public decimal MDiscountAmt { get { return _invoice.MDiscountAmt; } }
        public DiscountInfo InvoiceDiscount { get { return _invoice.InvoiceDiscount; } }
        public string InvoiceDiscountDisplay { get { return GetDiscountDisplayFormat(); } }
        /// <summary>
        /// Returns the invoice's LPDiscountAmt in the application amount format only when the
        /// customer's card and its discount benefit both have values. Otherwise it returns the
        /// literal "0", which is not run through that format.
        /// </summary>
        public string LPDiscountAmt
        {
            get
            {
                if (_invoice.Customer.Card.HasValue)
                    if (_invoice.Customer.Card.DiscountBenefit.HasValue)
                        return _invoice.LPDiscountAmt.Value.ToString(AppContext.NumberFormatAmount);
                return "0";
            }
        }

        /// <summary>
        /// Follows the same two checks as LPDiscountAmt, returning an empty string when either the
        /// card or its benefit is absent.
        /// </summary>
        public string LPDiscountName
        {
            get
            {
                if (_invoice.Customer.Card.HasValue)
                    if (_invoice.Customer.Card.DiscountBenefit.HasValue)
                        return _invoice.Customer.Card.DiscountBenefit.BenefitName;
                return "";
            }
        }

        public decimal NetSale { get { return _invoice.NetAmt; } }
        public decimal RoundOff { get { return _invoice.RoundOff; } }
        public string NetPayable { get { return _invoice.NetPayable.ToString(AppContext.NumberFormatAmount); } }

        public decimal ExTaxAmt { get { return _invoice.ExTaxAmt; } }

        /// <summary>
        /// Basis "P" gives the factor followed by a percent sign, so a factor of 10 gives "10%".
        /// Basis "A" puts the currency symbol first, so with a "$" symbol a factor of 5 gives "$5".
        /// Any other basis leaves the result empty.
        /// </summary>
        public string GetDiscountDisplayFormat()
        {
            string discountDisplay = string.Empty;
            if (_invoice.InvoiceDiscount.Basis == "P")
                discountDisplay = _invoice.InvoiceDiscount.Factor + "%";
            if (_invoice.InvoiceDiscount.Basis == "A")
                discountDisplay = AppContext.CurrencySymbol + _invoice.InvoiceDiscount.Factor;
            return discountDisplay;
        }

        #region Event Handlers

        protected override void BindToDomainModels()
        {
            _invoice.PropertyChanged += new PropertyChangedEventHandler(_invoice_PropertyChanged);
        }

        /// <summary>
        /// A newly constructed delegate removes the earlier one because delegates compare equal
        /// when they have the same target and method.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            _invoice.PropertyChanged -= new PropertyChangedEventHandler(_invoice_PropertyChanged);
        }

        /// <summary>
        /// The changed property's name is ignored; both display values are recomputed on any
        /// change.
        /// </summary>
        private void _invoice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("NetPayable");
            OnPropertyChanged("InvoiceDiscountDisplay");
        }

        #endregion
    }
}
