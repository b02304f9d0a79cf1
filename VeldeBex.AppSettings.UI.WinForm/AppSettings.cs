/*
 * Builds a settings page of three tabs, each holding one grid that fills its page, with a Save
 * button docked below them. BindControls binds each grid to one of the model's three binding
 * sources. The base view calls BindControls again through SetDataBinding whenever the model raises
 * DataBindingChanged. Each time the view is shown, Model.Get reloads the rows the grids read.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.AppSettings.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

namespace VeldeBex.AppSettings.UI.WinForm
{
    /// <summary>
    /// The Administration settings page: one tab a category (application, backup, data sync), each
    /// a grid of its settings whose values are edited in place, saved together.
    /// </summary>
    public class AppSettings : RecordView<AppSettingsPresentation>
    {
        private readonly TabControl tabSettings = new TabControl();
        private readonly VeldeBexFlexGrid flxApplicationSettings = new VeldeBexFlexGrid();
        private readonly VeldeBexFlexGrid flxBackupSettings = new VeldeBexFlexGrid();
        private readonly VeldeBexFlexGrid flxDataSyncSettings = new VeldeBexFlexGrid();
        private readonly VeldeBexC1Button btnSave = new VeldeBexC1Button();

        public AppSettings(AppSettingsPresentation pmodel)
            : base(pmodel, null)
        {
            Size = new Size(720, 480);
            tabSettings.Name = "tabSettings";
            tabSettings.Dock = DockStyle.Fill;
            AddTab("Application", flxApplicationSettings, "flxApplicationSettings");
            AddTab("Backup", flxBackupSettings, "flxBackupSettings");
            AddTab("Data Sync", flxDataSyncSettings, "flxDataSyncSettings");
            // The fill-docked tab control is added before the bottom-docked button, so docking
            // lays out the button's strip first and the tabs take the space that remains.
            Controls.Add(tabSettings);

            btnSave.Name = "btnSave";
            btnSave.Text = "&Save";
            btnSave.Dock = DockStyle.Bottom;
            // An exception from Model.Save goes to the "WinFormUIPolicy" handler and is rethrown
            // only when that policy asks for it.
            btnSave.Click += delegate { RunWithPolicy(Model.Save); };
            Controls.Add(btnSave);
        }

        private void AddTab(string caption, VeldeBexFlexGrid grid, string name)
        {
            TabPage page = new TabPage(caption);
            grid.Name = name;
            grid.Dock = DockStyle.Fill;
            page.Controls.Add(grid);
            tabSettings.TabPages.Add(page);
        }

        protected override void BindControls()
        {
            Bind(flxApplicationSettings, Model.ApplicationSettings);
            Bind(flxBackupSettings, Model.BackupSettings);
            Bind(flxDataSyncSettings, Model.DataSyncSettings);
        }

        private static void Bind(VeldeBexFlexGrid grid, BindingSource settings)
        {
            // An empty data member binds the grid to the binding source's own list, so any Filter
            // the model sets on it limits the rows shown.
            grid.SetDataBinding(settings, "");
        }

        protected override void ViewPart_Showing()
        {
            // Settings are read again on every showing, not only the first.
            Model.Get();
        }
    }
}
