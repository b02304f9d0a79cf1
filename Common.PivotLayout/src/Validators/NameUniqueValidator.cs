/*
 * Rejects an item criteria whose name the model reports as a duplicate. The criteria comes from
 * currentTarget or from the Unity registration "CurrentItemCriteriaModelInstance". The check uses
 * the model's own Name and Id instead of the string passed in, so the validated property's value
 * does not affect the outcome.
 */
using VeldeBex;
using Common.Types.Analytics;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Properties;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using System;
using System.Globalization;

namespace Common.PivotLayout.Validators
{
    public class NameUnique : Validator<string>
    {

        public NameUnique()
            : this(null)
        { }

        public NameUnique(string messageTemplate)
            : base(messageTemplate, null)
        { }

        #region "Event Closed"
        protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            ValidationResult result = null;
            IItemCriteria itemCriteria;

            if (currentTarget is IItemCriteria)
                itemCriteria = (IItemCriteria)currentTarget;
            else
            {
                itemCriteria = Unity.Instance.Resolve<IItemCriteria>("CurrentItemCriteriaModelInstance", new ResolverOverride[] { });
            }

            #region "Common"
            if (!itemCriteria.IsNameUnique(itemCriteria.Name, itemCriteria.Id))
            {
                // The fixed text "Name should not be duplicate." is added directly; this path does
                // not go through GetMessage or DefaultMessageTemplate.
                result = new ValidationResult("Name should not be duplicate.",
                                                      currentTarget, key, "Error", this);
                validationResults.AddResult(result);
            }
            #endregion
        }
        #endregion

        protected override string DefaultMessageTemplate
        {
            get { return "Criteria name must be unique."; }
        }

        /// <summary>
        /// Formats MessageTemplate with {0} as the value, {1} as the key and {2} as the Tag.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return String.Format(CultureInfo.CurrentCulture,
                                     this.MessageTemplate, objectToValidate, key, this.Tag);
        }
    }

    public class NameUniqueAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(System.Type targetType)
        {
            return new NameUnique();
        }
    }
}
