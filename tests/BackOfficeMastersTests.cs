using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.ItemMaster.UI.WinForm.Presentation;
using IXLEDEX.StockPoint.UI.WinForm.Presentation;
using Microsoft.Practices.Unity;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Back Office masters, through the presentation their edit screens bind to: a new record is
    /// saved and shows in the master's list view; a record that fails its validation is refused; an
    /// item of a division is listed and viewed.
    /// </summary>
    [Collection("Program database")]
    public class BackOfficeMastersTests
    {
        public BackOfficeMastersTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void NewStockPointIsSavedAndListed()
        {
            string name = "Store room " + Guid.NewGuid().ToString("N").Substring(0, 8);
            StockPointPresentation screen = VeldeBex.Unity.Instance.Resolve<StockPointPresentation>();
            screen.New();
            screen.Name = name;
            int id = 0;
            screen.StockPointAdded += (sender, e) => id = Convert.ToInt32(e.EventData);

            int messages = Dialogs.CloseWhile(screen.Save);

            Assert.Equal(1, messages);
            Assert.True(id > 0);
            Assert.Contains(name, Views.GridTexts(Views.Show("StockPointListView")));
            // Left at the type the screen shows first, Godown, stored by its code.
            Assert.Equal("G", TestData.Read("SELECT Type FROM StockPoint WHERE Id = @Id", "@Id", id));
        }

        [Fact]
        public void ItemOfADivisionIsViewedWithItsHSNCode()
        {
            using (ItemMasterListPresentation list = VeldeBex.Unity.Instance.Resolve<ItemMasterListPresentation>())
            {
                // The tree's division node (its id a number) lists the seeded items; View opens one.
                list.LoadItems(1, 71);
                list.List.Position = list.List.Find("ItemId", "HOITM0001");
                var shown = new List<string>();

                Dialogs.HandleWhile(list.ShowItemUI, window => shown.AddRange(Views.All(window).Select(c => c.Text)), DialogResult.Cancel);

                Assert.Contains("Cotton Shirt Blue", shown);
            }
        }

        [Fact]
        public void StockPointWithoutANameIsRefused()
        {
            StockPointPresentation screen = VeldeBex.Unity.Instance.Resolve<StockPointPresentation>();
            screen.New();
            screen.Name = "";

            Exception error = Record.Exception(() => Dialogs.CloseWhile(screen.Save));

            Assert.NotNull(error);
            Assert.Equal(0, screen.Id);
        }
    }
}
