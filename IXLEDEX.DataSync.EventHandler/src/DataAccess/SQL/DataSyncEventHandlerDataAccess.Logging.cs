/*
 * Writes synchronized point-of-sale data to the local POS database and provides logged helpers for
 * running SQL. Most public methods build a stored-procedure command on POSDB, bind named
 * parameters (text through CLRToDBValueConverter.ConvertString) and pass the command to
 * RunLoggedExecuteNonQuery_Local. That runner applies _commandTimeout and retries up to five times
 * on error numbers 1205 and 1213, which it treats as deadlocks. It swallows error 50000 as handled
 * by the procedure and logs the parameters of non-SQL failures. The read helpers log their SQL at
 * debugSQL level and rethrow after logging on failure. Every helper raises the logger indent and
 * restores it in finally.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Transactions;

using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using VeldeBex;
using VeldeBex.Core;

using NPOS.Types.DataSync;
using Common.Types.DataSync;
using SortOrder = VeldeBex.Core.SortOrder;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
	public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
	{
        #region DX-WebTransaction
        #region OfflineSale

        #region SP_InsertOnlinesaleItem
        public Int32 InsertOnlinesaleItem(Int32 id, Int32 parentId, Int32 ParentDetailId, String StockPointId, String itemId, decimal qty, decimal MRP, decimal rate, String remarks, decimal discount, decimal ShipmentChgAmt, decimal GiftWrapChgAmt, decimal CodChgAmt, decimal ExtraTaxChgAmt, decimal NetAmt, decimal TaxableAmt, decimal TaxAmt, String HSNSACCode, String TaxDescription, decimal IGSTRate, decimal CGSTRate, decimal SGSTRate, decimal CESSRate, decimal IGSTAmt, decimal CGSTAmt, decimal SGSTAmt, decimal CESSAmt, String intgRef1, String intgRef2, String intgRef3, String intgRef4, String itemPromoCode, String itemPromoNo, String itemPromoName, Nullable<decimal> itemPromoAmt, Nullable<DateTime> itemPromoStartDate, Nullable<DateTime> itemPromoEndDate, Nullable<decimal> memoDiscountAmt, String memoDiscountType, String memoPromoCode, String memoPromoNo, String memoPromoName, Nullable<DateTime> memoPromoStartDate, Nullable<DateTime> memoPromoEndDate, Nullable<decimal> memoPromoSlabFrom, Nullable<decimal> memoPromoSlabTo, String memoDiscountDesc, String memoCouponCode, Nullable<Int64> memoCouponOfferCode, decimal gross)
		{
			// Create SQL Command to execute  the stored procedure:
			String sqlCommandText = "spDxOnlineSaleItemIns";
			DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);
			POSDB.AddInParameter(command, "ParentId", DbType.Int32, parentId);
			POSDB.AddInParameter(command, "ParentDetailId", DbType.Int32, ParentDetailId);
			// Text values go through CLRToDBValueConverter.ConvertString before binding, while
			// numeric, date and nullable values are bound exactly as passed.
			POSDB.AddInParameter(command, "StockPointId", DbType.String, CLRToDBValueConverter.ConvertString(StockPointId));
			POSDB.AddInParameter(command, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(itemId));
			POSDB.AddInParameter(command, "Qty", DbType.Decimal, qty);
			POSDB.AddInParameter(command, "MRP", DbType.Decimal, MRP);
			POSDB.AddInParameter(command, "Rate", DbType.Decimal, rate);
			POSDB.AddInParameter(command, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
			POSDB.AddInParameter(command, "Discount", DbType.Decimal, discount);
			POSDB.AddInParameter(command, "ShipmentChgAmt", DbType.Decimal, ShipmentChgAmt);
			POSDB.AddInParameter(command, "GiftWrapChgAmt", DbType.Decimal, GiftWrapChgAmt);
			POSDB.AddInParameter(command, "CodChgAmt", DbType.Decimal, CodChgAmt);
			POSDB.AddInParameter(command, "ExtraTaxChgAmt", DbType.Decimal, ExtraTaxChgAmt);
			POSDB.AddInParameter(command, "NetAmt", DbType.Decimal, NetAmt);
			POSDB.AddInParameter(command, "TaxableAmt", DbType.Decimal, TaxableAmt);
			POSDB.AddInParameter(command, "TaxAmt", DbType.Decimal, TaxAmt);
			POSDB.AddInParameter(command, "HSNSACCode", DbType.String, CLRToDBValueConverter.ConvertString(HSNSACCode));
			POSDB.AddInParameter(command, "TaxDescription", DbType.String, CLRToDBValueConverter.ConvertString(TaxDescription));
			POSDB.AddInParameter(command, "IGSTRate", DbType.Decimal, IGSTRate);
			POSDB.AddInParameter(command, "CGSTRate", DbType.Decimal, CGSTRate);
			POSDB.AddInParameter(command, "SGSTRate", DbType.Decimal, SGSTRate);
			POSDB.AddInParameter(command, "CESSRate", DbType.Decimal, CESSRate);
			POSDB.AddInParameter(command, "IGSTAmt", DbType.Decimal, IGSTAmt);
			POSDB.AddInParameter(command, "CGSTAmt", DbType.Decimal, CGSTAmt);
			POSDB.AddInParameter(command, "SGSTAmt", DbType.Decimal, SGSTAmt);
			POSDB.AddInParameter(command, "CESSAmt", DbType.Decimal, CESSAmt);
			POSDB.AddInParameter(command, "IntgRef1", DbType.String, CLRToDBValueConverter.ConvertString(intgRef1));
			POSDB.AddInParameter(command, "IntgRef2", DbType.String, CLRToDBValueConverter.ConvertString(intgRef2));
			POSDB.AddInParameter(command, "IntgRef3", DbType.String, CLRToDBValueConverter.ConvertString(intgRef3));
			POSDB.AddInParameter(command, "IntgRef4", DbType.String, CLRToDBValueConverter.ConvertString(intgRef4));
			POSDB.AddInParameter(command, "ItemPromoCode", DbType.String, CLRToDBValueConverter.ConvertString(itemPromoCode));
			POSDB.AddInParameter(command, "ItemPromoNo", DbType.String, CLRToDBValueConverter.ConvertString(itemPromoNo));
			POSDB.AddInParameter(command, "ItemPromoName", DbType.String, CLRToDBValueConverter.ConvertString(itemPromoName));
			POSDB.AddInParameter(command, "ItemPromoAmt", DbType.Decimal, itemPromoAmt);
			POSDB.AddInParameter(command, "ItemPromoStartDate", DbType.DateTime, itemPromoStartDate);
			POSDB.AddInParameter(command, "ItemPromoEndDate", DbType.DateTime, itemPromoEndDate);
			POSDB.AddInParameter(command, "MemoDiscountAmt", DbType.Decimal, memoDiscountAmt);
			POSDB.AddInParameter(command, "MemoDiscountType", DbType.String, CLRToDBValueConverter.ConvertString(memoDiscountType));
			POSDB.AddInParameter(command, "MemoPromoCode", DbType.String, CLRToDBValueConverter.ConvertString(memoPromoCode));
			POSDB.AddInParameter(command, "MemoPromoNo", DbType.String, CLRToDBValueConverter.ConvertString(memoPromoNo));
			POSDB.AddInParameter(command, "MemoPromoName", DbType.String, CLRToDBValueConverter.ConvertString(memoPromoName));
			POSDB.AddInParameter(command, "MemoPromoStartDate", DbType.DateTime, memoPromoStartDate);
			POSDB.AddInParameter(command, "MemoPromoEndDate", DbType.DateTime, memoPromoEndDate);
			POSDB.AddInParameter(command, "MemoPromoSlabFrom", DbType.Decimal, memoPromoSlabFrom);
			POSDB.AddInParameter(command, "MemoPromoSlabTo", DbType.Decimal, memoPromoSlabTo);
			POSDB.AddInParameter(command, "MemoDiscountDesc", DbType.String, CLRToDBValueConverter.ConvertString(memoDiscountDesc));
			POSDB.AddInParameter(command, "MemoCouponCode", DbType.String, CLRToDBValueConverter.ConvertString(memoCouponCode));
			POSDB.AddInParameter(command, "MemoCouponOfferCode", DbType.Int64, memoCouponOfferCode);
            POSDB.AddInParameter(command, "Gross", DbType.Decimal, gross);
            // NewId is declared as an output Int32 and is read back only after the command has
            // run.
            POSDB.AddOutParameter(command, "NewId", DbType.Int32, 10);
            RunLoggedExecuteNonQuery_Local(command); 

            // If the procedure leaves NewId as DBNull, ToString gives an empty string and
            // Int32.Parse throws FormatException. This can happen when the runner swallows an
            // error 50000 from the procedure.
            return Int32.Parse(POSDB.GetParameterValue(command, "NewId").ToString());

		}
		#endregion	// SP_InsertOnlinesaleItem
        #endregion  //OfflineSale

        #region  POSBillCN
        /// <summary>
        /// Sends the whole DataTable as one table-valued (Structured) parameter, so all rows go to
        /// the procedure in a single call. The table's columns must match the procedure's table
        /// type.
        /// </summary>
        public void InsertPOSBillCN(DataTable POSBillCN)
        {
            string sqlCommandText = "";

            sqlCommandText = "spDxOpeningCNInsUpdBatch";
            DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);

            POSDB.AddInParameter(command, "OpeningCNVar", SqlDbType.Structured, POSBillCN);

            RunLoggedExecuteNonQuery_Local(command);

        }

        #endregion
        #region  POSBillDN
        /// <summary>
        /// Works the same way as InsertPOSBillCN, but with the DN procedure and the OpeningDNVar
        /// parameter.
        /// </summary>
        public void InsertPOSBillDN(DataTable POSBillDN)
        {
            string sqlCommandText = "";

            sqlCommandText = "spDxOpeningDNInsUpdBatch";
            DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);

            POSDB.AddInParameter(command, "OpeningDNVar", SqlDbType.Structured, POSBillDN);

            RunLoggedExecuteNonQuery_Local(command);

        }

        #endregion
        #region  POSBillItemReturn
        /// <summary>
        /// This overload and the one taking (Int32, string) call the same procedure with the same
        /// two parameters. The compiler picks one by the order of the argument types.
        /// </summary>
        public void DeletePOSBillItemReturn(String retStoreCUID, Int32 retPOSBillitemId)
        {

            string sqlCommandText = "";
            sqlCommandText = "spDxPOSBillItemReturnDel";

            DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);

            POSDB.AddInParameter(command, "RetPOSBillitemId", SqlDbType.Int, retPOSBillitemId);
            POSDB.AddInParameter(command, "RetStoreCUID", SqlDbType.VarChar, retStoreCUID);

            RunLoggedExecuteNonQuery_Local(command);
        }

        public void InsertPOSBillItemReturn(Int32 posBillId, Int32 posBillItemId, String retStoreCUID, Int32 retPOSBillId, Int32 retPOSBillitemId, String retBillNo, DateTime retBillDate, decimal retQTY)
        {

            string sqlCommandText = "";
            sqlCommandText = "spDxPOSBillItemReturnIns";

            DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);

            POSDB.AddInParameter(command, "POSBillId", SqlDbType.Int, posBillId);
            POSDB.AddInParameter(command, "POSBillItemId", SqlDbType.Int, posBillItemId);
            POSDB.AddInParameter(command, "RetStoreCUID", SqlDbType.VarChar, retStoreCUID);
            POSDB.AddInParameter(command, "RetPOSBillId", SqlDbType.Int, retPOSBillId);
            POSDB.AddInParameter(command, "RetBillNo", SqlDbType.VarChar, retBillNo);
            POSDB.AddInParameter(command, "RetBillDate", SqlDbType.DateTime, retBillDate);
            POSDB.AddInParameter(command, "RetPOSBillitemId", SqlDbType.Int, retPOSBillitemId);
            POSDB.AddInParameter(command, "RetQTY", SqlDbType.Decimal, retQTY);
            

            RunLoggedExecuteNonQuery_Local(command);
        }


        public void InsertPOSBillItemReturnVoid(Int32 posBillId, Int32 posBillItemId, String retStoreCUID, Int32 retPOSBillId, Int32 retPOSBillitemId, String retBillNo, DateTime retBillDate, decimal retQTY)
        {

            string sqlCommandText = "";
            sqlCommandText = "spDxPOSBillItemReturnVoidIns";

            DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);

            // The void variant binds posBillId and posBillItemId under the names POSBillVoidId and
            // POSBillItemVoidId. The other six parameters match InsertPOSBillItemReturn.
            POSDB.AddInParameter(command, "POSBillVoidId", SqlDbType.Int, posBillId);
            POSDB.AddInParameter(command, "POSBillItemVoidId", SqlDbType.Int, posBillItemId);
            POSDB.AddInParameter(command, "RetStoreCUID", SqlDbType.VarChar, retStoreCUID);
            POSDB.AddInParameter(command, "RetPOSBillId", SqlDbType.Int, retPOSBillId);
            POSDB.AddInParameter(command, "RetBillNo", SqlDbType.VarChar, retBillNo);
            POSDB.AddInParameter(command, "RetBillDate", SqlDbType.DateTime, retBillDate);
            POSDB.AddInParameter(command, "RetPOSBillitemId", SqlDbType.Int, retPOSBillitemId);
            POSDB.AddInParameter(command, "RetQTY", SqlDbType.Decimal, retQTY);


            RunLoggedExecuteNonQuery_Local(command);
        }

        public void DeletePOSBillItemReturn(Int32 retPOSBillitemId, string retStoreCUID)
        {

            string sqlCommandText = "";
            sqlCommandText = "spDxPOSBillItemReturnDel";

            DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);

            POSDB.AddInParameter(command, "RetPOSBillitemId", SqlDbType.Int, retPOSBillitemId);
            POSDB.AddInParameter(command, "RetStoreCUID", SqlDbType.VarChar, retStoreCUID);

            RunLoggedExecuteNonQuery_Local(command);
        }

        public void DeletePOSBillItemReturnVoid(Int32 retPOSBillitemVoidId, string retStoreCUID)
        {

            string sqlCommandText = "";
            sqlCommandText = "spDxPOSBillItemReturnVoidDel";

            DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);

            // The void id is bound under the same name, RetPOSBillitemId, that the non-void delete
            // uses. Only the procedure called differs.
            POSDB.AddInParameter(command, "RetPOSBillitemId", SqlDbType.Int, retPOSBillitemVoidId);
            POSDB.AddInParameter(command, "RetStoreCUID", SqlDbType.VarChar, retStoreCUID);

            RunLoggedExecuteNonQuery_Local(command);
        }


        #endregion
        #region OutwardOnlineOrder
        public void DeleteOnlinesaleItem(int storeCode, string invNo)
        {

        }

        public void DeleteOnlinesaleDoc(Int32 docId)
        {

            string sqlCommandText = "";
            sqlCommandText = "spDxOnlineSaleDel";

            DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);
            // The Int32 id is bound as DbType.Int64; every int value fits without loss.
            POSDB.AddInParameter(command, "Id", DbType.Int64, docId);

            RunLoggedExecuteNonQuery_Local(command);
        }
        #endregion
        #endregion  //DX-WebTransaction

        #region Code
        #region Logging methods

        /// <summary>
        /// Builds SQL from the source, columns, criteria and order with GetSQL, logs it, and runs
        /// it through GetDataSet. sql starts as "" so the catch block can log it; if GetSQL itself
        /// throws, the error log shows an empty statement.
        /// </summary>
        private DataSet LoggedGetDataSet(String source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
				string sql = "";

			try
			{
				_logger.IndentLevel++;
				sql = GetSQL(source, columnsToFetch, criteria, order);
				_logger.Log(DXLogType.debugSQL, sql);
				return GetDataSet(sql);
			}
			catch (Exception x)
			{
				_logger.Log(DXLogType.error, sql);
				_logger.LogError(x);
				throw;
			}
			finally
			{
				_logger.IndentLevel--;
			}
		}

		/// <summary>
		/// The query text is known before anything runs, so the error log always shows the full
		/// statement. The indent is raised before the try, but finally still lowers it on every
		/// path.
		/// </summary>
		private DataSet LoggedGetDataSet(String query)
		{
			_logger.IndentLevel++;

			try
			{
				_logger.Log(DXLogType.debugSQL, query);
				return GetDataSet(query);
			}
			catch (Exception x)
			{
				_logger.Log(DXLogType.error, query);
				_logger.LogError(x);
				throw;
			}
			finally
			{
				_logger.IndentLevel--;
			}
		}



		/// <summary>
		/// Same as the first LoggedGetDataSet, except that it passes -1 as an extra GetSQL argument
		/// and runs the text against WebDB instead of POSDB.
		/// </summary>
		private DataSet LoggedGetDataSetWeb(String source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
				string sql = "";

			try
			{
				_logger.IndentLevel++;
				sql = GetSQL(source, columnsToFetch, criteria, order, -1);
				_logger.Log(DXLogType.debugSQL, sql);
				return WebDB.ExecuteDataSet(CommandType.Text, sql);
			}
			catch (Exception x)
			{
				_logger.Log(DXLogType.error, sql);
				_logger.LogError(x);
				throw;
			}
			finally
			{
				_logger.IndentLevel--;
			}
		}



		/// <summary>
		/// Runs a prepared command with deadlock retries. Errors numbered 50000 are logged at debug
		/// level and swallowed, so the caller carries on as if the command had succeeded. Other SQL
		/// errors are rethrown unchanged. Non-SQL errors are rethrown after the parameter values
		/// are logged.
		/// </summary>
		private void RunLoggedExecuteNonQuery_Local(DbCommand command)
		{
            try
			{
				_logger.IndentLevel++;
				_logger.Log(DXLogType.debug, String.Format("Running command: {0}", command.CommandText));

                // The timeout is set once, before the first attempt, and stays in force for every
                // retry.
                command.CommandTimeout = _commandTimeout;
				const int retryLimit = 5;

				// try x times
				bool commandSuccessful = true;
				// Trace: a deadlock on attempts 1 to 4 clears commandSuccessful, waits and loops
				// again. A deadlock on attempt 5 rethrows. This gives at most five executions and
				// four waits, and any success breaks out at once.
				for (var i = 1; i <= retryLimit; i++)
				{
					// reset
					commandSuccessful = true;

					// try
					try
					{
						// A command that already carries a connection runs on that connection.
						// Otherwise POSDB supplies one and runs the command.
						if (command.Connection != null)
							command.ExecuteNonQuery();
						else
							POSDB.ExecuteNonQuery(command);
					}
					catch (SqlException x)
					{
						// deadlock occured: if have to try multiple time then wait for some random period and retry
						if (x.Number == 1205 || x.Number == 1213)
						{
							commandSuccessful = false;

							// if retry exhausted
							if (i == retryLimit)
								throw;

							// wait
							Random random = new Random();
							// Random.Next excludes its upper bound, so each wait is between 100
							// and 999 milliseconds. The random delay makes competing sessions less
							// likely to collide again on the retry.
							var postponement = random.Next(100, 1000);
							_logger.Log(DXLogType.debug, String.Format("DEADLOCK occured: Try - {0}, Waiting random...{1} milliseconds.", i, postponement.ToString()));
							System.Threading.Thread.Sleep(postponement);
						}
						else
						{
							// Any SQL error other than the two deadlock numbers ends the loop on
							// its first occurrence without retrying.
							throw;
						}
					}

					// stop
					if (commandSuccessful)
						break;
				}

			}
			catch (Exception x)
			{
				// A deadlock that is still failing after the fifth attempt also arrives here.
				// Because it is a SqlException other than 50000, it is rethrown without the
				// parameter dump.
				if (x is SqlException && ((SqlException)x).Number == 50000)
				{
					// Exception from stored procedure => handled
					_logger.Log(DXLogType.debug, String.Format("Exception occured and handled in stored procedure. Exception message: {0}", x.Message));
				}
				else if (x is SqlException)
				{
					throw;
				}
				else
				{
				_logger.LogError(x);

				//save the parameter state in log
				string s = "Parameter collection state: ";
					_logger.Log(DXLogType.error, s);
				foreach(DbParameter param in command.Parameters)
				{
						// DBNull values print as NULL. Other values are concatenated as text, so a
						// plain null prints as nothing.
						s = "Name: " + param.ParameterName + ", Type: " + param.DbType + ", Value: " + ((param.Value == System.DBNull.Value) ? "NULL" : param.Value);
						_logger.Log(DXLogType.error, s);
				}
				throw;
			}
			}
			finally
			{
				// The indent is restored on every path, including the path where error 50000 is
				// swallowed.
				_logger.IndentLevel--;
			}
		}

        /// <summary>
        /// Runs raw SQL text with the same five-attempt deadlock retry. Unlike the command
        /// overload, it has no special case for error 50000: every failure logs the SQL and the
        /// error, then rethrows.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(String sqlText)
		{
				try
			{
				_logger.IndentLevel++;
				_logger.Log(DXLogType.debugSQL, sqlText);

			const int retryLimit = 5;

			DbCommand command = POSDB.GetSqlStringCommand(sqlText);

			// try x times
			bool commandSuccessful = true;
			for (var i = 1; i <= retryLimit; i++)
			{
				// reset
				commandSuccessful = true;

				// try
				try
				{
                    // Each attempt runs the text directly through POSDB. The command timeout set
                    // in the other overload is not applied here.
                    POSDB.ExecuteNonQuery(CommandType.Text, sqlText);
				}
				catch (SqlException x)
				{
					// deadlock occured: if have to try multiple time then wait for some random period and retry
					if (x.Number == 1205 || x.Number == 1213)
					{
						commandSuccessful = false;

						// if retry exhausted
						if (i == retryLimit)
							throw;

						// wait
						Random random = new Random();
						var postponement = random.Next(100, 1000);
						_logger.Log(DXLogType.debug, String.Format("DEADLOCK occured: Try - {0}, Waiting random...{1} milliseconds.", i, postponement.ToString()));
						System.Threading.Thread.Sleep(postponement);
					}
					else
					{
						throw;
					}
				}

				// stop
				if (commandSuccessful)
					break;
			}

			}
			catch (Exception x)
			{
				// Non-deadlock errors reach this block straight away, and deadlocks reach it after
				// the fifth attempt. Both are logged with the SQL text and rethrown.
				_logger.Log(DXLogType.error, sqlText);
				_logger.LogError(x);
				throw;
			}
			finally
			{
				_logger.IndentLevel--;
			}
        }

        #endregion   //Logging methods

        #region AppSetting
            /// <summary>
            /// LastModifiedById is bound from _systemUserId, not from lastmodifiedById. Value is
            /// bound as given, while shortCode passes through ConvertString.
            /// </summary>
            public void UpdateAppSettingValue(String shortCode, String value, DateTime lastModifiedOn, int lastmodifiedById)
            {
                string sqlCommandText = "";

                sqlCommandText = "spMDAppSettingUpd";

                    DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);

                    POSDB.AddInParameter(command, "AppSettingShortCode", DbType.String, CLRToDBValueConverter.ConvertString(shortCode));
                    POSDB.AddInParameter(command, "Value", DbType.String, value);
                    POSDB.AddInParameter(command, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
                    POSDB.AddInParameter(command, "LastModifiedById", DbType.Int32, _systemUserId);

                    RunLoggedExecuteNonQuery_Local(command);
            }
            #endregion  //AppSetting

        #region Reports
            public void RemoveParentLayout(int parentLayoutId)
            {
                string sqlCommandText = "";

                sqlCommandText = "spDxPivotReportLayoutDel";

                    DbCommand command = POSDB.GetStoredProcCommand(sqlCommandText);
                    POSDB.AddInParameter(command, "ParentLayoutId", DbType.Int32, parentLayoutId);
                
                    RunLoggedExecuteNonQuery_Local(command);
            }
            #endregion Reports

        #region OTHER
        public void UpdateEnforcedVersionInSysInfo(String enforcedVersion)
        {
            string sqlCommandText = String.Empty;

            //Update Enforced version in the SysInfo
            if (!(String.IsNullOrEmpty(enforcedVersion)))
            {
                sqlCommandText = " update sysInfo set EnforcedVersion = @EnforcedVersion";
            }
            else
            { 
                sqlCommandText = " update sysInfo set EnforcedVersion = NULL";
            }

            DbCommand command = null;
            command = POSDB.GetSqlStringCommand(sqlCommandText);
            if (!(String.IsNullOrEmpty(enforcedVersion)))
                POSDB.AddInParameter(command, "EnforcedVersion", DbType.String, CLRToDBValueConverter.ConvertString(enforcedVersion));
            POSDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Reads the bytes as text with StreamReader's default encoding detection and doubles each
        /// single quote so the text can sit inside a single-quoted SQL literal. For example, it's
        /// becomes it''s. A null array makes the MemoryStream constructor throw
        /// ArgumentNullException.
        /// </summary>
        private string GetRichTextFormat( byte[] data)
        {
            MemoryStream memstr = new MemoryStream(data);
            StreamReader strmrdr = new StreamReader(memstr);
           
            string rtfText = strmrdr.ReadToEnd();
            return rtfText.Replace("'","''");
        }
        #endregion
        #endregion Code
    }
}
