using System;
using System.Data;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types.Report;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.CrystalReports;
using IXLEDEX.Report.UI.WinForm.Presentation.Validators;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Options of the drawer summary report: the date range that the session lookup lists, the
    /// session and the destination.
    /// </summary>
    [DrawerSummaryValidator]
    public class DrawerSummaryPresentation : PresentationModelBase
    {
        private IBackOfficeReportModel _backofficeReport;
        private CrystalReportManager _crystalPrinter;
        private string _reportRPTPath;
        private string _destination;
        private DateTime _fromDate;
        private DateTime _toDate;
        private int _sessionId;
        private int _noOfCopies;

        public DrawerSummaryPresentation(IBackOfficeReportModel backofficeReport)
        {
            _backofficeReport = backofficeReport;
            DisplayName = "Drawer Summary Report Options";
            _crystalPrinter = new CrystalReportManager();
            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "DrawerSummary.rpt");
            _destination = "V";
            _fromDate = AppContext.CurrentDate;
            _toDate = AppContext.CurrentDate;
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

        public int SessionId
        {
            get { return _sessionId; }
            set
            {
                _sessionId = value;
                MarkDirty();
                OnPropertyChanged("SessionId");
            }
        }

        public int NoOfCopies
        {
            get { return _noOfCopies; }
            set
            {
                _noOfCopies = value;
                MarkDirty();
                OnPropertyChanged("NoOfCopies");
            }
        }

        public bool SessionEnabled
        {
            get { return true; }
        }

        public bool NoOfCopiesEnabled
        {
            get { return _destination == "P"; }
        }

        public bool PrintChecked
        {
            get { return _destination == "P"; }
            set { _destination = value ? "P" : _destination; }
        }

        public bool ViewChecked
        {
            get { return _destination == "V"; }
            set { _destination = value ? "V" : _destination; }
        }

        /// <summary>
        /// Validates the options, then views or prints the summary of the chosen session.
        /// </summary>
        public void FireReport()
        {
            ValidationResults results = Validation.Validate(this);
            if (!results.IsValid)
                throw new BLLException(Utilities.FormatValidationResults(results, false), InformationType.Warning);

            DrawerSummaryReportData data = _backofficeReport.GetDrawerSummaryReportData(_sessionId);
            if (_destination == "V")
                _crystalPrinter.ViewReport("Drawer Summary", _reportRPTPath, data, false);
            else
                _crystalPrinter.PrintReport("Drawer Summary", _reportRPTPath, data, _noOfCopies);
        }

        /// <summary>
        /// Lets the user pick one of the sessions opened between FromDate and ToDate; the choice
        /// sets SessionId.
        /// </summary>
        public void LookupSession()
        {
            LookupManager manager = new LookupManager();
            manager.Show(new SessionLookupReader(_fromDate, _toDate), LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;

            SessionId = DBValueToCLRConverter.ToInt(manager.GetSelection()[0]["SessionId"], 0);
        }

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
    }
}
