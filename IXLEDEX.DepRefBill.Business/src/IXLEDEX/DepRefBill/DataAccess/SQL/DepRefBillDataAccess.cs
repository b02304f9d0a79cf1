/*
 * Persists POSDepRefBill records and the records attached to them on the local POS database, and
 * keeps matching records on a separate web database in step. Reads mostly pass a view name, column
 * list, filter and sort to the inherited GetDataSet or GetScalar. Writes build stored-procedure or
 * parameterised text commands on the inherited POSDB. A bill is saved in stages: InsertDepRefBill
 * returns the bill id, which InsertDepRefBillMOP needs to write the MOP rows, their denominations
 * and the POSBillCN, POSBillDN and LPRedemptionToken follow-ups. SaveAsVoidBill copies a saved
 * bill into void tables, undoes those follow-ups and deletes it. Web methods build a SqlDatabase
 * from AppContext.WebConnectionString on each call, and several run inside a scope requesting
 * TransactionScopeOption.RequiresNew, so their changes commit apart from the caller's local
 * transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql.FieldMapping;
using System.Data.SqlClient;
using VeldeBex;
using VeldeBex.Core;
using AppContext = VeldeBex.AppContext;
using NPOS.Types;
using NPOS.Types.POSOrder;
using IXLEDEX.Common;
using NPOS.Types.DepRefBill;
using System.Transactions;
using SortOrder = VeldeBex.Core.SortOrder;

namespace IXLEDEX.DepRefBill.DataAccess.SQL
{
    /// <summary>
    /// Implements IDepRefBillDataAccess on top of DataAccessBaseSQL. The only instance state is the
    /// command timeout read in the constructor, so one instance can serve successive calls without
    /// carrying anything between them.
    /// </summary>
    public class DepRefBillDataAccess : DataAccessBaseSQL, NPOS.Types.DepRefBill.IDepRefBillDataAccess
    {
        /// <summary>
        /// Seconds applied as CommandTimeout to several web-database commands below: the GV lock,
        /// redeem and reset calls, the GlobalPOSBillCN lock reset, the adjustment delete, the batch
        /// update and GetGlobalCN_Web. Every other command keeps its default timeout.
        /// </summary>
        int _commandTimeout = 0;
        public DepRefBillDataAccess()
        {
            string _ctString = AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            // A non-empty setting is converted by DBValueToCLRConverter.ToInt, with 300 given as
            // the fallback. An empty or null setting also gives 300. ADO.NET reads CommandTimeout
            // in seconds, so the default is five minutes, and a setting of "120" gives two
            // minutes.
            if (!string.IsNullOrEmpty(_ctString))
                _commandTimeout = DBValueToCLRConverter.ToInt(_ctString, 5 * 60);
            else
                _commandTimeout = 5 * 60;
        }
        #region Public Methods

        public DataSet GetDepRefBills(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Bill headers come from the v_POSDepRefBill view. SaveAsVoidBill calls this with a
            // POSDepRefBillId filter and expects exactly one row back.
            return GetDataSet("v_POSDepRefBill", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetDepRefBillMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // MOP rows of bills come from v_POSDepRefBillMOP. SaveAsVoidBill filters this by
            // POSDepRefBillId to find the CNI, DNI, CNR, DNA and RED rows it has to undo.
            return GetDataSet("v_POSDepRefBillMOP", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetMOPDenominationForBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Denomination rows come from v_POSDepRefBillMOPDeno. SaveAsVoidBill filters by both
            // POSDepRefBillId and POSBillMOPId, so it reads one MOP's denominations at a time.
            return GetDataSet("v_POSDepRefBillMOPDeno", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetPOSBill(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            // Passes the caller's columns, filter and sort unchanged to GetDataSet against
            // v_POSBill.
            return GetDataSet("v_POSBill", columnList, filterCriteria, sortOrder);
        }
        public DataSet GetPOSGVBill(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            // Passes the caller's columns, filter and sort unchanged to GetDataSet against
            // v_POSGVBill.
            return GetDataSet("v_POSGVBill", columnList, filterCriteria, sortOrder);
        }
        public DataSet GetAdjustedCNR(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads adjustment rows from the v_POSBillCNAdj view. GetAdjustedCreditNotes instead
            // reads the POSBillCNAdj table directly.
            return GetDataSet("v_POSBillCNAdj", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetPOSBillCN(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Unlike its neighbours, this reads the POSBillCN table itself rather than a view.
            return GetDataSet("POSBillCN", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Adds redeemed points to an LP card on the web database and then recomputes its closing
        /// balance. The card is first looked up in v_LPCardPoint outside any transaction. Only when
        /// a row is found do the two LPCardPoint updates run, together in one transaction scope.
        /// </summary>
        public void UpdateRedemptionInWeb(string cardNo, decimal points)
        {
            SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

            string sql = "Select * From v_LPCardPoint Where CardNo = @CardNo";

            DbCommand dbCommand = webdb.GetSqlStringCommand(sql);
            webdb.AddInParameter(dbCommand, "CardNo", DbType.String, cardNo);

            DataSet ds = webdb.ExecuteDataSet(dbCommand);

            // When no card is found, a DALException is thrown before any update runs, so nothing
            // changes.
            if (ds.Tables[0].Rows.Count == 0)
                throw new DALException("No card has been found in web to update redeemed points");

            using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope())
            {
                // The points value is formatted into the SQL text with the invariant culture, so
                // the decimal separator is always a point.
                sql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Update LPCardPoint set ShadowRedeemed = IsNull(ShadowRedeemed, 0) + {0} where CardNo = @CardNo", points);
                dbCommand = webdb.GetSqlStringCommand(sql);
                webdb.AddInParameter(dbCommand, "CardNo", DbType.String, cardNo);
                webdb.ExecuteNonQuery(dbCommand);

                // Closing is recomputed only after ShadowRedeemed has been increased, so the new
                // balance already includes this redemption. Null columns count as 0. Example:
                // Opening 100, Earned 50, Redeemed 20, ShadowRedeemed null and points 10 give
                // ShadowRedeemed 10 and Closing 100 + 50 - 20 - 10 = 120.
                sql = "Update LPCardPoint set Closing = IsNull(Opening, 0) + ISNull(Earned, 0) - IsNull(Redeemed, 0) - IsNull(ShadowRedeemed, 0)  where CardNo = @CardNo";
                dbCommand = webdb.GetSqlStringCommand(sql);
                webdb.AddInParameter(dbCommand, "CardNo", DbType.String, cardNo);
                webdb.ExecuteNonQuery(dbCommand);

                // If the scope is disposed without Complete, it rolls back both updates. An
                // exception in the second update therefore also undoes the first.
                trans.Complete();
            }
        }

        public DataSet GetLastTokenSequence()
        {
            // Selects Max(LPRedemptionTokenId) aliased as LastSeq, with no filter. On an empty
            // view SQL MAX still returns one row holding NULL, so callers must cope with a null
            // LastSeq.
            return GetDataSet("v_LPRedemptionToken",
                new ColumnList("Max(LPRedemptionTokenId) LastSeq"), null,
                null);
        }

        /// <summary>
        /// Returns the total cash (MOPType 'CSH') taken from one customer on one calendar day. It
        /// covers POSBill, POSDepRefBill and POSGVBill payments recorded in POSBillMOP.
        /// </summary>
        public decimal GetPosBillCSH(string customerId, DateTime date)
        {
            decimal sumofbaseamountofposbillmop = 0;

            SqlDatabase database = new SqlDatabase(AppContext.ConnectionString);

            // The date is written into the text as a quoted yyyy-MM-dd literal and compared with
            // BillDate cast to date, so the time of day is ignored. The customer goes in as the
            // @CustomerId parameter. The three left joins let a MOP row match through whichever
            // bill table holds its POSBillId. Negative BaseAmt rows are excluded. Example: cash of
            // 500, 200 and -100 that day gives 700.
            string query = string.Format(" select isnull(sum(m.BaseAmt),0) sumofbaseamountofposbillmop "
                                        + " from "
                                        + " POSBillMOP m left outer join POSBill b on m.POSBillId = b.Id "
                                        + " left outer join POSDepRefBill r on m.POSBillId = r.Id "
                                        + " left outer join POSGVBill g on m.POSBillId = g.Id "
                                        + " where "
                                        + "(m.PaymentSource = 'POSDepRefBill' or m.PaymentSource = 'POSBill' or m.PaymentSource = 'POSGVBill') "
                                        + "and m.MOPType = 'CSH'"
                                        + " and cast(m.BillDate as date) = '{0}' "
                                        + "and(b.CustomerId = @CustomerId"
                                        + " or r.CustomerId = @CustomerId "
                                        + "or g.CustomerId = @CustomerId) "
                                        + "and isnull(m.BaseAmt,0) > = 0 ", date.ToString("yyyy-MM-dd"));

            DbCommand dbCommand = database.GetSqlStringCommand(query);
            database.AddInParameter(dbCommand, "CustomerId", DbType.String, customerId);

            DataSet ds = database.ExecuteDataSet(dbCommand);

            // An aggregate without GROUP BY returns one row even when nothing matches, and isnull
            // turns the empty SUM into 0. The final return 0 is therefore reached only if the
            // result holds no rows at all.
            if (ds.Tables[0].Rows.Count > 0)
            {
                sumofbaseamountofposbillmop = Convert.ToDecimal(ds.Tables[0].Rows[0]["sumofbaseamountofposbillmop"]);

                return sumofbaseamountofposbillmop;
            }
            return 0;
        }
        
        /// <summary>
        /// Same cash total as GetPosBillCSH, but the bill identified by posBillId is left out. When
        /// an existing bill is being changed, its own cash therefore does not count towards the
        /// total.
        /// </summary>
        public decimal GetPosBillModificationCSH(string customerId, DateTime date, Int32 posBillId)
        {
            decimal sumofbaseamountofposbillmop = 0;

            SqlDatabase database = new SqlDatabase(AppContext.ConnectionString);

            // The added condition is m.POSBillId != posBillId. Example: cash of 500 on bill 10 and
            // 300 on bill 11 on that day; passing posBillId 11 returns 500.
            string query = string.Format(" select isnull(sum(m.BaseAmt),0) sumofbaseamountofposbillmop "
                                        + " from "
                                        + " POSBillMOP m left outer join POSBill b on m.POSBillId = b.Id "
                                        + " left outer join POSDepRefBill r on m.POSBillId = r.Id "
                                        + " left outer join POSGVBill g on m.POSBillId = g.Id "
                                        + " where "
                                        + "(m.PaymentSource = 'POSDepRefBill' or m.PaymentSource = 'POSBill' or m.PaymentSource = 'POSGVBill') "
                                        + "and m.MOPType = 'CSH'"
                                        + " and cast(m.BillDate as date) = '{0}' "
                                        + "and (b.CustomerId = @CustomerId"
                                        + " or r.CustomerId = @CustomerId "
                                        + "or g.CustomerId = @CustomerId) "
                                        + "and m.POSBillId!='{1}' and isnull(m.BaseAmt,0) > = 0", date.ToString("yyyy-MM-dd"),posBillId);

            DbCommand dbCommand = database.GetSqlStringCommand(query);
            database.AddInParameter(dbCommand, "CustomerId", DbType.String, customerId);

            DataSet ds = database.ExecuteDataSet(dbCommand);

            if (ds.Tables[0].Rows.Count > 0)
            {
                sumofbaseamountofposbillmop = Convert.ToDecimal(ds.Tables[0].Rows[0]["sumofbaseamountofposbillmop"]);

                return sumofbaseamountofposbillmop;
            }
            return 0;
        }
        /// <summary>
        /// Inserts a redemption token through spLPRedemptionTokenIns and returns the id the
        /// procedure writes to its NewId output parameter.
        /// </summary>
        public int GenerateToken(string tokenNo, DateTime redeemOn,
                   string cardNo, string lpPointBenefitDetailId,
                   decimal redeemedPoints, decimal rewardAmount)
        {
            string procedureName = "spLPRedemptionTokenIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedureName);


            POSDB.AddInParameter(dbCommand, "TokenNo", DbType.String, tokenNo);
            POSDB.AddInParameter(dbCommand, "RedeemOn", DbType.DateTime, redeemOn);
            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String, cardNo);
            POSDB.AddInParameter(dbCommand, "LPPointBenefitDetailId", DbType.String, lpPointBenefitDetailId);
            POSDB.AddInParameter(dbCommand, "RedeemPoint", DbType.Decimal, redeemedPoints);
            POSDB.AddInParameter(dbCommand, "RewardAmount", DbType.Decimal, rewardAmount);
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(dbCommand);
            // The output value is read back as text and parsed. If the procedure leaves NewId
            // null, ToString gives an empty string and int.Parse throws a FormatException.
            return int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

        }

        public DataSet GetRedemptionTokenList(FilterCriteria criteria)
        {
            // SaveAsVoidBill calls this with an LPRedemptionTokenId filter to read a token's
            // DataVersion before resetting it.
            return GetDataSet(
                "v_LPRedemptionToken",
                null,
                criteria,
                null);
        }

        public DataSet CheckIfRedemptionTokenExists()
        {
            // Returns the v_MOP rows whose Type is 'RED'. A caller can test the row count to see
            // whether such a MOP is configured.
            return GetDataSet("v_MOP", null,
                new FilterCriteria("Type = 'RED'"), null);
        }

        public DataSet GetMOPInfo(int? depRefBillId)
        {
            // Lists MOPs that are not extinct, plus extinct ones still used by the given bill in
            // v_POSDepRefBillMOP, ordered by DisplayOrder. A saved bill's retired MOPs therefore
            // stay in the list for that bill.
            return GetDataSet(
                string.Format("select * from v_mop where (IsExtinct = 0) OR (IsExtinct = 1 AND mopid in (select mopid from v_POSDepRefBillMOP where POSDepRefBillId = {0}))  order by DisplayOrder", depRefBillId));
        }

        public DataSet GetCurrencyInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Passes the caller's columns, filter and sort unchanged to GetDataSet against
            // v_Currency.
            return GetDataSet(
                "v_Currency",
                columnsToFetch,
                criteria,
                sortOrder);
        }


        public DataSet GetCreditNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            // UpdatePOSBillCN and SaveAsVoidBill call this with a POSBillCNId filter to read
            // IsDownloaded, DataVersion and the fields they copy.
            return GetDataSet("v_BillCN", null, filterCriteria, sortOrder);
        }

        public DataSet GetDebitNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            // SaveAsVoidBill filters this by POSBillDNId, both to copy the row into the void table
            // and to read the DataVersion it needs for the reset.
            return GetDataSet("v_BillDN", null, filterCriteria, sortOrder);
        }

        public DataSet GetDocSchemes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            // Reads rows from v_DocScheme for the caller's filter and sort.
            return GetDataSet("v_DocScheme", null, filterCriteria, sortOrder);
        }

        public DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Passes the caller's columns, filter and sort unchanged to GetDataSet against
            // v_Terminal.
            return GetDataSet(
                "v_Terminal",
                columnsToFetch,
                criteria,
                sortOrder);
        }

        public DataSet GetUDFInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Passes the caller's columns, filter and sort unchanged to GetDataSet against
            // v_UDFConfigDetail.
            return GetDataSet(
                "v_UDFConfigDetail",
                columnsToFetch,
                criteria,
                sortOrder);
        }


        /// <summary>
        /// Saves a bill header and returns its id, which InsertDepRefBillMOP then takes as
        /// posDepRefBillId. A positive billId updates that bill through spPOSDepRefBillUpd. Any
        /// other value inserts through spPOSDepRefBillIns and returns NewId. If an order is
        /// attached and its Status is "I", the order is afterwards moved to "P", whichever path
        /// ran.
        /// </summary>
        public Int32 InsertDepRefBill(int billId, string billNo, DateTime billDate, string depRefType, int terminalId, Int32 POSSessionId, string customerId 
            ,string remarks,int noOfPrints,string LPCardNo,
            decimal amount, string UDFString1, string UDFString2,
            string UDFString3, string UDFString4, string UDFString5,
            string UDFString6, string UDFString7, string UDFString8,
            string UDFString9, string UDFString10, int? UDFNUM01,
            int? UDFNUM02, int? UDFNUM03, int? UDFNUM04, int? UDFNUM05,
            DateTime? UDFDATE01, DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04,
            DateTime? UDFDATE05, DateTime createdOn, int createdBy, DateTime lastModifiedOn,
            int lastModifiedBy, long dataVersion, POSOrderInfo posOrder,int? OTPCode,string customerMobileNo,int? OTPAuthorizedBy, string GUID,int? docSchemeId)
        {
            string procedureName;
            DbCommand dbCommand;
            int depRefBillId = 0;
            int? posOrderId = null;

            // posOrderId stays null unless posOrder has a value, so a bill without an order is
            // inserted with a null POSOrderId.
            if(posOrder.HasValue)
                posOrderId = posOrder.POSOrderId;

            // Example: billId 0 inserts a new row and returns its new id, while billId 42 updates
            // bill 42 and returns 42.
            if (billId > 0)
            {
                // The update sends only remarks, modifier, UDF fields and DataVersion. BillNo,
                // BillDate, terminal, customer, card, amount, order, OTP fields, GUID, session and
                // doc scheme are sent only on insert.
                procedureName = "spPOSDepRefBillUpd";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);
                POSDB.AddInParameter(dbCommand, "POSDepRefBillId", DbType.Int32, billId);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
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
                // The DataVersion supplied by the caller is passed to the procedure as received.
                POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
            }
            else
            {
                procedureName = "spPOSDepRefBillIns";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);

                POSDB.AddInParameter(dbCommand, "BillNo", DbType.String, CLRToDBValueConverter.ConvertString(billNo));
                POSDB.AddInParameter(dbCommand, "BillDate", DbType.DateTime, billDate);
                POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
                POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
                POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, CLRToDBValueConverter.ConvertString(LPCardNo));
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(dbCommand, "NoOfPrints", DbType.Int32, noOfPrints);
                POSDB.AddInParameter(dbCommand, "DepRefType", DbType.String, CLRToDBValueConverter.ConvertString(depRefType));
                POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
                POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(dbCommand, "CreatedBy", DbType.Int32, createdBy);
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
                POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, posOrderId);
                POSDB.AddInParameter(dbCommand, "OTPCode", DbType.Int32, OTPCode);
                POSDB.AddInParameter(dbCommand, "RedMobileNumber", DbType.String, CLRToDBValueConverter.ConvertString(customerMobileNo));
                POSDB.AddInParameter(dbCommand, "OTPAuthorCode", DbType.Int32, OTPAuthorizedBy);
                POSDB.AddInParameter(dbCommand, "GUID", DbType.String, CLRToDBValueConverter.ConvertString(GUID));
                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, POSSessionId);
                POSDB.AddInParameter(dbCommand, "DocSchemeId", DbType.String, docSchemeId);
                // NewId exists only on the insert command, which is why it is read back only when
                // billId is not positive.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            }

            POSDB.ExecuteNonQuery(dbCommand);

            // For an update, the caller's id is returned unchanged. For an insert, the NewId
            // output is parsed, and that throws if it comes back null.
            if (billId > 0)
                depRefBillId = billId;
            else
                depRefBillId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());



            //For order related operation
            if (posOrder.HasValue)
            {
                // The status test uses the POSOrderInfo passed in, not the database. Orders in any
                // status other than "I" are left as they are.
                if (posOrder.Status == "I")
                {
                    // DataVersion is read from POSOrder immediately before the status call, so
                    // spPOSOrderStatusUpd receives the version currently in the table. If no
                    // POSOrder row has that id, no update is made.
                    DataSet ds = GetDataSet("Select DataVersion from POSOrder where Id = " + posOrder.POSOrderId);

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        long posOrderDataVersion = DBValueToCLRConverter.ToInt64(ds.Tables[0].Rows[0]["DataVersion"], 0);

                        procedureName = "spPOSOrderStatusUpd";

                        dbCommand = POSDB.GetStoredProcCommand(procedureName);
                        POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, posOrder.POSOrderId);
                        // The order is set to "P" whether the bill was just inserted or updated.
                        POSDB.AddInParameter(dbCommand, "Status", DbType.String, "P");
                        POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, posOrderDataVersion);

                        POSDB.ExecuteNonQuery(dbCommand);
                    }
                }
            }


            return depRefBillId;
        }
        /// <summary>
        /// Writes the MOP rows of a saved bill and, for each row, its denominations. On a new bill
        /// it also writes the POSBillCN adjustment for CNR rows and the POSBillDN update for DNA
        /// rows. In edit mode every existing MOP row of the bill is deleted first and all rows are
        /// written again, so the table passed in must hold the complete set. Each row goes through
        /// spPOSDepRefBillMOPIns. The returned id is what the denominations are linked to.
        /// </summary>
        public void InsertDepRefBillMOP(bool isInEditMode, int posDepRefBillId, DateTime billDate, DataTable depRefBillMOPs,
            DataTable depRefBillMOPDenos, int POSSessionId, string issuedSiteCUID, string CNRBillNo, int CNRStoreId
           ,string WLTMobileNumber, string WLTOTP, string WalletRefNumber, string WLTResponse)
        {
            int posBillMOPId, newPOSBillMOPId;
            string procedureName;
            DbCommand dbCommand;

            // spPOSBillMOPDel receives the bill id as POSBillId. The rows re-inserted below get
            // new ids.
            if (isInEditMode)
            {

                //Delete the mop records first
                procedureName = "spPOSBillMOPDel";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);


                POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posDepRefBillId);

                POSDB.ExecuteNonQuery(dbCommand);
            }

            foreach (DataRow row in depRefBillMOPs.Rows)
            {

                // A row whose BaseAmt is zero or null is not saved at all. Its denominations and
                // its CNR, DNA or RED follow-ups are skipped with it.
                if (DBValueToCLRConverter.ToDecimal(row["BaseAmt"], 0) == 0)
                    continue;

                // This is the id the row carries before insertion. It is not sent to the
                // procedure; it only ties the row to its denomination rows in depRefBillMOPDenos.
                posBillMOPId
                    = DBValueToCLRConverter.ToInt(row["POSBillMOPId"], 0);

                string globalPOSBillCNId = DBValueToCLRConverter.ToString(row["GlobalPOSBillCNId"], "");

                string mopType = DBValueToCLRConverter.ToString(row["MOPType"], "");

                procedureName = "spPOSDepRefBillMOPIns";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);

                POSDB.AddInParameter(dbCommand, "POSDepRefBillId", DbType.Int32, posDepRefBillId);
                POSDB.AddInParameter(dbCommand, "BillDate", DbType.DateTime, billDate);

                // A session id of 0 is stored as a database null rather than as 0.
                if(POSSessionId == 0)
                    POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, null);
                else
                    POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, POSSessionId);

                POSDB.AddInParameter(dbCommand, "MOPId", DbType.Int32, row["MOPId"]);
                POSDB.AddInParameter(dbCommand, "MOPDesc", DbType.String, row["MOPDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPStlmDesc", DbType.String, row["MOPStlmDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPShortCode", DbType.String, row["MOPShortCode"]);
                POSDB.AddInParameter(dbCommand, "MOPType", DbType.String, row["MOPType"]);
                POSDB.AddInParameter(dbCommand, "CurrencyId", DbType.String, row["CurrencyId"]);
                POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, row["DisplayOrder"]);

                POSDB.AddInParameter(dbCommand, "BaseTender", DbType.Decimal, row["BaseTender"]);
                POSDB.AddInParameter(dbCommand, "BaseBalance", DbType.Decimal, row["BaseBalance"]);
                POSDB.AddInParameter(dbCommand, "BaseAmt", DbType.Decimal, row["BaseAmt"]);

                POSDB.AddInParameter(dbCommand, "ForexRate", DbType.Decimal, row["ForexRate"]);
                POSDB.AddInParameter(dbCommand, "ForexTender", DbType.Decimal, row["ForexTender"]);
                POSDB.AddInParameter(dbCommand, "ForexBalance", DbType.Decimal, row["ForexBalance"]);
                POSDB.AddInParameter(dbCommand, "ForexAmt", DbType.Decimal, row["ForexAmt"]);
                POSDB.AddInParameter(dbCommand, "AdjBaseAmt", DbType.Decimal, row["AdjBaseAmt"]);

                POSDB.AddInParameter(dbCommand, "CCNo", DbType.String, row["CCNo"]);
                POSDB.AddInParameter(dbCommand, "CCHolderName", DbType.String, row["CCHolderName"]);
                POSDB.AddInParameter(dbCommand, "CCValidUpto", DbType.String, row["CCValidUpto"]);
                POSDB.AddInParameter(dbCommand, "CCType", DbType.String, row["CCType"]);
                POSDB.AddInParameter(dbCommand, "CCCommPercent", DbType.Decimal, row["CCCommPercent"]);
                POSDB.AddInParameter(dbCommand, "CCCommAmt", DbType.Decimal, row["CCCommAmt"]);
                POSDB.AddInParameter(dbCommand, "RefPOSBillId", DbType.Int32, row["RefPOSBillId"]);
                POSDB.AddInParameter(dbCommand, "RefPOSBillMOPId", DbType.Int32, row["RefPOSBillMOPId"]);
                POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, row["POSBillCNId"]);
                POSDB.AddInParameter(dbCommand, "POSBillDNId", DbType.Int32, row["POSBillDNId"]);
                POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, row["LPRedemptionTokenId"]);
                POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
                POSDB.AddInParameter(dbCommand, "TpEDC", DbType.Int32, row["TpEDC"]);
                POSDB.AddInParameter(dbCommand, "TpEDCResponse", DbType.String, row["TpEDCResponse"]); 
                POSDB.AddInParameter(dbCommand, "TpEDCBankName", DbType.String, row["TpEDCBankName"]);
                POSDB.AddInParameter(dbCommand, "TpEDCCardType", DbType.String, row["TpEDCCardType"]);
                POSDB.AddInParameter(dbCommand, "TpBillRefNumber", DbType.String, row["TpBillRefNumber"]);
                // NewId is read after execution and becomes the id the denominations of this MOP
                // are saved under.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

                POSDB.AddInParameter(dbCommand, "IsDenoApplicable", DbType.Int32, row["IsDenoApplicable"]);

                // WLT rows carry four wallet fields, and every other MOP type sends empty strings
                // for them. For a new bill the values come from the method arguments, with the
                // response and reference number encrypted by SecurityProvider.Encrypt. In edit
                // mode the values already in the row are resent.
                if (mopType == "WLT")
                {
                    if (!isInEditMode)
                    {
                        string mopShortCode = DBValueToCLRConverter.ToString(row["MOPShortCode"], "");
                        string encryptedWLTResponse = string.Empty; string encryptedWalletRefNumber = string.Empty;
                        // When MOPShortCode equals "00220", carriage returns and line feeds are
                        // removed from the response before it is encrypted. Any other short code
                        // encrypts the response exactly as given.
                        if (mopShortCode == "00220")
                        {
                            string finalWLTResponse = WLTResponse.Replace("\r", "").Replace("\n", "");
                            encryptedWLTResponse = IXLEDEX.Common.SecurityProvider.Encrypt(finalWLTResponse, string.Empty);
                        }
                        else
                            encryptedWLTResponse = IXLEDEX.Common.SecurityProvider.Encrypt(WLTResponse, string.Empty);
                        WalletRefNumber = IXLEDEX.Common.SecurityProvider.Encrypt(WalletRefNumber, string.Empty);
                        POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, CLRToDBValueConverter.ConvertString(WLTMobileNumber));
                        POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, CLRToDBValueConverter.ConvertString(WLTOTP));
                        POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, CLRToDBValueConverter.ConvertString(WalletRefNumber));
                        POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, CLRToDBValueConverter.ConvertString(encryptedWLTResponse));
                    }
                    else
                    {
                        // In edit mode the stored wallet values in the row are passed through as
                        // they are, without being encrypted again.
                        POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, row["WLTMobile"]);
                        POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, row["WLTOTPCode"]);
                        POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, row["WalletRefNumber"]);
                        POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, row["WLTResponse"]);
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

                // The new MOP id from NewId is used for this row's denomination inserts below.
                newPOSBillMOPId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

                //If MOP is of type CNR then we need to insert in POSBillCN Adjustment table.
                if (!isInEditMode)
                {
                    

                    // This runs only for a new bill; in edit mode no CNR or DNA follow-up call is
                    // made. A CNR row records an adjustment on the POSBillCN row it names. The
                    // amount is BaseTender, and the call also uses the row's POSBillCNDataVersion,
                    // CNIStoreId and CNIBillNo together with the CNR store and bill number from
                    // the arguments.
                    if (DBValueToCLRConverter.ToString(row["MOPType"], "") == "CNR")
                    {
                        UpdatePOSBillCN(DBValueToCLRConverter.ToInt(row["POSBillCNId"], 0), posDepRefBillId, billDate, DBValueToCLRConverter.ToDecimal(row["BaseTender"], 0), DBValueToCLRConverter.ToInt64(row["POSBillCNDataVersion"], 0), false, globalPOSBillCNId, issuedSiteCUID, DBValueToCLRConverter.ToInt(row["CNIStoreId"], 0), DBValueToCLRConverter.ToString(row["CNIBillNo"], ""), CNRStoreId, CNRBillNo);
                    }
                    // A DNA row marks the POSBillDN row it names as adjusted (1) against this bill
                    // and bill date, using the row's POSBillDNDataVersion.
                    if (DBValueToCLRConverter.ToString(row["MOPType"], "") == "DNA")
                    {
                        //Update the POSBillDN, IsreceveId 1 with adjusted type POSDepRefBill.
                        UpdatePOSBillDN(DBValueToCLRConverter.ToInt(row["POSBillDNId"], 0), posDepRefBillId, billDate, 1, DBValueToCLRConverter.ToInt64(row["POSBillDNDataVersion"], 0), false);
                    }
                }

                int isDenoApplicable
                    = DBValueToCLRConverter.ToInt(row["IsDenoApplicable"], 0);

                // Denominations are written only when IsDenoApplicable is 1. They are picked from
                // depRefBillMOPDenos by the pre-insert POSBillMOPId and taken in SerialNo order.
                // Example: a row carrying POSBillMOPId 5 whose insert returns NewId 57 has every
                // denomination row with POSBillMOPId 5 saved under 57.
                if (isDenoApplicable == 1)
                {
                    //Fetch and insert denomination
                    DataRow[] depRefBillMOPDenoRows
                        = depRefBillMOPDenos.Select("POSBillMOPId = " + posBillMOPId, "SerialNo");

                    foreach (DataRow depRefBillMOPDenoRow in depRefBillMOPDenoRows)
                    {
                        // A denomination with a zero or null DenoAmt is skipped.
                        if (DBValueToCLRConverter.ToDecimal(depRefBillMOPDenoRow["DenoAmt"], 0) == 0)
                        {
                            continue;
                        }
                        procedureName = "spPOSDepRefBillMOPDenoIns";
                        dbCommand = POSDB.GetStoredProcCommand(procedureName);

                        POSDB.AddInParameter(dbCommand, "POSDepRefBillId", DbType.Int32, posDepRefBillId);
                        POSDB.AddInParameter(dbCommand, "POSBillMOPId", DbType.Int32, newPOSBillMOPId);
                        POSDB.AddInParameter(dbCommand, "DenoNo", DbType.String, depRefBillMOPDenoRow["DenoNo"]);
                        POSDB.AddInParameter(dbCommand, "Description", DbType.String, depRefBillMOPDenoRow["Description"]);
                        POSDB.AddInParameter(dbCommand, "PerUnitValue", DbType.Decimal, depRefBillMOPDenoRow["PerUnitValue"]);
                        POSDB.AddInParameter(dbCommand, "NoOfUnit", DbType.Int32, depRefBillMOPDenoRow["NoOfUnit"]);
                        POSDB.AddInParameter(dbCommand, "DenoAmt", DbType.Decimal, depRefBillMOPDenoRow["DenoAmt"]);
                        POSDB.AddInParameter(dbCommand, "GVLeavesId", DbType.String, CLRToDBValueConverter.ConvertString(DBValueToCLRConverter.ToString(depRefBillMOPDenoRow["GVLeavesId"], "")));
                        POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

                        POSDB.ExecuteNonQuery(dbCommand);
                    }
                }

                string mOPType = DBValueToCLRConverter.ToString(row["MOPType"], "");
                // A RED row marks its LPRedemptionTokenId as received (1) by this bill on
                // billDate. Unlike the CNR and DNA follow-ups, this also runs in edit mode.
                if (mOPType == "RED")
                {
                    UpdatePOSBillRedemptionToken(DBValueToCLRConverter.ToInt(row["LPRedemptionTokenId"], 0), posDepRefBillId, billDate, 1, DBValueToCLRConverter.ToInt64(row["POSBillRedemptionTokenDataVersion"], 0));

                }
            }
        }

        /// <summary>
        /// Inserts a POSBillCN row for a POSDepRefBill through spPOSDepRefBillCNIns and returns its
        /// NewId. The global id and number, issuing store and bill number, order, doc scheme and
        /// terminal are stored as given.
        /// </summary>
        public int InsertDepRefBillCN(string CNNo, DateTime CNDate, string customerId, string remarks
            , decimal amount, Int32 CNIPOSDepRefBillId, Int32? posOrderId, Int32 isGlobalCN, Int32 isDownloaded, string globalPOSBillCNId, 
            string globalPOSBillCNNO,int CNIStoreId,string CNIBillNO, int docSchemeId,Int32 terminalId)
        {
            string procedureName;
            DbCommand dbCommand;
            int billCNId = 0;

          
            procedureName = "spPOSDepRefBillCNIns";
            dbCommand = POSDB.GetStoredProcCommand(procedureName);

            POSDB.AddInParameter(dbCommand, "CNNo", DbType.String, CLRToDBValueConverter.ConvertString(CNNo));
            POSDB.AddInParameter(dbCommand, "CNDate", DbType.DateTime, CNDate);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            // Remarks is always stored as the fixed text "Auto generated".
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, "Auto generated");
            POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(dbCommand, "CNIPOSDepRefBillId", DbType.Int32, CNIPOSDepRefBillId);
            POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, posOrderId);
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
            // Parsing throws if the procedure leaves NewId null.
            billCNId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
           
            return billCNId;
        }

        /// <summary>
        /// Inserts a POSBillCN row through spCNDownloadIns and returns NewId. Unlike
        /// InsertDepRefBillCN, it stores the caller's remarks and the bill type as CNIBillType, and
        /// it sends no bill id, order, doc scheme or terminal.
        /// </summary>
        public int DownloadPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks
           , decimal amount, string billType, Int32 isGlobalCN, string globalPOSBillCNId,
           string globalPOSBillCNNO, Int32 isDownloaded, Int32 CNIStoreId, string CNIBillNo)
        {
            string procedureName;
            DbCommand dbCommand;
            int billCNId = 0;


            procedureName = "spCNDownloadIns";
            dbCommand = POSDB.GetStoredProcCommand(procedureName);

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
            billCNId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            return billCNId;
        }
        /// <summary>
        /// Inserts a POSBillDN row through spPOSDepRefBillDNIns and returns NewId.
        /// </summary>
        public int InsertDepRefBillDN(string DNNo, DateTime DNDate, string customerId, string remarks
            , decimal amount, Int32 DNIDepRefBillId, Int32 isReceived, Int32 CreatorId, DateTime CreatedOn, int docSchemeId,Int32 terminalId)
        {
            string procedureName;
            DbCommand dbCommand;
            int billDNId = 0;
            procedureName = "spPOSDepRefBillDNIns";
            dbCommand = POSDB.GetStoredProcCommand(procedureName);

            POSDB.AddInParameter(dbCommand, "DNNo", DbType.String, DNNo);
            POSDB.AddInParameter(dbCommand, "DNDate", DbType.DateTime, DNDate);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, "Auto generated");
            POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(dbCommand, "DNIDepRefBillId", DbType.Int32, DNIDepRefBillId);
            // New rows start with IsAdjusted 0. UpdatePOSBillDN sets it to 1 when
            // InsertDepRefBillMOP saves a DNA row naming this note, and back to 0 when that bill
            // is voided.
            POSDB.AddInParameter(dbCommand, "IsAdjusted", DbType.Int32, 0);
            POSDB.AddInParameter(dbCommand, "DocSchemeId", DbType.String, docSchemeId);
            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(dbCommand);
            billDNId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            return billDNId;
        }

        /// <summary>
        /// Applies or reverses the adjustments of one POSBillCN row for a POSDepRefBill, then
        /// refreshes the row's adjusted amount. When calledFromVoid is false, it inserts one
        /// POSBillCNAdj row for CNRAdjAmt with bill type "POSDepRefBill". When true, it deletes the
        /// note's adjustments for CNRPOSBillId (or all of them when that is null) and turns their
        /// total negative. Either way, spPOSBillCNUpd then receives the amount, but only for a note
        /// whose IsDownloaded is 0.
        /// </summary>
        private void UpdatePOSBillCN(int POSBillCNId, int? CNRPOSBillId
                     , DateTime? CNRPOSBillDate, decimal CNRAdjAmt, long posBillCNDataVersion,
                     bool calledFromVoid, string globalPOSBillCNId, string CUID, int CNIStoreId, string CNIBillNO,Int32 CNRStoreId,
                     string CNRBillNO)
        {

            
            string procedureName;
            DbCommand dbCommand;

            if (!calledFromVoid)
            {
                procedureName = "spPOSBillCNAdjIns";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);

                POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, POSBillCNId);
                POSDB.AddInParameter(dbCommand, "CNRDate", DbType.DateTime, CNRPOSBillDate);
                POSDB.AddInParameter(dbCommand, "CNRPOSBillId", DbType.Int32, CNRPOSBillId);

                if (!calledFromVoid)
                    POSDB.AddInParameter(dbCommand, "CNRBillType", DbType.String, "POSDepRefBill");

                POSDB.AddInParameter(dbCommand, "CNRAmount", DbType.Decimal, CNRAdjAmt);
                POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId",
                    DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
                POSDB.AddInParameter(dbCommand, "CUID",
                    DbType.String, CLRToDBValueConverter.ConvertString(CUID));
                POSDB.AddInParameter(dbCommand, "CNIStoreId",
                    DbType.Int32, CNIStoreId);
                POSDB.AddInParameter(dbCommand, "CNIBillNo",
                    DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNO));
                POSDB.AddInParameter(dbCommand, "CNRStoreId",
                   DbType.Int32, CNRStoreId);
                POSDB.AddInParameter(dbCommand, "CNRBillNo",
                    DbType.String, CLRToDBValueConverter.ConvertString(CNRBillNO));
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

                POSDB.ExecuteNonQuery(dbCommand);

                int posBillCNAdjId
                      = Int32.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
            }

            else
            {
                // GetAdjustedCreditNotes narrows the rows to CNRPOSBillId when it has a value.
                // Each returned row is deleted by its ID column.
                DataSet adjustedCreditNoteDataSet = GetAdjustedCreditNotes(POSBillCNId, CNRPOSBillId);

                decimal CNRReverseAdjAmt = 0;

                foreach (DataRow row in adjustedCreditNoteDataSet.Tables[0].Rows)
                {
                    decimal AdjAmount = DBValueToCLRConverter.ToDecimal(row["CNRAmount"], 0);

                    procedureName = "spPOSBillCNAdjDel";
                    dbCommand = POSDB.GetStoredProcCommand(procedureName);

                    POSDB.AddInParameter(dbCommand, "POSBillCNAdjId", DbType.Int32, row["ID"]);
                    POSDB.ExecuteNonQuery(dbCommand);

                    CNRReverseAdjAmt += AdjAmount;
                }

                // Example: adjustments of 30 and 20 are deleted and CNRAdjAmt becomes -50, which
                // spPOSBillCNUpd receives as CNRAdjAmount.
                CNRAdjAmt = -1 * CNRReverseAdjAmt;
            }


            //After adjusting always update the credit note table

            DataSet dset = GetCreditNotes(null, new FilterCriteria("POSBillCNId = " + POSBillCNId), null);

            // The note is read again after the adjustment insert or deletes, and its DataVersion
            // at that moment is what spPOSBillCNUpd receives. If no row matches, the adjusted
            // amount is not written.
            if (dset.Tables[0].Rows.Count > 0)
            {
                int isDownloaded = DBValueToCLRConverter.ToInt(dset.Tables[0].Rows[0]["IsDownloaded"],0);

                // When IsDownloaded is anything other than 0, the POSBillCN row itself is not
                // updated. Only the POSBillCNAdj change above applies to it.
                if(isDownloaded == 0)
                {
                    procedureName = "spPOSBillCNUpd";
                    dbCommand = POSDB.GetStoredProcCommand(procedureName);

                    POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, POSBillCNId);
                    POSDB.AddInParameter(dbCommand, "CNRAdjAmount", DbType.Decimal, CNRAdjAmt);
                    POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64,
                        DBValueToCLRConverter.ToInt64(dset.Tables[0].Rows[0]["DataVersion"], 0));
                    POSDB.ExecuteNonQuery(dbCommand);
                }
            }
           
        }


        /// <summary>
        /// Works like UpdatePOSBillCN for the adjustment step, but the final step depends on
        /// isDownloaded from the caller. A value of 1 deletes the POSBillCN row with a text
        /// command. Any other value updates CNRAdjAmount through spPOSBillCNUpd with the caller's
        /// posBillCNDataVersion. SaveAsVoidBill calls it only with calledFromVoid true and
        /// CNRAdjAmt 0, so the amount sent there is minus the total of the deleted adjustments.
        /// </summary>
        private void UpdatePOSBillVoidCN(int POSBillCNId, int? CNRPOSBillId
                     , DateTime? CNRPOSBillDate, decimal CNRAdjAmt, long posBillCNDataVersion,
                     bool calledFromVoid, string globalPOSBillCNId,int isDownloaded)
        {
            string procedureName;
            DbCommand dbCommand;

            if (!calledFromVoid)
            {
                procedureName = "spPOSBillCNAdjIns";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);

                POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, POSBillCNId);
                POSDB.AddInParameter(dbCommand, "CNRDate", DbType.DateTime, CNRPOSBillDate);
                POSDB.AddInParameter(dbCommand, "CNRPOSBillId", DbType.Int32, CNRPOSBillId);

                if (!calledFromVoid)
                    POSDB.AddInParameter(dbCommand, "CNRBillType", DbType.String, "POSDepRefBill");

                POSDB.AddInParameter(dbCommand, "CNRAmount", DbType.Decimal, CNRAdjAmt);
               
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
               

                POSDB.ExecuteNonQuery(dbCommand);

                int posBillCNAdjId
                    = Int32.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
            }

            else
            {


                // Deletes the POSBillCNAdj rows linking this note to CNRPOSBillId, or all of the
                // note's rows when CNRPOSBillId is null, summing their CNRAmount as it goes.
                DataSet adjustedCreditNoteDataSet = GetAdjustedCreditNotes(POSBillCNId, CNRPOSBillId);

                decimal CNRReverseAdjAmt = 0;

                foreach (DataRow row in adjustedCreditNoteDataSet.Tables[0].Rows)
                {
                    decimal AdjAmount = DBValueToCLRConverter.ToDecimal(row["CNRAmount"], 0);

                    procedureName = "spPOSBillCNAdjDel";
                    dbCommand = POSDB.GetStoredProcCommand(procedureName);

                    POSDB.AddInParameter(dbCommand, "POSBillCNAdjId", DbType.Int32, row["ID"]);
                    POSDB.ExecuteNonQuery(dbCommand);

                    CNRReverseAdjAmt += AdjAmount;
                }

                CNRAdjAmt = -1 * CNRReverseAdjAmt;


            }




            // A downloaded note (IsDownloaded 1) is removed from POSBillCN outright instead of
            // having its adjusted amount changed.
            if (isDownloaded == 1)
            {
                procedureName = "Delete from POSBillCN where id = " + POSBillCNId;

                dbCommand = POSDB.GetSqlStringCommand(procedureName);

                POSDB.ExecuteNonQuery(dbCommand);
            }

            else
            {

                procedureName = "spPOSBillCNUpd";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);

                POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, POSBillCNId);
                POSDB.AddInParameter(dbCommand, "CNRAdjAmount", DbType.Decimal, CNRAdjAmt);
                // This is the DataVersion the caller read before calling, not one read inside this
                // method.
                POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, posBillCNDataVersion);
                POSDB.ExecuteNonQuery(dbCommand);
            }


        }

        /// <summary>
        /// Sets IsAdjusted on one POSBillDN row through spPOSBillDNUpd, together with the date,
        /// bill type and bill id of the bill that used it, and passes posBillDNDataVersion.
        /// InsertDepRefBillMOP passes 1 with this bill's id and date. SaveAsVoidBill passes 0 with
        /// null id and date and calledFromVoid true.
        /// </summary>
        public void UpdatePOSBillDN(int POSBillDNId, int? DNAPOSBillId
                     , DateTime? DNAPOSBillDate, int isReceived, long posBillDNDataVersion,
                     bool calledFromVoid)
        {
            string procedureName;
            DbCommand dbCommand;



            procedureName = "spPOSBillDNUpd";
            dbCommand = POSDB.GetStoredProcCommand(procedureName);


            POSDB.AddInParameter(dbCommand, "POSBillDNId", DbType.Int32, POSBillDNId);
            POSDB.AddInParameter(dbCommand, "IsAdjusted", DbType.Int32, isReceived);
            POSDB.AddInParameter(dbCommand, "DNADate", DbType.DateTime, DNAPOSBillDate);

            // On void the bill type is null as well, so the procedure receives null for all three
            // link values.
            if (!calledFromVoid)
                POSDB.AddInParameter(dbCommand, "DNABillType", DbType.String, "POSDepRefBill");
            else
                POSDB.AddInParameter(dbCommand, "DNABillType", DbType.String, null);

            POSDB.AddInParameter(dbCommand, "DNABillId", DbType.Int32, DNAPOSBillId);
            POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, posBillDNDataVersion);
            POSDB.ExecuteNonQuery(dbCommand);



        }


        /// <summary>
        /// Sets the received flag, receive date and receiving bill of one LPRedemptionToken through
        /// spLPRedemptionTokenUpd, passing the caller's DataVersion. InsertDepRefBillMOP passes 1
        /// with the bill id and date. SaveAsVoidBill passes 0 with nulls.
        /// </summary>
        private void UpdatePOSBillRedemptionToken(int lpRedemptionTokenId, int? posBillId
                     , DateTime? posBillDate, int isReceived, long dataVersion)
        {
            string procedureName;
            DbCommand dbCommand;

            procedureName = "spLPRedemptionTokenUpd";
            dbCommand = POSDB.GetStoredProcCommand(procedureName);


            POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, lpRedemptionTokenId);
            POSDB.AddInParameter(dbCommand, "IsReceived", DbType.Int32, isReceived);
            POSDB.AddInParameter(dbCommand, "ReceiveDate", DbType.DateTime, posBillDate);
            POSDB.AddInParameter(dbCommand, "ReceivePOSBillId", DbType.Int32, posBillId);
            // ReceiveBillType is "POSDepRefBill" in both cases, including the void call that sends
            // nulls for the other link fields.
            POSDB.AddInParameter(dbCommand, "ReceiveBillType", DbType.String, "POSDepRefBill");
            POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);

            POSDB.ExecuteNonQuery(dbCommand);



        }
        public Int32? GetSettlementId(ColumnList columnsToFetch,
            FilterCriteria criteria, SortOrder sortOrder)
        {
            // Runs GetScalar on v_POSDepRefBill with the caller's column, filter and sort, and
            // converts the single value with DBValueToCLRConverter.ToNullableInt.
            return DBValueToCLRConverter.ToNullableInt(
                GetScalar(
                "v_POSDepRefBill",
                columnsToFetch,
                criteria,
                sortOrder));
        }
        public DataSet GetTokenDetails(int receivedPOSBillId, int lpRedemptionTokenId)
        {
            // Both ids go into one filter, so a token received by a different bill returns no
            // rows.
            return GetDataSet(
                "v_LPRedemptionToken", null,
                new FilterCriteria("ReceivePOSBillId = " + receivedPOSBillId
                    + " and LPRedemptionTokenId = " + lpRedemptionTokenId),
                    null);
        }

        public DataSet GetCreditNoteDetails(ColumnList columnsToFetch,
            FilterCriteria criteria, SortOrder sortOrder)
        {
            // Passes the caller's columns, filter and sort unchanged to GetDataSet against
            // v_BillCN.
            return GetDataSet(
                "v_BillCN",
                columnsToFetch,
                criteria,
                sortOrder);
        }

        /// <summary>
        /// Returns true when v_POSStlm has at least one row whose StlmFor matches the date and
        /// whose Status is anything but 'O'.
        /// </summary>
        public bool IsDateSettled(DateTime dateToCheck)
        {
            // The date comparison text is produced by Utilities.CreateSQLDateFilter, and the
            // status test is prefixed to it with "and".
            string filterClause = Utilities.CreateSQLDateFilter("StlmFor", "=", dateToCheck, false);

            string fullFilterClause = "Status != 'O' and " + filterClause;

            DataSet dset = GetDataSet("v_POSStlm", null, new FilterCriteria(fullFilterClause), null);

            return (dset.Tables[0].Rows.Count > 0);
        }

        public DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria
             , SortOrder sortOrder)
        {
            // Passes the caller's columns, filter and sort unchanged to GetDataSet against
            // v_POSStlm.
            return GetDataSet(
                "v_POSStlm",
                columnsToFetch,
                criteria, sortOrder);
        }

        public DataSet GetGiftVoucherDataFromWEB(string gvNo)
        {
            // Queries the web database's v_GVLeaves with GVNo as a parameter. The whole DataSet is
            // returned, and its table is empty when no row matches.
            SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

            string query = "select * from v_GVLeaves where GVNo = @GVNo";

            DbCommand dbCommand = webdb.GetSqlStringCommand(query);
            webdb.AddInParameter(dbCommand, "GVNo", DbType.String, gvNo);

            DataSet ds = webdb.ExecuteDataSet(dbCommand);

            return ds;
        }

        /// <summary>
        /// Locks each given GV leaf on the web database through spGVLeavesLockInfoUpd, recording
        /// the terminal, user, time, last bill and CUID supplied. All leaves are locked in one
        /// transaction started with RequiresNew. Each call passes the leaf's DataVersion and gets
        /// back NewDataVersion, which is collected in gvLeavesDataVersion keyed by GVLeavesId. Any
        /// failure throws out of the scope before Complete, so none of this call's locks are
        /// committed. A normal return always carries true.
        /// </summary>
        public bool LockGVLeavesInWeb(DepRefBillCollection.DepRefBillMOPDenoRow[] gvLeaves, string lockedTerminal, string lockedBy, DateTime? lockedOn, int? lastBillId, string lastBillType, string lockedCUID, out Dictionary<string, long> gvLeavesDataVersion)
        {
            DbConnection con = null;

            // The dictionary is assigned before any database work. With an empty gvLeaves array it
            // stays empty and the method still returns true.
            gvLeavesDataVersion = new Dictionary<string,long>();

            bool result = false;

            try
            {
                SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

                using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // One connection is opened inside the scope, so it enlists in that
                    // transaction, and each command below is pointed at it.
                    con = webdb.CreateConnection();

                    if (con.State != ConnectionState.Open)
                        con.Open();

                    foreach (DepRefBillCollection.DepRefBillMOPDenoRow gv in gvLeaves)
                    {
                        string procedureName = "spGVLeavesLockInfoUpd";

                        DbCommand dbCommand = webdb.GetStoredProcCommand(procedureName);

                        webdb.AddInParameter(dbCommand, "GVLeavesId", DbType.String, gv.GVLeavesId);
                        webdb.AddInParameter(dbCommand, "IsLocked", DbType.Int32, 1);
                        webdb.AddInParameter(dbCommand, "LockedTerminal", DbType.String, CLRToDBValueConverter.ConvertString(lockedTerminal));
                        webdb.AddInParameter(dbCommand, "LockedBy", DbType.String, CLRToDBValueConverter.ConvertString(lockedBy));
                        webdb.AddInParameter(dbCommand, "LockedOn", DbType.DateTime, lockedOn);
                        webdb.AddInParameter(dbCommand, "LastBillIdWhenLocked", DbType.Int32, lastBillId);
                        webdb.AddInParameter(dbCommand, "LastBillTypeWhenLocked", DbType.String, CLRToDBValueConverter.ConvertString(lastBillType));
                        webdb.AddInParameter(dbCommand, "LockedCUID", DbType.String, CLRToDBValueConverter.ConvertString(lockedCUID));
                        webdb.AddInParameter(dbCommand, "DataVersion", DbType.Int64, gv.DataVersion);
                        webdb.AddOutParameter(dbCommand, "NewDataVersion", DbType.Int64, 8);

                        // The constructor's timeout is applied by hand because the command is
                        // executed directly on the shared connection.
                        dbCommand.CommandTimeout = _commandTimeout;
                        dbCommand.Connection = con;

                        dbCommand.ExecuteNonQuery();

                        // Dictionary.Add throws ArgumentException if the same GVLeavesId appears
                        // twice in gvLeaves. That happens before Complete, so the whole batch
                        // rolls back.
                        gvLeavesDataVersion.Add(gv.GVLeavesId, Int64.Parse(webdb.GetParameterValue(dbCommand, "NewDataVersion").ToString()));
                    }

                    trans.Complete();

                    result = true;
                }

            }
            finally
            {
                // The shared connection is closed whether or not the scope completed. Disposing
                // the scope at the end of the using block settles whether the transaction commits.
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }

            return result;
        }

        /// <summary>
        /// Marks each leaf as redeemed on the web database through spGVRedeemedInfoUpd, with
        /// IsLocked 0 and the redeeming CUID, date and bill id. All leaves are handled in one
        /// RequiresNew transaction on one shared connection. Any exception propagates and nothing
        /// from the batch commits; a normal return is true.
        /// </summary>
        public bool RedeemGVLeaves(DepRefBillCollection.DepRefBillMOPDenoRow[] gvLeaves, int isRedeemed, int depRefBillId, string siteCUID, DateTime? redeemedOn)
        {
            DbConnection con = null;

            DbCommand dbCommand = null;

            bool result = false;

            try
            {
                using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

                    con = webdb.CreateConnection();

                    if (con.State != ConnectionState.Open)
                        con.Open();

                    foreach (DepRefBillCollection.DepRefBillMOPDenoRow gv in gvLeaves)
                    {
                        long dataVersion = 0;

                        // Each leaf's DataVersion is read from GVLeaves just before its update, on
                        // the same connection and transaction. The version sent is therefore the
                        // one in the table at that moment, not one held by the caller's row.
                        string sql = "select DataVersion from GVLeaves where GVLeavesId = @GVLeavesId";

                        dbCommand = webdb.GetSqlStringCommand(sql);

                        webdb.AddInParameter(dbCommand, "GVLeavesId", DbType.String, gv.GVLeavesId);

                        dbCommand.CommandTimeout = _commandTimeout;

                        dbCommand.Connection = con;

                        if (dbCommand.Connection != null)
                            dataVersion = DBValueToCLRConverter.ToInt64(dbCommand.ExecuteScalar(), 0);
                        else
                            dataVersion = DBValueToCLRConverter.ToInt64(webdb.ExecuteScalar(dbCommand), 0);

                        // The same variable is reused for the procedure. Its timeout and
                        // connection are set again because GetStoredProcCommand returns a new
                        // command.
                        sql = "spGVRedeemedInfoUpd";

                        dbCommand = webdb.GetStoredProcCommand(sql);

                        webdb.AddInParameter(dbCommand, "GVLeavesId", DbType.String, gv.GVLeavesId);
                        webdb.AddInParameter(dbCommand, "IsRedeemed", DbType.Int32, isRedeemed);
                        webdb.AddInParameter(dbCommand, "RedeemedCUID", DbType.String, CLRToDBValueConverter.ConvertString(siteCUID));
                        webdb.AddInParameter(dbCommand, "RedeemedOn", DbType.DateTime, redeemedOn);
                        webdb.AddInParameter(dbCommand, "IsLocked", DbType.Int32, 0);
                        webdb.AddInParameter(dbCommand, "RedeemedBillId", DbType.Int32, depRefBillId);
                        webdb.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);

                        dbCommand.CommandTimeout = _commandTimeout;

                        dbCommand.Connection = con;

                        dbCommand.ExecuteNonQuery();
                    }

                    trans.Complete();

                    result = true;
                }
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }

            return result;
        }

        /// <summary>
        /// Clears every lock column and sets IsLocked to 0 for each given leaf with a parameterised
        /// update, all in one RequiresNew transaction. No DataVersion is checked, so the reset
        /// applies whatever state the row is in.
        /// </summary>
        public void ResetLockInfoInWeb(DepRefBillCollection.DepRefBillMOPDenoRow[] gvs)
        {
            DbConnection con = null;

            try
            {
                SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

                using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    con = webdb.CreateConnection();

                    if (con.State != ConnectionState.Open)
                        con.Open();

                    foreach (DepRefBillCollection.DepRefBillMOPDenoRow gv in gvs)
                    {
                        string sql = "update GVLeaves set LockedTerminal = null, LockedBy = null, LockedOn = null, LastBillIdWhenLocked = null, LastBillTypeWhenLocked = null, LockedCUID = null, IsLocked = 0 where gvLeavesId = @GVLeavesId";

                        DbCommand dbCommand = webdb.GetSqlStringCommand(sql);

                        webdb.AddInParameter(dbCommand, "GVLeavesId", DbType.String, gv.GVLeavesId);

                        dbCommand.CommandTimeout = _commandTimeout;

                        dbCommand.Connection = con;

                        dbCommand.ExecuteNonQuery();
                    }

                    trans.Complete();
                }
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }
        }
        /// <summary>
        /// Performs the same reset as ResetLockInfoInWeb, but on GlobalPOSBillCN rows, keyed by
        /// each row's GlobalPOSBillCNId column.
        /// </summary>
        public void ResetCNLockInfoInWeb(DepRefBillCollection.GlobalDepRefBillCNDataTable cns)
        {
            DbConnection con = null;

            try
            {
                SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

                // Unlike the other web writes, no TransactionScopeOption is passed here. Whether
                // this scope joins a transaction the caller already has open depends on
                // TransactionScopeFactory's default.
                using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope())
                {
                    con = webdb.CreateConnection();

                    if (con.State != ConnectionState.Open)
                        con.Open();

                    foreach (DepRefBillCollection.GlobalDepRefBillCNRow cn in cns.Rows)
                    {
                        string sql = "update GlobalPOSBillCN set LockedTerminal = null, LockedBy = null, LockedOn = null, LastBillIdWhenLocked = null, LastBillTypeWhenLocked = null, LockedCUID = null, IsLocked = 0 where GlobalPOSBillCNId = @GlobalPOSBillCNId";

                        DbCommand dbCommand = webdb.GetSqlStringCommand(sql);

                        webdb.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, cn["GlobalPOSBillCNId"]);

                        dbCommand.CommandTimeout = _commandTimeout;

                        dbCommand.Connection = con;

                        dbCommand.ExecuteNonQuery();
                    }

                    trans.Complete();
                }
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }
        }

        /// <summary>
        /// Updates an existing bill through spPOSDepRefBillUpd with remarks, modifier, UDF fields,
        /// DataVersion and POSOrderId. Unlike the update path of InsertDepRefBill, it never changes
        /// a POSOrder status.
        /// </summary>
        public void UpdateDepRefBill(int depRefBillId, string remarks, int modifierId, DateTime modifiedOn,
            string UDFString1, string UDFString2, string UDFString3, string UDFString4, string UDFString5,
            string UDFString6, string UDFString7, string UDFString8, string UDFString9,
            string UDFString10, Int32? UDFNUM01, Int32? UDFNUM02,
            Int32? UDFNUM03, Int32? UDFNUM04, Int32? UDFNUM05,
            DateTime? UDFDATE01,
            DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05, long dataVersion
            , Int32? POSOrderId)
        {
            string procedureName = "spPOSDepRefBillUpd";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedureName);

            POSDB.AddInParameter(dbCommand, "POSDepRefBillId", DbType.Int32, depRefBillId);
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, modifierId);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
            POSDB.AddInParameter(dbCommand, "UDFString1", DbType.String, CLRToDBValueConverter.ConvertString(UDFString1));
            POSDB.AddInParameter(dbCommand, "UDFString2", DbType.String, CLRToDBValueConverter.ConvertString(UDFString2));
            POSDB.AddInParameter(dbCommand, "UDFString3", DbType.String, CLRToDBValueConverter.ConvertString(UDFString3));
            POSDB.AddInParameter(dbCommand, "UDFString4", DbType.String, CLRToDBValueConverter.ConvertString(UDFString4));
            POSDB.AddInParameter(dbCommand, "UDFString5", DbType.String, CLRToDBValueConverter.ConvertString(UDFString5));
            POSDB.AddInParameter(dbCommand, "DataVersion",DbType.Int64, dataVersion);
            POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, POSOrderId);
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


            POSDB.ExecuteNonQuery(dbCommand);

            


        }

        /// <summary>
        /// Voids a saved bill by copying it into the void tables, undoing what it used, and
        /// deleting it. Inside one transaction, the header goes through spPOSDepRefBillVoidIns and
        /// the POSBillCN and POSBillDN named by the first CNI and DNI MOPs are copied to their void
        /// tables. Each MOP and its denominations are copied, and DNA notes and RED tokens are
        /// reset. The bill is then deleted with spPOSDepRefBillDel, and finally the CNR notes'
        /// adjustments for this bill are removed.
        /// </summary>
        public void SaveAsVoidBill(int depRefBillId, DateTime voidOn, int voidById, string WLTRefundRefNumber, string WLTRefundResponse, string GUID, string reasonId, string remarks)
        {
            DataSet ds = GetDepRefBills(null, new
                FilterCriteria("POSDepRefBillId = " + depRefBillId), null);

            // Rows[0] requires the bill to exist. An unknown id throws IndexOutOfRangeException
            // here, before the transaction opens and before anything is written.
            DataRow depRefBillRow = ds.Tables[0].Rows[0];

            DataSet depRefBillMOPDataSet = GetDepRefBillMOPs(null, new
                FilterCriteria("POSDepRefBillId = " + depRefBillId), null);

            DataSet depRefBillMOPDenoDataSet = null;

            string procedureName;
            DbCommand dbCommand;

            //FetchCM info IF Cm available
            DataRow[] rows = depRefBillMOPDataSet.Tables[0].Select("MOPType = 'CNI'");
            // Only the first CNI MOP row is used to find the POSBillCN row that is copied to the
            // void table.
            bool cmIssued = (rows.Length != 0);
            int posBillCNId;
            if (cmIssued)
                posBillCNId = DBValueToCLRConverter.ToInt(rows[0]["POSBillCNId"], 0);
            else
                posBillCNId = 0;

            //FetchDN info IF DN available
            rows = depRefBillMOPDataSet.Tables[0].Select("MOPType = 'DNI'");
            // Likewise, only the first DNI MOP row is used to find the POSBillDN row that is
            // copied.
            bool dnIssued = (rows.Length != 0);
            int posBillDNId;
            if (dnIssued)
                posBillDNId = DBValueToCLRConverter.ToInt(rows[0]["POSBillDNId"], 0);
            else
                posBillDNId = 0;


            // Everything from here to Complete runs in one scope, so the void copies, resets and
            // deletes commit together or not at all. The reads above happen before the scope
            // opens.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                procedureName = "spPOSDepRefBillVoidIns";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);

                // The void row takes the bill's own id as POSDepRefBillVoidId. Every field except
                // VoidOn, VoidById, GUID, reason and remarks is copied from the view row.
                POSDB.AddInParameter(dbCommand, "POSDepRefBillVoidId", DbType.Int32, depRefBillId);
                POSDB.AddInParameter(dbCommand, "VoidBillNo", DbType.String, depRefBillRow["BillNo"]);
                POSDB.AddInParameter(dbCommand, "VoidBillDate", DbType.DateTime, depRefBillRow["BillDate"]);
                POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, depRefBillRow["TerminalId"]);
                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, depRefBillRow["POSSessionId"]);
                POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, depRefBillRow["CustomerId"]);
                POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, depRefBillRow["LPCardNo"]);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, depRefBillRow["Remarks"]);
                POSDB.AddInParameter(dbCommand, "NoOfPrints", DbType.Int32, depRefBillRow["NoOfPrints"]);
                POSDB.AddInParameter(dbCommand, "DepRefType", DbType.String, depRefBillRow["DepRefType"]);
                POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, depRefBillRow["Amount"]);
                POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, depRefBillRow["CreatedOn"]);
                POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, depRefBillRow["CreatedById"]);
                POSDB.AddInParameter(dbCommand, "VoidOn", DbType.DateTime, voidOn);
                POSDB.AddInParameter(dbCommand, "VoidById", DbType.Int32, voidById);
                POSDB.AddInParameter(dbCommand, "UDFString1", DbType.String, depRefBillRow["UDFString1"]);
                POSDB.AddInParameter(dbCommand, "UDFString2", DbType.String, depRefBillRow["UDFString2"]);
                POSDB.AddInParameter(dbCommand, "UDFString3", DbType.String, depRefBillRow["UDFString3"]);
                POSDB.AddInParameter(dbCommand, "UDFString4", DbType.String, depRefBillRow["UDFString4"]);
                POSDB.AddInParameter(dbCommand, "UDFString5", DbType.String, depRefBillRow["UDFString5"]);
                POSDB.AddInParameter(dbCommand, "UDFString6", DbType.String, depRefBillRow["UDFString6"]);
                POSDB.AddInParameter(dbCommand, "UDFString7", DbType.String, depRefBillRow["UDFString7"]);
                POSDB.AddInParameter(dbCommand, "UDFString8", DbType.String, depRefBillRow["UDFString8"]);
                POSDB.AddInParameter(dbCommand, "UDFString9", DbType.String, depRefBillRow["UDFString9"]);
                POSDB.AddInParameter(dbCommand, "UDFString10", DbType.String, depRefBillRow["UDFString10"]);
                POSDB.AddInParameter(dbCommand, "UDFNUM01", DbType.Int32, depRefBillRow["UDFNUM01"]);
                POSDB.AddInParameter(dbCommand, "UDFNUM02", DbType.Int32, depRefBillRow["UDFNUM02"]);
                POSDB.AddInParameter(dbCommand, "UDFNUM03", DbType.Int32, depRefBillRow["UDFNUM03"]);
                POSDB.AddInParameter(dbCommand, "UDFNUM04", DbType.Int32, depRefBillRow["UDFNUM04"]);
                POSDB.AddInParameter(dbCommand, "UDFNUM05", DbType.Int32, depRefBillRow["UDFNUM05"]);
                POSDB.AddInParameter(dbCommand, "UDFDATE01", DbType.DateTime, depRefBillRow["UDFDATE01"]);
                POSDB.AddInParameter(dbCommand, "UDFDATE02", DbType.DateTime, depRefBillRow["UDFDATE02"]);
                POSDB.AddInParameter(dbCommand, "UDFDATE03", DbType.DateTime, depRefBillRow["UDFDATE03"]);
                POSDB.AddInParameter(dbCommand, "UDFDATE04", DbType.DateTime, depRefBillRow["UDFDATE04"]);
                POSDB.AddInParameter(dbCommand, "UDFDATE05", DbType.DateTime, depRefBillRow["UDFDATE05"]);
                POSDB.AddInParameter(dbCommand, "GUID", DbType.String, CLRToDBValueConverter.ConvertString(GUID));
                POSDB.AddInParameter(dbCommand, "VoidReason", DbType.String, CLRToDBValueConverter.ConvertString(reasonId));
                POSDB.AddInParameter(dbCommand, "VoidRemarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));

                POSDB.ExecuteNonQuery(dbCommand);

                string globalPOSBillCNId = string.Empty;
                if (cmIssued)
                {
                    //Fetch the cn
                    DataSet posBillCNDataSet = GetCreditNotes(null, new FilterCriteria("POSBillCNId = " + posBillCNId), null);
                    // Rows[0] again: the CNI MOP's POSBillCNId must name an existing row in
                    // v_BillCN, or this throws and the transaction rolls back.
                    DataRow posBillCNRow = posBillCNDataSet.Tables[0].Rows[0];

                    //Insert CM in pos bill cn void table
                    procedureName = "spPOSDepRefBillCNVoidIns";
                    dbCommand = POSDB.GetStoredProcCommand(procedureName);
                    POSDB.AddInParameter(dbCommand, "POSBillCNVoidId", DbType.Int32, posBillCNId);
                    POSDB.AddInParameter(dbCommand, "CNNo", DbType.String, posBillCNRow["CNNo"]);
                    POSDB.AddInParameter(dbCommand, "CNDate", DbType.DateTime, posBillCNRow["CNDate"]);
                    POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, posBillCNRow["CustomerId"]);
                    POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, posBillCNRow["Remarks"]);
                    POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, posBillCNRow["Amount"]);
                    POSDB.AddInParameter(dbCommand, "CNIPOSBillVoidId", DbType.Int32, posBillCNRow["CNIPOSBillId"]);
                    POSDB.AddInParameter(dbCommand, "IsGlobalCN", DbType.Int32, posBillCNRow["IsGlobalCN"]);
                    POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNVoidId", DbType.String, posBillCNRow["GlobalPOSBillCNId"]);
                    POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNVoidNo", DbType.String, posBillCNRow["GlobalPOSBillCNNo"]);
                    POSDB.AddInParameter(dbCommand, "IsDownloaded", DbType.Int32, posBillCNRow["IsDownloaded"]);
                    POSDB.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, posBillCNRow["CNIStoreId"]);
                    POSDB.AddInParameter(dbCommand, "CNIVoidBillNo", DbType.String, posBillCNRow["CNIBillNo"]);
                    POSDB.ExecuteNonQuery(dbCommand);

                }

                //For  adjusting issued DN wrt POSBill
                if (dnIssued)
                {
                    // The DN row is read the same way. Its DNIBillId is stored as DNIBillVoidId.
                    DataSet posBillDNDataSet = GetDebitNotes(null, new FilterCriteria("POSBillDNId = " + posBillDNId), null);
                    DataRow posBillDNRow = posBillDNDataSet.Tables[0].Rows[0];
                    //Insert DN in pos bill dn void table
                    procedureName = "spPOSDepRefBillDNVoidIns";
                    dbCommand = POSDB.GetStoredProcCommand(procedureName);
                    POSDB.AddInParameter(dbCommand, "POSBillDNVoidId", DbType.Int32, posBillDNId);
                    POSDB.AddInParameter(dbCommand, "DNNo", DbType.String, posBillDNRow["DNNo"]);
                    POSDB.AddInParameter(dbCommand, "DNDate", DbType.DateTime, posBillDNRow["DNDate"]);
                    POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, posBillDNRow["CustomerId"]);
                    POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, posBillDNRow["Remarks"]);
                    POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, posBillDNRow["Amount"]);
                    POSDB.AddInParameter(dbCommand, "DNIBillVoidId", DbType.Int32, posBillDNRow["DNIBillId"]);
                    POSDB.ExecuteNonQuery(dbCommand);
                }


                // Each MOP row is copied into the void MOP table, with the bill id and the row's
                // own POSBillMOPId as the void ids.
                foreach (DataRow mopRow in depRefBillMOPDataSet.Tables[0].Rows)
                {
                    procedureName = "spPOSDepRefBillMOPVoidIns";
                    dbCommand = POSDB.GetStoredProcCommand(procedureName);

                    //Get the global pos bill cn id from non CMI mop
                    globalPOSBillCNId = DBValueToCLRConverter.ToString(mopRow["GlobalPOSBillCNId"],"");

                    POSDB.AddInParameter(dbCommand, "POSDepRefBillVoidId", DbType.Int32, depRefBillId);
                    POSDB.AddInParameter(dbCommand, "POSBillMOPVoidId", DbType.Int32, mopRow["POSBillMOPId"]);
                    POSDB.AddInParameter(dbCommand, "VoidBillDate", DbType.DateTime, mopRow["BillDate"]);
                    POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, mopRow["POSSessionId"]);
                    POSDB.AddInParameter(dbCommand, "MOPId", DbType.Int32, mopRow["MOPId"]);
                    POSDB.AddInParameter(dbCommand, "MOPDesc", DbType.String, mopRow["MOPDesc"]);
                    POSDB.AddInParameter(dbCommand, "MOPStlmDesc", DbType.String, mopRow["MOPStlmDesc"]);
                    POSDB.AddInParameter(dbCommand, "MOPShortCode", DbType.String, mopRow["MOPShortCode"]);
                    POSDB.AddInParameter(dbCommand, "MOPType", DbType.String, mopRow["MOPType"]);
                    POSDB.AddInParameter(dbCommand, "CurrencyId", DbType.String, mopRow["CurrencyId"]);
                    POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, mopRow["DisplayOrder"]);
                    POSDB.AddInParameter(dbCommand, "BaseTender", DbType.Decimal, mopRow["BaseTender"]);
                    POSDB.AddInParameter(dbCommand, "BaseBalance", DbType.Decimal, mopRow["BaseBalance"]);
                    POSDB.AddInParameter(dbCommand, "BaseAmt", DbType.Decimal, mopRow["BaseAmt"]);
                    POSDB.AddInParameter(dbCommand, "ForexRate", DbType.Decimal, mopRow["ForexRate"]);
                    POSDB.AddInParameter(dbCommand, "ForexTender", DbType.Decimal, mopRow["ForexTender"]);
                    POSDB.AddInParameter(dbCommand, "ForexBalance", DbType.Decimal, mopRow["ForexBalance"]);
                    POSDB.AddInParameter(dbCommand, "ForexAmt", DbType.Decimal, mopRow["ForexAmt"]);
                    POSDB.AddInParameter(dbCommand, "AdjBaseAmt", DbType.Decimal, mopRow["AdjBaseAmt"]);
                    POSDB.AddInParameter(dbCommand, "CCNo", DbType.String, mopRow["CCNo"]);
                    POSDB.AddInParameter(dbCommand, "CCHolderName", DbType.String, mopRow["CCHolderName"]);
                    POSDB.AddInParameter(dbCommand, "CCValidUpto", DbType.String, mopRow["CCValidUpto"]);
                    POSDB.AddInParameter(dbCommand, "CCType", DbType.String, mopRow["CCType"]);

                    // The POSBillCN void id is kept only for CNI and CNR rows, and the POSBillDN
                    // void id only for DNI and DNA rows. Other types send null.
                    if (DBValueToCLRConverter.ToString(mopRow["MOPType"], "") == "CNI"
                        || DBValueToCLRConverter.ToString(mopRow["MOPType"], "") == "CNR")
                        POSDB.AddInParameter(dbCommand, "POSBillCNVoidId", DbType.Int32, mopRow["POSBillCNId"]);
                    else
                        POSDB.AddInParameter(dbCommand, "POSBillCNVoidId", DbType.Int32, null);

                    if (DBValueToCLRConverter.ToString(mopRow["MOPType"], "") == "DNI"
                        ||DBValueToCLRConverter.ToString(mopRow["MOPType"], "") == "DNA")
                        POSDB.AddInParameter(dbCommand, "POSBillDNVoidId", DbType.Int32, mopRow["POSBillDNId"]);
                    else
                        POSDB.AddInParameter(dbCommand, "POSBillDNVoidId", DbType.Int32, null);

                    POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, mopRow["LPRedemptionTokenId"]);
                    POSDB.AddInParameter(dbCommand, "TpEDC", DbType.Int32, mopRow["TpEDC"]);
                    POSDB.AddInParameter(dbCommand, "TpEDCResponse", DbType.String, mopRow["TpEDCResponse"]);
                    POSDB.AddInParameter(dbCommand, "TpEDCBankName", DbType.String, mopRow["TpEDCBankName"]);
                    POSDB.AddInParameter(dbCommand, "TpEDCCardType", DbType.String, mopRow["TpEDCCardType"]);
                    POSDB.AddInParameter(dbCommand, "TpBillRefNumber", DbType.String, mopRow["TpBillRefNumber"]);

                    string walletRefNumber, wltResponse, encryptedWLTRefundRefNumber, encryptedWLTRefundResponse, mopShortCode, finalWLTResponse;
                    // For WLT rows, the stored WalletRefNumber and WLTResponse are copied as read.
                    // The refund reference and response from the arguments are encrypted, with CR
                    // and LF stripped from the response first when MOPShortCode is "00220", as
                    // InsertDepRefBillMOP does on save.
                    if (DBValueToCLRConverter.ToString(mopRow["MOPType"], "") == "WLT")
                    {
                        walletRefNumber = DBValueToCLRConverter.ToString(mopRow["WalletRefNumber"], "");
                        wltResponse = DBValueToCLRConverter.ToString(mopRow["WLTResponse"], "");
                        encryptedWLTRefundRefNumber = IXLEDEX.Common.SecurityProvider.Encrypt(WLTRefundRefNumber, string.Empty);
                        mopShortCode = DBValueToCLRConverter.ToString(mopRow["MOPShortCode"], "");
                        finalWLTResponse = string.Empty;                       
                        if (mopShortCode == "00220")
                        {
                            finalWLTResponse = WLTRefundResponse.Replace("\r", "").Replace("\n", "");
                            encryptedWLTRefundResponse = IXLEDEX.Common.SecurityProvider.Encrypt(finalWLTResponse, string.Empty);
                        }
                        else
                            encryptedWLTRefundResponse = IXLEDEX.Common.SecurityProvider.Encrypt(WLTRefundResponse, string.Empty);
                        POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, mopRow["WLTMobile"]);
                        POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, mopRow["WLTOTPCode"]);
                        POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, walletRefNumber);
                        POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, wltResponse);
                        POSDB.AddInParameter(dbCommand, "WLTRefundRefNumber", DbType.String, DBValueToCLRConverter.ToString(encryptedWLTRefundRefNumber,""));
                        POSDB.AddInParameter(dbCommand, "WLTRefundResponse", DbType.String, DBValueToCLRConverter.ToString( encryptedWLTRefundResponse,""));
                    }
                    else
                    {
                        // For every other MOP type, all six wallet fields are sent as null.
                        POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, null);
                        POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, null);
                        POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, null);
                        POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, null);
                        POSDB.AddInParameter(dbCommand, "WLTRefundRefNumber", DbType.String, null);
                        POSDB.AddInParameter(dbCommand, "WLTRefundResponse", DbType.String, null);
                    }

                    POSDB.ExecuteNonQuery(dbCommand);

                    // A DNA row's POSBillDN is reset: its current DataVersion is read and
                    // UpdatePOSBillDN sets IsAdjusted to 0 with null bill, date and type.
                    if (DBValueToCLRConverter.ToString(mopRow["MOPType"], "") == "DNA")
                    {
                        int receivedPOSDepRefBillId = DBValueToCLRConverter.ToInt(mopRow["POSBillDNId"], 0);

                        DataSet debitNoteDataSet = GetDebitNotes(null, new FilterCriteria("POSBillDNId = " + receivedPOSDepRefBillId), null);

                        long posBillDNDataVersion = DBValueToCLRConverter.ToInt64(debitNoteDataSet.Tables[0].Rows[0]["DataVersion"], 0);

                        UpdatePOSBillDN(receivedPOSDepRefBillId, null, null, 0, posBillDNDataVersion, true);
                    }

                    // A RED row's token is set back to not received, with null date and bill,
                    // using its current DataVersion.
                    if (DBValueToCLRConverter.ToString(mopRow["MOPType"], "") == "RED")
                    {
                        int lpRedemptionTokenId = DBValueToCLRConverter.ToInt(mopRow["LPRedemptionTokenId"], 0);
                        DataSet tokenDataSet = GetRedemptionTokenList(new FilterCriteria("LPRedemptionTokenId = " + lpRedemptionTokenId));
                        long dataVersion = DBValueToCLRConverter.ToInt64(tokenDataSet.Tables[0].Rows[0]["DataVersion"], 0);
                        UpdatePOSBillRedemptionToken(lpRedemptionTokenId, null, null, 0, dataVersion);

                    }

                    int posBillMOPId
                        = DBValueToCLRConverter.ToInt(mopRow["POSBillMOPId"], 0);

                    // Denominations are fetched per MOP by bill id and POSBillMOPId and copied row
                    // by row into the void denomination table. No amount filter is applied here.
                    depRefBillMOPDenoDataSet
                        = GetMOPDenominationForBill(null, new FilterCriteria("POSDepRefBillId = " + depRefBillId + " and POSBillMOPId = " + posBillMOPId), null);

                    foreach (DataRow row in depRefBillMOPDenoDataSet.Tables[0].Rows)
                    {
                        procedureName = "spPOSDepRefBillMOPDenoVoidIns";
                        dbCommand = POSDB.GetStoredProcCommand(procedureName);

                        POSDB.AddInParameter(dbCommand, "POSDepRefBillVoidId", DbType.Int32, depRefBillId);
                        POSDB.AddInParameter(dbCommand, "POSBillMOPDenoVoidId", DbType.Int32, row["POSBillMOPDenoId"]);
                        POSDB.AddInParameter(dbCommand, "POSBillMOPVoidId", DbType.Int32, posBillMOPId);
                        POSDB.AddInParameter(dbCommand, "DenoNo", DbType.String, row["DenoNo"]);
                        POSDB.AddInParameter(dbCommand, "Description", DbType.String, row["Description"]);
                        POSDB.AddInParameter(dbCommand, "PerUnitValue", DbType.Decimal, row["PerUnitValue"]);
                        POSDB.AddInParameter(dbCommand, "NoOfUnit", DbType.Int32, row["NoOfUnit"]);
                        POSDB.AddInParameter(dbCommand, "DenoAmt", DbType.Decimal, row["DenoAmt"]);


                        POSDB.ExecuteNonQuery(dbCommand);
                    }
                }

                //Delete the records
                procedureName = "spPOSDepRefBillDel";
                // The bill is deleted only after all its void copies exist, inside the same
                // transaction.
                dbCommand = POSDB.GetStoredProcCommand(procedureName);

                POSDB.AddInParameter(dbCommand, "POSDepRefBillId", DbType.Int32, depRefBillId);

                POSDB.ExecuteNonQuery(dbCommand);

                // A second pass over the MOP rows reverses CNR adjustments after the delete. For
                // each CNR row whose POSBillCN still exists, UpdatePOSBillVoidCN deletes the
                // POSBillCNAdj rows linking that note to this bill. It then either deletes a
                // downloaded note or writes minus the removed total to it. Example: a note
                // adjusted 40 against this bill is sent CNRAdjAmount -40.
                foreach (DataRow mopRow in depRefBillMOPDataSet.Tables[0].Rows)
                {
                    if (DBValueToCLRConverter.ToString(mopRow["MOPType"], "") == "CNR")
                    {
                        int cnId = DBValueToCLRConverter.ToInt(mopRow["POSBillCNId"], 0);

                        DataSet dset = GetCreditNotes(null, new FilterCriteria("POSBillCNId = " + cnId), null);

                        long posDepRefBillCNDataVersion = 0;
                        int isDownloadeded = 0;

                        if (dset.Tables[0].Rows.Count > 0)
                        {
                            posDepRefBillCNDataVersion = DBValueToCLRConverter.ToInt64(dset.Tables[0].Rows[0]["DataVersion"], 0);

                            isDownloadeded = DBValueToCLRConverter.ToInt(dset.Tables[0].Rows[0]["IsDownloaded"], 0);

                            UpdatePOSBillVoidCN(cnId, depRefBillId, null, 0, posDepRefBillCNDataVersion, true, globalPOSBillCNId, isDownloadeded);
                        }
                    }
                }

                // Reaching Complete commits every step above. An exception anywhere before it
                // leaves the bill and its linked rows as they were.
                scope.Complete();
            }
        }

        public void UpdatePrintCount(int billId, int noOfCopies)
        {
            // Passes the bill id and copy count to spPOSDepRefBillPrintCountUpd; how Count
            // combines with NoOfPrints is decided by the procedure.
            string procedureName = "spPOSDepRefBillPrintCountUpd";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedureName);

            POSDB.AddInParameter(dbCommand, "POSDepRefBillId", DbType.Int32, billId);
            POSDB.AddInParameter(dbCommand, "Count", DbType.Int32, noOfCopies);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Overwrites POSDepRefBill.Amount for one bill with a text update. No DataVersion is
        /// checked.
        /// </summary>
        public void UpdateDepositBillAmount(int billId, decimal amount)
        {
            // The amount is formatted with the invariant culture, as in UpdateRedemptionInWeb.
            POSDB.ExecuteNonQuery(CommandType.Text, "update POSDepRefBill set Amount = " + amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where Id = " + billId);
        }

        /// <summary>
        /// Returns the POSBillCNAdj rows of one note, narrowed to one bill when CNRPOSBillId has a
        /// value. UpdatePOSBillCN and UpdatePOSBillVoidCN delete each returned row by its ID column
        /// and add up CNRAmount.
        /// </summary>
        private DataSet GetAdjustedCreditNotes(int POSBillCNId, int? CNRPOSBillId)
        {
            if (CNRPOSBillId != null)
                return GetDataSet("Select * from POSBillCNAdj where POSBillCNId = " + POSBillCNId
                + " and CNRPOSBillId = " + CNRPOSBillId.Value);
            else
                return GetDataSet("Select * from POSBillCNAdj where POSBillCNId = " + POSBillCNId);
        }


        public DataSet GetMOPInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // General read of v_MOP. The int? overload of GetMOPInfo instead runs a fixed query
            // for one bill.
            return GetDataSet(
                "v_MOP",
                columnsToFetch,
                criteria,
                sortOrder);
        }

        /// <summary>
        /// Sets POSBillCNId on every POSBillMOP row of the bill with the given MOPId, so several
        /// rows sharing that MOP are all updated.
        /// </summary>
        public void UpdatePOSBillMOP(int posBillId, string MOPId, int POSBillCNId)
        {
            string sql = "update POSBillMOP Set POSBillCNId = @POSBillCNId where POSBillId = @POSBillId and MOPId = @MOPId";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(sql);
            POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, POSBillCNId);
            POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
            // A null MOPId is sent as an empty string, not as a database null.
            POSDB.AddInParameter(dbCommand, "MOPId", DbType.String, MOPId ?? string.Empty);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Inserts a POSBillCN row tied to CNIPOSBillId through spPOSBillCNIns and returns the
        /// parsed NewId.
        /// </summary>
        public int InsertPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks
          , decimal amount, Int32 CNIPOSBillId)
        {
            string procedureName;
            DbCommand dbCommand;
            int billCNId = 0;
            procedureName = "spPOSBillCNIns";

            dbCommand = POSDB.GetStoredProcCommand(procedureName);

            POSDB.AddInParameter(dbCommand, "CNNo", DbType.String, CLRToDBValueConverter.ConvertString(CNNo));
            POSDB.AddInParameter(dbCommand, "CNDate", DbType.DateTime, CNDate);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            // Remarks is stored as the fixed text "Auto generated".
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, "Auto generated");
            POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(dbCommand, "CNIPOSBillId", DbType.Int32, CNIPOSBillId);
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(dbCommand);
            billCNId
                = Int32.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
            return billCNId;
        }

        /// <summary>
        /// Inserts one POSBillCNAdj row with the caller's bill type, whereas the private
        /// UpdatePOSBillCN always uses "POSDepRefBill". It does not update the POSBillCN row's
        /// adjusted amount.
        /// </summary>
        public void InsertPOSBillCNAdj(int POSBillCNId, DateTime billDate, int CNRPOSBillId, string CNRBillType, decimal CNRAmount,
        string globalPOSBillCNId, string CUID, int CNIStoreId, string CNIBillNO, Int32 CNRStoreId, string CNRBillNO)
        {
            string procedureName = "spPOSBillCNAdjIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedureName);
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

        public void InsertPOSBillCN_Web(string globalBillCNId, string globalBillCNNo, DateTime CNDate,
            string remarks, decimal amount, string CNIBillType, string siteCUID, int CNIPOSBillId, 
            string customerId, int CNIStoreId, string CNIBillNO, string encryptedOTP)
        {
            DbConnection con = null;

            try
            {
                SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

                using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    con = webdb.CreateConnection();

                    if (con.State != ConnectionState.Open)
                        con.Open();


                    string procedureName = "";
                    DbCommand dbCommand;

                    procedureName = "spDxGlobalPOSBillCNIns";

                    dbCommand = webdb.GetStoredProcCommand(procedureName);

                    webdb.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalBillCNId));
                    webdb.AddInParameter(dbCommand, "GlobalPOSBillCNNo", DbType.String, CLRToDBValueConverter.ConvertString(globalBillCNNo));
                    // DbType.Date maps to the SQL date type, so any time of day in CNDate is not
                    // sent.
                    webdb.AddInParameter(dbCommand, "CNDate", DbType.Date, CNDate);
                    // Remarks is fixed to "Auto generated".
                    webdb.AddInParameter(dbCommand, "Remarks", DbType.String, "Auto generated");
                    webdb.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
                    webdb.AddInParameter(dbCommand, "CNIBillType", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillType));
                    webdb.AddInParameter(dbCommand, "CNICUID", DbType.String, CLRToDBValueConverter.ConvertString(siteCUID));
                    webdb.AddInParameter(dbCommand, "CNIPOSBillId", DbType.Int32, CNIPOSBillId);
                    webdb.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
                    webdb.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
                    webdb.AddInParameter(dbCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNO));
                    webdb.AddInParameter(dbCommand, "OTPCode", DbType.String, CLRToDBValueConverter.ConvertString(encryptedOTP));

                    dbCommand.Connection = con;

                    dbCommand.ExecuteNonQuery();

                    trans.Complete();
                }
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }
        }

        /// <summary>
        /// Writes the global-note fields, download flag, issuing store and bill number, and OTP
        /// onto one POSBillCN row with a parameterised update. No DataVersion is checked, and null
        /// strings become empty strings.
        /// </summary>
        public void UpdatePOSBillCN(int CNId, int isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNo, int isDownloaded, int issuedStoreId, string CNIBillNo, string OTP)
        {
            // An empty or null OTP is stored as the four-character text "NULL", not a database
            // null. SaveOTPinPOSBillCN stores an empty string for the same input.
            OTP = string.IsNullOrEmpty(OTP) ? "NULL" : OTP;
            string sql = "update POSBillCN Set IsGlobalCN = @IsGlobalCN , GlobalPOSBillCNId = @GlobalPOSBillCNId, GlobalPOSBillCNNo = @GlobalPOSBillCNNo, IsDownloaded = @IsDownloaded, CNIStoreId = @CNIStoreId, CNIBillNo = @CNIBillNo, OTPCode = @OTPCode where Id = @Id";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(sql);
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
        /// Records an event through spEventTrackIns.
        /// </summary>
        public void TrackEvent(string eventType, string refCode)
        {
            string procedureName = "spEventTrackIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedureName);
            POSDB.AddInParameter(dbCommand, "EventType", DbType.String, CLRToDBValueConverter.ConvertString(eventType));
            POSDB.AddInParameter(dbCommand, "RefCode", DbType.String, CLRToDBValueConverter.ConvertString(refCode));
            // EventTime is DateTime.Now, the local clock of the machine running this code.
            POSDB.AddInParameter(dbCommand, "EventTime", DbType.DateTime, DateTime.Now);
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Fetches v_GlobalPOSBillCN rows from the web database for a comma-separated list of ids.
        /// </summary>
        public DataSet GetGlobalCN_Web(string globalPOSBillCNIds)
        {
            DataSet ds = new DataSet();

            // The Suppress scope runs the query outside any ambient transaction, so the web
            // connection is not enlisted in a transaction the caller has open.
            using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.Suppress))
            {
                SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

                // CreateIdListCommand turns the list into one parameter per id.
                DbCommand dbCommand = CreateIdListCommand(webdb, "select * from v_GlobalPOSBillCN where GlobalPOSBillCNId  in ({0})", globalPOSBillCNIds);

                dbCommand.CommandTimeout = _commandTimeout;

                ds = webdb.ExecuteDataSet(dbCommand);

                trans.Complete();
            }

            return ds;
        }

        public void DeleteGlobalCreditNote_Web(string globalPOSBillCNId)
        {
            SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

            string procedureName = "spDxGlobalPOSBillCNDel";

            DbCommand dbCommand = webdb.GetStoredProcCommand(procedureName);

            webdb.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));

            webdb.ExecuteNonQuery(dbCommand);
        }

        public void UpdateVoidInfoInGlobalCN_Web(string globalPOSBillCNId)
        {
            SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

            // Sets IsVoid to 1 on one GlobalPOSBillCN row. The 1 is formatted into the text, and
            // the id is a parameter.
            string sql = string.Format("update GlobalPOSBillCN Set IsVoid = {0} where GlobalPOSBillCNId = @GlobalPOSBillCNId", 1);

            DbCommand dbCommand = webdb.GetSqlStringCommand(sql);
            webdb.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, globalPOSBillCNId);

            webdb.ExecuteNonQuery(dbCommand);
        }

        public bool InsertAdjustmentInfoInWeb(string globalPOSBillCNId, string globalPOSBillCNAdjId, DateTime CNRDate, string CNRCUID, int CNRPOSBillId, string CNRBillType, decimal CNRAmount, int CNIStoreId, string CNIBillNo, int CNRStoreId, string CNRBillNO)
        {
            DbConnection con = null;

            try
            {
                SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

                bool result = false;

                using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    con = webdb.CreateConnection();

                    if (con.State != ConnectionState.Open)
                        con.Open();


                    string procedureName = "spDxGlobalPOSBillCNAdjIns";

                    DbCommand dbCommand = webdb.GetStoredProcCommand(procedureName);

                    webdb.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
                    webdb.AddInParameter(dbCommand, "GlobalPOSBillCNAdjId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNAdjId));
                    webdb.AddInParameter(dbCommand, "CNRDate", DbType.DateTime, CNRDate);
                    webdb.AddInParameter(dbCommand, "CNRCUID", DbType.String, CLRToDBValueConverter.ConvertString(CNRCUID));
                    webdb.AddInParameter(dbCommand, "CNRPOSBillId", DbType.Int32, CNRPOSBillId);
                    webdb.AddInParameter(dbCommand, "CNRBillType", DbType.String, CLRToDBValueConverter.ConvertString(CNRBillType));
                    webdb.AddInParameter(dbCommand, "CNRAmount", DbType.Decimal, CNRAmount);
                    webdb.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
                    webdb.AddInParameter(dbCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNo));
                    webdb.AddInParameter(dbCommand, "CNRStoreId", DbType.Int32, CNRStoreId);
                    webdb.AddInParameter(dbCommand, "CNRBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNRBillNO));
                    dbCommand.Connection = con;

                    dbCommand.ExecuteNonQuery();

                    // CNRAdjAmount is set to CNRAmount, replacing the stored figure rather than
                    // adding to it. An earlier 30 followed by a call with 20 leaves 20.
                    procedureName = "Update GlobalPOSBillCN set IsLocked = 0, LockedBy = null, lockedon = null, LockedCUID = null ,LockedTerminal = null, LastBillIdWhenLocked = null, LastBillTypeWhenLocked = null, CNRAdjAmount = @CNRAdjAmount where GlobalPOSBillCNId = @GlobalPOSBillCNId";

                    dbCommand = webdb.GetSqlStringCommand(procedureName);

                    webdb.AddInParameter(dbCommand, "CNRAdjAmount", DbType.Decimal, CNRAmount);
                    webdb.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, globalPOSBillCNId);

                    dbCommand.Connection = con;

                    dbCommand.ExecuteNonQuery();

                    result = true;

                    trans.Complete();

                    // Returning inside the using block still disposes the scope after Complete, so
                    // the transaction commits before the finally block closes the connection.
                    return result;
                }
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }
        }

        public void DeletePOSBillCNAdj_Web(string GlobalPOSBillCNId)
        {
            DbConnection con = null;

            try
            {
                SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

                using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    con = webdb.CreateConnection();

                    if (con.State != ConnectionState.Open)
                        con.Open();


                    string procedureName = "spDxGlobalPOSBillCNAdjDel";

                    DbCommand dbCommand = webdb.GetStoredProcCommand(procedureName);

                    webdb.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(GlobalPOSBillCNId));

                    dbCommand.CommandTimeout = _commandTimeout;

                    dbCommand.Connection = con;

                    dbCommand.ExecuteNonQuery();

                    procedureName = "Update GlobalPOSBillCN set CNRAdjAmount = 0  where GlobalPOSBillCNId = @GlobalPOSBillCNId";

                    dbCommand = webdb.GetSqlStringCommand(procedureName);

                    webdb.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, GlobalPOSBillCNId);

                    dbCommand.CommandTimeout = _commandTimeout;

                    dbCommand.Connection = con;

                    dbCommand.ExecuteNonQuery();

                    trans.Complete();
                }
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }
        }

        public void DeletePOSBillCN_Web(string GlobalPOSBillCNId)
        {
            // Runs the same delete as DeleteGlobalCreditNote_Web, without a scope of its own.
            SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

            string procedureName = "spDxGlobalPOSBillCNDel";

            DbCommand dbCommand = webdb.GetStoredProcCommand(procedureName);

            webdb.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(GlobalPOSBillCNId));

            webdb.ExecuteNonQuery(dbCommand);
        }

        public DataTable GetPOSSMSTasks(string EventShortName)
        {
            // Case is ignored: the argument is lower-cased here and the column with LOWER in SQL.
            // Only rows with Active = 1 are returned.
            string sqlQuery = "Select * From POSSMSTasks Where LOWER(EventShortName) = @EventShortName And Active = 1";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlQuery);
            // A null EventShortName throws NullReferenceException here, before any query runs.
            POSDB.AddInParameter(dbCommand, "EventShortName", DbType.String, EventShortName.ToLower());
            return POSDB.ExecuteDataSet(dbCommand).Tables[0];
        }

        public DataTable GetPOSSMSTextAndRecipients(string query)
        {
            // Runs the given SQL text through GetDataSet and returns its first table.
            return this.GetDataSet(query).Tables[0];
        }

        public decimal GetCollectionRefundAmtForBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads one value from v_POSDepRefBillMOP for the caller's column, filter and sort,
            // converted to decimal with zero as the fallback.
            return DBValueToCLRConverter.ToDecimal(
                GetScalar(
                "v_POSDepRefBillMOP",
                columnsToFetch,
                criteria,
                sortOrder), decimal.Zero);
        }
       
        /// <summary>
        /// Replaces every MOP row of a bill. Existing rows are deleted through spPOSBillMOPDel,
        /// then each row of dtbPOSBillMOPs is inserted through spPOSBillMOPIns, with its
        /// denominations through spPOSBillMOPDenoIns. The caller's table is changed in place. No
        /// POSBillCN, POSBillDN or token follow-ups and no wallet fields are written here.
        /// </summary>
        public void UpdateBillMOPs(int posBillId, DateTime billDate, DataTable dtbPOSBillMOPs, DataTable posBillMOPDenos)
        {
            //Delete the mop entries first
            string procedureName = "spPOSBillMOPDel";

            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedureName);

            POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);

            POSDB.ExecuteNonQuery(dbCommand);

            int posBillMOPId, newPOSBillMOPId, posSessionId, isDenoApplicable;

            foreach (DataRow row in dtbPOSBillMOPs.Rows)
            {
                // A row is skipped only when BaseTender and BaseBalance are both zero or null;
                // BaseAmt is not looked at. Example: tender 0 with balance -50 is still saved.
                if (DBValueToCLRConverter.ToDecimal(row["BaseTender"], 0) == 0 && DBValueToCLRConverter.ToDecimal(row["BaseBalance"], 0) == 0)
                {
                    continue;
                }
                // The old id, session and deno flag are captured before the row is overwritten
                // below. The denomination lookup must use the id the deno rows are keyed by, not
                // the new one.
                posBillMOPId = DBValueToCLRConverter.ToInt(row["POSBillMOPId"], 0);
                posSessionId = DBValueToCLRConverter.ToInt(row["POSSessionId"], 0);
                isDenoApplicable = DBValueToCLRConverter.ToInt(row["IsDenoApplicable"], 0);

                procedureName = "spPOSBillMOPIns";

                dbCommand = POSDB.GetStoredProcCommand(procedureName);

                // Writes the bill id into the caller's DataRow. The column must exist, or the
                // indexer throws.
                row["POSDepRefBillId"] = posBillId;

                POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
                POSDB.AddInParameter(dbCommand, "BillDate", DbType.DateTime, billDate);
                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, row["POSSessionId"]);
                POSDB.AddInParameter(dbCommand, "MOPId", DbType.Int32, row["MOPId"]);
                POSDB.AddInParameter(dbCommand, "MOPDesc", DbType.String, row["MOPDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPStlmDesc", DbType.String, row["MOPStlmDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPShortCode", DbType.String, row["MOPShortCode"]);
                POSDB.AddInParameter(dbCommand, "MOPType", DbType.String, row["MOPType"]);
                POSDB.AddInParameter(dbCommand, "CurrencyId", DbType.String, row["CurrencyId"]);
                POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, row["DisplayOrder"]);

                POSDB.AddInParameter(dbCommand, "BaseTender", DbType.Decimal, row["BaseTender"]);
                POSDB.AddInParameter(dbCommand, "BaseBalance", DbType.Decimal, row["BaseBalance"]);
                POSDB.AddInParameter(dbCommand, "BaseAmt", DbType.Decimal, row["BaseAmt"]);

                POSDB.AddInParameter(dbCommand, "ForexRate", DbType.Decimal, row["ForexRate"]);
                POSDB.AddInParameter(dbCommand, "ForexTender", DbType.Decimal, row["ForexTender"]);
                POSDB.AddInParameter(dbCommand, "ForexBalance", DbType.Decimal, row["ForexBalance"]);
                POSDB.AddInParameter(dbCommand, "ForexAmt", DbType.Decimal, row["ForexAmt"]);
                POSDB.AddInParameter(dbCommand, "AdjBaseAmt", DbType.Decimal, row["AdjBaseAmt"]);

                POSDB.AddInParameter(dbCommand, "CCNo", DbType.String, row["CCNo"]);
                POSDB.AddInParameter(dbCommand, "CCHolderName", DbType.String, row["CCHolderName"]);
                POSDB.AddInParameter(dbCommand, "CCValidUpto", DbType.String, row["CCValidUpto"]);
                POSDB.AddInParameter(dbCommand, "CCType", DbType.String, row["CCType"]);
                POSDB.AddInParameter(dbCommand, "CCCommPercent", DbType.Decimal, row["CCCommPercent"]);
                POSDB.AddInParameter(dbCommand, "CCCommAmt", DbType.Decimal, row["CCCommAmt"]);
                POSDB.AddInParameter(dbCommand, "RefPOSBillId", DbType.Int32, row["RefPOSBillId"]);
                POSDB.AddInParameter(dbCommand, "RefPOSBillMOPId", DbType.Int32, row["RefPOSBillMOPId"]);

                // POSBillCNId, POSBillDNId and LPRedemptionTokenId are kept only for the MOP types
                // that use them: CNR/CNI, DNI/DNA and RED respectively. Every other type stores
                // null.
                if (DBValueToCLRConverter.ToString(row["MOPType"], "") == "CNR" || DBValueToCLRConverter.ToString(row["MOPType"], "") == "CNI")
                    POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, row["POSBillCNId"]);
                else
                    POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, null);

                if (DBValueToCLRConverter.ToString(row["MOPType"], "") == "DNI" || DBValueToCLRConverter.ToString(row["MOPType"], "") == "DNA")
                    POSDB.AddInParameter(dbCommand, "POSBillDNId", DbType.Int32, row["POSBillDNId"]);
                else
                    POSDB.AddInParameter(dbCommand, "POSBillDNId", DbType.Int32, null);

                if (DBValueToCLRConverter.ToString(row["MOPType"], "") == "RED")
                    POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, row["LPRedemptionTokenId"]);
                else
                    POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, null);

                // A null GlobalPOSBillCNId in the row is sent as an empty string.
                POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, DBValueToCLRConverter.ToString(row["GlobalPOSBillCNId"],""));
                POSDB.AddInParameter(dbCommand, "RestrictBenefit", DbType.Int32, row["RestrictBenefit"]);
                POSDB.AddInParameter(dbCommand, "TpEDC", DbType.Int32, row["TpEDC"]);
                POSDB.AddInParameter(dbCommand, "TpEDCResponse", DbType.String, row["TpEDCResponse"]);
                POSDB.AddInParameter(dbCommand, "TpEDCBankName", DbType.String, row["TpEDCBankName"]);
                POSDB.AddInParameter(dbCommand, "TpEDCCardType", DbType.String, row["TpEDCCardType"]);
                POSDB.AddInParameter(dbCommand, "TpBillRefNumber", DbType.String, row["TpBillRefNumber"]);
                POSDB.AddInParameter(dbCommand, "IsDenoApplicable", DbType.Int32, isDenoApplicable);
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

                POSDB.ExecuteNonQuery(dbCommand);

                newPOSBillMOPId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
                // The row now holds the saved id, so the caller's table matches what is in
                // POSBillMOP.
                row["POSBillMOPId"] = newPOSBillMOPId;

                if (isDenoApplicable == 1)
                {
                    //Fetch and insert denomination
                    DataRow[] posBillMOPDenoRows
                        = posBillMOPDenos.Select("POSBillMOPId = " + posBillMOPId);

                    // Denominations are matched by the pre-insert id, with no sort order, and
                    // skipped when DenoAmt is zero or null. They are saved under the new MOP id
                    // with the row's session id, and NoOfUnit and DenoAmt default to 0 when null.
                    foreach (DataRow posBillMOPDenoRow in posBillMOPDenoRows)
                    {
                        if (DBValueToCLRConverter.ToDecimal(posBillMOPDenoRow["DenoAmt"], 0) == 0)
                        {
                            continue;
                        }
                        procedureName = "spPOSBillMOPDenoIns";
                        dbCommand = POSDB.GetStoredProcCommand(procedureName);
                        POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
                        POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, posSessionId);
                        POSDB.AddInParameter(dbCommand, "POSBillMOPId", DbType.Int32, newPOSBillMOPId);
                        POSDB.AddInParameter(dbCommand, "DenoNo", DbType.String, posBillMOPDenoRow["DenoNo"]);
                        POSDB.AddInParameter(dbCommand, "Description", DbType.String, posBillMOPDenoRow["Description"]);
                        POSDB.AddInParameter(dbCommand, "PerUnitValue", DbType.Decimal, posBillMOPDenoRow["PerUnitValue"]);
                        POSDB.AddInParameter(dbCommand, "NoOfUnit", DbType.Int32, DBValueToCLRConverter.ToInt(posBillMOPDenoRow["NoOfUnit"], 0));
                        POSDB.AddInParameter(dbCommand, "DenoAmt", DbType.Decimal, DBValueToCLRConverter.ToDecimal(posBillMOPDenoRow["DenoAmt"], 0));
                        // For a database null, ToString on the column gives an empty string before
                        // ConvertString is applied.
                        POSDB.AddInParameter(dbCommand, "GVleavesId", DbType.String, CLRToDBValueConverter.ConvertString(posBillMOPDenoRow["GVLeavesId"].ToString()));
                        POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

                        POSDB.ExecuteNonQuery(dbCommand);
                    }
                }
            }
        }

        public DataSet GetCreditNotes(string globalPOSBillCNIds)
        {
            // Reads v_BillCN rows on the local database for a comma-separated list of
            // GlobalPOSBillCNId values, using the same parameter helper as GetGlobalCN_Web.
            DbCommand dbCommand = CreateIdListCommand(POSDB, "select * from v_BillCN where GlobalPOSBillCNId in ({0})", globalPOSBillCNIds);

            return POSDB.ExecuteDataSet(dbCommand);
        }

        private static DbCommand CreateIdListCommand(Database db, string sqlFormat, string ids)
        {
            List<string> values = new List<string>();
            // A null or empty list leaves values empty, so {0} is replaced with nothing and the
            // command carries no parameters.
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string part in ids.Split(','))
                {
                    string value = part.Trim();
                    // Each piece is trimmed. A piece wrapped in single quotes loses them, and
                    // doubled quotes inside become one, so quoted and bare ids are both accepted.
                    // Splitting happens first, so a comma inside a quoted id still splits it.
                    // Pieces left empty are dropped.
                    if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
                        value = value.Substring(1, value.Length - 2).Replace("''", "'");
                    if (value.Length > 0)
                        values.Add(value);
                }
            }

            string[] names = new string[values.Count];
            for (int i = 0; i < values.Count; i++)
                names[i] = "@GlobalPOSBillCNId" + i;

            // The names appear in the SQL with @ but are given to AddInParameter without it, the
            // same way the other text commands in this class name parameters such as CardNo.
            DbCommand dbCommand = db.GetSqlStringCommand(string.Format(sqlFormat, string.Join(", ", names)));
            for (int i = 0; i < values.Count; i++)
                db.AddInParameter(dbCommand, "GlobalPOSBillCNId" + i, DbType.String, values[i]);

            return dbCommand;
        }

        /// <summary>
        /// Sends all rows of globalCNs as one table-valued parameter to spGlobalPOSBillCNUpdBatch
        /// on the web database, with the lock CUID, user, last bill id, bill type "DEPREFBILL" and
        /// terminal. It runs in one RequiresNew transaction on a single connection. The DataTable's
        /// columns must match the table type the procedure expects.
        /// </summary>
        public void UpdateGlobalCNAdjustmentInfoInWeb(DepRefBillCollection.GlobalDepRefBillCNDataTable globalCNs, string storeCUID, int? lastBillId, string userName, string terminal)
        {
            DbConnection con = null;

            DbCommand dbCommand = null;

            SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

            try
            {
            using (TransactionScope trans = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
            {
                con = webdb.CreateConnection();

                if (con.State != ConnectionState.Open)
                    con.Open();

                string procedureName = "spGlobalPOSBillCNUpdBatch";

                dbCommand = webdb.GetStoredProcCommand(procedureName);

                // SqlDbType.Structured passes the DataTable as a table-valued parameter in one
                // round trip, instead of one call per row.
                webdb.AddInParameter(dbCommand, "TableVar", SqlDbType.Structured, globalCNs);
                webdb.AddInParameter(dbCommand, "LockedCUID", DbType.String, storeCUID);
                webdb.AddInParameter(dbCommand, "LockedBy", DbType.String, userName);
                webdb.AddInParameter(dbCommand, "LastBillIdWhenLocked", DbType.Int32, lastBillId);
                webdb.AddInParameter(dbCommand, "LastBillTypeWhenLocked", DbType.String, "DEPREFBILL");
                webdb.AddInParameter(dbCommand, "LockedTerminal", DbType.String, terminal);

                dbCommand.CommandTimeout = _commandTimeout;

                dbCommand.Connection = con;

                dbCommand.ExecuteNonQuery();

                trans.Complete();

            }
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }
        }
        public DataSet GetLastBillInCurrentTerminal(int terminalId)
        {
            // The "top 1" in the column list, together with BillDate descending, returns the
            // terminal's latest bill as one row with POSDepRefBillId and BillNo. A terminal with
            // no bills returns no rows.
            return GetDataSet("v_POSDepRefBill", new ColumnList("top 1 POSDepRefBillId, BillNo"), new FilterCriteria("TerminalId=" + terminalId), new SortOrder("BillDate desc"));
        }

        /// <summary>
        /// Stores the OTP as received on one POSBillCN row. A null value is written as an empty
        /// string.
        /// </summary>
        public void SaveOTPinPOSBillCN(int posBillCNId,string encryptedOTP)
        {
            DbCommand dbCommand = POSDB.GetSqlStringCommand("UPDATE POSBillCN SET OTPCode = @OTPCode WHERE ID = @ID");
            POSDB.AddInParameter(dbCommand, "OTPCode", DbType.String, encryptedOTP ?? string.Empty);
            POSDB.AddInParameter(dbCommand, "ID", DbType.Int32, posBillCNId);
            POSDB.ExecuteNonQuery(dbCommand);
        }
        #endregion

    }
}
