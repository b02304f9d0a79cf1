using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Reason
{
    /// <summary>
    /// Id and text of one reason, read through IReasonDataAccess.
    /// </summary>
    public class ReasonInfo : InfoObjectBase
    {
        int _reasonId;
        string _reasonName;
        string _reasonType;

        /// <summary>The id as text; empty when no reason is loaded.</summary>
        public string ReasonId { get { return HasValue ? _reasonId.ToString() : string.Empty; } }

        public string ReasonName { get { return _reasonName; } }

        public string ReasonType { get { return _reasonType; } }

        /// <summary>
        /// The reason with the id. HasValue is false when the id is 0 or no reason has it.
        /// </summary>
        public static ReasonInfo Get(int reasonId)
        {
            ReasonInfo info = new ReasonInfo();
            if (reasonId == 0)
                return info;

            IReasonDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IReasonDataAccess>();
            DataSet ds = dataAccess.GetReasons(null, new FilterCriteria("ReasonId = " + reasonId), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._reasonId = DBValueToCLRConverter.ToInt(row["ReasonId"], 0);
            info._reasonName = DBValueToCLRConverter.ToString(row["Reason"], string.Empty);
            info._reasonType = DBValueToCLRConverter.ToString(row["Type"], string.Empty);
            info.HasValue = true;
            return info;
        }

        private ReasonInfo()
        { }

        protected override void Reset_Values()
        {
            _reasonId = 0;
            _reasonName = string.Empty;
            _reasonType = string.Empty;
        }
    }
}
