/*
 * Checks a deposit or refund bill before it is saved, using the Enterprise Library validation
 * framework. DoValidate runs a fixed series of checks on the bill, its MOP DataTable rows, policy
 * values from PolicySettingReader and the application's current and login dates. Most failures are
 * added to the ValidationResults through LogValidationResult, so several problems can be reported
 * together. Credit and debit note issuing problems instead throw BLLException, which ends
 * validation at once. The attribute class creates this validator so it can be attached
 * declaratively.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using NPOS.Types;
using System.Data;
using VeldeBex.Security.Business;
using IXLEDEX.SharedBusiness;
using NPOS.LicenseHelper.Business;
using static NPOS.Types.DepRefBill.DepRefBillCollection;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DepRefBill.Business.Validators
{
    /// <summary>
    /// Validates the whole DepRefBillBase model rather than a single property, so every rule lives
    /// in DoValidate.
    /// </summary>
    public class DepRefBillModelValidator : Validator<DepRefBillBase>
    {
        /// <summary>
        /// Passes a null message template and a null tag to the base validator.
        /// </summary>
        public DepRefBillModelValidator() : this(null) { }
        public DepRefBillModelValidator(string messageTemplate) : base(messageTemplate, null) { }
        /// <summary>
        /// Checks run top to bottom and each failure adds one result. The credit and debit note
        /// checks throw, so checks after them are skipped and results already logged are not
        /// returned by this call.
        /// </summary>
        protected override void DoValidate(DepRefBillBase objectToValidate, Object currentTarget, string key, ValidationResults validationResults)
        {
            var depRefBill = objectToValidate;
            string msgKeyTmp;
            //1. Check for Future Date Billing
            if (VeldeBex.AppContext.CurrentDate.Date > VeldeBex.AppContext.LoginDate.Date)
            {
                //Current date should not be greater than Login date. Login date will have be Sales date for Day Ended terminals.
                msgKeyTmp = String.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_SystemDateMovedAheadBlock")
                            , AppContext.CurrentDate.ToString(AppContext.ShortDateTimeFormat)
                            , AppContext.LoginDate.ToString(AppContext.ShortDateTimeFormat));
                // Only the date parts are compared. For example, a current date of the 11th
                // against a login date of the 10th lands here.
                LogValidationResult(validationResults, msgKeyTmp, currentTarget, key);
            }
            // This test is the strict opposite of the one above, so at most one of the two
            // messages is logged. Equal dates pass both.
            if (VeldeBex.AppContext.CurrentDate.Date < VeldeBex.AppContext.LoginDate.Date)
            {
                msgKeyTmp = String.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_SystemDateMovedBackBlock")
                            , AppContext.CurrentDate.ToString(AppContext.ShortDateTimeFormat)
                            , AppContext.LoginDate.ToString(AppContext.ShortDateTimeFormat));
                LogValidationResult(validationResults, msgKeyTmp, currentTarget, key);
            }

            //5. Bill should have a customer
            if(VeldeBex.DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("CustomerMandatoryDepRefBill")))
            {
                // This applies only when the policy converts to true. A bill with no customer
                // selected is then rejected.
                if (depRefBill.Customer.HasValue == false)
                    LogValidationResult(validationResults, String.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_CustomerSelectionMandatory")), currentTarget, key);
            }

            //6 - Bill date should not be less than SettledDate
            if (depRefBill.IsBillDateSettled())
                LogValidationResult(validationResults, String.Format(VeldeBex.AppContext.ResourceManager.GetString("GiftVoucher_BillDateGreaterThanSettledDate"), AppContext.CurrentDate), currentTarget, key);

            if (depRefBill.BillBalanceStatus == NPOS.Types.DepRefBill.BalanceStatus.CashRefund)
            {
                // A cash refund saved as a credit note is not checked against the AllowCashRefund
                // policy. Otherwise that policy must read true.
                if(depRefBill._saveAsCreditNote == false)
                    if (Convert.ToBoolean(PolicySettingReader.Read("AllowCashRefund")) == false) LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Invoice_CashRefund_NotAllowed"), currentTarget, key);
            }

            if (depRefBill.BillBalanceStatus == NPOS.Types.DepRefBill.BalanceStatus.Change)
            {
                // Giving change is rejected when nothing was adjusted, unless the bill is saved as
                // a credit note.
                if (depRefBill.AdjustedAmount == decimal.Zero && depRefBill._saveAsCreditNote == false)
                    LogValidationResult(validationResults, AppContext.ResourceManager.GetString("DepRefBill_Change_NotAllowed"), currentTarget, key);

                // DataTable.Compute returns DBNull when no row matches, which is why the result is
                // tested before the cast. Only tendered CSH rows count.
                object cashMOPSum = depRefBill.DepRefBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='CSH'");
                decimal cashMOPs = 0.00M;
                if (cashMOPSum != DBNull.Value)
                    cashMOPs = (decimal)cashMOPSum;
                
                // Cash must be strictly greater than the balance. For example, cash of 500 against
                // a balance of 200 passes, but 200 against 200 fails.
                if (cashMOPs <= depRefBill.BalanceAmount && depRefBill._saveAsCreditNote == false)
                    LogValidationResult(validationResults, string.Format("Cash collection should be more than the change given to the customer."), currentTarget, key);
            }

            if (depRefBill.IsUDFEntryRequired())
                LogValidationResult(validationResults, String.Format("One or more Mandatory UDF present. Mandatory UDF can not be empty."), currentTarget, key);
            
            if (depRefBill._saveAsCreditNote == true)
            {
                // The throws below stop validation immediately instead of collecting a result.
                if (depRefBill._canIssueCreditNote == false)
                {
                    msgKeyTmp = String.Format(AppContext.ResourceManager.GetString("DepRefBill_CreditNote_IssuingNotAllowed"));
                    throw new VeldeBex.Core.BLLException(msgKeyTmp);
                }
                // The policy is compared here as text. Any value other than "Never" makes a
                // customer mandatory for credit notes, even though the earlier check converts the
                // same policy to a boolean.
                string mandatoryCustomer = PolicySettingReader.Read("CustomerMandatoryDepRefBill").ToString();
                if (mandatoryCustomer != "Never" && depRefBill.Customer.HasValue == false)
                {
                    msgKeyTmp = String.Format(AppContext.ResourceManager.GetString("CreditNote_Issuing_Customer_selection_IsMandatory"));
                    throw new VeldeBex.Core.BLLException(msgKeyTmp);
                }
                // A credit note also needs a document scheme before it can be saved.
                if (depRefBill._creditNoteDocSchemeAvailable == false)
                {
                    msgKeyTmp = String.Format(AppContext.ResourceManager.GetString("DepRefBill_CreditNote_DocSchemeNotAvailable"));
                    throw new VeldeBex.Core.BLLException(msgKeyTmp);
                }
            }
            if (depRefBill._saveAsDebitNote == true)
            {
                if (depRefBill._canIssueDebitNote == false)
                {
                    msgKeyTmp = String.Format(AppContext.ResourceManager.GetString("DepRefBill_DebitNote_IssuingNotAllowed"));
                    throw new VeldeBex.Core.BLLException(msgKeyTmp);
                }
                if (depRefBill._debitNoteDocSchemeAvailable == false)
                {
                    msgKeyTmp = String.Format(AppContext.ResourceManager.GetString("DepRefBill_DebitNote_DocSchemeNotAvailable"));
                    throw new VeldeBex.Core.BLLException(msgKeyTmp);
                }
            }

            //General check: If a credit note is used then it should be tagged to correct customer
            DataRow[] creditNoteRows = depRefBill.DepRefBillMOPs.Select("CreditNoteCustomerId is NOT NULL");
            // Each MOP row that carries a credit note customer must belong to the bill's customer.
            // Rows whose customer id converts to an empty string are skipped.
            foreach (DataRow creditNoteRow in creditNoteRows)
            {
                string customerId = VeldeBex.DBValueToCLRConverter.ToString(creditNoteRow["CreditNoteCustomerId"],"");
                string creditNoteNo = VeldeBex.DBValueToCLRConverter.ToString(creditNoteRow["CreditNoteNumber"], "");
                // The message is built for every row, but it is logged only on a mismatch.
                msgKeyTmp = string.Format(AppContext.ResourceManager.GetString("Invoice_CreditNote_OtherCustomerTagged"), creditNoteNo, depRefBill.Customer.CustomerName);
                if (!string.IsNullOrEmpty(customerId))
                    if (customerId != depRefBill.Customer.CustomerId)
                        LogValidationResult(validationResults, msgKeyTmp, currentTarget, key);
            }

            // Redemption tokens used as payment must belong to the card of the bill's customer.
            DataRow[] tokenRows = depRefBill.DepRefBillMOPs.Select("LPRedemptionTokenId is NOT NULL");
            string cardNo = string.Empty;
            string tokenNo = string.Empty;
            int tokenId;
            foreach (DataRow tokenRow in tokenRows)
            {
                cardNo = VeldeBex.DBValueToCLRConverter.ToString(tokenRow["LPRedemptionTokenMemberCardNo"],"");
                tokenNo = VeldeBex.DBValueToCLRConverter.ToString(tokenRow["LPRedemptionTokenNo"], "");
                tokenId = VeldeBex.DBValueToCLRConverter.ToInt(tokenRow["LPRedemptionTokenId"], 0);
                msgKeyTmp = string.Format(AppContext.ResourceManager.GetString("Invoice_RedemptionToken_OtherMemberTagged"), tokenNo, cardNo);
                // The comparison runs even when the row's card number converts to empty, so an
                // empty value differing from the customer's card is logged.
                if (cardNo != depRefBill.Customer.Card.CardNo)
                    LogValidationResult(validationResults, msgKeyTmp, currentTarget, key);
            }

            //Validate MOPs
            foreach (DepRefBillMOPsRow mop in depRefBill.DepRefBillMOPs)
            {
                string ccnoErrorStr = string.Empty;
                // Only EDC and WLT rows go on to the checks below.
                if (mop.MOPType != "EDC" && mop.MOPType != "WLT") continue; //CCNo is mandatory only for Credit Cards Type of MOPs
                // A zero tender is skipped, so a replaced MOP left at zero raises nothing.
                if (mop.Tender == 0) continue; //We need not validate if nothing is tendered. If a MOP is replaced with another.

                if (depRefBill.IsNew)
                {
                    if (mop.MOPType == "WLT" && mop.IsDetailNull())
                    {
                        LogValidationResult(validationResults, string.Format("Wallet payment is incomplete."
                                                                            , mop.MOPName), currentTarget, key);
                        // The break ends the whole MOP loop, so a new bill gets at most one wallet
                        // message and later rows are not checked for card numbers.
                        break;
                    }
                }

                if (mop.MOPType == "EDC")
                {
                    // The policy is read twice. A missing value, a non-numeric value or zero
                    // converts to 0 and turns off the card number requirement.
                    if ((PolicySettingReader.Read("CreditCardDigitsToCapture") != null) && VeldeBex.DBValueToCLRConverter.ToInt(PolicySettingReader.Read("CreditCardDigitsToCapture"),0) > 0) // This warning needs to be shown only if the store is set to capture the CC No.
                    {
                        // A card number that is null or empty counts as missing.
                        if (mop.IsCCNoNull() || (!mop.IsCCNoNull() && string.IsNullOrEmpty(mop.CCNo)))
                        {
                            LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("Invoice_MOP_CreditCardNoRequired"), mop.MOPName), currentTarget, key);
                        }
                    }
                }
            }


            //If there is no amount tenderred - Prohibit save
            bool noMonetaryTransaction = true;
            // Any non-zero tender, including a negative one, counts as a monetary transaction.
            foreach (DepRefBillMOPsRow mop in depRefBill.DepRefBillMOPs)
            {
                if (mop.Tender != 0) noMonetaryTransaction = false;
            }
            if (noMonetaryTransaction) LogValidationResult(validationResults, String.Format(AppContext.ResourceManager.GetString("DepRefBill_NoTransactionBillSavingNotAllowed")), currentTarget, key);

            //17: Check if over tendering is already done for this bill
            decimal CashTenders = DBValueToCLRConverter.ToDecimal(depRefBill.DepRefBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType <> 'EDC' AND MOPType <> 'DNI' AND MOPType <> 'CNI'"));
            // Card tenders are summed separately from the line above, which sums every row except
            // EDC, DNI and CNI. A DBNull sum leaves CardTenders at 0.
            object objCardTenders = depRefBill.DepRefBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='EDC'");
            decimal CardTenders = 0;
            if (objCardTenders != DBNull.Value)
                CardTenders = DBValueToCLRConverter.ToDecimal(objCardTenders);

            // Type D uses BalanceAmount and type R uses Amount, both compared without regard to
            // case. Any other type leaves the value at 0, so any card tender counts as
            // over-tendering. For example, type D with a balance of 1000 and other tenders of 300
            // leaves 700, so a card tender of 800 is rejected.
            decimal stillTenderrable = 0;
            //Compute stillTenderrable
            if (depRefBill.DepRefType.ToUpper() == "D")
                stillTenderrable = depRefBill.BalanceAmount - CashTenders;

            else if (depRefBill.DepRefType.ToUpper() == "R")
            {
                stillTenderrable = depRefBill.Amount - CashTenders;
            }
           
            // Card tenders only fail when they exceed what is still tenderable, so card payments
            // up to that limit pass.
            if (CardTenders > 0)
            {
                if (CardTenders > stillTenderrable)
                {
                    LogValidationResult(validationResults, String.Format(AppContext.ResourceManager.GetString("Invoice_MOP_OvertenderingNotAllowedInCreditCard")), currentTarget, key);

                }
            }

            if (depRefBill.POSOrder.HasValue)
            {
                // Only orders with status "I" must collect at least the order's minimum deposit.
                if(depRefBill.POSOrder.Status == "I")
                {
                    if(depRefBill.CollectionAmount < depRefBill.POSOrder.MinimumDeposit)
                    {
                        LogValidationResult(validationResults, String.Format(AppContext.ResourceManager.GetString("DepRefBill_MinimumDepositRequired"), depRefBill.POSOrder.MinimumDeposit.ToString(AppContext.NumberFormatAmount), depRefBill.CollectionAmount.ToString(AppContext.NumberFormatAmount)), currentTarget, key);
                    }
                }
            }

            if (depRefBill.POSOrder.HasValue)
            {
                // The maximum deposit applies to every linked order, whatever its status.
                if(depRefBill.CollectionAmount > depRefBill.POSOrder.MaximumDepositAllowed)
                    LogValidationResult(validationResults, AppContext.ResourceManager.GetString("DepRefBill_InvalidCNIValue"), currentTarget, key);
            }

            #region Validation to check collection amount intact & separately for existing bill.
            // Only existing bills are checked. The two out values supply the previous and current
            // totals for the message.
            if(!depRefBill.IsNew)
            { 
                decimal actualCollectionRefundAmt = 0, collectionRefundAmtInDB = 0;
                if (depRefBill.IsCollectionRefundAmtDifferentAfterModification(out collectionRefundAmtInDB, out actualCollectionRefundAmt))
                {
                    // These comparisons are case-sensitive, unlike the tenderable computation
                    // above, so a lowercase type logs nothing here.
                    if(depRefBill.DepRefType == "D") // Colleciton
                        LogValidationResult(validationResults, String.Format("Total collection amount of cash, credit card and voucher cannot change after modification.\n\nPrevious total: {0}\nCurrent total: {1}", collectionRefundAmtInDB, actualCollectionRefundAmt), currentTarget, key);
                    else if(depRefBill.DepRefType == "R")
                        LogValidationResult(validationResults, String.Format("Total refunded amount of voucher cannot change after modification.\n\nPrevious total: {0}\nCurrent total: {1}", collectionRefundAmtInDB, actualCollectionRefundAmt), currentTarget, key);
                }
            }
            #endregion
        }

        /// <summary>
        /// This text is used by GetMessage below.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return "Invalid data. Cannot save.";
            }
        }

        /// <summary>
        /// The template has no placeholders, so formatting returns it unchanged and
        /// objectToValidate and key are not shown.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }
    }

    public class DepRefBillModelValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// A new validator instance is created for every target type requested.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DepRefBillModelValidator();
        }
    }
}
