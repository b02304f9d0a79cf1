/*
 * Makes the local salesperson list match an incoming assignment. Every stored salesperson whose
 * number is absent from the event is marked extinct, and then each incoming row is upserted.
 * Marking runs before the upsert, so a salesperson who appears in the event ends with the
 * ISEXTINCT value of its row. An empty incoming table returns before either step, leaving stored
 * salespersons as they are.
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
    public class DXSalespersonAssignChangeHandler : DXEventHandlerBase
    {
        #region Variables
        private IDataSyncEventHandlerDataAccess _DAL;
        #endregion

        #region Constructor
        public DXSalespersonAssignChangeHandler()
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

                // Without this return, an empty event would mark every stored salesperson extinct.
                if (ds.Tables["salesperson"].Rows.Count == 0) return;

                // Find out any spnumber not updated. Mark them as extinct.
                DataSet dsSalesPerson = _DAL.GetSalespersons();
                // Stored salespersons come from the first table of GetSalespersons, and each SPNo
                // is looked up in the incoming SpNo column. Example: stored A1 and B2 with
                // incoming B2 marks only A1.
                foreach (DataRow row in dsSalesPerson.Tables[0].Rows)
                {
                    string spNo = DBValueToCLRConverter.ToString(row["SPNo"]);
                    // Quotes in the number are doubled to keep the Select filter a valid literal;
                    // a null number is searched as an empty string.
                    DataRow[] spRows = ds.Tables["salesperson"].Select("SpNo = '" + (spNo ?? string.Empty).Replace("'", "''") + "'");
                    if (spRows.Length == 0)
                        _DAL.ExtinctSalesperson(spNo, 1, DateTime.Now);
                }

                //Insert or Update Sales Person
                Logger.Log(LogLevel.Trace, string.Format("DXSalespersonAssignChangeHandler: Inserting/Updating sales person...{0}", dxEvent.Sender.PeerCUID), true);
                // The two table names differ only in case; the DataSet indexer matches them
                // case-insensitively when just one table fits.
                UpsertSalesperson(ds.Tables["Salesperson"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }

        }

        #region Supporting Function
        
        /// <summary>
        /// Upserts each incoming row, reading its name, address, location, contact, birth date,
        /// gender, email and extinct columns. A missing DOB falls back to AppContext.CurrentDate.
        /// </summary>
        private void UpsertSalesperson(DataTable salesperson)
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

            foreach (DataRow dr in salesperson.Rows)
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

                isExtinct = DBValueToCLRConverter.ToInt(dr["ISEXTINCT"]);

                // Here PIN and the phones come before district, state, country and STD, which
                // differs from the argument order in UpdateSalesperson of the change handler.
                _DAL.UpsertSalesperson(spNo, fName, mName, lName, add1, add2, add3, city,
                              pincode, phone1, phone2, district, state, country, STD, mobile, email, DOB, gender, isExtinct);

            }
        }
        
        #endregion

    }
}
