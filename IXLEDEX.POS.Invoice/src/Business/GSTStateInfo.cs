/*
 * Loads one GST state by its code through IPOSCustomerDataAccess, which it resolves from the Unity
 * container. It copies the code, name, abbreviation and extinct flag from the first matching row
 * and sets HasValue when a row exists.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.DataAccess;
using System.Data;
using Microsoft.Practices.Unity;


namespace IXLEDEX.POS.Invoice.Business
{
    public class GSTStateInfo : InfoObjectBase
    {
        private string _gstStateCode;
        private string _abbreviation;
        private string _state;
        private bool _isExtinct;

        public string Abbreviation
        {
            get { return _abbreviation; }
        }

        public string State
        {
            get { return _state; }
        }

        public string GSTStateCode
        {
            get { return _gstStateCode; }
        }

        public bool IsExtinct
        {
            get { return _isExtinct; }
        }

        protected override void Reset_Values()
        {
            _gstStateCode = string.Empty;
            _state = "";
            _abbreviation = "";
            _isExtinct = false;
        }

        public static GSTStateInfo Get(string gststateCode)
        {
             GSTStateInfo GSTState = new GSTStateInfo();

            // A null or empty code returns the reset object without running a query.
            if (string.IsNullOrEmpty(gststateCode))
                return GSTState;

            IPOSCustomerDataAccess posCustDAL = VeldeBex.Unity.Instance.Resolve<IPOSCustomerDataAccess>();
            // Single quotes in the code are doubled so the value stays inside the SQL literal; for
            // example, A'B becomes 'A''B'.
            DataSet dsState = posCustDAL.GetState(new ColumnList((string[])null), new FilterCriteria("GSTStateCode = '" + gststateCode.Replace("'", "''") + "'"),null);
            if (dsState.Tables[0].Rows.Count > 0)
            {
                GSTState._gstStateCode = DBValueToCLRConverter.ToString(dsState.Tables[0].Rows[0]["GSTStateCode"],"");
                // The state's display name comes from the Name column.
                GSTState._state = DBValueToCLRConverter.ToString(dsState.Tables[0].Rows[0]["Name"],"");
                GSTState._abbreviation = DBValueToCLRConverter.ToString(dsState.Tables[0].Rows[0]["Abbreviation"], "");
                GSTState._isExtinct = DBValueToCLRConverter.ToBoolean(dsState.Tables[0].Rows[0]["IsExtinct"]);
                GSTState.HasValue = true;
            }
            return GSTState;
        }

        /// <summary>
        /// This constructor calls Reset_Values itself, so the fields start at their defaults before
        /// Get fills them.
        /// </summary>
        private GSTStateInfo()
        {
            Reset_Values();
        }
        private static GSTStateInfo GSTState = null;
    }
}
