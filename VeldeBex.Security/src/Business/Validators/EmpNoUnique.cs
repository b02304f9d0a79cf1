/*
 * Checks that an employee number is not already taken. The user comes from the validation target,
 * or from the container's named current user when the target is not an IAppUser. A failure
 * produces one result, formatted from a template whose placeholders are the value, the key and the
 * tag.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System.Globalization;
using Microsoft.Practices.Unity;
using VeldeBex.Types.Security;
using VeldeBex;

namespace VeldeBex.Security.Business.Validators
{
    public class EmpNoUnique : Validator<String>
    {
        public EmpNoUnique()
            : this(null)
        { }
        public EmpNoUnique(string messageTemplate)
            : base(messageTemplate, null)
            
        { }

        protected override void DoValidate(string objectToValidate, object currentTarget, string key,
           ValidationResults validationResults)
        {
            // Null or empty numbers pass, so a blank value never reaches the uniqueness query.
            if (string.IsNullOrEmpty(objectToValidate))
                return;

            IAppUser user;

            if (currentTarget is IAppUser)
                user = (IAppUser)currentTarget;
            else
            {
                user = VeldeBex.Unity.Instance.Resolve<IAppUser>("CurrentAppUserModelInstance");
            }
            // The user's own Id is passed along with the number to the model's uniqueness query.
            if (!user.IsEmpNoUnique(objectToValidate, user.Id))
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);

        }
        protected override string DefaultMessageTemplate
        {
            get { return "Employee No. must be unique."; }
        }


        /// <summary>
        /// Formats the template with {0} as the value, {1} as the key and {2} as the tag. For
        /// example, the template "{0} is taken" with value E12 gives "E12 is taken". The default
        /// template has no placeholders, so it comes out unchanged.
        /// </summary>
        protected override String GetMessage(object objectToValidate, string key)
        {
            return String.Format(CultureInfo.CurrentCulture,
                MessageTemplate, objectToValidate, key, Tag);
        }



    }


    public class EmpNoUniqueAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new EmpNoUnique();
        }
    }

}
