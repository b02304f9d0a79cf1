using System;
using System.Data;
using System.Linq;
using System.Text;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Security;
using NPOS.Types.Security;
using NPOS.Types.StockPoint;
using NPOS.Types.MyStore;
using VeldeBex.Security.Business;
using NPOS.Types;


using IXLEDEX.StockAudit.Business.Validators;
using NPOS.Types.StockAudit;
using System.Transactions;
using static NPOS.Types.StockAudit.StockAuditCollection;
using Microsoft.Practices.Unity;
using StringLengthValidatorAttribute = Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidatorAttribute;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.Business
{
	[AuditJournalValidator]
	[PessimisticEdit]
	public partial class StockAuditJournalModel : RootBusinessObjectBase, IStockAuditJournal
	{
		#region Members

		/// <summary>
		/// Journal key used in every filter string built below; it is 0 for a new journal until
		/// Save_Data stores the id returned by _DAL.Save.
		/// </summary>
		int _id;
		string _journalName;
		/// <summary>
		/// Null when book stock date entry is not allowed for a new journal; Load sets it to today
		/// only when the policy reads RuleOperation.Allow.
		/// </summary>
		DateTime ? _bookStockDate;
		DateTime _auditStartDate;
		DateTime _auditEndDate;
		/// <summary>
		/// Not stored as its own column: Load derives it from the Status column equalling "C".
		/// </summary>
		bool _isClosed;
		DateTime ? _closedOn;
		AppUserInfo _closedBy;
		string _assortmentType;
		/// <summary>
		/// Backs the PostStock property.
		/// </summary>
		bool _isStockPostingAllowed;
		string _schedule;
		MyStoreInfo _myStore;
		string _remarks;
        /// <summary>
        /// Raw status code; Load sets "O" for new journals and ActivateJournal changes it to "A".
        /// </summary>
        string _status;
        int _creatorId;
        string _creatorName;
        DateTime _createdOn;
        int _modifierId;
        string _modifierName;
        DateTime _modifiedOn;
        /// <summary>
        /// DataVersion of the row, read by Load and UpdateDataversion and passed unchanged to
        /// _DAL.Save.
        /// </summary>
        long _timestamp;
		/// <summary>
		/// Holds a RuleOperation value as an int; for new journals it comes from policy settings,
		/// for existing ones from the journal row.
		/// </summary>
		int _allowBookStockDateEntryPolicy = 0;
        IStockAuditDataAccess _DAL;
		IOpenJournalAssortments _openJournalAssortments;
		/// <summary>
		/// Created once in Initialize; Load fills this same instance through
		/// Utilities.BuildTypedDataTable rather than replacing it.
		/// </summary>
		AuditJournalItemDataTable _auditJournalItems;
        /// <summary>
        /// Assortment rows sent to _DAL.Save; AssignAuditPlan clears them and rebuilds them from
        /// the chosen plan.
        /// </summary>
        AuditJournalAssortmentDataTable _journalAssortments;
        StockPointInfo _stockPoint;


        #endregion

		#region Object Construction and Initialization

		/// <summary>
		/// Resolves the data-access and open-assortment services from the Unity container and
		/// creates the empty typed tables that Load and AssignAuditPlan later fill in place.
		/// </summary>
		protected override void Initialize()
		{
			_DAL = Unity.Instance.Resolve<IStockAuditDataAccess>();
			_openJournalAssortments = Unity.Instance.Resolve<IOpenJournalAssortments>();
            _auditJournalItems = new AuditJournalItemDataTable();
            _journalAssortments = new AuditJournalAssortmentDataTable();
			// Captured once; its OperationStartDate is the fallback in
			// IsSettlementThresholdCrossed and the bound in
			// IsBookStockDateBeforeOperationStartDate.
			_myStore = MyStoreInfo.Get();
			_openJournalAssortments = Unity.Instance.Resolve<IOpenJournalAssortments>();
		}

		#endregion

		#region Properties

		public int Id
		{
			// The property is tracked under the name "AuditJournalId", not "Id"; Save_Data writes
			// _id directly and raises the change for "Id" itself.
			get { return GetProperty<int>("AuditJournalId", _id, 0); }
			private set { SetProperty<int>("AuditJournalId", ref _id, value); }
		}

		/// <summary>
		/// Optional text: an empty value passes, up to 500 characters.
		/// </summary>
		[StringLengthValidator(0, 500, MessageTemplateResourceType = typeof(IXLEDEX.Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
		public string Remarks
		{
			get { return GetProperty<string>("Remarks", _remarks, ""); }
			set { SetProperty<string>("Remarks", ref _remarks, value); }
		}


		/// <summary>
		/// Required, 1 to 100 characters, and checked for uniqueness by the AuditJournalNameUnique
		/// validator; ReconstructJournalName can overwrite it.
		/// </summary>
		[StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(IXLEDEX.Globalization.Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
		[AuditJournalNameUnique(MessageTemplateResourceType = typeof(IXLEDEX.Globalization.Contents), MessageTemplateResourceName = "Generic_UniqueName", Tag = "Audit Journal name")]
		public string JournalName
		{
			get { return GetProperty<string>("JournalName", _journalName, ""); }
			set { SetProperty<string>("JournalName", ref _journalName, value); }
		}



		public string Status
		{
			// Save_Data passes the literal "O" to _DAL.Save rather than this value, while
			// ActivateJournal persists its change through UpdateJournalStatus.
			get { return GetProperty<string>("Status", _status, ""); }
			set { SetProperty<string>("Status", ref _status, value); }
		}

        /// <summary>
        /// IsStartDateValid separately checks this date against the earliest audit count date
        /// stored for the journal.
        /// </summary>
        [AuditStartDateCheck(MessageTemplateResourceType = typeof(IXLEDEX.Globalization.Contents), MessageTemplateResourceName = "AuditJournal_AuditStartDateCheck", Tag = "Audit Start Date")]
		public DateTime AuditStartDate
		{
			get { return GetProperty<DateTime>("AuditStartDate", _auditStartDate, DateTime.Now); }
			set { SetProperty<DateTime>("AuditStartDate", ref _auditStartDate, value); }
		}


		/// <summary>
		/// IsEndDateValid separately checks this date against the latest audit count date stored
		/// for the journal.
		/// </summary>
		[AuditEndDateCheck(MessageTemplateResourceType = typeof(IXLEDEX.Globalization.Contents), MessageTemplateResourceName = "AuditJournal_AuditEndDateCheck", Tag = "Audit End Date")]
		public DateTime AuditEndDate
		{
			get { return GetProperty<DateTime>("AuditEndDate", _auditEndDate, DateTime.Now); }
			set { SetProperty<DateTime>("AuditEndDate", ref _auditEndDate, value); }
		}

		/// <summary>
		/// Nullable: CanPost, IsBookStockDateSettled and IsBookStockDateBeforeOperationStartDate
		/// all depend on whether it has a value.
		/// </summary>
		public DateTime ? BookStockDate
		{
            get { return GetProperty<DateTime? >("BookStockDate", _bookStockDate, DateTime.Now); }
            set
            {
                SetProperty<DateTime? >("BookStockDate", ref _bookStockDate, value);
            }
		}

		/// <summary>
		/// Private setter; nothing in this class assigns it, so it keeps whatever the field holds.
		/// </summary>
		public AppUserInfo ClosedBy
		{
			get { return GetProperty<AppUserInfo>("ClosedBy", _closedBy, null); }
			private set { SetProperty<AppUserInfo>("ClosedBy", ref _closedBy, value); }
		}

		public DateTime ? ClosedOn
		{
			get { return GetProperty<DateTime ? >("ClosedOn", _closedOn, DateTime.Now); }
			private set { SetProperty<DateTime ? >("ClosedOn", ref _closedOn, value); }
		}

		/// <summary>
		/// Private setter; in this class the value comes only from Load, so a journal becomes
		/// closed only through its stored Status.
		/// </summary>
		public bool IsClosed
		{
			get { return GetProperty<bool>("IsClosed", _isClosed, false); }
			private set { SetProperty<bool>("IsClosed", ref _isClosed, value); }
		}


		/// <summary>
		/// No setter; callers get the table that Load filled.
		/// </summary>
		public AuditJournalItemDataTable AuditJournalItems
		{
            get { return GetProperty<AuditJournalItemDataTable>("AuditJournalItems", _auditJournalItems, null); }
		}

		/// <summary>
		/// No setter; AssignAuditPlan and Load refill this table, and Save_Data passes it to
		/// _DAL.Save.
		/// </summary>
		public AuditJournalAssortmentDataTable AuditJournalAssortments
		{
            get { return GetProperty<AuditJournalAssortmentDataTable>("AuditJournalAssortments", _journalAssortments, null); }
		}
		/// <summary>
		/// Backed by _isStockPostingAllowed and saved as 1 or 0; CanChangePostStock decides whether
		/// the user may toggle it.
		/// </summary>
		public bool PostStock
		{
			get { return GetProperty<bool>("PostStock", _isStockPostingAllowed, false); }
			set { SetProperty<bool>("PostStock", ref _isStockPostingAllowed, value); }
		}

		/// <summary>
		/// Loaded from the AuditJournalScheduleDisplay column, or set to "On Demand" when an audit
		/// plan is assigned.
		/// </summary>
		public string Schedule
		{
			get { return GetProperty<string>("Schedule", _schedule, ""); }
			private set { SetProperty<string>("Schedule", ref _schedule, value); }
		}

		/// <summary>
		/// Copied from the assigned plan; CanActivateJournal treats "A" as the entire-store
		/// assortment.
		/// </summary>
		public string AssortmentType
		{
			get { return GetProperty<string>("AssortmentType", _assortmentType, ""); }
			private set { SetProperty<string>("AssortmentType", ref _assortmentType, value); }
		}

		public StockPointInfo StockPoint
		{
			get { return GetProperty<StockPointInfo>("StockPoint", _stockPoint, null); }
			private set { SetProperty<StockPointInfo>("StockPoint", ref _stockPoint, value); }
		}

		/// <summary>
		/// An int holding a RuleOperation value rather than a bool; it is saved with the journal so
		/// later loads keep the policy in force at creation.
		/// </summary>
		public int IsBookStockDateEntryAllowed
		{
			get { return GetProperty<int>("IsBookStockDateEntryAllowed", _allowBookStockDateEntryPolicy, (int)RuleOperation.Allow); }
			private set { SetProperty<int>("IsBookStockDateEntryAllowed", ref _allowBookStockDateEntryPolicy, value); }
		}

		#endregion

		#region Methods
        /// <summary>
        /// Key passed to both module rights readers when the type-level and object-level
        /// authorization rules are built.
        /// </summary>
        private const string ModuleShortCode = "StockAuditJournal"; //Needed for setting the authorization rules

		string _auditPlanName;

		public string AuditPlanName
		{
			get { return GetProperty<string>("AuditPlanName", _auditPlanName, ""); }
			set { SetProperty<string>("AuditPlanName", ref _auditPlanName, value); }
		}

		/// <summary>
		/// Only allowed while the journal is new: it looks the plan up by name, clears the stock
		/// point for the entire-store plan, replaces the assortments with the plan's rows and
		/// copies the plan name, post-stock flag, schedule and assortment type.
		/// </summary>
		public void AssignAuditPlan(string planName)
		{
            Guard.ArgumentNotNullOrEmptyString(planName, "planName");

            // Re-planning an existing journal would replace its saved assortments, so edit mode is
            // refused outright.
            if (this.IsNew == false)
                throw new BLLException("Audit plan can not be assigned in edit mode.");

			AuditPlanInfo audPlan = null;

            audPlan = AuditPlanInfo.Get(planName);
            // A lookup that finds no plan is reported with the requested name in the message.
            if (!audPlan.HasValue)
					throw new BLLException(string.Format(AppContext.ResourceManager.GetString("AuditJournal_InvalidAuditPlan"), planName));

			// Compares the upper-cased plan name, so "Entire Store" and "entire store" both match
			// "ENTIRE STORE" and remove any assigned stock point.
			if (string.Compare(audPlan.Name.ToUpper(), "ENTIRE STORE") == 0)
				RemoveStockPoint();

			// The current Id is selected as a constant column so each row carries this journal's
			// id, which is 0 for a new journal. Quotes in the plan name are doubled, so A'B is
			// sent as 'A''B'.
			DataSet dsPlanItems = _DAL.GetAuditPlanAssortments(new ColumnList(Id + " as AuditJournalId", "AuditPlanName", "Division", "Section", "Department", "Article", "Cat1",
                "Cat2", "Cat3", "Cat4", "Cat5", "Cat6", "ItemId", "Barcode"), new FilterCriteria("AuditPlanName = '" + planName.Replace("'", "''") + "'"), null);

            // Clear runs inside the BusinessCodeContext scope, which is disposed right after the
            // single cleared statement.
            using (this.BusinessCodeContext)
				AuditJournalAssortments.Clear();

			// Refills the existing assortment table from the first table of the plan query.
			Utilities.BuildTypedDataTable(AuditJournalAssortments, dsPlanItems.Tables[0]);

			AuditPlanName = audPlan.Name;
			// Only ever switches posting on: when the plan's IsPostStock is not 1, an earlier true
			// value stays.
			if (audPlan.IsPostStock == 1)
				PostStock = true;
			Schedule = "On Demand";

			AssortmentType = audPlan.AssortmentType;
		}

		/// <summary>
		/// Refuses closed journals and journals with no count cycle before asking the data layer
		/// for verification rows, then copies them into a new typed table.
		/// </summary>
		public AuditVerificationItemDataTable GetJournalVerificationData()
		{
            if(this.IsClosed)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("AuditJournal_Closed")));

            if (!IsCyclePresent())
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("AuditJournal_CountCycleNotAvailable")));

			DataSet ds = _DAL.GetAuditJournalVerification(_id);

			AuditVerificationItemDataTable t = new AuditVerificationItemDataTable();
			Utilities.BuildTypedDataTable(t, ds.Tables[0]);

			return t;
		}

		/// <summary>
		/// True when any audit count row matches this journal and the open-status filter; CanPost
		/// uses it to block posting while counting is still open.
		/// </summary>
		public bool IsCountOpen()
		{
			DataSet ds = _DAL.GetAuditCount(new ColumnList(null), new FilterCriteria("AuditJournalId = " + _id + "AND Status='O'"), null);
			if (ds.Tables[0].Rows.Count > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check if atleast one audit count cycle is existing against the journal
		/// </summary>
		/// <returns>Returns true if atleast one audit count cycle is existing against the journal</returns>
		private bool IsCyclePresent()
		{
			// Any count row for this journal counts as a cycle; GetJournalVerificationData,
			// CanVerify, CanPost, Delete_Data and CanAssignStockPoint's similar query all rely on
			// this test.
			DataSet ds = _DAL.GetAuditCount(new ColumnList(null), new FilterCriteria("AuditJournalId = " + _id), null);
			if (ds.Tables[0].Rows.Count > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check if atleast one stock audit count is existing against the journal
		/// </summary>
		/// <returns>Returns true if atleast one audit count item  is existing against the journal</returns>
		private bool IsCountItemPresent()
		{
			DataSet ds = _DAL.GetAuditCountItems(new ColumnList(null), new FilterCriteria("AuditJournalId = " + _id), null);
			if (ds.Tables[0].Rows.Count > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check if the Journal is in open state.
		/// </summary>
		private bool IsOpen()
		{
            // Delete_Data uses this to allow deletion only while the stored status is still "O".
            DataSet ds = _DAL.GetAuditJournal(new ColumnList(null), new FilterCriteria("AuditJournalId = " + _id + " and Status = 'O'"), null);
            if (ds.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
		}

		/// <summary>
		/// Check if any sale or grc or return, between audit start date and end date are existing
		/// Can be used for warning the user
		/// </summary>
		/// <returns>True if atleast one transaction is existing between audit dates</returns>
		public bool IsAnyTransactionPresentBetweenAuditDates()
		{
			// Both ends of the range are included by BETWEEN, and CONVERT style 112 turns
			// EntryDocDate into yyyymmdd text, which drops its time of day.
			string auditStartDateSQL = Utilities.CreateSQLDateString(AuditStartDate, false);
			string auditEndDateSQL = Utilities.CreateSQLDateString(AuditEndDate, false);
			DataSet ds = _DAL.GetTransactions(null, new FilterCriteria("CONVERT(varchar,EntryDocDate,112) between " + auditStartDateSQL + " and " + auditEndDateSQL), null);
			if (ds.Tables[0].Rows.Count > 0)
				return true;
			else
				return false;
		}

		public bool IsStartDateValid()
		{
			// Reads the first row unconditionally, so the query must always return one row, with
			// nulls when no counts exist.
			DataSet ds = _DAL.GetMinAndMaxAuditCountDateAgainstJournal(this._id);
			DateTime? minDate = DBValueToCLRConverter.ToNullableDateTime(ds.Tables[0].Rows[0]["MinCountDate"]);

			// No counts means no lower bound, so any start date is valid. Example: start on the
			// 10th with the earliest count on the 8th gives false.
			if (minDate.HasValue)
			{
				if (AuditStartDate > minDate)
					return false;
			}

			return true;
		}

		public bool IsEndDateValid()
		{
			DataSet ds = _DAL.GetMinAndMaxAuditCountDateAgainstJournal(this._id);
			// Same single-row result as IsStartDateValid, but reading the latest count date.
			DateTime? maxDate = DBValueToCLRConverter.ToNullableDateTime(ds.Tables[0].Rows[0]["MaxCountDate"]);

			// The end date must not fall before the last count. Example: end on the 20th with a
			// count on the 22nd gives false; no counts gives true.
			if (maxDate.HasValue)
			{
				if (AuditEndDate < maxDate)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Verification needs only one existing count cycle; on failure the reason carries the
		/// localized message.
		/// </summary>
		public bool CanVerify(out string reason)
		{
			reason = "";
			bool canVerify = true;
			if (IsCyclePresent() == false)
			{
				reason = string.Format(AppContext.ResourceManager.GetString("AuditJournal_CountCycleNotAvailable"));
				canVerify = false;
				return canVerify;
			}

			return canVerify;
		}

		/// <summary>
		/// Checks the "UpdateClose" action, which AddMemberAuthorizationRulesForType grants to the
		/// roles returned for journal verification.
		/// </summary>
		public bool CanCloseUpdate(out string reason)
		{
			if (AuthorizationRules.IsExecuteAllowed("UpdateClose") == false)
			{
				reason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "UpdateClose");
				return false;
			}
			else
			{
				reason = string.Empty;
				return true;
			}
		}

		/// <summary>
		/// Checks the "Lock" action; reason is empty when it is allowed.
		/// </summary>
		public bool CanLock(out string reason)
		{
			if (AuthorizationRules.IsExecuteAllowed("Lock") == false)
			{
				reason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Lock");
				return false;
			}
			else
			{
				reason = string.Empty;
				return true;
			}
		}

		/// <summary>
		/// Checks the "Complete" action; reason is empty when it is allowed.
		/// </summary>
		public bool CanComplete(out string reason)
		{
			if (AuthorizationRules.IsExecuteAllowed("Complete") == false)
			{
				reason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Complete");
				return false;
			}
			else
			{
				reason = string.Empty;
				return true;
			}
		}

		/// <summary>
		/// Checks the "Revert" action; reason is empty when it is allowed.
		/// </summary>
		public bool CanRevert(out string reason)
		{
			if (AuthorizationRules.IsExecuteAllowed("Revert") == false)
			{
				reason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Revert");
				return false;
			}
			else
			{
				reason = string.Empty;
				return true;
			}
		}

		/// <summary>
		/// Checks if the given audit journal name is existing in this store, other than the audit journal id
		/// </summary>
		/// <param name="nameToCheck">Name to check</param>
		/// <param name="currentId">Current Audit Journal id</param>
		/// <returns>Returns true, if name is not existing, else false</returns>
		public bool IsNameUnique(string nameToCheck, int currentId)
		{
			bool result = true;
			// Doubles single quotes before the name is placed in either SQL filter.
			nameToCheck = nameToCheck.Replace("'", "''");
			DataSet ds;
			// When AppIsCaseSensitive is set, the column is upper-cased and compared with the
			// upper-cased name, so names differing only in case are treated as equal.
			if (AppContext.AppIsCaseSensitive)
				ds = _DAL.GetAuditJournal(new ColumnList("AuditJournalId", "AuditJournalName"), new FilterCriteria("UPPER(AuditJournalName) = '" + nameToCheck.ToUpper() + "'"), null);
			else
				ds = _DAL.GetAuditJournal(new ColumnList("AuditJournalId", "AuditJournalName"), new FilterCriteria("AuditJournalName = '" + nameToCheck + "'"), null);
			// Zero matches is unique, more than one is not, and a single match is unique only if
			// it is the journal being edited. Example: currentId 7 and a matching row with id 7
			// gives true, while a row with id 9 gives false.
			if (ds.Tables[0].Rows.Count == 0)
				result = true;
			else if (ds.Tables[0].Rows.Count > 1)
				result = false;
			else if (ds.Tables[0].Rows.Count == 1)
				if (currentId != DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["AuditJournalId"], 0))
					result = false;
				else
					result = true;
			else
				result = false;

			return result;
		}

		/// <summary>
		/// Rebuilds the name from both dates in dd/MM/yyyy form, after rejecting an end date
		/// earlier than the start date.
		/// </summary>
		public void ReconstructJournalName()
		{
			if (AuditEndDate < AuditStartDate)
				throw new BLLException(string.Format(AppContext.ResourceManager.GetString("AuditJournal_InvalidDate")));

			JournalName = "Stock Audit Journal for the period " + AuditStartDate.ToString("dd/MM/yyyy") + " To " + AuditEndDate.ToString("dd/MM/yyyy");
		}

		/// <summary>
		/// Returns false, with a reason, when more days have passed since the latest settled date
		/// than the PendingSettlementThreshold policy allows. Example: a threshold of 3 and a last
		/// settlement 5 days ago give 5 &gt; 3, so false.
		/// </summary>
		public bool IsSettlementThresholdCrossed(out string reason)
		{
			reason = "";
			TimeSpan ts = new TimeSpan();
			DateTime today = AppContext.CurrentDate;
			int settlementThreshold = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));
			string filter;

			filter = "Status = 'S'";

			// MAX yields one row even when nothing matches, and its value is DBNull when no
			// settlement exists.
			DataSet ds = _DAL.GetSettlementData(new ColumnList("MAX(StlmFor) as StlmFor"), new FilterCriteria(filter), null);

            if (ds.Tables[0].Rows[0]["StlmFor"] == DBNull.Value)
                ts = today - _myStore.OperationStartDate;
            else
                ts = today - DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["StlmFor"], today);

			if (ts.Days > settlementThreshold)
			{
				reason = string.Format(string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), settlementThreshold));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks run in a fixed order, and the first failure sets failureReason and returns false:
		/// closed (already posted or merely closed), read-only instance, no count cycle, open
		/// count, missing book stock date, then a lock held elsewhere.
		/// </summary>
		public bool CanPost(out string failureReason)
		{
			failureReason = string.Empty;

			if (IsClosed && PostStock == true)
			{
				failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted"));
				return false;
			}

			if (IsClosed && PostStock == false)
			{
				failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_DocumentClosed"));
				return false;
			}

			if (IsReadOnly)
			{
				failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedForReadOnlyInstance"));
				return false;
			}

			if (IsCyclePresent() == false)
			{
				failureReason = string.Format(AppContext.ResourceManager.GetString("AuditJournal_CountCycleNotAvailable"));
				return false;
			}

			if (IsCountOpen() == true)
			{
				failureReason = string.Format(AppContext.ResourceManager.GetString("AuditJournal_CountOpen"));
				return false;
			}

			// Nullable<DateTime>.ToString() returns an empty string when there is no value, so
			// this test is true exactly when BookStockDate is null.
			if (this.BookStockDate.ToString() == string.Empty)
			{
				failureReason = string.Format(AppContext.ResourceManager.GetString("AuditJournal_BookStockDate"));
				return false;
			}

			// Signature such as "StockAuditJournal_12" for Id 12; Delete_Data and Get_LockDetail
			// build the same text, and all three must stay identical to refer to the same lock.
			string lockSignature = LockedDocumentTypes.StockAuditJournal + "_" + this.Id;

			LockInfo existingLock = base.GetLockState(lockSignature);

			// A lock taken from this machine's own terminal does not block posting; only locks
			// from other terminals do.
			if (existingLock.IsLocked && existingLock.Terminal != Environment.MachineName)
			{

				failureReason =
					$"{existingLock.LockedDocumentTypeDisplay} '{existingLock.LockedDocumentNo}' is locked for '{existingLock.LockReason}' by user '{existingLock.User}' from terminal {existingLock.Terminal}." + Environment.NewLine + Environment.NewLine + $"The lock was placed at {existingLock.LockTime.Value.ToString(AppContext.ShortDateTimeFormat)}.";

				return false;
			}

			return true;
		}

		/// <summary>
		/// Unlike CanPost, any lock on the signature counts, including one from this terminal;
		/// message is filled only when a lock exists.
		/// </summary>
		public bool IsLocked(string signature, out string message)
		{
			LockInfo existingLock = base.GetLockState(signature);
			message = string.Empty;

			if (existingLock.IsLocked)
			{
				message = $"{existingLock.LockedDocumentTypeDisplay} '{existingLock.LockedDocumentNo}' is locked for '{existingLock.LockReason}' by user '{existingLock.User}' from terminal {existingLock.Terminal}." + Environment.NewLine + Environment.NewLine + $"The lock was placed at {existingLock.LockTime.Value.ToString(AppContext.ShortDateTimeFormat)}.";
			}
			return existingLock.IsLocked;
		}

		internal bool IsBookStockDateSettled()
		{
			// Requires BookStockDate to have a value, since .Value throws otherwise; it matches
			// settlement rows for exactly that date with status 'S'.
			String filter = "StlmFor = " + Utilities.CreateSQLDateString(this.BookStockDate.Value, false) + " AND status = 'S'";

			DataSet dsSettlement = _DAL.GetSettlementData(null, new FilterCriteria(filter), null);
			if (dsSettlement.Tables[0].Rows.Count > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Compares dates only, ignoring time; the out values hold DateTime.Now unless the method
		/// returns true.
		/// </summary>
		internal bool IsBookStockDateBeforeOperationStartDate(out DateTime bookStockDate, out DateTime storeOperationStartDate)
		{
			bookStockDate = DateTime.Now;
			storeOperationStartDate = DateTime.Now;

			if (this.BookStockDate.Value.Date < _myStore.OperationStartDate.Date)
			{
				bookStockDate = this.BookStockDate.Value;
				storeOperationStartDate = _myStore.OperationStartDate;
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Rejects ids below 1; for an existing journal CanAssignStockPoint must also pass, while a
		/// new journal may take any stock point.
		/// </summary>
		public void AssignStockPoint(int stockPointId)
		{
			string reason = string.Empty;

			Guard.ArgumentMustBePositiveInteger(stockPointId, "stockPointId");

			if (this.IsNew == false)
			{
				if (!CanAssignStockPoint(out reason))
					throw new BLLException(reason);
			}

            StockPointInfo stockPointInfo = null;

            stockPointInfo = StockPointInfo.Get(stockPointId);
			StockPoint = stockPointInfo;
		}

		/// <summary>
		/// Resets the existing StockPointInfo in place rather than assigning through the setter, so
		/// the change notification is raised by hand; AssignAuditPlan calls this for the
		/// entire-store plan.
		/// </summary>
		public void RemoveStockPoint()
		{
			string reason = string.Empty;
			if (this.IsNew == false)
			{
				if (!CanAssignStockPoint(out reason))
					throw new BLLException(reason);
			}
			StockPoint.Reset();
			OnPropertyChanged("StockPoint");
		}

		/// <summary>
		/// Count cycles are checked first, so a journal with counts reports that reason even when
		/// its status is not "O".
		/// </summary>
		public bool CanAssignStockPoint(out string failureReason)
		{
			failureReason = string.Empty;

			DataSet ds = _DAL.GetAuditCount(null, new FilterCriteria("AuditJournalId = " + this.Id), null);

			if (ds.Tables[0].Rows.Count > 0)
			{
				failureReason = "One or more cycle counts exists against this journal. Stock point assigned to this journal cannot be modified or removed.";
				return false;
			}

			if (this.Status != "O")
			{
				failureReason = "Stock point can not be changed if the status of the journal is not 'open'.";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Requires both the "ChangePostStock" right and a journal status of "O".
		/// </summary>
		public bool CanChangePostStock()
		{
			if (AuthorizationRules.IsExecuteAllowed("ChangePostStock") == false)
				return false;
			else
			{
				if (this.Status == "O") return true;
				else return false;
			}
		}

		/// <summary>
		/// True when any GRC advice dated within the audit period, both ends inclusive, has a
		/// status other than 'T'.
		/// </summary>
		public bool IsPendingGRCAdviceAvailable()
		{
			string filterAuditStartDate = Utilities.CreateSQLDateFilter("DocDate", ">=", AuditStartDate, false);
			string filterAuditEndDate = Utilities.CreateSQLDateFilter("DocDate", "<=", AuditEndDate, false);

			FilterCriteria filter = new FilterCriteria(filterAuditStartDate + " and " + filterAuditEndDate + " and Status != 'T'");
			DataSet ds = _DAL.GetGRCAdvice(null, filter, null);

			if (ds.Tables[0].Rows.Count > 0)
				return true;

			return false;
		}

		public DataSet GetAuditCountsAgainstJournal()
		{
			return _DAL.GetAuditCountsAgainstJournal(this.Id);
		}

		/// <summary>
		/// Activation needs the "Activate" right and today's date within the audit period by date
		/// only, both ends inclusive. Example: a period from day 1 to day 10 refuses day 11. An
		/// entire-store journal is also refused while any other journal has status 'A'.
		/// </summary>
		public bool CanActivateJournal(out string reason)
		{
			reason = string.Empty;
			DateTime curDateTime = AppContext.CurrentDate;

			if (AuthorizationRules.IsExecuteAllowed("Activate") == false)
			{
				reason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Activate");
				return false;
			}
            if ((curDateTime.Date < this.AuditStartDate.Date) || (curDateTime.Date > this.AuditEndDate.Date))
            {
                reason = "Activation date should be between journal start date and end date." + Environment.NewLine + "Can not activate this journal.";
                return false;
            }
            DataSet ds = _DAL.GetAuditJournalItems(null, new FilterCriteria("AuditJournalId = " + this.Id + " order by Division, Section, Department"), null);

            if (this.AssortmentType.ToUpper().Trim() == "A")//Entire store
            {
                DataSet dsActiveEntireStore = _DAL.GetAuditJournals(null, new FilterCriteria("Status = 'A' and AuditJournalId !=" + this.Id), null);

                if (dsActiveEntireStore.Tables[0].Rows.Count > 0)
                {
                    reason = "Selected plan of the current journal is 'Entire store' while one or more journals are in active state." + Environment.NewLine + "Can not activate this journal.";
                    return false;
                }
            }

			return true;
		}

		public void ActivateJournal()
		{
			// RequiresNew gives activation its own transaction; if the exception below is thrown,
			// Complete is skipped and the scope rolls back.
			using (TransactionScope tran = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
			{
				string failureReason = string.Empty;
				// The data layer reports conflicts through the out string rather than by throwing,
				// so a non-empty value is the failure signal.
				_DAL.ActivateJournal(Id, out failureReason);

				if (string.IsNullOrEmpty(failureReason) == false)
				{
					VeldeBex.Logger.LogToFile("Journal Activation failure reason: " + failureReason);

					throw new BLLException("Some of the items included in this journal is already existing in some active journal. Cannot activate.");
				}

				// Status is set before UpdateJournalStatus so the object and the stored row agree
				// once the transaction completes.
				this.Status = "A";
				this.UpdateJournalStatus(this.Status);
				tran.Complete();
			}
		}

		public void UpdateDataversion()
		{
			// Re-reads only the DataVersion column; if no row is found, _timestamp keeps its
			// previous value.
			DataSet ds = _DAL.GetAuditJournal(new ColumnList("DataVersion"), new FilterCriteria("AuditJournalId = " + this.Id), null);

			if (ds.Tables[0].Rows.Count > 0)
				this._timestamp = DBValueToCLRConverter.ToInt64(ds.Tables[0].Rows[0]["DataVersion"], 0);
		}
		/// <summary>
		/// False only when the policy is Allow and no date is set. Example: Allow with a null date
		/// gives false, while any other policy value with a null date gives true.
		/// </summary>
		public bool CanSaveNullBookStockDate()
		{
			if (_allowBookStockDateEntryPolicy == (int)RuleOperation.Allow && !BookStockDate.HasValue)
				return false;
			else return true;
		}

        public DataSet GetJournalAssortmentItems()
		{
			return _DAL.GetJournalAssortmentItems(Id);
		}

        /// <summary>
        /// Asks the data layer to refresh the journal's items first, then returns the re-read
        /// assortment items.
        /// </summary>
        public DataSet RefreshItem()
        {
           _DAL.RefreshAuditJournalItems(Id);
           return _DAL.GetJournalAssortmentItems(Id);
        }
        /// <summary>
        /// The creator and modifier fields are filled by Load only for existing journals; a new
        /// journal keeps their defaults.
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
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, DateTime.Now); }
            set { SetProperty<DateTime>("CreatedOn", ref _createdOn, value); }
        }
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
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now); }
            set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
        }

        #endregion

		#region Authorization Rules

		/// <summary>
		/// Maps each action name to the roles allowed to run it; the names here must match the
		/// strings passed to IsExecuteAllowed in the Can* methods.
		/// </summary>
		protected override void AddMemberAuthorizationRulesForType()
		{
            var _moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

            var createAllowedRoles = _moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode); //Roles that are allowed to create

            var editAllowedRoles = _moduleRightsReader.GetEditAllowedRoles(ModuleShortCode); //Roles that are allowed to edit

            var _IXLEDEXModuleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();

            var postAllowedRoles = _IXLEDEXModuleRightsReader.GetPostAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("Post", postAllowedRoles.ToArray());

			var postStockChangeAllowedRoles = _IXLEDEXModuleRightsReader.GetPostStockChangeAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("ChangePostStock", postStockChangeAllowedRoles.ToArray());

			var activateAllowedRoles = _IXLEDEXModuleRightsReader.GetActvateJournalAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("Activate", activateAllowedRoles.ToArray());

			var lockAllowedRoles = _IXLEDEXModuleRightsReader.GetLockJournalAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("Lock", lockAllowedRoles.ToArray());

			var verifyAllowedRoles = _IXLEDEXModuleRightsReader.GetVerifyJournalAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("UpdateClose", verifyAllowedRoles.ToArray());

			var completeAllowedRoles = _IXLEDEXModuleRightsReader.GetCompleteJournalAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("Complete", completeAllowedRoles.ToArray());

			var revertAllowedRoles = _IXLEDEXModuleRightsReader.GetRevertJournalAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("Revert", revertAllowedRoles.ToArray());
		}

        #region Instance member
        /// <summary>
        /// A closed journal is marked read-only with the localized closed message, which CanPost
        /// then reports through IsReadOnly.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            if (this.IsClosed) AuthorizationRules.InstanceMarkReadOnly(string.Format(AppContext.ResourceManager.GetString("AuditJournal_Closed")));
        }
        #endregion

        #region SharedMember

		#region AddObjectAuthorizationRules

		/// <summary>
		/// Registers the type-wide create, get, edit and delete roles from the module rights reader
		/// under ModuleShortCode.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
        {
            var _moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

            // Allow creation according to security settings
            var createAllowedRoles = _moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(StockAuditJournalModel), createAllowedRoles.ToArray());

            // Allow retrieval according to security settings
            var getAllowedRoles = _moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(StockAuditJournalModel), getAllowedRoles.ToArray());

            // Allow updation according to security settings
            var editAllowedRoles = _moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(StockAuditJournalModel), editAllowedRoles.ToArray());

            // Allow deletion according to security settings
            var deleteAllowedRoles = _moduleRightsReader.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowDelete(typeof(StockAuditJournalModel), deleteAllowedRoles.ToArray());
		}
		#endregion
		#endregion
		#endregion

		#region RootBusinessObjectBase, SavableBusinessObjectBase overrides

		protected override void New_Data()
		{
			// "1 = 2" matches no row, so Get_Data receives an empty result that still carries the
			// column layout for the blank row it adds.
			Get_Data(new FilterCriteria("1 = 2"));
		}
		protected override void Get_Data(FilterCriteria criteria)
		{
			int curId;
			DataSet dsAuditJournal = _DAL.GetAuditJournals(null, criteria, null);

            // An existing journal whose row has disappeared cannot be loaded, so it fails here
            // rather than inside Load.
            if (IsNew == false)
			{
				if (dsAuditJournal.Tables[0].Rows.Count == 0)
					throw new BLLException("This record is no longer available.");
			}

            // For a new journal a blank row is added so Load can read every column and apply its
            // defaults.
            if (IsNew)
			{
				DataRow dr = dsAuditJournal.Tables[0].NewRow();
				dsAuditJournal.Tables[0].Rows.Add(dr);

				curId = 0;
			}
			else
			{
				curId = DBValueToCLRConverter.ToInt(dsAuditJournal.Tables[0].Rows[0]["AuditJournalId"], 0);
			}

			// With curId 0 the item and assortment queries run with id 0; the ORDER BY travels
			// inside the filter text.
			DataSet dstAuditJournalItems = _DAL.GetAuditJournalItems(null, new FilterCriteria("AuditJournalId = " + curId + " order by Division, Section, Department"), null);
            DataSet dstJournalAssortment = _DAL.GetStockAuditJournalAssortments(new ColumnList("AuditJournalId", "AuditPlanName", "Division", "Section", "Department", "Article", "Cat1",
             "Cat2", "Cat3", "Cat4", "Cat5", "Cat6", "ItemId", "Barcode"), new FilterCriteria("AuditJournalId = " + curId + " order by Division, Section, Department"), null);
			Load(dsAuditJournal, dstAuditJournalItems, dstJournalAssortment);
		}

		protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
		{
			return _DAL.GetAuditJournals(columns, criteria, sortOrder);
		}
		/// <summary>
		/// Reloads the journal first so the checks use stored values; deletion is refused if count
		/// cycles exist, the status is not open, or any lock exists, including one from this
		/// terminal.
		/// </summary>
		protected override void Delete_Data(FilterCriteria criteria)
		{
			//First run the Get to obtain a new instance
			Get_Data(criteria);

			if (IsCyclePresent())
				throw new BLLException(string.Format(AppContext.ResourceManager.GetString("AuditJournal_CountCyclePresent")));

			if (!IsOpen())
				throw new BLLException(string.Format(AppContext.ResourceManager.GetString("AuditJournal_CanDelete")));

			string lockSignature = LockedDocumentTypes.StockAuditJournal + "_" + this.Id;
			string message = string.Empty;

			if (IsLocked(lockSignature, out message))
				throw new BLLException(message);

			_DAL.DeleteAuditJournal(Id);

		}

		/// <summary>
		/// Closed journals cannot be saved; a missing stock point is sent as null and PostStock as
		/// 1 or 0.
		/// </summary>
		protected override void Save_Data()
		{
			if (IsClosed)
				throw new BLLException(string.Format(AppContext.ResourceManager.GetString("AuditJournal_InventoryAlreadyPostedNotEditable")));

			int id;
            int? stockPointId = null;
            if (StockPoint.HasValue)
                stockPointId = StockPoint.StockPointId;

			// The DataVersion in _timestamp goes to the data layer together with the assortment
			// table, and the status is always written as "O".
			id = _DAL.Save(this.Id, AuditPlanName, Schedule, JournalName, AssortmentType, BookStockDate, AuditStartDate, AuditEndDate,
					stockPointId, PostStock ? 1 : 0,
					Remarks, "O", CreatedOn, CreatorId, ModifierId, ModifiedOn,
					this._timestamp, AuditJournalAssortments, IsBookStockDateEntryAllowed);

			// Only a new journal takes the returned id; for an existing one the value returned by
			// the save call is discarded.
			if (IsNew)
			{
				_id = id;
				OnPropertyChanged("Id");
			}
		}

		/// <summary>
		/// Describes the editing lock with the same "StockAuditJournal_&lt;Id&gt;" signature that
		/// CanPost and Delete_Data query.
		/// </summary>
		protected override void  Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
		{
			documentType = LockedDocumentTypes.StockAuditJournal;
			documentNo = this.Id.ToString();
			lockSignature = LockedDocumentTypes.StockAuditJournal + "_" + this.Id;
			lockReason = LockReason.Editing;
			lockMessage = "";
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Reads the first header row, applies new-journal defaults or stored values, then refills
		/// the two typed tables in place.
		/// </summary>
		private void Load(DataSet dsAuditJournal, DataSet dstJournalItems, DataSet dstAuditJournalassortments)
		{
			DateTime today = AppContext.CurrentDate;
			DataRow dr = dsAuditJournal.Tables[0].Rows[0];
			_id = DBValueToCLRConverter.ToInt(dr["AuditJournalId"], 0);
			_auditStartDate = DBValueToCLRConverter.ToDateTime(dr["AuditStartDate"], today);
			_auditEndDate = DBValueToCLRConverter.ToDateTime(dr["AuditEndDate"], today);

			if (IsNew)
			{
				_allowBookStockDateEntryPolicy = DBValueToCLRConverter.ToInt(PolicySettingReader.Read("AllowBookStockDateEntry"), (int)RuleOperation.Deny);
				if (_allowBookStockDateEntryPolicy == (int)RuleOperation.Allow)
				{
					_bookStockDate = today;
				}
				else
				{
					_bookStockDate = null;
				}
				_isClosed = false;
				_closedOn = null;
				_status = "O";
				_isStockPostingAllowed = false;
			}
			else
			{
				_allowBookStockDateEntryPolicy = DBValueToCLRConverter.ToInt(dr["AllowBookStockDateEntry"], (int)RuleOperation.Allow);
				_bookStockDate = DBValueToCLRConverter.ToNullableDateTime(dr["BookStockDate"]);
				// Status "C" is what marks a journal closed; the raw code is also kept in _status.
				_isClosed = DBValueToCLRConverter.ToString(dr["Status"], "") == "C";
				_closedOn = DBValueToCLRConverter.ToNullableDateTime(dr["ClosedOn"]);
				_status = DBValueToCLRConverter.ToString(dr["Status"], "");
				_isStockPostingAllowed = DBValueToCLRConverter.ToBoolean(dr["PostStock"]);
			}
			_schedule = DBValueToCLRConverter.ToString(dr["AuditJournalScheduleDisplay"], "");

			_remarks = DBValueToCLRConverter.ToString(dr["Remarks"], "");
			_journalName = DBValueToCLRConverter.ToString(dr["AuditJournalName"], "");

			_timestamp = DBValueToCLRConverter.ToInt64(dr["DataVersion"], 0);
			_auditPlanName = DBValueToCLRConverter.ToString(dr["AuditPlanName"], "");
			_assortmentType = DBValueToCLRConverter.ToString(dr["AssortmentType"], "");

			// StockPointInfo.Get receives 0 when the StockPointId column holds no value.
			_stockPoint = StockPointInfo.Get(DBValueToCLRConverter.ToInt(dr["StockPointId"], 0));
			if (!IsNew)
			{
				_creatorId = DBValueToCLRConverter.ToInt(dr["CreatedById"], 0);
				_creatorName = DBValueToCLRConverter.ToString(dr["CreatedBy"], "");
				_createdOn = DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], today);
			}
			if (!IsNew)
			{
				_modifierId = DBValueToCLRConverter.ToInt(dr["LastModifiedById"], 0);
				_modifierName = DBValueToCLRConverter.ToString(dr["LastModifiedBy"], "");
				_modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], today);
			}
			// Replaces the contents of the tables created in Initialize with the freshly queried
			// rows.
			Utilities.BuildTypedDataTable(_auditJournalItems, dstJournalItems.Tables[0]);
			Utilities.BuildTypedDataTable(_journalAssortments, dstAuditJournalassortments.Tables[0]);
		}

		#endregion
	}
}
