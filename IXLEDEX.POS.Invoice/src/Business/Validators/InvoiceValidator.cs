/*
 * Validates a point-of-sale bill before it is saved, adding each failed rule to the results passed
 * in by the validation framework. The checks run in a fixed order: system date against login date,
 * open session, items present, settlement, customer policies, tender amounts, credit and debit
 * note rules, the bill's payment rows, return items, salesperson tagging and delivery slips. Most
 * failures are logged so that checking goes on. Credit and debit note preconditions throw a
 * BLLException instead. A return item tied to another customer or member logs one message and
 * returns, which skips the salesperson and delivery slip checks. The attribute class builds a
 * fresh validator for the framework.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Security.Business;
using IXLEDEX.POS.Terminal.Business;
using System.Linq;
using VeldeBex.Core;
using App = VeldeBex.AppContext;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.Business.Validators
{
    public class InvoiceValidator : Validator<InvoiceModel>
    {
        /// <summary>
        /// Set at the start of each DoValidate call from the Unity container and read again in the
        /// return item loop, so it always holds the terminal from the latest call.
        /// </summary>
        ICurrentTerminal _currentTerminal;
        /// <summary>
        /// Passes a null message template, so the base class gets both a null template and a null
        /// tag.
        /// </summary>
        public InvoiceValidator() : this(null)
        {
        }

        public InvoiceValidator(string messageTemplate) : base(messageTemplate, null)
        {
        }

        /// <summary>
        /// Never returns a value. It reports through validationResults, by throwing BLLException,
        /// or by returning early in the return item loop.
        /// </summary>
        protected override void DoValidate(InvoiceModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            string reason;
            InvoiceModel invoice = objectToValidate;
            _currentTerminal = Unity.Instance.Resolve<ICurrentTerminal>();
            
            // Only the calendar day is compared, so a later time on the login day passes. The two
            // date checks exclude each other, and at most one message is logged.
            if (AppContext.CurrentDate.Date > AppContext.LoginDate.Date)
            {
                reason = string.Format(App.ResourceManager.GetString("Invoice_SystemDateMovedAheadBlock"),
                  AppContext.CurrentDate.ToString(AppContext.ShortDateTimeFormat),
                  AppContext.LoginDate.ToString(AppContext.ShortDateTimeFormat));

                LogValidationResult(validationResults, reason, currentTarget, key);
            }

            if (AppContext.CurrentDate.Date < AppContext.LoginDate.Date)
            {
                reason = string.Format(App.ResourceManager.GetString("Invoice_SystemDateMovedBackBlock"),
                  AppContext.CurrentDate.ToString(AppContext.ShortDateTimeFormat),
                  AppContext.LoginDate.ToString(AppContext.ShortDateTimeFormat));

                LogValidationResult(validationResults, reason, currentTarget, key);
            }

            // HasValue false on the current session, cast to InfoObjectBase, means no session is
            // open, and saving is refused.
            if (!((InfoObjectBase)_currentTerminal.CurrentSession).HasValue)
                LogValidationResult(validationResults, App.ResourceManager.GetString("Invoice_BillSaveNotAllowedInClosedSession"), currentTarget, key);

            // No items present?
            if (invoice.POSBillItems.Count == 0)
                LogValidationResult(validationResults, App.ResourceManager.GetString("Invoice_NoItemPresent"), currentTarget, key);

            // Bill date is greater than current settled date?
            if (invoice.IsBillDateSettled())
                LogValidationResult(validationResults, string.Format(App.ResourceManager.GetString("Invoice_BillDateGreaterThanSettledDate"), App.CurrentDate), currentTarget, key);

            // Bill threshold crossed?
            string msg2 = "";
            // The message text comes from the invoice's own threshold check through the out
            // parameter.
            if (invoice.IsSettlementThresholdCrossed(out msg2))
                LogValidationResult(validationResults, string.Format(msg2), currentTarget, key);


            // Is customer mandatory in bill?
            if (DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("CustomerMandatoryPOSBill")))
            {
                // When both customer policies are on and the bill has no customer, the same
                // message is logged twice.
                if (!invoice.Customer.HasValue)
                    LogValidationResult(validationResults,
                        String.Format(App.ResourceManager.GetString("Generic_CustomerSelectionMandatory")),
                        currentTarget, key);
            }
            // Is customer mandatory in DS?
            if (DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("CustomerMandatoryInDS")))
            {
                if (!invoice.Customer.HasValue)
                    LogValidationResult(validationResults,
                        String.Format(App.ResourceManager.GetString("Generic_CustomerSelectionMandatory")),
                        currentTarget, key);
            }

            // Net payable greater than zero
            if (invoice.NetPayable > 0)
            {
                // Debit note
                if (!invoice._saveAsDebitNote)
                {
                    // A bill with NetPayable 500 and PaidAmt 450 fails here unless it is saved as
                    // a debit note, which leaves the rest due.
                    if (invoice.PaidAmt < invoice.NetPayable)
                        LogValidationResult(validationResults, App.ResourceManager.GetString("Invoice_InsufficientAmountTendered"), currentTarget, key);
                }
            }

            // When change is to be refunded
            if (invoice.BillBalanceStatus == BalanceStatus.Refund)
            {
                // Bypass check for credit note refund.
                if (!invoice._saveAsCreditNote)
                    if (!Convert.ToBoolean(PolicySettingReader.Read("AllowCashRefund")))
                        LogValidationResult(validationResults, App.ResourceManager.GetString("Invoice_CashRefund_NotAllowed"), currentTarget, key);
            }

            if (invoice.BillBalanceStatus == BalanceStatus.Change)
            {
                // Adds up BaseTender over cash rows that have a tender. No matching row gives
                // DBNull, which becomes zero.
                object val = invoice.POSBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='CSH'");
                decimal cashTender = val == DBNull.Value ? (decimal)0.00 : (decimal)val;

                // Change must be strictly less than the cash tendered. With 500 tendered in cash,
                // change of 500 fails and change of 499 passes. With no cash rows, any change of
                // zero or more fails.
                if (cashTender <= invoice.ChangeRefund)
                    LogValidationResult(validationResults,
                     string.Format("Change cannot be more than or equal to the amount tendered in cash."),
                    currentTarget, key);
            }


            // Each credit note rule throws at its first failure, so later checks and the results
            // already logged are not returned. The rules are permission, customer policy, refund
            // status and document scheme.
            if (invoice._saveAsCreditNote)
            {
                if (!invoice._canIssueCreditNote)
                {
                    reason = string.Format(App.ResourceManager.GetString("Invoice_CreditNote_IssuingNotAllowed"));
                    throw new BLLException(reason);
                }

                string policyCustomerInBill = PolicySettingReader.Read
                    ("CustomerMandatoryPOSBill").ToString();

                // The raw policy value is turned into a string and compared by case-sensitive
                // equality. Any value other than exactly "Never" requires a customer.
                if (policyCustomerInBill != "Never")
                {
                    if (!invoice.Customer.HasValue)
                    {
                        reason = string.Format(App.ResourceManager.GetString("CreditNote_Issuing_Customer_selection_IsMandatory"));
                        throw new BLLException(reason);
                    }
                }

                if (invoice.BillBalanceStatus != BalanceStatus.Refund)
                {
                    reason = string.Format(App.ResourceManager.GetString("Invoice_CreditNote_NoRefundToBeMade"));
                    throw new BLLException(reason);
                }

                if (!invoice._creditNoteDocSchemeAvailable)
                {
                    reason = string.Format(App.ResourceManager.GetString("Invoice_CreditNote_DocSchemeNotAvailable"));
                    throw new BLLException(reason);
                }
            }

            // Every payment row that carries a credit note customer must match the bill's customer
            // id as a string, and each mismatched row logs its own message naming its credit note
            // number.
            System.Data.DataRow[] creditNoteRows = invoice.POSBillMOPs.Select("CreditNoteCustomerId is NOT NULL");
            foreach (System.Data.DataRow creditNoteRow in creditNoteRows)
            {
                string cnCustomerId = DBValueToCLRConverter.ToString(creditNoteRow["CreditNoteCustomerId"], "");
                string cnNumber = DBValueToCLRConverter.ToString(creditNoteRow["CreditNoteNumber"], "");

                reason = string.Format(App.ResourceManager.GetString("Invoice_CreditNote_OtherCustomerTagged"),
                    cnNumber, invoice.Customer.CustomerName);

                if (cnCustomerId != invoice.Customer.CustomerId)
                    LogValidationResult(validationResults, reason, currentTarget, key);
            }

            // A debit note needs issue permission, a Clear balance, an available document scheme
            // and a customer, checked in that order. Each failure throws.
            if (invoice._saveAsDebitNote)
            {
                if (!invoice.CanIssueDebitNoteInPOSBill())
                {
                    reason = string.Format(App.ResourceManager.GetString("Invoice_DebitNote_IssuingNotAllowed"));
                    throw new BLLException(reason);
                }

                if (invoice.BillBalanceStatus != BalanceStatus.Clear)
                {
                    reason = string.Format(App.ResourceManager.GetString("Invoice_DebitNote_NoAmountIsDue"));
                    throw new BLLException(reason);
                }

                if (!invoice._debitNoteDocSchemeAvailable)
                {
                    reason = string.Format(App.ResourceManager.GetString("Invoice_DebitNote_DocSchemeNotAvailable"));
                    throw new BLLException(reason);
                }

                if (!invoice.Customer.HasValue)
                {
                    reason = string.Format(App.ResourceManager.GetString("Invoice_DebitNote_CustomerNotAvailable"));
                    throw new BLLException(reason);
                }
            }

            // Each loyalty redemption token row must carry the same member card number as the bill
            // customer's card. Every mismatched row logs a message.
            System.Data.DataRow[] redemptionTokenRows = invoice.POSBillMOPs.Select("LPRedemptionTokenId is NOT NULL");
            string lpRedemptionTokenNo = string.Empty;
            foreach (System.Data.DataRow redemptionTokenRow in redemptionTokenRows)
            {
                string lpCardNo =
                    DBValueToCLRConverter.ToString(redemptionTokenRow["LPRedemptionTokenMemberCardNo"], "");
                lpRedemptionTokenNo =
                    DBValueToCLRConverter.ToString(redemptionTokenRow["LPRedemptionTokenNo"], "");
                int lpTokenId = DBValueToCLRConverter.ToInt(redemptionTokenRow["LPRedemptionTokenId"], 0);

                reason = string.Format(App.ResourceManager.GetString("Invoice_RedemptionToken_OtherMemberTagged"),
                    lpRedemptionTokenNo, lpCardNo);

                if (lpCardNo != invoice.Customer.Card.CardNo)
                    LogValidationResult(validationResults, reason, currentTarget, key);
            }

            // Only EDC and WLT rows with a non-zero tender are examined. A wallet row without
            // detail, or a plugin EDC row without a reference, logs one message and stops the
            // loop, so later rows are not checked at all.
            foreach (POSBillItemCollection.POSBillMOP mopRow in invoice.POSBillMOPs.Rows)
            {
                string paymentDetail = string.Empty;

                // Only EDC and wallet payments are validated here.
                if (mopRow.MOPType != "EDC" && mopRow.MOPType != "WLT")
                    continue;

                if (mopRow.Tender == 0)
                    continue;

                if (mopRow.MOPType == "WLT" && mopRow.IsDetailNull())
                {
                    LogValidationResult(validationResults, string.Format("Wallet payment is incomplete.", mopRow.MOPName), currentTarget, key);
                    break;
                }

                // An EDC tender without a plugin needs a card number whenever policy asks for more
                // than zero digits. An EDC tender with a plugin instead needs a third-party
                // reference from that plugin. A null plugin name counts as no plugin.
                if (mopRow.MOPType == "EDC" && string.IsNullOrEmpty(mopRow.PluginAssemblyName))
                {
                    // A missing policy value, or one that converts to zero or less, turns off the
                    // card number requirement.
                    object val = PolicySettingReader.Read("CreditCardDigitsToCapture");
                    if (val != null && DBValueToCLRConverter.ToInt(val, 0) > 0)
                    {
                        // A card number that is null or empty both count as missing. This check
                        // does not stop the loop, so several rows can each log it.
                        if ((mopRow.IsCCNoNull()) || (!mopRow.IsCCNoNull() && string.IsNullOrEmpty(mopRow.CCNo)))
                        {
                            LogValidationResult(validationResults, string.Format(App.ResourceManager.GetString("Invoice_MOP_CreditCardNoRequired"), mopRow.MOPName), currentTarget, key);
                        }
                    }
                }

                if (mopRow.MOPType == "EDC" && !string.IsNullOrEmpty(mopRow.PluginAssemblyName))
                {
                    if (mopRow.IsTpBillRefNumberNull() || (!mopRow.IsTpBillRefNumberNull() && string.IsNullOrEmpty(mopRow.TpBillRefNumber)))
                    {
                        LogValidationResult(validationResults, string.Format("Payment for MOP {0} is not validated.", mopRow.MOPName), currentTarget, key);
                        break;
                    }
                }
            }


            // Bill is negative, but tenders provided
            if (invoice.NetPayable < 0)
            {
                // Only one message is logged, naming the first row with a positive tender.
                foreach (POSBillItemCollection.POSBillMOP mopRow in invoice.POSBillMOPs.Rows)
                {
                    if (mopRow.Tender > 0)
                    {
                        LogValidationResult(validationResults,
                            string.Format(App.ResourceManager.GetString("Invoice_MOP_TenderingNotAllowedInNegativeBill"),
                            mopRow.MOPName), currentTarget, key);
                        break;
                    }
                }
            }

            // Adds up BaseTender over EDC rows that have a tender. No match gives DBNull, which
            // becomes zero.
            object val2 = invoice.POSBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='EDC'");
            decimal creditCardTender = val2 == DBNull.Value ? (decimal)0.00 : (decimal)val2;

            if (creditCardTender > 0)
            {
                // Card tender may equal the amount payable but not go over it. With NetPayable
                // 300, an EDC total of 320 fails and 300 passes.
                if (creditCardTender > invoice.NetPayable)
                    LogValidationResult(validationResults,
                        string.Format(App.ResourceManager.GetString("Invoice_MOP_OvertenderingNotAllowedInCreditCard")),
                        currentTarget, key);
            }

            // An empty bill logs this message as well as the no-items message logged earlier.
            if (invoice.POSBillItems.Count == 0)
            {
                LogValidationResult(validationResults,
                    string.Format(App.ResourceManager.GetString("Invoice_BillWithoutItems")),
                    currentTarget, key);
            }

            // Return items cannot have customer if the bill does not have customer
            foreach (POSBillItemCollection.POSBillItem item in invoice.POSBillItems)
            {
                // Only return lines, meaning a quantity of zero or less, are checked. Lines with a
                // positive quantity are skipped.
                if (item.Qty > 0)
                    continue;

                // A return line with neither a referenced customer nor a referenced card has
                // nothing to match and is skipped.
                if (item.IsRefPOSBillCustomerIdNull() && item.IsRefPOSBillCardNoNull())
                    continue;

                if (!item.IsRefPOSBillCustomerIdNull())
                {
                    if (invoice.Customer.HasValue)
                    {
                        if (invoice.Customer.CustomerId != item.RefPOSBillCustomerId)
                        {
                            LogValidationResult(validationResults,
                                string.Format("Some of the returned items belong to bills of different customer than the one selected in this bill.\nReturn items must belong to same customer."),
                                currentTarget, key);
                            // Returning here ends the whole validation, so no other return line,
                            // salesperson check or delivery slip check runs.
                            return;
                        }
                    }
                    else
                    {
                        LogValidationResult(validationResults,
                            string.Format("Some of the returned items belong to bills containing customers. \nBills of return items and current bill must have same customer or no customers at all. Please select same customer in current bill."),
                            currentTarget, key);
                        return;
                    }
                }

                // Bypass the following validation for CRM integrated instances, as this check is to be done by CRM validator.
                if (!_currentTerminal.IsCRMIntegrated)
                {
                    // An empty card number is treated like a null one and skips the member check.
                    if (!item.IsRefPOSBillCardNoNull() && !string.IsNullOrEmpty(item.RefPOSBillCardNo))
                    {
                        if (invoice.Customer.Card.HasValue)
                        {
                            if (invoice.Customer.Card.CardNo != item.RefPOSBillCardNo)
                            {
                                LogValidationResult(validationResults,
                                    string.Format("Some of the returned items belong to bills of different member than the one selected in this bill.\nReturn items must belong to same member."),
                                    currentTarget, key);
                                return;
                            }
                        }
                        else
                        {
                            LogValidationResult(validationResults,
                                string.Format("Some of the returned items belong to bills containing members. \nBills of return items and current bill must have same member or no members at all. Please select same member in current bill."),
                                currentTarget, key);
                            return;
                        }
                    }
                }
            }

            // The invoice decides whether any line lacks a required salesperson. Here one general
            // message is logged.
            if (invoice.IsSalesPersonTaggingRequired())
                LogValidationResult(validationResults,
        string.Format("Sales person tagging is mandatory for all items as per current policy setting."),
        currentTarget, key);

            Dictionary<int, string> deliverySlipIdNumbers = new Dictionary<int, string>();
            // The out dictionary holds the slips that are tagged but have no items. Its values are
            // joined with commas.
            if (invoice.IsExtraDeliverySlipTagged(out deliverySlipIdNumbers))
            {
                string deliverySlips = string.Empty;
                foreach (KeyValuePair<int, string> item in deliverySlipIdNumbers)
                    deliverySlips += item.Value + ",";

                // Removes the trailing comma, so values A and B give "A,B".
                if (deliverySlips.EndsWith(","))
                    deliverySlips = deliverySlips.Remove(deliverySlips.LastIndexOf(','));

                LogValidationResult(validationResults,
                    string.Format("These delivery slips have no items in bill. Please remove following delivery slips:\n\nDelivery slips: " + deliverySlips),
                    currentTarget, key);
            }
        }

        /// <summary>
        /// A fixed English text that does not depend on any resource.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot save."; }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            // The template has no placeholders, so the object and the key do not change the text
            // returned.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }
    }

    public class InvoiceValidatorAttribute : ValidatorAttribute
    {

        /// <summary>
        /// Ignores targetType and returns a new validator with no template on every call.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new InvoiceValidator();
        }
    }
}
