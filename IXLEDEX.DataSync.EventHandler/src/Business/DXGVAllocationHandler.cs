/*
 * Inserts the gift voucher leaves carried by a GV allocation event, converting each column of a
 * GVLeaves row with DBValueToCLRConverter and making one data access call per row.
 */
using System;
using System.Data;
using Common.DataSync;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXGVAllocationHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXGVAllocationHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel += 1;
                var dsGVAllocation = dxEvent.Data;
                Logger.Log(5, string.Format("DXGVAllocationHandler: Inserting GV leaves. Records = {0}...",
                    dsGVAllocation.Tables["GVLeaves"].Rows.Count), true);
                InsertGVLeaves(dsGVAllocation.Tables["GVLeaves"]);
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Inserts every row as a new leaf with its id, category name, number, sequence, GVNOUDF
        /// value, booklet, value, expiry and validity days. The table must not be null, since its
        /// Rows are read directly.
        /// </summary>
        private void InsertGVLeaves(DataTable GVLeaves)
        {
            var gvLeavesId = string.Empty;
            var gvCategoryName = string.Empty;
            var gvNo = string.Empty;
            long? seq = null;
            var gvNoUDF = string.Empty;
            var gvBookletNo = string.Empty;
            decimal? value = null;
            var now = VeldeBex.AppContext.CurrentDate;
            DateTime? expiresOn = null;
            int? validityDays = null;
            foreach (DataRow gvLeavesRow in GVLeaves.Rows)
            {
                gvLeavesId = DBValueToCLRConverter.ToString(gvLeavesRow["GVLEAVESID"], "");
                gvCategoryName = DBValueToCLRConverter.ToString(gvLeavesRow["GVCATEGORYNAME"], "");
                gvNo = DBValueToCLRConverter.ToString(gvLeavesRow["GVNo"], "");
                // The sequence is converted to a nullable 64-bit integer, unlike the int
                // conversion used for validity days, so it fits the long? local without narrowing.
                seq = DBValueToCLRConverter.ToNullableBigInt64(gvLeavesRow["seq"]);
                gvNoUDF = DBValueToCLRConverter.ToString(gvLeavesRow["GVNOUDF"], "");
                gvBookletNo = DBValueToCLRConverter.ToString(gvLeavesRow["GVBookletNo"], "");
                value = DBValueToCLRConverter.ToNullableDecimal(gvLeavesRow["VALUE"]);
                // Expiry date and validity days are both passed on as read; either may be null,
                // and neither is derived from the other here.
                expiresOn = DBValueToCLRConverter.ToNullableDateTime(gvLeavesRow["EXPIRESON"]);
                validityDays = DBValueToCLRConverter.ToNullableInt(gvLeavesRow["VALIDITYDAYS"]);

                _DAL.InsertGVLeaves(gvLeavesId, gvCategoryName, gvNo, seq, gvNoUDF, gvBookletNo, value, expiresOn, validityDays);
            }
        }
    }
}
