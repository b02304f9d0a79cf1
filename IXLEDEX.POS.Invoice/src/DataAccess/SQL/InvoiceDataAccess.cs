/*
 * Reads point-of-sale data such as bills, sessions, settlements, customers, items, modes of
 * payment and loyalty cards for the IInvoiceDataAccess contract, and copies loyalty card data down
 * from a web database. Most readers pass a view or table name, with the caller's column list,
 * filter and sort, to the inherited GetDataSet, so the shape of the result is set by the caller. A
 * few methods build their SQL inline instead, through the raw-SQL GetDataSet overload or through
 * an Enterprise Library SqlDatabase opened on AppContext.ConnectionString or
 * AppContext.WebConnectionString. DownloadCardFromWeb runs one stored procedure on the web
 * database and then writes its four result tables into local loyalty tables inside a single
 * TransactionScope. It decides between insert and update by first looking each key up with the
 * class's own Get methods.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    /// <summary>
    /// Data Access Class for the InvoiceDataAccess. This class is the class to implement
    /// the IInvoiceDataAccess and define all contract mentioned in the Interface.
    /// </summary>
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        /// <summary>
        /// Command timeout read from configuration when the object is built; the constructor leaves
        /// it at 300 when the setting is missing or empty.
        /// </summary>
        private int _commandTimeout = 0;
        /// <summary>
        /// Reads the CommandTimeout entry from AppContext.AppSettings. An empty or missing value
        /// becomes 300 directly. Any other text is converted with 300 as the fallback, so the field
        /// is set on every path.
        /// </summary>
        public InvoiceDataAccess()
        {
            string strCommandTimeOut = AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;

            // The empty check comes first so that a blank setting never reaches the converter.
            if (!string.IsNullOrEmpty(strCommandTimeOut))
                _commandTimeout = DBValueToCLRConverter.ToInt(strCommandTimeOut, 300);
            else
                _commandTimeout = 300;
        }

        /// <summary>
        /// Like most readers here, this passes the caller's column list, filter and sort straight
        /// through, so a null filter reads the whole view.
        /// </summary>
        public DataSet GetSalesPersonInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_SalesPerson", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetCustomerInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Customer", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Session rows from v_POSSession; GetBelroZaMOPCount and GetBelroZaMOPDet take the session
        /// id as a plain int.
        /// </summary>
        public DataSet GetPOSSessionInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSSession", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Reads the same view, v_POSStlm, as GetSettlementData and IsDateSettled, with the
        /// caller's own criteria.
        /// </summary>
        public DataSet GetPOSSettlementInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetUserInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AppUser", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Terminal", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetStockPointInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_StockPoint", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetInvoiceDiscountInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Discount", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Bill headers come from v_POSBill; their item, mode-of-payment and denomination rows are
        /// read separately through the three methods below.
        /// </summary>
        public DataSet GetInvoice(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_POSBill", columnsToFetch, criteria, order);
        }

        public DataSet GetPOSBillItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillItem", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPOSBillMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillMOP", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPOSBillMOPDeno(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillMOPDeno", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Held bills are read from their own views, v_POSBillHold and v_POSBillItemHold, not from
        /// the posted bill views.
        /// </summary>
        public DataSet RecallHeldInvoice(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillHold", columnsToFetch, criteria, sortOrder);
        }

        public DataSet RecallHeldInvoiceItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillItemHold", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetMOPInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_MOP", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetCurrencyInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Currency", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// GetScalar returns a single value from v_VAT, so the criteria should narrow it to one
        /// rate. A null result, or one that cannot be converted, is handed to the converter with
        /// 0.00m as the default, which reads as a zero tax percent.
        /// </summary>
        public decimal GetTaxPercent(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            object value = GetScalar("v_VAT", columnsToFetch, criteria, sortOrder);
            return DBValueToCLRConverter.ToDecimal(value, 0.00m);
        }

        /// <summary>
        /// Same view as GetPOSSettlementInfo; both take the caller's criteria unchanged.
        /// </summary>
        public DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Reads credit note adjustments from the view v_POSBillCNAdj.
        /// </summary>
        public DataSet GetAdjustedCNR(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillCNAdj", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Reads the POSBillCN table directly rather than a v_ view.
        /// </summary>
        public DataSet GetPOSBillCN(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder) {
            return GetDataSet("POSBillCN", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// This function checks whether the passed date has been settled or not.
        /// </summary>
        /// <param name="dateToCheck"></param>
        /// <returns></returns>
        public bool IsDateSettled(DateTime dateToCheck)
        {
            // Builds the StlmFor equality filter for the given date through Utilities. The last
            // argument is passed as false.
            string dateFilter = Utilities.CreateSQLDateFilter("StlmFor", "=", dateToCheck, false);
            // Status 'O' rows are excluded, so only settlements with some other status count. For
            // example, a single row for the date with Status 'O' makes the method return false.
            string filter = "Status != 'O' and " + dateFilter;
            // Null columns and sort are passed, so every column of each matching v_POSStlm row is
            // fetched only to be counted.
            DataSet data = GetDataSet("v_POSStlm", null, new FilterCriteria(filter), null);

            //If any record found then return true;
            return (data.Tables[0].Rows.Count > 0);
        }

        /// <summary>
        /// Item master rows come from v_Item. GetTotalItemCount counts the Item table instead.
        /// </summary>
        public DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPOSBillReprintAudit(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reprint audit rows are read from the POSReprintBillAudit table, not from a view.
            return GetDataSet("POSReprintBillAudit", columnsToFetch, criteria, sortOrder);
        }


        /// <summary>
        /// Counts items with a literal SQL statement through the raw-SQL GetDataSet overload.
        /// count(ItemID) skips rows whose ItemID is null.
        /// </summary>
        public int GetTotalItemCount()
        {
            DataSet data = GetDataSet("select count(ItemID) ItemCount from Item");

            // An aggregate query without GROUP BY yields one row, but an empty result is still
            // mapped to 0 before row 0 is read.
            if (data.Tables[0].Rows.Count == 0) return 0;

            // The count column is aliased ItemCount in the query, and that alias is the name read
            // here.
            return DBValueToCLRConverter.ToInt(data.Tables[0].Rows[0]["ItemCount"], 0);
        }
        #region CBS TP 21

        /// <summary>
        /// To fetch the cards by applying the filter criteria
        /// </summary>
        /// <param name="columnList">List of columns in the result set</param>
        /// <param name="filterCriteria">Filter to get the records to be fetched</param>
        /// <param name="sortOrder">List of sort columns to sort the result</param>
        /// <returns></returns>
        public DataSet GetCards(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            // Loyalty cards come from v_LPCard. DownloadCardFromWeb checks for existing cards
            // through GetLPCards instead.
            DataSet dataSet = GetDataSet("v_LPCard", columnList, filterCriteria, sortOrder);
            return dataSet;
        }
        /// <summary>
        /// To fetch the number of price for an item till date.
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        public DataSet GetNumberOfApplicablePrices(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Returns the matching ItemPrice rows rather than a number, so the caller counts the
            // rows itself.
            return GetDataSet("ItemPrice", columns, criteria, sortOrder);
        }
        #endregion

        #region CBS TP 09
        /// <summary>
        /// Function for fetching BelroZaMOP list
        /// </summary>
        /// <returns></returns>
        public DataSet GetPayMOP(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads v_BelroZaMOP. The two methods below add the count and closing-amount details
            // for one session.
            return GetDataSet("v_BelroZaMOP", columns, criteria, sortOrder);
        }

        /// <summary>
        /// The session id is an int joined into the SQL text. PerUnitValue, NoOfUnit and
        /// CountAmount come back renamed as Denomination, Quantity and Amount, so callers read
        /// those names.
        /// </summary>
        public DataSet GetBelroZaMOPCount(int posSessionId)
        {
            // Only counts tied to BelroZaMOP rows with Source 'Closing' for the given session are
            // returned.
            return GetDataSet((@"Select MOPId,BelroZaMOPId, PerUnitValue as Denomination,NoOfUnit as Quantity,CountAmount as Amount, Remarks from v_BelroZaMOPCount where BelroZaMOPId in " +
           "(select BelroZaMOPId from v_POSPaymop where POSSessionId = " + posSessionId + " and Source = 'Closing')"));
        }

        /// <summary>
        /// The join is wrapped in the derived table pospaymopdet so that the outer WHERE and ORDER
        /// BY can use the aliased columns. The MOPName and BelroZaMOPId names in the result come
        /// from the aliases m.Name and pm.Id.
        /// </summary>
        public DataSet GetBelroZaMOPDet(int posSessionId)
        {
            // The left join keeps every MOP even when the session has no closing amount for it;
            // Amount and BelroZaMOPId are then null. Only the CSH, GVH and VCH types that are not
            // extinct and do not allow negative tender are listed, in display order.
            return GetDataSet(@"select * from (select m.MOPId, m.Name MOPName, m.ShortCode,m.AllowNegativeTender, m.Type, m.CurrencyId, m.DisplayOrder, m.IsCountApplicable, pm.Amount Amount, pm.Id BelroZaMOPId, m.IsExtinct from" +
                " MOP m left outer join BelroZaMOP pm on m.MOPId = pm.MOPId and  pm.POSSessionId = " + posSessionId + " and pm.Source = 'Closing' and m.AllowNegativeTender = 0)" +
                " pospaymopdet where pospaymopdet.Type in('CSH','GVH','VCH') and pospaymopdet.IsExtinct = 0 and pospaymopdet.AllowNegativeTender = 0 order by pospaymopdet.DisplayOrder");
        }


        #endregion

        //This function is used to get total cash transaction done on a day against a customerId.
        public decimal GetBelroZaAmtDay(string customerId, DateTime billDate)
        {
            // Starts at zero and is overwritten only from the query result.
            decimal DayAmt;
            DayAmt = 0;

            // A new SqlDatabase on the main connection string is opened for this call instead of
            // going through the inherited GetDataSet, so that a named parameter can be bound.
            SqlDatabase objSqlDb = new SqlDatabase(AppContext.ConnectionString);

            // Sums the base amount of cash (CSH) payment rows dated billDate from the three bill
            // sources. Negative base amounts are excluded. For rows of 500, 200 and -100, the
            // result is 700. isnull turns an empty sum into 0. The date is formatted as yyyy-MM-dd
            // and compared with BillDate cast to date, so the time of day is ignored.
            string qry = string.Format(" select isnull(sum(m.BaseAmt),0) sumofbaseamountofposbillmop " +
            " from  POSBillMOP m left outer join POSBill b on m.POSBillId = b.Id " +
            " left outer join POSDepRefBill r on m.POSBillId = r.Id " +
            " left outer join POSGVBill g on m.POSBillId = g.Id " +
            " where (m.PaymentSource = 'POSDepRefBill' or m.PaymentSource = 'POSBill' or m.PaymentSource = 'POSGVBill') " +
            " and m.MOPType = 'CSH' and cast(m.BillDate as date) = '{0}' " +
            " and(b.CustomerId = @CustomerId or r.CustomerId = @CustomerId or g.CustomerId = @CustomerId) " +
            " and isnull(m.BaseAmt,0) > = 0 ",
            billDate.ToString("yyyy-MM-dd"));

            // The customer id is bound as the @CustomerId parameter, which the query uses three
            // times, once for each joined bill table.
            DbCommand cmd = objSqlDb.GetSqlStringCommand(qry);
            // A null customer id is sent as an empty string, so the query still runs and matches
            // only rows whose customer id is empty.
            objSqlDb.AddInParameter(cmd, "CustomerId", DbType.String, customerId ?? string.Empty);
            DataSet ds = objSqlDb.ExecuteDataSet(cmd);

            // An aggregate without GROUP BY returns one row, so the total is normally read from
            // row 0.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Convert.ToDecimal works here because isnull in the query keeps the column from
                // being DBNull.
                DayAmt = Convert.ToDecimal(ds.Tables[0].Rows[0]["sumofbaseamountofposbillmop"]);
                return DayAmt;
            }
            else
                return 0;
        }

        /// <summary>
        /// Bill mop data for sales return posting
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="criteria"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public DataSet GetBillMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads the POSBillMOP table directly, not the v_POSBillMOP view used by
            // GetPOSBillMOP.
            return GetDataSet("POSBillMOP", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Fetches the Data version of GV Leaves from WebDB
        /// </summary>
        /// <param name="gvLeavesId"></param>
        /// <returns></returns>
        public long GetDataVersionOfGifVoucher(string gvLeavesId)
        {
            // Stays 0 when the voucher leaf is not found.
            long dataVersion = 0;
            DataSet ds = null;

            // Runs against the web connection string, not the local one.
            SqlDatabase objSqlDb = new SqlDatabase(AppContext.WebConnectionString);
            string qry = @"select DataVersion from v_GVLeaves where gvLeavesId = @GVLeavesId";
            DbCommand cmd = objSqlDb.GetSqlStringCommand(qry);
            // A null id is bound as DBNull.Value. An equality test against NULL matches no row, so
            // the method then returns 0.
            objSqlDb.AddInParameter(cmd, "GVLeavesId", DbType.String, (object)gvLeavesId ?? DBNull.Value);
            ds = objSqlDb.ExecuteDataSet(cmd);

            // A missing leaf returns 0, the same value the converter falls back to for a null
            // DataVersion.
            if (ds.Tables[0].Rows.Count == 0) return 0;

            dataVersion = DBValueToCLRConverter.ToInt64(ds.Tables[0].Rows[0]["DataVersion"], 0L);

            return dataVersion;
        }


        /// <summary>
        /// Copies one loyalty card and its related benefit data from the web database into local
        /// tables. The stored procedure must return at least four tables: 0 holds card rows, 1
        /// holds card-benefit links, 2 holds benefits and 3 holds benefit exception details. Tables
        /// 2 and 3 are written first, then cards, then card benefits, all inside one transaction
        /// scope.
        /// </summary>
        public void DownloadCardFromWeb(Database WebDB, string cardNo)
        {
            string spName = "spGetLPCardAndRelatedInfo";

            // The stored procedure is executed and fully read into a DataSet before the scope is
            // opened, so the web read is not part of the local transaction.
            DbCommand cmd = WebDB.GetStoredProcCommand(spName);
            WebDB.AddInParameter(cmd, "CardNo", DbType.String, cardNo);
            DataSet ds = WebDB.ExecuteDataSet(cmd);
            // If an exception escapes before Complete is called, disposing the scope leaves the
            // transaction uncommitted, so the local writes roll back as a group.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                // Benefit rows are upserted before the exception details in table 3 are inserted.
                // The per-benefit delete below depends on this order.
                if (ds.Tables[2].Rows.Count > 0)
                {
                    string benefitId = string.Empty;
                    string benefit = string.Empty;
                    string mode = string.Empty;
                    string desc = string.Empty;

                    // These values are declared outside the loop; each row assigns the fields for
                    // its own mode and clears those of the other mode.
                    decimal? dis = null;
                    decimal? PntAmountSpend = null;
                    decimal? PntPointEarned = null;
                    decimal? PntPointRedeem = null;
                    decimal? PntAmountReward = null;

                    // Promo-item applicability is read as an int; a null value becomes 0.
                    int ISAPPLICABLEFORPROMOITEM = 0;

                    foreach (DataRow row in ds.Tables[2].Rows)
                    {

                        benefitId = DBValueToCLRConverter.ToString(row["LPBenefitId"], "");
                        benefit = DBValueToCLRConverter.ToString(row["Benefit"], "");
                        desc = DBValueToCLRConverter.ToString(row["DESCRIPTION"], "");
                        ISAPPLICABLEFORPROMOITEM = DBValueToCLRConverter.ToInt(row["ISAPPLICABLEFORPROMOITEM"], 0);

                        // The comparison is exact, so any value other than "D", including a null
                        // mode read as an empty string, takes the point branch and stores mode
                        // "P".
                        if (DBValueToCLRConverter.ToString(row["Mode"], "") == "D")
                        {
                            mode = "D";
                            dis = DBValueToCLRConverter.ToNullableDecimal(row["DISFACTOR"]);
                            PntAmountSpend = null;
                            PntPointEarned = null;
                            PntPointRedeem = null;
                            PntAmountReward = null;
                        }
                        else //Point Mode
                        {
                            mode = "P";
                            dis = null;
                            PntAmountSpend = DBValueToCLRConverter.ToNullableDecimal(row["PntAmountSpend"]);
                            PntPointEarned = DBValueToCLRConverter.ToNullableDecimal(row["PntPointEarned"]);
                            PntPointRedeem = DBValueToCLRConverter.ToNullableDecimal(row["PntPointRedeem"]);
                            PntAmountReward = DBValueToCLRConverter.ToNullableDecimal(row["PntAmountReward"]);
                        }

                        // Insert or update is chosen by looking the benefit up locally first. A
                        // benefit id repeated within table 2 is inserted once and then updated.
                        if (GetLPBenefit(benefitId).Tables[0].Rows.Count == 0)
                            InsertLPBenefit(benefitId, benefit, mode, desc, dis, PntAmountSpend, PntPointEarned, PntPointRedeem, PntAmountReward, ISAPPLICABLEFORPROMOITEM);
                        else
                            UpdateLPBenefit(benefitId, benefit, mode, desc, dis, PntAmountSpend, PntPointEarned, PntPointRedeem, PntAmountReward, ISAPPLICABLEFORPROMOITEM);

                        // Clears the benefit's existing exception details, so the rows inserted
                        // from table 3 replace the old set rather than adding to it.
                        DeleteBenefitExceptionDetail(benefitId);
                    }
                }

                // Exception details are inserted without an existence check, which relies on the
                // deletes done for their benefits in the loop above.
                if (ds.Tables[3].Rows.Count > 0)
                {
                    string benefitExpId = string.Empty,
                        benefitId = string.Empty,
                        div = string.Empty,
                        sec = string.Empty,
                        dept = string.Empty,
                        article = string.Empty,
                        cat1 = string.Empty,
                        cat2 = string.Empty,
                        cat3 = string.Empty,
                        cat4 = string.Empty,
                        cat5 = string.Empty,
                        cat6 = string.Empty;

                    // Unlike in table 2, the discount and point values here are read from every
                    // row whatever its mode, and null stays null.
                    decimal? dis = null;
                    decimal? PntAmountSpend = null;
                    decimal? PntPointEarned = null;

                    foreach (DataRow row in ds.Tables[3].Rows)
                    {
                        benefitExpId = DBValueToCLRConverter.ToString(row["LPBENEFITEXPDETAILID"], "");
                        benefitId = DBValueToCLRConverter.ToString(row["LPBENEFITID"], "");
                        div = DBValueToCLRConverter.ToString(row["DIVISION"], "");
                        sec = DBValueToCLRConverter.ToString(row["SECTION"], "");
                        dept = DBValueToCLRConverter.ToString(row["DEPARTMENT"], "");
                        article = DBValueToCLRConverter.ToString(row["ARTICLE"], "");
                        cat1 = DBValueToCLRConverter.ToString(row["CAT1"], "");
                        cat2 = DBValueToCLRConverter.ToString(row["CAT2"], "");
                        cat3 = DBValueToCLRConverter.ToString(row["CAT3"], "");
                        cat4 = DBValueToCLRConverter.ToString(row["CAT4"], "");
                        cat5 = DBValueToCLRConverter.ToString(row["CAT5"], "");
                        cat6 = DBValueToCLRConverter.ToString(row["CAT6"], "");
                        dis = DBValueToCLRConverter.ToNullableDecimal(row["DISFACTOR"]);
                        PntAmountSpend = DBValueToCLRConverter.ToNullableDecimal(row["PNTAMOUNTSPEND"]);
                        PntPointEarned = DBValueToCLRConverter.ToNullableDecimal(row["PNTPOINTEARNED"]);

                        // Six further string arguments are passed as empty strings, followed by
                        // the discount and point values.
                        InsertBenefitExceptionDetail(benefitExpId, benefitId, div, sec, dept, article, cat1, cat2, cat3, cat4, cat5, cat6,
                            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                            dis, PntAmountSpend, PntPointEarned);
                    }
                }

                // These variables are reused by each card row in the loop below.
                string lpCardNo = String.Empty,
                    action = String.Empty,
                    salutation = String.Empty,
                    fName = String.Empty,
                    mName = String.Empty,
                    lName = String.Empty,
                    profession = String.Empty,
                    religion = String.Empty,
                    gender = String.Empty,
                    spouse = String.Empty,
                    address = String.Empty,
                    district = String.Empty,
                    city = String.Empty,
                    pin = String.Empty,
                    state = String.Empty,
                    country = String.Empty,
                    phone1 = String.Empty,
                    phone2 = String.Empty,
                    mobile = String.Empty,
                    email = String.Empty,
                    remarks = string.Empty;

                int? validityInMonths = null;

                int? seq = null;
                DateTime? dtDob = null;
                DateTime? dtDoa = null;
                DateTime? dtMemberSince = null;
                DateTime? dtValidUpTo = null;
                int ReceiveMessage = 0;
                string PrefCommunicationMode = string.Empty;

                // Table 0 has no row-count check; an empty table simply skips the loop. Action is
                // set to "I" for every row, including rows that end up updating an existing card.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    lpCardNo = DBValueToCLRConverter.ToString(row["cardno"], "");
                    seq = DBValueToCLRConverter.ToNullableInt(row["seq"]);
                    action = "I";
                    salutation = DBValueToCLRConverter.ToString(row["salutation"], "");
                    fName = DBValueToCLRConverter.ToString(row["fname"], "");
                    mName = DBValueToCLRConverter.ToString(row["mname"], "");
                    lName = DBValueToCLRConverter.ToString(row["lname"], "");
                    profession = DBValueToCLRConverter.ToString(row["profession"], "");
                    religion = DBValueToCLRConverter.ToString(row["religion"], "");
                    gender = DBValueToCLRConverter.ToString(row["gender"], "");
                    dtDob = DBValueToCLRConverter.ToNullableDateTime(row["DOB"]);
                    spouse = DBValueToCLRConverter.ToString(row["spouseName"], "");
                    dtDoa = DBValueToCLRConverter.ToNullableDateTime(row["DOA"]);
                    address = DBValueToCLRConverter.ToString(row["address"], "");
                    district = DBValueToCLRConverter.ToString(row["district"], "");
                    city = DBValueToCLRConverter.ToString(row["city"], "");
                    pin = DBValueToCLRConverter.ToString(row["pin"], "");
                    state = DBValueToCLRConverter.ToString(row["state"], "");
                    country = DBValueToCLRConverter.ToString(row["country"], "");
                    phone1 = DBValueToCLRConverter.ToString(row["phone1"], "");
                    phone2 = DBValueToCLRConverter.ToString(row["phone2"], "");
                    mobile = DBValueToCLRConverter.ToString(row["mobile"], "");
                    email = DBValueToCLRConverter.ToString(row["email"], "");
                    dtMemberSince = DBValueToCLRConverter.ToNullableDateTime(row["memberSince"]);
                    validityInMonths = DBValueToCLRConverter.ToNullableInt(row["validityinmonths"]);
                    dtValidUpTo = DBValueToCLRConverter.ToNullableDateTime(row["validupto"]);
                    remarks = DBValueToCLRConverter.ToString(row["Remarks"], "");
                    ReceiveMessage = DBValueToCLRConverter.ToInt(row["ReceiveMessage"], 0);
                    PrefCommunicationMode = DBValueToCLRConverter.ToString(row["PrefCommunicationmode"], "");
                    // An existing local card found by its card number is updated with the full
                    // row; otherwise the card is inserted.
                    if (GetLPCards(lpCardNo).Tables[0].Rows.Count == 0)
                        InsertLPCard(lpCardNo, seq, salutation, action, fName, mName, lName, profession, religion, gender, dtDob, spouse, dtDoa, address, district, city, pin, state,
                            country, phone1, phone2, mobile, email, dtMemberSince, validityInMonths, dtValidUpTo, remarks, ReceiveMessage, PrefCommunicationMode);
                    else
                        UpdateLPCard(lpCardNo, seq, salutation, action, fName, mName, lName, profession, religion, gender, dtDob, spouse, dtDoa, address, district, city, pin, state,
                            country, phone1, phone2, mobile, email, dtMemberSince, validityInMonths, dtValidUpTo, remarks, ReceiveMessage, PrefCommunicationMode);
                }

                // Card-benefit links from table 1 are always inserted; no existence check is made
                // first.
                string lpBenefitCardId = String.Empty;
                string lpBenefitId = String.Empty;
                int isActive = 0;
                // When a row's EffectiveFrom is null, the current application date is used
                // instead.
                DateTime effectiveFrom = AppContext.CurrentDate;
                DateTime? validUpto = null;
                foreach (DataRow row in ds.Tables[1].Rows)
                {
                    lpBenefitId = DBValueToCLRConverter.ToString(row["LPBenefitId"], "");
                    lpBenefitCardId = DBValueToCLRConverter.ToString(row["LPCardBenefitDetailId"], "");
                    effectiveFrom = DBValueToCLRConverter.ToDateTime(row["EffectiveFrom"], AppContext.CurrentDate);
                    validUpto = DBValueToCLRConverter.ToNullableDateTime(row["ValidUpto"]);
                    isActive = DBValueToCLRConverter.ToInt(row["IsActive"], 0);
                    // The card number passed to the method is used for every link, not a card
                    // number read from the row.
                    InsertLPCardBenefit(cardNo, lpBenefitId, lpBenefitCardId, effectiveFrom, validUpto, isActive);
                }
                // Marks the scope as complete so that all of the benefit, exception, card and link
                // writes commit together when the scope is disposed.
                scope.Complete();
            }
        }
    }
}
