/*
 * Enterprise Library validator that fails a string that begins or ends with white space, plus an
 * attribute that puts it on a property, field or parameter. At most one result is logged. Its
 * message comes from the given template, or the default one when none was given, with the key put
 * in for {0}.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace VeldeBex.Validators
{
    /// <summary>
    /// Fails for a string that starts or ends with white space.
    /// </summary>
    public class LeadingTrailingSpacesValidator : Validator<string>
    {
        public LeadingTrailingSpacesValidator()
            : base(null, null)
        {
        }

        public LeadingTrailingSpacesValidator(string messageTemplate, string tag)
            : base(messageTemplate, tag)
        {
        }

        protected override string DefaultMessageTemplate
        {
            get { return "The value must not start or end with spaces."; }
        }

        protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // Null and empty strings pass without a result.
            if (string.IsNullOrEmpty(objectToValidate))
                return;
            // Trim drops white space at both ends, so any change in length means a leading or
            // trailing blank. For example, " ab" has 3 characters and trims to 2, so it fails. An
            // all-blank "  " trims to 0 and also fails, while "a b" keeps its 3 and passes.
            if (objectToValidate.Trim().Length != objectToValidate.Length)
                LogValidationResult(validationResults, string.Format(MessageTemplate ?? DefaultMessageTemplate, key), currentTarget, key);
        }
    }

    /// <summary>
    /// Puts a LeadingTrailingSpacesValidator on a string property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public class LeadingTrailingSpacesValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new LeadingTrailingSpacesValidator();
        }
    }
}
