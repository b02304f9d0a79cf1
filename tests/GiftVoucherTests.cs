/*
 * Tests of the Back Office gift voucher revert screen, the voucher lookup reader and the default
 * text layout of a gift voucher bill. The screen tests seed leaves in GVLeaves and load the
 * GVRevert presenter's UI into a shown form. They then work through the form's named buttons,
 * grids and radio buttons as a user would. The lookup test feeds the reader a one-row table and
 * reads it twice. The bill test fills the typed report data set by hand, renders it to a temporary
 * text file and checks the voucher lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IXLEDEX.TextReports;
using IXLEDEX.TextReports.Reports;
using Microsoft.Practices.Unity;
using NPOS.Types.Reporting.BackOffice.GiftVoucher;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The gift voucher revert screen of the Back Office: the booklets still in the store's stock
    /// are searched, and a ticked booklet is reverted, its vouchers taken out of the stock. A gift
    /// voucher bill printed in text mode by its default layout.
    /// </summary>
    [Collection("Program database")]
    public class GiftVoucherTests
    {
        public GiftVoucherTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void SearchedBookletIsReverted()
        {
            string booklet = NewBooklet();
            // The presenter is resolved by its registered name GVRevert.
            PresenterBase screen = VeldeBex.Unity.Instance.Resolve<PresenterBase>("GVRevert");
            Form window = WindowsHelper.LoadControlInForm(screen.UI, "GVRevert", true);
            // The form is shown so that its controls are created before buttons are pressed and
            // grids are read.
            window.Show();
            Views.Press(window, "btnSearch");
            DataGridView booklets = Views.Find<DataGridView>(window, "grdBooklets");
            // Single requires exactly one grid row whose GVBookletNo equals the booklet. Setting
            // BookLetSelection to 1 ticks that row as its check box would.
            booklets.Rows.Cast<DataGridViewRow>().Single(r => booklet.Equals(r.Cells["GVBookletNo"].Value)).Cells["BookLetSelection"].Value = 1;

            List<string> messages = new List<string>();
            // Every dialog's text is recorded and answered Yes, so the confirmation is accepted
            // and the success message follows.
            Dialogs.HandleWhile(() => Views.Press(window, "btnRevert"), box => messages.Add(Dialogs.MessageText(box)), DialogResult.Yes);
            window.Close();
            screen.Dispose();

            // The order matters: first the confirmation question, then the success message.
            Assert.Equal(new[] { "Revert the selected booklets?", "Gift vouchers reverted successfully." }, messages);
            // A count of 0 means the booklet's leaves were deleted from GVLeaves, not just marked.
            Assert.Equal(0, Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM GVLeaves WHERE GVBookletNo = @Booklet", "@Booklet", booklet)));
        }

        [Fact]
        public void VoucherLookupGivesItsVouchersEachTime()
        {
            NPOS.Types.GVRevert.GVRevertCollection vouchers = new NPOS.Types.GVRevert.GVRevertCollection();
            // The values follow the column order of the GVRevert table, with GVNo GV-1 in the
            // third column.
            vouchers.GVRevert.Rows.Add(null, 1, "GV-1");
            IXLEDEX.SharedBusiness.Business.GiftVoucherLookupReader reader = new IXLEDEX.SharedBusiness.Business.GiftVoucherLookupReader(vouchers.GVRevert);

            Assert.Equal("GV-1", reader.GetData(true).Tables[0].Rows[0]["GVNo"]);
            // The second, identical call checks that reading again still gives the voucher.
            Assert.Equal("GV-1", reader.GetData(true).Tables[0].Rows[0]["GVNo"]);
        }

        [Fact]
        public void LooseVoucherSearchListsNoBookletLeaves()
        {
            string booklet = NewBooklet();
            // Spaces are removed so the unique name can serve as a voucher number.
            string loose = TestData.UniqueName("GV").Replace(" ", "");
            // No GVBookletNo is given, so this leaf belongs to no booklet.
            TestData.Execute("INSERT INTO GVLeaves (GVNo, Value, Seq, GVCategoryName, IsIssued) VALUES (@No, 500, 1, 'Festive', 0)", "@No", loose);
            PresenterBase screen = VeldeBex.Unity.Instance.Resolve<PresenterBase>("GVRevert");
            Form window = WindowsHelper.LoadControlInForm(screen.UI, "GVRevert", true);
            window.Show();
            try
            {
                // With rdoWithUDF checked, the search fills grdLeaves. The asserts expect the
                // loose voucher there, and the booklet's first leaf, named booklet-1, missing.
                Views.Find<RadioButton>(window, "rdoWithUDF").Checked = true;
                Views.Press(window, "btnSearch");
                List<string> listed = Views.Find<DataGridView>(window, "grdLeaves").Rows.Cast<DataGridViewRow>()
                    .Select(r => Convert.ToString(r.Cells["GVNo"].Value)).ToList();

                Assert.Contains(loose, listed);
                Assert.DoesNotContain(booklet + "-1", listed);
            }
            finally
            {
                window.Close();
                screen.Dispose();
                // Both the loose leaf and the booklet's leaves are deleted, so later searches on
                // the shared database do not list them.
                TestData.Execute("DELETE FROM GVLeaves WHERE GVNo = @No OR GVBookletNo = @Booklet", "@No", loose, "@Booklet", booklet);
            }
        }

        [Fact]
        public void GVBillPrintsEachVoucherOnItsOwnLine()
        {
            // A bill of two vouchers as its report data holds it, with the store's row that the
            // layout's header reads.
            GVBillDocumentData data = new GVBillDocumentData();
            // The header totals of 1000 match the two vouchers of 500 added below.
            GVBillDocumentData.v_Report_POSGVBillRow header = data.v_Report_POSGVBill.Newv_Report_POSGVBillRow();
            header.BillNo = "GV000001";
            header.CreatedOn = DateTime.Today;
            header.GrossAmt = 1000;
            header.NetAmt = 1000;
            data.v_Report_POSGVBill.Addv_Report_POSGVBillRow(header);
            string[] vouchers = { "GV-0001", "GV-0002" };
            foreach (string voucher in vouchers)
            {
                GVBillDocumentData.v_Report_POSGVBillDetailRow detail = data.v_Report_POSGVBillDetail.Newv_Report_POSGVBillDetailRow();
                detail.GVNo = voucher;
                detail.Value = 500;
                data.v_Report_POSGVBillDetail.Addv_Report_POSGVBillDetailRow(detail);
            }
            // The store table is added untyped, with text columns in the order that Rows.Add
            // fills.
            DataTable store = data.Tables.Add("v_Store");
            foreach (string column in new[] { "StoreName", "Address", "City", "Pin", "OfficePhone1" })
                store.Columns.Add(column);
            store.Rows.Add("Main Store", "1 Main Road", "Nashik", "422001", "0253 000000");

            // Rendered by the default text layout into the file the text report manager sends to
            // the printer as it is.
            string file = Path.Combine(Path.GetTempPath(), TestData.UniqueName("GVBill").Replace(" ", "") + ".txt");
            ITextReportRenderer renderer = new GVBillDefault("S");
            renderer.LoadData(data);
            renderer.GenerateReport(file);
            // The lines are read before the file is deleted.
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);

            foreach (string voucher in vouchers)
                Assert.Equal(40, lines.Single(l => l.Contains(voucher)).Length);
        }

        /// <summary>A booklet of two unsold vouchers in the store's stock, as the head office sends it.</summary>
        private static string NewBooklet()
        {
            // The booklet's leaves are named booklet-1 and booklet-2, with Seq 1 and 2, and
            // IsIssued 0 marks them unsold.
            string booklet = TestData.UniqueName("BK").Replace(" ", "");
            for (int seq = 1; seq <= 2; seq++)
            {
                TestData.Execute("INSERT INTO GVLeaves (GVNo, Value, Seq, GVCategoryName, IsIssued, GVBookletNo) VALUES (@No, 500, @Seq, 'Festive', 0, @Booklet)",
                    "@No", booklet + "-" + seq, "@Seq", seq, "@Booklet", booklet);
            }
            return booklet;
        }
    }
}
