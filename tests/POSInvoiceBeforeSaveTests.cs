/*
 * Attaches a BeforeSave handler that always throws, then checks two things: Save lets the
 * BeforeSaveException out, and the POSBill row count is unchanged. The session, bill, item and
 * cash line come from the POSInvoiceTests helpers.
 */
using System;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The payment screen checks a bill in the invoice's BeforeSave event (PAN, redemption) and
    /// throws BeforeSaveException to stop it: such a bill is not stored.
    /// </summary>
    [Collection("Program database")]
    public class POSInvoiceBeforeSaveTests : IDisposable
    {
        public POSInvoiceBeforeSaveTests()
        {
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void BillRefusedBeforeItsSaveIsNotStored()
        {
            POSInvoiceTests.OpenSession();
            IInvoice invoice = POSInvoiceTests.NewBill();
            POSInvoiceTests.AddItem(invoice, "8901000000017", 1);
            // The cash line takes the whole net payable, as for a bill that is ready to save.
            POSInvoiceTests.Cash(invoice).Tender = invoice.NetPayable;
            EventHandler refuse = (s, e) => { throw new BeforeSaveException("Bill cannot be saved."); };
            invoice.BeforeSave += refuse;
            // Counted before Save and compared with the count taken after it.
            long before = Convert.ToInt64(TestData.Read("SELECT COUNT(*) FROM POSBill"));
            try
            {
                Assert.Throws<BeforeSaveException>(() => invoice.Save());
            }
            finally
            {
                // Detached in finally, so the throwing handler does not stay on the invoice even
                // if the assertion fails.
                invoice.BeforeSave -= refuse;
            }

            Assert.Equal(before, Convert.ToInt64(TestData.Read("SELECT COUNT(*) FROM POSBill")));
        }
    }
}
