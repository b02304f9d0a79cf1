/*
 * Shows the times, locations and file dates of the last full and differential backups as caption
 * and label rows in the base view's two-column table. A red notification row without a caption
 * sits below them, and a Refresh button is docked at the bottom. BindControls binds each label to
 * a model property named by string. Showing the view, and any DataBindingChanged from the model,
 * clears those bindings and adds them again.
 */
using System.Drawing;
using System.Windows.Forms;
using IXLEDEX.SQLDBManager;
using VeldeBex.Windows.Forms.Composite;

namespace VeldeBex.SQLDBManager.UI.WinForm
{
    /// <summary>
    /// The Administration database page: the last full and differential backups (times and
    /// locations), the backup files found and the notification about the full backup file, read
    /// again on Refresh.
    /// </summary>
    public class DatabaseInfo : RecordView<BackupPresentation>
    {
        private readonly Label lblLastFullBackupStartTime = new Label();
        private readonly Label lblLastFullBackupEndTime = new Label();
        private readonly Label lblLastFullBackupLocation = new Label();
        private readonly Label lblFullBackupFileCreatedOn = new Label();
        private readonly Label lblFullBackupFileModifiedOn = new Label();
        private readonly Label lblLastDifferentialBackupStartTime = new Label();
        private readonly Label lblLastDifferentialBackupEndTime = new Label();
        private readonly Label lblLastDifferentialBackupLocation = new Label();
        private readonly Label lblDiffBackupFileCreatedOn = new Label();
        private readonly Label lblDiffBackupFileModifiedOn = new Label();
        private readonly Label lblFullBackupNotification = new Label();
        private readonly Button btnRefresh = new Button();

        public DatabaseInfo(BackupPresentation pmodel)
            : base(pmodel, null)
        {
            // When a region shows this view in a window that sizes itself to the view, this size
            // becomes the window's client size.
            Size = new Size(600, 360);
            // The first AddRow creates the fill-docked field table. It is added before the Refresh
            // button, so the button gets its bottom strip and the table takes the rest.
            AddRow("Last full backup started:", Named(lblLastFullBackupStartTime, "lblLastFullBackupStartTime"));
            AddRow("Last full backup ended:", Named(lblLastFullBackupEndTime, "lblLastFullBackupEndTime"));
            AddRow("Full backup location:", Named(lblLastFullBackupLocation, "lblLastFullBackupLocation"));
            AddRow("Full backup file created:", Named(lblFullBackupFileCreatedOn, "lblFullBackupFileCreatedOn"));
            AddRow("Full backup file modified:", Named(lblFullBackupFileModifiedOn, "lblFullBackupFileModifiedOn"));
            AddRow("Last differential backup started:", Named(lblLastDifferentialBackupStartTime, "lblLastDifferentialBackupStartTime"));
            AddRow("Last differential backup ended:", Named(lblLastDifferentialBackupEndTime, "lblLastDifferentialBackupEndTime"));
            AddRow("Differential backup location:", Named(lblLastDifferentialBackupLocation, "lblLastDifferentialBackupLocation"));
            AddRow("Differential backup file created:", Named(lblDiffBackupFileCreatedOn, "lblDiffBackupFileCreatedOn"));
            AddRow("Differential backup file modified:", Named(lblDiffBackupFileModifiedOn, "lblDiffBackupFileModifiedOn"));
            lblFullBackupNotification.ForeColor = Color.Red;
            // An empty caption keeps the notification in the control column, lined up with the
            // other values.
            AddRow("", Named(lblFullBackupNotification, "lblFullBackupNotification"));

            btnRefresh.Name = "btnRefresh";
            btnRefresh.Text = "&Refresh";
            btnRefresh.Dock = DockStyle.Bottom;
            // Refresh runs under the "WinFormUIPolicy" exception policy, which decides whether a
            // failure is rethrown.
            btnRefresh.Click += delegate { RunWithPolicy(Model.RefreshBackupInformation); };
            Controls.Add(btnRefresh);
        }

        /// <summary>
        /// Returns the same label, so it can be named and sized inline inside an AddRow call.
        /// </summary>
        private static Label Named(Label label, string name)
        {
            label.Name = name;
            label.AutoSize = true;
            return label;
        }

        protected override void BindControls()
        {
            // Each binding names a model property by string, so renaming a property of
            // BackupPresentation requires the matching string here to change too.
            lblLastFullBackupStartTime.DataBindings.Add("Text", Model, "LastFullBackupStartTimeFormatted");
            lblLastFullBackupEndTime.DataBindings.Add("Text", Model, "LastFullBackupEndTimeFormatted");
            lblLastFullBackupLocation.DataBindings.Add("Text", Model, "LastFullBackupLocation");
            lblFullBackupFileCreatedOn.DataBindings.Add("Text", Model, "FullBackupFileCreatedOn");
            lblFullBackupFileModifiedOn.DataBindings.Add("Text", Model, "FullBackupFileModifiedOn");
            lblLastDifferentialBackupStartTime.DataBindings.Add("Text", Model, "LastDifferentialBackupStartTimeFormatted");
            lblLastDifferentialBackupEndTime.DataBindings.Add("Text", Model, "LastDifferentialBackupEndTimeFormatted");
            lblLastDifferentialBackupLocation.DataBindings.Add("Text", Model, "LastDifferentialBackupLocation");
            lblDiffBackupFileCreatedOn.DataBindings.Add("Text", Model, "DiffBackupFileCreatedOn");
            lblDiffBackupFileModifiedOn.DataBindings.Add("Text", Model, "DiffBackupFileModifiedOn");
            lblFullBackupNotification.DataBindings.Add("Text", Model, "FullBackupNotification");
            // Visible is bound as well, so the notification appears only when the model's flag is
            // set.
            lblFullBackupNotification.DataBindings.Add("Visible", Model, "FullBackupNotificationVisible");
            // Binding the view's DisplayName lets a window or tab caption, which the region takes
            // from that name, follow the model's.
            DataBindings.Add("DisplayName", Model, "DisplayName");
        }

        protected override void ViewPart_Showing()
        {
            // SetDataBinding clears the existing bindings first, so showing the view again does
            // not add a second binding to the same property, which DataBindings rejects.
            SetDataBinding();
        }
    }
}
