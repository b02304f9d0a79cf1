/*
 * Applies a MOP-assignment event. The event's MOP rows are upserted one by one, stored currencies
 * missing from the event's Currency table are marked extinct, and the Currency rows are then
 * upserted. HandleEvent sets that order, and the methods share only the data-access object
 * resolved in the constructor. Each row's columns are converted through DBValueToCLRConverter.
 * Every write made by one method call carries a single date read from AppContext.CurrentDate
 * before its loop.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System;
using System.Data;
using System.Linq;


using AppContext = VeldeBex.AppContext;
using DBValueToCLRConverter= VeldeBex.DBValueToCLRConverter;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXMOPAssignHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Resolved from the Unity container when the handler is constructed and used for every
        /// database read and write below.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXMOPAssignHandler()
        {
            this._DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// The DataSet must hold tables named MOP and Currency. A missing name makes the name
        /// indexer return null, and the log lines dereference each table before the step that uses
        /// it.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Lowered again in the finally block, so indentation stays balanced even if a step
                // throws.
                Logger.IndentLevel++;
                DataSet dsEvent = dxEvent.Data;

                Logger.Log(LogLevel.DataSync, String.Format("DXMOPAssignHandler: Updating MOP. Records = {0}...", dsEvent.Tables["MOP"].Rows.Count), true);
                UpsertMOPs(dsEvent.Tables["MOP"]);

                // This single log line covers both the extinct pass and the currency upsert that
                // follow.
                Logger.Log(LogLevel.DataSync, String.Format("DXMOPAssignHandler: Updating Currency. Records = {0}...", dsEvent.Tables["Currency"].Rows.Count), true);
                // Runs before UpdateCurrencies. A currency listed in the event is never flagged
                // here, and its IsExtinct value then comes from its own row in the upsert.
                ExtinctCurrency(dsEvent.Tables["Currency"]);

                UpdateCurrencies(dsEvent.Tables["Currency"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
          
        }
        /// <summary>
        /// Makes one UpsertMOP call per event row, and none when the table is empty. Every local is
        /// overwritten from its column on each row, so nothing leaks from one row into the next.
        /// </summary>
        private void UpsertMOPs(DataTable mop)
        {
            String _MOPId = String.Empty;
            String _MOPName = String.Empty;
            String _Shortcode = String.Empty;
            String _Type = String.Empty;
            String _CurrencyId = String.Empty;
            int _AllowMultiLine = 0;
            int _PreventOverTendering = 0;
            int _DisplayOrder = 0;
            int _IsDenoApplicable = 0;
            int _IsSettlementApplicable = 0;
            decimal _MOPCCComPercent = 0;
            string _BlockPromotionMode = String.Empty;
            int _IsExtinct = 0;

            int _RestrictBenefit = 0;
            int _AllowNegativeTender = 0;
            int _AllowGlobalIssueReceive = 0;
            String _StoreWalletConfig = String.Empty;
            String _SiteWalletConfig = String.Empty;
            String _PluginAssemblyName = String.Empty;
            String _PlugInClassName = String.Empty;
            String _PlugInMethodName = String.Empty;
            // Taken once, so all MOPs written in this call share one modified date.
            DateTime _ModifiedDate = AppContext.CurrentDate;
            int _IsCountApplicable = 0;

            foreach (DataRow dr in mop.Rows)
            {
                _MOPId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
                _MOPName = DBValueToCLRConverter.ToString(dr["MOPName"], "");
                _Shortcode = DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                _Type = DBValueToCLRConverter.ToString(dr["Type"], "");
                _CurrencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                _AllowMultiLine = DBValueToCLRConverter.ToInt(dr["AllowMultiLine"], 0);
                _PreventOverTendering = DBValueToCLRConverter.ToInt(dr["PreventOverTendering"], 0);
                _DisplayOrder = DBValueToCLRConverter.ToInt(dr["DisplayOrder"], 0);
                _IsDenoApplicable = DBValueToCLRConverter.ToInt(dr["IsDenoApplicable"], 0);
                _IsSettlementApplicable = DBValueToCLRConverter.ToInt(dr["IsSettlementApplicable"], 0);
                _MOPCCComPercent = DBValueToCLRConverter.ToDecimal(dr["MOPCCComPercent"], 0);
                _BlockPromotionMode = DBValueToCLRConverter.ToString(dr["BlockPromotionMode"], "");
                _IsExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                // These three columns are read with the one-argument ToInt, without the 0 default
                // given to the neighbouring int columns.
                _RestrictBenefit = DBValueToCLRConverter.ToInt(dr["RESTRICTBENEFIT"]);
                _AllowNegativeTender = DBValueToCLRConverter.ToInt(dr["ALLOWNEGATIVETENDER"]);
                _AllowGlobalIssueReceive = DBValueToCLRConverter.ToInt(dr["ALLOWGLOBALISSUERECEIVE"]);
                _StoreWalletConfig = DBValueToCLRConverter.ToString(dr["MOP_WALLET_CONFIG"], "");
                _SiteWalletConfig = DBValueToCLRConverter.ToString(dr["SITE_WALLET_CONFIG"], "");
                _PluginAssemblyName = DBValueToCLRConverter.ToString(dr["PluginAssemblyName"], "");
                _PlugInClassName = DBValueToCLRConverter.ToString(dr["PlugInClassName"], "");
                _PlugInMethodName = DBValueToCLRConverter.ToString(dr["PlugInMethodName"], "");
                _IsCountApplicable = DBValueToCLRConverter.ToInt(dr["IsCountApplicable"], 0);

                // Parameters are bound by position, and many adjacent ones share a type, so their
                // order must follow the UpsertMOP signature exactly or values land in the wrong
                // columns.
                _DAL.UpsertMOP(_MOPId, _MOPName, _Shortcode, _Type, _CurrencyId, _AllowMultiLine,
                                _PreventOverTendering, _DisplayOrder, _IsDenoApplicable, _IsSettlementApplicable, _MOPCCComPercent,
                                 _BlockPromotionMode, _IsExtinct, _ModifiedDate,
                                _RestrictBenefit, _AllowNegativeTender, _AllowGlobalIssueReceive, _StoreWalletConfig, _SiteWalletConfig,
                                _PluginAssemblyName, _PlugInClassName, _PlugInMethodName, _IsCountApplicable);
            }
        }
        /// <summary>
        /// Upserts each currency row with a modified date fixed before the loop. A null table
        /// returns without any call.
        /// </summary>
        private void UpdateCurrencies(DataTable currency)
        {
            if (currency == null)
                return;

            String currencyId = String.Empty;
            String name = String.Empty;
            String shortCode = String.Empty;
            String symbol = String.Empty;
            int isBase = 0;
            String decimalSymbol = String.Empty;
            int decimalPlace = 0;
            int showInMillions = 0;
            decimal exchangeRate = 0;
            int isExtinct = 0;
            DateTime extinctDate = DateTime.MaxValue;
            DateTime modifiedDate = AppContext.CurrentDate;

            foreach (DataRow dr in currency.Rows)
            {
                currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                name = DBValueToCLRConverter.ToString(dr["Name"], "");
                shortCode = DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                symbol = DBValueToCLRConverter.ToString(dr["Symbol"], "");
                isBase = DBValueToCLRConverter.ToInt(dr["IsBase"], 0);
                decimalSymbol = DBValueToCLRConverter.ToString(dr["DecimalSymbol"], "");
                decimalPlace = DBValueToCLRConverter.ToInt(dr["DecimalPlace"], 0);
                showInMillions = DBValueToCLRConverter.ToInt(dr["ShowInMillions"], 0);
                // ExchangeRate goes through the decimal conversion before being stored as decimal.
                exchangeRate = DBValueToCLRConverter.ToDecimal(dr["ExchangeRate"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                _DAL.UpsertCurrency(currencyId, name, shortCode, symbol, isBase, decimalSymbol, decimalPlace, showInMillions, exchangeRate,
                    isExtinct, modifiedDate);
            }
        }
        /// <summary>
        /// Writes each denomination row as its CurrencyId, Denomination and PerUnitValue through
        /// UpsertCurrencyDeno; a null table returns before any call.
        /// </summary>
        private void UpdateCurrencyDenos(DataTable currencyDeno)
        {
            if (currencyDeno == null)
                return;

            String currencyId = String.Empty;
            String denomination = String.Empty;
            decimal perUnitValue = 0;


            foreach (DataRow dr in currencyDeno.Rows)
            {
                currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                denomination = DBValueToCLRConverter.ToString(dr["Denomination"], "");
                perUnitValue = DBValueToCLRConverter.ToDecimal(dr["PerUnitValue"], 0);
                _DAL.UpsertCurrencyDeno(currencyId, denomination, perUnitValue);
            }
        }
        /// <summary>
        /// Walks every currency returned by GetCurrency and marks extinct, with flag 1 and one
        /// shared date, each one whose id does not appear in the event's Currency table.
        /// </summary>
        private void ExtinctCurrency(DataTable currencyEventData)
        {
            DataSet currency = _DAL.GetCurrency();
            DateTime extictionDate = AppContext.CurrentDate;

            foreach (DataRow r in currency.Tables[0].Rows)
            {
                string dbCurrencyId = DBValueToCLRConverter.ToString(r["CurrencyId"],"");

                // Single quotes in the id are doubled because DataTable.Select filter strings
                // quote literals with them: an id of A'B yields CurrencyId='A''B'. An empty result
                // means the event omits this currency.
                if (currencyEventData.Select("CurrencyId='" + dbCurrencyId.Replace("'", "''") + "'").Length == 0)
                    _DAL.ExtinctCurrency(dbCurrencyId,1, extictionDate);
            }
            
        }
    }
}
