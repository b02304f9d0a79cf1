/*
 * Applies a merchandise-hierarchy sync event to the local store: the event's DataSet is read by
 * table name, and each table is written through the data-access layer resolved from the Unity
 * container. Divisions, sections and departments are written with one upsert per row, while
 * articles, items and item prices each go to the data layer as a whole table in a single bulk
 * call. The tables are handled in a fixed order, divisions first and item prices last, and each
 * step is preceded by a log line giving that table's row count.
 */
using System;
using System.Data;
using System.Linq;
using Common.DataSync.Business;
using Microsoft.Practices.Unity;
using VeldeBex;
using Common.Types.DataSync;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    class DXAllocateItemHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Data-access layer resolved once per handler instance; every write in this class goes
        /// through it.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        public DXAllocateItemHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // The indent is raised inside try and lowered in finally, so the log indentation
                // returns to its prior level even when a write throws part way through.
                Logger.IndentLevel = Logger.IndentLevel + 1;
                var data = dxEvent.Data;
                Logger.Log(LogLevel.Normal, string.Format("DXAllocateItemHandler: Updating Division. Records = {0}...", data.Tables["Division"].Rows.Count), true);
                // Sections carry a DIVISIONID and departments a SECTIONID, so this order writes
                // each level before the rows that refer to it; an exception in any step stops all
                // the steps after it.
                UpdateDivision(data.Tables["Division"]);
                Logger.Log(LogLevel.Normal, string.Format("DXAllocateItemHandler: Updating Section. Records = {0}...", data.Tables["Section"].Rows.Count), true);
                UpdateSection(data.Tables["Section"]);
                Logger.Log(LogLevel.Normal, string.Format("DXAllocateItemHandler: Updating Department. Records = {0}...", data.Tables["Department"].Rows.Count), true);
                UpdateDepartment(data.Tables["Department"]);
                Logger.Log(LogLevel.Normal, string.Format("DXAllocateItemHandler : Updating Section. Records = {0}...", data.Tables["Article"].Rows.Count), true);
                // Articles are written after departments and before items, as one bulk call for
                // the whole table.
                UpsertArticleInBulk(data.Tables["Article"]);
                Logger.Log(LogLevel.Normal, string.Format("DXAllocateItemHandler: Updating Item. Records = {0}...", data.Tables["Item"].Rows.Count), true);
                UpdateItemInBulk(data.Tables["Item"]);
                Logger.Log(LogLevel.Normal, string.Format("DXAllocateItemHandler: Upserting/Extinct ItemPrice in bulk. Records = {0}...", data.Tables["ItemPrice"].Rows.Count), true);
                UpsertItemPriceInBulk(data.Tables["ItemPrice"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// An empty table skips the call, so the data layer is never handed zero rows; articles and
        /// prices use the same guard.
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
        /// One upsert per row. Each row's columns are converted with an empty-string or 0 fallback
        /// before the call, and sections and departments follow the same pattern.
        /// </summary>
        private void UpdateDivision(DataTable division)
        {
            string DIVISIONID = string.Empty;
            string NAME = string.Empty;
            string ALIAS = string.Empty;
            int DISPLAYORDER = 0;
            DateTime CURRENTDATE = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow r in division.Rows)
            {
                DIVISIONID = DBValueToCLRConverter.ToString(r["DIVISIONID"], "");
                NAME = DBValueToCLRConverter.ToString(r["NAME"], "");
                ALIAS = DBValueToCLRConverter.ToString(r["ALIAS"], "");
                DISPLAYORDER = DBValueToCLRConverter.ToInt(r["DISPLAYORDER"], 0);
                _DAL.UpsertDivision(DIVISIONID, NAME, ALIAS, DISPLAYORDER);
            }
        }

        private void UpdateSection(DataTable section)
        {
            string SECTIONID = string.Empty;
            string NAME = string.Empty;
            string ALIAS = string.Empty;
            string DIVISIONID = string.Empty;
            int DISPLAYORDER = 0;
            DateTime CURRENTDATE = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow r in section.Rows)
            {
                SECTIONID = DBValueToCLRConverter.ToString(r["SECTIONID"],"");
                NAME = DBValueToCLRConverter.ToString(r["NAME"], "");
                ALIAS = DBValueToCLRConverter.ToString(r["ALIAS"], "");
                DIVISIONID = DBValueToCLRConverter.ToString(r["DIVISIONID"], "");
                DISPLAYORDER = DBValueToCLRConverter.ToInt(r["DISPLAYORDER"], 0);
                // The DIVISIONID passed here links the section to a division written in the
                // earlier step.
                _DAL.UpsertSection(SECTIONID, NAME, ALIAS, DIVISIONID, DISPLAYORDER);
            }
        }

        private void UpdateDepartment(DataTable department)
        {
            string DEPARTMENTID = string.Empty;
            string NAME = string.Empty;
            string ALIAS = string.Empty;
            string IMG_CONVENTION = string.Empty;
            string SECTIONID = string.Empty;
            int DISPLAYORDER = 0;
            DateTime CURRENTDATE = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow r in department.Rows)
            {
                DEPARTMENTID = DBValueToCLRConverter.ToString(r["DEPARTMENTID"],"");
                NAME = DBValueToCLRConverter.ToString(r["NAME"], "");
                ALIAS = DBValueToCLRConverter.ToString(r["ALIAS"], "");
                SECTIONID = DBValueToCLRConverter.ToString(r["SECTIONID"], "");
                DISPLAYORDER = DBValueToCLRConverter.ToInt(r["DISPLAYORDER"], 0);
                IMG_CONVENTION = DBValueToCLRConverter.ToString(r["IMG_CONVENTION"], "");
                // IMG_CONVENTION is read after DISPLAYORDER but passed last, matching the
                // parameter order of UpsertDepartment.
                _DAL.UpsertDepartment(DEPARTMENTID, NAME, ALIAS, SECTIONID, DISPLAYORDER, IMG_CONVENTION);
            }
        }

        

        private void UpsertArticleInBulk(DataTable article)
        {
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }
    }
}
