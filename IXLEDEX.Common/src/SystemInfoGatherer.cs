/*
 * Holds two independent jobs. For system information, IsSysInfoGatheredToday checks the date stamp
 * in the XML file in the temp folder. Gather collects the values, saves that file and caches the
 * values in _gathered, and Publish logs that cache, so Publish needs an earlier Gather in the same
 * process. For data state, WriteDataState queries the database and writes a binary key/value file.
 * CheckDataState runs the same query, reads such a file beside the program and compares the two
 * sides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Xml;
using VeldeBex;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Common
{
    /// <summary>
    /// Gathers the system information of the machine once a day, and writes and checks the
    /// data-state file: store, data version, CP and the highest data exchange ids of the local
    /// database at the time of a stamp.
    /// </summary>
    public static class SystemInfoGatherer
    {
        /// <summary>
        /// The data-state file beside the program.
        /// </summary>
        public const string DataStateFileName = "Sysbck.dll";

        /// <summary>
        /// Lives in the application temp folder; see SysInfoFilePath.
        /// </summary>
        private const string SysInfoFileName = "SystemInfo.xml";
        /// <summary>
        /// Eight digits of year, month and day with the invariant culture, so the written and
        /// checked stamps compare by calendar day only.
        /// </summary>
        private const string DateFormat = "yyyyMMdd";

        /// <summary>
        /// These keys are both written into and read back from the data-state file; renaming one
        /// makes a file that uses the old name fail with a missing key, which CheckDataState
        /// reports as DataRestorationFaulty.
        /// </summary>
        private const string StoreNameKey = "StoreName";
        private const string CUIDKey = "CUID";
        private const string LastDXSendIDLocalKey = "LastDXSendIDLocal";
        private const string LastDXReceiveIDLocalKey = "LastDXReceiveIDLocal";
        private const string DBVersionKey = "DBVersion";
        private const string CPKey = "CP";
        private const string BackupDateTimeKey = "BackupDateTime";

        /// <summary>
        /// The comma join pairs every v_Store row with every SysInfo row, and ReadDatabaseState
        /// uses only the first row. The subqueries give the highest Id of DXSend and DXReceive, or
        /// NULL when a table is empty.
        /// </summary>
        private const string DataStateQuery =
            "select s.StoreName, s.CUID, si.Version, si.CP, (select max(Id) from DXSend) LastDXSendId, " +
            "(select max(Id) from DXReceive) LastDXReceiveId from v_Store s, SysInfo si";

        /// <summary>
        /// Null until Gather succeeds; Publish throws while it is null.
        /// </summary>
        private static Dictionary<string, string> _gathered;

        #region System information
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// True when the information file in the temp folder was written today.
        /// </summary>
        public static bool IsSysInfoGatheredToday()
        {
            string path = SysInfoFilePath;
            // A missing file counts as not gathered; a file that is not valid XML throws from Load
            // instead.
            if (!File.Exists(path))
                return false;

            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources named by the file are not fetched while
            // loading.
            doc.XmlResolver = null;
            doc.Load(path);
            XmlAttribute gatheredOn = doc.DocumentElement == null ? null : doc.DocumentElement.Attributes["GatheredOn"];
            // A missing root element or GatheredOn attribute gives false, as does any stamp other
            // than today's.
            return gatheredOn != null && gatheredOn.Value == DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Collects machine, operating system, runtime, disk and database server information and
        /// writes it to the information file.
        /// </summary>
        public static void Gather()
        {
            Dictionary<string, string> info = new Dictionary<string, string>();
            info["MachineName"] = Environment.MachineName;
            info["OSVersion"] = Environment.OSVersion.VersionString;
            info["Is64BitOperatingSystem"] = Environment.Is64BitOperatingSystem.ToString();
            info["ProcessorCount"] = Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture);
            info["RuntimeVersion"] = Environment.Version.ToString();
            info["ApplicationPath"] = AppContext.ApplicationPath;

            try
            {
                // Measures the drive that holds the application folder; a failure here is recorded
                // as a "Disk" entry rather than stopping the gathering.
                DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(AppContext.ApplicationPath)));
                info["DiskTotalBytes"] = drive.TotalSize.ToString(CultureInfo.InvariantCulture);
                info["DiskFreeBytes"] = drive.AvailableFreeSpace.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                info["Disk"] = ex.Message;
            }

            // A database that cannot be opened throws out of Gather, so no file is written and
            // _gathered keeps its earlier value.
            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            {
                connection.Open();
                info["DatabaseServer"] = connection.DataSource;
                info["DatabaseServerVersion"] = connection.ServerVersion;
                info["Database"] = connection.Database;
            }

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("SystemInfo");
            // IsSysInfoGatheredToday reads this attribute back.
            root.SetAttribute("GatheredOn", DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture));
            foreach (KeyValuePair<string, string> item in info)
            {
                XmlElement element = doc.CreateElement("Item");
                element.SetAttribute("Name", item.Key);
                // A null value is written as an empty attribute, since the file keeps every name.
                element.SetAttribute("Value", item.Value ?? string.Empty);
                root.AppendChild(element);
            }
            doc.AppendChild(root);

            // Creates the temp folder if it does not exist yet; an existing folder is left as is.
            Directory.CreateDirectory(Path.GetDirectoryName(SysInfoFilePath));
            doc.Save(SysInfoFilePath);
            // The cache is replaced only after the file is saved.
            _gathered = info;
        }

        /// <summary>
        /// Writes the gathered information to the application log.
        /// </summary>
        public static void Publish()
        {
            if (_gathered == null)
                throw new InvalidOperationException("System information has not been gathered.");

            Logger.LogSeparator();
            Logger.LogToFile("System information:");
            foreach (KeyValuePair<string, string> item in _gathered)
                Logger.LogToFile(item.Key + ": " + item.Value);
            Logger.LogSeparator();
        }

        private static string SysInfoFilePath
        {
            get { return Path.Combine(AppContext.ApplicationTempPath, SysInfoFileName); }
        }
        #endregion

        #region Data state
        /// <summary>
        /// Stamps the data state of the local database into the file: an Int32 count, then the
        /// key and value strings.
        /// </summary>
        public static void WriteDataState(string filePath, DateTime stampTime)
        {
            DataStateInfo info = new DataStateInfo();
            // Throws when the database has no row; since this runs before File.Create, a failed
            // read leaves any existing file untouched.
            ReadDatabaseState(info);

            Dictionary<string, string> values = new Dictionary<string, string>();
            // Null database text becomes empty, because BinaryWriter cannot write a null string.
            values[StoreNameKey] = info.storeNameFromDB ?? string.Empty;
            values[CUIDKey] = info.storeCUIDFromDB ?? string.Empty;
            values[LastDXSendIDLocalKey] = info.LastDXSendIDFromDB.ToString(CultureInfo.InvariantCulture);
            values[LastDXReceiveIDLocalKey] = info.LastDXReceiveIDFromDB.ToString(CultureInfo.InvariantCulture);
            values[DBVersionKey] = info.dbVersionFromDB ?? string.Empty;
            values[CPKey] = info.CPvalueFromDB ?? string.Empty;
            // Year-month-day digits, an underscore, then the 24-hour hour, minute and second
            // digits.
            values[BackupDateTimeKey] = stampTime.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);

            // File.Create overwrites an existing file.
            using (FileStream stream = File.Create(filePath))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // The Int32 count comes first, then each key and value as length-prefixed strings,
                // the same order in which ReadDataState reads them back.
                writer.Write(values.Count);
                foreach (KeyValuePair<string, string> item in values)
                {
                    writer.Write(item.Key);
                    writer.Write(item.Value);
                }
            }
        }

        /// <summary>
        /// Compares the data-state file beside the program with the local database. dataState
        /// holds the values of both sides as far as they could be read.
        /// </summary>
        public static DataStates CheckDataState(out DataStateInfo dataState)
        {
            // Created before any step that can fail, so the caller always gets the values read so
            // far, even when the result is Undetermined.
            dataState = new DataStateInfo();
            try
            {
                // A database failure decides the result before the file is looked at.
                ReadDatabaseState(dataState);
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Data state: the local database could not be read. " + ex.Message);
                return DataStates.Undetermined;
            }

            string filePath = Path.Combine(AppContext.ApplicationPath, DataStateFileName);
            // No file yields Undetermined, with only the database values filled in.
            if (!File.Exists(filePath))
                return DataStates.Undetermined;

            try
            {
                // A missing key, an id that is not a number or a truncated file all end here as
                // DataRestorationFaulty.
                Dictionary<string, string> values = ReadDataState(filePath);
                dataState.storeNameFromFile = values[StoreNameKey];
                dataState.storeCUIDFromFile = values[CUIDKey];
                dataState.LastDXSendIDFromFile = int.Parse(values[LastDXSendIDLocalKey], CultureInfo.InvariantCulture);
                dataState.LastDXReceiveIDFromFile = int.Parse(values[LastDXReceiveIDLocalKey], CultureInfo.InvariantCulture);
                dataState.dbVersionFromFile = values[DBVersionKey];
                dataState.CPvalueFromFile = values[CPKey];
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Data state: the data-state file could not be read. " + ex.Message);
                return DataStates.DataRestorationFaulty;
            }

            // The checks run in a fixed order and the first failing one decides. If both the CUID
            // and the version differ, the result is ConnectingDescrepencyExists.
            if (!SameText(dataState.storeCUIDFromFile, dataState.storeCUIDFromDB)
                || !SameText(dataState.storeNameFromFile, dataState.storeNameFromDB))
                return DataStates.ConnectingDescrepencyExists;

            if (!SameText(dataState.dbVersionFromFile, dataState.dbVersionFromDB)
                || !SameText(dataState.CPvalueFromFile, dataState.CPvalueFromDB))
                return DataStates.DirtyDataExists;

            // Only a file id above the database id counts. With a file send id of 120 and a
            // database id of 100 the result is OutOfSyncLocal, while a database id of 130 passes.
            if (dataState.LastDXSendIDFromFile > dataState.LastDXSendIDFromDB
                || dataState.LastDXReceiveIDFromFile > dataState.LastDXReceiveIDFromDB)
                return DataStates.OutOfSyncLocal;

            return DataStates.IsConsistent;
        }

        private static bool SameText(string fromFile, string fromDB)
        {
            // Null counts as empty, the ends are trimmed and case is ignored, so " abc" and "ABC"
            // match.
            return string.Equals((fromFile ?? string.Empty).Trim(), (fromDB ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private static void ReadDatabaseState(DataStateInfo info)
        {
            DataSet result = new DataSet();
            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(DataStateQuery, connection))
            {
                // Fill opens and closes the connection by itself.
                adapter.Fill(result);
            }

            // CheckDataState turns this exception into Undetermined, while WriteDataState lets it
            // reach its caller.
            if (result.Tables.Count == 0 || result.Tables[0].Rows.Count == 0)
                throw new InvalidOperationException("No store or system information found in the local database.");

            DataRow row = result.Tables[0].Rows[0];
            info.storeNameFromDB = DBValueToCLRConverter.ToString(row["StoreName"], "");
            info.storeCUIDFromDB = DBValueToCLRConverter.ToString(row["CUID"], "");
            info.dbVersionFromDB = DBValueToCLRConverter.ToString(row["Version"], "");
            info.CPvalueFromDB = DBValueToCLRConverter.ToString(row["CP"], "");
            info.LastDXSendIDFromDB = DBValueToCLRConverter.ToInt(row["LastDXSendId"], 0);
            info.LastDXReceiveIDFromDB = DBValueToCLRConverter.ToInt(row["LastDXReceiveId"], 0);
        }

        private static Dictionary<string, string> ReadDataState(string filePath)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            using (FileStream stream = File.OpenRead(filePath))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // A count of zero or less reads no entries; a key that repeats keeps its last
                // value.
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string key = reader.ReadString();
                    values[key] = reader.ReadString();
                }
            }
            return values;
        }
        #endregion
    }
}
