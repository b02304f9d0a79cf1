/*
 * Reads and writes goods-return documents, and the lookup data used to price and tax them, through
 * the inherited POSDB database and GetDataSet helper. Most read methods pass a view name to
 * GetDataSet together with the caller's columns, filter and sort order. The rate, tax and slab
 * lookups instead build a complete SELECT string, with every quoted value passed through
 * EscapeSqlString. Save writes the header through an insert or update stored procedure, then uses
 * the header id it gets back to relink packets and reinsert items, per-item charges and document
 * charges. CloseDocument reads the stored DataVersion before it changes the status, and
 * UpdateTransferQty adds a signed quantity to an advice item.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;

using Microsoft.Practices.EnterpriseLibrary.Data;

using IXLEDEX.DocNumbering.DataAccess;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.DataAccess;
using NPOS.Types.GoodReturn;
using NPOS.Types.GST;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.GoodReturn.DataAccess.SQL
{
    /// <summary>
    /// POSDB and GetDataSet are not declared here, so they come from DataAccessBaseSQL. Every
    /// public method reads or writes through them.
    /// </summary>
    public class GoodReturnDataAccess : DataAccessBaseSQL, IGoodReturnDataAccess
    {
        /// <summary>
        /// Returns goods-return document headers from the v_GRTDoc view. CloseDocument also uses
        /// this method to read a document's current DataVersion.
        /// </summary>
        public DataSet GetGRTDocuments(
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            return GetDataSet("v_GRTDoc", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Returns goods-return item lines from the v_GRTItem view, filtered and sorted as the
        /// caller asks.
        /// </summary>
        public DataSet GetGRTItems(
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            return GetDataSet("v_GRTItem", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Two sources: when useCachedData is true, the whole DataSet stored under "ItemCache" is
        /// returned and columnsToFetch, criteria and sortOrder have no effect. Otherwise the v_Item
        /// view is queried with those arguments.
        /// </summary>
        public DataSet GetItems(
            bool useCachedData,
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            DataSet ds = null;

            if (useCachedData)
            {
                // The cache must be loaded before a cached read is asked for. If "ItemCache" is
                // absent, the call fails with a DALException built from the
                // ItemMaster_ItemNotLoaded resource string rather than falling back to the
                // database.
                if (!CacheManager.Instance.IsInCache("ItemCache"))
                    throw new VeldeBex.Core.DALException(string.Format(AppContext.ResourceManager.GetString("ItemMaster_ItemNotLoaded")));

                // The cached object is cast straight to DataSet. Callers receive whatever instance
                // the cache holds, not a filtered copy.
                ds = (DataSet)CacheManager.Instance.GetFromCache("ItemCache");
            }
            else
            {
                ds = GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
            }

            return ds;
        }

        /// <summary>
        /// Returns item replenishment history rows from v_ItemReplnHistory. The per-source rate
        /// lookups below join the ItemReplnHistory table to find each item's last advice line.
        /// </summary>
        public DataSet GetItemReplenishmentHistory(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_ItemReplnHistory", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Finds the advice rate of the last advice line recorded in ItemReplnHistory for this item
        /// from this replenishment source. The join matches GRCAdviceItemId to LastGRCAdviceItemId,
        /// and only the id and AdviceRate columns are returned. An empty table means no such
        /// history exists.
        /// </summary>
        public DataSet GetItemRateOfLastAdviceFromSelectedReplenishmentSource(string itemId, string replenishmentSourceId)
        {
            // Despite its name, the string holds a whole SELECT statement. Both ids sit inside
            // single quotes, so any quote they contain is doubled by EscapeSqlString.
            string extraFilterCriteria = string.Format("SELECT gai.GRCAdviceItemId, gai.AdviceRate FROM v_GRCAdviceItem gai, ItemReplnHistory irh WHERE gai.GRCAdviceItemId = irh.LastGRCAdviceItemId AND irh.StoreReplnSourceId = '{0}' and  irh.ItemId = '{1}'", EscapeSqlString(replenishmentSourceId), EscapeSqlString(itemId));

            return GetDataSet(extraFilterCriteria);
        }

        /// <summary>
        /// The same history join, but for any source other than the given one. Only the newest row
        /// is kept, ordered by advice document date, then advice creation time, then advice item
        /// id, all descending. For example, two other sources with advice dates of the same day are
        /// split by whichever advice was created later.
        /// </summary>
        public DataSet GetItemRateOfLastAdviceFromOtherReplenishmentSource(string itemId, string replenishmentSourceId)
        {
            string extraFilterCriteria = string.Format("SELECT  top 1 * FROM v_GRCAdviceItem gai, ItemReplnHistory irh WHERE gai.GRCAdviceItemId = irh.LastGRCAdviceItemId AND irh.StoreReplnSourceId != '{0}' and  irh.ItemId = '{1}' order by  GRCAdviceDocDate desc, AdviceCreatedOn desc, GRCAdviceItemId desc", EscapeSqlString(replenishmentSourceId), EscapeSqlString(itemId));

            return GetDataSet(extraFilterCriteria);
        }
        /// <summary>
        /// Returns the latest stock entry for the item whose StockType is one of the four listed
        /// codes and whose Rate is above zero. IsNull makes a null rate count as 0, so such rows
        /// are excluded. Entries on the same document date are ranked by the higher rate first.
        /// </summary>
        public DataSet GetItemRateFromOpeningLocalPurchaseConversion(string itemId)
        {
            string extraFilterCriteria = string.Format("SELECT Top 1 * FROM v_Stock WHERE ItemId = '{0}' AND (StockType = 'OPN' OR StockType = 'CONVRC' OR StockType = 'PUR' OR StockType = 'MISI') AND IsNull(Rate, 0) > 0 order by EntryDocDate desc, Rate desc", EscapeSqlString(itemId));

            return GetDataSet(extraFilterCriteria);
        }

        /// <summary>
        /// Returns every term configured for the replenishment source, at any operation level.
        /// Compare GetDefaultItemChargesForReplenishmentSource, which keeps only line-level rows.
        /// </summary>
        public System.Data.DataSet GetDefaultTermForReplenishmentSource(string replenishmentSourceId)
        {
            string displayColumns = "ChargeId, ChargeName, DisplayOrder, Factor, Basis, BasisDisplay, Sign, Formula, IsTax, Source, SourceDisplay";
            return GetDataSet("v_StoreReplnSourceTerm", new ColumnList(displayColumns), new FilterCriteria("StoreReplnSourceId = '" + EscapeSqlString(replenishmentSourceId) + "'"), null);
        }

        /// <summary>
        /// Picks the single other-tax row in force on effectiveDate for the given form
        /// applicability and tax code.
        /// </summary>
        public DataSet GetOtherTax(int formApplicability, DateTime effectiveDate, string itemVatCode)
        {
            // The date condition is produced by Utilities.CreateSQLDateFilter and appended as raw
            // SQL. It limits rows to EffectiveDate on or before the given date.
            string dateCondition = Utilities.CreateSQLDateFilter("EffectiveDate", "<=", effectiveDate, true);

            // IsExtinct is compared with the integer value of YesNo.No, so retired rates are
            // skipped. Ordering by EffectiveDate descending keeps the most recent rate already in
            // effect, and on equal dates the higher Rate wins.
            string extraFilterCriteria = string.Format("SELECT Top 1 * FROM v_OtherTax WHERE IsExtinct = {0} AND FormApplicable = {1} AND TaxCode = '{2}' AND " + dateCondition + " order by EffectiveDate desc, Rate desc", (int)YesNo.No, formApplicability, EscapeSqlString(itemVatCode));

            return GetDataSet(extraFilterCriteria);
        }

        /// <summary>
        /// Same columns and view as GetDefaultTermForReplenishmentSource, with an added
        /// OperationLevel = 'L' condition, so only item-level charges come back.
        /// </summary>
        public DataSet GetDefaultItemChargesForReplenishmentSource(string replenishmentSourceId)
        {
            string displayColumns = "ChargeId, ChargeName, DisplayOrder, Factor, Basis, BasisDisplay, Sign, Formula, IsTax, Source, SourceDisplay";
            return GetDataSet("v_StoreReplnSourceTerm", new ColumnList(displayColumns), new FilterCriteria("StoreReplnSourceId = '" + EscapeSqlString(replenishmentSourceId) + "' AND OperationLevel = 'L'"), null);
        }

        /// <summary>
        /// Fetches every column of one advice item by id. The id is compared as a quoted string.
        /// </summary>
        public DataSet GetGRCAdviceItem(string grcAdviceItemId)
        {
            return GetDataSet("v_GRCAdviceItem", null, new FilterCriteria("GRCAdviceItemId = '" + EscapeSqlString(grcAdviceItemId) + "'"), null);
        }

        /// <summary>
        /// Loads the charge rows of one advice item. ChargeAmt and ChargeAppAmt are renamed
        /// AdviceChargeAmt and AdviceChargeAppAmt, so callers can tell advice amounts apart from
        /// the return's own charge amounts.
        /// </summary>
        public DataSet GetGRCAdviceChargeItem(string grcAdviceItemId)
        {
            string displayColumns = "ChargeId, ChargeName, DisplayOrder, Factor, Basis, BasisDisplay, Sign, Formula, IsTax, Source, SourceDisplay, ChargeAmt as AdviceChargeAmt, ChargeAppAmt as AdviceChargeAppAmt, GSTComponent";
            return GetDataSet("v_GRCAdviceChargeItem", new ColumnList(displayColumns), new FilterCriteria("GRCAdviceItemId = '" + EscapeSqlString(grcAdviceItemId) + "'"), null);
        }

        /// <summary>
        /// Reads additional cess rates from V_GSTADDCESSRATE. Any selection of a maximum has to
        /// come from the caller's criteria and sort order, because none is applied here.
        /// </summary>
        public DataSet GetMaxAdditionalCess(
               ColumnList columnsToFetch,
               FilterCriteria criteria,
               SortOrder sortOrder
               )
        {
            return GetDataSet("V_GSTADDCESSRATE", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetVat(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Vat", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Returns document-level charges of goods returns from v_GRTCharge. Save writes these rows
        /// through spGRTChargeIns.
        /// </summary>
        public DataSet GetGRTCharge(
            ColumnList columnsToFetch,
            FilterCriteria criteria,
            SortOrder sortOrder
            )
        {
            return GetDataSet("v_GRTCharge", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Returns per-item charges of goods returns. The column list is fixed inside the method,
        /// so the caller's columnsToFetch is replaced.
        /// </summary>
        public DataSet GetGRTChargeItem(
            ColumnList columnsToFetch,
            FilterCriteria criteria,
            SortOrder sortOrder
            )
        {
            // Selecting * together with the two aliases adds AdviceChargeAmt and
            // AdviceChargeAppAmt beside the original columns. The result then carries the same
            // column names that GetGRCAdviceChargeItem produces.
            columnsToFetch = new ColumnList(new string[] { "*", "ChargeAmt as AdviceChargeAmt", "ChargeAppAmt as AdviceChargeAppAmt" });
            return GetDataSet("v_GRTChargeItem", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetCharges(
                       ColumnList columnsToFetch,
                       FilterCriteria criteria,
                       SortOrder sortOrder
                       )
        {
            return GetDataSet("v_Charge", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetReplenishmentSources(
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            return GetDataSet("v_StoreReplnSource", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetStore(
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            return GetDataSet("v_Store", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetReasons(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns stock points from v_StockPoint. Save stores the chosen one as OutStockPointId.
        /// </summary>
        public DataSet GetStockPoints(
                ColumnList columnList,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            return GetDataSet("v_StockPoint", columnList, criteria, sortOrder);
        }

        /// <summary>
        /// Returns document numbering schemes. Save passes the chosen scheme id only when it
        /// inserts a new document.
        /// </summary>
        public DataSet GetDocSchemes(
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            return GetDataSet("v_DocScheme", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetUsers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AppUser", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditJournal", columnList, criteria, sortOrder);
        }

        public DataSet GetSettlementData(
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Returns packet documents from v_PacketDoc. Save links the selected packets to the return
        /// by setting GRTDocId on PACKETDOC rows.
        /// </summary>
        public DataSet GetAvailablePackets(
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            return GetDataSet("v_PacketDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPacketItems(
            ColumnList columnsToFetch,
            FilterCriteria criteria,
            SortOrder sortOrder
            )
        {
            return GetDataSet("v_PacketItem", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Reads HSN/SAC detail rows. The HSNSACDetailId found here is the key GetSlabDetail uses
        /// to pick a slab.
        /// </summary>
        public DataSet GetMaxHSNDetail(
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
                )
        {
            return GetDataSet("v_HSNSACDetail", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetGSTRate(
                ColumnList columnsToFetch,
                FilterCriteria criteria,
                SortOrder sortOrder
            )
        {
            return GetDataSet("v_GSTRate", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Returns the one slab whose lower bound is the greatest bound not above applicableAmount.
        /// With slabs starting at 0, 1000 and 5000 and an amount of 2500, the 1000 slab is
        /// returned. An amount below every lower bound gives an empty table.
        /// </summary>
        public DataSet GetSlabDetail(string HSNSACDetailId, decimal applicableAmount, TaxMethods method)
        {
            string extraFilterCriteria = "";

            // Only TaxMethods.Gst reads v_GSTSlabCalculator and its EffAmountFrom column. Any
            // other method reads v_HSNSACSlab and its AmountFrom column. The amount is inserted
            // unquoted, as a number.
            if (method == TaxMethods.Gst)
                extraFilterCriteria = String.Format("SELECT Top 1 * FROM v_GSTSlabCalculator WHERE EffAmountFrom <= {0} AND HSNSACDetailId = '{1}' ORDER BY EffAmountFrom DESC", applicableAmount, EscapeSqlString(HSNSACDetailId));
            else
                extraFilterCriteria = String.Format("SELECT Top 1 * FROM v_HSNSACSlab WHERE AmountFrom <= {0} AND HSNSACDetailId = '{1}' ORDER BY AmountFrom DESC", applicableAmount, EscapeSqlString(HSNSACDetailId));

            return GetDataSet(extraFilterCriteria);
        }

        /// <summary>
        /// Saves a whole goods-return document and returns its header id. A GRTDocId above zero
        /// updates that document; zero or less inserts a new one. The steps after the header all
        /// depend on the id obtained first. Rows in items, chargeItems, charge and packets are read
        /// by column name, so those tables must carry the columns used below.
        /// </summary>
        public int Save
            (
            int GRTDocId,
            string docNo,
            DateTime docDate,
            int StockPointId,
            string ReasonId,
            string ReplSourceId,
            string remarks,
            Decimal BasicAmt,
            Decimal GrossAmt,
            Decimal NetAmt,
            int isFormApplicable,
            string tradeGroupId,
            DataTable items,
            DataTable charge,
            DataTable chargeItems,
            DataTable packets,
            DateTime CreatedOn,
            int CreatedById,
            int modifiedBy,
            DateTime modifiedOn,
            Int64 dataVersion,
            string returnRateBasis,
            int? priceListId,
            string priceType,
            string discountMode,
            string includeTaxInDiscount,
            string discountBasis,
            decimal? discountFactor,
            decimal? multiplesOf,
            string roundLimit,
            string taxRateBasis,
            string ownerGSTINNO,
            string ownerGSTStateCode,
            string replnGSTINNO,
            string replnGSTStateCode,
            int docSchemeId,
            int terminalId,
            string UDFString1
            , string UDFString2
            , string UDFString3
            , string UDFString4
            , string UDFString5
            , string UDFString6
            , string UDFString7
            , string UDFString8
            , string UDFString9
            , string UDFString10
            , int? UDFNUM01
            , int? UDFNUM02
            , int? UDFNUM03
            , int? UDFNUM04
            , int? UDFNUM05
            , DateTime? UDFDATE01
            , DateTime? UDFDATE02
            , DateTime? UDFDATE03
            , DateTime? UDFDATE04
            , DateTime? UDFDATE05
            , string EwayBillNo
            , DateTime? ewayGeneratedOn
            , DateTime? ewayValidUpto

            )
        {
            string strProcName = "";
            DbCommand dbCommand;
            int result = 0;
            // Holds the database id of the item line most recently inserted, which the nested
            // charge-item inserts need as their parent reference.
            int newItemId = 0;

            // The update branch identifies the row and passes the caller's DataVersion along with
            // the modifier details. The insert branch instead passes creator, terminal and
            // document scheme, and declares NewId as an output parameter.
            if (GRTDocId > 0)
            {
                strProcName = "spGRTDocUpd";
                dbCommand = POSDB.GetStoredProcCommand(strProcName);

                POSDB.AddInParameter(dbCommand, "GRTDocId", DbType.Int32, GRTDocId);
                POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, modifiedBy);
                POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
            }
            else
            {
                strProcName = "spGRTDocIns";
                dbCommand = POSDB.GetStoredProcCommand(strProcName);

                POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, CreatedById);
                POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, CreatedOn);
                POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
                POSDB.AddInParameter(dbCommand, "DocSchemeId", DbType.String, docSchemeId);
                // NewId exists only on the insert command. Reading it after an update would fail,
                // which is why the id is taken from GRTDocId in that case.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            }

            // From here on both procedures receive the same header values. Most strings pass
            // through CLRToDBValueConverter.ConvertString, but ReplSourceId, ReasonId and remarks
            // are passed exactly as given.
            POSDB.AddInParameter(dbCommand, "DocNo", DbType.String, CLRToDBValueConverter.ConvertString(docNo));
            POSDB.AddInParameter(dbCommand, "DocDate", DbType.DateTime, docDate);
            POSDB.AddInParameter(dbCommand, "StoreReplnSourceId", DbType.String, ReplSourceId);
            POSDB.AddInParameter(dbCommand, "OutStockPointId", DbType.Int32, StockPointId);
            POSDB.AddInParameter(dbCommand, "ReasonId", DbType.String, ReasonId);
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, remarks);
            POSDB.AddInParameter(dbCommand, "BasicAmt", DbType.Decimal, BasicAmt);
            POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, GrossAmt);
            POSDB.AddInParameter(dbCommand, "NetAmt", DbType.Decimal, NetAmt);
            POSDB.AddInParameter(dbCommand, "FormApplicable", DbType.Int32, isFormApplicable);
            POSDB.AddInParameter(dbCommand, "TradeGroupId", DbType.String, CLRToDBValueConverter.ConvertString(tradeGroupId));
            POSDB.AddInParameter(dbCommand, "ReturnRateBasis", DbType.String, CLRToDBValueConverter.ConvertString(returnRateBasis));
            // Nullable ints, decimals and dates, such as priceListId and the UDF fields, are
            // passed as nullable values without conversion.
            POSDB.AddInParameter(dbCommand, "PriceListId", DbType.Int32, priceListId);
            POSDB.AddInParameter(dbCommand, "PriceType", DbType.String, CLRToDBValueConverter.ConvertString(priceType));
            POSDB.AddInParameter(dbCommand, "DiscountMode", DbType.String, CLRToDBValueConverter.ConvertString(discountMode));
            POSDB.AddInParameter(dbCommand, "IncludeTaxInDiscount", DbType.String, CLRToDBValueConverter.ConvertString(includeTaxInDiscount));
            POSDB.AddInParameter(dbCommand, "DiscountBasis", DbType.String, CLRToDBValueConverter.ConvertString(discountBasis));
            POSDB.AddInParameter(dbCommand, "DiscountFactor", DbType.Decimal, discountFactor);
            POSDB.AddInParameter(dbCommand, "MultiplesOf", DbType.Decimal, multiplesOf);
            POSDB.AddInParameter(dbCommand, "RoundLimit", DbType.String, CLRToDBValueConverter.ConvertString(roundLimit));
            POSDB.AddInParameter(dbCommand, "TaxRateBasis", DbType.String, CLRToDBValueConverter.ConvertString(taxRateBasis));
            POSDB.AddInParameter(dbCommand, "OwnerGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(ownerGSTINNO));
            POSDB.AddInParameter(dbCommand, "OwnerGSTINStateCode", DbType.String, CLRToDBValueConverter.ConvertString(ownerGSTStateCode));
            POSDB.AddInParameter(dbCommand, "CPGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(replnGSTINNO));
            POSDB.AddInParameter(dbCommand, "CPGSTINStateCode", DbType.String, CLRToDBValueConverter.ConvertString(replnGSTStateCode));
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
            POSDB.AddInParameter(dbCommand, "EWayBillNo", DbType.String, CLRToDBValueConverter.ConvertString(EwayBillNo));
            POSDB.AddInParameter(dbCommand, "EWayBillGeneratedOn", DbType.DateTime, ewayGeneratedOn);
            POSDB.AddInParameter(dbCommand, "EWayBillValidUpto", DbType.DateTime, ewayValidUpto);


            // The header is written before any child row, because item, charge and packet rows all
            // need the header id.
            POSDB.ExecuteNonQuery(dbCommand);

            // Get the id for the header record
            if (GRTDocId > 0)
                result = GRTDocId;
            else
                result = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            // Delete the details and re-enter the updated info. The header is already
            // updated and we have its Id
            if (GRTDocId > 0)
            {
                // On update, charges, charge items and item lines of this document are all deleted
                // and then reinserted from the tables passed in. Lines removed in memory therefore
                // disappear from the database as well.
                POSDB.ExecuteNonQuery(CommandType.Text, "DELETE FROM GRTCharge Where GRTDocId = " + GRTDocId);
                POSDB.ExecuteNonQuery(CommandType.Text, "DELETE FROM GRTChargeItem Where GRTDocId = " + GRTDocId);
                POSDB.ExecuteNonQuery(CommandType.Text, "DELETE FROM GRTItem Where GRTDocId = " + GRTDocId);
                // Packets linked earlier are released first, so only the packets present in the
                // packets table end up pointing at this document.
                POSDB.ExecuteNonQuery(CommandType.Text, "UPDATE PACKETDOC SET GRTDocId = NULL where GRTDocId = " + result);
            }

            // Update Packet Doc

            foreach (DataRow packetrow in packets.Rows)
            {
                // Links each listed packet to the saved document by its PacketDocId. A null id is
                // converted to 0 through the fallback argument.
                POSDB.ExecuteNonQuery(CommandType.Text, "UPDATE PACKETDOC SET GRTDocId = " + result + "WHERE ID =" + DBValueToCLRConverter.ToInt(packetrow["PacketDocId"], 0));
            }

            // Then insert all items in the details collection
            foreach (DataRow itemRow in items.Rows)
            {
                //DETAIL

                strProcName = "spGRTItemIns";
                // Each item row goes through spGRTItemIns under the header id. Row values,
                // including DBNull, are passed straight to the procedure without conversion.
                dbCommand = POSDB.GetStoredProcCommand(strProcName);
                POSDB.AddInParameter(dbCommand, "GRTDocId", DbType.Int32, result);
                POSDB.AddInParameter(dbCommand, "GRTAdviceItemId", DbType.Int32, itemRow["GRTAdviceItemId"]);
                POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, itemRow["ItemId"]);
                POSDB.AddInParameter(dbCommand, "ReturnQty", DbType.Decimal, itemRow["ReturnQty"]);
                POSDB.AddInParameter(dbCommand, "ReturnRate", DbType.Decimal, itemRow["ReturnRate"]);

                POSDB.AddInParameter(dbCommand, "BasicAmt", DbType.Decimal, itemRow["BasicAmt"]);

                POSDB.AddInParameter(dbCommand, "LChargeAmt", DbType.Decimal, itemRow["LChargeAmt"]);
                POSDB.AddInParameter(dbCommand, "LTaxAmt", DbType.Decimal, itemRow["LTaxAmt"]);
                POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, itemRow["GrossAmt"]);

                POSDB.AddInParameter(dbCommand, "LRemarks", DbType.String, itemRow["LRemarks"]);
                POSDB.AddInParameter(dbCommand, "PacketDocId", DbType.Int32, itemRow["PacketDocId"]);
                POSDB.AddInParameter(dbCommand, "PacketItemId", DbType.Int32, itemRow["PacketItemId"]);

                POSDB.AddInParameter(dbCommand, "ItemRateSource", DbType.String, itemRow["ItemRateSource"]);

                POSDB.AddInParameter(dbCommand, "basicprice", DbType.Decimal, itemRow["BasicPrice"]);

                POSDB.AddInParameter(dbCommand, "discountfactor", DbType.Decimal, itemRow["DiscountFactor"]);
                POSDB.AddInParameter(dbCommand, "discountamt", DbType.Decimal, itemRow["DiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "roundoff", DbType.Decimal, itemRow["RoundOff"]);

                POSDB.AddInParameter(dbCommand, "HSNSACCode", DbType.String, itemRow["HSNSACCode"]);
                // The procedure returns the new item id in NewId. That id is read right after
                // execution and becomes the parent of this line's charge items.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 11);
                POSDB.ExecuteNonQuery(dbCommand);

                // Get the detail id - the item or chargeitem to be saved need its reference..
                newItemId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

                //CHARGE ITEM
                foreach (DataRow chargeItemRow in chargeItems.Select("GRTItemId=" + DBValueToCLRConverter.ToInt(itemRow["GRTItemId"], 0)))
                {
                    // Charge items are matched to their line through the GRTItemId held in the
                    // in-memory items table, then stored under the newly generated id. For
                    // example, an item row with GRTItemId 3 that is saved as id 57 has every
                    // chargeItems row with GRTItemId=3 inserted with GRTItemId 57.
                    strProcName = "spGRTChargeItemIns";
                    dbCommand = POSDB.GetStoredProcCommand(strProcName);
                    POSDB.AddInParameter(dbCommand, "GRTDocId", DbType.Int32, result);
                    POSDB.AddInParameter(dbCommand, "GRTItemId", DbType.Int32, newItemId);
                    POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, chargeItemRow["DisplayOrder"]);
                    POSDB.AddInParameter(dbCommand, "ChargeId", DbType.String, chargeItemRow["ChargeId"]);
                    POSDB.AddInParameter(dbCommand, "Factor", DbType.Decimal, chargeItemRow["Factor"]);
                    POSDB.AddInParameter(dbCommand, "Basis", DbType.String, chargeItemRow["Basis"]);
                    POSDB.AddInParameter(dbCommand, "Sign", DbType.String, chargeItemRow["Sign"]);
                    POSDB.AddInParameter(dbCommand, "Formula", DbType.String, chargeItemRow["Formula"]);
                    POSDB.AddInParameter(dbCommand, "IsTax", DbType.Int32, chargeItemRow["IsTax"]);
                    POSDB.AddInParameter(dbCommand, "Source", DbType.String, chargeItemRow["Source"]);
                    POSDB.AddInParameter(dbCommand, "ChargeAmt", DbType.Decimal, chargeItemRow["ChargeAmt"]);
                    POSDB.AddInParameter(dbCommand, "ChargeAppAmt", DbType.Decimal, chargeItemRow["ChargeAppAmt"]);
                    POSDB.AddInParameter(dbCommand, "ChargeMode", DbType.String, chargeItemRow["ChargeMode"]);
                    POSDB.AddInParameter(dbCommand, "GSTComponent", DbType.String, chargeItemRow["GSTComponent"]);
                    POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 11);
                    POSDB.ExecuteNonQuery(dbCommand);
                }
            }

            // Then insert all items in the charges collection
            foreach (DataRow chargeRow in charge.Rows)
            {
                // Document-level charges are inserted after all items. They carry only the header
                // id, not an item reference.
                strProcName = "spGRTChargeIns";
                dbCommand = POSDB.GetStoredProcCommand(strProcName);
                POSDB.AddInParameter(dbCommand, "GRTDocId", DbType.Int32, result);
                POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, chargeRow["DisplayOrder"]);
                POSDB.AddInParameter(dbCommand, "ChargeId", DbType.String, chargeRow["ChargeId"]);

                POSDB.AddInParameter(dbCommand, "Factor", DbType.Decimal, chargeRow["Factor"]);
                POSDB.AddInParameter(dbCommand, "Basis", DbType.String, chargeRow["Basis"]);
                POSDB.AddInParameter(dbCommand, "Sign", DbType.String, chargeRow["Sign"]);
                POSDB.AddInParameter(dbCommand, "Formula", DbType.String, chargeRow["Formula"]);
                POSDB.AddInParameter(dbCommand, "IsTax", DbType.Int32, chargeRow["IsTax"]);
                POSDB.AddInParameter(dbCommand, "Source", DbType.String, chargeRow["Source"]);

                POSDB.AddInParameter(dbCommand, "ChargeAmt", DbType.Decimal, chargeRow["ChargeAmt"]);
                POSDB.AddInParameter(dbCommand, "ChargeAppAmt", DbType.Decimal, chargeRow["ChargeAppAmt"]);

                POSDB.AddInParameter(dbCommand, "ChargeMode", DbType.String, chargeRow["ChargeMode"]);
                POSDB.AddInParameter(dbCommand, "GSTComponent", DbType.String, chargeRow["GSTComponent"]);
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 11);
                POSDB.ExecuteNonQuery(dbCommand);
            }

            // On update this is the GRTDocId passed in; on insert it is the NewId returned by
            // spGRTDocIns.
            return result;
        }

        /// <summary>
        /// Deletes a document by passing only its id to spGRTDocDel. No DataVersion is supplied
        /// here, unlike Save and CloseDocument.
        /// </summary>
        public void Delete(int GRTId)
        {
            string strProcName = "spGRTDocDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strProcName);

            POSDB.AddInParameter(dbCommand, "GRTDocId", DbType.Int32, GRTId);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Marks a document closed by setting its status to 'C', recording who closed it and when.
        /// </summary>
        public void CloseDocument(int GRTDocId, DateTime closedOn, int closedBy)
        {
            string strProcName = "spGRTDocStatusUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(strProcName);

            // The stored DataVersion is read first and sent with the status update, so the
            // procedure receives the version currently in the database.
            DataSet dsGRTDoc = GetGRTDocuments(new ColumnList(new string[] { "DataVersion" }), new FilterCriteria("GRTDocId = " + GRTDocId), null);

            POSDB.AddInParameter(dbCommand, "GRTDocId", DbType.Int32, GRTDocId);
            POSDB.AddInParameter(dbCommand, "Status", DbType.String, 'C');
            POSDB.AddInParameter(dbCommand, "ClosedOn", DbType.DateTime, closedOn);
            POSDB.AddInParameter(dbCommand, "ClosedById", DbType.Int32, closedBy);
            // If no document matches GRTDocId, Rows[0] throws before the procedure runs. A null
            // DataVersion is sent as 0.
            POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, DBValueToCLRConverter.ToInt64(dsGRTDoc.Tables[0].Rows[0]["DataVersion"], 0));

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Adds the given quantity to the transferred quantity of an advice item.
        /// </summary>
        /// <param name="GRTAdviceDocId">Advice document id</param>
        /// <param name="GRTAdviceItemId">Advice item id</param>
        /// <param name="Qty">Positive or negative decimal quantity to be added</param>
        public void UpdateTransferQty(string GRTAdviceDocId, string GRTAdviceItemId, decimal Qty)
        {
            // Unlike the other queries, this statement uses parameters. isnull treats a missing
            // TransferredQty as 0: starting from null, a Qty of 5 gives 5, and a later Qty of -2
            // leaves 3. Only rows matching both the document id and the item id change.
            string strQuery = "Update GRTAdviceItem set TransferredQty = isnull(TransferredQty,0) + @Qty where GRTAdviceDocId = @GRTAdviceDocId and GRTAdviceItemId = @GRTAdviceItemId";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(strQuery);
            POSDB.AddInParameter(dbCommand, "Qty", DbType.Decimal, Qty);
            POSDB.AddInParameter(dbCommand, "GRTAdviceDocId", DbType.String, GRTAdviceDocId);
            POSDB.AddInParameter(dbCommand, "GRTAdviceItemId", DbType.String, GRTAdviceItemId);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns user-defined field configuration from v_UDFConfigDetail. These settings relate
        /// to the UDFString, UDFNUM and UDFDATE values that Save stores.
        /// </summary>
        public DataSet GetUDFInfo(
                    ColumnList columnsToFetch,
                    FilterCriteria criteria,
                    SortOrder sortOrder
                    )
        {
            return GetDataSet("v_UDFConfigDetail", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Doubles every single quote so that a value placed inside a quoted SQL literal keeps its
        /// quotes as data. For example, O'Neil becomes O''Neil. A null value stays null.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
