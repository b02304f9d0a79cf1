/*
 * Shows and sets the SQL Server connection for the web database. The read-only text boxes are
 * filled from the WebDB connection string in VeldeBex.config at load, from a chosen .cfg file, or
 * from a clipboard copy, and OK writes them back. Saving goes through UpdateWebDBSQLConnection,
 * which rewrites the config file and then inserts a row into the WebDBConfiguration table of the
 * local database reached through _sqlConnectionPOS. Load must run first because it opens the
 * config object that the save writes to. A loaded .cfg file also supplies the port and effective
 * date stored in that row, and these stay in fields until the next file load.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using System.Data.SqlClient;
using System.Data.OleDb;
using VeldeBex.Windows.Forms;

namespace VeldeBex
{
    public partial class WebDataBaseLocator : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set from the DatabaseType app setting at load; only the SQLServer value leads to the
        /// WebDB fields being filled.
        /// </summary>
        DBTypes _dbType;
        string _sqlConnectionTemplate;

        /// <summary>
        /// The most recent WebDB connection string read from the config, a .cfg file or the
        /// clipboard; the four text boxes are parsed from it.
        /// </summary>
        string _sqlConnection;

        /// <summary>
        /// Connection string of the local database whose WebDBConfiguration table receives the
        /// saved row; it is read again on each .cfg load.
        /// </summary>
        string _sqlConnectionPOS;

        VeldeBex.Core.DataAccessBaseSQL _dalSQL;

        enum DBTypes
        {
            SQLServer,
            Oracle,
        }

        /// <summary>
        /// VeldeBex.config as opened in Load; it stays null when that file is missing, which is why
        /// OK is disabled in that case.
        /// </summary>
        System.Configuration.Configuration config;
        /// <summary>
        /// The user's chosen .cfg file; it is only read, never saved.
        /// </summary>
        System.Configuration.Configuration configWebCFG;
        /// <summary>
        /// Together with _port, this stays at its default of null until a .cfg file is loaded, so a
        /// save made without loading a file adds a row instead of replacing the table.
        /// </summary>
        string _effectiveDate;
        int _port;

        public WebDataBaseLocator()
        {
            InitializeComponent();
            _sqlConnectionTemplate = "ProviderName=System.Data.SqlClient;Data Source=#HOST#;Initial Catalog=#DATABASE#;User ID=#USER#;Password=#PASSWORD#;";
            _sqlConnectionPOS = VeldeBex.AppContext.ConnectionString;
        }

        /// <summary>
        /// Shows the success message only when a connection actually opened. If any field is empty
        /// the test returns false without throwing, so no message appears at all; a thrown error
        /// shows the database name and the exception text.
        /// </summary>
        private void cmdTestSQL_Click(object sender, EventArgs e)
        {
            bool success = false;
            try
            {
                TestWebDBSQLConnection(txtSQLHostWeb.Text, txtSQLUserWeb.Text, txtSQLPasswordWeb.Text, txtSQLInstanceWeb.Text, out success);
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage("Web Database " + txtSQLInstanceWeb.Text + " connection failed.\n" + ex.Message, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                if (success)
                    WindowsHelper.ShowMessage("Web database connection successful.", MessageBoxIcon.Information);
            }
          
        }

        /// <summary>
        /// Any outcome without success, whether from an empty field or a thrown exception, reaches
        /// the "details not found" message in the finally block; only success closes the form.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            bool success = false;
            string str = string.Empty;
            try
            {
                UpdateWebDBSQLConnection(txtSQLHostWeb.Text, txtSQLUserWeb.Text, txtSQLPasswordWeb.Text, txtSQLInstanceWeb.Text, out success);
            }
            catch (Exception ex)
            {
                
                str = "Could not connect to the web database '" + txtSQLInstanceWeb.Text + "':\n" + ex.Message + "\n Please check your Head office for actual Web database configuration file";
                WindowsHelper.ShowMessage(str, MessageBoxIcon.Error);
            }
            finally
            {
                if (success)
                    Close();
                else
                {
                    str = "Web database connection details not found. Please select the web configuration file supplied by Head office.";
                    WindowsHelper.ShowMessage(str, MessageBoxIcon.Error);
                   
                }
            }
        }

        /// <summary>
        /// Without VeldeBex.config the form stays open but OK is disabled, so nothing can be saved.
        /// </summary>
        private void DatabaseLocator_Load(object sender, EventArgs e)
        {
            if(!File.Exists("VeldeBex.config"))
            {
                WindowsHelper.ShowMessage("VeldeBex Configuration file does not exist, configuration cannot be saved.", MessageBoxIcon.Error);
                btnOK.Enabled = false;
            }
            else
            {
                var fileMap = new System.Configuration.ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = "VeldeBex.config";
                config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, System.Configuration.ConfigurationUserLevel.None);

                // Any value other than ORACLE, including the "SQL" that a save writes, selects
                // SQLServer; in either case the comparison is done in upper case.
                if(config.AppSettings.Settings["DatabaseType"].Value.ToUpper() == "ORACLE")
                    _dbType = DBTypes.Oracle;
                else
                    _dbType = DBTypes.SQLServer;

                if (_dbType == DBTypes.SQLServer)
                {
                    if (config.ConnectionStrings.ConnectionStrings["WebDB"] == null)
                    {
                        WindowsHelper.ShowMessage("VeldeBex Configuration file does not contain web database configuration key 'WebDB'", MessageBoxIcon.Error);
                        // This exits the whole process with code 0, not just this dialog.
                        System.Environment.Exit(0);
                    }
                    else
                    {
                        _sqlConnection = config.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString;
                        // An empty WebDB string clears the database, user, password and port
                        // boxes; the host box keeps its designer default.
                        if (_sqlConnection.Length > 0)
                        {
                            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(_sqlConnection);
                            txtSQLHostWeb.Text = builder.DataSource;
                            txtSQLUserWeb.Text = builder.UserID;
                            txtSQLPasswordWeb.Text = builder.Password;
                            txtSQLInstanceWeb.Text = builder.InitialCatalog;
                        }
                        else
                        {
                            txtSQLInstanceWeb.Text = "";
                            txtSQLUserWeb.Text = "";
                            txtSQLPasswordWeb.Text = "";                           
                            txtSQLPortWeb.Text = "";
                        }
                    }
                }
            }
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds a connection string from the four values and proves it by opening a real
        /// connection, which is closed again straight away.
        /// </summary>
        private void TestWebDBSQLConnection(string server, string userName, string password, string database, out bool testSuccessful)
        {
          
            testSuccessful = false;
            string connectionString;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();

            // An empty server, user, password or database stops the test before any connection is
            // tried, leaving the result false.
            if (string.IsNullOrEmpty(server))
                testSuccessful = false;
            else if (string.IsNullOrEmpty(userName))
               testSuccessful = false;
            else if (string.IsNullOrEmpty(password))
               testSuccessful = false;
            else if (string.IsNullOrEmpty(database))
                testSuccessful = false;
            else
            {
                builder.DataSource = server;
                builder.UserID = userName;
                builder.Password = password;
                builder.InitialCatalog = database;

                connectionString = builder.ConnectionString;
                using (SqlConnection connPOS = new SqlConnection(connectionString))
                {
                    try
                    {
                        connPOS.Open();
                        testSuccessful = true;
                    }
                    catch (Exception)
                    {
                        testSuccessful = false;
                        // The exception is rethrown so that cmdTestSQL_Click can show its message;
                        // only a successful Open sets the result to true.
                        throw;
                    }
                    finally
                    {
                        if (connPOS.State == ConnectionState.Open)
                            connPOS.Close();
                        connPOS.Dispose();
                    }

                }
            }
        }

        /// <summary>
        /// Needs all four values. Writes DatabaseType "SQL" and the rebuilt WebDB connection string
        /// with the SqlClient provider into VeldeBex.config, then records the same values in the
        /// local database.
        /// </summary>
        private void UpdateWebDBSQLConnection(string server, string userName, string password, string database, out bool updateSuccessful)
        {
            updateSuccessful = false;
           
            string connectionString;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();

            if (string.IsNullOrEmpty(server))
                updateSuccessful = false;
            else if (string.IsNullOrEmpty(userName))
                updateSuccessful = false;
            else if (string.IsNullOrEmpty(password))
                updateSuccessful = false;
            else if (string.IsNullOrEmpty(database))
                updateSuccessful = false;
            else
            {
                builder.DataSource = server;
                builder.UserID = userName;
                builder.Password = password;
                builder.InitialCatalog = database;

                connectionString = builder.ConnectionString;

                config.AppSettings.Settings["DatabaseType"].Value = "SQL";
                // Assumes a WebDB entry already exists in config; Load exits the process when it
                // is missing, so reaching OK means it was present.
                config.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString = connectionString;
                config.ConnectionStrings.ConnectionStrings["WebDB"].ProviderName = "System.Data.SqlClient";

                // Save the configuration file.
                config.Save();

                // The config file is already saved at this point, so if the database insert
                // throws, the file keeps the new values and the exception passes up to
                // cmdOK_Click.
                UpdateWebDBSQLConnectionToDB(server, userName, password, database, _port, _effectiveDate, out updateSuccessful);
                updateSuccessful = true;
            }
        }

        /// <summary>
        /// Opens the local database with _sqlConnectionPOS. When a .cfg file has been loaded it
        /// first deletes every row, then inserts one row holding the web database settings.
        /// </summary>
        private void UpdateWebDBSQLConnectionToDB(string server, string userName, string password, string database, int port, string effectiveDate, out bool updateSuccessful)
        {
            SqlConnection connPOS = new SqlConnection(_sqlConnectionPOS);
            connPOS.Open();

            // The local WebDBConfiguration table is emptied only when OK saves a loaded file's
            // settings, so it then holds only the row saved here.
            if (effectiveDate != null)
            {
                SqlCommand delCmd = new SqlCommand("DELETE FROM WEBDBCONFIGURATION", connPOS);
                delCmd.ExecuteNonQuery();
            }

            // For example, host "srv1", database "Web", user "sa", with no file loaded, gives Port
            // 0 and EffectiveDate as an empty string.
            string strSql = "INSERT INTO WebDBConfiguration (Hostname, [Database],Username,Password, Port, EffectiveDate) Values(@Hostname, @Database, @Username, @Password, @Port, @EffectiveDate)";
            SqlCommand Cmd = new SqlCommand(strSql, connPOS);
            Cmd.Parameters.AddWithValue("@Hostname", server ?? string.Empty);
            Cmd.Parameters.AddWithValue("@Database", database ?? string.Empty);
            Cmd.Parameters.AddWithValue("@Username", userName ?? string.Empty);
            Cmd.Parameters.AddWithValue("@Password", password ?? string.Empty);
            Cmd.Parameters.AddWithValue("@Port", port);
            Cmd.Parameters.AddWithValue("@EffectiveDate", effectiveDate ?? string.Empty);
            Cmd.ExecuteNonQuery();
            updateSuccessful = true;
        }

        /// <summary>
        /// Fills the text boxes from a .cfg file chosen by the user and keeps its port and
        /// effective date for the next save.
        /// </summary>
        private void btnReadConfiguration_Click(object sender, EventArgs e)
        {
            // Clearing the name first means a cancelled dialog leaves it empty and produces the
            // "no file selected" warning, since the dialog result is not checked.
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "CFG files (*.cfg)|*.cfg";
            openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            openFileDialog1.ShowDialog();
            System.Configuration.ExeConfigurationFileMap fileMap = new System.Configuration.ExeConfigurationFileMap();

            // The extension comparison is exact and case-sensitive, so a name ending in ".CFG"
            // gets the invalid-format warning.
            if(string.IsNullOrEmpty(openFileDialog1.FileName))
                WindowsHelper.ShowMessage("No web configuration file is selected. Please select a web configuration file.", MessageBoxIcon.Warning);
            else if (Path.GetExtension(openFileDialog1.FileName) != ".cfg")
                WindowsHelper.ShowMessage("Invalid file format. Please select a valid configuration file.", MessageBoxIcon.Warning);
            else
            {
                fileMap.ExeConfigFilename = openFileDialog1.FileName;
                configWebCFG = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, System.Configuration.ConfigurationUserLevel.None);
               
                if (configWebCFG.ConnectionStrings.ConnectionStrings["WebDB"] == null)
                {
                    WindowsHelper.ShowMessage("Web Configuration file does not contain web database configuration key 'WebDB'", MessageBoxIcon.Error);
                }
                else
                {
                    _sqlConnection = configWebCFG.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString;
                    // Stored in upper case as text and written unchanged to the EffectiveDate
                    // column.
                    _effectiveDate = configWebCFG.AppSettings.Settings["EffectiveDate"].Value.ToUpper().ToString();
                    // 1433 is SQL Server's standard port and is passed as the second argument to
                    // the conversion.
                    _port = DBValueToCLRConverter.ToInt(configWebCFG.AppSettings.Settings["Port"].Value, 1433);
                    // The POS connection string is read again so the save uses the current
                    // local database.
                    _sqlConnectionPOS = VeldeBex.AppContext.ConnectionString;

                    // As at load, an empty string clears the boxes; here the host box is cleared
                    // too.
                    if (_sqlConnection.Length > 0)
                    {
                        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(_sqlConnection);
                        txtSQLHostWeb.Text = builder.DataSource;
                        txtSQLUserWeb.Text = builder.UserID;
                        txtSQLPasswordWeb.Text = builder.Password;
                        txtSQLInstanceWeb.Text = builder.InitialCatalog;
                    }
                    else
                    {
                        txtSQLHostWeb.Text = "";
                        txtSQLInstanceWeb.Text = "";
                        txtSQLUserWeb.Text = "";
                        txtSQLPasswordWeb.Text = "";
                        txtSQLPortWeb.Text = "";
                    }

                    // Loading a file changes nothing in the local WebDBConfiguration table; the
                    // table is replaced only when OK is pressed.

                }

            }
        }

        /// <summary>
        /// Copies the WebDB string from the application's current configuration, not from the text
        /// boxes, so values that have not been saved are not copied.
        /// </summary>
        private void btnCopyConnection_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();

            if(VeldeBex.AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString.Length == 0)
                WindowsHelper.ShowMessage("Web database is not yet configured. Nothing to copy.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
            else
            {
                string msg = "Include sensitive data e.g. password to clipboard?";
                if (WindowsHelper.ShowMessage(msg, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The full string, password included, goes under the custom "WEBDBCON" format,
                    // which is the only format that Paste reads.
                    Clipboard.SetData("WEBDBCON", VeldeBex.AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString);
                }
                else
                {
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(VeldeBex.AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString);
                    // The password is blanked through the builder, and the result goes out as
                    // plain text that this form's Paste ignores.
                    builder.Password = "";
                    string connectionString = builder.ConnectionString;
                    Clipboard.SetText(connectionString, TextDataFormat.Text);
                }

                WindowsHelper.ShowMessage("Connection info copied to clipboard.", MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
        }

        private void btnPasteConnection_Click(object sender, EventArgs e)
        {
            // Only a copy that includes the password can be pasted; a password-free plain-text
            // copy triggers this warning.
            if (!Clipboard.ContainsData("WEBDBCON"))
                WindowsHelper.ShowMessage("Connection info (with password) not available in clipboard.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
            else
            {
                _sqlConnection = (string)Clipboard.GetData("WEBDBCON");
                // Clearing right after reading removes the string, password included, from the
                // clipboard, so each copy can be pasted only once.
                Clipboard.Clear();

                if (_sqlConnection.Length > 0)
                {
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(_sqlConnection);
                    txtSQLHostWeb.Text = builder.DataSource;
                    txtSQLUserWeb.Text = builder.UserID;
                    txtSQLPasswordWeb.Text = builder.Password;
                    txtSQLInstanceWeb.Text = builder.InitialCatalog;
                }
                else
                {
                    txtSQLHostWeb.Text = "";
                    txtSQLInstanceWeb.Text = "";
                    txtSQLUserWeb.Text = "";
                    txtSQLPasswordWeb.Text = "";
                    txtSQLPortWeb.Text = "";
                }
            }
        }
    }

   
}
