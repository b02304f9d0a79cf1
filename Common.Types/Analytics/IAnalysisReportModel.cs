using System;
using System.Data;
using VeldeBex.Core;

namespace Common.Types.Analytics
{
    /// <summary>
    /// The data of the analysis (pivot) reports, by report category and subcategory.
    /// </summary>
    public interface IAnalysisReportModel : IBusinessObject
    {
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate);
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, ItemCriteriaParam itemCriteria, string assortmentType);
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, SiteParam siteCriteria, string assortmentType);
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, ItemCriteriaParam itemCriteria, SiteParam siteparam, string assortmentType);
    }
}
