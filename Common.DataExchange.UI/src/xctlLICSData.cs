/*
 * Shows license feature rows in a grid. On load it reads a connection string from a mapped config
 * file, queries the StoreParent and Store tables, and turns '#'-delimited segments of the form
 * code|yyyyMMdd|count into a DataTable bound to the grid. Any exception on that path ends in an
 * error message box rather than propagating.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Common.DataExchange.UI
{
    public partial class xctlLICSData : XtraForm
    {
        /// <summary>
        /// Created once in the constructor and reused, so each ConnectionString call overwrites the
        /// same builder's properties.
        /// </summary>
        SqlConnectionStringBuilder builder;
        Configuration config;
        /// <summary>
        /// Stays null when the mapped config has no POSLiteSQL entry.
        /// </summary>
        private string _sqlConnection;

        public xctlLICSData()
        {
            InitializeComponent();

            builder = new SqlConnectionStringBuilder();
        }

        public string ConnectionString()
        {
            builder.DataSource = "db-host.example";
            builder.UserID = "sa";
            builder.Password = "<password>";
            builder.InitialCatalog = "NPOS";
            builder.ConnectTimeout = 1000;

            return builder.ConnectionString;
        }

        private void xctlLICSData_Load(object sender, EventArgs e)
        {
            // Every failure below, such as a bad connection, an empty result table or a malformed
            // segment, lands in the catch and shows its message.
            try
            {
                ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
                configMap.ExeConfigFilename = "VeldeBex.Config";
                config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

                if (config.ConnectionStrings.ConnectionStrings["POSLiteSQL"] != null)
                    _sqlConnection = config.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString;

                using (SqlConnection con = new SqlConnection(_sqlConnection))
                {
                    con.Open();

                    string query = "SELECT LD FROM StoreParent";
                    SqlDataAdapter sda = new SqlDataAdapter(query, _sqlConnection);
                    SqlCommandBuilder cBuilder = new SqlCommandBuilder(sda);

                    DataSet ds = new DataSet();
                    sda.Fill(ds);

                    string storeQuery = "SELECT TI FROM Store";
                    SqlDataAdapter sdaStore = new SqlDataAdapter(storeQuery, _sqlConnection);
                    SqlCommandBuilder cBuilderStore = new SqlCommandBuilder(sdaStore);
                    DataSet dsStore = new DataSet();
                    sdaStore.Fill(dsStore);

                    string sTILDetails = "";
                    int indx = sTILDetails.IndexOf("#") + 1;
                    lblTILCnt.Text = sTILDetails.Substring(indx, sTILDetails.Length - indx);

                    // Only the first row's LD value is used; a table with no rows throws here.
                    var completeString = Convert.ToString(ds.Tables[0].Rows[0]["LD"]);
                    cBuilder.Dispose();
                    sda.Dispose();
                    ds = null;

                    // A null or empty value leaves the grid unbound.
                    if (string.IsNullOrEmpty(completeString))
                        return;

                    string completeData = "";
                    string str = completeData;
                    // The balancing group captures the text between a pair of '#' markers into
                    // "final", and the lazy .*? stops at the next '#', so "#F1|0|3#" yields
                    // "F1|0|3".
                    var regex = new Regex("(?<open>\\#).*?(?<final-open>\\#)");
                    var matches =
                        (from m in regex.Matches(str).Cast<Match>()
                         select m.Groups["final"].Value).ToList();

                    DataTable dt = new DataTable();
                    dt.Columns.Add("Feature Code", typeof(string));
                    dt.Columns.Add("Expiry Date", typeof(DateTime));
                    dt.Columns.Add("Count", typeof(int));
                    foreach (string balBarcode in matches)
                    {
                        string featureCode = string.Empty;
                        // Kept as the current time when the date field is "0".
                        DateTime expiryDate = DateTime.Now;
                        int count = 0;

                        // Each segment needs at least three '|'-separated parts; fewer makes the
                        // index access below throw.
                        string[] arrFeature = balBarcode.Split('|');
                        featureCode = arrFeature[0];
                        if (arrFeature[1].ToString() != "0")
                            expiryDate = DateTime.ParseExact(arrFeature[1], /*specify the input format*/"yyyyMMdd", CultureInfo.InvariantCulture);
                        if (arrFeature[2].ToString() != "0")
                            count = Convert.ToInt32(arrFeature[2]);

                        dt.Rows.Add(featureCode, expiryDate, count);
                    }

                    // Binding the table lets the grid generate its three columns from the
                    // DataTable schema.
                    xctlGridviewLICSData.DataSource = dt;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
    }
}
