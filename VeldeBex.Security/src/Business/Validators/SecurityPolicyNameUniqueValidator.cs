/*
 * Checks that a local policy name is unique. The policy is taken from the validation target when
 * the target is an ILocalPolicy, or else resolved from the Unity container under the name
 * "CurrentLocalPolicyModelInstance". That policy is then asked whether the name is unique for its
 * own id. On failure, a result is logged whose message fills the template with the value, the key
 * and the tag. The attribute class lets the check be declared on a property.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using VeldeBex.Types.Security;

namespace VeldeBex.Security.Business.Validators
{
    public class SecurityPolicyNameUnique : Validator<string>
    {
        public SecurityPolicyNameUnique()
            : this(null)
        {}

        public SecurityPolicyNameUnique(string messageTemplate)
            : base(messageTemplate, null)
        {}

        protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            ILocalPolicy localPolicyToValidate;

            if (currentTarget is ILocalPolicy)
                localPolicyToValidate = (ILocalPolicy)currentTarget;
            else
                localPolicyToValidate = (ILocalPolicy)VeldeBex.Unity.Instance.Resolve(typeof(ILocalPolicy), "CurrentLocalPolicyModelInstance");

            // Passing the policy's own id lets a policy keep its current name without being
            // reported as a duplicate.
            if (!localPolicyToValidate.IsNameUnique(objectToValidate, localPolicyToValidate.Id))
                base.LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
        }

        #region Default Message Strings

        protected override string DefaultMessageTemplate 
        {
            get { return "Local Policy name must be unique."; }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            // Placeholders {0}, {1} and {2} in the template receive the validated name, the key
            // and Tag.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, MessageTemplate,
                                    objectToValidate, key, this.Tag);
        }
        #endregion
    }

    public class SecurityPolicyNameUniqueAttribute : Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Each use of the attribute creates a new validator with no message template.
            return new SecurityPolicyNameUnique();
        }
    }
}
