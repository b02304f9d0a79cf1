/*
 * Upserts user-defined field definitions received in a data exchange event. HandleEvent logs the
 * row count of the event's "UDFConfigDetail" table and passes that table to UpdateUDF. UpdateUDF
 * turns each row into one UpsertUDFConfigDetail call on the data access object resolved from
 * Unity. Unlike the assign-change handler, this handler leaves UDFs that are missing from the
 * event untouched.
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
    /// <summary>
    /// This class updates the UDF changes to respective schema DB.
    /// </summary>
    public class DXUDFChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// The DAL to be used by this handler
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        /// <summary>
        /// Initialize the DAL to be used by this handler
        /// </summary>
        public DXUDFChangeHandler()
        {
            // The data access object is resolved from the Unity container when the handler is
            // constructed and is reused for every event.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Raised for this event and lowered in finally, so nested log output stays aligned
                // even when an exception is thrown.
                Logger.IndentLevel += 1;
                DataSet ds = dxEvent.Data;

                Logger.Log(5, String.Format("DXUDFChangeHandler: Updating UDF . Records = {0}...", ds.Tables["UDFConfigDetail"].Rows.Count), true);
                UpdateUDF(ds.Tables["UDFConfigDetail"]);
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Inserts/Updates the UDF
        /// </summary>
        /// <param name="UDFConfigDetail"></param>
        private void UpdateUDF(DataTable UDFConfigDetail)
        {
            // A null table returns without any DAL call.
            if (UDFConfigDetail == null)
                return;

            DateTime currentDateTime = AppContext.CurrentDate;

            string UDFId = string.Empty;
            string Tablename = string.Empty;
            string ColumnName = string.Empty;
            string Prompt = string.Empty;
            int IsUnique = 0;
            int IsEnabled = 0;
            string DefaultValue = string.Empty;
            int IsMandatory = 0;
            string DataType = string.Empty;
            string InputMask = string.Empty;
            string ListValue = string.Empty;
            string Description = string.Empty;
            string LookupQuery = string.Empty;

            // Each column is converted with "" or 0 given as the default. All locals are
            // overwritten on every row, so one row's data never reaches the next row's upsert.
            foreach (DataRow dr in UDFConfigDetail.Rows)
            {
                UDFId = DBValueToCLRConverter.ToString(dr["UDFId"], "");
                Tablename = DBValueToCLRConverter.ToString(dr["TableName"], "");
                ColumnName = DBValueToCLRConverter.ToString(dr["ColumnName"], "");
                Prompt = DBValueToCLRConverter.ToString(dr["Prompt"], "");
                IsUnique = DBValueToCLRConverter.ToInt(dr["IsUnique"], 0);
                IsMandatory = DBValueToCLRConverter.ToInt(dr["IsMandatory"], 0);
                ListValue = DBValueToCLRConverter.ToString(dr["ListValue"], "");
                IsEnabled = DBValueToCLRConverter.ToInt(dr["IsEnabled"], 0);
                DefaultValue = DBValueToCLRConverter.ToString(dr["DefaultValue"], "");
                DataType = DBValueToCLRConverter.ToString(dr["DataType"], "");
                Description = DBValueToCLRConverter.ToString(dr["Description"], "");
                InputMask = DBValueToCLRConverter.ToString(dr["InputMask"], "");
                LookupQuery = DBValueToCLRConverter.ToString(dr["LookUpQuery"], "");


                // The arguments are passed in an order that differs from the order in which the
                // values are read above. Any change here must keep to the order
                // UpsertUDFConfigDetail expects.
                _DAL.UpsertUDFConfigDetail(UDFId, Tablename, ColumnName, Prompt, IsUnique, IsMandatory, ListValue, IsEnabled, DefaultValue, DataType, Description, InputMask, LookupQuery);

            }




        }
    }
}
