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
            TestData.Execute("INSERT INTO Customer (Id, FName, Mobile) VALUES (@kept, @kept, '9800000002'), (@other, @other, '9800000003')", "@kept", kept, "@other", other);
            IListConfig config = VeldeBex.Unity.Instance.Resolve<IListConfig>();
            config.Get(new FilterCriteria("ListShortCode = 'CustomerList'"));
            FilterSetDetailDataTable filter = new FilterSetDetailDataTable();
            FilterSetDetailRow row = filter.NewFilterSetDetailRow();
            row.FieldName = "CustomerId";
            row.Operator = "=";
            row.Expr1 = kept;
            row.DataType = "varchar";
            filter.AddFilterSetDetailRow(row);
            config.UpdateFilterSetDetail(0, filter);
            config.Save();
            try
            {
                ViewPart list = Views.Show("CustomerListView");

                Assert.Contains(kept, Views.GridTexts(list));
                Assert.DoesNotContain(other, Views.GridTexts(list));
            }
            finally
            {
                TestData.Execute("DELETE FROM ListPrefFilter WHERE MDListId = @list", "@list", config.Id);
                VeldeBex.CacheManager.Instance.RemoveFromCache("CustomerList");
            }
        }
    }
}
