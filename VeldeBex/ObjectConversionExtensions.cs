using System;

namespace VeldeBex
{
    /// <summary>
    /// Conversions of database values (object, possibly DBNull or null) with the value to give
    /// for null, DBNull or a value that does not convert.
    /// </summary>
    public static class ObjectConversionExtensions
    {
        public static string ToString(this object value, string defaultValue)
        {
            return DBValueToCLRConverter.ToString(value, defaultValue);
        }

        public static decimal ToDecimal(this object value, decimal defaultValue)
        {
            return DBValueToCLRConverter.ToDecimal(value, defaultValue);
        }

        public static decimal? ToNullableDecimal(this object value)
        {
            return DBValueToCLRConverter.ToNullableDecimal(value);
        }

        public static long ToInt64(this object value, long defaultValue)
        {
            return DBValueToCLRConverter.ToInt64(value, defaultValue);
        }

        public static DateTime ToDateTime(this object value, DateTime defaultValue)
        {
            return DBValueToCLRConverter.ToDateTime(value, defaultValue);
        }

        public static bool ToBoolean(this object value)
        {
            return DBValueToCLRConverter.ToBoolean(value, false);
        }
    }
}
