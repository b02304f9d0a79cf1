// Stand-in for Microsoft Enterprise Library Validation Application Block: Validator and Validator<T>.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>
    /// Checks an object and logs a ValidationResult for each failure.
    /// </summary>
    public abstract class Validator
    {
        private string messageTemplate;
        private string tag;

        protected Validator(string messageTemplate, string tag)
        {
            this.messageTemplate = messageTemplate;
            this.tag = tag;
        }

        public ValidationResults Validate(object target)
        {
            ValidationResults validationResults = new ValidationResults();
            DoValidate(target, target, null, validationResults);
            return validationResults;
        }

        public void Validate(object target, ValidationResults validationResults)
        {
            if (validationResults == null) throw new ArgumentNullException("validationResults");
            DoValidate(target, target, null, validationResults);
        }

        /// <summary>Checks objectToValidate, which belongs to currentTarget under key.</summary>
        public abstract void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults);

        protected void LogValidationResult(ValidationResults validationResults, string message, object target, string key)
        {
            validationResults.AddResult(new ValidationResult(message, target, key, tag, this));
        }

        protected void LogValidationResult(ValidationResults validationResults, string message, object target, string key,
            IEnumerable<ValidationResult> nestedValidationResults)
        {
            validationResults.AddResult(new ValidationResult(message, target, key, tag, this, nestedValidationResults));
        }

        /// <summary>The message template: {0} value, {1} key, {2} tag.</summary>
        protected virtual string GetMessage(object objectToValidate, string key)
        {
            return string.Format(CultureInfo.CurrentCulture, MessageTemplate, objectToValidate, key, Tag);
        }

        /// <summary>The template given, or the validator's default.</summary>
        public string MessageTemplate
        {
            get { return messageTemplate ?? DefaultMessageTemplate; }
            set { messageTemplate = value; }
        }

        protected abstract string DefaultMessageTemplate { get; }

        public string Tag
        {
            get { return tag; }
            set { tag = value; }
        }
    }

    /// <summary>A validator for values of type T.</summary>
    public abstract class Validator<T> : Validator
    {
        protected Validator(string messageTemplate, string tag)
            : base(messageTemplate, tag)
        {
        }

        public ValidationResults Validate(T target)
        {
            ValidationResults validationResults = new ValidationResults();
            DoValidate(target, target, null, validationResults);
            return validationResults;
        }

        public void Validate(T target, ValidationResults validationResults)
        {
            if (validationResults == null) throw new ArgumentNullException("validationResults");
            DoValidate(target, target, null, validationResults);
        }

        /// <summary>A value of another type is logged as a failure.</summary>
        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            if (objectToValidate == null)
            {
                DoValidate(default(T), currentTarget, key, validationResults);
            }
            else if (objectToValidate is T)
            {
                DoValidate((T)objectToValidate, currentTarget, key, validationResults);
            }
            else
            {
                LogValidationResult(validationResults,
                    string.Format(CultureInfo.CurrentCulture, "The supplied value of type {0} is not of the expected type {1}.",
                        objectToValidate.GetType().FullName, typeof(T).FullName),
                    currentTarget, key);
            }
        }

        protected abstract void DoValidate(T objectToValidate, object currentTarget, string key, ValidationResults validationResults);
    }
}
