/*
 * Collects the options for the daily summary report and produces that report for one bill date.
 * The constructor turns every section flag on, sets the destination to "V" and fixes the report
 * file. The form then changes the date, the flags, the copy count and the destination through
 * properties. The option setters mark the model dirty and raise change notifications; the
 * destination setters do neither. FireReport validates the whole object, passes the date and all
 * 31 flags to the back-office model, and hands the returned data to the Crystal report manager to
 * view or print. MarkSelections switches every flag on or off in one call.
 */
using System;

using VeldeBex;
using VeldeBex.Core;

using Microsoft.Practices.Unity;
using VeldeBex.Types.Lookup;


using NPOS.Types;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.CrystalReports;

using IXLEDEX.Report.UI.Presentation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using System.IO;
using AppContext = VeldeBex.AppContext;
namespace IXLEDEX.Report.UI.Presentation
{
    /// <summary>
    /// Validation.Validate(this) in FireReport applies the validator named by this attribute, so
    /// whatever rules it holds run before any report data is fetched.
    /// </summary>
    [DailySummaryValidatorAttribute()]
    public class DailySummaryPresentation : PresentationModelBase
    {

        #region Private Variables

        /// <summary>
        /// Source of the report data, kept from the constructor argument and only called from
        /// FireReport.
        /// </summary>
        private IBackOfficeReportModel _backofficeReport = null;//model for backoffice report
        /// <summary>
        /// Day whose summary is requested; it is passed as the first argument of
        /// GetDailySummaryReportData, ahead of the flags.
        /// </summary>
        private DateTime _billdate;//date for querry filter
        /// <summary>
        /// Created per instance in the constructor and used for both the view and the print path.
        /// </summary>
        private CrystalReportManager _crystalPrinter = null;

        
        /// <summary>
        /// Full path of SummaryOfAll.rpt under the system report folder, built once in the
        /// constructor; the same layout serves view and print.
        /// </summary>
        private string _reportRPTPath;
        
        /// <summary>
        /// Holds "V" or "P": the constructor sets "V" and only the ViewChecked and PrintChecked
        /// setters change it afterwards.
        /// </summary>
        private string _destination;
        /// <summary>
        /// Not set in the constructor, so it stays 0 until the form assigns NoOfCopies; it is read
        /// only by the print path.
        /// </summary>
        private int _noOfCopies;

        //criteria for report data creation
        private bool _viewDayStatistics;
        /// <summary>
        /// Each flag selects one section of the report data; the constructor sets all of them true
        /// and MarkSelections sets all of them to one value.
        /// </summary>
        private bool _viewTerminalsummary;
        private bool _viewCashiersummary;
        private bool _viewBillSummary ;
        private bool _viewBillCollectionSummary ;
        private bool _viewVoidBillSummary ;
        private bool _viewVoidBillCollectionSummary ;
        /// <summary>
        /// Declared among these flags but assigned last in the constructor and MarkSelections;
        /// FireReport passes it as the eighth flag, straight after _viewVoidBillCollectionSummary.
        /// </summary>
        private bool _viewVoidDEPREFBillCollectionSummary;
        private bool _viewHoldBillSummary ;
        private bool _viewDiscountSummary ;
        private bool _viewDiscountedBillSummary ;
        private bool _viewDuplicateBillSummary ;
        private bool _viewTaxSummary ;
        private bool _viewSettlementSummary ;
        private bool _viewSaleovertime;

        private bool _viewCreditNoteSummary;
        private bool _viewUOMWiseSaleSummary;
        //for gift voucher
        private bool _viewGVBillsummary;
        /// <summary>
        /// These three and _viewGVBillsummary are passed together to GetDailySummaryReportData,
        /// right after _viewUOMWiseSaleSummary.
        /// </summary>
        private bool _viewGVBill;
        private bool _viewGVBillCollections;
        private bool _viewDuplicateGVBills;

        //depref bill
        private bool _viewDepRefBill;
        /// <summary>
        /// This and _viewDepRefBill are passed right after _viewDiscountSummary, ahead of
        /// _viewDiscountedBillSummary, not next to the other flags declared here.
        /// </summary>
        private bool _viewDepRefBillCollection;
        /// <summary>
        /// Passed right after _viewCreditNoteSummary and before _viewUOMWiseSaleSummary.
        /// </summary>
        private bool _viewDebitNoteSummary;
        /// <summary>
        /// Passed between _viewDuplicateBillSummary and _viewTaxSummary.
        /// </summary>
        private bool _viewDepRefDuplicateDepRefBill;
        private bool _viewPTCBill;
        private bool _viewDuplicatePTCBill;

        /// <summary>
        /// Passed after _viewDuplicatePTCBill, followed by _viewVoidDeliverySlipSummary.
        /// </summary>
        private bool _viewDeliverySlipSummary;

        private bool _viewVoidDeliverySlipSummary;

        private bool _viewPOSOrderSummary;

        /// <summary>
        /// Last of the 31 flags passed to GetDailySummaryReportData.
        /// </summary>
        private bool _viewOnlineSale;
        
        #endregion

        # region Constructor

        /// <summary>
        /// Instantiates the BackOffice reports with proper BackOffice object
        /// </summary>
        /// <param name="backofficeReport"></param>
        public DailySummaryPresentation(IBackOfficeReportModel backofficeReport)
        {
            // Stored without checks; it is first used when FireReport asks it for data.
            _backofficeReport = backofficeReport;
            DisplayName = "Daily Summary Options";

            _crystalPrinter = new CrystalReportManager();

            // AppContext.SystemReportPath is read once here, so a later change to it does not
            // reach this instance.
            _reportRPTPath = Path.Combine(AppContext.SystemReportPath, "SummaryOfAll.rpt");
            _destination = "V";
            // Default bill date comes from AppContext.CurrentDate rather than DateTime.Now.
            _billdate = AppContext.CurrentDate;
            // Fields are set directly, so building the model raises no change notifications and
            // does not call MarkDirty.
            _viewDayStatistics= true;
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
            //Gift voucher filter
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

            _viewDeliverySlipSummary = true;
            _viewVoidDeliverySlipSummary = true;

            _viewPOSOrderSummary = true;

            _viewOnlineSale = true;

            // Called last, after every field has its default; the override in this class is empty.
            BindToDomainModels();
        }

        /// <summary>
        /// Dispose all the used variables properly which implement IDisposeable
        /// </summary>
        protected override void OnDispose()
        {
            // Unbinding comes before base.OnDispose; both binding hooks are empty here, so only
            // the base disposal does work.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets / Sets the Bill Date
        /// </summary>
        public DateTime BillDate
        {
            get { return _billdate; }
            set
            {
                // Every option setter here follows one pattern: store the value, MarkDirty, then
                // raise PropertyChanged with the property's own name as a string, which is what
                // the form's bindings match.
                _billdate = value;
                MarkDirty();
                OnPropertyChanged("BillDate");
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
                // No range check; any limit on the copy count is left to the validator that
                // FireReport runs.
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
            // Both accessors forward to the base property without adding behaviour.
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
        /// Public names start in lower case; the form's binding strings and the OnPropertyChanged
        /// argument must use the same spelling.
        /// </summary>
        public bool viewDayStatistics
        {
            get { return _viewDayStatistics; }
            set
            {
                _viewDayStatistics = value;
                MarkDirty();
                OnPropertyChanged("viewDayStatistics");
            }
        }
        public bool viewTerminalsummary
        {
            get { return _viewTerminalsummary; }
            set
            {
                _viewTerminalsummary = value;
                MarkDirty();
                OnPropertyChanged("viewTerminalsummary");
            }
        }
        public bool viewCashiersummary
        {
            get { return _viewCashiersummary; }
            set
            {
                _viewCashiersummary = value;
                MarkDirty();
                OnPropertyChanged("viewCashiersummary");
            }
        }
        public bool viewBillSummary
        {
            get { return _viewBillSummary; }
            set
            {
                _viewBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewBillSummary");
            }
        }
        public bool viewBillCollectionSummary
        {
            get { return _viewBillCollectionSummary; }
            set
            {
                _viewBillCollectionSummary = value;
                MarkDirty();
                OnPropertyChanged("viewBillCollectionSummary");
            }
        }
        public bool viewVoidBillSummary
        {
            get { return _viewVoidBillSummary; }
            set
            {
                _viewVoidBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewVoidBillSummary");
            }
        }
        public bool viewVoidBillCollectionSummary
        {
            get { return _viewVoidBillCollectionSummary; }
            set
            {
                _viewVoidBillCollectionSummary = value;
                MarkDirty();
                OnPropertyChanged("viewVoidBillCollectionSummary");
            }
        }
        public bool viewVoidDEPREFBillCollectionSummary
        {
            get { return _viewVoidDEPREFBillCollectionSummary; }
            set
            {
                _viewVoidDEPREFBillCollectionSummary = value;
                MarkDirty();
                OnPropertyChanged("viewVoidDEPREFBillCollectionSummary");
            }
        }
        public bool viewHoldBillSummary
        {
            get { return _viewHoldBillSummary; }
            set
            {
                _viewHoldBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewHoldBillSummary");
            }
        }
        public bool viewDiscountSummary
        {
            get { return _viewDiscountSummary; }
            set
            {
                _viewDiscountSummary = value;
                MarkDirty();
                OnPropertyChanged("viewDiscountSummary");
            }
        }
        public bool viewDiscountedBillSummary
        {
            get { return _viewDiscountedBillSummary; }
            set
            {
                _viewDiscountedBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewDiscountedBillSummary");
            }
        }
        public bool viewDuplicateBillSummary
        {
            get { return _viewDuplicateBillSummary; }
            set
            {
                _viewDuplicateBillSummary = value;
                MarkDirty();
                OnPropertyChanged("viewDuplicateBillSummary");
            }
        }
        public bool viewTaxSummary
        {
            get { return _viewTaxSummary; }
            set
            {
                _viewTaxSummary = value;
                MarkDirty();
                OnPropertyChanged("viewTaxSummary");
            }
        }
        public bool viewSettlementSummary
        {
            get { return _viewSettlementSummary; }
            set
            {
                _viewSettlementSummary = value;
                MarkDirty();
                OnPropertyChanged("viewSettlementSummary");
            }
        }
        public bool viewSaleovertime
        {
            get { return _viewSaleovertime; }
            set
            {
                _viewSaleovertime = value;
                MarkDirty();
                OnPropertyChanged("viewSaleovertime");
            }
        }
        public bool viewCreditNoteSummary
        {
            get { return _viewCreditNoteSummary; }
            set
            {
                _viewCreditNoteSummary = value;
                MarkDirty();
                OnPropertyChanged("viewCreditNoteSummary");
            }
        }
        public bool viewUOMWiseSaleSummary
        {
            get { return _viewUOMWiseSaleSummary; }
            set
            {
                _viewUOMWiseSaleSummary = value;
                MarkDirty();
                OnPropertyChanged("viewUOMWiseSaleSummary");
            }
        }

        public bool viewGVBillsummary
        {
            get { return _viewGVBillsummary; }
            set
            {
                _viewGVBillsummary = value;
                MarkDirty();
                OnPropertyChanged("viewGVBillsummary");
            }
        }
        public bool viewGVBill
        {
            get { return _viewGVBill; }
            set
            {
                _viewGVBill = value;
                MarkDirty();
                OnPropertyChanged("viewGVBill");
            }
        }
        public bool viewGVBillCollections
        {
            get { return _viewGVBillCollections; }
            set
            {
                _viewGVBillCollections = value;
                MarkDirty();
                OnPropertyChanged("viewGVBillCollections");
            }
        }
        public bool viewDuplicateGVBills
        {
            get { return _viewDuplicateGVBills; }
            set
            {
                _viewDuplicateGVBills = value;
                MarkDirty();
                OnPropertyChanged("viewDuplicateGVBills");
            }
        }


        public bool viewDepRefBill
        {
            get { return _viewDepRefBill; }
            set
            {
                _viewDepRefBill = value;
                MarkDirty();
                OnPropertyChanged("viewDepRefBill");
            }
        }
        public bool viewDepRefBillCollection
        {
            get { return _viewDepRefBillCollection; }
            set
            {
                _viewDepRefBillCollection = value;
                MarkDirty();
                OnPropertyChanged("viewDepRefBillCollection");
            }
        }
        public bool viewDebitNoteSummary
        {
            get { return _viewDebitNoteSummary; }
            set
            {
                _viewDebitNoteSummary = value;
                MarkDirty();
                OnPropertyChanged("viewDebitNoteSummary");
            }
        }
        /// <summary>
        /// Exposed as viewDuplicateDepRefBill but stores _viewDepRefDuplicateDepRefBill; the
        /// notification string uses the property name.
        /// </summary>
        public bool viewDuplicateDepRefBill
        {
            get { return _viewDepRefDuplicateDepRefBill; }
            set
            {
                _viewDepRefDuplicateDepRefBill = value;
                MarkDirty();
                OnPropertyChanged("viewDuplicateDepRefBill");
            }
        }
        public bool viewPTCBill
        {
            get { return _viewPTCBill; }
            set
            {
                _viewPTCBill = value;
                MarkDirty();
                OnPropertyChanged("viewPTCBill");
            }
        }
        public bool viewDuplicatePTCBill
        {
            get { return _viewDuplicatePTCBill; }
            set
            {
                _viewDuplicatePTCBill = value;
                MarkDirty();
                OnPropertyChanged("viewDuplicatePTCBill");
            }
        }

        /// <summary>
        /// The property name is spelled viewDeliveryslipummary while the field is
        /// _viewDeliverySlipSummary; bindings and the notification use the property spelling.
        /// </summary>
        public bool viewDeliveryslipummary
        {
            get { return _viewDeliverySlipSummary; }
            set
            {
                _viewDeliverySlipSummary = value;
                MarkDirty();
                OnPropertyChanged("viewDeliveryslipummary");
            }
        }

        public bool viewVoidDeliverySlipSummary
        {
            get { return _viewVoidDeliverySlipSummary; }
            set
            {
                _viewVoidDeliverySlipSummary = value;
                MarkDirty();
                OnPropertyChanged("viewVoidDeliverySlipSummary");
            }
        }

        public bool viewPOSOrderSummary
        {
            get { return _viewPOSOrderSummary; }
            set
            {
                _viewPOSOrderSummary = value;
                MarkDirty();
                OnPropertyChanged("viewPOSOrderSummary");
            }
        }


        public bool viewOnlineSale
        {
            get { return _viewOnlineSale; }
            set
            {
                _viewOnlineSale = value;
                MarkDirty();
                OnPropertyChanged("viewOnlineSale");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Validates first, so nothing is fetched while a rule fails; the BLLException carries the
        /// formatted messages with InformationType.Validation for the caller to show.
        /// </summary>
        public void FireReport()
        {
            ValidationResults result = Validation.Validate(this);
            if (!result.IsValid)
            {
                BLLException ex = new BLLException(Utilities.FormatValidationResults(result, false), InformationType.Validation);
                throw ex;
            }

            // Exact, case-sensitive match on "V"; any other value takes the print path. Example:
            // after PrintChecked = true, _destination is "P", the test fails and the else branch
            // prints _noOfCopies copies.
            if (_destination == "V")
            {
                // Every argument after the date is a bool, so the compiler cannot catch two
                // swapped flags; this order must follow the parameter order of
                // GetDailySummaryReportData, which differs from the field declaration order.
                DailySummaryReportData salesdata = 
                    _backofficeReport.GetDailySummaryReportData(_billdate, _viewDayStatistics,
                                _viewTerminalsummary,
                                _viewCashiersummary,
                                _viewBillSummary,
                                _viewBillCollectionSummary,
                                _viewVoidBillSummary,
                                _viewVoidBillCollectionSummary,
                                _viewVoidDEPREFBillCollectionSummary,
                                _viewHoldBillSummary,
                                _viewDiscountSummary,
                                _viewDepRefBill,
                                _viewDepRefBillCollection,
                                _viewDiscountedBillSummary,
                                _viewDuplicateBillSummary,
                                _viewDepRefDuplicateDepRefBill,
                                _viewTaxSummary,
                                _viewSettlementSummary,
                                _viewSaleovertime,
                                _viewCreditNoteSummary,
                                _viewDebitNoteSummary,
                                _viewUOMWiseSaleSummary,
                                _viewGVBillsummary,
                                _viewGVBill,
                                _viewGVBillCollections,
                                _viewDuplicateGVBills,
                                _viewPTCBill,
                                _viewDuplicatePTCBill,
                                _viewDeliverySlipSummary,
                                _viewVoidDeliverySlipSummary,
                                _viewPOSOrderSummary,
                                _viewOnlineSale);
                // The data is fetched again on every call, so a second FireReport re-queries the
                // model with the current options.
                _crystalPrinter.ViewReport("Daily Summary", _reportRPTPath, salesdata, false);
            }
            else
            {
                // Same query and argument list as the view branch; a change to the arguments must
                // be made in both branches.
                DailySummaryReportData salesdata =
                    _backofficeReport.GetDailySummaryReportData(_billdate, _viewDayStatistics,
                                                                _viewTerminalsummary,
                                                                _viewCashiersummary,
                                                                _viewBillSummary,
                                                                _viewBillCollectionSummary,
                                                                _viewVoidBillSummary,
                                                                _viewVoidBillCollectionSummary,
                                                                _viewVoidDEPREFBillCollectionSummary,
                                                                _viewHoldBillSummary,
                                                                _viewDiscountSummary,
                                                                _viewDepRefBill,
                                                                _viewDepRefBillCollection,
                                                                _viewDiscountedBillSummary,
                                                                _viewDuplicateBillSummary,
                                                                _viewDepRefDuplicateDepRefBill,
                                                                _viewTaxSummary,
                                                                _viewSettlementSummary,
                                                                _viewSaleovertime,
                                                                _viewCreditNoteSummary,
                                                                _viewDebitNoteSummary,
                                                                _viewUOMWiseSaleSummary,
                                                                _viewGVBillsummary,
                                                                _viewGVBill,
                                                                _viewGVBillCollections,
                                                                _viewDuplicateGVBills,
                                                                _viewPTCBill,
                                                                _viewDuplicatePTCBill,
                                                                _viewDeliverySlipSummary,
                                                                _viewVoidDeliverySlipSummary,
                                                                _viewPOSOrderSummary,
                                                                _viewOnlineSale);
                // The copy count is passed unchanged, with no clamping here.
                _crystalPrinter.PrintReport("Sale Tree", _reportRPTPath, salesdata, _noOfCopies);
            }
        }

        /// <summary>
        /// Goes through the public setters rather than the fields, so each of the 31 flags marks
        /// the model dirty and raises its own notification, letting bound check boxes update.
        /// Example: MarkSelections(false) clears every section, and FireReport would then request
        /// data with all flags false.
        /// </summary>
        public void MarkSelections(bool isMarked)
        {
            viewDayStatistics = isMarked;
            viewTerminalsummary = isMarked;
            viewCashiersummary = isMarked;
            viewBillSummary = isMarked;
            viewBillCollectionSummary = isMarked;
            viewVoidBillSummary = isMarked;
            viewVoidBillCollectionSummary = isMarked;
            viewHoldBillSummary = isMarked;
            viewDiscountSummary = isMarked;
            viewDiscountedBillSummary = isMarked;
            viewDuplicateBillSummary = isMarked;
            viewTaxSummary = isMarked;
            viewSettlementSummary = isMarked;
            viewSaleovertime = isMarked;
            viewCreditNoteSummary = isMarked;
            viewUOMWiseSaleSummary = isMarked;
            viewGVBillsummary = isMarked;
            viewGVBill = isMarked;
            viewGVBillCollections = isMarked;
            viewDuplicateGVBills = isMarked;
            viewDepRefBill = isMarked;
            viewDepRefBillCollection = isMarked;
            viewDebitNoteSummary = isMarked;
            viewDuplicateDepRefBill = isMarked;
            viewPTCBill = isMarked;
            viewDuplicatePTCBill = isMarked;
            // Same set of flags as the constructor; a new flag has to be added here, in the
            // constructor and in both argument lists of FireReport.
            viewVoidDEPREFBillCollectionSummary = isMarked;

            viewDeliveryslipummary = isMarked;
            viewVoidDeliverySlipSummary = isMarked;

            viewPOSOrderSummary = isMarked;

            viewOnlineSale = isMarked;
        }

        /// <summary>
        /// Returns true if no of copies are enbaled
        /// </summary>
        public bool NoOfCopiesEnabled
        {
            get
            {
                // Derived from the destination rather than stored: true only while it is "P", so
                // the copy count applies only to printing.
                return _destination.ToUpper() == "P";
            }
        }
        /// <summary>
        /// Gets / Sets the print checked for destination
        /// </summary>
        public bool PrintChecked
        {
            get { return _destination.ToUpper() == "P"; }
            // Setting true switches to "P"; setting false leaves the destination unchanged, so in
            // a radio pair only the button being checked has an effect. Example: with "V",
            // PrintChecked = false keeps "V".
            set { _destination = value ? "P" : _destination; }
        }


        /// <summary>
        /// Gets / Sets the View checked for destination
        /// </summary>
        public bool ViewChecked
        {
            get { return _destination.ToUpper() == "V"; }
            // Mirror of PrintChecked for "V"; neither destination setter calls MarkDirty or
            // OnPropertyChanged, unlike the option setters.
            set { _destination = value ? "V" : _destination; }
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Left empty; the constructor and OnDispose still call both hooks.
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
