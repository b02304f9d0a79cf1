/*
 * Applies salesperson changes from an event by calling the data-access UpdateSalesperson once per
 * row of the salesperson table. Unlike the assignment handler, it does not mark absent
 * salespersons extinct and does not return early on an empty table. With no rows it only logs and
 * makes no calls.
 */
using Common.DataSync;
using VeldeBex;
using VeldeBex.Reporting;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Internal, so only code in this assembly can reach it.
    /// </summary>
    internal class DXSalespersonChangeHandler : DXEventHandlerBase
    {
        #region Variables
        private IDataSyncEventHandlerDataAccess _DAL;
        #endregion

        #region Constructor
        public DXSalespersonChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        #endregion Constructor

        protected override void HandleEvent(Common.Types.DataSync.IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;

                DataSet ds = dxEvent.Data;

                Logger.Log(LogLevel.Trace, string.Format("DXSalespersonChangeHandler: Updating Salesperson. Records = {0}...", ds.Tables["salesperson"].Rows.Count), true);

                // The table must be present, since its row count is read in the log line above
                // first.
                UpdateSalesperson(ds.Tables["salesperson"]);


            }
            finally
            {
                Logger.IndentLevel--;
            }
        }


        /// <summary>
        /// Reads each row's name, address, location, contact, DOB, gender, email and ISEXTINCT
        /// columns. Every one must exist in the table, because the row indexer throws on a missing
        /// column. A null DOB becomes AppContext.CurrentDate.
        /// </summary>
        private void UpdateSalesperson(DataTable salesperson)
        {
            DateTime currentTime = AppContext.CurrentDate;
            string spNo = string.Empty;
            string fName = string.Empty;
            string mName = string.Empty;
            string lName = string.Empty;
            string add1 = string.Empty;
            string add2 = string.Empty;
            string add3 = string.Empty;
            int cityId = 0;
            string city = string.Empty;
            string pincode = string.Empty;
            string phone1 = string.Empty;
            string phone2 = string.Empty;
            string mobile = string.Empty;
            DateTime DOB = AppContext.CurrentDate;
            string gender = string.Empty;
            string email = string.Empty;
            string country = string.Empty;
            string state = string.Empty;
            string district = string.Empty;
            string STD = string.Empty;
            int isExtinct = 0;

            // Rows are written in table order, one call each.
            foreach(DataRow dr in salesperson.Rows)
            {
                spNo = DBValueToCLRConverter.ToString(dr["SPNO"]);
                fName = DBValueToCLRConverter.ToString(dr["FNAME"]);
                mName = DBValueToCLRConverter.ToString(dr["MNAME"]);
                lName = DBValueToCLRConverter.ToString(dr["LNAME"]);
                add1 = DBValueToCLRConverter.ToString(dr["ADDRESS1"]);
                add2 = DBValueToCLRConverter.ToString(dr["ADDRESS2"]);
                add3 = DBValueToCLRConverter.ToString(dr["ADDRESS3"]);
                city = DBValueToCLRConverter.ToString(dr["CITY"]);

                country = DBValueToCLRConverter.ToString(dr["Country"]);
                state = DBValueToCLRConverter.ToString(dr["State"]);
                district = DBValueToCLRConverter.ToString(dr["District"]);
                STD = DBValueToCLRConverter.ToString(dr["STD"]);

                pincode = DBValueToCLRConverter.ToString(dr["PIN"]);
                phone1 = DBValueToCLRConverter.ToString(dr["PHONE1"]);
                phone2 = DBValueToCLRConverter.ToString(dr["PHONE2"]);
                mobile = DBValueToCLRConverter.ToString(dr["MOBILE"]);
                DOB = DBValueToCLRConverter.ToDateTime(dr["DOB"], AppContext.CurrentDate);
                gender = DBValueToCLRConverter.ToString(dr["GENDER"]);
                email = DBValueToCLRConverter.ToString(dr["EMAIL"]);
                // ISEXTINCT is passed on as sent, so a row can set the flag or leave it at 0.
                isExtinct = DBValueToCLRConverter.ToInt(dr["ISEXTINCT"]);

                // District, state, country and STD come before PIN and the phones in this call, an
                // order different from the UpsertSalesperson arguments in the assignment handler.
                _DAL.UpdateSalesperson(spNo, fName, mName, lName, add1, add2,add3, city, district, state, country, STD,
                                      pincode, phone1, phone2, mobile, email, DOB, gender, isExtinct);

                
            }
        }

    }
}
