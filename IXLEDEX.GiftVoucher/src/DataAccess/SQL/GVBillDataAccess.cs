/*
 * Stores and reads gift voucher bills, their payment rows, credit notes and loyalty redemption
 * tokens. It works against the local POS database through POSDB and, for card points and global
 * credit notes, against a second database opened from AppContext.WebConnectionString. Most read
 * methods are thin wrappers that pass a view name plus the caller's columns, filter and sort to
 * GetDataSet. Saving a bill is a chain: InsertGVBill writes the header and voucher leaves and
 * returns the bill id, and InsertGVBillMOP and UpdateGVLeavesStatus take that id to write
 * payments, denominations, credit note adjustments, token receipts and leaf issue status. Web-side
 * writes open their own connection inside a RequiresNew TransactionScope, so they commit or roll
 * back apart from any ambient local transaction. The only instance state is the command timeout,
 * read once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.GiftVoucher;
using AppContext = VeldeBex.AppContext;
using System.Data.SqlClient;
using IXLEDEX.Common;
using SortOrder = VeldeBex.Core.SortOrder;

namespace IXLEDEX.GiftVoucher.DataAccess.SQL
{
    /// <summary>
    /// Implements IGVBillDataAccess on top of DataAccessBaseSQL, whose POSDB and GetDataSet members
    /// carry every local-database call here; the web database is reached by building a fresh
    /// SqlDatabase on each call that needs it.
    /// </summary>
    public class GVBillDataAccess : DataAccessBaseSQL, IGVBillDataAccess
    {
        /// <summary>
        /// Seconds applied as CommandTimeout only to GetGlobalCN_Web and
        /// UpdateGlobalCNAdjustmentInfoInWeb; every other command keeps the library default. The
        /// constructor always replaces the initial 0.
        /// </summary>
        int _commandTimeout = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public GVBillDataAccess()
        {
            // The value comes from the application settings under the CommandTimeout key. An empty
            // or null value falls back to 300 seconds directly, and a non-empty value is converted
            // with 300 passed to the converter as its default.
            string commandTimeout = AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            if (!String.IsNullOrEmpty(commandTimeout))
                _commandTimeout = DBValueToCLRConverter.ToInt(commandTimeout, 300);
            else
                _commandTimeout = 300;
        }

        /// <summary>
        /// GetGiftVouchers
        /// </summary>
        /// <param name="columnsToFetch ">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetGiftVouchers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads voucher leaves from v_GVLEAVES. GetBooklets queries the same view, so the two
            // differ only in the columns, filter and sort the caller supplies.
            return GetDataSet("v_GVLEAVES", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetBooklets
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetBooklets(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Same view as GetGiftVouchers, so booklet-level results depend entirely on the
            // caller's criteria and column list.
            return GetDataSet("v_GVLEAVES", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetGVBills
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetGVBills(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSGVBill", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetGVBillDetail
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetGVBillDetail(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // The detail rows seen here are the ones InsertGVBill writes, one per voucher leaf of
            // the bill.
            return GetDataSet("v_POSGVBillDetail", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetSalesPersons.
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetSalesPersons(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_SalesPerson", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetBaseCurrency
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetBaseCurrency(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // GetCurrencyInfo reads the same v_Currency view, so which row counts as the base
            // currency depends only on the criteria passed in.
            return GetDataSet("v_Currency", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetBelroZaAmtDay
        /// </summary>
        /// <param name="customerId">String</param>
        /// <param name="billDate">DateTime</param>
        /// <returns>Decimal</returns>
        public decimal GetBelroZaAmtDay(string customerId, System.DateTime billDate)
        {
            decimal dayAmt;
            dayAmt = 0;

            SqlDatabase db = new SqlDatabase(AppContext.ConnectionString);
            // Totals BaseAmt over POSBillMOP rows with MOPType 'CSH' whose PaymentSource is one of
            // three bill kinds, for one customer on one calendar day. Each left join attaches the
            // matching bill of one kind, and the customer test passes when any of the three
            // carries the id. Negative BaseAmt rows are left out, so entries of 500, 200 and -50
            // give 700. The date goes into the text as yyyy-MM-dd and BillDate is cast to date, so
            // time of day is ignored.
            string query = string.Format(" select isnull(sum(m.BaseAmt),0) sumofbaseamountofposbillmop " +
                                            " from  POSBillMOP m " +
                                            " left outer join POSBill b on m.POSBillId = b.Id " +
                                            " left outer join POSDepRefBill r on m.POSBillId = r.Id " +
                                            " left outer join POSGVBill g on m.POSBillId = g.Id " +
                                            " where " +
                                            " (m.PaymentSource = 'POSDepRefBill' or m.PaymentSource = 'POSBill' or m.PaymentSource = 'POSGVBill') " +
                                            " and m.MOPType = 'CSH' " +
                                            " and cast(m.BillDate as date) = '{0}' " +
                                            " and(b.CustomerId = @CustomerId or r.CustomerId = @CustomerId or g.CustomerId = @CustomerId) " +
                                            " and isnull(m.BaseAmt,0) > = 0 ", billDate.ToString("yyyy-MM-dd"));

            DbCommand dbCommand = db.GetSqlStringCommand(query);
            // Only the customer id is bound as a parameter. A null customerId becomes an empty
            // string, which matches only bills whose CustomerId is empty.
            db.AddInParameter(dbCommand, "CustomerId", DbType.String, customerId ?? string.Empty);
            DataSet ds = db.ExecuteDataSet(dbCommand);
            // An aggregate without GROUP BY returns one row, and isnull has already turned a
            // missing sum into 0, so Convert.ToDecimal does not see DBNull. The else branch
            // returns 0 only for a result with no rows at all.
            if (ds.Tables[0].Rows.Count > 0)
            {
                dayAmt = System.Convert.ToDecimal(ds.Tables[0].Rows[0]["sumofbaseamountofposbillmop"]);
                return dayAmt;
            }
            else
                return 0;
            
        }

        /// <summary>
        /// UpdateRedemptionInWeb
        /// </summary>
        /// <param name="cardNo">string</param>
        /// <param name="points">Decimal</param>
        public void UpdateRedemptionInWeb(string cardNo, decimal points)
        {
            // Works on the web database. The v_LPCardPoint lookup runs before the transaction
            // starts and only decides whether to go on: if no card matches, DALException is thrown
            // and nothing is written.
            SqlDatabase db = new SqlDatabase(AppContext.WebConnectionString);
            string query = "Select * From v_LPCardPoint Where CardNo = @CardNo";
            DbCommand dbCommand = db.GetSqlStringCommand(query);
            db.AddInParameter(dbCommand, "CardNo", DbType.String, cardNo ?? string.Empty);
            DataSet ds = db.ExecuteDataSet(dbCommand);

            if (ds.Tables[0].Rows.Count == 0)
                throw new DALException("No card has been found in web to update redeemed points");

            // Both updates share one TransactionScope, so the added points and the recomputed
            // balance commit together or not at all. The order matters: Closing is rebuilt from
            // ShadowRedeemed after that column has been increased, and running the second
            // statement first would leave Closing one redemption behind.
            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                // A null ShadowRedeemed counts as 0, so the first redemption on a card sets it to
                // exactly the points given.
                query = "Update LPCardPoint set ShadowRedeemed = IsNull(ShadowRedeemed, 0) + @Points where CardNo = @CardNo";
                dbCommand = db.GetSqlStringCommand(query);
                db.AddInParameter(dbCommand, "Points", DbType.Decimal, points);
                db.AddInParameter(dbCommand, "CardNo", DbType.String, cardNo ?? string.Empty);
                db.ExecuteNonQuery(dbCommand);

                // Every term treats null as 0. With Opening 100, Earned 50, Redeemed 20 and
                // ShadowRedeemed raised from 10 to 25 by 15 points, Closing becomes 100 + 50 - 20
                // - 25 = 105.
                query = "Update LPCardPoint set Closing = IsNull(Opening, 0) + ISNull(Earned, 0) - IsNull(Redeemed, 0) - IsNull(ShadowRedeemed, 0)  where CardNo = @CardNo";
                dbCommand = db.GetSqlStringCommand(query);
                db.AddInParameter(dbCommand, "CardNo", DbType.String, cardNo ?? string.Empty);
                db.ExecuteNonQuery(dbCommand);

                // Without Complete, disposing the scope rolls both updates back. This is what
                // happens when either ExecuteNonQuery throws.
                ts.Complete();
            }
        }

        public DataSet GetLastTokenSequence()
        {
            // Returns one row whose LastSeq column holds the highest token id in
            // v_LPRedemptionToken. On an empty view SQL MAX yields NULL, so callers receive DBNull
            // rather than 0.
            return GetDataSet("v_LPRedemptionToken", new ColumnList(new string[] { "Max(LPRedemptionTokenId) LastSeq" }), null, null);
        }

        public int GenerateToken(string tokenNo, DateTime redeemOn, string cardNo, string lpPointBenefitDetailId, decimal redeemedPoints, decimal rewardAmount)
        {
            // Inserts one redemption token through spLPRedemptionTokenIns and returns the id that
            // the procedure reports in its NewId output parameter.
            string query = "spLPRedemptionTokenIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(query);
            POSDB.AddInParameter(dbCommand, "TokenNo", DbType.String, tokenNo);
            POSDB.AddInParameter(dbCommand, "RedeemOn", DbType.DateTime, redeemOn);
            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String, cardNo);
            POSDB.AddInParameter(dbCommand, "LPPointBenefitDetailId", DbType.String, lpPointBenefitDetailId);
            POSDB.AddInParameter(dbCommand, "RedeemPoint", DbType.Decimal, redeemedPoints);
            POSDB.AddInParameter(dbCommand, "RewardAmount", DbType.Decimal, rewardAmount);
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(dbCommand);

            // The output is read only after ExecuteNonQuery. If it comes back as DBNull, ToString
            // gives an empty string and int.Parse throws FormatException; the same holds for every
            // NewId read in this class.
            return int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
        }

        public DataSet GetRedemptionTokenList(FilterCriteria criteria)
        {
            // Returns every column of the matching v_LPRedemptionToken rows. No column list or
            // sort order is passed.
            return GetDataSet("v_LPRedemptionToken", null, criteria, null);
        }

        public DataSet CheckIfRedemptionTokenExists()
        {
            // Looks up v_MOP rows of Type 'RED'. The existence question is answered only by the
            // row count of the returned set, which the caller must check.
            return GetDataSet("v_MOP", null, new FilterCriteria("Type = 'RED'"), null);
        }

        /// <summary>
        /// GetMOPs
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetMOPs(int billId)
        {
            // Lists MOPs still in use (IsExtinct = 0) plus extinct MOPs the given bill already
            // paid with, so reopening an older bill still shows its retired payment modes. For a
            // bill with no POSBillMOP rows, only live MOPs come back. Rows are ordered by
            // DisplayOrder.
            string query = string.Format(
                "select * from v_mop where (IsExtinct = 0) OR (IsExtinct = 1 AND mopid in (select mopid from posbillmop where posbillid = {0})) order by DisplayOrder"
                , billId);
             
            // The finished statement goes to the GetDataSet overload that takes plain query text
            // instead of a view name.
            return GetDataSet(query);
        }

        /// <summary>
        /// Gets Currencies.
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetCurrencyInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Currency", columnsToFetch, criteria, sortOrder);
        }


        /// <summary>
        /// GetCreditNotes
        /// </summary>
        /// <param name="columnList">ColumnList</param>
        /// <param name="filterCriteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetCreditNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            // Reads v_BillCN with the caller's filter and sort; the result carries every column of
            // the view.
            return GetDataSet("v_BillCN", null, filterCriteria, sortOrder);
        }

        /// <summary>
        /// GetDocSchemes.
        /// </summary>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetDocSchemes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_DocScheme", null, filterCriteria, sortOrder);
        }

        /// <summary>
        /// GetTerminalInfo
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Terminal", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Insert
        /// </summary>
        /// <param name="billId">Int32</param>
        /// <param name="billNo">String</param>
        /// <param name="billDate">DateTime</param>
        /// <param name="terminalId">Int32</param>
        /// <param name="possessionId">Int32</param>
        /// <param name="customerId">String</param>
        /// <param name="salesPersonId">Int32</param>
        /// <param name="remarks">String</param>
        /// <param name="noOfPrints">Int32</param>
        /// <param name="discountId">String</param>
        /// <param name="discountDesc">String</param>
        /// <param name="discountbasis">String</param>
        /// <param name="discountFactor">Decimal</param>
        /// <param name="grossAmt">Decimal</param>
        /// <param name="discountAmt">Decimal</param>
        /// <param name="netAmt">Decimal</param>
        /// <param name="UDFNUM01">Int32</param>
        /// <param name="UDFNUM02">Int32</param>
        /// <param name="UDFNUM03">Int32</param>
        /// <param name="UDFNUM04">Int32</param>
        /// <param name="UDFNUM05">Int32</param>
        /// <param name="UDFDATE01">DateTime</param>
        /// <param name="UDFDATE02">DateTime</param>
        /// <param name="UDFDATE03">DateTime</param>
        /// <param name="UDFDATE04">DateTime</param>
        /// <param name="UDFDATE05">DateTime</param>
        /// <param name="createdOn">DateTime</param>
        /// <param name="createdBy">Int32</param>
        /// <param name="lastModifiedOn">DateTime</param>
        /// <param name="lastModifiedBy">Int32</param>
        /// <param name="dataVersion">Int64</param>
        /// <returns>Int32</returns>
        public int InsertGVBill(int billId, string billNo, DateTime billDate, int terminalId,
            int possessionId, string customerId, int? salesPersonId, string remarks, int noOfPrints,
            string discountId, string discountDesc, string discountbasis, decimal? discountFactor,
            decimal grossAmt, decimal? discountAmt, decimal netAmt, string LPCardNo,
            DataTable GVLeaves,
            string UDFString1, string UDFString2, string UDFString3, string UDFString4,
            string UDFString5, string UDFString6, string UDFString7, string UDFString8,
            string UDFString9, string UDFString10, int? UDFNUM01, int? UDFNUM02,
            int? UDFNUM03, int? UDFNUM04, int? UDFNUM05, DateTime? UDFDATE01,
            DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05,
            DateTime createdOn, int createdBy, DateTime lastModifiedOn, int lastModifiedBy, long dataVersion,

            int? OTPCode, 
            string customerMobileNo, int? OTPAuthorizedBy, string GUID,

            int docSchemeId
            )
        {
            string query;
            DbCommand dbCommand;
            int newId = 0;

            // A positive billId selects the update path, and 0 or a negative value selects the
            // insert path. The same test later decides which id is returned and whether old detail
            // rows are deleted.
            if (billId > 0)
            {
                // The update procedure receives only the editable header fields: customer, sales
                // person, remarks, UDF values, the last-modified stamp and DataVersion. Bill
                // number, date, terminal, amounts, discount, LP card, OTP data, GUID and document
                // scheme are written only when the bill is first inserted, so changing them on an
                // existing bill has no effect through this method.
                query = "spPOSGVBillUpd";
                dbCommand = POSDB.GetStoredProcCommand(query);
                POSDB.AddInParameter(dbCommand, "POSGVBillId", DbType.Int32, billId);
                POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
                POSDB.AddInParameter(dbCommand, "SalesPersonId", DbType.Int32, salesPersonId);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, remarks);
                POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, lastModifiedBy);
                POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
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
                POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
            }
            else
            {
                // The insert passes the full header, including amounts and discount details, and
                // declares NewId as an output so the generated key can be read back after
                // execution.
                query = "spPOSGVBillIns";
                dbCommand = POSDB.GetStoredProcCommand(query);
                POSDB.AddInParameter(dbCommand, "BillNo", DbType.String, CLRToDBValueConverter.ConvertString(billNo));
                POSDB.AddInParameter(dbCommand, "BillDate", DbType.DateTime, billDate);
                POSDB.AddInParameter(dbCommand, "TerminalId", DbType.String, terminalId);
                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, possessionId);
                POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
                POSDB.AddInParameter(dbCommand, "SalesPersonId", DbType.Int32, salesPersonId);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, remarks);
                POSDB.AddInParameter(dbCommand, "NoOfPrints", DbType.Int32, noOfPrints);
                POSDB.AddInParameter(dbCommand, "DiscountId", DbType.String, CLRToDBValueConverter.ConvertString(discountId));
                POSDB.AddInParameter(dbCommand, "DiscountDesc", DbType.String, CLRToDBValueConverter.ConvertString(discountDesc));
                POSDB.AddInParameter(dbCommand, "DiscountBasis", DbType.String, CLRToDBValueConverter.ConvertString(discountbasis));
                POSDB.AddInParameter(dbCommand, "DiscountFactor", DbType.Decimal, discountFactor);
                POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, grossAmt);
                POSDB.AddInParameter(dbCommand, "DiscountAmt", DbType.Decimal, discountAmt);
                POSDB.AddInParameter(dbCommand, "NetAmt", DbType.Decimal, netAmt);
                POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, LPCardNo);
                POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, createdBy);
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
                POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
                POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, lastModifiedBy);

                // The OTP values, GUID and document scheme exist only on the insert path. The
                // nullable OTPCode and OTPAuthorizedBy are passed as given.
                POSDB.AddInParameter(dbCommand, "OTPCode", DbType.Int32, OTPCode);
                POSDB.AddInParameter(dbCommand, "RedMobileNumber", DbType.String, CLRToDBValueConverter.ConvertString(customerMobileNo));
                POSDB.AddInParameter(dbCommand, "OTPAuthorCode", DbType.Int32, OTPAuthorizedBy);
                POSDB.AddInParameter(dbCommand, "GUID", DbType.String, CLRToDBValueConverter.ConvertString(GUID));

                POSDB.AddInParameter(dbCommand, "DocSchemeId", DbType.String, docSchemeId);

                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            }

            // One execution serves both paths, because dbCommand holds whichever procedure command
            // was built above.
            POSDB.ExecuteNonQuery(dbCommand);

            // On update, the caller's billId stays the key. On insert the key is parsed from
            // NewId, so an insert that reports 57 makes 57 the POSGVBillId of every detail row
            // written below and the value this method returns.
            if (billId > 0)
                newId = billId;
            else
                newId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            // Delete previous detail records if newId (= billId) is greater than 0,
            // because these are straight update calls where previous records will remain as such

            if (billId > 0)
            {
                // The delete runs before the loop, so the rewritten rows fully replace the old
                // set. An empty GVLeaves table therefore leaves an updated bill with no detail
                // rows at all.
                POSDB.ExecuteNonQuery(CommandType.Text, "DELETE FROM POSGVBillDetail Where POSGVBillId = " + billId);
            }

            // Each GVLeaves row must have SerialNo, GVLeavesId, GVNo, Value and Remarks columns.
            // Otherwise the DataRow indexer throws ArgumentException part way through, after the
            // header and any earlier detail rows are already written. This method opens no
            // transaction itself, so these writes only roll back together when the caller runs it
            // inside an ambient TransactionScope.
            foreach (DataRow dr in GVLeaves.Rows)
            {
                query = "spPOSGVBillDetailIns";
                dbCommand = POSDB.GetStoredProcCommand(query);
                POSDB.AddInParameter(dbCommand, "POSGVBillId", DbType.Int32, newId);
                POSDB.AddInParameter(dbCommand, "SerialNo", DbType.Int32, dr["SerialNo"]);
                POSDB.AddInParameter(dbCommand, "GVLeavesId", DbType.Int32, dr["GVLeavesId"]);
                POSDB.AddInParameter(dbCommand, "GVNo", DbType.String, dr["GVNo"]);
                POSDB.AddInParameter(dbCommand, "Value", DbType.Decimal, dr["Value"]);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, dr["Remarks"]);
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 11);
                POSDB.ExecuteNonQuery(dbCommand);
                int gvBillDetailId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
            }

            return newId;
        }
        
        /// <summary>
        /// Writes the payment (MOP) rows of a saved gift voucher bill, each row's denominations,
        /// and the follow-up records that some MOP types need. posGVBillId must be the id
        /// InsertGVBill returned. isNew decides whether wallet data is taken from the arguments and
        /// encrypted, and whether credit note adjustments are recorded; the RED token update
        /// happens either way.
        /// </summary>
        public void InsertGVBillMOP(int posGVBillId, DateTime billDate, DataTable GVBillMOPs, DataTable GVBillMOPDenos, int POSSessionId, string issuedSiteCUID, string CNRBillNo, int CNRStoreId, bool isNew, string WLTMobileNumber, string WLTOTP, string WalletRefNumber, string WLTResponse)
        {
            #region Deleting Previous Records
            // Delete previous detail records if posGVBillId is greater than 0,
            // because these are straight update calls where previous records will remain as such
            if (posGVBillId > 0)
            {
                // Denomination rows go first, since they refer to MOP rows through POSBillMOPId.
                // Both tables are then rebuilt from the tables passed in, so any payment row
                // missing from GVBillMOPs is gone after the call.
                POSDB.ExecuteNonQuery(CommandType.Text, "DELETE FROM POSBillMOPDeno Where POSBillId = " + posGVBillId);
                POSDB.ExecuteNonQuery(CommandType.Text, "DELETE FROM POSBillMOP Where POSBillId = " + posGVBillId);
            }
            #endregion


            #region Inserting Records
            int newId, newIdDeno;
            string query;
            DbCommand dbCommand;
            foreach (DataRow dr in GVBillMOPs.Rows)
            {
                // Skip the MOP if both tendered and given change are zero
                if (DBValueToCLRConverter.ToDecimal(dr["BaseTender"], 0m) == 0m
                    && DBValueToCLRConverter.ToDecimal(dr["BaseBalance"], 0m) == 0m)
                {
                    // A null BaseTender or BaseBalance counts as 0 here, so a row with tender 0
                    // and a null balance is skipped as well. A row with a non-zero value in either
                    // column is kept, even if its BaseAmt is zero.
                    continue;
                }

                // This is the id the row carried in the caller's table, or 0 when null. It is used
                // only to find the row's denominations in GVBillMOPDenos; the database assigns a
                // new id, which is read into newId after the insert.
                int POSBillMOPId = DBValueToCLRConverter.ToInt(dr["POSBillMOPId"], 0);
                string GlobalPOSBillCNId = DBValueToCLRConverter.ToString(dr["GlobalPOSBillCNId"],"");
                string MOPType = DBValueToCLRConverter.ToString(dr["MOPType"], "");

                query = "spPOSGVBillMOPIns";
                dbCommand = POSDB.GetStoredProcCommand(query);

                POSDB.AddInParameter(dbCommand, "POSGVBillId", DbType.Int32, posGVBillId);
                POSDB.AddInParameter(dbCommand, "BillDate", DbType.DateTime, billDate);
                // A session id of 0 is sent as a database null rather than as the number 0.
                if (POSSessionId == 0)
                    POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, null);
                else
                    POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, POSSessionId); 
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
                POSDB.AddInParameter(dbCommand, "RefPOSBillMOPId", DbType.Int32, dr["RefPOSBillMOPId"]);
                POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, dr["LPRedemptionTokenId"]);
                POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString( GlobalPOSBillCNId));
                POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, dr["POSBillCNId"]);
                POSDB.AddInParameter(dbCommand, "TpEDC", DbType.Int32, dr["TpEDC"]);
                POSDB.AddInParameter(dbCommand, "TpEDCResponse", DbType.String, dr["TpEDCResponse"]);
                POSDB.AddInParameter(dbCommand, "TpEDCBankName", DbType.String, dr["TpEDCBankName"]);
                POSDB.AddInParameter(dbCommand, "TpEDCCardType", DbType.String, dr["TpEDCCardType"]);
                POSDB.AddInParameter(dbCommand, "TpBillRefNumber", DbType.String, dr["TpBillRefNumber"]);
                // Declaring NewId before IsDenoApplicable is harmless, because stored procedure
                // parameters are bound by name.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                POSDB.AddInParameter(dbCommand, "IsDenoApplicable", DbType.Int32, dr["IsDenoApplicable"]);

                // All four wallet parameters are always added, with empty strings for any MOPType
                // other than WLT.
                if (MOPType == "WLT")
                {
                    // For a new bill, the wallet values come from the method arguments and are
                    // encrypted before they are stored. For an existing bill, the values already
                    // held in the row are passed back unchanged, with no encryption step.
                    if (isNew)
                    {
                        string mopShortCode = DBValueToCLRConverter.ToString(dr["MOPShortCode"], "");
                        string response = string.Empty;
                        string otp = string.Empty;

                        // For MOP short code 00220, carriage returns and line feeds are removed
                        // from the response before encryption. Other short codes encrypt the
                        // response exactly as received.
                        if (mopShortCode == "00220")
                        {
                            string resp = WLTResponse.Replace("\r", "").Replace("\n", "");
                            response = SecurityProvider.Encrypt(resp, "");
                        }
                        else
                        {
                            response = SecurityProvider.Encrypt(WLTResponse, "");
                        }

                        // The argument is replaced by its encrypted form, and that encrypted text
                        // is what the WalletRefNumber parameter below receives.
                        WalletRefNumber = SecurityProvider.Encrypt(WalletRefNumber, "");

                        POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, CLRToDBValueConverter.ConvertString(WLTMobileNumber));
                        POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, CLRToDBValueConverter.ConvertString(WLTOTP));
                        POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, CLRToDBValueConverter.ConvertString(WalletRefNumber));
                        POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, CLRToDBValueConverter.ConvertString(response));
                    }
                    else
                    {
                        Logger.LogToFile(":::::::::::::::::::OK:::::::::::::::::::::::");
                        POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, dr["WLTMobile"]);
                        POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, dr["WLTOTPCode"]);
                        POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, dr["WalletRefNumber"]);
                        POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, dr["WLTResponse"]);
                    }
                }
                else
                {
                    POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, string.Empty);
                    POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, string.Empty);
                    POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, string.Empty);
                    POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, string.Empty);
                }

                POSDB.ExecuteNonQuery(dbCommand);
                // newId now holds the database id of this MOP row. It becomes the parent id of the
                // row's denominations below.
                newId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
                
                // For credit notes, update adjusted amount
                if (isNew)
                {
                    // Only on a new bill does a CNR row record a credit note adjustment, with
                    // BaseTender as the adjusted amount; on an existing bill no adjustment is
                    // written. The row must have POSBillCNId, POSBillCNDataVersion, CNIStoreId and
                    // CNIBillNo columns, or the indexer throws.
                    if (DBValueToCLRConverter.ToString(dr["MOPType"], "") == "CNR")
                    {
                        UpdatePOSBillCN(DBValueToCLRConverter.ToInt(dr["POSBillCNId"], 0),
                            posGVBillId, billDate,
                            DBValueToCLRConverter.ToDecimal(dr["BaseTender"], 0),
                            DBValueToCLRConverter.ToInt64(dr["POSBillCNDataVersion"], 0),
                            GlobalPOSBillCNId,
                            issuedSiteCUID, DBValueToCLRConverter.ToInt(dr["CNIStoreId"], 0), DBValueToCLRConverter.ToString(dr["CNIBillNo"], ""),
                            CNRStoreId, CNRBillNo);
                    }
                }

                // IsDenoApplicable must be exactly 1 for denominations to be written. A null or
                // any other value skips them.
                int isDenoApplicable = DBValueToCLRConverter.ToInt(dr["IsDenoApplicable"], 0);
                if (isDenoApplicable == 1)
                {
                    //------DENOMINATION-------
                    DataRow[] drDenos = GVBillMOPDenos.Select("POSBillMOPId = " + POSBillMOPId, "SerialNo");
                    // Select picks the deno rows whose POSBillMOPId equals the caller-side id,
                    // sorted by SerialNo. For example, MOP row 3 selects deno rows tagged 3, and
                    // they are inserted under the new database id, say 42, so the link follows the
                    // fresh key.
                    foreach (DataRow dr1 in drDenos)
                    {
                        // Ignore the denomination whose amount is zero
                        if (DBValueToCLRConverter.ToDecimal(dr1["DenoAmt"], 0m) == 0m)
                        {
                            // Denominations with a zero or null DenoAmt are not stored.
                            continue;
                        }

                        query = "spPOSGVBillMOPDenoIns";
                        dbCommand = POSDB.GetStoredProcCommand(query);

                        POSDB.AddInParameter(dbCommand, "POSGVBillId", DbType.Int32, posGVBillId);
                        POSDB.AddInParameter(dbCommand, "POSBillMOPId", DbType.Int32, newId);
                        POSDB.AddInParameter(dbCommand, "DenoNo", DbType.String, dr1["DenoNo"]);
                        POSDB.AddInParameter(dbCommand, "Description", DbType.String, dr1["Description"]);
                        POSDB.AddInParameter(dbCommand, "PerUnitValue", DbType.Decimal, dr1["PerUnitValue"]);
                        POSDB.AddInParameter(dbCommand, "NoOfUnit", DbType.Int32, dr1["NoOfUnit"]);
                        POSDB.AddInParameter(dbCommand, "DenoAmt", DbType.Decimal, dr1["DenoAmt"]);
                        // Bill payment denominations never carry a voucher leaf, so GVLeavesId is
                        // always sent as null here.
                        POSDB.AddInParameter(dbCommand, "GVLeavesId", DbType.Int32, null);
                        POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

                        POSDB.ExecuteNonQuery(dbCommand);
                    }
                }

                // For LP, update token status
                if (DBValueToCLRConverter.ToString(dr["MOPType"], "") == "RED")
                {
                    // Unlike the CNR step, this runs whether or not isNew is set. It marks the
                    // token as received by this bill with IsReceived 1 and the row's
                    // POSBillRedemptionTokenDataVersion.
                    UpdatePOSBillRedemptionToken(DBValueToCLRConverter.ToInt(dr["LPRedemptionTokenId"], 0),
                        posGVBillId, billDate, 1,
                        DBValueToCLRConverter.ToInt64(dr["POSBillRedemptionTokenDataVersion"], 0));
                }
            }
            #endregion
        }
       
        /// <summary>
        /// Creates a credit note through spPOSGVBillCNIns and returns the new id from its NewId
        /// output parameter.
        /// </summary>
        public int InsertGVBillCN(string CNNo, DateTime CNDate, string customerId, string remarks, decimal amount, int CNIPOSGVBillId, int isGlobalCN, int isDownloaded, string globalPOSBillCNId, string globalPOSBillCNNO, int CNIStoreId, string CNIBillNO, int docSchemeId, int terminalId)
        {
            string query;
            DbCommand dbCommand;
            int newId = 0;

            query = "spPOSGVBillCNIns";
            dbCommand = POSDB.GetStoredProcCommand(query);
            POSDB.AddInParameter(dbCommand, "CNNo", DbType.String, CLRToDBValueConverter.ConvertString(CNNo));
            POSDB.AddInParameter(dbCommand, "CNDate", DbType.DateTime, CNDate);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, remarks);
            POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(dbCommand, "CNIPOSGVBillId", DbType.Int32, CNIPOSGVBillId);
            POSDB.AddInParameter(dbCommand, "IsGlobalCN", DbType.Int32, isGlobalCN);
            POSDB.AddInParameter(dbCommand, "IsDownloaded", DbType.Int32, isDownloaded);

            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNNo", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNNO));

            POSDB.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
            POSDB.AddInParameter(dbCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNO));
            POSDB.AddInParameter(dbCommand, "DocSchemeId", DbType.String, docSchemeId);
            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(dbCommand);
            newId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            return newId;
        }

        /// <summary>
        /// Records that a gift voucher bill used a credit note. It first writes an adjustment row
        /// with bill type POSGVBill. Then, if the credit note exists locally and is not marked as
        /// downloaded, it also pushes the adjusted amount onto the credit note itself.
        /// </summary>
        private void UpdatePOSBillCN(int POSBillCNId, int? CNRPOSBillId, DateTime? CNRPOSBillDate, decimal CNRAdjAmt, long posBillCNDataVersion, string globalPOSBillCNId, string CUID, int CNIStoreId, string CNIBillNO, int CNRStoreId, string CNRBillNO)
        {
            string query;
            DbCommand dbCommand;

            query = "spPOSBillCNAdjIns";
            dbCommand = POSDB.GetStoredProcCommand(query);
            POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, POSBillCNId);
            POSDB.AddInParameter(dbCommand, "CNRDate", DbType.DateTime, CNRPOSBillDate);
            POSDB.AddInParameter(dbCommand, "CNRPOSBillId", DbType.Int32, CNRPOSBillId);
            POSDB.AddInParameter(dbCommand, "CNRBillType", DbType.String, "POSGVBill");
            POSDB.AddInParameter(dbCommand, "CNRAmount", DbType.Decimal, CNRAdjAmt);

            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            POSDB.AddInParameter(dbCommand, "CUID", DbType.String, CLRToDBValueConverter.ConvertString(CUID));

            POSDB.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
            POSDB.AddInParameter(dbCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNO));
            POSDB.AddInParameter(dbCommand, "CNRStoreId", DbType.Int32, CNRStoreId);
            POSDB.AddInParameter(dbCommand, "CNRBillNo", DbType.String, CNRBillNO);

            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(dbCommand);
            int newId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            #region Update POSBillCN
            // The credit note is re-read from v_BillCN after the adjustment insert. The
            // DataVersion from that row, not the posBillCNDataVersion argument, is what
            // spPOSBillCNUpd receives.
            DataSet dsCN = GetCreditNotes(null, new FilterCriteria("POSBillCNId = " + POSBillCNId), null);
            if (dsCN.Tables[0].Rows.Count > 0)
            {
                int isDownloaded = DBValueToCLRConverter.ToInt(dsCN.Tables[0].Rows[0]["IsDownloaded"], 0);
                // A credit note whose IsDownloaded is non-zero, or one that is not found, keeps
                // only the adjustment row. A null IsDownloaded counts as 0, so that credit note is
                // updated.
                if (isDownloaded == 0)
                {
                    query = "spPOSBillCNUpd";
                    dbCommand = POSDB.GetStoredProcCommand(query);

                    POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, POSBillCNId);
                    POSDB.AddInParameter(dbCommand, "CNRAdjAmount", DbType.Decimal, CNRAdjAmt);
                    POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, DBValueToCLRConverter.ToInt64(dsCN.Tables[0].Rows[0]["DataVersion"], 0));
                    POSDB.ExecuteNonQuery(dbCommand);
                }
            }
            #endregion
        }

        /// <summary>
        /// Overwrites the global link fields, issuing store, bill number and OTP of one POSBillCN
        /// row chosen by Id. Null strings become empty strings.
        /// </summary>
        public void UpdatePOSBillCN(int CNId, int isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNo, int isDownloaded, int issuedStoreId, string CNIBillNo, string OTP)
        {
            // An empty or null OTP is stored as the four-letter text NULL, not as a database null,
            // so readers comparing OTPCode must expect that string. SaveOTPinPOSBillCN instead
            // stores an empty string.
            OTP = String.IsNullOrEmpty(OTP) ? "NULL" : OTP;
            
            string query = "update POSBillCN Set IsGlobalCN = @IsGlobalCN , GlobalPOSBillCNId = @GlobalPOSBillCNId, GlobalPOSBillCNNo = @GlobalPOSBillCNNo, IsDownloaded = @IsDownloaded, CNIStoreId = @CNIStoreId, CNIBillNo = @CNIBillNo, OTPCode = @OTPCode where Id = @Id";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "IsGlobalCN", DbType.Int32, isGlobalCN);
            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, globalPOSBillCNId ?? string.Empty);
            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNNo", DbType.String, globalPOSBillCNNo ?? string.Empty);
            POSDB.AddInParameter(dbCommand, "IsDownloaded", DbType.Int32, isDownloaded);
            POSDB.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, issuedStoreId);
            POSDB.AddInParameter(dbCommand, "CNIBillNo", DbType.String, CNIBillNo ?? string.Empty);
            POSDB.AddInParameter(dbCommand, "OTPCode", DbType.String, OTP);
            POSDB.AddInParameter(dbCommand, "Id", DbType.Int32, CNId);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Marks one loyalty redemption token as received against a POSGVBill, with the bill's id
        /// and date as receive details. The only call in this class passes 1 for isReceived.
        /// </summary>
        private void UpdatePOSBillRedemptionToken(int lpRedemptionTokenId, int? posBillId, DateTime? posBillDate, int isReceived, long dataVersion)
        {
            string query = "spLPRedemptionTokenUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(query);
            POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, lpRedemptionTokenId);
            POSDB.AddInParameter(dbCommand, "IsReceived", DbType.Int32, isReceived);
            POSDB.AddInParameter(dbCommand, "ReceiveDate", DbType.DateTime, posBillDate);
            POSDB.AddInParameter(dbCommand, "ReceivePOSBillId", DbType.Int32, posBillId);
            POSDB.AddInParameter(dbCommand, "ReceiveBillType", DbType.String, "POSGVBill");
            POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Flags each voucher leaf in gvLeaves as issued on billDate by bill gvBillId, with one
        /// procedure call per row. GVLeavesId is sent as the text of the row's value. An empty
        /// table writes nothing.
        /// </summary>
        public void UpdateGVLeavesStatus(int gvBillId, DateTime billDate, DataTable gvLeaves)
        {
            string query;
            DbCommand dbCommand;

            foreach (DataRow dr in gvLeaves.Rows)
            {
                query = "spGVLeavesIssuedInfoUpd";
                dbCommand = POSDB.GetStoredProcCommand(query);
                POSDB.AddInParameter(dbCommand, "GVLeavesId", DbType.String, CLRToDBValueConverter.ConvertString(dr["GVLeavesId"].ToString()));
                POSDB.AddInParameter(dbCommand, "IsIssued", DbType.Int32, 1);
                POSDB.AddInParameter(dbCommand, "IssuedOn", DbType.DateTime, billDate);
                POSDB.AddInParameter(dbCommand, "IssuedPOSGVBillId", DbType.Int32, gvBillId);
                POSDB.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// GetTokenDetails
        /// </summary>
        /// <param name="receivedPOSBillId">Int32</param>
        /// <param name="lpRedemptionTokenId">Int32</param>
        /// <returns>DataSet</returns>
        public DataSet GetTokenDetails(int receivedPOSBillId, int lpRedemptionTokenId)
        {
            // Both ids are concatenated into the filter as integers. The result is empty unless
            // that token was received by that bill.
            return GetDataSet("v_LPRedemptionToken", null,
                new FilterCriteria("ReceivePOSBillId = " + receivedPOSBillId + " and LPRedemptionTokenId = " + lpRedemptionTokenId), null);
        }

        /// <summary>
        /// GetCreditNoteDetails
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetCreditNoteDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_BillCN", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetGVBillMOPs
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetGVBillMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSGVBillMOP", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetMOPDenominationForBill
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetMOPDenominationForBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSGVBillMOPDeno", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetAdjustedCNR
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetAdjustedCNR(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillCNAdj", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetPOSBillCN
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetPOSBillCN(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads the POSBillCN table directly rather than a view, so columns that only the
            // views add are not available.
            return GetDataSet("POSBillCN", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// IsDateSettled
        /// </summary>
        /// <param name="dateToCheck">DateTime</param>
        /// <returns>Boolean</returns>
        public bool IsDateSettled(DateTime dateToCheck)
        {
            // The date condition text comes from VeldeBex.Utilities.CreateSQLDateFilter on
            // StlmFor. A date counts as settled when at least one settlement row for it has a
            // Status other than 'O', so a date with no settlement rows returns false.
            string dateFilter = VeldeBex.Utilities.CreateSQLDateFilter("StlmFor", "=", dateToCheck, false);
            string filter = "Status != 'O' and " + dateFilter;
            DataSet ds = GetDataSet("v_POSStlm", null, new FilterCriteria(filter), null);
            return ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// GetSettlementData
        /// </summary>
        /// <param name="columnsToFetch">ColumnList</param>
        /// <param name="criteria">FilterCriteria</param>
        /// <param name="sortOrder">SortOrder</param>
        /// <returns>DataSet</returns>
        public DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// UpdatePrintCount
        /// </summary>
        /// <param name="billId">Int32</param>
        /// <param name="noOfCopies">Int32</param>
        public void UpdatePrintCount(int billId, int noOfCopies)
        {
            // The procedure receives the number of copies just printed as Count for the given
            // bill.
            string query = "spPOSGVBillPrintCountUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(query);
            POSDB.AddInParameter(dbCommand, "POSGVBillId", DbType.Int32, billId);
            POSDB.AddInParameter(dbCommand, "Count", DbType.Int32, noOfCopies);
            POSDB.ExecuteNonQuery(dbCommand);
        }


        public void UpdatePOSBillMOP(int posBillId, string MOPId, int POSBillCNId)
        {
            // Every MOP row of the bill with that MOPId gets the credit note id, so a bill with
            // two rows of the same MOP has both updated. A null MOPId becomes an empty string and
            // matches only rows whose MOPId is empty.
            string query = "update POSBillMOP Set POSBillCNId = @POSBillCNId where POSBillId = @POSBillId and MOPId = @MOPId";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, POSBillCNId);
            POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
            POSDB.AddInParameter(dbCommand, "MOPId", DbType.String, MOPId ?? string.Empty);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void TrackEvent(string eventType, string refCode)
        {
            string query = "spEventTrackIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(query);
            POSDB.AddInParameter(dbCommand, "EventType", DbType.String, CLRToDBValueConverter.ConvertString( eventType));
            POSDB.AddInParameter(dbCommand, "RefCode", DbType.String, CLRToDBValueConverter.ConvertString( refCode));
            // EventTime is this machine's local clock at the moment of the call, not a time taken
            // from the database.
            POSDB.AddInParameter(dbCommand, "EventTime", DbType.DateTime, DateTime.Now);
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// The public form of the adjustment insert. Unlike the private UpdatePOSBillCN, it takes
        /// the bill type from the caller and does not touch the credit note afterwards.
        /// </summary>
        public void InsertPOSBillCNAdj(int POSBillCNId, DateTime billDate, int CNRPOSBillId, string CNRBillType, decimal CNRAmount, string globalPOSBillCNId, string CUID, int CNIStoreId, string CNIBillNO, int CNRStoreId, string CNRBillNO)
        {
            string query = "spPOSBillCNAdjIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(query);
            POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, POSBillCNId);
            POSDB.AddInParameter(dbCommand, "CNRDate", DbType.DateTime, billDate);
            POSDB.AddInParameter(dbCommand, "CNRPOSBillId", DbType.Int32, CNRPOSBillId);
            POSDB.AddInParameter(dbCommand, "CNRBillType", DbType.String, CNRBillType);
            POSDB.AddInParameter(dbCommand, "CNRAmount", DbType.Decimal, CNRAmount);

            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            POSDB.AddInParameter(dbCommand, "CUID", DbType.String, CLRToDBValueConverter.ConvertString(CUID));

            POSDB.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
            POSDB.AddInParameter(dbCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNO));
            POSDB.AddInParameter(dbCommand, "CNRStoreId", DbType.Int32, CNRStoreId);
            POSDB.AddInParameter(dbCommand, "CNRBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNRBillNO));

            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void InsertPOSBillCN_Web(string globalBillCNId, string globalBillCNNo, DateTime CNDate, string remarks, decimal amount, string CNIBillType, string siteCUID, int CNIPOSBillId, string customerId, int CNIStoreId, string CNIBillNO, string encryptedOTP)
        {
            DbConnection dbConnection = null;
            try
            {
                SqlDatabase dbCloudLink = new SqlDatabase(AppContext.WebConnectionString);

                // RequiresNew starts a transaction of its own. This insert commits at Complete
                // even if an outer local transaction later rolls back, and an outer rollback
                // cannot undo it.
                using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // The connection is created and opened inside the scope, so it enlists in the
                    // new transaction. The command is bound to it explicitly and run through
                    // DbCommand.ExecuteNonQuery rather than the library's helper.
                    dbConnection = dbCloudLink.CreateConnection();
                    if (dbConnection.State != ConnectionState.Open)
                        dbConnection.Open();

                    string query;
                    query = "spDxGlobalPOSBillCNIns";
                    DbCommand dbCommand = dbCloudLink.GetStoredProcCommand(query);
                    dbCloudLink.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalBillCNId));
                    dbCloudLink.AddInParameter(dbCommand, "GlobalPOSBillCNNo", DbType.String, CLRToDBValueConverter.ConvertString(globalBillCNNo));
                    // DbType.Date sends only the date part of CNDate.
                    dbCloudLink.AddInParameter(dbCommand, "CNDate", DbType.Date, CNDate);
                    dbCloudLink.AddInParameter(dbCommand, "Remarks", DbType.String, "Auto generated"); // the remarks of the bill CN are not used in the global CN
                    dbCloudLink.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
                    dbCloudLink.AddInParameter(dbCommand, "CNIBillType", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillType));
                    dbCloudLink.AddInParameter(dbCommand, "CNICUID", DbType.String, CLRToDBValueConverter.ConvertString(siteCUID));
                    dbCloudLink.AddInParameter(dbCommand, "CNIPOSBillId", DbType.Int32, CNIPOSBillId);
                    dbCloudLink.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
                    dbCloudLink.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
                    dbCloudLink.AddInParameter(dbCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNO));
                    dbCloudLink.AddInParameter(dbCommand, "OTPCode", DbType.String, CLRToDBValueConverter.ConvertString(encryptedOTP));
                    dbCommand.Connection = dbConnection;
                    dbCommand.ExecuteNonQuery();
                    ts.Complete();
                }
            }
            finally
            {
                // The finally block closes the connection whether the insert succeeded or threw. A
                // scope disposed without Complete has already rolled the insert back.
                if (dbConnection != null && dbConnection.State == ConnectionState.Open)
                    dbConnection.Close();
            }
        }

        /// <summary>
        /// Reads global credit notes from the web database by a comma-separated id list. Suppress
        /// runs the query outside any ambient transaction, so it does not join the caller's
        /// transaction.
        /// </summary>
        public DataSet GetGlobalCN_Web(string globalPOSBillCNId)
        {
            DataSet globalCN = new DataSet();
            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.Suppress))
            {
                SqlDatabase dbCloudLink = new SqlDatabase(AppContext.WebConnectionString);

                // For the input 'A1','B2', the statement ends in (@Id0, @Id1) with two string
                // parameters. The configured _commandTimeout then applies to this query.
                DbCommand dbCommand = CreateIdListCommand(dbCloudLink, "select * from v_GlobalPOSBillCN where GlobalPOSBillCNId  in ({0})", globalPOSBillCNId);
                dbCommand.CommandTimeout = _commandTimeout;
                globalCN = dbCloudLink.ExecuteDataSet(dbCommand);

                ts.Complete();
            }
            return globalCN;
        }

        public void DeleteGlobalCreditNote_Web(string globalPOSBillCNId)
        {
            bool isSucceeded = false;

            SqlDatabase dbCloudLink = new SqlDatabase(AppContext.WebConnectionString);

            string query = "spDxGlobalPOSBillCNDel";
            DbCommand dbCommand = dbCloudLink.GetStoredProcCommand(query);
            dbCloudLink.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            dbCloudLink.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Records in the web database that a bill used part of a global credit note, then releases
        /// that note's lock. Both statements run on one connection inside a RequiresNew scope, so
        /// they commit together. The method either returns true or throws; no path returns false.
        /// </summary>
        public bool InsertAdjustmentInfoInWeb(string globalPOSBillCNId, string globalPOSBillCNAdjId, DateTime CNRDate, string CNRCUID, int CNRPOSBillId, string CNRBillType, decimal CNRAmount, int CNIStoreId, string CNIBillNo, int CNRStoreId, string CNRBillNO)
        {
            DbConnection dbConnection = null;
            try
            {
                SqlDatabase dbCloudLink = new SqlDatabase(AppContext.WebConnectionString);
                bool isSucceeded = false;

                using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    dbConnection = dbCloudLink.CreateConnection();
                    if (dbConnection.State != ConnectionState.Open)
                        dbConnection.Open();

                    string query;
                    query = "spDxGlobalPOSBillCNAdjIns";
                    DbCommand dbCommand = dbCloudLink.GetStoredProcCommand(query);
                    dbCloudLink.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
                    dbCloudLink.AddInParameter(dbCommand, "GlobalPOSBillCNAdjId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNAdjId));
                    dbCloudLink.AddInParameter(dbCommand, "CNRDate", DbType.DateTime, CNRDate);
                    dbCloudLink.AddInParameter(dbCommand, "CNRCUID", DbType.String, CLRToDBValueConverter.ConvertString(CNRCUID));
                    dbCloudLink.AddInParameter(dbCommand, "CNRPOSBillId", DbType.Int32, CNRPOSBillId);
                    dbCloudLink.AddInParameter(dbCommand, "CNRBillType", DbType.String, CLRToDBValueConverter.ConvertString(CNRBillType));
                    dbCloudLink.AddInParameter(dbCommand, "CNRAmount", DbType.Decimal, CNRAmount);

                    dbCloudLink.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
                    dbCloudLink.AddInParameter(dbCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNo));
                    dbCloudLink.AddInParameter(dbCommand, "CNRStoreId", DbType.Int32, CNRStoreId);
                    dbCloudLink.AddInParameter(dbCommand, "CNRBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNRBillNO));

                    dbCommand.Connection = dbConnection;
                    dbCommand.ExecuteNonQuery();

                    // Unlock the global CN and store the adjusted amount
                    query = "Update GlobalPOSBillCN set IsLocked = 0, LockedBy = null, lockedon = null, LockedCUID = null ,LockedTerminal = null, LastBillIdWhenLocked = null, LastBillTypeWhenLocked = null,CNRAdjAmount = @CNRAdjAmount where GlobalPOSBillCNId = @GlobalPOSBillCNId";
                    // CNRAdjAmount receives this call's CNRAmount as a whole value, not as an
                    // increment on what was stored before.
                    dbCommand = dbCloudLink.GetSqlStringCommand(query);
                    dbCloudLink.AddInParameter(dbCommand, "CNRAdjAmount", DbType.Decimal, CNRAmount);
                    dbCloudLink.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, globalPOSBillCNId ?? string.Empty);
                    dbCommand.Connection = dbConnection;
                    dbCommand.ExecuteNonQuery();

                    isSucceeded = true;
                    ts.Complete();

                    // Returning inside the using block still disposes the scope, and because
                    // Complete ran first, the work commits on disposal.
                    return isSucceeded;
                }
            }
            finally
            {
                if (dbConnection != null && dbConnection.State == ConnectionState.Open)
                    dbConnection.Close();
            }
        }

        public void DeletePOSBillCNAdj_Web(string GlobalPOSBillCNId)
        {
            SqlDatabase dbCloudLink = new SqlDatabase(AppContext.WebConnectionString);

            string query = "spDxGlobalPOSBillCNAdjDel";
            DbCommand dbCommand = dbCloudLink.GetStoredProcCommand(query);
            dbCloudLink.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(GlobalPOSBillCNId));
            dbCloudLink.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Calls the same procedure as DeleteGlobalCreditNote_Web with the same single parameter.
        /// </summary>
        public void DeletePOSBillCN_Web(string GlobalPOSBillCNId)
        {
            SqlDatabase dbCloudLink = new SqlDatabase(AppContext.WebConnectionString);

            string query = "spDxGlobalPOSBillCNDel";
            DbCommand dbCommand = dbCloudLink.GetStoredProcCommand(query);
            dbCloudLink.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(GlobalPOSBillCNId));
            dbCloudLink.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Creates a local credit note for a bill and returns its id. The remarks argument is not
        /// sent; the fixed text Auto generated is stored instead.
        /// </summary>
        public int InsertPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks, decimal amount, int CNIPOSBillId)
        {
            string query;
            DbCommand dbCommand;
            int newId = 0;

            query = "spPOSBillCNIns";
            dbCommand = POSDB.GetStoredProcCommand(query);
            POSDB.AddInParameter(dbCommand, "CNNo", DbType.String, CLRToDBValueConverter.ConvertString(CNNo));
            POSDB.AddInParameter(dbCommand, "CNDate", DbType.DateTime, CNDate);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, "Auto generated");
            POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(dbCommand, "CNIPOSBillId", DbType.Int32, CNIPOSBillId);         
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(dbCommand);
            newId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            return newId;
        }

        /// <summary>
        /// Inserts a credit note together with its global id, global number, issuing store and
        /// issuing bill through spCNDownloadIns, and returns the new local id from NewId.
        /// </summary>
        public int DownloadPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks, decimal amount, string billType, int isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNO, int isDownloaded, int CNIStoreId, string CNIBillNo)
        {
            string query;
            DbCommand dbCommand;
            int newId = 0;

            query = "spCNDownloadIns";
            dbCommand = POSDB.GetStoredProcCommand(query);
            POSDB.AddInParameter(dbCommand, "CNNo", DbType.String, CLRToDBValueConverter.ConvertString(CNNo));
            POSDB.AddInParameter(dbCommand, "CNDate", DbType.DateTime, CNDate);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(dbCommand, "CNIBillType", DbType.String, CLRToDBValueConverter.ConvertString(billType));

            POSDB.AddInParameter(dbCommand, "IsGlobalCN", DbType.Int32, isGlobalCN);
            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNNo", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNNO));
            POSDB.AddInParameter(dbCommand, "IsDownloaded", DbType.Int32, isDownloaded);

            POSDB.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
            POSDB.AddInParameter(dbCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNo));

            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(dbCommand);
            newId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            return newId;
        }

        /// <summary>
        /// GetPOSSMSTasks
        /// </summary>
        /// <param name="EventShortName"></param>
        /// <returns></returns>
        public DataTable GetPOSSMSTasks(string EventShortName)
        {
               // Both sides are lowered, so the event name matches regardless of case, and only
               // rows with Active = 1 come back. A null EventShortName throws
               // NullReferenceException at ToLower.
               string query = "Select * From POSSMSTasks Where LOWER(EventShortName) = @EventShortName And Active = 1";
               DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
               POSDB.AddInParameter(dbCommand, "EventShortName", DbType.String, EventShortName.ToLower());

               // The new DataTable is immediately replaced by the first table of the query result.
               DataTable dtCopy = new DataTable();
               dtCopy = POSDB.ExecuteDataSet(dbCommand).Tables[0];

               return dtCopy;
        }

        public DataTable GetPOSSMSTextAndRecipients(string query)
        {
            DataTable dtCopy = new DataTable();
            // Runs the caller's complete SQL text through GetDataSet and returns only the first
            // table of the result.
            dtCopy = GetDataSet(query).Tables[0];

            return dtCopy;
        }

        public DataSet GetCreditNotes(string globalPOSBillCNIds)
        {
            // Looks up local credit notes for a comma-separated list of global ids. It uses the
            // same parameter expansion as GetGlobalCN_Web, but runs against POSDB with the default
            // timeout.
            DbCommand dbCommand = CreateIdListCommand(POSDB, "select * from v_BillCN where GlobalPOSBillCNId in ({0})", globalPOSBillCNIds);
            return POSDB.ExecuteDataSet(dbCommand);
        }

        private static DbCommand CreateIdListCommand(Database db, string queryFormat, string idList)
        {
            List<string> ids = SplitIdList(idList);
            if (ids.Count == 0)
                ids.Add(idList ?? string.Empty);

            string[] names = new string[ids.Count];
            for (int i = 0; i < ids.Count; i++)
                names[i] = "@Id" + i;

            DbCommand dbCommand = db.GetSqlStringCommand(string.Format(queryFormat, string.Join(", ", names)));
            for (int i = 0; i < ids.Count; i++)
                db.AddInParameter(dbCommand, "Id" + i, DbType.String, ids[i]);
            return dbCommand;
        }

        /// <summary>
        /// Splits on commas and honours single-quoted items. A quoted item keeps its inner text
        /// exactly, reads a doubled quote as one quote, and drops anything after the closing quote
        /// up to the next comma. Unquoted items are trimmed. Null or empty input returns an empty
        /// list.
        /// </summary>
        private static List<string> SplitIdList(string idList)
        {
            List<string> ids = new List<string>();
            if (string.IsNullOrEmpty(idList))
                return ids;

            int i = 0, n = idList.Length;
            while (i < n)
            {
                while (i < n && char.IsWhiteSpace(idList[i]))
                    i++;
                // Whitespace after the last comma ends parsing without adding an item.
                if (i >= n)
                    break;

                StringBuilder sb = new StringBuilder();
                if (idList[i] == '\'')
                {
                    i++;
                    while (i < n)
                    {
                        if (idList[i] == '\'')
                        {
                            // Two quotes in a row inside a quoted item stand for one literal
                            // quote, so 'a''b' yields a'b.
                            if (i + 1 < n && idList[i + 1] == '\'')
                            {
                                sb.Append('\'');
                                i += 2;
                                continue;
                            }
                            // A single quote closes the item. If the closing quote is missing, the
                            // rest of the input is taken, so 'abc yields abc.
                            i++;
                            break;
                        }
                        sb.Append(idList[i++]);
                    }
                    // Text between the closing quote and the next comma is skipped, so 'A1'x,B
                    // gives A1 and B.
                    while (i < n && idList[i] != ',')
                        i++;
                    ids.Add(sb.ToString());
                }
                else
                {
                    // An unquoted item runs to the next comma. An empty item between two commas is
                    // kept as an empty string, so A,,B gives A, an empty id and B.
                    while (i < n && idList[i] != ',')
                        sb.Append(idList[i++]);
                    ids.Add(sb.ToString().Trim());
                }
                // Steps over the comma. A trailing comma, as in A,B, then ends the loop with no
                // empty item after B.
                i++;
            }
            return ids;
        }

        /// <summary>
        /// Sends the whole table of global credit notes to spGlobalPOSBillCNUpdBatch in one call.
        /// The notes are stamped with the lock details of this store, user, terminal and last bill,
        /// and with the bill type GVBILL. The call runs in its own RequiresNew transaction on a
        /// dedicated connection with the configured timeout.
        /// </summary>
        public void UpdateGlobalCNAdjustmentInfoInWeb(GiftVoucherCollection.GlobalGVBillCNDataTable globalCNs, string storeCUID, int? lastBillId, string userName, string terminal)
        {
            #region Save Global CN In Web
            DbConnection dbConnection = null;
            DbCommand dbCommand = null;
            SqlDatabase dbCloudLink = new SqlDatabase(AppContext.WebConnectionString);
            bool isSuccessful = false;

            try
            {
            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
            {
                dbConnection = dbCloudLink.CreateConnection();
                if (dbConnection.State != ConnectionState.Open)
                    dbConnection.Open();

                string query;
                query = "spGlobalPOSBillCNUpdBatch";
                dbCommand = dbCloudLink.GetStoredProcCommand(query);
                // SqlDbType.Structured sends the DataTable as a table-valued parameter, so its
                // columns must match the table type the procedure declares.
                dbCloudLink.AddInParameter(dbCommand, "TableVar", SqlDbType.Structured, globalCNs);
                dbCloudLink.AddInParameter(dbCommand, "LockedCUID", DbType.String, storeCUID);
                dbCloudLink.AddInParameter(dbCommand, "LockedBy", DbType.String, userName);
                dbCloudLink.AddInParameter(dbCommand, "LastBillIdWhenLocked", DbType.Int32, lastBillId);
                dbCloudLink.AddInParameter(dbCommand, "LastBillTypeWhenLocked", DbType.String, "GVBILL");
                dbCloudLink.AddInParameter(dbCommand, "LockedTerminal", DbType.String, terminal);

                dbCommand.CommandTimeout = _commandTimeout;
                dbCommand.Connection = dbConnection;
                dbCommand.ExecuteNonQuery();

                isSuccessful = true;
                ts.Complete();
            }
            }
            finally
            {
                // The connection is closed whether the batch call succeeded or threw. Without
                // Complete, disposing the scope has rolled the batch back.
                if (dbConnection != null && dbConnection.State == ConnectionState.Open)
                    dbConnection.Close();
            }

            #endregion
        }

        public DataSet GetLastBillInCurrentTerminal(int terminalId)
        {
            // Returns at most one row: the bill with the latest BillDate on the terminal. An empty
            // set means the terminal has no bills, and bills sharing the latest BillDate come back
            // in no fixed order.
            return GetDataSet("v_POSGVBill",
                                new ColumnList("top 1 POSGVBillId, BillNo"),
                                new FilterCriteria("TerminalId=" + terminalId),
                                new SortOrder("BillDate desc"));
        }

        public DataSet GetUDFInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads UDF configuration rows from v_UDFConfigDetail with the caller's columns,
            // filter and sort.
            return GetDataSet("v_UDFConfigDetail", columnsToFetch, criteria, sortOrder);
        }

        public void SaveOTPinPOSBillCN(int posBillCNId, string encryptedOTP)
        {
            // A null OTP is stored as an empty string, whereas the public UpdatePOSBillCN stores
            // the text NULL in that case.
            DbCommand dbCommand = POSDB.GetSqlStringCommand("UPDATE POSBillCN SET OTPCode = @OTPCode WHERE ID = @Id");
            POSDB.AddInParameter(dbCommand, "OTPCode", DbType.String, encryptedOTP ?? string.Empty);
            POSDB.AddInParameter(dbCommand, "Id", DbType.Int32, posBillCNId);
            POSDB.ExecuteNonQuery(dbCommand);
        }
    }
}
