/*
 * Tests that drive the invoice screen and its InvoicePresentation: printing a saved bill through
 * the extracted invoice layout into the offline reports folder, scanning items onto the shown
 * screen, the delivery slip till's payment key and its summary's OK, adding a customer from the
 * till, and an item remark entered over the bill's remarks. Each screen test shows the "POS" view,
 * works through the presentation resolved from the Unity container, and removes the view in a
 * finally block so the next test starts without it. Dialogs raised by presenter calls are closed
 * or answered through the Dialogs helpers so the calls return. Tests that put the till in delivery
 * slip mode set it back to billing mode before they leave.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;
using IXLEDEX.POS.Invoice.UI.Presentation;
using Common.Types.ItemScan;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.UI;
using IXLEDEX.POSSessionManager.Presenter;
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
    /// The invoice screen's print of a saved bill: the till's invoice layout, assigned in the seed,
    /// is extracted as Program.Main extracts the report layouts, and the bill prints through it to
    /// the report stand-in's output (offline, as the screen prints when no printer answers: the
    /// export file of the offline reports folder). The invoice screen itself (104) is out of the
    /// build.
    /// </summary>
    [Collection("Program database")]
    public class POSInvoiceScreenTests : IDisposable
    {
        /// <summary>
        /// Every test runs as the admin user; a session is opened only by the tests that need one.
        /// </summary>
        public POSInvoiceScreenTests()
        {
            TestData.LogInAsAdmin();
        }

        /// <summary>
        /// Removing the session setting makes the next test open or find its own session rather
        /// than reuse this one's.
        /// </summary>
        public void Dispose()
        {
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void SavedBillPrintsThroughTheTillsInvoiceLayout()
        {
            POSInvoiceTests.OpenSession();
            // The bill comes from the container, and New() starts it afresh before any item is
            // added.
            IInvoice invoice = Unity.Instance.Resolve<IInvoice>();
            invoice.New();
            ItemInfo item = ItemInfo.Get("8901000000017", true);
            decimal? mrp, rsp;
            // GetApplicablePrices fills rsp before mrp, while AddItem takes mrp first and the
            // selling price twice, so the argument order differs between the two calls.
            invoice.GetApplicablePrices(item, out rsp, out mrp);
            string vfd;
            invoice.AddItem(item, mrp, rsp, rsp, 1, out vfd, null, false);
            // The cash line is tendered exactly the net payable so the save passes the tender
            // check that refuses a short payment.
            invoice.POSBillMOPs.Single(m => m.MOPType == "CSH").Tender = invoice.NetPayable;
            invoice.Save();
            IInvoiceDataAccess data = Unity.Instance.Resolve<IInvoiceDataAccess>();
            // The saved bill is read back by its number to get the POSBillId that the print call
            // and the output file name use.
            DataRow bill = data.GetInvoice(null, new FilterCriteria("BillNo = '" + invoice.BillNo + "'"), null).Tables[0].Rows[0];
            int billId = Convert.ToInt32(bill["POSBillId"]);

            // Program.Main's start: the offline reports folder, then the report layouts extracted.
            Directory.CreateDirectory(AppContext.OfflineReportPath);
            // The layouts must be extracted before Print, which prints through the layout file in
            // ReportLayoutPath; the test checks that POSInvoice.repx is there.
            TerminalPrintManager.ExtractAllPOSReportLayouts();
            TerminalPrintManager.SetOfflinePrintingMessageOff();
            // Print gets no Dialogs wrapper, so it must return without waiting on a message box.
            TerminalPrintManager.Print(ReportType.POSInvoice, billId, false);

            // The output is named POSInvoice_ plus the bill id with .pdf, so bill id 12 gives
            // POSInvoice_12.pdf; it is read as text so the bill number and item id can be searched
            // in it.
            string printed = File.ReadAllText(Path.Combine(AppContext.OfflineReportPath, "POSInvoice_" + billId + ".pdf"));
            Assert.True(File.Exists(Path.Combine(AppContext.ReportLayoutPath, "POSInvoice.repx")));
            Assert.Contains(invoice.BillNo, printed);
            Assert.Contains("POSITEM01", printed);
        }

        [Fact]
        public void TwoScannedItemsListOnTheScreenAndAnUnknownCodeIsRefused()
        {
            ViewPart screen = Views.Show("POS");
            try
            {
                InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
                ICurrentTerminal till = Unity.Instance.Resolve<ICurrentTerminal>();
                // The terminal is refreshed before its session is checked, and a session is
                // created only when the terminal has none current.
                till.RefreshCurrentTerminal();
                if (!till.CurrentSession.HasValue)
                    Dialogs.CloseWhile(() => presentation.CreateSession());
                Dialogs.CloseWhile(() => presentation.New());

                // Each code goes through BarCode and AddItem(false), the path a scan takes on the
                // screen.
                foreach (string code in new[] { "8901000000017", "8901000000024" })
                {
                    presentation.BarCode = code;
                    presentation.AddItem(false);
                }
                // Pending window messages are processed so the grid shows both lines before its
                // texts are read.
                Application.DoEvents();

                Assert.Contains("8901000000024", Views.GridTexts(screen));
                // 1450 is one shirt at 450 plus one pair of jeans at 1000.
                Assert.Equal(1450m, Unity.Instance.Resolve<IInvoice>().NetPayable);
                Assert.Equal(1450m.ToString(AppContext.NumberFormatAmount), presentation.SaleAmtDisplay);
                // An unknown code throws InvalidBarcodeException and adds no line, so the bill
                // still holds two.
                presentation.BarCode = "1234567";
                Assert.Throws<InvalidBarcodeException>(() => presentation.AddItem(false));
                Assert.Equal(2, Unity.Instance.Resolve<IInvoice>().POSBillItems.Rows.Count);
            }
            finally
            {
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
            }
        }

        [Fact]
        public void SlipTillsPaymentKeyOpensTheSlipSummary()
        {
            POSInvoiceTests.OpenSession();
            // The mode is switched before the screen is shown, so the screen and the bill are made
            // for a delivery slip till.
            TillMode("D");
            ViewPart screen = Views.Show("POS");
            try
            {
                InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
                Dialogs.CloseWhile(() => presentation.New());
                presentation.BarCode = "8901000000017";
                presentation.AddItem(false);

                // On a till in mode D, ControlPadButton7 opens the slip summary control instead of
                // a payment.
                Dialogs.CloseWhile(() => Views.Press(screen, "ControlPadButton7"));

                Assert.NotNull(Views.Find<IXLEDEX.POS.Invoice.UI.xctlDeliverySlipPreviewUI>(screen));
            }
            finally
            {
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
                // Back to billing mode even on failure, so later tests bill normally.
                TillMode("P");
            }
        }

        [Fact]
        public void SlipSummarysOKLeavesTheTillsFunctionButtonsUsable()
        {
            POSInvoiceTests.OpenSession();
            TillMode("D");
            // The highest slip id before the test, or 0 when there is none, marks which slips the
            // finally block deletes.
            object lastSlip = TestData.Read("SELECT coalesce(max(Id), 0) FROM DeliverySlip");
            ViewPart screen = Views.Show("POS");
            try
            {
                InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
                Dialogs.CloseWhile(() => presentation.New());
                presentation.BarCode = "8901000000017";
                presentation.AddItem(false);
                Dialogs.CloseWhile(() => Views.Press(screen, "ControlPadButton7"));

                // OK is pressed on the summary control found on the screen, not on a separate
                // form.
                Dialogs.CloseWhile(() => Views.Press(Views.Find<IXLEDEX.POS.Invoice.UI.xctlDeliverySlipPreviewUI>(screen), "btnOK"));

                Assert.True(presentation.FunctionButtonsEnabled);
            }
            finally
            {
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
                TillMode("P");
                // The slip issued here stays unbilled, which would stop the day's settlement.
                TestData.Execute("DELETE FROM DeliverySlipItem WHERE DeliverySlipId > @Id", "@Id", lastSlip);
                // Slip items are deleted before their slips because they refer to them through
                // DeliverySlipId.
                TestData.Execute("DELETE FROM DeliverySlip WHERE Id > @Id", "@Id", lastSlip);
            }
        }

        [Fact]
        public void CustomerAddedAtTheTillIsCarriedByTheSavedBill()
        {
            string name = TestData.UniqueName("AC").Replace(" ", "");
            // The mobile is "98" plus the last 8 digits of the tick count padded with zeros, so
            // ticks ending 12345678 give 9812345678, ten digits.
            string mobile = "98" + (DateTime.Now.Ticks % 100000000).ToString("D8");
            POSInvoiceTests.OpenSession();
            List<string> shown = new List<string>();
            ViewPart screen = Views.Show("POS");
            try
            {
                InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
                Dialogs.CloseWhile(() => presentation.New());
                presentation.ShowCustomer();
                CustomerAdditionUI addition = Views.Find<CustomerAdditionUI>(screen);
                Views.Find<TextBox>(addition, "txtFName").Text = name;
                Views.Find<TextBox>(addition, "txtLName").Text = "Till";
                // A 5-digit mobile is saved first so the length message is raised and recorded as
                // shown[0]; any dialog is answered Yes.
                Views.Find<TextBox>(addition, "txtMobile").Text = "98765";
                Dialogs.HandleWhile(() => Views.Press(addition, "btnSave"), d => shown.Add(Dialogs.MessageText(d)), DialogResult.Yes);
                // With a valid number the second save adds the customer.
                Views.Find<TextBox>(addition, "txtMobile").Text = mobile;
                Dialogs.HandleWhile(() => Views.Press(addition, "btnSave"), d => shown.Add(Dialogs.MessageText(d)), DialogResult.Yes);
            }
            finally
            {
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
            }
            // The bill resolved after the screen closes is expected to carry the customer chosen
            // on it, as the last assertion checks against Customer.Id.
            IInvoice invoice = Unity.Instance.Resolve<IInvoice>();
            POSInvoiceTests.AddItem(invoice, "8901000000017", 1);
            POSInvoiceTests.AddItem(invoice, "8901000000024", 1);
            POSInvoiceTests.Cash(invoice).Tender = invoice.NetPayable;
            invoice.Save();

            Assert.Contains("Mobile no length is not valid", shown[0]);
            Assert.Equal(name, TestData.Read("SELECT FName FROM Customer WHERE Mobile = @Mobile", "@Mobile", mobile));
            Assert.Equal(TestData.Read("SELECT Id FROM Customer WHERE Mobile = @Mobile", "@Mobile", mobile),
                TestData.Read("SELECT CustomerId FROM POSBill WHERE BillNo = @BillNo", "@BillNo", invoice.BillNo));
        }

        [Fact]
        public void ItemCommentOverTheBillsRemarksGoesOnTheItem()
        {
            POSInvoiceTests.OpenSession();
            ViewPart screen = Views.Show("POS");
            try
            {
                InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
                Dialogs.CloseWhile(() => presentation.New());
                presentation.BarCode = "8901000000017";
                // One item is added so there is a line for the item comment to go on.
                presentation.AddItem(false);

                // Ctrl+6 opens the bill's remarks, then Ctrl+4 the item's over them.
                ((Invoice)screen).HandleControlKeyPress(screen, new KeyEventArgs(Keys.Control | Keys.D6));
                ((Invoice)screen).HandleControlKeyPress(screen, new KeyEventArgs(Keys.Control | Keys.D4));
                // After Ctrl+4 the remarks control found on the screen is the item's, and btnAdd
                // stores its text on the line.
                RemarksUI remarks = Views.Find<RemarksUI>(screen);
                Views.Find<TextBox>(remarks, "txtRemarks").Text = "Gift wrap";
                Views.Press(remarks, "btnAdd");

                IInvoice invoice = Unity.Instance.Resolve<IInvoice>();
                Assert.Equal("Gift wrap", ((POSBillItemCollection.POSBillItem)invoice.POSBillItems.Rows[0]).Remarks);
                // The bill's own remarks must not take the item's text.
                Assert.NotEqual("Gift wrap", invoice.Remarks);
            }
            finally
            {
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
            }
        }

        /// <summary>This till's mode (P billing, D delivery slips), its terminal and bill made anew for it.</summary>
        private static void TillMode(string mode)
        {
            // Only the Terminal row named after this machine changes; the refresh and the
            // singleton registration then make the next resolved terminal state and bill follow
            // the new mode.
            TestData.Execute("UPDATE Terminal SET POSMode = @Mode WHERE TerminalName = @Name", "@Mode", mode, "@Name", Environment.MachineName);
            Unity.Instance.Resolve<ICurrentTerminal>().RefreshCurrentTerminal();
            Unity.Instance.RegisterType<IInvoice, InvoiceModel>(new ContainerControlledLifetimeManager());
        }
    }
}
