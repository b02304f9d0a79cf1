/*
 * Loads the id and name of one stock point through the terminal data-access service resolved from
 * the Unity container, returning a result whose HasValue tells whether a matching row was found.
 */
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS;
using IXLEDEX.POS.Terminal.DataAccess;

namespace IXLEDEX.POS.Terminal.Business
{
    public class StockPointInfo : InfoObjectBase
    {
        #region Private variables

        int _stockPointId;
        string _stockPointName;

        #endregion

        #region Public properties

        public int StockPointId
        {
            get { return _stockPointId; }
        }

        public string StockPointName
        {
            get { return _stockPointName; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// An id of 0 returns an empty result without a query. Otherwise only the first returned
        /// row is read, and HasValue is set true only when at least one row came back.
        /// </summary>
        public static StockPointInfo Get(int stockPointId)
        {
            StockPointInfo info = new StockPointInfo();

            if (stockPointId == 0)
                return info;

            ITerminalDataAccess _dataAccess = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();

            ColumnList cols = new ColumnList(new string[]{"StockPointId", "StockPointName"});
            FilterCriteria fCriteria = new FilterCriteria("StockPointId = " + stockPointId);

            DataSet ds = _dataAccess.GetStockPointInfo(cols, fCriteria, null);

            if (ds.Tables[0].Rows.Count > 0)
            {
                info._stockPointId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["StockPointId"], 0);
                info._stockPointName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["StockPointName"], "");
            
                info.HasValue = true;
            }
            return info;
        }

        private StockPointInfo()
        { }

        #endregion

        #region ResetValues

        /// <summary>
        /// Clears both fields; the private constructor does not call it.
        /// </summary>
        protected override void Reset_Values()
        {
            _stockPointId = 0;
            _stockPointName = "";
        }

        #endregion
    }
}
