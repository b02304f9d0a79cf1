using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// What the screens rest on under Mono's WinForms: a modal view closed by its own button
    /// leaves the main form usable.
    /// </summary>
    [Collection("Program database")]
    public class ScreensUnderMonoTests
    {
        public ScreensUnderMonoTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ModalViewClosedWithCancelLeavesItsOwnerUsable()
        {
            string name = TestData.UniqueName("Currency");
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode, Symbol, DecimalSymbol, ExchangeRate) VALUES (@Name, 'TST', 'T', '.', 1.5)", "@Name", name);
            Form main = ModalRootWindow();
            // The root window already shows a view (a modal list), so the record opens in a window like it.
            ((Form)RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).Host).Show();
            ViewPart list = Views.Show("CurrencyListView");

            // A window that never ends its modal loop is ended after a while, so the test can tell.
            bool stuck = false;
            Timer watchdog = new Timer { Interval = 3000 };
            watchdog.Tick += delegate { watchdog.Stop(); stuck = true; EndModalLoop(main); };
            Dialogs.HandleWhile(() => Views.Open(list, "CurrencyName", name, "btnEdit"),
                dialog => { Views.Press(dialog, "btnCancel"); watchdog.Start(); }, DialogResult.None);
            watchdog.Stop();

            Assert.False(stuck);
            Assert.True(Usable(main));
        }

        [Fact]
        public void CloseButtonOfAModalViewClosesItWithoutAnError()
        {
            string source = TestData.UniqueName("Source");
            TestData.Execute("INSERT INTO StoreReplnSource (StoreReplnSourceName, City) VALUES (@Name, 'Nashik')", "@Name", source);
            ModalRootWindow();
            ViewPart view = Views.Show("MyStoreView");

            Dialogs.HandleWhile(() => Views.Open(view, "StoreReplnSourceName", source, "btnView"),
                dialog => Views.Press(dialog, "btnClose"), DialogResult.None);

            Assert.True(Usable(view.FindForm()));
        }

        [Fact]
        public void BoxShowsTheValueItsPresentationSetsAfterBinding()
        {
            string reason = TestData.UniqueName("Reason");
            TestData.Execute("INSERT INTO Reason (Reason, Type) VALUES (@Name, 'GRT')", "@Name", reason);
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("GRTListView");
            Dialogs.CloseWhile(() => Views.Press(list, "btnAdd"));
            ViewPart goodReturn = root.Controls.OfType<ViewPart>().Single();

            Dialogs.HandleWhile(() => Views.Press(goodReturn, "btnSelectReason"), lookup =>
            {
                Views.Find<TextBox>(lookup).Text = reason;
                Views.Find<Button>(lookup, "&OK").PerformClick();
            });

            Assert.Equal(reason, Views.Find<Control>(goodReturn, "txtReason").Text);
        }

        /// <summary>Whether the window takes input (Mono's modal loop disables the other windows by their handles).</summary>
        private static bool Usable(Form form)
        {
            Type xplatUI = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
            return (bool)xplatUI.GetMethod("IsEnabled", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, new object[] { form.Handle });
        }

        /// <summary>Ends the running modal loop (Mono's loop ends on a WM_QUIT posted to a window of its thread).</summary>
        private static void EndModalLoop(Form window)
        {
            Type xplatUI = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
            MethodInfo post = xplatUI.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
            post.Invoke(null, new object[] { window.Handle, Enum.ToObject(post.GetParameters()[1].ParameterType, 0x12), IntPtr.Zero, IntPtr.Zero });
        }

        /// <summary>The program's root window region, modal on a window of its own, as the main form registers it.</summary>
        private static Form ModalRootWindow()
        {
            if (RegionManager.Instance.ContainsRegion(SystemRegions.RootUIWindow))
                RegionManager.Instance.UnregisterRegion(SystemRegions.RootUIWindow);
            Form main = new Form();
            main.Show();
            RegionManager.Instance.RegisterRegion(SystemRegions.RootUIWindow, new Form { StartPosition = FormStartPosition.CenterScreen });
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            return main;
        }
    }
}
