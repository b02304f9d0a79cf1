/*
 * Tests the barcode printing screen's scan path against the program database, after logging in as
 * the administrator. Each test resolves the "BarcodePrinting" presenter inside a using block and
 * only then resolves the scanner presentation and the model named
 * "CurrentBarcodePrintingModelInstance", whose SearchedItems table holds the labels to print.
 * Items are inserted straight into the Item table, each under a unique id that also serves as its
 * barcode and name, so tests never meet each other's rows.
 */
using System;
using System.Data;
using System.Linq;
using IXLEDEX.BarcodePrinting.UI.WinForm.Presenter;
using Microsoft.Practices.Unity;
using NPOS.Types.BarcodePrinting;
using VeldeBex.Windows.Forms.CompositeUI;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Barcode printing (Back Office menu, a presenter resolved by its short code): an item
    /// scanned in the screen's item scan window joins the list of labels to print; a barcode of no
    /// item is refused with the scanner's message.
    /// </summary>
    [Collection("Program database")]
    public class BarcodePrintingTests
    {
        public BarcodePrintingTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ScannedItemJoinsTheLabelList()
        {
            // Spaces are stripped so that one value can be the item's id, barcode and name, which
            // lets ItemName be checked against the barcode itself.
            string item = TestData.UniqueName("BP").Replace(" ", "");
            // An item as the head office sends it, with its HSN code.
            TestData.Execute("INSERT INTO HSNSACMaster (HSNSACMasterId, HSNSACCode, Description) SELECT 6109, '6109', 'T-shirts' WHERE NOT EXISTS (SELECT 1 FROM HSNSACMaster WHERE HSNSACMasterId = 6109)");
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP, HSNSACMasterId) VALUES (@Id, @Id, @Id, 80, 75, 6109)", "@Id", item);
            using (PresenterBase presenter = VeldeBex.Unity.Instance.Resolve<PresenterBase>("BarcodePrinting"))
            {
                BarcodePrintingItemScannerPresentation scan = VeldeBex.Unity.Instance.Resolve<BarcodePrintingItemScannerPresentation>();
                // Setting Barcode is what looks the item up; the assert below checks that lookup
                // before Accept is called.
                scan.Barcode = item;
                Assert.Equal(item, scan.ItemName);

                // Accept is expected to add the scanned item to the model's label table.
                scan.Accept();

                DataTable labels = VeldeBex.Unity.Instance.Resolve<IBarcodePrintingModel>("CurrentBarcodePrintingModelInstance").SearchedItems;
                DataRow label = labels.Rows.Cast<DataRow>().Single(r => item.Equals(r["BARCODE"]));
                // One scan gives a print quantity of 1, and the label must carry the RSP (75, not
                // the MRP of 80) and the HSN code text from HSNSACMaster.
                Assert.Equal(1, Convert.ToInt32(label["PrintQty"]));
                Assert.Equal(75m, label["RSP"]);
                Assert.Equal("6109", label["HSNSACCode"]);
            }
        }

        [Fact]
        public void ScannedItemTakesItsPriceAsOnTheChosenDate()
        {
            string item = TestData.UniqueName("BP").Replace(" ", "");
            // An item whose till takes the latest price, priced 100/90 ten days ago and 120/110 two days ago.
            TestData.Execute("INSERT INTO HSNSACMaster (HSNSACMasterId, HSNSACCode, Description) SELECT 6109, '6109', 'T-shirts' WHERE NOT EXISTS (SELECT 1 FROM HSNSACMaster WHERE HSNSACMasterId = 6109)");
            // The Item row holds the latest price, 120/110, with MultiPriceActionInPOS 'L'.
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP, HSNSACMasterId, MultiPriceActionInPOS) VALUES (@Id, @Id, @Id, 120, 110, 6109, 'L')", "@Id", item);
            // @Id || '-1' and @Id || '-2' build the two price row ids by string concatenation, and
            // CURRENT_DATE - 10 and - 2 date them ten and two days back.
            TestData.Execute("INSERT INTO ItemPrice (Id, ItemId, EffectiveDate, MRP, RSP) VALUES (@Id || '-1', @Id, CURRENT_DATE - 10, 100, 90), (@Id || '-2', @Id, CURRENT_DATE - 2, 120, 110)", "@Id", item);
            using (PresenterBase presenter = VeldeBex.Unity.Instance.Resolve<PresenterBase>("BarcodePrinting"))
            {
                IBarcodePrintingModel model = VeldeBex.Unity.Instance.Resolve<IBarcodePrintingModel>("CurrentBarcodePrintingModelInstance");

                // The date asked for is five days back: the price from ten days back is in effect
                // then and the one from two days back is not yet, so 100/90 is expected instead of
                // 120/110.
                model.LoadScannedItem(item, 1, VeldeBex.AppContext.CurrentDate.Date.AddDays(-5));

                DataRow label = model.SearchedItems.Rows.Cast<DataRow>().Single(r => item.Equals(r["BARCODE"]));
                Assert.Equal(100m, label["MRP"]);
                Assert.Equal(90m, label["RSP"]);
            }
        }

        [Fact]
        public void UnknownBarcodeIsRefused()
        {
            // An "X" followed by ten hex digits of a new Guid makes a barcode that no seeded item
            // has.
            string barcode = "X" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (PresenterBase presenter = VeldeBex.Unity.Instance.Resolve<PresenterBase>("BarcodePrinting"))
            {
                BarcodePrintingItemScannerPresentation scan = VeldeBex.Unity.Instance.Resolve<BarcodePrintingItemScannerPresentation>();
                scan.Barcode = barcode;

                // Record.Exception catches the refusal so its message can be compared, and no
                // label row may have been added.
                Exception error = Record.Exception(() => scan.Accept());

                Assert.Equal("The barcode '" + barcode + "' is not valid.", error.Message);
                Assert.Empty(VeldeBex.Unity.Instance.Resolve<IBarcodePrintingModel>("CurrentBarcodePrintingModelInstance").SearchedItems.Rows);
            }
        }
    }
}
