using System;
using System.Data;
using System.IO;
using Common.DataExchange.DataAccess.SQL;
using Common.DataSync.Business;
using Common.Types.DataExchangeDashboard;
using Common.Types.DataSync;
using Ionic.Zip;
using VeldeBex;
using VeldeBex.Core;
using SortOrder = VeldeBex.Core.SortOrder;

namespace Common.DataExchange.Business
{
    /// <summary>
    /// The data exchange dashboard over 029's data access: the packages sent and received in the
    /// last days, the open sessions, and the events and tables inside one package (its zip of
    /// event XML files, as the data sync writes and reads them).
    /// </summary>
    public class DataExchangeDashboardModel : IDataExchangeDashboardModel
    {
        private readonly DataExchangeDashboardDataAccess _DAL = new DataExchangeDashboardDataAccess();
        private readonly DataExchangeDashboardCollection.EventsDataTable _events = new DataExchangeDashboardCollection.EventsDataTable();
        private readonly DataExchangeDashboardCollection.EventTablesDataTable _tables = new DataExchangeDashboardCollection.EventTablesDataTable();

        public DataExchangeDashboardCollection.EventsDataTable Events
        {
            get { return _events; }
        }

        public DataExchangeDashboardCollection.EventTablesDataTable Tables
        {
            get { return _tables; }
        }

        /// <summary>Unpacks the package into a folder of its own and lists its events and their tables.</summary>
        public void LoadDXEvents(int dxId, string dxType)
        {
            _events.Clear();
            _tables.Clear();
            byte[] package = dxType == "DxSend" ? _DAL.GetBinaryDataFromDXSend(dxId) : _DAL.GetBinaryDataFromDXReceive(dxId);
            string folder = Path.Combine(Path.GetTempPath(), "DXDashboard", dxType + dxId);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            using (ZipFile zip = ZipFile.Read(new MemoryStream(package)))
                zip.ExtractAll(folder, ExtractExistingFileAction.OverwriteSilently);

            string[] fileNames = Directory.GetFiles(folder, "*.xml");
            Array.Sort(fileNames);
            foreach (string fileName in fileNames)
            {
                IDataExchangeEvent dxEvent = DataExchangeEvent.Load(fileName);
                _events.Rows.Add(dxEvent.Sequence, dxEvent.EventName, fileName);
                if (dxEvent.Data == null)
                    continue;
                foreach (DataTable table in dxEvent.Data.Tables)
                    _tables.Rows.Add(dxEvent.Sequence, dxEvent.EventName, table.TableName, fileName);
            }
        }

        /// <summary>The rows of one table of a loaded event.</summary>
        public DataTable GetTableData(int eventSequence, string tableName)
        {
            foreach (DataRow row in _tables.Select("EventSequence = " + eventSequence))
            {
                if (!string.Equals(Convert.ToString(row["TableName"]), tableName, StringComparison.OrdinalIgnoreCase))
                    continue;
                IDataExchangeEvent dxEvent = DataExchangeEvent.Load(Convert.ToString(row["XMLFileName"]));
                return dxEvent.Data.Tables[tableName];
            }
            return null;
        }

        /// <summary>The text of a session's log file (the file the session log row names).</summary>
        public string GetSessionLogText(string logFileName)
        {
            if (string.IsNullOrEmpty(logFileName) || !File.Exists(logFileName))
                throw new BLLException(string.Format("The log file '{0}' does not exist.", logFileName));
            return File.ReadAllText(logFileName);
        }

        /// <summary>The sites (v_psite), each with a Selected column for the site selection.</summary>
        public DataSet GetSites()
        {
            return _DAL.GetSites();
        }

        public DataExchangeDashboardCollection.ReceiveDataDataTable GetReceiveData(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            return _DAL.GetReceiveData(columnList, criteria, order);
        }

        public DataExchangeDashboardCollection.SendDataDataTable GetSendData(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            return _DAL.GetSendData(columnList, criteria, order);
        }

        public void UpdateSentStatus_Local(int dxSendId, int status)
        {
            _DAL.UpdateSentStatus_Local(dxSendId, status);
        }

        public void UpdateReceiveStatus_Local(int dxReceiveId, int status)
        {
            _DAL.UpdateReceiveStatus_Local(dxReceiveId, status);
        }

        /// <summary>The session log rows that have no end time yet.</summary>
        public DataSet GetOpenSessions()
        {
            return _DAL.GetOpenSessions(null, new FilterCriteria("EndTime IS NULL"), new SortOrder("StartTime"));
        }

        public void CloseSession(int sessionId)
        {
            _DAL.CloseSession(sessionId);
        }
    }
}
