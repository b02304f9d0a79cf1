/*
 * Checks that a pivot layout name is unique by asking the layout model. The model is the validated
 * object when that is an IPivotLayout, otherwise an instance from the VeldeBex.Unity container. A
 * name that fails the check adds one validation result.
 */
using System.Globalization;

namespace Common.PivotLayoutManager.Validators {
    using VeldeBex;
	using Common.Types.Analytics;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
	using Microsoft.Practices.Unity;

    public class LayoutNameUnique : Validator<string> {
		public LayoutNameUnique() : this((string)null) { }

		public LayoutNameUnique(string messageTemplate) : base(messageTemplate, (string)null) { }

		protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults) {

		    IPivotLayout model;

			bool isCurrentTargetOfTypeIPivotLayout = currentTarget is IPivotLayout;

            if (isCurrentTargetOfTypeIPivotLayout) {
                model = (IPivotLayout)currentTarget;
            }
            else {
                // Validating a bare string therefore depends on an instance being registered under
                // this name.
                model = VeldeBex.Unity.Instance.Resolve<IPivotLayout>("CurrentPivotLayoutModelInstance");
            }

            // The model's own LayoutId is passed with the name, so the check knows which layout is
            // being validated.
            bool isLayoutNameUnique = model.IsLayoutNameUnique(objectToValidate, model.LayoutId);
			if (!isLayoutNameUnique) {
                LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
			}
		}
	    

        protected override string DefaultMessageTemplate {
			get { return "LayoutName must be unique."; }
		}
		protected override string GetMessage(object objectToValidate, string key) {
			// In the template, {0} is the checked name, {1} the key and {2} the Tag.
			return string.Format(
				CultureInfo.CurrentCulture, MessageTemplate, objectToValidate, key, Tag);
		}

	}

    public class LayoutNameUniqueAttribute : ValidatorAttribute {
        protected override Validator DoCreateValidator(System.Type targetType) {
            // Attribute-based validation always uses the parameterless form, with no custom
            // message template.
            return new LayoutNameUnique();
        }

    }
}
