using System;
using System.Data;
using System.Linq;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// What the invoice screen's presenters ask of the bill (IInvoice) beyond making one: a saved
    /// bill voided from the bill list with its reason (its stock comes back), a delivery slip issued
    /// at a delivery slip till and then added to a bill, and the rules that refuse a slip line's
    /// quantity edit and the void of a slip that a bill took.
    /// </summary>
    [Collection("Program database")]
    public class POSInvoiceOperationsTests : IDisposable
    {
        private const string Shirt = "8901000000017";
        private const string Jeans = "8901000000024";

        public POSInvoiceOperationsTests()
        {
            TestData.LogInAsAdmin();
            POSInvoiceTests.OpenSession();
        }

        public void Dispose()
        {
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
            TillMode("P");
        }

        [Fact]
        public void SavedBillIsVoidedWithItsReasonAndItsStockComesBack()
        {
            IInvoice invoice = POSInvoiceTests.NewBill();
            POSInvoiceTests.AddItem(invoice, Shirt, 2);
            POSInvoiceTests.Cash(invoice).Tender = invoice.NetPayable;
            invoice.Save();
            int billId = invoice.GetBillId(invoice.BillNo);
            decimal stockAfterSale = Stock("POSITEM01");

            invoice.VoidBill(billId, "CUSTCHANGE", "Customer changed his mind");

            Assert.Equal(0L, Convert.ToInt64(TestData.Read("SELECT count(*) FROM POSBill WHERE Id = @Id", "@Id", billId)));
            Assert.Equal("CUSTCHANGE|Customer changed his mind|" + invoice.BillNo,
                TestData.Read("SELECT VoidReasonId || '|' || VoidRemarks || '|' || VoidBillNo FROM POSBillVoid WHERE POSBillVoidId = @Id", "@Id", billId));
            Assert.Equal(2L, Convert.ToInt64(TestData.Read("SELECT sum(Qty) FROM POSBillItemVoid WHERE POSBillVoidId = @Id", "@Id", billId)));
            Assert.Equal(stockAfterSale + 2, Stock("POSITEM01"));
        }

        [Fact]
        public void SavedBillNamesItsCreator()
        {
            IInvoice invoice = POSInvoiceTests.NewBill();
            POSInvoiceTests.AddItem(invoice, Jeans, 1);
            POSInvoiceTests.Cash(invoice).Tender = invoice.NetPayable;

            invoice.Save();

            Assert.Equal("admin", TestData.Read("SELECT u.UserName FROM POSBill b JOIN AppUser u ON u.Id = b.CreatedById WHERE b.BillNo = @No", "@No", invoice.BillNo));
        }

        [Fact]
        public void DeliverySlipIssuedIsAddedToABill()
        {
            decimal stockBefore = Stock("POSITEM02");
            int slipId;
            string slipNo = IssueSlip(Jeans, out slipId);

            IInvoice bill = POSInvoiceTests.NewBill();
            bill.AddItemsByDeliverySlip(slipNo, DeliverySlipOperations.Pick);

            Assert.Equal(stockBefore - 1, Stock("POSITEM02"));
            POSBillItemCollection.POSBillItem line = bill.POSBillItems.Single();
            Assert.Equal(new object[] { "POSITEM02", 1m, slipId }, new object[] { line.ItemId, line.Qty, line.DeliverySlipId });
            Assert.Equal(new[] { slipNo }, bill.POSBillDeliverySlips.Select(s => s.SlipNo));
            Assert.Equal(1000m, bill.NetPayable);
            SaveTakingSlip(bill, slipId);
        }

        [Fact]
        public void SlipLineQuantityAndBilledSlipVoidAreRefused()
        {
            int slipId;
            string slipNo = IssueSlip(Shirt, out slipId);
            IInvoice bill = POSInvoiceTests.NewBill();
            bill.AddItemsByDeliverySlip(slipNo, DeliverySlipOperations.Pick);
            POSInvoiceTests.AddItem(bill, Jeans, 1);
            int slipLine = bill.POSBillItems.Single(i => i.ItemId == "POSITEM01").SerialNo;
            int ownLine = bill.POSBillItems.Single(i => i.ItemId == "POSITEM02").SerialNo;

            string slipLineReason, ownLineReason;
            bool slipLineEditable = bill.CanEditItemQty(slipLine, true, out slipLineReason);
            bool ownLineEditable = bill.CanEditItemQty(ownLine, true, out ownLineReason);
            string unbilledReason, billedReason, missingReason;
            bool unbilledVoidable = bill.CanVoidDeliverySlip(slipId, out unbilledReason);
            SaveTakingSlip(bill, slipId);
            bool billedVoidable = bill.CanVoidDeliverySlip(slipId, out billedReason);
            bool missingVoidable = bill.CanVoidDeliverySlip(-1, out missingReason);

            Assert.Equal(new object[] { false, "Quantity of delivery slip item cannot be edited.", true, "" },
                new object[] { slipLineEditable, slipLineReason, ownLineEditable, ownLineReason });
            Assert.True(unbilledVoidable);
            Assert.Equal(new object[] { false, "Delivery slip '" + slipNo + "' is already billed. Cannot void it.", false, "The selected delivery slip -1 does not exist." },
                new object[] { billedVoidable, billedReason, missingVoidable, missingReason });
        }

        /// <summary>A slip of one item issued at this till as a delivery slip till (its mode D).</summary>
        private static string IssueSlip(string barcode, out int slipId)
        {
            TillMode("D");
            IInvoice slip = POSInvoiceTests.NewBill();
            POSInvoiceTests.AddItem(slip, barcode, 1);
            string slipNo;
            slip.IssueDeliverySlip(out slipId, out slipNo);
            TillMode("P");
            return slipNo;
        }

        /// <summary>
        /// The bill saved, and the slip taken by it as a bill of the collection centre takes it (no
        /// slip is left pending for the day's settlement).
        /// </summary>
        private static void SaveTakingSlip(IInvoice bill, int slipId)
        {
            POSInvoiceTests.Cash(bill).Tender = bill.NetPayable;
            bill.Save();
            TestData.Execute("UPDATE DeliverySlip SET POSBillId = @Bill WHERE Id = @Id", "@Bill", bill.GetBillId(bill.BillNo), "@Id", slipId);
        }

        /// <summary>This till's mode: P billing, D delivery slips.</summary>
        private static void TillMode(string mode)
        {
            TestData.Execute("UPDATE Terminal SET POSMode = @Mode WHERE TerminalName = @Name", "@Mode", mode, "@Name", Environment.MachineName);
            // The program holds one terminal and one bill, made for the till's mode: after the
            // change both are made anew, as when the program starts again.
            Unity.Instance.Resolve<ICurrentTerminal>().RefreshCurrentTerminal();
            Unity.Instance.RegisterType<IInvoice, InvoiceModel>(new ContainerControlledLifetimeManager());
        }

        /// <summary>The item's stock at the till's stock point.</summary>
        private static decimal Stock(string itemId)
        {
            return Convert.ToDecimal(TestData.Read(
                "SELECT coalesce(sum(Qty), 0) FROM Stock WHERE ItemId = @Item AND StockPointId = (SELECT POSStockPointId FROM Terminal WHERE TerminalName = @Name)",
                "@Item", itemId, "@Name", Environment.MachineName));
        }
    }
}
