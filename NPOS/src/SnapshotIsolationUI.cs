/*
 * Offers to switch on snapshot isolation for the database named in the application's connection
 * string. The database name is read once, when the dialog is built. Enable opens its own
 * connection, runs ALTER DATABASE with that name quoted as an identifier, logs the change and
 * closes the dialog with OK. If it fails, the error is logged and shown, and the dialog stays open
 * so Enable can be tried again.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using AppContext = VeldeBex.AppContext;

namespace NPOSMain
{
    /// <summary>
    /// Shown when snapshot isolation is off for the POS database; Enable switches it on.
    /// Startup goes on whatever is chosen.
    /// </summary>
    public class SnapshotIsolationUI : InfoDialog
    {
        private readonly string _databaseName;

        public SnapshotIsolationUI()
            : base("TORDARIX POS - Database setting",
                "Snapshot isolation is not enabled for the TORDARIX POS database.\n\n" +
                "TORDARIX POS needs it so that reports and synchronisation do not block billing. " +
                "Click 'Enable' to switch it on now (no other program may use the database meanwhile), " +
                "or ask the system administrator to enable it.")
        {
            // The name is read here, not on each click, so the SQL and the log line always use the
            // same catalog that the dialog started with.
            _databaseName = new SqlConnectionStringBuilder(AppContext.ConnectionString).InitialCatalog;
            AddButton("&Enable", btnEnable_Click);
        }

        /// <summary>
        /// Doubling every closing bracket keeps the whole name inside the brackets. For example, a
        /// name Shop]X is quoted as [Shop]]X], so the bracket cannot end the identifier early.
        /// </summary>
        private void btnEnable_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // A database name cannot be a parameter; it is quoted as an identifier instead.
                string sql = "ALTER DATABASE [" + _databaseName.Replace("]", "]]") + "] SET ALLOW_SNAPSHOT_ISOLATION ON";
                using (SqlConnection connection = new SqlConnection(AppContext.ConnectionString))
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                Logger.LogToFile("Snapshot isolation enabled for database " + _databaseName + ".");
                WindowsHelper.ShowMessage("Snapshot isolation has been enabled.", MessageBoxIcon.Information);
                // DialogResult is set only on success, so the caller sees OK only when the ALTER
                // statement ran without an exception.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                WindowsHelper.ShowMessage("Snapshot isolation could not be enabled.\n\nReason: " + ex.Message, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block puts the cursor back on both paths, after the success or error
                // message box has been closed.
                Cursor = Cursors.Default;
            }
        }
    }
}
