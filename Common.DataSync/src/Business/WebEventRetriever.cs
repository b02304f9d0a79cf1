/*
 * Reads the queue of pending web events, then gathers each distinct event type's source data into
 * its own DataSet, keyed by WebEvent. Event metadata rows name the source tables and join columns
 * for each type, so GatherEventData builds one join query per metadata row against
 * PSITE_WEB_EVENT. Retrieve fixes the highest queued event code once and passes it down, and every
 * gather query is capped by it, so events queued while this runs are left out. A failure while
 * gathering any one type is logged and rethrown, so the caller gets either data for every type or
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Transactions;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using VeldeBex.EventBroker;
using System.Data.SqlClient;
using Common.Types.DataSync;
using SortOrder = VeldeBex.Core.SortOrder;

namespace Common.DataSync.Business
{
    public class WebEventRetriever : IWebEventRetriever
    {
        IDataSyncDataAccess _DAL;
        IPeerManager _peerManager;
        ILogger _logger;
        IWebEventUpdater _webDBUpdater;
        bool _localStatusUpdated;
        bool _webStatusUpdated;

        /// <summary>
        /// Resolves data access, peer manager and logger from the Unity container, so all three
        /// must be registered before a retriever is created.
        /// </summary>
        public WebEventRetriever()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncDataAccess>();
            _peerManager = Unity.Instance.Resolve<IPeerManager>();
            _logger = Unity.Instance.Resolve<ILogger>();
        }

        /// <summary>
        /// Returns an empty dictionary with maxEventCode 0 when the queue is empty. Otherwise it
        /// returns one entry per distinct EventType, each DataSet holding one table per metadata
        /// source. maxEventCode is the highest Code in this read and is the cap applied to every
        /// gather query.
        /// </summary>
        public Dictionary<WebEvent, DataSet> Retrieve(out int maxEventCode)
        {
            Dictionary<WebEvent, DataSet> events = new Dictionary<WebEvent, DataSet>();
            maxEventCode = 0;

            try
            {
                _logger.IndentLevel++;

                _logger.Log(LogLevel.VERBOSE, $"WebEventRetriever: Retrieving events for web...", true);

                // The CASE gives each listed event type a fixed rank, so rows come back grouped by
                // that rank and by Code within a type. For example, a CUSTOMERADDWEB row (9) sorts
                // after every GVCHANGEWEB row (8). Types not in the list get a null Seq.
                string query = "select event.*, (case when EventType = 'BENEFITADDWEB' Then 1 " +
                                                    "when EventType = 'BENEFITCHANGEWEB' Then 2 " +
                                                    "when EventType = 'CARDISSUEWEB' Then 3 " +
                                                    "when EventType = 'CARDINFOCHANGEWEB' Then 4 " +
                                                    "when EventType = 'CARDDISBENEFITCHANGEWEB' Then 5 " +
                                                    "when EventType = 'CARDPNTBENEFITCHANGEWEB' Then 6 " +
                                                    "when EventType = 'GVISSUEWEB' Then 7 " +
                                                    "when EventType = 'GVCHANGEWEB' Then 8 " +
                                                    "when EventType = 'CUSTOMERADDWEB' Then 9 " +
                                                    "when EventType = 'CUSTOMERCHANGEWEB' Then 10 " +
                                                    "when EventType = 'CNUPLOADWEB' Then 11 " +
                                                    "when EventType = 'CNUPDATEWEB' Then 12 " +
                                                    "when EventType = 'CNVOIDWEB' Then 13 " +
                                                    "end) Seq from psite_web_event event order by seq, code";
                DataSet dstEvents = _DAL.GetUnpublishedEvents_Web(query);

                DataTable dtDistinctEvents = null;

                // An empty queue returns before maxEventCode is computed, leaving it at 0 and the
                // dictionary empty.
                if (dstEvents.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(LogLevel.VERBOSE, $"WebEventRetriever: NO WEB EVENTS FOUND FOR UPDATION.", true);
                    return events;
                }
                else
                {
                    _logger.Log(LogLevel.VERBOSE,
                                $"WebEventRetriever: Total {dstEvents.Tables[0].Rows.Count} events found for web updation.",
                                true);
                    // Collapses the queue to one row per EventType, so data is gathered once per
                    // type no matter how many events of that type are queued.
                    dtDistinctEvents = dstEvents.Tables[0].DefaultView.ToTable(true, new string[] { "EVENTTYPE" });
                    // Code is read once here, and later queries only take events with Code at or
                    // below it. Events inserted after this point therefore wait for a later run.
                    maxEventCode = Convert.ToInt32(dstEvents.Tables[0].Compute("max(Code)", "Code is not null"));
                    _logger.Log(LogLevel.VERBOSE, $"WebEventRetriever: {dtDistinctEvents.Rows.Count} DISTINCT EVENTS WILL GATHER DATA FOR WEB UPDATION ...", true);
                    _logger.Log(LogLevel.VERBOSE, $"WebEventRetriever: Highest event code is {maxEventCode}.",
                        true);
                }

                // Now get data for each event type
                string eventType = "";
                // Taken once before the loop, so every error message shows this same time rather
                // than the moment a given type failed.
                DateTime eventTime = System.DateTime.Now;

                foreach (DataRow row in dtDistinctEvents.Rows)
                {
                    try
                    {
                        // Each increment is paired with a decrement in a finally, so the logger's
                        // indent is restored even when a type fails.
                        _logger.IndentLevel++;

                        DataSet dstEventData = new DataSet();
                        eventType = DBValueToCLRConverter.ToString(row["EventType"], "");
                        _logger.Log(LogLevel.VERBOSE, $"WebEventRetriever: START GATHERING DATA FOR EVENT TYPE {eventType.ToUpper()}.", true);
                        _logger.Log(LogLevel.VERBOSE, $"WebEventRetriever: Total {dstEvents.Tables[0].Select($"EventType = '{eventType}'").Length} events found for event type {eventType.ToUpper()}.", true);
                        // GatherEventData adds its tables straight into dstEventData, which is put
                        // in the dictionary only after GatherEventData returns without error.
                        GatherEventData(eventType, dstEventData, maxEventCode);

                        // Enum.Parse here is case-sensitive and throws for an EventType string
                        // that is not a WebEvent name; that lands in the catch below like any
                        // gather failure.
                        events.Add((WebEvent)Enum.Parse(typeof(WebEvent), eventType), dstEventData);
                        _logger.Log(LogLevel.VERBOSE, $"WebEventRetriever: Data for Event {eventType.ToUpper()} gathered successfully.", true);
                    }
                    catch (Exception ex)
                    {
                        string strMessage = @"Error while gathering data gather for EventType : " + eventType + ", EventTime: " + eventTime;
                        _logger.Log(LogLevel.VERBOSE, strMessage, true);
                        _logger.LogError(ex);
                        // Rethrowing ends the whole retrieval at the first failing type; data
                        // already gathered for earlier types is not returned.
                        throw;
                    }
                    finally
                    {
                        _logger.IndentLevel--;
                    }
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }

            return events;
        }

        /// <summary>
        /// Fills eventDataContainer with one table per metadata row for eventType, taking only
        /// queued events with Code up to maxCode. Throws BLLException when the type has no metadata
        /// rows; Retrieve logs it and rethrows.
        /// </summary>
        private void GatherEventData(string eventType, DataSet eventDataContainer, int maxCode)
        {
            try
            {
                _logger.IndentLevel++;

                string sql = "";

                _logger.Log(LogLevel.VERBOSE,
                            $"UnpublishedEventsALMEREL: Getting event data sources for event type {eventType}...",
                            true);
                // Single quotes are doubled so that a quote in the type name stays inside the
                // filter's string literal.
                string filter = $"EventType = '{eventType.Replace("'", "''")}'";
                DataSet dstEventMetadata = _DAL.GetEventMetaData(null, new FilterCriteria(filter), new SortOrder(new string[] { "EventType" }));

                if (dstEventMetadata.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(LogLevel.VERBOSE,
                                $"ERROR: NO EVENT DATA SOURCES (METADATA) FOUND FOR EVENT TYPE {eventType}. CONTACT SUPPORT.",
                                true);
                    throw new BLLException($"No event data sources found for event type {eventType}");
                }
                else
                {
                    _logger.Log(LogLevel.VERBOSE,
                                $"UnpublishedEventsALMEREL: {dstEventMetadata.Tables[0].Rows.Count} event data sources found. Start gathering data from event data sources...",
                                true);
                }

                try
                {
                    _logger.IndentLevel++;

                    foreach (DataRow rowEvent in dstEventMetadata.Tables[0].Rows)
                    {
                        _logger.Log(LogLevel.VERBOSE,
                                    $"UnpublishedEventsALMEREL: Gathering data from event data source '{rowEvent["EventData"]}'...",
                                    true);

                        // Joins the source to the event queue on SrcRefColumn = REFCODE, so a
                        // source row comes back once for every queued event of this type that
                        // references it. For example, two queued events with the same REFCODE
                        // return that source row twice; UpdateCNDetails drops such repeats itself.
                        sql = @"SELECT " + rowEvent["SrcColumnList"] + @" FROM " + rowEvent["SrcName"] + @" S, PSITE_WEB_EVENT E WHERE S."
                              + rowEvent["SrcRefColumn"] + @" = E.REFCODE AND E.EVENTTYPE ='" + eventType.Replace("'", "''") + @"' AND E.CODE <= " + maxCode + "";
                        _logger.Log(LogLevel.DEBUG, "UnpublishedEventsALMEREL: SQL to gather data from source...", true);
                        _logger.Log(LogLevel.DEBUG, sql, true);
                        // Copy detaches the result from the DataSet that GetData returned, because
                        // a DataTable that already belongs to one DataSet cannot be added to
                        // another.
                        DataTable dtEventData = _DAL.GetData(sql).Tables[0].Copy();
                        // The table is named after the metadata's EventData value, or "Table" when
                        // that is null. WebEventUpdater finds tables by these names, such as
                        // "Customer" or "GVLeaves". Two metadata rows with the same name would
                        // make Tables.Add throw a DuplicateNameException.
                        dtEventData.TableName = DBValueToCLRConverter.ToString(rowEvent["EventData"], "Table");

                        // An empty result is still added, so a consumer looking the table up by
                        // name finds a blank table instead of none.
                        if (dtEventData.Rows.Count == 0)
                            _logger.Log(LogLevel.VERBOSE,
                                        $@"UnpublishedEventsALMEREL: WARNING: NO DATA FOUND FOR ABOVE SQL. BLANK TABLE BUILT.",
                                        true);

                        eventDataContainer.Tables.Add(dtEventData);
                        _logger.Log(LogLevel.VERBOSE,
                                    $"UnpublishedEventsALMEREL: Event data source '{rowEvent["EventData"]}' added to event container (DataSet).",
                                    true);
                    }
                }
                finally
                {
                    _logger.IndentLevel--;
                }

                _logger.Log(LogLevel.VERBOSE, $"UnpublishedEventsALMEREL: Completed populating event data sources.",
                    true);
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
    }
}
