/*
 * Models a goods return document that sends stock from the store back to a replenishment source.
 * It keeps a header plus typed tables for items, item-level charges, document-level charges,
 * packets and a display summary. Initialize wires up data access, three document number generators
 * and column round-offs; Get_Data and New_Data feed Load, and Save_Data writes everything back
 * before assigning the final document numbers. AssignReplenishmentSource must run before packets
 * are added, because it fixes the rate basis, price list settings, trade group and default charges
 * that AddItem reads. Each item or charge change is followed by ComputeItemRow and then the
 * document gross, charges and net, in that order, with the last step rebuilding the summary.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Types.Security;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;

using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.DocNumbering;
using IXLEDEX.GoodReturn;
using IXLEDEX.GoodReturn.Business.Validators;
using IXLEDEX.Globalization;
using NPOS.Types.DocNumbering;
using NPOS.Types.GoodReturn;
using NPOS.Types.ItemMaster;
using NPOS.Types.LocalVAT;
using NPOS.Types.Reason;
using NPOS.Types.GST;
using NPOS.Types.MyStore;
using NPOS.Types.StockPoint;
using NPOS.Types.Terminal;
using static NPOS.Types.GoodReturn.GRTCollection;
using NPOS.Types.Charge;
using NPOS.Types.Security;
using AppContext = VeldeBex.AppContext;

#endregion

namespace IXLEDEX.GoodReturn.Business
{
    #region GoodReturnModel Class

    [PessimisticEdit]
    [GoodReturnValidator]
    public partial class GoodReturnModel : RootBusinessObjectBase, IGoodReturn
    {
        #region Variables

        /// <summary>
        /// Document id, zero while the document is unsaved. Every new item, charge and charge-item
        /// row copies it into GRTDocId. Save_Data replaces it with the id the data layer returns
        /// when a new document is first saved.
        /// </summary>
        private Int32 _id = 0;
        private String _docNo = "";
        private String _GSTDocNo = "";
        /// <summary>
        /// Document date. It selects the VAT, other-tax and GST rates applied to items, limits
        /// which packets are offered (packet date on or before it) and is the date compared against
        /// settlements in IsGRTDateSettled.
        /// </summary>
        private DateTime _docDate = DateTime.Now;
        private String _currentDocNumberingScheme = "";
        /// <summary>
        /// Load maps a stored status of "O" to Open and any other stored value to Posted. Anything
        /// other than Open makes the instance read-only and blocks posting and deletion.
        /// </summary>
        private GRTStatus _status = GRTStatus.Open;
        private Boolean _isInterStateReturn = false;
        private Boolean _isFormApplicable = false;
        private DateTime? _closedOn = null;
        private AppUserInfo _closedBy = null;
        /// <summary>
        /// Load sets this to the logistics stock point. Save_Data reads its StockPointId, so it
        /// must be present before a save.
        /// </summary>
        private StockPointInfo _fromStockPoint = null;
        private ReasonInfo _returnReason = null;
        /// <summary>
        /// Chosen source of the return. It supplies the GSTIN, state code, tax group, trade group,
        /// return rate basis and price list. It must have a value before AddItem will add any line.
        /// </summary>
        private ReplenishmentSourceInfo _replenishmentSource = null;
        /// <summary>
        /// Document totals. BasicAmount is the sum of item BasicAmt. GrossAmount is the sum of item
        /// GrossAmt, which is basic plus item charges and taxes. NetAmount is gross plus the signed
        /// document-level charges.
        /// </summary>
        private Decimal _basicAmount = Decimal.Zero;
        private Decimal _grossAmount = Decimal.Zero;
        private Decimal _netAmount = Decimal.Zero;
        private String _remarks = "";
        /// <summary>
        /// Row version read from the DataVersion column in Load and handed back unchanged to the
        /// data layer on save.
        /// </summary>
        private Int64 _timestamp = 0;
        /// <summary>
        /// Trade group of the document. In store mode "C" it is derived from GSTINs and state codes
        /// (1 LOCAL, 2 INTER STATE, 4 CONSIGNMENT1). In mode "O" it is copied from the
        /// replenishment source.
        /// </summary>
        private Int32 _tradeGroupId = 0;
        private String _tradGroup = "";
        private Int32 _creatorId = 0;
        private String _creatorName = "";
        private DateTime _createdOn = DateTime.Now;
        private Int32 _modifierId = 0;
        private String _modifierName = "";
        private DateTime _modifiedOn = DateTime.Now;
        /// <summary>
        /// Policy flag read once in Initialize. It is only consulted, together with the store mode,
        /// by IsAuthorisedToReadPrice.
        /// </summary>
        private Boolean _canReadPrice = false;
        /// <summary>
        /// Result of IsAuthorisedToReadPrice, exposed to callers through CanReadRateAndAmount.
        /// </summary>
        private Boolean _authorisedToReadPrice = false;
        /// <summary>
        /// Working tables behind the typed collections. Charge-item rows link to item rows through
        /// GRTItemId, and item rows link to packets through PacketDocId. Removing an item or a
        /// packet must also remove the rows that depend on it.
        /// </summary>
        private GRTItemsDataTable _grtItems = null;
        private GRTPacketsDataTable _grtPackets = null;
        private GRTChargeDataTable _grtCharge = null;
        private GRTChargeItemDataTable _grtChargeItem = null;
        /// <summary>
        /// Display-only summary. RebuildGRTSummary refills it from scratch after every net
        /// computation, and it is neither loaded from nor passed to the data layer.
        /// </summary>
        private GRTSummaryDataTable _grtSummary = null;
        /// <summary>
        /// Full charge master loaded in Initialize. ComputeItemRow falls back to its Factor and
        /// ChargeName for tax charges that are neither VAT nor GST and have no non-zero default
        /// term.
        /// </summary>
        private ChargeDataTable _allCharges = null;
        /// <summary>
        /// Packets removed during this session. RemovePacket copies rows here, AddPacket drops a
        /// row again when the same packet is re-added, and GetAvailablePackets offers these rows
        /// back with Selected cleared.
        /// </summary>
        private GRTPacketsDataTable _removedGRTPackets = null;

        /// <summary>
        /// Running id counters for new rows. Load seeds each counter with the MAX of the loaded
        /// rows (zero when the table is empty), and every new row takes ++counter. For example,
        /// items 1 to 3 loaded means the next added item gets 4. AddPacket relies on item ids only
        /// growing when it rolls back a failed packet.
        /// </summary>
        private Int32 _maxGRTItemId = 0;
        private Int32 _maxGRTChargeId = 0;
        private Int32 _maxGRTChargeItemId = 0;

        /// <summary>
        /// Data access resolved from the Unity container in Initialize. Every load, lookup and save
        /// in this class goes through it.
        /// </summary>
        private IGoodReturnDataAccess _DAL = null;
        /// <summary>
        /// Generator for DocNo. AssignDocNumberingScheme loads its scheme. It supplies a pseudo
        /// number before a new document is saved and the real number after the save.
        /// </summary>
        private IDocNumberGenerator _docNumberGenerator = null;
        /// <summary>
        /// Generators for GSTDocNo, each loaded with its own fixed scheme in Initialize. Save_Data
        /// uses the GST one for trade groups 1 and 2 or store mode "O", and the non-GST one
        /// otherwise.
        /// </summary>
        private IDocNumberGenerator _grtGSTDocNoGenerator = null;
        private IDocNumberGenerator _grtNonGSTDocNoGenerator = null;
        /// <summary>
        /// Store settings. AssignReplenishmentSource and Load may overwrite ModeOfOperation on this
        /// object, and every later mode check in the class reads that adjusted value.
        /// </summary>
        private MyStoreInfo _myStore = null;
        /// <summary>
        /// Default terms and default item charges of the replenishment source, loaded only when the
        /// store mode is "O". AddItem copies the item charges into each new line, and
        /// ComputeItemRow reads factors from the terms.
        /// </summary>
        private DataSet _defaultTermsForReplenishmentSource = null;
        private DataSet _defaultItemChargesForReplenishmentSource = null;

        /// <summary>
        /// Static, so every instance in the process shares it. It holds the scheme id last passed
        /// to AssignDocNumberingScheme, and Load reapplies it to each new document.
        /// </summary>
        private static String _lastSelectedDocumentScheme = "";

        //Extra variables from PriceList
        private String _returnRateBasis = "";
        /// <summary>
        /// Display text of the return price list. It is set only from the PriceListDisplay column
        /// in Load.
        /// </summary>
        private String _returnPriceListDisplay = "";
        /// <summary>
        /// AssignReplenishmentSource copies this price list id and the pricing fields below from
        /// the source's price list. Load reads them back from the saved header, so a reopened
        /// document keeps the pricing settings it was saved with.
        /// </summary>
        private Int32? _returnPriceListId = null;
        private String _priceType = "";
        private String _roundLimit = "";
        private String _taxRateBasis = "";
        private String _discountMode = "";
        private String _includeTaxInDiscount = "";
        private String _discountBasis = "";
        private Decimal? _discountFactor = null;
        private Decimal? _multiplesOf = null;
        /// <summary>
        /// GSTINs and state codes of the store (owner) and of the replenishment source. The owner
        /// values come from the store's billing GSTIN in Initialize. The source values come from
        /// AssignReplenishmentSource or, on load, from the saved counterparty columns.
        /// </summary>
        private String _ownerGSTIN = "";
        private String _ownerStateCode = "";
        private String _replnGSTIN = "";
        private String _replnStateCode = "";
        /// <summary>
        /// E-way bill details entered by the user and saved with the header.
        /// </summary>
        private String _ewayBillNo = "";
        private DateTime? _ewayGeneratedOn = null;
        private DateTime? _ewayValidUpto = null;
        /// <summary>
        /// Module code used to read the create, edit, delete, get and post role lists for this
        /// document type.
        /// </summary>
        private const string ModuleShortCode = "GRT";

        
        /// <summary>
        /// User-defined header fields: ten strings, five integers and five dates. Callers exchange
        /// them through GetUDFCurrentValues and SetUDFValues, and they are saved with the header.
        /// </summary>
        private String _UDF1 = string.Empty;
        private String _UDF2 = string.Empty;
        private String _UDF3 = string.Empty;
        private String _UDF4 = string.Empty;
        private String _UDF5 = string.Empty;
        private String _UDF6 = string.Empty;
        private String _UDF7 = string.Empty;
        private String _UDF8 = string.Empty;
        private String _UDF9 = string.Empty;
        private String _UDF10 = string.Empty;
        private Int32? _UDFNUM01 = null;
        private Int32? _UDFNUM02 = null;
        private Int32? _UDFNUM03 = null;
        private Int32? _UDFNUM04 = null;
        private Int32? _UDFNUM05 = null;
        private DateTime? _UDFDATE01 = null;
        private DateTime? _UDFDATE02 = null;
        private DateTime? _UDFDATE03 = null;
        private DateTime? _UDFDATE04 = null;
        private DateTime? _UDFDATE05 = null;

        /// <summary>
        /// The three generators as one group. New_Data passes the group to ResetFlag, and Save_Data
        /// passes it to ClearAllDocNumberCache after a new document is saved.
        /// </summary>
        List<IDocNumberGenerator> _docgenerator = null;

        #endregion

        #region Construction

        /// <summary>
        /// Prepares a fresh instance: resolves services, creates empty tables, loads the fixed GST
        /// schemes, reads store and policy settings and registers authorization rules. Tables must
        /// exist before round-off rules are attached to their columns, and _myStore must be set
        /// before IsAuthorisedToReadPrice reads its mode.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IGoodReturnDataAccess>();

            _grtItems = new GRTItemsDataTable();
            _grtCharge = new GRTChargeDataTable();
            _grtChargeItem = new GRTChargeItemDataTable();
            _grtSummary = new GRTSummaryDataTable();
            _allCharges = new ChargeDataTable();
            _grtPackets = new GRTPacketsDataTable();
            _removedGRTPackets = new GRTPacketsDataTable();
            // Three separate generator instances are resolved, so the main, GST and non-GST
            // numbers keep independent schemes and state.
            _docNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            _grtGSTDocNoGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            _grtNonGSTDocNoGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            _docgenerator = new List<IDocNumberGenerator>();
            _docgenerator.Add(_docNumberGenerator);
            _docgenerator.Add(_grtGSTDocNoGenerator);
            _docgenerator.Add(_grtNonGSTDocNoGenerator);
            // Only the GST and non-GST generators get a scheme here. The main generator's scheme
            // comes later from AssignDocNumberingScheme.
            _grtGSTDocNoGenerator.LoadScheme(1000001);
            _grtNonGSTDocNoGenerator.LoadScheme(1000002);

            // Owner GSTIN and state code come from the store's billing values. If the store record
            // has no value they stay empty.
            _myStore = MyStoreInfo.Get();
            if (_myStore.HasValue)
            {
                OwnerGSTIN = _myStore.BillingGSTIN;
                OwnerStateCode = _myStore.BillingGSTStateCode;
            }

            // These amount columns round to two decimals whenever a value is written, so item and
            // charge amounts never keep more than two places.
            AddAutoRoundOffToColumn(_grtItems.BasicAmtColumn, 2);
            AddAutoRoundOffToColumn(_grtItems.GrossAmtColumn, 2);
            AddAutoRoundOffToColumn(_grtCharge.ChargeAmtColumn, 2);
            AddAutoRoundOffToColumn(_grtChargeItem.ChargeAmtColumn, 2);

            // Loaded with no column list, filter or sort, so every charge in the master is
            // available to the fallback lookup in ComputeItemRow.
            DataSet dstAllCharges = _DAL.GetCharges(null, null, null);
            Utilities.BuildTypedDataTable(_allCharges, dstAllCharges.Tables[0]);
            _canReadPrice = Convert.ToBoolean(PolicySettingReader.Read("DisplayTransactionRate"));
            _authorisedToReadPrice = IsAuthorisedToReadPrice();

            // Column and method rights depend only on the module code, so they are registered once
            // here.
            AddMemberAuthorizationRulesForType();
        }
       
        #endregion

        #region Properties

        /// <summary>
        /// Internal property name "Id". Callers can only read it; Save_Data sets it after the first
        /// save.
        /// </summary>
        public Int32 GRTId
        {
            get { return GetProperty<Int32>("Id", _id, 0); }
            private set { SetProperty<Int32>("Id", ref _id, value); }
        }

        public String DocNo
        {
            get { return GetProperty<String>("DocNo", _docNo, ""); }
            private set { SetProperty<String>("DocNo", ref _docNo, value); }
        }

        public String GSTDocNo
        {
            get { return GetProperty<String>("GSTDocNo", _GSTDocNo, ""); }
            private set { SetProperty<String>("GSTDocNo", ref _GSTDocNo, value); }
        }

        /// <summary>
        /// Editable by the user and checked by the document date validator attribute.
        /// </summary>
        [DocumentDateValidator]
        public DateTime DocDate
        {
            get { return GetProperty<DateTime>("DocDate", _docDate, DateTime.Now); }
            set { SetProperty<DateTime>("DocDate", ref _docDate, value); }
        }

        /// <summary>
        /// Callers can only read it; within this class only Load writes the status.
        /// </summary>
        public GRTStatus Status
        {
            get { return GetProperty<GRTStatus>("Status", _status, GRTStatus.Open); }
            private set { SetProperty<GRTStatus>("Status", ref _status, value); }
        }

        public DateTime? ClosedOn
        {
            get { return GetProperty<DateTime?>("ClosedOn", _closedOn, DateTime.Now); }
            private set { SetProperty<DateTime?>("ClosedOn", ref _closedOn, value); }
        }

        public AppUserInfo ClosedBy
        {
            get { return GetProperty<AppUserInfo>("ClosedBy", _closedBy, null); }
            private set { SetProperty<AppUserInfo>("ClosedBy", ref _closedBy, value); }
        }

        /// <summary>
        /// True when the replenishment source's tax group differs from the store's.
        /// AssignReplenishmentSource and Load recompute it.
        /// </summary>
        public Boolean IsInterStateReturn
        {
            get { return GetProperty<Boolean>("InterStateReturn", _isInterStateReturn, false); }
            private set { SetProperty<Boolean>("InterStateReturn", ref _isInterStateReturn, value); }
        }

        /// <summary>
        /// Display name of the scheme loaded into the main generator, set by
        /// AssignDocNumberingScheme.
        /// </summary>
        public String CurrentDocNumberingScheme
        {
            get { return GetProperty<String>("CurrentDocNumberingScheme", _currentDocNumberingScheme, ""); }
            private set { SetProperty<String>("CurrentDocNumberingScheme", ref _currentDocNumberingScheme, value); }
        }

        /// <summary>
        /// The validator attribute limits the length to 0 to 500 characters.
        /// </summary>
        [StringLengthValidator(0, 500, MessageTemplateResourceType = typeof(Contents),
                                MessageTemplateResourceName = "Generic_NullableStringLength")]
        public String Remarks
        {
            get { return GetProperty<String>("StatusDisplay", _remarks, ""); }
            set { SetProperty<String>("Remarks", ref _remarks, value); }
        }

        /// <summary>
        /// Private setter, so callers change the source only through AssignReplenishmentSource or
        /// RemoveReplenishmentSource.
        /// </summary>
        public ReplenishmentSourceInfo ReplenishmentSource
        {
            get { return GetProperty<ReplenishmentSourceInfo>("ReplenishmentSource", _replenishmentSource, null); }
            private set { SetProperty<ReplenishmentSourceInfo>("ReplenishmentSource", ref _replenishmentSource, value); }
        }

        public StockPointInfo FromStockPoint
        {
            get { return GetProperty<StockPointInfo>("OutwardStockPoint", _fromStockPoint, null); }
            private set { SetProperty<StockPointInfo>("OutwardStockPoint", ref _fromStockPoint, value); }
        }

        /// <summary>
        /// Set through AssignReason. Save_Data reads its ReasonId, so a reason must be assigned
        /// before saving.
        /// </summary>
        public ReasonInfo ReturnReason
        {
            get { return GetProperty<ReasonInfo>("Reason", _returnReason, null); }
            private set { SetProperty<ReasonInfo>("Reason", ref _returnReason, value); }
        }

        /// <summary>
        /// The third argument is new Decimal(0, 0, 0, false, 2), which is zero with two decimal
        /// places (0.00). The same value is used for the gross and net amounts.
        /// </summary>
        public Decimal BasicAmount
        {
            get { return GetProperty<Decimal>("BasicAmount", _basicAmount, new Decimal(0, 0, 0, false, 2)); }
            private set { SetProperty<Decimal>("BasicAmount", ref _basicAmount, value); }
        }

        public Decimal GrossAmount
        {
            get { return GetProperty<Decimal>("GrossAmount", _grossAmount, new Decimal(0, 0, 0, false, 2)); }
            private set { SetProperty<Decimal>("GrossAmount", ref _grossAmount, value); }
        }

        public Decimal NetAmount
        {
            get { return GetProperty<Decimal>("NetAmount", _netAmount, new Decimal(0, 0, 0, false, 2)); }
            private set { SetProperty<Decimal>("NetAmount", ref _netAmount, value); }
        }

        /// <summary>
        /// Set from the replenishment source's FormApplicable flag, where 1 means true. It is
        /// passed as 1 or 0 to the other-tax lookups.
        /// </summary>
        public Boolean IsFormApplicable
        {
            get { return GetProperty<Boolean>("IsFormApplicabile", _isFormApplicable, false); }
            set { SetProperty<Boolean>("IsFormApplicabile", ref _isFormApplicable, value); }
        }

        /// <summary>
        /// AutoCommit collection whose column rights follow per-column rules. The RowValidator
        /// attribute names GRTItemRowValidator as the per-row check: the rate may not be negative,
        /// and default-rated lines are capped at RSP or MRP.
        /// </summary>
        [AutoCommit]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.RelyOnTableMemberAttribute)]
        [RowValidator("GRTItemRowValidator")]
        public GRTItemsDataTable GRTItems
        {
            get { return GetProperty<GRTItemsDataTable>("GRTItems", _grtItems, null); }
        }

        /// <summary>
        /// Document-level charges added by AddCharge. Edits raise Collection_RowChanged, which
        /// aligns the factor's sign with the Sign column and recomputes the totals.
        /// </summary>
        [AutoCommit]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.RelyOnTableMemberAttribute)]
        public GRTChargeDataTable GRTCharge
        {
            get { return GetProperty<GRTChargeDataTable>("GRTCharge", _grtCharge, null); }
        }

        /// <summary>
        /// Item-level charges, several rows per item. Each row is tied to its item through
        /// GRTItemId, and ComputeItemRow processes them in DisplayOrder.
        /// </summary>
        [AutoCommit]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.RelyOnTableMemberAttribute)]
        public GRTChargeItemDataTable GRTChargeItem
        {
            get { return GetProperty<GRTChargeItemDataTable>("GRTChargeItem", _grtChargeItem, null); }
        }

        /// <summary>
        /// Plain property with no AutoCommit or authorization attributes. RebuildGRTSummary refills
        /// it on every recompute.
        /// </summary>
        public GRTSummaryDataTable GRTSummary
        {
            get { return GetProperty<GRTSummaryDataTable>("GRTSummary", _grtSummary, null); }
        }

        /// <summary>
        /// Packets attached to this return. AddMemberAuthorizationRulesForType grants add, edit and
        /// delete on this collection only to DummyRole, and AddPacket and RemovePacket change it
        /// inside BypassAuthorizationChecks.
        /// </summary>
        [AutoCommit]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.RelyOnTableMemberAttribute)]
        public GRTPacketsDataTable GRTPackets
        {
            get { return GetProperty<GRTPacketsDataTable>("GRTPackets", _grtPackets, null); }
        }

        /// <summary>
        /// Exposes _authorisedToReadPrice. It is false only for a store in mode "C" whose
        /// DisplayTransactionRate policy is off.
        /// </summary>
        public bool CanReadRateAndAmount
        {
            get { return GetProperty<bool>("CanReadRateAndAmount", _authorisedToReadPrice, true); }
        }

        /// <summary>
        /// "L" takes rates from the last advice, then stock-in history, then a default derived from
        /// MRP or RSP. "P" takes rates from the replenishment source's price list.
        /// AssignReplenishmentSource and AddItem reject "N".
        /// </summary>
        public String ReturnRateBasis
        {
            get { return GetProperty<String>("ReturnRateBasis", _returnRateBasis, ""); }
            private set { SetProperty<String>("ReturnRateBasis", ref _returnRateBasis, value); }
        }

        public Int32? ReturnPriceListId
        {
            get { return GetProperty<Int32?>("ReturnPriceListId", _returnPriceListId, default(Int32?)); }
            private set { SetProperty<Int32?>("ReturnPriceListId", ref _returnPriceListId, value); }
        }

        public String ReturnPriceListDisplay
        {
            get { return GetProperty<String>("ReturnPriceListDisplay", _returnPriceListDisplay, ""); }
            private set { SetProperty<String>("ReturnPriceListDisplay", ref _returnPriceListDisplay, value); }
        }

        /// <summary>
        /// "M" prices from MRP and "R" from RSP. AssignReplenishmentSource rejects a price list of
        /// any other type.
        /// </summary>
        public String PriceType
        {
            get { return GetProperty<String>("PriceType", _priceType, ""); }
            private set { SetProperty<String>("PriceType", ref _priceType, value); }
        }

        /// <summary>
        /// In AddItem's price-list path, "D" subtracts the item discount from the base price and
        /// "U" adds it.
        /// </summary>
        public String DiscountMode
        {
            get { return GetProperty<String>("DiscountMode", _discountMode, ""); }
            private set { SetProperty<String>("DiscountMode", ref _discountMode, value); }
        }

        /// <summary>
        /// Per the code's own note, "0" includes tax in the discount, "1" excludes it and "2" means
        /// none. With "1", AddItem adds the tax part onto the discount.
        /// </summary>
        public String IncludeTaxinDiscount
        {
            get { return GetProperty<String>("IncludeTaxinDiscount", _includeTaxInDiscount, ""); }
            private set { SetProperty<String>("IncludeTaxinDiscount", ref _includeTaxInDiscount, value); }
        }

        /// <summary>
        /// In AddItem's price-list path, "G" takes tax on the undiscounted price and "N" on the
        /// discounted one.
        /// </summary>
        public String DiscountBasis
        {
            get { return GetProperty<String>("DiscountBasis", _discountBasis, ""); }
            private set { SetProperty<String>("DiscountBasis", ref _discountBasis, value); }
        }

        /// <summary>
        /// Price-list level discount factor handed to GetItemLevelDiscountRate.
        /// </summary>
        public Decimal? DiscountFactor
        {
            get { return GetProperty<Decimal?>("DiscountFactor", _discountFactor, default(Decimal?)); }
            private set { SetProperty<Decimal?>("DiscountFactor", ref _discountFactor, value); }
        }

        /// <summary>
        /// When above zero, AddItem brings rates to a multiple of this value in the direction
        /// RoundLimit gives: "L" down, "U" up, "R" through Utilities.Round.
        /// </summary>
        public Decimal? MultiplesOf
        {
            get { return GetProperty<Decimal?>("MultiplesOf", _multiplesOf, default(Decimal?)); }
            private set { SetProperty<Decimal?>("MultiplesOf", ref _multiplesOf, value); }
        }

        public String RoundLimit
        {
            get { return GetProperty<String>("RoundLimit", _roundLimit, ""); }
            private set { SetProperty<String>("RoundLimit", ref _roundLimit, value); }
        }

        /// <summary>
        /// "S" or "D". With "D" the GST lookup uses the reverse tax method, and the taxable amount
        /// is the undiscounted price.
        /// </summary>
        public String TaxRateBasis
        {
            get { return GetProperty<String>("TaxRateBasis", _taxRateBasis, ""); }
            private set { SetProperty<String>("TaxRateBasis", ref _taxRateBasis, value); }
        }

        /// <summary>
        /// Values set in this class are 1 LOCAL, 2 INTER STATE and 4 CONSIGNMENT1 in store mode
        /// "C", or the source's own id in mode "O". The trade group decides which GST charge rows
        /// AddItem creates and which GST generator Save_Data uses.
        /// </summary>
        public Int32 TradeGroupId
        {
            get { return GetProperty<Int32>("TradeGroupId", _tradeGroupId, 0); }
            private set { SetProperty<Int32>("TradeGroupId", ref _tradeGroupId, value); }
        }

        public String TradeGroup
        {
            get { return GetProperty<String>("TradeGroup", _tradGroup, ""); }
            private set { SetProperty<String>("TradeGroup", ref _tradGroup, value); }
        }

        /// <summary>
        /// Store GSTIN shown on the document, taken from the billing GSTIN in Initialize. The trade
        /// group logic and Save_Data use _myStore.GSTIN instead.
        /// </summary>
        public String OwnerGSTIN
        {
            get { return GetProperty<String>("OwnerGSTIN", _ownerGSTIN, ""); }
            private set { SetProperty<String>("OwnerGSTIN", ref _ownerGSTIN, value); }
        }

        public String ReplnGSTIN
        {
            get { return GetProperty<String>("ReplnGSTIN", _replnGSTIN, ""); }
            private set { SetProperty<String>("ReplnGSTIN", ref _replnGSTIN, value); }
        }

        public String OwnerStateCode
        {
            get { return GetProperty<String>("OwnerStateCode", _ownerStateCode, ""); }
            private set { SetProperty<String>("OwnerStateCode", ref _ownerStateCode, value); }
        }

        public String ReplnStateCode
        {
            get { return GetProperty<String>("ReplnStateCode", _replnStateCode, ""); }
            private set { SetProperty<String>("ReplnStateCode", ref _replnStateCode, value); }
        }

        /// <summary>
        /// The validator attribute limits it to 25 characters.
        /// </summary>
        [StringLengthValidator(0, 25, MessageTemplateResourceType = typeof(Contents),
                                MessageTemplateResourceName = "Generic_NullableStringLength")]
        public String EWayBillNo
        {
            get { return GetProperty<String>("EWayBillNo", _ewayBillNo, ""); }
            set { SetProperty<String>("EWayBillNo", ref _ewayBillNo, value); }
        }
        public DateTime? EWayGeneratedOn
        {
            get { return GetProperty<DateTime?>("EWayGeneratedOn", _ewayGeneratedOn, default(DateTime?)); }
            set { SetProperty<DateTime?>("EWayGeneratedOn", ref _ewayGeneratedOn, value); }
        }
        public DateTime? EWayValidUpto
        {
            get { return GetProperty<DateTime?>("EWayValidUpto", _ewayValidUpto, default(DateTime?)); }
            set { SetProperty<DateTime?>("EWayValidUpto", ref _ewayValidUpto, value); }
        }

        /// <summary>
        /// Private setters, so callers write UDFs only through SetUDFValues.
        /// </summary>
        public String UDF1
        {
            get { return GetProperty<String>("UDF1", _UDF1, ""); }
            private set { SetProperty<String>("UDF1", ref _UDF1, value); }
        }

        public String UDF2
        {
            get { return GetProperty<String>("UDF2", _UDF2, ""); }
            private set { SetProperty<String>("UDF2", ref _UDF2, value); }
        }

        public String UDF3
        {
            get { return GetProperty<String>("UDF3", _UDF3, ""); }
            private set { SetProperty<String>("UDF3", ref _UDF3, value); }
        }

        public String UDF4
        {
            get { return GetProperty<String>("UDF4", _UDF4, ""); }
            private set { SetProperty<String>("UDF4", ref _UDF4, value); }
        }

        public String UDF5
        {
            get { return GetProperty<String>("UDF5", _UDF5, ""); }
            private set { SetProperty<String>("UDF5", ref _UDF5, value); }
        }

        public String UDF6
        {
            get { return GetProperty<String>("UDF6", _UDF6, ""); }
            private set { SetProperty<String>("UDF6", ref _UDF6, value); }
        }

        public String UDF7
        {
            get { return GetProperty<String>("UDF7", _UDF7, ""); }
            private set { SetProperty<String>("UDF7", ref _UDF7, value); }
        }

        public String UDF8
        {
            get { return GetProperty<String>("UDF8", _UDF8, ""); }
            private set { SetProperty<String>("UDF8", ref _UDF8, value); }
        }

        public String UDF9
        {
            get { return GetProperty<String>("UDF9", _UDF9, ""); }
            private set { SetProperty<String>("UDF9", ref _UDF9, value); }
        }

        public String UDF10
        {
            get { return GetProperty<String>("UDF10", _UDF10, ""); }
            private set { SetProperty<String>("UDF10", ref _UDF10, value); }
        }

        public Int32? UDFNUM01
        {
            get { return GetProperty<Int32?>("UDFNUM01", _UDFNUM01, default(Int32?)); }
            private set { SetProperty<Int32?>("UDFNUM01", ref _UDFNUM01, value); }
        }

        public Int32? UDFNUM02
        {
            get { return GetProperty<Int32?>("UDFNUM02", _UDFNUM02, default(Int32?)); }
            private set { SetProperty<Int32?>("UDFNUM02", ref _UDFNUM02, value); }
        }

        public Int32? UDFNUM03
        {
            get { return GetProperty<Int32?>("UDFNUM03", _UDFNUM03, default(Int32?)); }
            private set { SetProperty<Int32?>("UDFNUM03", ref _UDFNUM03, value); }
        }


        public Int32? UDFNUM04
        {
            get { return GetProperty<Int32?>("UDFNUM04", _UDFNUM04, default(Int32?)); }
            private set { SetProperty<Int32?>("UDFNUM04", ref _UDFNUM04, value); }
        }

        public Int32? UDFNUM05
        {
            get { return GetProperty<Int32?>("UDFNUM05", _UDFNUM05, default(Int32?)); }
            private set { SetProperty<Int32?>("UDFNUM05", ref _UDFNUM05, value); }
        }

        public DateTime? UDFDATE01
        {
            get { return GetProperty<DateTime?>("UDFDATE01", _UDFDATE01, default(DateTime?)); }
            private set { SetProperty<DateTime?>("UDFDATE01", ref _UDFDATE01, value); }
        }

        public DateTime? UDFDATE02
        {
            get { return GetProperty<DateTime?>("UDFDATE02", _UDFDATE02, default(DateTime?)); }
            private set { SetProperty<DateTime?>("UDFDATE02", ref _UDFDATE02, value); }
        }

        public DateTime? UDFDATE03
        {
            get { return GetProperty<DateTime?>("UDFDATE03", _UDFDATE03, default(DateTime?)); }
            private set { SetProperty<DateTime?>("UDFDATE03", ref _UDFDATE03, value); }
        }

        public DateTime? UDFDATE04
        {
            get { return GetProperty<DateTime?>("UDFDATE04", _UDFDATE04, default(DateTime?)); }
            private set { SetProperty<DateTime?>("UDFDATE04", ref _UDFDATE04, value); }
        }

        public DateTime? UDFDATE05
        {
            get { return GetProperty<DateTime?>("UDFDATE05", _UDFDATE05, default(DateTime?)); }
            private set { SetProperty<DateTime?>("UDFDATE05", ref _UDFDATE05, value); }
        }

        /// <summary>
        /// Audit fields. Load fills them only for saved documents, and every save passes them to
        /// the data layer.
        /// </summary>
        public Int32 CreatorId
        {
            get { return GetProperty<Int32>("CreatorId", _creatorId, 0); }
            set { SetProperty<Int32>("CreatorId", ref _creatorId, value); }
        }

        public String CreatorName
        {
            get { return GetProperty<String>("CreatorName", _creatorName, ""); }
            set { SetProperty<String>("CreatorName", ref _creatorName, value); }
        }

        public DateTime CreatedOn
        {
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, AppContext.CurrentDate); }
            set { SetProperty<DateTime>("CreatedOn", ref _createdOn, value); }
        }

        public Int32 ModifierId
        {
            get { return GetProperty<Int32>("ModifierId", _modifierId, 0); }
            set { SetProperty<Int32>("ModifierId", ref _modifierId, value); }
        }

        public String ModifierName
        {
            get { return GetProperty<String>("ModifierName", _modifierName, ""); }
            set { SetProperty<String>("ModifierName", ref _modifierName, value); }
        }

        public DateTime ModifiedOn
        {
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, AppContext.CurrentDate); }
            set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
        }

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Sets the return's source on a new, still empty document and derives everything that
        /// depends on it. It validates the source and its return rate basis, and clears charges if
        /// the tax group changes and overrideCharges allows it. It then sets the GST identity
        /// fields, adjusts the store mode, loads default charges in mode "O", chooses the trade
        /// group and copies the price list settings. Throws BLLException for a saved document,
        /// existing items, an unknown id, basis "N" or an unusable price list.
        /// </summary>
        public void AssignReplenishmentSource(String replenishmentSourceId, Boolean overrideCharges)
        {
            Guard.ArgumentMustBePositiveInteger(replenishmentSourceId, "replenishmentSourceId");

            // Only a new document may change its source, and only before any item exists, because
            // items already carry rates and charges worked out from the old source.
            if (!IsNew)
                throw new BLLException(AppContext.ResourceManager.GetString("GRT_ReplSource_CannotAssignInEditMode"));

            if (_grtItems.Rows.Count > 0)
                throw new BLLException(AppContext.ResourceManager.GetString("GRT_ReplSource_CannotAssignIfItemsPopulated"));

            _myStore = MyStoreInfo.Get();
            ReplenishmentSourceInfo replSource = null;

            replSource = ReplenishmentSourceInfo.Get(replenishmentSourceId);

            if (!replSource.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString
                    ("Generic_ReplenishmentSource_InvalidId"), replenishmentSourceId));

            // Basis "P" needs all of these: a price list id on the source, a price list that
            // exists locally, and a price type of MRP ("M") or RSP ("R"). Each missing condition
            // throws with its own message.
            if (replSource.ReturnRateBasis == "N")
                throw new BLLException(string.Format("Return rate basis not defined by HO. Please contact head office."));

            if (replSource.ReturnRateBasis == "P" && !replSource.ReturnPriceListId.HasValue)
                throw new BLLException("Price List not defined. Please contact head office.");

            if (replSource.ReturnRateBasis == "P")
                if (!replSource.PriceList.HasValue)
                    throw new BLLException("Price List assigned to the selected replenishment source in HO could not be found in store. " +
                        "This may be due to assigned price list was made extinct. Please contact head office.");

            if (replSource.ReturnRateBasis == "P")
                if (replSource.PriceList.PriceType != "M" && replSource.PriceList.PriceType != "R")
                    throw new BLLException("Price List with price type as MRP or RSP is only allowed for store return. Please contact head office.");

            // A new source with a different tax group is refused unless overrideCharges is true,
            // in which case header and item charges are cleared first. With the same tax group,
            // existing charges are kept.
            if (this.ReplenishmentSource.HasValue)
            {
                if (replSource.TaxGroup != this.ReplenishmentSource.TaxGroup)
                {
                    if (!overrideCharges)
                        throw new BLLException(String.Format(AppContext.ResourceManager.GetString("GRT_ReplSource_CannotReassign")));
                    else
                    {
                        ClearHeaderCharges();
                        ClearItemCharges();
                    }
                }
            }
            

            ReplenishmentSource = replSource;
            ReplnGSTIN = ReplenishmentSource.GSTIN;
            ReplnStateCode = replSource.GSTStateCode;
            // A FormApplicable value of 1 maps to true; any other value maps to false.
            IsFormApplicable = (ReplenishmentSource.FormApplicable == 1 ? true : false);
            IsInterStateReturn = ReplenishmentSource.TaxGroup != _myStore.TaxGroup;

            // A store in mode "O" is treated as mode "C" when the source is also "O", and stays
            // "O" when the source is "C". A store already in "C" is untouched. The change is
            // written onto _myStore, so every later mode check here and in AddItem sees it.
            if (ReplenishmentSource.HasValue)
            {
                if (_myStore.ModeOfOperation == "O" && ReplenishmentSource.ModeOfOperation == "O")
                {
                    _myStore.ModeOfOperation = "C";
                }

                if (_myStore.ModeOfOperation == "O" && ReplenishmentSource.ModeOfOperation == "C")
                {
                    _myStore.ModeOfOperation = "O";
                }
            }

            // Default terms and item charges are needed only in mode "O", where item charges come
            // from the source's defaults rather than from GST charge masters.
            if (_myStore.ModeOfOperation == "O")
            {
                _defaultTermsForReplenishmentSource = _DAL.GetDefaultTermForReplenishmentSource(this.ReplenishmentSource.ReplenishmentSourceId);
                _defaultItemChargesForReplenishmentSource = _DAL.GetDefaultItemChargesForReplenishmentSource(this.ReplenishmentSource.ReplenishmentSourceId);
            }

            Int32 oldTradeGroupId = TradeGroupId;

            // Mode "C" trade group rules: a missing GSTIN on either side, or the same GSTIN on
            // both, gives 4 CONSIGNMENT1. Different GSTINs in different states give 2 INTER STATE,
            // and different GSTINs in the same state give 1 LOCAL. For example, store GSTIN A in
            // state X and source GSTIN B in state Y gives 2.
            if (_myStore.ModeOfOperation == "C")
            {
                if (String.IsNullOrEmpty(_myStore.GSTIN) || String.IsNullOrEmpty(_replenishmentSource.GSTIN))
                {
                    if (!IsNew)
                    {
                        if (oldTradeGroupId == 1 || oldTradeGroupId == 2)
                        {
                            RemoveReplenishmentSource();
                            throw new BLLException(String.Format("Old trade group id was {0}. Current trade group id is {1}. Can not assign this replenishment source.",
                                                                 oldTradeGroupId, 4));
                        }
                    }
                    TradeGroupId = 4;
                    TradeGroup = "CONSIGNMENT1";
                }
                else
                {
                    if (_myStore.GSTIN == _replenishmentSource.GSTIN)
                    {
                        TradeGroupId = 4;
                        TradeGroup = "CONSIGNMENT1";
                    }
                    else
                    {
                        if (_myStore.GSTStateCode != _replenishmentSource.GSTStateCode)
                        {
                            if (!IsNew)
                            {
                                if (oldTradeGroupId == 3 || oldTradeGroupId == 4)
                                {
                                    RemoveReplenishmentSource();
                                    throw new BLLException(String.Format("Old trade group id was {0}. Current trade group id is {1}. Can not assign this replenishment source.",
                                                                         oldTradeGroupId, 2));
                                }
                            }
                            TradeGroupId = 2;
                            TradeGroup = "INTER STATE";
                        }
                        else
                        {
                            if (!IsNew)
                            {
                                if (oldTradeGroupId == 3 || oldTradeGroupId == 4)
                                {
                                    RemoveReplenishmentSource();
                                    throw new BLLException(String.Format("Old trade group id was {0}. Current trade group id is {1}. Can not assign this replenishment source.",
                                                                         oldTradeGroupId, 1));
                                }
                            }
                            TradeGroupId = 1;
                            TradeGroup = "LOCAL";
                        }
                    }
                }
            }
            else if (_myStore.ModeOfOperation == "O")
            {
                // In mode "O" the source's own trade group is used, and a non-numeric id becomes
                // 0.
                TradeGroup = replSource.TradeGroup;
                TradeGroupId = DBValueToCLRConverter.ToInt(replSource.TradeGroupId, 0);
            }


            // Price list fields are copied only when the source has a price list; otherwise the
            // previous values stay.
            this.ReturnRateBasis = this.ReplenishmentSource.ReturnRateBasis;
            if (this.ReplenishmentSource.PriceList.HasValue)
            {
                this.ReturnPriceListId = this.ReplenishmentSource.PriceList.PriceListId;
                this.PriceType = this.ReplenishmentSource.PriceList.PriceType;
                this.DiscountMode = this.ReplenishmentSource.PriceList.DiscountMode;
                this.IncludeTaxinDiscount = this.ReplenishmentSource.PriceList.IncludeTaxInDiscount;
                this.DiscountBasis = this.ReplenishmentSource.PriceList.DiscountBasis;
                this.DiscountFactor = this.ReplenishmentSource.PriceList.DiscountFactor;
                this.MultiplesOf = this.ReplenishmentSource.PriceList.MultiplesOf;
                this.RoundLimit = this.ReplenishmentSource.PriceList.RoundLimit;
                this.TaxRateBasis = this.ReplenishmentSource.PriceList.TaxRateBasis;
            }

        }

        /// <summary>
        /// Replaces the source with the record returned for an empty id and blanks the counterparty
        /// GSTIN and state code. Trade group, rate basis, price list settings and charges are left
        /// as they are.
        /// </summary>
        public void RemoveReplenishmentSource()
        {	  
			ReplenishmentSource = ReplenishmentSourceInfo.Get("");
            ReplnGSTIN = string.Empty;
            ReplnStateCode = string.Empty;            
        }

        /// <summary>
        /// Sets the return reason after checking that the id is positive and exists; otherwise
        /// throws BLLException naming the id.
        /// </summary>
        public void AssignReason(int reasonId)
        {
            Guard.ArgumentMustBePositiveInteger(reasonId, "reasonId");

            ReasonInfo reasonInfo = null;

            reasonInfo = ReasonInfo.Get(reasonId);

            if (!reasonInfo.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString(
                    "GRT_InvalidReason"), reasonId));

            ReturnReason = reasonInfo;
        }
        
        /// <summary>
        /// Loads a numbering scheme into the main generator. Only new documents may do this; saved
        /// ones keep theirs. The scheme id is parsed as an integer (0 if not numeric) and kept in
        /// the static last-selected value, so Load starts the next new document in this process
        /// with the same scheme.
        /// </summary>
        public void AssignDocNumberingScheme(String schemeId)
        {
            Guard.ArgumentNotNullOrEmptyString(schemeId, "CurrentDocNumberingScheme");
            if (!IsNew)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString(
                    "Generic_AssignmentNotPossibleInEditMode")));

            _docNumberGenerator.LoadScheme(DBValueToCLRConverter.ToInt(schemeId, 0));
            CurrentDocNumberingScheme = _docNumberGenerator.SchemeName;

            _lastSelectedDocumentScheme = schemeId;
        }

        /// <summary>
        /// Builds one item line for a barcode and quantity coming from a packet. It works out the
        /// line's default rate, rate source, discount and round-off from the return rate basis,
        /// attaches its item charge rows, and computes the line before adding it. The barcode is
        /// replaced by the item master's own barcode. Throws BLLException when no replenishment
        /// source is set, the barcode is unknown or the basis is "N".
        /// </summary>
        private void AddItem(String barCode, Decimal quantity, Int32 packetDocId, String packetNumber,
                             Int32 packetItemId, DateTime packetDate, Int32? GRTAdviceItemId)
        {
            if (!ReplenishmentSource.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString
                    ("GRT_ItemAdd_ReplenishmentSourceNotSelected")));

            ItemInfo itemInfo = ItemInfo.Get(barCode);

            if (!itemInfo.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString
                    ("GRT_InvalidBarCode"), barCode));

            barCode = itemInfo.Barcode;

            Decimal ItemDefaultRate = 0;
            String ItemRateSource = "";
            String ItemRateSourceDisplay = "";
            DataSet dstAdvice = null;
            int isAdviceChargeApplicable = 0;
            Decimal AdviceRateinResrceLevelDscPrice = 0;

            //Price List Properties
            Decimal MRPRSPInResrceLevelDscPrice = 0;
            Decimal ItemLevelDscFactor = 0;
            Decimal ItemLevelDscAmt = 0;
            Decimal RoundOff = 0;
            Decimal RSP = 0;
            Decimal MRP = 0;

            VATInfo vatInfo = null;
            OtherTaxInfo otherTaxInfo = null;

            // Tax masters are looked up for the document date. The other-tax lookup also uses form
            // applicability and the source's trade and tax group ids.
            vatInfo = VATInfo.Get(itemInfo.VatCode, DocDate);
            otherTaxInfo = OtherTaxInfo.Get(itemInfo.VatCode, DocDate, IsFormApplicable ? 1 : 0, ReplenishmentSource.TradeGroupId, ReplenishmentSource.TaxGroupId);
                        
            if (ReturnRateBasis == "N")
                throw new BLLException("Return Rate basis should not be 'None'");

            // Basis "L" tries rate sources in order and stops at the first non-zero rate. The
            // order is: last advice from the selected source, last advice from any other source,
            // then opening stock, local purchase, local conversion or miscellaneous receive, and
            // finally a default derived from MRP or RSP. A rate of zero counts as not found and
            // moves on to the next source.
            if (ReturnRateBasis == "L")
            {
                DataSet dstAdviceRate = _DAL.GetItemRateOfLastAdviceFromSelectedReplenishmentSource(itemInfo.ItemId,
                                                                                        this.ReplenishmentSource.ReplenishmentSourceId);
                if (dstAdviceRate.Tables[0].Rows.Count > 0)
                {
                    String adviceItemId = DBValueToCLRConverter.ToString(dstAdviceRate.Tables[0].Rows[0]["GRCAdviceItemId"], "");
                    ItemDefaultRate = DBValueToCLRConverter.ToDecimal(dstAdviceRate.Tables[0].Rows[0]["AdviceRate"],
                                                                        new Decimal(0, 0, 0, false, 2));
                    // Rate source codes stored on the line: "A" advice, "O" opening, "L" local
                    // purchase, "C" conversion, "M" misc receive, "D" default, "P" price list.
                    // AllowColumnValueChangeExtended lets the user edit the rate only on "D"
                    // lines.
                    ItemRateSource = "A";
                    ItemRateSourceDisplay = "Advice";

                    //Transaction level charges are not applicable in CC. So no need to write code for it.
                    if (_myStore.ModeOfOperation == "O" && ItemDefaultRate > 0)
                    {       
                        // In mode "O" each line gets its own copy of the source's default item
                        // charges. isAdviceChargeApplicable is set to 0 on every path in this
                        // method, so advice charge amounts are written as zero.
                        dstAdvice = _defaultItemChargesForReplenishmentSource.Copy();
                        isAdviceChargeApplicable = 0;
                    }
                }

                if (ItemDefaultRate == 0)//No Advice
                {
                    DataSet dstAdviceRateOfOtherReplnSrc = _DAL.GetItemRateOfLastAdviceFromOtherReplenishmentSource(itemInfo.ItemId, 
                                                                                        this.ReplenishmentSource.ReplenishmentSourceId);
                    if (dstAdviceRateOfOtherReplnSrc.Tables[0].Rows.Count > 0)
                    {
                        String otherAdviceItemId = DBValueToCLRConverter.ToString(dstAdviceRateOfOtherReplnSrc.Tables[0].Rows[0]["GRCAdviceItemId"], "");
                        ItemDefaultRate = DBValueToCLRConverter.ToDecimal(dstAdviceRateOfOtherReplnSrc.Tables[0].Rows[0]["AdviceRate"],
                                                                        new Decimal(0, 0, 0, false, 2));
                        ItemRateSource = "A";
                        ItemRateSourceDisplay = "Advice";

                        if (_myStore.ModeOfOperation == "O" && ItemDefaultRate > 0)
                        {
                            dstAdvice = _defaultItemChargesForReplenishmentSource.Copy();
                            isAdviceChargeApplicable = 0;
                        }
                    }
                }


                if (ItemDefaultRate == 0) //No Advice
                {
                    DataSet dstOpeningLocalPurchaseConversion = _DAL.GetItemRateFromOpeningLocalPurchaseConversion(itemInfo.ItemId);
                    if (dstOpeningLocalPurchaseConversion.Tables[0].Rows.Count > 0)
                    {
                        ItemDefaultRate = DBValueToCLRConverter.ToDecimal(dstOpeningLocalPurchaseConversion.Tables[0].Rows[0]["Rate"],
                                                                        new Decimal(0, 0, 0, false, 2));
                        String stockType = DBValueToCLRConverter.ToString(dstOpeningLocalPurchaseConversion.Tables[0].Rows[0]["StockType"], "");
                        if (stockType == "OPN")
                        {
                            ItemRateSource = "O";
                            ItemRateSourceDisplay = "Opening";
                        }
                        else if (stockType == "PUR")
                        {
                            ItemRateSource = "L";
                            ItemRateSourceDisplay = "Local Purchase";
                        }
                        else if (stockType == "CONVRC")
                        {
                            ItemRateSource = "C";
                            ItemRateSourceDisplay = "Local Conversion";
                        }
                        else if (stockType == "MISI")
                        {
                            ItemRateSource = "M";
                            ItemRateSourceDisplay = "Misc. Receive";
                        }
                    }

                    // The default rate is the price less the store's PriceFactor percentage,
                    // rounded away from zero to two places. Example: MRP 200.00 with PriceFactor
                    // 10 and price type MRP gives 200.00 - 20.00 = 180.00.
                    if (ItemDefaultRate == 0)  // No Advice / Purchase / Conversion
                    {
                        if (_myStore.PriceTypeDisplay == "MRP")
                            ItemDefaultRate = itemInfo.MRP - Math.Round(itemInfo.MRP * (_myStore.PriceFactor / 100), 2, MidpointRounding.AwayFromZero);
                        else if (_myStore.PriceTypeDisplay == "RSP")
                            ItemDefaultRate = itemInfo.RSP - Math.Round(itemInfo.RSP * (_myStore.PriceFactor / 100), 2, MidpointRounding.AwayFromZero);
                        else
                            ItemDefaultRate = Math.Round(itemInfo.MRP * (_myStore.PriceFactor / 100), 2, MidpointRounding.AwayFromZero);

                        RSP = itemInfo.RSP;
                        MRP = itemInfo.MRP;

                        ItemRateSource = "D";
                        ItemRateSourceDisplay = "Default";
                    }
                    // Unlike the advice branches, this copy is made whatever rate was found, as
                    // long as the store is in mode "O".
                    if (_myStore.ModeOfOperation == "O")
                    {
                        dstAdvice = _defaultItemChargesForReplenishmentSource.Copy();
                        isAdviceChargeApplicable = 0;
                    }
                }
                // For the two listed store CUIDs the rate is forced to zero and marked Default,
                // overriding whatever the chain above found.
                if (_myStore.CUID == "VFPLVFCB" || _myStore.CUID == "VFPLVFBB")
                {
                    //Return rate and return amount are taken as zero for these stores.
                    ItemDefaultRate = 0;                   
                    RSP = itemInfo.RSP;                    
                    ItemRateSource = "D";
                    ItemRateSourceDisplay = "Default";

                    dstAdvice = _defaultItemChargesForReplenishmentSource.Copy();
                    isAdviceChargeApplicable = 0;
                }
            }
            else
            {
                //...........Return method is "PriceList"
                if (PriceType == "M")
                    MRPRSPInResrceLevelDscPrice = itemInfo.MRP;
                else if (PriceType == "R")
                    MRPRSPInResrceLevelDscPrice = itemInfo.RSP;


                // Price-list path: the base price is MRP for type "M" or RSP for type "R".
                // GetItemLevelDiscountRate returns the item's discount factor, and through
                // itemPriceCategory it reports "F" when that factor is a fixed price.
                String itemPriceCategory = String.Empty;
                PriceListAssortmentFetcher priceListAssortmentFetcher = new PriceListAssortmentFetcher();
                ItemLevelDscFactor = priceListAssortmentFetcher.GetItemLevelDiscountRate(
                                                        ReplenishmentSource.PriceList,
                                                        this.DocDate,
                                                        DiscountFactor,
                                                        itemInfo,
                                                        PriceType,
                                                        out itemPriceCategory);

                Decimal taxPercentageViaRate = 0;
                String vatComponentName = String.Empty;
                // For a fixed-price category the returned factor becomes the rate itself, with no
                // discount and no round-off.
                if (itemPriceCategory == "F")
                {
                    ItemLevelDscAmt = 0;
                    ItemDefaultRate = ItemLevelDscFactor;
                    AdviceRateinResrceLevelDscPrice = 0;
                }
                else
                {
                    // A tax percentage is needed only when tax is excluded from the discount
                    // ("1"). Otherwise it stays 0, and the tax part added below is zero.
                    if (IncludeTaxinDiscount == "1") //0-include tax, 1-Exclude tax / 2-None
                    {
                        Decimal taxableAmountForGST = 0;
                        Decimal discountedAmount = 0;
                        if (DiscountBasis == "G")//N-Net / G-Gross
                            discountedAmount = 0;//No Dsc amount is considered While calc. GST
                        else if (DiscountBasis == "N")
                        {
                            discountedAmount = (ItemLevelDscFactor / 100) * MRPRSPInResrceLevelDscPrice;
                        }

                        // With tax basis "D" or gross discounting, GST is looked up on the
                        // undiscounted price; otherwise on the price less the discount amount.
                        if (TaxRateBasis == "D" || DiscountBasis == "G")//S-SRate/D-DepValue
                            taxableAmountForGST = MRPRSPInResrceLevelDscPrice;
                        else
                            taxableAmountForGST = MRPRSPInResrceLevelDscPrice - discountedAmount;


                        GSTRateInfo gstInfo = GSTRateInfo.Get(itemInfo.HSCSACCode, taxableAmountForGST,
                                                                itemInfo.RSP, 1, this.DocDate, "NA",
                                                                TradeGroupId.ToString(), _myStore.GSTStateCode,
                                                                TaxRateBasis == "D" ? TaxMethods.Reverse : TaxMethods.Normal
                                                                );

                        // When a GST rate is found, the combined percentage is IGST plus CESS,
                        // e.g. 18 + 0 = 18. Only when no GST rate exists does the code fall back
                        // to VAT for a LOCAL source, or to other tax for any other source, by the
                        // item's tax basis.
                        if (gstInfo.HasValue)
                        {
                            DataSet gstRate = _DAL.GetGSTRate(null, new FilterCriteria("GSTRateId = '" + gstInfo.GSTRateId + "'"), null);
                            if (gstRate.Tables[0].Rows.Count > 0)
                                taxPercentageViaRate = DBValueToCLRConverter.ToDecimal(gstRate.Tables[0].Rows[0]["IGSTRate"], Decimal.Zero) +
                                    DBValueToCLRConverter.ToDecimal(gstRate.Tables[0].Rows[0]["CESSRate"], Decimal.Zero);
                        }
                        else
                        {
                            if (TaxRateBasis == "S")
                            {
                                // The source's trade group name is upper-cased and trimmed before
                                // the comparison, so " local " counts as LOCAL.
                                if (this.ReplenishmentSource.TradeGroup.ToUpper().Trim() == "LOCAL")
                                {
                                    if (!String.IsNullOrEmpty(vatInfo.Basis))
                                    {
                                        if (vatInfo.Basis == "R")
                                            taxPercentageViaRate = VATInfo.GetEffectiveRate(vatInfo.VATId, itemInfo.RSP, ref vatComponentName);

                                        if (vatInfo.Basis == "N")
                                            taxPercentageViaRate = VATInfo.GetEffectiveRate(vatInfo.VATId, (MRPRSPInResrceLevelDscPrice - ItemLevelDscFactor), ref vatComponentName);
                                    }
                                }
                                else
                                {
                                    if (!String.IsNullOrEmpty(otherTaxInfo.Basis))
                                    {
                                        if (otherTaxInfo.Basis == "R")
                                            taxPercentageViaRate = OtherTaxInfo.GetEffectiveRate(otherTaxInfo.TaxId, this.DocDate,
                                                                    IsFormApplicable ? 1 : 0,
                                                                    this.ReplenishmentSource.TradeGroupId,
                                                                    this.ReplenishmentSource.TaxGroupId,
                                                                    itemInfo.RSP, ref vatComponentName);

                                        if (otherTaxInfo.Basis == "N")
                                            taxPercentageViaRate = OtherTaxInfo.GetEffectiveRate(otherTaxInfo.TaxId, this.DocDate,
                                                                    IsFormApplicable ? 1 : 0,
                                                                    this.ReplenishmentSource.TradeGroupId,
                                                                    this.ReplenishmentSource.TaxGroupId,
                                                                    (MRPRSPInResrceLevelDscPrice - ItemLevelDscFactor), ref vatComponentName);
                                    }
                                }
                            }
                            else if (TaxRateBasis == "D")
                            {
                                if (!String.IsNullOrEmpty(vatInfo.Basis))
                                {
                                    if (vatInfo.Basis == "R")
                                        taxPercentageViaRate = VATInfo.GetEffectiveRate(vatInfo.VATId, itemInfo.RSP, ref vatComponentName);

                                    if (vatInfo.Basis == "N")
                                        taxPercentageViaRate = VATInfo.GetEffectiveRate(vatInfo.VATId, (MRPRSPInResrceLevelDscPrice - ItemLevelDscFactor), ref vatComponentName);
                                }
                            }
                        }
                    }

                    // Worked example, tax excluded ("1"), mode "D", basis "G": price 118 with
                    // factor 10 and tax 18. The discount is 11.80, plus a tax part of 118 / 118 ×
                    // 18 = 18.00, giving 29.80, so the rate becomes 118 - 29.80 = 88.20. With "0",
                    // or with mode "U", only the plain percentage is used, rounded to three
                    // places.
                    Decimal taxAmount = 0;

                    if (IncludeTaxinDiscount == "0" || DiscountMode == "U")
                    {
                        //Discount is given on MRP or RSP (and always included the tax in dsc.)
                        ItemLevelDscAmt = (ItemLevelDscFactor / 100) * MRPRSPInResrceLevelDscPrice;
                        ItemLevelDscAmt = Utilities.Round(ItemLevelDscAmt, 3);
                    }

                    if (IncludeTaxinDiscount == "1" && DiscountMode != "U")
                    {
                        ItemLevelDscAmt = (ItemLevelDscFactor / 100) * MRPRSPInResrceLevelDscPrice;

                        //Tax is not the part of dsc. So include it here.
                        if (DiscountBasis == "G")
                            taxAmount = MRPRSPInResrceLevelDscPrice / (100 + taxPercentageViaRate) * taxPercentageViaRate;
                        else if (DiscountBasis == "N")
                            taxAmount = (MRPRSPInResrceLevelDscPrice - ItemLevelDscAmt) / (100 + taxPercentageViaRate) * taxPercentageViaRate;

                        ItemLevelDscAmt = Utilities.Round(ItemLevelDscAmt + taxAmount, 2);
                    }

                    // Mode "U" adds the discount to the base price and "D" subtracts it. Any other
                    // mode leaves the rate at zero.
                    if (DiscountMode == "U")
                        ItemDefaultRate = Utilities.Round(MRPRSPInResrceLevelDscPrice + ItemLevelDscAmt, 2);
                    else if (DiscountMode == "D")
                        ItemDefaultRate = Utilities.Round(MRPRSPInResrceLevelDscPrice - ItemLevelDscAmt, 2);


                    // Multiples rounding, e.g. rate 88.20 with MultiplesOf 5 gives 85 for "L" and
                    // 90 for "U". RoundOff records the before-minus-after difference, here 3.20 or
                    // -1.80. Without a positive MultiplesOf, RoundOff is 0.
                    Decimal ItemDefaultRateBeforeRoundOff = ItemDefaultRate;//(Rate before set by multiple of)

                    //Find out multiple of
                    if (MultiplesOf.HasValue && MultiplesOf.Value > 0)
                    {
                        if (RoundLimit == "L")
                            ItemDefaultRate = Math.Floor(ItemDefaultRate / MultiplesOf.Value) * MultiplesOf.Value;
                        else if (RoundLimit == "U")
                            ItemDefaultRate = Math.Ceiling(ItemDefaultRate / MultiplesOf.Value) * MultiplesOf.Value;
                        else if (RoundLimit == "R")
                            ItemDefaultRate = Utilities.Round(ItemDefaultRate / MultiplesOf.Value, 0) * MultiplesOf.Value;
                    }
                    RoundOff = ItemDefaultRateBeforeRoundOff - ItemDefaultRate;
                    ItemDefaultRate = Utilities.Round(ItemDefaultRate, 2);
                }

                // Price-list lines are always marked source "P", fixed-price ones included.
                ItemRateSource = "P";
                ItemRateSourceDisplay = "Price List";

                //Transaction level charges are not applicable in CC. So no need to write code for it.
                if (_myStore.ModeOfOperation == "O")
                {       
                    dstAdvice = _defaultItemChargesForReplenishmentSource.Copy();
                    isAdviceChargeApplicable = 0;
                }
            }

            // Item and charge rows are created and added inside BusinessCodeContext.
            using (BusinessCodeContext)
            {
                GRTItemsRow[] rows = (GRTItemsRow[])_grtItems.Select(string.Format("Barcode = '{0}'", barCode));

                GRTItemsRow gRTItemsRow = _grtItems.NewGRTItemsRow();

                gRTItemsRow.GRTDocId = _id;
                // Each line takes the next item id. The charge rows built below point to it, so
                // the id must be assigned before they are created.
                gRTItemsRow.GRTItemId = ++_maxGRTItemId;
                gRTItemsRow.ItemId = DBValueToCLRConverter.ToString(itemInfo.ItemId, "");
                gRTItemsRow.ItemName = DBValueToCLRConverter.ToString(itemInfo.Name, "");
                gRTItemsRow.Barcode = DBValueToCLRConverter.ToString(itemInfo.Barcode, "");
                gRTItemsRow.ReturnQty = quantity;
                gRTItemsRow.ReturnRate = ItemDefaultRate;
                // Provisional value; ComputeItemRow recomputes it rounded to two decimals.
                gRTItemsRow.BasicAmt = ItemDefaultRate * quantity;
                gRTItemsRow.Division = DBValueToCLRConverter.ToString(itemInfo.Division, "");
                gRTItemsRow.Section = DBValueToCLRConverter.ToString(itemInfo.Section, "");
                gRTItemsRow.Department = DBValueToCLRConverter.ToString(itemInfo.Department, "");
                gRTItemsRow.Article = DBValueToCLRConverter.ToString(itemInfo.Article, "");
                gRTItemsRow.LRemarks = "";
                gRTItemsRow.IsInventoryItem = DBValueToCLRConverter.ToInt(itemInfo.IsInventoryItem, 0);
                gRTItemsRow.PacketDocId = packetDocId;
                gRTItemsRow.PacketNo = packetNumber;
                gRTItemsRow.PacketItemId = packetItemId;
                gRTItemsRow.PacketDate = packetDate;
                if (GRTAdviceItemId.HasValue)
                    gRTItemsRow.GRTAdviceItemId = GRTAdviceItemId.Value;
                else
                    gRTItemsRow.SetGRTAdviceItemIdNull();
                gRTItemsRow.RSP = itemInfo.RSP;
                gRTItemsRow.MRP = itemInfo.MRP;
                gRTItemsRow.ItemRateSource = ItemRateSource;
                gRTItemsRow.ItemRateSourceDisplay = ItemRateSourceDisplay;
                gRTItemsRow.IsAdviceChargeApplicable = isAdviceChargeApplicable;
                // BasicPrice keeps the rate itself under basis "L", and the MRP or RSP base before
                // discount under "P".
                if (ReturnRateBasis == "L")
                    gRTItemsRow.BasicPrice = ItemDefaultRate;
                else if (ReturnRateBasis == "P")
                    gRTItemsRow.BasicPrice = MRPRSPInResrceLevelDscPrice;

                gRTItemsRow.DiscountFactor = ItemLevelDscFactor;
                gRTItemsRow.DiscountAmt = ItemLevelDscAmt;
                gRTItemsRow.RoundOff = RoundOff;


                // A missing VAT or other-tax master leaves that id and basis null, and
                // ComputeItemRow then gives the matching tax charge a zero factor.
                if (vatInfo.HasValue)
                {
                    gRTItemsRow.VatId = vatInfo.VATId;
                    gRTItemsRow.VatBasis = vatInfo.Basis;
                }
                else
                {
                    gRTItemsRow.SetVatIdNull();
                    gRTItemsRow.SetVatBasisNull();
                }

                if (otherTaxInfo.HasValue)
                {
                    gRTItemsRow.OtherTaxId = otherTaxInfo.TaxId;
                    gRTItemsRow.OtherTaxBasis = otherTaxInfo.Basis;
                }
                else
                {
                    gRTItemsRow.SetOtherTaxIdNull();
                    gRTItemsRow.SetOtherTaxBasisNull();
                }

                gRTItemsRow.HSNSACCode = itemInfo.HSCSACCode;

                // Mode "O": one charge row per default item charge of the source. Factor, basis,
                // sign and formula are copied and the amounts start at zero; tax charges are
                // skipped for non-taxable items.
                if (_myStore.ModeOfOperation == "O")
                {
                    foreach (DataRow dr in dstAdvice.Tables[0].Rows)
                    {
                        String source = DBValueToCLRConverter.ToString(dr["Source"], "");
                        String gstComponent = null;
                        Decimal chargeApplicableOnAmount = 0;
                        String placeHolderChargeSign = string.Empty;

                        GRTChargeItemRow gRTChargeItemRow = _grtChargeItem.NewGRTChargeItemRow();
                        gRTChargeItemRow.GRTChargeItemId = ++_maxGRTChargeItemId;
                        gRTChargeItemRow.GRTDocId = _id;
                        gRTChargeItemRow.GRTItemId = gRTItemsRow.GRTItemId;
                        gRTChargeItemRow["DisplayOrder"] = dr["DisplayOrder"];
                        gRTChargeItemRow["ChargeId"] = dr["ChargeId"];
                        gRTChargeItemRow["ChargeName"] = dr["ChargeName"];
                        gRTChargeItemRow["Factor"] = dr["Factor"];
                        gRTChargeItemRow["Basis"] = dr["Basis"];
                        gRTChargeItemRow["BasisDisplay"] = dr["BasisDisplay"];
                        gRTChargeItemRow["Sign"] = dr["Sign"];
                        gRTChargeItemRow["Formula"] = dr["Formula"];
                        gRTChargeItemRow["IsTax"] = dr["IsTax"];
                        gRTChargeItemRow["Source"] = dr["Source"];
                        gRTChargeItemRow["SourceDisplay"] = dr["SourceDisplay"];
                        gRTChargeItemRow["ChargeAmt"] = new Decimal(0, 0, 0, false, 2);
                        gRTChargeItemRow["ChargeAppAmt"] = new Decimal(0, 0, 0, false, 2);
                        gRTChargeItemRow["AdviceChargeAmt"] = isAdviceChargeApplicable == 1 ? dr["AdviceChargeAmt"] : 0;
                        gRTChargeItemRow["AdviceChargeAppAmt"] = isAdviceChargeApplicable == 1 ? dr["AdviceChargeAppAmt"] : 0;
                        gRTChargeItemRow["GSTComponent"] = gstComponent;

                        // A skipped row is never added, but its id has already been taken from the
                        // counter, so charge-item ids can have gaps.
                        if (gRTChargeItemRow.IsTax == 1 && !itemInfo.IsTaxable)
                        {
                            continue;
                        }
                        else
                            _grtChargeItem.AddGRTChargeItemRow(gRTChargeItemRow);
                    }
                }

                // Mode "C": GST charge rows come from the charge master. Trade group 2 gets IGST
                // and CESS, trade group 1 gets CGST, SGST and CESS, and other trade groups, such
                // as 4, get no charge rows.
                if (_myStore.ModeOfOperation == "C")
                {

                    //Add default charges here


                    String billingGstIN = _myStore.GSTIN;
                    String replnGstIN = _replenishmentSource.GSTIN;
                    Decimal rateGst = 0;
                    decimal taxableValue = 0;
                    DataSet ds = null;
                    if (TradeGroupId == 1 || TradeGroupId == 2)
                    {
                        if (TradeGroupId == 2)
                        {
                            ds = _DAL.GetCharges(null, new FilterCriteria("Source = 'G' AND GSTComponent in('IGST', 'CESS')")
                                          , null);      
                        }
                        else if (TradeGroupId == 1)
                        {
                            ds = _DAL.GetCharges(null, new FilterCriteria("Source = 'G' AND GSTComponent in('CGST', 'SGST', 'CESS')")
                                          , null);
                        }

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            String gstComponent = DBValueToCLRConverter.ToString(dr["GSTComponent"], "");
                            Decimal chargeFactor = 0;
                            GRTChargeItemRow gRTChargeItemRow = _grtChargeItem.NewGRTChargeItemRow();
                            gRTChargeItemRow.GRTChargeItemId = ++_maxGRTChargeItemId;
                            gRTChargeItemRow.GRTDocId = _id;
                            gRTChargeItemRow.GRTItemId = gRTItemsRow.GRTItemId;
                            // DisplayOrder fixes the order in which ComputeItemRow processes the
                            // rows and the row numbers that formula placeholders refer to. Every
                            // row here uses formula "B", i.e. applicable on the basic amount.
                            if (TradeGroupId == 1)
                            {
                                if (gstComponent == "CGST")
                                    gRTChargeItemRow["DisplayOrder"] = 1;
                                else if (gstComponent == "SGST")
                                    gRTChargeItemRow["DisplayOrder"] = 2;
                                else if (gstComponent == "CESS")
                                    gRTChargeItemRow["DisplayOrder"] = 3;
                            }
                            if (TradeGroupId == 2)
                            {
                                if (gstComponent == "IGST")
                                    gRTChargeItemRow["DisplayOrder"] = 1;
                                else if (gstComponent == "CESS")
                                    gRTChargeItemRow["DisplayOrder"] = 2;
                            }

                            gRTChargeItemRow["ChargeId"] = dr["ChargeId"];
                            gRTChargeItemRow["ChargeName"] = dr["ChargeName"];
                            gRTChargeItemRow["Factor"] = dr["Factor"];
                            gRTChargeItemRow["Basis"] = dr["Basis"];
                            gRTChargeItemRow["BasisDisplay"] = dr["BasisDisplay"];
                            gRTChargeItemRow["Sign"] = dr["Sign"];
                            gRTChargeItemRow["Formula"] = "B";
                            gRTChargeItemRow["IsTax"] = dr["IsTax"];
                            gRTChargeItemRow["Source"] = dr["Source"];
                            gRTChargeItemRow["SourceDisplay"] = dr["SourceDisplay"];
                            gRTChargeItemRow["ChargeAmt"] = new Decimal(0, 0, 0, false, 2);
                            gRTChargeItemRow["ChargeAppAmt"] = new Decimal(0, 0, 0, false, 2);
                            gRTChargeItemRow["AdviceChargeAmt"] = 0;
                            gRTChargeItemRow["AdviceChargeAppAmt"] = 0;
                            gRTChargeItemRow["GSTComponent"] = gstComponent;

                            if (gRTChargeItemRow.IsTax == 1 && !itemInfo.IsTaxable)
                            {
                                continue;
                            }
                            else
                                _grtChargeItem.AddGRTChargeItemRow(gRTChargeItemRow);
                        }
                    }

                }

                // The line is computed before it joins the table. Its charge rows are already in
                // _grtChargeItem, so ComputeItemRow finds them by GRTItemId.
                ComputeItemRow(gRTItemsRow);
                _grtItems.AddGRTItemsRow(gRTItemsRow);
            }
        }

        /// <summary>
        /// Adds a document-level charge from the charge master, in mode "B" (Basic) or, for any
        /// other value, Progressive. Refused for a store in mode "C". A charge whose master
        /// ChargeId is already on the document is ignored, so AddCharge adds each master charge at
        /// most once. The new row starts with zero amounts.
        /// </summary>
        public void AddCharge(String chargeId, String mode)
        {
            Guard.ArgumentNotNullOrEmptyString(chargeId, "ChargeId");
            if (_myStore.ModeOfOperation == "C")
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString(
                    "GRT_ChargeSelectionNotRequired")));

            ChargeInfo charge = ChargeInfo.Get(chargeId);

            if (!charge.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString(
                    "GRT_InvalidChargeId"), chargeId));

            DataRow[] drChargesAlreadyAssigned = _grtCharge.Select("ChargeId = '" + chargeId + "'");
            if (drChargesAlreadyAssigned.Length > 0)
                return;				
            string chargeModeValue = mode;
            string chargeModeDisplayValue = "";
            // Any mode other than "B" is stored as given but displayed as Progressive;
            // ComputeDocumentCharges only acts on "B" and "P".
            if (mode == "B")
                chargeModeDisplayValue = "Basic";
            else
                chargeModeDisplayValue = "Progressive";

            using (BusinessCodeContext)
            {
                GRTChargeRow gRTChargeRow = _grtCharge.NewGRTChargeRow();
                gRTChargeRow.GRTDocId = _id;
                gRTChargeRow.GRTChargeId = ++_maxGRTChargeId;
                gRTChargeRow.Basis = charge.Basis;
                gRTChargeRow.BasisDisplay = charge.BasisDisplay;
                gRTChargeRow.ChargeAmt = new Decimal(0, 0, 0, false, 2);
                gRTChargeRow.ChargeAppAmt = new Decimal(0, 0, 0, false, 2);
                gRTChargeRow.ChargeId = charge.ChargeId;
                gRTChargeRow.ChargeMode = chargeModeValue;
                gRTChargeRow.ChargeModeDisplay = chargeModeDisplayValue;
                gRTChargeRow.ChargeName = charge.ChargeName;
                // DisplayOrder equals the new GRTChargeId, so header charges keep the order in
                // which they were added.
                gRTChargeRow.DisplayOrder = gRTChargeRow.GRTChargeId;
                gRTChargeRow.Factor = charge.Factor;
                gRTChargeRow.Formula = "";
                gRTChargeRow.IsTax = charge.IsTax;
                gRTChargeRow.Sign = charge.Sign;
                gRTChargeRow.Source = charge.Source;
                gRTChargeRow.SourceDisplay = charge.SourceDisplay;

                _grtCharge.AddGRTChargeRow(gRTChargeRow);
            }
        }

        /// <summary>
        /// Attaches a packet and all its items to the document. CanAddPacket validates the packet,
        /// it is locked for use, its row is added, and then each packet item goes through AddItem.
        /// If any item fails, the items and charges added for this packet are deleted, the packet
        /// row is removed, totals are recomputed and the error is rethrown as BLLException with the
        /// same message.
        /// </summary>
        public void AddPacket(Int32 packetId, String storeReplnSourceId)
        {
            String failureReason = string.Empty;
            Guard.ArgumentMustBePositiveInteger(packetId, "packetId");

            if (String.IsNullOrEmpty(storeReplnSourceId))
                throw new BLLException("Invalid replenishment source supplied. Cannot add packet.");

            DataSet dstPacket = null;

            if (!CanAddPacket(packetId, storeReplnSourceId, out failureReason, out dstPacket))
                throw new BLLException(failureReason);
            if (dstPacket.Tables[0].Rows.Count == 0)
                throw new BLLException("No packet record found.");

            String packetNo = DBValueToCLRConverter.ToString(dstPacket.Tables[0].Rows[0]["PacketNo"], "");
            // Lock signature "Packet_<id>". CanAddPacket checks the same signature and
            // RemovePacket releases it.
            String lockSignature = LockedDocumentTypes.Packet.ToString() + "_" + packetId;
            Lock(LockedDocumentTypes.Packet, packetNo, lockSignature, LockReason.Use, "");

            DataSet dstPacketItems = _DAL.GetPacketItems(null, new FilterCriteria("PacketDocId = '" + packetId + "'"), null);

            using (BusinessCodeContext)
            {
                using (BypassAuthorizationChecks)
                {
                    GRTPacketsRow grtPacketsRow = _grtPackets.NewGRTPacketsRow();
                    grtPacketsRow.PacketDocId = DBValueToCLRConverter.ToInt(dstPacket.Tables[0].Rows[0]["PacketDocId"], 0);
                    grtPacketsRow.PacketNo = DBValueToCLRConverter.ToString(dstPacket.Tables[0].Rows[0]["PacketNo"], "");
                    // A null packet date falls back to the current time.
                    grtPacketsRow.PacketDate = DBValueToCLRConverter.ToDateTime(dstPacket.Tables[0].Rows[0]["PacketDate"], DateTime.Now);
                    grtPacketsRow.StoreReplnSourceId = DBValueToCLRConverter.ToString(dstPacket.Tables[0].Rows[0]["StoreReplnSourceId"], "");
                    grtPacketsRow.StoreReplnSourceName = DBValueToCLRConverter.ToString(dstPacket.Tables[0].Rows[0]["StoreReplnSourceName"], "");
                    grtPacketsRow.Selected = 1;
                    _grtPackets.AddGRTPacketsRow(grtPacketsRow);

                    // Re-adding a packet removed earlier in this session drops it from the removed
                    // list, so GetAvailablePackets does not offer it twice.
                    if (_removedGRTPackets.Rows.Contains(grtPacketsRow.PacketDocId))
                    {
                        GRTPacketsRow[] rows = (GRTPacketsRow[])_removedGRTPackets.Select("PacketDocId = " + grtPacketsRow.PacketDocId
                                                                                          + " AND StoreReplnSourceId = '" + storeReplnSourceId + "'");
                        _removedGRTPackets.RemoveGRTPacketsRow(rows[0]);
                    }
  

                    // Item ids only grow, so every row created for this packet has an id above
                    // this mark; the rollback deletes rows by that rule.
                    Int32 lastItemIdBeforePacket = _maxGRTItemId;
                    try
                    {
                        DateTime currentDate = AppContext.CurrentDate;
                        // Packet id, number and date are copied onto every item, so RemovePacket
                        // can later find the items by PacketDocId.
                        foreach (DataRow dr in dstPacketItems.Tables[0].Rows)
                        {
                            String barCode = DBValueToCLRConverter.ToString(dr["BarCode"], "");
                            Decimal quantity = DBValueToCLRConverter.ToDecimal(dr["Qty"], new Decimal(0, 0, 0, false, 2));

                            Int32 packetDocId = DBValueToCLRConverter.ToInt(dstPacket.Tables[0].Rows[0]["PacketDocId"], 0);
                            String packetNumber = DBValueToCLRConverter.ToString(dstPacket.Tables[0].Rows[0]["PacketNo"], "");
                            DateTime packetDate = DBValueToCLRConverter.ToDateTime(dstPacket.Tables[0].Rows[0]["PacketDate"], DateTime.Now);
                            Int32 packetItemId = DBValueToCLRConverter.ToInt(dr["PacketItemId"], 0);
                            Int32? gRTAdviceItemId = DBValueToCLRConverter.ToNullableInt(dr["GRTAdviceItemId"]);

                            AddItem(barCode, quantity, packetDocId, packetNumber, packetItemId, packetDate, gRTAdviceItemId);
                        }
                    }
                    catch (Exception ex)
                    {
                        using (BusinessCodeContext)
                        {
                            foreach (DataRow chargeItemRow in _grtChargeItem.Select("GRTItemId > " + lastItemIdBeforePacket))
                                chargeItemRow.Delete();
                            foreach (DataRow itemRow in _grtItems.Select("GRTItemId > " + lastItemIdBeforePacket))
                                itemRow.Delete();
                            grtPacketsRow.Delete();
                        }
                        ComputeDocumentGross();
                        ComputeDocumentCharges();
                        ComputeDocumentNet();
                        throw new BLLException(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Detaches a loaded packet: deletes its items and their charge rows, moves the packet row
        /// into the removed list, recomputes totals and releases the packet lock. Throws
        /// BLLException if the packet is not on this document.
        /// </summary>
        public void RemovePacket(Int32 packetId)
        {
            Guard.ArgumentMustBePositiveInteger(packetId, "PacketId");

            GRTPacketsRow row = _grtPackets.FindByPacketDocId(packetId);

            if (row == null)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString(
                "GRT_PacketNotLoaded"), packetId));

            GRTItemsRow[] itemsRows = (GRTItemsRow[])_grtItems.Select("PacketDocId = " + packetId);

            using (BusinessCodeContext)
            {
                using (BypassAuthorizationChecks)
                {
                    foreach (GRTItemsRow GRTItemsRow in itemsRows)
                    {
                        Int32 GRTItemId = DBValueToCLRConverter.ToInt(GRTItemsRow["GRTItemId"], 0);

                        DataRow[] grtChargeItemRows = _grtChargeItem.Select("GRTItemId = " + GRTItemId);
                        if (grtChargeItemRows.Length != 0)
                        {
                            foreach (DataRow grtChargeItemRow in grtChargeItemRows)
                                grtChargeItemRow.Delete();
                        }
                        GRTItemsRow.Delete();
                    }

                    // The row is imported before Delete, so the copy keeps the row's values rather
                    // than a deleted state.
                    _removedGRTPackets.ImportRow(row);
                    row.Delete();
                }
            }

            ComputeDocumentGross();
            ComputeDocumentCharges();
            ComputeDocumentNet();


            //Remove packet lock information
            String lockSignature = LockedDocumentTypes.Packet.ToString() + "_" + packetId;
            Unlock(lockSignature);
        }

        /// <summary>
        /// Deletes document-level charge rows whose GRTChargeId equals the argument; this is the
        /// document-local id, not the master ChargeId. An id with no match deletes nothing, and the
        /// totals are still recomputed.
        /// </summary>
        public void RemoveCharge(String chargeId)
        {
            Guard.ArgumentNotNullOrEmptyString(chargeId, "GRTChargeId");
            GRTChargeRow[] rows = (GRTChargeRow[])_grtCharge.Select("GRTChargeId = '" + chargeId + "'");
            using (BusinessCodeContext)
            {
                foreach (GRTChargeRow VRTChargeRow in rows)
                    VRTChargeRow.Delete();
            }

            ComputeDocumentGross();
            ComputeDocumentCharges();
            ComputeDocumentNet();
        }


        //Validators
        public RowValidationResults GRTItemRowValidator(DataRow drow, out String reason)
        {
            reason = "";

            // Reads rate, RSP, MRP and rate source from the row, treating nulls as zero or empty,
            // and defers to IsGRTItemValid.
            return IsGRTItemValid(DBValueToCLRConverter.ToDecimal(drow["ReturnRate"], Decimal.Zero),
                DBValueToCLRConverter.ToDecimal(drow["RSP"], Decimal.Zero),
                DBValueToCLRConverter.ToDecimal(drow["MRP"], Decimal.Zero),
                DBValueToCLRConverter.ToString(drow["ItemRateSource"], ""),
                out reason);
        }

        /// <summary>
        /// Reads HChargeSign and HChargeRate from a row and passes them to IsGRTChargeValid, which
        /// lets a null rate pass.
        /// </summary>
        public RowValidationResults ChargeRowValidator(DataRow drow, out String reason)
        {
            reason = "";

            return IsGRTChargeValid(DBValueToCLRConverter.ToString(drow["HChargeSign"], ""),
                DBValueToCLRConverter.ToNullableDecimal(drow["HChargeRate"]), out  reason);
        }

        /// <summary>
        /// Compares the tax groups of two replenishment sources looked up by id.
        /// </summary>
        public Boolean IsInSameTaxGroup(String replenishmentSourceId1, String replenishmentSourceId2)
        {
            ReplenishmentSourceInfo repSource1 = null;
            ReplenishmentSourceInfo repSource2 = null;

            repSource1 = ReplenishmentSourceInfo.Get(replenishmentSourceId1);
            repSource2 = ReplenishmentSourceInfo.Get(replenishmentSourceId2);

            return repSource1.TaxGroup == repSource2.TaxGroup;
        }

        /// <summary>
        /// Checks, in this order: the post right, read-only state, an unsaved new document, a
        /// status other than Open, unsaved changes, and a lock held from another machine. It
        /// reports the first failure. A lock taken from this machine does not block posting.
        /// </summary>
        public Boolean CanPost(out String failureReason)
        {
            failureReason = String.Empty;

            if (!AuthorizationRules.IsExecuteAllowed("Post"))
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString(
                                   "Generic_InsufficientRightsForPosting"));
                return false;
            }

            if (IsReadOnly)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString(
                            "Generic_Post_NotAllowedForReadOnlyInstance"));
                return false;
            }

            if (IsNew)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString(
                            "Generic_Post_NotAllowedBeforeSave"));
                return false;
            }

            if (Status != GRTStatus.Open)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString(
                        "Generic_ReadOnly_AlreadyPosted"));
                return false;
            }

            if (IsDirty)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString(
                                "Generic_Post_NotAllowedBeforeSave"));
                return false;
            }

            // Same signature format as Get_LockDetail, so this finds the document's edit lock.
            String signature = LockedDocumentTypes.GRTDocument.ToString() + "_" + GRTId;
            LockInfo info = GetLockState(signature);

            if (info.IsLocked && info.Terminal != Environment.MachineName)
            {
                failureReason = String.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine +
                    Environment.NewLine + "The lock was placed at {4}.",
                    info.LockedDocumentTypeDisplay, info.LockReason, info.User, info.Terminal,
                    info.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), info.LockedDocumentNo);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Document-level charges are available only when the store is not in mode "C", matching
        /// the check in AddCharge.
        /// </summary>
        public Boolean CanAddCharges()
        {
            if (_myStore.ModeOfOperation == "C")
                return false;
            return true;
        }

        /// <summary>
        /// Returns false with a reason when the RestrictGoodsReturnEntry policy is on.
        /// </summary>
        public Boolean CanAdd(out String reason)
        {
            reason = "";

            if (Convert.ToBoolean(PolicySettingReader.Read("RestrictGoodsReturnEntry")))
            {
                reason = String.Format(AppContext.ResourceManager.GetString(
                                    "GRT_GoodReturnEntryRestricted"));
                return false;
            }           

            return true;
        }

        /// <summary>
        /// Only an Open document may be deleted.
        /// </summary>
        public Boolean CanDelete(out String reason)
        {
            reason = "";

            Boolean canDelete = true;

            if (Status != GRTStatus.Open)
            {
                reason = AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted");
                return false;
            }

            return canDelete;
        }

        /// <summary>
        /// Returns false with a reason when more whole days than PendingSettlementThreshold have
        /// passed since the latest settled date, or since operation start if nothing is settled;
        /// returns true otherwise. Example: threshold 3 and a latest settlement five days ago gives
        /// 5 &gt; 3, so false.
        /// </summary>
        public Boolean IsSettlementThresholdCrossed(out String reason)
        {
            reason = "";
            TimeSpan settlementElapsedTime = new TimeSpan();
            DateTime currentDate = AppContext.CurrentDate;
            Int32 settlementThreshold = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));
            String filterForPendingSettlement = "Status = 'S'";
            DataSet dstSettlements = _DAL.GetSettlementData(new ColumnList(new String[] { "MAX(StlmFor) as StlmFor" }),
                                                                        new FilterCriteria(filterForPendingSettlement), null);

            // MAX over no settled rows still yields a single row, holding DBNull, so the first row
            // is read without a count check.
            if (dstSettlements.Tables[0].Rows[0]["StlmFor"] == DBNull.Value)
                settlementElapsedTime = currentDate - _myStore.OperationStartDate;
            else
                settlementElapsedTime = currentDate - DBValueToCLRConverter.ToDateTime
                    (dstSettlements.Tables[0].Rows[0]["StlmFor"], currentDate);


            if (settlementElapsedTime.Days > settlementThreshold)
            {
                reason = String.Format(String.Format(AppContext.ResourceManager.GetString(
                                        "Generic_RestrictedBySettlementThreshold"), settlementThreshold));
                return false;
            }


            return true;
        }

        /// <summary>
        /// Builds the list of packets the user can still attach. It offers closed packets ("C")
        /// from the current source or any source routed through it, dated on or before the document
        /// date, that are not tied to another document and not already attached here. Packets
        /// removed in this session for the same source are appended with Selected cleared. Throws
        /// BLLException if no source is set.
        /// </summary>
        public GRTPacketsDataTable GetAvailablePackets()
        {
            if (!this.ReplenishmentSource.HasValue)
                throw new BLLException("No replenishment source is selected. Please select a replenishment source first.");

            GRTPacketsDataTable tempGRTPackets = new GRTPacketsDataTable();

            // Sources whose TransitViaStoreReplnSourceId is the current source are included, so
            // the id list reads like "12,15,10", always ending with the current source id.
            DataSet dstReplnSources = _DAL.GetReplenishmentSources(new ColumnList(new String[] { 
                                                                    "StoreReplnSourceId"}),
                                                                    new FilterCriteria(
                                                                        "TransitViaStoreReplnSourceId = " +
                                                                        this.ReplenishmentSource.ReplenishmentSourceId),
                                                                    null);

            String relatedReplnSourceIds = string.Empty;
            if (dstReplnSources.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dstReplnSources.Tables[0].Rows)
                {
                    relatedReplnSourceIds += (DBValueToCLRConverter.ToString(dr["StoreReplnSourceId"], "")) + ",";
                }
            }

            relatedReplnSourceIds += this.ReplenishmentSource.ReplenishmentSourceId;

            //Packets which are not allocated to any other document
            
            string filter = string.Format("(GRTDocId is null or GRTDocId = " + this.GRTId + ") AND CONVERT(date, PacketDate) <= {0} AND StoreReplnSourceId in ({1})" +
                " AND Status = 'C'", Utilities.CreateSQLDateString(DocDate, false),
                relatedReplnSourceIds);

            DataSet dstPackets = _DAL.GetAvailablePackets(new ColumnList(new String[] { 
                                                                    "PacketId as PacketDocId", "PacketNo", "PacketDate", "StoreReplnSourceId",
                                                                    "StoreReplnSourceName","0 As Selected"}),
                                                                    new FilterCriteria(filter), null);

            foreach (DataRow dr in dstPackets.Tables[0].Rows)
            {
                Int32 packetDocId = DBValueToCLRConverter.ToInt(dr["PacketDocId"], 0);
                // Packets already attached to this document are deleted from the result before it
                // is copied into the typed table.
                if (GRTPackets.Rows.Contains(packetDocId))
                {
                    dr.Delete();
                }
            }

            Utilities.BuildTypedDataTable(tempGRTPackets, dstPackets.Tables[0]);
            
            if (_removedGRTPackets.Rows.Count > 0)
            {
                foreach (GRTCollection.GRTPacketsRow pkRows in _removedGRTPackets)
                {
                    if (pkRows.StoreReplnSourceId == this.ReplenishmentSource.ReplenishmentSourceId)
                    {
                        if (!tempGRTPackets.Rows.Contains(pkRows.PacketDocId))
                        {
                            // Setting Selected to 0 also changes the row held in the removed list
                            // itself, before the copy is imported.
                            pkRows.Selected = 0;
                            tempGRTPackets.ImportRow(pkRows);
                        }
                    }
                }
            }

            return tempGRTPackets;
        }

        /// <summary>
        /// Checks whether a packet can be attached and returns its header row through dstPacket. It
        /// fails when no source is set or the packet is not found for the given source, and when
        /// saved items already tie the packet to another document. It returns true at once when
        /// saved items tie the packet to this document but it is not currently attached. Otherwise
        /// it fails if any lock exists on the packet.
        /// </summary>
        public Boolean CanAddPacket(Int32 packetId, string storeReplnSourceId,
                                    out String failureReason, out DataSet dstPacket)
        {
            failureReason = String.Empty;
            String packetNumber = string.Empty;
            dstPacket = null;
                              
            if(!this.ReplenishmentSource.HasValue)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString(
                "GRT_ItemAdd_ReplenishmentSourceNotSelected"));
                return false;
            }

            //Get packets by id                
            dstPacket = _DAL.GetAvailablePackets(new ColumnList(new String[] { "PacketId as PacketDocId", 
                "PacketNo", "PacketDate", "StoreReplnSourceId", "StoreReplnSourceName" }),
                new FilterCriteria("PacketId = " + packetId + " AND StoreReplnSourceId = '"
                    + (storeReplnSourceId ?? "").Replace("'", "''") + "'"), null);

            if (dstPacket.Tables[0].Rows.Count == 0)
            {
                failureReason = String.Format(AppContext.ResourceManager.GetString(
                            "GRT_PacketNotExist"), packetId);
                return false;
            }

            packetNumber = DBValueToCLRConverter.ToString(dstPacket.Tables[0].Rows[0]["PacketNo"], "");

            DataSet dstGRTItems = _DAL.GetGRTItems(null,
                new FilterCriteria("PacketDocId = '" + packetId + "'"), null);

            // Only the first saved item row is read to decide which document owns the packet.
            if (dstGRTItems.Tables[0].Rows.Count > 0)
            {
                Int32 GRTDocId = DBValueToCLRConverter.ToInt(dstGRTItems.Tables[0].Rows[0]["GRTDocId"], 0);

                if (GRTId != GRTDocId)
                {
                    failureReason = String.Format(AppContext.ResourceManager.GetString(
                        "GRT_PacketAlreadyTaggedInOtherGRT"), packetNumber);
                    return false;
                }
                else
                {
                    if (!GRTPackets.Rows.Contains(packetId))  //packetId ==  PacketDocId
                        return true;
                }
            }

            String lockSignature = LockedDocumentTypes.Packet.ToString() + "_" + packetId;
            LockInfo info = GetLockState(lockSignature);

            // Unlike CanPost, any lock blocks here, including one held from this machine.
            if (info.IsLocked)
            {
                failureReason = String.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine +
                    Environment.NewLine + "The lock was placed at {4}.",
                    info.LockedDocumentTypeDisplay, info.LockReason, info.User, info.Terminal,
                    info.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), info.LockedDocumentNo);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Returns whether the signature is locked and, if so, a message naming the document, lock
        /// reason, user, terminal and lock time.
        /// </summary>
        public Boolean IsLocked(String signature, out String message)
        {
            LockInfo info = GetLockState(signature);
            message = string.Empty;

            if (info.IsLocked)
            {
                message = String.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." + Environment.NewLine +
                    Environment.NewLine + "The lock was placed at {4}.",
                    info.LockedDocumentTypeDisplay, info.LockReason, info.User, info.Terminal,
                    info.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), info.LockedDocumentNo);
            }
            return info.IsLocked;
        }

        /// <summary>
        /// True when any settled settlement exists for the document date or later.
        /// </summary>
        public Boolean IsGRTDateSettled()
        {
            DataSet dstSettlementData = _DAL.GetSettlementData(null,
                                new FilterCriteria("Status = 'S' AND StlmFor > = " 
                                                        + Utilities.CreateSQLDateString(DocDate, false)), null);
            //Status 'S'  supplied here is for consistency
            if (dstSettlementData.Tables[0].Rows.Count > 0)
				return true;
            
			return false;
        }

        #region UDF

        /// <summary>
        /// Packs the UDF values into dictionaries keyed "UDFString1" to "UDFString10", "UDFNUM01"
        /// to "UDFNUM05" and "UDFDATE01" to "UDFDATE05". The decimal dictionary is returned empty,
        /// since the document holds no decimal UDF fields.
        /// </summary>
        public void GetUDFCurrentValues(out Dictionary<String, String> udfCurrentStringValues,
                                            out Dictionary<String, Nullable<Int32>> udfCurrentIntValues,
                                            out Dictionary<String, Nullable<Decimal>> udfCurrentDecimalValues,
                                            out Dictionary<String, Nullable<DateTime>> udfCurrentDateTimeValues)
        {
            Dictionary<string, String> StringValue = new Dictionary<string, string>();
            StringValue.Add("UDFString1", UDF1);
            StringValue.Add("UDFString2", UDF2);
            StringValue.Add("UDFString3", UDF3);
            StringValue.Add("UDFString4", UDF4);
            StringValue.Add("UDFString5", UDF5);
            StringValue.Add("UDFString6", UDF6);
            StringValue.Add("UDFString7", UDF7);
            StringValue.Add("UDFString8", UDF8);
            StringValue.Add("UDFString9", UDF9);
            StringValue.Add("UDFString10", UDF10);

            Dictionary<string, Int32?> IntValue = new Dictionary<string, Int32?>();
            IntValue.Add("UDFNUM01", UDFNUM01);
            IntValue.Add("UDFNUM02", UDFNUM02);
            IntValue.Add("UDFNUM03", UDFNUM03);
            IntValue.Add("UDFNUM04", UDFNUM04);
            IntValue.Add("UDFNUM05", UDFNUM05);

            Dictionary<string, DateTime?> dateValue = new Dictionary<string, DateTime?>();
            dateValue.Add("UDFDATE01", UDFDATE01);
            dateValue.Add("UDFDATE02", UDFDATE02);
            dateValue.Add("UDFDATE03", UDFDATE03);
            dateValue.Add("UDFDATE04", UDFDATE04);
            dateValue.Add("UDFDATE05", UDFDATE05);

            Dictionary<string, Decimal?> decDefaultValue = new Dictionary<string, Decimal?>();

            udfCurrentStringValues = StringValue;
            udfCurrentIntValues = IntValue;
            udfCurrentDecimalValues = decDefaultValue;
            udfCurrentDateTimeValues = dateValue;

        }

        /// <summary>
        /// Copies values back using the same keys. Each dictionary must hold every key, because the
        /// Dictionary indexer throws KeyNotFoundException for a missing one. The decimal dictionary
        /// is not read.
        /// </summary>
        public void SetUDFValues(Dictionary<String, String> udfCurrentStringValues, 
                                            Dictionary<String, Nullable<Int32>> udfCurrentIntValues,
                                            Dictionary<String, Nullable<Decimal>> udfCurrentDecimalValues,
                                            Dictionary<String, Nullable<DateTime>> udfCurrentDateTimeValues)
        {
            UDF1 = udfCurrentStringValues["UDFString1"];
            UDF2 = udfCurrentStringValues["UDFString2"];
            UDF3 = udfCurrentStringValues["UDFString3"];
            UDF4 = udfCurrentStringValues["UDFString4"];
            UDF5 = udfCurrentStringValues["UDFString5"];
            UDF6 = udfCurrentStringValues["UDFString6"];
            UDF7 = udfCurrentStringValues["UDFString7"];
            UDF8 = udfCurrentStringValues["UDFString8"];
            UDF9 = udfCurrentStringValues["UDFString9"];
            UDF10 = udfCurrentStringValues["UDFString10"];
            UDFNUM01 = udfCurrentIntValues["UDFNUM01"];
            UDFNUM02 = udfCurrentIntValues["UDFNUM02"];
            UDFNUM03 = udfCurrentIntValues["UDFNUM03"];
            UDFNUM04 = udfCurrentIntValues["UDFNUM04"];
            UDFNUM05 = udfCurrentIntValues["UDFNUM05"];
            UDFDATE01 = udfCurrentDateTimeValues["UDFDATE01"];
            UDFDATE02 = udfCurrentDateTimeValues["UDFDATE02"];
            UDFDATE03 = udfCurrentDateTimeValues["UDFDATE03"];
            UDFDATE04 = udfCurrentDateTimeValues["UDFDATE04"];
            UDFDATE05 = udfCurrentDateTimeValues["UDFDATE05"];

        }

        /// <summary>
        /// True when any UDF definition exists for table GRTDoc.
        /// </summary>
        public bool IsUDFConfigured()
        {
            DataSet dstUDF = _DAL.GetUDFInfo(null, new FilterCriteria("TableName = 'GRTDoc'"), null);
            if (dstUDF.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;

        }

        /// <summary>
        /// Collects the upper-case column names of empty UDFs (null or empty strings, null numbers
        /// and dates). It passes them with table GRTDoc to UDFInformationModel.IsUDFEntryRequired
        /// and returns that answer.
        /// </summary>
        public bool IsUDFEntryRequired()
        {
            List<String> emptyUDFFieldNames = new List<string>();
            if (String.IsNullOrEmpty(UDF1))
                emptyUDFFieldNames.Add("UDFSTRING1");
            if (String.IsNullOrEmpty(UDF2))
                emptyUDFFieldNames.Add("UDFSTRING2");
            if (String.IsNullOrEmpty(UDF3))
                emptyUDFFieldNames.Add("UDFSTRING3");
            if (String.IsNullOrEmpty(UDF4))
                emptyUDFFieldNames.Add("UDFSTRING4");
            if (String.IsNullOrEmpty(UDF5))
                emptyUDFFieldNames.Add("UDFSTRING5");
            if (String.IsNullOrEmpty(UDF6))
                emptyUDFFieldNames.Add("UDFSTRING6");
            if (String.IsNullOrEmpty(UDF7))
                emptyUDFFieldNames.Add("UDFSTRING7");
            if (String.IsNullOrEmpty(UDF8))
                emptyUDFFieldNames.Add("UDFSTRING8");
            if (String.IsNullOrEmpty(UDF9))
                emptyUDFFieldNames.Add("UDFSTRING9");
            if (String.IsNullOrEmpty(UDF10))
                emptyUDFFieldNames.Add("UDFSTRING10");

            if (!UDFNUM01.HasValue)
                emptyUDFFieldNames.Add("UDFNUM01");
            if (!UDFNUM02.HasValue)
                emptyUDFFieldNames.Add("UDFNUM02");
            if (!UDFNUM03.HasValue)
                emptyUDFFieldNames.Add("UDFNUM03");
            if (!UDFNUM04.HasValue)
                emptyUDFFieldNames.Add("UDFNUM04");
            if (!UDFNUM05.HasValue)
                emptyUDFFieldNames.Add("UDFNUM05");

            if (!UDFDATE01.HasValue)
                emptyUDFFieldNames.Add("UDFDATE01");
            if (!UDFDATE02.HasValue)
                emptyUDFFieldNames.Add("UDFDATE02");
            if (!UDFDATE03.HasValue)
                emptyUDFFieldNames.Add("UDFDATE03");
            if (!UDFDATE04.HasValue)
                emptyUDFFieldNames.Add("UDFDATE04");
            if (!UDFDATE05.HasValue)
                emptyUDFFieldNames.Add("UDFDATE05");

            UDFInformationModel udfInformationModel = new UDFInformationModel();

            if (udfInformationModel.IsUDFEntryRequired("GRTDoc", emptyUDFFieldNames))
                return true;
            else
                return false;
        }
        #endregion

        #endregion

        #region Protected Methods

        /// <summary>
        /// Lets create and edit roles change charge Factor and Sign and item ReturnRate, and grants
        /// every packet collection change only to DummyRole. It also lets post roles execute
        /// "Post", which CanPost checks.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<String> CreateAllowedRoles = moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            List<String> EditAllowedRoles = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);          

            AuthorizationRules.AllowEditColumn("GRTCharge", "Factor", CreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("GRTCharge", "Factor", EditAllowedRoles.ToArray());

            AuthorizationRules.AllowEditColumn("GRTCharge", "Sign", CreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("GRTCharge", "Sign", EditAllowedRoles.ToArray());

            AuthorizationRules.AllowEditColumn("GRTItems", "ReturnRate", CreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("GRTItems", "ReturnRate", EditAllowedRoles.ToArray());

            AuthorizationRules.AllowAddToCollection("GRTPackets", DummyRole.RoleName);
            AuthorizationRules.AllowEditCollection("GRTPackets", DummyRole.RoleName);
            AuthorizationRules.AllowDeleteFromCollection("GRTPackets", DummyRole.RoleName);

            #region InstanceMethods
            INPOSModuleRightsReader moduleRight = Unity.Instance.Resolve<INPOSModuleRightsReader>();
            List<String> PostAllowedRoles = moduleRight.GetPostAllowedRoles(ModuleShortCode);

            AuthorizationRules.AllowExecute("Post", PostAllowedRoles.ToArray());
            #endregion
        }

        /// <summary>
        /// A document that is no longer Open becomes read-only for every caller.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            if (Status != GRTStatus.Open)
                AuthorizationRules.InstanceMarkReadOnly(String.Format(AppContext.ResourceManager.GetString(
                    "Generic_ReadOnly_AlreadyPosted")));
        }

        /// <summary>
        /// Type-level create, get, edit and delete rights, each taken from the role list the rights
        /// reader returns for this module.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<String> createAllowedRoles = moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowCreate(typeof(GoodReturnModel), createAllowedRoles.ToArray());

            List<String> getAllowedRoles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(GoodReturnModel), getAllowedRoles.ToArray());

            List<String> editAllowedRoles = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(GoodReturnModel), editAllowedRoles.ToArray());

            List<String> deleteAllowedRoles = moduleRightsReader.GetDeleteAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowDelete(typeof(GoodReturnModel), deleteAllowedRoles.ToArray());
        }

        protected override void New_Data()
        {
            // The always-false filter "1 = 2" makes Get_Data return an empty header set, to which
            // it adds one blank row for Load. The generators' flags are then reset for the new
            // document.
            Get_Data(new FilterCriteria("1 = 2"));
            IXLEDEX.DocNumbering.Business.DocNumberGenerator.ResetFlag(_docgenerator);
        }

        /// <summary>
        /// Loads the header that matches the criteria, plus its packets, items, header charges and
        /// item charges by GRTDocId, and hands all five sets to Load. For a saved document with no
        /// matching header it throws "This record is no longer available."; a new document gets a
        /// blank header row and id 0 for the child queries.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            Int32 GRTDocId = 0;
            DataSet dstGRTDocs = _DAL.GetGRTDocuments(null, criteria, null);
            if (!IsNew)
            {
                if (dstGRTDocs.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }

            if (IsNew)
            {
                DataRow drow = dstGRTDocs.Tables[0].NewRow();
                dstGRTDocs.Tables[0].Rows.Add(drow);
            }
            else
            {
                GRTDocId = DBValueToCLRConverter.ToInt(dstGRTDocs.Tables[0].Rows[0]["GRTDocId"], 0);
            }

            // The distinct column keeps one row per packet id, number and date.
            DataSet dstGRTPackets = _DAL.GetAvailablePackets(new ColumnList(new String[] { "distinct PacketId as PacketDocId, PacketNo, PacketDate", 
                                                                        "StoreReplnSourceId", "StoreReplnSourceName"}),
                                                                        new FilterCriteria("GRTDocId = " + GRTDocId), null);

            DataSet dstGRTItems = _DAL.GetGRTItems(null, new FilterCriteria("GRTDocId = " + GRTDocId), null);

            
            //GRT Charge Entry
            DataSet dstGRTCharges = _DAL.GetGRTCharge(null, new FilterCriteria("GRTDocId = " + GRTDocId), null);
            DataSet dstGRTChargeItem = _DAL.GetGRTChargeItem(null, new FilterCriteria("GRTDocId = " + GRTDocId), null);

            Load(dstGRTDocs, dstGRTItems, dstGRTCharges, dstGRTChargeItem, dstGRTPackets);
        }

        /// <summary>
        /// Returns the header list from the data layer with the caller's columns, filter and sort.
        /// </summary>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet dstResult = _DAL.GetGRTDocuments(columns, criteria, sortOrder);

            return dstResult;
        }

        /// <summary>
        /// Reloads the document and refuses deletion if it is not Open or if anyone holds its edit
        /// lock; only then does it ask the data layer to delete it.
        /// </summary>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            Get_Data(criteria);

            String failureReason;
            if (!CanDelete(out failureReason))
                throw new BLLException(failureReason);

            //Check lock information
            String signature = LockedDocumentTypes.GRTDocument.ToString() + "_" + GRTId;
            String lockFailureReason = string.Empty;
            if (IsLocked(signature, out lockFailureReason))
                throw new BLLException(lockFailureReason);

            _DAL.Delete(GRTId);
        }

        /// <summary>
        /// Saves the header and all collections through the data layer, then assigns numbers. A new
        /// document first gets a pseudo DocNo so the row can be written, and the real number is
        /// generated after the save. GSTDocNo needs the saved docId, so it too must come after the
        /// save.
        /// </summary>
        protected override void Save_Data()
        {
            Int32 docId;
            List<String> schemeIds = new List<string>();

            //Generate a pseudo doc number
            if (IsNew)
                DocNo = _docNumberGenerator.GeneratePseudoNumber();
            String TradeGroupIdString = DBValueToCLRConverter.ToString(TradeGroupId, "");

            String replenishmentSourceGSTIN = string.Empty;
            String replenishmentSourceGSTStateCode = string.Empty;

            // Without a source, the counterparty GSTIN and state code are saved empty.
            if (ReplenishmentSource.HasValue)
            {
                replenishmentSourceGSTIN = ReplenishmentSource.GSTIN;
                replenishmentSourceGSTStateCode = ReplenishmentSource.GSTStateCode;
            }

            String oGSTIN = string.Empty;
            String oGSTSC = string.Empty;
            if (_myStore.HasValue)
            {
                oGSTIN = _myStore.GSTIN;
                oGSTSC = _myStore.GSTStateCode;
            }

            // One call carries the header values, all four child tables, audit data, pricing
            // settings, GST identities, numbering scheme, terminal id, UDFs and e-way bill fields.
            // FromStockPoint and ReturnReason must be set, because their ids are read here.
            docId = _DAL.Save(GRTId, DocNo, DocDate, FromStockPoint.StockPointId,
                                    ReturnReason.ReasonId, ReplenishmentSource.ReplenishmentSourceId, Remarks,
                                    BasicAmount, GrossAmount, NetAmount, IsFormApplicable ? 1 : 0, TradeGroupIdString,
                                    GRTItems, GRTCharge, GRTChargeItem, GRTPackets,
                                    CreatedOn, CreatorId, ModifierId, ModifiedOn, _timestamp,
                                    ReturnRateBasis, ReturnPriceListId,
                                    PriceType, DiscountMode, IncludeTaxinDiscount, DiscountBasis,
                                    DiscountFactor, MultiplesOf, RoundLimit, TaxRateBasis,
                                    oGSTIN, oGSTSC, replenishmentSourceGSTIN, replenishmentSourceGSTStateCode,
                                    _docNumberGenerator.SchemeId, TerminalInfo.Get(Environment.MachineName).TerminalId,
                                    UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10,
                                    UDFNUM01, UDFNUM02, UDFNUM03, UDFNUM04, UDFNUM05, UDFDATE01, UDFDATE02, UDFDATE03, UDFDATE04, UDFDATE05, 
                                    EWayBillNo, EWayGeneratedOn, EWayValidUpto);
            
            // The real DocNo is generated only for new documents, with the pseudo number passed
            // in; saved documents keep their DocNo.
            if (IsNew)
            {
                //Update the record number
                DocNo = _docNumberGenerator.GenerateNextNumber("GRTDoc", "DocNo", DocDate, DocNo);
                schemeIds.Add(_docNumberGenerator.SchemeId.ToString());
            }           

            //GST DocNo Genration
            if (!String.IsNullOrEmpty(_myStore.SiteDocIN))
            {
                // GSTDocNo is generated only when the store has a SiteDocIN and the document has
                // no GST number yet, so later saves keep the first one.
                if (String.IsNullOrEmpty(GSTDocNo))
                {
                    // GST numbering applies to trade groups 1 and 2 or to a mode "O" store;
                    // others, such as consignment trade group 4, use the non-GST scheme.
                    if (TradeGroupId == 1 || TradeGroupId == 2 || _myStore.ModeOfOperation == "O")
                    {
                        GSTDocNo = _grtGSTDocNoGenerator.GenerateNextNumber("GRTDoc", "GSTDocNo", "ID", DocDate, docId, "GSTDocSeq");
                        schemeIds.Add(_grtGSTDocNoGenerator.SchemeId.ToString());
                    }
                    else
                    {
                        GSTDocNo = _grtNonGSTDocNoGenerator.GenerateNextNumber("GRTDoc", "GSTDocNo", "ID", DocDate, docId, "GSTDocSeq");
                        schemeIds.Add(_grtNonGSTDocNoGenerator.SchemeId.ToString());
                    }
                }
            }

            // GRTId is set only after numbering. A file named BillSaveFails.txt in the application
            // folder makes the save throw before the number caches are cleared, and
            // CommitFails.txt makes it throw after they are cleared.
            if (IsNew)
            {
                GRTId = docId;

                if (System.IO.File.Exists(
                    System.IO.Path.Combine(AppContext.ApplicationPath, "BillSaveFails.txt")))
                    throw new Exception("Bill save fails!!");

                IXLEDEX.DocNumbering.Business.DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);

                if (System.IO.File.Exists(
                    System.IO.Path.Combine(AppContext.ApplicationPath, "CommitFails.txt")))
                    throw new Exception("Commit fails!!");
            }
        }

        /// <summary>
        /// Edit lock identity for this document, with signature "GRTDocument_&lt;id&gt;", the form
        /// that CanPost and Delete_Data check.
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out String documentNo,
                                                    out String lockSignature,
                                                    out LockReason lockReason, out String lockMessage)
        {
            documentType = LockedDocumentTypes.GRTDocument;
            documentNo = DocNo;
            lockSignature = LockedDocumentTypes.GRTDocument.ToString() + "_" + GRTId;
            lockReason = LockReason.Edit;
            lockMessage = "";
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies a header row and four child sets into the object, writing most fields directly
        /// rather than through setters. Status, store mode, price list and trade group are derived
        /// as in AssignReplenishmentSource, but without its checks. New documents reuse the last
        /// chosen numbering scheme, id counters are seeded from the loaded rows, default charges
        /// are loaded for mode "O", and the summary is rebuilt.
        /// </summary>
        private void Load(DataSet dstGRTDoc, DataSet dstGRTItem, DataSet dstGRTCharge, DataSet dstGRTChargeItem,
            DataSet dstGRTPackets)
        {
            DateTime currentDate = AppContext.CurrentDate;
            DataRow drowGRTDoc = dstGRTDoc.Tables[0].Rows[0];

            _id = DBValueToCLRConverter.ToInt(drowGRTDoc["GRTDocId"], 0);
            _docNo = DBValueToCLRConverter.ToString(drowGRTDoc["DocNo"], "");
            _docDate = DBValueToCLRConverter.ToDateTime(drowGRTDoc["DocDate"], currentDate);
            _GSTDocNo = DBValueToCLRConverter.ToString(drowGRTDoc["GSTDocNo"], "");

            //Status can be changed either by doing post here or in dash board.
            if (IsNew)
            {
                _status = GRTStatus.Open;
                _closedOn = null;
            }
            else
            {
                if (DBValueToCLRConverter.ToString(drowGRTDoc["Status"], "") == "O")
                    _status = GRTStatus.Open;
                else
                    _status = GRTStatus.Posted;

                _closedOn = DBValueToCLRConverter.ToNullableDateTime(drowGRTDoc["ClosedOn"]);
            }

            _closedBy = AppUserInfo.Get(DBValueToCLRConverter.ToInt(drowGRTDoc["ClosedById"], 0));

            // The stock point always comes from GetLogisticsStockPoint, not from a stored column.
            _fromStockPoint = StockPointInfo.GetLogisticsStockPoint();
            _replenishmentSource = ReplenishmentSourceInfo.Get(DBValueToCLRConverter.ToString(drowGRTDoc["StoreReplnSourceId"], ""));

            _returnPriceListId = DBValueToCLRConverter.ToNullableInt(drowGRTDoc["PriceListId"]);
            _myStore = MyStoreInfo.Get();

            if (_replenishmentSource.HasValue)
            {
                if (_myStore.ModeOfOperation == "O" && _replenishmentSource.ModeOfOperation == "O")
                {
                    _myStore.ModeOfOperation = "C";
                }

                if (_myStore.ModeOfOperation == "O" && _replenishmentSource.ModeOfOperation == "C")
                {
                    _myStore.ModeOfOperation = "O";
                }
            }

            // For a saved document, the stored PriceListId is reassigned to the source, and a
            // change notice is raised for ReplenishmentSource.
            if (!IsNew)
            {
                if(_returnPriceListId.HasValue)
                    ReplenishmentSourceInfo.AssignPriceList(_replenishmentSource, _returnPriceListId.Value);                
                OnPropertyChanged("ReplenishmentSource");
            }

            // The trade group is recomputed only for saved documents, with the same rules as
            // AssignReplenishmentSource; a new document keeps 0 until a source is assigned.
            if (!IsNew)
            {
                if (_myStore.HasValue && _replenishmentSource.HasValue)
                {
                    if (_myStore.ModeOfOperation == "C")
                    {
                        if (String.IsNullOrEmpty(_myStore.GSTIN) || String.IsNullOrEmpty(_replenishmentSource.GSTIN))
                        {
                            TradeGroupId = 4;
                            TradeGroup = "CONSIGNMENT1";
                        }
                        else
                        {
                            if (_myStore.GSTIN == _replenishmentSource.GSTIN)
                            {
                                TradeGroupId = 4;
                                TradeGroup = "CONSIGNMENT1";
                            }
                            else
                            {
                                if (_myStore.GSTStateCode != _replenishmentSource.GSTStateCode)
                                {
                                    TradeGroupId = 2;
                                    TradeGroup = "INTER STATE";
                                }
                                else
                                {
                                    TradeGroupId = 1;
                                    TradeGroup = "LOCAL";
                                }
                            }
                        }
                    }
                    else if (_myStore.ModeOfOperation == "O")
                    {
                        TradeGroup = _replenishmentSource.TradeGroup;
                        TradeGroupId = DBValueToCLRConverter.ToInt(_replenishmentSource.TradeGroupId, 0);
                    }
                }
            }
            _returnReason = ReasonInfo.Get(DBValueToCLRConverter.ToInt(drowGRTDoc["ReasonId"], 0));

            _basicAmount = DBValueToCLRConverter.ToDecimal(drowGRTDoc["BasicAmt"], new Decimal(0, 0, 0, false, 2));
            _grossAmount = DBValueToCLRConverter.ToDecimal(drowGRTDoc["GrossAmt"], new Decimal(0, 0, 0, false, 2));
            _netAmount = DBValueToCLRConverter.ToDecimal(drowGRTDoc["NetAmt"], new Decimal(0, 0, 0, false, 2));
            _remarks = DBValueToCLRConverter.ToString(drowGRTDoc["Remarks"], "");
            _isFormApplicable = (DBValueToCLRConverter.ToInt(drowGRTDoc["FormApplicable"], 0) == 1 ? true : false);

            _timestamp = DBValueToCLRConverter.ToInt64(drowGRTDoc["DataVersion"], 0);

            _returnRateBasis = DBValueToCLRConverter.ToString(drowGRTDoc["ReturnRateBasis"], "");
            _priceType = DBValueToCLRConverter.ToString(drowGRTDoc["PriceType"], "");
            _discountMode = DBValueToCLRConverter.ToString(drowGRTDoc["Discountmode"], "");
            _includeTaxInDiscount = DBValueToCLRConverter.ToString(drowGRTDoc["IncludetaxInDiscount"], "");
            _discountBasis = DBValueToCLRConverter.ToString(drowGRTDoc["DiscountBasis"], "");
            _discountFactor = DBValueToCLRConverter.ToNullableDecimal(drowGRTDoc["DiscountFactor"]);
            _multiplesOf = DBValueToCLRConverter.ToNullableDecimal(drowGRTDoc["MultiplesOf"]);
            _roundLimit = DBValueToCLRConverter.ToString(drowGRTDoc["RoundLimit"], "");
            _taxRateBasis = DBValueToCLRConverter.ToString(drowGRTDoc["TaxRateBasis"], "");
            _returnPriceListDisplay = DBValueToCLRConverter.ToString(drowGRTDoc["PriceListDisplay"], "");
            _replnGSTIN = DBValueToCLRConverter.ToString(drowGRTDoc["CPGSTINNO"], "");
            _replnStateCode = DBValueToCLRConverter.ToString(drowGRTDoc["CPGSTINStateCode"], "");
            _ewayBillNo = DBValueToCLRConverter.ToString(drowGRTDoc["EWayBillNo"], "");
            _ewayGeneratedOn = DBValueToCLRConverter.ToNullableDateTime(drowGRTDoc["EWayBillGeneratedOn"]);
            _ewayValidUpto = DBValueToCLRConverter.ToNullableDateTime(drowGRTDoc["EWayBillValidUpto"]);

            _UDF1 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING1"], "");
            _UDF2 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING2"], "");
            _UDF3 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING3"], "");
            _UDF4 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING4"], "");
            _UDF5 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING5"], "");
            _UDF6 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING6"], "");
            _UDF7 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING7"], "");
            _UDF8 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING8"], "");
            _UDF9 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING9"], "");
            _UDF10 = DBValueToCLRConverter.ToString(drowGRTDoc["UDFSTRING10"], "");

            _UDFNUM01 = DBValueToCLRConverter.ToNullableInt(drowGRTDoc["UDFNUM01"]);
            _UDFNUM02 = DBValueToCLRConverter.ToNullableInt(drowGRTDoc["UDFNUM02"]);
            _UDFNUM03 = DBValueToCLRConverter.ToNullableInt(drowGRTDoc["UDFNUM03"]);
            _UDFNUM04 = DBValueToCLRConverter.ToNullableInt(drowGRTDoc["UDFNUM04"]);
            _UDFNUM05 = DBValueToCLRConverter.ToNullableInt(drowGRTDoc["UDFNUM05"]);

            _UDFDATE01 = DBValueToCLRConverter.ToNullableDateTime(drowGRTDoc["UDFDATE01"]);
            _UDFDATE02 = DBValueToCLRConverter.ToNullableDateTime(drowGRTDoc["UDFDATE02"]);
            _UDFDATE03 = DBValueToCLRConverter.ToNullableDateTime(drowGRTDoc["UDFDATE03"]);
            _UDFDATE04 = DBValueToCLRConverter.ToNullableDateTime(drowGRTDoc["UDFDATE04"]);
            _UDFDATE05 = DBValueToCLRConverter.ToNullableDateTime(drowGRTDoc["UDFDATE05"]);


            // A new document takes the scheme last chosen in this process, if there is one.
            if (IsNew)
            {
                if (!String.IsNullOrEmpty(_lastSelectedDocumentScheme))
                    AssignDocNumberingScheme(_lastSelectedDocumentScheme);
            }

            if (!IsNew)
            {
                _creatorId = DBValueToCLRConverter.ToInt(drowGRTDoc["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(drowGRTDoc["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(drowGRTDoc["CreatedOn"], currentDate);
            }
            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(drowGRTDoc["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(drowGRTDoc["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(drowGRTDoc["LastModifiedOn"], currentDate);
            }

            Utilities.BuildTypedDataTable(_grtPackets, dstGRTPackets.Tables[0], true );
            Utilities.BuildTypedDataTable(_grtItems, dstGRTItem.Tables[0], true );
            Utilities.BuildTypedDataTable(_grtCharge, dstGRTCharge.Tables[0]);
            Utilities.BuildTypedDataTable(_grtChargeItem, dstGRTChargeItem.Tables[0]);

            // Recomputed from the loaded source's and the store's tax groups, for new and saved
            // documents alike.
            IsInterStateReturn = ReplenishmentSource.TaxGroup != _myStore.TaxGroup;

            // Compute returns the column maximum. For example, loaded item ids 1, 2 and 5 give 5,
            // so the next added item gets 6.
            if (_grtItems.Count > 0)
                _maxGRTItemId = (Int32)_grtItems.Compute("MAX(GRTItemId)", "");
            else
                _maxGRTItemId = 0;

            if (_grtCharge.Count > 0)
                _maxGRTChargeId = (Int32)_grtCharge.Compute("MAX(GRTChargeId)", "");
            else
                _maxGRTChargeId = 0;

            if (_grtChargeItem.Count > 0)
                _maxGRTChargeItemId = (Int32)_grtChargeItem.Compute("MAX(GRTChargeItemId)", "");
            else
                _maxGRTChargeItemId = 0;

            // As in AssignReplenishmentSource, defaults are loaded only in mode "O", where AddItem
            // copies them and ComputeItemRow reads them.
            if (_myStore.ModeOfOperation == "O")
            {
                _defaultTermsForReplenishmentSource = _DAL.GetDefaultTermForReplenishmentSource(this.ReplenishmentSource.ReplenishmentSourceId);
                _defaultItemChargesForReplenishmentSource = _DAL.GetDefaultItemChargesForReplenishmentSource(this.ReplenishmentSource.ReplenishmentSourceId);
            }
            //Build GRT Summary
            RebuildGRTSummary();
        }

        /// <summary>
        /// Recomputes one item line. BasicAmt is rate times quantity rounded to two decimals; then
        /// each charge row is computed in DisplayOrder; finally LChargeAmt (non-tax charges),
        /// LTaxAmt (tax charges) and GrossAmt, their sum with basic, are set. Example: basic
        /// 1000.00 with CGST 9% and SGST 9% on "B" gives tax 90 + 90 and gross 1180.00.
        /// </summary>
        private void ComputeItemRow(GRTItemsRow itemRow)
        {
            Decimal lcAmt = 0;
            Decimal ltAmt = 0;
            String tradeGroupId = string.Empty;
            String taxGroupId = string.Empty;
            if (ReplenishmentSource.HasValue)
            {
                tradeGroupId = ReplenishmentSource.TradeGroupId;
                taxGroupId = ReplenishmentSource.TaxGroupId;
            }

            using (BypassAuthorizationChecks)
            {
                itemRow.BasicAmt = Utilities.Round(itemRow.ReturnRate * itemRow.ReturnQty, 2);
               
                // Order matters: formula placeholder n refers to the n-th row of this sorted
                // array, and rows are processed in that order. A placeholder pointing at an
                // earlier row therefore sees its new amount, while one pointing at the same or a
                // later row sees the amount from the previous pass.
                GRTChargeItemRow[] chargeItemRow = (GRTChargeItemRow[])_grtChargeItem.Select("GRTItemId = "
                                                + itemRow.GRTItemId, "DisplayOrder");

                foreach (GRTChargeItemRow gRTChargeItemRow in chargeItemRow)
                {
                    //Applicable Amount
                    gRTChargeItemRow.ChargeAppAmt = GetChargeApplicableOnAmount(gRTChargeItemRow.Formula, itemRow.BasicAmt, chargeItemRow);

                    //Charge Amount
                    if (gRTChargeItemRow.IsTax == 1)
                    {
                        // Source "V" charges take a VAT rate for a LOCAL source, or an other-tax
                        // rate otherwise, by the line's basis: "R" on the RSP, "N" on the per-unit
                        // applicable amount. The charge name becomes the tax component name the
                        // lookup returns.
                        if (gRTChargeItemRow.Source == "V")
                        {
                            string vatComponentName = string.Empty;
                            if (this.ReplenishmentSource.TradeGroup.ToUpper().Trim() == "LOCAL")
                            {
                                Decimal taxPercentage = 0;
                                if (itemRow.IsVatBasisNull())
                                    gRTChargeItemRow.Factor = 0;
                                else
                                {
                                    if (itemRow.VatBasis == "R")
                                        taxPercentage = VATInfo.GetEffectiveRate(itemRow.VatId, itemRow.RSP, ref vatComponentName);
                                    // The per-unit value divides by ReturnQty, and a zero quantity
                                    // makes this decimal division throw DivideByZeroException.
                                    if (itemRow.VatBasis == "N")
                                        taxPercentage = VATInfo.GetEffectiveRate(itemRow.VatId, gRTChargeItemRow.ChargeAppAmt / itemRow.ReturnQty,
                                                                                ref vatComponentName);
                                    gRTChargeItemRow.Factor = taxPercentage;
                                    gRTChargeItemRow.ChargeName = vatComponentName;
                                }
                            }
                            else
                            {
                                Decimal taxPercentage = 0;
                                if (!itemRow.IsOtherTaxBasisNull())
                                {
                                    if (itemRow.OtherTaxBasis == "R")
                                        taxPercentage = OtherTaxInfo.GetEffectiveRate(itemRow.OtherTaxId, this.DocDate, IsFormApplicable ? 1 : 0,
                                        tradeGroupId, taxGroupId, itemRow.RSP, ref vatComponentName);
                                    if (itemRow.OtherTaxBasis == "N")
                                        taxPercentage = OtherTaxInfo.GetEffectiveRate(itemRow.OtherTaxId, this.DocDate, IsFormApplicable ? 1 : 0,
                                        tradeGroupId, taxGroupId, gRTChargeItemRow.ChargeAppAmt / itemRow.ReturnQty,
                                        ref vatComponentName);
                                }

                                gRTChargeItemRow.Factor = taxPercentage;
                                gRTChargeItemRow.ChargeName = vatComponentName;
                            }

                        }
                        else if (gRTChargeItemRow.Source == "G")
                        {
                            // Source "G" charges read their GST component from the charge master
                            // and look up the GST rate for the line's HSN code, applicable amount,
                            // RSP, quantity and date. The factor is the matching CGST, SGST, IGST
                            // or CESS rate; any other component gets factor 0.
                            String chargeId = gRTChargeItemRow.ChargeId;
                            String gstComponent = string.Empty;
                            DataSet ds = _DAL.GetCharges(null, new FilterCriteria("ChargeId = '" + chargeId + "'"), null);
                            if (ds.Tables[0].Rows.Count > 0)
                                gstComponent = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["GSTComponent"], "");
                            gRTChargeItemRow.GSTComponent = gstComponent;
                            //Determine applicable GST Rate
                            Decimal chargeableAmount = gRTChargeItemRow.ChargeAppAmt;
                            GSTRateInfo gstInfo = GSTRateInfo.Get(itemRow.HSNSACCode, chargeableAmount,
                                                        itemRow.RSP, itemRow.ReturnQty, this.DocDate, "NA",
                                                        this.TradeGroupId.ToString(), _myStore.GSTStateCode,
                                                        TaxMethods.Normal
                                                        );

                            if (gstComponent == "CGST")
                                gRTChargeItemRow.Factor = gstInfo.CGSTRate;
                            else if (gstComponent == "SGST")
                                gRTChargeItemRow.Factor = gstInfo.SGSTRate;
                            else if (gstComponent == "IGST")
                                gRTChargeItemRow.Factor = gstInfo.IGSTRate;
                            else if (gstComponent == "CESS")
                                gRTChargeItemRow.Factor = gstInfo.CESSRate;
                            else
                                gRTChargeItemRow.Factor = Decimal.Zero;

                        }
                        else
                        {
                            // Other tax charges take factor and name from the source's default
                            // terms. When the term is missing or its factor is zero, the charge
                            // master's values are used instead. This branch reads
                            // _defaultTermsForReplenishmentSource, which is loaded only in mode
                            // "O".
                            DataRow[] drs = this._defaultTermsForReplenishmentSource.Tables[0].Select("ChargeId = '" + gRTChargeItemRow.ChargeId + "'");
                            if (drs.Length == 0 || (drs.Length != 0 && DBValueToCLRConverter.ToDecimal(drs[0]["Factor"], Decimal.Zero) == Decimal.Zero))
                            {
                                ChargeRow[] collectionRows = (ChargeRow[])this._allCharges.Select("ChargeId = '"
                                                        + gRTChargeItemRow.ChargeId + "'");

                                gRTChargeItemRow["Factor"] = collectionRows[0].Factor;
                                gRTChargeItemRow["ChargeName"] = collectionRows[0].ChargeName;
                            }
                            else
                            {
                                gRTChargeItemRow["Factor"] = drs[0]["Factor"];
                                gRTChargeItemRow["ChargeName"] = drs[0]["ChargeName"];
                            }
                        }

                        // Basis "P": the amount is applicable amount × |factor| / 100, e.g. 1000 ×
                        // 9 / 100 = 90. Basis "A": the amount is scaled from the advice amounts
                        // when the line has advice charges; otherwise factor and amount are set to
                        // zero.
                        if (gRTChargeItemRow.Basis == "P")
                            gRTChargeItemRow.ChargeAmt = gRTChargeItemRow.ChargeAppAmt * (Math.Abs(gRTChargeItemRow.Factor) / 100);
                        if (gRTChargeItemRow.Basis == "A")
                        {
                            // Example: an advice charge of 50 on an advice applicable amount of
                            // 1000, with a current applicable amount of 800, gives |50 / 1000 ×
                            // 800| = 40.
                            if (itemRow.IsAdviceChargeApplicable == 1)
                                gRTChargeItemRow.ChargeAmt = Math.Abs((gRTChargeItemRow.AdviceChargeAmt / gRTChargeItemRow.AdviceChargeAppAmt) * gRTChargeItemRow.ChargeAppAmt);
                            else
                            {
                                gRTChargeItemRow.Factor = Decimal.Zero;
                                gRTChargeItemRow.ChargeAmt = Math.Abs(gRTChargeItemRow.Factor);
                            }
                        }

                        // The amounts above use the absolute factor, so the sign comes only from
                        // the Sign column.
                        if (gRTChargeItemRow.Sign == "-")
                            gRTChargeItemRow.ChargeAmt = Decimal.MinusOne * gRTChargeItemRow.ChargeAmt;

                        ltAmt += gRTChargeItemRow.ChargeAmt;
                    }
                    else
                    {
                        //Means applicable on amount should be recalculated due to recalculation of tax charges
                        gRTChargeItemRow.ChargeAppAmt = GetChargeApplicableOnAmount(gRTChargeItemRow.Formula, itemRow.BasicAmt, chargeItemRow);

                        
                        // Non-tax charges follow the same basis and sign rules but add to
                        // LChargeAmt instead of LTaxAmt.
                        if (gRTChargeItemRow.Basis == "P")
                        {
                            gRTChargeItemRow.ChargeAmt = gRTChargeItemRow.ChargeAppAmt * (Math.Abs(gRTChargeItemRow.Factor) / 100);
                        }
                        else if (gRTChargeItemRow.Basis == "A")
                        {
                            if (itemRow.IsAdviceChargeApplicable == 1)
                                gRTChargeItemRow.ChargeAmt = Math.Abs((gRTChargeItemRow.AdviceChargeAmt / gRTChargeItemRow.AdviceChargeAppAmt) * gRTChargeItemRow.ChargeAppAmt);
                            else
                            {
                                gRTChargeItemRow.Factor = Decimal.Zero;
                                gRTChargeItemRow.ChargeAmt = Math.Abs(gRTChargeItemRow.Factor);
                            }
                        }

                        if (gRTChargeItemRow.Sign == "-")
                            gRTChargeItemRow.ChargeAmt = Decimal.MinusOne * gRTChargeItemRow.ChargeAmt;

                        lcAmt += gRTChargeItemRow.ChargeAmt;
                    }
                }


                // Gross includes both signed totals, so negative charges reduce it.
                itemRow.LChargeAmt = lcAmt;
                itemRow.LTaxAmt = ltAmt;
                itemRow.GrossAmt = itemRow.BasicAmt + itemRow.LChargeAmt + itemRow.LTaxAmt;
            }

        }

        /// <summary>
        /// Sums item BasicAmt and GrossAmt. On an empty table Compute yields DBNull, which
        /// ToDecimal turns into 0.00.
        /// </summary>
        private void ComputeDocumentGross()
        {
            using (BypassAuthorizationChecks)
            {
                BasicAmount = ToDecimal(GRTItems.Compute("SUM(BasicAmt)", ""));
                GrossAmount = ToDecimal(GRTItems.Compute("SUM(GrossAmt)", ""));
            }
        }

        /// <summary>
        /// Net is gross plus the sum of header ChargeAmt, which ComputeDocumentCharges has already
        /// signed, so this must run after that method. It ends by rebuilding the summary.
        /// </summary>
        private void ComputeDocumentNet()
        {
            Decimal CAmount = 0;
            //For documnent level here charge sign is !important
            if (_grtCharge.Rows.Count > 0)
                CAmount = (Decimal)_grtCharge.Compute("SUM(ChargeAmt)", "ChargeAmt Is Not NULL");

            NetAmount = GrossAmount + CAmount;

            //Build GRT Summary
            RebuildGRTSummary();
        }

        /// <summary>
        /// Refills the summary in display order: BASIC; one row per distinct item charge (ChargeId,
        /// name, factor and basis) with summed applicable and charge amounts; GROSS; one row per
        /// header charge; then NET. A label reads like "CGST [9% on 1000.00]" for basis "P", and
        /// the same without the percent sign for basis "A".
        /// </summary>
        private void RebuildGRTSummary()
        {
            using (BusinessCodeContext)
            {
                //Clear rows of GRTSummary - no data binding
                _grtSummary.Clear();

                _grtSummary.AddGRTSummaryRow("BASIC", BasicAmount, 1);

                // Distinct on factor as well, so the same charge at two rates, say 5% and 12%,
                // gives two summary lines.
                DataTable filteredCharges = _grtChargeItem.DefaultView.ToTable(true, new String[] { "ChargeId", "ChargeName", "Factor", "Basis" });
                Decimal chargeAppAmountPerChargeId = 0;
                Decimal chargeAmountPerChargeId = 0;
                Decimal chargeFactor = 0;
                String chargeId = "";
                String chargeNames = "";
                String chargeRow = "";
                String stmtFilterCondition = "";
                String Basis = "";

                foreach (DataRow dr in filteredCharges.Rows)
                {
                    chargeFactor = DBValueToCLRConverter.ToDecimal(dr["Factor"], Decimal.Zero);
                    chargeNames = DBValueToCLRConverter.ToString(dr["ChargeName"], "");
                    chargeId = DBValueToCLRConverter.ToString(dr["ChargeId"], "");

                    // The factor is inlined with the invariant culture, so the filter parses
                    // whatever the current culture is.
                    stmtFilterCondition = "ChargeId = '" + DBValueToCLRConverter.ToString(dr["ChargeId"], "")
                                                + "'" + (dr["Factor"] == DBNull.Value ? " AND Factor IS NULL" : " AND Factor = " + chargeFactor.ToString(System.Globalization.CultureInfo.InvariantCulture)) + " AND ChargeAppAmt IS NOT NULL";

                    chargeAppAmountPerChargeId = DBValueToCLRConverter.ToDecimal(_grtChargeItem.Compute("SUM(ChargeAppAmt)", stmtFilterCondition), Decimal.Zero);
                    chargeAmountPerChargeId = DBValueToCLRConverter.ToDecimal(_grtChargeItem.Compute("SUM(ChargeAmt)", stmtFilterCondition), Decimal.Zero);
                    Basis = DBValueToCLRConverter.ToString(dr["Basis"], "");

                    if (Basis == "P")
                        chargeRow = String.Format("{0} [{1}% on {2}]", chargeNames, chargeFactor, chargeAppAmountPerChargeId);
                    if (Basis == "A")
                        chargeRow = String.Format("{0} [{1} on {2}]", chargeNames, chargeFactor, chargeAppAmountPerChargeId);

                    _grtSummary.AddGRTSummaryRow(chargeRow, chargeAmountPerChargeId, 0);//0-creates signed amount in sql 
                }

                _grtSummary.AddGRTSummaryRow("GROSS", GrossAmount, 1);

                foreach (GRTChargeRow vrtChargeRow in _grtCharge.Rows)
                {
                    if (vrtChargeRow.Basis == "P")
                        chargeRow = String.Format("{0} [{1}% on {2}]", vrtChargeRow.ChargeName, vrtChargeRow.Factor, vrtChargeRow.ChargeAppAmt);
                    if (vrtChargeRow.Basis == "A")
                        chargeRow = String.Format("{0} [{1} on {2}]", vrtChargeRow.ChargeName, vrtChargeRow.Factor, vrtChargeRow.ChargeAppAmt);
                    _grtSummary.AddGRTSummaryRow(chargeRow, vrtChargeRow.ChargeAmt, 0);
                }

                _grtSummary.AddGRTSummaryRow("NET", NetAmount, 1);
            }
        }

        /// <summary>
        /// Mode "B" charges apply to the document gross. Mode "P" charges apply to a running total
        /// that starts at gross and grows by each earlier charge in table order. Example: with
        /// gross 1000, a first charge B +10% gives 100 and a running total of 1100, and a following
        /// P -5% applies to 1100 and gives -55.
        /// </summary>
        private void ComputeDocumentCharges()
        {
            //Computed from Net Amount - i.e Gross

            Decimal GrossAmt = GrossAmount;
            foreach (GRTChargeRow GRTChargeRow in GRTCharge.Rows)
            {
                using (BypassAuthorizationChecks)
                {

                    if (GRTChargeRow.ChargeMode == "B")
                    {
                        GRTChargeRow.ChargeAppAmt = GrossAmount;
                    }

                    if (GRTChargeRow.ChargeMode == "P")
                    {
                        GRTChargeRow.ChargeAppAmt = GrossAmt;
                    }


                    if (GRTChargeRow.Basis == "P")
                        GRTChargeRow.ChargeAmt = GRTChargeRow.ChargeAppAmt * (Math.Abs(GRTChargeRow.Factor) / 100);
                    if (GRTChargeRow.Basis == "A")
                        GRTChargeRow.ChargeAmt = Math.Abs(GRTChargeRow.Factor);

                    if (GRTChargeRow.Sign == "-")
                        GRTChargeRow.ChargeAmt = Decimal.MinusOne * GRTChargeRow.ChargeAmt;

                    GrossAmt = GrossAmt + GRTChargeRow.ChargeAmt;
                }
            }
        }

        /// <summary>
        /// Resolves one formula token. "B" is the basic amount with sign "+". A digit from 1 to 9
        /// is the ChargeAmt and Sign of that row in the DisplayOrder-sorted charge array, counted
        /// from 1. Any other token, including an empty one, or a number beyond the array length,
        /// throws BLLException.
        /// </summary>
        private Decimal GetPlaceHolderValueAndSign(String placeHolder,
            Decimal basicAmt, GRTChargeItemRow[] itemCharges, out String placeHolderChargeSign)
        {
            int placeHolderNo = 0;
            if (placeHolder == "B")
            {
                placeHolderChargeSign = "+";  // Sign of Item Rate.. (basicAmt means actual amount of item)
                return basicAmt;
            }
            else
            {
                Boolean placeHolderIsNumber = Int32.TryParse(placeHolder, out placeHolderNo);
                if (!placeHolderIsNumber || (placeHolderIsNumber && (placeHolderNo < 1 || placeHolderNo > 9)))
                {
                    throw new BLLException(String.Format("Unknown placeholder {0} found in formula", placeHolder));
                }

                if (placeHolderNo > itemCharges.Length)
                    throw new BLLException(String.Format("Row {0} was not found in charges (Total rows in charge: {1})",
                        placeHolderNo, itemCharges.Length));

                placeHolderChargeSign = itemCharges[placeHolderNo - 1].Sign;
                return itemCharges[placeHolderNo - 1].ChargeAmt;
            }
        }

        /// <summary>
        /// Evaluates a formula left to right. Tokens between "+" and "-" are resolved by
        /// GetPlaceHolderValueAndSign and added or subtracted according to the operator before
        /// them; the first token is always added. Example: "B+1" with basic 1000 and a row 1 amount
        /// of 90 gives 1090, and "B-2" with a row 2 amount of -20 gives 1020. An empty formula
        /// throws, since its final token is empty.
        /// </summary>
        private Decimal GetChargeApplicableOnAmount(String formula, Decimal basicAmt, GRTChargeItemRow[] itemCharges)
        {
            String chargeRowIndicator = "";
            String placeHolderChargeSign = "";
            Decimal SumOfAllPlaceHolders = 0;
            Decimal placeHolderValue = 0;
            String prefixChargeSign = "";

            foreach (Char c in formula)
            {
                if (c == '+' || c == '-')
                {
                    placeHolderValue = GetPlaceHolderValueAndSign(chargeRowIndicator, basicAmt, itemCharges, out placeHolderChargeSign);
                    //summed up
                    if (prefixChargeSign == "+")
                        SumOfAllPlaceHolders += placeHolderValue;
                    else if (prefixChargeSign == "-")
                        SumOfAllPlaceHolders -= placeHolderValue;
                    else
                        SumOfAllPlaceHolders += placeHolderValue;

                    prefixChargeSign = c.ToString();
                    chargeRowIndicator = "";
                }
                else
                {
                    chargeRowIndicator += c.ToString();
                }
            }

            //For remaining placeholder(B condition on last placeholder)
            placeHolderValue = GetPlaceHolderValueAndSign(chargeRowIndicator, basicAmt, itemCharges, out placeHolderChargeSign);

            if (prefixChargeSign == "+")
                SumOfAllPlaceHolders += placeHolderValue;
            else if (prefixChargeSign == "-")
                SumOfAllPlaceHolders -= placeHolderValue;
            else
                SumOfAllPlaceHolders += placeHolderValue;

            return SumOfAllPlaceHolders;
        }

        /// <summary>
        /// Converts a Compute or field result to decimal, with 0.00 passed as the fallback value.
        /// </summary>
        private Decimal ToDecimal(Object fieldValue)
        {
            return DBValueToCLRConverter.ToDecimal(fieldValue, new Decimal(0, 0, 0, false, 2));
        }

        /// <summary>
        /// A "+" charge with a negative rate is invalid. A null rate compares false and passes, as
        /// does any "-" charge.
        /// </summary>
        private RowValidationResults IsGRTChargeValid(String chargeSign, Decimal? rate, out String reason)
        {
            RowValidationResults isValid = RowValidationResults.NoError;
            reason = "";

            if (chargeSign == "+" && rate < 0)
            {
                reason = AppContext.ResourceManager.GetString("GRT_Rate");
                isValid = RowValidationResults.InvalidColumnValue;
                return isValid;
            }

            return isValid;
        }

        /// <summary>
        /// Item changes recompute that line and then the document gross, charges and net. Header
        /// charge changes first make the factor's sign match the Sign column, e.g. sign "-" with
        /// factor 5 stores -5, and then recompute the document.
        /// </summary>
        protected override void Collection_RowChanged(string collectionName, object sender, DataRowChangeEventArgs e)
        {
            if (collectionName == "GRTItems")
            {
                ComputeItemRow((GRTItemsRow)e.Row);
                ComputeDocumentGross();
                ComputeDocumentCharges();
                ComputeDocumentNet();
            }

            if (collectionName == "GRTCharge")
            {
                // A missing sign counts as "+".
                String sign = DBValueToCLRConverter.ToString(e.Row["Sign"], "+");
                if (!(e.Row["Factor"] == DBNull.Value))
                {
                    Decimal tmpFactor = DBValueToCLRConverter.ToDecimal(e.Row["Factor"], Decimal.Zero);
                    tmpFactor = Math.Abs(tmpFactor);
                    if (sign == "-")
                        e.Row["Factor"] = tmpFactor * Decimal.MinusOne;
                    else
                        e.Row["Factor"] = tmpFactor;
                }
                ComputeDocumentGross();
                ComputeDocumentCharges();
                ComputeDocumentNet();
            }
        }

        /// <summary>
        /// Rejects a header charge Sign other than "+" or "-". It also rejects ReturnRate edits on
        /// lines whose rate source is not "D", so only default-rated lines can be repriced by hand.
        /// </summary>
        protected override Boolean AllowColumnValueChangeExtended(System.Data.DataRow drow, string columnName, object proposedValue)
        {
            if (drow.Table.TableName == "GRTCharge")
            {
                if (columnName == GRTCharge.SignColumn.ColumnName)
                {
                    if (DBValueToCLRConverter.ToString(proposedValue, "") != "+" &&
                        DBValueToCLRConverter.ToString(proposedValue, "") != "-")
                        return false;
                }
            }
            if (drow.Table.TableName == "GRTItems")
            {
                if (columnName == GRTItems.ReturnRateColumn.ColumnName)
                {
                    if (DBValueToCLRConverter.ToString(drow["ItemRateSource"], "") != "D")
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes every item-level charge row and recomputes gross, charges and net.
        /// </summary>
        private void ClearItemCharges()
        {
            using (BusinessCodeContext)
            {
                _grtChargeItem.Clear();
            }

            ComputeDocumentGross();
            ComputeDocumentCharges();
            ComputeDocumentNet();
        }

        /// <summary>
        /// Removes every document-level charge row and recomputes gross, charges and net.
        /// </summary>
        private void ClearHeaderCharges()
        {
            using (BusinessCodeContext)
            {
                _grtCharge.Clear();
            }

            ComputeDocumentGross();
            ComputeDocumentCharges();
            ComputeDocumentNet();
        }

        /// <summary>
        /// Rejects negative rates, and for default-rated ("D") lines caps the rate at RSP or MRP
        /// according to the store's price type. The checks run in sequence, so when several fail,
        /// the reason from the last one is kept.
        /// </summary>
        private RowValidationResults IsGRTItemValid(Decimal returnRate, Decimal RSP, Decimal MRP, String ItemRateSource, out String reason)
        {

            reason = "";
            RowValidationResults isValid = RowValidationResults.NoError;

            if (returnRate < 0)
            {
                reason = "Rate can not be negative.";
                isValid = RowValidationResults.InvalidColumnValue;
            }

            if (ItemRateSource == "D" && _myStore.PriceTypeDisplay == "RSP" && returnRate > RSP)
            {
                reason = String.Format("Rate can not be greater than defined RSP ({0}) for this item.", RSP);
                isValid = RowValidationResults.InvalidColumnValue;
            }

            if (ItemRateSource == "D" && _myStore.PriceTypeDisplay == "MRP" && returnRate > MRP)
            {
                reason = String.Format("Rate can not be greater than defined MRP ({0}) for this item.", MRP);
                isValid = RowValidationResults.InvalidColumnValue;
            }
            return isValid;
        }

        /// <summary>
        /// False only for a mode "C" store with the DisplayTransactionRate policy off; true
        /// otherwise.
        /// </summary>
        private Boolean IsAuthorisedToReadPrice()
        {
            Boolean result;
            if (_myStore.ModeOfOperation == "C" && !_canReadPrice)
                result = false;
            else
                result = true;

            return result;
        }

        protected override void Check_Constraints()
        {

        }

        #endregion
        #endregion
    }

    #endregion

}
