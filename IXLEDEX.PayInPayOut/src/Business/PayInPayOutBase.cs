/*
 * Holds one pay-in or pay-out cash entry as a business object and saves it through the data-access
 * layer. Initialize resolves the data access and a document number generator, then loads the
 * numbering scheme set for this machine's terminal, and throws when that scheme id is 0. New_Data
 * and Get_Data fetch a row set from the view, and Load copies its first row into the fields behind
 * the properties. Save_Data requires an active POS session and writes the entry. For a new entry
 * it then sets the final document number. In every case it then records the matching cash payment
 * line.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS.Types.PayInPayOut;
using NPOS.Types.Reason;
using NPOS.Types.DocNumbering;
using IXLEDEX.DocNumbering.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.Terminal;
using System.Collections.Generic;
using AppContext = VeldeBex.AppContext;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;

namespace IXLEDEX.PayInPayOut.Business
{
	public class PayInPayOutBase : RootBusinessObjectBase, ICreationTrackingTarget, IModificationTrackingTarget, IPayInPayOut
	{
		#region Data Members
		IPayInPayOutDataAccess _DAL;
		private Int64 _timestamp;
		private int _creatorId;
		private string _creatorName;
		private DateTime _createdOn;
		private int _modifierId;
		private string _modifierName;
		private DateTime _modifiedOn;
		private string _remarks;
		private DateTime _docDate;
		private string _docNo;
		private decimal _amount;
		private int? _sessionId;
		private int _payinpayoutId;
		private string _type;
		private ReasonInfo _reason;
		private string _currentDocNumberingScheme;
		/// <summary>
		/// The document number generator; Initialize also adds it to _docgenerator, the list form
		/// that the static DocNumberGenerator helpers take.
		/// </summary>
		private IDocNumberGenerator _billDocNumberGenerator;
		private POSSessionInfo _currentSession;
		private const string ModuleShortCode = "BelroZaInout";

		/// <summary>
		/// Scheme and terminal of a loaded existing entry, read in Get_Data and passed back
		/// unchanged when that entry is saved again.
		/// </summary>
		private int _docSchemeId;
		private int _terminalId;
		private List<IDocNumberGenerator> _docgenerator;
		#endregion
		#region Instantiate

		/// <summary>
		/// The generator must load a scheme before SchemeName is read. The session id is taken only
		/// when a SessionInfo setting exists; otherwise it stays null.
		/// </summary>
		protected override void Initialize()
		{
			_DAL = Unity.Instance.Resolve<IPayInPayOutDataAccess>();
			_billDocNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
			_docgenerator = new List<IDocNumberGenerator>();
			_docgenerator.Add(_billDocNumberGenerator);

			//Get current Document Numbering scheme
			int _docSchemeId = GetDocScheme();
			if (_docSchemeId == 0)
				throw new BLLException(string.Format("No document numbering scheme for BelroZa In/Out found. Cannot proceed."));

			_billDocNumberGenerator.LoadScheme(_docSchemeId);
			CurrentDocNumberingScheme = _billDocNumberGenerator.SchemeName;

			if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
				_sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;

			AddMemberAuthorizationRulesForType();
		}
		#endregion
		#region Properties

		public int PayInPayOutId
		{
			get { return GetProperty<int>("Id", _payinpayoutId, 0); }
		}

		public string DocNo
		{
			get { return GetProperty<string>("DocNo", _docNo, ""); }
			set { SetProperty<string>("DocNo", ref _docNo, value); }
		}
		public DateTime DocDate
		{
			get { return GetProperty<DateTime>("DocDate", _docDate, DateTime.Now); }
			set { SetProperty<DateTime>("DocDate", ref _docDate, value); }
		}
		public string Type
		{
			get { return GetProperty<string>("Type", _type, ""); }
			set { SetProperty<string>("Type", ref _type, value); }
		}

		public ReasonInfo Reason
		{
			get { return GetProperty<ReasonInfo>("Reason", _reason, null); }
			set { SetProperty<ReasonInfo>("Reason", ref _reason, value); }
		}
		public string Remarks
		{
			get { return GetProperty<string>("Remarks", _remarks, ""); }
			set { SetProperty<string>("Remarks", ref _remarks, value); }
		}
		public decimal Amount
		{
			get { return GetProperty<decimal>("Amount", _amount, 0.00m); }
			set { SetProperty<decimal>("Amount", ref _amount, value); }
		}
		public int? SessionId
		{
			get { return GetProperty<int?>("SessionId", _sessionId, 0); }
			set { SetProperty<int?>("SessionId", ref _sessionId, value); }
		}

		public string CurrentDocNumberingScheme
		{
			get { return GetProperty<string>("CurrentDocNumberingScheme", _currentDocNumberingScheme, ""); }
			set { SetProperty<string>("CurrentDocNumberingScheme", ref _currentDocNumberingScheme, value); }
		}
		/// <summary>
		/// As a side effect this re-reads the session id into _sessionId, so a later save uses the
		/// current session. A missing setting, or an id of 0 or less, counts as inactive.
		/// </summary>
		public bool IsSessionActive()
		{
			if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
			{
				_sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
				if (_sessionId > 0)
				{
					return true;
				}
				else return false;
			}
			else return false;
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Guard rejects ids of zero or less. A reason that does not exist for the id raises a
		/// localized error naming that id.
		/// </summary>
		public void AssignReason(int reasonId)
		{
			Guard.ArgumentMustBePositiveInteger(reasonId, "reasonId");
			ReasonInfo _ri = null;
			_ri = ReasonInfo.Get(reasonId);
			if (!_ri.HasValue)
				throw new BLLException(string.Format(AppContext.ResourceManager.GetString("PayInPayOut_InvalidReason"), reasonId));

			Reason = _ri;
		}
		#endregion
		#region Core Properties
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
			get { return GetProperty<DateTime>("CreatedOn", _createdOn, AppContext.CurrentDate); }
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
			get
			{
				return GetProperty<DateTime>("ModifiedOn", _modifiedOn, AppContext.CurrentDate);
			}
			set
			{
				SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value);
			}
		}
		#endregion
		#region Core Methods
		/// <summary>
		/// The filter 1 = 2 matches no row, so Get_Data receives an empty table that still has the
		/// view's columns. For a new object it then adds a blank row, which Load turns into default
		/// values.
		/// </summary>
		protected override void New_Data()
		{
			Get_Data(criteria: new FilterCriteria("1 = 2"));
			DocNumberGenerator.ResetFlag(_docgenerator);
		}

		protected override void Get_Data(FilterCriteria criteria)
		{
			int _BelroZaInOutId = 0;
			DataSet dstPayInPayOut = _DAL.GetPayInPayOutDetails(columnsToFetch: null, criteria: criteria, sortOrder: null);

			// A result with no tables is always an error. An empty table is an error only for an
			// existing entry, because a new entry gets its row added below.
			if (dstPayInPayOut.Tables.Count == 0)
				throw new BLLException("This record is no longer available.");
			if (!IsNew)
			{
				if (dstPayInPayOut.Tables[0].Rows.Count == 0)
					throw new BLLException("This record is no longer available.");
			}

			if (IsNew)
			{
				DataRow drow = dstPayInPayOut.Tables[0].NewRow();
				dstPayInPayOut.Tables[0].Rows.Add(drow);
				_BelroZaInOutId = 0;
			}
			else
			{
				_BelroZaInOutId = DBValueToCLRConverter.ToInt(dstPayInPayOut.Tables[0].Rows[0]["BelroZaInOutId"], 0);
			}
			// Only an existing entry keeps its stored scheme and terminal, so an update writes
			// them back as they were.
			if (!IsNew)
			{
				_docSchemeId = DBValueToCLRConverter.ToInt(dstPayInPayOut.Tables[0].Rows[0]["DocSchemeId"], 0);
				_terminalId = DBValueToCLRConverter.ToInt(dstPayInPayOut.Tables[0].Rows[0]["TerminalId"], 0);
			}
			Load(dstPayInPayOut);
		}

		protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
		{
			return _DAL.GetBelroZaInOutList(columns, criteria, sortOrder);
		}

		/// <summary>
		/// Reads only the first row. Each column passes through DBValueToCLRConverter with a
		/// fallback, so a blank row gives id 0, empty strings, a zero amount, the current date, and
		/// a reason looked up with id 0.
		/// </summary>
		private void Load(DataSet dstPayInPayOut)
		{
			DateTime _now = AppContext.CurrentDate;
			DataRow drow = dstPayInPayOut.Tables[0].Rows[0];

			// Payinpayout fields
			_payinpayoutId = DBValueToCLRConverter.ToInt(drow["BelroZaInOutId"], 0);
			_docNo = DBValueToCLRConverter.ToString(drow["DocNo"], "");
			_docDate = DBValueToCLRConverter.ToDateTime(drow["DocDate"], _now);
			_sessionId = DBValueToCLRConverter.ToInt(drow["POSSessionId"], 0);
			_type = DBValueToCLRConverter.ToString(drow["Type"], "");
			_reason = ReasonInfo.Get(DBValueToCLRConverter.ToInt(drow["ReasonId"], 0));
			_remarks = DBValueToCLRConverter.ToString(drow["Remarks"], "");
			_amount = DBValueToCLRConverter.ToDecimal(drow["Amount"], 0.00m);
			// DataVersion is kept in _timestamp and sent back on update, so the stored procedure
			// gets the version the object was loaded with.
			_timestamp = DBValueToCLRConverter.ToInt64(drow["DataVersion"], 0);

			//set creator/modifier properties
			if (IsNew)
			{
				_creatorId = DBValueToCLRConverter.ToInt(drow["CreatedById"], 0);
				_createdOn = DBValueToCLRConverter.ToDateTime(drow["CreatedOn"], _now);
			}
			if (!IsNew)
			{
				_modifierId = DBValueToCLRConverter.ToInt(drow["LastModifiedById"], 0);
				_modifiedOn = DBValueToCLRConverter.ToDateTime(drow["LastModifiedOn"], _now);
			}
		}

		/// <summary>
		/// For a new entry the order is fixed. A pseudo number is stored first, the insert returns
		/// the new id, and then the final number is generated from the table name, column name,
		/// date and pseudo number before the number cache is cleared.
		/// </summary>
		protected override void Save_Data()
		{
			int newId = 0;
			int sessionId = 0;
			if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
				sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
			if (newId == 0)
			{
				// New and existing entries both need an active session; IsSessionActive also
				// refreshes SessionId, which the save then passes on.
				if (!IsSessionActive())
					throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")));
			}
			if (IsNew)
			{
				// Generate pseudo Doc No.
				DocNo = _billDocNumberGenerator.GeneratePseudoNumber();

				// Save the entry
				newId = _DAL.Save(
				PayInPayOutId, DocNo, DocDate, TerminalInfo.Get(Environment.MachineName).TerminalId, SessionId, Type, Reason.ReasonId, Remarks, Amount,
				CreatedOn, CreatorId, ModifiedOn, ModifierId, _timestamp, _billDocNumberGenerator.SchemeId);

				// Generate the actual Doc number and update the saved doc
				DocNo = _billDocNumberGenerator.GenerateNextNumber("BelroZaInOut", "DocNo", DocDate, DocNo);
				DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);

				this._payinpayoutId = newId;
				OnPropertyChanged("PayInpayOutId");
			}
			else
			{
				// Save the entry
				_DAL.Save(
				PayInPayOutId, DocNo, DocDate, _terminalId, SessionId, Type, Reason.ReasonId, Remarks, Amount,
				CreatedOn, CreatorId, ModifiedOn, ModifierId, _timestamp, _docSchemeId);

			}
			// BelroZaMOP save
			_DAL.BelroZaMOPSave(sessionId, _payinpayoutId, DocNo, DocDate, Type, Amount);
		}

		/// <summary>
		/// Looks up this machine's terminal by name, doubling any single quote so the name stays a
		/// valid literal in the filter. Only the first returned row is read, and a DBNull scheme
		/// becomes 0, which Initialize rejects.
		/// </summary>
		private int GetDocScheme()
		{
			int docSchemeId = 0;
			var retvalDt = _DAL.GetTerminalInfo(
		new ColumnList(
			"PayInOutDocSchemeId"),
		new FilterCriteria("TerminalName='" + Environment.MachineName.Replace("'", "''") + "'"), null);
			docSchemeId = DBValueToCLRConverter.ToInt(retvalDt.Tables[0].Rows[0]["PayInOutDocSchemeId"], 0);
			return docSchemeId;
		}

		/// <summary>
		/// Returns false with an empty message when the document is not locked. Otherwise the
		/// message names the user and terminal holding the lock.
		/// </summary>
		public bool IsLocked(int PayInOutId,  out string message)
		{
			// The lock key has the form "<BelroZaInOut type>_<id>", for example the type followed
			// by "_42" for id 42.
			var docName = LockedDocumentTypes.BelroZaInOut + "_" + PayInOutId;
			bool isLocked = false;
			var lockInfo = GetLockState(docName);
			message = string.Empty;
			if (lockInfo.IsLocked)
			{
				isLocked = true;
				message = string.Format(
					"This document is locked by user '{0}' from terminal '{1}'.", lockInfo.User, lockInfo.Terminal);
			}
			return isLocked;
		}
		/// <summary>
		/// Checks the operation name against the execute rules registered for this type, such as
		/// Add, Modify or Reprint in the back-office variant.
		/// </summary>
		public bool CanExecuteOperation(string appOperations)
		{
			return AuthorizationRules.IsExecuteAllowed(appOperations);
		}
		#endregion
	}
}
