/*
 * Validates barcode history report options. It resolves the current back-office report model from
 * the Unity container by name. It logs one result when the barcode is empty or rejected by that
 * model, and another when printing is chosen with fewer than one copy. Both checks always run, so
 * one call can log two results. The attribute class lets a type declare this validator.
 */
using System;
using System.Text;


using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.Report.UI.WinForm.Presentation;
using AppContext = VeldeBex.AppContext;
using BarcodeHistoryPresentation = IXLEDEX.Report.UI.Presentation.BarcodeHistoryPresentation;

namespace IXLEDEX.Report.UI.WinForm.Presentation.Validators
{
    public class BarcodeHistoryValidator : Validator<BarcodeHistoryPresentation>
    {
        #region Constructor
        public BarcodeHistoryValidator()
            : this(null) { }

        public BarcodeHistoryValidator(String messageTemplate)
            : base(messageTemplate, null) { }
        #endregion

        #region Protected Methods
        protected override void DoValidate(BarcodeHistoryPresentation objectToValidate,
                    object currentTarget, string key, ValidationResults validationResults)
        {

            BarcodeHistoryPresentation model = objectToValidate;
            // Resolved on every validation through the named registration
            // "CurrentBackofficeReportModelInstance", which must exist before validation runs.
            NPOS.Types.Report.BackOffice.IBackOfficeReportModel backOfficeReport = Unity.Instance.Resolve<NPOS.Types.Report.BackOffice.IBackOfficeReportModel>("CurrentBackofficeReportModelInstance");
            string currentBarcode = DBValueToCLRConverter.ToString(objectToValidate.Barcode, "");
            // The && short-circuits, so an empty barcode is rejected without calling
            // IsBarcodeValid. For example, "" logs the invalid-barcode message with no model
            // query.
            if (!(!String.IsNullOrEmpty(currentBarcode) && backOfficeReport.IsBarcodeValid(currentBarcode)))
                base.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("BarcodeHistory_InvalidBarcode"), currentTarget, key);
            // The copy count matters only when printing: 0 copies with viewing passes, but 0 with
            // printing fails.
            if (objectToValidate.PrintChecked && (objectToValidate.NoOfCopies < 1)) base.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GenericReport_InvalidNoOfCopies"), currentTarget, key);

        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot Proceed."; }
        }

        /// <summary>
        /// The object and key are passed as format arguments, but the default template has no
        /// placeholders, so the text never changes.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        this.DefaultMessageTemplate, objectToValidate, key);
        }
        #endregion
    }

    public class BarcodeHistoryValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new BarcodeHistoryValidator();
        }
    }
}
