/*
 * Declares the reads behind analysis reports. Report rows come for a category, subcategory and
 * date range, optionally narrowed by item criteria, by sites, or by both together with an
 * assortment type. It also declares structure data for the same inputs and a single minimum date.
 */
using System;
using System.Data;
using Common.Types.Analytics;

namespace NPOS.Types.Analytics
{
    /// <summary>
    /// Implemented by AnalysisReportDataAccess.
    /// </summary>
    public interface IAnalysisReportDataAccess
    {
        /// <summary>
        /// The overload without item or site criteria and without an assortment type.
        /// </summary>
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate);
        DataSet GetStructureData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate);
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, ItemCriteriaParam itemCriteria, string assortmentType);
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, SiteParam sitecriteria, string assortmentType);
        /// <summary>
        /// Takes both item and site criteria at once.
        /// </summary>
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, ItemCriteriaParam itemCriteria, SiteParam siteparam, string assortmentType);
        DateTime GetMinimumDate();
    }
}
