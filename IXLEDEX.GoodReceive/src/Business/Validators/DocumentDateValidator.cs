using System;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using VeldeBex.Security.Business;
using NPOS.Types.GoodReceive;
using Microsoft.Practices.Unity;
using NPOS.Types.MyStore;

namespace IXLEDEX.GoodReceive.Business.Validators
{
    /// <summary>
    /// Checks a receipt's document date against the store start date, advice date, server date,
    /// back-date policy and settled dates. All failures are logged, not only the first.
    /// </summary>
    public class DocumentDateValidator : Validator<DateTime>
    {
        public DocumentDateValidator()
            : this(null)
        { }

        public DocumentDateValidator(string messageTemplate)
            : base(messageTemplate, null)
        { }

        protected override void DoValidate(DateTime objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {

            IGoodReceive grcValidate;

            // When the date is validated on its own rather than as a property of a receipt, the
            // receipt is taken from the container under the name CurrentGoodReceiveModelInstance.
            if (currentTarget is IGoodReceive)
                grcValidate = (IGoodReceive)currentTarget;
            else
            {
                //get the current good receive model instance
                grcValidate = Unity.Instance.Resolve<IGoodReceive>("CurrentGoodReceiveModelInstance");
            }

            MyStoreInfo currentInfo = MyStoreInfo.Get();

            //CHECK IF DOCUMENT DATE IS LESS THAN STORE OPERATION START DATE
            DateTime storeOperationStartDate = currentInfo.OperationStartDate;
            // Only the date part is compared, so any time on the same day as the start date
            // passes.
            if (objectToValidate.Date < storeOperationStartDate.Date)
                this.LogValidationResult(validationResults,
                    string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanOperationStartDate"),
                    storeOperationStartDate.ToString("dd/MM/yyyy")), currentTarget, key);

            //check dates of transactions
            //GRC/GRCN date should be greater or equal to its advice date
            if (grcValidate.RefAdvice.HasValue)
            {
                // The receipt may not predate its advice; skipped when no advice is set, since the
                // receipt validator already reports that.
                if (objectToValidate.Date < grcValidate.RefAdvice.DocDate.Date)
                {
                    this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("GRC_DocDate_Format"), currentTarget, key);
                }
            }

            //Get current server date & time
            DateTime currentTransactionDate = VeldeBex.AppContext.CurrentDate;
            
            //CHECK IF TRANSACTION DATE IS GREATER THAN SYSTEM/SERVER DATE
            if (objectToValidate.Date > currentTransactionDate)
            {
                this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeGreaterThanSystemDate"), currentTarget, key);
            }

            //CHECK IF TRANSACTION DATE IS BACKDATED
            int allowBackDatedEntryUpto = Convert.ToInt32(PolicySettingReader.Read("AllowBackDatedEntryUpto"));
            // Example: a policy value of 3 with a server date of 10th gives a limit of 7th; a
            // document dated 6th fails. With 0 the limit is today, so any earlier date is blocked
            // outright.
            DateTime transactionDateMinimumLimit = currentTransactionDate.AddDays(-1 * allowBackDatedEntryUpto);
            if (objectToValidate.Date < transactionDateMinimumLimit.Date)
                if (allowBackDatedEntryUpto > 0)
                    this.LogValidationResult(validationResults, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryLimited"), transactionDateMinimumLimit.ToString("dd/MM/yyyy")), currentTarget, key);
                else
                    this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryBlocked"), currentTarget, key);

            //Check dates of transaction
            //GRC date cannot be earlier than pruchase/junction/transfer end date (if advice is based on purchase, junction or transfer)
            //if it is a new transaction, most of settled date are blank
            if (grcValidate.IsGRCDateSettled())
                this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_SettledDateNotAllowed"), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                // Format with no arguments returns the resource text as it stands.
                return string.Format(VeldeBex.AppContext.ResourceManager.GetString("GRC_DocDate_Format"));
            }
        }
    }

    public class DocumentDateValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DocumentDateValidator();
        }
    }
}
