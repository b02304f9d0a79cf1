/*
 * xUnit tests of the store master screens, each run on a fresh instance that logs in as admin
 * first. Each test writes its own uniquely named rows straight into the program database through
 * TestData, drives a presentation model or a view shown by Views, and then checks the database, a
 * grid's cell texts or a printed job file. Messages raised by a save are closed through
 * Dialogs.CloseWhile, and the tests compare the count it returns. Chains of modal windows are
 * worked through with the private Answer helper, which finds new dialogs from a timer while the
 * action that opened them is blocked in their modal loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using IXLEDEX.BarcodePrinting.UI.WinForm.Presenter;
using IXLEDEX.Customer.UI.WinForm.Presentation;
using IXLEDEX.ItemPriceMgmt.UI.WinForm;
using IXLEDEX.ItemPriceMgmt.UI.WinForm.Presentation;
using IXLEDEX.SharedBusiness.Business;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Store masters: item price management makes an item's prices applicable in billing and
    /// saves them; a new customer takes the store's ISD code, saves and is listed; barcode
    /// printing prints the labels of two scanned items by a control file; the item selection
    /// lists the items its criteria name.
    /// </summary>
    [Collection("Program database")]
    public class StoreMastersTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so registrations and the admin login are
        /// redone before each one.
        /// </summary>
        public StoreMastersTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void PriceChangeIsSaved()
        {
            // UniqueName puts a space between the prefix and ten hex characters, so "IP 3f0c…"
            // becomes "IP3f0c…". That value then serves as Id, Barcode and ItemName at once.
            string item = TestData.UniqueName("IP").Replace(" ", "");
            // An item with a price chart of two prices as the head office sends it; only the
            // newer one is applicable.
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP) VALUES (@Id, @Id, @Id, 120, 110)", "@Id", item);
            // The SQL concatenation gives the price rows the ids item-1 and item-2. Only item-2
            // starts as Applicable = 1.
            TestData.Execute("INSERT INTO ItemPrice (Id, ItemId, EffectiveDate, MRP, RSP, Applicable) VALUES " +
                             "(@Id || '-1', @Id, timestamp '2026-01-01', 110, 100, 0), (@Id || '-2', @Id, timestamp '2026-06-01', 120, 110, 1)", "@Id", item);
            using (ItemPriceMgmtPresentation screen = VeldeBex.Unity.Instance.Resolve<ItemPriceMgmtPresentation>())
            {
                screen.LoadItem(item);
                screen.AllowAvailablePricesForBilling();

                // The save is expected to raise exactly one message.
                int messages = Dialogs.CloseWhile(() => screen.Save());

                Assert.Equal(1, messages);
            }
            // Both price rows must end up applicable and carry a LastModifiedById, so the save has
            // written each of them and not only the one that was already applicable.
            Assert.Equal(2L, Convert.ToInt64(TestData.Read("SELECT count(*) FROM v_ItemPrice WHERE ItemId = @Id AND Applicable = 1 AND LastModifiedById IS NOT NULL", "@Id", item)));
        }

        [Fact]
        public void AllowLastBoxTakesAnEmptyBoxAndANumber()
        {
            string item = TestData.UniqueName("IN").Replace(" ", "");
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP) VALUES (@Id, @Id, @Id, 120, 110)", "@Id", item);
            // Unlike the previous test, both prices start applicable, so the last-N action has
            // something to turn off.
            TestData.Execute("INSERT INTO ItemPrice (Id, ItemId, EffectiveDate, MRP, RSP, Applicable) VALUES " +
                             "(@Id || '-1', @Id, timestamp '2026-01-01', 110, 100, 1), (@Id || '-2', @Id, timestamp '2026-06-01', 120, 110, 1)", "@Id", item);
            using (ItemPriceMgmtPresentation screen = VeldeBex.Unity.Instance.Resolve<ItemPriceMgmtPresentation>())
            {
                // The override hands this same presentation to the resolved UI, so the shown view
                // and the screen variable share one model. The view gets a page and region of its
                // own.
                ViewPart view = Views.Show(VeldeBex.Unity.Instance.Resolve<ItemPriceMgmtUI>(new ParameterOverride("pmodel", screen)), "ItemPriceView", "Tests.ItemPrice");
                screen.LoadItem(item);
                // Find matches a control by its Name or its Text, whichever fits.
                Control lastN = Views.Find<Control>(view, "txtLastN");

                // The box left empty, then with the number of latest prices allowed: each leaves it.
                lastN.Text = "";
                // ValidateChildren returns true only if no Validating handler cancels, so an empty
                // box must pass and leave LastNPrice null.
                Assert.True(view.ValidateChildren());
                Assert.Null(screen.LastNPrice);
                lastN.Text = "1";
                Assert.True(view.ValidateChildren());
                // With 1 in the box, applying keeps only the latest price applicable; Save then
                // writes that through the view's button.
                Views.Press(view, "btnLastApply");
                Dialogs.CloseWhile(() => Views.Press(view, "btnSave"));
            }
            // string_agg must yield exactly "item-2". A second applicable id would make it
            // "item-1,item-2", and no applicable row would give null.
            Assert.Equal(item + "-2", TestData.Read("SELECT string_agg(Id, ',') FROM ItemPrice WHERE ItemId = @Id AND Applicable = 1", "@Id", item));
        }

        [Fact]
        public void CustomerIsSavedAndListed()
        {
            // "9" plus nine characters of the tick count, starting at its tenth digit, gives a
            // ten-digit mobile number. These digits change far faster than the leading ones, so
            // runs rarely repeat a number.
            string mobile = "9" + DateTime.Now.Ticks.ToString().Substring(9, 9);
            string lastName = TestData.UniqueName("Rao").Replace(" ", "");
            using (CustomerPresentation screen = VeldeBex.Unity.Instance.Resolve<CustomerPresentation>())
            {
                screen.New();
                screen.CustomerFName = "Asha";
                screen.CustomerLName = lastName;
                screen.Mobile = mobile;

                int messages = Dialogs.CloseWhile(() => screen.Save());

                Assert.Equal(1, messages);
            }
            // The list is opened after the customer screen is disposed. GridTexts yields every
            // non-fixed cell, so the full name must appear as one cell text.
            ViewPart list = Views.Show("CustomerListView");
            Assert.Contains("Asha " + lastName, Views.GridTexts(list));
            // No ISD code was set on the screen, yet the saved customer reads "91" through
            // v_Customer.
            Assert.Equal("91", TestData.Read("SELECT ISDCode FROM v_Customer WHERE Mobile = @Mobile", "@Mobile", mobile));
        }

        [Fact]
        public void CustomerWithACapitalisedEmailIsSaved()
        {
            string mobile = "9" + DateTime.Now.Ticks.ToString().Substring(9, 9);
            string lastName = TestData.UniqueName("Rao").Replace(" ", "");
            using (CustomerPresentation screen = VeldeBex.Unity.Instance.Resolve<CustomerPresentation>())
            {
                screen.New();
                screen.CustomerFName = "Asha";
                screen.CustomerLName = lastName;
                screen.Mobile = mobile;
                screen.Email = "Asha." + lastName + "@Example.com";

                // CloseWhile fills this list with the forms it closed, so their message texts can
                // be checked afterwards.
                List<Form> shown = new List<Form>();
                Dialogs.CloseWhile(() => screen.Save(), shown);

                Assert.DoesNotContain(shown.Select(Dialogs.MessageText), text => text.Contains("Email address not in proper format."));
            }
            // The email comes back with its capitals unchanged.
            Assert.Equal("Asha." + lastName + "@Example.com", TestData.Read("SELECT Email FROM Customer WHERE Mobile = @Mobile", "@Mobile", mobile));
        }

        [Fact]
        public void MobileNumberOfOneDigitIsRefusedForTheTenDigitsOfItsISD()
        {
            // The validation takes the MDISD row's Id, not the code "91" itself.
            int isd = Convert.ToInt32(TestData.Read("SELECT Id FROM MDISD WHERE ISDCode = '91'"));
            NPOS.Types.Customer.ICustomer customer = VeldeBex.Unity.Instance.Resolve<NPOS.Types.Customer.ICustomer>();
            string message, length;

            // Ten digits pass and one digit fails; the message and length outputs are not checked.
            Assert.True(customer.IsMobileNumberLengthValid(isd, "9876543210", "", out message, out length));
            Assert.False(customer.IsMobileNumberLengthValid(isd, "1", "", out message, out length));
        }

        [Fact]
        public void LabelsArePrintedForTwoItems()
        {
            string[] items = { TestData.UniqueName("BL").Replace(" ", ""), TestData.UniqueName("BL").Replace(" ", "") };
            foreach (string item in items)
            {
                // Both items get MRP 80, which the label text below must show as "80.00".
                TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, ShortName, MRP, RSP, HSNSACMasterId) VALUES (@Id, @Id, @Id, @Id, 80, 75, 6205)", "@Id", item);
            }
            // A control file of two labels a row: the first line names the count, the rest is the
            // printer's text with a field of each label.
            string controlFile = Path.Combine(Path.GetTempPath(), items[0] + ".ctl");
            // With two items the control line expands to "<barcode1> 80.00|<barcode2> 80.00", with
            // #1 fields taken from the first scanned item and #2 fields from the second.
            File.WriteAllText(controlFile, "LPR2\n#1BARCODE# #1MRP#|#2BARCODE# #2MRP#\n");
            // The job lands in the printer stand-in's folder (stubs/Printer/lp).
            string printer = Environment.GetEnvironmentVariable("NPOS_PRINTER_DIR")
                             ?? Path.Combine(Environment.GetEnvironmentVariable("NPOS_RUNDIR") ?? "/tmp/npos-standins", "printer");
            // Jobs already present are remembered so the new job can be found by difference below;
            // a missing folder counts as holding none.
            string[] jobs = Directory.Exists(printer) ? Directory.GetFiles(printer) : new string[0];
            using (PresenterBase presenter = VeldeBex.Unity.Instance.Resolve<PresenterBase>("BarcodePrinting"))
            {
                // Each barcode is set and accepted in turn, as two scans would be.
                BarcodePrintingItemScannerPresentation scan = VeldeBex.Unity.Instance.Resolve<BarcodePrintingItemScannerPresentation>();
                foreach (string item in items)
                {
                    scan.Barcode = item;
                    scan.Accept();
                }
                // Selects the tab control's second page (index 1) before printing.
                Views.Find<XtraTabControl>(presenter.UI, "xtraTabSearchByDocument").SelectedTabPageIndex = 1;

                // The settings window, as the user works in it: the control file picked in the
                // file dialog, Print, the printer dialog taken and the question answered Yes.
                Answer(() => Views.Press(presenter.UI, "xtrabtnPrintBarcode"), window =>
                {
                    // The settings control is found inside the dialog that the print button
                    // opened.
                    xctlPrintSetting settings = Views.Find<xctlPrintSetting>(window);
                    // This nested Answer runs while the outer handler is still working, so the
                    // outer timer skips its ticks through its handling flag. The inner snapshot
                    // already holds the settings window, so only the file dialog and later windows
                    // are answered here.
                    Answer(() => settings.txtControlFile.PerformClick(settings.txtControlFile.Properties.Buttons[0]), files =>
                    {
                        // The file dialog's controls are found by caption and position rather than
                        // by name. The file name box is the combo box whose Top lies within 12
                        // pixels of the "File name" label.
                        Label caption = Views.All(files).OfType<Label>().First(l => l.Text.StartsWith("File name"));
                        ComboBox fileName = Views.All(files).OfType<ComboBox>().First(c => Math.Abs(c.Top - caption.Top) < 12);
                        // Mnemonic ampersands are stripped, so a caption of "&Open" also matches.
                        Button open = Views.All(files).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open");
                        // The file's folder first: the dialog starts in its last folder, which this
                        // machine may no longer have (Open then refuses with a message).
                        fileName.Text = Path.GetDirectoryName(controlFile);
                        open.PerformClick();
                        fileName.Text = controlFile;
                        open.PerformClick();
                        return DialogResult.OK;
                    });
                    // Message boxes raised by Print are answered Yes, and any other dialog, such
                    // as the printer's, gets OK.
                    Answer(() => settings.btnPrint.PerformClick(), dialog => Dialogs.IsMessage(dialog) ? DialogResult.Yes : DialogResult.OK);
                    // After printing, the settings window is closed with Cancel, which ends the
                    // print button's modal loop.
                    return DialogResult.Cancel;
                });
            }
            File.Delete(controlFile);
            // Single requires exactly one new job file. It throws if printing wrote none or more
            // than one.
            string job = Directory.GetFiles(printer).Except(jobs).Single();
            Assert.Equal(items[0] + " 80.00|" + items[1] + " 80.00", File.ReadAllText(job).Trim());
        }

        [Fact]
        public void ItemsSelectedForLabelsJoinTheListAfterItemPriceManagementClosed()
        {
            string item = TestData.UniqueName("BS").Replace(" ", "");
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, ShortName, MRP, RSP, HSNSACMasterId) VALUES (@Id, @Id, @Id, @Id, 80, 75, 6205)", "@Id", item);
            // Item price management opened and closed.
            VeldeBex.Unity.Instance.Resolve<ItemPriceMgmtPresentation>().Dispose();
            // The barcode printing presenter is resolved only after item price management was
            // opened and disposed just above.
            using (PresenterBase presenter = VeldeBex.Unity.Instance.Resolve<PresenterBase>("BarcodePrinting"))
            {
                // The item selection hands the picked barcodes and quantities to the screen.
                System.Data.DataTable picked = new System.Data.DataTable();
                picked.Columns.Add("Barcode");
                picked.Columns.Add("EntryQty", typeof(decimal));
                picked.Rows.Add(item, 2m);
                NPOS.Types.ItemSelection.PopulateAllItemEventArgs selection = new NPOS.Types.ItemSelection.PopulateAllItemEventArgs(picked);

                // The item selection's hand-over is published as the global event; its subscribers
                // set IsPopulationSuccessful on the arguments.
                VeldeBex.ApplicationEventBroker.Instance.Publish("SelectedItemPopulating", this, new VeldeBex.EventBroker.GlobalEventArgs(selection));

                Assert.True(selection.IsPopulationSuccessful);
                // The model is read through its named registration. item.Equals(object) is false
                // for a DBNull or non-string cell, so only a row holding the barcode as a string
                // matches.
                Assert.Contains(VeldeBex.Unity.Instance.Resolve<NPOS.Types.BarcodePrinting.IBarcodePrintingModel>("CurrentBarcodePrintingModelInstance").SearchedItems.Rows.Cast<System.Data.DataRow>(),
                    r => item.Equals(r["BARCODE"]));
            }
        }

        [Fact]
        public void ItemSelectionListsTheItemsOfItsCriteria()
        {
            // The item master's tree reads a division's id as a number.
            string division = new Random().Next(100000000, 999999999).ToString();
            // The division's random nine-digit id doubles as its name and as the item id prefix,
            // so repeated runs don't collide.
            TestData.Execute("INSERT INTO Division (Id, DivisionName) VALUES (@Id, @Name)", "@Id", division, "@Name", division);
            // This gives two items in the division: "-1" at MRP 60 / RSP 50 and "-2" at MRP 600 /
            // RSP 500.
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, DivisionId, MRP, RSP) VALUES " +
                             "(@Name || '-1', @Name || '-1', 'Cheap', @Id, 60, 50), (@Name || '-2', @Name || '-2', 'Dear', @Id, 600, 500)", "@Id", division, "@Name", division);
            ItemSelectionModel selection = new ItemSelectionModel(true, false, true, false);

            // Besides the division, the only criterion set is the price 100. Of the two items,
            // only "-2" at 600 / 500 is expected to pass it.
            selection.LoadItems(division, null, null, null, null, null, null, null, null, null, null, null, 0, null, null,
                                100m, null, null, null, 0, null, null, null, null, null, 0);

            Assert.Equal(new[] { division + "-2" }, selection.SelectedItems.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["ItemId"]));
        }

        [Fact]
        public void ItemSelectionTakesADecimalPriceUnderACommaCulture()
        {
            string division = new Random().Next(100000000, 999999999).ToString();
            TestData.Execute("INSERT INTO Division (Id, DivisionName) VALUES (@Id, @Name)", "@Id", division, "@Name", division);
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, DivisionId, MRP, RSP) VALUES " +
                             "(@Name || '-1', @Name || '-1', 'Cheap', @Id, 60, 50), (@Name || '-2', @Name || '-2', 'Dear', @Id, 600, 500)", "@Id", division, "@Name", division);
            ItemSelectionModel selection = new ItemSelectionModel(true, false, true, false);
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes 99.5 as "99,5". The load must still pick out the same item as with 100.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                selection.LoadItems(division, null, null, null, null, null, null, null, null, null, null, null, 0, null, null,
                                    99.5m, null, null, null, 0, null, null, null, null, null, 0);
            }
            finally
            {
                // The caller's culture is restored in finally, so later code on this thread isn't
                // left formatting with commas, even if LoadItems throws.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal(new[] { division + "-2" }, selection.SelectedItems.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["ItemId"]));
        }

        /// <summary>
        /// Runs the action; each modal dialog that it opens (not one open before) is answered with
        /// what the handler, which may first work in it, returns.
        /// </summary>
        private static void Answer(Action action, Func<Form, DialogResult> handler)
        {
            // Forms open before the action are never answered, including an outer dialog when
            // Answer calls are nested.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Exception error = null;
            // A handler may pump messages, for example through PerformClick or a nested Answer.
            // This flag keeps ticks arriving meanwhile from handling the same dialogs a second
            // time.
            bool handling = false;
            // A Windows Forms timer ticks on the UI thread, so it still runs inside the modal loop
            // that the action is blocked in.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                if (handling)
                    return;
                handling = true;
                // The list is copied first because answering a dialog closes it, which changes
                // OpenForms while it is being looped over.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !before.Contains(f)).ToList())
                {
                    try
                    {
                        dialog.DialogResult = handler(dialog);
                    }
                    catch (Exception ex)
                    {
                        // Only the first failure is kept. Cancelling the dialog lets the action's
                        // modal loop end so the error can be rethrown once the action returns.
                        error = error ?? ex;
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                }
                handling = false;
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is stopped even when the action throws, so no tick can answer dialogs
                // after Answer returns.
                timer.Stop();
                timer.Dispose();
            }
            if (error != null)
                throw error;
        }
    }
}
