// Stand-in for Microsoft Enterprise Library Validation Application Block: the value conversion
// of its UI integration.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Integration
{
    /// <summary>Turns a value shown by a control into a value of the validated property's type.</summary>
    internal static class ValueConversion
    {
        /// <summary>
        /// Converts the raw value; an empty text becomes null for a non-string type. Returns false
        /// with an error message when the text cannot be read as the type.
        /// </summary>
        public static bool TryConvert(object rawValue, Type targetType, out object convertedValue, out string errorMessage)
        {
            convertedValue = null;
            errorMessage = null;
            if (rawValue == null)
                return true;
            if (targetType.IsInstanceOfType(rawValue))
            {
                convertedValue = rawValue;
                return true;
            }
            string text = rawValue as string;
            if (text != null && text.Length == 0 && targetType != typeof(string))
                return true;
            try
            {
                if (targetType == typeof(string))
                {
                    convertedValue = Convert.ToString(rawValue, CultureInfo.CurrentCulture);
                    return true;
                }
                TypeConverter converter = TypeDescriptor.GetConverter(targetType);
                if (converter.CanConvertFrom(rawValue.GetType()))
                {
                    convertedValue = converter.ConvertFrom(null, CultureInfo.CurrentCulture, rawValue);
                    return true;
                }
                Type underlyingType = Nullable.GetUnderlyingType(targetType) ?? targetType;
                convertedValue = Convert.ChangeType(rawValue, underlyingType, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception ex) when (!(ex is OutOfMemoryException))
            {
                errorMessage = string.Format(CultureInfo.CurrentCulture,
                    "Value \"{0}\" could not be converted to type {1}.", rawValue, targetType.Name);
                return false;
            }
        }
    }
}
