using System;
using System.Globalization;

namespace VeldeBex
{
    /// <summary>
    /// Converts database values (object, possibly DBNull or null) to CLR values. A value that is
    /// null, DBNull or not convertible gives the default (or null for the nullable forms).
    /// </summary>
    public static class DBValueToCLRConverter
    {
        /// <summary>
        /// The one missing-value test shared by every conversion: a C# null and DBNull.Value are
        /// treated alike.
        /// </summary>
        private static bool IsNull(object value)
        {
            return value == null || value == DBNull.Value;
        }

        public static string ToString(object value)
        {
            return ToString(value, string.Empty);
        }

        public static string ToString(object value, string defaultValue)
        {
            if (IsNull(value))
                return defaultValue;
            // Formats with the current culture, so 1.5m may come out as "1,5" where that culture
            // uses a decimal comma.
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public static int ToInt(object value)
        {
            return ToInt(value, 0);
        }

        /// <summary>
        /// Only a missing or unconvertible value yields defaultValue; a real 0 stays 0.
        /// </summary>
        public static int ToInt(object value, int defaultValue)
        {
            int? result = ToNullableInt(value);
            return result ?? defaultValue;
        }

        public static int? ToNullableInt(object value)
        {
            if (IsNull(value))
                return null;
            if (value is bool)
                return (bool)value ? 1 : 0;
            try
            {
                // Text is trimmed and read first as a whole number, then as a decimal that
                // Convert.ToInt32 rounds with ties to even, so "2.5" gives 2 and "3.5" gives 4;
                // text too large for an int ends in the catch as null.
                if (value is string)
                {
                    string text = ((string)value).Trim();
                    int parsed;
                    if (int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out parsed))
                        return parsed;
                    decimal parsedDecimal;
                    if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out parsedDecimal))
                        return Convert.ToInt32(parsedDecimal);
                    return null;
                }
                // A double also rounds with ties to even, and an out-of-range value or an
                // unconvertible type is caught below as null.
                return Convert.ToInt32(value, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return null;
            }
        }

        /// <summary>
        /// There is no separate text path here: a string must be a plain integer, so "12.5" fails
        /// to parse and gives null.
        /// </summary>
        public static long? ToNullableBigInt64(object value)
        {
            if (IsNull(value))
                return null;
            try
            {
                return Convert.ToInt64(value, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return null;
            }
        }

        public static long ToInt64(object value)
        {
            return ToInt64(value, 0L);
        }

        public static long ToInt64(object value, long defaultValue)
        {
            long? result = ToNullableBigInt64(value);
            return result ?? defaultValue;
        }

        public static decimal ToDecimal(object value)
        {
            return ToDecimal(value, 0m);
        }

        public static decimal ToDecimal(object value, decimal defaultValue)
        {
            decimal? result = ToNullableDecimal(value);
            return result ?? defaultValue;
        }

        public static decimal? ToNullableDecimal(object value)
        {
            if (IsNull(value))
                return null;
            try
            {
                if (value is string)
                {
                    decimal parsed;
                    // NumberStyles.Any accepts currency symbols, group separators, parentheses and
                    // exponents, so "(1,234.50)" reads as -1234.50 under a culture with comma
                    // grouping and a point for decimals.
                    if (decimal.TryParse(((string)value).Trim(), NumberStyles.Any, CultureInfo.CurrentCulture, out parsed))
                        return parsed;
                    return null;
                }
                // A value Convert.ToDecimal cannot hold, such as double NaN, throws
                // OverflowException and becomes null.
                return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return null;
            }
        }

        public static double ToDouble(object value)
        {
            return ToDouble(value, 0d);
        }

        /// <summary>
        /// Has no nullable form; a failure returns defaultValue straight from the catch.
        /// </summary>
        public static double ToDouble(object value, double defaultValue)
        {
            if (IsNull(value))
                return defaultValue;
            try
            {
                return Convert.ToDouble(value, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return defaultValue;
            }
        }

        public static DateTime ToDateTime(object value)
        {
            return ToDateTime(value, DateTime.MinValue);
        }

        public static DateTime ToDateTime(object value, DateTime defaultValue)
        {
            DateTime? result = ToNullableDateTime(value);
            return result ?? defaultValue;
        }

        public static DateTime? ToNullableDateTime(object value)
        {
            if (IsNull(value))
                return null;
            if (value is DateTime)
                return (DateTime)value;
            try
            {
                if (value is string)
                {
                    DateTime parsed;
                    if (DateTime.TryParse((string)value, CultureInfo.CurrentCulture, DateTimeStyles.None, out parsed))
                        return parsed;
                    return null;
                }
                // Numbers throw InvalidCastException in Convert.ToDateTime and so give null.
                return Convert.ToDateTime(value, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException)
            {
                return null;
            }
        }

        /// <summary>
        /// True for true, "true", "Y", "yes" and non-zero numbers; false otherwise.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            return ToBoolean(value, false);
        }

        /// <summary>
        /// Order matters: bool.TryParse takes "true"/"False" in any case, then Y/YES and N/NO, then
        /// numbers, where "0" and "0.00" are false and "-1" is true. Empty text and unknown words
        /// such as "maybe" give defaultValue, but "no" gives false whatever the default.
        /// </summary>
        public static bool ToBoolean(object value, bool defaultValue)
        {
            if (IsNull(value))
                return defaultValue;
            if (value is bool)
                return (bool)value;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            if (text.Length == 0)
                return defaultValue;
            bool parsed;
            if (bool.TryParse(text, out parsed))
                return parsed;
            if (string.Equals(text, "Y", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "YES", StringComparison.OrdinalIgnoreCase))
                return true;
            if (string.Equals(text, "N", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "NO", StringComparison.OrdinalIgnoreCase))
                return false;
            decimal number;
            if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                return number != 0;
            return defaultValue;
        }

        /// <summary>
        /// A price rounded to two decimals (half away from zero).
        /// </summary>
        public static decimal GetRoundedPrice(decimal price)
        {
            // Midpoints go outward: 2.345 becomes 2.35 and -2.345 becomes -2.35, where the default
            // to-even rounding gives 2.34 and -2.34.
            return Math.Round(price, 2, MidpointRounding.AwayFromZero);
        }

        public static decimal? GetRoundedPrice(decimal? price)
        {
            // Null stays null instead of becoming 0.
            return price.HasValue ? GetRoundedPrice(price.Value) : (decimal?)null;
        }
    }
}
