using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.GoodReceiveAdvice
{
    /// <summary>
    /// One goods receive advice (the dispatch note a goods receive is made against), read from
    /// v_GRCAdviceDoc.
    /// </summary>
    public class GRCAdviceInfo : InfoObjectBase
    {
        string _grcAdviceDocId;
        string _docNo;
        DateTime _docDate;
        string _replenishFrom;
        string _status;

        public string GRCAdviceDocId { get { return _grcAdviceDocId; } }

        public string DocNo { get { return _docNo; } }

        public DateTime DocDate { get { return _docDate; } }

        /// <summary>The replenishment source that sent the goods.</summary>
        public string ReplenishFrom { get { return _replenishFrom; } }

        /// <summary>"F" once the advice is fully reconciled.</summary>
        public string Status { get { return _status; } }

        /// <summary>
        /// The advice with the id. HasValue is false for an empty or unknown id.
        /// </summary>
        public static GRCAdviceInfo Get(string adviceId)
        {
            GRCAdviceInfo info = new GRCAdviceInfo();
            if (string.IsNullOrEmpty(adviceId))
                return info;

            DataSet ds = new ViewReader().Read("v_GRCAdviceDoc",
                new FilterCriteria("GRCAdviceDocId = '" + adviceId.Replace("'", "''") + "'"));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._grcAdviceDocId = DBValueToCLRConverter.ToString(row["GRCAdviceDocId"], string.Empty);
            info._docNo = DBValueToCLRConverter.ToString(Value(row, "DocNo"), string.Empty);
            info._docDate = DBValueToCLRConverter.ToDateTime(Value(row, "DocDate"), DateTime.MinValue);
            info._replenishFrom = DBValueToCLRConverter.ToString(Value(row, "ReplenishFrom"), string.Empty);
            info._status = DBValueToCLRConverter.ToString(Value(row, "Status"), string.Empty);
            info.HasValue = true;
            return info;
        }

        private GRCAdviceInfo()
        { }

        private static object Value(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column] : DBNull.Value;
        }

        protected override void Reset_Values()
        {
            _grcAdviceDocId = string.Empty;
            _docNo = string.Empty;
            _replenishFrom = string.Empty;
            _status = string.Empty;
        }
    }
}
