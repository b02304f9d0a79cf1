/*
 * Holds the date range and the output choice used to run a single pivot report layout, and starts
 * the report. The from and to dates start at the values used the last time a report was fired in
 * this process, which are kept in static fields shared by all instances, or otherwise at the
 * application's current date. FireReport loads the layout and its data for that range, then shows
 * the report in a separate window when the destination is "A", or sends it to print preview
 * otherwise.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Windows.Forms;

using Common.Types.Analytics;


namespace Common.PivotLayout.UI.Presentation
{
    public class PivotReportParameterPresentation : PresentationModelBase
    {
        #region Private Instance Data

        private DateTime _fromDate;
        private DateTime _toDate;
        private string _destination;

        /// <summary>
        /// Identifies the layout that FireReport loads by PivotReportLayoutId.
        /// </summary>
        private int _layoutId;

        /// <summary>
        /// Shared by every instance and set only by FireReport, which keeps only the date part.
        /// </summary>
        private static DateTime? _lastSelectedFromDate;
        private static DateTime? _lastSelectedToDate;

        #endregion Private Instance Data


        public PivotReportParameterPresentation(int layoutId)
        {
            _layoutId = layoutId;

            // Set the presentation model's properties.
            DisplayName = "TORDARIX Analytics";

            _fromDate = (_lastSelectedFromDate != null) ? _lastSelectedFromDate.Value : VeldeBex.AppContext.CurrentDate;
            _toDate = (_lastSelectedToDate != null) ? _lastSelectedToDate.Value : VeldeBex.AppContext.CurrentDate;
            // "A" is the default destination, so AnalyzeChecked starts as true.
            _destination = "A";

            // Bind the presentationmodel to its domain model.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }
         

        #region Data Properties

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

        /// <summary>
        /// Setting true switches the destination to "A"; setting false leaves it unchanged, so only
        /// the option being checked changes the value.
        /// </summary>
        public bool AnalyzeChecked
        {
            get { return _destination.ToUpper() == "A"; }
            set { _destination = value == true ? "A" : _destination; }
        }

        public bool ViewChecked
        {
            get { return _destination.ToUpper() == "V"; }
            set { _destination = value == true ? "V" : _destination; }
        }

        public override bool IsDirty
        {
            get { return base.IsDirty; }
            protected set { base.IsDirty = value; }
        }
        #endregion Data Properties


        #region Command Methods

        /// <summary>
        /// The dates are saved before either branch runs, so the next parameter form opens with
        /// this range. The analyze branch loads data with the dates exactly as held, time of day
        /// included, while the view branch uses the date-only copies.
        /// </summary>
        public void FireReport()
        {
            _lastSelectedFromDate = _fromDate.Date;
            _lastSelectedToDate = _toDate.Date;

            // The setters only ever write "A" or "V", so this exact comparison agrees with
            // AnalyzeChecked.
            if (_destination == "A")
            {
                IPivotLayout layout = VeldeBex.Unity.Instance.Resolve<IPivotLayout>();
                layout.Get(new VeldeBex.Core.FilterCriteria("PivotReportLayoutId = " + _layoutId));
                layout.LoadReportData(_fromDate, _toDate);

                var overrides = new ParameterOverrides();
                overrides.Add("pivotLayoutModel", layout);
                overrides.Add("layoutId", _layoutId);
                overrides.Add("fromDate", _lastSelectedFromDate);
                overrides.Add("toDate", _lastSelectedToDate);
                VeldeBex.Windows.Forms.Composite.ViewPart pivotReportViewer = VeldeBex.Unity.Instance.Resolve<PivotReport>(overrides.ToArray());
                Form reportForm = WindowsHelper.LoadViewPartInForm(pivotReportViewer, "TORDARIX Analytics");
                // The report window opens modelessly with Show, so this method returns while the
                // report stays open.
                reportForm.Show();
            }
            else
            {
                IPivotLayout layout = VeldeBex.Unity.Instance.Resolve<IPivotLayout>();
                layout.Get(new VeldeBex.Core.FilterCriteria("PivotReportLayoutId = " + _layoutId));
                layout.LoadReportData(_lastSelectedFromDate.Value, _lastSelectedToDate.Value);
                // This branch needs no report window; the loaded layout goes straight to print
                // preview.
                PivotReportPrinter.Preview(layout);
            }
        }

        #endregion Command Methods


        #region Sealed Methods

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
        #endregion Sealed Methods
    }
}
