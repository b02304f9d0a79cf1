using System.Linq;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The VAT master is read-only here (its codes come from the head office through the data
    /// sync; its model has no save): the list shows the codes, View Slabs opens a code's slabs,
    /// and a code without slabs gets the program's message.
    /// </summary>
    [Collection("Program database")]
    public class VATTests
    {
        public VATTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ListedVATOpensWithItsSlabs()
        {
            string name = NewVAT(1);
            Panel root = Views.RootWindow();

            ViewPart list = Views.Show("VATListView");
            int messages = Dialogs.CloseWhile(() => Views.Open(list, "VATName", name, "btnShowSlab"));

            Assert.Equal(0, messages);
            ViewPart slabs = root.Controls.OfType<ViewPart>().Single();
            Assert.Equal("VATRangeUI", slabs.GetType().Name);
            // Inserted the other way round: the slabs show by their lower bound.
            Assert.Equal(new[] { "Up to 100", "Above 100" }, Views.GridTexts(slabs).Where(t => t.StartsWith("Up to") || t.StartsWith("Above")));
        }

        [Fact]
        public void VATWithoutSlabsIsRefused()
        {
            string name = NewVAT(0);
            Panel root = Views.RootWindow();

            ViewPart list = Views.Show("VATListView");
            int messages = Dialogs.CloseWhile(() => Views.Open(list, "VATName", name, "btnShowSlab"));

            Assert.Equal(1, messages);
            Assert.Empty(root.Controls.OfType<ViewPart>());
        }

        /// <summary>
        /// A VAT code as the head office sends it, with two slabs; RangeAppl 1 makes the slabs
        /// apply. Returns its unique name.
        /// </summary>
        private static string NewVAT(int rangeAppl)
        {
            string name = TestData.UniqueName("VAT");
            string id = name.Substring(4);
            TestData.Execute("INSERT INTO VAT (Id, VATCode, VATName, Description, Rate, RangeAppl, Basis) VALUES (@Id, @Id, @Name, @Name, 5, @RangeAppl, 'R')",
                "@Id", id, "@Name", name, "@RangeAppl", rangeAppl);
            TestData.Execute("INSERT INTO VATRange (VATId, RangeDesc, RangeFrom, RangeTo, Rate) VALUES (@Id, 'Above 100', 100.01, 999999, 12.5)", "@Id", id);
            TestData.Execute("INSERT INTO VATRange (VATId, RangeDesc, RangeFrom, RangeTo, Rate) VALUES (@Id, 'Up to 100', 0, 100, 5)", "@Id", id);
            return name;
        }
    }
}
