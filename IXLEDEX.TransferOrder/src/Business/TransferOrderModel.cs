/*
 * Loads, edits and closes one transfer order document (its data columns say GRTAdvice), and sets
 * who may do so. Initialize resolves the data-access and document-number dependencies that every
 * data method relies on. Get_Data reads the header and item rows, and Load copies them into fields
 * and the typed item table that the TransferOrder property exposes. Save_Data writes each item's
 * cancellation data back, raising GRTAdviceHalted for each item that fails and then throwing.
 * CloseTransferOrder checks quantities and linked GRT documents inside one transaction scope,
 * re-saves the items, marks the document closed, records an event and makes the instance
 * read-only.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using IXLEDEX.DocNumbering.Business;
using NPOS.Types.DocNumbering;
using NPOS.Types.Security;
using NPOS.Types.TransferOrder;
using System;
using System.Collections.Generic;
using System.Data;
using System.Transactions;
using static NPOS.Types.TransferOrder.TransferOrderCollection;
using AppContext = VeldeBex.AppContext;
namespace IXLEDEX.TransferOrder.Business
{
    [PessimisticEdit]
    public class TransferOrderModel : RootBusinessObjectBase, ITransferOrder
    {
        #region Class Level Members
        #region Private Member Variables

        /// <summary>
        /// Holds the GRTAdviceDocId column. It is used as the key for data-access calls and as part
        /// of the lock signature.
        /// </summary>
        private string _transferOrderId;
        private string _transferOrderDocNo;
        private DateTime _transferOrderDocDate;
        private DateTime _transferOrderDueDate;
        /// <summary>
        /// Source id and display name both come from the view columns StoreReplnSourceId and
        /// StoreReplnSourceName.
        /// </summary>
        private string _storeReplnSourceId;
        private string _storeReplnSource;
        private string _remarks;
        /// <summary>
        /// Load only ever sets Open or Closed. AddMemberAuthorizationRulesForInstance makes the
        /// instance read-only whenever this is not Open.
        /// </summary>
        private GRTAdviceStatus _status;
        private string _statusDisplay;

        private int _maxGRTItemId;
        private int _maxGRTChargeId;
        private int _maxGRTChargeItemId;

        /// <summary>
        /// Resolved in Initialize and also added to _docgenerator, because the static
        /// DocNumberGenerator helpers take a list.
        /// </summary>
        private IDocNumberGenerator _docNumberGenerator;
        /// <summary>
        /// Item rows of the document, filled by Load through Utilities.BuildTypedDataTable and
        /// walked by Save_Data and CloseTransferOrder.
        /// </summary>
        private TransferOrderDataTable _transferOrder;

        /// <summary>
        /// Load fills only the modifier fields, and only for an existing document. Creator fields
        /// keep their defaults unless set through the public setters.
        /// </summary>
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;

        /// <summary>
        /// Taken from the DataVersion column in Load.
        /// </summary>
        private long _timestamp;

        private ITransferOrderDataAccess _DAL;

        #endregion Private Member Variables

        #region Constants

        /// <summary>
        /// Key passed to both rights readers when building the type, instance and member
        /// authorization rules.
        /// </summary>
        private const string ModuleShortCode = "GRTADVICE";

        #endregion Constants

        #region Global Events

        /// <summary>
        /// Single-element list wrapping _docNumberGenerator. New_Data uses it to reset the flag and
        /// Save_Data uses it to clear the number cache.
        /// </summary>
        List<IDocNumberGenerator> _docgenerator;

        /// <summary>
        /// Raised from Save_Data once per item whose save returned an error, with the item id in
        /// GlobalEventArgs. Initialize registers it with the application event broker under this
        /// exact name.
        /// </summary>
        public event EventHandler<GlobalEventArgs> GRTAdviceHalted;
        private void OnGRTAdviceHalted(object sender, GlobalEventArgs e)
        {
            // The null check lets saving proceed when nothing has subscribed.
            if (GRTAdviceHalted != null)
                GRTAdviceHalted(sender, e);
        }

        #endregion Global Events
        #endregion Class Level Members

        #region Overridden Methods

        /// <summary>
        /// The generator must be resolved before it is added to _docgenerator, otherwise the list
        /// would hold null.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<ITransferOrderDataAccess>();
            _docNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            _transferOrder = new TransferOrderDataTable();
            _docgenerator = new List<IDocNumberGenerator>();
            _docgenerator.Add(_docNumberGenerator);
            // The third argument names the event member, so renaming GRTAdviceHalted requires
            // changing this string too.
            ApplicationEventBroker.Instance.RegisterPublisher("GRTAdviceHalted", this, "GRTAdviceHalted");
        }
        #endregion Initialization And Disposal

        #region Properties

        /// <summary>
        /// Header properties pass their backing field and a fallback to GetProperty. The setters
        /// are private, and Load writes the fields directly rather than going through SetProperty.
        /// </summary>
        public string TransferOrderId
        {
            get { return GetProperty("TransferOrderId", _transferOrderId, ""); }
            private set { SetProperty("TransferOrderId", ref _transferOrderId, value); }
        }

        public string TransferOrderDocNo
        {
            get { return GetProperty("TransferOrderDocNo", _transferOrderDocNo, ""); }
            private set { SetProperty("TransferOrderDocNo", ref _transferOrderDocNo, value); }
        }

        public DateTime TransferOrderDocDate
        {
            // The DateTime.Now fallback is evaluated on every read, so it differs from call to
            // call.
            get { return GetProperty("TransferOrderDocDate", _transferOrderDocDate, DateTime.Now); }
            private set { SetProperty("TransferOrderDocDate", ref _transferOrderDocDate, value); }
        }
        public DateTime TransferOrderDueDate
        {
            get { return GetProperty("TransferOrderDueDate", _transferOrderDueDate, DateTime.Now); }
            private set { SetProperty("TransferOrderDueDate", ref _transferOrderDueDate, value); }
        }
        public string StoreReplnSourceId
        {
            get { return GetProperty("StoreReplnSourceId", _storeReplnSourceId, ""); }
            private set { SetProperty("StoreReplnSourceId", ref _storeReplnSourceId, value); }
        }
        public string StoreReplnSource
        {
            get { return GetProperty("StoreReplnSource", _storeReplnSource, ""); }
            private set { SetProperty("StoreReplnSource", ref _storeReplnSource, value); }
        }
        public string Remarks
        {
            get { return GetProperty("Remarks", _remarks, ""); }
            private set { SetProperty("Remarks", ref _remarks, value); }
        }
        public GRTAdviceStatus Status
        {
            get { return GetProperty("Status", _status, default(GRTAdviceStatus)); }
            private set { SetProperty("Status", ref _status, value); }
        }
        public string StatusDisplay
        {
            get { return GetProperty("StatusDisplay", _statusDisplay, ""); }
            private set { SetProperty("StatusDisplay", ref _statusDisplay, value); }
        }

        [AutoCommit]
        public TransferOrderDataTable TransferOrder
        {
            // Getter only: callers edit the item rows in place, and the member rules decide which
            // columns they may change.
            get { return GetProperty("TransferOrder", _transferOrder, null); }
        }
        #endregion Properties

        #region Authorization Rules
        /// <summary>
        /// Checks run in order (execute right, read-only, new, unsaved changes, foreign lock), and
        /// the first failure sets the reason and returns false. A new or dirty instance gets the
        /// same "save first" message.
        /// </summary>
        public bool CanComplete(out string failureReason)
        {
            failureReason = string.Empty;

            if (!AuthorizationRules.IsExecuteAllowed("Complete"))
            {
                failureReason = "You do not have enough rights for completing GRT advice document.";
                return false;
            }

            if (IsReadOnly)
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedForReadOnlyInstance"));
                return false;
            }

            if (IsNew)
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedBeforeSave"));
                return false;
            }

            if (IsDirty)
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedBeforeSave"));
                return false;
            }

            // Same format as the signature from Get_LockDetail; the enum concatenates as its name,
            // e.g. GRTAdvice_ plus the document id.
            string lockSignature = LockedDocumentTypes.GRTAdvice + "_" + TransferOrderId;
            LockInfo lockInfo = GetLockState(lockSignature);

            // A lock held from this same machine does not block completion; only a lock from
            // another terminal does.
            if (lockInfo.IsLocked && lockInfo.Terminal != System.Environment.MachineName)
            {
                // Placeholder {5} is the document number, although it is the last argument.
                failureReason = string.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine + Environment.NewLine +
                    "The lock was placed at {4}.",
                    lockInfo.LockedDocumentTypeDisplay, lockInfo.LockReason, lockInfo.User, lockInfo.Terminal, lockInfo.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockInfo.LockedDocumentNo);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the "Cancel" execute right is checked; unlike CanComplete, there is no check for
        /// read-only, saved state or lock.
        /// </summary>
        public bool CanCancel(out string failureReason)
        {
            failureReason = string.Empty;

            if (!AuthorizationRules.IsExecuteAllowed("Cancel"))
            {
                failureReason = "You do not have enough rights for cancelling item.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike CanComplete, this reports any lock on the signature, including one held from this
        /// machine, and leaves message empty when unlocked.
        /// </summary>
        public bool IsLocked(string signature, out string message)
        {
            LockInfo info = GetLockState(signature);
            message = string.Empty;


            if (info.IsLocked)
            {
                message = string.Format
                    ("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine + Environment.NewLine +
                    "The lock was placed at {4}.",
                    info.LockedDocumentTypeDisplay, info.LockReason, info.User, info.Terminal, info.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), info.LockedDocumentNo);
            }

            return info.IsLocked;
        }
        #endregion

        #region Audit Properties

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
            get { return GetProperty("CreatedOn", _createdOn, DateTime.Now); }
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
            get { return GetProperty("ModifiedOn", _modifiedOn, DateTime.Now); }
            set { SetProperty("ModifiedOn", ref _modifiedOn, value); }
        }
        #endregion Audit Properties

        #region Public Methods
        /// <summary>
        /// Order matters: quantity checks, GRT status check, per-item concurrency check and save,
        /// then close, event and read-only. All of it runs in one scope, and an exception before
        /// Complete leaves the scope uncompleted.
        /// </summary>
        public void CloseTransferOrder()
        {
            //check if all items are packed and transferred or cancelled
            using (var txn = TransactionScopeFactory.CreateTransactionScope())
            {

                // The IS NOT NULL filters skip null cells, and an empty result falls back to 0.
                // Example: PacketQty 10 and 5 against TransferredQty 10 and 3 gives 15 versus 13,
                // so the close is refused.
                decimal totalPacketQty = DBValueToCLRConverter.ToDecimal(TransferOrder.Compute("SUM(PacketQty)", "PacketQty IS NOT NULL"), 0);
                decimal totalTransferredQty = DBValueToCLRConverter.ToDecimal(TransferOrder.Compute("SUM(TransferredQty)", "TransferredQty IS NOT NULL"), 0);
                decimal pendingQty = DBValueToCLRConverter.ToDecimal(TransferOrder.Compute("SUM(OrderPending)", "OrderPending IS NOT NULL"), 0);

                if (totalPacketQty != totalTransferredQty)
                    throw new BLLException("Some of the Item are still pending in this advice." + Environment.NewLine +
                                            "Either create packets/post Goods return documents or cancel the qty. with remarks to proceed.");

                // Any positive total of OrderPending also blocks closing, even when packet and
                // transferred totals match.
                if (pendingQty > 0)
                    throw new BLLException("Some of the Item are still pending in this advice." + Environment.NewLine +
                                            "Either create packets/post Goods return documents or cancel the qty. with remarks to proceed.");

                // Returns one status row per GRT item linked to this advice's items; a single row
                // with status 'O' blocks the close.
                DataSet dsGRT = _DAL.GetAdviceWiseGRT(TransferOrderId);

                DataRow[] rows = dsGRT.Tables[0].Select("Status = 'O'");
                if (rows.Length != 0)
                    throw new BLLException("All associated GRT should be closed");


                foreach (DataRow row in ((DataTable)TransferOrder).Rows)
                {
                    string itemId = DBValueToCLRConverter.ToString(row["GRTAdviceItemId"], "");
                    string remarks = DBValueToCLRConverter.ToString(row["CancellationRemarks"], "");
                    decimal orderQty = DBValueToCLRConverter.ToDecimal(row["OrderQty"], 0);
                    decimal packetQty = DBValueToCLRConverter.ToDecimal(row["PacketQty"], 0);
                    decimal transferredQty = DBValueToCLRConverter.ToDecimal(row["TransferredQty"], 0);
                    decimal cancelledQty = DBValueToCLRConverter.ToDecimal(row["CancelledQty"], 0);

                    // Re-reads the item from the database so that a PacketQty changed by someone
                    // else since loading is caught. Single quotes are doubled to keep the filter
                    // literal intact.
                    DataSet dsItm = _DAL.GetTransferOrderItems(null, new FilterCriteria("GRTAdviceItemId = '" + itemId.Replace("'", "''") + "'"), null);

                    if (dsItm.Tables[0].Rows.Count > 0)
                    {
                        decimal dbpacketQty = DBValueToCLRConverter.ToDecimal(dsItm.Tables[0].Rows[0]["PacketQty"], 0);
                        if (dbpacketQty != packetQty)
                            throw new BLLException("Packet quantity is updated after loading the Transfer Order. Can not save this Transfer Order");

                    }

                    _DAL.Save(itemId, remarks, orderQty, packetQty, transferredQty, cancelledQty);


                }

                // Sets the header status to 'C', which Load later maps to GRTAdviceStatus.Closed.
                _DAL.CloseGRTAdvice(TransferOrderId, _modifierId);

                //event track

                _DAL.TrackEvent("TRANSFERORDERCLOSE", TransferOrderId);

                //Make the advice read only 
                AuthorizationRules.InstanceMarkReadOnly(string.Format(AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted")));

                // Reached only after every check and write above has succeeded.
                txn.Complete();
            }
        }

        public DataSet GetTransferOrderPackets(string GRTAdviceId)
        {
            return _DAL.GetTransferOrderPackets(GRTAdviceId );
        }
        #endregion

        #region Authorization Methods
        /// <summary>
        /// Roles with either create or edit rights on the module may change the four
        /// cancellation-related item columns. A role holding both rights appears twice in the list.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            var rightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> rolesLst = new List<string>();

            // transfer order rights

            rolesLst.AddRange(rightsReader.GetCreateAllowedRoles(ModuleShortCode));
            rolesLst.AddRange(rightsReader.GetEditAllowedRoles(ModuleShortCode));

            AuthorizationRules.AllowEditColumn("TransferOrder", "CancelledQty", rolesLst.ToArray());
            AuthorizationRules.AllowEditColumn("TransferOrder", "OrderPending", rolesLst.ToArray());
            AuthorizationRules.AllowEditColumn("TransferOrder", "PacketPending", rolesLst.ToArray());
            AuthorizationRules.AllowEditColumn("TransferOrder", "CancellationRemarks", rolesLst.ToArray());

            // The "Complete" and "Cancel" names must match the strings checked in CanComplete and
            // CanCancel.
            var rightReaderPos = Unity.Instance.Resolve<INPOSModuleRightsReader>();
            var allowedCloseGrt = rightReaderPos.GetCompleteTransferOrderAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Complete", allowedCloseGrt.ToArray());

            var allowedCancel = rightReaderPos.GetCancelTransferOrderAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Cancel", allowedCancel.ToArray());
        }

        /// <summary>
        /// A closed document becomes read-only with the "already posted" message, the same one
        /// CloseTransferOrder applies right after closing.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            if (Status != GRTAdviceStatus.Open)
                AuthorizationRules.InstanceMarkReadOnly(string.Format(AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted")));
        }

        /// <summary>
        /// Type-level create, get, edit and delete rights, each taken from the module rights for
        /// ModuleShortCode.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            var rightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

            List<string> createAllowedRoles = rightsReader.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(TransferOrderModel), createAllowedRoles.ToArray());

            List<string> getAllowedRoles = rightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(TransferOrderModel), getAllowedRoles.ToArray());

            List<string> editAllowedRoles = rightsReader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(TransferOrderModel), editAllowedRoles.ToArray());

            List<string> deleteAllowedRoles = rightsReader.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowDelete(typeof(TransferOrderModel), deleteAllowedRoles.ToArray());
        }
        #endregion Authorization Rules

        #region Data Access

        /// <summary>
        /// The "1 = 2" filter matches no rows, so Get_Data returns the schema only and adds one
        /// blank header row for the new instance.
        /// </summary>
        protected override void New_Data()
        {
            Get_Data(new FilterCriteria("1 = 2"));
            if (_docgenerator.Count > 0)
            {
                DocNumberGenerator.ResetFlag(_docgenerator);
            }
        }

        /// <summary>
        /// A missing record throws only for an existing instance. For a new one, docId stays empty
        /// and the item filter becomes GRTAdviceDocId = ''.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            string docId = string.Empty;

            DataSet dsTransferOrder = _DAL.GetTransferOrders(null, criteria, null);

            if (!IsNew)
            {
                if (dsTransferOrder.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }

            if (IsNew)
            {
                DataRow row = dsTransferOrder.Tables[0].NewRow();
                dsTransferOrder.Tables[0].Rows.Add(row);
            }
            else
            {
                // Only the first header row is used, both here and in Load.
                docId = DBValueToCLRConverter.ToString(dsTransferOrder.Tables[0].Rows[0]["GRTAdviceDocId"], "");
            }

            DataSet dsTransferOrderItems = _DAL.GetTransferOrderItems(null, new FilterCriteria("GRTAdviceDocId = '" + docId.Replace("'", "''") + "'"), null);
            Load(dsTransferOrder, dsTransferOrderItems);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetTransferOrders(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Every item row is saved, not only changed ones. The loop keeps going after a failure so
        /// that each failing item raises GRTAdviceHalted, then a single exception follows.
        /// </summary>
        protected override void Save_Data()
        {
            DataTable transferOrderChanges = new DataTable();

            transferOrderChanges = ((DataTable)TransferOrder).GetChanges();
            bool halted = false;

            foreach (DataRow row in ((DataTable)TransferOrder).Rows)
            {
                string itemId = DBValueToCLRConverter.ToString(row["GRTAdviceItemId"], "");
                string remarks = DBValueToCLRConverter.ToString(row["CancellationRemarks"], "");
                decimal orderQty = DBValueToCLRConverter.ToDecimal(row["OrderQty"], 0);
                decimal packetQty = DBValueToCLRConverter.ToDecimal(row["PacketQty"], 0);
                decimal transferredQty = DBValueToCLRConverter.ToDecimal(row["TransferredQty"], 0);
                decimal cancelledQty = DBValueToCLRConverter.ToDecimal(row["CancelledQty"], 0);

                string errMsg = _DAL.Save(itemId, remarks, orderQty, packetQty, transferredQty, cancelledQty);

                if (!string.IsNullOrEmpty(errMsg))
                {
                    halted = true;
                    OnGRTAdviceHalted(this, new GlobalEventArgs(itemId));
                }

            }

            if (halted)
                throw new BLLException("Packet quantity for one or more item(s) is updated after loading the GRT advice document. Can not save this GRT advice."
                                     + Environment.NewLine + "You need to close and reopen the window to continue.");

            // Runs only when no item failed, because the exception above skips it.
            DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);

        }


        /// <summary>
        /// Reads the first header row into the fields and rebuilds the typed item table from the
        /// item data set.
        /// </summary>
        private void Load(DataSet dsTransferOrder, DataSet dsTransferOrderItems)
        {

            DataRow row = dsTransferOrder.Tables[0].Rows[0];

            _transferOrderId = DBValueToCLRConverter.ToString(row["GRTAdviceDocId"], "");
            _transferOrderDocNo = DBValueToCLRConverter.ToString(row["DocNo"], "");
            _transferOrderDocDate = DBValueToCLRConverter.ToDateTime(row["DocDate"], DateTime.Now);
            _transferOrderDueDate = DBValueToCLRConverter.ToDateTime(row["DueDate"], DateTime.Now);
            _storeReplnSourceId = DBValueToCLRConverter.ToString(row["StoreReplnSourceId"], "");
            _storeReplnSource = DBValueToCLRConverter.ToString(row["StoreReplnSourceName"], "");
            _remarks = DBValueToCLRConverter.ToString(row["Remarks"], "");

            // A new document is always Open. An existing one is Open only when Status is exactly
            // "O", and any other value, including null, maps to Closed.
            if (IsNew)
            {
                _status = GRTAdviceStatus.Open;
            }
            else
            {
                if (DBValueToCLRConverter.ToString(row["Status"], "") == "O")
                    _status = GRTAdviceStatus.Open;
                else _status = GRTAdviceStatus.Closed;
            }

            _statusDisplay = DBValueToCLRConverter.ToString(row["StatusDisplay"], "");

            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(row["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(row["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(row["LastModifiedOn"], DateTime.Now);
            }

            _timestamp = DBValueToCLRConverter.ToInt64(row["DataVersion"], 0);

            Utilities.BuildTypedDataTable((DataTable)_transferOrder, dsTransferOrderItems.Tables[0], true);

        }

        /// <summary>
        /// Supplies the lock identity for this document. lockSignature must stay in step with the
        /// one built in CanComplete.
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            documentType = LockedDocumentTypes.GRTAdvice;
            documentNo = TransferOrderDocNo;
            lockSignature = LockedDocumentTypes.GRTAdvice + "_" + TransferOrderId;
            lockReason = LockReason.IsInUse;
            lockMessage = "";
        }
        #endregion Data Access
    }
}
