/*
 * Pushes a bulk HSN/SAC assignment change to items. Each row of the event's "HSNDeptChange" table
 * supplies a master id, a department id and an update basis, and these are passed to the
 * data-access layer's upsert. The data-access object is resolved from the Unity container once, in
 * the constructor, and reused for every row. The log indent is raised while the event is handled
 * and lowered again in a finally block, even when handling throws.
 */
using System;
using System.Data;
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex;
using Common.Types;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXBulkHSNSACChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXBulkHSNSACChangeHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;

                DataSet dsData;

                dsData = dxEvent.Data;

                // The row count is read from the named table before the called method's null check
                // runs, so this line requires the "HSNDeptChange" table to be present.
                Logger.Log(5, string.Format("DXBulkHSNSACChangeHandler: Updating Item. Records = {0}...", dsData.Tables["HSNDeptChange"].Rows.Count), true);
                UpdateHSNSACMasterIdInItemMaster(dsData.Tables["HSNDeptChange"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Makes one upsert call per row, with the row's values forwarded as they are; rows are not
        /// deduplicated, so a repeated master/department pair is sent twice.
        /// </summary>
        private void UpdateHSNSACMasterIdInItemMaster(DataTable dtblHSNSACMaster)
        {
            string strHSNSACMasterId = string.Empty;
            string strDepartmentId = string.Empty;
            string strUpdBasis = string.Empty;
            // A null table returns before any data-access call is made.
            if (dtblHSNSACMaster == null)
                return;

            foreach (DataRow drHSNSACMaster in dtblHSNSACMaster.Rows)
            {
                strHSNSACMasterId = DBValueToCLRConverter.ToString(drHSNSACMaster["HSNSACMASTERID"]);
                strDepartmentId = DBValueToCLRConverter.ToString(drHSNSACMaster["DEPARTMENTID"]);
                strUpdBasis = DBValueToCLRConverter.ToString(drHSNSACMaster["UPDBASIS"]);

                _DAL.UpsertHSNSACinfoInItemMaster(strHSNSACMasterId, strDepartmentId, strUpdBasis);
            }
        }
    }
}
