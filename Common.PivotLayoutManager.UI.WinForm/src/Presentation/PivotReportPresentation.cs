/*
 * Wraps an IPivotLayout domain model and exposes its values as read-only properties for a pivot
 * report view. The constructor stores the model, registers the two layout events with the
 * application event broker, creates two centred forms that host modal regions for the detail and
 * configuration views, and binds to the model last. Save persists the model and publishes
 * PivotLayoutUpdated, while SaveAs and Configure resolve a view from the Unity container and show
 * it in one of those regions. Model PropertyChanged notifications are re-raised as this object's
 * own, and OnDispose undoes the broker, binding and region registrations.
 */
using System;
using System.ComponentModel;
using VeldeBex.Core;
using VeldeBex.Core.Validation;
using Common.Types.Analytics;
using VeldeBex.EventBroker;

using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using VeldeBex.Windows.Forms;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using VeldeBex;

namespace Common.PivotLayoutManager.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation layer class that responsible for calling business logic layer to get the
    /// needed data and serve it to the view layer.
    /// </summary>
    public class PivotReportPresentation : PresentationModelBase
    {
        /// <summary>
        /// Both events are published through ApplicationEventBroker under topics of the same names;
        /// the third argument of RegisterPublisher must match the event's name here.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PivotLayoutUpdated;
        public event EventHandler<GlobalEventArgs> PivotLayoutImported;

        /// <summary>
        /// Every property getter and Save, Preview and Configure read through this model.
        /// </summary>
        private IPivotLayout _pivotLayout;
        private Form _reportViewer;
        private Form _reporConfigViewer;

        private int _layoutId;
        private DateTime _fromDate;
        private DateTime _toDate;

        /// <summary>
        /// The null check skips raising the event when no handler is attached, which would
        /// otherwise throw NullReferenceException.
        /// </summary>
        private void OnPivotLayoutUpdated(object sender, GlobalEventArgs e)
        {
            if (PivotLayoutUpdated != null)
            {
                PivotLayoutUpdated(sender, e);
            }
        }

        private void OnPivotLayoutImported(object sender, GlobalEventArgs e)
        {
            if (PivotLayoutImported != null)
            {
                PivotLayoutImported(sender, e);
            }
        }

        #region Constructors
        public PivotReportPresentation(IPivotLayout pivotLayoutModel, int layoutId, DateTime fromDate, DateTime toDate)
            : base()
        {
            _pivotLayout = pivotLayoutModel;
            _layoutId = layoutId;
            _fromDate = fromDate;
            _toDate = toDate;

            // BindToDomainModels replaces this text with the layout name whenever a model was
            // passed in, so it stays only when the model is null.
            this.DisplayName = "Analytic Report Layouts";

            // OnDispose unregisters these same topic, instance and event-name pairs.
            ApplicationEventBroker.Instance.RegisterPublisher(
                "PivotLayoutUpdated", this, "PivotLayoutUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher(
                "PivotLayoutImported", this, "PivotLayoutImported");

            // Each region needs its own host form; the region names must match the ones used in
            // SaveAs, Configure and OnDispose.
            _reportViewer = new Form();
            _reportViewer.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("PivotLayoutDetailSection", _reportViewer);
            RegionManager.Instance.GetRegion("PivotLayoutDetailSection").AddBehavior(
                RegionBehaviorFactory.CreateWindowModalBehavior(true));

            _reporConfigViewer = new Form();
            _reporConfigViewer.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("PivotLayoutConfigSection", _reporConfigViewer);
            RegionManager.Instance.GetRegion("PivotLayoutConfigSection").AddBehavior(
                RegionBehaviorFactory.CreateWindowModalBehavior(true));

            // Binding runs after both regions exist, so the model is hooked up only once the
            // object is fully set up.
            this.BindToDomainModels();
        }


        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher(
                "PivotLayoutUpdated", this, "PivotLayoutUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher(
                "PivotLayoutImported", this, "PivotLayoutImported");

            this.UnbindFromDomainModels();

            // The view is removed only if present, since SaveAs may never have been called; it is
            // removed before its region is unregistered.
            if (RegionManager.Instance.GetRegion("PivotLayoutDetailSection").ContainsView("PivotLayoutDetail"))
                RegionManager.Instance.GetRegion("PivotLayoutDetailSection").RemoveView("PivotLayoutDetail");
            RegionManager.Instance.UnregisterRegion("PivotLayoutDetailSection");

            // Same guard as above for the configuration view, which Configure adds only for
            // positive layout ids.
            if (RegionManager.Instance.GetRegion("PivotLayoutConfigSection").ContainsView("PivotLayoutConfig"))
                RegionManager.Instance.GetRegion("PivotLayoutConfigSection").RemoveView("PivotLayoutConfig");
            RegionManager.Instance.UnregisterRegion("PivotLayoutConfigSection");

            // The base cleanup runs last, after the events, bindings and regions owned by this
            // class are released.
            base.OnDispose();
        }
        #endregion

        #region Properties----------------------------------------------------------
        public DateTime FromDate
        {
            get
            {
                // Reading Value on an empty nullable date throws InvalidOperationException, so
                // this getter needs the model to have a start date set.
                return _pivotLayout.ReportDateRangeFrom.Value;
            }
        }

        public DateTime ToDate
        {
            get
            {
                // Same rule as FromDate: the model must have an end date set.
                return _pivotLayout.ReportDateRangeTo.Value;
            }
        }

        public string ReportCategory
        {
            get
            {
                return _pivotLayout.Category;
            }
        }

        public string ReportView
        {
            get
            {
                return _pivotLayout.SourceName;
            }
        }

        public string ReportType
        {
            get
            {
                return _pivotLayout.SubCategory;
            }
        }

        public string ReportLayoutName
        {
            get
            {
                return _pivotLayout.LayoutName;
            }
        }

        public string LayoutOwner
        {
            get
            {
                return _pivotLayout.LayoutOwner;
            }
        }

        public string ReportDisplayName
        {
            get
            {
                return _pivotLayout.DisplayName;
            }
        }

        public string ReportHeader1
        {
            get
            {
                return _pivotLayout.ReportHeader1;
            }
        }

        public string ReportHeader2
        {
            get
            {
                return _pivotLayout.ReportHeader2;
            }
        }

        public string ReportHeader3
        {
            get
            {
                return _pivotLayout.ReportHeader3;
            }
        }

        public bool ShowGraph
        {
            get
            {
                return _pivotLayout.ShowGraph;
            }
        }


        public PivotGridControl PivotGrid
        {
            get
            {
                return _pivotLayout.PivotGrid;
            }
        }

        public ChartControl Chart
        {
            get
            {
                return _pivotLayout.Chart;
            }
        }
        #endregion

        #region Functions
        public void Save()
        {
            _pivotLayout.Save();
            // The event is raised only after Save returns; if Save throws, subscribers are not
            // notified. The event args carry the model's layout id.
            this.OnPivotLayoutUpdated(this, new GlobalEventArgs(_pivotLayout.LayoutId));
        }

        public void SaveAs()
        {
            // A new PivotLayoutDetail is resolved on each call and added under the name that
            // OnDispose checks for.
            PivotLayoutDetail p =
                Unity.Instance.Resolve<PivotLayoutDetail>();
            RegionManager.Instance.GetRegion("PivotLayoutDetailSection").AddView(p, "PivotLayoutDetail");
            RegionManager.Instance.GetRegion("PivotLayoutDetailSection").ShowView("PivotLayoutDetail");
        }

        public void Preview()
        {
            PivotReportPrinter.Preview(_pivotLayout);
        }

        public void Configure()
        {
            // Layout ids of zero or below return at once; for example, LayoutId 0 shows no
            // configuration view.
            if (_pivotLayout.LayoutId <= 0) return;
            ViewPart p =
                Unity.Instance.Resolve<PivotLayoutConfiguration>();
            RegionManager.Instance.GetRegion("PivotLayoutConfigSection").AddView(p, "PivotLayoutConfig");
            RegionManager.Instance.GetRegion("PivotLayoutConfigSection").ShowView("PivotLayoutConfig");
        }

        /// <summary>
        /// The value is read from the model on every access, so it follows the model's current
        /// state.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                return _pivotLayout.CanSave;
            }
        }

        public bool ConfigureEnabled
        {
            get
            {
                return _pivotLayout.CanConfigure;
            }
        }
        #endregion

        #region Domain model data binding operations
        protected override void BindToDomainModels()
        {
            if (_pivotLayout == null) return;
            _pivotLayout.PropertyChanged += new PropertyChangedEventHandler(_pivotLayout_PropertyChanged);
            // This replaces the fixed display name set in the constructor.
            this.DisplayName = _pivotLayout.LayoutName;

            // Registers this same model instance in the container under that name;
            // ExternallyControlledLifetimeManager keeps only a weak reference, so the container
            // neither owns nor disposes it.
            Unity.Instance.RegisterInstance(
                "CurrentPivotLayoutModelInstance",
                _pivotLayout,
                new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_pivotLayout == null) return;
            // Removing a freshly created delegate works because delegate equality compares target
            // and method.
            _pivotLayout.PropertyChanged -= new PropertyChangedEventHandler(_pivotLayout_PropertyChanged);
        }
        #endregion

        #region Event handlers for business object
        private void _pivotLayout_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passing the model's property name through lets bindings on this presentation refresh
            // for the same property.
            base.OnPropertyChanged(e.PropertyName);
        }
        #endregion
    }
}
