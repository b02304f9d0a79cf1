using System.Data;

namespace Common.Types.DataSync.DataExchangeCollections
{
    /// <summary>
    /// The data sources of an event type (rows of v_MDEventData).
    /// </summary>
    public class DXEventDataSourcesDataTable : DataTable
    {
        public DXEventDataSourcesDataTable()
            : base("DXEventDataSources")
        {
            Columns.Add("EventType", typeof(string));
            Columns.Add("EventData", typeof(string));
            Columns.Add("SrcName", typeof(string));
            Columns.Add("SrcColumnList", typeof(string));
            Columns.Add("SrcRefColumn", typeof(string));
        }
    }
}
