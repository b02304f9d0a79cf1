/*
 * Loads one till's settings through the ITerminalDataAccess resolved from the Unity container,
 * then loads one TerminalReportInfo per document category for that till's id. Both Get overloads
 * build a filter and pass it to Load. Load reads the first row and goes through Value, which copes
 * with a view that lacks a column or names it another way. It maps the stored mode code through
 * ToPOSMode. HasValue becomes true only after every field and every print setting has been loaded.
 */
using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Terminal
{
    /// <summary>
    /// A till's settings and print settings, read from v_Terminal and v_TerminalReport.
    /// </summary>
    public class TerminalInfo : InfoObjectBase
    {
        #region Private variables

        /// <summary>
        /// Stays 0 when no row is found.
        /// </summary>
        int _terminalId;
        string _terminalName;
        string _initial;
        bool _isActive;
        bool _isServer;
        /// <summary>
        /// Filled through ToNullableInt, so these ids stay nullable where TerminalId defaults to 0.
        /// </summary>
        int? _posStockPointId;
        int? _docNumberingSchemeId;
        int? _deliverySlipDocNumberingSchemeId;
        int? _posOrderDocNumberingSchemeId;
        int? _currentPOSSessionId;
        string _rfidPort;
        /// <summary>
        /// Set only through ToPOSMode, so it holds only Billing, DeliverySlip or CollectionCentre,
        /// though POSMode has more values.
        /// </summary>
        POSMode _posMode;
        bool _isPlutusIntegrated;
        string _plutusVersion;
        bool _isCRMIntegrated;
        string _crmIntegrationShortCode;
        string _cashDrawerIntegration;
        /// <summary>
        /// Read from the AllowMultiReportTemplate, AllowOrderMultiDocScheme and
        /// AllowOrderMultiReportTemplate columns; note the column names lack the POS prefix the
        /// fields have.
        /// </summary>
        bool _allowMultiReportTemplate;
        bool _allowPOSOrderMultiDocScheme;
        bool _allowPOSOrderMultiReportTemplate;

        /// <summary>
        /// One setting per ReportCategory except Misc and Graphics, which Load does not fetch; all
        /// are null when no till row is found.
        /// </summary>
        TerminalReportInfo _posReportSettings;
        TerminalReportInfo _grtReportSettings;
        TerminalReportInfo _gvReportSettings;
        TerminalReportInfo _depositBillReportSettings;
        TerminalReportInfo _refundBillReportSettings;
        TerminalReportInfo _ptcBillReportSettings;
        TerminalReportInfo _voidBillReportSettings;
        TerminalReportInfo _deliverySlipReportSettings;
        TerminalReportInfo _deliverySlipVoidReportSettings;
        TerminalReportInfo _posOrderReportSettings;
        TerminalReportInfo _holdPosBillReportSettings;
        TerminalReportInfo _packetReportSettings;
        TerminalReportInfo _stockPointTransferReportSettings;
        TerminalReportInfo _grcReportSettings;
        TerminalReportInfo _belroZaInOutReportSettings;
        TerminalReportInfo _belroZaDropReportSettings;

        #endregion

        #region Public properties

        public int TerminalId { get { return _terminalId; } }
        public string TerminalName { get { return _terminalName; } }
        public string Initial { get { return _initial; } }
        public bool IsActive { get { return _isActive; } }
        /// <summary>True on the till marked as the store's server.</summary>
        public bool IsServer { get { return _isServer; } }
        public int? POSStockPointId { get { return _posStockPointId; } }
        /// <summary>Document scheme of POS bills; null when not set.</summary>
        public int? DocNumberingSchemeId { get { return _docNumberingSchemeId; } }
        public int? DeliverySlipDocNumberingSchemeId { get { return _deliverySlipDocNumberingSchemeId; } }
        public int? POSOrderDocNumberingSchemeId { get { return _posOrderDocNumberingSchemeId; } }
        /// <summary>The open POS session of the till; null when none is open.</summary>
        public int? CurrentPOSSessionId { get { return _currentPOSSessionId; } }
        public string RFIDPort { get { return _rfidPort; } }
        public POSMode POSMode { get { return _posMode; } }
        public bool IsPlutusIntegrated { get { return _isPlutusIntegrated; } }
        public string PlutusVersion { get { return _plutusVersion; } }
        public bool IsCRMIntegrated { get { return _isCRMIntegrated; } }
        public string CRMIntegrationShortCode { get { return _crmIntegrationShortCode; } }
        public string CashDrawerIntegration { get { return _cashDrawerIntegration; } }
        public bool AllowMultiReportTemplate { get { return _allowMultiReportTemplate; } }
        public bool AllowPOSOrderMultiDocScheme { get { return _allowPOSOrderMultiDocScheme; } }
        public bool AllowPOSOrderMultiReportTemplate { get { return _allowPOSOrderMultiReportTemplate; } }

        public TerminalReportInfo POSReportSettings { get { return _posReportSettings; } }
        public TerminalReportInfo GRTReportSettings { get { return _grtReportSettings; } }
        public TerminalReportInfo GVReportSettings { get { return _gvReportSettings; } }
        public TerminalReportInfo DepositBillReportSettings { get { return _depositBillReportSettings; } }
        public TerminalReportInfo RefundBillReportSettings { get { return _refundBillReportSettings; } }
        public TerminalReportInfo PTCBillReportSettings { get { return _ptcBillReportSettings; } }
        public TerminalReportInfo VoidBillReportSettings { get { return _voidBillReportSettings; } }
        public TerminalReportInfo DeliverySlipReportSettings { get { return _deliverySlipReportSettings; } }
        public TerminalReportInfo DeliverySlipVoidReportSettings { get { return _deliverySlipVoidReportSettings; } }
        public TerminalReportInfo POSOrderReportSettings { get { return _posOrderReportSettings; } }
        public TerminalReportInfo HoldPosBillReportSettings { get { return _holdPosBillReportSettings; } }
        public TerminalReportInfo PacketReportSettings { get { return _packetReportSettings; } }
        public TerminalReportInfo StockPointTransferReportSettings { get { return _stockPointTransferReportSettings; } }
        public TerminalReportInfo GRCReportSettings { get { return _grcReportSettings; } }
        public TerminalReportInfo BelroZaInOutReportSettings { get { return _belroZaInOutReportSettings; } }
        public TerminalReportInfo BelroZaDropReportSettings { get { return _belroZaDropReportSettings; } }

        #endregion

        #region Constructor

        /// <summary>
        /// The till registered under the machine name. HasValue is false when none is.
        /// </summary>
        public static TerminalInfo Get(string terminalName)
        {
            // Quotes the name and doubles any single quote, so Till's becomes 'Till''s' and stays
            // one literal; a null name becomes an empty string instead of throwing.
            return Load(new FilterCriteria("TerminalName = '" + (terminalName ?? string.Empty).Replace("'", "''") + "'"));
        }

        /// <summary>
        /// The till with the id. HasValue is false when none has it.
        /// </summary>
        public static TerminalInfo Get(int terminalId)
        {
            // An int needs no quoting, so it is concatenated as is.
            return Load(new FilterCriteria("TerminalId = " + terminalId));
        }

        private static TerminalInfo Load(FilterCriteria criteria)
        {
            TerminalInfo info = new TerminalInfo();
            // Resolved on every load; ITerminalDataAccess must be registered in the container
            // before the first Get, or Resolve throws.
            ITerminalDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();
            // A null column list and sort order are passed with the filter.
            DataSet ds = dataAccess.GetTerminal(null, criteria, null);
            // With no row, the blank instance is returned: HasValue false, numbers 0 and every
            // report setting null.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            // Only the first row is read; with no sort order, which row comes first when several
            // match is up to the query.
            DataRow row = ds.Tables[0].Rows[0];
            info._terminalId = DBValueToCLRConverter.ToInt(Value(row, "TerminalId"), 0);
            info._terminalName = DBValueToCLRConverter.ToString(Value(row, "TerminalName"), string.Empty);
            // Takes Initial if the view has it, else TerminalInitial.
            info._initial = DBValueToCLRConverter.ToString(Value(row, "Initial", "TerminalInitial"), string.Empty);
            // Any non-zero value counts as true, here and in the other flag columns.
            info._isActive = DBValueToCLRConverter.ToInt(Value(row, "IsActive"), 0) != 0;
            info._isServer = DBValueToCLRConverter.ToInt(Value(row, "IsServer"), 0) != 0;
            info._posStockPointId = DBValueToCLRConverter.ToNullableInt(Value(row, "POSStockPointId"));
            info._docNumberingSchemeId = DBValueToCLRConverter.ToNullableInt(Value(row, "DocSchemeId"));
            info._deliverySlipDocNumberingSchemeId = DBValueToCLRConverter.ToNullableInt(Value(row, "DeliverySlipDocSchemeId"));
            info._posOrderDocNumberingSchemeId = DBValueToCLRConverter.ToNullableInt(Value(row, "POSOrderDocSchemeId"));
            info._currentPOSSessionId = DBValueToCLRConverter.ToNullableInt(Value(row, "CurrentPOSSessionId"));
            info._rfidPort = DBValueToCLRConverter.ToString(Value(row, "RFIDPort"), string.Empty);
            // Falls back to "P" for the code, which ToPOSMode maps to Billing.
            info._posMode = ToPOSMode(DBValueToCLRConverter.ToString(Value(row, "POSMode"), "P"));
            info._isPlutusIntegrated = DBValueToCLRConverter.ToInt(Value(row, "PlutusIntegrated"), 0) != 0;
            info._plutusVersion = DBValueToCLRConverter.ToString(Value(row, "PlutusVersion"), string.Empty);
            // Takes CRMIntegration if the view has it, else CRMIntegrated.
            info._isCRMIntegrated = DBValueToCLRConverter.ToInt(Value(row, "CRMIntegration", "CRMIntegrated"), 0) != 0;
            info._crmIntegrationShortCode = DBValueToCLRConverter.ToString(Value(row, "CRMIntegrationShortCode"), string.Empty);
            info._cashDrawerIntegration = DBValueToCLRConverter.ToString(Value(row, "CashDrawerIntegration"), string.Empty);
            info._allowMultiReportTemplate = DBValueToCLRConverter.ToInt(Value(row, "AllowMultiReportTemplate"), 0) != 0;
            info._allowPOSOrderMultiDocScheme = DBValueToCLRConverter.ToInt(Value(row, "AllowOrderMultiDocScheme"), 0) != 0;
            info._allowPOSOrderMultiReportTemplate = DBValueToCLRConverter.ToInt(Value(row, "AllowOrderMultiReportTemplate"), 0) != 0;

            // One more query per category follows, sixteen after the terminal query, all keyed by
            // the id just read.
            int id = info._terminalId;
            info._posReportSettings = TerminalReportInfo.Get(id, ReportCategory.POS);
            info._grtReportSettings = TerminalReportInfo.Get(id, ReportCategory.GRT);
            info._gvReportSettings = TerminalReportInfo.Get(id, ReportCategory.GVBill);
            info._depositBillReportSettings = TerminalReportInfo.Get(id, ReportCategory.DepositBill);
            info._refundBillReportSettings = TerminalReportInfo.Get(id, ReportCategory.RefundBill);
            info._ptcBillReportSettings = TerminalReportInfo.Get(id, ReportCategory.PTCBill);
            info._voidBillReportSettings = TerminalReportInfo.Get(id, ReportCategory.VoidBill);
            info._deliverySlipReportSettings = TerminalReportInfo.Get(id, ReportCategory.DeliverySlip);
            info._deliverySlipVoidReportSettings = TerminalReportInfo.Get(id, ReportCategory.DeliverySlipVoid);
            info._posOrderReportSettings = TerminalReportInfo.Get(id, ReportCategory.POSOrder);
            info._holdPosBillReportSettings = TerminalReportInfo.Get(id, ReportCategory.HoldPOSBill);
            info._packetReportSettings = TerminalReportInfo.Get(id, ReportCategory.Packet);
            info._stockPointTransferReportSettings = TerminalReportInfo.Get(id, ReportCategory.StockPointTransfer);
            info._grcReportSettings = TerminalReportInfo.Get(id, ReportCategory.GRC);
            info._belroZaInOutReportSettings = TerminalReportInfo.Get(id, ReportCategory.BelroZaInOut);
            info._belroZaDropReportSettings = TerminalReportInfo.Get(id, ReportCategory.BelroZaDrop);

            // Set last, only once every field and print setting has been loaded.
            info.HasValue = true;
            return info;
        }

        private TerminalInfo()
        { }

        /// <summary>
        /// The mode of a stored code: "D" delivery slip, "C" collection centre, else billing.
        /// </summary>
        private static POSMode ToPOSMode(string code)
        {
            // Null-safe, trimmed and case-folded: " d " becomes "D" and gives DeliverySlip; "P",
            // an empty code or any other text gives Billing.
            switch ((code ?? string.Empty).Trim().ToUpper())
            {
                case "D": return POSMode.DeliverySlip;
                case "C": return POSMode.CollectionCentre;
                default: return POSMode.Billing;
            }
        }

        /// <summary>
        /// The value of the first of the columns the view has, or DBNull when it has none.
        /// </summary>
        private static object Value(DataRow row, params string[] columns)
        {
            // The order of the names is their priority: the first one the view has wins.
            foreach (string column in columns)
            {
                // Checks the view's schema, not the cell: a present column holding DBNull is
                // returned as is, not skipped for the next name.
                if (row.Table.Columns.Contains(column))
                    return row[column];
            }
            // A view with none of the names reads the same as a null cell.
            return DBNull.Value;
        }

        #endregion

        #region ResetValues

        /// <summary>
        /// Resets only these five fields; the mode, the flags, the scheme ids and the report
        /// settings keep the values they had.
        /// </summary>
        protected override void Reset_Values()
        {
            _terminalId = 0;
            _terminalName = string.Empty;
            _initial = string.Empty;
            _isServer = false;
            _currentPOSSessionId = null;
        }

        #endregion
    }
}
