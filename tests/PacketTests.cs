/*
 * Builds a packet through its presentation, much as the screen does. A replenishment source is
 * inserted under a unique name. After New, the packet model is taken from the container and given
 * its numbering scheme, out stock point and source. It is then filled from an item selection whose
 * grid rows get quantities. The save is checked by summing the packet's item quantities in the
 * database. The authorization mode is switched for the run and restored in finally.
 */
using System;
using System.Data;
using System.Linq;
using IXLEDEX.Packet.UI.Presentation;
using IXLEDEX.SharedUI.Presentation;
using Microsoft.Practices.Unity;
using NPOS.Types.Packet;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// Packets: the packet screen's Select Item opens the item selection; the quantities typed in
    /// its grid are populated into the packet, which is saved.
    /// </summary>
    [Collection("Program database")]
    public class PacketTests
    {
        [Fact]
        public void PacketTakesTwoItemsFromTheItemSelectionAndSaves()
        {
            TestData.LogInAsAdmin();
            // The replenishment source the head office sends; the store's logistics stock point.
            string name = TestData.UniqueName("PKT");
            // The stock point is inserted only when none of type 'L' exists, so repeated runs add
            // no second one.
            TestData.Execute("INSERT INTO StockPoint (StockPointName, Type) SELECT @Name, 'L' WHERE NOT EXISTS (SELECT 1 FROM StockPoint WHERE Type = 'L')", "@Name", name);
            TestData.Execute("INSERT INTO StoreReplnSource (StoreReplnSourceName, ReturnRateBasis) VALUES (@Name, 'L')", "@Name", name);
            // Read back by its unique name, which is why the name must differ on each run.
            string sourceId = Convert.ToString(TestData.Read("SELECT Id FROM StoreReplnSource WHERE StoreReplnSourceName = @Name", "@Name", name));
            // Kept so the finally block can restore it.
            VeldeBex.DefaultObjectAuthorizationMode mode = AppContext.DefaultObjectAuthorizationMode;
            // As Program.Main sets it.
            AppContext.DefaultObjectAuthorizationMode = VeldeBex.DefaultObjectAuthorizationMode.AlwaysDeny;
            try
            {
                PacketPresentation screen = VeldeBex.Unity.Instance.Resolve<PacketPresentation>();
                screen.New();
                // Takes the packet that New created by its registered name, so the assignments
                // below go to the screen's packet.
                IPacket packet = VeldeBex.Unity.Instance.Resolve<IPacket>("CurrentPacketModelInstance");
                packet.AssignDocNumberingScheme("Packet");
                packet.AssignOutStockPoint(Convert.ToInt32(TestData.Read("SELECT Id FROM StockPoint WHERE StockPointName = 'Shop Floor'")), false);
                packet.AssignReplenishmentSource(sourceId, true);

                // The item selection as Select Item opens it, searched by MRP, quantities typed in its grid.
                ItemSelectionPresentation selection = VeldeBex.Unity.Instance.Resolve<ItemSelectionPresentation>(
                    new ParameterOverride("qtyRequired", true), new ParameterOverride("rateRequired", false),
                    new ParameterOverride("allowQtyAccess", true), new ParameterOverride("allowRateAccess", false),
                    new ParameterOverride("populateAllAtOnce", false), new ParameterOverride("isAdvanceSearchApplicable", true));
                // The MRP range 500 to 1200 filters the search; both barcodes below must fall
                // inside it to get their quantities.
                selection.MRPRangeFrom = 500m;
                selection.MRPRangeTo = 1200m;
                selection.SearchItems();
                // Only the two barcodes get quantities, 2 and 3; every other row keeps its own.
                foreach (DataRowView row in selection.Items.Cast<DataRowView>().ToList())
                {
                    if (Convert.ToString(row["Barcode"]) == "8901000000017")
                        row["EntryQty"] = 2m;
                    if (Convert.ToString(row["Barcode"]) == "8901000000024")
                        row["EntryQty"] = 3m;
                }
                // Populate must raise no dialog, and both rows with quantities must succeed with
                // none failing.
                Assert.Equal(0, Dialogs.CloseWhile(() => selection.PopulateItems()));
                Assert.Equal(new[] { 2, 0 }, new[] { selection.SuccessCount, selection.FailedCount });
                selection.Dispose();

                // The save shows exactly one dialog, which is closed.
                Assert.Equal(1, Dialogs.CloseWhile(() => screen.Save()));
                screen.Dispose();
                // The newest packet for this run's source, taken by highest id.
                int packetId = Convert.ToInt32(TestData.Read("SELECT max(Id) FROM PacketDoc WHERE StoreReplnSourceId = @Source", "@Source", sourceId));
                // 2 + 3 = 5 units across the packet's item lines.
                Assert.Equal(5m, Convert.ToDecimal(TestData.Read("SELECT sum(Qty) FROM PacketItem WHERE PacketDocId = @Packet", "@Packet", packetId)));
            }
            finally
            {
                AppContext.DefaultObjectAuthorizationMode = mode;
            }
        }
    }
}
