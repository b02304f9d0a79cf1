using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Id and name of one stock audit plan, read from v_AuditPlan.
    /// </summary>
    public class AuditPlanInfo : InfoObjectBase
    {
        int _auditPlanId;
        string _name;
        int _isPostStock;
        string _assortmentType;

        public int AuditPlanId { get { return _auditPlanId; } }

        public string Name { get { return _name; } }

        /// <summary>1 when journals made from the plan post their stock difference.</summary>
        public int IsPostStock { get { return _isPostStock; } }

        public string AssortmentType { get { return _assortmentType; } }

        /// <summary>
        /// The plan with the name. HasValue is false for an empty or unknown name.
        /// </summary>
        public static AuditPlanInfo Get(string planName)
        {
            AuditPlanInfo info = new AuditPlanInfo();
            if (string.IsNullOrEmpty(planName))
                return info;

            DataSet ds = new ViewReader().Read("v_AuditPlan", new FilterCriteria("AuditPlanName = '" + planName.Replace("'", "''") + "'"));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._auditPlanId = DBValueToCLRConverter.ToInt(row["AuditPlanId"], 0);
            info._name = DBValueToCLRConverter.ToString(row["AuditPlanName"], string.Empty);
            info._isPostStock = DBValueToCLRConverter.ToInt(row["PostStock"], 0);
            info._assortmentType = DBValueToCLRConverter.ToString(row["AssortmentType"], string.Empty);
            info.HasValue = true;
            return info;
        }

        private AuditPlanInfo()
        { }

        protected override void Reset_Values()
        {
            _auditPlanId = 0;
            _name = string.Empty;
            _isPostStock = 0;
            _assortmentType = string.Empty;
        }
    }
}
