using System.Data;
using VeldeBex.Core;

namespace Common.Types.DataExchangeDashboard
{
    /// <summary>
    /// Data access of the data exchange dashboard.
    /// </summary>
    public interface IDataExchangeDashboardDataAccess
    {
    }

    /// <summary>
    /// The data exchange dashboard: sent and received packages, their events and tables, the
    /// session logs and the sites.
    /// </summary>
    public interface IDataExchangeDashboardModel
    {
        /// <summary>Events of the package loaded by <see cref="LoadDXEvents"/>.</summary>
        DataExchangeDashboardCollection.EventsDataTable Events { get; }

        /// <summary>Tables of the events of the package loaded by <see cref="LoadDXEvents"/>.</summary>
        DataExchangeDashboardCollection.EventTablesDataTable Tables { get; }

        /// <summary>Loads the events and tables of a package; dxType tells a sent from a received one.</summary>
        void LoadDXEvents(int dxId, string dxType);

        DataTable GetTableData(int eventSequence, string tableName);
        string GetSessionLogText(string logFileName);
        DataSet GetSites();
        DataExchangeDashboardCollection.ReceiveDataDataTable GetReceiveData(ColumnList columnList, FilterCriteria criteria, SortOrder order);
        DataExchangeDashboardCollection.SendDataDataTable GetSendData(ColumnList columnList, FilterCriteria criteria, SortOrder order);
        void UpdateSentStatus_Local(int dxSendId, int status);
        void UpdateReceiveStatus_Local(int dxReceiveId, int status);

        /// <summary>The data exchange sessions that are still open.</summary>
        DataSet GetOpenSessions();

        /// <summary>Marks an open session (DxSessionLogId) closed.</summary>
        void CloseSession(int sessionId);
    }
}
