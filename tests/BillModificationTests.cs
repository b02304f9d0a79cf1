/*
 * Tests bill modification on a bill made through the invoice business object, then edited through
 * the POSBillListView and the UnsettledPOSBillUI it opens. SaveBill opens a POS session before it
 * creates the invoice, and Dispose removes the "SessionInfo" setting after each test, so every
 * test starts without a session. The price rule test builds its assortment and bill rows in memory
 * and touches no database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POSBillModification.Business;
using IXLEDEX.POSSessionManager.Presenter;
using NPOS.Types.ItemMaster;
using NPOS.Types.POSBillModification;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// Bill modification: a POS bill saved by the invoice is listed in the unsettled bill list,
    /// opens in its screen, and a line's remarks changed there are saved with the bill; a price
    /// rule with only a lower bound takes the bill's line.
    /// </summary>
    [Collection("Program database")]
    public class BillModificationTests : IDisposable
    {
        public BillModificationTests()
        {
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test, so OpenSession in the next test finds no
            // setting and has to set it up again.
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void LineRemarksOfABillAreSaved()
        {
            string billNo = SaveBill();
            string remarks = TestData.UniqueName("Gift wrap");
            List<string> messages = new List<string>();
            // The root window is taken before Edit so the bill screen that opens inside it can be
            // found afterwards by its type name.
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("POSBillListView");

            // Any message box raised by Edit is recorded, and the final assert allows only the
            // save message, so a message here fails the test.
            Dialogs.HandleWhile(() => Views.Open(list, "BillNo", billNo, "btnEdit"), box => messages.Add(Dialogs.MessageText(box)));
            Control bill = Views.All(root).First(c => c.GetType().Name == "UnsettledPOSBillUI");
            Views.Find<TextBox>(bill, "txtItemRemarks").Text = remarks;
            // WriteValue writes the text into the bound data now, before Save reads it.
            Views.Find<TextBox>(bill, "txtItemRemarks").DataBindings["Text"].WriteValue();
            Dialogs.HandleWhile(() => Views.Press(bill, "&Save"), box => messages.Add(Dialogs.MessageText(box)));

            Assert.Equal(new[] { "The data has been saved successfully." }, messages);
            // SerialNo 1 is the bill's only line, the one added in SaveBill.
            Assert.Equal(remarks, Convert.ToString(TestData.Read("SELECT i.Remarks FROM POSBillItem i JOIN POSBill b ON b.Id = i.POSBillId WHERE b.BillNo = @No AND i.SerialNo = 1", "@No", billNo)));
        }

        [Fact]
        public void PriceRuleWithOnlyALowerBoundTakesTheBillsLine()
        {
            // An assortment of the items of RSP 200 and up; the bill's line is the shirt (RSP 450).
            Assortment assortment = new Assortment();
            POSModifiableBillCollection.AssortmentIncludeRow include = assortment.IncludeItems.NewAssortmentIncludeRow();
            // Only PriceRangeFrom is set, with no upper bound, so the line's item at RSP 450
            // should match.
            include.PriceRangeBasis = "R";
            include.PriceRangeFrom = 200m;
            assortment.IncludeItems.Rows.Add(include);
            POSModifiableBillCollection.POSBillItemsDataTable bill = new POSModifiableBillCollection.POSBillItemsDataTable();
            POSModifiableBillCollection.POSBillItemsRow line = bill.NewPOSBillItemsRow();
            line.ItemId = "POSITEM01";
            bill.Rows.Add(line);

            // Exactly the one line has to come back, in a sequence equal to an array of it.
            Assert.Equal(new[] { line }, AssortmentFetcher.GetMatchingItems(assortment, bill));
        }

        /// <summary>A bill of one item paid in cash, as the invoice screen saves it; its number.</summary>
        private static string SaveBill()
        {
            OpenSession();
            IInvoice invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            invoice.New();
            ItemInfo item = ItemInfo.Get("8901000000017", true);
            decimal? mrp, rsp;
            // The prices come back in the order rsp, then mrp; AddItem takes mrp, then rsp twice,
            // for a quantity of 1.
            invoice.GetApplicablePrices(item, out rsp, out mrp);
            string vfd;
            invoice.AddItem(item, mrp, rsp, rsp, 1, out vfd, null, false);
            // The cash tender is set to the net payable, so it exactly covers the bill.
            invoice.POSBillMOPs.Single(m => m.MOPType == "CSH").Tender = invoice.NetPayable;
            invoice.Save();
            return invoice.BillNo;
        }

        private static void OpenSession()
        {
            POSSessionManagerPresenter manager = new POSSessionManagerPresenter();
            Form window = WindowsHelper.LoadControlInForm(manager.UI, "Session Manager", true);
            window.Show();
            // CloseWhile dismisses any message boxes that creating the session raises.
            Dialogs.CloseWhile(() => Views.Press(window, "btnCreateSession"));
            window.Close();
            // If creating the session did not put SessionInfo into AppContext, the open session id
            // is read from this machine's Terminal row instead.
            if (!AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                object open = TestData.Read("SELECT CurrentPOSSessionId FROM Terminal WHERE TerminalName = @Name", "@Name", Environment.MachineName);
                AppContext.AddSetting("SessionInfo", POSSessionInfo.Get(Convert.ToInt32(open)));
            }
        }
    }
}
