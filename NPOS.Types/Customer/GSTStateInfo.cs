/*
 * Loads one GST state row by its code through the resolved ICustomerDataAccess and copies the
 * row's columns into read-only fields. An empty code, a null data set or a result with no rows
 * returns the instance before Get sets HasValue.
 */
using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Customer
{
    /// <summary>
    /// One GST state (code, name, abbreviation), read from GSTState through ICustomerDataAccess.
    /// </summary>
    public class GSTStateInfo : InfoObjectBase
    {
        string _gstStateCode;
        string _state;
        string _abbreviation;
        bool _isExtinct;

        public string GSTStateCode { get { return _gstStateCode; } }

        public string State { get { return _state; } }

        public string Abbreviation { get { return _abbreviation; } }

        public bool IsExtinct { get { return _isExtinct; } }

        /// <summary>
        /// The state with the code. HasValue is false for an empty or unknown code.
        /// </summary>
        public static GSTStateInfo Get(string gstStateCode)
        {
            GSTStateInfo info = new GSTStateInfo();
            if (string.IsNullOrEmpty(gstStateCode))
                return info;

            ICustomerDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ICustomerDataAccess>();
            // Quotes in the code are doubled so the value stays inside the literal; a null data
            // set is handled the same as an empty one.
            DataSet ds = dataAccess.GetState(null, new FilterCriteria("GSTStateCode = '" + gstStateCode.Replace("'", "''") + "'"), null);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            // GSTStateCode is indexed directly, so that column must be in the result set. The
            // other three columns go through Value and fall back to empty text or false.
            info._gstStateCode = DBValueToCLRConverter.ToString(row["GSTStateCode"], string.Empty);
            info._state = DBValueToCLRConverter.ToString(Value(row, "State"), string.Empty);
            info._abbreviation = DBValueToCLRConverter.ToString(Value(row, "Abbreviation"), string.Empty);
            info._isExtinct = DBValueToCLRConverter.ToBoolean(Value(row, "IsExtinct"), false);
            info.HasValue = true;
            return info;
        }

        private GSTStateInfo()
        { }

        private static object Value(DataRow row, string column)
        {
            // Returns DBNull for a missing column, and the converters turn DBNull into their
            // defaults.
            return row.Table.Columns.Contains(column) ? row[column] : DBNull.Value;
        }

        protected override void Reset_Values()
        {
            _gstStateCode = string.Empty;
            _state = string.Empty;
            _abbreviation = string.Empty;
            _isExtinct = false;
        }
    }
}
