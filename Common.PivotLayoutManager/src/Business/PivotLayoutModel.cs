/*
 * Wraps one saved pivot report layout as a business object: Get_Data reads the layout row through
 * the data-access service, fetches report data from the analysis model, and Load rebuilds a
 * DevExpress pivot grid and chart from the stored layout text. Most option properties read and
 * write those two controls directly, so they depend on Load having created them; before that both
 * control fields are null. Save_Data turns the grid and chart back into layout strings and hands
 * them with the scalar fields to the data-access Save. The Import overloads and the name checks
 * look layouts up by name, with quotes in the name doubled by EscapeFilterValue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;

using Common.Types.Analytics;
using Common.PivotLayoutManager.Validators;
using Common.Types.Analytics.PivotReportManagerCollection;

using DevExpress.XtraPivotGrid;
using DevExpress.XtraCharts;
using System.Data;
using System.Linq;
using System.IO;
using System.Xml;

namespace Common.PivotLayoutManager.Business
{
    /// <summary>
    /// This class defines the PivotLayoutModel class which function as a Root BusinetssObject
    /// </summary>
    public class PivotLayoutModel : RootBusinessObjectBase, IPivotLayout
    {
        #region Constants

        /// <summary>
        /// Specifies the moudle short-code
        /// </summary>
        private const string ModuleShortCode = "PivotLayoutManager";

        #endregion

        #region Fields

        /// <summary>
        /// Key of the layout row, filled by Load from PivotReportLayoutId and passed to the
        /// data-access Save; LoadReportData refuses to run while it is zero or negative.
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
        private DateTime? _reportDateRangeFrom;
        private DateTime? _reportDateRangeTo;
        /// <summary>
        /// Supplies the report DataSet; table 0 is the grid data whose columns become source
        /// fields, and LoadReportData expects a header table at index 1 with a CompanyName column.
        /// </summary>
        private IAnalysisReportModel _analysisReportModel;
        /// <summary>
        /// Holds one row per column of the report data, filled by LoadSourceFields;
        /// GetAvailableSourceFields filters it against the grid's current fields.
        /// </summary>
        private LayoutFieldsDataTable _sourceFields;
        private ChartOptionsDataTable _chartOptionDataTable;
        /// <summary>
        /// Created only in Load; every grid-backed property and method below dereferences it, so
        /// they need a layout to have been loaded first.
        /// </summary>
        private PivotGridControl _pivotGrid;
        /// <summary>
        /// Created in Load next to the grid and bound to it as its data source by
        /// ConfigureChartControl.
        /// </summary>
        private ChartControl _chart;
        /// <summary>
        /// These three are filled by Load from the LastModified columns; the modified-on value is
        /// converted with DateTime.Now passed as the fallback.
        /// </summary>
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// Stays false unless the detection service is registered, and it alone decides CanSave and
        /// CanConfigure.
        /// </summary>
        private bool _isRunningParent;
        /// <summary>
        /// Stored in the database as 1 or 0: Save_Data converts it, and the Import overload without
        /// a showGraph argument always sends 0.
        /// </summary>
        private bool _showGraph;
        private IPivotLayoutDataAccess _DAL;

        #endregion

        #region Initialization and Event Handlers

        /// <summary>
        /// Initializes the default state and the services used by the business object
        /// </summary>
        protected override void Initialize()
        {
            // The data-access service and the analysis model are resolved on every Initialize,
            // before any Get_Data, Save_Data or Delete_Data call needs them.
            _DAL = Unity.Instance.Resolve<IPivotLayoutDataAccess>();
            _sourceFields = new LayoutFieldsDataTable();
            _chartOptionDataTable = new ChartOptionsDataTable();

            // Matches the "P" fallback used by the PageOrientation getter, so a new object and an
            // unset property agree.
            _pageOrientation = "P"; // Default to "portrait"
            _pageSize = "A4"; // Default to "A4"
            _showGraph = false;
            _analysisReportModel = Unity.Instance.Resolve<IAnalysisReportModel>();

            // Checking registration first means a host without the detection service leaves
            // _isRunningParent false instead of failing on Resolve.
            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService parentChildDetectionService = Unity.Instance.Resolve<IParentChildDetectionService>();

                _isRunningParent = parentChildDetectionService.IsRunningAtParent();
            }
        }

        #endregion Initialization and Event Handlers

        #region Business Properties Methods

        /// <summary>
        /// Read through GetProperty with 0 as the fallback; Load writes the backing field directly,
        /// bypassing SetProperty.
        /// </summary>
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
        /// Get/Set property to hold layout name
        /// </summary>
        [LayoutNameUnique]
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(VeldeBex.Globalization.Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        public string LayoutName
        {
            // The attributes above require 1 to 50 characters and apply a uniqueness rule;
            // Save_Data, ExtractLayoutData and the .pvlayout file name all read the backing field.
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
        /// Get/Set property to hold category
        /// </summary>
        public string Category
        {
            // Category and SubCategory together select the report data source in both Get_Data and
            // LoadReportData.
            get
            {
                return GetProperty<string>("Category", _category, "");
            }
            private set
            {
                SetProperty<string>("Category", ref _category, value);
            }
        }

        /// <summary>
        /// Get/Set property to hold sub-category
        /// </summary>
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

        /// <summary>
        /// Get/Set property to hold source type
        /// </summary>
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

        /// <summary>
        /// Get/Set property to hold source name
        /// </summary>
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

        /// <summary>
        /// Get/Set property to hold display name
        /// </summary>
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

        /// <summary>
        /// Get/Set property to hold layout owner
        /// </summary>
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
        /// Get/Set property to hold header - 1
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

        /// <summary>
        /// Get/Set property to hold header - 2
        /// </summary>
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

        /// <summary>
        /// Get/Set property to hold header - 3
        /// </summary>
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

        /// <summary>
        /// Get/Set property to hold date range from
        /// </summary>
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

        /// <summary>
        /// Get/Set property to hold date range to
        /// </summary>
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
        /// Get/Set property to hold page orientation
        /// </summary>
        public string PageOrientation
        {
            // Defaults to "P", the same value Initialize assigns.
            get
            {
                return GetProperty<string>("PageOrientation", _pageOrientation, "P");
            }
            set
            {
                SetProperty<string>("PageOrientation", ref _pageOrientation, value);
            }
        }

        /// <summary>
        /// Get/Set property to hold page size
        /// </summary>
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
        /// Get/Set property to hold pivot grid control reference
        /// </summary>
        public PivotGridControl PivotGrid
        {
            // The disposed check covers both controls, so a disposed chart also blocks access to
            // the grid through this property.
            get
            {
                // Perform basic disposed state check
#pragma warning disable 612, 618
                PerformControlDisposedStateCheck();
#pragma warning restore 612, 618

                return this._pivotGrid;
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Column Header
        /// </summary>
        public bool ShowColumnHeader
        {
            // The Show... properties from here on have no backing field: each reads or writes the
            // grid's OptionsView directly and raises a change notification after the write, so
            // they fail with a null reference before Load and bypass the disposed check.
            get
            {
                return this._pivotGrid.OptionsView.ShowColumnHeaders;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowColumnHeaders = value;
                OnPropertyChanged("ShowColumnHeader");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Column Totals
        /// </summary>
        public bool ShowColumnTotals
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowColumnTotals;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowColumnTotals = value;
                OnPropertyChanged("ShowColumnTotals");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Column Grand Total Header
        /// </summary>
        public bool ShowColumnGrandTotalHeader
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowColumnGrandTotalHeader;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowColumnGrandTotalHeader = value;
                OnPropertyChanged("ShowColumnGrandTotalHeader");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Column Grand Total
        /// </summary>
        public bool ShowColumnGrandTotals
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowColumnGrandTotals;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowColumnGrandTotals = value;
                OnPropertyChanged("ShowColumnGrandTotals");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Column Total for Single Value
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
                OnPropertyChanged("ShowColumnTotalsForSingleValue");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Column Grand Total for Single Value
        /// </summary>
        public bool ShowColumnGrandTotalsForSingleValue
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowCustomTotalsForSingleValues;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowCustomTotalsForSingleValues = value;
                OnPropertyChanged("ShowColumnGrandTotalsForSingleValue");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Row Header
        /// </summary>
        public bool ShowRowHeader
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowRowHeaders;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowRowHeaders = value;
                OnPropertyChanged("ShowRowHeader");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Row Totals
        /// </summary>
        public bool ShowRowTotals
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowRowTotals;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowRowTotals = value;
                OnPropertyChanged("ShowRowTotals");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Row Grand Total Header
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
                OnPropertyChanged("ShowRowGrandTotalHeader");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Row Grand Total
        /// </summary>
        public bool ShowRowGrandTotal
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowRowGrandTotals;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowRowGrandTotals = value;
                OnPropertyChanged("ShowRowGrandTotal");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Row Total for Single Value
        /// </summary>
        public bool ShowRowTotalsForSingleValue
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowTotalsForSingleValues;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowTotalsForSingleValues = value;
                OnPropertyChanged("ShowRowTotalsForSingleValue");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Data Headers
        /// </summary>
        public bool ShowDataHeaders
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowDataHeaders;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowDataHeaders = value;
                OnPropertyChanged("ShowDataHeaders");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Filter Headers
        /// </summary>
        public bool ShowFilterHeaders
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowFilterHeaders;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowFilterHeaders = value;
                OnPropertyChanged("ShowFilterHeaders");
            }
        }

        /// <summary>
        /// Get/Set property to hold the pivot-control's Show Filter Separator Bar
        /// </summary>
        public bool ShowFilterSeparatorBar
        {
            get
            {
                return this._pivotGrid.OptionsView.ShowFilterSeparatorBar;
            }
            set
            {
                this._pivotGrid.OptionsView.ShowFilterSeparatorBar = value;
                OnPropertyChanged("ShowFilterSeparatorBar");
            }
        }

        /// <summary>
        /// Get/set property to hold the graph type
        /// </summary>
        public string ChartDisplayType
        {
            get
            {
                // Load sets this from the restored chart's series template view name when stored
                // chart layout text is present.
                return GetProperty<string>("ChartDisplayType", _chartDisplayType, "");
            }
            set
            {
                SetProperty<string>("ChartDisplayType", ref _chartDisplayType, value);
            }
        }

        /// <summary>
        /// Get/Set property to hold chart control reference
        /// </summary>
        public ChartControl Chart
        {
            // Like PivotGrid, this throws a BLLException if either control has been disposed.
            get
            {
                // Perform basic disposed state check
                PerformControlDisposedStateCheck();

                return this._chart;
            }
            private set
            {
                // Only the field is replaced here; the change event is raised so bound views pick
                // up the new control.
                this._chart = value;
                OnPropertyChanged("Chart");
            }
        }

        /// <summary>
        /// Get/Set whether show graph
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
        /// Get/Set whether the chart should be generated from selected cells only
        /// </summary>
        public bool SelectionOnly
        {
            // The getter reads the grid field directly (no disposed check), while the setter goes
            // through PivotGrid and so runs the disposed check; the same pattern holds for the
            // chart data-source options that follow.
            get
            {
                return GetProperty<bool>("SelectionOnly", _pivotGrid.OptionsChartDataSource.SelectionOnly, true);
            }
            set
            {
                PivotGrid.OptionsChartDataSource.SelectionOnly = value;
                OnPropertyChanged("SelectionOnly");
            }
        }

        /// <summary>
        /// Get/Set whether show grand total row
        /// </summary>
        public bool ShowGrandTotalRow
        {
            get
            {
                return GetProperty<bool>("ShowGrandTotalRow", _pivotGrid.OptionsChartDataSource.ProvideRowGrandTotals, true);
            }
            set
            {
                PivotGrid.OptionsChartDataSource.ProvideRowGrandTotals = value;
                OnPropertyChanged("ShowGrandTotalRow");
            }
        }

        /// <summary>
        /// Get/Set whether show column grand total
        /// </summary>
        public bool ShowColumnGrandTotal
        {
            get
            {
                return GetProperty<bool>("ShowColumnGrandTotal", _pivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals, true);
            }
            set
            {
                PivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals = value;
                OnPropertyChanged("ShowColumnGrandTotal");
            }
        }

        /// <summary>
        /// Maps to the grid's ProvideDataByColumns option, which decides whether chart series are
        /// built from grid columns or from grid rows.
        /// </summary>
        public bool GenerateSeriesFromColumns
        {
            get
            {
                return GetProperty<bool>("GenerateSeriesFromColumns", _pivotGrid.OptionsChartDataSource.ProvideDataByColumns, true);
            }
            set
            {
                PivotGrid.OptionsChartDataSource.ProvideDataByColumns = value;
                OnPropertyChanged("GenerateSeriesFromColumns");
            }
        }

        /// <summary>
        /// Mirrors the grid's chart data-source UpdateDelay, with 100 as the fallback value passed
        /// to GetProperty.
        /// </summary>
        public int UpdateDelay
        {
            get
            {
                return GetProperty<int>("GenerateSeriesFromColumns", _pivotGrid.OptionsChartDataSource.UpdateDelay, 100);
            }
            set
            {
                PivotGrid.OptionsChartDataSource.UpdateDelay = value;
                OnPropertyChanged("UpdateDelay");
            }
        }

        #endregion Business Properties Methods

        #region Public Instance Methods

        /// <summary>
        /// Add a source field to the layout
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="assemblyQualifiedTypeName"></param>
        public void AddSourceField(string fieldName, string assemblyQualifiedTypeName)
        {
            // Type.GetType is called with throwOnError false, so an unresolvable type name returns
            // null and is reported as a BLLException below.
            Guard.ArgumentNotNullOrEmptyString(fieldName, "fieldName");

            // Determine the type from "AssemblyQualifiedTypeName"
            Type fieldType = Type.GetType(assemblyQualifiedTypeName, false);

            if (fieldType == null)
                throw new BLLException(string.Format("Invalid source field type '{0}' suppplied.", assemblyQualifiedTypeName));

            // The field starts hidden in the filter area, so adding it changes the grid's field
            // collection without changing what the grid shows.
            PivotGridField field = new PivotGridField(fieldName, PivotArea.FilterArea);

            field.Visible = false;
            field.Caption = fieldName;

            // Only double, float and decimal get a numeric cell format with an empty format
            // string; for example an int or string column keeps the control's default formatting.
            if (fieldType == typeof(Double) || fieldType == typeof(Single) || fieldType == typeof(Decimal))
            {
                field.CellFormat.FormatString = "";
                field.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            }

            // DateTime fields format their values with the application's short date format;
            // ValueFormat rather than CellFormat is set because dates are grouping values, not
            // summarised cells.
            if (fieldType == typeof(DateTime))
            {
                field.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                field.ValueFormat.FormatString = AppContext.ShortDateFormat;
            }

            _pivotGrid.Fields.Add(field);
        }

        /// <summary>
        /// Removes the specified field from the layout
        /// </summary>
        /// <param name="fieldName"></param>
        public void RemoveField(string fieldName)
        {
            Guard.ArgumentNotNullOrEmptyString(fieldName, "fieldName");

            // A name not present in the grid yields null, and the method then does nothing.
            PivotGridField field = _pivotGrid.Fields[fieldName];

            if (field != null)
            {
                _pivotGrid.Fields.Remove(field);
            }
        }

        /// <summary>
        /// Verifies whether the specified layout name already exists on the saved pivot layouts
        /// </summary>
        /// <param name="layoutName"></param>
        /// <param name="layoutId"></param>
        /// <returns></returns>
        public bool IsLayoutNameUnique(string layoutName, int layoutId)
        {
            // Result rules: no matching row means unique; more than one row means not unique;
            // exactly one row is unique only if its id equals layoutId. For example, re-saving
            // layout 7 named "Sales" when the only "Sales" row is id 7 returns true, while a new
            // layout (id 0) with that name returns false.
            bool result = true;
            System.Data.DataSet reportLayouts;

            // In a case-sensitive application both sides are upper-cased so "sales" and "Sales"
            // collide; otherwise a plain equality is sent and the store's own comparison decides.
            if (AppContext.AppIsCaseSensitive)
                reportLayouts = _DAL.GetLayoutList(null, new FilterCriteria("Upper(LAYOUTNAME) = Upper('" + EscapeFilterValue(layoutName) + "')"), null);
            else
                reportLayouts = _DAL.GetLayoutList(null, new FilterCriteria("LAYOUTNAME = '" + EscapeFilterValue(layoutName) + "'"), null);

            if (reportLayouts.Tables[0].Rows.Count == 0)
                result = true;
            else if (reportLayouts.Tables[0].Rows.Count > 1)
                result = false;
            else if (reportLayouts.Tables[0].Rows.Count == 1)
            {
                // A single match with the caller's own id is the layout being edited, so it does
                // not count as a clash.
                if (layoutId != DBValueToCLRConverter.ToInt(reportLayouts.Tables[0].Rows[0]["PIVOTREPORTLAYOUTID"]))
                    result = false;
                else
                    result = true;
            }
            else
                result = false;

            return result;
        }

        /// <summary>
        /// Extracts the layout data in "XML" format from the wrapped pivot control
        /// </summary>
        /// <returns></returns>
        public string ExtractLayoutData(bool withGSLHeaders)
        {
            // Builds the full grid layout as XML text and, when withGSLHeaders is true, appends
            // the model's scalar fields to it; Save_Data always asks for the headers.
            string layoutData = "";

            Stream st = new MemoryStream();
            _pivotGrid.SaveLayoutToStream(st, DevExpress.Utils.OptionsLayoutBase.FullLayout);
            // SaveLayoutToStream leaves the position at the end, so without this rewind ReadToEnd
            // would return an empty string and LoadXml would throw.
            st.Seek(0, SeekOrigin.Begin);
            layoutData = new StreamReader(st).ReadToEnd();

            // Embed the GSL Header if GSL headers should be included
            XmlDocument doc = new XmlDocument();
            // Parsing into a DOM is needed so the header block can be added as a child element of
            // the grid's root element.
            doc.LoadXml(layoutData);

            if (withGSLHeaders)
            {
                // The GSLHeader element gets eight children taken from the backing fields:
                // LayoutName, Category, SubCategory, SourceName, SourceType, DisplayName,
                // PageOrientation and PageSize.
                XmlElement headerRoot = doc.CreateElement("GSLHeader");

                XmlElement layoutNameElement = doc.CreateElement("LayoutName");
                layoutNameElement.InnerText = _layoutName;
                headerRoot.AppendChild(layoutNameElement);

                XmlElement categoryElement = doc.CreateElement("Category");
                categoryElement.InnerText = _category;
                headerRoot.AppendChild(categoryElement);

                XmlElement subCategoryElement = doc.CreateElement("SubCategory");
                subCategoryElement.InnerText = _subCategory;
                headerRoot.AppendChild(subCategoryElement);

                XmlElement sourceNameElement = doc.CreateElement("SourceName");
                sourceNameElement.InnerText = _sourceName;
                headerRoot.AppendChild(sourceNameElement);

                XmlElement sourceTypeElement = doc.CreateElement("SourceType");
                sourceTypeElement.InnerText = _sourceType;
                headerRoot.AppendChild(sourceTypeElement);

                XmlElement displayNameElement = doc.CreateElement("DisplayName");
                displayNameElement.InnerText = _displayName;
                headerRoot.AppendChild(displayNameElement);

                XmlElement pageorientationElementt = doc.CreateElement("PageOrientation");
                pageorientationElementt.InnerText = _pageOrientation;
                headerRoot.AppendChild(pageorientationElementt);

                XmlElement pagesizeElement = doc.CreateElement("PageSize");
                pagesizeElement.InnerText = _pageSize;
                headerRoot.AppendChild(pagesizeElement);

                // Added as the last child of the root, after the grid's own layout content.
                doc.DocumentElement.AppendChild(headerRoot);
            }

            return doc.OuterXml;
        }

        /// <summary>
        /// Extracs the layout data in "XML" format from the wrapped pivot control and 
        /// saves the layout data in the specified location as ".pvlayout" file
        /// </summary>
        /// <param name="layoutPath"></param>
        public void ExtractLayoutData(string layoutPath, bool withGSLHeaders)
        {
            // An empty or null folder is rejected before any layout is serialised.
            if (string.IsNullOrEmpty(layoutPath))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_LayoutPath_Invalid")));

            // The XML text is parsed again so XmlDocument.Save can write it; the file is named
            // after the layout name plus ".pvlayout" inside layoutPath, and an existing file of
            // that name is overwritten.
            string layoutData = ExtractLayoutData(withGSLHeaders);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(layoutData);

            // Save the layout
            doc.Save(Path.Combine(layoutPath, this._layoutName + ".pvlayout"));
        }

        /// <summary>
        /// Retrieve report types for the specified report category
        /// </summary>
        /// <param name="reportCategory"></param>
        /// <returns></returns>
        public DataSet GetReportTypes(string reportCategory)
        {
            // Straight pass-through to the data-access service.
            return _DAL.GetReportTypes(reportCategory);
        }

        /// <summary>
        /// Verifies whether the specified layout already exists
        /// </summary>
        /// <param name="layoutName"></param>
        /// <returns></returns>
        public bool LayoutExists(string layoutName)
        {
            // Unlike IsLayoutNameUnique, this always uses a plain equality filter whatever
            // AppIsCaseSensitive says; any number of matches above zero returns true.
            DataSet dsPivotReportLayout = _DAL.GetLayoutList(null, new FilterCriteria("LayoutName = '" + EscapeFilterValue(layoutName) + "'"), null);

            return dsPivotReportLayout.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Imports a pivot report layout and returns the layout ID
        /// </summary>
        /// <param name="subCategory"></param>
        /// <param name="layoutName"></param>
        /// <param name="pageOrientation"></param>
        /// <param name="pageSize"></param>
        /// <param name="layoutOwner"></param>
        /// <param name="layoutData"></param>
        /// <param name="overwriteIfExists"></param>
        /// <returns></returns>
        public int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData, bool overwriteIfExists)
        {
            // Flow: validate all six strings, look the layout up by name, refuse an existing name
            // unless overwriteIfExists, then update the existing row or create a new one. For
            // example, importing "Sales" with overwrite set when row 12 already has that name
            // calls Save with id 12 and returns 12.
            int layoutId = 0;

            Guard.ArgumentNotNullOrEmptyString(subCategory, "subCategory");
            Guard.ArgumentNotNullOrEmptyString(layoutName, "layoutName");
            Guard.ArgumentNotNullOrEmptyString(pageOrientation, "pageOrientation");
            Guard.ArgumentNotNullOrEmptyString(pageSize, "pageSize");
            Guard.ArgumentNotNullOrEmptyString(layoutOwner, "layoutOwner");
            Guard.ArgumentNotNullOrEmptyString(layoutData, "layoutData");

            // The name is escaped before being placed inside the quoted filter literal.
            DataSet dsPivotReportLayout = _DAL.GetLayoutList(null, new FilterCriteria("LayoutName = '" + EscapeFilterValue(layoutName) + "'"), null);

            if (dsPivotReportLayout.Tables[0].Rows.Count > 0 && !overwriteIfExists)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_Save_OverwriteNotSpecified")));

            if (dsPivotReportLayout.Tables[0].Rows.Count > 0)
            {
                // If several rows share the name, the first row's id is used; the converter falls
                // back to 0.
                layoutId = DBValueToCLRConverter.ToInt(dsPivotReportLayout.Tables[0].Rows[0]["PivotReportLayoutId"], 0);
                _DAL.Save(layoutId, subCategory, layoutName, pageOrientation, pageSize, layoutData, 0, null); // Pass 0 to ShowGraph since this is executed only by X-Pivot and X-Pivot doesnt support ShowGraph
            }
            else
            {
                // layoutOwner is used only on this create path, and the id returned by the
                // data-access Import becomes the result.
                layoutId = _DAL.Import(subCategory, layoutName, pageOrientation, pageSize, layoutOwner, layoutData);
            }

            return layoutId;
        }

        /// <summary>
        /// Imports a pivot report layout and returns the layout ID
        /// </summary>
        /// <param name="subCategory"></param>
        /// <param name="layoutName"></param>
        /// <param name="pageOrientation"></param>
        /// <param name="pageSize"></param>
        /// <param name="layoutOwner"></param>
        /// <param name="layoutData"></param>
        /// <param name="showGraph"></param>
        /// <param name="chartLayoutData"></param>
        /// <param name="overwriteIfExists"></param>
        /// <returns></returns>
        public int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData, int showGraph, string chartLayoutData, bool overwriteIfExists)
        {
            // Same flow as the other overload, but showGraph and chartLayoutData reach both the
            // update and the create path; showGraph follows the 1 or 0 convention that Save_Data
            // uses.
            int layoutId = 0;

            Guard.ArgumentNotNullOrEmptyString(subCategory, "subCategory");
            Guard.ArgumentNotNullOrEmptyString(layoutName, "layoutName");
            Guard.ArgumentNotNullOrEmptyString(pageOrientation, "pageOrientation");
            Guard.ArgumentNotNullOrEmptyString(pageSize, "pageSize");
            Guard.ArgumentNotNullOrEmptyString(layoutOwner, "layoutOwner");
            Guard.ArgumentNotNullOrEmptyString(layoutData, "layoutData");

            DataSet dsPivotReportLayout = _DAL.GetLayoutList(null, new FilterCriteria("LayoutName = '" + EscapeFilterValue(layoutName) + "'"), null);

            if (dsPivotReportLayout.Tables[0].Rows.Count > 0 && !overwriteIfExists)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_Save_OverwriteNotSpecified")));

            if (dsPivotReportLayout.Tables[0].Rows.Count > 0)
            {
                layoutId = DBValueToCLRConverter.ToInt(dsPivotReportLayout.Tables[0].Rows[0]["PivotReportLayoutId"], 0);
                _DAL.Save(layoutId, subCategory, layoutName, pageOrientation, pageSize, layoutData, showGraph, chartLayoutData);
            }
            else
            {
                layoutId = _DAL.Import(subCategory, layoutName, pageOrientation, pageSize, layoutOwner, layoutData, showGraph, chartLayoutData);
            }

            return layoutId;
        }

        /// <summary>
        /// Adds a calculated field to the pivot grid control
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="expression"></param>
        public void AddCalculatedField(string fieldName, string expression)
        {
            // Three checks run in order: a non-empty name, a non-empty expression, then a name not
            // already used by any grid field, source or calculated.
            if (fieldName.Length == 0)
                throw new BLLException(string.Format("Please provide a name for the calculated field."));

            if (expression.Length == 0)
                throw new BLLException(string.Format("Please provide an expression."));

            // The uniqueness check goes through the PivotGrid property, so a disposed grid or
            // chart fails here first.
            if (!IsCalculatedFieldNameUnique(fieldName))
                throw new BLLException(string.Format("Specified field name '{0}' already exists, please provide another name.", fieldName));

            // Like AddSourceField, the new field starts hidden in the filter area with its name as
            // caption.
            PivotGridField field = new PivotGridField(fieldName, PivotArea.FilterArea);

            field.Visible = false;
            field.Caption = fieldName;

            Type fieldType = typeof(decimal);

            field.Visible = false;
            field.Caption = fieldName;

            if (fieldType == typeof(decimal))
                field.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            else if (fieldType == typeof(DateTime))
                field.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;

            if (fieldType == typeof(string))
                field.UnboundType = DevExpress.Data.UnboundColumnType.String;

            // The cell format is numeric with an empty format string, matching what AddSourceField
            // gives floating-point source fields.
            field.CellFormat.FormatString = "";
            field.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;

            // The grid evaluates this expression itself for every cell; the expression text is not
            // checked here beyond being non-empty.
            field.UnboundExpression = expression;

            _pivotGrid.Fields.Add(field);
        }

        /// <summary>
        /// Update the expression in a UnboundExpression field
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="expression"></param>
        public void UpdateExpression(string fieldName, string expression)
        {
            // An unknown name is ignored; otherwise the caption is reset to the field name and the
            // expression is replaced without further validation.
            PivotGridField field = _pivotGrid.Fields[fieldName];

            if (field != null)
            {
                field.Caption = fieldName;
                field.UnboundExpression = expression;
            }
        }

        /// <summary>
        /// Get available source fields collection for the report
        /// </summary>
        /// <returns></returns>
        public LayoutFieldsDataTable GetAvailableSourceFields()
        {
            // Returns copies of the source field rows whose name has no field in the grid. For
            // example, with source columns A, B and C and a grid holding A plus a calculated
            // Margin, the result holds B and C.
            LayoutFieldsDataTable resultantTable = new LayoutFieldsDataTable();
            PivotGridField pivotField = null;

            foreach (LayoutFieldsRow row in _sourceFields)
            {
                // The check uses the grid's current fields, not the Selected flag written at load
                // time, so fields added or removed since Load are reflected.
                pivotField = _pivotGrid.Fields[row.FieldName];

                if (pivotField == null)
                {
                    resultantTable.ImportRow(row);
                }
            }

            return resultantTable;
        }

        /// <summary>
        /// Extracts the chart layout data from the wrapped chart control
        /// </summary>
        /// <returns></returns>
        public string ExtractChartLayoutData()
        {
            // Going through the Chart property runs the disposed check before the chart is
            // serialised.
            Stream st = new MemoryStream();

            Chart.SaveToStream(st);
            string chartLayoutData = "";

            // Rewinding is needed for the same reason as in ExtractLayoutData; disposing the
            // reader also closes the memory stream.
            st.Seek(0, SeekOrigin.Begin);

            using (StreamReader reader = new StreamReader(st))
            {
                chartLayoutData = reader.ReadToEnd();
            }

            return chartLayoutData;
        }

        /// <summary>
        /// Loads the report data - Note: this method should be called after a layout was loaded
        /// </summary>
        public void LoadReportData(DateTime fromDate, DateTime toDate)
        {
            // Requires a layout loaded through Get_Data; a new object or one without a positive id
            // is rejected before any data is fetched.
            if (LayoutId <= 0 || IsNew)
                throw new BLLException(string.Format("Report data can only be loaded after a layout (Id) is loaded."));

            // The old data source is detached before the new DataSet is requested.
            PivotGrid.DataSource = null;
            GC.Collect();

            // Table 0 feeds the grid; table 1 must hold at least one row, since its first row is
            // read for CompanyName and an empty table throws.
            DataSet reportData = _analysisReportModel.GetReportData(Category, SubCategory, fromDate, toDate);
            PivotGrid.DataSource = reportData.Tables[0];

            // The date range setters and the header setters below go through SetProperty, unlike
            // the direct field writes in Load.
            ReportDateRangeFrom = fromDate;
            ReportDateRangeTo = toDate;

            DataTable header = reportData.Tables[1];
            string companyName = Convert.ToString(header.Rows[0]["CompanyName"]);

            ReportHeader1 = companyName;
            ReportHeader2 = DisplayName;
            // Both dates are formatted as day, abbreviated month name and two-digit year in the
            // current culture, joined by " To ".
            ReportHeader3 = fromDate.Date.ToString("dd-MMM-yy") + " To " + toDate.Date.ToString("dd-MMM-yy");
        }

        /// <summary>
        /// Determines whether the supplied field caption is valid
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        public RowValidationResults IsCaptionRowValid(DataRow caption, out string reason)
        {
            // string.IsNullOrEmpty covers both a null and an empty conversion result; either
            // aborts validation of all rows with a reason, and any other caption continues with an
            // empty reason.
            string titleCaption = DBValueToCLRConverter.ToString(caption["Caption"]);

            if (string.IsNullOrEmpty(titleCaption))
            {
                reason = "Field caption cannot be empty.";
                return RowValidationResults.AbortAll;
            }

            reason = "";
            return RowValidationResults.Continue;
        }

        #endregion Public Instance Methods

        #region Public properties

        /// <summary>
        /// Determines whether the entered layout can be saved
        /// </summary>
        public bool CanSave
        {
            get
            {
                // CanSave and CanConfigure both simply report _isRunningParent.
                if (_isRunningParent)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Determines whether the entered layout can be configured
        /// </summary>
        public bool CanConfigure
        {
            get
            {
                if (_isRunningParent)
                    return true;

                return false;
            }
        }

        #endregion Public properties

        #region Authorization Rules

        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader authorizationManager = Unity.Instance.Resolve<IModuleRightsReader>();
            // Grants edit rights on the CalculatedFields member to the role named by
            // DummyRole.RoleName; the instance-level override below adds nothing.
            AuthorizationRules.AllowEditCollection("CalculatedFields", DummyRole.RoleName);
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Object level authorization rules
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Each of get, create, edit and delete is granted to every role the rights reader
            // returns, with a separate GetAllRoles call per permission.
            IModuleRightsReader authorizationManager = Unity.Instance.Resolve<IModuleRightsReader>();

            List<string> readAccessRoles = authorizationManager.GetAllRoles();
            List<string> createAccessRoles = authorizationManager.GetAllRoles();
            List<string> editAccessRoles = authorizationManager.GetAllRoles();
            List<string> deleteAccessRoles = authorizationManager.GetAllRoles();

            AuthorizationRules.AllowGet(typeof(PivotLayoutModel), readAccessRoles.ToArray());
            AuthorizationRules.AllowCreate(typeof(PivotLayoutModel), createAccessRoles.ToArray());
            AuthorizationRules.AllowEdit(typeof(PivotLayoutModel), editAccessRoles.ToArray());
            AuthorizationRules.AllowDelete(typeof(PivotLayoutModel), deleteAccessRoles.ToArray());
        }

        #endregion

        #region Methods to be overridden in the derived business classes

        protected override void New_Data()
        {
            // Creating a layout through the base New path throws; new rows are created by the
            // Import methods instead.
            throw new NotSupportedException();
        }

        /// <summary>
        /// This is used to retrieve a single row of data
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            // Only the first matching row is used, so the criteria must match at least one layout
            // or the Rows[0] access throws.
            PivotReportLayoutsDataTable pivotReportLayouts = _DAL.GetLayoutData(criteria, null);
            int layoutId = DBValueToCLRConverter.ToInt(pivotReportLayouts.Rows[0]["PivotReportLayoutId"]);
            string category = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["Category"]);
            string subCategory = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["Subcategory"]);
            string layoutData = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["LayoutData"]);

            // The report is requested for the current moment only; Load uses this DataSet solely
            // for its table 0 column list when building source fields.
            DataSet reportData = _analysisReportModel.GetReportData(category, subCategory, DateTime.Now, DateTime.Now);
            Load(pivotReportLayouts, reportData);
        }

        /// <summary>
        /// Returns the list of layouts saved in the database
        /// </summary>
        /// <returns></returns>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Straight pass-through, so columns, criteria and sort order are applied by the
            // data-access layer.
            return _DAL.GetLayoutList(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Saves the layout in the database
        /// </summary>
        protected override void Save_Data()
        {
            // Manually perform Dispose state check
#pragma warning disable 612, 618
            PerformControlDisposedStateCheck();
#pragma warning restore 612, 618

            // Both extractions read the live controls, which is why the disposed check above runs
            // first; the grid layout always carries the GSL header.
            string layoutData = ExtractLayoutData(true);
            // The chart layout is always saved along with the grid layout, even when the chart
            // shows no data.
            string chartLayoutData = ExtractChartLayoutData(); // Note - extract chart layout data even if there are no data on the chart
            // Backing fields are passed directly, with ShowGraph converted to 1 or 0.
            _DAL.Save(_layoutId, _subCategory, _layoutName, _pageOrientation, _pageSize, layoutData, _showGraph ? 1 : 0, chartLayoutData);
        }

        /// <summary>
        /// Delete the specified layout from the database
        /// </summary>
        /// <param name="criteria"></param>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            // Loading first fills LayoutId, which both the allocation check and the delete below
            // use.
            Get_Data(criteria);

            PivotReportLayoutsDataTable dataTable = _DAL.GetLayoutData(criteria, null);

            if (dataTable.Rows.Count == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_DoesNotExist")));

            // Any allocation row for this layout blocks the delete with a BLLException.
            DataSet allocationCount = _DAL.GetMasterAllocation(LayoutId);

            if (allocationCount.Tables[0].Rows.Count > 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Layout_Delete_AlreadyAllocated")));

            _DAL.Delete(LayoutId);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Copies the first layout row into the backing fields without SetProperty, rebuilds both
        /// controls, and then derives the source field list. The order matters: formats come from
        /// fields restored from the layout, the chart options are read from the restored grid, and
        /// source fields are compared against the final grid fields.
        /// </summary>
        private void Load(PivotReportLayoutsDataTable pivotReportLayouts, DataSet reportData)
        {
            _layoutId = DBValueToCLRConverter.ToInt(pivotReportLayouts.Rows[0]["PivotReportLayoutId"]);
            _layoutName = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["LayoutName"]);
            _category = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["Category"]);
            _subCategory = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["Subcategory"]);
            _sourceType = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["SourceType"]);
            _sourceName = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["SourceName"]);
            _displayName = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["DisplayName"]);
            _layoutOwner = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["LayoutOwner"]);
            _pageOrientation = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["PageOrientation"]);
            _pageSize = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["PageSize"]);
            _showGraph = DBValueToCLRConverter.ToBoolean(pivotReportLayouts.Rows[0]["ShowGraph"]);
            _modifierId = DBValueToCLRConverter.ToInt(pivotReportLayouts.Rows[0]["LastModifiedById"]);
            _modifierName = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["LastModifiedBy"]);
            _modifiedOn = DBValueToCLRConverter.ToDateTime(pivotReportLayouts.Rows[0]["LastModifiedOn"], DateTime.Now);

            //Create a dummy pivot control
            _pivotGrid = new PivotGridControl();
            _chart = new ChartControl();

            string layoutData = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["LayoutData"]);

            // The layout text is encoded as UTF-8 before the grid restores it. An empty stored
            // layout gives a zero-length stream, and the grid then keeps its default layout.
            Stream st = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(layoutData));
            st.Seek(0, SeekOrigin.Begin);

            // A stored layout restores the grid's fields, including the Tag values that
            // ConfigurePivotControl turns into formats.
            if (st.Length > 0)
                _pivotGrid.RestoreLayoutFromStream(st, DevExpress.Utils.OptionsLayoutBase.FullLayout);

            // Runs after the restore, so the skin and tag-based formats set here take precedence
            // over those in the stored layout.
            ConfigurePivotControl();

            string chartLayoutData = DBValueToCLRConverter.ToString(pivotReportLayouts.Rows[0]["ChartLayoutData"]);

            // Stored chart layout text is encoded as UTF-8 the same way as the grid layout; an
            // empty value leaves the new chart with its defaults and ChartDisplayType unchanged.
            Stream str = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(chartLayoutData));
            if (str.Length > 0)
            {
                _chart.LoadFromStream(str);
                this.ChartDisplayType = Chart.SeriesTemplate.View.ToString();
            }

            // Runs after the chart is loaded, so the data source binding and data members set
            // there replace whatever the stored chart held.
            ConfigureChartControl();

            // The report data is used only for its table 0 column list here.
            LoadSourceFields(reportData, _pivotGrid, _sourceFields);
        }

        /// <summary>
        /// Loads the source fields into the object's collection
        /// </summary>
        /// <param name="reportData"></param>
        /// <param name="dummyGrid"></param>
        /// <param name="targetToLoad"></param>
        private void LoadSourceFields(DataSet reportData, PivotGridControl dummyGrid, LayoutFieldsDataTable targetToLoad)
        {
            DataColumn column;
            LayoutFieldsRow row;
            PivotGridField field;

            using (BusinessCodeContextObject BusinessCodeContext = this.BusinessCodeContext)
            {
                // Clearing first keeps repeated loads from duplicating rows.
                targetToLoad.Clear();

                // Each column becomes one row. For example, columns Region (string) and Amount
                // (decimal) against a grid holding only Amount give Region with Selected 0 and
                // Amount with Selected 1.
                foreach (DataColumn row_loopVariable in reportData.Tables[0].Columns)
                {
                    column = row_loopVariable;
                    // Import rows to the SourceFields Table
                    row = targetToLoad.NewLayoutFieldsRow();
                    row.FieldName = column.ColumnName;
                    // The assembly-qualified name is the form AddSourceField later resolves with
                    // Type.GetType.
                    row.DataType = column.DataType.AssemblyQualifiedName;

                    // Check whether the supplied field is contained in the pivot grid control
                    field = dummyGrid.Fields[column.ColumnName];

                    if (field == null)
                        row.Selected = 0;
                    else
                        row.Selected = 1;

                    targetToLoad.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Checks whether the calculated field to be added is unique
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        private bool IsCalculatedFieldNameUnique(string fieldName)
        {
            // Uses the PivotGrid property, so this lookup also runs the disposed check.
            PivotGridField pivotField = this.PivotGrid.Fields[fieldName];

            if (pivotField != null)
                return false;

            return true;
        }

        private void ConfigurePivotControl()
        {
            // UseDefaultLookAndFeel is turned off so the named skin is applied instead of the
            // application's default look.
            _pivotGrid.OptionsCustomization.CustomizationFormStyle = DevExpress.XtraPivotGrid.Customization.CustomizationFormStyle.Excel2007;
            _pivotGrid.LookAndFeel.SkinName = "iMaginary";
            _pivotGrid.LookAndFeel.UseDefaultLookAndFeel = false;

            foreach (PivotGridField field in _pivotGrid.Fields)
            {
                string format = "";
                string formatType = "";

                // Only fields with a Tag are examined; fields without a Tag, or whose Tag
                // GetFormat does not recognise, keep the formats from the restored layout.
                if (field.Tag != null)
                    format = GetFormat(field.Tag.ToString(), out formatType);

                if (!string.IsNullOrEmpty(format))
                {
                    // NUMERIC formats go to the cell format, while DATETIME formats go to the
                    // value format used for grouping values.
                    if (formatType == "NUMERIC")
                    {
                        field.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        field.CellFormat.FormatString = format;
                    }

                    if (formatType == "DATETIME")
                    {
                        field.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        field.ValueFormat.FormatString = format;
                    }
                }
            }
        }

        private void ConfigureChartControl()
        {
            // The chart takes the grid itself as its data source; "Series", "Arguments" and
            // "Values" are the column names the pivot grid provides when used as chart data.
            _chart.AppearanceName = "Pastel Kit";
            _chart.DataSource = PivotGrid;
            _chart.SeriesDataMember = "Series";
            _chart.SeriesTemplate.ArgumentDataMember = "Arguments";
            _chart.SeriesTemplate.ValueDataMembers.AddRange(new string[] { "Values" });

            // Each chart data-source option is written back with the value its property reports,
            // so the options the restored grid layout holds are kept.
            PivotGrid.OptionsChartDataSource.ProvideDataByColumns = this.GenerateSeriesFromColumns;
            PivotGrid.OptionsChartDataSource.SelectionOnly = this.SelectionOnly;
            PivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals = this.ShowColumnGrandTotal;
            PivotGrid.OptionsChartDataSource.ProvideRowGrandTotals = this.ShowGrandTotalRow;
            PivotGrid.OptionsChartDataSource.UpdateDelay = this.UpdateDelay;

            _chart.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Scans a Tag such as "Format=Currency" or "Format=StandardDate,Width=10" and returns the
        /// first recognised format, with its kind in formatType. For example, "Format=Currency"
        /// returns a quoted literal prefix followed by a two-decimal number pattern, with type
        /// NUMERIC.
        /// </summary>
        private string GetFormat(string s, out string formatType)
        {
            string format = "";
            formatType = "";

            //if this contains Format, check the other format types
            if (s.Contains("Format"))
            {
                //comma is the delimiter.
                string[] split = s.Split(',');
                // Only the right-hand side of each item is compared, upper-cased, so matching is
                // case-insensitive; every item must contain '=', or the [1] index throws.
                foreach (string item in split)
                {
                    //equal is the delimiter.
                    string left = item.Split('=')[0];
                    string right = item.Split('=')[1];

                    if (right.ToUpper() == "CURRENCY")
                    {
                        format = " 'Rs.'##########0.00";
                        formatType = "NUMERIC";
                        break;
                    }

                    // Date kinds take their patterns from the application's short date or short
                    // date-time format.
                    if (right.ToUpper() == "STANDARDDATE")
                    {
                        format = AppContext.ShortDateFormat;
                        formatType = "DATETIME";
                        break;
                    }

                    if (right.ToUpper() == "STANDARDDATETIME")
                    {
                        format = AppContext.ShortDateTimeFormat;
                        formatType = "DATETIME";
                        break;
                    }
                }
            }

            // An empty string with an empty formatType means the Tag gave no format.
            return format;
        }

        private void PerformControlDisposedStateCheck()
        {
            // The same message template serves both controls, with {0} filled in twice.
            string controlDisposedError = "The {0} control is disposed. This can happen when the {0} control from the business model is bound to some UI and the UI (ViewPart) is disposed.";

            // Both controls must exist, so this check needs Load to have run; otherwise the
            // IsDisposed access throws a null reference.
            if (_pivotGrid.IsDisposed)
                throw new BLLException(string.Format(controlDisposedError, "PivotGrid"));

            if (_chart.IsDisposed)
                throw new BLLException(string.Format(controlDisposedError, "Chart"));
        }

        /// <summary>
        /// Escapes a value for use inside a quoted literal of a filter criteria
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeFilterValue(string value)
        {
            // A null value returns null, which string concatenation turns into an empty literal,
            // so the filter becomes a comparison with ''.
            if (value == null)
                return null;

            // Doubling single quotes keeps the name inside the quoted filter literal; for example
            // "Q1'Sales" becomes "Q1''Sales".
            return value.Replace("'", "''");
        }

        #endregion

    }
}
