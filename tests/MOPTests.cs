using System.Linq;
using System.Windows.Forms;
using IXLEDEX.MOP.UI;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The modes of payment are read-only here (they come from the head office through the data
    /// sync; the model reads only): the list shows them, and Edit opens one in its view with its
    /// values, its type, currency and extinct flag locked.
    /// </summary>
    [Collection("Program database")]
    public class MOPTests
    {
        public MOPTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ListedMOPOpensWithItsValuesLocked()
        {
            string name = TestData.UniqueName("MOP");
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode) VALUES (@Currency, 'CRD')", "@Currency", "Card " + name);
            TestData.Execute("INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId) SELECT @Name, 'CRD', 'EDC', Id FROM Currency WHERE CurrencyName = @Currency",
                "@Name", name, "@Currency", "Card " + name);
            Panel root = Views.RootWindow();

            ViewPart list = Views.Show("MOPListView");
            int messages = Dialogs.CloseWhile(() => Views.Open(list, "MOPName", name, "btnEdit"));

            Assert.Equal(0, messages);
            MOPUI view = root.Controls.OfType<MOPUI>().Single();
            Assert.Equal(name, Views.Find<Control>(view, "txtName").Text);
            Assert.Equal("Card " + name, Views.Find<Control>(view, "txtCurrency").Text);
            Assert.True(Views.Find<RadioButton>(view, "radCreditCard").Checked);
            Assert.All(new[] { "radCash", "radCreditCard", "radVoucher", "radCreditNoteIssued", "radCreditNoteReceived", "radRedemtionToken", "btnCurrencyLookup", "chkExtinct" },
                control => Assert.False(Views.Find<Control>(view, control).Enabled, control));
        }
    }
}
