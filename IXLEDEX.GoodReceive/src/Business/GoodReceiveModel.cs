/*
 * Builds and edits a goods-receive document that reconciles packets shipped on a receive advice
 * against what the store actually counted. The model loads its header, packets, items and charge
 * rows into typed tables through the data-access layers. Callers assign an advice and stock
 * points, add packets either wholesale (AddPacket) or with entered quantities (AddItems), and then
 * save and post. The model keeps a cached copy of the advice's packets whose "R"/"U" status tracks
 * what is on the document, and sets and clears packet and document locks as packets come and go.
 * Totals, tolerance checks and charge summaries are all computed from the item rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

using VeldeBex;
using VeldeBex.Core;


using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Types.Security;


using NPOS.Types.GoodReceive;
using NPOS.Types.GoodReceiveAdvice;
using NPOS.Types.StockPoint;

using IXLEDEX.GoodReceive.Business.Validators;
using NPOS.Types.DocNumbering;
using IXLEDEX.DocNumbering.Business;
using static NPOS.Types.GoodReceive.GRCDocumentCollection;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using Microsoft.Practices.Unity;
using NPOS.Types.StockAudit;
using NPOS.Types.Security;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.GoodReceive.Business
{

    [GoodReceiveValidatorAttribute]
    [PessimisticEdit]
    public partial class GoodReceiveModel : RootBusinessObjectBase, IGoodReceive
    {
        #region Attributes

        /// <summary>
        /// Backing fields for the header properties. Load fills them straight from the header row
        /// and skips the property setters, while business methods go through the private setters.
        /// </summary>
        private int _id;
        private string _docNo;
        private DateTime _docDate;
        private string _currentDocNumberingScheme;
        private GRCAdviceInfo _goodReceiveAdvice;
        private string _replnSourceModeOfOperation;
        private GRCStatus _status;
        private DateTime? _closedOn;
        private AppUserInfo _closedBy;
        private StockPointInfo _receiveStockPoint;
        private StockPointInfo _damageStockPoint;
        private MyStoreInfo _myStore;
        private decimal _receiveAmount;
        private decimal _damageAmount;
        private decimal _shortExcessAmount;
        private decimal _receiveQty;
        private decimal _damageQty;
        private decimal _shortExcessQty;
        private string _remarks;
        /// <summary>
        /// Row version read from the header's DataVersion column. Save_Data passes it to the data
        /// layer and then refreshes it from the saved row, so the next save carries the current
        /// version.
        /// </summary>
        private long _timestamp;

        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        private bool _canReadPrice;

        /// <summary>
        /// In-memory child tables: the document's packets and items, the advice packets cached for
        /// the current advice, and the per-item and summarised charges.
        /// </summary>
        private GRCPacketsDataTable _grcPackets;
        private GRCItemsDataTable _grcItems;
        private GRCAdvicePacketsDataTable _refAdvicePackets;
        private GRCChargeItemDataTable _GRCChargeItem;
        private GRCChargeDataTable _GRCCharge;

        /// <summary>
        /// Highest GRCItemId in _grcItems. Load seeds it from MAX(GRCItemId), or 0 when there are
        /// no items. AddPacket and AddItems pre-increment it, so new items continue the sequence:
        /// with loaded ids 1 to 4, the next item gets 5.
        /// </summary>
        private int _maxGRCItemId;
        private IGoodReceiveAdviceDataAccess _adviceDAL;
        private IGoodReceiveDataAccess _DAL;
        private IDocNumberGenerator _docNumberGenerator;
        /// <summary>
        /// Short and excess tolerances are percentages read from policy in Initialize. CanPost uses
        /// them to limit each packet's short/excess amount.
        /// </summary>
        private decimal _shortGoodsReceiveTolerance;
        private decimal _excessGoodsReceiveTolerance;

        /// <summary>
        /// These static fields are shared by every instance in the process. The three "last
        /// selected" values are reapplied to each new document in Load, and the packet edit flag
        /// changes how AddItems, CanAddPacket, GetPacketItemsFromAdvice and LockPacket behave for
        /// all instances at once.
        /// </summary>
        private static string _lastSelectedDocumentScheme;
        private static int _lastSelectedReceiveStockPointId;
        private static int _lastSelectedDamagedStockPointId;
        private static bool _isPacketInEditMode;
        private IOpenJournalAssortments _openJournalAssortments;

        /// <summary>
        /// Filled by IsStockCountingInProgress and keyed by advice packet id. AddPacket reads the
        /// packet row and its item table from these two maps, so a packet must pass through that
        /// method before it can be added.
        /// </summary>
        Dictionary<string, System.Data.DataTable> _packetItemsToReconcile;
        Dictionary<string, GRCDocumentCollection.GRCAdvicePacketsRow> _packetsToReconcile;
        const string ModuleShortCode = "GRC";
        /// <summary>
        /// Advice item charges loaded by LoadGRCChargeItem when the store runs in mode "C".
        /// AddPacket and AddItems read Tables[0] of this set to copy charges onto new items.
        /// </summary>
        private DataSet _dstAdviceItemcharges;
        /// <summary>
        /// One-element list that wraps _docNumberGenerator, in the shape
        /// DocNumberGenerator.ResetFlag and ClearAllDocNumberCache expect.
        /// </summary>
        private List<IDocNumberGenerator> _docgenerator; 

        /// <summary>
        /// Resolves the data-access and numbering services, creates the empty typed tables, and
        /// reads the store and its policy settings. The receive, damage and short/excess amount
        /// columns are set to round to 2 decimals as they are assigned.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IGoodReceiveDataAccess>();
            _adviceDAL = VeldeBex.Unity.Instance.Resolve<IGoodReceiveAdviceDataAccess>();
           _grcPackets = new GRCDocumentCollection.GRCPacketsDataTable();
            _grcItems = new GRCDocumentCollection.GRCItemsDataTable();
            _refAdvicePackets = new GRCDocumentCollection.GRCAdvicePacketsDataTable();
            _GRCCharge = new GRCDocumentCollection.GRCChargeDataTable();
            _GRCChargeItem = new GRCDocumentCollection.GRCChargeItemDataTable();
            _dstAdviceItemcharges = new DataSet();
            _docNumberGenerator = VeldeBex.Unity.Instance.Resolve<IDocNumberGenerator>();
            _docgenerator = new List<IDocNumberGenerator>();
            _docgenerator.Add(_docNumberGenerator);
            // The store info is read once per instance. Its HasValue and ModeOfOperation decide
            // whether advice charges are loaded and copied to items.
            _myStore = MyStoreInfo.Get();

            _packetItemsToReconcile = new Dictionary<string, DataTable>();
            _packetsToReconcile = new Dictionary<string, GRCDocumentCollection.GRCAdvicePacketsRow>();

            AddAutoRoundOffToColumn(_grcItems.ReceiveAmtColumn, 2);
            AddAutoRoundOffToColumn(_grcItems.DamageAmtColumn, 2);
            AddAutoRoundOffToColumn(_grcItems.ShortExcessAmtColumn, 2);

            // Both tolerance settings are converted with ToDecimal. For example, a setting of 2
            // means 2 percent of a packet's total value.
            _shortGoodsReceiveTolerance = ((object)PolicySettingReader.Read("ShortGoodsReceiveTolerance")).ToDecimal();
            _excessGoodsReceiveTolerance = ((object)PolicySettingReader.Read("ExcessGoodsReceiveTolerance")).ToDecimal();

            _openJournalAssortments = VeldeBex.Unity.Instance.Resolve<IOpenJournalAssortments>();

            // The "DisplayTransactionRate" policy is exposed as CanReadPrice.
            _canReadPrice = ( (object)PolicySettingReader.Read("DisplayTransactionRate") ).ToBoolean();
        }
        #endregion

        #region Properties


        /// <summary>
        /// Document id. It stays 0 until the first save, when Save_Data stores the id the data
        /// layer returns. Lock signatures for the document are built from it, so an unsaved
        /// document uses "_0".
        /// </summary>
        public int GRCId
        {
            get
            {
                return GetProperty<int>("Id", _id, 0);
            }
            private set
            {
                SetProperty("Id", ref _id, value);
            }
        }

        /// <summary>
        /// Set to a pseudo number before the first save and replaced by the generated number
        /// afterwards (see Save_Data).
        /// </summary>
        public string DocNo
        {
              get
            {
                return GetProperty<string>("DocNo", _docNo, "");
            }
            private set
            {
                SetProperty("DocNo", ref _docNo, value);
            }
        }
        [IXLEDEX.GoodReceive.Business.Validators.DocumentDateValidatorAttribute]
        public DateTime DocDate
        {
            get
            {
                return GetProperty("DocDate", _docDate, DateTime.Now);
            }
            set
            {
                SetProperty("DocDate", ref _docDate, value);
            }
        }

        /// <summary>
        /// Name of the numbering scheme loaded into the generator. It can be changed only through
        /// AssignDocNumberingScheme.
        /// </summary>
        public string CurrentDocNumberingScheme
        {
            get
            {
                return GetProperty<string>("CurrentDocNumberingScheme", _currentDocNumberingScheme, "");
            }
            private set
            {
                SetProperty("CurrentDocNumberingScheme", ref _currentDocNumberingScheme, value);
            }
        }

        /// <summary>
        /// Advice this document reconciles. It is set by AssignAdvice for a new document, or read
        /// from the header in Load. Most packet methods check HasValue before doing anything.
        /// </summary>
        public GRCAdviceInfo RefAdvice
        {
            get
            {
                return GetProperty<GRCAdviceInfo>("RefAdvice", _goodReceiveAdvice);
            }
            private set
            {
                SetProperty("RefAdvice", ref _goodReceiveAdvice, value);
            }
        }

        /// <summary>
        /// Load maps header codes "O", "C" and "S" to Open, Closed and Settled. A new document
        /// always starts Open. Anything other than Open makes the instance read-only and blocks
        /// posting and deleting.
        /// </summary>
        public GRCStatus Status
        {
            get
            {
                return GetProperty("Status", _status);
            }
            private set
            {
                SetProperty("Status", ref _status, value);
            }
        }

        public DateTime? ClosedOn
        {
            get
            {
                return GetProperty<DateTime?>("ClosedOn", _closedOn, DateTime.Now);
            }
            private set
            {
                SetProperty<DateTime?>("ClosedOn", ref _closedOn, value);
            }
        }

        public AppUserInfo ClosedBy
        {
            get
            {
                return GetProperty<AppUserInfo>("ClosedBy", _closedBy);
            }
            private set
            {
                SetProperty("ClosedBy", ref _closedBy, value);
            }
        }

        /// <summary>
        /// Both stock points are read in Load from the header. When the header holds no id, the
        /// "StockInLocation" and "DamagedStockInLocation" app settings supply it. Save_Data passes
        /// their StockPointIds.
        /// </summary>
        public StockPointInfo ReceiveStockPoint
        {
            get
            {
                return GetProperty<StockPointInfo>("ReceiveStockPoint", _receiveStockPoint);
            }
            private set
            {
                SetProperty("ReceiveStockPoint", ref _receiveStockPoint, value);
            }
        }

        public StockPointInfo DamageStockPoint
        {
            get
            {
                return GetProperty<StockPointInfo>("DamageStockPoint", _damageStockPoint);
            }
            private set
            {
                SetProperty("DamageStockPoint", ref _damageStockPoint, value);
            }
        }

        [StringLengthValidator(0, 500, MessageTemplateResourceType = typeof(IXLEDEX.Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Remarks
        {
            get
            {
                return GetProperty<string>("StatusDisplay", _remarks, "");
            }
            set
            {
                SetProperty("Remarks", ref _remarks, value);
            }
        }

        /// <summary>
        /// The six totals below are recomputed by UpdateTotals from the item rows after every
        /// packet change. They are not edited directly.
        /// </summary>
        public decimal ReceiveAmount
        {
            get
            {
                return GetProperty("ReceiveAmount", _receiveAmount, 0.00M);
            }
            private set
            {
                SetProperty("ReceiveAmount", ref _receiveAmount, value);
            }
        }

        public decimal DamageAmount
        {
            get
            {
                return GetProperty("DamageAmount", _damageAmount, 0.00M);
            }
            private set
            {
                SetProperty("DamageAmount", ref _damageAmount, value);
            }
        }

        public decimal ShortExcessAmount
        {
            get
            {
                return GetProperty("ShortExcessAmount", _shortExcessAmount, 0.00M);
            }
            private set
            {
                SetProperty("ShortExcessAmount", ref _shortExcessAmount, value);
            }
        }

        public decimal ReceiveQty
        {
            get
            {
                return GetProperty("ReceiveQty", _receiveQty, 0.00M);
            }
            private set
            {
                SetProperty("ReceiveQty", ref _receiveQty, value);
            }
        }
        public decimal DamageQty
        {
            get
            {
                return GetProperty("DamageQty", _damageQty, 0.00M);
            }
            private set
            {
                SetProperty("DamageQty", ref _damageQty, value);
            }
        }
        public decimal ShortExcessQty
        {
            get
            {
                return GetProperty("ShortExcessQty", _shortExcessQty, 0.00M);
            }
            private set
            {
                SetProperty("ShortExcessQty", ref _shortExcessQty, value);
            }
        }

        
        /// <summary>
        /// Packet rows shown on the document. Changes are tracked, so Save_Data can send the
        /// deleted rows to the data layer. Each row is checked through PacketRowValidator.
        /// </summary>
        [AutoCommitAttribute, TrackCollectionChangesAttribute, RowValidator("PacketRowValidator")]
        public GRCPacketsDataTable GRCPackets
        {
            get
            {
                return GetProperty<GRCPacketsDataTable>("GRCPackets", _grcPackets);
            }
        }

        /// <summary>
        /// Item rows, validated one at a time through ItemRowValidator.
        /// </summary>
        [AutoCommitAttribute, RowValidator("ItemRowValidator")]
        public GRCItemsDataTable GRCItems
        {
            get
            {
                return GetProperty<GRCItemsDataTable>("GRCItems", _grcItems);
            }
        }

        
        /// <summary>
        /// Summarised charges. Save_Data rebuilds this table from GRCChargeItem on each save,
        /// grouped by charge and factor.
        /// </summary>
        public GRCDocumentCollection.GRCChargeDataTable GRCCharge
        {
            get
            {
                return GetProperty<GRCChargeDataTable>("GRCCharge", _GRCCharge);
            }
        }
        
        public GRCDocumentCollection.GRCChargeItemDataTable GRCChargeItem
        {
            get
            {
                return GetProperty<GRCChargeItemDataTable>("GRCChargeItem", _GRCChargeItem);
            }
        }

        
        public bool CanReadPrice
        {
            get
            {
                return GetProperty<bool>("CanReadPrice", _canReadPrice, true);
            }
        }

        #endregion

        #region Business methods


        /// <summary>
        /// Points a new document at an advice. When an advice is already assigned, clearExisting
        /// must be true; every current packet is then removed, which also releases its packet lock.
        /// Advices with status "F" are refused. On success, the cached advice packets and the
        /// advice charge set are reloaded.
        /// </summary>
        public void AssignAdvice(string adviceId, bool clearExisting)
        {
            Guard.ArgumentNotNullOrEmptyString(adviceId, "adviceId");

            if (IsNew == false)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_AddNotPossibleInEditMode")));

            if (RefAdvice.HasValue)
            {
                if (clearExisting == false)
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_AddNotPossibleInEditMode")));

                // The loop runs over a copy because RemovePacket deletes rows from _grcPackets.
                // Enumerating the live table while deleting from it would change the collection
                // mid-loop.
                GRCDocumentCollection.GRCPacketsDataTable copyPacktes = (GRCDocumentCollection.GRCPacketsDataTable)_grcPackets.Copy();
                foreach (GRCDocumentCollection.GRCPacket drPkt in copyPacktes)
                {
                    RemovePacket(drPkt.GRCAdvicePacketId);
                }
            }
            var grcAdvData = GRCAdviceInfo.Get(adviceId);
            if (!grcAdvData.HasValue)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_InvalidAdvice"), adviceId));
            if (grcAdvData.Status == "F")
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_AdviceReconciled"), adviceId));

            RefAdvice = grcAdvData;

            // Refills _refAdvicePackets with the new advice's "U" packets, plus any packets still
            // on the document (none at this point).
            LoadUnreconciledPackets();

            using (BusinessCodeContext)
            {
                // Clears the old advice's charge rows, so that a store outside mode "C" does not
                // keep them. LoadGRCChargeItem then reloads them only in mode "C".
                _dstAdviceItemcharges.Clear();
            }

            LoadGRCChargeItem(adviceId);
        }
        /// <summary>
        /// Assigns the supplied Stock Point to be shown by default, every time a new instance is created
        /// </summary>
        /// <param name="stockPointId">Stock Point Id to be set initially as default</param>
        public void AssignReceiveStockPoint(int stockPointId)
        {
            Guard.ArgumentMustBePositiveInteger(stockPointId, "stockPointId");

            StockPointInfo receiveStockPoint = null;

            receiveStockPoint = StockPointInfo.Get(stockPointId);

            if (!receiveStockPoint.HasValue)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_StockPoint_InvalidId"), stockPointId));

            ReceiveStockPoint = receiveStockPoint;

            // Remembered in a static field, so Load preselects this stock point for the next new
            // document in the process.
            _lastSelectedReceiveStockPointId = stockPointId;
        }

        /// <summary>
        /// Same flow as AssignReceiveStockPoint for the damage stock point: the id must be positive
        /// and must resolve, and it is remembered for later new documents.
        /// </summary>
        public void AssignDamagedStockPoint(int stockPointId)
        {
            Guard.ArgumentMustBePositiveInteger(stockPointId, "stockPointId");

            StockPointInfo damageStockPoint = null;

            damageStockPoint = StockPointInfo.Get(stockPointId);

            if (!damageStockPoint.HasValue)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_StockPoint_InvalidId"), stockPointId));

            DamageStockPoint = damageStockPoint;

            _lastSelectedDamagedStockPointId = stockPointId;
        }


        #region Child Methods

        /// <summary>
        /// Adds a whole advice packet as received in full. Each item's receive quantity and amount
        /// are copied from the sent quantity and the effective advice amount, and damage and
        /// short/excess start at 0. The packet must already be in the maps filled by
        /// IsStockCountingInProgress, otherwise the dictionary lookup throws. The packet is locked
        /// for reconciliation before any rows are added.
        /// </summary>
        public void AddPacket(string advicePacketId)
        {
            Guard.ArgumentNotNullOrEmptyString(advicePacketId, "packetId");

            GRCDocumentCollection.GRCAdvicePacketsRow dr;
            DataTable packetItems;

            string failureReason = string.Empty;

            // CanAddPacket runs first, so a packet that is missing, belongs to another advice, is
            // on another GRC, is already on this one, or is locked by another terminal is rejected
            // before anything is locked or added.
            if (CanAddPacket(advicePacketId, out failureReason) == false)
                throw new BLLException(failureReason);

            dr = _packetsToReconcile[advicePacketId];
            packetItems = _packetItemsToReconcile[advicePacketId];

            string lockSignature = LockedDocumentTypes.PKT + "_" + advicePacketId;
            // Locks the packet under the signature "PKT_" plus its advice packet id. RemovePacket
            // and UnlockPacket release the lock with the same signature.
            Lock(LockedDocumentTypes.PKT, dr.PacketNo, lockSignature, LockReason.Reconciliation, "");

            using (BusinessCodeContext)
            {
                GRCDocumentCollection.GRCPacket newGRCPacket = GRCPackets.NewGRCPacket();
                newGRCPacket.GRCAdviceDocId = dr.GRCAdviceDocId;
                newGRCPacket.GRCAdviceDocNo = dr.GRCAdviceDocNo;
                newGRCPacket.GRCAdvicePacketId = advicePacketId;
                newGRCPacket.PacketNo = ((object)dr.PacketNo).ToString("");
                newGRCPacket.PacketDocNo = ((object)dr.PacketDocNo).ToString("");
                newGRCPacket.Status = ((object)dr.Status).ToString("");
                newGRCPacket.StatusDisplay = ((object)dr.StatusDisplay).ToString("");

                GRCPackets.AddGRCPacket(newGRCPacket);

                // Reads the document lock only to put its terminal into the log line. The document
                // signature uses GRCId, so for an unsaved document it ends in "_0".
                string signature = LockedDocumentTypes.GRC + "_" + GRCId;
                LockInfo lockInfo = GetLockState(signature);
                string terminal = lockInfo.Terminal;
                Logger.LogToFile("Starting add items in packet for Advice Packet Id: " + advicePacketId + ", Terminal: " + terminal);
                foreach (System.Data.DataRow dataRow in packetItems.Rows)
                {
                    GRCDocumentCollection.GRCItem newGRCItem = GRCItems.NewGRCItem();
                    newGRCItem.BarCode = ((object)dataRow["BarCode"]).ToString("");
                    newGRCItem.DamageAmt = 0.00M;
                    newGRCItem.DamageQty = 0.00M;
                    newGRCItem.GRCAdvicePacketId = ((object)dataRow["GRCAdvicePacketId"]).ToString("");
                    newGRCItem.GRCAdviceItemId = ((object)dataRow["GRCAdviceItemId"]).ToString("");
                    newGRCItem.ItemId = ((object)dataRow["ItemId"]).ToString("");
                    newGRCItem.ItemName = ((object)dataRow["ItemName"]).ToString("");
                    newGRCItem.LRemarks = ((object)dataRow["LRemarks"]).ToString("");
                    newGRCItem.PacketNo = ((object)dataRow["PacketNo"]).ToString("");
                    newGRCItem.Rate = ((object)dataRow["AdviceEffRate"]).ToDecimal();
                    newGRCItem.ReceiveAmt = ((object)dataRow["AdviceEffAmt"]).ToDecimal();
                    // ReceiveQty is set to SendQty, so a packet added this way starts with no
                    // shortage or excess.
                    newGRCItem.ReceiveQty = ((object)dataRow["SendQty"]).ToDecimal();
                    newGRCItem.SendQty = ((object)dataRow["SendQty"]).ToDecimal();
                    newGRCItem.ShortExcessAmt = 0.00M;
                    newGRCItem.ShortExcessQty = 0.00M;
                    newGRCItem.Division = ((object)dataRow["Division"]).ToString("");
                    newGRCItem.Section = ((object)dataRow["Section"]).ToString("");
                    newGRCItem.Department = ((object)dataRow["Department"]).ToString("");
                    newGRCItem.Article = ((object)dataRow["Article"]).ToString("");
                    newGRCItem.Cat1 = ((object)dataRow["Cat1"]).ToString("");
                    newGRCItem.Cat2 = ((object)dataRow["Cat2"]).ToString("");
                    newGRCItem.Cat3 = ((object)dataRow["Cat3"]).ToString("");
                    newGRCItem.Cat4 = ((object)dataRow["Cat4"]).ToString("");
                    newGRCItem.Cat5 = ((object)dataRow["Cat5"]).ToString("");
                    newGRCItem.Cat6 = ((object)dataRow["Cat6"]).ToString("");
                    newGRCItem.IsInventoryItem = ((object)dataRow["IsInventoryItem"]).ToInt(0);
                    newGRCItem.SaleFactor = ((object)dataRow["SaleFactor"]).ToDecimal();

                    Logger.LogToFile("newItem for GRC: ItemId: " + newGRCItem.ItemId + ", Damage Qty: " + newGRCItem.DamageQty + ", Short Excess Qty: " + newGRCItem.ShortExcessQty);

                    newGRCItem.GRCDocId = GRCId;
                    // Each new item takes the next id after the current highest, so ids stay
                    // unique among the items in memory. Charge rows link to the item through this
                    // id.
                    newGRCItem.GRCItemId = ++_maxGRCItemId;

                    if (_myStore.HasValue)
                    {
                        // In mode "C", every advice charge whose GRCAdviceItemId matches this item
                        // is copied to GRCChargeItem under the new GRCItemId. In other modes no
                        // item charges are created.
                        if (_myStore.ModeOfOperation == "C")
                        {
                            string adviceItemId = ((object)dataRow["GRCAdviceItemId"]).ToString("");
                            DataRow[] childItemCharges = _dstAdviceItemcharges.Tables[0].Select("GRCAdviceItemId = '" + adviceItemId + "'");
                            if (childItemCharges.Length > 0)
                            {
                                foreach (DataRow row in childItemCharges)
                                {
                                    GRCDocumentCollection.GRCChargeItemRow _GRCChargeItemRow;
                                    _GRCChargeItemRow = GRCChargeItem.NewGRCChargeItemRow();
                                    _GRCChargeItemRow.GRCDocId = GRCId;
                                    _GRCChargeItemRow.GRCItemId = newGRCItem.GRCItemId;

                                _GRCChargeItemRow.ChargeId = DBValueToCLRConverter.ToString(row["ChargeId"], "");
                                _GRCChargeItemRow.ChargeName = DBValueToCLRConverter.ToString(row["ChargeName"], "");
                                _GRCChargeItemRow.Factor = DBValueToCLRConverter.ToDecimal(row["Factor"], 00.00M);
                                _GRCChargeItemRow.Basis = DBValueToCLRConverter.ToString(row["Basis"], "");
                                _GRCChargeItemRow.BasisDisplay = DBValueToCLRConverter.ToString(row["BasisDisplay"], "");
                                _GRCChargeItemRow.Sign = DBValueToCLRConverter.ToString(row["Sign"], "");
                                _GRCChargeItemRow.Formula = DBValueToCLRConverter.ToString(row["Formula"], "");
                                _GRCChargeItemRow.IsTax = DBValueToCLRConverter.ToInt(row["IsTax"], 0);
                                _GRCChargeItemRow.Source = DBValueToCLRConverter.ToString(row["Source"], "");
                                _GRCChargeItemRow.SourceDisplay = DBValueToCLRConverter.ToString(row["SourceDisplay"], "");
                                _GRCChargeItemRow.ChargeAmt = DBValueToCLRConverter.ToDecimal(row["ChargeAmt"], 00.00M);
                                _GRCChargeItemRow.ChargeAppAmt = DBValueToCLRConverter.ToDecimal(row["ChargeAppAmt"], 00.00M);
                                    _GRCChargeItemRow.GSTComponent = DBValueToCLRConverter.ToString(row["GSTComponent"], "");

                                    GRCChargeItem.AddGRCChargeItemRow(_GRCChargeItemRow);
                                }
                            }
                        }
                    }
                    // The item is added after its charge rows are created. Charge rows therefore
                    // already exist when the item row appears in GRCItems.
                    GRCItems.AddGRCItem(newGRCItem);
                }
            }

            // Marks the cached advice packet "R" and selected, then recomputes the header totals
            // from all items.
            UpdateCachedAdvicePacketStatus("R", advicePacketId);
            UpdateTotals();
        }

        /// <summary>
        /// Looks up the advice items of every given packet and reports whether any of those items
        /// is under an open stock count. As a side effect it rebuilds the two reconcile maps that
        /// AddPacket reads, so the maps hold exactly the packets passed in the latest call. A
        /// packet whose lookup returns no tables is skipped and is left out of the maps.
        /// </summary>
        public bool IsStockCountingInProgress(GRCAdvicePacketsRow[] advicePacketRows, out string message)
        {
            bool stockCountingInProgress = false;
            message = "Stock counting of some of items in one or more packets is in progress. Can not reconcile the following packets." + Environment.NewLine + Environment.NewLine;
            string packetsInProgress = string.Empty;
            // Clearing both maps here means a packet from an earlier call cannot be added unless
            // it is passed again.
            _packetsToReconcile.Clear();
            _packetItemsToReconcile.Clear();
            foreach (var row in advicePacketRows)
            {
                DataSet ds = _adviceDAL.GetAdviceItems(null, new FilterCriteria("GRCAdviceDocId = '" + row.GRCAdviceDocId + "' AND GRCAdvicePacketId = '" + row.GRCAdvicePacketId + "'"), new SortOrder("ItemName"));
                if (ds.Tables.Count == 0)
                {
                    continue;
                }
                _packetsToReconcile.Add(row.GRCAdvicePacketId, row);
                _packetItemsToReconcile.Add(row.GRCAdvicePacketId, ds.Tables[0]);
                // Reset for each packet, so only packets with at least one counted item are named.
                // Every item is still checked once the flag is set.
                stockCountingInProgress = false;
                foreach (DataRow adviceItemRow in ds.Tables[0].Rows)
                {
                    if (_openJournalAssortments.IsStockCountingInProgress(adviceItemRow["ItemId"].ToString()))
                    {
                        stockCountingInProgress = true;
                    }
                }
                if (stockCountingInProgress)
                    packetsInProgress += row.PacketNo + ", ";
            }
            if (!string.IsNullOrEmpty(packetsInProgress))
            {
                // Drops the trailing ", ". For example, "P1, P2, " becomes "P1, P2" after the
                // fixed header text.
                message += packetsInProgress.Substring(0, packetsInProgress.Length - 2);
                return true;
            }
            // On success the message is emptied, so callers can rely on an empty message when
            // false is returned.
            message = "";
            return false;
        }

        /// <summary>
        /// Takes a packet off the document: deletes its item charge rows, its items and the packet
        /// row, marks the cached advice packet "U" again, recomputes totals and releases the packet
        /// lock. It throws when the packet is not on the document.
        /// </summary>
        public void RemovePacket(string advicePacketId)
        {
            Guard.ArgumentNotNullOrEmptyString(advicePacketId, "AdvicePacketId");

            var row = _grcPackets.FindByGRCAdvicePacketId(advicePacketId);

            if (row == null)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_PacketNotLoaded"), advicePacketId));

            GRCItem[] rowItems = (GRCDocumentCollection.GRCItem[])_grcItems.Select("GRCAdvicePacketId = '" + advicePacketId + "'");

            using (BusinessCodeContext)
            {
                foreach (GRCItem rowItem in rowItems)
                {
                    // Charges are matched through GRCItemId. They must be deleted before the item
                    // rows, while those rows can still be read.
                    GRCChargeItemRow[] itemCharges = (GRCDocumentCollection.GRCChargeItemRow[])_GRCChargeItem.Select("GRCItemId = '" + rowItem.GRCItemId + "'");
                    foreach (GRCChargeItemRow itemCharge in itemCharges)
                        itemCharge.Delete();
                    rowItem.Delete();
                }
                row.Delete();
            }
            UpdateCachedAdvicePacketStatus("U", advicePacketId);
            UpdateTotals();

            string signature = LockedDocumentTypes.PKT + "_" + advicePacketId;
            Unlock(signature);
        }

        /// <summary>
        /// Takes the items entered for one packet on the reconciliation form; the packet id is read
        /// from the first row. In packet edit mode the quantities are copied onto the existing
        /// rows. Otherwise a new packet row is built from the advice data, each entered row is
        /// copied as a new item, and item charges are copied as in AddPacket. An empty table is
        /// rejected.
        /// </summary>
        public void AddItems(GRCDocumentCollection.GRCItemsDataTable items)
        {
            if (items.Count == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_ItemsNotInCollection")));

            string advicePacketId = items[0].GRCAdvicePacketId;
            string adviceItemId = items[0].GRCAdviceItemId;

            if (_isPacketInEditMode)
            {
                EditPacket(advicePacketId, items);
            }
            else
            {
                // This advice lookup supplies the packet number, document number and status for
                // the new packet row. CanAddPacket checks that the packet exists before Rows[0] is
                // read.
                DataSet ds = _adviceDAL.GetAdvicePackets(null, new FilterCriteria("GRCAdvicePacketId = '" + EscapeSqlLiteral(advicePacketId) + "'"), null);

                string failureReason = string.Empty;
                if (CanAddPacket(advicePacketId, out failureReason) == false)
                    throw new BLLException(failureReason);

                //No need to lock the packet as it is already locked when selected in Reconciliation Form

                GRCDocumentCollection.GRCAdvicePacketsRow[] drs;
                drs = (GRCDocumentCollection.GRCAdvicePacketsRow[])_refAdvicePackets.Select("GRCAdvicePacketId = '" + advicePacketId + "'");

                using (BusinessCodeContext)
                {
                    GRCDocumentCollection.GRCPacket newGRCPacket = GRCPackets.NewGRCPacket();
                    newGRCPacket.GRCAdviceDocId = RefAdvice.GRCAdviceDocId;
                    newGRCPacket.GRCAdviceDocNo = RefAdvice.DocNo;
                    newGRCPacket.GRCAdvicePacketId = advicePacketId;
                    newGRCPacket.PacketNo = ds.Tables[0].Rows[0]["PacketNo"].ToString();
                    newGRCPacket.PacketDocNo = ((object)ds.Tables[0].Rows[0]["PacketDocNo"]).ToString("");
                    newGRCPacket.Status = ((object)ds.Tables[0].Rows[0]["Status"]).ToString("");
                    newGRCPacket.StatusDisplay = ((object)ds.Tables[0].Rows[0]["StatusDisplay"]).ToString("");

                    GRCPackets.AddGRCPacket(newGRCPacket);

                    foreach (GRCDocumentCollection.GRCItem item in items.Rows)
                    {
                        GRCDocumentCollection.GRCItem newGRCItem = GRCItems.NewGRCItem();
                        newGRCItem.BarCode = item.BarCode;
                        newGRCItem.GRCAdvicePacketId = item.GRCAdvicePacketId;
                        newGRCItem.GRCAdviceItemId = item.GRCAdviceItemId;
                        newGRCItem.ItemId = item.ItemId;
                        newGRCItem.ItemName = item.ItemName;
                        newGRCItem.LRemarks = item.LRemarks;
                        newGRCItem.Division = item.Division;
                        newGRCItem.Section = item.Section;
                        newGRCItem.Department = item.Department;
                        newGRCItem.Article = item.Article;
                        newGRCItem.Cat1 = item.Cat1;
                        newGRCItem.Cat2 = item.Cat2;
                        newGRCItem.Cat3 = item.Cat3;
                        newGRCItem.Cat4 = item.Cat4;
                        newGRCItem.Cat5 = item.Cat5;
                        newGRCItem.Cat6 = item.Cat6;
                        newGRCItem.PacketNo = item.PacketNo;
                        newGRCItem.Rate = item.Rate;
                        decimal hasRcvQty = 0.00M;
                        decimal hasDmgQty = 0.00M;
                        // A null receive or damage quantity is stored as 0, with amount 0, and
                        // adds nothing to the short/excess calculation.
                        if (item.IsReceiveQtyNull())
                        {
                            newGRCItem.ReceiveAmt = 0.00M;
                            newGRCItem.ReceiveQty = 0.00M;
                        }
                        else
                        {
                            newGRCItem.ReceiveAmt = item.ReceiveAmt;
                            newGRCItem.ReceiveQty = item.ReceiveQty;
                            hasRcvQty = item.ReceiveQty;
                        }
                        if (item.IsDamageQtyNull())
                        {
                            newGRCItem.DamageQty = 0.00M;
                            newGRCItem.DamageAmt = 0.00M;
                        }
                        else
                        {
                            newGRCItem.DamageQty = item.DamageQty;
                            newGRCItem.DamageAmt = item.DamageAmt;
                            hasDmgQty = item.DamageQty;
                        }

                        newGRCItem.SendQty = item.SendQty;
                        // Short/excess is what was sent minus what arrived in either condition.
                        // For example, sent 10, received 7 and damaged 2 gives 1 at a rate of 50,
                        // so 50 short. A negative result is an excess.
                        newGRCItem.ShortExcessQty = newGRCItem.SendQty - (hasRcvQty + hasDmgQty);
                        newGRCItem.ShortExcessAmt = newGRCItem.ShortExcessQty * newGRCItem.Rate;
                        newGRCItem.IsInventoryItem = item.IsInventoryItem;
                        newGRCItem.SaleFactor = item.SaleFactor;
                        newGRCItem.GRCDocId = GRCId;
                        newGRCItem.GRCItemId = ++_maxGRCItemId;

                        if (_myStore.HasValue)
                        {
                            if (_myStore.ModeOfOperation == "C")
                            {
                                string adviceItmId = item.GRCAdviceItemId;
                                // Same charge copy as in AddPacket, keyed by the advice item id
                                // that the entered row carries.
                                DataRow[] childItemCharges = _dstAdviceItemcharges.Tables[0].Select("GRCAdviceItemId = '" + adviceItmId + "'");
                                if (childItemCharges.Length > 0)
                                {
                                    foreach (DataRow row in childItemCharges)
                                    {
                                        GRCDocumentCollection.GRCChargeItemRow _GRCChargeItemRow;
                                        _GRCChargeItemRow = GRCChargeItem.NewGRCChargeItemRow();
                                        _GRCChargeItemRow.GRCDocId = GRCId;
                                        _GRCChargeItemRow.GRCItemId = newGRCItem.GRCItemId;

                                        _GRCChargeItemRow.ChargeId = DBValueToCLRConverter.ToString(row["ChargeId"], "");
                                        _GRCChargeItemRow.ChargeName = DBValueToCLRConverter.ToString(row["ChargeName"], "");
                                        _GRCChargeItemRow.Factor = DBValueToCLRConverter.ToDecimal(row["Factor"], 00.00M);
                                        _GRCChargeItemRow.Basis = DBValueToCLRConverter.ToString(row["Basis"], "");
                                        _GRCChargeItemRow.BasisDisplay = DBValueToCLRConverter.ToString(row["BasisDisplay"], "");
                                        _GRCChargeItemRow.Sign = DBValueToCLRConverter.ToString(row["Sign"], "");
                                        _GRCChargeItemRow.Formula = DBValueToCLRConverter.ToString(row["Formula"], "");
                                        _GRCChargeItemRow.IsTax = DBValueToCLRConverter.ToInt(row["IsTax"], 0);
                                        _GRCChargeItemRow.Source = DBValueToCLRConverter.ToString(row["Source"], "");
                                        _GRCChargeItemRow.SourceDisplay = DBValueToCLRConverter.ToString(row["SourceDisplay"], "");
                                        _GRCChargeItemRow.ChargeAmt = DBValueToCLRConverter.ToDecimal(row["ChargeAmt"], 00.00M);
                                        _GRCChargeItemRow.ChargeAppAmt = DBValueToCLRConverter.ToDecimal(row["ChargeAppAmt"], 00.00M);
                                        _GRCChargeItemRow.GSTComponent = DBValueToCLRConverter.ToString(row["GSTComponent"], "");

                                        GRCChargeItem.AddGRCChargeItemRow(_GRCChargeItemRow);
                                    }
                                }
                            }
                        }
                        GRCItems.AddGRCItem(newGRCItem);
                    }
                }

                UpdateCachedAdvicePacketStatus("R", advicePacketId);
                UpdateTotals();
            }
        }

        /// <summary>
        /// Returns a detached copy of the cached advice packets still marked "U", with Selected
        /// reset to 0. Changes to the copy do not touch the cache.
        /// </summary>
        public GRCDocumentCollection.GRCAdvicePacketsDataTable GetUnreconciledPacketsFromAdvice()
        {
            var rows = (GRCDocumentCollection.GRCAdvicePacketsRow[])_refAdvicePackets.Select("Status = 'U'");
            GRCDocumentCollection.GRCAdvicePacketsDataTable dt = new GRCDocumentCollection.GRCAdvicePacketsDataTable();
            GRCDocumentCollection.GRCAdvicePacketsRow drNew;

            foreach (var dr in rows)
            {
                drNew = dt.NewGRCAdvicePacketsRow();
                drNew.GRCAdviceDocId = RefAdvice.GRCAdviceDocId;
                drNew.GRCAdviceDocNo = ((object)dr["GRCAdviceDocNo"]).ToString("");
                drNew.GRCAdvicePacketId = ((object)dr["GRCAdvicePacketId"]).ToString("");
                drNew.PacketNo = ((object)dr["PacketNo"]).ToString("");
                drNew.PacketDocNo = ((object)dr["PacketDocNo"]).ToString("");
                drNew.Status = ((object)dr["Status"]).ToString("");
                drNew.StatusDisplay = ((object)dr["StatusDisplay"]).ToString("");
                drNew.Selected = 0;

                dt.AddGRCAdvicePacketsRow(drNew);
            }

            return dt;
        }

        /// <summary>
        /// Returns the items for one packet number for entry on the reconciliation form. The packet
        /// must exist, belong to the assigned advice, and still be in the cache. A packet already
        /// on this document is accepted only in edit mode. In that mode the current document rows
        /// are copied; otherwise fresh rows are built from the advice.
        /// </summary>
        public GRCDocumentCollection.GRCItemsDataTable GetPacketItemsFromAdvice(string packetNo)
        {
            if (RefAdvice.HasValue == false)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_SelectAdviceToAddPackets")));

            var ds = _adviceDAL.GetAdvicePackets(null, new FilterCriteria("PacketNo = '" + EscapeSqlLiteral(packetNo) + "'"), null);

            if (ds.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_InvalidPacket"), packetNo));

            if (ds.Tables[0].Select("GRCAdviceDocId = '" + RefAdvice.GRCAdviceDocId + "'").Length == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_PacketNotInAdvice"), packetNo, RefAdvice.DocNo));

            GRCDocumentCollection.GRCAdvicePacketsRow[] drs;
            // A packet missing from the cache was not "U" when the cache was built and is not on
            // this document, so it is reported as reconciled on another GRC.
            drs = (GRCDocumentCollection.GRCAdvicePacketsRow[])_refAdvicePackets.Select("PacketNo = '" + packetNo + "'");

            if (drs.Length == 0)
            {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_PacketAlreadyReconciledInOtherGRC"), packetNo));
            }
            if (drs[0].Status == "R")
            {
                if (!_isPacketInEditMode)
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_PacketAlreadyReconciledInSameGRC"), packetNo));
            }
            GRCDocumentCollection.GRCItemsDataTable dt = new GRCDocumentCollection.GRCItemsDataTable();
            if (_isPacketInEditMode)
            {
                var items = _grcItems.Where(grcItem => grcItem.PacketNo == packetNo);
                // CopyToDataTable throws InvalidOperationException when the sequence is empty, so
                // in edit mode the packet must have items on the document.
                var tbl = items.CopyToDataTable();
                Utilities.BuildTypedDataTable(dt, tbl);
                return dt;
            }
            else
            {
                GRCDocumentCollection.GRCItem dr;
                DataSet ds1 = _adviceDAL.GetAdviceItems(null, new FilterCriteria("GRCAdviceDocId = '" + RefAdvice.GRCAdviceDocId + "' AND PacketNo = '" + EscapeSqlLiteral(packetNo) + "'"), new SortOrder("ItemName"));

                // These rows get temporary ids 1, 2, 3 and so on, with GRCDocId 0, and no receive
                // or damage quantities. AddItems assigns the real ids when the rows are added to
                // the document.
                int tRow = 0;
                foreach (DataRow row in ds1.Tables[0].Rows)
                {
                    dr = dt.NewGRCItem();
                    dr.GRCDocId = 0;
                    dr.GRCItemId = ++tRow;
                    dr.ItemId = ((object)row["ItemId"]).ToString("");
                    dr.BarCode = ((object)row["BarCode"]).ToString("");
                    dr.ItemName = ((object)row["ItemName"]).ToString("");
                    dr.GRCAdvicePacketId = ((object)row["GRCAdvicePacketId"]).ToString("");
                    dr.GRCAdviceItemId = ((object)row["GRCAdviceItemId"]).ToString("");
                    dr.PacketNo = ((object)row["PacketNo"]).ToString("");
                    dr.SendQty = ((object)row["SendQty"]).ToDecimal(0.00M);
                    dr.Division = ((object)row["Division"]).ToString("");
                    dr.Section = ((object)row["Section"]).ToString("");
                    dr.Department = ((object)row["Department"]).ToString("");
                    dr.Article = ((object)row["Article"]).ToString("");
                    dr.Cat1 = ((object)row["Cat1"]).ToString("");
                    dr.Cat2 = ((object)row["Cat2"]).ToString("");
                    dr.Cat3 = ((object)row["Cat3"]).ToString("");
                    dr.Cat4 = ((object)row["Cat4"]).ToString("");
                    dr.Cat5 = ((object)row["Cat5"]).ToString("");
                    dr.Cat6 = ((object)row["Cat6"]).ToString("");
                    dr.Rate = ((object)row["AdviceEffRate"]).ToDecimal(0.00M);
                    dr.LRemarks = ((object)row["LRemarks"]).ToString("");
                    dr.IsInventoryItem = ((object)row["IsInventoryItem"]).ToInt(0);
                    dr.SaleFactor = ((object)row["SaleFactor"]).ToDecimal();

                    dt.AddGRCItem(dr);
                }
                return dt;
            }
        }

        /// <summary>
        /// Loads a numbering scheme into the generator for a new document only. The scheme name is
        /// stored statically, so later new documents start with it.
        /// </summary>
        public void AssignDocNumberingScheme(string schemeName)
        {
            if (IsNew == false)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_AssignmentNotPossibleInEditMode")));

            _docNumberGenerator.LoadScheme(schemeName);

            CurrentDocNumberingScheme = _docNumberGenerator.SchemeName;

            _lastSelectedDocumentScheme = schemeName;
        }

        /// <summary>
        /// Passes true for isCallingFromRowValidator, so a row with neither a receive nor a damage
        /// quantity is not rejected here. Every other quantity rule still applies.
        /// </summary>
        public RowValidationResults ItemRowValidator(DataRow drow, out string reason)
        {
            return IsGRCItemValid(((object)drow["SendQty"]).ToNullableDecimal(), ((object)drow["ReceiveQty"]).ToNullableDecimal(), ((object)drow["DamageQty"]).ToNullableDecimal(), DBValueToCLRConverter.ToDecimal(drow["SaleFactor"], 0), true, out reason);
        }
        /// <summary>
        /// Delegates to IsGRCPacketItemValid, which returns NoChange for every packet.
        /// </summary>
        public RowValidationResults PacketRowValidator(DataRow drow, out string reason)
        {
            return IsGRCPacketItemValid(((object)drow["GRCAdvicePacketId"]).ToString(""), out reason);
        }

        /// <summary>
        /// Decides whether the saved document may be posted. The checks run in this order: post
        /// right, not read-only, already saved, still Open, no unsaved changes, each packet within
        /// tolerance, and no document lock from another terminal. The first failure sets reason and
        /// returns false.
        /// </summary>
        public bool CanPost(out string reason)
        {
            reason = string.Empty;

            if (!AuthorizationRules.IsExecuteAllowed("Post"))
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Generic_InsufficientRightsForPosting"));
                return false;
            }

            if (IsReadOnly)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedForReadOnlyInstance"));
                return false;
            }

            if (IsNew)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedBeforeSave"));
                return false;
            }
            if (Status != GRCStatus.Open)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted"));
                return false;
            }
            if (IsDirty)
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedBeforeSave"));
                return false;
            }
            // Starts true and is cleared by any packet outside tolerance. Every packet is still
            // checked, so each failing packet gets its own RowError.
            bool tolerenceExceed = true;
            foreach (GRCPacket row in _grcPackets.Rows)
            {
                decimal totalDiffAmt = DBValueToCLRConverter.ToDecimal(_grcItems.Compute("SUM(ShortExcessAmt)", "ShortExcessAmt is not null and GRCAdvicePacketId = '" + row.GRCAdvicePacketId + "'"), 0.00M);
                decimal totalAmt = DBValueToCLRConverter.ToDecimal(_grcItems.Compute("SUM(ReceiveAmt)", "ReceiveAmt is not null and GRCAdvicePacketId = '" + row.GRCAdvicePacketId + "'"), 0.00M);
                decimal totalDmgAmt = DBValueToCLRConverter.ToDecimal(_grcItems.Compute("SUM(DamageAmt)", "DamageAmt is not null and GRCAdvicePacketId = '" + row.GRCAdvicePacketId + "'"), 0.00M);

                // Packet value is received, plus damaged, plus short/excess amount, which adds
                // back to the sent value. For example, 900 received, 50 damaged and 50 short gives
                // 1000, so diffPercent is 5.00.
                decimal totalValue = totalAmt + totalDmgAmt + totalDiffAmt;
                decimal diffPercent = 0;

                if (totalValue != 0)
                    diffPercent = Math.Round(Math.Abs((totalDiffAmt / totalValue) * 100), 2, MidpointRounding.AwayFromZero);

                var allowedExcesstolerance = DBValueToCLRConverter.ToDecimal(totalValue * _excessGoodsReceiveTolerance / 100.00M);
                var allowedShortTolerance = DBValueToCLRConverter.ToDecimal(totalValue * _shortGoodsReceiveTolerance / 100.00M);
                // A negative difference is an excess and is measured against the excess tolerance;
                // zero or positive is a shortage. In the example above, a short tolerance of 3
                // allows 30, and a shortage of 50 fails.
                if (totalDiffAmt < 0)
                {
                    if (Math.Abs(totalDiffAmt) > allowedExcesstolerance)
                    {
                        tolerenceExceed = false;
                        reason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_ExcessCannotExceedTolerance"), Math.Round(_excessGoodsReceiveTolerance, 2, MidpointRounding.AwayFromZero), diffPercent);
                        row.RowError = reason;
                    }
                }
                else
                {
                    if (totalDiffAmt > allowedShortTolerance)
                    {
                        tolerenceExceed = false;
                        reason = string.Format(AppContext.ResourceManager.GetString("Generic_Post_ShortCannotExceedTolerance"), Math.Round(_shortGoodsReceiveTolerance, 2, MidpointRounding.AwayFromZero), diffPercent);
                        row.RowError = reason;
                    }
                }
            }
            if (!tolerenceExceed)
            {
                // The per-packet reason is replaced by this general message. The detail stays in
                // each failing packet's RowError.
                reason = "Some of the packet(s) are invalid.";
                return false;

            }
            string signature = LockedDocumentTypes.GRC + "_" + GRCId;
            LockInfo info = GetLockState(signature);
            // A lock held from this machine does not block posting, only a lock from another
            // terminal does.
            if (info.IsLocked && info.Terminal != Environment.MachineName)
            {
                reason = string.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine + Environment.NewLine +
                           "The lock was placed at {4}.", info.LockedDocumentTypeDisplay, info.LockReason, info.User, info.Terminal, info.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), info.LockedDocumentNo);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false, with a reason, when more days than the "PendingSettlementThreshold"
        /// policy have passed since the latest settled date. When nothing has been settled yet, the
        /// store's operation start date is used instead. For example, with a gap of 3 and the last
        /// settlement 5 days ago, it returns false.
        /// </summary>
        public bool IsSettlementThresholdCrossed(out string reason)
        {
            reason = "";

            TimeSpan diffDate = new TimeSpan();

            DateTime crntDate = AppContext.CurrentDate;

            int settlementGap = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));

            string crtria = "Status = 'S'";

            var dr = _DAL.GetSettlementData(new ColumnList("MAX(StlmFor) as StlmFor"), new FilterCriteria(crtria), null);
            // MAX over no settled rows yields a single row holding DBNull, which selects the
            // operation start date.
            if (dr.Tables[0].Rows[0]["StlmFor"] == DBNull.Value)
                diffDate = crntDate - _myStore.OperationStartDate;
            else
                diffDate = crntDate - DBValueToCLRConverter.ToDateTime(dr.Tables[0].Rows[0]["StlmFor"], crntDate);

            if (diffDate.Days > settlementGap)
            {
                reason = string.Format(string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), settlementGap));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Packet-level reconciliation is allowed only when the "ReconciliationModeGRC" policy text
        /// is exactly "Both Packet and Item reconciliation".
        /// </summary>
        public bool IsPacketReconcillationAllowed(out string failureReason)
        {
            failureReason = string.Empty;

            if (System.Convert.ToString(PolicySettingReader.Read("ReconciliationModeGRC")) == "Both Packet and Item reconciliation")
                return true;

            failureReason = "Packet reconciliation is disallowed as per your policy setting.";
            return false;
        }

        /// <summary>
        /// Manual entry is refused only when the same policy is exactly "Only Item reconciliation
        /// without manual entry". Any other value allows it.
        /// </summary>
        public bool IsManualEntryAllowed()
        {
            if (System.Convert.ToString(PolicySettingReader.Read("ReconciliationModeGRC")) == "Only Item reconciliation without manual entry")
                return false;
            return true;
        }

        /// <summary>
        /// Locks a packet while it is opened for reconciliation. It returns silently when no advice
        /// is assigned or the packet number is not in the cache. In edit mode no lock is taken,
        /// because the packet is already on the document.
        /// </summary>
        public void LockPacket(string packetNo)
        {
            if (!RefAdvice.HasValue)
                return;
            GRCAdvicePacketsRow[] packetRows = (GRCAdvicePacketsRow[])_refAdvicePackets.Select("PacketNo = '" + packetNo + "'");
            if (packetRows.Length == 0)
                return;

            if (!_isPacketInEditMode)
            {
                string lockSignature = LockedDocumentTypes.PKT + "_" + packetRows[0].GRCAdvicePacketId;
                Lock(LockedDocumentTypes.PKT, packetNo, lockSignature, LockReason.Reconciliation, "");
            }
        }

        /// <summary>
        /// Releases a packet lock taken by LockPacket. The lock is kept when the packet is already
        /// on the document, since the document still uses it.
        /// </summary>
        public void UnlockPacket(string packetNo)
        {
            GRCAdvicePacketsRow[] packetRows = (GRCAdvicePacketsRow[])_refAdvicePackets.Select("PacketNo = '" + packetNo + "'");
            if (packetRows.Length == 0)
                return;
            GRCPacket[] grcPacket = (GRCDocumentCollection.GRCPacket[])GRCPackets.Select("PacketNo = '" + packetNo + "'");
            if (grcPacket.Length != 0)
                return;//The packet is already committed to the grid

            string signature = LockedDocumentTypes.PKT + "_" + packetRows[0].GRCAdvicePacketId;
            Unlock(signature);
        }

        /// <summary>
        /// Reports any lock on the signature, whatever terminal holds it. This differs from CanPost
        /// and CanAddPacket, which ignore locks held by this machine.
        /// </summary>
        public bool IsLocked(string signature, out string message)
        {
            LockInfo info = GetLockState(signature);
            message = string.Empty;
            if (info.IsLocked)
            {
                message = string.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine + Environment.NewLine +
                           "The lock was placed at {4}.", info.LockedDocumentTypeDisplay, info.LockReason, info.User, info.Terminal, info.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), info.LockedDocumentNo);
            }
            return info.IsLocked;
        }

        /// <summary>
        /// Checks whether an advice packet can be put on this document, setting failureReason on
        /// the first failure. The packet must exist, belong to the assigned advice, have no items
        /// on another GRC, be in the cache, not be reconciled on this document unless in edit mode,
        /// and not be locked by another terminal.
        /// </summary>
        public bool CanAddPacket(string advicePacketId, out string failureReason)
        {
            failureReason = string.Empty;
            string advPacketNo = string.Empty;


            if (RefAdvice.HasValue == false)
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("GRC_SelectAdviceToAddPackets"));
                return false;
            }

            var ds = _adviceDAL.GetAdvicePackets(null, new FilterCriteria("GRCAdvicePacketId = '" + EscapeSqlLiteral(advicePacketId) + "'"), null);
            // The failure messages show the packet number when the packet exists, and otherwise
            // fall back to the id that was passed.
            advPacketNo = ds.Tables[0].Rows.Count > 0 ? DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["PacketNo"], "") : advicePacketId;
            if (ds.Tables[0].Rows.Count == 0)
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("GRC_InvalidPacket"), advPacketNo);
                return false;
            }

            if (ds.Tables[0].Rows[0]["GRCAdviceDocId"].ToString() != RefAdvice.GRCAdviceDocId)
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("GRC_PacketNotInAdvice"), advPacketNo, RefAdvice.GRCAdviceDocId);
                return false;
            }

            // Items with this packet id on any document other than this one mean the packet is
            // already reconciled elsewhere. For an unsaved document GRCId is 0, so every saved
            // document counts.
            DataSet dsReconciledPackets = _DAL.GetGRCItems(null, new FilterCriteria("GRCAdvicePacketId = '" + EscapeSqlLiteral(advicePacketId) + "' AND GRCDOCID != " +  GRCId), null);

            if (dsReconciledPackets.Tables[0].Rows.Count > 0)
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("GRC_PacketAlreadyReconciledInOtherGRC"), advPacketNo);
                return false;
            }

            GRCDocumentCollection.GRCAdvicePacketsRow[] drs;
            drs = (GRCDocumentCollection.GRCAdvicePacketsRow[])_refAdvicePackets.Select("GRCAdvicePacketId = '" + advicePacketId + "'");
            if (drs.Length == 0)
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("GRC_PacketAlreadyReconciledInOtherGRC"), advPacketNo);
                return false;
            }
            if (drs[0].Status == "R")
            {
                if (!_isPacketInEditMode)
                {
                    failureReason = string.Format(AppContext.ResourceManager.GetString("GRC_PacketAlreadyReconciledInSameGRC"), drs[0].PacketNo);
                    return false;
                }
            }

            string signature = LockedDocumentTypes.PKT + "_" + advicePacketId;
            LockInfo info = GetLockState(signature);
            bool locked = info.IsLocked && info.Terminal != Environment.MachineName;
            if (locked)
            {
                failureReason = string.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine + Environment.NewLine +
                           "The lock was placed at {4}.", info.LockedDocumentTypeDisplay, info.LockReason, info.User, info.Terminal, info.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), info.LockedDocumentNo);
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when any settlement with status "S" covers the document date or a later date.
        /// </summary>
        public bool IsGRCDateSettled()
        {
            var ds = _DAL.GetSettlementData(null, new FilterCriteria("Status = 'S' AND StlmFor > = " + Utilities.CreateSQLDateString(DocDate, false)), null);
            if (ds.Tables[0].Rows.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Sets the static edit flag that every instance reads. Callers need to set it back to
        /// false after editing, or later AddItems calls on any instance will edit instead of add.
        /// </summary>
        public void SetPacketEditMode(bool isInEditMode)
        {
            _isPacketInEditMode = isInEditMode;
        }
        #endregion

        #region Common Methods

        public bool IsExecuteAllowed(string appOperations)
        {
            return AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        #endregion

        #region Audit Trail Properties

        public int CreatorId
        {
            get
            {
                return GetProperty<int>("CreatorId", _creatorId, 0);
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
                return GetProperty<string>("CreatorName", _creatorName, "");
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
                return GetProperty<DateTime>("CreatedOn", _createdOn, DateTime.Now);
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
                return GetProperty<int>("ModifierId", _modifierId, 0);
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
                return GetProperty<string>("ModifierName", _modifierName, "");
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
                return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now);
            }
            set
            {
                SetProperty("ModifiedOn", ref _modifiedOn, value);
            }
        }

        #endregion

        #region Authorization Rules

        /// <summary>
        /// Collection edits on GRCItems and GRCPackets are allowed for DummyRole. Post and Print
        /// are allowed for the roles the module rights reader returns for "GRC".
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader moduleRoles = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            var editAllowedRoles = moduleRoles.GetEditAllowedRoles(ModuleShortCode);

            AuthorizationRules.AllowEditCollection("GRCItems", new string[] { DummyRole.RoleName });
            AuthorizationRules.AllowEditCollection("GRCPackets", new string[] { DummyRole.RoleName });

            INPOSModuleRightsReader modulePostRoles = VeldeBex.Unity.Instance.Resolve<INPOSModuleRightsReader>();
            var postAllowedRoles = modulePostRoles.GetPostAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Post", postAllowedRoles.ToArray());

            var printAllowedRoles = modulePostRoles.GetPrintAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Print", printAllowedRoles.ToArray());
        }

        /// <summary>
        /// A document that is not Open is marked read-only for this instance. This is also what
        /// makes CanPost report IsReadOnly.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            if (Status != GRCStatus.Open)
                AuthorizationRules.InstanceMarkReadOnly(string.Format(AppContext.ResourceManager.GetString("Generic_DocumentClosed")));
        }

        /// <summary>
        /// Create, get, edit and delete rights for the type come from the module rights configured
        /// for "GRC".
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRoles = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            var createAllowedRoles = moduleRoles.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(GoodReceiveModel), createAllowedRoles.ToArray());

            var getAllowedRoles = moduleRoles.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(GoodReceiveModel), getAllowedRoles.ToArray());

            var editAllowedRoles = moduleRoles.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(GoodReceiveModel), editAllowedRoles.ToArray());

            var deleteAllowedRoles = moduleRoles.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowDelete(typeof(GoodReceiveModel), deleteAllowedRoles.ToArray());
        }

        #endregion


        #region Data Access

        // called to handle the New command.
        protected override void New_Data()
        {
            // The filter "1 = 2" matches no rows, so Get_Data gets an empty header table. Because
            // the instance is new, a blank header row is then added. ResetFlag is called on the
            // generator list afterwards.
            Get_Data(new FilterCriteria("1 = 2"));
            DocNumberGenerator.ResetFlag(_docgenerator);


        }

        // called to handle the Get command.
        protected override void Get_Data(FilterCriteria criteria)
        {
            int grcId;

            var headerInfo = _DAL.GetGRCDocuments(null, criteria, null);

            // An existing document that returns no header row is reported as no longer available.
            // A new one uses a blank row with id 0, so the child queries below match nothing.
            if (base.IsNew == false)
            {
                if (headerInfo.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }

            if (IsNew)
            {
                DataRow dr1 = headerInfo.Tables[0].NewRow();
                headerInfo.Tables[0].Rows.Add(dr1);
                grcId = 0;
            }
            else
            {
                grcId = ((object)headerInfo.Tables[0].Rows[0]["GRCDocId"]).ToInt(0);
            }

            // Items are ordered by ItemName. The charge and charge-item tables for the same
            // document are fetched next, and all four sets go to Load.
            var dstReceiveItems = _DAL.GetGRCItems(null, new FilterCriteria("GRCDocId = " + grcId), new SortOrder("ItemName"));

            //Fetching GRC Charge details from DataBase
            var grcCharge = _DAL.GetGRCCharge(null, new FilterCriteria("GRCDocId = " + grcId), null);

            //Fetching GRC ChargeItem details from DataBase
            var grcChargeItem = _DAL.GetGRCChargeItem(null, new FilterCriteria("GRCDocId = " + grcId), null);

            Load(headerInfo, dstReceiveItems, grcCharge, grcChargeItem);
        }

        #endregion
        #region Validation

        /// <summary>
        /// Reloads the document before deleting. It refuses when the document is not Open or when
        /// any lock exists on its signature; IsLocked makes no terminal exception.
        /// </summary>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            Get_Data(criteria);

            if (Status != GRCStatus.Open)
            {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted")));
            }

            string signature = LockedDocumentTypes.GRC + "_" + GRCId;

            string message = string.Empty;

            if (IsLocked(signature, out message))
                throw new BLLException(message);

            _DAL.Delete(GRCId);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetGRCDocuments(columns, criteria, sortOrder);
        }
        /// <summary>
        /// The item charge total must equal the summarised charge total. For example, item charges
        /// of 10 and 15 need charge rows summing to 25.
        /// </summary>
        protected override void Check_Constraints()
        {
            decimal grcSum = ToDecimal(GRCChargeItem.Compute("SUM(ChargeAmt)", "ChargeAmt Is Not Null"));
            decimal grcChargeSum = ToDecimal(GRCCharge.Compute("Sum(ChargeAmt)", ""));
            if (grcSum != grcChargeSum)
                throw new BLLException("Data is not valid. can not save");
        }
        /// <summary>
        /// Saves the document. For a new document it first sets a pseudo number. It then rebuilds
        /// GRCCharge from the item charges and hands the header and all child tables to the data
        /// layer. After that it updates the advice's reconciliation status, assigns the real number
        /// to a new document, refreshes the row version, and clears the generator cache.
        /// </summary>
        protected override void Save_Data()
        {
            int id;
            string docSchemeId = "";

            List<string> updatedSchemes = new List<string>();

            if (IsNew)
                DocNo = _docNumberGenerator.GeneratePseudoNumber();

            // Deleted packet rows are read before the save, so the data layer can act on packets
            // removed in this session.
            var deletedPackets = GetDeletedRows("GRCPackets");

            // Distinct ChargeId and Factor pairs from the item charges. Each pair becomes one
            // summary row.
            DataRow[] TempChargeRows = _GRCChargeItem.DefaultView.ToTable(true, "ChargeId", "Factor").Rows.Cast<DataRow>().ToArray();

            using (BusinessCodeContext)
            {
                // Summary rows are always rebuilt from scratch, so charges of removed items do not
                // stay in the totals.
                _GRCCharge.Clear();
            }

            // For each pair, the charge and applied amounts are summed over all matching item
            // rows, and the descriptive columns come from the first match. For example, item rows
            // of 10 and 15 for the same charge and factor give one row of 25.
            foreach (DataRow row in TempChargeRows)
            {
                // Factor is put into the filter unquoted, in the invariant culture, so the DataTable
                // expression compares it as a number.
                string factor = row["Factor"] == DBNull.Value ? " IS NULL" : " = " + Convert.ToString(row["Factor"], System.Globalization.CultureInfo.InvariantCulture);
                decimal _chargeAmt = DBValueToCLRConverter.ToDecimal(_GRCChargeItem.Compute("Sum(ChargeAmt)", "ChargeId = '" + row["ChargeId"] + "' AND Factor" + factor), 0);

                decimal _appChargeAmt = DBValueToCLRConverter.ToDecimal(_GRCChargeItem.Compute("Sum(ChargeAppAmt)", "ChargeId = '" + row["ChargeId"] + "' AND Factor" + factor), 0);
                DataRow[] TempChargeRow;
                TempChargeRow = _GRCChargeItem.Select("ChargeId = '" + row["ChargeId"] + "' AND Factor" + factor);

                using (BusinessCodeContext)
                {
                    GRCDocumentCollection.GRCChargeRow _GRCChargeRow;
                    _GRCChargeRow = _GRCCharge.NewGRCChargeRow();

                    _GRCChargeRow.GRCDocId = DBValueToCLRConverter.ToInt(TempChargeRow[0]["GRCDocId"], 0);
                    _GRCChargeRow.ChargeId = DBValueToCLRConverter.ToString(TempChargeRow[0]["ChargeId"], "");
                    _GRCChargeRow.ChargeName = DBValueToCLRConverter.ToString(TempChargeRow[0]["ChargeName"], "");
                    _GRCChargeRow.Factor = DBValueToCLRConverter.ToDecimal(TempChargeRow[0]["Factor"], 00.00M);
                    _GRCChargeRow.Basis = DBValueToCLRConverter.ToString(TempChargeRow[0]["Basis"], "");
                    _GRCChargeRow.BasisDisplay = DBValueToCLRConverter.ToString(TempChargeRow[0]["BasisDisplay"], "");
                    _GRCChargeRow.Sign = DBValueToCLRConverter.ToString(TempChargeRow[0]["Sign"], "");
                    _GRCChargeRow.Formula = DBValueToCLRConverter.ToString(TempChargeRow[0]["Formula"], "");
                    _GRCChargeRow.IsTax = DBValueToCLRConverter.ToInt(TempChargeRow[0]["IsTax"], 0);
                    _GRCChargeRow.Source = DBValueToCLRConverter.ToString(TempChargeRow[0]["Source"], "");
                    _GRCChargeRow.SourceDisplay = DBValueToCLRConverter.ToString(TempChargeRow[0]["SourceDisplay"], "");
                    _GRCChargeRow.ChargeAmt = _chargeAmt;
                    _GRCChargeRow.ChargeAppAmt = _appChargeAmt;
                    _GRCChargeRow.GSTComponent = DBValueToCLRConverter.ToString(TempChargeRow[0]["GSTComponent"], "");
                    _GRCCharge.AddGRCChargeRow(_GRCChargeRow);
                }
            }
            decimal _ChargeAmt = DBValueToCLRConverter.ToDecimal(_GRCCharge.Compute("Sum(ChargeAmt)", ""), 0);

            // The charge total passed here is the sum of the rebuilt summary rows, computed just
            // above. The terminal id comes from the machine name.
            id = _DAL.Save(GRCId, RefAdvice.GRCAdviceDocId, DocNo, DocDate, ReceiveStockPoint.StockPointId, DamageStockPoint.StockPointId, Remarks, ReceiveAmount, DamageAmount, ShortExcessAmount,
                _ChargeAmt, deletedPackets, GRCPackets, GRCItems, GRCCharge, GRCChargeItem, CreatedOn, CreatorId, ModifierId, ModifiedOn, _timestamp, _docNumberGenerator.SchemeId, TerminalInfo.Get(Environment.MachineName).TerminalId);

            // The advice status is worked out after the save, so it reflects the packets this
            // document just reconciled or released.
            string advicePackStus = GetGRCAdviceReconciliationStatus();
            _DAL.UpdateGRCAdviceStatus(RefAdvice.GRCAdviceDocId, advicePackStus, ModifiedOn);

            _DAL.ChkAdvPktStatusCheck(RefAdvice.GRCAdviceDocId);

            if (IsNew)
            {
                // The real number is generated only after the row exists, using DocDate and the
                // pseudo number.
                DocNo = _docNumberGenerator.GenerateNextNumber("GRCDoc", "DocNo", DocDate, DocNo);
                updatedSchemes.Add(_docNumberGenerator.SchemeId.ToString());
            }

            if (IsNew)
            {
                // A new document takes its id from the value the save returned. Later lock
                // signatures and the version lookup below use it.
                GRCId = id;
            }

            DataSet tbl = _DAL.GetGRCDocuments(null, new FilterCriteria("GRCDocId = " + GRCId), null);

            long latestTimestamp = 0;
            if (tbl.Tables[0].Rows.Count > 0)
            {
                latestTimestamp = DBValueToCLRConverter.ToInt64(tbl.Tables[0].Rows[0]["DataVersion"], 0);
                // Keeps the newest DataVersion, so a later save on this instance sends the current
                // version.
                if (_timestamp != latestTimestamp)
                    _timestamp = latestTimestamp;
            }

            if (IsNew)
            {
                DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);
            }
        }

        /// <summary>
        /// The document lock uses the reason Editing and the signature "GRC_" plus GRCId, the same
        /// signature that CanPost, AddPacket and Delete_Data read.
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            documentType = LockedDocumentTypes.GRC;
            documentNo = DocNo;
            lockSignature = LockedDocumentTypes.GRC + "_" + GRCId;
            lockReason = LockReason.Editing;
            lockMessage = "";
        }

        #endregion

        #endregion //Business methods

        #region Local auxillary methods

        /// <summary>
        /// Copies the header row into the backing fields and fills the child tables. Packet rows
        /// are rebuilt from the distinct advice packet ids found among the document's saved items.
        /// The advice packet cache is then refreshed. For a new document, the last selected scheme
        /// and stock points are reapplied.
        /// </summary>
        private void Load(DataSet dsGRCDoc, DataSet dstGRCItems, DataSet dstGRCCharge, DataSet dstGRCChargeItem)
        {
            DateTime serviceTime = AppContext.CurrentDate;

            // The tables are cleared without authorization checks or change tracking, so clearing
            // before a reload is not recorded as user deletions.
            using (BypassAuthorizationChecks)
            {
                using (BypassChangeTracking)
                {
                    _grcPackets.Clear();
                    _grcItems.Clear();
                }
            }
            DataRow drHeader = dsGRCDoc.Tables[0].Rows[0];
            _id = ((object)drHeader["GRCDocId"]).ToInt(0);
            _docNo = ((object)drHeader["DocNo"]).ToString("");
            _docDate = ((object)drHeader["DocDate"]).ToDateTime(serviceTime);
            if (IsNew)
            {
                _status = GRCStatus.Open;
                _closedOn = null;
            }
            else
            {
                // A status code other than "O", "C" or "S" leaves _status unchanged.
                if (((object)drHeader["Status"]).ToString("") == "O")
                    _status = GRCStatus.Open;
                else if (((object)drHeader["Status"]).ToString("") == "C")
                    _status = GRCStatus.Closed;
                else if (((object)drHeader["Status"]).ToString("") == "S")
                    _status = GRCStatus.Settled;
                _closedOn = ((object)drHeader["ClosedOn"]).ToNullableDateTime();
            }

            _receiveAmount = ((object)drHeader["ReceiveAmt"]).ToDecimal(0.00M);
            _damageAmount = ((object)drHeader["DamageAmt"]).ToDecimal(0.00M);
            _shortExcessAmount = ((object)drHeader["ShortExcessAmt"]).ToDecimal(0.00M);
            _receiveQty = ((object)drHeader["ReceiveQty"]).ToDecimal(0.00M);
            _damageQty = ((object)drHeader["DamageQty"]).ToDecimal(0.00M);
            _shortExcessQty = ((object)drHeader["ShortExcessQty"]).ToDecimal(0.00M);
            _remarks = ((object)drHeader["Remarks"]).ToString("");

            // The advice is taken from the header's advice id. Later steps in Load use RefAdvice
            // to fill packet rows and the cache.
            _goodReceiveAdvice = GRCAdviceInfo.Get(((object)drHeader["GRCAdviceDocId"]).ToString(""));

            _closedBy = AppUserInfo.Get(((object)drHeader["ClosedById"]).ToInt(0));

            _receiveStockPoint = StockPointInfo.Get(((object)drHeader["ReceiveStockPointId"]).ToInt(Convert.ToInt32(VeldeBex.AppSettings.Business.AppSettingsReader.Read("StockInLocation"))));
            _damageStockPoint = StockPointInfo.Get(((object)drHeader["DamageStockPointId"]).ToInt(Convert.ToInt32(VeldeBex.AppSettings.Business.AppSettingsReader.Read("DamagedStockInLocation"))));

            _timestamp = ((object)drHeader["DataVersion"]).ToInt64(0);

            // The static values are applied through the normal assign methods, so they are checked
            // again. A stale stock point id makes the lookup fail and throws.
            if (IsNew)
            {
                if (!String.IsNullOrEmpty(_lastSelectedDocumentScheme))
                    AssignDocNumberingScheme(_lastSelectedDocumentScheme);

                if (_lastSelectedReceiveStockPointId > 0)
                    AssignReceiveStockPoint(_lastSelectedReceiveStockPointId);

                if (_lastSelectedDamagedStockPointId > 0)
                    AssignDamagedStockPoint(_lastSelectedDamagedStockPointId);
            }

            if (!IsNew)
            {
                _creatorId = ((object)drHeader["CreatedById"]).ToInt(0);
                _creatorName = ((object)drHeader["CreatedBy"]).ToString("");
                _createdOn = ((object)drHeader["CreatedOn"]).ToDateTime(serviceTime);
            }

            if (!IsNew)
            {
                _modifierId = ((object)drHeader["LastModifiedById"]).ToInt(0);
                _modifierName = ((object)drHeader["LastModifiedBy"]).ToString("");
                _modifiedOn = ((object)drHeader["LastModifiedOn"]).ToDateTime(serviceTime);

            }
            Utilities.BuildTypedDataTable(_grcItems, dstGRCItems.Tables[0], true);

            if (_grcItems.Count > 0)
                _maxGRCItemId = (int)_grcItems.Compute("MAX(GRCItemId)", "");
            else
                _maxGRCItemId = 0;
            DataSet dsRowVal;
            // Packets are not stored on the document here. They come from the distinct advice
            // packet ids of the saved items, and each one is looked up on the advice to get its
            // number and status.
            var dsPackets = _DAL.GetGRCItems(new ColumnList("DISTINCT GRCAdvicePacketId"), new FilterCriteria("GRCDocId = " + _id), null);
            string advicePacketId;
            foreach (DataRow row in dsPackets.Tables[0].Rows)
            {
                advicePacketId = ((object)row["GRCAdvicePacketId"]).ToString("");
                IGoodReceiveAdviceDataAccess _adviceDAL = VeldeBex.Unity.Instance.Resolve<IGoodReceiveAdviceDataAccess>();
                dsRowVal = _adviceDAL.GetAdvicePackets(null, new FilterCriteria("GRCAdvicePacketId = '" + advicePacketId + "'"), null);
                using (BusinessCodeContext)
                {
                    GRCDocumentCollection.GRCPacket newGRCPacket = _grcPackets.NewGRCPacket();
                    newGRCPacket.GRCAdviceDocId = RefAdvice.GRCAdviceDocId;
                    newGRCPacket.GRCAdviceDocNo = RefAdvice.DocNo;
                    newGRCPacket.GRCAdvicePacketId = advicePacketId;
                    newGRCPacket.PacketNo = dsRowVal.Tables[0].Rows[0]["PacketNo"].ToString();
                    newGRCPacket.PacketDocNo = ((object)dsRowVal.Tables[0].Rows[0]["PacketDocNo"]).ToString("");
                    newGRCPacket.Status = ((object)dsRowVal.Tables[0].Rows[0]["Status"]).ToString("");
                    newGRCPacket.StatusDisplay = ((object)dsRowVal.Tables[0].Rows[0]["StatusDisplay"]).ToString("");

                    _grcPackets.AddGRCPacket(newGRCPacket);
                }
            }

            // Runs after the packet rows exist, so the cache holds both the advice's "U" packets
            // and this document's own packets, marked selected.
            LoadUnreconciledPackets();

            Utilities.BuildTypedDataTable(_GRCCharge, dstGRCCharge.Tables[0], true);
            Utilities.BuildTypedDataTable(_GRCChargeItem, dstGRCChargeItem.Tables[0], true);

            // Advice charges are reloaded only for a saved document. A new one has no advice yet;
            // AssignAdvice loads them later.
            if (IsNew != true)
                LoadGRCChargeItem(RefAdvice.GRCAdviceDocId);
        }

        /// <summary>
        /// Summarises the advice's packets. It returns "T" when no packet is "U", "N" when none is
        /// "R", and otherwise "P". For example, 3 reconciled and 1 unreconciled gives "P". An
        /// advice with no packets at all gives "T".
        /// </summary>
        private string GetGRCAdviceReconciliationStatus()
        {
            var ds = _DAL.GetAdvicePackets(new ColumnList("GRCAdvicePacketId"), new FilterCriteria("GRCAdviceDocId = '" + RefAdvice.GRCAdviceDocId + "' AND Status = 'R'"), null);
            var ds1 = _DAL.GetAdvicePackets(new ColumnList("GRCAdvicePacketId"), new FilterCriteria("GRCAdviceDocId = '" + RefAdvice.GRCAdviceDocId + "' AND Status = 'U'"), null);

            if (ds1.Tables[0].Rows.Count == 0)
                return "T";//Completely reconciled
            if (ds.Tables[0].Rows.Count == 0)
                return "N";//Not at all Reconciled
            return "P";//PartiallyReconciled            
        }

        /// <summary>
        /// Sums the six quantity and amount columns over all item rows, skipping nulls. With no
        /// rows, every total is set to 0.
        /// </summary>
        private void UpdateTotals()
        {
            if (GRCItems.Rows.Count > 0)
            {
                ReceiveQty = DBValueToCLRConverter.ToDecimal(GRCItems.Compute("SUM(ReceiveQty)", "ReceiveQty is not null"), 0.00M);
                DamageQty = DBValueToCLRConverter.ToDecimal(GRCItems.Compute("SUM(DamageQty)", "DamageQty is not null"), 0.00M);
                ShortExcessQty = DBValueToCLRConverter.ToDecimal(GRCItems.Compute("SUM(ShortExcessQty)", "ShortExcessQty is not null"), 0.00M);

                ReceiveAmount = DBValueToCLRConverter.ToDecimal(GRCItems.Compute("SUM(ReceiveAmt)", "ReceiveAmt is not null"), 0.00M);
                DamageAmount = DBValueToCLRConverter.ToDecimal(GRCItems.Compute("SUM(DamageAmt)", "DamageAmt is not null"), 0.00M);
                ShortExcessAmount = DBValueToCLRConverter.ToDecimal(GRCItems.Compute("SUM(ShortExcessAmt)", "ShortExcessAmt is not null"), 0.00M);
            }
            else
            {
                ReceiveAmount = 0.00M;
                DamageAmount = 0.00M;
                ShortExcessAmount = 0.00M;

                ReceiveQty = 0.00M;
                DamageQty = 0.00M;
                ShortExcessQty = 0.00M;
            }
        }

        /// <summary>
        /// Checks one item's quantities. From a row validator, a row with neither quantity passes
        /// that test. Negative values, values over 9999999.999, damage when the policy forbids
        /// damaged goods, and quantities that are not multiples of the sale factor mark the row
        /// Incomplete. The limit and damage checks replace any earlier reason text instead of
        /// appending to it.
        /// </summary>
        public RowValidationResults IsGRCItemValid(decimal? sendQty, decimal? receiveQty, decimal? damageQty, decimal itemSaleFactor, bool isCallingFromRowValidator, out string reason)
        {
            reason = "";
            RowValidationResults res = RowValidationResults.NoChange;

            if (isCallingFromRowValidator == false)
            {
                if (!receiveQty.HasValue && !damageQty.HasValue)
                {
                    reason = AppContext.ResourceManager.GetString("GRC_ReceiveDamageQtyNull");
                    res = RowValidationResults.Incomplete;
                }
            }


            // The lifted comparisons are false when a quantity is null, so a null value never
            // fails this test or the limit test below.
            if (receiveQty < 0 || damageQty < 0)
            {
                if (!String.IsNullOrEmpty(reason))
                    reason += System.Environment.NewLine + AppContext.ResourceManager.GetString("GRC_ReceiveDamageQtyNegative");
                else
                    reason = AppContext.ResourceManager.GetString("GRC_ReceiveDamageQtyNegative");

                res = RowValidationResults.Incomplete;
            }

            if (receiveQty > DBValueToCLRConverter.ToNullableDecimal(9999999.999) || damageQty > DBValueToCLRConverter.ToNullableDecimal(9999999.999))
            {
                reason = AppContext.ResourceManager.GetString("GRC_ReceiveDamageQtyBeyondAcceptableLimit");
                res = RowValidationResults.Incomplete;
            }

            decimal? diff = 0;

            // From here on nulls are treated as 0, so the multiple checks see 0, which is always a
            // multiple.
            sendQty = sendQty ?? 0;
            receiveQty = receiveQty ?? 0;
            damageQty = damageQty ?? 0;


            diff = sendQty - (receiveQty + damageQty);
            if (Convert.ToBoolean(PolicySettingReader.Read("AllowDamagedGoodsReceive")) == false)
            {
                if (damageQty > 0)
                {
                    reason = AppContext.ResourceManager.GetString("GRC_RestrictEntryInDamgeQty");
                    res = RowValidationResults.Incomplete;
                }
            }

            // When the policy is on, the check returns at once, so a damaged-quantity failure is
            // reported only after the received quantity passes. With a sale factor of 6, receiving
            // 12 passes and receiving 10 fails. A sale factor of 0 skips the multiple
            // check.
            if (Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            {
                if (itemSaleFactor != 0 && (receiveQty % itemSaleFactor) != 0)
                {
                    reason = string.Format("Received quantity must be a multiple of the sale factor ('{0}') for this item.", itemSaleFactor);
                    res = RowValidationResults.Incomplete;
                    return res;
                }
            }
            if (Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            {
                if (itemSaleFactor != 0 && (damageQty % itemSaleFactor) != 0)
                {
                    reason = string.Format("Damaged quantity must be a multiple of the sale factor ('{0}') for this item.", itemSaleFactor);
                    res = RowValidationResults.Incomplete;
                    return res;
                }
            }
            return res;
        }

        /// <summary>
        /// Always passes with NoChange and an empty reason.
        /// </summary>
        private RowValidationResults IsGRCPacketItemValid(string packetId, out string reason)
        {
            reason = "";
            RowValidationResults res = RowValidationResults.NoChange;

            return res;
        }

        /// <summary>
        /// Rebuilds the advice packet cache in two parts. First come the advice packets still "U"
        /// in the database, with Selected 0. Then come this document's packets with their own
        /// status and Selected 1. The cache is the list that CanAddPacket, LockPacket and
        /// GetPacketItemsFromAdvice search.
        /// </summary>
        private void LoadUnreconciledPackets()
        {
            var ds = _adviceDAL.GetAdvicePackets(null, new FilterCriteria("GRCAdviceDocId = '" + RefAdvice.GRCAdviceDocId + "' AND Status = 'U'"), null);
            if (_refAdvicePackets.Rows.Count > 0)
                _refAdvicePackets.Clear();

            GRCDocumentCollection.GRCAdvicePacketsRow drNew;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                drNew = _refAdvicePackets.NewGRCAdvicePacketsRow();
                drNew.GRCAdviceDocId = RefAdvice.GRCAdviceDocId;
                drNew.GRCAdviceDocNo = ((object)dr["GRCAdviceDocNo"]).ToString("");
                drNew.GRCAdvicePacketId = ((object)dr["GRCAdvicePacketId"]).ToString("");
                drNew.PacketNo = ((object)dr["PacketNo"]).ToString("");
                drNew.PacketDocNo = ((object)dr["PacketDocNo"]).ToString("");
                drNew.Status = ((object)dr["Status"]).ToString("");
                drNew.StatusDisplay = ((object)dr["StatusDisplay"]).ToString("");
                drNew.Selected = 0;

                _refAdvicePackets.AddGRCAdvicePacketsRow(drNew);
            }

            foreach (GRCDocumentCollection.GRCPacket dr in _grcPackets.Rows)
            {
                drNew = _refAdvicePackets.NewGRCAdvicePacketsRow();
                drNew.GRCAdviceDocId = RefAdvice.GRCAdviceDocId;
                drNew.GRCAdviceDocNo = ((object)dr["GRCAdviceDocNo"]).ToString("");
                drNew.GRCAdvicePacketId = ((object)dr["GRCAdvicePacketId"]).ToString("");
                drNew.PacketNo = ((object)dr["PacketNo"]).ToString("");
                drNew.PacketDocNo = ((object)dr["PacketDocNo"]).ToString("");
                drNew.Status = ((object)dr["Status"]).ToString("");
                drNew.StatusDisplay = ((object)dr["StatusDisplay"]).ToString("");
                drNew.Selected = 1;

                _refAdvicePackets.AddGRCAdvicePacketsRow(drNew);
            }
        }

        /// <summary>
        /// Updates the cached advice packet's status. "R" marks it reconciled and selected; any
        /// other value resets it to "U" and unselected. An id not in the cache throws.
        /// </summary>
        private void UpdateCachedAdvicePacketStatus(string status, string packetId)
        {
            GRCDocumentCollection.GRCAdvicePacketsRow[] drs;
            drs = (GRCDocumentCollection.GRCAdvicePacketsRow[])_refAdvicePackets.Select("GRCAdvicePacketId = '" + packetId + "'");
            if (drs.Length == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRC_InvalidPacketIdPassed"), packetId));

            if (status == "R")
            {
                drs[0].Status = "R";
                drs[0].StatusDisplay = "Reconciled";
                drs[0].Selected = 1;
            }
            else
            {
                drs[0].Status = "U";
                drs[0].StatusDisplay = "Unreconciled";
                drs[0].Selected = 0;
            }
        }

        /// <summary>
        /// Flags every item under an open stock count with a RowError, rather than stopping at the
        /// first one, and returns whether any was found.
        /// </summary>
        internal bool IsItemExistsInStockCounting()
        {
            bool found = false;
            foreach (GRCItem row in _grcItems)
            {
                string itemId = row.IsItemIdNull() ? null : row.ItemId;
                if (_openJournalAssortments.IsStockCountingInProgress(itemId))
                {
                    row.RowError = "Stock counting is in progress.";
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// In packet edit mode, copies the entered quantities, amounts and remarks onto the
        /// document's existing rows. Rows are matched by advice item id and packet id, and the
        /// first match is used. Afterwards the packet is marked reconciled and totals are
        /// recomputed.
        /// </summary>
        private void EditPacket(string packetId, GRCDocumentCollection.GRCItemsDataTable items)
        {
            //1. Find the item to edit
            //2. Find the same item copied to items collection corresponding to packet being edited
            //3. Transfer edited data
            using (BypassAuthorizationChecks)
            {
                GRCDocumentCollection.GRCItem[] rowItems = (GRCDocumentCollection.GRCItem[])items.Select("GRCAdvicePacketId = '" + packetId + "'");
                foreach (GRCDocumentCollection.GRCItem item in rowItems)
                {
                    GRCDocumentCollection.GRCItem[] rows = (GRCDocumentCollection.GRCItem[])_grcItems.Select("GRCAdviceItemId = '" + item.GRCAdviceItemId + "' and GRCAdvicePacketId = '" + packetId + "'");
                    rows[0].ReceiveQty = item.ReceiveQty;
                    rows[0].ReceiveAmt = item.ReceiveAmt;
                    rows[0].DamageQty = item.DamageQty;
                    rows[0].DamageAmt = item.DamageAmt;
                    rows[0].ShortExcessQty = item.ShortExcessQty;
                    rows[0].ShortExcessAmt = item.ShortExcessAmt;
                    rows[0].LRemarks = item.LRemarks;
                }

                UpdateCachedAdvicePacketStatus("R", packetId);
                UpdateTotals();
            }
        }
        /// <summary>
        /// Loads the advice's item charges only in mode "C". In other modes the current
        /// _dstAdviceItemcharges is left as it is.
        /// </summary>
        private void LoadGRCChargeItem(string adviceId)
        {
            if (_myStore.HasValue)
            {
                if (_myStore.ModeOfOperation == "C")
                {
                    _dstAdviceItemcharges = _DAL.GetGRCAdviceChargeItem(null, new FilterCriteria("GRCAdviceDocId = '" + EscapeSqlLiteral(adviceId) + "'"), null);
                }
            }
        }
        /// <summary>
        /// Converts a Compute result to decimal, treating a value that will not convert as 0.
        /// </summary>
        private decimal ToDecimal(object fieldValue)
        {
            return ((object)fieldValue).ToDecimal(0.00M);
        }
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted filter literal. For example,
        /// a'b becomes a''b. A null value stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion // Local auxillary methods
    }


}
