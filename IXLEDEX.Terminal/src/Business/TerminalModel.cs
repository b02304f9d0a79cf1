/*
 * Holds one till's master record as a business object. Its fields are read through GetProperty,
 * changed through SetProperty and stored through an ITerminalDataAccess resolved from the Unity
 * container. Load copies a terminal row into the fields and fetches, into a dictionary, one print
 * entry for each category in ReportCategories. SetReportSettings swaps entries in that dictionary
 * while keeping their stored ids. Save_Data sends all fields and entries in one call and then
 * reloads the row, so afterwards the object holds what the database holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using NPOS.Types.Terminal;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Terminal.Business
{
    /// <summary>
    /// The terminal master. A till is created by name (spTerminalIns with one empty print entry
    /// per category) and then written as a whole with its sixteen print entries.
    /// </summary>
    public class TerminalModel : RootBusinessObjectBase, ITerminalModel
    {
        /// <summary>
        /// Module key under which AddObjectAuthorizationRules reads the allowed roles.
        /// </summary>
        private const string ModuleShortCode = "Admin";

        /// <summary>The categories the terminal keeps one print entry for, in the order Save takes them.</summary>
        public static readonly ReportCategory[] ReportCategories = new ReportCategory[] {
            ReportCategory.POS, ReportCategory.GRT, ReportCategory.GVBill, ReportCategory.DepositBill,
            ReportCategory.RefundBill, ReportCategory.PTCBill, ReportCategory.VoidBill, ReportCategory.DeliverySlip,
            ReportCategory.DeliverySlipVoid, ReportCategory.POSOrder, ReportCategory.HoldPOSBill, ReportCategory.Packet,
            ReportCategory.StockPointTransfer, ReportCategory.GRC, ReportCategory.BelroZaInOut, ReportCategory.BelroZaDrop };

        /// <summary>
        /// Set in Initialize; every load, list and save goes through it.
        /// </summary>
        private ITerminalDataAccess _DAL;

        private int _id;
        private string _name;
        private string _initial;
        private bool _isActive;
        private int? _stockPointId;
        private string _posDocSchemeId;
        private string _gvDocSchemeId;
        private string _depositBillDocSchemeId;
        private string _refundBillDocSchemeId;
        private string _ptcBillDocSchemeId;
        private string _deliverySlipDocSchemeId;
        private string _posOrderDocSchemeId;
        private string _payInOutDocSchemeId;
        private string _payDropDocSchemeId;
        /// <summary>
        /// This field and _rfidPort have no property: Load reads them and Save_Data writes them
        /// back unchanged, so they survive an edit.
        /// </summary>
        private string _reportHeaderBasis;
        private bool _isPlutusIntegrated;
        private string _plutusVersion;
        private string _rfidPort;
        private bool _isCRMIntegrated;
        private string _crmIntegrationShortCode;
        private bool _isWeighingMachineIntegrated;
        private string _barcodeSeparator;
        private int? _vfdMasterId;
        private string _posMode;
        private bool _popupDocScheme;
        private bool _popupReportTemplate;
        private bool _popupPOSOrderDocScheme;
        private bool _popupPOSOrderReportTemplate;
        private bool _printClosingPointInBill;
        private string _cashDrawerIntegration;
        private int _createdBy;
        /// <summary>
        /// Stays DateTime.MinValue after Reset_Values until Save_Data stamps a new till or Load
        /// reads the row.
        /// </summary>
        private DateTime _createdOn;
        /// <summary>
        /// Read by Load and passed back to Save as read; the reload after saving replaces it with
        /// the stored value.
        /// </summary>
        private long _dataVersion;
        /// <summary>
        /// Keyed by category; Load and Save_Data fill it for every category in ReportCategories,
        /// and Reset_Values empties it.
        /// </summary>
        private Dictionary<ReportCategory, TerminalReportInfo> _reportSettings = new Dictionary<ReportCategory, TerminalReportInfo>();

        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();
            base.Initialize();
        }

        /// <summary>
        /// True when two or more tills are marked as running the server service.
        /// </summary>
        public static bool IsServiceInstalledInMultipleTerminal()
        {
            // Static, so it resolves its own data access instead of using _DAL, which only an
            // initialized instance has.
            return VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>().IsServiceInstalledInMultipleTerminal();
        }

        #region Properties

        public int Id
        {
            // No setter: only Load and Save_Data assign _id, and it stays 0 until a new till is
            // saved.
            get { return GetProperty<int>("Id", _id); }
        }

        public string Name
        {
            // Check_Constraints rejects a blank name, and Save_Data finds a new till's row by this
            // name.
            get { return GetProperty<string>("Name", _name, string.Empty); }
            set { SetProperty<string>("Name", ref _name, value); }
        }

        public string Initial
        {
            get { return GetProperty<string>("Initial", _initial, string.Empty); }
            set { SetProperty<string>("Initial", ref _initial, value); }
        }

        public bool IsActive
        {
            get { return GetProperty<bool>("IsActive", _isActive); }
            set { SetProperty<bool>("IsActive", ref _isActive, value); }
        }

        public int? StockPointId
        {
            // A null stock point is saved as 0, while a null VFDMasterId is passed to Save as
            // null.
            get { return GetProperty<int?>("StockPointId", _stockPointId); }
            set { SetProperty<int?>("StockPointId", ref _stockPointId, value); }
        }

        public string POSDocSchemeId
        {
            get { return GetProperty<string>("POSDocSchemeId", _posDocSchemeId, string.Empty); }
            set { SetProperty<string>("POSDocSchemeId", ref _posDocSchemeId, value); }
        }

        public string GVDocSchemeId
        {
            get { return GetProperty<string>("GVDocSchemeId", _gvDocSchemeId, string.Empty); }
            set { SetProperty<string>("GVDocSchemeId", ref _gvDocSchemeId, value); }
        }

        public string DepositBillDocSchemeId
        {
            get { return GetProperty<string>("DepositBillDocSchemeId", _depositBillDocSchemeId, string.Empty); }
            set { SetProperty<string>("DepositBillDocSchemeId", ref _depositBillDocSchemeId, value); }
        }

        public string RefundBillDocSchemeId
        {
            get { return GetProperty<string>("RefundBillDocSchemeId", _refundBillDocSchemeId, string.Empty); }
            set { SetProperty<string>("RefundBillDocSchemeId", ref _refundBillDocSchemeId, value); }
        }

        public string PTCBillDocSchemeId
        {
            get { return GetProperty<string>("PTCBillDocSchemeId", _ptcBillDocSchemeId, string.Empty); }
            set { SetProperty<string>("PTCBillDocSchemeId", ref _ptcBillDocSchemeId, value); }
        }

        public string DeliverySlipDocSchemeId
        {
            get { return GetProperty<string>("DeliverySlipDocSchemeId", _deliverySlipDocSchemeId, string.Empty); }
            set { SetProperty<string>("DeliverySlipDocSchemeId", ref _deliverySlipDocSchemeId, value); }
        }

        public string POSOrderDocSchemeId
        {
            get { return GetProperty<string>("POSOrderDocSchemeId", _posOrderDocSchemeId, string.Empty); }
            set { SetProperty<string>("POSOrderDocSchemeId", ref _posOrderDocSchemeId, value); }
        }

        public string PayInOutDocSchemeId
        {
            get { return GetProperty<string>("PayInOutDocSchemeId", _payInOutDocSchemeId, string.Empty); }
            set { SetProperty<string>("PayInOutDocSchemeId", ref _payInOutDocSchemeId, value); }
        }

        public string PayDropDocSchemeId
        {
            get { return GetProperty<string>("PayDropDocSchemeId", _payDropDocSchemeId, string.Empty); }
            set { SetProperty<string>("PayDropDocSchemeId", ref _payDropDocSchemeId, value); }
        }

        public bool IsPlutusIntegrated
        {
            get { return GetProperty<bool>("IsPlutusIntegrated", _isPlutusIntegrated); }
            set { SetProperty<bool>("IsPlutusIntegrated", ref _isPlutusIntegrated, value); }
        }

        public string PlutusVersion
        {
            get { return GetProperty<string>("PlutusVersion", _plutusVersion, string.Empty); }
            set { SetProperty<string>("PlutusVersion", ref _plutusVersion, value); }
        }

        public bool IsCRMIntegrated
        {
            get { return GetProperty<bool>("IsCRMIntegrated", _isCRMIntegrated); }
            set { SetProperty<bool>("IsCRMIntegrated", ref _isCRMIntegrated, value); }
        }

        public string CRMIntegrationShortCode
        {
            get { return GetProperty<string>("CRMIntegrationShortCode", _crmIntegrationShortCode, string.Empty); }
            set { SetProperty<string>("CRMIntegrationShortCode", ref _crmIntegrationShortCode, value); }
        }

        public bool IsWeighingMachineIntegrated
        {
            get { return GetProperty<bool>("IsWeighingMachineIntegrated", _isWeighingMachineIntegrated); }
            set { SetProperty<bool>("IsWeighingMachineIntegrated", ref _isWeighingMachineIntegrated, value); }
        }

        public string BarcodeSeparator
        {
            get { return GetProperty<string>("BarcodeSeparator", _barcodeSeparator, string.Empty); }
            set { SetProperty<string>("BarcodeSeparator", ref _barcodeSeparator, value); }
        }

        public int? VFDMasterId
        {
            get { return GetProperty<int?>("VFDMasterId", _vfdMasterId); }
            set { SetProperty<int?>("VFDMasterId", ref _vfdMasterId, value); }
        }

        /// <summary>"P" billing, "D" delivery slip, "C" collection centre.</summary>
        public string POSMode
        {
            // The fallback "P" is the same value New_Data sets and Load uses for an empty column.
            get { return GetProperty<string>("POSMode", _posMode, "P"); }
            set { SetProperty<string>("POSMode", ref _posMode, value); }
        }

        public bool PopupDocScheme
        {
            get { return GetProperty<bool>("PopupDocScheme", _popupDocScheme); }
            set { SetProperty<bool>("PopupDocScheme", ref _popupDocScheme, value); }
        }

        public bool PopupReportTemplate
        {
            get { return GetProperty<bool>("PopupReportTemplate", _popupReportTemplate); }
            set { SetProperty<bool>("PopupReportTemplate", ref _popupReportTemplate, value); }
        }

        public bool PopupPOSOrderDocScheme
        {
            get { return GetProperty<bool>("PopupPOSOrderDocScheme", _popupPOSOrderDocScheme); }
            set { SetProperty<bool>("PopupPOSOrderDocScheme", ref _popupPOSOrderDocScheme, value); }
        }

        public bool PopupPOSOrderReportTemplate
        {
            get { return GetProperty<bool>("PopupPOSOrderReportTemplate", _popupPOSOrderReportTemplate); }
            set { SetProperty<bool>("PopupPOSOrderReportTemplate", ref _popupPOSOrderReportTemplate, value); }
        }

        public bool PrintClosingPointInBill
        {
            get { return GetProperty<bool>("PrintClosingPointInBill", _printClosingPointInBill); }
            set { SetProperty<bool>("PrintClosingPointInBill", ref _printClosingPointInBill, value); }
        }

        public string CashDrawerIntegration
        {
            get { return GetProperty<string>("CashDrawerIntegration", _cashDrawerIntegration, string.Empty); }
            set { SetProperty<string>("CashDrawerIntegration", ref _cashDrawerIntegration, value); }
        }

        #endregion

        #region Print settings and lists

        /// <summary>
        /// The print entry of the category; an empty one when the till has none yet.
        /// </summary>
        public TerminalReportInfo GetReportSettings(ReportCategory category)
        {
            TerminalReportInfo info;
            // After Load every category in ReportCategories is present, so the empty entry appears
            // only for a till not yet loaded or saved, or for a category outside that list.
            if (_reportSettings.TryGetValue(category, out info))
                return info;
            return TerminalReportInfo.Create(0, string.Empty, string.Empty, string.Empty, string.Empty, null);
        }

        /// <summary>
        /// Replaces the print entry of the category; a null layout id clears the layout.
        /// </summary>
        public void SetReportSettings(ReportCategory category, string printingMode, string printerName,
            string paperSize, string paperOrientation, int? reportLayoutId)
        {
            // Carrying over the entry's stored TerminalReportId makes the edit update the same
            // stored row; a new till has 0 here until Save_Data fills in the ids the insert
            // created.
            int terminalReportId = GetReportSettings(category).TerminalReportId;
            // ReportLayoutInfo.Get receives 0 when reportLayoutId is null.
            _reportSettings[category] = TerminalReportInfo.Create(terminalReportId, printingMode, printerName,
                paperSize, paperOrientation, Common.Types.ReportLayout.ReportLayoutInfo.Get(reportLayoutId ?? 0));
            // MarkDirty flags the object as changed; the ReportSettings notice tells listeners
            // that a print entry was replaced.
            MarkDirty();
            OnPropertyChanged("ReportSettings");
        }

        public DataSet GetVFDSettings()
        {
            // Passes no column list, filter or sort order.
            return _DAL.GetVFDSettings(null, null, null);
        }

        public DataSet GetThirdPartyCRMList()
        {
            return _DAL.GetThirdPartyCRMList();
        }

        /// <summary>
        /// The report layouts of the category's document kind.
        /// </summary>
        public DataSet GetReportLayoutList(ReportCategory category)
        {
            // Doubling each apostrophe keeps the category name inside the quoted filter literal: a
            // name a'b becomes 'a''b'.
            string name = TerminalReportInfo.CategoryName(category).Replace("'", "''");
            // The list holds layout id, name, printing mode and printing version, sorted by layout
            // name.
            return _DAL.GetReportLayoutList(new ColumnList("LayoutId", "LayoutName", "PrintingMode", "PrintingVersion"),
                new FilterCriteria("ReportCategory = '" + name + "'"), new SortOrder("LayoutName"));
        }

        #endregion

        #region Authorization

        /// <summary>
        /// No member-level authorization rules are added, neither for the type nor per instance.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Get, create and edit rights come from the module rights of the administration.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader reader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            // Each rule grants the roles the rights reader returns for the Admin module; no delete
            // rule is added here.
            AuthorizationRules.AllowGet(typeof(TerminalModel), reader.GetGetAllowedRoles(ModuleShortCode).ToArray());
            AuthorizationRules.AllowCreate(typeof(TerminalModel), reader.GetCreateAllowedRoles(ModuleShortCode).ToArray());
            AuthorizationRules.AllowEdit(typeof(TerminalModel), reader.GetEditAllowedRoles(ModuleShortCode).ToArray());
        }

        #endregion

        #region Overriden Base Methods

        protected override void New_Data()
        {
            // Reset_Values already sets _isActive but leaves _posMode null, so New_Data sets
            // billing mode explicitly.
            Reset_Values();
            _isActive = true;
            _posMode = "P";
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            // The same query Get_List uses, here with every column and the caller's criteria.
            DataSet ds = _DAL.GetTerminal(null, criteria, null);
            // A result with no table or no row raises BLLException; when the criteria match
            // several rows, only the first is loaded.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                throw new BLLException("The terminal was not found.");
            Load(ds.Tables[0].Rows[0]);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetTerminal(columns, criteria, sortOrder);
        }

        protected override void Check_Constraints()
        {
            // A null name counts as empty, and a name of spaces only is rejected after trimming.
            if (string.IsNullOrEmpty((_name ?? string.Empty).Trim()))
                throw new BLLException("Enter the terminal name.");
        }

        /// <summary>
        /// A new till is first registered by name, which creates its empty print entries; then
        /// the till and its entries are written and read back (for the new DataVersion).
        /// </summary>
        protected override void Save_Data()
        {
            BusinessUserBase user = AppContext.User as BusinessUserBase;
            // A user that is not a BusinessUserBase, or that has no UserId, is recorded as 0.
            int userId = user == null ? 0 : user.UserId.GetValueOrDefault();
            // One timestamp serves both as the creation time of a new till and as the modification
            // time.
            DateTime now = AppContext.CurrentDate;

            if (IsNew)
            {
                _createdBy = userId;
                _createdOn = now;
                // The insert takes only the name, the active flag as 1 or 0, the time and the
                // user; the other fields are written by the Save call below.
                _DAL.InsertCurrentTerminal(_name, _isActive ? 1 : 0, now, userId);
                // The new id is read back by name, with apostrophes doubled as in
                // GetReportLayoutList, and the first row returned is used.
                DataSet created = _DAL.GetTerminal(null,
                    new FilterCriteria("TerminalName = '" + _name.Replace("'", "''") + "'"), null);
                DataRow row = created.Tables[0].Rows[0];
                _id = DBValueToCLRConverter.ToInt(row["TerminalId"], 0);
                // This fresh DataVersion is the one the Save call below passes back.
                _dataVersion = Convert.ToInt64(row["DataVersion"]);
                // Each entry gets the TerminalReportId of the row the insert created, while
                // keeping the printer, paper and layout chosen before saving. An entry set through
                // SetReportSettings on a new till carries id 0 until this loop.
                foreach (ReportCategory category in ReportCategories)
                {
                    TerminalReportInfo stored = TerminalReportInfo.Get(_id, category);
                    TerminalReportInfo info = GetReportSettings(category);
                    // The layout is passed on as the object already held, whereas
                    // SetReportSettings takes a layout id.
                    _reportSettings[category] = TerminalReportInfo.Create(stored.TerminalReportId, info.PrintingMode,
                        info.PrinterName, info.PaperSize, info.PaperOrientation, info.ReportLayout);
                }
            }

            // One call writes the whole record. Print entries go in the order of ReportCategories,
            // flags as 1 or 0 and a null stock point as 0. The original creator and creation time
            // are passed alongside the current user and time.
            _DAL.Save(_id, _name, _initial, _isActive, _stockPointId ?? 0,
                _posDocSchemeId, _gvDocSchemeId, _depositBillDocSchemeId, _refundBillDocSchemeId,
                _ptcBillDocSchemeId, _deliverySlipDocSchemeId, _posOrderDocSchemeId, _payInOutDocSchemeId,
                _payDropDocSchemeId, _reportHeaderBasis,
                GetReportSettings(ReportCategory.POS), GetReportSettings(ReportCategory.GRT),
                GetReportSettings(ReportCategory.GVBill), GetReportSettings(ReportCategory.DepositBill),
                GetReportSettings(ReportCategory.RefundBill), GetReportSettings(ReportCategory.PTCBill),
                GetReportSettings(ReportCategory.VoidBill), GetReportSettings(ReportCategory.DeliverySlip),
                GetReportSettings(ReportCategory.DeliverySlipVoid), GetReportSettings(ReportCategory.POSOrder),
                GetReportSettings(ReportCategory.HoldPOSBill), GetReportSettings(ReportCategory.Packet),
                GetReportSettings(ReportCategory.StockPointTransfer), GetReportSettings(ReportCategory.GRC),
                GetReportSettings(ReportCategory.BelroZaInOut), GetReportSettings(ReportCategory.BelroZaDrop),
                _isPlutusIntegrated ? 1 : 0, _plutusVersion, _rfidPort,
                _isWeighingMachineIntegrated ? 1 : 0, _barcodeSeparator, _vfdMasterId, _posMode,
                _createdBy, _createdOn, userId, now, _dataVersion,
                _isCRMIntegrated ? 1 : 0, _crmIntegrationShortCode,
                _popupDocScheme ? 1 : 0, _popupReportTemplate ? 1 : 0,
                _popupPOSOrderDocScheme ? 1 : 0, _popupPOSOrderReportTemplate ? 1 : 0,
                _printClosingPointInBill ? 1 : 0, _cashDrawerIntegration);

            // Reloading by id refreshes every field, DataVersion and the print entries, so the
            // object matches the stored row.
            Load(_DAL.GetTerminal(null, new FilterCriteria("TerminalId = " + _id), null).Tables[0].Rows[0]);
        }

        protected override void Reset_Values()
        {
            // Returns every field to its empty value except _isActive, which becomes true.
            _id = 0;
            _name = null;
            _initial = null;
            _isActive = true;
            _stockPointId = null;
            _posDocSchemeId = null;
            _gvDocSchemeId = null;
            _depositBillDocSchemeId = null;
            _refundBillDocSchemeId = null;
            _ptcBillDocSchemeId = null;
            _deliverySlipDocSchemeId = null;
            _posOrderDocSchemeId = null;
            _payInOutDocSchemeId = null;
            _payDropDocSchemeId = null;
            _reportHeaderBasis = null;
            _isPlutusIntegrated = false;
            _plutusVersion = null;
            _rfidPort = null;
            _isCRMIntegrated = false;
            _crmIntegrationShortCode = null;
            _isWeighingMachineIntegrated = false;
            _barcodeSeparator = null;
            _vfdMasterId = null;
            _posMode = null;
            _popupDocScheme = false;
            _popupReportTemplate = false;
            _popupPOSOrderDocScheme = false;
            _popupPOSOrderReportTemplate = false;
            _printClosingPointInBill = false;
            _cashDrawerIntegration = null;
            _createdBy = 0;
            _createdOn = DateTime.MinValue;
            _dataVersion = 0;
            // With the dictionary empty, GetReportSettings returns an empty entry for every
            // category.
            _reportSettings.Clear();
        }

        #endregion

        #region Private Methods

        private void Load(DataRow row)
        {
            // Several columns have names that differ from their properties: DocSchemeId feeds
            // POSDocSchemeId, WeighingMachineSeparator feeds BarcodeSeparator, PrintClosingFromWeb
            // feeds PrintClosingPointInBill, and the AllowMulti columns feed the Popup flags.
            _id = DBValueToCLRConverter.ToInt(row["TerminalId"], 0);
            _name = DBValueToCLRConverter.ToString(row["TerminalName"], string.Empty);
            _initial = DBValueToCLRConverter.ToString(row["TerminalInitial"], string.Empty);
            // Flags are stored as integers: any nonzero value reads as true, and the default 0
            // reads as false.
            _isActive = DBValueToCLRConverter.ToInt(row["IsActive"], 0) != 0;
            _stockPointId = DBValueToCLRConverter.ToNullableInt(row["POSStockPointId"]);
            _posDocSchemeId = DBValueToCLRConverter.ToString(row["DocSchemeId"], string.Empty);
            _gvDocSchemeId = DBValueToCLRConverter.ToString(row["GVDocSchemeId"], string.Empty);
            _depositBillDocSchemeId = DBValueToCLRConverter.ToString(row["DepositBillDocSchemeId"], string.Empty);
            _refundBillDocSchemeId = DBValueToCLRConverter.ToString(row["RefundBillDocSchemeId"], string.Empty);
            _ptcBillDocSchemeId = DBValueToCLRConverter.ToString(row["PTCBillDocSchemeId"], string.Empty);
            _deliverySlipDocSchemeId = DBValueToCLRConverter.ToString(row["DeliverySlipDocSchemeId"], string.Empty);
            _posOrderDocSchemeId = DBValueToCLRConverter.ToString(row["POSOrderDocSchemeId"], string.Empty);
            _payInOutDocSchemeId = DBValueToCLRConverter.ToString(row["PayInOutDocSchemeId"], string.Empty);
            _payDropDocSchemeId = DBValueToCLRConverter.ToString(row["PayDropDocSchemeId"], string.Empty);
            _reportHeaderBasis = DBValueToCLRConverter.ToString(row["ReportHeaderBasis"], string.Empty);
            _isPlutusIntegrated = DBValueToCLRConverter.ToInt(row["PlutusIntegrated"], 0) != 0;
            _plutusVersion = DBValueToCLRConverter.ToString(row["PlutusVersion"], string.Empty);
            _rfidPort = DBValueToCLRConverter.ToString(row["RFIDPort"], string.Empty);
            _isCRMIntegrated = DBValueToCLRConverter.ToInt(row["CRMIntegration"], 0) != 0;
            _crmIntegrationShortCode = DBValueToCLRConverter.ToString(row["CRMIntegrationShortCode"], string.Empty);
            _isWeighingMachineIntegrated = DBValueToCLRConverter.ToInt(row["WeighingMachineIntegrated"], 0) != 0;
            _barcodeSeparator = DBValueToCLRConverter.ToString(row["WeighingMachineSeparator"], string.Empty);
            _vfdMasterId = DBValueToCLRConverter.ToNullableInt(row["VFDMasterId"]);
            _posMode = DBValueToCLRConverter.ToString(row["POSMode"], "P");
            _popupDocScheme = DBValueToCLRConverter.ToInt(row["AllowMultiDocScheme"], 0) != 0;
            _popupReportTemplate = DBValueToCLRConverter.ToInt(row["AllowMultiReportTemplate"], 0) != 0;
            _popupPOSOrderDocScheme = DBValueToCLRConverter.ToInt(row["AllowOrderMultiDocScheme"], 0) != 0;
            _popupPOSOrderReportTemplate = DBValueToCLRConverter.ToInt(row["AllowOrderMultiReportTemplate"], 0) != 0;
            _printClosingPointInBill = DBValueToCLRConverter.ToInt(row["PrintClosingFromWeb"], 0) != 0;
            _cashDrawerIntegration = DBValueToCLRConverter.ToString(row["CashDrawerIntegration"], string.Empty);
            _createdBy = DBValueToCLRConverter.ToInt(row["CreatedById"], 0);
            // A null CreatedOn falls back to the current application date.
            _createdOn = row["CreatedOn"] == DBNull.Value ? AppContext.CurrentDate : Convert.ToDateTime(row["CreatedOn"]);
            // DataVersion has no fallback; Convert.ToInt64 throws on DBNull, so the row must carry
            // a version.
            _dataVersion = Convert.ToInt64(row["DataVersion"]);

            // Clearing first and then fetching each category's entry by this till's id drops any
            // print settings changed since the last load.
            _reportSettings.Clear();
            foreach (ReportCategory category in ReportCategories)
                _reportSettings[category] = TerminalReportInfo.Get(_id, category);
        }

        #endregion
    }
}
