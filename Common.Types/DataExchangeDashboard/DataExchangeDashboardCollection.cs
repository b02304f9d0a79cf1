/*
 * Defines a typed DataSet for the data exchange dashboard, with five tables: received packages,
 * sent packages, sites, and the events and per-event tables of one package. The set's constructor
 * creates and registers all five tables, and each table's own constructor fixes its column names
 * and types. Every table class follows the same pattern: a typed indexer, a factory for detached
 * rows, an add method, and three overrides that make DataTable produce and clone the typed row and
 * table classes. The typed accessors find tables by name, so each accessor's string must equal the
 * TableName its table sets.
 */
using System;
using System.Data;

namespace Common.Types.DataExchangeDashboard
{
    /// <summary>
    /// Typed data set of the data exchange dashboard: sent and received packages, sites, and the events and tables of one package.
    /// </summary>
    public class DataExchangeDashboardCollection : DataSet
    {
        public DataExchangeDashboardCollection()
        {
            // The set name is what XML read and write use as the root element name.
            DataSetName = "DataExchangeDashboardCollection";
            // Registering the tables here means every instance starts with the full schema, and
            // the typed accessors below never see a missing table unless a TableName is changed.
            Tables.Add(new ReceiveDataDataTable());
            Tables.Add(new SendDataDataTable());
            Tables.Add(new SelectedSitesDataTable());
            Tables.Add(new EventsDataTable());
            Tables.Add(new EventTablesDataTable());
        }

        /// <summary>
        /// The table is looked up by name on each call; if no table has that name, the indexer
        /// returns null and the cast passes the null on.
        /// </summary>
        public ReceiveDataDataTable ReceiveData
        {
            get { return (ReceiveDataDataTable)Tables["ReceiveData"]; }
        }

        public SendDataDataTable SendData
        {
            get { return (SendDataDataTable)Tables["SendData"]; }
        }

        public SelectedSitesDataTable SelectedSites
        {
            get { return (SelectedSitesDataTable)Tables["SelectedSites"]; }
        }

        public EventsDataTable Events
        {
            get { return (EventsDataTable)Tables["Events"]; }
        }

        public EventTablesDataTable EventTables
        {
            get { return (EventTablesDataTable)Tables["EventTables"]; }
        }

        /// <summary>
        /// Rows of ReceiveData.
        /// </summary>
        public class ReceiveDataDataTable : TypedTableBase<ReceiveDataRow>
        {
            /// <summary>
            /// Columns added this way allow DBNull, so the int and DateTime columns can be empty;
            /// callers must check for DBNull before casting a value.
            /// </summary>
            public ReceiveDataDataTable()
            {
                TableName = "ReceiveData";
                Columns.Add("SenderName", typeof(string));
                Columns.Add("SenderCUID", typeof(string));
                Columns.Add("DxReceiveId", typeof(int));
                Columns.Add("WebDxId", typeof(int));
                Columns.Add("SendDxId", typeof(int));
                Columns.Add("Status", typeof(int));
                Columns.Add("StatusDisplay", typeof(string));
                Columns.Add("DxReceiveSessionId", typeof(int));
                Columns.Add("ReceiveSessionStartTime", typeof(DateTime));
                Columns.Add("ReceiveSessionEndTime", typeof(DateTime));
                Columns.Add("DxProcessSessionId", typeof(int));
                Columns.Add("ProcessSessionStartTime", typeof(DateTime));
                Columns.Add("ProcessSessionEndTime", typeof(DateTime));
                Columns.Add("ReceiveError", typeof(string));
                Columns.Add("DxEvents", typeof(string));
            }

            /// <summary>
            /// The cast cannot fail because NewRowFromBuilder makes every row of this table a
            /// ReceiveDataRow; an index outside 0 to Rows.Count - 1 throws.
            /// </summary>
            public ReceiveDataRow this[int index]
            {
                get { return (ReceiveDataRow)Rows[index]; }
            }

            /// <summary>
            /// NewRow builds the row through NewRowFromBuilder, so the cast holds; the row takes
            /// this table's schema but stays detached until AddReceiveDataRow is called.
            /// </summary>
            public ReceiveDataRow NewReceiveDataRow()
            {
                return (ReceiveDataRow)NewRow();
            }

            public void AddReceiveDataRow(ReceiveDataRow row)
            {
                // Adding a row that already belongs to a table throws, so each row from
                // NewReceiveDataRow can be added once.
                Rows.Add(row);
            }

            /// <summary>
            /// DataTable uses this type when it creates typed row arrays, for example for the
            /// results of Select.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(ReceiveDataRow);
            }

            /// <summary>
            /// Without this override NewRow would return a plain DataRow and the casts in the
            /// indexer and in NewReceiveDataRow would throw InvalidCastException.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ReceiveDataRow(builder);
            }

            /// <summary>
            /// Clone and Copy get their new table from this method, so a copy is still a
            /// ReceiveDataDataTable rather than a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new ReceiveDataDataTable();
            }
        }

        /// <summary>
        /// The internal constructor means rows can only come from the table's NewRow; the class has
        /// no typed column properties, so values are read and written by column name.
        /// </summary>
        public class ReceiveDataRow : DataRow
        {
            internal ReceiveDataRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of SendData.
        /// </summary>
        public class SendDataDataTable : TypedTableBase<SendDataRow>
        {
            /// <summary>
            /// The columns mirror ReceiveData with the receiver in place of the sender and a
            /// collection session in place of a process session; a sent row carries both a
            /// SendError and the peer's ReceiveError.
            /// </summary>
            public SendDataDataTable()
            {
                TableName = "SendData";
                Columns.Add("ReceiverName", typeof(string));
                Columns.Add("ReceiverCUID", typeof(string));
                Columns.Add("DxSendId", typeof(int));
                Columns.Add("WebDxId", typeof(int));
                Columns.Add("ReceiveDxId", typeof(int));
                Columns.Add("Status", typeof(int));
                Columns.Add("StatusDisplay", typeof(string));
                Columns.Add("DxSendSessionId", typeof(int));
                Columns.Add("SendSessionStartTime", typeof(DateTime));
                Columns.Add("SendSessionEndTime", typeof(DateTime));
                Columns.Add("DxCollectionSessionId", typeof(int));
                Columns.Add("CollectionSessionStartTime", typeof(DateTime));
                Columns.Add("CollectionSessionEndTime", typeof(DateTime));
                Columns.Add("SendError", typeof(string));
                Columns.Add("ReceiveError", typeof(string));
                Columns.Add("DxEvents", typeof(string));
            }

            public SendDataRow this[int index]
            {
                get { return (SendDataRow)Rows[index]; }
            }

            public SendDataRow NewSendDataRow()
            {
                return (SendDataRow)NewRow();
            }

            public void AddSendDataRow(SendDataRow row)
            {
                // Same single-add rule as AddReceiveDataRow: a row already in a table throws.
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(SendDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Needed so NewSendDataRow and the indexer can cast to SendDataRow.
                return new SendDataRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Keeps clones and copies typed as SendDataDataTable.
                return new SendDataDataTable();
            }
        }

        public class SendDataRow : DataRow
        {
            internal SendDataRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of SelectedSites.
        /// </summary>
        public class SelectedSitesDataTable : TypedTableBase<SelectedSitesRow>
        {
            /// <summary>
            /// Selected is an int column, not a bool, so callers store and compare a number.
            /// </summary>
            public SelectedSitesDataTable()
            {
                TableName = "SelectedSites";
                Columns.Add("Selected", typeof(int));
                Columns.Add("SiteCode", typeof(int));
                Columns.Add("CUID", typeof(string));
                Columns.Add("SiteName", typeof(string));
            }

            public SelectedSitesRow this[int index]
            {
                // Throws for an index outside the current row range.
                get { return (SelectedSitesRow)Rows[index]; }
            }

            public SelectedSitesRow NewSelectedSitesRow()
            {
                return (SelectedSitesRow)NewRow();
            }

            public void AddSelectedSitesRow(SelectedSitesRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(SelectedSitesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Needed so the casts in the indexer and NewSelectedSitesRow succeed.
                return new SelectedSitesRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Keeps clones and copies typed as SelectedSitesDataTable.
                return new SelectedSitesDataTable();
            }
        }

        public class SelectedSitesRow : DataRow
        {
            internal SelectedSitesRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of Events.
        /// </summary>
        public class EventsDataTable : TypedTableBase<EventsRow>
        {
            /// <summary>
            /// Both event tables share the EventSequence and EventName columns, but no key or
            /// DataRelation is declared, so nothing enforces uniqueness or ties EventTables rows to
            /// an Events row; matching is by value.
            /// </summary>
            public EventsDataTable()
            {
                TableName = "Events";
                Columns.Add("EventSequence", typeof(int));
                Columns.Add("EventName", typeof(string));
                Columns.Add("XMLFileName", typeof(string));
            }

            /// <summary>
            /// Resolved by name on each call, so this returns null if the column is renamed in the
            /// constructor.
            /// </summary>
            public DataColumn EventSequenceColumn
            {
                get { return Columns["EventSequence"]; }
            }

            public DataColumn EventNameColumn
            {
                get { return Columns["EventName"]; }
            }

            public DataColumn XMLFileNameColumn
            {
                get { return Columns["XMLFileName"]; }
            }

            public EventsRow this[int index]
            {
                get { return (EventsRow)Rows[index]; }
            }

            public EventsRow NewEventsRow()
            {
                // The row is detached until AddEventsRow adds it.
                return (EventsRow)NewRow();
            }

            public void AddEventsRow(EventsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(EventsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Without it, the indexer and NewEventsRow casts would fail.
                return new EventsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Keeps clones and copies typed as EventsDataTable.
                return new EventsDataTable();
            }
        }

        public class EventsRow : DataRow
        {
            internal EventsRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of EventTables.
        /// </summary>
        public class EventTablesDataTable : TypedTableBase<EventTablesRow>
        {
            /// <summary>
            /// Each row names one table of an event, so an event with several tables has several
            /// rows with the same EventSequence and EventName.
            /// </summary>
            public EventTablesDataTable()
            {
                TableName = "EventTables";
                Columns.Add("EventSequence", typeof(int));
                Columns.Add("EventName", typeof(string));
                Columns.Add("TableName", typeof(string));
                Columns.Add("XMLFileName", typeof(string));
            }

            public DataColumn EventSequenceColumn
            {
                get { return Columns["EventSequence"]; }
            }

            public DataColumn EventNameColumn
            {
                get { return Columns["EventName"]; }
            }

            /// <summary>
            /// The column is named TableName, the same as DataTable's own property;
            /// Columns["TableName"] still finds the column, not the property.
            /// </summary>
            public DataColumn TableNameColumn
            {
                get { return Columns["TableName"]; }
            }

            public DataColumn XMLFileNameColumn
            {
                get { return Columns["XMLFileName"]; }
            }

            public EventTablesRow this[int index]
            {
                get { return (EventTablesRow)Rows[index]; }
            }

            public EventTablesRow NewEventTablesRow()
            {
                // Detached until AddEventTablesRow adds it to this table.
                return (EventTablesRow)NewRow();
            }

            public void AddEventTablesRow(EventTablesRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(EventTablesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Needed so the casts in the indexer and NewEventTablesRow succeed.
                return new EventTablesRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Keeps clones and copies typed as EventTablesDataTable.
                return new EventTablesDataTable();
            }
        }

        public class EventTablesRow : DataRow
        {
            /// <summary>
            /// Rows come only from the table's NewRow, and their values are read by column name.
            /// </summary>
            internal EventTablesRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }
    }
}
