/*
 * Marks local records once a data exchange event has been published, choosing the table by event
 * name: GRCDoc, GRTDoc, AuditJournal, or POSStlm plus POSSession for POS. For each row the id is
 * read, and one data access call updates that record's exchange status. Unlike the other handlers,
 * it implements the published-event interface directly and resolves its own logger from Unity
 * alongside the data access object.
 */
using System;
using System.Data;
using Common.DataSync;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXEventPublishedHandler : IDXEventPublishedHandler
    {
        #region Variables

        /// <summary>
        /// Both this field and the logger are resolved in the constructor, so Unity must have the
        /// data access interface and ILogger registered before this handler is built.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        private ILogger _logger;
        #endregion

        public DXEventPublishedHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
            _logger = Unity.Instance.Resolve<ILogger>();
        }

        #region Implementation

        /// <summary>
        /// Each block is a separate if rather than else-if, so every block whose event constant
        /// equals the name runs, and an event matching none of them changes nothing. The table a
        /// block reads must be present, since its Rows are read without a check.
        /// </summary>
        public void Handle(IDataExchangeEvent publishedEvent)
        {
            try
            {
                _logger.IndentLevel += 1;
                var data = publishedEvent.Data;

                if (publishedEvent.EventName == DataExchangeEvents.GRC)
                {
                    int grcDocId;
                    var dtblGRCDoc = publishedEvent.Data.Tables["GRCDoc"];

                    _logger.Log(3, string.Format("DXPublishedEventHandler: Updating Status in GRC DOC started..."), true);
                    foreach (DataRow grcDocDataRow in dtblGRCDoc.Rows)
                    {
                        // A null id falls back to 0, and 0 is still passed to the data access call
                        // rather than skipped.
                        grcDocId = DBValueToCLRConverter.ToInt(grcDocDataRow["GRCDocId"], 0);
                        // The "S" in this message is only a log argument; the status actually
                        // written is decided inside UpdateDXStatusInGRCDoc.
                        _logger.Log(4, string.Format("DXPublishedEventHandler: Updating Status {0} in GRCDocId {1}..."
                            , "S", grcDocId), true);
                        _DAL.UpdateDXStatusInGRCDoc(grcDocId);
                    }

                    _logger.Log(3, string.Format("DXPublishedEventHandler: Completed updating status in GRCDoc."), true);
                }
                if (publishedEvent.EventName == DataExchangeEvents.GRT)
                {
                    int grtDocId;
                    var dtblGRTDoc = publishedEvent.Data.Tables["GRTDoc"];

                    _logger.Log(3, string.Format("DXPublishedEventHandler: Updating Status in GRT DOC started..."), true);
                    foreach (DataRow grtDocDataRow in dtblGRTDoc.Rows)
                    {
                        grtDocId = DBValueToCLRConverter.ToInt(grtDocDataRow["GRTDocId"], 0);
                        _logger.Log(4, string.Format("DXPublishedEventHandler: Updating Status {0} in GRTDocId {1}..."
                            , "S", grtDocId), true);
                        _DAL.UpdateDXStatusInGRTDoc(grtDocId);
                    }

                    _logger.Log(3, string.Format("DXPublishedEventHandler: Completed updating Status in GRTDoc."), true);
                }
                if (publishedEvent.EventName == DataExchangeEvents.Auditjournal)
                {
                    int auditJournalId;
                    var dtblAuditJournal = publishedEvent.Data.Tables["AuditJournal"];

                    _logger.Log(3, string.Format("DXPublishedEventHandler: Updating Status in AuditJournal started..."), true);
                    foreach (DataRow auditJournalDataRow in dtblAuditJournal.Rows)
                    {
                        auditJournalId = DBValueToCLRConverter.ToInt(auditJournalDataRow["auditJournalId"], 0);
                        _logger.Log(4, string.Format("DXPublishedEventHandler: Updating Status {0} in GRTDocId {1}..."
                            , "S", auditJournalId), true);
                        _DAL.UpdateDXStatusInAuditJournal(auditJournalId);
                    }

                    _logger.Log(3, string.Format("DXPublishedEventHandler: Completed updating Status in AuditJournal."), true);
                }
                // The POS event updates settlements first and then sessions, and both tables must
                // be in the DataSet even if one of them has no rows.
                if (publishedEvent.EventName == DataExchangeEvents.POS)
                {
                    int posStlmId;
                    var dtblPOSStlm = publishedEvent.Data.Tables["POSStlm"];

                    _logger.Log(3, string.Format("DXPublishedEventHandler: Updating Status in POS Settlement started..."), true);
                    foreach (DataRow posStlmRow in dtblPOSStlm.Rows)
                    {
                        posStlmId = DBValueToCLRConverter.ToInt(posStlmRow["POSStlmId"], 0);
                        _logger.Log(4, string.Format("DXPublishedEventHandler: Updating Status {0} in POSStlmId {1}...", "S", posStlmId), true);
                        _DAL.UpdateDXStatusInPOSStlm(posStlmId);
                    }

                    var dtblPOSSession = publishedEvent.Data.Tables["POSSession"];

                    _logger.Log(3, string.Format("DXPublishedEventHandler: Updating status as synchronised('Z') in POS Session started..."), true);
                    foreach (DataRow posSessionRow in dtblPOSSession.Rows)
                    {
                        var posSessionId = DBValueToCLRConverter.ToInt(posSessionRow["POSSessionId"], 0);
                        _logger.Log(4, string.Format("DXPublishedEventHandler: Updating status for POSSessionId {0}"
                            , publishedEvent.DXSendInfo.DxSendId, posSessionId), true);
                        // Each session is updated by its id alone; the row's other columns are not
                        // read.
                        _DAL.UpdateSettledStatusInPOSSession(posSessionId);
                    }

                    _logger.Log(3, string.Format("DXPublishedEventHandler: Completed updating status in POSsession."), true);
                }
            }
            finally
            {
                // Restores the indent raised at the start even if a table is missing or a data
                // access call throws.
                _logger.IndentLevel -= 1;
            }
        }
        #endregion
    }
}
