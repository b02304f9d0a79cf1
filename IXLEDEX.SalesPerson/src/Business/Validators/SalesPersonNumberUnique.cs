/*
 * Enterprise Library validator that reports a sales person number already used by another record;
 * the attribute class lets it be placed on the SalesPersonNumber property. DoValidate hands the
 * database check to the sales person object's IsSalesPersonNumberUnique and logs a formatted
 * message when it fails.
 */
using System;
using System.Globalization;
using VeldeBex;
using VeldeBex.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;
using Types = NPOS.Types;

namespace IXLEDEX.SalesPerson.Business.Validators
    {
    public class SalesPersonNumberUnique : Validator<string>
        {
        public SalesPersonNumberUnique()
            : this(null)
        { }

        public SalesPersonNumberUnique(string messageTemplate)
            : base(messageTemplate, null)
        { }
        protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
            {

            Types.SalesPerson.ISalesPerson _currentSalesPersonTarget;
            // The object being validated is used when it is a sales person; otherwise the instance
            // registered in the Unity container under the name CurrentSalesPersonModelInstance is
            // used.
            if (currentTarget is Types.SalesPerson.ISalesPerson)
                _currentSalesPersonTarget = (Types.SalesPerson.ISalesPerson)currentTarget;
            else
                _currentSalesPersonTarget = VeldeBex.Unity.Instance.Resolve<Types.SalesPerson.ISalesPerson>("CurrentSalesPersonModelInstance");

            // Passing the target's own SalesPersonId lets the record being edited keep its current
            // number.
            if (!_currentSalesPersonTarget.IsSalesPersonNumberUnique(objectToValidate, _currentSalesPersonTarget.SalesPersonId))
                    LogValidationResult(validationResults, this.GetMessage(objectToValidate, key), currentTarget, key);
            }

        protected override string DefaultMessageTemplate
            {
            get { return AppContext.ResourceManager.GetString("SalesPersonNumberUniqueValidator__DefaultMessage"); }
            }

        /// <summary>
        /// Fills the template with {0} the value, {1} the key and {2} the Tag, formatted for the
        /// current culture.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
            {
            return string.Format(CultureInfo.CurrentCulture, MessageTemplate, objectToValidate, key, Tag);
            }

        }

    public class SalesPersonNumberUniqueAttribute : Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorAttribute
        {
        protected override Validator DoCreateValidator(Type targetType)
            {
            return new SalesPersonNumberUnique();
            }

        }
    }
