using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Common.DataSync.Business;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Common.DataExchange.UI
{
    /// <summary>
    /// Synchronize Now: one manual data exchange session with the parent, as Setup's step runs it
    /// (058's Sync), its status lines and the errors it logs shown up to the session's end or the
    /// error that stopped it.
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
            // The errors the session logs (and goes on after) are shown as Setup's step 3 shows them.
            bool syncError = false;
            EventHandler<GlobalEventArgs> logError = (sender, e) => { syncError = true; AppendStatusText("ERROR: " + e.EventData.ToString().TrimEnd()); };
            ApplicationEventBroker.Instance.RegisterSubscriber("AfterLogError", logError);
            AppendStatusText("Starting synchronization with parent...");
            try
            {
                sync.Execute(null);
                AppendStatusText(syncError ? "Synchronization completed with Errors. Please see log file." : "Synchronization complete.");
            }
            catch (Exception ex)
            {
                AppendStatusText("ERROR: " + ex.Message);
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
            finally
            {
                ApplicationEventBroker.Instance.UnregisterSubscriber("AfterLogError", logError);
            }
        }

        private void AppendStatusText(string text)
        {
            txtStatus.AppendText(DateTime.Now.ToString("HH:mm:ss > ") + text + Environment.NewLine);
        }
    }
}
