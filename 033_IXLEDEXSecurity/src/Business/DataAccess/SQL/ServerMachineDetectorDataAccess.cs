/*
 * Sets the IsServer column of the v_Terminal row matching the given terminal id to 1 or 0,
 * building the update text from the arguments and running it on POSDB.
 */
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace IXLEDEX.Security.Business.DataAccess.SQL
{
    public class ServerMachineDetectorDataAccess : DataAccessBaseSQL
    {
        public void UpdateCurrentTerminalServerStatus(int? currentTerminalId, bool isServer)
        {
            DbCommand cmd;
            int serverFlag = isServer ? 1 : 0;
            string query = "update v_Terminal set IsServer = " + serverFlag + " where TerminalId = " + currentTerminalId;
            cmd = POSDB.GetSqlStringCommand(query);
            POSDB.ExecuteNonQuery(cmd);
        }

    }
}
