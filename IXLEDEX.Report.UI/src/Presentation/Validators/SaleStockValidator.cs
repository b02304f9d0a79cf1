/*
 * Checks the sale stock report options by passing the date range, the stock point name, the
 * message name for the stock point rule, the print flag and the copy count to the base class's
 * ValidateOptions. The attribute lets Enterprise Library Validation create this validator wherever
 * it is applied.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace IXLEDEX.Report.UI.Presentation.Validators
{
    /// <summary>
    /// Checks the SaleStockPresentation options: the dates, a stock point, the copy count.
    /// </summary>
    public class SaleStockValidator : ReportOptionsValidator<SaleStockPresentation>
    {
        /// <summary>
        /// No rule is checked here. Only the field values and the stock point message name are
        /// specific to this report.
        /// </summary>
        protected override void DoValidate(SaleStockPresentation objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            ValidateOptions(objectToValidate.FromDate, objectToValidate.ToDate, objectToValidate.StockPointName,
                "SaleStock_InvalidStockPointId", objectToValidate.PrintChecked, objectToValidate.NoOfCopies,
                currentTarget, key, validationResults);
        }
    }

    public class SaleStockValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Each call builds a new validator, and targetType is ignored.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new SaleStockValidator();
        }
    }
}
