/*
 * Writes synced master data into the local store database, stamps documents and sessions with
 * status codes, and reads store settings and loyalty lookups. Single-table writes either call a
 * stored procedure or run a short SQL statement through RunLoggedExecuteNonQuery_Local, and reads
 * go through LoggedGetDataSet with a view name and a filter. A report layout is kept in two
 * tables: a metadata row in ReportLayout and a binary row in ReportLayoutData. The binary row is
 * seeded with a placeholder byte and then filled chunk by chunk, inside one TransactionScope with
 * the metadata write. The header/footer methods call POSDB.ExecuteNonQuery directly instead of the
 * logged helper.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.DataSync;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using IXLEDEX.Inventory;
using System.Data.SqlClient;
using SortOrder = VeldeBex.Core.SortOrder;
namespace IXLEDEX.DataSync.EventHandler
{
    namespace DataAccess.SQL
    {
        public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
        {
            public void InsertStoreReplenishmentSourceTerm(string storeReplenishmentSourceId, string operationlevel, int displayOrder, string chargeId, decimal factor, string basis, string sign, string formula, int isTax, string source)
            {
                string strSQLString = "";
                strSQLString = "spDxStoreReplnSourceTermIns";

                DbCommand cmd = POSDB.GetStoredProcCommand(strSQLString);
                POSDB.AddInParameter(cmd, "StoreReplnSourceId", DbType.String, CLRToDBValueConverter.ConvertString(storeReplenishmentSourceId));
                POSDB.AddInParameter(cmd, "OperationLevel", DbType.String, CLRToDBValueConverter.ConvertString(operationlevel));
                POSDB.AddInParameter(cmd, "DisplayOrder", DbType.Int32, displayOrder);
                POSDB.AddInParameter(cmd, "ChargeId", DbType.String, CLRToDBValueConverter.ConvertString(chargeId));
                POSDB.AddInParameter(cmd, "Factor", DbType.Decimal, factor);
                POSDB.AddInParameter(cmd, "Basis", DbType.String, CLRToDBValueConverter.ConvertString(basis));
                POSDB.AddInParameter(cmd, "Sign", DbType.String, CLRToDBValueConverter.ConvertString(sign));
                POSDB.AddInParameter(cmd, "Formula", DbType.String, CLRToDBValueConverter.ConvertString(formula));
                POSDB.AddInParameter(cmd, "IsTax", DbType.Int32, isTax);
                POSDB.AddInParameter(cmd, "Source", DbType.String, CLRToDBValueConverter.ConvertString(source));

                RunLoggedExecuteNonQuery_Local(cmd);
            }

            /// <summary>
            /// Builds the statement by joining the table name, the send id and whatever text
            /// updateFilter.ToString() returns. If the filter text were "ID = 5", a target of
            /// GRCDOC and an id of 12 would give "UPDATE GRCDOC SET DXSEND_ID = 12 WHERE ID = 5". A
            /// null updateFilter throws NullReferenceException before anything runs. The table name
            /// is inserted exactly as passed.
            /// </summary>
            public void UpdateStatus(string targetTabletToUpdate, int dxSendId, FilterCriteria updateFilter)
            {
                string strSQLString = "UPDATE " + targetTabletToUpdate + " SET DXSEND_ID = " + (dxSendId) + " WHERE " + updateFilter.ToString();
                RunLoggedExecuteNonQuery_Local(strSQLString);
            }

            /// <summary>
            /// Sets STATUS to 'S' on one GRCDOC row chosen by its integer id. Because the id is an
            /// int, the concatenation can only produce a numeric literal. An id with no matching
            /// row makes the statement affect zero rows.
            /// </summary>
            public void UpdateDXStatusInGRCDoc(int grcDocId)
            {
                string strSQLString = "UPDATE GRCDOC SET STATUS = 'S' WHERE ID = " + grcDocId;
                RunLoggedExecuteNonQuery_Local(strSQLString);
            }

            /// <summary>
            /// Same pattern as the GRCDOC setter, applied to one GRTDOC row.
            /// </summary>
            public void UpdateDXStatusInGRTDoc(int grtDocId)
            {
                string strSQLString = "UPDATE GRTDOC SET STATUS = 'S' WHERE ID = " + grtDocId;
                RunLoggedExecuteNonQuery_Local(strSQLString);
            }

            /// <summary>
            /// Changes a single POSStlm row by id. UpdateSettlementStatus changes POSStlm rows by
            /// date instead.
            /// </summary>
            public void UpdateDXStatusInPOSStlm(int settlementId)
            {
                string strSQLString = "UPDATE POSStlm SET STATUS = 'S' WHERE ID = " + settlementId;
                RunLoggedExecuteNonQuery_Local(strSQLString);
            }
            /// <summary>
            /// POSSession rows get the code 'Z', unlike the other status setters here, which write
            /// 'S'.
            /// </summary>
            public void UpdateSettledStatusInPOSSession(int sessionId)
            {
                string strSQLString = "UPDATE POSSession SET Status = 'Z' WHERE ID = " + sessionId;
                RunLoggedExecuteNonQuery_Local(strSQLString);
            }
            /// <summary>
            /// Same single-row 'S' update, applied to AuditJournal by id.
            /// </summary>
            public void UpdateDXStatusInAuditJournal(int auditJournalId)
            {
                string strSQLString = "UPDATE AuditJournal SET Status = 'S' WHERE ID = " + auditJournalId;
                RunLoggedExecuteNonQuery_Local(strSQLString);
            }

            /// <summary>
            /// The decimals are turned into text with the invariant culture, so the statement
            /// always uses '.' as the decimal separator whatever the current culture.
            /// </summary>
            public void UpdateVatInPOSBillItem(int id, decimal taxAmt, decimal taxableAmt)
            {
                // For example, taxAmt 12.5, taxableAmt 100 and id 7 give "UPDATE POSBillItem SET
                // TaxAmt = 12.5 , TaxableAmt = 100 WHERE ID = 7".
                string strSQLString = "UPDATE POSBillItem SET TaxAmt = " + taxAmt.ToString(System.Globalization.CultureInfo.InvariantCulture) + " , TaxableAmt = " + taxableAmt.ToString(System.Globalization.CultureInfo.InvariantCulture) + " WHERE ID = " + id;
                RunLoggedExecuteNonQuery_Local(strSQLString);
            }

            /// <summary>
            /// Unlike the id-based setters, this can change many rows: every POSStlm row that the
            /// date filter from Utilities.CreateSQLDateFilter selects on StlmFor with "&gt;=". The
            /// status is bound as a parameter, and null becomes an empty string.
            /// </summary>
            public void UpdateSettlementStatus(DateTime stlmFor, string status)
            {
                string strSQLString = "UPDATE POSStlm SET Status = @Status where " + Utilities.CreateSQLDateFilter("StlmFor", ">=", stlmFor, false);
                DbCommand cmd = POSDB.GetSqlStringCommand(strSQLString);
                POSDB.AddInParameter(cmd, "Status", DbType.String, status ?? string.Empty);
                RunLoggedExecuteNonQuery_Local(cmd);
            }

            public DataSet GetDefaultStockPoint()
            {
                // Reads all columns of v_MDAppSetting, since the column list is null, for rows
                // whose short code is StockInLocation, with no sort.
                return LoggedGetDataSet("v_MDAppSetting", null, new FilterCriteria("AppSettingShortCode = 'StockInLocation'"), null);
            }

            public DataSet GetStoreStockPoint()
            {
                // The column list "Top 1 *" together with the StockPointId sort returns at most
                // the first row of type 'S' in that order.
                return LoggedGetDataSet("v_StockPoint", new ColumnList("Top 1 *"), new FilterCriteria("Type = 'S'"), new SortOrder("StockPointId"));
            }

            public DataSet GetStore()
            {
                // Returns the whole v_Store view with no filter, column list or sort.
                return LoggedGetDataSet("v_Store", null, null, null);
            }

            public DataSet GetLPBenefit(string benefitId)
            {
                // Single quotes in the id are doubled before it is placed in the literal, so
                // O'Neil becomes 'O''Neil'. A null id becomes an empty string, so the filter
                // compares against ''.
                return LoggedGetDataSet("v_LPBenefit", null, new FilterCriteria("LPBenefitId = '" + (benefitId ?? string.Empty).Replace("'", "''") + "'"), null);
            }

            public DataSet GetLPCards(string cardNumber)
            {
                // Same quoting and null handling as GetLPBenefit, applied to the card number
                // against CARDNO in v_LPCard.
                return LoggedGetDataSet("v_LPCard", null, new FilterCriteria("CARDNO = '" + (cardNumber ?? string.Empty).Replace("'", "''") + "'"), null);
            }

            public DataSet GetLPCardBenefit(string cardNumber)
            {
                // Same card-number filter as GetLPCards, applied to v_LPCardBenefit.
                return LoggedGetDataSet("v_LPCardBenefit", null, new FilterCriteria("CARDNO = '" + (cardNumber ?? string.Empty).Replace("'", "''") + "'"), null);
            }

            /// <summary>
            /// Writes the metadata row, then a one-byte placeholder data row, then the layout bytes
            /// in chunks, all inside one TransactionScope. tr.Complete() is only reached after the
            /// last chunk. An exception leaves the scope uncompleted, and disposing it rolls back
            /// the work that enlisted in it.
            /// </summary>
            public void InsertReportLayouts(int layoutId, string layoutName, string reportType, byte[] reportLayoutData, string printingMode, string layoutOwner, string dllName, string className, string category, string printingVersion, int isExtinct, int? textReportPageBreakAt)
            {
                string strSQLString;
                DbCommand cmd;
                using (TransactionScope tr = TransactionScopeFactory.CreateTransactionScope())
                {
                    strSQLString = "INSERT INTO ReportLayout (LayoutId, LayoutName, ReportType, PrintingMode, LayoutOwner, TextReportDllName, TextReportClassName, Category, PrintingVersion, Extinct, TextReportPageBreakAt) " +
                                   "VALUES (@LayoutId, @LayoutName, @ReportType, @PrintingMode, @LayoutOwner, @TextReportDllName, @TextReportClassName, @Category, @PrintingVersion, @Extinct, @TextReportPageBreakAt) ";

                    cmd = POSDB.GetSqlStringCommand(strSQLString);
                    POSDB.AddInParameter(cmd, "LayoutId", DbType.Int32, layoutId);
                    POSDB.AddInParameter(cmd, "LayoutName", DbType.String, layoutName ?? string.Empty);
                    POSDB.AddInParameter(cmd, "ReportType", DbType.String, reportType ?? string.Empty);
                    POSDB.AddInParameter(cmd, "PrintingMode", DbType.String, printingMode ?? string.Empty);
                    POSDB.AddInParameter(cmd, "LayoutOwner", DbType.String, layoutOwner ?? string.Empty);
                    POSDB.AddInParameter(cmd, "TextReportDllName", DbType.String, dllName ?? string.Empty);
                    POSDB.AddInParameter(cmd, "TextReportClassName", DbType.String, className ?? string.Empty);
                    POSDB.AddInParameter(cmd, "Category", DbType.String, category ?? string.Empty);
                    // PrintingVersion is bound as given, unlike the other strings here.
                    // UpdateReportLayouts maps a null PrintingVersion to an empty string.
                    POSDB.AddInParameter(cmd, "PrintingVersion", DbType.String, printingVersion);
                    POSDB.AddInParameter(cmd, "Extinct", DbType.Int32, isExtinct);
                    POSDB.AddInParameter(cmd, "TextReportPageBreakAt", DbType.Int32, textReportPageBreakAt);

                    RunLoggedExecuteNonQuery_Local(cmd);

                    // The column is seeded with 0x0 because SQL Server cannot apply .WRITE to a
                    // NULL value. The first chunk then overwrites this byte.
                    strSQLString = "INSERT into ReportLayoutData(LayoutId, LayoutData) values(@LayoutId, 0x0);";
                    // The casts to SqlCommand require POSDB to hand out SQL Server commands; any
                    // other command type throws InvalidCastException. These commands get
                    // _commandTimeout set explicitly before they run.
                    SqlCommand insertCmd = (SqlCommand)POSDB.GetSqlStringCommand(strSQLString);
                    insertCmd.CommandTimeout = _commandTimeout;
                    insertCmd.Parameters.Add("@LayoutId", SqlDbType.Int).Value = layoutId;

                    RunLoggedExecuteNonQuery_Local(insertCmd);

                    // .WRITE replaces @length bytes starting at @offset. When offset plus length
                    // runs past the end of the current value, it replaces everything up to the
                    // end. This is what lets the first pass at offset 0 replace the single
                    // placeholder byte.
                    SqlCommand cmdUpdateDataWrite = (SqlCommand)POSDB.GetSqlStringCommand("UPDATE ReportLayoutData SET LayoutData .WRITE(@data, @offset, @length) WHERE LayoutId = @LayoutId");
                    cmdUpdateDataWrite.CommandTimeout = _commandTimeout;
                    SqlParameter paramData = cmdUpdateDataWrite.Parameters.Add("@data", SqlDbType.VarBinary);
                    SqlParameter paramOffset = cmdUpdateDataWrite.Parameters.Add("@offset", SqlDbType.BigInt);
                    SqlParameter paramLength = cmdUpdateDataWrite.Parameters.Add("@length", SqlDbType.BigInt);
                    SqlParameter paramLayoutId = cmdUpdateDataWrite.Parameters.Add("@LayoutId", SqlDbType.Int);

                    // A null reportLayoutData makes the MemoryStream constructor throw
                    // ArgumentNullException. That happens inside the scope, so the metadata and
                    // placeholder inserts are not completed.
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(reportLayoutData);
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
                    int bufferLength = SQLServerBufferLength;
                    byte[] chunk = reader.ReadBytes(bufferLength);
                    int currentPosition = 0;

                    // With a buffer length of 4 and 10 bytes of data, the chunks are 4, 4 and 2
                    // bytes, written at offsets 0, 4 and 8. ReadBytes then returns an empty array
                    // and the loop stops. Empty input never enters the loop, so LayoutData keeps
                    // its one placeholder byte.
                    while (chunk.Length != 0)
                    {
                        paramData.Value = chunk;
                        paramData.Size = bufferLength;
                        paramOffset.Value = currentPosition;
                        // @length stays at the full buffer length even for a shorter last chunk.
                        // On that pass, offset plus length reaches past the end, which .WRITE
                        // accepts.
                        paramLength.Value = bufferLength;
                        paramLayoutId.Value = layoutId;
                        RunLoggedExecuteNonQuery_Local(cmdUpdateDataWrite);
                        // The offset advances by bufferLength rather than chunk.Length. The two
                        // are equal for every chunk but the last, because ReadBytes on a
                        // MemoryStream returns full counts until the stream ends.
                        currentPosition = currentPosition + bufferLength;
                        chunk = reader.ReadBytes(bufferLength);
                    }
                    tr.Complete();
                }
            }

            /// <summary>
            /// Category maps null to an empty string, but the four header and footer texts are
            /// bound as given. The insert runs through POSDB.ExecuteNonQuery directly, with no
            /// transaction scope.
            /// </summary>
            public void InsertCustomReportHeaderFooter(string layout_Category, string header1, string header2, string footer1, string footer2)
            {
                string strSQLString = "";
                DbCommand cmd = null;

                strSQLString = "INSERT INTO ReportHeaderFooter (CATEGORY, HEADER1, FOOTER1, HEADER2, FOOTER2)" +
                                    "VALUES  (@Category, @Header1, @Footer1, @Header2, @Footer2)";

                cmd = POSDB.GetSqlStringCommand(strSQLString);
                POSDB.AddInParameter(cmd, "Category", DbType.String, layout_Category ?? string.Empty);
                POSDB.AddInParameter(cmd, "Header1", DbType.String, header1);
                POSDB.AddInParameter(cmd, "Footer1", DbType.String, footer1);
                POSDB.AddInParameter(cmd, "Header2", DbType.String, header2);
                POSDB.AddInParameter(cmd, "Footer2", DbType.String, footer2);
                POSDB.ExecuteNonQuery(cmd);
            }

            /// <summary>
            /// Removes every row of ReportHeaderFooter, since there is no filter, using the same
            /// direct ExecuteNonQuery call.
            /// </summary>
            public void DeleteReportHeaderFooter()
            {
                string strSQLString = "";
                DbCommand cmd = null;

                strSQLString = "DELETE FROM ReportHeaderFooter";
                cmd = POSDB.GetSqlStringCommand(strSQLString);
                POSDB.ExecuteNonQuery(cmd);
            }

            /// <summary>
            /// Mirrors InsertReportLayouts, but updates the existing ReportLayout row by LayoutId
            /// and replaces its binary data in the same transaction scope. If no ReportLayout row
            /// has that id, the UPDATE affects nothing, but the data row is still deleted and
            /// written again.
            /// </summary>
            public void UpdateReportLayouts(int layoutId, string layoutName, string reportType, byte[] reportLayoutData, string printingMode, string layoutOwner, string dllName, string className, string category, string printingVersion, int isExtinct, int? textReportPageBreakAt)
            {
                string strSQLString = "";
                DbCommand cmd;

                using (TransactionScope tr = TransactionScopeFactory.CreateTransactionScope())
                {
                    strSQLString = "UPDATE ReportLayout SET LayoutName= @LayoutName, ReportType = @ReportType, PrintingMode = @PrintingMode, LayoutOwner = @LayoutOwner, " +
                                   "TextReportDllName = @TextReportDllName, TextReportClassName = @TextReportClassName, Category = @Category, Extinct = @Extinct, PrintingVersion = @PrintingVersion,  TextReportPageBreakAt = @TextReportPageBreakAt WHERE LayoutId = @LayoutId";

                    cmd = POSDB.GetSqlStringCommand(strSQLString);
                    POSDB.AddInParameter(cmd, "LayoutName", DbType.String, layoutName ?? string.Empty);
                    POSDB.AddInParameter(cmd, "ReportType", DbType.String, reportType ?? string.Empty);
                    POSDB.AddInParameter(cmd, "PrintingMode", DbType.String, printingMode ?? string.Empty);
                    POSDB.AddInParameter(cmd, "LayoutOwner", DbType.String, layoutOwner ?? string.Empty);
                    POSDB.AddInParameter(cmd, "TextReportDllName", DbType.String, dllName ?? string.Empty);
                    POSDB.AddInParameter(cmd, "TextReportClassName", DbType.String, className ?? string.Empty);
                    POSDB.AddInParameter(cmd, "Category", DbType.String, category ?? string.Empty);
                    POSDB.AddInParameter(cmd, "Extinct", DbType.Int32, isExtinct);
                    POSDB.AddInParameter(cmd, "PrintingVersion", DbType.String, printingVersion ?? string.Empty);
                    POSDB.AddInParameter(cmd, "TextReportPageBreakAt", DbType.Int32, textReportPageBreakAt);
                    POSDB.AddInParameter(cmd, "LayoutId", DbType.Int32, layoutId);
                    RunLoggedExecuteNonQuery_Local(cmd);

                    // Removing the old data rows first means the re-insert leaves one row for the
                    // id. The chunks are then written over a fresh placeholder, not over the
                    // previous bytes.
                    strSQLString = "Delete from ReportLayoutData where LayoutId = " + layoutId;
                    cmd = POSDB.GetSqlStringCommand(strSQLString);
                    RunLoggedExecuteNonQuery_Local(cmd);

                    strSQLString = "INSERT into ReportLayoutData(LayoutId, LayoutData) values(@LayoutId, 0x0);";
                    SqlCommand insertCmd = (SqlCommand)POSDB.GetSqlStringCommand(strSQLString);
                    insertCmd.CommandTimeout = _commandTimeout;
                    insertCmd.Parameters.Add("@LayoutId", SqlDbType.Int).Value = layoutId;

                    RunLoggedExecuteNonQuery_Local(insertCmd);

                    SqlCommand cmdUpdateDataWrite = (SqlCommand)POSDB.GetSqlStringCommand("UPDATE ReportLayoutData SET LayoutData .WRITE(@data, @offset, @length) WHERE LayoutId = @LayoutId");
                    cmdUpdateDataWrite.CommandTimeout = _commandTimeout;
                    SqlParameter paramData = cmdUpdateDataWrite.Parameters.Add("@data", SqlDbType.VarBinary);
                    SqlParameter paramOffset = cmdUpdateDataWrite.Parameters.Add("@offset", SqlDbType.BigInt);
                    SqlParameter paramLength = cmdUpdateDataWrite.Parameters.Add("@length", SqlDbType.BigInt);
                    SqlParameter paramLayoutId = cmdUpdateDataWrite.Parameters.Add("@LayoutId", SqlDbType.Int);

                    System.IO.MemoryStream stream = new System.IO.MemoryStream(reportLayoutData);
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
                    int bufferLength = SQLServerBufferLength;
                    byte[] chunk = reader.ReadBytes(bufferLength);
                    int currentPosition = 0;
                    // This chunk loop is a separate copy of the one in InsertReportLayouts. A
                    // change to chunk size, offsets or parameters has to be made in both methods
                    // for them to keep writing the same layout bytes.
                    while (chunk.Length != 0)
                    {
                        paramData.Value = chunk;
                        paramData.Size = bufferLength;
                        paramOffset.Value = currentPosition;
                        paramLength.Value = bufferLength;
                        paramLayoutId.Value = layoutId;
                        RunLoggedExecuteNonQuery_Local(cmdUpdateDataWrite);
                        currentPosition = currentPosition + bufferLength;
                        chunk = reader.ReadBytes(bufferLength);
                    }

                    tr.Complete();
                }
            }

            public void InsertLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded, string isApplicableForBillPromoItem, string roundBasis, decimal? roundMultiples, int? roundLimit, int isApplicableForPromoItem, int OTPEnabled)
            {
                string strSQLString = "";
                strSQLString = "spDxLPBenefitIns";

                DbCommand cmd = POSDB.GetStoredProcCommand(strSQLString);
                POSDB.AddInParameter(cmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
                POSDB.AddInParameter(cmd, "Benefit", DbType.String, CLRToDBValueConverter.ConvertString(benefit));
                POSDB.AddInParameter(cmd, "Mode", DbType.String, CLRToDBValueConverter.ConvertString(mode));
                POSDB.AddInParameter(cmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
                POSDB.AddInParameter(cmd, "DisFactor", DbType.Decimal, disFactor);
                POSDB.AddInParameter(cmd, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
                POSDB.AddInParameter(cmd, "PntPointEarned", DbType.Decimal, pntPointEarned);
                // The procedure parameter names differ from the argument names: pntPointRemeemed
                // is bound as PntPointRedeem, and pntAmountRewarded as PntAmountReward.
                POSDB.AddInParameter(cmd, "PntPointRedeem", DbType.Decimal, pntPointRemeemed);
                POSDB.AddInParameter(cmd, "PntAmountReward", DbType.Decimal, pntAmountRewarded);
                // This string is bound without ConvertString, unlike the other string values in
                // this call.
                POSDB.AddInParameter(cmd, "IsApplOnBillPromoItem", DbType.String, isApplicableForBillPromoItem);
                POSDB.AddInParameter(cmd, "RoundBasis", DbType.String, CLRToDBValueConverter.ConvertString(roundBasis));
                POSDB.AddInParameter(cmd, "RoundMultiples", DbType.Decimal, roundMultiples);
                POSDB.AddInParameter(cmd, "RoundLimit", DbType.Int32, roundLimit);
                POSDB.AddInParameter(cmd, "IsapplicableForPromoItem", DbType.Int32, isApplicableForPromoItem);
                POSDB.AddInParameter(cmd, "IsOTPEnabled", DbType.Int32, OTPEnabled);

                RunLoggedExecuteNonQuery_Local(cmd);
            }

            /// <summary>
            /// Same parameter binding as InsertLPBenefit, including the renamed points parameters
            /// and the unconverted bill-promo flag. Only the procedure name differs, so the two
            /// lists must be kept in step.
            /// </summary>
            public void UpdateLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded, string isApplicableForBillPromoItem, string roundBasis, decimal? roundMultiples, int? roundLimit, int isApplicableForPromoItem, int OTPEnabled)
            {
                string strSQLString = "";
                strSQLString = "spDxLPBenefitUpd";

                DbCommand cmd = POSDB.GetStoredProcCommand(strSQLString);
                POSDB.AddInParameter(cmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
                POSDB.AddInParameter(cmd, "Benefit", DbType.String, CLRToDBValueConverter.ConvertString(benefit));
                POSDB.AddInParameter(cmd, "Mode", DbType.String, CLRToDBValueConverter.ConvertString(mode));
                POSDB.AddInParameter(cmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
                POSDB.AddInParameter(cmd, "DisFactor", DbType.Decimal, disFactor);
                POSDB.AddInParameter(cmd, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
                POSDB.AddInParameter(cmd, "PntPointEarned", DbType.Decimal, pntPointEarned);
                POSDB.AddInParameter(cmd, "PntPointRedeem", DbType.Decimal, pntPointRemeemed);
                POSDB.AddInParameter(cmd, "PntAmountReward", DbType.Decimal, pntAmountRewarded);
                POSDB.AddInParameter(cmd, "IsApplOnBillPromoItem", DbType.String, isApplicableForBillPromoItem);
                POSDB.AddInParameter(cmd, "RoundBasis", DbType.String, CLRToDBValueConverter.ConvertString(roundBasis));
                POSDB.AddInParameter(cmd, "RoundMultiples", DbType.Decimal, roundMultiples);
                POSDB.AddInParameter(cmd, "RoundLimit", DbType.Int32, roundLimit);
                POSDB.AddInParameter(cmd, "IsapplicableForPromoItem", DbType.Int32, isApplicableForPromoItem);
                POSDB.AddInParameter(cmd, "IsOTPEnabled", DbType.Int32, OTPEnabled);

                RunLoggedExecuteNonQuery_Local(cmd);
            }

            public void DeleteBenefitExceptionDetail(string benefitId)
            {
                string strSQLString = "spDxLPBenefitExpDetailDel";

                DbCommand cmd = POSDB.GetStoredProcCommand(strSQLString);
                POSDB.AddInParameter(cmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));

                RunLoggedExecuteNonQuery_Local(cmd);
            }


            public void InsertBenefitExceptionDetail(string benefitExpDetailId, string benefitId, string division, string section, string department, string article, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned)
            {
                string strSQLString = "";
                strSQLString = "spDxLPBenefitExpDetailIns";

                DbCommand cmd = POSDB.GetStoredProcCommand(strSQLString);
                POSDB.AddInParameter(cmd, "LPBenefitExpDetailId", DbType.String, CLRToDBValueConverter.ConvertString(benefitExpDetailId));
                POSDB.AddInParameter(cmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
                POSDB.AddInParameter(cmd, "Division", DbType.String, CLRToDBValueConverter.ConvertString(division));
                POSDB.AddInParameter(cmd, "Section", DbType.String, CLRToDBValueConverter.ConvertString(section));
                POSDB.AddInParameter(cmd, "Department", DbType.String, CLRToDBValueConverter.ConvertString(department));
                POSDB.AddInParameter(cmd, "Article", DbType.String, CLRToDBValueConverter.ConvertString(article));
                POSDB.AddInParameter(cmd, "CAT1", DbType.String, CLRToDBValueConverter.ConvertString(cat1));
                POSDB.AddInParameter(cmd, "CAT2", DbType.String, CLRToDBValueConverter.ConvertString(cat2));
                POSDB.AddInParameter(cmd, "CAT3", DbType.String, CLRToDBValueConverter.ConvertString(cat3));
                POSDB.AddInParameter(cmd, "CAT4", DbType.String, CLRToDBValueConverter.ConvertString(cat4));
                POSDB.AddInParameter(cmd, "CAT5", DbType.String, CLRToDBValueConverter.ConvertString(cat5));
                POSDB.AddInParameter(cmd, "CAT6", DbType.String, CLRToDBValueConverter.ConvertString(cat6));
                POSDB.AddInParameter(cmd, "Desc1", DbType.String, CLRToDBValueConverter.ConvertString(desc1));
                POSDB.AddInParameter(cmd, "Desc2", DbType.String, CLRToDBValueConverter.ConvertString(desc2));
                POSDB.AddInParameter(cmd, "Desc3", DbType.String, CLRToDBValueConverter.ConvertString(desc3));
                POSDB.AddInParameter(cmd, "Desc4", DbType.String, CLRToDBValueConverter.ConvertString(desc4));
                POSDB.AddInParameter(cmd, "Desc5", DbType.String, CLRToDBValueConverter.ConvertString(desc5));
                POSDB.AddInParameter(cmd, "Desc6", DbType.String, CLRToDBValueConverter.ConvertString(desc6));
                POSDB.AddInParameter(cmd, "DisFactor", DbType.Decimal, disFactor);
                POSDB.AddInParameter(cmd, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
                POSDB.AddInParameter(cmd, "PntPointEarned", DbType.Decimal, pntPointEarned);

                RunLoggedExecuteNonQuery_Local(cmd);
            }
        }
    }
}
