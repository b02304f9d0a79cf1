/*
 * Drives the invoice screen's task-pad searches through their real views. The POS screen is shown
 * as a view part, and the invoice presentation resolved from the Unity container opens each
 * search. The tests fill text boxes, press named buttons and read grids much as a user would.
 * Saved bills come from SavedBill or are made inline, each in a session opened for it. Assertions
 * read the shared invoice model, the database and the files written by offline printing. Every
 * screen shown is removed in a finally block, and database settings changed for a test are put
 * back there too, so later tests in the shared database collection start from the same state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.UI;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The invoice screen's searches in its task pad: Ctrl 2's bill search finds a saved bill by
    /// its number and returns its item into the new bill (bill list, bill return, return item
    /// list); the customer search finds a customer by mobile and tags it to the bill; Ctrl 9's
    /// reprint search finds a saved bill and reprints it; F2 Item's Search By Name lists the items
    /// whose name holds the typed words.
    /// </summary>
    [Collection("Program database")]
    public class POSSearchTests : IDisposable
    {
        /// <summary>
        /// Barcode of the item the saved bills sell; the return assertions expect it to come back
        /// as item POSITEM01.
        /// </summary>
        private const string Shirt = "8901000000017";

        public POSSearchTests()
        {
            // xUnit builds a new instance for each test, so every test starts logged in as admin.
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            // Removes the SessionInfo setting after each test, so no session carries over into the
            // next one.
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void BillSearchFindsASavedBillAndItsItemIsReturnedIntoTheNewBill()
        {
            IInvoice invoice = SavedBill();
            string billNo = invoice.BillNo;
            List<Form> shown = new List<Form>();
            string[] listed;

            // The POS screen has to be shown for Views.Find to locate the search views that the
            // presentation puts into its task pad.
            ViewPart screen = Views.Show("POS");
            try
            {
                // Opens the bill return for the saved bill and keeps the bill list's texts for the
                // assertion below.
                listed = OpenBillReturn(screen, billNo, shown);
                // Goes from the bill return view to its return item list, then makes the return;
                // each press's dialogs land in shown.
                Dialogs.CloseWhile(() => Views.Press(Views.Find<BillReturn>(screen), "btnReturnItems"), shown);
                Dialogs.CloseWhile(() => Views.Press(Views.Find<ReturnItemList>(screen), "btnReturn"), shown);
            }
            finally
            {
                // Runs even when a step throws, so the screen is not left shown for later tests.
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
            }

            Assert.Empty(shown.Select(Dialogs.MessageText));
            // Exactly one listed text equals the bill number, so the search found that one bill,
            // listed once.
            Assert.Equal(new[] { billNo }, listed.Where(t => t == billNo));
            POSBillItemCollection.POSBillItem line = invoice.POSBillItems.Cast<POSBillItemCollection.POSBillItem>().Single();
            // The one-unit bill's item comes back as quantity -1, referring to the sold bill's
            // number.
            Assert.Equal(new object[] { "POSITEM01", -1m, billNo },
                new object[] { line["ItemId"].ToString(), Convert.ToDecimal(line["Qty"]), line["RefBillNo"].ToString() });
        }

        [Fact]
        public void ReturnAllItemsTakesBackTheBillsItemsWhoseReturnIsAllowed()
        {
            IInvoice invoice = SavedBill();
            string billNo = invoice.BillNo;
            List<Form> shown = new List<Form>();

            ViewPart screen = Views.Show("POS");
            try
            {
                OpenBillReturn(screen, billNo, shown);
                // Return All is pressed straight from the bill return view, with no item list
                // step.
                Dialogs.CloseWhile(() => Views.Press(Views.Find<BillReturn>(screen), "btnReturnAll"), shown);
            }
            finally
            {
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
            }

            // An item's return behaviour is P (allowed) unless the item says otherwise.
            Assert.Empty(shown.Select(Dialogs.MessageText));
            // The bill held one shirt, so a single line of -1 means the whole bill came back.
            Assert.Equal(-1m, Convert.ToDecimal(invoice.POSBillItems.Cast<POSBillItemCollection.POSBillItem>().Single()["Qty"]));
        }

        [Fact]
        public void BillReturnsReturnAllTakesBackTheWholeBill()
        {
            POSInvoiceTests.OpenSession();
            IInvoice invoice = POSInvoiceTests.NewBill();
            // Two units this time, so the sum at the end shows that the whole quantity was
            // returned.
            POSInvoiceTests.AddItem(invoice, Shirt, 2);
            POSInvoiceTests.Cash(invoice).Tender = invoice.NetPayable;
            invoice.Save();
            // The presenter loads a bill by id, so the id is read by number before New moves the
            // invoice on.
            int billId = invoice.GetBillId(invoice.BillNo);
            invoice.New();
            List<Form> shown = new List<Form>();

            // Built directly, without the POS screen or the bill search, so only the presenter's
            // own Return All is exercised.
            IXLEDEX.POS.Invoice.UI.Presenter.BillReturnPresenter presenter = new IXLEDEX.POS.Invoice.UI.Presenter.BillReturnPresenter();
            presenter.LoadBillItems(billId);
            Dialogs.CloseWhile(() => Views.Press(presenter.UI, "btnReturnAll"), shown);

            Assert.Empty(shown.Select(Dialogs.MessageText));
            // Summed over the lines, so the check holds whether the two units return as one line
            // of -2 or as two lines of -1.
            Assert.Equal(-2m, invoice.POSBillItems.Cast<POSBillItemCollection.POSBillItem>().Sum(l => Convert.ToDecimal(l["Qty"])));
        }

        [Fact]
        public void CustomerFoundByMobileIsTaggedToTheBill()
        {
            // A fresh customer id for each run, with its spaces taken out, so the insert does not
            // clash with rows left by earlier runs.
            string id = TestData.UniqueName("SC").Replace(" ", "");
            // Eight digits from the clock ticks follow "97", giving ten digits; for example, ticks
            // ending in 00001234 give 9700001234.
            string mobile = "97" + (DateTime.Now.Ticks % 100000000).ToString("D8");
            TestData.Execute("INSERT INTO Customer (Id, FName, Mobile) VALUES (@Id, @Name, @Mobile)", "@Id", id, "@Name", "Search " + id, "@Mobile", mobile);
            POSInvoiceTests.OpenSession();
            List<Form> shown = new List<Form>();
            string[] listed, columns;

            ViewPart screen = Views.Show("POS");
            try
            {
                InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
                // Starts a fresh bill, closing any dialog it raises, before the customer search is
                // opened on it.
                Dialogs.CloseWhile(() => presentation.New());
                presentation.ShowCustomerSearchUI();
                CustomerSearchUI search = Views.Find<CustomerSearchUI>(screen);
                Views.Find<TextBox>(search, "txtMobile").Text = mobile;
                Dialogs.CloseWhile(() => Views.Press(search, "btnSearch"), shown);
                // Texts are read while the search view is still on the screen, before Tag is
                // pressed.
                listed = Views.GridTexts(search).ToArray();
                C1.Win.C1FlexGrid.C1FlexGrid grid = Views.Find<C1.Win.C1FlexGrid.C1FlexGrid>(search);
                // Columns at an index below Cols.Fixed are the grid's fixed ones; they are skipped
                // along with the hidden ones.
                columns = grid.Cols.Cast<C1.Win.C1FlexGrid.Column>().Where(c => c.Visible && c.Index >= grid.Cols.Fixed).Select(c => c.Caption).ToArray();
                // Tag puts the found customer on the bill; the last assertion reads it back.
                Dialogs.CloseWhile(() => Views.Press(search, "btnTag"), shown);
            }
            finally
            {
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
            }

            Assert.Empty(shown.Select(Dialogs.MessageText));
            Assert.Equal(new[] { "Name", "Mobile", "Card No.", "Location" }, columns);
            // Intersect keeps the order of listed, so name, mobile and location must also appear
            // in that order.
            Assert.Equal(new[] { "Search " + id, mobile, "Local" }, listed.Intersect(new[] { "Search " + id, mobile, "Local" }));
            // Read from the invoice the container gives, which is where the tag must have landed.
            Assert.Equal(id, Unity.Instance.Resolve<IInvoice>().Customer.CustomerId);
        }

        [Fact]
        public void ReprintSearchFindsASavedBillAndReprintsIt()
        {
            IInvoice invoice = SavedBill();
            string billNo = invoice.BillNo;
            // The reprint file is named by bill id, so the id is read from POSBill by the bill
            // number.
            int billId = Convert.ToInt32(TestData.Read("SELECT Id FROM POSBill WHERE BillNo = @BillNo", "@BillNo", billNo));
            // For a bill id of 42 this is POSInvoice_42.pdf in the offline reports folder.
            string printed = Path.Combine(AppContext.OfflineReportPath, "POSInvoice_" + billId + ".pdf");
            Directory.CreateDirectory(AppContext.OfflineReportPath);
            // Cleared first, so the read below can only see this reprint's file; the folder is
            // created just before so the delete has a folder to work in.
            File.Delete(printed);
            TerminalPrintManager.ExtractAllPOSReportLayouts();
            List<Form> shown = new List<Form>();
            object listed = null;

            TerminalPrintManager.SetOfflinePrintingMessageOff();
            // No printer here: the till's Online Print On/Off prints to the offline reports folder.
            invoice.SetPrinterState();
            try
            {
                InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
                // The search opens as a dialog; the handler works inside it, and
                // DialogResult.Cancel is passed for closing it afterwards.
                Dialogs.HandleWhile(() => presentation.ShowBillSearchForReprintBill(), dialog =>
                {
                    xctlBillSearch search = Views.Find<xctlBillSearch>(dialog);
                    search.txtBillNo.Text = billNo;
                    Dialogs.CloseWhile(() => Views.Press(search, "btnSearch"), shown);
                    // Row 0 of the bill list must be the searched bill, which Bill Operations then
                    // acts on.
                    listed = search.gvBillList.GetRowCellValue(0, "BillNo");
                    // Bill Operations on the found row makes the reprint that the assertions look
                    // for in the file and the database.
                    Dialogs.CloseWhile(() => Views.Press(search, "btnBillOperations"), shown);
                }, DialogResult.Cancel);
            }
            finally
            {
                // Called a second time so the printer state is switched back; it sits in finally
                // so a failing step does not leave it changed.
                invoice.SetPrinterState();
            }

            // Only message dialogs count here; other forms the reprint opens may also be in shown.
            Assert.Empty(shown.Where(Dialogs.IsMessage).Select(Dialogs.MessageText));
            Assert.Equal(billNo, listed);
            // The PDF is read as text and must contain the bill number.
            Assert.Contains(billNo, File.ReadAllText(printed));
            // A print count of 1 and a single audit row show the reprint was counted and audited
            // once.
            Assert.Equal(1, Convert.ToInt32(TestData.Read("SELECT PrintCount FROM POSBill WHERE Id = @Id", "@Id", billId)));
            Assert.Equal(1, Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM POSReprintBillAudit WHERE POSBillId = @Id", "@Id", billId)));
        }

        [Fact]
        public void ReprintSearchFindsAVoidBillAndReprintsIt()
        {
            IInvoice invoice = SavedBill();
            string billNo = invoice.BillNo;
            int billId = invoice.GetBillId(billNo);
            // Voided with a reason code and text, so the search below switches to void bills to
            // find it.
            invoice.VoidBill(billId, "CUSTCHANGE", "Customer changed his mind");
            List<Form> shown = new List<Form>();
            object listed = null;

            // Void bill printing is allowed in the policy table, and the reader is reloaded so the
            // changed value is read.
            TestData.Execute("UPDATE MDMasterPolicy SET Value = 'True' WHERE PolicySettingCode = 'AllowVoidBillPrinting'");
            VeldeBex.Security.Business.PolicySettingReader.Reload();
            invoice.SetPrinterState();
            try
            {
                InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
                Dialogs.HandleWhile(() => presentation.ShowBillSearchForReprintBill(), dialog =>
                {
                    xctlBillSearch search = Views.Find<xctlBillSearch>(dialog);
                    // Void bills are listed in their own grid, read through its VoidBillNo column.
                    search.radVoidPOSBill.Checked = true;
                    search.txtBillNo.Text = billNo;
                    Dialogs.CloseWhile(() => Views.Press(search, "btnSearch"), shown);
                    listed = search.gvVoidBillList.GetRowCellValue(0, "VoidBillNo");
                    Dialogs.CloseWhile(() => Views.Press(search, "btnBillOperations"), shown);
                }, DialogResult.Cancel);
            }
            finally
            {
                invoice.SetPrinterState();
                // Sets the policy back to False and reloads it, even on failure, so later tests
                // see void bill printing off.
                TestData.Execute("UPDATE MDMasterPolicy SET Value = 'False' WHERE PolicySettingCode = 'AllowVoidBillPrinting'");
                VeldeBex.Security.Business.PolicySettingReader.Reload();
            }

            // This till has no void bill layout: the void bill prints in text mode, offline only its message.
            Assert.Equal(billNo, listed);
            // The one message must be the resource text for text-mode offline printing; it is
            // looked up so the check follows the resource.
            Assert.Equal(new[] { AppContext.ResourceManager.GetString("Invoice_OfflinePrintingInTextMode") },
                shown.Where(Dialogs.IsMessage).Select(Dialogs.MessageText));
        }

        [Fact]
        public void ItemSearchByNameListsTheItemsHoldingTheWords()
        {
            string[] listed;

            ViewPart screen = Views.Show("POS");
            try
            {
                // F2 Item > Search By Name, as its button opens the item list in the task pad.
                Unity.Instance.Resolve<InvoicePresentation>().ShowItemList();
                ItemListDevX list = Views.Find<ItemListDevX>(screen);
                // Two words are typed; the only name expected to hold both is Cotton Shirt White.
                Views.Find<Control>(list, "txtFind").Text = "shirt white";
                // Normal mode searches when Find is pressed, whereas the dynamic tests below only
                // type.
                Views.Press(list, "btnFind");
                DevExpress.XtraGrid.Views.Grid.GridView grid = Views.Find<DevExpress.XtraGrid.GridControl>(list).MainView as DevExpress.XtraGrid.Views.Grid.GridView;
                // Rows are read by index up to RowCount, in the grid's display order.
                listed = Enumerable.Range(0, grid.RowCount).Select(r => Convert.ToString(grid.GetRowCellValue(r, "ItemName"))).ToArray();
            }
            finally
            {
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
            }

            Assert.Equal(new[] { "Cotton Shirt White" }, listed);
        }

        [Fact]
        public void DynamicItemSearchListsTheItemsOfASecondSearch()
        {
            string[] listed = null;

            // Two searches typed in a row.
            InDynamicItemSearch(list =>
            {
                // The first text is replaced at once by the second.
                Views.Find<Control>(list, "txtFind").Text = "cotton shirt";
                // Only the second text's results should remain: "shirt b" lists Black and Blue,
                // and none of the rows for "cotton shirt" stay.
                Views.Find<Control>(list, "txtFind").Text = "shirt b";
                DevExpress.XtraGrid.Views.Grid.GridView grid = Views.Find<DevExpress.XtraGrid.GridControl>(list).MainView as DevExpress.XtraGrid.Views.Grid.GridView;
                // Sorted, so the check does not rest on the grid's row order.
                listed = Enumerable.Range(0, grid.RowCount).Select(r => Convert.ToString(grid.GetRowCellValue(r, "ItemName"))).OrderBy(n => n).ToArray();
            });

            Assert.Equal(new[] { "Cotton Shirt Black", "Cotton Shirt Blue" }, listed);
        }

        [Fact]
        public void DynamicItemSearchOfOneItemPutsItOnTheBill()
        {
            string[] billed = null;
            string left = null;

            POSInvoiceTests.OpenSession();
            InDynamicItemSearch(list =>
            {
                // In dynamic mode typing alone searches; with one match the item goes on the bill
                // and the find box is emptied, which the assertions check.
                Views.Find<Control>(list, "txtFind").Text = "jeans";
                // Read inside the action, while the POS screen is still shown.
                billed = Unity.Instance.Resolve<IInvoice>().POSBillItems.Select(i => i.ItemId).ToArray();
                left = Views.Find<Control>(list, "txtFind").Text;
            });

            Assert.Equal(new[] { "POSITEM02" }, billed);
            Assert.Equal("", left);
        }

        [Fact]
        public void ItemAskingForItsPriceIsBilledAtThePriceChosenFromItsList()
        {
            decimal[] billed = null;

            POSInvoiceTests.OpenSession();
            // Makes this item ask for its price when billed; the finally block sets it back to
            // 'N'.
            TestData.Execute("UPDATE Item SET MultiPriceActionInPOS = 'P' WHERE Id = 'POSITEM02'");
            // Two past prices with RSP 900 and 950 give the list a choice; their fixed ids let the
            // finally block delete just these rows.
            TestData.Execute("INSERT INTO ItemPrice (Id, ItemId, EffectiveDate, MRP, RSP) VALUES ('ASK-1', 'POSITEM02', CURRENT_DATE - 5, 999, 900), ('ASK-2', 'POSITEM02', CURRENT_DATE - 2, 999, 950)");
            try
            {
                InDynamicItemSearch(list =>
                {
                    // "jeans" matches one item, which is added at once; its price list asks first.
                    Dialogs.HandleWhile(() => Views.Find<Control>(list, "txtFind").Text = "jeans", dialog =>
                    {
                        MultiPriceList prices = Views.Find<MultiPriceList>(dialog);
                        C1.Win.C1FlexGrid.C1FlexGrid grid = Views.Find<C1.Win.C1FlexGrid.C1FlexGrid>(prices);
                        // Selects the row whose RSP cell reads 950, searching from the first
                        // non-fixed row, before OK is pressed.
                        grid.Row = grid.FindRow("950", grid.Rows.Fixed, grid.Cols["RSP"].Index, false, false, false);
                        Views.Press(prices, "btnOK");
                    });
                    billed = Unity.Instance.Resolve<IInvoice>().POSBillItems.Select(i => i.RSP).ToArray();
                });
            }
            finally
            {
                TestData.Execute("DELETE FROM ItemPrice WHERE Id IN ('ASK-1', 'ASK-2')");
                TestData.Execute("UPDATE Item SET MultiPriceActionInPOS = 'N' WHERE Id = 'POSITEM02'");
            }

            // 950 and not 900 shows that the price chosen in the list was the one billed.
            Assert.Equal(new[] { 950m }, billed);
        }

        /// <summary>
        /// F2 Item > Search By Name on the POS screen, in its Dynamic (Automatic) mode while the
        /// action runs; the mode is set back and the screen closed after it.
        /// </summary>
        private static void InDynamicItemSearch(Action<ItemListDevX> use)
        {
            // Shows the POS screen so that the item list opened by ShowItemList can be found in
            // it.
            ViewPart screen = Views.Show("POS");
            try
            {
                Unity.Instance.Resolve<InvoicePresentation>().ShowItemList();
                ItemListDevX list = Views.Find<ItemListDevX>(screen);
                // Dynamic mode is set before use; normal mode is set back only when use returns,
                // while the screen is removed even if use throws.
                Views.Find<RadioButton>(list, "rbtnDynamicSearch").Checked = true;
                use(list);
                Views.Find<RadioButton>(list, "rbtnNormalSearch").Checked = true;
            }
            finally
            {
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
            }
        }

        /// <summary>A saved bill of one shirt paid in cash, in a session opened for it.</summary>
        private static IInvoice SavedBill()
        {
            POSInvoiceTests.OpenSession();
            IInvoice invoice = POSInvoiceTests.NewBill();
            POSInvoiceTests.AddItem(invoice, Shirt, 1);
            POSInvoiceTests.Cash(invoice).Tender = invoice.NetPayable;
            // The full net payable is tendered in cash before the save.
            invoice.Save();
            return invoice;
        }

        /// <summary>Ctrl 2 on a new bill: the bill searched by its number, its return opened from the bill list; gives the list's texts.</summary>
        private static string[] OpenBillReturn(ViewPart screen, string billNo, List<Form> shown)
        {
            InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
            // Starts a fresh bill first; any dialog this raises is closed.
            Dialogs.CloseWhile(() => presentation.New());
            presentation.ShowBillSearchForReturnBillItems();
            BillSearch search = Views.Find<BillSearch>(screen);
            Views.Find<TextBox>(search, "txtBillNo").Text = billNo;
            // Dialogs raised by the search go to the caller's list, so the caller's assertions
            // cover them.
            Dialogs.CloseWhile(() => Views.Press(search, "btnSearch"), shown);
            BillList list = Views.Find<BillList>(screen);
            // Texts are read before the action, while the bill list still shows the found rows.
            string[] listed = Views.GridTexts(list).ToArray();
            // Opens the bill return for the listed bill, which the callers then find in the
            // screen.
            Dialogs.CloseWhile(() => Views.Press(list, "btnAction"), shown);
            return listed;
        }
    }
}
