using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using NPOSMain;
using NPOSMain.Views;
using IXLEDEX.Security.Business;
using NPOS.Types.MyStore;
using VeldeBex.Windows.Forms.Composite;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The end of the program's start: the login authenticates the user and asks the licence
    /// server, which refuses, so the start goes no further.
    /// </summary>
    [Collection("Program database")]
    public class ProgramStartTests
    {
        public ProgramStartTests()
        {
            TestData.RegisterTypes();
        }

        [Fact]
        public void LoginAuthenticatesButTheLicenceIsRefused()
        {
            frmLogin login = null;
            int messages = 0;
            // The login runs on a UI thread of its own, as Main's ShowDialog does, so whatever
            // it leaves on its thread stays there.
            RunOnUIThread(() =>
            {
                login = new frmLogin();
                login.Show();
                login.Controls.Find("txtUserName", true)[0].Text = "admin";
                login.Controls.Find("txtPassword", true)[0].Text = "admin";
                messages = Dialogs.CloseWhile(() => ((Button)login.Controls.Find("btnOK", true)[0]).PerformClick());
            });

            Assert.False(login._islicensed);
            Assert.Equal(1, messages);
            Assert.Equal(DialogResult.Cancel, login.DialogResult);
        }

        [Fact]
        public void MainFormOpensWithItsAreasBehindTheLogin()
        {
            LogInAsAdmin();
            MakeFirstFullBackup();

            bool open = false, administration = false;
            int messages = 0;
            string[] missing = null;
            RunOnUIThread(() =>
            {
                NPOSMainForm main = NewMainForm();
                messages = Dialogs.CloseWhile(() =>
                {
                    main.Show();
                    Application.DoEvents();
                });
                open = !main.IsDisposed && main.Visible;
                missing = new[] { "btnBackOffice", "btnAdmin", "btnPOS" }.Where(name => main.Controls.Find(name, true).Length == 0).ToArray();
                // This machine is the store server (the scheduler service is installed), so the
                // admin's main form opens on the Administration area.
                administration = AllControls(main).OfType<NPOSAdministration>().Any(view => view.Visible);
                if (!main.IsDisposed)
                    main.Close();
            });

            Assert.Equal(0, messages);
            Assert.True(open);
            Assert.Empty(missing);
            Assert.True(administration);
        }

        [Fact]
        public void AdministrationOpensWithItsTree()
        {
            LogInAsAdmin();
            MakeFirstFullBackup();

            int messages = 0, nodes = 0, images = 0;
            RunOnUIThread(() =>
            {
                // As NPOSMainForm.ShowAdmin builds it.
                NPOSAdministration admin = null;
                messages = Dialogs.CloseWhile(() =>
                {
                    admin = new NPOSAdministration();
                    Application.DoEvents();
                });
                TreeView tree = (TreeView)admin.Controls.Find("treeMenu", true)[0];
                nodes = tree.Nodes.Count;
                images = tree.ImageList.Images.Count;
                admin.Dispose();
            });

            Assert.Equal(0, messages);
            Assert.True(nodes > 0);
            // The 13 placeholder images of the form's resources, one for each key it names.
            Assert.Equal(13, images);
        }

        /// <summary>
        /// The Back Office menu items whose screens stand in parts out of the build (README.md),
        /// or in no part (EMR history, whose menu is hidden).
        /// </summary>
        private static readonly string[] ItemsOutOfBuild = { "EMRTransactionHistory" };

        [Fact]
        public void BackOfficeMenuOpensEachItem()
        {
            LogInAsAdmin();
            MakeFirstFullBackup();

            var failed = new System.Collections.Generic.List<string>();
            RunOnUIThread(() =>
            {
                NPOSMainForm main = NewMainForm();
                Dialogs.CloseWhile(() =>
                {
                    main.Show();
                    Application.DoEvents();
                });
                // Each item of the Back Office menu that names a screen, as the user clicks it: its
                // screen is registered and opens (a modal one in its window) without an error.
                foreach (ToolStripMenuItem item in AllControls(main).OfType<MenuStrip>().SelectMany(menu => MenuItems(menu.Items)).ToList())
                {
                    VeldeBex.Windows.Forms.MenuMetaData tag = new VeldeBex.Windows.Forms.MenuMetaData(Convert.ToString(item.Tag));
                    if (string.IsNullOrEmpty(tag.ViewName) || ItemsOutOfBuild.Contains(tag.ModuleShortCode.Trim()))
                        continue;
                    // The session manager's item has a click handler of its own, which builds its
                    // presenter without the view name.
                    bool registered = tag.ModuleShortCode == "POSSessionManager" || (tag.DesignedWithPresenter
                        ? VeldeBex.Unity.Instance.IsRegistered<VeldeBex.Windows.Forms.CompositeUI.PresenterBase>(tag.ModuleShortCode)
                        : VeldeBex.Unity.Instance.IsRegistered<VeldeBex.Windows.Forms.Composite.ViewPart>(tag.ViewName));
                    var dialogs = new System.Collections.Generic.List<Form>();
                    Exception error = Record.Exception(() => Dialogs.CloseWhile(() =>
                    {
                        item.PerformClick();
                        Application.DoEvents();
                    }, dialogs));
                    if (!registered || error != null || dialogs.Any(Dialogs.IsMessage))
                        failed.Add(tag.ModuleShortCode + (registered ? "" : " (not registered)") + (error == null ? "" : " " + error.GetBaseException().Message));
                }
                if (!main.IsDisposed)
                    main.Close();
            });

            Assert.True(failed.Count == 0, string.Join("; ", failed));
        }

        /// <summary>
        /// A main form as Main opens it. The region manager is one per program: the regions of a
        /// main form opened before in this run (and all other regions) are given up first, as a
        /// new start would have.
        /// </summary>
        private static NPOSMainForm NewMainForm()
        {
            var regions = (System.Collections.IDictionary)typeof(RegionManager).GetField("_regions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(RegionManager.Instance);
            foreach (string region in regions.Keys.Cast<string>().ToList())
                RegionManager.Instance.UnregisterRegion(region);
            return new NPOSMainForm();
        }

        private static System.Collections.Generic.IEnumerable<ToolStripMenuItem> MenuItems(ToolStripItemCollection items)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                yield return item;
                foreach (ToolStripMenuItem child in MenuItems(item.DropDownItems))
                    yield return child;
            }
        }

        /// <summary>Logs admin in as the login would and sets Main's store information.</summary>
        private static void LogInAsAdmin()
        {
            // The login is passed over (the licence is refused): admin is logged in as the login
            // would, and Main's store information and settings are set as Main sets them.
            NPOSUser user = new NPOSUser();
            user.Login("admin", "admin");
            AppContext.User = user;
            Thread.CurrentPrincipal = user;
            typeof(NPOSMainForm).Assembly.GetType("NPOSMain.Program").GetField("_myStoreInfo", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, MyStoreInfo.Get());
            // Main's SMS gateway setting, as Main makes it when the store has its gateway from the
            // head office (a gateway on this machine; nothing is sent).
            AppContext.AddSetting("SMSGatewaySettings", new IXLEDEX.SharedBusiness.Business.SMSGatewaySettings { URL = "http://127.0.0.1/sms", HTTPRequestTimeout = 5000 });
        }

        /// <summary>Makes the first full backup that Administration's Database page expects.</summary>
        private static void MakeFirstFullBackup()
        {
            // The first full backup, at the file that the backup class of part 086 names at the
            // primary backup path. Administration -> System -> Database starts DBBackup, whose
            // BackupManager takes it only while the scheduler service is stopped (see
            // SideProgramsTests); here the backup class's own data access takes it.
            IXLEDEX.SQLDBManager.Backup backup = new IXLEDEX.SQLDBManager.Backup();
            string fullBackupFile = Path.Combine(AppContext.ApplicationPath, "Backup", "POSFullBackup_" + MyStoreInfo.Get().CUID + ".bak");
            // Backup's constructor makes the folder only when the application setting
            // BackupCopyLocation exists, which the seed lacks.
            Directory.CreateDirectory(Path.GetDirectoryName(fullBackupFile));
            new IXLEDEX.SQLDBManager.BackRestDataAccess(null).PerformFullBackup(fullBackupFile);
            backup.Refresh();
            Assert.True(backup.LastFullBackupEndTime.HasValue);
            Assert.True(File.Exists(fullBackupFile));
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        private static void RunOnUIThread(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new AggregateException(error);
        }
    }
}
