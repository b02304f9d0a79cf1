/*
 * Builds a read-only grid and fills it in the constructor with one row per user session on the
 * database the connection string opens, sorted by host and then program.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DatabaseLocator
{
    /// <summary>
    /// Lists the user sessions connected to the configured database. The list is read when the
    /// form is made, so a failure reaches the caller.
    /// </summary>
    public class ConnectedUsersView : Form
    {
        private DataGridView gridUsers;

        public ConnectedUsersView()
        {
            gridUsers = new DataGridView();
            gridUsers.Dock = DockStyle.Fill;
            gridUsers.ReadOnly = true;
            gridUsers.AllowUserToAddRows = false;
            gridUsers.AllowUserToDeleteRows = false;
            gridUsers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            Controls.Add(gridUsers);
            ClientSize = new System.Drawing.Size(700, 400);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Connected Users";

            // DB_ID() without an argument is the connection's current database, and
            // is_user_process = 1 leaves out system sessions; the aliases become the grid's column
            // headers.
            string sql = "SELECT es.host_name AS [Host], es.program_name AS [Program], es.login_name AS [Login], " +
                "es.login_time AS [Login Time], es.status AS [Status] FROM sys.dm_exec_sessions AS es " +
                "WHERE es.is_user_process = 1 AND es.database_id = DB_ID() ORDER BY es.host_name, es.program_name";
            DataTable table = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, VeldeBex.AppContext.ConnectionString))
                adapter.Fill(table);
            gridUsers.DataSource = table;
        }
    }
}
