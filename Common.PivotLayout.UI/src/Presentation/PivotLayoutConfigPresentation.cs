using System;
using System.Linq;
using System.Windows.Forms;
using Common.PivotLayout.Business;
using Common.Types.Analytics;
using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;

namespace Common.PivotLayout.UI.Presentation
{
    /// <summary>
    /// Analytic Report Layout
    /// </summary>
    public class PivotLayoutConfigPresentation : PresentationModelBase
    {
        #region Fields

        /// <summary>
        /// The layout is resolved from the container under the name
        /// "CurrentPivotLayoutModelInstance". It is set to null once the presenter is disposed.
        /// </summary>
        private IPivotLayout _pivotLayout;
        /// <summary>
        /// Formula Field Viewer form
        /// </summary>
        private Form _formulaFieldViewer;
        /// <summary>
        /// Source Field Selection form
        /// </summary>
        private Form _sourceFieldSelection;
        /// <summary>
        /// PivotGridFields Binding Source
        /// </summary>
        private BindingSource _pivotGridFieldsBindingSource;
        /// <summary>
        /// Chart Type Binding Source
        /// </summary>
        private BindingSource _chartTypeBindingSource;
        /// <summary>
        /// Currently Selected PivotGrid Field
        /// </summary>
        private PivotGridField _selectedPivotGridField;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PivotLayoutConfigPresentation class.
        /// </summary>
        public PivotLayoutConfigPresentation()
        {
            // Initialize Domain Model IoC Container dependency 
            _pivotLayout = Unity.Instance.Resolve<IPivotLayout>("CurrentPivotLayoutModelInstance");

            // Initialize ViewTitle property
            DisplayName = "Analytic Report Configuration";

            // Register this presenter as an event publisher
            ApplicationEventBroker.Instance.RegisterPublisher("PivotLayoutUpdated", this, "PivotLayoutUpdated");

            // Initialize the BindingSource Components
            _chartTypeBindingSource = new BindingSource();
            // Add the Chart View Types to the ChartType BindingSource
            string[] chartModes = Enum.GetNames(typeof(ViewType));
            // Enum.GetNames lists the names in the order of their underlying values, so that order
            // is what the chart type list shows. It also decides which entry MoveFirst picks when
            // no match is found. The names are added before the CurrentChanged handler is
            // attached, so filling the list does not touch the chart.
            foreach (string mode in chartModes)
                _chartTypeBindingSource.Add(mode);

            _pivotGridFieldsBindingSource = new BindingSource();
            // Both handlers are attached before BindToDomainModels runs. Setting the fields
            // DataSource and the chart type Position inside it then raises CurrentChanged, which
            // sets the initial selected field and the chart view.
            _pivotGridFieldsBindingSource.CurrentChanged += _pivotGridFieldsBindingSource_CurrentChanged;
            _chartTypeBindingSource.CurrentChanged += _chartTypeBindingSource_CurrentChanged;

            // This placeholder keeps SelectedPivotGridField non-null until the fields binding
            // source reports its first current item.
            _selectedPivotGridField = new PivotGridField();

            // Attach properties to their datasources, etc
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // This handler is detached before UnbindFromDomainModels, because that call disposes
            // the layout and sets it to null. The handler reads the binding source, whose data
            // source is the layout's field collection.
            _pivotGridFieldsBindingSource.CurrentChanged -= _pivotGridFieldsBindingSource_CurrentChanged;
            
            // Detach properties from their datasources, etc
            UnbindFromDomainModels();
            // The base class cleanup runs last, once this presenter has released the layout.
            base.OnDispose();
        }

        #endregion // Constructors

        #region Events

        /// <summary>
        /// PivotLayout has been updated and event is fired 
        /// to can be subscribed to and acted upon
        /// </summary>
        public event EventHandler<GlobalEventArgs> PivotLayoutUpdated;
        private void OnPivotLayoutUpdated(object sender, GlobalEventArgs e)
        {
            // The null check skips raising the event when no subscribers are attached, since
            // invoking a null delegate would throw.
            if (PivotLayoutUpdated != null) PivotLayoutUpdated(sender, e);
        }

        #endregion // Events

        #region Data Services

        /// <summary>
        /// PivotLayout.PivotGrid
        /// </summary>
        public PivotGridControl PivotGrid
        {
            // This exposes the layout's grid itself, not a copy, so changes made through it change
            // the layout.
            get { return _pivotLayout.PivotGrid; }
        }

        #endregion // Data Services
     
        #region Properties

        /// <summary>
        /// BindingSource for the PivotGrid collection of PivotGridField's
        /// </summary>
        public BindingSource PivotGridFieldsBindingSource
        {
            // The view binds its field list to this source. Its DataSource is the layout's field
            // collection, set in BindToDomainModels and again in RemoveField.
            get { return _pivotGridFieldsBindingSource; }
        }

        /// <summary>
        /// Currently selected PivotGridField
        /// </summary>
        public PivotGridField SelectedPivotGridField
        {
            get { return _selectedPivotGridField; }
            private set
            {
                _selectedPivotGridField = value;
                // Raising the change lets the view refresh whatever depends on the selected field.
                OnPropertyChanged("SelectedPivotGridField");
            }
        }

        /// <summary>
        /// PivotLayout.LayoutName
        /// </summary>
        [VABPropertyValidationRouter(typeof(PivotLayoutModel), "LayoutName")]
        public string LayoutName
        {
            get
            {
                return _pivotLayout.LayoutName;
            }
            set
            {
                // The validation attribute on this property routes validation to
                // PivotLayoutModel's LayoutName rules.
                _pivotLayout.LayoutName = value;
            }
        }

        /// <summary>
        /// PivotLayout.PageSize
        /// </summary>
        public string PageSize
        {
            get
            {
                return _pivotLayout.PageSize;
            }
            set
            {
                _pivotLayout.PageSize = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowColumnHeader
        /// </summary>
        public bool ShowColumnHeader
        {
            get
            {
                return _pivotLayout.ShowColumnHeader;
            }
            set
            {
                _pivotLayout.ShowColumnHeader = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowColumntotals
        /// </summary>
        public bool ShowColumntotals
        {
            get
            {
                return _pivotLayout.ShowColumnTotals;
            }
            set
            {
                _pivotLayout.ShowColumnTotals = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowColumnGrandTotalHeader
        /// </summary>
        public bool ShowColumnGrandTotalHeader
        {
            get
            {
                return _pivotLayout.ShowColumnGrandTotalHeader;
            }
            set
            {
                _pivotLayout.ShowColumnGrandTotalHeader = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowColumnGrandTotals
        /// </summary>
        public bool ShowColumnGrandTotals
        {
            get
            {
                return _pivotLayout.ShowColumnGrandTotals;
            }
            set
            {
                _pivotLayout.ShowColumnGrandTotals = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowColumnTotalsForSingleValues
        /// </summary>
        public bool ShowColumnTotalsForSingleValue
        {
            get
            {
                return _pivotLayout.ShowColumnTotalsForSingleValue;
            }
            set
            {
                _pivotLayout.ShowColumnTotalsForSingleValue = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowColumnGrandTotalsForSingleValues
        /// </summary>
        public bool ShowColumnGrandTotalsForSingleValue
        {
            get
            {
                return _pivotLayout.ShowColumnGrandTotalsForSingleValue;
            }
            set
            {
                _pivotLayout.ShowColumnGrandTotalsForSingleValue = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowRowHeader
        /// </summary>
        public bool ShowRowHeader
        {
            get
            {
                return _pivotLayout.ShowRowHeader;
            }
            set
            {
                _pivotLayout.ShowRowHeader = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowRowTotals
        /// </summary>
        public bool ShowRowTotals
        {
            get
            {
                return _pivotLayout.ShowRowTotals;
            }
            set
            {
                _pivotLayout.ShowRowTotals = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowRowGrandTotalHeader
        /// </summary>
        public bool ShowRowGrandTotalHeader
        {
            get
            {
                return _pivotLayout.ShowRowGrandTotalHeader;
            }
            set
            {
                _pivotLayout.ShowRowGrandTotalHeader = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowRowGrandTotals
        /// </summary>
        public bool ShowRowGrandTotal
        {
            get
            {
                return _pivotLayout.ShowRowGrandTotal;
            }
            set
            {
                _pivotLayout.ShowRowGrandTotal = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowRowTotalsForSingleValues
        /// </summary>
        public bool ShowRowTotalsForSingleValue
        {
            get
            {
                return _pivotLayout.ShowRowTotalsForSingleValue;
            }
            set
            {
                _pivotLayout.ShowRowTotalsForSingleValue = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowDataHeaders
        /// </summary>
        public bool ShowDataHeaders
        {
            get
            {
                return _pivotLayout.ShowDataHeaders;
            }
            set
            {
                _pivotLayout.ShowDataHeaders = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowFilterHeaders
        /// </summary>
        public bool ShowFilterHeaders
        {
            get
            {
                return _pivotLayout.ShowFilterHeaders;
            }
            set
            {
                _pivotLayout.ShowFilterHeaders = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowFilterSeparatorBar
        /// </summary>
        public bool ShowFilterSeparatorBar
        {
            get
            {
                return _pivotLayout.ShowFilterSeparatorBar;
            }
            set
            {
                _pivotLayout.ShowFilterSeparatorBar = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowGraph
        /// </summary>
        public bool ShowGraph
        {
            get
            {
                return _pivotLayout.ShowGraph;
            }
            set
            {
                _pivotLayout.ShowGraph = value;
                // ShowGraphEnabled is derived from ShowGraph, so a change notification is raised
                // for the derived name as well as the stored value.
                OnPropertyChanged("ShowGraphEnabled");
            }
        }

        /// <summary>
        /// PivotLayout.SelectionOnly
        /// </summary>
        public bool SelectionOnly
        {
            get
            {
                return _pivotLayout.SelectionOnly;
            }
            set
            {
                _pivotLayout.SelectionOnly = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowGrandTotalRow
        /// </summary>
        public bool ShowGrandTotalRow
        {
            get
            {
                return _pivotLayout.ShowGrandTotalRow;
            }
            set
            {
                _pivotLayout.ShowGrandTotalRow = value;
            }
        }

        /// <summary>
        /// PivotLayout.ShowColumnGrandTotal
        /// </summary>
        public bool ShowColumnGrandTotal
        {
            get
            {
                return _pivotLayout.ShowColumnGrandTotal;
            }
            set
            {
                _pivotLayout.ShowColumnGrandTotal = value;
            }
        }

        /// <summary>
        /// PivotLayout.GenerateSeriesFromColumns
        /// </summary>
        public bool GenerateSeriesFromColumns
        {
            get
            {
                return _pivotLayout.GenerateSeriesFromColumns;
            }
            set
            {
                _pivotLayout.GenerateSeriesFromColumns = value;
            }
        }

        /// <summary>
        /// PivotLayout.UpdateDelay
        /// </summary>
        public int UpdateDelay
        {
            get
            {
                return _pivotLayout.UpdateDelay;
            }
            set
            {
                _pivotLayout.UpdateDelay = value;
            }
        }

        /// <summary>
        /// PivotLayout.Chart
        /// </summary>
        public ChartControl Chart
        {
            get
            {
                return _pivotLayout.Chart;
            }
        }

        /// <summary>
        /// PivotLayout.Chart.SeriesTemplate.View
        /// </summary>
        public BindingSource ChartType
        {
            get
            {
                // The list holds the ViewType names. Changing its current item changes the chart's
                // series view through its CurrentChanged handler.
                return _chartTypeBindingSource;
            }
            private set
            {
                _chartTypeBindingSource = value;
            }
        }

        /// <summary>
        /// PivotLayout.ChartDisplayType
        /// </summary>
        public string ChartDisplayType
        {
            get
            {
                return _pivotLayout.ChartDisplayType;
            }
            set
            {
                _pivotLayout.ChartDisplayType = value;
            }
        }

        #endregion  // Properties

        #region Methods

        /// <summary>
        /// Sets the current PivotGridField
        /// </summary>
        public void SetCurrentPivotGridField(string fieldName)
        {
            // When the grid has no field with that name the result is null, and the selection is
            // cleared.
            PivotGridField result = _pivotLayout.PivotGrid.Fields[fieldName];
            if (result != null) SelectedPivotGridField = result;
            else
                SelectedPivotGridField = null;
        }

        /// <summary>
        /// Saves the changes made to this Pivot Layout Configuration
        /// </summary>
        public void Save()
        {
            // Subscribers receive the layout id in the event arguments. Saving here consists of
            // raising the event and then showing the success message.
            OnPivotLayoutUpdated(this, new GlobalEventArgs(_pivotLayout.LayoutId));
            WindowsHelper.ShowSaveSuccessful();
        }

        /// <summary>
        /// Opens the sources field selection form
        /// </summary>
        public void AddSourceField()
        {
            // Create with null criteria asks the selection view for new fields rather than an
            // existing one.
            UserAction action = new UserAction(UserActions.Create, null);
            // The ParameterOverride name "action" must match the constructor parameter name of the
            // resolved view part. If that parameter is renamed, the UserAction is no longer
            // injected.
            ViewPart vp = Unity.Instance.Resolve<PivotLayoutSourceFieldSelection>(new ParameterOverride("action", action));
            Form sourceFieldSelection = WindowsHelper.LoadViewPartInForm(vp, "Select Source Fields");
            // The dialog is modal, so this method returns only after the selection form is closed.
            sourceFieldSelection.ShowDialog();
        }

        /// <summary>
        /// Opens the expression generator interface
        /// </summary>
        public void AddCalculatedField()
        {
            // Intentionally leave this blank; A calculated field is identified by 
            // an expression that has to be generated new, and which cannot be selected
            // from a pre-populated list box. So we intentionally pass a blank criteria 
            // object in the UserAction.
            UserAction action = new UserAction(UserActions.Create, null);
            // Same injection rule as AddSourceField: the override name must match the view part's
            // constructor parameter "action".
            ViewPart vp = Unity.Instance.Resolve<PivotLayoutCalculatedFieldDetails>(new ParameterOverride("action", action));
            Form formulaFieldViewer = WindowsHelper.LoadViewPartInForm(vp, "Calculated Fields");
            formulaFieldViewer.ShowDialog();
        }

        /// <summary>
        /// Opens the expression generator interface
        /// </summary>
        public void UpdateExpression()
        {
            // With nothing selected there is no expression to edit, so the call does nothing.
            if (_selectedPivotGridField == null) return;

            // The name is trimmed so that surrounding whitespace does not end up in the criteria
            // that identify the field for the details view.
            FilterCriteria criteria = new FilterCriteria(_selectedPivotGridField.FieldName.Trim());

            // Update together with criteria tells the details view to edit an existing field,
            // unlike AddCalculatedField, which passes Create with no criteria.
            UserAction action = new UserAction(UserActions.Update, criteria);
            ViewPart vp = Unity.Instance.Resolve<PivotLayoutCalculatedFieldDetails>(new ParameterOverride("action", action));
            Form formulaFieldViewer = WindowsHelper.LoadViewPartInForm(vp, "Calculated Fields");
            // ShowDialog blocks until the form closes. The property change below therefore fires
            // after the edit is finished.
            formulaFieldViewer.ShowDialog();

            // This is a hook to refresh this property so that the 
            // EditFormula Text and Image can be updated
            OnPropertyChanged("CalculatedPivotGridField");
        }

        /// <summary>
        /// Removes a PivotGridField that was either added from the source list, 
        /// or was pre-configured to the PivotGrid by the development team.
        /// </summary>
        public void RemoveField()
        {
            // With nothing selected there is no field to remove, so the call does nothing.
            if (_selectedPivotGridField == null) return;

            // Removal is done through the layout by field name. The DataSource is then reassigned
            // so the list reflects the removal, and that also raises CurrentChanged, which updates
            // the selected field.
            _pivotLayout.RemoveField(_selectedPivotGridField.FieldName);
            // refresh the selection list
            PivotGridFieldsBindingSource.DataSource = _pivotLayout.PivotGrid.Fields;
        }

        /// <summary>
        /// Resets the pivotgridfield name back to its original name if not allowed to change
        /// </summary>
        public void ResetFieldNamePropertyChange(string oldName)
        {
            // The old name is restored before the exception is thrown, so the field already holds
            // its original name when the caller handles the error. Because this method always
            // throws, code placed after a call to it never runs.
            SelectedPivotGridField.FieldName = oldName;
            throw new BLLException(string.Format("The field name '{0}' can not be changed", oldName));
        }

        /// <summary>
        /// Gets or sets whether the page orientation is portrait
        /// </summary>
        public bool PortraitChecked
        {
            get
            {
                // Orientation is stored as a one-letter code, "P" for portrait and "L" for
                // landscape. Any other stored value makes both PortraitChecked and
                // LandscapeChecked false.
                return (_pivotLayout.PageOrientation == "P");
            }
            set
            {
                // Setting this to false leaves the orientation unchanged. With a radio pair, the
                // control being checked sets the new value. For example, checking Landscape stores
                // "L", and the matching Portrait=false write keeps "L".
                _pivotLayout.PageOrientation = (value ? "P" : _pivotLayout.PageOrientation);
            }
        }

        /// <summary>
        /// Gets or sets whether the page orientation is landscape
        /// </summary>
        public bool LandscapeChecked
        {
            get
            {
                return (_pivotLayout.PageOrientation == "L");
            }
            set
            {
                // Same rule as PortraitChecked: only a true value writes "L", and a false value
                // keeps whatever orientation is stored.
                _pivotLayout.PageOrientation = (value ? "L" : _pivotLayout.PageOrientation);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [edit formula enabled].
        /// </summary>
        /// <value><c>true</c> if [edit formula enabled]; otherwise, <c>false</c>.</value>
        public bool EditFormulaEnabled
        {
            get
            {
                if (_selectedPivotGridField != null && !string.IsNullOrEmpty(_selectedPivotGridField.FieldName))
                {
                    // The field is looked up again in the grid by its name instead of using the
                    // selected object. A non-empty UnboundExpression marks a calculated field, and
                    // only calculated fields can have their formula edited.
                    return (string.IsNullOrEmpty(_pivotLayout.PivotGrid.Fields[_selectedPivotGridField.FieldName].UnboundExpression)) ? false : true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show graph enabled].
        /// </summary>
        /// <value><c>true</c> if [show graph enabled]; otherwise, <c>false</c>.</value>
        public bool ShowGraphEnabled
        {
            // This reflects the stored ShowGraph flag, and it is refreshed by the notification in
            // the ShowGraph setter.
            get { return _pivotLayout.ShowGraph ? true : false; }
        }

        #endregion // Methods

        #region Binding

        /// <summary>
        /// Implement base class method to setup this presenter datasources and events
        /// </summary>
        protected override void BindToDomainModels()
        {
            // Without a layout there is no field collection or chart to bind to.
            if (_pivotLayout == null) return; // nothing to bind

            _pivotLayout.PropertyChanged += _pivotLayout_PropertyChanged;

            PivotGridFieldsBindingSource.DataSource = _pivotLayout.PivotGrid.Fields;
            // The field list is sorted by name for display. The grid's own field order is
            // unchanged.
            PivotGridFieldsBindingSource.Sort = "FieldName";

            // Keep the chart graph type selection in synch with changing UI 
            // state from anywhere in the app
            int idx = _chartTypeBindingSource.IndexOf(GetChartSeriesTemplateViewName(_pivotLayout.Chart.SeriesTemplate.View));
            // The chart's current view is mapped back to an enum name and then looked up in the
            // list. IndexOf returns -1 for an empty or unknown name, and in that case the first
            // entry is selected.
            if (idx >= 0)
                _chartTypeBindingSource.Position = idx;
            else
                _chartTypeBindingSource.MoveFirst();
        }

        /// <summary>
        /// Implement base class method to tear down this presenter datasources and events
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            // Returning early here makes a second unbind call harmless, because the layout has
            // already been released.
            if (_pivotLayout == null) return;

            _pivotLayout.PropertyChanged -= _pivotLayout_PropertyChanged;
            // This presenter owns the resolved layout. It disposes the layout and clears the
            // reference, so no member may use it after disposal.
            _pivotLayout.Dispose();
            _pivotLayout = null;
        }

        /// <summary>
        /// Reflect any changes to the IPivotLayout through to GUI (this presenter) 
        /// via OnPropertyChanged.
        /// </summary>
        private void _pivotLayout_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each domain property change is forwarded under the same name, so presenter property
            // names must match the model's names for the change to reach the view.
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Refresh UIForm's PivotGrid; called when Selected PivotGridField has changed
        /// </summary>
        private void _pivotGridFieldsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // When the list is empty, Current is null and the cast gives null. Every member that
            // reads the selected field checks for that.
            SelectedPivotGridField = (PivotGridField)_pivotGridFieldsBindingSource.Current;
        }

        #endregion // Binding

        #region ChartConfiguration

        /// <summary>
        /// Gets a series template, keyed by the chart series view type taken from the 
        /// DevExpress ChartTypeViewType enum
        /// </summary>
        /// <param name="viewType"></param>
        /// <returns></returns>
        public SeriesViewBase GetChartSeriesTemplateViewType(string viewType)
        {
            // Keys are the names listed by Enum.GetNames(typeof(ViewType)), so they must match
            // those names exactly, including case. "RangeBar" and "SideBySideRangeBar" both
            // produce a SideBySideRangeBarSeriesView, "Gantt" and "SideBySideGantt" a
            // SideBySideGanttSeriesView. Any other string returns null.
            switch (viewType)
            {
                case "Area":
                    return new AreaSeriesView();
                case "Area3D":
                    return new Area3DSeriesView();
                case "Bar":
                    return new SideBySideBarSeriesView();
                case "Bar3D":
                    return new SideBySideBar3DSeriesView();
                case "Bubble":
                    return new BubbleSeriesView();
                case "CandleStick":
                    return new CandleStickSeriesView();
                case "Doughnut":
                    return new DoughnutSeriesView();
                case "Doughnut3D":
                    return new Doughnut3DSeriesView();
                case "FullStackedArea":
                    return new FullStackedAreaSeriesView();
                case "FullStackedArea3D":
                    return new FullStackedArea3DSeriesView();
                case "FullStackedBar":
                    return new FullStackedBarSeriesView();
                case "FullStackedBar3D":
                    return new FullStackedBar3DSeriesView();
                case "FullStackedSplineArea":
                    return new FullStackedSplineAreaSeriesView();
                case "FullStackedSplineArea3D":
                    return new FullStackedSplineArea3DSeriesView();
                case "Funnel":
                    return new FunnelSeriesView();
                case "Funnel3D":
                    return new Funnel3DSeriesView();
                case "Line":
                    return new LineSeriesView();
                case "Line3D":
                    return new Line3DSeriesView();
                case "ManhattanBar":
                    return new ManhattanBarSeriesView();
                case "Pie":
                    return new PieSeriesView();
                case "Pie3D":
                    return new Pie3DSeriesView();
                case "Point":
                    return new PointSeriesView();
                case "PolarArea":
                    return new PolarAreaSeriesView();
                case "PolarLine":
                    return new PolarLineSeriesView();
                case "PolarPoint":
                    return new PolarPointSeriesView();
                case "RadarArea":
                    return new RadarAreaSeriesView();
                case "RadarLine":
                    return new RadarLineSeriesView();
                case "RadarPoint":
                    return new RadarPointSeriesView();
                case "RangeBar":
                    return new SideBySideRangeBarSeriesView();
                case "ScatterLine":
                    return new ScatterLineSeriesView();
                case "SideBySideFullStackedBar":
                    return new SideBySideFullStackedBarSeriesView();
                case "SideBySideFullStackedBar3D":
                    return new SideBySideFullStackedBar3DSeriesView();
                case "Gantt":
                case "SideBySideGantt":
                    return new SideBySideGanttSeriesView();
                case "SideBySideRangeBar":
                    return new SideBySideRangeBarSeriesView();
                case "SideBySideStackedBar":
                    return new SideBySideStackedBarSeriesView();
                case "SideBySideStackedBar3D":
                    return new SideBySideStackedBar3DSeriesView();
                case "Spline":
                    return new SplineSeriesView();
                case "Spline3D":
                    return new Spline3DSeriesView();
                case "SplineArea":
                    return new SplineAreaSeriesView();
                case "SplineArea3D":
                    return new SplineArea3DSeriesView();
                case "StackedArea":
                    return new StackedAreaSeriesView();
                case "StackedArea3D":
                    return new StackedArea3DSeriesView();
                case "StackedBar":
                    return new StackedBarSeriesView();
                case "StackedBar3D":
                    return new StackedBar3DSeriesView();
                case "StackedSplineArea":
                    return new StackedSplineAreaSeriesView();
                case "StackedSplineArea3D":
                    return new StackedSplineArea3DSeriesView();
                case "StepLine":
                    return new StepLineSeriesView();
                case "StepLine3D":
                    return new StepLine3DSeriesView();
                case "Stock":
                    return new StockSeriesView();
                case "SwiftPlot":
                    return new SwiftPlotSeriesView();
                default:
                    return null;
            }
        }

        private string GetChartSeriesTemplateViewName(SeriesViewBase viewType)
        {
            // The branch whose listed type is exactly the view's own runtime type decides the
            // name. A view matching no branch, and a GanttSeriesView, yield an empty
            // string; that string is not in the chart type list, so BindToDomainModels falls back
            // to the first entry.
            if (viewType.GetType() == typeof(AreaSeriesView)) return "Area";
            else if (viewType.GetType() == typeof(Area3DSeriesView)) return "Area3D";
            else if (viewType.GetType() == typeof(SideBySideBarSeriesView)) return "Bar";
            else if (viewType.GetType() == typeof(SideBySideBar3DSeriesView)) return "Bar3D";
            else if (viewType.GetType() == typeof(BubbleSeriesView)) return "Bubble";
            else if (viewType.GetType() == typeof(CandleStickSeriesView)) return "CandleStick";
            else if (viewType.GetType() == typeof(DoughnutSeriesView)) return "Doughnut";
            else if (viewType.GetType() == typeof(Doughnut3DSeriesView)) return "Doughnut3D";
            else if (viewType.GetType() == typeof(FullStackedAreaSeriesView)) return "FullStackedArea";
            else if (viewType.GetType() == typeof(FullStackedArea3DSeriesView)) return "FullStackedArea3D";
            else if (viewType.GetType() == typeof(FullStackedBarSeriesView)) return "FullStackedBar";
            else if (viewType.GetType() == typeof(FullStackedBar3DSeriesView)) return "FullStackedBar3D";
            else if (viewType.GetType() == typeof(FullStackedSplineAreaSeriesView)) return "FullStackedSplineArea";
            else if (viewType.GetType() == typeof(FullStackedSplineArea3DSeriesView)) return "FullStackedSplineArea3D";
            else if (viewType.GetType() == typeof(FunnelSeriesView)) return "Funnel";
            else if (viewType.GetType() == typeof(Funnel3DSeriesView)) return "Funnel3D";
            else if (viewType.GetType() == typeof(GanttSeriesView)) return "";
            else if (viewType.GetType() == typeof(LineSeriesView)) return "Line";
            else if (viewType.GetType() == typeof(Line3DSeriesView)) return "Line3D";
            else if (viewType.GetType() == typeof(ManhattanBarSeriesView)) return "ManhattanBar";
            else if (viewType.GetType() == typeof(PieSeriesView)) return "Pie";
            else if (viewType.GetType() == typeof(Pie3DSeriesView)) return "Pie3D";
            else if (viewType.GetType() == typeof(PointSeriesView)) return "Point";
            else if (viewType.GetType() == typeof(PolarAreaSeriesView)) return "PolarArea";
            else if (viewType.GetType() == typeof(PolarLineSeriesView)) return "PolarLine";
            else if (viewType.GetType() == typeof(PolarPointSeriesView)) return "PolarPoint";
            else if (viewType.GetType() == typeof(RadarAreaSeriesView)) return "RadarArea";
            else if (viewType.GetType() == typeof(RadarLineSeriesView)) return "RadarLine";
            else if (viewType.GetType() == typeof(RadarPointSeriesView)) return "RadarPoint";
            else if (viewType.GetType() == typeof(RangeBarSeriesView)) return "RangeBar";
            else if (viewType.GetType() == typeof(ScatterLineSeriesView)) return "ScatterLine";
            else if (viewType.GetType() == typeof(SideBySideFullStackedBarSeriesView)) return "SideBySideFullStackedBar";
            else if (viewType.GetType() == typeof(SideBySideFullStackedBar3DSeriesView)) return "SideBySideFullStackedBar3D";
            else if (viewType.GetType() == typeof(SideBySideGanttSeriesView)) return "SideBySideGantt";
            else if (viewType.GetType() == typeof(SideBySideRangeBarSeriesView)) return "SideBySideRangeBar";
            else if (viewType.GetType() == typeof(SideBySideStackedBarSeriesView)) return "SideBySideStackedBar";
            else if (viewType.GetType() == typeof(SideBySideStackedBar3DSeriesView)) return "SideBySideStackedBar3D";
            else if (viewType.GetType() == typeof(SplineSeriesView)) return "Spline";
            else if (viewType.GetType() == typeof(Spline3DSeriesView)) return "Spline3D";
            else if (viewType.GetType() == typeof(SplineAreaSeriesView)) return "SplineArea";
            else if (viewType.GetType() == typeof(SplineArea3DSeriesView)) return "SplineArea3D";
            else if (viewType.GetType() == typeof(StackedAreaSeriesView)) return "StackedArea";
            else if (viewType.GetType() == typeof(StackedArea3DSeriesView)) return "StackedArea3D";
            else if (viewType.GetType() == typeof(StackedBarSeriesView)) return "StackedBar";
            else if (viewType.GetType() == typeof(StackedBar3DSeriesView)) return "StackedBar3D";
            else if (viewType.GetType() == typeof(StackedSplineAreaSeriesView)) return "StackedSplineArea";
            else if (viewType.GetType() == typeof(StackedSplineArea3DSeriesView)) return "StackedSplineArea3D";
            else if (viewType.GetType() == typeof(StepLineSeriesView)) return "StepLine";
            else if (viewType.GetType() == typeof(StepLine3DSeriesView)) return "StepLine3D";
            else if (viewType.GetType() == typeof(StockSeriesView)) return "Stock";
            else if (viewType.GetType() == typeof(SwiftPlotSeriesView)) return "SwiftPlot";
            else return "";
        }

        private void _chartTypeBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The chosen name is turned into a new series view and assigned to the chart's series
            // template; every ViewType name has a case in GetChartSeriesTemplateViewType.
            _pivotLayout.Chart.SeriesTemplate.View = GetChartSeriesTemplateViewType(_chartTypeBindingSource.Current.ToString());
        }

        #endregion
    }
}
