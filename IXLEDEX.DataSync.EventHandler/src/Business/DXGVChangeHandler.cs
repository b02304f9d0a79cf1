/*
 * Updates existing gift voucher leaves from a GV change event, passing each GVLeaves row's id,
 * booklet number, value, expiry date and validity days to the data access object.
 */
using System;
using System.Data;
using Common.DataSync;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXGVChangeHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXGVChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel += 1;
                var dsGVChange = dxEvent.Data;
                Logger.Log(5, string.Format("DXGVChangeHandler: Inserting GV leaves. Records = {0}...",
                    dsGVChange.Tables["GVLeaves"].Rows.Count), true);
                UpdateGVLeaves(dsGVChange.Tables["GVLeaves"]);
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Only these five columns are read, so other columns in the row, such as the voucher
        /// number or category, are not sent and cannot be changed through this path.
        /// </summary>
        private void UpdateGVLeaves(DataTable GVLeaves)
        {
            var gvLeavesId = string.Empty;
            var gvBookletNo = string.Empty;
            decimal? value = null;
            var now = VeldeBex.AppContext.CurrentDate;
            DateTime? expiresOn = null;
            int? validityDays = null;
            foreach (DataRow gvLeavesRow in GVLeaves.Rows)
            {
                // A null leaf id falls back to an empty string, and the row is still passed to the
                // update with that empty id.
                gvLeavesId = DBValueToCLRConverter.ToString(gvLeavesRow["GVLEAVESID"], "");
                gvBookletNo = DBValueToCLRConverter.ToString(gvLeavesRow["GVBookletNo"], "");
                value = DBValueToCLRConverter.ToNullableDecimal(gvLeavesRow["VALUE"]);
                expiresOn = DBValueToCLRConverter.ToNullableDateTime(gvLeavesRow["EXPIRESON"]);
                validityDays = DBValueToCLRConverter.ToNullableInt(gvLeavesRow["VALIDITYDAYS"]);

                _DAL.UpdateGVLeaves(gvLeavesId, gvBookletNo, value, expiresOn, validityDays);
            }
        }
    }
}
