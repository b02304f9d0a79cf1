using System;
using System.Data;
using VeldeBex.Core;

namespace Common.Types.Analytics
{
    /// <summary>
    /// Kinds of saved filter criteria (stored in FilterCriteria.FilterType by name).
    /// </summary>
    public enum CriteriaType
    {
        SystemDefined,
        UserDefined,
        DSD,
        Item,
        ItemCriteria,
        Barcode,
        AllItemSite,
        ASSORTMENT,
        ASSRTUSRDEF,
        AssortmentBasket,
        AssortmentMenu,
        AssortmentReportView,
        COMPONENT,
        SITE,
        SITEREFERENCE
    }

    /// <summary>
    /// A one-column list of selected values, passed to the report queries as a table parameter.
    /// Its schema is taken from the first table merged into it.
    /// </summary>
    public class CriteriaValueTable : DataTable
    {
        /// <summary>Number of values.</summary>
        public int Count
        {
            get { return Rows.Count; }
        }
    }

    /// <summary>
    /// The items a report is limited to, by assortment level, category, description or barcode.
    /// </summary>
    public class ItemCriteriaParam
    {
        public ItemCriteriaParam()
        {
            ResetParam();
        }

        public CriteriaValueTable Division { get; private set; }
        public CriteriaValueTable Section { get; private set; }
        public CriteriaValueTable Department { get; private set; }
        public CriteriaValueTable Article { get; private set; }
        public CriteriaValueTable Cat1 { get; private set; }
        public CriteriaValueTable Cat2 { get; private set; }
        public CriteriaValueTable Cat3 { get; private set; }
        public CriteriaValueTable Cat4 { get; private set; }
        public CriteriaValueTable Cat5 { get; private set; }
        public CriteriaValueTable Cat6 { get; private set; }
        public CriteriaValueTable Desc1 { get; private set; }
        public CriteriaValueTable Desc2 { get; private set; }
        public CriteriaValueTable Desc3 { get; private set; }
        public CriteriaValueTable Desc4 { get; private set; }
        public CriteriaValueTable Desc5 { get; private set; }
        public CriteriaValueTable Desc6 { get; private set; }
        public CriteriaValueTable Barcodes { get; private set; }

        /// <summary>
        /// Empties every list.
        /// </summary>
        public void ResetParam()
        {
            Division = new CriteriaValueTable();
            Section = new CriteriaValueTable();
            Department = new CriteriaValueTable();
            Article = new CriteriaValueTable();
            Cat1 = new CriteriaValueTable();
            Cat2 = new CriteriaValueTable();
            Cat3 = new CriteriaValueTable();
            Cat4 = new CriteriaValueTable();
            Cat5 = new CriteriaValueTable();
            Cat6 = new CriteriaValueTable();
            Desc1 = new CriteriaValueTable();
            Desc2 = new CriteriaValueTable();
            Desc3 = new CriteriaValueTable();
            Desc4 = new CriteriaValueTable();
            Desc5 = new CriteriaValueTable();
            Desc6 = new CriteriaValueTable();
            Barcodes = new CriteriaValueTable();
        }
    }

    /// <summary>
    /// The sites a report is limited to.
    /// </summary>
    public class SiteParam
    {
        public SiteParam()
        {
            ResetParam();
        }

        public CriteriaValueTable Sites { get; private set; }

        /// <summary>
        /// Empties the list.
        /// </summary>
        public void ResetParam()
        {
            Sites = new CriteriaValueTable();
        }
    }

    /// <summary>
    /// Criteria of the site filter: carries the sites selected before, so that loading the
    /// sites again keeps the selection.
    /// </summary>
    public class GlobalSiteFiltrationCriteria : FilterCriteria
    {
        private GlobalSiteFiltrationDataSet.SiteDataTable _siteDataTable;

        public GlobalSiteFiltrationCriteria(GlobalSiteFiltrationDataSet.SiteDataTable siteDataTable)
        {
            _siteDataTable = siteDataTable;
        }

        public GlobalSiteFiltrationDataSet.SiteDataTable SiteDataTable
        {
            get { return _siteDataTable; }
        }
    }
}
