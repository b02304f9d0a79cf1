/*
 * Writes synchronised master and document data into the local database, and reads one piece of it
 * back, through stored procedures and one view. Each write method follows the same path: create a
 * command for a fixed stored procedure on POSDB, bind the arguments as named input parameters, and
 * pass the command to RunLoggedExecuteNonQuery_Local. The bulk methods send a whole DataTable as
 * one table-valued parameter, so many rows go in a single call. UpsertArticle and UpsertItem first
 * read the existing record to choose between an insert and an update procedure. The
 * advice-document methods split a document into header, item, header-charge and item-charge
 * writes, and each must be called separately.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : VeldeBex.Core.DataAccessBaseSQL, NPOS.Types.DataSync.IDataSyncEventHandlerDataAccess
    {
        /// <summary>
        /// Removes a department by id with a single procedure call. The id is bound as it stands,
        /// without ConvertString, unlike most string arguments in this file.
        /// </summary>
        public void DeleteDepartment(string departmentId)
        {
            string spName = "";
            spName = "spDxDepartmentDel";

            // The command holds only the procedure name so far; parameters are added to it before
            // it runs.
            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            POSDB.AddInParameter(insertCommand, "DepartmentId", DbType.String, departmentId);

            // Every write method in this file ends by handing its command to this same helper. No
            // value is returned to the caller.
            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Sends every row of the article table to the server in one call instead of one call per
        /// article. The caller builds the DataTable, so its shape must match what the procedure
        /// expects.
        /// </summary>
        public void UpsertArticleInBulk(DataTable article)
        {
            string spName = "";
            spName = "spDxArticleUpsrtBatch";

            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            // SqlDbType.Structured makes this a SQL Server table-valued parameter. Its columns are
            // matched to the server-side table type by position and type, not by column name, so
            // adding, removing or reordering columns in the DataTable can break the call.
            POSDB.AddInParameter(insertCommand, "ArticleTableVar", SqlDbType.Structured, article);

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Inserts or updates one article, choosing the procedure from whether the article already
        /// exists.
        /// </summary>
        public void UpsertArticle(string articleId, string Name, string departmentId)
        {
            string spName = "";
            // Relies on GetArticle returning a DataSet whose first table holds the matches. Zero
            // rows selects the insert procedure and one or more rows selects the update procedure.
            // Both procedures receive the same three parameters, so the choice changes only which
            // procedure runs.
            if (this.GetArticle(articleId).Tables[0].Rows.Count == 0)
                spName = "spDxArticleIns";
            else
                spName = "spDxArticleUpd";
            
            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);
            // String arguments go through ConvertString before binding, while the numeric and date
            // arguments elsewhere in this file are bound as they are.
            POSDB.AddInParameter(insertCommand, "ArticleId", DbType.String, CLRToDBValueConverter.ConvertString(articleId));
            POSDB.AddInParameter(insertCommand, "ArticleName", DbType.String, CLRToDBValueConverter.ConvertString(Name));
            POSDB.AddInParameter(insertCommand, "DepartmentId", DbType.String, CLRToDBValueConverter.ConvertString(departmentId));
            
            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Inserts or updates one item with every field passed as a separate argument. Each
        /// argument becomes a parameter of the same name, so adding a field means changing this
        /// signature, the parameter list below and both procedures together.
        /// </summary>
        public void UpsertItem(string ItemId, string Barcode, string ItemName, string ShortName, string ArticleId, string Cat1, string Cat2, string Cat3, string Cat4, string Cat5, string Cat6, string Cat7, string Cat8, int IsInventoryItem, int AllowPriceChangeInPOS,
                               string UOM, decimal SaleFactor, int AutoQtyPopup, string VatCode, decimal MRP, decimal RSP, string BlockSale, DateTime? BlockSaleBefore, DateTime? BlockSaleAfter, string BlockSaleReason, string NegativeStockAlert,
                               int IsPriceIncludesTax, string MultiPriceActionInPOS, int IsCycleCountInProgress, int IsMetal, string PriceTerm, string PriceBasis, string MetalId, decimal NetWeight, decimal GrossWeight, string JobCostBasis, decimal JobCostAmt, decimal PartQty, string CertificateNo,
                               decimal DCount, string DSize, decimal DWeight, decimal DValue, string DDesc, decimal CCount, decimal CWeight, decimal CValue, string CDesc, decimal OCount, decimal OWeight,
                               decimal OValue, string ODesc, decimal OtherCharge, DateTime LastModifiedOn, decimal? PriceChangeLimit)
        {
            string spName = "";
            if (this.GetItems(ItemId).Tables[0].Rows.Count == 0)
                spName = "spDxItemIns";
            else
                spName = "spDxItemUpd";

            // All parameters are added to the same command no matter which of the two procedures
            // was chosen above.
            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(insertCommand, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(ItemId));
            POSDB.AddInParameter(insertCommand, "Barcode", DbType.String, CLRToDBValueConverter.ConvertString(Barcode));
            POSDB.AddInParameter(insertCommand, "ItemName", DbType.String, CLRToDBValueConverter.ConvertString(ItemName));
            POSDB.AddInParameter(insertCommand, "ShortName", DbType.String, CLRToDBValueConverter.ConvertString(ShortName));
            POSDB.AddInParameter(insertCommand, "ArticleId", DbType.String, CLRToDBValueConverter.ConvertString(ArticleId));
            POSDB.AddInParameter(insertCommand, "Cat1", DbType.String, CLRToDBValueConverter.ConvertString(Cat1));
            POSDB.AddInParameter(insertCommand, "Cat2", DbType.String, CLRToDBValueConverter.ConvertString(Cat2));
            POSDB.AddInParameter(insertCommand, "Cat3", DbType.String, CLRToDBValueConverter.ConvertString(Cat3));
            POSDB.AddInParameter(insertCommand, "Cat4", DbType.String, CLRToDBValueConverter.ConvertString(Cat4));
            POSDB.AddInParameter(insertCommand, "Cat5", DbType.String, CLRToDBValueConverter.ConvertString(Cat5));
            POSDB.AddInParameter(insertCommand, "Cat6", DbType.String, CLRToDBValueConverter.ConvertString(Cat6));
            POSDB.AddInParameter(insertCommand, "Cat7", DbType.String, CLRToDBValueConverter.ConvertString(Cat7));
            POSDB.AddInParameter(insertCommand, "Cat8", DbType.String, CLRToDBValueConverter.ConvertString(Cat8));
            // These flags are plain ints, not bools, and are bound as DbType.Int32 with whatever
            // value the caller passes.
            POSDB.AddInParameter(insertCommand, "IsInventoryItem", DbType.Int32, IsInventoryItem);
            POSDB.AddInParameter(insertCommand, "AllowPriceChangeInPOS", DbType.Int32, AllowPriceChangeInPOS);
            POSDB.AddInParameter(insertCommand, "UOM", DbType.String, CLRToDBValueConverter.ConvertString(UOM));
            POSDB.AddInParameter(insertCommand, "SaleFactor", DbType.Decimal, SaleFactor);
            POSDB.AddInParameter(insertCommand, "AutoQtyPopup", DbType.Int32, AutoQtyPopup);
            POSDB.AddInParameter(insertCommand, "VatCode", DbType.String, CLRToDBValueConverter.ConvertString(VatCode));
            POSDB.AddInParameter(insertCommand, "MRP", DbType.Decimal, MRP);
            POSDB.AddInParameter(insertCommand, "RSP", DbType.Decimal, RSP);
            POSDB.AddInParameter(insertCommand, "BlockSale", DbType.String, CLRToDBValueConverter.ConvertString(BlockSale));
            // BlockSaleBefore and BlockSaleAfter are nullable and are bound directly, so a missing
            // date reaches the parameter as a null value instead of a default date.
            POSDB.AddInParameter(insertCommand, "BlockSaleBefore", DbType.DateTime, BlockSaleBefore);
            POSDB.AddInParameter(insertCommand, "BlockSaleAfter", DbType.DateTime, BlockSaleAfter);
            POSDB.AddInParameter(insertCommand, "BlockSaleReason", DbType.String, CLRToDBValueConverter.ConvertString(BlockSaleReason));
            POSDB.AddInParameter(insertCommand, "NegativeStockAlert", DbType.String, CLRToDBValueConverter.ConvertString(NegativeStockAlert));
            POSDB.AddInParameter(insertCommand, "IsPriceIncludesTax", DbType.Int32, IsPriceIncludesTax);
            POSDB.AddInParameter(insertCommand, "MultiPriceActionInPOS", DbType.String, CLRToDBValueConverter.ConvertString(MultiPriceActionInPOS));
            POSDB.AddInParameter(insertCommand, "IsCycleCountInProgress", DbType.Int32, IsCycleCountInProgress);
            POSDB.AddInParameter(insertCommand, "IsMetal", DbType.Int32, IsMetal);
            POSDB.AddInParameter(insertCommand, "PriceTerm", DbType.String, CLRToDBValueConverter.ConvertString(PriceTerm));
            POSDB.AddInParameter(insertCommand, "PriceBasis", DbType.String, CLRToDBValueConverter.ConvertString(PriceBasis));
            POSDB.AddInParameter(insertCommand, "MetalId", DbType.String, CLRToDBValueConverter.ConvertString(MetalId));
            POSDB.AddInParameter(insertCommand, "NetWeight", DbType.Decimal, NetWeight);
            POSDB.AddInParameter(insertCommand, "GrossWeight", DbType.Decimal, GrossWeight);
            POSDB.AddInParameter(insertCommand, "JobCostBasis", DbType.String, CLRToDBValueConverter.ConvertString(JobCostBasis));
            POSDB.AddInParameter(insertCommand, "JobCostAmt", DbType.Decimal, JobCostAmt);
            POSDB.AddInParameter(insertCommand, "PartQty", DbType.Decimal, PartQty);
            POSDB.AddInParameter(insertCommand, "CertificateNo", DbType.String, CLRToDBValueConverter.ConvertString(CertificateNo));
            POSDB.AddInParameter(insertCommand, "DCount", DbType.Decimal, DCount);
            POSDB.AddInParameter(insertCommand, "DSize", DbType.String, CLRToDBValueConverter.ConvertString(DSize));
            POSDB.AddInParameter(insertCommand, "DWeight", DbType.Decimal, DWeight);
            POSDB.AddInParameter(insertCommand, "DValue", DbType.Decimal, DValue);
            POSDB.AddInParameter(insertCommand, "DDesc", DbType.String, CLRToDBValueConverter.ConvertString(DDesc));
            POSDB.AddInParameter(insertCommand, "CCount", DbType.Decimal, CCount);
            POSDB.AddInParameter(insertCommand, "CWeight", DbType.Decimal, CWeight);
            // CValue is a decimal argument, yet it is bound here as DbType.String, whereas the
            // matching DValue and OValue values are bound as DbType.Decimal.
            POSDB.AddInParameter(insertCommand, "CValue", DbType.String, CValue);
            POSDB.AddInParameter(insertCommand, "CDesc", DbType.String, CLRToDBValueConverter.ConvertString(CDesc));
            POSDB.AddInParameter(insertCommand, "OCount", DbType.Decimal, OCount);
            POSDB.AddInParameter(insertCommand, "OWeight", DbType.Decimal, OWeight);
            POSDB.AddInParameter(insertCommand, "OValue", DbType.Decimal, OValue);
            POSDB.AddInParameter(insertCommand, "ODesc", DbType.String, CLRToDBValueConverter.ConvertString(ODesc));
            POSDB.AddInParameter(insertCommand, "OtherCharge", DbType.Decimal, OtherCharge);
            // LastModifiedOn is not nullable, so the caller must always supply a timestamp.
            POSDB.AddInParameter(insertCommand, "LastModifiedOn", DbType.DateTime, LastModifiedOn);
            // PriceChangeLimit is the only nullable decimal among the item fields and is bound
            // directly, so null is passed on.
            POSDB.AddInParameter(insertCommand, "PriceChangeLimit", DbType.Decimal, PriceChangeLimit);

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Sends all item rows to the item batch procedure in one call. As with the article batch,
        /// the DataTable columns must line up by position with the server table type.
        /// </summary>
        public void UpsertItemInBulk(DataTable item)
        {
            string spName = "";
            spName = "spDxItemUpdBatch";

            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            // The parameter name must match the procedure's table-valued parameter name, which
            // differs for each batch method in this file.
            POSDB.AddInParameter(insertCommand, "ItemTableVar", SqlDbType.Structured, item);

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Sends price rows in one table-valued call. Whether each row is inserted or updated is
        /// decided on the server, because nothing is checked here first.
        /// </summary>
        public void UpsertItemPriceInBulk(DataTable itemPrice)
        {
            string spName = "";
            spName = "spDxItemPriceInsUpdBatch";

            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            POSDB.AddInParameter(insertCommand, "ItemPriceTableVar", SqlDbType.Structured, itemPrice);

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Sends salesperson rows to their batch procedure in one call, in the same way as the
        /// other batch methods.
        /// </summary>
        public void UpsertSalespersonInBulk(DataTable salesperson)
        {
            string spName = "";
            spName = "spDXSalesPersonInsUpdBatch";

            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            // This parameter name does not follow the TableVar suffix used by the other batch
            // parameters, so it has to be copied exactly as the procedure declares it.
            POSDB.AddInParameter(insertCommand, "SalesPersonTable", SqlDbType.Structured, salesperson);

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Sends advice item rows to an insert-only batch procedure. Unlike the upsert methods,
        /// this one does no existence check.
        /// </summary>
        public void InsertAdviceItemInBulk(DataTable adviceItem)
        {
            string spName = "";
            spName = "spDxAdviceItemInsBatch";

            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            POSDB.AddInParameter(insertCommand, "AdviceItemTableVar", SqlDbType.Structured, adviceItem);

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Reads one advice document header through the v_GRCAdviceDoc view instead of a stored
        /// procedure. The result comes back as whatever rows match the filter.
        /// </summary>
        public DataSet GetGRCAdviceDoc(string grcAdviceDocId)
        {
            // The id is placed inside a quoted SQL literal, so any single quote in it is doubled.
            // For example, AB'1 becomes GRCAdviceDocId = 'AB''1'. A null id is replaced with an
            // empty string first, so Replace is never called on null.
            return this.LoggedGetDataSet("v_GRCAdviceDoc", null, new FilterCriteria("GRCAdviceDocId = '" + (grcAdviceDocId ?? string.Empty).Replace("'", "''") + "'"), null);
        }

        /// <summary>
        /// Inserts only the header of an advice document. Items and charges are written by the
        /// separate methods below, each with its own call and its own command.
        /// </summary>
        public void InsertGRCAdviceDoc(string grcAdviceDocId, string docNo, DateTime docDate,  string storeReplnSourceId, string remarks, string status,
                                       int transitDays, DateTime? dueDate, decimal netAmt, DateTime createdOn, DateTime lastModifiedOn)
        {
            string spName = "";
            spName = "spDxGRCAdviceDocIns";

            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            POSDB.AddInParameter(insertCommand, "GRCAdviceDocId", DbType.String, CLRToDBValueConverter.ConvertString(grcAdviceDocId));
            POSDB.AddInParameter(insertCommand, "DocNo", DbType.String, CLRToDBValueConverter.ConvertString(docNo));
            POSDB.AddInParameter(insertCommand, "DocDate", DbType.DateTime, docDate);
            POSDB.AddInParameter(insertCommand, "StoreReplnSourceId", DbType.String, CLRToDBValueConverter.ConvertString(storeReplnSourceId));
            POSDB.AddInParameter(insertCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(insertCommand, "Status", DbType.String, CLRToDBValueConverter.ConvertString(status));
            POSDB.AddInParameter(insertCommand, "TransitDays", DbType.Int32, transitDays);
            // DueDate is bound as DbType.Date, a date-only type, so any time of day in dueDate is
            // not sent. DocDate and the two timestamps are bound as DbType.DateTime and keep their
            // time of day.
            POSDB.AddInParameter(insertCommand, "DueDate", DbType.Date, dueDate);
            POSDB.AddInParameter(insertCommand, "NetAmt", DbType.Decimal, netAmt);
            POSDB.AddInParameter(insertCommand, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(insertCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Inserts one advice line. Every quantity and amount is a nullable decimal bound directly,
        /// so any of them can reach the procedure as null.
        /// </summary>
        public void InsertGRCAdviceItem(string grcAdviceItemId, string grcAdviceId, string grcAdvicePacketId, string itemId,
                                        decimal? sendQty, decimal? receiveQty, decimal? damageQty, decimal? adviceRate,
                                        decimal? adviceAmt, decimal? adviceEffAmt, decimal? adviceChrgAmt, decimal? adviceTaxAmt,
                                        decimal? adviceEffRate, string lRemarks)
        {
            string spName = "";
            spName = "spDxGRCAdviceItemIns";

            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            POSDB.AddInParameter(insertCommand, "GRCAdviceItemId", DbType.String, CLRToDBValueConverter.ConvertString(grcAdviceItemId));
            POSDB.AddInParameter(insertCommand, "GRCAdviceId", DbType.String, CLRToDBValueConverter.ConvertString(grcAdviceId));
            POSDB.AddInParameter(insertCommand, "GRCAdvicePacketId", DbType.String, CLRToDBValueConverter.ConvertString(grcAdvicePacketId));
            POSDB.AddInParameter(insertCommand, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(itemId));
            // SendQty, ReceiveQty and DamageQty are three separate values; this method neither
            // checks nor derives any one of them from the others.
            POSDB.AddInParameter(insertCommand, "SendQty", DbType.Decimal, sendQty);
            POSDB.AddInParameter(insertCommand, "ReceiveQty", DbType.Decimal, receiveQty);
            POSDB.AddInParameter(insertCommand, "DamageQty", DbType.Decimal, damageQty);
            POSDB.AddInParameter(insertCommand, "AdviceRate", DbType.Decimal, adviceRate);
            POSDB.AddInParameter(insertCommand, "AdviceAmt", DbType.Decimal, adviceAmt);
            // The adviceChrgAmt argument is sent under the name AdviceChgAmt. The effective amount
            // is added after the tax amount, not in the order of the arguments.
            POSDB.AddInParameter(insertCommand, "AdviceChgAmt", DbType.Decimal, adviceChrgAmt);
            POSDB.AddInParameter(insertCommand, "AdviceTaxAmt", DbType.Decimal, adviceTaxAmt);
            POSDB.AddInParameter(insertCommand, "AdviceEffAmt", DbType.Decimal, adviceEffAmt);
            POSDB.AddInParameter(insertCommand, "AdviceEffRate", DbType.Decimal, adviceEffRate);
            POSDB.AddInParameter(insertCommand, "LRemarks", DbType.String, CLRToDBValueConverter.ConvertString(lRemarks));

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Inserts one charge row for a whole advice document, tied to the document only by
        /// GRCAdviceDocId. Its fields are the same as the item-level charge method's, except that
        /// it has no item id.
        /// </summary>
        public void InsertGRCAdviceCharge(string GRCAdviceDocId, int displayOrder, string chargeId, decimal factor, string basis, string sign, string formula, int isTax, string source,
                                            decimal chargeAmt, decimal chargeAppAmt, string gstcomponent)
        {
            string spName = "";
            spName = "spDxGRCAdviceChargeIns";

            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            POSDB.AddInParameter(insertCommand, "GRCAdviceDocId", DbType.String, CLRToDBValueConverter.ConvertString(GRCAdviceDocId));
            POSDB.AddInParameter(insertCommand, "DisplayOrder", DbType.Int32, displayOrder);
            POSDB.AddInParameter(insertCommand, "ChargeId", DbType.String, CLRToDBValueConverter.ConvertString(chargeId));
            // Factor, ChargeAmt and ChargeAppAmt are non-nullable decimals here, unlike the
            // nullable amounts on advice items, so the caller must always supply a number.
            POSDB.AddInParameter(insertCommand, "Factor", DbType.Decimal, factor);
            POSDB.AddInParameter(insertCommand, "Basis", DbType.String, CLRToDBValueConverter.ConvertString(basis));
            POSDB.AddInParameter(insertCommand, "Sign", DbType.String, CLRToDBValueConverter.ConvertString(sign));
            POSDB.AddInParameter(insertCommand, "Formula", DbType.String, CLRToDBValueConverter.ConvertString(formula));
            // isTax is an int flag and is bound exactly as passed.
            POSDB.AddInParameter(insertCommand, "IsTax", DbType.Int32, isTax);
            POSDB.AddInParameter(insertCommand, "Source", DbType.String, CLRToDBValueConverter.ConvertString(source));
            POSDB.AddInParameter(insertCommand, "ChargeAmt", DbType.Decimal, chargeAmt);
            POSDB.AddInParameter(insertCommand, "ChargeAppAmt", DbType.Decimal, chargeAppAmt);
            POSDB.AddInParameter(insertCommand, "GSTComponent", DbType.String, CLRToDBValueConverter.ConvertString(gstcomponent));

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }

        /// <summary>
        /// Inserts one charge row tied to a specific advice item, so it takes both the document id
        /// and the item id. Otherwise it binds the same charge fields in the same way as the
        /// document-level method.
        /// </summary>
        public void InsertGRCAdviceChargeItem(string GRCAdviceDocId, string GRCAdviceItemId, int displayOrder, string chargeId, decimal factor, string basis, string sign, string formula, int isTax, string source,
                                          decimal chargeAmt, decimal chargeAppAmt, string gstcomponent)
        {
            string spName = "";
            spName = "spDxGRCAdviceChargeItemIns";

            DbCommand insertCommand = POSDB.GetStoredProcCommand(spName);

            // Both ids are bound by name, so the procedure receives the document id and the item
            // id as two separate parameters.
            POSDB.AddInParameter(insertCommand, "GRCAdviceDocId", DbType.String, CLRToDBValueConverter.ConvertString(GRCAdviceDocId));
            POSDB.AddInParameter(insertCommand, "GRCAdviceItemId", DbType.String, CLRToDBValueConverter.ConvertString(GRCAdviceItemId));
            POSDB.AddInParameter(insertCommand, "DisplayOrder", DbType.Int32, displayOrder);
            POSDB.AddInParameter(insertCommand, "ChargeId", DbType.String, CLRToDBValueConverter.ConvertString(chargeId));
            POSDB.AddInParameter(insertCommand, "Factor", DbType.Decimal, factor);
            POSDB.AddInParameter(insertCommand, "Basis", DbType.String, CLRToDBValueConverter.ConvertString(basis));
            POSDB.AddInParameter(insertCommand, "Sign", DbType.String, CLRToDBValueConverter.ConvertString(sign));
            POSDB.AddInParameter(insertCommand, "Formula", DbType.String, CLRToDBValueConverter.ConvertString(formula));
            POSDB.AddInParameter(insertCommand, "IsTax", DbType.Int32, isTax);
            POSDB.AddInParameter(insertCommand, "Source", DbType.String, CLRToDBValueConverter.ConvertString(source));
            POSDB.AddInParameter(insertCommand, "ChargeAmt", DbType.Decimal, chargeAmt);
            POSDB.AddInParameter(insertCommand, "ChargeAppAmt", DbType.Decimal, chargeAppAmt);
            POSDB.AddInParameter(insertCommand, "GSTComponent", DbType.String, CLRToDBValueConverter.ConvertString(gstcomponent));

            RunLoggedExecuteNonQuery_Local(insertCommand);
        }
    }
}
