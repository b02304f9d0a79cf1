/*
 * Looks up a sales person by numeric id or by sales person number. Both lookups read
 * SalesPersonId, SalesPersonName and SPNo, and only for records whose IsExtinct is 0. Each factory
 * returns a new instance and sets HasValue only when a row was found. Id 0, or a null or empty
 * number, returns an unset instance without a query.
 */
using System;
using System.Data;
using IXLEDEX.POS.Invoice.DataAccess;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.POS.Invoice.Business
{
    public class SalesPersonInfo : InfoObjectBase
    {
        #region Constructor and factory methods
        private SalesPersonInfo()
        {
        }
        /// <summary>
        /// Id lookup; only the first returned row is copied.
        /// </summary>
        public static SalesPersonInfo Get(int salesPersonId)
        {
            SalesPersonInfo result = new SalesPersonInfo();

            if (salesPersonId == 0)
                return result;

            IInvoiceDataAccess _dal = VeldeBex.Unity.Instance.Resolve<IInvoiceDataAccess>();
            DataSet ds = _dal.GetSalesPersonInfo(new ColumnList(new string[] { 
                "SalesPersonId", "SalesPersonName","SPNo"
            }),
            new FilterCriteria("SalesPersonId = " + salesPersonId+ " and IsExtinct = 0"),
            null);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Null columns become 0 or an empty string, so a found record never exposes null
                // fields.
                result._salesPersonId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["SalesPersonId"], 0);
                result._salesPersonName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["SalesPersonName"], "");
                result._salespersonNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["SPNo"], "");
                result.HasValue = true;
            }
            return result;
        }
        /// <summary>
        /// Number lookup. Single quotes are doubled before the number goes into the filter, so AB'1
        /// becomes AB''1.
        /// </summary>
        public static SalesPersonInfo Get(string salesPersonNo)
        {
            SalesPersonInfo result = new SalesPersonInfo();

            if (string.IsNullOrEmpty(salesPersonNo))
                return result;

            IInvoiceDataAccess _dal = VeldeBex.Unity.Instance.Resolve<IInvoiceDataAccess>();
            DataSet ds = _dal.GetSalesPersonInfo(new ColumnList(new string[] { 
                            "SalesPersonId","SalesPersonName","SPNo"
                        }),
                        new FilterCriteria("SpNo = '" + salesPersonNo.Replace("'", "''") + "' and IsExtinct = 0"),
                        null);

            if (ds.Tables[0].Rows.Count > 0)
            {
                result._salesPersonId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["SalesPersonId"], 0);
                result._salesPersonName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["SalesPersonName"], "");
                result._salespersonNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["SPNo"], "");
                result.HasValue = true;
            }
            return result;
        }
        #endregion

        #region private Properties
        private int _salesPersonId;
        private string _salesPersonName;
        private string _salespersonNo;
        #endregion

        #region public Properties
        public int SalesPersonId
        {
            get
            {
                return _salesPersonId;
            }
        }

        /// <summary>
        /// Exposes the SalesPersonName column.
        /// </summary>
        public string Name
        {
            get
            {
                return _salesPersonName;
            }
        }
        public string SalesPersonNo
        {
            get
            {
                return _salespersonNo;
            }
        }
        #endregion

        #region Table Mappings - Data Source
        /// <summary>
        /// Back to id 0 with an empty name and number, the same values an unfound lookup leaves.
        /// </summary>
        protected override void Reset_Values()
        {
            _salesPersonId = 0;
            _salesPersonName = "";
            _salespersonNo = "";
        }
        #endregion
    }
}
