/*
 * Applies a GST additional cess rate change event by upserting each row of the GSTAddCessRate
 * table through the data-access layer, one call per row keyed by GSTAddCessRateID.
 */
using System;
using VeldeBex;
using Common.Types.DataSync;
using NPOS.Types.DataSync;
using System.Data;
using Microsoft.Practices.Unity;
using Common.DataSync.Business;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXGSTAdditionalCessChangeHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXGSTAdditionalCessChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// The table is indexed by name and its row count is logged before the update, so
        /// GSTAddCessRate must be present in the event's DataSet.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet data;

            try
            {
                Logger.IndentLevel++;
                data = dxEvent.Data;

                Logger.Log(LogLevel.Verbose, string.Format("DXGSTAdditionalCessChangeHandler: Updating Additional CESS. Records = {0}...", data.Tables["GSTAddCessRate"].Rows.Count), true);
                UpdateGSTAddlCessRate(data.Tables["GSTAddCessRate"]);
            }
            finally { Logger.IndentLevel--; }
        }

        private void UpdateGSTAddlCessRate(DataTable additionalCessRates)
        {
            // A null table returns without any call. Otherwise two rows give two upserts, each
            // carrying its own effective date, state code, rate ID and rate.
            if (additionalCessRates == null) return;

            string GSTAddCessRateID;
            DateTime EffectiveDate;
            string GSTStateCode;
            string GSTRateID;
            decimal AddCessRate;

            foreach (DataRow addCessRate in additionalCessRates.Rows)
            {
                GSTAddCessRateID = DBValueToCLRConverter.ToString(addCessRate["GSTAddCessRateID"]);
                EffectiveDate = DBValueToCLRConverter.ToDateTime(addCessRate["EffectiveDate"]);
                GSTStateCode = DBValueToCLRConverter.ToString(addCessRate["GSTStateCode"]);
                GSTRateID = DBValueToCLRConverter.ToString(addCessRate["GSTRateID"]);
                AddCessRate = DBValueToCLRConverter.ToDecimal(addCessRate["AddCessRate"]);

                _DAL.UpsertGSTAddlCessRate(GSTAddCessRateID, EffectiveDate, GSTStateCode, GSTRateID, AddCessRate);
            }
        }
    }
}
