/*
 * Exercises the Administration pages against the program database, in two ways. Some tests drive a
 * page through the Views helpers: they show it, press its buttons and read its controls. Others
 * resolve a presentation from the Unity container and call Get, edit its bound rows, then call
 * Save. Modal messages raised during a save are handled by Dialogs, and each result is checked
 * with a TestData query. Tests that insert their own rows delete them in finally blocks. The
 * private helpers Row, Type and Tick act like the user editing a bound row, a text box or a check
 * box cell.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.Practices.Unity;
using VeldeBex.AppSettings.UI.WinForm.Presentation;
using VeldeBex.Core;
using VeldeBex.Lists.UI.WinForm.Presentation;
using VeldeBex.Security.UI.WinForm.Presentation;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Common.DataExchange.UI.Presenter;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The Administration tree's pages, each opened by the name its node resolves, behind the
    /// login: what each edits is saved and read back from the database.
    /// </summary>
    [Collection("Program database")]
    public class AdministrationPagesTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this admin login runs before
        /// every test.
        /// </summary>
        public AdministrationPagesTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void RoleWithOneRightIsSavedAndReadBack()
        {
            // The unique name lets the final query pick out only the role this test creates.
            string name = TestData.UniqueName("Role");
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("SecurityRoleList");
            Views.Press(list, "btnAdd");
            // Single needs exactly one ViewPart docked in the root window after Add, so an edit
            // page left open there makes this line throw.
            ViewPart view = root.Controls.OfType<ViewPart>().Single();
            Type(view, "txtName", name);
            C1FlexGrid menus = Views.Find<C1FlexGrid>(view, "flxMenu");
            // The search starts at the first non-fixed row in the MenuName column. The three flags
            // ask for a case-insensitive, whole-cell match with no wrap-around.
            int admin = menus.FindRow("Administration", menus.Rows.Fixed, menus.Cols["MenuName"].Index, false, true, false);
            Tick(menus, admin, "Selected");
            // Row 1 is ticked blindly, so the assertion below holds only if that row is the Add
            // operation.
            Tick(Views.Find<C1FlexGrid>(view, "flxOperations"), 1, "Selected");

            // CloseWhile handles the dialogs that appear while OK runs, and the save is expected
            // to raise exactly one.
            int messages = Dialogs.CloseWhile(() => Views.Press(view, "btnOK"));

            Assert.Equal(1, messages);
            // The joins lead from the role through RoleMenu to its menu, and through
            // RoleMenuOperation to the operation. The || joins the two names so that one value
            // carries the menu and its right together.
            Assert.Equal("Administration:Add", Convert.ToString(TestData.Read(
                "SELECT m.MenuName || ':' || o.AppOperationName FROM Role r JOIN RoleMenu rm ON rm.RoleId = r.Id" +
                " JOIN MDMenu m ON m.Id = rm.MenuId JOIN RoleMenuOperation ro ON ro.RoleMenuId = rm.Id" +
                " JOIN MDAppOperation o ON o.Id = ro.AppOperationId WHERE r.RoleName = @name", "@name", name)));
        }

        [Fact]
        public void SavedRoleOpensWithItsRight()
        {
            string name = TestData.UniqueName("Role");
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("SecurityRoleList");
            Views.Press(list, "btnAdd");
            ViewPart view = root.Controls.OfType<ViewPart>().Single();
            Type(view, "txtName", name);
            C1FlexGrid menus = Views.Find<C1FlexGrid>(view, "flxMenu");
            Tick(menus, menus.FindRow("Administration", menus.Rows.Fixed, menus.Cols["MenuName"].Index, false, true, false), "Selected");
            Dialogs.CloseWhile(() => Views.Press(view, "btnOK"));
            // The edit view is removed by its registered name so that the later Single finds only
            // the view opened by Edit.
            view.HostRegion.RemoveView(view.RegisteredName);
            list = Views.Show("SecurityRoleList");

            // Open is given the list, the RoleName column, the new role's name and btnEdit, so the
            // saved role is the one reopened.
            Views.Open(list, "RoleName", name, "btnEdit");

            view = root.Controls.OfType<ViewPart>().Single();
            Assert.Equal(name, Views.Find<Control>(view, "txtName").Text);
            menus = Views.Find<C1FlexGrid>(view, "flxMenu");
            // The Selected cell must hold a boxed bool true, not merely a truthy value, for
            // Assert.Equal to pass.
            Assert.Equal(true, menus[menus.FindRow("Administration", menus.Rows.Fixed, menus.Cols["MenuName"].Index, false, true, false), "Selected"]);
        }

        [Fact]
        public void TerminalOpensWithItsPOSMode()
        {
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("Terminal");
            // No row is chosen, so Edit opens the list's current row. That terminal is expected to
            // be in Billing mode.
            Views.Press(list, "btnEdit");

            ViewPart view = root.Controls.OfType<ViewPart>().Single();
            Assert.Equal("Billing", Views.Find<ComboBox>(view, "cmbPOSMode").Text);
        }

        [Fact]
        public void UserShowsTheRolePicked()
        {
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("AppUserList");
            Views.Press(list, "btnAdd");
            ViewPart view = root.Controls.OfType<ViewPart>().Single();

            // The role lookup opens on the roles; its first row, Administrator, is picked.
            Dialogs.HandleWhile(() => Views.Press(view, "btnRoleLookup"), dialog => Views.Press(dialog, "&OK"), DialogResult.None);

            // The lookup's first row is the one picked, so the role box must show Administrator.
            Assert.Equal("Administrator", Views.Find<Control>(view, "txtRole").Text);
        }

        [Fact]
        public void MasterPolicyValueIsSaved()
        {
            // Random.Next excludes its upper bound, so the value is a two-digit number from 10 to
            // 98.
            string days = new Random().Next(10, 99).ToString();
            // Only the presentation is used, with no page. Get must run first to fill
            // SystemSettings before Row can find a policy in it.
            MasterPolicyPresentation screen = VeldeBex.Unity.Instance.Resolve<MasterPolicyPresentation>();
            screen.Get();
            // Writing through the DataRowView changes the bound row, and Save reads its changes
            // from there.
            Row(screen.SystemSettings, "PolicySettingCode", "CreditNoteExpiryDaysOthers")["Value"] = days;

            int messages = Dialogs.CloseWhile(() => screen.Save());

            Assert.Equal(1, messages);
            Assert.Equal(days, Convert.ToString(TestData.Read(
                "SELECT Value FROM MDMasterPolicy WHERE PolicySettingCode = 'CreditNoteExpiryDaysOthers'")));
        }

        [Fact]
        public void SavedMasterPolicyIsAnnounced()
        {
            // The counter is a delegate held in a variable so the same instance can be
            // unregistered later.
            int announced = 0;
            EventHandler<VeldeBex.EventBroker.GlobalEventArgs> count = (sender, e) => announced++;
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("MasterPolicyUpdated", count);
            try
            {
                // The using block disposes the screen before the count is checked.
                using (MasterPolicyPresentation screen = VeldeBex.Unity.Instance.Resolve<MasterPolicyPresentation>())
                {
                    screen.Get();
                    Row(screen.SystemSettings, "PolicySettingCode", "CreditNoteExpiryDaysOthers")["Value"] = new Random().Next(10, 99).ToString();
                    Dialogs.CloseWhile(() => screen.Save());
                }
            }
            finally
            {
                // Unregistering in finally stops this handler from counting saves in later tests,
                // even when Save throws.
                VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("MasterPolicyUpdated", count);
            }

            // One save must publish MasterPolicyUpdated exactly once, neither zero times nor
            // twice.
            Assert.Equal(1, announced);
        }

        [Fact]
        public void RolePolicyValueIsSaved()
        {
            string name = TestData.UniqueName("Policy");
            int messages;
            using (LocalPolicyPresentation screen = VeldeBex.Unity.Instance.Resolve<LocalPolicyPresentation>())
            {
                // New starts an empty policy, so the setting must be moved from the available list
                // into the selected one before it can be given a value.
                screen.New();
                screen.Name = name;
                BindingSource available = screen.AvailableUserSettings;
                // AddUserSetting takes the available list's current item, so Position is pointed
                // at AllowCashRefund first.
                available.Position = available.Find("PolicySettingCode", "AllowCashRefund");
                screen.AddUserSetting();
                Row(screen.SelectedUserSettings, "PolicySettingCode", "AllowCashRefund")["Value"] = "False";

                messages = Dialogs.CloseWhile(() => screen.Save());
            }

            Assert.Equal(1, messages);
            Assert.Equal("False", Convert.ToString(TestData.Read(
                "SELECT d.Value FROM LocalPolicyDetails d JOIN LocalPolicy l ON l.Id = d.LocalPolicyId" +
                " WHERE l.LocalPolicyName = @name AND d.PolicySettingCode = 'AllowCashRefund'", "@name", name)));
        }

        [Fact]
        public void SettingIsSaved()
        {
            // Spaces are removed from the unique name so the folder path has none.
            string folder = "/tmp/" + TestData.UniqueName("backups").Replace(" ", "");
            // The ParameterOverride supplies the constructor's jobName parameter. An empty name
            // resolves the general settings page, and its type is asserted below.
            ViewPart page = VeldeBex.Unity.Instance.Resolve<ViewPart>("AppSettings", new ParameterOverride("jobName", ""));
            AppSettingsPresentation screen = VeldeBex.Unity.Instance.Resolve<AppSettingsPresentation>(new ParameterOverride("jobName", ""));
            screen.Get();
            Row(screen.BackupSettings, "AppSettingShortCode", "BackupCopyLocation")["Value"] = folder;

            int messages = Dialogs.CloseWhile(() => screen.Save());

            // The named registration "AppSettings" must yield that concrete view type.
            Assert.IsType<VeldeBex.AppSettings.UI.WinForm.AppSettings>(page);
            Assert.Equal(1, messages);
            Assert.Equal(folder, Convert.ToString(TestData.Read(
                "SELECT Value FROM v_MDAppSetting WHERE AppSettingShortCode = 'BackupCopyLocation'")));
        }

        [Fact]
        public void ScheduledJobIsActivated()
        {
            ViewPart page = Views.Show("ServiceConfig");
            try
            {
                // The Update Checker row is selected and its Activate button pressed.
                Views.Open(page, "ServiceJobName", "Update Checker", "btnActivateJob");

                // The view is expected to report the job as enabled with IsEnabled equal to 1.
                Assert.Equal(1, Convert.ToInt32(TestData.Read("SELECT IsEnabled FROM v_MDServiceJob WHERE ServiceJobName = 'Update Checker'")));
            }
            finally
            {
                // Deactivating in finally leaves the job off whether or not the assertion passed.
                Views.Press(page, "btnDeactivateJob");
            }
        }

        [Fact]
        public void DataSyncJobScheduleIsSaved()
        {
            // Only one field of the pipe-separated schedule varies, a number from 16 to 58, so
            // each run saves a changed value.
            string schedule = "RECURRING|DAILY|1||DAILYRECURRING||" + new Random().Next(16, 59) + "|MINUTE|||15/12/2026|NOEND|";
            // With jobName "Data Sync" the presentation loads the data sync settings, and the
            // assertion below expects the backup settings to stay empty.
            AppSettingsPresentation screen = VeldeBex.Unity.Instance.Resolve<AppSettingsPresentation>(new ParameterOverride("jobName", "Data Sync"));
            screen.Get();
            Row(screen.DataSyncSettings, "AppSettingShortCode", "DataSyncSchedule")["Value"] = schedule;

            int messages = Dialogs.CloseWhile(() => screen.Save());

            Assert.Equal(1, messages);
            Assert.Equal(0, screen.BackupSettings.Count);
            Assert.Equal(schedule, Convert.ToString(TestData.Read(
                "SELECT Value FROM v_MDAppSetting WHERE AppSettingShortCode = 'DataSyncSchedule'")));
        }

        [Fact]
        public void DashboardShowsTheDataExchangeRows()
        {
            int session = new Random().Next(100000, 900000);
            // The session id is random so the dashboard row can be told apart from any existing
            // ones.
            TestData.Execute("INSERT INTO DXSessionLog (Id, StartTime, EndTime, RunMode) VALUES (@session, GETDATE(), GETDATE(), 'TEST')", "@session", session);
            TestData.Execute("INSERT INTO DXReceive (SenderCUID, WebDxId, DxReceiveSessionId, DxEvents, CreatedOn) VALUES ('HO000001', @session, @session, 'ITEMCHANGE', GETDATE())", "@session", session);
            // The data row is linked through the DXReceive Id found by the session value just
            // inserted.
            TestData.Execute("INSERT INTO DXReceiveData (DXReceiveId, FileData) SELECT Id, NULL FROM DXReceive WHERE WebDxId = @session", "@session", session);

            try
            {
                ViewPart page = Views.Show("DataExchange");

                // The texts are gathered from the grid's parent control, and both the session
                // number and the sender's display name must appear there.
                Assert.Contains(session.ToString(), Views.GridTexts(Views.Find<C1FlexGrid>(page, "flexReceiveDataExchange").Parent));
                Assert.Contains("Head Office", Views.GridTexts(Views.Find<C1FlexGrid>(page, "flexReceiveDataExchange").Parent));
            }
            finally
            {
                // The receive row is deleted before the session log row it refers to.
                TestData.Execute("DELETE FROM DXReceive WHERE WebDxId = @session", "@session", session);
                TestData.Execute("DELETE FROM DXSessionLog WHERE Id = @session", "@session", session);
            }
        }

        [Fact]
        public void ListFieldWidthIsSaved()
        {
            // The width falls between 20 and 89.
            int width = new Random().Next(20, 90);
            ViewPart lists = Views.Show("Lists");
            // The Lists page must show ReasonList before its field widths are edited.
            Assert.Contains("ReasonList", Views.GridTexts(lists));
            FieldWidthPresentation screen = VeldeBex.Unity.Instance.Resolve<FieldWidthPresentation>();
            // The filter is a SQL-like expression that limits the load to ReasonList. Select then
            // picks its Reason field from ListDetail.
            screen.Get(new FilterCriteria("ListShortCode = 'ReasonList'"));
            DataRow field = screen.ListDetail.Select("FieldName = 'Reason'")[0];
            field["Width"] = width;

            // UpdateFieldWidth is the save here, and it is expected to raise one message.
            int messages = Dialogs.CloseWhile(() => screen.UpdateFieldWidth());

            Assert.Equal(1, messages);
            Assert.Equal(width, Convert.ToInt32(TestData.Read(
                "SELECT d.Width FROM MDListDetail d JOIN MDList l ON l.Id = d.MDListId" +
                " WHERE l.ListShortCode = 'ReasonList' AND d.FieldName = 'Reason'")));
        }

        [Fact]
        public void DatabasePageShowsTheLastFullBackup()
        {
            // The backup row must name the catalog of the connection string, which is the database
            // the page reports on.
            string database = new SqlConnectionStringBuilder(VeldeBex.AppContext.ConnectionString).InitialCatalog;
            int mediaSet = new Random().Next(100000, 900000);
            // In msdb.dbo.backupset, type 'D' marks a full database backup.
            TestData.Execute("INSERT INTO msdb.dbo.backupset (media_set_id, database_name, type, backup_start_date, backup_finish_date)" +
                " VALUES (@media, @database, 'D', '2030-01-02T10:00:00', '2030-01-02T10:05:00')", "@media", mediaSet, "@database", database);
            try
            {
                ViewPart page = Views.Show("NPOSDatabaseInfo");

                // Only the year of the inserted finish time is checked, so the label's date format
                // does not matter.
                Assert.Contains("2030", Views.Find<Label>(page, "lblLastFullBackupEndTime").Text);
            }
            finally
            {
                // The inserted backup history row is removed by its random media set id.
                TestData.Execute("DELETE FROM msdb.dbo.backupset WHERE media_set_id = @media", "@media", mediaSet);
            }
        }

        [Fact]
        public void ListFilterIsSavedThroughTheFieldList()
        {
            string reason = TestData.UniqueName("Reason");
            // The list id is read first so that cleanup can remove the filters saved for this
            // list.
            int listId = Convert.ToInt32(TestData.Read("SELECT Id FROM MDList WHERE ListShortCode = 'ReasonList'"));
            Panel root = Views.RootWindow();
            ViewPart lists = Views.Show("Lists");
            Views.Open(lists, "ListShortCode", "ReasonList", "btnEdit");
            ViewPart config = root.Controls.OfType<ViewPart>().Single();
            // Add Set opens the filter window: a filter row whose field is picked from the field list, then OK.
            Dialogs.HandleWhile(() => Views.Press(config, "btnAddSet"), window =>
            {
                Views.Press(window, "btnAddFilterSet");
                C1FlexGrid filters = Views.Find<C1FlexGrid>(window, "flxListFilter");
                // The row just added by Add Filter Set is the grid's last row.
                int row = filters.Rows.Count - 1;
                // Single takes the field name from the column's pipe-separated combo list, so
                // Reason must be offered there exactly once.
                filters[row, "FieldName"] = filters.Cols["FieldName"].ComboList.Split('|').Single(f => f == "Reason");
                filters[row, "Operator"] = "=";
                filters[row, "Expr1"] = reason;
                Views.Press(window, "btnOK");
            });

            try
            {
                // The new filter must show on the configuration page before OK saves it.
                Assert.Contains(Views.GridTexts(config), text => text.Contains(reason));
                int messages = Dialogs.CloseWhile(() => Views.Press(config, "btnOK"));

                Assert.Equal(1, messages);
                // A successful OK closes the configuration view, leaving no ViewPart docked.
                Assert.Empty(root.Controls.OfType<ViewPart>());
                // The read goes to the view, not the table, and joins the field name and operator
                // into one value.
                Assert.Equal("Reason =", Convert.ToString(TestData.Read(
                    "SELECT FieldName || ' ' || Operator FROM v_ListPrefFilter WHERE ListId = @list AND Expr1 = @reason",
                    "@list", listId, "@reason", reason)));
            }
            finally
            {
                // This deletes every filter row of the list, not only the one this test added.
                TestData.Execute("DELETE FROM ListPrefFilter WHERE MDListId = @list", "@list", listId);
            }
        }

        [Fact]
        public void RoleEditClosesOnOK()
        {
            string name = TestData.UniqueName("Role");
            // The role is inserted with SQL, so this test does not depend on the Add page.
            TestData.Execute("INSERT INTO Role (RoleName, CreatedOn) VALUES (@name, localtimestamp)", "@name", name);
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("SecurityRoleList");
            Views.Open(list, "RoleName", name, "btnEdit");
            ViewPart view = root.Controls.OfType<ViewPart>().Single();
            // The name is reused as the description so the query below can match it.
            Type(view, "txtDescription", name);

            int messages = Dialogs.CloseWhile(() => Views.Press(view, "btnOK"));

            Assert.Equal(1, messages);
            Assert.Empty(root.Controls.OfType<ViewPart>());
            Assert.Equal(name, Convert.ToString(TestData.Read("SELECT Description FROM Role WHERE RoleName = @name", "@name", name)));
        }

        [Fact]
        public void RolePolicyValueMarkedByItsRuleIsRefused()
        {
            string name = TestData.UniqueName("Policy");
            using (LocalPolicyPresentation screen = VeldeBex.Unity.Instance.Resolve<LocalPolicyPresentation>())
            {
                screen.New();
                screen.Name = name;
                BindingSource available = screen.AvailableUserSettings;
                available.Position = available.Find("PolicySettingCode", "AllowBackDatedReprintPosBill");
                screen.AddUserSetting();
                // The value "xyz" is expected to break the rule for this setting, so Save must
                // throw.
                Row(screen.SelectedUserSettings, "PolicySettingCode", "AllowBackDatedReprintPosBill")["Value"] = "xyz";

                // ThrowsAny accepts any exception type raised by the refused save.
                Assert.ThrowsAny<Exception>(() => Dialogs.CloseWhile(() => screen.Save()));
            }
            // A count of zero shows that the refused save wrote no policy header.
            Assert.Equal(0, Convert.ToInt32(TestData.Read("SELECT count(*) FROM LocalPolicy WHERE LocalPolicyName = @name", "@name", name)));
        }

        [Fact]
        public void EditedRolePolicyValueMarkedByItsRuleIsRefused()
        {
            string name = TestData.UniqueName("Policy");
            TestData.Execute("INSERT INTO LocalPolicy (LocalPolicyName) VALUES (@name)", "@name", name);
            // The detail row is attached to the new policy by looking up its Id by name.
            TestData.Execute("INSERT INTO LocalPolicyDetails (LocalPolicyId, PolicySettingCode, Value) SELECT Id, 'AllowBackDatedReprintPosBill', '5' FROM LocalPolicy WHERE LocalPolicyName = @name", "@name", name);
            using (LocalPolicyPresentation screen = VeldeBex.Unity.Instance.Resolve<LocalPolicyPresentation>())
            {
                // The filter is built by joining the unique name into the expression text.
                screen.Get(new FilterCriteria("LocalPolicyName = '" + name + "'"));
                Row(screen.SelectedUserSettings, "PolicySettingCode", "AllowBackDatedReprintPosBill")["Value"] = "xyz";

                Assert.ThrowsAny<Exception>(() => Dialogs.CloseWhile(() => screen.Save()));
            }
            // The stored value must stay "5" after the edit is refused.
            Assert.Equal("5", TestData.Read("SELECT d.Value FROM LocalPolicyDetails d JOIN LocalPolicy l ON l.Id = d.LocalPolicyId WHERE l.LocalPolicyName = @name", "@name", name));
        }

        [Fact]
        public void DashboardSiteSelectionListsTheSites()
        {
            // The first CUID read from Store must appear among the loaded sites.
            string store = Convert.ToString(TestData.Read("SELECT CUID FROM Store"));
            SiteSelectionPresenter sites = new SiteSelectionPresenter();

            sites.LoadSiteData();

            // The presenter's _sites table is read directly and its CUID values compared as
            // strings.
            Assert.Contains(store, sites._sites.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["CUID"])));
        }

        [Fact]
        public void TextPolicyValueIsSavedAndATooLongOneRefused()
        {
            // The domain has no spaces, and it is reset to an empty value in finally.
            string domain = TestData.UniqueName("sms").Replace(" ", "") + ".example.com";
            MasterPolicyPresentation screen = VeldeBex.Unity.Instance.Resolve<MasterPolicyPresentation>();
            screen.Get();
            DataRowView policy = Row(screen.SystemSettings, "PolicySettingCode", "Email2SMSDomain");
            try
            {
                policy["Value"] = domain;
                int messages = Dialogs.CloseWhile(() => screen.Save());

                Assert.Equal(1, messages);
                Assert.Equal(domain, Convert.ToString(TestData.Read(
                    "SELECT Value FROM MDMasterPolicy WHERE PolicySettingCode = 'Email2SMSDomain'")));
                // The 251-character value is expected to be refused, and the saved domain must be
                // left unchanged.
                Row(screen.SystemSettings, "PolicySettingCode", "Email2SMSDomain")["Value"] = new string('x', 251);
                Assert.ThrowsAny<Exception>(() => Dialogs.CloseWhile(() => screen.Save()));
                Assert.Equal(domain, Convert.ToString(TestData.Read(
                    "SELECT Value FROM MDMasterPolicy WHERE PolicySettingCode = 'Email2SMSDomain'")));
            }
            finally
            {
                // Every run ends with the setting cleared, pass or fail.
                TestData.Execute("UPDATE MDMasterPolicy SET Value = '' WHERE PolicySettingCode = 'Email2SMSDomain'");
            }
        }

        /// <summary>The row of the list whose column holds the value.</summary>
        private static DataRowView Row(BindingSource list, string column, string value)
        {
            // Matching ignores case, and Convert.ToString turns DBNull into an empty string.
            // Single throws unless exactly one row matches.
            return list.List.Cast<DataRowView>().Single(r => string.Equals(Convert.ToString(r[column]), value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Types into the box and leaves it, as the user does (its binding writes the value).</summary>
        private static void Type(Control view, string box, string text)
        {
            // The box must have a Text binding, since DataBindings["Text"] is used without a null
            // check.
            Control control = Views.Find<Control>(view, box);
            control.Text = text;
            // Setting Text alone does not reach the data source, so WriteValue pushes it into the
            // bound row.
            control.DataBindings["Text"].WriteValue();
        }

        /// <summary>Ticks the check box cell as the user's click does: the cell is made current and its edit committed.</summary>
        private static void Tick(C1FlexGrid grid, int row, string column)
        {
            // The C1FlexGrid contains a DataGridView, and the edit goes through that inner grid.
            DataGridView inner = Views.Find<DataGridView>(grid);
            // The inner grid has no fixed rows or columns, so indices are shifted by the flex
            // grid's fixed counts. For example, row 1 with one fixed row becomes inner row 0.
            inner.CurrentCell = inner.Rows[row - grid.Rows.Fixed].Cells[grid.Cols[column].Index - grid.Cols.Fixed];
            // Pumping messages lets the grid process the change of current cell before editing
            // starts.
            Application.DoEvents();
            inner.BeginEdit(false);
            ((IDataGridViewEditingCell)inner.CurrentCell).EditingCellFormattedValue = true;
            // Marking the cell dirty makes EndEdit commit the new value to the data source instead
            // of discarding it. The cast above needs an editing cell, such as a check box cell.
            inner.NotifyCurrentCellDirty(true);
            inner.EndEdit();
            Application.DoEvents();
        }
    }
}
