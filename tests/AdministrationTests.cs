using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Screens of the Administration tree, opened by the names its nodes resolve, behind the
    /// login (the test logs the administrator in itself).
    /// </summary>
    [Collection("Program database")]
    public class AdministrationTests
    {
        public AdministrationTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void UserListShowsTheUsers()
        {
            Assert.Contains("admin", Views.GridTexts(Views.Show("AppUserList")));
        }

        /// <summary>The user window and a list's configuration open in turn in the main form's modal root window.</summary>
        [Fact]
        public void ListsEditOpensAfterTheUserWindow()
        {
            if (RegionManager.Instance.ContainsRegion(SystemRegions.RootUIWindow))
                RegionManager.Instance.UnregisterRegion(SystemRegions.RootUIWindow);
            RegionManager.Instance.RegisterRegion(SystemRegions.RootUIWindow, new Form());
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            ViewPart users = Views.Show("AppUserList");
            // The user clicks in the name box, then Cancel, which takes the focus from it.
            Dialogs.HandleWhile(() => Views.Press(users, "btnAdd"), user =>
            {
                Views.Find<Control>(user, "txtName").Focus();
                Views.Find<Control>(user, "btnCancel").Focus();
                Views.Press(user, "btnCancel");
            }, DialogResult.None);
            // The closed window's user is let go, as it is after a while.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            List<string> shown = new List<string>();
            ViewPart lists = Views.Show("Lists");
            for (int i = 0; i < 2; i++)
                Dialogs.HandleWhile(() => Views.Open(lists, "ListShortCode", "CustomerList", "btnEdit"),
                    dialog => shown.Add(Dialogs.IsMessage(dialog) ? Dialogs.MessageText(dialog) : dialog.Text), DialogResult.Cancel);

            Assert.Equal(new[] { "ListConfigUI", "ListConfigUI" }, shown);
        }

        /// <summary>
        /// A list's filter sets, the first removed (Remove Set): the set that took its row, as the grid
        /// shows it, is the one Edit Set opens.
        /// </summary>
        [Fact]
        public void ListsEditSetOpensTheShownSetAfterRemoveSet()
        {
            int listId = Convert.ToInt32(TestData.Read("SELECT Id FROM MDList WHERE ListShortCode = 'CustomerList'"));
            string[] fields = { "City", "Mobile", "CustomerName" };
            for (int set = 1; set <= fields.Length; set++)
                TestData.Execute("INSERT INTO ListPrefFilter (MDListId, SetId, SetJoinOperator, FieldName, Operator, Expr1) VALUES (@list, @set, @join, @field, 'Is Not Empty', '')",
                    "@list", listId, "@set", set, "@join", set == 1 ? "" : "AND", "@field", fields[set - 1]);
            try
            {
                Panel root = Views.RootWindow();
                Views.Open(Views.Show("Lists"), "ListShortCode", "CustomerList", "btnEdit");
                ViewPart config = root.Controls.OfType<ViewPart>().Single();
                Views.Open(config, "SetId", "1", "btnRemoveSet");
                C1FlexGrid sets = Views.Find<C1FlexGrid>(config);
                string opened = null;
                Dialogs.HandleWhile(() => Views.Press(config, "btnEditSet"),
                    window => opened = opened ?? Views.GridTexts(window).FirstOrDefault(fields.Contains), DialogResult.Cancel);

                Assert.Equal("2", Convert.ToString(sets[sets.Row, "SetId"]));
                Assert.Equal("Mobile", opened);
            }
            finally
            {
                TestData.Execute("DELETE FROM ListPrefFilter WHERE MDListId = @list", "@list", listId);
            }
        }

        /// <summary>A list's only filter set removed (Remove Set), then a new set added (Add Set, a filter row, OK).</summary>
        [Fact]
        public void ListsAddSetAfterTheOnlySetWasRemoved()
        {
            int listId = Convert.ToInt32(TestData.Read("SELECT Id FROM MDList WHERE ListShortCode = 'CustomerList'"));
            TestData.Execute("INSERT INTO ListPrefFilter (MDListId, SetId, SetJoinOperator, FieldName, Operator, Expr1) VALUES (@list, 1, '', 'City', 'Is Not Empty', '')", "@list", listId);
            try
            {
                Panel root = Views.RootWindow();
                Views.Open(Views.Show("Lists"), "ListShortCode", "CustomerList", "btnEdit");
                ViewPart config = root.Controls.OfType<ViewPart>().Single();
                Views.Open(config, "SetId", "1", "btnRemoveSet");
                List<string> messages = new List<string>();
                Dialogs.HandleWhile(() => Views.Press(config, "btnAddSet"), window =>
                {
                    if (Dialogs.IsMessage(window))
                    {
                        messages.Add(Dialogs.MessageText(window));
                        return;
                    }
                    Views.Press(window, "btnAddFilterSet");
                    C1FlexGrid filters = Views.Find<C1FlexGrid>(window, "flxListFilter");
                    filters[filters.Rows.Count - 1, "FieldName"] = "Mobile";
                    filters[filters.Rows.Count - 1, "Operator"] = "Is Not Empty";
                    Dialogs.HandleWhile(() => Views.Press(window, "btnOK"), box => { if (Dialogs.IsMessage(box)) messages.Add(Dialogs.MessageText(box)); });
                });

                Assert.Empty(messages);
                Assert.Equal(1, Dialogs.CloseWhile(() => Views.Press(config, "btnOK")));
                Assert.Equal("Mobile", TestData.Read("SELECT string_agg(FieldName, ',') FROM ListPrefFilter WHERE MDListId = @list", "@list", listId));
            }
            finally
            {
                TestData.Execute("DELETE FROM ListPrefFilter WHERE MDListId = @list", "@list", listId);
            }
        }
    }
}
