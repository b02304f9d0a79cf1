using System;

namespace VeldeBex
{
    /// <summary>
    /// Nullable conversions of database values (null and DBNull give null).
    /// </summary>
    public static class ObjectNullableExtensions
    {
        public static DateTime? ToNullableDateTime(this object value)
        {
            return DBValueToCLRConverter.ToNullableDateTime(value);
        }
    }
}
