using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using NPOS.Types.Analytics;
using NPOS.Types.Report.BackOffice;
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
            TestData.LogInAsAdmin();
            // The reports show their amounts in the store's base currency, as the head office sends it.
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode, IsBase) SELECT 'Rupee', 'INR', true WHERE NOT EXISTS (SELECT 1 FROM Currency WHERE IsBase)");
        }

        [Fact]
        public void DrawerSummaryShowsThePayInOfItsSession()
        {
            string docNo = TestData.UniqueName("PI");
            TestData.Execute("INSERT INTO POSSession (TerminalId, Status, OpenOn, OpenById, ClosedOn, ClosedById)"
                + " SELECT min(Id), 'C', now(), 1, now(), 1 FROM Terminal");
            int session = Convert.ToInt32(TestData.Read("SELECT max(Id) FROM POSSession"));
            TestData.Execute("INSERT INTO BelroZaInOut (DocNo, DocDate, POSSessionId, Type, Remarks, Amount, CreatedById, CreatedOn)"
                + " VALUES (@DocNo, now(), @Session, 'I', 'Float', 345.25, 1, now())", "@DocNo", docNo, "@Session", session);
            ViewPart view = Views.Show("DrawerSummaryReportView");
            Control box = Views.Find<Control>(view, "txtSession");
            box.Text = session.ToString();
            box.DataBindings["Text"].WriteValue();

            Views.Press(view, "btnOK");

            string output = ReportOutput();
            Assert.Contains(docNo, output);
            Assert.Contains("345.25", output);
        }

        [Fact]
        public void GoodsReceiveAdviceRegisterListsAnAdviceInTransit()
        {
            string adviceNo = TestData.UniqueName("ADV");
            TestData.Execute("INSERT INTO GRCAdviceDoc (GRCAdviceDocId, DocNo, DocDate, StoreReplnSourceId, StoreReplnSourceName, NetAmt, Status)"
                + " VALUES (@Id, @Id, DATE '2026-11-20', '7', 'Warehouse', 480, 'N')", "@Id", adviceNo);
            TestData.Execute("INSERT INTO GRCAdviceItem (GRCAdviceItemId, GRCAdviceDocId, ItemId, ItemName, SendQty, AdviceRate, AdviceAmt)"
                + " VALUES (@Id || '-1', @Id, 'I1', 'Shirt', 4, 120, 480)", "@Id", adviceNo);
            IBackOfficeReportModel reports = VeldeBex.Unity.Instance.Resolve<IBackOfficeReportModel>();

            GoodReceiveAdviceReportData data = reports.GetGoodReceiveAdviceReportData(
                new DateTime(2026, 11, 19), new DateTime(2026, 11, 21), "GIT", 7, true);

            DataRow advice = data.dtGoodsReceiveAdviceRegister.Rows.Cast<DataRow>().Single(r => (string)r["GRCAdviceNo"] == adviceNo);
            Assert.Equal(new object[] { "Shirt", 4m, 480m }, new[] { advice["ItemName"], advice["SendQty"], advice["AdviceAmt"] });
        }

        [Fact]
        public void StockAnalysisLayoutRunsOverTheStockLedger()
        {
            string docNo = TestData.UniqueName("GRC");
            TestData.Execute("INSERT INTO Stock (StockType, EntryDocNo, EntryDocDate, StockPointId, ItemId, Qty, Amount)"
                + " VALUES ('GRC', @DocNo, DATE '2026-10-05', 1, 'I1', 12, 600)", "@DocNo", docNo);
            IAnalysisReportDataAccess analytics = VeldeBex.Unity.Instance.Resolve<IAnalysisReportDataAccess>();

            DataSet data = analytics.GetReportData("Stock", "StockAnalysis", new DateTime(2026, 10, 1), new DateTime(2026, 10, 31));

            DataRow row = data.Tables[0].Rows.Cast<DataRow>().Single(r => (string)r["DocNo"] == docNo);
            Assert.Equal(12m, row["Qty"]);
        }

        /// <summary>The text of the report the stand-in viewer shows last; the viewer is closed.</summary>
        private static string ReportOutput()
        {
            Form viewer = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "CrystalReportViewer");
            string text = string.Join("\n", Views.All(viewer).OfType<TextBox>().Select(t => t.Text));
            viewer.Close();
            return text;
        }
    }
}
