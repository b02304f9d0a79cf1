using System;
using System.IO;
using System.Data;
using Common.Types.DataSync;
using Common.Types.DataSync.DataExchangeCollections;
using VeldeBex;
using Microsoft.Practices.Unity;
using VeldeBex.Core;

namespace Common.DataSync.Business
{
	/// <summary>
	/// <para>Represents a single event to be publushed to a remote POS to enforce its edits.</para>
	/// </summary>
	public class DataExchangeEvent : IDataExchangeEvent, IComparable<DataExchangeEvent>
	{
		#region class data members ----------------------------------

		private IPeer _sender;
		private IPeer _receiver;
		private string _eventName;
		private int _sequence;
		private int _eventId;
		private DateTime _eventTime;
		private DataSet _data;
		private IDataSyncDataAccess _DAL;
		private ILogger _logger;
		private DXReceiveInfo _dxReceiveInfo;
		private DXSendInfo _dxSendInfo;
		private DXEventDataSourcesDataTable _eventDataSources;
		
		#endregion


		#region main -------------------------------------------------
		/// <summary>
		/// The constructor is private, so instances come only from Load or Create. The data access,
		/// logger and empty data-source table are resolved here so every path starts with them in
		/// place.
		/// </summary>
		private DataExchangeEvent()
		{
			_DAL = Unity.Instance.Resolve<IDataSyncDataAccess>();
			_logger = Unity.Instance.Resolve<ILogger>();
            _eventDataSources = new DXEventDataSourcesDataTable();
		}
		#endregion

		#region properties -------------------------------------------

		public IPeer Sender
		{
			get { return _sender; }
            private set {_sender = value;}
		}

		public IPeer Receiver 
		{
			get {return _receiver;}
            private set { _receiver = value; }
		}

        public string EventName
        {
            get { return _eventName;}
            private set { _eventName = value; }
        }

		public int Sequence
		{
			get {return _sequence;}
            private set { _sequence = value; }
        }

        public int EventId
        {
            get { return _eventId; }
            private set { _eventId = value; }
        }

		public DateTime EventTime
		{
			get {return _eventTime;}
            private set { _eventTime = value; }
        }

        public DataSet Data
        {
            get { return _data; }
            private set { _data = value; }
        }

        public DXEventDataSourcesDataTable EventDataSources
        {
            get { return _eventDataSources; }
            private set { _eventDataSources = value; }
        }

        public DXReceiveInfo DXReceiveInfo
        {
            get { return _dxReceiveInfo; }
            set { _dxReceiveInfo = value; }
        }

        public DXSendInfo DXSendInfo
        {
            get { return _dxSendInfo; }
            set { _dxSendInfo = value; }
        }

        #endregion


        #region methods ----------------------------------------------
        /// <summary>
        /// writes the event to an XML file at the passed folder (XML file will be given a name based on the parameters of this object)
        /// </summary>
        /// <param name="folder"></param>
        public void Write(string folder)
        {
            // The file name is built from sender, receiver, zero-padded sequence and event name,
            // so all of those must be set before Write is called. An event from the two-argument
            // Create has no sender or receiver and fails here.
            string fileName;
            try
            {
                //convert all the DateTime values to Unspecified DateKind
                foreach (DataTable eventTable in this.Data.Tables)
                {
                    // DataSet serializes UnspecifiedLocal columns with the writer's UTC offset.
                    // Switching them to Unspecified keeps the clock time as entered, so a reader
                    // in another time zone sees the same value. The mode change is made on the
                    // live DataSet, not on a copy.
                    foreach (DataColumn col in eventTable.Columns)
                        if (col.DataType == typeof(DateTime))
                            if (col.DateTimeMode == DataSetDateTime.UnspecifiedLocal)
                                col.DateTimeMode = DataSetDateTime.Unspecified;
                }

                // The indent is raised inside the try and lowered in finally. If a data table
                // throws before this line, the finally still lowers it, so the indent can end one
                // below where it began.
                _logger.IndentLevel += 1;

                // The sequence is padded to six digits, so 42 becomes "000042" and names sort in
                // sequence order. A sequence of seven or more digits is not cut, and such names
                // stop sorting by number. Example: "S1_R2_000042_POSBILL.xml".
                fileName = _sender.PeerCUID + "_" + _receiver.PeerCUID + "_" + _sequence.ToString().PadLeft(6, '0') + "_" + _eventName + ".xml";
                // WriteSchema stores the column types and DateTimeMode with the data, which Load
                // needs for its ReadSchema read.
                _data.WriteXml(Path.Combine(folder, fileName), XmlWriteMode.WriteSchema);
            }
            catch (Exception exc)
            {
                _logger.LogError(exc);
                // The error is logged and then rethrown unchanged, so callers still see the
                // failure and can handle it.
                throw;
            }
            finally
            {
                _logger.IndentLevel -= 1;
            }
        }

		/// <summary>
		/// Loads the event data from an XML file
		/// </summary>
		/// <param name="xmlFileName">Name of the file to load</param>
		/// <returns>DataExchangeEvent instance if successful</returns>
		public static IDataExchangeEvent Load(string xmlFileName)
		{
			// Load is static and has no instance logger, so it resolves its own from the
			// container.
			ILogger logger = Unity.Instance.Resolve<ILogger>();

            if (!File.Exists(xmlFileName))
                throw new Exception(string.Format("ERROR: Specified event file {0} does not exist.", xmlFileName));

            //read the xml data into tmp data set
            DataSet tmp = new DataSet();
            // The stream is closed in finally, so the file handle is released even when ReadXml
            // throws.
            FileStream fs = new FileStream(xmlFileName, FileMode.Open);
            try
            {
                // ReadSchema takes the schema that Write embedded, so column types and date modes
                // come back as they were written.
                tmp.ReadXml(fs, XmlReadMode.ReadSchema);
            }
            catch (Exception exc)
            {
                // Read errors are logged here and then passed on to the caller.
                logger.LogError(exc);
                throw;
            }
            finally
            {
                fs.Close();
            }

            //ensure event data was found
            if (tmp.Tables.Count == 0)
                logger.Log(LogLevel.ERROR, string.Format("ERROR: No data found after reading from xml file {0}.", xmlFileName), true);

            //extract the meta data elements from EventMetaData table
            DataExchangeEvent e = new DataExchangeEvent();

            // Sender and receiver are stored in the file only as peer identifiers and are turned
            // back into peers through the peer manager.
            IPeerManager peerManager = Unity.Instance.Resolve<IPeerManager>();
            // This needs an EventMetaData table. With no tables, or without that one, this line
            // throws, even though the empty case above only logs. Rows with any other MetaData key
            // are skipped. When a key repeats, the last row wins.
            foreach (DataRow r in tmp.Tables["EventMetaData"].Rows)
            {
                // Keys are compared in upper case, so "Sender" and "SENDER" both match. A null
                // cell reads as an empty string.
                if (DBValueToCLRConverter.ToString(r["MetaData"], "").ToUpper() == "SENDER")
                    e.Sender = peerManager.GetPeer(DBValueToCLRConverter.ToString(r["Value"], ""));
                if (DBValueToCLRConverter.ToString(r["MetaData"], "").ToUpper() == "RECEIVER")
                    e.Receiver = peerManager.GetPeer(DBValueToCLRConverter.ToString(r["Value"], ""));
                if (DBValueToCLRConverter.ToString(r["MetaData"], "").ToUpper() == "EVENTNAME")
                    e.EventName = DBValueToCLRConverter.ToString(r["Value"], "");
                // A missing or unreadable sequence becomes 0.
                if (DBValueToCLRConverter.ToString(r["MetaData"], "").ToUpper() == "SEQUENCE")
                    e.Sequence = DBValueToCLRConverter.ToInt(r["Value"], 0);
            }

            //set the data set
            e.Data = tmp;

			// EventId, EventTime and EventDataSources are not read from the file, so a loaded
			// event keeps their defaults.
			return e;
		}

        /// <summary>
        /// Create a new DataExchange event
        /// </summary>
        /// <param name="eventType">custom dataset name based on event type required</param>
        /// <param name="sender">Origin of the event</param>
        /// <param name="receiver">Intended receipient of the event</param>
        /// <param name="name">short descriptive name of the event</param>
        /// <param name="sequence">Event sequence in the stream</param>
        /// <param name="eventTime">time event occured</param>
        /// <param name="data">Dataset containign event data</param>
        /// <param name="eventId">Event Id</param>
        /// <returns>Data Exchange event</returns >
        public static IDataExchangeEvent Create(string eventType, IPeer sender, IPeer receiver, string name, int sequence, DateTime eventTime, DataSet data, int eventId)
        {
            IDataSyncDataAccess dal = Unity.Instance.Resolve<IDataSyncDataAccess>();
            DataExchangeEvent e = new DataExchangeEvent();


            // Quotes in eventType are doubled before going into the filter text, so a name such as
            // O'Brien stays one literal. A null eventType is treated as an empty string.
            DataSet dsEventMetaData = dal.GetEventMetaData(null, new FilterCriteria("EventType = '" + (eventType ?? "").Replace("'", "''") + "'"), null);

            //populate the datasource table with data sources for the event
            Utilities.BuildTypedDataTable(e.EventDataSources, dsEventMetaData.Tables[0]);

            // The caller's DataSet is stored as given, so later changes to it, or the date-mode
            // change in Write, affect both.
            e.EventName = name;
            e.Receiver = receiver;
            e.Sender = sender;
            e.Sequence = sequence;
            e.EventTime = eventTime;
            e.Data = data;
            e.EventId = eventId;

            return e;
        }

        /// <summary>
        /// creates an event only containing default event meta data
        /// </summary>
        /// <returns></returns>
        public static IDataExchangeEvent Create(string eventType, DateTime eventTime)
        {
            IDataSyncDataAccess dal = Unity.Instance.Resolve<IDataSyncDataAccess>();
            DataExchangeEvent e = new DataExchangeEvent();

            //get event meta data
            DataSet dsEventMetaData = dal.GetEventMetaData(null, new FilterCriteria("EventType = '" + (eventType ?? "").Replace("'", "''") + "'"), null);

            //populate the datasource table with data sources for the event
            Utilities.BuildTypedDataTable(e.EventDataSources, dsEventMetaData.Tables[0]);

            // The event name is set to the event type here. Sender, receiver, sequence and data
            // stay unset, so Write cannot be used until they are filled.
            e.EventName = eventType;
            e.EventTime = eventTime;

            return e;
        }

        #endregion

        #region IComparable<DataExchangeEvent> Members

        /// <summary>
        /// Events order by Sequence alone, so events with the same sequence compare as equal. A
        /// null argument throws.
        /// </summary>
        public int CompareTo(DataExchangeEvent other)
        {
            return Sequence.CompareTo(other.Sequence);
        }
        #endregion
    }
}
