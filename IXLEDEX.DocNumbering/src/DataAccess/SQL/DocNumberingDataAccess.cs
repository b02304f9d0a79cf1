/*
 * SQL Server storage for document numbering: series counters in DocNumberSeries, a cache of values
 * issued per terminal and user in DocNumberCache, and the number column of caller-named document
 * tables. GetNextVal reads, increments or creates, and re-reads a counter, then records the value
 * in the cache. Table and column names go into the SQL text as given, while most values are passed
 * as parameters.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Transactions;

using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types.DocNumbering;
using VeldeBex;
using VeldeBex.Core;
using SortOrder = VeldeBex.Core.SortOrder;

namespace IXLEDEX.DocNumbering.DataAccess.SQL
{
    public class DocNumberingDataAccess : DataAccessBaseSQL, IDocNumberingDataAccess
    {
        public DataSet GetDocumentScheme(ColumnList columns, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_DocScheme", columns, criteria, order);
        }

        /// <summary>
        /// A missing series row is created with startVal, so the first number is startVal and each
        /// later call returns the stored value plus one. For example, with startVal 1, the first
        /// call gives 1 and the second gives 2.
        /// </summary>
        public long GetNextVal(int schemeId, string seriesCode, long startVal, int terminalId, int userid)
        {
            long seqValue = -1, currentValue = -1;
            SqlDataReader sqlDataReader;
            SqlCommand sqlCommand;

            bool dataFound = false;


            try
            {
                // RequiresNew gives the counter update its own transaction, independent of any
                // ambient transaction the caller holds.
                using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    sqlCommand = new SqlCommand("SELECT CurrentValue FROM DocNumberSeries WHERE DocSchemeId = " + schemeId + " AND SeriesCode = @SeriesCode");
                    sqlCommand.Parameters.AddWithValue("@SeriesCode", seriesCode ?? "");
                    sqlCommand.CommandType = CommandType.Text;
                    using (IDataReader datareader = POSDB.ExecuteReader(sqlCommand))
                    {
                        // The wrapper is unwrapped to reach the SqlDataReader and its HasRows
                        // property.
                        sqlDataReader = (SqlDataReader)((DataReaderWrapper)datareader).InnerReader;
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            currentValue = DBValueToCLRConverter.ToInt64(sqlDataReader["CurrentValue"], 0);
                            dataFound = true;
                        }
                    }
                    if (dataFound)
                    {
                        sqlCommand = new SqlCommand("UPDATE DocNumberSeries SET CurrentValue = (CurrentValue + 1)  WHERE DocSchemeId = " + schemeId + " AND SeriesCode = @SeriesCode");
                    }
                    else
                    {
                        sqlCommand = new SqlCommand("INSERT INTO DocNumberSeries (DocSchemeId, SeriesCode, CurrentValue)  VALUES (" + schemeId + ", @SeriesCode, " + startVal + ")");
                    }
                    sqlCommand.Parameters.AddWithValue("@SeriesCode", seriesCode ?? "");
                    sqlCommand.CommandType = CommandType.Text;
                    POSDB.ExecuteNonQuery(sqlCommand);

                    sqlCommand = new SqlCommand("SELECT CurrentValue FROM DocNumberSeries WHERE DocSchemeId = " + schemeId + " AND SeriesCode = @SeriesCode");
                    sqlCommand.Parameters.AddWithValue("@SeriesCode", seriesCode ?? "");
                    sqlCommand.CommandType = CommandType.Text;
                    using (IDataReader datareader = POSDB.ExecuteReader(sqlCommand))
                    {
                        sqlDataReader = (SqlDataReader)((DataReaderWrapper)datareader).InnerReader;
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            currentValue = DBValueToCLRConverter.ToInt64(sqlDataReader["CurrentValue"], 0);
                            seqValue = currentValue;
                            dataFound = true;
                        }
                        else
                        {
                            // Used only if the re-read finds no row, so the caller still gets a
                            // start value.
                            seqValue = startVal;
                        }
                    }
                    // The cache row stores the sequence value with an empty DocNo;
                    // GetLastDocNumber later reads its Seq.
                    InsertIntoDocnumberCache(schemeId.ToString(), seriesCode, terminalId, null, seqValue, userid);
                    // Without Complete, disposing the scope rolls back both the counter change and
                    // the cache insert.
                    scope.Complete(); // For insert in table DocNumberCache
                }

                return seqValue;
            }
            catch (TransactionAbortedException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Reads the counter without changing it and returns -1 when the series has no row yet.
        /// </summary>
        public long GetLastVal(int schemeId, string seriesCode, long startVal)
        {
            long seqValue = -1;
            try
            {
                SqlCommand sqlCommand = new SqlCommand("SELECT CurrentValue FROM DocNumberSeries WHERE DocSchemeId = " + schemeId + " AND SeriesCode = @SeriesCode");
                sqlCommand.Parameters.AddWithValue("@SeriesCode", seriesCode ?? "");
                sqlCommand.CommandType = CommandType.Text;
                IDataReader dataReader = POSDB.ExecuteReader(sqlCommand);
                if (dataReader.Read())
                {
                    seqValue = (long)dataReader["CurrentValue"];
                }

                dataReader.Close();

                return seqValue;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Every row whose number column equals searchNumber gets the new value.
        /// </summary>
        public void UpdateDocNo(string documentTable, string docNoColumnName, string searchNumber, string replaceWith)
        {
            SqlCommand sqlCommand = new SqlCommand("UPDATE " + documentTable + " SET " + docNoColumnName + " = @ReplaceWith" +
            " WHERE " + docNoColumnName + " = @SearchNumber");
            sqlCommand.Parameters.AddWithValue("@ReplaceWith", replaceWith ?? "");
            sqlCommand.Parameters.AddWithValue("@SearchNumber", searchNumber ?? "");

            sqlCommand.CommandType = CommandType.Text;
            POSDB.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Here searchNumber is the id value, matched against idColumnName; the sequence value is
        /// written as a literal only when seqColName is set.
        /// </summary>
        public void UpdateDocNo(string documentTable, string docNoColumnName, string idColumnName, int searchNumber, string replaceWith, string seqColName, long seqVal)
        {
            string sqlupdstmt = "";

            if (string.IsNullOrEmpty(seqColName))
                sqlupdstmt = "UPDATE " + documentTable + " SET " + docNoColumnName + " = @ReplaceWith WHERE " + idColumnName + " = " + searchNumber;
            else
                sqlupdstmt = string.Format("UPDATE {0} SET {1} = @ReplaceWith, {2} = {3} WHERE {4} = {5}", documentTable, docNoColumnName,
                    seqColName, seqVal, idColumnName, searchNumber);

            SqlCommand sqlCommand = new SqlCommand(sqlupdstmt);
            sqlCommand.Parameters.AddWithValue("@ReplaceWith", replaceWith ?? "");

            sqlCommand.CommandType = CommandType.Text;
            POSDB.ExecuteNonQuery(sqlCommand);
        }

        //To check Store.SiteDocIN field

        public string GetSiteUniqueIDForDocGeneration()
        {
            // Only the first Store row is read, and a null value becomes "".
            DataSet ds = GetDataSet("select SiteDocIN from Store");
            return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["SiteDocIN"], "");
        }

        //To fetch the last used docKeyValue for the last released document - if any
        public Nullable<long> GetLastDocNumber(string docSchemeId, string seriesId, int terminalId, int userid)
        {
            // Both ids are compared as quoted strings with their quotes doubled; when several rows
            // match, the first row's Seq is returned.
            DataSet ds = GetDataSet("DocNumberCache", new ColumnList("Seq"),
                new FilterCriteria(string.Format("DocSchemeId = '{0}' and DocNumberSeriesId = '{1}' and TerminalId = {2} and UserId = {3}", EscapeSqlString(docSchemeId), EscapeSqlString(seriesId), terminalId, userid)), null);

            return ds.Tables[0].Rows.Count == 0 ? null : DBValueToCLRConverter.ToNullableBigInt64(ds.Tables[0].Rows[0]["Seq"]);
        }

        //To delete from docnumbercache
        public void DeleteFromDocNumberCache(int docSchemeId, int terminalId, int userid)
        {
            // Removes the terminal's and user's cache rows for the scheme across all of its
            // series.
            POSDB.ExecuteNonQuery(CommandType.Text, string.Format("delete from DocNumberCache where TerminalId = {0} and DocschemeId = {1} and userid = {2}", terminalId, docSchemeId, userid));
        }

        private void InsertIntoDocnumberCache(string docSchemeId, string seriesId, int terminalId,
            string docNumber, long seqValue, int Userid)
        {
            // GeneratedOn is written as a date literal built from the local time.
            string dml = string.Format("insert into DocNumberCache (DocSchemeId,DocNumberSeriesId,TerminalId,DocNo,GeneratedOn, Seq, Userid) values(@DocSchemeId,@DocNumberSeriesId,{0}, @DocNo,{1}, {2},{3})",
                 terminalId, Utilities.CreateSQLDateString(DateTime.Now, true), seqValue, Userid);
            SqlCommand sqlCommand = new SqlCommand(dml);
            sqlCommand.Parameters.AddWithValue("@DocSchemeId", docSchemeId ?? "");
            sqlCommand.Parameters.AddWithValue("@DocNumberSeriesId", seriesId ?? "");
            sqlCommand.Parameters.AddWithValue("@DocNo", docNumber ?? "");
            sqlCommand.CommandType = CommandType.Text;
            POSDB.ExecuteNonQuery(sqlCommand);
        }

        private static string EscapeSqlString(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
