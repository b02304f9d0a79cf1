/*
 * Gathers the events still unpublished for one destination peer and wraps each in a data exchange
 * event whose DataSet carries the tracked source rows. Retrieve marks committed events, fixes a
 * maximum event track id, then builds one event per non-bulk row through GatherEventData and one
 * event per distinct bulk event type through GatherEventDataInBulk. Both gatherers read per-type
 * source metadata, run one query per source, validate the type's header table named in
 * MDEVENTTYPE, and finish with an EventMetaData table. Each method that raises the logger indent
 * level lowers it in a finally block, keeping it balanced when errors are rethrown.
 */
namespace Common.DataSync.Business
{
    using System;
    using System.Data;
    using System.IO;
    using System.Collections.Generic;
    using VeldeBex.Core;
    using Ionic.Zip;
    using Common.Types.DataSync;
    using Microsoft.Practices.Unity;
    using VeldeBex;

    public class UnpublishedEventsNPOS : IUnpublishedEvents
    {
        private IDataSyncDataAccess _DAL;
        private IPeerManager _peerManager;
        private ILogger _logger;

        /// <summary>
        /// All three collaborators come from the Unity container, so IDataSyncDataAccess,
        /// IPeerManager and ILogger must be registered there before this class is constructed.
        /// </summary>
        public UnpublishedEventsNPOS()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncDataAccess>();
            _peerManager = VeldeBex.Unity.Instance.Resolve<IPeerManager>();
            _logger = VeldeBex.Unity.Instance.Resolve<ILogger>();
        }

        /// <summary>
        /// Returns all non-bulk events in fetch order followed by one event per bulk type.
        /// maxEventTrackId is set once, after committed events are marked, and that same value
        /// scopes both fetches and the bulk gatherer's query. A failure in any row is logged and
        /// rethrown, so the caller gets either the complete list or an exception.
        /// </summary>
        public List<IDataExchangeEvent> Retrieve(ISession currentSession, IPeer destinationPeer, out int maxEventTrackId, int? lastDataSendStatus)
        {
            // The indent raised just inside this try is lowered by the outer finally, however the
            // method exits.
            try
            {
                //Detail   indentation initialization
                _logger.IndentLevel += 1;

                //Data set for result
                List<IDataExchangeEvent> eventList = new List<IDataExchangeEvent>();

                //Initialize data sets
                DataSet resultSet = null;
                DataSet resultBulkSet = null;

                //Get the table for further usage
                DataTable resultBulkSetTable = new DataTable();

                //Mark as commited the ones with already sent data. 
                _DAL.MarkCommittedEvents(currentSession.SessionID, lastDataSendStatus);

                //Get the Max Event Track ID for the data fetching scoping
                maxEventTrackId = _DAL.GetMaxEventTrackId(lastDataSendStatus);

                //Logging
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Maximum Event Track Id for gathering data is {maxEventTrackId}.", true);
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Starting fetching unpublished events for {destinationPeer.PeerName}...", true);

                //Fetch non bulk events. 
                resultSet = _DAL.GetUnpublishedNonBulkEvents(destinationPeer.PeerCUID, maxEventTrackId, currentSession.SessionID, lastDataSendStatus);

                //Fetch bulk events
                resultBulkSet = _DAL.GetUnpublishedBulkEvents(destinationPeer.PeerCUID, maxEventTrackId, currentSession.SessionID, lastDataSendStatus);

                //Logging
                if (resultSet.Tables[0].Rows.Count == 0)
                    _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: No non-bulk events found for {destinationPeer.PeerName}.", true);
                else
                    _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: {resultSet.Tables[0].Rows.Count} non-bulk events found for {destinationPeer.PeerName}.", true);

                //Logging and unique list preparation.
                if (resultBulkSet.Tables[0].Rows.Count == 0)
                    _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: No bulk events found for {destinationPeer.PeerName}.", true);
                else
                {
                    // ToTable(true, "EventType") keeps one row per distinct event type, e.g. bulk
                    // rows of types A, A, B give two rows, A and B; the full resultBulkSet is kept
                    // for counting rows per type.
                    resultBulkSetTable = resultBulkSet.Tables[0].DefaultView.ToTable(true, "EventType");
                    _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: {resultBulkSetTable.Rows.Count} bulk event(s) found for {destinationPeer.PeerName}...", true);
                }

                //Var prep
                string eventType = "";
                // Declared outside the loop so the catch block can report the event being
                // processed; if a row fails before these are set, they still hold the previous
                // row's values or these initial ones.
                string eventRefCode = "";
                int eventTrackId = -1;
                DateTime eventTime = DateTime.Now;
                // Loads, for every event type, the name of its header source table; the gatherers
                // use it to reject events whose header data is missing or, for bulk events, whose
                // row count does not match.
                string selectStatement = $"SELECT SYS_EVENTTYPE, HEADERDATA FROM MDEVENTTYPE";
                DataSet headerSet = _DAL.GetData(selectStatement);
                Dictionary<string, string> headerDictionary = new Dictionary<string, string>();
                 
                //adding event header information in mdEventType to dictionary
                if(headerSet.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in headerSet.Tables[0].Rows)
                    {
                        var eventTypes = DBValueToCLRConverter.ToString(dr["SYS_EVENTTYPE"], "");
                        var dataHeader = DBValueToCLRConverter.ToString(dr["HEADERDATA"], "");
                        // Add throws on a repeated SYS_EVENTTYPE value, which aborts Retrieve
                        // before any event is built.
                        headerDictionary.Add(eventTypes, dataHeader);
                    }
                }

                //Logging
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Start gathering data for non-bulk events...", true);
                // Stays true until a row fails; the finally block reads it to choose between the
                // success and failure summary.
                bool isReadSuccessfulNonBulk = true;

                //Populate and enqueue the event container with data (Not Bulk)
                foreach (DataRow dr in resultSet.Tables[0].Rows)
                {
                    // Each row becomes one event whose sequence, passed both to GatherEventData
                    // and to DataExchangeEvent.Create, is eventList.Count + 1 under either branch
                    // of the conditional, e.g. 1 for the first row and 3 after two events were
                    // added.
                    try
                    {
                        //Detail   indentation
                        _logger.IndentLevel += 1;

                        //Retrieve information from the fetched table.
                        eventType = DBValueToCLRConverter.ToString(dr["EventType"], "");
                        eventTrackId = DBValueToCLRConverter.ToInt(dr["EventTrackId"], 0);
                        eventRefCode = DBValueToCLRConverter.ToString(dr["RefCode"], "");
                        // DateTime.Now is the fallback for EventTime; the resulting time goes into
                        // both the event and its metadata table.
                        eventTime = DBValueToCLRConverter.ToDateTime(dr["EventTime"], DateTime.Now);

                        //Container for collected data
                        DataSet eventDataContainer = new DataSet();

                        // get event Header value from dictionary
                        string header = string.Empty;
                        // TryGetValue sets header to null when the type has no entry, and
                        // GatherEventData then skips the header check for this event.
                        if (headerDictionary.Count > 0)
                            headerDictionary.TryGetValue(eventType, out header);

                        //Logging
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Start gathering data for event {eventType.ToUpper()}, EventTrackId = {eventTrackId}.", true);

                        //Gather the data
                        GatherEventData(eventList.Count == 0 ? 1 : eventList.Count + 1, eventType, eventTrackId, eventRefCode, eventTime, destinationPeer, eventDataContainer, maxEventTrackId, header);

                        //Logging
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Data gathered for event {eventType.ToUpper()}.", true);
                        // The event created next takes the base peer as sender and carries this
                        // row's track id, unlike bulk events which use -1.
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Creating event {eventType.ToUpper()}...", true);

                        //Create the event
                        IDataExchangeEvent extractedEvent = DataExchangeEvent.Create(
                                eventType,
                                _peerManager.BasePeer,
                                destinationPeer,
                                eventType, eventList.Count == 0 ? 1 : eventList.Count + 1,
                                eventTime,
                                eventDataContainer,
                                eventTrackId);

                        //Logging
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Event {eventType.ToUpper()} created.", true);

                        //Enqueue into the hold 
                        eventList.Add(extractedEvent);

                        //Logging
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Event {eventType.ToUpper()} enqueued successfully.", true);
                    }
                    catch (Exception error)
                    {
                        //Reset Sentinel.
                        isReadSuccessfulNonBulk = false;

                        //Log the error. 
                        string userMessage = $"UnpublishedEventsNPOS: Error while gathering data data for EventTrackId: {eventTrackId}, EventType : {eventType}, EventTime : {eventTime}, RefCode: {eventRefCode}.";
                        // Rethrowing ends the whole retrieval, so events already gathered are
                        // discarded and the caller gets no partial list.
                        _logger.Log(DebugSeverityLevels.Debug3, userMessage, true);
                        _logger.LogError(error);

                        //Throw error back.
                        throw;
                    }
                    finally
                    {
                        // Runs after every row, success or failure, and undoes the indent raised
                        // at the start of that row.
                        if (isReadSuccessfulNonBulk)
                            _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Gathering data for {resultSet.Tables[0].Rows.Count} non-bulk event(s) successful.", true);
                        else
                            _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Gathering data for {resultSet.Tables[0].Rows.Count} non-bulk event(s) unsuccessful.", true);

                        //Detail   indentation
                        _logger.IndentLevel -= 1;
                    }
                }

                //Logging
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Start gathering data for bulk events...", true);
                // resultBulkSetTable is still the empty table created earlier when no bulk rows
                // were found, so the loop below then does nothing; otherwise it runs once per
                // distinct type, so all tracked events of one type travel in a single event.
                bool isReadSuccessfulBulk = true;

                //Populate and enqueue the event container with data (Bulk)
                foreach (DataRow dr in resultBulkSetTable.Rows)
                {
                    // Declared before the try so the catch can name the type that failed.
                    string eventTypeBulk = string.Empty;

                    // The rows of this type in the full resultBulkSet are counted with a
                    // quote-escaped Select, e.g. 2 for A in the A, A, B case, and
                    // GatherEventDataInBulk checks that count against the header rows it reads.
                    try
                    {
                        //Detail   indentation
                        _logger.IndentLevel += 1;

                        //Retrieve information from the fetched table.
                        eventTypeBulk = DBValueToCLRConverter.ToString(dr["EventType"], "");

                        //Container for collected data
                        DataSet eventBulkDataContainer = new DataSet();

                        //Get count of the given event type in that track. 
                        int eventCountInTrack = resultBulkSet.Tables[0].Select("EventType = '" + eventTypeBulk.Replace("'", "''") + "'").Length;

                        // get event Header value from dictionary
                        string header = string.Empty;
                        if (headerDictionary.Count > 0)
                            headerDictionary.TryGetValue(eventTypeBulk, out header);

                        //Logging
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Start gathering data for bulk event {eventTypeBulk.ToUpper()}...", true);

                        //Gather the data
                        GatherEventDataInBulk(eventTypeBulk, destinationPeer, eventBulkDataContainer, maxEventTrackId, eventCountInTrack, header);

                        //Logging
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Data gathered for bulk event {eventTypeBulk.ToUpper()}.", true);
                        // The bulk event created next gets the current time and track id -1
                        // instead of a single track's values, and its sequence continues after the
                        // non-bulk events, e.g. 3 after two.
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Creating bulk event {eventTypeBulk.ToUpper()}...", true);

                        //Create Bulk event now after collection of all data of that bulk event of same type. 
                        IDataExchangeEvent bulkExtractedEvent = DataExchangeEvent.Create(
                                eventTypeBulk,
                                _peerManager.BasePeer,
                                destinationPeer,
                                eventTypeBulk,
                                eventList.Count == 0 ? 1 : eventList.Count + 1,
                                DateTime.Now,
                                eventBulkDataContainer,
                                -1);

                        //Logging
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Bulk event {eventTypeBulk.ToUpper()} created.", true);

                        //Enqueue
                        eventList.Add(bulkExtractedEvent);

                        //Logging
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Bulk event {eventTypeBulk.ToUpper()} enqueued successfully.", true);
                    }
                    catch (Exception error)
                    {
                        //Reset Sentinel.
                        isReadSuccessfulBulk = false;

                        //Log the error. 
                        string userMessage = $"UnpublishedEventsNPOS: Error while gathering data for bulk event, EventType : {eventTypeBulk}";
                        // As in the non-bulk loop, rethrowing discards every event gathered so
                        // far.
                        _logger.Log(DebugSeverityLevels.Debug3, userMessage, true);
                        _logger.LogError(error);

                        //Throw error back.
                        throw;
                    }
                    finally
                    {
                        if (isReadSuccessfulBulk)
                            _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Gathering data for {resultBulkSetTable.Rows.Count} bulk event(s) successful.", true);
                        else
                            _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Gathering data for {resultBulkSetTable.Rows.Count} bulk event(s) unsuccessful.", true);

                        //Detail   indentation
                        _logger.IndentLevel -= 1;
                    }
                }

                //Result
                return eventList;
            }
            finally
            {
                //Detail   indentation releasing
                _logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Fills eventDataContainer with one table per metadata source row of this event type, then
        /// an EventMetaData table. If an exception leaves this method, earlier tables may remain in
        /// the container, except after a failed header check, which clears it first.
        /// </summary>
        private void GatherEventData(int eventSequence, string eventType, int eventId, string eventRefCode, DateTime eventTime, IPeer destinationPeer, DataSet eventDataContainer, int maxEventTrackId, string header)
        {
            try
            {
                //Detail   indentation
                _logger.IndentLevel += 1;

                //Temporary variables
                string selectStatement = "";

                //Var Prep
                DataSet eventSrcNames = null;

                //Ouput Message
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Getting event data sources for event type {eventType}...", true);

                //Get the data                
                string filter = $"EventType = '{eventType?.Replace("'", "''")}'";
                // Source rows come back filtered to this event type, and their order becomes the
                // order of tables in the container; a type without any source metadata cannot be
                // packaged, so the check below throws before anything is added.
                eventSrcNames = _DAL.GetEventMetaData(null, new FilterCriteria(filter), new SortOrder("EventType"));

                //When no event data sources (metadata) are found, log error and throw. 
                if (eventSrcNames.Tables[0].Rows.Count == 0)
                {
                    //Log the error.
                    _logger.Log(DebugSeverityLevels.Debug3, $"ERROR: NO EVENT DATA SOURCES (METADATA) FOUND FOR EVENT TYPE {eventType}. CONTACT SUPPORT.", true);

                    //Throw error back.
                    throw new BLLException($"No event data sources found for event type {eventType}");
                }

                //Ouput Message
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: {eventSrcNames.Tables[0].Rows.Count} event data sources found. Start gathering data from event data sources...", true);

                //Gather data using event sources
                foreach (DataRow dr in eventSrcNames.Tables[0].Rows)
                {
                    // SrcColumnList, SrcName and SrcRefColumn come from metadata and enter the SQL
                    // as written, while the ref code and type are quoted with doubled quotes. A
                    // track with REFCODE '0' takes every source row, otherwise only rows whose ref
                    // column equals the event's ref code, and both cases are limited to track ID
                    // eventId.
                    _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Gathering data from event data source '{dr["EventData"]}'...\n", true);

                    //Get a copy of the data. 
                    selectStatement = $"SELECT {dr["SrcColumnList"]} FROM {dr["SrcName"]} S, EventTrack E WHERE (E.REFCODE = '0' OR (E.REFCODE = '{eventRefCode?.Replace("'", "''")}' AND S.{dr["SrcRefColumn"]} = '{eventRefCode?.Replace("'", "''")}')) AND E.SYS_EventType = '{eventType?.Replace("'", "''")}' AND E.ID = {eventId}";
                    // Copy detaches the rows from the DataSet returned by GetData, because a
                    // DataTable can belong to only one DataSet. The copy is named from EventData,
                    // or "Table" when that is null, and Tables.Add rejects a duplicate name, so
                    // each source of a type needs its own EventData value.
                    DataTable eventDataTable = _DAL.GetData(selectStatement).Tables[0].Copy();

                    //Provide table name with the defined name in metadata.
                    eventDataTable.TableName = DBValueToCLRConverter.ToString(dr["EventData"], "Table");

                    //Header check for empty data sets
                    string headerTable = DBValueToCLRConverter.ToString(dr["EventData"], "");
                    // The header source is the one whose EventData matches the type's HEADERDATA
                    // value, compared case-insensitively through ToUpper; an empty or missing
                    // header skips this check.
                    if (!String.IsNullOrEmpty(header) && !(String.IsNullOrEmpty(headerTable)))
                    {
                        if (header.ToUpper() == headerTable.ToUpper())
                        {
                            // An empty header result fails the whole event: tables added by
                            // earlier sources are cleared and the exception ends Retrieve, whereas
                            // non-header sources may come back empty and are still added as blank
                            // tables.
                            if (eventDataTable.Rows.Count == 0)
                            {
                                //Clear the received data. 
                                eventDataContainer.Tables.Clear();

                                //Ouput Message
                                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: NO DATA FOUND IN THE HEADER TABLE FOR THIS EVENT. Data gathering not possible for '{eventType}' event", true);

                                //Throw error back.
                                throw new BLLException($"No data found in the header table for this event. Data gathering not possible for '{eventType}' event");
                            }
                            else
                            {
                                //Ouput Message
                                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Data found in header table.", true);
                            }                           
                        }
                    }

                    //Message based on number of rows.
                    if (eventDataTable.Rows.Count == 0)
                        _logger.Log(DebugSeverityLevels.Debug3, $"\nUnpublishedEventsNPOS: WARNING: NO DATA FOUND FOR ABOVE SQL. BLANK TABLE BUILT.", true);
                    else
                        _logger.Log(DebugSeverityLevels.Debug3, $"\nUnpublishedEventsNPOS: Data gathered successfully from data source.", true);

                    //Add the table to the event DataSet
                    eventDataContainer.Tables.Add(eventDataTable);

                    //Ouput Message
                    _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Event data source '{dr["EventData"]}' added to event container (DataSet).", true);
                }

                //Add Event meta-data
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Preparing EventMetaData...", true);

                //Create container
                DataTable eventMetaDataTable = new DataTable("EventMetaData");
                // Columns added by name alone have type string, so the Sequence number and
                // EventTime are stored in string form; the Sender row reads BasePeer.PeerCUID, so
                // a base peer must exist at this point.
                eventMetaDataTable.Columns.Add("MetaData");
                eventMetaDataTable.Columns.Add("Value");

                //Addition of the above data into thte collection.
                eventMetaDataTable.Rows.Add(new object[] { "Sender", _peerManager.BasePeer.PeerCUID });
                eventMetaDataTable.Rows.Add(new object[] { "Receiver", destinationPeer.PeerCUID });
                eventMetaDataTable.Rows.Add(new object[] { "EventName", eventType });
                eventMetaDataTable.Rows.Add(new object[] { "Sequence", eventSequence });
                eventMetaDataTable.Rows.Add(new object[] { "EventTime", eventTime });

                //Adding to the collection
                eventDataContainer.Tables.Add(eventMetaDataTable);
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Completed populating event data sources.", true);

            }
            finally
            {
                //Detail   indentation releasing
                _logger.IndentLevel -= 1;
            }

        }

        /// <summary>
        /// Bulk counterpart of GatherEventData: one query per source returns rows for all tracked
        /// events of the type up to maxEventTrackId, and the header source's row count must equal
        /// eventCountInTrack.
        /// </summary>
        private void GatherEventDataInBulk(string eventType, IPeer destinationPeer, DataSet bulkEventDataContainer, int maxEventTrackId, int eventCountInTrack, string header)
        {
            try
            {
                //Detail   indentation
                _logger.IndentLevel += 1;

                //Temporary variables
                string selectStatement = "";

                //Ouput Message
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Getting event data sources for event type for bulk gathering of event data {eventType}...", true);


                string filter = $"EventType = '{eventType?.Replace("'", "''")}'";

                // Get event source of the incoming event type. 
                DataSet eventSrcNames = _DAL.GetEventMetaData(null, new FilterCriteria(filter), new SortOrder("EventType"));

                //When no event data sources (metadata) are found, log error and throw. 
                if (eventSrcNames.Tables[0].Rows.Count == 0)
                {
                    //Log the error.
                    _logger.Log(DebugSeverityLevels.Debug3, $"ERROR: NO EVENT DATA SOURCES (METADATA) FOUND FOR EVENT TYPE {eventType}. CONTACT SUPPORT.", true);

                    //Throw error back.
                    throw new BLLException($"No event data sources found for event type {eventType}");
                }

                //Ouput Message
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: {eventSrcNames.Tables[0].Rows.Count} event data sources found. Start bulk gathering of data from event data sources...", true);

                //Gather data using event sources
                foreach (DataRow dr in eventSrcNames.Tables[0].Rows)
                {
                    // The query below joins each track to source rows by REFCODE, so a single
                    // query covers every tracked event of this type with ID at most
                    // maxEventTrackId; there is no REFCODE '0' case here.
                    _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Gathering data from event data source '{dr["EventData"]}'...", true);

                    //Get a copy of the data. 
                    selectStatement = $"SELECT {dr["SrcColumnList"]} FROM {dr["SrcName"]} S, EventTrack E WHERE E.REFCODE = S.{dr["SrcRefColumn"]} AND E.SYS_EventType = '{eventType?.Replace("'", "''")}' AND E.ID <= {maxEventTrackId}";

                    //Logging 
                    _logger.Log(DebugSeverityLevels.Debug4, $"UnpublishedEventsNPOS: SQL to gather data in bulk from source...", true);
                    // The full SQL is logged at Debug4, separate from the Debug3 progress
                    // messages.
                    _logger.Log(DebugSeverityLevels.Debug4, selectStatement, true);

                    //Logging
                    _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Gathering data...", true);
                    // Copied for the same reason as in GatherEventData, so the table can be added
                    // to the bulk container.
                    DataTable eventDataTable = _DAL.GetData(selectStatement).Tables[0].Copy();

                    //Provide table name with the defined name in metadata.
                    eventDataTable.TableName = DBValueToCLRConverter.ToString(dr["EventData"], "Table");

                    //Header check for empty data sets
                    string headerTable = DBValueToCLRConverter.ToString(dr["EventData"], "");
                    if (!String.IsNullOrEmpty(header) && !(String.IsNullOrEmpty(headerTable)))
                    {
                        if (header.ToUpper() == headerTable.ToUpper())
                        {
                            // Header rows must equal the number of tracked events of this type,
                            // e.g. 3 bulk tracks with 2 header rows clears the container and
                            // throws; 3 and 3 passes.
                            if (eventCountInTrack != eventDataTable.Rows.Count)
                            {
                                //Clear the received data. 
                                bulkEventDataContainer.Tables.Clear();

                                //Ouput Message
                                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: MISMATCH FOUND. Event Name = '{eventType}'." + 
                                                                        $"Event count = {eventCountInTrack} and event data row count {eventDataTable.Rows.Count} Skiping data gathering.", true);

                                //Throw error back.
                                throw new BLLException($"Mismatch found in event count and event data row count. Event data gathering not possible." + Environment.NewLine +
                                                       $"Event Name = '{eventType}'. Event count = {eventCountInTrack}. Event data row count = {eventDataTable.Rows.Count}.");
                            }
                            else
                            {
                                //Ouput Message
                                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: EVENT COUNT MATCHED. Event count = {eventCountInTrack} and event data row count {eventDataTable.Rows.Count}.", true);
                            }                          
                        }
                    }

                    //Message based on number of rows.
                    if (eventDataTable.Rows.Count == 0)
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: WARNING: NO DATA FOUND FOR ABOVE SQL. BLANK TABLE BUILT.", true);
                    else
                        _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Bulk Data gathered successfully from data source.", true);

                    //Add the table to the event DataSet
                    bulkEventDataContainer.Tables.Add(eventDataTable);

                    //Ouput Message
                    _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Event data source '{dr["EventData"]}' added to event container (DataSet).", true);                   
                }

                //Add Event meta-data
                _logger.Log(DebugSeverityLevels.Debug3, $"UnpublishedEventsNPOS: Preparing EventMetaData...", true);

                //Create container
                DataTable eventMetaDataTable = new DataTable("EventMetaData");
                // Unlike the non-bulk metadata there is no Sequence row, and EventTime is the
                // current time rather than a track's time.
                eventMetaDataTable.Columns.Add("MetaData");
                eventMetaDataTable.Columns.Add("Value");

                //Addition of the above data into thte collection.
                eventMetaDataTable.Rows.Add(new object[] { "Sender", _peerManager.BasePeer.PeerCUID });
                eventMetaDataTable.Rows.Add(new object[] { "Receiver", destinationPeer.PeerCUID });
                eventMetaDataTable.Rows.Add(new object[] { "EventName", eventType });
                eventMetaDataTable.Rows.Add(new object[] { "EventTime", DateTime.Now });

                //Adding to the collection
                bulkEventDataContainer.Tables.Add(eventMetaDataTable);
            }
            finally
            {
                //Detail   indentation releasing
                _logger.IndentLevel -= 1;
            }

        }

        /// <summary>
        /// Creates or overwrites zipFileName and writes the bytes; closing the BinaryWriter also
        /// closes the FileStream beneath it.
        /// </summary>
        private void WriteToZipFile(byte[] bytes, string zipFileName)
        {
            FileStream fs = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(bytes);
            bw.Close();
        }

        private void ExtractZipFile(string zipFile, string extractLocation)
        {
            // The zip is read from the parent folder of extractLocation: with extractLocation
            // C:\Data\In, the archive is read from C:\Data\<zipFile> and extracted into
            // C:\Data\In. A location without a backslash makes LastIndexOf return -1 and Substring
            // throw ArgumentOutOfRangeException.
            string tempLocation = extractLocation.Substring(0, extractLocation.LastIndexOf("\\"));
            string fileLocation = Path.Combine(tempLocation, zipFile);

            using (ZipFile zip = ZipFile.Read(fileLocation))
            {
                // Existing files in the target are replaced without prompting.
                zip.ExtractAll(extractLocation, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Deletes baseDir and everything below it. Attributes are reset and read-only flags
        /// cleared first, deepest folders first, because a recursive delete fails on read-only
        /// entries; each child call removes its own folder before the parent's Delete(true) runs.
        /// </summary>
        private void DeleteFolderRecursive(DirectoryInfo baseDir)
        {
            baseDir.Attributes = FileAttributes.Normal;
            foreach (var childDir in baseDir.GetDirectories())
                this.DeleteFolderRecursive(childDir);

            foreach (var file in baseDir.GetFiles())
                file.IsReadOnly = false;

            baseDir.Delete(true);
        }
    }
}
