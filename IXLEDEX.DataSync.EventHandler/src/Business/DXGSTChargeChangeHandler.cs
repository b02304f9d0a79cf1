/*
 * Applies a GST charge change event by upserting each row of the event's Charge table as one
 * charge record through the data-access layer. Fields are read by column name and sent together
 * with a creation date fixed once when the update starts.
 */
using System;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXGSTChargeChangeHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXGSTChargeChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Charge must be present in the event, because its row count is logged before any row is
        /// processed.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet data;

            try
            {
                Logger.IndentLevel++;
                data = dxEvent.Data;

                Logger.Log(LogLevel.Verbose, string.Format("DXGSTChargeChangeHandler: Updating Charge. Records = {0}...", data.Tables["Charge"].Rows.Count), true);
                UpdateCharge(data.Tables["Charge"]);
            }
            finally { Logger.IndentLevel--; }
        }

        private void UpdateCharge(DataTable charge)
        {
             string Chargeid = string.Empty;
             string Name = string.Empty;
             string Basis = string.Empty;
             decimal Factor = decimal.Zero;
             string Sign = string.Empty;
             int IsRoundoff = 0;
             int IsTax = 0;
             string Source = string.Empty;
             string OperationLevel =string.Empty;
             int IsExtinct = 0;
             // Set once before the loop, so every charge upserted from one event carries the same
             // creation date; no row column supplies this value.
             DateTime CreatedDate = VeldeBex.AppContext.CurrentDate; 
             string GstComponent = string.Empty;


            // An empty table makes no calls; otherwise each row makes one upsert keyed by
            // ChargeId.
            foreach (DataRow row in charge.Rows)
            {
                Chargeid = DBValueToCLRConverter.ToString(row["ChargeId"]);
                Name = DBValueToCLRConverter.ToString(row["Name"]);
                Basis = DBValueToCLRConverter.ToString(row["Basis"]);
                Factor = DBValueToCLRConverter.ToDecimal(row["Factor"]);
                Sign = DBValueToCLRConverter.ToString(row["Sign"]);
                // IsRoundOff, IsTax and IsExtinct are read as int flags and passed to the upsert
                // unchanged.
                IsRoundoff = DBValueToCLRConverter.ToInt(row["IsRoundOff"]);
                IsTax = DBValueToCLRConverter.ToInt(row["IsTax"]);
                Source = DBValueToCLRConverter.ToString(row["Source"]);
                OperationLevel = DBValueToCLRConverter.ToString(row["OperationLevel"]);
                IsExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"]);
                GstComponent = DBValueToCLRConverter.ToString(row["GSTCOMPONENT"]);

                _DAL.UpsertCharge(Chargeid, Name, Basis, Factor, Sign, IsRoundoff, IsTax, OperationLevel, Source, IsExtinct, CreatedDate,GstComponent);
            }
        }
    }
}
