/*
 * Checks the sale tree report options with two independent rules: the start date must not follow
 * the end date, and a copy count below one is refused when printing. A failed rule logs its
 * resource message, so both messages can appear together. The attribute creates the validator on
 * demand.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.Presentation.Validators
{
    /// <summary>
    /// Checks the SaleTreeOptionsPresentation options before the report is produced; each failed rule adds its own message.
    /// </summary>
    public class SaleTreeValidator : Validator<SaleTreeOptionsPresentation>
    {
        /// <summary>
        /// With a null message template, Enterprise Library falls back to DefaultMessageTemplate.
        /// </summary>
        public SaleTreeValidator() : base(null, null)
        {
        }

        protected override void DoValidate(SaleTreeOptionsPresentation objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // Full DateTime values are compared, so equal dates pass and only a start after the
            // end fails.
            if (objectToValidate.FromDate > objectToValidate.ToDate)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidFromDate"), currentTarget, key);
            // The copy count matters only when printing.
            if (objectToValidate.PrintChecked && objectToValidate.NoOfCopies < 1)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), currentTarget, key);
        }

        /// <summary>
        /// This is used only when the base class needs a generic message. Each rule above logs its
        /// own text.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot Proceed."; }
        }
    }

    public class SaleTreeValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new SaleTreeValidator();
        }
    }
}
