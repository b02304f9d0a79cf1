/*
 * Builds the list of outgoing data exchange events for one destination peer from the event
 * tracking data. Retrieve reads a cutoff track id, fetches pending non-bulk and bulk event rows,
 * and loads the header data source name for each event type from PSITE_EVENT_TYPE. It then turns
 * each non-bulk row into one event and each distinct bulk event type into one event covering all
 * its rows. GatherEventData and GatherEventDataInBulk fill a caller-supplied DataSet with one
 * table per configured data source plus an EventMetaData table, building the SQL from metadata
 * columns. A pending SITEPUBLISH row limits the output to SITEPUBLISH events, and any failure
 * while gathering one event aborts the whole call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VeldeBex;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using Common.DataSync.Infrastructure;
using Common.Types.DataSync;


namespace Common.DataSync.Business
{
    /// <summary>
    /// Produces the unpublished events through IUnpublishedEvents; its three collaborators are
    /// resolved once per instance and shared by all methods.
    /// </summary>
    public class UnpublishedEventsALMEREL : IUnpublishedEvents
    {
        #region Private Field Variables

        /// <summary>
        /// Data access used for every query here, both the typed calls and raw SQL passed to
        /// GetData.
        /// </summary>
        private IDataSyncDataAccess _DAL;
        /// <summary>
        /// Supplies BasePeer, the sender written into every created event and into its
        /// EventMetaData table.
        /// </summary>
        private IPeerManager _peerManager;
        /// <summary>
        /// Logger whose IndentLevel is raised at each nesting level and lowered in a matching
        /// finally, so the log stays aligned even when an exception unwinds the call.
        /// </summary>
        private ILogger _logger;

        #endregion

        #region [ Public Constructors ]

        /// <summary>
        /// Default constructor resolving the data access, peer manager and logger from the container.
        /// </summary>
        public UnpublishedEventsALMEREL()
        {
            // Resolution goes through the shared Unity container, so these interfaces must be
            // registered before an instance is built; otherwise the constructor throws.
            _DAL = Unity.Instance.Resolve<IDataSyncDataAccess>();
            _peerManager = Unity.Instance.Resolve<IPeerManager>();
            _logger = Unity.Instance.Resolve<ILogger>();
        }
        #endregion

        #region [ Public Methods ]

        /// <summary>
        /// Retrieves all unpublished events for a given peer city.
        /// </summary>
        /// <param name="destinationPeer">Destination peer</param>
        /// <param name="lastDataSendStatus">Traces if this is a normal sync or a sync due to data resend request</param>
        /// <returns>Returns the unpublished events</returns>
        public List<IDataExchangeEvent> Retrieve(ISession currentSession, IPeer destinationPeer, out int maxEventTrackId,  int? lastDataSendStatus)
        {
            // Each query result is read through Tables[0], so both fetches are expected to return
            // at least one table.
            DataSet nonBulkEvents = null;
            DataSet bulkEvents = null;
            var unPublishedEvents = new List<IDataExchangeEvent>();
            IDataExchangeEvent eventToBePublished;
            // Starts empty so the bulk loop has no rows when no bulk events are pending.
            DataTable objEventType = new DataTable();
            var siteCode = 0;
            // Set when a SITEPUBLISH row is pending; it then filters the non-bulk loop and turns
            // off the bulk phase.
            var SiteCodePublish = false;

            try
            {
                // Raised inside the try so the outer finally always undoes it, whether the method
                // returns or throws.
                _logger.IndentLevel += 1;
                // Runs first, before the cutoff id is read, with the same session ID and resend
                // status that the later fetches receive.
                _DAL.MarkCommittedEvents(currentSession.SessionID, lastDataSendStatus);

                // The bulk queries only take tracked events with CODE up to this value, and it is
                // also passed to both fetches of pending rows. It is assigned before any other
                // work, so the out value is set whenever the method returns normally.
                maxEventTrackId = _DAL.GetMaxEventTrackId(lastDataSendStatus);
                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Maximum Event Track Id for gathering data is {0}.", maxEventTrackId), true);

                // Both fetches are keyed by the destination's CUID, the cutoff, the session and
                // the resend status.
                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Starting fetching unpublished events for {0}...", destinationPeer.PeerName), true);
                //Get Non Bulk event data
                nonBulkEvents = _DAL.GetUnpublishedNonBulkEvents(destinationPeer.PeerCUID, maxEventTrackId, currentSession.SessionID, lastDataSendStatus);
                //Get Bulk events data
                bulkEvents = _DAL.GetUnpublishedBulkEvents(destinationPeer.PeerCUID, maxEventTrackId, currentSession.SessionID, lastDataSendStatus);

                // Only logs; an empty non-bulk set still goes through the rest of the method.
                if (nonBulkEvents.Tables[0].Rows.Count == 0)
                { _logger.Log(3, String.Format("UnpublishedEventsALMEREL: No non-bulk events found for {0}.", destinationPeer.PeerName), true); }
                else { _logger.Log(3, String.Format("UnpublishedEventsALMEREL: {0} non-bulk events found for {1}.", nonBulkEvents.Tables[0].Rows.Count, destinationPeer.PeerName), true); }

                if (bulkEvents.Tables[0].Rows.Count == 0)
                { _logger.Log(3, String.Format("UnpublishedEventsALMEREL: No bulk events found for {0}.", destinationPeer.PeerName), true); }
                else
                {
                    // Reduces the bulk rows to distinct EventType values, one row per type. For
                    // example, five pending rows of two types give two rows, so two bulk events
                    // are built and the logged count is the number of types, not rows.
                    objEventType = bulkEvents.Tables[0].DefaultView.ToTable(true, "EventType");
                    _logger.Log(3, String.Format("UnpublishedEventsALMEREL: {0} bulk event(s) found for {1}.", objEventType.Rows.Count, destinationPeer.PeerName), true);
                }

                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Getting site code for {0}...", destinationPeer.PeerName), true);
                // The destination's site code is inlined into every gathering query to match
                // PSITE_EVENT.ADMSITE_CODE and the source SITE_CODE.
                siteCode = _DAL.GetSiteCode(destinationPeer.PeerCUID);
                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Site code for {0} is {1}.", destinationPeer.PeerName, siteCode), true);
                //Is this site publish?
                if (nonBulkEvents.Tables[0].Select("EventType = 'SITEPUBLISH'").Length != 0)
                {
                    _logger.Log(3, String.Format("UnpublishedEventsALMEREL: SITEPUBLISH event found, skipping all other events..."), true);
                    // One matching non-bulk row is enough to switch to site-publish mode. In that
                    // mode only SITEPUBLISH rows become events and no bulk events are built.
                    SiteCodePublish = true;
                }

                // These hold the current row's values outside the per-row try so the catch block
                // can report which event failed.
                var currentEventName = "";
                var currentEventReferenceCode = "";
                // Stays -1 until the first row is read.
                var eventTrackId = -1;
                var currentEventTime = DateTime.Now;
                var objHeaderInfo = new DataTable();
                // Loads, for each event type, the name of its header data source. That name is
                // later compared, ignoring case, with each data source's EventData name.
                var eventTypeMetaDataSql = string.Format("SELECT EVENTTYPE, HEADERDATA FROM PSITE_EVENT_TYPE");
                var dsHeaderInfo = _DAL.GetData(eventTypeMetaDataSql);
                var eventwithHeader = new Dictionary<string, string>();
                // With no rows the dictionary stays empty and every header stays empty, which
                // turns off the header checks in both gathering methods.
                if (dsHeaderInfo.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dtRow in dsHeaderInfo.Tables[0].Rows)
                    {
                        var eventInfo = DBValueToCLRConverter.ToString(dtRow["EVENTTYPE"], "");
                        var headerInfo = DBValueToCLRConverter.ToString(dtRow["HEADERDATA"], "");
                        // Dictionary.Add throws on a repeated key, so a duplicate EVENTTYPE in
                        // PSITE_EVENT_TYPE makes Retrieve fail here before any event is built.
                        eventwithHeader.Add(eventInfo, headerInfo);
                    }
                }

                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Start gathering data for non-bulk events..."), true);
                // Once this is false the catch rethrows, so the loop never continues past a failed
                // row.
                var success = true;
                // Builds one event per pending non-bulk row, in the order the rows were returned.
                foreach (DataRow currentEvent in nonBulkEvents.Tables[0].Rows)
                {
                    // The outer try/finally pairs with the indent increment below. Its finally
                    // runs for every row, including rows skipped with continue, and each time it
                    // logs the success line with the total row count.
                    try
                    {
                        try
                        {
                            _logger.IndentLevel += 1;

                            currentEventName = DBValueToCLRConverter.ToString(currentEvent["EventType"], "");
                            // The second argument is the fallback handed to the converter: 0 for
                            // CODE, an empty string for RefCode, and the current time for Time.
                            eventTrackId = DBValueToCLRConverter.ToInt(currentEvent["CODE"], 0);
                            currentEventReferenceCode = DBValueToCLRConverter.ToString(currentEvent["RefCode"], "");
                            currentEventTime = DBValueToCLRConverter.ToDateTime(currentEvent["Time"], DateTime.Now);
                            // A fresh DataSet per row becomes the payload of this row's event.
                            var eventData = new DataSet();
                        if (SiteCodePublish && currentEventName != "SITEPUBLISH")
                        {
                            // 2023-01-09
                            // if we skip SITEPUBLISH Historical data will be missed. if any other sync lost, 
                            // sync will try to publish regular data instead of historical and wont move forward.
                                continue;
                        }
                        // TryGetValue leaves header null when the type has no entry; the gathering
                        // method treats null like empty and skips the header check.
                        var header = string.Empty;
                        if (eventwithHeader.Count > 0) eventwithHeader.TryGetValue(currentEventName, out header);

                            _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Start gathering data for event {0}, EventTrackId = {1}.", currentEventName.ToUpper(), eventTrackId), true);
                            // The sequence is the list count plus one in both branches. For
                            // example, the first event gets 1, and after two events are added the
                            // next gets 3. Skipped rows add nothing, so sequences stay
                            // consecutive.
                            GatherEventData(unPublishedEvents.Count == 0 ? 1 : (unPublishedEvents.Count + 1), currentEventName, eventTrackId, currentEventReferenceCode,
                                currentEventTime, destinationPeer, eventData, siteCode, maxEventTrackId,header);
                            _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Data gathered for event {0}.", currentEventName.ToUpper()), true);

                            _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Creating event {0}...", currentEventName.ToUpper()), true);
                            // Created only after gathering succeeds, with the same sequence, row
                            // time and track id that went into the payload, so the event and its
                            // EventMetaData table agree.
                            eventToBePublished = DataExchangeEvent.Create(
                                currentEventName,
                                _peerManager.BasePeer,
                                destinationPeer,
                                currentEventName,
                                unPublishedEvents.Count == 0 ? 1 : (unPublishedEvents.Count + 1),
                                currentEventTime,
                                eventData,
                                eventTrackId);
                            _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Event {0} created.", currentEventName.ToUpper()), true);

                            // Adding here raises the count used for the next sequence.
                            unPublishedEvents.Add(eventToBePublished);
                            _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Event {0} enqueued successfully.", currentEventName.ToUpper()), true);
                    }
                    catch (Exception ex)
                        {
                            // Logs the row's identifying values and then rethrows. The rethrow
                            // keeps the original stack and ends Retrieve, so the caller gets no
                            // partial list.
                            var err = "UnpublishedEventsALMEREL: Error while gathering data data for EventTrackId: " + eventTrackId
                                + ", EventType : " + currentEventName
                                + ", EventTime : " + currentEventTime + ", RefCode: " + currentEventReferenceCode + ".";
                            _logger.Log(3, err, true);
                            _logger.LogError(ex);
                            success = false;
                            throw;
                        }
                    }
                    finally
                    {
                        // Runs after each row, not once after the loop.
                        if (success) _logger.Log(3, String.Format("UnpublishedEventsNPOS: Gathering data for {0} non-bulk event(s) successful.", nonBulkEvents.Tables[0].Rows.Count), true);
                        else _logger.Log(3, String.Format("UnpublishedEventsNPOS: Gathering data for {0} non-bulk event(s) unsuccessful.", nonBulkEvents.Tables[0].Rows.Count), true);
                        // Undoes the per-row increment even when the row was skipped or failed.
                        _logger.IndentLevel -= 1;
                    }
                }

                // Bulk events are built only outside site-publish mode.
                if (!SiteCodePublish)
                {
                    _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Start gathering data bulk events..."), true);

                    var success2 = true;
                    // objEventType holds one row per distinct bulk type, so each type yields one
                    // event covering all its pending rows.
                    foreach (DataRow currentEvent in objEventType.Rows)
                    {
                        // Declared outside the try so the catch can name the failed type.
                        var bulkEventName = string.Empty;
                        try
                        {
                            try
                            {
                                _logger.IndentLevel += 1;
                                
                                bulkEventName = DBValueToCLRConverter.ToString(currentEvent["EventType"], "");
                                var bulkEventData = new DataSet();
                                // Counts this type's pending bulk rows, which
                                // GatherEventDataInBulk requires the header data source to match
                                // exactly. For example, three pending rows of a type give 3.
                                var eventCountInTrack = bulkEvents.Tables[0].Select("EventType = '" + bulkEventName + "'").Length;
                            var header = string.Empty;
                            if (eventwithHeader.Count > 0) eventwithHeader.TryGetValue(bulkEventName, out header);

                            _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Start gathering data for bulk event {0}...", bulkEventName.ToUpper()), true);
                                // lastDataSendStatus is passed so a resend uses the query
                                // restricted to events that already have a send id.
                                GatherEventDataInBulk(bulkEventName, destinationPeer, bulkEventData, siteCode, maxEventTrackId, eventCountInTrack,header, lastDataSendStatus);
                                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Data gathered for bulk event {0}.", bulkEventName.ToUpper()), true);

                                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Creating bulk event {0}...", bulkEventName.ToUpper()), true);
                                // Bulk events carry track id -1 and the current time rather than
                                // one row's values, because one event covers every row of the
                                // type.
                                eventToBePublished = DataExchangeEvent.Create(
                                    bulkEventName,
                                    _peerManager.BasePeer,
                                    destinationPeer,
                                    bulkEventName,
                                    unPublishedEvents.Count == 0 ? 1 : (unPublishedEvents.Count + 1),
                                    DateTime.Now,
                                    bulkEventData,
                                    -1);
                                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Bulk event {0} created.", bulkEventName.ToUpper()), true);

                                unPublishedEvents.Add(eventToBePublished);
                                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Bulk event {0} enqueued successfully.", bulkEventName.ToUpper()), true);
                            }
                            catch (Exception ex)
                            {
                                var err = "UnpublishedEventsALMEREL: Error while gathering data for bulk event, EventType : " + bulkEventName;
                                _logger.Log(3, err, true);
                                _logger.LogError(ex);
                                // As in the non-bulk loop, the failure ends the whole call after
                                // logging.
                                success2 = false;
                                throw;
                            }
                        }
                        finally
                        {
                            // Runs after each type, not only once after the loop.
                            if (success2) _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Gathering data for {0} bulk event(s) successful.", objEventType.Rows.Count), true);
                            else _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Gathering data for {0} bulk event(s) unsuccessful.", objEventType.Rows.Count), true);
                            _logger.IndentLevel -= 1;
                        }
                    }
                }

                // Non-bulk events come first, then bulk events, numbered consecutively from 1.
                return unPublishedEvents;
            }
            finally
            {
                // Matches the increment at the start of the try.
                _logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Gets a data set with all the rows matching the given event from the database. 
        /// </summary>
        /// <param name="eventSequence">Order number for events being returned</param>
        /// <param name="eventType">event name</param>
        /// <param name="eventId">Event's code</param>
        /// <param name="eventRefCode">Reference code for the event in the event's source table</param>
        /// <param name="eventTime">Time the event was raised</param>
        /// <param name="destinationPeer">Destination peer</param>
        /// <param name="eventDataContainer">DataSet to hold the data for the retrieved data</param>
        private void GatherEventData(int eventSequence, string eventType, int eventId, string eventRefCode, DateTime eventTime, IPeer destinationPeer, DataSet eventDataContainer, int siteCode, int maxEventTrackId, string header)
        {
            // Fills eventDataContainer with one table per data source configured for the event
            // type, then appends EventMetaData. It throws BLLException when the type has no data
            // sources or when its header source returns no rows, and either exception ends
            // Retrieve.
            try
            {
                _logger.IndentLevel += 1;


                var eventDataSql = "";
                DataSet eventMetaData;
                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Getting event data sources for event type {0}...", eventType), true);
                // Single quotes in the type are doubled so the value stays one literal inside the
                // filter expression.
                var filterCriteria = string.Format("EventType = '{0}'", eventType.Replace("'", "''"));
                // Each returned row describes one data source: the columns to select
                // (SrcColumnList), the source table (SrcName), the column matched to the reference
                // code (SrcRefColumn) and the name of the result table (EventData).
                eventMetaData = _DAL.GetEventMetaData(null, new FilterCriteria(filterCriteria), new SortOrder("EventType"));

                // With no data sources nothing can be gathered, so the type counts as
                // misconfigured and the row fails.
                if (eventMetaData.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(3, string.Format("ERROR: NO EVENT DATA SOURCES (METADATA) FOUND FOR EVENT TYPE {0}. CONTACT SUPPORT.", eventType), true);
                    throw new BLLException(string.Format("No event data sources found for event type {0}", eventType));
                }

                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: {0} event data sources found. Start gathering data from event data sources...", eventMetaData.Tables[0].Rows.Count), true);
                try
                {
                    // Indents the per-source logs; the inner finally restores the level even if a
                    // source throws.
                    _logger.IndentLevel += 1;

                    foreach (DataRow eventDataRow in eventMetaData.Tables[0].Rows)
                    {
                        _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Gathering data from event data source '{0}'...", eventDataRow["EventData"]), true);

                        // These types select source rows by site only: the tracked event must have
                        // REFCODE '0', and the source reference column is not used. Every other
                        // type joins the source row whose SrcRefColumn equals the event's
                        // reference code.
                        if (eventType == "POLICYCHANGE" || eventType == "ENFORCEDVERSIONCHANGE" || eventType == "LOYALTYCONFIGCHANGE" || eventType == "MOPASSIGNCHANGE" || eventType == "PTCHEADASSIGNCHANGE" || eventType == "OPNSTOCK" || eventType == "WEBDBCONFIGURATIONCHANGE" || eventType == "SITERESETITEMGROUP" || eventType == "SMSTASKASSIGNCHANGE" || eventType == "MAILSERVERCHANGE" || eventType == "GSTRATECHANGE" ||  eventType == "EMRCONFIGCHANGE" || eventType == "APICONFIGCHANGE" || eventType == "GSTADDCESSCHANGE")
                        {
                            // Besides site and type, E.CODE = eventId pins the query to the one
                            // tracked event being gathered; if that event row no longer matches,
                            // the query returns no rows.
                            eventDataSql = "SELECT " + eventDataRow["SrcColumnList"] +
                                           " FROM " + eventDataRow["SrcName"] + " S, PSITE_EVENT E" +
                                           " WHERE S.SITE_CODE = E.ADMSITE_CODE" +
                                           " AND E.REFCODE = '0' AND E.ADMSITE_CODE =" + siteCode +
                                           " AND E.EVENTTYPE ='" + eventType.Replace("'", "''") + "' AND E.CODE = " + eventId;
                        }
                        else
                        {
                            // The reference code is quoted with doubled single quotes in both the
                            // E.REFCODE and the source column comparison. The metadata pieces are
                            // inserted as SQL text, unquoted.
                            eventDataSql = "SELECT " + eventDataRow["SrcColumnList"] + " FROM " +
                            eventDataRow["SrcName"] +
                            " S, PSITE_EVENT E WHERE S.SITE_CODE = E.ADMSITE_CODE AND (E.REFCODE = '" +
                            eventRefCode.Replace("'", "''") + "' AND S." + eventDataRow["SrcRefColumn"] + " = '" + eventRefCode.Replace("'", "''") +
                            "')" +
                            "  AND E.ADMSITE_CODE =" + siteCode + " AND E.EVENTTYPE ='" + eventType.Replace("'", "''") + "' AND E.CODE = " + eventId;
                        }

                        // The SQL is logged at level 4, apart from the level-3 progress lines.
                        _logger.Log(4, "UnpublishedEventsALMEREL: SQL to gather data from source...", true);
                        _logger.Log(4, eventDataSql, true);
                        // Copy detaches the result from the DataSet returned by GetData, because a
                        // DataTable that belongs to one DataSet cannot be added to another.
                        var eventData = _DAL.GetData(eventDataSql).Tables[0].Copy();
                        // The table name falls back to "Table" when EventData is null. Two sources
                        // with the same name make the later Tables.Add throw, since a DataSet
                        // rejects duplicate table names.
                        eventData.TableName = DBValueToCLRConverter.ToString(eventDataRow["EventData"], "Table");
                        var eventdataType = DBValueToCLRConverter.ToString(eventDataRow["EventData"], "");

                        // The header check applies only when both names are present.
                        if (!string.IsNullOrEmpty(eventdataType) && !string.IsNullOrEmpty(header))
                        {
                            // Names that differ only in case count as the same source.
                            if (header.ToUpper() == eventdataType.ToUpper())
                            {
                                // An empty header table fails the event. The container is emptied,
                                // which also drops tables from earlier sources, and the
                                // BLLException propagates through Retrieve.
                                if (eventData.Rows.Count == 0)
                                {
                                    eventDataContainer.Tables.Clear();
                                    _logger.Log(3, String.Format("UnpublishedEventsALMEREL: NO DATA FOUND IN THE HEADER TABLE FOR THIS EVENT. Data gathering not possible."), true);
                                    throw new BLLException(String.Format("No data found in the header table for this event. Data gathering not possible."));
                                }
                                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Data found in header table."), true);
                            }
                        }

                        // Empty non-header results are kept as empty tables with their columns, so
                        // the container still holds one table per configured source.
                        if (eventData.Rows.Count == 0) _logger.Log(3, String.Format("UnpublishedEventsALMEREL: WARNING: NO DATA FOUND FOR ABOVE SQL. BLANK TABLE BUILT."), true);
                        _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Data gathered successfully from data source."), true);

                        //Update the PivotReportLayout to include blob data for pivot and chart layout.
                        if (eventData.TableName == "PivotReportLayout")
                        {
                            // Each row's layout data is fetched by ParentLayoutId and written into
                            // LayoutData and ChartLayoutData. These columns are not added here, so
                            // the source column list must already return them.
                            foreach (DataRow currentRow in eventData.Rows)
                            {
                                var pivotLayoutId = DBValueToCLRConverter.ToInt(currentRow["ParentLayoutId"], 0);
                                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Gathering Layout data for layout {0}...", pivotLayoutId), true);
                                currentRow["LayoutData"] = _DAL.GetPivotLayoutData(pivotLayoutId);
                                currentRow["ChartLayoutData"] = _DAL.GetChartLayoutData(pivotLayoutId);

                            }
                        }

                        if (eventData.TableName == "ReportLayout")
                        {
                            // ReportLayout rows get a new byte[] LayoutData column. The source
                            // column list must not already return a column with that name, or
                            // Columns.Add throws.
                            var newCol = new DataColumn();
                            newCol.DataType = typeof(byte[]);
                            newCol.ColumnName = "LayoutData";
                            eventData.Columns.Add(newCol);

                            foreach (DataRow currentRow in eventData.Rows)
                            {
                                // The converter is given 0 as the fallback layout id.
                                var reportLayoutId = DBValueToCLRConverter.ToInt(currentRow["LayoutId"], 0);
                                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Gathering Report Layout data for report layout {0}...", reportLayoutId), true);
                                currentRow["LayoutData"] = _DAL.GetReportLayoutData(reportLayoutId);
                            }
                        }

                        // Tables enter the container in the order the metadata rows came back.
                        eventDataContainer.Tables.Add(eventData);
                        _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Event data source '{0}' added to event container (DataSet).", eventDataRow["EventData"]), true);
                    }
                }
                finally
                {
                    _logger.IndentLevel -= 1;
                }

                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Preparing EventMetaData..."), true);
                // EventMetaData is added last, after all data tables, and describes the event as
                // name/value pairs.
                var eventMetaDataTable = new DataTable("EventMetaData");

                // The columns are added without a type, so they default to string.
                eventMetaDataTable.Columns.Add("MetaData");
                eventMetaDataTable.Columns.Add("Value");

                eventMetaDataTable.Rows.Add("Sender", _peerManager.BasePeer.PeerCUID);
                eventMetaDataTable.Rows.Add("Receiver", destinationPeer.PeerCUID);

                eventMetaDataTable.Rows.Add("EventName", eventType);
                // Sequence matches the number passed to DataExchangeEvent.Create for the same
                // event.
                eventMetaDataTable.Rows.Add("Sequence", eventSequence);
                // EventTime is the tracked row's time, not the time of gathering.
                eventMetaDataTable.Rows.Add("EventTime", eventTime);

                eventDataContainer.Tables.Add(eventMetaDataTable);

                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Completed populating event data sources."), true);
            }
            finally
            {
                _logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Gets a data set with all the rows matching the given event from the database. 
        /// </summary>
        /// <param name="eventType">event name</param>
        /// <param name="destinationPeer">Destination Peer</param>
        /// <param name="bulkEventDataContainer">DataSet to hold the data for the retrieved data</param>
        private void GatherEventDataInBulk(string eventType, IPeer destinationPeer, DataSet bulkEventDataContainer, int siteCode, int maxEventTrackId, int eventCountInTrack, string header, int? lastDataSendStatus)
        {
            // Builds one DataSet for all pending rows of a bulk type. It holds one table per data
            // source, each with the source rows joined to every tracked event of that type up to
            // the cutoff, plus an EventMetaData table. It throws BLLException on missing metadata
            // or a header count mismatch.
            try
            {
                _logger.IndentLevel += 1;

                var eventDataSql = "";
                DataSet eventMetaData;

                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Getting event data sources for event type for bulk gathering of event data {0}...", eventType), true);
                // Uses the same escaping and metadata lookup as GatherEventData.
                var filterCriteria = string.Format("EventType = '{0}'", eventType.Replace("'", "''"));
                eventMetaData = _DAL.GetEventMetaData(null, new FilterCriteria(filterCriteria), new SortOrder("EventType"));

                if (eventMetaData.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(3, string.Format("ERROR: NO EVENT DATA SOURCES (METADATA) FOUND FOR EVENT TYPE {0}. CONTACT SUPPORT.", eventType), true);
                    throw new BLLException(string.Format("No event data sources found for event type {0}", eventType));
                }

                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: {0} event data sources found. Start bulk gathering of data from event data sources...", eventMetaData.Tables[0].Rows.Count), true);

                // Unlike GatherEventData, this loop adds no indent step, so per-source logs stay
                // at the method's level.
                foreach (DataRow eventDataRow in eventMetaData.Tables[0].Rows)
                {
                    // A resend request adds a DXSendId IS NOT NULL condition, limiting the rows to
                    // tracked events that already carry a send id. Otherwise every tracked event
                    // of the type up to the cutoff is read.
                    if (lastDataSendStatus == DXStatus.RESEND)
                    {
                        _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Gathering data from event data source after resend request '{0}'...", eventDataRow["EventData"]), true);
                        // All rows of the type are selected at once, joining each event's REFCODE
                        // to the source reference column. For example, a cutoff of 120 takes every
                        // tracked code up to and including 120 for this type and site.
                        eventDataSql = "SELECT " + eventDataRow["SrcColumnList"] +
                            " FROM " + eventDataRow["SrcName"] + " S, PSITE_EVENT E" +
                            " WHERE S.SITE_CODE = E.ADMSITE_CODE" +
                            " AND E.REFCODE = S." + eventDataRow["SrcRefColumn"] +
                            " AND E.ADMSITE_CODE =" + siteCode +
                            " AND E.EventType = '" + eventType.Replace("'", "''") + "' AND E.CODE <= " + maxEventTrackId +
                            " AND DXSendId IS NOT NULL";
                    }
                    else
                    {
                        _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Gathering data from event data source '{0}'...", eventDataRow["EventData"]), true);
                        eventDataSql = "SELECT " + eventDataRow["SrcColumnList"] + " FROM " +
                        eventDataRow["SrcName"] +
                        " S, PSITE_EVENT E WHERE S.SITE_CODE = E.ADMSITE_CODE" +
                        " AND E.REFCODE = S." + eventDataRow["SrcRefColumn"] +
                        " AND E.ADMSITE_CODE =" + siteCode +
                        " AND E.EventType = '" + eventType.Replace("'", "''") + "' AND E.CODE <= " + maxEventTrackId;
                    }
                    _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Gathering data...\n"), true);
                    // Copied for the same reason as in GatherEventData: the table must leave
                    // GetData's DataSet before it can be added to the container.
                    var eventData = _DAL.GetData(eventDataSql).Tables[0].Copy();
                    eventData.TableName = DBValueToCLRConverter.ToString(eventDataRow["EventData"], "Table");
                    var eventdataType = DBValueToCLRConverter.ToString(eventDataRow["EventData"], "");

                    // The header data must match the number of events in the track,
                    // otherwise the whole site could go out of sync.
                    if (!string.IsNullOrEmpty(header) && !string.IsNullOrEmpty(eventdataType))
                    {
                        if (header.ToUpper() == eventdataType.ToUpper())
                        {
                            // For example, 3 pending rows but 2 header rows fail the event: the
                            // container is cleared and the exception aborts Retrieve.
                            if (eventCountInTrack != eventData.Rows.Count)
                            {
                                bulkEventDataContainer.Tables.Clear();
                                _logger.Log(3, $"UnpublishedEventsALMEREL: MISMATCH FOUND. Event Name = '{eventType}'.Event count = {eventCountInTrack} and event data row count {eventData.Rows.Count}. Skiping data gathering.", true);
                                throw new BLLException(String.Format("Mismatch found in event count and event data row count. Event data gathering not possible."
                                    + Environment.NewLine + "Event Name = '{0}'. Event count= {1}. Event data row count = {2}.", eventType, eventCountInTrack, eventData.Rows.Count));
                            }
                            _logger.Log(3, $"UnpublishedEventsALMEREL: EVENT COUNT MATCHED. Event count = {eventCountInTrack} and event data row count {eventData.Rows.Count}.", true);
                        }
                    }

                    // Empty non-header tables are still added, keeping one table per source.
                    if (eventData.Rows.Count == 0) _logger.Log(3, String.Format("\nUnpublishedEventsALMEREL: WARNING: NO DATA FOUND FOR ABOVE SQL. BLANK TABLE BUILT."), true);
                    else _logger.Log(3, String.Format("\nUnpublishedEventsALMEREL: Bulk Data gathered successfully from data source."), true);

                    // The same duplicate-name rule as in GatherEventData applies to these table
                    // names.
                    bulkEventDataContainer.Tables.Add(eventData);
                    _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Event data source '{0}' added to event container (DataSet).", eventDataRow["EventData"]), true);
                }

                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Preparing EventMetaData..."), true);
                // Same layout as the non-bulk EventMetaData table but without a Sequence row, and
                // the time is the moment of gathering.
                var eventMetaDataTable = new DataTable("EventMetaData");

                eventMetaDataTable.Columns.Add("MetaData");
                eventMetaDataTable.Columns.Add("Value");
                eventMetaDataTable.Rows.Add("Sender", _peerManager.BasePeer.PeerCUID);
                eventMetaDataTable.Rows.Add("Receiver", destinationPeer.PeerCUID);
                eventMetaDataTable.Rows.Add("EventName", eventType);
                eventMetaDataTable.Rows.Add("EventTime", DateTime.Now);

                bulkEventDataContainer.Tables.Add(eventMetaDataTable);

                _logger.Log(3, String.Format("UnpublishedEventsALMEREL: Completed populating event data sources."), true);
            }
            finally
            {
                // Matches the increment at the top of the try.
                _logger.IndentLevel -= 1;
            }
        }


        #endregion

    }
}
