/*
 * Checks the goods receive advice register options. It logs one result per failed rule: missing
 * from date, missing to date, from date after to date, empty replenishment source name, and
 * printing with fewer than one copy. Every rule runs on each call, so several messages can be
 * collected together. Message texts come from the application resource manager. The attribute
 * class creates this validator for any type that declares it.
 */
using System;
using System.Text;


using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.Report.UI.WinForm.Presentation;
using AppContext = VeldeBex.AppContext;
using GoodReceiveAdvicePresentation = IXLEDEX.Report.UI.Presentation.GoodReceiveAdvicePresentation;

namespace IXLEDEX.Report.UI.WinForm.Presentation.Validators
{
    public class GoodReceiveAdviceRegisterValidator : Validator<GoodReceiveAdvicePresentation>
    {
        #region Constructor
        public GoodReceiveAdviceRegisterValidator()
            : this(null)
        { }

        public GoodReceiveAdviceRegisterValidator(String messageTemplate)
            : base(messageTemplate, null) { }
        #endregion

        #region Protected Methods
        protected override void DoValidate(GoodReceiveAdvicePresentation objectToValidate,
                    object currentTarget, string key, ValidationResults validationResults)
        {
            GoodReceiveAdvicePresentation model = objectToValidate;
            // Each date is converted to text and fails only when that text is empty.
            if (String.IsNullOrEmpty((DBValueToCLRConverter.ToString(objectToValidate.FromDate, "")))) base.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_FromDateDateRequire"), currentTarget, key);
            if (String.IsNullOrEmpty((DBValueToCLRConverter.ToString(objectToValidate.ToDate, "")))) base.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_ToDateDateRequire"), currentTarget, key);
            // Equal dates pass; only a from date strictly later than the to date is logged.
            if (objectToValidate.FromDate > objectToValidate.ToDate) base.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidFromDate"), currentTarget, key);
            
            // The rule tests the source name, not an identifier, even though its message key
            // mentions an id.
            if (String.IsNullOrEmpty((DBValueToCLRConverter.ToString(objectToValidate.ReplenishmentSourceName, "")))) base.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Goodreceive_InvalidReplenishmentId"), currentTarget, key);

            // As with the barcode validator, zero copies fails only when printing is chosen.
            if (objectToValidate.PrintChecked && (objectToValidate.NoOfCopies < 1)) base.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot Proceed."; }
        }

        /// <summary>
        /// The default template has no placeholders, so the result is always the same fixed
        /// sentence.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        this.DefaultMessageTemplate, objectToValidate, key);
        }
        #endregion
    }

    public class GoodReceiveAdviceRegisterValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// A new validator instance is created for each request.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new GoodReceiveAdviceRegisterValidator();
        }
    }
}
