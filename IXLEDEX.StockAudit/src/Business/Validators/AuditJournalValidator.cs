/*
 * Checks a StockAuditJournalModel before it is saved and records each broken rule in the caller's
 * ValidationResults. DoValidate runs every check in turn and never stops early, so one call can
 * report several problems at once. Hard failures go through LogValidationResult, while
 * date-consistency problems are added as results tagged "WARNING". The attribute at the end builds
 * a fresh validator with no message template each time one is requested.
 */
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System;
using System.Data;
using System.Globalization;
using System.Text;
using NPOS.Types.StockAudit;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.Business.Validators
{
    /// <summary>
    /// Validate Business rules to Save a Stock Audit Journal
    /// </summary>
    public class AuditJournalValidator : Validator<StockAuditJournalModel>
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AuditJournalValidator()
            : base(null, null)
        {
        }

        /// <summary>
        /// Construct with message template
        /// </summary>
        /// <param name="messageTemplate"></param>
        public AuditJournalValidator(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        /// <summary>
        /// Validate Business Rules for Save New AuditJournal
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="currentTarget"></param>
        /// <param name="key"></param>
        /// <param name="validationResults"></param>
        protected override void DoValidate(StockAuditJournalModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {

            StockAuditJournalModel detail = objectToValidate;

            // An empty or null plan name gets the same single required message.
            if (detail.AuditPlanName == null || detail.AuditPlanName == string.Empty)
                this.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("AuditJournal_PlanRequire"), currentTarget, key);

            // The date is converted to text with an empty default, so a date that yields no text
            // counts as missing.
            if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(detail.AuditStartDate, "")))
                this.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("AuditJournal_AuditStartDate"), currentTarget, key);

            if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(detail.AuditEndDate, "")))
                this.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("AuditJournal_AuditEndDate"), currentTarget, key);

            // The check runs even if either date was just reported missing, so both messages can
            // appear together. For example, a start of 10/03 and an end of 05/03 gives a warning.
            if (detail.AuditEndDate < detail.AuditStartDate)
            {
                //InfoMessage does not have an option to specify overwriteable, so using ValidationResult
                ValidationResult result = new ValidationResult(AppContext.ResourceManager.GetString("AuditJournal_InvalidDate"), currentTarget, key, "WARNING", this);
                validationResults.AddResult(result);
            }
            // Every book-stock-date check is skipped when no book stock date is set.
            if (detail.BookStockDate != null)
            {
                // For example, a book stock date of 12/03 against an end of 05/03 adds a warning.
                if (detail.BookStockDate > detail.AuditEndDate)
                {
                    //InfoMessage does not have an option to specify overwriteable, so using ValidationResult
                    ValidationResult result = new ValidationResult(AppContext.ResourceManager.GetString("AuditJournal_InvalidBookStockDate"), currentTarget, key, "WARNING", this);
                    validationResults.AddResult(result);
                }
                if (detail.IsBookStockDateSettled())
                {
                    // The cast cannot fail here because the enclosing block already excludes null.
                    // The slash in the format follows the current culture's date separator.
                    ValidationResult result = new ValidationResult(string.Format(AppContext.ResourceManager.GetString("AuditJournal_DateSettledSaveNotPossible"), ((DateTime)detail.BookStockDate).ToString("dd/MM/yyyy")), currentTarget, key, "WARNING", this);
                    validationResults.AddResult(result);
                }

                // The two out dates are only read when the check returns true, to fill the message
                // with both dates.
                if (detail.IsBookStockDateBeforeOperationStartDate(out DateTime bookStockDate, out var operationStartDate))
                {
                    this.LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("AuditJournal_BookStockDate_check"), bookStockDate.ToString("dd/MM/yyyy"), operationStartDate.ToString("dd/MM/yyyy")), currentTarget, key);
                }
            }
            // This runs whether or not a book stock date is set, so it is not covered by the null
            // check above.
            if (!detail.CanSaveNullBookStockDate())
            {
                this.LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("AuditJournal_NullBookStockDateSavingAllowed")), currentTarget, key);
            }
        }

        /// <summary>
        /// Default message template
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot save."; }
        }

        /// <summary>
        /// Overrides GetMessage
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        protected override string GetMessage(object objectToValidate, string key)
        {
            // The default template has no placeholders, so the object and key passed to Format do
            // not change the returned text.
            return string.Format(CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }
    }

    /// <summary>
    /// Attribute For AuditJournal Validator.
    /// </summary>
    public class AuditJournalValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Each attribute use gets its own validator, which falls back to
            // DefaultMessageTemplate because no template is given.
            return new AuditJournalValidator();
        }
    }
}
