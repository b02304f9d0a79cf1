/*
 * Exercises day settlement against the program database. The constructor clears every settlement
 * and makes sure a base-currency cash mode and a card mode exist. It seeds today's bill payments
 * of 500 in cash and 300 by card under bill id -530, then closes every open session and records
 * their ids; Dispose undoes these steps. Tests drive the settlement list and screen through Views
 * and Dialogs, collect each message box's text in order, and check the POSStlm tables.
 * TodaysCashSale sums cash over all of today's bills, so the assertions still hold when other
 * tests add bills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using NPOS.Types.Report.BackOffice;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Day settlement: the settlement list's Add opens the settlement screen for the day with the
    /// day's cash book and its collections by mode of payment; the counted cash entered and saved
    /// settles the day (the screen asks, after saving, whether to settle). Without the counted cash
    /// the day is not settled, and a settled day is not added again. The settlement summary reads
    /// the settled day's figures.
    /// </summary>
    [Collection("Program database")]
    public class SettlementTests : IDisposable
    {
        /// <summary>
        /// Compared exactly with the first and third messages of the settling test.
        /// </summary>
        private const string AskToSettle = "The settlement was saved. Do you want to settle now?";
        /// <summary>
        /// Ids of the sessions that were open before the tests; Dispose reopens them.
        /// </summary>
        private readonly List<int> _openSessions = new List<int>();

        public SettlementTests()
        {
            TestData.LogInAsAdmin();
            // No day settled yet; the store's cash and a card, as the head office sends them, and
            // today's bills paid 500 in cash and 300 by card.
            ClearSettlements();
            // The base currency is added only if none exists, so an existing one is reused.
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode, IsBase) SELECT 'Rupee', 'INR', true WHERE NOT EXISTS (SELECT 1 FROM Currency WHERE IsBase)");
            // The cash mode is added only when v_MOP has no base-currency cash mode.
            TestData.Execute("INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId) SELECT 'Cash', 'CSH', 'CSH', Id FROM Currency WHERE IsBase"
                + " AND NOT EXISTS (SELECT 1 FROM v_MOP WHERE Type = 'CSH' AND IsBaseCurrency)");
            TestData.Execute("INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId) SELECT 'Card', 'STLCRD', 'CRC', Id FROM Currency WHERE IsBase"
                + " AND NOT EXISTS (SELECT 1 FROM MOP WHERE ShortCode = 'STLCRD')");
            // Rows from a run that never reached Dispose are removed first, so the 500 and 300 are
            // not counted twice.
            TestData.Execute("DELETE FROM POSBillMOP WHERE PaymentSource = 'POSBill' AND POSBillId = -530");
            // Paid with the lowest-id base-currency cash mode, matching the type and base-currency
            // filter of TodaysCashSale.
            TestData.Execute("INSERT INTO POSBillMOP (POSBillId, PaymentSource, BillDate, MOPId, BaseAmt) SELECT -530, 'POSBill', localtimestamp(0), Id, 500 FROM MOP WHERE Id = (SELECT min(MOPId) FROM v_MOP WHERE Type = 'CSH' AND IsBaseCurrency)");
            TestData.Execute("INSERT INTO POSBillMOP (POSBillId, PaymentSource, BillDate, MOPId, BaseAmt) SELECT -530, 'POSBill', localtimestamp(0), Id, 300 FROM MOP WHERE ShortCode = 'STLCRD'");
            // A session other tests left open would stop the settlement: closed while these run.
            DataTable open = Query("SELECT Id FROM POSSession WHERE Status = 'O'");
            // The ids are taken before the update below, which loses which sessions were open.
            _openSessions.AddRange(open.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
            TestData.Execute("UPDATE POSSession SET Status = 'C', ClosedOn = localtimestamp(0) WHERE Status = 'O'");
        }

        public void Dispose()
        {
            // The other tests' documents of today are refused on a settled day.
            ClearSettlements();
            // Removes the seeded payments so they do not count toward other tests' totals for
            // today.
            TestData.Execute("DELETE FROM POSBillMOP WHERE PaymentSource = 'POSBill' AND POSBillId = -530");
            // Only the sessions recorded in the constructor are reopened.
            foreach (int id in _openSessions)
                TestData.Execute("UPDATE POSSession SET Status = 'O', ClosedOn = NULL WHERE Id = @Id", "@Id", id);
        }

        [Fact]
        public void DayIsSettledWithItsCountedCash()
        {
            // Message texts in order: the question after the first save, then the missing-value
            // refusal, then the question after the second save.
            List<string> messages = new List<string>();
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("SettlementListView");
            // On an unsettled day, Add shows no message and opens the settlement screen in the
            // root.
            Dialogs.HandleWhile(() => Views.Press(list, "&Add"), box => messages.Add(Dialogs.MessageText(box)));
            Assert.Empty(messages);
            // Found by type name anywhere under the root, without a reference to the screen's
            // class.
            Control settlement = Views.All(root).First(c => c.GetType().Name == "SettlementUI");
            DataGridView collections = Views.All(settlement).OfType<DataGridView>().First(g => g.Columns.Contains("MOPName"));
            // The cash book table is kept now and read after both saves.
            DataTable cashBook = (DataTable)((BindingSource)Views.All(settlement).OfType<DataGridView>().First(g => g.Columns.Contains("Receipt")).DataSource).DataSource;

            // Without the counted cash, saving and settling is refused.
            Dialogs.HandleWhile(() => Views.Press(settlement, "&Save"), box => messages.Add(Dialogs.MessageText(box)), DialogResult.Yes);
            // ClearSettlements left no other POSStlm row, so this unfiltered read is the day's
            // row; 'O' means the Yes answer did not settle it.
            Assert.Equal("O", Convert.ToString(TestData.Read("SELECT Status FROM POSStlm")));
            // With it, the day is settled.
            DataGridView othValues = Views.All(settlement).OfType<DataGridView>().First(g => g.Columns.Contains("OthParamName"));
            ((DataTable)((BindingSource)othValues.DataSource).DataSource).Rows[0]["Value"] = "500";
            // The first other-parameter row now holds the counted cash, and the second save
            // answers Yes again.
            Dialogs.HandleWhile(() => Views.Press(settlement, "&Save"), box => messages.Add(Dialogs.MessageText(box)), DialogResult.Yes);

            // The cash book's Sale receipt must equal the sum of today's cash bills, not a fixed
            // 500.
            Assert.Contains(cashBook.Rows.Cast<DataRow>(), r => Convert.ToString(r["Receipt"]) == "Sale" && Convert.ToDecimal(r["ReceivedAmount"]) == TodaysCashSale());
            Assert.Contains(((DataTable)((BindingSource)collections.DataSource).DataSource).Rows.Cast<DataRow>(), r => Convert.ToString(r["MOPName"]) == "Card" && Convert.ToDecimal(r["Amount"]) == 300m);
            Assert.Equal(AskToSettle, messages[0]);
            Assert.StartsWith("Value is required for following other parameter(s).", messages[1]);
            Assert.Equal(AskToSettle, messages[2]);
            // 'S' is the settled status of today's row.
            Assert.Equal("S", Convert.ToString(TestData.Read("SELECT Status FROM POSStlm WHERE CAST(StlmFor AS date) = CAST(localtimestamp AS date)")));
            // The counted cash is stored as the other parameter's value.
            Assert.Equal("500", Convert.ToString(TestData.Read("SELECT OTHValue FROM POSStlmOth")));

            // The settled day is not added again.
            messages.Clear();
            Dialogs.HandleWhile(() => Views.Press(list, "&Add"), box => messages.Add(Dialogs.MessageText(box)));
            // Add on a settled day is refused; only the first message is compared with the
            // resource text.
            Assert.Equal(new[] { VeldeBex.AppContext.ResourceManager.GetString("Settlement_FutureDateNotAllowed") }, messages.Take(1));
        }

        [Fact]
        public void DayIsSettledOnceItsOpenJournalIsClosed()
        {
            // The policy stops the settlement while a document of the day is open.
            TestData.Execute("UPDATE MDMasterPolicy SET Value = 'Stop' WHERE PolicySettingCode = 'SettleWithOpenDocumentsMode'");
            // Reload makes the policy reader pick up the 'Stop' value just written.
            VeldeBex.Security.Business.PolicySettingReader.Reload();
            // An audit journal dated today and still open ('O') is the document that blocks
            // settling.
            TestData.Execute("INSERT INTO AuditJournal (AuditJournalName, BookStockDate, AuditStartDate, AuditEndDate, Status) VALUES ('STLM-OPEN', CAST(localtimestamp AS date), CAST(localtimestamp AS date), CAST(localtimestamp AS date), 'O')");
            try
            {
                List<string> messages = new List<string>();
                Panel root = Views.RootWindow();
                Dialogs.HandleWhile(() => Views.Press(Views.Show("SettlementListView"), "&Add"), box => messages.Add(Dialogs.MessageText(box)));
                Control settlement = Views.All(root).First(c => c.GetType().Name == "SettlementUI");
                DataGridView othValues = Views.All(settlement).OfType<DataGridView>().First(g => g.Columns.Contains("OthParamName"));
                ((DataTable)((BindingSource)othValues.DataSource).DataSource).Rows[0]["Value"] = "500";
                Dialogs.HandleWhile(() => Views.Press(settlement, "&Save"), box => messages.Add(Dialogs.MessageText(box)), DialogResult.Yes);
                // The refusal names the open journal.
                Assert.Contains(messages, m => m.Contains("STLM-OPEN"));
                Assert.Equal("O", Convert.ToString(TestData.Read("SELECT Status FROM POSStlm")));

                // The journal closed, the same screen settles the day.
                TestData.Execute("UPDATE AuditJournal SET Status = 'C' WHERE AuditJournalName = 'STLM-OPEN'");
                // The same screen is saved again once the journal's status is 'C'.
                Dialogs.HandleWhile(() => Views.Press(settlement, "&Save"), box => messages.Add(Dialogs.MessageText(box)), DialogResult.Yes);

                Assert.Equal("S", Convert.ToString(TestData.Read("SELECT Status FROM POSStlm")));
            }
            finally
            {
                // Runs even when an assertion fails, so later tests are not blocked by the journal
                // or the policy.
                TestData.Execute("DELETE FROM AuditJournal WHERE AuditJournalName = 'STLM-OPEN'");
                TestData.Execute("UPDATE MDMasterPolicy SET Value = 'Ignore' WHERE PolicySettingCode = 'SettleWithOpenDocumentsMode'");
                VeldeBex.Security.Business.PolicySettingReader.Reload();
            }
        }

        [Fact]
        public void SettlementSummaryHasTheDaysFigures()
        {
            // A settled row for today is inserted directly, so the report reads it without the
            // screen.
            TestData.Execute("INSERT INTO POSStlm (StlmFor, Status) VALUES (CAST(localtimestamp AS date), 'S')");

            // The report is read for the program's current date.
            DataSet summary = VeldeBex.Unity.Instance.Resolve<IBackOfficeReportModel>().GetSettlementSummaryReportdata(VeldeBex.AppContext.CurrentDate);

            Assert.Equal("S", Convert.ToString(summary.Tables["v_POSStlm"].Rows[0]["Status"]));
            Assert.Contains(summary.Tables["CashBook"].Rows.Cast<DataRow>(), r => Convert.ToString(r["Receipt"]) == "Sale" && Convert.ToDecimal(r["ReceivedAmount"]) == TodaysCashSale());
            Assert.Contains(summary.Tables["OtherThanCashCollection"].Rows.Cast<DataRow>(), r => Convert.ToString(r["MOPName"]) == "Card" && Convert.ToDecimal(r["Amount"]) == 300m);
        }

        /// <summary>Today's cash taken on bills, these tests' 500 with any other test's.</summary>
        private static decimal TodaysCashSale()
        {
            // Joins v_MOP for the type and base-currency flag; bills from other tests dated today
            // are included, so the expected value follows the data.
            return Convert.ToDecimal(TestData.Read("SELECT sum(m.BaseAmt) FROM POSBillMOP m JOIN v_MOP o ON o.MOPId = m.MOPId"
                + " WHERE m.PaymentSource = 'POSBill' AND o.Type = 'CSH' AND o.IsBaseCurrency AND CAST(m.BillDate AS date) = CAST(localtimestamp AS date)"));
        }

        private static void ClearSettlements()
        {
            // The detail tables are emptied before POSStlm itself.
            TestData.Execute("DELETE FROM POSStlmOth; DELETE FROM POSStlmSession; DELETE FROM POSStlmDetail; DELETE FROM POSStlm");
        }

        private static DataTable Query(string sql)
        {
            // A database from the Enterprise Library factory under the POSLiteSQL connection name;
            // the first table of the result is returned.
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase("POSLiteSQL");
            return db.ExecuteDataSet(db.GetSqlStringCommand(sql)).Tables[0];
        }
    }
}
