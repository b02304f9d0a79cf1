/*
 * Presentation model for a pivot report configuration screen: it wraps one layout model resolved
 * from the Unity container and exposes its settings, pivot grid, chart and field list for data
 * binding. Most properties pass straight through to the layout, while two BindingSources drive
 * selection: the field list sets SelectedPivotGridField, and the chart type list, filled with
 * ViewType names, swaps the chart's series template view through GetChartSeriesTemplateViewType.
 * Source field and calculated field editors open as views in two modal regions hosted by forms
 * built in the constructor. Save announces the layout id through the PivotLayoutUpdated event,
 * which is registered with the application event broker. OnDispose unhooks handlers, disposes the
 * layout and unregisters both regions.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;



using DevExpress.XtraPivotGrid;
using DevExpress.XtraCharts;


namespace Common.PivotLayoutManager.UI.WinForm.Presentation
{
    /// <summary>
    /// Holds no copy of the layout settings; every setting property reads or writes _pivotLayout,
    /// so this object only works between construction and OnDispose, after which _pivotLayout is
    /// null.
    /// </summary>
    public class PivotLayoutConfigPresentation : VeldeBex.Core.PresentationModelBase
    {
        /// <summary>
        /// Published to the application event broker under the topic "PivotLayoutUpdated" in the
        /// constructor, so subscribers elsewhere can react to a saved layout by its id.
        /// </summary>
        public event EventHandler<VeldeBex.EventBroker.GlobalEventArgs> PivotLayoutUpdated;
        /// <summary>
        /// The layout model shared with the rest of the screen; set once in the constructor and
        /// cleared, after being disposed, in UnbindFromDomainModels.
        /// </summary>
        private Common.Types.Analytics.IPivotLayout _pivotLayout = null;

        /// <summary>
        /// Host window for the "PivotCalculatedFields" region; the editor view is placed into it by
        /// AddCalculatedField and UpdateExpression.
        /// </summary>
        private Form _formulaFieldViewer;
        /// <summary>
        /// Host window for the "PivotSourceFields" region, filled by AddSourceField.
        /// </summary>
        private Form _sourceFieldSelection;

        /// <summary>
        /// Raises PivotLayoutUpdated only when at least one handler is attached; with no subscriber
        /// the call does nothing.
        /// </summary>
        private void OnPivotLayoutUpdated(System.Object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            if (PivotLayoutUpdated != null)
                PivotLayoutUpdated(sender, e);
        }

        public PivotLayoutConfigPresentation()
            : base()
        {

            // Takes the layout model registered in the container under this name; all pass-through
            // properties below read and write this instance.
            _pivotLayout = VeldeBex.Unity.Instance.Resolve<Common.Types.Analytics.IPivotLayout>("CurrentPivotLayoutModelInstance");
            DisplayName = "Analytic Report Configuration";

            // The last argument names this class's event, so the broker forwards each
            // PivotLayoutUpdated raise to subscribers of the same topic.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("PivotLayoutUpdated", this, "PivotLayoutUpdated");

            _chartTypeBindingSource = new BindingSource();
            // The chart type list holds the ViewType enum names as strings.
            // GetChartSeriesTemplateViewType maps each name a user can pick to a new chart view.
            string[] charttype = Enum.GetNames(typeof(ViewType));
            // Each ViewType name becomes one string item, so the list's Current is a name that
            // GetChartSeriesTemplateViewType can look up.
            foreach (String s in charttype)
            {
                _chartTypeBindingSource.Add(s);
            }

            _pivotGridFieldsBindingSource = new BindingSource();
            // Both CurrentChanged handlers are attached before BindToDomainModels runs, so setting
            // the field list's DataSource and the chart list's Position there can already update
            // SelectedPivotGridField and the chart view.
            this._pivotGridFieldsBindingSource.CurrentChanged += new EventHandler(_pivotGridFieldsBindingSource_CurrentChanged);
            this._chartTypeBindingSource.CurrentChanged += new EventHandler(_chartTypeBindingSource_CurrentChanged);

            // Starts as a new, unattached field rather than null, so the null checks in
            // UpdateExpression and RemoveField do not stop a call made before the field list's
            // CurrentChanged replaces it.
            _selectedPivotGridField = new PivotGridField();
            this.BindToDomainModels();

            _formulaFieldViewer = new System.Windows.Forms.Form();
            _formulaFieldViewer.StartPosition = FormStartPosition.CenterScreen;
            // The region name is the key later used with GetRegion; the host form only becomes a
            // region after this registration, so AddBehavior on the next line must follow it.
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.RegisterRegion("PivotCalculatedFields", _formulaFieldViewer);
            // The window-modal behaviour is attached to the region, so every view shown in it
            // later gets this behaviour without per-call setup.
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotCalculatedFields").AddBehavior(VeldeBex.Windows.Forms.Composite.RegionBehaviorFactory.CreateWindowModalBehavior(true));

            _sourceFieldSelection = new System.Windows.Forms.Form();
            _sourceFieldSelection.StartPosition = FormStartPosition.CenterScreen;
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.RegisterRegion("PivotSourceFields", _sourceFieldSelection);
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotSourceFields").AddBehavior(VeldeBex.Windows.Forms.Composite.RegionBehaviorFactory.CreateWindowModalBehavior(true));
        }

        protected override void OnDispose()
        {
            // Detaches the field list handler before the layout is disposed, so later list changes
            // cannot reach a disposed model through SelectedPivotGridField.
            _pivotGridFieldsBindingSource.CurrentChanged -= new EventHandler(_pivotGridFieldsBindingSource_CurrentChanged);
            // Disposes the layout and sets _pivotLayout to null; every property and command that
            // reads _pivotLayout must not run after this line.
            UnbindFromDomainModels();

            // A view is present only if the user opened an editor, so RemoveView is guarded by
            // ContainsView; the region must be removed from afterwards by name before it is
            // unregistered.
            if (VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotCalculatedFields").ContainsView("PivotCalculatedFieldsView"))
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotCalculatedFields").RemoveView("PivotCalculatedFieldsView");
            // Unregistering frees the region name in the RegionManager singleton, which the
            // constructor registers again for the next instance.
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.UnregisterRegion("PivotCalculatedFields");

            if (VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotSourceFields").ContainsView("PivotSourceFieldsView"))
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotSourceFields").RemoveView("PivotSourceFieldsView");
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.UnregisterRegion("PivotSourceFields");

            base.OnDispose();
        }

        public PivotGridControl PivotGrid
        {
            get
            {
                // Hands out the layout's own grid control, so changes the view makes to it are
                // changes to the shared layout.
                return _pivotLayout.PivotGrid;
            }
        }

        /// <summary>
        /// Data source is the grid's field collection, sorted by FieldName; its Current drives
        /// SelectedPivotGridField.
        /// </summary>
        private BindingSource _pivotGridFieldsBindingSource;
        public BindingSource PivotGridFieldsBindingSource
        {
            get
            {
                return _pivotGridFieldsBindingSource;
            }
        }

        private PivotGridField _selectedPivotGridField;
        /// <summary>
        /// Changes only through the field list, SetCurrentPivotGridField or construction, and every
        /// assignment raises PropertyChanged, even when the same field is set again.
        /// </summary>
        public PivotGridField SelectedPivotGridField
        {
            get
            {
                return _selectedPivotGridField;
            }
            private set
            {
                _selectedPivotGridField = value;
                OnPropertyChanged("SelectedPivotGridField");
            }
        }

        /// <summary>
        /// Validation for this property is routed to the LayoutName rules declared on
        /// PivotLayoutModel through the Enterprise Library validation integration, so the UI
        /// reports the model's errors here.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Integration.VABPropertyValidationRouter(typeof(Common.PivotLayoutManager.Business.PivotLayoutModel), "LayoutName")]
        public String LayoutName
        {
            get
            {
                return _pivotLayout.LayoutName;
            }
            set
            {
                _pivotLayout.LayoutName = value;
            }
        }

        /// <summary>
        /// This and the following setting properties are plain pass-throughs: they raise no
        /// PropertyChanged of their own, and the UI learns of changes when the model's
        /// PropertyChanged is relayed by _pivotLayout_PropertyChanged under the model's property
        /// name.
        /// </summary>
        public String PageSize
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

        public Boolean ShowColumnHeader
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

        public Boolean ShowColumntotals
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

        public Boolean ShowColumnGrandTotalHeader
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

        public Boolean ShowColumnGrandTotals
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

        public Boolean ShowColumnTotalsForSingleValue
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

        public Boolean ShowColumnGrandTotalsForSingleValue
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

        public Boolean ShowRowHeader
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

        public Boolean ShowRowTotals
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

        public Boolean ShowRowGrandTotalHeader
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

        public Boolean ShowRowGrandTotal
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

        public Boolean ShowRowTotalsForSingleValue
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

        public Boolean ShowDataHeaders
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

        public Boolean ShowFilterHeaders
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

        public Boolean ShowFilterSeparatorBar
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

        public Boolean ShowGraph
        {
            get
            {
                return _pivotLayout.ShowGraph;
            }
            set
            {
                _pivotLayout.ShowGraph = value;
                // ShowGraphEnabled is derived from ShowGraph and has no setter, so this extra
                // notification is what makes bindings on it read the new value.
                OnPropertyChanged("ShowGraphEnabled");
            }

        }
        public Boolean SelectionOnly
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

        public Boolean ShowGrandTotalRow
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

        public Boolean ShowColumnGrandTotal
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

        public Boolean GenerateSeriesFromColumns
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

        public Int32 UpdateDelay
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
        /// Returns the layout's chart control; its SeriesTemplate.View is what the chart type list
        /// replaces.
        /// </summary>
        public ChartControl Chart
        {
            get
            {
                return _pivotLayout.Chart;
            }
        }

        BindingSource _chartTypeBindingSource;
        /// <summary>
        /// The list of ViewType names; its Current selects the chart series view, and
        /// BindToDomainModels positions it on the current view's name.
        /// </summary>
        public BindingSource ChartType
        {
            get
            {
                return _chartTypeBindingSource;
            }
            private set
            {
                _chartTypeBindingSource = value;
            }
        }

        /// <summary>
        /// Stored on the layout as a string and not tied by this class to the ChartType list or to
        /// the chart's series view.
        /// </summary>
        public String ChartDisplayType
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




        /// <summary>
        /// Looks up the field by name through the grid's Fields indexer; a name with no match
        /// leaves the selection null, which makes EditFormulaEnabled false and UpdateExpression and
        /// RemoveField return early.
        /// </summary>
        public void SetCurrentPivotGridField(string fieldName)
        {
            var currentField = _pivotLayout.PivotGrid.Fields[fieldName];
            if (currentField != null)
                SelectedPivotGridField = currentField;
            else
                SelectedPivotGridField = null;
        }

        // Action commands for the RibbonUI
        public void Save()
        {
            // The event carries only the layout id; whatever handles it does so before the success
            // message is shown, and the message appears with no check of any handler's outcome.
            OnPivotLayoutUpdated(this, new VeldeBex.EventBroker.GlobalEventArgs(_pivotLayout.LayoutId));
            VeldeBex.Windows.Forms.WindowsHelper.ShowSaveSuccessful();
        }

        public void AddSourceField()
        {
            // A Create action with no criteria tells the resolved view to start empty rather than
            // load an existing field.
            VeldeBex.Core.UserAction action = new VeldeBex.Core.UserAction(VeldeBex.UserActions.Create, null);
            // The action is injected as the constructor parameter named "action", so that name
            // must match the view's constructor parameter.
            VeldeBex.Windows.Forms.Composite.ViewPart currentView = VeldeBex.Unity.Instance.Resolve<PivotLayoutSourceFieldSelection>(new Microsoft.Practices.Unity.ParameterOverride("action", action));
            // Added under the fixed name "PivotSourceFieldsView", the same name OnDispose checks
            // for and removes.
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotSourceFields").AddView(currentView, "PivotSourceFieldsView");
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotSourceFields").ShowView("PivotSourceFieldsView");
        }

        public void AddCalculatedField()
        {
            // Same Create pattern as AddSourceField, but for the calculated field editor in the
            // "PivotCalculatedFields" region.
            VeldeBex.Core.UserAction action = new VeldeBex.Core.UserAction(VeldeBex.UserActions.Create, null);
            VeldeBex.Windows.Forms.Composite.ViewPart currentView = VeldeBex.Unity.Instance.Resolve<PivotLayoutCalculatedFieldDetails>(new Microsoft.Practices.Unity.ParameterOverride("action", action));
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotCalculatedFields").AddView(currentView, "PivotCalculatedFieldsView");
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotCalculatedFields").ShowView("PivotCalculatedFieldsView");
        }

        public void UpdateExpression()
        {
            // With no selected field there is nothing to edit, so no editor opens.
            if (_selectedPivotGridField == null)
                return;

            // The criteria carry the selected field's trimmed name, e.g. " Margin " becomes
            // "Margin", so the editor gets the name without its surrounding blanks.
            var criteria = new VeldeBex.Core.FilterCriteria(_selectedPivotGridField.FieldName.Trim());
            VeldeBex.Core.UserAction action = new VeldeBex.Core.UserAction(VeldeBex.UserActions.Update, criteria);
            VeldeBex.Windows.Forms.Composite.ViewPart currentView = VeldeBex.Unity.Instance.Resolve<PivotLayoutCalculatedFieldDetails>(new Microsoft.Practices.Unity.ParameterOverride("action", action));
            // If the region already holds an editor view, it is replaced by the view resolved
            // above, so the editor always opens for the selected field.
            if (VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotCalculatedFields").ContainsView("PivotCalculatedFieldsView"))
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotCalculatedFields").RemoveView("PivotCalculatedFieldsView");
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotCalculatedFields").AddView(currentView, "PivotCalculatedFieldsView");
            
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion("PivotCalculatedFields").ShowView("PivotCalculatedFieldsView");
            // Notifies listeners under the name "CalculatedPivotGridField", which is not a
            // property of this class, so only bindings or handlers listening for that exact name
            // react.
            OnPropertyChanged("CalculatedPivotGridField");
        }

        public void RemoveField()
        {
            if (_selectedPivotGridField == null)
                return;

            // Removal goes through the layout model by field name, not through the binding list.
            _pivotLayout.RemoveField(_selectedPivotGridField.FieldName);
            // Reassigning the field collection makes the list rebind after the removal; this can
            // move Current and, through the CurrentChanged handler, change SelectedPivotGridField.
            PivotGridFieldsBindingSource.DataSource = _pivotLayout.PivotGrid.Fields;
        }

        /// <summary>
        /// Puts the old name back on the selected field and then always throws a BLLException
        /// naming it, so every call ends in an exception the caller must handle; with no selected
        /// field the first line throws a NullReferenceException instead.
        /// </summary>
        public void ResetFieldNamePropertyChange(string oldName)
        {
            SelectedPivotGridField.FieldName = oldName;

            throw new VeldeBex.Core.BLLException("The field name '" + oldName + "' can not be changed");
        }

        #region Private and Protected Functions

        /// <summary>
        /// Orientation is stored as "P" or "L"; true only when it is exactly "P".
        /// </summary>
        public Boolean PortraitChecked
        {
            get
            {
                return _pivotLayout.PageOrientation == "P";
            }

            set
            {
                // Only true writes a value: true sets "P", false leaves the current orientation
                // unchanged, so unchecking one radio option never clears the stored orientation;
                // the other option's setter decides it.
                _pivotLayout.PageOrientation = value == true ? "P" : _pivotLayout.PageOrientation;
            }
        }

        /// <summary>
        /// Mirror of PortraitChecked for "L"; with any other stored value both properties read
        /// false.
        /// </summary>
        public Boolean LandscapeChecked
        {
            get
            {

                return _pivotLayout.PageOrientation == "L";
            }

            set
            {
                // Example: stored "P", setting true gives "L"; setting false keeps "P".
                _pivotLayout.PageOrientation = value == true ? "L" : _pivotLayout.PageOrientation;
            }
        }

       /// <summary>
       /// True only for a calculated field: the selected field needs a non-empty name, and the
       /// grid's field with that name must have a non-empty UnboundExpression. A bound field with
       /// an empty expression gives false.
       /// </summary>
       public Boolean EditFormulaEnabled
        {
            get
            {
                if (SelectedPivotGridField != null && !string.IsNullOrEmpty(SelectedPivotGridField.FieldName))
                {
                    // Reads the expression from the grid's field looked up by name, not from the
                    // selected object, so it reflects the field as stored in the grid.
                    if (!string.IsNullOrEmpty(_pivotLayout.PivotGrid.Fields[SelectedPivotGridField.FieldName].UnboundExpression))
                        return true;
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
        }

       /// <summary>
       /// Derived straight from the layout's ShowGraph; refreshed in bindings by the extra
       /// notification in the ShowGraph setter.
       /// </summary>
       public Boolean ShowGraphEnabled
       {
           get
           {
               if (_pivotLayout.ShowGraph)
                   return true;
               else
                   return false;
           }
       }


        protected override void BindToDomainModels()
        {
            // Without a layout model there is nothing to bind, so the field and chart lists stay
            // empty and unpositioned.
            if (_pivotLayout == null)
                return;

            // Relays model changes so pass-through properties with matching names refresh in the
            // UI.
            _pivotLayout.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_pivotLayout_PropertyChanged);

            _pivotGridFieldsBindingSource.DataSource = _pivotLayout.PivotGrid.Fields;
            // Sorting by the property name "FieldName" orders the field list alphabetically for
            // display.
            _pivotGridFieldsBindingSource.Sort = "FieldName";
            // Finds the list entry for the chart's current view type; a view with no name in
            // GetChartSeriesTemplateViewName gives "", which no entry matches, so pos is -1.
            int pos = _chartTypeBindingSource.IndexOf(GetChartSeriesTemplateViewName(_pivotLayout.Chart.SeriesTemplate.View));
            // When found, the list shows the chart's current type; otherwise it falls back to the
            // first name, and any resulting position change reaches
            // _chartTypeBindingSource_CurrentChanged, which can replace the chart's view.
            if (pos >= 0)
                _chartTypeBindingSource.Position = pos;
            else
                _chartTypeBindingSource.MoveFirst();
        }

        protected override void UnbindFromDomainModels()
        {
            if (_pivotLayout == null)
                return;

            // Must be removed before disposal, since the same delegate target is compared to find
            // the handler.
            _pivotLayout.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_pivotLayout_PropertyChanged);

            // This presentation disposes the layout it resolved, so nothing else should keep using
            // that instance after this object is disposed.
            _pivotLayout.Dispose();
            _pivotLayout = null;
        }

        void _pivotLayout_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Forwards the model's property name unchanged; only presentation properties spelled
            // the same are refreshed by it.
            OnPropertyChanged(e.PropertyName);
        }




        void _pivotGridFieldsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is cast to PivotGridField; this holds because DataSource is always set to
            // the grid's Fields collection.
            SelectedPivotGridField = (PivotGridField)_pivotGridFieldsBindingSource.Current;
        }


        /// <summary>
        /// Maps a ViewType name to a new series view. "Bar" and "RangeBar" map to side by side
        /// views, the same as "SideBySideRangeBar", and "Gantt" to the side by side Gantt view. Any
        /// name without a case returns null.
        /// </summary>
        public SeriesViewBase GetChartSeriesTemplateViewType(String viewType)
        {
            // Matching is exact and case-sensitive on the string; "pie" or a name with blanks
            // falls to the default and returns null.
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
                // Both names fall through to the same case, so either gives a new
                // SideBySideGanttSeriesView.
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
                    // A null return is assigned as-is to the chart's series template by
                    // _chartTypeBindingSource_CurrentChanged.
                    return null;
            }
        }

        /// <summary>
        /// Reverse of GetChartSeriesTemplateViewType. Each check is true only when the listed type
        /// is the view's own runtime type.
        /// </summary>
        private String GetChartSeriesTemplateViewName(SeriesViewBase viewType)
        {
            // Each test compares exact runtime types, so the order of the checks does not matter
            // and the first hit returns.
            if (viewType.GetType() == typeof(AreaSeriesView))          
                return "Area";
            
            if (viewType.GetType() == typeof(Area3DSeriesView))
                return "Area3D";
                
            // Round trip holds here: "Bar" maps forward to SideBySideBarSeriesView, which maps
            // back to "Bar".
            if (viewType.GetType() == typeof(SideBySideBarSeriesView))
                return "Bar";
                
            if (viewType.GetType() == typeof(SideBySideBar3DSeriesView))
                return "Bar3D";
            
            if (viewType.GetType() == typeof(BubbleSeriesView))
                return "Bubble";
               
            if (viewType.GetType() == typeof(CandleStickSeriesView))
                return "CandleStick";
              
            if (viewType.GetType() == typeof(DoughnutSeriesView))
                return "Doughnut";
           
            if (viewType.GetType() == typeof(Doughnut3DSeriesView))
                return "Doughnut3D";
            
            if (viewType.GetType() == typeof(FullStackedAreaSeriesView))
                return "FullStackedArea";
            
            if (viewType.GetType() == typeof(FullStackedArea3DSeriesView))
                return "FullStackedArea3D";
            
            if (viewType.GetType() == typeof(FullStackedBarSeriesView))
                return "FullStackedBar";
            
            if (viewType.GetType() == typeof(FullStackedBar3DSeriesView))
                return "FullStackedBar3D";
          
            if (viewType.GetType() == typeof(FullStackedSplineAreaSeriesView))
                return "FullStackedSplineArea";
         
            if (viewType.GetType() == typeof(FullStackedSplineArea3DSeriesView))
                return "FullStackedSplineArea3D";
   
            if (viewType.GetType() == typeof(FunnelSeriesView))
                return "Funnel";
            
            if (viewType.GetType() == typeof(Funnel3DSeriesView))
                return "Funnel3D";

            // A GanttSeriesView yields "", which BindToDomainModels cannot find in the chart type
            // list, so it moves to the first entry.
            if (viewType.GetType() == typeof(GanttSeriesView))
                return "";
           
            if (viewType.GetType() == typeof(LineSeriesView))
                return "Line";
             
            if (viewType.GetType() == typeof(Line3DSeriesView))
                return "Line3D";
         
            if (viewType.GetType() == typeof(ManhattanBarSeriesView))
                return "ManhattanBar";
           
            if (viewType.GetType() == typeof(PieSeriesView))
                return "Pie";
            
            if (viewType.GetType() == typeof(Pie3DSeriesView))
                return "Pie3D";
           
            if (viewType.GetType() == typeof(PointSeriesView))
                return "Point";
          
            if (viewType.GetType() == typeof(PolarAreaSeriesView))
                return "PolarArea";
            
            if (viewType.GetType() == typeof(PolarLineSeriesView))
                return "PolarLine";
            
            if (viewType.GetType() == typeof(PolarPointSeriesView))
                return "PolarPoint";
          
            if (viewType.GetType() == typeof(RadarAreaSeriesView))
                return "RadarArea";
            
            if (viewType.GetType() == typeof(RadarLineSeriesView))
                return "RadarLine";
            
            if (viewType.GetType() == typeof(RadarPointSeriesView))
                return "RadarPoint";
         
            // Trace: choosing "RangeBar" creates a SideBySideRangeBarSeriesView, and that view
            // maps back here as "SideBySideRangeBar", not "RangeBar", since this check needs the
            // plain RangeBarSeriesView type.
            if (viewType.GetType() == typeof(RangeBarSeriesView))
                return "RangeBar";
           
            if (viewType.GetType() == typeof(ScatterLineSeriesView))
                return "ScatterLine";
          
            if (viewType.GetType() == typeof(SideBySideFullStackedBarSeriesView))
                return "SideBySideFullStackedBar";
         
            if (viewType.GetType() == typeof(SideBySideFullStackedBar3DSeriesView))
                return "SideBySideFullStackedBar3D";
         
            if (viewType.GetType() == typeof(SideBySideGanttSeriesView))
                return "SideBySideGantt";
        
            if (viewType.GetType() == typeof(SideBySideRangeBarSeriesView))
                return "SideBySideRangeBar";
          
            if (viewType.GetType() == typeof(SideBySideStackedBarSeriesView))
                return "SideBySideStackedBar";
          
            if (viewType.GetType() == typeof(SideBySideStackedBar3DSeriesView))
                return "SideBySideStackedBar3D";
          
            if (viewType.GetType() == typeof(SplineSeriesView))
                return "Spline";
           
            if (viewType.GetType() == typeof(Spline3DSeriesView))
                return "Spline3D";
         
            if (viewType.GetType() == typeof(SplineAreaSeriesView))
                return "SplineArea";
       
            if (viewType.GetType() == typeof(SplineArea3DSeriesView))
                return "SplineArea3D";
         
            if (viewType.GetType() == typeof(StackedAreaSeriesView))
                return "StackedArea";
   
            if (viewType.GetType() == typeof(StackedArea3DSeriesView))
                return "StackedArea3D";
          
            if (viewType.GetType() == typeof(StackedBarSeriesView))
                return "StackedBar";
         
            if (viewType.GetType() == typeof(StackedBar3DSeriesView))
                return "StackedBar3D";
          
            if (viewType.GetType() == typeof(StackedSplineAreaSeriesView))
                return "StackedSplineArea";
          
            if (viewType.GetType() == typeof(StackedSplineArea3DSeriesView))
                return "StackedSplineArea3D";
         
            if (viewType.GetType() == typeof(StepLineSeriesView))
                return "StepLine";
           
            if (viewType.GetType() == typeof(StepLine3DSeriesView))
                return "StepLine3D";
            
            if (viewType.GetType() == typeof(StockSeriesView))
                return "Stock";
           
            if (viewType.GetType() == typeof(SwiftPlotSeriesView))
                return "SwiftPlot";
          
            // Any view type not listed above lands here with "", giving the same fallback to the
            // first chart type entry.
            return "";
        }

        /// <summary>
        /// Fires whenever the chart type list's Current changes, including position changes made in
        /// BindToDomainModels.
        /// </summary>
        void _chartTypeBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Each change builds a new view object from the selected name, so settings made on the
            // previous series view are not carried over; an unmapped name assigns null.
            _pivotLayout.Chart.SeriesTemplate.View = GetChartSeriesTemplateViewType(_chartTypeBindingSource.Current.ToString());
        }

        #endregion
    }
}
