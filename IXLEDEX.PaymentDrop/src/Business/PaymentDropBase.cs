/*
 * Models a payment drop: an amount recorded against the current POS session, with
 * per-method-of-payment (MOP) amounts and count rows. Initialize resolves the data access object
 * and a document number generator, and loads the terminal's payment-drop numbering scheme, so an
 * instance cannot be built on a terminal without one. New_Data and Get_Data fetch the master row,
 * the MOP collection and the count table, and Load copies them into the backing fields that the
 * properties read. UpdateMOPCount replaces one MOP's count rows and writes their summed Amount
 * into that MOP's row. Save_Data writes the master row, assigns the final document number on
 * insert, and then saves the MOP rows and counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using IXLEDEX.DocNumbering.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.DocNumbering;
using NPOS.Types.MyStore;
using NPOS.Types.PaymentDrop;
using NPOS.Types.Security;
using NPOS.Types.Terminal;
using System.Text;
using AppContext = VeldeBex.AppContext;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;
namespace IXLEDEX.PaymentDrop.Business
{
    /// <summary>
    /// Business object behind IPaymentDrop, with creation and modification tracking fields filled
    /// by Load from the master row's CreatedById/CreatedOn and LastModifiedById/LastModifiedOn
    /// columns.
    /// </summary>
    public class PaymentDropBase : RootBusinessObjectBase, ICreationTrackingTarget, IModificationTrackingTarget, IPaymentDrop
    {

        #region Events
        /// <summary>
        /// Raised by Save_Data only on insert, after the new id and the final DocNo have both been
        /// assigned.
        /// </summary>
        public event EventHandler PaymentDropGenerated;
        #endregion Events

        #region Exposed Properities
        public int PaymentDropId
        {
            get { return GetProperty("Id", _paymentDropId, 0); }
        }

        public int BelroZaMOPId
        {
            get
            {
                return GetProperty("BelroZaMOPId", _belroZaMOPId, 0);
            }
        }

        public string DocNo
        {
            get { return GetProperty("DocNo", _docNo, ""); }
            set { SetProperty("DocNo", ref _docNo, value); }
        }

        public DateTime DocDate
        {
            get { return GetProperty("DocDate", _docDate, DateTime.Now); }
            set { SetProperty("DocDate", ref _docDate, value); }
        }

        public string Remarks
        {
            get { return GetProperty("Remarks", _remarks, ""); }
            set { SetProperty("Remarks", ref _remarks, value); }
        }

        public decimal Amount
        {
            get { return GetProperty("Amount", _amount, 0.00M); }
            set { SetProperty("Amount", ref _amount, value); }
        }

        public int? SessionId
        {
            get { return GetProperty<int?>("SessionId", _sessionId, 0); }
            set { SetProperty("SessionId", ref _sessionId, value); }
        }

        public string CurrentDocNumberingScheme
        {
            get { return GetProperty("CurrentDocNumberingScheme", _currentDocNumberingScheme, ""); }
            set { SetProperty("CurrentDocNumberingScheme", ref _currentDocNumberingScheme, value); }
        }

        public PaymentDropMOPCollection BelroZaMOPCollection
        {
            get { return GetProperty("BelroZaMOP", _dtBelroZaMOP, null); }
            set { SetProperty("BelroZaMOP", ref _dtBelroZaMOP, value); }
        }



        /// <summary>
        /// Count rows keyed by a MOPId column, each with Amount and BelroZaMOPId columns; Load
        /// replaces the table wholesale and UpdateMOPCount edits it per MOP.
        /// </summary>
        public DataTable BelroZaMOPCount
        {
            get { return GetProperty("BelroZaMOPCount", _dtBelroZaMOPCount, null); }
            set { SetProperty("BelroZaMOPCount", ref _dtBelroZaMOPCount, value); }
        }

        private DataTable _dtBelroZaMOPCount = new DataTable();

        private PaymentDropMOPCollection _dtBelroZaMOP = new PaymentDropMOPCollection();
        #endregion Exposed Properities

        #region VeldeBex BOL method Overried
        /// <summary>
        /// The order of these steps matters: _DAL must exist before GetDocScheme queries terminal
        /// info through it, and LoadScheme must run before SchemeName is read. The session id is
        /// taken only when a SessionInfo setting exists.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IPaymentDropDataAccess>();
            _dtBelroZaMOPCount = new DataTable();
            _billDocNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();

            // The single generator is wrapped in a list because ResetFlag and
            // ClearAllDocNumberCache take a list of generators.
            _docgenerator = new List<IDocNumberGenerator>();
            _docgenerator.Add(_billDocNumberGenerator);

            // A scheme id of 0 means the terminal row has no usable PayDropDocSchemeId, so
            // construction stops here rather than failing later at save time.
            int schemeId = GetDocScheme();
            if (schemeId == 0)
                throw new BLLException(string.Format("No document numbering scheme for Payment Drop found. Cannot proceed."));

            _billDocNumberGenerator.LoadScheme(schemeId);
            CurrentDocNumberingScheme = _billDocNumberGenerator.SchemeName;

            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                _sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;

            AddMemberAuthorizationRulesForType();
        }

        /// <summary>
        /// The filter "1 = 2" matches no rows, so Get_Data receives only the table schema. Because
        /// IsNew is true, it then adds one blank row, and Load turns that row into defaults.
        /// </summary>
        protected override void New_Data()
        {
            Get_Data(new FilterCriteria("1 = 2"));
            DocNumberGenerator.ResetFlag(_docgenerator);
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            int _belroZaDropId = 0;
            DataSet dstPaymentDrop = _DAL.GetPaymentDropDetails(null, criteria, null);
            // A result with no tables is always treated as missing. For an existing record, a
            // table with no rows means the record has gone.
            if (dstPaymentDrop.Tables.Count == 0)
                throw new BLLException("This record is no longer available.");

            if (!IsNew)
            {
                if (dstPaymentDrop.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }

            PaymentDropMOPCollection dtBelroZaMOP;
            DataTable dtBelroZaMOPCount;
            if (IsNew)
            {
                DataRow row = dstPaymentDrop.Tables[0].NewRow();
                dstPaymentDrop.Tables[0].Rows.Add(row);

                _belroZaDropId = 0;

            }
            else
            {
                // The stored id selects this drop's MOP rows (Source 'PayDrop') and its count
                // rows. A new drop uses id 0 and gets only cash-type MOPs from GetMOPs.
                _belroZaDropId = DBValueToCLRConverter.ToInt(dstPaymentDrop.Tables[0].Rows[0]["BelroZaDropId"], 0);
            }


            // Gets MOP data ...

            if (IsNew)
                dtBelroZaMOP = GetMOPs("Type = 'CSH'");
            else
                dtBelroZaMOP = _DAL.GetBelroZaMOP(new ColumnList("MOPId,MOPName,MOPShortCode as ShortCode,MOPType as Type,CurrencyId,DisplayOrder,IsCountApplicable,abs(Amount) as Amount,BelroZaMOPId"),
                                                                   new FilterCriteria("Source = 'PayDrop' And EntryId =" + _belroZaDropId),
                                                                   new SortOrder("DisplayOrder"));


            // gets currency count
            dtBelroZaMOPCount = _DAL.GetBelroZaMOPCount(_belroZaDropId).Tables[0];


            // The stored scheme and terminal are kept so that an update writes them back unchanged
            // instead of using the current terminal's values.
            if (!IsNew)
            {
                this._docSchemeId = DBValueToCLRConverter.ToInt(dstPaymentDrop.Tables[0].Rows[0]["DocSchemeId"], 0);
                this._terminalId = DBValueToCLRConverter.ToInt(dstPaymentDrop.Tables[0].Rows[0]["TerminalId"], 0);
            }
            Load(dstPaymentDrop, dtBelroZaMOP, dtBelroZaMOPCount);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetPaymentDropList(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Null or DBNull columns fall back to defaults: dates to the server's
        /// AppContext.CurrentDate, numbers to 0 and strings to "". For example, the blank row of a
        /// new record gives DocDate equal to the current date and Amount 0.00. The modifier fields
        /// are only read for existing rows.
        /// </summary>
        private void Load(DataSet dstPaymentDrop, PaymentDropMOPCollection dtBelroZaMOP, DataTable dtBelroZaMOPCount)
        {
            DateTime serverDateTime = AppContext.CurrentDate;

            //Master
            DataRow masterRow = dstPaymentDrop.Tables[0].Rows[0];
            _dtBelroZaMOP = dtBelroZaMOP;
            _dtBelroZaMOPCount = dtBelroZaMOPCount;

            _paymentDropId = DBValueToCLRConverter.ToInt(masterRow["BelroZaDropId"], 0);
            _docNo = DBValueToCLRConverter.ToString(masterRow["DocNo"], "");
            _docDate = DBValueToCLRConverter.ToDateTime(masterRow["DocDate"], serverDateTime);
            _sessionId = DBValueToCLRConverter.ToInt(masterRow["POSSessionId"], 0);
            _remarks = DBValueToCLRConverter.ToString(masterRow["Remarks"], "");
            _amount = DBValueToCLRConverter.ToDecimal(masterRow["Amount"], 0.00M);
            // DataVersion is held in _timestamp and passed back unchanged to _DAL.Save on both
            // insert and update.
            _timestamp = DBValueToCLRConverter.ToInt64(masterRow["DataVersion"], 0);
            // Creator fields are always read; modifier fields are read only for an existing row
            // and otherwise keep their default.
            _creatorId = DBValueToCLRConverter.ToInt(masterRow["CreatedById"], 0);
            _createdOn = DBValueToCLRConverter.ToDateTime(masterRow["CreatedOn"], serverDateTime);
            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(masterRow["LastModifiedById"], 0);
                _modifiedOn = DBValueToCLRConverter.ToDateTime(masterRow["LastModifiedOn"], serverDateTime);
            }
        }

        /// <summary>
        /// The session check runs on both insert and update. IsSessionActive also refreshes the
        /// _sessionId field, which the SessionId property passed to _DAL.Save reads.
        /// </summary>
        protected override void Save_Data()
        {
            int _belroZaDropId = 0;
            int _sessionId = 0;

            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                _sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;

            if (_belroZaDropId == 0)
                if (!IsSessionActive())
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")));

            if (IsNew)
            {
                // The row is inserted under a pseudo number first. GenerateNextNumber then
                // receives the table "BelroZaDrop", the column "DocNo" and that pseudo value, and
                // its result becomes the DocNo exposed by the object.
                DocNo = _billDocNumberGenerator.GeneratePseudoNumber();

                _belroZaDropId = _DAL.Save(PaymentDropId, DocNo, DocDate, TerminalInfo.Get(Environment.MachineName).TerminalId, 
                                          SessionId, Remarks, Amount, CreatedOn, CreatorId, ModifiedOn, ModifierId, _timestamp, _billDocNumberGenerator.SchemeId);
                DocNo = _billDocNumberGenerator.GenerateNextNumber("BelroZaDrop", "DocNo", DocDate, DocNo);
                DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);
                // The id returned by the insert becomes PaymentDropId before PropertyChanged and
                // PaymentDropGenerated are raised, so handlers see the final id and number.
                this._paymentDropId = _belroZaDropId;
                OnPropertyChanged("PaymentDropId");
                OnPaymentDropGenerated(this);
            }
            else
            {
                // An update reuses the terminal and scheme ids captured in Get_Data.
                _DAL.Save(PaymentDropId, DocNo, DocDate, this._terminalId, SessionId, Remarks, Amount, CreatedOn, CreatorId, ModifiedOn, ModifierId, _timestamp, this._docSchemeId);
            }
            // MOP rows and counts are saved after the master row on both paths. On insert,
            // PaymentDropId is only the new id once the step above has run, so this call must stay
            // last.
            _DAL.BelroZaMOPSave(this.PaymentDropId, this.SessionId, this.DocNo, this.DocDate, this.BelroZaMOPCollection.BelroZaMOP, this.BelroZaMOPCount);

        }


        private void OnPaymentDropGenerated(object sender)
        {
            if (PaymentDropGenerated != null)
                PaymentDropGenerated(sender, new EventArgs());
        }

        #endregion VeldeBex BOL method Overried

        #region fields declaration
        private IPaymentDropDataAccess _DAL;
        private long _timestamp;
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
        private int _paymentDropId;
        int _belroZaMOPId;

        private string _currentDocNumberingScheme;

        private IDocNumberGenerator _billDocNumberGenerator;
        private POSSessionInfo _currentSession;



        private const string ModuleShortCode = "PayDrop";
        private int _docSchemeId;
        private int _terminalId;
        private List<IDocNumberGenerator> _docgenerator;
        #endregion

        #region Properties needed for management
        public int CreatorId
        {
            get { return GetProperty("CreatorId", _creatorId, 0); }
            set { SetProperty("CreatorId", ref _creatorId, value); }
        }

        public string CreatorName
        {
            get { return GetProperty("CreatorName", _creatorName, ""); }
            set { SetProperty("CreatorName", ref _creatorName, value); }
        }

        public DateTime CreatedOn
        {
            get { return GetProperty("CreatedOn", _createdOn, AppContext.CurrentDate); }
            set { SetProperty("CreatedOn", ref _createdOn, value); }
        }

        public int ModifierId
        {
            get { return GetProperty("ModifierId", _modifierId, 0); }
            set { SetProperty("ModifierId", ref _modifierId, value); }
        }

        public string ModifierName
        {
            get { return GetProperty("ModifierName", _modifierName, ""); }
            set { SetProperty("ModifierName", ref _modifierName, value); }
        }

        public DateTime ModifiedOn
        {
            get { return GetProperty("ModifiedOn", _modifiedOn, AppContext.CurrentDate); }
            set { SetProperty("ModifiedOn", ref _modifiedOn, value); }
        }

        #endregion

        #region ReferenceDocument Lock

        /// <summary>
        /// The lock key is the LockedDocumentTypes.PaymentDrop value, an underscore and the id; for
        /// id 42 the key ends in "_42". An unlocked document returns false with an empty message. A
        /// locked one returns true with a message naming the user and the terminal.
        /// </summary>
        public bool IsLocked(int PayInOutId, out string message)
        {
            string refId = LockedDocumentTypes.PaymentDrop + "_" + PayInOutId.ToString();
            var isLocked = false;
            var lockResult = this.GetLockState(refId);
            message = string.Empty;
            if (lockResult.IsLocked)
            {
                isLocked = true;
                message = string.Format("This document is locked by user '{0}' from terminal '{1}'.", lockResult.User, lockResult.Terminal);
            }
            return isLocked;
        }

        #endregion


        #region Methods
        /// <summary>
        /// This function wiil returns true if currrent user allowed to perform the given operation otherwise return false;
        /// </summary>
        /// <param name="appOperations">Comma seperated appOprations </param>
        /// <returns>If user is allowed to do all operation then it will return true, if any one operation is denied then it returns false</returns>
        public bool CanExecuteOperation(string appOperations)
        {
            return AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        /// <summary>
        /// The caller's filter is appended after "and", so it must be a complete DataTable filter
        /// expression. Get_Data passes "Type = 'CSH'", which limits new drops to cash-type,
        /// non-extinct, base-currency methods ordered by DisplayOrder.
        /// </summary>
        public PaymentDropMOPCollection GetMOPs(string filter)
        {
            DataTable dtMOP = new DataTable();
            PaymentDropMOPCollection dt = new PaymentDropMOPCollection();
            dtMOP = _DAL.GetMOP(new ColumnList("MOPId,MOPName,ShortCode,Type,CurrencyId,DisplayOrder,IsCountApplicable"),
                                    new FilterCriteria(" IsExtinct = 0 And IsBaseCurrency = 1 and " + filter),
                                    new SortOrder("DisplayOrder")).Tables[0];
            // Amount and BelroZaMOPId are added empty so the rows match the collection table; Merge
            // ignores any columns the target lacks.
            dtMOP.Columns.Add("Amount", typeof(decimal));
            dtMOP.Columns.Add("BelroZaMOPId", typeof(int));
            dt.BelroZaMOP.Merge(dtMOP, false, MissingSchemaAction.Ignore);
            return dt;
        }

        /// <summary>
        /// Authorization checks are bypassed for these edits. Example: counts exist for MOPs 1 and
        /// 2, and the call passes MOPId 1 with three rows. The old rows for MOP 1 are removed, the
        /// three rows are imported with MOP 1's BelroZaMOPId, and their summed Amount is written
        /// into MOP 1's row by UpdateMOPValue.
        /// </summary>
        public void UpdateMOPCount(string MOPId, DataTable dtMOPCount)
        {
            using (this.BypassAuthorizationChecks)
            {
                using (this.BusinessCodeContext)
                {
                    // When no counts exist yet, the table is replaced by the incoming rows;
                    // otherwise the rows are merged per method below.
                    if (BelroZaMOPCount == null || BelroZaMOPCount.Rows.Count == 0)
                    {
                        BelroZaMOPCount = dtMOPCount.Clone();
                        foreach (DataRow row in dtMOPCount.Rows)
                        {
                            BelroZaMOPCount.ImportRow(row);
                        }
                    }
                    else if (BelroZaMOPCount.Select("MOPId ='" + MOPId + "'").Count() > 0)
                    {
                        // This MOP's earlier rows are removed first, so a new count replaces the
                        // previous one instead of adding to it.
                        DataRow[] newDr = BelroZaMOPCount.Select("MOPId ='" + MOPId + "'");
                        foreach (DataRow item in newDr)
                        {
                            BelroZaMOPCount.Rows.Remove(item);
                            BelroZaMOPCount.AcceptChanges();
                        }
                        foreach (DataRow row in dtMOPCount.Rows)
                        {
                            // Only this branch stamps BelroZaMOPId, using the matching MOP row's
                            // value or 0 when there is none. The stamp is written into the
                            // caller's own dtMOPCount rows before import.
                            int belroZaMOPId = 0;
                            var newRow = _dtBelroZaMOP.BelroZaMOP.Select("MOPId = '" + MOPId + "'");
                            if (newRow.Length > 0)
                                belroZaMOPId = DBValueToCLRConverter.ToInt(newRow[0]["BelroZaMOPId"], 0);
                            row["BelroZaMOPId"] = belroZaMOPId;
                            BelroZaMOPCount.ImportRow(row);
                        }
                    }
                    else
                    {
                        // Other MOPs already have counts but this one has none, so the incoming
                        // rows are appended as they are.
                        foreach (DataRow row in dtMOPCount.Rows)
                        {
                            BelroZaMOPCount.ImportRow(row);
                        }
                    }

                    // A null sum converts to 0. An empty incoming table also sets 0, and
                    // UpdateMOPValue stores 0 as DBNull.
                    if (dtMOPCount.Rows.Count > 0)
                    {
                        decimal val = DBValueToCLRConverter.ToDecimal(dtMOPCount.Compute("Sum(Amount)", ""), 0.00M);
                        UpdateMOPValue(MOPId, val);
                    }
                    else
                    {
                        UpdateMOPValue(MOPId, 0.00M);
                    }
                }
            }
        }
        /// <summary>
        /// Return true if pos session is Active.
        /// </summary>
        /// <returns></returns>
        public bool IsSessionActive()
        {

            // Returns true only when a SessionInfo setting exists and its POSSessionId is
            // positive. As a side effect it overwrites the _sessionId field.
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                this._sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;

                if (_sessionId > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Get the Document Scheme Id
        /// </summary>
        /// <returns></returns>
        private int GetDocScheme()
        {
            int docSchemeId = 0;
            // The terminal is matched on the machine name, with single quotes doubled so the name
            // cannot break the filter. If no terminal row matches, Rows[0] throws instead of
            // returning 0.
            DataSet terminalDs = _DAL.GetTerminalInfo(new ColumnList("PayDropDocSchemeId"),
                                                     new FilterCriteria("TerminalName='" + Environment.MachineName.Replace("'", "''") + "'"),
                                                     null);
            docSchemeId = DBValueToCLRConverter.ToInt(terminalDs.Tables[0].Rows[0]["PayDropDocSchemeId"], 0);
            return docSchemeId;
        }
        /// <summary>
        /// Update the MOP value..
        /// </summary>
        /// <param name="MOPId"></param>
        /// <param name="value"></param>
        private void UpdateMOPValue(string MOPId, decimal value)
        {
            using (this.BypassAuthorizationChecks)
            {
                // MOPId must exist in the collection, because targetRow[0] throws when Select
                // finds no row. A zero amount is stored as DBNull so the MOP shows no amount, and
                // AcceptChanges commits the edit.
                var targetRow = BelroZaMOPCollection.BelroZaMOP.Select("MOPId ='" + MOPId + "'");

                if (value == 0.00M)
                    targetRow[0]["Amount"] = System.DBNull.Value;
                else
                    targetRow[0]["Amount"] = value;
                BelroZaMOPCollection.AcceptChanges();
            }
        }

        #endregion
    }
}
