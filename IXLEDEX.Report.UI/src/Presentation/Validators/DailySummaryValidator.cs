/*
 * Validates daily summary options: a bill date that must convert to a non-empty string, and at
 * least one copy when printing. The attribute class creates this validator when
 * Validation.Validate inspects a class it marks, and each failed rule logs a separate resource
 * message.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.Presentation.Validators
{
    /// <summary>
    /// Checks the DailySummaryPresentation options before the report is produced; each failed rule adds its own message.
    /// </summary>
    public class DailySummaryValidator : Validator<DailySummaryPresentation>
    {
        public DailySummaryValidator() : base(null, null)
        {
        }

        protected override void DoValidate(DailySummaryPresentation objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // Only a value that converts to null or an empty string fails; the date's range is not
            // checked.
            if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(objectToValidate.BillDate, "")))
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("DailySummary_BillDateRequire"), currentTarget, key);
            // The copy count matters only when printing.
            if (objectToValidate.PrintChecked && objectToValidate.NoOfCopies < 1)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), currentTarget, key);
        }

        /// <summary>
        /// Used only because the constructor passes a null template to the base.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot Proceed."; }
        }
    }

    public class DailySummaryValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DailySummaryValidator();
        }
    }
}
