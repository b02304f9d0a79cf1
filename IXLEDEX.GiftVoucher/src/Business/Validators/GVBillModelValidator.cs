/*
 * Checks a gift voucher bill before it is saved, as an Enterprise Library validator. DoValidate
 * works through the bill's session dates, customer, amounts, balance status and GVBillMOPs payment
 * rows in turn, reading store policies through PolicySettingReader and the dates from AppContext.
 * Most failures are added to the shared ValidationResults and checking goes on, so one call can
 * report many problems. The credit-note checks for a new bill throw BLLException instead, which
 * ends validation at the first failure and skips every check after them.
 */
namespace IXLEDEX.GiftVoucher.Business.Validators
{
    using System;
    using System.Resources;
    using System.Globalization;
    using System.Text;

    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System.Linq;
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Security;
    using VeldeBex.Security.Business;
    using NPOS.Types;
    using NPOS.Types.GiftVoucher;
    using System.Data;
    using AppContext = VeldeBex.AppContext;
    using BalanceStatus = NPOS.Types.POS.BalanceStatus;

    public class GVBillModelValidator : Validator<GVBillModel>
    {
        /// <summary>
        /// With no template passed in, the null reaches the base class, and DefaultMessageTemplate
        /// below supplies the text.
        /// </summary>
        public GVBillModelValidator()
            : this(null)
        {
        }

        public GVBillModelValidator(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        protected override void DoValidate(GVBillModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            GVBillModel invoice = objectToValidate;

            string message;

            // Only the date parts are compared, so the clock moving within the login day passes. A
            // calendar day later than the login day is reported.
            if (AppContext.CurrentDate.Date > AppContext.LoginDate.Date)
            {
                message = string.Format(AppContext.ResourceManager.GetString("Invoice_SystemDateMovedAheadBlock"), AppContext.CurrentDate.ToString(AppContext.ShortDateTimeFormat), AppContext.LoginDate.ToString(AppContext.ShortDateTimeFormat));
                this.LogValidationResult(validationResults, message, currentTarget, key);
            }

            // This is the reverse case, where the clock shows an earlier day than login. Both
            // messages take the current and login dates in the same short format.
            if (AppContext.CurrentDate.Date < AppContext.LoginDate.Date)
            {
                message = string.Format(AppContext.ResourceManager.GetString("Invoice_SystemDateMovedBackBlock"), AppContext.CurrentDate.ToString(AppContext.ShortDateTimeFormat), AppContext.LoginDate.ToString(AppContext.ShortDateTimeFormat));
                this.LogValidationResult(validationResults, message, currentTarget, key);
            }

            // Here the policy is converted to a boolean, and when it is true a bill without a
            // customer is reported. The same setting is read again below as text and compared with
            // "Never".
            if (DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("CustomerMandatoryGVBill")))
            {
                if (!invoice.Customer.HasValue)
                    this.LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("Generic_CustomerSelectionMandatory")), currentTarget, key);
            }

            //Validation for gift voucher bill date greater than gift voucher settled date
            if (invoice.IsBillDateSettled())
                this.LogValidationResult(validationResults,
                    string.Format(AppContext.ResourceManager.GetString("GiftVoucher_BillDateGreaterThanSettledDate"), AppContext.CurrentDate), 
                    currentTarget, key);

            // An empty voucher table is reported, but checking continues.
            if (invoice.GiftVouchers.Rows.Count == 0)
                this.LogValidationResult(validationResults, string.Format("No gift voucher is selected. Please select a gift voucher."), currentTarget, key);
            
            // For bills that are not new, any gap between net amount and paid amount is reported,
            // whether the bill is under- or over-paid.
            if (invoice.NetAmount != invoice.PaidAmt && !invoice.IsNew)                
                this.LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("GVBill_NetPayableNotEqualToPaidAmtCheck"), invoice.NetPayable, invoice.PaidAmt), currentTarget, key);                   

            // This applies to new and existing bills, and a zero or negative net amount needs no
            // tender. For example, net 100 with 80 paid is reported, while 120 paid passes this
            // test.
            if (invoice.NetAmount > 0)
            {
                if (invoice.PaidAmt < invoice.NetAmount)
                    this.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Invoice_InsufficientAmountTendered"), currentTarget, key);                
            }

            // A Cash balance passes when the bill is being saved as a credit note or when the
            // AllowCashRefund policy is true.
            if (invoice.BillBalanceStatus == BalanceStatus.Cash)
            {
                if (!invoice._saveAsCreditNote)
                    if (!Convert.ToBoolean(PolicySettingReader.Read("AllowCashRefund")))                    
                        this.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Invoice_CashRefund_NotAllowed"), currentTarget, key);

            }

            if (invoice.BillBalanceStatus == BalanceStatus.Change)
            {
                // This sums BaseTender over cash rows that have a tender. Compute returns DBNull
                // when no row matches, hence the fallback to zero.
                object cashTotal = invoice.GVBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='CSH'");
                decimal retCashTotal = cashTotal == DBNull.Value ? 0.00m : (decimal)cashTotal;
                // Change must be strictly less than the cash tendered. For example, cash 50 with
                // change 50 is reported, while change 49.99 passes.
                if (retCashTotal <= invoice.ChangeRefund)
                    this.LogValidationResult(validationResults, string.Format("Change cannot be more than or equal to the amount tendered in cash."), currentTarget, key);
            }

            // These credit-note rules run only for new bills. Each one throws, so a failure here
            // stops every later check.
            if (invoice.IsNew)
            {
                if (invoice._saveAsCreditNote)
                {
                    if (!invoice._canIssueCreditNote)
                    {
                        message = string.Format(AppContext.ResourceManager.GetString("GVBill_CreditNote_IssuingNotAllowed"));
                        throw new BLLException(message);
                    }

                    string customerMandatory = PolicySettingReader.Read("CustomerMandatoryGVBill").ToString();
                    // Any policy value other than "Never" makes a customer required for a credit
                    // note.
                    if (customerMandatory != "Never" && !invoice.Customer.HasValue)
                    {
                        message = string.Format(AppContext.ResourceManager.GetString("CreditNote_Issuing_Customer_selection_IsMandatory"));
                        throw new BLLException(message);
                    }

                    // A credit note can only be issued when the balance status is Cash.
                    if (invoice.BillBalanceStatus != BalanceStatus.Cash)
                    {
                        message = string.Format(AppContext.ResourceManager.GetString("Invoice_CreditNote_NoRefundToBeMade"));
                        throw new BLLException(message);
                    }

                    if (!invoice._creditNoteDocSchemeAvailable)
                    {
                        message = string.Format(AppContext.ResourceManager.GetString("Invoice_CreditNote_DocSchemeNotAvailable"));
                        throw new BLLException(message);
                    }
                }
            }

            DataRow[] rws; string billNo; string customerId;
            // Each payment row tagged with a credit-note customer must match the bill's customer.
            // Rows whose id converts to an empty string are skipped.
            rws = invoice.GVBillMOPs.Select("CreditNoteCustomerId is NOT NULL");

            foreach (DataRow dr in rws)
            {
                customerId = DBValueToCLRConverter.ToString(dr["CreditNoteCustomerId"], "");
                billNo = DBValueToCLRConverter.ToString(dr["CreditNoteNumber"], "");
                message = string.Format(AppContext.ResourceManager.GetString("Invoice_CreditNote_OtherCustomerTagged"), billNo, invoice.Customer.CustomerName);
                if (!string.IsNullOrEmpty(customerId))
                    if (customerId != invoice.Customer.CustomerId)
                        this.LogValidationResult(validationResults, message, currentTarget, key);
            }

            DataRow[] rwForRedemptionToken;
            int tokenId;
            string memberCardNo;
            string memberTokenNo;
            // Rows carrying a redemption token are compared with the card number of the bill's
            // customer. Unlike the credit-note loop, an empty member card number is still
            // compared.
            rwForRedemptionToken = invoice.GVBillMOPs.Select("LPRedemptionTokenId is NOT NULL");
            memberTokenNo = string.Empty;
            foreach (DataRow dr in rwForRedemptionToken)
            {
                memberCardNo = DBValueToCLRConverter.ToString(dr["LPRedemptionTokenMemberCardNo"], "");
                memberTokenNo = DBValueToCLRConverter.ToString(dr["LPRedemptionTokenNo"], "");
                tokenId = DBValueToCLRConverter.ToInt(dr["LPRedemptionTokenId"], 0);
                message = string.Format(AppContext.ResourceManager.GetString("Invoice_RedemptionToken_OtherMemberTagged"), memberTokenNo, memberCardNo);
                if (memberCardNo != invoice.Customer.Card.CardNo)
                    this.LogValidationResult(validationResults, message, currentTarget, key);
            }

            // Only EDC and WLT rows with a non-zero tender get the checks below.
            foreach (GiftVoucherCollection.GVBillMOPsRow billMop in invoice.GVBillMOPs)
            {
                string creditCardNo = string.Empty;
                if ((billMop.MOPType != "EDC" & billMop.MOPType != "WLT")) continue;
                if (billMop.Tender == 0) continue;  
               
               
                    if (invoice.IsNew)
                    {
                        if (billMop.MOPType == "WLT" && billMop.IsDetailNull())
                        {
                            this.LogValidationResult(
                                validationResults,
                                string.Format("Wallet payment is incomplete."),
                                currentTarget,
                                key);
                            // This leaves the whole row loop, so at most one wallet message is
                            // logged and the rows after it get no card-number check.
                            break;
                        }
                    }

                    //Validation for credit card number is not entered but mandatory
                    if (billMop.MOPType == "EDC")
                    {
                        object digits = PolicySettingReader.Read("CreditCardDigitsToCapture");
                        // A positive CreditCardDigitsToCapture policy makes the card number
                        // mandatory, and a null or empty CCNo is reported with the payment
                        // method's name.
                        if (digits != null && DBValueToCLRConverter.ToInt(digits, 0) > 0)
                        {
                            if (billMop.IsCCNoNull() || (!billMop.IsCCNoNull() && string.IsNullOrEmpty(billMop.CCNo)))
                            {
                                this.LogValidationResult(
                                    validationResults,
                                    string.Format(AppContext.ResourceManager.GetString("Invoice_MOP_CreditCardNoRequired"), billMop.MOPName),
                                    currentTarget,
                                    key);
                            }
                        }
                    }
               
            }

            // When the net amount is negative, no row may carry a positive tender. Only the first
            // such row is reported before the loop stops.
            if (invoice.NetAmount < 0)
            {
                foreach (GiftVoucherCollection.GVBillMOPsRow billMop in invoice.GVBillMOPs)
                {
                    if (billMop.Tender > 0)
                    {
                        this.LogValidationResult(
                            validationResults,
                            string.Format(AppContext.ResourceManager.GetString("Invoice_MOP_TenderingNotAllowedInNegativeBill"), billMop.MOPName),
                            currentTarget,
                            key);
                        break;
                    }
                }
            }

            // A discount larger than the gross amount is reported with both values.
            if (invoice.DiscountAmount > invoice.GrossAmount)
                this.LogValidationResult(
                    validationResults,
                    string.Format(AppContext.ResourceManager.GetString("GVBill_DiscountAmtGreaterThanGross"), invoice.GrossAmount, invoice.DiscountAmount),
                    currentTarget,
                    key);

            // Card tenders are summed the same way as cash above. A total above the net amount is
            // reported, so card 120 on net 100 fails while 100 passes.
            object creditCardTotal = invoice.GVBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='EDC'");

            decimal retCreditCardTotal = creditCardTotal == DBNull.Value ? 0.00m : (decimal)creditCardTotal;
            if (retCreditCardTotal>0)
            {
                if (retCreditCardTotal > invoice.NetAmount)
                {
                    this.LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("GVBill_MOP_OvertenderingNotAllowedInCreditCard")),
                        currentTarget, key);
                }
            }            
        }
        
        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot save."; }
        }

        /// <summary>
        /// The template is formatted with the object as {0} and the key as {1}. The default
        /// template has no placeholders, so it comes back unchanged.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return string.Format(CultureInfo.CurrentCulture, this.DefaultMessageTemplate, objectToValidate, key);
        }
    }    
}
