using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.MyStore
{
    /// <summary>
    /// One replenishment source (supplying site) of the store, read from v_StoreReplnSource through
    /// IMyStoreDataAccess, with its return price list.
    /// </summary>
    public class ReplenishmentSourceInfo : InfoObjectBase
    {
        string _replenishmentSourceId;
        string _replenishmentSourceName;
        string _modeOfOperation;
        string _taxGroup;
        string _taxGroupId;
        string _tradeGroup;
        string _tradeGroupId;
        string _gstin;
        string _gstStateCode;
        string _returnRateBasis;
        string _returnRateBasisDisplay;
        string _packetCreationMode;
        int _formApplicable;
        int? _returnPriceListId;
        PriceListInfo _priceList;

        /// <summary>The source's id; null when no source is loaded.</summary>
        public string ReplenishmentSourceId { get { return _replenishmentSourceId; } }
        public string ReplenishmentSourceName { get { return _replenishmentSourceName; } }
        public string ModeOfOperation { get { return _modeOfOperation; } }
        public string TaxGroup { get { return _taxGroup; } }
        public string TaxGroupId { get { return _taxGroupId; } }
        public string TradeGroup { get { return _tradeGroup; } }
        public string TradeGroupId { get { return _tradeGroupId; } }
        public string GSTIN { get { return _gstin; } }
        public string GSTStateCode { get { return _gstStateCode; } }
        public string ReturnRateBasis { get { return _returnRateBasis; } }
        public string ReturnRateBasisDisplay { get { return _returnRateBasisDisplay; } }
        /// <summary>"ADHOC", "AGAINST" or "POLICY": how packets for the source are made.</summary>
        public string PacketCreationMode { get { return _packetCreationMode; } }
        /// <summary>1 when a tax form applies to transfers with the source.</summary>
        public int FormApplicable { get { return _formApplicable; } }
        /// <summary>Id of the source's return price list; null when it has none.</summary>
        public int? ReturnPriceListId { get { return _returnPriceListId; } }
        /// <summary>The source's return price list; HasValue is false when it has none.</summary>
        public PriceListInfo PriceList { get { return _priceList; } }

        /// <summary>
        /// The source with the id, with its return price list. HasValue is false for an empty or
        /// unknown id.
        /// </summary>
        public static ReplenishmentSourceInfo Get(string replenishmentSourceId)
        {
            ReplenishmentSourceInfo info = new ReplenishmentSourceInfo();
            if (string.IsNullOrEmpty(replenishmentSourceId))
                return info;

            IMyStoreDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IMyStoreDataAccess>();
            DataSet ds = dataAccess.GetReplenishmentSources(null,
                new FilterCriteria("StoreReplnSourceId = '" + replenishmentSourceId.Replace("'", "''") + "'"), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._replenishmentSourceId = DBValueToCLRConverter.ToString(row["StoreReplnSourceId"], string.Empty);
            info._replenishmentSourceName = DBValueToCLRConverter.ToString(Value(row, "StoreReplnSourceName"), string.Empty);
            info._modeOfOperation = DBValueToCLRConverter.ToString(Value(row, "ModeOfOperation"), string.Empty);
            info._taxGroup = DBValueToCLRConverter.ToString(Value(row, "TaxGroup"), string.Empty);
            info._taxGroupId = DBValueToCLRConverter.ToString(Value(row, "TaxGroupId"), string.Empty);
            info._tradeGroup = DBValueToCLRConverter.ToString(Value(row, "TradeGroup"), string.Empty);
            info._tradeGroupId = DBValueToCLRConverter.ToString(Value(row, "TradeGroupId"), string.Empty);
            info._gstin = DBValueToCLRConverter.ToString(Value(row, "GSTIN"), string.Empty);
            info._gstStateCode = DBValueToCLRConverter.ToString(Value(row, "GSTStateCode"), string.Empty);
            info._returnRateBasis = DBValueToCLRConverter.ToString(Value(row, "ReturnRateBasis"), string.Empty);
            info._returnRateBasisDisplay = DBValueToCLRConverter.ToString(Value(row, "ReturnRateBasisDisplay"), string.Empty);
            info._packetCreationMode = DBValueToCLRConverter.ToString(Value(row, "PacketCreationMode"), string.Empty);
            info._formApplicable = DBValueToCLRConverter.ToInt(Value(row, "FormApplicable"), 0);
            info._returnPriceListId = DBValueToCLRConverter.ToNullableInt(Value(row, "ReturnPriceListId"));
            if (info._returnPriceListId.HasValue)
                info._priceList = PriceListInfo.Get(info._returnPriceListId.Value);
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// Gives the source the price list with the id in place of its own return price list.
        /// </summary>
        public static void AssignPriceList(ReplenishmentSourceInfo source, int priceListId)
        {
            source._priceList = PriceListInfo.Get(priceListId);
        }

        private ReplenishmentSourceInfo()
        { }

        private static object Value(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column] : System.DBNull.Value;
        }

        protected override void Reset_Values()
        {
            _replenishmentSourceId = null;
            _replenishmentSourceName = string.Empty;
            _taxGroup = string.Empty;
            _tradeGroup = string.Empty;
            _packetCreationMode = string.Empty;
            _priceList = PriceListInfo.Empty();
        }
    }
}
