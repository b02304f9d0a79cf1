/*
 * Private members of the partial Oracle data-access class that run SQL with logging against two
 * databases: POSDB, the local one, and WebDB. Each Run and LoggedGetDataSet helper raises the
 * logger's indent inside its try and lowers it in finally, so the indent stays balanced even when
 * one throws. Every one of them rethrows after logging. The Logged variants write the SQL at
 * Debug2 before running it. Commands against WebDB are retried on deadlock for up to five attempts
 * with a random pause, while local commands run once. CreateTable builds DDL from a DataTable and
 * runs it through the logged local executor.
 */
using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data.Oracle;
using Oracle.ManagedDataAccess.Client;
using System.Threading;


using VeldeBex;
using VeldeBex.Core;

using Types = Common.Types;
using Common.Types.DataSync;


namespace Common.DataSync.DataAccess.Oracle
{
    public partial class DataSyncDataAccess : DataAccessBaseOracle, IDataSyncDataAccess
    {
        #region  -- Private functions --

        /// <summary>
        /// Builds and runs a CREATE TABLE on the local database with one column per DataTable
        /// column, in column order. Byte arrays map to BLOB, integer types to NUMBER(20), Decimal,
        /// Double and Single to NUMBER(20,3), DateTime to DATE, and every other type to VARCHAR(4000). Names are
        /// pasted in unquoted, so table and column names must already be valid Oracle identifiers.
        /// </summary>
        private void CreateTable(string tableName, DataTable tableToBeCreated)
        {
            string createScript = "CREATE TABLE " + tableName + "(";
            for (int i = 0; i < tableToBeCreated.Columns.Count; i++)
            {
                // Column names are appended as they stand; the newline only lays out the logged
                // script.
                createScript += "\n " + tableToBeCreated.Columns[i].ColumnName + " ";
                // The type test matches on the full type name text, so a nullable or array type
                // whose name contains one of these names takes the same branch. A byte array is
                // tested first and becomes a BLOB.
                if (tableToBeCreated.Columns[i].DataType == typeof(byte[]))
                    createScript += " BLOB ";
                else if (tableToBeCreated.Columns[i].DataType.ToString().Contains("System.Int32")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.Byte")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.Int16")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.Int32")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.Int64")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.UInt16")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.UInt32")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.UInt64")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.SByte")
                    )
                    createScript += " NUMBER(20) ";
                else if (tableToBeCreated.Columns[i].DataType.ToString().Contains("System.Decimal")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.Double")
                    || tableToBeCreated.Columns[i].DataType.ToString().Contains("System.Single"))
                    createScript += " NUMBER(20,3) ";
                else if (tableToBeCreated.Columns[i].DataType.ToString().Contains("System.DateTime"))
                    createScript += " DATE ";
                else if (tableToBeCreated.Columns[i].DataType.ToString().Contains("System.String"))
                    createScript += " VARCHAR(4000) ";
                else createScript += " VARCHAR(4000) ";
                createScript += ",";
            }
            // After the loop, the text ends with a type, a space and a comma. TrimEnd drops the
            // comma, and the Substring drops the space before ')' is added. Example: ID (Int32)
            // and NAME (String) in table T give 'CREATE TABLE T(\n ID  NUMBER(20) ,\n NAME
            // VARCHAR(4000))'. The table needs at least one column for this trimming to hold.
            createScript = createScript.TrimEnd(',');
            DbCommand command = null;
            command = POSDB.GetSqlStringCommand(createScript.Substring(0,createScript.Length - 1)+")");
            // Going through the logged local executor puts the DDL in the log and rethrows any
            // failure to the caller.
            RunLoggedExecuteNonQuery_Local(command);
        }

        #endregion

        #region --Other functions--
        /// <summary>
        /// Builds the query with GetSQL from the source name and the optional column, filter and
        /// sort objects, then fills a DataSet from the local database through GetDataSet. query
        /// starts empty, so the catch can still log it when GetSQL itself throws.
        /// </summary>
        private DataSet LoggedGetDataSet(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            string query = "";
            DbCommand command;

            try
            {
                // The indent is raised inside the try, and the finally lowers it, so the pair
                // stays balanced on every exit.
                _logger.IndentLevel++;
                query = GetSQL(source, columnsToFetch, criteria, order);
                _logger.Log(LogLevel.LogLevelDebug2, query, true);

                command = POSDB.GetSqlStringCommand(query);
                command.CommandTimeout = _commandTimeout;

                return GetDataSet(command);
            }
            catch (Exception e)
            {
                // On failure the query is logged again at the Debug level, so it is recorded next
                // to the error.
                _logger.Log(LogLevel.LogLevelDebug, query, true);
                _logger.LogError(e);
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Same as the overload above, but takes SQL text that is already built.
        /// </summary>
        private DataSet LoggedGetDataSet(string query)
        {
            DbCommand command;

            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogLevel.LogLevelDebug2, query, true);

                command = POSDB.GetSqlStringCommand(query);
                command.CommandTimeout = _commandTimeout;

                return GetDataSet(command);
            }
            catch (Exception e)
            {
                _logger.Log(LogLevel.LogLevelDebug, query, true);
                _logger.LogError(e);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Web counterpart of the overload above: GetSQL receives an extra -1 argument, and the
        /// DataSet comes from WebDB.ExecuteDataSet instead of the local GetDataSet.
        /// </summary>
        private DataSet LoggedGetDataSetWeb(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            string query = "";

            DbCommand command;

            try
            {
                _logger.IndentLevel++;
                query = GetSQL(source, columnsToFetch, criteria, order, -1);
                _logger.Log(LogLevel.LogLevelDebug2, query, true);

                command = WebDB.GetSqlStringCommand(query);
                command.CommandTimeout = _commandTimeout;

                return WebDB.ExecuteDataSet(command);
            }
            catch (Exception e)
            {
                _logger.Log(LogLevel.LogLevelDebug, query, true);
                _logger.LogError(e);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Runs ready-made SQL text against WebDB, with the same logging and rethrow.
        /// </summary>
        private DataSet LoggedGetDataSetWeb(string query)
        {
            DbCommand command;

            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogLevel.LogLevelDebug2, query, true);

                command = WebDB.GetSqlStringCommand(query);
                command.CommandTimeout = _commandTimeout;

                return WebDB.ExecuteDataSet(command);
            }
            catch (Exception e)
            {
                _logger.Log(LogLevel.LogLevelDebug, query, true);
                _logger.LogError(e);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Executes a prepared command on the local database. A command that already carries a
        /// connection runs on it directly; otherwise POSDB executes it. On failure, each
        /// parameter's name, type and value is logged, with DBNull printed as NULL, before the
        /// rethrow.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(DbCommand command)
        {
            try
            {
                _logger.IndentLevel++;

                // Log the command to be executed
                _logger.Log(LogLevel.LogLevelDebug2, string.Format("Running command: {0}", command.CommandText), true);
                // The class-wide timeout replaces any timeout the caller set on the command.
                command.CommandTimeout = _commandTimeout;
                if (command.Connection != null) command.ExecuteNonQuery();
                else POSDB.ExecuteNonQuery(command);
            }
            catch (Exception e)
            {
                _logger.LogError(e);
                // log the parameter state
                string msg = "Parameter collection state: ";
                _logger.Log(LogLevel.LogLevelDebug, msg, true);

                foreach (DbParameter param in command.Parameters)
                {
                    msg = "Name: " + param.ParameterName + ", " +
                        "Type: " + param.DbType + ", " +
                        "Value: " + ((param.Value == DBNull.Value) ? "NULL" : param.Value);
                    _logger.Log(LogLevel.LogLevelDebug, msg, true);
                }

                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Runs SQL text on the local database once, logging it before execution and again on
        /// failure.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(string sqlText)
        {
            DbCommand command;

            try
            {
                _logger.IndentLevel++;

                // Log the command to be executed
                _logger.Log(LogLevel.LogLevelDebug2, sqlText, true);
                command = POSDB.GetSqlStringCommand(sqlText);
                command.CommandTimeout = _commandTimeout;
                 POSDB.ExecuteNonQuery(command);
            }
            catch (Exception e)
            {
                _logger.Log(LogLevel.LogLevelDebug, sqlText, true);
                _logger.LogError(e);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        /// <summary>
        /// The SQL text is never logged by this variant, not even on failure, where only the
        /// exception message and the error are written.
        /// </summary>
        private void RunExecuteNonQuery_Local(string sqlText)
        {
            DbCommand command;

            try
            {
                _logger.IndentLevel++;
                command = POSDB.GetSqlStringCommand(sqlText);
                command.CommandTimeout = _commandTimeout;
                POSDB.ExecuteNonQuery(command);
            }
            catch (Exception e)
            {
                _logger.Log(LogLevel.LogLevelDebug, e.Message, true);
                _logger.LogError(e);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Executes a prepared command against WebDB, retrying deadlocks. Attempts run from i = 1
        /// to 5. A SqlException numbered 1205 or 1213 clears retryFlag and sleeps 100 to 999 ms,
        /// since the upper bound of Next is exclusive, before looping. Any other exception, or a
        /// deadlock on the fifth attempt, propagates. Example: deadlocks on attempts 1 and 2 and
        /// success on 3 mean two pauses and three executions.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Web(DbCommand command)
        {
            bool retryFlag;

            try
            {
                _logger.IndentLevel++;
                           
                _logger.Log(LogLevel.LogLevelDebug2, string.Format("Running command: {0}", command.CommandText), true);
                command.CommandTimeout = _commandTimeout;

                retryFlag = true;
                for (int i = 1; i <= 5; i++)
                {
                    retryFlag = true;
                    try
                    {
                        // A command with its own connection runs on it; otherwise WebDB executes
                        // it.
                        if (command.Connection != null)
                            command.ExecuteNonQuery();
                        else
                            WebDB.ExecuteNonQuery(command);
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        // Only SqlClient exceptions are examined here; exceptions of other types
                        // skip the retry and go straight to the outer catch.
                        if (ex.Number == 1205
                            || ex.Number == 1213) //DEADLOCK
                        {
                            retryFlag = false;
                            if (i == 5)
                                throw;

                            Random r = new Random();
                            int rInt = r.Next(100, 1000); //for ints
                            _logger.Log(LogLevel.LogLevelDebug2, string.Format("DEADLOCK occured: Try - {0}, Waiting random...{1} milliseconds.", i, rInt.ToString()), true);
                            Thread.Sleep(rInt);
                        }
                        else
                            throw;
                    }

                    // retryFlag is still true only when the attempt did not deadlock, so a success
                    // ends the loop.
                    if (retryFlag)
                        break;
                }
            }
            catch (Exception e)
            {
                // Failures, including the final deadlock, are logged once here and rethrown
                // unchanged.
                _logger.LogError(e);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Text overload: the command is built once from WebDB and reused on every attempt, with
        /// the same five-attempt deadlock retry.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Web(string sqlText)
        {
            DbCommand command;
            bool retryFlag;

            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogLevel.LogLevelDebug2, sqlText, true);
                command = WebDB.GetSqlStringCommand(sqlText);
                command.CommandTimeout = _commandTimeout;

                retryFlag = true;
                for (int i = 1; i <= 5; i++)
                {
                    retryFlag = true;
                    try
                    {
                        WebDB.ExecuteNonQuery(command);
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        if (ex.Number == 1205
                            || ex.Number == 1213) //DEADLOCK
                        {
                            retryFlag = false;
                            if (i == 5)
                                throw;

                            Random r = new Random();
                            int rInt = r.Next(100, 1000); //for ints
                            _logger.Log(LogLevel.LogLevelDebug2, string.Format("DEADLOCK occured: Try - {0}, Waiting random...{1} milliseconds.", i, rInt.ToString()), true);
                            Thread.Sleep(rInt);
                        }
                        else
                            throw;
                    }

                    if (retryFlag)
                        break;
                }
            }
            catch (Exception e)
            {

                // The SQL text is logged at Debug before the error, so the failing statement can
                // be identified.
                _logger.Log(LogLevel.LogLevelDebug, sqlText, true);
                _logger.LogError(e);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Same five-attempt deadlock retry, without logging the SQL before running it.
        /// </summary>
        private void RunExecuteNonQuery_Web(string sqlText)
        {
            DbCommand command;
            bool retryFlag;

            try
            {
                _logger.IndentLevel++;

                command = WebDB.GetSqlStringCommand(sqlText);
                 command.CommandTimeout = _commandTimeout;

                retryFlag = true;
                for (int i = 1; i <= 5; i++)
                {
                    retryFlag = true;
                    try
                    {
                        WebDB.ExecuteNonQuery(command);
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        if (ex.Number == 1205
                            || ex.Number == 1213) //DEADLOCK
                        {
                            retryFlag = false;
                            if (i == 5)
                                throw;

                            Random r = new Random();
                            int rInt = r.Next(100, 1000); //for ints
                            _logger.Log(LogLevel.LogLevelDebug2, string.Format("DEADLOCK occured: Try - {0}, Waiting random...{1} milliseconds.", i, rInt.ToString()), true);
                            Thread.Sleep(rInt);
                        }
                        else
                            throw;
                    }

                    if (retryFlag)
                        break;
                }
                    
            }
            catch (Exception e)
            {
                // Only the exception message is logged on failure, so the failing SQL text does
                // not appear in the log.
                _logger.Log(LogLevel.LogLevelDebug, e.Message, true);
                _logger.LogError(e);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        
        }
        #endregion
    }
}
