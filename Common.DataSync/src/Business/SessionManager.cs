/*
 * Manages data-exchange sessions and moves license, allocation and site-parent data between the
 * local database and a web database. A static constructor picks the Oracle or SQL data-access
 * layer and records, through a Unity-resolved service, whether the process runs at the parent;
 * every method relies on these two shared fields. CreateSession reads the highest session ID, uses
 * the run modes to decide whether a still-open previous session may be closed, and then inserts
 * the next ID. The license methods decrypt stored license text or allocation bytes and write the
 * allocation out as an XML file under the temp TMP folder. They read that file back as a DataSet,
 * then count, compare or re-encrypt per-site values. The _Web and _Local sync methods and
 * DownLoadLICSACKData catch exceptions and return the message through their out parameter instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using Common.Types.DataSync;
using Common.Types;
using System.Data;
using VeldeBex.Core;
using System.Transactions;
using System.Data.SqlClient;
using VeldeBex;
using Oracle.ManagedDataAccess.Types;
using Oracle.ManagedDataAccess.Client;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using LicenseManager.Types;
using System.Text;
using System.Security.Cryptography;
using AppContext = VeldeBex.AppContext;
using Utilities = LicenseManager.Types.Utilities;


namespace Common.DataSync.Business
{
    /// <summary>
    /// Provides services to manage the various DataExchange sessions
    /// </summary>
    public static class SessionManager
    {
        #region Variable Declaration
        /// <summary>
        /// Data-access implementation chosen once by the static constructor; every database call in
        /// this class goes through it.
        /// </summary>
        private static ISessionManagerDataAccess _DAL;
        /// <summary>
        /// Set once at type initialization; it decides which stored value IsWebDBCompatible
        /// compares against and which incompatibility message ValidateWebDBConnection returns.
        /// </summary>
        private static bool _isRunningAtParent;
        #endregion

        #region Constuctors

        /// <summary>
        /// Runs once, before the first member is used. If Unity resolution or IsRunningAtParent
        /// throws, the type fails to initialize and every later call into SessionManager throws
        /// TypeInitializationException.
        /// </summary>
        static SessionManager()
        {
            // Any database type other than Oracle falls through to the SQL implementation.
            if (AppContext.AppDatabaseType == AppContext.DBTypes.Oracle)
                _DAL = new DataAccess.Oracle.SessionManagerDataAccess();
            else
                _DAL = new DataAccess.SQL.SessionManagerDataAccess();

            IParentChildDetectionService pcds = Unity.Instance.Resolve<IParentChildDetectionService>();
            _isRunningAtParent = pcds.IsRunningAtParent();
        }

        #endregion

        #region Private Properties/Methods

        /// <summary>
        /// Close the session
        /// </summary>
        /// <param name="sessionId">session number</param>
        private static void CloseLastSession(int sessionId)
        {
            WriteEventLog(string.Format("Closing LAST session {0}...", sessionId));
            // The close time is captured once so the value written to the database and the one
            // logged are identical.
            DateTime dtCloseTime = DateTime.Now;
            _DAL.CloseSession(sessionId, dtCloseTime);
            WriteEventLog(string.Format("LAST Session {0} closed. Closed time : {1}.", sessionId, dtCloseTime));
        }

        private static void WriteEventLog(string message)
        {
            // Every log line gets the same prefix, so this class's entries can be picked out of
            // the shared log file.
            Logger.LogToFile("SessionManager: " + message);
        }

        /// <summary>
        /// Validate if all the required DB components are installed and correct version?
        /// </summary>
        /// <param name="error">Why it failed?, output</param>
        /// <returns>Yes / No</returns>
        private static bool IsWebDBCompatible(out string error)
        {
            // Returns false with an empty error when the stored values differ, and false with a
            // message only when reading the web value fails. ValidateWebDBConnection relies on
            // that difference to choose its message.
            string CPinHO = "";
            string CPinStore = "";
            string CPinWeb = "";
            error = "";

            // Only the web-side read is guarded. Exceptions from GetWebCPInHO or GetWebCPInStore
            // propagate to the caller.
            try
            {
                CPinWeb = _DAL.GetWebCP();
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }

            if (_isRunningAtParent)
            {
                CPinHO = _DAL.GetWebCPInHO();
                // The comparison is exact and case-sensitive; any difference at all counts as
                // incompatible.
                if (string.Compare(CPinHO, CPinWeb) != 0)
                    return false;
            }
            else
            {
                CPinStore = _DAL.GetWebCPInStore();
                if (string.Compare(CPinStore, CPinWeb) != 0)
                    return false;
            }
            return true;
        }


        private static void GetXMLFromString(string data, string filePath)
        {
            XmlDocument xmlDoc = new XmlDocument(); //* create an xml document object.
            // LoadXml throws if data is not well-formed XML, so a failed decryption surfaces here
            // as an XmlException inside the caller's try block.
            xmlDoc.LoadXml(data);
            XmlWriterSettings sett = new XmlWriterSettings();
            sett.Indent = true;
            // XmlWriter.Create with a path creates or overwrites the file; callers read it back
            // with XmlReadMode.ReadSchema, so any inline schema in the text is used to build the
            // tables.
            XmlWriter writer = XmlWriter.Create(filePath, sett);
            xmlDoc.Save(writer);
            writer.Close();
        }

        /// <summary>
        /// Child folders are removed first, and read-only flags are cleared on files and on the
        /// folder itself, so the final recursive Delete is not stopped by read-only entries.
        /// </summary>
        private static void DeleteFolderRecursive(DirectoryInfo baseDir)
        {
            baseDir.Attributes = FileAttributes.Normal;
            foreach (DirectoryInfo childDir in baseDir.GetDirectories())
                DeleteFolderRecursive(childDir);
            foreach (FileInfo file in baseDir.GetFiles())
                file.IsReadOnly = false;
            baseDir.Delete(true);
        }

        /// <summary>
        /// Returns diiferent TILs count
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, int> GetTILCounts()
        {
            int TILIssued = 0;
            int SiteCountIssued = 0;
            string SW_LicenseData = string.Empty;
            string licData = string.Empty;
            byte[] LICSData = null;
            string TempDest = AppContext.ApplicationTempPath + @"\TMP";
            FileStream fs = null;
            Dictionary<string, int> countsdictionary = new Dictionary<string, int>();
            try
            {
                //----> Get License
                DataSet ds = _DAL.GetLicenseData_Local();
                // Only the first row is read. With no rows licData keeps its initial value and the
                // check below throws.
                if (ds.Tables[0].Rows.Count > 0)
                    licData = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["SW_LicenseData"], "");

                if (string.IsNullOrEmpty(licData))
                {
                    throw new BLLException("No license information found. Synchronization cannot proceed.");
                }

                string dec = Utilities.Decrypt(licData, "");
                string dec2 = dec;
                // This is a .NET balancing-group pattern. Each match runs from one '#' to the next
                // '#', and the final group captures the text between them. For example,
                // "#A|x|7##B|y|2#" yields "A|x|7" and "B|y|2".
                Regex re = new Regex(@"(?<open>\#).*?(?<final-open>\#)");

                List<string> list = re.Matches(dec2).Cast<Match>().Select(m => m.Groups["final"].Value).ToList();
                foreach (string o in list)
                {
                    // Each captured entry is read as pipe-separated fields. Field 0 is the name
                    // and field 2 the number. An entry with fewer than three fields, or a
                    // non-numeric third field, throws and ends in the outer catch.
                    string[] splits = o.Split('|');
                    string facname = splits[0];
                    int val = Convert.ToInt32(splits[2]);

                    // Entries with other names are ignored. A later entry with the same name
                    // overwrites an earlier value, and a name that never appears leaves its count
                    // at 0.
                    if (facname == "00050")
                        TILIssued = val;

                    if (facname == "00040")
                        SiteCountIssued = val;
                }

                countsdictionary.Add("ATIL", TILIssued);
                countsdictionary.Add("ASITE", SiteCountIssued);

                //---> Site TILs
                LICSData = _DAL.GetLicenseAllocation_Local();
                // Encoding.ASCII.GetString throws on a null array, which the outer catch rewraps.
                string encData = Encoding.ASCII.GetString(LICSData);
                if (string.IsNullOrEmpty(encData))
                {
                    throw new BLLException("No POS license allocation found. Synchronization cannot proceed.");
                }
                string decData = Utilities.Decrypt(encData, "");

                // GetTILCounts, GetSiteCounts, UpdateIssuedLicense_Web and DownLoadLICSACKData all
                // use this same TMP folder and TMP.xml name. The folder is wiped and recreated on
                // each call, so one call's files replace another's.
                if (Directory.Exists(TempDest))
                {
                    DirectoryInfo di = new DirectoryInfo(TempDest);
                    DeleteFolderRecursive(di);
                }

                Directory.CreateDirectory(TempDest);
                GetXMLFromString(decData, TempDest + @"\" + "TMP.xml");
                DataSet ds1 = new DataSet();
                fs = new FileStream(TempDest + @"\" + "TMP.xml", FileMode.Open);
                ds1.ReadXml(fs, XmlReadMode.ReadSchema);
                fs.Close();

                int iITil = 0, iSites = 0;
                // Tables[0] must exist, which depends on the decrypted XML producing at least one
                // table.
                foreach (DataRow dr in ds1.Tables[0].Rows)
                {
                    int TILIssued1 = Convert.ToInt32(dr["TILISSUED"]);
                    int TILAckn = Convert.ToInt32(dr["TILACKNOWLEDGED"]);
                    // A site counts toward ITIL with the larger of its issued and acknowledged
                    // values. For example, issued 3 and acknowledged 5 add 5 to ITIL and 1 to
                    // ISITE, while 0 and 0 add nothing. Convert.ToInt32 throws on DBNull, unlike
                    // the defaulting converter used in GetSiteCounts.
                    int maxTILACNISS = TILIssued1 > TILAckn ? TILIssued1 : TILAckn;
                    if (maxTILACNISS > 0)
                    {
                        iSites++;
                        iITil += maxTILACNISS;
                    }
                }

                countsdictionary.Add("ITIL", iITil);
                countsdictionary.Add("ISITE", iSites);
                return countsdictionary;

            }
            catch (Exception e)
            {
                // Both the BLLExceptions thrown above and any other error arrive here, so callers
                // always receive a BLLException from this method.
                throw new BLLException("Either License information or POS license allocation not found. Synchronization cannot proceed." +
                     Environment.NewLine + "Details:" + e.Message);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Works like GetTILCounts but returns only ASITE and ISITE. It returns null instead of
        /// throwing when there is no license text, and it rethrows other exceptions unchanged.
        /// </summary>
        public static Dictionary<string, int> GetSiteCounts()
        {
            int iSites = 0;
            int SiteCountIssued = 0;
            string SW_LicenseData = string.Empty;
            string licData = string.Empty;
            byte[] LICSData = null;
            string TempDest = AppContext.ApplicationTempPath + @"\TMP";
            FileStream fs = null;
            Dictionary<string, int> countsdictionary = new Dictionary<string, int>();
            try
            {
                //----> Get License
                DataSet ds = _DAL.GetLicenseData_Local();
                if (ds.Tables[0].Rows.Count > 0)
                    licData = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["SW_LicenseData"], "");

                if (string.IsNullOrEmpty(licData))
                {
                    // Callers must handle a null result here, separate from the error case.
                    return null;
                }

                string dec = Utilities.Decrypt(licData, "");
                string dec2 = dec;
                Regex re = new Regex(@"(?<open>\#).*?(?<final-open>\#)");

                List<string> list = re.Matches(dec2).Cast<Match>().Select(m => m.Groups["final"].Value).ToList();
                foreach (string o in list)
                {
                    string[] splits = o.Split('|');
                    string facname = splits[0];
                    int val = Convert.ToInt32(splits[2]);

                    if (facname == "00040")
                        SiteCountIssued = val;
                }
                countsdictionary.Add("ASITE", SiteCountIssued);

                // There is no empty check on the allocation here, unlike GetTILCounts. An empty or
                // undecryptable allocation fails later, at Decrypt or at the XML parse.
                LICSData = _DAL.GetLicenseAllocation_Local();
                string encData = Encoding.ASCII.GetString(LICSData);
                string decData = Utilities.Decrypt(encData, "");

                if (Directory.Exists(TempDest))
                {
                    DirectoryInfo di = new DirectoryInfo(TempDest);
                    DeleteFolderRecursive(di);
                }

                Directory.CreateDirectory(TempDest);
                GetXMLFromString(decData, TempDest + @"\" + "TMP.xml");
                DataSet ds1 = new DataSet();
                fs = new FileStream(TempDest + @"\" + "TMP.xml", FileMode.Open);
                ds1.ReadXml(fs, XmlReadMode.ReadSchema);
                fs.Close();

                if (ds1.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds1.Tables[0].Rows)
                    {
                        // ToInt defaults missing or DBNull values to 0, so a row with no data
                        // simply is not counted. A site is counted when either value is positive;
                        // for example, issued 0 and acknowledged 2 counts one site.
                        int TILIssued1 = DBValueToCLRConverter.ToInt(dr["TILISSUED"], 0);
                        int TILAckn = DBValueToCLRConverter.ToInt(dr["TILACKNOWLEDGED"], 0);
                        if (TILIssued1 > 0 || TILAckn > 0)
                            iSites++;
                    }
                }

                countsdictionary.Add("ISITE", iSites);
                return countsdictionary;

            }
            catch (Exception e)
            {
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
            finally
            {

            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new data exchange session. This will throw BLLException if last session is still running.
        /// </summary>
        /// <param name="runMode">Auto / Manual</param>
        /// <returns>Session interface</returns>
        public static ISession CreateSession(RunMode runMode)
        {
            // Convenience overload that creates a session with support mode off.
            return SessionManager.CreateSession(runMode, false);
        }

        /// <summary>
        /// Creates a new data exchange session. This will throw BLLException if last session is still running.
        /// </summary>
        /// <param name="runMode">Auto / Manual</param>
        /// <param name="isSupportMode">true / false</param>
        /// <returns>Session interface</returns>
        public static ISession CreateSession(RunMode runMode, bool isSupportMode)
        {
            ISession session;
            // Any database type other than SQL counts as central, which with the constructor's
            // choice means Oracle.
            bool isCentral = !(AppContext.AppDatabaseType == AppContext.DBTypes.SQL);
            int prevSessionID = 0;

            //---- Check if last session is open
            DataSet ds = _DAL.GetSessionInfo(new ColumnList("MAX(DXSessionLogId) AS LastSessionID")
                                                                        , null
                                                                        , null);

            // MAX returns one row even on an empty table; a null or missing value converts to 0,
            // which marks this as the first session.
            if (ds.Tables[0].Rows.Count > 0)
                prevSessionID = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["LastSessionID"], 0);
            //---- May be this is the first session. So no need to check the session
            if (prevSessionID > 0)
            {
                // The previous session is treated as still open only when its row has no EndTime.
                WriteEventLog(string.Format("Last session ID: {0}", prevSessionID));

                ds = _DAL.GetSessionInfo(null, new FilterCriteria("DXSessionLogID = " + prevSessionID + " and EndTime is null"), null);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    //--- Check the run mode of the session that is still open
                    string lastRunMode = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["RunMode"], "A");
                    // A missing RunMode defaults to "A", and any stored value other than "A" is
                    // treated as Manual.
                    RunMode previousRunMode = lastRunMode == "A" ? RunMode.Auto : RunMode.Manual;

                    ////--> We can close the last session if the last session was AUTO and the current session is also AUTO
                    if (previousRunMode == RunMode.Auto && runMode == RunMode.Auto)
                    {
                        // Auto replacing Auto always closes the previous session. Manual replacing
                        // Manual closes it only on a non-central database and throws on a central
                        // one. Any mix of Auto and Manual throws, and no new session is created.
                        WriteEventLog(string.Format("Last session was AUTO and current session is AUTO. Closing last session from '{0}' machine.", System.Environment.MachineName));
                        CloseLastSession(prevSessionID);
                    }
                    else if (previousRunMode == RunMode.Manual && runMode == RunMode.Manual)
                    {
                        // Example: with session 41 open in Manual mode, a new Manual request
                        // closes 41 and creates 42 on SQL, but throws on Oracle.
                        if (isCentral)
                        {
                            string msg = string.Format("Last session was '{0}' and current session is '{1}'. Cannot close last session.", previousRunMode.ToString(), runMode.ToString());
                            WriteEventLog(msg);
                            throw new BLLException(msg);
                        }
                        else
                        {
                            WriteEventLog(string.Format("Last session was MANUAL and current session is MANUAL. Closing last session from '{0}' machine.", System.Environment.MachineName));
                            CloseLastSession(prevSessionID);
                        }
                    }
                    else
                    {
                        string msg = string.Format("Last session was '{0}' and current session is '{1}'. Cannot close last session.", previousRunMode.ToString(), runMode.ToString());
                        WriteEventLog(msg);
                        throw new BLLException(msg);
                    }
                }
                else
                {
                    WriteEventLog(string.Format("Last session is found closed."));
                }
            }
            else
            {
                WriteEventLog(string.Format("First dataexchange session. No need to check last session state."));
            }

            WriteEventLog(string.Format("Creating session from '{0}' machine.", Environment.MachineName));

            // The new ID is the previous maximum plus one, so the first session gets ID 1. EndTime
            // stays null until the session is closed.
            session = new Session(prevSessionID + 1,
                                            DateTime.Now,
                                            null, //---- Since this session is still running
                                            runMode);

            // The run mode is stored as "A" or "M", the same codes the open-session check above
            // reads back.
            _DAL.CreateSession(session.SessionID, session.StartTime, (session.RunMode == RunMode.Auto) ? "A" : "M", "", Environment.MachineName);
            WriteEventLog(string.Format("Session created successfully. Session ID = {0}", session.SessionID));

            // Support mode is set only on the returned object, after the database row has been
            // written, so it is not part of the stored session.
            if (isSupportMode) session.IsSupportMode = true;
            return session;
        }

        /// <summary>
        /// This method and the four that follow pass straight through to the data-access layer,
        /// without logging or exception handling.
        /// </summary>
        public static bool IsServiceInstalledInMultipleTerminal()
        {
            return _DAL.IsServiceInstalledInMultipleTerminal();
        }

        public static void MarkCurrentTerminalAsServer(int? currentTerminalId, bool isServer)
        {
            _DAL.MarkCurrentTerminalAsServer(currentTerminalId, isServer);
        }

        public static int? GetCurrentTerminalId(string terminalName)
        {
            return _DAL.GetCurrentTerminalId(terminalName);
        }

        public static void UpdateLogFile(string logFileName, int sessionId)
        {
            _DAL.UpdateLogFile(logFileName, sessionId);
        }

        public static void UpdateBackupStatus(string backupStatus, int sessionId)
        {
            _DAL.UpdateBackupStatus(backupStatus, sessionId);
        }

        public static bool ValidateWebDBConnection(out string failureReason)
        {
            bool haveWebConnection = false;
            failureReason = string.Empty;

            // A missing connection string records a reason but does not return. The connection
            // attempt below still runs, and its failure message, if any, replaces this one.
            if (string.IsNullOrEmpty(AppContext.WebConnectionString))
                failureReason = string.Format("Web database connection NOT FOUND in configuration file or in Database (if migrated).");

            SqlDatabase db = null;
            //---- Check if the web db connection is valid?
            try
            {
                db = new SqlDatabase(AppContext.WebConnectionString);
                // The connection is opened and disposed immediately; it only proves the web
                // database is reachable.
                using (DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                }
                haveWebConnection = true;
            }
            catch (Exception ex)
            {
                haveWebConnection = false;
                failureReason = ex.Message;
                return false;
            }
            string error;
            //---- Check if the web db is compatible with master. Verify the CP#
            if (!IsWebDBCompatible(out error))
            {
                // An empty error means the stored values differed rather than the read failing.
                // The message then tells the parent to update the web database and a store to
                // update its software.
                haveWebConnection = false;
                if (string.IsNullOrEmpty(error))
                {
                    if (_isRunningAtParent)
                        failureReason = "Web database is incompatible with your current software version. Please update the web database to resolve the issue.";
                    else
                        failureReason = "Web database is incompatible with your current software version. Please update your software to resolve the issue.";
                }
                else
                    failureReason = "Error while trying to connect to the Web database. Error: " + error;
            }

            return haveWebConnection;
        }

        public static bool IsLicenseRunning()
        {
            DataSet ds = _DAL.GetLicenseDetails();
            // Rows[0] throws if GetLicenseDetails returns no rows.
            string Status = LicenseManager.Types.Utilities.Decrypt(DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["SW_LicenseStatus"], ""), "");
            // Only the text before the first underscore is compared, ignoring case. For example,
            // "running_abc" gives true. If the decrypted status is empty or only underscores,
            // indexing [0] throws.
            Status = Status.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[0];
            return (string.Compare(Status.ToUpper(), "RUNNING") == 0);
        }

        public static void UpdateIssuedLicense_Web(out string returnMsg)
        {
            FileStream fs = null;
            returnMsg = string.Empty;
            try
            {
                string Query = string.Empty;
                int UpdateRowCount = 0;
                string licData = string.Empty;
                byte[] LICSData = null;
                string TempDest = AppContext.ApplicationTempPath + @"\TMP";
                DataSet ds = _DAL.GetLicenseData_Local();
                if (ds.Tables[0].Rows.Count > 0)
                    licData = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["SW_LicenseData"], "");

                // The local license text is written to the web site-parent before any emptiness
                // check, so it is copied even when no local row was found.
                _DAL.UpdateLICSData_Siteparent_Web(licData);

                LICSData = _DAL.GetLicenseAllocation_Local();
                string encData = Encoding.ASCII.GetString(LICSData);
                // The two early returns leave the web license text already updated but the
                // per-site allocations unchanged.
                if (string.IsNullOrEmpty(encData))
                {
                    returnMsg = "License allocation data not found";
                    return;
                }
                string decData = LicenseManager.Types.Utilities.Decrypt(encData, "");
                if (string.IsNullOrEmpty(decData))
                {
                    returnMsg = "Decrypted license data not found";
                    return;
                }
                if (Directory.Exists(TempDest))
                {
                    DirectoryInfo di = new DirectoryInfo(TempDest);
                    DeleteFolderRecursive(di);
                }

                Directory.CreateDirectory(TempDest);
                GetXMLFromString(decData, TempDest + @"\" + "TMP.xml");
                DataSet ds1 = new DataSet();
                fs = new FileStream(TempDest + @"\" + "TMP.xml", FileMode.Open);
                ds1.ReadXml(fs, XmlReadMode.ReadSchema);
                fs.Close();

                if (ds1.Tables[0].Rows.Count == 0)
                {
                    returnMsg = "No data found";
                    return;
                }

                foreach (DataRow dr in ds1.Tables[0].Rows)
                {
                    // For each allocation row the site's PSITE_INITIAL is looked up locally and
                    // encrypted together with its issued count as "initial#count". For example,
                    // site 12 with initial ABC and 4 issued stores the encryption of "ABC#4". A
                    // site missing locally gets an empty initial.
                    int Site = DBValueToCLRConverter.ToInt(dr["SITECODE"], 0);
                    int Acknissued = DBValueToCLRConverter.ToInt(dr["TILISSUED"], 0);
                    string TaxId = string.Empty;
                    DataSet dsSite = _DAL.GetSite_Local(Site);
                    if (dsSite.Tables[0].Rows.Count > 0)
                        TaxId = DBValueToCLRConverter.ToString(dsSite.Tables[0].Rows[0]["PSITE_INITIAL"], "");

                    // Each site is written as soon as it is processed, so an exception partway
                    // through leaves earlier sites updated and reports only the message.
                    string NewTi = LicenseManager.Types.Utilities.Encrypt(TaxId + "#" + Acknissued, "");
                    _DAL.UpdateLicenseAllocation_Web(Site, NewTi);
                }
            }
            catch (Exception Ex)
            {
                returnMsg = Ex.Message;
            }
            finally
            {

            }
        }

        public static void UpdateStoreParentInfo_Web(out string returnMsg)
        {
            returnMsg = string.Empty;
            try
            {
                int? PasswordExpiryDays;
                PasswordExpiryDays = null;

                string ISPASSSTRONGENFORCED = string.Empty;
                DataSet ds = _DAL.GetStoreParent_Local();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    PasswordExpiryDays = DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["PASSWORDEXPIRYDAYS"]);
                    // Only "N" maps to "0"; any other stored value, including a missing one, maps
                    // to "1".
                    ISPASSSTRONGENFORCED = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["ISSTRONGPASSENFORCED"], "") == "N" ? "0" : "1";
                }

                // Runs even when no local row was found, sending the unset initial values to the
                // web.
                _DAL.UpdateStoreParent_Web(PasswordExpiryDays, ISPASSSTRONGENFORCED);

            }
            catch (Exception Ex)
            {
                returnMsg = Ex.Message;
            }

        }

        public static void DownLoadLICSACKData(out string returnMsg)
        {
            returnMsg = string.Empty;
            string Query = string.Empty;
            string Workstation = string.Empty;
            // The allocation is updated in memory from acknowledgements held in the web site rows,
            // then re-encrypted and saved locally. returnMsg holds only the most recent per-site
            // note, and a final exception is appended after it.
            DateTime dtMerkleLogged = AppContext.CurrentDate;
            try
            {
                byte[] LICSData = _DAL.GetLicenseAllocation_Local();
                // The empty-array check returns early; a null array would instead throw and be
                // caught at the end.
                if (LICSData.Length == 0)
                {
                    returnMsg = "No allocation found.";
                    return;
                }
                string TempDest = AppContext.ApplicationTempPath + @"\TMP";
                string TempDest1 = AppContext.ApplicationTempPath + @"\TMP";
                string encData = Encoding.ASCII.GetString(LICSData);
                if (string.IsNullOrEmpty(encData))
                {
                    returnMsg = "No license data found.";
                    return;
                }
                string decData = LicenseManager.Types.Utilities.Decrypt(encData, "");
                if (Directory.Exists(TempDest))
                {
                    DirectoryInfo di = new DirectoryInfo(TempDest);
                    DeleteFolderRecursive(di);
                }

                Directory.CreateDirectory(TempDest);
                GetXMLFromString(decData, TempDest + @"\" + "TMP.xml");
                DataSet ds = new DataSet();
                // The finally block closes the stream on both success and the early return after a
                // parse error. That early return leaves the TMP folder in place.
                FileStream fsd = new FileStream(TempDest + @"\" + "TMP.xml", FileMode.Open);
                try
                {
                    ds.ReadXml(fsd, XmlReadMode.ReadSchema);
                }
                catch (Exception ex)
                {
                    returnMsg = ex.Message;
                    return;
                }
                finally
                {
                    fsd.Close();
                }
                //---- Update ACKNOWLEDGED column in the allocation file.
                DataSet dsdownload = _DAL.GetSiteInfo_Web(null, null, null);
                // Each web site row is skipped when the site is missing locally, when TA is empty,
                // when decryption or parsing fails, or when the initials differ. Only the
                // missing-site and parse-failure cases leave a message.
                foreach (DataRow dr in dsdownload.Tables[0].Rows)
                {
                    int Site = DBValueToCLRConverter.ToInt(dr["StoreId"], 0);
                    string TaxId = DBValueToCLRConverter.ToString(dr["TA"], "");
                    string CUID = DBValueToCLRConverter.ToString(dr["CUID"], "");

                    DataSet dssite = _DAL.GetSite_Local(Site);
                    if (dssite.Tables[0].Rows.Count == 0)
                    {
                        returnMsg = "No site found in local. Can not update license data.";
                        continue;
                    }
                    String SiteTaxId = DBValueToCLRConverter.ToString(dssite.Tables[0].Rows[0]["PSITE_INITIAL"], "");
                    if (string.IsNullOrEmpty(TaxId))
                    {
                        continue;
                    }
                    string TaxId1 = string.Empty;
                    int AcknIssued = 0;
                    try
                    {
                        // TA is read as "count#initial". For example, "6#ABC" gives AcknIssued 6
                        // and TaxId1 ABC. A value without '#' throws at TiArr[1] and is reported
                        // for that CUID.
                        string TiValue = Utilities.Decrypt(TaxId, "");
                        string[] TiArr = TiValue.Split(new char[] { '#' });
                        TaxId1 = DBValueToCLRConverter.ToString(TiArr[1], "");
                        AcknIssued = DBValueToCLRConverter.ToInt(TiArr[0], 0);
                    }
                    catch (Exception Exp)
                    {
                        returnMsg = string.Format("Decryption/Parsing failed for site '{0}'.Reason: {1}", CUID, Exp.Message);
                        continue;
                    }


                    // The comparison ignores case, so local "abc" matches ABC from the web.
                    if (SiteTaxId.ToUpper() != TaxId1.ToUpper())
                    {
                        continue;
                    }
                    else
                    {
                        // Only the first row with that SITECODE is updated. If the allocation has
                        // no such row, indexing [0] throws and the outer catch ends the whole
                        // download without saving.
                        DataRow[] MatchRow = ds.Tables[0].Select("SITECODE = '" + Site + "'");
                        MatchRow[0]["TILACKNOWLEDGED"] = AcknIssued;
                    }
                }

                string filePath1 = "UPDATEDTMP.xml";
                // The schema is written with the data so later ReadXml calls with ReadSchema can
                // rebuild the same table layout.
                ds.WriteXml(TempDest + @"\" + filePath1, XmlWriteMode.WriteSchema);
                string DataStr = System.IO.File.ReadAllText(TempDest + @"\" + "UPDATEDTMP.xml");
                // Environment.NewLine sequences are stripped before encryption, so the stored text
                // is a single line. The temp folder is deleted before the save below.
                string UPDATEDencData = LicenseManager.Types.Utilities.Encrypt(DataStr.Replace(System.Environment.NewLine, ""), "");
                byte[] DATA = Encoding.ASCII.GetBytes(UPDATEDencData);
                DirectoryInfo di1 = new DirectoryInfo(TempDest);
                DeleteFolderRecursive(di1);

                // The local allocation is replaced only after every site row has been processed
                // without an uncaught error.
                _DAL.UpdateLicsData(DATA);
            }
            catch (Exception Ex)
            {
                returnMsg = returnMsg + Environment.NewLine + Ex.Message;
            }
        }

        public static void UpdateAcknowledgedLicense_Web(out string outMessage)
        {
            outMessage = string.Empty;
            try
            {
                DataSet dsSite = _DAL.GetSiteInfo_Local();
                if (dsSite.Tables[0].Rows.Count == 0)
                {
                    outMessage = "No site found in local. Can not update license data.";
                    return;
                }
                // Only the first local site row is used.
                string TaxId = DBValueToCLRConverter.ToString(dsSite.Tables[0].Rows[0]["TI"], "");
                int StoreId = DBValueToCLRConverter.ToInt(dsSite.Tables[0].Rows[0]["StoreId"], 0);
                string CUID = DBValueToCLRConverter.ToString(dsSite.Tables[0].Rows[0]["CUID"], "");
                if (string.IsNullOrEmpty(TaxId))
                {
                    outMessage = "No license data found in local. Can not update license data.";
                    return;
                }
                // TI is read as "cuid#count". A value without '#' throws at TiArr[1], and the
                // exception message is returned.
                string TiValue = Utilities.Decrypt(TaxId, "");
                string[] TiArr = TiValue.Split(new char[] { '#' });
                string TaxId123 = DBValueToCLRConverter.ToString(TiArr[0], "");
                int AcknIssued = DBValueToCLRConverter.ToInt(TiArr[1], 0);
                string Query = string.Empty;
                // The CUID check ignores case; on a mismatch nothing is written to the web.
                if (CUID.ToUpper() != TaxId123.ToUpper())
                {
                    outMessage = "UPDATEACKWEB: Mismatch in license information.";
                    return;
                }
                // The fields are written in swapped order, "count#CUID". For example, "X1#3"
                // becomes the encryption of "3#X1", the same count-first layout that
                // DownLoadLICSACKData splits.
                string NewTiValue = Utilities.Encrypt((AcknIssued.ToString() + "#" + CUID), "");
                _DAL.UpdateLICSACKData_Site_Web(StoreId, NewTiValue);

            }
            catch (Exception Ex)
            {
                outMessage = Ex.Message;
            }
        }

        public static void UpdateIssuedLicense_Local(out string outMsg)
        {
            outMsg = string.Empty;
            try
            {
                DataSet dsSiteParent = _DAL.GetSiteParentInfo_Web();
                if (dsSiteParent.Tables[0].Rows.Count == 0)
                {
                    outMsg = "No site parent found in web. Can not update license data.";
                    return;
                }
                // LD is encrypted license text from the first web site-parent row; it is stored
                // locally unchanged once the parent check passes.
                string LicData = DBValueToCLRConverter.ToString(dsSiteParent.Tables[0].Rows[0]["LD"], "");
                if (string.IsNullOrEmpty(LicData))
                {
                    outMsg = "No license data found";
                    return;
                }

                DataSet dsSiteParentlocal = _DAL.GetSiteParentInfo_Local();
                // Rows[0] throws if there is no local site-parent row, and that message is
                // returned.
                string CUID_Local = DBValueToCLRConverter.ToString(dsSiteParentlocal.Tables[0].Rows[0]["CUID"], "").Trim().ToUpper();
                String Data = Utilities.Decrypt(LicData, "");
                string StrLicData = string.Empty;
                // Only the first ';'-separated entry is examined, as "key=value" with both sides
                // trimmed. For example, "ParentCUID = ab12;..." gives key PARENTCUID and value
                // AB12. An entry without '=' throws at KeyVal[1].
                string[] LicDataArray = Data.Split(new char[] { ';' });
                string[] KeyVal;
                string key;
                string value;

                if (!string.IsNullOrEmpty(LicDataArray[0]))
                {
                    KeyVal = LicDataArray[0].Trim().Split(new char[] { '=' });
                    key = KeyVal[0];
                    value = KeyVal[1];

                    // If the first entry has any other key, StrLicData keeps its initial value and
                    // the check below reports a mismatch.
                    if (key.Trim().ToUpper() == "PARENTCUID")
                    {
                        StrLicData = value.Trim().ToUpper();
                    }
                }

                // The mismatch message embeds the web value between C1 markers and the local value
                // between C2 markers.
                if (StrLicData != CUID_Local)
                {
                    outMsg = "UPDATEILOCAL:Mismatch in license information in web. C1>" + StrLicData + "<C1" + "C2>" + CUID_Local + "<C2";
                    return;

                }
                _DAL.UpdateSiteParent_Local(LicData);
                // After the parent update, only the first local site row is used to find the
                // matching web site row by StoreId.
                DataSet dsSite = _DAL.GetSiteInfo_Local();
                string CUID = DBValueToCLRConverter.ToString(dsSite.Tables[0].Rows[0]["CUID"], "");
                int StoreId = DBValueToCLRConverter.ToInt(dsSite.Tables[0].Rows[0]["StoreId"], 0);
                // With no web row for the store, the method ends with the parent already updated
                // and no message.
                DataSet dsforupdate = _DAL.GetSiteInfo_Web(null, new FilterCriteria("StoreId = " + StoreId + ""), null);
                if (dsforupdate.Tables[0].Rows.Count > 0)
                {
                    string TAforupdate = DBValueToCLRConverter.ToString(dsforupdate.Tables[0].Rows[0]["TI"], "");
                    if (string.IsNullOrEmpty(TAforupdate))
                        return;
                    // TI is read as "cuid#count", and only the CUID part is checked. An empty TI
                    // returns silently above.
                    string UntiValue = Utilities.Decrypt(TAforupdate, "");
                    string[] UntiArr = UntiValue.Split(new char[] { '#' });
                    string TaxId123 = DBValueToCLRConverter.ToString(UntiArr[0], "");
                    int AcknIssued = DBValueToCLRConverter.ToInt(UntiArr[1], 0);
                    if (CUID.ToUpper() != TaxId123.ToUpper())
                    {
                        outMsg = "Mismatch in license information in web.";
                        return;
                    }
                    // The still-encrypted TI value is stored locally as-is.
                    _DAL.UpdateSiteLICS_Local(TAforupdate);
                }

            }
            catch (Exception Ex)
            {
                outMsg = Ex.Message;
            }
        }

        public static void UpdateStoreParentInfo_Local(out string outMsg)
        {
            outMsg = string.Empty;
            try
            {
                DataSet dsSiteParent = _DAL.GetSiteParentInfo_Web();
                if (dsSiteParent.Tables[0].Rows.Count == 0)
                {
                    outMsg = "No site parent found in web. Can not update storeparent.";
                    return;
                }

                // Unlike UpdateStoreParentInfo_Web, no conversion is made in this direction: the
                // web flag and expiry are stored locally exactly as read, with the expiry possibly
                // null.
                int? PasswordExpiryDays = DBValueToCLRConverter.ToNullableInt(dsSiteParent.Tables[0].Rows[0]["PASSWORDEXPIRYDAYS"]);
                string IsStrongPassEnforced = DBValueToCLRConverter.ToString(dsSiteParent.Tables[0].Rows[0]["ISSTRONGPASSENFORCED"], "");

                // Only the first web site-parent row is copied.
                _DAL.UpdateSiteParentInfo_Local(PasswordExpiryDays, IsStrongPassEnforced);

            }
            catch (Exception Ex)
            {
                outMsg = Ex.Message;
            }
        }
        #endregion
    }
}
