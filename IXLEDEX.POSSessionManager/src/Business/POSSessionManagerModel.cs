/*
 * Runs the point-of-sale session lifecycle for the machine it runs on. On initialization it
 * resolves the data-access layer and loads the terminal whose name matches the machine name,
 * setting the current session and whether it is open. Opening and closing cash amounts are entered
 * under role checks, and a session is closed normally only once both amounts exist, or blind when
 * policy allows. GetMOPs and GetBelroZaMOPCount load the per-session payment-method and
 * denomination tables into fields that UpdateMOPCount edits in memory, and InsertCloseSessionDet
 * sends the rows that have an amount to the data layer.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POSSessionManager.DataAccess.SQL;
using IXLEDEX.Security.Business;
using NPOS.Types.Security;
using System.Collections.Generic;
using System.Linq;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using System.Transactions;
using PolicySettingReader = VeldeBex.Security.Business.PolicySettingReader;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POSSessionManager.Business
{
	public partial class POSSessionManagerModel : RootBusinessObjectBase, IPOSSessionManagerModel
	{
		/// <summary>
		/// Excluded from serialization; Initialize resolves it from the Unity container.
		/// </summary>
		[NonSerialized()]
		private IPOSSessionManagerDataAccess _DAL;
		private POSSessionInfo _currentSession;
		private int _terminalId;
		private string _terminalName;
		private string _initial;
        private bool _isSessionOpen;
		private const string ModuleShortCode = "POSSessionManager";
		/// <summary>
		/// Session closed by CloseSession. It is taken from the SessionInfo app setting when that
		/// setting exists; otherwise the last value is reused, which is 0 on a fresh model.
		/// </summary>
		private int _sessionId;
		/// <summary>
		/// 0 for a normal close and 1 for a blind close; passed straight to ClosePOSSession.
		/// </summary>
		private int isBlindClose = 0;
	    private  DataTable _dtBelroZaMOPCount = null;
	    private DataTable _dtBelroZaMOP  = null;

        protected override void Initialize()
		{
			this._DAL = Unity.Instance.Resolve<IPOSSessionManagerDataAccess>();
            // Empty tables keep both properties non-null before GetMOPs or GetBelroZaMOPCount fill
            // them.
            _dtBelroZaMOPCount = new DataTable();
            _dtBelroZaMOP = new DataTable();
            // Single quotes in the machine name are doubled so the name stays one SQL string
            // literal; for example PC'1 becomes PC''1.
            this.LoadData(new FilterCriteria("TerminalName = '" + Environment.MachineName.Replace("'", "''") + "'"));
        }
		#region Properties

		public int TerminalId
		{
			get { return GetProperty("TerminalId", this._terminalId, 0); }
			private set { SetProperty("TerminalId", ref this._terminalId, value); }
		}

		public string TerminalName
		{
			get { return GetProperty("TerminalName", this._terminalName, ""); }
			private set { SetProperty("TerminalName", ref this._terminalName, value); }
		}

		public string Initial
		{
			get { return GetProperty("Initial", this._initial, ""); }
			private set { SetProperty("Initial", ref this._initial, value); }
		}

		public bool IsSessionOpen
		{
			get { return GetProperty("IsSessionOpen", this._isSessionOpen, false); }
			private set { SetProperty("IsSessionOpen", ref this._isSessionOpen, value); }
		}

		public POSSessionInfo CurrentSession
		{
			get { return GetProperty<POSSessionInfo>("CurrentSession", this._currentSession, null); }
			private set { SetProperty("CurrentSession", ref this._currentSession, value); }
		}

	    public DataTable BelroZaMOP
	    {
	        get { return GetProperty<DataTable>("BelroZaMOP", this._dtBelroZaMOP, null); }
	        set { SetProperty("BelroZaMOP", ref this._dtBelroZaMOP, value); }
	    }

	    public DataTable BelroZaMOPCount
	    {
	        get { return GetProperty<DataTable>("BelroZaMOPCount", this._dtBelroZaMOPCount, null); }
	        set { SetProperty("BelroZaMOPCount", ref this._dtBelroZaMOPCount, value); }
	    }


        #endregion
        #region Business Methods

        public void CloseSession()
        {
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                this._sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
            decimal? openingAmt = GetOpeningAmount(this._sessionId);
            decimal? closingamt = GetClosingAmount(this._sessionId);

            // A normal close needs both an opening row and at least one closing row; if either is
            // missing, it throws before anything is closed.
            if (openingAmt == null || closingamt == null)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_OpeningAndClosingAmt_Check")));

            isBlindClose = 0;
            ClosePOSSession(this.isBlindClose);
        }

	    public void CloseSessionBlind()
	    {
            // A blind close skips the amount check, but it is refused unless the
            // AllowBlindSessionClosure policy converts to true.
            if (!Convert.ToBoolean(PolicySettingReader.Read("AllowBlindSessionClosure")))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_BlindZOut_NotAllowed")));
            isBlindClose = 1;
            ClosePOSSession(this.isBlindClose);
	    }

        public bool IsSessionClosed()
        {
            // Reads the status of the current session. Only status "C" counts as closed, and a
            // missing row returns false.
            DataSet ds = _DAL.GetPOSSessionInfo(new ColumnList("POSSessionId", "Status"),
                new FilterCriteria("POSSessionId = " + this._currentSession.POSSessionId), null);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Status"], "") == "C";
            return false;
        }

	    public decimal? GetOpeningAmount(int posSessionId)
	    {
            decimal? openingAmt = null;
            DataSet ds = _DAL.GetBelroZaMOP(null, new FilterCriteria("Source = 'Opening' and POSSessionId = " + posSessionId), null);
	        // Only the first Opening row's Amount is used. No row yields null, which CloseSession
	        // treats as a missing amount.
	        if (ds.Tables[0].Rows.Count > 0)
	            openingAmt = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["Amount"]);
            return openingAmt;
        }

	    public decimal? GetClosingAmount (int posSessionId)
	    {
	        decimal? closingAmt = null;
            var dsclosingAmt = _DAL.GetBelroZaMOP(null, new FilterCriteria("Source = 'Closing' and POSSessionId = " + posSessionId), null);
            var tableSummary = dsclosingAmt.Tables[0];
	        // Closing rows are summed, so rows of 100 and 25.50 give 125.50. No rows give null
	        // rather than 0.
	        if (tableSummary.Rows.Count > 0)
	            closingAmt = DBValueToCLRConverter.ToDecimal(tableSummary.Compute("Sum(Amount)", ""));
	        return closingAmt;
	    }

        public void SetOpeningAmt(decimal? openingAmt)
	    {
            // Role check against the POSOpeningAmtEntry rule registered in
            // AddMemberAuthorizationRulesForType.
            if (!IsExecuteAllowed("POSOpeningAmtEntry"))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"),"Opening amount entry"));

	        // A null amount passes, because a lifted comparison with null is false; only negative
	        // values are rejected.
	        if (openingAmt < 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_NegativeOpeningAmount")));

            _DAL.SetOpeningAmt(this._currentSession.POSSessionId, openingAmt);
            // CurrentSession is reloaded so it reflects the amount just stored.
            this.CurrentSession = POSSessionInfo.Get(this._currentSession.POSSessionId);
        }

        public void SetClosingAmt(decimal? closingAmt)
        {
            if (!IsExecuteAllowed("POSClosingAmtEntry"))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Closing amount entry"));

            // Same rules as SetOpeningAmt: null passes and negatives throw.
            if (closingAmt < 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_NegativeClosingAmount")));

            _DAL.SetClosingAmt(this._currentSession.POSSessionId, closingAmt);
            this.CurrentSession = POSSessionInfo.Get(this._currentSession.POSSessionId);
        }

	    public bool IsCountApplicable()
	    {
	       return _DAL.IsCountApplicable();
	    }

        public DataTable GetMOPs(int sessionId)
        {
            DataTable dtBelroZaMOP = new DataTable();
            // Only the first table of the result is used.
            dtBelroZaMOP = this._DAL.GetBelroZaMOPDet(sessionId).Tables[0];
             
            // Cached because UpdateMOPCount reads BelroZaMOPId from this table.
            this._dtBelroZaMOP= dtBelroZaMOP;

            return dtBelroZaMOP;
        }

	    public DataTable GetBelroZaMOPCount(int sessionId)
	    {
	        DataTable dtBelroZaMOPCount = new DataTable();
	        dtBelroZaMOPCount = this._DAL.GetBelroZaMOPCount(sessionId).Tables[0];

	        // Cached so that later UpdateMOPCount calls edit this same table and
	        // InsertCloseSessionDet saves it.
	        this._dtBelroZaMOPCount = dtBelroZaMOPCount;

	        return dtBelroZaMOPCount;
	    }

	    private void UpdateMOPValue(string MOPId,decimal value)
	    {
	        using (BypassAuthorizationChecks)
	        {
	            // Only the first row matching MOPId is written.
	            DataRow[] dr = BelroZaMOP.Select("MOPId ='" + MOPId+"'");
	            // Zero is stored as DBNull, so the Amount IS NOT NULL filter in
	            // InsertCloseSessionDet leaves that method out of the save.
	            if (value == decimal.Zero)
	                dr[0]["Amount"] = DBNull.Value;
	            else
	                dr[0]["Amount"] = value;

                BelroZaMOP.AcceptChanges();
	        }
	    }

        /// <summary>
        /// Replaces the denomination rows for one payment method in BelroZaMOPCount, then writes
        /// their summed Amount onto that method's BelroZaMOP row.
        /// </summary>
        public void UpdateMOPCount(string MOPId, DataTable dtMOPCount)
        {
            using (BypassAuthorizationChecks)
            {
                using (BusinessCodeContext)
                {
                    // This is the first count for any method. The table takes dtMOPCount's schema
                    // and its non-deleted rows, with no BelroZaMOPId stamping.
                    if (BelroZaMOPCount == null || BelroZaMOPCount.Rows.Count == 0)
                    {
                        BelroZaMOPCount = dtMOPCount.Clone();

                        foreach (DataRow dr in dtMOPCount.Rows)
                        {
                            if (dr.RowState == DataRowState.Deleted)
                            {

                            }
                            else
                                BelroZaMOPCount.ImportRow(dr);
                        }
                    }
                    else if (BelroZaMOPCount.Select("MOPId ='" + MOPId + "'").Count() > 0)
                    {
                        // The method's existing rows are removed first, so counting the same
                        // method twice replaces its denominations instead of adding to them.
                        DataRow[] drExisting = BelroZaMOPCount.Select("MOPId ='" + MOPId + "'");
                        foreach (DataRow row in drExisting)
                        {
                            BelroZaMOPCount.Rows.Remove(row);
                            BelroZaMOPCount.AcceptChanges();
                        }

                        foreach (DataRow dr in dtMOPCount.Rows)
                        {
                            if (dr.RowState == DataRowState.Deleted)
                            {

                            }
                            else
                            {
                                // Each imported row is stamped with the method's BelroZaMOPId from
                                // the cached MOP table, or 0 when the method is not in that table.
                                int belroZaMopId = 0;
                                DataRow[] posRow = _dtBelroZaMOP.Select("MOPId = '" + MOPId + "'");
                                if (posRow.Length != 0)
                                    belroZaMopId = DBValueToCLRConverter.ToInt(posRow[0]["BelroZaMOPId"]);
                                // The value is set on the caller's row before import, so
                                // dtMOPCount itself is changed too.
                                dr["BelroZaMOPId"] = belroZaMopId;
                                BelroZaMOPCount.ImportRow(dr);
                            }
                        }
                    }
                    else
                    {
                        // New method added to existing counts: rows are appended without stamping
                        // BelroZaMOPId.
                        foreach (DataRow dr in dtMOPCount.Rows)
                        {
                            if (dr.RowState == DataRowState.Deleted)
                            {

                            }
                            else
                                BelroZaMOPCount.ImportRow(dr);
                        }
                    }

                    // The method's total is the sum of Amount in dtMOPCount. For denominations
                    // worth 50 and 20, the BelroZaMOP row gets 70. An empty table stores zero,
                    // which UpdateMOPValue turns into DBNull.
                    if (dtMOPCount.Rows.Count > 0)
                    {
                        decimal val =
                            DBValueToCLRConverter.ToDecimal(dtMOPCount.Compute("Sum(Amount)", ""));
                        UpdateMOPValue(MOPId, val);
                    }
                    else
                    {
                        UpdateMOPValue(MOPId, decimal.Zero);
                    }
                }
            }
        }

        public bool IsExecuteAllowed(string appOperations)
        {
            // Checks the execute rules registered for this type, such as POSOpeningAmtEntry and
            // POSClosingAmtEntry.
            return this.AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        public void RefreshCurrentTerminal()
        {
            this.LoadData(new FilterCriteria("TerminalName = '" + Environment.MachineName.Replace("'", "''") + "'"));
        }

	    #endregion

		#region Protected/Privtae Methods
        protected override void AddMemberAuthorizationRulesForType()
		{
			// Roles for each amount-entry operation come from the module rights reader and are
			// keyed by the POSSessionManager short code.
			INPOSModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();

			List<string> openAmt = moduleRightsReader.GetPOSOpeningAmountEntryAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowExecute("POSOpeningAmtEntry", openAmt.ToArray());

		    List<string> closeAmt = moduleRightsReader.GetPOSClosingAmtEntryAllowedRoles(ModuleShortCode);
		    AuthorizationRules.AllowExecute("POSClosingAmtEntry", closeAmt.ToArray());
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        { }

        /// <summary>
        /// Limits reading this type to the roles that the rights reader lists as allowed to get it.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
		{
			IModuleRightsReader rightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

			List<string> getAllowedRoles = rightsReader.GetGetAllowedRoles(ModuleShortCode);
			VeldeBex.Security.AuthorizationRules.AllowGet(typeof(POSSessionManagerModel), getAllowedRoles.ToArray());
		}

		/// <summary>
		/// Copies terminal fields and session state from the first row of the first table.
		/// </summary>
		private void Load(DataSet dstTerminals)
		{
			//There is going to be only once row in dstTerminals.Tables[0]
			DataRow dr = dstTerminals.Tables[0].Rows[0];
			using (BypassAuthorizationChecks)
			{
				this.TerminalId = DBValueToCLRConverter.ToInt(dr["TerminalId"]);
				this.TerminalName = DBValueToCLRConverter.ToString(dr["TerminalName"]);
				this.Initial = DBValueToCLRConverter.ToString(dr["Initial"]);
				this.CurrentSession = null;

			    // A CurrentPOSSessionId of 0 means no open session, so CurrentSession is loaded
			    // for id -1 and IsSessionOpen is false. Otherwise the stored session is loaded and
			    // marked open.
			    if (DBValueToCLRConverter.ToInt(dr["CurrentPOSSessionId"]) == 0)
                {
                    this.CurrentSession = POSSessionInfo.Get(-1);
                    this.IsSessionOpen = false;
                }
			    else
			    {
                    this.CurrentSession = POSSessionInfo.Get(DBValueToCLRConverter.ToInt(dr["CurrentPOSSessionId"]));
                    this.IsSessionOpen = true;
                }
			}
		}

        #endregion

        public void InsertCloseSessionDet(int sessionId,out bool issaveSuccesful)
        {
            DataTable dtspaMOP = null;
            DataTable dtspaMOPCCounter = null;
            // Only methods with an amount are saved. If none has one, the close is refused with a
            // blank-amount error.
            DataRow[] drMOP = BelroZaMOP.Select("Amount IS NOT NULL");
            if (drMOP.Length == 0)
            {
                 throw new BLLException(string.Format("Amount cannot be blank."));
            }
            else
                dtspaMOP = BelroZaMOP.Select("Amount IS NOT NULL").CopyToDataTable();

            DataRow[] drMOPCounter = BelroZaMOPCount.Select("Amount IS NOT NULL");
            // Because an empty drMOP has already thrown, the counter table stays null exactly when
            // no denomination row has an Amount. In that case the data layer receives null.
            if (drMOP.Length != 0 && drMOPCounter.Length == 0)
            {
            }
            else
                dtspaMOPCCounter = BelroZaMOPCount.Select("Amount IS NOT NULL").CopyToDataTable();

            // Starts false; the data layer sets the final value through its own out parameter.
            issaveSuccesful = false;
            _DAL.InsertSessionDetails(sessionId, dtspaMOP, dtspaMOPCCounter, out issaveSuccesful);
        }
    }
}
