/*
 * Records POS bill item returns, and reversals of those returns, that arrive through data sync.
 * DXPOSReturnHandler reads the first POSBillItemReturn row and asks the data access layer whether
 * the returned bill item has a void record. If it does, the return goes to the return-void table;
 * otherwise any stored return with the same return item id and store is deleted and the row is
 * inserted again. DXPOSReturnVoidHandler checks whether a return-void record exists for the return
 * item and deletes from the return-void table if so, otherwise from the return table. Each handler
 * processes only the first row of its table.
 */
using System;
using System.Transactions;
using System.Data;
using Microsoft.Practices.Unity;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using NPOS.Types.DataSync;
using IXLEDEX.Inventory.Business;
using NPOS.Types.Inventory;
using NPOS.Types;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXPOSReturnHandler : DXEventHandlerBase
    {
        #region Variable Declaration ...

        private IDataSyncEventHandlerDataAccess _DAL;

        #endregion Variable Declaration

        #region Constructor ...

        public DXPOSReturnHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion Contructor

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                #region Declarations ...
                var dataSet = dxEvent.Data;
                int pbitKy;
                DataSet dsPOSReturnCancelled;
                #endregion Declarations

                // Only the first row's bill item id is checked; a missing value falls back to 0
                // and is looked up as such.
                pbitKy = DBValueToCLRConverter.ToInt(dataSet.Tables["POSBillItemReturn"].Rows[0]["POSBillItemId"], 0);
                Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnHandler: Checking whether source bill was made void..." ), true);
                dsPOSReturnCancelled = _DAL.GetPOSBillItemVoid(pbitKy);

                // Any row in the first result table sends the return to the void table instead of
                // the regular return table.
                if (dsPOSReturnCancelled.Tables[0].Rows.Count > 0)
                {                  
                    Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnHandler: Source bill was made void, will be inserting data in POSBillItemReturnVoid table..."), true);
                    InsertPOSBillItemReturnVoid(dataSet.Tables["POSBillItemReturn"]);
                    Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnHandler: Data inserted in POSBillItemReturnVoid"), true);
                }
                else
                {
                    Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnHandler: Source bill was NOT made void, will be inserting data in POSBillItemReturn table..."), true);
                    DeleteInsertPOSBillItemReturn(dataSet.Tables["POSBillItemReturn"]);
                    Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnHandler: Data inserted in POSBillItemReturn"), true);
                }                           
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        #region Update Methods

        /// <summary>
        /// Reads every return field from the first row. The delete is keyed by return item id and
        /// return store, the same pair that DXPOSReturnVoidHandler uses to remove the row later.
        /// </summary>
        private void DeleteInsertPOSBillItemReturn(DataTable dtPOSBillItemReturn)
        {
            var dr = dtPOSBillItemReturn.Rows[0];
            var posBillId = DBValueToCLRConverter.ToInt(dr["POSBillId"], 0);
            var posBillItemId = DBValueToCLRConverter.ToInt(dr["POSBillItemId"], 0); 
            var retPosBillId = DBValueToCLRConverter.ToInt(dr["RetPOSBillId"], 0);
            var retPosBillItemId = DBValueToCLRConverter.ToInt(dr["RetPOSBillitemId"], 0);
            var retStoreCUID = DBValueToCLRConverter.ToString(dr["RetStoreCUID"], ""); 
            var retBillNo = DBValueToCLRConverter.ToString(dr["RetBillNo"], "");
            // A missing return date becomes the clock time, not an application date.
            var retBillDt = DBValueToCLRConverter.ToDateTime(dr["RetBillDate"], DateTime.Now);
            var retQty = DBValueToCLRConverter.ToDecimal(dr["RetQTY"], 0.00M);

            // In case already sync'd once due to Connection failure
            _DAL.DeletePOSBillItemReturn(retPosBillItemId, retStoreCUID); 

            _DAL.InsertPOSBillItemReturn(posBillId, posBillItemId, retStoreCUID, retPosBillId, retPosBillItemId, retBillNo, retBillDt, retQty);
        }

        /// <summary>
        /// A plain insert with no delete beforehand, so a repeated event sends the same values to
        /// the data access layer a second time.
        /// </summary>
        private void InsertPOSBillItemReturnVoid(DataTable dtPOSBillItemReturnVoid)
        {
            var dr = dtPOSBillItemReturnVoid.Rows[0];
            var posBillId = DBValueToCLRConverter.ToInt(dr["POSBillId"], 0);
            var posBillItemId = DBValueToCLRConverter.ToInt(dr["POSBillItemId"], 0);
            var retPosBillId = DBValueToCLRConverter.ToInt(dr["RetPOSBillId"], 0);
            var retPosBillItemId = DBValueToCLRConverter.ToInt(dr["RetPOSBillitemId"], 0);
            var retStoreCUID = DBValueToCLRConverter.ToString(dr["RetStoreCUID"], "");
            var retBillNo = DBValueToCLRConverter.ToString(dr["RetBillNo"], "");
            var retBillDt = DBValueToCLRConverter.ToDateTime(dr["RetBillDate"], DateTime.Now);
            var retQty = DBValueToCLRConverter.ToDecimal(dr["RetQTY"], 0.00M);

            _DAL.InsertPOSBillItemReturnVoid(posBillId, posBillItemId, retStoreCUID, retPosBillId, retPosBillItemId, retBillNo, retBillDt, retQty);
        }
        #endregion
    }

    /// <summary>
    /// Reverses a synced return; the lookup of the void record decides which of the two tables the
    /// delete is sent to.
    /// </summary>
    public class DXPOSReturnVoidHandler : DXEventHandlerBase
    {
        #region Variable Declaration ...

        private IDataSyncEventHandlerDataAccess _DAL;

        #endregion Variable Declaration

        #region Constructor ...

        public DXPOSReturnVoidHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion Contructor

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                #region Declarations ...
                var dataSet = dxEvent.Data;
                int inReturnKy;
                DataSet dsPOSReturnCancelled;
                #endregion Declarations

                // The key here is the return item id, not the original bill item id that
                // DXPOSReturnHandler checks.
                inReturnKy = DBValueToCLRConverter.ToInt(dataSet.Tables["POSBillItemReturnVoid"].Rows[0]["RetPOSBillItemId"], 0);
                Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnHandler: Checking whether source bill was made void..."), true);
                dsPOSReturnCancelled = _DAL.GetPOSBillItemReturnVoid(inReturnKy);

                // A row found sends the delete to the return-void table; otherwise the regular
                // return table is targeted.
                if (dsPOSReturnCancelled.Tables[0].Rows.Count > 0)
                {
                    Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnVoidHandler: Source bill was made void, will be removing data from POSBillItemReturnVoid table..."), true);
                    DeletePOSBillItemReturnVoid(dataSet.Tables["POSBillItemReturnVoid"]);
                    Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnHandler: Data inserted in POSBillItemReturnVoid"), true);
                }
                else
                {
                    Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnVoidHandler: Source bill was NOT made void, will be removing data from POSBillItemReturn table..."), true);
                    DeletePOSBillItemReturn(dataSet.Tables["POSBillItemReturnVoid"]);
                    Logger.Log(Common.LogLevel.DEBUG, string.Format("DXPOSReturnHandler: Data inserted in POSBillItemReturn"), true);
                }
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        #region Update Methods

        /// <summary>
        /// Deletes by return item id and store, the same key DXPOSReturnHandler deletes by before
        /// it reinserts. The upper-case column names still match that handler's mixed-case columns,
        /// because DataTable lookups ignore case.
        /// </summary>
        private void DeletePOSBillItemReturn(DataTable dtPOSBillItemReturn)
        {
            var dr = dtPOSBillItemReturn.Rows[0];

            var retPosBillItemId = DBValueToCLRConverter.ToInt(dr["RETPOSBILLITEMID"], 0);
            var retStoreCUID = DBValueToCLRConverter.ToString(dr["RETSTORECUID"], "");

            _DAL.DeletePOSBillItemReturn(retPosBillItemId, retStoreCUID);
        }

        /// <summary>
        /// Uses the same key as DeletePOSBillItemReturn, applied to the return-void table.
        /// </summary>
        private void DeletePOSBillItemReturnVoid(DataTable dtPOSBillItemReturnVoid)
        {
            var dr = dtPOSBillItemReturnVoid.Rows[0];

            var retPosBillItemId = DBValueToCLRConverter.ToInt(dr["RETPOSBILLITEMID"], 0);
            var retStoreCUID = DBValueToCLRConverter.ToString(dr["RETSTORECUID"], "");

            _DAL.DeletePOSBillItemReturnVoid(retPosBillItemId, retStoreCUID);
        }
        #endregion
    }
}
