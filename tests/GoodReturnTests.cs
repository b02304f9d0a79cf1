using System;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using NPOS.Types.GoodReturn;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Goods returns: the store returns the items of a closed packet from its logistics stock
    /// point to a replenishment source, for a reason; the saved return is listed in the Back Office
    /// goods return list. The screen's own save stops at the licence check (which nothing passes),
    /// so the return is made on the goods return model the screen edits, as the screen's lookups
    /// and packet selection fill it. A return without a reason is refused by the model.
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
