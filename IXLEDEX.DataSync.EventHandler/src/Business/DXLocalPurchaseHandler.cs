/*
 * Applies data-exchange events to the local database. Two handlers, one for local purchases and
 * one for purchase returns, first upsert master data from the event's DataSet: divisions,
 * sections, departments, articles, items, item prices and vendors. They then insert document
 * headers and document lines, posting one stock entry per line. The header step leaves the
 * document id, number, date and stock point in instance fields, and the line step reads them, so
 * headers must be processed before lines. A third handler replaces the whole loyalty configuration
 * with the rows it receives.
 */
using VeldeBex;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;
using Common.DataSync;
using Common.DataSync.Business;
using Common.Types.DataSync;
using NPOS.Types.DataSync;
using IXLEDEX.Inventory;
using IXLEDEX.Inventory.Business;
using NPOS.Types.Inventory;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Handles a local-purchase event: masters first, then PurDoc headers, then PurDocItem lines
    /// with their stock postings, all through the same data-access object.
    /// </summary>
    public class DXLocalPurchaseHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Data-access object resolved from the Unity container in the constructor; every database
        /// write in this class goes through it.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        /// <summary>
        /// Captured once when the handler instance is constructed, not per row or per event, and
        /// passed to every stock posting as its last argument.
        /// </summary>
        private DateTime currentDate = AppContext.CurrentDate;
        private Int32 _stockPointId = 0;
        private Int32 _entryId = 0;
        private Int32 _detailEntryId = 0;
        /// <summary>
        /// Header state shared between the two document steps: InsertPurchaseDocument overwrites
        /// these fields for each PurDoc row, and InsertPurchaseDocumentItem reads whatever the last
        /// header row left in them.
        /// </summary>
        private String _purchaseDocNumber = string.Empty;
        private Int32 _purchaseDocId = 0;
        private Int32 _purchaseDetailDocId = 0;
        private DateTime _purchaseDocDate = AppContext.CurrentDate;
        private Int32 stockPointId = 0;
        private String lRemarks = String.Empty;
        private DateTime lastModifiedOn = AppContext.CurrentDate;

        /// <summary>
        /// Resolves the data-access dependency at construction, so a missing container registration
        /// fails when the handler is created rather than when an event arrives.
        /// </summary>
        public DXLocalPurchaseHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Runs the steps in a fixed order, looking each table up by name in the event's DataSet.
        /// The steps are not wrapped in a catch, so an exception from any step stops the remaining
        /// steps and propagates to the caller. Tables that were already written stay written, as
        /// far as this code goes.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dsDataExchange;
            dsDataExchange = dxEvent.Data;

            try
            {
                // Indents the log lines written during this event; the finally block undoes the
                // increment even when a step throws.
                Logger.IndentLevel++;

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseHandler: Updating Division. Records = {0}...", dsDataExchange.Tables["Division"].Rows.Count));
                // Divisions come first, then sections (which carry a DIVISIONID), then departments
                // (which carry a SECTIONID).
                this.UpdateDivision(dsDataExchange.Tables["Division"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseHandler: Updating Section. Records = {0}...", dsDataExchange.Tables["Section"].Rows.Count));
                this.UpdateSection(dsDataExchange.Tables["Section"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseHandler: Updating Department. Records = {0}...", dsDataExchange.Tables["Department"].Rows.Count));
                this.UpdateDepartment(dsDataExchange.Tables["Department"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseHandler : Updating Section. Records = {0}...", dsDataExchange.Tables["Article"].Rows.Count));
                // Articles are sent to the data layer as one whole table rather than row by row.
                this.UpsertArticleInBulk(dsDataExchange.Tables["Article"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseHandler: Updating Item. Records = {0}...", dsDataExchange.Tables["Item"].Rows.Count));
                // The Item table is upserted here and is also passed later to the line step, which
                // uses it to look up ISINVENTORYITEM.
                this.UpdateItemInBulk(dsDataExchange.Tables["Item"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseHandler: Upserting/Extinct ItemPrice in bulk. Records = {0}...", dsDataExchange.Tables["ItemPrice"].Rows.Count));
                this.UpsertItemPriceInBulk(dsDataExchange.Tables["ItemPrice"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseHandler: Inserting vendors. Records = {0}...", dsDataExchange.Tables["Vendor"].Rows.Count));
                this.upsertVendor(dsDataExchange.Tables["Vendor"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseHandler: Inserting Local Purchase. Records = {0}...", dsDataExchange.Tables["PurDoc"].Rows.Count));
                // Headers must be inserted before their lines because this call sets
                // _purchaseDocId and the other header fields that InsertPurchaseDocumentItem posts
                // against.
                this.InsertPurchaseDocument(dsDataExchange.Tables["PurDoc"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseHandler: Inserting Local Purchase document item and respective stock entry. Records = {0}...", dsDataExchange.Tables["PurDocItem"].Rows.Count));
                // Only items present in this same event's Item table can be found by the
                // inventory-flag lookup inside the line step.
                this.InsertPurchaseDocumentItem(dsDataExchange.Tables["PurDocItem"], dsDataExchange.Tables["Item"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Skips the data-layer call entirely when the table has no rows, so an empty payload
        /// causes no database round trip.
        /// </summary>
        private void UpdateItemInBulk(DataTable item)
        {
            if (item.Rows.Count > 0)
                _DAL.UpsertItemInBulk(item);
        }

        private void UpsertItemPriceInBulk(DataTable itemPrice)
        {
            if (itemPrice.Rows.Count > 0)
                _DAL.UpsertItemPriceInBulk(itemPrice);
        }

        /// <summary>
        /// Upserts one division per row, passing id, name, alias and display order. Missing display
        /// orders go to the converter with a fallback of 0.
        /// </summary>
        private void UpdateDivision(DataTable division)
        {
            // The modifiedOn local here and in the section and department methods is computed but
            // not passed to the data layer.
            String divisionId = String.Empty;
            String divisionName = String.Empty;
            String divisionAlias = String.Empty;
            Int32 displayOrder = 0;
            DateTime modifiedOn = AppContext.CurrentDate;

            foreach (DataRow dr in division.Rows)
            {
                divisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                divisionName = DBValueToCLRConverter.ToString(dr["NAME"], "");
                divisionAlias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                _DAL.UpsertDivision(divisionId, divisionName, divisionAlias, displayOrder);
            }
        }

        /// <summary>
        /// Upserts sections one row at a time, linking each to its parent through the DIVISIONID
        /// column.
        /// </summary>
        private void UpdateSection(DataTable section)
        {
            String sectionId = String.Empty;
            String sectionName = String.Empty;
            String sectionAlias = String.Empty;
            String divisionId = String.Empty;
            Int32 displayOrder = 0;
            DateTime modifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in section.Rows)
            {
                sectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                sectionName = DBValueToCLRConverter.ToString(dr["NAME"], "");
                sectionAlias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                divisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                _DAL.UpsertSection(sectionId, sectionName, sectionAlias, divisionId, displayOrder);

            }
        }

        /// <summary>
        /// Upserts departments one row at a time, linking each to its parent through SECTIONID. The
        /// IMG_CONVENTION column is passed as the image name.
        /// </summary>
        private void UpdateDepartment(DataTable department)
        {
            String departmentId = String.Empty;
            String departmentName = String.Empty;
            String departmentAlias = String.Empty;
            String imageName = String.Empty;
            String sectionId = String.Empty;
            Int32 displayOrder = 0;
            DateTime modifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in department.Rows)
            {
                departmentId = DBValueToCLRConverter.ToString(dr["DEPARTMENTID"], "");
                departmentName = DBValueToCLRConverter.ToString(dr["NAME"], "");
                departmentAlias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                sectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                imageName = DBValueToCLRConverter.ToString(dr["IMG_CONVENTION"], "");
                _DAL.UpsertDepartment(departmentId, departmentName, departmentAlias, sectionId, displayOrder, imageName);
            }
        }

        /// <summary>
        /// Like the item and price methods, this does nothing when the table has no rows and
        /// otherwise sends the whole table in one call.
        /// </summary>
        private void UpsertArticleInBulk(DataTable article)
        {
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }

        /// <summary>
        /// Inserts one purchase header per PurDoc row. Amounts, total quantity and the audit dates
        /// are read as nullable values, so an empty column reaches the data layer as null instead
        /// of a default.
        /// </summary>
        private void InsertPurchaseDocument(DataTable purDoc)
        {
            // Read once before the loop; it is the fallback DOCDATE for every header row in this
            // call.
            DateTime defaultDocDate = AppContext.CurrentDate;
            foreach (DataRow dr in purDoc.Rows)
            {
                String parentId = DBValueToCLRConverter.ToString(dr["PARENTID"], "");
                _purchaseDocNumber = DBValueToCLRConverter.ToString(dr["DOCNO"], "");
                // Stored in a field, not a local, because each stock posting in the line step uses
                // this document date.
                _purchaseDocDate = DBValueToCLRConverter.ToDateTime(dr["DOCDATE"], defaultDocDate);
                String refDocNo = DBValueToCLRConverter.ToString(dr["REFDOCNO"], "");
                String vendorId = DBValueToCLRConverter.ToString(dr["VENDORID"], "");
                _stockPointId = DBValueToCLRConverter.ToInt(dr["STOCKPOINTID"], 0);
                String remarks = DBValueToCLRConverter.ToString(dr["REMARKS"], "");
                decimal? grossAmt = DBValueToCLRConverter.ToNullableDecimal(dr["GROSSAMT"]);
                decimal? chargeAmt = DBValueToCLRConverter.ToNullableDecimal(dr["CHARGEAMT"]);
                decimal? netAmt = DBValueToCLRConverter.ToNullableDecimal(dr["NETAMT"]);
                int? totalQty = DBValueToCLRConverter.ToNullableInt(dr["TOTALQTY"]);
                string createdBy = DBValueToCLRConverter.ToString(dr["CREATEDBY"], "");
                DateTime? createdOn = DBValueToCLRConverter.ToNullableDateTime(dr["CREATEDON"]);
                string authorizedBy = DBValueToCLRConverter.ToString(dr["authorizedBy"], "");
                DateTime? authorizedOn = DBValueToCLRConverter.ToNullableDateTime(dr["authorizedOn"]);
                string lastModifiedBy = DBValueToCLRConverter.ToString(dr["LASTMODIFIEDBY"], "");
                DateTime? lastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(dr["lastModifiedOn"]);

                // The id returned by the insert replaces the previous value. With several header
                // rows, only the last row's id is still held when the line step runs.
                _purchaseDocId = _DAL.InsertPurchaseDocument(parentId, _purchaseDocNumber, _purchaseDocDate, refDocNo, vendorId,
                       _stockPointId, remarks, grossAmt, chargeAmt, netAmt, totalQty, createdBy, createdOn, authorizedBy,
                       authorizedOn, lastModifiedBy, lastModifiedOn);
            }
        }

        /// <summary>
        /// For each PurDocItem row, this inserts a document line and then posts a stock entry for
        /// it. Each line is attached to the header id, number, date and stock point currently held
        /// in the fields, not to a header matched through the row's PARENTID.
        /// </summary>
        private void InsertPurchaseDocumentItem(DataTable purDocItem, DataTable itemMaster)
        {
            foreach (DataRow dr in purDocItem.Rows)
            {
                String parentId = DBValueToCLRConverter.ToString(dr["PARENTID"], "");
                String parentDetailId = DBValueToCLRConverter.ToString(dr["PARENTDETAILID"], "");
                String itemId = DBValueToCLRConverter.ToString(dr["ITEMID"], "");
                Decimal qty = DBValueToCLRConverter.ToDecimal(dr["QTY"], Decimal.Zero);
                Decimal rate = DBValueToCLRConverter.ToDecimal(dr["RATE"], Decimal.Zero);
                Decimal amount = DBValueToCLRConverter.ToDecimal(dr["AMOUNT"], Decimal.Zero);
                // Held in a field and reused as the stock-entry remark; the purchase line insert
                // itself receives no remarks.
                lRemarks = DBValueToCLRConverter.ToString(dr["REMARKS"], "");


                Int32 isInventory = 0;
                // Single quotes are doubled so the id stays a single string literal in the
                // DataTable.Select filter expression. For example, an item id of A'B becomes the
                // filter ITEMID = 'A''B'.
                var itemRow = itemMaster.Select("ITEMID = '" + itemId.Replace("'", "''") + "'");
                // When no Item row matches, isInventory stays 0. When several rows match, only the
                // first one's flag is used.
                if (itemRow.Length > 0)
                {
                    isInventory = DBValueToCLRConverter.ToInt(itemRow[0]["ISINVENTORYITEM"], 0);
                }

                // The line is inserted first because its returned id is passed to the posting as
                // the detail document id.
                _purchaseDetailDocId = _DAL.InsertPurchaseDocumentItem(_purchaseDocId, parentId, parentDetailId, itemId, qty, rate, amount);
                // A purchase posts its quantity and amount as positive values. The rate, the
                // item's inventory flag and currentDate (taken when the handler was constructed)
                // are passed along too.
                InventoryPostModel.Post(StockEntryTypes.LocalPurchase, _purchaseDocId, _purchaseDocNumber, _purchaseDocDate, _purchaseDetailDocId,
                 _stockPointId, itemId, isInventory, qty, amount, rate, lRemarks, currentDate);
            }
        }

        /// <summary>
        /// Upserts each Vendor row by VENDORID with its name, address, mobile and contact person,
        /// one data-layer call per row.
        /// </summary>
        private void upsertVendor(DataTable vendors)
        {
            String vendorId = String.Empty;
            String vendorName = String.Empty;
            String vendorAddress = String.Empty;
            String vendorMobile = String.Empty;
            String vendorContact = String.Empty;
            foreach (DataRow dr in vendors.Rows)
            {
                vendorId = DBValueToCLRConverter.ToString(dr["VENDORID"], "");
                vendorName = DBValueToCLRConverter.ToString(dr["NAME"], "");
                vendorAddress = DBValueToCLRConverter.ToString(dr["ADDRESS"], "");
                vendorMobile = DBValueToCLRConverter.ToString(dr["MOBILE"], "");
                vendorContact = DBValueToCLRConverter.ToString(dr["CONTACTPERSON"], "");

                _DAL.UpsertVendors(vendorId, vendorName, vendorAddress, vendorMobile, vendorContact);
            }
        }
    }

    /// <summary>
    /// Mirrors DXLocalPurchaseHandler for purchase returns. It reads the PurRTDoc and PurRTDocItem
    /// tables, uses the return-specific insert calls and posts stock with negated quantity and
    /// amount.
    /// </summary>
    public class DXLocalPurchaseReturnHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Same shared-field pattern as the purchase handler: the header step fills _purchaseDocId,
        /// _purchaseDocNumber, _purchaseDocDate and _stockPointId, and the line step reads them.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        private DateTime currentDate = AppContext.CurrentDate;
        private Int32 _stockPointId = 0;
        private Int32 _entryId = 0;
        private Int32 _detailEntryId = 0;
        private String _purchaseDocNumber = string.Empty;
        private Int32 _purchaseDocId = 0;
        private Int32 _purchaseDetailDocId = 0;
        private DateTime _purchaseDocDate = AppContext.CurrentDate;
        private Int32 stockPointId = 0;
        private String lRemarks = String.Empty;
        private DateTime lastModifiedOn = AppContext.CurrentDate;

        public DXLocalPurchaseReturnHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Applies the same master steps in the same order as the purchase handler, then return
        /// headers, then return lines.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dsDataExchange;
            dsDataExchange = dxEvent.Data;

            try
            {
                Logger.IndentLevel++;

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseReturnHandler: Updating Division. Records = {0}...", dsDataExchange.Tables["Division"].Rows.Count));
                this.UpdateDivision(dsDataExchange.Tables["Division"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseReturnHandler: Updating Section. Records = {0}...", dsDataExchange.Tables["Section"].Rows.Count));
                this.UpdateSection(dsDataExchange.Tables["Section"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseReturnHandler: Updating Department. Records = {0}...", dsDataExchange.Tables["Department"].Rows.Count));
                this.UpdateDepartment(dsDataExchange.Tables["Department"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseReturnHandler : Updating Section. Records = {0}...", dsDataExchange.Tables["Article"].Rows.Count));
                this.UpsertArticleInBulk(dsDataExchange.Tables["Article"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseReturnHandler: Updating Item. Records = {0}...", dsDataExchange.Tables["Item"].Rows.Count));
                this.UpdateItemInBulk(dsDataExchange.Tables["Item"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseReturnHandler: Upserting/Extinct ItemPrice in bulk. Records = {0}...", dsDataExchange.Tables["ItemPrice"].Rows.Count));
                this.UpsertItemPriceInBulk(dsDataExchange.Tables["ItemPrice"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseReturnHandler: Inserting vendors. Records = {0}...", dsDataExchange.Tables["Vendor"].Rows.Count));
                this.upsertVendor(dsDataExchange.Tables["Vendor"]);

                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseReturnHandler: Inserting Local Purchase. Records = {0}...", dsDataExchange.Tables["PurRTDoc"].Rows.Count));
                // Return headers must run before return lines, because the line step posts against
                // the header fields set here.
                this.InsertPurchaseReturnDocument(dsDataExchange.Tables["PurRTDoc"]);
                
                Logger.Log(LogCategory.Information, String.Format("DXLocalPurchaseReturnHandler: Inserting Local Purchase document item and respective stock entry. Records = {0}...", dsDataExchange.Tables["PurRTDocItem"].Rows.Count));
                this.InsertPurchaseReturnDocumentItem(dsDataExchange.Tables["PurRTDocItem"], dsDataExchange.Tables["Item"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        private void UpdateItemInBulk(DataTable item)
        {
            if (item.Rows.Count > 0)
                _DAL.UpsertItemInBulk(item);
        }

        private void UpsertItemPriceInBulk(DataTable itemPrice)
        {
            if (itemPrice.Rows.Count > 0)
                _DAL.UpsertItemPriceInBulk(itemPrice);
        }

        private void UpdateDivision(DataTable division)
        {
            String divisionId = String.Empty;
            String divisionName = String.Empty;
            String divisionAlias = String.Empty;
            Int32 displayOrder = 0;
            DateTime modifiedOn = AppContext.CurrentDate;

            foreach (DataRow dr in division.Rows)
            {
                divisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                divisionName = DBValueToCLRConverter.ToString(dr["NAME"], "");
                divisionAlias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                _DAL.UpsertDivision(divisionId, divisionName, divisionAlias, displayOrder);
            }
        }

        private void UpdateSection(DataTable section)
        {
            String sectionId = String.Empty;
            String sectionName = String.Empty;
            String sectionAlias = String.Empty;
            String divisionId = String.Empty;
            Int32 displayOrder = 0;
            DateTime modifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in section.Rows)
            {
                sectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                sectionName = DBValueToCLRConverter.ToString(dr["NAME"], "");
                sectionAlias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                divisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                _DAL.UpsertSection(sectionId, sectionName, sectionAlias, divisionId, displayOrder);

            }
        }

        private void UpdateDepartment(DataTable department)
        {
            String departmentId = String.Empty;
            String departmentName = String.Empty;
            String departmentAlias = String.Empty;
            String imageName = String.Empty;
            String sectionId = String.Empty;
            Int32 displayOrder = 0;
            DateTime modifiedOn = AppContext.CurrentDate;
            foreach (DataRow dr in department.Rows)
            {
                departmentId = DBValueToCLRConverter.ToString(dr["DEPARTMENTID"], "");
                departmentName = DBValueToCLRConverter.ToString(dr["NAME"], "");
                departmentAlias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                sectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                imageName = DBValueToCLRConverter.ToString(dr["IMG_CONVENTION"], "");
                _DAL.UpsertDepartment(departmentId, departmentName, departmentAlias, sectionId, displayOrder, imageName);
            }
        }

        private void UpsertArticleInBulk(DataTable article)
        {
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }

        /// <summary>
        /// Differs from the purchase header step in two ways: it reads no REFDOCNO column and calls
        /// InsertPurchaseReturnDocument. The returned id again overwrites _purchaseDocId, once per
        /// row.
        /// </summary>
        private void InsertPurchaseReturnDocument(DataTable purDoc)
        {
            DateTime defaultDocDate = AppContext.CurrentDate;
            foreach (DataRow dr in purDoc.Rows)
            {
                String parentId = DBValueToCLRConverter.ToString(dr["PARENTID"], "");
                _purchaseDocNumber = DBValueToCLRConverter.ToString(dr["DOCNO"], "");
                _purchaseDocDate = DBValueToCLRConverter.ToDateTime(dr["DOCDATE"], defaultDocDate);
                String vendorId = DBValueToCLRConverter.ToString(dr["VENDORID"], "");
                _stockPointId = DBValueToCLRConverter.ToInt(dr["STOCKPOINTID"], 0);
                String remarks = DBValueToCLRConverter.ToString(dr["REMARKS"], "");
                decimal? grossAmt = DBValueToCLRConverter.ToNullableDecimal(dr["GROSSAMT"]);
                decimal? chargeAmt = DBValueToCLRConverter.ToNullableDecimal(dr["CHARGEAMT"]);
                decimal? netAmt = DBValueToCLRConverter.ToNullableDecimal(dr["NETAMT"]);
                int? totalQty = DBValueToCLRConverter.ToNullableInt(dr["TOTALQTY"]);
                string createdBy = DBValueToCLRConverter.ToString(dr["CREATEDBY"], "");
                DateTime? createdOn = DBValueToCLRConverter.ToNullableDateTime(dr["CREATEDON"]);
                string authorizedBy = DBValueToCLRConverter.ToString(dr["authorizedBy"], "");
                DateTime? authorizedOn = DBValueToCLRConverter.ToNullableDateTime(dr["authorizedOn"]);
                string lastModifiedBy = DBValueToCLRConverter.ToString(dr["LASTMODIFIEDBY"], "");
                DateTime? lastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(dr["lastModifiedOn"]);

                _purchaseDocId = _DAL.InsertPurchaseReturnDocument(parentId, _purchaseDocNumber, _purchaseDocDate, vendorId,
                        _stockPointId, remarks, grossAmt, chargeAmt, netAmt, totalQty, createdBy, createdOn, authorizedBy,
                        authorizedOn, lastModifiedBy, lastModifiedOn);
            }
        }

        /// <summary>
        /// Same flow as the purchase line step: it looks up the inventory flag in the Item table,
        /// inserts the line and then posts stock using the header fields. The only differences are
        /// the return-specific calls and the sign of the posting.
        /// </summary>
        private void InsertPurchaseReturnDocumentItem(DataTable purDocItem, DataTable itemMaster)
        {
            foreach (DataRow dr in purDocItem.Rows)
            {
                String parentId = DBValueToCLRConverter.ToString(dr["PARENTID"], "");
                String parentDetailId = DBValueToCLRConverter.ToString(dr["PARENTDETAILID"], "");
                String itemId = DBValueToCLRConverter.ToString(dr["ITEMID"], "");
                Decimal qty = DBValueToCLRConverter.ToDecimal(dr["QTY"], Decimal.Zero);
                Decimal rate = DBValueToCLRConverter.ToDecimal(dr["RATE"], Decimal.Zero);
                Decimal amount = DBValueToCLRConverter.ToDecimal(dr["AMOUNT"], Decimal.Zero);
                lRemarks = DBValueToCLRConverter.ToString(dr["REMARKS"], "");


                Int32 isInventory = 0;
                // Same quote-doubling escape as the purchase line step, so ids containing an
                // apostrophe still match.
                var itemRow = itemMaster.Select("ITEMID = '" + itemId.Replace("'", "''") + "'");
                if (itemRow.Length > 0)
                {
                    isInventory = DBValueToCLRConverter.ToInt(itemRow[0]["ISINVENTORYITEM"], 0);
                }

                // Unlike the purchase line insert, the return line insert also receives the row's
                // remarks.
                _purchaseDetailDocId = _DAL.InsertPurchaseReturnDocumentItem(_purchaseDocId, parentId, parentDetailId, itemId, qty, rate, amount, lRemarks);
                // Quantity and amount are negated so the return posts stock in the opposite
                // direction, while the rate stays positive. For example, QTY 3, RATE 50 and AMOUNT
                // 150 post as -3, -150 and 50 under StockEntryTypes.LocalPurchaseRT.
                InventoryPostModel.Post(StockEntryTypes.LocalPurchaseRT, _purchaseDocId, _purchaseDocNumber, _purchaseDocDate, _purchaseDetailDocId,
                 _stockPointId, itemId, isInventory, -qty, -amount, rate, lRemarks, currentDate);
            }
        }

        private void upsertVendor(DataTable vendors)
        {
            String vendorId = String.Empty;
            String vendorName = String.Empty;
            String vendorAddress = String.Empty;
            String vendorMobile = String.Empty;
            String vendorContact = String.Empty;
            foreach (DataRow dr in vendors.Rows)
            {
                vendorId = DBValueToCLRConverter.ToString(dr["VENDORID"], "");
                vendorName = DBValueToCLRConverter.ToString(dr["NAME"], "");
                vendorAddress = DBValueToCLRConverter.ToString(dr["ADDRESS"], "");
                vendorMobile = DBValueToCLRConverter.ToString(dr["MOBILE"], "");
                vendorContact = DBValueToCLRConverter.ToString(dr["CONTACTPERSON"], "");

                _DAL.UpsertVendors(vendorId, vendorName, vendorAddress, vendorMobile, vendorContact);
            }
        }
    }

    /// <summary>
    /// Replaces the stored loyalty configuration with the rows in the event's LoyaltyConfiguration
    /// table.
    /// </summary>
    public class DXLoyaltyConfigChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;

        public DXLoyaltyConfigChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Has a single step, wrapped in the same log-indent try/finally as the other handlers.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dsDataExchange;
            dsDataExchange = dxEvent.Data;

            try
            {
                Logger.IndentLevel++;

                Logger.Log(LogCategory.Information, String.Format("DXLoyaltyConfigChangeHandler: Assigning loyalty configuration. Records = {0}...", dsDataExchange.Tables["LoyaltyConfiguration"].Rows.Count));
                this.DeleteInsertLoyaltyConfig(dsDataExchange.Tables["LoyaltyConfiguration"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }


        }

        /// <summary>
        /// Replaces the configuration wholesale: one delete, then one insert per row. A table that
        /// exists but has no rows therefore leaves no configuration at all. Duplicate config names
        /// in the payload are passed to the insert once each.
        /// </summary>
        private void DeleteInsertLoyaltyConfig(DataTable loyaltyConfig)
        {
            // A null table returns before the delete, so the existing configuration is kept rather
            // than cleared.
            if (loyaltyConfig == null)
                return;

            //First delete the loyalty configuration
            _DAL.DeleteLoyaltyConfiguration();

            string configName = string.Empty, configVal = string.Empty;

            // Each row is inserted as a name and value pair from the configname and configvalue
            // columns, with empty strings as the converter fallback.
            foreach (DataRow config in loyaltyConfig.Rows)
            {
                configName = DBValueToCLRConverter.ToString(config["configname"], "");
                configVal = DBValueToCLRConverter.ToString(config["configvalue"], "");

                _DAL.InsertLoyaltyConfiguration(configName, configVal);
            }
        }
    }
}
