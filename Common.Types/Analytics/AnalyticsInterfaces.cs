/*
 * Declares the contracts of the analytics reports: pivot layouts, saved item criteria, site and
 * assortment filters, assortment creation and report data. Most business interfaces have a
 * data-access twin that takes raw values and returns DataSets, plain DataTables or typed tables of
 * the shared datasets. Report data is read for a date range, narrowed by overload through item
 * criteria, site parameters or both, together with an assortment type.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace Common.Types.Analytics
{
    /// <summary>
    /// A pivot report layout: its source, fields, display options and chart.
    /// </summary>
    public interface IPivotLayout : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        /// <summary>
        /// The field's type is passed as an assembly-qualified type name string, the form
        /// Type.GetType accepts.
        /// </summary>
        void AddSourceField(string fieldName, string assemblyQualifiedTypeName);
        void RemoveField(string fieldName);
        /// <summary>
        /// Takes a layout id as well as the name, unlike LayoutExists, which checks the name alone.
        /// </summary>
        bool IsLayoutNameUnique(string layoutName, int layoutId);
        /// <summary>
        /// Returns the layout data as a string; the overload further down takes a path and returns
        /// nothing.
        /// </summary>
        string ExtractLayoutData(bool withGSLHeaders);

        /// <summary>The pivot grid that shows the layout.</summary>
        DevExpress.XtraPivotGrid.PivotGridControl PivotGrid { get; }

        /// <summary>The chart drawn from the pivot grid.</summary>
        DevExpress.XtraCharts.ChartControl Chart { get; }
        void ExtractLayoutData(string layoutPath, bool withGSLHeaders);
        /// <summary>
        /// Takes a report category and subcategory, like the data-access GetReportTypes.
        /// </summary>
        DataSet GetReportTypes(string reportCategory, string reportSubCategoryCategory);
        bool LayoutExists(string layoutName);
        /// <summary>
        /// Unlike the data-access Import these take overwriteIfExists, so the choice for a name
        /// that already exists is made on this side; all return an int.
        /// </summary>
        int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData, bool overwriteIfExists);
        /// <summary>
        /// The longer overload adds showGraph as an int and the chart layout data.
        /// </summary>
        int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData, int showGraph, string chartLayoutData, bool overwriteIfExists);
        /// <summary>
        /// A calculated field is defined by an expression string; UpdateExpression replaces a
        /// field's expression by its name.
        /// </summary>
        void AddCalculatedField(string fieldName, string expression);
        void UpdateExpression(string fieldName, string expression);
        /// <summary>
        /// Returns the candidate source fields as a typed table of PivotReportManagerCollection.
        /// </summary>
        PivotReportManagerCollection.LayoutFieldsDataTable GetAvailableSourceFields();
        string ExtractChartLayoutData();
        /// <summary>
        /// Four overloads over one date range: plain, with item criteria, with site parameters, or
        /// with both; all but the first also take an assortment type.
        /// </summary>
        void LoadReportData(DateTime fromDate, DateTime toDate);
        void LoadReportData(DateTime fromDate, DateTime toDate, ItemCriteriaParam ItemCriteriaParam, string assortmentType);
        void LoadReportData(DateTime fromDate, DateTime toDate, SiteParam siteParam, string assortmentType);
        void LoadReportData(DateTime fromDate, DateTime toDate, ItemCriteriaParam ItemCriteriaParam, SiteParam siteparam, string assortmentType);
        /// <summary>
        /// LayoutId and the descriptive fields down to the date range are read-only; the name, page
        /// setup and display options can be set.
        /// </summary>
        int LayoutId { get; }
        string LayoutName { get; set; }
        string Category { get; }
        string SubCategory { get; }
        string SourceType { get; }
        string SourceName { get; }
        string DisplayName { get; }
        string LayoutOwner { get; }
        string ReportHeader1 { get; }
        string ReportHeader2 { get; }
        string ReportHeader3 { get; }
        /// <summary>
        /// Both ends of the report date range are nullable.
        /// </summary>
        DateTime? ReportDateRangeFrom { get; }
        DateTime? ReportDateRangeTo { get; }
        string PageOrientation { get; set; }
        string PageSize { get; set; }
        /// <summary>
        /// Display flags of the pivot grid's column, row, data and filter areas.
        /// </summary>
        bool ShowColumnHeader { get; set; }
        bool ShowColumnTotals { get; set; }
        bool ShowColumnGrandTotalHeader { get; set; }
        bool ShowColumnGrandTotals { get; set; }
        bool ShowColumnTotalsForSingleValue { get; set; }
        bool ShowColumnGrandTotalsForSingleValue { get; set; }
        bool ShowRowHeader { get; set; }
        bool ShowRowTotals { get; set; }
        bool ShowRowGrandTotalHeader { get; set; }
        bool ShowRowGrandTotal { get; set; }
        bool ShowRowTotalsForSingleValue { get; set; }
        bool ShowDataHeaders { get; set; }
        bool ShowFilterHeaders { get; set; }
        bool ShowFilterSeparatorBar { get; set; }
        /// <summary>
        /// ShowGraph is a bool here, while Import and the data-access Save take showGraph as an
        /// int.
        /// </summary>
        string ChartDisplayType { get; set; }
        bool ShowGraph { get; set; }
        bool SelectionOnly { get; set; }
        bool ShowGrandTotalRow { get; set; }
        bool ShowColumnGrandTotal { get; set; }
        bool GenerateSeriesFromColumns { get; set; }
        int UpdateDelay { get; set; }
        bool CanSave { get; }
        bool CanConfigure { get; }
    }

    /// <summary>
    /// Data access of the pivot report layouts.
    /// </summary>
    public interface IPivotLayoutDataAccess
    {
        /// <summary>
        /// Layouts come back as a typed table by criteria and sort order; GetLayoutList returns a
        /// DataSet limited to chosen columns.
        /// </summary>
        PivotReportManagerCollection.PivotReportLayoutsDataTable GetLayoutData(FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// No overwrite flag here; the owner is passed only on import, never to Save.
        /// </summary>
        int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData);
        int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData, int showGraph, string chartLayoutData);
        void Delete(int layoutId);
        /// <summary>
        /// Save writes an existing layout, by its id, with all its stored values in one call.
        /// </summary>
        void Save(int layoutId, string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutData, int showGraph, string chartLayoutData);
        DataSet GetLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetReportTypes(string reportCategory, string reportSubCategory);
        /// <summary>
        /// The master allocation is read per layout id; GetStore takes no argument.
        /// </summary>
        DataSet GetMasterAllocation(int layoutId);
        DataSet GetStore();
    }

    /// <summary>
    /// A saved item criteria: the assortment levels, categories and barcodes a report is limited to.
    /// </summary>
    public interface IItemCriteria : IRootBusinessObject, ISavableBusinessObject
    {
        /// <summary>
        /// Each Assign method takes a row of one level and the detail row it goes into; each Remove
        /// method takes only the detail row. Eleven levels are covered: division, section,
        /// department, article, Cat1 to Cat6 and barcode.
        /// </summary>
        void AddItemCriteriaDetail();
        /// <summary>
        /// Like IsLayoutNameUnique, the check takes an id alongside the name.
        /// </summary>
        bool IsNameUnique(string name, int code);
        void AssignDivision(DataRow drowDivision, DataRow drowCurrent);
        void AssignSection(DataRow drowSection, DataRow drowCurrent);
        void AssignDepartment(DataRow drowDepartment, DataRow drowCurrent);
        void AssignArticle(DataRow drowArticle, DataRow drowCurrent);
        void AssignCat1(DataRow drowCat1, DataRow drowCurrent);
        void AssignCat2(DataRow drowCat2, DataRow drowCurrent);
        void AssignCat3(DataRow drowCat3, DataRow drowCurrent);
        void AssignCat4(DataRow drowCat4, DataRow drowCurrent);
        void AssignCat5(DataRow drowCat5, DataRow drowCurrent);
        void AssignCat6(DataRow drowCat6, DataRow drowCurrent);
        void AssignBarcode(DataRow drowBarcode, DataRow drowCurrent);
        void RemoveDivision(DataRow drowCurrent);
        void RemoveSection(DataRow drowCurrent);
        void RemoveDepartment(DataRow drowCurrent);
        void RemoveArticle(DataRow drowCurrent);
        void RemoveCat1(DataRow drowCurrent);
        void RemoveCat2(DataRow drowCurrent);
        void RemoveCat3(DataRow drowCurrent);
        void RemoveCat4(DataRow drowCurrent);
        void RemoveCat5(DataRow drowCurrent);
        void RemoveCat6(DataRow drowCurrent);
        void RemoveBarcode(DataRow drowCurrent);
        void MarkAll();
        void UnMarkAll();
        /// <summary>
        /// Deletes several detail rows in one call, passed as an array of typed rows.
        /// </summary>
        void DeleteItemCriteriaDetail(PivotReportManagerCollection.PivotItemCriteriaDetailRow[] itemDetailRows);
        /// <summary>
        /// Id is read-only; Name and Description can be set, and ItemCriteriaDetail gives the
        /// detail table itself.
        /// </summary>
        int Id { get; }
        string Name { get; set; }
        string Description { get; set; }
        PivotReportManagerCollection.PivotItemCriteriaDetailDataTable ItemCriteriaDetail { get; }
    }

    /// <summary>
    /// Data access of the item criteria.
    /// </summary>
    public interface IItemCriteriaDataAccess
    {
        DataSet GetItemCriteriaHeader(FilterCriteria criteria);
        /// <summary>
        /// The id is nullable here, while DeleteItemCriteria needs one.
        /// </summary>
        DataSet GetItemCriteriaDetail(int? itemCriteriaId);
        /// <summary>
        /// Header values and the whole detail table are saved in one call that returns an int.
        /// </summary>
        int SaveItemCriteria(int code, string name, string description, PivotReportManagerCollection.PivotItemCriteriaDetailDataTable dtPivotItemCriteriaDetail);
        void DeleteItemCriteria(int itemCriteriaId);
    }

    /// <summary>
    /// Site filter of the reports and its saved criteria.
    /// </summary>
    public interface IGlobalSiteFiltrationModel : IRootBusinessObject
    {
        /// <summary>
        /// Criteria lists come back typed here but as a plain DataTable from the data access;
        /// saving, deleting and reading a criteria set keep the same shape on both sides.
        /// </summary>
        GlobalSiteFiltrationDataSet.FilterCriteriaInfoDataTable GetUserDefinedCriteria();
        bool IsCriteriaNameExist(string CriteriaName);
        int SaveCriteria(DataSet CriteriaSet, CriteriaType assortmentType);
        void DeleteCriteria(int criteriaId);
        /// <summary>
        /// Only the overload with a site code is on the model; the data access also has one without
        /// it. Sites can also be set directly.
        /// </summary>
        GlobalSiteFiltrationDataSet.SiteDataTable GetSites(int siteCode);
        DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType);
        GlobalSiteFiltrationDataSet.SiteDataTable Sites { get; set; }
    }

    /// <summary>
    /// Data access of the site filter.
    /// </summary>
    public interface IGlobalSiteFiltrationDataAccess
    {
        GlobalSiteFiltrationDataSet.SiteDataTable GetSites();
        int SaveCriteria(DataSet CriteriaSet, CriteriaType assortmentType);
        bool IsCriteriaNameExist(string CriteriaName);
        DataTable GetUserDefinedCriteria();
        DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType);
        GlobalSiteFiltrationDataSet.SiteDataTable GetSites(int siteCode);
        void DeleteCriteria(int criteriaId);
    }

    /// <summary>
    /// Assortment filter of the reports and its saved criteria.
    /// </summary>
    public interface IGlobalAssortmentFiltrationModel : IRootBusinessObject
    {
        GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable GetDSDAssortmentMap();
        GlobalAssortmentFiltrationDataSet.DivisionDataTable GetDivision();
        /// <summary>
        /// The levels cascade: sections take the divisions, departments the divisions and sections,
        /// articles all three, each as typed tables of the same dataset.
        /// </summary>
        GlobalAssortmentFiltrationDataSet.SectionDataTable GetSection(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions);
        GlobalAssortmentFiltrationDataSet.DepartmentDataTable GetDepartment(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, GlobalAssortmentFiltrationDataSet.SectionDataTable sections);
        GlobalAssortmentFiltrationDataSet.ArticleDataTable GetArticle(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, GlobalAssortmentFiltrationDataSet.SectionDataTable sections, GlobalAssortmentFiltrationDataSet.DepartmentDataTable departments);
        /// <summary>
        /// The six categories and six descriptions take no arguments, so nothing above narrows
        /// them.
        /// </summary>
        GlobalAssortmentFiltrationDataSet.Category1DataTable GetCategory1();
        GlobalAssortmentFiltrationDataSet.Category2DataTable GetCategory2();
        GlobalAssortmentFiltrationDataSet.Category3DataTable GetCategory3();
        GlobalAssortmentFiltrationDataSet.Category4DataTable GetCategory4();
        GlobalAssortmentFiltrationDataSet.Category5DataTable GetCategory5();
        GlobalAssortmentFiltrationDataSet.Category6DataTable GetCategory6();
        GlobalAssortmentFiltrationDataSet.Description1DataTable GetDescription1();
        GlobalAssortmentFiltrationDataSet.Description2DataTable GetDescription2();
        GlobalAssortmentFiltrationDataSet.Description3DataTable GetDescription3();
        GlobalAssortmentFiltrationDataSet.Description4DataTable GetDescription4();
        GlobalAssortmentFiltrationDataSet.Description5DataTable GetDescription5();
        GlobalAssortmentFiltrationDataSet.Description6DataTable GetDescription6();
        /// <summary>
        /// Unlike the site filter, the name check here also takes the criteria type.
        /// </summary>
        int SaveCriteria(DataSet CriteriaSet, CriteriaType assortmentType);
        GlobalAssortmentFiltrationDataSet.FilterCriteriaInfoDataTable GetUserDefinedCriteria();
        /// <summary>
        /// A second overload takes the assortment type as a string; the data access adds a third
        /// that takes CriteriaType.
        /// </summary>
        DataTable GetUserDefinedCriteria(string assortmentType);
        DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType);
        bool IsCriteriaNameExist(string CriteriaName, CriteriaType assortmentType);
        /// <summary>
        /// The barcode list for a barcode string comes back typed here and as a plain DataTable
        /// from the data access.
        /// </summary>
        GlobalAssortmentFiltrationDataSet.BarcodeListDataTable GetBarcodeList(string barcode);
        void DeleteCriteria(int criteriaId);
    }

    /// <summary>
    /// Data access of the assortment filter.
    /// </summary>
    public interface IGlobalAssortmentFiltrationDataAccess
    {
        /// <summary>
        /// GetAssortmentComponents exists only on the data access, not on the model.
        /// </summary>
        GlobalAssortmentFiltrationDataSet.AssortmentComponentsDataTable GetAssortmentComponents();
        GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable GetDSDAssortmentMap();
        GlobalAssortmentFiltrationDataSet.DivisionDataTable GetDivision();
        GlobalAssortmentFiltrationDataSet.SectionDataTable GetSection(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions);
        GlobalAssortmentFiltrationDataSet.DepartmentDataTable GetDepartment(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, GlobalAssortmentFiltrationDataSet.SectionDataTable sections);
        GlobalAssortmentFiltrationDataSet.ArticleDataTable GetArticle(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, GlobalAssortmentFiltrationDataSet.SectionDataTable sections, GlobalAssortmentFiltrationDataSet.DepartmentDataTable departments);
        GlobalAssortmentFiltrationDataSet.Category1DataTable GetCategory1();
        GlobalAssortmentFiltrationDataSet.Category2DataTable GetCategory2();
        GlobalAssortmentFiltrationDataSet.Category3DataTable GetCategory3();
        GlobalAssortmentFiltrationDataSet.Category4DataTable GetCategory4();
        GlobalAssortmentFiltrationDataSet.Category5DataTable GetCategory5();
        GlobalAssortmentFiltrationDataSet.Category6DataTable GetCategory6();
        GlobalAssortmentFiltrationDataSet.Description1DataTable GetDescription1();
        GlobalAssortmentFiltrationDataSet.Description2DataTable GetDescription2();
        GlobalAssortmentFiltrationDataSet.Description3DataTable GetDescription3();
        GlobalAssortmentFiltrationDataSet.Description4DataTable GetDescription4();
        GlobalAssortmentFiltrationDataSet.Description5DataTable GetDescription5();
        GlobalAssortmentFiltrationDataSet.Description6DataTable GetDescription6();
        int SaveCriteria(DataSet CriteriaSet, CriteriaType assortmentType);
        DataTable GetUserDefinedCriteria();
        DataTable GetUserDefinedCriteria(string assortmentType);
        DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType);
        bool IsCriteriaNameExist(string CriteriaName, CriteriaType assortmentType);
        DataTable GetUserDefinedCriteria(CriteriaType assortmentType);
        DataTable GetBarcodeList(string barcode);
        void DeleteCriteria(int criteriaId);
    }

    /// <summary>
    /// Creates assortments from saved criteria.
    /// </summary>
    public interface IAssortmentCreationModel : IRootBusinessObject
    {
        /// <summary>
        /// One site criteria set can be read by criteria code or by criteria name.
        /// </summary>
        DataSet GetSiteUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType);
        DataSet GetSiteUserDefinedCriteriaSet(string criteriaName, CriteriaType assortmentType);
    }

    /// <summary>
    /// Data access of the assortment creation.
    /// </summary>
    public interface IAssortmentCreationDataAccess
    {
        AssortmentCreationDataSet.DSDAssortmentMapDataTable GetDSDAssortmentMap();
        DataSet GetSiteUserDefinedCriteriaSet(string criteriaName, CriteriaType assortmentType);
        /// <summary>
        /// Generation takes an option string and the DSD assortment map table and returns an int;
        /// the model interface declares only the two readers.
        /// </summary>
        int GenerateAssortment(string option, AssortmentCreationDataSet.DSDAssortmentMapDataTable DSDAssortmentMaps);
        DataTable GetUserDefinedCriteria(CriteriaType assortmentType);
        DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType);
        DataSet GetSiteUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType);
    }

    /// <summary>
    /// Reads the data of an analysis report.
    /// </summary>
    public interface IAnalysisReportModel
    {
        /// <summary>
        /// Each overload takes report category, subcategory and a date range; the later ones add
        /// item criteria, site parameters or both with an assortment type, in the same four shapes
        /// as IPivotLayout.LoadReportData.
        /// </summary>
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate);
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, ItemCriteriaParam itemCriteria, string assortmentType);
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, SiteParam siteCriteria, string assortmentType);
        DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, ItemCriteriaParam itemCriteria, SiteParam siteparam, string assortmentType);
    }
}
