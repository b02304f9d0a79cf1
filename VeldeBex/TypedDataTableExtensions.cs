using System.Data;

namespace VeldeBex
{
    /// <summary>
    /// Filling a typed table from a plain one, called on the typed table.
    /// </summary>
    public static class TypedDataTableExtensions
    {
        /// <summary>
        /// Copies the rows of the source into the typed table (see Utilities.BuildTypedDataTable);
        /// the typed table is emptied first.
        /// </summary>
        public static void BuildTypedDataTable(this DataTable typedTable, DataTable source)
        {
            Utilities.BuildTypedDataTable(typedTable, source, true);
        }

        public static void BuildTypedDataTable(this DataTable typedTable, DataTable source, bool clear)
        {
            Utilities.BuildTypedDataTable(typedTable, source, clear);
        }
    }
}
