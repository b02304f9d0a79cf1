using System;

namespace VeldeBex
{
    /// <summary>
    /// Converts CLR values to database parameter values: null becomes DBNull.
    /// </summary>
    public static class CLRToDBValueConverter
    {
        public static object ConvertString(string value)
        {
            return value == null ? (object)DBNull.Value : value;
        }

        public static object ConvertBool(bool? value)
        {
            return value.HasValue ? (object)value.Value : DBNull.Value;
        }

        /// <summary>
        /// The flag in the column's type: bool, 1/0 for numbers, "1"/"0" for text.
        /// </summary>
        public static object ConvertBool(bool? value, System.Data.DataColumn column)
        {
            if (!value.HasValue)
                return DBNull.Value;
            Type type = column == null ? typeof(bool) : column.DataType;
            if (type == typeof(bool))
                return value.Value;
            if (type == typeof(string))
                return value.Value ? "1" : "0";
            return Convert.ChangeType(value.Value ? 1 : 0, type);
        }

        /// <summary>
        /// The flag as a parameter value of the given type: bool for Boolean, "1"/"0" for text,
        /// 1/0 otherwise.
        /// </summary>
        public static object ConvertBool(bool? value, System.Data.DbType dbType)
        {
            if (!value.HasValue)
                return DBNull.Value;
            switch (dbType)
            {
                case System.Data.DbType.Boolean:
                    return value.Value;
                case System.Data.DbType.String:
                case System.Data.DbType.AnsiString:
                case System.Data.DbType.StringFixedLength:
                case System.Data.DbType.AnsiStringFixedLength:
                    return value.Value ? "1" : "0";
                default:
                    return value.Value ? 1 : 0;
            }
        }
    }
}
