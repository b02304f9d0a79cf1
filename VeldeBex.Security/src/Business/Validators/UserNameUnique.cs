/*
 * Checks that a username is not already taken. It asks the user being validated, or the
 * container's named current user when the target is not an IAppUser. A failed check logs one
 * result, with its message formatted from the template.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System.Globalization;
using VeldeBex.Types.Security;
using Microsoft.Practices.Unity;


namespace VeldeBex.Security.Business.Validators
{
    public class UserNameUnique : Validator<String>
    {
        public UserNameUnique()
            : this(null)
        { }
        public UserNameUnique(string messageTemplate)
            : base(messageTemplate, null)
            
        { }

        protected override void DoValidate(string objectToValidate, object currentTarget, string key,
           ValidationResults validationResults)
        {
            IAppUser user;

            // Any IAppUser target is used directly. Otherwise the named registration is resolved,
            // so validating the value on its own relies on that instance being registered.
            if (currentTarget is IAppUser)
                user = (IAppUser)currentTarget;
            else
            {
                user = VeldeBex.Unity.Instance.Resolve<IAppUser>("CurrentAppUserModelInstance");
            }
            // Unlike the employee-number check, null or empty names are not skipped and reach
            // IsNameUnique along with the user's Id.
            if (!user.IsNameUnique(objectToValidate, user.Id))
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);

        }
        protected override string DefaultMessageTemplate
        {
            get { return "Username must be unique."; }
        }


        /// <summary>
        /// Placeholders {0}, {1} and {2} take the username, the key and the tag.
        /// </summary>
        protected override String GetMessage(object objectToValidate, string key)
        {
            return String.Format(CultureInfo.CurrentCulture,
                MessageTemplate, objectToValidate, key, Tag);
        }



    }


    public class UserNameUniqueAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new UserNameUnique();
        }
    }

}
