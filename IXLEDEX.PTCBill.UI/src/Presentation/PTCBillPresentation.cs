/*
 * Presents a petty cash bill model to a Windows Forms screen, forwarding most properties to the
 * IPTCBillModel and relaying its change notifications. BindToDomainModels subscribes to the model,
 * builds a two-row Payment/Receipt table behind a BindingSource whose current row writes the head
 * type back into the model, and registers the model in the container; UnbindFromDomainModels
 * removes the subscriptions and disposes the model. Get and New record the last user action, which
 * Save later reads to decide whether to raise PTCBillAdded and whether to swap in a fresh model.
 * Save checks a license session, saves, confirms to the user, may open a cash drawer, offers
 * printing and, after a create, rebinds to a new bill.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Data;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Validation;
using VeldeBex.Security;
using VeldeBex.Delivery.Proxy;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types;
using NPOS.Types.PettyCash;
using NPOS.Types.Terminal;
using IXLEDEX.PTCBill.Business;
using IXLEDEX.Report.UI;
using IXLEDEX.Report;
using VeldeBex.Windows.Forms.Printing;
using VeldeBex.Delivery;
using NPOS.LicenseHelper;
using VeldeBex.EventBroker;

namespace IXLEDEX.PTCBill.UI.Presentation
{
    [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1205:PartialElementsMustDeclareAccess", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
    public class PTCBillPresentation: PresentationModelBase
    {
        #region Application-related events

        /// <summary>
        /// Published through the application event broker under the name "PTCBillAdded" in the
        /// constructor; Save raises it with the saved bill's id after a create or an update.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PTCBillAdded;
        /// <summary>
        /// The null check skips raising the event when no handler is attached, avoiding a
        /// NullReferenceException.
        /// </summary>
        private void OnPTCBillAdded(object sender, GlobalEventArgs e)
        {
            if (PTCBillAdded != null)
                PTCBillAdded(sender, e);

        }

        #endregion

        #region Declarations

        /// <summary>
        /// Replaced inside Save after a new bill is saved, so anything holding the model must be
        /// reattached through BindToDomainModels.
        /// </summary>
        IPTCBillModel _ptcBill;
        /// <summary>
        /// Recreated on every BindToDomainModels call; its current row decides the model's
        /// PTCHeadType.
        /// </summary>
        BindingSource _PTCHeadTypeBindingSource = null;

        DataTable _PTCHeadTable = null;

        /// <summary>
        /// Holds the code of the current row of the head type table, "P" or "R" as built in
        /// BuildPTCHeadTypeDatatable.
        /// </summary>
        string _selectedHeadType = null;
       
        /// <summary>
        /// OpenCashDrawer uses its TerminalId to find a printer, and Save opens the drawer only
        /// when its CashDrawerIntegration is not empty.
        /// </summary>
        private TerminalInfo _terminal;
        
        /// <summary>
        /// Set to Update by Get and to Create by New; while it is still null, Save neither raises
        /// PTCBillAdded nor renews the model.
        /// </summary>
        private UserAction _lastAction = null;

        #endregion
        
        #region Constructor...

        public PTCBillPresentation(IPTCBillModel ptcBill)
        {
            _ptcBill = ptcBill;
            base.DisplayName = "Petty Cash Bill";

            // Looked up once per presenter from the local machine name.
            _terminal = TerminalInfo.Get(System.Environment.MachineName);
            //register events
            ApplicationEventBroker.Instance.RegisterPublisher("PTCBillAdded", this, "PTCBillAdded");

            //bind on request as ui will have to dispose of the object.
            BindToDomainModels();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The publisher is unregistered before unbinding so the broker no longer refers to this
        /// instance; unbinding also disposes the model.
        /// </summary>
        protected override void OnDispose()
        {

            //unregister events
            ApplicationEventBroker.Instance.UnregisterPublisher("PTCBillAdded", this, "PTCBillAdded");


            UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion

        #region Properties

        public int Id
        {
            get { return _ptcBill.PTCBillId; }
        }

        /// <summary>
        /// The validation router sends errors for this property to the BillNo rules of
        /// PTCBillModel; there is no setter because the number comes from the model.
        /// </summary>
        [VABPropertyValidationRouter(typeof(PTCBillModel), "BillNo")]
        public string BillNo
        {
            get { return _ptcBill.BillNo; }
        }

        [VABPropertyValidationRouter(typeof(PTCBillModel), "BillDate")]
        public DateTime BillDate
        {
            get { return _ptcBill.BillDate; }
            set { _ptcBill.BillDate = value; }
        }

        [VABPropertyValidationRouter(typeof(PTCBillModel), "PTCHead")]
        public PTCHeadInfo PTCHead
        {
            get { return _ptcBill.PTCHead; }
        }

        /// <summary>
        /// The setter stores the value only; the model's PTCHeadType is changed by the binding
        /// source's CurrentChanged handler instead.
        /// </summary>
        public string SelectedPTCHeadType
        {
            get { return _selectedHeadType; }
            set
            {
                _selectedHeadType = value;
                
            }
        }

        [VABPropertyValidationRouter(typeof(PTCBillModel), "Remarks")]
        public string Remarks
        {
            get { return _ptcBill.Remarks; }
            set { _ptcBill.Remarks = value; }
        }

        [VABPropertyValidationRouter(typeof(PTCBillModel), "Amount")]
        public decimal Amount
        {
            get { return _ptcBill.Amount; }
            set { _ptcBill.Amount = value; }
        }

        [VABPropertyValidationRouter(typeof(PTCBillModel), "NoOfPrints")]
        public int  NoOfPrints
        {
            get { return _ptcBill.NoOfPrints; }
        }

        public BindingSource PTCHeadTypeList
        {
            get { return _PTCHeadTypeBindingSource; }
        }

        [VABPropertyValidationRouter(typeof(PTCBillModel), "RefDocNo")]
        public string RefDocNo
        {
            get { return _ptcBill.RefDocNo; }
            set { _ptcBill.RefDocNo = value; }
        }

        public DateTime? RefDocDate
        {
            get { return _ptcBill.RefDocDate; }
            set { _ptcBill.RefDocDate = value; }
        }

        /// <summary>
        /// Dirty state is read from the model, while the protected setter writes only to the base
        /// class.
        /// </summary>
        public override bool IsDirty
        {
            get { return _ptcBill.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        public int SessionId
        {
            get { return _ptcBill.SessionId; }
            set { 
                _ptcBill.SessionId = value;
                
            }
        }
        
        #endregion

        #region Public methods

        /// <summary>
        /// fills the object based on filter criteria
        /// </summary>
        /// <param name="criteria"></param>
        public void Get(FilterCriteria criteria)
        {
            //cache action
            _lastAction = new UserAction(UserActions.Update, null);

            //delegate action to the properties
            _ptcBill.Get(criteria);

            // A head type of "A" is turned into "P"; then "A" or "P" selects the first table row
            // (Payment) and any other code the last row (Receipt), e.g. a fetched "R" leads to
            // MoveLast and stays "R". A change of position raises CurrentChanged, which writes the
            // row's code back into the model.
            if (_ptcBill.PTCHeadType == "A")
                _ptcBill.PTCHeadType = "P";

            if (_ptcBill.PTCHeadType == "A" || _ptcBill.PTCHeadType == "P")
                _PTCHeadTypeBindingSource.MoveFirst();
            else
                _PTCHeadTypeBindingSource.MoveLast();

            // TypeEnabled depends on the head's Mode, which the fetched bill may have changed.
            OnPropertyChanged("TypeEnabled");

            // A read-only bill is still loaded and bound; the user only sees the reason, and
            // SaveEnabled turns false.
            if (_ptcBill.IsReadOnly)
            {
                WindowsHelper.ShowReadOnlyInstanceMessage(_ptcBill.ReadOnlyReason);
            }

            // Lets the form rebind its controls to the freshly loaded values.
            OnDataBindingChanged();
        }

        public void LookupPTCHead()
        {
            LookupManager pickUp = new LookupManager();

            pickUp.Show(ApplicationLookups.PTCHeadLookup, LookupSelectionModes.SingleSelect);

            // Closing the lookup without a selection leaves the bill unchanged.
            if (pickUp.GetSelection().Length == 0) return;

            DataRow row = pickUp.GetSelection()[0];

            if (row == null) return;

             // The head is assigned by its id as text; the model fills PTCHead and its type from
             // it.
             _ptcBill.AssignPTCHead(DBValueToCLRConverter.ToString(row["PTCHeadId"]));

            // Same type mapping and row selection as in Get, so the Payment/Receipt choice follows
            // the newly chosen head.
            if (_ptcBill.PTCHeadType == "A")
                _ptcBill.PTCHeadType = "P";

            if (_ptcBill.PTCHeadType == "A" || _ptcBill.PTCHeadType == "P")
                _PTCHeadTypeBindingSource.MoveFirst();
            else
                _PTCHeadTypeBindingSource.MoveLast();

            OnPropertyChanged("TypeEnabled");
        }

        /// <summary>
        /// creates a new petty cash bill
        /// </summary>
        public void New()
        {
            // Recording Create makes Save swap in a new empty bill after this one is saved.
            _lastAction = new UserAction(UserActions.Create, null);

            _ptcBill.New();

            OnDataBindingChanged();
        }

        /// <summary>
        /// thows RuleViolationException
        /// or DataConcurrencyException
        /// </summary>
        public bool Save()
        {
            // Each connection setting stays an empty string when the application context lacks it.
            string token = string.Empty;
            string servMachineName = string.Empty;
            string servPort = string.Empty;
            string domain = string.Empty;
            string domainUserName = string.Empty;
            string domainPassword = string.Empty;

            if (VeldeBex.AppContext.HasSettings<string>("TOKEN"))
                token = VeldeBex.AppContext.GetSetting<string>("TOKEN");

            if (VeldeBex.AppContext.HasSettings<string>("SERVERMACHINENAME"))
                servMachineName = VeldeBex.AppContext.GetSetting<string>("SERVERMACHINENAME");

            if (VeldeBex.AppContext.HasSettings<string>("SERVERPORT"))
                servPort = VeldeBex.AppContext.GetSetting<string>("SERVERPORT");

            if (VeldeBex.AppContext.HasSettings<string>("DOMAIN"))
                domain = VeldeBex.AppContext.GetSetting<string>("DOMAIN");

            if (VeldeBex.AppContext.HasSettings<string>("DOMAINUSERNAME"))
                domainUserName = VeldeBex.AppContext.GetSetting<string>("DOMAINUSERNAME");

            if (VeldeBex.AppContext.HasSettings<string>("DOMAINPASSWORD"))
                domainPassword = VeldeBex.AppContext.GetSetting<string>("DOMAINPASSWORD");


            // The session check must pass before anything is saved.
            string retVal = POSLicenseHelper.Instance.CheckSession(token, servMachineName, servPort,
                                                                   domain, domainUserName, domainPassword);
            // Only a result starting with "100" lets saving go on. A result starting with "010"
            // shows the error and ends the process with exit code 0; any other prefix shows the
            // error and returns false without saving. The message comes from GetErrorDetails with
            // the prefix parsed as an int, e.g. "010" gives 10.
            if (retVal.Substring(0, 3) != "100")
            {
                if (retVal.Substring(0, 3) == "010")
                {
                    WindowsHelper.ShowMessage(POSLicenseHelper.Instance.GetErrorDetails(Convert.ToInt32(retVal.Substring(0, 3))),
                                              MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
                else
                {
                    WindowsHelper.ShowMessage(POSLicenseHelper.Instance.GetErrorDetails(Convert.ToInt32(retVal.Substring(0, 3))),
                                              MessageBoxIcon.Error);
                    return false;
                }
            }
            // As the summary says, rule or concurrency exceptions from the model propagate to the
            // caller here, before any event, message, drawer or print step runs.
            _ptcBill.Save(true);

            // Subscribers receive the id of the bill just saved, for both new and edited bills.
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Create || _lastAction.Action == UserActions.Update)
                    OnPTCBillAdded(this, new GlobalEventArgs(Id));
            }

            // to inform user transaction is done & cash drawer would be opened
            WindowsHelper.ShowMessage(string.Format("Petty Cash Transaction No. '{0}' generated successfully.", _ptcBill.BillNo), 
                                                MessageBoxIcon.Information, MessageBoxButtons.OK);

            //Opening CashDrawer...
            string failureReason = string.Empty;
            // The drawer is opened after the confirmation message has been dismissed.
            if (!string.IsNullOrEmpty(_terminal.CashDrawerIntegration))
                OpenCashDrawer(out failureReason);

            // The id is taken before printing so both the print call and the print count update
            // use the saved bill.
            int iPTCBillId = _ptcBill.PTCBillId;

            //ask user to print
            try
            {
                // On Yes, one copy is printed and the stored print count is raised by one; an
                // exception from either is logged and shown, and Save still returns true.
                if (WindowsHelper.ShowMessage("Do you want to print the bill?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Report.UI.TerminalPrintManager.Print(ReportType.PTCBill, iPTCBillId, true, 1);
                    _ptcBill.IncrementPrintCount(iPTCBillId, 1);
                }
            }
            catch (Exception ex)
            {
                    Logger.LogToFile("Error while printing PTC Bill...");
                    Logger.LogError(ex);
                    string msg = "Error occured while printing the bill. Reason is specified below. For detailed error information, refer the log file." + Environment.NewLine +
                                   Environment.NewLine +
                                   ex.GetType().Name + ": " + ex.Message;
                    WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }

            // Only after a create is the saved model disposed through UnbindFromDomainModels and a
            // new one resolved from the container, started with New and bound, leaving the form
            // ready for the next bill. _lastAction stays Create, so each later save renews again,
            // while an update keeps the current model.
            if (_lastAction != null)
            {
                //as part of new bill save, create a new instance of the petty cash bill
                if (_lastAction.Action == UserActions.Create)
                {
                    //then create a new object
                    UnbindFromDomainModels();

                    _ptcBill = VeldeBex.Unity.Instance.Resolve<IPTCBillModel>();
                    _ptcBill.New();
                    BindToDomainModels();

                    OnDataBindingChanged();
                }
            }
            return true;
        }

        #endregion

        #region Property buddies

        /// <summary>
        /// True only when the selected head's Mode is "A"; Get and LookupPTCHead raise its change
        /// notice.
        /// </summary>
        public bool TypeEnabled
        {
            get
            {
                //when "A", then only enable...
                if (_ptcBill.PTCHead.Mode == "A")
                    return true;

                return false;
            }
        }

        /// <summary>
        /// A user with edit or create rights may save, and only while the bill is not read-only;
        /// with neither right the result is false.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (AuthorizationRules.CanEditObject(typeof(PTCBillModel)))
                    return (_ptcBill.IsReadOnly ? false : true);
                else if (AuthorizationRules.CanCreateObject(typeof(PTCBillModel)))
                    return (_ptcBill.IsReadOnly ? false : true);
                else
                    return false;
            }
        }
        #endregion

        /// <summary>
        /// The bill date can be edited only on a bill that has not been saved yet.
        /// </summary>
        public bool PTCBillDateEnabled
        {
            get { return _ptcBill.IsNew; }
        }

        #region Databinding methods

        /// <summary>
        /// The CurrentChanged handler is attached before DataSource is set, so a current-row change
        /// raised by that assignment already updates the model. The model is registered by name
        /// with an externally controlled lifetime, so the container does not own it, and each
        /// rebind registers the newest model under the same name.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_ptcBill == null) return;

            _ptcBill.PropertyChanged += _ptcBill_PropertyChanged;

            BuildPTCHeadTypeDatatable();

            _PTCHeadTypeBindingSource = new BindingSource();
            this._PTCHeadTypeBindingSource.CurrentChanged += new EventHandler(_PTCHeadTypeBindingSource_CurrentChanged);
            _PTCHeadTypeBindingSource.DataSource = _PTCHeadTable;

            //register one instance of the current ptc bill model
            VeldeBex.Unity.Instance.RegisterInstance("CurrentPTCBillModelInstance", _ptcBill, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// The model is disposed and set to null here; the binding source keeps its old table until
        /// BindToDomainModels replaces it.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_ptcBill == null) return;

            _ptcBill.PropertyChanged -= _ptcBill_PropertyChanged;

            _PTCHeadTypeBindingSource.CurrentChanged -= new EventHandler(_PTCHeadTypeBindingSource_CurrentChanged);
            _ptcBill.Dispose();
            _ptcBill = null;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Model property changes are raised again under the same name, so bindings on this
        /// presenter refresh.
        /// </summary>
        void _ptcBill_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Reads the PTCHeadType column of the selected row, stores it, copies it into the model
        /// and announces SelectedPTCHeadType.
        /// </summary>
        void _PTCHeadTypeBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if(_PTCHeadTypeBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_PTCHeadTypeBindingSource.Current).Row;
                _selectedHeadType = DBValueToCLRConverter.ToString(row["PTCHeadType"]);
                _ptcBill.PTCHeadType = _selectedHeadType;

                OnPropertyChanged("SelectedPTCHeadType");
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds a fresh table on each call. The row order matters: Payment must stay first and
        /// Receipt last, because Get and LookupPTCHead choose rows with MoveFirst and MoveLast.
        /// </summary>
        public DataTable BuildPTCHeadTypeDatatable()
        {
            _PTCHeadTable = new DataTable();

            _PTCHeadTable.Columns.Add("PTCHeadType");
            _PTCHeadTable.Columns.Add("PTCHeadTypeDisplay");

            DataRow dr1 = _PTCHeadTable.NewRow();
            DataRow dr2 = _PTCHeadTable.NewRow();

            dr1["PTCHeadType"] = "P";
            dr1["PTCHeadTypeDisplay"] = "Payment";

            dr2["PTCHeadType"] = "R";
            dr2["PTCHeadTypeDisplay"] = "Receipt";


            _PTCHeadTable.Rows.Add(dr1);
            _PTCHeadTable.Rows.Add(dr2);

            return _PTCHeadTable;
        }

        /// <summary>
        /// Uses the default printer unless the terminal has a Misc category report entry with a
        /// non-empty printer name. Returns false with a reason and a log entry when no printer name
        /// is found, otherwise true.
        /// </summary>
        private bool OpenCashDrawer(out string failureReason)
        {
            failureReason = string.Empty;

            //determine what the printer should be, if info exists in TerminalReportInfo
            string printerName = VeldeBex.AppContext.DefaultPrinter;
            TerminalReportInfo printer = TerminalReportInfo.Get(_terminal.TerminalId, ReportCategory.Misc);
            if (printer.HasValue)
            {
                if (!String.IsNullOrEmpty(printer.PrinterName))
                    printerName = printer.PrinterName;
            }

            // A short fixed control string is sent straight to the chosen printer rather than a
            // printed document.
            if (!String.IsNullOrEmpty(printerName))
            {
                //formulate proper bytestream
                string msg = Convert.ToChar(27).ToString() +
                             "p" +
                             Convert.ToChar(0).ToString() +
                             Convert.ToChar(25) +
                             Convert.ToChar(250);

                //print...
                TextPrinter.SendStringToPrinter(printerName, msg);
            }
            else
            {
                failureReason = "No printer found.";
                Logger.LogToFile("PTC: No printer found. Unable to open cashdrawer.");
                return false;
            }

            return true;
        }

        #endregion
    }

}
