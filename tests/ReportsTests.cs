/*
 * Tests Back Office reports against the program database. Most tests seed rows with SQL, set a
 * parameter control on a report view, write its binding back, press OK and read the text the
 * viewer form shows. The other tests call the report model, a print preview or a layout presenter
 * directly. ReportOutput reads and closes the last open viewer form. PreviewOutput serves previews
 * that show the viewer modally: it reads the viewer from an Application.Idle handler while the
 * preview call blocks. Several tests pick a random day within a 3000-day range, so that other
 * bills rarely fall on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using Common.PivotLayout.UI.Presenter;
using DevExpress.XtraPivotGrid;
using NPOS.Types.Report.BackOffice;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The Back Office reports over documents of the store: each shows the figures of known
    /// documents on the report stand-in's output (or in the data the report is given), and an
    /// analytics layout runs over its source.
    /// </summary>
    [Collection("Program database")]
    public class ReportsTests
    {
        public ReportsTests()
        {
            // Runs before every test, since xUnit builds a fresh instance for each one.
            TestData.LogInAsAdmin();
            // The reports show their amounts in the store's base currency, as the head office sends it.
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode, IsBase) SELECT 'Rupee', 'INR', true WHERE NOT EXISTS (SELECT 1 FROM Currency WHERE IsBase)");
        }

        [Fact]
        public void DrawerSummaryShowsThePayInOfItsSession()
        {
            string docNo = TestData.UniqueName("PI");
            // The session is put on the lowest Terminal Id, opened and closed now by user 1.
            TestData.Execute("INSERT INTO POSSession (TerminalId, Status, OpenOn, OpenById, ClosedOn, ClosedById)"
                + " SELECT min(Id), 'C', now(), 1, now(), 1 FROM Terminal");
            // The highest Id is read back as the session just inserted.
            int session = Convert.ToInt32(TestData.Read("SELECT max(Id) FROM POSSession"));
            // The pay-in row carries the session's Id, which the report is then asked for.
            TestData.Execute("INSERT INTO BelroZaInOut (DocNo, DocDate, POSSessionId, Type, Remarks, Amount, CreatedById, CreatedOn)"
                + " VALUES (@DocNo, now(), @Session, 'I', 'Float', 345.25, 1, now())", "@DocNo", docNo, "@Session", session);
            ViewPart view = Views.Show("DrawerSummaryReportView");
            Control box = Views.Find<Control>(view, "txtSession");
            box.Text = session.ToString();
            // Setting Text alone does not reach the bound source; WriteValue pushes it there, so
            // the report runs for this session.
            box.DataBindings["Text"].WriteValue();

            Views.Press(view, "btnOK");

            string output = ReportOutput();
            Assert.Contains(docNo, output);
            Assert.Contains("345.25", output);
        }

        [Fact]
        public void SaleTreeShowsTheNetSaleOfASavedBill()
        {
            // A day of its own, so that no other bill counts in its figures.
            DateTime day = new DateTime(2001, 1, 1).AddDays(new Random().Next(3000));
            string billNo = TestData.UniqueName("B");
            // The yyyy-MM-dd text is cast to a timestamp in SQL, which puts the bill at midnight
            // of the chosen day.
            TestData.Execute("INSERT INTO POSBill (BillNo, BillDate, TerminalId, NetAmt, NetPayable, CreatedById) VALUES (@No, @Day::timestamp, 1, 1376.5, 1376.5, 1)",
                "@No", billNo, "@Day", day.ToString("yyyy-MM-dd"));
            // The item line finds its bill's Id by BillNo, so the generated Id never has to be
            // read back.
            TestData.Execute("INSERT INTO POSBillItem (POSBillId, SerialNo, ItemId, Qty, NetAmt, TaxAmt, TaxableAmt) SELECT Id, 1, 'POSITEM01', 3, 1376.5, 65.55, 1310.95 FROM POSBill WHERE BillNo = @No",
                "@No", billNo);
            ViewPart view = Views.Show("SaleTreeReportView");
            // Every date box gets the same day, so the range holds that day alone; each binding is
            // written back as with the text boxes.
            foreach (C1.Win.C1Input.C1DateEdit date in Views.All(view).OfType<C1.Win.C1Input.C1DateEdit>())
            {
                date.Value = day;
                date.DataBindings["Value"].WriteValue();
            }

            Views.Press(view, "&OK");

            Assert.Contains("1376.5", ReportOutput());
        }

        [Fact]
        public void GoodsReceiveAdviceRegisterListsAnAdviceInTransit()
        {
            string adviceNo = TestData.UniqueName("ADV");
            // The advice is dated inside the one-day-either-side range that is passed below.
            TestData.Execute("INSERT INTO GRCAdviceDoc (GRCAdviceDocId, DocNo, DocDate, StoreReplnSourceId, StoreReplnSourceName, NetAmt, Status)"
                + " VALUES (@Id, @Id, DATE '2026-11-20', '7', 'Warehouse', 480, 'N')", "@Id", adviceNo);
            TestData.Execute("INSERT INTO GRCAdviceItem (GRCAdviceItemId, GRCAdviceDocId, ItemId, ItemName, SendQty, AdviceRate, AdviceAmt)"
                + " VALUES (@Id || '-1', @Id, 'I1', 'Shirt', 4, 120, 480)", "@Id", adviceNo);
            IBackOfficeReportModel reports = VeldeBex.Unity.Instance.Resolve<IBackOfficeReportModel>();

            // The source Id 7 is passed as a number while the row stores it as the text '7'.
            GoodReceiveAdviceReportData data = reports.GetGoodReceiveAdviceReportData(
                new DateTime(2026, 11, 19), new DateTime(2026, 11, 21), "GIT", 7, true);

            DataRow advice = data.dtGoodsReceiveAdviceRegister.Rows.Cast<DataRow>().Single(r => (string)r["GRCAdviceNo"] == adviceNo);
            // Assert.Equal compares the boxed values with Equals, so SendQty and AdviceAmt must
            // come back as decimals: an int 4 would not equal 4m.
            Assert.Equal(new object[] { "Shirt", 4m, 480m }, new[] { advice["ItemName"], advice["SendQty"], advice["AdviceAmt"] });
        }

        [Fact]
        public void GoodsReceiveAdviceRegisterToTodayListsAnAdviceOfToday()
        {
            string adviceNo = TestData.UniqueName("ADV");
            // localtimestamp stores the current time of day, not midnight.
            TestData.Execute("INSERT INTO GRCAdviceDoc (GRCAdviceDocId, DocNo, DocDate, StoreReplnSourceId, StoreReplnSourceName, NetAmt, Status)"
                + " VALUES (@Id, @Id, localtimestamp, '7', 'Warehouse', 240, 'N')", "@Id", adviceNo);
            TestData.Execute("INSERT INTO GRCAdviceItem (GRCAdviceItemId, GRCAdviceDocId, ItemId, ItemName, SendQty, AdviceRate, AdviceAmt)"
                + " VALUES (@Id || '-1', @Id, 'I1', 'Shirt', 2, 120, 240)", "@Id", adviceNo);
            IBackOfficeReportModel reports = VeldeBex.Unity.Instance.Resolve<IBackOfficeReportModel>();

            // Both bounds are DateTime.Today, at midnight, so the report must still count an
            // advice made later on the same day.
            GoodReceiveAdviceReportData data = reports.GetGoodReceiveAdviceReportData(DateTime.Today, DateTime.Today, "GIT", 7, true);

            Assert.Contains(adviceNo, data.dtGoodsReceiveAdviceRegister.Rows.Cast<DataRow>().Select(r => (string)r["GRCAdviceNo"]));
        }

        [Fact]
        public void DailySummaryShowsTheGiftVoucherSummaryOnce()
        {
            // A day of its own, with one gift voucher bill.
            DateTime day = new DateTime(2001, 1, 1).AddDays(new Random().Next(3000));
            TestData.Execute("INSERT INTO POSGVBill (BillNo, BillDate, TerminalId, GrossAmt, NetAmt) VALUES (@No, @Day::timestamp, 1, 433.25, 433.25)",
                "@No", TestData.UniqueName("GV"), "@Day", day.ToString("yyyy-MM-dd"));
            ViewPart view = Views.Show("DailySummaryReportView");
            C1.Win.C1Input.C1DateEdit date = Views.Find<C1.Win.C1Input.C1DateEdit>(view, "dtpBillDate");
            date.Value = day;
            date.DataBindings["Value"].WriteValue();

            Views.Press(view, "btnOK");

            // The output is split on "\n", the separator ReportOutput joins with, and trimmed so
            // that blank lines become empty strings.
            List<string> lines = ReportOutput().Split('\n').Select(l => l.Trim()).ToList();
            // The block starts at the line naming the summary view and ends before the first empty
            // line.
            List<string> summary = lines.Skip(lines.IndexOf("v_DayWiseGVBillSummary")).TakeWhile(l => l.Length > 0).ToList();
            // A block whose last line is "(1 rows)" shows that the gift-voucher summary holds one
            // row; the test name says it is shown once.
            Assert.Equal("(1 rows)", summary.Last());
            // The fourth line of the block, index 3, must hold the voucher bill's amount.
            Assert.Contains("433.25", summary[3]);
        }

        [Fact]
        public void BarcodeHistoryShowsTheReceiptOfTheItemOfItsBarcode()
        {
            string docNo = TestData.UniqueName("GRC");
            // A receipt of 5 at 450, amount 2250, for the item with barcode 8901000000017.
            TestData.Execute("INSERT INTO Stock (StockType, EntryDocNo, EntryDocDate, StockPointId, ItemId, Qty, Rate, Amount)"
                + " VALUES ('GRC', @DocNo, now(), 1, 'POSITEM01', 5, 450, 2250)", "@DocNo", docNo);
            ViewPart view = Views.Show("BarcodeHistoryView");
            Control box = Views.Find<Control>(view, "txtBarcode");
            box.Text = "8901000000017";
            box.DataBindings["Text"].WriteValue();

            Views.Press(view, "btnOK");

            // Single requires the document number on exactly one output line; that line must carry
            // the amount 2250.
            string receipt = ReportOutput().Split('\n').Single(l => l.Contains(docNo));
            Assert.Contains("2250", receipt);
        }

        [Fact]
        public void ExportWritesTheAllocatedLayoutsFiles()
        {
            // The seeded POS invoice layout is allocated to the store (type RPL).
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), TestData.UniqueName("Layouts"));
            // A folder of its own under the temp path, so only this export's files are in it.
            System.IO.Directory.CreateDirectory(folder);
            Common.ReportLayout.UI.Presenter.ExportLayoutPresenter export = new Common.ReportLayout.UI.Presenter.ExportLayoutPresenter();
            export.LayoutPath = folder;

            // CloseWhile closes any message box the export shows, so the test does not wait on it.
            Dialogs.CloseWhile(export.ExportLayouts);

            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "POSInvoice.rpt")));
        }

        [Fact]
        public void NewReportLayoutStartsWithoutData()
        {
            // Report Layouts' New: the new layout has no row yet, so it has no layout data.
            Common.Types.ReportLayout.IReportLayout layout = VeldeBex.Unity.Instance.Resolve<Common.Types.ReportLayout.IReportLayout>();
            // New is called on the layout object itself, with no screen.
            layout.New();

            Assert.Equal(0, layout.Id);
            Assert.Null(layout.LayoutData);
        }

        [Fact]
        public void StockAnalysisLayoutRunsOverTheStockLedger()
        {
            string docNo = TestData.UniqueName("GRC");
            // The row is found later by its DocNo, so other stock rows in the ledger do not
            // matter.
            TestData.Execute("INSERT INTO Stock (StockType, EntryDocNo, EntryDocDate, StockPointId, ItemId, Qty, Amount)"
                + " VALUES ('GRC', @DocNo, now(), 1, 'I1', 12, 600)", "@DocNo", docNo);

            DataRow row = Analytics("Stock", "StockAnalysis").Rows.Cast<DataRow>().Single(r => (string)r["DocNo"] == docNo);

            // 12m is compared with Equals, so the Qty column must be decimal.
            Assert.Equal(12m, row["Qty"]);
        }

        /// <summary>The data of the report type's layout, run from its parameter screen (the layout list's View) on today.</summary>
        internal static DataTable Analytics(string category, string reportType)
        {
            // The layout Id is looked up by report type, so the pivot layout must already be in
            // the database.
            int layout = Convert.ToInt32(TestData.Read("SELECT Id FROM PivotReportLayout WHERE ReportType = @Type", "@Type", reportType));
            PivotReportParameterPresenter parameters = new PivotReportParameterPresenter(layout, category, reportType);
            // The parameter UI is hosted in a form titled "Parameter" so that its OK button can be
            // pressed like a user's.
            Form window = WindowsHelper.LoadControlInForm(parameters.UI, "Parameter", true);
            window.Show();
            Views.Press(window, "&OK");
            // The analytics window is found by its caption, taking the last such open form.
            Form analytics = Application.OpenForms.Cast<Form>().Last(f => f.Text == "TORDARIX Analytics");
            // The pivot grid's DataSource is cast to a DataTable, so the layout must bind a table.
            DataTable data = (DataTable)Views.Find<PivotGridControl>(analytics).DataSource;
            // Both forms are closed before returning, so later tests do not find them among the
            // open forms.
            analytics.Close();
            window.Close();
            return data;
        }

        [Fact]
        public void ChoosingPrintOpensTheCopiesBox()
        {
            ViewPart view = Views.Show("DailySummaryReportView");

            // PerformClick on the radio button raises its Click handlers, as a user's click would.
            Views.Find<RadioButton>(view, "rbtnPrint").PerformClick();

            Assert.True(Views.Find<Control>(view, "txtNoOfCopies").Enabled);
        }

        [Fact]
        public void PayInPrintShowsItsNumberAndAmount()
        {
            string docNo = TestData.UniqueName("PI");
            // A pay-in with a terminal but no session, on the lowest Terminal Id.
            TestData.Execute("INSERT INTO BelroZaInOut (DocNo, DocDate, TerminalId, Type, Remarks, Amount, CreatedById, CreatedOn)"
                + " SELECT @DocNo, now(), min(Id), 'I', 'Float', 612.75, 1, now() FROM Terminal", "@DocNo", docNo);
            int id = Convert.ToInt32(TestData.Read("SELECT Id FROM BelroZaInOut WHERE DocNo = @DocNo", "@DocNo", docNo));

            // Preview shows the viewer modally, so the output is read from PreviewOutput's idle
            // handler.
            string output = PreviewOutput(() => IXLEDEX.Report.UI.TerminalPrintManager.Preview(IXLEDEX.Report.UI.ReportType.BelroZaInOut, id));

            Assert.Contains(docNo, output);
            Assert.Contains("612.75", output);
        }

        [Fact]
        public void PettyCashBillPrintShowsItsNumberAndAmount()
        {
            string billNo = TestData.UniqueName("PTC");
            // The petty cash head is inserted only when absent, so repeated runs reuse it.
            TestData.Execute("INSERT INTO PTCHead (Id, PTCHeadName, PTCHeadMode) SELECT 'TEA', 'Tea', 'P' WHERE NOT EXISTS (SELECT 1 FROM PTCHead WHERE Id = 'TEA')");
            TestData.Execute("INSERT INTO PTCBill (BillNo, BillDate, TerminalId, PTCHeadId, Amount, CreatedById, CreatedOn)"
                + " SELECT @No, now(), min(Id), 'TEA', 88.40, 1, now() FROM Terminal", "@No", billNo);
            int id = Convert.ToInt32(TestData.Read("SELECT Id FROM PTCBill WHERE BillNo = @No", "@No", billNo));

            string output = PreviewOutput(() => IXLEDEX.Report.UI.TerminalPrintManager.Preview(IXLEDEX.Report.UI.ReportType.PTCBill, id));

            Assert.Contains(billNo, output);
            // "88.4" matches whether the amount prints as 88.4 or 88.40.
            Assert.Contains("88.4", output);
        }

        [Fact]
        public void SettlementSummaryShowsASettledDay()
        {
            // A day of its own, settled, with a cash bill of its own.
            DateTime day = new DateTime(2001, 1, 1).AddDays(new Random().Next(3000));
            // A cash mode of payment in the base currency is added only when v_MOP has none.
            TestData.Execute("INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId) SELECT 'Cash', 'CSH', 'CSH', Id FROM Currency WHERE IsBase"
                + " AND NOT EXISTS (SELECT 1 FROM v_MOP WHERE Type = 'CSH' AND IsBaseCurrency)");
            // The fixed POSBillId -505 lets the finally block find this payment row again by that
            // value; the lowest cash MOPId is used.
            TestData.Execute("INSERT INTO POSBillMOP (POSBillId, PaymentSource, BillDate, MOPId, BaseAmt) SELECT -505, 'POSBill', @Day::timestamp, min(MOPId), 731.25 FROM v_MOP WHERE Type = 'CSH' AND IsBaseCurrency",
                "@Day", day.ToString("yyyy-MM-dd"));
            TestData.Execute("INSERT INTO POSStlm (StlmFor, Status) VALUES (@Day::date, 'S')", "@Day", day.ToString("yyyy-MM-dd"));
            try
            {
                ViewPart view = Views.Show("SettlementReportView");
                // Single asserts that this view has one date box.
                C1.Win.C1Input.C1DateEdit date = Views.All(view).OfType<C1.Win.C1Input.C1DateEdit>().Single();
                date.Value = day;
                date.DataBindings["Value"].WriteValue();

                Views.Press(view, "&OK");

                Assert.Contains("731.25", ReportOutput());
            }
            finally
            {
                // The old day's bill and settlement would count in the other tests' settlement checks.
                TestData.Execute("DELETE FROM POSBillMOP WHERE POSBillId = -505; DELETE FROM POSStlm WHERE StlmFor = @Day::date", "@Day", day.ToString("yyyy-MM-dd"));
            }
        }

        [Fact]
        public void TaxSummaryShowsTheTaxOfASavedBill()
        {
            // A day of its own, so that no other bill counts in its figures.
            DateTime day = new DateTime(2001, 1, 1).AddDays(new Random().Next(3000));
            string billNo = TestData.UniqueName("B");
            TestData.Execute("INSERT INTO POSBill (BillNo, BillDate, TerminalId, NetAmt, NetPayable, CreatedById) VALUES (@No, @Day::timestamp, 1, 1280.5, 1280.5, 1)",
                "@No", billNo, "@Day", day.ToString("yyyy-MM-dd"));
            TestData.Execute("INSERT INTO POSBillItem (POSBillId, SerialNo, ItemId, Qty, NetAmt, TaxDescription, TaxPercent, TaxAmt, TaxableAmt)"
                + " SELECT Id, 1, 'POSITEM01', 2, 1280.5, 'VAT 5%', 5, 60.98, 1219.52 FROM POSBill WHERE BillNo = @No", "@No", billNo);
            // From and to are the same day with BasedOn "Daily", so only this bill's tax counts.
            NPOS.Types.Reporting.BackOffice.TaxSummary.TaxSummaryParam param = new NPOS.Types.Reporting.BackOffice.TaxSummary.TaxSummaryParam { BasedOn = "Daily", DateFrom = day, DateTo = day };

            // The report is previewed by name with its parameter object, and PreviewOutput reads
            // the modal viewer.
            string output = PreviewOutput(() => VeldeBex.CrystalReports13.Infrastructure.ReportManager.Preview("TaxSummaryReport", param, true));

            Assert.Contains("VAT 5%", output);
            Assert.Contains("1219.52", output);
            Assert.Contains("60.98", output);
        }

        [Fact]
        public void CustomerOutstandingStatementShowsTheCreditNotesOfItsCustomer()
        {
            // A customer of its own: a credit note before the day (the opening) and one on the day, partly adjusted.
            string customer = TestData.UniqueName("C");
            DateTime day = new DateTime(2001, 1, 1).AddDays(new Random().Next(3000));
            // The first note has 200 with 50 adjusted, three days before the day; the second has
            // 300 with 120 adjusted, on the day.
            TestData.Execute("INSERT INTO POSBillCN (CNNo, CNDate, CustomerId, Amount, CNRAdjAmount, TerminalId) VALUES"
                + " (@Customer || '-1', @Day::timestamp - interval '3 days', @Customer, 200, 50, 1), (@Customer || '-2', @Day::timestamp, @Customer, 300, 120, 1)",
                "@Customer", customer, "@Day", day.ToString("yyyy-MM-dd"));
            NPOS.Types.Reporting.BackOffice.CustomerOutStanding.CustomerOutStandingParam param
                = new NPOS.Types.Reporting.BackOffice.CustomerOutStanding.CustomerOutStandingParam { CustomerId = customer, DateFrom = day, DateTo = day };

            string output = PreviewOutput(() => VeldeBex.CrystalReports13.Infrastructure.ReportManager.Preview("CustomerOutstandingReport", param, true));

            // 150.0000 is the opening: 200 − 50 from the earlier note, printed with four decimals.
            Assert.Contains("150.0000", output);
            Assert.Contains(customer + "-2", output);
            // 180.0000 is the day's note's balance: 300 − 120.
            Assert.Contains("180.0000", output);
        }

        [Fact]
        public void TheReportManagerKeepsTheSettingsFile()
        {
            // Its start removes the setting ReportTrace and saves the settings; the connections stay.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(VeldeBex.CrystalReports.Infrastructure.ReportManager).TypeHandle);

            // The settings file must still hold the POSLiteSQL connection after that constructor
            // has saved it.
            Assert.Contains("POSLiteSQL", System.IO.File.ReadAllText(VeldeBex.AppContext.ConfigFilePath));
        }

        /// <summary>The text of the report that the preview shows in its modal viewer; the viewer is closed.</summary>
        private static string PreviewOutput(Action preview)
        {
            string output = null;
            EventHandler idle = null;
            // The handler returns until a visible viewer exists; then it unsubscribes itself
            // first, so it runs only once, and ReportOutput reads and closes the viewer, which
            // lets the modal preview return.
            idle = (s, e) =>
            {
                if (!Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "CrystalReportViewer" && f.Visible)) return;
                Application.Idle -= idle;
                output = ReportOutput();
            };
            // The handler must be attached before preview() runs, because preview() blocks until
            // the viewer closes.
            Application.Idle += idle;
            // The finally block detaches the handler even when the viewer never appears or
            // preview() throws; in that case output stays null.
            try { preview(); }
            finally { Application.Idle -= idle; }
            return output;
        }

        /// <summary>The text of the report the stand-in viewer shows last; the viewer is closed.</summary>
        private static string ReportOutput()
        {
            // Last takes the latest viewer in OpenForms and throws when none is open.
            Form viewer = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "CrystalReportViewer");
            // The texts of all the viewer's text boxes are joined with "\n", the separator the
            // tests split on.
            string text = string.Join("\n", Views.All(viewer).OfType<TextBox>().Select(t => t.Text));
            // Closing the viewer keeps the next test's lookup from finding this report.
            viewer.Close();
            return text;
        }
    }
}
