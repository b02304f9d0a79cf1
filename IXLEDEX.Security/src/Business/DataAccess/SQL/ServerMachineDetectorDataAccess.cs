using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;

namespace IXLEDEX.Security.Business.DataAccess.SQL
{
    public class ServerMachineDetectorDataAccess : DataAccessBaseSQL
    {
        public void UpdateCurrentTerminalServerStatus(int? currentTerminalId, bool isServer)
        {
            DbCommand cmd;
            int serverFlag = isServer ? 1 : 0;
            // The flag is stored as 1 or 0. A null terminal id is passed as a database null
            // parameter, so no row matches it.
            string query = "update v_Terminal set IsServer = " + serverFlag + " where TerminalId = @TerminalId";
            cmd = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(cmd, "@TerminalId", DbType.Int32, (object)currentTerminalId ?? DBNull.Value);
            POSDB.ExecuteNonQuery(cmd);
        }

    }
}
