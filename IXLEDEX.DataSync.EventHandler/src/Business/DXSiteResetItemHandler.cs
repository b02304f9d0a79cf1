/*
 * Applies a site-reset data exchange event by upserting the event DataSet's "Item" table and then
 * its "ItemPrice" table in bulk through the data access layer taken from the Unity container. The
 * logger indent is raised while the handler runs and restored in the finally block, even when a
 * write throws. A table with no rows is skipped and never reaches the database.
 */
namespace IXLEDEX.DataSync.EventHandler.Business
{
    using System.Data;

    using Common.DataSync.Business;
    using Common.DataSync.DataAccess;
    using Common.Types.DataSync;

    using VeldeBex;

    using Microsoft.Practices.Unity;

    using NPOS.Types.DataSync;


    public class DXSiteResetItemHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXSiteResetItemHandler()
        {
            // Resolved once when the handler is built, so every event this instance handles goes
            // through the same data access object.
            this._DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds;

            try
            {
                ++this.Logger.IndentLevel;
                ds = dxEvent.Data;

                // Reading Rows.Count here means a DataSet without an "Item" table throws before
                // any write is made.
                Logger.Log(
                    LogLevels.logDEBUG,
                    $"DXSiteResetItemHandler: Updating Item. Records = {ds.Tables["Item"].Rows.Count}...",
                    true);

                this.UpdateItemInBulk(ds.Tables["Item"]);

                Logger.Log(
                    LogLevels.logDEBUG,
                    $"DXSiteResetItemHandler: Upserting/Extinct ItemPrice in bulk. Records = {ds.Tables["ItemPrice"].Rows.Count}...",
                    true);

                // This runs only after the item upsert has returned, so if that call throws, no
                // prices are written.
                this.UpsertItemPriceInBulk(ds.Tables["ItemPrice"]);
            }
            finally
            {
                --this.Logger.IndentLevel;
            }
        }

        private void UpdateItemInBulk(DataTable item)
        {
            // Zero rows means no call to the data access layer at all.
            if (item.Rows.Count > 0)
                this._DAL.UpsertItemInBulk(item);
        }

        private void UpsertItemPriceInBulk(DataTable itemPrice)
        {
            if (itemPrice.Rows.Count > 0)
                this._DAL.UpsertItemPriceInBulk(itemPrice);
        }
    }
}
