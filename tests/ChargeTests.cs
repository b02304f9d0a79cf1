using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using NPOS.Types.Charge;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The charge master is read-only here (its charges come from the head office through the data
    /// sync; its model refuses to save): the list shows the charges, Edit opens a charge in its
    /// view with its values, and a save is refused by the model.
    /// </summary>
    [Collection("Program database")]
    public class ChargeTests
    {
        public ChargeTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ListedChargeOpensWithItsValues()
        {
            string name = NewCharge();
            Panel root = Views.RootWindow();

            ViewPart list = Views.Show("ChargeListView");
            int messages = Dialogs.CloseWhile(() => Views.Open(list, "ChargeName", name, "btnEdit"));

            Assert.Equal(0, messages);
            Control[] shown = Views.All(root.Controls.OfType<ViewPart>().Single()).ToArray();
            Assert.Contains(name, shown.OfType<TextBox>().Select(t => t.Text));
            Assert.Contains("12.5", shown.OfType<TextBox>().Select(t => t.Text.TrimEnd('0')));
            Assert.Equal(new[] { "Percentage", "Document" }, shown.OfType<RadioButton>().Where(r => r.Checked).Select(r => r.Text));
        }

        [Fact]
        public void SavingAChargeIsRefused()
        {
            string name = NewCharge();
            ICharge charge = VeldeBex.Unity.Instance.Resolve<ICharge>();
            charge.Get(new FilterCriteria("ChargeName = '" + name + "'"));

            Exception error = Record.Exception(() => charge.Save());

            Assert.IsType<NotImplementedException>(error);
            Assert.Equal("Save is not allowed.", error.Message);
        }

        /// <summary>A 12.5 percent charge, sign minus, header level, as the head office sends it.</summary>
        private static string NewCharge()
        {
            string name = TestData.UniqueName("Charge");
            TestData.Execute("INSERT INTO Charge (ChargeName, Basis, Factor, Sign, OperationLevel) VALUES (@Name, 'P', 12.5, '-', 'H')", "@Name", name);
            return name;
        }
    }
}
