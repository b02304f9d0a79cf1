using System;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.StockAudit.UI.WinForm.Presentation;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Stock audit journals: from the Back Office journal list a new journal is made for an audit
    /// plan (from the head office) chosen in the plan lookup, saved and listed; a journal without
    /// a plan is refused by the model.
    /// </summary>
    [Collection("Program database")]
    public class StockAuditTests
    {
        public StockAuditTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void NewJournalForAPlanIsSavedAndListed()
        {
            string plan = TestData.UniqueName("Plan");
            TestData.Execute("INSERT INTO AuditPlan (AuditPlanName, AssortmentType) VALUES (@Name, 'A')", "@Name", plan);
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("StockAuditJournalListView");
            Views.Press(list, "btnAdd");
            ViewPart journal = root.Controls.OfType<ViewPart>().Single();
            // The plan is searched for in the lookup and picked with its OK, as the user picks it.
            Dialogs.HandleWhile(() => Views.Press(journal, "btnSelectAuditPlan"), lookup =>
            {
                Views.Find<TextBox>(lookup).Text = plan;
                Views.Find<Button>(lookup, "&OK").PerformClick();
            });
            Assert.Equal(plan, Views.Find<Control>(journal, "txtName").Text);
            Views.Find<Control>(journal, "txtJournalName").Text = plan + " journal";
            // The name reaches the journal when the box is left, as the user tabs out of it.
            journal.ValidateChildren();

            int messages = Dialogs.CloseWhile(() => Views.Press(journal, "btnOk"));

            Assert.Equal(1, messages);
            Assert.Contains(plan + " journal", Views.GridTexts(list));
        }

        [Fact]
        public void JournalWithoutAPlanIsRefused()
        {
            AuditJournalPresentation screen = VeldeBex.Unity.Instance.Resolve<AuditJournalPresentation>();
            screen.New();
            screen.JournalName = TestData.UniqueName("Journal");

            Exception error = Record.Exception(() => Dialogs.CloseWhile(screen.Save));

            Assert.Contains("An audit plan is required.", error.Message);
            Assert.Equal(0, screen.AuditJournalId);
        }
    }
}
