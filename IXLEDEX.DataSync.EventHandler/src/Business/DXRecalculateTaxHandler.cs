/*
 * Handles a tax recalculation request event: each row of the event's TaxRecalcHistory table
 * becomes a request id and two dates passed to the DAL's RecalculateVAT, with the logger's indent
 * raised for the run and restored in a finally block.
 */
using System;
using System.Linq;
using Common.DataSync.Business;
using Common.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex;
using System.Data;
using System.Data.SqlClient;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXRecalculateTaxHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXRecalculateTaxHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds;
            ILogger savLogger;
            int savIndentLevel;
            try
            {
                savLogger = this.Logger; savIndentLevel = savLogger.IndentLevel; savLogger.IndentLevel = savIndentLevel + 1;
                ds = dxEvent.Data;

                // TaxRecalcHistory must be present, since its row count is read for the log before
                // any row is processed.
                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXRecalculateTaxHandler: Recalculating VAT. Records = {0}...", ds.Tables["TaxRecalcHistory"].Rows.Count), true);
                RecalculateVAT(ds.Tables["TaxRecalcHistory"]);
            }
            finally
            {
                savLogger = this.Logger; savIndentLevel = savLogger.IndentLevel; savLogger.IndentLevel = savIndentLevel - 1;
            }
        }

        private void RecalculateVAT(DataTable recalculateVAT)
        {
            int requestId = 0;
            // Fallback dates come from the machine clock (DateTime.Now), not from
            // AppContext.CurrentDate as in the other handlers; a missing RECALCDATE or REQSENTDATE
            // becomes the time of the call, and a missing REQUESTID becomes 0.
            DateTime recalculateDate = DateTime.Now;
            DateTime reqSentDate = DateTime.Now;

            foreach (DataRow dr in recalculateVAT.Rows)
            {
                requestId = DBValueToCLRConverter.ToInt(dr["REQUESTID"], 0);
                recalculateDate = DBValueToCLRConverter.ToDateTime(dr["RECALCDATE"], DateTime.Now);
                reqSentDate = DBValueToCLRConverter.ToDateTime(dr["REQSENTDATE"], DateTime.Now);

                _DAL.RecalculateVAT(requestId, recalculateDate, reqSentDate);
            }
        }
    }
}
