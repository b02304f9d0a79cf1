using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.GST
{
    /// <summary>
    /// A trade group of the tax rules: "1" for a sale within the store's state, "2" for a sale to
    /// another state. Its name is read from v_TradeGroup.
    /// </summary>
    [Serializable]
    public class TradeGroupInfo : InfoObjectBase
    {
        string _tradeGroupId;
        string _tradeGroupName;

        public string TradeGroupId { get { return _tradeGroupId; } }

        public string TradeGroupName { get { return _tradeGroupName; } }

        /// <summary>
        /// The trade group with the id. HasValue is false when v_TradeGroup has no such group.
        /// </summary>
        public static TradeGroupInfo Get(string tradeGroupId)
        {
            TradeGroupInfo info = new TradeGroupInfo();
            info._tradeGroupId = tradeGroupId;
            if (string.IsNullOrEmpty(tradeGroupId))
                return info;

            DataSet ds = new ViewReader().Read("v_TradeGroup", new FilterCriteria("TradeGroupId = '" + tradeGroupId.Replace("'", "''") + "'"));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            info._tradeGroupName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["TradeGroupName"], string.Empty);
            info.HasValue = true;
            return info;
        }

        private TradeGroupInfo()
        {
        }

        protected override void Reset_Values()
        {
            _tradeGroupId = null;
            _tradeGroupName = null;
        }
    }
}
