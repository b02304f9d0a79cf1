/*
 * Checks that a VFD master name is not already used by another record, by calling IsNameUnique on
 * the VFDSettingsModel being validated. It also supplies the attribute that
 * VFDSettingsModel.VFDMasterName uses to attach this check.
 */
using System;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using IXLEDEX.VFDSettings.Business;

using VeldeBex;
using System.Globalization;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.VFDSettings.Business.Validators
{
    public class VFDSettingsNameUnique : Validator<string>
    {
        public VFDSettingsNameUnique()
            : this(null)
        {
        }

        public VFDSettingsNameUnique(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        /// <summary>
        /// Takes the model from currentTarget when validation runs on it; otherwise it uses the
        /// named registered instance. Passing that model's own VFDMasterId lets a record keep its
        /// own name.
        /// </summary>
        protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            VFDSettingsModel terminal;
            if (currentTarget is VFDSettingsModel)
                terminal = (VFDSettingsModel)currentTarget;
            else
            {
                terminal = Unity.Instance.Resolve<VFDSettingsModel>("CurrentVFDSettingsModelInstance");
            }

            if(!terminal.IsNameUnique(objectToValidate,terminal.VFDMasterId))
            LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);


        }

        protected override string DefaultMessageTemplate
        {
            get { return (AppContext.ResourceManager.GetString("VFDSettings_IsVFDSettingsNameUnique")); }
        }

        /// <summary>
        /// Customizing the params of the message here.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            // In the resource message, {0} receives the checked name and {1} the key.
            return string.Format(CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }

    }


    public class VFDSettingsNameUniqueAttribute : ValidatorAttribute
    {
        /// <summary>
        /// C# lets [VFDSettingsNameUnique] on VFDMasterName refer to this class. Each call creates
        /// a validator with no message template of its own.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new VFDSettingsNameUnique();
        }
    }

}
