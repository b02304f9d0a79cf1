using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POSSessionManager.Presenter;
using NPOS.Types.ItemMaster;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The invoice screen's line edits (104): a bill line's quantity changed in the quantity popup,
    /// and an item discount chosen from the discount list, each view resolved with the overrides
    /// the invoice presentation passes and driven as the cashier does.
    /// </summary>
    [Collection("Program database")]
    public class POSLineEditTests : IDisposable
    {
        public POSLineEditTests()
        {
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void QuantityPopupChangesTheBillLine()
        {
            IInvoice invoice = NewBill();
            POSBillItemCollection.POSBillItem line = invoice.POSBillItems.Cast<POSBillItemCollection.POSBillItem>().First();
            decimal netPayable = invoice.NetPayable;

            // InvoicePresentation.ShowItemQuantityEdit: the selected line's item, price and quantity, in edit mode.
            ViewPart popup = Unity.Instance.Resolve<AutoQtyPopUpUI>(new ParameterOverride("itemInfo", ItemInfo.Get(line.BarCode)),
                new ParameterOverride("RSP", line.ESP), new ParameterOverride("qtyToShow", line.Qty),
                new ParameterOverride("itemSerial", line.SerialNo), new ParameterOverride("action", new UserAction(UserActions.Edit, null)));
            Show(popup, "AutoQtyPopupView");
            Views.Find<TextBox>(popup, "txtQty").Text = "3";
            int messages = Dialogs.CloseWhile(() => Views.Press(popup, "btnOK"));

            Assert.Equal(0, messages);
            Assert.Equal(3m, line.Qty);
            Assert.Equal(netPayable + 2 * line.ESP, invoice.NetPayable);
        }

        [Fact]
        public void ItemDiscountFromTheListAppliesToTheLine()
        {
            IInvoice invoice = NewBill();
            POSBillItemCollection.POSBillItem line = invoice.POSBillItems.Cast<POSBillItemCollection.POSBillItem>().First();
            decimal netPayable = invoice.NetPayable;

            // InvoicePresentation.ShowItemDiscount on a line with no discount: the item discount list.
            ViewPart list = Unity.Instance.Resolve<DiscountList>(new ParameterOverride("applyAt", "I"), new ParameterOverride("itemSerial", line.SerialNo));
            Show(list, "DiscountList");
            Views.Open(list, "DiscountName", "Item 10%", "btnSelect");

            Assert.Equal("Item 10%", line.IDiscountDesc);
            Assert.Equal(netPayable - line.ESP / 10, invoice.NetPayable);
        }

        /// <summary>A bill of the two seeded items, one each, in an open register session.</summary>
        private static IInvoice NewBill()
        {
            OpenSession();
            IInvoice invoice = Unity.Instance.Resolve<IInvoice>();
            invoice.New();
            foreach (string barcode in new[] { "8901000000017", "8901000000024" })
            {
                ItemInfo item = ItemInfo.Get(barcode, true);
                decimal? mrp, rsp;
                invoice.GetApplicablePrices(item, out rsp, out mrp);
                string vfd;
                invoice.AddItem(item, mrp, rsp, rsp, 1, out vfd, null, false);
            }
            return invoice;
        }

        private static void Show(ViewPart view, string name)
        {
            string regionName = "Tests.POSLineEdit." + name;
            Form window = new Form();
            Panel page = new Panel { Dock = DockStyle.Fill };
            window.Controls.Add(page);
            window.Show();
            if (RegionManager.Instance.ContainsRegion(regionName))
                RegionManager.Instance.UnregisterRegion(regionName);
            RegionManager.Instance.RegisterRegion(regionName, page);
            RegionManager.Instance.GetRegion(regionName).AddView(view, name);
            RegionManager.Instance.GetRegion(regionName).ShowView(name);
            Application.DoEvents();
        }

        /// <summary>A register session on this terminal, as the session manager's Create Session opens it.</summary>
        private static void OpenSession()
        {
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                return;
            POSSessionManagerPresenter manager = new POSSessionManagerPresenter();
            Form window = WindowsHelper.LoadControlInForm(manager.UI, "Session Manager", true);
            window.Show();
            Dialogs.CloseWhile(() => Views.Press(window, "btnCreateSession"), new List<Form>());
            window.Close();
            if (!AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                object open = TestData.Read("SELECT CurrentPOSSessionId FROM Terminal WHERE TerminalName = @Name", "@Name", Environment.MachineName);
                AppContext.AddSetting("SessionInfo", POSSessionInfo.Get(Convert.ToInt32(open)));
            }
        }
    }
}
