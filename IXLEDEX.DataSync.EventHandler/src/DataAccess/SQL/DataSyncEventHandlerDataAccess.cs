/*
 * Reads master and lookup data for a data-sync event handler and marks synced records as extinct
 * in the store database. Most read methods pass a view name and a text filter to LoggedGetDataSet.
 * String values in those filters are escaped by QuoteSqlValue, and integers are concatenated as
 * they are. The constructor resolves the logger, builds WebDB, queries the SYSTEM user id and
 * reads the command timeout, so a database query runs as soon as an instance is created. The write
 * methods in the NP_SYNC_EVENT_HANDLER region build commands on POSDB and run them through
 * RunLoggedExecuteNonQuery_Local. ExtinctCurrency depends on the user id cached by the
 * constructor.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using System.Threading;
using ThreadState = System.Threading.ThreadState;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using Common.Types.DataSync;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess :
        DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {
        /// <summary>
        /// Logger resolved from the Unity container when the object is constructed.
        /// </summary>
        private ILogger _logger = null;
        /// <summary>
        /// Database object built from the web connection string. It is separate from POSDB, which
        /// the write methods use.
        /// </summary>
        SqlDatabase WebDB = null;
        /// <summary>
        /// Id of the user named SYSTEM, read once in the constructor. It is 0 when the lookup
        /// returns nothing convertible. Only ExtinctCurrency sends it, as LastModifiedById.
        /// </summary>
        int _systemUserId;
        private const int SQLServerBufferLength = 1024;
        /// <summary>
        /// Command timeout in seconds from app settings. It defaults to 300, the five minutes named
        /// in the constructor comments.
        /// </summary>
        int _commandTimeout;

        /// <summary>
        /// The steps run in a fixed order: logger, web database, SYSTEM user lookup, timeout. The
        /// user lookup issues a query, so the database must be reachable before any method of this
        /// class can be used.
        /// </summary>
        public DataSyncEventHandlerDataAccess()
            : base()
        {
            _logger = Unity.Instance.Resolve<ILogger>();

            //initialize database instance
            string connectionString = AppContext.WebConnectionString;

            // initialize database
            WebDB = new SqlDatabase(connectionString);

            _systemUserId = GetSystemUserId();

            // Reads the CommandTimeout entry from the common settings. Example: a value of "120"
            // gives 120, and an empty value takes the else branch and gives 300. Otherwise 300 is
            // passed to ToInt as its default.
            var commandTimeoutValue = AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            if (!string.IsNullOrEmpty(commandTimeoutValue))
                _commandTimeout = commandTimeoutValue.ToInt(300); //default value to 5 mins
            else
                _commandTimeout = 300; //default value to 5 mins
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal. Example:
        /// O'Neil becomes O''Neil. Null stays null, and C# string concatenation turns null into
        /// empty text, so a null id produces a filter such as DiscountId=''.
        /// </summary>
        private static string QuoteSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private int GetSystemUserId()
        {
           // Selects UserId from v_AppUser for the row whose UserName is SYSTEM. The criteria text
           // is fixed, so no quoting is needed.
           object systemUserIdValue = GetScalar("v_AppUser", new ColumnList("UserId"), new FilterCriteria("UserName='SYSTEM'"), null);

           // Converts the scalar to int with 0 as the fallback, which covers the case where no
           // SYSTEM row exists.
           return DBValueToCLRConverter.ToInt(systemUserIdValue, 0);
        }
        /// <summary>
        /// Trims and uppercases the name before quoting, so matching is against the uppercased
        /// form. Calling Trim on a null userName throws NullReferenceException. This reads the
        /// AppUser table by Name, not the v_AppUser view.
        /// </summary>
        private DataSet GetUser(string userName)
        {
            string query = "SELECT * FROM AppUser" +
                            " WHERE Name = '" + QuoteSqlValue(userName.Trim().ToUpper()) + "'";

            return DataSetFromSQLQuery(query);
        }
        /// <summary>
        /// Follows the pattern most single-row readers below use: view name, no column list, a
        /// quoted equality filter and no sort order. An id with a quote in it is escaped instead of
        /// ending the literal.
        /// </summary>
        public DataSet GetCity(string cityName)
        {
            return LoggedGetDataSet("v_city"
                            , null
                            , new FilterCriteria("city ='" + QuoteSqlValue(cityName) + "'")
                            , null
                            );

        }
        private DataSet GetDiscount(string id)
        {
            return LoggedGetDataSet("v_discount"
                            , null
                            , new FilterCriteria("DiscountId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        private DataSet GetMOP(string id)
        {
            return LoggedGetDataSet("v_mop"
                            , null
                            , new FilterCriteria("MOPId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }

        /// <summary>
        /// The id is an int and goes into the filter unquoted, since an integer can't carry a
        /// quote. Example: 7 gives "SmsGatewayId= 7".
        /// </summary>
        private DataSet GetPosSmsGateway(int id)
        {
            return LoggedGetDataSet("V_PosSmsGateway"
                            , null
                            , new FilterCriteria("SmsGatewayId= " + id + "")
                            , null
                            );
        }

        private DataSet GetDOCScheme(string id)
        {
            return LoggedGetDataSet("v_DocScheme"
                            , null
                            , new FilterCriteria("DocSchemeId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        private DataSet GetCurrency(string id)
        {
            return LoggedGetDataSet("v_Currency"
                            , null
                            , new FilterCriteria("CurrencyId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        private DataSet GetVAT(string id)
        {
            return LoggedGetDataSet("v_VAT"
                            , null
                            , new FilterCriteria("VATId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        private DataSet GetOtherTax(string id)
        {
            return LoggedGetDataSet("v_OtherTax"
                            , null
                            , new FilterCriteria("TaxId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        /// <summary>
        /// Passing null for columns, filter and order reads the whole v_StoreReplnSource view. The
        /// string overload further down reads the StoreReplnSource table instead.
        /// </summary>
        public DataSet GetReplenishmentSource()
        {
            return LoggedGetDataSet("v_StoreReplnSource"
                            , null
                            , null
                            , null
                            );
        }
        public DataSet GetUsers()
        {
            return LoggedGetDataSet("v_Appuser"
                            , null
                            , null
                            , null
                            );
        }
        /// <summary>
        /// The integer id is appended unquoted, as in GetPosSmsGateway.
        /// </summary>
        private DataSet GetDayStlmAcctParameter(int daystlmParamAccID)
        {
            return LoggedGetDataSet("v_DayStlmParamACC"
                            , null
                            , new FilterCriteria("DayStlmParamAccID=" + daystlmParamAccID + "")
                            , null
                            );
        }
        /// <summary>
        /// Same unquoted integer filter, on the OTH parameter view.
        /// </summary>
        private DataSet GetDayStlmOthrParameter(int daystlmParamOTHID)
        {
            return LoggedGetDataSet("v_DayStlmParamOTH"
                            , null
                            , new FilterCriteria("DayStlmParamOTHID=" + daystlmParamOTHID + "")
                            , null
                            );
        }
        /// <summary>
        /// The promo readers come in pairs: a filtered version for one id and an All version that
        /// passes no filter and returns the whole view.
        /// </summary>
        private DataSet GetPromoApplicable(string promoApplicableId)
        {
            return LoggedGetDataSet("v_PromoApplicable"
                            , null
                            , new FilterCriteria("PromoApplicableId='" + QuoteSqlValue(promoApplicableId) + "'")
                            , null
                            );
        }
        private DataSet GetAllPromoApplicable()
        {
            return LoggedGetDataSet("v_PromoApplicable"
                            , null
                            , null
                            , null
                            );
        }

        private DataSet GetPromoMasterData(string promoMasterId)
        {
            return LoggedGetDataSet("v_PromoMaster"
                            , null
                            , new FilterCriteria("PromoMasterId='" + QuoteSqlValue(promoMasterId) + "'")
                            , null
                            );
        }
        private DataSet GetAllPromoMasterData()
        {
            return LoggedGetDataSet("v_PromoMaster"
                            , null
                            , null
                            , null
                            );
        }
        /// <summary>
        /// Filters on PromoMasterId, not on a detail key, so every detail row of one promo master
        /// is returned.
        /// </summary>
        private DataSet GetPromoDetailData(string promoMasterId)
        {
            return LoggedGetDataSet("v_PromoDetail"
                            , null
                            , new FilterCriteria("PromoMasterId='" + QuoteSqlValue(promoMasterId) + "'")
                            , null
                            );
        }
        private DataSet GetAllPromoDetailData()
        {
            return LoggedGetDataSet("v_PromoDetail"
                            , null
                            , null
                            , null
                            );
        }
        /// <summary>
        /// Also keyed by PromoMasterId, so it returns all slabs of that promo master.
        /// </summary>
        private DataSet GetPromoSlab(string promoMasterId)
        {
            return LoggedGetDataSet("v_PromoSlab"
                            , null
                            , new FilterCriteria("PromoMasterId='" + QuoteSqlValue(promoMasterId) + "'")
                            , null
                            );
        }
        private DataSet GetAllPromoSlab()
        {
            return LoggedGetDataSet("v_PromoSlab"
                            , null
                            , null
                            , null
                            );
        }
        /// <summary>
        /// Include and exclude assortments are keyed by AssortmentId, not by promo master id.
        /// </summary>
        private DataSet GetPromoAssmtInclude(string assortmentId)
        {
            return LoggedGetDataSet("v_PromoAssmtInclude"
                            , null
                            , new FilterCriteria("AssortmentId='" + QuoteSqlValue(assortmentId) + "'")
                            , null
                            );
        }
        private DataSet GetAllPromoAssmtInclude()
        {
            return LoggedGetDataSet("v_PromoAssmtInclude"
                            , null
                            , null
                            , null
                            );
        }
        private DataSet GetPromoAssmtExclude(string assortmentId)
        {
            return LoggedGetDataSet("v_PromoAssmtExclude"
                            , null
                            , new FilterCriteria("AssortmentId='" + QuoteSqlValue(assortmentId) + "'")
                            , null
                            );
        }
        private DataSet GetAllPromoAssmtExclude()
        {
            return LoggedGetDataSet("v_PromoAssmtExclude"
                            , null
                            , null
                            , null
                            );
        }

        /// <summary>
        /// Reads the single BuyAssortmentId column from the matching promo master. It returns an
        /// empty string when the converter gets no usable value, for example when no row matches.
        /// </summary>
        public string GetBuyAssortmentId(string promoMasterId)
        {
            object buyAssortmentId = GetScalar("v_PromoMaster",
                            new ColumnList("BuyAssortmentId"),
                            new FilterCriteria("PromoMasterId='" + QuoteSqlValue(promoMasterId) + "'"),
                            null);
            return DBValueToCLRConverter.ToString(buyAssortmentId, "");
        }
        /// <summary>
        /// Quoted equality filter on ChargeId, like the other string-keyed readers.
        /// </summary>
        private DataSet GetCharge(string chargeId)
        {
            return LoggedGetDataSet("v_Charge"
                            , null
                            , new FilterCriteria("ChargeId='" + QuoteSqlValue(chargeId) + "'")
                            , null
                            );
        }
        private DataSet GetReason(string reasonId)
        {
            return LoggedGetDataSet("v_Reason"
                            , null
                            , new FilterCriteria("ReasonId='" + QuoteSqlValue(reasonId) + "'")
                            , null
                            );
        }
        private DataSet GetDivision(string id)
        {
            return LoggedGetDataSet("v_Division"
                            , null
                            , new FilterCriteria("DivisionId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        private DataSet GetSection(string id)
        {
            return LoggedGetDataSet("v_Section"
                            , null
                            , new FilterCriteria("SectionId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        private DataSet GetDepartment(string id)
        {
            return LoggedGetDataSet("v_Department"
                            , null
                            , new FilterCriteria("DepartmentId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        /// <summary>
        /// Reads the v_Article view by ArticleId.
        /// </summary>
        private DataSet GetArticle(string id)
        {
            return LoggedGetDataSet("v_Article"
                            , null
                            , new FilterCriteria("ArticleId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        /// <summary>
        /// Public reader for one item by ItemId, using the same quoted filter.
        /// </summary>
        public DataSet GetItems(string id)
        {
            return LoggedGetDataSet("v_Item"
                            , null
                            , new FilterCriteria("ItemId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        /// <summary>
        /// Reads the ItemPrice base table with the NOLOCK table hint inside the object name. In SQL
        /// Server that hint reads without taking shared locks and can return uncommitted rows.
        /// </summary>
        private DataSet GetItemPrice(string id)
        {
            return LoggedGetDataSet("ItemPrice with(nolock)"
                            , null
                            , new FilterCriteria("ItemPriceId='" + QuoteSqlValue(id) + "'")
                            , null
                            );
        }
        /// <summary>
        /// Overload of the public GetReplenishmentSource. This one reads the base table and filters
        /// by StoreReplnSourceId.
        /// </summary>
        private DataSet GetReplenishmentSource(string replSourceID)
        {
            return LoggedGetDataSet("StoreReplnSource"
                            , null
                            , new FilterCriteria("StoreReplnSourceId='" + QuoteSqlValue(replSourceID) + "'")
                            , null
                            );
        }
        /// <summary>
        /// Integer filter on ParentLayoutId. A ColumnList is passed as the second argument here,
        /// unlike most readers.
        /// </summary>
        private DataSet GetParentReportLayout(int parentLayoutId)
        {
            return LoggedGetDataSet("v_PivotReportLayout", new ColumnList("ParentLayoutId"), new FilterCriteria("ParentLayoutId = " + parentLayoutId), null);
        }
        /// <summary>
        /// Public single-layout reader. It has the same shape as GetParentReportLayout but reads
        /// v_ReportLayout by LayoutId.
        /// </summary>
        public DataSet GetReportLayout(int layoutId)
        {
            return LoggedGetDataSet("v_ReportLayout", new ColumnList("LayoutId"), new FilterCriteria("LayoutId = " + layoutId), null);
        }
        /// <summary>
        /// Overload with no filter, so every row of v_ReportLayout comes back.
        /// </summary>
        public DataSet GetReportLayout()
        {
            return LoggedGetDataSet("v_ReportLayout", new ColumnList("LayoutId"), null, null);
        }
        /// <summary>
        /// Quoted match on PolicySettingCode in the master policy view.
        /// </summary>
        public DataSet GetMasterPolicy(string policySettingCode)
        {
            return LoggedGetDataSet("v_MDMasterPolicy"
                            , null
                            , new FilterCriteria("PolicySettingCode='" + QuoteSqlValue(policySettingCode) + "'")
                            , null
                            );            
        }

        /// <summary>
        /// Public overloads with no arguments sit beside private readers of the same name that take
        /// an id. These pass no filter and return the whole view.
        /// </summary>
        public DataSet GetDiscount()
        {
            return LoggedGetDataSet("v_discount", new ColumnList("DiscountId"), null, null);
        }

        public DataSet GetMOP()
        {
            return LoggedGetDataSet("v_mop", new ColumnList("MOPId"), null, null);
        }

        public DataSet GetPTCHead()
        {
            return LoggedGetDataSet("v_PTCHead", new ColumnList("PTCHeadId"), null, null);
        }
        public DataSet GetDOCScheme()
        {
            return LoggedGetDataSet("v_DocScheme", null, null, null);
        }
        public DataSet GetCurrency()
        {
            return LoggedGetDataSet("v_Currency", new ColumnList("CurrencyId"), null, null);
        }
        public DataSet GetVAT()
        {
            return LoggedGetDataSet("v_VAT", new ColumnList("VATId"), null, null);
        }
        public DataSet GetOtherTax()
        {
            return LoggedGetDataSet("v_OtherTax", new ColumnList("TaxId"), null, null);
        }
        /// <summary>
        /// Filters other taxes by TaxGroupId instead of TaxId, returning every tax of one group.
        /// </summary>
        public DataSet GetRegionwiseOtherTax(string taxGroupId)
        {
            return LoggedGetDataSet("v_OtherTax", new ColumnList("TaxId"), new FilterCriteria("TaxGroupId = '"+ QuoteSqlValue(taxGroupId) +"'"), null);
        }
        /// <summary>
        /// Integer overload of GetVAT. The id is appended unquoted, while the private string
        /// overload quotes VATId.
        /// </summary>
        public DataSet GetVAT(int vatId)
        {
            return LoggedGetDataSet("v_VAT", null, new FilterCriteria("vatId = " + vatId), null);
        }
        /// <summary>
        /// Reads v_LocalPolicyDetails rather than v_MDMasterPolicy, which GetMasterPolicy uses.
        /// </summary>
        public DataSet GetPolicies(string policySettingCode)
        {
            return LoggedGetDataSet("v_LocalPolicyDetails", new ColumnList("policySettingCode"), new FilterCriteria("policySettingCode='" + QuoteSqlValue(policySettingCode) + "'"), null);
        }
        /// <summary>
        /// Returns only layouts that have a parent, using an IS NOT NULL test instead of an
        /// equality filter.
        /// </summary>
        public DataSet GetAllReportLayoutsSentByParent()
        {
            return LoggedGetDataSet("v_PivotReportLayout", new ColumnList("ParentLayoutId"), new FilterCriteria("ParentLayoutId is not null "), null);
        }
        /// <summary>
        /// The criteria goes straight to LoggedGetDataSet, so the caller must build and quote the
        /// filter text itself. The columns and order arguments are not passed on.
        /// </summary>
        public DataSet GetAppSetting(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return LoggedGetDataSet("v_MDAppSetting", null, criteria, null);
        }

        /// <summary>
        /// Builds the BillDate comparison with Utilities.CreateSQLDateFilter, which turns
        /// settlementFor into filter text.
        /// </summary>
        public DataSet GetPOSBill(DateTime settlementFor)
        {
            return LoggedGetDataSet("v_POSBill"
                , null
                , new FilterCriteria(Utilities.CreateSQLDateFilter("BillDate", "=", settlementFor, false))
                , null);
        }
        /// <summary>
        /// Returns every item row of one bill, matched by POSBillId.
        /// </summary>
        public DataSet GetPOSBillItem(int POSBillId)
        {
            return LoggedGetDataSet("v_POSBillItem", null, new FilterCriteria("POSBillId = " + POSBillId), null);
        }
        public DataSet GetPOSBillItemVoid(int POSBillItemId)
        {
            // Filters v_POSBillItemVoid by its POSBillItemVoidId column, using the integer passed
            // in.
            return LoggedGetDataSet("v_POSBillItemVoid", null, new FilterCriteria("POSBillItemVoidId = " + POSBillItemId), null);

        }
        public DataSet GetPOSBillItemReturnVoid(int POSBillItemId)
        {
            // Filters on RetPOSBillItemId, the return-side item id.
            return LoggedGetDataSet("v_POSBillItemReturnVoid", null, new FilterCriteria("RetPOSBillItemId = " + POSBillItemId), null);

        }
        /// <summary>
        /// Quoted match on CustomerId in v_customer.
        /// </summary>
        public DataSet GetCustomer(string customerId)
        {
            return LoggedGetDataSet("v_customer", new ColumnList("CustomerId"), new FilterCriteria("CustomerId = '" + QuoteSqlValue(customerId) + "'"), null);
        }
        public DataSet GetPTCHeads(string PTCHeadId)
        {
            return LoggedGetDataSet("v_ptchead", new ColumnList("ptcheadid"), new FilterCriteria("PTCHeadId = '" + QuoteSqlValue(PTCHeadId) + "'"), null);
        }
        public DataSet GetVendors(string vendorId)
        {
            return LoggedGetDataSet("v_Vendor", new ColumnList("VendorId"), new FilterCriteria("VendorId = '" + QuoteSqlValue(vendorId) + "'"), null);
        }
        public DataSet GetItemPrice()
        {
            return LoggedGetDataSet("v_ItemPrice", null, null, null);
        }
        /// <summary>
        /// Returns all price rows for one item, while the private GetItemPrice(string) reads one
        /// row by ItemPriceId.
        /// </summary>
        public DataSet GetItemPrices(string itemId)
        {
            return LoggedGetDataSet("v_ItemPrice", null, new FilterCriteria("ItemId='" + QuoteSqlValue(itemId) + "'"), null);
        }
        public DataSet GetCouponOffer(string couponOfferId)
        {
            return LoggedGetDataSet("v_CouponOffer", null, new FilterCriteria("CouponOfferId = '" + QuoteSqlValue(couponOfferId) + "'"), null);
        }
        public DataSet GetUDF()
        {
            return LoggedGetDataSet("v_UDFConfigDetail", null, null, null);
        }
        /// <summary>
        /// The filter ANDs two quoted values, so a row must match both the table name and the
        /// column name.
        /// </summary>
        public DataSet GetUDFConfigDetail(string tableName, string columnName)
        {
            return LoggedGetDataSet("v_UDFConfigDetail", null, new FilterCriteria("TableName = '" + QuoteSqlValue(tableName) + "' and ColumnName = '" + QuoteSqlValue(columnName) + "'"), null);
        }
        /// <summary>
        /// Integer filter on MailServerId.
        /// </summary>
        public DataSet GetMailserverDetail(int MailServerId)
        {
            return LoggedGetDataSet("v_Mailserver", null, new FilterCriteria("MailServerId = " + MailServerId), null);
        }
        /// <summary>
        /// Quoted match on EventName.
        /// </summary>
        public DataSet GetMailEventConfig(string EventName)
        {
            return LoggedGetDataSet("v_MailEventConfig", null, new FilterCriteria("EventName = '" + QuoteSqlValue(EventName) + "'"), null);
        }
        /// <summary>
        /// These GST and HSN readers call GetDataSet, not LoggedGetDataSet, take caller-built
        /// criteria and return only the first table. If the returned set had no tables, indexing
        /// Tables[0] would throw.
        /// </summary>
        public DataTable GetHSNSACMaster(FilterCriteria criteria)
        {
            return GetDataSet("v_HSNSACMaster", null, criteria, null).Tables[0];
        }
        public DataTable GetHSNSACDetail(FilterCriteria criteria)
        {
            return GetDataSet("v_HSNSACDetail", null, criteria, null).Tables[0];
        }
        public DataTable GetHSNSACSlab(FilterCriteria criteria)
        {
            return GetDataSet("v_HSNSACSlab", null, criteria, null).Tables[0];
        }
        public DataTable GetGSTRate(FilterCriteria criteria)
        {
            return GetDataSet("v_GSTRate", null, criteria, null).Tables[0];
        }
        /// <summary>
        /// Reads GSTAddCessRate without the v_ prefix that the sibling readers use.
        /// </summary>
        public DataTable GetGSTAddCessRate(FilterCriteria criteria)
        {
            return GetDataSet("GSTAddCessRate", null, criteria, null).Tables[0];
        }
        /// <summary>
        /// Looks up an online sale document by number, date and entity, and returns only its Id
        /// column.
        /// </summary>
        public DataSet GetOnlineSaleDoc(string invNumber, DateTime invDate, string GDSEntityId)
        {
            // invDate.Date drops the time part before the filter is built, so an invoice time of
            // 14:30 still matches a document stored for that day.
            string query = "SELECT Id FROM OnlineSaleDoc " +
                            "WHERE DocNo = '" + QuoteSqlValue(invNumber) + "' AND " +
                                Utilities.CreateSQLDateFilter("DOCDate", "=", invDate.Date, false) +
                                " AND GDSEntityId = '" + QuoteSqlValue(GDSEntityId) + "'";

            // Runs the text as is. Quoting of DocNo and GDSEntityId is handled above by
            // QuoteSqlValue.
            return DataSetFromSQLQuery(query);
        }
        #region NP_SYNC_EVENT_HANDLER
        /// <summary>
        /// Updates Discount Master
        /// </summary>
        public void ExtinctDiscount(string discountId, int isExtinct, DateTime lastModifiedOn)
        {
            // Each Extinct method below builds a stored-procedure command on POSDB, adds named,
            // typed parameters and runs it through RunLoggedExecuteNonQuery_Local. Only the
            // procedure name and the id parameter differ, except in ExtinctCurrency and
            // ExtinctUser.
            string strprocName = "spDxDiscountExtUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strprocName);
            // CLRToDBValueConverter.ConvertString prepares the id for the database before it is
            // bound as a string parameter.
            POSDB.AddInParameter(dbCommand, "DiscountId", DbType.String, CLRToDBValueConverter.ConvertString(discountId));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            // DbType.Date carries only a date, so any time of day in lastModifiedOn is not part of
            // this parameter.
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.Date, lastModifiedOn);
            // Runs the command. It returns nothing, so callers get no row count.
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        public void ExtictMOP(string mopId, int isExtinct, DateTime lastModifiedOn)
        {
            // Same shape as ExtinctDiscount, on the MOP procedure with a MOPId parameter.
            string strprocName = "spDxMOPExtUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strprocName);
            POSDB.AddInParameter(dbCommand, "MOPId", DbType.String, CLRToDBValueConverter.ConvertString(mopId));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.Date, lastModifiedOn);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        public void ExtinctPTCHead(string ptcHeadId, int isExtinct, DateTime lastModifiedOn)
        {
            // Same shape, using the PTC head procedure.
            string strprocName = "spDxPTCHeadExtUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strprocName);
            POSDB.AddInParameter(dbCommand, "PTCHeadId", DbType.String, CLRToDBValueConverter.ConvertString(ptcHeadId));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.Date, lastModifiedOn);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        public void ExtictVAT(string vatId, int isExtinct, DateTime lastModifiedOn)
        {
            // Same shape, with VATId bound as a string even though GetVAT has an integer overload.
            string strprocName = "spDxVATExtUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strprocName);
            POSDB.AddInParameter(dbCommand, "VATId", DbType.String, CLRToDBValueConverter.ConvertString(vatId));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.Date, lastModifiedOn);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        public void ExtinctOtherTax(string otherTaxId, int isExtinct, DateTime lastModifiedOn)
        {
            string strprocName = "spDxOtherTaxExtUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strprocName);
            // The parameter is named TAXId for this procedure, while the C# argument is
            // otherTaxId.
            POSDB.AddInParameter(dbCommand, "TAXId", DbType.String, CLRToDBValueConverter.ConvertString(otherTaxId));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.Date, lastModifiedOn);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        public void ExtinctDocScheme(string docSchemeId, int isExtinct, DateTime lastModifiedOn)
        {
            string strprocName = "spDxDocSchemeExtUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strprocName);
            POSDB.AddInParameter(dbCommand, "DocSchemeId", DbType.String, CLRToDBValueConverter.ConvertString(docSchemeId));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.Date, lastModifiedOn);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        public void ExtinctCurrency(string currencyId, int isExtinct, DateTime lastModifiedOn)
        {
            // This procedure takes one more parameter than its siblings.
            string strprocName = "spDxCurrencyExtUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strprocName);
            POSDB.AddInParameter(dbCommand, "CurrencyId", DbType.String, CLRToDBValueConverter.ConvertString(currencyId));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.Date, lastModifiedOn);
            // Sends the SYSTEM user id cached by the constructor as the modifier. If that lookup
            // found no row, 0 is sent.
            POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, _systemUserId);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        /// <summary>
        /// Runs a parameterized UPDATE on the appuser table instead of a stored procedure.
        /// lastModifiedOn is not written by this query.
        /// </summary>
        public void ExtinctUser(string userName, int isExtinct, DateTime lastModifiedOn)
        {
            string query = "Update appuser set IsExtinct = @IsExtinct where Name = @Name";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            // A null userName becomes an empty string. The name is bound as given, not trimmed or
            // uppercased as GetUser does before comparing.
            POSDB.AddInParameter(dbCommand, "Name", DbType.String, userName ?? string.Empty);
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        public void ExtictReplenishmentSource(string replenishmentSourceId, int isExtinct, DateTime lastModifiedOn)
        {
            // Same stored-procedure shape, keyed by StoreReplnSourceId.
            string strprocName = "spDxStoreReplnSourceExtUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strprocName);
            POSDB.AddInParameter(dbCommand, "StoreReplnSourceId", DbType.String, CLRToDBValueConverter.ConvertString(replenishmentSourceId));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.Date, lastModifiedOn);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Extinct report layout
        /// </summary>
        public void ExtictReportLayout(int reportLayoutId, int isExtinct, DateTime lastModifiedOn)
        {
            // Builds the UPDATE as text. Both ints are appended directly and the date is formatted
            // by Utilities.CreateSQLDateString. Example: isExtinct 1 and reportLayoutId 42 give
            // "UPDATE ReportLayout SET Extinct = 1, LastModifiedOn = <date text> where LayoutId
            // =42". The column here is Extinct, not IsExtinct.
            string strQuery = "UPDATE ReportLayout SET Extinct = " + isExtinct + ", LastModifiedOn = " +
                                    Utilities.CreateSQLDateString(lastModifiedOn, true) + " where LayoutId =" + reportLayoutId;

            // Uses the string overload of RunLoggedExecuteNonQuery_Local, since no DbCommand is
            // built here.
            RunLoggedExecuteNonQuery_Local(strQuery);
        }

        /// <summary>
        /// Remove reportlayout from terminal report
        /// </summary>
        public void RemoveReportLayoutFromTerminal(int reportLayoutId)
        {
            // Clears the layout reference on every TerminalReport row that points at this layout.
            // If none do, the update changes nothing.
            string strQuery = "UPDATE TerminalReport SET ReportLayoutId = NULL where ReportLayoutId =" + reportLayoutId;
            RunLoggedExecuteNonQuery_Local(strQuery);
        }
        #endregion
    }
}
