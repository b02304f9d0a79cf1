/*
 * Reverts a GRC document unless its date is already settled. The document ID is read from the
 * first GRCDoc row of the event, and the stored document is looked up to get its date. The
 * settlement status for that date decides the outcome. A status of S or C skips the event. Any
 * other status deletes the document's stock, sets its status to O and tracks a GRCREVERTACK event,
 * in that order.
 */
using System;
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXGRCRevertHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXGRCRevertHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet data;
            int count;
            DateTime DocDate;
            string siteCode;
            int GRCID;

            try
            {
                Logger.IndentLevel++;
                data = dxEvent.Data;
                count = 0;
                DateTime stDate = VeldeBex.AppContext.CurrentDate;
                // GRCDoc must hold at least one row; only the first row is read, so any extra rows
                // are ignored.
                siteCode = DBValueToCLRConverter.ToString(data.Tables["GRCDoc"].Rows[0]["SITE_CODE"]);
                GRCID = DBValueToCLRConverter.ToInt(data.Tables["GRCDoc"].Rows[0]["GRCDOCID"]);
                Logger.Log(LogLevel.Verbose, string.Format("DXGRCRevertHandler: Get document data. Records = {0}...", data.Tables["GRCDoc"].Rows.Count), true);
                DataSet dsDocument = _DAL.GetDocumentData("GRC", GRCID);
                // If no stored document is found, the handler ends here, and the finally block
                // still restores the log indent.
                if (dsDocument.Tables[0].Rows.Count == 0) return;

                // The current application date, captured above, is passed as the second argument
                // to this date conversion.
                DocDate = DBValueToCLRConverter.ToDateTime(dsDocument.Tables[0].Rows[0]["DocDate"], stDate);
                Logger.Log(LogLevel.Verbose, string.Format("DXGRCRevertHandler: Get settlement data. Records = {0}...", data.Tables["GRCDoc"].Rows.Count), true);
                DataSet ds = _DAL.GetSettlementData(DocDate);
                string status = string.Empty;

                // With no settlement row, the status stays empty, which is neither S nor C, so the
                // revert goes ahead.
                if (ds.Tables[0].Rows.Count > 0)
                    status = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Status"]);

                // The status is upper-cased and trimmed first, so " s " is treated the same as
                // "S".
                if (status.ToUpper().Trim() == "S" || status.ToUpper().Trim() == "C")                                   
                    Logger.Log(LogLevel.Verbose, "DXGRCRevertHandler: Document date is settled. Skipping the event...", true);
                else
                {
                    Logger.Log(LogLevel.Verbose, "DXGRCRevertHandler: Deleting stock and updating status as 'Open'", true);
                    // Stock is removed before the status changes to O and before the
                    // acknowledgement event is tracked.
                    _DAL.DeleteStock("GRC", GRCID);

                    Logger.Log(LogLevel.Verbose, "DXGRCRevertHandler: Document date is settled. updating status as 'Open' and tracking 'GRCRevertAC' event.", true);
                    _DAL.UpdateDocumentStatus("GRC", GRCID, "O");
                    _DAL.TrackDocumentEvent("GRCREVERTACK", GRCID);                          
                }
            }
            finally { Logger.IndentLevel--; }
        }


    }
}
