/*
 * Declares the promotion data-access calls. Several take the ColumnList, FilterCriteria and
 * SortOrder triple. GetItemsInAssortments instead takes its criteria as a plain string, and
 * GetDataSet takes a whole query string; each call returns its rows as a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Promotion
{
    /// <summary>
    /// Implemented by PromotionDataAccess.
    /// </summary>
    public interface IPromotionDataAccess
    {
        DataSet GetPromotions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetAllPromoLineBenefits();
        DataSet GetAssortmentsIncluded(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetAssortmentsExcluded(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetItemsInAssortments(string criteria);
        DataSet GetDataSet(string query);
        DataSet GetPromoLineBenefitsById(string promoMasterId);
        DataSet GetAssortments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
    }
}
