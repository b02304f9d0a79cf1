namespace VeldeBex
{
    /// <summary>
    /// Conversions of database and nullable values (null and DBNull give zero).
    /// </summary>
    public static class ObjectExtensions
    {
        public static int ToInt(this object value)
        {
            return DBValueToCLRConverter.ToInt(value, 0);
        }

        public static decimal ToDecimal(this object value)
        {
            return DBValueToCLRConverter.ToDecimal(value, 0m);
        }
    }
}
