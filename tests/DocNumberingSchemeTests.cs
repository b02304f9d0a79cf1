/*
 * Tests of the read-only document numbering schemes against the shared program database. Most
 * tests first insert their own uniquely named scheme row through NewScheme. They then open that
 * scheme from the list view, try to save it under the deny-all authorization mode, or read its
 * sample number after changing the prefix. The pseudo-number test seeds nothing and only uses the
 * generator resolved from the container.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using NPOS.Types.DocNumberingScheme;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The document numbering schemes are read-only here (they come from the head office through
    /// the data sync; the model has no save): the list shows the schemes, Edit opens a scheme's
    /// screen with its values, and the model refuses to save one.
    /// </summary>
    [Collection("Program database")]
    public class DocNumberingSchemeTests
    {
        public DocNumberingSchemeTests()
        {
            // xUnit makes a new instance for every test, so the admin login runs before each one.
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ListedSchemeOpensWithItsValues()
        {
            string name = NewScheme();
            // The root window is taken first so that the screen opened by Edit can be looked for
            // under it.
            Panel root = Views.RootWindow();

            ViewPart list = Views.Show("DocumentNumberingSchemeListView");
            // CloseWhile returns how many message boxes it closed while the action ran, so the
            // count of 0 below means Edit opened the scheme without any message.
            int messages = Dialogs.CloseWhile(() => Views.Open(list, "DocSchemeName", name, "btnEdit"));

            Assert.Equal(0, messages);
            // Single demands exactly one view part under the root window, so any other open view
            // would fail the test. The texts of all its text boxes are then collected.
            string[] texts = Views.All(root.Controls.OfType<ViewPart>().Single()).OfType<TextBox>().Select(box => box.Text).ToArray();
            Assert.Contains(name, texts);
            // INV-00042 is the SampleNo value that NewScheme stored, so the screen shows the
            // stored sample.
            Assert.Contains("INV-00042", texts);
        }

        [Fact]
        public void TwoDocumentsSavedAtOnceGetTwoPseudoNumbers()
        {
            NPOS.Types.DocNumbering.IDocNumberGenerator generator = VeldeBex.Unity.Instance.Resolve<NPOS.Types.DocNumbering.IDocNumberGenerator>();

            // Two calls in a row must give different numbers, as two bills saved at the same
            // moment would need.
            Assert.NotEqual(generator.GeneratePseudoNumber(), generator.GeneratePseudoNumber());
        }

        [Fact]
        public void SavingASchemeIsRefused()
        {
            string name = NewScheme();
            // The current mode is kept so the finally block can restore it, because AppContext is
            // shared with the other tests of the collection.
            VeldeBex.DefaultObjectAuthorizationMode mode = AppContext.DefaultObjectAuthorizationMode;
            // As Program.Main sets it.
            AppContext.DefaultObjectAuthorizationMode = VeldeBex.DefaultObjectAuthorizationMode.AlwaysDeny;
            try
            {
                ViewPart list = Views.Show("DocumentNumberingSchemeListView");
                IDocNumberingScheme scheme = VeldeBex.Unity.Instance.Resolve<IDocNumberingScheme>();
                // The name comes from TestData.UniqueName, so the filter matches only the row this
                // test inserted.
                scheme.Get(new FilterCriteria("DocSchemeName = '" + name + "'"));
                scheme.Name = name + " changed";

                // Record.Exception catches what Save throws instead of failing the test, so the
                // message can be checked.
                Exception error = Record.Exception(() => scheme.Save());

                // Under AlwaysDeny the edit button reads &View, where the ampersand marks the
                // button's access key.
                Assert.Equal("&View", Views.Find<Control>(list, "btnEdit").Text);
                Assert.Equal("You are not allowed to save DocNumberingSchemeModel.", error.Message);
            }
            finally
            {
                AppContext.DefaultObjectAuthorizationMode = mode;
            }
        }

        [Fact]
        public void SampleNumberExpandsEveryKeywordOfItsPrefix()
        {
            string name = NewScheme();
            IDocNumberingScheme scheme = VeldeBex.Unity.Instance.Resolve<IDocNumberingScheme>();
            scheme.Get(new FilterCriteria("DocSchemeName = '" + name + "'"));

            // The new prefix replaces INV- on the loaded model.
            scheme.PrefixFormat = "[DD]-[MON]-";

            // [DD] becomes the two-digit day and [MON] the culture's short month name of
            // AppContext.CurrentDate. The sequence 42 is padded with '0' to five digits, which
            // gives 00042.
            Assert.Equal(AppContext.CurrentDate.ToString("dd") + "-" + AppContext.CurrentDate.ToString("MMM") + "-00042", scheme.SampleDocNo);
        }

        /// <summary>A scheme (prefix INV-, from 42, five digits padded with 0) as the head office sends it.</summary>
        private static string NewScheme()
        {
            string name = TestData.UniqueName("Scheme");
            // The row is given a unique name so that tests sharing the database never match each
            // other's schemes.
            TestData.Execute("INSERT INTO DocScheme (DocSchemeName, PrefixFormat, SuffixFormat, SeqStartFrom, SeqSegmentLength, SeqPaddingChar, ResetType, SampleNo, MenuName) VALUES (@Name, 'INV-', '', 42, 5, '0', 'M', 'INV-00042', 'POS Bill')",
                "@Name", name);
            return name;
        }
    }
}
