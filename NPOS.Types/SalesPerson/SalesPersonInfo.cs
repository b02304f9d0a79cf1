/*
 * Gives a read-only snapshot of one sales person; the private constructor means instances come
 * only from Get, which resolves ISalesPersonDataAccess from the Unity container, fetches id, name
 * and number, and copies the first matching row.
 */
using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.SalesPerson
{
    /// <summary>
    /// One sales person who is not extinct, read by id through ISalesPersonDataAccess.
    /// </summary>
    [Serializable]
    public class SalesPersonInfo : InfoObjectBase
    {
        int _salesPersonId;
        string _salesPersonName;
        string _salesPersonNo;

        public int SalesPersonId { get { return _salesPersonId; } }

        public string Name { get { return _salesPersonName; } }

        public string SalesPersonNo { get { return _salesPersonNo; } }

        /// <summary>
        /// The sales person with the id; HasValue is false for 0, an unknown or an extinct one.
        /// </summary>
        public static SalesPersonInfo Get(int salesPersonId)
        {
            SalesPersonInfo info = new SalesPersonInfo();
            // An id of 0 returns the empty object without touching the data access.
            if (salesPersonId == 0)
                return info;

            ISalesPersonDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ISalesPersonDataAccess>();
            // The filter text is built from the integer id and excludes extinct rows; the SPNo
            // column feeds SalesPersonNo.
            DataSet ds = dataAccess.GetSalesPersons(new ColumnList("SalesPersonId", "SalesPersonName", "SPNo"), new FilterCriteria("SalesPersonId = " + salesPersonId + " and IsExtinct = 0"), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            // Null column values fall back to 0 or an empty string, the same defaults Reset_Values
            // sets.
            info._salesPersonId = DBValueToCLRConverter.ToInt(row["SalesPersonId"], 0);
            info._salesPersonName = DBValueToCLRConverter.ToString(row["SalesPersonName"], string.Empty);
            info._salesPersonNo = DBValueToCLRConverter.ToString(row["SPNo"], string.Empty);
            // HasValue is set only on this path, after a row was found and copied.
            info.HasValue = true;
            return info;
        }

        private SalesPersonInfo()
        {
        }

        protected override void Reset_Values()
        {
            _salesPersonId = 0;
            _salesPersonName = string.Empty;
            _salesPersonNo = string.Empty;
        }
    }
}
