/*
 * Runs pairs of packages through Sync and reads back the stored rows to check how masters and
 * layouts are added, changed and extincted. In the masters case one lambda builds both packages:
 * its suffix and extinct arguments make the first call add two rows of each master under one name
 * and the second rename the first row and extinct, drop or remove the second. The read function
 * turns a fixed list of table, name column and id into name/extinct strings, so a single assertion
 * checks a whole round. The layout case does the same for report and pivot layouts, and a third
 * case checks that MOPASSIGN keeps a fractional exchange rate.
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
    /// The head office's masters and layouts as Synchronize Now applies their packages: a package adds
    /// rows under the head office's ids, a second changes one and extincts (or leaves out) the other.
    /// </summary>
    [Collection("Program database")]
    public class DataExchangeMastersTests
    {
        public DataExchangeMastersTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void MasterPackagesAddChangeAndExtinctTheirRows()
        {
            // Each master's two rows take the id from Next and the one after it, for example
            // charge and charge + 1.
            int charge = Next("Charge"), mop = Next("MOP"), currency = Next("Currency"), discount = Next("Discount"), scheme = Next("DocScheme");
            string vat = TestData.UniqueName("V"), tax = TestData.UniqueName("T"), name = TestData.UniqueName("DX");
            // The INR currency's id, used as CurrencyId of both MOP rows.
            object inr = TestData.Read("SELECT Id FROM Currency WHERE ShortCode = 'INR'");
            // The first package adds two rows of each (extinct 0), the second renames the first and extincts the other.
            Func<string, int, KeyValuePair<string, DataSet>[]> masters = (suffix, extinct) => new[]
            {
                Event("CHARGECHANGE", "Charge", new[] { "ChargeId", "Name", "Basis", "Factor", "Sign", "OperationLevel", "IsExtinct", "IsRoundOff", "IsTax", "Source", "GSTCOMPONENT" },
                    new object[] { charge, name + suffix, "A", 50, "+", "H", 0 }, new object[] { charge + 1, name, "P", 2, "+", "L", extinct }),
                Event("MOPCHANGE", "MOP", new[] { "MOPId", "MOPName", "Shortcode", "Type", "CurrencyId", "DisplayOrder", "IsExtinct", "AllowMultiLine", "PreventOverTendering", "IsDenoApplicable",
                        "IsSettlementApplicable", "MOPCCComPercent", "BlockPromotionMode", "RESTRICTBENEFIT", "ALLOWNEGATIVETENDER", "ALLOWGLOBALISSUERECEIVE", "MOP_WALLET_CONFIG",
                        "SITE_WALLET_CONFIG", "PluginAssemblyName", "PlugInClassName", "PlugInMethodName", "IsCountApplicable" },
                    new[] { new object[] { mop, name + suffix, "DX1", "CHQ", inr, 8, 0 }, new object[] { mop + 1, name, "DX2", "CHQ", inr, 9, 0 } }.Take(2 - extinct).ToArray()),
                With(Event("CURRENCYCHANGE", "Currency", new[] { "CurrencyId", "Name", "Shortcode", "Symbol", "ExchangeRate", "IsExtinct", "IsBase", "DecimalSymbol", "DecimalPlace", "ShowInMillions" },
                        new object[] { currency, name + suffix, "DXC", "D", 80, 0 }),
                    "CurrencyDeno", new[] { "CurrencyId", "Denomination", "PerUnitValue" }, new object[] { currency, "Note", 10 + extinct }),
                With(Event("DISCOUNTCHANGE", "Discount", new[] { "DiscountId", "Name", "Factor", "Basis", "ApplicableAt", "AppliesTo", "IsExtinct", "IsChangeableAtPos", "MaxDiscAmt", "DiscApplMinBillValue" },
                        new object[] { discount, name + suffix, 10, "P", "M", "POSBILL", 0 }, new object[] { discount + 1, name, 5, "P", "I", "POSBILL", extinct }),
                    "DiscountBlockList", new[] { "DiscountBlockListId", "DiscountId", "ItemId", "Division", "Section", "Department", "Article", "Cat1", "Cat2", "Cat3", "Cat4", "Cat5", "Cat6",
                        "Desc1", "Desc2", "Desc3", "Desc4", "Desc5", "Desc6" }, new[] { new object[] { discount * 10, discount + 1, "POSITEM01" } }.Take(1 - extinct).ToArray()),
                Event("DOCSCHEMECHANGE", "DocNumberScheme", new[] { "DocSchemeId", "Name", "MenuName", "PrefixFormat", "SeqStartFrom", "SeqSegmentLength", "SeqPaddingChar", "ResetType", "IsExtinct",
                        "SuffixFormat", "ResetDay", "ResetMonth", "SampleNo", "IsGlobalUnique" },
                    new object[] { scheme, name + suffix, "POS Bill", "DX/", 1, 5, "0", "S", 0 }, new object[] { scheme + 1, name, "POS Order", "DXO/", 1, 5, "0", "S", extinct }),
                // A VAT event holds every VAT code of the store (the others are extincted): the seed's VAT5 as it is.
                With(With(With(Event("VATCHANGE", "VAT", new[] { "VATID", "VATCODE", "NAME", "Description", "Rate", "IsExtinct", "RangeAppl", "Basis", "EffectiveDate" },
                                new[] { new object[] { "VAT5", "VAT5", "VAT 5%", "VAT 5% on the selling price", 5, 0, 0, "R", "2026-01-01" }, new object[] { vat, vat, name + suffix, name, 12, 0, 1, "R" },
                                    new object[] { vat + "B", vat + "B", name, name, 18, 0, 0, "R" } }.Take(3 - extinct).ToArray()),
                            "VATRANGE", new[] { "VATID", "RANGEDESC", "RANGEFROM", "RANGETO", "RATE" }, new object[] { vat, "Up to 1000", 0, 1000, 5 + extinct }),
                        "OtherTax", new[] { "TAXID", "TAXCODE", "NAME", "DESCRIPTION", "RATE", "ISEXTINCT", "TAXGROUPID", "RANGEAPPL", "BASIS", "FORMAPPLICABLE", "TRADEGROUPID", "EFFECTIVEDATE" },
                        new object[] { tax, tax, name + suffix, name, 2, 0, "DXGROUP" }),
                    "OtherTaxRange", new[] { "TAXID", "RANGEDESC", "RANGEFROM", "RANGETO", "RATE" }),
            };
            // Table, name column and id of each row to read back, in the order of the expected
            // strings in the second round's assertion; the currency and the other tax have one row
            // each, while the removed MOP and the left-out VAT code are still read.
            object[][] rows =
            {
                new object[] { "Charge", "ChargeName", charge }, new object[] { "Charge", "ChargeName", charge + 1 }, new object[] { "MOP", "MOPName", mop }, new object[] { "MOP", "MOPName", mop + 1 },
                new object[] { "Currency", "CurrencyName", currency }, new object[] { "Discount", "DiscountName", discount }, new object[] { "Discount", "DiscountName", discount + 1 },
                new object[] { "DocScheme", "DocSchemeName", scheme }, new object[] { "DocScheme", "DocSchemeName", scheme + 1 }, new object[] { "VAT", "VATName", vat },
                new object[] { "VAT", "VATName", vat + "B" }, new object[] { "OtherTax", "OtherTaxName", tax },
            };
            // Each row as "name/extinct".
            Func<IEnumerable<string>> read = () => rows.Select(r => Convert.ToString(TestData.Read("SELECT " + r[1] + " + '/' + CAST(CAST(IsExtinct AS int) AS varchar(1)) FROM " + r[0] + " WHERE Id = @id", "@id", r[2])));

            // First round: the suffix is empty and extinct is 0, so both rows of each master carry
            // the bare name with IsExtinct 0.
            Sync(masters("", 0));
            // Every entry reads as name/0, the second rows included.
            Assert.All(read(), row => Assert.Equal(name + "/0", row));
            // The block list row ties the second discount to item POSITEM01.
            Assert.Equal(1, TestData.Read("SELECT COUNT(*) FROM DiscountBlockList WHERE DiscountId = @id AND ItemId = 'POSITEM01'", "@id", discount + 1));

            // The second MOP is removed (MOPREMOVE), the second VAT left out of its event.
            Sync(masters(" new", 1).Concat(new[] { Event("MOPREMOVE", "MOP Remove", new[] { "MOPId" }, new object[] { mop + 1 }) }).ToArray());
            // Second round traced: each first row reads name + ' new/0', while each second row
            // keeps the bare name and reads '/1', whether it was extincted in its event (charge,
            // discount, scheme), removed by MOPREMOVE, or left out of the VAT event.
            Assert.Equal(new[] { " new/0", "/1", " new/0", "/1", " new/0", " new/0", "/1", " new/0", "/1", " new/0", "/1", " new/0" }.Select(s => name + s), read());
            // The values that depend on extinct each moved by one: the denomination value from 10
            // to 11 and the VAT range rate from 5 to 6, and the block list row dropped by Take(1 -
            // extinct) is gone, so the count is 0.
            Assert.Equal(new object[] { 11m, 6m, 0 }, new[] { TestData.Read("SELECT PerUnitValue FROM CurrencyDeno WHERE CurrencyId = @id", "@id", currency),
                TestData.Read("SELECT Rate FROM VATRange WHERE VATId = @id", "@id", vat), TestData.Read("SELECT COUNT(*) FROM DiscountBlockList WHERE DiscountId = @id", "@id", discount + 1) });
        }

        [Fact]
        public void LayoutPackagesAddChangeAndExtinctTheirLayouts()
        {
            // The pivot layout's parent id is one past the highest in use, or 1 when the table
            // holds none.
            int layout = Next("ReportLayout"), pivot = Convert.ToInt32(TestData.Read("SELECT ISNULL(MAX(ParentLayoutId), 0) + 1 FROM PivotReportLayout"));
            string name = TestData.UniqueName("Layout");
            // A layout's data is the zip the till extracts, here the seed's invoice layout.
            byte[] zip = (byte[])TestData.Read("SELECT LayoutData FROM v_ReportLayout WHERE LayoutName = 'POSInvoice'");
            // One lambda builds both rounds' events; extinct sets only the second report layout's
            // Extinct column, and suffix renames the first report and the pivot layout.
            Func<string, int, KeyValuePair<string, DataSet>[]> layouts = (suffix, extinct) =>
            {
                // The event starts with its columns and no rows; the rows are added once the byte
                // array column is in place.
                KeyValuePair<string, DataSet> report = Event("REPORTLAYOUTCHANGE", "ReportLayout", new[] { "LayoutId", "LayoutName", "Category", "Extinct", "PrintingMode", "PrintingVersion", "ReportType",
                    "LayoutOwner", "TextReportDLLName", "TextReportClassName", "TEXTREPORTPAGEBREAKAT" });
                // LayoutData moves to ordinal 0, so each Rows.Add below begins with the zip bytes,
                // followed by id, name, category, Extinct, printing mode, version and report type.
                report.Value.Tables[0].Columns.Add("LayoutData", typeof(byte[])).SetOrdinal(0);
                report.Value.Tables[0].Rows.Add(zip, layout, name + suffix, "Invoice", 0, "G", "2.0", "POSInvoice");
                report.Value.Tables[0].Rows.Add(zip, layout + 1, name + " 2", "Invoice", extinct, "T", "2.0", "POSInvoice");
                // The pivot event carries one row; the second round only renames it.
                return new[] { report, Event("PIVOTLAYOUTCHANGE", "PivotReportLayout", new[] { "ParentLayoutId", "SubCategory", "LayoutName", "LayoutData", "PageOrientation", "PageSize", "ShowGraph", "ChartLayoutData" },
                    new object[] { pivot, "SaleAnalysis", name + suffix, "<PivotLayout />", "Landscape", "A4", 0 }) };
            };

            Sync(layouts("", 0));
            Sync(layouts(" new", 1));
            // After both rounds the first layout is renamed with Extinct 0 and the second has
            // Extinct 1; both keep report type POSInvoice.
            Assert.Equal(name + " new/0/POSInvoice " + name + " 2/1/POSInvoice", TestData.Read("SELECT (SELECT LayoutName + '/' + CAST(Extinct AS varchar(1)) + '/' + ReportType FROM v_ReportLayout WHERE LayoutId = @id)"
                + " + ' ' + (SELECT LayoutName + '/' + CAST(Extinct AS varchar(1)) + '/' + ReportType FROM v_ReportLayout WHERE LayoutId = @id + 1)", "@id", layout));
            // The zip bytes are stored unchanged in ReportLayoutData.
            Assert.Equal(zip, (byte[])TestData.Read("SELECT LayoutData FROM ReportLayoutData WHERE LayoutId = @id", "@id", layout));
            // The view shows SubCategory SaleAnalysis under the display name Sale Analysis.
            Assert.Equal(name + " new/Sale Analysis", TestData.Read("SELECT LayoutName + '/' + DisplayName FROM v_PivotReportLayout WHERE ParentLayoutId = @id", "@id", pivot));
            // The renamed layout appears in the grid of the report layout list.
            Assert.Contains(name + " new", Views.GridTexts(Views.Show("ReportLayoutListView")));
        }

        [Fact]
        public void MOPAssignKeepsACurrencysFractionalExchangeRate()
        {
            int currency = Next("Currency");
            // The event holds the store's currencies (those it leaves out are extincted) and a new one at 82.5.
            DataTable currencies = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase("POSLiteSQL").ExecuteDataSet(CommandType.Text,
                "SELECT Id AS CurrencyId, CurrencyName AS Name, ShortCode AS Shortcode, Symbol, ExchangeRate, CAST(IsExtinct AS int) AS IsExtinct, CAST(IsBase AS int) AS IsBase,"
                + " DecimalSymbol, DecimalPlace, CAST(ShowInMillions AS int) AS ShowInMillions FROM Currency").Tables[0].Copy();
            // Copy detaches the table from the DataSet that ExecuteDataSet returned, since a
            // DataTable belongs to at most one DataSet and this one is added to a new DataSet
            // below; its name becomes the package's Currency table.
            currencies.TableName = "Currency";
            // The new currency fills the first seven columns, with 82.5 as a decimal exchange
            // rate; the remaining columns are left null.
            currencies.Rows.Add(currency, TestData.UniqueName("DX"), "DXF", "F", 82.5m, 0, 0);
            DataSet data = new DataSet();
            data.Tables.Add(currencies);
            // The event also carries a MOP table with only a MOPId column and no rows.
            Sync(Event("MOPASSIGN", Add(data, "MOP", "MOPId")));

            // Read back, the rate must still be 82.5 and not rounded to a whole number.
            Assert.Equal(82.5m, Convert.ToDecimal(TestData.Read("SELECT ExchangeRate FROM Currency WHERE Id = @id", "@id", currency)));
        }

        /// <summary>Another table of the event's rows.</summary>
        private static KeyValuePair<string, DataSet> With(KeyValuePair<string, DataSet> dxEvent, string table, string[] columns, params object[][] rows)
        {
            // The columns are joined with spaces, the form in which Add takes them; the DataSet is
            // changed in place and the same pair is returned, so With calls can nest, as for the
            // VAT event's three extra tables.
            Add(dxEvent.Value, table, string.Join(" ", columns), rows);
            return dxEvent;
        }
    }
}
