// Stand-in for Microsoft Enterprise Library Validation Application Block: the attribute that
// routes the validation of a presentation property to a property of another (business) type.
using System;
using System.Reflection;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Integration
{
    /// <summary>
    /// Marks a property whose value is checked by the validator attributes of property
    /// SourcePropertyName of type SourceType instead of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class VABPropertyValidationRouterAttribute : Attribute
    {
        private readonly Type sourceType;
        private readonly string sourcePropertyName;

        public VABPropertyValidationRouterAttribute(Type sourceType, string sourcePropertyName)
        {
            if (sourceType == null) throw new ArgumentNullException("sourceType");
            if (string.IsNullOrEmpty(sourcePropertyName)) throw new ArgumentNullException("sourcePropertyName");
            this.sourceType = sourceType;
            this.sourcePropertyName = sourcePropertyName;
        }

        public Type SourceType
        {
            get { return sourceType; }
        }

        public string SourcePropertyName
        {
            get { return sourcePropertyName; }
        }

        /// <summary>The property whose validators apply: the routed one, else the property itself.</summary>
        internal static PropertyInfo GetValidatedProperty(PropertyInfo property)
        {
            VABPropertyValidationRouterAttribute router = (VABPropertyValidationRouterAttribute)GetCustomAttribute(property, typeof(VABPropertyValidationRouterAttribute));
            if (router == null)
                return property;
            PropertyInfo routed = router.SourceType.GetProperty(router.SourcePropertyName, BindingFlags.Public | BindingFlags.Instance);
            if (routed == null)
                throw new InvalidOperationException("Type " + router.SourceType.FullName + " has no public property " + router.SourcePropertyName + ".");
            return routed;
        }
    }
}
