/*
 * Checks a transfer document date against four rules: it may not fall before the store's operation
 * start date or after the application's current date, it may not be earlier than the back-dating
 * window set by policy, and the transfer model must not report a settled date. The attribute lets
 * Enterprise Library validation build this validator for a decorated member. Every check runs and
 * each failure logs its own result, so one date can yield several messages. The transfer model
 * comes from the validation target, or from the Unity container when the target is not a transfer.
 */
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using NPOS.Types.MyStore;
using NPOS.Types.StockPointTransfer;
using System;
using System.Globalization;

namespace IXLEDEX.StockPointTransfer.Business.Validators
{
    /// <summary>
    /// The target type is ignored, so every decorated member gets the same validator.
    /// </summary>
    public class DocumentDateValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DocumentDateValidator();
        }
    }

    public class DocumentDateValidator : Validator<DateTime>
    {
        /// <summary>
        /// Passes a null template, so messages come from DefaultMessageTemplate.
        /// </summary>
        public DocumentDateValidator()
            : this(null)
        {
        }

        public DocumentDateValidator(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        protected override void DoValidate(DateTime objectToValidate,
          object currentTarget, string key, ValidationResults validationResults)
        {
            IStockPointTransfer item;
            // The target is the object that owns the validated date; when validation runs on some
            // other object, the model is taken from the container instead.
            if (currentTarget is IStockPointTransfer)
            {
                item = (IStockPointTransfer)currentTarget;
            }
            else
            {
                // A model must be registered under this name before validation runs on an object
                // that is not a transfer.
                item = VeldeBex.Unity.Instance.Resolve<IStockPointTransfer>("CurrentSTFModelInstance");
            }

            //Check the value of the document date against the operation start date of the POS
            MyStoreInfo myStoreInfo = MyStoreInfo.Get();
            // The comparisons use .Date so the time of day never affects the result.
            DateTime operationStartDate = myStoreInfo.OperationStartDate;

            if (objectToValidate.Date < operationStartDate.Date)
                base.LogValidationResult(validationResults,
                    string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanOperationStartDate"), operationStartDate.ToString("dd/MM/yyyy")),
                    currentTarget, key);

            //Check the value of the document date against the system date
            //The rule is that the document date cannot be greater than the system date.
            DateTime systemDate = VeldeBex.AppContext.CurrentDate;
            if (objectToValidate.Date > systemDate)
            {
                base.LogValidationResult(validationResults,
                     VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeGreaterThanSystemDate"),
                     currentTarget, key);
            }

            //Check the entry date agaist the AllowBackDatedEntryUpto policy
            int allowBackDatedEntryUpto = Convert.ToInt32(VeldeBex.Security.Business.PolicySettingReader.Read("AllowBackDatedEntryUpto"));
            // With a policy of 3 and a system date of the 10th, the limit is the 7th: the 7th
            // passes and the 6th fails. With a policy of 0 the limit is the system date itself, so
            // any earlier date fails.
            DateTime backDatedAllowedUpto = systemDate.AddDays(-1 * allowBackDatedEntryUpto);

            if (objectToValidate.Date < backDatedAllowedUpto.Date)
            {
                // A positive policy means back-dating is limited, and gets the "limited" message.
                // Zero or less takes the "blocked" message.
                if (allowBackDatedEntryUpto > 0)
                    base.LogValidationResult(validationResults,
                            string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryLimited"), backDatedAllowedUpto.ToString("dd/MM/yyyy")),
                            currentTarget, key);
                else
                    base.LogValidationResult(validationResults,
                            string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryBlocked"), backDatedAllowedUpto.ToString("dd/MM/yyyy")),
                            currentTarget, key);
            }

            //Check whether the document date falls on an already settled date.
            if (item.IsSTFDateSettled())
            {
                // This asks the model itself and does not use objectToValidate.
                base.LogValidationResult(validationResults,
                     VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_SettledDateNotAllowed"),
                     currentTarget, key);
            }
        }

        /// <summary>
        /// Gets the default message template.
        /// </summary>
        /// <value>The default message template.</value>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return string.Format(VeldeBex.AppContext.ResourceManager.GetString("STF_DocDate_Format"));
            }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            // Fills {0} with the validated value and {1} with the key. The messages logged in
            // DoValidate are passed in explicitly and do not go through this.
            return string.Format(CultureInfo.CurrentCulture, MessageTemplate, objectToValidate, key);
        }
    }
}
