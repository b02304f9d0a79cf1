// Stand-in for Microsoft Enterprise Library Validation Application Block: ValidationFactory and
// the Validation facade. Rules come from the validator attributes on the type and its public
// properties (no configuration source).
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>Builds validators from the validation attributes of a type.</summary>
    public static class ValidationFactory
    {
        private static readonly Dictionary<string, Validator> typeValidators = new Dictionary<string, Validator>();

        public static Validator<T> CreateValidator<T>()
        {
            return CreateValidator<T>(string.Empty);
        }

        public static Validator<T> CreateValidator<T>(string ruleset)
        {
            return new GenericValidatorWrapper<T>(CreateValidator(typeof(T), ruleset));
        }

        public static Validator CreateValidator(Type targetType)
        {
            return CreateValidator(targetType, string.Empty);
        }

        public static Validator CreateValidator(Type targetType, string ruleset)
        {
            return CreateValidatorFromAttributes(targetType, ruleset);
        }

        /// <summary>
        /// The validator of a type: the validator attributes on the type check the object itself;
        /// those on each public property check the property's value, under the property's name.
        /// </summary>
        public static Validator CreateValidatorFromAttributes(Type targetType, string ruleset)
        {
            if (targetType == null) throw new ArgumentNullException("targetType");
            ruleset = ruleset ?? string.Empty;
            string cacheKey = targetType.AssemblyQualifiedName + "|" + ruleset;
            lock (typeValidators)
            {
                Validator cached;
                if (typeValidators.TryGetValue(cacheKey, out cached))
                    return cached;
            }

            List<Validator> validators = new List<Validator>();
            foreach (ValidatorAttribute attribute in targetType.GetCustomAttributes(typeof(ValidatorAttribute), false))
            {
                if (attribute.Ruleset == ruleset)
                    validators.Add(attribute.CreateValidator(targetType));
            }

            foreach (PropertyInfo property in targetType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                Validator propertyValidator = CreatePropertyValidator(property, ruleset);
                if (propertyValidator != null)
                    validators.Add(new PropertyValueValidator(property, propertyValidator));
            }

            Validator validator = new AndCompositeValidator(validators.ToArray());
            lock (typeValidators)
            {
                typeValidators[cacheKey] = validator;
            }
            return validator;
        }

        /// <summary>
        /// The validator of one property's value, from its validator attributes (combined as its
        /// ValidatorComposition attribute says); null when it has none.
        /// </summary>
        internal static Validator CreatePropertyValidator(PropertyInfo property, string ruleset)
        {
            ruleset = ruleset ?? string.Empty;
            property = Integration.VABPropertyValidationRouterAttribute.GetValidatedProperty(property);
            List<Validator> validators = new List<Validator>();
            foreach (ValidatorAttribute attribute in property.GetCustomAttributes(typeof(ValidatorAttribute), false))
            {
                if (attribute.Ruleset == ruleset)
                    validators.Add(attribute.CreateValidator(property.PropertyType));
            }
            if (validators.Count == 0)
                return null;

            foreach (ValidatorCompositionAttribute composition in property.GetCustomAttributes(typeof(ValidatorCompositionAttribute), false))
            {
                if (composition.Ruleset == ruleset)
                    return composition.CreateComposite(validators.ToArray());
            }
            if (validators.Count == 1)
                return validators[0];
            return new AndCompositeValidator(validators.ToArray());
        }
    }

    /// <summary>Validates objects by the attributes of their own type.</summary>
    public static class Validation
    {
        /// <summary>Validates the target by its runtime type's attributes, default ruleset.</summary>
        public static ValidationResults Validate<T>(T target)
        {
            return Validate(target, string.Empty);
        }

        /// <summary>Validates the target once per ruleset; the results are merged.</summary>
        public static ValidationResults Validate<T>(T target, params string[] rulesets)
        {
            if (rulesets == null) throw new ArgumentNullException("rulesets");
            Type targetType = target != null ? target.GetType() : typeof(T);
            ValidationResults results = new ValidationResults();
            foreach (string ruleset in rulesets)
                ValidationFactory.CreateValidator(targetType, ruleset).Validate(target, results);
            return results;
        }
    }

    /// <summary>Checks one property's value of the target with the property's validator.</summary>
    internal sealed class PropertyValueValidator : Validator
    {
        private readonly PropertyInfo property;
        private readonly Validator valueValidator;

        public PropertyValueValidator(PropertyInfo property, Validator valueValidator)
            : base(null, null)
        {
            this.property = property;
            this.valueValidator = valueValidator;
        }

        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            if (objectToValidate == null || !property.DeclaringType.IsInstanceOfType(objectToValidate))
            {
                LogValidationResult(validationResults,
                    "The value of property " + property.Name + " could not be read from the target.", objectToValidate, property.Name);
                return;
            }
            object value = property.GetValue(objectToValidate, null);
            valueValidator.DoValidate(value, objectToValidate, property.Name, validationResults);
        }

        protected override string DefaultMessageTemplate
        {
            get { return null; }
        }
    }

    /// <summary>A typed face of an untyped validator.</summary>
    internal sealed class GenericValidatorWrapper<T> : Validator<T>
    {
        private readonly Validator wrappedValidator;

        public GenericValidatorWrapper(Validator wrappedValidator)
            : base(null, null)
        {
            this.wrappedValidator = wrappedValidator;
        }

        protected override void DoValidate(T objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            wrappedValidator.DoValidate(objectToValidate, currentTarget, key, validationResults);
        }

        protected override string DefaultMessageTemplate
        {
            get { return null; }
        }
    }
}
