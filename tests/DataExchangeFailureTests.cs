using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// A head-office package whose handler fails: Synchronize Now's window tells the error the
    /// session logs, and the dashboard's Show logs opens that session's log; the failed receive holds
    /// back every later package until support resolves it with Manage Status.
    /// </summary>
    [Collection("Program database")]
    public class DataExchangeFailureTests
    {
        public DataExchangeFailureTests()
        {
            TestData.LogInAsAdmin();
            // Each case's session fails, and a failed session renames its log, named by the second it
            // began in, to ..._Error.log, a name that a second failed session of the same second finds
            // taken. A user's sessions lie further apart: the cases begin a second apart.
            System.Threading.Thread.Sleep(1000);
        }

        [Fact]
        public void AFailedPackageIsToldInTheWindowAndItsSessionsLogOpens()
        {
            int upload = StageFailing(DataExchangeTests.Next("Reason"));
            string status, log = null;
            try
            {
                status = DataExchangeTests.Synchronize();
                ViewPart page = Views.Show("DataExchange");
                C1FlexGrid grid = Views.Find<C1FlexGrid>(page, "flexReceiveDataExchange");
                grid.Row = grid.FindRow(upload.ToString(), grid.Rows.Fixed, grid.Cols["WebDxId"].Index, false, true, false);
                Dialogs.HandleWhile(() => Views.Press(page, "btnShowReceiveLogs"),
                    dialog => log = Dialogs.IsMessage(dialog) ? Dialogs.MessageText(dialog) : Views.Find<TextBox>(dialog, "txtLog").Text);
            }
            finally
            {
                // The failed receive would hold back every later package from the head office.
                TestData.Execute("DELETE FROM DXReceive WHERE WebDxId = @upload", "@upload", upload);
            }
            Assert.Contains("ERROR: Column 'Type' does not belong to table Reason.", status);
            Assert.Contains("Synchronization completed with Errors. Please see log file.", status);
            Assert.Contains("Message: Column 'Type' does not belong to table Reason.", log);
        }

        [Fact]
        public void ManageStatusMarksAFailedReceiveProcessedAndTheNextSessionAppliesALaterPackage()
        {
            int id = DataExchangeTests.Next("Reason");
            int failed = StageFailing(id);
            try
            {
                DataExchangeTests.Synchronize();
                string receive = Convert.ToString(TestData.Read("SELECT Id FROM DXReceive WHERE WebDxId = @failed", "@failed", failed));

                // Receive tab: the failed row, right-click > Manage Status, status 30 with the program's password, Update.
                ViewPart page = Views.Show("DataExchange");
                C1FlexGrid grid = Views.Find<C1FlexGrid>(page, "flexReceiveDataExchange");
                grid.Row = grid.FindRow(receive, grid.Rows.Fixed, grid.Cols["DxReceiveId"].Index, false, true, false);
                Assert.Equal("FAILED", grid[grid.Row, "StatusDisplay"]);
                Dialogs.HandleWhile(() => grid.ContextMenuStrip.Items["cntbtnManageReceiveStatus"].PerformClick(), window =>
                {
                    Views.Find<Control>(window, "txtStatus").Text = "30";
                    Views.Find<Control>(window, "txtPassword").Text = "<STATUS_MANAGEMENT_PASSWORD>";
                    Dialogs.CloseWhile(() => Views.Press(window, "btnUpdate"));
                }, DialogResult.None);
                Assert.Equal("PROCESSED", grid[grid.FindRow(receive, grid.Rows.Fixed, grid.Cols["DxReceiveId"].Index, false, true, false), "StatusDisplay"]);

                // The next session applies a later package.
                string later = TestData.UniqueName("Reason");
                DataExchangeTests.Sync(DataExchangeTests.Event("REASON", "Reason", new[] { "ReasonId", "Reason", "Type", "IsExtinct" }, new object[] { id, later, "GRT", 0 }));
                Assert.Equal(later, TestData.Read("SELECT Reason FROM Reason WHERE Id = @id", "@id", id));
            }
            finally
            {
                // A receive left failed would hold back the later test classes' packages (a processed one may go too).
                TestData.Execute("DELETE FROM DXReceive WHERE WebDxId = @failed", "@failed", failed);
            }
        }

        [Fact]
        public void AFailedPackagesSettlementRemovalLeavesTheSettledDaysAndEvents()
        {
            // A settled day of the future and the store's unsent settlement event; the package that
            // would reopen them fails on its next event, so nothing of it is applied.
            TestData.Execute("INSERT INTO POSStlm (StlmFor, Status) VALUES ('2030-01-02', 'S'); INSERT INTO EventTrack (SYS_EventType) VALUES ('SETTLEMENT')");
            int track = Convert.ToInt32(TestData.Read("SELECT MAX(Id) FROM EventTrack WHERE SYS_EventType = 'SETTLEMENT'"));
            int failed = DataExchangeTests.Stage(DataExchangeTests.Event("STLMREMOVE", DataExchangeTests.Add(new System.Data.DataSet(), "POSStlm", "STLMFOR", new object[] { "01-Jan-30" })),
                DataExchangeTests.Event("REASON", "Reason", new[] { "ReasonId", "Reason", "IsExtinct" }, new object[] { DataExchangeTests.Next("Reason"), TestData.UniqueName("Reason"), 0 }));
            try
            {
                Assert.Contains("Synchronization completed with Errors. Please see log file.", DataExchangeTests.Synchronize());
                Assert.Equal("S 1", TestData.Read("SELECT Status || ' ' || (SELECT COUNT(*) FROM EventTrack WHERE Id = @track) FROM POSStlm WHERE StlmFor = '2030-01-02'", "@track", track));
            }
            finally
            {
                TestData.Execute("DELETE FROM DXReceive WHERE WebDxId = @failed", "@failed", failed);
                TestData.Execute("DELETE FROM POSStlm WHERE StlmFor = '2030-01-02'; DELETE FROM EventTrack WHERE Id = @track", "@track", track);
            }
        }

        /// <summary>Stages a REASON package without the Type column its handler reads.</summary>
        private static int StageFailing(int id)
        {
            return DataExchangeTests.Stage(DataExchangeTests.Event("REASON", "Reason", new[] { "ReasonId", "Reason", "IsExtinct" },
                new object[] { id, TestData.UniqueName("Reason"), 0 }));
        }
    }
}
