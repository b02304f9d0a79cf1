/*
 * Validates goods receive advice options by passing the dates, the replenishment source name and
 * the print settings to the shared ReportOptionsValidator checks, along with this report's own
 * message key for a missing source.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace IXLEDEX.Report.UI.Presentation.Validators
{
    /// <summary>
    /// Checks the GoodReceiveAdvicePresentation options: the dates, a replenishment source, the copy count.
    /// </summary>
    public class GoodReceiveAdviceRegisterValidator : ReportOptionsValidator<GoodReceiveAdvicePresentation>
    {
        protected override void DoValidate(GoodReceiveAdvicePresentation objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // The source name, not an id, is the required choice, so a source with an empty name
            // fails with the Goodreceive_InvalidReplenishmentId message.
            ValidateOptions(objectToValidate.FromDate, objectToValidate.ToDate, objectToValidate.ReplenishmentSourceName,
                "Goodreceive_InvalidReplenishmentId", objectToValidate.PrintChecked, objectToValidate.NoOfCopies,
                currentTarget, key, validationResults);
        }
    }

    public class GoodReceiveAdviceRegisterValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new GoodReceiveAdviceRegisterValidator();
        }
    }
}
