/*
 * Holds one petty cash bill, loads it from the data access layer and saves it, with its business
 * checks. Get_Data and New_Data read the bill row and load this terminal's numbering scheme into
 * the bill number generator. Load then copies the row into the backing fields. Save_Data needs an
 * open POS session before a first insert. For a new bill it inserts under a pseudo number and then
 * asks the generator for the real one. Otherwise it updates the existing row. Checks on
 * settlement, the allowed date range and access rules sit beside the data methods, and the
 * validators call back into them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using IXLEDEX.Globalization;
using IXLEDEX.PTCBill.Business.Validators;
using NPOS.Types.PettyCash;
using Microsoft.Practices.Unity;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using NPOS.Types.Security;
using IXLEDEX.DocNumbering;
using IXLEDEX.DocNumbering.Business;
using NPOS.Types.DocNumbering;
using NPOS.Types.MyStore;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.Terminal;
using AppContext = VeldeBex.AppContext;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;

namespace IXLEDEX.PTCBill.Business
{
    [PessimisticEdit]
    [PTCBillModelValidator]
    public partial class PTCBillModel : RootBusinessObjectBase, IPTCBillModel
    {
        /// <summary>
        /// Backing fields for the properties below. Load fills them straight from a data row,
        /// bypassing SetProperty.
        /// </summary>
        private int _billId;
        private string _billNo;
        private DateTime _billDate;
        private PTCHeadInfo _ptcHead;
        private string _ptcHeadType;
        private decimal _amount;
        private string _remarks;
        private string _refDocNo;
        private DateTime? _refDocDate;
        private int _noOfPrints;
        private int _sessionId;

        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// Row version read from the DataVersion column and handed back on insert and update.
        /// </summary>
        private long _timestamp;

        /// <summary>
        /// Resolved in Initialize, so every data method here depends on Initialize having run
        /// first.
        /// </summary>
        private IPTCBillDataAccess _DAL;
        /// <summary>
        /// Loaded with the terminal's scheme in Get_Data and used to number new bills in Save_Data.
        /// </summary>
        private IDocNumberGenerator _billDocNumberGenerator; 
        private const string ModuleShortCode = "PettyCash";
        /// <summary>
        /// Wraps the single bill generator in a list so it can go to the static DocNumberGenerator
        /// helpers ResetFlag and ClearAllDocNumberCache.
        /// </summary>
        private List<IDocNumberGenerator> _docgenerator;
        public POSSessionInfo _currentSession;

        /// <summary>
        /// Resolves the data access layer and the number generator from the Unity container, and
        /// builds the generator list.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IPTCBillDataAccess>();

            _billDocNumberGenerator = VeldeBex.Unity.Instance.Resolve<IDocNumberGenerator>();

            _docgenerator = new List<IDocNumberGenerator>();
            _docgenerator.Add(_billDocNumberGenerator);
        }

        public Int32 PTCBillId
        {
            get
            {
                return GetProperty<int>("PTCBillId", this._billId, 0);
            }
        }

        public string BillNo
        {
            get
            {
                return GetProperty<string>("BillNo", this._billNo, "");
            }
            protected set
            {
                SetProperty<string>("BillNo", ref _billNo, value);
            }
        }
        
        /// <summary>
        /// DocumentDateValidator checks this date against the operation start date, the current
        /// date, the back-dating policy and posted settlements.
        /// </summary>
        [DocumentDateValidator]
        public DateTime BillDate
        {
            get
            {
                return GetProperty<DateTime>("BillDate", this._billDate, System.DateTime.Now);
            }
            set
            {
                SetProperty<DateTime>("BillDate", ref _billDate, value);
            }
        }
        

        /// <summary>
        /// The setter is private, so a head can only be set through AssignPTCHead or loaded by
        /// Load.
        /// </summary>
        public PTCHeadInfo  PTCHead
        {
            get
            {
                return GetProperty<PTCHeadInfo>("PTCHead", _ptcHead, (PTCHeadInfo)null);
            }
            private set
            {
                SetProperty<PTCHeadInfo>("PTCHead", ref _ptcHead, value);
            }
        }

        /// <summary>
        /// Remarks are required, with 1 to 500 characters and no leading or trailing spaces.
        /// </summary>
        [LeadingTrailingSpacesValidator(MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_LeadingTrailingSpaces")]
        [StringLengthValidator(1, 500, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        public string Remarks
        {
            get
            {
                return GetProperty<string>("Remarks", _remarks, "");
            }
            set
            {                
                SetProperty<string>("Remarks", ref _remarks, value);
            }
        }

        public decimal Amount
        {
            get
            {
                return GetProperty<decimal>("Amount", this._amount, (decimal)(0.00));
            }
            set
            {
                SetProperty<decimal>("Amount", ref _amount, value);
            }
        }

        public int NoOfPrints
        {
            get
            {
                return GetProperty<Int32>("NoOfPrints", this._noOfPrints, 0);
            }
            protected set
            {
                SetProperty<int>("NoOfPrints", ref _noOfPrints, value);
            }
        }

        public string PTCHeadType
        {
            get
            {
                return GetProperty<string>("PTCHeadType", _ptcHeadType, "");
            }
            set
            {
                SetProperty<string>("PTCHeadType", ref _ptcHeadType, value);
            }
        }

        /// <summary>
        /// Optional reference number, up to 25 characters. An empty value passes the length check.
        /// </summary>
        [StringLengthValidator(0, 25, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string RefDocNo
        {
            get
            {
                return GetProperty<string>("RefDocNo", _refDocNo, "");
            }
            set
            {
                SetProperty<string>("RefDocNo", ref _refDocNo, value);
            }
        }

        public DateTime? RefDocDate
        {
            get
            {
                return GetProperty<DateTime?>("RefDocDate", _refDocDate, default(Nullable<DateTime>));
            }
            set
            {
                SetProperty<DateTime?>("RefDocDate", ref _refDocDate, value);
            }
        }

        /// <summary>
        /// IsSessionActive also writes the backing field, so calling it refreshes this value from
        /// the current POS session.
        /// </summary>
        public Int32 SessionId
        {
            get
            {
                return GetProperty<int>("SessionId", this._sessionId, 0);
            }
            set
            {
                SetProperty<int>("SessionId", ref this._sessionId, value);
            }
        }
                
        /// <summary>
        /// Sets the head only after three checks: a non-empty id, an existing record and a head
        /// that is not extinct (IsExtinct equals 1). Each failed check throws a BLLException.
        /// </summary>
        public void AssignPTCHead(string ptcHeadId)
        {
            if (String.IsNullOrEmpty(ptcHeadId))
                throw new BLLException("Invalid petty cash head id supplied.");

            PTCHeadInfo ptcHead = PTCHeadInfo.Get(ptcHeadId);
            if (ptcHead.HasValue == false)
                throw new BLLException("No such record found against the supplied petty cash head.");

            if (ptcHead.IsExtinct == 1)
                throw new BLLException("Selected petty cash head has been made extinct. Cannot proceed.");

            this.PTCHead = ptcHead;
            // Copies the head's Mode into PTCHeadType. PTCBillModelValidator rejects an empty type
            // or "A", so a head whose Mode is "A" still blocks saving.
            this.PTCHeadType = this.PTCHead.Mode;
        }

        /// <summary>
        /// Writes the copy count for the given bill id through the data access layer. NoOfPrints on
        /// this instance is not changed.
        /// </summary>
        public void IncrementPrintCount(int billid, int noOfCopies)
        {
            this._DAL.UpdatePrintCount(billid, noOfCopies);
        }

        /// <summary>
        /// Returns false when the application context holds no SessionInfo setting. Otherwise it
        /// stores the session id in _sessionId and returns true only when that id is positive.
        /// </summary>
        public bool IsSessionActive()
        {
            if (!AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                return false;

            POSSessionInfo currentSession;

            currentSession = AppContext.GetSetting<POSSessionInfo>("SessionInfo");
            this._sessionId = currentSession.POSSessionId;
            if (_sessionId > 0)
                return true;
            else
                return false;
        }
                
        /// <summary>
        /// Reports failure only when GetDocScheme returns 0, meaning no bill numbering scheme is
        /// set for this terminal.
        /// </summary>
        public bool CanCreatePTCBill(out string failureReason)
        {
            failureReason = "";

            int docSchemeId = GetDocScheme();
            if (docSchemeId == 0)
            {
                failureReason = String.Format("No document numbering scheme for petty cash bill is assigned to this terminal. Cannot proceed.");
                return false;
            }            

            return true;
        }
        
        /// <summary>
        /// Measures the whole days since the latest posted settlement, or since the store's
        /// operation start date when none exists. It returns true with a reason once that count
        /// exceeds the PendingSettlementThreshold policy.
        /// </summary>
        public bool IsSettlementThresholdCrossed(out string reason)
        {
            reason = "";
            TimeSpan ts;
            ts = new TimeSpan();
            DateTime curDate = AppContext.CurrentDate;
            int settlementThresholdInDays = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));
            string filter = "Status = 'S'";
            // MAX over the posted (Status 'S') settlements returns exactly one row. Its StlmFor
            // value is DBNull when nothing has been settled yet.
            DataSet dsStlmPosted = _DAL.GetSettlementData(new ColumnList("MAX(StlmFor) as StlmFor"), new FilterCriteria(filter), null);
            MyStoreInfo myStoreInfo = MyStoreInfo.Get();

            if (dsStlmPosted.Tables[0].Rows[0]["StlmFor"] == DBNull.Value)
                ts = curDate - myStoreInfo.OperationStartDate;
            else
                ts = (curDate - DBValueToCLRConverter.ToDateTime(dsStlmPosted.Tables[0].Rows[0]["StlmFor"], curDate));

            // Example: with a threshold of 7 and a last settlement 9 days back, ts.Days is 9 and
            // the method returns true. At 7 days it returns false.
            if (ts.Days > settlementThresholdInDays)
            {
                reason = String.Format(String.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), settlementThresholdInDays));
                return true;
            }
            return false;            
        }

        /// <summary>
        /// Delegates to the data access layer for the current BillDate. It drives the read-only
        /// rule in AddMemberAuthorizationRulesForInstance.
        /// </summary>
        public bool IsDateSettled()
        {
            return _DAL.IsDateSettled(this.BillDate);
        }

        /// <summary>
        /// Checks the named operation, such as "Void" or "Reprint", against the roles registered in
        /// AddMemberAuthorizationRulesForType.
        /// </summary>
        public bool CanExecuteOperation(string appOperations)
        {            
            return this.AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        /// <summary>
        /// True when any posted settlement covers the bill date or a later day.
        /// DocumentDateValidator calls this to reject dates that are already settled.
        /// </summary>
        public bool IsPTCBillDateSettled()
        {
            FilterCriteria criteria = new FilterCriteria("Status = 'S' AND StlmFor > = " + Utilities.CreateSQLDateString(this.BillDate, false));
            DataSet dsStlm = _DAL.GetSettlementData(null , criteria, null);
            if (dsStlm.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }
        
        public int CreatorId
        {
            get
            {
                return GetProperty<Int32>("CreatorId", this._creatorId, 0);
            }
            set
            {
                SetProperty<int>("CreatorId", ref this._creatorId, value);
            }
        }

        public string CreatorName
        {
            get
            {
                return GetProperty<String>("CreatorName", _creatorName, "");
            }
            set
            {
                SetProperty<string>("CreatorName", ref _creatorName, value);
            }
        }

        public DateTime CreatedOn
        {
            get
            {
                return GetProperty<DateTime>("CreatedOn", _createdOn, System.DateTime.Now);
            }
            set
            {
                SetProperty<DateTime>("CreatedOn", ref _createdOn, value);
            }
        }

        public int ModifierId
        {
            get
            {
                return GetProperty<Int32>("ModifierId", this._modifierId, 0);
            }
            set
            {
                SetProperty<int>("ModifierId", ref this._modifierId, value);
            }
        }

        public string ModifierName
        {
            get
            {
                return GetProperty<String>("ModifierName", _modifierName, "");
            }
            set
            {
                SetProperty<string>("ModifierName", ref _modifierName, value);
            }
        }

        public DateTime ModifiedOn
        {
            get
            {
                return GetProperty<DateTime>("ModifiedOn", _modifiedOn, System.DateTime.Now);
            }
            set
            {
                SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value);
            }
        }


        #region Authorization

        /// <summary>
        /// Grants the Void and Reprint operations to the roles returned by the module rights
        /// reader. Void roles come from their own method, and reprint roles are looked up by the
        /// PettyCash module code.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            INPOSModuleRightsReader moduleRightsReader = VeldeBex.Unity.Instance.Resolve<INPOSModuleRightsReader>();
            List<string> voidAllowedRoles = moduleRightsReader.GetPTCBillVoidBillAllowedRoles();
            List<string> reprintAllowedRoles = moduleRightsReader.GetReprintAllowedRoles(ModuleShortCode);

            this.AuthorizationRules.AllowExecute("Void", voidAllowedRoles.ToArray<string>());
            this.AuthorizationRules.AllowExecute("Reprint", reprintAllowedRoles.ToArray<string>());
        }

        /// <summary>
        /// A bill whose date is already settled is made read-only for this instance, with a
        /// localized message.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {                        
            if (this.IsDateSettled())
                this.AuthorizationRules.InstanceMarkReadOnly(string.Format(AppContext.ResourceManager.GetString("PTCBill_SettledDateSaveNotPossible")));
        }

        /// <summary>
        /// Registers type-wide create, edit and get roles for PTCBillModel, each read for the
        /// PettyCash module code.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {            
            VeldeBex.Security.IModuleRightsReader moduleRightsReader = VeldeBex.Unity.Instance.Resolve<VeldeBex.Security.IModuleRightsReader>();

            List<string> createAllowedRoles = moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowCreate(typeof(PTCBillModel), createAllowedRoles.ToArray<string>());

            List<string> editAllowedRoles = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(PTCBillModel), editAllowedRoles.ToArray<string>());

            List<string> getAllowedRoles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(PTCBillModel), getAllowedRoles.ToArray<string>());
        }

        #endregion Authorization

        #region DataPortalMethods

        /// <summary>
        /// The filter "1 = 2" never matches, so Get_Data returns an empty table. Because the object
        /// is new, it then adds a blank row that Load reads as defaults.
        /// </summary>
        protected override void New_Data()
        {
            this.Get_Data(new FilterCriteria("1 = 2"));
            // Resets the generator flags after the scheme is loaded, so a new bill starts from a
            // fresh numbering state.
            DocNumberGenerator.ResetFlag(_docgenerator);
        }
        
        /// <summary>
        /// Reads matching bills and loads the terminal's numbering scheme on every fetch, new or
        /// existing, before filling the fields.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            int schemeId;

            DataSet dstPTCBill = _DAL.GetPTCBills(null, criteria, null);

            schemeId = GetDocScheme();

            _billDocNumberGenerator.LoadScheme(schemeId);

            // An existing bill with no matching row throws, so Load never reads Rows[0] of an
            // empty table.
            if (!this.IsNew)
            {
                if (dstPTCBill.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }

            // A new bill gets a blank row appended, so Load has a Rows[0] to read.
            if (this.IsNew)
            {
                DataRow dr = dstPTCBill.Tables[0].NewRow();
                dstPTCBill.Tables[0].Rows.Add(dr);
            }

            Load(dstPTCBill);
        }

        /// <summary>
        /// Resolves its own data access instance instead of using _DAL, then returns the raw list
        /// query.
        /// </summary>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            IPTCBillDataAccess dal = VeldeBex.Unity.Instance.Resolve<IPTCBillDataAccess>();
            return dal.GetPTCBills(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Method to save the data in DB.
        /// </summary>
        protected override void Save_Data()
        {
            Int32 billId = 0;

            // A first save needs an active POS session. The check also sets _sessionId, which then
            // goes to InsertPTCBill through SessionId.
            if (this.PTCBillId == 0)
                if (!IsSessionActive())
                    throw new BLLException(String.Format( AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")));

            if (this.IsNew)
            {
                // The bill is first inserted under a pseudo number from the generator.
                this.BillNo = _billDocNumberGenerator.GeneratePseudoNumber();

                billId = _DAL.InsertPTCBill(PTCBillId, BillNo, BillDate, TerminalInfo.Get(System.Environment.MachineName).TerminalId, SessionId, Remarks, this.PTCHead.PTCHeadId, this.PTCHeadType, this.NoOfPrints, this.Amount, _createdOn, _creatorId, _modifiedOn, _modifierId, _timestamp, this.RefDocNo, this.RefDocDate, _billDocNumberGenerator.SchemeId);                
                // After the insert succeeds, the real number is generated from the bill date and
                // the pseudo number, and it replaces BillNo.
                BillNo = _billDocNumberGenerator.GenerateNextNumber("PTCBill", "BillNo", BillDate, this.BillNo);
                _billId = billId;                
                // Clears the generator's cached numbers after a bill number is used.
                DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);
                // _billId is set directly, bypassing SetProperty, so listeners get the id change
                // from this explicit notification.
                OnPropertyChanged("PTCBillId");
            }
            else
            {
                // Updates save the current session id and the loaded row version, but leave the
                // bill number, terminal and print count as they are.
                this._DAL.UpdatePTCBill(PTCBillId, BillDate, this.Remarks, _modifierId, _modifiedOn, _timestamp, this.RefDocNo, this.RefDocDate, this.PTCHead.PTCHeadId, this.PTCHeadType, this.Amount, _sessionId);
            }
        }
        #endregion DataPortalMethods

        #region Locking

        /// <summary>
        /// Describes the lock on this bill. Its signature joins the enum name with the id, so bill
        /// 42 gives "PTCBill_42".
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            documentType = LockedDocumentTypes.PTCBill;
            documentNo = this.BillNo;
            lockSignature = LockedDocumentTypes.PTCBill + "_" + this.PTCBillId;
            lockReason = LockReason.ManuallyLocked;
            lockMessage = "";
        }
        #endregion Locking

        #region Privates

        /// <summary>
        /// Maps the first row to the backing fields. DB nulls fall back to empty strings, zeros, or
        /// the application's current date for dates.
        /// </summary>
        private void Load(DataSet dstPTCBill)
        {
            DateTime now = AppContext.CurrentDate;
            DataRow dr = dstPTCBill.Tables[0].Rows[0];
            this._billId = DBValueToCLRConverter.ToInt(dr["PTCBillId"], 0);            
            this._billNo = DBValueToCLRConverter.ToString(dr["BillNo"], "");
            this._billDate = DBValueToCLRConverter.ToDateTime(dr["BillDate"], now);
            this._remarks = DBValueToCLRConverter.ToString(dr["Remarks"], "");
            this._amount = DBValueToCLRConverter.ToDecimal(dr["Amount"], (decimal)00.00);
            // The head is looked up again by id. PTCBillModelValidator checks HasValue on the
            // result, since an empty or unknown id leaves no usable head.
            this._ptcHead = PTCHeadInfo.Get(DBValueToCLRConverter.ToString(dr["PTCHeadId"], ""));
            this._ptcHeadType = DBValueToCLRConverter.ToString(dr["PTCHeadMode"], "");
            this._timestamp = DBValueToCLRConverter.ToInt64(dr["DataVersion"], 0);
            this._refDocNo = DBValueToCLRConverter.ToString(dr["RefDocNo"], "");
            this._refDocDate = DBValueToCLRConverter.ToNullableDateTime(dr["RefDocDt"]);
            this._sessionId = DBValueToCLRConverter.ToInt(dr["POSSessionId"], 0);

            // Creator and modifier details are only read for existing bills, so a new bill keeps
            // its field defaults.
            if (!this.IsNew)
            {
                this._creatorId = DBValueToCLRConverter.ToInt(dr["CreatedById"], 0);
                this._creatorName = DBValueToCLRConverter.ToString(dr["CreatedBy"], "");
                this._createdOn = DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], now);
            }

            if (!this.IsNew)
            {
                this._modifierId = DBValueToCLRConverter.ToInt(dr["LastModifiedById"], 0);
                this._modifierName = DBValueToCLRConverter.ToString(dr["LastModifiedBy"], "");
                this._modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], now);
            }
        }

        /// <summary>
        /// Looks up this terminal's row by machine name and returns its bill numbering scheme id,
        /// or 0 when the column is null.
        /// </summary>
        private int GetDocScheme()
        {
            int schemeId = 0;
            DataSet dsTerminal = null;

            // Single quotes in the machine name are doubled before being placed inside the quoted
            // filter text.
            dsTerminal = _DAL.GetTerminalInfo(new ColumnList("PTCBillDocSchemeId"), new FilterCriteria("TerminalName='" + System.Environment.MachineName.Replace("'", "''") + "'"), null);
            schemeId = DBValueToCLRConverter.ToInt(dsTerminal.Tables[0].Rows[0]["PTCBillDocSchemeId"], 0);

            return schemeId;
        }

        #endregion Privates
    }
}
