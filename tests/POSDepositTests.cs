/*
 * Tests of deposits taken at the till. The first test runs under AlwaysDeny, as the program does.
 * It opens a session and the POS view, gives the invoice a new customer, opens the deposit screen,
 * enters a cash tender and presses save, recording each form shown. The second test saves a POS
 * order and opens a deposit screen for it. It checks that the order is locked while the screen is
 * open and unlocked after Cancel. Dispose removes the SessionInfo setting after each test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.DepRefBill.UI;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.Customer;
using NPOS.Types.POSOrder;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The till's deposit (F5 Tasks > Take Deposit on the invoice screen): allowed for the admin
    /// under the program's rule that what no rule allows is denied, it opens the deposit screen for
    /// the bill's customer, whose save stops at the licence check.
    /// </summary>
    [Collection("Program database")]
    public class POSDepositTests : IDisposable
    {
        public POSDepositTests()
        {
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            // This clears the session that OpenSession sets up, so it does not carry over into
            // later tests.
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void TillsTakeDepositOpensTheDepositScreenWhoseSaveStopsAtTheLicenceCheck()
        {
            DefaultObjectAuthorizationMode mode = AppContext.DefaultObjectAuthorizationMode;
            // The old mode is kept and restored in finally, because AppContext is shared across
            // the collection.
            AppContext.DefaultObjectAuthorizationMode = DefaultObjectAuthorizationMode.AlwaysDeny;
            POSInvoiceTests.OpenSession();
            ViewPart screen = Views.Show("POS");
            try
            {
                InvoicePresentation presentation = Unity.Instance.Resolve<InvoicePresentation>();
                // Any message boxes that New raises are closed so the test can go on.
                Dialogs.CloseWhile(() => presentation.New());
                string customer = TestData.UniqueName("TD").Replace(" ", "");
                TestData.Execute("INSERT INTO Customer (Id, FName, Mobile) VALUES (@Id, @Name, '9800000003')", "@Id", customer, "@Name", "Till " + customer);
                Unity.Instance.Resolve<IInvoice>().AssignCustomer(CustomerInfo.Get(customer), true);
                Panel root = Views.RootWindow();

                // The permission is read before the deposit screen is opened.
                bool allowed = presentation.DepositBillCreationAllowed;
                List<Form> shown = new List<Form>();
                // The shown list gathers the forms that are shown, here and again during the save.
                Dialogs.CloseWhile(() => presentation.ShowDeposiBillUI(), shown);
                Control deposit = Views.Find<DepositBillPOSUI>(root);
                // The cash tender as the grid commits it to its row.
                DataTable tenders = (DataTable)Views.Find<DataGridView>(deposit).DataSource;
                tenders.Rows.Cast<DataRow>().First(r => r["MOPType"].ToString() == "CSH")["Tender"] = 300m;
                Dialogs.CloseWhile(() => Views.Press(deposit, "btnSave"), shown);

                Assert.True(allowed);
                Assert.Equal(customer, Views.Find<TextBox>(deposit, "txtCustomer").Text);
                Assert.Equal("Amount: 300.00", Views.Find<Label>(deposit, "lblAmount").Text);
                // Exactly one message must have come up across opening and saving: the licence
                // message.
                Assert.Equal(new[] { "The licence server is not configured (licence code 901)." }, shown.Select(Dialogs.MessageText));
            }
            finally
            {
                AppContext.DefaultObjectAuthorizationMode = mode;
                // The POS view is taken out of its host region so later tests do not start with it
                // open.
                screen.HostRegion.RemoveView(screen.RegisteredName, true);
            }
        }

        [Fact]
        public void CancelledDepositReleasesItsPOSOrder()
        {
            POSInvoiceTests.OpenSession();
            string customer = TestData.UniqueName("TO").Replace(" ", "");
            TestData.Execute("INSERT INTO Customer (Id, FName, Mobile) VALUES (@Id, @Name, '9800000004')", "@Id", customer, "@Name", "Order " + customer);
            IPOSOrder order = Unity.Instance.Resolve<IPOSOrderPOS>();
            order.New();
            order.AssignCustomer(customer);
            order.AddItem("8901000000017", 1m, false);
            order.Save();
            // The deposit screen is opened on the saved order in the root window region.
            ViewPart deposit = Views.Show(new DepositBillPOSUI(new UserAction(UserActions.AddNew, null), POSOrderInfo.Get(order.OrderId)), "DepositBillPOSUI", SystemRegions.RootUIWindow);
            string message;
            bool lockedWhileOpen = order.IsLocked(order.OrderId, out message);

            Views.Press(deposit, "btnCancel");

            Assert.True(lockedWhileOpen);
            // The lock's message is passed to the assert, so it is shown if the order is still
            // locked.
            Assert.False(order.IsLocked(order.OrderId, out message), message);
        }
    }
}
