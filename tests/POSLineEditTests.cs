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
            Views.Show(popup, "AutoQtyPopupView", "Tests.POSLineEdit.AutoQtyPopupView");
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
            Views.Show(list, "DiscountList", "Tests.POSLineEdit.DiscountList");
            Views.Open(list, "DiscountName", "Item 10%", "btnSelect");

            Assert.Equal("Item 10%", line.IDiscountDesc);
            Assert.Equal(netPayable - line.ESP / 10, invoice.NetPayable);
        }

        /// <summary>A bill of the two seeded items, one each, in an open register session.</summary>
        private static IInvoice NewBill()
        {
            POSInvoiceTests.OpenSession();
            IInvoice invoice = POSInvoiceTests.NewBill();
            POSInvoiceTests.AddItem(invoice, "8901000000017", 1);
            POSInvoiceTests.AddItem(invoice, "8901000000024", 1);
            return invoice;
        }
    }
}
