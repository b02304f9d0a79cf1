using System;

namespace VeldeBex.Core
{
    /// <summary>
    /// Authorization questions asked of a business object through IBusinessObject.
    /// </summary>
    public static class BusinessObjectExtensions
    {
        /// <summary>
        /// Whether the logged-in user may change the property of the business object.
        /// </summary>
        public static bool CanWriteProperty(this IBusinessObject businessObject, string propertyName)
        {
            if (businessObject == null) throw new ArgumentNullException("businessObject");
            IRootBusinessObject root = businessObject as IRootBusinessObject;
            if (root != null) return root.CanWriteProperty(propertyName);
            BusinessObjectBase business = businessObject as BusinessObjectBase;
            if (business != null) return business.CanWriteProperty(propertyName);
            throw new NotSupportedException(businessObject.GetType().FullName + " has no property authorization.");
        }
    }
}
