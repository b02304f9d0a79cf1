using System;

namespace TORDARIX.Report.Infrastructure
{
    /// <summary>
    /// Converts database values to CLR values.
    /// </summary>
    public static class DBValueToCLRConverter
    {
        /// <summary>The value as an int; defaultValue for null, DBNull or a value that is not a number.</summary>
        public static int ToInt(object value, int defaultValue)
        {
            if (value == null || value == DBNull.Value)
                return defaultValue;
            int result;
            if (value is IConvertible && !(value is string))
            {
                try
                {
                    return Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
            return int.TryParse(value.ToString(), out result) ? result : defaultValue;
        }
    }
}
