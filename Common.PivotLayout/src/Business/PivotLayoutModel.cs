/*
 * Holds one saved pivot-report layout as a business object: a pivot grid, a chart that draws from
 * that grid, and layout metadata such as name, category, page settings and report headers.
 * Initialize resolves the data access layer and the report-data model. Get_Data fetches the stored
 * layout row, and Load builds a fresh grid and chart from its saved XML. The LoadReportData
 * overloads then fetch report rows, bind them to the grid, fill the headers and rebuild the
 * source-field list. Save_Data serializes the grid (with an added header block) and the chart back
 * through the data layer. Almost every grid-facing member needs Load to have created both controls
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using System.IO;

using VeldeBex;
using VeldeBex.Security;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex.Globalization;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using Common.PivotLayout.Validators;
using DevExpress.XtraPivotGrid;
using Common.Types.Analytics;
using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid.Data
    ;
using System.Xml;
using System.Text;

using AppContext = VeldeBex.AppContext;
using LayoutFieldsDataTable = Common.Types.Analytics.PivotReportManagerCollection.LayoutFieldsDataTable;
using LayoutFieldsRow = Common.Types.Analytics.PivotReportManagerCollection.LayoutFieldsRow;
using ChartOptionsDataTable = Common.Types.Analytics.PivotReportManagerCollection.ChartOptionsDataTable;
using PivotReportLayoutsDataTable = Common.Types.Analytics.PivotReportManagerCollection.PivotReportLayoutsDataTable;




namespace Common.PivotLayout.Business
{
    /// <summary>
    /// The scalar metadata lives in backing fields read and written through
    /// GetProperty/SetProperty. The grid display and chart-feed options have no backing field: they
    /// read and write the grid control directly, and their setters raise the change notification
    /// themselves.
    /// </summary>
    [PivotLayoutValidator]
    public class PivotLayoutModel : RootBusinessObjectBase, IPivotLayout
    {
        #region ----- Business Properties -----

        /// <summary>
        /// Key of the stored layout row. Load copies it from the PivotReportLayoutId column, and
        /// the data layer receives it on save, delete and allocation checks.
        /// </summary>
        private int _layoutId;
        private string _layoutName;
        private string _category;
        private string _subCategory;
        private string _sourceType;
        private string _sourceName;
        private string _displayName;
        private string _layoutOwner;
        private string _pageOrientation;
        private string _pageSize;
        private string _chartDisplayType;
        private string _reportHeader1;
        private string _reportHeader2;
        private string _reportHeader3;
        private string _reportHeader4;
        private DateTime? _reportDateRangeFrom;
        private DateTime? _reportDateRangeTo;
        /// <summary>
        /// Report-data source resolved in Initialize; every LoadReportData overload fetches its
        /// data set through it.
        /// </summary>
        private IAnalysisReportModel _analysisReportModel;
        /// <summary>
        /// Holds one row per column of the last report data set, each with a Selected flag for
        /// columns that already exist as grid fields. LoadSourceFields rebuilds it and
        /// GetAvailableSourceFields reads it; it stays empty until report data has been loaded.
        /// </summary>
        private LayoutFieldsDataTable _sourceFields;
        private ChartOptionsDataTable _chartOptionDataTable;
        /// <summary>
        /// The grid and chart are created anew on each Load call, and ConfigureChartControl makes
        /// the grid the chart's data source. Both must exist before any member that touches them is
        /// used.
        /// </summary>
        private PivotGridControl _pivotGrid;
        private ChartControl _chart;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// True only when the parent/child detection service is registered and reports running at
        /// the parent. It is the sole input of CanSave and CanConfigure.
        /// </summary>
        private bool _isRunningParent;
        private bool _showGraph;
        /// <summary>
        /// Data access layer resolved in Initialize. Every query, save, import and delete in this
        /// class goes through it.
        /// </summary>
        private IPivotLayoutDataAccess _DAL;

        public int LayoutId
        {
            get
            {
                return GetProperty<int>("LayoutId", _layoutId, 0);
            }

            private set
            {
                SetProperty<int>("LayoutId", ref _layoutId, value);
            }
        }

        /// <summary>
        /// The validator attributes limit the name to 1–50 characters and attach a uniqueness rule
        /// to it.
        /// </summary>
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        [LayoutNameUnique()]
        public string LayoutName
        {
            get
            {
                return GetProperty<string>("LayoutName", _layoutName, "");
            }

            set
            {
                SetProperty<string>("LayoutName", ref _layoutName, value);
            }
        }

        /// <summary>
        /// Category and SubCategory select which report data the analysis model returns. Load fills
        /// them from the stored layout row, and they have no public setter.
        /// </summary>
        public string Category
        {
            get
            {
                return GetProperty<string>("Category", _category, "");
            }

            private set
            {
                SetProperty<string>("Category", ref _category, value);
            }
        }

        public string SubCategory
        {
            get
            {
                return GetProperty<string>("SubCategory", _subCategory, "");
            }

            private set
            {
                SetProperty<string>("SubCategory", ref _subCategory, value);
            }
        }

        public string SourceType
        {
            get
            {
                return GetProperty<string>("SourceType", _sourceType, "");
            }

            private set
            {
                SetProperty<string>("SourceType", ref _sourceType, value);
            }
        }


        public string SourceName
        {
            get
            {
                return GetProperty<string>("SourceName", _sourceName, "");
            }

            private set
            {
                SetProperty<string>("SourceName", ref _sourceName, value);
            }
        }



        public string DisplayName
        {
            get
            {
                return GetProperty<string>("DisplayName", _displayName, "");
            }

            private set
            {
                SetProperty<string>("DisplayName", ref _displayName, value);
            }
        }

        public string LayoutOwner
        {
            get
            {
                return GetProperty<string>("LayoutOwner", _layoutOwner, "");
            }

            private set
            {
                SetProperty<string>("LayoutOwner", ref _layoutOwner, value);
            }
        }

        /// <summary>
        /// The four report headers are filled by LoadReportData in this order: company name, layout
        /// name, date-range text and store name.
        /// </summary>
        public string ReportHeader1
        {
            get
            {
                return GetProperty<string>("ReportHeader1", _reportHeader1, "");
            }

            private set
            {
                SetProperty<string>("ReportHeader1", ref _reportHeader1, value);
            }
        }

        public string ReportHeader2
        {
            get
            {
                return GetProperty<string>("ReportHeader2", _reportHeader2, "");
            }

            private set
            {
                SetProperty<string>("ReportHeader2", ref _reportHeader2, value);
            }
        }

        public string ReportHeader3
        {
            get
            {
                return GetProperty<string>("ReportHeader3", _reportHeader3, "");
            }

            private set
            {
                SetProperty<string>("ReportHeader3", ref _reportHeader3, value);
            }
        }


        public string ReportHeader4
        {
            get
            {
                return GetProperty<string>("ReportHeader4", _reportHeader4, "");
            }

            private set
            {
                SetProperty<string>("ReportHeader4", ref _reportHeader4, value);
            }
        }


        public DateTime? ReportDateRangeFrom
        {
            get
            {
                return GetProperty<DateTime?>("ReportHeader", _reportDateRangeFrom, null);
            }

            private set
            {
                SetProperty<DateTime?>("ReportHeader", ref _reportDateRangeFrom, value);
            }
        }


        public DateTime? ReportDateRangeTo
        {
            get
            {
                return GetProperty<DateTime?>("ReportDateRangeTo", _reportDateRangeTo, null);
            }

            private set
            {
                SetProperty<DateTime?>("ReportDateRangeTo", ref _reportDateRangeTo, value);
            }
        }


        /// <summary>
        /// Passes "P" as the GetProperty fallback. Initialize also seeds the field with "P", and
        /// PageSize with "A4".
        /// </summary>
        public string PageOrientation
        {
            get
            {
                return GetProperty<string>("PageOrientation", _pageOrientation, "P");
            }

            set
            {
                SetProperty<string>("PageOrientation", ref _pageOrientation, value);
            }
        }

        public string PageSize
        {
            get
            {
                return GetProperty<string>("PageSize", _pageSize, "");
            }

            set
            {
                SetProperty<string>("PageSize", ref _pageSize, value);
            }
        }


        /// <summary>
        /// Every read runs the disposed check. That check throws once a UI that hosted the grid has
        /// disposed it, and it needs Load to have created both the grid and the chart.
        /// </summary>
        public PivotGridControl PivotGrid
        {
            get
            {

                PerformControlDisposedStateCheck();
                return this._pivotGrid;
            }

        }

        /// <summary>
        /// This property and the display options after it map one-to-one onto the grid's
        /// OptionsView. Their values belong to the grid's state, not to this object, so reading
        /// them before Load has created the grid fails.
        /// </summary>
        public bool ShowColumnHeader
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowColumnHeaders;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowColumnHeaders = value;
                this.OnPropertyChanged("ShowColumnHeader");
            }
        }

        public bool ShowColumnTotals
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowColumnTotals;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowColumnTotals = value;
                this.OnPropertyChanged("ShowColumnTotals");
            }
        }




        public bool ShowColumnGrandTotalHeader
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowColumnGrandTotalHeader;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowColumnGrandTotalHeader = value;
                this.OnPropertyChanged("ShowColumnGrandTotalHeader");
            }
        }



        public bool ShowColumnGrandTotals
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowColumnGrandTotals;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowColumnGrandTotals = value;
                this.OnPropertyChanged("ShowColumnGrandTotals");
            }
        }

        /// <summary>
        /// Maps to the grid's custom-totals-for-single-values option. ShowRowTotalsForSingleValue
        /// below maps to the plain totals-for-single-values option instead.
        /// </summary>
        public bool ShowColumnTotalsForSingleValue
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowCustomTotalsForSingleValues;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowCustomTotalsForSingleValues = value;
                this.OnPropertyChanged("ShowColumnTotalsForSingleValue");
            }
        }


        public bool ShowColumnGrandTotalsForSingleValue
        {
            get
            {
                // This reads the grid's grand-totals-for-single-values option.
                return this._pivotGrid.OptionsView.ShowGrandTotalsForSingleValues;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowGrandTotalsForSingleValues = value;
                this.OnPropertyChanged("ShowColumnGrandTotalsForSingleValue");
            }
        }

        public bool ShowRowHeader
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowRowHeaders;

            }
            set
            {
                this._pivotGrid.OptionsView.ShowRowHeaders = value;
                this.OnPropertyChanged("ShowRowHeader");
            }
        }

        public bool ShowRowTotals
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowRowTotals;
            }

            set
            {
                this._pivotGrid.OptionsView.ShowRowTotals = value;
                this.OnPropertyChanged("ShowRowTotals");
            }
        }




        /// <summary>
        /// Grid display option only. The similarly named chart-feed properties further down control
        /// what the chart receives.
        /// </summary>
        public bool ShowRowGrandTotalHeader
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowRowGrandTotalHeader;
            }

            set
            {
                this._pivotGrid.OptionsView.ShowRowGrandTotalHeader = value;
                this.OnPropertyChanged("ShowRowGrandTotalHeader");
            }
        }



        public bool ShowRowGrandTotal
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowRowGrandTotals;
            }

            set
            {
                this._pivotGrid.OptionsView.ShowRowGrandTotals = value;
                this.OnPropertyChanged("ShowRowGrandTotal");
            }
        }

        public bool ShowRowTotalsForSingleValue
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowTotalsForSingleValues;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowTotalsForSingleValues = value;
                this.OnPropertyChanged("ShowRowTotalsForSingleValue");
            }
        }

        public bool ShowDataHeaders
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowDataHeaders;
            }

            set
            {
                this._pivotGrid.OptionsView.ShowDataHeaders = value;
                this.OnPropertyChanged("ShowDataHeaders");
            }
        }

        public bool ShowFilterHeaders
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowFilterHeaders;
            }

            set
            {
                this._pivotGrid.OptionsView.ShowFilterHeaders = value;
                this.OnPropertyChanged("ShowFilterHeaders");
            }
        }

        public bool ShowFilterSeparatorBar
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowFilterSeparatorBar;
            }

            set
            {
                this._pivotGrid.OptionsView.ShowFilterSeparatorBar = value;
                this.OnPropertyChanged("ShowFilterSeparatorBar");
            }
        }

        /// <summary>
        /// Load fills this from the loaded chart's series-template view, taken as text.
        /// </summary>
        public string ChartDisplayType
        {
            get
            {
                return GetProperty<string>("ChartDisplayType", _chartDisplayType, "");
            }

            set
            {
                SetProperty<string>("ChartDisplayType", ref _chartDisplayType, value);
            }
        }


        /// <summary>
        /// Runs the same disposed check as PivotGrid. The chart draws from the grid through the
        /// binding set up in ConfigureChartControl.
        /// </summary>
        public ChartControl Chart
        {
            get
            {
                PerformControlDisposedStateCheck();
                return this._chart;
            }

            private set
            {
                this._chart = value;
                OnPropertyChanged("Chart");
            }

        }


        /// <summary>
        /// Stored only in this object. Save_Data sends it as 1 or 0, and Load reads it back from
        /// the ShowGraph column.
        /// </summary>
        public bool ShowGraph
        {
            get
            {
                return GetProperty<bool>("ShowGraph", _showGraph, true);
            }

            set
            {

                SetProperty<bool>("ShowGraph", ref _showGraph, value);


            }
        }

        /// <summary>
        /// The chart-feed properties from here on pass the grid's current OptionsChartDataSource
        /// value to GetProperty as the stored value, with true as the fallback. Their setters go
        /// through PivotGrid, so a write triggers the disposed check but a read does not.
        /// </summary>
        public bool SelectionOnly
        {
            get
            {
                return GetProperty<bool>("SelectionOnly", _pivotGrid.OptionsChartDataSource.SelectionOnly, true);

            }

            set
            {
                this.PivotGrid.OptionsChartDataSource.SelectionOnly = value;
                this.OnPropertyChanged("SelectionOnly");


            }
        }


        /// <summary>
        /// Controls whether row grand totals are fed to the chart. It is separate from
        /// ShowRowGrandTotal, which only affects the grid display.
        /// </summary>
        public bool ShowGrandTotalRow
        {
            get
            {
                return GetProperty<bool>("ShowGrandTotalRow", _pivotGrid.OptionsChartDataSource.ProvideRowGrandTotals, true);

            }

            set
            {
                this.PivotGrid.OptionsChartDataSource.ProvideRowGrandTotals = value;
                this.OnPropertyChanged("ShowGrandTotalRow");

            }
        }

        /// <summary>
        /// Controls whether column grand totals are fed to the chart. It is separate from
        /// ShowColumnGrandTotals, which only affects the grid display.
        /// </summary>
        public bool ShowColumnGrandTotal
        {
            get
            {
                return GetProperty<bool>("ShowColumnGrandTotal", _pivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals, true);

            }

            set
            {
                this.PivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals = value;
                this.OnPropertyChanged("ShowColumnGrandTotal");


            }
        }


        /// <summary>
        /// When true, the grid supplies chart series by columns rather than by rows.
        /// </summary>
        public bool GenerateSeriesFromColumns
        {
            get
            {
                return GetProperty<bool>("GenerateSeriesFromColumns", _pivotGrid.OptionsChartDataSource.ProvideDataByColumns, true);

            }

            set
            {
                this.PivotGrid.OptionsChartDataSource.ProvideDataByColumns = value;
                this.OnPropertyChanged("GenerateSeriesFromColumns");


            }
        }

        /// <summary>
        /// Reads the grid's chart-data update delay, with 100 as the GetProperty fallback.
        /// </summary>
        public int UpdateDelay
        {
            get
            {
                return GetProperty<int>("GenerateSeriesFromColumns", _pivotGrid.OptionsChartDataSource.UpdateDelay, 100);

            }

            set
            {
                this.PivotGrid.OptionsChartDataSource.UpdateDelay = value;
                this.OnPropertyChanged("UpdateDelay");


            }
        }

        #endregion

        #region ----- Business Methods -----

        /// <summary>
        /// Adds a hidden field in the filter area for the user to place later. The type name is
        /// resolved with Type.GetType, and an unknown name throws BLLException. For example, the
        /// assembly-qualified name of System.Decimal gets a numeric cell format with an empty
        /// format string, System.DateTime gets a date value format using the application's short
        /// date format, and a string column gets no format. LoadSourceFields records names in
        /// exactly this assembly-qualified form.
        /// </summary>
        public void AddSourceField(string fieldName, string assemblyQualifiedTypeName)
        {
            Guard.ArgumentNotNullOrEmptyString(fieldName, "fieldName");

            Type fieldType = Type.GetType(assemblyQualifiedTypeName);

            if (fieldType == null)
                throw new BLLException(string.Format("Invalid source field type '{0}' suppplied.", assemblyQualifiedTypeName));


            PivotGridField newField = new PivotGridField(fieldName, PivotArea.FilterArea);
            newField.Visible = false;

            newField.Caption = fieldName;

            if (fieldType == typeof(double) || fieldType == typeof(float) || fieldType == typeof(decimal))
            {


                newField.CellFormat.FormatString = "";
                newField.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            }

            if (fieldType == typeof(DateTime))
            {
                newField.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                newField.ValueFormat.FormatString = AppContext.ShortDateFormat;
            }


            this._pivotGrid.Fields.Add(newField);


        }

        /// <summary>
        /// A name with no matching grid field leaves the grid unchanged.
        /// </summary>
        public void RemoveField(string fieldName)
        {
            Guard.ArgumentNotNullOrEmptyString(fieldName, "fieldName");

            PivotGridField fieldToRemove = _pivotGrid.Fields[fieldName];
            if (fieldToRemove != null)
            {
                _pivotGrid.Fields.Remove(fieldToRemove);
            }
        }

        /// <summary>
        /// Checks whether supplied layout name is unique in the source. If the supplied name was already loaded
        /// it will not be considered as duplicate.
        /// </summary>
        public bool IsLayoutNameUnique(string layoutName, int layoutId)
        {
            bool result = true;

            DataSet uniquecheckDS;

            // When the application is case sensitive, both sides are upper-cased so "Sales" and
            // "SALES" collide. Otherwise plain equality is used, and its case behaviour is
            // whatever the database applies. Single quotes in the name are doubled by EscapeQuotes
            // first.
            if (AppContext.AppIsCaseSensitive)
                uniquecheckDS = _DAL.GetLayoutList(null, new FilterCriteria("Upper(LAYOUTNAME) = Upper('" + EscapeQuotes(layoutName) + "')"), null);
            else
                uniquecheckDS = _DAL.GetLayoutList(null, new FilterCriteria("LAYOUTNAME = '" + EscapeQuotes(layoutName) + "'"), null);

            // Example: if one row matches and its id is 7, the name counts as unique for layoutId
            // 7 (the layout re-saving itself) but not for layoutId 0 (a new layout). Two or more
            // matches are never unique, whatever the id.
            if (uniquecheckDS.Tables[0].Rows.Count == 0)
                result = true;
            else if (uniquecheckDS.Tables[0].Rows.Count > 1)
                result = false;
            else if (uniquecheckDS.Tables[0].Rows.Count == 1)
                if (layoutId != DBValueToCLRConverter.ToInt(uniquecheckDS.Tables[0].Rows[0]["PIVOTREPORTLAYOUTID"], 0))
                    result = false;
                else
                    result = true;
            else
                result = false;

            return result;

        }

        /// <summary>
        /// Serializes the full grid layout into a memory stream, reads it back as text and parses
        /// it as XML so that extra elements can be added. When withGSLHeaders is true, a GSLHeader
        /// element is appended as the last child of the root, with eight children taken straight
        /// from the backing fields. Save_Data always asks for the header block.
        /// </summary>
        public string ExtractLayoutData(bool withGSLHeaders)
        {
            string resultXml = "";


            System.IO.Stream resultStream = new System.IO.MemoryStream();

            _pivotGrid.SaveLayoutToStream(resultStream, DevExpress.Utils.OptionsLayoutBase.FullLayout);
            // The stream must be rewound after writing. Otherwise the reader starts at the end,
            // returns an empty string, and LoadXml fails on it.
            resultStream.Seek(0, System.IO.SeekOrigin.Begin);

            resultXml = new System.IO.StreamReader(resultStream).ReadToEnd();

            System.Xml.XmlDocument layoutXmlDoc = new XmlDocument();
            layoutXmlDoc.LoadXml(resultXml);

            if (withGSLHeaders == true)
            {
                #region 'GSLHeader'

                // Add GSLHeader node containing: {LayoutName, Category, SubCategory, SourceName, SourceType, DisplayName,
                //                                      PageOrientation, PageSize }

                XmlElement gslHeaderNode = layoutXmlDoc.CreateElement("GSLHeader");

                // 'LayoutName'
                XmlElement layoutNameNode = layoutXmlDoc.CreateElement("LayoutName");
                layoutNameNode.InnerText = this._layoutName;
                gslHeaderNode.AppendChild(layoutNameNode);


                // 'Category'
                XmlElement categoryNode = layoutXmlDoc.CreateElement("Category");
                categoryNode.InnerText = this._category;
                gslHeaderNode.AppendChild(categoryNode);

                // 'SubCategory'
                XmlElement subCategoryNode = layoutXmlDoc.CreateElement("SubCategory");
                subCategoryNode.InnerText = this._subCategory;
                gslHeaderNode.AppendChild(subCategoryNode);

                // 'SourceName'
                XmlElement sourceNameNode = layoutXmlDoc.CreateElement("SourceName");
                sourceNameNode.InnerText = this._sourceName;
                gslHeaderNode.AppendChild(sourceNameNode);


                // 'SourceType'
                XmlElement sourceTypeNode = layoutXmlDoc.CreateElement("SourceType");
                sourceTypeNode.InnerText = this._sourceType;
                gslHeaderNode.AppendChild(sourceTypeNode);


                // 'DisplayName'
                XmlElement displayNameNode = layoutXmlDoc.CreateElement("DisplayName");
                displayNameNode.InnerText = this._displayName;
                gslHeaderNode.AppendChild(displayNameNode);

                // 'PageOrientation'
                XmlElement pageOrientationNode = layoutXmlDoc.CreateElement("PageOrientation");
                pageOrientationNode.InnerText = this._pageOrientation;
                gslHeaderNode.AppendChild(pageOrientationNode);


                // 'PageSize'
                XmlElement pageSizeNode = layoutXmlDoc.CreateElement("PageSize");
                pageSizeNode.InnerText = this._pageSize;
                gslHeaderNode.AppendChild(pageSizeNode);


                // Finally add the header section to the layOut Xml
                layoutXmlDoc.DocumentElement.AppendChild(gslHeaderNode);



                #endregion
            }

            return layoutXmlDoc.OuterXml;
        }

        /// <summary>
        /// Writes the same XML to a file named after the layout with a .pvlayout extension,
        /// overwriting any file already there. For example, folder "layouts" and name "Sales" give
        /// "layouts\Sales.pvlayout" on Windows. A null or empty folder throws before anything is
        /// serialized.
        /// </summary>
        public void ExtractLayoutData(string layoutPath, bool withGSLHeaders)
        {
            if (string.IsNullOrEmpty(layoutPath))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_LayoutPath_Invalid")));

            string layoutXml = ExtractLayoutData(withGSLHeaders);
            System.Xml.XmlDocument layoutXmlDoc = new XmlDocument();
            layoutXmlDoc.LoadXml(layoutXml);

            layoutXmlDoc.Save(Path.Combine(layoutPath, this._layoutName + ".pvlayout"));

        }



        public DataSet GetReportTypes(string reportCategory, string reportSubCategoryCategory)
        {
            DataSet ds = _DAL.GetReportTypes(reportCategory, reportSubCategoryCategory);

            return ds;
        }

        /// <summary>
        /// Uses exact LayoutName equality and ignores the case-sensitivity branch used by
        /// IsLayoutNameUnique. Any matching row makes the result true.
        /// </summary>
        public bool LayoutExists(string layoutName)
        {
            DataSet ds = _DAL.GetLayoutList(null, new FilterCriteria("LayoutName = '" + EscapeQuotes(layoutName) + "'"), null);

            return (ds.Tables[0].Rows.Count > 0);
        }

        /// <summary>
        /// All six string arguments are required. If the name already exists and overwriteIfExists
        /// is false, this throws. With overwrite, the first matching row is saved over and keeps
        /// its id; showGraph is sent as 0, the chart layout as null, and layoutOwner is not passed
        /// on that path. Otherwise the data layer creates a new row and returns its id. Either way,
        /// the returned id identifies the stored row.
        /// </summary>
        public int Import(string subCategory,
                           string layoutName,
                           string pageOrientation,
                           string pageSize,
                           string layoutOwner,
                           string layoutData,
                            bool overwriteIfExists)
        {
            int newLayoutId = 0;

            Guard.ArgumentNotNullOrEmptyString(subCategory, "subCategory");
            Guard.ArgumentNotNullOrEmptyString(layoutName, "layoutName");
            Guard.ArgumentNotNullOrEmptyString(pageOrientation, "pageOrientation");
            Guard.ArgumentNotNullOrEmptyString(pageSize, "pageSize");
            Guard.ArgumentNotNullOrEmptyString(layoutOwner, "layoutOwner");
            Guard.ArgumentNotNullOrEmptyString(layoutData, "layoutData");

            DataSet ds = _DAL.GetLayoutList(null, new FilterCriteria("LayoutName = '" + EscapeQuotes(layoutName) + "'"), null);
            if (ds.Tables[0].Rows.Count > 0 && overwriteIfExists == false)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_Save_OverwriteNotSpecified")));

            if (ds.Tables[0].Rows.Count > 0)
            {
                // With several rows of the same name, only the first row's id is used.
                newLayoutId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["PivotReportLayoutId"], 0);
                _DAL.Save(newLayoutId, subCategory, layoutName, pageOrientation, pageSize,
                          layoutData, 0, null);
            }
            else
            {
                newLayoutId = _DAL.Import(subCategory, layoutName, pageOrientation, pageSize,
                                                  layoutOwner, layoutData);
            }

            return newLayoutId;
        }

        /// <summary>
        /// Follows the same existence check and save-or-create flow as the overload above, but
        /// carries showGraph and the chart layout on both paths. chartLayoutData has no guard, so
        /// it may be empty.
        /// </summary>
        public int Import(string subCategory,
                                       string layoutName,
                                       string pageOrientation,
                                       string pageSize,
                                       string layoutOwner,
                                       string layoutData,
                                       int showGraph,
                                       string chartLayoutData,
                                        bool overwriteIfExists)
        {
            int newLayoutId = 0;

            Guard.ArgumentNotNullOrEmptyString(subCategory, "subCategory");
            Guard.ArgumentNotNullOrEmptyString(layoutName, "layoutName");
            Guard.ArgumentNotNullOrEmptyString(pageOrientation, "pageOrientation");
            Guard.ArgumentNotNullOrEmptyString(pageSize, "pageSize");
            Guard.ArgumentNotNullOrEmptyString(layoutOwner, "layoutOwner");
            Guard.ArgumentNotNullOrEmptyString(layoutData, "layoutData");

            DataSet ds = _DAL.GetLayoutList(null, new FilterCriteria("LayoutName = '" + EscapeQuotes(layoutName) + "'"), null);
            if (ds.Tables[0].Rows.Count > 0 && overwriteIfExists == false)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_Save_OverwriteNotSpecified")));

            if (ds.Tables[0].Rows.Count > 0)
            {
                newLayoutId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["PivotReportLayoutId"], 0);
                _DAL.Save(newLayoutId, subCategory, layoutName, pageOrientation, pageSize,
                          layoutData, showGraph, chartLayoutData);
            }
            else
            {
                newLayoutId = _DAL.Import(subCategory, layoutName, pageOrientation, pageSize,
                                                  layoutOwner, layoutData, showGraph, chartLayoutData);
            }

            return newLayoutId;
        }

        /// <summary>
        /// Both the name and the expression must be non-empty, and the name must not match any
        /// existing grid field, whether source or calculated. The field is typed as decimal, so it
        /// gets a Decimal unbound type and numeric formatting. The grid then evaluates the
        /// expression for each row. It starts hidden in the filter area, like a source field.
        /// </summary>
        public void AddCalculatedField(string fieldName, string expression)
        {
            if (fieldName.Length == 0)
                throw new BLLException(string.Format("Please provide a name for the calculated field."));

            if (expression.Length == 0)
                throw new BLLException(string.Format("Please provide an expression."));


            if (IsCalculatedFieldNameUnique(fieldName) == false)
                throw new BLLException(string.Format("Specified field name '{0}' already exists, please provide another name.", fieldName));

            PivotGridField calculatedField = new PivotGridField(fieldName, PivotArea.FilterArea);
            calculatedField.Visible = false;

            calculatedField.Caption = fieldName;

            Type fieldType = typeof(decimal);
            calculatedField.Visible = false;

            calculatedField.Caption = fieldName;

            if (fieldType == typeof(decimal))
                calculatedField.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            else if (fieldType == typeof(DateTime))
                calculatedField.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;

            if (fieldType == typeof(string))
                calculatedField.UnboundType = DevExpress.Data.UnboundColumnType.String;

            calculatedField.CellFormat.FormatString = "";
            calculatedField.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;

            calculatedField.UnboundExpression = expression;
            this._pivotGrid.Fields.Add(calculatedField);
        }
        /// <summary>
        /// Replaces the expression on whichever grid field has this name. Unlike
        /// AddCalculatedField, it does no emptiness check, and an unknown name is ignored.
        /// </summary>
        public void UpdateExpression(string fieldName, string expression)
        {
            PivotGridField calculatedFieldToUpdate = this._pivotGrid.Fields[fieldName];

            if (calculatedFieldToUpdate != null)
            {
                calculatedFieldToUpdate.Caption = fieldName;
                calculatedFieldToUpdate.UnboundExpression = expression;
            }
        }

        /// <summary>
        /// Returns the source fields not yet on the grid. For example, source rows A, B and C with
        /// only A on the grid give B and C. The rows are copied with ImportRow, so changes to the
        /// result do not touch _sourceFields.
        /// </summary>
        public LayoutFieldsDataTable GetAvailableSourceFields()
        {
            LayoutFieldsDataTable availableFields = new LayoutFieldsDataTable();
            PivotGridField selectedField = null;
            foreach (LayoutFieldsRow row in _sourceFields)
            {
                selectedField = _pivotGrid.Fields[row.FieldName];
                if (selectedField == null)
                {
                    availableFields.ImportRow(row);
                }
            }

            return availableFields;
        }

        /// <summary>
        /// Reading Chart runs the disposed check first. The chart is saved into a memory stream,
        /// rewound and read as text, and disposing the reader also closes the stream.
        /// </summary>
        public string ExtractChartLayoutData()
        {

            System.IO.Stream resultStream = new System.IO.MemoryStream();

            this.Chart.SaveToStream(resultStream);


            string resultXml = "";

            resultStream.Seek(0, System.IO.SeekOrigin.Begin);

            using (System.IO.StreamReader reader = new System.IO.StreamReader(resultStream))
            {
                resultXml = reader.ReadToEnd();
            }



            return resultXml;
        }

        /// <summary>
        /// Uses the Category and SubCategory already held by this object and keeps the current grid
        /// as it is, unlike the overloads below, which rebuild it. It throws unless a stored layout
        /// is loaded (id above zero and not new).
        /// </summary>
        public void LoadReportData(DateTime fromDate, DateTime toDate)
        {
            // Load and bind data to the pivotGrid
            DataSet reportDataSet = _analysisReportModel.GetReportData(_category, _subCategory, DateTime.Now, DateTime.Now);
            if (this.LayoutId <= 0 || this.IsNew == true)
                throw new BLLException(string.Format("Report data can only be loaded after a layout (Id) is loaded."));

            // cleanup code
            this.PivotGrid.DataSource = null;
            GC.Collect();
            reportDataSet.Clear();
            reportDataSet = _analysisReportModel.GetReportData(this.Category, this.SubCategory, fromDate, toDate);
            // Only the first table is bound to the grid. The second table supplies header
            // information below.
            this.PivotGrid.DataSource = reportDataSet.Tables[0];
            this.ReportDateRangeFrom = fromDate;
            this.ReportDateRangeTo = toDate;

            // Both the store lookup and the header table read row 0, so an empty store table or
            // header table throws here.
            DataSet storeDetailsDS = GetStoreDetails();
            string StoreName = DBValueToCLRConverter.ToString(storeDetailsDS.Tables[0].Rows[0]["Name"], "");

            DataTable ReportHdrInfo = reportDataSet.Tables[1];
            string CompanyName = Convert.ToString(ReportHdrInfo.Rows[0]["CompanyName"]);

            this.ReportHeader1 = CompanyName;
            this.ReportHeader2 = this.LayoutName;
            // Times are dropped with Date. The two dates are formatted as day, abbreviated month
            // name and two-digit year, joined by " To ". The month name follows the current
            // culture.
            this.ReportHeader3 = fromDate.Date.ToString("dd-MMM-yy") + " To " + toDate.Date.ToString("dd-MMM-yy");
            this.ReportHeader4 = StoreName;

            // Rebuilds the source-field list from the new columns, marking those already on the
            // grid as selected.
            if (reportDataSet != null)
                this.LoadSourceFields(reportDataSet, _pivotGrid, _sourceFields);

        }

        /// <summary>
        /// Reads the id, category and subcategory from row 0 of the table kept by Get_Data, so
        /// Get_Data must have run; an empty table throws on Rows[0]. The data is fetched with the
        /// item criteria and assortment type before the grid is rebuilt.
        /// </summary>
        public void LoadReportData(DateTime fromDate, DateTime toDate, ItemCriteriaParam ItemCriteriaParam, string assortmentType)
        {
            int newLayoutId = DBValueToCLRConverter.ToInt(this._pivotReportLayoutTable.Rows[0]["PivotReportLayoutId"], 0);
            string category = DBValueToCLRConverter.ToString(this._pivotReportLayoutTable.Rows[0]["Category"], "");
            string subCategory = DBValueToCLRConverter.ToString(this._pivotReportLayoutTable.Rows[0]["Subcategory"], "");

            DataSet reportDataSet = new DataSet();
            if (newLayoutId <= 0 || this.IsNew == true)
                throw new BLLException(string.Format("Report data can only be loaded after a layout (Id) is loaded."));

            reportDataSet = _analysisReportModel.GetReportData(category, subCategory, fromDate, toDate, ItemCriteriaParam, assortmentType);
            // Load replaces the grid and chart with new instances restored from the stored layout,
            // discarding unsaved grid changes. A PivotGrid or Chart reference taken before this
            // call no longer points at the controls that get bound.
            this.Load(this._pivotReportLayoutTable, reportDataSet);
            this.PivotGrid.DataSource = reportDataSet.Tables[0];
            this.ReportDateRangeFrom = fromDate;
            this.ReportDateRangeTo = toDate;

            DataSet storeDetailsDS = GetStoreDetails();
            string StoreName = DBValueToCLRConverter.ToString(storeDetailsDS.Tables[0].Rows[0]["Name"], "");

            DataTable ReportHdrInfo = reportDataSet.Tables[1];
            string CompanyName = Convert.ToString(ReportHdrInfo.Rows[0]["CompanyName"]);

            this.ReportHeader1 = CompanyName;

            this.ReportHeader2 = this.LayoutName;
            this.ReportHeader3 = fromDate.Date.ToString("dd-MMM-yy") + " To " + toDate.Date.ToString("dd-MMM-yy");
            this.ReportHeader4 = StoreName;

            if (reportDataSet != null)
                this.LoadSourceFields(reportDataSet, _pivotGrid, _sourceFields);


        }

        /// <summary>
        /// Same sequence as the item-criteria overload, but the report data is fetched with a site
        /// filter.
        /// </summary>
        public void LoadReportData(DateTime fromDate, DateTime toDate, SiteParam siteParam, string assortmentType)
        {
            int newLayoutId = DBValueToCLRConverter.ToInt(this._pivotReportLayoutTable.Rows[0]["PivotReportLayoutId"], 0);
            string category = DBValueToCLRConverter.ToString(this._pivotReportLayoutTable.Rows[0]["Category"], "");
            string subCategory = DBValueToCLRConverter.ToString(this._pivotReportLayoutTable.Rows[0]["Subcategory"], "");

            DataSet reportDataSet = new DataSet();
            if (newLayoutId <= 0 || this.IsNew == true)
                throw new BLLException(string.Format("Report data can only be loaded after a layout (Id) is loaded."));

            reportDataSet = _analysisReportModel.GetReportData(category, subCategory, fromDate, toDate, siteParam, "N");

            this.Load(this._pivotReportLayoutTable, reportDataSet);
            this.PivotGrid.DataSource = reportDataSet.Tables[0];
            this.ReportDateRangeFrom = fromDate;
            this.ReportDateRangeTo = toDate;

            DataSet storeDetailsDS = GetStoreDetails();
            string StoreName = DBValueToCLRConverter.ToString(storeDetailsDS.Tables[0].Rows[0]["Name"], "");

            DataTable ReportHdrInfo = reportDataSet.Tables[1];
            string CompanyName = Convert.ToString(ReportHdrInfo.Rows[0]["CompanyName"]);

            this.ReportHeader1 = CompanyName;
            this.ReportHeader2 = this.LayoutName;
            this.ReportHeader3 = fromDate.Date.ToString("dd-MMM-yy") + " To " + toDate.Date.ToString("dd-MMM-yy");
            this.ReportHeader4 = StoreName;


            if (reportDataSet != null)
                this.LoadSourceFields(reportDataSet, _pivotGrid, _sourceFields);


        }

        /// <summary>
        /// Passes both item criteria and site filter to the report-data model, then rebuilds the
        /// grid from the stored layout as the overloads above do.
        /// </summary>
        public void LoadReportData(DateTime fromDate, DateTime toDate, ItemCriteriaParam ItemCriteriaParam, SiteParam siteparam, string assortmentType)
        {
            int newLayoutId = DBValueToCLRConverter.ToInt(this._pivotReportLayoutTable.Rows[0]["PivotReportLayoutId"], 0);
            string category = DBValueToCLRConverter.ToString(this._pivotReportLayoutTable.Rows[0]["Category"], "");
            string subCategory = DBValueToCLRConverter.ToString(this._pivotReportLayoutTable.Rows[0]["Subcategory"], "");

            DataSet reportDataSet = new DataSet();
            if (newLayoutId <= 0 || this.IsNew == true)
                throw new BLLException(string.Format("Report data can only be loaded after a layout (Id) is loaded."));

            reportDataSet = _analysisReportModel.GetReportData(category, subCategory, fromDate, toDate, ItemCriteriaParam, siteparam, assortmentType);

            this.Load(this._pivotReportLayoutTable, reportDataSet);

            this.PivotGrid.DataSource = reportDataSet.Tables[0];
            this.ReportDateRangeFrom = fromDate;
            this.ReportDateRangeTo = toDate;

            DataSet storeDetailsDS = GetStoreDetails();
            string StoreName = DBValueToCLRConverter.ToString(storeDetailsDS.Tables[0].Rows[0]["Name"], "");

            DataTable ReportHdrInfo = reportDataSet.Tables[1];
            string CompanyName = Convert.ToString(ReportHdrInfo.Rows[0]["CompanyName"]);

            this.ReportHeader1 = CompanyName;

            this.ReportHeader2 = this.LayoutName;
            this.ReportHeader3 = fromDate.Date.ToString("dd-MMM-yy") + " To " + toDate.Date.ToString("dd-MMM-yy");


            if (reportDataSet != null)
                this.LoadSourceFields(reportDataSet, _pivotGrid, _sourceFields);
        }


        /// <summary>
        /// Pass-through to the data layer. The LoadReportData overloads read the Name column of the
        /// first row.
        /// </summary>
        public DataSet GetStoreDetails()
        {
            return _DAL.GetStore();
        }



        #endregion

        #region ----- UI Authorization -----

        /// <summary>
        /// A missing or empty Caption value is reported as Checked, with a reason the caller can
        /// show. Any other value is Valid, with an empty reason.
        /// </summary>
        public RowValidationResults IsCaptionRowValid(System.Data.DataRow caption, out string reason)
        {
            if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(caption["Caption"], "")))
            {
                reason = "Field caption cannot be empty.";
                return RowValidationResults.Checked;
            }
            else
            {
                reason = "";
                return RowValidationResults.Valid;
            }
        }

        /// <summary>
        /// Mirrors _isRunningParent. It is false whenever the detection service was not registered
        /// at Initialize.
        /// </summary>
        public bool CanSave
        {
            get
            {
                if (_isRunningParent == true)
                    return true;
                else
                return false;
            }

        }

        public bool CanConfigure
        {
            get
            {
                if (_isRunningParent == true)
                    return true;
                else
                    return false;
            }

        }
        #endregion

        #region ----- Authorization Rules -----

        /// <summary>
        /// The only member rule set here is edit permission on the CalculatedFields collection,
        /// granted to DummyRole.RoleName.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader providerSecCxt = Unity.Instance.Resolve<IModuleRightsReader>();

            AuthorizationRules.AllowEditCollection("CalculatedFields", new string[] { DummyRole.RoleName });

        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Get, create, edit and delete are each granted to the full role list from GetAllRoles,
        /// fetched separately for each permission.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Rights on this object
            IModuleRightsReader providerSecCxt = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> getRoles = providerSecCxt.GetAllRoles();
            List<string> createRoles = providerSecCxt.GetAllRoles();
            List<string> editRoles = providerSecCxt.GetAllRoles();
            List<string> deleteRoles = providerSecCxt.GetAllRoles();

            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(PivotLayoutModel), getRoles.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowCreate(typeof(PivotLayoutModel), createRoles.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(PivotLayoutModel), editRoles.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowDelete(typeof(PivotLayoutModel), deleteRoles.ToArray());
        }

        #endregion

        #region ----- GetObject methods and DAL stuff -----

        private const string ModuleShortCode = "PivotLayoutManager";
        /// <summary>
        /// Filled by Get_Data. The LoadReportData overloads that take criteria read the layout id,
        /// category and subcategory from its first row.
        /// </summary>
        private PivotReportLayoutsDataTable _pivotReportLayoutTable = null;


        /// <summary>
        /// Sets up services, empty tables and defaults. It does not create the grid or chart; those
        /// come from Load, so no grid-facing member works until a layout has been loaded.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IPivotLayoutDataAccess>();

            _sourceFields = new LayoutFieldsDataTable();
            _chartOptionDataTable = new ChartOptionsDataTable();
            _pivotReportLayoutTable = new PivotReportLayoutsDataTable();

            _pageOrientation = "P";
            _pageSize = "A4";
            this._showGraph = false;

            _analysisReportModel = Unity.Instance.Resolve<IAnalysisReportModel>();

            // Checking registration first avoids a resolve failure when the service is absent. In
            // that case _isRunningParent stays false.
            if (Unity.Instance.IsRegistered<IParentChildDetectionService>() == true)
            {
                IParentChildDetectionService svc = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningParent = svc.IsRunningAtParent();
            }

        }

        /// <summary>
        /// Keeps the fetched table for later LoadReportData calls. Load runs without report data
        /// here, so _sourceFields is not rebuilt.
        /// </summary>
        protected override void Get_Data(VeldeBex.Core.FilterCriteria criteria)
        {
            this._pivotReportLayoutTable = _DAL.GetLayoutData(criteria, null);

            this.Load(this._pivotReportLayoutTable, null);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            {
                return _DAL.GetLayoutList(columns, criteria, sortOrder);
            }
        }

        /// <summary>
        /// The disposed check runs first, so a grid or chart disposed by its UI raises a
        /// BLLException before any serialization. The saved layout always includes the GSLHeader
        /// block, and ShowGraph is sent as 1 or 0.
        /// </summary>
        protected override void Save_Data()
        {



            PerformControlDisposedStateCheck();

            string layoutData = this.ExtractLayoutData(true);

            string chartLayout = this.ExtractChartLayoutData();

            _DAL.Save(this._layoutId,
                        this._subCategory,
                        this._layoutName,
                        this._pageOrientation,
                        this._pageSize,
                        layoutData,
                        this._showGraph == true ? 1 : 0,
                        chartLayout);


        }

        /// <summary>
        /// Get_Data runs first so that LayoutId holds the stored row's id. The layout is then
        /// re-queried to confirm it exists. If any allocation rows reference the layout, this
        /// throws, and the delete itself runs only after both checks pass.
        /// </summary>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            Get_Data(criteria);

            PivotReportLayoutsDataTable pvtReportLayoutsTable = _DAL.GetLayoutData(criteria, null);
            if (pvtReportLayoutsTable.Rows.Count == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_DoesNotExist")));

            DataSet masterAllocationDS = _DAL.GetMasterAllocation(LayoutId);
            if (masterAllocationDS.Tables[0].Rows.Count > 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_Delete_AlreadyAllocated")));

            _DAL.Delete(this.LayoutId);
        }

        /// <summary>
        /// Copies the scalar columns from row 0, with LastModifiedOn falling back to the current
        /// time. It then creates new controls, restores the grid layout and applies field formats,
        /// restores the chart and binds it to the grid. When report data is given, the source-field
        /// list is rebuilt as the last step.
        /// </summary>
        private void Load(PivotReportLayoutsDataTable pivotReportLayouts, DataSet reportData)
        {
            this._layoutId = DBValueToCLRConverter.ToInt(pivotReportLayouts.Rows[0]["PivotReportLayoutId"], 0);
            this._layoutName = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["LayoutName"], "");
            this._category = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["Category"], "");
            this._subCategory = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["Subcategory"], "");
            this._sourceType = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["SourceType"], "");
            this._sourceName = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["SourceName"], "");
            this._displayName = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["DisplayName"], "");
            this._layoutOwner = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["LayoutOwner"], "");

            this._pageOrientation = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["PageOrientation"], "");
            this._pageSize = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["PageSize"], "");
            this._showGraph = DBValueToCLRConverter.ToBoolean(pivotReportLayouts.Rows[0]["ShowGraph"]);


            this._modifierId = DBValueToCLRConverter.ToInt(pivotReportLayouts.Rows[0]["LastModifiedById"], 0);
            this._modifierName = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["LastModifiedBy"], "");
            this._modifiedOn = DBValueToCLRConverter.ToDateTime(pivotReportLayouts.Rows[0]["LastModifiedOn"], DateTime.Now);

            // New instances are created on every call. Nothing from the previous grid or chart
            // carries over, including fields added since the last save.
            this._pivotGrid = new PivotGridControl();
            this._chart = new ChartControl();

            string layoutData = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["LayoutData"], "");

            // The stored layout text is turned into bytes with UTF-8, so a non-ASCII character,
            // such as an accented caption, reaches the grid as it was saved.
            System.IO.Stream resultStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(layoutData));
            resultStream.Seek(0, System.IO.SeekOrigin.Begin);

            // An empty stored layout leaves a default grid with no fields.
            if (resultStream.Length > 0)
                this._pivotGrid.RestoreLayoutFromStream(resultStream, DevExpress.Utils.OptionsLayoutBase.FullLayout);


            // Must follow the restore, because formats come from the Tag of each restored field.
            ConfigurePivotControl();



            string chartLayout = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["ChartLayoutData"], "");
            System.IO.Stream chartResultStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(chartLayout));

            // With no stored chart layout, ChartDisplayType keeps its previous value and the chart
            // keeps its defaults.
            if (chartResultStream.Length > 0)
            {
                this._chart.LoadFromStream(chartResultStream);

                this.ChartDisplayType = this.Chart.SeriesTemplate.View.ToString();
            }

            // ConfigureChartControl reads the chart-feed properties, which return the grid's
            // current options. The values just restored are therefore written back unchanged
            // rather than reset.
            ConfigureChartControl();





            if (reportData != null)
                this.LoadSourceFields(reportData, _pivotGrid, _sourceFields);

        }

        /// <summary>
        /// Clears the target table and adds one row per column of the first report table. The row
        /// records the column name and its assembly-qualified type name, the same form
        /// AddSourceField accepts. Selected is 1 when the grid has a field of that name. For
        /// example, columns Qty and Amount with only Amount on the grid give Qty 0 and Amount 1.
        /// </summary>
        private void LoadSourceFields(DataSet reportData, PivotGridControl dummyGrid, LayoutFieldsDataTable targetToLoad)
        {
            using (BusinessCodeContext)
            {
                targetToLoad.Clear();
                foreach (DataColumn colItem in reportData.Tables[0].Columns)
                {
                    LayoutFieldsRow newLayoutField = targetToLoad.NewLayoutFieldsRow();
                    newLayoutField.FieldName = colItem.ColumnName;
                    newLayoutField.DataType = colItem.DataType.AssemblyQualifiedName;

                    PivotGridField selField = dummyGrid.Fields[colItem.ColumnName];
                    if (selField == null)
                        newLayoutField.Selected = 0;
                    else
                        newLayoutField.Selected = 1;

                    targetToLoad.Rows.Add(newLayoutField);
                }
            }

        }



        /// <summary>
        /// Compares against every grid field, source or calculated. Going through PivotGrid also
        /// runs the disposed check.
        /// </summary>
        private bool IsCalculatedFieldNameUnique(string fieldName)
        {
            PivotGridField foundField = this.PivotGrid.Fields[fieldName];
            if (foundField != null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Sets the customization form style and skin. Each field whose Tag yields a format from
        /// GetFormat then gets it: NUMERIC sets the cell format, DATETIME sets the value format.
        /// Fields with no Tag or no recognised format keep what the restored layout gave them.
        /// Finally, clipboard copies are set to include field values.
        /// </summary>
        private void ConfigurePivotControl()
        {
            _pivotGrid.OptionsCustomization.CustomizationFormStyle = DevExpress.XtraPivotGrid.Customization.CustomizationFormStyle.Excel2007;
            _pivotGrid.LookAndFeel.SkinName = "iMaginary";
            _pivotGrid.LookAndFeel.UseDefaultLookAndFeel = false;

            foreach (PivotGridField fld in _pivotGrid.Fields)
            {
                string field = "";
                string formatType = "";
                if (fld.Tag != null)
                    field = GetFormat(fld.Tag.ToString(), out formatType);
                if (!String.IsNullOrEmpty(field))
                {
                    if (formatType == "NUMERIC")
                    {
                        fld.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        fld.CellFormat.FormatString = field;
                    }
                    if (formatType == "DATETIME")
                    {
                        fld.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        fld.ValueFormat.FormatString = field;
                    }
                }

            }

            _pivotGrid.OptionsBehavior.CopyToClipboardWithFieldValues = true;

        }

        /// <summary>
        /// Binds the chart to the grid, with series, arguments and values taken from the members
        /// named "Series", "Arguments" and "Values". The grid's chart-feed options are then
        /// re-applied from the properties, and the chart is docked to fill its host.
        /// </summary>
        private void ConfigureChartControl()
        {
            this._chart.AppearanceName = "Pastel Kit";

            _chart.SeriesDataMember = "Series";
            _chart.SeriesTemplate.ArgumentDataMember = "Arguments";
            _chart.SeriesTemplate.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Auto;

            _chart.SeriesTemplate.ValueDataMembers.AddRange(new string[] { "Values" });
            _chart.DataSource = this.PivotGrid;

            this.PivotGrid.OptionsChartDataSource.ProvideDataByColumns = this.GenerateSeriesFromColumns;
            this.PivotGrid.OptionsChartDataSource.SelectionOnly = this.SelectionOnly;
            this.PivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals = this.ShowColumnGrandTotal;
            this.PivotGrid.OptionsChartDataSource.ProvideRowGrandTotals = this.ShowGrandTotalRow;
            this.PivotGrid.OptionsChartDataSource.UpdateDelay = this.UpdateDelay;

            this._chart.Dock = System.Windows.Forms.DockStyle.Fill;


        }

        /// <summary>
        /// Only tags containing "Format" (case-sensitive) are parsed. The tag is split on commas
        /// and each item on '='. The value of every item is checked, whatever its key, and the
        /// first recognised value wins. For example, "Format=StandardDate" gives the short date
        /// format with DATETIME, and "Format=Currency" gives the fixed numeric pattern with
        /// NUMERIC. With no match, both results stay empty. Every item must contain '=', or
        /// indexing the second part throws.
        /// </summary>
        private string GetFormat(string s, out string formatType)
        {
            string value = "";
            formatType = "";

            if (s.Contains("Format"))
            {
                string[] arr = s.Split(',');
                foreach (string item in arr)
                {
                    string key = item.Split('=')[0];
                    string val = item.Split('=')[1];
                    if (val.ToUpper() == "CURRENCY")
                    {
                        value = " 'Rs.'##########0.00";
                        formatType = "NUMERIC";
                        break;

                    }
                    if (val.ToUpper() == "STANDARDDATE")
                    {
                        value = AppContext.ShortDateFormat;
                        formatType = "DATETIME";
                        break;
                    }
                    if (val.ToUpper() == "STANDARDDATETIME")
                    {
                        value = AppContext.ShortDateTimeFormat;
                        formatType = "DATETIME";
                        break;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Doubles single quotes so the name fits inside a quoted filter string, e.g. Q1's Sales
        /// becomes Q1''s Sales. Null is passed through as null.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Needs both controls to have been created by Load. Each disposed control yields its own
        /// message, and the grid is checked first.
        /// </summary>
        private void PerformControlDisposedStateCheck()
        {
            string exceptionMsg = "The {0} control is disposed. This can happen when the {0} control from the business model is bound to some UI and the UI (ViewPart) is disposed.";

            if (this._pivotGrid.IsDisposed == true)
                throw new BLLException(string.Format(exceptionMsg, "PivotGrid"));

            if (this._chart.IsDisposed == true)
                throw new BLLException(string.Format(exceptionMsg, "Chart"));
        }
        #endregion
    }
}
