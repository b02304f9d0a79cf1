using System;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.Discount.UI;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Discounts come from the head office (the model reads only, it has no save): the Back Office
    /// list shows them, Edit on a listed discount opens it in its screen with its values and its
    /// block list, and a change made there is not saved: closing asks first.
    /// </summary>
    [Collection("Program database")]
    public class DiscountTests
    {
        public DiscountTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ListedDiscountOpensWithItsValues()
        {
            string name = AddDiscount();
            Panel window = Views.RootWindow();

            ViewPart list = Views.Show("DiscountListView");
            int messages = Dialogs.CloseWhile(() => Views.Open(list, "DiscountName", name, "&Edit"));

            DiscountUI screen = window.Controls.OfType<DiscountUI>().Single();
            Assert.Equal(0, messages);
            Assert.Equal(name, Views.Find<TextBox>(screen, "txtName").Text);
            Assert.True(Views.Find<RadioButton>(screen, "radPercentage").Checked);
            Assert.Equal("25.00%", Views.Find<TextBox>(screen, "txtValue").Text);
            Assert.Equal("100.00", Views.Find<TextBox>(screen, "txtMaxDiscAmt").Text);
            Assert.Equal("500.00", Views.Find<TextBox>(screen, "txtMinBillValue").Text);
            Assert.True(Views.Find<CheckBox>(screen, "chkChangeableAtPOS").Checked);
            Assert.True(Views.Find<RadioButton>(screen, "radItemLevel").Checked);
            Assert.Contains("DIV-" + name, Views.Find<DataGridView>(screen, "xtraAssortmentList").Rows.Cast<DataGridViewRow>()
                .SelectMany(row => row.Cells.Cast<DataGridViewCell>()).Select(cell => Convert.ToString(cell.Value)));
        }

        [Fact]
        public void ChangedDiscountIsNotSavedAndClosingAsks()
        {
            string name = AddDiscount();
            Panel window = Views.RootWindow();
            ViewPart list = Views.Show("DiscountListView");
            Dialogs.CloseWhile(() => Views.Open(list, "DiscountName", name, "&Edit"));
            DiscountUI screen = window.Controls.OfType<DiscountUI>().Single();
            TextBox txtName = Views.Find<TextBox>(screen, "txtName");
            txtName.Text = "Changed " + name;
            txtName.DataBindings["Text"].WriteValue();

            int messages = Dialogs.CloseWhile(() => Views.Press(screen, "btnCancel"));

            Assert.Equal(1, messages);
            Assert.Equal(name, TestData.Read("SELECT DiscountName FROM Discount WHERE DiscountName = @Name", "@Name", name));
        }

        /// <summary>
        /// A discount as the data sync brings it: 25 percent, at most 100, on bills from 500, at
        /// item level, blocked for one division.
        /// </summary>
        private static string AddDiscount()
        {
            string name = TestData.UniqueName("Disc");
            TestData.Execute("INSERT INTO Discount (DiscountName, Factor, Basis, IsChangeableAtPOS, ApplicableAt, AppliesTo, MaxDiscAmt, " +
                "DiscApplMinBillValue, IsExtinct) VALUES (@Name, 25, 'P', 1, 'I', 'POSBILL', 100, 500, 0)", "@Name", name);
            TestData.Execute("INSERT INTO DiscountBlockList (DiscountId, Division) SELECT Id, @Division FROM Discount WHERE DiscountName = @Name",
                "@Name", name, "@Division", "DIV-" + name);
            return name;
        }
    }
}
