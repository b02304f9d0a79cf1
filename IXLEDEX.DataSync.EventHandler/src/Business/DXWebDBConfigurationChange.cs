/*
 * Replaces the stored web database connection settings with those carried by a data exchange
 * event. When the WEBDBCONFIGURATION table has rows, the existing settings are deleted and each
 * row is inserted in turn; an empty table leaves the current settings untouched.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.DataSync;
using System;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
public class DXWebDBConfigurationChange : DXEventHandlerBase 
{
	private IDataSyncEventHandlerDataAccess _DAL; 

	public DXWebDBConfigurationChange()
	{
		_DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>(); 
	}

	protected override void HandleEvent(IDataExchangeEvent dxEvent)
	{
		DataSet DxData; 
		try
		{
			// Log indentation is raised for this handler and restored in finally even if the
			// insert throws.
			Logger.IndentLevel = Logger.IndentLevel + 1;
			DxData = dxEvent.Data;
            if(DxData.Tables["WEBDBCONFIGURATION"].Rows.Count > 0)
            {
                Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXWebDBConfigurationChange: Deleting WEB DB Config data...", dxEvent.Sender.PeerCUID), true);
                Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXWebDBConfigurationChange: WEB DB Config...", dxEvent.Sender.PeerCUID), true);
                    InsertWEBDB(DxData.Tables["WEBDBCONFIGURATION"]);
            }


        } 
        finally
		{
			Logger.IndentLevel = Logger.IndentLevel - 1;
		}

	}
	#region Insert WEB DB Config

	private void InsertWEBDB(DataTable WEBDBConfig)
	{
	   // Deletion runs once before the loop, so every row of the incoming table is kept, not just
	   // the last.
	   _DAL.DeleteWEBDBConfig(); 

        string Hostname = string.Empty;
        string Username = string.Empty;
        string Password = string.Empty;
        string Database = string.Empty;
        DateTime EffectiveDate;
        int Port = 0;
        foreach (DataRow dRow in WEBDBConfig.Rows)

        {
            Port = DBValueToCLRConverter.ToInt(dRow["PORT"], 0);
            Hostname = DBValueToCLRConverter.ToString(dRow["HostName"], "");
            Username = DBValueToCLRConverter.ToString(dRow["UserName"], "");
            Password = DBValueToCLRConverter.ToString(dRow["PassWord"], "");
            Database = DBValueToCLRConverter.ToString(dRow["Database"], "");
            // Missing values become empty strings and port 0; a missing EffectiveDate falls back
            // to the machine's local time from DateTime.Now rather than the application date.
            EffectiveDate = DBValueToCLRConverter.ToDateTime(dRow["EffectiveDate"], System.DateTime.Now); 

            _DAL.InsertWEBDBConfiguration(Hostname,Port, Username, Password, Database, EffectiveDate);
        }
	}
	#endregion
}
}
