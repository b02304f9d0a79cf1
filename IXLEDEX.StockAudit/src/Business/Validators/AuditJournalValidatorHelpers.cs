using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using NPOS.Types.StockAudit;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.Business.Validators
{
    /// <summary>
    /// Validates Journal Name
    /// </summary>
    public class AuditJournalNameUnique : Validator<string>
    {
        /// <summary>
        /// Default constructor for validator that validates AuditJournal Name.
        /// </summary>
        public AuditJournalNameUnique()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor for validator that validates AuditJournal Name.
        /// </summary>
        /// <param name="messageTemplate"></param>
        public AuditJournalNameUnique(string messageTemplate)
            : base(messageTemplate, null)
        {
        }
        /// <summary>
        /// Validates that the journal name is unique
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="currentTarget"></param>
        /// <param name="key"></param>
        /// <param name="validationResults"></param>
        protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // The same fallback appears in all three validators in this file. When the validator
            // is not attached to an IStockAuditJournal target, a journal registered in Unity under
            // the name "CurrentAuditJournalVerificationModelInstance" is checked instead.
            IStockAuditJournal currentAuditJournal;
            if (currentTarget is IStockAuditJournal)
                currentAuditJournal = (IStockAuditJournal)currentTarget;
            else
            {
                //provide a default object
                currentAuditJournal = VeldeBex.Unity.Instance.Resolve<IStockAuditJournal>("CurrentAuditJournalVerificationModelInstance");
            }

            // The journal's own Id is passed in so that when an existing journal is saved with its
            // current name, that name does not count as a duplicate.
            if (currentAuditJournal.IsNameUnique(objectToValidate, currentAuditJournal.Id) == false)
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
        }

        /// <summary>
        /// Returns Message Template
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            // The template is read from resources on each access, so it follows the resource
            // manager's current culture.
            get { return AppContext.ResourceManager.GetString("AuditJournal_IsJournalNameUniqueValidator"); }
        }

        /// <summary>
        /// Overrides GetMessage
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        protected override string GetMessage(object objectToValidate, string key)
        {
            // The formatted message gets the name as {0}, the key as {1} and the Tag as {2}. It
            // uses MessageTemplate, so a template passed to the constructor wins over the resource
            // default.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, this.MessageTemplate, objectToValidate, key, this.Tag);
        }
    }

    /// <summary>
    /// Attribute For StockAud Journal Name Unique Validator.
    /// </summary>
    public class AuditJournalNameUniqueAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new AuditJournalNameUnique();
        }
    }

    /// <summary>
    /// Validates an audit start date. The DateTime value is only used in the message, and the rule
    /// itself is IsStartDateValid on the journal.
    /// </summary>
    public class AuditStartDateCheck : Validator<System.DateTime>
    {
        /// <summary>
        /// Default constructor for validator that validates Audit Start Date.
        /// </summary>
        public AuditStartDateCheck() : this(null)
        {
        }

        /// <summary>
        /// Constructor for validator that validates Audit Start Date.
        /// </summary>
        /// <param name="messageTemplate"></param>
        public AuditStartDateCheck(string messageTemplate) : base(messageTemplate, null)
        {
        }

        /// <summary>
        /// The value handed in is not checked itself. Only the resolved journal's state decides the
        /// result.
        /// </summary>
        protected override void DoValidate(DateTime objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            IStockAuditJournal currentAuditJournal;
            if (currentTarget is IStockAuditJournal)
                currentAuditJournal = (IStockAuditJournal)currentTarget;
            else
            {
                //provide a default object
                currentAuditJournal = VeldeBex.Unity.Instance.Resolve<IStockAuditJournal>("CurrentAuditJournalVerificationModelInstance");
            }
            if (currentAuditJournal.IsStartDateValid() == false)
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return AppContext.ResourceManager.GetString("AuditJournal_AuditStartDateCheck"); }
        }
        /// <summary>
        /// Unlike AuditJournalNameUnique, this uses DefaultMessageTemplate, so a messageTemplate
        /// passed to the constructor is ignored.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, this.DefaultMessageTemplate, objectToValidate, key, this.Tag);
        }
    }
    public class AuditStartDateCheckAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new AuditStartDateCheck();
        }
    }

    /// <summary>
    /// Validator for StockAuditJournal Audit End Date.
    /// </summary>
    public class AuditEndDateCheck : Validator<System.DateTime>
    {
        /// <summary>
        /// Default constructor for validator that validates Audit End Date.
        /// </summary>
        public AuditEndDateCheck() : this(null)
        {
        }

        /// <summary>
        /// Constructor for validator that validates Audit End Date.
        /// </summary>
        /// <param name="messageTemplate"></param>
        public AuditEndDateCheck(string messageTemplate) : base(messageTemplate, null)
        {
        }
        /// <summary>
        /// As with the start date, the result depends only on IsEndDateValid on the resolved
        /// journal.
        /// </summary>
        protected override void DoValidate(DateTime objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            IStockAuditJournal currentAuditJournal;
            if (currentTarget is IStockAuditJournal)
                currentAuditJournal = (IStockAuditJournal)currentTarget;
            else
            {
                //provide a default object
                currentAuditJournal = VeldeBex.Unity.Instance.Resolve<IStockAuditJournal>("CurrentAuditJournalVerificationModelInstance");
            }
            if (currentAuditJournal.IsEndDateValid() == false)
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return AppContext.ResourceManager.GetString("AuditJournal_AuditEndDateCheck"); }
        }

        /// <summary>
        /// Also uses DefaultMessageTemplate, so a template given to the constructor has no effect
        /// here either.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, this.DefaultMessageTemplate, objectToValidate, key, this.Tag);
        }
    }
    public class AuditEndDateCheckAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new AuditEndDateCheck();
        }
    }
}
