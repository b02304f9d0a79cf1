/*
 * Models one packet document, a header plus item rows that move stock from an outward stock point
 * to the logistics stock point for a chosen replenishment source. New_Data and Get_Data read rows
 * through the data access service into Load, which fills the fields and, for a new document,
 * reapplies the scheme and outward stock point remembered in static fields from earlier choices.
 * The Assign methods set the header, and they must run before items are added, since AddItem needs
 * the outward stock point. AddItem, UpdateQuantity and AddTransferOrderItem check goods return
 * advice pending quantities, stock-counting locks, sale-factor multiples and negative stock rules
 * before they change the PacketItems table. Save_Data writes everything in one data access call
 * and then turns the pseudo number into the final document number, while Post closes the document,
 * VoidPacket voids it and the authorization overrides decide which roles may act.
 */
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Net;

using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.Packet;
using NPOS.Types.MyStore;
using NPOS.Types.StockPoint;
using NPOS.Types.ItemMaster;
using NPOS.Types.Security;
using NPOS.Types.DocNumbering;
using NPOS.Types.StockAudit;
using NPOS.Types.Inventory;
using IXLEDEX.Packet.Business.Validators;
using IXLEDEX.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Data;
using IXLEDEX.DocNumbering.Business;
using IXLEDEX.Globalization;
using NPOS.Types.Terminal;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Packet.Business
{
	/// <summary>
	/// Header setters are mostly private, so callers change the outward stock point, the scheme and
	/// the replenishment source only through the Assign methods, which validate input and clear
	/// dependent data.
	/// </summary>
	[PacketValidator]
	[PessimisticEdit]
	public class PacketModel : RootBusinessObjectBase, IPacket
	{
		#region Members

		/// <summary>
		/// Document id, 0 for a document that has never been saved; Save_Data sets it from the id
		/// the data access layer returns, and new item rows copy it into PacketDocId.
		/// </summary>
		private int _id;
		private string _packetNo;
		private DateTime _packetDate;
		/// <summary>
		/// Holds the name the generator reports after LoadScheme, not the raw argument passed to
		/// AssignDocNumberingScheme.
		/// </summary>
		private string _currentDocNumberingScheme;
		private StockPointInfo _outStockPoint;
		private StockPointInfo _inStockPoint;
		private string _remarks;
		/// <summary>
		/// Read from the DataVersion column in Load and handed back unchanged to the data access
		/// Save call.
		/// </summary>
		private long _timestamp;
		private ReplenishmentSourceInfo _replenishmentSource;
		private int _creatorId;
		private string _creatorName;
		private DateTime _createdOn;
		private int _modifierId;
		private string _modifierName;
		private DateTime _modifiedOn;
		private MyStoreInfo _myStore;
		/// <summary>
		/// Working table of item rows; SerialNo values are display sequence numbers, renumbered
		/// 1..n on load and after removals.
		/// </summary>
		private PacketCollection.PacketItemsDataTable _packetItems;
		/// <summary>
		/// Highest PacketItemId seen in the table; new rows take the next value, so ids stay unique
		/// within this instance's table.
		/// </summary>
		private int _maxPacketItemId;
		private IDocNumberGenerator _docNumberGenerator;
		/// <summary>
		/// Queried per item to block additions while stock counting is in progress for it.
		/// </summary>
		private IOpenJournalAssortments _openJournalAssortments;
		private IPacketDataAccess _DAL;
		/// <summary>
		/// The three static fields are shared by every instance in the process: Load reuses the
		/// scheme and outward stock point for each new packet, and AssignReplenishmentSource reads
		/// the replenishment source id written by the most recent Load.
		/// </summary>
		private static string _lastSelectedDocumentScheme;
		private static int _lastSelectedOutWardStockPointId;
		private static string _lastSelectedReplenishmentSourceId;
		/// <summary>
		/// Module key passed to every rights lookup in the authorization overrides.
		/// </summary>
		private const string ModuleShortCode = "Packet";
		private Status _packetStatus;
		/// <summary>
		/// Nullable integer form of the GRTDocId column; _grtDocId holds the same column as a
		/// string.
		/// </summary>
		private int? _GRTDocId;
		/// <summary>
		/// Keyed by transfer order id; PopulateTaggedTransferOrders keeps the first number seen for
		/// an id.
		/// </summary>
		private Dictionary<string, string> _taggedTransferOrders;
		private PacketCreationMode _packetCreationMode;
		/// <summary>
		/// Wraps the single generator in a list because the static DocNumberGenerator helpers in
		/// New_Data and Save_Data take a collection.
		/// </summary>
		private List<IDocNumberGenerator> _docgenerator;

		#endregion

		public event EventHandler<InventoryPostedEventArgs> InventoryPosted;
		/// <summary>
		/// Checks for subscribers before invoking, so raising with no handlers attached does
		/// nothing.
		/// </summary>
		private void OnInventoryPosted(object sender, InventoryPostedEventArgs e)
		{
			if (InventoryPosted != null)
			{
				InventoryPosted(sender, e);
			}
		}

		/// <summary>
		/// Raised after AddItem, RemoveItem and RemoveAllItems; UpdateQuantity and
		/// AddTransferOrderItem change rows without raising it.
		/// </summary>
		public event EventHandler<PacketItemCollectionChangedEventArgs> PacketItemCollectionChanged;
		private void OnPacketItemCollectionChanged(object sender, PacketItemCollectionChangedEventArgs e)
		{
			if (PacketItemCollectionChanged != null)
			{
				PacketItemCollectionChanged(sender, e);
			}
		}

		#region Initialize

		// This method is called from the base class's constructor immediately after initialization of all business object members to their default values:
		protected override void Initialize()
		{
			// Services are resolved here, before any data loading, because Get_Data, Load and the
			// item methods use them from the first call on.
			_DAL = Unity.Instance.Resolve<IPacketDataAccess>();
			_openJournalAssortments = Unity.Instance.Resolve<IOpenJournalAssortments>();
			// An empty typed table exists from the start, so PacketItems and the Compute and
			// Select calls work before Load fills it.
			_packetItems = new PacketCollection.PacketItemsDataTable();
			_docNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
			_docgenerator = new List<IDocNumberGenerator>();
			// The list holds the same generator object that AssignDocNumberingScheme and Save_Data
			// use.
			_docgenerator.Add(_docNumberGenerator);
			_myStore = MyStoreInfo.Get();
			_taggedTransferOrders = new Dictionary<string, string>();
			// Starting mode; AssignReplenishmentSource and Load replace it.
			_packetCreationMode = PacketCreationMode.Adhoc;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Private setter: only Save_Data assigns the id, right after the first successful save.
		/// </summary>
		public int PacketDocId
		{
			get
			{
				return GetProperty<int>("PacketDocId", _id, 0);
			}
			private set
			{
				SetProperty("PacketDocId", ref _id, value);
			}
		}

		/// <summary>
		/// Set in Save_Data, first to a pseudo number before the save and then to the generated
		/// final number for new documents.
		/// </summary>
		public string PacketNo
		{
			get
			{
				return GetProperty<string>("PacketNo", _packetNo, "");
			}
			private set
			{
				SetProperty("PacketNo", ref _packetNo, value);
			}

		}

		/// <summary>
		/// Validated by DocumentDateValidator; the value is sent to the data access Save call and
		/// to GenerateNextNumber.
		/// </summary>
		[DocumentDateValidator()]
		public DateTime PacketDate
		{
			get
			{
				return GetProperty<DateTime>("PacketDate", _packetDate, DateTime.Now);
			}
			set
			{
				SetProperty("PacketDate", ref _packetDate, value);
			}
		}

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
		/// Up to 500 characters; failures use the Generic_NullableStringLength resource message.
		/// </summary>
		[StringLengthValidator(0, 500, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
		public string Remarks
		{
			get
			{
				return GetProperty<string>("Remarks", _remarks, "");
			}
			set
			{
				SetProperty("Remarks", ref _remarks, value);
			}

		}

		/// <summary>
		/// Changed only by AssignOutStockPoint or Load; every stock check and AddItem reads its
		/// StockPointId, so it must have a value before items are added.
		/// </summary>
		public StockPointInfo OutStockPoint
		{
			get
			{
				return GetProperty<StockPointInfo>("OutStockPoint", _outStockPoint, null);
			}
			private set
			{
				SetProperty("OutStockPoint", ref _outStockPoint, value);
			}
		}

		/// <summary>
		/// Load always sets this to the logistics stock point, whatever the document row holds;
		/// Save_Data sends its id.
		/// </summary>
		public StockPointInfo InStockPoint
		{
			get
			{
				return GetProperty<StockPointInfo>("InStockPoint", _inStockPoint, null);
			}
			private set
			{
				SetProperty("InStockPoint", ref _inStockPoint, value);
			}
		}

        /// <summary>
        /// Set only through AssignReplenishmentSource or Load; its PacketCreationMode string drives
        /// the packet's creation mode.
        /// </summary>
        public ReplenishmentSourceInfo ReplenishmentSource
		{
			get
			{
				return GetProperty<ReplenishmentSourceInfo>("ReplenishmentSource", _replenishmentSource, null);
			}
			private set
			{
				SetProperty("ReplenishmentSource", ref _replenishmentSource, value);
			}
		}

		/// <summary>
		/// No setter: rows change through the item methods; ItemRowValidator below is the row check
		/// named by RowValidator.
		/// </summary>
		[AutoCommit()]
		[DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.Deny)]
		[RowValidator("ItemRowValidator")]
		public PacketCollection.PacketItemsDataTable PacketItems
		{
			get
			{
				return GetProperty<PacketCollection.PacketItemsDataTable>("PacketItems", _packetItems, null);
			}
		}

		/// <summary>
		/// Derived in Load from the Status column: C gives Closed, O gives Open, V gives Void;
		/// other codes leave the previous value.
		/// </summary>
		public Status PacketStatus
		{
			get
			{
				return GetProperty<Status>("PacketStatus", _packetStatus, Status.Open);
			}
		}

		/// <summary>
		/// Null when the document row has no GRTDocId; CanEditPacket and CanDeletePacket query the
		/// database for this link instead of reading this property.
		/// </summary>
		public int? GRTDocId
		{
			get
			{
				return GetProperty<int?>("GRTDocId", _GRTDocId, default(int?));
			}
		}

		/// <summary>
		/// Returns the live dictionary, so entries added through PopulateTaggedTransferOrders
		/// appear here at once.
		/// </summary>
		public Dictionary<string, string> TaggedTransferOrders
		{
			get
			{

				return GetProperty<Dictionary<string, string>>("TaggedTransferOrders", _taggedTransferOrders, null);
			}
		}

		/// <summary>
		/// AssignReplenishmentSource and Load write the backing field directly, bypassing this
		/// setter.
		/// </summary>
		public PacketCreationMode PacketCreationMode
		{
			get
			{
				return GetProperty<PacketCreationMode>("PacketCreationMode", _packetCreationMode, PacketCreationMode.Adhoc);
			}
			set
			{
				SetProperty("PacketCreationMode", ref _packetCreationMode, value);
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Order matters: the same id returns early and keeps the items; an unknown id throws; a
		/// different id while rows exist and clearItems is false throws StockPointExistsException
		/// so the caller can confirm and call again with true. Example: point 3 with two rows, call
		/// (5, false) throws, call (5, true) clears both rows and sets 5.
		/// </summary>
		public void AssignOutStockPoint(int stockPointId, bool clearItems)
		{
			Guard.ArgumentMustBePositiveInteger(stockPointId, "stockPointId");

            //The Same stock point is Selected then exit
            if (OutStockPoint.HasValue && OutStockPoint.StockPointId == stockPointId) return;

            StockPointInfo stockPoint = null;

            // Looked up before the item check, so an invalid id is rejected even on an empty
            // packet.
            stockPoint = StockPointInfo.Get(stockPointId);
            if (!stockPoint.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_StockPoint_InvalidId"), stockPointId));
           
            //Added on OCT_05_2013 to avoid delay repln src grid update
            if (OutStockPoint.HasValue && PacketItems.Rows.Count > 0 && OutStockPoint.StockPointId != stockPointId && !clearItems)
                throw new StockPointExistsException("Out stock point is changed. Removing items.");

			// Items are cleared on every change, empty or not, since their stock checks were made
			// against the previous stock point; this also raises PacketItemCollectionChanged.
			RemoveAllItems();

			OutStockPoint = stockPoint;

            // Remembered so Load can preselect this stock point for the next new packet.
            _lastSelectedOutWardStockPointId = stockPointId;
		}

		/// <summary>
		/// Allowed only while the document is new; the scheme id is later sent with the save and
		/// used by GeneratePseudoNumber and GenerateNextNumber.
		/// </summary>
		public void AssignDocNumberingScheme(string schemeName)
		{
			Guard.ArgumentNotNullOrEmptyString(schemeName, "CurrentDocNumberingScheme");

			// Scheme can only assigned for new member
			if (!base.IsNew)
				throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_AssignmentNotPossibleInEditMode")));

			// The generator loads the scheme and the stored name is read back from it, so the
			// property reflects what the generator accepted.
			_docNumberGenerator.LoadScheme(schemeName);
			CurrentDocNumberingScheme = _docNumberGenerator.SchemeName;

			// Store the assigned doc scheme as last selected, so that it can used for future instantiation automatically
			_lastSelectedDocumentScheme = schemeName;
		}

        /// <summary>
        /// Used to set the replenishment source for the packet
        /// </summary>
        /// <param name="replenishmentSourceId">replenishment source id to set</param>
        /// <param name="overrideCharges">overrideCharges to true will make GP calculators to use the
        /// charges defined at packet item level.
        /// overrideCharges to false will make GP calculators to use the charges from base</param>
        public void AssignReplenishmentSource(string replenishmentSourceId, bool overrideCharges)
		{

            Guard.ArgumentMustBePositiveInteger(replenishmentSourceId, "replenishmentSourceId");

            // Blocks reassignment only when the document is saved, the static last-loaded source
            // id is set and the loaded row carried a GRTDocId; a saved packet with no goods return
            // link can still change source.
            if (!base.IsNew && !String.IsNullOrEmpty(_lastSelectedReplenishmentSourceId) && !String.IsNullOrEmpty(_grtDocId))//override --not allowed only if grt is passed
                throw new BLLException(AppContext.ResourceManager.GetString("Packet_ReplSource_CannotAssignInEditMode"));

            ReplenishmentSourceInfo repnSource = null;
			
			// Unknown ids throw before anything is assigned, so a failed call leaves the previous
			// source in place.
			repnSource = ReplenishmentSourceInfo.Get(replenishmentSourceId);
            if (!repnSource.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_ReplenishmentSource_InvalidId"), replenishmentSourceId));

			ReplenishmentSource = repnSource;


            // Mode is derived only for new packets: ADHOC gives Adhoc, AGAINST gives Against,
            // POLICY reads the PacketCreationMode policy, where ANY or ADHOC give Adhoc and
            // anything else Against. Any other source value leaves the mode unchanged. Example:
            // source "Policy", policy "any" becomes "ANY" and gives Adhoc.
            if (base.IsNew)
            {
                if (ReplenishmentSource.PacketCreationMode.ToUpper() == "ADHOC")
                    _packetCreationMode = PacketCreationMode.Adhoc;
                else if (ReplenishmentSource.PacketCreationMode.ToUpper() == "AGAINST")
                    _packetCreationMode = PacketCreationMode.Against;
                else if (ReplenishmentSource.PacketCreationMode.ToUpper() == "POLICY")
                {
                    string temp = DBValueToCLRConverter.ToString(PolicySettingReader.Read("PacketCreationMode"), "").ToUpper();
                    if (temp == "ANY")
                        _packetCreationMode = PacketCreationMode.Adhoc;
                    else
                        _packetCreationMode = temp == "ADHOC" ? PacketCreationMode.Adhoc : PacketCreationMode.Against;
                }
                // The backing field was written directly above, so the change notification is
                // raised here by hand, once per call.
                OnPropertyChanged("PacketCreationMode");
            }
		}


		/// <summary>
		/// Scans one sale-factor unit with stock checks enforced and no advice. Example: an item
		/// with SaleFactor 6 adds quantity 6 per scan.
		/// </summary>
		public void AddItem(string barCode)
		{
			Guard.ArgumentNotNullOrEmptyString(barCode, "BarCode");

            ItemInfo itemInfo = ItemInfo.Get(barCode);
            decimal qty = itemInfo.SaleFactor;

            AddItem(barCode, qty, false, null);

        }

        /// <summary>
        /// All checks run before any row is touched, so a thrown exception leaves the table
        /// unchanged; rows with the same barcode (and the same advice, when one is given) are
        /// merged by adding quantities.
        /// </summary>
        public void AddItem(string barCode, decimal quantity, bool ignoreStock, string GRTAdviceDocId)
        {
            #region Pre validation

            // Required first because the stock lookups below use the outward stock point id.
            if (!OutStockPoint.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Packet_ItemAdditionNotPossibleWithoutStockPoint")));

            ItemInfo itemInfo = ItemInfo.Get(barCode);
            if (!itemInfo.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Packet_InvalidBarCode"), barCode));

            // Items under an open stock count cannot be added at all, whatever ignoreStock says.
            bool stockCountCheck = _openJournalAssortments.IsStockCountingInProgress(itemInfo.ItemId);
            if (stockCountCheck)
                throw new BLLException(string.Format("Stock counting is in progress for the item '{0}({1})', can not add.", itemInfo.Name, barCode));

            // When the policy is on, the quantity must divide evenly by the sale factor. Example:
            // SaleFactor 6, quantity 10 leaves 4 and throws; quantity 12 passes.
            if (Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            {
                if (quantity % itemInfo.SaleFactor != 0)
                    throw new BLLException(String.Format("Quantity must be a multiple of the sale factor ('{0}') for this item.", itemInfo.SaleFactor));
            }

            string pretransferItemId = "";
            string pretransferDocNo = "";
            // Only this check treats "0" as no advice; the row lookup and the advice fields
            // further down test for an empty string only.
            if (!string.IsNullOrEmpty(GRTAdviceDocId) && GRTAdviceDocId != "0")
            {
                // The filter matches the scanned code against either the barcode or the item id,
                // with quotes doubled by ToFilterValue.
                DataSet ds = _DAL.GetPendingPacketQty(null,
                    new FilterCriteria("GRTAdviceDocId ='" + ToFilterValue(GRTAdviceDocId) + "' and (Barcode = '" + ToFilterValue(barCode) + "' or ItemId = '" + ToFilterValue(barCode) + "')"),
                    null);
                if (ds.Tables[0].Rows.Count == 0)
                    throw new BLLException(String.Format("Item '{0}' does not belong to selected GRT advice.", barCode));

                // The first matching row supplies the pending quantity and the advice item id and
                // number stored on a new row.
                decimal pending = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["PacketPending"], 0);
                pretransferItemId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["GRTAdviceItemId"], "");
                pretransferDocNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["GRTAdviceDocNo"], "");

                // Sums quantities already in this packet for the same advice and barcode. Example:
                // pending 10, already added 4, scanning 7 gives 11, which is over 10, so it throws
                // and reports 6 as still pending.
                decimal alreadyAdded = DBValueToCLRConverter.ToDecimal(_packetItems.Compute("Sum(Qty)", "GRTAdviceDocId = '" + GRTAdviceDocId + "' and Barcode = '" + barCode + "'"), 0);

                if (pending == 0)
                    throw new BLLException("No item is pending for the selected GRT advice.");

                if (quantity + alreadyAdded > pending)
                    throw new BLLException(string.Format("Quantity scanned ({0}) is higher than the pending packet quantity ({1}) for item '{2}'.", quantity, pending - alreadyAdded, barCode));
            }
            #endregion

            //to make sure that we take scanner read for Multi barcodes per item scenario
            barCode = itemInfo.Barcode;

            //Negative Stock Check..Change
            if (itemInfo.IsInventoryItem)
            {
                // Stock is read at the outward stock point; a missing stock record fails unless
                // ignoreStock is set.
                ItemStockInfo stockQty = ItemStockInfo.Get(itemInfo.ItemId, OutStockPoint.StockPointId);
                if (!stockQty.HasValue && !ignoreStock)
                    throw new ItemInsufficientStockException(barCode, 0, String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), barCode));



                // Sums every row with this barcode, across all advices, since they draw on the
                // same stock.
                decimal totalScannedQty = GetTotalQtyofScannedItemInCurrentDocumentByBarcode(barCode);
                int savedStockPointId = 0;
                // The saved quantity for this item in this document is added back only when the
                // saved document used the same outward stock point; savedStockPointId stays 0 for
                // a new packet.
                decimal? savedQty = GetSavedQty(itemInfo, out savedStockPointId);
                savedQty = savedQty == null ? 0 : savedQty;

                //Negative Stock Check 
                decimal availableStockInHand;
                // Example: stock 20, saved 5 at the same point, 8 already in the table gives 17
                // available; if the saved point differs it gives 12.
                if (OutStockPoint.StockPointId == savedStockPointId)
                    availableStockInHand = stockQty.StockInHand + savedQty.Value - totalScannedQty;
                else
                    availableStockInHand = stockQty.StockInHand - totalScannedQty;

                //check against the incoming qty
                string negativeStockMode = DeriveNegativeStockMode(itemInfo);
                // Stop always throws when short, Warn throws unless ignoreStock is set, Ignore
                // passes; a mode string matching none of these also passes. Example: 17 available,
                // quantity 20 under Stop throws.
                if (negativeStockMode == "Stop")
                {
                    if (availableStockInHand < quantity)
                        throw new ItemInsufficientStockException(barCode, stockQty.StockInHand, String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), availableStockInHand));
                }
                else if (negativeStockMode == "Warn")
                {
                    if (availableStockInHand < quantity && !ignoreStock)
                        throw new ItemInsufficientStockException(barCode, stockQty.StockInHand, String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), availableStockInHand));
                }
                else if (negativeStockMode == "Ignore")
                {
                    //do nothing. allow negative stock
                }

            }
            //End Negative Stock Check


            int serialNo = 0;
			using (base.BusinessCodeContext)
			{
                PacketCollection.PacketItemsRow packetItem;
                PacketCollection.PacketItemsRow[] packetItems = null;
                // Without an advice, any row with the barcode is merged into; with one, the advice
                // must match too, so the same item from two advices stays in separate rows.
                if (string.IsNullOrEmpty(GRTAdviceDocId))
                    packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("Barcode = '" + barCode + "'");
                else
                    packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("Barcode = '" + barCode + "' and GRTAdviceDocId = '" + GRTAdviceDocId + "'");

                // Next serial is the current maximum plus one; an empty table computes null, which
                // converts to 0, so the first row gets 1.
                int rno = DBValueToCLRConverter.ToInt(_packetItems.Compute("Max(SerialNo)", ""), 0);

                if (packetItems.Length == 0)
				{
					packetItem = _packetItems.NewPacketItemsRow();
                    packetItem.SerialNo = serialNo = rno + 1;
					// _id is 0 on a new packet; the save call supplies the real document id.
					packetItem.PacketDocId = _id;
                    // Pre-increment keeps new ids above every id loaded from the database.
                    packetItem.PacketItemId = ++_maxPacketItemId;
                    packetItem.ItemId = DBValueToCLRConverter.ToString(itemInfo.ItemId, "");
                    // Stores the item's own barcode, so rows use the same barcode that the merge
                    // lookup and stock sums filter on.
                    packetItem.Barcode = DBValueToCLRConverter.ToString(itemInfo.Barcode, "");
					packetItem.ItemName = DBValueToCLRConverter.ToString(itemInfo.Name, "");
					packetItem.Qty = quantity;
					packetItem.Division = itemInfo.Division;
					packetItem.Section = itemInfo.Section;
					packetItem.Department = itemInfo.Department;
					packetItem.Article = itemInfo.Article;
					packetItem.Cat1 = itemInfo.Cat1;
					packetItem.Cat2 = itemInfo.Cat2;
					packetItem.Cat3 = itemInfo.Cat3;
					packetItem.Cat4 = itemInfo.Cat4;
					packetItem.Cat5 = itemInfo.Cat5;
                    packetItem.Cat6 = itemInfo.Cat6;
                    // Stored as 1 or 0; UpdateQuantity tests this column with greater than 0.
                    packetItem.IsInventoryItem = (itemInfo.IsInventoryItem ? 1 : 0);
                    packetItem.SaleFactor = itemInfo.SaleFactor;
                    if (!string.IsNullOrEmpty(GRTAdviceDocId))
                    {
                        packetItem.GRTAdviceDocId = GRTAdviceDocId;
                        packetItem.GRTAdviceItemId = pretransferItemId;
                        packetItem.GRTAdviceDocNo = pretransferDocNo;
                    }
                    _packetItems.AddPacketItemsRow(packetItem);
				}
				else
				{
					// Merging adds to the first matched row only and keeps its SerialNo and advice
					// fields.
					packetItems[0].Qty = DBValueToCLRConverter.ToDecimal(packetItems[0].Qty + quantity, 0.00m);
                }
			}

            // Raised on both paths, whether a row was added or merged.
            OnPacketItemCollectionChanged(this, new PacketItemCollectionChangedEventArgs());
        }

        /// <summary>
        /// Zero or negative serials are ignored; any row with the serial is removed.
        /// </summary>
        public void RemoveItem(int serialNo)
        {
            if (serialNo <= 0) return;

            PacketCollection.PacketItemsRow[] packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("SerialNo = " + serialNo);
            using (base.BusinessCodeContext)
            {
                foreach (PacketCollection.PacketItemsRow packetItem in packetItems)
                    _packetItems.Rows.Remove(packetItem);
                // AcceptChanges marks every remaining row Unchanged, so row states no longer show
                // which rows were added or edited since loading.
                _packetItems.AcceptChanges();
            }

            // Renumbering keeps serials contiguous. Example: removing serial 2 from 1, 2, 3 leaves
            // 1, 2.
            ResequenceItems();

            OnPacketItemCollectionChanged(this, new PacketItemCollectionChangedEventArgs());
        }

        /// <summary>
        /// Raises PacketItemCollectionChanged even when the table was already empty;
        /// AssignOutStockPoint relies on this on every stock point change.
        /// </summary>
        public void RemoveAllItems()
        {
            using (base.BusinessCodeContext)
            {
                _packetItems.Clear();
            }
            _packetItems.AcceptChanges();

            OnPacketItemCollectionChanged(this, new PacketItemCollectionChangedEventArgs());
        }

        /// <summary>
        /// Reads Barcode and Qty from the row and checks them against the current outward stock
        /// point.
        /// </summary>
        public RowValidationResults ItemRowValidator(DataRow drow, out string reason)
		{
			reason = "";
			return IsPacketItemValid(OutStockPoint.StockPointId, DBValueToCLRConverter.ToString(drow["Barcode"], ""), DBValueToCLRConverter.ToNullableDecimal(drow["Qty"]), out reason);
		}

		/// <summary>
		/// Returns true when within the threshold and false with a reason when crossed. The base
		/// date is the latest StlmFor of status S settlements, or the store's operation start date
		/// when none exist. Example: threshold 3, last settlement 5 days ago gives 5 &gt; 3, so
		/// false.
		/// </summary>
		public bool IsSettlementThresholdCrossed(out string reason)
		{
			reason = "";
			TimeSpan diffVal = new TimeSpan();
            DateTime currentDate = AppContext.CurrentDate;
			int thresholdDays = System.Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));

			string criteria = "Status = 'S'";

			DataSet ds = _DAL.GetSettlementData(
			 new ColumnList("MAX(StlmFor) as StlmFor"),
			 new FilterCriteria(criteria), null);

			// A MAX aggregate always returns one row, null when nothing matched, which is why row
			// 0 is read without a count check.
			if (ds.Tables[0].Rows[0]["StlmFor"] == DBNull.Value)
				diffVal = currentDate - _myStore.OperationStartDate;
			else
				diffVal = currentDate - DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["StlmFor"], currentDate);

			// TimeSpan.Days counts whole days only, so 3 days and 23 hours counts as 3.
			if (diffVal.Days > thresholdDays)
			{
				reason = String.Format(String.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), thresholdDays));
				return false;
			}
			return true;

		}

		/// <summary>
		/// A new packet (id 0) is checked against the current business date; a saved one against
		/// its PacketDate. True when any S or Z settlement covers that date or a later one.
		/// </summary>
		public bool IsPacketDateSettled()
		{
            DateTime packetDate = _id == 0 ? AppContext.CurrentDate : PacketDate;
			DataSet ds;
			ds = _DAL.GetSettlementData(null,
                new FilterCriteria("Status in ('S', 'Z') AND StlmFor > = " + Utilities.CreateSQLDateString(packetDate, false)), null);
			if (ds.Tables[0].Rows.Count > 0)
				return true;

			return false;
		}

		/// <summary>
		/// Editing is refused once the database links this document to a goods return;
		/// AddMemberAuthorizationRulesForInstance uses this to mark the instance read-only.
		/// </summary>
		public bool CanEditPacket(out string reason)
		{
			reason = "";
            bool allow = true;

			DataSet ds = _DAL.GetPacketDocuments(null, new FilterCriteria("PacketId = " + PacketDocId + " and GRTDocId is not null"), null);
			if (ds.Tables[0].Rows.Count > 0)
			{
				reason = AppContext.ResourceManager.GetString("Packet_Edit_Check");
                return false;

			}

            return allow;
		}

		/// <summary>
		/// Checks run in order (goods return link, then void, then closed) on the first matching
		/// row only; a document with no row is allowed.
		/// </summary>
		public bool CanDeletePacket(out string reason)
		{
			reason = "";
            bool allow = true;

			int? grtDocId = null;
			string voidStatus = "";

			DataSet ds = _DAL.GetPacketDocuments(null, new FilterCriteria("PacketId = " + PacketDocId), null);
			if (ds.Tables[0].Rows.Count > 0)
			{
				grtDocId = DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["GRTDocId"]);
				voidStatus = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Status"], "");
			}

			if (grtDocId != null)
			{
				reason = AppContext.ResourceManager.GetString("Packet_Delete_Check");
                return false;
			}

            if (voidStatus.ToUpper()== "V")
            {
                reason = "Packet which is made void cannot be deleted.";
                return false;
            }

            if (voidStatus.ToUpper() == "C")
            {
                reason = "Closed packets cannot be deleted.";
                return false;
            }

            return allow;
		}

		/// <summary>
		/// The message is filled only when locked; format item {5} is the document number, so the
		/// placeholders are not in argument order.
		/// </summary>
		public bool IsLocked(string signature, out string message)
		{
			LockInfo lockInfo = GetLockState(signature);

            message = String.Empty;

			if (lockInfo.IsLocked)
				message = String.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.",
					lockInfo.LockedDocumentTypeDisplay, lockInfo.LockReason, lockInfo.User, lockInfo.Terminal, lockInfo.LockTime.Value.ToString(AppContext.ShortDateTimeFormat),lockInfo.LockedDocumentNo);

			return lockInfo.IsLocked;

		}

        /// <summary>
        /// Checks run in order and the first failure sets the reason: Post right, read-only,
        /// unsaved, not Open, unsaved changes, then a lock. A lock held from this same machine name
        /// does not block posting.
        /// </summary>
        public bool CanPost(out string failureReason)
        {
            failureReason = String.Empty;

            if (!AuthorizationRules.IsExecuteAllowed("Post"))
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString("Generic_InsufficientRightsForPosting"));
                return false;
            }

            if (IsReadOnly)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedForReadOnlyInstance"));
                return false;
            }

            if (this.IsNew)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedBeforeSave"));
                return false;
            }

            if (PacketStatus != Status.Open)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted"));
                return false;
            }

            if (IsDirty)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedBeforeSave"));
                return false;
            }

			// Check whether the packet is locked by someone else in NetPositive
			string lockSignature = LockedDocumentTypes.Packet + "_" + PacketDocId;
			LockInfo lockInfo = GetLockState(lockSignature);
			if (lockInfo.IsLocked && lockInfo.Terminal != Environment.MachineName)
			{
				failureReason = String.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.",
					lockInfo.LockedDocumentTypeDisplay, lockInfo.LockReason, lockInfo.User, lockInfo.Terminal, lockInfo.LockTime.Value.ToString(AppContext.ShortDateTimeFormat),
					lockInfo.LockedDocumentNo);

				return false;
			}

            return true;
        }

        /// <summary>
        /// Closes the saved packet (status 'C'), after which a goods return can take it.
        /// </summary>
        public void Post()
        {
            string reason;
            // Checked again here so a direct call to Post follows the same rules as the user
            // interface.
            if (!CanPost(out reason))
                throw new BLLException(reason);

            BusinessUserBase user = AppContext.User as BusinessUserBase;
            // Records 0 as the closer when the current user is not a BusinessUserBase or has no
            // id.
            int closedBy = (user == null) ? 0 : user.UserId.GetValueOrDefault();
            _DAL.CloseDocument(PacketDocId, AppContext.CurrentDate, closedBy);

            // Called only after CloseDocument has returned without error.
            Refresh();
        }

		public void PopulateTaggedTransferOrders(string transferOrderId,string transferOrderNo)
		{
			// Duplicate ids are skipped rather than replacing the stored number.
			if(!_taggedTransferOrders.ContainsKey(transferOrderId))
				_taggedTransferOrders.Add(transferOrderId, transferOrderNo);

		}

        /// <summary>
        /// Applies the same advice pending checks as AddItem but skips the stock point,
        /// stock-count, sale-factor and negative stock checks; it assigns no SerialNo and raises no
        /// event, and ResequenceItems or Load renumber rows later.
        /// </summary>
        public void AddTransferOrderItem(string GRTAdviceDocId, string barcode, decimal qty)
        {
            DataSet ds = _DAL.GetPendingPacketQty(null,
                                    new FilterCriteria("GRTAdviceDocId ='" + ToFilterValue(GRTAdviceDocId) + "' and (Barcode = '" + ToFilterValue(barcode) + "' or ItemId = '" + ToFilterValue(barcode) + "')"),
                                    null);
            if (ds.Tables[0].Rows.Count == 0)
                throw new BLLException(String.Format("Item '{0}' does not belong to selected GRT advice.", barcode));

            decimal pending = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["PacketPending"], 0);
            string GRTAdItemId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["GRTAdviceItemId"], "");

            // Example: pending 10, rows already holding 6, qty 5 gives 11, which is over 10, so it
            // throws and reports 4 as remaining.
            decimal alreadyAdded = DBValueToCLRConverter.ToDecimal(_packetItems.Compute("Sum(Qty)", "GRTAdviceDocId = '" + GRTAdviceDocId + "' and Barcode = '" + barcode + "'"), 0);

            if (pending == 0)
                throw new BLLException("No item is pending for the selected GRT advice.");

            if (qty + alreadyAdded > pending)
                throw new BLLException(String.Format("Quantity scanned({0}) is higher than the pending packet quantity ({1}) for item '{2}'.", qty, pending - alreadyAdded, barcode));


            using (base.BusinessCodeContext)
            {
                PacketCollection.PacketItemsRow packetItem;
                // Matches on the barcode as passed, while a new row stores the item's own barcode
                // from ItemInfo.
                PacketCollection.PacketItemsRow[] packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("Barcode = '" + barcode + "' and GRTAdviceDocId = '" + GRTAdviceDocId + "'");

                if (packetItems.Length == 0)
                {
                    ItemInfo itemInfo = ItemInfo.Get(barcode);
                    packetItem = _packetItems.NewPacketItemsRow();
                    packetItem.PacketDocId = _id;
                    packetItem.PacketItemId = ++_maxPacketItemId;
                    packetItem.ItemId = DBValueToCLRConverter.ToString(itemInfo.ItemId, "");
                    packetItem.Barcode = DBValueToCLRConverter.ToString(itemInfo.Barcode, "");
                    packetItem.ItemName = DBValueToCLRConverter.ToString(itemInfo.Name, "");
                    packetItem.Qty = qty;
                    packetItem.Division = itemInfo.Division;
                    packetItem.Section = itemInfo.Section;
                    packetItem.Department = itemInfo.Department;
                    packetItem.Article = itemInfo.Article;
                    packetItem.Cat1 = itemInfo.Cat1;
                    packetItem.Cat2 = itemInfo.Cat2;
                    packetItem.Cat3 = itemInfo.Cat3;
                    packetItem.Cat4 = itemInfo.Cat4;
                    packetItem.Cat5 = itemInfo.Cat5;
                    packetItem.Cat6 = itemInfo.Cat6;
                    packetItem.IsInventoryItem = (itemInfo.IsInventoryItem ? 1 : 0);
                    packetItem.SaleFactor = itemInfo.SaleFactor;
                    packetItem.GRTAdviceItemId = GRTAdItemId;
                    packetItem.GRTAdviceDocId = GRTAdviceDocId;
                    _packetItems.AddPacketItemsRow(packetItem);
                }
                else
                {
                    // Merging adds to the first matching row for this advice and barcode.
                    packetItems[0].Qty = DBValueToCLRConverter.ToDecimal(packetItems[0].Qty + qty, 0.00m);
                }
            }
        }


        /// <summary>
        /// Returns the first row with the barcode, or throws when none exists.
        /// </summary>
        public PacketCollection.PacketItemsRow FindItem(string barcode)
        {

            PacketCollection.PacketItemsRow[] packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("Barcode = '" + barcode + "'");
            if (packetItems.Length == 0)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Packet_BarCodeNotFound")));
            return packetItems[0];

        }

        /// <summary>
        /// Replaces the row quantity rather than adding to it, so the advice check compares the new
        /// quantity alone with pending. Example: pending 10 allows 10 and rejects 11.
        /// </summary>
        public void UpdateQuantity(string barCode, decimal quantity, bool ignoreStock, string GRTAdviceDocId)
        {
            PacketCollection.PacketItemsRow[] packetItems = null;
            if (!string.IsNullOrEmpty(GRTAdviceDocId))
                packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("Barcode = '" + barCode + "' and GRTAdviceDocId ='" + GRTAdviceDocId + "'");
            else
                packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("Barcode = '" + barCode + "'");

            if (packetItems.Length == 0)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Packet_BarCodeNotFound")));


            // Uses the sale factor stored on the row, not a fresh item lookup.
            if (Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            {
                if (quantity % packetItems[0].SaleFactor != 0)
                    throw new BLLException(String.Format("Quantity must be a multiple of the sale factor ('{0}') for this item.", packetItems[0].SaleFactor));
            }

            if (!string.IsNullOrEmpty(GRTAdviceDocId))
            {
                DataSet ds = _DAL.GetPendingPacketQty(null,
                    new FilterCriteria("GRTAdviceDocId ='" + ToFilterValue(GRTAdviceDocId) + "' and (Barcode = '" + ToFilterValue(barCode) + "' or ItemId = '" + ToFilterValue(barCode) + "')"),
                    null);
                if (ds.Tables[0].Rows.Count == 0)
                    throw new BLLException(String.Format("Item '{0}' does not belong to selected GRT advice.", barCode));

                decimal pending = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["PacketPending"], 0);

                if (pending == 0)
                    throw new BLLException("No item is pending for the selected GRT advice.");

                if (quantity > pending)
                    throw new BLLException(string.Format("Quantity scanned({0}) is higher than the pending packet quantity ({1}) for item '{2}'.", quantity, pending, barCode));
            }

            //Negative Stock Check..Change
            if (packetItems[0].IsInventoryItem > 0)
            {
                // A missing stock record fails unless ignoreStock is set.
                ItemStockInfo stockqty = ItemStockInfo.Get(packetItems[0].ItemId, OutStockPoint.StockPointId);
                if (!stockqty.HasValue && !ignoreStock)
                    throw new ItemInsufficientStockException(barCode, 0, String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), barCode));

                ItemInfo item = ItemInfo.Get(barCode);
                string negativeStockMode = DeriveNegativeStockMode(item);

                decimal totalScannedQty = GetTotalQtyofScannedItemInCurrentDocumentByBarcode(barCode);
                int savedStockPointId = 0;
                decimal? savedQty = GetSavedQty(item, out savedStockPointId);
                savedQty = savedQty == null ? 0 : savedQty;

                //Negative Stock Check 
                decimal availableStockInHand;
                // Available is stock plus saved quantity at the same stock point, without
                // subtracting quantities in the table. Example: stock 20, saved 5 at the same
                // point gives 25; quantity 30 under Stop throws.
                if (OutStockPoint.StockPointId == savedStockPointId)
                    availableStockInHand = stockqty.StockInHand + savedQty.Value;
                else
                    availableStockInHand = stockqty.StockInHand;


                if (negativeStockMode == "Stop")
                {
                    if (availableStockInHand < quantity)
                        throw new ItemInsufficientStockException(barCode, stockqty.StockInHand, String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), stockqty.StockInHand));
                }
                else if (negativeStockMode == "Warn")
                {
                    if (availableStockInHand < quantity && !ignoreStock)
                        throw new ItemInsufficientStockException(barCode, stockqty.StockInHand, String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), stockqty.StockInHand));
                }
                else if (negativeStockMode == "Ignore")
                {
                    //do nothing. allow negative stock
                }

            }
            //End Negative Stock Check

            using (base.BusinessCodeContext)
            {
                // Only reached when every check above passed.
                packetItems[0].Qty = quantity;
            }
        }

        /// <summary>
        /// Returns the first row's quantity for the barcode, or 0 when absent; other rows with the
        /// same barcode are not summed.
        /// </summary>
        public decimal GetItemQtyinPacket(string barcode)
        {
            PacketCollection.PacketItemsRow[] packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("Barcode = '" + barcode + "'");
            if (packetItems.Length == 0)
                return 0;
            else
                return packetItems[0].Qty;
        }

        /// <summary>
        /// Reads the saved header and saved item rows for this document id. savedStockPointId is
        /// the saved outward stock point or 0; the result is the first saved row's quantity for the
        /// item, or null when it has none, as on a new packet.
        /// </summary>
        public decimal? GetSavedQty(ItemInfo item, out int savedStockPointId)
        {
            DataSet packetDataSet = _DAL.GetPacketDocuments(null, new FilterCriteria("PacketId = " + PacketDocId), null);
            DataSet packetItemsDataSet = _DAL.GetPacketItems(null, new FilterCriteria("PacketDocId = " + PacketDocId + 
                " and ItemId = '" + ToFilterValue(item.ItemId) + "'"), null);

            savedStockPointId = 0;

            if (packetDataSet.Tables[0].Rows.Count > 0)
            {
                savedStockPointId = DBValueToCLRConverter.ToInt(packetDataSet.Tables[0].Rows[0]["OutStockPointId"],0);
            }

            decimal? savedQty = null;
            if (packetItemsDataSet.Tables[0].Rows.Count > 0)
            {
                savedQty = DBValueToCLRConverter.ToDecimal(packetItemsDataSet.Tables[0].Rows[0]["Qty"], 0);
            }

            return savedQty;
        }


        /// <summary>
        /// Compares each advice-linked row with the current pending quantity in the database and
        /// collects PacketItemIds whose quantity exceeds it. Example: pending 3, row holds 5, so
        /// that id is returned.
        /// </summary>
        public List<int> ValidateTransferOrderItems()
        {
            List<int> listOfInvalidPacketItemIds = new List<int>();

            var packetItems = _packetItems.Select("GRTAdviceItemId is not null");
            foreach (PacketCollection.PacketItemsRow packetItem in packetItems)
            {
                DataSet ds = _DAL.GetPendingPacketQty(new ColumnList("PacketPending"),
                                                       new FilterCriteria("GRTAdviceItemId = '" + ToFilterValue(packetItem.GRTAdviceItemId) + "'"),
                                                       null);
                // An advice item with no pending row ends the scan and returns the ids collected
                // so far.
                if (ds.Tables[0].Rows.Count == 0)
                    return listOfInvalidPacketItemIds;

                decimal qty = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["PacketPending"], 0);

                if (qty < packetItem.Qty)
                    listOfInvalidPacketItemIds.Add(packetItem.PacketItemId);

            }

            return listOfInvalidPacketItemIds;



        }

        #region User Audit - Where Created, Where modified etc

        /// <summary>
        /// Audit values: Load fills them for saved documents and Save_Data passes them to the data
        /// access call.
        /// </summary>
        public int CreatorId
		{
			get { return GetProperty<int>("CreatorId", _creatorId, 0); }
			set { SetProperty("CreatorId", ref _creatorId, value); }
		}

		public string CreatorName
		{
			get { return GetProperty<string>("CreatorName", _creatorName, ""); }
			set { SetProperty("CreatorName", ref _creatorName, value); }
		}

		public DateTime CreatedOn
		{
			get { return GetProperty<DateTime>("CreatedOn", _createdOn, AppContext.CurrentDate); }
			set { SetProperty("CreatedOn", ref _createdOn, value); }
		}

		public int ModifierId
		{
			get { return GetProperty<int>("ModifierId", _modifierId, 0); }
			set { SetProperty("ModifierId", ref _modifierId, value); }
		}

		public string ModifierName
		{
			get { return GetProperty<string>("ModifierName", _modifierName, ""); }
			set { SetProperty("ModifierName", ref _modifierName, value); }
		}

		public DateTime ModifiedOn
		{
			get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, AppContext.CurrentDate); }
			set { SetProperty("ModifiedOn", ref _modifiedOn, value); }
		}

		#endregion
		#endregion

		#region Authorization Rules

		/// <summary>
		/// Qty in PacketItems is editable by roles with either edit or create rights; Print, Void
		/// and Post rights come from the second rights reader.
		/// </summary>
		protected override void AddMemberAuthorizationRulesForType()
		{
			IModuleRightsReader acm = Unity.Instance.Resolve<IModuleRightsReader>();

			#region PacketItems
			List<string> createAllowed = acm.GetCreateAllowedRoles(ModuleShortCode);
            List<string> editAllowed = acm.GetEditAllowedRoles(ModuleShortCode);
            // The two calls grant the same column to two role lists, adding together.
            AuthorizationRules.AllowEditColumn("PacketItems", "Qty", editAllowed.ToArray());
            AuthorizationRules.AllowEditColumn("PacketItems", "Qty", createAllowed.ToArray());

            #endregion

            INPOSModuleRightsReader cmr = Unity.Instance.Resolve<INPOSModuleRightsReader>();
            List<string> printAllowed = cmr.GetPrintAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Print", printAllowed.ToArray());

            List<string> voidAllowed = cmr.GetVoidAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Void", voidAllowed.ToArray());

            List<string> postAllowed = cmr.GetPostAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowExecute("Post", postAllowed.ToArray());
        }

		/// <summary>
		/// Runs per instance: a document linked to a goods return becomes read-only with the reason
		/// from CanEditPacket.
		/// </summary>
		protected override void AddMemberAuthorizationRulesForInstance()
		{
            string reason = String.Empty;

            if (!CanEditPacket(out reason))
                AuthorizationRules.InstanceMarkReadOnly(reason);

		}

		/// <summary>
		/// Type-wide create, get, edit and delete rights, all read for the same module key.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
		{
            IModuleRightsReader acm = Unity.Instance.Resolve<IModuleRightsReader>();

            //Custom Rights
            List<string> createAllowed = acm.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(PacketModel), createAllowed.ToArray());

			List<string> getAllowed = acm.GetGetAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowGet(typeof(PacketModel), getAllowed.ToArray());

			List<string> editAllowed = acm.GetEditAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowEdit(typeof(PacketModel), editAllowed.ToArray());

			List<string> deleteAllowed = acm.GetDeleteAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowDelete(typeof(PacketModel), deleteAllowed.ToArray());
		}

        /// <summary>
        /// Fills the reason only when the Print right is missing.
        /// </summary>
        public bool CanPrint(out string reason)
        {
            reason = String.Empty;
            if (!AuthorizationRules.IsExecuteAllowed("Print"))
            {
                reason = String.Format(AppContext.ResourceManager.GetString("Generic_InsufficientRightsForPrinting"));
                return false;
            }

            return true;
        }

        public bool CanVoid()
        {
            // Returns only the rights check; the packet's state is not examined.
            return AuthorizationRules.IsExecuteAllowed("Void");
        }

        /// <summary>
        /// Voids the packet (spPacketVoid). A packet posts no stock, so no item fails and both
        /// tables come back empty.
        /// </summary>
        public bool VoidPacket(int packetId, out DataTable errorItems, out DataTable nonInventoryItems)
        {
            // Both out tables are created empty and returned that way; the packetId argument, not
            // PacketDocId, selects the document, and the result is true whenever the call returns.
            errorItems = new DataTable();
            nonInventoryItems = new DataTable();
            _DAL.VoidPacket(packetId);
            return true;
        }

		#endregion

		#region DataAccessEventOverrides

		protected override void New_Data()
		{
            // The criteria 1 = 2 match no rows, so Get_Data gets an empty schema, adds a blank row
            // for the new document and Load reads defaults from it.
            Get_Data(new FilterCriteria("1 = 2"));
			IXLEDEX.DocNumbering.Business.DocNumberGenerator.ResetFlag(this._docgenerator);
		}

        /// <summary>
        /// Saved documents must still exist; a new one keeps docId 0, so its item query asks for
        /// PacketDocId = 0.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            int docId = 0;
            DataSet packetDS = _DAL.GetPacketDocuments(null, criteria, null);

            if (!(IsNew))
            {
                if (packetDS.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }

            if (IsNew)
            {
                DataRow dr = packetDS.Tables[0].NewRow();
                // The blank row gives Load a row whose columns all hold DBNull, so every converter
                // falls back to its default.
                packetDS.Tables[0].Rows.Add(dr);
            }
            else
            {
                docId = DBValueToCLRConverter.ToInt(packetDS.Tables[0].Rows[0]["PacketId"], 0);
            }

            DataSet packetItemDS = _DAL.GetPacketItems(null, new FilterCriteria("PacketDocId = " + docId), null);
            Load(packetDS, packetItemDS);

        }

        /// <summary>
        /// Passes columns, criteria and sort order straight to the data access layer.
        /// </summary>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetPacketDocuments(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Loads first so PacketDocId and the delete checks refer to the document being deleted;
        /// then the state checks, then the lock check, and only then the delete.
        /// </summary>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            Get_Data(criteria);

            string reason;
            if (!CanDeletePacket(out reason))
                throw new BLLException(reason);

            // Check whether the packet is locked by someone else in NetPositive
            string lockSignature = LockedDocumentTypes.Packet + "_" + PacketDocId;
            string message = string.Empty;
            // Unlike CanPost, any lock blocks here, including one held from this machine.
            if (IsLocked(lockSignature, out message))
                throw new BLLException(message);

            _DAL.Delete(PacketDocId);
        }

        
        /// <summary>
        /// A new document gets a pseudo number before the save; after the save it is turned into
        /// the final number, then the id is stored and the number cache cleared.
        /// </summary>
        protected override void Save_Data()
        {
            if (this.IsNew)
                this.PacketNo = _docNumberGenerator.GeneratePseudoNumber();

            int docId;
            Dictionary<int, string> failedItemIds = null;
		
            // Creation mode is sent as Adhoc or Against Order, and the terminal is looked up by
            // this machine's name.
            docId = _DAL.Save(this.PacketDocId, this.PacketNo, this.PacketDate, OutStockPoint.StockPointId,
                    InStockPoint.StockPointId, ReplenishmentSource.ReplenishmentSourceId,
                    PacketCreationMode == PacketCreationMode.Adhoc ? "Adhoc" : "Against Order", this.Remarks,PacketItems, this.CreatedOn, this.CreatorId, this.ModifierId, this.ModifiedOn, this._timestamp, _docNumberGenerator.SchemeId,
                TerminalInfo.Get(Environment.MachineName).TerminalId, out failedItemIds);

            // When any item fails, the exception carries the failed item ids and messages, and
            // PacketNo and PacketDocId are left as they were before the final numbering.
            if (failedItemIds.Count > 0)
                throw new PacketPendingQtyViolationException(failedItemIds); 

            if (IsNew)
            {
                // Update the serial counter; That means, cancel the pseudo number
                PacketNo = _docNumberGenerator.GenerateNextNumber("PacketDoc", "PacketNo", PacketDate, PacketNo);
            }

			if (IsNew)
			{
				this.PacketDocId = docId;
				IXLEDEX.DocNumbering.Business.DocNumberGenerator.ClearAllDocNumberCache(this._docgenerator);
			}

		}

		/// <summary>
		/// Obtains the lock information for current instance
		/// </summary>
		/// <param name="documentType">Type of the document</param>
		/// <param name="documentNo">User displayable document no</param>
		/// <param name="lockSignature">Type+Unique key</param>
		/// <param name="lockMessage">Lock message</param>
		protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
		{
			documentType = LockedDocumentTypes.Packet;
			documentNo = this.PacketNo;
			// Same signature format used by CanPost and Delete_Data, so all three refer to one
			// lock.
			lockSignature = LockedDocumentTypes.Packet + "_" + PacketDocId;

			lockReason = LockReason.TransactionDataModification;
			lockMessage = "";
		}
		#endregion

		#region Helper methods

		// Loads the data retrived from DB
		private void Load(DataSet dstPacketDoc, DataSet dstPacketItem)
		{
			// Fills the fields straight from the row, without going through the property setters.
			DateTime currentDate = AppContext.CurrentDate;
			DataRow docRow = dstPacketDoc.Tables[0].Rows[0];

			this._id = DBValueToCLRConverter.ToInt(docRow["PacketId"], 0);
			this._packetNo = DBValueToCLRConverter.ToString(docRow["PacketNo"], "");
			this._packetDate = DBValueToCLRConverter.ToDateTime(docRow["PacketDate"], currentDate);
			// A new document's blank row converts to id 0 here.
			this._outStockPoint = StockPointInfo.Get(DBValueToCLRConverter.ToInt(docRow["OutStockPointId"], 0));
            this._replenishmentSource = ReplenishmentSourceInfo.Get(DBValueToCLRConverter.ToString(docRow["StoreReplnSourceId"], ""));
            // Writes the static id on every load, so AssignReplenishmentSource sees the value from
            // the most recently loaded packet.
            _lastSelectedReplenishmentSourceId = DBValueToCLRConverter.ToString(this._replenishmentSource.ReplenishmentSourceId,"");
            this._grtDocId = DBValueToCLRConverter.ToString(docRow["GRTDocId"], "");
            // Ignores any stored inward stock point and always uses the logistics stock point.
            this._inStockPoint = StockPointInfo.GetLogisticsStockPoint();
			this._remarks = DBValueToCLRConverter.ToString(docRow["Remarks"], "");
			this._timestamp = DBValueToCLRConverter.ToInt64(docRow["DataVersion"], 0);
            // Any stored value other than ADHOC, in any case, gives Against; new documents are set
            // to Adhoc below.
            _packetCreationMode = DBValueToCLRConverter.ToString(docRow["PacketCreationMode"], "Adhoc").ToUpper() == "ADHOC" 
                ? PacketCreationMode.Adhoc : PacketCreationMode.Against;

            // Reapplies the remembered scheme and outward stock point for a new packet; clearItems
            // is true so no exception can come from existing rows.
            if (base.IsNew)
            {
                if (!String.IsNullOrEmpty(_lastSelectedDocumentScheme))
                    AssignDocNumberingScheme(_lastSelectedDocumentScheme);

                if (_lastSelectedOutWardStockPointId > 0)
                    AssignOutStockPoint(_lastSelectedOutWardStockPointId, true);

                _packetCreationMode = PacketCreationMode.Adhoc;//default set to Adhoc

            }


			if (!base.IsNew)
			{
				this._creatorId = DBValueToCLRConverter.ToInt(docRow["CreatedById"], 0);
				this._creatorName = DBValueToCLRConverter.ToString(docRow["CreatedBy"], "");
				this._createdOn = DBValueToCLRConverter.ToDateTime(docRow["CreatedOn"], currentDate);
			}

			if (!base.IsNew)
			{
				this._modifierId = DBValueToCLRConverter.ToInt(docRow["LastModifiedById"], 0);
				this._modifierName = DBValueToCLRConverter.ToString(docRow["LastModifiedBy"], "");
				this._modifiedOn = DBValueToCLRConverter.ToDateTime(docRow["LastModifiedOn"], currentDate);
			}

			// Items are built after the header, so the RemoveAllItems run inside
			// AssignOutStockPoint happens before rows are loaded.
			Utilities.BuildTypedDataTable(this._packetItems, dstPacketItem.Tables[0], true);

            // Serials are renumbered 1..n in load order instead of using stored values.
            int rno = 0;
            foreach (PacketCollection.PacketItemsRow rw in this._packetItems)
                rw.SerialNo = ++rno;


			// The cast expects Compute to return an int; an empty table gives 0 so new ids start
			// at 1.
			if (this._packetItems.Count > 0)
				this._maxPacketItemId = (int)this._packetItems.Compute("MAX(PacketItemId)", "");
			else
				this._maxPacketItemId = 0;

			// Status codes are compared without regard to case; an unknown code leaves
			// _packetStatus as it was.
			string status = DBValueToCLRConverter.ToString(docRow["Status"], "");

			if (status.ToUpper() == "C")
				this._packetStatus = Status.Closed;
			else if (status.ToUpper() == "O")
				this._packetStatus = Status.Open;
            else if (status.ToUpper() == "V")
                this._packetStatus = Status.Void;


            // Void and closed documents become read-only with a reason that names the state.
            if (this._packetStatus == Status.Void)
                AuthorizationRules.InstanceMarkReadOnly("Void packet(s) cannot be edited.");
            else if (this._packetStatus == Status.Closed)
                AuthorizationRules.InstanceMarkReadOnly("Closed packet(s) cannot be edited.");

			// Same column as _grtDocId above, kept as a nullable int for the GRTDocId property.
			this._GRTDocId = DBValueToCLRConverter.ToNullableInt(docRow["GRTDocId"]);
		}

        /// <summary>
        /// A new packet with no items always passes. Otherwise, against the current mode: Adhoc
        /// with ADHOC or ANY passes and keeps items; Adhoc with AGAINST and Against with anything
        /// named ADHOC, AGAINST or ANY fail; any other pair passes with clearItems true.
        /// </summary>
        public bool CanChangeRepenishmentSource(string selectedPacketCreationMode, out string failureReason, out bool clearItems)
        {
            failureReason = string.Empty;
            clearItems = true;

            if (base.IsNew && _packetItems.Rows.Count == 0)
                return true;

            if (PacketCreationMode == PacketCreationMode.Adhoc && selectedPacketCreationMode.ToUpper() == "AGAINST")
            {
                failureReason = "Selected replenishment source's packet creation mode is set to 'Against GRT Advice' but Items are already selected in this packet. Please clear the items to proceed.";
                return false;
            }

            if (PacketCreationMode == PacketCreationMode.Against && selectedPacketCreationMode.ToUpper() == "ADHOC")
            {
                failureReason = "Selected replenishment source's packet creation mode is set to 'Adhoc' but Items are already selected in this packet. Please clear the items to proceed.";
                return false;
            }


            if (PacketCreationMode == PacketCreationMode.Against && selectedPacketCreationMode.ToUpper() == "AGAINST")
            {
                failureReason = "Selected replenishment source's packet creation mode is set to 'Against GRT Advice' but Items are already selected in this packet. Please clear the items to proceed.";
                return false;
            }

            if (PacketCreationMode == PacketCreationMode.Adhoc && selectedPacketCreationMode.ToUpper() == "ANY")
            {
                clearItems = false;
            }

            if (PacketCreationMode == PacketCreationMode.Adhoc && selectedPacketCreationMode.ToUpper() == "ADHOC")
            {
                clearItems = false;
            }

            if (PacketCreationMode == PacketCreationMode.Against && selectedPacketCreationMode.ToUpper() == "ANY")
            {
                failureReason = "Selected replenishment source's packet creation mode is set to 'Adhoc' but Items are already selected in this packet. Please clear the items to proceed.";
                return false;
            }

            return true;
        }

		/// <summary>
		/// Converts a database value to decimal with 0.00 as the default.
		/// </summary>
		private decimal ToDecimal(object fieldValue)
		{
			return DBValueToCLRConverter.ToDecimal(fieldValue, 0.00m);
		}

		/// <summary>
		/// Zero and negative quantities fail first; a null quantity passes those comparisons
		/// because lifted comparisons with null are false. The sale-factor check follows, then the
		/// stock check for inventory items only.
		/// </summary>
		private RowValidationResults IsPacketItemValid(int stockPointId, string barCode, decimal? qty, out string reason)
		{

			RowValidationResults validationResult = RowValidationResults.Success;
			reason = "";

			if ((qty != null) && (qty == 0))
			{
				reason = "Quantity should be greater than 0";
				validationResult = RowValidationResults.Fail;
				return validationResult;
			}

			//Check if -ve quantity,if so send failure message
			if (qty < 0)
			{
				reason = AppContext.ResourceManager.GetString("Packet_QtyNegative");
				validationResult = RowValidationResults.Fail;
				return validationResult;
			}


			ItemInfo barcodeItem = ItemInfo.Get(barCode);

            if (Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            {
                // Example: quantity 7 with SaleFactor 3 leaves 1 and fails the row.
                if (qty % barcodeItem.SaleFactor != 0)
                {
                    reason = String.Format("Quantity must be a multiple of the sale factor ('{0}') for this item.", barcodeItem.SaleFactor);
                    validationResult = RowValidationResults.Fail;
                    return validationResult;
                }
            }



            //Negative Stock Check
            //Get the saved qty for the same item, which is done for the same doc
            //To store the stock point id of the doc qty out of which the PacketQty will be checked with Outwardqty.
            int savedStockPointId = 0;
            decimal? savedQty = GetSavedQty(barcodeItem, out savedStockPointId);
			savedQty = savedQty == null ? 0 : savedQty;

			ItemStockInfo stockqty = ItemStockInfo.Get(barcodeItem.ItemId, stockPointId);
			decimal? updateQty = 0;

			// On a saved packet whose saved stock point differs from the current one, updateQty
			// stays 0. Example: saved at point 4, now point 7, quantity 3 under Stop fails with 0
			// available.
			if (IsNew)
			{
                if (OutStockPoint.StockPointId == savedStockPointId)
                    updateQty = stockqty.StockInHand + savedQty;
                else
                    updateQty = stockqty.StockInHand;
			}
			else
			{
                if (OutStockPoint.StockPointId == savedStockPointId)
                    updateQty = stockqty.StockInHand + savedQty;
                //update the chargeable qty to 0, in case of the stockpoint id is different.
			}

			if (DBValueToCLRConverter.ToInt(barcodeItem.IsInventoryItem, 0) > 0)
			{
                string negativeStockMode = DeriveNegativeStockMode(barcodeItem);
                // Stop fails the row, Warn gives a warning unless IgnoreWarnings is set, Ignore
                // succeeds; any other mode falls through to success.
                if (updateQty < qty)
                {
                    if (negativeStockMode == "Stop")
                    {
                        reason = String.Format(AppContext.ResourceManager.GetString("Generic_StockQtyNegative_Block"), updateQty);
                        validationResult = RowValidationResults.Fail;
                        return validationResult;
                    }
                    else if (negativeStockMode == "Warn")
                    {
                        if (!IgnoreWarnings)
                        {
                            reason = String.Format(AppContext.ResourceManager.GetString("Generic_StockQtyNegative_Warn"), updateQty);
                            validationResult = RowValidationResults.Warning;
                            return validationResult;
                        }
                    }
                    else if (negativeStockMode == "Ignore")
                    {
                        return RowValidationResults.Success;
                    }
                }
			
            }
            
            return RowValidationResults.Success;

		}

        /// <summary>
        /// Items set to Policy defer to the NegativeStockCheckMode policy; callers compare the
        /// result exactly with Stop, Warn and Ignore.
        /// </summary>
        private string DeriveNegativeStockMode(ItemInfo itemInfo)
        {
            if(itemInfo.NegativeStockAlert == "Policy")
                   return (PolicySettingReader.Read("NegativeStockCheckMode")).ToString();
            else
                   return itemInfo.NegativeStockAlert;
        }

        private decimal GetTotalQtyofScannedItemInCurrentDocumentByBarcode(string barCode)
        {
              // Sums every row with the barcode, or returns 0 when no row matches.
              PacketCollection.PacketItemsRow[] packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("Barcode = '" + barCode + "'");
            if (packetItems.Length == 0)
                return 0;
            else
            {
                return DBValueToCLRConverter.ToDecimal(_packetItems.Compute("Sum(Qty)", "Barcode = '" + barCode + "'"), 0.00m);
            }
          
        }


        private decimal GetTotalQtyofScannedItemInCurrentDocumentByItemId(string itemId)
        {
            // Same as the barcode sum, but filtered by item id.
            PacketCollection.PacketItemsRow[] packetItems = (PacketCollection.PacketItemsRow[])_packetItems.Select("ItemId = '" + itemId + "'");
            if (packetItems.Length == 0)
                return 0;
            else
            {
                return DBValueToCLRConverter.ToDecimal(_packetItems.Compute("Sum(Qty)", "ItemId = '" + itemId + "'"), 0.00m);
            }

        }

		//Function to check if any item added is having stock option.
		internal bool IsItemExsistsInStockCounting()
		{
			// Checks every row without stopping at the first hit, so each row under counting gets
			// a RowError; the result is true when any row matched.
			bool isStockAbsent=false;

			foreach (PacketCollection.PacketItemsRow packetItem in _packetItems)
			{
				//Using AssortmentId since itemID cant be null.
				string itemID = packetItem.IsItemIdNull() ? null : packetItem.ItemId;
				//Check if there is stock counting for the added item.
				bool isStock = _openJournalAssortments.IsStockCountingInProgress(itemID);
				
				if (isStock)
				{
					packetItem.RowError = "Stock counting is in progress.";
					isStockAbsent = true;
				}
			}
			return isStockAbsent;
		}


	    private void ResequenceItems()
	    {
			// Numbers rows 1..n in table order.
			int serialno = 0;
			foreach (PacketCollection.PacketItemsRow row in _packetItems)
				row.SerialNo = ++serialno;
			
	    }

		// Doubles single quotes so a value can be placed inside a quoted filter literal
		private static string ToFilterValue(string value)
		{
			// Example: O'Neil becomes O''Neil; null is returned as null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// String form of the GRTDocId column, empty when the row has none;
		/// AssignReplenishmentSource reads it.
		/// </summary>
		private string _grtDocId = "";

        #endregion
    }
}
