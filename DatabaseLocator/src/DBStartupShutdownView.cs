using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DatabaseLocator
{
    /// <summary>
    /// Lists the start and stop entries ("SQL Server is starting/terminating ...") of the server's
    /// current error log. The list is read when the form is made, so a failure reaches the caller.
    /// </summary>
    public class DBStartupShutdownView : Form
    {
        private DataGridView gridHistory;

        public DBStartupShutdownView()
        {
            gridHistory = new DataGridView();
            gridHistory.Dock = DockStyle.Fill;
            gridHistory.ReadOnly = true;
            gridHistory.AllowUserToAddRows = false;
            gridHistory.AllowUserToDeleteRows = false;
            gridHistory.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            Controls.Add(gridHistory);
            ClientSize = new System.Drawing.Size(800, 400);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Database Startup/Shutdown History";

            DataTable table = new DataTable();
            using (SqlConnection connection = new SqlConnection(VeldeBex.AppContext.ConnectionString))
            using (SqlCommand command = new SqlCommand("sp_readerrorlog", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                // Log 0 is the current error log; type 1 is the SQL Server log (2 would be the Agent's).
                command.Parameters.AddWithValue("@p1", 0);
                command.Parameters.AddWithValue("@p2", 1);
                command.Parameters.AddWithValue("@p3", "SQL Server is");
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    adapter.Fill(table);
            }
            gridHistory.DataSource = table;
        }
    }
}
