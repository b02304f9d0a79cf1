using System;
using IXLEDEX.SharedBusiness;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Event args used when user has switched.
    /// </summary>
    public class UserSwitchedEventArgs : EventArgs
    {
        #region private members ------------------------ private members ----

        //for switched user
        private int _switchedUserId;
        /// <summary>
        /// Fixed once in the constructor; the args are read-only for handlers.
        /// </summary>
        private string _switchedUserName;

        #endregion

        #region constructor ------------------------ constructor ----

        /// <summary>
        /// This contructor sets all values
        /// </summary>
        /// <param name="switchedUserId"></param>
        /// <param name="switchedUserName"></param>
        public UserSwitchedEventArgs(int switchedUserId, string switchedUserName)
        {

            // Stores the identity of the user now operating the till so handlers can switch
            // context to them.
            _switchedUserId = switchedUserId;
            _switchedUserName = switchedUserName;
        }

        #endregion

        #region public properties ------------------------ public properties ----

        /// <summary>
        /// Id of the user that was switched to.
        /// </summary>
        public int SwitchedUserId
        {
            get { return _switchedUserId; }
        }

        public string SwitchedUserName
        {
            get { return _switchedUserName; }
        }

        #endregion


    }
}
