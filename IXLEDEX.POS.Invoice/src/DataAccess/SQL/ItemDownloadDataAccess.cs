/*
 * Writes item master data received as a set of data tables into the local POS database, and reads
 * API configuration. SaveItem opens one transaction scope and walks the tables in parent-to-child
 * order: divisions, sections, departments, articles, HSN/SAC masters, items, item prices, HSN/SAC
 * details and slabs. Each per-table Update method reads every row's columns through
 * DBValueToCLRConverter and hands the values to an Upsert method. The Upsert method queries a view
 * to see whether the key exists and then runs either an insert or an update stored procedure. All
 * database calls go through the logged helpers at the end, which indent the log, record the SQL
 * and parameters, and rethrow any failure.
 */
using System;
using System.Linq;
using VeldeBex.Core;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types;
using IXLEDEX.Common;
using System.Transactions;
using System.Data.Common;
using VeldeBex;
using System.Data.SqlTypes;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    /// <summary>
    /// Inherits POSDB, GetDataSet, GetSQL, GetScalar and the connection handling from
    /// DataAccessBaseSQL. The constructor itself runs a query, so creating an instance needs a
    /// reachable database.
    /// </summary>
    public class ItemDownloadDataAccess : DataAccessBaseSQL
    {

        /// <summary>
        /// User id of the row in v_AppUser named SYSTEM, looked up once per instance.
        /// UpsertItemPrice sends it as LastModifiedById. It is 0 when no such user exists.
        /// </summary>
        private int _systemUserId;
        /// <summary>
        /// Timeout in seconds that RunLoggedExecuteNonQuery_Local(DbCommand) puts on every stored
        /// procedure command. The string overload does not use it.
        /// </summary>
        private int _commandTimeout;
        /// <summary>
        /// Runs the SYSTEM user lookup and reads the command timeout from the custom configuration
        /// before any upsert can run.
        /// </summary>
        public ItemDownloadDataAccess()
        {
            _systemUserId = GetSystemUserId();
            // Indexing Settings with the configured key assumes the entry exists, because .Value
            // is read straight from the result.
            string configuredValue = AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            // An empty or missing value gives 300 seconds. Otherwise the text is converted with
            // 300 passed as the converter's default, so a setting of "120" gives a 120-second
            // timeout.
            if (string.IsNullOrEmpty(configuredValue))
                _commandTimeout = 300;
            else
                _commandTimeout = DBValueToCLRConverter.ToInt(configuredValue, 300);
        }

        /// <summary>
        /// Entry point for one downloaded item package. Each property of itemMaster is a DataTable
        /// whose column names must match the strings the Update methods index by. Every table
        /// except the HSN/SAC detail and slab tables is read through .Rows without a null check, so
        /// a null table there throws and the whole package is abandoned.
        /// </summary>
        public void SaveItem(ItemMaster itemMaster)
        {
            // Every lookup and stored procedure call below opens its connection inside this
            // ambient scope. ADO.NET enlists those connections in the transaction, so the package
            // commits or rolls back as a unit.
            using (TransactionScope txnScope = TransactionScopeFactory.CreateTransactionScope())
            {
                // Order of insert execution is important to obey the foreign key constraints
                UpdateDivision(itemMaster.V_IXLEDEX_DIVISION_MASTER);
                // Sections carry a DivisionId, so the divisions must already be written when this
                // runs. Each later call likewise depends on the rows written before it.
                UpdateSection(itemMaster.V_IXLEDEX_SECTION_MASTER);
                UpdateDepartment(itemMaster.V_IXLEDEX_DEPARTMENT_MASTER);
                UpdateArticle(itemMaster.V_IXLEDEX_ARTICLE_MASTER);
                // HSN/SAC masters are written before items because UpdateItem passes each item's
                // HSNSACMASTERID on to the item procedure.
                UpdateHSNSACMaster(itemMaster.V_IXLEDEX_INVHSNSACMAIN);
                UpdateItem(itemMaster.V_IXLEDEX_ITEM_MASTER);
                UpdateItemPrice(itemMaster.V_IXLEDEX_ITEMPRICE_MASTER);
                UpdateHSNSACDetail(itemMaster.V_IXLEDEX_INVHSNSACDET);
                UpdateHSNSACSlab(itemMaster.V_IXLEDEX_INVHSNSACSLAB);
                // Complete is reached only if every update above returned normally. An exception
                // skips it, and disposing the scope then rolls back all rows written for this
                // package.
                txnScope.Complete();
            }
        }

        #region DxDivision CRUD Methods

        /// <summary>
        /// Chooses the insert or update procedure by checking v_Division for the id, so calling it
        /// twice with the same id inserts once and then updates. Under SaveItem the check and the
        /// write run in the same transaction.
        /// </summary>
        public void UpsertDivision(string divisionId, string divisionName, string divisionAlias, int displayOrder)
        {
            string sqlText = "";
            // GetDivision embeds the id in a quoted filter after EscapeSqlValue, so an id such as
            // A'1 is searched as 'A''1'. An empty id is still looked up and written.
            if (GetDivision(divisionId).Tables[0].Rows.Count == 0)
                sqlText = "spDxDivisionIns";
            else
                sqlText = "spDxDivisionUpd";

            // Both procedures receive the same four parameters, so only the procedure name differs
            // between insert and update.
            DbCommand command = POSDB.GetStoredProcCommand(sqlText);
            POSDB.AddInParameter(command, "DivisionId", DbType.String, CLRToDBValueConverter.ConvertString(divisionId));
            POSDB.AddInParameter(command, "DivisionName", DbType.String, CLRToDBValueConverter.ConvertString(divisionName));
            POSDB.AddInParameter(command, "DivisionAlias", DbType.String, CLRToDBValueConverter.ConvertString(divisionAlias));
            POSDB.AddInParameter(command, "DisplayOrder", DbType.Int32, displayOrder);
            // Failures are logged with every parameter value and then rethrown to the caller.
            // Under SaveItem this aborts the transaction.
            RunLoggedExecuteNonQuery_Local(command);
        }

        #endregion DxDivision CRUD Methods

        #region DxSection CRUD Methods

        /// <summary>
        /// Same check-then-write pattern as UpsertDivision, keyed on SectionId in v_Section. The
        /// DivisionId sent here must already exist when the database enforces the foreign key.
        /// </summary>
        public void UpsertSection(string sectionId, string sectionName, string sectionAlias, string divisionId, int displayOrder)
        {
            string sqlText = "";
            // A section id that is already stored is updated in place. This includes moving it
            // under another division when divisionId differs.
            if (GetSection(sectionId).Tables[0].Rows.Count == 0)
                sqlText = "spDxSectionIns";
            else
                sqlText = "spDxSectionUpd";

            DbCommand command = POSDB.GetStoredProcCommand(sqlText);
            POSDB.AddInParameter(command, "SectionId", DbType.String, CLRToDBValueConverter.ConvertString(sectionId));
            POSDB.AddInParameter(command, "SectionName", DbType.String, CLRToDBValueConverter.ConvertString(sectionName));
            POSDB.AddInParameter(command, "SectionAlias", DbType.String, CLRToDBValueConverter.ConvertString(sectionAlias));
            POSDB.AddInParameter(command, "DivisionId", DbType.String, CLRToDBValueConverter.ConvertString(divisionId));
            POSDB.AddInParameter(command, "DisplayOrder", DbType.String, displayOrder);
            RunLoggedExecuteNonQuery_Local(command);
        }

        #endregion DxSection CRUD Methods

        #region DxDepartment CRUD Methods

        /// <summary>
        /// Department upsert keyed on DepartmentId in v_Department. It also carries the image
        /// naming value, which goes to the procedure as ImgConvention.
        /// </summary>
        public void UpsertDepartment(string departmentId, string Name, string departmentAlias, string sectionId, int displayOrder,string imageConvention)
        {
            string sqlText = "";
            // Uses the same existence test as the other hierarchy levels. Zero rows means the
            // insert procedure is run.
            if (GetDepartment(departmentId).Tables[0].Rows.Count == 0)
                sqlText = "spDxDepartmentIns";
            else
                sqlText = "spDxDepartmentUpd";

            DbCommand command = POSDB.GetStoredProcCommand(sqlText);
            POSDB.AddInParameter(command, "DepartmentId", DbType.String, CLRToDBValueConverter.ConvertString(departmentId));
            POSDB.AddInParameter(command, "DepartmentName", DbType.String, CLRToDBValueConverter.ConvertString(Name));
            POSDB.AddInParameter(command, "DepartmentAlias", DbType.String, CLRToDBValueConverter.ConvertString(departmentAlias));
            POSDB.AddInParameter(command, "SectionId", DbType.String, CLRToDBValueConverter.ConvertString(sectionId));
            POSDB.AddInParameter(command, "DisplayOrder", DbType.String, displayOrder);
            // imageConvention is handed to the parameter directly, while the other string
            // arguments pass through CLRToDBValueConverter.ConvertString first.
            POSDB.AddInParameter(command, "ImgConvention", DbType.String, imageConvention);
            RunLoggedExecuteNonQuery_Local(command);
        }

        #endregion DxDepartment CRUD Methods

        #region DxArticle CRUD Methods

        /// <summary>
        /// Article upsert keyed on ArticleId in v_Article, with the parent department id. It has no
        /// alias or display order, unlike the levels above.
        /// </summary>
        public void UpsertArticle(string articleId, string Name, string departmentId)
        {
            string sqlText = "";
            // Rows.Count on the first returned table decides the branch. Any count above zero,
            // even from duplicate rows in the view, takes the update path.
            if (GetArticle(articleId).Tables[0].Rows.Count == 0)
                sqlText = "spDxArticleIns";
            else
                sqlText = "spDxArticleUpd";

            DbCommand command = POSDB.GetStoredProcCommand(sqlText);
            POSDB.AddInParameter(command, "ArticleId", DbType.String, CLRToDBValueConverter.ConvertString(articleId));
            POSDB.AddInParameter(command, "ArticleName", DbType.String, CLRToDBValueConverter.ConvertString(Name));
            POSDB.AddInParameter(command, "DepartmentId", DbType.String, CLRToDBValueConverter.ConvertString(departmentId));
            RunLoggedExecuteNonQuery_Local(command);
        }

        #endregion DxArticle CRUD Methods

        #region DxItem CRUD Methods

        /// <summary>
        /// Upserts one item row with every value UpdateItem read from the downloaded table. The
        /// argument order must match that call exactly, because many adjacent parameters share a
        /// type and a swap would not fail to compile.
        /// </summary>
        public void UpsertItem(string ItemId, string Barcode, string ItemName, string ShortName, string ArticleId, string Cat1, string Cat2, string Cat3, string Cat4,
            string Cat5, string Cat6, string Cat7, string Cat8, int IsInventoryItem, int AllowPriceChangeInPOS, string UOM, decimal SaleFactor, int AutoQtyPopup,
            string VatCode, decimal MRP, decimal RSP, string BlockSale, DateTime? BlockSaleBefore, DateTime? BlockSaleAfter, string BlockSaleReason, string NegativeStockAlert,
            int IsPriceIncludesTax, string MultiPriceActionInPOS, int IsCycleCountInProgress, int IsMetal, string PriceTerm, string PriceBasis, string MetalId,
            decimal NetWeight, decimal GrossWeight, string JobCostBasis, decimal JobCostAmt, decimal PartQty, string CertificateNo, decimal DCount, string DSize,
            decimal DWeight, decimal DValue, string DDesc, decimal CCount, decimal CWeight, decimal CValue, string CDesc, decimal OCount, decimal OWeight, decimal OValue,
            string ODesc, decimal OtherCharge, DateTime LastModifiedOn, DateTime? generated, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6,
            decimal? num1, decimal? num2, decimal? num3, string posReturnBehavior, decimal? PriceChangeLimit, int hsnsacmainId, string UDFString01, string UDFString02,
            string UDFString03, string UDFString04, string UDFString05, string UDFString06, string UDFString07, string UDFString08, string UDFString09,
            string UDFString10, decimal? UDFNum01, decimal? UDFNum02, decimal? UDFNum03, decimal? UDFNum04, decimal? UDFNum05, DateTime? UDFDate01,
            DateTime? UDFDate02, DateTime? UDFDate03, DateTime? UDFDate04, DateTime? UDFDate05, int? isExtinct)
        {
            string sqlText = "";
            if (GetItems(ItemId).Tables[0].Rows.Count == 0)
                sqlText = "spItemDownloadIns";
            else
                sqlText = "spDxItemUpd";
            // Parameters are bound by name, so their order here need not follow the signature. The
            // same set is sent to both procedures.
            DbCommand command = POSDB.GetStoredProcCommand(sqlText);
            POSDB.AddInParameter(command, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(ItemId));
            POSDB.AddInParameter(command, "Barcode", DbType.String, CLRToDBValueConverter.ConvertString(Barcode));
            POSDB.AddInParameter(command, "ItemName", DbType.String, CLRToDBValueConverter.ConvertString(ItemName));
            POSDB.AddInParameter(command, "ShortName", DbType.String, CLRToDBValueConverter.ConvertString(ShortName));
            POSDB.AddInParameter(command, "ArticleId", DbType.String, CLRToDBValueConverter.ConvertString(ArticleId));
            POSDB.AddInParameter(command, "Cat1", DbType.String, CLRToDBValueConverter.ConvertString(Cat1));
            POSDB.AddInParameter(command, "Cat2", DbType.String, CLRToDBValueConverter.ConvertString(Cat2));
            POSDB.AddInParameter(command, "Cat3", DbType.String, CLRToDBValueConverter.ConvertString(Cat3));
            POSDB.AddInParameter(command, "Cat4", DbType.String, CLRToDBValueConverter.ConvertString(Cat4));
            POSDB.AddInParameter(command, "Cat5", DbType.String, CLRToDBValueConverter.ConvertString(Cat5));
            POSDB.AddInParameter(command, "Cat6", DbType.String, CLRToDBValueConverter.ConvertString(Cat6));
            POSDB.AddInParameter(command, "Cat7", DbType.String, CLRToDBValueConverter.ConvertString(Cat7));
            POSDB.AddInParameter(command, "Cat8", DbType.String, CLRToDBValueConverter.ConvertString(Cat8));
            POSDB.AddInParameter(command, "Desc1", DbType.String, CLRToDBValueConverter.ConvertString(desc1));
            POSDB.AddInParameter(command, "Desc2", DbType.String, CLRToDBValueConverter.ConvertString(desc2));
            POSDB.AddInParameter(command, "Desc3", DbType.String, CLRToDBValueConverter.ConvertString(desc3));
            POSDB.AddInParameter(command, "Desc4", DbType.String, CLRToDBValueConverter.ConvertString(desc4));
            POSDB.AddInParameter(command, "Desc5", DbType.String, CLRToDBValueConverter.ConvertString(desc5));
            POSDB.AddInParameter(command, "Desc6", DbType.String, CLRToDBValueConverter.ConvertString(desc6));
            // Nullable decimals such as num1 are passed as they are, without a converter. A null
            // argument therefore reaches AddInParameter as null.
            POSDB.AddInParameter(command, "Num1", DbType.Decimal, num1);
            POSDB.AddInParameter(command, "Num2", DbType.Decimal, num2);
            POSDB.AddInParameter(command, "Num3", DbType.Decimal, num3);
            POSDB.AddInParameter(command, "IsInventoryItem", DbType.Int32, IsInventoryItem);
            POSDB.AddInParameter(command, "AllowPriceChangeInPOS", DbType.Int32, AllowPriceChangeInPOS);
            POSDB.AddInParameter(command, "UOM", DbType.String, CLRToDBValueConverter.ConvertString(UOM));
            POSDB.AddInParameter(command, "SaleFactor", DbType.Decimal, SaleFactor);
            POSDB.AddInParameter(command, "AutoQtyPopup", DbType.Int32, AutoQtyPopup);
            POSDB.AddInParameter(command, "VatCode", DbType.String, CLRToDBValueConverter.ConvertString(VatCode));
            POSDB.AddInParameter(command, "MRP", DbType.Decimal, MRP);
            POSDB.AddInParameter(command, "RSP", DbType.Decimal, RSP);
            POSDB.AddInParameter(command, "BlockSale", DbType.String, CLRToDBValueConverter.ConvertString(BlockSale));

            // The block-sale window dates are nullable, so an item without a window sends no date
            // value rather than a default date.
            POSDB.AddInParameter(command, "BlockSaleBefore", DbType.DateTime, BlockSaleBefore);
            POSDB.AddInParameter(command, "BlockSaleAfter", DbType.DateTime, BlockSaleAfter);

            POSDB.AddInParameter(command, "BlockSaleReason", DbType.String, CLRToDBValueConverter.ConvertString(BlockSaleReason));
            POSDB.AddInParameter(command, "NegativeStockAlert", DbType.String, CLRToDBValueConverter.ConvertString(NegativeStockAlert));
            POSDB.AddInParameter(command, "IsPriceIncludesTax", DbType.Int32, IsPriceIncludesTax);
            POSDB.AddInParameter(command, "MultiPriceActionInPOS", DbType.String, CLRToDBValueConverter.ConvertString(MultiPriceActionInPOS));
            POSDB.AddInParameter(command, "IsCycleCountInProgress", DbType.Int32, IsCycleCountInProgress);
            POSDB.AddInParameter(command, "IsMetal", DbType.Int32, IsMetal);
            POSDB.AddInParameter(command, "PriceTerm", DbType.String, CLRToDBValueConverter.ConvertString(PriceTerm));
            POSDB.AddInParameter(command, "PriceBasis", DbType.String, CLRToDBValueConverter.ConvertString(PriceBasis));
            POSDB.AddInParameter(command, "MetalId", DbType.String, CLRToDBValueConverter.ConvertString(MetalId));
            POSDB.AddInParameter(command, "NetWeight", DbType.Decimal, NetWeight);
            POSDB.AddInParameter(command, "GrossWeight", DbType.Decimal, GrossWeight);
            POSDB.AddInParameter(command, "JobCostBasis", DbType.String, CLRToDBValueConverter.ConvertString(JobCostBasis));
            POSDB.AddInParameter(command, "JobCostAmt", DbType.Decimal, JobCostAmt);
            POSDB.AddInParameter(command, "PartQty", DbType.Decimal, PartQty);
            POSDB.AddInParameter(command, "CertificateNo", DbType.String, CLRToDBValueConverter.ConvertString(CertificateNo));
            POSDB.AddInParameter(command, "DCount", DbType.Decimal, DCount);
            POSDB.AddInParameter(command, "DSize", DbType.String, CLRToDBValueConverter.ConvertString(DSize));
            POSDB.AddInParameter(command, "DWeight", DbType.Decimal, DWeight);
            POSDB.AddInParameter(command, "DValue", DbType.Decimal, DValue);
            POSDB.AddInParameter(command, "DDesc", DbType.String, CLRToDBValueConverter.ConvertString(DDesc));
            POSDB.AddInParameter(command, "CCount", DbType.Decimal, CCount);
            POSDB.AddInParameter(command, "CWeight", DbType.Decimal, CWeight);
            POSDB.AddInParameter(command, "CValue", DbType.String, CValue);
            POSDB.AddInParameter(command, "CDesc", DbType.String, CLRToDBValueConverter.ConvertString(CDesc));
            POSDB.AddInParameter(command, "OCount", DbType.Decimal, OCount);
            POSDB.AddInParameter(command, "OWeight", DbType.Decimal, OWeight);
            POSDB.AddInParameter(command, "OValue", DbType.Decimal, OValue);
            POSDB.AddInParameter(command, "ODesc", DbType.String, CLRToDBValueConverter.ConvertString(ODesc));
            POSDB.AddInParameter(command, "OtherCharge", DbType.Decimal, OtherCharge);
            // LastModifiedOn is not nullable here. UpdateItem always supplies
            // AppContext.CurrentDate for it.
            POSDB.AddInParameter(command, "LastModifiedOn", DbType.DateTime, LastModifiedOn);
            POSDB.AddInParameter(command, "Generated", DbType.DateTime, generated);

            // posReturnBehavior is bound without ConvertString. UpdateItem defaults it to "P" when
            // the column is null.
            POSDB.AddInParameter(command, "POSReturnBehavior", DbType.String, posReturnBehavior);

            POSDB.AddInParameter(command, "PriceChangeLimit", DbType.Decimal, PriceChangeLimit);
            // hsnsacmainId is 0 when the downloaded column was null, because UpdateItem reads it
            // with a default of 0.
            POSDB.AddInParameter(command, "HSNSACMasterId", DbType.Int32, hsnsacmainId);

            // isExtinct may be null, because UpdateItem reads it with ToNullableInt and not with a
            // default.
            POSDB.AddInParameter(command, "ISEXTINCT", DbType.Int32, isExtinct);

            POSDB.AddInParameter(command, "UDFString01", DbType.String, CLRToDBValueConverter.ConvertString(UDFString01));
            POSDB.AddInParameter(command, "UDFString02", DbType.String, CLRToDBValueConverter.ConvertString(UDFString02));
            POSDB.AddInParameter(command, "UDFString03", DbType.String, CLRToDBValueConverter.ConvertString(UDFString03));
            POSDB.AddInParameter(command, "UDFString04", DbType.String, CLRToDBValueConverter.ConvertString(UDFString04));
            POSDB.AddInParameter(command, "UDFString05", DbType.String, CLRToDBValueConverter.ConvertString(UDFString05));
            POSDB.AddInParameter(command, "UDFString06", DbType.String, CLRToDBValueConverter.ConvertString(UDFString06));
            POSDB.AddInParameter(command, "UDFString07", DbType.String, CLRToDBValueConverter.ConvertString(UDFString07));
            POSDB.AddInParameter(command, "UDFString08", DbType.String, CLRToDBValueConverter.ConvertString(UDFString08));
            POSDB.AddInParameter(command, "UDFString09", DbType.String, CLRToDBValueConverter.ConvertString(UDFString09));
            POSDB.AddInParameter(command, "UDFString10", DbType.String, CLRToDBValueConverter.ConvertString(UDFString10));
            POSDB.AddInParameter(command, "UDFNum01", DbType.Decimal, UDFNum01);
            POSDB.AddInParameter(command, "UDFNum02", DbType.Decimal, UDFNum02);
            POSDB.AddInParameter(command, "UDFNum03", DbType.Decimal, UDFNum03);
            POSDB.AddInParameter(command, "UDFNum04", DbType.Decimal, UDFNum04);
            POSDB.AddInParameter(command, "UDFNum05", DbType.Decimal, UDFNum05);
            POSDB.AddInParameter(command, "UDFDate01", DbType.DateTime, UDFDate01);
            POSDB.AddInParameter(command, "UDFDate02", DbType.DateTime, UDFDate02);
            POSDB.AddInParameter(command, "UDFDate03", DbType.DateTime, UDFDate03);
            POSDB.AddInParameter(command, "UDFDate04", DbType.DateTime, UDFDate04);
            POSDB.AddInParameter(command, "UDFDate05", DbType.DateTime, UDFDate05);

            // One database round trip for the existence check and one for the write happen per
            // item, inside the caller's transaction when called from SaveItem.
            RunLoggedExecuteNonQuery_Local(command);
        }

        #endregion DxItem CRUD Methods

        #region DxItemPrice CRUD Methods

        /// <summary>
        /// Upserts a single price row keyed on ItemPriceId. Unlike the other upserts, the insert
        /// and update branches build different parameter lists.
        /// </summary>
        public void UpsertItemPrice(string ItemPriceId, string ItemId, DateTime EffectiveDate, decimal RSP, decimal MRP, int IsExtinct, DateTime LastModifiedOn)
        {
            string sqlText = "";
            // A price id not found in v_ItemPrice is inserted together with its ItemId. The update
            // branch never sends ItemId, so an existing price row keeps the item it was created
            // for.
            if (GetItemPrice(ItemPriceId).Tables[0].Rows.Count == 0)
            {
                sqlText = "spDxItemPriceIns";
                DbCommand command = POSDB.GetStoredProcCommand(sqlText);
                POSDB.AddInParameter(command, "ItemPriceId", DbType.String, CLRToDBValueConverter.ConvertString(ItemPriceId));
                POSDB.AddInParameter(command, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(ItemId));
                POSDB.AddInParameter(command, "EffectiveDate", DbType.DateTime, EffectiveDate);
                POSDB.AddInParameter(command, "RSP", DbType.Decimal, RSP);
                POSDB.AddInParameter(command, "MRP", DbType.Decimal, MRP);
                POSDB.AddInParameter(command, "IsExtinct", DbType.Int32, IsExtinct);
                POSDB.AddInParameter(command, "LastModifiedOn ", DbType.DateTime, LastModifiedOn);
                // The modifier is the SYSTEM user id read in the constructor, for both inserts and
                // updates.
                POSDB.AddInParameter(command, "LastModifiedById", DbType.Int32, _systemUserId);
                RunLoggedExecuteNonQuery_Local(command);
            }
            else
            {
                // Updates change the effective date, both prices, the extinct flag and the audit
                // columns of an existing price id.
                sqlText = "spDxItemPriceUpd";
                DbCommand command = POSDB.GetStoredProcCommand(sqlText);
                POSDB.AddInParameter(command, "ItemPriceId", DbType.String, CLRToDBValueConverter.ConvertString(ItemPriceId));
                POSDB.AddInParameter(command, "EffectiveDate", DbType.DateTime, EffectiveDate);
                POSDB.AddInParameter(command, "RSP", DbType.Decimal, RSP);
                POSDB.AddInParameter(command, "MRP", DbType.Decimal, MRP);
                POSDB.AddInParameter(command, "IsExtinct", DbType.Int32, IsExtinct);
                POSDB.AddInParameter(command, "LastModifiedOn ", DbType.DateTime, LastModifiedOn);
                POSDB.AddInParameter(command, "LastModifiedById", DbType.Int32, _systemUserId);
                RunLoggedExecuteNonQuery_Local(command);
            }
        }

        /// <summary>
        /// Returns the HO base URL and API key pairs from POSApiConfig, each with its latest
        /// EffectiveFrom. SaveItem does not use it.
        /// </summary>
        public DataSet GetAPIConfiguration()
        {
            // Grouping by HOBaseURL and APIKey yields one row per distinct pair. If one URL
            // appears with keys K1 and K2, the result has two rows, each with its own maximum
            // EffectiveFrom.
            string query = "Select HOBaseURL,max(EffectiveFrom) EffectiveFrom,APIKey from POSApiConfig " +
                       " group by HOBaseURL,APIKey";
            // The text is run as given through the logged helper, so it appears in the log before
            // execution.
            return LoggedGetDataSet(query);
        }

        /// <summary>
        /// Reads UserId of the SYSTEM user through the base class scalar helper. Called once from
        /// the constructor.
        /// </summary>
        private int GetSystemUserId()
        {
            object scalarValue = GetScalar("v_AppUser", new ColumnList("UserId"), new FilterCriteria("UserName='SYSTEM'"), null);
            // A missing row or a null UserId becomes 0 through the converter default, and that 0
            // is then sent as LastModifiedById.
            return DBValueToCLRConverter.ToInt(scalarValue, 0);
        }


        #endregion DxItemPrice CRUD Methods

        #region Local Utility Functions

        /// <summary>
        /// Prepares a value for placement between single quotes in the hand-built filter strings
        /// used by the lookups below.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Each single quote is doubled, so O'Neil becomes O''Neil, and null stays null.
            // Concatenating null into a filter string yields an empty value between the quotes.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Existence lookups for the hierarchy upserts. Each one builds a filter on the id, passes
        /// it with the view name to GetSQL through LoggedGetDataSet, and returns the whole DataSet.
        /// Callers read only the row count of Tables[0].
        /// </summary>
        private DataSet GetDivision(string id)
        {
            return LoggedGetDataSet("v_Division", null, new FilterCriteria("DivisionId='" + EscapeSqlValue(id) + "'"), null);
        }

        private DataSet GetSection(string id)
        {
            return LoggedGetDataSet("v_Section", null, new FilterCriteria("SectionId='" + EscapeSqlValue(id) + "'"), null);
        }

        private DataSet GetDepartment(string id)
        {
            return LoggedGetDataSet("v_Department", null, new FilterCriteria("DepartmentId = '" + EscapeSqlValue(id) + "'"), null);
        }

        private DataSet GetArticle(string id)
        {
            return LoggedGetDataSet("v_Article", null, new FilterCriteria("ArticleId = '" + EscapeSqlValue(id) + "'"), null);
        }

        /// <summary>
        /// Existence check for UpsertItem. It fetches all columns of matching v_Item rows, although
        /// only the count is used.
        /// </summary>
        private DataSet GetItems(string id)
        {
            return LoggedGetDataSet("v_Item", null, new FilterCriteria("ItemId = '" + EscapeSqlValue(id) + "'"), null);
        }
        /// <summary>
        /// Existence check for UpsertItemPrice, keyed on the string price id.
        /// </summary>
        private DataSet GetItemPrice(string id)
        {
            return LoggedGetDataSet("v_ItemPrice", null, new FilterCriteria("ItemPriceId = '" + EscapeSqlValue(id) + "'"), null);
        }
        #endregion Local Utility Functions

        #region Package Level Master Update functions

        /// <summary>
        /// Upserts each division row in table order. A row with a null DIVISIONID becomes an empty
        /// id through the "" default and is still upserted.
        /// </summary>
        private void UpdateDivision(DataTable division)
        {
            string id = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            int displayOrder = 0;
            // The loop variables are declared outside and overwritten on every row, so nothing
            // carries over between rows.
            foreach (DataRow dr in division.Rows)
            {
                id = DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                alias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                // A null DISPLAYORDER becomes 0.
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);

                UpsertDivision(id, name, alias, displayOrder);
            };
        }

        /// <summary>
        /// Reads DIVISIONID with each section so UpsertSection can link it to the parent written by
        /// UpdateDivision earlier in SaveItem.
        /// </summary>
        private void UpdateSection(DataTable section)
        {
            string id = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            string divisionId = string.Empty;
            int displayOrder = 0;
            foreach (DataRow dr in section.Rows)
            {
                divisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                id = DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                alias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);

                UpsertSection(id, name, alias, divisionId, displayOrder);
            }
        }

        /// <summary>
        /// Department rows carry their parent SECTIONID and an IMG_CONVENTION column. The table
        /// must contain that column or the indexer throws.
        /// </summary>
        private void UpdateDepartment(DataTable department)
        {
            string id = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            string sectionId = string.Empty;
            int displayOrder = 0;
            string imageConvention = string.Empty;
            foreach (DataRow dr in department.Rows)
            {
                sectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                id = DBValueToCLRConverter.ToString(dr["DEPARTMENTID"], "");
                name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                alias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                // DataRow's string indexer throws ArgumentException when a column name is not in
                // the table. The downloaded table's schema must therefore include every column
                // named in these methods.
                imageConvention = DBValueToCLRConverter.ToString(dr["IMG_CONVENTION"], "");

                UpsertDepartment(id, name, alias, sectionId, displayOrder, imageConvention);
            }
        }

        /// <summary>
        /// Article rows link to departments through DEPARTMENTID. They are upserted after
        /// departments so that parent exists.
        /// </summary>
        private void UpdateArticle(DataTable article)
        {
            string id = string.Empty;
            string name = string.Empty;
            string departmentId = string.Empty;
            foreach (DataRow dr in article.Rows)
            {
                departmentId = DBValueToCLRConverter.ToString(dr["DEPARTMENTID"], "");
                id = DBValueToCLRConverter.ToString(dr["ARTICLEID"], "");
                name = DBValueToCLRConverter.ToString(dr["NAME"], "");

                UpsertArticle(id, name, departmentId);
            };
        }

        /// <summary>
        /// Converts each downloaded item row into the long argument list of UpsertItem. Columns
        /// read with a default get "" or 0 when null. Columns read with ToNullable converters keep
        /// null.
        /// </summary>
        private void UpdateItem(DataTable item)
        {
            string id = string.Empty;
            string barcode = null; string name = string.Empty; string shortName = string.Empty;
            string articleId = string.Empty; string Cat1 = string.Empty; string Cat2 = string.Empty; string Cat3 = string.Empty;
            string Cat4 = string.Empty; string Cat5 = string.Empty; string Cat6 = string.Empty; string Cat7 = string.Empty; string Cat8 = string.Empty;
            int isInventoryItem = 0, allowPriceChangeInPOS = 0; string UOM = string.Empty; decimal saleFactor = 0; int autoQtyPopup = 0;
            string vatCode = string.Empty; decimal MRP = 0; decimal RSP = 0; string blockSale = string.Empty; DateTime? blockSaleBefore = null;
            DateTime? blockSaleAfter = null; string blockSaleReason = string.Empty; string negativeStockAlert = string.Empty; int isPriceIncludesTax = 0;
            string multiPriceActionInPOS = string.Empty;int isCycleCountInProgress = 0; int isMetal = 0; string priceTerm = string.Empty; string priceBasis = string.Empty; 
            string metalId = string.Empty;decimal netWeight = 0; decimal grossWeight = 0; string jobCostBasis = string.Empty; decimal jobCostAmt = 0; decimal partQty = 0; 
            string certificateNo = string.Empty;decimal dCount = 0; string dSize = string.Empty; decimal dWeight = 0; decimal dValue = 0; string dDesc = string.Empty; 
            decimal cCount = 0;decimal cWeight = 0; decimal cValue = 0; string cDesc = string.Empty; decimal oCount = 0; decimal oWeight = 0; decimal oValue = 0;
            // lastModifiedOn is set once here and is never read from the row, so every item in one
            // call gets the same AppContext.CurrentDate value.
            string oDesc = string.Empty;decimal otherCharge = 0;  DateTime lastModifiedOn = AppContext.CurrentDate; DateTime? generated = null; string desc1 = "";
            string desc2 = "";string desc3 = "";string desc4 = "";string desc5 = "";string desc6 = "";decimal? num1 = null;decimal? num2 = null;decimal? num3 = null;
            string posReturnBehavior = string.Empty;decimal? PriceChangeLimit = null;int hsnsacmainId = 0;string UDFString01 = "";string UDFString02 = "";string UDFString03 = "";string UDFString04 = "";
            string UDFString05 = ""; string UDFString06 = "";string UDFString07 = "";string UDFString08 = "";string UDFString09 = ""; string UDFString10 = "";decimal? UDFNum01 = null;decimal? UDFNum02 = null;decimal? UDFNum03 = null;
            decimal? UDFNum04 = null;decimal? UDFNum05 = null;   DateTime? UDFDate01 = null;DateTime? UDFDate02 = null;DateTime? UDFDate03 = null;DateTime? UDFDate04 = null;DateTime? UDFDate05 = null; int? isExtinct = null;
            
            // Each iteration reassigns every variable that UpsertItem receives except
            // lastModifiedOn. Values from one row never leak into the next.
            foreach (DataRow dr in item.Rows)
            {
                id = DBValueToCLRConverter.ToString(dr["ITEMID"], "");
                barcode = DBValueToCLRConverter.ToString(dr["BARCODE"], "");
                name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                shortName = DBValueToCLRConverter.ToString(dr["SHORTNAME"], "");
                articleId = DBValueToCLRConverter.ToString(dr["ARTICLEID"], "");
                Cat1 = DBValueToCLRConverter.ToString(dr["CAT1"], "");
                Cat2 = DBValueToCLRConverter.ToString(dr["CAT2"], "");
                Cat3 = DBValueToCLRConverter.ToString(dr["CAT3"], "");
                Cat4 = DBValueToCLRConverter.ToString(dr["CAT4"], "");
                Cat5 = DBValueToCLRConverter.ToString(dr["CAT5"], "");
                Cat6 = DBValueToCLRConverter.ToString(dr["CAT6"], "");
                Cat7 = DBValueToCLRConverter.ToString(dr["CAT7"], "");
                Cat8 = DBValueToCLRConverter.ToString(dr["CAT8"], "");
                isInventoryItem = DBValueToCLRConverter.ToInt(dr["ISINVENTORYITEM"], 0);
                allowPriceChangeInPOS = DBValueToCLRConverter.ToInt(dr["ALLOWPRICECHANGEINPOS"], 0);
                UOM = DBValueToCLRConverter.ToString(dr["UOM"], "");
                saleFactor = DBValueToCLRConverter.ToDecimal(dr["SALEFACTOR"], 0);
                autoQtyPopup = DBValueToCLRConverter.ToInt(dr["AUTOQTYPOPUP"], 0);
                vatCode = DBValueToCLRConverter.ToString(dr["VATCODE"], "");
                MRP = DBValueToCLRConverter.ToDecimal(dr["MRP"], 0);
                RSP = DBValueToCLRConverter.ToDecimal(dr["RSP"], 0);
                blockSale = DBValueToCLRConverter.ToString(dr["BLOCKSALE"], "");
                blockSaleBefore = DBValueToCLRConverter.ToNullableDateTime(dr["BLOCKSALEBEFORE"]);
                blockSaleAfter = DBValueToCLRConverter.ToNullableDateTime(dr["BLOCKSALEAFTER"]);
                blockSaleReason = DBValueToCLRConverter.ToString(dr["BLOCKSALEREASON"], "");
                negativeStockAlert = DBValueToCLRConverter.ToString(dr["NEGATIVESTOCKALERT"], "");
                isPriceIncludesTax = DBValueToCLRConverter.ToInt(dr["ISPRICEINCLUDESTAX"], 0);
                multiPriceActionInPOS = DBValueToCLRConverter.ToString(dr["MULTIPRICEACTIONINPOS"], "");
                isCycleCountInProgress = DBValueToCLRConverter.ToInt(dr["ISCYCLECOUNTINPROGRESS"], 0);
                isMetal = DBValueToCLRConverter.ToInt(dr["ISMETAL"], 0);
                priceTerm = DBValueToCLRConverter.ToString(dr["PRICETERM"], "");
                priceBasis = DBValueToCLRConverter.ToString(dr["PRICEBASIS"], "");
                metalId = DBValueToCLRConverter.ToString(dr["METALID"], "");
                netWeight = DBValueToCLRConverter.ToDecimal(dr["NETWEIGHT"], 0);
                grossWeight = DBValueToCLRConverter.ToDecimal(dr["GROSSWEIGHT"], 0);
                jobCostBasis = DBValueToCLRConverter.ToString(dr["JOBCOSTBASIS"], "");
                jobCostAmt = DBValueToCLRConverter.ToDecimal(dr["JOBCOSTAMT"], 0);
                partQty = DBValueToCLRConverter.ToDecimal(dr["PARTQTY"], 0);
                certificateNo = DBValueToCLRConverter.ToString(dr["CERTIFICATENO"], "");
                dCount = DBValueToCLRConverter.ToDecimal(dr["DCOUNT"], 0);
                dSize = DBValueToCLRConverter.ToString(dr["DSIZE"], "");
                dWeight = DBValueToCLRConverter.ToDecimal(dr["DWEIGHT"], 0);
                dValue = DBValueToCLRConverter.ToDecimal(dr["DVALUE"], 0);
                dDesc = DBValueToCLRConverter.ToString(dr["DDESC"], "");
                cCount = DBValueToCLRConverter.ToDecimal(dr["CCOUNT"], 0);
                cWeight = DBValueToCLRConverter.ToDecimal(dr["CWEIGHT"], 0);
                cValue = DBValueToCLRConverter.ToDecimal(dr["CVALUE"], 0);
                cDesc = DBValueToCLRConverter.ToString(dr["CDESC"], "");
                oCount = DBValueToCLRConverter.ToDecimal(dr["OCOUNT"], 0);
                oWeight = DBValueToCLRConverter.ToDecimal(dr["OWEIGHT"], 0);
                oValue = DBValueToCLRConverter.ToDecimal(dr["OVALUE"], 0);
                oDesc = DBValueToCLRConverter.ToString(dr["ODESC"], "");
                otherCharge = DBValueToCLRConverter.ToDecimal(dr["OTHERCHARGE"], 0);
                generated = DBValueToCLRConverter.ToNullableDateTime(dr["GENERATED"]);
                desc1 = DBValueToCLRConverter.ToString(dr["Desc1"], "");
                desc2 = DBValueToCLRConverter.ToString(dr["Desc2"], "");
                desc3 = DBValueToCLRConverter.ToString(dr["Desc3"], "");
                desc4 = DBValueToCLRConverter.ToString(dr["Desc4"], "");
                desc5 = DBValueToCLRConverter.ToString(dr["Desc5"], "");
                desc6 = DBValueToCLRConverter.ToString(dr["Desc6"], "");
                num1 = DBValueToCLRConverter.ToNullableDecimal(dr["Num1"]);
                num2 = DBValueToCLRConverter.ToNullableDecimal(dr["Num2"]);
                num3 = DBValueToCLRConverter.ToNullableDecimal(dr["Num3"]);
                // POSReturnBehavior is the only string column read with a non-empty default, so a
                // null value is sent as "P".
                posReturnBehavior = DBValueToCLRConverter.ToString(dr["POSReturnBehavior"], "P");
                // Price change limit, HSN/SAC id and the UDF numbers and dates below keep their
                // own defaults. Nullable converters leave null for null columns, while
                // hsnsacmainId falls back to 0.
                PriceChangeLimit = DBValueToCLRConverter.ToNullableDecimal(dr["PRICECHANGELIMIT"]);
                hsnsacmainId = DBValueToCLRConverter.ToInt(dr["HSNSACMASTERID"], 0);
                UDFString01 = DBValueToCLRConverter.ToString(dr["UDFString01"], "");
                UDFString02 = DBValueToCLRConverter.ToString(dr["UDFString02"], "");
                UDFString03 = DBValueToCLRConverter.ToString(dr["UDFString03"], "");
                UDFString04 = DBValueToCLRConverter.ToString(dr["UDFString04"], "");
                UDFString05 = DBValueToCLRConverter.ToString(dr["UDFString05"], "");
                UDFString06 = DBValueToCLRConverter.ToString(dr["UDFString06"], "");
                UDFString07 = DBValueToCLRConverter.ToString(dr["UDFString07"], "");
                UDFString08 = DBValueToCLRConverter.ToString(dr["UDFString08"], "");
                UDFString09 = DBValueToCLRConverter.ToString(dr["UDFString09"], "");
                UDFString10 = DBValueToCLRConverter.ToString(dr["UDFString10"], "");
                UDFNum01 = DBValueToCLRConverter.ToNullableDecimal(dr["UDFNum01"]);
                UDFNum02 = DBValueToCLRConverter.ToNullableDecimal(dr["UDFNum02"]);
                UDFNum03 = DBValueToCLRConverter.ToNullableDecimal(dr["UDFNum03"]);
                UDFNum04 = DBValueToCLRConverter.ToNullableDecimal(dr["UDFNum04"]);
                UDFNum05 = DBValueToCLRConverter.ToNullableDecimal(dr["UDFNum05"]);
                UDFDate01 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDate01"]);
                UDFDate02 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDate02"]);
                UDFDate03 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDate03"]);
                UDFDate04 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDate04"]);
                UDFDate05 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDate05"]);
                // IsExtinct uses the nullable converter, so a null column stays null.
                // UpdateItemPrice instead uses a 0 default for its ISEXTINCT column.
                isExtinct = DBValueToCLRConverter.ToNullableInt(dr["IsExtinct"]);

                // Arguments are positional and must follow UpsertItem's parameter order. For
                // example, cValue sits between cWeight and cDesc in both places.
                UpsertItem(id, barcode, name, shortName, articleId, Cat1, Cat2, Cat3, Cat4, Cat5, Cat6, Cat7, Cat8, isInventoryItem, allowPriceChangeInPOS, UOM,
                    saleFactor, autoQtyPopup, vatCode, MRP, RSP, blockSale, blockSaleBefore, blockSaleAfter, blockSaleReason, negativeStockAlert, isPriceIncludesTax,
                    multiPriceActionInPOS, isCycleCountInProgress, isMetal, priceTerm, priceBasis, metalId, netWeight, grossWeight, jobCostBasis, jobCostAmt, partQty,
                    certificateNo, dCount, dSize, dWeight, dValue, dDesc, cCount, cWeight, cValue, cDesc, oCount, oWeight, oValue, oDesc, otherCharge, lastModifiedOn,
                    generated, desc1, desc2, desc3, desc4, desc5, desc6, num1, num2, num3, posReturnBehavior, PriceChangeLimit, hsnsacmainId, UDFString01, UDFString02,
                    UDFString03, UDFString04, UDFString05, UDFString06, UDFString07, UDFString08, UDFString09, UDFString10, UDFNum01, UDFNum02, UDFNum03, UDFNum04,
                    UDFNum05, UDFDate01, UDFDate02, UDFDate03, UDFDate04, UDFDate05, isExtinct);
            }
        }

        /// <summary>
        /// Upserts each price row. EffectiveDate holds only the fallback date, and the per-row
        /// value is read into delDate.
        /// </summary>
        private void UpdateItemPrice(DataTable itemPrice)
        {
            string ItemPriceId = string.Empty;
            string ItemId = string.Empty;
            // AppContext.CurrentDate is captured once. It is the fallback for a null EFFECTIVEDATE
            // and the LastModifiedOn for every row.
            DateTime EffectiveDate = AppContext.CurrentDate;
            DateTime delDate = EffectiveDate;
            decimal RSP = 0;
            decimal MRP = 0;
            int IsExtinct = 0;
            // LastModifiedOn is not updated inside the loop, so all price rows in the table share
            // this one timestamp.
            DateTime LastModifiedOn = EffectiveDate;
            foreach (DataRow dr in itemPrice.Rows)
            {
                ItemPriceId = DBValueToCLRConverter.ToString(dr["ITEMPRICEID"], "");
                ItemId = DBValueToCLRConverter.ToString(dr["ITEMID"], "");
                // A row with a null EFFECTIVEDATE is written with the current date captured above.
                delDate = DBValueToCLRConverter.ToDateTime(dr["EFFECTIVEDATE"], EffectiveDate);
                RSP = DBValueToCLRConverter.ToDecimal(dr["RSP"], 0);
                MRP = DBValueToCLRConverter.ToDecimal(dr["MRP"], 0);
                IsExtinct = DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);
                UpsertItemPrice(ItemPriceId, ItemId, delDate, RSP, MRP, IsExtinct, LastModifiedOn);
            }
        }

        /// <summary>
        /// Upserts HSN/SAC master rows. It runs before items in SaveItem because items refer to
        /// HSNSACMASTERID.
        /// </summary>
        private void UpdateHSNSACMaster(DataTable invhsnsacmain)
        {
            // Writes the table's name to the log before processing. Reading TableName also means a
            // null table throws here, before any row is touched.
            Logger.LogToFile(invhsnsacmain.TableName.ToString());
            string hsnsacCode = string.Empty;
            string hsnsacMasterId = string.Empty;
            string description = string.Empty;
            DateTime createdOn = AppContext.CurrentDate;
            int isExtinct = 0;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in invhsnsacmain.Rows)
            {
                hsnsacCode = DBValueToCLRConverter.ToString(dr["HSNSACCODE"], "");
                hsnsacMasterId = DBValueToCLRConverter.ToString(dr["HSNSACMASTERID"], "");
                description = DBValueToCLRConverter.ToString(dr["DESCRIPTION"], "");
                // Null CREATEDON or LASTMODIFIEDON values fall back to AppContext.CurrentDate,
                // read again for each row.
                createdOn = DBValueToCLRConverter.ToDateTime(dr["CREATEDON"], AppContext.CurrentDate);
                lastModifiedOn = DBValueToCLRConverter.ToDateTime(dr["LASTMODIFIEDON"], AppContext.CurrentDate);
                isExtinct = DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);

                UpsertHSNSACMaster(hsnsacCode, hsnsacMasterId, description, createdOn, lastModifiedOn, isExtinct);
            }
        }
        /// <summary>
        /// The branches are ordered the other way from the hierarchy upserts: an existing id takes
        /// the update path first. Both procedures get the same six parameters.
        /// </summary>
        private void UpsertHSNSACMaster(string hsnsacCode, string hsnsacMasterId, string description, DateTime createdOn, DateTime lastModifiedOn, int isExtinct)
        {
            string sqlText = "";
            // The lookup goes through the public GetHSNSACMaster, which calls the base GetDataSet
            // directly. This query is therefore not written to the log as the LoggedGetDataSet
            // lookups are.
            if (GetHSNSACMaster(new FilterCriteria("HSNSACMasterId = '" + EscapeSqlValue(hsnsacMasterId) + "'")).Rows.Count > 0)
            {
                sqlText = "spDxHSNSACMasterUpd";
                DbCommand command = POSDB.GetStoredProcCommand(sqlText);
                POSDB.AddInParameter(command, "HSNSACMasterId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacMasterId));
                POSDB.AddInParameter(command, "HSNSACCode", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacCode));
                POSDB.AddInParameter(command, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
                POSDB.AddInParameter(command, "IsExtinct", DbType.Int32, isExtinct);
                POSDB.AddInParameter(command, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(command, "LastModifiedon", DbType.DateTime, lastModifiedOn);
                RunLoggedExecuteNonQuery_Local(command);
            }
            else
            {
                sqlText = "spDxHSNSACMasterIns";
                DbCommand command = POSDB.GetStoredProcCommand(sqlText);
                POSDB.AddInParameter(command, "HSNSACMasterId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacMasterId));
                POSDB.AddInParameter(command, "HSNSACCode", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacCode));
                POSDB.AddInParameter(command, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
                POSDB.AddInParameter(command, "IsExtinct", DbType.Int32, isExtinct);
                POSDB.AddInParameter(command, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(command, "LastModifiedon", DbType.DateTime, lastModifiedOn);
                RunLoggedExecuteNonQuery_Local(command);
            }
        }

        /// <summary>
        /// Returns the first table from v_HSNSACMaster for any filter, and null criteria are passed
        /// through unchanged. UpsertHSNSACMaster uses it for its existence test.
        /// </summary>
        public DataTable GetHSNSACMaster(FilterCriteria criteria)
        {
            return GetDataSet("v_HSNSACMaster", null, criteria, null).Tables[0];
        }

        /// <summary>
        /// Upserts HSN/SAC detail rows. A null table is skipped quietly, unlike the earlier Update
        /// methods, so a package may omit detail data.
        /// </summary>
        private void UpdateHSNSACDetail(DataTable invhsnsacdetail)
        {
            // Returning here still lets SaveItem go on to the slab table and call Complete.
            if (invhsnsacdetail == null) return;
            int Site_Code = 0;
            string hsnsacDetailId = string.Empty;
            string hsnsacMasterId = string.Empty;
            DateTime effectiveDate = AppContext.CurrentDate;
            string gstRateId = string.Empty;
            string remarks = string.Empty;
            int slabAppl = 0;
            string slabBasis = string.Empty;

            foreach (DataRow dr in invhsnsacdetail.Rows)
            {
                Site_Code = DBValueToCLRConverter.ToInt(dr["SITE_CODE"], 0);
                hsnsacDetailId = DBValueToCLRConverter.ToString(dr["HSNSACDETAILID"], "");
                hsnsacMasterId = DBValueToCLRConverter.ToString(dr["HSNSACMASTERID"], "");
                // A null EFFECTIVEDATE falls back to AppContext.CurrentDate, and null SlabAppl
                // becomes 0.
                effectiveDate = DBValueToCLRConverter.ToDateTime(dr["EFFECTIVEDATE"], AppContext.CurrentDate);
                gstRateId = DBValueToCLRConverter.ToString(dr["GSTRATEID"], "");
                remarks = DBValueToCLRConverter.ToString(dr["REMARKS"], "");
                slabAppl = DBValueToCLRConverter.ToInt(dr["SlabAppl"], 0);
                slabBasis = DBValueToCLRConverter.ToString(dr["SlabBasis"], "");

                UpsertHSNSACDetail(Site_Code, hsnsacDetailId, hsnsacMasterId, effectiveDate, gstRateId, remarks, slabAppl, slabBasis);
            }
        }

        /// <summary>
        /// Check-then-write on HSNSACDetailId in v_HSNSACDetail. The update and insert procedures
        /// receive identical parameter lists.
        /// </summary>
        private void UpsertHSNSACDetail(int site_Code, string hsnsacDetailId, string hsnsacMasterId, DateTime effectiveDate,
                                        string gstRateId, string remarks, int slabAppl, string slabBasis)
        {
            string sqlText = "";
            // The detail id is quoted and escaped like the other string keys. Any matching row
            // makes this an update.
            if (GetHSNSACDetail(new FilterCriteria("HSNSACDetailId = '" + EscapeSqlValue(hsnsacDetailId) + "'")).Rows.Count > 0)
            {
                sqlText = "spDxHSNSACDetailUpd";
                DbCommand command = POSDB.GetStoredProcCommand(sqlText);
                POSDB.AddInParameter(command, "HSNSACDetailId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacDetailId));
                POSDB.AddInParameter(command, "HSNSACMasterId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacMasterId));
                POSDB.AddInParameter(command, "EffectiveDate", DbType.DateTime, effectiveDate);
                POSDB.AddInParameter(command, "GSTRateId", DbType.String, CLRToDBValueConverter.ConvertString(gstRateId));
                POSDB.AddInParameter(command, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(command, "SlabAppl", DbType.Int32, slabAppl);
                POSDB.AddInParameter(command, "SlabBasis", DbType.String, CLRToDBValueConverter.ConvertString(slabBasis));
                RunLoggedExecuteNonQuery_Local(command);
            }
            else
            {
                sqlText = "spDxHSNSACDetailIns";
                DbCommand command = POSDB.GetStoredProcCommand(sqlText);
                POSDB.AddInParameter(command, "HSNSACDetailId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacDetailId));
                POSDB.AddInParameter(command, "HSNSACMasterId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacMasterId));
                POSDB.AddInParameter(command, "EffectiveDate", DbType.DateTime, effectiveDate);
                POSDB.AddInParameter(command, "GSTRateId", DbType.String, CLRToDBValueConverter.ConvertString(gstRateId));
                POSDB.AddInParameter(command, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(command, "SlabAppl", DbType.Int32, slabAppl);
                POSDB.AddInParameter(command, "SlabBasis", DbType.String, CLRToDBValueConverter.ConvertString(slabBasis));
                RunLoggedExecuteNonQuery_Local(command);
            }
        }

        /// <summary>
        /// Returns the first table from v_HSNSACDetail for the given filter. It is not routed
        /// through the logging wrapper.
        /// </summary>
        private DataTable GetHSNSACDetail(FilterCriteria criteria)
        {
            return GetDataSet("v_HSNSACDetail", null, criteria, null).Tables[0];
        }

        /// <summary>
        /// Replaces HSN/SAC slab rows rather than upserting them: existing slabs for one master id
        /// are deleted and then every row in the table is inserted.
        /// </summary>
        private void UpdateHSNSACSlab(DataTable INVHSNSACSLAB)
        {
            if (INVHSNSACSLAB == null) return;
            // An empty table returns before the delete, so existing slabs are left as they are
            // when the package has no slab rows.
            if (INVHSNSACSLAB.Rows.Count == 0) return;

            // The master id for the delete comes only from the first row. If the table holds slabs
            // for masters A and B, only A's old slabs are removed before both sets are inserted.
            string hsnsacMasterId = DBValueToCLRConverter.ToString(INVHSNSACSLAB.Rows[0]["HSNSACMasterId"], "");
            // This delete and the inserts below share SaveItem's transaction, so a failed insert
            // also undoes the delete.
            DeleteHSNSACSlab(hsnsacMasterId);

            string hsnsscslabId = string.Empty;
            string hsnsscdetailId = string.Empty;
            string hsnsscmasterId = string.Empty;
            decimal amountfrom = 0.00M;
            string gstrateid = string.Empty;
            string remarks = string.Empty;
            // Every slab row is inserted with its own ids. The rows arrive as SaveItem received
            // them, in table order.
            foreach (DataRow dr in INVHSNSACSLAB.Rows)
            {
                hsnsscslabId = DBValueToCLRConverter.ToString(dr["HSNSACSlabId"], "");
                hsnsscdetailId = DBValueToCLRConverter.ToString(dr["HSNSACDetailId"], "");
                hsnsscmasterId = DBValueToCLRConverter.ToString(dr["HSNSACMasterId"], "");
                amountfrom = DBValueToCLRConverter.ToDecimal(dr["AmountFrom"], 0.00M);
                gstrateid = DBValueToCLRConverter.ToString(dr["GSTRateId"], "");
                remarks = DBValueToCLRConverter.ToString(dr["Remarks"], "");

                InsertHSNSACSlab(hsnsscslabId, hsnsscdetailId, hsnsscmasterId, amountfrom, gstrateid, remarks);
            }
        }
        public void DeleteHSNSACSlab(string HSNSACMasterId)
        {
            string sqlText = "spDxHSNSACSlabDel";
            DbCommand command = POSDB.GetStoredProcCommand(sqlText);
            POSDB.AddInParameter(command, "HSNSACMasterId", DbType.String, HSNSACMasterId);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Inserts one slab row with no existence check. The caller must clear conflicting rows
        /// first, which UpdateHSNSACSlab does with DeleteHSNSACSlab.
        /// </summary>
        public void InsertHSNSACSlab(string hsnsscslabId, string hsnsscdetailId, string hsnsscmasterId,
                                        decimal amountfrom, string gstrateid, string remarks)
        {
            string sqlText = "spDxHSNSACSlabIns";
            DbCommand command = POSDB.GetStoredProcCommand(sqlText);
            POSDB.AddInParameter(command, "HSNSACSlabId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsscslabId));
            POSDB.AddInParameter(command, "HSNSACDetailId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsscdetailId));
            POSDB.AddInParameter(command, "HSNSACMasterId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsscmasterId));
            POSDB.AddInParameter(command, "AmountFrom", DbType.Decimal, amountfrom);
            POSDB.AddInParameter(command, "GSTRateId", DbType.String, CLRToDBValueConverter.ConvertString(gstrateid));
            POSDB.AddInParameter(command, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Upserts GST rate rows, reading SITE_CODE, the integer GSTRATEID, the tax rates and the
        /// audit dates from each row. SaveItem does not call it.
        /// </summary>
        private void UpdateGSTRates(DataTable gstrates)
        {
            int Site_Code = 0;
            int gstRateId = 0;
            string taxName = string.Empty;
            string remarks = string.Empty;
            decimal igstRate = 0.00M;
            decimal cgstRate = 0.00M;
            decimal sgstRate = 0.00M;
            decimal cessRate = 0.00M;
            int isExtinct = 0;
            DateTime createdOn = AppContext.CurrentDate;
            DateTime lastModifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in gstrates.Rows)
            {
                Site_Code = DBValueToCLRConverter.ToInt(dr["SITE_CODE"], 0);
                gstRateId = DBValueToCLRConverter.ToInt(dr["GSTRATEID"], 0);
                taxName = DBValueToCLRConverter.ToString(dr["TAXNAME"], "");
                remarks = DBValueToCLRConverter.ToString(dr["REMARKS"], "");
                // Null rate columns become 0, so a row without a cess rate is stored with a
                // CessRate of 0.
                igstRate = DBValueToCLRConverter.ToDecimal(dr["IGSTRATE"], 0);
                cgstRate = DBValueToCLRConverter.ToDecimal(dr["CGSTRATE"], 0);
                sgstRate = DBValueToCLRConverter.ToDecimal(dr["SGSTRATE"], 0);
                cessRate = DBValueToCLRConverter.ToDecimal(dr["CESSRATE"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(dr["ISEXTINCT"], 0);
                createdOn = DBValueToCLRConverter.ToDateTime(dr["CREATEDON"], AppContext.CurrentDate);
                lastModifiedOn = DBValueToCLRConverter.ToDateTime(dr["LASTMODIFIEDON"], AppContext.CurrentDate);

                UpsertGSTRates(Site_Code, gstRateId, taxName, remarks, igstRate, cgstRate, sgstRate, cessRate, isExtinct, createdOn, lastModifiedOn);
            }
        }

        /// <summary>
        /// Check-then-write on the integer GSTRateId in v_GSTRate. An existing id is updated and a
        /// new one inserted, with the same ten parameters.
        /// </summary>
        private void UpsertGSTRates(int site_Code, int gstRateId, string taxName, string remarks,
                                        decimal igstRate, decimal cgstRate, decimal sgstRate, decimal cessRate, int isExtinct, DateTime createdOn, DateTime lastModifiedOn)
        {
            string sqlText = "";
            // The id is an int, so it goes into the filter unquoted. For example, 5 gives the
            // filter GSTRateId = 5.
            if (GetGSTRate(new FilterCriteria("GSTRateId = " + gstRateId)).Rows.Count > 0)
            {
                sqlText = "spDxGSTRateUpd";
                DbCommand command = POSDB.GetStoredProcCommand(sqlText);
                POSDB.AddInParameter(command, "GSTRateId", DbType.Int32, gstRateId);
                POSDB.AddInParameter(command, "TaxName", DbType.String, CLRToDBValueConverter.ConvertString(taxName));
                POSDB.AddInParameter(command, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(command, "IGSTRate", DbType.Decimal, igstRate);
                POSDB.AddInParameter(command, "CGSTRate", DbType.Decimal, cgstRate);
                POSDB.AddInParameter(command, "SGSTRate", DbType.Decimal, sgstRate);
                POSDB.AddInParameter(command, "CessRate", DbType.Decimal, cessRate);
                POSDB.AddInParameter(command, "IsExtinct", DbType.Int32, isExtinct);
                POSDB.AddInParameter(command, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(command, "LastModifiedon", DbType.DateTime, lastModifiedOn);
                RunLoggedExecuteNonQuery_Local(command);
            }
            else
            {
                sqlText = "spDxGSTRateIns";
                DbCommand command = POSDB.GetStoredProcCommand(sqlText);
                POSDB.AddInParameter(command, "GSTRateId", DbType.Int32, gstRateId);
                POSDB.AddInParameter(command, "TaxName", DbType.String, CLRToDBValueConverter.ConvertString(taxName));
                POSDB.AddInParameter(command, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(command, "IGSTRate", DbType.Decimal, igstRate);
                POSDB.AddInParameter(command, "CGSTRate", DbType.Decimal, cgstRate);
                POSDB.AddInParameter(command, "SGSTRate", DbType.Decimal, sgstRate);
                POSDB.AddInParameter(command, "CessRate", DbType.Decimal, cessRate);
                POSDB.AddInParameter(command, "IsExtinct", DbType.Int32, isExtinct);
                POSDB.AddInParameter(command, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(command, "LastModifiedon", DbType.DateTime, lastModifiedOn);
                RunLoggedExecuteNonQuery_Local(command);
            }
        }

        /// <summary>
        /// Returns the first table of v_GSTRate rows matching the filter, for UpsertGSTRates'
        /// existence test.
        /// </summary>
        private DataTable GetGSTRate(FilterCriteria criteria)
        {
            return GetDataSet("v_GSTRate", null, criteria, null).Tables[0];
        }

        #endregion Package Level Master Update functions

        #region Logged functions

        /// <summary>
        /// Builds a SELECT with the base GetSQL from a view name, optional columns, filter and
        /// sort, logs it and runs it. The hierarchy, item and price lookups use this.
        /// </summary>
        private DataSet LoggedGetDataSet(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            string query = "";
            try
            {
                // Raising the indent nests this query's log lines under the calling operation. The
                // finally block lowers it again on every path.
                Logger.IndentLevel++;

                // If GetSQL itself throws, query is still "" and the catch block logs an empty
                // line before the error.
                query = GetSQL(source, columnsToFetch, criteria, order);
                Logger.LogToFile(query);

                return GetDataSet(query);
            }
            catch (Exception ex)
            {
                Logger.LogToFile(query);
                Logger.LogError(ex);
                // A bare throw rethrows the original exception with its stack. Callers inside
                // SaveItem therefore abort the transaction as well.
                throw;
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Runs a complete SQL text with the same indent, log and rethrow handling as the overload
        /// above. GetAPIConfiguration uses it.
        /// </summary>
        private DataSet LoggedGetDataSet(string query)
        {
            try
            {
                Logger.IndentLevel++;

                Logger.LogToFile(query);

                return GetDataSet(query);
            }
            catch (Exception ex)
            {
                Logger.LogToFile(query);
                Logger.LogError(ex);
                throw;
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Runs every stored procedure command in this class. It logs the procedure name, applies
        /// the configured timeout and executes. On failure it logs each parameter before
        /// rethrowing.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(DbCommand command)
        {
            try
            {
                Logger.IndentLevel++;

                Logger.LogToFile(string.Format("Running command: {0}", command.CommandText));
                // The timeout is applied here and not where commands are built, so every procedure
                // call gets _commandTimeout. By default that is 300 seconds.
                command.CommandTimeout = _commandTimeout;
                // A command that already has a connection is executed on it directly. Commands
                // from POSDB.GetStoredProcCommand are left to the Database object, which supplies
                // the connection.
                if (command.Connection != null)
                    command.ExecuteNonQuery();
                else
                    POSDB.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                // The exception is logged first. The parameter dump that follows shows which
                // values were sent when the error happened.
                Logger.LogError(ex);
                string errLogLine = "Parameter collection state: ";
                Logger.LogToFile(errLogLine);
                foreach (DbParameter param in command.Parameters)
                {
                    // DBNull values are written as NULL. Other values are written with their
                    // ToString form, so a decimal parameter of 12.50 appears as Value: 12.50.
                    errLogLine = "Name: " + param.ParameterName + ", Type: " + param.DbType + ", Value: " +
                        (param.Value == System.DBNull.Value ? "NULL" : param.Value);
                    Logger.LogToFile(errLogLine);
                }
                // Rethrowing after logging keeps the failure visible to SaveItem, so its
                // transaction scope is disposed without Complete.
                throw;
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Runs a raw SQL text statement with indented logging. It executes through
        /// POSDB.ExecuteNonQuery with CommandType.Text and does not apply _commandTimeout.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(string sqlText)
        {
            try
            {
                Logger.IndentLevel++;

                Logger.LogToFile(sqlText);

                DbCommand command = POSDB.GetSqlStringCommand(sqlText);
                // This call takes the text directly and gets its own command from POSDB. Nothing
                // set on the local command affects it.
                POSDB.ExecuteNonQuery(CommandType.Text, sqlText);
            }
            catch (Exception ex)
            {
                // On failure the SQL text is logged again next to the error, and the exception is
                // rethrown unchanged.
                Logger.LogToFile(sqlText);
                Logger.LogError(ex);
                throw;
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }
        #endregion Logged functions
    }
}
