using System;
using System.Linq;
using IXLEDEX.Customer.UI.WinForm.Presentation;
using IXLEDEX.ItemPriceMgmt.UI.WinForm.Presentation;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Store masters: item price management makes an item's prices applicable in billing and
    /// saves them; a new customer takes the store's ISD code, saves and is listed.
    /// </summary>
    [Collection("Program database")]
    public class StoreMastersTests
    {
        public StoreMastersTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void PriceChangeIsSaved()
        {
            string item = TestData.UniqueName("IP").Replace(" ", "");
            // An item with a price chart of two prices as the head office sends it; only the
            // newer one is applicable.
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP) VALUES (@Id, @Id, @Id, 120, 110)", "@Id", item);
            TestData.Execute("INSERT INTO ItemPrice (Id, ItemId, EffectiveDate, MRP, RSP, Applicable) VALUES " +
                             "(@Id || '-1', @Id, timestamp '2026-01-01', 110, 100, 0), (@Id || '-2', @Id, timestamp '2026-06-01', 120, 110, 1)", "@Id", item);
            using (ItemPriceMgmtPresentation screen = VeldeBex.Unity.Instance.Resolve<ItemPriceMgmtPresentation>())
            {
                screen.LoadItem(item);
                screen.AllowAvailablePricesForBilling();

                int messages = Dialogs.CloseWhile(() => screen.Save());

                Assert.Equal(1, messages);
            }
            Assert.Equal(2L, Convert.ToInt64(TestData.Read("SELECT count(*) FROM v_ItemPrice WHERE ItemId = @Id AND Applicable = 1 AND LastModifiedById IS NOT NULL", "@Id", item)));
        }

        [Fact]
        public void CustomerIsSavedAndListed()
        {
            string mobile = "9" + DateTime.Now.Ticks.ToString().Substring(9, 9);
            string lastName = TestData.UniqueName("Rao").Replace(" ", "");
            using (CustomerPresentation screen = VeldeBex.Unity.Instance.Resolve<CustomerPresentation>())
            {
                screen.New();
                screen.CustomerFName = "Asha";
                screen.CustomerLName = lastName;
                screen.Mobile = mobile;

                int messages = Dialogs.CloseWhile(() => screen.Save());

                Assert.Equal(1, messages);
            }
            ViewPart list = Views.Show("CustomerListView");
            Assert.Contains("Asha " + lastName, Views.GridTexts(list));
            Assert.Equal("91", TestData.Read("SELECT ISDCode FROM v_Customer WHERE Mobile = @Mobile", "@Mobile", mobile));
        }
    }
}
