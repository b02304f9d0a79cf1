/*
 * Tests that filters saved through a list configuration change what the customer list shows or
 * keeps. Each test loads the CustomerList configuration and edits its filter sets with one-row
 * tables built by Filter, then saves. The finally blocks delete the saved ListPrefFilter rows for
 * that list and drop CustomerList from the cache. This keeps the filters from narrowing the list
 * in later tests.
 */
using System;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms.Composite;
using Xunit;
using static VeldeBex.Types.Lists.ListsCollections;

namespace NPOS.Tests
{
    /// <summary>
    /// A list's filter saved through its list configuration, as the filter window saves it, narrows
    /// the list it belongs to.
    /// </summary>
    [Collection("Program database")]
    public class ListFilterTests
    {
        public ListFilterTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void SavedFilterNarrowsItsList()
        {
            string kept = TestData.UniqueName("LF").Replace(" ", ""), other = TestData.UniqueName("LF").Replace(" ", "");
            // Both customers are inserted in one statement; only the first should pass the filter.
            TestData.Execute("INSERT INTO Customer (Id, FName, Mobile) VALUES (@kept, @kept, '9800000002'), (@other, @other, '9800000003')", "@kept", kept, "@other", other);
            IListConfig config = CustomerListConfig();
            // The one-row filter (CustomerId = kept) goes to the filter set at index 0.
            config.UpdateFilterSetDetail(0, Filter("CustomerId", "=", kept));
            config.Save();
            try
            {
                // The list view is shown only after Save, so it is built with the saved filter.
                ViewPart list = Views.Show("CustomerListView");

                Assert.Contains(kept, Views.GridTexts(list));
                Assert.DoesNotContain(other, Views.GridTexts(list));
            }
            finally
            {
                TestData.Execute("DELETE FROM ListPrefFilter WHERE MDListId = @list", "@list", config.Id);
                // The cached CustomerList is removed so later views load it again without this
                // filter.
                VeldeBex.CacheManager.Instance.RemoveFromCache("CustomerList");
            }
        }

        /// <summary>The list configuration's Remove Set, then OK, as the filter settings window does.</summary>
        [Fact]
        public void RemovedFilterSetLeavesTheOthers()
        {
            IListConfig config = CustomerListConfig();
            // Two filters are set through index 0, first City and then Mobile, each with the Is
            // Not Empty operator and an empty value.
            config.UpdateFilterSetDetail(0, Filter("City", "Is Not Empty", ""));
            config.UpdateFilterSetDetail(0, Filter("Mobile", "Is Not Empty", ""));
            config.Save();
            try
            {
                // The configuration is loaded again, so the removal works on the saved sets rather
                // than on the edited instance.
                IListConfig saved = CustomerListConfig();
                saved.RemoveFilterSet(1);
                saved.Save();

                // string_agg joins the FieldName of every remaining row with commas, so a result
                // of Mobile alone means exactly one row remains.
                Assert.Equal("Mobile", TestData.Read("SELECT string_agg(FieldName, ',') FROM ListPrefFilter WHERE MDListId = @list", "@list", config.Id));
            }
            finally
            {
                TestData.Execute("DELETE FROM ListPrefFilter WHERE MDListId = @list", "@list", config.Id);
                VeldeBex.CacheManager.Instance.RemoveFromCache("CustomerList");
            }
        }

        private static IListConfig CustomerListConfig()
        {
            IListConfig config = VeldeBex.Unity.Instance.Resolve<IListConfig>();
            // The configuration is chosen by its short code, the same key that the cleanup removes
            // from the cache.
            config.Get(new FilterCriteria("ListShortCode = 'CustomerList'"));
            return config;
        }

        /// <summary>A filter set of one row, as the filter window gives it.</summary>
        private static FilterSetDetailDataTable Filter(string field, string op, string value)
        {
            FilterSetDetailDataTable filter = new FilterSetDetailDataTable();
            FilterSetDetailRow row = filter.NewFilterSetDetailRow();
            row.FieldName = field;
            row.Operator = op;
            row.Expr1 = value;
            // Every filter is given the varchar type, whatever field it is on.
            row.DataType = "varchar";
            filter.AddFilterSetDetailRow(row);
            return filter;
        }
    }
}
