/*
 * Applies an audit-plan assignment event: each row of the AuditPlan table is inserted as a new
 * plan or, when a plan with the same parent id already exists, updated in place. The plan's
 * assortment rows are taken from the AuditPlanAssortment table by matching AUDITPLANPARENTID to
 * the plan's PARENTID, and they are written under the plan's numeric id. For an existing plan, its
 * old assortments are deleted before the update and reinsert, so the incoming rows replace the
 * stored ones instead of being added to them.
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
    public class DXAuditPlanAssignHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Data-access layer resolved from the Unity container when the handler is built; every
        /// lookup and write uses it.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        public DXAuditPlanAssignHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Raised inside try and restored in finally, so a failed write does not leave the
                // log indentation shifted.
                Logger.IndentLevel = Logger.IndentLevel + 1;
                var data = dxEvent.Data;
                Logger.Log(LogLevel.Normal, string.Format("DXAuditPlanAssignHandler: Assigning audit plan. Records = {0}...", data.Tables["AuditPlan"].Rows.Count), true);
                UpsertAuditPlan(data.Tables["AuditPlan"], data.Tables["AuditPlanAssortment"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// A null plan table is a no-op; the assortment table is only read through Select, once for
        /// each plan row.
        /// </summary>
        private void UpsertAuditPlan(DataTable auditPlan, DataTable auditPlanAssortments)
        {
            if (auditPlan == null)
                return;

            string RECEIPTID = string.Empty;
            string AUDITPLANNAME = string.Empty;
            string ASSORTMENTTYPE = string.Empty;
            string AUDITPLANBASIS = string.Empty;
            string AUDITPLANMODE = string.Empty;
            int POSTSTOCK = 0;
            int ISMANDATORY = 0;
            DateTime CURRENTDATE = VeldeBex.AppContext.CurrentDate;

            // Filled by InsertAuditPlan through its out parameter with the id of the new plan,
            // then used to tie the new assortments to that plan.
            int AUDITPLANID = 0;
            foreach (DataRow r in auditPlan.Rows)
            {
                RECEIPTID = DBValueToCLRConverter.ToString(r["PARENTID"], "");
                AUDITPLANNAME = DBValueToCLRConverter.ToString(r["AUDITPLANNAME"], "");
                ASSORTMENTTYPE = DBValueToCLRConverter.ToString(r["ASSORTMENTTYPE"], "");
                AUDITPLANBASIS = DBValueToCLRConverter.ToString(r["AUDITPLANBASIS"], "");
                AUDITPLANMODE = DBValueToCLRConverter.ToString(r["AUDITPLANMODE"], "");
                POSTSTOCK = DBValueToCLRConverter.ToInt(r["POSTSTOCK"], 0);
                ISMANDATORY = DBValueToCLRConverter.ToInt(r["ISMANDATORY"], 0);

                // The lookup by parent id decides the branch: no rows means the plan is new;
                // otherwise the first row's AUDITPLANID is reused.
                DataSet dsAuditPlan = _DAL.GetAuditPlan(RECEIPTID);
                if (dsAuditPlan.Tables[0].Rows.Count == 0)
                {
                    _DAL.InsertAuditPlan(RECEIPTID, AUDITPLANNAME, ASSORTMENTTYPE, AUDITPLANBASIS, AUDITPLANMODE, POSTSTOCK, ISMANDATORY, CURRENTDATE, out AUDITPLANID);
                    // Single quotes in the id are doubled so the filter expression stays valid;
                    // for example, an id of A'B gives the filter AUDITPLANPARENTID = 'A''B'.
                    InsertAuditPlanAssortments(auditPlanAssortments.Select("AUDITPLANPARENTID = '" + RECEIPTID.Replace("'", "''") + "'"), AUDITPLANID);
                }
                else
                {
                    // Read before the delete and update, so the reinserted assortments attach to
                    // the plan's existing id.
                    int auditPlanId = DBValueToCLRConverter.ToInt(dsAuditPlan.Tables[0].Rows[0]["AUDITPLANID"], 0);
                    // replace existing records in table.
                    _DAL.DeleteAuditPlanAssortments(RECEIPTID);
                    _DAL.UpdateAuditPlan(RECEIPTID, AUDITPLANNAME, ASSORTMENTTYPE, AUDITPLANBASIS, AUDITPLANMODE, POSTSTOCK, ISMANDATORY, CURRENTDATE);
                    InsertAuditPlanAssortments(auditPlanAssortments.Select("AUDITPLANPARENTID = '" + RECEIPTID.Replace("'", "''") + "'"), auditPlanId);
                }
            }
        }

        /// <summary>
        /// Writes one assortment per selected row; an empty array writes nothing.
        /// </summary>
        private void InsertAuditPlanAssortments(DataRow[] dRowAssortments, int auditPlanId)
        {
            if(dRowAssortments == null) return;

            string AUDITPLANPARENTID = string.Empty;
            string DIVISION = string.Empty;
            string SECTION = string.Empty;
            string DEPARTMENT = string.Empty;
            string ARTICLE = string.Empty;
            string CAT1 = string.Empty;
            string CAT2 = string.Empty;
            string CAT3 = string.Empty;
            string CAT4 = string.Empty;
            string CAT5 = string.Empty;
            string CAT6 = string.Empty;
            string ITEMID = string.Empty;

            foreach (DataRow r in dRowAssortments)
            {
                AUDITPLANPARENTID = DBValueToCLRConverter.ToString(r["AUDITPLANPARENTID"], "");
                DIVISION = DBValueToCLRConverter.ToString(r["DIVISION"],"");
                SECTION = DBValueToCLRConverter.ToString(r["SECTION"], "");
                DEPARTMENT = DBValueToCLRConverter.ToString(r["DEPARTMENT"], "");
                ARTICLE = DBValueToCLRConverter.ToString(r["article"], "");
                CAT1 = DBValueToCLRConverter.ToString(r["CAT1"], "");
                CAT2 = DBValueToCLRConverter.ToString(r["CAT2"], "");
                CAT3 = DBValueToCLRConverter.ToString(r["CAT3"], "");
                CAT4 = DBValueToCLRConverter.ToString(r["CAT4"], "");
                CAT5 = DBValueToCLRConverter.ToString(r["CAT5"], "");
                CAT6 = DBValueToCLRConverter.ToString(r["CAT6"], "");
                ITEMID = DBValueToCLRConverter.ToString(r["ITEMID"], "");
                // AUDITPLANPARENTID is passed alongside the numeric plan id, so each assortment
                // row stores both keys.
                _DAL.InsertAuditPlanAssortments(auditPlanId, AUDITPLANPARENTID, DIVISION, SECTION, DEPARTMENT, ARTICLE, CAT1, CAT2, CAT3, CAT4, CAT5, CAT6, ITEMID);
            }
        }
    }
}
