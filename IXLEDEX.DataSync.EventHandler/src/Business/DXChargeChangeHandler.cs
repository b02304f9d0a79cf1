/*
 * Applies a charge-change event: it reads the Charge table from the event's DataSet and upserts
 * each row through the data-access object resolved from the Unity container. HandleEvent logs the
 * row count, and the finally block always undoes the log-indent increment.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXChargeChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXChargeChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dxdata;
            try
            {
                Logger.IndentLevel = Logger.IndentLevel + 1;
                dxdata = dxEvent.Data;

                // A DataSet without a Charge table makes Tables return null, so this line throws
                // and nothing is written.
                Logger.Log(LogLevel.Debug, string.Format("DXChargeChangeHandler: Updating Charge. Records = {0}...", dxdata.Tables["Charge"].Rows.Count), true);

                UpdateCharge(dxdata.Tables["Charge"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// Converts each Charge row to typed values and makes one UpsertCharge call per row. An
        /// empty table makes no calls.
        /// </summary>
        private void UpdateCharge(System.Data.DataTable charge)
        {
            var chargeId = string.Empty;
            var chargename = string.Empty;
            var chargebasis = string.Empty;
            var factor = decimal.Zero;
            var sign = string.Empty;
            var isRoundOff = 0;
            var istax = 0;
            var chargesource = string.Empty;
            var operlevel = string.Empty;
            var isExtinct = 0;
            // Read once before the loop, so every charge row in one event is written with the same
            // timestamp.
            var tempServerDateTime = AppContext.CurrentDate;
            string gstComp = string.Empty;
            foreach (DataRow row in charge.Rows)
            {
                //populate the object for each row
                chargeId = DBValueToCLRConverter.ToString(row["ChargeId"], "");
                chargename = DBValueToCLRConverter.ToString(row["Name"], "");
                chargebasis = DBValueToCLRConverter.ToString(row["Basis"], "");
                factor = DBValueToCLRConverter.ToDecimal(row["Factor"], decimal.Zero);
                sign = DBValueToCLRConverter.ToString(row["Sign"], "");
                isRoundOff = DBValueToCLRConverter.ToInt(row["IsRoundOff"], 0);
                istax = DBValueToCLRConverter.ToInt(row["IsTax"], 0);
                chargesource = DBValueToCLRConverter.ToString(row["Source"], "");
                operlevel = DBValueToCLRConverter.ToString(row["OperationLevel"], "");
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);
                gstComp = DBValueToCLRConverter.ToString(row["GSTCOMPONENT"], "");
                // The call lists operlevel before chargesource, which is the reverse of the order
                // they are read above. It ends with the shared timestamp and then the GSTCOMPONENT
                // value.
                _DAL.UpsertCharge(chargeId, chargename, chargebasis, factor, sign, isRoundOff, istax, operlevel, chargesource, isExtinct, tempServerDateTime, gstComp);
            }
        }
    }
}
