using System.Data;

namespace VeldeBex.Core
{
    /// <summary>
    /// Extension forms of Utilities.AddColumnProperty, AddTableProperty and SetPrimaryKey.
    /// </summary>
    public static class DataExtensions
    {
        public static void AddColumnProperty(this DataColumn column, ExtendedColumnProperties property, object value)
        {
            Utilities.AddColumnProperty(column, property, value);
        }

        public static void AddColumnProperty(this DataTable table, string columnName, ExtendedColumnProperties property, object value)
        {
            Utilities.AddColumnProperty(table, columnName, property, value);
        }

        public static void AddTableProperty(this DataTable table, ExtendedTableProperties property, object value)
        {
            Utilities.AddTableProperty(table, property, value);
        }

        public static void SetPrimaryKey(this DataTable table, params string[] columnNames)
        {
            Utilities.SetPrimaryKey(table, columnNames);
        }
    }
}

namespace VeldeBex
{
    /// <summary>
    /// Names shared by the lookups.
    /// </summary>
    public static class Constants
    {
        public static class ColumnName
        {
            /// <summary>
            /// The check box column of a multi-select lookup.
            /// </summary>
            public const string Selected = "Selected";
        }
    }
}
