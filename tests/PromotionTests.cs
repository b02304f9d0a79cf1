/*
 * Tests the Back Office promotion features against the program database. Each test seeds rows with
 * SQL through TestData, then checks either the applicable-promotion list view or the promotion
 * business classes directly. NewPromotion builds a whole promotion from one generated
 * twelve-character value, which serves as item Id, barcode, PromoNo and assortment Id, so a
 * subselect on PromoNo can find the master row. The Collection attribute puts these tests in the
 * shared "Program database" collection, so xUnit runs them one at a time with the other tests of
 * that collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The Back Office list of applicable promotions: a promotion sent by the head office is
    /// listed, its benefit lines show numbered under the list, and Items opens the items its
    /// assortment covers in a window.
    /// </summary>
    [Collection("Program database")]
    public class PromotionTests
    {
        /// <summary>
        /// xUnit builds a fresh instance for each test, so every test starts logged in as admin.
        /// </summary>
        public PromotionTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void PromotionIsListedWithItsBenefitAndItsItemsOpen()
        {
            string name = TestData.UniqueName("Promo");
            string itemName = NewPromotion(name, "Buy 2 get 1 free");
            // The grid's cell texts are read after the view is shown, and the new promotion's name
            // must be among them.
            ViewPart list = Views.Show("ApplicablePromoListView");
            Assert.Contains(name, Views.GridTexts(list));

            List<string> items = new List<string>();
            // Views.Open selects the row whose PromoName is the new name and presses btnItems; the
            // handler copies the grid texts of the window it is given into items, which are
            // checked after the call returns.
            Dialogs.HandleWhile(() => Views.Open(list, "PromoName", name, "btnItems"), window => items.AddRange(Views.GridTexts(window)));

            // The description box numbers each benefit line by its Seq and ends it with a newline:
            // Seq 1 and "Buy 2 get 1 free" give "1.Buy 2 get 1 free" plus NewLine.
            Assert.Equal("1.Buy 2 get 1 free" + Environment.NewLine, Views.Find<TextBox>(list, "txtDescription").Text);
            Assert.Contains(itemName, items);
        }

        [Fact]
        public void CountMetByOneLineOfThreeReturnsTheLine()
        {
            // This test builds the assortment and the bill in memory and only reads the seeded
            // item from the database.
            IXLEDEX.POS.Invoice.Business.Promotion.Assortment assortment = new IXLEDEX.POS.Invoice.Business.Promotion.Assortment();
            IXLEDEX.POS.Invoice.Business.POSBillItemCollection.AssortmentIncludeRow include = assortment.IncludeItems.NewAssortmentIncludeRow();
            include.ItemId = "POSITEM01";
            assortment.IncludeItems.Rows.Add(include);
            IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItemDataTable bill = new IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItemDataTable();
            IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItem line = bill.NewPOSBillItem();
            // The item is looked up by barcode; the include row's ItemId POSITEM01 must be this
            // item for the line to match, as the barcode-history report test also relies on.
            line.ItemInfo = NPOS.Types.ItemMaster.ItemInfo.Get("8901000000017");
            line.Qty = 3;
            line.RSP = 450;
            bill.Rows.Add(line);

            // The count argument 3 equals the line's Qty of 3, so the one line alone meets it and
            // is expected as the whole result.
            var matched = IXLEDEX.POS.Invoice.Business.Promotion.AssortmentFetcher.GetMatchingItems(assortment, bill, false, false, false,
                new IXLEDEX.POS.Invoice.Business.Promotion.PriceSortingInfo("RSP", VeldeBex.SortOrders.Descending), 3, false);

            Assert.Equal(new[] { line }, matched);
        }

        [Fact]
        public void PromotionOutsideItsWindowLoadsBlank()
        {
            // Twelve characters of a new GUID give a PromoNo that no earlier run has used.
            string no = Guid.NewGuid().ToString("N").Substring(0, 12);
            TestData.Execute("INSERT INTO PromoMaster (PromoNo, PromoName) VALUES (@No, @No)", "@No", no);
            string id = Convert.ToString(TestData.Read("SELECT Id FROM PromoMaster WHERE PromoNo = @No", "@No", no));
            // The window runs from thirty days ago to yesterday, so today lies after it.
            TestData.Execute("INSERT INTO PromoApplicable (PromoMasterId, StartDate, EndDate) VALUES (@Id, DATEADD(day, -30, GETDATE()), DATEADD(day, -1, GETDATE()))", "@Id", Convert.ToInt32(id));

            // Outside its window, Get returns a nullable without a value rather than a promotion.
            Assert.False(IXLEDEX.POS.Invoice.Business.Promotion.PromotionInfo.Get(id).HasValue);
        }

        [Fact]
        public void PriceRuleWithoutUpperBoundTakesTheItem()
        {
            // A new item of MRP 500 and RSP 450; the assortment takes MRP from 200 up.
            string no = Guid.NewGuid().ToString("N").Substring(0, 12);
            // This subselect is pasted into each insert, so every row finds the master's Id by
            // PromoNo without reading it back first.
            const string master = "(SELECT Id FROM PromoMaster WHERE PromoNo = @No)";
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP) VALUES (@No, @No, @No, 500, 450)", "@No", no);
            TestData.Execute("INSERT INTO PromoMaster (PromoNo, PromoName) VALUES (@No, @No)", "@No", no);
            TestData.Execute("INSERT INTO PromoAssortment (Id, PromoMasterId, AssortmentName) VALUES (@No, " + master + ", 'Buy')", "@No", no);
            TestData.Execute("INSERT INTO PromoBuy (PromoMasterId, AssortmentId) VALUES (" + master + ", @No)", "@No", no);
            // Only PriceRangeFrom is given and no upper bound, so the test expects MRP 500 to fall
            // in the open range above 200.
            TestData.Execute("INSERT INTO PromoAssmtInclude (AssortmentId, ItemId, PriceRangeBasis, PriceRangeFrom) VALUES (@No, @No, 'L', 200)", "@No", no);
            // The window runs from yesterday to thirty days ahead, so it covers today.
            TestData.Execute("INSERT INTO PromoApplicable (PromoMasterId, StartDate, EndDate) VALUES (" + master + ", DATEADD(day, -1, GETDATE()), DATEADD(day, 30, GETDATE()))", "@No", no);
            NPOS.Types.ItemMaster.ItemInfo item = NPOS.Types.ItemMaster.ItemInfo.Get(no);

            // The item-level lookup takes the item's own MRP and RSP, and the new PromoNo must
            // appear in the first table's PromoNo column.
            DataSet promotions = IXLEDEX.POS.Invoice.Business.Promotion.PromotionInfo.GetItemLevelPromo(item, item.MRP, item.RSP);

            Assert.Contains(no, promotions.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["PromoNo"])));
            // The assortment is also loaded by its Id and matched against the item directly,
            // checking the price rule apart from the promotion lookup.
            Assert.True(IXLEDEX.POS.Invoice.Business.Promotion.AssortmentFetcher.MatchItemAssortment(item, IXLEDEX.POS.Invoice.Business.Promotion.Assortment.Get(no)));
        }

        [Fact]
        public void RefreshKeepsTheListsFilter()
        {
            string name = TestData.UniqueName("Promo"), other = TestData.UniqueName("Promo");
            // Both promotions are listed without a filter, so seeing only the first one after
            // Refresh shows that the filter was kept.
            NewPromotion(name, "Buy 2 get 1 free");
            NewPromotion(other, "Buy 3 get 1 free");
            ViewPart list = Views.Show("ApplicablePromoListView");
            // The list's filter, as its filter window publishes it, then Refresh.
            object presentation = list.GetType().GetField("_pmodel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            // The private presentation field and its non-public handler are reached through
            // reflection and called with a null sender, as a filter window's broadcast would reach
            // it.
            presentation.GetType().GetMethod("HandleFilterCriteriaChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(presentation,
                new object[] { null, new VeldeBex.EventBroker.GlobalEventArgs(new ListFilterInfo { ListShortCode = "ApplicablePromoList", FilterCriteria = "PromoName = '" + name + "'" }) });
            // The caption includes the ampersand of its keyboard mnemonic.
            Views.Press(list, "&Refresh");

            Assert.Contains(name, Views.GridTexts(list));
            Assert.DoesNotContain(other, Views.GridTexts(list));
        }

        /// <summary>
        /// A promotion applicable this month with one benefit line, whose assortment includes one
        /// new item, as the head office sends it; returns the item's name.
        /// </summary>
        private static string NewPromotion(string name, string benefit)
        {
            // One value serves as item Id, barcode, PromoNo and assortment Id; the item's name is
            // made separately so the items window can be checked by name.
            string item = Guid.NewGuid().ToString("N").Substring(0, 12);
            string itemName = TestData.UniqueName("Item");
            const string master = "(SELECT Id FROM PromoMaster WHERE PromoNo = @No)";
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName) VALUES (@Id, @Id, @Name)", "@Id", item, "@Name", itemName);
            TestData.Execute("INSERT INTO PromoMaster (PromoNo, PromoName, Description) VALUES (@No, @Name, @Name)", "@No", item, "@Name", name);
            TestData.Execute("INSERT INTO PromoAssortment (Id, PromoMasterId, AssortmentName) VALUES (@No, " + master + ", 'Buy')", "@No", item);
            TestData.Execute("INSERT INTO PromoAssmtInclude (AssortmentId, ItemId) VALUES (@No, @No)", "@No", item);
            // The benefit line has Seq 1 and BuyQty 2 on the assortment; Seq is the number the
            // list puts before the benefit text.
            TestData.Execute("INSERT INTO PromoDetail (PromoMasterId, Seq, BuyAssortmentId, BuyQty, LineBenefit) VALUES (" + master + ", 1, @No, 2, @Benefit)", "@No", item, "@Benefit", benefit);
            // The window runs from yesterday to thirty days ahead, so the promotion is applicable
            // today.
            TestData.Execute("INSERT INTO PromoApplicable (PromoMasterId, StartDate, EndDate) VALUES (" + master + ", DATEADD(day, -1, GETDATE()), DATEADD(day, 30, GETDATE()))", "@No", item);
            return itemName;
        }
    }
}
