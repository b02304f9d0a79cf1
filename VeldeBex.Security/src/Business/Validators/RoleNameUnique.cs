/*
 * Checks that a role name is not already in use. The role is read from the validation target when
 * it is a SecurityRoleModel, and otherwise from the container's named current role instance. A
 * failed check logs one result, with its message built from the template via GetMessage.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System.Globalization;
using VeldeBex.Types.Security;
using Microsoft.Practices.Unity;


namespace VeldeBex.Security.Business.Validators
{
    public class RoleNameUnique : Validator<String>
    {
        public RoleNameUnique()
            : this(null)
        { }
        public RoleNameUnique(string messageTemplate)
            : base(messageTemplate, null)
            
        { }

        protected override void DoValidate(string objectToValidate, object currentTarget, string key,
           ValidationResults validationResults)
        {
            ISecurityRole role;

            // The test is against the concrete model type, so any other ISecurityRole passed as
            // the target falls through to the container lookup.
            if (currentTarget is SecurityRoleModel)
                role = (SecurityRoleModel)currentTarget;
            else
            {
                role = VeldeBex.Unity.Instance.Resolve<ISecurityRole>("CurrentRoleModelInstance");
            }
            // There is no empty check here, so a null or empty name still goes to IsNameUnique
            // together with the role's Id.
            if (!role.IsNameUnique(objectToValidate, role.Id))
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);

        }
        protected override string DefaultMessageTemplate
        {
            get { return "Rolename must be unique."; }
        }


        /// <summary>
        /// Placeholders {0}, {1} and {2} take the name, the key and the tag.
        /// </summary>
        protected override String GetMessage(object objectToValidate, string key)
        {
            return String.Format(CultureInfo.CurrentCulture,
                MessageTemplate, objectToValidate, key, Tag);
        }



    }


    public class RoleNameUniqueAttribute : ValidatorAttribute
    {
        /// <summary>
        /// The target type is ignored, and each call returns a new validator that uses the default
        /// message.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new RoleNameUnique();
        }
    }

}
