using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.StockPoint
{
    /// <summary>
    /// Id, name and type of one stock point, read from v_StockPoint. Type is "G" (godown), "S"
    /// (shop floor) or "L" (logistics).
    /// </summary>
    public class StockPointInfo : InfoObjectBase
    {
        int _stockPointId;
        string _stockPointName;
        string _type;

        public int StockPointId { get { return _stockPointId; } }

        public string StockPointName { get { return _stockPointName; } }

        public string Type { get { return _type; } }

        /// <summary>
        /// The stock point with the id. HasValue is false when none has it.
        /// </summary>
        public static StockPointInfo Get(int stockPointId)
        {
            return Load(new FilterCriteria("StockPointId = " + stockPointId));
        }

        /// <summary>
        /// The store's logistics stock point (type "L"). HasValue is false when there is none.
        /// </summary>
        public static StockPointInfo GetLogisticsStockPoint()
        {
            return Load(new FilterCriteria("Type = 'L'"));
        }

        private static StockPointInfo Load(FilterCriteria criteria)
        {
            StockPointInfo info = new StockPointInfo();
            DataSet ds = new ViewReader().Read("v_StockPoint", criteria);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._stockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
            info._stockPointName = DBValueToCLRConverter.ToString(row["StockPointName"], string.Empty);
            info._type = DBValueToCLRConverter.ToString(row["Type"], string.Empty);
            info.HasValue = true;
            return info;
        }

        private StockPointInfo()
        { }

        protected override void Reset_Values()
        {
            _stockPointId = 0;
            _stockPointName = string.Empty;
            _type = string.Empty;
        }
    }
}
