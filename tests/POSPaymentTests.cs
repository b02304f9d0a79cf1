using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The invoice screen's payment (F8), as the invoice presentation opens it: the payment view
    /// resolved and shown in the task pad, on the screen's shared bill of two items. A tender short
    /// of the total shows what is still due and is refused with its message; a full one (cash and card) goes to the bill's save,
    /// which asks the licence server for the session first (which nothing passes here): the bill is
    /// not saved and stays on the screen.
    /// </summary>
    [Collection("Program database")]
    public class POSPaymentTests : IDisposable
    {
        public POSPaymentTests()
        {
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void ShortTenderIsRefusedAndAFullOneStopsAtTheLicenceCheck()
        {
            POSInvoiceTests.OpenSession();
            IInvoice invoice = POSInvoiceTests.NewBill();
            POSInvoiceTests.AddItem(invoice, "8901000000017", 1);
            POSInvoiceTests.AddItem(invoice, "8901000000024", 1);
            ViewPart payment = ShowPayment();
            List<Form> shortShown = new List<Form>();
            List<Form> fullShown = new List<Form>();

            POSInvoiceTests.Cash(invoice).Tender = 1000m;
            Dialogs.CloseWhile(() => Views.Press(payment, "btnSave"), shortShown);
            string dueShown = Views.Find<Label>(payment, "lblDue").Text;
            invoice.POSBillMOPs.Single(m => m.MOPShortCode == "EDC").Tender = invoice.DueAmount;
            Dialogs.CloseWhile(() => Views.Press(payment, "btnSave"), fullShown);

            Assert.Equal(new[] { "The amount tendered is not enough." }, shortShown.Select(Dialogs.MessageText));
            Assert.Equal("450.00", dueShown);
            Assert.Equal(new[] { "The licence server is not configured (licence code 901)." }, fullShown.Select(Dialogs.MessageText));
            Assert.Equal(new object[] { 1450m, 1450m, 2, "" }, new object[] { invoice.NetPayable, invoice.PaidAmt, invoice.POSBillItems.Count, invoice.BillNo ?? "" });
            payment.HostRegion.RemoveView(payment.RegisteredName, true);
            // The test's own task pad gives up its name to the invoice screen's.
            RegionManager.Instance.UnregisterRegion(NPOS.Types.RegionNames.POSRegions.TaskPad);
        }

        [Fact]
        public void CardDetailWithNoDigitsToCaptureSaves()
        {
            POSInvoiceTests.OpenSession();
            IInvoice invoice = POSInvoiceTests.NewBill();
            POSInvoiceTests.AddItem(invoice, "8901000000017", 1);
            POSBillItemCollection.POSBillMOP card = invoice.POSBillMOPs.Single(m => m.MOPShortCode == "EDC");
            card.Tender = invoice.NetPayable;
            // MOPPresentation.ShowCreditCardDetail on a Plutus till with no digit count: "NULL".
            CreditCardDetailPresentation detail = new CreditCardDetailPresentation(card.POSBillMOPId, "NULL", card.MOPName, card.Tender);
            int saved = 0;
            int messages = Dialogs.CloseWhile(() => saved = detail.Save());

            Assert.Equal(new[] { 0, 1 }, new[] { messages, saved });
            Assert.False(detail.CreditCardDetailEnabled);
        }

        /// <summary>The payment view in a task pad of the test's own, as F8 shows it.</summary>
        private static ViewPart ShowPayment()
        {
            return Views.Show(Unity.Instance.Resolve<MOPUI>(), "MOPUI", NPOS.Types.RegionNames.POSRegions.TaskPad);
        }
    }
}
