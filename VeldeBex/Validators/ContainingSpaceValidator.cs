/*
 * Enterprise Library validator that fails any string containing a white-space character, plus an
 * attribute that puts it on a property, field or parameter. The validator scans the characters and
 * logs at most one result. The result's message comes from the given template, or the default one
 * when none was given, with the key put in for {0}.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace VeldeBex.Validators
{
    /// <summary>
    /// Fails for a string that contains white space.
    /// </summary>
    public class ContainingSpaceValidator : Validator<string>
    {
        public ContainingSpaceValidator()
            : base(null, null)
        {
        }

        public ContainingSpaceValidator(string messageTemplate, string tag)
            : base(messageTemplate, tag)
        {
        }

        protected override string DefaultMessageTemplate
        {
            get { return "The value must not contain spaces."; }
        }

        protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // Null and empty strings pass with no result logged.
            if (string.IsNullOrEmpty(objectToValidate))
                return;
            foreach (char c in objectToValidate)
            {
                if (char.IsWhiteSpace(c))
                {
                    // On the first white-space character (a space, tab or line break) the
                    // validator logs one result and stops, so "a b\tc" gives a single result, not
                    // two.
                    LogValidationResult(validationResults, string.Format(MessageTemplate ?? DefaultMessageTemplate, key), currentTarget, key);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Puts a ContainingSpaceValidator on a string property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public class ContainingSpaceValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // The validator is built with no template or tag, whatever the target type.
            return new ContainingSpaceValidator();
        }
    }
}
