/*
 * Returns every SMS task row sorted by event short name descending, then name ascending, with a
 * null Active flag read as 0.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.SMSNotification.DataAccess
{
	public class SMSNotificationDataAccess : DataAccessBaseSQL
	{
		public DataTable GetPOSSMSTasks()
		{
			DbCommand sqlCmd;
			string sql = "SELECT TaskId,EventName,Name,SMSText,SMSRecipient,ISNULL(Active,0) as Active FROM POSSMSTasks ORDER BY EventShortName DESC, Name ASC";
			sqlCmd = POSDB.GetSqlStringCommand(sql);
			return POSDB.ExecuteDataSet(sqlCmd).Tables[0];
		}
	}
}
