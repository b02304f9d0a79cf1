/*
 * Drives the sales person screens through their controls, and sets up records through the
 * presentation resolved from the Unity container. Each test logs in as admin and makes a number
 * unique to the run. Saves run inside Dialogs.CloseWhile, which closes the message boxes that
 * appear and returns how many it closed. The edit view that Add or Edit opens is found as the only
 * ViewPart among the root window's controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.SalesPerson.UI.WinForm.Presentation;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The Back Office sales person master: from its list view a new sales person is added in the
    /// edit view, saved and listed; an existing one opens with its values and its change shows in
    /// the list; a duplicate number is refused with the model's message.
    /// </summary>
    [Collection("Program database")]
    public class SalesPersonTests
    {
        public SalesPersonTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void NewSalesPersonIsSavedAndListed()
        {
            // The same spaceless value serves as number and mobile, so neither clashes with
            // records from earlier runs.
            string number = TestData.UniqueName("SP").Replace(" ", "");
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("SalesPersonListView");
            Views.Press(list, "btnAdd");
            // Single fails the test unless exactly one view was opened on the root window.
            ViewPart view = root.Controls.OfType<ViewPart>().Single();
            Type(view, "txtNumber", number);
            Type(view, "txtFName", "Asha");
            Type(view, "txtLName", "Rao");
            Type(view, "txtMobile", number);

            // Exactly one message box is expected when OK saves the record.
            int messages = Dialogs.CloseWhile(() => Views.Press(view, "btnOK"));

            Assert.Equal(1, messages);
            // The list must already show the new number, so saving updates the list view without
            // reopening it.
            Assert.Contains(number, Views.GridTexts(list));
        }

        [Fact]
        public void ExistingSalesPersonOpensWithItsValues()
        {
            string number = TestData.UniqueName("SP").Replace(" ", "");
            // The existing record is created through the presentation instead of the screen, and
            // any message boxes it raises are closed.
            Dialogs.CloseWhile(() => NewSalesPerson(number, "Rao").Save());
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("SalesPersonListView");
            Views.Open(list, "SPNo", number, "btnEdit");
            ViewPart view = root.Controls.OfType<ViewPart>().Single();
            Assert.Equal(number, Views.Find<Control>(view, "txtNumber").Text);
            Assert.Equal("Rao", Views.Find<Control>(view, "txtLName").Text);
            Type(view, "txtLName", "Iyer");

            int messages = Dialogs.CloseWhile(() => Views.Press(view, "btnOK"));

            Assert.Equal(1, messages);
            // The grid shows first and last name together, so the changed last name appears as
            // Asha Iyer.
            Assert.Contains("Asha Iyer", Views.GridTexts(list));
        }

        [Fact]
        public void DuplicateNumberIsRefused()
        {
            string number = TestData.UniqueName("SP").Replace(" ", "");
            Dialogs.CloseWhile(() => NewSalesPerson(number, "Rao").Save());
            SalesPersonPresentation screen = NewSalesPerson(number, "Iyer");
            // The mobile is made different so the second save can clash only on the number.
            screen.Mobile = "M" + number;

            // If Save throws nothing, error is null and the next line fails on error.Message.
            Exception error = Record.Exception(() => Dialogs.CloseWhile(() => screen.Save()));

            Assert.Contains("Sales person name '" + number + "' already exists.", error.Message);
            // An Id still 0 shows the refused record was not stored.
            Assert.Equal(0, screen.Id);
        }

        /// <summary>A new sales person filled in on the edit view's presentation (not yet saved).</summary>
        private static SalesPersonPresentation NewSalesPerson(string number, string lastName)
        {
            SalesPersonPresentation screen = VeldeBex.Unity.Instance.Resolve<SalesPersonPresentation>();
            // New starts a blank record before the fields are filled.
            screen.New();
            screen.SalesPersonNumber = number;
            screen.SalesPersonFName = "Asha";
            screen.SalesPersonLName = lastName;
            screen.Mobile = number;
            return screen;
        }

        private static void Type(Control view, string box, string text)
        {
            // Text is set directly, so no key events are raised for the typing.
            Views.Find<Control>(view, box).Text = text;
        }
    }
}
