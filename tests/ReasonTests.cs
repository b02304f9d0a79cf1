using System;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.Reason.UI.WinForm.Presentation;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The reason master is read-only here (its reasons come from the head office through the data
    /// sync; its model has no data-access save and its screen no OK button): the list shows the
    /// reasons, Edit opens a reason in its view with its values, Refresh drops a reason the source
    /// no longer lists, and a reason without a name is refused by the model's validation.
    /// </summary>
    [Collection("Program database")]
    public class ReasonTests
    {
        public ReasonTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ListedReasonOpensWithItsValues()
        {
            string name = TestData.UniqueName("Reason");
            TestData.Execute("INSERT INTO Reason (Reason, Type) VALUES (@Name, 'GRT')", "@Name", name);
            Panel root = Views.RootWindow();

            ViewPart list = Views.Show("ReasonListView");
            int messages = Dialogs.CloseWhile(() => Views.Open(list, "Reason", name, "btnEdit"));

            Assert.Equal(0, messages);
            ViewPart reason = root.Controls.OfType<ViewPart>().Single();
            Assert.Equal(name, Views.Find<Control>(reason, "txtReason").Text);
            Assert.Equal("Goods Return", Views.Find<Control>(reason, "cmbReasonType").Text);
        }

        [Fact]
        public void RefreshDropsAReasonNoLongerListed()
        {
            string name = TestData.UniqueName("Reason");
            TestData.Execute("INSERT INTO Reason (Reason, Type) VALUES (@Name, 'GRT')", "@Name", name);
            ReasonListPresentation list = VeldeBex.Unity.Instance.Resolve<ReasonListPresentation>();
            Func<bool> listed = () => list.List.List.Cast<System.Data.DataRowView>().Any(r => name.Equals(r["Reason"]));
            Assert.True(listed());

            TestData.Execute("UPDATE Reason SET IsExtinct = true WHERE Reason = @Name", "@Name", name);
            list.Refresh();

            Assert.False(listed());
        }

        [Fact]
        public void ReasonWithoutANameIsRefused()
        {
            ReasonPresentation screen = VeldeBex.Unity.Instance.Resolve<ReasonPresentation>();
            screen.New();

            Exception error = Record.Exception(() => Dialogs.CloseWhile(screen.Save));

            Assert.Equal("The reason is required and can have at most 500 characters.", error.Message);
            Assert.Equal(0, screen.Id);
        }
    }
}
