/*
 * Validates a whole SecurityRoleModel and is attached through SecurityRoleValidatorAttribute. Only
 * an existing role flagged extinct is checked: if CanExtinctRole refuses, its reason is logged as
 * the validation message. New roles and roles that are not extinct always pass.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace VeldeBex.Security.Business.Validators
{
    public class SecurityRoleValidator : Validator<SecurityRoleModel>
    {
        public SecurityRoleValidator()
            : base(null, null)
        {
        }

        protected override void DoValidate(SecurityRoleModel objectToValidate, 
            object currentTarget, 
            string key, 
            ValidationResults validationResults)
        {
            // Filled by CanExtinctRole with a localized reason, which becomes the logged message.
            string reason;
            SecurityRoleModel roleToValidate = (SecurityRoleModel)objectToValidate;

            //an existing role can not be made extinct when the current user is in it
            if (!roleToValidate.IsNew && roleToValidate.IsExtinct)
                if (!roleToValidate.CanExtinctRole(out reason))
                    base.LogValidationResult(validationResults, reason, currentTarget, key);
        }

        #region Default Message Strings
        protected override string DefaultMessageTemplate
        {
            // The logged results carry CanExtinctRole's reason, not this template.
            get { return "Invalid Role data. Cannot save."; }
        }
        #endregion
    }

    public class SecurityRoleValidatorAttribute : Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new SecurityRoleValidator();
        }
    }
}
