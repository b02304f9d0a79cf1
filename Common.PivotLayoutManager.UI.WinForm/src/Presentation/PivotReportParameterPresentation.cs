/*
 * Holds the report parameters for one layout id: a from/to date range and a destination code, "A"
 * to analyze or "V" to view. FireReport loads that layout's data for the range and then either
 * hosts a PivotReport view in a new maximized form or sends the data to
 * PivotReportPrinter.Preview. The last dates used are kept in static fields, so each new instance
 * starts with the range chosen last in this process. If no range has been chosen yet, it falls
 * back to AppContext.CurrentDate.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Common.PivotLayoutManager.UI;
using Common.Types;
using Common.Types.Analytics;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;


namespace Common.PivotLayoutManager.UI.WinForm.Presentation
{
    public class PivotReportParameterPresentation : PresentationModelBase
    {
        private IPivotLayout _pivotLayoutModel;
        private DateTime _fromDate;
        private DateTime _toDate;
        private string _destination;
        private int _layoutId;
        private System.Windows.Forms.Form _reportViewer;
        /// <summary>
        /// Static, so the value is shared by every instance; only FireReport assigns it.
        /// </summary>
        private static Nullable<DateTime> _lastSelectedFromDate;
        private static Nullable<DateTime> _lastSelectedToDate;

        public PivotReportParameterPresentation(int layoutId)
        {
            _layoutId = layoutId;
            DisplayName = "TORDARIX Analytics";
            _fromDate = (_lastSelectedFromDate.HasValue) ? _lastSelectedFromDate.Value : AppContext.CurrentDate;
            _toDate = (_lastSelectedToDate.HasValue) ? _lastSelectedToDate.Value : AppContext.CurrentDate;
            // Analyze is the default destination.
            _destination = "A";
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                MarkDirty();
                OnPropertyChanged("FromDate");
            }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                MarkDirty();
                OnPropertyChanged("ToDate");
            }
        }

        public override bool IsDirty
        {
            get
            {
                return base.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }

        public void FireReport()
        {
            // Stored first so the next instance starts with this range, and so the view branch can
            // read .Value, which has just been assigned.
            _lastSelectedFromDate = _fromDate;
            _lastSelectedToDate = _toDate;

            if (_destination == "A")
            {
                // Resolved without a name, so this is a separate layout model loaded for this
                // report run.
                _pivotLayoutModel = Unity.Instance.Resolve<IPivotLayout>();
                // The filter is built by appending the integer id to the column expression.
                _pivotLayoutModel.Get(new FilterCriteria("PivotReportLayoutId = " + _layoutId));
                _pivotLayoutModel.LoadReportData(_fromDate, _toDate);

                // create region
                _reportViewer = new System.Windows.Forms.Form();
                _reportViewer.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                _reportViewer.WindowState = System.Windows.Forms.FormWindowState.Maximized;

                // A new form and region are created on each call; the region is unregistered at
                // the end, so the name "PivotReportViewer" can be registered again next time.
                RegionManager.Instance.RegisterRegion("PivotReportViewer", _reportViewer);
                RegionManager.Instance.GetRegion("PivotReportViewer").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

                //
                // pass the selected model into parameters
                //
                Microsoft.Practices.Unity.ParameterOverrides overrides = new Microsoft.Practices.Unity.ParameterOverrides();
                // Unity matches these override names to PivotReport's constructor parameter names,
                // so they must stay in step with that constructor.
                overrides.Add("pivotLayoutModel", _pivotLayoutModel);
                overrides.Add("layoutId", _layoutId);
                // The nullable static values are passed here; both were set at the top of
                // FireReport.
                overrides.Add("fromDate", _lastSelectedFromDate);
                overrides.Add("toDate", _lastSelectedToDate);
                ViewPart viewPart = Unity.Instance.Resolve<PivotReport>(overrides);

                RegionManager.Instance.GetRegion("PivotReportViewer").AddView(viewPart, "PivotReportView");
                RegionManager.Instance.GetRegion("PivotReportViewer").ShowView("PivotReportView");

                // close window and remove report form
                if (RegionManager.Instance.GetRegion("PivotReportViewer").ContainsView("PivotReportView"))
                    RegionManager.Instance.GetRegion("PivotReportViewer").RemoveView("PivotReportView");
                // Runs whether or not the view was still in the region.
                RegionManager.Instance.UnregisterRegion("PivotReportViewer");
            }
            else
            {
                _pivotLayoutModel = Unity.Instance.Resolve<IPivotLayout>();
                _pivotLayoutModel.Get(new FilterCriteria("PivotReportLayoutId = " + _layoutId));
                // This branch uses the static copies, which equal _fromDate and _toDate at this
                // point.
                _pivotLayoutModel.LoadReportData(_lastSelectedFromDate.Value, _lastSelectedToDate.Value);

                PivotReportPrinter.Preview(_pivotLayoutModel);
            }
        }

        public bool AnalyzeChecked
        {
            get { return _destination.ToUpper() == "A"; }
            // Works like a radio pair: setting false keeps the current code, so switching is done
            // by setting the other property to true.
            set { _destination = value ? "A" : _destination; }
        }

        public bool ViewChecked
        {
            get { return _destination.ToUpper() == "V"; }
            set { _destination = value ? "V" : _destination; }
        }

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
    }
}
