/*
 * Tests of the bill through IInvoice: saving a two-item cash bill and reading it back, refusals by
 * the validators, wallet refusal, VAT inside the price, the quantity popup's stock, till
 * collection, an amount bill discount, a head office credit note, adding an employee customer, and
 * an unreadable point reply. The helpers NewBill, AddItem, Cash and OpenSession are used by the
 * other test classes in the same collection too. A test opens a session first; OpenSession reuses
 * the one in the settings if present, and Dispose removes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POSSessionManager.Presenter;
using IXLEDEX.Wallet;
using NPOS.Types.ItemMaster;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// A POS bill as the invoice screen's presenter makes it: the bill (IInvoice) is started, the
    /// scanned items are added at their applicable prices, the cash tender is entered and the bill
    /// saved; the saved bill reads back through the invoice's data access. A bill the invoice's
    /// validators refuse is not saved. A wallet payment asks the licence server for the wallet,
    /// which refuses.
    /// </summary>
    [Collection("Program database")]
    public class POSInvoiceTests : IDisposable
    {
        /// <summary>
        /// The assertions price the shirt at 450 and the jeans at 1000.
        /// </summary>
        private const string Shirt = "8901000000017";
        private const string Jeans = "8901000000024";

        public POSInvoiceTests()
        {
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            // The other tests begin with no session, as a user who has not opened one.
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void BillWithTwoItemsAndCashIsSavedAndReadsBack()
        {
            OpenSession();
            IInvoice invoice = NewBill();
            AddItem(invoice, Shirt, 2);
            AddItem(invoice, Jeans, 1);
            // The total is taken before tendering: 2 × 450 + 1000 = 1900.
            decimal total = invoice.NetPayable;
            Cash(invoice).Tender = total;

            invoice.Save();

            IInvoiceDataAccess data = Unity.Instance.Resolve<IInvoiceDataAccess>();
            FilterCriteria saved = new FilterCriteria("BillNo = '" + invoice.BillNo + "'");
            // Single also checks that exactly one bill holds the number.
            DataRow bill = data.GetInvoice(null, saved, null).Tables[0].Rows.Cast<DataRow>().Single();
            int billId = Convert.ToInt32(bill["POSBillId"]);
            DataTable items = data.GetPOSBillItems(null, new FilterCriteria("POSBillId = " + billId), null).Tables[0];
            DataTable mops = data.GetPOSBillMOP(null, new FilterCriteria("POSBillId = " + billId), null).Tables[0];

            // The bill number has the form B/ two digits, a dash, two digits, a slash and five
            // digits.
            Assert.Matches(@"^B/\d\d-\d\d/\d{5}$", invoice.BillNo);
            Assert.Equal(1900m, total);
            Assert.Equal(total, Convert.ToDecimal(bill["NetPayable"]));
            // Lines are ordered by SerialNo and shown as item, quantity and net amount, both
            // rounded to whole numbers, so the shirt line reads POSITEM01:2:900.
            Assert.Equal(new[] { "POSITEM01:2:900", "POSITEM02:1:1000" },
                items.Rows.Cast<DataRow>().OrderBy(r => r["SerialNo"])
                     .Select(r => r["ItemId"] + ":" + Convert.ToDecimal(r["Qty"]).ToString("0") + ":" + Convert.ToDecimal(r["NetAmt"]).ToString("0")));
            DataRow cash = mops.Rows.Cast<DataRow>().Single();
            // Exactly one payment row is saved, the cash one, with a base amount of the whole
            // total.
            Assert.Equal(new object[] { "CSH", total }, new object[] { cash["MOPType"].ToString(), Convert.ToDecimal(cash["BaseAmt"]) });
        }

        [Fact]
        public void BillWithoutItemsOrShortOfTheTotalIsRefused()
        {
            OpenSession();
            IInvoice invoice = NewBill();
            // Record.Exception captures the refusal so both refusals can be checked together.
            Exception noItem = Record.Exception(() => invoice.Save());

            AddItem(invoice, Shirt, 1);
            // 100 against a net payable of 450 is short.
            Cash(invoice).Tender = 100m;
            Exception shortPayment = Record.Exception(() => invoice.Save());

            // The validators' messages, each on the first line of the refusal.
            Assert.Equal(new[] { "The bill has no items.", "The amount tendered is not enough." },
                new[] { noItem, shortPayment }.Select(e => e.Message.Split('\n')[0]));
        }

        [Fact]
        public void WalletPaymentIsRefusedByTheLicenceServer()
        {
            // As the payment screen does: the wallet manager by its type name, Paytm's short code.
            IWalletManager wallet = (IWalletManager)Activator.CreateInstance(Type.GetType("IXLEDEX.Wallet.WalletManager, NPOS.Wallet"));
            // paid starts true so the assertion shows WithdrawMoney set it false.
            bool paid = true;
            List<Form> shown = new List<Form>();

            // Dialogs that open during the call are closed and collected in shown for the message
            // check.
            Dialogs.CloseWhile(() =>
            {
                string message;
                Dictionary<string, string> response;
                wallet.WithdrawMoney("9876543210", 100m, "00210", Guid.NewGuid().ToString(), out message, out response, out paid);
            }, shown);

            // Exactly one message is shown, the licence refusal.
            Assert.Equal(new[] { "This wallet payment is not licensed. Please contact your head office." }, shown.Select(Dialogs.MessageText));
            Assert.False(paid);
        }

        [Fact]
        public void VATBillLineCarriesTheTaxInItsPrice()
        {
            OpenSession();
            IInvoice invoice = NewBill();
            AddItem(invoice, Jeans, 1);
            Cash(invoice).Tender = invoice.NetPayable;

            // The tax is read from the saved line: 1000 × 5 / 105 = 47.619..., which the query
            // rounds to 47.62.
            invoice.Save();

            // VAT5 is 5% of a price that includes it: 1000 holds 47.62.
            Assert.Equal("5.00 47.62", TestData.Read("SELECT round(bi.TaxPercent, 2) || ' ' || round(bi.TaxAmt, 2) FROM POSBillItem bi"
                + " JOIN POSBill b ON b.Id = bi.POSBillId WHERE b.BillNo = @No", "@No", invoice.BillNo));
        }

        [Fact]
        public void QuantityPopupShowsTheStockOfTheScannedItem()
        {
            OpenSession();
            IInvoice invoice = NewBill();
            AddItem(invoice, Shirt, 1);
            // The stock is summed at this terminal's stock point after the line is added.
            decimal stock = Convert.ToDecimal(TestData.Read("SELECT sum(s.Qty) FROM Stock s JOIN Terminal t ON t.POSStockPointId = s.StockPointId"
                + " WHERE t.TerminalName = @Name AND s.ItemId = 'POSITEM01'", "@Name", Environment.MachineName));

            // As the invoice presentation opens it for a scanned item; the line's 1 is no longer in stock.
            AutoQtyPopupPresentation popup = new AutoQtyPopupPresentation(ItemInfo.Get(Shirt), 450m, 1m, 0, new UserAction(UserActions.Add, null));

            Assert.Equal(stock - 1, popup.StockQty);
        }

        [Fact]
        public void TillCollectionShowsTheCashOfASavedBill()
        {
            OpenSession();
            IInvoice invoice = NewBill();
            AddItem(invoice, Shirt, 1);
            Cash(invoice).Tender = invoice.NetPayable;
            invoice.Save();

            // The collection row is picked by the bill number as its EntryNo; Single checks there
            // is only one.
            DataRow row = ReportsTests.Analytics("POS", "POSAnalysis").Rows.Cast<DataRow>().Single(r => r["EntryNo"].ToString() == invoice.BillNo);

            // 450 is the shirt's price, paid in full in cash.
            Assert.Equal(new object[] { "POSBill", "Cash", 450m }, new[] { row["Source"], row["MOPDesc"], row["Amount"] });
        }

        [Fact]
        public void AmountBillDiscountUnderItsCapIsSpreadAsEntered()
        {
            string name = TestData.UniqueName("Bill 50");
            // The discount gets a unique name so repeated runs do not clash, and the finally block
            // deletes it by that name.
            TestData.Execute("INSERT INTO Discount (DiscountName, Factor, Basis, IsChangeableAtPOS, ApplicableAt, AppliesTo, MaxDiscAmt, IsExtinct)"
                + " VALUES (@Name, 50, 'A', true, 'M', 'POSBILL', 100, false)", "@Name", name);
            try
            {
                OpenSession();
                IInvoice invoice = NewBill();
                AddItem(invoice, Shirt, 1);
                AddItem(invoice, Jeans, 1);

                // 50 is under the discount's MaxDiscAmt of 100, so the lines' discounts add up to
                // the 50 entered.
                invoice.DiscountInvoice(TestData.Read("SELECT Id FROM Discount WHERE DiscountName = @Name", "@Name", name).ToString(), 50m);

                Assert.Equal(50m, invoice.POSBillItems.Cast<POSBillItemCollection.POSBillItem>().Sum(l => l.MDiscountAmt));
            }
            finally
            {
                TestData.Execute("DELETE FROM Discount WHERE DiscountName = @Name", "@Name", name);
            }
        }

        [Fact]
        public void BillPaidPartlyByAHeadOfficeCreditNoteIsSavedAndLocksTheNote()
        {
            // The note's id and number are the same unique text, spaces removed, for 300 with
            // nothing adjusted yet.
            string note = TestData.UniqueName("GCN").Replace(" ", "");
            TestData.Execute("INSERT INTO GlobalPOSBillCN (GlobalPOSBillCNId, GlobalPOSBillCNNo, CNDate, Amount, CNRAdjAmount, CNIBillType)"
                + " VALUES (@A, @A, localtimestamp, 300, 0, 'POSBill')", "@A", note);
            OpenSession();
            IInvoice invoice = NewBill();
            AddItem(invoice, Jeans, 1);
            IInvoiceDataAccess data = Unity.Instance.Resolve<IInvoiceDataAccess>();
            // The note is applied in full to the bill's CNR payment line, so 300 of the jeans'
            // 1000 is paid by it and 700 is left for cash.
            invoice.AdjustGlobalCreditNoteInFull(invoice.POSBillMOPs.First(m => m.MOPType == "CNR").POSBillMOPId, data.GetGlobalCN_Web("'" + note + "'"));
            Cash(invoice).Tender = invoice.NetPayable - 300m;

            invoice.Save();

            // After the save the note is locked.
            Assert.Equal(1, Convert.ToInt32(TestData.Read("SELECT IsLocked FROM GlobalPOSBillCN WHERE GlobalPOSBillCNId = @A", "@A", note)));
        }

        [Fact]
        public void CustomerAddedAtTheTillAsAnEmployeeIsStoredAsOne()
        {
            OpenSession();
            // The mobile is "9" plus nine characters of the tick count taken from its tenth
            // character on, ten digits in all.
            string mobile = "9" + DateTime.Now.Ticks.ToString().Substring(9, 9);
            // The presentation is disposed when the using block ends.
            using (CustomerAdditionPresentation screen = new CustomerAdditionPresentation(Unity.Instance.Resolve<IPOSCustomer>(), mobile))
            {
                screen.New();
                screen.CustomerFName = "Ravi";
                screen.CustomerLName = "Staff";
                screen.IsEmpYes = true;
                // Save(false) is wrapped so any confirmation dialog is closed and the call
                // returns.
                Dialogs.CloseWhile(() => screen.Save(false));
            }

            Assert.Equal(1, Convert.ToInt32(TestData.Read("SELECT IsEmployee FROM Customer WHERE Mobile = @Mobile", "@Mobile", mobile)));
        }

        [Fact]
        public void PointReplyThatCannotBeReadIsToldAndNotShownAsApplied()
        {
            // The setting is cleared first so the final check sees only what Redeem stored.
            AppContext.RemoveSetting<IXLEDEX.Common.EMRPointResponseData>("EMRPointResponseData");
            IXLEDEX.POS.Invoice.UI.Presenter.EMRRedemptionPresenter redemption = new IXLEDEX.POS.Invoice.UI.Presenter.EMRRedemptionPresenter { IsURLAvailable = true };
            List<string> messages = new List<string>();

            // Each message box shown while redeeming is read and kept for the checks.
            Dialogs.HandleWhile(() => redemption.Redeem("{\"STATUS\":\"SUCCESS\",\"REDEEMEDVALUE\":\"50\",\"ALLOW_POINT_REDEMPTION_BEFORE_BILL_SAVE\":\"1\"}"),
                box => messages.Add(Dialogs.MessageText(box)));

            Assert.False(AppContext.HasSettings<IXLEDEX.Common.EMRPointResponseData>("EMRPointResponseData"));
            // The reply must raise the could-not-be-processed message once and never the applied
            // message.
            Assert.Equal(1, messages.Count(m => m.Contains("could not be processed")));
            Assert.DoesNotContain(messages, m => m.Contains("applied successfully"));
        }

        internal static IInvoice NewBill()
        {
            // Every helper bill comes from the container and is started afresh with New().
            IInvoice invoice = Unity.Instance.Resolve<IInvoice>();
            invoice.New();
            return invoice;
        }

        /// <summary>The item at its applicable price, as the presenter adds a scanned barcode.</summary>
        internal static void AddItem(IInvoice invoice, string barcode, decimal qty)
        {
            // The item is read by barcode, and the prices GetApplicablePrices returns are passed
            // to AddItem with the mrp first.
            ItemInfo item = ItemInfo.Get(barcode, true);
            decimal? mrp, rsp;
            invoice.GetApplicablePrices(item, out rsp, out mrp);
            string vfd;
            invoice.AddItem(item, mrp, rsp, rsp, qty, out vfd, null, false);
        }

        internal static POSBillItemCollection.POSBillMOP Cash(IInvoice invoice)
        {
            // Single throws unless the bill has exactly one cash payment line.
            return invoice.POSBillMOPs.Single(m => m.MOPType == "CSH");
        }

        /// <summary>
        /// A register session on this terminal, opened with the session manager's Create Session
        /// button, or the one an earlier test left open.
        /// </summary>
        internal static void OpenSession()
        {
            // A session already in the settings is reused as it is.
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                return;
            POSSessionManagerPresenter manager = new POSSessionManagerPresenter();
            // The session manager's UI is hosted in a form and shown so its button can be pressed.
            Form window = WindowsHelper.LoadControlInForm(manager.UI, "Session Manager", true);
            window.Show();
            List<Form> shown = new List<Form>();
            // Any dialog raised by Create Session is closed and collected.
            Dialogs.CloseWhile(() => Views.Press(window, "btnCreateSession"), shown);
            window.Close();
            // When Create Session leaves no setting, the session the terminal records as current
            // is loaded into the settings.
            if (!AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                object open = TestData.Read("SELECT CurrentPOSSessionId FROM Terminal WHERE TerminalName = @Name", "@Name", Environment.MachineName);
                AppContext.AddSetting("SessionInfo", POSSessionInfo.Get(Convert.ToInt32(open)));
            }
        }
    }
}
