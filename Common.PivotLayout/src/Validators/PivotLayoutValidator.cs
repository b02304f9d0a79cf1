/*
 * Checks a pivot layout's report date range. Missing From or To dates are logged through
 * LogValidationResult. Each order problem is added as its own result tagged "WARNING": To earlier
 * than From, and either date later than the current time. The checks are independent, so one model
 * can produce several results. Every message text is looked up in the application's resources,
 * keyed by its English sentence.
 */
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System;
using System.Globalization;
using AppContext = VeldeBex.AppContext;


namespace Common.PivotLayout.Validators
{
    public class PivotLayoutValidator : Validator<Business.PivotLayoutModel>
    {
        public PivotLayoutValidator()
            : base(null, null)
        { }

        /// <summary>
        /// A template given here changes MessageTemplate but not GetMessage, which always formats
        /// DefaultMessageTemplate.
        /// </summary>
        public PivotLayoutValidator(string messageTemplate)
            : base(messageTemplate, null)
        { }

        #region "Event Closed"
        protected override void DoValidate(Business.PivotLayoutModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            var pivotLayoutModel = objectToValidate;

            // The date is converted to a string with "" as the fallback, and an empty result
            // counts as a missing date.
            if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(pivotLayoutModel.ReportDateRangeFrom, "")))
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("From date should not be null"), currentTarget, key);

            if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(pivotLayoutModel.ReportDateRangeTo, "")))
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("To date should not be null"), currentTarget, key);

            ValidationResult result = null;
            // This compares the full date values. A From on day 10 with a To on day 5 adds one
            // warning, and equal dates add none.
            if (pivotLayoutModel.ReportDateRangeTo < pivotLayoutModel.ReportDateRangeFrom)
            {
                result = new ValidationResult(AppContext.ResourceManager.GetString("To date should not be less than From date"),
                                              currentTarget, key, "WARNING", this);
                validationResults.AddResult(result);
            }

            // DateTime.Now is local time and includes the clock, so a To later today than the
            // current moment already triggers this warning.
            if (DateTime.Now < pivotLayoutModel.ReportDateRangeTo)
            {
                result = new ValidationResult(AppContext.ResourceManager.GetString("To date should not be greater than current date"),
                                              currentTarget, key, "WARNING", this);
                validationResults.AddResult(result);
            }

            if (DateTime.Now < pivotLayoutModel.ReportDateRangeFrom)
            {
                result = new ValidationResult(AppContext.ResourceManager.GetString("From date should not be greater than current date"),
                                              currentTarget, key, "WARNING", this);
                validationResults.AddResult(result);
            }
        }
        #endregion

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot save."; }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            return String.Format(CultureInfo.CurrentCulture,
                                     DefaultMessageTemplate, objectToValidate, key);
        }
    }

    public class PivotLayoutValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(System.Type targetType)
        {
            return new PivotLayoutValidator();
        }
    }
}
