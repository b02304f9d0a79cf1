/*
 * Reads and rewrites point-of-sale bill data for bill modification: the header, item lines,
 * payment modes (MOPs) with their denominations, loyalty benefits, credit and debit notes, and SMS
 * task settings. Read methods pass a view name, column list, filter and sort order to the
 * inherited GetDataSet or GetScalar, or run hand-built SQL text through GetDataSet. Writes go
 * through stored procedures on POSDB, plus direct UPDATE and DELETE statements where no procedure
 * is called. UpdateBillMOPs must run as one unit: it deletes all of a bill's payment rows and then
 * re-inserts the ones still in the caller's DataTable. GetBelroZaAmtDay alone opens its own
 * SqlDatabase from the application connection string instead of using POSDB.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data.Instrumentation;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.POSBillModification;

namespace IXLEDEX.POSBillModification.DataAccess.SQL
{
    /// <summary>
    /// Implements IPOSBillModificationDataAccess on top of DataAccessBaseSQL, which supplies POSDB
    /// and the GetDataSet and GetScalar helpers used throughout.
    /// </summary>
    public class POSBillModificationDataAccess : DataAccessBaseSQL, IPOSBillModificationDataAccess
    {
        /// <summary>
        /// Bill headers come from the v_POSBill view, and GetBills reads the same view with the
        /// same arguments.
        /// </summary>
        public DataSet GetPOSBills(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_POSBill", columnsToFetch, criteria, order);            
        }

        public DataSet GetPOSBillItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_POSBillItem", columnsToFetch, criteria, order);

        }

        /// <summary>
        /// Payment-mode rows already recorded against bills, read from v_POSBillMOP.
        /// </summary>
        public DataSet GetPOSBillMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillMOP", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Lists every active payment mode, plus any retired (IsExtinct = 1) mode still used by
        /// this bill, so an edited bill can still show how it was paid. For example, if bill 42 was
        /// paid by a mode retired later, that mode still appears when bill 42 is loaded. billId is
        /// an int, so it is formatted straight into the text, and rows are ordered by DisplayOrder.
        /// </summary>
        public DataSet GetMOPs(int billId)
        {
            string cmdText = string.Format(@"select * from v_mop where (IsExtinct = 0) OR (IsExtinct = 1 AND mopid in (select mopid from posbillmop where posbillid = {0})) order by DisplayOrder",
                                            billId);
            return GetDataSet(cmdText);
        }
        
        public DataSet GetCurrencyInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Currency", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Credit-note rows from v_BillCN; UpdateBillMOPs sends POSBillCNId only for the CNR and
        /// CNI payment types.
        /// </summary>
        public DataSet GetCreditNoteDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_BillCN", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetDebitNoteDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_BillDN", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Denomination rows per bill payment; UpdateBillMOPs matches these to payments through
        /// POSBillMOPId.
        /// </summary>
        public DataSet GetMOPDenominationForBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillMOPDeno", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetUDFInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_UDFConfigDetail", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Returns only the payment modes that have a PluginAssemblyName set; the format call has
        /// no placeholders, so the text is used as it stands.
        /// </summary>
        public DataSet GetPluginIntegratedMOP()
        {
            string cmdText = string.Format(@"select * from v_MOP where PluginAssemblyName is not null");
            return GetDataSet(cmdText);
        }

        /// <summary>
        /// A null GUID becomes an empty string, and each single quote is doubled so the value stays
        /// inside the SQL string literal. Rows come back ordered by REQUESTTIME, oldest first.
        /// </summary>
        public DataSet GetAPITransactionLog(string GUID)
        {
            string cmdText = string.Format(@"SELECT * FROM  APITRANSACTIONLOG WHERE TRANSACTIONGUID = '{0}' ORDER BY REQUESTTIME",
                                            (GUID ?? string.Empty).Replace("'", "''"));
            return GetDataSet(cmdText);
        }

        /// <summary>
        /// Rewrites the bill header in a single spPOSBillUpd call and reads nothing back. Every
        /// string argument goes through CLRToDBValueConverter.ConvertString, while nullable numbers
        /// and dates are passed as they are, so the procedure gets whatever the provider makes of a
        /// null.
        /// </summary>
        public void UpdateBill(string customerId, int posbillId,
                               string lpCardNo,
                               string pointBenefitId,
                               string pointBenefitDetailId,
                               string pointBenefitName,
                               decimal? pointEarned,
                               int modifierId, DateTime modifiedOn,
                               string UDFString1, string UDFString2, string UDFString3, string UDFString4, string UDFString5,
                               string UDFString6, string UDFString7, string UDFString8, string UDFString9, string UDFString10,
                               int? UDFNUM01, int? UDFNUM02, int? UDFNUM03, int? UDFNUM04, int? UDFNUM05,
                               DateTime? UDFDATE01, DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05,
                               string Remarks, long dataVersion, 
                               string RoundBasis, Decimal? RoundMultiples, int? RoundLimit,
                               string PAN, int allowCreditSale, string tradeGroupId, string ownerGSTIN, 
            string ownerGSTINStateCode, string customerGSTIN, string customerGSTINStateCode)
        {
            string cmdText = "spPOSBillUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(cmdText);

            // POSBillId identifies the row to update; the other parameters are the new values.
            POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posbillId);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, CLRToDBValueConverter.ConvertString(lpCardNo));
            // pointEarned is nullable, so a bill with no loyalty points earned can pass null here.
            POSDB.AddInParameter(dbCommand, "LPPointsEarned", DbType.Decimal, pointEarned);
            POSDB.AddInParameter(dbCommand, "LPPointBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(pointBenefitId));
            POSDB.AddInParameter(dbCommand, "LPPointBenefitDetailId", DbType.String, CLRToDBValueConverter.ConvertString(pointBenefitDetailId));
            POSDB.AddInParameter(dbCommand, "LPPointBenefit", DbType.String, CLRToDBValueConverter.ConvertString(pointBenefitName));
            POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, modifierId);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn ", DbType.DateTime, modifiedOn);
            POSDB.AddInParameter(dbCommand, "UDFString1", DbType.String, CLRToDBValueConverter.ConvertString(UDFString1));
            POSDB.AddInParameter(dbCommand, "UDFString2", DbType.String, CLRToDBValueConverter.ConvertString(UDFString2));
            POSDB.AddInParameter(dbCommand, "UDFString3", DbType.String, CLRToDBValueConverter.ConvertString(UDFString3));
            POSDB.AddInParameter(dbCommand, "UDFString4", DbType.String, CLRToDBValueConverter.ConvertString(UDFString4));
            POSDB.AddInParameter(dbCommand, "UDFString5", DbType.String, CLRToDBValueConverter.ConvertString(UDFString5));
            POSDB.AddInParameter(dbCommand, "UDFString6", DbType.String, CLRToDBValueConverter.ConvertString(UDFString6));
            POSDB.AddInParameter(dbCommand, "UDFString7", DbType.String, CLRToDBValueConverter.ConvertString(UDFString7));
            POSDB.AddInParameter(dbCommand, "UDFString8", DbType.String, CLRToDBValueConverter.ConvertString(UDFString8));
            POSDB.AddInParameter(dbCommand, "UDFString9", DbType.String, CLRToDBValueConverter.ConvertString(UDFString9));
            POSDB.AddInParameter(dbCommand, "UDFString10", DbType.String, CLRToDBValueConverter.ConvertString(UDFString10));
            POSDB.AddInParameter(dbCommand, "UDFNUM01", DbType.Int32, UDFNUM01);
            POSDB.AddInParameter(dbCommand, "UDFNUM02", DbType.Int32, UDFNUM02);
            POSDB.AddInParameter(dbCommand, "UDFNUM03", DbType.Int32, UDFNUM03);
            POSDB.AddInParameter(dbCommand, "UDFNUM04", DbType.Int32, UDFNUM04);
            POSDB.AddInParameter(dbCommand, "UDFNUM05", DbType.Int32, UDFNUM05);
            POSDB.AddInParameter(dbCommand, "UDFDATE01", DbType.DateTime, UDFDATE01);
            POSDB.AddInParameter(dbCommand, "UDFDATE02", DbType.DateTime, UDFDATE02);
            POSDB.AddInParameter(dbCommand, "UDFDATE03", DbType.DateTime, UDFDATE03);
            POSDB.AddInParameter(dbCommand, "UDFDATE04", DbType.DateTime, UDFDATE04);
            POSDB.AddInParameter(dbCommand, "UDFDATE05", DbType.DateTime, UDFDATE05);
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(Remarks));
            // dataVersion goes to the procedure as an Int64 together with the new values, so the
            // procedure can compare it with the stored row.
            POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
            POSDB.AddInParameter(dbCommand, "RoundBasis", DbType.String, CLRToDBValueConverter.ConvertString(RoundBasis));
            POSDB.AddInParameter(dbCommand, "RoundMultiples", DbType.Decimal, RoundMultiples);
            POSDB.AddInParameter(dbCommand, "RoundLimit", DbType.Int32, RoundLimit);
            POSDB.AddInParameter(dbCommand, "CustomerPANNo", DbType.String, CLRToDBValueConverter.ConvertString(PAN));
            // allowCreditSale is a plain int, so it always has a value, unlike the nullable
            // rounding fields above it.
            POSDB.AddInParameter(dbCommand, "AllowCreditSale", DbType.Int32, allowCreditSale);
            POSDB.AddInParameter(dbCommand, "TradeGroupID", DbType.String, CLRToDBValueConverter.ConvertString(tradeGroupId));
            POSDB.AddInParameter(dbCommand, "OwnerGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(ownerGSTIN));
            POSDB.AddInParameter(dbCommand, "OwnerGSTINStateCode", DbType.String, CLRToDBValueConverter.ConvertString(ownerGSTINStateCode));
            POSDB.AddInParameter(dbCommand, "CpGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(customerGSTIN));
            POSDB.AddInParameter(dbCommand, "CpGSTStateCode", DbType.String, CLRToDBValueConverter.ConvertString(customerGSTINStateCode));
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs two statements for each row of the table: spPOSBillItemUpd for salesperson, remarks
        /// and return reason, then a direct UPDATE for the loyalty factors. Rows are handled one by
        /// one in table order, and nothing is read back.
        /// </summary>
        public void UpdatedBillItem(DataTable dtbBillItem)
        {
            decimal? loyaltyAmountSpendFactor = null;
            decimal? loyaltyPointEarnedFactor = null;
            int id = 0;

            foreach (DataRow dr in dtbBillItem.Rows)
            {
                string cmdText = "spPOSBillItemUpd";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(cmdText);

                // A null or missing POSBillItemId becomes 0. Both statements for this row then
                // target Id 0.
                id = DBValueToCLRConverter.ToInt(dr["POSBillItemId"], 0);
                POSDB.AddInParameter(dbCommand, "POSBillItemId", DbType.Int32, id);
                // SalesPersonId stays nullable, so an item can be left without a salesperson.
                // Remarks and ReturnReason pass the raw cell values, DBNull included.
                POSDB.AddInParameter(dbCommand, "SalesPersonId", DbType.Int32, DBValueToCLRConverter.ToNullableInt(dr["SalesPersonId"]));
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, dr["Remarks"]);
                POSDB.AddInParameter(dbCommand, "ReturnReason", DbType.String, dr["ReturnReason"]);

                POSDB.ExecuteNonQuery(dbCommand);

                loyaltyAmountSpendFactor = DBValueToCLRConverter.ToNullableDecimal(dr["LPAmountSpendFactor"]);
                loyaltyPointEarnedFactor = DBValueToCLRConverter.ToNullableDecimal(dr["LPPointEarnedFactor"]);
                string q = string.Empty;
                // Both factors must be present. Then they are written and LoyaltySatisfied is set
                // to 1. If either is null, both are cleared and the flag is set to 0. For example,
                // a spend factor of 100 with no earned factor writes NULL, NULL, 0.
                if (loyaltyAmountSpendFactor.HasValue && loyaltyPointEarnedFactor.HasValue)
                    q = string.Format(@"update POSBillItem set LPAmountSpendFactor = {0}, LPPointEarnedFactor = {1}, LoyaltySatisfied = 1 where Id = {2}", loyaltyAmountSpendFactor, loyaltyPointEarnedFactor, id);
                else
                    q = string.Format(@"update POSBillItem set LPAmountSpendFactor = NULL, LPPointEarnedFactor = NULL, LoyaltySatisfied = 0 where Id = {0}", id);

                // The same dbCommand variable is reused for the plain SQL text. The
                // stored-procedure command for this row has already run.
                dbCommand = POSDB.GetSqlStringCommand(q);
                POSDB.ExecuteNonQuery(dbCommand);

                
            }
        }

        /// <summary>
        /// Sums today's cash (MOPType CSH) BaseAmt for one customer across bills, deposit/refund
        /// bills and GV bills, leaving out the bill being edited and any negative amounts. For
        /// example, cash of 500 on bill 10 and 300 on deposit 11 on the same date, while editing
        /// bill 12, gives 800. It uses a new SqlDatabase built from
        /// VeldeBex.AppContext.ConnectionString, not POSDB.
        /// </summary>
        public decimal GetBelroZaAmtDay(string customerId, DateTime billDate,int billId)
        {
            decimal posAmtByCashOnDay;
            posAmtByCashOnDay = 0;
            var db = new SqlDatabase(VeldeBex.AppContext.ConnectionString);

            // billDate is formatted as yyyy-MM-dd and compared with BillDate cast to a date, so
            // the time of day is ignored. The customer id is not placed in the text; it is bound
            // as @CustomerId below. The left joins let a payment match a customer through any of
            // the three bill tables.
            string q = string.Format(@" select isnull(sum(m.BaseAmt),0) sumofbaseamountofposbillmop " +
                                      " from " +
                                      " POSBillMOP m left outer join POSBill b on m.POSBillId = b.Id " +
                                      " left outer join POSDepRefBill r on m.POSBillId = r.Id " +
                                      " left outer join POSGVBill g on m.POSBillId = g.Id " +
                                      " where (m.PaymentSource = 'POSDepRefBill' or m.PaymentSource = 'POSBill' or m.PaymentSource = 'POSGVBill') and m.MOPType = 'CSH' " +
                                      " and cast(m.BillDate as date) = '{1}' and(b.CustomerId = @CustomerId or r.CustomerId = @CustomerId or g.CustomerId = @CustomerId)and m.POSBillId!='{2}' and  isnull(m.BaseAmt,0) > = 0 ", customerId, billDate.ToString("yyyy-MM-dd"),billId);


            var dbCommand = db.GetSqlStringCommand(q);
            // A null customerId is replaced with an empty string before it is bound.
            db.AddInParameter(dbCommand, "@CustomerId", DbType.String, customerId ?? string.Empty);

            DataSet ds = db.ExecuteDataSet(dbCommand);

            // isnull(sum(...),0) turns a sum with no matching payments into 0, so the value read
            // here is a number and not DBNull.
            if (ds.Tables[0].Rows.Count > 0)
            {
                posAmtByCashOnDay = Convert.ToDecimal(ds.Tables[0].Rows[0]["sumofbaseamountofposbillmop"]);
                return posAmtByCashOnDay;
            }
            else
                return Decimal.Zero;
        }

        /// <summary>
        /// Replaces all of a bill's payments. It deletes the POSBillMopTrack rows, then the payment
        /// rows through spPOSBillMOPDel, and then re-inserts each payment row that has a non-zero
        /// amount. When a payment allows denominations, its denominations are inserted too. Each
        /// inserted row's new id and the bill id are written back into dtbPOSBillMOPs.
        /// </summary>
        public void UpdateBillMOPs(int posBillId, DateTime billDate, DataTable dtbPOSBillMOPs, DataTable posBillMOPDenos)
        {
            Logger.LogToFile("Deleting from POSBillMOPTrack...");
            // Tracking rows are removed first, before the payments they refer to are deleted.
            POSDB.ExecuteNonQuery(CommandType.Text, "delete from POSBillMopTrack where POSBillId = " + posBillId);
            Logger.LogToFile("POSBillMOPTrack deleted.");

            int newId, posBillMOPId, posSessionId, isDenoApplicable;
            // spPOSBillMOPDel runs once for the whole bill, so any payment the caller left out of
            // the table is gone after this method.
            string cmdText = "spPOSBillMOPDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(cmdText);
            POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
            POSDB.ExecuteNonQuery(dbCommand);

            foreach (DataRow dr in dtbPOSBillMOPs.Rows)
            {
                // A row is skipped when both BaseTender and BaseBalance are zero; null counts as
                // zero. A row with tender 0 and balance 50 is still inserted.
                if (DBValueToCLRConverter.ToDecimal(dr["BaseTender"],Decimal.Zero ) == Decimal.Zero
                &&    DBValueToCLRConverter.ToDecimal(dr["BaseBalance"], Decimal.Zero) == Decimal.Zero
                )
                 continue;
                      
                // The old id is read before the write-back at the bottom of the loop overwrites
                // it. The denomination lookup needs this old value.
                posBillMOPId = DBValueToCLRConverter.ToInt(dr["POSBillMOPId"],0);
                posSessionId = DBValueToCLRConverter.ToInt(dr["POSSessionId"],0);
                isDenoApplicable = DBValueToCLRConverter.ToInt(dr["IsDenoApplicable"],0);

                cmdText = "spPOSBillMOPIns";
                dbCommand = POSDB.GetStoredProcCommand(cmdText);                
                // The caller's row takes the bill id, so the table matches what was inserted.
                dr["POSBillId"] = posBillId;
                POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
                POSDB.AddInParameter(dbCommand, "BillDate", DbType.DateTime, billDate);

                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, dr["POSSessionId"]);
                POSDB.AddInParameter(dbCommand, "MOPId", DbType.Int32, dr["MOPId"]);
                POSDB.AddInParameter(dbCommand, "MOPDesc", DbType.String, dr["MOPDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPStlmDesc", DbType.String, dr["MOPStlmDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPShortCode", DbType.String, dr["MOPShortCode"]);
                POSDB.AddInParameter(dbCommand, "MOPType", DbType.String, dr["MOPType"]);
                POSDB.AddInParameter(dbCommand, "CurrencyId", DbType.String, dr["CurrencyId"]);
                POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, dr["DisplayOrder"]);
                POSDB.AddInParameter(dbCommand, "BaseTender", DbType.Decimal, dr["BaseTender"]);
                POSDB.AddInParameter(dbCommand, "BaseBalance", DbType.Decimal, dr["BaseBalance"]);
                POSDB.AddInParameter(dbCommand, "BaseAmt", DbType.Decimal, dr["BaseAmt"]);
                POSDB.AddInParameter(dbCommand, "ForexRate", DbType.Decimal, dr["ForexRate"]);
                POSDB.AddInParameter(dbCommand, "ForexTender", DbType.Decimal, dr["ForexTender"]);
                POSDB.AddInParameter(dbCommand, "ForexBalance", DbType.Decimal, dr["ForexBalance"]);
                POSDB.AddInParameter(dbCommand, "ForexAmt", DbType.Decimal, dr["ForexAmt"]);
                POSDB.AddInParameter(dbCommand, "AdjBaseAmt", DbType.Decimal, dr["AdjBaseAmt"]);
                POSDB.AddInParameter(dbCommand, "CCNo", DbType.String, dr["CCNo"]);
                POSDB.AddInParameter(dbCommand, "CCHolderName", DbType.String, dr["CCHolderName"]);
                POSDB.AddInParameter(dbCommand, "CCValidUpto", DbType.String, dr["CCValidUpto"]);
                POSDB.AddInParameter(dbCommand, "CCType", DbType.String, dr["CCType"]);
                POSDB.AddInParameter(dbCommand, "CCCommPercent", DbType.Decimal, dr["CCCommPercent"]);
                POSDB.AddInParameter(dbCommand, "CCCommAmt", DbType.Decimal, dr["CCCommAmt"]);
                POSDB.AddInParameter(dbCommand, "RefPOSBillId", DbType.Int32, dr["RefPOSBillId"]);
                POSDB.AddInParameter(dbCommand, "RefPOSBillMOPId", DbType.Int32, dr["RefPOSBillMOPId"] );

                // Only rows of type CNR or CNI carry a POSBillCNId. Every other type sends null,
                // even when the column holds a value.
                if (DBValueToCLRConverter.ToString(dr["MOPType"], "") == "CNR" || DBValueToCLRConverter.ToString(dr["MOPType"], "") == "CNI")
                    POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, dr["POSBillCNId"]);
                else
                    POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, null);

                // POSBillDNId is sent only for DNI and DNA rows.
                if (DBValueToCLRConverter.ToString(dr["MOPType"], "") == "DNI" || DBValueToCLRConverter.ToString(dr["MOPType"], "") == "DNA")
                    POSDB.AddInParameter(dbCommand, "POSBillDNId", DbType.Int32, dr["POSBillDNId"]);
                else
                    POSDB.AddInParameter(dbCommand, "POSBillDNId", DbType.Int32, null);

                // LPRedemptionTokenId is sent only for RED rows.
                if (DBValueToCLRConverter.ToString(dr["MOPType"], "") == "RED")
                    POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, dr["LPRedemptionTokenId"]);
                else
                    POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, null);

                // A null GlobalPOSBillCNId is sent as an empty string, not as null.
                POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, DBValueToCLRConverter.ToString(dr["GlobalPOSBillCNId"], ""));
                POSDB.AddInParameter(dbCommand, "RestrictBenefit", DbType.Int32, dr["RestrictBenefit"]);

                POSDB.AddInParameter(dbCommand, "TpEDC", DbType.Int32, dr["TpEDC"]);
                POSDB.AddInParameter(dbCommand, "TpEDCResponse", DbType.String, dr["TpEDCResponse"]);
                POSDB.AddInParameter(dbCommand, "TpEDCBankName", DbType.String, dr["TpEDCBankName"]);
                POSDB.AddInParameter(dbCommand, "TpEDCCardType", DbType.String, dr["TpEDCCardType"]);

                POSDB.AddInParameter(dbCommand, "TpBillRefNumber", DbType.String, dr["TpBillRefNumber"]);

                POSDB.AddInParameter(dbCommand, "IsDenoApplicable", DbType.Int32, dr["IsDenoApplicable"]);

                POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, dr["WLTMobile"]);
                POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, dr["WLTOTPCode"]);
                POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, dr["WalletRefNumber"]);
                POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, dr["WLTResponse"]);

                // NewId is an output parameter of size 10. The procedure fills it with the id of
                // the inserted row.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

                POSDB.ExecuteNonQuery(dbCommand);
                
                // The output is read through ToString and int.Parse. If the procedure leaves it
                // null, ToString gives an empty string and int.Parse throws, which stops the loop
                // at this row.
                newId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
                // The new id goes back into the caller's row, so later work on the table sees the
                // ids that are now in the database.
                dr["POSBillMOPId"] = newId;

                if (isDenoApplicable == 1)
                {
                    // Denominations are matched through the payment's old id and then inserted
                    // under the new one. For example, denominations saved under old id 7 are
                    // re-inserted with POSBillMOPId 153 when the insert returned 153.
                    var drs = posBillMOPDenos.Select("POSBillMOPId = " + posBillMOPId);
                    foreach (var drDeno in drs)
                    {
                        // Denomination lines with a zero or null DenoAmt are not inserted.
                        if (DBValueToCLRConverter.ToDecimal(drDeno["DenoAmt"], Decimal.Zero) == Decimal.Zero)
                        {
                            continue;
                        }
                        cmdText = "spPOSBillMOPDenoIns";
                        dbCommand = POSDB.GetStoredProcCommand(cmdText);

                        POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
                        // posSessionId comes from the payment row with a default of 0. The
                        // denomination row's own session value is not used.
                        POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, posSessionId);
                        POSDB.AddInParameter(dbCommand, "POSBillMOPId", DbType.Int32, newId);
                        POSDB.AddInParameter(dbCommand, "DenoNo", DbType.String, drDeno["DenoNo"]);
                        POSDB.AddInParameter(dbCommand, "Description", DbType.String, drDeno["Description"]);
                        POSDB.AddInParameter(dbCommand, "PerUnitValue", DbType.Decimal, drDeno["PerUnitValue"]);
                        POSDB.AddInParameter(dbCommand, "NoOfUnit", DbType.Int32, DBValueToCLRConverter.ToInt(drDeno["NoOfUnit"], 0));
                        POSDB.AddInParameter(dbCommand, "DenoAmt", DbType.Decimal, DBValueToCLRConverter.ToDecimal(drDeno["DenoAmt"], Decimal.Zero));
                        // A DBNull GVLeavesId turns into an empty string through ToString before
                        // ConvertString is applied.
                        POSDB.AddInParameter(dbCommand, "GVleavesId", DbType.String, CLRToDBValueConverter.ConvertString(drDeno["GVLeavesId"].ToString()));
                        // This NewId output is declared but never read back.
                        POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

                        POSDB.ExecuteNonQuery(dbCommand);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the single scalar that GetScalar reads from v_POSBill with the given columns and
        /// filter, converted to int?. A null result gives null.
        /// </summary>
        public int? GetSettlementId(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return DBValueToCLRConverter.ToNullableInt(GetScalar("v_POSBill", columnsToFetch, criteria, sortOrder));
        }

        public DataSet GetCurrentLoyaltyPointBenefitOnCard(string cardNo)
        {            
            // Picks at most one benefit with BenefitMode P for the card. It must already be in
            // effect today, with no expiry or an expiry of today or later. Among those, the latest
            // EffectiveFrom wins. DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE())) is today at midnight,
            // so a benefit starting today qualifies.
            string cmdText = string.Format(@"Select TOP 1 * From v_LPCardBenefit Where CardNo = '{0}' AND BenefitMode = 'P' AND EffectiveFrom <= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) AND ((ValidUpto IS NULL) OR (ValidUpto IS NOT NULL AND ValidUpto >= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))))) ORDER BY EffectiveFrom DESC",
                                            (cardNo ?? string.Empty).Replace("'", "''"));
            return GetDataSet(cmdText);
        }

        public DataSet GetLoyaltyBenefitExceptions(string benefitId)
        {
            // Returns every exception row for the benefit, newest LPBenefitExpDetailId first. The
            // id is quoted and escaped the same way as the card number.
            string cmdText = string.Format(@"Select * From v_LPBenefitExpDetail Where LPBenefitId = '{0}' Order By LPBenefitExpDetailId DESC",
                                            (benefitId ?? string.Empty).Replace("'", "''"));
            return GetDataSet(cmdText);
        }

        public DataSet CheckIfRedemptionTokenExists()
        {
            // Returns the payment modes of type RED, using the same view filter as the other read
            // methods.
            return GetDataSet("v_MOP", null, new FilterCriteria("Type = 'RED'"), null);
        }
        
        public DataSet GetTokenDetails(int receivedPOSBillId, int lpRedemptionTokenId)
        {
            // Looks up a redemption token by both the bill that received it and its token id. Both
            // are ints, so they are joined straight into the filter text.
            return GetDataSet("v_LPRedemptionToken", null, new FilterCriteria("ReceivePOSBillId = " + receivedPOSBillId + " and LPRedemptionTokenId = " + lpRedemptionTokenId  ), null);
        }
        
        public DataSet GetBills(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBill", columnList, filterCriteria, sortOrder);
        }

        /// <summary>
        /// Included, excluded and promo-master reads take the filter and sort order from the caller
        /// and pass null for the column list.
        /// </summary>
        public DataSet GetIncludedAssortments(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PromoAssmtInclude", null, filterCriteria, sortOrder);
        }

        public DataSet GetExcludedAssortments(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PromoAssmtExclude", null, filterCriteria, sortOrder);
        }

        public DataSet GetPromoDetails(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PromoMaster", null, filterCriteria, sortOrder);
        }

        public DataTable GetPOSSMSTasks(string EventShortName)
        {
            // Matches the event name case-insensitively by lower-casing both sides, and returns
            // only tasks with Active = 1. EventShortName must not be null, because ToLower is
            // called on it before anything else.
            string cmdText = string.Format(@"Select * From POSSMSTasks Where LOWER(EventShortName) = '{0}' And Active = 1",EventShortName.ToLower().Replace("'", "''"));
            DataTable dsPOSSMSTask = new DataTable();
            // Only the first table of the returned DataSet is kept, and the new DataTable created
            // above is replaced by it.
            dsPOSSMSTask = GetDataSet(cmdText).Tables[0];
            return dsPOSSMSTask;
        }
        /// <summary>
        /// Runs the query text exactly as the caller passes it and returns the first result table.
        /// </summary>
        public DataTable GetPOSSMSTextAndRecipients(string query)
        {
            DataTable dsPOSSMSText = new DataTable();
            dsPOSSMSText = GetDataSet(query).Tables[0];
            return dsPOSSMSText;
        }
    }
}
