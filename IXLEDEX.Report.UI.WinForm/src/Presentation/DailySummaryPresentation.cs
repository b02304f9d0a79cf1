/*
 * Holds the options for the Daily Summary report as a bindable presentation model and runs the
 * report from them. The constructor fills in defaults: the current business date from AppContext,
 * on-screen viewing as the destination, and all 27 section flags switched on. Each public setter
 * stores its value, marks the model dirty and raises a property-change notice, so a bound form
 * sees every edit. MarkSelections drives all 27 flags through those setters at once. FireReport
 * first validates the whole object, then passes the date and flags to the back-office report model
 * and hands the returned data to a Crystal Reports manager to preview or print.
 */
using System;
using System.IO;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.CrystalReports;
using IXLEDEX.Report.UI.WinForm.Presentation.Validators;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    ///     New POS Daily Summary Presentation. It provides the UI logic
    ///     to generate new POS Daily Summary.
    /// </summary>
    [DailySummaryValidator]
    public class DailySummaryPresentation : PresentationModelBase
    {

        #region Fields
        
           /// <summary>
           /// Adds no behaviour: both accessors forward to the base property, and the setter stays
           /// protected, so code outside the class hierarchy can read the dirty state but not
           /// change it.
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

        /// <summary>
        /// Source of the report data. The caller supplies it, it is never replaced, and FireReport
        /// queries it on every run.
        /// </summary>
        private IBackOfficeReportModel _backofficeReport;
        private DateTime _billdate;
        /// <summary>
        /// Created once per presentation and reused for each preview or print.
        /// </summary>
        private CrystalReportManager _crystalPrinter;
        private String _reportRPTPath;
        /// <summary>
        /// Output destination: "V" previews and "P" prints. Only the constructor and the
        /// PrintChecked and ViewChecked setters change it, and FireReport treats any value other
        /// than "V" as print.
        /// </summary>
        private String _destination;
        /// <summary>
        /// Not set in the constructor, so it starts at 0 until the user enters a count. It is
        /// passed to PrintReport only on the print path.
        /// </summary>
        private int _noOfCopies;
        /// <summary>
        /// Each of the 27 flags from here down switches one section of the summary on or off. All
        /// start true and are passed positionally to GetDailySummaryReportData.
        /// </summary>
        private bool _viewDayStatistics;
        private bool _viewTerminalsummary;
        private bool _viewCashiersummary;
        private bool _viewBillSummary;
        private bool _viewBillCollectionSummary;
        private bool _viewVoidBillSummary;
        private bool _viewVoidBillCollectionSummary;
        private bool _viewVoidDEPREFBillCollectionSummary;
        private bool _viewHoldBillSummary;
        private bool _viewDiscountSummary;
        private bool _viewDiscountedBillSummary;
        private bool _viewDuplicateBillSummary;
        private bool _viewTaxSummary;
        private bool _viewSettlementSummary;
        private bool _viewSaleovertime;
        private bool _viewCreditNoteSummary;
        private bool _viewUOMWiseSaleSummary;
        private bool _viewGVBillsummary;
        private bool _viewGVBill;
        private bool _viewGVBillCollections;
        private bool _viewDuplicateGVBills;
        private bool _viewDepRefBill;
        private bool _viewDepRefBillCollection;
        private bool _viewDebitNoteSummary;
        private bool _viewDepRefDuplicateDepRefBill;
        private bool _viewPTCBill;
        private bool _viewDuplicatePTCBill;

        /// <summary>
        /// Assigns fields directly rather than through the properties, so building the object
        /// neither marks it dirty nor raises change notices. Example: a freshly created model
        /// previews the whole summary for AppContext.CurrentDate with every section on.
        /// </summary>
        public DailySummaryPresentation(IBackOfficeReportModel backofficeReport) : base()
        {
            _backofficeReport = backofficeReport;
            DisplayName = "Daily Summary Options";
            _crystalPrinter = new CrystalReportManager();
            // Uses the VeldeBex AppContext alias, not System.AppContext, to find the report
            // folder. The layout file name is fixed.
            _reportRPTPath = System.IO.Path.Combine(AppContext.SystemReportPath, "SummaryOfAll.rpt");
            _destination = "V";
            _billdate = AppContext.CurrentDate;
            _viewDayStatistics = true;
            _viewTerminalsummary = true;
            _viewCashiersummary = true;
            _viewBillSummary = true;
            _viewBillCollectionSummary = true;
            _viewVoidBillSummary = true;
            _viewVoidBillCollectionSummary = true;
            _viewHoldBillSummary = true;
            _viewDiscountSummary = true;
            _viewDiscountedBillSummary = true;
            _viewDuplicateBillSummary = true;
            _viewTaxSummary = true;
            _viewSettlementSummary = true;
            _viewSaleovertime = true;
            _viewCreditNoteSummary = true;
            _viewUOMWiseSaleSummary = true;
            _viewGVBillsummary = true;
            _viewGVBill = true;
            _viewGVBillCollections = true;
            _viewDuplicateGVBills = true;
            _viewDepRefBill = true;
            _viewDepRefBillCollection = true;
            _viewDebitNoteSummary = true;
            _viewDepRefDuplicateDepRefBill = true;
            _viewPTCBill = true;
            _viewDuplicatePTCBill = true;
            _viewVoidDEPREFBillCollectionSummary = true;
            // Called last, after every field has its default.
            BindToDomainModels();
        }

        #endregion

        #region PresentationModelBase Members

        /// <summary>
        /// Runs this class's unbind hook before the base cleanup, the reverse of construction.
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every property in this region follows one pattern: store the value, call MarkDirty, then
        /// call OnPropertyChanged. The name string must match the property name exactly, or bound
        /// controls will not refresh. BillDate chooses which day's data FireReport requests.
        /// </summary>
        public DateTime BillDate
        {
            get
            {
                return _billdate;
            }
            set
            {
                _billdate = value;
                MarkDirty();
                OnPropertyChanged("BillDate");
            }
        }

        /// <summary>
        /// No range check here; FireReport's validation is the only shown gate before this value
        /// reaches PrintReport.
        /// </summary>
        public int NoOfCopies
        {
            get
            {
                return _noOfCopies;
            }
            set
            {
                _noOfCopies = value;
                MarkDirty();
                OnPropertyChanged("NoOfCopies");
            }
        }

        public bool viewDayStatistics
        {
            get
            {
                return _viewDayStatistics;
            }
            set
            {
                _viewDayStatistics = value;
                MarkDirty();
                OnPropertyChanged("viewDayStatistics");
            }
        }

        public bool viewTerminalsummary
        {
            get
            {
                return _viewTerminalsummary;
            }
            set
            {
                _viewTerminalsummary = value;
                MarkDirty();
                OnPropertyChanged("viewTerminalsummary");
            }
        }

        public bool viewCashiersummary
        {
            get
            {
                return _viewCashiersummary;
            }
            set
            {
                _viewCashiersummary = value;
                MarkDirty();
                OnPropertyChanged("viewCashiersummary");
            }
        }

        public bool viewBillSummary
        {
            get
            {
                return _viewBillSummary;
            }
            set
            {
                _viewBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewBillSummary");
            }
        }

        public bool viewBillCollectionSummary
        {
            get
            {
                return _viewBillCollectionSummary;
            }
            set
            {
                _viewBillCollectionSummary = value;
                MarkDirty();
                OnPropertyChanged("viewBillCollectionSummary");
            }
        }

        public bool viewVoidBillSummary
        {
            get
            {
                return _viewVoidBillSummary;
            }
            set
            {
                _viewVoidBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewVoidBillSummary");
            }
        }

        public bool viewVoidBillCollectionSummary
        {
            get
            {
                return _viewVoidBillCollectionSummary;
            }
            set
            {
                _viewVoidBillCollectionSummary = value;
                MarkDirty();
                OnPropertyChanged("viewVoidBillCollectionSummary");
            }
        }

        public bool viewVoidDEPREFBillCollectionSummary
        {
            get
            {
                return _viewVoidDEPREFBillCollectionSummary;
            }
            set
            {
                _viewVoidDEPREFBillCollectionSummary = value;
                MarkDirty();
                OnPropertyChanged("viewVoidDEPREFBillCollectionSummary");
            }
        }

        public bool viewHoldBillSummary
        {
            get
            {
                return _viewHoldBillSummary;
            }
            set
            {
                _viewHoldBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewHoldBillSummary");
            }
        }

        public bool viewDiscountSummary
        {
            get
            {
                return _viewDiscountSummary;
            }
            set
            {
                _viewDiscountSummary = value;
                MarkDirty();
                OnPropertyChanged("viewDiscountSummary");
            }
        }

        public bool viewDiscountedBillSummary
        {
            get
            {
                return _viewDiscountedBillSummary;
            }
            set
            {
                _viewDiscountedBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewDiscountedBillSummary");
            }
        }

        public bool viewDuplicateBillSummary
        {
            get
            {
                return _viewDuplicateBillSummary;
            }
            set
            {
                _viewDuplicateBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewDuplicateBillSummary");
            }
        }

        public bool viewTaxSummary
        {
            get
            {
                return _viewTaxSummary;
            }
            set
            {
                _viewTaxSummary = value;
                MarkDirty();
                OnPropertyChanged("viewTaxSummary");
            }
        }

        public bool viewSettlementSummary
        {
            get
            {
                return _viewSettlementSummary;
            }
            set
            {
                _viewSettlementSummary = value;
                MarkDirty();
                OnPropertyChanged("viewSettlementSummary");
            }
        }

        public bool viewSaleovertime
        {
            get
            {
                return _viewSaleovertime;
            }
            set
            {
                _viewSaleovertime = value;
                MarkDirty();
                OnPropertyChanged("viewSaleovertime");
            }
        }

        public bool viewCreditNoteSummary
        {
            get
            {
                return _viewCreditNoteSummary;
            }
            set
            {
                _viewCreditNoteSummary = value;
                MarkDirty();
                OnPropertyChanged("viewCreditNoteSummary");
            }
        }

        public bool viewUOMWiseSaleSummary
        {
            get
            {
                return _viewUOMWiseSaleSummary;
            }
            set
            {
                _viewUOMWiseSaleSummary = value;
                MarkDirty();
                OnPropertyChanged("viewUOMWiseSaleSummary");
            }
        }

        public bool viewGVBillsummary
        {
            get
            {
                return _viewGVBillsummary;
            }
            set
            {
                _viewGVBillsummary = value;
                MarkDirty();
                OnPropertyChanged("viewGVBillsummary");
            }
        }

        public bool viewGVBill
        {
            get
            {
                return _viewGVBill;
            }
            set
            {
                _viewGVBill = value;
                MarkDirty();
                OnPropertyChanged("viewGVBill");
            }
        }

        public bool viewGVBillCollections
        {
            get
            {
                return _viewGVBillCollections;
            }
            set
            {
                _viewGVBillCollections = value;
                MarkDirty();
                OnPropertyChanged("viewGVBillCollections");
            }
        }

        public bool viewDuplicateGVBills
        {
            get
            {
                return _viewDuplicateGVBills;
            }
            set
            {
                _viewDuplicateGVBills = value;
                MarkDirty();
                OnPropertyChanged("viewDuplicateGVBills");
            }
        }

        public bool viewDepRefBill
        {
            get
            {
                return _viewDepRefBill;
            }
            set
            {
                _viewDepRefBill = value;
                MarkDirty();
                OnPropertyChanged("viewDepRefBill");
            }
        }

        public bool viewDepRefBillCollection
        {
            get
            {
                return _viewDepRefBillCollection;
            }
            set
            {
                _viewDepRefBillCollection = value;
                MarkDirty();
                OnPropertyChanged("viewDepRefBillCollection");
            }
        }

        public bool viewDebitNoteSummary
        {
            get
            {
                return _viewDebitNoteSummary;
            }
            set
            {
                _viewDebitNoteSummary = value;
                MarkDirty();
                OnPropertyChanged("viewDebitNoteSummary");
            }
        }

        /// <summary>
        /// The public name differs from its backing field _viewDepRefDuplicateDepRefBill. The
        /// notice uses the public name, which is the one bindings listen to.
        /// </summary>
        public bool viewDuplicateDepRefBill
        {
            get
            {
                return _viewDepRefDuplicateDepRefBill;
            }
            set
            {
                _viewDepRefDuplicateDepRefBill = value;
                MarkDirty();
                OnPropertyChanged("viewDuplicateDepRefBill");
            }
        }

        public bool viewPTCBill
        {
            get
            {
                return _viewPTCBill;
            }
            set
            {
                _viewPTCBill = value;
                MarkDirty();
                OnPropertyChanged("viewPTCBill");
            }
        }

        public bool viewDuplicatePTCBill
        {
            get
            {
                return _viewDuplicatePTCBill;
            }
            set
            {
                _viewDuplicatePTCBill = value;
                MarkDirty();
                OnPropertyChanged("viewDuplicatePTCBill");
            }
        }


        #endregion

        #region Actions

        /// <summary>
        /// Validates, fetches, then outputs. The order matters because an invalid model must stop
        /// before any data query runs.
        /// </summary>
        public void FireReport()
        {
            // Enterprise Library validation reads the DailySummaryValidator attribute on this
            // class and checks the whole object at once, not single properties.
            var validateResults = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<DailySummaryPresentation>(this);
            if (!validateResults.IsValid)
            {
                // All failures are formatted into one message and thrown as a BLLException tagged
                // InformationType.Confirm, so nothing is fetched or shown when validation fails.
                var bllException = new BLLException(VeldeBex.Utilities.FormatValidationResults(validateResults, false), InformationType.Confirm);
                throw bllException;
            }

            DailySummaryReportData summaryData;

            // This is an exact, case-sensitive match on "V". Any other value, including "P", takes
            // the print branch.
            if (_destination == "V")
            {
                // The 27 flags go in a fixed positional order that differs from the field order;
                // the DepRef and debit-note flags sit among the others. All of them are bool, so
                // the compiler cannot catch a swapped pair. Keep this list in step with the
                // method's parameter list.
                summaryData = _backofficeReport.GetDailySummaryReportData(_billdate, _viewDayStatistics, _viewTerminalsummary,
                    _viewCashiersummary, _viewBillSummary, _viewBillCollectionSummary, _viewVoidBillSummary, _viewVoidBillCollectionSummary,
                    _viewVoidDEPREFBillCollectionSummary, _viewHoldBillSummary, _viewDiscountSummary, _viewDepRefBill, _viewDepRefBillCollection,
                    _viewDiscountedBillSummary, _viewDuplicateBillSummary, _viewDepRefDuplicateDepRefBill, _viewTaxSummary,
                    _viewSettlementSummary, _viewSaleovertime, _viewCreditNoteSummary, _viewDebitNoteSummary, _viewUOMWiseSaleSummary, _viewGVBillsummary, _viewGVBill,
                    _viewGVBillCollections, _viewDuplicateGVBills, _viewPTCBill, _viewDuplicatePTCBill);

                // Preview titled "Daily Summary"; the copy count plays no part on this path.
                _crystalPrinter.ViewReport("Daily Summary", _reportRPTPath, summaryData, false);
            }
            else
            {
                // Same query and same arguments as the preview branch; only the output step below
                // differs.
                summaryData = _backofficeReport.GetDailySummaryReportData(_billdate, _viewDayStatistics, _viewTerminalsummary,
                    _viewCashiersummary, _viewBillSummary, _viewBillCollectionSummary, _viewVoidBillSummary, _viewVoidBillCollectionSummary,
                    _viewVoidDEPREFBillCollectionSummary, _viewHoldBillSummary, _viewDiscountSummary, _viewDepRefBill, _viewDepRefBillCollection,
                    _viewDiscountedBillSummary, _viewDuplicateBillSummary, _viewDepRefDuplicateDepRefBill, _viewTaxSummary,
                    _viewSettlementSummary, _viewSaleovertime, _viewCreditNoteSummary, _viewDebitNoteSummary, _viewUOMWiseSaleSummary, _viewGVBillsummary, _viewGVBill,
                    _viewGVBillCollections, _viewDuplicateGVBills, _viewPTCBill, _viewDuplicatePTCBill);

                // Prints with the title "Sale Tree" and _noOfCopies, which is still 0 unless the
                // user has set NoOfCopies.
                _crystalPrinter.PrintReport("Sale Tree", _reportRPTPath, summaryData, _noOfCopies);
            }
        }

        /// <summary>
        /// Sets all 27 section flags to one value through their public setters, so each flag raises
        /// its own change notice and marks the model dirty. BillDate, NoOfCopies and the
        /// destination are left as they are. Example: calling MarkSelections(false) and then
        /// FireReport requests the report with every section off.
        /// </summary>
        public void MarkSelections(bool isMarked)
        {
            this.viewDayStatistics = isMarked;
            this.viewTerminalsummary = isMarked;
            this.viewCashiersummary = isMarked;
            this.viewBillSummary = isMarked;
            this.viewBillCollectionSummary = isMarked;
            this.viewVoidBillSummary = isMarked;
            this.viewVoidBillCollectionSummary = isMarked;
            this.viewHoldBillSummary = isMarked;
            this.viewDiscountSummary = isMarked;
            this.viewDiscountedBillSummary = isMarked;
            this.viewDuplicateBillSummary = isMarked;
            this.viewTaxSummary = isMarked;
            this.viewSettlementSummary = isMarked;
            this.viewSaleovertime = isMarked;
            this.viewCreditNoteSummary = isMarked;
            this.viewUOMWiseSaleSummary = isMarked;
            this.viewGVBillsummary = isMarked;
            this.viewGVBill = isMarked;
            this.viewGVBillCollections = isMarked;
            this.viewDuplicateGVBills = isMarked;
            this.viewDepRefBill = isMarked;
            this.viewDepRefBillCollection = isMarked;
            this.viewDebitNoteSummary = isMarked;
            this.viewDuplicateDepRefBill = isMarked;
            this.viewPTCBill = isMarked;
            this.viewDuplicatePTCBill = isMarked;
            this.viewVoidDEPREFBillCollectionSummary = isMarked;
        }

        #endregion

        #region Ancillary Properties

        /// <summary>
        /// Tells the form whether the copies input is enabled. It is true only when the destination
        /// is print; the upper-casing makes a lower-case "p" count as well.
        /// </summary>
        public bool NoOfCopiesEnabled
        {
            get
            {
                return (_destination.ToUpper() == "P");
            }
        }

        /// <summary>
        /// Setting true switches to print. Setting false leaves the destination unchanged, so
        /// leaving print needs ViewChecked set to true. Neither setter marks the model dirty or
        /// raises a change notice, so a bound NoOfCopiesEnabled gets no refresh from this class
        /// when the destination changes.
        /// </summary>
        public bool PrintChecked
        {
            get
            {
                return (_destination.ToUpper() == "P");
            }
            set
            {
                _destination = (value) ? "P" : _destination;
            }
        }

        /// <summary>
        /// Mirrors PrintChecked for preview. Only the side being set to true changes _destination,
        /// which suits a pair of radio buttons where the newly checked one reports true.
        /// </summary>
        public bool ViewChecked
        {
            get
            {
                return (_destination.ToUpper() == "V");
            }
            set
            {
                _destination = (value) ? "V" : _destination;
            }
        }

        #endregion

        #region IPresentationModel Members

        /// <summary>
        /// Nothing is attached here: this class subscribes to nothing on _backofficeReport, so both
        /// hooks are empty. The constructor and OnDispose still call them as a pair.
        /// </summary>
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion
    }
}
