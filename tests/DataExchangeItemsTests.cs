/*
 * Stages two ITEMCHANGE packages, runs Synchronize Now after each, and checks the result through
 * v_Item, the item master list, item price management and direct counts. Each package is built
 * from one-table events that ItemChange merges into a single DataSet, and Item fills the item rows
 * in ItemColumns order. The first package adds two chains of division, section and department, one
 * article, two items and three prices. The second renames the first item and changes one of its
 * prices, retires another, and removes the second chain with separate remove events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Practices.Unity;
using IXLEDEX.ItemMaster.UI.WinForm.Presentation;
using IXLEDEX.ItemPriceMgmt.UI.WinForm.Presentation;
using Xunit;
using static NPOS.Tests.DataExchangeTests;

namespace NPOS.Tests
{
    /// <summary>
    /// The item masters from the head office: the product groups, items and their prices of a
    /// staged package, applied by Synchronize Now's session and read by the item master list and
    /// item price management.
    /// </summary>
    [Collection("Program database")]
    public class DataExchangeItemsTests
    {
        /// <summary>
        /// Columns shared by the Division, Section and Department events; each event appends its
        /// own id columns, so its rows give alias, name and display order first.
        /// </summary>
        static readonly string[] Group = { "ALIAS", "NAME", "DISPLAYORDER" };
        // The package's Item table as the bulk step takes it, up to the prices.
        static readonly string[] ItemColumns = new[] { "ItemId", "Barcode", "Name", "ShortName", "ArticleId" }
            .Concat(Enumerable.Range(1, 8).Select(i => "Cat" + i))
            .Concat(new[] { "IsInventoryItem", "AllowPriceChangeInPOS", "UOM", "SaleFactor", "AutoQtyPopup", "VatCode", "MRP", "RSP" }).ToArray();
        /// <summary>
        /// A price row carries its own id and the item's; IsExtinct 1 in the second package retires
        /// the January price.
        /// </summary>
        static readonly string[] PriceColumns = { "ItemPriceId", "ItemId", "EffectiveDate", "MRP", "RSP", "IsExtinct" };

        public DataExchangeItemsTests()
        {
            TestData.LogInAsAdmin();
        }

        /// <summary>An ITEMCHANGE event: its six tables, each given as an event of one table.</summary>
        static KeyValuePair<string, DataSet> ItemChange(params KeyValuePair<string, DataSet>[] tables)
        {
            // Merge adds each one-table DataSet's table by name, so the six tables end up side by
            // side in one DataSet; the keys of the given pairs are ignored, which is why the
            // events are built with an empty name.
            DataSet data = new DataSet();
            foreach (KeyValuePair<string, DataSet> table in tables)
                data.Merge(table.Value);
            return new KeyValuePair<string, DataSet>("ITEMCHANGE", data);
        }

        /// <summary>
        /// Returns 21 values in ItemColumns order: the id serves as both ItemId and Barcode, the
        /// name as both Name and ShortName, Cat1 to Cat8 are null, and fixed flags, unit PCS,
        /// factor 1 and code VAT5 come before MRP and RSP.
        /// </summary>
        static object[] Item(string id, string name, string article, int mrp, int rsp)
        {
            return new object[] { id, id, name, name, article, null, null, null, null, null, null, null, null, 1, 0, "PCS", 1, 0, "VAT5", mrp, rsp };
        }

        [Fact]
        public void ItemsWithTheirGroupsAndPricesAreAddedChangedAndRemoved()
        {
            // Each new group takes an id one past its table's current maximum, d and d+1 for
            // divisions and likewise s and p, so the second chain can be removed by id later.
            int d = Convert.ToInt32(TestData.Read("SELECT MAX(Id) + 1 FROM Division")), s = Convert.ToInt32(TestData.Read("SELECT MAX(Id) + 1 FROM Section"));
            int p = Convert.ToInt32(TestData.Read("SELECT MAX(Id) + 1 FROM Department"));
            // With its spaces removed, this name becomes the article id and, with suffixes 1, 2,
            // -1 and so on, the item and price ids.
            string item = TestData.UniqueName("DX").Replace(" ", "");
            // First package: Footwear, Sandals, Leather sandals and Toys, Puzzles, Jigsaws, one
            // article under department p, two items under it, and three prices, two of them for
            // the first item, dated January and June.
            Stage(ItemChange(
                Event("", "Division", Group.Concat(new[] { "DIVISIONID" }).ToArray(), new object[] { "FTW", "Footwear", 1, d }, new object[] { "TOY", "Toys", 2, d + 1 }),
                Event("", "Section", Group.Concat(new[] { "SECTIONID", "DIVISIONID" }).ToArray(), new object[] { "SND", "Sandals", 1, s, d }, new object[] { "PZL", "Puzzles", 1, s + 1, d + 1 }),
                Event("", "Department", Group.Concat(new[] { "DEPARTMENTID", "SECTIONID", "IMG_CONVENTION" }).ToArray(),
                    new object[] { "LSN", "Leather sandals", 1, p, s, "" }, new object[] { "JIG", "Jigsaws", 1, p + 1, s + 1, "" }),
                Event("", "Article", new[] { "ArticleId", "Name", "DepartmentId" }, new object[] { item, "Leather sandal", p }),
                Event("", "Item", ItemColumns, Item(item + "1", "Sandal Tan", item, 999, 949), Item(item + "2", "Sandal Black", item, 899, 849)),
                Event("", "ItemPrice", PriceColumns, new object[] { item + "-1", item + "1", "2026-01-01", 949, 899, 0 },
                    new object[] { item + "-2", item + "1", "2026-06-01", 999, 949, 0 }, new object[] { item + "-3", item + "2", "2026-06-01", 899, 849, 0 })));
            Assert.Contains("Synchronization complete.", Synchronize());
            // The first item's row joins its whole chain and shows RSP 949, the value of both its
            // item row and its June price, with VAT5 given by its description.
            Assert.Equal("Footwear Sandals Leather sandals Leather sandal 949.00 VAT 5%",
                TestData.Read("SELECT Division || ' ' || Section || ' ' || Department || ' ' || Article || ' ' || RSP || ' ' || VatDesc FROM v_Item WHERE ItemId = @Id", "@Id", item + "1"));

            // The second package renames the division, an item and a price, retires the older price
            // and removes the other groups.
            Stage(ItemChange(
                    Event("", "Division", Group.Concat(new[] { "DIVISIONID" }).ToArray(), new object[] { "SHO", "Shoes", 1, d }),
                    Event("", "Section", new[] { "SECTIONID" }), Event("", "Department", new[] { "DEPARTMENTID" }), Event("", "Article", new[] { "ArticleId" }),
                    Event("", "Item", ItemColumns, Item(item + "1", "Sandal Brown", item, 999, 929)),
                    Event("", "ItemPrice", PriceColumns, new object[] { item + "-1", item + "1", "2026-01-01", 949, 899, 1 },
                        new object[] { item + "-2", item + "1", "2026-06-01", 999, 929, 0 })),
                Event("DEPARTMENTREMOVE", "DepartmentRemove", new[] { "DEPARTMENTID" }, new object[] { p + 1 }),
                Event("SECTIONREMOVE", "SectionRemove", new[] { "SECTIONID" }, new object[] { s + 1 }),
                Event("DIVISIONREMOVE", "DivisionRemove", new[] { "DIVISIONID" }, new object[] { d + 1 }));
            // The second package renamed the first item Sandal Brown at RSP 929, retired price -1,
            // and removed department p+1, section s+1 and division d+1 in that order.
            Assert.Contains("Synchronization complete.", Synchronize());

            // Both items are listed under the renamed division Shoes; the names are sorted so the
            // row order does not matter.
            using (ItemMasterListPresentation list = VeldeBex.Unity.Instance.Resolve<ItemMasterListPresentation>())
            {
                list.LoadItems(1, d);
                Assert.Equal(new[] { "Sandal Black", "Sandal Brown" }, ((DataTable)list.List.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["ItemName"]).OrderBy(n => n));
                Assert.Equal("Shoes", ((DataTable)list.List.DataSource).Rows[0]["Division"]);
            }
            using (ItemPriceMgmtPresentation screen = VeldeBex.Unity.Instance.Resolve<ItemPriceMgmtPresentation>())
            {
                screen.LoadItem(item + "1");
                // Single fails unless exactly one price row is listed for the first item, here the
                // June price at its new RSP of 929.
                Assert.Equal(929m, Convert.ToDecimal(((DataRowView)screen.ItemPriceList.Cast<object>().Single())["RSP"]));
            }
            // The three counts add up to zero only when division d+1, section s+1 and department
            // p+1 are all gone.
            Assert.Equal(0, Convert.ToInt32(TestData.Read("SELECT (SELECT COUNT(*) FROM Division WHERE Id = @d) + (SELECT COUNT(*) FROM Section WHERE Id = @s) + (SELECT COUNT(*) FROM Department WHERE Id = @p)",
                "@d", d + 1, "@s", s + 1, "@p", p + 1)));
        }
    }
}
