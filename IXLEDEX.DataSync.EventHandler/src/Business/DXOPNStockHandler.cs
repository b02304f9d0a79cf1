/*
 * Loads a store's opening stock from one event. Division, section and department rows are upserted
 * one at a time, and the article, item and item-price tables are each passed whole to a bulk
 * upsert. Existing opening stock is then deleted and the event's Stock table is posted in bulk.
 * HandleEvent fixes this order and writes parent levels before the rows that refer to them:
 * sections carry a DIVISIONID and departments a SECTIONID. Between the delete and the insert it
 * derives an entry date from the store's operation start date and keeps it in a field.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using IXLEDEX.Inventory.Business;
using NPOS.Types.DataSync;
using NPOS.Types.Inventory;
using System;
using System.Data;
using System.Linq;

using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXOPNStockHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;
        private int _stockPointId = 0;
        /// <summary>
        /// Set at construction and replaced only when GetStore returns a row. With no row, the
        /// value from construction, or from an earlier event handled by this instance, stays in
        /// place.
        /// </summary>
        private DateTime _entryDocDate = System.DateTime.Now;

        public DXOPNStockHandler()
        {
            this._DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// The DataSet must contain tables named Division, Section, Department, Article, Item,
        /// ItemPrice and Stock, because each is dereferenced for its log line before use.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                DataSet dsEvent = dxEvent.Data;
                Logger.Log(LogLevel.DataSync, String.Format("DXOPNStockHandler: Updating Division. Records = {0}...", dsEvent.Tables["Division"].Rows.Count), true);
                UpdateDivision(dsEvent.Tables["Division"]);

                Logger.Log(LogLevel.DataSync, String.Format("DXOPNStockHandler: Updating Section. Records = {0}...", dsEvent.Tables["Section"].Rows.Count), true);
                UpdateSection(dsEvent.Tables["Section"]);

                Logger.Log(LogLevel.DataSync, String.Format("DXOPNStockHandler: Updating Department. Records = {0}...", dsEvent.Tables["Department"].Rows.Count), true);
                UpdateDepartment(dsEvent.Tables["Department"]);

                Logger.Log(LogLevel.DataSync, String.Format("DXOPNStockHandler : Upserting Article in bulk. Records = {0}...", dsEvent.Tables["Article"].Rows.Count), true);
                UpsertArticleInBulk(dsEvent.Tables["Article"]);

                Logger.Log(LogLevel.DataSync, String.Format("DXOPNStockHandler: Updating Item. Records = {0}...", dsEvent.Tables["Item"].Rows.Count), true);
                UpdateItemInBulk(dsEvent.Tables["Item"]);

                Logger.Log(LogLevel.DataSync, String.Format("DXOPNStockHandler: Upserting/Extinct ItemPrice in bulk. Records = {0}...", dsEvent.Tables["ItemPrice"].Rows.Count), true);
                UpsertItemPriceInBulk(dsEvent.Tables["ItemPrice"]);

                Logger.Log(LogLevel.DataSync, String.Format("DXOPNStockHandler: Deleting stock..."), true);
                // Opening stock is deleted before anything is posted. This runs even when the
                // Stock table is empty, which then leaves no opening stock at all.
                DeleteOpeningStock();


                Logger.Log(LogLevel.DataSync, String.Format("DXOPNStockHandler: Getting operation start date of store."), true);
                DataSet dsStoreStartDate = _DAL.GetStore();
                if (dsStoreStartDate.Tables[0].Rows.Count > 0)
                {
                    // DateTime.Now is passed as the converter's default. Both cases are then moved
                    // back one day, so a start on the 1st of a month gives the last day of the
                    // previous month, because AddDays rolls across month ends.
                    _entryDocDate = DBValueToCLRConverter.ToDateTime(dsStoreStartDate.Tables[0].Rows[0]["OperationStartDate"], DateTime.Now);
                    _entryDocDate = _entryDocDate.AddDays(-1);
                }
                
                Logger.Log(LogLevel.DataSync, String.Format("DXOPNStockHandler: Inserting stock"), true);
                InsertOpeningStock(_entryDocDate, dsEvent.Tables["Stock"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
          
        }
        /// <summary>
        /// Each bulk helper skips the data-access call when its table has no rows, so an empty
        /// table changes nothing.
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
        /// Upserts each division row. Divisions are written first so that sections written next can
        /// refer to them.
        /// </summary>
        private void UpdateDivision(DataTable division)
        {
            string _DivisionId = string.Empty;
            string _Name = string.Empty;
            string _Alias = string.Empty;
            int _DisplayOrder = 0;
            DateTime _ModifiedDate = AppContext.CurrentDate;
            foreach (DataRow dr in division.Rows)
            {
                _DivisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                _Name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                _Alias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                _DisplayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);

                _DAL.UpsertDivision(_DivisionId, _Name, _Alias, _DisplayOrder);
            }
        }

        /// <summary>
        /// Upserts each section row together with the DIVISIONID of its parent division.
        /// </summary>
        private void UpdateSection(DataTable section)
        {
            string _SectionId = string.Empty;
            string _Name = string.Empty;
            string _Alias = string.Empty;
            string _DivisionId = string.Empty;
            int _DisplayOrder = 0;
            DateTime _ModifiedDate = AppContext.CurrentDate;

            foreach (DataRow dr in section.Rows)
            {
                _SectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                _Name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                _Alias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                _DivisionId = DBValueToCLRConverter.ToString(dr["DIVISIONID"], "");
                _DisplayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);

                _DAL.UpsertSection(_SectionId, _Name, _Alias, _DivisionId, _DisplayOrder);
            }
        }
        /// <summary>
        /// Upserts each department row with its parent SECTIONID and its IMG_CONVENTION value.
        /// </summary>
        private void UpdateDepartment(DataTable department)
        {
            string _DepartmentId = string.Empty;
            string _Name = string.Empty;
            string _Alias = string.Empty;
            string _ImgConvention = string.Empty;
            string _SectionId = string.Empty;
            int _DisplayOrder = 0;
            DateTime _ModifiedDate = AppContext.CurrentDate;

            foreach (DataRow dr in department.Rows)
            {
                _DepartmentId = DBValueToCLRConverter.ToString(dr["DEPARTMENTID"], "");
                _Name = DBValueToCLRConverter.ToString(dr["NAME"], "");
                _Alias = DBValueToCLRConverter.ToString(dr["ALIAS"], "");
                _SectionId = DBValueToCLRConverter.ToString(dr["SECTIONID"], "");
                _DisplayOrder = DBValueToCLRConverter.ToInt(dr["DISPLAYORDER"], 0);
                _ImgConvention = DBValueToCLRConverter.ToString(dr["IMG_CONVENTION"], "");
                _DAL.UpsertDepartment(_DepartmentId, _Name, _Alias, _SectionId, _DisplayOrder, _ImgConvention);
            }
        }

        private void UpsertArticleInBulk(DataTable article)
        {
            if(article.Rows.Count>0)
            _DAL.UpsertArticleInBulk(article);
        }
        /// <summary>
        /// Removes stock of the OpeningStock entry type through InventoryPostModel rather than
        /// through the handler's data-access object.
        /// </summary>
        private void DeleteOpeningStock()
        {
            InventoryPostModel.DeleteStock(StockEntryTypes.OpeningStock, null);
        }

        /// <summary>
        /// Posts the whole Stock table in one bulk call, which is skipped when the table has no
        /// rows.
        /// </summary>
        private void InsertOpeningStock(DateTime entryDocDate, DataTable stock)
        {            
            if(stock.Rows.Count>0)
              _DAL.PostStockInBulk(stock);
        }
    }
}
