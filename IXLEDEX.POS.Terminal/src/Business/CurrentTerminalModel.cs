/*
 * Keeps an in-memory picture of the POS terminal running on this machine and drives its
 * cash-session lifecycle. Initialize resolves the terminal data-access service and loads the
 * terminal row matched by machine name, inserting a default row first if none exists. The row
 * fills the session, stock point, device, document-scheme and mode properties. SetOpeningAmt,
 * SetClosingAmt, CreateSession and the close methods check permissions and business rules, write
 * through the data layer, then reload or refetch state. The open session is also shared through
 * the "SessionInfo" application setting, which CreateSession adds, ClosePOSSession removes and
 * CloseSession and RefreshSession read.
 */
namespace IXLEDEX.POS.Terminal.Business
{
    #region Using Directives

    using System.Collections.Generic;
    using System;
    using System.Data;
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Security;
    using NPOS.Types.Security;
    using IXLEDEX.POS.Terminal.DataAccess;
    using NPOS.Types.DocNumberingScheme;
    using System.Reflection;
    using NPOS.Types.Terminal;
    using IXLEDEX.Security.Business;
    using Microsoft.Practices.Unity;
    using AppContext = VeldeBex.AppContext;
    using ITerminalDataAccess = IXLEDEX.POS.Terminal.DataAccess.ITerminalDataAccess;

    #endregion //Using Directives

    /// <summary>
    /// Business object for the local terminal; almost every setter is private and runs only inside
    /// Load, so outside callers change state through the public methods, apart from RFIDPort,
    /// VFDPort and the tracking properties.
    /// </summary>
    [Serializable()]
    public class CurrentTerminalModel : BusinessObjectBase, ICurrentTerminal
    {
        #region Declaration Section

        private int _terminalId;
        private string _terminalName;
        private string _initial;
        private int _billsOnHold;
        private bool _isActive;

        private bool _isPOSAllowed;
        private bool _isBackOfficeAllowed;
        private bool _isAdminAllowed;
        private bool _isSessionOpen;
        /// <summary>
        /// Backs LoginDate; ChangeDate writes it directly, while Load sets it to
        /// AppContext.CurrentDate on every reload.
        /// </summary>
        private DateTime _loginDate;

        /// <summary>
        /// Filled by Load from the terminal row's CurrentPOSSessionId, and refetched after opening
        /// or closing amounts are written, so the amounts and status on it stay current.
        /// </summary>
        private POSSessionInfo _currentSession;
        private POSSessionInfo _lastSession;
        private StockPointInfo _stockPoint;

        private int _creatorId = default;
        private string _creatorName = default;
        private DateTime _createdOn;
        private int _modifierId = default;
        private string _modifierName = default;
        private DateTime _modifiedOn;
        private string _machineName;
        private string _lastBillNo;
        private int? _lastBillId;

        /// <summary>
        /// This flag, the weighing-machine flag and the CRM flag are assigned straight to their
        /// fields in Load and have getter-only properties, so they raise no property-changed
        /// notification.
        /// </summary>
        private bool _isPlutusInstalled;
        private bool _isWeighingMachineIntegrated;
        private string _plutusVersion;
        private string _weighingMachineSeparator;

        private string _RFIDPort;
        private string _VFDPort;

        private VFDSettingInfo _vfdSetting;
        private POSMode _posMode;
        private DocSchemeInfo _posDocScheme;
        private DocSchemeInfo _deliverySlipDocScheme;
        private bool _popupDocScheme;
        private bool _popupRptTemplate;
        private bool _isCRMIntegrated;
        private string _CRMIntegrationShortCode;

        private string _cashDrawerIntegration;

        /// <summary>
        /// Resolved in Initialize; every data read and write goes through it, so no other member
        /// works before Initialize has run.
        /// </summary>
        private ITerminalDataAccess _DAL = default;
        private const string ModuleShortCode = "";
        /// <summary>
        /// Session id used only by CloseSession for the amount checks; it is taken from the
        /// "SessionInfo" setting when present and otherwise keeps its previous value, which starts
        /// at zero.
        /// </summary>
        private int _sessionId;

        #endregion //Declaration Section

        #region Factory Methods

        protected override void Initialize()
        {
            // The data layer has to be resolved before LoadData, because LoadData queries through
            // it straight away.
            _DAL = Unity.Instance.Resolve<ITerminalDataAccess>();

            // The machine name is the lookup key for this terminal's row; it is reused each time
            // the terminal is reloaded after a session change.
            _machineName = Environment.MachineName;

            // Loads the matching terminal row or creates one, so afterwards the model always holds
            // a terminal.
            LoadData(new FilterCriteria("TerminalName = '" + _machineName + "'"));
        }

        #endregion //Factory Methods

        #region Public Properties

        public int TerminalId
        {
            get { return GetProperty<int>("TerminalId", _terminalId, 0); }
            private set { SetProperty<int>("TerminalId", ref _terminalId, value); }
        }

        public string TerminalName
        {
            get { return GetProperty<string>("TerminalName", _terminalName, ""); }
            private set { SetProperty<string>("TerminalName", ref _terminalName, value); }
        }

        public string Initial
        {
            get { return GetProperty<string>("Initial", _initial, ""); }
            private set { SetProperty<string>("Initial", ref _initial, value); }
        }

        public bool IsActive
        {
            get { return GetProperty<bool>("IsActive", _isActive, false); }
            private set { SetProperty<bool>("IsActive", ref _isActive, value); }
        }

        public bool IsPOSAllowed
        {
            get { return GetProperty<bool>("IsPOSAllowed", _isPOSAllowed, false); }
            private set { SetProperty<bool>("IsPOSAllowed", ref _isPOSAllowed, value); }
        }

        public bool IsBackOfficeAllowed
        {
            get { return GetProperty<bool>("IsBackOfficeAllowed", _isBackOfficeAllowed, false); }
            private set { SetProperty<bool>("IsBackOfficeAllowed", ref _isBackOfficeAllowed, value); }
        }

        public bool IsAdminAllowed
        {
            get { return GetProperty<bool>("IsAdminAllowed", _isAdminAllowed, false); }
            private set { SetProperty<bool>("IsAdminAllowed", ref _isAdminAllowed, value); }
        }

        public bool IsSessionOpen
        {
            get { return GetProperty<bool>("IsSessionOpen", _isSessionOpen, false); }
            private set { SetProperty<bool>("IsSessionOpen", ref _isSessionOpen, value); }
        }

        public DateTime LoginDate
        {
            // With no stored value this falls back to the application's login date rather than to
            // DateTime.MinValue.
            get { return GetProperty<DateTime>("LoginDate", _loginDate, AppContext.LoginDate); }
            private set { SetProperty<DateTime>("LoginDate", ref _loginDate, value); }
        }

        //Billing Session/Delivery Slip Session
        public POSSessionInfo CurrentSession
        {
            get { return GetProperty<POSSessionInfo>("CurrentSession", _currentSession, null); }
            private set { SetProperty<POSSessionInfo>("CurrentSession", ref _currentSession, value); }
        }

        public POSSessionInfo LastSession
        {
            get { return GetProperty<POSSessionInfo>("LastSession", _lastSession, null); }
            private set { SetProperty<POSSessionInfo>("LastSession", ref _lastSession, value); }
        }

        public StockPointInfo StockPoint
        {
            get { return GetProperty<StockPointInfo>("StockPoint", _stockPoint, null); }
            private set { SetProperty<StockPointInfo>("StockPoint", ref _stockPoint, value); }
        }

        public string CashierName
        {
            // Read live from the signed-in user on each call, and assumes AppContext.User is an
            // NPOSUser.
            get { return (AppContext.User as NPOSUser).UserFullName; }
        }

        public int? LastBillId
        {
            get { return GetProperty<int?>("LastBillId", _lastBillId, null); }
            private set { SetProperty<int?>("LastBillId", ref _lastBillId, value); }
        }

        public string LastBillNo
        {
            get { return GetProperty<string>("LastBillNo", _lastBillNo, ""); }
            private set { SetProperty<string>("LastBillNo", ref _lastBillNo, value); }
        }

        public bool IsPlutusInstalled
        {
            // Computed in Load by IsPlutusAvailable and not stored in the terminal row itself.
            get { return _isPlutusInstalled; }
        }

        public string PlutusVersion
        {
            get { return GetProperty<string>("PlutusVersion", _plutusVersion, ""); }
            private set { SetProperty<string>("PlutusVersion", ref _plutusVersion, value); }
        }

        public bool IsCRMIntegrated
        {
            get { return _isCRMIntegrated; }
        }

        public string CRMIntegrationShortCode
        {
            get { return GetProperty<string>("CRMIntegrationShortCode", _CRMIntegrationShortCode, ""); }
            private set { SetProperty<string>("CRMIntegrationShortCode", ref _CRMIntegrationShortCode, value); }
        }

        public string RFIDPort
        {
            get { return GetProperty<string>("RFIDPort", _RFIDPort, ""); }
            // Public setter, unlike most properties here; a value written here is replaced by the
            // stored port the next time Load runs, and UpdateCurrentTerminalDeviceConfig is what
            // writes the port to the database.
            set { SetProperty<string>("RFIDPort", ref _RFIDPort, value); }
        }

        public bool IsWeighingMachineIntegrated
        {
            get { return _isWeighingMachineIntegrated; }
        }

        public string WeighingMachineSeparator
        {
            get { return GetProperty<string>("WeighingMachineSeparator", _weighingMachineSeparator, ""); }
            private set { SetProperty<string>("WeighingMachineSeparator", ref _weighingMachineSeparator, value); }
        }

        public string VFDPort
        {
            get { return GetProperty<string>("VFDPort", _VFDPort, ""); }
            set { SetProperty<string>("VFDPort", ref _VFDPort, value); }
        }

        public VFDSettingInfo VFDSetting	
        {
            get { return GetProperty<VFDSettingInfo>("VFDSetting", _vfdSetting, null); }
            private set { SetProperty<VFDSettingInfo>("VFDSetting", ref _vfdSetting, value); }
        }

        public POSMode POSMode	
        {
            // An unset mode reads as Billing, which matches Load treating a missing POSMode code
            // as "P".
            get { return GetProperty<POSMode>("POSMode", _posMode, POSMode.Billing); }
            private set { SetProperty<POSMode>("POSMode", ref _posMode, value); }
        }

        public DocSchemeInfo POSDocScheme
        {
            get { return GetProperty<DocSchemeInfo>("POSDocScheme", _posDocScheme, null); }
            private set { SetProperty<DocSchemeInfo>("POSDocScheme", ref _posDocScheme, value); }
        }

        public DocSchemeInfo DeliverySlipDocScheme
        {
            get { return GetProperty<DocSchemeInfo>("DeliverySlipDocScheme", _deliverySlipDocScheme, null); }
            private set { SetProperty<DocSchemeInfo>("DeliverySlipDocScheme", ref _deliverySlipDocScheme, value); }
        }

        public bool PopupDocScheme
        {
            get { return GetProperty<bool>("PopupDocScheme", _popupDocScheme, false); }
            private set { SetProperty<bool>("PopupDocScheme", ref _popupDocScheme, value); }
        }

        public bool PopupRptTemplate
        {
            get { return GetProperty<bool>("PopupRptTemplate", _popupRptTemplate, false); }
            private set { SetProperty<bool>("PopupRptTemplate", ref _popupRptTemplate, value); }
        }

        public string CashDrawerIntegration
        {
            get { return GetProperty<string>("CashDrawerIntegration", _cashDrawerIntegration, ""); }
            private set { SetProperty<string>("CashDrawerIntegration", ref _cashDrawerIntegration, value); }
        }

        #endregion //Public Properties

        #region Public Methods

        /// <summary>
        /// Moves the login date without going through SetProperty; the change notification raised
        /// is named "CurrentDate", not "LoginDate".
        /// </summary>
        public void ChangeDate(DateTime date)
        {
            this._loginDate = date;
            OnPropertyChanged("CurrentDate");
        }

        /// <summary>
        /// Records the opening cash for the current session after a mode-specific permission check,
        /// then refetches the session so its figures reflect the write.
        /// </summary>
        public void SetOpeningAmt(decimal? openingAmt)
        {
            // Billing and Counter terminals check different operation names, matching the separate
            // rules that AddMemberAuthorizationRulesForType registers for each mode; a
            // DeliverySlip terminal gets no permission check here.
            if (this.POSMode == POSMode.Billing)
            {
                if(!IsExecuteAllowed("POSOpeningAmtEntry"))
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Opening amount entry"));
            }

            if (this.POSMode == POSMode.Counter)
            {
                if (!IsExecuteAllowed("OpeningAmtEntry"))
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Opening amount entry"));
            }

            // A null amount is refused here, before the sign check, because the lifted comparison
            // below is false for null.
            if (!openingAmt.HasValue)
                throw new BLLException(string.Format("Please provide an opening amount."));

            if (openingAmt < 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_NegativeOpeningAmount")));

            // Needs an open current session, since the write is keyed on its POSSessionId.
            _DAL.SetOpeningAmt(this._currentSession.POSSessionId, openingAmt);

            // Reassigning through the property, rather than the field, raises the change
            // notification for CurrentSession.
            this.CurrentSession = POSSessionInfo.Get(this._currentSession.POSSessionId);
        }

        /// <summary>
        /// Returns the first "Opening" payment-mode row's amount for the session, or null when no
        /// opening amount has been recorded; CloseSession relies on that null.
        /// </summary>
        public decimal? GetOpeningAmount(int posSessionId)
        {
            decimal? openingAmt = null;
            DataSet dstBelroZaMOP = null;

            // The table holds several kinds of entries, so the Source filter picks out only
            // opening entries for this session.
            dstBelroZaMOP = this._DAL.GetBelroZaMOP(null, new FilterCriteria("Source = 'Opening' and POSSessionId = " + posSessionId), null);

            if (dstBelroZaMOP.Tables[0].Rows.Count > 0)
                openingAmt = DBValueToCLRConverter.ToDecimal(dstBelroZaMOP.Tables[0].Rows[0]["Amount"]);

            return openingAmt;
        }

        /// <summary>
        /// Totals every "Closing" row for the session, so closing cash can be entered as several
        /// lines: rows of 500 and 250 give 750; with no rows the result stays null.
        /// </summary>
        public decimal? GetClosingAmount(int posSessionId)
        {
            decimal? closingAmt = null;
            DataSet dstBelroZaMOP = null;
            DataTable dtBelroZaMOP = null;

            dstBelroZaMOP = this._DAL.GetBelroZaMOP(null, new FilterCriteria("Source = 'Closing' and POSSessionId = " + posSessionId), null);
            dtBelroZaMOP = dstBelroZaMOP.Tables[0];

            // DataTable.Compute returns DBNull or a boxed number, which the converter turns into a
            // decimal.
            if (dtBelroZaMOP.Rows.Count > 0)
                closingAmt = DBValueToCLRConverter.ToDecimal(dtBelroZaMOP.Compute("Sum(Amount)", ""));

            return closingAmt;
        }

        /// <summary>
        /// Mirrors SetOpeningAmt for the closing figure, with the same per-mode permission check,
        /// negative-amount rejection and session refetch.
        /// </summary>
        public void SetClosingAmt(decimal? closingAmt)
        {
            if (this.POSMode == POSMode.Billing)
            {
                if (!IsExecuteAllowed("POSClosingAmtEntry"))
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Closing amount entry"));
            }

            if (this.POSMode == POSMode.Counter)
            {
                if (!IsExecuteAllowed("ClosingAmtEntry"))
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Closing amount entry"));
            }

            // There is no HasValue check here, so a null closing amount is passed to the data
            // layer as it is.
            if (closingAmt < 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_NegativeClosingAmount")));

            _DAL.SetClosingAmt(this._currentSession.POSSessionId, closingAmt);

            this.CurrentSession = POSSessionInfo.Get(this._currentSession.POSSessionId);
        }

        public void OpenCashDrawer()
        {
            throw new NotImplementedException();
        }

        public void SetPOSPrinter(string printerName)
        {
            throw new NotImplementedException();
        }

        public void LockTerminal()
        {
            throw new NotImplementedException();
        }

        public void UnLockTerminal()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Opens a new cash session for this terminal on the current business date, then reloads
        /// the terminal so CurrentSession holds the new session.
        /// </summary>
        public void CreateSession()
        {
            int sessionId;

            // Delivery-slip terminals never hold a cash session; the close methods refuse them in
            // the same way.
            if (this.POSMode == POSMode.DeliverySlip)
                throw new BLLException("Session cannot be created for delivery slip terminal.");

            // Only one session can be open at a time on a terminal.
            if (this.CurrentSession.HasValue)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_SessionAlreadyOpen")));

            // Builds a filter for settlements dated today whose status is 'S'; any match means the
            // day is settled and no new session may start.
            string filter = Utilities.CreateSQLDateFilter("StlmFor", "=", AppContext.CurrentDate, false);

            //Check if the day has already settled
            filter += " and Status = 'S'";

            if (_DAL.GetPOSSettlements(null, new FilterCriteria(filter), null).Tables[0].Rows.Count > 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_SettlementAlreadyDoneForTheDay")));

            // The new session is created with status "O" for today's date and the signed-in user
            // as opener.
            sessionId = _DAL.CreateSession(_terminalId, "O", AppContext.CurrentDate, (AppContext.User as NPOSUser).UserId.Value);

            // The data layer sets the terminal's CurrentPOSSessionId, so a reload is how the model
            // picks up the new session.
            LoadData(new FilterCriteria("TerminalName = '" + _machineName + "'"));

            // Must follow the reload so the published setting carries the new session and not the
            // earlier one; CloseSession and RefreshSession read it back.
            AppContext.AddSetting<POSSessionInfo>("SessionInfo", this.CurrentSession);
        }

        /// <summary>
        /// Normal close: the session must have both an opening and a closing amount recorded before
        /// it can be closed.
        /// </summary>
        public void CloseSession()
        {
            int isBlindClose = 0;

            if (this.POSMode == POSMode.DeliverySlip)
                throw new BLLException("Not a valid operation for delivery slip terminal.");

            // The session id comes from the shared setting; when the setting is absent, _sessionId
            // keeps whatever it held before.
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                this._sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;

            // Both lookups return null when nothing is recorded, so either missing amount stops
            // the close.
            decimal? openingAmt = GetOpeningAmount(this._sessionId);
            decimal? closingAmt = GetClosingAmount(this._sessionId);

            if (openingAmt == null || closingAmt == null)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_OpeningAndClosingAmt_Check")));

            // Passes 0 to mark the close as not blind.
            ClosePOSSession(isBlindClose);
        }

        /// <summary>
        /// Closes without requiring recorded opening or closing amounts, but only when the
        /// AllowBlindSessionClosure policy is on.
        /// </summary>
        public void CloseSessionBlind()
        {
            if (this.POSMode == POSMode.DeliverySlip)
                throw new BLLException("Not a valid operation for delivery slip terminal.");

            // The policy value is read as text and converted, so any value Convert.ToBoolean
            // cannot read raises an exception instead of refusing the close.
            if (!Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowBlindSessionClosure")))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_BlindZOut_NotAllowed")));

            // Passing 1 records the close as blind.
            int isBlindClose = 1;

            ClosePOSSession(isBlindClose);
        }

        /// <summary>
        /// This method should be called whenever a bill is saved, printed, or deleted or when the session is Opened for the first time.
        /// This ensures that every time the user goes to the main page, the last-bill-no and last-bill-id will contain the latest value,
        /// though navigating to a different page.
        /// </summary>
        public void UpdateLastBillNoInCurrentTerminal(int billId, string billNo)
        {
            this.LastBillId = billId;
            this.LastBillNo = billNo;
        }

        /// <summary>
        /// This method is intended to be used for retrieving the last-billNo and last-billId
        /// just in case the user switch between menus. This also resolves the issue where if
        /// the user tries to close the Z-Out, the last-billno would show a blank value, and if
        /// Z-Out was not completed, the login date could also be updated even though Z-Out
        /// was not actually performed.
        /// 
        /// NOTE: this should be called only once by the sale master view model and only when the POS mode is Billing.
        /// For other Modes, the invoker should set it manually.
        /// </summary>
        public void SetLastBillInCurrentTerminalOnStartup()
        {
            // Delivery-slip terminals track only a slip number, so LastBillId is left as it was in
            // that mode.
            if (this.POSMode == POSMode.DeliverySlip)
                this.LastBillNo = this._DAL.GetLastSlipNoInCurrentTerminal(this.TerminalId);

            else
            {
                DataSet dstLastBillInCurrentTerminal = this._DAL.GetLastBillInCurrentTerminal(this.TerminalId);

                if (dstLastBillInCurrentTerminal.Tables[0].Rows.Count > 0)
                {
                    LastBillId = DBValueToCLRConverter.ToNullableInt(dstLastBillInCurrentTerminal.Tables[0].Rows[0]["POSBillId"]);
                    LastBillNo = DBValueToCLRConverter.ToString(dstLastBillInCurrentTerminal.Tables[0].Rows[0]["BillNo"]);
                }
            }
        }

        /// <summary>
        /// Counts held bills for this terminal only, by filtering on its id.
        /// </summary>
        public int GetNumberofBillsOnHold()
        {
            return this._DAL.GetNoOfBillsOnHold(new FilterCriteria("TerminalId=" + this._terminalId));
        }

        /// <summary>
        /// Asks the database for the current session's status, so a session closed elsewhere is
        /// detected even while this model still holds it as open; "C" means closed.
        /// </summary>
        public bool IsSessionClosed()
        {
            // Needs a current session; only the id and status columns are fetched.
            DataSet dstPOSSessionInfo = this._DAL.GetPOSSessionInfo(new ColumnList(new string[] { "POSSessionId", "Status" }), new FilterCriteria("POSSessionId = " + this._currentSession.POSSessionId), null);

            if (dstPOSSessionInfo.Tables.Count > 0)
                return DBValueToCLRConverter.ToString(dstPOSSessionInfo.Tables[0].Rows[0]["Status"]) == "C";
            else
                return false;
        }

        /// <summary>
        /// Reloads the session from the shared "SessionInfo" setting, or uses session id 0 when no
        /// setting exists.
        /// </summary>
        public void RefreshSession()
        {
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                // Assigns the field directly, so no property-changed notification is raised for
                // CurrentSession.
                this._currentSession = POSSessionInfo.Get(AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId);
            }
            else
            {
                this._currentSession = POSSessionInfo.Get(0);
            }
        }

        /// <summary>
        /// Saves the RFID and VFD ports for this terminal and reloads it; the dictionary must
        /// contain both the "RFID" and "VFD" keys, or the indexer throws KeyNotFoundException.
        /// </summary>
        public void UpdateCurrentTerminalDeviceConfig(Dictionary<string, string> terminalDevices)
        {
            // An empty dictionary is refused with a clearer message before the key lookups run.
            if (terminalDevices.Count == 0)
                throw new BLLException("No port provided.");

            // A VFD port is only accepted when the terminal already has a VFD setting configured.
            if (!string.IsNullOrEmpty(terminalDevices["VFD"]) && !this.VFDSetting.HasValue)
                throw new BLLException("VFD Setting is not specified in terminal.");

            _DAL.UpdateCurrentTerminalDevices(TerminalId, terminalDevices["RFID"], terminalDevices["VFD"]);

            // Reloading replaces RFIDPort and VFDPort with the stored values and refreshes every
            // other property.
            RefreshCurrentTerminal();
        }

        /// <summary>
        /// Re-reads this machine's terminal row and rebuilds all properties from it, creating the
        /// row if it has gone.
        /// </summary>
        public void RefreshCurrentTerminal()
        {
            this.LoadData(new FilterCriteria("TerminalName = '" + _machineName + "'"));
        }

        /// <summary>
        /// Sends a loyalty transaction for a bill to the COM exchange object when the
        /// NOVACRMIntegrated setting is on; any failure is logged and swallowed, so billing always
        /// carries on.
        /// </summary>
        public void StartNovaTransaction(string billNo, decimal netPayable)
        {
            try
            {
                // The early return still runs the finally block, so the completion line is logged
                // even when integration is off.
                if (!AppContext.GetSetting<bool>("NOVACRMIntegrated"))
                    return;

                Logger.LogToFile("Pinelab loyalty integration process started.");

                // The amount is sent in hundredths: 123.45 becomes 12345; Convert.ToInt64 rounds
                // half to even, so 12.345 becomes 1234.
                long amount = Convert.ToInt64(netPayable * 100);
                // The payload is the bill number and the hundredths amount joined by a comma, e.g.
                // "B001,12345".
                string ecrData = string.Format(billNo + "," + DBValueToCLRConverter.ToString(amount));

                // Returns null when the ProgID is not registered, which is turned into a clear
                // error.
                Type exchange = Type.GetTypeFromProgID("PlutusExchange.ExchangeObj");

                if (exchange == null)
                    throw new BLLException("Plutus Exchange is not installed or corrupted.");

                Logger.LogToFile("Creating plutus instance for NOVA...");

                object inst = Activator.CreateInstance(exchange);

                if (inst == null) throw new BLLException("Could not instantiate Plutus.");

                // The first argument is passed as it stands; the second is the comma-joined
                // payload.
                object[] transactionParams = new object[2] { "4208", ecrData };

                // Marks the second argument as by-reference for the late-bound COM call, so the
                // callee can write back to it.
                ParameterModifier modifierMult = new ParameterModifier(2);
                modifierMult[0] = false;
                modifierMult[1] = true;

                ParameterModifier[] modifierArray = new ParameterModifier[] { modifierMult };

                Logger.LogToFile("Instance created. Invoking loyalty transaction...");

                // Late-bound call by method name, because the COM type has no compile-time
                // reference here.
                exchange.InvokeMember("PL_TriggerTransaction", BindingFlags.InvokeMethod, null, inst, transactionParams, modifierArray, null, null);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers never see a failure from this
                // method.
                Logger.LogError(ex);
            }
            finally
            {
                Logger.LogToFile("Pine loyalty integration process completed.");
            }
        }

        #endregion //Public Methods

        #region ICreationTrackingTarget Members

        /// <summary>
        /// Creation and modification tracking values come from the terminal row in Load; their
        /// setters are public.
        /// </summary>
        public int CreatorId
        {
            get { return GetProperty<int>("CreatorId", _creatorId, 0); }
            set { SetProperty<int>("CreatorId", ref _creatorId, value); }
        }

        public string CreatorName
        {
            get { return GetProperty<string>("CreatorName", _creatorName, ""); }
            set { SetProperty<string>("CreatorName", ref _creatorName, value); }
        }

        public DateTime CreatedOn
        {
            // With no stored value these dates fall back to the application's current date.
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, AppContext.CurrentDate); }
            set { SetProperty<DateTime>("CreatedOn", ref _createdOn, value); }
        }

        #endregion

        #region IModificationTrackingTarget Members

        public int ModifierId
        {
            get { return GetProperty<int>("ModifierId", _modifierId, 0); }
            set { SetProperty<int>("ModifierId", ref _modifierId, value); }
        }

        public string ModifierName
        {
            get { return GetProperty<string>("ModifierName", _modifierName, ""); }
            set { SetProperty<string>("ModifierName", ref _modifierName, value); }
        }

        public DateTime ModifiedOn
        {
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, AppContext.CurrentDate); }
            set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
        }

        #endregion //IModificationTrackingTarget Members

        #region Authorization Rules

        /// <summary>
        /// Adds the member authorization rules for the type.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            // Which roles may enter opening and closing amounts is read at run time from module
            // rights, per POS mode.
            INPOSModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();

            // The rules read POSMode, so they are only correct once Load has set the mode; a
            // DeliverySlip terminal registers neither pair.
            if (POSMode == POSMode.Billing)
            {
                List<string> lstOpeningAmountEntryRoles = moduleRightsReader.GetPOSOpeningAmountEntryAllowedRoles(POSMode.ToString());
                AuthorizationRules.AllowExecute("POSOpeningAmtEntry", lstOpeningAmountEntryRoles.ToArray());

                List<string> lstClosingAmtEntryRoles = moduleRightsReader.GetPOSClosingAmtEntryAllowedRoles(POSMode.ToString());
                AuthorizationRules.AllowExecute("POSClosingAmtEntry", lstClosingAmtEntryRoles.ToArray());
            }

            // Counter mode uses its own operation names, which SetOpeningAmt and SetClosingAmt
            // check when the mode is Counter.
            if (POSMode == POSMode.Counter)
            {
                List<string> lstOpeningAmountEntryRoles = moduleRightsReader.GetOpeningAmountEntryAllowedRoles(POSMode.ToString());
                AuthorizationRules.AllowExecute("OpeningAmtEntry", lstOpeningAmountEntryRoles.ToArray());

                List<string> lstClosingAmtEntryRoles = moduleRightsReader.GetClosingAmtEntryAllowedRoles(POSMode.ToString());
                AuthorizationRules.AllowExecute("ClosingAmtEntry", lstClosingAmtEntryRoles.ToArray());
            }
        }

        /// <summary>
        /// Adds the instance authorization rules.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Type-level rule: only the roles returned for POS access may get this object.
            INPOSModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();

            List<string> lstAuthorizedRoles = moduleRightsReader.GetPOSAllowedRoles();
            AuthorizationRules.AllowGet(typeof(CurrentTerminalModel), lstAuthorizedRoles.ToArray());
        }

        /// <summary>
        /// Used by SetOpeningAmt and SetClosingAmt to test the operation names registered above.
        /// </summary>
        public bool IsExecuteAllowed(string appOperations)
        {
            return AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        #endregion //Authorization Rules

        #region Private Methods

        /// <summary>
        /// Loads the terminal info for the specified criteria
        /// </summary>
        private void LoadData(FilterCriteria criteria)
        {
            // Null column list and sort order are passed, so every column of the matching rows is
            // fetched.
            DataSet dstTerminals = _DAL.GetTerminalInfo(null, criteria, null);

            // No row for this machine yet: a default terminal row is inserted under the machine
            // name, then the same query runs again.
            if (dstTerminals.Tables[0].Rows.Count == 0)
            {
                // The new row uses "T1" and 1 as given here, today's date, and the signed-in user
                // as creator.
                _DAL.InsertCurrentTerminal(System.Environment.MachineName, "T1", 1, AppContext.CurrentDate, (AppContext.User as NPOSUser).UserId.Value);
                dstTerminals = _DAL.GetTerminalInfo(null, criteria, null);
            }

            // Load reads Rows[0], so it relies on the query above having returned at least one
            // row.
            Load(dstTerminals);
        }

        /// <summary>
        /// Loads the member variables from the data source.
        /// </summary>
        private void Load(DataSet dstTerminals)
        {
            // Only the first matching row is used.
            DataRow terminalRow = dstTerminals.Tables[0].Rows[0];

            // All property assignments run inside the BypassAuthorizationChecks scope.
            using (BypassAuthorizationChecks)
            {
                TerminalId = DBValueToCLRConverter.ToInt(terminalRow["TerminalId"]);
                TerminalName = DBValueToCLRConverter.ToString(terminalRow["TerminalName"]);
                Initial = DBValueToCLRConverter.ToString(terminalRow["Initial"]);
                IsActive = DBValueToCLRConverter.ToBoolean(terminalRow["IsActive"]);

                // These three permissions are always set to true here, whatever the terminal row
                // holds.
                IsPOSAllowed = true;
                IsBackOfficeAllowed = true;
                IsAdminAllowed = true;
                LoginDate = AppContext.CurrentDate;

                // Clears the previous session and stock point before the new values are fetched
                // below, so a reload never keeps stale objects.
                this.CurrentSession = null;
                this.LastSession = null;
                this.StockPoint = null;

                string failureReason = string.Empty;

                // Both checks use the terminal id assigned above, so they must stay after it; the
                // failure reason is not kept.
                _isPlutusInstalled = IsPlutusAvailable(out failureReason);
                // The separator is written straight into its field through the out parameter,
                // bypassing the property setter.
                _isWeighingMachineIntegrated = IsWeighingMachineIntegratedToTerminal(out _weighingMachineSeparator);

                // A zero CurrentPOSSessionId means no open session; Get(-1) is used then, and
                // IsSessionOpen follows the same test.
                if (DBValueToCLRConverter.ToInt(terminalRow["CurrentPOSSessionId"]) == 0)
                {
                    CurrentSession = POSSessionInfo.Get(-1);
                    IsSessionOpen = false;
                }
                else
                {
                    CurrentSession = POSSessionInfo.Get(DBValueToCLRConverter.ToInt(terminalRow["CurrentPOSSessionId"]));
                    IsSessionOpen = true;
                }

                // The last closed session, stock point, VFD setting and document schemes all map
                // an id of zero to Get(-1).
                if (DBValueToCLRConverter.ToInt(terminalRow["LastClosedPOSSessionId"]) == 0)
                    LastSession = POSSessionInfo.Get(-1);
                else
                    LastSession = POSSessionInfo.Get(DBValueToCLRConverter.ToInt(terminalRow["LastClosedPOSSessionId"]));

                if (DBValueToCLRConverter.ToInt(terminalRow["POSStockPointId"]) == 0)
                    StockPoint = StockPointInfo.Get(-1);
                else
                    StockPoint = StockPointInfo.Get(DBValueToCLRConverter.ToInt(terminalRow["POSStockPointId"]));

                RFIDPort = DBValueToCLRConverter.ToString(terminalRow["RFIDPort"]);
                VFDPort = DBValueToCLRConverter.ToString(terminalRow["VFDPort"]);

                if (DBValueToCLRConverter.ToInt(terminalRow["VFDMasterId"]) == 0)
                    VFDSetting = VFDSettingInfo.Get(-1);
                else
                    VFDSetting = VFDSettingInfo.Get(DBValueToCLRConverter.ToInt(terminalRow["VFDMasterId"]));

                // The mode code defaults to "P" (Billing) when the column is empty; any other code
                // leaves POSMode as it was.
                string posMode = DBValueToCLRConverter.ToString(terminalRow["POSMode"], "P");

                if (posMode == "P")
                    POSMode = POSMode.Billing;

                if (posMode == "D")
                    POSMode = POSMode.DeliverySlip;

                if (posMode == "C")
                    POSMode = POSMode.Counter;

                // The second argument names the document type the scheme is loaded for: "POS Bill"
                // here and "Delivery Slip" below.
                if (DBValueToCLRConverter.ToInt(terminalRow["DocSchemeId"]) == 0)
                    POSDocScheme = DocSchemeInfo.Get(-1, "POS Bill");
                else
                    POSDocScheme = DocSchemeInfo.Get(DBValueToCLRConverter.ToInt(terminalRow["DocSchemeId"]), "POS Bill");

                if (DBValueToCLRConverter.ToInt(terminalRow["DeliverySlipDocSchemeId"]) == 0)
                    DeliverySlipDocScheme = DocSchemeInfo.Get(-1, "Delivery Slip");
                else
                    DeliverySlipDocScheme = DocSchemeInfo.Get(DBValueToCLRConverter.ToInt(terminalRow["DeliverySlipDocSchemeId"]), "Delivery Slip");

                CreatorId = DBValueToCLRConverter.ToInt(terminalRow["CreatedById"]);
                CreatorName = DBValueToCLRConverter.ToString(terminalRow["CreatedBy"]);
                CreatedOn = DBValueToCLRConverter.ToDateTime(terminalRow["CreatedOn"]);
                ModifierId = DBValueToCLRConverter.ToInt(terminalRow["LastModifiedById"]);
                ModifierName = DBValueToCLRConverter.ToString(terminalRow["LastModifiedBy"]);
                ModifiedOn = DBValueToCLRConverter.ToDateTime(terminalRow["LastModifiedOn"]);

                // Uses POSMode and TerminalId set above; this repeats
                // SetLastBillInCurrentTerminalOnStartup so every reload refreshes the last bill.
                // When no bill exists, LastBillId and LastBillNo keep their earlier values.
                if (this.POSMode == POSMode.DeliverySlip)
                    LastBillNo = this._DAL.GetLastSlipNoInCurrentTerminal(this.TerminalId);

                else
                {
                    DataSet dstLastBillInCurrentTerminal = this._DAL.GetLastBillInCurrentTerminal(this.TerminalId);

                    if (dstLastBillInCurrentTerminal.Tables[0].Rows.Count > 0)
                    {
                        LastBillId = DBValueToCLRConverter.ToNullableInt(dstLastBillInCurrentTerminal.Tables[0].Rows[0]["POSBillId"]);
                        LastBillNo = DBValueToCLRConverter.ToString(dstLastBillInCurrentTerminal.Tables[0].Rows[0]["BillNo"]);
                    }
                }

                // These flags only carry the stored terminal settings on the model.
                PopupDocScheme = DBValueToCLRConverter.ToBoolean(terminalRow["AllowMultiDocScheme"]);
                PopupRptTemplate = DBValueToCLRConverter.ToBoolean(terminalRow["AllowMultiReportTemplate"]);

                //NOVA
                _isCRMIntegrated = DBValueToCLRConverter.ToBoolean(terminalRow["CRMIntegrated"]);
                // The CRM short code and cash-drawer setting default to empty strings when the
                // column is null, and are written to the fields without notification.
                _CRMIntegrationShortCode = DBValueToCLRConverter.ToString(terminalRow["CRMIntegrationShortCode"], String.Empty);

                _cashDrawerIntegration = DBValueToCLRConverter.ToString(terminalRow["CashDrawerIntegration"], String.Empty);
            }
        }

        /// <summary>
        /// Closes the current POS session and reloads the terminal.
        /// </summary>
        /// <param name="isBlindClose">1 for a blind close; otherwise 0.</param>
        private void ClosePOSSession(int isBlindClose)
        {
            // Shared by CloseSession and CloseSessionBlind: checks that the current session can
            // still be closed, records its bill range, closes it, reloads the terminal and clears
            // the shared session setting.
            string startBillNo = "";
            string endBillNo = "";

            //Check the status of the session
            if (this._currentSession.OpenedOn == null)
                throw new BLLException("No session is currently open.");

            // Catches a session already closed in the database, even though this model still holds
            // it as current.
            if (IsSessionClosed())
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_SessionClosedFromBackOffice")));

            // The close time is the application's current date; a clock behind the opening time is
            // refused.
            if (AppContext.CurrentDate < this._currentSession.OpenedOn.Value)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_CloseTimeBeforeOpenTime")));

            //BillNo
            startBillNo = _DAL.GetBillNo(new ColumnList(new string[] { "top 1 BillNo" }), new FilterCriteria("POSSessionId =" + _currentSession.POSSessionId), new SortOrder(new string[] { "POSBillId" }));
            // The first and last bill numbers of the session come from the same query sorted by
            // POSBillId ascending, then descending; with no bills, both take whatever GetBillNo
            // returns for no row.
            endBillNo = _DAL.GetBillNo(new ColumnList(new string[] { "top 1 BillNo" }), new FilterCriteria("POSSessionId =" + _currentSession.POSSessionId), new SortOrder(new string[] { "POSBillId Desc" }));

            // The close is recorded with the bill range, the close time, the signed-in user and
            // the blind flag.
            _DAL.CloseSession(_terminalId, _currentSession.POSSessionId, startBillNo, endBillNo, AppContext.CurrentDate, (AppContext.User as NPOSUser).UserId.Value, isBlindClose);

            // Reload so CurrentSession and LastSession reflect the closed session.
            LoadData(new FilterCriteria("TerminalName = '" + _machineName + "'"));

            // Removing the setting keeps later CreateSession and RefreshSession calls from picking
            // up the closed session.
            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }

        /// <summary>
        /// Determines whether Plutus is available in a particular terminal.
        /// </summary>
        /// <param name="failureReason">Failure Reason.</param>
        /// <returns>True if available; else false.</returns>
        private bool IsPlutusAvailable(out string failureReason)
        {
            // Returns true only when three things hold: the terminal allows the integration, the
            // stored version is exactly "1.3.7", and the COM object can be created.
            string pluVersion = string.Empty;
            bool isPluIntegrated = false;

            failureReason = string.Empty;

            // Uses TerminalId, so Load must have set it before calling this.
            DataSet dstPlutusInfo = this._DAL.GetPlutusInformationInCurrentTerminal(this.TerminalId);

            // No info row means no integration, and the failure reason stays empty.
            if (dstPlutusInfo.Tables[0].Rows.Count == 0)
                return false;

            isPluIntegrated = DBValueToCLRConverter.ToBoolean(dstPlutusInfo.Tables[0].Rows[0]["PlutusIntegrated"]);
            pluVersion = DBValueToCLRConverter.ToString(dstPlutusInfo.Tables[0].Rows[0]["PlutusVersion"]);

            Logger.LogToFile(pluVersion);
            // The version is stored whether or not the integration is enabled, so PlutusVersion
            // can be non-empty while IsPlutusInstalled is false.
            _plutusVersion = pluVersion;

            //Get the plutus integration info
            if (!isPluIntegrated)
            {
                failureReason = "Plutus is not allowed to be integrated with this terminal.";

                return false;
            }

            else
            {
                // Any other version string skips the COM probe and falls through to false with no
                // reason given.
                if (pluVersion == "1.3.7")
                {
                    try
                    {
                        // When the ProgID is not registered, the type is null and CreateInstance
                        // throws, which the catch turns into a failure reason.
                        Type exchange = Type.GetTypeFromProgID("PlutusExchange.ExchangeObj");
                        object inst = Activator.CreateInstance(exchange);

                        if (inst != null)
                        {
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        failureReason = "Plutus is not available in this terminal.\n\n Reason: " + ex.Message;
                        return false;
                    }
                }

                // Reached when the version differs or CreateInstance returned null.
                return false;
            }
        }

        /// <summary>
        /// Reports whether the terminal row enables a weighing machine; the separator is filled
        /// only when it does and is otherwise empty.
        /// </summary>
        private bool IsWeighingMachineIntegratedToTerminal(out string weighingMachineSeparator)
        {
            weighingMachineSeparator = string.Empty;

            bool isWeighingMachineIntegrated = false;

            // Queries the terminal again by its id instead of reusing the row Load already holds,
            // so it depends on _terminalId having been set first.
            DataSet dstTerminalInfo = this._DAL.GetTerminalInfo(null, new FilterCriteria("TerminalId = " + _terminalId), null);

            if (dstTerminalInfo.Tables[0].Rows.Count == 0)
                return false;

            isWeighingMachineIntegrated = DBValueToCLRConverter.ToBoolean(dstTerminalInfo.Tables[0].Rows[0]["WeighingMachineIntegrated"]);

            // A row with the integration turned off returns false with an empty separator.
            if (isWeighingMachineIntegrated)
                weighingMachineSeparator = DBValueToCLRConverter.ToString(dstTerminalInfo.Tables[0].Rows[0]["WeighingMachineSeparator"]);

            return isWeighingMachineIntegrated;
        }
        #endregion //Private Methods
    }
}
