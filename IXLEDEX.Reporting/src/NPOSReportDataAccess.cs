/*
 * Runs report SQL text against the POS database and fills a named table in a caller's DataSet,
 * using a command timeout read from application settings once, when the instance is constructed.
 */
using System;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types;

namespace IXLEDEX.Reporting
{
    public sealed class NPOSReportDataAccess
          : DataAccessBaseSQL
    {
        private int _commandTimeout;

        public NPOSReportDataAccess() : base()
        {
            string timeoutSetting =
                VeldeBex.AppContext.AppSettings.Settings[VeldeBex.AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            // An empty setting gives 300 seconds; otherwise the text is converted with 300 passed
            // as the fallback value.
            if (!string.IsNullOrEmpty(timeoutSetting))
                this._commandTimeout = DBValueToCLRConverter.ToInt(timeoutSetting, 300);
            else
                this._commandTimeout = 300;
        }

        public void LoadDataSet(string commandText, System.Data.DataSet dataSet, string tableName)
        {
            DbCommand cmd = POSDB.GetSqlStringCommand(commandText);
            cmd.CommandTimeout = _commandTimeout;
            POSDB.LoadDataSet(cmd, dataSet, tableName);
        }
    }
}
