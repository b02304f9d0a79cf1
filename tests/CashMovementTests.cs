using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POSSessionManager.Presenter;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Cash taken out of or put into the till from the Back Office: the payment drop list and the
    /// pay in / pay out list. With no register session open both refuse to add, with the program's
    /// message; with a session opened in the session manager, a pay in is saved and listed.
    /// </summary>
    [Collection("Program database")]
    public class CashMovementTests
    {
        private const string SessionClosed = "The session is closed. Open a session to continue billing.";

        public CashMovementTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void AddingWithoutAnOpenSessionIsRefused()
        {
            ViewPart drops = Views.Show("PayDropList");
            ViewPart payInOut = Views.Show("BelroZaInOutList");
            List<Form> shown = new List<Form>();

            Dialogs.CloseWhile(() => Views.Press(drops, "&Add"), shown);
            Dialogs.CloseWhile(() => Views.Press(payInOut, "btnPayIn"), shown);

            Assert.Equal(new[] { SessionClosed, SessionClosed }, shown.Select(Dialogs.MessageText));
        }

        [Fact]
        public void PayInIsSavedAndListedInTheOpenSession()
        {
            string remarks = TestData.UniqueName("Float");
            // The store's cash in its base currency, as the head office sends it.
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode, IsBase) SELECT 'Rupee', 'INR', true WHERE NOT EXISTS (SELECT 1 FROM Currency WHERE IsBase)");
            TestData.Execute("INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId) SELECT 'Cash', 'CSH', 'CSH', Id FROM Currency WHERE IsBase"
                + " AND NOT EXISTS (SELECT 1 FROM v_MOP WHERE Type = 'CSH' AND IsBaseCurrency)");
            OpenSession();
            try
            {
                ViewPart list = Views.Show("BelroZaInOutList");

                List<string> messages = PayInWhile(() => Views.Press(list, "btnPayIn"), remarks);

                Assert.StartsWith("Pay In Transaction No. '", messages.First());
                Assert.Contains(remarks, Views.GridTexts(list));
            }
            finally
            {
                // The other tests begin with no session, as a user who has not opened one.
                VeldeBex.AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
            }
        }

        [Fact]
        public void PaymentDropKeepsTheCountsOfEachCashMode()
        {
            // A second cash mode of payment beside the store's cash, each counted in its notes.
            string name = TestData.UniqueName("Cash");
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode, IsBase) SELECT 'Rupee', 'INR', true WHERE NOT EXISTS (SELECT 1 FROM Currency WHERE IsBase)");
            TestData.Execute("INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId) SELECT @Name, 'CS2', 'CSH', Id FROM Currency WHERE IsBase", "@Name", name);
            try
            {
                NPOS.Types.PaymentDrop.IPaymentDrop drop = VeldeBex.Unity.Instance.Resolve<NPOS.Types.PaymentDrop.IPaymentDropBackOffice>();
                drop.New();
                string[] mops = drop.BelroZaMOPCollection.BelroZaMOP.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["MOPId"])).Take(2).ToArray();
                Assert.Equal(2, mops.Length);

                foreach (string mop in mops)
                {
                    DataTable count = drop.BelroZaMOPCount.Clone();
                    count.Rows.Add(count.NewRow());
                    count.Rows[0]["MOPId"] = mop;
                    count.Rows[0]["Denomination"] = 100m;
                    count.Rows[0]["Quantity"] = 2m;
                    count.Rows[0]["Amount"] = 200m;
                    drop.UpdateMOPCount(mop, count);
                }

                Assert.Equal(mops, drop.BelroZaMOPCount.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["MOPId"])));
            }
            finally
            {
                TestData.Execute("DELETE FROM MOP WHERE MOPName = @Name", "@Name", name);
            }
        }

        /// <summary>
        /// Opens a register session with the session manager, built as the Back Office menu item
        /// builds it, by its Create Session button. A session an earlier run left open on this
        /// terminal is refused by it; that one is taken up as the program's start takes it up.
        /// </summary>
        private static void OpenSession()
        {
            POSSessionManagerPresenter manager = new POSSessionManagerPresenter();
            Form window = WindowsHelper.LoadControlInForm(manager.UI, "Session Manager", true);
            window.Show();
            List<Form> shown = new List<Form>();
            Dialogs.CloseWhile(() => Views.Press(window, "btnCreateSession"), shown);
            window.Close();
            if (shown.Select(Dialogs.MessageText).SequenceEqual(new[] { "A session is already open." }))
            {
                object open = TestData.Read("SELECT CurrentPOSSessionId FROM Terminal WHERE TerminalName = @Name", "@Name", Environment.MachineName);
                VeldeBex.AppContext.AddSetting("SessionInfo", POSSessionInfo.Get(Convert.ToInt32(open)));
            }
            else
                Assert.Equal(new[] { "A new session was opened." }, shown.Select(Dialogs.MessageText));
        }

        /// <summary>
        /// Runs the action; in the pay in window it opens, the amount and remarks are entered and
        /// OK pressed, the messages that follow are answered OK (their texts returned), and the
        /// window is closed.
        /// </summary>
        private static List<string> PayInWhile(Action action, string remarks)
        {
            List<Form> shown = new List<Form>();
            Dialogs.HandleWhile(action, window =>
            {
                Views.Find<Control>(window, "txtAmount").Text = "125.50";
                Views.Find<Control>(window, "txtRemarks").Text = remarks;
                Dialogs.CloseWhile(() => Views.Press(window, "btnOK"), shown);
            }, DialogResult.Cancel);
            return shown.Where(Dialogs.IsMessage).Select(Dialogs.MessageText).ToList();
        }
    }
}
