/*
 * Removes the audit plans named in an AuditPlanRemove table: each row's PARENTID is passed to the
 * data layer's delete, one call per row, through a data-access object resolved from the Unity
 * container. A null table does nothing. The log indentation is raised for the call and restored in
 * finally, even when a delete throws.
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
    public class DXAuditPlanRemoveHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;
        public DXAuditPlanRemoveHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();  
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel = Logger.IndentLevel + 1;
                var data = dxEvent.Data;
                Logger.Log(LogLevel.Normal, string.Format("DXAuditPlanRemoveHandler: Deleteing audit plan. Records = {0}...", data.Tables["AuditPlanRemove"].Rows.Count), true);
                DeleteAuditPlan(data.Tables["AuditPlanRemove"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        private void DeleteAuditPlan(DataTable auditPlan)
        {
            if (auditPlan == null)
                return;

            string RECEIPTID = string.Empty;

            foreach (DataRow r in auditPlan.Rows)
            {
                // PARENTID is the same key the assign and change handlers use to find a plan.
                RECEIPTID = DBValueToCLRConverter.ToString(r["PARENTID"], "");
                _DAL.DeleteAuditPlan(RECEIPTID);
            }
        }
    }
}
