using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System;
using System.CodeDom;
using System.Globalization;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.Business.Validators
{
    /// <summary>
    /// Validate Business rules to Save a Stock Audit Count
    /// </summary>
    public class AuditCountValidator : Validator<StockAuditCountModel>
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AuditCountValidator()
            : this(null)
        {
        }

        /// <summary>
        /// Construct with message template
        /// </summary>
        /// <param name="messageTemplate"></param>
        public AuditCountValidator(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        /// <summary>
        /// Validate Business Rules for Save New StockAudit
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="currentTarget"></param>
        /// <param name="key"></param>
        /// <param name="validationResults"></param>
        protected override void DoValidate(StockAuditCountModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // Every check runs, even after an earlier one fails, so one save attempt can report
            // several problems together.
            StockAuditCountModel detail = objectToValidate;

            if (detail.AuditJournal.HasValue == false)
                this.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("AuditCount_JournalRequire"), currentTarget, key);

            if (detail.StockPoint.HasValue == false)
                this.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("AuditCount_StockPointRequire"), currentTarget, key);

            // A count date that fails the check is reported with the "WARNING" tag, not through
            // LogValidationResult. That lets callers tell it apart from the hard errors here and
            // let the user override it.
            if (!detail.CompareCountDate(detail.CountDate))
            {
                //InfoMessage does not have an option to specify overwriteable, so using ValidationResult
                ValidationResult result = new ValidationResult(AppContext.ResourceManager.GetString("AuditCount_InvalidCountDate"), currentTarget, key, "WARNING", this);
                validationResults.AddResult(result);
            }

            // A count that has not been saved yet must not carry count item rows. Any row at all,
            // even just one, is rejected.
            if (detail.IsNew && detail.AuditCountItems.Rows.Count>0)
            {
                this.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("AuditCount_CountCreationInAddModeNotAllowed"), currentTarget, key);
            }

        }

        /// <summary>
        /// Default message template
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            // The template contains no placeholders, so the objectToValidate and key passed to
            // string.Format in GetMessage never show up in the message.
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
            return string.Format(CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }
    }

    /// <summary>
    /// Attribute For AuditCount Validator.
    /// </summary>
    public class AuditCountValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new AuditCountValidator();
        }
    }
}
