/*
 * Reverts a local purchase return by deleting its stock entries. The first row of the PURRTDoc
 * table supplies the parent id, and stock recorded under the PURRT code for that id is removed
 * through the data access layer. An empty PURRTDoc table ends the call with nothing deleted.
 */
using Common.DataSync;
using VeldeBex;
using VeldeBex.Reporting;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXLocalPurchaseReturnRevertHandler : DXEventHandlerBase
    {
        #region Variables
        private IDataSyncEventHandlerDataAccess _DAL;
        #endregion

        #region Constructor
        public DXLocalPurchaseReturnRevertHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        #endregion Constructor

        protected override void HandleEvent(Common.Types.DataSync.IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;

                DataSet ds = dxEvent.Data;



                // Only the first row is read, so further rows in PURRTDoc have no effect.
                if (ds.Tables["PURRTDoc"].Rows.Count == 0) return;
                #region Get Parent data from DataSet

                string siteCode = DBValueToCLRConverter.ToString(ds.Tables["PURRTDoc"].Rows[0]["SITE_CODE"]);
                int salesDocParentCollectedId = DBValueToCLRConverter.ToInt(ds.Tables["PURRTDoc"].Rows[0]["PARENTID"]);
                #endregion

                #region Delete stock
                Logger.Log(LogLevel.Trace, "DXLocalPurchaseReturnRevertHandler: Deleting stock ", true);
                // PURRT selects purchase-return stock; the purchase revert handler makes the same
                // call with PUR.
                _DAL.LocalProcurementDeleteStock("PURRT", salesDocParentCollectedId);
                #endregion


            }
            finally
            {
                Logger.IndentLevel--;
            }



        }

    }

}
