/*
 * Applies replenishment source terms and their charges from a data exchange event. HandleEvent
 * runs three passes in order: it deletes the stored terms of every source named in the
 * "StoreReplnSourceTerm" table, inserts all rows of that table, and then upserts each charge in
 * the "TermCharge" table. The event's term rows are written only after the delete for their source
 * has run, and sources absent from the event are never passed to the delete. All database work
 * goes through one data access object resolved from the Unity container, and logger indentation is
 * restored in a finally block.
 */
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using System;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXTermChangeHandler : DXEventHandlerBase
    {
        //Data access object through which we call the database.
        IDataSyncEventHandlerDataAccess _DAL;

        public DXTermChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// This is the function called after receiving the replenishment source term and charge tables
        /// for syncronization
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds;

            try
            {
                Logger.IndentLevel++;
                ds = dxEvent.Data;

                // Each log line reads its table's row count, so both StoreReplnSourceTerm and
                // TermCharge are expected in the dataset.
                Logger.Log(LogLevel.Debug, string.Format("DXStoreReplenishmentSourceTermHandler: Deleting Replenishment Source Term. Records = {0}...", ds.Tables["StoreReplnSourceTerm"].Rows.Count), true);
                // The deletes must finish for every source before the insert pass starts; if they
                // were interleaved, rows just inserted for a source could be removed by a later
                // delete for the same source.
                DeleteStoreReplnSourceTerm(ds.Tables["StoreReplnSourceTerm"]);

                Logger.Log(LogLevel.Debug, string.Format("DXStoreReplenishmentSourceTermHandler: Inserting Replenishment Source Term. Records = {0}...", ds.Tables["StoreReplnSourceTerm"].Rows.Count), true);
                InsertStoreReplnSourceTerm(ds.Tables["StoreReplnSourceTerm"]);

                Logger.Log(LogLevel.Debug, string.Format("DXSiteChangeHandler: Updating Charge. Records = {0}...", ds.Tables["TermCharge"].Rows.Count), true);
                UpdateTermCharge(ds.Tables["TermCharge"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// In this function we delete the replenishment source terms of each distinct source
        /// </summary>
        private void DeleteStoreReplnSourceTerm(DataTable StoreReplnSourceTerm)
        {
            string STOREREPLNSOURCEID = string.Empty;

            // An empty table returns before the distinct view is built, so no delete is issued.
            if (StoreReplnSourceTerm.Rows.Count == 0) return;

            // ToTable(true, ...) keeps one row per distinct STOREREPLNSOURCEID: rows with ids S1,
            // S1, S2 give a two-row table, so the loop below deletes S1 and S2 once each instead
            // of making three calls.
            DataTable distinctStoreReplnSourceTerm = StoreReplnSourceTerm.DefaultView.ToTable(true, new string[] { "STOREREPLNSOURCEID" });

            foreach (DataRow StoreReplnSourceTermRow in distinctStoreReplnSourceTerm.Rows)
            {
                // Source ids are passed as strings exactly as read, with an empty string given to
                // the converter as the default.
                STOREREPLNSOURCEID = DBValueToCLRConverter.ToString(StoreReplnSourceTermRow["STOREREPLNSOURCEID"], "");

                _DAL.DeleteStoreReplenishmentSourceTerm(STOREREPLNSOURCEID);
            }

        }

        /// <summary>
        /// In this function we insert the replenishment source term data 
        /// </summary>
        private void InsertStoreReplnSourceTerm(DataTable StoreReplnSourceTerm)
        {
            string STOREREPLNSOURCEID = string.Empty;
            string OPERATIONLEVEL = string.Empty;
            Int32 DISPLAYORDER = 0;
            string CHARGEID = string.Empty;
            decimal FACTOR = 0;
            string BASIS = string.Empty;
            string SIGN = string.Empty;
            string FORMULA = string.Empty;
            Int32 ISTAX = 0;
            string SOURCE = string.Empty;

            // Every row is inserted, including rows that share a source id, each with its own
            // display order, charge and factor.
            foreach (DataRow StoreReplnSourceTermRow in StoreReplnSourceTerm.Rows)
            {
                STOREREPLNSOURCEID = DBValueToCLRConverter.ToString(StoreReplnSourceTermRow["STOREREPLNSOURCEID"], "");
                OPERATIONLEVEL = DBValueToCLRConverter.ToString(StoreReplnSourceTermRow["OPERATIONLEVEL"], "");
                DISPLAYORDER = DBValueToCLRConverter.ToInt(StoreReplnSourceTermRow["DISPLAYORDER"], 0);
                CHARGEID = DBValueToCLRConverter.ToString(StoreReplnSourceTermRow["CHARGEID"], "");
                // The factor is read as a decimal with 0 as the converter's default, while ISTAX
                // stays an int flag.
                FACTOR = DBValueToCLRConverter.ToDecimal(StoreReplnSourceTermRow["FACTOR"], 0);
                BASIS = DBValueToCLRConverter.ToString(StoreReplnSourceTermRow["BASIS"], "");
                SIGN = DBValueToCLRConverter.ToString(StoreReplnSourceTermRow["SIGN"], "");
                FORMULA = DBValueToCLRConverter.ToString(StoreReplnSourceTermRow["FORMULA"], "");
                ISTAX = DBValueToCLRConverter.ToInt(StoreReplnSourceTermRow["ISTAX"], 0);
                SOURCE = DBValueToCLRConverter.ToString(StoreReplnSourceTermRow["SOURCE"], "");

                _DAL.InsertStoreReplenishmentSourceTerm(STOREREPLNSOURCEID, OPERATIONLEVEL, DISPLAYORDER, CHARGEID, FACTOR
                    , BASIS, SIGN, FORMULA, ISTAX, SOURCE);
            }

        }

        /// <summary>
        /// This is the method to import Charge to POS system 
        /// </summary>
        private void UpdateTermCharge(DataTable termCharge)
        {
            string chargeId = string.Empty;
            string name = string.Empty;
            string basisType = string.Empty;
            decimal factor = 0;
            string sign = string.Empty;
            string source = string.Empty;
            Int32 isRoundOff = 0;
            Int32 isTax = 0;
            string operationLevel = string.Empty;
            Int32 isExtinct = 0;
            // Taken once before the loop, so every charge upserted by this event gets the same
            // timestamp.
            DateTime lastUpsUpdatedOn = VeldeBex.AppContext.CurrentDate;
            string gstComponent = string.Empty;

            foreach (DataRow termChargeRow in termCharge.Rows)
            {
                chargeId = DBValueToCLRConverter.ToString(termChargeRow["ChargeId"], "");
                name = DBValueToCLRConverter.ToString(termChargeRow["Name"], "");
                basisType = DBValueToCLRConverter.ToString(termChargeRow["Basis"], "");
                factor = DBValueToCLRConverter.ToDecimal(termChargeRow["Factor"], 0);
                sign = DBValueToCLRConverter.ToString(termChargeRow["Sign"], "");
                isRoundOff = DBValueToCLRConverter.ToInt(termChargeRow["IsRoundOff"], 0);
                isTax = DBValueToCLRConverter.ToInt(termChargeRow["IsTax"], 0);
                operationLevel = DBValueToCLRConverter.ToString(termChargeRow["OperationLevel"], "");
                source = DBValueToCLRConverter.ToString(termChargeRow["Source"], "");
                isExtinct = DBValueToCLRConverter.ToInt(termChargeRow["IsExtinct"], 0);
                gstComponent = DBValueToCLRConverter.ToString(termChargeRow["GSTCOMPONENT"], "");
                // Charges get no separate delete pass; each row goes to UpsertCharge in a single
                // call with its chargeId, and an empty TermCharge table makes no calls.
                _DAL.UpsertCharge(chargeId, name, basisType, factor, sign, isRoundOff, isTax, operationLevel
                                , source, isExtinct, lastUpsUpdatedOn, gstComponent);
            }
        }
    }
}
