/*
 * Fetches a user's id and name by user id through the invoice data-access layer resolved from the
 * Unity container. Get returns an unset instance for id 0 or when no row matches; HasValue marks a
 * loaded user, and POSSettlementInfo checks it before keeping the user.
 */
using System.Data;
using IXLEDEX.POS.Invoice.DataAccess;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.POS.Invoice.Business
{
    public class UserInfo : InfoObjectBase
    {
        #region Constructor and factory methods
        private UserInfo()
        {
        }
        public static UserInfo Get(int userId)
        {
            UserInfo result = new UserInfo();

            if (userId == 0)
                return result;

            IInvoiceDataAccess _dal = VeldeBex.Unity.Instance.Resolve<IInvoiceDataAccess>();
            DataSet ds = _dal.GetUserInfo(new ColumnList(new string[] { 
                "UserId", "UserName"
            }),
            new FilterCriteria("UserId = " + userId),
            null);

            // Only the first row is used; null values fall back to 0 and an empty string.
            if (ds.Tables[0].Rows.Count > 0)
            {
                result._userId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["UserId"], 0);
                result._userName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["UserName"], "");
                result.HasValue = true;
            }
            return result;
        }
        #endregion

        #region private Properties
        private int _userId;
        private string _userName;
        #endregion

        #region public Properties
        public int UserId
        {
            get
            {
                return _userId;
            }
        }

        public string Name
        {
            get
            {
                return _userName;
            }
        }
        #endregion

        #region Table Mappings - Data Source
        /// <summary>
        /// Back to id 0 and an empty name, the same as an unfound user.
        /// </summary>
        protected override void Reset_Values()
        {
            _userId = 0;
            _userName = "";
        }
        #endregion
    }
}
