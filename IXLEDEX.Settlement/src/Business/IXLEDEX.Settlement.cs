/*
 * Holds one day's point-of-sale settlement. It loads the day's sessions, cash book, other payment
 * modes, held and pending documents and the grid of extra parameters, then decides whether the day
 * may be settled and writes the result through an ISettlementDataAccess taken from the Unity
 * container. Initialize resolves that data layer and creates empty tables; New_Data and Get_Data
 * then reach Load, which fills them for the settlement date and records the load time and session
 * counts. CanSettle compares the live database against that snapshot, so Settle only works after a
 * load on the same instance. Save_Data and Settle both keep _timestamp in step with the record's
 * DataVersion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Types.Security;
using VeldeBex.Security;
using NPOS.Types.Security;
using NPOS.Types.Reason;
using NPOS.Types.MyStore;
using NPOS.Types.Settlement;
using IXLEDEX.Common;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.Settlement.Business
{
    /// <summary>
    /// Root business object for a single settlement date: its properties expose the typed tables
    /// filled by Load, and Settle drives the status change from Open to Settled, after which the
    /// instance is made read-only.
    /// </summary>
    [Validators.SettlementValidator()]
    [PessimisticEdit()]
    public class SettlementModel : RootBusinessObjectBase, ISettlementModel
    {

        private int _id;
        private int _creatorId;
        private string _creatorName;
        private string _comment;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// Only two values are used here: Open by default, and Settled when the stored Status is
        /// "S" or after Settle succeeds.
        /// </summary>
        private SettlementStatus _status;
        /// <summary>
        /// The business date being settled; every date filter, the lock signature and the document
        /// number for locking are derived from it.
        /// </summary>
        private DateTime _settlementFor;
        private DateTime? _settledOn;
        private AppUserInfo _settledBy;
        /// <summary>
        /// Built once in Initialize with one row per active extra parameter; Load only fills its
        /// SettlementId and Value columns.
        /// </summary>
        private DataTable _settlementOthParamMatrix;
        private SettlementCollection.OtherThanCashCollectionDataTable _settlementInapplicableMOPs;
        private SettlementCollection.CashBookDataTable _settlementCashBook;
        /// <summary>
        /// Replaced by Load with the v_StlmInfo rows for the date; its first table feeds the cash
        /// book, the other-than-cash list and the _DAL.Settle call.
        /// </summary>
        private DataSet _settlementInfo;
        /// <summary>
        /// Net base-currency cash from all days before the settlement date (receipts minus
        /// payments); negative when payments exceed receipts.
        /// </summary>
        private decimal _openingBalance;
        private SettlementCollection.SettlementSessionsDataTable _lastSavedSessions;
        private SettlementCollection.SettlementSessionsDataTable _allSessionsForDay;
        private SettlementCollection.HeldPOSBillsDataTable _heldPOSBills;
        private SettlementCollection.PendingDeliverySlipDataTable _pendingDeliverySlips;
        private SettlementCollection.HeldDeliverySlipsDataTable _heldDeliverySlips;
        private Dictionary<string, string> _mopNameList;
        private Dictionary<string, string> _settlementInApplicableMOPList;
        private SettlementCollection.MOPDataTable _MOP;
        private string _accOpeningParameterId;
        private string _accClosingParameterId;
        private string _accCollectionParameterId;
        /// <summary>
        /// While this is empty, Collection_RowChanged leaves every row as it is.
        /// </summary>
        private string _changedMOPShortCode = "";
        /// <summary>
        /// The DataVersion of the settlement row, read in Load and again after Save_Data, and
        /// handed back on each Save and Settle call.
        /// </summary>
        private long _timestamp;
        /// <summary>
        /// While true, CanSettle refuses to settle.
        /// </summary>
        private bool _newSessionsLoaded;
        private ReasonInfo _reason;
        /// <summary>
        /// Null means no footfall has been entered; Save_Data passes it on as-is.
        /// </summary>
        private int? _footFall = null;
        private ISettlementDataAccess _DAL;
        /// <summary>
        /// Set only by GetOpenDocuments; CanSettle reads it right after that call.
        /// </summary>
        private bool openDocumentsFound = false;
        /// <summary>
        /// These four tables are reused on every GetOpenDocuments call, which clears them first so
        /// results from an earlier check never carry over.
        /// </summary>
        private OpenDocumentCollection.OpenGRCDataTableDataTable dtblOpenGRCData;
        private OpenDocumentCollection.OpenGRTDataTableDataTable dtblOpenGRTData;
        private OpenDocumentCollection.OpenSTFRDataTableDataTable dtblOpenSTFData;
        private OpenDocumentCollection.OpenJournalsDataTableDataTable dtblOpenJournalData;
        /// <summary>
        /// Time the data was loaded; CanSettle asks for bills changed after this moment.
        /// </summary>
        private DateTime _settlementLoadedOn;
        /// <summary>
        /// Key under which module rights are read for get, create and edit roles.
        /// </summary>
        private const string ModuleShortCode = "Settlement";
        /// <summary>
        /// Counts of closed and open sessions taken in Load; CanSettle compares fresh counts with
        /// these to spot session changes since the load.
        /// </summary>
        private int _closeSessionCount = 0;
        private int _openSessionCount = 0;

        public event System.EventHandler SettleWithOverdueGRTAdvActionWarn;

        /// <summary>
        /// Load writes into the tables created here, so they must exist before any data is loaded;
        /// this method builds them empty and reads the payment modes once.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<ISettlementDataAccess>();

            // Modes of payment are kept in display order; Settle later picks the base-currency
            // cash mode from them and Load derives the other-than-cash list.
            DataSet mopSet = _DAL.GetMOPs(null, null, new SortOrder("DisplayOrder"));
            _MOP = new SettlementCollection.MOPDataTable();
            _MOP.BuildTypedDataTable(mopSet.Tables[0]);

            // The matrix needs the parameter definitions from the database, so the data layer is
            // resolved before this call.
            _settlementOthParamMatrix = ConstructSettlementOthParamMatrix();

            _allSessionsForDay = new SettlementCollection.SettlementSessionsDataTable();

            _settlementCashBook = new SettlementCollection.CashBookDataTable();

            _settlementInapplicableMOPs = new SettlementCollection.OtherThanCashCollectionDataTable();

            dtblOpenGRCData = new OpenDocumentCollection.OpenGRCDataTableDataTable();

            dtblOpenGRTData = new OpenDocumentCollection.OpenGRTDataTableDataTable();

            dtblOpenJournalData = new OpenDocumentCollection.OpenJournalsDataTableDataTable();

            dtblOpenSTFData = new OpenDocumentCollection.OpenSTFRDataTableDataTable();

            _heldPOSBills = new SettlementCollection.HeldPOSBillsDataTable();

            _pendingDeliverySlips = new SettlementCollection.PendingDeliverySlipDataTable();

            _heldDeliverySlips = new SettlementCollection.HeldDeliverySlipsDataTable();

            // Primary keys let the Refresh methods merge fresh rows onto existing ones by key
            // instead of appending duplicates; for example a held bill already present with the
            // same POSBillHoldId is updated in place.
            _heldPOSBills.SetPrimaryKey("POSBillHoldId");

            _pendingDeliverySlips.SetPrimaryKey("SlipNo");

            _heldDeliverySlips.SetPrimaryKey("DeliverySlipHoldId");

            // An empty placeholder; code that reads Tables[0] of this set needs Load to have
            // replaced it first.
            _settlementInfo = new DataSet();

        }

        #region Properties

        public int SettlementId
        {
            get { return GetProperty<int>("SettlementId", _id); }
            private set { SetProperty<int>("SettlementId", ref _id, value); }
        }

        public DateTime? SettledOn
        {
            get { return GetProperty<DateTime?>("SettledOn", _settledOn); }
            private set { SetProperty<DateTime?>("SettledOn", ref _settledOn, value); }
        }

        public AppUserInfo SettledBy
        {
            get { return GetProperty<AppUserInfo>("SettledBy", _settledBy); }
            private set { SetProperty<AppUserInfo>("SettledBy", ref _settledBy, value); }
        }

        /// <summary>
        /// Set only while loading; no public setter exists, so the date cannot be changed after
        /// load.
        /// </summary>
        public DateTime SettlementFor
        {
            get { return GetProperty<DateTime>("SettlementFor", _settlementFor, DateTime.Now); }
            private set
            {
                SetProperty<DateTime>("SettlementFor", ref _settlementFor, value);
            }
        }

        /// <summary>
        /// Every column is closed by default; AddMemberAuthorizationRulesForType opens only Value,
        /// and each row is checked by the method whose name is given in RowValidatorAttribute.
        /// </summary>
        [DefaultColumnAuthorizationModeAttribute(CollectionColumnAuthorizationMode.DenyAll)]
        [RowValidatorAttribute("SettlementOthParamRowValidator")]        
        public DataTable SettlementOthParamMatrix
        {
            get { return GetProperty<DataTable>("SettlementOthParamMatrix", _settlementOthParamMatrix); }
        }

        /// <summary>
        /// One row per payment mode other than base-currency cash, built by
        /// LoadSettlementInapplicableMOPsCollection with that day's amount.
        /// </summary>
        [DefaultColumnAuthorizationModeAttribute(CollectionColumnAuthorizationMode.DenyAll)]
        public SettlementCollection.OtherThanCashCollectionDataTable SettlementInapplicableMOPsCollection
        {
            get { return GetProperty<SettlementCollection.OtherThanCashCollectionDataTable>("SettlementInapplicableMOPs", _settlementInapplicableMOPs); }
            private set { SetProperty<SettlementCollection.OtherThanCashCollectionDataTable>("SettlementInapplicableMOPs", ref _settlementInapplicableMOPs, value); }
        }

        /// <summary>
        /// Two-column cash book table filled in Load from LoadSettlementCashBookData.
        /// </summary>
        [DefaultColumnAuthorizationModeAttribute(CollectionColumnAuthorizationMode.DenyAll)]
        public DataTable SettlementCashBookCollection
        {
            get { return GetProperty<DataTable>("SettlementCashBookCollection", _settlementCashBook); }
        }

        /// <summary>
        /// Every session overlapping the settlement date, as loaded; Save_Data sends only its rows
        /// with Status 'C', and CanSettle checks it for open ones.
        /// </summary>
        public SettlementCollection.SettlementSessionsDataTable AllSessionsForDay
        {
            get { return GetProperty<SettlementCollection.SettlementSessionsDataTable>("AllSessionsForDay", _allSessionsForDay); }
        }

        public SettlementCollection.HeldPOSBillsDataTable HeldPOSBillCollection
        {
            get { return GetProperty<SettlementCollection.HeldPOSBillsDataTable>("HeldPOSBillCollection", _heldPOSBills); }
            private set { SetProperty<SettlementCollection.HeldPOSBillsDataTable>("HeldPOSBillCollection", ref _heldPOSBills, value);}
        }
        
        /// <summary>
        /// Exposes the pending delivery slip table, keyed by SlipNo and refreshed by
        /// RefreshPendingDS.
        /// </summary>
        public SettlementCollection.PendingDeliverySlipDataTable PendingPOSBillCollection
        {
            get { return GetProperty<SettlementCollection.PendingDeliverySlipDataTable>("PendingPOSBillCollection", _pendingDeliverySlips); }
            private set { SetProperty<SettlementCollection.PendingDeliverySlipDataTable>("PendingPOSBillCollection", ref _pendingDeliverySlips, value); }
        }

        /// <summary>
        /// Drives the read-only rule in AddMemberAuthorizationRulesForInstance; Save_Data writes it
        /// as "S" or "O".
        /// </summary>
        public SettlementStatus Status
        {
            get { return GetProperty<SettlementStatus>("Status", _status, SettlementStatus.Open); }
            private set { SetProperty<SettlementStatus>("Status", ref _status, value); }
        }

        /// <summary>
        /// Indicates whether any new sessions have been loaded.
        /// </summary>
        public bool NewSessionsLoaded
        {
            get { return GetProperty<bool>("NewSessionsLoaded", _newSessionsLoaded); }
            private set { SetProperty<bool>("NewSessionsLoaded", ref _newSessionsLoaded, value); }
        }

        /// <summary>
        /// Gets/sets reason for changing end of day
        /// </summary>
        public ReasonInfo Reason
        {
            get { return GetProperty<ReasonInfo>("Reason", _reason); }
            set { SetProperty<ReasonInfo>("Reason", ref _reason, value); }
        }

        public int? FootFall
        {
            get { return GetProperty<int?>("FootFall", _footFall); }
            set
            {
                
                SetProperty<int?>("FootFall", ref _footFall, value);
            }
        }
        public string Comment
        {
            get { return GetProperty<string>("Comment", _comment); }
            set
            {
                
                SetProperty<string>("Comment", ref _comment, value);
            }
        }
        public SettlementCollection.HeldDeliverySlipsDataTable HeldDeliverySlips
        {
            get { return GetProperty<SettlementCollection.HeldDeliverySlipsDataTable>("HeldDeliverySlips", _heldDeliverySlips); }
            private set { SetProperty<SettlementCollection.HeldDeliverySlipsDataTable>("HeldDeliverySlips", ref _heldDeliverySlips, value); }
        }

        #endregion

        #region ValidationRules

        /// <summary>
        /// The name of this method must match the string in RowValidatorAttribute on
        /// SettlementOthParamMatrix; the work is done by IsSettlementOthParamRowValid.
        /// </summary>
        public RowValidationResults SettlementOthParamRowValidator(DataRow drow, out string reason)
        {
            reason = "";

            return IsSettlementOthParamRowValid(drow, out reason);

        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs a fixed series of checks and stops at the first failure, putting a message in
        /// reason and returning false; the one exception is open documents, which throw
        /// OpenDocumentsExistException unless ignoreOpenDocuments is true. Cheap in-memory checks
        /// (rights, dirty, read-only, new, status) come before the database queries. The later
        /// checks compare the database with what Load saw, so any change since the load — new or
        /// closed sessions, later bills — forces a reload before settling. Returns true only when
        /// every check passes.
        /// </summary>
        public bool CanSettle(bool ignoreOpenDocuments, out string reason)
        {
            reason = "";

            if (!AuthorizationRules.IsExecuteAllowed("Settle"))
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Settlement_InsufficientRightsToSettle"));
                return false;
            }

            // The _DAL.Settle call carries neither the parameter matrix nor the sessions, so
            // unsaved edits would not reach the store through Settle; they must go through
            // Save_Data first.
            if (IsDirty)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Settlement_CannotSettleUnsavedData"));
                return false;
            }

            if (IsReadOnly)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedForReadOnlyInstance"));
                return false;
            }

            // A new instance has no settlement id until Save_Data stores it, and Settle sends
            // SettlementId to the data layer.
            if (IsNew)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Settlement_SettlementNotAllowedBeforeSave"));
                return false;
            }

            // GetOpenDocuments sets openDocumentsFound as a side effect, which is why the flag is
            // tested only after this call.
            OpenDocumentCollection openDocumerntDatas = GetOpenDocuments();
            if (openDocumentsFound == true)
            {
                // With ignoreOpenDocuments true the open documents are passed over and the
                // remaining checks continue; otherwise the exception carries the collection so the
                // caller can list the documents.
                if (ignoreOpenDocuments == false)
                {
                    reason = "Some documents were found on this date that are not yet posted (to the inventory).";
                    throw new OpenDocumentsExistException(openDocumerntDatas);
                }
            }

            if (NewSessionsLoaded)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Settlement_CannotSettleAsNewSessionsLoaded"));
                return false;
            }

            if (Status == SettlementStatus.Settled)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Settlement_AlreadySettled"));
                return false;
            }

            //		'check if previous days settlement was conducted'

            string filter = Utilities.CreateSQLDateFilter("StlmFor", "=", SettlementFor.AddDays(-1), false);
            // Looks up the record for the day before; for a settlement date of day N the filter is
            // StlmFor = day N-1. An existing record with Status "O" blocks settling, while a
            // missing record (as on the store's first day) does not.
            DataSet settlementSet = _DAL.GetSettlements(null, new FilterCriteria(filter), null);

            if (settlementSet.Tables[0].Rows.Count > 0)
            {
                if (DBValueToCLRConverter.ToString(settlementSet.Tables[0].Rows[0]["Status"], "") == "O")
                {
                    reason = string.Format(AppContext.ResourceManager.GetString("Settlement_PreviousDateNotSettled"),
                        SettlementFor.AddDays(-1).ToString("dd/MM/yyyy"));
                    return false;
                }
            }

            //		'check if any sessions are open'
            DataRow[] openSessions = AllSessionsForDay.Select("Status = 'O'");
            if (openSessions.Length > 0)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Settlement_SessionOpen_Check"));
                return false;
            }


            //		'check the number of sessions opened or closed between settlement screen load and settlement'
            DataTable sessionOnSettlementScreenLoaded = GetSessionsOnDay(_settlementFor, SessionStates.Any);

            // Fresh counts are compared with the ones saved in Load; both must match. For example,
            // 2 open and 3 closed at load against 1 open and 4 closed now refuses the settlement
            // even though the total is unchanged.
            int openSessionOnSettlementScreenLoaded = sessionOnSettlementScreenLoaded.Select("Status = 'O'").Length;
            int closeSessionOnSettlementScreenLoaded = sessionOnSettlementScreenLoaded.Select("Status = 'C'").Length;

            if (!(openSessionOnSettlementScreenLoaded == this._openSessionCount && closeSessionOnSettlementScreenLoaded == this._closeSessionCount))
            {
                reason = "One or more POS Invoice might be generated after loading settlement window.\n"
                       + "Please close and reopen the settlement window to load those transaction data and then settle the day.";
                return false;
            }


            //		'check if any transaction is made after the settlement al been loaded'
            DataSet billSet = _DAL.GetBillsAfterLoad(this._settlementLoadedOn, this.SettlementFor);
            if (billSet.Tables[0].Rows.Count > 0)
            {
                DateTime lastBillDate = DBValueToCLRConverter.ToDateTime(billSet.Tables[0].Compute("MAX(LastModifiedOn)",""), DateTime.Now);

                reason = "Some transactions were made after loading settlement window.\n"
                       + "Please close and reopen the settlement window to load those transaction data and then settle the day.\n\n"
                       + " Last transaction time is  " + lastBillDate.ToString("T");
                return false;
            }

            //		'check if the number of closed sessions are less than before then reload all the sessions'
            DataTable closedSessions = this.GetSessionsOnDay(_settlementFor, SessionStates.Closed);
            DataRow[] closedSessionsInMemory = _allSessionsForDay.Select("Status = 'C'");
            if (closedSessions.Rows.Count > closedSessionsInMemory.Length)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Settlement_NewSessionsClosedWhileSettling"));
                return false;
            }

            // The signature uses the date in yyyyMMdd form, as Load does when it places the lock.
            // A lock held from this same machine passes; only a lock from another terminal blocks
            // settling.
            string lockSignature = LockedDocumentTypes.Settlement + "_" + SettlementFor.ToString("yyyyMMdd");
            LockInfo document_LockInfo = GetLockState(lockSignature);
            if (document_LockInfo.IsLocked)
            {
                if (document_LockInfo.Terminal != Environment.MachineName)
                {
                    reason = String.Format(
                        "{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine + Environment.NewLine +
                        "The lock was placed at {4}.", document_LockInfo.LockedDocumentTypeDisplay,
                        document_LockInfo.LockReason, document_LockInfo.User,
                        document_LockInfo.Terminal, document_LockInfo.LockTime.Value.ToString(AppContext.ShortDateTimeFormat),
                        document_LockInfo.LockedDocumentNo);
                    return false;
                }
            }

            // Gathers the names of mandatory parameters with no value. For rows A and C missing
            // the string builds as ", A, C", and dropping the first two characters gives "A, C".
            string othParamName = string.Empty;
            foreach (DataRow row in SettlementOthParamMatrix.Rows)
            {
                string paramName = Convert.ToString(row["OthParamName"]);
                int isMandatory = DBValueToCLRConverter.ToInt(row["Mandatory"], 0);
                string value = Convert.ToString(row["Value"]);

                if (isMandatory == 1 && string.IsNullOrEmpty(value))
                    othParamName = othParamName + ", " + paramName;
            }
            if (!string.IsNullOrEmpty(othParamName))
            {
                if (othParamName.StartsWith(","))
                    othParamName = othParamName.Substring(2);

                reason = string.Format("Value is required for following other parameter(s)." + Environment.NewLine + "Parameter names: {0} ", othParamName);
                return false;
            }

            //            'Pending Delivery Slip Check Start
            DataSet pendingDeliverySlip = _DAL.GetPendingDeliverySlips(this.SettlementFor);
            if (pendingDeliverySlip.Tables[0].Rows.Count > 0)
            {
                reason = string.Format("Few Delivery slips are still pending for the day. Please process the memo or void the slip to proceed.");
                return false;
            }
            //            'Pending Delivery Slip Check End

            //            'Held POS Bill Check Start
            DataSet heldPOSBills = _DAL.GetHeldPOSBills(this.SettlementFor);
            if (heldPOSBills.Tables[0].Rows.Count > 0)
            {
                reason = string.Format("Few POS Bills are still in hold state for the day. Please process the memo or void the held bill to proceed.");
                return false;
            }
            //            'Held POS Bill Check End

            //            'Incomplete POS Order Check Start
            DataSet incompletePOSOrders = _DAL.GetIncompletePOSOrders(this.SettlementFor);
            if (incompletePOSOrders.Tables[0].Rows.Count > 0)
            {
                reason = string.Format("Few POS Orders are found in incomplete state for the day. Please cancel all such orders and try to settle again." + Environment.NewLine + "To cancel the orders please use the 'Edit POS Order' option in back office.");
                return false;
            }
            //            'Incomplete POS Order Check End

            DataSet heldDeliverySlip = _DAL.GetHeldDeliverySlips(SettlementFor);
            if (heldDeliverySlip.Tables[0].Rows.Count > 0)
            {
                reason = string.Format("One or more Delivery slip(s) are still in 'Hold' state. Please process the memo or cancel the held slip(s) to proceed.");
                return false;
            }

            return true;
        }



        /// <summary>
        /// checks whether a new settlement can be added
        /// </summary>
        public bool CanAdd(out string reason)
        {
            bool result = true;
            reason = "";

            if (GetNextSettlementDate().Date > AppContext.CurrentDate.Date)
            {
                result = false;
                reason = AppContext.ResourceManager.GetString("Settlement_FutureDateNotAllowed");
            }
            return result;
        }

        #region Others

        /// <summary>
        /// Returns the no-sale reasons with a blank choice first. Clone copies only the schema, so
        /// the returned table starts empty; the blank row is added before the merge and therefore
        /// stays at the top, followed by the rows of type NOS.
        /// </summary>
        public DataTable GetNoSaleReasons()
        {
            DataSet reasonSet = _DAL.GetReasons(new ColumnList(new string[] { "ReasonId", "Reason" } ),
                new FilterCriteria("Type='NOS'"), null);
            DataSet returnSet = reasonSet.Clone();
            DataRow noReasonRow = returnSet.Tables[0].NewRow();

            // ReasonId is the reason's number here (v_Reason): the blank entry has none.
            noReasonRow["ReasonId"] = DBNull.Value;
            noReasonRow["Reason"] = "";

            returnSet.Tables[0].Rows.Add(noReasonRow);


            returnSet.Tables[0].Merge(reasonSet.Tables[0]);

            return returnSet.Tables[0];

        }
        public void RefreshPendingDS()
        {
            // Merge matches incoming rows by the SlipNo key set in Initialize; with
            // preserveChanges false the database values overwrite local ones, extra columns are
            // dropped, and rows missing from the new result are not removed.
            DataSet pendingDeliverySlip = this._DAL.GetPendingDeliverySlips(this._settlementFor);
            using (BusinessCodeContext)
            {
                this._pendingDeliverySlips.Merge(pendingDeliverySlip.Tables[0], false, MissingSchemaAction.Ignore);
            }
        }

        public void RefreshHeldBills()
        {
            // Same merge rules as RefreshPendingDS, matched on POSBillHoldId.
            DataSet heldPOSBill = this._DAL.GetHeldPOSBills(this._settlementFor);
            using (BusinessCodeContext)
            {
                this._heldPOSBills.Merge(heldPOSBill.Tables[0], false, MissingSchemaAction.Ignore);
            }
        }

        public void RefreshHeldDeliverySlips()
        {
            // Same merge rules, matched on DeliverySlipHoldId.
            DataSet heldDeliverySlip = this._DAL.GetHeldDeliverySlips(this._settlementFor);
            using (BusinessCodeContext)
            {
                this._heldDeliverySlips.Merge(heldDeliverySlip.Tables[0], false, MissingSchemaAction.Ignore);
            }
        }

        public DataTable GetStlmSMSTasks(string EventShortName)
        {
            return _DAL.GetStlmSMSTasks(EventShortName);
        }

        public DataTable GetStlmSMSTextAndRecipients(string query)
        {
            return _DAL.GetStlmSMSTextAndRecipients(query);
        }

        /// <summary>
        /// For Audit Purpose Only.
        /// </summary>
        public SettlementCollection.AuditdataDataTable ViewAuditData(int settlementId)
        {
            SettlementCollection.AuditdataDataTable auditDt = new SettlementCollection.AuditdataDataTable();
            DataSet ds = _DAL.ViewAuditData(settlementId);
            auditDt.BuildTypedDataTable(ds.Tables[0]);
            return auditDt;
        }

        #endregion Others

        /// <summary>
        /// Uses the loaded settlement date, so it needs a loaded instance.
        /// </summary>
        public DataSet GetOverdueTransferOrders()
        {
            return _DAL.GetOverdueTransferOrders(this.SettlementFor);
        }
        #endregion

        #region CommonProperties
        public int CreatorId
        {
            get
            {
                return GetProperty("CreatorId", _creatorId);
            }
            set
            {
                SetProperty("CreatorId", ref _creatorId, value);
            }
        }

        public string CreatorName
        {
            get
            {
                return GetProperty("CreatorName", _creatorName, "");
            }
            set
            {
                SetProperty("CreatorName", ref _creatorName, value);
            }
        }

        public DateTime CreatedOn
        {
            get
            {
                return GetProperty("CreatedOn", _createdOn, AppContext.CurrentDate);
            }
            set
            {
                SetProperty("CreatedOn", ref _createdOn, value);
            }
        }

        public int ModifierId
        {
            get
            {
                return GetProperty("ModifierId", _modifierId);
            }
            set
            {
                SetProperty("ModifierId", ref _modifierId, value);
            }
        }

        public string ModifierName
        {
            get
            {
                return GetProperty("ModifierName", _modifierName, "");
            }
            set
            {
                SetProperty("ModifierName", ref _modifierName, value);
            }
        }

        public DateTime ModifiedOn
        {
            get
            {
                return GetProperty("ModifiedOn", _modifiedOn, AppContext.CurrentDate);
            }
            set
            {
                SetProperty("ModifiedOn", ref _modifiedOn, value);
            }
        }
        #endregion

        #region Authorization Rules

        /// <summary>
        /// Only the Value column of the parameter grid is opened, once for create roles and once
        /// for edit roles; all other grid columns stay denied. The sessions table is editable only
        /// by DummyRole, and the "Settle" right set here is the first check in CanSettle. It reads
        /// the matrix table name, so the matrix built in Initialize must already exist.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader moduleRightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            List<string> createRoles = moduleRightsReader.GetCreateAllowedRoles(SettlementModel.ModuleShortCode);
            List<string> editRoles = moduleRightsReader.GetEditAllowedRoles(SettlementModel.ModuleShortCode);

            AuthorizationRules.AllowEditColumn(SettlementOthParamMatrix.TableName, "Value", createRoles.ToArray());
            AuthorizationRules.AllowEditColumn(SettlementOthParamMatrix.TableName, "Value", editRoles.ToArray());

            AuthorizationRules.AllowEditCollection(AllSessionsForDay.TableName, DummyRole.RoleName);

            INPOSModuleRightsReader nposModuleRightsReader = VeldeBex.Unity.Instance.Resolve<INPOSModuleRightsReader>();
            List<string> settleAllowedRoles = nposModuleRightsReader.GetSettleAllowedRoles();
            AuthorizationRules.AllowExecute("Settle", settleAllowedRoles.ToArray());
        }

        /// <summary>
        /// Once settled the instance is read-only, which in turn makes CanSettle refuse through its
        /// IsReadOnly check.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            if (Status == SettlementStatus.Settled)
                AuthorizationRules.InstanceMarkReadOnly(string.Format(AppContext.ResourceManager.GetString("Settlement_DocumentSettled")));
        }

        /// <summary>
        /// Type-level rights: get, create and edit roles all come from the module rights stored
        /// under ModuleShortCode.
        /// </summary>
        protected static new void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            List<string> getRoles = moduleRightsReader.GetGetAllowedRoles(SettlementModel.ModuleShortCode);
            List<string> createRoles = moduleRightsReader.GetCreateAllowedRoles(SettlementModel.ModuleShortCode);
            List<string> editRoles = moduleRightsReader.GetEditAllowedRoles(SettlementModel.ModuleShortCode);

            AuthorizationRules.AllowGet(typeof(SettlementModel), getRoles.ToArray());
            AuthorizationRules.AllowCreate(typeof(SettlementModel), createRoles.ToArray());
            AuthorizationRules.AllowEdit(typeof(SettlementModel), editRoles.ToArray());
        }
        #endregion
        /// <summary>
        /// Settles the saved day when CanSettle allows it: the day's figures and the settled status
        /// are written, and the settlement becomes read-only.
        /// </summary>
        public void Settle(bool ignoreOpenDocuments)
        {
            string reason;
            if (!CanSettle(ignoreOpenDocuments, out reason))
                throw new BLLException(reason);

            BusinessUserBase user = AppContext.User as BusinessUserBase;
            // The first cash mode in base currency supplies the id passed to the data layer; with
            // none defined an empty string is sent.
            DataRow[] cashMOPs = _MOP.Select("Type = 'CSH' and IsBaseCurrency = 1");
            string cashTypeMOPId = cashMOPs.Length > 0 ? Convert.ToString(cashMOPs[0]["MOPId"]) : "";

            // Without a business user the settlement is recorded against user id 0.
            int userId = user == null ? 0 : user.UserId.GetValueOrDefault();
            // One value is used both for the database write and the in-memory SettledOn, so the
            // two agree.
            DateTime settledOn = AppContext.CurrentDate;
            _DAL.Settle(SettlementId, settledOn, userId, _timestamp, "S", _settlementInfo.Tables[0], _openingBalance, cashTypeMOPId);

            // spPOSStlmSettle counts the row's DataVersion up by one.
            _timestamp++;
            // These fields change only after _DAL.Settle returns; if it throws, the instance keeps
            // its open state.
            _status = SettlementStatus.Settled;
            _settledOn = settledOn;
            _settledBy = AppUserInfo.Get(userId);
            // Called after the status change, so instance rules rebuilt from Status see the
            // settled state.
            ResetInstanceRules();
            OnPropertyChanged("Status");
        }

        #region Data Access

        protected override void New_Data()
        {
            // The condition 1 = 2 matches no rows, so Get_Data receives empty sets that still
            // carry the schema, and the IsNew branch adds the blank row Load needs.
            Get_Data(new FilterCriteria("1 = 2"));
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            // The same criteria select the settlement, its extra parameter values and its
            // sessions, so all three describe the same record.
            DataSet settlementSet = _DAL.GetSettlements(null, criteria, null);
            DataSet settlementOthParams = _DAL.GetPOSSettlementOth(null, criteria, null);
            DataSet settledSessions = _DAL.GetPOSSettlementSession(null, criteria, null);

            if (this.IsNew)
            {
                // Gives Load a row to read; its empty fields turn into defaults, such as id 0 and
                // status Open.
                DataRow row = settlementSet.Tables[0].NewRow();

                settlementSet.Tables[0].Rows.Add(row);

                _settlementFor = GetNextSettlementDate();
            }

            Load(settlementSet, settlementOthParams, settledSessions);

        }

        /// <summary>
        /// Fills the instance from the three result sets and then queries the rest of the day's
        /// data. It expects at least one settlement row. Only new settlements take the document
        /// lock here. The order matters: _settlementFor must be known before any date query, and
        /// _settlementInfo and _openingBalance must be set before the cash book and the
        /// other-than-cash list are built from them.
        /// </summary>
        private void Load(DataSet settlement, DataSet settlementOthParams, DataSet settledSessions)
        {
            DataRow settlementRow = settlement.Tables[0].Rows[0];

            _id = DBValueToCLRConverter.ToInt(settlementRow["POSStlmId"], 0);
            // Any stored status other than "S", including an empty one, is treated as Open.
            _status = (DBValueToCLRConverter.ToString(settlementRow["Status"], "") == "S") ? SettlementStatus.Settled : SettlementStatus.Open;

            _settledBy = AppUserInfo.Get(DBValueToCLRConverter.ToInt(settlementRow["StlmById"], 0));
            _settledOn = DBValueToCLRConverter.ToNullableDateTime(settlementRow["StlmOn"]);
            _comment = DBValueToCLRConverter.ToString(settlementRow["Comments"], "");
            _timestamp = DBValueToCLRConverter.ToInt64(settlementRow["DataVersion"], 0L);

            // For an existing settlement the date is always read from the record.
            // New settlement should always be calculated.
            if (this.IsNew)
            {
                // The date for a new settlement comes from the latest stored one, and the document
                // is locked for that date at once so other terminals see it in use.
                _settlementFor = GetNextSettlementDate();

                string lockSignature = LockedDocumentTypes.Settlement + "_" + _settlementFor.ToString("yyyyMMdd");
                this.Lock(LockedDocumentTypes.Settlement, _settlementFor.ToString("yyyyMMdd"), lockSignature, default(LockReason), "");
            }
            else
            {
                _settlementFor = DBValueToCLRConverter.ToDateTime(settlementRow["StlmFor"], AppContext.CurrentDate);
            }

            _reason = ReasonInfo.Get(DBValueToCLRConverter.ToInt(settlementRow["ReasonId"], 0));
            _footFall = DBValueToCLRConverter.ToNullableInt(settlementRow["FootFall"]);

            // Marks the moment of loading that CanSettle later uses to find bills made afterwards.
            _settlementLoadedOn = AppContext.CurrentDate;

            //'get all sessions for the day'
            DataTable dtSessionsOnSettlementDay = GetSessionsOnDay(_settlementFor, SessionStates.Any);

            // The counts taken here are the baseline that CanSettle compares against.
            _allSessionsForDay.BuildTypedDataTable(dtSessionsOnSettlementDay);

            _openSessionCount = _allSessionsForDay.Select("Status = 'O'").Length;
            _closeSessionCount = _allSessionsForDay.Select("Status = 'C'").Length;

            //'DAY SETTLEMENT OTHER VALUES
            LoadSettlementOtherParamsData(settlementOthParams);

            //Refresh Cash Book
            string settlementInfoQuery = $"SELECT * FROM v_StlmInfo WHERE {Utilities.CreateSQLDateFilter("BillDate", "=", this.SettlementFor, false)} order by DisplayOrder";
            this._settlementInfo = this._DAL.GetSettlementInfo(settlementInfoQuery);

            // Base-currency cash rows from all earlier days give the opening balance. For example
            // earlier receipts of 10,000.00 and payments of 5,778.79 give an opening balance of
            // 4,221.21.
            settlementInfoQuery = $"select * from v_StlmInfo a, v_MOP b where {Utilities.CreateSQLDateFilter("a.BillDate", "<", this.SettlementFor, false)} and MOPType = 'CSH' and a.MOPId = b.MOPId and b.IsBaseCurrency = 1";

            DataSet dsClosingBalance = this._DAL.GetSettlementInfo(settlementInfoQuery);

            decimal Receipt = 0m;
            decimal Payment = 0m;
            // With no earlier rows both sums stay 0; a sum over rows that match no filter comes
            // back empty and is converted to 0.
            if (dsClosingBalance.Tables[0].Rows.Count > 0)
            {
                Receipt = DBValueToCLRConverter.ToDecimal(dsClosingBalance.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'R'"), 0m);
                Payment = DBValueToCLRConverter.ToDecimal(dsClosingBalance.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'P'"), 0m);
            }

            _openingBalance = Receipt - Payment;

            // The cash book built from _settlementInfo and _openingBalance is merged into the
            // table exposed by SettlementCashBookCollection.
            this._settlementCashBook.Merge(this.LoadSettlementCashBookData());

            // This reads the _settlementInfo rows replaced above, so it must run after that query.
            this.LoadSettlementInapplicableMOPsCollection();

            var dsPendingDs = this._DAL.GetPendingDeliverySlips(this._settlementFor);
            var dsHeldBills = this._DAL.GetHeldPOSBills(this._settlementFor);
            var dsHeldDeliverySlips = this._DAL.GetHeldDeliverySlips(this.SettlementFor);

            // The three document tables are filled from the database for the settlement date; the
            // Refresh methods later merge into them by key.
            this._pendingDeliverySlips.BuildTypedDataTable(dsPendingDs.Tables[0]);
            this._heldPOSBills.BuildTypedDataTable(dsHeldBills.Tables[0]);
            this._heldDeliverySlips.BuildTypedDataTable(dsHeldDeliverySlips.Tables[0]);
        }

        protected override void Save_Data()
        {
            // A missing reason is sent as an empty id.
            string reasonId = _reason == null ? "" : _reason.ReasonId;
            // Only sessions with Status 'C' are saved, together with the parameter grid; the data
            // layer returns the id, which is new for a first save.
            _id = _DAL.Save(_id, SettlementFor, SettledOn, _settledBy == null ? 0 : _settledBy.UserId, Status == SettlementStatus.Settled ? "S" : "O",
                _timestamp, AllSessionsForDay.Select("Status = 'C'"), SettlementOthParamMatrix, reasonId, FootFall, Comment);

            // The record is read back so _timestamp holds the DataVersion written by the save,
            // ready for the next Save or Settle.
            DataSet settlementSet = _DAL.GetSettlements(null, new FilterCriteria("POSStlmId = " + _id), null);
            _timestamp = DBValueToCLRConverter.ToInt64(settlementSet.Tables[0].Rows[0]["DataVersion"], 0L);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this._DAL.GetSettlements(columns, criteria, sortOrder);
        }

        /// <summary>
        /// The lock is described by the date in yyyyMMdd form, which also makes up the document
        /// number, with reason InUse.
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            documentType = LockedDocumentTypes.Settlement;
            documentNo = SettlementFor.ToString("yyyyMMdd");
            lockSignature = "Settlement_" + SettlementFor.ToString("yyyyMMdd");
            lockReason = LockReason.InUse;
            lockMessage = "";
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Maps each session id to its terminal name; a session id appearing twice would make
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<int, string> GetSettledSessions(DataSet settlementSessions)
        {
            Dictionary<int, string> sessions = new Dictionary<int, string>();

            foreach (DataRow row in settlementSessions.Tables[0].Rows)
            {
                sessions.Add(DBValueToCLRConverter.ToInt(row["POSSessionId"], 0), Convert.ToString(row["TerminalName"]));
            }

            return sessions;
        }

        /// <summary>
        /// Returns sessions whose span covers the date: opened on or before it, and closed on or
        /// after it, with sessions still open measured to the server's current time. A session
        /// opened on day 1 and closed on day 3 therefore counts for day 2. Closed and Open add a
        /// status filter; Any returns both.
        /// </summary>
        private DataTable GetSessionsOnDay(DateTime date, SessionStates sessionCurrentState)
        {
            string selectString;

            string stlmFor;

            stlmFor = Utilities.CreateSQLDateString(date, false);

            if (sessionCurrentState == SessionStates.Closed)
            {
                selectString =
                    "SELECT POSSessionId, TerminalName,TerminalId, OpenOn, ClosedOn, Status, StatusDisplay FROM v_POSSession WHERE status = 'C' " +
                    "and CONVERT(date, OpenOn) <= " + stlmFor +
                    "and CONVERT(date, ISNULL(ClosedOn, GETDATE())) >= " + stlmFor;
            }
            else if (sessionCurrentState == SessionStates.Open)
            {
                selectString =
                    "SELECT POSSessionId, TerminalName,TerminalId, OpenOn, ClosedOn, Status, StatusDisplay FROM v_POSSession WHERE status = 'O' " +
                    "and CONVERT(date,OpenOn) <= " + stlmFor +
                    "and CONVERT(date, ISNULL(ClosedOn, GETDATE())) >= " + stlmFor;
            }
            else
            {
                selectString =
                    "SELECT POSSessionId, TerminalName, TerminalId, OpenOn, ClosedOn, Status, StatusDisplay FROM v_POSSession " +
                    "WHERE CONVERT(date, OpenOn) <= " + stlmFor +
                    "and CONVERT(date, ISNULL(ClosedOn, GETDATE())) >= " + stlmFor;
            }

            return _DAL.GetPOSSessions(selectString).Tables[0];
        }

        /// <summary>
        /// Builds the grid of extra parameters with no values. Types are reduced to single letters,
        /// case-insensitively, so "Number" becomes "N"; any other type throws, which stops
        /// Initialize.
        /// </summary>
        private DataTable ConstructSettlementOthParamMatrix()
        {
            DataTable dtblSettlementOthParam = new DataTable();
            dtblSettlementOthParam.TableName = "SettlementOthParamMatrix";

            dtblSettlementOthParam.Columns.Add("SettlementId", typeof(int));
            dtblSettlementOthParam.Columns.Add("OthParamId", typeof(string));
            dtblSettlementOthParam.Columns.Add("OthParamName", typeof(string));
            dtblSettlementOthParam.Columns.Add("Value", typeof(string));
            dtblSettlementOthParam.Columns.Add("DataType", typeof(string));
            dtblSettlementOthParam.Columns.Add("MaxLength", typeof(int));
            dtblSettlementOthParam.Columns.Add("Precision", typeof(int));
            dtblSettlementOthParam.Columns.Add("ValidateFromList", typeof(string));
            dtblSettlementOthParam.Columns.Add("Mandatory", typeof(int));
            dtblSettlementOthParam.Columns.Add("ValidateList", typeof(int));


            DataSet othParamSet = _DAL.GetDaySettlementOthParams(null, new FilterCriteria("IsExtinct=0"), null);
            foreach (DataRow row in othParamSet.Tables[0].Rows)
            {
                DataRow dr = dtblSettlementOthParam.NewRow();

                dr["OthParamId"] = Convert.ToString(row["DayStlmParamOTHId"]);
                dr["OthParamName"] = Convert.ToString(row["DayStlmParamOTHName"]);

                string dataType = "";

                switch (Convert.ToString(row["Type"]).ToUpper())
                {
                    case "STRING":
                        dataType = "S";
                        break;
                    case "NUMBER":
                        dataType = "N";
                        break;
                    case "LIST":
                        dataType = "L";
                        break;
                    case "DATE":
                        dataType = "D";
                        break;
                    default:
                        throw new Exception("Unknown datatype. Cannot show respective control in grid.");
                }

                dr["DataType"] = dataType;
                dr["MaxLength"] = DBValueToCLRConverter.ToInt(row["Length"], 0);
                dr["Precision"] = DBValueToCLRConverter.ToInt(row["Precision"], 0);
                dr["Mandatory"] = DBValueToCLRConverter.ToInt(row["IsMandatory"], 0);

                int validateList = DBValueToCLRConverter.ToInt(row["ValidateList"], 0);
                // List values switch commas for pipes, so "A,B" becomes "A|B"; when ValidateList
                // is 0 a leading pipe is added, giving "|A|B".
                string vList = Convert.ToString(row["ListValues"]).Replace(",", "|");
                if (validateList == 0)
                    vList = "|" + vList;
                dr["ValidateFromList"] = vList;
                dr["ValidateList"] = validateList;

                dtblSettlementOthParam.Rows.Add(dr);
            }

            return dtblSettlementOthParam;
        }

        /// <summary>
        /// Depends on previous settlement.
        /// </summary>
        private DateTime GetNextSettlementDate()
        {
            DateTime date;
            DataSet settlementSet = _DAL.GetSettlements(new ColumnList(new string[] { "TOP 1 StlmFor" } ),
                null, new SortOrder(new string[] { "StlmFor Desc" }));

            if (settlementSet.Tables[0].Rows.Count == 0)
                date = MyStoreInfo.Get().OperationStartDate;                
            else
                date = DBValueToCLRConverter.ToDateTime(settlementSet.Tables[0].Rows[0]["StlmFor"], AppContext.CurrentDate).AddDays(1);

            return date;

        }

        /// <summary>
        /// Refills the four open-document tables for the settlement date and sets
        /// openDocumentsFound when any row is found. Goods documents need Status 'O', while
        /// journals count unless their Status is 'C' or 'S'. Journals are first looked up by
        /// BookStockDate and only when none match by AuditStartDate; either way the number comes
        /// from AuditJournalName and the date from BookStockDate.
        /// </summary>
        private OpenDocumentCollection GetOpenDocuments()
        {
            OpenDocumentCollection o = new OpenDocumentCollection();

            openDocumentsFound = false;
            dtblOpenGRCData.Clear();
            dtblOpenGRTData.Clear();
            dtblOpenSTFData.Clear();
            dtblOpenJournalData.Clear();

            string stlmFor = Utilities.CreateSQLDateString(SettlementFor, false);

            DataSet openGRCSet = _DAL.GetOpenGRCDocuments(null, new FilterCriteria("DocDate = " + stlmFor + "AND Status = 'O'"), null);
            foreach (DataRow dr in openGRCSet.Tables[0].Rows)
            {
                OpenDocumentCollection.OpenGRCDataTableRow r = dtblOpenGRCData.NewOpenGRCDataTableRow();
                r.DocNo = Convert.ToString(dr["DocNo"]);
                r.DocDate = DBValueToCLRConverter.ToDateTime(dr["DocDate"], AppContext.CurrentDate);
                dtblOpenGRCData.Rows.Add(r);
                openDocumentsFound = true;
            }

            DataSet openGRTSet = _DAL.GetOpenGRTDocuments(null, new FilterCriteria("DocDate = " + stlmFor + "AND Status = 'O'"), null);
            foreach (DataRow dr in openGRTSet.Tables[0].Rows)
            {
                OpenDocumentCollection.OpenGRTDataTableRow r = dtblOpenGRTData.NewOpenGRTDataTableRow();
                r.DocNo = Convert.ToString(dr["DocNo"]);
                r.DocDate = DBValueToCLRConverter.ToDateTime(dr["DocDate"], AppContext.CurrentDate);
                dtblOpenGRTData.Rows.Add(r);
                openDocumentsFound = true;
            }

            DataSet openSTFSet = _DAL.GetOpenSTFDocuments(null, new FilterCriteria("DocDate = " + stlmFor + "AND Status = 'O'"), null);
            foreach (DataRow dr in openSTFSet.Tables[0].Rows)
            {
                OpenDocumentCollection.OpenSTFRDataTableRow r = dtblOpenSTFData.NewOpenSTFRDataTableRow();
                r.DocNo = Convert.ToString(dr["DocNo"]);
                r.DocDate = DBValueToCLRConverter.ToDateTime(dr["DocDate"], AppContext.CurrentDate);
                dtblOpenSTFData.Rows.Add(r);
                openDocumentsFound = true;
            }

            DataSet openJournalSet = _DAL.GetOpenJournalDocuments(null, new FilterCriteria("BookStockDate = " + stlmFor + "AND Status != 'C' AND Status != 'S'"), null);
            if (openJournalSet.Tables[0].Rows.Count == 0)
                openJournalSet = _DAL.GetOpenJournalDocuments(null, new FilterCriteria("AuditStartDate = " + stlmFor + "AND Status != 'C' AND Status != 'S'"), null);

            foreach (DataRow dr in openJournalSet.Tables[0].Rows)
            {
                OpenDocumentCollection.OpenJournalsDataTableRow r = dtblOpenJournalData.NewOpenJournalsDataTableRow();
                r.DocNo = Convert.ToString(dr["AuditJournalName"]);
                r.DocDate = DBValueToCLRConverter.ToDateTime(dr["BookStockDate"], AppContext.CurrentDate);
                dtblOpenJournalData.Rows.Add(r);
                openDocumentsFound = true;
            }

            o.Merge(dtblOpenGRCData);
            o.Merge(dtblOpenGRTData);
            o.Merge(dtblOpenSTFData);
            o.Merge(dtblOpenJournalData);

            return o;
        }

        /// <summary>
        /// Copies the saved values onto the grid by parameter id; values for ids missing from the
        /// grid are ignored by UpdateValueInOthParams.
        /// </summary>
        private void LoadSettlementOtherParamsData(DataSet dstSettlementOth)
        {
            foreach (DataRow row in dstSettlementOth.Tables[0].Rows)
            {
                string othParamId = Convert.ToString(row["DayStlmParamOthId"]);
                string value = Convert.ToString(row["OthValue"]);

                this.UpdateValueInOthParams(othParamId, value);
            }
        }

        /// <summary>
        /// First adds one row for each payment mode other than base-currency cash, then fills the
        /// amounts from the day's rows that are not CashSummary. Each such row's MOPId is expected
        /// to be in the list just built; a later row for the same mode overwrites an earlier one.
        /// </summary>
        private void LoadSettlementInapplicableMOPsCollection()
        {
            // load inapplicable cash MOP - MOPs where type is CSH and IsBaseCurrencyis false
            // load LCC - MOPs where type is anything except CSH

            DataRow[] inapplicableMOPs = this._MOP.Select("(Type = 'CSH' and IsBaseCurrency = 0) or (Type <> 'CSH')");

            foreach (DataRow dr in inapplicableMOPs)
            {
                SettlementCollection.OtherThanCashCollectionRow row = this._settlementInapplicableMOPs.NewOtherThanCashCollectionRow();

                row.MOPId = Convert.ToString(dr["MOPId"]);
                row.MOPType = Convert.ToString(dr["Type"]);
                row.MOPName = Convert.ToString(dr["MOPName"]);


                this._settlementInapplicableMOPs.Rows.Add(row);

            }

            foreach (DataRow dr in this._settlementInfo.Tables[0].Select("Type <> 'CashSummary'"))
            {

                string mopId = Convert.ToString(dr["MOPId"]);
                string receiptPayment = Convert.ToString(dr["ReceiptPayment"]);

                SettlementCollection.OtherThanCashCollectionRow[] othDayClose = (SettlementCollection.OtherThanCashCollectionRow[])this._settlementInapplicableMOPs.Select("MOPId = '" + mopId + "'");
    
                othDayClose[0].Particulars =  Convert.ToString(dr["Particulars"]);
                othDayClose[0].ForExAmt = DBValueToCLRConverter.ToDecimal(dr["ForExAmt"], 0m);
                othDayClose[0].Particulars = Convert.ToString(dr["Particulars"]);

                // Payments are stored as negatives, so a payment of 250 is shown as -250, while
                // receipts keep their sign.
                if (receiptPayment == "P")
                    othDayClose[0].Amount = -1m * DBValueToCLRConverter.ToDecimal(dr["Amount"], 0m);
                else
                    othDayClose[0].Amount = DBValueToCLRConverter.ToDecimal(dr["Amount"], 0m);
            }
        }

        /// <summary>
        /// Writes to the first grid row with that id. Checks are bypassed because the grid denies
        /// all columns by default, and SettlementId, written here as well, is never opened to any
        /// role.
        /// </summary>
        private void UpdateValueInOthParams(string othParamId, string value)
        {
            DataRow[] rows = this._settlementOthParamMatrix.Select("OthParamId = '" + othParamId + "'");

            if (rows.Length > 0)
            {
                using (BypassAuthorizationChecks)
                {
                    rows[0]["SettlementId"] = _id;
                    rows[0]["Value"] = value;
                }
            }
        }

        //'Build the cash book with respect to the details retrieved from the SQL Server'

        //'Date		Receipts		Amount		Date	Payments	Amount'
        //'				Opening Bal b/d	4,221.21						
        //'21/7/2016	Selling		    548.25		21/07/2016	Select MOP	100.00'
        //'21/07/2016	Bill No		    154.00						
        //'21/07/2016	Bill No		    198.00						
        //'21/07/2016   Withdrawal		165.50		21/07/2016	Expenses	25.25'
        //'21/07/2016   Expenses		65.00		21/07/2016	PU Settle	75.00'

        private SettlementCollection.CashBookDataTable LoadSettlementCashBookData()
        {
            decimal ClosingBalance = 0m;
            SettlementCollection.CashBookDataTable CashBookDataTable = new SettlementCollection.CashBookDataTable();

            DataRow[] rowsReceipts = this._settlementInfo.Tables[0].Select("ReceiptPayment = 'R' And Type = 'CashSummary'");
            DataRow[] rowsPayments = this._settlementInfo.Tables[0].Select("ReceiptPayment = 'P' And Type = 'CashSummary'");

            decimal sumReceipts = DBValueToCLRConverter.ToDecimal(this._settlementInfo.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'R' And Type = 'CashSummary'"), 0m);
            decimal sumPayments = DBValueToCLRConverter.ToDecimal(this._settlementInfo.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'P' And Type = 'CashSummary'"), 0m);

            if (this._openingBalance >= 0)
                sumReceipts += Math.Abs(this._openingBalance);
            else
                sumPayments += Math.Abs(this._openingBalance);

            ClosingBalance = sumReceipts - sumPayments;

            // For example 2 receipts and 1 payment give greaterRecord 2, and the loop creates rows
            // 0 to 5.
            int greaterRecord = rowsReceipts.Length > rowsPayments.Length ? rowsReceipts.Length : rowsPayments.Length;

            for (int record = 0; record <= greaterRecord + 3; record++)
            {
                DataRow newRow = CashBookDataTable.NewRow();
                newRow["Payment"] = null;
                newRow["PaidAmount"] = DBNull.Value;
                newRow["Receipt"] = null;
                newRow["ReceivedAmount"] = DBNull.Value;
                
                CashBookDataTable.Rows.Add(newRow);

            }

            var firstRow = CashBookDataTable.Rows[0];
            //  '0h Display opening balance'
            if (this._openingBalance < 0)
            {
                firstRow["Payment"] = "To Balance b/d";
                firstRow["PaidAmount"] = Math.Abs(this._openingBalance);
            }
            else
            {
                firstRow["Receipt"] = "To Balance b/d";
                firstRow["ReceivedAmount"] = Math.Abs(this._openingBalance);
            }

            //  '1st - greaterRecord Show day settlement info'
            for (int cnt = 0; cnt < rowsReceipts.Length; cnt++)
            {
                var currentRow = CashBookDataTable.Rows[cnt + 1];
                currentRow["Receipt"] = rowsReceipts[cnt]["Particulars"];
                currentRow["ReceivedAmount"] = rowsReceipts[cnt]["Amount"];
            }

            for (int cnt = 0; cnt < rowsPayments.Length; cnt++)
            {
                var currentRow = CashBookDataTable.Rows[cnt + 1];
                currentRow["Payment"] = rowsPayments[cnt]["Particulars"];
                currentRow["PaidAmount"] = rowsPayments[cnt]["Amount"];
            }

            //  '2nd - greaterRecord+1 Show closing balance'
            var closingBalanceRow = CashBookDataTable.Rows[greaterRecord + 1];
            // With opening 100, receipts 500 and payments 200, the receipt total is 600 and the
            // closing balance is 400, shown on the payment side; the totals are 200 + 400 = 600
            // against 600. A zero closing balance falls to the receipt side.
            if (ClosingBalance > 0)
            {
                closingBalanceRow["Payment"] = "By Balance c/d";
                closingBalanceRow["PaidAmount"] = Math.Abs(ClosingBalance);
            }
            else
            {
                closingBalanceRow["Receipt"] = "By Balance c/d";
                closingBalanceRow["ReceivedAmount"] = Math.Abs(ClosingBalance);
            }

            var totalRow = CashBookDataTable.Rows[greaterRecord + 3];

            //'3rd - greaterRecord+3 Show total'
            if (ClosingBalance > 0)
            {
                totalRow["Payment"] = "Total";
                totalRow["PaidAmount"] = sumPayments + Math.Abs(ClosingBalance);
                totalRow["Receipt"] = "Total";
                totalRow["ReceivedAmount"] = sumReceipts;
            }
            else
            {
                totalRow["Payment"] = "Total";
                totalRow["PaidAmount"] = sumPayments;
                totalRow["Receipt"] = "Total";
                totalRow["ReceivedAmount"] = sumReceipts + Math.Abs(ClosingBalance);
            }

            return CashBookDataTable;
        }


        /// <summary>
        /// Forces the sign of the changed payment-mode column to match the row's Sign, which counts
        /// as "+" when empty. With Sign "-" a value of 50 becomes -50, and with "+" a value of -50
        /// becomes 50; other signs keep the value. The grid and the sessions table are skipped. If
        /// the write raises this handler again, the value already has the right sign and is left
        /// alone.
        /// </summary>
        protected override void Collection_RowChanged(string collectionName, object sender, DataRowChangeEventArgs e)
        {
            if (collectionName == "SettlementOthParamMatrix")
                return;

            if (collectionName == "AllSessionsForDay")
                return;

            if (String.IsNullOrEmpty(this._changedMOPShortCode))
                return;

            string sign = DBValueToCLRConverter.ToString(e.Row["Sign"], "+");
            if (e.Row[this._changedMOPShortCode] != DBNull.Value)
            {
                decimal amt = DBValueToCLRConverter.ToDecimal(e.Row[this._changedMOPShortCode], 0m);
                if (sign == "-")
                {
                    if (amt > 0)
                        e.Row[this._changedMOPShortCode] = amt * -1;
                }
                else if (sign == "+")
                {
                    if (amt < 0)
                        e.Row[this._changedMOPShortCode] = amt * -1;
                }
                else
                {
                    e.Row[this._changedMOPShortCode] = amt;
                }
            }
        }

        #endregion Private Functions

        #region Data Annotations and Row Valaidation

        /// <summary>
        /// Text and number values may be up to MaxLength + Precision characters long; for example
        /// MaxLength 10 and Precision 2 allow 12. A non-empty date must parse with
        /// DateTime.TryParse under the current culture. Empty values pass here, since mandatory
        /// parameters are enforced by CanSettle, and list types are not checked.
        /// </summary>
        private RowValidationResults IsSettlementOthParamRowValid(DataRow drow, out string reason)
        {
            reason = "";
            RowValidationResults retVal = RowValidationResults.Valid;

            int othParamId = DBValueToCLRConverter.ToInt(drow["OthParamId"], 0);
            string othParamName = Convert.ToString(drow["OthParamName"]);
            string value = Convert.ToString(drow["Value"]);
            string dataType = Convert.ToString(drow["DataType"]);
            int maxLength = DBValueToCLRConverter.ToInt(drow["MaxLength"], 500);
            int precision = DBValueToCLRConverter.ToInt(drow["Precision"], 0);
            int validateList = DBValueToCLRConverter.ToInt(drow["ValidateList"], 0);

            if (dataType == "S" || dataType == "N")
            {
                if (value.Length > maxLength + precision)
                {
                    reason = "Value can be maximum " + (maxLength + precision) + " character long.";
                    retVal = RowValidationResults.Invalid;
                }
            }

            if (dataType == "D" && !string.IsNullOrEmpty(value))
            {
                DateTime date;
                bool blnResult = DateTime.TryParse(value, out date);

                if (!blnResult)
                {
                    reason = "Supplied date is invalid.";

                    retVal = RowValidationResults.Invalid;
                }
            }

            return retVal;
        }

        #endregion Data Annotations and Row Valaidation

    }
}
