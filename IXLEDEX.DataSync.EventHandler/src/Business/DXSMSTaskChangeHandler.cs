/*
 * Stores SMS task rows received through a data exchange event. HandleEvent logs the row count of
 * the "POSSMSTasks" table and passes the table to the insert method. That method issues one insert
 * per row through a data access object resolved from the Unity container. No delete is issued here
 * before the inserts. Logger indentation is raised for the event and restored in a finally block.
 */
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using System;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    #region SMSTask
    public class DXSMSTaskChangeHandler : DXEventHandlerBase
    {
        //Data access object through which we call the database.
        IDataSyncEventHandlerDataAccess _DAL;

        public DXSMSTaskChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// This is the function called after receiving the SMS task table
        /// for syncronization
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds;

            try
            {
               Logger.IndentLevel++;
               ds = dxEvent.Data;

                // The row count is read here before the insert method's null check runs, so this
                // line expects the table to be present in the dataset.
                Logger.Log(LogLevel.Debug, string.Format("DXSMSTaskChangeHandler: Updating POS SMSTaskAssign. Records = {0}...", ds.Tables["POSSMSTasks"].Rows.Count), true);
                InsertPOSSMSTaskChange(ds.Tables["POSSMSTasks"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// In this function we insert the POSSMSTasks data 
        /// </summary>
        private void InsertPOSSMSTaskChange(DataTable POSSMSTask)
        {
            if (POSSMSTask == null) return;

            //Defining local variable
            Int32 TASKID;
            Int32 EVENTID;
            string EVENTNAME = string.Empty;
            string EVENTSHORTNAME = string.Empty;
            string NAME = string.Empty;
            string SMSTEXT = string.Empty;
            string SMSRECEPIENT = string.Empty;
            string SMSQUERY = string.Empty;
            Int32 ACTIVE;

            // Rows are read with the same columns and defaults as in the assignment handler, but
            // the values go to InsertPOSSMSTaskChange instead.
            foreach (DataRow POSSMSTasksRow in POSSMSTask.Rows)
            {
                TASKID = DBValueToCLRConverter.ToInt(POSSMSTasksRow["TASKID"], 0);
                EVENTID = DBValueToCLRConverter.ToInt(POSSMSTasksRow["EVENTID"], 0);
                EVENTNAME = DBValueToCLRConverter.ToString(POSSMSTasksRow["EVENTNAME"], "");
                EVENTSHORTNAME = DBValueToCLRConverter.ToString(POSSMSTasksRow["EVENTSHORTNAME"], "");
                NAME = DBValueToCLRConverter.ToString(POSSMSTasksRow["NAME"], "");
                SMSTEXT = DBValueToCLRConverter.ToString(POSSMSTasksRow["SMSTEXT"], "");
                SMSRECEPIENT = DBValueToCLRConverter.ToString(POSSMSTasksRow["SMSRECEPIENT"], "");
                SMSQUERY = DBValueToCLRConverter.ToString(POSSMSTasksRow["SMSQUERY"], "");
                ACTIVE = DBValueToCLRConverter.ToInt(POSSMSTasksRow["ACTIVE"], 0);

                // One call per row, in table order; an empty table makes no calls.
                _DAL.InsertPOSSMSTaskChange(TASKID, EVENTID, EVENTNAME, EVENTSHORTNAME, NAME, SMSTEXT, SMSRECEPIENT, SMSQUERY, ACTIVE);
            }
        }
    }
    #endregion
}
