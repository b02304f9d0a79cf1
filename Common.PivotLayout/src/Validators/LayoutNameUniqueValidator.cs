/*
 * Rejects a pivot layout name that the layout model reports as already in use. The layout comes
 * from currentTarget when that implements IPivotLayout, or else from the Unity registration
 * "CurrentPivotLayoutModelInstance". The string being validated is the candidate name, and the
 * attribute class creates a new validator for each use.
 */
using Common.Types.Analytics;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using System;
using System.Globalization;

namespace Common.PivotLayout.Validators
{
    public class LayoutNameUnique : Validator<string>
    {

        public LayoutNameUnique()
            : this(null)
        { }

        public LayoutNameUnique(string messageTemplate)
            : base(messageTemplate, null)
        { }

        #region "Event Closed"
        protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            IPivotLayout pivotLayout;

            if (currentTarget is IPivotLayout)
                pivotLayout = (IPivotLayout)currentTarget;
            else
            {
                pivotLayout = Unity.Instance.Resolve<IPivotLayout>("CurrentPivotLayoutModelInstance", new ResolverOverride[] { });
            }

            #region "Common"
            // The layout's own LayoutId goes along with the name, and the message text comes from
            // GetMessage.
            if (!pivotLayout.IsLayoutNameUnique(objectToValidate, pivotLayout.LayoutId))
                LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
            #endregion
        }
        #endregion

        protected override string DefaultMessageTemplate
        {
            get { return "LayoutName must be unique."; }
        }

        /// <summary>
        /// In the template, {0} is the name, {1} the key and {2} the Tag; the default template uses
        /// none of them, so it shows as fixed text.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return String.Format(CultureInfo.CurrentCulture,
                                     this.MessageTemplate, objectToValidate, key, this.Tag);
        }
    }

    public class LayoutNameUniqueAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(System.Type targetType)
        {
            return new LayoutNameUnique();
        }
    }
}
