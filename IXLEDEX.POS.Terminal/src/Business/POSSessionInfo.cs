/*
 * Loads one POS session as a read-only object: its terminal, status, open and close times, opening
 * and closing amounts, and the users who opened and closed it. Callers get an instance only
 * through the static Get, because the constructor is private. Get resolves ITerminalDataAccess
 * from the Unity container and reads the session's row through GetPOSSessionInfo. It copies the
 * columns into private fields, which the getter-only properties expose. HasValue tells callers
 * whether a row was actually loaded.
 */
using System.Data;
using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;

using IXLEDEX.POS.Terminal.DataAccess;

namespace IXLEDEX.POS.Terminal.Business
{
    public class POSSessionInfo: InfoObjectBase
    {
        private int _posSessionId;
        private int _terminalId;
        private string _status;
        private System.DateTime? _openedOn;
        private System.DateTime? _closedOn;
        private decimal? _openingAmount;
        private decimal? _closingAmount;
        private decimal _shortExcessAmount;
        private UserInfo _openedByUser;
        private UserInfo _closedByUser;

        #region Properties

        public int POSSessionId
        {
            get { return _posSessionId; }
        }

        public int TerminalId
        {
            get { return _terminalId; }
        }

        public string Status
        {
            get { return _status; }
        }

        public System.DateTime? OpenedOn
        {
            get { return _openedOn; }
        }

        public System.DateTime? ClosedOn
        {
            get { return _closedOn; }
        }

        public decimal? OpeningAmount
        {
            get { return _openingAmount; }
        }

        public decimal? ClosingAmount
        {
            get { return _closingAmount; }
        }

        public decimal ShortExcessAmount
        {
            get { return _shortExcessAmount; }
        }

        public UserInfo OpenedBy
        {
            get { return _openedByUser; }
        }

        public UserInfo ClosedBy
        {
            get { return _closedByUser; }
        }

        #endregion

        /// <summary>
        /// Private so that Get is the only way to build an instance. Both user fields start as the
        /// result of UserInfo.Get(-1), so OpenedBy and ClosedBy return an object even when no
        /// session row is found.
        /// </summary>
        private POSSessionInfo()
        {
            _closedByUser = UserInfo.Get(-1);
            _openedByUser = UserInfo.Get(-1);
        }

        /// <summary>
        /// Default values for an empty session: zero ids, an empty status, the application's
        /// current date as the open time, and zero amounts. ClosedOn is the only value left null.
        /// </summary>
        protected override void Reset_Values()
        {
            //Reset Auto Numbered Fields
            _posSessionId = 0;

            //Reset Mandatory Fields
            _terminalId = 0;
            _status = "";
            _openedOn = AppContext.CurrentDate;
            _closedOn = null;
            _openingAmount = decimal.Parse("0.00");
            _closingAmount = decimal.Parse("0.00");
            _shortExcessAmount = decimal.Parse("0.00");

            // The ?. guards skip the reset while a user field is still null.
            _openedByUser?.Reset();
            _closedByUser?.Reset();
        }//End of Reset_Values

        /// <summary>
        /// An id of 0 returns the empty instance without touching the database. Any other id is
        /// looked up. When no row matches, the same empty instance comes back with HasValue not set
        /// by this method. Only the first returned row is read.
        /// </summary>
        public static POSSessionInfo Get(int posSessionId)
        {
            POSSessionInfo session = new POSSessionInfo();

            if (posSessionId == 0)
                return session;

            ITerminalDataAccess sessionDA = Unity.Instance.Resolve<ITerminalDataAccess>();
            // The view's column names differ from the field names: OpenOn maps to _openedOn,
            // OpeningAmt to _openingAmount and ClosingAmt to _closingAmount.
            DataSet result = sessionDA.GetPOSSessionInfo(new ColumnList("POSSessionId", "TerminalId", "Status", "OpenOn", "ClosedOn", "OpenBy", "OpenById", "ClosedById", "OpeningAmt", "ClosingAmt"),
                                                          new FilterCriteria("POSSessionId = " + posSessionId), null);
            
            if (result.Tables[0].Rows.Count > 0)
            {
                session._posSessionId = DBValueToCLRConverter.ToInt(result.Tables[0].Rows[0]["POSSessionId"]);
                session._terminalId = DBValueToCLRConverter.ToInt(result.Tables[0].Rows[0]["TerminalId"]);
                session._status = DBValueToCLRConverter.ToString(result.Tables[0].Rows[0]["Status"]);
                session._openedOn = DBValueToCLRConverter.ToNullableDateTime(result.Tables[0].Rows[0]["OpenOn"]);
                session._closedOn = DBValueToCLRConverter.ToNullableDateTime(result.Tables[0].Rows[0]["ClosedOn"]);
                session._openingAmount = DBValueToCLRConverter.ToNullableDecimal(result.Tables[0].Rows[0]["OpeningAmt"]);
                session._closingAmount = DBValueToCLRConverter.ToNullableDecimal(result.Tables[0].Rows[0]["ClosingAmt"]);

                // The stored user ids are resolved into full UserInfo objects, which replace the
                // defaults set in the constructor.
                int opById = DBValueToCLRConverter.ToInt(result.Tables[0].Rows[0]["OpenById"]);
                session._openedByUser = UserInfo.Get(opById);

                int clById = DBValueToCLRConverter.ToInt(result.Tables[0].Rows[0]["ClosedById"]);
                session._closedByUser = UserInfo.Get(clById);

                // This method sets HasValue only here. A caller can therefore tell a loaded
                // session apart from one returned for id 0 or for an id with no row.
                session.HasValue = true;
            }//End of if Record Found

            return session;
        }//End of Get()
    }//End of Class POSSessionInfo
}//End of namespace NPOS.POS.Terminal.Business
