/*
 * Loads one user's id, login name and full name from the terminal data layer into a read-only info
 * object. The constructor is private, so instances come from the static Get factory. Get resolves
 * ITerminalDataAccess from the Unity container, queries by user id and copies the first returned
 * row into the fields.
 */
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.POS.Terminal.DataAccess;
using Microsoft.Practices.Unity;
using System.Data;

namespace IXLEDEX.POS.Terminal.Business
{
    public class UserInfo : InfoObjectBase
    {
        #region Private Members

        private int _userId;
        private string _userName;
        private string _fullName;
        #endregion

        #region Public Properties

        public int UserId
        {
            get
            {
                return _userId;
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
        }

        public string FullName
        {
            get
            {
                return _fullName;
            }
        }
        #endregion

        private UserInfo()
        {
        }

        /// <summary>
        /// Puts the object back in its empty state, with id 0 and blank names.
        /// </summary>
        protected override void Reset_Values()
        {
            _userId = 0;
            _userName = "";
            _fullName = "";
        }

        public static UserInfo Get(int userId)
        {
            UserInfo info = new UserInfo();
            // An id of 0 returns at once without a database call, and this method never sets
            // HasValue on that object.
            if (userId == 0)
                return info;
            ITerminalDataAccess TerminalDataAccess = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();
            // The filter is built by concatenating the integer id: for example, userId 5 gives
            // "UserId = 5". If several rows match, only the first is read.
            DataSet ds = TerminalDataAccess.GetUserInfo(new ColumnList("UserId", "UserName", "FullName"), new FilterCriteria("UserId = " + userId), null);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each read supplies a fallback (0 or an empty string) for database values that
                // cannot be converted.
                info._userId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["UserId"], 0);
                info._userName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["UserName"], "");
                info._fullName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["FullName"], "");
                // HasValue is set only when a row was found, so callers can tell a missing user
                // from a loaded one.
                info.HasValue = true;
            }
            return info;
        }
    }
}
