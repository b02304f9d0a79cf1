namespace VeldeBex
{
    /// <summary>
    /// Conversions of database and nullable values with the value to give for null and DBNull.
    /// </summary>
    public static class ObjectDefaultExtensions
    {
        public static int ToInt(this object value, int defaultValue)
        {
            return DBValueToCLRConverter.ToInt(value, defaultValue);
        }
    }
}
