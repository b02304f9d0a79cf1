/*
 * Checks a DrawerSummaryPresentation before its report runs. Both dates must be present, the from
 * date must not fall after the to date, a non-zero session must be chosen, and printing needs at
 * least one copy. The checks run independently, so one call can log several messages, each read
 * from the application's resources. The attribute lets the validation framework build this
 * validator for a type that carries it.
 */
using IXLEDEX.CrystalReports;
using System;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation.Validators
{
    public class DrawerSummaryValidator : Validator<DrawerSummaryPresentation>
    {

        public DrawerSummaryValidator() : this(null) { }

        public DrawerSummaryValidator(string messageTemplate) : base(messageTemplate, null) { }

        protected override void DoValidate(DrawerSummaryPresentation objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            DrawerSummaryPresentation target = objectToValidate;
            // Each date is converted with an empty-string default, and a null or empty result
            // counts as missing.
            bool isValid = !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(objectToValidate.FromDate, ""));
            if (!isValid) LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_FromDateDateRequire"), currentTarget, key);

            isValid = !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(objectToValidate.ToDate, ""));
            if (!isValid) LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_ToDateDateRequire"), currentTarget, key);

            // Equal dates pass; only a from date strictly later than the to date fails, for
            // example from the 5th to the 3rd.
            isValid = !(objectToValidate.FromDate > objectToValidate.ToDate);
            if (!isValid) { LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidFromDate"), currentTarget, key); }

            // A session id of 0 is treated as no session chosen, even though it converts to a
            // non-empty string.
            isValid = !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(objectToValidate.SessionId, "")) && objectToValidate.SessionId != 0;
            if (!isValid) LogValidationResult(validationResults, AppContext.ResourceManager.GetString("DrawerSummary_InvalidSession"), currentTarget, key);

            // Print with 0 copies fails, while view with any copy count passes.
            isValid = !objectToValidate.PrintChecked || objectToValidate.NoOfCopies > 0;
            if (!isValid) LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot Proceed."; }
        }


        protected override string GetMessage(object objectToValidate, string key)
        {
            // DefaultMessageTemplate contains no placeholders, so the two arguments have no effect
            // on the text.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }
    }

    public class DrawerSummaryValidatorAttribute : ValidatorAttribute
    {
       
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DrawerSummaryValidator();
        }
    }
}
