/*
 * Builds a date-range report from the back-office model using a status code, a replenishment
 * source and an item flag, then views or prints it through the Crystal report manager. The
 * constructor fixes the report file and sets both dates to the application date, the status to
 * "GRC" and the destination to "V". The replenishment source is set only by LookupReplenishmentId,
 * which lets the user pick from a lookup filtered by the store's mode of operation. FireReport
 * validates the object before fetching any data.
 */
using System;

using VeldeBex;
using System.Data;
using VeldeBex.Core;

using Microsoft.Practices.Unity;
using VeldeBex.Types.Lookup;


using NPOS.Types;
using NPOS.Types.Report.BackOffice;
using NPOS.Types.MyStore;
using IXLEDEX.CrystalReports;

using IXLEDEX.Report.UI.Presentation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using System.IO;
using AppContext = VeldeBex.AppContext;
namespace IXLEDEX.Report.UI.Presentation
{
    /// <summary>
    /// Validation.Validate in FireReport applies the validator named by this attribute before any
    /// data is fetched.
    /// </summary>
    [GoodReceiveAdviceRegisterValidatorAttribute()]
    public class GoodReceiveAdvicePresentation : PresentationModelBase
    {

        #region Private Variables

        private IBackOfficeReportModel _backofficeReport = null;//model for backoffice report
        /// <summary>
        /// Neither date setter compares FromDate with ToDate; any check on the range is left to the
        /// validator.
        /// </summary>
        private DateTime _fromDate;//date for querry filter
        private DateTime _toDate;
        private CrystalReportManager _crystalPrinter = null;


        private string _reportRPTPath;

        private string _destination;

        /// <summary>
        /// Stays 0 until a lookup selection is made, and is passed to the report query as it is.
        /// </summary>
        private int _replenishmentSourceId;
        /// <summary>
        /// For display only; FireReport passes the id, not the name.
        /// </summary>
        private string _replenishmentSourceName;

        /// <summary>
        /// Holds "GRC" or "GIT", switched only by ReceiveChecked and InTransitChecked.
        /// </summary>
        private string _status;
        private int _noOfCopies;

        /// <summary>
        /// Defaults to false and is passed as the last argument of the report query.
        /// </summary>
        private bool _viewItem;
        
        /// <summary>
        /// Read once in the constructor; its ModeOfOperation filters the replenishment source
        /// lookup.
        /// </summary>
        private MyStoreInfo _myStore;
        #endregion

        # region Constructor

        /// <summary>
        /// Instantiates the BackOffice reports with proper BackOffice object
        /// </summary>
        /// <param name="backofficeReport"></param>
        public GoodReceiveAdvicePresentation(IBackOfficeReportModel backofficeReport)
        {
            _backofficeReport = backofficeReport;
            DisplayName = "Good Receive Advice Report Options";

            _crystalPrinter = new CrystalReportManager();

            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "GRCAdviceRegister.rpt");
            _destination = "V";
            _status = "GRC";
            _fromDate = AppContext.CurrentDate;
            _toDate = AppContext.CurrentDate;

            _myStore = MyStoreInfo.Get();
            BindToDomainModels();
        }

        /// <summary>
        /// Dispose all the used variables properly which implement IDisposeable
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Public Properties


        /// <summary>
        /// Gets / Sets the From Date
        /// </summary>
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

        /// <summary>
        /// Gets / Sets the To Date
        /// </summary>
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

        public bool ViewItem
        {
            get { return _viewItem; }
            set
            {
                _viewItem = value;
                MarkDirty();
                OnPropertyChanged("ViewItem");
            }
        }

        public int ReplenishmentSourceId
        {
            get { return _replenishmentSourceId; }
            // Private setter: only LookupReplenishmentId writes it, and the write still marks the
            // model dirty and notifies the form.
            private set
            {
                _replenishmentSourceId = value;
                MarkDirty();
                OnPropertyChanged("ReplenishmentSourceId");
            }
        }

        public string ReplenishmentSourceName
        {
            get { return _replenishmentSourceName; }
            private set
            {
                _replenishmentSourceName = value;
                MarkDirty();
                OnPropertyChanged("ReplenishmentSourceName");
            }
        }
        

        /// <summary>
        /// Gets / Sets the Number of Copies
        /// </summary>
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

        /// <summary>
        /// Determines whether the object is edited by use and waiting to be save
        /// </summary>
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
        #endregion

        #region Public Methods

        public void FireReport()
        {
            ValidationResults result = Validation.Validate(this);
            if (!result.IsValid)
            {
                BLLException ex = new BLLException(Utilities.FormatValidationResults(result, false), InformationType.Validation);
                throw ex;
            }

            // Exact match on "V"; any other destination prints _noOfCopies copies.
            if (_destination == "V")
            {
                GoodReceiveAdviceReportData salesdata = _backofficeReport.GetGoodReceiveAdviceReportData(_fromDate, _toDate, _status,_replenishmentSourceId,_viewItem);
                _crystalPrinter.ViewReport("GoodReceiveAdvice", _reportRPTPath, salesdata, false);
            }
            else
            {
                GoodReceiveAdviceReportData salesdata = _backofficeReport.GetGoodReceiveAdviceReportData(_fromDate, _toDate, _status, _replenishmentSourceId, _viewItem);
                _crystalPrinter.PrintReport("GoodReceiveAdvice", _reportRPTPath, salesdata, _noOfCopies);
            }
        }

        /// <summary>
        /// Looks up the Replenishment Source
        /// </summary>
        public void LookupReplenishmentId()
        {
            // The reader is resolved by name from the Unity container, with the store's
            // ModeOfOperation supplied for the constructor parameter named sitetype.
            ILookupReader lookupReader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.ReplenishmentSourceLookup, new ParameterOverride("sitetype",_myStore.ModeOfOperation ));
            LookupManager lm = new LookupManager();
            lm.Show(lookupReader, LookupSelectionModes.Single);

            // An empty selection returns early and leaves the previous id and name in place.
            if (lm.GetSelection().Length == 0) return;

            // Single selection mode, so only the first row is read.
            DataRow dr = lm.GetSelection()[0];
            // Converted with 0 and "N.A" as fallback values; the column names must match those the
            // lookup returns.
            ReplenishmentSourceId = DBValueToCLRConverter.ToInt(dr["StoreReplnSourceId"], 0);
            ReplenishmentSourceName = DBValueToCLRConverter.ToString(dr["StoreReplnSourceName"], "N.A");
        }

        /// <summary>
        /// Returns true if no of copies are enbaled
        /// </summary>
        public bool NoOfCopiesEnabled
        {
            get
            {
                return _destination.ToUpper() == "P";

            }
        }
        /// <summary>
        /// Gets / Sets the print checked for destination
        /// </summary>
        public bool PrintChecked
        {

            get { return _destination.ToUpper() == "P"; }
            set { _destination = value ? "P" : _destination; }
        }


        /// <summary>
        /// Gets / Sets the View checked for destination
        /// </summary>
        public bool ViewChecked
        {
            get { return _destination.ToUpper() == "V"; }
            set { _destination = value ? "V" : _destination; }
        }

        /// <summary>
        /// Gets / Sets the In Transit checked for status
        /// </summary>
        public bool InTransitChecked
        {
            get { return _status.ToUpper() == "GIT"; }
            // Setting false leaves the status unchanged, so only the option being checked takes
            // effect; like the destination setters, it neither marks the model dirty nor notifies.
            set { _status = value ? "GIT" : _status; }
        }

        /// <summary>
        /// Gets / Sets the Receive checked for status
        /// </summary>
        public bool ReceiveChecked
        {
            get { return _status.ToUpper() == "GRC"; }
            set { _status = value ? "GRC" : _status; }
        }

        #endregion

        #region Protected Methods
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion

       
    }
}
