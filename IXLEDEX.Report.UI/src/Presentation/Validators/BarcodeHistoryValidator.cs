/*
 * Flags barcode history options whose barcode is empty or unknown to the back office model, and a
 * print request with fewer than one copy. The attribute class gives Validation.Validate this
 * validator for any class it marks. Each failed check logs its own resource message, so both
 * failures can be reported at once.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.Presentation.Validators
{
    /// <summary>
    /// Checks the barcode history options: a barcode the back office knows, and a copy count when printing.
    /// </summary>
    public class BarcodeHistoryValidator : Validator<BarcodeHistoryPresentation>
    {
        /// <summary>
        /// No message template or tag is passed to the base, so DefaultMessageTemplate supplies the
        /// fallback text.
        /// </summary>
        public BarcodeHistoryValidator() : base(null, null)
        {
        }

        protected override void DoValidate(BarcodeHistoryPresentation objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            string barcode = DBValueToCLRConverter.ToString(objectToValidate.Barcode, "");
            // An empty barcode fails without a back office call, because the || stops before
            // IsBarcodeValid runs.
            if (string.IsNullOrEmpty(barcode) || !objectToValidate.BackOfficeReport.IsBarcodeValid(barcode))
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("BarcodeHistory_InvalidBarcode"), currentTarget, key);
            // A zero copy count passes while View is chosen.
            if (objectToValidate.PrintChecked && objectToValidate.NoOfCopies < 1)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot Proceed."; }
        }
    }

    public class BarcodeHistoryValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new BarcodeHistoryValidator();
        }
    }
}
