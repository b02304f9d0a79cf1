/*
 * Applies one data-exchange event that carries a local conversion. It first writes the hierarchy
 * and master data (division, section, department, article, item, item price, vendor), then inserts
 * the conversion documents and their lines, and posts a stock movement for each line. HandleEvent
 * fixes this order because the line step reads the id, number and date that the document step
 * leaves in instance fields. The line step also looks up each line's item in the same Item table
 * sent with the event. Every named table must be in the DataSet, since its Rows is read for
 * logging before it is used.
 */
using Common.DataSync;
using VeldeBex;
using VeldeBex.Reporting;
using IXLEDEX.Inventory.Business;
using NPOS.Types.DataSync;
using NPOS.Types.Inventory;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;

using System.Data.SqlClient;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Document state lives in instance fields between the document step and the line step, so two
    /// events handled at once on one instance would mix their ids.
    /// </summary>
    public class DXLocalConversionHandler : DXEventHandlerBase
    {
        #region Variables
        /// <summary>
        /// Resolved from the Unity container in the constructor; every write in this handler goes
        /// through it.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        /// <summary>
        /// Taken once when the handler is built, so every stock posting by this instance carries
        /// that date rather than the moment the event is handled.
        /// </summary>
        private DateTime currentDate = AppContext.CurrentDate;
        /// <summary>
        /// Set by InsertConversionDocument from each ConvDoc row and read by
        /// InsertConversionDocumentItem. With several document rows only the last row's number, id
        /// and date remain, so all lines attach to that last document. Before any document is
        /// inserted the id is 0.
        /// </summary>
        private string _conDocNumber = string.Empty;
        private int _conDocId = 0;
        private DateTime _conDocDate = AppContext.CurrentDate;
        /// <summary>
        /// Overwritten with each line's Remarks and passed both to the line insert and to the stock
        /// posting of that same line.
        /// </summary>
        private string lRemarks = string.Empty;
        private DateTime lastModifiedOn = AppContext.CurrentDate;
        #endregion

        #region Constructor
        public DXLocalConversionHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        #endregion Constructor

        protected override void HandleEvent(Common.Types.DataSync.IDataExchangeEvent dxEvent)
        {
            try
            {
                // The indent is restored in finally even when a step throws; this method does no
                // rollback of steps that already ran.
                Logger.IndentLevel++;

                DataSet ds = dxEvent.Data;

                Logger.Log(LogLevel.Trace, string.Format("DXLocalConversionHandler: Updating Division. Records = {0}...", ds.Tables["Division"].Rows.Count), true);
                // Division, then section, then department: each level carries its parent's id
                // (DIVISIONID, SECTIONID), so parents are written before children.
                UpdateDivision(ds.Tables["Division"]);

                Logger.Log(LogLevel.Trace, string.Format("DXLocalConversionHandler: Updating Section. Records = {0}...", ds.Tables["Section"].Rows.Count), true);
                UpdateSection(ds.Tables["Section"]);

                Logger.Log(LogLevel.Trace, string.Format("DXLocalConversionHandler: Updating Department. Records = {0}...", ds.Tables["Department"].Rows.Count), true);
                UpdateDepartment(ds.Tables["Department"]);

                Logger.Log(LogLevel.Trace, string.Format("DXLocalConversionHandler : Updating Section. Records = {0}...", ds.Tables["Article"].Rows.Count), true);
                // Articles and items follow the hierarchy; the bulk helpers skip the DAL when
                // their table has no rows.
                UpsertArticleInBulk(ds.Tables["Article"]);

                Logger.Log(LogLevel.Trace, string.Format("DXLocalConversionHandler: Updating Item. Records = {0}...", ds.Tables["Item"].Rows.Count), true);
                UpdateItemInBulk(ds.Tables["Item"]);

                Logger.Log(LogLevel.Trace, string.Format("DXLocalConversionHandler: Upserting/Extinct ItemPrice in bulk. Records = {0}...", ds.Tables["ItemPrice"].Rows.Count), true);
                UpsertItemPriceInBulk(ds.Tables["ItemPrice"]);

                Logger.Log(LogLevel.Trace, string.Format("DXLocalConversionHandler: Inserting vendors. Records = {0}...", ds.Tables["Vendor"].Rows.Count), true);
                UpsertVendor(ds.Tables["Vendor"]);

                Logger.Log(LogLevel.Trace, string.Format("DXLocalConversionHandler: Inserting Local Conversion Records = {0}...", ds.Tables["ConvDoc"].Rows.Count), true);
                // Documents must be inserted before their lines, because the lines use the
                // _conDocId that this step stores.
                InsertConversionDocument(ds.Tables["ConvDoc"]);

                Logger.Log(LogLevel.Trace, string.Format("DXLocalConversionHandler: Inserting Local Conversion document item and respective stock entry. Records = {0}...", ds.Tables["ConvDocItem"].Rows.Count), true);
                // The Item table is passed again so each line can read ISINVENTORYITEM for its
                // item.
                InsertConversionDocumentItem(ds.Tables["ConvDocItem"],ds.Tables["Item"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        #region Supporting Methods

        /// <summary>
        /// An empty table makes no DAL call.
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

        #region Supporting Function

        /// <summary>
        /// Issues one UpsertDivision call per row in table order, so a repeated id is written again
        /// with the later row's values.
        /// </summary>
        private void UpdateDivision(DataTable division)
        {
            string divisionId = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            int displayOrder = 0;
            DateTime currentTime = AppContext.CurrentDate;

            foreach (DataRow dr in division.Rows)
            {
                divisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"]);
                name = DBValueToCLRConverter.ToString(dr["NAME"]);
                alias = DBValueToCLRConverter.ToString(dr["ALIAS"]);
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"]);

                _DAL.UpsertDivision(divisionId, name, alias,displayOrder);
            }
        }

        /// <summary>
        /// Same per-row pattern as divisions, with DIVISIONID linking each section to its division.
        /// </summary>
        private void UpdateSection(DataTable section)
        {
            string sectionId = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            string divisionId = string.Empty;
            int displayOrder = 0;
            DateTime currentTime = AppContext.CurrentDate;


            foreach (DataRow dr in section.Rows)
            {
                sectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"]);
                name = DBValueToCLRConverter.ToString(dr["NAME"]);
                alias = DBValueToCLRConverter.ToString(dr["ALIAS"]);
                divisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"]);
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"]);

                _DAL.UpsertSection(sectionId, name, alias, divisionId, displayOrder);
            }
        }

        /// <summary>
        /// Per-row write with SECTIONID as the parent link. The row must also carry an
        /// IMG_CONVENTION column, or the DataRow indexer throws.
        /// </summary>
        private void UpdateDepartment(DataTable department)
        {
            string deptId = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            string imgConvention = string.Empty;
            string sectionId = string.Empty;
            int displayOrder = 0;
            DateTime currentTime = AppContext.CurrentDate;

            foreach (DataRow dr in department.Rows)
            {
                deptId = DBValueToCLRConverter.ToString(dr["DEPARTMENTID"]);
                name = DBValueToCLRConverter.ToString(dr["NAME"]);
                alias = DBValueToCLRConverter.ToString(dr["ALIAS"]);
                sectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"]);
                displayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"]);
                imgConvention = DBValueToCLRConverter.ToString(dr["IMG_CONVENTION"]);

                _DAL.UpsertDepartment(deptId, name, alias, sectionId, displayOrder, imgConvention);
            }
        }

        private void UpsertArticleInBulk(DataTable article)
        {
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }

        #endregion
        
        /// <summary>
        /// Inserts each ConvDoc row and keeps the returned id, number and date in fields. ParentId
        /// and ServiceAmt use the fallback 0 and DocDate uses the current date, while AuthorizedOn
        /// and LastModifiedOn may stay null.
        /// </summary>
        private void InsertConversionDocument(DataTable conDoc)
        {
            int parentId = 0;
            string conType = string.Empty;
            DateTime currentTime = AppContext.CurrentDate;
            string refDocNumber = string.Empty;
            string conVendorId = string.Empty;
            string conProcessName = string.Empty;
            string conRemarks = string.Empty;
            decimal serviceAmt;
            string authorizedBy = string.Empty;
            DateTime? authorizedOn = new DateTime?();
            string lastModifiedBy = string.Empty;
            // This local hides the lastModifiedOn field for the rest of the method.
            DateTime? lastModifiedOn = new DateTime?();

            foreach (DataRow dr in conDoc.Rows)
            {
                parentId = DBValueToCLRConverter.ToInt(dr["ParentId"], 0);
                conType = DBValueToCLRConverter.ToString(dr["Type"]);
                _conDocNumber = DBValueToCLRConverter.ToString(dr["DocNo"]);
                _conDocDate = DBValueToCLRConverter.ToDateTime(dr["DocDate"], currentTime);
                refDocNumber = DBValueToCLRConverter.ToString(dr["RefDocNo"]);
                serviceAmt = DBValueToCLRConverter.ToDecimal(dr["ServiceAmt"],0);
                conVendorId = DBValueToCLRConverter.ToString(dr["VendorId"]);
                conProcessName = DBValueToCLRConverter.ToString(dr["ProcessName"]);
                conRemarks = DBValueToCLRConverter.ToString(dr["Remarks"]);
                authorizedBy = DBValueToCLRConverter.ToString(dr["AuthorizedBy"]);
                authorizedOn = DBValueToCLRConverter.ToNullableDateTime(dr["AuthorizedOn"]);
                lastModifiedBy = DBValueToCLRConverter.ToString(dr["LastModifiedBy"]);
                lastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(dr["LastModifiedOn"]);

                // Each pass overwrites _conDocId, so with two document rows the first document's
                // id is gone before any line is inserted.
                _conDocId= _DAL.InsertConversionDocument(parentId, conType, _conDocNumber, _conDocDate,
                                          refDocNumber, serviceAmt, conVendorId, conProcessName, conRemarks,
                                          authorizedBy, authorizedOn, lastModifiedBy, lastModifiedOn);
            }
        }

        /// <summary>
        /// Inserts each line under the current _conDocId and posts stock for it. Example: qty 5 at
        /// rate 12 posts ConversionIn with value 60. Qty -2 at rate 12 posts ConversionOut with
        /// quantity -2 and value -24, because the sign is not flipped before posting.
        /// </summary>
        private void InsertConversionDocumentItem(DataTable conDocItem, DataTable itemMaster)
        {
            string parentId = string.Empty;
            string parentDetailId = string.Empty;
            int stockPointId = 0;
            int _conDocDetailId = 0;
            string itemId = string.Empty; ;
            decimal qty;
            decimal rate;
            decimal? serviceRate = 0;
            decimal? serviceAmt = 0;
            
            int seqId = 0;

            foreach (DataRow dr in conDocItem.Rows)
            {
                parentId = DBValueToCLRConverter.ToString(dr["PARENTID"]);
                parentDetailId = DBValueToCLRConverter.ToString(dr["PARENTDETAILID"]);
                stockPointId = DBValueToCLRConverter.ToInt(dr["StockPointId"],0);
                itemId = DBValueToCLRConverter.ToString(dr["ItemId"]);
                qty = DBValueToCLRConverter.ToDecimal(dr["Qty"],0);
                rate = DBValueToCLRConverter.ToDecimal(dr["RATE"], 0);
                serviceRate = DBValueToCLRConverter.ToNullableDecimal(dr["ServiceRate"]);
                serviceAmt = DBValueToCLRConverter.ToNullableDecimal(dr["ServiceAmt"]);
                lRemarks = DBValueToCLRConverter.ToString(dr["Remarks"]);
                seqId = DBValueToCLRConverter.ToInt(dr["Seq"],0);

                int IsInventoryItem = 0;
                // Single quotes in the id are doubled so the Select filter stays a valid string
                // literal. An item absent from the event's Item table leaves IsInventoryItem at 0.
                DataRow[] rowArrayItemMaster = itemMaster.Select("ITEMID = '" + (itemId ?? string.Empty).Replace("'", "''") + "'");
                if(rowArrayItemMaster.Length != 0)
                    IsInventoryItem = DBValueToCLRConverter.ToInt(rowArrayItemMaster[0]["ISINVENTORYITEM"], 0);

                // The returned detail id ties the stock entry to this line.
                _conDocDetailId = _DAL.InsertConversionDocumentItem(_conDocId, parentId, parentDetailId, stockPointId, itemId, qty, rate,
                                                   serviceRate, serviceAmt, lRemarks, seqId);

                // A zero quantity counts as an inward movement.
                if (qty >= 0)
                    InventoryPostModel.Post(StockEntryTypes.ConversionIn, _conDocId, _conDocNumber
                                        , _conDocDate, _conDocDetailId, stockPointId, itemId,
                                        IsInventoryItem, qty, qty * rate, rate, lRemarks, currentDate);
                else
                    InventoryPostModel.Post(StockEntryTypes.ConversionOut, _conDocId, _conDocNumber
                                        , _conDocDate, _conDocDetailId, stockPointId, itemId,
                                        IsInventoryItem, qty, qty * rate, rate, lRemarks, currentDate);
            }
        }

        /// <summary>
        /// One UpsertVendors call per Vendor row; all five columns must exist in the table.
        /// </summary>
        private void UpsertVendor(DataTable vendors)
        {
            string vendorId = string.Empty;
            string name = string.Empty;
            string address = string.Empty;
            string mobile = string.Empty;
            string contactperson = string.Empty;

            foreach (DataRow dr in vendors.Rows)
            {
                vendorId = DBValueToCLRConverter.ToString(dr["VENDORID"]);
                name = DBValueToCLRConverter.ToString(dr["NAME"]);
                address = DBValueToCLRConverter.ToString(dr["ADDRESS"]);
                mobile = DBValueToCLRConverter.ToString(dr["MOBILE"]);
                contactperson = DBValueToCLRConverter.ToString(dr["CONTACTPERSON"]);

                _DAL.UpsertVendors(vendorId, name, address, mobile, contactperson);
            }
        }
        #endregion
    }

}
