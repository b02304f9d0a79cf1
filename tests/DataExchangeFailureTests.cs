using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// A head-office package whose handler fails: Synchronize Now's window tells the error the
    /// session logs, and the dashboard's Show logs opens that session's log.
    /// </summary>
    [Collection("Program database")]
    public class DataExchangeFailureTests
    {
        public DataExchangeFailureTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void AFailedPackageIsToldInTheWindowAndItsSessionsLogOpens()
        {
            // REASON's handler reads a Type column the package lacks.
            int upload = DataExchangeTests.Stage(DataExchangeTests.Event("REASON", "Reason", new[] { "ReasonId", "Reason", "IsExtinct" },
                new object[] { DataExchangeTests.Next("Reason"), TestData.UniqueName("Reason"), 0 }));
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
    }
}
