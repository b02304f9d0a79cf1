/*
 * Checks a SaleStockPresentation before a report runs and adds one message, read from the
 * application resource manager, for each rule that fails. Each check is independent, so every
 * failure is logged in one pass instead of stopping at the first. SaleStockValidatorAttribute lets
 * the Enterprise Library validation framework create this validator from an attribute.
 */
using System;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation.Configuration;

namespace IXLEDEX.Report.UI.WinForm.Presentation.Validators
{
    public class SaleStockValidator : Validator<SaleStockPresentation>
    {
        /// <summary>
        /// Chains with a null message template, so the base class falls back to
        /// DefaultMessageTemplate.
        /// </summary>
        public SaleStockValidator()
            : this(null)
        {
        }

        public SaleStockValidator(string messageTemplate)
            : base(messageTemplate, null) { }

        protected override void DoValidate(SaleStockPresentation objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            SaleStockPresentation stockReceipt = objectToValidate;

            // A field counts as missing when DBValueToCLRConverter turns it into a null or empty
            // string; ToDate, StockOn and StockPointName are checked the same way.
            bool isSuccess = !string.IsNullOrEmpty(VeldeBex.DBValueToCLRConverter.ToString(objectToValidate.FromDate, ""));
            if (!isSuccess)
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("GenericReport_FromDateDateRequire"),
                    currentTarget, key);

            isSuccess = !string.IsNullOrEmpty(VeldeBex.DBValueToCLRConverter.ToString(objectToValidate.ToDate, ""));
            if (!isSuccess)
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("GenericReport_ToDateDateRequire"),
                    currentTarget, key);

            isSuccess = !string.IsNullOrEmpty(VeldeBex.DBValueToCLRConverter.ToString(objectToValidate.StockOn, ""));
            if (!isSuccess)
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("SaleStock_StockOn"),
                    currentTarget, key);

            // From Date and To Date should be in proper sequence.
            isSuccess = !(objectToValidate.FromDate > objectToValidate.ToDate);
            // Equal dates pass; only a FromDate later than ToDate fails.
            if (!isSuccess)
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("GenericReport_InvalidFromDate"),
                    currentTarget, key);

            isSuccess = !string.IsNullOrEmpty(VeldeBex.DBValueToCLRConverter.ToString(objectToValidate.StockPointName, ""));
            if (!isSuccess)
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("SaleStock_InvalidStockPointId"),
                    currentTarget, key);

            // Copies matter only for printing: Print with NoOfCopies 0 fails, while View with 0
            // copies passes.
            isSuccess = !objectToValidate.PrintChecked || objectToValidate.NoOfCopies > 0;
            if (!isSuccess)
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"),
                        currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot Proceed."; }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            // The fixed template has no placeholders, so the formatting arguments are ignored and
            // the text comes back unchanged.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, this.DefaultMessageTemplate, objectToValidate, key);
        }
    }

    public class SaleStockValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(System.Type targetType)
        {
            // A new validator with the default template is built on each request, whatever target
            // type is passed.
            return new SaleStockValidator();
        }
    }
}
