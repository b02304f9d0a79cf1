using System.Data;

namespace TORDARIX.Report.Infrastructure
{
    /// <summary>
    /// Data helpers of the report engine.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Copies the rows of source into the typed table, column by column where the names match.
        /// </summary>
        public static void BuildTypedDataTable(DataTable typedTable, DataTable source)
        {
            foreach (DataRow sourceRow in source.Rows)
            {
                DataRow row = typedTable.NewRow();
                foreach (DataColumn column in typedTable.Columns)
                {
                    if (source.Columns.Contains(column.ColumnName))
                        row[column] = sourceRow[column.ColumnName];
                }
                typedTable.Rows.Add(row);
            }
            typedTable.AcceptChanges();
        }
    }
}
