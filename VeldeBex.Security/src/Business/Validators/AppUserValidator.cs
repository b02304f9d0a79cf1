/*
 * Validates an AppUserModel as a whole by running three independent checks. Each failed check logs
 * its own result, so one save attempt can report several problems at once. The attribute lets the
 * validation framework build this validator for a type it decorates.
 */
using System;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex.Types;
using static VeldeBex.AppContext;

namespace VeldeBex.Security.Business.Validators
{
    public class AppUserValidator : Validator<AppUserModel>
    {
        /// <summary>
        /// Both the message template and the tag are null, so the framework falls back to
        /// DefaultMessageTemplate.
        /// </summary>
        public AppUserValidator() : base(null,null) { }

        protected override void DoValidate(AppUserModel objectToValidate, object currentTarget, string key,
          ValidationResults validationResults)
        {
            String msg;
            var user = objectToValidate;

            // Deactivation and extinction rules apply only to users that are not new. The model's
            // own method decides and supplies the message text.
            if (!user.IsNew && !user.IsActive)
                if (!user.CanDeactivateUser(out msg))
                    this.LogValidationResult(validationResults, msg, currentTarget, key);
            if (!user.IsNew && user.IsExtinct)
                if (!user.CanExtinctUser(out msg))
                    this.LogValidationResult(validationResults, msg, currentTarget, key);

            // A missing role is reported even for new users, with its text taken from the resource
            // table.
            if (!user.Role.HasValue)
                this.LogValidationResult(validationResults, VeldeBexResourceManager.GetString("AppUser_Role_Required"), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid User data. Cannot save."; }
        }
    }

    public class AppUserValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new AppUserValidator();
        }
    }
}
