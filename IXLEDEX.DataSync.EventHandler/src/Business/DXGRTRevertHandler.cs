/*
 * Handles a request to revert a GRT document. The record number is taken from the first "GRTDoc"
 * row's document id, and the document's date is looked up locally. The settlement record for that
 * date then decides the outcome. If no settlement exists, or its status is "O", the document's
 * stock is deleted, its status is set to "O" and a "GRTREVERTACK" event is tracked. Any other
 * settlement status only tracks "GRTREVERTACKFAILED". A document that is not found locally ends
 * handling with no change.
 */
using System;
using System.Data;
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex;
using Common.Types;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXGRTRevertHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXGRTRevertHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;

                DataSet dsData;

                // recordNo stays 0 until the id is parsed, and docDate starts at the application's
                // current date, which is passed below as the default when DocDate is converted.
                int recordNo = 0;
                DateTime docDate = AppContext.CurrentDate;

                dsData = dxEvent.Data;

                Logger.Log(5, string.Format("DXGRTRevertHandler: Get settlement data. Records = {0}...", dsData.Tables["GRTDoc"].Rows.Count), true);

                // Only the first row is read, so the "GRTDoc" table must hold at least one row.
                string siteCode = DBValueToCLRConverter.ToString(dsData.Tables["GRTDoc"].Rows[0]["SITE_CODE"]);
                string grtDocId = DBValueToCLRConverter.ToString(dsData.Tables["GRTDoc"].Rows[0]["GRTDOCID"]);

                // The record number is the text after the last hyphen, so "AB-12-345" gives 345;
                // an id with no hyphen is converted whole; 0 is passed as the default for text
                // that is not a number.
                if (grtDocId.Contains("-"))
                {
                    int pos = grtDocId.LastIndexOf('-');
                    recordNo = DBValueToCLRConverter.ToInt(grtDocId.Substring(pos + 1), 0);
                }
                else
                    recordNo = DBValueToCLRConverter.ToInt(grtDocId, 0); 

                //get document date, status and total amount based on document record no
                DataSet ds = _DAL.GetDocumentData("GRT", recordNo);

                // If the document does not found in DB,
                //      Do nothing
                if (ds.Tables[0].Rows.Count == 0)
                    return;

                // DocDate is taken from the first row returned for the document, with the current
                // date passed as the default.
                docDate = DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["DocDate"], docDate);

                //verify in CFSS_Settlement if this document's date is in a settlement
                DataSet dsSettlement = _DAL.GetSettlementData(docDate);
                
                string status = String.Empty;

                // Only the first settlement row's status is checked; it is upper-cased and trimmed
                // before the comparison, so " o " counts as "O".
                if (dsSettlement.Tables[0].Rows.Count > 0)
                {
                    status = DBValueToCLRConverter.ToString(dsSettlement.Tables[0].Rows[0]["Status"]);

                    if (status.ToUpper().Trim() == "O")
                    {
                        Logger.Log(5, "DXGRTRevertHandler: Deleting stock and updating status as 'Open'", true);

                        // Stock is deleted before the status is set back to "O" and the
                        // acknowledgement is tracked.
                        _DAL.DeleteStock("GRT", recordNo);

                        Logger.Log(5, "DXGRTRevertHandler: Document date is settled. updating status as 'Open' and tracking 'GRTRevertACK' event.", true);

                        _DAL.UpdateDocumentStatus("GRT", recordNo, "O");
                        _DAL.TrackDocumentEvent("GRTREVERTACK", recordNo);
                    }
                    else
                    {
                        // A settlement with a status other than "O" leaves stock and document
                        // status unchanged and only records the failure event.
                        Logger.Log(5, "DXGRTRevertFailedHandler: Tracking 'GRTRevertACKFailed' event.", true);

                        _DAL.TrackDocumentEvent("GRTREVERTACKFAILED", recordNo);
                    }
                }
                else
                {
                    // A date with no settlement row is handled like an open settlement, with the
                    // same three steps in the same order.
                    Logger.Log(5, "DXGRTRevertHandler: Settlement data not found for the date = " + docDate, true);

                    Logger.Log(5, "DXGRTRevertHandler: Deleting stock and updating status as 'Open'", true);

                    _DAL.DeleteStock("GRT", recordNo);

                    Logger.Log(5, "DXGRTRevertHandler: Updating status as 'Open' and tracking 'GRTRevertACK' event.", true);

                    _DAL.UpdateDocumentStatus("GRT", recordNo, "O");
                    _DAL.TrackDocumentEvent("GRTREVERTACK", recordNo);
                }
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }
    }
}
