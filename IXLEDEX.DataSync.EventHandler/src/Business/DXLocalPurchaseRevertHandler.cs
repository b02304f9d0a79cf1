/*
 * Reverts a local purchase by deleting the stock recorded under the PUR code for the parent id in
 * the first PURDoc row. Unlike the purchase-return revert, there is no empty check. A PURDoc table
 * with no rows makes Rows[0] throw before anything is logged or deleted, and the finally block
 * still restores the logger indent.
 */
using Common.DataSync;
using VeldeBex;
using VeldeBex.Reporting;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXLocalPurchaseRevertHandler : DXEventHandlerBase
    {
        #region Variables
        private IDataSyncEventHandlerDataAccess _DAL;
        #endregion

        #region Constructor
        public DXLocalPurchaseRevertHandler()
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
                int purId = 0;

                #region Get Parent data from DataSet

                DateTime currentDate = AppContext.CurrentDate;
                string siteCode = DBValueToCLRConverter.ToString(ds.Tables["PURDoc"].Rows[0]["SITE_CODE"]);
                int salesDocParentCollectedId = DBValueToCLRConverter.ToInt(ds.Tables["PURDoc"].Rows[0]["PARENTID"]);
                #endregion

                // The count covers every row, though only the first row's PARENTID is used.
                Logger.Log(LogLevel.Trace, string.Format("DXLocalPurchaseRevertHandler: Get document data. Records = {0}...", ds.Tables["PURDoc"].Rows.Count), true);

                #region Delete stock
                Logger.Log(LogLevel.Trace, "DXLocalPurchaseRevertHandler: Deleting stock ", true);
                // Same delete call as the return revert, with PUR as the document code.
                _DAL.LocalProcurementDeleteStock("PUR", salesDocParentCollectedId);
                #endregion


            }
            finally
            {
                Logger.IndentLevel--;
            }



        }

    }

}
