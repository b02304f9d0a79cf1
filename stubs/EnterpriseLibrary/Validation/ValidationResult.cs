// Stand-in for Microsoft Enterprise Library Validation Application Block: ValidationResult.
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>One failed check: message, target, key, tag and the validator that failed.</summary>
    public class ValidationResult
    {
        private static readonly ValidationResult[] noNestedValidationResults = new ValidationResult[0];

        private readonly string message;
        private readonly string key;
        private readonly string tag;
        private readonly object target;
        private readonly Validator validator;
        private readonly IEnumerable<ValidationResult> nestedValidationResults;

        public ValidationResult(string message, object target, string key, string tag, Validator validator)
            : this(message, target, key, tag, validator, noNestedValidationResults)
        {
        }

        public ValidationResult(string message, object target, string key, string tag, Validator validator,
            IEnumerable<ValidationResult> nestedValidationResults)
        {
            this.message = message;
            this.key = key;
            this.target = target;
            this.tag = tag;
            this.validator = validator;
            this.nestedValidationResults = nestedValidationResults ?? noNestedValidationResults;
        }

        public string Key
        {
            get { return key; }
        }

        public string Message
        {
            get { return message; }
        }

        public string Tag
        {
            get { return tag; }
        }

        public object Target
        {
            get { return target; }
        }

        public Validator Validator
        {
            get { return validator; }
        }

        public IEnumerable<ValidationResult> NestedValidationResults
        {
            get { return nestedValidationResults; }
        }
    }
}
