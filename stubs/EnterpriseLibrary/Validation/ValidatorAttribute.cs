// Stand-in for Microsoft Enterprise Library Validation Application Block: the base attributes
// that put validators on types and members.
using System;
using System.Reflection;
using System.Resources;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>
    /// Common settings of the validation attributes: ruleset, message template (given, or read
    /// from a resource) and tag.
    /// </summary>
    public abstract class BaseValidationAttribute : Attribute
    {
        private string ruleset = string.Empty;
        private string messageTemplate;
        private string messageTemplateResourceName;
        private Type messageTemplateResourceType;
        private string tag;

        public string Ruleset
        {
            get { return ruleset; }
            set { ruleset = value ?? string.Empty; }
        }

        public string MessageTemplate
        {
            get { return messageTemplate; }
            set { messageTemplate = value; }
        }

        public string MessageTemplateResourceName
        {
            get { return messageTemplateResourceName; }
            set { messageTemplateResourceName = value; }
        }

        public Type MessageTemplateResourceType
        {
            get { return messageTemplateResourceType; }
            set { messageTemplateResourceType = value; }
        }

        public string Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// The message template: MessageTemplate, else the resource string named
        /// MessageTemplateResourceName of MessageTemplateResourceType, else null (the validator's
        /// default).
        /// </summary>
        protected internal string GetMessageTemplate()
        {
            if (messageTemplate != null)
                return messageTemplate;
            if (messageTemplateResourceName != null && messageTemplateResourceType != null)
                return LoadResourceString(messageTemplateResourceType, messageTemplateResourceName);
            return null;
        }

        private static string LoadResourceString(Type resourceType, string resourceName)
        {
            // A strongly-typed resource class has one static string property per resource.
            PropertyInfo property = resourceType.GetProperty(resourceName,
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null && property.PropertyType == typeof(string))
                return (string)property.GetValue(null, null);

            // Else the class's own ResourceManager (its base name may differ from the class name).
            PropertyInfo managerProperty = resourceType.GetProperty("ResourceManager",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            ResourceManager resourceManager = managerProperty != null
                ? (ResourceManager)managerProperty.GetValue(null, null)
                : new ResourceManager(resourceType.FullName, resourceType.Assembly);
            return resourceManager.GetString(resourceName);
        }
    }

    /// <summary>
    /// An attribute that puts a validator on a type, property, field or method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method
        | AttributeTargets.Class | AttributeTargets.Parameter, AllowMultiple = true, Inherited = false)]
    public abstract class ValidatorAttribute : BaseValidationAttribute
    {
        /// <summary>Creates the validator with the attribute's message template and tag.</summary>
        public Validator CreateValidator(Type targetType)
        {
            Validator validator = DoCreateValidator(targetType);
            string template = GetMessageTemplate();
            if (template != null)
                validator.MessageTemplate = template;
            if (Tag != null)
                validator.Tag = Tag;
            return validator;
        }

        protected abstract Validator DoCreateValidator(Type targetType);
    }
}
