/*
 * Business-layer wrapper that creates its own data-access object once, when constructed, and
 * passes the SMS task query through to it unchanged.
 */
using System.Data;
using DataAccess = IXLEDEX.SMSNotification.DataAccess;
using VeldeBex;

namespace IXLEDEX.SMSNotification.Business
{
	public class SMSNotificationModel
	{
		private DataAccess.SMSNotificationDataAccess _DAL;

		public SMSNotificationModel()
		{
			_DAL = new DataAccess.SMSNotificationDataAccess();
		}

		#region Method
		public DataTable GetPOSSMSTasks()
		{
			return _DAL.GetPOSSMSTasks();
		}
		#endregion
	}
}
