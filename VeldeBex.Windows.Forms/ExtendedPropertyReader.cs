/*
 * Finds a display setting in a column's or table's extended properties by comparing each key's
 * text with the name, ignoring case, so enum keys and string keys match alike. The value is then
 * returned as text, a nullable boolean or a nullable number, where null means absent or unreadable
 * and callers keep their own default.
 */
using System;
using System.Collections;
using System.Data;

namespace VeldeBex.Windows.Forms
{
    /// <summary>
    /// Reads the display settings that the business layer puts in the extended properties of a
    /// data column or table (Caption, Visible, WidthInPercentage, Format, ReadOnly, ...), whether
    /// they are keyed by the property enum or by its name.
    /// </summary>
    internal static class ExtendedPropertyReader
    {
        public static object Get(PropertyCollection properties, string name)
        {
            if (properties == null) return null;
            foreach (DictionaryEntry entry in properties)
            {
                // The first matching key wins; a null collection or no match gives null.
                if (entry.Key != null && string.Equals(entry.Key.ToString(), name, StringComparison.OrdinalIgnoreCase))
                    return entry.Value;
            }
            return null;
        }

        public static string GetString(PropertyCollection properties, string name)
        {
            object value = Get(properties, name);
            return value == null || value == DBNull.Value ? null : value.ToString();
        }

        public static bool? GetBool(PropertyCollection properties, string name)
        {
            object value = Get(properties, name);
            if (value == null || value == DBNull.Value) return null;
            if (value is bool) return (bool)value;
            bool b;
            // Tried in order: "true" or "false" text, then any number (nonzero is true), then a
            // single character where Y, y, T or t is true and any other is false; so "1" is true,
            // "N" false and "yes" null.
            if (bool.TryParse(value.ToString(), out b)) return b;
            double d;
            if (double.TryParse(value.ToString(), System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out d)) return d != 0;
            string s = value.ToString().Trim();
            if (s.Length == 1) return s == "Y" || s == "y" || s == "T" || s == "t";
            return null;
        }

        public static double? GetNumber(PropertyCollection properties, string name)
        {
            object value = Get(properties, name);
            if (value == null || value == DBNull.Value) return null;
            double d;
            // Parsed with the invariant culture, so "12.5" reads as 12.5 on any machine; text that
            // is not a number gives null.
            if (double.TryParse(value.ToString(), System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out d)) return d;
            return null;
        }
    }
}
