using System;
using System.Linq;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The store's own settings in the Back Office: My Store shows the store's profile and its
    /// replenishment sources (from the head office), and View Source opens the picked source in
    /// its own window; POS Setting opens this machine's terminal and OK saves it.
    /// </summary>
    [Collection("Program database")]
    public class StoreTests
    {
        public StoreTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void MyStoreShowsTheStoreAndOpensAPickedSource()
        {
            string source = TestData.UniqueName("Source");
            TestData.Execute("INSERT INTO StoreReplnSource (StoreReplnSourceName, City) VALUES (@Name, 'Nashik')", "@Name", source);

            ViewPart view = Views.Show("MyStoreView");
            Assert.Equal(Convert.ToString(TestData.Read("SELECT StoreName FROM Store")), Views.Find<Control>(view, "txtStoreName").Text);
            Assert.Contains(source, Views.GridTexts(view));

            string shown = null;
            int windows = 0;
            Dialogs.HandleWhile(() => Views.Open(view, "StoreReplnSourceName", source, "btnView"),
                dialog => { windows++; shown = Views.Find<Control>(dialog, "txtSourceName").Text; });

            Assert.Equal(1, windows);
            Assert.Equal(source, shown);
            Views.Press(view, "btnClose");
        }

        [Fact]
        public void POSSettingOpensThisTerminalAndOKSavesIt()
        {
            const string version = "SELECT DataVersion FROM Terminal WHERE TerminalName = @Name";
            long before = Convert.ToInt64(TestData.Read(version, "@Name", Environment.MachineName));
            ViewPart view = Views.Show("POSSettingView");
            Assert.Equal(Environment.MachineName, Views.Find<Control>(view, "txtName").Text);

            int messages = Dialogs.CloseWhile(() => Views.Press(view, "btnOK"));

            // Saved (the row's version moves on) and the screen closes.
            Assert.Equal(0, messages);
            Assert.Null(view.HostRegion);
            Assert.Equal(before + 1, Convert.ToInt64(TestData.Read(version, "@Name", Environment.MachineName)));
        }
    }
}
