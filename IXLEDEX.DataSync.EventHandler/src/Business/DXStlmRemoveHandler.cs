/*
 * Handles a settlement-removal event by reading the settlement date from the event DataSet's
 * "POSStlm" table and passing it, with the status code "O", to the data access layer's settlement
 * status update. The logger indent is raised for the handler and restored in the finally block.
 */
namespace IXLEDEX.DataSync.EventHandler.Business
{
    using System;
    using System.Data;

    using Common.DataSync.Business;
    using Common.DataSync.DataAccess;
    using Common.Types.DataSync;

    using VeldeBex;

    using Microsoft.Practices.Unity;

    using NPOS.Types.DataSync;

    using System.Globalization;

    public class DXStlmRemoveHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXStlmRemoveHandler()
        {
            this._DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds;
            DateTime settlementFor;

            try
            {
                ++this.Logger.IndentLevel;
                ds = dxEvent.Data;

                Logger.Log(
                    LogLevels.logDEBUG,
                    $"DXStlmRemoveHandler: Updating Settlement status...",
                    true);

                // Only the first row is read and any others are ignored. An empty table or text
                // not matching dd-MMM-yy (two-digit day, English three-letter month, two-digit
                // year, invariant culture) throws before any status update is made.
                settlementFor = DateTime.ParseExact(
                        ds.Tables["POSStlm"].Rows[0]["STLMFOR"].ToString(),
                        "dd-MMM-yy",
                        CultureInfo.InvariantCulture);

                this.UpdateSettlementStatus(settlementFor);
            }
            finally
            {
                --this.Logger.IndentLevel;
            }
        }

        private void UpdateSettlementStatus(DateTime settlementFor)
        {
            // The status code is passed as a fixed literal, and only the date varies between
            // calls.
            this._DAL.UpdateSettlementStatus(settlementFor, "O");
        }
    }
}
