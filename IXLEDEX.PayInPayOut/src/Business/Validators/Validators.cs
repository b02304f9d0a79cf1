using System;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using NPOS.Types.MyStore;
using VeldeBex.Security.Business;
using NPOS.Types.PayInPayOut;
using System.Globalization;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.PayInPayOut.Business.Validators
{
    /// <summary>
    /// This is the POS PayInOut model validator.
    /// </summary>
    public class BelroZaInOutModelValidator : Validator<PayInPayOutBase>
    {

        DateTime? sessionOpenedOn = null;

        #region Constructors
        /// <summary>
        /// Constructor: Creates an instance of the BelroZaInOutModelValidator class.
        /// </summary>
        public BelroZaInOutModelValidator()
            : this(null)
        { }

        /// <summary>
        /// Constructor: Creates an instance of the BelroZaInOutModelValidator class.
        /// </summary>
        /// <param name="messageTemplate">The message template.</param>
        public BelroZaInOutModelValidator(string messageTemplate)
            : base(messageTemplate, null)
        { }
        #endregion

        #region Validator overrides - Protected Methods
        /// <summary>
        /// Validates the object.
        /// </summary>
        /// <param name="objectToValidate">The object to validate.</param>
        /// <param name="currentTarget">The current target.</param>
        /// <param name="key">The key.</param>
        /// <param name="validationResults">The validation results.</param>
        protected override void DoValidate(PayInPayOutBase objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // Reason is dereferenced without a check, so a null Reason throws here rather than
            // logging a result.
            PayInPayOutBase BelroZaInOutModel = objectToValidate as PayInPayOutBase;

            // check if either remarks or reason is provided
            if (string.IsNullOrEmpty(BelroZaInOutModel.Reason.ReasonName)  && string.IsNullOrEmpty(BelroZaInOutModel.Remarks))
            {
                // A missing text counts as absent only when it is null or empty; whitespace-only
                // remarks pass.
                base.LogValidationResult(validationResults, "Either Remarks or Reason should be provided.", currentTarget, key);
            }

            // Amount should not be 0 or negative
            if (BelroZaInOutModel.Amount == 0.00M || BelroZaInOutModel.Amount < 0.0M)
            {
                // Zero and every negative amount are rejected; together the two tests are the same
                // as Amount <= 0.
                base.LogValidationResult(validationResults, "Amount should be greater than 0.", currentTarget, key);
            }

            #region checking for sessionstartdate
            // The session time is read from application settings on every validation, so a session
            // opened after this validator was created is still picked up.
            if (AppContext.HasSettings<POSSessionInfo>(key: "SessionInfo"))
                sessionOpenedOn = AppContext.GetSetting<POSSessionInfo>("SessionInfo").OpenedOn;

            // A null sessionOpenedOn makes this lifted comparison false, so no session check
            // happens; the field is never reset, so a session time read on an earlier call carries
            // over to later ones.
            if (BelroZaInOutModel.DocDate < sessionOpenedOn)
            {
                base.LogValidationResult(validationResults, 
                    AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanSessionStartDate"), currentTarget, key);
            }
            #endregion

        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return "Invalid data. Cannot save.";
            }
        }

        /// <summary>
        /// Gets the validation message using the given target object and key.
        /// </summary>
        /// <param name="objectToValidate">The target.</param>
        /// <param name="key">The key.</param>
        /// <returns>The validation message.</returns>
        protected override string GetMessage(object objectToValidate, string key)
        {
            // The template has no placeholders, so the object and key arguments do not appear in
            // the message.
            return string.Format(CultureInfo.CurrentCulture,
                this.DefaultMessageTemplate, objectToValidate, key);
        }
        #endregion
    }

    /// <summary>
    /// Applying this attribute to a type makes the application block run BelroZaInOutModelValidator
    /// over the whole entry.
    /// </summary>
    public class BelroZaInOutValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new BelroZaInOutModelValidator();
        }
    }

    public class DocumentDateValidator : Validator<DateTime>
    {
        DateTime? sessionOpenedOn = null;

        #region Constructors
        /// <summary>
        /// Constructor: Initializes a new instance of the <see cref="DocumentDateValidator"/> class.
        /// </summary>
        public DocumentDateValidator()
            : this(null)
        { }

        /// <summary>
        /// Constructor: Initializes a new instance of the <see cref="DocumentDateValidator"/> class.
        /// </summary>
        /// <param name="messageTemplate">The message template.</param>
        public DocumentDateValidator(string messageTemplate)
            : base(messageTemplate, null)
        { }
        #endregion

        #region Validator overrides - Protected Methods
        /// <summary>
        /// Validates the object.
        /// </summary>
        /// <param name="objectToValidate">The object to validate.</param>
        /// <param name="currentTarget">The current target.</param>
        /// <param name="key">The key.</param>
        /// <param name="validationResults">The validation results.</param>
        protected override void DoValidate(DateTime objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // The resolved view model is not read further down in this method; both date rules
            // depend only on the date being validated, store info and policy.
            IPayInPayOut POSViewModel = null;
            if (currentTarget is IPayInPayOut)
                // called from any instance of the view model
                POSViewModel = (IPayInPayOut)currentTarget;
            else
                // sometimes, the validator is not attached to any instance of the view model, so get the instance
                POSViewModel = VeldeBex.Unity.Instance.Resolve<IPayInPayOut>("CurrentPayInOutModelInstance");

            MyStoreInfo myStore = MyStoreInfo.Get();
            DateTime operationStartDate = myStore.OperationStartDate;
            // Only the date parts are compared, so any time of day on the operation start date
            // passes.
            if (objectToValidate.Date < operationStartDate.Date)
                base.LogValidationResult(validationResults, String.Format(AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanOperationStartDate"), operationStartDate.ToString("dd/MM/yyyy")), currentTarget, key);
            DateTime currentDate = AppContext.CurrentDate;
            // Convert.ToInt32 throws if the policy value is not a whole number; a negative setting
            // moves the minimum date into the future.
            Int32 allowedDays = System.Convert.ToInt32(PolicySettingReader.Read("AllowBackDatedEntryUpto"));
            DateTime allowedMinimumDate = currentDate.AddDays(-1 * allowedDays);
            // Example: with a current date of 10 March and a setting of 3, allowedMinimumDate is 7
            // March and a date of 6 March is rejected. With a setting of 0 the minimum is the
            // current date, so any earlier date gets the "blocked" message instead of the
            // "limited" one.
            if (objectToValidate.Date < allowedMinimumDate.Date)
                if (allowedDays > 0)
                    base.LogValidationResult(validationResults, String.Format(AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryLimited"), allowedMinimumDate.ToString("dd/MM/yyyy")), currentTarget, key);
                else
                    base.LogValidationResult(validationResults, String.Format(AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryBlocked"), allowedMinimumDate.ToString("dd/MM/yyyy")), currentTarget, key);
        }

        /// <summary>
        /// Gets the default message template.
        /// </summary>
        /// <value>The default message template.</value>
        protected override string DefaultMessageTemplate
        {
            get
            {
                // The resource text is passed to String.Format with no arguments, so any braces it
                // contains must be escaped or formatting throws.
                return String.Format(AppContext.ResourceManager.GetString("STF_DocDate_Format"));
            }
        }

        /// <summary>
        /// Gets the validation message using the given target object and key.
        /// </summary>
        /// <param name="objectToValidate">The target.</param>
        /// <param name="key">The key.</param>
        /// <returns>The validation message.</returns>
        protected override string GetMessage(object objectToValidate, string key)
        {
            // The message comes from MessageTemplate, which falls back to DefaultMessageTemplate
            // when the constructor was given null.
            return string.Format(CultureInfo.CurrentCulture,
                this.MessageTemplate, objectToValidate, key);
        }

        #endregion
    }

    /// <summary>
    /// This attribute goes on a DateTime member; the validator receives the owning object as
    /// currentTarget.
    /// </summary>
    public class DocumentDateValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DocumentDateValidator();
        }
    }

}
