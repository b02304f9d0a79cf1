using System;
using System.Globalization;
using Common.Types.ReportLayout;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex;
using Microsoft.Practices.Unity;

namespace Common.ReportLayoutManager.Validators
{
    /// <summary>
    /// Validator for rule that requires the layout name to be unique.
    /// </summary>
    public class LayoutNameUnique : Validator<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutNameUnique"/> class.
        /// </summary>
        public LayoutNameUnique()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutNameUnique"/> class.
        /// </summary>
        /// <param name="messageTemplate">The message template.</param>
        public LayoutNameUnique(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        /// <summary>
        /// When overridden in a derived class, performs the checks 
        /// associated with the validator.
        /// </summary>
        /// <param name="objectToValidate">The object to validate.</param>
        /// <param name="currentTarget"></param>
        /// <param name="key"></param>
        /// <param name="validationResults">The validation results to store the results.</param>
        protected override void DoValidate(string objectToValidate, object currentTarget,
            string key, ValidationResults validationResults)
        {
            // The target is used when the validator runs on a layout object; otherwise the layout
            // comes from the container under a fixed registration name, so that name must stay
            // registered.
            IReportLayout layout = null;
            if (currentTarget is IReportLayout)
                layout = (IReportLayout)currentTarget;
            else
                layout = VeldeBex.Unity.Instance.Resolve<IReportLayout>("CurrentReportModelInstance");


            // Passing the layout's own Id lets a saved layout keep its current name: a single
            // match with the same Id counts as unique.
            if (!layout.IsLayoutNameUnique(objectToValidate, layout.Id))
                LogValidationResult(validationResults, GetMessage(objectToValidate, key),
                    currentTarget, key);
        }

        /// <summary>
        /// Gets the default message template.
        /// </summary>
        /// <value>The default message template.</value>
        protected override string DefaultMessageTemplate
        {
            get { return "LayoutName must be unique."; }
        }

        /// <summary>
        /// Placeholders: {0} is the value, {1} the key and {2} the Tag, so a template such as "{2}
        /// must be unique" shows the Tag text.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return String.Format(CultureInfo.CurrentCulture,
                base.MessageTemplate, objectToValidate,
                key, this.Tag);
        }
    }

    /// <summary>
    /// Lets LayoutName be marked with [LayoutNameUnique]; the target type is ignored and a
    /// validator with the default message is always built.
    /// </summary>
    public class LayoutNameUniqueAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new LayoutNameUnique();
        }
    }
}
