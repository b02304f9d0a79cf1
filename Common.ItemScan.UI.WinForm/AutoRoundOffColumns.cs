/*
 * Keeps chosen decimal columns of one DataTable rounded: the constructor hooks the table's
 * ColumnChanged event, AddColumn registers a column with its number of decimals, and the handler
 * rounds each new value half away from zero.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Common.ItemScan.UI.WinForm
{
    /// <summary>
    /// Rounds the added decimal columns of a table to their number of decimals whenever a value
    /// in them changes.
    /// </summary>
    public class AutoRoundOffColumns
    {
        private readonly Dictionary<DataColumn, int> _columns = new Dictionary<DataColumn, int>();

        public AutoRoundOffColumns(DataTable table)
        {
            table.ColumnChanged += new DataColumnChangeEventHandler(table_ColumnChanged);
        }

        public void AddColumn(DataColumn column, int decimals)
        {
            // A column added twice keeps the decimals of the last call.
            _columns[column] = decimals;
        }

        private void table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            int decimals;
            if (e.ProposedValue == null || e.ProposedValue == DBNull.Value || !_columns.TryGetValue(e.Column, out decimals))
                return;
            decimal value = Convert.ToDecimal(e.ProposedValue);
            decimal rounded = Math.Round(value, decimals, MidpointRounding.AwayFromZero);
            // Writing back raises ColumnChanged again with the rounded value, which is then equal
            // and is left as it is; e.g. with 2 decimals 1.235 becomes 1.24 and -1.235 becomes
            // -1.24.
            if (rounded != value)
                e.Row[e.Column] = rounded;
        }
    }
}
