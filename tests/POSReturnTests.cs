/*
 * Checks a return made against a saved bill. A one-line bill is saved through the invoice model,
 * and the invoice then moves on to a new bill. The return search presenter's UI is hosted in a
 * form and driven by setting the bill number and pressing its buttons by name. The grid's visible
 * cell texts are gathered between the search and the populate step. The test then reads the
 * invoice's single line for the returned item, its negative quantity and its reference to the
 * saved bill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presenter;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex.Windows.Forms;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// A return against a bill, as the till's return search does it: a saved bill is found by its
    /// number within the search's dates and its item taken back into the new bill as a return
    /// line that refers to the sold line.
    /// </summary>
    [Collection("Program database")]
    public class POSReturnTests : IDisposable
    {
        /// <summary>
        /// The barcode sold on the bill; the last assertion expects its returned line to carry item
        /// id POSITEM01.
        /// </summary>
        private const string Shirt = "8901000000017";

        public POSReturnTests()
        {
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void SavedBillIsFoundByItsNumberAndItsItemTakenBack()
        {
            POSInvoiceTests.OpenSession();
            IInvoice invoice = POSInvoiceTests.NewBill();
            POSInvoiceTests.AddItem(invoice, Shirt, 2);
            POSInvoiceTests.Cash(invoice).Tender = invoice.NetPayable;
            invoice.Save();
            // Kept before New, so the search can still use the number after the invoice has moved
            // on to a new bill.
            string billNo = invoice.BillNo;
            invoice.New();

            SearchReturnBillPresenter search = new SearchReturnBillPresenter();
            // The presenter's UI is put in a form so its text box, buttons and grid can be reached
            // by name.
            Form window = WindowsHelper.LoadControlInForm(search.UI, "Search Bills", true);
            window.Show();
            Views.Find<Control>(window, "txtBillNo").Text = billNo;
            List<Form> shown = new List<Form>();
            // Any dialog the search raises is closed and kept in shown, which the assertions
            // require to stay empty.
            Dialogs.CloseWhile(() => Views.Press(window, "btnSearch"), shown);
            // Flattens every row's visible cells into text, so the bill number and barcode are
            // found whatever the column order.
            string[] listed = Views.Find<DataGridView>(window).Rows.Cast<DataGridViewRow>()
                .SelectMany(r => r.Cells.Cast<DataGridViewCell>().Where(c => c.Visible).Select(c => Convert.ToString(c.Value))).ToArray();
            Dialogs.CloseWhile(() => Views.Press(window, "btnPopulate"), shown);
            window.Close();

            Assert.Empty(shown.Select(Dialogs.MessageText));
            Assert.Contains(billNo, listed);
            Assert.Contains(Shirt, listed);
            POSBillItemCollection.POSBillItem line = invoice.POSBillItems.Cast<POSBillItemCollection.POSBillItem>().Single();
            // Two units were sold, but the line comes back with quantity -1: the take-back returns
            // one unit, tied to the sold bill's number.
            Assert.Equal(new object[] { "POSITEM01", -1m, billNo },
                new object[] { line["ItemId"].ToString(), Convert.ToDecimal(line["Qty"]), line["RefBillNo"].ToString() });
        }
    }
}
