/*
 * Applies an audit-plan change event: each row of the AuditPlan table is matched by its PARENTID
 * to a plan already stored locally, and only matched plans are changed. For a match, the plan's
 * stored assortments are deleted, the plan's fields are updated, and the AuditPlanAssortment rows
 * whose AUDITPLANPARENTID equals that PARENTID are inserted under the stored plan id. Unlike the
 * assignment handler, this handler never inserts a new plan.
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
    public class DXAuditPlanChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Data-access layer resolved from the Unity container at construction and used for every
        /// lookup and write.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        public DXAuditPlanChangeHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Lowered again in finally, so an exception from the update leaves the log
                // indentation where it started.
                Logger.IndentLevel = Logger.IndentLevel + 1;
                var data = dxEvent.Data;
                Logger.Log(LogLevel.Normal, string.Format("DXAuditPlanChangeHandler: Updating audit plan. Records = {0}...", data.Tables["AuditPlan"].Rows.Count), true);
                UpdateAuditPlan(data.Tables["AuditPlan"], data.Tables["AuditPlanAssortment"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// A null plan table is a no-op; the assortment table is read only for plans that are found
        /// locally.
        /// </summary>
        private void UpdateAuditPlan(DataTable auditPlan, DataTable auditPlanAssortments)
        {
            if(auditPlan == null)
                return;

            string RECEIPTID = string.Empty;
            string AUDITPLANNAME = string.Empty;
            string ASSORTMENTTYPE = string.Empty;
            string AUDITPLANBASIS = string.Empty;
            string AUDITPLANMODE = string.Empty;
            int POSTSTOCK = 0;
            int ISMANDATORY = 0;
            DateTime CURRENTDATE = VeldeBex.AppContext.CurrentDate;

            foreach (DataRow r in auditPlan.Rows)
            {
                RECEIPTID = DBValueToCLRConverter.ToString(r["PARENTID"], "");
                AUDITPLANNAME = DBValueToCLRConverter.ToString(r["AUDITPLANNAME"], "");
                ASSORTMENTTYPE = DBValueToCLRConverter.ToString(r["ASSORTMENTTYPE"], "");
                AUDITPLANBASIS = DBValueToCLRConverter.ToString(r["AUDITPLANBASIS"], "");
                AUDITPLANMODE = DBValueToCLRConverter.ToString(r["AUDITPLANMODE"], "");
                POSTSTOCK = DBValueToCLRConverter.ToInt(r["POSTSTOCK"], 0);
                ISMANDATORY = DBValueToCLRConverter.ToInt(r["ISMANDATORY"], 0);
                // Looks up the stored plan by parent id; its first row supplies the id that the
                // new assortments are attached to.
                DataSet dsAuditPlan = _DAL.GetAuditPlan(RECEIPTID);

                // A plan that is not found locally is skipped; processing goes on with the rows
                // after it.
                if (dsAuditPlan.Tables[0].Rows.Count == 0)
                    continue;

                int auditPlanId = DBValueToCLRConverter.ToInt(dsAuditPlan.Tables[0].Rows[0]["AUDITPLANID"], 0);
                // The delete runs before the reinsert so that the old assortments are not kept
                // next to the new ones.
                _DAL.DeleteAuditPlanAssortments(RECEIPTID);
                _DAL.UpdateAuditPlan(RECEIPTID, AUDITPLANNAME, ASSORTMENTTYPE, AUDITPLANBASIS, AUDITPLANMODE, POSTSTOCK, ISMANDATORY, CURRENTDATE);
                // Doubling single quotes keeps the filter valid for ids that contain them; for
                // example, O'K becomes 'O''K' in the expression.
                InsertAuditPlanAssortments(auditPlanAssortments.Select("AUDITPLANPARENTID = '" + RECEIPTID.Replace("'", "''") + "'"), auditPlanId);
            }
        }

        /// <summary>
        /// One insert per selected row; Select yields an empty array when nothing matches, so in
        /// that case nothing is inserted.
        /// </summary>
        private void InsertAuditPlanAssortments(DataRow[] dRowAssortments, int auditPlanId)
        {
            if (dRowAssortments == null)return;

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
                DIVISION = DBValueToCLRConverter.ToString(r["DIVISION"], "");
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
                // Each assortment carries both the numeric plan id and the text parent id.
                _DAL.InsertAuditPlanAssortments(auditPlanId, AUDITPLANPARENTID, DIVISION, SECTION, DEPARTMENT, ARTICLE, CAT1, CAT2, CAT3, CAT4, CAT5, CAT6, ITEMID);
            }
        }
    }
}
