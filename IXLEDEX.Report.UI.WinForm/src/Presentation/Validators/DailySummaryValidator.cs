/*
 * Checks a DailySummaryPresentation before its report runs. The bill date must convert to a
 * non-empty string, and printing needs at least one copy. Each failed check adds its own message,
 * read from the application's resources, to the shared results. The attribute gives the validation
 * framework a way to build this validator for any type that carries it.
 */
using IXLEDEX.CrystalReports;
using System;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation.Validators
{
    public class DailySummaryValidator : Validator<DailySummaryPresentation>
    {

        public DailySummaryValidator() : this(null) { }

        public DailySummaryValidator(string messageTemplate) : base(messageTemplate, null) { }

        protected override void DoValidate(DailySummaryPresentation objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            DailySummaryPresentation target = objectToValidate;
            // The date is converted with an empty-string default, so a value that yields null or
            // "" fails the check.
            bool isValid = !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(objectToValidate.BillDate, ""));
            if (!isValid) LogValidationResult(validationResults,AppContext.ResourceManager.GetString("DailySummary_BillDateRequire"), currentTarget, key);

            // Copies matter only for printing. For example, print with 0 copies fails, while view
            // with 0 copies passes.
            isValid = !objectToValidate.PrintChecked || objectToValidate.NoOfCopies > 0;
            if (!isValid) LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot Proceed."; }
        }


        /// <summary>
        /// The template has no placeholders, so the formatting returns "Invalid data. Cannot
        /// Proceed." unchanged.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }
    }

    public class DailySummaryValidatorAttribute : ValidatorAttribute
    {
       
        /// <summary>
        /// targetType is ignored, and a new validator is returned on every call.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DailySummaryValidator();
        }
    }
}
