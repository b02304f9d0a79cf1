/*
 * Loads one terminal's id and name through the terminal data-access service resolved from the
 * Unity container, returning a result whose HasValue is true only when a matching row was found.
 */
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS;
using IXLEDEX.POS.Terminal.DataAccess;

namespace IXLEDEX.POS.Terminal.Business
{
    public class TerminalInfo : InfoObjectBase
    {
        #region Private variables

        int _terminalId;
        string _terminalName;
        string _initial;
        bool _isActive;

        #endregion

        #region Public properties

        public int TerminalId
        {
            get { return _terminalId; }
        }

        public string TerminalName
        {
            get { return _terminalName; }
        }

        public string Initial
        {
            get { return _initial; }
        }

        public bool IsActive
        {
            get { return _isActive; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Id 0 returns an empty result with no query. Only TerminalId and TerminalName are
        /// requested and read from the first row, so Initial and IsActive keep their field
        /// defaults, null and false, on every instance this method returns.
        /// </summary>
        public static TerminalInfo Get(int terminalId)
        {
            TerminalInfo info = new TerminalInfo();

            if (terminalId == 0)
                return info;

            ITerminalDataAccess _dataAccess = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();

            ColumnList cols = new ColumnList(new string[]{"TerminalId", "TerminalName"});
            FilterCriteria fCriteria = new FilterCriteria("TerminalId = " + terminalId);

            DataSet ds = _dataAccess.GetTerminalInfo(cols, fCriteria, null);

            if (ds.Tables[0].Rows.Count > 0)
            {
                info._terminalId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["TerminalId"], 0);
                info._terminalName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["TerminalName"], "");
            
                info.HasValue = true;
            }
            return info;
        }
        
        private TerminalInfo()
        { }

        #endregion

        #region ResetValues

        /// <summary>
        /// Resets all four fields, including Initial and IsActive, which Get never fills.
        /// </summary>
        protected override void Reset_Values()
        {
            _terminalId = 0;
            _terminalName = "";
            _initial = "";
            _isActive = false;
        }

        #endregion
    }
}
