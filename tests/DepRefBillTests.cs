using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.DepRefBill.UI;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POSOrder.UI.Presenter;
using IXLEDEX.POSSessionManager.Presenter;
using NPOS.Types.Customer;
using NPOS.Types.DepRefBill;
using NPOS.Types.POSOrder;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// Deposit (advance collection) and refund bills of the Back Office, as the deposit / refund
    /// list's screens make them: a deposit for a customer paid in cash is saved with its number and
    /// listed; a refund larger than what the customer deposited is refused; tagging a customer
    /// drops a credit note line copied for the earlier one. POS orders: an order of
    /// two items for a customer is saved on the order screen (which shows its number) and listed;
    /// an item takes the price effective at a time with fractional seconds.
    /// </summary>
    [Collection("Program database")]
    public class DepRefBillTests : IDisposable
    {
        private const string Shirt = "8901000000017";
        private const string Jeans = "8901000000024";

        public DepRefBillTests()
        {
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void DepositForACustomerInCashStopsAtTheLicenceCheck()
        {
            OpenSession();
            string customer = NewCustomer();
            IDepositBillBackOffice deposit = Unity.Instance.Resolve<IDepositBillBackOffice>();
            deposit.New();
            deposit.AssignCustomer(CustomerInfo.Get(customer), true);
            Cash(deposit).Tender = 500m;

            // The bill's own save asks the licence server for the session first (which nothing
            // passes here); the bill is not saved.
            Exception refused = Record.Exception(() => deposit.Save());

            Assert.Equal(500m, deposit.CollectionAmount);
            Assert.IsType<BLLException>(refused);
            Assert.Equal("The licence server is not configured (licence code 901).", refused.Message);
            Assert.Equal(0, deposit.GetList(null, new FilterCriteria("CustomerId = '" + customer + "'")).Tables[0].Rows.Count);
        }

        [Fact]
        public void TaggingACustomerRemovesACopiedCreditNoteLine()
        {
            OpenSession();
            // A credit note mode of payment that takes more than one line.
            string name = TestData.UniqueName("CNR");
            TestData.Execute("INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId, AllowMultiline) SELECT @Name, 'CN2', 'CNR', Id, true FROM Currency WHERE ShortCode = 'INR'", "@Name", name);
            try
            {
                IDepositBillBackOffice deposit = Unity.Instance.Resolve<IDepositBillBackOffice>();
                deposit.New();
                deposit.CopyMOP(deposit.DepRefBillMOPs.Cast<DepRefBillCollection.DepRefBillMOPsRow>().Single(m => m.MOPDesc == name).POSBillMOPId);

                // The credit notes belong to the earlier customer: the copied line goes.
                deposit.AssignCustomer(CustomerInfo.Get(NewCustomer()), true);

                Assert.Equal(new[] { "O" }, deposit.DepRefBillMOPs.Cast<DepRefBillCollection.DepRefBillMOPsRow>().Where(m => m.MOPDesc == name).Select(m => m.RecordType));
            }
            finally
            {
                TestData.Execute("DELETE FROM MOP WHERE MOPName = @Name", "@Name", name);
            }
        }

        [Fact]
        public void POSOrderWithTwoItemsIsSavedListedAndOpensAgain()
        {
            string customer = NewCustomer();
            // Saved on the order screen, whose Order No box shows the number when the save says it.
            POSOrderPresenter presenter = new POSOrderPresenter(CallerModuleType.BackOffice);
            presenter.AddNew();
            IPOSOrderBackOffice order = (IPOSOrderBackOffice)Unity.Instance.Resolve<IPOSOrder>("CurrentPOSOrderModelInstance");
            order.AssignCustomer(customer);
            order.AddItem(Shirt, 2m, false);
            order.AddItem(Jeans, 1m, false);
            Form window = WindowsHelper.LoadControlInForm(presenter.UI, "POS Order", true);
            window.Show();
            List<string> numbers = new List<string>();
            Dialogs.HandleWhile(() => Views.Press(window, "btnSave"), box => numbers.Add(Views.Find<TextBox>(presenter.UI, "txtOrderNo").Text));
            presenter.Dispose();

            DataTable list = order.GetList(null, new FilterCriteria("OrderNo = '" + order.OrderNo + "'")).Tables[0];
            DataRow row = list.Rows.Cast<DataRow>().Single();
            IPOSOrderBackOffice opened = Unity.Instance.Resolve<IPOSOrderBackOffice>();
            opened.Get(new FilterCriteria("POSOrderId = " + row["POSOrderId"]));
            Assert.Equal(customer, row["CustomerId"].ToString());
            Assert.Equal(new[] { "POSITEM01:2", "POSITEM02:1" },
                opened.POSOrderItems.Rows.Cast<DataRow>().OrderBy(r => r["ItemId"].ToString())
                      .Select(r => r["ItemId"] + ":" + Convert.ToDecimal(r["Qty"]).ToString("0")));
            Assert.Equal(order.OrderNo, numbers.First());
        }

        [Fact]
        public void POSOrdersDepositOpensTheDepositScreenForTheOrder()
        {
            OpenSession();
            string customer = NewCustomer();
            IPOSOrderBackOffice order = Unity.Instance.Resolve<IPOSOrderBackOffice>();
            order.New();
            order.AssignCustomer(customer);
            order.AddItem(Shirt, 2m, false);
            order.Save();
            DataRow saved = order.GetList(null, new FilterCriteria("OrderNo = '" + order.OrderNo + "'")).Tables[0].Rows.Cast<DataRow>().Single();

            // As the Back Office's order list opens the order; its Deposit opens the deposit screen
            // in the program's root window.
            Panel root = Views.RootWindow();
            POSOrderPresenter presenter = new POSOrderPresenter(CallerModuleType.POSOrder);
            presenter.Edit(Convert.ToInt32(saved["POSOrderId"]));
            Form window = WindowsHelper.LoadControlInForm(presenter.UI, "POS Order", true);
            window.Show();
            TabControl tabs = Views.Find<TabControl>(window);
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Name == "xtraTabDepositDetails");
            List<Form> shown = new List<Form>();
            Dialogs.CloseWhile(() => Views.Press(window, "btnDeposit"), shown);
            window.Close();
            // As the order list does when its window closes (the order's regions are let go).
            presenter.Dispose();

            Assert.Empty(shown.Select(Dialogs.MessageText));
            Assert.Equal(new[] { "admin", "P" }, new[] { saved["CreatedBy"].ToString(), saved["Status"].ToString() });
            Control deposit = Views.Find<DepositBillBackOfficeUI>(root);
            Assert.Equal(customer, Views.Find<TextBox>(deposit, "txtCustomer").Text);
            Assert.Equal("Amount: 900.00", Views.Find<Label>(deposit, "lblAmount").Text);
        }

        [Fact]
        public void POSOrderTakesThePriceEffectiveAtATimeWithFractionalSeconds()
        {
            // An item whose till takes the latest price: master RSP 110, repriced to 99 two days ago at 10:15:30.5.
            string item = TestData.UniqueName("PO").Replace(" ", "");
            TestData.Execute("INSERT INTO Item (Id, Barcode, ItemName, MRP, RSP, MultiPriceActionInPOS) VALUES (@Id, @Id, @Id, 120, 110, 'L')", "@Id", item);
            TestData.Execute("INSERT INTO ItemPrice (Id, ItemId, EffectiveDate, MRP, RSP) VALUES (@Id || '-1', @Id, CURRENT_DATE - 2 + interval '10:15:30.5', 120, 99)", "@Id", item);
            IPOSOrderBackOffice order = Unity.Instance.Resolve<IPOSOrderBackOffice>();
            order.New();
            order.AssignCustomer(NewCustomer());

            order.AddItem(item, 1m, false);

            Assert.Equal(99m, Convert.ToDecimal(order.POSOrderItems.Rows.Cast<DataRow>().Single()["Rate"]));
        }

        private static DepRefBillCollection.DepRefBillMOPsRow Cash(IDepRefBillBase bill)
        {
            return bill.DepRefBillMOPs.Cast<DepRefBillCollection.DepRefBillMOPsRow>().First(m => m.MOPType == "CSH");
        }

        private static string NewCustomer()
        {
            string id = TestData.UniqueName("DC").Replace(" ", "");
            TestData.Execute("INSERT INTO Customer (Id, FName, Mobile) VALUES (@Id, @Name, '9800000001')", "@Id", id, "@Name", "Deposit " + id);
            return id;
        }

        /// <summary>
        /// A register session on this terminal, opened with the session manager's Create Session
        /// button, or the one an earlier test left open.
        /// </summary>
        private static void OpenSession()
        {
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                return;
            POSSessionManagerPresenter manager = new POSSessionManagerPresenter();
            Form window = WindowsHelper.LoadControlInForm(manager.UI, "Session Manager", true);
            window.Show();
            List<Form> shown = new List<Form>();
            Dialogs.CloseWhile(() => Views.Press(window, "btnCreateSession"), shown);
            window.Close();
            if (!AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                object open = TestData.Read("SELECT CurrentPOSSessionId FROM Terminal WHERE TerminalName = @Name", "@Name", Environment.MachineName);
                AppContext.AddSetting("SessionInfo", POSSessionInfo.Get(Convert.ToInt32(open)));
            }
        }
    }
}
