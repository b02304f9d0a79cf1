/*
 * Lets a user point the application at a SQL Server database, test that connection, save it, or
 * attach a fresh NPOS database from a template data file. Load opens the mapped config file into
 * the config field and fills the host, user, password and database fields, either from the stored
 * POSLiteSQL string or from defaults. An empty stored string switches the form into create mode.
 * Test and OK both go through UpdateLocalDBSQLConnection, which validates the fields, opens a
 * throwaway connection and, for OK only, writes the config back. The Utilities tab installs or
 * removes Windows services, reads the System event log and runs maintenance against
 * AppContext.ConnectionString, which is separate from what is typed on the first tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;
using System.Threading;
using System.Windows.Forms;
using DatabaseLocator;
using DevExpress.XtraSplashScreen;
using VeldeBex.ScriptDb;
using VeldeBex.Windows.Forms;
using Microsoft.Win32;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Diagnostics.Eventing.Reader;
using System.Security.Principal;
using Configuration = System.Configuration.Configuration;

namespace VeldeBex
{
    /// <summary>
    /// Configuration form for the local POS database. It reads and writes the POSLiteSQL connection
    /// in VeldeBex.Config and creates the NPOS database from a template MDF. A second tab hosts the
    /// service and maintenance utilities.
    /// </summary>
    public class DBLocator : Form
    {
        /// <summary>
        /// Assigned in Load only when the config file exists, and read back by
        /// UpdateLocalDBSQLConnection when it saves. Without the file, Load disables OK, so the
        /// save path cannot be reached from that button.
        /// </summary>
        private Configuration config;
        private Configuration configWebCFG;
        /// <summary>
        /// Set once in Load from the DatabaseType app setting. Only the SQL Server value leads Load
        /// to read the POSLiteSQL entry into the fields.
        /// </summary>
        private DBTypes _dbType;
        private string _sqlHost, _sqlPort, _sqlProtocol, _sqlUser, _sqlPassword, _sqlDatabase;
        private string _sqlConnectionTemplate;
        /// <summary>
        /// Holds the last connection string read, either from the POSLiteSQL entry in Load or from
        /// the clipboard in paste. It is parsed into the fields straight after it is set.
        /// </summary>
        private string _sqlConnection; 
      
        /// <summary>
        /// True while the create option is checked. Both radio handlers set it and
        /// SetSQLControlAvailability reads it.
        /// </summary>
        private bool _creatingNewDatabase;
        /// <summary>
        /// Together with _isServerMachine this caches IsServerMachine: this flag records that the
        /// service scan has run, and the other field holds its answer.
        /// </summary>
        private bool _serverMachineResolutionDone;
        private bool _isServerMachine;

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private OpenFileDialog openFileDialog1;
        private LinkLabel lnkCreateSQLDatabase;
        private RadioButton rbtnCreateNew;
        private RadioButton rbtnConnectExisting;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.SimpleButton btnTestSQL;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtSQLPort;
        private DevExpress.XtraEditors.ButtonEdit txtMDFFileLocation;
        private DevExpress.XtraEditors.TextEdit txtSQLInstance;
        private DevExpress.XtraEditors.TextEdit txtSQLPassword;
        private DevExpress.XtraEditors.TextEdit txtSQLUser;
        private DevExpress.XtraEditors.TextEdit txtSQLHost;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.SimpleButton btnInstallSyncService;
        private DevExpress.XtraEditors.SimpleButton btnConnectedUsers;
        private DevExpress.XtraEditors.SimpleButton btnRebuildIndexes;
        private DevExpress.XtraEditors.SimpleButton btnUninstallSyncService;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.SimpleButton btnIllegalShutdownDetector;
        private DevExpress.XtraEditors.SimpleButton simpleButton6;
        private DevExpress.XtraEditors.SimpleButton btnClearObsoleteAppServers;
        private DevExpress.XtraEditors.LabelControl lblActionStatus;
        private DevExpress.XtraEditors.SimpleButton btnCopyConnection;
        private DevExpress.XtraEditors.SimpleButton btnPasteConnection;
        private DevExpress.XtraEditors.SimpleButton btnGetDbSchema;
        private FolderBrowserDialog folderBrowserDialog1;
        private DevExpress.XtraEditors.SimpleButton btnUninstallLICSService;
        private DevExpress.XtraEditors.SimpleButton btnInstallLICSService;
        private DevExpress.XtraEditors.SimpleButton btnStartupShutdown;
        private DevExpress.XtraEditors.SimpleButton btnSpUpdateStatistics;
        private System.ComponentModel.IContainer components = null;

        private enum DBTypes
        {
            SQLServer,
            Oracle
        }

        /// <summary>
        /// InitializeComponent sets rbtnConnectExisting.Checked before it attaches that button's
        /// CheckedChanged handler, so no handler runs during construction. The
        /// SetSQLControlAvailability call at the end is what first applies the connect-mode
        /// enabling.
        /// </summary>
        public DBLocator()
        {
            InitializeComponent();
            _sqlConnectionTemplate = "ProviderName=System.Data.SqlClient;Data Source=#HOST#;Initial Catalog=#DATABASE#;User ID=#USER#;Password=#PASSWORD#;";
            // _creatingNewDatabase starts false, matching rbtnConnectExisting being checked in the
            // designer, so the form opens in connect mode.
            SetSQLControlAvailability();
        }

        /// <summary>
        /// Runs the same validation and connection check as OK, but with testOnly set, so nothing
        /// is written. The config field is never touched on this path, so the test still works when
        /// Load found no config file.
        /// </summary>
        private void cmdTestSQL_Click(object sender, EventArgs e)
        {
            string reasonIfUpdateUnSuccessful=string.Empty;
            try
            {
                // A validation message or a connection failure arrives here as an exception. The
                // out value is not read by this handler.
                UpdateLocalDBSQLConnection(txtSQLHost.Text, txtSQLUser.Text, txtSQLPassword.Text, txtSQLInstance.Text,true, out reasonIfUpdateUnSuccessful);
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Local database connection successful.", MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // The database field text goes into the message even when the failure is a missing
                // host or user, e.g. "Local Database NPOS connection failed." followed by "Host
                // name not supplied...".
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Local Database " + txtSQLInstance.Text + " connection failed.\n" + ex.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validates, tests and saves through UpdateLocalDBSQLConnection with testOnly false.
        /// Whether the form closes is decided by the out value in the finally block.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            string reasonIfUpdateUnSuccessful=string.Empty;
            string strErr = string.Empty;
            try
            {

                try
                {
                    // Out is passed by reference, so a validation message assigned before the
                    // throw is already in the local variable. An Open failure throws before any
                    // assignment and leaves the variable empty, so the catch below sets it in both
                    // cases.
                    UpdateLocalDBSQLConnection(txtSQLHost.Text, txtSQLUser.Text, txtSQLPassword.Text, txtSQLInstance.Text,false, out reasonIfUpdateUnSuccessful);
                }
                catch (Exception ex)
                {
                    strErr = "Local Database " + txtSQLInstance.Text + " connection failed.\n" + ex.Message+"\n\n";
                    reasonIfUpdateUnSuccessful = strErr ;
                }
            }
            finally
            {
                // Runs after the catch, so a failed validation or connection keeps the form open
                // and shows the reason. The form closes only after the configuration has been
                // saved.
                if (string.IsNullOrEmpty(reasonIfUpdateUnSuccessful) == true)
                    Close();
                else
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(reasonIfUpdateUnSuccessful, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The file name is relative, so both File.Exists and the mapped configuration resolve it
        /// against the current working directory, not the folder the executable sits in.
        /// </summary>
        private void DatabaseLocator_Load(object sender, EventArgs e)
        {
            if (File.Exists("VeldeBex.config") == false)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("VeldeBex Configuration file does not exist, configuration cannot be saved.", MessageBoxIcon.Error);
                // Only OK is disabled. Test Connection stays usable because its path never reads
                // or writes config.
                btnOK.Enabled = false;
                return;
            }

            // A mapped exe configuration opens the named file instead of the config tied to this
            // executable, and config.Save later writes back to that same file.
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();

            fileMap.ExeConfigFilename = "VeldeBex.config";
            
            // ConfigurationUserLevel.None reads the file itself with no per-user layer, so the
            // values shown and the values saved come from one file.
            config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            // Compared in upper case, so oracle in any casing selects Oracle.
            if (config.AppSettings.Settings["DatabaseType"].Value.ToUpper() == "ORACLE")
                _dbType = DBTypes.Oracle;
            else
                _dbType = DBTypes.SQLServer;

            // Only the SQL Server settings are loaded. With Oracle the fields keep their designer
            // values.
            if (_dbType == DBTypes.SQLServer)
            {
                // A missing key and an empty value are handled differently: a missing key ends the
                // process, while an empty value means first-time setup.
                if (config.ConnectionStrings.ConnectionStrings["POSLiteSQL"] == null)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("VeldeBex Configuration file does not contain local database configuration key 'POSLiteSQL'", MessageBoxIcon.Error);
                    // Exits the whole process, not just this form, because there is no key to save
                    // the connection into.
                    Environment.Exit(0);
                    return;
                }

                // Only Data Source, User ID, Password and Initial Catalog are taken from this
                // string. A later save builds the string afresh from the fields, so any other
                // keyword stored here is dropped on the next OK.
                _sqlConnection = config.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString;
               
                // An empty string means no database is configured yet. The fields get defaults and
                // the form switches to create mode.
                if (_sqlConnection.Length > 0)
                {
                    // DataSource comes back exactly as stored, so a host with an instance name,
                    // e.g. PC1\SQLEXPRESS, fills the host field whole.
                    SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(_sqlConnection);
                    txtSQLHost.Text = sqlConnectionStringBuilder.DataSource;
                    txtSQLUser.Text = sqlConnectionStringBuilder.UserID;
                    txtSQLPassword.Text = sqlConnectionStringBuilder.Password;
                    txtSQLInstance.Text = sqlConnectionStringBuilder.InitialCatalog;
                }
                else
                {
                    // On an application server the default host is the SQL Express instance on
                    // this machine. Elsewhere the host is left for the user to fill in.
                    if (IsServerMachine())
                        txtSQLHost.Text = Environment.MachineName + "\\SQLEXPRESS";
                    else
                        txtSQLHost.Text = "";

                    // The create path always attaches the database as NPOS, so the database field
                    // is prefilled with that name for first-time setup.
                    txtSQLInstance.Text = "NPOS";
                    txtSQLUser.Text = "sa";
                    txtSQLPassword.Text = "YOUR_SA_PASSWORD";
                    txtSQLPort.Text = "1433";
                    // PerformClick checks the create option and fires its CheckedChanged, which
                    // moves the form into create mode.
                    rbtnCreateNew.PerformClick();
                }
            }

            // Focus lands on the host field, and its Enter handler selects the text so a default
            // can be typed over at once.
            txtSQLHost.Focus();
       }
        
        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks host, user, password and database in that order and stops at the first empty one.
        /// It throws, and the same message goes into reasonIfUpdateUnSuccessful. If testOnly is
        /// false and the connection opens, the settings are saved to VeldeBex.Config. The out value
        /// is empty only on success.
        /// </summary>
        private  void UpdateLocalDBSQLConnection(string server, string userName, string password, string database,bool testOnly, out string reasonIfUpdateUnSuccessful)
        {
            string connectionString;

            // A fresh builder holds only the four supplied values. The builder quotes any value
            // that contains a semicolon, so a password such as a;b stays one value and cannot add
            // an extra keyword.
            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();

            // Each check assigns the out value before it throws, so a caller that catches still
            // finds the message in its own variable.
            if (string.IsNullOrEmpty(server) == true)
            {
                reasonIfUpdateUnSuccessful = "Host name not supplied. Please supply the host name";
                throw new Exception(reasonIfUpdateUnSuccessful);
            }

            if (string.IsNullOrEmpty(userName) == true)
            {
                reasonIfUpdateUnSuccessful = "Username not supplied. Please supply the Username";
                throw new Exception(reasonIfUpdateUnSuccessful);
            }
            if (string.IsNullOrEmpty(password) == true)
            {
                reasonIfUpdateUnSuccessful = "Password not supplied. Please supply the Password";
                throw new Exception(reasonIfUpdateUnSuccessful);
            }
            if (string.IsNullOrEmpty(database) == true)
            {
                reasonIfUpdateUnSuccessful = "Database name not supplied. Please supply the Database name";
                throw new Exception(reasonIfUpdateUnSuccessful);
            }
            sqlConnectionStringBuilder.DataSource = server;
            sqlConnectionStringBuilder.UserID = userName;
            sqlConnectionStringBuilder.Password = password;
            sqlConnectionStringBuilder.InitialCatalog = database;
            connectionString = sqlConnectionStringBuilder.ConnectionString;

            // The connection is opened only to prove the settings work. It is closed and disposed
            // before anything is saved, and an open failure propagates to the caller.
            SqlConnection myconnection = new SqlConnection(connectionString);
            try
            {
                // No Connect Timeout is set, so the builder default of 15 seconds applies. An
                // unreachable host therefore blocks the UI thread for that long before the
                // exception arrives.
                myconnection.Open();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (myconnection.State == ConnectionState.Open)
                    myconnection.Close();

                myconnection.Dispose();
            }

            if (testOnly == false)
            {
                // Load treats any DatabaseType other than ORACLE as SQL Server, so writing SQL
                // keeps the next start on the SQL Server path.
                config.AppSettings.Settings["DatabaseType"].Value = "SQL";
                
                // The stored string comes from the builder and holds only host, user, password and
                // catalog, so the Port field never reaches the file.
                config.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString = connectionString;
                // The provider is stored on the config entry itself, because the string produced
                // by the builder carries no provider keyword.
                config.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ProviderName =  "System.Data.SqlClient";
                // Save writes every change made to config back to the mapped file. An exception
                // from Save propagates like an open failure, and OK then keeps the form open and
                // shows it.
                config.Save();
            }
            // Reached after a passed test whether or not anything was saved, so an empty string
            // means success for both callers.
            reasonIfUpdateUnSuccessful = "";
        }

        /// <summary>
        /// Fires both when this option becomes checked and when the other option unchecks it. It
        /// reads rbtnCreateNew instead of its own state, so both handlers compute the same flag
        /// whichever one fires first.
        /// </summary>
        private void rbtnConnectExisting_CheckedChanged(object sender, EventArgs e)
        {
            _creatingNewDatabase = rbtnCreateNew.Checked;
            SetSQLControlAvailability();
        }

        /// <summary>
        /// Also fires during Load when PerformClick checks this option. On a server machine the
        /// availability refresh therefore runs twice, once here and once from the other handler.
        /// </summary>
        private void rbtnCreateNew_CheckedChanged(object sender, EventArgs e)
        {
            _creatingNewDatabase = rbtnCreateNew.Checked;
            // Both radio buttons sit on the same tab page, so checking one unchecks the other and
            // also fires rbtnConnectExisting_CheckedChanged. That handler refreshes control
            // availability on every machine.
            if (IsServerMachine()) SetSQLControlAvailability();
        }

        /// <summary>
        /// Create mode enables the template picker and the Create link, and disables the name field
        /// and Test Connection, because the created database is always named NPOS.
        /// </summary>
        private void SetSQLControlAvailability()
        {
            if (_creatingNewDatabase)
            {
                txtMDFFileLocation.Enabled = true;
                lnkCreateSQLDatabase.Enabled = true;
                txtSQLInstance.Enabled = false;
                btnTestSQL.Enabled = false;
            }
            else
            {
                txtMDFFileLocation.Enabled = false;
                lnkCreateSQLDatabase.Enabled = false;
                txtSQLInstance.Enabled = true;
                btnTestSQL.Enabled = true;
            }
        }

        
        /// <summary>
        /// Opens the template picker in the DataTemplate folder under AppContext.ApplicationPath.
        /// The chosen path goes into the template field, which the Create link reads.
        /// </summary>
        private void btnLocateMDF_Click(object sender, EventArgs e)
        {
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.InitialDirectory = System.IO.Path.Combine(AppContext.ApplicationPath,"DataTemplate");
            // FileName is cleared first, so after a cancelled dialog it is still empty and the
            // field keeps its previous text.
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "MDF files (*.mdf)|*.mdf|All files (*.*)|*.*";
            // The dialog result is not inspected. The FileName test below is what tells a pick
            // from a cancel.
            openFileDialog1.ShowDialog();
            if (string.IsNullOrEmpty(openFileDialog1.FileName) == false)
                txtMDFFileLocation.Text = openFileDialog1.FileName;
        }

        /// <summary>
        /// The checks run in this order: administrator rights, template path entered, template file
        /// present, then the server work in CreateSQLDatabase. Any failure shows a message and
        /// returns without touching the server.
        /// </summary>
        private void lnkCreateSQLDatabase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            // This is the same role test as IsAdminUser, written inline.
            bool isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);

            string message = "";

            // Creation is refused unless the tool runs as Administrator. This check comes before
            // the template path is validated.
            if (!isAdmin)
            {
                message = "You are not currently logged on with Administrator privileges. If you have Administrator privileges in this system then please right click the 'Database Locator' utility and select 'Run As Administrator', otherwise please contact thesystem administrator to run this utility as Administrator and then create the database.";
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(txtMDFFileLocation.Text) == true)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Template MDF file location is not selected.", MessageBoxIcon.Warning);
                return;
            }
            // The path is checked on this machine. CreateSQLDatabase then copies the file under
            // the application folder and attaches that copy, not this path.
            if (!File.Exists(txtMDFFileLocation.Text))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Specified template MDF file does not exist.", MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // Host, user and password come from the first tab as typed. The database field is
                // not passed, because the attached name is fixed.
                CreateSQLDatabase(txtSQLHost.Text, txtSQLUser.Text, txtSQLPassword.Text, txtMDFFileLocation.Text);

                message = "NPOS database created successfully.\n\n";
                message += "If you would like to connect to this database now, click 'Yes'. To configure your connection manually, click 'No'";

                // Choosing No leaves the form in create mode with the fields unchanged, and
                // nothing is saved to the config file.
                if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Information, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    txtSQLInstance.Text = "NPOS";
                    // Switching to connect mode re-enables the name field and Test Connection, so
                    // the new database can be tested and then saved with OK.
                    rbtnConnectExisting.Checked = true;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = ex.Message;

                // The base exception is appended only when its message differs, so a wrapped
                // server error is shown beside the outer message.
                if (string.Compare(ex.Message, ex.GetBaseException().Message) != 0)
                    exceptionMessage += "\n" + ex.GetBaseException().Message;

                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Database creation failed.\n\n" + exceptionMessage, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the credentials, copies the template to Data\NPOS.mdf beside the application,
        /// refuses to go on if NPOS already exists, and attaches the copy through SMO. Any failure
        /// propagates to the link handler, which shows it.
        /// </summary>
        private void CreateSQLDatabase(string server, string userName, string password, string MDFFilePath)
        {
            string connectionString;

            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
            sqlConnectionStringBuilder.DataSource = server;
            sqlConnectionStringBuilder.UserID = userName;
            sqlConnectionStringBuilder.Password = password;
            
            connectionString = sqlConnectionStringBuilder.ConnectionString;

            // No Initial Catalog is set, so this only checks that the server accepts the
            // credentials before any file is copied.
            SqlConnection myconnection = new SqlConnection(connectionString);
            try
            {
                myconnection.Open();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (myconnection.State == ConnectionState.Open)
                    myconnection.Close();

                myconnection.Dispose();
            }

            string template_data_dir = Path.Combine(AppContext.ApplicationPath,"Data");
            // The Data folder beside the application receives the copy that gets attached.
            if(!Directory.Exists(template_data_dir))
                Directory.CreateDirectory(template_data_dir);

            // For example, with the application in C:\App the copy target is C:\App\Data\NPOS.mdf.
            string fileToAttach = Path.Combine(template_data_dir,"NPOS.mdf");
            // Compared case-insensitively because Windows paths are. When the chosen template
            // already is Data\NPOS.mdf the copy is skipped, because a file cannot be copied onto
            // itself. Otherwise any existing NPOS.mdf is overwritten.
            if (fileToAttach.ToUpper() != MDFFilePath.ToUpper())
                File.Copy(MDFFilePath, fileToAttach, true);

            // This ServerConnection constructor uses SQL authentication with the same login and
            // password that the plain connection above just accepted.
            ServerConnection svrConnection = new ServerConnection(server, userName, password);
            Server smoServer = new Server(svrConnection);

            // Databases.Contains matches by name on that server, so an NPOS database attached from
            // any other file also blocks creation.
            if(smoServer.Databases.Contains("NPOS"))
                throw new Exception("A database with the name NPOS already exists on the server. Cannot create new database.");
            
            // RebuildLog attaches the data file alone and lets SQL Server create a new log, so no
            // log file is needed beside the template. The path is opened by the SQL Server
            // instance, so it must be reachable from the server named in the host field.
            smoServer.AttachDatabase("NPOS", new System.Collections.Specialized.StringCollection() { fileToAttach }, AttachOptions.RebuildLog);
        }

        /// <summary>
        /// Selecting the text on entry lets a prefilled host be replaced in one go.
        /// </summary>
        private void txtSQLHost_Enter(object sender, EventArgs e)
        {
            txtSQLHost.SelectAll();
        }

        /// <summary>
        /// A machine counts as an application server exactly when the TORDARIXPOSScheduler service
        /// is installed.
        /// </summary>
        private bool IsServerMachine()
        {
            // Resolved once per form and then cached. Installing or removing the scheduler service
            // during this session does not change the answer.
            if (!_serverMachineResolutionDone)
            {
                // ServiceController here is the alias for ServiceControlManager.ServiceController
                // from the using list, not the System.ServiceProcess type.
                string serviceName = "TORDARIXPOSScheduler";
                bool serviceInstalled = false;
                ServiceController[] services = ServiceController.GetServices();

                // Every installed service is checked, and == compares names case-sensitively, so
                // the name must match the installed spelling exactly.
                foreach (ServiceController sc in services)
                    if (sc.ServiceName == serviceName)
                        serviceInstalled = true;

                _isServerMachine = serviceInstalled;
                _serverMachineResolutionDone = true;
            }

            return _isServerMachine;
        }

        private void btnLocateMDF_Click(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.InitialDirectory = System.IO.Path.Combine(AppContext.ApplicationPath,"DataTemplate");
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "MDF files (*.mdf)|*.mdf|All files (*.*)|*.*";
            openFileDialog1.ShowDialog();
            if (string.IsNullOrEmpty(openFileDialog1.FileName) == false)
                txtMDFFileLocation.Text = openFileDialog1.FileName;
        }

        private void txtMDFFileLocation_EditValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Gates run in order: already installed, user confirms, administrator check, then install.
        /// Each gate shows its own message and returns. The cached IsServerMachine answer for this
        /// form is not refreshed afterwards.
        /// </summary>
        private void btnInstallSyncService_Click(object sender, EventArgs e)
        {
            try
            {
                // A second install is refused. This check runs before the confirmation and the
                // administrator test.
                if (ServiceInstaller.ServiceIsInstalled("TORDARIXPOSScheduler"))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Data Sync service is already installed in this machine.", 
                        MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    return;
                }

                string message = "This option will install the Data Sync service in this machine and promote this machine to the TORDARIX POS Application Server role.\n\nAre you sure you want to proceed?";

                if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Question,  MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                // Administrator rights are checked only after the user confirms.
                if (!IsAdminUser())
                {
                    ShowAdminRightMissingMessage();
                    return;
                }

                // The service executable is expected in AppContext.ApplicationPath, the same
                // folder that holds the Data and DataTemplate folders.
                string exePath = Path.Combine(AppContext.ApplicationPath, "VeldeBex.Scheduler.exe");
                 
                ServiceInstaller.Install("TORDARIXPOSScheduler", "TORDARIX POS Scheduler", exePath, false);

                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Data Sync service installed successfully.",
                        MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
            catch(Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("An error occured.\n\n" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Tests the current process token for the built-in Administrators role. Under UAC without
        /// elevation this is false even for an administrator account, which is why the messages ask
        /// for Run As Administrator.
        /// </summary>
        private bool IsAdminUser()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        
        private void ShowAdminRightMissingMessage()
        {
            string message = "You are not currently logged on with Administrator privileges. If you have Administrator privileges in this system then please right click the 'Database Locator' utility and select 'Run As Administrator'.\nOtherwise please contact the system administrator to run this utility as Administrator.";
            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Uses the same gate order as the install. After removing the service it also clears the
        /// server flag for this machine in the database.
        /// </summary>
        private void btnUninstallSyncService_Click(object sender, EventArgs e)
        {
            try
            {
                if (ServiceInstaller.ServiceIsInstalled("TORDARIXPOSScheduler")==false)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Data Sync service is not installed in this machine.",
                        MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    return;
                }

                string message = "This option will uninstall the Data Sync service from this machine and "+
                    "demote this machine from the TORDARIX POS Application Server role.\n\nAre you sure you want to proceed?";

                if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                if (!IsAdminUser())
                {
                    ShowAdminRightMissingMessage();
                    return;
                }

                // The service is removed before the Terminal row is updated. If the update fails,
                // the error is shown but the service stays uninstalled.
                ServiceInstaller.Uninstall("TORDARIXPOSScheduler");

                // mark this machine in db as 'not a POS app server'
                string machineName = Environment.MachineName;

                // Uses AppContext.ConnectionString, not the values currently typed on this form.
                using (SqlConnection con = new SqlConnection(AppContext.ConnectionString))
                {
                    con.Open();
                    // The machine name is sent as a parameter value, so the name is matched as
                    // data and never becomes part of the SQL text.
                    SqlCommand comm = new SqlCommand("UPDATE Terminal SET IsServer = 0 WHERE Name = @Name", con);
                    comm.Parameters.AddWithValue("@Name", machineName);
                    // If no Terminal row carries this name, zero rows are affected and no error is
                    // raised.
                    comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("An error occured.\n\n" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Loads Critical, Error and Warning events from the System log into a typed table and
        /// shows them in EventViewer as a modal dialog.
        /// </summary>
        private void btnIllegalShutdownDetector_Click(object sender, EventArgs e)
        {
            string logName = "System";
            // Levels 1, 2 and 3 are Critical, Error and Warning in the Windows event schema, so
            // informational and verbose entries are never read.
            string queryString = "*[System[(Level=1 or Level=2 or Level=3)]]";
            EventLogQuery eventsQuery = new EventLogQuery(logName, PathType.LogName, queryString);
            EventLogReader logReader;
            
            try
            {
                // Only a missing log is handled here, with a warning that ends the action.
                logReader = new EventLogReader(eventsQuery);
            }
            catch (EventLogNotFoundException)
            {
                WindowsHelper.ShowMessage("Failed to query the event log!", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }

            int eventsFound = 0;
            // Typed table whose AddWindowsEventsRow takes, in order, the id, provider, creation
            // time, task, level and formatted description of an event.
            DatabaseLocator.DatabaseLocatorCollection.WindowsEventsDataTable table = new DatabaseLocator.DatabaseLocatorCollection.WindowsEventsDataTable();

            // ReadEvent returns null once the query has no more records, which ends the loop. The
            // query keeps the default direction, so records come oldest first.
            for (EventRecord eventdetail = logReader.ReadEvent(); eventdetail != null; eventdetail = logReader.ReadEvent())
            {
                // A record whose TimeCreated is null or whose description cannot be formatted is
                // skipped, so it does not end the read.
                try
                {
                    // filter obvious irrelevant events by examining Id
                    if (eventdetail.Id > 0)
                        table.AddWindowsEventsRow(eventdetail.Id, eventdetail.ProviderName, eventdetail.TimeCreated.Value, eventdetail.TaskDisplayName, eventdetail.LevelDisplayName, eventdetail.FormatDescription());
                }
                catch (Exception) { }
            }

            // The table reaches the viewer through its binding source, and ShowDialog blocks until
            // that window is closed.
            EventViewer eventViewer = new EventViewer();
            eventViewer.windowsEventsBindingSource.DataSource = table;
            eventViewer.ShowDialog();
        }

        /// <summary>
        /// Opens the view modally. An exception while creating or showing it is caught and shown,
        /// so the tool stays open.
        /// </summary>
        private void btnClearObsoleteAppServers_Click(object sender, EventArgs e)
        {
            try
            {
                ApplicationServersView serverClearer = new ApplicationServersView();
                serverClearer.ShowDialog();
            }
            catch (Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("An error occured.\n\n" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Same modal pattern as the other views: errors raised while building or showing the
        /// window are reported in a message.
        /// </summary>
        private void btnStartupShutdown_Click(object sender, EventArgs e)
        {
            try
            {
                DBStartupShutdownView view = new DBStartupShutdownView();
                view.ShowDialog();
            }
            catch (Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("An error occured.\n\n" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        private void btnSpUpdateStatistics_Click(object sender, EventArgs e)
        {
            // An empty AppContext.ConnectionString means no database is configured, and the
            // procedure is not attempted.
            if (string.IsNullOrEmpty(AppContext.ConnectionString))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Database is not yet configured.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }

            string message = "Are you sure you want to proceed?";

            // No is the default button, so pressing Enter does not start the update.
            if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo,MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;


            string DBName;

            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();

            sqlConnectionStringBuilder.ConnectionString = AppContext.ConnectionString;
            DBName = sqlConnectionStringBuilder.InitialCatalog;

            // allGood and reason carry the outcome out of the try, so the result dialog appears
            // only after the finally has re-enabled the buttons.
            bool allGood = true;
            string reason = "";
            try
            {
                using (SqlConnection cnn = new SqlConnection(AppContext.ConnectionString))
                using (SqlCommand cmd = new SqlCommand("sp_UpdateStatistics", cnn))
                {
                    cmd.CommandTimeout = 3600; // allow time for stored procedure to complete, just in case ..
                    // The procedure runs on the UI thread, which does not repaint while it blocks,
                    // so the buttons are disabled and the form repainted before the call.
                    btnOK.Enabled = false;
                    btnClose.Enabled = false;
                    this.Refresh();

                    // Running the procedure by name as StoredProcedure makes SqlClient send an RPC
                    // call rather than an EXEC text batch.
                    cmd.CommandType = CommandType.StoredProcedure;

                    cnn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                // The full exception goes to the log, while the dialog shows only its message.
                Logger.LogError(ex);
                allGood = false;
            }
            finally
            {
                // Re-enabled in finally so a failed or timed-out procedure still leaves the form
                // usable.
                btnOK.Enabled = true;
                btnClose.Enabled = true;
                this.Refresh();
            }

            if (allGood)
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Update Statistics completed successfullly. You should now experience a performance boost in viewing reports such as Daily Summary Report.", MessageBoxIcon.Information, MessageBoxButtons.OK);
            else
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Update Statistics did not run.\n\n" + reason, MessageBoxIcon.Error, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Same modal pattern: failures while opening the view are reported instead of being thrown
        /// out of the handler.
        /// </summary>
        private void btnConnectedUsers_Click(object sender, EventArgs e)
        {
            try
            {
                ConnectedUsersView usersView = new ConnectedUsersView();
                usersView.ShowDialog();
            }
            catch (Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("An error occured.\n\n" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Runs three steps, each on its own connection: switch the database to single-user, run
        /// spDropCreateIndex, then switch back to multi-user. A failed first step returns before
        /// the other two.
        /// </summary>
        private void btnRebuildIndexes_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(AppContext.ConnectionString))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Database is not yet configured.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }

            string message = "IMPORTANT:\n\nThis option requires an exclusive access to the database. Running this will disconnect all users currently connected to the database.\n\n" +
                "ALSO NOTE THAT THIS OPERATION WILL TAKE SOME TIME DEPENDING ON YOUR DATA SIZE.\n\nAre you sure you want to proceed?";

            // No is the default, because going ahead disconnects every other user of the database.
            if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;


            string DBName;

            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();

            sqlConnectionStringBuilder.ConnectionString = AppContext.ConnectionString;
            // The catalog in AppContext.ConnectionString names the database to switch, e.g.
            // Initial Catalog=NPOS gives ALTER DATABASE [NPOS] SET SINGLE_USER WITH ROLLBACK
            // IMMEDIATE.
            DBName = sqlConnectionStringBuilder.InitialCatalog;

            try
            {
                // ROLLBACK IMMEDIATE rolls back open transactions and drops every other
                // connection, so the index procedure gets exclusive access. Closing brackets are
                // doubled so the catalog name stays inside one bracketed identifier, e.g. a]b
                // becomes [a]]b].
                string s = string.Format("ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE", DBName.Replace("]", "]]"));

                // In single-user mode only one connection to the database is allowed at a time.
                // Each step's connection is closed by its using block before the next step opens
                // its own.
                using (SqlConnection cnn = new SqlConnection(AppContext.ConnectionString))
                using (SqlCommand cmd = new SqlCommand(s, cnn))
                {
                    cmd.CommandType = CommandType.Text;
                    cnn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                message = "An error occured while attempting to lock the database.\n\n" + ex.Message;
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
                // If the database could not be switched to single-user mode, both the rebuild and
                // the switch back are skipped.
                return;
            }

            // Same outcome pattern as Update Statistics: the result of the procedure is kept in
            // these locals until after the switch back to multi-user.
            bool allGood = true;
            string reason = "";
            try
            {
                using (SqlConnection cnn = new SqlConnection(AppContext.ConnectionString))
                using (SqlCommand cmd = new SqlCommand("spDropCreateIndex", cnn))
                {
                    cmd.CommandTimeout = 3600; // allow time for stored procedure to complete, just in case ..
                    btnOK.Enabled = false;
                    btnClose.Enabled = false;
                    this.Refresh();

                    cmd.CommandType = CommandType.StoredProcedure;
                    cnn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                Logger.LogError(ex);
                allGood = false;
            }
            finally
            {
                btnOK.Enabled = true;
                btnClose.Enabled = true;
                this.Refresh();
            }

            try
            {
                // Runs whether or not the rebuild succeeded, so a failed spDropCreateIndex still
                // switches the database back to multi-user mode. A failure here is reported but
                // does not change the rebuild result shown afterwards.
                string s = string.Format("ALTER DATABASE [{0}] SET MULTI_USER", DBName.Replace("]", "]]"));

                using (SqlConnection cnn = new SqlConnection(AppContext.ConnectionString))
                using (SqlCommand cmd = new SqlCommand(s, cnn))
                {
                    cmd.CommandType = CommandType.Text;
                    cnn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                message = "An error occured while attempting to lock the database.\n\n" + ex.Message;
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }

            if (allGood)
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Index rebuild successful. You should now experience a performance boost in your database operations.", MessageBoxIcon.Information, MessageBoxButtons.OK);
            else
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Index rebuild failed.\n\n" + reason, MessageBoxIcon.Error, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Copies AppContext.ConnectionString, the connection the application currently uses, not
        /// the values typed on the first tab.
        /// </summary>
        private void btnCopyConnection_Click(object sender, EventArgs e)
        {
            // Cleared first, so an earlier copy never survives, even when nothing new gets copied.
            System.Windows.Forms.Clipboard.Clear();

            if (AppContext.ConnectionString.Length == 0)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Database is not yet configured. Nothing to copy.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }

            string message = "Include sensitive data e.g. password to clipboard?";
            // With Yes, the full string goes under the custom LOCALDBCON format, which Paste
            // Connection reads. Ordinary text paste targets do not receive that format.
            if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                System.Windows.Forms.Clipboard.SetData("LOCALDBCON", AppContext.ConnectionString);
            else
            {
                // With No, the password is cleared in the builder and the rebuilt string goes out
                // as plain text. Paste does not accept plain text, so this copy is for reading
                // only.
                var builder = new SqlConnectionStringBuilder(AppContext.ConnectionString);
                builder.Password = "";

                string sanitized = builder.ConnectionString;
                System.Windows.Forms.Clipboard.SetText(sanitized, TextDataFormat.Text);
            }

            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Connection info copied to clipboard.", MessageBoxIcon.Information, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Fills the first-tab fields from a connection copied with its password. Nothing is saved
        /// here, so OK is still needed to write the config.
        /// </summary>
        private void btnPasteConnection_Click(object sender, EventArgs e)
        {
            if (!System.Windows.Forms.Clipboard.ContainsData("LOCALDBCON"))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Connection info (with password) not available in clipboard.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }

            // Only the copy-with-password path writes this custom format. A copy without the
            // password goes to the clipboard as plain text and is not accepted here.
            _sqlConnection = (string)System.Windows.Forms.Clipboard.GetData("LOCALDBCON");
            // Cleared straight after reading so the copied password does not stay on the
            // clipboard.
            System.Windows.Forms.Clipboard.Clear();
          
            // An empty copied string clears every field, including the hidden port field.
            if (_sqlConnection.Length > 0)
            {
                SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(_sqlConnection);
                txtSQLHost.Text = sqlConnectionStringBuilder.DataSource;
                txtSQLUser.Text = sqlConnectionStringBuilder.UserID;
                txtSQLPassword.Text = sqlConnectionStringBuilder.Password;
                txtSQLInstance.Text = sqlConnectionStringBuilder.InitialCatalog;
            }
            else
            {
                txtSQLHost.Text = "";
                txtSQLInstance.Text = "";
                txtSQLUser.Text = "";
                txtSQLPassword.Text = "";
                txtSQLPort.Text = "";
            }
        }

        /// <summary>
        /// Writes schema scripts for the database in AppContext.ConnectionString into a chosen
        /// folder while a progress splash is shown. A cancelled folder dialog ends the action
        /// before anything starts.
        /// </summary>
        private void btnGetDbSchema_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(AppContext.ConnectionString))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Database is not yet configured.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }

            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                return;

            string conn = AppContext.ConnectionString;
            var dbScript = new DatabaseScripter();
            dbScript.TableOneFile = true;

            // SplashScreenManager shows the splash on its own thread, so it can keep updating
            // while GenerateScripts blocks this one.
            SplashScreenManager.ShowForm(this, typeof(ProgressForm), true,true);
            Thread.Sleep(25);

            try
            {
                dbScript.GenerateScripts(conn,folderBrowserDialog1.SelectedPath);
                Thread.Sleep(25);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                // The splash is closed before the error dialog so the message is not hidden behind
                // it.
                SplashScreenManager.CloseForm(false);
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("An error occured.\n\n" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            SplashScreenManager.CloseForm(false);
        }

        /// <summary>
        /// Installs the license service with the same gate order as the sync service, but with a
        /// generic confirmation text.
        /// </summary>
        private void btnInstallLICSService_Click(object sender, EventArgs e)
        {
            try
            {
                if (ServiceInstaller.ServiceIsInstalled("TordarixPOSLicensingService"))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("License service is already installed in this machine.",
                        MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    return;
                }

                string message = "Are you sure you want to proceed?";

                if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                if (!IsAdminUser())
                {
                    ShowAdminRightMissingMessage();
                    return;
                }

                // The license executable is expected beside the application, in
                // AppContext.ApplicationPath.
                string exePath = Path.Combine(AppContext.ApplicationPath, "NPOS.LicenseService.exe");
                ServiceInstaller.Install("TordarixPOSLicensingService", "TORDARIX POS License Service", exePath, false);

                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("License service installed successfully.",
                        MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("An error occured.\n\n" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Removes the license service after the same gates. Unlike the sync service removal, no
        /// database row is changed.
        /// </summary>
        private void btnUninstallLICSService_Click(object sender, EventArgs e)
        {
            try
            {
                if (ServiceInstaller.ServiceIsInstalled("TordarixPOSLicensingService") == false)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("License service is not installed in this machine.",
                        MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    return;
                }

                string message = "Are you sure you want to proceed?";

                if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                if (!IsAdminUser())
                {
                    ShowAdminRightMissingMessage();
                    return;
                }

                ServiceInstaller.Uninstall("TordarixPOSLicensingService");

                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("License service uninstalled successfully.",
                        MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("An error occured.\n\n" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        #region InitComponent

        /// <summary>
        /// Disposes the designer container when called from Dispose(), then lets the base Form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two tab pages and wires each event handler. Each handler is attached after
        /// the control's initial values are set, so setting rbtnConnectExisting.Checked here raises
        /// no CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lnkCreateSQLDatabase = new System.Windows.Forms.LinkLabel();
            this.rbtnCreateNew = new System.Windows.Forms.RadioButton();
            this.rbtnConnectExisting = new System.Windows.Forms.RadioButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.btnTestSQL = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtSQLPort = new DevExpress.XtraEditors.TextEdit();
            this.txtMDFFileLocation = new DevExpress.XtraEditors.ButtonEdit();
            this.txtSQLInstance = new DevExpress.XtraEditors.TextEdit();
            this.txtSQLPassword = new DevExpress.XtraEditors.TextEdit();
            this.txtSQLUser = new DevExpress.XtraEditors.TextEdit();
            this.txtSQLHost = new DevExpress.XtraEditors.TextEdit();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.btnStartupShutdown = new DevExpress.XtraEditors.SimpleButton();
            this.btnUninstallLICSService = new DevExpress.XtraEditors.SimpleButton();
            this.btnInstallLICSService = new DevExpress.XtraEditors.SimpleButton();
            this.btnGetDbSchema = new DevExpress.XtraEditors.SimpleButton();
            this.lblActionStatus = new DevExpress.XtraEditors.LabelControl();
            this.btnClearObsoleteAppServers = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.btnIllegalShutdownDetector = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
            this.btnConnectedUsers = new DevExpress.XtraEditors.SimpleButton();
            this.btnRebuildIndexes = new DevExpress.XtraEditors.SimpleButton();
            this.btnUninstallSyncService = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.btnInstallSyncService = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnCopyConnection = new DevExpress.XtraEditors.SimpleButton();
            this.btnPasteConnection = new DevExpress.XtraEditors.SimpleButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnSpUpdateStatistics = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMDFFileLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLInstance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLHost.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // lnkCreateSQLDatabase
            // 
            this.lnkCreateSQLDatabase.AutoSize = true;
            this.lnkCreateSQLDatabase.Location = new System.Drawing.Point(268, 220);
            this.lnkCreateSQLDatabase.Name = "lnkCreateSQLDatabase";
            this.lnkCreateSQLDatabase.Size = new System.Drawing.Size(85, 13);
            this.lnkCreateSQLDatabase.TabIndex = 8;
            this.lnkCreateSQLDatabase.TabStop = true;
            this.lnkCreateSQLDatabase.Text = "Create database";
            this.lnkCreateSQLDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkCreateSQLDatabase_LinkClicked);
            // 
            // rbtnCreateNew
            // 
            this.rbtnCreateNew.AutoSize = true;
            this.rbtnCreateNew.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtnCreateNew.Location = new System.Drawing.Point(81, 177);
            this.rbtnCreateNew.Name = "rbtnCreateNew";
            this.rbtnCreateNew.Size = new System.Drawing.Size(138, 17);
            this.rbtnCreateNew.TabIndex = 6;
            this.rbtnCreateNew.TabStop = true;
            this.rbtnCreateNew.Text = "Create a new database";
            this.rbtnCreateNew.UseVisualStyleBackColor = true;
            this.rbtnCreateNew.CheckedChanged += new System.EventHandler(this.rbtnCreateNew_CheckedChanged);
            // 
            // rbtnConnectExisting
            // 
            this.rbtnConnectExisting.AutoSize = true;
            this.rbtnConnectExisting.Checked = true;
            this.rbtnConnectExisting.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtnConnectExisting.Location = new System.Drawing.Point(81, 129);
            this.rbtnConnectExisting.Name = "rbtnConnectExisting";
            this.rbtnConnectExisting.Size = new System.Drawing.Size(181, 17);
            this.rbtnConnectExisting.TabIndex = 4;
            this.rbtnConnectExisting.TabStop = true;
            this.rbtnConnectExisting.Text = "Connect to an existing database";
            this.rbtnConnectExisting.UseVisualStyleBackColor = true;
            this.rbtnConnectExisting.CheckedChanged += new System.EventHandler(this.rbtnConnectExisting_CheckedChanged);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(12, 12);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(571, 316);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.btnTestSQL);
            this.xtraTabPage1.Controls.Add(this.labelControl10);
            this.xtraTabPage1.Controls.Add(this.labelControl8);
            this.xtraTabPage1.Controls.Add(this.lnkCreateSQLDatabase);
            this.xtraTabPage1.Controls.Add(this.labelControl7);
            this.xtraTabPage1.Controls.Add(this.labelControl6);
            this.xtraTabPage1.Controls.Add(this.labelControl5);
            this.xtraTabPage1.Controls.Add(this.labelControl4);
            this.xtraTabPage1.Controls.Add(this.labelControl3);
            this.xtraTabPage1.Controls.Add(this.labelControl2);
            this.xtraTabPage1.Controls.Add(this.rbtnCreateNew);
            this.xtraTabPage1.Controls.Add(this.labelControl1);
            this.xtraTabPage1.Controls.Add(this.rbtnConnectExisting);
            this.xtraTabPage1.Controls.Add(this.txtSQLPort);
            this.xtraTabPage1.Controls.Add(this.txtMDFFileLocation);
            this.xtraTabPage1.Controls.Add(this.txtSQLInstance);
            this.xtraTabPage1.Controls.Add(this.txtSQLPassword);
            this.xtraTabPage1.Controls.Add(this.txtSQLUser);
            this.xtraTabPage1.Controls.Add(this.txtSQLHost);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(565, 288);
            this.xtraTabPage1.Text = "Database Connection";
            // 
            // btnTestSQL
            // 
            this.btnTestSQL.Location = new System.Drawing.Point(23, 240);
            this.btnTestSQL.Name = "btnTestSQL";
            this.btnTestSQL.Size = new System.Drawing.Size(100, 30);
            this.btnTestSQL.TabIndex = 9;
            this.btnTestSQL.Text = "&Test Connection";
            this.btnTestSQL.Click += new System.EventHandler(this.cmdTestSQL_Click);
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(131, 200);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(134, 13);
            this.labelControl10.TabIndex = 15;
            this.labelControl10.Text = "Template MDF File Location:";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(131, 151);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(120, 13);
            this.labelControl8.TabIndex = 13;
            this.labelControl8.Text = "Existing Database Name:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(23, 12);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(215, 13);
            this.labelControl7.TabIndex = 12;
            this.labelControl7.Text = "Database Type: SQL Server 2008 and above";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(379, 70);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(100, 13);
            this.labelControl6.TabIndex = 11;
            this.labelControl6.Text = "(SQL Authentication)";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(379, 44);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(24, 13);
            this.labelControl5.TabIndex = 10;
            this.labelControl5.Text = "Port:";
            this.labelControl5.Visible = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(23, 131);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(50, 13);
            this.labelControl4.TabIndex = 9;
            this.labelControl4.Text = "Database:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(23, 96);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(50, 13);
            this.labelControl3.TabIndex = 8;
            this.labelControl3.Text = "Password:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(23, 70);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(52, 13);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Username:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(23, 44);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(26, 13);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "Host:";
            // 
            // txtSQLPort
            // 
            this.txtSQLPort.Location = new System.Drawing.Point(409, 41);
            this.txtSQLPort.Name = "txtSQLPort";
            this.txtSQLPort.Size = new System.Drawing.Size(115, 20);
            this.txtSQLPort.TabIndex = 1;
            this.txtSQLPort.Visible = false;
            // 
            // txtMDFFileLocation
            // 
            this.txtMDFFileLocation.Location = new System.Drawing.Point(271, 197);
            this.txtMDFFileLocation.Name = "txtMDFFileLocation";
            this.txtMDFFileLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtMDFFileLocation.Size = new System.Drawing.Size(253, 20);
            this.txtMDFFileLocation.TabIndex = 7;
            this.txtMDFFileLocation.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnLocateMDF_Click);
            this.txtMDFFileLocation.EditValueChanged += new System.EventHandler(this.txtMDFFileLocation_EditValueChanged);
            // 
            // txtSQLInstance
            // 
            this.txtSQLInstance.Location = new System.Drawing.Point(271, 148);
            this.txtSQLInstance.Name = "txtSQLInstance";
            this.txtSQLInstance.Size = new System.Drawing.Size(253, 20);
            this.txtSQLInstance.TabIndex = 5;
            // 
            // txtSQLPassword
            // 
            this.txtSQLPassword.Location = new System.Drawing.Point(81, 93);
            this.txtSQLPassword.Name = "txtSQLPassword";
            this.txtSQLPassword.Properties.PasswordChar = '*';
            this.txtSQLPassword.Size = new System.Drawing.Size(292, 20);
            this.txtSQLPassword.TabIndex = 3;
            // 
            // txtSQLUser
            // 
            this.txtSQLUser.Location = new System.Drawing.Point(81, 67);
            this.txtSQLUser.Name = "txtSQLUser";
            this.txtSQLUser.Size = new System.Drawing.Size(292, 20);
            this.txtSQLUser.TabIndex = 2;
            // 
            // txtSQLHost
            // 
            this.txtSQLHost.Location = new System.Drawing.Point(81, 41);
            this.txtSQLHost.Name = "txtSQLHost";
            this.txtSQLHost.Size = new System.Drawing.Size(292, 20);
            this.txtSQLHost.TabIndex = 0;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.btnSpUpdateStatistics);
            this.xtraTabPage2.Controls.Add(this.btnStartupShutdown);
            this.xtraTabPage2.Controls.Add(this.btnUninstallLICSService);
            this.xtraTabPage2.Controls.Add(this.btnInstallLICSService);
            this.xtraTabPage2.Controls.Add(this.btnGetDbSchema);
            this.xtraTabPage2.Controls.Add(this.lblActionStatus);
            this.xtraTabPage2.Controls.Add(this.btnClearObsoleteAppServers);
            this.xtraTabPage2.Controls.Add(this.labelControl11);
            this.xtraTabPage2.Controls.Add(this.btnIllegalShutdownDetector);
            this.xtraTabPage2.Controls.Add(this.simpleButton6);
            this.xtraTabPage2.Controls.Add(this.btnConnectedUsers);
            this.xtraTabPage2.Controls.Add(this.btnRebuildIndexes);
            this.xtraTabPage2.Controls.Add(this.btnUninstallSyncService);
            this.xtraTabPage2.Controls.Add(this.labelControl9);
            this.xtraTabPage2.Controls.Add(this.btnInstallSyncService);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(565, 288);
            this.xtraTabPage2.Text = "Utilities";
            // 
            // btnStartupShutdown
            // 
            this.btnStartupShutdown.Location = new System.Drawing.Point(296, 152);
            this.btnStartupShutdown.Name = "btnStartupShutdown";
            this.btnStartupShutdown.Size = new System.Drawing.Size(256, 30);
            this.btnStartupShutdown.TabIndex = 23;
            this.btnStartupShutdown.Text = "View Database Startup/Shutdown History";
            this.btnStartupShutdown.Click += new System.EventHandler(this.btnStartupShutdown_Click);
            // 
            // btnUninstallLICSService
            // 
            this.btnUninstallLICSService.Location = new System.Drawing.Point(16, 224);
            this.btnUninstallLICSService.Name = "btnUninstallLICSService";
            this.btnUninstallLICSService.Size = new System.Drawing.Size(256, 30);
            this.btnUninstallLICSService.TabIndex = 22;
            this.btnUninstallLICSService.Text = "Uninstall License Service";
            this.btnUninstallLICSService.Click += new System.EventHandler(this.btnUninstallLICSService_Click);
            // 
            // btnInstallLICSService
            // 
            this.btnInstallLICSService.Location = new System.Drawing.Point(16, 188);
            this.btnInstallLICSService.Name = "btnInstallLICSService";
            this.btnInstallLICSService.Size = new System.Drawing.Size(256, 30);
            this.btnInstallLICSService.TabIndex = 21;
            this.btnInstallLICSService.Text = "Install License Service";
            this.btnInstallLICSService.Click += new System.EventHandler(this.btnInstallLICSService_Click);
            // 
            // btnGetDbSchema
            // 
            this.btnGetDbSchema.Location = new System.Drawing.Point(296, 116);
            this.btnGetDbSchema.Name = "btnGetDbSchema";
            this.btnGetDbSchema.Size = new System.Drawing.Size(256, 30);
            this.btnGetDbSchema.TabIndex = 7;
            this.btnGetDbSchema.Text = "Export Database Schema";
            this.btnGetDbSchema.Click += new System.EventHandler(this.btnGetDbSchema_Click);
            // 
            // lblActionStatus
            // 
            this.lblActionStatus.Location = new System.Drawing.Point(16, 260);
            this.lblActionStatus.Name = "lblActionStatus";
            this.lblActionStatus.Size = new System.Drawing.Size(75, 13);
            this.lblActionStatus.TabIndex = 20;
            this.lblActionStatus.Text = "Action status...";
            this.lblActionStatus.Visible = false;
            // 
            // btnClearObsoleteAppServers
            // 
            this.btnClearObsoleteAppServers.Location = new System.Drawing.Point(16, 116);
            this.btnClearObsoleteAppServers.Name = "btnClearObsoleteAppServers";
            this.btnClearObsoleteAppServers.Size = new System.Drawing.Size(256, 30);
            this.btnClearObsoleteAppServers.TabIndex = 3;
            this.btnClearObsoleteAppServers.Text = "Clear Obsolete Application Servers...";
            this.btnClearObsoleteAppServers.Click += new System.EventHandler(this.btnClearObsoleteAppServers_Click);
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(298, 16);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(87, 13);
            this.labelControl11.TabIndex = 17;
            this.labelControl11.Text = "Database Utilities:";
            this.labelControl11.Visible = false;
            // 
            // btnIllegalShutdownDetector
            // 
            this.btnIllegalShutdownDetector.Location = new System.Drawing.Point(16, 152);
            this.btnIllegalShutdownDetector.Name = "btnIllegalShutdownDetector";
            this.btnIllegalShutdownDetector.Size = new System.Drawing.Size(256, 30);
            this.btnIllegalShutdownDetector.TabIndex = 4;
            this.btnIllegalShutdownDetector.Text = "View Critical System Events";
            this.btnIllegalShutdownDetector.Click += new System.EventHandler(this.btnIllegalShutdownDetector_Click);
            // 
            // simpleButton6
            // 
            this.simpleButton6.Location = new System.Drawing.Point(296, 224);
            this.simpleButton6.Name = "simpleButton6";
            this.simpleButton6.Size = new System.Drawing.Size(256, 30);
            this.simpleButton6.TabIndex = 8;
            this.simpleButton6.Text = "Verify Database Integrity";
            this.simpleButton6.Visible = false;
            // 
            // btnConnectedUsers
            // 
            this.btnConnectedUsers.Location = new System.Drawing.Point(296, 44);
            this.btnConnectedUsers.Name = "btnConnectedUsers";
            this.btnConnectedUsers.Size = new System.Drawing.Size(256, 30);
            this.btnConnectedUsers.TabIndex = 5;
            this.btnConnectedUsers.Text = "View Connected Users and Applications...";
            this.btnConnectedUsers.Click += new System.EventHandler(this.btnConnectedUsers_Click);
            // 
            // btnRebuildIndexes
            // 
            this.btnRebuildIndexes.Location = new System.Drawing.Point(296, 80);
            this.btnRebuildIndexes.Name = "btnRebuildIndexes";
            this.btnRebuildIndexes.Size = new System.Drawing.Size(256, 30);
            this.btnRebuildIndexes.TabIndex = 6;
            this.btnRebuildIndexes.Text = "Rebuild All Indexes";
            this.btnRebuildIndexes.Click += new System.EventHandler(this.btnRebuildIndexes_Click);
            // 
            // btnUninstallSyncService
            // 
            this.btnUninstallSyncService.Location = new System.Drawing.Point(16, 80);
            this.btnUninstallSyncService.Name = "btnUninstallSyncService";
            this.btnUninstallSyncService.Size = new System.Drawing.Size(256, 30);
            this.btnUninstallSyncService.TabIndex = 2;
            this.btnUninstallSyncService.Text = "Demote This Machine From Application Server";
            this.btnUninstallSyncService.Click += new System.EventHandler(this.btnUninstallSyncService_Click);
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(16, 16);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(76, 13);
            this.labelControl9.TabIndex = 10;
            this.labelControl9.Text = "System Utilities:";
            // 
            // btnInstallSyncService
            // 
            this.btnInstallSyncService.Location = new System.Drawing.Point(16, 44);
            this.btnInstallSyncService.Name = "btnInstallSyncService";
            this.btnInstallSyncService.Size = new System.Drawing.Size(256, 30);
            this.btnInstallSyncService.TabIndex = 1;
            this.btnInstallSyncService.Text = "Promote This Machine To Application Server";
            this.btnInstallSyncService.Click += new System.EventHandler(this.btnInstallSyncService_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(372, 334);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(478, 334);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // btnCopyConnection
            // 
            this.btnCopyConnection.Location = new System.Drawing.Point(12, 334);
            this.btnCopyConnection.Name = "btnCopyConnection";
            this.btnCopyConnection.Size = new System.Drawing.Size(100, 30);
            this.btnCopyConnection.TabIndex = 16;
            this.btnCopyConnection.Text = "Copy Connection";
            this.btnCopyConnection.Click += new System.EventHandler(this.btnCopyConnection_Click);
            // 
            // btnPasteConnection
            // 
            this.btnPasteConnection.Location = new System.Drawing.Point(118, 334);
            this.btnPasteConnection.Name = "btnPasteConnection";
            this.btnPasteConnection.Size = new System.Drawing.Size(100, 30);
            this.btnPasteConnection.TabIndex = 17;
            this.btnPasteConnection.Text = "Paste Connection";
            this.btnPasteConnection.Click += new System.EventHandler(this.btnPasteConnection_Click);
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "Select a folder where generated script file will be created. If the file is alrea" +
    "dy existing it will be overwritten.";
            // 
            // btnSpUpdateStatistics
            // 
            this.btnSpUpdateStatistics.Location = new System.Drawing.Point(296, 188);
            this.btnSpUpdateStatistics.Name = "btnSpUpdateStatistics";
            this.btnSpUpdateStatistics.Size = new System.Drawing.Size(256, 30);
            this.btnSpUpdateStatistics.TabIndex = 24;
            this.btnSpUpdateStatistics.Text = "Update Statistics";
            this.btnSpUpdateStatistics.Click += new System.EventHandler(this.btnSpUpdateStatistics_Click);
            // 
            // DBLocator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 377);
            this.Controls.Add(this.btnPasteConnection);
            this.Controls.Add(this.btnCopyConnection);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.xtraTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBLocator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Local Database Locator and Tools";
            this.Load += new System.EventHandler(this.DatabaseLocator_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMDFFileLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLInstance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLHost.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
