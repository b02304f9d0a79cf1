using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.Packet.UI.Presentation;
using Microsoft.Practices.Unity;
using NPOS.Types.GoodReturn;
using NPOS.Types.Packet;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Goods returns: the store returns the items of a closed packet from its logistics stock
    /// point to a replenishment source, for a reason; the saved return is listed in the Back Office
    /// goods return list. The screen's own save stops at the licence check (which nothing passes),
    /// so the return is made on the goods return model the screen edits, as the screen's lookups
    /// and packet selection fill it. A packet scanned and posted on the packet screen is taken too.
    /// A return without a reason is refused by the model.
    /// </summary>
    [Collection("Program database")]
    public class GoodReturnTests
    {
        private readonly string _sourceId;
        private readonly int _reasonId;
        private readonly int _packetId;

        public GoodReturnTests()
        {
            TestData.LogInAsAdmin();
            // What the head office sends: a replenishment source, a return reason, an item and a
            // closed packet of it; the store's SiteDocIN and logistics stock point.
            string name = TestData.UniqueName("GRT");
            TestData.Execute("UPDATE Store SET SiteDocIN = 'S01' WHERE SiteDocIN IS NULL");
            TestData.Execute("INSERT INTO StockPoint (StockPointName, Type) SELECT @Name, 'L' WHERE NOT EXISTS (SELECT 1 FROM StockPoint WHERE Type = 'L')", "@Name", name);
            TestData.Execute("INSERT INTO StoreReplnSource (StoreReplnSourceName, ReturnRateBasis) VALUES (@Name, 'L')", "@Name", name);
            _sourceId = Convert.ToString(TestData.Read("SELECT Id FROM StoreReplnSource WHERE StoreReplnSourceName = @Name", "@Name", name));
            TestData.Execute("INSERT INTO Reason (Reason, Type) VALUES (@Name, 'GRT')", "@Name", name);
            _reasonId = Convert.ToInt32(TestData.Read("SELECT Id FROM Reason WHERE Reason = @Name", "@Name", name));
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP) VALUES (@Name, @Name, @Name, 100, 100)", "@Name", name);
            TestData.Execute("INSERT INTO PacketDoc (PacketNo, PacketDate, StoreReplnSourceId, Status) VALUES (@Name, CAST(localtimestamp AS date), @Source, 'C')", "@Name", name, "@Source", _sourceId);
            _packetId = Convert.ToInt32(TestData.Read("SELECT Id FROM PacketDoc WHERE PacketNo = @Name", "@Name", name));
            TestData.Execute("INSERT INTO PacketItem (PacketDocId, ItemId, Qty) VALUES (@Packet, @Name, 2)", "@Packet", _packetId, "@Name", name);
        }

        [Fact]
        public void ReturnOfAClosedPacketIsSavedAndListed()
        {
            IGoodReturn goodReturn = NewReturn();
            goodReturn.AssignReason(_reasonId);

            int messages = Dialogs.CloseWhile(() => goodReturn.Save(false));

            Assert.Equal(0, messages);
            Assert.Equal(2m, goodReturn.GRTItems.Rows[0]["ReturnQty"]);
            ViewPart list = Views.Show("GRTListView");
            Assert.Contains(goodReturn.DocNo, Views.GridTexts(list));
        }

        [Fact]
        public void ReturnWithoutAReasonIsRefused()
        {
            IGoodReturn goodReturn = NewReturn();

            Exception error = Record.Exception(() => goodReturn.Save(false));

            Assert.Contains("A return reason is required.", error.Message);
            Assert.Equal(0, goodReturn.GRTId);
        }

        [Fact]
        public void ReturnTakesAPacketScannedInAdhocModeAndPosted()
        {
            // The packet screen's presentation, its lookups' picks and its item scanner in Adhoc mode.
            PacketPresentation screen = VeldeBex.Unity.Instance.Resolve<PacketPresentation>();
            screen.New();
            IPacket packet = VeldeBex.Unity.Instance.Resolve<IPacket>("CurrentPacketModelInstance");
            packet.AssignDocNumberingScheme("Packet");
            packet.AssignOutStockPoint(Convert.ToInt32(TestData.Read("SELECT Id FROM StockPoint WHERE StockPointName = 'Shop Floor'")), false);
            packet.AssignReplenishmentSource(_sourceId, true);
            screen.SelectedPKTCreationMode = "Adhoc";
            PacketItemScannerPresentation scanner = VeldeBex.Unity.Instance.Resolve<PacketItemScannerPresentation>(
                new ParameterOverride("showAvailableQty", true), new ParameterOverride("GRTAdviceDocId", new InjectionParameter<string>(null)));
            foreach (string barcode in new[] { "8901000000017", "8901000000024" })
            {
                scanner.Barcode = barcode;
                scanner.Accept();
            }
            scanner.Dispose();
            Assert.Equal(1, Dialogs.CloseWhile(() => screen.Save()));
            screen.Dispose();

            // Opened again from the packet list and posted.
            int packetId = Convert.ToInt32(TestData.Read("SELECT max(Id) FROM PacketDoc WHERE StoreReplnSourceId = @Source", "@Source", _sourceId));
            screen = VeldeBex.Unity.Instance.Resolve<PacketPresentation>();
            screen.Get(new VeldeBex.Core.FilterCriteria("PacketId= " + packetId));
            Assert.Equal(0, Dialogs.CloseWhile(() => screen.Post(false)));
            screen.Dispose();

            // The return's packet selection lists it; picked, its items are the return's.
            IGoodReturn goodReturn = VeldeBex.Unity.Instance.Resolve<IGoodReturn>();
            goodReturn.New();
            goodReturn.AssignReplenishmentSource(_sourceId, true);
            Assert.Contains(goodReturn.GetAvailablePackets().Rows.Cast<DataRow>(), r => Convert.ToInt32(r["PacketDocId"]) == packetId);
            goodReturn.AddPacket(packetId, _sourceId);

            Assert.Equal(new[] { 1m, 1m }, goodReturn.GRTItems.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["ReturnQty"])));
        }

        [Fact]
        public void APacketThatFailsLeavesTheItemsOfTheEarlierPacket()
        {
            IGoodReturn goodReturn = NewReturn();
            // A second closed packet whose item the store does not hold.
            string name = TestData.UniqueName("GRT");
            TestData.Execute("INSERT INTO PacketDoc (PacketNo, PacketDate, StoreReplnSourceId, Status) VALUES (@Name, CAST(localtimestamp AS date), @Source, 'C')", "@Name", name, "@Source", _sourceId);
            int packetId = Convert.ToInt32(TestData.Read("SELECT Id FROM PacketDoc WHERE PacketNo = @Name", "@Name", name));
            TestData.Execute("INSERT INTO PacketItem (PacketDocId, ItemId, Qty) VALUES (@Packet, @Name, 1)", "@Packet", packetId, "@Name", name);

            Assert.NotNull(Record.Exception(() => goodReturn.AddPacket(packetId, _sourceId)));

            Assert.Equal(new[] { 2m }, goodReturn.GRTItems.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["ReturnQty"])));
        }

        /// <summary>
        /// A new return on the goods return scheme, from the source, with the packet's items, as
        /// the screen's scheme and source lookups and its packet selection make it.
        /// </summary>
        private IGoodReturn NewReturn()
        {
            IGoodReturn goodReturn = VeldeBex.Unity.Instance.Resolve<IGoodReturn>();
            goodReturn.New();
            goodReturn.AssignDocNumberingScheme(Convert.ToString(TestData.Read("SELECT Id FROM DocScheme WHERE DocSchemeName = 'Goods Return'")));
            goodReturn.AssignReplenishmentSource(_sourceId, true);
            goodReturn.AddPacket(_packetId, _sourceId);
            return goodReturn;
        }
    }
}
