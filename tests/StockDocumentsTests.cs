/*
 * Exercises the store's stock and cash documents through their business models, presentations and
 * Back Office views against the shared database. The constructor runs before each test. It makes
 * sure stock points of types S, G and L exist, gives the two seed items opening stock on the shop
 * floor, and fills empty posting settings before reloading them. Head-office documents are
 * inserted by SQL under a unique id; models or screens then act on them, and the results are read
 * back by SQL, filtered to that test's own documents. Session tests close any session on this
 * machine's terminal, open a fresh one through the session manager and close it again in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Packet.UI.Presentation;
using IXLEDEX.POSSessionManager.Presenter;
using Microsoft.Practices.Unity;
using NPOS.Types.GoodReceive;
using NPOS.Types.GoodReceiveAdvice;
using NPOS.Types.Packet;
using NPOS.Types.PettyCash;
using NPOS.Types.StockAudit;
using NPOS.Types.StockPointTransfer;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The store's stock and cash documents: a packet made against a goods return advice, an advice
    /// completed from its view once its items are returned, a stock
    /// point transfer, a cycle count of an activated audit journal, a petty cash bill and the
    /// close of a register session. Each works on two items of the seed where it takes items; the
    /// head office's documents (the advice, the audit plan) are written as the sync writes them.
    /// </summary>
    [Collection("Program database")]
    public class StockDocumentsTests
    {
        /// <summary>
        /// The two seed items that every document here works on; the SQL strings repeat them
        /// literally.
        /// </summary>
        private static readonly string[] Barcodes = { "8900000000011", "8900000000028" };
        /// <summary>
        /// Id of the lowest-numbered 'S' stock point, set afresh for each test.
        /// </summary>
        private readonly int _shopFloor;
        /// <summary>
        /// Id of the lowest-numbered 'G' stock point, the receiving and transfer target below.
        /// </summary>
        private readonly int _godown;

        public StockDocumentsTests()
        {
            // Runs before every test, so each test adds another opening stock row of 10 per item;
            // the assertions read only rows tied to their own documents, so the growing total does
            // not affect them.
            TestData.LogInAsAdmin();
            _shopFloor = StockPoint("S");
            _godown = StockPoint("G");
            // The returned id is discarded; the call only ensures that an 'L' point exists.
            StockPoint("L");
            // Stock of both items on the shop floor, as an opening stock brings it.
            TestData.Execute("INSERT INTO Stock (StockType, EntryDocNo, EntryDocDate, StockPointId, ItemId, Qty, Rate, Amount)"
                + " SELECT 'OPN', 'OPN', localtimestamp - interval '2 day', @Point, Id, 10, 100, 1000 FROM Item WHERE Barcode IN ('8900000000011', '8900000000028')",
                "@Point", _shopFloor);
            // The store's default stock points for posting, as chosen in its application settings.
            TestData.Execute("UPDATE MDAppSetting SET Value = @Point WHERE AppSettingShortCode IN ('StockInLocation', 'DamagedStockInLocation') AND Value = ''",
                "@Point", _shopFloor.ToString());
            // The settings were changed by SQL, so they are reloaded for the models to read the
            // values just written.
            VeldeBex.AppSettings.Business.AppSettingsReader.Reload();
        }

        [Fact]
        public void ReceiptAgainstTheAdvicePostsStock()
        {
            string advice = TestData.UniqueName("GRCA");
            // One advice, one packet and two items, each sent 5 at 100, making 500 per item.
            TestData.Execute("INSERT INTO GRCAdviceDoc (GRCAdviceDocId, DocNo, DocDate, CreatedOn) VALUES (@Id, @Id, localtimestamp, localtimestamp)", "@Id", advice);
            TestData.Execute("INSERT INTO GRCAdvicePacket (GRCAdvicePacketId, GRCAdviceDocId, PacketNo) VALUES (@Id, @Id, @Id)", "@Id", advice);
            TestData.Execute("INSERT INTO GRCAdviceItem (GRCAdviceItemId, GRCAdviceDocId, GRCAdvicePacketId, ItemId, BarCode, ItemName, SendQty, AdviceRate, AdviceAmt)"
                + " SELECT @Id || Id, @Id, @Id, Id, Barcode, ItemName, 5, 100, 500 FROM Item WHERE Barcode IN ('8900000000011', '8900000000028')", "@Id", advice);
            IGoodReceiveAdviceBusinessModel model = VeldeBex.Unity.Instance.Resolve<IGoodReceiveAdviceBusinessModel>();
            // Loads the advice by its id; the unique id is quoted straight into the filter text.
            model.Get(new VeldeBex.Core.FilterCriteria("GRCAdviceDocId = '" + advice + "'"));

            // "Receive In Full" on the advice: a goods receipt of all its packets, then its posting.
            IGoodReceive receipt;
            // Receives the advice in full into the godown; the receipt it builds is handed out for
            // posting.
            Assert.True(model.ReceiveInFull(_godown, "Goods Receive", out receipt));
            System.Data.DataTable errors, nonInventory;
            // Only success is asserted; the error and non-inventory tables are not inspected.
            Assert.True(model.PostGRC(receipt, out errors, out nonInventory));

            // Two items at 5 each give 10 at the godown; because the expected value is boxed as a
            // decimal, the read must come back as a decimal for Equal to pass.
            Assert.Equal(10m, TestData.Read("SELECT sum(s.Qty) FROM Stock s JOIN GRCDoc d ON d.Id = s.EntryId WHERE s.StockType = 'GRC' AND d.GRCAdviceDocId = @Id AND s.StockPointId = @Point",
                "@Id", advice, "@Point", _godown));
        }

        [Fact]
        public void AdviceReceivedInFullIsRefusedAgainAndLeftUnlocked()
        {
            string advice = TestData.UniqueName("GRCL");
            TestData.Execute("INSERT INTO GRCAdviceDoc (GRCAdviceDocId, DocNo, DocDate, CreatedOn) VALUES (@Id, @Id, localtimestamp, localtimestamp)", "@Id", advice);
            TestData.Execute("INSERT INTO GRCAdvicePacket (GRCAdvicePacketId, GRCAdviceDocId, PacketNo) VALUES (@Id, @Id, @Id)", "@Id", advice);
            TestData.Execute("INSERT INTO GRCAdviceItem (GRCAdviceItemId, GRCAdviceDocId, GRCAdvicePacketId, ItemId, BarCode, ItemName, SendQty, AdviceRate, AdviceAmt)"
                + " SELECT @Id || Id, @Id, @Id, Id, Barcode, ItemName, 5, 100, 500 FROM Item WHERE Barcode = '8900000000011'", "@Id", advice);
            IGoodReceiveAdviceBusinessModel model = VeldeBex.Unity.Instance.Resolve<IGoodReceiveAdviceBusinessModel>();
            model.Get(new VeldeBex.Core.FilterCriteria("GRCAdviceDocId = '" + advice + "'"));
            IGoodReceive receipt;
            Assert.True(model.ReceiveInFull(_godown, "Goods Receive", out receipt));

            // A second full receipt of the same advice must be refused with a BLLException.
            Assert.Throws<VeldeBex.Core.BLLException>(() => model.ReceiveInFull(_godown, "Goods Receive", out receipt));

            string message;
            // IsLocked false shows that the refused call left no lock held on the advice.
            Assert.False(VeldeBex.PessimisticLocker.IsLocked(VeldeBex.Core.LockedDocumentTypes.GRAdvice, advice, out message));
        }

        [Fact]
        public void ReceiptWithADamagedQuantityPostsTheValuesOfItsQuantities()
        {
            string advice = TestData.UniqueName("GRCD");
            TestData.Execute("INSERT INTO GRCAdviceDoc (GRCAdviceDocId, DocNo, DocDate, CreatedOn) VALUES (@Id, @Id, localtimestamp, localtimestamp)", "@Id", advice);
            TestData.Execute("INSERT INTO GRCAdvicePacket (GRCAdvicePacketId, GRCAdviceDocId, PacketNo) VALUES (@Id, @Id, @Id)", "@Id", advice);
            TestData.Execute("INSERT INTO GRCAdviceItem (GRCAdviceItemId, GRCAdviceDocId, GRCAdvicePacketId, ItemId, BarCode, ItemName, SendQty, AdviceRate, AdviceAmt)"
                + " SELECT @Id || Id, @Id, @Id, Id, Barcode, ItemName, 5, 100, 500 FROM Item WHERE Barcode = '8900000000011'", "@Id", advice);
            IGoodReceiveAdviceBusinessModel model = VeldeBex.Unity.Instance.Resolve<IGoodReceiveAdviceBusinessModel>();
            model.Get(new VeldeBex.Core.FilterCriteria("GRCAdviceDocId = '" + advice + "'"));
            IGoodReceive receipt;
            Assert.True(model.ReceiveInFull(_godown, "Goods Receive", out receipt));
            // Of the five sent at 100, four came in good condition and one damaged, for the shop floor.
            TestData.Execute("UPDATE GRCItem SET ReceiveQty = 4, DamageQty = 1, ReceiveAmt = 400, DamageAmt = 100 WHERE GRCDocId IN (SELECT Id FROM GRCDoc WHERE GRCAdviceDocId = @Id)", "@Id", advice);
            // Damaged quantity is directed to the shop floor, while good stock goes to the godown
            // the receipt was made into.
            TestData.Execute("UPDATE GRCDoc SET DamageStockPointId = @Point WHERE GRCAdviceDocId = @Id", "@Id", advice, "@Point", _shopFloor);
            System.Data.DataTable errors, nonInventory;
            Assert.True(model.PostGRC(receipt, out errors, out nonInventory));

            // Quantity and amount are cast to numeric(18,0) and joined into one string, so that,
            // for example, sums of 4 and 400 read as "4 400" with no decimals.
            string posted = "SELECT sum(s.Qty)::numeric(18,0) || ' ' || sum(s.Amount)::numeric(18,0) FROM Stock s JOIN GRCDoc d ON d.Id = s.EntryId AND d.DocNo = s.EntryDocNo"
                + " WHERE d.GRCAdviceDocId = @Id AND s.StockPointId = @Point";
            try
            {
                // Good stock: 4 at 100 gives 400 at the godown.
                Assert.Equal("4 400", TestData.Read(posted, "@Id", advice, "@Point", _godown));
                // Damaged stock: 1 at 100 gives 100 at the shop floor.
                Assert.Equal("1 100", TestData.Read(posted, "@Id", advice, "@Point", _shopFloor));
            }
            finally
            {
                // The other cases find the stock at these points as this receipt found it.
                TestData.Execute("DELETE FROM Stock WHERE EntryId IN (SELECT Id FROM GRCDoc WHERE GRCAdviceDocId = @Id) AND EntryDocNo IN (SELECT DocNo FROM GRCDoc WHERE GRCAdviceDocId = @Id)", "@Id", advice);
            }
        }

        [Fact]
        public void PacketAgainstTheReturnAdviceIsSaved()
        {
            string advice = TestData.UniqueName("GRTA");
            // A replenishment source is written under the advice's unique name so that it can be
            // found again by that name.
            TestData.Execute("INSERT INTO StoreReplnSource (StoreReplnSourceName, ReturnRateBasis) VALUES (@Name, 'L')", "@Name", advice);
            // Read as a string, the form AssignReplenishmentSource takes below.
            string source = Convert.ToString(TestData.Read("SELECT Id FROM StoreReplnSource WHERE StoreReplnSourceName = @Name", "@Name", advice));
            TestData.Execute("INSERT INTO GRTAdviceDoc (GRTAdviceDocId, DocNo, DocDate, DueDate, StoreReplnSourceId, StoreReplnSourceName)"
                + " VALUES (@Id, @Id, localtimestamp, localtimestamp + interval '5 day', @Source, @Id)", "@Id", advice, "@Source", Convert.ToInt32(source));
            // Each of the two items is ordered 3 on the advice.
            TestData.Execute("INSERT INTO GRTAdviceItem (GRTAdviceItemId, GRTAdviceDocId, ItemId, Barcode, ItemName, OrderQty)"
                + " SELECT @Id || Id, @Id, Id, Barcode, ItemName, 3 FROM Item WHERE Barcode IN ('8900000000011', '8900000000028')", "@Id", advice);

            // The packet screen's presentation, with the packet its lookups and item scanner fill.
            PacketPresentation screen = VeldeBex.Unity.Instance.Resolve<PacketPresentation>();
            screen.New();
            // The packet is resolved by its registration name after New and filled directly, not
            // through the screen's lookups.
            IPacket packet = VeldeBex.Unity.Instance.Resolve<IPacket>("CurrentPacketModelInstance");
            packet.AssignDocNumberingScheme("Packet");
            packet.AssignOutStockPoint(_shopFloor, false);
            packet.AssignReplenishmentSource(source, true);
            // In Against mode each AddItem below is tied to the advice id passed with it.
            packet.PacketCreationMode = PacketCreationMode.Against;
            foreach (string barcode in Barcodes)
                packet.AddItem(barcode, 2, false, advice);

            // Exactly one dialog is expected while the packet saves.
            Assert.Equal(1, Dialogs.CloseWhile(() => screen.Save()));
            // Closed as its view closes it: its item selection region goes with it.
            screen.Dispose();

            Assert.Equal(2, Convert.ToInt32(TestData.Read("SELECT count(*) FROM PacketItem WHERE GRTAdviceDocId = @Id", "@Id", advice)));
            // min is 2 only if both advice items had their packed quantity recorded as 2.
            Assert.Equal(2m, TestData.Read("SELECT min(PacketQty) FROM GRTAdviceItem WHERE GRTAdviceDocId = @Id", "@Id", advice));
            // max picks the latest packet that holds this advice's items, to be looked for in the
            // packet list.
            string packetNo = Convert.ToString(TestData.Read("SELECT max(d.PacketNo) FROM PacketDoc d JOIN PacketItem i ON i.PacketDocId = d.Id WHERE i.GRTAdviceDocId = @Id", "@Id", advice));
            Assert.Contains(packetNo, Views.GridTexts(Views.Show("PacketList")));
        }

        [Fact]
        public void ReturnAdviceCompletedFromItsViewIsClosedAndItsEventRecorded()
        {
            // An advice whose two items were packed and returned by a posted goods return.
            string advice = TestData.UniqueName("GRTC");
            TestData.Execute("INSERT INTO GRTAdviceDoc (GRTAdviceDocId, DocNo, DocDate, DueDate) VALUES (@Id, @Id, localtimestamp, localtimestamp + interval '5 day')", "@Id", advice);
            // Both items are ordered, packed and transferred 2 each, so nothing is left
            // outstanding on the advice.
            TestData.Execute("INSERT INTO GRTAdviceItem (GRTAdviceItemId, GRTAdviceDocId, ItemId, Barcode, ItemName, OrderQty, PacketQty, TransferredQty)"
                + " SELECT @Id || Id, @Id, Id, Barcode, ItemName, 2, 2, 2 FROM Item WHERE Barcode IN ('8900000000011', '8900000000028')", "@Id", advice);
            // A goods return document with status 'C', whose items return 2 of each advice line.
            TestData.Execute("INSERT INTO GRTDoc (DocNo, Status) VALUES (@Id, 'C')", "@Id", advice);
            TestData.Execute("INSERT INTO GRTItem (GRTDocId, GRTAdviceItemId, ItemId, ReturnQty) SELECT d.Id, a.GRTAdviceItemId, a.ItemId, 2"
                + " FROM GRTDoc d, GRTAdviceItem a WHERE d.DocNo = @Id AND a.GRTAdviceDocId = @Id", "@Id", advice);
            List<Form> shown = new List<Form>();

            // Goods Return Advice's View, then its Complete.
            ViewPart list = Views.Show("TransferOrderList");
            // Inside the View dialog, Complete is pressed and the boxes it raises are collected in
            // shown; the View dialog itself is then answered Cancel.
            Dialogs.HandleWhile(() => Views.Open(list, "GRTAdviceDocId", advice, "btnView"),
                dialog => Dialogs.CloseWhile(() => Views.Press(dialog, "Co&mplete"), shown), DialogResult.Cancel);

            // Non-message forms are filtered out; exactly this one message must have been shown.
            Assert.Equal(new[] { "GRT Advice has been completed successfully." }, shown.Where(Dialogs.IsMessage).Select(Dialogs.MessageText));
            Assert.Equal("C", TestData.Read("SELECT Status FROM GRTAdviceDoc WHERE GRTAdviceDocId = @Id", "@Id", advice));
            // Exactly one close event must be recorded for the advice.
            Assert.Equal(1, Convert.ToInt32(TestData.Read("SELECT count(*) FROM EventTrack WHERE SYS_EventType = 'TRANSFERORDERCLOSE' AND RefCode = @Id", "@Id", advice)));
        }

        [Fact]
        public void TransferOfTwoItemsIsSavedAndMovesStock()
        {
            IStockPointTransfer transfer = VeldeBex.Unity.Instance.Resolve<IStockPointTransfer>();
            transfer.New();
            transfer.AssignDocNumberingScheme("Stock Point Transfer");
            // Stock leaves the shop floor, where the constructor placed the opening stock.
            transfer.AssignSTFFromStockPoint(_shopFloor, false);
            transfer.AssignSTFToStockPoint(_godown);
            foreach (string barcode in Barcodes)
                transfer.AddItem(barcode, 3, false);
            // Saved before posting; Post on the next line is what writes the stock rows.
            transfer.Save(true);
            System.Data.DataTable errors, nonInventory;
            Assert.True(transfer.Post(true, out errors, out nonInventory));

            Assert.Equal(2, Convert.ToInt32(TestData.Read("SELECT count(*) FROM STFItem WHERE STFDocId = @Id", "@Id", transfer.STFId)));
            // Three of each of the two items gives 6 arriving at the godown, matched by both the
            // transfer's Id and its DocNo.
            Assert.Equal(6m, TestData.Read("SELECT sum(s.Qty) FROM Stock s JOIN STFDoc d ON d.Id = s.EntryId AND d.DocNo = s.EntryDocNo WHERE d.Id = @Id AND s.StockPointId = @Point", "@Id", transfer.STFId, "@Point", _godown));
        }

        [Fact]
        public void CycleCountOfAnActivatedJournalIsSaved()
        {
            string plan = TestData.UniqueName("Count");
            TestData.Execute("INSERT INTO AuditPlan (AuditPlanName, AssortmentType) VALUES (@Name, 'I')", "@Name", plan);
            TestData.Execute("INSERT INTO AuditPlanAssortment (AuditPlanId, ItemId, Barcode) SELECT p.Id, i.Id, i.Barcode FROM AuditPlan p, Item i"
                + " WHERE p.AuditPlanName = @Name AND i.Barcode IN ('8900000000011', '8900000000028')", "@Name", plan);
            IStockAuditJournal journal = VeldeBex.Unity.Instance.Resolve<IStockAuditJournal>();
            journal.New();
            journal.AssignAuditPlan(plan);
            journal.JournalName = plan;
            journal.Save();
            string reason;
            // The reason given for a refusal becomes the assertion's failure message.
            Assert.True(journal.CanActivateJournal(out reason), reason);
            journal.ActivateJournal();

            try
            {
                // The count is made first; its items are counted into the saved count.
                IStockAuditCount count = VeldeBex.Unity.Instance.Resolve<IStockAuditCount>();
                count.New();
                count.AssignAuditJournal(journal.Id);
                count.AssignStockPoint(_shopFloor);
                count.Save();
                foreach (string barcode in Barcodes)
                    count.AddItem(barcode, 4);
                count.Save();

                Assert.Equal(8m, TestData.Read("SELECT sum(PhyQty) FROM AuditCountItem WHERE AuditCountId = @Id", "@Id", count.Id));
            }
            finally
            {
                // The other tests find the items out of any audit in progress, as after its close.
                TestData.Execute("UPDATE AuditJournal SET Status = 'C' WHERE Id = @Id", "@Id", journal.Id);
            }
        }

        [Fact]
        public void PettyCashBillIsSavedAndListed()
        {
            string head = TestData.UniqueName("PTC");
            // A head with mode 'P', whose id and name are both the unique name.
            TestData.Execute("INSERT INTO PTCHead (Id, PTCHeadName, PTCHeadMode) VALUES (@Name, @Name, 'P')", "@Name", head);
            // Clears any session left open on this terminal, so the Create Session press in
            // OpenSession starts a new one.
            EndSession();
            Form screen = OpenSession();
            try
            {
                IPTCBillModel bill = VeldeBex.Unity.Instance.Resolve<IPTCBillModel>();
                bill.New();
                bill.AssignPTCHead(head);
                bill.Amount = 75m;
                bill.Remarks = head;
                bill.Save();

                VeldeBex.Windows.Forms.Composite.ViewPart list = Views.Show("PTCBillList");
                // The bill number assigned on save must appear in the bill list.
                Assert.Contains(bill.BillNo, Views.GridTexts(list));
            }
            finally
            {
                screen.Close();
                // Closes the session by SQL so that the next test starts without one.
                EndSession();
            }
        }

        [Fact]
        public void PettyCashPaymentAndReceiptGiveTheCashBooksBalance()
        {
            string payment = TestData.UniqueName("PTCP"), receipt = TestData.UniqueName("PTCR");
            // One head with mode 'P' and one with mode 'R', both inserted in a single statement.
            TestData.Execute("INSERT INTO PTCHead (Id, PTCHeadName, PTCHeadMode) VALUES (@P, @P, 'P'), (@R, @R, 'R')", "@P", payment, "@R", receipt);
            EndSession();
            Form screen = OpenSession();
            try
            {
                // The balance before the bills, so that the check below does not depend on earlier
                // cash movements.
                decimal before = CashBookBalance(DailySummary());
                foreach (string head in new[] { payment, receipt })
                {
                    IPTCBillModel bill = VeldeBex.Unity.Instance.Resolve<IPTCBillModel>();
                    bill.New();
                    bill.AssignPTCHead(head);
                    // 75 is paid out under the payment head and 200 is taken in under the receipt
                    // head.
                    bill.Amount = head == payment ? 75m : 200m;
                    bill.Remarks = head;
                    bill.Save();
                }

                NPOS.Types.Report.BackOffice.DailySummaryReportData summary = DailySummary();
                // Each bill must appear in the cash book under its head, prefixed "Petty Cash: ".
                Assert.Contains(summary.CashBook.Rows.Cast<DataRow>(), r => Convert.ToString(r["Payment"]) == "Petty Cash: " + payment && Convert.ToDecimal(r["PaidAmount"]) == 75m);
                Assert.Contains(summary.CashBook.Rows.Cast<DataRow>(), r => Convert.ToString(r["Receipt"]) == "Petty Cash: " + receipt && Convert.ToDecimal(r["ReceivedAmount"]) == 200m);
                // Cash in hand rises by 200 received less 75 paid, which is 125.
                Assert.Equal(before + 125m, CashBookBalance(summary));
            }
            finally
            {
                screen.Close();
                EndSession();
            }
        }

        [Fact]
        public void SessionClosesWithTheCountedAmounts()
        {
            // Adds a base currency only when none exists, so repeated runs do not duplicate it.
            TestData.Execute("INSERT INTO Currency (CurrencyName, ShortCode, IsBase) SELECT 'Rupee', 'INR', true WHERE NOT EXISTS (SELECT 1 FROM Currency WHERE IsBase)");
            // Adds a cash mode of payment in the base currency only when no such mode exists.
            TestData.Execute("INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId) SELECT 'Cash', 'CSH', 'CSH', Id FROM Currency WHERE IsBase"
                + " AND NOT EXISTS (SELECT 1 FROM v_MOP WHERE Type = 'CSH' AND IsBaseCurrency)");
            EndSession();
            Form screen = OpenSession();
            try
            {
                // The new session's id is read from the app context that OpenSession filled.
                int session = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
                // Enters an opening amount of 1000 before the closing amount is entered.
                Dialogs.HandleWhile(() => Views.Press(screen, "btnOpeningAmt"), window =>
                {
                    Views.Find<Control>(window, "txtAmt").Text = "1000";
                    Views.Press(window, "btnOK");
                });
                // The counted cash is typed into its row of the closing amounts, as the cashier types it.
                List<Form> shown = new List<Form>();
                Dialogs.HandleWhile(() => Views.Press(screen, "btnClosingAmt"), window =>
                {
                    // Message boxes raised while the closing window is open are left to the
                    // helper; only the window with the grid is filled.
                    if (Dialogs.IsMessage(window))
                        return;
                    DataGridView grid = Views.Find<DataGridView>(window);
                    // The cell is found by its bound column, "Amount", not by its position, in the
                    // first row.
                    grid.CurrentCell = grid.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.DataPropertyName == "Amount");
                    // BeginEdit, the editing control's text and EndEdit push 1500 through the
                    // grid's edit, as typing into the cell does.
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "1500";
                    grid.EndEdit();
                    // The boxes raised by OK go into the same list as those from the session
                    // close, keeping their order.
                    Dialogs.CloseWhile(() => Views.Press(window, "btnOK"), shown);
                });

                // The Z-out question and its result are added to shown after the closing amount's
                // message.
                Dialogs.CloseWhile(() => Views.Press(screen, "btnCloseSession"), shown);

                // The drawer summary report that follows the Z-out is not asked about here.
                Assert.Equal(new[] { "Closing amount saved successfully. ", "Do you want to close the session with the Z-out?", "The Z-out was completed." },
                    shown.Where(Dialogs.IsMessage).Select(Dialogs.MessageText).Take(3));
                // The session's status must be 'C' after the Z-out.
                Assert.Equal("C", TestData.Read("SELECT Status FROM POSSession WHERE Id = @Id", "@Id", session));
                // The closing amounts recorded for the session must add up to the 1500 typed in.
                Assert.Equal(1500m, TestData.Read("SELECT sum(Amount) FROM BelroZaMOP WHERE POSSessionId = @Id AND Source = 'Closing'", "@Id", session));
            }
            finally
            {
                screen.Close();
                EndSession();
            }
        }

        /// <summary>The session manager as the Back Office menu builds it, with a session created by its button.</summary>
        private static Form OpenSession()
        {
            POSSessionManagerPresenter presenter = new POSSessionManagerPresenter();
            // The presenter's UI is hosted in a form and shown, so its buttons can be pressed.
            Form screen = WindowsHelper.LoadControlInForm(presenter.UI, "Session Manager", true);
            screen.Show();
            // The boxes raised by Create Session are closed so that they cannot block the test.
            Dialogs.CloseWhile(() => Views.Press(screen, "btnCreateSession"));
            return screen;
        }

        /// <summary>Today's daily summary with its settlement section (the cash book), as the Back Office report reads it.</summary>
        private static NPOS.Types.Report.BackOffice.DailySummaryReportData DailySummary()
        {
            // Only the seventeenth of the 31 boolean arguments is true; all the others are left
            // false.
            return VeldeBex.Unity.Instance.Resolve<NPOS.Types.Report.BackOffice.IBackOfficeReportModel>().GetDailySummaryReportData(AppContext.CurrentDate,
                false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false,
                true, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
        }

        /// <summary>The cash book's closing balance: "By Balance c/d" on the payment side is cash in hand.</summary>
        private static decimal CashBookBalance(NPOS.Types.Report.BackOffice.DailySummaryReportData summary)
        {
            // Single throws unless exactly one "By Balance c/d" row exists, on either side.
            DataRow row = summary.CashBook.Rows.Cast<DataRow>().Single(r => Convert.ToString(r["Payment"]) == "By Balance c/d" || Convert.ToString(r["Receipt"]) == "By Balance c/d");
            // On the payment side the balance counts as positive, on the receipt side as negative:
            // 500 as a payment gives 500, while 300 as a receipt gives -300.
            return Convert.ToString(row["Payment"]) == "By Balance c/d" ? Convert.ToDecimal(row["PaidAmount"]) : -Convert.ToDecimal(row["ReceivedAmount"]);
        }

        private static int StockPoint(string type)
        {
            // Inserts a point of this type only when none exists.
            TestData.Execute("INSERT INTO StockPoint (StockPointName, Type) SELECT @Name, @Type WHERE NOT EXISTS (SELECT 1 FROM StockPoint WHERE Type = @Type)",
                "@Name", TestData.UniqueName(type), "@Type", type);
            // min(Id) returns the same point across runs, whichever run inserted it.
            return Convert.ToInt32(TestData.Read("SELECT min(Id) FROM StockPoint WHERE Type = @Type", "@Type", type));
        }

        /// <summary>Ends a session open on this terminal, as a Z-out leaves it.</summary>
        private static void EndSession()
        {
            // Sets to 'C' the session that this machine's terminal points to, then clears the
            // pointer on the next line.
            TestData.Execute("UPDATE POSSession SET Status = 'C' WHERE Id IN (SELECT CurrentPOSSessionId FROM Terminal WHERE TerminalName = @Name)", "@Name", Environment.MachineName);
            TestData.Execute("UPDATE Terminal SET CurrentPOSSessionId = NULL WHERE TerminalName = @Name", "@Name", Environment.MachineName);
            // The stored session info is removed only when one is held, so the next OpenSession
            // records its own.
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }
    }
}
