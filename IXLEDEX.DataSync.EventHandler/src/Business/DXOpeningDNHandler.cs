/*
 * Copies the POSBillDN table carried by a data exchange event into storage through the data access
 * object resolved from the Unity container. It raises the logger indent while it runs and skips
 * the insert call when the table has no rows.
 */
using System;
using System.Linq;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
	public class DXOpeningDNHandler:DXEventHandlerBase
	{
		
        
		IDataSyncEventHandlerDataAccess _DAL;

		public DXOpeningDNHandler() : base()
		{
			 _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
		}

		protected override void HandleEvent(IDataExchangeEvent dxEvent)
		{
			try
			{
				Logger.IndentLevel += 1;

				// The event must carry a POSBillDN table. The DataSet indexer returns null for a
				// missing name, and reading Rows on that null throws.
				DataSet dsEventData = dxEvent.Data;
			
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXOpeningDNHandler: Inserting records in POSBillDN. Records = {0}..."
			, dsEventData.Tables["POSBillDN"].Rows.Count), true);
				if (dsEventData.Tables["POSBillDN"].Rows.Count > 0)
					_DAL.InsertPOSBillDN(dsEventData.Tables["POSBillDN"]);
			}
			finally
			{
				// Runs in finally, so an exception from the insert does not leave later log lines
				// indented.
				Logger.IndentLevel -= 1;
			}
		}

	}
}
