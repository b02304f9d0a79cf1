/*
 * Builds head-office site and allocation packages as DataSets from copies of the store's current
 * rows plus the test's own rows, applies them through synchronization, and checks the database and
 * several views. Each package builder takes a suffix and a removed flag of 0 or 1. The suffix goes
 * on the first test row of each master. With removed at 1, Take drops the second row (or the only
 * row) and several numbers rise by one. The checks then expect the first rows renamed and live,
 * and the dropped rows extinct or gone. Rows reads the store's tables, Add, Set and Take fill
 * package tables from space-separated column names, and Read runs a scalar query with an @id
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex.Windows.Forms.Composite;
using Xunit;
using static NPOS.Tests.DataExchangeTests;

namespace NPOS.Tests
{
    /// <summary>
    /// The site's composite events from the head office, applied by Synchronize Now: a site's publish
    /// (SITEPUBLISH) with its users and roles, profile, price lists, sources, sales persons, GST rates
    /// and coupon offers, then its reset (SITERESETMASTER) and change (SITECHANGE); the allocations
    /// of discounts, document schemes and layouts (ALLOCATIONASSIGN, then ALLOCATIONCHANGE). A site
    /// package holds every row of a master whose absence removes it: the store's own rows as they are
    /// (as the head office keeps them), and the test's rows.
    /// </summary>
    [Collection("Program database")]
    public class DataExchangeSitesTests
    {
        // The tables the site handlers read that these packages leave empty: their masters' own events have their tests (the
        // stock, advice, audit plan and settlement parameter tables wait for their objects).
        static readonly string[] Empty = ("GSTCharge VAT VATRANGE Discount DiscountBlockList DocScheme DocNumberScheme Currency CurrencyDeno MOP DayStlmParamOTH Reason"
            + " Division Section Department Article Item ItemPrice OPNDivision OPNSection OPNDepartment OPNArticle OPNItem AutoDivision AutoSection AutoDepartment AutoArticle AutoItem"
            + " TermCharge Charge GRCAdviceDoc GRCAdvicePacket GRCAdviceItem GRCAdviceValue GRCAdviceCharge GRCAdviceChargeItem AutoGRCAdviceDoc AutoGRCAdvicePacket AutoGRCAdviceItem"
            + " AutoGRCAdviceValue PromoAssmtInclude PromoAssmtExclude PromoMaster PromoDetail PromoSlab PromoBuy PromoApplicable PromoAssmtIncludeCoupon PromoAssmtExcludeCoupon"
            + " Stock ReportLayout AuditPlan AuditPlanAssortment MailEventConfig").Split(' ');

        /// <summary>
        /// xUnit makes a new instance per test, so each test logs in as the administrator first.
        /// </summary>
        public DataExchangeSitesTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void SitePackagesAddThenChangeAndRemoveTheStoresMasters()
        {
            // code is the unique name without its first five characters. It keys the rows with
            // text ids and is also the new user's name and city.
            string name = TestData.UniqueName("Site"), code = name.Substring(5);
            // The ids are fixed before any package is built, so the publish, reset and change all
            // address the same rows. Wherever a second row is sent, it uses the id plus one.
            int list = Next("PriceList", "PriceListId"), source = Next("StoreReplnSource"), hsn = Next("HSNSACMaster", "HSNSACMasterId"), offer = Next("CouponOffer");
            int role = Next("Role"), policy = Next("LocalPolicy"), menu = Next("RoleMenu"), server = Next("MailServer"), slab = Next("HSNSACSlab"), udf = Next("UDFConfigDetail", "CAST(UDFId AS int)");
            // The store's rows of each master are read once and named as the package's tables.
            // Aliases such as Id AS StoreId give the copies the column names the package uses.
            DataTable[] kept =
            {
                Rows("Store", "SELECT *, Id AS StoreId, GSTIN AS GSTINNo, BillingGSTIN AS BillingGSTINNo FROM Store"),
                Rows("StoreReplnSource", "SELECT *, GSTIN AS GSTINNo, ReturnPriceListId AS ReturnPriceListCode FROM v_StoreReplnSource"),
                Rows("StoreReplnSourceTerm", "SELECT * FROM StoreReplnSourceTerm"), Rows("PriceList", "SELECT * FROM v_PriceList"),
                Rows("PriceListAssortment", "SELECT * FROM PriceListAssortment"), Rows("Salesperson", "SELECT *, '' AS STD FROM v_SalesPerson"),
                Rows("OtherTax", "SELECT *, OtherTaxName AS Name FROM v_OtherTax"), Rows("OtherTaxRange", "SELECT * FROM OtherTaxRange"),
                Rows("PivotReportLayout", "SELECT * FROM v_PivotReportLayout WHERE ParentLayoutId IS NOT NULL"),
                Rows("ReportHeaderFooter", "SELECT Category AS LayoutCategory, Header1, Header2, Footer1, Footer2 FROM ReportHeaderFooter"),
                Rows("EMRConfiguration", "SELECT * FROM EMRConfiguration"), Rows("WebDBConfiguration", "SELECT * FROM WebDBConfiguration"),
            };
            // Builds one site package. For example, site(" new", 1) sends only the first price
            // list, named name + " new", and sets its assortment factor to 6.
            Func<string, int, DataSet> site = (suffix, removed) =>
            {
                DataSet data = new DataSet();
                // Each package gets fresh copies of the kept tables, so setting the store row
                // below never alters kept. Each name in Empty becomes a table with no columns or
                // rows.
                data.Tables.AddRange(kept.Select(table => table.Copy()).Concat(Empty.Select(table => new DataTable(table))).ToArray());
                // The store row's address becomes the name plus the suffix. StoreAddress reads it
                // back to tell which package was applied last; this needs the store to have a row.
                Set(data.Tables["Store"].Rows[0], "Address ContactPerson Email1", name + suffix, name, "store@example.com");
                // The second list's name never takes the suffix, so after the reset it is expected
                // to keep the plain name and read /1.
                Add(data, "PriceList", "PriceListId PriceListName PriceType DiscountMode DiscountBasis DiscountFactor IsExtinct",
                    Take(2 - removed, new object[] { list, name + suffix, "M", "D", "P", 5, 0 }, new object[] { list + 1, name, "M", "D", "P", 10, 0 }));
                // The first assortment's factor is 5 + removed, expected as 6.0000 after the
                // reset. The second list's assortment is dropped, so its count is expected as 0.
                Add(data, "PriceListAssortment", "PriceListAssortmentId PriceListId ItemId DiscountFactor",
                    Take(2 - removed, new object[] { list, list, "POSITEM01", 5 + removed }, new object[] { list + 1, list + 1, "POSITEM02", 10 }));
                Add(data, "StoreReplnSource", "StoreReplnSourceId Name City ShortName IsExtinct",
                    Take(2 - removed, new object[] { source, name + suffix, "Pune", "DX", 0 }, new object[] { source + 1, name, "Pune", "DX", 0 }));
                // There is one term, for the first source only, with factor 2 + removed; it is
                // expected as 3.0000.
                Add(data, "StoreReplnSourceTerm", "StoreReplnSourceId OperationLevel DisplayOrder ChargeId Factor Basis Sign Formula IsTax Source",
                    new object[] { source, "H", 1, "1", 2 + removed, "P", "+", "B", 0, "M" });
                // Sales persons are keyed by SpNo code and code + "B"; only the first name takes
                // the suffix.
                Add(data, "Salesperson", "SpNo FName LName City Gender IsExtinct",
                    Take(2 - removed, new object[] { code, name + suffix, "DX", "Pune", "M", 0 }, new object[] { code + "B", name, "DX", "Pune", "F", 0 }));
                // The policy is keyed by code and its value is 10 + removed, so 11 is expected
                // after the reset.
                Add(data, "MDMasterPolicy", "SYS_GROUP SYS_GROUPDISPLAYORDER SYS_DISPLAYORDER SYS_POLICYSETTINGCODE SYS_NAME SYS_DESCRIPTION SYS_DATATYPE SYS_TYPE"
                    + " SYS_MAXLENGTH SYS_MAXVALUE SYS_PRECISION SYS_Validlist SYS_MANDATORY SYS_DEFAULTVALUE SYS_CANCHANGE SYS_CANDELEGATE Value SYS_IsExtinct",
                    new object[] { "Head office", 90, 1, code, name, name, "N", "U", 0, 0, 0, "", 0, "0", 1, 1, 10 + removed, 0 });
                // The GST rate is keyed by code; IGST 12 + removed is expected as 13.000.
                Add(data, "GSTRate", "GSTRateId TaxName Remarks IGSTRate CGSTRate SGSTRate CessRate IsExtinct CreatedOn LastModifiedOn",
                    new object[] { code, name + suffix, "", 12 + removed, 6, 6, 0, 0 });
                Add(data, "HSNSACMaster", "HSNSACMasterId HSNSACCode Description IsExtinct CreatedOn LastModifiedOn", new object[] { hsn, hsn, name + suffix, 0 });
                // The detail ties the HSN master to the GST rate through the shared code.
                Add(data, "HSNSACDetail", "HSNSACDetailId HSNSACMasterId EffectiveDate GSTRateId Remarks SlabAppl SlabBasis",
                    new object[] { code, hsn, "2026-01-01", code, "", 1, "R" });
                // There are two slabs, from amounts 0 and 1000, and the reset keeps one.
                Add(data, "HSNSACSLABDetails", "HSNSACSlabId HSNSACDetailId HSNSACMasterId AmountFrom GSTRateId Remarks",
                    Take(2 - removed, new object[] { slab, code, hsn, 0, code, "" }, new object[] { slab + 1, code, hsn, 1000, code, "" }));
                // The additional cess is 1 + removed, expected as 2.000.
                Add(data, "GSTAddCessRate", "GSTAddCessRateID EffectiveDate GSTStateCode GSTRateID AddCessRate", new object[] { code, "2026-01-01", "27", code, 1 + removed });
                Add(data, "PTCHead", "PTCHEADID PTCHEADNAME PTCHEADMODE DESCRIPTION ISEXTINCT LASTMODIFIEDON", new object[] { code, name + suffix, "P", "", 0 });
                Add(data, "CouponOffer", "COUPONOFFERID NAME SHORTCODE DESCRIPTION ISSUETYPE IsExtinct ALLOWREDONPROMOITEM MINIMUMREDVALUE",
                    new object[] { offer, name + suffix, "DX", "", "B", 0, 0, 100 });
                // The coupon assortment ids are the offer id times 10 and that plus 1; offer 4
                // gives 40 and 41. One is expected after the reset.
                Add(data, "CouponAssrt", "COUPONASSRTID COUPONOFFERID ASSRTID", Take(2 - removed, new object[] { offer * 10, offer, code + "A" }, new object[] { offer * 10 + 1, offer, code + "B" }));
                Add(data, "UDFConfigDetail", "UDFId TableName ColumnName Prompt IsUnique IsMandatory ListValue IsEnabled DefaultValue DataType Description InputMask LookUpQuery",
                    new object[] { udf, code, "UDF1", name + suffix, 0, 0, "", 1, "", "S", "", "", "" });
                // The nulls in this row reach the table as DBNull through Set.
                Add(data, "MailServer", "MailServerId Name SmtpHost UserId Pwd Port Footer CreatedOn ModifiedOn MailFrom SendTimeOut RetryCount Usessl",
                    new object[] { server, name + suffix, "smtp.example.com", "", "", "25", "", null, null, "store@example.com", 30, 1, 0 });
                return data;
            };

            // The publish makes the users, roles and role policies anew: the store's own with the test's; an item of its
            // last item pass has its price.
            DataSet publish = site("", 0);
            // The publish also sends back the store's current policies, policy details, roles,
            // role menus, menu operations, users and loyalty settings, with aliases giving the
            // package column names.
            publish.Tables.AddRange(new[] { Rows("LocalPolicy", "SELECT *, Id AS LocalPolicyId FROM LocalPolicy"),
                Rows("LocalPolicyDetail", "SELECT *, Id AS LocalPolicyDetailId FROM LocalPolicyDetails"), Rows("Role", "SELECT *, Id AS RoleId FROM Role"),
                Rows("RoleMenu", "SELECT Id AS RoleMenuId, RoleId, MenuId AS MDMenuId FROM RoleMenu"),
                Rows("RoleMenuOperation", "SELECT RoleMenuId, AppOperationId AS MDAppOperationId FROM RoleMenuOperation"),
                Rows("AppUser", "SELECT *, EmployeeNo AS EmpNo, LastPasswordChangedOn AS LastPassChangedOn, '' AS District, '' AS State, '' AS Country, '' AS STD FROM v_AppUser"),
                Rows("LoyaltyConfiguration", "SELECT * FROM LoyaltyConfiguration") });
            Add(publish, "LocalPolicy", "LocalPolicyId LocalPolicyName Remarks", new object[] { policy, name, name });
            // The detail sets the test's policy code to 1 under the new local policy.
            Add(publish, "LocalPolicyDetail", "LocalPolicyDetailId LocalPolicyId PolicySettingCode Value", new object[] { Next("LocalPolicyDetails"), policy, code, "1" });
            Add(publish, "Role", "RoleId RoleName Description LocalPolicyId IsExtinct", new object[] { role, name, name, policy, 0 });
            // The test's operation borrows the first existing operation id, so the store must
            // already have a role menu operation; the same holds for the menu below.
            Add(publish, "RoleMenuOperation", "RoleMenuId MDAppOperationId", new object[] { menu, publish.Tables["RoleMenuOperation"].Rows[0]["MDAppOperationId"] });
            Add(publish, "RoleMenu", "RoleMenuId RoleId MDMenuId", new object[] { menu, role, publish.Tables["RoleMenu"].Rows[0]["MDMenuId"] });
            // The user is named code, has role role and city code. The check below reaches the
            // city's name through CityId and expects code.
            Add(publish, "AppUser", "UserName FullName Password IsActive IsExtinct EmpNo City District State Country RoleId",
                new object[] { code, name, "x", 1, 0, "DX1", code, "Pune", "Maharashtra", "India", role });
            Add(publish, "LoyaltyConfiguration", "ConfigName ConfigValue", new object[] { code, name });
            // The gateway's user name code is what the check reads from POSSmsGateway.
            Add(publish, "PosSmsGateway", "ID URL UserName Password Port CountryPrefix IncludeISDCode", new object[] { 1, "https://sms.example.com", code, "", "443", 91, 1 });
            Add(publish, "AutoItem", "ItemId Barcode Name ShortName ArticleId Cat1 Cat2 Cat3 Cat4 Cat5 Cat6 Cat7 Cat8 IsInventoryItem AllowPriceChangeInPOS UOM SaleFactor AutoQtyPopup VatCode MRP RSP",
                new object[] { code, code, name, name, null, null, null, null, null, null, null, null, null, 1, 0, "PCS", 1, 0, "VAT5", 100, 100 });
            // The price has RSP 95, which is read back as text 95.00.
            Add(publish, "ItemPrice", "ItemPriceId ItemId EffectiveDate MRP RSP IsExtinct", new object[] { code, code, "2026-01-01", 100, 95, 0 });
            Sync(new KeyValuePair<string, DataSet>("SITEPUBLISH", publish));

            Assert.Contains(code, Views.GridTexts(Views.Show("AppUserList")));
            Assert.Equal(name, StoreAddress());
            // The user's row yields role, city, policy, loyalty value, gateway user and price in
            // turn: name/code/name/name/code/95.00.
            Assert.Equal(string.Join("/", name, code, name, name, code, "95.00"), TestData.Read("SELECT r.RoleName + '/' + c.CityName + '/' + p.LocalPolicyName"
                + " + '/' + (SELECT ConfigValue FROM LoyaltyConfiguration WHERE ConfigName = @code) + '/' + (SELECT UserName FROM POSSmsGateway)"
                + " + '/' + (SELECT CAST(RSP AS varchar(10)) FROM ItemPrice WHERE Id = @code) FROM v_AppUser u"
                + " JOIN Role r ON r.Id = u.RoleId JOIN City c ON c.Id = u.CityId JOIN LocalPolicy p ON p.Id = r.LocalPolicyId WHERE u.UserName = @code", "@code", code));
            // The administrator logs in again after the publish has rewritten the users and roles.
            TestData.LogInAsAdmin();

            // The reset changes the first of each and leaves the second out; the change moves the store on.
            Sync(new KeyValuePair<string, DataSet>("SITERESETMASTER", site(" new", 1)), new KeyValuePair<string, DataSet>("SITECHANGE", site(" changed", 1)));
            // The address ends in " changed", showing SITECHANGE was applied after
            // SITERESETMASTER.
            Assert.Equal(name + " changed", StoreAddress());
            string listQuery = "SELECT CONCAT(PriceListName, '/', IsExtinct) FROM PriceList WHERE PriceListId = @id";
            string sourceQuery = "SELECT CONCAT(StoreReplnSourceName, '/', CAST(IsExtinct AS int)) FROM StoreReplnSource WHERE Id = @id";
            string personQuery = "SELECT CONCAT(FName, '/', CAST(IsExtinct AS int)) FROM SalesPerson WHERE SpNo = @id";
            // First rows are live (/0) and second rows extinct (/1). The lists and sources take
            // the change's suffix, the sales persons the reset's suffix.
            Assert.Equal(new[] { " changed/0", "/1", " changed/0", "/1", " new/0", "/1" }.Select(suffix => name + suffix),
                new[] { Read(listQuery, list), Read(listQuery, list + 1), Read(sourceQuery, source), Read(sourceQuery, source + 1), Read(personQuery, code), Read(personQuery, code + "B") });
            // These masters are expected to keep the reset's names.
            Assert.All(new[] { Read("SELECT Name FROM CouponOffer WHERE Id = @id", offer), Read("SELECT Name FROM MailServer WHERE Id = @id", server),
                Read("SELECT PTCHeadName FROM PTCHead WHERE Id = @id", code), Read("SELECT Prompt FROM UDFConfigDetail WHERE UDFId = @id", udf.ToString()),
                Read("SELECT TaxName FROM GSTRate WHERE GSTRateId = @id", code), Read("SELECT Description FROM HSNSACMaster WHERE HSNSACMasterId = @id", hsn) },
                text => Assert.Equal(name + " new", text));
            // The assortments and terms of the lists and sources, the slabs and coupon assortments left, the rates and policy value.
            Assert.Equal("6.0000 0 3.0000 1 1 13.000 2.000 11", Read("SELECT CONCAT((SELECT DiscountFactor FROM PriceListAssortment WHERE PriceListId = @id), ' ',"
                + " (SELECT COUNT(*) FROM PriceListAssortment WHERE PriceListId = @id + 1), ' ', (SELECT Factor FROM StoreReplnSourceTerm WHERE StoreReplnSourceId = @source), ' ',"
                + " (SELECT COUNT(*) FROM HSNSACSlab WHERE HSNSACMasterId = @hsn), ' ', (SELECT COUNT(*) FROM CouponAssrt WHERE CouponOfferId = @offer), ' ',"
                + " (SELECT IGSTRate FROM GSTRate WHERE GSTRateId = @code), ' ', (SELECT AddCessRate FROM GSTAddCessRate WHERE GSTAddCessRateID = @code), ' ',"
                + " (SELECT Value FROM MDMasterPolicy WHERE PolicySettingCode = @code))", list, "@source", source.ToString(), "@hsn", hsn, "@offer", offer, "@code", code));
        }

        [Fact]
        public void AllocationPackagesAddThenChangeAndExtinctDiscountsSchemesAndLayouts()
        {
            // code drops the first eleven characters of the unique name and keys the header and
            // mail event rows.
            string name = TestData.UniqueName("Allocation"), code = name.Substring(11);
            // The pivot id is the next free ParentLayoutId, and the layout id is the next free
            // LayoutId.
            int discount = Next("Discount"), scheme = Next("DocScheme"), layout = Next("ReportLayout", "LayoutId"), pivot = Next("PivotReportLayout", "ParentLayoutId");
            // An allocation holds the store's discounts, schemes, layouts and headers; those left out are extincted or removed.
            DataTable[] kept =
            {
                Rows("Discount", "SELECT *, DiscountName AS Name FROM v_discount"), Rows("DocNumberScheme", "SELECT *, DocSchemeName AS Name FROM v_DocScheme"),
                Rows("ReportLayout", "SELECT * FROM v_ReportLayout"), Rows("PivotReportLayout", "SELECT * FROM v_PivotReportLayout WHERE ParentLayoutId IS NOT NULL"),
                Rows("ReportHeaderFooter", "SELECT Category AS LayoutCategory, Header1, Header2, Footer1, Footer2 FROM ReportHeaderFooter"),
            };
            // Both test layouts reuse the stored bytes of the POSInvoice layout, so one by that
            // name must exist.
            byte[] zip = (byte[])TestData.Read("SELECT LayoutData FROM v_ReportLayout WHERE LayoutName = 'POSInvoice'");
            // Builds an allocation package in the same way as the site package. The pivot layout,
            // header and block list have one row each, which Take(1 - removed) drops in the change
            // round.
            Func<string, int, DataSet> allocation = (suffix, removed) =>
            {
                DataSet data = new DataSet();
                // Only the kept copies are added here; the other tables are made by Add.
                data.Tables.AddRange(kept.Select(table => table.Copy()).ToArray());
                Add(data, "Discount", "DiscountId Name Factor Basis ApplicableAt AppliesTo IsExtinct IsChangeableAtPos",
                    Take(2 - removed, new object[] { discount, name + suffix, 10, "P", "M", "POSBILL", 0, 0 }, new object[] { discount + 1, name, 5, "P", "I", "POSBILL", 0, 0 }));
                Add(data, "DocNumberScheme", "DocSchemeId Name MenuName PrefixFormat SeqStartFrom SeqSegmentLength SeqPaddingChar ResetType IsExtinct",
                    Take(2 - removed, new object[] { scheme, name + suffix, "POS Bill", "DX/", 1, 5, "0", "S", 0 }, new object[] { scheme + 1, name, "POS Order", "DXO/", 1, 5, "0", "S", 0 }));
                Add(data, "ReportLayout", "LayoutId LayoutName Category Extinct PrintingMode PrintingVersion ReportType LayoutData",
                    Take(2 - removed, new object[] { layout, name + suffix, "Invoice", 0, "G", "2.0", "POSInvoice", zip }, new object[] { layout + 1, name, "Invoice", 0, "T", "2.0", "POSInvoice", zip }));
                Add(data, "PivotReportLayout", "ParentLayoutId SubCategory LayoutName LayoutData PageOrientation PageSize ShowGraph",
                    Take(1 - removed, new object[] { pivot, "SaleAnalysis", name, "<PivotLayout />", "Landscape", "A4", 0 }));
                // The header's category is code, which the checks count by.
                Add(data, "ReportHeaderFooter", "LayoutCategory Header1 Footer1", Take(1 - removed, new object[] { code, name, name }));
                Add(data, "DiscountBlockList", "DiscountBlockListId DiscountId ItemId Division Section Department Article Cat1 Cat2 Cat3 Cat4 Cat5 Cat6 Desc1 Desc2 Desc3 Desc4 Desc5 Desc6",
                    Take(1 - removed, new object[] { discount * 10, discount, "POSITEM01" }));
                // Both mail events are always sent, and only the first subject takes the suffix,
                // which the final check reads.
                Add(data, "MailEventConfig", "EventName MailSubject MailBody CC BCC ReplyTo", new object[] { code, name + suffix, name }, new object[] { code + "B", name, name });
                return data;
            };

            Sync(new KeyValuePair<string, DataSet>("ALLOCATIONASSIGN", allocation("", 0)));
            // After the assign, one block list row, one pivot layout and one header are expected.
            Assert.Equal("1 1 1", Read("SELECT CONCAT((SELECT COUNT(*) FROM DiscountBlockList WHERE DiscountId = @id), ' ', (SELECT COUNT(*) FROM v_PivotReportLayout WHERE ParentLayoutId = @pivot),"
                + " ' ', (SELECT COUNT(*) FROM ReportHeaderFooter WHERE Category = @code))", discount, "@pivot", pivot, "@code", code));

            Sync(new KeyValuePair<string, DataSet>("ALLOCATIONCHANGE", allocation(" new", 1)));
            Assert.Contains(name + " new", Views.GridTexts(Views.Show("DiscountListView")));
            Assert.Contains(name + " new", Views.GridTexts(Views.Show("DocumentNumberingSchemeListView")));
            string discountQuery = "SELECT CONCAT(DiscountName, '/', CAST(IsExtinct AS int)) FROM Discount WHERE Id = @id", schemeQuery = "SELECT CONCAT(DocSchemeName, '/', CAST(IsExtinct AS int)) FROM DocScheme WHERE Id = @id";
            string layoutQuery = "SELECT CONCAT(LayoutName, '/', Extinct) FROM v_ReportLayout WHERE LayoutId = @id";
            // For discounts, schemes and layouts, the first row is renamed and live and the second
            // is marked extinct.
            Assert.Equal(new[] { " new/0", "/1", " new/0", "/1", " new/0", "/1" }.Select(suffix => name + suffix),
                new[] { Read(discountQuery, discount), Read(discountQuery, discount + 1), Read(schemeQuery, scheme), Read(schemeQuery, scheme + 1), Read(layoutQuery, layout), Read(layoutQuery, layout + 1) });
            // After the change the block list, pivot layout and header counts fall to 0, and the
            // mail subject carries " new".
            Assert.Equal("0 0 0 " + name + " new", Read("SELECT CONCAT((SELECT COUNT(*) FROM DiscountBlockList WHERE DiscountId = @id), ' ', (SELECT COUNT(*) FROM v_PivotReportLayout WHERE ParentLayoutId = @pivot),"
                + " ' ', (SELECT COUNT(*) FROM ReportHeaderFooter WHERE Category = @code), ' ', (SELECT MailSubject FROM MailEventConfig WHERE EventName = @code))", discount, "@pivot", pivot, "@code", code));
        }

        /// <summary>The store's address as My Store shows it.</summary>
        private static string StoreAddress()
        {
            // Opens My Store, reads its address box and closes the view, so nothing stays open for
            // the next step.
            ViewPart view = Views.Show("MyStoreView");
            string address = Views.Find<Control>(view, "txtAddress").Text;
            Views.Press(view, "btnClose");
            return address;
        }

        /// <summary>The SQL's value for the id (and the further parameters, name, value...), as text.</summary>
        private static string Read(string sql, object id, params object[] parameters)
        {
            // Puts @id and its value first and then any further name/value pairs. Convert.ToString
            // turns a null or DBNull result into an empty string.
            return Convert.ToString(TestData.Read(sql, new object[] { "@id", id }.Concat(parameters).ToArray()));
        }

        /// <summary>The store's rows that the SQL reads, as a package's table of the name.</summary>
        private static DataTable Rows(string table, string sql)
        {
            // Reads through the Enterprise Library database named POSLiteSQL. The first result
            // table is copied so it is free to join another DataSet, since a DataTable can belong
            // to only one.
            DataTable rows = DatabaseFactory.CreateDatabase("POSLiteSQL").ExecuteDataSet(CommandType.Text, sql).Tables[0].Copy();
            rows.TableName = table;
            return rows;
        }

        /// <summary>Adds the rows to the package's table (made when missing), each holding the values of the columns (space-separated) in turn.</summary>
        private static void Add(DataSet data, string table, string columns, params object[][] rows)
        {
            // Reuses the table when the package already has it, such as a kept copy, so the test
            // rows follow the store's rows.
            DataTable rowsTable = data.Tables.Contains(table) ? data.Tables[table] : data.Tables.Add(table);
            // Adds only the missing columns. With no type given they are string columns; the kept
            // copies keep their own types.
            foreach (string column in columns.Split(' ').Where(column => !rowsTable.Columns.Contains(column)))
                rowsTable.Columns.Add(column);
            // With no rows given, the table and its columns still exist but stay empty.
            foreach (object[] values in rows)
            {
                DataRow row = rowsTable.NewRow();
                Set(row, columns, values);
                rowsTable.Rows.Add(row);
            }
        }

        private static void Set(DataRow row, string columns, params object[] values)
        {
            // Values fill the named columns in order, with null stored as DBNull. Columns past the
            // last value keep their defaults.
            string[] names = columns.Split(' ');
            for (int i = 0; i < values.Length; i++)
                row[names[i]] = values[i] ?? DBNull.Value;
        }

        private static object[][] Take(int count, params object[][] rows)
        {
            // Keeps the first count rows: 2 - removed keeps both rows at 0 and the first at 1, and
            // a count of 0 gives an empty array.
            return rows.Take(count).ToArray();
        }
    }
}
