/*
 * Applies a store-side credit note update event. Each row of the event's POSBILLCN table first has
 * its CNRADJAMOUNT written against its global credit note ID. Then every adjustment record for
 * those same credit notes is deleted and rebuilt from the POSBillCNAdj table. Both steps write
 * through one data-access object resolved when the handler is built, and the amount update always
 * runs before the adjustment rebuild.
 */
using System;
using VeldeBex;
using Common.Types.DataSync;
using NPOS.Types.DataSync;
using System.Data;
using Microsoft.Practices.Unity;
using Common.DataSync.Business;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXCNUpdateStoreHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Resolved once from the Unity container in the constructor; all writes in this handler go
        /// through this instance.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXCNUpdateStoreHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Tables are looked up by name, and the DataTableCollection indexer gives null for a
        /// missing name, so POSBILLCN and POSBillCNAdj must both be present before their row counts
        /// are logged. The indent goes up inside try and is restored in finally, so a failing step
        /// still leaves log indentation balanced.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet data;

            try
            {
                Logger.IndentLevel++;
                data = dxEvent.Data;

                Logger.Log(LogLevel.Verbose, string.Format("DXCNUpdateStoreHandler: Updating POSBILLCN. Records = {0}...", data.Tables["POSBILLCN"].Rows.Count), true);
                UpdatePOSBillCN(data.Tables["POSBILLCN"]);

                Logger.Log(LogLevel.Verbose, string.Format("DXCNUpdateStoreHandler: Deleting and Inserting POSBillCN Adj. Records = {0}...", data.Tables["POSBillCNAdj"].Rows.Count), true);
                // The credit note table is passed as well, so old adjustments are cleared even for
                // a credit note that has no new adjustment row.
                DeleteInsertPOSBillCNAdj(data.Tables["POSBILLCN"], data.Tables["POSBillCNAdj"]);

            }
            finally { Logger.IndentLevel--; }
        }

        /// <summary>
        /// Sends one update per credit note row, keyed by GLOBALPOSBILLCNID and carrying
        /// CNRADJAMOUNT; three rows make three calls, and an empty table makes none.
        /// </summary>
        private void UpdatePOSBillCN(DataTable dtblBillCN)
        {
            if (dtblBillCN.Rows.Count > 0)
            {
                foreach (DataRow bill in dtblBillCN.Rows)
                {
                   string GlobalPOSBillCNID = DBValueToCLRConverter.ToString(bill["GLOBALPOSBILLCNID"]);
                   decimal CNRAdjAmount = DBValueToCLRConverter.ToDecimal(bill["CNRADJAMOUNT"]);

                    _DAL.UpdatePOSBillCN(GlobalPOSBillCNID, CNRAdjAmount);
                }
            }
        }

        /// <summary>
        /// Deletion is keyed by the credit notes and insertion by the adjustment rows. For example,
        /// a credit note with two stored adjustments and one new POSBillCNAdj row ends with just
        /// that one row.
        /// </summary>
        private void DeleteInsertPOSBillCNAdj(DataTable dtblBillCN, DataTable dtblBillCNAdj)
        {
            string GlobalPOSBillCNID = string.Empty;

            foreach (DataRow bill in dtblBillCN.Rows)
            {
                // DataColumnCollection falls back to a case-insensitive name match, so this
                // mixed-case name reaches the same column that UpdatePOSBillCN reads as
                // GLOBALPOSBILLCNID.
                GlobalPOSBillCNID = DBValueToCLRConverter.ToString(bill["GlobalPOSBILLCNID"]);

                _DAL.DeletePOSBillCNAdj(GlobalPOSBillCNID);
            }

            int CNID;
            DateTime CNRDate;
            int? CNRPOSBillID;
            string CNRBillType = string.Empty;
            decimal CNRAmount;
            string GLOBALPOSBILLCNID = string.Empty;
            string GLOBALPOSBILLCNADJID = string.Empty;
            int CNIStoreId;
            string CNIBillNo = string.Empty;
            int CNRStoreId;
            string CNRBillNo = string.Empty;

            // Each adjustment row is inserted with its own GLOBALPOSBILLCNID as given; it is not
            // checked against the IDs deleted above.
            foreach (DataRow billCNAdj in dtblBillCNAdj.Rows)
            {
                CNID = DBValueToCLRConverter.ToInt(billCNAdj["POSBILLCNID"]);
                CNRDate = DBValueToCLRConverter.ToDateTime(billCNAdj["CNRDATE"]);
                // This bill ID is the only field read through the nullable converter, and it is
                // passed on as int? to the insert.
                CNRPOSBillID = DBValueToCLRConverter.ToNullableInt(billCNAdj["CNRPOSBILLID"]);
                CNRBillType = DBValueToCLRConverter.ToString(billCNAdj["CNRBILLTYPE"]);
                CNRAmount = DBValueToCLRConverter.ToDecimal(billCNAdj["CNRAMOUNT"]);
                GLOBALPOSBILLCNID = DBValueToCLRConverter.ToString(billCNAdj["GLOBALPOSBILLCNID"]);
                GLOBALPOSBILLCNADJID = DBValueToCLRConverter.ToString(billCNAdj["GLOBALPOSBILLCNADJID"]);
                CNIStoreId = DBValueToCLRConverter.ToInt(billCNAdj["CNISTOREID"]);
                CNIBillNo = DBValueToCLRConverter.ToString(billCNAdj["CNIBILLNO"]);
                CNRStoreId = DBValueToCLRConverter.ToInt(billCNAdj["CNRSTOREID"]);
                CNRBillNo = DBValueToCLRConverter.ToString(billCNAdj["CNRBILLNO"]);

                _DAL.InsertPOSBillCNAdj(CNID, CNRDate, CNRPOSBillID, CNRBillType, CNRAmount, GLOBALPOSBILLCNID, GLOBALPOSBILLCNADJID,
                    CNIStoreId, CNIBillNo, CNRStoreId, CNRBillNo);
             }

        }
    }
}
