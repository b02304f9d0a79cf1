/*
 * Loads one GST state record by its code into a read-only info object. Get makes a blank object
 * through the private constructor, which calls Reset_Values, then queries the shared data access
 * layer and copies the first matching row's fields in. HasValue is set only when a row is found,
 * so callers can tell a found state from an empty one.
 */
using System;
using System.Data;

using VeldeBex;
using VeldeBex.Core;


namespace IXLEDEX.SharedBusiness
{
    public class GSTStateInfo : InfoObjectBase
    {
        private string _abbreviation;
        private string _state;
        private bool _isExtinct;
        private string _gstStateCode = string.Empty; 
        
        public string Abbreviation { get { return _abbreviation; } }
        public string State { get { return _state; } }
        public string GSTStateCode { get { return _gstStateCode; } }
        public bool IsExtinct { get { return _isExtinct; } }

        protected override void Reset_Values()
        {
            _gstStateCode = "";
            _state = "";
            _abbreviation = "";
            _isExtinct = false;
        }

        private static DataAccess.SQL.SharedDataAccess _DAL;

        private GSTStateInfo()
            : base()
        {
            Reset_Values();
        }

        private static GSTStateInfo GSTState = null;
        public static GSTStateInfo Get(string gststateCode)
        {
            // Each call builds a fresh local object, so earlier
            // returned objects are not changed.
            GSTStateInfo GSTState = new GSTStateInfo();
            // A null code skips the query and returns the blank object with HasValue unset.
            if (gststateCode == null)
                return GSTState;
            _DAL = new DataAccess.SQL.SharedDataAccess();
            // Single quotes in the code are doubled so the value stays inside the SQL literal, and
            // only rows with IsExtinct = 0 match.
            DataSet State = _DAL.GetState(new ColumnList(null), new FilterCriteria("GSTStateCode = '" + gststateCode.Replace("'", "''") + "'And IsExtinct = 0"), null);
            // Only the first row is read, and with no rows the fields keep their reset empty
            // values.
            if (State.Tables[0].Rows.Count > 0)
            {
                GSTState._gstStateCode = DBValueToCLRConverter.ToString(State.Tables[0].Rows[0]["GSTStateCode"], "");
                GSTState._state = DBValueToCLRConverter.ToString(State.Tables[0].Rows[0]["Name"], "");
                GSTState._abbreviation = DBValueToCLRConverter.ToString(State.Tables[0].Rows[0]["Abbreviation"], "");
                GSTState._isExtinct = DBValueToCLRConverter.ToBoolean(State.Tables[0].Rows[0]["IsExtinct"]);
                GSTState.HasValue = true;

            }
            return GSTState;
            
            
        }
    }
}
