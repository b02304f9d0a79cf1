/*
 * Recomputes VAT on point-of-sale bill items after a settlement event. HandleEvent takes the
 * settlement date from the first posstlm row, or the current application date when that table is
 * empty, and loads the bills for that date. ComputeItemVAT then loads each bill's items and passes
 * every item row to RecalculateVAT. RecalculateVAT looks up the item's VAT rate and writes the VAT
 * amount and the amount net of VAT back through the DAL. The logger indent is raised for the run
 * and restored in a finally block.
 */
using System;
using Common.DataSync.Business;
using Common.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex;
using System.Data;
using System.Data.SqlClient;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXVatRecalculateResHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXVatRecalculateResHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds;
            DateTime SettlementFor;
            string vatId;
            DataSet dsPOSBill;
            ILogger savLogger;
            int savIndentLevel;
            try
            {
                savLogger = this.Logger; savIndentLevel = savLogger.IndentLevel; savLogger.IndentLevel = savIndentLevel + 1;
                ds = dxEvent.Data;
                SettlementFor = AppContext.CurrentDate;
                vatId = string.Empty;
                // Only the first posstlm row is read and any further rows are ignored; the table
                // must exist even when it is empty.
                if (ds.Tables["posstlm"].Rows.Count > 0)
                    SettlementFor = DBValueToCLRConverter.ToDateTime(ds.Tables["posstlm"].Rows[0]["STLMFOR"], AppContext.CurrentDate);

                dsPOSBill = GetPOSBill(SettlementFor);

                ComputeItemVAT(dsPOSBill);
            }
            finally
            {
                savLogger = this.Logger; savIndentLevel = savLogger.IndentLevel; savLogger.IndentLevel = savIndentLevel - 1;
            }
        }
        #region GetPOSBill
        private DataSet GetPOSBill(DateTime settlementFor)
        {
            return _DAL.GetPOSBill(settlementFor);
        }
        #endregion

        #region GetPOSBillItem
        private DataSet GetPOSBillItem(int POSBillId)
        {
            return _DAL.GetPOSBillItem(POSBillId);
        }
        #endregion

        #region ComputeItemVAT

        /// <summary>
        /// Makes one item query per bill, then one rate query and one update per item, reading
        /// bills and items from the first table of each result; a bill with no items makes no
        /// updates.
        /// </summary>
        private void ComputeItemVAT(DataSet POSBill)
        {
            int POSBillId = 0;

            foreach (DataRow dtPOSBillRow in POSBill.Tables[0].Rows)
            {
                POSBillId = DBValueToCLRConverter.ToInt(dtPOSBillRow["POSBillId"], 0);

                DataSet POSBillItem = _DAL.GetPOSBillItem(POSBillId);

                foreach (DataRow dtPOSBillItemRow in POSBillItem.Tables[0].Rows)
                {
                    RecalculateVAT(dtPOSBillItemRow);
                }
            }
        }
        /// <summary>
        /// Derives both amounts from the VAT-inclusive NetAmt. Example: NetAmt 112 at rate 12 gives
        /// 112*100/112 = 100, then 100*12/100 = 12 VAT, and taxAmt = 112 - 12 = 100. For NetAmt
        /// -112, VATAmt keeps the sign (-12), while taxAmt, built from absolute values, is still
        /// 100.
        /// </summary>
        private void RecalculateVAT(DataRow itemRow)
        {
            int vatId = DBValueToCLRConverter.ToInt(itemRow["VATID"], 0);

            decimal vatRate = 0;
            DataSet VAT = _DAL.GetVAT(vatId);
            // A VATID with no matching row leaves the rate at 0, so both amounts are written as 0.
            if (VAT.Tables[0].Rows.Count > 0)
                vatRate = DBValueToCLRConverter.ToDecimal(VAT.Tables[0].Rows[0]["Rate"], 0);

            decimal VATAmt = 0;
            decimal taxAmt = 0;

            // Zero or negative rates also write zeros. Convert.ToDecimal throws on DBNull, so
            // NetAmt must hold a value whenever the rate is positive.
            if (vatRate > 0)
            {
                VATAmt = Convert.ToDecimal(itemRow["NetAmt"]) * 100 / (100 + vatRate) * vatRate / 100;
                taxAmt = Math.Abs(Convert.ToDecimal(itemRow["NetAmt"])) - Math.Abs(VATAmt);
            }
            else
            {
                VATAmt = 0.00M;
                taxAmt = 0.00M;
            }

            // Both amounts are written for every item, including zeros when no positive rate
            // applies.
            _DAL.UpdateVatInPOSBillItem(DBValueToCLRConverter.ToInt(itemRow["POSBillItemId"], 0), VATAmt, taxAmt);
        }

        #endregion

    }
}
