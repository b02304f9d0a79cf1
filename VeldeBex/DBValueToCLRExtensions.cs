namespace VeldeBex
{
    /// <summary>
    /// The DBValueToCLRConverter conversions called on the value itself.
    /// </summary>
    public static class DBValueToCLRExtensions
    {
        /// <summary>
        /// The value as an int, or null for null, DBNull or a value that is not a number.
        /// </summary>
        public static int? ToNullableInt(this object value)
        {
            return DBValueToCLRConverter.ToNullableInt(value);
        }
    }
}
