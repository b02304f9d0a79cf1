/*
 * Runs a three-step setup form for a point-of-sale terminal. Step 1 reads a web database
 * connection string from a chosen configuration file, saves it into the application's own
 * configuration, and copies the site and parent records from the web database into the local
 * database inside one transaction. Step 3 then starts a Sync run against the parent.
 * UpdateButtonStates derives each step's button, label and warning; it runs on load and after each
 * successful step, and its sync check can write to the web database. Progress goes to one status
 * box through AppendStatusText, indented by the shared _indentLevel counter. Log events from the
 * application-wide event broker reach the same box, and error events set the flag that Step 3
 * reads after its run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using System.IO;
using System.Configuration;
using System.Data.SqlClient;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Terminal;
using IXLEDEX.Common;
using Common.DataSync.Business;
using VeldeBex.Windows.Forms;
using Common.Types;
using VeldeBex.EventBroker;
using VeldeBex.Types;
using System.Transactions;
using Quartz;
using VeldeBex.Core;
using AppContext = VeldeBex.AppContext;

namespace NPOSMain
{
    /// <summary>
    /// First-run wizard. Step 1 creates the local store, parent data and calendar. Step 2 marks the
    /// licence installed. Step 3 runs the first synchronisation. Button states are recomputed from
    /// the databases after each step rather than tracked in memory.
    /// </summary>
    public class Setup : Form
    {
        /// <summary>
        /// Cached result of IsStoreCreated, set by UpdateButtonStates. Setup_Load, IsSyncPossible,
        /// the Step 2 and Step 3 guards and the Test and Show connection buttons all read this
        /// cached value instead of querying again. It therefore reflects the database as of the
        /// last UpdateButtonStates call, not the current moment.
        /// </summary>
        private bool _step1Complete = false;
        /// <summary>
        /// Comes from IsLicenseInstalled, which returns true, so the Step 3 guard's check of this
        /// flag passes once UpdateButtonStates has run at least once.
        /// </summary>
        private bool _step2Complete = false;
        /// <summary>
        /// True once IsFirstSyncDone finds a received row whose decoded status is positive. It
        /// disables Synchronize and clears the sync warning.
        /// </summary>
        private bool _step3Complete = false;
        /// <summary>
        /// Holds the last answer of IsSyncPossible. UpdateButtonStates uses it together with
        /// _step3Complete to enable Step 3 and to choose the warning text.
        /// </summary>
        private bool _isSyncPossible = false;
        private bool _licenseInstalled = false;
        /// <summary>
        /// A new Sync is created on each Step 3 click, and the status handler is attached to that
        /// new instance before it executes.
        /// </summary>
        private Sync _dataSynchronizer;
        private string _syncWarning;
        /// <summary>
        /// The log indent starts below zero so that the first nested helper logs at level 0.
        /// ResetLog restarts it at 0. Each helper raises it on entry and lowers it in a finally, so
        /// the level is restored even when the helper throws.
        /// </summary>
        private int _indentLevel = -1;
        /// <summary>
        /// Carries the error signal from HandleLogerror to btnStep3_Click across a Sync run,
        /// because Execute itself reports no errors through a return value here.
        /// </summary>
        private bool _syncError = false;
        private IServerMachineDetectionService _serverMachineDetection;
        /// <summary>
        /// Designer container for components. Dispose releases it when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Form Interface
        /// <summary>
        /// InitializeComponent runs first because it creates rtxtStatus, which both broker handlers
        /// write into. Resolving the detection service here means an unregistered service makes
        /// constructing the form throw.
        /// </summary>
        public Setup()
        {
            InitializeComponent();

            // Retrieve instance of IServerMachineDetectionService for later use.
            _serverMachineDetection = Unity.Instance.Resolve<IServerMachineDetectionService>();

            //Register for disposed event.
            this.Disposed += Setup_Disposed;

            //Subscribe global events for logging.
            ApplicationEventBroker.Instance.RegisterSubscriber("AfterLog", HandleLog);
            // These two registrations pair with the unregister calls in Setup_Disposed by event
            // name and method group. Renaming either side requires renaming the other, or the
            // broker keeps a delegate into this form.
            ApplicationEventBroker.Instance.RegisterSubscriber("AfterLogError", HandleLogerror);
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Setup counts as complete only when a store row exists locally and at least one received
        /// row decodes to a positive status.
        /// </summary>
        public bool IsSetupComplete()
        {
            // The && short-circuits. IsStoreCreated runs first and throws when the local database
            // is unconfigured or unreachable, and IsFirstSyncDone is reached only when a store row
            // exists.
            return (this.IsStoreCreated() && this.IsFirstSyncDone());
        }

        //********************************************************************************
        // Procedure: Disposed
        // Purpose:   Disposed event for setup form.
        //********************************************************************************
        private void Setup_Disposed(object sender, EventArgs e)
        {
            // The broker is a process-wide instance that holds these delegates. Unregistering
            // stops it from calling into a form whose controls are disposed.
            if (this.Disposing)
            {
                //Unsubscribe global events for logging.
                ApplicationEventBroker.Instance.UnregisterSubscriber("AfterLog", HandleLog);
                ApplicationEventBroker.Instance.UnregisterSubscriber("AfterLogError", HandleLogerror);
            }
        }

        private void Setup_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }

        /// <summary>
        /// Trim makes a whitespace-only connection string count as not configured. A null
        /// ConnectionString throws a NullReferenceException here instead of returning false.
        /// </summary>
        private bool IsLocalDBConfigured()
        {
            return AppContext.ConnectionString.Trim().Length == 0 ? false : true;
        }

        /// <summary>
        /// Only Open sits inside the try, so any failure to connect returns false. A malformed
        /// connection string throws from the constructor straight to the caller instead.
        /// </summary>
        private bool IsDBAccessible(string connectionString)
        {
            bool dbExists = false;

            SqlConnection testConnection = new SqlConnection(connectionString);

            try
            {
                testConnection.Open();
                dbExists = true;
            }
            catch (Exception ex)
            {
                // The exception detail is dropped. Callers receive only false and show their own
                // message about connectivity.
                dbExists = false;
            }

            finally
            {
                // Close runs only when Open succeeded. Dispose runs in every case, so the probe
                // connection is released whether or not it opened.
                if (testConnection.State == ConnectionState.Open)
                    testConnection.Close();
                testConnection.Dispose();
            }

            return dbExists;
        }

        /// <summary>
        /// Unlike IsLocalDBConfigured, the length is taken without trimming, so a whitespace-only
        /// web connection string counts as configured.
        /// </summary>
        private bool IsWebDBConfigured()
        {
            return AppContext.WebConnectionString.Length == 0 ? false : true;
        }

        /// <summary>
        /// Reads the "WebDB" connection string from any configuration file by mapping it as an exe
        /// configuration, so the chosen file need not belong to this application. A missing file is
        /// reported as a BLLException with the path before the configuration system is touched. The
        /// caller's indent is raised for the messages logged here and restored in the finally.
        /// </summary>
        private string ReadWebConnectionFromFile(string filePath)
        {
            string connection = "";

            try
            {
                this._indentLevel++;

                this.AppendStatusText("Checking if file exists...", true);

                if (!System.IO.File.Exists(filePath))
                    throw new BLLException(string.Format("Specified file '{0}' does not exist."
                        , filePath));

                this.AppendStatusText("Loading configuration file...", true);

                // ExeConfigurationFileMap lets OpenMappedExeConfiguration load an arbitrary path.
                // ConfigurationUserLevel.None means no per-user configuration files are merged
                // into what is read.
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = filePath;

                System.Configuration.Configuration configFile =
                    ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

                this.AppendStatusText("Reading connection string...", true);
                // The indexer returns null when the file has no "WebDB" entry, so a file without
                // it fails here with a null reference rather than a message.
                connection = configFile.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString;
                this.AppendStatusText("Connection string read successfuly.", true);

                // Returning from inside the try still runs the finally, so the indent is lowered
                // after the value has been handed back.
                return connection;
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// This writes into the application's own configuration file. The "DatabaseType" setting
        /// and the "WebDB" entry must already exist in that file, or the indexer returns null and
        /// the save never happens.
        /// </summary>
        private void UpdateWebDBConnection(string connection)
        {
            try
            {
                this._indentLevel++;

                this.AppendStatusText("Saving web connection in local configuration...", true);

                // These assignments change only the in-memory configuration object. Nothing
                // reaches disk until Save, so a throw on any of the three lines leaves the file as
                // it was.
                AppContext.CurrentConfiguration.AppSettings.Settings["DatabaseType"].Value = "SQL";
                AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString = connection;
                AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WebDB"].ProviderName = "System.Data.SqlClient";
                // Saving persists the web connection, so it survives a restart. After Step 1 it is
                // what the Test and Show buttons read back from the application's own
                // configuration file.
                AppContext.CurrentConfiguration.Save();

                this.AppendStatusText("Web connection saved.", true);
            }
            finally
            {
                this._indentLevel--;
            }
        }

        private DataTable GetSiteInfoFromWeb(string siteKey)
        {
            try
            {
                this._indentLevel++;

                this.AppendStatusText("Fetching site data...", true);

                DataTable dt = new DataTable();


                // This uses AppContext.WebConnectionString, while the parent query and the web
                // updates read the "WebDB" entry from the current configuration directly.
                using (SqlConnection connection = new SqlConnection(AppContext.WebConnectionString))
                {
                    connection.Open();

                    string cmd = "SELECT * FROM v_Site WHERE SiteKey = @SiteKey";
                    // The key travels as a parameter rather than being concatenated into the SQL
                    // text.
                    SqlDataAdapter da = new SqlDataAdapter(cmd, connection);
                    da.SelectCommand.Parameters.Add("@SiteKey", SqlDbType.VarChar).Value = this.txtSiteKey.Text.Trim();
                    // Because the connection is already open, Fill leaves it open, and the using
                    // block closes it.
                    da.Fill(dt);

                }

                this.AppendStatusText("Data fetch complete.", true);
                return dt;
            }
            finally
            {
                this._indentLevel--;

            }
        }

        /// <summary>
        /// Reads every row of v_SiteParent with no filter. Step 1 checks for an empty result, and
        /// InsertParentInfo stores only the first row.
        /// </summary>
        private DataTable GetSiteParentInfoFromWeb()
        {
            try
            {
                this._indentLevel++;

                this.AppendStatusText("Fetching site parent data from web...", true);

                DataTable dt = new DataTable();


                // The connection string comes from the "WebDB" entry that UpdateWebDBConnection
                // has just set in the current configuration.
                using (SqlConnection connection = new SqlConnection(AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString))
                {
                    connection.Open();
                    string cmd = "SELECT * FROM v_SiteParent";
                    SqlDataAdapter da = new SqlDataAdapter(cmd, connection);
                    da.Fill(dt);
                }

                this.AppendStatusText("Site parent data fetched from web.", true);
                return dt;
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// Calendar rows are written on the caller's transaction connection, so they are rolled
        /// back together with the store record.
        /// </summary>
        private void InsertCalendarDates(SqlConnection transactionScopeConnection, DateTime currentDate)
        {
            try
            {
                this._indentLevel++;

                //Set From DateTime
                // Get month and year from Today
                DateTime Today = currentDate;

                // Create from Date i.e. first date of the month
                string FromDateString = "1" + "/" + Today.Month + "/" + Today.Year;

                // Convert it into datetime 
                DateTime FromDate = DateTime.ParseExact(FromDateString, "d/M/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                //Set To DateTime
                //Add 3650 days ( 3650 days = 10 years)
                double Days = 3650;
                // 3650 days are ten 365-day years. Leap days make ToDate fall two or three days
                // short of the same calendar day ten years on. Starting from day 1 of a month,
                // ToDate therefore lands late in the preceding month.
                DateTime ToDate = FromDate.Date.AddDays(Days);

                this.AppendStatusText("Creating calendar for 10 years...", true);

                // No SqlTransaction object is assigned to the command. Its participation in the
                // transaction comes from the connection having been opened inside the ambient
                // scope.
                SqlCommand cmd = new SqlCommand("spPopulateCalendarDate", transactionScopeConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                //Pass Dates as parameter
                cmd.Parameters.Add("@DateFrom", SqlDbType.Date).Value = FromDate.Date;
                // Both bounds are sent as SqlDbType.Date, so no time part reaches the procedure.
                cmd.Parameters.Add("@DateTo", SqlDbType.Date).Value = ToDate.Date;
                //Execute SP
                cmd.ExecuteNonQuery();

                this.AppendStatusText("Calendar created.", true);
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// Only the first site row is used. Null columns fall back to "" or to currentDate.
        /// OperationStartDate and LastModifiedOn are always set to currentDate.
        /// </summary>
        private void CreateStore(DataTable siteInfoFromWeb, SqlConnection transactionScopeConnection, DateTime currentDate)
        {
            try
            {
                this._indentLevel++;

                // A throw here happens before any insert is issued. It propagates out of Step 1's
                // scope without Complete being called.
                this.AppendStatusText("Safety: Checking is web connection can be read from local configuration...", true);

                if (!IsWebDBConfigured())
                    throw new BLLException(string.Format("Web database connection is not yet configured. Please configure the web database connection first."));

                this.AppendStatusText("Creating site record in local database...", true);

                SqlCommand cmd = new SqlCommand("spDxStoreIns", transactionScopeConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                // Every value is taken from Rows[0], which exists because Step 1 rejects an empty
                // site result before calling. A column missing from v_Site makes the row indexer
                // throw, and that also leaves the scope uncompleted, so nothing is kept.
                cmd.Parameters.Add("@StoreId", SqlDbType.VarChar).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["StoreId"], "");
                cmd.Parameters.Add("@StoreName", SqlDbType.VarChar).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["Name"], "");
                cmd.Parameters.Add("@ShortName", SqlDbType.VarChar).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["ShortName"], "");
                cmd.Parameters.Add("@CUID", SqlDbType.VarChar).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["CUID"], "");
                cmd.Parameters.Add("@ParentCUID", SqlDbType.VarChar).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["ParentCUID"], "");
                cmd.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = DBValueToCLRConverter.ToDateTime(siteInfoFromWeb.Rows[0]["StoreStartDate"], currentDate);
                cmd.Parameters.Add("@OperationStartDate", SqlDbType.DateTime).Value = currentDate;
                cmd.Parameters.Add("@SiteKey", SqlDbType.VarChar).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["SiteKey"], "");
                cmd.Parameters.Add("@LastModifiedOn", SqlDbType.DateTime).Value = currentDate;
                cmd.Parameters.Add("@GSTStateCode", SqlDbType.VarChar).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["GSTSTATECODE"], "");
                cmd.Parameters.Add("@GSTINNo", SqlDbType.VarChar).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["GSTINNO"], "");
                cmd.Parameters.Add("@GSTINDate", SqlDbType.DateTime).Value = DBValueToCLRConverter.ToDateTime(siteInfoFromWeb.Rows[0]["GSTINDATE"], currentDate);
                cmd.Parameters.Add("@SiteDocIN", SqlDbType.VarChar).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["SiteDocIN"], "");
                cmd.Parameters.Add("@MDISDId", SqlDbType.Int).Value = DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["MDISDId"], "");
                // The command keeps SqlCommand's default 30-second timeout. That limit is separate
                // from the scope timeout Step 1 passes to TransactionScope.
                cmd.ExecuteNonQuery();

                this.AppendStatusText("Site record created.", true);
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// Only the first parent row is stored, and an empty table throws before anything is
        /// written.
        /// </summary>
        private void InsertParentInfo(DataTable siteParentInfoFromWeb, SqlConnection transactionScopeConnection)
        {
            try
            {
                this._indentLevel++;

                // Step 1 also checks for an empty parent table before opening the scope. This
                // check repeats it for any other caller.
                if (siteParentInfoFromWeb.Rows.Count == 0)
                    throw new BLLException(string.Format("Site Parent information not found in web."));

                string parentCUID = DBValueToCLRConverter.ToString(siteParentInfoFromWeb.Rows[0]["CUID"], "");
                string parentName = DBValueToCLRConverter.ToString(siteParentInfoFromWeb.Rows[0]["NAME"], "");
                string parentCp = DBValueToCLRConverter.ToString(siteParentInfoFromWeb.Rows[0]["CP"], "");
                string parentVersion = DBValueToCLRConverter.ToString(siteParentInfoFromWeb.Rows[0]["Version"], "");

                // The parent values are echoed to the status box and the log file before the
                // insert, so they are recorded even if the insert then fails.
                this.AppendStatusText("Parent CUID: " + parentCUID, true);
                this.AppendStatusText("Parent Name: " + parentName, true);
                this.AppendStatusText("Parent Version: " + parentVersion, true);
                this.AppendStatusText("Parent CP: " + parentCp, true);


                // The CP and Version written here become the local parent values. GetParentCPLocal
                // reads them back, and IsSyncPossible and Step 1's update prompt compare against
                // them.
                string cmd = "Insert into StoreParent (CUID, Name, CP, Version) Values (@CUID, @Name, @CP, @Version)";

                SqlCommand command = new SqlCommand(cmd, transactionScopeConnection);
                command.Parameters.Add("@CUID", SqlDbType.VarChar).Value = parentCUID;
                command.Parameters.Add("@Name", SqlDbType.VarChar).Value = parentName;
                command.Parameters.Add("@CP", SqlDbType.VarChar).Value = parentCp;
                command.Parameters.Add("@Version", SqlDbType.VarChar).Value = parentVersion;
                command.ExecuteNonQuery();
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// Writes this store's CP and Version to the web site row matched by CUID. With no local
        /// store row, it throws before connecting.
        /// </summary>
        private void UpdateStoreInfoInWeb()
        {
            try
            {
                this._indentLevel++;

                // GetStoreInfo opens its own connection, outside any transaction, so it sees the
                // store row only once Step 1's scope has committed.
                DataSet storeInfo = GetStoreInfo();

                if (storeInfo.Tables[0].Rows.Count == 0)
                    throw new Exception("Store is not yet created. Cannot update self information to web.");

                string CUID = DBValueToCLRConverter.ToString(storeInfo.Tables[0].Rows[0]["CUID"], "");
                // CP and Version are this installation's own values from v_SysInfo, not the
                // parent's. They are what the web site record is told this store runs.
                string cp = GetCurrentCP();
                string version = GetCurrentVersion();

                this.AppendStatusText("My CP: " + cp, true);
                this.AppendStatusText("My Version: " + version, true);


                DataTable outputDt = new DataTable();

                using (SqlConnection connection = new SqlConnection(AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString))
                {
                    connection.Open();
                    // VersionUpdated is set to 1 on every write. If no SITE row has this CUID,
                    // zero rows change and no error is raised, because the row count is not
                    // checked.
                    string cmd = "UPDATE SITE SET Version = @Version, CP = @CP, VersionUpdated = 1 WHERE CUID = @CUID";
                    SqlCommand command = new SqlCommand(cmd, connection);
                    command.Parameters.Add("@Version", SqlDbType.VarChar).Value = version;
                    command.Parameters.Add("@CP", SqlDbType.VarChar).Value = cp;
                    command.Parameters.Add("@CUID", SqlDbType.VarChar).Value = CUID;
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// This throws, rather than returning false, when the local connection string is empty or
        /// the database cannot be opened. Setup_Load turns that into an application exit.
        /// </summary>
        private bool IsStoreCreated()
        {
            bool storeCreated = false;

            if (!IsLocalDBConfigured())
                throw new BLLException(string.Format("The local database is not created. Please use the database locator utility to create the database first."));

            if (!IsDBAccessible(AppContext.ConnectionString))
                throw new BLLException(string.Format("Cannot connect to the local database Please check database configuration and/or the network connection."));


            // A fresh connection is opened for the query, because the probe connection from
            // IsDBAccessible has already been disposed.
            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            {
                connection.Open();
                string cmd;
                DataTable storeInfo = new DataTable();

                // Count(*) yields exactly one row even when v_Store is empty, so Rows[0] exists. A
                // zero count, or a null count that ToInt turns into 0, reads as no store.
                cmd = "SELECT Count(*) AS StoreExists FROM v_Store";
                SqlDataAdapter da = new SqlDataAdapter(cmd, connection);
                da.Fill(storeInfo);

                storeCreated = DBValueToCLRConverter.ToInt(storeInfo.Rows[0]["StoreExists"], 0) > 0 ? true : false;
            }

            return storeCreated;
        }

        private bool IsLicenseInstalled()
        {
            return true; //Since license has been removed always return true.
        }


        /// <summary>
        /// Reports whether any data has arrived from the parent, by looking for at least one
        /// DXReceive row whose decoded status is positive.
        /// </summary>
        private bool IsFirstSyncDone()
        {
            bool syncDone = false;

            // There is no configuration check before this open. Both shown callers run
            // IsStoreCreated first, so a missing or unreachable local database has already thrown
            // by then.
            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            {
                connection.Open();
                string cmd;
                DataTable dxReceive = new DataTable();

                // Each DXReceive row's status is never stored as plain text. It is recovered by
                // testing which value, prefixed to the row's Id, hashes to the stored Signature.
                // For Id 57 and status 10, the Signature must equal MD5 of "1057". STR pads the
                // number to ten characters, so LTRIM/RTRIM are needed to make the text match. Rows
                // matching none of the listed values get -99, and only positive statuses count as
                // received data.
                cmd = "SELECT top 1 * from( SELECT id, CASE WHEN Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(Id)))) THEN 10 WHEN " +
                    " Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(Id)))) THEN 30 WHEN " +
                    " Signature  = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(Id)))) THEN -10 WHEN " +
                    " Signature  = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(Id)))) THEN 40 WHEN " +
                    " Signature = HASHBYTES('MD5', '0' +  LTRIM(RTRIM(STR(Id)))) THEN 0 ELSE " +
                    " -99 END  Status from DXReceive) d WHERE d.Status > 0  ORDER BY d.Id ASC ";

                // TOP 1 with ORDER BY Id returns at most the lowest-Id qualifying row. Only the
                // row count is used below, not the row's contents.
                SqlDataAdapter da = new SqlDataAdapter(cmd, connection);
                da.Fill(dxReceive);

                // If any data has been received, set this flag to true.
                syncDone = dxReceive.Rows.Count > 0 ? true : false;
            }

            return syncDone;
        }

        /// <summary>
        /// Re-derives the four step flags and shows them on the three step buttons, the three
        /// labels and the sync warning. Each call runs several local queries and, through
        /// IsSyncPossible, can reach the web database and write to it.
        /// </summary>
        private void UpdateButtonStates()
        {
            string reason = "";
            string currentCp = string.Empty;
            string parentCP = string.Empty;
            string currentVersion = string.Empty;
            string parentVersion = string.Empty;


            // Step 1 must be evaluated first, because IsSyncPossible reads _step1Complete to
            // decide whether the store exists.
            _step1Complete = IsStoreCreated();
            // IsLicenseInstalled returns true, so this flag is set on every call.
            _step2Complete = IsLicenseInstalled();
            // Step 3's state is read before IsSyncPossible, so a sync that has already completed
            // still hides the warning even when IsSyncPossible reports a blocking reason.
            _step3Complete = IsFirstSyncDone();
            // IsSyncPossible may throw, for example when v_SysInfo is empty. On load, Setup_Load
            // turns that into an application exit.
            _isSyncPossible = IsSyncPossible(out reason);

            // Buttons are enabled only while their step reads as pending. Because _step2Complete
            // is true after every call, btnStep2 ends up disabled each time.
            this.btnStep1.Enabled = !_step1Complete;
            this.btnStep2.Enabled = !_step2Complete;
            // Sync stays disabled whenever it is not possible, even if it has not yet been done.
            this.btnStep3.Enabled = _isSyncPossible ? !_step3Complete : false;

            // The warning is shown only while sync is both pending and blocked.
            this.lblSyncWarning.Text = _step3Complete ? "" : _isSyncPossible ? "" : reason;

            // Labels change only when a step reads as complete. Otherwise they keep whatever text
            // was last set, such as the designer's Pending or an Error from a failed click.
            if (_step1Complete)
                this.lblStep1.Text = "Completed";

            if (_step2Complete)
                this.lblStep2.Text = "Completed";

            if (_step3Complete)
                this.lblStep3.Text = "Completed";
                        
        }

        /// <summary>
        /// This is not a pure check. When the local CP is above the CP of the data waiting for
        /// download, it updates the web site record and may post a RESEND request. Because
        /// UpdateButtonStates calls it on load and after every step, simply opening the form can
        /// post a request.
        /// </summary>
        private bool IsSyncPossible(out string reason)
        {
            // Checks run in a fixed order, and the first one that fails supplies the reason: store
            // present, CP against the local parent, data waiting, and then CP against that data.
            if (!_step1Complete)
            {
                reason = "Sync is unavailable. Store is not yet created.";
                return false;
            }
            
            int result;
            // Both values are read fresh from the local database on each call, not from the cached
            // step flags.
            string currentCp = this.GetCurrentCP();
            string parentCP = this.GetParentCPLocal();

            // CP values are compared as case-insensitive text, not as numbers. "9" sorts after
            // "10", so ordering only holds while both sides share the same format. If no parent
            // row exists locally, parentCP is empty, and any non-empty current CP counts as
            // higher.
            result = string.Compare(currentCp, parentCP, true, System.Globalization.CultureInfo.InvariantCulture);

            if (result < 0)
            {
                reason = "The software version is not compatible for data exchange. Please update the software first.";
                return false;
            }

            if (result > 0)
            {
                reason = "The software version is higher than the parent. This is an unrecoverable condition. Please contact support.";
                return false;
            }

            // The store exists at this point, so an empty DataSet comes only from a failed
            // web-connection check, which has already shown its own message. Indexing Tables[0]
            // then throws to the caller.
            DataSet dataToDownload = this.GetDataForDownload();

            if (dataToDownload.Tables[0].Rows.Count == 0)
            {
                reason = "No data has been uploaded for this site. Synchronization can run when some data is available for download.";
                return false;
            }

            // Only the first waiting row is examined. Its CP decides the outcome, and its Status
            // shows whether a RESEND was already posted.
            string dataCp = DBValueToCLRConverter.ToString(dataToDownload.Tables[0].Rows[0]["CP"], "");
            bool isResendRequested = DBValueToCLRConverter.ToInt(dataToDownload.Tables[0].Rows[0]["Status"], 0) == Common.Types.DataSync.DXStatus.RESEND;

            // Worked case: a current CP of "B" against a data CP of "A" compares positive, so the
            // web record is refreshed and a RESEND is considered. "b" against "B" compares equal
            // because case is ignored, so sync is allowed.
            result = string.Compare(currentCp, dataCp, true, System.Globalization.CultureInfo.InvariantCulture);

            if (result < 0)
            {
                reason = "Data to be received belongs to a higher version. Please update the software to download the data.";
                return false;
            }

            if (result > 0)
            {
                // The web record is refreshed before either return below, so the sender learns
                // this store's CP and Version whether or not a new request is posted.
                this.UpdateStoreInfoInWeb();

                // A second request is skipped when the waiting row already carries Status 40.
                if (isResendRequested)
                {
                    reason = "Data to be received belongs to a lower version. A RESEND request has already been sent. Please wait till the data is resend by the sender.";
                    return false;
                }

                // After posting, the method still returns false. The sync stays blocked until the
                // sender resends data under a matching CP.
                this.PostRESENDRequest();
                reason = "Data to be received belongs to a lower version. A RESEND request has just been sent. Please wait till the data is resend by the sender.";
                return false;
            }

            if (result == 0)
            {
                reason = "";
                return true;
            }

            reason = "Unknown";
            return false;
        }

        /// <summary>
        /// Marks the first DataExchange row addressed to this store's CUID as RESEND on the web
        /// database and re-signs it to match. With no local store row, it throws a BLLException
        /// before connecting.
        /// </summary>
        private void PostRESENDRequest()
        {
            string CUID = string.Empty;
            DataSet outputdt = new DataSet();
            DataSet storeInfo = this.GetStoreInfo();

            if (storeInfo.Tables[0].Rows.Count > 0)
                CUID = DBValueToCLRConverter.ToString(storeInfo.Tables[0].Rows[0]["CUID"], "");
            else
                throw new BLLException("Store is not yet created. Cannot post resend request.");

            using (SqlConnection connection = new SqlConnection(AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString))
            {
                connection.Open();

                // Update the status of send ID
                this.AppendStatusText("Obtaining DataExchangeId for data to download...", true);
                // Id is aliased to DataExchangeId. The update below targets the row by that value,
                // and DXSendId feeds the new signature.
                SqlDataAdapter outputDt = new SqlDataAdapter("Select Id as DataExchangeId, DXSendId from DataExchange where ReceiverCUID = @ReceiverCUID", connection);
                outputDt.SelectCommand.Parameters.Add("@ReceiverCUID", SqlDbType.VarChar).Value = CUID;

                outputDt.Fill(outputdt);
                // Only the first DataExchange row for this receiver is used. If there is no row
                // for this receiver, indexing row 0 throws, and the resend is not posted.
                int dataExchangeId = DBValueToCLRConverter.ToInt(outputdt.Tables[0].Rows[0]["DataExchangeId"], 0);
                int dxSendId = DBValueToCLRConverter.ToInt(outputdt.Tables[0].Rows[0]["DXSendId"], 0);

                this.AppendStatusText("DataExchangeId obtained data to download: " + dataExchangeId, true);

                this.AppendStatusText("Posting RESEND request against DataExchangeId = " + dataExchangeId, true);

                // The new signature uses the same scheme, keyed on DXSendId rather than Id: status
                // 40 and DXSendId 123 hash the text "40123". Status and Signature are written in
                // one statement so that they stay consistent. If only Status changed, the row
                // would no longer match any status signature.
                string ds = DBValueToCLRConverter.ToString(40, string.Empty) + DBValueToCLRConverter.ToString(dxSendId, string.Empty);
                // The hash is computed by the server from the parameter text, so the client and
                // server agree on the string being hashed. The existing comment describes that
                // string.
                SqlCommand update = new SqlCommand("UPDATE DataExchange SET Status = 40, signature = (select HASHBYTES('MD5', @Signature))   Where Id = @Id", connection);
                update.Parameters.Add("@Signature", SqlDbType.VarChar).Value = ds;
                update.Parameters.Add("@Id", SqlDbType.Int).Value = dataExchangeId;
                // Thirty seconds is the same as SqlCommand's default command timeout.
                update.CommandTimeout = 30;
                update.ExecuteNonQuery();
                this.AppendStatusText("RESEND request posted.", true);
            }
        }

        /// <summary>
        /// Returns an empty DataSet when there is no store row or the web connection fails
        /// validation. Callers reading Tables[0] must therefore expect no table in those cases.
        /// </summary>
        private DataSet GetDataForDownload()
        {
            // Selects the first DataExchange row addressed to this store that carries a valid
            // status-10 signature, which is what IsSyncPossible treats as data waiting for
            // download.
            string CUID = string.Empty;
            DataSet ds = new DataSet();
            DataSet storeInfo = this.GetStoreInfo();

            if (storeInfo.Tables[0].Rows.Count > 0)
                CUID = DBValueToCLRConverter.ToString(storeInfo.Tables[0].Rows[0]["CUID"], "");
            else
                return ds;

            string message = string.Empty;

            // The failure is shown as a message box here. When reached from Setup_Load, it can
            // appear before the form is first displayed.
            if (!SessionManager.ValidateWebDBConnection(out message))
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                return ds;
            }

            using (SqlConnection connection = new SqlConnection(AppContext.WebConnectionString))
            {
                connection.Open();

                // Only rows whose Signature equals the MD5 of "10" followed by DXSendId qualify,
                // so a row written under any other status is not offered for download. TOP 1 takes
                // whichever qualifying row the server returns first, because there is no ORDER BY.
                var ws = " where ReceiverCUID = @ReceiverCUID" + 
                    " AND Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DXSendId)))) ";

                // The where clause is built by concatenation, but its only variable value,
                // ReceiverCUID, is bound as a parameter.
                SqlDataAdapter da = new SqlDataAdapter("Select TOP 1 * from DataExchange " + ws, connection);
                da.SelectCommand.Parameters.Add("@ReceiverCUID", SqlDbType.VarChar).Value = CUID;
                da.Fill(ds);

                return ds;
            }
        }

        /// <summary>
        /// Get my store information 
        /// </summary>
        private DataSet GetStoreInfo()
        {
            // Fill adds a table shaped by the query's columns even when v_Store has no rows.
            // Callers can therefore index Tables[0] and test Rows.Count.
            DataSet dt = new DataSet();

            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            {
                connection.Open();

                SqlDataAdapter da = new SqlDataAdapter("Select * from v_Store", connection);
                da.Fill(dt);
            }

            return dt;
        }

        /// <summary>
        /// Returns an empty string when the web parent view has no row.
        /// </summary>
        public string GetParentCPWeb()
        {
            string parentCP = string.Empty;
            DataSet ds = new DataSet();

            // Reads from the web database through AppContext.WebConnectionString. GetParentCPLocal
            // reads the copy that Step 1 stored locally instead.
            using (SqlConnection connection = new SqlConnection(AppContext.WebConnectionString))
            {
                connection.Open();

                SqlDataAdapter da = new SqlDataAdapter("Select CP from v_SiteParent", connection);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                    parentCP = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CP"], "");
            }

            return parentCP;

        }

        /// <summary>
        /// Returns an empty string when the local parent table has no row.
        /// </summary>
        public string GetParentCPLocal()
        {
            string parentCP = string.Empty;
            DataSet dt = new DataSet();

            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            {
                connection.Open();

                // v_StoreParent exposes the row InsertParentInfo wrote during Step 1. Before Step
                // 1 it is empty, and the method returns "".
                SqlDataAdapter da = new SqlDataAdapter("Select CP from v_StoreParent", connection);
                da.Fill(dt);

                if (dt.Tables[0].Rows.Count > 0)
                    parentCP = DBValueToCLRConverter.ToString(dt.Tables[0].Rows[0]["CP"], "");
            }

            return parentCP;

        }

        /// <summary>
        /// Blank text is appended as a bare line. Without a timestamp, text is appended as given,
        /// with no line break added.
        /// </summary>
        private void AppendStatusText(string text, bool withTimeStamp, bool logToFile)
        {
            
            // Worked cases: text of two spaces is appended as those spaces plus a newline, with no
            // timestamp. "Done" with a timestamp at indent 1 becomes the formatted time, " > ",
            // four spaces, "Done" and a newline.
            if (text.Trim().Length == 0)
                rtxtStatus.AppendText(text + Environment.NewLine);
            else if (withTimeStamp)
                rtxtStatus.AppendText(this.FormatText(text + Environment.NewLine, this._indentLevel));
            else
                rtxtStatus.AppendText(text);

            // The file receives the raw text, without the timestamp, indent or added newline.
            if (logToFile)
            {
                Logger.LogToFile(text);
            }

            // Focusing the box and moving the caret to the end scrolls the newest line into view.
            rtxtStatus.Focus();
            rtxtStatus.SelectionStart = rtxtStatus.TextLength;
            rtxtStatus.SelectionLength = 0;
            // The steps run on the UI thread, so the repaint is forced here. Without it, the log
            // would only appear after the click handler returns.
            rtxtStatus.Refresh();            
        }
        
        /// <summary>
        /// The two-argument form writes to the log file as well. The broker handlers use the
        /// three-argument form to skip the file.
        /// </summary>
        private void AppendStatusText(string text, bool withTimeStamp)
        {
            this.AppendStatusText(text, withTimeStamp, true);
        }

        /// <summary>
        /// Appends text exactly as given, without the indent, timestamp or file logging of
        /// AppendStatusText, and then scrolls to the end and repaints.
        /// </summary>
        private void AppendFormattedStatusText(string text, bool withTimeStamp)
        {
            rtxtStatus.AppendText(text);
            rtxtStatus.Focus();
            rtxtStatus.SelectionStart = rtxtStatus.TextLength;
            rtxtStatus.SelectionLength = 0;
            rtxtStatus.Refresh();
        }


        /// <summary>
        /// Each indent level adds four spaces, so level 2 gives eight. Zero or negative levels give
        /// no indent. "hh" is a 12-hour clock and carries no AM/PM marker.
        /// </summary>
        private string FormatText(string text, int indentLevel)
        {
            string indent = "";

            if (indentLevel > 0)
            {
                // Worked case: indent level 3 gives twelve spaces in front of the text.
                indent = new String(' ', indentLevel * 4);
            }

            indent = indent + text;

            // The newline carried in text stays at its end, after the indent, so each call
            // produces one complete line.
            return DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss > ") + indent;
        }

        private void ResetLog()
        {
            // Setting 0 rather than -1 places a click handler's first message at level 0. Its
            // later messages sit at level 1 after the handler's own increment, and helper messages
            // sit at level 2.
            this._indentLevel = 0;
            rtxtStatus.Clear();
        }

        /// <summary>
        /// Fills the site key box from the first v_Store row, so a form reopened on an existing
        /// store shows the key it was created with.
        /// </summary>
        private void ShowSitekey()
        {
            try
            {
                this._indentLevel++;

                this.AppendStatusText("Fetching site key ...", true);

                string siteKey;

                DataTable outputDt = new DataTable();
                DataTable dt = new DataTable();
                
                using (SqlConnection connection = new SqlConnection(AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString))
                {
                    connection.Open();

                    string cmd = "SELECT * FROM v_Store";
                    SqlDataAdapter da = new SqlDataAdapter(cmd, connection);
                    da.Fill(dt);

                    // Convert.ToString turns a DBNull SiteKey into an empty string rather than
                    // throwing.
                    siteKey = Convert.ToString(dt.Rows[0]["SiteKey"]);
                }

                this.txtSiteKey.Text = siteKey;

                this.AppendStatusText("Data fetch complete.", true);
            }
            catch (Exception ex)
            {
                // The policy's return value is ignored and nothing is rethrown here, so Setup_Load
                // carries on even when the key cannot be read.
                ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// Reads InstalledCP from the first v_SysInfo row. GetInstalledVersion does the same for
        /// InstalledVersion, and an empty view makes either throw.
        /// </summary>
        private string GetInstalledCP()
        {
            DataSet ds = new DataSet();

            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            {
                connection.Open();

                SqlDataAdapter da = new SqlDataAdapter("Select InstalledCP from v_SysInfo", connection);
                da.Fill(ds);
            }

            return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["InstalledCP"], "");
        }

        /// <summary>
        /// These readers assume v_SysInfo returns a row. An empty view makes indexing row 0 throw.
        /// </summary>
        private string GetCurrentCP()
        {
            DataSet ds = new DataSet();

            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            {
                connection.Open();

                SqlDataAdapter da = new SqlDataAdapter("Select CP from v_SysInfo", connection);
                da.Fill(ds);
            }

            return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CP"], "");
        }

        private string GetInstalledVersion()
        {
            DataSet ds = new DataSet();

            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            {
                connection.Open();

                SqlDataAdapter da = new SqlDataAdapter("Select InstalledVersion from v_SysInfo", connection);
                da.Fill(ds);
            }

            return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["InstalledVersion"], "");
        }

        private string GetCurrentVersion()
        {
            DataSet ds = new DataSet();

            using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
            {
                connection.Open();

                SqlDataAdapter da = new SqlDataAdapter("Select Version from v_SysInfo", connection);
                da.Fill(ds);
            }

            return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Version"], "");
        }

        #endregion

        #region Form Event Handlers


        /// <summary>
        /// Runs once when the form loads. It derives the step states and, for an existing store,
        /// locks the Step 1 inputs and shows the stored site key.
        /// </summary>
        private void Setup_Load(object sender, EventArgs e)
        {
            try 
            {
                // UpdateButtonStates does not touch the site key, file and Locate controls. They
                // are locked only here, when the form opens on a store that already exists.
                this.UpdateButtonStates();

                //If step #1 is already complete disable controls pertaining to this step.
                if (this._step1Complete)
                {
                    this.txtSiteKey.Enabled = false;
                    this.btnAttachWebconfig.Enabled = false;
                    this.txtWebConfigFile.Enabled = false;

                    // This text is not used as a path afterwards. Once _step1Complete is true, the
                    // Test and Show buttons read the application's own configuration file instead
                    // of this box.
                    this.txtWebConfigFile.Text = "Web configuration file is already located.";

                    // The site key is read back from the local store row through the "POSLiteSQL"
                    // connection string. If there is no row, indexing throws, and the error is
                    // handled by the policy below.
                    this.ShowSitekey();
                }
                
            }
            catch (Exception ex)
            {
                // A failure while reading the initial state cannot be recovered inside the form,
                // so the application exits.
                ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                Application.Exit();
            }
        }



        /// <summary>
        /// Subscribed in btnStep3_Click to each new Sync instance, so it fires while Execute runs.
        /// </summary>
        private void _dataSynchronizer_SyncStatusUpdated(object sender, SyncStatusUpdatedEventArgs e)
        {
            // Synchronizer status text is appended as given, without a timestamp or indent, and is
            // not written to the log file.
            this.AppendFormattedStatusText(e.Status, true);
        }


        /// <summary>
        /// Creates the local store. It validates the inputs, saves the web connection, fetches and
        /// checks the site and parent, and writes store, parent and calendar in one transaction.
        /// After that it updates the web record, offers a software update when the parent CP is
        /// higher, and refreshes the states.
        /// </summary>
        private void btnStep1_Click(object sender, EventArgs e)
        {
            try
            {
                // ResetLog sets the indent to 0. With the increment below and the decrement in the
                // finally, the handler leaves the indent back at 0, including on the early
                // validation returns.
                this.ResetLog();

                this.AppendStatusText("Step 1 start...", true);

                this._indentLevel++;
                this.AppendStatusText("Check user inputs...", true);

                //Step #1 - Validations

                if (this.txtSiteKey.Text.Trim().Length == 0)
                {
                    // Validation failures return without throwing. The Step 1 button is disabled
                    // only after all checks pass, so it stays clickable for a retry.
                    WindowsHelper.ShowMessage(string.Format("Please enter the site key."), MessageBoxIcon.Warning);
                    this.AppendStatusText("Site key not entered.", true);
                    return;
                }

                if (this.txtWebConfigFile.Text.Trim().Length == 0)
                {
                    WindowsHelper.ShowMessage(string.Format("Please locate the configuration file."), MessageBoxIcon.Warning);
                    this.AppendStatusText("Configuration file not entered.", true);
                    return;
                }

                if (this.txtLicenseKey.Text.Trim().Length == 0)
                {
                    WindowsHelper.ShowMessage(string.Format("Please enter the license key."), MessageBoxIcon.Warning);
                    this.AppendStatusText("License key not entered.", true);
                    return;
                }

                // The three input checks run in the order site key, file and licence key, and only
                // the first blank field is reported.
                this.AppendStatusText("User inputs validated.", true);

                //Step #2 - Execution
                this.btnStep1.Enabled = false;

                // From here on the Step 1 button is disabled. The error path below does not
                // re-enable it; only a later UpdateButtonStates call does.
                string isConnectionRead;

                this.AppendStatusText("Reading web database connection from file...", true);
                isConnectionRead = ReadWebConnectionFromFile(this.txtWebConfigFile.Text);

                this.AppendStatusText("About to check web database connectivity...", true);
                // Connectivity is tested before the connection is saved. A file with an
                // unreachable connection therefore leaves the application's configuration
                // unchanged.
                if (!IsDBAccessible(isConnectionRead))
                    throw new BLLException(string.Format("The web database cannot be connected. Please check the internet connection."));

                this.AppendStatusText("Web database connection successful.", true);

                this.AppendStatusText("Updating web database connection in local configuration file...", true);
                // This must come before fetching parent data and before CreateStore's safety
                // check, because both of those read the web connection from the current
                // configuration.
                this.UpdateWebDBConnection(isConnectionRead);

                this.AppendStatusText("Getting site information from web database...", true);
                // The site key passed here is the raw box text. The query binds the trimmed text.
                DataTable siteInfoFromWeb = GetSiteInfoFromWeb(this.txtSiteKey.Text);

                // An empty table means v_Site has no row for this key, which is reported as an
                // unpublished key.
                if (siteInfoFromWeb.Rows.Count == 0)
                    throw new BLLException(string.Format("Site key has not been published. Please check the key."));

                // UpdateStoreInfoInWeb writes CP on the site record. A site row that already has a
                // CP has therefore been claimed by a store, and the key is refused.
                if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(siteInfoFromWeb.Rows[0]["CP"], "")))
                    throw new BLLException("This site key is already used. Please check the key.");

                this.AppendStatusText("Site record found in web database.", true);

                this.AppendStatusText("Getting site parent information from web database...", true);
                DataTable siteParentInfoFromWeb = GetSiteParentInfoFromWeb();

                // Failing here throws before the TransactionScope opens, so nothing local has been
                // written yet. The web connection, however, has already been saved.
                if (siteParentInfoFromWeb.Rows.Count == 0)
                    throw new BLLException(string.Format("Site parent info not found."));

                this.AppendStatusText("Site parent info found.", true);

                bool transactionCompleted = false;

                // One currentDate is captured and shared by the store and calendar inserts, so the
                // store's operation date and the calendar's first month agree.
                DateTime currentDate = AppContext.CurrentDate; 

                TimeSpan transactionTimeout = TimeSpan.FromSeconds(300);


                // The timeout defaults to 300 seconds and is replaced only when the configured key
                // exists. 300 is also passed as the fallback if the configured value cannot be
                // converted.
                if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.AppTransactionTimeOut))
                    transactionTimeout = TimeSpan.FromSeconds(
                        DBValueToCLRConverter.ToDouble(AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.AppTransactionTimeOut].Value, 300));


                // Store, parent and calendar inserts run on one connection, opened inside the
                // scope so that it enlists. If any of them throws, Complete is never called, and
                // disposing the scope rolls all three back. A partly created store is therefore
                // never left behind.
                using (TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required, transactionTimeout))
                {
                    SqlConnection conn = new SqlConnection(AppContext.ConnectionString);
                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    // Mono's SqlClient commits or rolls back through the enlisted connection when the
                    // scope ends: the connection is closed once the transaction has completed.
                    Transaction.Current.TransactionCompleted += (s, args) => conn.Close();
                    try
                    {
                        this.AppendStatusText("Starting store record creation...", true);
                        this.CreateStore(siteInfoFromWeb, conn, currentDate);
                        this.AppendStatusText("Store created.", true);

                        this.AppendStatusText("Inserting parent information...", true);
                        this.InsertParentInfo(siteParentInfoFromWeb, conn);
                        this.AppendStatusText("Parent information inserted.", true);

                        this.AppendStatusText("Enter calendar dates...", true);
                        this.InsertCalendarDates(conn, currentDate);
                        this.AppendStatusText("10 years calendar dates inserted.", true);

                        // Complete only marks the scope for commit. The commit happens when the
                        // using block disposes the scope, and transactionCompleted records that
                        // Complete was reached.
                        transaction.Complete();

                        transactionCompleted = true;
                    }
                    finally
                    {
                    }
                }

                // The web update runs only after the local commit and outside the scope, because
                // it uses a different database. A failure here is reported as a warning and does
                // not undo the store that was just created.
                if (transactionCompleted)
                {
                    // This block is reached only when the scope completed. Its own exceptions are
                    // caught and shown as a warning, so the handler continues to the CP check.
                    try
                    {
                        this.AppendStatusText("Updating self CP and Version in web...", true);
                        this.UpdateStoreInfoInWeb();
                        this.AppendStatusText("Self CP and Version updated in web...", true);
                    }
                    catch (Exception ex)
                    {
                        this.AppendStatusText("ERROR: " + ex.Message, true);

                        string warningMessage = "The following error occured while updating the local software and CP version information in web. This is a warning and setup will now proceed." + 
                            " However, you should take a look at the error and correct the reason.\n\n" + ex.Message + "\n\nIMPORTANT: Till this error persists, you might" +
                            " not be able to execute Step 3 or run the software unless the error is resolved Please get in touch with the Administrator regarding the error.";

                        WindowsHelper.ShowMessage(warningMessage, MessageBoxIcon.Warning);
                    }
                }

                // After a successful Step 1, the store's CP is compared with the parent CP just
                // inserted. If the store is lower, the user may start AutoUpdate from the startup
                // folder with argument "D". The application then exits without refreshing the
                // button states.
                try
                {
                    // This check runs whether or not the web update above succeeded. Its own
                    // errors are shown as a warning without stopping setup.
                    string currentCp = this.GetCurrentCP();
                    string parentCP = this.GetParentCPLocal();
                    // Worked case: a store CP of "A" against a parent CP of "B" compares negative,
                    // so the update prompt is shown. Equal or higher store values skip the prompt.
                    int result = string.Compare(currentCp, parentCP, true, System.Globalization.CultureInfo.InvariantCulture);

                    if (result < 0)
                    {
                        string message = string.Format("Store CP: {0}.\nParent CP: {1}.\n\nSoftware needs to be updated. Do you want to update now?",
                                    currentCp, parentCP);

                        // Answering No falls through to UpdateButtonStates. Step 3 then reports
                        // the CP mismatch as its blocking reason.
                        if (WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo)
                               == DialogResult.Yes)
                        {
                            Logger.LogToFile(string.Format("Starting AutoUpdate..."));
                            
                            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("AutoUpdate", "D");
                            psi.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
                            System.Diagnostics.Process.Start(psi);

                            Logger.LogToFile(string.Format("AutoUpdate started, exiting TORDARIX POS..."));

                            Application.Exit();
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.AppendStatusText("ERROR: " + ex.Message, true);

                    string warningMessage = "The following error occured while obtaining software information." +
                        "\n\n This is a warning and setup will now proceed." +
                        " However, you should take a look at the error and correct the reason.\n\n" + 
                        ex.Message + "\n\nIMPORTANT: Till this error persists, you might" +
                        " not be able to execute Step 3 or run the software unless the error is resolved." +
                        "\n\n Please get in touch with the Administrator regarding the error.";

                    WindowsHelper.ShowMessage(warningMessage, MessageBoxIcon.Warning);
                }

                // Refreshing the states marks Step 1 as Completed and re-runs the sync check,
                // which can itself update the web record or post a RESEND.
                this.UpdateButtonStates();
            }
            catch (Exception ex)
            {
                // A failure inside the scope leaves no local store row, because the scope was
                // disposed without Complete. The web connection saved earlier in the handler
                // remains in the configuration.
                this.lblStep1.Text = "Error";
                this.AppendStatusText("ERROR: " + ex.Message, true);

                // The exception policy decides whether the error is rethrown. The bare throw keeps
                // the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// Marks the licence as installed by writing "Y" to the configured licence setting. It is
        /// guarded by the cached Step 1 flag rather than by a fresh query.
        /// </summary>
        private void btnStep2_Click(object sender, EventArgs e)
        {
            try
            {
                
                //Step #1 - Validations
                if (!_step1Complete)
                {
                    WindowsHelper.ShowMessage(@"Please complete Step 1 first.", MessageBoxIcon.Asterisk);
                    return;
                }

                // The button is disabled before the write. On failure it stays disabled until a
                // later UpdateButtonStates call.
                this.btnStep2.Enabled = false;

                this._indentLevel++;

                this.AppendStatusText("Installing license...", true);

                // The setting must already exist in the configuration, or the indexer returns
                // null. Save writes it to disk at once.
                AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.POSSettings.LicenseInstalled].Value = "Y";
                AppContext.CurrentConfiguration.Save();
                this.AppendStatusText("License installed.", true);

                // The state refresh does not consult the saved licence setting, because
                // IsLicenseInstalled returns true regardless.
                this.UpdateButtonStates();
            }
            catch (Exception ex)
            {
                this.lblStep2.Text = "Error";
                this.AppendStatusText("ERROR: " + ex.Message, true);

                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// Runs the first synchronisation with the parent. It requires the cached Step 1 and Step 2
        /// flags, creates a new Sync, runs it, and reads the broker's error flag afterwards.
        /// </summary>
        private void btnStep3_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is cleared before the guard, so errors from a previous run cannot mark
                // this one.
                this._syncError = false;

                //Step #1 - Validations
                if (!_step1Complete || !_step2Complete)
                {
                    WindowsHelper.ShowMessage(@"Please complete Step 1 and Step 2 first.", MessageBoxIcon.Asterisk);
                    return;
                }

                // The button stays disabled after this point unless a clean run refreshes the
                // states.
                this.btnStep3.Enabled = false;

                this._indentLevel++;
                    
                this.AppendStatusText("Creating data synchronizer...", true);
                // An empty list is passed, so no table is named for exclusion from the run.
                List<string> noSyncTables = new List<string>();
                _dataSynchronizer = new Sync(noSyncTables);
                // The handler is attached before Execute, so status text raised during the run
                // reaches the box.
                _dataSynchronizer.SyncStatusUpdated += new EventHandler<SyncStatusUpdatedEventArgs>(_dataSynchronizer_SyncStatusUpdated);

                this.AppendStatusText("Starting synchronization with parent...", true);
                // The handler waits for Execute to return before checking _syncError. Status and
                // log text raised during the run is painted as it arrives through the Refresh
                // calls in the append methods.
                _dataSynchronizer.Execute(null);

                // Only a clean run refreshes the states, which is what marks Step 3 as Completed.
                // A run with errors sets the label to Error instead.
                if (this._syncError)
                {
                    AppendStatusText("Synchronization completed with Errors. Please see log file.", true);
                    this.lblStep3.Text = "Error";
                }

                else
                {
                    this.AppendStatusText("Synchronization complete.", true);
                    this.UpdateButtonStates();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Sync construction or Execute land here, apart from errors
                // reported only through the broker, which set _syncError instead.
                this.lblStep3.Text = "Error";
                this.AppendStatusText("ERROR: " + ex.Message, true);


                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            finally
            {
                this._indentLevel--;
            }
        }

        /// <summary>
        /// Handler to log to file and display 
        /// log from backgroundworker to mainform
        /// </summary>
        private void HandleLog(object sender, GlobalEventArgs e)
        {
            // Broker events pass logToFile as false, so they are only displayed.
            string logText = e.EventData.ToString();
            // The text is appended as given, with no timestamp or indent, because the
            // three-argument call takes the non-timestamp branch.
            AppendStatusText(logText, false,false);
        }

        private void HandleLogerror(object sender, GlobalEventArgs e)
        {
            // The flag is checked by Step 3 after Execute returns. Step 3 resets it before each
            // run, and every reported error also raises a message box.
            _syncError = true;
            // The error text is shown twice: once in the status box, without a newline added, and
            // once in a message box.
            string errorText = e.EventData.ToString();
            AppendStatusText(errorText, false, false);
            WindowsHelper.ShowMessage(errorText, MessageBoxIcon.Error);
        }

        #endregion

        #region Controls - Event Handlers

        /// <summary>
        /// Lets the user pick the configuration file whose "WebDB" entry Step 1 and the connection
        /// buttons read. Only the chosen path is stored here; the file is not opened.
        /// </summary>
        private void btnAttachWebconfig_Click(object sender, EventArgs e)
        {
            string initialPath = AppContext.ApplicationPath;
            OpenFileDialog fo = new OpenFileDialog();
            
            fo.Title = "Locate the Configuration file";

            if (Directory.Exists(initialPath))
                fo.InitialDirectory = initialPath;
            else
                fo.InitialDirectory = AppContext.ApplicationPath;

            // "*.cfg*" matches any extension that starts with cfg.
            fo.Filter = "Configuration files (*.cfg*)|*.cfg*|All files (*.*)|*.*";
            fo.FilterIndex = 0;

            // Cancelling the dialog leaves the path box unchanged.
            if (fo.ShowDialog() == DialogResult.OK)
                txtWebConfigFile.Text = fo.FileName;

        }

        /// <summary>
        /// Tests the web connection without saving anything. The source of the connection string
        /// depends on the cached Step 1 flag.
        /// </summary>
        private void btnTestWebConnection_Click(object sender, EventArgs e)
        {
            try
            {
                this._indentLevel++;
                string connection = "";

                // Before Step 1, the chosen file supplies the connection. A blank box throws a
                // BLLException, which the catch logs and hands to the exception policy.
                if (!this._step1Complete)
                {
                    if (this.txtWebConfigFile.Text.Trim().Length == 0)
                        throw new BLLException(string.Format("Please select the web configuration file first."));
                    connection = this.ReadWebConnectionFromFile(this.txtWebConfigFile.Text);
                }
                else
                {
                    // Once Step 1 is done, the web connection is read back from the application's
                    // own configuration file, where UpdateWebDBConnection stored it under "WebDB".
                    connection = this.ReadWebConnectionFromFile(AppContext.CurrentConfiguration.FilePath);
                }

                // Only reachability is reported. A malformed string makes the SqlConnection
                // constructor inside IsDBAccessible throw into the catch, instead of producing the
                // failure box.
                if (IsDBAccessible(connection))
                    WindowsHelper.ShowMessage(string.Format("Web database connection successful."), MessageBoxIcon.Asterisk);
                else
                    WindowsHelper.ShowMessage(string.Format("The web database cannot be connected. Please check the internet connection."), MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                this.AppendStatusText("ERROR: " + ex.Message, true);
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            finally
            {
                this._indentLevel--;
            }
           
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows the parts of the web connection string in a separate dialog. It reads the string
        /// the same way the Test button does.
        /// </summary>
        private void btnShowConnection_Click(object sender, EventArgs e)
        {
            try
            {
                this._indentLevel++;
                string connection = "";

                if (!this._step1Complete)
                {
                    if (this.txtWebConfigFile.Text.Trim().Length == 0)
                        throw new BLLException(string.Format("Please select the web configuration file first."));
                    connection = this.ReadWebConnectionFromFile(this.txtWebConfigFile.Text);
                }
                else
                {
                    connection = this.ReadWebConnectionFromFile(AppContext.CurrentConfiguration.FilePath);
                }

                // A malformed connection string makes the builder throw. That exception is handled
                // by the catch below like any other error.
                SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder(connection);
                // The dialog text lists the data source, user id, password and database from the
                // parsed string. Any other keywords in the string are not shown.
                string connectionString = "Web database connection information: \n\n" + "Data Source: " + conn.DataSource + "\nUser Id: " + conn.UserID + "\nPassword: " + conn.Password + "\nDatabase: " + conn.InitialCatalog;

                // ShowDialog blocks this form until the WebdbConnection window closes.
                var dlg = new WebdbConnection(connectionString);
                dlg.ShowDialog();
            }
            catch (System.Exception ex)
            {
                this.AppendStatusText("ERROR: " + ex.Message, true);
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            finally
            {
                this._indentLevel--;
            }

        }

        #endregion

        /// <summary>
        /// Designer components are released only on explicit disposal. base.Dispose then raises
        /// Disposed, where Setup_Disposed unregisters the broker handlers while Disposing is still
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label28;
        /// <summary>
        /// Its trimmed text is the key matched against v_Site in Step 1, and ShowSitekey fills it
        /// for an existing store.
        /// </summary>
        private System.Windows.Forms.TextBox txtSiteKey;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// Step 1 requires it to be non-blank before any work starts.
        /// </summary>
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.Label label18;
        private VeldeBexC1Button btnAttachWebconfig;
        /// <summary>
        /// Holds the path whose "WebDB" entry is read before Step 1. Once the store exists,
        /// Setup_Load replaces it with a message.
        /// </summary>
        private System.Windows.Forms.TextBox txtWebConfigFile;
        private System.Windows.Forms.Label label10;
        private VeldeBexC1Button btnTestWebConnection;
        private VeldeBexC1Button btnClose;
        private C1.Win.C1Sizer.C1Sizer c1Sizer1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Read-only with word wrap off. Every status path in the form writes here and then scrolls
        /// it to the end.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtxtStatus;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblStep3;
        private System.Windows.Forms.Label lblStep2;
        private System.Windows.Forms.Label lblStep1;
        private VeldeBexC1Button btnStep3;
        private VeldeBexC1Button btnStep2;
        private VeldeBexC1Button btnStep1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private VeldeBexC1Button btnShowConnection;
        /// <summary>
        /// Shows IsSyncPossible's reason while Step 3 is pending and blocked, and is emptied
        /// otherwise.
        /// </summary>
        private System.Windows.Forms.Label lblSyncWarning;

        /// <summary>
        /// Designer layout. It creates the controls, wires the five button Click handlers and the
        /// form's Load to Setup_Load, and leaves the Disposed wiring to the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Setup));
            System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.txtSiteKey = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btnAttachWebconfig = new VeldeBexC1Button();
            this.txtWebConfigFile = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.btnTestWebConnection = new VeldeBexC1Button();
            this.btnClose = new VeldeBexC1Button();
            this.c1Sizer1 = new C1.Win.C1Sizer.C1Sizer();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rtxtStatus = new System.Windows.Forms.RichTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblStep3 = new System.Windows.Forms.Label();
            this.lblStep2 = new System.Windows.Forms.Label();
            this.lblStep1 = new System.Windows.Forms.Label();
            this.btnStep3 = new VeldeBexC1Button();
            this.btnStep2 = new VeldeBexC1Button();
            this.btnStep1 = new VeldeBexC1Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnShowConnection = new VeldeBexC1Button();
            this.lblSyncWarning = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).BeginInit();
            this.c1Sizer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Location = new System.Drawing.Point(12, 108);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(760, 7);
            this.groupBox5.TabIndex = 89;
            this.groupBox5.TabStop = false;
            // 
            // label23
            // 
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(12, 68);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(754, 43);
            this.label23.TabIndex = 88;
            this.label23.Text = resources.GetString("label23.Text");
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(11, 258);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(184, 20);
            this.label28.TabIndex = 87;
            this.label28.Text = "Perform the steps below:";
            // 
            // txtSiteKey
            // 
            this.txtSiteKey.Location = new System.Drawing.Point(115, 161);
            this.txtSiteKey.Name = "txtSiteKey";
            this.txtSiteKey.Size = new System.Drawing.Size(267, 20);
            this.txtSiteKey.TabIndex = 0;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(21, 164);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(48, 13);
            this.label17.TabIndex = 83;
            this.label17.Text = "Site key:";
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Location = new System.Drawing.Point(115, 221);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(267, 20);
            this.txtLicenseKey.TabIndex = 4;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(21, 225);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(67, 13);
            this.label18.TabIndex = 84;
            this.label18.Text = "License key:";
            // 
            // btnAttachWebconfig
            // 
            this.btnAttachWebconfig.Location = new System.Drawing.Point(388, 189);
            this.btnAttachWebconfig.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnAttachWebconfig.Name = "btnAttachWebconfig";
            this.btnAttachWebconfig.Size = new System.Drawing.Size(60, 23);
            this.btnAttachWebconfig.TabIndex = 1;
            this.btnAttachWebconfig.Text = "Locate...";
            this.btnAttachWebconfig.UseVisualStyleBackColor = true;
            this.btnAttachWebconfig.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Normal;
            this.btnAttachWebconfig.Click += new System.EventHandler(this.btnAttachWebconfig_Click);
            // 
            // txtWebConfigFile
            // 
            this.txtWebConfigFile.Location = new System.Drawing.Point(115, 191);
            this.txtWebConfigFile.Name = "txtWebConfigFile";
            this.txtWebConfigFile.Size = new System.Drawing.Size(267, 20);
            this.txtWebConfigFile.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(21, 194);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 13);
            this.label10.TabIndex = 67;
            this.label10.Text = "Configuration file:";
            // 
            // btnTestWebConnection
            // 
            this.btnTestWebConnection.Location = new System.Drawing.Point(569, 189);
            this.btnTestWebConnection.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnTestWebConnection.Name = "btnTestWebConnection";
            this.btnTestWebConnection.Size = new System.Drawing.Size(109, 23);
            this.btnTestWebConnection.TabIndex = 3;
            this.btnTestWebConnection.Text = "&Test Connection";
            this.btnTestWebConnection.UseVisualStyleBackColor = true;
            this.btnTestWebConnection.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Normal;
            this.btnTestWebConnection.Click += new System.EventHandler(this.btnTestWebConnection_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(672, 623);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Normal;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // c1Sizer1
            // 
            this.c1Sizer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1Sizer1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.c1Sizer1.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
            this.c1Sizer1.Controls.Add(this.label3);
            this.c1Sizer1.Controls.Add(this.label2);
            this.c1Sizer1.Controls.Add(this.label1);
            this.c1Sizer1.Gradient.BackColor2 = System.Drawing.Color.LightCyan;
            blend1.Factors = new float[] {
        0F,
        1F};
            blend1.Positions = new float[] {
        0F,
        1F};
            this.c1Sizer1.Gradient.Blend = blend1;
            this.c1Sizer1.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.c1Sizer1.GridDefinition = "83.3333333333333:False:False;\t98.9473684210526:False:False;";
            this.c1Sizer1.Location = new System.Drawing.Point(12, 12);
            this.c1Sizer1.Name = "c1Sizer1";
            this.c1Sizer1.Size = new System.Drawing.Size(760, 48);
            this.c1Sizer1.TabIndex = 66;
            this.c1Sizer1.Text = "c1Sizer1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(243, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(498, 25);
            this.label3.TabIndex = 2;
            this.label3.Text = "You are just 3 steps away from starting operations.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(211, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 25);
            this.label2.TabIndex = 1;
            this.label2.Text = "™";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(211, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "TORDARIX POS 1-2-3";
            // 
            // rtxtStatus
            // 
            this.rtxtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtxtStatus.BackColor = System.Drawing.SystemColors.Window;
            this.rtxtStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtxtStatus.Location = new System.Drawing.Point(15, 448);
            this.rtxtStatus.Name = "rtxtStatus";
            this.rtxtStatus.ReadOnly = true;
            this.rtxtStatus.Size = new System.Drawing.Size(757, 162);
            this.rtxtStatus.TabIndex = 109;
            this.rtxtStatus.Text = "";
            this.rtxtStatus.WordWrap = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(21, 379);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 13);
            this.label6.TabIndex = 108;
            this.label6.Text = "Step 3.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(21, 340);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 107;
            this.label5.Text = "Step 2.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 301);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 106;
            this.label4.Text = "Step 1.";
            // 
            // lblStep3
            // 
            this.lblStep3.AutoSize = true;
            this.lblStep3.Location = new System.Drawing.Point(312, 379);
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new System.Drawing.Size(46, 13);
            this.lblStep3.TabIndex = 105;
            this.lblStep3.Text = "Pending";
            // 
            // lblStep2
            // 
            this.lblStep2.AutoSize = true;
            this.lblStep2.Location = new System.Drawing.Point(312, 340);
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size(46, 13);
            this.lblStep2.TabIndex = 104;
            this.lblStep2.Text = "Pending";
            // 
            // lblStep1
            // 
            this.lblStep1.AutoSize = true;
            this.lblStep1.Location = new System.Drawing.Point(312, 301);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(46, 13);
            this.lblStep1.TabIndex = 103;
            this.lblStep1.Text = "Pending";
            // 
            // btnStep3
            // 
            this.btnStep3.Location = new System.Drawing.Point(115, 370);
            this.btnStep3.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnStep3.Name = "btnStep3";
            this.btnStep3.Size = new System.Drawing.Size(191, 30);
            this.btnStep3.TabIndex = 7;
            this.btnStep3.Text = "S&ynchronize";
            this.btnStep3.UseVisualStyleBackColor = true;
            this.btnStep3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Normal;
            this.btnStep3.Click += new System.EventHandler(this.btnStep3_Click);
            // 
            // btnStep2
            // 
            this.btnStep2.Location = new System.Drawing.Point(115, 331);
            this.btnStep2.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnStep2.Name = "btnStep2";
            this.btnStep2.Size = new System.Drawing.Size(191, 30);
            this.btnStep2.TabIndex = 6;
            this.btnStep2.Text = "&Activate License";
            this.btnStep2.UseVisualStyleBackColor = true;
            this.btnStep2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Normal;
            this.btnStep2.Click += new System.EventHandler(this.btnStep2_Click);
            // 
            // btnStep1
            // 
            this.btnStep1.Location = new System.Drawing.Point(115, 292);
            this.btnStep1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnStep1.Name = "btnStep1";
            this.btnStep1.Size = new System.Drawing.Size(191, 30);
            this.btnStep1.TabIndex = 5;
            this.btnStep1.Text = "Create Store &Record";
            this.btnStep1.UseVisualStyleBackColor = true;
            this.btnStep1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Normal;
            this.btnStep1.Click += new System.EventHandler(this.btnStep1_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(11, 129);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(229, 20);
            this.label7.TabIndex = 111;
            this.label7.Text = "Fill up the following information:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 432);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 13);
            this.label8.TabIndex = 112;
            this.label8.Text = "Status:";
            // 
            // btnShowConnection
            // 
            this.btnShowConnection.Location = new System.Drawing.Point(454, 189);
            this.btnShowConnection.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnShowConnection.Name = "btnShowConnection";
            this.btnShowConnection.Size = new System.Drawing.Size(109, 23);
            this.btnShowConnection.TabIndex = 2;
            this.btnShowConnection.Text = "&Show Connection";
            this.btnShowConnection.UseVisualStyleBackColor = true;
            this.btnShowConnection.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Normal;
            this.btnShowConnection.Click += new System.EventHandler(this.btnShowConnection_Click);
            // 
            // lblSyncWarning
            // 
            this.lblSyncWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSyncWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblSyncWarning.Location = new System.Drawing.Point(112, 410);
            this.lblSyncWarning.Name = "lblSyncWarning";
            this.lblSyncWarning.Size = new System.Drawing.Size(654, 35);
            this.lblSyncWarning.TabIndex = 113;
            this.lblSyncWarning.Text = "Sync Warning";
            // 
            // Setup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 662);
            this.Controls.Add(this.lblSyncWarning);
            this.Controls.Add(this.btnShowConnection);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.rtxtStatus);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblStep3);
            this.Controls.Add(this.lblStep2);
            this.Controls.Add(this.lblStep1);
            this.Controls.Add(this.btnStep3);
            this.Controls.Add(this.btnStep2);
            this.Controls.Add(this.btnStep1);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.c1Sizer1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.txtSiteKey);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtWebConfigFile);
            this.Controls.Add(this.btnAttachWebconfig);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.txtLicenseKey);
            this.Controls.Add(this.btnTestWebConnection);
            this.Name = "Setup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TORDARIX POS Application Setup";
            this.Load += new System.EventHandler(this.Setup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).EndInit();
            this.c1Sizer1.ResumeLayout(false);
            this.c1Sizer1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
