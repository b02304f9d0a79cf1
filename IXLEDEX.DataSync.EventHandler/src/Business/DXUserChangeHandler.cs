/*
 * Copies application user records from a data exchange event into the local store. HandleEvent
 * writes a log line, takes the event's "AppUser" table and hands it to UpdateUser. UpdateUser
 * converts each row, giving "" or 0 as the default, and makes one UpsertAppUser call per user on
 * the data access object resolved from Unity. Log indentation is raised for the event and restored
 * in a finally block.
 */
using System;
using Common.DataSync.Business;
using Common.Types.DataSync;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// This class updates the user changes to respective schema DB.
    /// </summary>
    public class DXUserChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// The DAL to be used by this handler
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        /// <summary>
        /// Initialize the DAL to be used by this handler
        /// </summary>
        public DXUserChangeHandler()
        {
            // Resolved once from the Unity container when the handler is created.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel += 1;
                DataSet ds = dxEvent.Data;


                Logger.Log(5, String.Format("DXUserChangeHandler: Inserting User...", dxEvent.Sender.PeerCUID), true);


                // If the event has no AppUser table, this passes null and the loop in UpdateUser
                // throws; the finally block still restores the indent.
                UpdateUser(ds.Tables["AppUser"]);
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Inserts/Updates the users
        /// </summary>
        /// <param name="dtblUser"></param>
        private void UpdateUser(DataTable dtblUser)
        {
            // These locals are assigned only inside the loop, each one on every row, so no value
            // carries over from one user to the next.
            string Username;
            string FullName;
            string Password;
            int IsActive;
            int IsExtinct;
            string EmpNo;
            string Address1;
            string Address2;
            string Address3;
            string City;
            string District;
            string State;
            string Country;
            string PIN;
            string Phone1;
            string Phone2;
            string Mobile;
            string Email;
            string STD;
            string Remarks;
            int RoleId;
            string LastPassChangedOn;


            // Each row yields one UpsertAppUser call; an empty table makes none.
            foreach (DataRow dr in dtblUser.Rows)
            {
                Username = DBValueToCLRConverter.ToString(dr["UserName"], "");
                FullName = DBValueToCLRConverter.ToString(dr["FullName"], "");
                Password = DBValueToCLRConverter.ToString(dr["Password"], "");
                IsActive = DBValueToCLRConverter.ToInt(dr["IsActive"], 0);
                IsExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                EmpNo = DBValueToCLRConverter.ToString(dr["EmpNo"], "");
                Address1 = DBValueToCLRConverter.ToString(dr["Address1"], "");
                Address2 = DBValueToCLRConverter.ToString(dr["Address2"], "");
                Address3 = DBValueToCLRConverter.ToString(dr["Address3"], "");
                City = DBValueToCLRConverter.ToString(dr["City"], "");
                District = DBValueToCLRConverter.ToString(dr["District"], "");
                State = DBValueToCLRConverter.ToString(dr["State"], "");
                Country = DBValueToCLRConverter.ToString(dr["Country"], "");
                PIN = DBValueToCLRConverter.ToString(dr["PIN"], "");
                Phone1 = DBValueToCLRConverter.ToString(dr["Phone1"], "");
                Phone2 = DBValueToCLRConverter.ToString(dr["Phone2"], "");
                // The mobile number is read from a lowercase "mobile" column.
                Mobile = DBValueToCLRConverter.ToString(dr["mobile"], "");
                Email = DBValueToCLRConverter.ToString(dr["Email"], "");
                // The STD column is passed as the user's STD code.
                STD = DBValueToCLRConverter.ToString(dr["STD"], "");
                Remarks = DBValueToCLRConverter.ToString(dr["Remarks"], "");
                RoleId = DBValueToCLRConverter.ToInt(dr["RoleId"], 0);
                // LastPassChangedOn is read as a string rather than a date and is passed on in
                // that form.
                LastPassChangedOn = DBValueToCLRConverter.ToString(dr["LastPassChangedOn"], "");

                // The argument order differs from the reading order above: STD comes before
                // Phone1, and a constant 1 is passed between RoleId and LastPassChangedOn for
                // every user. Any change here must follow the UpsertAppUser parameter order.
                _DAL.UpsertAppUser( Username,  FullName,  Password,  IsActive,  IsExtinct,  EmpNo,  Address1,  Address2,  Address3,  City,  District,  State,  Country,  PIN,  STD,  Phone1,  Phone2,  Mobile,  Email,  Remarks,  RoleId, 1,  LastPassChangedOn);

            }
        }
    }
}
