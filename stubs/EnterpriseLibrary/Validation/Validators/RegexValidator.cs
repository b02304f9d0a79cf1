// Stand-in for Microsoft Enterprise Library Validation Application Block: RegexValidator and its attribute.
using System;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>Checks that a string matches a regular expression; a null string fails.</summary>
    public class RegexValidator : ValueValidator<string>
    {
        private readonly string pattern;
        private readonly RegexOptions options;

        public RegexValidator(string pattern)
            : this(pattern, RegexOptions.None, null, false)
        {
        }

        public RegexValidator(string pattern, RegexOptions options, string messageTemplate, bool negated)
            : base(messageTemplate, null, negated)
        {
            if (string.IsNullOrEmpty(pattern))
                throw new ArgumentException("The pattern is empty.", "pattern");
            this.pattern = pattern;
            this.options = options;
        }

        protected override bool IsValid(string objectToValidate)
        {
            return Regex.IsMatch(objectToValidate, pattern, options);
        }

        /// <summary>{0} value, {1} key, {2} tag, {3} pattern, {4} options.</summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return ValidatorMessages.Format(MessageTemplate, objectToValidate, key, Tag, pattern, options);
        }

        protected override string DefaultNonNegatedMessageTemplate
        {
            get { return "The value must match the regular expression \"{3}\" with options \"{4}\"."; }
        }

        protected override string DefaultNegatedMessageTemplate
        {
            get { return "The value must not match the regular expression \"{3}\" with options \"{4}\"."; }
        }
    }

    /// <summary>Puts a RegexValidator on a member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method
        | AttributeTargets.Parameter, AllowMultiple = true, Inherited = false)]
    public sealed class RegexValidatorAttribute : ValueValidatorAttribute
    {
        private readonly string pattern;
        private readonly RegexOptions options;

        /// <summary>
        /// This stub takes the pattern only as a literal string. The library's
        /// RegexValidatorAttribute also has constructors that name the pattern as a resource of a
        /// given resource type.
        /// </summary>
        public RegexValidatorAttribute(string pattern)
            : this(pattern, RegexOptions.None)
        {
        }

        public RegexValidatorAttribute(string pattern, RegexOptions options)
        {
            this.pattern = pattern;
            this.options = options;
        }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new RegexValidator(pattern, options, null, Negated);
        }
    }
}
