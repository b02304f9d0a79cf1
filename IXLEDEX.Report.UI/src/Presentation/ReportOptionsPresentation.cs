using System.Data;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.CrystalReports;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.Presentation
{
    /// <summary>
    /// Base of the report option presentations: the back office report model, the report's .rpt
    /// file and the destination (view, or print a number of copies).
    /// </summary>
    public abstract class ReportOptionsPresentation : PresentationModelBase
    {
        private IBackOfficeReportModel _backofficeReport;
        private CrystalReportManager _crystalPrinter;
        private string _reportRPTPath;
        /// <summary>"V" for view, "P" for printer.</summary>
        private string _destination;
        private int _noOfCopies;

        /// <param name="rptFileName">The report's file in the system report folder.</param>
        protected ReportOptionsPresentation(IBackOfficeReportModel backofficeReport, string displayName, string rptFileName)
        {
            _backofficeReport = backofficeReport;
            DisplayName = displayName;
            _crystalPrinter = new CrystalReportManager();
            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, rptFileName);
            _destination = "V";
        }

        protected IBackOfficeReportModel BackOfficeReportModel
        {
            get { return _backofficeReport; }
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

        public bool NoOfCopiesEnabled
        {
            get { return _destination == "P"; }
        }

        public bool PrintChecked
        {
            get { return _destination == "P"; }
            set
            {
                _destination = value ? "P" : _destination;
                OnDestinationChanged();
            }
        }

        public bool ViewChecked
        {
            get { return _destination == "V"; }
            set
            {
                _destination = value ? "V" : _destination;
                OnDestinationChanged();
            }
        }

        /// <summary>
        /// Called after PrintChecked or ViewChecked is set.
        /// </summary>
        protected virtual void OnDestinationChanged()
        {
        }

        /// <summary>
        /// Checks the options with the validator of the presentation's class; a failure is thrown
        /// as a BLLException warning with its messages.
        /// </summary>
        protected void ValidateOptions()
        {
            ValidationResults results = Validation.Validate(this);
            if (!results.IsValid)
                throw new BLLException(Utilities.FormatValidationResults(results, false), InformationType.Warning);
        }

        /// <summary>
        /// Views the report's data, or prints NoOfCopies copies of it.
        /// </summary>
        protected void ShowReport(string reportName, DataSet data)
        {
            if (_destination == "V")
                _crystalPrinter.ViewReport(reportName, _reportRPTPath, data, false);
            else
                _crystalPrinter.PrintReport(reportName, _reportRPTPath, data, _noOfCopies);
        }

        /// <summary>
        /// Shows the lookup registered under the name; returns the row picked, or null when the
        /// lookup is cancelled.
        /// </summary>
        protected static DataRow LookupRow(string lookupName)
        {
            LookupManager manager = new LookupManager();
            manager.Show(lookupName, LookupSelectionModes.Single);
            return FirstSelected(manager);
        }

        /// <summary>
        /// Shows the reader's lookup; returns the row picked, or null when the lookup is cancelled.
        /// </summary>
        protected static DataRow LookupRow(ILookupReader reader)
        {
            LookupManager manager = new LookupManager();
            manager.Show(reader, LookupSelectionModes.Single);
            return FirstSelected(manager);
        }

        private static DataRow FirstSelected(LookupManager manager)
        {
            DataRow[] selection = manager.GetSelection();
            return selection.Length == 0 ? null : selection[0];
        }
    }
}
