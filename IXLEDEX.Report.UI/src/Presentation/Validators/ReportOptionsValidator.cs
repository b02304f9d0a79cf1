using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.Presentation.Validators
{
    /// <summary>
    /// Base of the validators of report options with a date range, one required choice and a copy
    /// count; each failed rule adds its own message.
    /// </summary>
    public abstract class ReportOptionsValidator<T> : Validator<T>
    {
        protected ReportOptionsValidator() : base(null, null)
        {
        }

        /// <summary>
        /// Logs, in this order: a from date after the to date, an empty required choice (with the
        /// message of requiredMessageKey), no copies when printing.
        /// </summary>
        protected void ValidateOptions(DateTime fromDate, DateTime toDate, string requiredChoice, string requiredMessageKey,
            bool printChecked, int noOfCopies, object currentTarget, string key, ValidationResults validationResults)
        {
            if (fromDate > toDate)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidFromDate"), currentTarget, key);
            if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(requiredChoice, "")))
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString(requiredMessageKey), currentTarget, key);
            // The copy count matters only when printing.
            if (printChecked && noOfCopies < 1)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot Proceed."; }
        }
    }
}
