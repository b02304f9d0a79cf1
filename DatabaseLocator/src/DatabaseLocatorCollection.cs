/*
 * Holds a single data table of Windows event entries with six typed columns, exposed through
 * WindowsEvents. New rows go in through AddWindowsEventsRow.
 */
using System;
using System.Data;

namespace DatabaseLocator
{
    /// <summary>
    /// Typed data set of the database locator's lists.
    /// </summary>
    public class DatabaseLocatorCollection : DataSet
    {
        private WindowsEventsDataTable _windowsEvents;

        public DatabaseLocatorCollection()
        {
            DataSetName = "DatabaseLocatorCollection";
            _windowsEvents = new WindowsEventsDataTable();
            // Added to Tables so the table can be reached both through WindowsEvents and by its
            // name "WindowsEvents" within the set.
            Tables.Add(_windowsEvents);
        }

        public WindowsEventsDataTable WindowsEvents
        {
            get { return _windowsEvents; }
        }

        /// <summary>
        /// Critical, error and warning entries of the Windows System event log.
        /// </summary>
        public class WindowsEventsDataTable : DataTable
        {
            public WindowsEventsDataTable()
                : base("WindowsEvents")
            {
                Columns.Add("EventId", typeof(int));
                Columns.Add("Source", typeof(string));
                Columns.Add("TimeCreated", typeof(DateTime));
                Columns.Add("TaskCategory", typeof(string));
                Columns.Add("Level", typeof(string));
                Columns.Add("Description", typeof(string));
            }

            public DataRow AddWindowsEventsRow(int eventId, string source, DateTime timeCreated, string taskCategory, string level, string description)
            {
                // Rows.Add fills columns by position. If the Columns.Add calls above are
                // reordered, values land under the wrong names, or the add throws when a value
                // can't be converted to that column's type.
                return Rows.Add(eventId, source, timeCreated, taskCategory, level, description);
            }
        }
    }
}
