using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VeldeBex.Windows.Forms.Composite;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The data exchange with the head office: a package the head office's stand-in stages for this
    /// store is received, applied and acknowledged by Synchronize Now's session (the data exchange
    /// dashboard's, as Setup's step 3 runs it), once.
    /// </summary>
    [Collection("Program database")]
    public class DataExchangeTests
    {
        public DataExchangeTests()
        {
            TestData.LogInAsAdmin();
        }

        /// <summary>One event of a package: its name and a table of the rows its handler reads.</summary>
        public static KeyValuePair<string, DataSet> Event(string name, string table, string[] columns, params object[][] rows)
        {
            return Event(name, Add(new DataSet(), table, string.Join(" ", columns), rows));
        }

        /// <summary>One event of a package: its name and the tables its handler reads.</summary>
        public static KeyValuePair<string, DataSet> Event(string name, DataSet data)
        {
            return new KeyValuePair<string, DataSet>(name, data);
        }

        /// <summary>Adds a table of the columns (named, space-separated) and rows to the event's data.</summary>
        public static DataSet Add(DataSet data, string table, string columns, params object[][] rows)
        {
            DataTable added = data.Tables.Add(table);
            foreach (string column in columns.Split(' '))
                added.Columns.Add(column);
            foreach (object[] row in rows)
                added.Rows.Add(row);
            return data;
        }

        /// <summary>Stages the package for this store (ST000001) and returns its web row's id.</summary>
        public static int Stage(params KeyValuePair<string, DataSet>[] events)
        {
            return HeadOffice.Stager.Stage(AppContext.WebConnectionString, "ST000001", events);
        }

        /// <summary>Synchronize Now on the data exchange dashboard; returns the session's status lines.</summary>
        public static string Synchronize()
        {
            ViewPart page = Views.Show("DataExchange");
            string status = null;
            Dialogs.HandleWhile(() => Views.Press(page, "btnSync"), dialog => status = Views.Find<TextBox>(dialog, "txtStatus").Text);
            return status;
        }

        /// <summary>Stages the package and applies it by Synchronize Now; the session must complete.</summary>
        public static void Sync(params KeyValuePair<string, DataSet>[] events)
        {
            Stage(events);
            Assert.Contains("Synchronization complete.", Synchronize());
        }

        /// <summary>The next id of a table, as the head office's next row would have it.</summary>
        public static int Next(string table, string column = "Id")
        {
            return Convert.ToInt32(TestData.Read("SELECT ISNULL(MAX(" + column + "), 0) + 1 FROM " + table));
        }

        [Fact]
        public void SynchronizeNowAppliesAStagedReasonPackageOnce()
        {
            int id = Convert.ToInt32(TestData.Read("SELECT ISNULL(MAX(Id), 0) + 1 FROM Reason"));
            string first = TestData.UniqueName("Reason"), second = TestData.UniqueName("Reason");
            int upload = Stage(Event("REASON", "Reason", new[] { "ReasonId", "Reason", "Type", "IsExtinct" },
                new object[] { id, first, "GRT", 0 }, new object[] { id + 1, second, "POSRT", 0 }));

            string status = Synchronize();
            Assert.Contains("Synchronization complete.", status);
            Assert.Subset(new HashSet<string>(Views.GridTexts(Views.Show("ReasonListView"))), new HashSet<string> { first, second, "Goods Return" });
            // The web row is signed processed (30), as the head office decodes it.
            Assert.Equal(1, Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM DataExchange WHERE Id = @upload AND Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DXSendId))))", "@upload", upload)));

            // The package is acknowledged: a second session receives nothing again.
            TestData.Execute("UPDATE Reason SET Reason = 'changed at the store' WHERE Id = @id", "@id", id);
            Synchronize();
            Assert.Equal(1, Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM DXReceive WHERE WebDxId = @upload", "@upload", upload)));
            Assert.Equal("changed at the store", TestData.Read("SELECT Reason FROM Reason WHERE Id = @id", "@id", id));
        }

        [Fact]
        public void ViewDataOfAPickedPackageShowsItsFirstTablesRows()
        {
            string name = TestData.UniqueName("Reason");
            int upload = Stage(Event("REASON", "Reason", new[] { "ReasonId", "Reason", "Type", "IsExtinct" }, new object[] { Next("Reason"), name, "GRT", 0 }));
            Assert.Contains("Synchronization complete.", Synchronize());

            // Receive tab: the package's row, View Data; in its window the first table is current, and View Data shows its rows.
            ViewPart page = Views.Show("DataExchange");
            C1FlexGrid grid = Views.Find<C1FlexGrid>(page, "flexReceiveDataExchange");
            grid.Row = grid.FindRow(upload.ToString(), grid.Rows.Fixed, grid.Cols["WebDxId"].Index, false, true, false);
            List<string> rows = null;
            Dialogs.HandleWhile(() => Views.Press(page, "btnViewData"), window => Dialogs.HandleWhile(() => Views.Press(window, "btnViewData"),
                data => rows = data == window ? rows : Views.GridTexts(data).ToList()));
            Assert.Contains(name, rows);
        }

        [Fact]
        public void ManageStatusShowsAReceivedPackagesStatus()
        {
            int upload = Stage(Event("REASON", "Reason", new[] { "ReasonId", "Reason", "Type", "IsExtinct" }, new object[] { Next("Reason"), TestData.UniqueName("Reason"), "GRT", 0 }));
            Assert.Contains("Synchronization complete.", Synchronize());

            // Receive tab: the package's row, right-click > Manage Status; its window shows the status the dashboard's data gives, not ERROR.
            ViewPart page = Views.Show("DataExchange");
            C1FlexGrid grid = Views.Find<C1FlexGrid>(page, "flexReceiveDataExchange");
            grid.Row = grid.FindRow(upload.ToString(), grid.Rows.Fixed, grid.Cols["WebDxId"].Index, false, true, false);
            string status = null;
            Dialogs.HandleWhile(() => grid.ContextMenuStrip.Items["cntbtnManageReceiveStatus"].PerformClick(),
                window => status = Views.Find<Control>(window, "lblStatus").Text, DialogResult.Cancel);
            Assert.NotEqual("ERROR", status);
        }

        [Fact]
        public void SetupsFirstSynchronizationCompletesOnAStagedPackage()
        {
            // A store server whose first synchronization has not been received: Setup's step 3
            // runs the session on the upload staged for it, and any error it logs is shown.
            TestData.Execute("DELETE FROM DXReceive");
            int id = Convert.ToInt32(TestData.Read("SELECT ISNULL(MAX(Id), 0) + 1 FROM Reason"));
            Stage(Event("REASON", "Reason", new[] { "ReasonId", "Reason", "Type", "IsExtinct" }, new object[] { id, TestData.UniqueName("Reason"), "NOS", 0 }));
            NPOSMain.Setup setup = new NPOSMain.Setup();
            try
            {
                setup.Show();
                Application.DoEvents();
                Assert.Equal(0, Dialogs.CloseWhile(() => Views.Press(setup, "btnStep3")));
                Assert.Equal("Completed", Views.Find<Label>(setup, "lblStep3").Text);
                Assert.True(setup.IsSetupComplete());
            }
            finally
            {
                setup.Close();
            }
        }

        [Fact]
        public void SetupsFirstStepCreatesTheStoreOnAServerWithoutOne()
        {
            // A new store server (README): the seed's store, its parent and receive rows kept aside and
            // removed, the published site unclaimed. Step 1 creates the store from the site and claims it;
            // the head office then stages for it and step 3 completes. The seed's rows come back after.
            string columns = (string)TestData.Read("SELECT string_agg(column_name, ', ') FROM information_schema.columns WHERE table_name = 'store' AND is_generated = 'NEVER'");
            TestData.Execute("SELECT * INTO SetupStore FROM Store; SELECT * INTO SetupParent FROM StoreParent; DELETE FROM Store; DELETE FROM StoreParent;"
                + " DELETE FROM DXReceive; UPDATE Site SET CP = NULL WHERE SiteKey = 'MAIN'");
            NPOSMain.Setup setup = new NPOSMain.Setup(), next = new NPOSMain.Setup();
            try
            {
                setup.Show();
                Application.DoEvents();
                Views.Find<TextBox>(setup, "txtSiteKey").Text = "MAIN";
                Views.Find<TextBox>(setup, "txtWebConfigFile").Text = AppContext.ConfigFilePath;
                Views.Find<TextBox>(setup, "txtLicenseKey").Text = "licence";
                Assert.Equal(0, Dialogs.CloseWhile(() => Views.Press(setup, "btnStep1")));
                Assert.Equal("Completed", Views.Find<Label>(setup, "lblStep1").Text);
                Assert.Equal("1/MAIN/Head Office/Head Office/000/3651", TestData.Read("SELECT CAST(s.Id AS varchar(10)) + '/' + s.SiteKey + '/' + s.ParentName + '/' + p.Name"
                    + " + '/' + (SELECT CP FROM Site WHERE SiteKey = 'MAIN') + '/' + (SELECT CAST(COUNT(*) AS varchar(10)) FROM POSCalendar) FROM Store s JOIN StoreParent p ON p.CUID = s.ParentCUID"));

                Stage(Event("REASON", "Reason", new[] { "ReasonId", "Reason", "Type", "IsExtinct" }, new object[] { Next("Reason"), TestData.UniqueName("Reason"), "NOS", 0 }));
                next.Show();
                Application.DoEvents();
                Assert.Equal(0, Dialogs.CloseWhile(() => Views.Press(next, "btnStep3")));
                Assert.Equal("Completed", Views.Find<Label>(next, "lblStep3").Text);
                Assert.True(next.IsSetupComplete());
            }
            finally
            {
                setup.Close();
                next.Close();
                TestData.Execute("DELETE FROM Store; DELETE FROM StoreParent; DELETE FROM POSCalendar; INSERT INTO StoreParent SELECT * FROM SetupParent");
                TestData.Execute("INSERT INTO Store (" + columns + ") SELECT " + columns + " FROM SetupStore; DROP TABLE SetupStore; DROP TABLE SetupParent;"
                    + " UPDATE Site SET CP = (SELECT CP FROM SysInfo), VersionUpdated = 0 WHERE SiteKey = 'MAIN'");
            }
        }
    }
}
