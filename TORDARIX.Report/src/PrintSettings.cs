/*
 * Typed data set with a single PrintCount table whose rows give typed access to a copy number and
 * two text columns. ReportManager fills one row per printed copy and binds the table to the
 * report's PrintCount table. The table's overrides make each row it creates a PrintCountRow, so
 * the cast in NewPrintCountRow holds.
 */
using System;
using System.Data;

namespace TORDARIX.Report
{
    /// <summary>
    /// Typed data set of the print settings handed to a report: the copy being printed.
    /// </summary>
    public class PrintSettings : DataSet
    {
        public PrintSettings()
        {
            DataSetName = "PrintSettings";
            // The table names itself PrintCount, the key the PrintCount property looks up; if they
            // differed, the property would return null.
            Tables.Add(new PrintCountDataTable());
        }

        public PrintCountDataTable PrintCount
        {
            get { return (PrintCountDataTable)Tables["PrintCount"]; }
        }

        /// <summary>
        /// One row: the copy number and its words ("First", "Original"/"Duplicate").
        /// </summary>
        public class PrintCountDataTable : DataTable
        {
            public PrintCountDataTable()
            {
                TableName = "PrintCount";
                Columns.Add("CurrentCopy", typeof(int));
                Columns.Add("CurrentCopyLiteral", typeof(string));
                Columns.Add("CurrentCopyLiteralOrgDup", typeof(string));
            }

            public PrintCountRow NewPrintCountRow()
            {
                return (PrintCountRow)NewRow();
            }

            public void AddPrintCountRow(PrintCountRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(PrintCountRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PrintCountRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // DataTable calls CreateInstance when it clones or copies itself, so the result is
                // of this typed class.
                return new PrintCountDataTable();
            }
        }

        public class PrintCountRow : DataRow
        {
            internal PrintCountRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int CurrentCopy
            {
                // The getters cast without a DBNull check, so reading a column that has not been
                // set throws InvalidCastException. LoadPrintSettings sets all three columns before
                // each print.
                get { return (int)this["CurrentCopy"]; }
                set { this["CurrentCopy"] = value; }
            }

            public string CurrentCopyLiteral
            {
                get { return (string)this["CurrentCopyLiteral"]; }
                set { this["CurrentCopyLiteral"] = value; }
            }

            public string CurrentCopyLiteralOrgDup
            {
                get { return (string)this["CurrentCopyLiteralOrgDup"]; }
                set { this["CurrentCopyLiteralOrgDup"] = value; }
            }
        }
    }
}
