/*
 * Applies an HSN/SAC change event to the local tables in three stages, always in this order.
 * Masters are upserted from "HSNSACMaster", details are upserted from "HSNSACDetail", and slabs
 * from "HSNSACSLABDetails" are then replaced for each master they mention. The data-access object
 * is resolved from the Unity container in the constructor, and the log indent is lowered in a
 * finally block even if a stage throws.
 */
using System;
using System.Data;
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex;
using Common.Types;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXHSNSACChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXHSNSACChangeHandler()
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

                // All three tables must be present, because each row count is read here before the
                // null check in the matching method.
                Logger.Log(5, string.Format("DXHSNSACChangeHandler: Updating HSNSACMaster. Records = {0}...", dsData.Tables["HSNSACMaster"].Rows.Count), true);
                UpdateHSNSACMaster(dsData.Tables["HSNSACMaster"]);

                Logger.Log(5, string.Format("DXHSNSACChangeHandler: Updating HSNSACDetail. Records = {0}...", dsData.Tables["HSNSACDetail"].Rows.Count), true);
                UpdateHSNSACDetail(dsData.Tables["HSNSACDetail"]);

                Logger.Log(5, string.Format("DXHSNSACChangeHandler: Updating HSNSACSlab. Records = {0}...", dsData.Tables["HSNSACSLABDetails"].Rows.Count), true);
                DeleteInsertHSNSACSlab(dsData.Tables["HSNSACSLABDetails"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Makes one upsert per master row. IsExtinct is carried through unchanged, CreatedOn falls
        /// back to the time of processing, and LastModifiedOn is passed as a nullable value.
        /// </summary>
        private void UpdateHSNSACMaster(DataTable HSNSACMaster)
        {
            string strHSNSACMasterId = string.Empty;
            string strHSNSACCode     = string.Empty;
            string strDescription    = string.Empty;
            int intIsExtinct         = 0;
            DateTime dtCreatedOn     = DateTime.Now;
            DateTime? dtLastModOn    = null;

            if (HSNSACMaster == null)
                return;

            foreach (DataRow drSupplier in HSNSACMaster.Rows)
            {
                strHSNSACMasterId = DBValueToCLRConverter.ToString(drSupplier["HSNSACMasterId"]);
                strHSNSACCode     = DBValueToCLRConverter.ToString(drSupplier["HSNSACCode"]);
                strDescription    = DBValueToCLRConverter.ToString(drSupplier["Description"]);
                intIsExtinct      = DBValueToCLRConverter.ToInt(drSupplier["IsExtinct"]);
                dtCreatedOn       = DBValueToCLRConverter.ToDateTime(drSupplier["CreatedOn"], DateTime.Now);
                dtLastModOn       = DBValueToCLRConverter.ToNullableDateTime(drSupplier["LastModifiedOn"]);

                _DAL.UpsertHSNSACMaster(strHSNSACMasterId, strHSNSACCode, strDescription, intIsExtinct, dtCreatedOn, dtLastModOn);
            }
        }


        /// <summary>
        /// Makes one upsert per detail row. EffectiveDate falls back to the application's current
        /// date, SlabAppl is converted to an int, and SlabBasis is passed as the basis.
        /// </summary>
        private void UpdateHSNSACDetail(DataTable HSNSACDetail)
        {
            string strHSNSACDetailId = string.Empty;
            string strHSNSACMasterId = string.Empty;
            DateTime dtEffctDate     = AppContext.CurrentDate;
            string strGSTRateId      = string.Empty;
            string strRemarks        = string.Empty;
            int intSlabAppl          = 0;
            string strBasis          = string.Empty;

            if (HSNSACDetail == null)
                return;

            foreach (DataRow drHSNDetail in HSNSACDetail.Rows)
            {
                strHSNSACDetailId = DBValueToCLRConverter.ToString(drHSNDetail["HSNSACDetailId"]);
                strHSNSACMasterId = DBValueToCLRConverter.ToString(drHSNDetail["HSNSACMasterId"]);
                dtEffctDate       = DBValueToCLRConverter.ToDateTime(drHSNDetail["EffectiveDate"], AppContext.CurrentDate);
                strGSTRateId      = DBValueToCLRConverter.ToString(drHSNDetail["GSTRateId"]);
                strRemarks        = DBValueToCLRConverter.ToString(drHSNDetail["Remarks"]);
                intSlabAppl       = DBValueToCLRConverter.ToInt(drHSNDetail["SlabAppl"]);
                strBasis          = DBValueToCLRConverter.ToString(drHSNDetail["SlabBasis"]);

                _DAL.UpsertHSNSACDetail(strHSNSACDetailId, strHSNSACMasterId, dtEffctDate, strGSTRateId, strRemarks, intSlabAppl, strBasis);
            }
        }

        /// <summary>
        /// Slabs are replaced rather than upserted: the existing slabs of each master that appears
        /// in the table are deleted, and then every incoming slab row is inserted; masters that do
        /// not appear keep their stored slabs.
        /// </summary>
        private void DeleteInsertHSNSACSlab(DataTable HSNSACSlab)
        {
            string strHSNSACSlabId   = string.Empty;
            string strHSNSACDetailId = string.Empty;
            string strHSNSACMasterId = string.Empty;
            decimal decAmountFrom    = 0.00M;
            string strGSTRateId      = string.Empty;
            string strRemarks        = string.Empty;

            // A null table returns before any delete, so existing slabs stay in place.
            if (HSNSACSlab == null)
                return;
            
            // Produces one row per distinct HSNSACMasterId, so slab rows for masters A, A and B
            // lead to two deletes, one for A and one for B, instead of three.
            DataTable dtDistinctHSNSACMasterIds = HSNSACSlab.DefaultView.ToTable(true, "HSNSACMasterId");

            foreach (DataRow drHSNSlab in dtDistinctHSNSACMasterIds.Rows)
            {
                strHSNSACMasterId = DBValueToCLRConverter.ToString(drHSNSlab["HSNSACMasterId"]);
                _DAL.DeleteHSNSACSlab(strHSNSACMasterId);
            }

            // The inserts run only after every delete has finished, so rows for the same master
            // that are spread through the table are not removed by a later delete.
            foreach (DataRow drHSNSlab in HSNSACSlab.Rows)
            {
                strHSNSACSlabId = DBValueToCLRConverter.ToString(drHSNSlab["HSNSACSlabId"]);
                strHSNSACDetailId = DBValueToCLRConverter.ToString(drHSNSlab["HSNSACDetailId"]);
                strHSNSACMasterId = DBValueToCLRConverter.ToString(drHSNSlab["HSNSACMasterId"]);
                // AmountFrom has 0.00 passed as its default when the value cannot be converted.
                decAmountFrom = DBValueToCLRConverter.ToDecimal(drHSNSlab["AmountFrom"], 0.00M);
                strGSTRateId = DBValueToCLRConverter.ToString(drHSNSlab["GSTRateId"]);
                strRemarks = DBValueToCLRConverter.ToString(drHSNSlab["Remarks"]);
                
                _DAL.InsertHSNSACSlab(strHSNSACSlabId, strHSNSACDetailId, strHSNSACMasterId, decAmountFrom, strGSTRateId, strRemarks);
            }
        }
    }
}
