/*
 * Copies mail server settings from a data exchange event into the local store. HandleEvent takes
 * the "MailServer" table from the event's DataSet, logs its row count and hands the table to
 * UpsertMailServer. UpsertMailServer converts the columns of each row and makes one
 * UpsertMailserver call per row on the injected data access object.
 */
using System;
using Common.DataSync.Business;
using Common.Types.DataSync;
using System.Data;
using System.Linq;
using Microsoft.Practices.Unity;
using VeldeBex;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXMailServerHandler : DXEventHandlerBase
    {
        /// <summary>
        /// The DAL to be used by this handler
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        /// <summary>
        /// Initialize the DAL to be used by this handler
        /// </summary>
        public DXMailServerHandler()
        {
            // The data access object is resolved from the Unity container once per handler
            // instance and is reused for every event that instance handles.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // The indent is raised here and lowered in the finally block, so log nesting is
                // restored even when the table lookup or an upsert throws.
                Logger.IndentLevel += 1;
                DataSet ds = dxEvent.Data;
                
                Logger.Log(5, String.Format("DXMailServerHandler: Updating MailServer . Records = {0}...", ds.Tables["MailServer"].Rows.Count), true);
                UpsertMailServer(ds.Tables["MailServer"]);
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        private void UpsertMailServer(DataTable Mailserver)
        {
            // A null table returns without any call to the data access layer.
            if (Mailserver == null)
                return;



            int MailServerId = 0;
            string Name = string.Empty;
            string SmtpHost = string.Empty;
            string UserId = string.Empty;
            string Pwd = string.Empty;
            string Port = string.Empty;
            string Footer = string.Empty;
            DateTime CreatedOn = AppContext.CurrentDate;
            DateTime? ModifiedOn = AppContext.CurrentDate;
            string SenderAddress = string.Empty;
            int? MailConnectionTimeout;
            int? RetryCount;
            int? UseSSL;


            // The locals are declared outside the loop, but each one is reassigned for every row,
            // so no value carries over from an earlier row. An empty table makes no DAL calls.
            foreach (DataRow dr in Mailserver.Rows)
            {
                MailServerId = DBValueToCLRConverter.ToInt(dr["MailServerId"], 0);
                Name = DBValueToCLRConverter.ToString(dr["Name"], "");
                SmtpHost = DBValueToCLRConverter.ToString(dr["SmtpHost"], "");
                UserId = DBValueToCLRConverter.ToString(dr["UserId"], "");
                Pwd = DBValueToCLRConverter.ToString(dr["Pwd"], "");
                Port = DBValueToCLRConverter.ToString(dr["Port"], "");
                Footer = DBValueToCLRConverter.ToString(dr["Footer"], "");
                // The converter is given DateTime.Now as the default here, while the initial value
                // above came from AppContext.CurrentDate.
                CreatedOn = DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], DateTime.Now);
                ModifiedOn = DBValueToCLRConverter.ToNullableDateTime(dr["ModifiedOn"]);
                // Some source columns have different names from the values they feed: MailFrom
                // becomes SenderAddress, SendTimeOut becomes MailConnectionTimeout, and Usessl
                // becomes UseSSL.
                SenderAddress = DBValueToCLRConverter.ToString(dr["MailFrom"], "");
                MailConnectionTimeout = DBValueToCLRConverter.ToNullableInt(dr["SendTimeOut"]);
                RetryCount = DBValueToCLRConverter.ToNullableInt(dr["RetryCount"]);
                UseSSL = DBValueToCLRConverter.ToNullableInt(dr["Usessl"]);

                _DAL.UpsertMailserver(MailServerId, Name, SmtpHost, UserId, Pwd, Port, Footer, CreatedOn, ModifiedOn, SenderAddress, MailConnectionTimeout, RetryCount, UseSSL);
                
            }




        }
    }
}
