// Stand-in for Microsoft Enterprise Library Validation Application Block: RangeValidator and its attribute.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>Checks that a comparable value lies within bounds; a null value fails.</summary>
    public class RangeValidator : ValueValidator<IComparable>
    {
        private readonly IComparable lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly IComparable upperBound;
        private readonly RangeBoundaryType upperBoundType;
        private readonly RangeChecker<IComparable> rangeChecker;

        public RangeValidator(IComparable lowerBound, RangeBoundaryType lowerBoundType, IComparable upperBound,
            RangeBoundaryType upperBoundType, string messageTemplate, bool negated)
            : base(messageTemplate, null, negated)
        {
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
            this.upperBoundType = upperBoundType;
            rangeChecker = new RangeChecker<IComparable>(lowerBound, lowerBoundType, upperBound, upperBoundType);
        }

        /// <summary>The value is brought to the bounds' type before comparing.</summary>
        protected override bool IsValid(IComparable objectToValidate)
        {
            IComparable bound = lowerBoundType != RangeBoundaryType.Ignore ? lowerBound : upperBound;
            if (bound != null && objectToValidate.GetType() != bound.GetType())
            {
                try
                {
                    objectToValidate = (IComparable)Convert.ChangeType(objectToValidate, bound.GetType(), CultureInfo.CurrentCulture);
                }
                catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
                {
                    return false;
                }
            }
            return rangeChecker.IsInRange(objectToValidate);
        }

        /// <summary>{0} value, {1} key, {2} tag, {3} lower bound, {4} its type, {5} upper bound, {6} its type.</summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return ValidatorMessages.Format(MessageTemplate, objectToValidate, key, Tag,
                lowerBound, lowerBoundType, upperBound, upperBoundType);
        }

        protected override string DefaultNonNegatedMessageTemplate
        {
            get { return "The value must fall within the range \"{3}\" ({4}) - \"{5}\" ({6})."; }
        }

        protected override string DefaultNegatedMessageTemplate
        {
            get { return "The value must not fall within the range \"{3}\" ({4}) - \"{5}\" ({6})."; }
        }
    }

    /// <summary>Puts a RangeValidator on a member; bounds given as text are read as boundsType.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method
        | AttributeTargets.Parameter, AllowMultiple = true, Inherited = false)]
    public sealed class RangeValidatorAttribute : ValueValidatorAttribute
    {
        private readonly IComparable lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly IComparable upperBound;
        private readonly RangeBoundaryType upperBoundType;

        /// <summary>
        /// This stub has only the constructor that reads both bounds from text as boundsType. The
        /// library's RangeValidatorAttribute also has constructors that take the bounds directly as
        /// int, long, double or DateTime values.
        /// </summary>
        public RangeValidatorAttribute(Type boundsType, string lowerBound, RangeBoundaryType lowerBoundType,
            string upperBound, RangeBoundaryType upperBoundType)
        {
            if (boundsType == null) throw new ArgumentNullException("boundsType");
            this.lowerBound = ConvertBound(boundsType, lowerBound, lowerBoundType);
            this.lowerBoundType = lowerBoundType;
            this.upperBound = ConvertBound(boundsType, upperBound, upperBoundType);
            this.upperBoundType = upperBoundType;
        }

        private static IComparable ConvertBound(Type boundsType, string bound, RangeBoundaryType boundType)
        {
            if (boundType == RangeBoundaryType.Ignore || bound == null)
                return null;
            TypeConverter converter = TypeDescriptor.GetConverter(boundsType);
            return (IComparable)converter.ConvertFromString(null, CultureInfo.InvariantCulture, bound);
        }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new RangeValidator(lowerBound, lowerBoundType, upperBound, upperBoundType, null, Negated);
        }
    }
}
