using System.Data;

namespace VeldeBex
{
    /// <summary>
    /// The CLRToDBValueConverter conversions called on the value itself.
    /// </summary>
    public static class CLRToDBValueExtensions
    {
        public static object ConvertString(this string value)
        {
            return CLRToDBValueConverter.ConvertString(value);
        }

        public static object ConvertBool(this bool value, DbType dbType)
        {
            return CLRToDBValueConverter.ConvertBool(value, dbType);
        }
    }
}
