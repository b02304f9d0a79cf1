using System;
using System.IO;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Common.Types.ReportLayout;
using Microsoft.Practices.Unity;
using VeldeBex;

namespace Common.ReportLayout.Validators
{
    /// <summary>
	/// Represents a handler to check that the value of a property is a unique layout name.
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
        /// <param name="messageTemplate">The message template to use when the validation fails.</param>
		public LayoutNameUnique(string messageTemplate)
			: base(messageTemplate, null)
		{
		}

        /// <summary>
        /// DoValidate
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="currentTarget"></param>
        /// <param name="key"></param>
        /// <param name="validationResults"></param>
		protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
		{
            // The layout is taken from the validation target when it is a layout; otherwise the
            // current report model registered in the container is used, so the name checked for
            // characters comes from that layout, not from the validated value.
            IReportLayout layout;
            if (currentTarget is IReportLayout)
                layout = (IReportLayout)currentTarget;
            else
            {
                // An empty override array means the named registration is resolved with its
                // configured constructor arguments.
                layout = Unity.Instance.Resolve<IReportLayout>("CurrentReportModelInstance", new ParameterOverride[] { });
            }

            // This array is not used below; the characters tested are listed explicitly in the
            // loop.
            char[] invalidChars = Path.GetInvalidFileNameChars();

            string layoutName = layout.LayoutName;
            // Only the first disallowed character is reported; the break keeps one message per
            // name however many such characters it holds.
            for (int i = 0; i < layoutName.Length; i++)
            {
                char c = layoutName[i];
                if (c.Equals('/') || c.Equals('\\') || c.Equals(':') || c.Equals('*') || c.Equals('"') || c.Equals('?') || c.Equals('<') || c.Equals('>')
                    || c.Equals('|'))
                {
                    this.LogValidationResult(validationResults, "A file name can not contain any of the following characters: \n / \\ : * \" ? < > |" , currentTarget, key);
                    break;
                }
            }

            // The layout's own Id is passed so that a saved layout keeping its own name is not
            // reported as a duplicate.
            if (!layout.IsLayoutNameUnique(objectToValidate, layout.Id))
                this.LogValidationResult(validationResults, this.GetMessage(objectToValidate, key), currentTarget, key);
		}

		/// <summary>Gets the <see cref="DefaultMessageTemplate"/> to use when the validation fails.</summary>
        protected override string DefaultMessageTemplate
        {
            get { return "LayoutName must be unique."; }
        }

        /// <summary>
        /// GetMessage
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="key"></param>
        /// <returns></returns>
		protected override string GetMessage(object objectToValidate, string key)
		{
			// The template may use {0} for the validated value, {1} for the key and {2} for the
			// tag, as formatted here.
			return string.Format(CultureInfo.CurrentCulture, this.MessageTemplate, objectToValidate, key, this.Tag);
        }
    }

    /// <summary>
    /// LayoutNameUniqueAttribute
    /// </summary>
    public class LayoutNameUniqueAttribute : ValidatorAttribute
	{
        /// <summary>
        /// DoCreateValidator
        /// </summary>
        /// <param name="targetType"></param>
        /// <returns></returns>
        protected override Validator DoCreateValidator(Type targetType)
		{
            // The validator is built with the default message template, whatever the target type.
            return new LayoutNameUnique();
		}
	}
}
