// Stand-in for Microsoft Enterprise Library Validation Application Block: the And/Or composite
// validators and the attribute that chooses between them.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>Runs every validator; each failure is logged on its own.</summary>
    public class AndCompositeValidator : Validator
    {
        private readonly Validator[] validators;

        public AndCompositeValidator(params Validator[] validators)
            : base(null, null)
        {
            this.validators = validators;
        }

        public IEnumerable<Validator> Validators
        {
            get { return validators; }
        }

        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            foreach (Validator validator in validators)
                validator.DoValidate(objectToValidate, currentTarget, key, validationResults);
        }

        protected override string DefaultMessageTemplate
        {
            get { return null; }
        }
    }

    /// <summary>Passes when any validator passes; otherwise logs one result holding all failures.</summary>
    public class OrCompositeValidator : Validator
    {
        private readonly Validator[] validators;

        public OrCompositeValidator(params Validator[] validators)
            : this(null, validators)
        {
        }

        public OrCompositeValidator(string messageTemplate, params Validator[] validators)
            : base(messageTemplate, null)
        {
            this.validators = validators;
        }

        public IEnumerable<Validator> Validators
        {
            get { return validators; }
        }

        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            List<ValidationResult> childrenResults = new List<ValidationResult>();
            foreach (Validator validator in validators)
            {
                ValidationResults childResults = new ValidationResults();
                validator.DoValidate(objectToValidate, currentTarget, key, childResults);
                if (childResults.IsValid)
                    return;
                childrenResults.AddRange(childResults);
            }
            LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key, childrenResults);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "All the validators for the value failed."; }
        }
    }

    /// <summary>Says how the validator attributes of a member combine (And by default).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method
        | AttributeTargets.Class | AttributeTargets.Parameter, AllowMultiple = true, Inherited = false)]
    public sealed class ValidatorCompositionAttribute : BaseValidationAttribute
    {
        private readonly CompositionType compositionType;

        public ValidatorCompositionAttribute(CompositionType compositionType)
        {
            this.compositionType = compositionType;
        }

        public CompositionType CompositionType
        {
            get { return compositionType; }
        }

        /// <summary>The composite of the given validators, with this attribute's message and tag.</summary>
        internal Validator CreateComposite(Validator[] validators)
        {
            Validator composite = compositionType == CompositionType.Or
                ? (Validator)new OrCompositeValidator(validators)
                : new AndCompositeValidator(validators);
            string template = GetMessageTemplate();
            if (template != null)
                composite.MessageTemplate = template;
            if (Tag != null)
                composite.Tag = Tag;
            return composite;
        }
    }
}
