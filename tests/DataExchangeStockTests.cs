/*
 * Drives head office packages through to the store database for stock, goods receive advices,
 * audit plans and settlement parameters. Each test builds event datasets with the private builders
 * below. It stages them with DataExchangeTests.Stage and runs Synchronize Now, then reads the
 * result back with the query constants. The first test stages two packages in turn, so what it
 * checks after the second depends on the rows the first one left. A random eight-character key is
 * prefixed to every name and id, which keeps one run's rows apart from another's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;
using static NPOS.Tests.DataExchangeTests;

namespace NPOS.Tests
{
    /// <summary>
    /// Stock, transfers, audit plans and settlement parameters from the head office, applied by
    /// Synchronize Now: the opening stock (OPNSTOCK), a goods receive advice (TRANSFER), two audit
    /// plans and a settlement's accounting and other parameters; then the opening stock sent again
    /// with one row changed and one left out, a second advice (AUTOTRANSFER), one plan changed and
    /// the other removed, the parameters retired and the settled days reopened (STLMREMOVE).
    /// </summary>
    [Collection("Program database")]
    public class DataExchangeStockTests
    {
        /// <summary>
        /// Puts one stock point's opening stock into a single string of "item qty" pairs ordered by
        /// item. One comparison then checks both which rows exist and their quantities, and a
        /// dropped row shows up as a missing pair.
        /// </summary>
        private const string Stock = "SELECT string_agg(ItemId || ' ' || Qty, ', ' ORDER BY ItemId) FROM Stock WHERE StockType = 'OPN' AND StockPointId = @Point";
        /// <summary>
        /// Each plan whose ParentId starts with the key, with its count of assortment rows.
        /// Ordering by ParentId puts key1 before key2.
        /// </summary>
        private const string Plans = "SELECT string_agg(AuditPlanName || ' ' || (SELECT COUNT(*) FROM AuditPlanAssortment a WHERE a.AuditPlanId = p.Id), ', ' ORDER BY ParentId)"
            + " FROM AuditPlan p WHERE ParentId LIKE @Key";
        /// <summary>
        /// Name and IsExtinct of the accounting and other parameters that share one id, joined with
        /// ", ".
        /// </summary>
        private const string Parameters = "SELECT (SELECT DayStlmParamACCName || ' ' || IsExtinct FROM v_DayStlmParamACC WHERE DayStlmParamACCId = @Id)"
            + " || ', ' || (SELECT DayStlmParamOTHName || ' ' || IsExtinct FROM v_DayStlmParamOTH WHERE DayStlmParamOTHId = @Id)";

        public DataExchangeStockTests()
        {
            // xUnit builds a new instance for each test, so every test starts logged in as admin.
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void StockTransfersAuditPlansAndSettlementParametersAreAppliedThenChangedAndRemoved()
        {
            string key = Guid.NewGuid().ToString("N").Substring(0, 8);
            // One id serves both parameter tables, one past the highest in either, so it is free
            // in both; for example, a highest of 12 in DayStlmParamOTH and 15 in DayStlmParamACC
            // gives 16.
            int id = Convert.ToInt32(TestData.Read("SELECT ISNULL(MAX(Id), 0) + 1 FROM (SELECT Id FROM DayStlmParamOTH UNION ALL SELECT DayStlmParamACCId FROM DayStlmParamACC) p"));
            // A stock point made for this run, so the opening stock rows staged for it belong to
            // this test alone.
            TestData.Execute("INSERT INTO StockPoint (StockPointName, Type, CreatedOn) VALUES (@Key, 'G', localtimestamp)", "@Key", key);
            int point = Convert.ToInt32(TestData.Read("SELECT Id FROM StockPoint WHERE StockPointName = @Key", "@Key", key));
            // First package: two stock rows (7 at 100 is 700, 3 at 100 is 300), an advice of two
            // items, plan key1 with two item rows and plan key2 with none, and both parameters
            // live (0).
            DataExchangeTests.Stage(Event("OPNSTOCK", OpeningStock(new object[] { 1, "HOITM0001", point, 7, 100, 700 }, new object[] { 2, "HOITM0002", point, 3, 100, 300 })),
                Event("TRANSFER", Advice(key + "T", "HOITM0001", "HOITM0002")),
                Event("AUDITPLANASSIGN", AuditPlans(new[] { new object[] { key + "1", "Shirts " + key, "I", "Q", "B", 1, 1 }, new object[] { key + "2", "Store " + key, "A" } },
                    new object[] { key + "1", "HOITM0001" }, new object[] { key + "1", "HOITM0002" })),
                Event("STLMPARAMACC", SettlementParameters(id, "Bank deposit", 0)), Event("STLMPARAMOTH", SettlementParameters(id, "Weather", 0)));
            Assert.Contains("Synchronization complete.", DataExchangeTests.Synchronize());

            Assert.Equal("HOITM0001 7.000, HOITM0002 3.000", TestData.Read(Stock, "@Point", point));
            // Folds the advice into one string: status N, one packet, two item lines, the smallest
            // item name and an effective amount of 500 (5 at 100).
            Assert.Equal("N 1 2 Cotton Shirt Blue 500.00", TestData.Read("SELECT d.Status || ' ' || d.NoOfPackets || ' ' || COUNT(*) || ' ' || min(i.ItemName) || ' ' || max(i.AdviceEffAmt)"
                + " FROM v_GRCAdviceDoc d JOIN v_GRCAdviceItem i ON i.GRCAdviceDocId = d.GRCAdviceDocId WHERE d.GRCAdviceDocId = @Id GROUP BY d.Status, d.NoOfPackets", "@Id", key + "T"));
            Assert.Equal("Shirts " + key + " 2, Store " + key + " 0", TestData.Read(Plans, "@Key", key + "%"));
            Assert.Equal("Bank deposit 0, Weather 0", TestData.Read(Parameters, "@Id", id));

            // A settled day of the future and the store's unsent settlement event, reopened and dropped by STLMREMOVE.
            TestData.Execute("INSERT INTO POSStlm (StlmFor, Status) VALUES ('2030-01-02', 'S'); INSERT INTO EventTrack (SYS_EventType) VALUES ('SETTLEMENT')");
            // Second package: opening stock with only HOITM0001 (now 9), a second advice, key1
            // renamed with a single group row in place of its items, key2 removed, both parameters
            // made extinct, and a settlement removal from 01-Jan-30.
            DataExchangeTests.Stage(Event("OPNSTOCK", OpeningStock(new object[] { 1, "HOITM0001", point, 9, 100, 900 })),
                Event("AUTOTRANSFER", Advice(key + "A", "HOITM0003")),
                Event("AUDITPLANCHANGE", AuditPlans(new[] { new object[] { key + "1", "Shirts all " + key, "I", "Q", "B", 1, 1 } }, new object[] { key + "1", null, "Men" })),
                Event("AUDITPLANREMOVE", Add(new DataSet(), "AuditPlanRemove", "PARENTID", new object[] { key + "2" })),
                Event("STLMPARAMACC", SettlementParameters(id, "Bank deposit", 1)), Event("STLMPARAMOTH", SettlementParameters(id, "Weather", 1)),
                Event("STLMREMOVE", Add(new DataSet(), "POSStlm", "STLMFOR", new object[] { "01-Jan-30" })));
            Assert.Contains("Synchronization complete.", DataExchangeTests.Synchronize());

            // HOITM0002 is gone, so a resent opening stock replaces the point's rows rather than
            // merging with them.
            Assert.Equal("HOITM0001 9.000", TestData.Read(Stock, "@Point", point));
            Assert.Subset(new HashSet<string>(Views.GridTexts(Views.Show("GRAdviceListView"))), new HashSet<string> { key + "T", key + "A" });
            // Plan key2 is gone, and key1 now counts one assortment row: the change's group row
            // stands where the two item rows were.
            Assert.Equal("Shirts all " + key + " 1", TestData.Read(Plans, "@Key", key + "%"));
            Assert.Contains("Shirts all " + key, Views.GridTexts(Views.Show("AuditPlanList")));
            Assert.Equal("Bank deposit 1, Weather 1", TestData.Read(Parameters, "@Id", id));
            // The day settled (S) after the removal date is open (O) again, and no SETTLEMENT
            // event is left in EventTrack.
            Assert.Equal("O 0", TestData.Read("SELECT Status || ' ' || (SELECT COUNT(*) FROM EventTrack WHERE SYS_EventType = 'SETTLEMENT') FROM POSStlm WHERE StlmFor = '2030-01-02'"));
            // The settlement day carries no key, so it is deleted here; that lets a later run
            // insert it again.
            TestData.Execute("DELETE FROM POSStlm WHERE StlmFor = '2030-01-02'");
        }

        [Fact]
        public void AuditPlanChangeGoesOnPastAPlanTheStoreLacks()
        {
            string key = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The change names key0, which was never assigned, ahead of key1; Sync itself asserts
            // that the session completes.
            DataExchangeTests.Sync(Event("AUDITPLANASSIGN", AuditPlans(new[] { new object[] { key + "1", "Shirts " + key, "I", "Q", "B", 1, 1 } }, new object[] { key + "1", "HOITM0001" })),
                Event("AUDITPLANCHANGE", AuditPlans(new[] { new object[] { key + "0", "Unknown " + key, "I", "Q", "B", 1, 1 }, new object[] { key + "1", "Shirts all " + key, "I", "Q", "B", 1, 1 } })));

            // Plan key1 is still renamed past the unknown plan, and it has 0 rows because the
            // change sent no assortments.
            Assert.Equal("Shirts all " + key + " 0", TestData.Read(Plans, "@Key", key + "%"));
        }

        /// <summary>The store's opening stock as it stands, with the rows given (DetailEntryId ItemId StockPointId Qty Rate Amount).</summary>
        private static DataSet OpeningStock(params object[][] rows)
        {
            // Starts from the store's opening stock at every other point, so the package repeats
            // the stock as it stands and only the given point changes.
            Database db = DatabaseFactory.CreateDatabase("POSLiteSQL");
            DbCommand command = db.GetSqlStringCommand("SELECT DetailEntryId, ItemId, StockPointId, Qty, Rate, Amount, 1 AS IsInventoryItem FROM Stock WHERE StockType = 'OPN' AND StockPointId <> @Point");
            // The point comes from rows[0][2]. At least one row is needed, and every row should
            // name that same point.
            db.AddInParameter(command, "@Point", DbType.Int32, rows[0][2]);
            DataSet data = db.ExecuteDataSet(command);
            data.Tables[0].TableName = "Stock";
            foreach (object[] row in rows)
                data.Tables[0].Rows.Add(row.Concat(new object[] { 1 }).ToArray());
            // Empty master tables that have only an ID column.
            foreach (string table in new[] { "Division", "Section", "Department", "Article", "Item", "ItemPrice" })
                Add(data, table, "ID");
            return data;
        }

        /// <summary>A goods receive advice of one packet, five of each item at 100.</summary>
        private static DataSet Advice(string doc, params string[] items)
        {
            // NETAMT is 500 for each item, so an advice of two items totals 1000.
            DataSet data = Add(new DataSet(), "GRCAdviceDoc", "GRCADVICEDOCID DOCNO DOCDATE STOREREPLNSOURCEID REMARKS TRANSITDAYS DUEDATE NETAMT",
                new object[] { doc, doc, DateTime.Today.ToString("yyyy-MM-dd"), null, "From the warehouse", 2, null, 500 * items.Length });
            Add(data, "GRCAdvicePacket", "GRCADVICEPACKETID GRCADVICEDOCID PACKETNO PACKETDOCNO", new object[] { doc, doc, "1", doc });
            Add(data, "GRCAdviceItem", "GRCADVICEITEMID GRCADVICEDOCID GRCADVICEPACKETID ITEMID SENDQTY ADVICERATE ADVICEAMT ADVICECHGAMT ADVICETAXAMT ADVICEEFFAMT ADVICEEFFRATE LREMARKS",
                items.Select(i => new object[] { doc + i, doc, doc, i, 5, 100, 500, 0, 0, 500, 100 }).ToArray());
            Add(data, "GRCAdviceValue", "GRCADVICEDOCID DISPLAYORDER PARTICULARS VALUE ISTOTAL", new object[] { doc, 1, "Net", 500 * items.Length, 1 });
            Add(data, "GRCAdviceCharge", "GRCADVICEDOCID DISPLAYORDER CHARGEID FACTOR BASIS SIGN FORMULA ISTAX SOURCE CHARGEAMT CHARGEAPPAMT GSTCOMPONENT",
                new object[] { doc, 1, "", 0, "P", "+", "", 0, "", 0, 500 });
            // Empty tables that have only a doc id column.
            foreach (string table in new[] { "GRCAdviceChargeItem", "Division", "Section", "Department", "Article", "Item", "ItemPrice", "Charge" })
                Add(data, table, "GRCADVICEDOCID");
            return data;
        }

        /// <summary>Audit plans and their assortments (the plan's head office id, an item or groups).</summary>
        private static DataSet AuditPlans(object[][] plans, params object[][] assortments)
        {
            // A plan row with fewer values than columns, as key2 has, leaves the remaining columns
            // at their defaults.
            DataSet data = Add(new DataSet(), "AuditPlan", "PARENTID AUDITPLANNAME ASSORTMENTTYPE AUDITPLANBASIS AUDITPLANMODE POSTSTOCK ISMANDATORY", plans);
            return Add(data, "AuditPlanAssortment", "AUDITPLANPARENTID ITEMID DIVISION SECTION DEPARTMENT article CAT1 CAT2 CAT3 CAT4 CAT5 CAT6", assortments);
        }

        /// <summary>A settlement's accounting and other parameter (each event reads its own table), extinct or not.</summary>
        private static DataSet SettlementParameters(int id, string name, int extinct)
        {
            // Both parameter tables go into every settlement event, with the same id, name and
            // extinct flag.
            DataSet data = Add(new DataSet(), "DayStlmParamACC", "DAYSTLMPARAMACCID NAME SIGN DISPLAYORDER AUTO ISMANDATORY IsExtinct", new object[] { id, name, "-", 1, 0, 1, extinct });
            return Add(data, "DayStlmParamOTH", "DAYSTLMPARAMOTHID NAME TYPE LENGTH PRECISION ISMANDATORY IsExtinct ListVALUES VALIDATELIST", new object[] { id, name, "List", 10, 0, 0, extinct, "Sunny,Rainy", 1 });
        }
    }
}
