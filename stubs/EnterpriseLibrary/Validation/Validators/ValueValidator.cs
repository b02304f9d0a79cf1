// Stand-in for Microsoft Enterprise Library Validation Application Block: ValueValidator and its attribute.
using System;
using System.Globalization;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>A validator of a value whose check can be negated.</summary>
    public abstract class ValueValidator<T> : Validator<T>
    {
        private readonly bool negated;

        protected ValueValidator(string messageTemplate, string tag, bool negated)
            : base(messageTemplate, tag)
        {
            this.negated = negated;
        }

        public bool Negated
        {
            get { return negated; }
        }

        /// <summary>A null value always fails; otherwise the check, turned round when negated.</summary>
        protected override void DoValidate(T objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            bool failed = objectToValidate == null || (IsValid(objectToValidate) == negated);
            if (failed)
                LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
        }

        protected abstract bool IsValid(T objectToValidate);

        protected sealed override string DefaultMessageTemplate
        {
            get { return negated ? DefaultNegatedMessageTemplate : DefaultNonNegatedMessageTemplate; }
        }

        protected abstract string DefaultNonNegatedMessageTemplate { get; }

        protected abstract string DefaultNegatedMessageTemplate { get; }
    }

    /// <summary>A validator attribute with a Negated setting.</summary>
    public abstract class ValueValidatorAttribute : ValidatorAttribute
    {
        public bool Negated { get; set; }
    }

    /// <summary>Whether a range bound is ignored, inclusive or exclusive.</summary>
    public enum RangeBoundaryType
    {
        Ignore = 0,
        Inclusive,
        Exclusive
    }

    /// <summary>Checks a comparable value against a lower and an upper bound.</summary>
    internal sealed class RangeChecker<T> where T : IComparable
    {
        private readonly T lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly T upperBound;
        private readonly RangeBoundaryType upperBoundType;

        public RangeChecker(T lowerBound, RangeBoundaryType lowerBoundType, T upperBound, RangeBoundaryType upperBoundType)
        {
            if (lowerBoundType != RangeBoundaryType.Ignore && upperBoundType != RangeBoundaryType.Ignore
                && lowerBound != null && upperBound != null && lowerBound.CompareTo(upperBound) > 0)
                throw new ArgumentException("The upper bound is below the lower bound.", "upperBound");
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
            this.upperBoundType = upperBoundType;
        }

        public bool IsInRange(T target)
        {
            if (lowerBoundType != RangeBoundaryType.Ignore)
            {
                int comparison = target.CompareTo(lowerBound);
                if (comparison < 0 || (comparison == 0 && lowerBoundType == RangeBoundaryType.Exclusive))
                    return false;
            }
            if (upperBoundType != RangeBoundaryType.Ignore)
            {
                int comparison = target.CompareTo(upperBound);
                if (comparison > 0 || (comparison == 0 && upperBoundType == RangeBoundaryType.Exclusive))
                    return false;
            }
            return true;
        }
    }

    internal static class ValidatorMessages
    {
        public static string Format(string template, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, template, args);
        }
    }
}
