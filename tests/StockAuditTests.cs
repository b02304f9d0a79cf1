/*
 * Drives the stock audit screens and models against the shared program database. Each test logs in
 * as admin and writes the head office's rows, such as AuditPlan, directly by SQL. It then works
 * the Back Office views by pressing their buttons and answering or closing the dialogs they raise,
 * and checks control texts or rows read back by SQL. Names come from TestData.UniqueName, so rows
 * left by earlier runs do not match the lookups or grid checks. Tests that activate a journal set
 * its status to 'C' in a finally block. Being in the "Program database" collection, these tests do
 * not run in parallel with the others that share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.StockAudit.UI.WinForm.Presentation;
using Microsoft.Practices.Unity;
using NPOS.Types.StockAudit;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Stock audit journals: from the Back Office journal list a new journal is made for an audit
    /// plan (from the head office) chosen in the plan lookup, saved and listed; a journal without
    /// a plan is refused by the model. An audit plan viewed from the Audit Plan list shows its name
    /// and criteria. A count's Post answered No leaves it open and raises no AuditCountClosed.
    /// </summary>
    [Collection("Program database")]
    public class StockAuditTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the admin login runs before every test
        /// method.
        /// </summary>
        public StockAuditTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void NewJournalForAPlanIsSavedAndListed()
        {
            // The unique name keeps the lookup search below from matching plans left by other
            // runs.
            string plan = TestData.UniqueName("Plan");
            TestData.Execute("INSERT INTO AuditPlan (AuditPlanName, AssortmentType) VALUES (@Name, 'A')", "@Name", plan);
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("StockAuditJournalListView");
            // Single() on the next line throws unless exactly one ViewPart sits directly in the
            // root panel once Add has opened the journal.
            Views.Press(list, "btnAdd");
            ViewPart journal = root.Controls.OfType<ViewPart>().Single();
            // The plan is searched for in the lookup and picked with its OK, as the user picks it.
            Dialogs.HandleWhile(() => Views.Press(journal, "btnSelectAuditPlan"), lookup =>
            {
                // The plan's unique name is typed as the search text, so only the plan inserted
                // above should be offered.
                Views.Find<TextBox>(lookup).Text = plan;
                Views.Find<Button>(lookup, "&OK").PerformClick();
            });
            // txtName showing the plan's name proves that the lookup's choice reached the journal
            // view.
            Assert.Equal(plan, Views.Find<Control>(journal, "txtName").Text);
            Views.Find<Control>(journal, "txtJournalName").Text = plan + " journal";
            // The name reaches the journal when the box is left, as the user tabs out of it.
            journal.ValidateChildren();

            // CloseWhile counts the dialogs it closes while Ok runs; exactly one is expected, so
            // an extra error box fails the test.
            int messages = Dialogs.CloseWhile(() => Views.Press(journal, "btnOk"));

            Assert.Equal(1, messages);
            // The list's grid is read straight after the save, so the new journal must appear
            // there without a manual refresh.
            Assert.Contains(plan + " journal", Views.GridTexts(list));
        }

        [Fact]
        public void PlanViewedFromTheListShowsItsNameAndCriteria()
        {
            string plan = TestData.UniqueName("View");
            TestData.Execute("INSERT INTO AuditPlan (AuditPlanName, AssortmentType) VALUES (@Name, 'C')", "@Name", plan);
            // One assortment row, Division Apparel and Section Shirts, which the view is expected
            // to render as "Division: Apparel; Section: Shirts".
            TestData.Execute("INSERT INTO AuditPlanAssortment (AuditPlanId, Division, Section) SELECT Id, 'Apparel', 'Shirts' FROM AuditPlan WHERE AuditPlanName = @Name", "@Name", plan);
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("AuditPlanList");

            // Collects every form closed while the plan opens, so the test can check that none
            // appeared.
            List<Form> shown = new List<Form>();

            // Finds the list row whose AuditPlanName is the unique plan and presses its View
            // button.
            Dialogs.CloseWhile(() => Views.Open(list, "AuditPlanName", plan, "btnView"), shown);

            ViewPart view = root.Controls.OfType<ViewPart>().Single();
            // Select keeps one entry per form, so any closed form, a message or not, fails this
            // check.
            Assert.Empty(shown.Select(Dialogs.MessageText));
            // Name and criteria are compared as one array, so a failure reports both texts
            // together.
            Assert.Equal(new[] { plan, "Division: Apparel; Section: Shirts" },
                new[] { Views.Find<Control>(view, "txtAuditPlanName").Text, Views.Find<Control>(view, "txtAssortmentCriteria").Text });
        }

        [Fact]
        public void JournalWithoutAPlanIsRefused()
        {
            // The presentation is resolved with no view around it, so the model's refusal surfaces
            // as an exception from Save.
            AuditJournalPresentation screen = VeldeBex.Unity.Instance.Resolve<AuditJournalPresentation>();
            screen.New();
            screen.JournalName = TestData.UniqueName("Journal");

            // CloseWhile closes any box Save raises so it cannot block the test; if Save does not
            // throw, error is null and the next line fails.
            Exception error = Record.Exception(() => Dialogs.CloseWhile(screen.Save));

            Assert.Contains("An audit plan is required.", error.Message);
            // An id still at 0 shows that no journal row was written.
            Assert.Equal(0, screen.AuditJournalId);
        }

        /// <summary>The list's Edit opens a count of an activated journal; two items scanned are counted and saved.</summary>
        [Fact]
        public void CycleCountOpenedFromTheListCountsTwoScannedItems()
        {
            string plan = TestData.UniqueName("Count");
            TestData.Execute("INSERT INTO AuditPlan (AuditPlanName, AssortmentType) VALUES (@Name, 'I')", "@Name", plan);
            TestData.Execute("INSERT INTO AuditPlanAssortment (AuditPlanId, ItemId, Barcode) SELECT p.Id, i.Id, i.Barcode FROM AuditPlan p, Item i"
                + " WHERE p.AuditPlanName = @Name AND i.Barcode IN ('8900000000011', '8900000000028')", "@Name", plan);
            // Inserts a stock point of type 'S' only when none exists, so repeated runs reuse the
            // first one.
            TestData.Execute("INSERT INTO StockPoint (StockPointName, Type) SELECT @Name, 'S' WHERE NOT EXISTS (SELECT 1 FROM StockPoint WHERE Type = 'S')", "@Name", plan);
            IStockAuditJournal journal = VeldeBex.Unity.Instance.Resolve<IStockAuditJournal>();
            journal.New();
            journal.AssignAuditPlan(plan);
            journal.JournalName = plan;
            // The journal is saved before activation, and both happen before a count can be tied
            // to it by its Id.
            journal.Save();
            journal.ActivateJournal();
            IStockAuditCount count = VeldeBex.Unity.Instance.Resolve<IStockAuditCount>();
            count.New();
            count.AssignAuditJournal(journal.Id);
            // min(Id) picks the same 'S' point whether it was inserted just now or by an earlier
            // run.
            count.AssignStockPoint(Convert.ToInt32(TestData.Read("SELECT min(Id) FROM StockPoint WHERE Type = 'S'")));
            // The count must be saved so that its Id exists for the list lookup below.
            count.Save();
            try
            {
                Panel root = Views.RootWindow();
                ViewPart list = Views.Show("AuditCountListView");
                Views.Open(list, "AuditCountId", count.Id.ToString(), "btnEdit");
                ViewPart view = root.Controls.OfType<ViewPart>().Single();
                // Barcodes go through the scanner presentation rather than the view's controls;
                // each Accept takes the Barcode set just before it.
                StockAuditCountItemScannerPresentation scan = VeldeBex.Unity.Instance.Resolve<StockAuditCountItemScannerPresentation>();
                foreach (string barcode in new[] { "8900000000011", "8900000000028" })
                {
                    scan.Barcode = barcode;
                    scan.Accept();
                }

                // Exactly one dialog is expected while OK saves the counted items.
                int messages = Dialogs.CloseWhile(() => Views.Press(view, "btnOK"));
                Views.Press(view, "btnCancel");

                Assert.Equal(1, messages);
                // Only rows with a physical quantity above zero are counted: one for each of the
                // two scanned barcodes.
                Assert.Equal(2, Convert.ToInt32(TestData.Read("SELECT count(*) FROM AuditCountItem WHERE AuditCountId = @Id AND PhyQty > 0", "@Id", count.Id)));
            }
            finally
            {
                // The other tests find the items out of any audit in progress, as after its close.
                TestData.Execute("UPDATE AuditJournal SET Status = 'C' WHERE Id = @Id", "@Id", journal.Id);
            }
        }

        /// <summary>A fetched count's Post answered No leaves the count open and tells no screen that it closed.</summary>
        [Fact]
        public void CountPostAnsweredNoRaisesNoClose()
        {
            string plan = TestData.UniqueName("Post");
            TestData.Execute("INSERT INTO AuditPlan (AuditPlanName, AssortmentType) VALUES (@Name, 'A')", "@Name", plan);
            TestData.Execute("INSERT INTO StockPoint (StockPointName, Type) SELECT @Name, 'S' WHERE NOT EXISTS (SELECT 1 FROM StockPoint WHERE Type = 'S')", "@Name", plan);
            IStockAuditJournal journal = VeldeBex.Unity.Instance.Resolve<IStockAuditJournal>();
            journal.New();
            journal.AssignAuditPlan(plan);
            journal.JournalName = plan;
            journal.Save();
            journal.ActivateJournal();
            // Counts AuditCountClosed events raised while Post runs.
            int closed = 0;
            // The handler is kept in a variable so that the same delegate can be unregistered in
            // finally.
            EventHandler<GlobalEventArgs> onClosed = (s, e) => closed++;
            try
            {
                IStockAuditCount count = VeldeBex.Unity.Instance.Resolve<IStockAuditCount>();
                count.New();
                count.AssignAuditJournal(journal.Id);
                count.AssignStockPoint(Convert.ToInt32(TestData.Read("SELECT min(Id) FROM StockPoint WHERE Type = 'S'")));
                count.Save();
                AuditCountItemPresentation screen = VeldeBex.Unity.Instance.Resolve<AuditCountItemPresentation>();
                // Loads the saved count into the presentation by its Id.
                screen.Get(new FilterCriteria("AuditCountId = " + count.Id));
                // Subscribed only after setup, so no event raised while the count was being built
                // is counted.
                VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("AuditCountClosed", onClosed);

                // The question Post asks is answered No; the empty handler leaves the box itself
                // untouched.
                Dialogs.HandleWhile(screen.Post, box => { }, DialogResult.No);

                Assert.Equal(0, closed);
                // The count's status is still 'O' after the refused post.
                Assert.Equal("O", TestData.Read("SELECT Status FROM AuditCount WHERE Id = @Id", "@Id", count.Id));
                screen.Dispose();
            }
            finally
            {
                // Always unregistered, so later tests in this process do not share this counter.
                VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("AuditCountClosed", onClosed);
                TestData.Execute("UPDATE AuditJournal SET Status = 'C' WHERE Id = @Id", "@Id", journal.Id);
            }
        }
    }
}
