using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using IXLEDEX.GiftVoucher.Business;
using IXLEDEX.POS.Terminal.Business;
using Ionic.Zip;
using Microsoft.Practices.Unity;
using NPOS.Types.GiftVoucher;
using VeldeBex.Windows.Forms.Composite;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The store's own events sent to the head office by Synchronize Now's session: a saved gift
    /// voucher bill goes up to the parent's web database as a package, once. The dashboard's Close
    /// Session ends a session left open.
    /// </summary>
    [Collection("Program database")]
    public class DataExchangeTransmitTests : IDisposable
    {
        public DataExchangeTransmitTests()
        {
            TestData.LogInAsAdmin();
        }

        public void Dispose()
        {
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        [Fact]
        public void SavedGiftVoucherBillIsSentToTheParentOnce()
        {
            // A voucher in the store's stock, sold for cash on a bill of the open session.
            string voucher = TestData.UniqueName("GV").Replace(" ", "");
            TestData.Execute("INSERT INTO GVLeaves (GVNo, Value, Seq, GVCategoryName, IsIssued, GVBookletNo) VALUES (@No, 500, 1, 'Festive', 0, @No)", "@No", voucher);
            POSInvoiceTests.OpenSession();
            GVBillModel bill = (GVBillModel)VeldeBex.Unity.Instance.Resolve<IGVBill>();
            bill.New();
            string failure;
            bill.AddGiftVouchers(new List<int> { bill.GetGVLeavesId(voucher) }, false, out failure);
            bill.GVBillMOPs.Cast<GiftVoucherCollection.GVBillMOPsRow>().First(m => m.MOPType == "CSH").Tender = bill.NetAmount;
            bill.Save();
            bill.Dispose();

            DataExchangeTests.Synchronize();
            int sends = Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM DataExchange WHERE SenderCUID = 'ST000001'"));
            DataExchangeTests.Synchronize();

            // Uploaded (10) for the parent, its local send and event with it, and sent once.
            object send = TestData.Read("SELECT DxSendId FROM EventTrack WHERE SYS_EventType = 'POSGVBILL' AND RefCode = @Id", "@Id", bill.GVBillId.ToString());
            byte[] package = (byte[])TestData.Read("SELECT f.FileData FROM DataExchange d JOIN DataExchangeFile f ON f.DataExchangeId = d.Id"
                + " WHERE d.SenderCUID = 'ST000001' AND d.ReceiverCUID = 'HO000001' AND d.DXSendId = @Send"
                + " AND d.Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(d.DXSendId))))", "@Send", send);
            Assert.Equal(1, Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM DXSend WHERE Id = @Send AND Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(Id))))", "@Send", send)));
            Assert.Contains(send.ToString(), Views.GridTexts(Views.Find<C1FlexGrid>(Views.Show("DataExchange"), "flexSendDataExchange").Parent));
            Assert.Equal(sends, Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM DataExchange WHERE SenderCUID = 'ST000001'")));

            // The package: the bill, its voucher and its cash payment, and the event's metadata.
            DataSet data;
            using (ZipFile zip = ZipFile.Read(new MemoryStream(package)))
                data = zip.Select(Event).Single(e => e.Tables.Contains("POSGVBill") && bill.GVBillNo.Equals(e.Tables["POSGVBill"].Rows[0]["BillNo"]));
            Assert.Equal(bill.GVBillNo, data.Tables["POSGVBill"].Rows.Cast<DataRow>().Single()["BillNo"]);
            Assert.Equal(voucher, data.Tables["POSGVBillDetail"].Rows.Cast<DataRow>().Single()["GVNo"]);
            Assert.Equal("CSH", data.Tables["POSGVBillMOP"].Rows.Cast<DataRow>().Single()["MOPType"]);
            Assert.Contains("POSGVBILL", data.Tables["EventMetaData"].Rows.Cast<DataRow>().Select(r => r["Value"]));
        }

        /// <summary>An event of a package, as the receiver reads its file.</summary>
        private static DataSet Event(ZipEntry file)
        {
            DataSet data = new DataSet();
            data.ReadXml(file.OpenReader(), XmlReadMode.ReadSchema);
            return data;
        }

        [Fact]
        public void DashboardsCloseSessionEndsAnOpenSession()
        {
            int session = new Random().Next(100000, 900000);
            TestData.Execute("INSERT INTO DXSessionLog (Id, StartTime, RunMode) VALUES (@session, GETDATE(), 'A')", "@session", session);
            try
            {
                // Ctrl+Shift+D on the selected session of the Open Sessions list.
                ViewPart page = Views.Show("DataExchange");
                C1FlexGrid sessions = Views.Find<C1FlexGrid>(page, "flexOpenSessions");
                Views.Find<TabControl>(page).SelectedTab = (TabPage)sessions.Parent;
                sessions.Row = sessions.FindRow(session.ToString(), sessions.Rows.Fixed, sessions.Cols["DxSessionLogId"].Index, false, true, false);
                page.ActiveControl = sessions;
                page.ProcessParentKeyDownEvent(page, new KeyEventArgs(Keys.D | Keys.Shift | Keys.Control));

                Assert.IsType<DateTime>(TestData.Read("SELECT EndTime FROM DXSessionLog WHERE Id = @session", "@session", session));
                Assert.DoesNotContain(session.ToString(), Views.GridTexts(sessions.Parent));
            }
            finally
            {
                TestData.Execute("DELETE FROM DXSessionLog WHERE Id = @session", "@session", session);
            }
        }
    }
}
