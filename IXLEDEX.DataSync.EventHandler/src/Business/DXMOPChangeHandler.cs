/*
 * Applies a mode-of-payment change event. HandleEvent raises the logger's indent, passes the MOP
 * table of the event's data set to UpsertMop, and lowers the indent again in a finally block.
 * UpsertMop reads each row's columns into typed values, with an empty string or 0 as each column's
 * fallback, and calls the DAL's UpsertMOP once per row in table order. The DAL object is resolved
 * from the Unity container when the handler is constructed.
 */
using System;
using System.Data;
using System.Linq;
using Common.DataSync.Business;
using Common.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXMOPChangeHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;
        public DXMOPChangeHandler()
        {
            // The IDataSyncEventHandlerDataAccess registration must already be in the Unity
            // container when this handler is built.
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// The MOP table must exist in the data set, because its row count is read for the log line
        /// before UpsertMop's own null check is reached. Exceptions propagate after the indent is
        /// restored.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds;
            ILogger savLogger;
            int savIndentLevel;
            try
            {
                savLogger = this.Logger; savIndentLevel = savLogger.IndentLevel; savLogger.IndentLevel = savIndentLevel + 1;
                ds = dxEvent.Data;

                Logger.Log(LOG_SEVERITY.DEBUG, string.Format("DXMOPChangeHandler: Updating MOP. Records = {0}...", ds.Tables["MOP"].Rows.Count), true);
                UpsertMop(ds.Tables["MOP"]);
            }
            finally
            {
                savLogger = this.Logger; savIndentLevel = savLogger.IndentLevel; savLogger.IndentLevel = savIndentLevel - 1;
            }
        }
        private void UpsertMop(DataTable mop)
        {
            if (mop == null) return;
            string modeOfPaymentId = string.Empty;
            string modeOfPaymentName = string.Empty;
            string shortCode = string.Empty;
            string modeOfPaymentType = string.Empty;
            string currencyId = string.Empty;
            int allowMultiLine = 0;
            int preventOverTendering = 0;
            int displayOrder = 0;
            int isDenoApplicable = 0;
            int isSettlementApplicable = 0;
            decimal mOPCCComPercent = 0;
            string blockPromoMode = string.Empty;
            int isExtinct = 0;
            // Taken once before the loop, so every row in one event gets the same last-update
            // stamp; no last-update column is read from the incoming rows.
            DateTime lastUpdateDateTime = AppContext.CurrentDate;
            int restrictBenefit = 0;
            int allowNegativeTender = 0;
            int allowGlobalIssueReceive = 0;
            string mop_walletConfig = string.Empty;
            string sites_walletConfig = string.Empty;
            string pluginAssemblyName = string.Empty;
            string plugInClassName = string.Empty;
            string plugInMethodName = string.Empty;
            int isCountApplicable = 0;
            foreach (DataRow dr in mop.Rows)
            {
                // Column names here mix cases (MOPId, RESTRICTBENEFIT); DataTable lookup falls
                // back to a case-insensitive match, so the incoming schema may use either case.
                modeOfPaymentId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
                modeOfPaymentName = DBValueToCLRConverter.ToString(dr["MOPName"], "");
                shortCode = DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                modeOfPaymentType = DBValueToCLRConverter.ToString(dr["Type"], "");
                currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                allowMultiLine = DBValueToCLRConverter.ToInt(dr["AllowMultiLine"], 0);
                preventOverTendering = DBValueToCLRConverter.ToInt(dr["PreventOverTendering"], 0);
                displayOrder = DBValueToCLRConverter.ToInt(dr["DisplayOrder"], 0);
                isDenoApplicable = DBValueToCLRConverter.ToInt(dr["IsDenoApplicable"], 0);
                isSettlementApplicable = DBValueToCLRConverter.ToInt(dr["IsSettlementApplicable"], 0);
                mOPCCComPercent = DBValueToCLRConverter.ToDecimal(dr["MOPCCComPercent"], 0);
                blockPromoMode = DBValueToCLRConverter.ToString(dr["BlockPromotionMode"], "");
                // IsExtinct is read from the row and passed through, so a row flagged extinct
                // still goes to UpsertMOP like any other row rather than being skipped here.
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                restrictBenefit = DBValueToCLRConverter.ToInt(dr["RESTRICTBENEFIT"], 0);
                allowNegativeTender = DBValueToCLRConverter.ToInt(dr["ALLOWNEGATIVETENDER"], 0);
                allowGlobalIssueReceive = DBValueToCLRConverter.ToInt(dr["ALLOWGLOBALISSUERECEIVE"], 0);
                mop_walletConfig = DBValueToCLRConverter.ToString(dr["MOP_WALLET_CONFIG"], "");
                sites_walletConfig = DBValueToCLRConverter.ToString(dr["SITE_WALLET_CONFIG"], "");
                pluginAssemblyName = DBValueToCLRConverter.ToString(dr["PluginAssemblyName"], "");
                plugInClassName = DBValueToCLRConverter.ToString(dr["PlugInClassName"], "");
                plugInMethodName = DBValueToCLRConverter.ToString(dr["PlugInMethodName"], "");
                isCountApplicable = DBValueToCLRConverter.ToInt(dr["IsCountApplicable"], 0);
                _DAL.UpsertMOP(modeOfPaymentId, modeOfPaymentName, shortCode, modeOfPaymentType, currencyId, allowMultiLine, preventOverTendering, displayOrder,
                    isDenoApplicable, isSettlementApplicable, mOPCCComPercent, blockPromoMode, isExtinct, lastUpdateDateTime, restrictBenefit, allowNegativeTender,
                    allowGlobalIssueReceive, mop_walletConfig, sites_walletConfig, pluginAssemblyName, plugInClassName, plugInMethodName,isCountApplicable);
            }
        }

    }
}
