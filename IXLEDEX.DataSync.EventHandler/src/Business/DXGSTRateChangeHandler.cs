/*
 * Synchronises GST rates with the event's "GSTRate" table. Every incoming row is upserted locally
 * first. Then every local rate whose id is absent from that table is marked extinct, so the table
 * is treated as the complete list of rates. The upsert runs first so that rates sent in this event
 * already exist locally when the comparison is made. The data-access object comes from the Unity
 * container, and the log indent is restored in a finally block.
 */
using System;
using System.Data;
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex;
using Common.Types;
using VeldeBex.Core;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXGSTRateChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXGSTRateChangeHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;

                DataSet dsData;

                dsData = dxEvent.Data;

                Logger.Log(5, string.Format("DXGSTRateChangeHandler: Updating GSTRate. Records = {0}...", dsData.Tables["GSTRate"].Rows.Count), true);
                UpdateGSTRate(dsData.Tables["GSTRate"]);

                // The logged count is the number of incoming rows, not the number of rates that
                // will be marked extinct.
                Logger.Log(5, string.Format("DXGSTRateChangeHandler : Marking deleted GSTRates as Extinct. Records = {0}...", dsData.Tables["GSTRate"].Rows.Count), true);
                ExtinctDeletedGSTRate(dsData.Tables["GSTRate"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }
        
        /// <summary>
        /// The defaults set here are overwritten for each row; every row leads to one upsert call.
        /// </summary>
        private void UpdateGSTRate(DataTable GSTRate)
        {
            string gstRateId = string.Empty;
            string taxName = string.Empty;
            string remarks = string.Empty;
            decimal iGSTRate = 0.00M;
            decimal cGSTRate = 0.00M;
            decimal sGSTRate = 0.00M;
            decimal cessRate = 0.00M;
            int isExtinct = 0;
            DateTime createdOn = DateTime.Now;
            DateTime? modifiedOn = null;

            if (GSTRate == null)
                return;

            foreach (DataRow drGSTRate in GSTRate.Rows)
            {
                gstRateId = DBValueToCLRConverter.ToString(drGSTRate["GSTRateId"]);
                taxName = DBValueToCLRConverter.ToString(drGSTRate["TaxName"]);
                remarks = DBValueToCLRConverter.ToString(drGSTRate["Remarks"]);
                iGSTRate = DBValueToCLRConverter.ToDecimal(drGSTRate["IGSTRate"]);
                cGSTRate = DBValueToCLRConverter.ToDecimal(drGSTRate["CGSTRate"]);
                sGSTRate = DBValueToCLRConverter.ToDecimal(drGSTRate["SGSTRate"]);
                cessRate = DBValueToCLRConverter.ToDecimal(drGSTRate["CessRate"]);
                // IsExtinct is taken from the row itself, so the upsert receives the sender's
                // extinct flag as it is.
                isExtinct = DBValueToCLRConverter.ToInt(drGSTRate["IsExtinct"]);
                // CreatedOn falls back to the time of processing, while LastModifiedOn is kept in
                // a nullable value and passed on as it is converted.
                createdOn = DBValueToCLRConverter.ToDateTime(drGSTRate["CreatedOn"], DateTime.Now);
                modifiedOn = DBValueToCLRConverter.ToNullableDateTime(drGSTRate["LastModifiedOn"]);

                _DAL.UpsertGSTRate(gstRateId, taxName, remarks, iGSTRate, cGSTRate, sGSTRate, cessRate, isExtinct, createdOn, modifiedOn);
            }
        }

        /// <summary>
        /// A null table returns before the local rates are read, so nothing is marked extinct; an
        /// empty table matches no id, so every local rate is passed to ExtinctGSTRate.
        /// </summary>
        private void ExtinctDeletedGSTRate(DataTable GSTRate)
        {
            if (GSTRate == null)
                return;

            DataTable dtLocalGSTRate = _DAL.GetGSTRate(null);

            foreach (DataRow drGSTRate in dtLocalGSTRate.Rows)
            {
                string strGSTRateId = DBValueToCLRConverter.ToString(drGSTRate["GSTRateId"]);
                // Single quotes are doubled so that the id stays inside the filter literal; for
                // example, the id O'1 becomes the filter GSTRateId='O''1'.
                if (GSTRate.Select("GSTRateId='" + strGSTRateId.Replace("'", "''") + "'").Length == 0)
                    _DAL.ExtinctGSTRate(strGSTRateId, 0);
            }
        }
    }
}
