using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Common.DataSync.Business;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Common.DataExchange.UI
{
    /// <summary>
    /// Synchronize Now: one manual data exchange session with the parent, as Setup's step runs it
    /// (058's Sync), its status lines shown up to the session's end or the error that stopped it.
    /// </summary>
    public class DataSyncStatus : ViewPart
    {
        private TextBox txtStatus;
        private VeldeBexC1Button btnClose;

        public DataSyncStatus()
        {
            txtStatus = new TextBox { Name = "txtStatus", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            btnClose = new VeldeBexC1Button { Name = "btnClose", Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            CancelButton = btnClose;
            Controls.Add(txtStatus);
            Controls.Add(btnClose);
            Size = new Size(600, 320);
            DisplayName = "Data Synchronization";
        }

        protected override void ViewPart_Showing()
        {
            Sync sync = new Sync(new List<string>());
            sync.SyncStatusUpdated += (sender, e) => AppendStatusText(e.Status);
            AppendStatusText("Starting synchronization with parent...");
            try
            {
                sync.Execute(null);
                AppendStatusText("Synchronization complete.");
            }
            catch (Exception ex)
            {
                AppendStatusText("ERROR: " + ex.Message);
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }

        private void AppendStatusText(string text)
        {
            txtStatus.AppendText(DateTime.Now.ToString("HH:mm:ss > ") + text + Environment.NewLine);
        }
    }
}
