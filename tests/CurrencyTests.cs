using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Microsoft.Practices.Unity;
using NPOS.Types.Currency;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The currencies come from the head office; the store edits an existing currency's exchange
    /// rate: Edit opens the listed currency with its values, OK saves the rate and the list shows
    /// it. A rate out of range is refused by the model's validation, with its message shown.
    /// </summary>
    [Collection("Program database")]
    public class CurrencyTests
    {
        public CurrencyTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ListedCurrencyOpensAndItsExchangeRateIsSaved()
        {
            string name = NewCurrency();
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("CurrencyListView");
            Views.Open(list, "CurrencyName", name, "btnEdit");
            ViewPart currency = root.Controls.OfType<ViewPart>().Single();
            Assert.Equal(name, Views.Find<Control>(currency, "txtName").Text);

            Views.Find<Control>(currency, "txtExchangeRate").Text = "2.75";
            int messages = Dialogs.CloseWhile(() => Views.Press(currency, "btnOK"));

            Assert.Equal(0, messages);
            Assert.Empty(root.Controls.OfType<ViewPart>());
            Assert.Equal(2.75m, ListedExchangeRate(list, name));
        }

        [Fact]
        public void ExchangeRateOutOfRangeIsRefused()
        {
            string name = NewCurrency();
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("CurrencyListView");
            Views.Open(list, "CurrencyName", name, "btnEdit");
            ViewPart currency = root.Controls.OfType<ViewPart>().Single();

            Views.Find<Control>(currency, "txtExchangeRate").Text = "100000";
            int messages = Dialogs.CloseWhile(() => Views.Press(currency, "btnOK"));

            // The refusal is shown; the screen stays open with the model it edits.
            Assert.Equal(1, messages);
            Assert.Same(currency, root.Controls.OfType<ViewPart>().Single());
            ICurrencyModel model = VeldeBex.Unity.Instance.Resolve<ICurrencyModel>("CurrentCurrencyModelInstance");
            Assert.Equal(new[] { "The exchange rate is not in a valid format." }, model.Validate(false, false).Select(r => r.Message));
            Assert.Equal(1.5m, ListedExchangeRate(list, name));
        }

        /// <summary>A currency at the exchange rate 1.5, as the head office sends it.</summary>
        private static string NewCurrency()
        {
            string name = TestData.UniqueName("Currency");
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode, Symbol, DecimalSymbol, ExchangeRate) VALUES (@Name, 'TST', 'T', '.', 1.5)", "@Name", name);
            return name;
        }

        private static decimal ListedExchangeRate(ViewPart list, string name)
        {
            C1FlexGrid grid = Views.Find<C1FlexGrid>(list);
            int row = grid.FindRow(name, grid.Rows.Fixed, grid.Cols["CurrencyName"].Index, false, true, false);
            return Convert.ToDecimal(grid[row, "ExchangeRate"]);
        }
    }
}
