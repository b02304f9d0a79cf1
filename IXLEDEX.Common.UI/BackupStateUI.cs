/*
 * Shows a fixed-size dialog that asks SystemInfoGatherer for a data state verdict and lists each
 * compared value twice, once as recorded in the data-state file and once as read from the
 * database. ShowState runs when the form loads and again after a reset, clearing and refilling the
 * list each time. The reset button is visible only when the constructor receives true. It deletes
 * the file under the application path and writes a new one stamped with the current time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Common.UI
{
    /// <summary>
    /// Shows the data state of the local database against the data-state file, side by side.
    /// In reset mode (the "ResetDataState" app setting) the state can be reset: the file is
    /// stamped again from the database.
    /// </summary>
    public class BackupStateUI : Form
    {
        private readonly bool _resetMode;

        private Label lblState;
        private ListView lvwValues;
        private Button btnReset;
        private Button btnClose;

        public BackupStateUI(bool resetMode)
        {
            _resetMode = resetMode;
            InitializeComponent();
            btnReset.Visible = _resetMode;
            // Reading the state on Load puts off the file and database checks until the form is
            // shown.
            Load += delegate { ShowState(); };
        }

        private static string DataStateFilePath
        {
            get { return Path.Combine(AppContext.ApplicationPath, SystemInfoGatherer.DataStateFileName); }
        }

        private void ShowState()
        {
            DataStateInfo info;
            // CheckDataState gives the verdict and fills info through the out parameter with both
            // sides of every value.
            DataStates state = SystemInfoGatherer.CheckDataState(out info);

            lblState.Text = Describe(state);
            // Only IsConsistent shows green; every other state, including an unknown one, shows
            // dark red.
            lblState.ForeColor = state == DataStates.IsConsistent ? Color.DarkGreen : Color.DarkRed;

            lvwValues.Items.Clear();
            AddRow("Store name", info.storeNameFromFile, info.storeNameFromDB);
            AddRow("Store CUID", info.storeCUIDFromFile, info.storeCUIDFromDB);
            AddRow("Data version", info.dbVersionFromFile, info.dbVersionFromDB);
            AddRow("CP", info.CPvalueFromFile, info.CPvalueFromDB);
            // The send and receive ids are not strings, so they are formatted before reaching
            // AddRow.
            AddRow("Last data sent", info.LastDXSendIDFromFile.ToString(), info.LastDXSendIDFromDB.ToString());
            AddRow("Last data received", info.LastDXReceiveIDFromFile.ToString(), info.LastDXReceiveIDFromDB.ToString());
        }

        private void AddRow(string name, string fromFile, string fromDatabase)
        {
            ListViewItem item = new ListViewItem(name);
            // A null on either side becomes an empty cell, so every row keeps three columns.
            item.SubItems.Add(fromFile ?? string.Empty);
            item.SubItems.Add(fromDatabase ?? string.Empty);
            lvwValues.Items.Add(item);
        }

        private static string Describe(DataStates state)
        {
            switch (state)
            {
                case DataStates.IsConsistent:
                    return "The local data is consistent with the last recorded data state.";
                case DataStates.OutOfSyncLocal:
                    return "The local data is behind the last recorded data state. The data may have been restored from an older backup. Please run SYNC once.";
                case DataStates.ConnectingDescrepencyExists:
                    return "The recorded data state belongs to another store. Please run SYNC once.";
                case DataStates.DirtyDataExists:
                    return "The data version of the local database differs from the recorded data state. Please run SYNC once.";
                case DataStates.DataRestorationFaulty:
                    return "The recorded data state is damaged. Please run SYNC once.";
                // Any state not named above falls here and gets the generic advice to run SYNC.
                default:
                    return "The data state could not be determined. Please run SYNC once.";
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Only an explicit Yes goes on; No or closing the message box leaves the file
            // untouched.
            if (WindowsHelper.ShowMessage("The data state will be recorded again from the local database. Continue?",
                MessageBoxIcon.Question, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            try
            {
                string path = DataStateFilePath;
                // The old file is removed before WriteDataState writes a new one at the same path
                // with DateTime.Now.
                if (File.Exists(path))
                    File.Delete(path);
                SystemInfoGatherer.WriteDataState(path, DateTime.Now);
                Logger.LogToFile("Data state reset from the local database.");
                // Runs the check again so the list shows the state just recorded, and only then
                // confirms.
                ShowState();
                WindowsHelper.ShowMessage("The data state has been reset.", MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // A failure in deleting, writing or refreshing is logged and shown with its
                // message, and the dialog stays open.
                Logger.LogError(ex);
                WindowsHelper.ShowMessage("The data state could not be reset.\n\nReason: " + ex.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// btnClose has no click handler: through its DialogResult of Cancel and as CancelButton,
        /// which also catches Escape, it closes the dialog when the form is shown with ShowDialog.
        /// </summary>
        private void InitializeComponent()
        {
            lblState = new Label();
            lvwValues = new ListView();
            btnReset = new Button();
            btnClose = new Button();
            SuspendLayout();

            lblState.Location = new Point(12, 12);
            lblState.Size = new Size(456, 40);

            lvwValues.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvwValues.Columns.Add("Value", 140);
            lvwValues.Columns.Add("Recorded", 150);
            lvwValues.Columns.Add("Database", 150);
            lvwValues.FullRowSelect = true;
            lvwValues.Location = new Point(12, 58);
            lvwValues.Size = new Size(456, 150);
            lvwValues.View = View.Details;

            btnReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnReset.Location = new Point(242, 220);
            btnReset.Name = "btnReset";
            btnReset.Size = new Size(130, 25);
            btnReset.Text = "&Reset Data State";
            btnReset.Click += new EventHandler(btnReset_Click);

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(378, 220);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(90, 25);
            btnClose.Text = "&Close";

            CancelButton = btnClose;
            ClientSize = new Size(480, 257);
            Controls.AddRange(new Control[] { lblState, lvwValues, btnReset, btnClose });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BackupStateUI";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Data State Checker";
            ResumeLayout(false);
        }
    }
}
