using System;
using IXLEDEX.StockPoint.UI.WinForm.Presentation;
using Microsoft.Practices.Unity;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Back Office masters, through the presentation their edit screens bind to: a new record is
    /// saved and shows in the master's list view; a record that fails its validation is refused.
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
