using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The gift voucher revert screen of the Back Office: the booklets still in the store's stock
    /// are searched, and a ticked booklet is reverted, its vouchers taken out of the stock.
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
            PresenterBase screen = VeldeBex.Unity.Instance.Resolve<PresenterBase>("GVRevert");
            Form window = WindowsHelper.LoadControlInForm(screen.UI, "GVRevert", true);
            window.Show();
            Views.Press(window, "btnSearch");
            DataGridView booklets = Views.Find<DataGridView>(window, "grdBooklets");
            booklets.Rows.Cast<DataGridViewRow>().Single(r => booklet.Equals(r.Cells["GVBookletNo"].Value)).Cells["BookLetSelection"].Value = 1;

            List<string> messages = new List<string>();
            Dialogs.HandleWhile(() => Views.Press(window, "btnRevert"), box => messages.Add(Dialogs.MessageText(box)), DialogResult.Yes);
            window.Close();
            screen.Dispose();

            Assert.Equal(new[] { "Revert the selected booklets?", "Gift vouchers reverted successfully." }, messages);
            Assert.Equal(0, Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM GVLeaves WHERE GVBookletNo = @Booklet", "@Booklet", booklet)));
        }

        /// <summary>A booklet of two unsold vouchers in the store's stock, as the head office sends it.</summary>
        private static string NewBooklet()
        {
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
