/*
 * Holds SQL Server backup history in a DataSet of three tables, named after the msdb tables
 * backupset, backupmediaset and backupmediafamily. The constructor adds them in that order. All
 * three carry a media_set_id column, which ties a backup set to its media set and to that media's
 * device file names. Only the backupset table makes its own row class with typed properties; the
 * other two yield plain DataRow objects. No keys or relations are declared.
 */
using System;
using System.Data;

namespace IXLEDEX.SQLDBManager
{
    /// <summary>
    /// Typed tables of the backup history that SQL Server keeps in msdb (backupset,
    /// backupmediaset, backupmediafamily).
    /// </summary>
    public class BackRestCollections : DataSet
    {
        public BackRestCollections()
        {
            DataSetName = "BackRestCollections";
            // Order of adding fixes the indexes: backupset is Tables[0], backupmediaset Tables[1],
            // backupmediafamily Tables[2]; each can also be reached by its name.
            Tables.Add(new BackupSetDataTable());
            Tables.Add(new BackupMediaSetDataTable());
            Tables.Add(new BackupMediaFamilyDataTable());
        }

        /// <summary>
        /// Rows of msdb.dbo.backupset.
        /// </summary>
        public class BackupSetDataTable : DataTable
        {
            public BackupSetDataTable()
                : base("backupset")
            {
                // Column names match the msdb columns, so filled results whose columns carry these
                // names map onto them by name.
                Columns.Add("backup_set_id", typeof(int));
                Columns.Add("media_set_id", typeof(int));
                Columns.Add("name", typeof(string));
                Columns.Add("database_name", typeof(string));
                Columns.Add("type", typeof(string));
                Columns.Add("backup_start_date", typeof(DateTime));
                Columns.Add("backup_finish_date", typeof(DateTime));
                Columns.Add("backup_size", typeof(decimal));
            }

            /// <summary>
            /// GetRowType and NewRowFromBuilder must name the same class, so that NewRow and filled
            /// rows come back as BackupSetRow.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(BackupSetRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new BackupSetRow(builder);
            }
        }

        /// <summary>
        /// One backup set.
        /// </summary>
        public class BackupSetRow : DataRow
        {
            /// <summary>
            /// Internal, so rows are created only through the table's row builder.
            /// </summary>
            internal BackupSetRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int media_set_id
            {
                // A DBNull value makes the cast throw InvalidCastException, so callers must check
                // IsNull first for a column that may be empty.
                get { return (int)this["media_set_id"]; }
                set { this["media_set_id"] = value; }
            }

            public DateTime backup_start_date
            {
                get { return (DateTime)this["backup_start_date"]; }
                set { this["backup_start_date"] = value; }
            }

            public DateTime backup_finish_date
            {
                // A set that has not finished may hold no finish date; reading it then throws as
                // above.
                get { return (DateTime)this["backup_finish_date"]; }
                set { this["backup_finish_date"] = value; }
            }

            public decimal backup_size
            {
                get { return (decimal)this["backup_size"]; }
                set { this["backup_size"] = value; }
            }
        }

        /// <summary>
        /// Rows of msdb.dbo.backupmediaset.
        /// </summary>
        public class BackupMediaSetDataTable : DataTable
        {
            public BackupMediaSetDataTable()
                : base("backupmediaset")
            {
                Columns.Add("media_set_id", typeof(int));
                Columns.Add("name", typeof(string));
            }
        }

        /// <summary>
        /// Rows of msdb.dbo.backupmediafamily.
        /// </summary>
        public class BackupMediaFamilyDataTable : DataTable
        {
            public BackupMediaFamilyDataTable()
                : base("backupmediafamily")
            {
                Columns.Add("media_set_id", typeof(int));
                Columns.Add("physical_device_name", typeof(string));
            }
        }
    }
}
