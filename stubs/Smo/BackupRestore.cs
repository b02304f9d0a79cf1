// Stand-in for SQL Server Management Objects (SMO): Backup and Restore, which send BACKUP and
// RESTORE statements through the server's connection and pass its progress messages on.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    /// <summary>What Backup and Restore share: the database, the devices and the progress events.</summary>
    public abstract class BackupRestoreBase
    {
        private static readonly Regex PercentMessage = new Regex(@"^\s*(\d+)\s+percent processed", RegexOptions.IgnoreCase);
        private readonly BackupDeviceList _devices = new BackupDeviceList();

        protected BackupRestoreBase()
        {
            PercentCompleteNotification = 10;
        }

        public string Database { get; set; }

        public BackupDeviceList Devices
        {
            get { return _devices; }
        }

        /// <summary>Step in percent between progress messages (the STATS option); 0 asks for none.</summary>
        public int PercentCompleteNotification { get; set; }

        public bool UnloadTapeAfter { get; set; }

        /// <summary>Raised for each progress message of the server, and with 100 when the command ends without one.</summary>
        public event PercentCompleteEventHandler PercentComplete;

        /// <summary>Raised when the command has ended, with the server's last message.</summary>
        public event ServerMessageEventHandler Complete;

        /// <summary>"DISK = @d0, ..." for the devices, their names added to the command as parameters.</summary>
        internal string DeviceClause(SqlCommand command)
        {
            if (_devices.Count == 0)
                throw new FailedOperationException("No backup device specified.");
            StringBuilder sql = new StringBuilder();
            for (int i = 0; i < _devices.Count; i++)
            {
                string parameter = "@device" + i;
                command.Parameters.AddWithValue(parameter, _devices[i].Name);
                if (i > 0)
                    sql.Append(", ");
                switch (_devices[i].DeviceType)
                {
                    case DeviceType.LogicalDevice: sql.Append(parameter); break;
                    case DeviceType.Tape: sql.Append("TAPE = " + parameter); break;
                    case DeviceType.Url: sql.Append("URL = " + parameter); break;
                    case DeviceType.VirtualDevice: sql.Append("VIRTUAL_DEVICE = " + parameter); break;
                    default: sql.Append("DISK = " + parameter); break;
                }
            }
            return sql.ToString();
        }

        /// <summary>The options both commands share: tape unloading and progress messages.</summary>
        internal void AddCommonOptions(List<string> options)
        {
            if (_devices.Exists(d => d.DeviceType == DeviceType.Tape))
                options.Add(UnloadTapeAfter ? "UNLOAD" : "NOUNLOAD");
            if (PercentCompleteNotification > 0)
                options.Add("STATS = " + Math.Min(PercentCompleteNotification, 100));
        }

        /// <summary>Runs the command, raising PercentComplete for the server's progress messages and Complete at the end.</summary>
        internal void Run(Server server, string operation, string sql, SqlCommand command, List<string> options)
        {
            if (options.Count > 0)
                sql += " WITH " + string.Join(", ", options.ToArray());
            command.CommandText = sql;

            int lastPercent = -1;
            SqlError lastMessage = null;
            server.Execute(operation, command, error =>
            {
                Match match = PercentMessage.Match(error.Message);
                if (match.Success)
                {
                    lastPercent = int.Parse(match.Groups[1].Value);
                    OnPercentComplete(lastPercent, error);
                }
                else
                {
                    lastMessage = error;
                }
            });

            if (lastPercent < 100)
                OnPercentComplete(100, null);
            if (Complete != null)
                Complete(this, new ServerMessageEventArgs(lastMessage));
        }

        private void OnPercentComplete(int percent, SqlError error)
        {
            if (PercentComplete != null)
                PercentComplete(this, new PercentCompleteEventArgs(percent, error));
        }
    }

    /// <summary>A BACKUP DATABASE or BACKUP LOG of one database.</summary>
    public class Backup : BackupRestoreBase
    {
        public Backup()
        {
            RetainDays = -1;
            LogTruncation = BackupTruncateLogType.Truncate;
        }

        public BackupActionType Action { get; set; }

        /// <summary>True for a differential backup.</summary>
        public bool Incremental { get; set; }

        public bool CopyOnly { get; set; }

        public bool Checksum { get; set; }

        public string BackupSetName { get; set; }

        public string BackupSetDescription { get; set; }

        public string MediaName { get; set; }

        public string MediaDescription { get; set; }

        /// <summary>True overwrites the backup sets already on the media (INIT).</summary>
        public bool Initialize { get; set; }

        /// <summary>Days the backup set is kept; below 0 leaves the option out.</summary>
        public int RetainDays { get; set; }

        public bool SkipTapeHeader { get; set; }

        /// <summary>How a log backup treats the log; a database backup ignores it.</summary>
        public BackupTruncateLogType LogTruncation { get; set; }

        /// <summary>Sends the BACKUP statement to the server and waits for it to end.</summary>
        public void SqlBackup(Server srv)
        {
            SqlCommand command = new SqlCommand();
            command.Parameters.AddWithValue("@database", Database);
            bool log = Action == BackupActionType.Log;
            string sql = "BACKUP " + (log ? "LOG" : "DATABASE") + " @database TO " + DeviceClause(command);

            List<string> options = new List<string>();
            if (Incremental && !log)
                options.Add("DIFFERENTIAL");
            if (CopyOnly)
                options.Add("COPY_ONLY");
            if (Checksum)
                options.Add("CHECKSUM");
            if (log && LogTruncation == BackupTruncateLogType.NoTruncate)
                options.Add("NO_TRUNCATE");
            if (log && LogTruncation == BackupTruncateLogType.TruncateOnly)
                options.Add("TRUNCATE_ONLY");
            options.Add(Initialize ? "INIT" : "NOINIT");
            if (SkipTapeHeader)
                options.Add("SKIP");
            AddTextOption(command, options, "NAME", "@name", BackupSetName);
            AddTextOption(command, options, "DESCRIPTION", "@description", BackupSetDescription);
            AddTextOption(command, options, "MEDIANAME", "@medianame", MediaName);
            AddTextOption(command, options, "MEDIADESCRIPTION", "@mediadescription", MediaDescription);
            if (RetainDays >= 0)
            {
                command.Parameters.AddWithValue("@retaindays", RetainDays);
                options.Add("RETAINDAYS = @retaindays");
            }
            AddCommonOptions(options);

            Run(srv, "Backup", sql, command, options);
        }

        private static void AddTextOption(SqlCommand command, List<string> options, string option, string parameter, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            command.Parameters.AddWithValue(parameter, value);
            options.Add(option + " = " + parameter);
        }
    }

    /// <summary>A RESTORE of one database, and the reading of a backup's header and file list.</summary>
    public class Restore : BackupRestoreBase
    {
        private readonly List<RelocateFile> _relocateFiles = new List<RelocateFile>();

        public RestoreActionType Action { get; set; }

        /// <summary>Where each logical file of the backup goes (MOVE ... TO ...).</summary>
        public List<RelocateFile> RelocateFiles
        {
            get { return _relocateFiles; }
        }

        /// <summary>True overwrites an existing database (REPLACE).</summary>
        public bool ReplaceDatabase { get; set; }

        /// <summary>True leaves the database restoring, for a later differential or log restore.</summary>
        public bool NoRecovery { get; set; }

        /// <summary>Sends the RESTORE statement to the server and waits for it to end.</summary>
        public void SqlRestore(Server srv)
        {
            SqlCommand command = new SqlCommand();
            command.Parameters.AddWithValue("@database", Database);
            string sql = "RESTORE " + (Action == RestoreActionType.Log ? "LOG" : "DATABASE") + " @database FROM " + DeviceClause(command);

            List<string> options = new List<string>();
            for (int i = 0; i < _relocateFiles.Count; i++)
            {
                command.Parameters.AddWithValue("@logical" + i, _relocateFiles[i].LogicalFileName);
                command.Parameters.AddWithValue("@physical" + i, _relocateFiles[i].PhysicalFileName);
                options.Add("MOVE @logical" + i + " TO @physical" + i);
            }
            if (ReplaceDatabase)
                options.Add("REPLACE");
            options.Add(NoRecovery ? "NORECOVERY" : "RECOVERY");
            AddCommonOptions(options);

            Run(srv, "Restore", sql, command, options);
        }

        /// <summary>The files of the backup (RESTORE FILELISTONLY): LogicalName, PhysicalName, Type, ...</summary>
        public DataTable ReadFileList(Server srv)
        {
            return Read(srv, "FILELISTONLY");
        }

        /// <summary>The backup sets on the media (RESTORE HEADERONLY).</summary>
        public DataTable ReadBackupHeader(Server srv)
        {
            return Read(srv, "HEADERONLY");
        }

        /// <summary>The media's label (RESTORE LABELONLY).</summary>
        public DataTable ReadMediaHeader(Server srv)
        {
            return Read(srv, "LABELONLY");
        }

        /// <summary>
        /// Checks the last backup set on the media (RESTORE VERIFYONLY). False with the server's
        /// message when the check fails.
        /// </summary>
        public bool SqlVerifyLatest(Server srv, SqlVerifyAction sqlVerifyAction, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                DataTable header = ReadBackupHeader(srv);
                int position = 1;
                foreach (DataRow row in header.Rows)
                    position = Math.Max(position, Convert.ToInt32(row["Position"]));

                SqlCommand command = new SqlCommand();
                command.Parameters.AddWithValue("@file", position);
                string sql = "RESTORE VERIFYONLY FROM " + DeviceClause(command);
                List<string> options = new List<string>();
                options.Add("FILE = @file");
                AddCommonOptions(options);
                Run(srv, "Verify", sql, command, options);
                return true;
            }
            catch (FailedOperationException ex)
            {
                errorMessage = ex.GetBaseException().Message;
                return false;
            }
        }

        /// <summary>
        /// Checks the backup on the media (RESTORE VERIFYONLY). False with the server's message
        /// when the check fails.
        /// </summary>
        public bool SqlVerify(Server srv, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                SqlCommand command = new SqlCommand();
                string sql = "RESTORE VERIFYONLY FROM " + DeviceClause(command);
                List<string> options = new List<string>();
                AddCommonOptions(options);
                Run(srv, "Verify", sql, command, options);
                return true;
            }
            catch (FailedOperationException ex)
            {
                errorMessage = ex.GetBaseException().Message;
                return false;
            }
        }

        private DataTable Read(Server srv, string what)
        {
            SqlCommand command = new SqlCommand();
            command.CommandText = "RESTORE " + what + " FROM " + DeviceClause(command);
            return srv.Query("Read " + what, command);
        }
    }

    /// <summary>A backup device: a file, a tape or a named device.</summary>
    public class BackupDeviceItem
    {
        public BackupDeviceItem(string name, DeviceType deviceType)
        {
            Name = name;
            DeviceType = deviceType;
        }

        public string Name { get; set; }

        public DeviceType DeviceType { get; set; }
    }

    /// <summary>The devices a backup is written to or read from.</summary>
    public class BackupDeviceList : List<BackupDeviceItem>
    {
        public void AddDevice(string name, DeviceType deviceType)
        {
            Add(new BackupDeviceItem(name, deviceType));
        }
    }

    /// <summary>A logical file of a backup and the path it is restored to.</summary>
    public class RelocateFile
    {
        public RelocateFile()
        {
        }

        public RelocateFile(string logicalFileName, string physicalFileName)
        {
            LogicalFileName = logicalFileName;
            PhysicalFileName = physicalFileName;
        }

        public string LogicalFileName { get; set; }

        public string PhysicalFileName { get; set; }
    }

    /// <summary>Progress of a backup or restore in percent, with the server's message.</summary>
    public class PercentCompleteEventArgs : ServerMessageEventArgs
    {
        public PercentCompleteEventArgs(int percent, SqlError error)
            : base(error)
        {
            Percent = percent;
        }

        public int Percent { get; private set; }
    }

    public delegate void PercentCompleteEventHandler(object sender, PercentCompleteEventArgs e);

    public enum DeviceType
    {
        LogicalDevice,
        Tape,
        File,
        Pipe,
        VirtualDevice,
        Url
    }

    public enum BackupActionType
    {
        Database,
        Files,
        Log
    }

    public enum RestoreActionType
    {
        Database,
        Files,
        OnlinePage,
        OnlineFiles,
        Log
    }

    public enum BackupTruncateLogType
    {
        TruncateOnly,
        NoTruncate,
        Truncate
    }

    public enum SqlVerifyAction
    {
        Verify
    }
}
