/*
 * Writes data-sync records into the local POS database through the shared POSDB handle: document
 * headers and items, opening stock, discount block lists, tax setups, loyalty and EMR
 * configuration, and price lists. Almost every method follows the same path: look up a stored
 * procedure command, bind the parameters, and run it through RunLoggedExecuteNonQuery_Local. The
 * insert methods for documents and items read back the procedure's NewId output as their return
 * value. UpsertOtherTax and UpsertPriceLists first query for an existing row and then choose the
 * insert or the update procedure. Several areas have a delete method for a key and an insert
 * method for single rows, so a caller can clear the old rows before adding new ones.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using System.Transactions;
using NPOS.Types;
using NPOS.Types.DataSync;
using VeldeBex.Core;
using System.Data.SqlClient;
using Common.Types;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {
        public int InsertMiscDocumentItem(int miscDocId, string parentId, string parentDetailId, string itemId, decimal quantity, decimal rate)
        {
            //TaskId:2886 Implemented stored procedure for insertion.
            string SQL = "";
            SQL = "spDxMiscDocItemIns";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "MiscDocId", DbType.Int32, miscDocId);
            base.POSDB.AddInParameter(cmd, "ParentId", DbType.String, CLRToDBValueConverter.ConvertString(parentId));
            base.POSDB.AddInParameter(cmd, "ParentDetailId", DbType.String, CLRToDBValueConverter.ConvertString(parentDetailId));
            base.POSDB.AddInParameter(cmd, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(itemId));
            base.POSDB.AddInParameter(cmd, "Qty", DbType.Decimal, quantity);
            base.POSDB.AddInParameter(cmd, "Rate", DbType.Decimal, rate);
            // Output parameter that the procedure fills. It can only be read after the command has
            // run (see the return line).
            base.POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            RunLoggedExecuteNonQuery_Local(cmd);
            // If the procedure leaves NewId as DBNull, ToString gives an empty string and
            // int.Parse throws FormatException. In that case the method throws instead of
            // returning an id.
            return int.Parse(base.POSDB.GetParameterValue(cmd, "NewId").ToString());
        }
        public void PostStockInBulk(DataTable stock)
        {
            //TaskId:2886 Implemented stored procedure for bulk insertion.
            String SQL = "";

            SQL = "spDxOPNStockInsBatch";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            
            // The table goes in as a single table-valued parameter (SqlDbType.Structured). SQL
            // Server matches its columns by position to the table type that the procedure
            // declares, so the DataTable's column order and types must match that type.
            base.POSDB.AddInParameter(cmd, "StockTableVar", SqlDbType.Structured, stock);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        public int InsertConversionDocument(int parentId, string conDocType, string conDocNumber, DateTime conDocDate, string refDocNumber, decimal serviceAmt, string vendorId,
                                          string processName, string remarks, string authorizedby, DateTime? authorizedOn, string lastModifiedBy, DateTime? lastModifiedOn)
        {
            //TaskId:2886 Implemented stored procedure for insertion.
            string SQL = "";
            SQL = "spDxConvDocIns";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "ConvDocParentId", DbType.Int32, parentId);
            base.POSDB.AddInParameter(cmd, "ConvDocType", DbType.String, CLRToDBValueConverter.ConvertString(conDocType));
            base.POSDB.AddInParameter(cmd, "DocNo", DbType.String, CLRToDBValueConverter.ConvertString(conDocNumber));
            base.POSDB.AddInParameter(cmd, "DocDate", DbType.DateTime, conDocDate);
            base.POSDB.AddInParameter(cmd, "VendorId", DbType.String, CLRToDBValueConverter.ConvertString(vendorId));
            base.POSDB.AddInParameter(cmd, "ConvDocProcessName", DbType.String, CLRToDBValueConverter.ConvertString(processName));
            base.POSDB.AddInParameter(cmd, "RefDocNo", DbType.String, CLRToDBValueConverter.ConvertString(refDocNumber));
            base.POSDB.AddInParameter(cmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            base.POSDB.AddInParameter(cmd, "ServiceAmt", DbType.Decimal, serviceAmt);
            base.POSDB.AddInParameter(cmd, "AuthorizedBy", DbType.String, CLRToDBValueConverter.ConvertString(authorizedby));
            // authorizedOn and lastModifiedOn are nullable and are passed without conversion, so
            // the procedure must accept a missing value for these dates.
            base.POSDB.AddInParameter(cmd, "AuthorizedOn", DbType.DateTime, authorizedOn);
            base.POSDB.AddInParameter(cmd, "LastModifiedBy", DbType.String, CLRToDBValueConverter.ConvertString(lastModifiedBy));
            base.POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            base.POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            RunLoggedExecuteNonQuery_Local(cmd);
            // Same read-back as the other inserts. A DBNull NewId makes int.Parse throw
            // FormatException.
            return int.Parse(base.POSDB.GetParameterValue(cmd, "NewId").ToString());
        }
        public int InsertConversionDocumentItem(int conversionDocId, string parentId, string parentDetailId, int stockPointId, string itemId, decimal quantity, decimal rate, decimal? serviceRate, decimal? serviceAmt, string lRemarks, int seq)
        {
            //TaskId:2886 Implemented stored procedure for insertion.
            string SQL = "";
            SQL = "spDxConvDocItemIns";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
           base.POSDB.AddInParameter(cmd, "ConvDocId", DbType.Int32, conversionDocId);
            base.POSDB.AddInParameter(cmd, "ParentId", DbType.String, CLRToDBValueConverter.ConvertString(parentId));
            base.POSDB.AddInParameter(cmd, "ParentDetailId", DbType.String, CLRToDBValueConverter.ConvertString(parentDetailId));
            base.POSDB.AddInParameter(cmd, "StockPointId", DbType.Int32, stockPointId);
            base.POSDB.AddInParameter(cmd, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(itemId));
            base.POSDB.AddInParameter(cmd, "Qty", DbType.Decimal, quantity);
            base.POSDB.AddInParameter(cmd, "Rate", DbType.Decimal, rate);
            // lRemarks is bound directly, without the ConvertString step that the other string
            // fields in this method go through.
            base.POSDB.AddInParameter(cmd, "Remarks", DbType.String, lRemarks);
            base.POSDB.AddInParameter(cmd, "ServiceRate", DbType.Decimal, serviceRate);
            base.POSDB.AddInParameter(cmd, "ServiceAmt", DbType.Decimal, serviceAmt);
            base.POSDB.AddInParameter(cmd, "Seq", DbType.Int32, seq);
            base.POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            RunLoggedExecuteNonQuery_Local(cmd);
            return int.Parse(base.POSDB.GetParameterValue(cmd, "NewId").ToString());
        }
        /// <summary>
        /// Removes the block-list rows stored for one discount. discountId is bound as it is,
        /// without ConvertString.
        /// </summary>
        public void DeleteDiscountBlockList(String discountId)
        {
            //TaskId:2886 Implemented stored procedure for feature deletion.
            String SQL = "";

            SQL = "spDxDiscountBlockListDel";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "DiscountId", DbType.String, discountId);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        public void InsertDiscountBlockList(String discountBlockListId,
                                            String discountId,
                                            String division,
                                            string section, string department,
                                            string article,
                                            string cat1,
                                            string cat2,
                                            string cat3,
                                            string cat4,
                                            string cat5,
                                            string cat6,
                                            string desc1,
                                            string desc2,
                                            string desc3,
                                            string desc4,
                                            string desc5,
                                            string desc6, string itemId)
        {
            //TaskId:2886 Implemented stored procedure for insertion.
            String SQL = "";

            SQL = "spDxDiscountBlockListIns";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "DiscountBlockListId", DbType.String, discountBlockListId);
            base.POSDB.AddInParameter(cmd, "DiscountId", DbType.String, discountId);
            base.POSDB.AddInParameter(cmd, "Division", DbType.String, division);
            base.POSDB.AddInParameter(cmd, "Section", DbType.String, section);
            base.POSDB.AddInParameter(cmd, "Department", DbType.String, department);
            base.POSDB.AddInParameter(cmd, "Article", DbType.String, article);
            base.POSDB.AddInParameter(cmd, "Cat1", DbType.String, cat1);
            base.POSDB.AddInParameter(cmd, "Cat2", DbType.String, cat2);
            base.POSDB.AddInParameter(cmd, "Cat3", DbType.String, cat3);
            base.POSDB.AddInParameter(cmd, "Cat4", DbType.String, cat4);
            base.POSDB.AddInParameter(cmd, "Cat5", DbType.String, cat5);
            base.POSDB.AddInParameter(cmd, "Cat6", DbType.String, cat6);
            base.POSDB.AddInParameter(cmd, "Desc1", DbType.String, desc1);
            base.POSDB.AddInParameter(cmd, "Desc2", DbType.String, desc2);
            base.POSDB.AddInParameter(cmd, "Desc3", DbType.String, desc3);
            base.POSDB.AddInParameter(cmd, "Desc4", DbType.String, desc4);
            base.POSDB.AddInParameter(cmd, "Desc5", DbType.String, desc5);
            base.POSDB.AddInParameter(cmd, "Desc6", DbType.String, desc6);
            base.POSDB.AddInParameter(cmd, "ItemId", DbType.String, itemId);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        public void RecalculateVAT(int requestedId, DateTime recalculateDate, DateTime reqSentDate)
        {
            //TaskId:2886 Implemented stored procedure for insertion.
            String SQL = "";

            SQL = "spDxTaxRecalcHistoryIns";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "RequestID", DbType.Int32, requestedId);
            // RecalcDate is bound as DbType.Date, so any time of day on recalculateDate is
            // dropped. ReqSentDate is bound as DateTime and keeps its time.
            base.POSDB.AddInParameter(cmd, "RecalcDate", DbType.Date, recalculateDate);
            base.POSDB.AddInParameter(cmd, "ReqSentDate", DbType.DateTime, reqSentDate);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Inserts or updates an "other tax" definition. Both procedures get the same thirteen
        /// parameters, so only the procedure name depends on whether the tax already exists.
        /// </summary>
        public void UpsertOtherTax(string taxId, string taxCode, string name, string description, DateTime effectiveDate, decimal rate,
            int isExtinct, DateTime lastModifiedOn, int rangeAppl, string basis, int formApplicable, string taxGroupId, string tradeGroupId)
        {
            //TaskId:2886 Implemented new Stored procedure for Update/Insert (UpSert) process.
            string SQL = "";

            if (GetOtherTax(taxId).Tables[0].Rows.Count == 0)
                SQL = "spDxOtherTaxIns";
            else
                SQL = "spDxOtherTaxUpd";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "TaxId", DbType.String, CLRToDBValueConverter.ConvertString(taxId));
            base.POSDB.AddInParameter(cmd, "TaxCode", DbType.String, CLRToDBValueConverter.ConvertString(taxCode));
            base.POSDB.AddInParameter(cmd, "Name", DbType.String, CLRToDBValueConverter.ConvertString(name));
            base.POSDB.AddInParameter(cmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
            // EffectiveDate and LastModifiedOn (below) are both bound as DbType.Date, so their
            // time parts are not kept.
            base.POSDB.AddInParameter(cmd, "EffectiveDate", DbType.Date, effectiveDate);
            base.POSDB.AddInParameter(cmd, "Rate", DbType.Decimal, rate);
            base.POSDB.AddInParameter(cmd, "IsExtinct", DbType.Int32, isExtinct);
            base.POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.Date, lastModifiedOn);
            base.POSDB.AddInParameter(cmd, "RangeAppl", DbType.Int32, rangeAppl);
            base.POSDB.AddInParameter(cmd, "Basis", DbType.String, CLRToDBValueConverter.ConvertString(basis));
            base.POSDB.AddInParameter(cmd, "FormApplicable", DbType.Int32, formApplicable);
            base.POSDB.AddInParameter(cmd, "TaxGroupId", DbType.String, CLRToDBValueConverter.ConvertString(taxGroupId));
            base.POSDB.AddInParameter(cmd, "TradeGroupId", DbType.String, CLRToDBValueConverter.ConvertString(tradeGroupId));

            RunLoggedExecuteNonQuery_Local(cmd);
        }
        public void DeleteOtherTaxRange(string taxId)
        {
            //TaskId:2886 Implemented stored proc for feature deletion.
            string SQL = "";
          
            SQL = "spDxOtherTaxRangeDel";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "TaxId", DbType.String, CLRToDBValueConverter.ConvertString(taxId));
           
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Adds one range row for a tax. rangeFrom, rangeTo and rate are nullable and are passed
        /// without conversion, so a range may have no lower or upper bound.
        /// </summary>
        public void InsertOtherTaxRange(string taxId, string rangeDesc, decimal? rangeFrom, decimal? rangeTo, decimal? rate)
        {
            //TaskId:2886 Implememted stored procedure for insertion of Other Tax Range. 
            string SQL = "";

            SQL = "spDxOtherTaxRangeIns";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "TaxId", DbType.String, CLRToDBValueConverter.ConvertString(taxId));
            base.POSDB.AddInParameter(cmd, "RangeDesc", DbType.String, CLRToDBValueConverter.ConvertString(rangeDesc));
            base.POSDB.AddInParameter(cmd, "RangeFrom", DbType.Decimal, rangeFrom);
            base.POSDB.AddInParameter(cmd, "RangeTo", DbType.Decimal, rangeTo);
            base.POSDB.AddInParameter(cmd, "Rate", DbType.Decimal, rate);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        public void DeleteLoyaltyConfiguration()
        {
            //TaskId:2886 Implemented stored procedure for Deletion.
            string SQL = "";
                       
            SQL = "spDxLoyaltyConfigDel";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        public void DeleteEMRConfiguration()
        {
            //TaskId:2886 Implemented stored procedure for Deletion.
            string SQL = "";
            SQL = "spDxEMRConfigDel";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        public void InsertLoyaltyConfiguration(string configName, string configValue)
        {
            //TaskId:2886 implemented stored procedure for insertion.
            string SQL = "";
            
            SQL = "spDxERConfigIns";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "ConfigName", DbType.String, CLRToDBValueConverter.ConvertString(configName));
            base.POSDB.AddInParameter(cmd, "ConfigValue", DbType.String, CLRToDBValueConverter.ConvertString(configValue));
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        public void InsertEMRConfiguration(string configName, string configValue)
        {
            //TaskId:2886 implemented stored procedure for insertion.
            string SQL = "";
           
            SQL = "spDxEMRConfigIns";
            DbCommand cmd = base.POSDB.GetStoredProcCommand(SQL);
            base.POSDB.AddInParameter(cmd, "ConfigName", DbType.String, CLRToDBValueConverter.ConvertString(configName));
            base.POSDB.AddInParameter(cmd, "ConfigValue", DbType.String, CLRToDBValueConverter.ConvertString(configValue));
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Inserts or updates a price list. Whether the list exists is decided by the view query
        /// through GetLocallyAvailablePriceLists, not by a separate existence procedure.
        /// </summary>
        public void UpsertPriceLists(int priceListId,
                                           string priceListName,
                                           string remarks,
                                           DateTime? lastModifiedOn,
                                           string priceType,
                                           string discountMode,
                                           string includeTaxInDiscount,
                                           string discountBasis,
                                           decimal? discountFactor,
                                           decimal? multiplesOf,
                                           string roundLimit,
                                           string taxRateBasis,
                                           int isExtinct)
        {
            //TaskId:2886 implemented stored procedure for Insertion & updation.
            string SQL = "";
            // Declared before the branch because each branch creates a different command, and the
            // shared parameters are then added to whichever one was chosen.
            DbCommand cmd;
            // Builds filter text from the integer id; for example, priceListId 42 gives
            // "PriceListId = 42". Any matching row in v_PriceList selects the update procedure,
            // and no rows selects the insert procedure.
            if (GetLocallyAvailablePriceLists(new VeldeBex.Core.FilterCriteria("PriceListId = " + priceListId)).Rows.Count > 0)
            {

                SQL = "spDxPriceListUpd";    

                cmd = base.POSDB.GetStoredProcCommand(SQL);
                base.POSDB.AddInParameter(cmd, "IsExtinct", DbType.Int32, isExtinct);
            }
            else
            {
                SQL = "spDxPriceListIns";
                cmd = base.POSDB.GetStoredProcCommand(SQL);
            }

            // These twelve parameters are added for both procedures, after the branch.
            base.POSDB.AddInParameter(cmd, "PriceListId", DbType.Int32, priceListId);
            base.POSDB.AddInParameter(cmd, "PriceListName", DbType.String, CLRToDBValueConverter.ConvertString(priceListName));
            base.POSDB.AddInParameter(cmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            base.POSDB.AddInParameter(cmd, "LastModifiedon", DbType.DateTime, lastModifiedOn);
            base.POSDB.AddInParameter(cmd, "PriceType", DbType.String, CLRToDBValueConverter.ConvertString(priceType));
            base.POSDB.AddInParameter(cmd, "DiscountMode", DbType.String, CLRToDBValueConverter.ConvertString(discountMode));
            base.POSDB.AddInParameter(cmd, "IncludeTaxInDiscount", DbType.String, CLRToDBValueConverter.ConvertString(includeTaxInDiscount));
            base.POSDB.AddInParameter(cmd, "DiscountBasis", DbType.String, CLRToDBValueConverter.ConvertString(discountBasis));
            base.POSDB.AddInParameter(cmd, "DiscountFactor", DbType.Decimal, discountFactor);
            base.POSDB.AddInParameter(cmd, "MultiplesOf", DbType.Decimal, multiplesOf);
            base.POSDB.AddInParameter(cmd, "RoundLimit", DbType.String, CLRToDBValueConverter.ConvertString(roundLimit));
            base.POSDB.AddInParameter(cmd, "TaxRateBasis", DbType.String, CLRToDBValueConverter.ConvertString(taxRateBasis));
            RunLoggedExecuteNonQuery_Local(cmd);                                        
        }
        /// <summary>
        /// Reads the v_PriceList view through GetDataSet with the given filter and returns the
        /// first table of the result. UpsertPriceLists uses it as its existence check.
        /// </summary>
        public DataTable GetLocallyAvailablePriceLists(FilterCriteria criteria)
        {
            return GetDataSet("v_PriceList", null, criteria, null).Tables[0];
        }
        public void ExtinctPriceList(int priceListId, int isExtinct, DateTime lastModifiedon)
        {

            //TaskId:2886 Added code for update Stored Procedure.
            string queryString = "";
            queryString = "spDxPriceListExtinctUpd";            

            DbCommand dbCmd = POSDB.GetStoredProcCommand(queryString);
            POSDB.AddInParameter(dbCmd, "PriceListId", DbType.Int32, priceListId);
            POSDB.AddInParameter(dbCmd, "IsExtinct", DbType.Int32, isExtinct);
            // Unlike the DbType.Date bindings used for the tax dates, this is bound as DateTime,
            // so the time of day is kept.
            POSDB.AddInParameter(dbCmd, "LastModifiedOn", DbType.DateTime, lastModifiedon);

            RunLoggedExecuteNonQuery_Local(dbCmd);
        }

        /// <summary>
        /// Delete PriceListAssortments based on the criteria
        /// </summary>
        /// <param name="criteria"></param>
        public void DeletePriceListAssortments(string criteria)
        {
            //TaskId:2886 Added code for Delete Query
            string sqlString = "";
            // criteria is appended verbatim after WHERE, so the caller must pass a complete SQL
            // condition. An empty string leaves "where" with nothing after it, and the statement
            // fails to parse.
            sqlString = "Delete from PriceListAssortment where " + criteria;
         
            // Built as plain SQL text with GetSqlStringCommand, not as a stored procedure command
            // like every other method in this file.
            DbCommand dbCmd = POSDB.GetSqlStringCommand(sqlString);           
         
            RunLoggedExecuteNonQuery_Local(dbCmd);
        }
    }
}
