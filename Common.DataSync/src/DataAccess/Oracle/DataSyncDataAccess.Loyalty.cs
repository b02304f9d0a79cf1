/*
 * Moves patch, loyalty, customer, gift-voucher and credit-note data between two databases: a local
 * Oracle database reached through POSDB, used by the _Local methods, and a SQL Server web database
 * reached through WebDB, used by the _Web methods. Reads return DataSets built from a view name
 * and a filter text, or return raw patch bytes pulled from a BLOB column. Writes take one of three
 * forms: SQL text with numbers inlined and strings bound as parameters, stored-procedure calls
 * with one parameter per field, or a whole DataTable handed to a batch procedure as a single
 * table-valued parameter. Beyond the two database objects and the logger's indent level, the
 * methods keep no state of their own.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using VeldeBex;
using VeldeBex.Core;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;

using Array = System.Array;
using System.Transactions;
using Common.Types.DataSync;
using System.IO;

namespace Common.DataSync.DataAccess.Oracle
{
    public partial class DataSyncDataAccess: DataAccessBaseOracle, IDataSyncDataAccess
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal. For
        /// example, AB'C becomes AB''C, so the quote does not end the literal. A null input returns
        /// null, and the callers' concatenation then produces an empty literal such as CARDNO = ''.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        public DataSet GetCirculatedPatches_Web(int patchCirculationId)
        {
            // The id is inlined as a number, so the filter text reads, for example,
            // PatchCirculationId = 42.
            return LoggedGetDataSetWeb("v_CustomPatchCirculation", null, new FilterCriteria("PatchCirculationId = " + patchCirculationId), null);
        }

        //------------------------------------------------------------------------------------------------------
        public void UpdateSendPatchInfo_Local(int patchCirculationId, int status, DateTime executedOn, string errorText)
        {
            // Status and id are inlined as numbers. The date is formatted as yyyyMMdd HH:mm:ss,
            // which matches the TO_DATE mask YYYYMMDD HH24:MI:SS so Oracle parses it back with the
            // 24-hour clock. Only the error text is bound, using Oracle's colon parameter syntax.
            string p_sql = "UPDATE CUSTOMPATCHCIRCULATION SET STATUS = " + status + " , ExecutedOn = TO_DATE('"+ executedOn.ToString("yyyyMMdd HH:mm:ss") +"', 'YYYYMMDD HH24:MI:SS') , ErrorText = :errorText WHERE PATCHCIRCULATIONID = " + patchCirculationId;
            DbCommand cmd = POSDB.GetSqlStringCommand(p_sql);
            POSDB.AddInParameter(cmd, "errorText", DbType.String, errorText);
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        public void UpdateSendPatchStatus_Local(int patchCirculationId, int status)
        {
            string p_sql = "UPDATE CUSTOMPATCHCIRCULATION SET STATUS = " + status + " WHERE PATCHCIRCULATIONID = " + patchCirculationId;
            RunLoggedExecuteNonQuery_Local(p_sql);
        }

        //------------------------------------------------------------------------------------------------------

        public void UpdateReceivedPatchStatus_Web(int patchCirculationId, int status, DateTime? executedOn, string erroeText)
        {
            // This is the web (SQL Server) counterpart, so the parameters use the @ prefix rather
            // than the colon.
            string p_sql = "UPDATE CUSTOMPATCHCIRCULATION SET STATUS = " + status + " , ExecutedOn = @executedOn , ErroeText = @erroeText WHERE PATCHCIRCULATIONID = " + patchCirculationId;
            DbCommand cmd = WebDB.GetSqlStringCommand(p_sql);
            // A null executedOn is sent as DBNull.Value, which stores NULL instead of failing for
            // lack of a value.
            WebDB.AddInParameter(cmd, "executedOn", DbType.DateTime, (object)executedOn ?? DBNull.Value);
            WebDB.AddInParameter(cmd, "erroeText", DbType.String, erroeText);
            RunLoggedExecuteNonQuery_Web(cmd);
        }

        public byte[] GetCustomPatchData_Local(int patchId)
        {
            byte[] binaryData = null;
            // Uses its own OracleConnection built from POSDB's connection string rather than the
            // POSDB helpers. This gives direct access to the column as an OracleBlob.
            using (var conn = new OracleConnection(POSDB.ConnectionString))
            {
                conn.Open();
                string strSql = string.Format(@"Select DATAFILE from v_CUSTOMPATCHDATA WHERE PATCHID = {0}", patchId);
                var cmd = new OracleCommand(strSql, conn);
                OracleBlob obd = null;
                try
                {
                    cmd.Transaction = cmd.Connection.BeginTransaction();
                    using (var dr = cmd.ExecuteReader())
                    {
                        // The result of Read is not checked. If no row matches the patch id,
                        // GetOracleBlob throws, so the caller gets an exception rather than null
                        // or an empty array.
                        dr.Read();
                        obd = dr.GetOracleBlob(0);
                        // The buffer is sized to the full BLOB length and filled in one Read call.
                        // The length is converted to int for the count argument.
                        binaryData = new byte[obd.Length];
                        obd.Read(binaryData, 0, Convert.ToInt32(obd.Length));
                    }
                }
                finally
                {
                    // The blob is disposed first, and then the command and connection are
                    // released. The connection is disposed again by the enclosing using block.
                    obd?.Dispose();
                    conn.Close();
                    cmd.Dispose();
                    conn.Dispose();
                }
                
                return binaryData;
            }
        }

        public byte[] GetCustomPatchData_Web(int patchId)
        {
            SqlConnection connection = null;
            SqlCommand cmd = null;
            SqlDataReader dr = null;
            try
            {
                // The indent level is raised for the log lines of this read and lowered again in
                // the finally block, so it stays balanced even when the read throws.
                _logger.IndentLevel++;

                var strQuery = "Select DataFile from v_CustomPatchData where PatchId =" + patchId;

                _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Reading chunk data for DataFile from v_CustomPatchData. Buffer size is {0}...", _WebDBBufferLength), true);

                // The cast requires WebDB to hand out SQL Server connections. Any other provider
                // makes this line throw.
                connection = (SqlConnection)WebDB.CreateConnection();
                cmd = new SqlCommand(strQuery, connection);
                connection.Open();
                dr = cmd.ExecuteReader();
                // As in the local version, a missing row is not checked for here. GetBytes on an
                // empty reader throws.
                dr.Read();

                #region Chunk read and write

                MemoryStream ms = new System.IO.MemoryStream();

                // Reset the starting byte for the new BLOB.
                Int64 startIndex = 0;

                //The chunk size should not be set to too large, otherwise either server or timeout would get exception.
                var retArray = new Byte[_WebDBBufferLength];

                // Reads fixed-size chunks until a short one arrives. With a 8192-byte buffer and a
                // 20000-byte file, the reads return 8192, 8192 and 3616 bytes, and the loop stops
                // after the third. With a file of exactly 16384 bytes, a third read returns 0 and
                // ends the loop with nothing more written.
                while (true)
                {
                    //Read the bytes into outByte[] and retain the number of bytes returned.
                    var retSize = dr.GetBytes(0, startIndex, retArray, 0, _WebDBBufferLength);

                    // Write the data to the memory stream.
                    ms.Write(retArray, 0, (int)retSize);

                    // Increase the starting position.
                    startIndex += retSize;

                    // Break when the number of bytes read is less than the chunk size.
                    if (retSize != _WebDBBufferLength)
                    {
                        break;
                    }
                }

                // ToArray copies the gathered bytes out before the stream is disposed.
                var data = ms.ToArray();
                _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Total retrieved {0} bytes.", data.Length), true);
                ms.Dispose();
                #endregion

                return data;
            }
            finally
            {
                // Each object is null-checked because an exception can occur before it has been
                // assigned. The reader is disposed before its command and connection.
                dr?.Dispose();
                cmd?.Dispose();
                connection?.Dispose();
                _logger.IndentLevel--;
            }
        }
        #region LPBenefit

        public DataSet GetUnSyncronisedBenefits_Local()
        {
            // true.ToString() yields True, so the filter text is SYNCPENDING = True.
            return LoggedGetDataSet("v_LPBENEFIT", null, new FilterCriteria("SYNCPENDING = " + true.ToString()), null);
        }

        public DataSet GetBenefitExceptionDetail_Local(int benefitId)
        {
            // The filter uses the column name LPBENEFIE_CODE as written, with the numeric id
            // inlined unquoted.
            return LoggedGetDataSet("v_LPBENEFIT_EXP_DETAIL", null, new FilterCriteria("LPBENEFIE_CODE = " + benefitId), null);
        }

        public DataSet GetLPBenefitDiscount_Local(string cardNo)
        {
            // The card number is quoted and passed through ToSqlLiteral, so a quote inside it does
            // not close the literal.
            return LoggedGetDataSet("LPCARD_BENEFIT_DISCOUNT", null, new FilterCriteria("CARDNO = '" + ToSqlLiteral(cardNo) + "'"), null);
        }

        public DataSet GetLPBenefitPoint_Local(string cardNo)
        {
            return LoggedGetDataSet("LPCARD_BENEFIT_POINT", null, new FilterCriteria("CARDNO = '" + ToSqlLiteral(cardNo) + "'"), null);
        }
        /// <summary>
        /// Sends one benefit row to a single insert-or-update procedure. Each argument maps to one
        /// named procedure parameter.
        /// </summary>
        public void UpsertBenefit_Web(string benefitId, string benefit, string mode, string description, decimal disFactor, decimal pntAmountSpend,
                                        decimal pntPointEarned, decimal pntPointRemeemed, decimal pntAmountRewarded, string isApplicableForBillPromoItem, int isExtinct, string roundBasis, decimal? roundMultiples, int? roundLimit,
                                        int isApplonItemPromo, int isOTPEnabled)
        {

            _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Upserting LPBenefit ..."), true);

            string spName = "spDxLPBenefitInsUpd";
            DbCommand cmd = WebDB.GetStoredProcCommand(spName);

            // String arguments go through CLRToDBValueConverter.ConvertString, while decimal and
            // integer arguments are passed as they are.
            WebDB.AddInParameter(cmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
            WebDB.AddInParameter(cmd, "Benefit", DbType.String, CLRToDBValueConverter.ConvertString(benefit));
            WebDB.AddInParameter(cmd, "Mode", DbType.String, CLRToDBValueConverter.ConvertString(mode));
            WebDB.AddInParameter(cmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
            WebDB.AddInParameter(cmd, "DisFactor", DbType.Decimal, disFactor);
            WebDB.AddInParameter(cmd, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
            WebDB.AddInParameter(cmd, "PntPointEarned", DbType.Decimal, pntPointEarned);
            // The parameter name PntPointRedeem differs from the argument name, so renaming either
            // side must keep the procedure's name.
            WebDB.AddInParameter(cmd, "PntPointRedeem", DbType.Decimal, pntPointRemeemed);
            WebDB.AddInParameter(cmd, "PntAmountReward", DbType.Decimal, pntAmountRewarded);
            WebDB.AddInParameter(cmd, "IsApplOnBillPromoItem", DbType.String, isApplicableForBillPromoItem);
            WebDB.AddInParameter(cmd, "IsExtinct", DbType.Int16, isExtinct);
            WebDB.AddInParameter(cmd, "RoundBasis", DbType.String, CLRToDBValueConverter.ConvertString(roundBasis));
            // The nullable rounding values are passed as they are, without conversion to DBNull.
            WebDB.AddInParameter(cmd, "RoundMultiples", DbType.Decimal, roundMultiples);
            WebDB.AddInParameter(cmd, "RoundLimit", DbType.Int32, roundLimit);
            WebDB.AddInParameter(cmd, "IsApplicableForPromoItem", DbType.Int32, isApplonItemPromo);
            WebDB.AddInParameter(cmd, "IsOTPEnabled", DbType.Int32, isOTPEnabled);


            RunLoggedExecuteNonQuery_Web(cmd);
        }
        public void DeleteBenefitExceptionDetail_Web(string benefitId)
        {
            _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Deleting LPBenefit exception ..."), true);

            // Only the benefit id is sent, and the procedure decides which exception rows belong
            // to that benefit.
            string spName = "spDxLPBenefitExpDetailDel";
            DbCommand cmd = WebDB.GetStoredProcCommand(spName);

            WebDB.AddInParameter(cmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));

            RunLoggedExecuteNonQuery_Web(cmd);
        }
        /// <summary>
        /// Inserts one exception row for a benefit. The six CCode arguments map in order to the
        /// parameters CAT1 through CAT6.
        /// </summary>
        public void insertBenefitExceptionDetail_Web(string benefitExpDetailId, string benefitId, string divisionId, string sectionId, string departmentId, string articleId,
                                         string CCode1, string CCode2, string CCode3, string CCode4, string CCode5, string CCode6, decimal disFactor, decimal pntAmountSpend, decimal pntPointEarned)
        {
            _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Inserting LPBenefit exception ..."), true);

            string spName = "spDxLPBenefitExpDetailIns";
            DbCommand cmd = WebDB.GetStoredProcCommand(spName);

            WebDB.AddInParameter(cmd, "LPBenefitExpDetailId", DbType.String, CLRToDBValueConverter.ConvertString(benefitExpDetailId));
            WebDB.AddInParameter(cmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
            WebDB.AddInParameter(cmd, "Division", DbType.String, CLRToDBValueConverter.ConvertString(divisionId));
            WebDB.AddInParameter(cmd, "Section", DbType.String, CLRToDBValueConverter.ConvertString(sectionId));
            WebDB.AddInParameter(cmd, "Department", DbType.String, CLRToDBValueConverter.ConvertString(departmentId));
            WebDB.AddInParameter(cmd, "Article", DbType.String, CLRToDBValueConverter.ConvertString(articleId));
            WebDB.AddInParameter(cmd, "CAT1", DbType.String, CLRToDBValueConverter.ConvertString(CCode1));
            WebDB.AddInParameter(cmd, "CAT2", DbType.String, CLRToDBValueConverter.ConvertString(CCode2));
            WebDB.AddInParameter(cmd, "CAT3", DbType.String, CLRToDBValueConverter.ConvertString(CCode3));
            WebDB.AddInParameter(cmd, "CAT4", DbType.String, CLRToDBValueConverter.ConvertString(CCode4));
            WebDB.AddInParameter(cmd, "CAT5", DbType.String, CLRToDBValueConverter.ConvertString(CCode5));
            WebDB.AddInParameter(cmd, "CAT6", DbType.String, CLRToDBValueConverter.ConvertString(CCode6));
            WebDB.AddInParameter(cmd, "DisFactor", DbType.Decimal, disFactor);
            WebDB.AddInParameter(cmd, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
            WebDB.AddInParameter(cmd, "PntPointEarned", DbType.Decimal, pntPointEarned);

            RunLoggedExecuteNonQuery_Web(cmd);
        }

        #endregion

        #region LPCard

        public DataSet GetUnsynchronizedLPCard_Local()
        {
            // As with benefits, the filter text becomes SYNCPENDING = True.
            return LoggedGetDataSet("v_LPCARD", null, new FilterCriteria("SYNCPENDING = " + true.ToString()), null);
        }

        public DataSet GetLPCards_Web(string cardNumber)
        {
            return LoggedGetDataSetWeb("v_LPCARD", null, new FilterCriteria("CARDNO = '" + ToSqlLiteral(cardNumber) + "'"), null);
        }
        public void UpdateLPCardBenefitPoint_Web() { }

        public void InsertLPCardBenefitPoint_Web() { }

        public void UpsertCustomer_Web(DataTable customer)
        {
            string spName = "";

            spName = "spCustomerInsUpdBatch";
            DbCommand DBcmd = WebDB.GetStoredProcCommand(spName);
            // The whole DataTable goes as one structured, table-valued parameter, so every row
            // reaches the procedure in a single call. Its columns must match the procedure's table
            // type.
            WebDB.AddInParameter(DBcmd, "TableVar", SqlDbType.Structured, customer);
            RunLoggedExecuteNonQuery_Web(DBcmd);
        }

        public void UpsertLPCard_Web(DataTable LPCard)
        {
            string spName = "";

            spName = "spLPCardInsUpdBatch";
            DbCommand DBcmd = WebDB.GetStoredProcCommand(spName);
            WebDB.AddInParameter(DBcmd, "TableVar", SqlDbType.Structured, LPCard);
            RunLoggedExecuteNonQuery_Web(DBcmd);
        }
        public void DeleteGlobalCN_Web(string globalPOSBillCNId)
        {
            string spName = "";

            spName = "spDxGlobalPOSBillCNDel";
            DbCommand DBcmd = WebDB.GetStoredProcCommand(spName);


            // The credit-note id passes through ConvertString before binding, like the other
            // string parameters sent to procedures.
            WebDB.AddInParameter(DBcmd, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));

            RunLoggedExecuteNonQuery_Web(DBcmd);
        }
        public void UpsertLPCardBenefitDiscount_Web(DataTable benefitDiscount)
        {
            string spName = "";

            spName = "spLPCardBenefitDiscountInsUpdBatch";
            DbCommand DBcmd = WebDB.GetStoredProcCommand(spName);
            WebDB.AddInParameter(DBcmd, "TableVar", SqlDbType.Structured, benefitDiscount);
            RunLoggedExecuteNonQuery_Web(DBcmd);
        }

        public void UpsertLPCardBenefitPoint_Web(DataTable benefitPoint)
        {
            string spName = "";

            spName = "spLPCardBenefitPointInsUpdBatch";
            DbCommand DBcmd = WebDB.GetStoredProcCommand(spName);
            WebDB.AddInParameter(DBcmd, "TableVar", SqlDbType.Structured, benefitPoint);
            RunLoggedExecuteNonQuery_Web(DBcmd);
        }

        public void UpdateLPCardPoint_Web(DataTable benefitPoint)
        {
            string spName = "";

            spName = "spLPCardPointInsUpdBatch";
            DbCommand DBcmd = WebDB.GetStoredProcCommand(spName);
            // Unlike the other batch calls, this procedure's table parameter is named
            // LPCardPointTableVar rather than TableVar.
            WebDB.AddInParameter(DBcmd, "LPCardPointTableVar", SqlDbType.Structured, benefitPoint);
            RunLoggedExecuteNonQuery_Web(DBcmd);
        }

        /// <summary>
        /// Inserts a single gift-voucher leaf. The batch form of this upload is UpsertGVLeaves_Web.
        /// </summary>
        public void InsertGVLeaves_Web(int GVLeavesId, string categoryName, string GVNo, int? seq, string GVNoUDF, string GVBookletNo, int? value, DateTime? validUpto, DateTime? expiresOn)
        {
            _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Inserting GVLeaves ..."), true);

            string SP_IB = "spGVLeavesIns";

            DbCommand cmdIB = WebDB.GetStoredProcCommand(SP_IB);

            // The integer id and the nullable sequence are bound with DbType.String, so they
            // travel to the procedure as text.
            WebDB.AddInParameter(cmdIB, "GVLeavesId", DbType.String, GVLeavesId);
            WebDB.AddInParameter(cmdIB, "GVCategoryName", DbType.String, CLRToDBValueConverter.ConvertString(categoryName));
            WebDB.AddInParameter(cmdIB, "GVNo", DbType.String, CLRToDBValueConverter.ConvertString(GVNo));
            WebDB.AddInParameter(cmdIB, "Seq", DbType.String, seq);
            WebDB.AddInParameter(cmdIB, "GVNoUDF", DbType.String, CLRToDBValueConverter.ConvertString(GVNoUDF));
            WebDB.AddInParameter(cmdIB, "GVBookletNo", DbType.String, CLRToDBValueConverter.ConvertString(GVBookletNo));
            WebDB.AddInParameter(cmdIB, "Value", DbType.Int32, value);
            // Keeps only the date part. For example, a value at 18:30 is sent as midnight of the
            // same day, and a null stays null.
            WebDB.AddInParameter(cmdIB, "ValidUpto", DbType.Date, validUpto == null ? (DateTime?)null : Convert.ToDateTime(validUpto).Date);
            WebDB.AddInParameter(cmdIB, "ExpiresOn", DbType.Date, expiresOn == null ? (DateTime?)null : Convert.ToDateTime(expiresOn).Date);
            // New leaves are inserted with IsRedeemed fixed at 0.
            WebDB.AddInParameter(cmdIB, "IsRedeemed", DbType.Int32, 0);
  
            RunLoggedExecuteNonQuery_Web(cmdIB);

        }

        public void UpdateGVLeaves_Web(int GVLeavesId, string GVBookletNo, DateTime? expiresOn, DateTime? validUpto)
        {
            _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Updating GVLeaves ..."), true);

            string SP_update = "spGVLeavesUpd";

            DbCommand cmdupdate = WebDB.GetStoredProcCommand(SP_update);

                   WebDB.AddInParameter(cmdupdate, "GVLeavesId", DbType.String, GVLeavesId);
            WebDB.AddInParameter(cmdupdate, "GVBookletNo", DbType.String, CLRToDBValueConverter.ConvertString(GVBookletNo));
            // Unlike the insert, these dates keep their time of day and are bound as
            // DbType.DateTime.
            WebDB.AddInParameter(cmdupdate, "ExpiresOn", DbType.DateTime, expiresOn);
            WebDB.AddInParameter(cmdupdate, "ValidUpto", DbType.DateTime, validUpto);

            RunLoggedExecuteNonQuery_Web(cmdupdate);

        }

        public DataSet GetPOSBillCN_Web(string globalCNId)
        {
            // Asks only for count(*) under the alias count. The result is a single row whose value
            // shows whether a credit note with this id exists on the web.
            return LoggedGetDataSetWeb("v_GlobalPOSBillCN", new ColumnList(new[] { "count(*) count" }),
               new FilterCriteria("GlobalPOSBillCNId = '" + ToSqlLiteral(globalCNId) + "'"), null);
        }

        public void InsertCN_Web(string globalPOSBillCNId, string globalPOSBillCNNo, DateTime? CNDate, string remarks,
                                   decimal amount, string CNIBillType, string CNICUID,
                                   int CNIPOSBillId, string customerId, int CNIStoreId, string CNIBillNo, string OTPCode)
        {

            _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Inserting Global CN at web..."), true);

            string SP_IB = "spDxGlobalPOSBillCNIns";

            DbCommand cmdIB = WebDB.GetStoredProcCommand(SP_IB);

            // The procedure takes a dozen inputs that identify the credit note, its originating
            // store and bill, the customer and the OTP code. The three integer inputs are bound
            // directly, and the strings go through ConvertString.
            WebDB.AddInParameter(cmdIB, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            WebDB.AddInParameter(cmdIB, "GlobalPOSBillCNNo", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNNo));
            WebDB.AddInParameter(cmdIB, "CNDate", DbType.DateTime, CNDate);
            WebDB.AddInParameter(cmdIB, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            WebDB.AddInParameter(cmdIB, "Amount", DbType.Decimal, amount);
            WebDB.AddInParameter(cmdIB, "CNIBillType", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillType));
            WebDB.AddInParameter(cmdIB, "CNICUID", DbType.String, CLRToDBValueConverter.ConvertString(CNICUID));
            WebDB.AddInParameter(cmdIB, "CNIPOSBillId", DbType.Int32, CNIPOSBillId);
            WebDB.AddInParameter(cmdIB, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            WebDB.AddInParameter(cmdIB, "CNIStoreId", DbType.Int32, CNIStoreId);
            WebDB.AddInParameter(cmdIB, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNo));
            WebDB.AddInParameter(cmdIB, "OTPCode", DbType.String, CLRToDBValueConverter.ConvertString(OTPCode));
            RunLoggedExecuteNonQuery_Web(cmdIB);

        }

        public void UpsertGVLeaves_Web(DataTable GVLeaves)
        {
            string spName = "";

            spName = "spGVLeavesInsUpdBatch";
            DbCommand DBcmd = WebDB.GetStoredProcCommand(spName);
            // Passes the leaves table as the TableVar structured parameter to the batch
            // insert-or-update procedure.
            WebDB.AddInParameter(DBcmd, "TableVar", SqlDbType.Structured, GVLeaves);
            RunLoggedExecuteNonQuery_Web(DBcmd);
        #endregion LPCard
        }
        public DataSet GetCustomers_Web(string customerId)
        {
            return LoggedGetDataSetWeb("v_Customer", null, new FilterCriteria("CustomerId = '" + ToSqlLiteral(customerId) + "'"), null);
        }

        public void DeleteWebEvent_Local(string eventType, int maxCode)
        {
            _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Deleting web events. ..."), true);

            // Deletes every event of the given type whose code is at most maxCode. For example, a
            // maxCode of 120 removes code 120 and every lower code for that type. The type is
            // bound as a parameter, and the number is inlined.
            string p_sql = "Delete from psite_web_event where eventtype = :eventType and code <= " + maxCode;
            DbCommand cmd = POSDB.GetSqlStringCommand(p_sql);
            POSDB.AddInParameter(cmd, "eventType", DbType.String, eventType);

            RunLoggedExecuteNonQuery_Local(cmd);
        }
        #region LPCard
        public void TruncateStagingTables_Local()
        {
            _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Deleting staging tables ..."), true);
            // Calls the local truncation procedure with no parameters.
            string spName = "p_truncate_staging_tables";
            DbCommand cmd = POSDB.GetStoredProcCommand(spName);

            RunLoggedExecuteNonQuery_Local(cmd);

        }

        public void DeleteEvents(string eventType)
        {
        }

        public bool DeleteReceiveInfo_Local(int dxReceiveId)        
        {
            var bSucceeded = false;
            try
            {
               // Both deletes run inside one transaction scope. An exception before Complete
               // leaves the scope uncompleted, and disposing it rolls back the work enlisted in
               // it.
               using (var scope = TransactionScopeFactory.CreateTransactionScope())
                {
                    // The detail rows keyed by DxReceiveid are deleted before the DXRECEIVE header
                    // row with the same id.
                    string p_sql = "Delete from DXRECEIVEDATA where DxReceiveid = " + dxReceiveId;
                    RunLoggedExecuteNonQuery_Local(p_sql);
                
                    p_sql = "Delete from DXRECEIVE where id = " + dxReceiveId;
                    RunLoggedExecuteNonQuery_Local(p_sql);

                    scope.Complete();
                    // The flag becomes true only after both deletes have run and the scope has
                    // been marked complete.
                    bSucceeded = true;
                }

            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown. The caller learns of them only through the
                // false return value.
                _logger.LogError(ex);
            }

            return bSucceeded;
        }

        public void UpdateLastSyncTime_Web()
        {
        }

        public void UpdateGlobalPOSBillCN_Web(string globalPOSBillCNId, decimal CNRAdjAmount)
        {
            // Stores the adjusted amount and clears every lock field: IsLocked is set to 0 and the
            // locker, time, CUID, terminal and last-bill fields are set to NULL. This releases the
            // credit note for further use. The amount is inlined, while the id is bound.
            string p_sql = "UPDATE GlobalPOSBillCN SET CNRAdjAmount = " + CNRAdjAmount + " , IsLocked = 0, LockedBy = NULL, LockedOn = NULL, LockedCUID = NULL, LockedTerminal = NULL, LastBillIdWhenLocked = NULL, LastBillTypeWhenLocked = NULL Where GlobalPOSBillCNId = @GlobalPOSBillCNId";
            DbCommand cmd = WebDB.GetSqlStringCommand(p_sql);
            WebDB.AddInParameter(cmd, "GlobalPOSBillCNId", DbType.String, globalPOSBillCNId);
            RunLoggedExecuteNonQuery_Web(cmd);
        }

        public void DeleteCNAdjDetail_Web(string globalPOSBillCNId)
        {
            _logger.Log(LogLevel.Trace, String.Format("DataSyncDataAccess: Deleting POSBillCNAdj details ..."), true);

            string spName = "spDxGlobalPOSBillCNAdjDel";
            DbCommand cmd = WebDB.GetStoredProcCommand(spName);

            // Sends only the credit-note id. The procedure selects which adjustment rows to
            // remove.
            WebDB.AddInParameter(cmd, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));

            RunLoggedExecuteNonQuery_Web(cmd);
        }


        #endregion
    }
}
