/*
 * Builds its grid and buttons in code, then fills the grid from v_Terminal through LoadServers,
 * using the connection string of VeldeBex.AppContext. The clear button writes IsServer = 0 for
 * each selected row over one shared connection and then calls LoadServers again, so the cleared
 * terminals drop out of the list. Errors while clearing go to a message box instead of the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DatabaseLocator
{
    /// <summary>
    /// Lists the terminals marked as application server and clears the mark of the selected ones,
    /// for machines that no longer serve. The list is read when the form is made, so a failure
    /// reaches the caller.
    /// </summary>
    public class ApplicationServersView : Form
    {
        private DataGridView gridServers;
        private Button btnClear;
        private Button btnClose;

        public ApplicationServersView()
        {
            gridServers = new DataGridView();
            gridServers.Dock = DockStyle.Fill;
            gridServers.ReadOnly = true;
            gridServers.AllowUserToAddRows = false;
            gridServers.AllowUserToDeleteRows = false;
            // Whole-row selection matters because btnClear_Click reads SelectedRows, which only
            // lists rows selected in full.
            gridServers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridServers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            btnClear = new Button();
            btnClear.Text = "Clear Selected";
            btnClear.Width = 110;
            btnClear.Click += new EventHandler(btnClear_Click);
            btnClose = new Button();
            btnClose.Text = "Close";
            btnClose.DialogResult = DialogResult.Cancel;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            // Right-to-left flow puts Close, added first, at the far right with Clear to its left.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 36;
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnClear);

            Controls.Add(gridServers);
            Controls.Add(buttons);
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(500, 300);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Application Servers";

            LoadServers();
        }

        private void LoadServers()
        {
            DataTable table = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter("SELECT TerminalId, TerminalName FROM v_Terminal WHERE IsServer = 1 ORDER BY TerminalName", VeldeBex.AppContext.ConnectionString))
                adapter.Fill(table);
            gridServers.DataSource = table;
            // The grid makes its columns from the table once DataSource is set; TerminalId is
            // hidden but kept, since btnClear_Click reads it from each row.
            gridServers.Columns["TerminalId"].Visible = false;
            gridServers.Columns["TerminalName"].HeaderText = "Terminal";
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // With nothing selected, no connection is opened.
            if (gridServers.SelectedRows.Count == 0)
                return;

            try
            {
                using (SqlConnection connection = new SqlConnection(VeldeBex.AppContext.ConnectionString))
                {
                    connection.Open();
                    foreach (DataGridViewRow row in gridServers.SelectedRows)
                    {
                        // One parameterized UPDATE per selected row, with no transaction around
                        // them: if one throws, the rows before it stay cleared and LoadServers is
                        // skipped.
                        SqlCommand command = new SqlCommand("UPDATE v_Terminal SET IsServer = 0 WHERE TerminalId = @TerminalId", connection);
                        command.Parameters.AddWithValue("@TerminalId", row.Cells["TerminalId"].Value);
                        command.ExecuteNonQuery();
                    }
                }
                // Reloading after the connection is closed shows the list as the database now
                // holds it.
                LoadServers();
            }
            catch (Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("An error occured.\n\n" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }
    }
}
