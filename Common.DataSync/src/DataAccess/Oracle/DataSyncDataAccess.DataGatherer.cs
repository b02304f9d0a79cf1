/*
 * Moves point-of-sale data between a local Oracle database reached through POSDB and a SQL Server
 * web database reached through WebDB. Credit-note rows are sent to web stored procedures, and
 * license blobs are copied between ADMCMP and web site tables. Gathered custom data is read from
 * the web in chunks. Local tables are prepared and then bulk-loaded from DataTables. Site events
 * are archived, and archive files are written to disk. Most methods that log raise
 * _logger.IndentLevel and lower it again in a finally, so nested log lines stay aligned even when
 * a step throws.
 */
namespace Common.DataSync.DataAccess.Oracle
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.Common;
	using System.IO;
	using System.Text;
	using System.Linq;
	using System.Transactions;

	using ODACTest;
	using Ionic.Zip;
	using global::Oracle.ManagedDataAccess.Client;
	using global::Oracle.ManagedDataAccess.Types;

	using Common.Types;
	using Common.Types.DataSync;
	using VeldeBex;
	using VeldeBex.Core;
	using Microsoft.Practices.EnterpriseLibrary.Data;
	using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

	public partial class DataSyncDataAccess : VeldeBex.Core.DataAccessBaseOracle, IDataSyncDataAccess
	{
		#region IGroupDataAccess Methods

		/// <summary>
		/// Builds a web stored-procedure command with one input parameter per argument. Strings
		/// pass through CLRToDBValueConverter.ConvertString; the date, ints and decimal are bound
		/// as given. The command runs through RunLoggedExecuteNonQuery_Web. Parameter names must
		/// match the procedure's own names.
		/// </summary>
		public void InsertPOSBillCNAdj_Web(string globalPOSBillCNId, string globalPOSBillCNAdjId, DateTime CNRDate, string CNRCUID, int CNRStoreId, string CNRBillNo, int CNRPosBillId,
			string CNRBillType, decimal amount, int CNIStoreId, string CNIBillNo)
		{
			_logger.Log(LogLevels.logLOWLEVELINFO,
				string.Format("DataSyncDataAccess: Inserting POSBillCNAdj ..."), /*silentLog*/true);
			string cmdText = "spDxGlobalPOSBillCNAdjIns";

			DbCommand dCmd = WebDB.GetStoredProcCommand(cmdText);
			WebDB.AddInParameter(dCmd, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
			WebDB.AddInParameter(dCmd, "GlobalPOSBillCNAdjId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNAdjId));
			WebDB.AddInParameter(dCmd, "CNRDate", DbType.DateTime, CNRDate);
			WebDB.AddInParameter(dCmd, "CNRCUID", DbType.String, CLRToDBValueConverter.ConvertString(CNRCUID));
			WebDB.AddInParameter(dCmd, "CNRStoreId", DbType.Int32, CNRStoreId);
			WebDB.AddInParameter(dCmd, "CNRBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNRBillNo));
			WebDB.AddInParameter(dCmd, "CNRPOSBillId", DbType.Int32, CNRPosBillId);
			WebDB.AddInParameter(dCmd, "CNRBillType", DbType.String, CLRToDBValueConverter.ConvertString(CNRBillType));
			WebDB.AddInParameter(dCmd, "CNRAmount", DbType.Decimal, amount);
			WebDB.AddInParameter(dCmd, "CNISTOREID", DbType.Int32, CNIStoreId);
			WebDB.AddInParameter(dCmd, "CNIBILLNO", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNo));

			RunLoggedExecuteNonQuery_Web(dCmd);
		}
		/// <summary>
		/// Follows the same pattern as the adjustment insert above and shares the GlobalPOSBillCNId
		/// parameter with it. Unlike that method, it binds the customer id and remarks.
		/// </summary>
		public void InsertPOSBillCN_Web(string globalPOSBillCNId, string globalPOSBillCNNo, DateTime CNRDate, string remarks,
			decimal amount, string CNIBillType, string CNICUID, int CNIPOSBillId, string customerId)
		{
			_logger.Log(LogLevels.logLOWLEVELINFO,
				string.Format("DataSyncDataAccess: Inserting POSBillCN ..."), /*silentLog*/true);
			string cmdText = "spDxGlobalPOSBillCNIns";

			DbCommand dCmd = WebDB.GetStoredProcCommand(cmdText);
			WebDB.AddInParameter(dCmd, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
			WebDB.AddInParameter(dCmd, "GlobalPOSBillCNNo", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNNo));
			WebDB.AddInParameter(dCmd, "CNRDate", DbType.DateTime, CNRDate);
			WebDB.AddInParameter(dCmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
			WebDB.AddInParameter(dCmd, "Amount", DbType.Decimal, amount);
			WebDB.AddInParameter(dCmd, "CNIBillType", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillType));
			WebDB.AddInParameter(dCmd, "CNICUID", DbType.String, CLRToDBValueConverter.ConvertString(CNICUID));
			WebDB.AddInParameter(dCmd, "CNIPOSBillId", DbType.Int32, CNIPOSBillId);
			WebDB.AddInParameter(dCmd, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
			RunLoggedExecuteNonQuery_Web(dCmd);
		}

		public void InsertGatheredDataInWeb(int patchCirculationId, byte[] bytesToWrite)
		{
		}

		#endregion

		#region private methods

		#endregion

		#region LicenseManagement
		/// <summary>
		/// Opens a private Oracle connection from POSDB's connection string, separate from any
		/// shared scope connection. It returns the CMPALLOC blob of the first ADMCMP row as a byte
		/// array.
		/// </summary>
		public byte[] GetLicenseAllocation_Local()
		{
			byte[] sourceBinary = null;

			OracleConnection conn = new OracleConnection(POSDB.ConnectionString);
			conn.Open();
			string query = "Select CMPALLOC from ADMCMP";

			OracleCommand command = new OracleCommand(query, conn);
			OracleBlob blob = null;
			try
			{
				_logger.IndentLevel += 1;
				_logger.Log(LogLevels.logLOWLEVELINFO,
					string.Format("DataSyncDataAccess: Starting to get binary data from CMPALLOC..."), /*silentLog*/true);
				// The reader runs inside an explicit local transaction, which is committed only
				// after the blob has been copied into the array.
				command.Transaction = command.Connection.BeginTransaction();
				using (var reader = command.ExecuteReader())
				{
					// The result of Read is not checked, so the code expects the query to return
					// at least one row.
					reader.Read();
					blob = reader.GetOracleBlob(0);    //Blob will be opended from here.
					// The buffer is sized to the blob length and filled in one Read call. For
					// example, a 5,000-byte blob gives a 5,000-byte array. A length above
					// int.MaxValue makes Convert.ToInt32 throw OverflowException.
					sourceBinary = new byte[blob.Length];    //Allocating space to readbuffer                
					blob.Read(sourceBinary, 0, Convert.ToInt32(blob.Length));    //Read the Binary data into the buffer                    
				}
				command.Transaction.Commit();
				_logger.Log(LogLevels.logLOWLEVELINFO,
					string.Format("DataSyncDataAccess: Binary data obtained from CMPALLOC"), /*silentLog*/true);
			}
			finally
			{
				// Runs whether or not reading succeeded. It releases the blob, then the connection
				// and command.
				_logger.IndentLevel -= 1;
				if (blob != null) blob.Dispose();    //Closing the blob
				conn.Close();
				command.Dispose();
				conn.Dispose();
			}
			return sourceBinary;
		}

		public DataSet GetLicenseData_Local()
		{
			string sqlString = string.Empty;
			sqlString = "Select SW_LicenseData from Gateway.PackDef";
			// LoggedGetDataSet returns every PackDef row, and the caller picks the row it needs.
			return LoggedGetDataSet(sqlString);
		}

		public void UpdateLICSData_Siteparent_Web(string licenseData)
		{
			// No WHERE clause, so every SiteParent row receives the same LD value.
			string sqlString = "UPDATE SiteParent SET LD = @LD";
			DbCommand dCmd = WebDB.GetSqlStringCommand(sqlString);
			WebDB.AddInParameter(dCmd, "LD", DbType.String, licenseData);
			// Runs directly on WebDB, not through the logged wrapper, so nothing is logged for
			// this update.
			WebDB.ExecuteNonQuery(dCmd);
		}

		public void UpdateLicenseAllocation_Web(int storeId, string licenseAllocation)
		{
			// storeId is an int formatted into the SQL text. For example, 12 gives "where storeId
			// = 12". The allocation string is bound as the @TI parameter.
			string sqlString = "UPDATE Site SET TI = @TI where storeId = " + storeId;
			DbCommand dCmd = WebDB.GetSqlStringCommand(sqlString);
			WebDB.AddInParameter(dCmd, "TI", DbType.String, licenseAllocation);
			WebDB.ExecuteNonQuery(dCmd);
		}

		/// <summary>
		/// Writes the license bytes into CMPALLOC of every ADMCMP row. The connection comes from
		/// TransactionScopeConnections for POSDB, so the update joins the scope's transaction.
		/// Complete is reached only after ExecuteNonQuery returns. An exception therefore leaves
		/// the scope uncompleted when it is disposed.
		/// </summary>
		public void UpdateLicsData(byte[] licsData)
		{
			using (var transactionScope = TransactionScopeFactory.CreateTransactionScope())
			{
				DbConnection transactionScopeConnection = TransactionScopeConnections.GetConnection(this.POSDB).Connection;
				// The scope connection may be shared and already open, so Open is called only when
				// it is not.
				if (transactionScopeConnection.State != ConnectionState.Open) transactionScopeConnection.Open();
				string query = "UPDATE ADMCMP SET CMPALLOC = :LICDATA";

				OracleCommand atemp = new OracleCommand(query, (OracleConnection)transactionScopeConnection);
				// The byte array is bound as an Oracle Blob input parameter.
				OracleParameter prm = atemp.Parameters.Add(":LICDATA", OracleDbType.Blob);
				prm.Direction = ParameterDirection.Input;
				prm.Value = licsData;
				atemp.ExecuteNonQuery();
				transactionScope.Complete();
			}
		}

		public DataSet GetSite_Local(int siteCode)
		{
			string sqlString = string.Empty;
			// siteCode is an int formatted into the text. For example, 7 gives "where code = 7".
			sqlString = "Select * from AdmSite where code = " + siteCode;
			return LoggedGetDataSet(sqlString);
		}
		#endregion

		#region CustomDataGatherer
		/// <summary>
		/// Reads the CustomData binary value of the first matching row in pieces of
		/// _WebDBBufferLength bytes and joins them in a MemoryStream.
		/// </summary>
		public byte[] GetGatheredDataFromWeb(int patchCirculationId)
		{
			string sqlString;
			SqlConnection conn = null;

			try
			{
				_logger.IndentLevel += 1;
				sqlString = "Select CustomData from CustomDataGatherPatchData where PatchCirculationId =" + patchCirculationId;

				_logger.Log(LogLevels.logLOWLEVELINFO,
					string.Format("DataSyncDataAccess: Reading chunk data for CustomData from CustomDataGatherPatchData. Buffer size is {0}...", _WebDBBufferLength), silentLog: true);
				// WebDB's connection is cast to SqlConnection so SqlDataReader.GetBytes can read
				// at an offset.
				conn = (SqlConnection)WebDB.CreateConnection();
				SqlCommand cmd = new SqlCommand(sqlString, conn);
				conn.Open();
				SqlDataReader dr = cmd.ExecuteReader();
				dr.Read();
				MemoryStream baseStream = new MemoryStream();
				long bytesRead = 0;
				int bufferSize = _WebDBBufferLength;
				long retval;
				// Each pass reads from offset bytesRead. The loop stops when a read returns less
				// than a full buffer. With a 4,096-byte buffer and a 10,000-byte value, the reads
				// return 4096, 4096 and 1808. With exactly 8,192 bytes, a third read returns 0 and
				// writes nothing.
				do
				{
					// A fresh buffer is allocated on each pass, and only the retval bytes actually
					// returned are written.
					byte[] bytes = new byte[bufferSize];
					retval = dr.GetBytes(0, bytesRead, bytes, 0, bufferSize);
					baseStream.Write(bytes, 0, (int)retval);
					bytesRead += retval;
				}
				while (retval == bufferSize);
				var sourceBinary = baseStream.ToArray();
				_logger.Log(LogLevels.logLOWLEVELINFO,
					string.Format("DataSyncDataAccess: Total retrieved {0} bytes.", sourceBinary.Length), silentLog: true);
				// The stream and reader are closed on the success path. The finally disposes the
				// connection in every case.
				baseStream.Dispose();
				dr.Close();
				return sourceBinary;
			}
			finally
			{
				_logger.IndentLevel -= 1;
				if (conn != null) conn.Dispose();
			}
		}

		/// <summary>
		/// For each gathered table that exists locally, deletes the rows whose CUID equals
		/// siteCUID. Tables not found in dba_tables are skipped without error.
		/// </summary>
		public void DeleteStoreDataFromHOTable(string siteCUID, DataSet dstGatheredTables)
		{
			// The Suppress option runs these deletes outside any ambient transaction, so each
			// delete stands on its own even if the caller later rolls back.
			using (var transactionScope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.Suppress))
			{
				string sqlString = "";
				DbCommand cmd = null;
				DbConnection conn = null;
				foreach (DataTable dtbl in dstGatheredTables.Tables)
				{
					// Each table gets a new connection, which is disposed at the end of its
					// iteration.
					conn = POSDB.CreateConnection();
					if (conn.State != ConnectionState.Open) conn.Open();
					// Oracle stores unquoted table names in upper case in dba_tables. For example,
					// "\r\nsales_data " becomes "SALES_DATA" before the lookup.
					string tableName = dtbl.TableName.ToUpper().Trim().TrimStart('\r', '\n', '\t').TrimEnd('\r', '\n', '\t');
					sqlString = "select * from dba_tables where table_name = :tableName";
					cmd = POSDB.GetSqlStringCommand(sqlString);
					POSDB.AddInParameter(cmd, "tableName", DbType.String, tableName);
					cmd.Connection = conn;
					var ds = GetDataSet(cmd);
					if (ds.Tables[0].Rows.Count > 0)
					{
						sqlString = "delete from " + tableName + " where CUID = :siteCUID";
						cmd = POSDB.GetSqlStringCommand(sqlString);
						POSDB.AddInParameter(cmd, "siteCUID", DbType.String, siteCUID);
						cmd.Connection = conn;
						cmd.ExecuteNonQuery();
					}
					conn.Dispose();
				}
				transactionScope.Complete();
			}
		}

		/// <summary>
		/// Opens a POSDB connection inside a transaction scope, then loads each DataTable into the
		/// local table of the same trimmed name through BulkInsertdata. BulkInsertdata opens its
		/// own connection for each table.
		/// </summary>
		public void BulkInsertGatheredDataToAnalysisTable(string siteCUID, DataSet dstTableData)
		{
			DbConnection conn = null;
			using (var transactionScope = TransactionScopeFactory.CreateTransactionScope())
			{
				try
				{
					_logger.IndentLevel++;
					conn = POSDB.CreateConnection();
					if (conn.State != ConnectionState.Open) conn.Open();
					foreach (DataTable dtbl in dstTableData.Tables)
					{
						_logger.Log(LogLevels.logDEBUGINFO,
							string.Format("DataSyncDataAccess: Start inserting gathered data in analysis tables"), silentLog: true);
						// BulkInsertdata throws if the target table does not exist.
						// CreateOracleTable is the method that creates missing tables.
						BulkInsertdata(dtbl.TableName.Trim(), dtbl);
					}
					// Completed only after every table has loaded. A failure on any table leaves
					// the scope uncompleted.
					transactionScope.Complete();
					_logger.Log(LogLevels.logDEBUGINFO,
						string.Format("DataSyncDataAccess: Inserting gathered data in analysis tables completed."), silentLog: true);
				}
				catch (Exception ex)
				{
					// The exception is logged through Logger and then passed on to the caller. The
					// finally still closes the connection and restores the indent.
					Logger.LogError(ex);
					throw ex;
				}
				finally
				{
					if (conn != null && conn.State == ConnectionState.Open) conn.Close();
					_logger.IndentLevel--;
				}
			}
		}

		/// <summary>
		/// Prepares each gathered table for loading. A table missing from dba_tables is built by
		/// CreateTable from the DataTable. An existing table has its rows for receiverCUID deleted,
		/// so reloading the same receiver does not duplicate rows.
		/// </summary>
		public void CreateOracleTable(string receiverCUID, DataSet dstGatheredTable)
		{
			string sqlString = "";
			DbCommand cmd = null;
			DbConnection conn = null;
			foreach (DataTable dtbl in dstGatheredTable.Tables)
			{
				string tableName = dtbl.TableName.ToUpper().Trim().TrimStart('\r', '\n', '\t').TrimEnd('\r', '\n', '\t');
				sqlString = "select * from dba_tables where table_name = :tableName";
				cmd = POSDB.GetSqlStringCommand(sqlString);
				POSDB.AddInParameter(cmd, "tableName", DbType.String, tableName);
				// The existence check runs through GetDataSet without an explicit connection. Only
				// the delete below opens one.
				var ds = GetDataSet(cmd);
				if (ds.Tables[0].Rows.Count == 0)
					CreateTable(tableName, dtbl);
				else
				{
					// Each delete runs in its own scope, which is completed before the connection
					// is disposed.
					using (var transactionScope = TransactionScopeFactory.CreateTransactionScope())
					{
						conn = POSDB.CreateConnection();
						if (conn.State != ConnectionState.Open) conn.Open();
						sqlString = "delete from " + tableName + " where CUID = :receiverCUID";
						cmd = POSDB.GetSqlStringCommand(sqlString);
						POSDB.AddInParameter(cmd, "receiverCUID", DbType.String, receiverCUID);
						cmd.Connection = conn;
						cmd.ExecuteNonQuery();
						transactionScope.Complete();
						conn.Dispose();
					}
				}
			}
		}
		#endregion

		#region Event
		/// <summary>
		/// Runs on the caller's connection, so it shares whatever transaction that connection is
		/// in. The int event code is formatted into the SQL text.
		/// </summary>
		void DeleteEventForSite(int eventCode, DbConnection transactionScopeConnection)
		{
			string sqlString = "Delete from psite_event where code = " + eventCode;
			DbCommand command = POSDB.GetSqlStringCommand(sqlString);
			command.Connection = transactionScopeConnection;
			RunLoggedExecuteNonQuery_Local(command);
		}

		/// <summary>
		/// Removes TEMP_ALLOC_ITEM rows for one reference code on the caller's connection, with the
		/// code bound as a parameter.
		/// </summary>
		void DeleteTempAllocItem(string refCode, DbConnection transactionScopeConnection)
		{
			string sqlString = "DELETE FROM TEMP_ALLOC_ITEM WHERE CODE = :refCode";
			DbCommand command = POSDB.GetSqlStringCommand(sqlString);
			POSDB.AddInParameter(command, "refCode", DbType.String, refCode);
			command.Connection = transactionScopeConnection;
			RunLoggedExecuteNonQuery_Local(command);
		}

		/// <summary>
		/// Works like DeleteTempAllocItem, but on TEMP_ALLOC_LPCARD.
		/// </summary>
		void DeleteTempAllocLPCard(string refCode, DbConnection transactionScopeConnection)
		{
			string sqlString = "DELETE FROM TEMP_ALLOC_LPCARD WHERE CODE = :refCode";
			DbCommand command = POSDB.GetSqlStringCommand(sqlString);
			POSDB.AddInParameter(command, "refCode", DbType.String, refCode);
			command.Connection = transactionScopeConnection;
			RunLoggedExecuteNonQuery_Local(command);
		}

		/// <summary>
		/// Archives all PSITE_EVENT rows for one DXSendId on the caller's connection. The steps run
		/// in order: clear the temp allocation tables through p_del_temp_alloc_tables, copy the
		/// rows into PSITE_EVENT_ARCHIVE, then delete the originals. The copy must run before the
		/// delete, or nothing would be archived.
		/// </summary>
		void ArchiveEvent(int dxSendID, DbConnection transactionScopeConnection)
		{
			string sqlString;
			DbCommand command = null;

			_logger.Log(LogLevels.logDEBUGINFO, string.Format("DataSyncDataAccess: getting event information from PSITE_EVENT for DXSendId {0}", dxSendID), silentLog: true);
			var cmd = new OracleCommand("SELECT * FROM PSITE_EVENT WHERE DXSendId = " + dxSendID);
			cmd.Connection = (OracleConnection)transactionScopeConnection;
			OracleDataAdapter adapter = new OracleDataAdapter(cmd);
			DataSet dsOrgEvent = new DataSet();
			adapter.Fill(dsOrgEvent);
			// With no matching events, the method returns before the stored procedure runs, and
			// nothing is logged as archived.
			if (dsOrgEvent.Tables[0].Rows.Count == 0) return;
			_logger.Log(LogLevels.logDEBUGINFO, string.Format("DataSyncDataAccess: Total {0} events found for archiving...", dsOrgEvent.Tables[0].Rows.Count), silentLog: true);

			try
			{
				_logger.IndentLevel += 1;
				_logger.Log(LogLevels.logDEBUGINFO, string.Format("DataSyncDataAccess: Deleting temp tables"), silentLog: true);
				sqlString = "p_del_temp_alloc_tables";
				command = POSDB.GetStoredProcCommand(sqlString);
				POSDB.AddInParameter(command, "p_dxsendid", DbType.Int32, dxSendID);
				command.Connection = transactionScopeConnection;
				RunLoggedExecuteNonQuery_Local(command);

				_logger.Log(LogLevels.logDEBUGINFO, string.Format("DataSyncDataAccess: Archiving event. DXSendId = {0}...", dxSendID), silentLog: true);
				// INSERT ... SELECT copies each column across and stamps SYSDATE as ARCHIVETIME,
				// so the archive time comes from the database clock.
				sqlString = "INSERT INTO PSITE_EVENT_ARCHIVE(CODE,ADMSITE_CODE,EVENTTYPE,REFCODE,TIME,DXSENDID,CALLEREXE,ARCHIVETIME,EVENT_TRACK_CODE) SELECT CODE, ADMSITE_CODE,EVENTTYPE,REFCODE,TIME,DXSENDID,CALLEREXE,SYSDATE ARCHIVETIME,EVENT_TRACK_CODE  FROM PSITE_EVENT WHERE DXSENDID = " + dxSendID;
				command = POSDB.GetSqlStringCommand(sqlString);
				command.Connection = transactionScopeConnection;
				RunLoggedExecuteNonQuery_Local(command);

				_logger.Log(LogLevels.logDEBUGINFO, string.Format("DataSyncDataAccess: Deleting from psite_event. DXSendId = {0}...", dxSendID), silentLog: true);
				sqlString = "DELETE FROM PSITE_EVENT WHERE  DXSENDID = " + dxSendID;
				command = POSDB.GetSqlStringCommand(sqlString);
				command.Connection = transactionScopeConnection;
				RunLoggedExecuteNonQuery_Local(command);
			}
			finally
			{
				_logger.IndentLevel -= 1;
			}
			// Logged only when all three statements succeed. An exception propagates after the
			// indent has been restored.
			_logger.Log(LogLevels.logINFORMATION,
				string.Format("DataSyncDataAccess: All events for DxSendId {0} archived successfully.", dxSendID), silentLog: true);
		}
		#endregion

		#region helper methods
		private DataSet GetDataSetWeb(string source, ColumnList columnsToFetch, FilterCriteria criteria, VeldeBex.Core.SortOrder order)
		{
			// GetSQL builds the text from the source, columns, filter and order, with -1 passed as
			// its last argument. The result runs as plain text on WebDB.
			string sqlString = GetSQL(source, columnsToFetch, criteria, order, -1);
			return WebDB.ExecuteDataSet(CommandType.Text, sqlString);
		}

		/// <summary>
		/// Uses the same blob-reading pattern as GetLicenseAllocation_Local, but reads FileData of
		/// the first V_DXSENDDATA row for the given DxsendId.
		/// </summary>
		private byte[] GetBinaryDataFromDXSend(int dxSendId)
		{
			byte[] sourceBinary = null;

			OracleConnection conn = new OracleConnection(POSDB.ConnectionString);
			conn.Open();
			string query = "Select FileData from V_DXSENDDATA where DxsendId = " + dxSendId;

			OracleCommand command = new OracleCommand(query, conn);
			OracleBlob blob = null;
			try
			{
				_logger.IndentLevel += 1;
				_logger.Log(LogLevels.logLOWLEVELINFO,
					string.Format("DataSyncDataAccess: Starting to get binary data from DXSendData..."), /*silentLog*/true);
				command.Transaction = command.Connection.BeginTransaction();
				using (var reader = command.ExecuteReader())
				{
					reader.Read();
					blob = reader.GetOracleBlob(0);    //Blob will be opended from here.
					sourceBinary = new byte[blob.Length];    //Allocating space to readbuffer                
					blob.Read(sourceBinary, 0, Convert.ToInt32(blob.Length));    //Read the Binary data into the buffer                    
				}
				command.Transaction.Commit();
				_logger.Log(LogLevels.logLOWLEVELINFO,
					string.Format("DataSyncDataAccess: Binary data obtained from DXSendData, size {0} bytes.", sourceBinary.Length), /*silentLog*/true);
			}
			finally
			{
				_logger.IndentLevel -= 1;
				if (blob != null) blob.Dispose();    //Closing the blob
				conn.Close();
				command.Dispose();
				conn.Dispose();
			}

			return sourceBinary;
		}

		public byte[] GetBinaryDataForCustomDataGathererPatch(string patchCirculationId)
		{
			return null;
		}

		private void InsertCustomDataGathererData(int patchCirculationId, byte[] bytesToWrite)
		{
		}

		/// <summary>
		/// Writes the bytes unchanged, without compressing them. FileMode.Create replaces any
		/// existing file. Closing the writer also closes the file stream.
		/// </summary>
		void WriteToZipFile(byte[] bytes, string zipFileName)
		{
			FileStream fileStream = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
			BinaryWriter writer = new BinaryWriter(fileStream);
			writer.Write(bytes);
			writer.Close();
		}

		/// <summary>
		/// Builds a path under ApplicationPath\DXArchive. For example, dxId 42 with type "dxsend"
		/// gives DXArchive\Send\DXSEND_42.zip. The comparison ignores case. Any other type leaves
		/// fileName empty, so the file is named ".zip" directly in DXArchive.
		/// </summary>
		void CreateZip(int dxId, string dxType, byte[] dataFile)
		{
			string fileName = "";
			string folderName = Path.Combine(VeldeBex.AppContext.ApplicationPath, "DXArchive");
			if (dxType.ToUpper() == "DXSEND")
			{
				fileName = "DXSEND_" + dxId.ToString();
				folderName = Path.Combine(folderName, "Send");
			}
			if (dxType.ToUpper() == "DXRECEIVE")
			{
				fileName = "DXRECEIVE_" + dxId.ToString();
				folderName = Path.Combine(folderName, "Receive");
			}
			string zipFileName = fileName + ".zip";

			// Creates the Send or Receive folder on first use, so later writes do not fail on a
			// missing directory.
			if (!Directory.Exists(folderName))
			{
				Directory.CreateDirectory(folderName);
			}

			fileName = Path.Combine(folderName, zipFileName);
			WriteToZipFile(dataFile, Path.Combine(folderName, fileName));
		}

		/// <summary>
		/// Inserts every row of the DataTable with one Oracle array-bound INSERT. Each supported
		/// column becomes one parameter holding all rows' values, and ArrayBindCount tells the
		/// provider how many rows to send.
		/// </summary>
		void BulkInsertdata(string targetTable, DataTable dtbl)
		{
			try
			{
				string connectionString = VeldeBex.AppContext.ConnectionString;
				OracleConnection con = new OracleConnection(connectionString);
				con.Open();

				// Normalized the same way as the existence checks, so "\tsales " targets "SALES".
				string tableName = targetTable.ToUpper().Trim().TrimStart('\r', '\n', '\t').TrimEnd('\r', '\n', '\t');
				using (OracleCommand checkCmd = con.CreateCommand())
				{
					checkCmd.CommandText = "select count(*) from dba_tables where table_name = :tableName";
					checkCmd.Parameters.Add("tableName", OracleDbType.Varchar2).Value = tableName;
					// A missing table throws here before any parameters are built.
					if (Convert.ToInt32(checkCmd.ExecuteScalar()) == 0)
						throw new Exception(string.Format("Table {0} does not exist.", tableName));
				}

				OracleCommand cmd = con.CreateCommand();
				string Cols = string.Empty;
				// Only int, string, decimal and DateTime columns get parameters. The INSERT has no
				// column list, so the bound values must line up with the target table's column
				// order.
				foreach (DataColumn dcol in dtbl.Columns)
				{
					// The name comes from the column's position. For example, the third column
					// becomes "p2_p".
					string ColName = "p" + dtbl.Columns.IndexOf(dcol).ToString() + "_p";
					if (dcol.DataType == typeof(int))
					{
						// Field<int>, Field<decimal> and Field<DateTime> throw on DBNull. Only
						// string columns can carry nulls into the array.
						var arr = dtbl.AsEnumerable().Select(row => row.Field<int>(dcol.ColumnName)).ToArray();
						if (string.IsNullOrEmpty(Cols))
							Cols = ":" + ColName;
						else
							Cols = Cols + ", :" + ColName;
						cmd.Parameters.Add(ColName, OracleDbType.Int32);
						cmd.Parameters[ColName].Value = arr;
					}
					if (dcol.DataType == typeof(string))
					{
						var arr = dtbl.AsEnumerable().Select(row => row.Field<string>(dcol.ColumnName)).ToArray();
						if (string.IsNullOrEmpty(Cols))
							Cols = ":" + ColName;
						else
							Cols = Cols + ", :" + ColName;
						cmd.Parameters.Add(ColName, OracleDbType.Varchar2);
						cmd.Parameters[ColName].Value = arr;
					}
					if (dcol.DataType == typeof(decimal))
					{
						var arr = dtbl.AsEnumerable().Select(row => row.Field<decimal>(dcol.ColumnName)).ToArray();
						if (string.IsNullOrEmpty(Cols))
							Cols = ":" + ColName;
						else
							Cols = Cols + ", :" + ColName;
						cmd.Parameters.Add(ColName, OracleDbType.Decimal);
						cmd.Parameters[ColName].Value = arr;
					}
					if (dcol.DataType == typeof(DateTime))
					{
						var arr = dtbl.AsEnumerable().Select(row => row.Field<DateTime>(dcol.ColumnName)).ToArray();
						if (string.IsNullOrEmpty(Cols))
							Cols = ":" + ColName;
						else
							Cols = Cols + ", :" + ColName;
						cmd.Parameters.Add(ColName, OracleDbType.Date);
						cmd.Parameters[ColName].Value = arr;
					}
				}
				// The quoted name matches the upper-cased table exactly. For example, an int
				// column and a string column give INSERT INTO "SALES" VALUES(:p0_p, :p1_p).
				cmd.CommandText = string.Format("INSERT INTO \"{0}\" VALUES({1})", tableName, Cols);
				cmd.ArrayBindCount = dtbl.Rows.Count;
				cmd.ExecuteNonQuery();
				cmd.Dispose();
				con.Close();
			}
			catch (Exception e)
			{
				// The caller receives a plain Exception that carries only the original message.
				throw new Exception(e.Message);
			}
		}
		#endregion
	}
}
