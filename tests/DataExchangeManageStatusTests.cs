using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// A received package whose handler failed holds back every later one until support resolves
    /// it: Manage Status, opened from the data exchange dashboard on its row, marks it processed.
    /// </summary>
    [Collection("Program database")]
    public class DataExchangeManageStatusTests
    {
        public DataExchangeManageStatusTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ManageStatusMarksAFailedReceiveProcessedAndTheNextSessionAppliesALaterPackage()
        {
            // A reason table without its Type column: the handler fails, the receive is marked failed.
            int id = DataExchangeTests.Next("Reason");
            int failed = DataExchangeTests.Stage(DataExchangeTests.Event("REASON", "Reason", new[] { "ReasonId", "Reason", "IsExtinct" }, new object[] { id, TestData.UniqueName("Reason"), 0 }));
            try
            {
                DataExchangeTests.Synchronize();
                string receive = Convert.ToString(TestData.Read("SELECT Id FROM DXReceive WHERE WebDxId = @failed", "@failed", failed));

                // Receive tab: the failed row, right-click > Manage Status, status 30 with the program's password, Update.
                ViewPart page = Views.Show("DataExchange");
                C1FlexGrid grid = Views.Find<C1FlexGrid>(page, "flexReceiveDataExchange");
                Assert.Equal("FAILED", grid[grid.FindRow(receive, grid.Rows.Fixed, grid.Cols["DxReceiveId"].Index, false, true, false), "StatusDisplay"]);
                grid.Row = grid.FindRow(receive, grid.Rows.Fixed, grid.Cols["DxReceiveId"].Index, false, true, false);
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
    }
}
