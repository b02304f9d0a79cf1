/*
 * Lets a user connect to a SQL Server database, load rows from its DataExchange table into a grid
 * with filters, and open a per-row status dialog. The connection string is found when the form
 * loads, first from credentials read out of a mapped config file's database and then from that
 * file's WebDB key, and is split into the read-only connection boxes. Test connection rebuilds the
 * string from those boxes and enables Fetch Data only when the server opens. Fetch Data decodes
 * each row's status from its Signature, and the sender and receiver lookups fill the filter boxes.
 * All of these share _connectionstring; while it is empty, the lookups do nothing and fetching
 * throws.
 */
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Oracle.ManagedDataAccess.Client;

namespace WebDBStatusUpdater
{
    public partial class DbUpdate : Form
    {
        /// <summary>
        /// Set only by GetWEBConnFromDB when the mapped file exists; DbUpdate_Load reads it
        /// afterwards for the WebDB fallback, so it must be filled before that check runs.
        /// </summary>
        Configuration config = null;
        /// <summary>
        /// Shared connection string for every query on this form, kept in the
        /// SqlConnectionStringBuilder format.
        /// </summary>
        private string _connectionstring = "";
        public DbUpdate()
        {
            InitializeComponent();

        }

        private void btnGetDataExchangeData_Click(object sender, EventArgs e)
        {
            try
            {
                List<SqlParameter> filterParameters = new List<SqlParameter>();
                // The criteria are built first, so the parameter list already holds one
                // SqlParameter for each placeholder in the WHERE text by the time the command is
                // created.
                string strSQLCriteria = BuildFilterCriteria(filterParameters);
                // Clearing the dataset first means that if the connection check or the query
                // throws, the grid is left empty rather than showing the previous results.
                gIN11WEBDataSet.Clear();
                if (String.IsNullOrEmpty(_connectionstring))
                    throw new Exception("Please provide the connection string.");
                // Status is not read from a column; it is taken from whichever code's MD5 of code
                // + trimmed DxsendId equals Signature, tried in order 10, 30, -10, 40. For
                // DxsendId 123, STR gives a right-aligned "       123", the trims leave "123", and
                // code 30 is matched when Signature equals HASHBYTES('MD5', '30123'). A row that
                // matches none gets -99 and 'TAMPERED'.
                string strSQLCommand = "SELECT Id  AS DataExchangeId, DxsendId, SenderCUID, DxReceiveId, ReceiverCUID " +
                ",CASE WHEN Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 10 "+
   "WHEN  Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 30 "+
   "WHEN  Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN -10 "+
   "WHEN  Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 40  "+
   "ELSE  -99  END Status " +
",CASE WHEN  Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'UPLOADED' "+
   "WHEN  Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'PROCESSED' " +
   "WHEN  Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'FAILED' " +
   "WHEN  Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'RESEND PENDING' " +
   " ELSE 'TAMPERED' " +
"END " +
"StatusDisplay, " +
    "Error, InternalError, CP, Signature, CreatedOn, LastModifiedOn " +
" FROM DataExchange ";
                if (!string.IsNullOrEmpty(strSQLCriteria))
                    strSQLCommand = strSQLCommand + " WHERE " + strSQLCriteria;
                // The generated table adapter is reused with a new connection string and a
                // hand-built SelectCommand, so Fill runs the query above with its parameters
                // rather than the adapter's own select.
                this.v_DataExchangeTableAdapter.Connection.ConnectionString = _connectionstring;
                this.v_DataExchangeTableAdapter.Adapter.SelectCommand = new System.Data.SqlClient.SqlCommand(strSQLCommand, this.v_DataExchangeTableAdapter.Connection);
                this.v_DataExchangeTableAdapter.Adapter.SelectCommand.Parameters.AddRange(filterParameters.ToArray());
                this.v_DataExchangeTableAdapter.Adapter.Fill(gIN11WEBDataSet.v_DataExchange);
                vDataExchangeBindingSource.DataSource = gIN11WEBDataSet;
                if (gIN11WEBDataSet.Tables[0].Rows.Count == 0)
                    MessageBox.Show("No data found.", "Web Data Status Management", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Clears the grid data, then checks the four connection boxes before building and testing
        /// a new connection string.
        /// </summary>
        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            gIN11WEBDataSet.Clear();
            if (Validate())
            {
                // The new string replaces the one set at load time, so a later fetch or lookup
                // uses these box values.
                _connectionstring = "Data Source= " + txtDatasource.Text + ";Initial Catalog= " + txtDatabase.Text + ";User ID= " + txtUserName.Text + ";Password= " + txtPassword.Text;
                if (IsServerConnected())
                {
                    MessageBox.Show("Test connection succeeded.", "Web Data Status Management", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Fetch Data starts disabled and is switched on only here, after the server
                    // has actually opened.
                    btnGetDataExchangeData.Enabled = true;
                }
                else
                {
                    MessageBox.Show("Test connection failed.", "Web Data Status Management", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnGetDataExchangeData.Enabled = false;
                }
            }
        }

        private void cntbtnManageWebStatus_Click(object sender, EventArgs e)
        {
            // Takes the row that has focus in the grid; the dialog receives both that row and the
            // shared table adapter.
            GIN11WEBDataSet.v_DataExchangeRow r = (GIN11WEBDataSet.v_DataExchangeRow)gridViewWebDb.GetFocusedDataRow();
            SignatureDecoder dataExchangeMaintenance = new SignatureDecoder(v_DataExchangeTableAdapter, r);
            dataExchangeMaintenance.StartPosition = FormStartPosition.CenterParent;
            dataExchangeMaintenance.ShowDialog();
            // After the dialog closes, the row is read again by its DataExchangeId and merged into
            // the grid's table, so the grid shows its state after the dialog.
            this.gIN11WEBDataSet.v_DataExchange.Merge(this.v_DataExchangeTableAdapter.GetDataById(r.DataExchangeId));
            v_DataExchangeTableAdapter.Connection.Close();
        }

        private void btnPasteConnection_Click(object sender, EventArgs e)
        {
            if (!Clipboard.ContainsData("WEBDBCON"))
            {
                MessageBox.Show("Connection info (with password) not available in clipboard.", "Web Data Status Management", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }

            _connectionstring = (string)Clipboard.GetData("WEBDBCON");
            Clipboard.Clear();
            if (_connectionstring.Length > 0)
            {
                SqlConnectionStringBuilder con_string = new SqlConnectionStringBuilder(_connectionstring);
                txtDatasource.Text = con_string.DataSource;
                txtUserName.Text = con_string.UserID;
                txtPassword.Text = con_string.Password;
                txtDatabase.Text = con_string.InitialCatalog;
            }
            else
            {
                txtDatasource.Text = "";
                txtDatabase.Text = "";
                txtUserName.Text = "";
                txtPassword.Text = "";
            }
        }

        /// <summary>
        /// Lists sites whose IsExtinct is 0 in a lookup dialog and copies the chosen row's CUID
        /// into the sender filter. Any result other than Cancel counts as a selection.
        /// </summary>
        private void txtCriteriaSenderCUID_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (String.IsNullOrEmpty(_connectionstring))
                return;
            SqlConnection con = new SqlConnection(_connectionstring);
            SqlCommand cmd = new SqlCommand("SELECT CUID, Name, Version FROM Site WHERE IsExtinct = 0", con);
            cmd.CommandTimeout = 60;
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            frmLookup frm = new frmLookup(ds);
            DialogResult Selected = frm.ShowDialog();
            if (Selected != DialogResult.Cancel)
            { txtCriteriaSenderCUID.Text = frm.SelectedDataRow["CUID"].ToString(); }
        }

        private string BuildFilterCriteria(List<SqlParameter> parameters)
        {

            string strFilterCriteria = "";
            if (!string.IsNullOrEmpty(txtCriteriaDXReceiveId.Text))
            {
                strFilterCriteria = strFilterCriteria + "DxReceiveId = @DxReceiveId AND ";
                parameters.Add(new SqlParameter("@DxReceiveId", txtCriteriaDXReceiveId.Text));
            }
            if (!string.IsNullOrEmpty(txtCriteriaDXSendId.Text))
            {
                strFilterCriteria = strFilterCriteria + "DxSendId = @DxSendId AND ";
                parameters.Add(new SqlParameter("@DxSendId", txtCriteriaDXSendId.Text));
            }
            if (!string.IsNullOrEmpty(txtCriteriaReceiverCUID.Text))
            {
                strFilterCriteria = strFilterCriteria + "ReceiverCUID = @ReceiverCUID AND ";
                parameters.Add(new SqlParameter("@ReceiverCUID", txtCriteriaReceiverCUID.Text));
            }
            if (!string.IsNullOrEmpty(txtCriteriaSenderCUID.Text))
            {
                strFilterCriteria = strFilterCriteria + "SenderCUID = @SenderCUID AND ";
                parameters.Add(new SqlParameter("@SenderCUID", txtCriteriaSenderCUID.Text));
            }
            if (!string.IsNullOrEmpty(txtCriteriaStatus.Text))
            {
                strFilterCriteria = strFilterCriteria + "Status = @Status AND ";
                parameters.Add(new SqlParameter("@Status", txtCriteriaStatus.Text));
            }
            if (!string.IsNullOrEmpty(txtCriteriaWebDXId.Text))
            {
                strFilterCriteria = strFilterCriteria + "Id = @Id AND ";
                parameters.Add(new SqlParameter("@Id", txtCriteriaWebDXId.Text));
            }
            if (!string.IsNullOrEmpty(txtCriteriaWithinDays.Text))
            {
                // int.Parse throws on text that is not a whole number.
                int intDaysValue = int.Parse(txtCriteriaWithinDays.Text);
                // Compares CreatedOn as a yyyyMMdd string against today minus N days, so the whole
                // of the cutoff day is included. With N = 7 and today 20240110, rows from 20240103
                // onward match. The fragment ends in "AND" with no trailing space, which the Trim
                // below still catches.
                strFilterCriteria = strFilterCriteria + " CONVERT(varchar, CreatedOn, 112) >= '" + DateTime.Now.AddDays(-1 * intDaysValue).ToString("yyyyMMdd") + "' AND";
            }
            // Trimming before EndsWith handles both the "AND " endings of the parameter filters
            // and the bare "AND" of the days filter. Cutting three characters removes only the
            // final AND.
            if (strFilterCriteria.Trim().EndsWith("AND"))
                strFilterCriteria = strFilterCriteria.Trim().Substring(0, strFilterCriteria.Trim().Length - 3);
            return strFilterCriteria;
        }

        /// <summary>
        /// Opens and closes a throwaway connection to check the server can be reached. Only
        /// SqlException becomes false; other exceptions, such as one from a malformed connection
        /// string, leave the method.
        /// </summary>
        private bool IsServerConnected()
        {
            using (SqlConnection connection = new SqlConnection(_connectionstring))
            {
                try
                {
                    connection.Open();
                    return true;

                }
                catch (SqlException)
                {
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Marks each empty connection box with an error text and checks all four boxes, so every
        /// missing field is flagged at once, not just the first.
        /// </summary>
        private bool Validate()
        {
            bool isValid = true;
            if (string.IsNullOrEmpty(txtDatasource.Text))
            { txtDatasource.ErrorText = "Host name is mandatory."; isValid = false; }
            if (string.IsNullOrEmpty(txtUserName.Text))
            { txtUserName.ErrorText = "Username is mandatory."; isValid = false; }
            if (string.IsNullOrEmpty(txtPassword.Text))
            { txtPassword.ErrorText = "Password is mandatory."; isValid = false; }
            if (string.IsNullOrEmpty(txtDatabase.Text))
            { txtDatabase.ErrorText = "Database is mandatory."; isValid = false; }
            return isValid;
        }

        /// <summary>
        /// Same site lookup as the sender button, but the chosen CUID goes into the receiver
        /// filter.
        /// </summary>
        private void txtCriteriaReceiverCUID_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (String.IsNullOrEmpty(_connectionstring))
                return;
            SqlConnection con = new SqlConnection(_connectionstring);
            SqlCommand cmd = new SqlCommand("SELECT CUID, Name, Version FROM Site WHERE IsExtinct = 0", con);
            cmd.CommandTimeout = 60;
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            frmLookup frm = new frmLookup(ds);
            DialogResult Selected = frm.ShowDialog();
            if (Selected != DialogResult.Cancel)
            { txtCriteriaReceiverCUID.Text = frm.SelectedDataRow["CUID"].ToString(); }
        }

        private void DbUpdate_Load(object sender, EventArgs e)
        {
            // This call must come first: it reads the database-stored credentials and also sets
            // config, which the fallback below depends on.
            _connectionstring = this.GetWEBConnFromDB();
            if (String.IsNullOrEmpty(_connectionstring))
            {
                // If no config file was loaded or it lacks the WebDB key, there is no source left
                // for the connection, so the application exits.
                if (config == null || config.ConnectionStrings.ConnectionStrings["WebDB"] == null)
                {
                    MessageBox.Show("VeldeBex Configuration file does not contain web database configuration key 'WebDB'",
                    "Web Data Status Management",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Environment.Exit(0);
                    return;
                }
                _connectionstring = config.ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString;
            }

            // The parsed parts go into read-only boxes, so the user can only view them; Test
            // connection later rebuilds the string from these values.
            if (_connectionstring.Length > 0)
            {
                SqlConnectionStringBuilder con_string = new SqlConnectionStringBuilder(_connectionstring);
                txtDatasource.Text = con_string.DataSource;
                txtUserName.Text = con_string.UserID;
                txtPassword.Text = con_string.Password;
                txtDatabase.Text = con_string.InitialCatalog;
            }
            else
            {
                txtDatasource.Text = "";
                txtDatabase.Text = "";
                txtUserName.Text = "";
                txtPassword.Text = "";
            }
        }

        /// <summary>
        /// Returns an empty string on any failure, including a missing VeldeBex.config, an unknown
        /// DatabaseType or an empty result. With no file, the DataSet has no tables, so Tables[0]
        /// throws and the catch absorbs it. The caller then falls back to the WebDB key.
        /// </summary>
        public string GetWEBConnFromDB()
        {
            DataSet WebDBCredentials = new DataSet();
            string SQLWebDBCredentialsOutput = "";
            string GinAppConName = "";
            // Used only by the Oracle branch; an AppSettings CommandTimeout value overrides the
            // default of 300.
            int CommandTimeout = 300;
            try
            {
                if (File.Exists("VeldeBex.config"))
                {
                    ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                    map.ExeConfigFilename = "VeldeBex.config";
                    config =
                        ConfigurationManager.OpenMappedExeConfiguration(map,
                        ConfigurationUserLevel.None);
                    // The connection string stored under this key points at the database that
                    // holds the web database credentials, not at the web database itself.
                    GinAppConName = config.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString;
                    
                    if(config.AppSettings.Settings.AllKeys.Contains("CommandTimeout"))
                    {
                        CommandTimeout = Convert.ToInt32(config.AppSettings.Settings["CommandTimeout"].Value);
                    }

                    // A missing DatabaseType setting makes this line throw, and the method then
                    // returns an empty string. A type other than SQL or ORACLE loads nothing.
                    if (config.AppSettings.Settings["DatabaseType"].Value.ToUpper() == "SQL")
                    {
                        SqlConnection VeldeBexConn = new SqlConnection(GinAppConName);
                        // Only rows whose EffectiveDate is on or before today are kept, and they
                        // are sorted newest first, so Rows[0] below is the latest credential set
                        // already in effect.
                        string WebDBQuery = "SELECT hostname,Port, Username,[Password], [Database], Max(EffectiveDate) FROM WebDBConfiguration where EffectiveDate <= Convert(date,GetDate()) group by hostname, Port, Username,[Password], [Database]  order by Max(EffectiveDate) desc";
                        VeldeBexConn.Open();
                        SqlCommand WebDbQryCmd = new SqlCommand(WebDBQuery, VeldeBexConn);
                        SqlDataAdapter WebDbCrdApt = new SqlDataAdapter(WebDbQryCmd);
                        WebDbCrdApt.Fill(WebDBCredentials);
                    }
                    else if (config.AppSettings.Settings["DatabaseType"].Value.ToUpper() == "ORACLE")
                    {
                        OracleConnection VeldeBexConn = new OracleConnection(GinAppConName);
                        string WebDBQuery = "SELECT hostname,Port, Username,Password, Database, Max(EffectiveDate) FROM psite_WebDB_Configuration  where EffectiveDate <= TRUNC(sysdate) group by hostname, Port, Username,Password, Database  order by Max(EffectiveDate) desc";
                        VeldeBexConn.Open();
                        OracleCommand WebDbQryCmd = new OracleCommand(WebDBQuery, VeldeBexConn);
                        WebDbQryCmd.CommandTimeout = CommandTimeout;
                        OracleDataAdapter WebDbCrdApt = new OracleDataAdapter(WebDbQryCmd);
                        WebDbCrdApt.Fill(WebDBCredentials);
                    }
                }
                // The first row is turned into an SQL Server connection string whichever database
                // it came from. Port is queried but not put into the string, and DataRow column
                // lookups ignore case here, so "HostName" matches "hostname".
                if (WebDBCredentials.Tables[0].Rows.Count > 0)
                {
                    DataRow WebDBCred = WebDBCredentials.Tables[0].Rows[0];
                    SqlConnectionStringBuilder WebDBCredbldr = new SqlConnectionStringBuilder();
                    WebDBCredbldr.DataSource = WebDBCred["HostName"].ToString();
                    WebDBCredbldr.UserID = WebDBCred["UserName"].ToString();
                    WebDBCredbldr.Password = WebDBCred["Password"].ToString();
                    WebDBCredbldr.InitialCatalog = WebDBCred["Database"].ToString();
                    
                    SQLWebDBCredentialsOutput = WebDBCredbldr.ConnectionString;
                }
                
            }
            catch (Exception )
            {
            }
            return SQLWebDBCredentialsOutput;
        }
    }
}
