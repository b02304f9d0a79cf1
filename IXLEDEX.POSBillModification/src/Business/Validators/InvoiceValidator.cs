/*
 * Checks a modified POS bill before it is saved. Each failed check adds its own message to the
 * shared results without stopping, so one call can report several failures. The checks cover paid
 * and payable totals, customer and PAN requirements, cash change and refund rules, card details on
 * each EDC payment row, and tendering in negative bills. Several checks depend on policy settings
 * that are read each time validation runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex;
using NPOS.Types.POSBillModification;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.ItemMaster;
using System.Globalization;
using VeldeBex.Security.Business;

namespace IXLEDEX.POSBillModification.Business.Validators {
    public class InvoiceValidator : Validator<POSBillModificationModel> {
        public InvoiceValidator()
            : this(null) { }

        /// <summary>
        /// The template is passed to the base with a null tag. The parameterless constructor passes
        /// a null template.
        /// </summary>
        public InvoiceValidator(string messageTemplate)
            : base(messageTemplate, null) { }

        protected override void DoValidate(POSBillModificationModel objectToValidate,
            object currentTarget, string key, ValidationResults validationResults) {
            POSBillModificationModel item = objectToValidate;

            // This is an exact equality test, so even a rounding difference fails. An underpaid
            // bill can therefore also be reported by the insufficient-tender check below.
            if (item.NetPayable != (item.PaidAmt)) {
                this.LogValidationResult(validationResults, string.Format(
                    VeldeBex.AppContext.ResourceManager.GetString("Invoice_PaidAmtCheck"),
                     item.NetPayable, item.PaidAmt), currentTarget, key);
            }

            if (DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("CustomerMandatoryPOSBill"))) {
                if (!item.Customer.HasValue) {
                    this.LogValidationResult(validationResults,
                        string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_CustomerSelectionMandatory")), currentTarget, key);
                }
            }

            if (item.NetPayable > decimal.Zero) {
                // A positive bill saved as a debit note is not held to the minimum tender here.
                if (!item._saveAsDebitNote) {
                    if (item.PaidAmt < item.NetPayable) {
                        this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Invoice_InsufficientAmountTendered"),
                            currentTarget, key);
                    }
                }
            }

            if (item.BillBalanceStatus == BalanceStatus.ChangeToCustomer) {
                // Compute gives DBNull when no cash rows match, which is treated as 0. Example:
                // 500 tendered in cash with 500 change fails, because the change must be strictly
                // less than the cash.
                object totalCash = item.POSBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='CSH'");
                decimal totalCashAmt = totalCash == DBNull.Value ? 0.00m : (decimal)totalCash;

                if (totalCashAmt <= item.ChangeRefundAmt) {
                    this.LogValidationResult(validationResults, string.Format("Change cannot be more than or equal to the amount tendered in cash."),
                        currentTarget, key);
                }
            }

            if (item.BillBalanceStatus == BalanceStatus.RefundToCustomer) {
                if (!item._saveAsCreditNote) {
                    // A refund that is not saved as a credit note is allowed only when the
                    // cash-refund policy is on.
                    if (!Convert.ToBoolean(PolicySettingReader.Read("AllowCashRefund"))) {
                        this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Invoice_CashRefund_NotAllowed"),
                            currentTarget, key);
                    }
                }
            }

            // Only EDC rows with a nonzero tender are checked. The continue statements limit each
            // row to at most one card message, and the card checks run only when the
            // digits-to-capture policy is set and positive.
            foreach (var mop in item.POSBillMOPs) {
                if (mop.MOPType != "EDC") {
                    continue;
                }
                else {
                    if (mop.Tender == decimal.Zero) {
                        continue;
                    }

                    object creditCardDigitsToCaptureObj = PolicySettingReader.Read("CreditCardDigitsToCapture");

                    if (creditCardDigitsToCaptureObj != null && DBValueToCLRConverter.ToInt(creditCardDigitsToCaptureObj, 0) > 0) {
                        int CreditCardDigitsToCapture = int.Parse(PolicySettingReader.Read("CreditCardDigitsToCapture").ToString());

                        // Example with 4 digits required: "12 " trims to 2 characters and is too
                        // short, " 1234" trims to 4 but is 5 characters long and counts as excess,
                        // and "1234" passes.
                        if (mop.IsCCNoNull() || (!mop.IsCCNoNull() && string.IsNullOrEmpty(mop.CCNo))) {
                            this.LogValidationResult(validationResults, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_CreditCardNoRequired"),
                                mop.MOPName), currentTarget, key);
                            continue;
                        }
                        else if (mop.CCNo.Trim().Length < CreditCardDigitsToCapture) {
                            this.LogValidationResult(validationResults, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_InsufficientCardDigitsCaptured"),
                                mop.MOPName, CreditCardDigitsToCapture), currentTarget, key);
                            continue;
                        }
                        else if (mop.CCNo.Length > CreditCardDigitsToCapture) {
                            this.LogValidationResult(validationResults, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_ExcessCardDigitsCaptured"),
                                mop.MOPName, CreditCardDigitsToCapture), currentTarget, key);
                            continue;
                        }
                        else {
                            long temp;
                            // A card number that is not numeric is accepted only when TPEDC is
                            // nonzero.
                            if (!long.TryParse(mop.CCNo, out temp) && mop.TPEDC == 0) {
                                this.LogValidationResult(validationResults, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_InvalidCardNo"),
                                   mop.MOPName), currentTarget, key);
                                continue;
                            }

                            if (!item.IsMOPPluginIntegrated()) {
                                if (!mop.IsCCValidUptoNull()) {
                                    if (!string.IsNullOrEmpty(mop.CCValidUpto)) {
                                        // "/" is treated as an empty expiry. The check only
                                        // verifies the MM/yy format and does not compare the date
                                        // with today.
                                        if (mop.CCValidUpto.Trim() != "/") {
                                            DateTime expiryDate;
                                            bool parsed = DateTime.TryParseExact(mop.CCValidUpto, "MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out expiryDate);
                                            if (!parsed) {
                                                this.LogValidationResult(validationResults, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_InvalidCardExpiryDate"),
                                                                                                                mop.CCNo), currentTarget, key);
                                                continue;
                                            }

                                        }
                                    }
                                }
                            }

                            DataRow[] foundRows;
                            // Single quotes are doubled so that the card number cannot break the
                            // filter expression. Excluding this row's own id means that each row
                            // of a duplicate pair reports the other.
                            foundRows = item.POSBillMOPs.Select("CCNo = '" + mop.CCNo.Replace("'", "''") + "' AND POSBillMOPId <> " + mop.POSBillMOPId);

                            if (foundRows.Length != 0) {
                                var dRow = (POSModifiableBillCollection.POSBillMOPsRow)foundRows[0];
                                this.LogValidationResult(validationResults, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_CardNoIsDuplicate"),
                                    mop.CCNo, dRow.MOPName), currentTarget, key);

                                continue;
                            }
                        }
                    }
                }
            }

            if (item.NetPayable < decimal.Zero) {
                // Only the first positive tender is reported, because of the break.
                foreach (var l in item.POSBillMOPs) {
                    if (l.Tender > decimal.Zero) {
                        this.LogValidationResult(validationResults, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_TenderingNotAllowedInNegativeBill"),
                            l.MOPName), currentTarget, key);
                        break;
                    }
                }
            }

            // The card tender total, summed by BaseTender, must not exceed NetPayable. With no
            // card tenders the sum is DBNull, which becomes 0, and the check is skipped.
            object sum = item.POSBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='EDC'");
            decimal sumAmt = sum == DBNull.Value ? 0.00m : (decimal)sum;
            if (sumAmt > decimal.Zero) {
                if (sumAmt > item.NetPayable) {
                    this.LogValidationResult(validationResults, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_OvertenderingNotAllowedInCreditCard")),
                        currentTarget, key);
                }
            }

            if (item.IsSalesPersonTaggingRequired()) {
                this.LogValidationResult(validationResults, string.Format("Sales person tagging is mandatory for all items as per current policy setting."),
                        currentTarget, key);
            }

            //PAN No attachment
            string PanNoRuleMessage = string.Empty;
            bool InvalidDetails = item.IsPANNotProvidedToTaggedCustomer(item.Customer, out PanNoRuleMessage);
            if (InvalidDetails) {
                this.LogValidationResult(validationResults, PanNoRuleMessage, currentTarget, key);
            }
        }

        /// <summary>
        /// GetMessage formats this template with the object and the key, but the template has no
        /// placeholders, so the text is returned unchanged.
        /// </summary>
        protected override string DefaultMessageTemplate {
            get { return "Invalid data. Cannot save."; }
        }

        protected override string GetMessage(object objectToValidate, string key) {
            return string.Format(CultureInfo.CurrentCulture,
                this.DefaultMessageTemplate, objectToValidate, key);
        }
    }
}
