// Stand-in for Microsoft Enterprise Library Validation Application Block: StringLengthValidator and its attribute.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>Checks that a string's length lies within bounds; a null string fails.</summary>
    public class StringLengthValidator : ValueValidator<string>
    {
        private readonly int lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly int upperBound;
        private readonly RangeBoundaryType upperBoundType;
        private readonly RangeChecker<int> rangeChecker;

        /// <summary>
        /// This stub has no overloads that take negated without a message template. The library's
        /// StringLengthValidator also has forms such as (upperBound, negated) and (lowerBound,
        /// upperBound, negated).
        /// </summary>
        public StringLengthValidator(int upperBound)
            : this(0, RangeBoundaryType.Ignore, upperBound, RangeBoundaryType.Inclusive, null, false)
        {
        }

        public StringLengthValidator(int lowerBound, int upperBound)
            : this(lowerBound, RangeBoundaryType.Inclusive, upperBound, RangeBoundaryType.Inclusive, null, false)
        {
        }

        public StringLengthValidator(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound,
            RangeBoundaryType upperBoundType, string messageTemplate, bool negated)
            : base(messageTemplate, null, negated)
        {
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
            this.upperBoundType = upperBoundType;
            rangeChecker = new RangeChecker<int>(lowerBound, lowerBoundType, upperBound, upperBoundType);
        }

        protected override bool IsValid(string objectToValidate)
        {
            return rangeChecker.IsInRange(objectToValidate.Length);
        }

        /// <summary>{0} value, {1} key, {2} tag, {3} lower bound, {4} its type, {5} upper bound, {6} its type.</summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return ValidatorMessages.Format(MessageTemplate, objectToValidate, key, Tag,
                lowerBound, lowerBoundType, upperBound, upperBoundType);
        }

        protected override string DefaultNonNegatedMessageTemplate
        {
            get { return "The length of the value must fall within the range \"{3}\" ({4}) - \"{5}\" ({6})."; }
        }

        protected override string DefaultNegatedMessageTemplate
        {
            get { return "The length of the value must not fall within the range \"{3}\" ({4}) - \"{5}\" ({6})."; }
        }
    }

    /// <summary>Puts a StringLengthValidator on a member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method
        | AttributeTargets.Parameter, AllowMultiple = true, Inherited = false)]
    public sealed class StringLengthValidatorAttribute : ValueValidatorAttribute
    {
        private readonly int lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly int upperBound;
        private readonly RangeBoundaryType upperBoundType;

        public StringLengthValidatorAttribute(int upperBound)
            : this(0, RangeBoundaryType.Ignore, upperBound, RangeBoundaryType.Inclusive)
        {
        }

        public StringLengthValidatorAttribute(int lowerBound, int upperBound)
            : this(lowerBound, RangeBoundaryType.Inclusive, upperBound, RangeBoundaryType.Inclusive)
        {
        }

        public StringLengthValidatorAttribute(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound,
            RangeBoundaryType upperBoundType)
        {
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
            this.upperBoundType = upperBoundType;
        }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new StringLengthValidator(lowerBound, lowerBoundType, upperBound, upperBoundType, null, Negated);
        }
    }
}
