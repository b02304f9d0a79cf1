using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.PettyCash
{
    /// <summary>
    /// One petty cash head, read from v_PTCHead through IPTCBillDataAccess.
    /// </summary>
    public class PTCHeadInfo : InfoObjectBase
    {
        string _ptcHeadId;
        string _ptcName;
        string _mode;
        int _isExtinct;

        public string PTCHeadId { get { return _ptcHeadId; } }

        public string PTCName { get { return _ptcName; } }

        /// <summary>The head's mode: "P" payment, "R" receipt, "A" either.</summary>
        public string Mode { get { return _mode; } }

        /// <summary>1 when the head has been made extinct, else 0.</summary>
        public int IsExtinct { get { return _isExtinct; } }

        /// <summary>
        /// The head with the id. HasValue is false for an empty or unknown id.
        /// </summary>
        public static PTCHeadInfo Get(string ptcHeadId)
        {
            PTCHeadInfo info = new PTCHeadInfo();
            if (string.IsNullOrEmpty(ptcHeadId))
                return info;

            IPTCBillDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IPTCBillDataAccess>();
            DataSet ds = dataAccess.GetPTCHead(null, new FilterCriteria("PTCHeadId = '" + ptcHeadId.Replace("'", "''") + "'"), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._ptcHeadId = DBValueToCLRConverter.ToString(row["PTCHeadId"], string.Empty);
            info._ptcName = DBValueToCLRConverter.ToString(row["PTCHeadName"], string.Empty);
            info._mode = DBValueToCLRConverter.ToString(row["PTCHeadMode"], string.Empty);
            info._isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);
            info.HasValue = true;
            return info;
        }

        private PTCHeadInfo()
        { }

        protected override void Reset_Values()
        {
            _ptcHeadId = string.Empty;
            _ptcName = string.Empty;
            _mode = string.Empty;
            _isExtinct = 0;
        }
    }
}
