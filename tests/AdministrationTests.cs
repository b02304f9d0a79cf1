using System;
using System.Collections.Generic;
using System.Windows.Forms;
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
    }
}
