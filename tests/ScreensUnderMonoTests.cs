/*
 * Drives the program's WinForms screens under Mono through the shared Views and Dialogs helpers.
 * Each test seeds rows with TestData, opens a list or screen in the root window region, answers
 * the modal windows it raises, and asserts on controls or on the database. Mono's internal XplatUI
 * class is reached by reflection for two things: to tell whether a window still takes input, and
 * to end a modal loop that would otherwise block the test thread. ModalRootWindow must run before
 * a view is shown in the modal root region. Close takes a screen out of its region so that later
 * tests in the shared collection start without it.
 */
using System;
using System.Linq;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Common.ItemScan.UI.WinForm;
using IXLEDEX.BarcodePrinting.UI.WinForm.Presenter;
using Microsoft.Practices.Unity;
using NPOS.Types.BarcodePrinting;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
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
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts logged in
        /// as the admin.
        /// </summary>
        public ScreensUnderMonoTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void ModalViewClosedWithCancelLeavesItsOwnerUsable()
        {
            // A unique name keeps rows left by earlier runs or other tests from matching the
            // lookup that opens the record.
            string name = TestData.UniqueName("Currency");
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode, Symbol, DecimalSymbol, ExchangeRate) VALUES (@Name, 'TST', 'T', '.', 1.5)", "@Name", name);
            // Registers a fresh modal root region; main is a separate shown form whose input state
            // is checked at the end.
            Form main = ModalRootWindow();
            // The root window already shows a view (a modal list), so the record opens in a window like it.
            ((Form)RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).Host).Show();
            // The list opens inside the modal root window, so the record it opens is a second
            // modal window on top of it.
            ViewPart list = Views.Show("CurrencyListView");

            // A window that never ends its modal loop is ended after a while, so the test can tell.
            bool stuck = false;
            // The watchdog is started only after Cancel is pressed, so the 3000 ms count only
            // measures how long the dialog's modal loop lingers after its own button.
            Timer watchdog = new Timer { Interval = 3000 };
            // Stopping the timer first makes the tick run once, even if the loop takes a while to
            // unwind after the message is posted.
            watchdog.Tick += delegate { watchdog.Stop(); stuck = true; EndModalLoop(main); };
            // The seeded row is opened through btnEdit; the handler presses the dialog's own
            // Cancel and then arms the watchdog.
            Dialogs.HandleWhile(() => Views.Open(list, "CurrencyName", name, "btnEdit"),
                dialog => { Views.Press(dialog, "btnCancel"); watchdog.Start(); }, DialogResult.None);
            // Stopped once HandleWhile returns, so a normal close leaves stuck false and no tick
            // fires during later tests.
            watchdog.Stop();

            // stuck is true only if the watchdog had to end the loop, that is, if Cancel alone did
            // not close the modal window.
            Assert.False(stuck);
            // Mono disables the other windows by their handles while a modal loop runs; a loop
            // that is left behind would leave main disabled here.
            Assert.True(Usable(main));
        }

        [Fact]
        public void CloseButtonOfAModalViewClosesItWithoutAnError()
        {
            string source = TestData.UniqueName("Source");
            TestData.Execute("INSERT INTO StoreReplnSource (StoreReplnSourceName, City) VALUES (@Name, 'Nashik')", "@Name", source);
            // The returned main form is not needed here; only the modal root region matters.
            ModalRootWindow();
            ViewPart view = Views.Show("MyStoreView");

            // The seeded source row is opened through btnView, and the dialog is shut with its own
            // btnClose rather than by the helper.
            Dialogs.HandleWhile(() => Views.Open(view, "StoreReplnSourceName", source, "btnView"),
                dialog => Views.Press(dialog, "btnClose"), DialogResult.None);

            // FindForm gives the modal root form that hosts the list; it must take input again
            // once the inner dialog has closed.
            Assert.True(Usable(view.FindForm()));
            // The list's own Close button ends the modal root screen, so it does not stay open
            // into the next test.
            Views.Press(view, "btnClose");
        }

        [Fact]
        public void BoxShowsTheValueItsPresentationSetsAfterBinding()
        {
            string reason = TestData.UniqueName("Reason");
            TestData.Execute("INSERT INTO Reason (Reason, Type) VALUES (@Name, 'GRT')", "@Name", reason);
            // The root is taken before Add, so the new screen can be found among its direct child
            // controls.
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("GRTListView");
            Dialogs.CloseWhile(() => Views.Press(list, "btnAdd"));
            // Single() throws if Add opened no screen or if another view is still in the root,
            // which is why each test removes its screen at the end.
            ViewPart goodReturn = root.Controls.OfType<ViewPart>().Single();

            // The reason lookup's first TextBox takes the seeded name, and its OK button, found by
            // its caption with the mnemonic ampersand, confirms it.
            Dialogs.HandleWhile(() => Views.Press(goodReturn, "btnSelectReason"), lookup =>
            {
                Views.Find<TextBox>(lookup).Text = reason;
                Views.Find<Button>(lookup, "&OK").PerformClick();
            });

            // The presentation sets the chosen reason after the box is bound; the box must show
            // that later value, not the one it had at binding.
            Assert.Equal(reason, Views.Find<Control>(goodReturn, "txtReason").Text);
            // Given up rather than saved, so the next test's Single() finds only its own screen.
            Close(goodReturn);
        }

        [Fact]
        public void GoodsReturnTakesAPacketAndComputesItsAmounts()
        {
            string name = TestData.UniqueName("GRP");
            // A stock point of type 'L' is added only when none exists, so repeated runs reuse
            // one.
            TestData.Execute("INSERT INTO StockPoint (StockPointName, Type) SELECT @Name, 'L' WHERE NOT EXISTS (SELECT 1 FROM StockPoint WHERE Type = 'L')", "@Name", name);
            TestData.Execute("INSERT INTO StoreReplnSource (StoreReplnSourceName, ReturnRateBasis) VALUES (@Name, 'L')", "@Name", name);
            // The source's generated Id is read back as text to be passed as the packet's source
            // parameter.
            string sourceId = Convert.ToString(TestData.Read("SELECT Id FROM StoreReplnSource WHERE StoreReplnSourceName = @Name", "@Name", name));
            // Id, barcode and name are all the unique name; MRP and RSP are both 100.
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP) VALUES (@Name, @Name, @Name, 100, 100)", "@Name", name);
            TestData.Execute("INSERT INTO PacketDoc (PacketNo, PacketDate, StoreReplnSourceId, Status) VALUES (@Name, CAST(localtimestamp AS date), @Source, 'C')", "@Name", name, "@Source", sourceId);
            // Quantity 2 of an item priced 100 gives the BasicAmt of 2 × 100 = 200 asserted below.
            TestData.Execute("INSERT INTO PacketItem (PacketDocId, ItemId, Qty) SELECT Id, @Name, 2 FROM PacketDoc WHERE PacketNo = @Name", "@Name", name);
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("GRTListView");
            Dialogs.CloseWhile(() => Views.Press(list, "btnAdd"));
            ViewPart goodReturn = root.Controls.OfType<ViewPart>().Single();
            Dialogs.HandleWhile(() => Views.Press(goodReturn, "btnSelectReplenishmentSource"), lookup =>
            {
                // The source lookup finds the source by the unique name it shares with the item
                // and packet.
                Views.Find<TextBox>(lookup).Text = name;
                Views.Find<Button>(lookup, "&OK").PerformClick();
            });

            // The packets are on their own tab, as the user goes to it.
            Control selectPacket = Views.Find<Control>(goodReturn, "btnSelectPacket");
            // The cast relies on the button sitting directly on a tab page, whose own parent is
            // the tab control.
            TabPage packetsTab = (TabPage)selectPacket.Parent;
            ((TabControl)packetsTab.Parent).SelectedTab = packetsTab;
            // btnMarkAll marks every packet the lookup lists, and OK brings their items into the
            // return.
            Dialogs.HandleWhile(() => Views.Press(goodReturn, "btnSelectPacket"), packets =>
            {
                Views.Press(packets, "btnMarkAll");
                Views.Press(packets, "btnOK");
            });

            C1FlexGrid items = Views.Find<C1FlexGrid>(goodReturn, "flexItems");
            // Exactly one data row below the fixed header rows: the one item of the one packet.
            Assert.Equal(items.Rows.Fixed + 1, items.Rows.Count);
            // The first data row sits at index Rows.Fixed; 2 × 100 = 200.
            Assert.Equal(200m, Convert.ToDecimal(items[items.Rows.Fixed, "BasicAmt"]));
            Close(goodReturn);
        }

        /// <summary>The cycle count list sends AddNew; its screen starts a record on Add.</summary>
        [Fact]
        public void ListsAddOpensANewRecordInItsScreen()
        {
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("AuditCountListView");

            Dialogs.CloseWhile(() => Views.Press(list, "btnAdd"));

            // The cycle count screen is the only view in the root once Add has run.
            ViewPart count = root.Controls.OfType<ViewPart>().Single();
            // A new record's status box reads Open before anything is saved.
            Assert.Equal("Open", Views.Find<Control>(count, "txtStatus").Text);
            // Cancel gives up the new record and ends the screen before the next test.
            Views.Press(count, "btnCancel");
        }

        /// <summary>A list closed, then the same list's filter applied in another one: only the open one takes it.</summary>
        [Fact]
        public void ListClosedBeforeItsFilterChangesLeavesTheFilterToTheOpenOne()
        {
            string advice = TestData.UniqueName("GRTF");
            // The advice's id and document number are both the unique name; it falls due five days
            // after now.
            TestData.Execute("INSERT INTO GRTAdviceDoc (GRTAdviceDocId, DocNo, DocDate, DueDate) VALUES (@Id, @Id, localtimestamp, localtimestamp + interval '5 day')", "@Id", advice);
            ViewPart closed = Views.Show("TransferOrderList");
            // The first list is removed from its region with its changes given up, so it is closed
            // before the filter event is published.
            closed.HostRegion.RemoveView(closed.RegisteredName, true);
            ViewPart list = Views.Show("TransferOrderList");

            // The filter window's Apply publishes the list's filter to every list.
            VeldeBex.Types.Lists.ListFilterInfo filter = new VeldeBex.Types.Lists.ListFilterInfo { ListShortCode = "GRTADVICEList", FilterCriteria = "GRTAdviceDocId = '" + advice + "'" };
            // Record.Exception turns any exception thrown by a subscriber of the broadcast into a
            // value to assert on, instead of failing the test there.
            Exception error = Record.Exception(() => VeldeBex.ApplicationEventBroker.Instance.Publish("FilterCriteriaChanged", this, new VeldeBex.EventBroker.GlobalEventArgs(filter)));

            Assert.Null(error);
            // The list that takes the filter writes its count back into the same filter object;
            // the criteria match only the seeded advice, so the count is 1.
            Assert.Equal(1, filter.RecordCount);
        }

        /// <summary>
        /// Runs once per list key, each time on that list's new-record screen.
        /// </summary>
        [Theory]
        [InlineData("GRCListView")]
        [InlineData("PTCBillList")]
        public void NewRecordsScreenValidatesWithoutAnError(string listKey)
        {
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show(listKey);
            Dialogs.CloseWhile(() => Views.Press(list, "btnAdd"));
            ViewPart screen = root.Controls.OfType<ViewPart>().Single();

            // The user leaves the boxes: each validates against its screen's presentation.
            Exception error = Record.Exception(() => screen.ValidateChildren());

            // ValidateChildren raises validation on each box of the screen; an exception from any
            // of them fails the test.
            Assert.Null(error);
            Close(screen);
        }

        /// <summary>The item scan window in manual mode: the quantity typed after the barcode is the one accepted.</summary>
        [Fact]
        public void ItemScannerInManualModeAcceptsTheTypedQuantity()
        {
            // Spaces are removed because the name is typed into the scan box as a barcode.
            string item = TestData.UniqueName("SCN").Replace(" ", "");
            // The HSN row is inserted only when missing, so the item's reference to it holds on
            // any database.
            TestData.Execute("INSERT INTO HSNSACMaster (HSNSACMasterId, HSNSACCode, Description) SELECT 6109, '6109', 'T-shirts' WHERE NOT EXISTS (SELECT 1 FROM HSNSACMaster WHERE HSNSACMasterId = 6109)");
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP, HSNSACMasterId) VALUES (@Id, @Id, @Id, 80, 75, 6109)", "@Id", item);
            // The presenter is resolved for the whole block and disposed after the window closes.
            using (PresenterBase presenter = VeldeBex.Unity.Instance.Resolve<PresenterBase>("BarcodePrinting"))
            {
                BarcodePrintingItemScannerPresentation scan = VeldeBex.Unity.Instance.Resolve<BarcodePrintingItemScannerPresentation>();
                // ParameterOverride hands the scan presentation to the view's constructor
                // parameter named pmodel.
                ViewPart view = VeldeBex.Unity.Instance.Resolve<ItemScannerUI>(new ParameterOverride("pmodel", scan));
                Form window = WindowsHelper.LoadControlInForm(view, "Item Scanning", true);
                window.Show();
                scan.IsManualMode = true;
                // The test relies on control order: the first TextBox takes the barcode and the
                // second the quantity.
                TextBox[] boxes = Views.All(view).OfType<TextBox>().ToArray();

                // The barcode, Enter; the quantity, Enter.
                var messages = new System.Collections.Generic.List<string>();
                // Any message box raised while typing is recorded by its text instead of stopping
                // the test there.
                Dialogs.HandleWhile(() =>
                {
                    boxes[0].Text = item;
                    // Setting Text alone sends no key; Enter is raised through OnKeyDown, as
                    // typing would raise it.
                    PressEnter(boxes[0]);
                    boxes[1].Text = "3";
                    PressEnter(boxes[1]);
                }, box => messages.Add(Dialogs.MessageText(box)));

                // No message means the barcode was found and the quantity accepted.
                Assert.Empty(messages);

                // The barcode printing model registered under this name holds the rows scanned for
                // printing.
                DataTable labels = VeldeBex.Unity.Instance.Resolve<IBarcodePrintingModel>("CurrentBarcodePrintingModelInstance").SearchedItems;
                // Single() finds the item's row by its BARCODE; its PrintQty must be the typed 3.
                Assert.Equal(3, Convert.ToInt32(labels.Rows.Cast<DataRow>().Single(r => item.Equals(r["BARCODE"]))["PrintQty"]));
                window.Close();
            }
        }

        private static void PressEnter(Control box)
        {
            // OnKeyDown is protected on Control, so it is invoked by reflection with an Enter
            // KeyEventArgs; no KeyPress or KeyUp follows it.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        /// <summary>Takes the screen out of its region, its changes given up, so the next test opens it anew.</summary>
        private static void Close(ViewPart view)
        {
            // The second argument makes the region drop the view's changes instead of keeping
            // them.
            view.HostRegion.RemoveView(view.RegisteredName, true);
        }

        /// <summary>Whether the window takes input (Mono's modal loop disables the other windows by their handles).</summary>
        private static bool Usable(Form form)
        {
            // XplatUI is internal to Mono's System.Windows.Forms, so it is looked up by name in
            // Form's assembly.
            Type xplatUI = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
            // Both public and non-public flags are passed so the lookup does not depend on the
            // method's visibility; the answer is for the form's handle.
            return (bool)xplatUI.GetMethod("IsEnabled", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, new object[] { form.Handle });
        }

        /// <summary>Ends the running modal loop (Mono's loop ends on a WM_QUIT posted to a window of its thread).</summary>
        private static void EndModalLoop(Form window)
        {
            Type xplatUI = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
            // The first PostMessage with four parameters is taken, choosing one overload among any
            // others.
            MethodInfo post = xplatUI.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
            // The message parameter's type is an enum internal to Mono, so the number is converted
            // to that type with Enum.ToObject before the call.
            post.Invoke(null, new object[] { window.Handle, Enum.ToObject(post.GetParameters()[1].ParameterType, 0x12), IntPtr.Zero, IntPtr.Zero });
        }

        /// <summary>The program's root window region, modal on a window of its own, as the main form registers it.</summary>
        private static Form ModalRootWindow()
        {
            // A region registered by an earlier test is removed first, so the new one can take the
            // same name.
            if (RegionManager.Instance.ContainsRegion(SystemRegions.RootUIWindow))
                RegionManager.Instance.UnregisterRegion(SystemRegions.RootUIWindow);
            // A plain shown form that the modal root window must leave usable once its loop ends.
            Form main = new Form();
            main.Show();
            RegionManager.Instance.RegisterRegion(SystemRegions.RootUIWindow, new Form { StartPosition = FormStartPosition.CenterScreen });
            // The window-modal behavior makes views shown in this region open modally on the
            // registered form.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            return main;
        }
    }
}
