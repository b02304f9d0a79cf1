/*
 * Synchronises user-defined field definitions with the set carried by a data exchange event.
 * HandleEvent first upserts every row of the event's "UDFConfigDetail" table through the data
 * access layer. It then compares the locally stored UDFs against that same table and passes each
 * local UDFId the event does not contain to ExtinctUDF. The incoming table is therefore treated as
 * the complete list of UDFs, and both steps read the one table.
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
    public class DXUDFAssignChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// The DAL to be used by this handler
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        /// <summary>
        /// Initialize the DAL to be used by this handler
        /// </summary>
        public DXUDFAssignChangeHandler()
        {
            // Resolved from the Unity container once per handler instance.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Matched by the decrement in finally, so the indent is restored after a failed
                // upsert or lookup.
                Logger.IndentLevel += 1;
                DataSet ds = dxEvent.Data;

                Logger.Log(5, String.Format("DXUDFAssignChangeHandler: Updating UDF . Records = {0}...", ds.Tables["UDFConfigDetail"].Rows.Count), true);
                UpdateUDFAssignChange(ds.Tables["UDFConfigDetail"]);
                Logger.Log(5, String.Format("DXUDFAssignChangeHandler : Updating UDF. Records = {0}...", ds.Tables["UDFConfigDetail"].Rows.Count), true);
                ExtinctDeletedUDF(ds.Tables["UDFConfigDetail"]);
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
        private void UpdateUDFAssignChange(DataTable UDFConfigDetail)
        {
            // A null table skips only the upsert step; ExtinctDeletedUDF is still called
            // afterwards with the same table.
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

            // Every local is reassigned on each row, so an empty table makes no calls and no value
            // carries over between rows.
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


                _DAL.UpsertUDFConfigDetail(UDFId, Tablename, ColumnName, Prompt, IsUnique, IsMandatory, ListValue, IsEnabled, DefaultValue, DataType, Description, InputMask, LookupQuery);

            }




        }

        private void ExtinctDeletedUDF(DataTable UDFConfigDetail)
        {

            // Reads all UDFs known locally; only the first table of the result is scanned.
            var dsTables = _DAL.GetUDF();

            foreach (DataRow dr in dsTables.Tables[0].Rows)
            {
                string UDFId = DBValueToCLRConverter.ToString(dr["UDFId"], "");
                // Single quotes are doubled because the id is placed inside a quoted
                // DataTable.Select filter expression: an id a'b becomes the filter UDFId='a''b'.
                // An empty match array means the event no longer lists this UDF, so the id is
                // passed to ExtinctUDF.
                if (UDFConfigDetail.Select("UDFId='" + UDFId.Replace("'", "''") + "'").Length == 0)
                    _DAL.ExtinctUDF(UDFId, 0);

            }


        }
    }
}
