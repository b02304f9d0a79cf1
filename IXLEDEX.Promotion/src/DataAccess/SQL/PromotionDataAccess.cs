/*
 * Reads promotion data from SQL by sending a fixed view name to the inherited GetDataSet, along
 * with optional columns, filter and sort order. GetAssortments reads v_PromoBuy, which is what the
 * assortment lookup lists. The single-string methods skip the view and pass raw query text to the
 * base class.
 */
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.Promotion;



namespace IXLEDEX.Promotion.DataAccess.SQL
{
    public class PromotionDataAccess : DataAccessBaseSQL, IPromotionDataAccess
    {
        public DataSet GetPromotions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_PromoApplicable_List", columnsToFetch, criteria, order);
        }

        public DataSet GetAllPromoLineBenefits() {
            // No column list or filter, so every detail row comes back sorted by PromoMasterId and
            // then Seq, which keeps each promotion's lines together.
            return GetDataSet("v_PromoDetail", null, null, new SortOrder("PromoMasterId","Seq"));
        }
 
        public DataSet GetAssortmentsIncluded(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order) {
            return GetDataSet("v_PromoAssmtInclude", columnsToFetch, criteria, order);
        }

        public DataSet GetAssortmentsExcluded(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order) {
            return GetDataSet("v_PromoAssmtExclude", columnsToFetch, criteria, order);
        }

        public DataSet GetItemsInAssortments(string criteria) {
            // The argument is handed on as a complete query, not as a filter on a view.
            return GetDataSet(criteria);
        }

        public DataSet GetDataSet(string query) {
            // The base prefix is needed, because an unqualified call would pick this same overload
            // and recurse forever.
            return base.GetDataSet(query);
        }

        public DataSet GetPromoLineBenefitsById(string promoMasterId)
        {
            // Quotes are escaped the same way as in the lookup reader; the rows are sorted only by
            // Seq, since the filter already limits them to one promotion.
            return GetDataSet("v_PromoDetail", null, new FilterCriteria("PromoMasterId = '" + (promoMasterId ?? string.Empty).Replace("'", "''") + "'"), new SortOrder("Seq"));
        }

        public DataSet GetAssortments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_PromoBuy", columnsToFetch, criteria, order);
        }
    }
}
