/*
 * Builds a typed DataSet by hand with three tables, each a DataTable subclass whose rows are a
 * matching DataRow subclass. Every table overrides GetRowType, NewRowFromBuilder and
 * CreateInstance, so NewRow returns its typed row and copies made by Clone or Copy keep the typed
 * class. The row properties only cast the column value, so an unset column (DBNull, since no
 * column has a default) throws InvalidCastException on read.
 */
using System;
using System.Data;

namespace LogManager
{
    /// <summary>
    /// Typed data set of the log manager: the files of a folder, the files chosen for an action,
    /// and the action menu.
    /// </summary>
    public class DTLogFiles : DataSet
    {
        /// <summary>
        /// Tables are found by name, so "LogFilesStructure", "SelectedLogFiles" and
        /// "LogManagerActionMenu" are what callers use with Tables[...].
        /// </summary>
        public DTLogFiles()
        {
            DataSetName = "DTLogFiles";
            Tables.Add(new LogFilesStructureDataTable());
            Tables.Add(new SelectedLogFilesDataTable());
            Tables.Add(new LogManagerActionMenuDataTable());
        }

        /// <summary>
        /// Select is an int column, not a bool, and FileSize is text, so sorting by it compares
        /// characters: "900" sorts after "1000".
        /// </summary>
        public class LogFilesStructureDataTable : DataTable
        {
            public LogFilesStructureDataTable()
                : base("LogFilesStructure")
            {
                Columns.Add("Select", typeof(int));
                Columns.Add("FileName", typeof(string));
                Columns.Add("FilePath", typeof(string));
                Columns.Add("CreationDate", typeof(DateTime));
                Columns.Add("ModificationDate", typeof(DateTime));
                Columns.Add("FileSize", typeof(string));
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes the table build LogFilesStructureRow
            /// objects, so the result of NewRow can be cast to that type.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(LogFilesStructureRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LogFilesStructureRow(builder);
            }

            /// <summary>
            /// Clone and Copy call this, so their result is again a LogFilesStructureDataTable with
            /// the same columns.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new LogFilesStructureDataTable();
            }
        }

        /// <summary>
        /// The constructor is internal, so code outside the assembly gets rows only through the
        /// table's NewRow.
        /// </summary>
        public class LogFilesStructureRow : DataRow
        {
            internal LogFilesStructureRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// Reading this before a value is set throws, because a new row holds DBNull here.
            /// </summary>
            public int Select
            {
                get { return (int)this["Select"]; }
                set { this["Select"] = value; }
            }

            public string FileName
            {
                get { return (string)this["FileName"]; }
                set { this["FileName"] = value; }
            }

            public string FilePath
            {
                get { return (string)this["FilePath"]; }
                set { this["FilePath"] = value; }
            }

            public DateTime CreationDate
            {
                get { return (DateTime)this["CreationDate"]; }
                set { this["CreationDate"] = value; }
            }

            public DateTime ModificationDate
            {
                get { return (DateTime)this["ModificationDate"]; }
                set { this["ModificationDate"] = value; }
            }

            public string FileSize
            {
                get { return (string)this["FileSize"]; }
                set { this["FileSize"] = value; }
            }
        }

        /// <summary>
        /// Holds the chosen files with an int Seq beside each file's name and path; typed the same
        /// way as the listing table.
        /// </summary>
        public class SelectedLogFilesDataTable : DataTable
        {
            public SelectedLogFilesDataTable()
                : base("SelectedLogFiles")
            {
                Columns.Add("Seq", typeof(int));
                Columns.Add("FileName", typeof(string));
                Columns.Add("FilePath", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(SelectedLogFilesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SelectedLogFilesRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new SelectedLogFilesDataTable();
            }
        }

        public class SelectedLogFilesRow : DataRow
        {
            internal SelectedLogFilesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int Seq
            {
                get { return (int)this["Seq"]; }
                set { this["Seq"] = value; }
            }

            public string FileName
            {
                get { return (string)this["FileName"]; }
                set { this["FileName"] = value; }
            }

            public string FilePath
            {
                get { return (string)this["FilePath"]; }
                set { this["FilePath"] = value; }
            }
        }

        /// <summary>
        /// MenuCode is an int column, so an ActionMenu value needs a cast going in and coming out.
        /// </summary>
        public class LogManagerActionMenuDataTable : DataTable
        {
            public LogManagerActionMenuDataTable()
                : base("LogManagerActionMenu")
            {
                Columns.Add("MenuCode", typeof(int));
                Columns.Add("Description", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(LogManagerActionMenuRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LogManagerActionMenuRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new LogManagerActionMenuDataTable();
            }
        }

        public class LogManagerActionMenuRow : DataRow
        {
            internal LogManagerActionMenuRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// Casts straight to int, so a row whose MenuCode is DBNull throws on read.
            /// </summary>
            public int MenuCode
            {
                get { return (int)this["MenuCode"]; }
                set { this["MenuCode"] = value; }
            }

            public string Description
            {
                get { return (string)this["Description"]; }
                set { this["Description"] = value; }
            }
        }
    }
}
