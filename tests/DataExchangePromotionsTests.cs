/*
 * Feeds head-office packages for a promotion, a loyalty card with one benefit and two gift voucher
 * leaves through staging and a synchronization, then reads the results back from the database and
 * the applicable-promotion list view. The main test runs two rounds against the same promotion id
 * and card number. The first round stages three events together. The second stages a reset of the
 * promotion with one line and one slab, plus a card change whose benefit table has no rows.
 * Promotion and Card build the packages as DataSets, and Rows folds each round's outcome into one
 * space-separated string that a single comparison checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;
using static NPOS.Tests.DataExchangeTests;

namespace NPOS.Tests
{
    /// <summary>
    /// Promotions, loyalty cards and gift vouchers from the head office, applied by Synchronize Now:
    /// a promotion with its lines, slabs, buy and applicability (PROMOCHANGE), a card with its
    /// benefit (CARDSEND) and two voucher leaves (GVALLOCATE); then the promotion reset with one
    /// line and slab left (SITERESETPROMO) and the card's holder changed, its benefits removed
    /// (CARDINFOCHANGE).
    /// </summary>
    [Collection("Program database")]
    public class DataExchangePromotionsTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test starts by logging in as the
        /// administrator.
        /// </summary>
        public DataExchangePromotionsTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void PromotionCardAndVouchersAreAppliedThenChangedAndRemoved()
        {
            // The id is one above the highest id found in PromoMaster and PromoApplicable
            // together, so the same value can serve as both the master id and the applicability
            // id. ISNULL gives 1 when both tables are empty; with highest ids 7 and 12 the id is
            // 13.
            int id = Convert.ToInt32(TestData.Read("SELECT ISNULL(MAX(Id), 0) + 1 FROM (SELECT Id FROM PromoMaster UNION ALL SELECT Id FROM PromoApplicable) i"));
            // The two leaves take leaf and leaf + 1, both above every existing GVLeaves id.
            int leaf = Convert.ToInt32(TestData.Read("SELECT ISNULL(MAX(GVLeavesId), 0) + 1 FROM GVLeaves"));
            // The card number is the first 12 hex digits of a new GUID, so every run uses a new
            // card. It is also the voucher booklet number and the prefix of both voucher numbers.
            string name = TestData.UniqueName("Promo"), card = Guid.NewGuid().ToString("N").Substring(0, 12);
            // The benefit row ties the card to the benefit id "B" plus the card number, effective
            // today and flagged 1 in ISACTIVE.
            DataSet cardSent = Card(card, "Rao", new object[] { card, "B" + card, "1", DateTime.Today.ToString("yyyy-MM-dd"), 1 });
            // The benefit's id matches the BENEFITID of the card benefit above, which links the
            // two rows.
            Add(cardSent, "LPBENEFIT", "LPBENEFITID BENEFIT BENEFITMODE DISFACTOR DESCRIPTION PNTAMOUNTSPEND PNTPOINTEARNED PNTPOINTREDEEM PNTAMOUNTREWARD ISAPPLONBILLPROMOITEM ROUNDBASIS ROUNDMULTIPLES ROUNDLIMIT ISAPPLICABLEFORPROMOITEM ISOTPENABLED",
                new object[] { "B" + card, "Ten off", "D", 10 });
            // The leaves share the card number as booklet, are worth 500 each and take sequence 1
            // and 2; the check below counts exactly these two.
            DataSet leaves = Add(new DataSet(), "GVLeaves", "GVLEAVESID GVNo GVBookletNo VALUE seq GVCATEGORYNAME GVNOUDF EXPIRESON VALIDITYDAYS",
                new object[] { leaf, card + "-1", card, 500, 1 }, new object[] { leaf + 1, card + "-2", card, 500, 2 });
            // The three events are staged first and then applied together by one synchronization.
            DataExchangeTests.Stage(Event("PROMOCHANGE", Promotion(id, name, "O", 2)), Event("CARDSEND", cardSent), Event("GVALLOCATE", leaves));
            DataExchangeTests.Synchronize();

            Assert.Contains(name, Views.GridTexts(Views.Show("ApplicablePromoListView")));
            // After the first round: status O, priority 5, two lines, two slabs, one buy, one card
            // benefit, holder Rao.
            Assert.Equal("O 5 2 2 1 1 Rao", Rows(id, card));
            // Both leaves must exist with booklet and value intact.
            Assert.Equal(2, Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM GVLeaves WHERE GVBookletNo = @Booklet AND Value = 500", "@Booklet", card)));

            // The list check below passes only if the reset put this new name on the promotion.
            string renamed = TestData.UniqueName("Promo");
            // The change package names the holder Menon and carries an LPCARDBENEFIT table with no
            // rows.
            DataSet cardChanged = Card(card, "Menon");
            // LPBENEFIT appears with its id column only and no rows.
            Add(cardChanged, "LPBENEFIT", "LPBENEFITID");
            // The reset keeps the id but sends status C and one line, so one of the two lines and
            // one of the two slabs are expected to go.
            DataExchangeTests.Stage(Event("SITERESETPROMO", Promotion(id, renamed, "C", 1)), Event("CARDINFOCHANGE", cardChanged));
            DataExchangeTests.Synchronize();

            Assert.Contains(renamed, Views.GridTexts(Views.Show("ApplicablePromoListView")));
            // After the reset: status C, priority still 5, one line, one slab, the one buy, no
            // card benefits, holder Menon.
            Assert.Equal("C 5 1 1 1 0 Menon", Rows(id, card));
        }

        [Fact]
        public void CardSendOfOnlyACardStoresTheCard()
        {
            string card = Guid.NewGuid().ToString("N").Substring(0, 12);
            DataSet cardSent = Card(card, "Rao");
            // Removing both child tables leaves LPCARD alone in the package. The test shows a card
            // is stored even without its benefit tables.
            cardSent.Tables.Remove("LPBENEFITEXPDETAIL");
            cardSent.Tables.Remove("LPCARDBENEFIT");
            DataExchangeTests.Sync(Event("CARDSEND", cardSent));

            // LPCard keys the card by its number in Id.
            Assert.Equal("Rao", TestData.Read("SELECT LName FROM LPCard WHERE Id = @Card", "@Card", card));
        }

        /// <summary>The promotion's status and priority, its line, slab and buy counts, the card's benefits and holder.</summary>
        private static string Rows(int id, string card)
        {
            // STR(n, 1) prints each number in one character, so each count must stay below 10 to
            // show as a digit; a wider number comes out as *. Because the string is joined with +,
            // a missing applicability row or holder makes the whole result NULL under SQL Server's
            // default null handling.
            return (string)TestData.Read("SELECT a.Status + ' ' + STR(m.Priority, 1) + ' ' + STR((SELECT COUNT(*) FROM PromoDetail WHERE PromoMasterId = @Id), 1)"
                + " + ' ' + STR((SELECT COUNT(*) FROM PromoSlab WHERE PromoMasterId = @Id), 1) + ' ' + STR((SELECT COUNT(*) FROM PromoBuy WHERE PromoMasterId = @Id), 1)"
                + " + ' ' + STR((SELECT COUNT(*) FROM LPCardBenefit WHERE CardNo = @Card), 1) + ' ' + (SELECT LName FROM LPCard WHERE Id = @Card)"
                + " FROM PromoMaster m JOIN PromoApplicable a ON a.PromoMasterId = m.Id WHERE m.Id = @Id", "@Id", id, "@Card", card);
        }

        /// <summary>A promotion of one assortment (a division's items) with as many lines and slabs as given.</summary>
        private static DataSet Promotion(int id, string name, string status, int lines)
        {
            DataSet data = new DataSet();
            // The master's number is P plus the id, and the master takes the given name.
            Add(data, "PromoMaster", "PROMOMASTERID NO NAME TYPE DESCRIPTION BUYASSORTMENTID BUYASSORTMENTNAME BUYPOOLTYPE BASIS FORCARDHOLDERS ADVTMEDIA CATEGORY CHARGETAXEXTRA BUYFACTORTYPE EXTRACHGBASIS EXTRACHGFACTOR DISCAPPORTION",
                new object[] { id, "P" + id, name, "I" });
            // The include assortment, A plus the id, covers the division Men. It is the same
            // assortment the buy row names.
            Add(data, "PromoAssmtInclude", "AssortmentId Division", new object[] { "A" + id, "Men" });
            // The exclude table is sent with one column and no rows.
            Add(data, "PromoAssmtExclude", "assortmentId");
            // There is only one buy row, with factor 2, so the buy count in Rows stays 1 in both
            // rounds.
            Add(data, "PromoBuy", "PromoMasterId AssortmentId AssortmentName Factor PromoBuyId", new object[] { id, "A" + id, "Buy", 2 });
            // The applicability row reuses the promotion id as its own id, with priority 5. It
            // runs from yesterday to 30 days ahead, so it is current whenever the test runs.
            Add(data, "PromoApplicable", "PROMOAPPLICABLEID PROMOMASTERID STATUS PRIORITY STARTDATE ENDDATE ACTIVATIONTYPE STARTTIME ENDTIME CLOSURECOMMENT",
                new object[] { id, id, status, 5, DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), DateTime.Today.AddDays(30).ToString("yyyy-MM-dd") });
            // There is one detail line per count; with lines = 2 these are seq 1 "Buy 1 get 1
            // free" and seq 2 "Buy 2 get 1 free".
            Add(data, "PromoDetail", "PROMOMASTERID SEQ LINEBENEFIT", Enumerable.Range(1, lines).Select(i => new object[] { id, i, "Buy " + i + " get 1 free" }).ToArray());
            // There are as many slabs as lines, and slab i covers i*1000 to i*1000+999. With two
            // lines that gives 1000 to 1999 and 2000 to 2999.
            Add(data, "PromoSlab", "PROMOMASTERID slabRangeFrom slabRangeTo SIMPLEFACTOR GETBENEFITCODE getBenefitName getVoucherName getVoucherShortDesc getVoucherTextToPrint getFactor getMethod getPoolType getAssortmentId getAssortmentName getAutoInclude discountType discountFactor discountPriceBasis",
                Enumerable.Range(1, lines).Select(i => new object[] { id, i * 1000, i * 1000 + 999 }).ToArray());
            return data;
        }

        /// <summary>A card and its holder's last name, with the card's benefit rows given.</summary>
        private static DataSet Card(string card, string lastName, params object[][] benefits)
        {
            // Every card has status A, seq 1 and first name Asha; only the last name varies
            // between packages.
            DataSet data = Add(new DataSet(), "LPCARD", "cardno status seq fname lname salutation mname profession religion gender DOB spouseName DOA address district city pin state country phone1 phone2 mobile email memberSince validityinmonths validupto remarks receiveMessage prefCommunicationMode",
                new object[] { card, "A", 1, "Asha", lastName });
            // Each card package carries an empty LPBENEFITEXPDETAIL table.
            Add(data, "LPBENEFITEXPDETAIL", "LPBENEFITEXPDETAILID");
            // With no benefits given, LPCARDBENEFIT is present but empty, and the change round
            // expects this to leave the card with no benefits.
            return Add(data, "LPCARDBENEFIT", "CARDNO BENEFITID LPCARDBENEFITDETAILID EFFECTIVEFROM ISACTIVE", benefits);
        }
    }
}
